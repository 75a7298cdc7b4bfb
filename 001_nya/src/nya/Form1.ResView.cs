/*
 * Builds and drives the thread view screen of the main form. It handles reopening threads from the
 * history menu, closing the view, context menus that pull links, text lines, IDs and anchored
 * response numbers out of the visible text, the quick-response panel, retypesetting, and opening a
 * thread from the favorites dialog. Every path that opens a thread follows the same order. It
 * clears viewTopi, viewTopiTSDT and the viewer. It records the topic in BBS.historyDb. It gets or
 * creates its typeset data from BBS.TXDB.TSDB, and then either updates or re-views that data.
 * menuItem4 is shared state: setHistoryList fills whichever menu it currently points to, so the
 * quick-response code swaps it before rebuilding.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;

namespace nya
{
	/// <summary>
	/// ニャー画面のフォーム
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rebuilds the history menu newest-first by walking hisTbl from its last index down to 0.
		/// Each entry gets a one-character status mark in front of its title and board. In tab mode
		/// it returns at once, because history is shown elsewhere.
		/// </summary>
		private void setHistoryList()
		{
			if (AppStatus.useTab) {
				return;
			}
			// Clearing and adding go through delegate instances that wrap MIClear and MIadd, and
			// the code invokes them directly.
			MIclearDG MIclear = new MIclearDG(MIClear);
			MIaddDG MIadder = new MIaddDG(MIadd);

			DB.OkiniData data;
			int his;
			int pos = 0;
			int rescnt = 0;

			MIclear(menuItem4);
			for (int i = BBS.historyDb.hisTbl.Count - 1; i >= 0; i--)
			{
				data = (DB.OkiniData)BBS.historyDb.hisTbl[i];
				// A full-width space is the default mark. It stays when the board or topic cannot
				// be found, or when a number fails to parse.
				string t = "　";

				DB.Topics ta = BBS.topicDB.get(data.category, data.board, data.url);
				if (ta != null)
				{
					DB.TopicData topi = ta.get(data.category, data.board, data.filename);
					if (topi != null)
					{
						try
						{
							if (topi.title == "")
							{
								topi.title = updateTPgetTitle(topi);
							}
							his = 0;
							rescnt = 0;
							// An empty get or res field counts as 0. A non-numeric value throws,
							// and the catch below resets the mark to blank.
							if (topi.get != "")
							{
								his = Convert.ToInt32(topi.get);
							}
							pos = topi.pos;
							if (topi.res != "")
							{
								rescnt = Convert.ToInt32(topi.res);
							}
							// With a non-empty no field, the mark depends on two tests: res > get
							// and get > pos. For example, res 120, get 100, pos 80 gives ★; res
							// 100, get 100, pos 80 gives ●; res 100, get 100, pos 100 gives ○.
							if (topi.no != "")
							{
								if (rescnt > his)
								{
									if (his > pos)
									{
										t = "★";
									}
									else
									{
										t = "☆";
									}
								}
								else
								{
									if (his > pos)
									{
										t = "●";
									}
									else
									{
										t = "○";
									}
								}
							}
							else
							{
								// With an empty no field, only get > pos is tested, giving △ or ×.
								if (his > pos)
								{
									t = "△";
								}
								else
								{
									t = "×";
								}
							}
						}
						catch
						{
							t = "　";
						}

					}
				}
				MenuItem mi = new MenuItem();
				// The menu text carries the status mark, and historyList_Click passes this same
				// text back to historyDb.getb to find the entry.
				mi.Text = t + data.title + "|" + data.board;
				mi.Click += new EventHandler(historyList_Click);
				MIadder(menuItem4, mi);
			}
		}

		public void MIClear(MenuItem ct)
		{
			ct.MenuItems.Clear();
		}
		public void MIadd(MenuItem ct, MenuItem mi)
		{
			ct.MenuItems.Add(mi);
		}
		/// <summary>
		/// Opens the thread behind a clicked history menu item. Before looking it up, it closes any
		/// stacked text viewers and saves the current view position.
		/// </summary>
		private void historyList_Click(object sender, EventArgs e)
		{
			if (textViewerStack.Count > 0)
			{
				textViewerRFF(false);
			}
			saveViewPos(true);
			DB.OkiniData data = (DB.OkiniData)BBS.historyDb.getb(((MenuItem)sender).Text);
			if (data != null) {
			DB.Topics ta =  BBS.topicDB.get(data.category, data.board, data.url);
				if (ta != null)
				{
					DB.TopicData topi = ta.get(data.category, data.board, data.filename);
					if (topi != null)
					{
						// Adding the topic to history again, then rebuilding the menu and the tab
						// panel, keeps both in step with the history table.
						BBS.historyDb.add(topi);
						setHistoryList();
						if  (AppStatus.useTab && AppStatus.HistoryPanel)
						{
							HisPanelUpdate();
						}

						try
						{
							// When the per-thread left/right scroll default is on, the viewer key
							// mode and the indicator image are reset. Image 4 is used for mode 0
							// and image 3 otherwise, the same choice resViewSM makes.
							if(AppStatus.TopicResLRScrollDef)
							{
								wmTextViewX1.keyMode = AppStatus.TopicResLRScrollMode;
								if (AppStatus.TopicResLRScrollMode == 0)
								{
									pictureBox6.Image = imageList3.Images[4];
								}
								else
								{
									pictureBox6.Image = imageList3.Images[3];
								}
							}
							viewTopi = null;
							viewTopiTSDT = null;
							wmTextViewX1.allclear();
							viewTopi = topi;
							viewTopiTSDT = BBS.TXDB.TSDB.get(topi);
							if (viewTopiTSDT == null)
							{
								viewTopiTSDT = BBS.TXDB.TSDB.Add(topi);
							}
							if (viewTopiTSDT != null)
							{
								// The viewer's tables are emptied before the load, so nothing from
								// the previous thread stays while the new one is typeset.
								wmTextViewX1.resAnchorTbl.Clear();
								wmTextViewX1.idTbl.Clear();
								wmTextViewX1.idblkTbl.Clear();
								wmTextViewX1.newText.Length = 0;
								wmTextViewX1.lineTbl.Clear();
								wmTextViewX1.linePosTbl.Clear();
								wmTextViewX1.jumpTbl.Clear();
								wmTextViewX1.MaxLine = 0;
								wmTextViewX1.nameTbl.Clear();
								wmTextViewX1.pictureTbl.Clear();
								wmTextViewX1.AATbl.Clear();
								// The saved position goes to updateMPPosKeep before update or
								// reView, so the reload can keep the reader's place.
								viewTopiTSDT.updateMPPosKeep = topi.pos;
								// Only when HistoryReload is on and local is 0 is the thread
								// downloaded again. Every other case just re-views the stored
								// data.
								if (AppStatus.HistoryReload)
								{
									if (AppStatus.local == 0)			//ローカルなら全部ダウンロード
									{
										viewTopiTSDT.update();
									}
									else
									{
										viewTopiTSDT.reView();
									}
								}
								else
								{
									viewTopiTSDT.reView();
								}
							}
	
							selectTab(3);
						}
						catch
						{
							// Any exception during the load, including one from selectTab, shows
							// this single error message.
							MessageBox.Show("ログ取得エラー");
						}
					}
				}
				else
				{
					MessageBox.Show("ログがありません");
					return;
				}
			}
			else
			{
				MessageBox.Show("ログがありません");
				return;
			}
		}

		/// <summary>
		/// レス表示を閉じ、トピック一覧へ移動
		/// </summary>
		private void resViewClose(System.Object sender, EventArgs e)
		{
			resViewClose();
		}
		/// <summary>
		/// Acts only while tab 3 (the thread view) is selected. In tab-select mode it closes the
		/// tab selection instead of the thread.
		/// </summary>
		private void resViewClose()
		{
			switch (tabSelectIndex)
			{
				case 0:
				case 1:
				case 2:
				case 4:
				default:
					return;
				case 3:
					break;
			}

			if (resViewTabSelMode)
			{
				sureTabSelClose();
				return;
			}
			if ((viewTopi != null))
			{
				if (textViewerStack.Count > 0)
				{
					textViewerRFF(false);
				}
				// The topic is recorded with addSureHis only when it has a positive size. The two
				// topic lists are refreshed only when saveViewPos reports true.
				if (viewTopi != null && viewTopi.size > 0)
				{
					BBS.historyDb.addSureHis(viewTopi, 4, true);

					if (saveViewPos(true))
					{
						updateTP1();
						wmListViewX1.viewUpdate();
						updateTP2();
						wmListViewX2.viewUpdate();
					}
				}
				// The closed topic is deleted from history whatever its size, and then the history
				// menu and panel are rebuilt.
				BBS.historyDb.delete(viewTopi);

				viewTopi = null;
				viewTopiTSDT = null;
				wmTextViewX1.allclear();
				setHistoryList();
				if (AppStatus.useTab && AppStatus.HistoryPanel)
				{
					HisPanelUpdate();
				}

			}

		}

		/// <summary>
		/// コンテキストメニューのインスタンスを作成
		/// </summary>
		private void linkDistillerCTM()
		{
			contextMenu1.MenuItems.Clear();
			MenuItem mi = new MenuItem();
			mi.Click += new EventHandler(linkDistiller);
			mi.Text = "レス・Httpリンク";
			MenuItem mi1 = new MenuItem();
			mi1.Click += new EventHandler(textDistiller);
			mi1.Text = "テキスト";
			MenuItem mi2 = new MenuItem();
			mi2.Click += new EventHandler(idDistiller);
			mi2.Text = "ID";
			MenuItem mi3 = new MenuItem();
			mi3.Click += new EventHandler(resnumDistiller);
			mi3.Text = "被アンカーレス";

			contextMenu1.MenuItems.Add(mi);
			contextMenu1.MenuItems.Add(mi1);
			contextMenu1.MenuItems.Add(mi2);
			contextMenu1.MenuItems.Add(mi3);
			contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));
		}

		/// <summary>
		/// コンテキストメニューを表示 レス表示画面リンク用初期化用
		/// </summary>
		private void linkDistiller(System.Object sender, EventArgs e)
		{
			linkDistiller();
		}
		/// <summary>
		/// Lists the URLs and response anchors found in the visible text. All items go to linkView,
		/// which receives the item text.
		/// </summary>
		private void linkDistiller()
		{

			string t = wmTextViewX1.getViewString();

			if (t == "")
			{
				return;
			}
			else
			{
				contextMenu1.MenuItems.Clear();

				System.Text.RegularExpressions.MatchCollection match;
				match = System.Text.RegularExpressions.Regex.Matches(t, "(sh|h)?(t?tps?://[!-~]+)(?=(http://|ttp://|tp://))|(sh|h)?(t?tps?://[!-~]+)");
				if (match.Count > 0)
				{
					foreach (System.Text.RegularExpressions.Match m in match)
					{
						string m1 = m.Value;
						m1 = System.Text.RegularExpressions.Regex.Replace(m1, "^h?t?tp://", "http://");
						m1 = System.Text.RegularExpressions.Regex.Replace(m1, "^h?t?tps://", "https://");
						MenuItem mi = new MenuItem();
						mi.Click += new EventHandler(linkView);
						mi.Text = m1;
						contextMenu1.MenuItems.Add(mi);
					}
				}

				// Matches anchors written with one or two half-width or full-width '>' followed by
				// numbers, spaces, commas and dashes. For example, ">>12,15-17" is one item.
				match = System.Text.RegularExpressions.Regex.Matches(t, @"([>＞]{1,2}[ >＞　]*\d[ >＞　\d,\-ｰ]*)");
				if (match.Count > 0)
				{
					foreach (System.Text.RegularExpressions.Match m in match)
					{
						MenuItem mi = new MenuItem();
						mi.Click += new EventHandler(linkView);
						mi.Text = m.Value;
						contextMenu1.MenuItems.Add(mi);
					}

				}

				if (contextMenu1.MenuItems.Count > 0)
				{
					contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));
				}
			}
		}

		/// <summary>
		/// コンテキストメニューを表示テキスト用
		/// </summary>
		private void textDistiller(System.Object sender, EventArgs e)
		{
			textDistiller();
		}
		/// <summary>
		/// Lists every response number in the visible range for the text viewer. A start of 0 is
		/// raised to 1, so a range of [0,3] gives items 1, 2 and 3. An empty range shows nothing.
		/// </summary>
		private void textDistiller()
		{
			int[] viewPosRange = wmTextViewX1.getViewPosRange();

			if (viewPosRange[0] == 0)
			{
				viewPosRange[0] = 1;
			}
			if (viewPosRange[0] > viewPosRange[1])
			{
				return;
			}
			contextMenu1.MenuItems.Clear();
			for (int i = viewPosRange[0]; i <= viewPosRange[1]; i++)
			{
				MenuItem mi = new MenuItem();
				mi.Click += new EventHandler(textStringViewerM);
				mi.Text = i.ToString();
				contextMenu1.MenuItems.Add(mi);
			}
			if (contextMenu1.MenuItems.Count > 0)
			{
				contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));
			}
		}

		/// <summary>
		/// コンテキストメニューを表示ID用
		/// </summary>
		private void idDistiller(System.Object sender, EventArgs e)
		{
			idDistiller();
		}
		private void idDistiller()
		{
			string t = wmTextViewX1.getViewString();
			if (t == "")
			{
				return;
			}
			else
			{
				contextMenu1.MenuItems.Clear();
				System.Text.RegularExpressions.MatchCollection match;
				// The character class accepts printable ASCII except space, '<', '>' and '['
				// through '`'. The match therefore stops at the first space or tag bracket after
				// "ID:".
				match = System.Text.RegularExpressions.Regex.Matches(t, @"ID:([!-;?-Za-z=]+)");	// ID部分
				if (match.Count > 0)
				{
					foreach (System.Text.RegularExpressions.Match m in match)
					{
						MenuItem mi = new MenuItem();
						mi.Click += new EventHandler(linkView);
						mi.Text = m.Value;
						contextMenu1.MenuItems.Add(mi);
					}
					// The menu is shown only when at least one ID was found, because it sits
					// inside the match check.
					contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));
				}
			}
		}

		/// <summary>
		/// コンテキストメニューを表示 被アンカーレスリンク用
		/// </summary>
		private void resnumDistiller(System.Object sender, EventArgs e)
		{
			resnumDistiller();
		}
		/// <summary>
		/// Lists the visible response numbers that appear as keys in the typeset data's
		/// resAnchorTbl, which is keyed by the number as a string. It gives up when either end of
		/// the visible range is 0.
		/// </summary>
		private void resnumDistiller()
		{
			int[] viewPosRange = wmTextViewX1.getViewPosRange();
			if (viewPosRange[0] == 0 || viewPosRange[1] == 0)
			{
				return;
			}
			contextMenu1.MenuItems.Clear();
			ArrayList MC = new ArrayList();
			typeset.TypesetData tst = BBS.TXDB.TSDB.get(viewTopi);
			if (tst != null)
			{
				for (int i = viewPosRange[0]; i <= viewPosRange[1]; i++)
				{
					if (tst.resAnchorTbl.ContainsKey(i.ToString()))
					{
						MenuItem mi = new MenuItem();
						mi.Click += new EventHandler(linkView);
						mi.Text = i.ToString();
						contextMenu1.MenuItems.Add(mi);
					}
				}
			}
			if (contextMenu1.MenuItems.Count > 0)
			{
				contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));
			}
		}

		/// <summary>
		/// 板にスレッド一覧タブで移動
		/// </summary>
		private void boardNV(System.Object sender, EventArgs e)
		{
			boardNV();
		}
		/// <summary>
		/// Jumps from the open thread to its board's thread list. It needs both viewTopi and its
		/// parent board. The list is cleared and the cursor is set before the board updates, and
		/// the current thread is then brought into view by its title.
		/// </summary>
		private void boardNV()
		{
			if (viewTopi == null)
			{
				return;
			}
			if (viewTopi.parent == null)
			{
				return;
			}
			DB.Topics na = viewTopi.parent;
			wmListViewX1.clear();
			viewBoard = na;
			wmListViewX1.setCursorPos(1);
			BBS.historyDb.add(na);
			na.update();
			selectTab(2,false);
			wmListViewX1.Focus();
			viewTopicList(na);
			updateTP2();
			wmListViewX2.viewUpdate();
			wmListViewX1.viewItem(viewTopi.title);
			
		}

		/// <summary>
		/// クイックレス画面を開く
		/// </summary>
		private void w2chQRes(System.Object sender, EventArgs e)
		{
			w2chQRes();
		}
		/// <summary>
		/// Opens the quick-response panel. If the panel is already open, it only re-docks it and
		/// focuses the input, so the menus are not swapped twice.
		/// </summary>
		private void w2chQRes()
		{
			if (quickResWinOpn)				//2重に開くのを回避
			{
				if (AppStatus.QResPosTop)
				{
					panel1.Dock = DockStyle.Top;
				}
				textBox4.Focus();
				return;
			}
			quickResWinOpn = true;
			
			// The icon/info setting is forced on just for this IconInfoOnOffView call and is then
			// put back. The user's setting is left unchanged.
			bool ww = AppStatus.IconInfoOnOffFlag;

			//QR開いたときはアイコン強制表示
			AppStatus.IconInfoOnOffFlag = true;
			IconInfoOnOffView(false);

			AppStatus.IconInfoOnOffFlag = ww;
			if (AppStatus.QResPosTop)
			{
				panel1.Dock = DockStyle.Top;
			}
			textBox4.Visible = true;
			textBox4.Focus();

			string t;
			// The post menu label shows the textBox6 text and either the fixed "sage" value, when
			// checkBox1 is checked, or the textBox3 text. Every item registered in
			// menuItemContentsChgTbl[0] gets the same label.
			if (checkBox1.Checked)
			{
				t = "投稿 @[" + textBox6.Text + "] #[sage]";
			}
			else
			{
				t = "投稿 @[" + textBox6.Text + "] #[" + textBox3.Text + "]";
			}

			foreach (MenuItem mi in menuItemContentsChgTbl[0])
			{
				mi.Text = t;
			}
			
			// The main menu becomes the posting menu plus menuItem5. w2chQResC swaps it back.
			menuItem4 = qResMenuI;
			menuItem4.Text = "書込メニュー";

			mainMenu1.MenuItems.Clear();
			mainMenu1.MenuItems.Add(menuItem4);
			mainMenu1.MenuItems.Add(menuItem5);
		}

		/// <summary>
		/// QR画面切り替え時にオートで開く設定
		/// </summary>
		private void QResAutoOff(System.Object sender, EventArgs e)
		{
			if ( AppStatus.QResAutoOff)
			{
				 AppStatus.QResAutoOff = false;
			}
			else
			{
				AppStatus.QResAutoOff = true;
			}
			setMenuItemChecked();
		}

		/// <summary>
		/// 書き込み窓にフォーカスが移動するときに呼ばれる
		/// </summary>
		private void textBox4_GotFocus(System.Object sender, EventArgs e)
		{
			if (AppStatus.ChangeIMEmode)
			{
				changeIMEMode(textBox4.Handle, IMEMODE.IMEMODE_KANA_JAPANESE, false);
			}
		}

		/// <summary>
		/// クイックレスを消す
		/// </summary>
		private void w2chQResC(System.Object sender, EventArgs e)
		{
			w2chQResC();
		}
		/// <summary>
		/// Closes the quick-response panel and restores the left menu. The choice follows this
		/// priority: leftMenu[3] equal to 1, then tab mode, then the history menu.
		/// </summary>
		private void w2chQResC()
		{
			if (AppStatus.QResPosTop)
			{
				panel1.Dock = DockStyle.Bottom;
			}
			textBox4.Visible = false;
			if (AppStatus.leftMenu[3] == 1)
			{
				menuItem4 = tabMentDmyR;
				menuItem4.MenuItems.Clear();
				menuItem4.Text = "クイックレス";
			}
			else if (AppStatus.useTab)
			{
				menuItem4 = hisTabMenuI;
				menuItem4.Text = "タブ";
			}
			else
			{
				// menuItem4 must point at the history menu before setHistoryList runs, because
				// that method clears and fills whatever menuItem4 holds.
				menuItem4 = tab4mentR;
				menuItem4.MenuItems.Clear();
				menuItem4.Text = "履歴";
				setHistoryList();
			}

			mainMenu1.MenuItems.Clear();
			mainMenu1.MenuItems.Add(menuItem4);
			mainMenu1.MenuItems.Add(menuItem5);

			resViewTabSelMode = false;
			if (resViewTabEditMode)
			{
				resViewTabEditEnd();
			}
			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;
			wmTextViewX1.Focus();
			if (AppStatus.ChangeIMEmode)
			{
				changeIMEMode(textBox4.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
			}
			// Because quickResWinOpn is cleared here, the height code below takes its infoHeight
			// branches.
			quickResWinOpn = false;

			// The panel height has a minimum taken from the icon width. With pictureBox1 32 pixels
			// wide, the minimum is 48 in landscape and (32+4)*2+12 = 84 in portrait, for two rows
			// of icons. A saved height of 0 or anything smaller falls back to that minimum.
			if (mainForm.Width > mainForm.Height)
			{
				if (AppStatus.IconInfoOnOffFlag)
				{
					if (quickResWinOpn)
					{
						if (AppStatus.QRHeight == 0 || AppStatus.QRHeight < (pictureBox1.Width + 16))
						{
							panel1.Height = pictureBox1.Width + 16;
						}
						else
						{
							panel1.Height = AppStatus.QRHeight;
						}
					}
					else
					{
						if (AppStatus.infoHeight == 0 || AppStatus.infoHeight < (pictureBox1.Width + 16))
						{
							panel1.Height = pictureBox1.Width + 16;
						}
						else
						{
							panel1.Height = AppStatus.infoHeight;
						}
					}
				}
				else
				{
					wmTextViewX1.InfoPrintFlag = true;		// アイコン・情報を非表示のためインフォ用の領域を使わない
					panel1.Height = 0;
				}

			}
			else
			{
				if (AppStatus.IconInfoOnOffFlag)
				{
					if (quickResWinOpn)
					{
						if (AppStatus.QRHeight == 0 || AppStatus.QRHeight < ((pictureBox1.Width + 4) * 2 + 12))
						{
							panel1.Height = ((pictureBox1.Width + 4) * 2) + 12;
						}
						else
						{
							panel1.Height = AppStatus.QRHeight;
						}
					}
					else
					{
						if (AppStatus.infoHeight == 0 || AppStatus.infoHeight < ((pictureBox1.Width + 4) * 2 + 12))
						{
							panel1.Height = ((pictureBox1.Width + 4) * 2) + 12;
						}
						else
						{
							panel1.Height = AppStatus.infoHeight;
						}
					}
				}
				else
				{
					wmTextViewX1.InfoPrintFlag = true;		// アイコン・情報を非表示のためインフォ用の領域を使わない
					panel1.Height = 0;
				}

			}
			if (viewTopiTSDT != null)
			{
				wmTextViewX1.reDraw();
			}

		}

		/// <summary>
		/// クイックレス内書施行ボタン押した時（@付き）
		/// </summary>
		private void w2chQResW(System.Object sender, EventArgs e)
		{

			resViewTabSelMode = false;
			if (resViewTabEditMode)
			{
				resViewTabEditEnd();
			}
			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;
			
			if (textBox4.Text == "")
			{
				return;
			}
			if (viewTopi == null)
			{
				return;
			}
			else
			{
				if (textViewerStack.Count > 0)
				{
					textViewerRFF(false);
				}
				// quickResModeFlag is set only for the duration of the write2chRes call, and board
				// type 0 is used for the post.
				http.quickResModeFlag = true;
				http.bordtypeW = 0;
				bool rb = write2chRes(textBox4.Text);
				http.quickResModeFlag = false;

				// When write2chRes returns false, the code waits 500 ms, clears the input, saves
				// the view position (only with no text viewer stacked) and reloads the thread.
				// updateMode is set before the reload starts.
				if (rb == false)
				{
					System.Threading.Thread.Sleep(500);

					textBox4.Text = "";									//書き込みテキストボックスをクリアー
					if (viewTopi != null)
					{
						if (textViewerStack.Count == 0)
						{
							saveViewPos();
						}
						wmTextViewX1.Focus();
						updateMode = true;
						viewTopiTSDT.update();
					}

				}
			}


			if (AppStatus.ChangeIMEmode)
			{
				changeIMEMode(textBox4.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
			}
			// With QResAutoOff set, the panel closes after every attempt that gets past the
			// empty-text and no-thread checks, whether the post succeeded or not.
			if (AppStatus.QResAutoOff)
			{
				w2chQResC();
			}
		}

		/// <summary>
		/// クイックレス内書施行ボタン押した時（sage）
		/// </summary>
		private void w2chQResWage(System.Object sender, EventArgs e)
		{
			resViewTabSelMode = false;
			if (resViewTabEditMode)
			{
				resViewTabEditEnd();
			}
			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;
			
			if (textBox4.Text == "")
			{
				return;
			}
			if (viewTopi == null)
			{
				return;
			}
			else
			{
				if (textViewerStack.Count > 0)
				{
					textViewerRFF(false);
				}

				http.quickResModeFlag = true;
				http.bordtypeW = 0;

				// Same flow as w2chQResW, but passes true as the second argument of write2chRes.
				bool rb = write2chRes(textBox4.Text, true);
				http.quickResModeFlag = false;

				if (rb == false)
				{
					System.Threading.Thread.Sleep(500);

					textBox4.Text = "";									//書き込みテキストボックスをクリアー
					if (viewTopi != null)
					{
						if (textViewerStack.Count == 0)
						{
							saveViewPos();
						}
						wmTextViewX1.Focus();
						updateMode = true;
						viewTopiTSDT.update();
					}

				}
			}

			if (AppStatus.ChangeIMEmode)
			{
				changeIMEMode(textBox4.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
			}
			if (AppStatus.QResAutoOff)
			{
				w2chQResC();
			}


		}

		/// <summary>
		/// クイックレス画面から戻る
		/// </summary>
		private void w2chQResV(System.Object sender, EventArgs e)
		{
			resViewTabSelMode = false;
			if (resViewTabEditMode)
			{
				resViewTabEditEnd();
			}
			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;
			wmTextViewX1.Focus();
			if (AppStatus.ChangeIMEmode)
			{
				changeIMEMode(textBox4.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
			}
		}

		/// <summary>
		/// クイックレスのテキスト入力画面を切り替える（開く又は消す）
		/// </summary>
		private void w2chQResE(System.Object sender, EventArgs e)
		{
			if (!AppStatus.IconInfoOnOffFlag)
			{
				AppStatus.IconInfoOnOffFlag = true;
				IconInfoOnOffView(false);
			}
			resViewTabSelMode = false;
			if (resViewTabEditMode)
			{
				resViewTabEditEnd();
			}
			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;

			textBox4.Focus();
			if (AppStatus.ChangeIMEmode)
			{
				changeIMEMode(textBox4.Handle, IMEMODE.IMEMODE_KANA_JAPANESE, false);
			}
		}

		/// <summary>
		/// レス表示画面を再設定
		/// </summary>
		private void retypeset(System.Object sender, EventArgs e)
		{
			retypeset();
		}
		/// <summary>
		/// Typesets the open thread again and hands the new tables to the viewer. It first saves
		/// the position and read position, but only when they are positive and differ from the
		/// stored values. The board is saved only then.
		/// </summary>
		private void retypeset()
		{

			if (textViewerStack.Count > 0)
			{
				textViewerRFF(false);
			}

			if (viewTopiTSDT != null)
			{
				int viewPoint = wmTextViewX1.getViewPos();
				int readPoint = wmTextViewX1.getReadPos();
				
				if (viewTopi != null)
				{
					if ((viewPoint > 0 && viewTopi.pos != viewPoint) || (readPoint > 0 && viewTopi.readpos != readPoint))
					{
						viewTopi.pos = viewPoint;
						viewTopi.readpos = readPoint;
						viewTopi.parent.save();
					}

				}
				else if (viewTopiTSDT.topi != null)
				{
					if ((viewPoint > 0 && viewTopiTSDT.topi.pos != viewPoint) || (readPoint > 0 && viewTopiTSDT.topi.readpos != readPoint))
					{
						viewTopiTSDT.topi.pos = viewPoint;
						viewTopiTSDT.topi.readpos = readPoint;
						viewTopiTSDT.topi.parent.save();
					}
				}
				
				// The current block is remembered as 1-based before typesetting and restored
				// afterwards when it is positive.
				int blkNo = wmTextViewX1.nowViewBlock + 1;		//マージ用二重定義不可回避。エラー補正。
				
				viewTopiTSDT.linetbl.Clear();
				viewTopiTSDT.saveFlg = true;
				viewTopiTSDT.typeset();
				
				// dataUpdateingFlg is raised while the viewer's tables are swapped to the new
				// typeset data, and lowered before the redraw. The scroll value is zeroed before
				// setMaxLine sets the new line count.
				mainForm.wmTextViewX1.dataUpdateingFlg=true;
				mainForm.wmTextViewX1.resAnchorTbl = viewTopiTSDT.resAnchorTbl;
				mainForm.wmTextViewX1.idTbl = viewTopiTSDT.idTbl;
				mainForm.wmTextViewX1.idblkTbl = viewTopiTSDT.idblkTbl;
				mainForm.wmTextViewX1.newText = viewTopiTSDT.TSText;
				mainForm.wmTextViewX1.lineTbl = viewTopiTSDT.TSlineTbl;
				mainForm.wmTextViewX1.linePosTbl = viewTopiTSDT.TSlinePosTbl;
				mainForm.wmTextViewX1.nameTbl = viewTopiTSDT.nameTbl;
				mainForm.wmTextViewX1.pictureTbl = viewTopiTSDT.pictureTbl;
				mainForm.wmTextViewX1.jumpTbl = viewTopiTSDT.TSjumpTbl;
				mainForm.wmTextViewX1.MaxLine = viewTopiTSDT.maxLine;
				mainForm.wmTextViewX1.vScrollBar1.Value = 0;
				mainForm.wmTextViewX1.setMaxLine(viewTopiTSDT.maxLine);

				mainForm.wmTextViewX1.AATbl = viewTopiTSDT.AATbl;
				
				// Both read positions come from viewTopiTSDT.topi. When viewTopi is null, the
				// branch above has already saved that topic.
				mainForm.wmTextViewX1.readPosBak = viewTopiTSDT.topi.readpos;
				mainForm.wmTextViewX1.readPos = viewTopiTSDT.topi.readpos;
				mainForm.wmTextViewX1.dataUpdateingFlg=false;
				mainForm.wmTextViewX1.reDraw();
				
				if (blkNo>0)
				{
					mainForm.wmTextViewX1.ViewBlockNo = blkNo;
				}
			}
		}
		
	  /// <summary>
	  /// レス表示画面左右スクロール に切り替え
	  /// </summary>
	  public void resViewSM(int mode)
	 {
		if (mode == 0)
		{
			pictureBox6.Image = imageList3.Images[4];
		}
		else
		{
			pictureBox6.Image = imageList3.Images[3];
		}
		printIndicator();
	 }
	  /// <summary>
	  /// レス表示画面左右スクロール を左右切替
	  /// </summary>
	  private void pictureBox6_Click(object sender, EventArgs e)
	  {
		// Toggles the viewer key mode between 0 and 1 and swaps the indicator image to match. Both
		// the viewer's indicator and the form's indicator are redrawn.
		if (wmTextViewX1.keyMode == 0)
		{
			wmTextViewX1.keyMode = 1;
			pictureBox6.Image = imageList3.Images[3];
			wmTextViewX1.printIndicator();
		}
		else
		{
			wmTextViewX1.keyMode = 0;
			pictureBox6.Image = imageList3.Images[4];
			wmTextViewX1.printIndicator();
		}
		printIndicator();
	  }

		public void viewOkiniListDialog(System.Object sender, EventArgs e)
		{
			viewOkiniListDialog();
		}

		/// <summary>
		/// Shows the favorites dialog and opens the chosen thread. It does nothing unless
		/// selectOkiPL is set. The dialog gets the topic list colors and fonts and a copy of the
		/// items in wmListViewX2.
		/// </summary>
		public void viewOkiniListDialog()
		{
			if(selectOkiPL==null)
				return;
			resViewTabSelMode = false;
			if (resViewTabEditMode)
			{
				resViewTabEditEnd();
			}
			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;
			
			DialogResult rs = DialogResult.No;
			DB.TopicData td = null;
			DB.TopicData td2 = null;

			Form10 vods = new Form10();
			
			vods.wmListViewX1.LVbackcolor1 = Color.FromArgb(AppStatus.TopicColorB);
			vods.wmListViewX1.LVbackcolor2 = Color.FromArgb(AppStatus.TopicColorB2);
			vods.wmListViewX1.LVtextcolor1 = Color.FromArgb(AppStatus.TopicColorF);
			vods.wmListViewX1.TextFont1 = setFont(AppStatus.TopicNumFontName, AppStatus.TopicNumFontSize);
			vods.wmListViewX1.TextFont2 = setFont(AppStatus.TopicFontName,AppStatus.TopicFontSize);
			vods.wmListViewX1.recordLine = AppStatus.TopicLine;
			vods.wmListViewX1.setBrush();
			setStatusMark(vods.wmListViewX1);
			
			try
			{
			vods.Location = new System.Drawing.Point(this.Location.X + 5, this.Location.Y + 5);
			vods.Width = this.Width - 15;
			vods.Height = this.Height - VK_CAPITAL;
			vods.Text = "お気に入りスレ";
			vods.wmListViewX1.clear();//2003/3/29
				vods.label1.Font = new Font(vods.label1.Name, AppStatus.infoFontSize, vods.label1.Font.Style);
				
			foreach (WMListView.WMListItem li in wmListViewX2.Data.Items)
			{
				vods.wmListViewX1.Data.add(li);
			}

			vods.wmListViewX1.setDatalength();
			vods.wmListViewX1.viewUpdate();


				// Exceptions while setting up or showing the dialog are swallowed. rs then stays
				// No, so nothing opens. The dialog is always disposed and the form reactivated.
				rs = vods.ShowDialog();
				if (rs == DialogResult.OK)
				{
					td = (DB.TopicData)vods.selItem;
				}
			}
			catch
			{ }
			finally
			{
				vods.Dispose();
				vods = null;
				Activate();
			}
			if (rs == DialogResult.OK)
			{
				textViewerStack.Clear();

				td2 = td;
				
				// The selection is matched to the topic that topicDB holds, so history and
				// typesetting use that object. If the board is missing, the board and the topic
				// are both created. If the board exists but the topic does not, the dialog's own
				// item is used.
				DB.Topics ta = BBS.topicDB.get(td2.parent.category, td2.parent.boardname, td2.parent.url);
				if (ta != null)
				{
					td2 = ta.get(td2.parent.category, td2.parent.boardname, td2.id);
					if (td2 == null)
					{
						td2 = td;
					}
				}
				else
				{
					ta = BBS.topicDB.add("", td2.parent.url, td2.parent.category, td2.parent.boardname);
					td2 = ta.add(td2.id, td2.title);
				}

				if (td2 == null)
				{
					return;
				}
				viewTopiTSDT = null;
				viewTopi = null;
				wmTextViewX1.allclear();

				wmTextViewX1.Focus();

				if (AppStatus.TopicResLRScrollDef)
				{
					wmTextViewX1.keyMode = AppStatus.TopicResLRScrollMode;
					if (AppStatus.TopicResLRScrollMode == 0)
					{
						pictureBox6.Image = imageList3.Images[4];
					}
					else
					{
						pictureBox6.Image = imageList3.Images[3];
					}
				}

				BBS.historyDb.add(td2);
				if (AppStatus.useTab && AppStatus.HistoryPanel)
				{
					HisPanelUpdate();
				}


				viewTopiTSDT = BBS.TXDB.TSDB.get(td2);
				if (viewTopiTSDT == null)
				{
					viewTopiTSDT = BBS.TXDB.TSDB.Add(td2);
				}
				
				moveCursorStack.Clear();
				viewTopi = td2;
				// Unlike the history path, the thread is always downloaded again when local is 0,
				// without checking HistoryReload.
				selectTab(3);
				if (viewTopiTSDT != null)
				{
					viewTopiTSDT.updateMPPosKeep = td2.pos;
					if (AppStatus.local == 0)			//ローカルなら全部ダウンロード
					{
						viewTopiTSDT.update();
					}
					else
					{
						viewTopiTSDT.reView();
					}
				}
			}
		}
		
		public void viewProperty(System.Object sender, EventArgs e)
		{
			viewProperty();
		}
		
	}
}
