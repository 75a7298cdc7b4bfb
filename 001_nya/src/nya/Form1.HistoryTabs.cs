/*
 * Drives the history tab strip above the thread viewer and the thread property dialog. Entries of
 * BBS.historyDb.hisTbl are laid out as a grid of labels in panel6 by setHisPanelM, either directly
 * or on a background thread through setHisPanel. The shared fields tabBtmWLen, tabBtmWidth and
 * resViewTabCursorIdx tie that layout to keyboard moves in resViewTabCrs and to mouse hit-testing
 * in panel6_MouseUp. Opening an entry saves the current view position, then loads or builds
 * typeset data through BBS.TXDB.TSDB and makes it viewTopi. Selection and edit mode are flags that
 * several entry points reset before acting; edit mode moves entries in two steps and saves the
 * history when it ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using VB = Microsoft.VisualBasic;


namespace nya
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills a Form11 property dialog for the focused item and shows it modally. mode stays 0
		/// when nothing suitable is selected. It becomes 1 for a board picked in wmListViewX5, and
		/// 2 for a thread from wmListViewX2, wmListViewX1 or the viewed log. The dialog is shown
		/// only when mode is nonzero.
		/// </summary>
		public void viewProperty()
		{
			System.Windows.Forms.DialogResult selRe = DialogResult.No;
			Form11 f11 = null;
			DB.TopicData bodePropT = null;
			DB.Topics bodeProrTT = null;
			Match AACHA, KENSU;
			string osusumeURL = "";

			try
			{
				int mode = 0;
				f11 = new Form11();
				// The dialog gets delegates so it can call http.getOsusume2ch, http.getSettingTXT
				// and http.getLocalRule itself.
				f11.osusume2ch = new Form11.osusumeDG(http.getOsusume2ch);
				f11.settingTXT = new Form11.readHtmlData2DG(http.getSettingTXT);
				f11.LocalRule = new Form11.readHtmlDataDG(http.getLocalRule);
				f11.settingTXTfilepath = "";

				if (tabSelectIndex == 1)
				{
					if (wmListViewX2.Focused)
					{
						// お気に入り対象
						if (wmListViewX2.Data.Count > 0 && wmListViewX2.selectIndex >= 0)
						{
							mode = 2;
							// selectIndex is used as one-based here, so row n maps to Data[n - 1].
							// The tag is then replaced by the live record from BBS.topicDB when
							// both board and thread are found there; otherwise the tag itself is
							// kept.
							bodePropT = (DB.TopicData)wmListViewX2.Data[wmListViewX2.selectIndex - 1].tag;
							bodeProrTT = BBS.topicDB.get(bodePropT.parent.category, bodePropT.parent.boardname, bodePropT.parent.url);
							if (bodeProrTT != null)
							{
								bodePropT = bodeProrTT.get(bodePropT.parent.category, bodePropT.parent.boardname, bodePropT.id);
								if (bodePropT == null)
									bodePropT = (DB.TopicData)wmListViewX2.Data[wmListViewX2.selectIndex - 1].tag;
								mode = 2;
							}
						}
					}
					else if (wmListViewX5.Focused)
					{
						// お気に入り対象
						if (wmListViewX5.Data.Count > 0)
						{
							DB.OkiniData tab = (DB.OkiniData)wmListViewX5.Data[wmListViewX5.selectIndex - 1].tag;
							if (tab != null)
							{
								bodeProrTT = BBS.topicDB.get(tab.category, tab.title, tab.url);
								if (bodeProrTT != null)
								{
									// Only a board with a matching topicDB entry qualifies, and
									// its stored url is overwritten with the favorite's url before
									// the dialog reads it.
									if (bodeProrTT.url != tab.url)
										bodeProrTT.url = tab.url;
									mode = 1;
								}
							}
						}
					}
				}
				else if (tabSelectIndex == 2)
				{
					if (wmListViewX1.Data.Count > 0 && wmListViewX1.selectIndex >= 0)
					{
						bodePropT = (DB.TopicData)wmListViewX1.Data[wmListViewX1.selectIndex - 1].tag;
						bodeProrTT = BBS.topicDB.get(bodePropT.parent.category, bodePropT.parent.boardname, bodePropT.parent.url);
						if (bodeProrTT != null)
						{
							bodePropT = bodeProrTT.get(bodePropT.parent.category, bodePropT.parent.boardname, bodePropT.id);
							if (bodePropT == null)
								bodePropT = (DB.TopicData)wmListViewX1.Data[wmListViewX1.selectIndex - 1].tag;
							mode = 2;
						}
					}
				}
				else if (tabSelectIndex == 3 && viewTopi != null)// ログ
				{
					// On the log tab the shown thread is used directly without a topicDB lookup,
					// so bodeProrTT stays null and settingTXTfilepath stays empty.
					mode = 2;
					bodePropT = viewTopi;
				}

				if (mode == 1)
				{
					if (bodeProrTT != null)
					{
						// Board mode disables the thread-only fields and the recommendation list,
						// and textBox3 shows the board's topicList.dat path under the log
						// directory.
						f11.textBox1.Enabled = false;
						f11.textBox6.Enabled = false;
						f11.button2.Enabled = false;
						f11.listBox1.Enabled = false;

						f11.textBox7.Text = bodeProrTT.category;
						f11.textBox8.Text = bodeProrTT.boardname;
						f11.textBox1.Text = "";
						f11.textBox2.Text = "http://" + bodeProrTT.url;
						// Trailing slashes are trimmed before one is appended, so bodeURL ends in
						// exactly one slash.
						f11.bodeURL = "http://" + bodeProrTT.url.TrimEnd('/') + "/";
						f11.settingTXTfilepath = FileLib.logdir(AppStatus.logDir) + @"\" + bodeProrTT.category + @"\" + bodeProrTT.boardname + @"\" + "setting.txt";
						f11.textBox3.Text = FileLib.logdir(AppStatus.logDir) + @"\" + bodeProrTT.category + @"\" + bodeProrTT.boardname + @"\" + "topicList.dat";
						f11.textBox4.Text = "";
						f11.textBox5.Text = "";
						f11.textBox6.Text = "";
					}
					else
					{
						mode = 0;
					}
				}
				else if (mode == 2)
				{
					if (bodePropT != null)
					{
						string threadURL = "";
						int type = BBScheck.getBodeType(bodePropT.parent.url);
						if (type == 3 || type == 2 || type == 9)
						{
							AACHA = Regex.Match(bodePropT.parent.url.TrimEnd('/'), "^(.*)/(.*)$");
							KENSU = Regex.Match(bodePropT.id, "^(\\d+)\\..*");
							if (type == 3) threadURL = "http://" + AACHA.Groups[1].Value + "/bbs/read.pl?";
							else if (type == 9) threadURL = "http://" + AACHA.Groups[1].Value + "/read.cgi?";
							else threadURL = "http://" + AACHA.Groups[1].Value + "/bbs/read.cgi?";

							threadURL = threadURL + "BBS=" + AACHA.Groups[2].Value + "&KEY=" + KENSU.Groups[1].Value + "&LAST=50";
							f11.button2.Enabled = false;
							f11.listBox1.Enabled = false;
						}
						else if (type == 1)
						{
							AACHA = Regex.Match(bodePropT.parent.url.TrimEnd('/'), "^(.*)/(.*)/(.*)$");
							KENSU = Regex.Match(bodePropT.id, "^(\\d+)\\..*");
							threadURL = "http://" + AACHA.Groups[1].Value + "/bbs/read.cgi/" + AACHA.Groups[2].Value + "/" + AACHA.Groups[3].Value + "/" + KENSU.Groups[1].Value + "/l50";
							f11.button2.Enabled = false;
							f11.listBox1.Enabled = false;
						}
						else
						{
							AACHA = Regex.Match(bodePropT.parent.url.TrimEnd('/'), "^(.*)/(.*)$");
							KENSU = Regex.Match(bodePropT.id, "^(\\d+)\\..*");
							threadURL = "http://" + AACHA.Groups[1].Value + "/test/read.cgi/" + AACHA.Groups[2].Value + "/" + KENSU.Groups[1].Value + "/l50";
							f11.osusume = "http://" + bodePropT.parent.url.TrimEnd('/') + "/i/" + KENSU.Groups[1].Value + ".html";// おすすめタグページ
							if (bodeProrTT != null)
							{
								f11.settingTXTfilepath = FileLib.logdir(AppStatus.logDir) + @"\" + bodeProrTT.category + @"\" + bodeProrTT.boardname + @"\" + "setting.txt";
							}
						}

						f11.bodeURL = "http://" + bodePropT.parent.url.TrimEnd('/') + "/";
						f11.textBox7.Text = bodePropT.parent.category;
						f11.textBox8.Text = bodePropT.parent.boardname;
						f11.textBox1.Text = bodePropT.title;
						f11.textBox2.Text = threadURL;
						// The local log path is the log directory, then category, then board name,
						// with the thread id as file name.
						f11.textBox3.Text = FileLib.logdir(AppStatus.logDir) + @"\" + bodePropT.parent.category + @"\" + bodePropT.parent.boardname + @"\" + bodePropT.id;
						f11.textBox4.Text = bodePropT.size.ToString();
						f11.textBox5.Text = bodePropT.LastG;
						f11.textBox6.Text = bodePropT.force;
					}
					else
					{
						mode = 0;
					}
				}
				if (mode > 0)
				{
					// selRe keeps its initial No when mode is 0, so no recommendation can be taken
					// without the dialog.
					selRe = f11.ShowDialog();
				}

				if (selRe == DialogResult.OK)
				{
					osusumeURL = f11.selOsusume;
				}
			}
			catch
			{
			}
			finally
			{
				// The dialog is disposed and the main form reactivated whether or not an exception
				// occurred. The catch above discards any exception from building or showing the
				// dialog.
				if (f11 != null)
					f11.Dispose();
				f11 = null;
				Activate();
			}

			if (osusumeURL != "")
			{
				// The chosen recommendation URL opens in pictViewer only after the dialog has been
				// disposed.
				pictViewer(osusumeURL);
			}
		}
		public void clipboardCopySureURL(object sender, System.EventArgs e)//クリップボードにスレURLを保存
		{
			clipboardCopySureURL();
		}
		/// <summary>
		/// Builds the same read URL as viewProperty, but for viewTopi, and puts it on the
		/// clipboard. It does nothing when no thread is shown.
		/// </summary>
		public void clipboardCopySureURL()//クリップボードにスレURLを保存
		{
			if (viewTopi != null)
			{
				Match AACHA, KENSU;

				string threadURL = "";
				int type = BBScheck.getBodeType(viewTopi.parent.url);
				if (type == 3 || type == 2 || type == 9)
				{
					AACHA = Regex.Match(viewTopi.parent.url.TrimEnd('/'), "^(.*)/(.*)$");
					KENSU = Regex.Match(viewTopi.id, "^(\\d+)\\..*");

					if (type == 3) threadURL = "http://" + AACHA.Groups[1].Value + "/bbs/read.pl?";
					else if (type == 9) threadURL = "http://" + AACHA.Groups[1].Value + "/read.cgi?";
					else threadURL = "http://" + AACHA.Groups[1].Value + "/bbs/read.cgi?";

					threadURL = threadURL + "BBS=" + AACHA.Groups[2].Value + "&KEY=" + KENSU.Groups[1].Value + "&LAST=50";
				}
				else if (type == 1)
				{
					AACHA = Regex.Match(viewTopi.parent.url.TrimEnd('/'), "^(.*)/(.*)/(.*)$");
					KENSU = Regex.Match(viewTopi.id, "^(\\d+)\\..*");
					threadURL = "http://" + AACHA.Groups[1].Value + "/bbs/read.cgi/" + AACHA.Groups[2].Value + "/" + AACHA.Groups[3].Value + "/" + KENSU.Groups[1].Value + "/l50";
				}
				else
				{
					AACHA = Regex.Match(viewTopi.parent.url.TrimEnd('/'), "^(.*)/(.*)$");
					KENSU = Regex.Match(viewTopi.id, "^(\\d+)\\..*");
					threadURL = "http://" + AACHA.Groups[1].Value + "/test/read.cgi/" + AACHA.Groups[2].Value + "/" + KENSU.Groups[1].Value + "/l50";
				}

				Clipboard.SetDataObject(threadURL);
			}
		}
		public void clipboardCopySureTitle(object sender, System.EventArgs e)//クリップボードにスレタイを保存
		{
			clipboardCopySureTitle();
		}
		public void clipboardCopySureTitle()//クリップボードにスレタイを保存
		{
			if (viewTopi != null)
			{
				Clipboard.SetDataObject(viewTopi.title);
			}
		}


		#region レスビュータブ処理
		// レスビュータブ処理系======
		// 戻るカーソル(取得済、タブ３のみ）
		private void resViewTabCrs(KeyEventArgs e)
		{
			// Moves the history cursor as in a grid of tabBtmWLen columns. Up and Down wrap to the
			// same column at the other end, while Left and Right wrap linearly through the list.
			// An empty history ignores every key.
			if (BBS.historyDb.hisTbl.Count < 1)
				return;

			if (e.KeyCode == Keys.Up)
			{
				resViewTabCursorIdxBak = resViewTabCursorIdx;
				resViewTabCursorIdx -= tabBtmWLen;
				if (resViewTabCursorIdx < 0)
				{
					// Wrapping upward adds the grid height rounded up to full rows, then steps
					// back a row if that lands past the last entry. Example: 7 entries, 3 columns,
					// cursor 1: 1 - 3 = -2, plus (7 / 3 + 1) * 3 = 9 gives 7, which is past the
					// end, so the result is 4, column 1 of the last row that has it.
					resViewTabCursorIdx += ((BBS.historyDb.hisTbl.Count / tabBtmWLen) + 1) * tabBtmWLen;
					if (resViewTabCursorIdx >= BBS.historyDb.hisTbl.Count)
						resViewTabCursorIdx -= tabBtmWLen;
					// A value still out of range restores the position saved before the move.
					if (resViewTabCursorIdx >= BBS.historyDb.hisTbl.Count || resViewTabCursorIdx < 0)
						resViewTabCursorIdx = resViewTabCursorIdxBak;
				}
				sureTabCursorPrint();
			}
			else if (e.KeyCode == Keys.Down)
			{
				resViewTabCursorIdxBak = resViewTabCursorIdx;
				resViewTabCursorIdx += tabBtmWLen;

				if (resViewTabCursorIdx >= BBS.historyDb.hisTbl.Count)
				{
					// Wrapping downward subtracts the same rounded grid height and adds a row back
					// if the result is negative. Example: 7 entries, 3 columns, cursor 5: 8 is
					// past the end, 8 - 9 = -1, then + 3 = 2, the top of column 2. Cursor 6 gives
					// 9 - 9 = 0.
					resViewTabCursorIdx -= ((BBS.historyDb.hisTbl.Count / tabBtmWLen) + 1) * tabBtmWLen;
					if (resViewTabCursorIdx < 0)
						resViewTabCursorIdx += tabBtmWLen;
					// Unlike Up, an unresolved value here falls back to the first entry, not the
					// previous position.
					if (resViewTabCursorIdx >= BBS.historyDb.hisTbl.Count || resViewTabCursorIdx < 0)
						resViewTabCursorIdx = 0;
				}
				sureTabCursorPrint();
			}
			else if (e.KeyCode == Keys.Left)
			{
				resViewTabCursorIdxBak = resViewTabCursorIdx;
				resViewTabCursorIdx -= 1;
				if (resViewTabCursorIdx < 0)
				{
					resViewTabCursorIdx = BBS.historyDb.hisTbl.Count - 1;
				}
				sureTabCursorPrint();
			}
			else if (e.KeyCode == Keys.Right)
			{
				resViewTabCursorIdxBak = resViewTabCursorIdx;
				resViewTabCursorIdx += 1;
				if (resViewTabCursorIdx >= BBS.historyDb.hisTbl.Count)
				{
					resViewTabCursorIdx = 0;
				}
				sureTabCursorPrint();
			}
			else if (e.KeyCode == Keys.Return)
			{
				hisTabSelect();
			}
			else if (e.KeyCode == Keys.F23)
			{
				// F23 is swallowed; every key other than the arrows, Return and F23 goes to
				// keyFunc.
				return;
			}
			else
			{
				keyFunc(e);
			}


		}
		/// <summary>
		/// Opens the history entry under the cursor in wmTextViewX1 after leaving selection and
		/// edit mode. An entry without a loaded topi is resolved through topicDB by category, board
		/// and url, then by file name; if that fails, nothing opens.
		/// </summary>
		private void hisTabSelect()
		{
			midokuokiniFlg = false;

			if (resViewTabCursorIdx < 0)
				return;

			if (textViewerStack.Count > 0)
			{
				textViewerRFF(false);
			}

			DelGe.TB_setVis(textBox8, false);// エラー表示隠し
			resViewTabSelMode = false;
			// Ending edit mode saves the history and runs sureTabSelout.
			if (resViewTabEditMode)
				resViewTabEditEnd();
			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;
			if (resViewTabCursorIdx < BBS.historyDb.hisTbl.Count)
			{
				DB.TopicData temT = ((DB.OkiniData)BBS.historyDb.hisTbl[resViewTabCursorIdx]).topi;
				if (temT == null)
				{
					DB.OkiniData tab = (DB.OkiniData)BBS.historyDb.hisTbl[resViewTabCursorIdx];
					DB.Topics topT = BBS.topicDB.get(tab.category, tab.board, tab.url);
					if (topT != null)
					{
						temT = topT.get(tab.category, tab.board, tab.filename);
					}
				}
				if (temT != null)
				{
					try
					{
						// The current thread's view position is saved before another thread can
						// replace it.
						saveViewPos(true);// DB更新
						// The same thread, matched by both id and title, is only redrawn.
						// Otherwise the view is cleared and the new thread's typeset data is
						// loaded.
						if (viewTopi != null && viewTopi.id == temT.id && viewTopi.title == temT.title)
						{
							wmTextViewX1.reDraw();
						}
						else
						{
							// 初期化
							viewTopi = null;
							viewTopiTSDT = null;
							wmTextViewX1.allclear();

							//　セット
							viewTopi = temT;
							// typeset
							viewTopiTSDT = BBS.TXDB.TSDB.get(temT);
							// Typeset data is built under a wait cursor when TSDB has none for the
							// thread yet. updateMPPosKeep receives the saved pos before reView
							// runs.
							if (viewTopiTSDT == null)
							{
								Cursor.Current = Cursors.WaitCursor;
								viewTopiTSDT = BBS.TXDB.TSDB.Add(temT);
								Cursor.Current = Cursors.Default;
							}

							if (viewTopiTSDT != null)
							{
								viewTopiTSDT.updateMPPosKeep = temT.pos;
								// 更新
								viewTopiTSDT.reView();
							}
						}

						Application.DoEvents();
						wmTextViewX1.Focus();



						// With info icons off and IconInfoOffwithHisTab set, the strip is hidden
						// after opening; otherwise it is re-laid out synchronously on this thread.
						if (!AppStatus.IconInfoOnOffFlag && AppStatus.IconInfoOffwithHisTab)
						{
							sureTabHide();
						}
						else
						{
							setHisPanelM();
						}
					}
					catch
					{
						// Any exception while switching threads shows an error box instead of
						// propagating.
						MessageBox.Show("ログ取得エラー");
					}
				}
			}
		}
		private void panel6_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			resViewTabTapTime = DateTime.Now;
		}
		/// <summary>
		/// Opens the clicked history tab. The click maps to a grid cell: column = X / tabBtmWidth,
		/// row = Y / (tabBtnH + 1), index = row * tabBtmWLen + column. For example, width 100,
		/// button height 20, 3 columns and a click at (250, 45) give column 2, row 2, index 8.
		/// </summary>
		private void panel6_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			midokuokiniFlg = false;

			if (textViewerStack.Count > 0)
			{
				textViewerRFF(false);
			}

			resViewTabSelMode = false;
			if (resViewTabEditMode)
				resViewTabEditEnd();
			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;
			sureTabCursorPrint();

			// Selection state is reset and the cursor redrawn even when tabs are disabled.
			if (!AppStatus.useTab)
				return;

			int x = e.X / tabBtmWidth;
			int y = e.Y / (AppStatus.tabBtnH + 1);
			int i = (tabBtmWLen * y) + x;

			if (i < BBS.historyDb.hisTbl.Count)
			{
				DB.TopicData temT = ((DB.OkiniData)BBS.historyDb.hisTbl[i]).topi;
				// Unlike hisTabSelect, an entry whose topi is null is not looked up, and the click
				// does nothing.
				if (temT != null)
				{
					try
					{
						saveViewPos(true);// DB更新

						// 表
						if (viewTopi == null || viewTopi.id != temT.id || viewTopi.title != temT.title)
						{
							viewTopi = null;
							viewTopiTSDT = null;
							wmTextViewX1.allclear();
							viewTopi = temT;
							// typeset
							viewTopiTSDT = BBS.TXDB.TSDB.get(temT);
							if (viewTopiTSDT == null)
							{
								Cursor.Current = Cursors.WaitCursor;
								viewTopiTSDT = BBS.TXDB.TSDB.Add(temT);


								Cursor.Current = Cursors.Default;
							}

							if (viewTopiTSDT != null)
							{
								viewTopiTSDT.updateMPPosKeep = temT.pos;
								// 更新
								viewTopiTSDT.reView();
								// label3 shows the board name in 《》 followed by the title only
								// when typeset data exists.
								label3.Text = "《" + viewTopi.parent.boardname + "》 " + viewTopi.title;
							}
						}

						// 更新
						resViewTabCursorIdx = i;
						selectTab(3);

						if (!AppStatus.IconInfoOnOffFlag && AppStatus.IconInfoOffwithHisTab)
						{
							sureTabHide();
						}
						else
						{
							setHisPanel();
						}
					}
					catch
					{
						MessageBox.Show("ログ取得エラー");
					}
				}
			}
		}



		/// <summary>
		/// Starts setHisPanelM on a new thread unless one is still running. Because setHisPanelM
		/// clears setHisPanelThread when it finishes, a request made during a layout is dropped
		/// rather than queued.
		/// </summary>
		public void setHisPanel()
		{
			if (!AppStatus.useTab)
				return;

			if (AppStatus.HistoryPanel && setHisPanelThread == null)
			{
				setHisPanelThread = new Thread(new ThreadStart(setHisPanelM));
				setHisPanelThread.Start();
			}
		}
		/// <summary>
		/// Places one label per history entry in rows across panel6, colours each one and hides
		/// unused labels. It runs on the caller's thread, either called directly or as the body of
		/// setHisPanelThread, and clears setHisPanelThread on every exit path.
		/// </summary>
		public void setHisPanelM()
		{
			if (!AppStatus.useTab)
			{
				setHisPanelThread = null;
				return;
			}

			try
			{
				// HisTabSetStopFlg is cleared first; setting it during the loop stops later labels
				// from being updated.
				HisTabSetStopFlg = false;
				if (AppStatus.HistoryPanel)
				{
					int w = AppStatus.tabBtnH * AppStatus.tabWidth;

					int pW = DelGe.getPanelWidth(panel6);
					// Each tab is tabBtnH * tabWidth wide plus a one-pixel gap, and the panel
					// width is divided into whole tabs with the remainder spread evenly. Example:
					// panel 600, tabBtnH 20, tabWidth 5: w = 100, 600 / 101 = 5 columns, each 600
					// / 5 = 120 wide.
					this.tabBtmWLen = pW / (w + 1);
					this.tabBtmWidth = pW / this.tabBtmWLen;

					// 登録数
					if (BBS.historyDb.hisTbl.Count > 0)
						this.h = ((BBS.historyDb.hisTbl.Count - 1) / this.tabBtmWLen) + 1;
					else
						this.h = 1;

					// The row count is the entry count rounded up to whole rows, at least one. For
					// example, 7 entries in 5 columns give 2 rows, and with tabBtnH 20 a height of
					// 2 * 21 + 1 = 43.
					HisTabHeight = h * (AppStatus.tabBtnH + 1) + 1;

					int vmDisH = DelGe.getPanelHeight(panel10);
					// The strip height is capped at 90% of panel10's height, while labels are
					// still placed for every entry.
					int vmDisHp = (int)(vmDisH * 0.9);
					if (HisTabHeight > vmDisHp)
						HisTabHeight = vmDisHp;

					DelGe.setPanelHeight(panel6, HisTabHeight);

					// textBox8 shows the title only in selection mode with info icons off; in all
					// other cases it is hidden.
					if (!AppStatus.IconInfoOnOffFlag && resViewTabSelMode)
					{
						DelGe.TB_setTPos(textBox8, panel10, AppStatus.infoFontH, HisTabHeight);
					}
					else
					{
						DelGe.TB_setVis(textBox8, false);
					}


					Size tabS = new Size(this.tabBtmWidth - 1, AppStatus.tabBtnH);

					int pmX = 1;
					int pmY = 1;
					int x = 0;
					int i = 0;
					foreach (Label tab in this.tabBtms)
					{
						if (HisTabSetStopFlg)
							break;

						if (i < BBS.historyDb.hisTbl.Count)
						{
							DelGe.setLabelLocation(tab, new Point(pmX, pmY));
							DelGe.LBLVisible(tab, true); ;
							try
							{
								DelGe.setLabelSizeFont(tab, AppStatus.tabFont, tabS);

								// 表示中だとわかるように BACKgroundを線変更する（ロード済み）
								if (viewTopiTSDT != null && viewTopiTSDT.topi.id == ((DB.OkiniData)BBS.historyDb.hisTbl[i]).filename)
								{
									if (!resViewTabSelMode)
									{
										DelGe.setLabelColorBF(tab, System.Drawing.SystemColors.ActiveCaption, System.Drawing.SystemColors.ActiveCaptionText);
									}
									else
									{
										DelGe.setLabelColorBF(tab, System.Drawing.SystemColors.ActiveCaption, System.Drawing.SystemColors.ActiveBorder);
										DelGe.TB_setTxt(mainForm.textBox8, viewTopiTSDT.topi.title);
									}
									resViewTabCursorIdxBak = i;
									resViewTabCursorIdx = i;
								}
								else
								{
									// Other entries get a foreground colour from topi.st and store
									// a matching st on the history entry. topi.st 9 or 10 gives
									// Crimson and st 9; topi.st 1 gives OrangeRed and st 2.
									// Otherwise, when get as an integer exceeds pos, the result is
									// Blue and st 1; if not, the window text colour and st 0.
									DelGe.setLabelColorB(tab, Color.WhiteSmoke);

									//未読判定
									if (((DB.OkiniData)BBS.historyDb.hisTbl[i]).topi.st == 9 || ((DB.OkiniData)BBS.historyDb.hisTbl[i]).topi.st == 10)
									{
										DelGe.setLabelColorF(tab, Color.Crimson);
										((DB.OkiniData)this.BBS.historyDb.hisTbl[i]).st = 9;
									}
									else if (((DB.OkiniData)BBS.historyDb.hisTbl[i]).topi.st != 1)
									{
										if (System.Convert.ToInt32(((DB.OkiniData)BBS.historyDb.hisTbl[i]).topi.get) > ((DB.OkiniData)BBS.historyDb.hisTbl[i]).topi.pos)
										{
											DelGe.setLabelColorF(tab, Color.Blue);
											((DB.OkiniData)this.BBS.historyDb.hisTbl[i]).st = 1;
										}
										else
										{
											DelGe.setLabelColorF(tab, SystemColors.WindowText);
											((DB.OkiniData)this.BBS.historyDb.hisTbl[i]).st = 0;
										}
									}
									else
									{
										DelGe.setLabelColorF(tab, Color.OrangeRed);
										((DB.OkiniData)this.BBS.historyDb.hisTbl[i]).st = 2;
									}
								}
							}
							catch
							{
							}
							// An entry whose topi is null throws inside the colouring try and
							// keeps its previous colours. An empty title is filled in from its
							// thread through updateTPgetTitle.
							try
							{
								// タイトルが空のものはスレから取得する
								if (((DB.OkiniData)BBS.historyDb.hisTbl[i]).title == "" && ((DB.OkiniData)BBS.historyDb.hisTbl[i]).topi != null)
								{
									((DB.OkiniData)BBS.historyDb.hisTbl[i]).title = updateTPgetTitle(((DB.OkiniData)BBS.historyDb.hisTbl[i]).topi);
								}
							}
							catch
							{
							}
							DelGe.LBL_setTxt(tab, ((DB.OkiniData)BBS.historyDb.hisTbl[i]).title);
							// Placement advances one column at a time, then drops one tab height
							// plus a pixel to the next row after tabBtmWLen labels.
							x++;
							if (x >= this.tabBtmWLen)
							{
								x = 0;
								pmX = 1;
								pmY += AppStatus.tabBtnH + 1;
							}
							else
								pmX += this.tabBtmWidth;
						}
						else
						{
							// Labels past the last entry are hidden; only as many entries as
							// tabBtms has labels are shown.
							DelGe.LBLVisible(tab, false); ;
						}
						i++;
					}
				}
			}
			catch
			{
			}

			setHisPanelThread = null;
		}

		public void updateHisPanel()
		{
			setHisPanel();
		}
		public void clearHisPanel(object sender, System.EventArgs e)
		{
			clearHisPanel();
		}
		public void clearHisPanel()//クリアする
		{
		}
		// 取得ログパネル表示切替//onof
		public void HisPanelOnOff(object sender, System.EventArgs e)
		{
			HisPanelOnOff();
		}
		public void HisPanelOnOff()
		{
			// Turns the strip on only when it is off, tabs are enabled and the history is
			// non-empty. Every other case turns it off, so with an empty history this call hides
			// the strip. Either way the text view is updated, and it is refocused when on the log
			// tab.
			if (!AppStatus.HistoryPanel && AppStatus.useTab && BBS.historyDb.hisTbl.Count > 0)
			{
				AppStatus.HistoryPanel = true;
				wmListViewX1.HistoryPanel = true;
				wmListViewX2.HistoryPanel = true;
				setHisPanel();
			}
			else
			{
				DelGe.TB_setVis(textBox8, false);// エラー表示隠し
				AppStatus.HistoryPanel = false;
				wmListViewX1.HistoryPanel = false;
				wmListViewX2.HistoryPanel = false;
				// Hiding sets panel6 to zero height and ends edit mode, which saves the history.
				DelGe.setPanelHeight(panel6, 0);
				if (resViewTabEditMode)
					resViewTabEditEnd();
			}
			wmTextViewX1.viewUpdate();
			if (tabSelectIndex == 3)
				DelGe.wmTextViewFocus(wmTextViewX1);
		}
		// 取得ログパネル表示切替
		public void HisPanelOnOffA()
		{
			// Unlike HisPanelOnOff, this toggles on AppStatus.HistoryPanel alone, without checking
			// useTab or the history count. setHisPanel still returns early when tabs are off.
			if (AppStatus.HistoryPanel)
			{
				DelGe.TB_setVis(textBox8, false);// エラー表示隠し
				AppStatus.HistoryPanel = false;
				wmListViewX1.HistoryPanel = false;
				wmListViewX2.HistoryPanel = false;
				DelGe.setPanelHeight(panel6, 0);
				if (resViewTabEditMode)
					resViewTabEditEnd();
			}
			else
			{
				AppStatus.HistoryPanel = true;
				wmListViewX1.HistoryPanel = true;
				wmListViewX2.HistoryPanel = true;
				setHisPanel();
			}
			wmTextViewX1.viewUpdate();
			if (tabSelectIndex == 3)
				DelGe.wmTextViewFocus(wmTextViewX1);
		}
		// 取得ログパネルを表示して更新
		public void HisPanelUpdate()
		{
			// Forces the strip on and starts a background layout without checking the history
			// count.
			AppStatus.HistoryPanel = true;
			wmListViewX1.HistoryPanel = true;
			wmListViewX2.HistoryPanel = true;
			setHisPanel();
			wmTextViewX1.viewUpdate();
			if (tabSelectIndex == 3)
				DelGe.wmTextViewFocus(wmTextViewX1);
		}
		#endregion

		// Tab選択モードに
		public void sureTabSelMode(object sender, System.EventArgs e)
		{
			sureTabSelMode();
		}
		/// <summary>
		/// Enters tab selection mode on the log tab. It clears both modes, shows the strip if it is
		/// off, and shows the current title in textBox8 when info icons are off. It then sets the
		/// mode flag on both the form and wmTextViewX1 and moves focus to textBox7. With an empty
		/// history it only refocuses the view.
		/// </summary>
		public void sureTabSelMode()
		{
			if (tabSelectIndex != 3)
				return;

			resViewTabSelMode = false;
			if (resViewTabEditMode)
				resViewTabEditEnd();

			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;

			if (BBS.historyDb.hisTbl.Count < 1)
			{
				DelGe.wmTextViewFocus(wmTextViewX1);
				return;
			}


			if (!AppStatus.HistoryPanel)
			{
				HisPanelUpdate();
			}
			// When resViewTabSee is false, the layout runs synchronously while selection mode is
			// still off, so the shown thread gets the normal highlight colours.
			if (!resViewTabSee)
			{
				resViewTabSee = true;
				wmTextViewX1.resViewTabSelMode = resViewTabSelMode;
				setHisPanelM();
			}

			if (!AppStatus.IconInfoOnOffFlag)
			{
				DelGe.TB_setTPos(textBox8, panel10, AppStatus.infoFontH, HisTabHeight);
				if (viewTopiTSDT != null && viewTopiTSDT.topi != null)
				{
					DelGe.TB_setTxt(mainForm.textBox8, viewTopiTSDT.topi.title);
				}
			}
			// 移動制限開始
			resViewTabSelMode = true;
			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;
			textBox7.Focus();
		}
		// Tab選択モードにOn
		public bool sureTabSelModeOn()
		{
			// Works like sureTabSelMode but reports success, returning false off the log tab or
			// with an empty history. It shows the strip through HisPanelOnOff and has no
			// resViewTabSee step.
			if (tabSelectIndex != 3)
				return false;

			resViewTabSelMode = false;
			if (resViewTabEditMode)
				resViewTabEditEnd();

			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;

			if (BBS.historyDb.hisTbl.Count < 1)
			{
				wmTextViewX1.Focus();
				return false;
			}

			if (!AppStatus.HistoryPanel)
			{
				HisPanelOnOff();
			}

			if (!AppStatus.IconInfoOnOffFlag)
			{
				DelGe.TB_setTPos(textBox8, panel10, AppStatus.infoFontH, HisTabHeight);
				if (viewTopiTSDT != null && viewTopiTSDT.topi != null)
				{
					DelGe.TB_setTxt(mainForm.textBox8, viewTopiTSDT.topi.title);
				}
			}

			// 移動制限開始
			resViewTabSelMode = true;
			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;
			textBox7.Focus();

			return true;
		}

		// Tab選択モードを抜ける
		public void sureTabSelout(object sender, System.EventArgs e)
		{
			sureTabSelout();
		}
		/// <summary>
		/// Leaves selection and edit mode and hides textBox8. It then either hides the strip or
		/// re-lays it out in the background, and finally restores view focus and the label3 title.
		/// </summary>
		public void sureTabSelout()
		{
			DelGe.TB_setVis(textBox8, false);
			resViewTabSelMode = false;
			if (resViewTabEditMode)
				resViewTabEditEnd();

			wmTextViewX1.resViewTabSelMode = resViewTabSelMode;
			if (!AppStatus.IconInfoOnOffFlag && AppStatus.IconInfoOffwithHisTab)
			{
				sureTabHide();
			}
			else
			{
				setHisPanel();
			}
			wmTextViewX1.Focus();
			if (viewTopi != null)
				DelGe.LBL_setTxt(mainForm.label3, viewTopi.title);

		}

		// 現在のスレを消す
		public void sureTabSelClose(object sender, System.EventArgs e)
		{
			sureTabSelClose();
		}
		/// <summary>
		/// Removes the entry under the cursor, re-lays out the strip synchronously and keeps the
		/// cursor in range.
		/// </summary>
		public void sureTabSelClose()
		{
			DelGe.TB_setVis(textBox8, false);// エラー表示隠し

			if (BBS.historyDb.hisTbl.Count <= 0)
				return;

			if (resViewTabCursorIdx < 0)
				return;

			// 更新
			saveViewPos(true);// DB更新
			if (resViewTabCursorIdx < BBS.historyDb.hisTbl.Count)
			{
				// When the entry is the shown thread and its typeset data is busy, nothing is
				// removed and label3 reports it. Otherwise the view is cleared before removal.
				if (viewTopi != null && ((DB.OkiniData)BBS.historyDb.hisTbl[resViewTabCursorIdx]).topi != null && viewTopi.id == ((DB.OkiniData)BBS.historyDb.hisTbl[resViewTabCursorIdx]).topi.id)
				{
					if (viewTopiTSDT.chkBusyFlg())
					{
						DelGe.LBL_setTxt(mainForm.label3, "このスレは現在、更新中です");
						return;
					}
					// クリア
					viewTopi = null;
					viewTopiTSDT = null;
					wmTextViewX1.allclear();
				}

				// 完全に消すわけではなく、履歴DBに保存する。
				try
				{
					// A failure while recording the entry is ignored, and the deletion still
					// happens.
					BBS.historyDb.addSureHis((DB.OkiniData)BBS.historyDb.hisTbl[resViewTabCursorIdx], 4, true);
				}
				catch
				{
				}


				BBS.historyDb.delete(resViewTabCursorIdx);
				setHisPanelM();
			}

			// The cursor clamps to the new last index, which is -1 once the list is empty.
			if (resViewTabCursorIdx >= BBS.historyDb.hisTbl.Count)
				resViewTabCursorIdx = BBS.historyDb.hisTbl.Count - 1;
			sureTabCursorPrint();
		}
		public void sureTabAllClose(object sender, System.EventArgs e)
		{
			sureTabAllClose();
		}
		/// <summary>
		/// Saves the current thread's view and read positions to its board, then clears the history
		/// and re-lays out the strip.
		/// </summary>
		public void sureTabAllClose()
		{
			// とりあえず保存
			if (viewTopi != null)
			{
				if (textViewerStack.Count > 0)
				{
					textViewerRFF(false);
				}
				int pos = wmTextViewX1.getViewPos();
				int read = wmTextViewX1.getReadPos();
				// && binds tighter than ||, so the thread is saved when pos is positive and
				// changed, or when read is positive and changed. For example, pos 0 with read
				// moving from 10 to 20 still saves, and it stores both values.
				if (pos > 0 && viewTopi.pos != pos || read > 0 && viewTopi.readpos != read)
				{
					viewTopi.pos = pos;
					viewTopi.readpos = read;
					viewTopi.parent.save();
				}
			}

			BBS.historyDb.clear();
			setHisPanelM();

			// The cursor moves to the last remaining entry, or -1 when none remain.
			resViewTabCursorIdx = BBS.historyDb.hisTbl.Count - 1;
			sureTabCursorPrint();

			if (tabSelectIndex == 3)
				wmTextViewX1.Focus();
		}
		/// <summary>
		/// Moves a history entry in two calls on the log tab. The first call stores the cursor in
		/// hisTabEditSelB. The second ends edit mode if the cursor has not moved, or else moves the
		/// stored entry to the cursor index. Example: select at 1, move the cursor to 4, call
		/// again: historyDb.move(1, 4) runs, the strip refreshes and the cursor is set back to 4.
		/// </summary>
		public void resViewTabEdit()
		{
			if (tabSelectIndex != 3)
				return;

			if (!AppStatus.useTab)
				return;

			// 編集モード以外の移動は選択
			if (resViewTabCursorIdx < BBS.historyDb.hisTbl.Count)
			{
				if (hisTabEditSelB < 0)
				{
					hisTabEditSelB = resViewTabCursorIdx;
					return;
				}
				else if (hisTabEditSelB == resViewTabCursorIdx)
				{
					resViewTabEditEnd();
					DelGe.LBL_setTxt(mainForm.label3, "選択：" + resViewTabCursorIdx.ToString());
				}
				else
				{
					DelGe.LBL_setTxt(mainForm.label3, "移動：" + hisTabEditSelB.ToString() + " → " + resViewTabCursorIdx.ToString());
					// ここで移動処理
					int i = resViewTabCursorIdx;
					BBS.historyDb.move(hisTabEditSelB, resViewTabCursorIdx);

					HisPanelUpdate();

					resViewTabCursorIdx = i;
					sureTabCursorPrint();
					textBox7.Focus();
				}
				// Any second call resets the stored source to -1, so the next call starts a new
				// selection.
				hisTabEditSelB = -1;
			}
		}

		public void resViewTabEditStart(object sender, System.EventArgs e)
		{
			resViewTabEditStart();
		}
		/// <summary>
		/// Toggles edit mode on the log tab, so a second call ends it. Entering turns selection
		/// mode on first when the strip is hidden or not yet in selection mode.
		/// </summary>
		public void resViewTabEditStart()
		{
			if (tabSelectIndex != 3)
				return;

			if (resViewTabEditMode)
			{
				resViewTabEditEnd();
				return;
			}

			if (!AppStatus.useTab)
				return;

			if (!AppStatus.HistoryPanel)
			{
				// Tab選択モードにOn
				sureTabSelModeOn();
			}
			else if (!resViewTabSelMode)
			{
				// Tab選択モードにOn
				sureTabSelModeOn();
			}
			resViewTabEditMode = true;
		}
		/// <summary>
		/// Saves the history, reports the end in label3 and leaves selection mode. The flag is
		/// cleared before sureTabSelout, which itself calls this method whenever edit mode is still
		/// set.
		/// </summary>
		public void resViewTabEditEnd()
		{
			if (resViewTabEditMode)
			{
				DelGe.LBL_setTxt(mainForm.label3, "履歴タブ編集終了");
				BBS.historyDb.save();
				resViewTabEditMode = false;
				sureTabSelout();
			}
		}




		// タブONOFF
		public void HisTabOnOff(object sender, System.EventArgs e)
		{
			// Both overloads only forward to HisPanelOnOff.
			HisPanelOnOff();
		}
		public void HisTabOnOff()
		{
			HisPanelOnOff();
		}

		// Tabモード操作
		public void HisTabSelMode(object sender, System.EventArgs e)
		{
			HisTabSelMode();
		}
	}
}
