/*
 * Handles a list of saved boards and threads grouped into named categories: opening an entry,
 * editing the list, and fetching updates for many saved threads at once. Key and menu handlers
 * share mode state on the form, so okiniChgOrdModeFlg and okiniChgOrdModeNo decide whether a list
 * selection opens an entry or counts as a reorder, category-move or delete step. NextOkini builds
 * a popup of threads with unread posts and keeps nextOkiniTbl aligned with the menu items that
 * NextOkiniSel indexes later. okiniJyunkai fills jyunkaiQueue and starts up to connectLTH http2
 * workers that pull from it through getJyunkaiQueue. The workers report back through
 * okiniJyunkaiME for each item and okiniJyunkaiMF for each finished worker, and the last worker to
 * finish saves changed boards and resets the shared counters.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.VisualBasic.FileIO;

namespace nya
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Acts on a row chosen in wmListViewX2, the entries of the current category. e may be null
		/// when called without a key event. While an edit mode is on, the selection only feeds that
		/// mode. Otherwise a board entry opens in tab 2 and a thread opens in tab 3, recording the
		/// thread in historyDb with the given mode.
		/// </summary>
		private void okiKeyDowmItemSel(KeyEventArgs e, object tag, int selIndex, int mode)
		{
			if (e != null)
			{
				e.Handled = true;
			}
			if (form1KeyDelFlg == 1)
			{
				return;
			}
			if (selectOkiPL == null)
			{
				return;
			}
			resViewTabSelMode = false;
			if (okiniChgOrdModeFlg)
			{
				switch (okiniChgOrdModeNo)
				{
					// Reordering takes two selections, and okiniChgOrdModeSelN is -1 while none is
					// pending. Example: picking row 4 stores 4; then picking row 1 gives mv = -3,
					// calls moveTP(4, -3) and sets the cursor to 2, because cursor positions are
					// data index + 1.
					case 1:
						if (okiniChgOrdModeSelN >= 0)
						{
							int to = selIndex;
							int mv = selIndex - okiniChgOrdModeSelN;
							// Picking the same row twice gives mv = 0, which moves nothing but
							// still ends the pending move.
							if (mv != 0)
							{
								selectOkiPL.moveTP(okiniChgOrdModeSelN, mv);
								viewOkiniTP();
								updateTP2();
								wmListViewX2.setCursorPos(selIndex + 1);
								wmListViewX2.viewUpdate();
							}
							label3.Text = "移動：" + okiniChgOrdModeSelN.ToString() + " → " + to.ToString();
							okiniChgOrdModeSelN = -1;
						}
						else
						{
							okiniChgOrdModeSelN = selIndex;
							if (tag is DB.TopicData)
							{
								label3.Text = "移動選択：" + ((DB.TopicData)tag).title;
							}
							else if (tag is DB.OkiniData)
							{
								label3.Text = "移動選択：" + ((DB.OkiniData)tag).title;
							}
						}
						wmListViewX2.Focus();
						break;
					// The edit flag is left on for modes 2 and 3, so each later selection moves or
					// deletes another entry until some other action turns the mode off.
					case 2:
						okiniiriCateMOVM(selectOkiPL, selIndex);
						break;
					case 3:
						okiniiriDelModeM(selectOkiPL, selIndex);
						break;
				}
				// Returning here keeps any edit-mode selection from also opening the entry.
				return;
			}
			// Clearing this flag lets NextOkini show its "nothing unread" message again on the
			// next call.
			midokuokiniFlg = false;

			if (this.textViewerStack.Count > 0)
			{
				textViewerRFF(false);
			}
			this.saveViewPos(true);
			if (tag == null)
			{
				return;
			}
			// Only board entries of type "1" are opened here; other entry types fall through to
			// the history panel refresh without opening anything.
			if (tag is DB.OkiniData)
			{
				if (((DB.OkiniData)tag).type == "1")
				{ //板
					this.wmListViewX1.clear();
					DB.OkiniData okt = (DB.OkiniData)tag;
					if (okt != null)
					{
						// The board is found by category, title and url, or created if missing.
						// Its url is then made to match the entry, so a changed address stored in
						// the entry wins.
						DB.Topics viewBD = BBS.topicDB.get(okt.category, okt.title, okt.url);
						if (viewBD == null)
						{
							viewBD = BBS.topicDB.add("", okt.url, okt.category, okt.title);
						}
						if (viewBD.url != okt.url)
						{
							viewBD.url = okt.url;
						}
						wmListViewX1.setCursorPos(1);
						viewBoard = viewBD;
						viewBD.update();
					}
					else
					{
						viewBoard = null;
						label3.Text = "";
					}
					wmListViewX1.keyClearFlg = true;
					selectTab(2, false);
					wmListViewX1.setCursorPos(1);
					wmListViewX1.Focus();
				}
			}
			else if (tag is DB.TopicData)
			{
				DB.TopicData okt = (DB.TopicData)tag;
				if (okt == null)
				{
					return;
				}
				// The thread is swapped for the instance held by its board in topicDB, so state
				// stored there, such as pos, is used. If the board has no such thread, the
				// original tag is kept. If the board itself is missing, both board and thread are
				// created from the tag.
				DB.Topics okbd1 = BBS.topicDB.get(okt.parent.category, okt.parent.boardname, okt.parent.url);
				if (okbd1 != null)
				{
					okt = okbd1.get(okt.parent.category, okt.parent.boardname, okt.id);
					if (okt == null)
					{
						okt = (DB.TopicData)tag;
					}
				}
				else
				{
					okbd1 = BBS.topicDB.add("", okt.parent.url, okt.parent.category, okt.parent.boardname);
					okt = okbd1.add(okt.id, okt.title);
				}

				if (okt == null)
				{
					return;
				}
				if (okt.title == "")
				{
					okt.title = updateTPgetTitle((DB.TopicData)tag);
				}

				// A null history record aborts here, before the viewer is cleared, so the current
				// thread stays on screen.
				DB.OkiniData okh = BBS.historyDb.add(okt, mode);
				if (okh == null)
				{
					return;
				}

				// Both references are cleared before allclear so that nothing still points at the
				// old thread while the viewer is reset.
				viewTopiTSDT = null;
				viewTopi = null;
				wmTextViewX1.allclear();

				wmTextViewX1.keyClearFlg = true;
				wmTextViewX1.Focus();

				// When TopicResLRScrollDef is set, every newly opened thread starts in the
				// configured key mode, with image 4 shown for mode 0 and image 3 otherwise.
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

				// The per-thread display data is fetched or created on demand, so a thread opened
				// for the first time still gets an entry.
				viewTopiTSDT = BBS.TXDB.TSDB.get(okt);
				if (viewTopiTSDT == null)
				{
					viewTopiTSDT = BBS.TXDB.TSDB.Add(okt);
				}
				moveCursorStack.Clear();
				viewTopi = okt;
				selectTab(3);
				if (viewTopiTSDT != null)
				{
					// Wiring NextOkini into the viewer lets it jump straight to the next thread
					// with unread posts.
					wmTextViewX1.nextOkini = new WMTextView.WMTextViewX.nextOkiniDG(this.NextOkini);
					viewTopiTSDT.updateMPPosKeep = okt.pos;
					// With local equal to 0 the data is refreshed through update; otherwise the
					// stored data is only redisplayed with reView.
					if (AppStatus.local == 0)
					{
						viewTopiTSDT.update();
					}
					else
					{
						viewTopiTSDT.reView();
					}
				}
			}
			// 履歴リストを更新
			if (AppStatus.useTab)
			{
				if (AppStatus.HistoryPanel)
				{
					this.HisPanelUpdate();
				}
			}
		}
		/// <summary>
		/// The menu item's text is the category name. Focus goes to the entry list when the
		/// category has entries and to the category list (wmListViewX5) when it is empty or
		/// unknown.
		/// </summary>
		private void softMenuSelectOkiniCate(object sender, System.EventArgs e)
		{
			DB.OKINIPOOL oKP = BBS.okiniiriDb.get(((MenuItem)sender).Text);
			if (oKP != null)
			{
				selectOkiPL = oKP;
				selectOkiniCate = oKP.name;
				wmListViewX2.setCursorPos(1);
				viewOkiniTP();
				if (oKP.okiniPL.Count > 0)
				{
					wmListViewX2.Focus();
				}
				else
				{
					wmListViewX5.Focus();
				}
			}
			else
			{
				selectOkiPL = null;
				selectOkiniCate = "";
				wmListViewX5.Focus();
			}
		}
		/// <summary>
		/// 「次の」ボタンで「未読お気に入り」スレッドを見に行く
		/// </summary>
		/// <returns>false スレが見つからない true オープン（見つかった、お気にスレからいろんな理由で見るの中・・・）</returns>
		public bool NextOkini()
		{
			// Both guards return false before any state changes, so the caller can handle "next"
			// another way.
			if (!AppStatus.nextokiniview)
			{
				return false;
			}
			if (textViewerStack.Count > 0)
			{
				return false;
			}
			this.saveViewPos(true);
			int str = 0;
			int len = 0;
			int dt = 0;
			nextOkiniTbl.Clear();
			this.contextMenu1.MenuItems.Clear();
			bool updateF = false;
			// Lists every thread entry (type "2" with topi set) whose unread count res - readpos
			// is above zero. Any exception for one entry, such as a non-numeric res, skips just
			// that entry.
			foreach (DB.OKINIPOOL pol in BBS.okiniiriDb.okiniCate)
			{
				foreach (DB.OkiniData okn in pol.okiniPL)
				{
					try
					{
						if (okn.type == "2" && okn.topi != null)
						{
							if (okn.topi.res != "")
							{
								dt = Convert.ToInt32(okn.topi.res) - okn.topi.readpos;
							}
							else
							{
								dt = 0;
							}

							// Missing titles are filled in as a side effect, and updateF makes the
							// database save once after the loop instead of once per entry.
							if (okn.topi.title == "")
							{
								okn.topi.title = updateTPgetTitle(okn.topi);
								if (okn.topi.title != "")
								{
									updateF = true;
								}
							}
							if (dt > 0)
							{
								MenuItem tmpmi = new MenuItem();
								tmpmi.Click += new System.EventHandler(this.NextOkiniSel);
								str = 0;
								len = 0;
								// Shortens the title to an estimated width of 150. Characters
								// below '`' count 7, others below 0xFF count 5, and the rest count
								// 10. Example: a title of 16 wide characters reaches exactly 150
								// after 15 characters, the 16th makes 160, so 15 are kept.
								for (int i = 0; i < okn.title.Length; i++)
								{
									if (okn.title[i] < '`')
									{
										len += 7;
									}
									else if (okn.title[i] < '\x00ff')
									{
										len += 5;
									}
									else
									{
										len += 10;
									}
									if (len > 150)
									{
										break;
									}
									else
									{
										str++;
									}
								}
								tmpmi.Text = "[" + dt.ToString() + "]" + okn.title.Substring(0, str);
								this.contextMenu1.MenuItems.Add(tmpmi);
								// The table and the menu are filled in the same order, so menu
								// position i maps to nextOkiniTbl[i]; NextOkiniSel depends on
								// this.
								this.nextOkiniTbl.Add(okn.topi);
							}
						}
					}
					catch
					{
					}
				}
			}
			if (updateF)
			{
				BBS.okiniiriDb.save();
			}
			if (nextOkiniTbl.Count > 0)
			{
				// The popup is placed 10 pixels from the left in landscape and a tenth of the
				// width in portrait, always a tenth of the height down.
				if (mainForm.Width > mainForm.Height)
				{
					this.contextMenu1.Show((Control)mainForm, new System.Drawing.Point(10, mainForm.Height / 10));
				}
				else
				{
					this.contextMenu1.Show((Control)mainForm, new System.Drawing.Point(mainForm.Width / 10, mainForm.Height / 10));
				}
			}
			else
			{
				// The first call with nothing unread shows a message and returns true. A repeated
				// call returns false until midokuokiniFlg is cleared by opening a thread.
				if (midokuokiniFlg)
				{
					return false;
				}
				DelGe.LBL_setTxt(mainForm.label3, "未読のお気に入りはありません");
				midokuokiniFlg = true;
				return true;
			}

			return true;
		}
		/// <summary>
		/// Blocks the calling thread for one second each time it runs.
		/// </summary>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			System.Threading.Thread.Sleep(1000);
		}
		/// <summary>
		/// Opens the thread picked from the NextOkini popup by the position of the clicked item.
		/// The board of the thread being left is saved first. Any exception abandons the switch
		/// silently.
		/// </summary>
		private void NextOkiniSel(object sender, System.EventArgs e)
		{
			try
			{
				midokuokiniFlg = false;
				int idx = contextMenu1.MenuItems.IndexOf((MenuItem)sender);
				if (viewTopi != null)
				{
					viewTopi.parent.save();
				}
				DB.TopicData otd = (DB.TopicData)this.nextOkiniTbl[idx];
				DB.OkiniData okh = BBS.historyDb.add(otd);
				if (okh == null)
				{
					return;
				}
				viewTopiTSDT = null;
				viewTopi = null;
				wmTextViewX1.allclear();
				wmTextViewX1.Focus();
				viewTopiTSDT = BBS.TXDB.TSDB.get(otd);
				if (viewTopiTSDT == null)
				{
					viewTopiTSDT = BBS.TXDB.TSDB.Add(otd);
				}
				moveCursorStack.Clear();
				viewTopi = otd;
				selectTab(3);
				if (viewTopiTSDT != null)
				{
					viewTopiTSDT.updateMPPosKeep = otd.pos;
					// Unlike a normal open, a fetch happens only when nextOkiniReload is set as
					// well as local being 0.
					if (AppStatus.nextOkiniReload && AppStatus.local == 0)
					{
						viewTopiTSDT.update();
					}
					else
					{
						viewTopiTSDT.reView();
					}
				}
				if (AppStatus.useTab)
				{
					if (AppStatus.HistoryPanel)
					{
						this.HisPanelUpdate();
					}
				}
			}
			catch
			{
			}			
		}
		/// <summary>
		/// Mode 1 fetches updates for one category.
		/// </summary>
		private void okiniJyunnkaiSEL(object sender, System.EventArgs e)
		{
			okiniJyunnkaiSEL();
		}
		private void okiniJyunnkaiSEL()
		{
			okiniJyunkai(1);
		}
		/// <summary>
		/// Mode 2 fetches updates for every category whose jyunkaiFlg is set.
		/// </summary>
		private void okiniJyunnkaiALL(object sender, System.EventArgs e)
		{
			okiniJyunnkaiALL();
		}
		private void okiniJyunnkaiALL()
		{
			okiniJyunkai(2);
		}
		/// <summary>
		/// Builds the fetch queue and starts workers. Memory is freed and the image cache trimmed
		/// before the burst of downloads. prm 1 uses the focused category and prm 2 uses flagged
		/// categories; when categories are off, only the one named おきにいり is used.
		/// </summary>
		private void okiniJyunkai(int prm)
		{
			GC.Collect();
			System.Threading.Thread.Sleep(500);
			wmTextViewX1.imgCacheDEL(13);

			bool proc = false;
			// If any worker slot is busy, a fetch run is still going, so the queue, table and
			// counters are kept and new threads join that run; otherwise everything is reset.
			for(int i=0;i<httpJyunkaiTT.Length;i++ )
			{
				if (httpJyunkaiTT[i] != null)
				{
					proc = true;
				}
			}
			if (!proc)
			{
				JyunkaiResult.Length = 0;
				AppStatus.jyunkaiLog.Length = 0;
				httpJyunkaiTbl.Clear();
				jyunkaiQueue.Clear();
				httpJyunkaiItemCnt = 0;
			}

			// Starting a fetch run ends any edit mode and saves the list first.
			if (okiniChgOrdModeFlg)
			{
				label3.Text = "お気に入り編集終了";
				wmListViewX2.editMode = false;
				okiniChgOrdModeFlg = false;
				BBS.okiniiriDb.save();
			}
			// Limits the worker count to 1–15. The start loop indexes httpJyunkaiTT and
			// httpJyunkaiMsg up to connectLTH - 1, so both arrays need at least that many slots.
			if (AppStatus.connectLTH < 1)
			{
				AppStatus.connectLTH = 1;
			}
			if (AppStatus.connectLTH > 15)
			{
				AppStatus.connectLTH = 15;
			}
			jyunkaiGet = 0;
			jyunkaiErr = 0;
			try
			{
				if (AppStatus.useOkiniCate)
				{
					if (prm == 1)
					{
						DB.OKINIPOOL selOkinCate = null;
						if (wmListViewX2.Focused)
						{
							if (selectOkiPL != null)
							{
								selOkinCate = selectOkiPL;
							}
						}
						else if (wmListViewX5.Focused && wmListViewX5.selectIndex >= 0)
						{
							// The category list row is converted to a data index with selectIndex
							// - 1 and the category is looked up by its title.
							selOkinCate = BBS.okiniiriDb.get(wmListViewX5.Data.Item(wmListViewX5.selectIndex - 1).Title);
						}
						if (selOkinCate != null)
						{
							foreach (DB.OkiniData okn in selOkinCate.okiniPL)
							{
								// A non-empty jyunkaiFlg marks an entry excluded from fetching, as
								// set by okiniJyunkaiFlgOnOff.
								if (okn.type == "2" && okn.jyunkaiFlg == "")
								{
									DB.Topics jyukaiBD = BBS.topicDB.get(okn.category, okn.board, okn.url);
									if (jyukaiBD != null)
									{
										DB.TopicData jyunkaiTD = jyukaiBD.get(okn.category, okn.board, okn.filename);
										// prmUpdateFlg is cleared before the run; okiniJyunkaiMF
										// later saves only boards on which it is found set again.
										jyukaiBD.prmUpdateFlg = false;

										if(jyunkaiTD != null)
										{
											addJyunkaiQueue(jyunkaiTD);
										}
									}
								}
							}
						}
					}
					else if (prm == 2)
					{
						foreach (DB.OKINIPOOL pol in BBS.okiniiriDb.okiniCate)
						{
							if (pol.jyunkaiFlg)
							{
								foreach (DB.OkiniData okn in pol.okiniPL)
								{
									if (okn.type == "2" && okn.jyunkaiFlg == "")
									{
										DB.Topics jyukaiBD = BBS.topicDB.get(okn.category, okn.board, okn.url);
										if (jyukaiBD != null)
										{
											jyukaiBD.prmUpdateFlg = false;
											DB.TopicData jyunkaiTD = jyukaiBD.get(okn.category, okn.board, okn.filename);

											if(jyunkaiTD != null)
											{
												addJyunkaiQueue(jyunkaiTD);
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					DB.OKINIPOOL omp = BBS.okiniiriDb.get("おきにいり");
					if (omp != null)
					{
						foreach (DB.OkiniData okn in omp.okiniPL)
						{
							if (okn.type == "2" && okn.jyunkaiFlg == "")
							{
								DB.Topics jyukaiBD = BBS.topicDB.get(okn.category, okn.board, okn.url);
								if (jyukaiBD != null)
								{
									jyukaiBD.prmUpdateFlg = false;
									DB.TopicData jyunkaiTD = jyukaiBD.get(okn.category, okn.board, okn.filename);

									if(jyunkaiTD != null)
									{
										addJyunkaiQueue(jyunkaiTD);
									}
								}
							}
						}
					}
				}

				// Progress runs from 1 up to max. Example: 5 queued gives max 6 and value 1, and
				// each okiniJyunkaiME lowers the count, so the bar reaches 6 after the fifth item.
				if (jyunkaiQueue.Count > 0)
				{
					if(AppStatus.printJyunkaiStatus)
					{
						if (mainForm.jyunkaiInfoProcWIDtbl[0] != 0)
						{
							jyunkaiInfoPanel_on();
						}
					}
					if (AppStatus.connectLTH > 1)
					{
						httpJyunkaiItemMax = httpJyunkaiItemCnt + 1;
						DelGe.setPBmax(mainForm.progressBar2, httpJyunkaiItemMax);
						DelGe.setPBval(mainForm.progressBar2, httpJyunkaiItemMax - httpJyunkaiItemCnt);
					}
					for (int i = 0; i < AppStatus.connectLTH; i++)
					{
						// Only empty slots get new workers; running ones keep pulling from the
						// same queue. Every delegate is assigned before chkUpdate, and http2IDX
						// lets okiniJyunkaiMF clear the right slot.
						if (httpJyunkaiTT[i] == null)
						{
							httpJyunkaiMsg[i].Length = 0;
							httpJyunkaiTT[i] = new http2();
							httpJyunkaiTT[i].http2IDX = i;
							mainForm.updateMode = true;
							httpJyunkaiTT[i].httpProcTSF = null;
							httpJyunkaiTT[i].httpProcFin =
							new http2.httpProcFinDG(this.okiniJyunkaiMF);
							httpJyunkaiTT[i].httpProcGetQue =
							new http2.httpProcGetQueDG(this.getJyunkaiQueue);
							httpJyunkaiTT[i].httpProc = null;
							httpJyunkaiTT[i].httpProcStart = null;
							httpJyunkaiTT[i].httpProcTSDataClear = null;
							httpJyunkaiTT[i].httpProcEnd = 
								new http2.httpProcEndDG(this.okiniJyunkaiME);
							if (AppStatus.printJyunkaiStatus)
							{
								httpJyunkaiTT[i].httpPrintST =
									new http2.httpPrintSTDG(this.okiniJyunkaiSrintST);
							}
							else
							{
								httpJyunkaiTT[i].httpPrintST = null;
							}

							if (AppStatus.connectLTH > 1)
							{
								httpJyunkaiTT[i].singleMode = false;
							}
							else
							{
								httpJyunkaiTT[i].singleMode = true;
							}
							httpJyunkaiTT[i].chkUpdate();
						}
					}
				}
			}
			catch
			{
				// Workers already started before the exception keep running.
				label3.Text = "巡回リスト作成エラー";
			}
		}
		/// <summary>
		/// httpJyunkaiTbl records every thread touched in this run for the end-of-run save, while
		/// jyunkaiQueue holds the ones still waiting. A known thread is queued again only if it is
		/// not already waiting, and each addition raises httpJyunkaiItemCnt.
		/// </summary>
		private void addJyunkaiQueue(DB.TopicData topi)
		{
			jyunkaiQueueWork = true;
			if (httpJyunkaiTbl.IndexOf(topi) >= 0)
			{
				if (jyunkaiQueue.IndexOf(topi) < 0)
				{
					jyunkaiQueue.Add(topi);
					httpJyunkaiItemCnt++;
				}
			}
			else
			{
				httpJyunkaiTbl.Add(topi);
				jyunkaiQueue.Add(topi);
				httpJyunkaiItemCnt++;
			}
			jyunkaiQueueWork = false;
		}
		/// <summary>
		/// Hands the next thread to a worker. It returns null when the queue is empty, and returns
		/// dmyTopi rather than a queued thread while jyunkaiQueueWork is set.
		/// </summary>
		private DB.TopicData getJyunkaiQueue()
		{
			DB.TopicData jTD=null;
			if (jyunkaiQueueWork)
			{
				return dmyTopi;
			}
			jyunkaiQueueWork = true;
			if (jyunkaiQueue.Count > 0)
			{
				jTD = jyunkaiQueue[0];
				jyunkaiQueue.RemoveAt(0);
			}
			jyunkaiQueueWork = false;
			return jTD;
		}
		/// <summary>
		/// Runs after each fetched item: it lowers the pending count, moves the progress bar, and
		/// refreshes the entry list when tab 1 is showing. It then returns focus in tab 3 to the
		/// viewer or to textBox7.
		/// </summary>
		private void okiniJyunkaiME()
		{
			httpJyunkaiItemCnt--;
			mainForm.connectFlg = 3;
			mainForm.printIndicator();
			if (AppStatus.connectLTH > 1)
			{
				try
				{
					DelGe.setPBval(mainForm.progressBar2, httpJyunkaiItemMax - httpJyunkaiItemCnt);
				}
				catch
				{
				}
			}
			if (!programEndFlg)
			{
				Application.DoEvents();
				if (tabSelectIndex == 1)
				{
					updateTP2X();
					wmListViewX2.viewUpdate();
					updateHisPanel();
				}
			}
			if (tabSelectIndex == 3)
			{
				if (!resViewTabSelMode)
				{
					DelGe.wmTextViewFocus(wmTextViewX1);
				}
				else
				{
					DelGe.TB_focus(textBox7);
				}
			}
		}
		/// <summary>
		/// Frees the finished worker's slot. Only when no slot is busy does the run end.
		/// </summary>
		private void okiniJyunkaiMF(int idx)
		{
			httpJyunkaiTT[idx] = null;
			bool proc = false;
			for (int i = 0; i < httpJyunkaiTT.Length; i++)
			{
				if (httpJyunkaiTT[i] != null)
				{
					proc = true;
				}
			}
			if (!proc)
			{
				if (!programEndFlg)
				{
					if(mainForm.jyunkaiInfoProcWIDtbl[0] != 0)
					{
						jyunkaiInfoWorkerTp = 0;
						jyunkaiInfoEventCode = 9;
						JyunkaiResult.Length = 0;
						// Builds the summary from the two counters. Example: 3 new and 1 error
						// gives "新着：3、エラー：1", and 0 and 0 gives "更新なし".
						if (jyunkaiGet == 0 && jyunkaiErr == 0)
						{
							JyunkaiResult.Append("更新なし\n");
						}
						else if (jyunkaiGet == 0 && jyunkaiErr > 0)
						{
							JyunkaiResult.Append("エラー：" + jyunkaiErr.ToString());
						}
						else if (jyunkaiGet > 0 && jyunkaiErr == 0)
						{
							JyunkaiResult.Append("新着：" + jyunkaiGet.ToString());
						}
						else
						{
							JyunkaiResult.Append("新着：" + jyunkaiGet.ToString() + "、エラー：" + jyunkaiErr.ToString());
						}
						mainForm.jyunkaiInfoPanel_print();
					}
					jyunkaiInfoPanel_off();
					DelGe.setPBval(mainForm.progressBar2, 0);
					DelGe.setPanelColor(panel3, Color.Gold);
					mainForm.connectFlg = 1;
					mainForm.printIndicator();

				}
				// This runs whether or not programEndFlg is set, so changed boards are still saved
				// during shutdown. The key category + boardname + id makes each board save once
				// even when several of its threads were fetched.
				Hashtable dmyht = new Hashtable();
				foreach (DB.TopicData td in httpJyunkaiTbl)
				{
					if (td.parent.prmUpdateFlg)
					{
						string boardKey = td.parent.category + td.parent.boardname + td.parent.id;
						if (!dmyht.Contains(boardKey))
						{
							dmyht[boardKey] = "f";
							td.parent.saveM();
						}
					}
				}
				if (!programEndFlg)
				{
					updateTP2X();
					wmListViewX2.viewUpdate();
					updateHisPanel();
					httpJyunkaiTbl.Clear();
					if (AppStatus.JyunkaiVibration)
					{
						LED.Vibration(AppStatus.JyunkaiVibrationCnt);
					}
					DelGe.setPanelColor(panel3, Color.DodgerBlue);
					mainForm.connectFlg = 0;
					mainForm.printIndicator();
					printDLindicator();
					AppStatus.appLog.Append("取得完了\r\n新着：" + jyunkaiGet.ToString() + "\r\nエラー：" + jyunkaiErr.ToString() + "\r\n");
					DelGe.LBL_setTxt(mainForm.label3, "取得完了\r\n新着：" + jyunkaiGet.ToString() + "\r\nエラー：" + jyunkaiErr.ToString());
					DelGe.setPBval(mainForm.progressBar2, 0);
					switch (tabSelectIndex)
					{
						case 0:
							break;
						case 1:
							break;
						case 2:
						//◆今表示中の板
							break;
						case 3:
						//RES
							if (mainForm.viewTopiTSDT != null && mainForm.viewTopiTSDT.topi != null)
							{
								DelGe.LBL_setTxt(mainForm.label3, mainForm.viewTopiTSDT.topi.title);
							}
							break;
						case 4:
							break;
						default:
							break;
					}
					mainForm.updateMode = false;
					// Drops the connection either always or, when cutConnectionLocalModeOnly is
					// set, only when local is not 0.
					if (AppStatus.cutConnection)
					{
						if(!AppStatus.cutConnectionLocalModeOnly || 
							(AppStatus.cutConnectionLocalModeOnly && AppStatus.local != 0))
						{
							mainForm.CutConnection();
						}
					}
					// A non-empty queue here means the workers stopped with threads still waiting;
					// this is logged, and then all run state is reset for the next run.
					if (jyunkaiQueue.Count > 0)
					{
						AppStatus.appLog.Append("巡回停止\r\n");
					}
					jyunkaiQueue.Clear();
					httpJyunkaiTbl.Clear();
					jyunkaiGet = 0;
					jyunkaiErr = 0;
					JyunkaiResult.Length = 0;
				}
					
				switch (tabSelectIndex)
				{
					case 0:
						break;
					case 1:
						break;
					case 2:
						break;
					case 3:
						if (!AppStatus.useTab)
						{
							setHistoryList();
						}
						if (!resViewTabSelMode)
						{
							DelGe.wmTextViewFocus(wmTextViewX1);
						}
						else
						{
						 DelGe.TB_focus(textBox7);
						}
						
						break;
					case 4:
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Keeps the latest status text for each worker in its own buffer, indexed by threadID, and
		/// reports it as worker type 0 only when slot 0 of jyunkaiInfoProcWIDtbl is set.
		/// </summary>
		private void okiniJyunkaiSrintST(int threadID, int eventCode, string st)
		{
			if(mainForm.jyunkaiInfoProcWIDtbl[0] != 0)
			{
				httpJyunkaiMsg[threadID].Length = 0;
				httpJyunkaiMsg[threadID].Append(st);
				jyunkaiInfoEventCode = eventCode;
				jyunkaiInfoWorkerTp = 0;
				jyunkaiInfoPanel_print();
			}
		}
		/// <summary>
		/// Same reporting as type 1, guarded by slot 1; the text itself is not stored.
		/// </summary>
		public void sureUpdatePrintST(int threadID, int eventCode, string st)
		{
			if(mainForm.jyunkaiInfoProcWIDtbl[1] != 0)
			{
				jyunkaiInfoEventCode = eventCode;
				jyunkaiInfoWorkerTp = 1;
				jyunkaiInfoPanel_print();
			}
		}		
		private void okiniJyunkaiFlgOnOff(object sender, System.EventArgs e)
		{
			okiniJyunkaiFlgOnOff();
		}
		/// <summary>
		/// Toggles whether the selected entry takes part in fetching. Excluding it stores st as a
		/// string in jyunkaiFlg and swaps the icon for image 11, backing up the old one. Including
		/// it restores both. Example: st 4 becomes jyunkaiFlg "4", and toggling back sets st to 4
		/// and jyunkaiFlg to "".
		/// </summary>
		private void okiniJyunkaiFlgOnOff()
		{
			resViewTabSelMode = false;
			if (okiniChgOrdModeFlg)
			{
				label3.Text = "お気に入り編集終了";
				okiniChgOrdModeFlg = false;
				wmListViewX2.editMode = false;
				BBS.okiniiriDb.save();
			}
			if (wmListViewX2.Focused && wmListViewX2.selectIndex > 0)
			{
				int optNo = wmListViewX2.selectIndex - 1;
				if (selectOkiPL.okiniPL[optNo].jyunkaiFlg == "")
				{
					selectOkiPL.okiniPL[optNo].jyunkaiFlg = selectOkiPL.okiniPL[optNo].st.ToString();
					wmListViewX2.Data.Item(optNo).imageNoBK = wmListViewX2.Data.Item(optNo).imageNo;
					wmListViewX2.Data.Item(optNo).imageNo = 11;
				}
				else
				{
					try
					{
						wmListViewX2.Data.Item(optNo).imageNo = wmListViewX2.Data.Item(optNo).imageNoBK;
						selectOkiPL.okiniPL[optNo].st = Convert.ToInt32(selectOkiPL.okiniPL[optNo].jyunkaiFlg);
						selectOkiPL.okiniPL[optNo].jyunkaiFlg = "";
					}
					catch
					{
					}
				}
				BBS.okiniiriDb.save();
				wmListViewX2.viewUpdate();
			}
		}

		private void okiniiriADD(object sender, System.EventArgs e)
		{
			okiniiriADD();
		}
		/// <summary>
		/// Adds the focused row of the board list (tab 0) or thread list (tab 2), or the open
		/// thread (tab 3), to a category. Without categories the fixed pools 板 and おきにいり are used.
		/// In tab 0 a missing pool is skipped silently.
		/// </summary>
		private void okiniiriADD()
		{
			if (okiniChgOrdModeFlg)
			{
				label3.Text = "お気に入り編集終了";
				okiniChgOrdModeFlg = false;
				wmListViewX2.editMode = false;
				BBS.okiniiriDb.save();
			}
			switch (tabSelectIndex)
			{
				case 0:
					if (wmListViewX4.Focused && wmListViewX4.selectIndex > 0)
					{
						DB.OKINIPOOL okp = null;
						if (AppStatus.useOkiniCate)
						{
							okp = selectOkiniCateCM();
						}
						else
						{
							okp = BBS.okiniiriDb.get("板");
						}
						if (okp != null)
						{
							BBS.okiniiriDb.add(okp.name, wmListViewX4.Data.Item(wmListViewX4.selectIndex - 1).tag);
							BBS.okiniiriDb.save();
						}
					}
					break;
				case 2:
					if (wmListViewX1.Focused && wmListViewX1.selectIndex > 0)
					{
						DB.OKINIPOOL okp = null;
						if (AppStatus.useOkiniCate)
						{
							okp = selectOkiniCateCM();
						}
						else
						{
							okp = BBS.okiniiriDb.get("おきにいり");
						}
						if (okp != null)
						{
							BBS.okiniiriDb.add(okp.name, wmListViewX1.Data.Item(wmListViewX1.selectIndex - 1).tag);
							BBS.okiniiriDb.save();
						}
						else
						{
							MessageBox.Show("カテゴリを作成してください");
						}
					}
					break;
				case 3:
					if (viewTopi != null)
					{
						DB.OKINIPOOL okp = null;
						if (AppStatus.useOkiniCate)
						{
							okp = selectOkiniCateCM();
						}
						else
						{
							okp = BBS.okiniiriDb.get("おきにいり");
						}
						if (okp != null)
						{
							BBS.okiniiriDb.add(okp.name, viewTopi);
							BBS.okiniiriDb.save();
						}
						else
						{
							MessageBox.Show("カテゴリを作成してください");
						}
					}
					break;
				default:
					break;
			}
			viewOkiniList();
		}
		/// <summary>
		/// Returns the only category directly when there is one, or asks with a popup when there
		/// are several. The current category is listed first above a separator. The result is read
		/// from selOkiniCatePLMW right after Show, so a dismissed menu leaves it null.
		/// </summary>
		private DB.OKINIPOOL selectOkiniCateCM()
		{
			DB.OKINIPOOL tmpOK = null;
			if (BBS.okiniiriDb.okiniCate.Count == 0)
			{
				MessageBox.Show("カテゴリがありません");
			}
			else if (BBS.okiniiriDb.okiniCate.Count == 1)
			{
				tmpOK = (DB.OKINIPOOL)BBS.okiniiriDb.okiniCate[0];
			}
			else
			{
				contextMenu1.MenuItems.Clear();
				if (selectOkiniCate != "")
				{
					MenuItem tmpmi = new MenuItem();
					tmpmi.Click += new System.EventHandler(this.selectOkiniCateM);
					tmpmi.Text = selectOkiniCate;
					contextMenu1.MenuItems.Add(tmpmi);
					tmpmi = new MenuItem();
					tmpmi.Text = "-";
					contextMenu1.MenuItems.Add(tmpmi);
				}
				foreach (DB.OKINIPOOL pol in BBS.okiniiriDb.okiniCate)
				{
					MenuItem tmpmi = new MenuItem();
					tmpmi.Click += new System.EventHandler(this.selectOkiniCateM);
					tmpmi.Text = pol.name;
					contextMenu1.MenuItems.Add(tmpmi);
				}
				selOkiniCatePLMW = null;
				contextMenu1.Show((Control)mainForm, new System.Drawing.Point(mainForm.Width / 10, mainForm.Height / 10));
				tmpOK = selOkiniCatePLMW;
			}
			return tmpOK;

		}
		private void selectOkiniCateM(object sender, System.EventArgs e)
		{
			selOkiniCatePLMW = BBS.okiniiriDb.get(((MenuItem)sender).Text);
		}
		/// <summary>
		/// Turns on edit mode 2, so the next selection in okiKeyDowmItemSel offers a target
		/// category.
		/// </summary>
		private void okiniiriCateMOV(object sender, System.EventArgs e)
		{
			if (AppStatus.useOkiniCate)
			{
				label3.Text = "カテゴリ移動モード";
				okiniChgOrdModeFlg = true;
				wmListViewX2.editMode = true;
				okiniChgOrdModeNo = 2;
				okiniChgOrdModeSelN = -1;
			}
		}
		/// <summary>
		/// The menu lists every other category. Source pool and index are kept in okiCateMovCate
		/// and okiCateMovNo for the click handler, and with only one category no menu appears and
		/// nothing moves.
		/// </summary>
		private void okiniiriCateMOVM(DB.OKINIPOOL sCate, int sNo)
		{
			if (sCate == null || sNo < 0 || sCate.okiniPL.Count < sNo)
			{
				label3.Text = "移動できません";
				return;
			}
			contextMenu1.MenuItems.Clear();
			foreach (DB.OKINIPOOL pol in BBS.okiniiriDb.okiniCate)
			{
				if (sCate.name != pol.name)
				{
					MenuItem tmpmi = new MenuItem();
					tmpmi.Click += new System.EventHandler(this.okiniiriCateMOVMM);
					tmpmi.Text = pol.name;
					contextMenu1.MenuItems.Add(tmpmi);
				}
			}
			if (contextMenu1.MenuItems.Count > 0)
			{
				okiCateMovCate = sCate;
				okiCateMovNo = sNo;
				contextMenu1.Show((Control)mainForm, new System.Drawing.Point(mainForm.Width / 10, mainForm.Height / 10));
			}

		}
		/// <summary>
		/// Adds the entry to the target before deleting it from the source by index, then keeps the
		/// cursor on the same row position.
		/// </summary>
		private void okiniiriCateMOVMM(object sender, System.EventArgs e)
		{
			DB.OKINIPOOL okc = BBS.okiniiriDb.get(((MenuItem)sender).Text);
			DB.OkiniData okd = okiCateMovCate.okiniPL[okiCateMovNo];
			okc.add(okd);
			okiCateMovCate.delete(okiCateMovNo);
			viewOkiniTP();
			wmListViewX2.setCursorPos(okiCateMovNo + 1);
			wmListViewX2.viewUpdate();
		}
		private void okiniiriCateCreate(object sender, System.EventArgs e)
		{
			okiniiriCateCreate();
		}
		/// <summary>
		/// Creates a category only when the dialog returns OK with a non-empty name. The dialog is
		/// disposed either way and the tab menu rebuilt.
		/// </summary>
		private void okiniiriCateCreate()
		{
			if (!AppStatus.useOkiniCate)
			{
				return;
			}
			Form13 f13 = new Form13();
			DialogResult dr = f13.ShowDialog();
			if (dr == DialogResult.OK && f13.textBox1.Text != "")
			{
				BBS.okiniiriDb.add(f13.textBox1.Text, true);
				viewOkiniBD();
				BBS.okiniiriDb.save();
			}
			this.Activate();
			f13.Dispose();
			if (!wmListViewX5.Focused)
			{
				wmListViewX2.Focus();
			}
			setTabMenuM();
		}

		/// <summary>
		/// Turns on edit mode 3, so each later selection deletes the chosen entry.
		/// </summary>
		private void okiniiriDelMode(object sender, System.EventArgs e)
		{
			label3.Text = "お気に入り削除モード";
			okiniChgOrdModeFlg = true;
			wmListViewX2.editMode = true;
			okiniChgOrdModeNo = 3;
			okiniChgOrdModeSelN = -1;
		}
		/// <summary>
		/// Records the entry in history with addSureHis before deleting it, and a failure there
		/// does not stop the delete. Any other failure is ignored and leaves the list as it was at
		/// that point.
		/// </summary>
		private void okiniiriDelModeM(DB.OKINIPOOL sCate, int sNo)
		{
			try
			{
				if (sCate != null)
				{
					try
					{
						BBS.historyDb.addSureHis(sCate.okiniPL[sNo], 5, true);
					}
					catch
					{
					}
					sCate.delete(sNo);
					viewOkiniTP();
					wmListViewX2.setDatalength();
					updateTP2();
					wmListViewX2.setCursorPos(sNo + 1);
					wmListViewX2.viewUpdate();
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Renames the current category through the dialog, prefilled with its name.
		/// selectOkiniCate is then read back from the pool object, and tabIdx is set before the
		/// category tab menu is rebuilt.
		/// </summary>
		private void okiniiriCateChgName(object sender, System.EventArgs e)
		{
			if (!AppStatus.useOkiniCate)
			{
				return;
			}
			if (selectOkiPL != null)
			{
				Form13 f13 = new Form13();
				f13.textBox1.Text = selectOkiPL.name;
				DialogResult dr = f13.ShowDialog();
				if (dr == DialogResult.OK && f13.textBox1.Text != null && f13.textBox1.Text != "")
				{
					BBS.okiniiriDb.rename(selectOkiPL.name, f13.textBox1.Text);
					selectOkiniCate = selectOkiPL.name;
					tabIdx = tabSelectIndex;
					setTabMenuCate();
				}
				this.Activate();
				f13.Dispose();
			}
		}
	}
}
