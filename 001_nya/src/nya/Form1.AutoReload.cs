/*
 * Part of the main form that loads a display theme from a ".fnt" text file, reads a tab-separated
 * URL replacement table, runs a timed auto reload of the open thread, and starts a crawl of the
 * history list. Theme loading fills image, wallpaper and process-script tables, and rescales
 * status icons on the two list views through setStatusMark. AutoReloadStart, the AutoReload tick
 * handler and AutoReloadStop share autoReloadTimer, autoReloadTime (seconds left), AutoReloadFlg
 * and liveViewFlg. Live mode reuses the same timer without the countdown, and can switch the view
 * to a newly found follow-up thread. The rest handles auto-scroll speed controls, left and right
 * key navigation, and the history crawl's pool of http2 workers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;

namespace nya
{
	public partial class Form1 : System.Windows.Forms.Form
	{

		/// <summary>
		/// Rebuilds every status icon of a list view from imageList2, scaling each one to a square
		/// as tall as a list row but no more than 24 pixels. For example, a row height of 30 gives
		/// 24x24 icons, and a row height of 16 gives 16x16 icons.
		/// </summary>
		private void setStatusMark(WMListView.WMListViewX WMLV)
		{
			int h = WMLV.recordHight;
			if( h>24) h=24;
			System.Drawing.Rectangle rectSrc = new Rectangle(0,0,h,h);
			System.Drawing.Rectangle rectDist = new Rectangle(0,0,imageList2.ImageSize.Width, imageList2.ImageSize.Height);
			for( int i=0;i<imageList2.Images.Count;i++)
			{
				// Each old bitmap is disposed before it is replaced, so that repeated rebuilds do
				// not leak GDI handles.
				if(WMLV.statusMark[i] != null) WMLV.statusMark[i].Dispose();
				WMLV.statusMark[i] = new Bitmap(h,h);
				Graphics g = Graphics.FromImage(WMLV.statusMark[i]);
				g.DrawImage(imageList2.Images[i],rectSrc,rectDist,GraphicsUnit.Pixel);
				g.Dispose();
			}
		}

		/// <summary>
		/// Replaces one status icon, slot c, with an image file scaled to the row height (capped at
		/// 24). The call does nothing if c is past the end of statusMark or if the file is missing.
		/// A load failure is swallowed and leaves the slot as it was, unless the failure happens
		/// after the old bitmap has been disposed.
		/// </summary>
		private void setStatusMark(WMListView.WMListViewX WMLV, int c, string filepath)
		{
			if( WMLV.statusMark.Length <= c) return;
			int h = WMLV.recordHight;
			if( h>24) h=24;
			Rectangle rectSrc = new Rectangle(0,0,h,h);
			Bitmap imgBmp = null;
			Graphics g = null;
			try
			{
				if( File.Exists(filepath))
				{
					imgBmp = new Bitmap(filepath);
					Rectangle rectDist = new Rectangle(0,0,imgBmp.Width, imgBmp.Height);
					if(WMLV.statusMark[c] != null) WMLV.statusMark[c].Dispose();
					WMLV.statusMark[c] = new Bitmap(h,h);
					g = Graphics.FromImage(WMLV.statusMark[c]);
					g.DrawImage(imgBmp ,rectSrc,rectDist,GraphicsUnit.Pixel);
				}
			}
			catch{}
			finally
			{
				if( g != null) g.Dispose();
			}
		}

		/// <summary>
		/// Reads "&lt;programDir&gt;\dirName\dirName.fnt" one line at a time and acts on keyword
		/// lines. Blank lines and lines starting with "//" are skipped, and a line that throws is
		/// skipped alone because of the inner catch. Every table and wallpaper is cleared first, so
		/// settings from an earlier theme never carry over.
		/// </summary>
		public void furnitureLoad(string dirName)
		{
			System.IO.StreamReader sr = null;
			AppStatus.IDviewWallPaperL = "";
			AppStatus.IDviewWallPaperP = "";
			jyunkaiInfoProc.Clear();
			jyunkaiInfoProcImg.Clear();
			jyunkaiInfoProcWav.Clear();

			string line;
			string proc_id;
			System.Text.RegularExpressions.Match mc;
			int listNo, markNo;
			int jik;
			// Clears the marks for which process IDs have scripts; the Process lines below set
			// them again.
			for( jik=0;jik < jyunkaiInfoProcWIDtbl.Length;jik++)
			{
				jyunkaiInfoProcWIDtbl[jik] = 0;
			}
			if(jyunkaiInfoWallpaper != null) jyunkaiInfoWallpaper.Dispose();
			jyunkaiInfoWallpaper = null;
			try
			{
				string loadDir = AppStatus.programDir + @"\" + dirName;
				if( File.Exists( loadDir + @"\" + dirName + ".fnt") )
				{
					sr = FileLib.openFile( loadDir , dirName + ".fnt");
					if( sr != null)
					{
						string[] lines = sr.ReadToEnd().Split('\n');
						foreach( string line1 in lines)
						{
							line = line1.Trim();
							if( line != "")
							{
								try
								{
									if( line.StartsWith("//"))
									{
										continue;
									}

									if( line.StartsWith("InfoFormSize"))
									{
										// Spaces are removed before matching, so "InfoFormSize(
										// 300, 200 )" still sets the width to 300 and the height
										// to 200.
										line = line.Replace(" ","");
										mc = System.Text.RegularExpressions.Regex.Match(line,@"InfoFormSize\((\d+),(\d+)\)" );
										if( mc.Success)
										{
											jyunkaiInfoW 	= System.Convert.ToInt32(mc.Groups[1].Value );
											jyunkaiInfoH 	= System.Convert.ToInt32(mc.Groups[2].Value );
										}
									}
									else if( line.StartsWith("PictureTBL"))
									{
										// Group 2 is greedy, so it takes everything up to the last
										// quote on the line. A later PictureTBL line with the same
										// number disposes the earlier bitmap and replaces it.
										mc=System.Text.RegularExpressions.Regex.Match(line ,@"PictureTBL\(\s*(\d+)\s*,\s*""(.+)""\s*");
										if( mc.Success && File.Exists( loadDir + @"\" + mc.Groups[2].Value ))
										{
											if( jyunkaiInfoProcImg.ContainsKey( mc.Groups[1].Value ) )
											{
												jyunkaiInfoProcImg[mc.Groups[1].Value].Dispose();
												jyunkaiInfoProcImg[mc.Groups[1].Value] = null;
											}
											jyunkaiInfoProcImg[mc.Groups[1].Value] = (new Bitmap( loadDir + @"\" + mc.Groups[2].Value ));
										}
									}
									else if( line.StartsWith("ViewWallpaperP"))
									{
										// Only the path is stored here. The wallpaper bitmap is
										// created after the whole file is read, and only for the
										// current orientation.
										mc=System.Text.RegularExpressions.Regex.Match(line ,@"ViewWallpaperP\(\s*""(.+)""\s*");
										if( mc.Success && File.Exists( loadDir + @"\" + mc.Groups[1].Value ))
										{
											AppStatus.IDviewWallPaperP = loadDir + @"\" + mc.Groups[1].Value;
										}

									}
									else if( line.StartsWith("ViewWallpaperL"))
									{
										mc=System.Text.RegularExpressions.Regex.Match(line ,@"ViewWallpaperL\(\s*""(.+)""\s*");
										if( mc.Success && File.Exists( loadDir + @"\" + mc.Groups[1].Value ))
										{
											AppStatus.IDviewWallPaperL = loadDir + @"\" + mc.Groups[1].Value;
										}

									}
									else if( line.StartsWith("InfoWallpaper"))
									{
										mc=System.Text.RegularExpressions.Regex.Match(line ,@"InfoWallpaper\(\s*""(.+)""\s*");
										if( mc.Success && File.Exists( loadDir + @"\" + mc.Groups[1].Value ))
										{
											if( jyunkaiInfoWallpaper != null) jyunkaiInfoWallpaper.Dispose();
											jyunkaiInfoWallpaper = null;
											jyunkaiInfoWallpaper = new Bitmap( loadDir + @"\" + mc.Groups[1].Value );
										}
									}
									else if( line.StartsWith("ListStatusSymbol"))
									{
										// ListStatusSymbol(list, mark, "file"): a list value of 1
										// or 2 targets that list view, and any other number
										// targets both. A mark number past the end of the icon
										// array is ignored inside setStatusMark.
										mc=System.Text.RegularExpressions.Regex.Match(line ,@"ListStatusSymbol\(\s*(\d+)\s*,\s*(\d+)\s*,\s*""(.+)""\s*");
										if( mc.Success)
										{
											listNo = System.Convert.ToInt32(mc.Groups[1].Value);
											markNo = System.Convert.ToInt32(mc.Groups[2].Value);
											if( listNo == 1)
											{
												setStatusMark(wmListViewX1, markNo, loadDir + @"\" + mc.Groups[3].Value);
											}
											else if( listNo == 2)
											{
												setStatusMark(wmListViewX2, markNo, loadDir + @"\" + mc.Groups[3].Value);
											}
											else
											{
												setStatusMark(wmListViewX1, markNo, loadDir + @"\" + mc.Groups[3].Value);
												setStatusMark(wmListViewX2, markNo, loadDir + @"\" + mc.Groups[3].Value);
											}
										}
									}
									else if( line.StartsWith("TimeSignal"))
									{
										mc=System.Text.RegularExpressions.Regex.Match(line ,@"TimeSignal\(\s*""(.+)""\s*,\s*""(.+)""\s*");
										if( mc.Success)
										{
										}
									}
									else if( line.StartsWith("Process"))
									{
										// Process(id, sub or *, "script") gives the key "id:sub",
										// for example "3:*". Each statement in the script is
										// p(...);, s(...);, i(...); or w(...);, and becomes one
										// entry whose fields are separated by the \x01 character.
										mc=System.Text.RegularExpressions.Regex.Match(line ,@"Process\(\s*(\d+)\s*,\s*(\d+|\*)\s*,\s*""(.+)""\s*");
										if( mc.Success)
										{
											proc_id = mc.Groups[1].Value +":"+mc.Groups[2].Value;
											MatchCollection ms = System.Text.RegularExpressions.Regex.Matches(mc.Groups[3].Value,@"[psiw]\((.*?)\);");
											if( ms.Count > 0)
											{
												// Convert.ToInt32 or an index outside
												// jyunkaiInfoProcWIDtbl throws here, and the
												// line-level catch then drops the whole Process
												// line.
												jyunkaiInfoProcWIDtbl[ System.Convert.ToInt32(mc.Groups[1].Value) ] = 1;
												string[] dtbl = new string[ms.Count];
												int cnt=0;
												foreach(System.Text.RegularExpressions.Match m in ms)
												{
													// An entry stays "" when its own pattern fails, so
													// dtbl keeps one slot for each matched statement
													// even when that slot is unusable.
													dtbl[cnt]="";
													switch(m.Value[0])
													{
														case 'p':
															mc=System.Text.RegularExpressions.Regex.Match(m.Value ,@"p\(\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)\s*\);");
															if( mc.Success)
															{
																// For example, p(1,2,3); becomes "p", "1", "2" and
																// "3" joined by \x01.
																dtbl[cnt]="p\x01"+mc.Groups[1].Value+"\x01"+mc.Groups[2].Value+"\x01"+mc.Groups[3].Value;
															}
															break;

														case 's':
															mc=System.Text.RegularExpressions.Regex.Match(m.Value ,@"s\(\s*""(.+)""\s*,\s*(\d+)\s*,\s*(\d+)\s*\);");
															if( mc.Success)
															{
																dtbl[cnt]="s\x01"+mc.Groups[1].Value+"\x01"+mc.Groups[2].Value+"\x01"+mc.Groups[3].Value;
															}
															else
															{
																mc=System.Text.RegularExpressions.Regex.Match(m.Value ,@"s\(\s*""(.+)""\s*\);");
																if( mc.Success)
																{
																	// The one-argument form of s fills both numeric
																	// fields with -1.
																	dtbl[cnt]="s\x01"+mc.Groups[1].Value+"\x01-1\x01-1";
																}
															}
															break;

														case 'i':
															dtbl[cnt]="i";
															break;

														case 'w':
															mc=System.Text.RegularExpressions.Regex.Match(m.Value ,@"w\(\s*""(.+)""\s*\);");
															if( mc.Success && File.Exists( loadDir + @"\" + mc.Groups[1].Value ))
															{
																// A w entry is kept only when the sound file exists,
																// and it is stored as a full path under the theme
																// folder.
																dtbl[cnt]="w\x01"+loadDir + @"\" + mc.Groups[1].Value;
															}
															break;
													}

													cnt++;
												}
											// A later Process line with the same key overwrites
											// the earlier script.
											jyunkaiInfoProc[proc_id] = dtbl;
											}
										}
									}

								}
								catch{}
							}
						}
						try
						{
							// Landscape (width greater than height) uses the L wallpaper.
							// Portrait, and a square form, use the P wallpaper. If the chosen path
							// is empty, the current wallpaper is left in place.
							if( this.Width > this.Height )
							{
								if( AppStatus.IDviewWallPaperL != "")
								{
									if( wmTextViewX1.wallPaper != null) wmTextViewX1.wallPaper.Dispose();
									wmTextViewX1.wallPaper = null;
									wmTextViewX1.wallPaper = new Bitmap(AppStatus.IDviewWallPaperL);
								}
							}
							else
							{
								if( AppStatus.IDviewWallPaperP != "")
								{
									if( wmTextViewX1.wallPaper != null) wmTextViewX1.wallPaper.Dispose();
									wmTextViewX1.wallPaper = null;
									wmTextViewX1.wallPaper = new Bitmap(AppStatus.IDviewWallPaperP);
								}
							}
						}
						catch{}
					}
				}
			}
			catch{}
			finally
			{
				if( sr != null ) sr.Close();
			}
		}

		/// <summary>
		/// Rebuilds ImageViewURLReplaceTbl from ImageViewURLReplace.dat. CRLF endings are changed
		/// to LF, and empty lines and lines starting with "//" are skipped. Each remaining line is
		/// stored untrimmed as an array of its tab-separated fields. If reading fails, the table
		/// stays cleared or partly filled.
		/// </summary>
		private void readImageViewURLReplaceDAT()
		{
			System.IO.StreamReader sr = null;
			ImageViewURLReplaceTbl.Clear();
			try
			{
				sr = FileLib.openFile( AppStatus.programDir , "ImageViewURLReplace.dat");
				if( sr != null)
				{
					string[] lines = sr.ReadToEnd().Replace("\r\n","\n").Split('\n');
					string[] rec;
					foreach(string line in lines)
					{
						if( line.Length > 0 && !line.StartsWith("//"))
						{
							rec = line.Split('\t');
							ImageViewURLReplaceTbl.Add(rec);
						}
					}
				}
			}
			catch
			{
			}
			finally
			{
				if( sr != null ) sr.Close();
			}
		}

		private void AutoReloadStart(object sender, System.EventArgs e)
		{
			try
			{
				// Takes the first run of digits in the event argument's string form as the number
				// of minutes. If no digits are found, nothing happens.
				System.Text.RegularExpressions.Match mc=System.Text.RegularExpressions.Regex.Match(e.ToString() ,@"(\d+)");
				if( mc.Success) AutoReloadStart(System.Convert.ToInt32(mc.Groups[1]));
			}
			catch
			{}
		}

		/// <summary>
		/// Starts auto reload for t minutes, or adds t minutes if it is already running. The total
		/// is capped at 7200 seconds. For example, t=150 gives 9000, which is capped to 7200, and
		/// 7000 seconds left plus t=5 also becomes 7200. A new timer is created only when a thread
		/// is open.
		/// </summary>
		private void AutoReloadStart(int t)
		{
			if( autoReloadTimer == null)
			{
				if( viewTopi != null && viewTopiTSDT != null)
				{
					autoReloadKey = viewTopiTSDT.topi.id;
					autoReloadStartTime =DateTime.Now;;
					autoReloadTime = t * 60;
					if( autoReloadTime > 7200) autoReloadTime = 7200;
					// The tick interval comes from AppStatus.autoReloadTime in seconds, with 10 as
					// the minimum. This is separate from autoReloadTime, which is the countdown.
					if(AppStatus.autoReloadTime < 10) AppStatus.autoReloadTime = 10;
					// The view calls back into AutoReloadMessagr to show the remaining time while
					// this delegate is set.
					wmTextViewX1.autoReloadMessage = new WMTextView.WMTextViewX.autoReloadDG(AutoReloadMessagr);
					noUpdateCnt=0;
					autoReloadTimer = new System.Windows.Forms.Timer();
					autoReloadTimer.Interval = AppStatus.autoReloadTime*1000;
					autoReloadTimer.Tick += new System.EventHandler(AutoReload);
					autoReloadTimer.Enabled = true;
					wmTextViewX1.viewUpdate();
				}
			}
			else
			{
				autoReloadTime += t * 60;
				if( autoReloadTime > 7200) autoReloadTime = 7200;
			}
			setIconMD();
		}

		/// <summary>
		/// Formats the countdown as minutes.seconds. For example, 125 seconds gives "2.05". Live
		/// mode returns a fixed label instead.
		/// </summary>
		public string AutoReloadMessagr()
		{
			if(liveViewFlg) return "実況モード";
			int m = autoReloadTime/60;
			int s = autoReloadTime % 60;
			return "自動更新： "+m.ToString()+"."+s.ToString("00")+" ";
		}

		private void AutoReloadStop(object sender, System.EventArgs e)
		{
			AutoReloadStop();
		}

		/// <summary>
		/// Stops auto reload and live mode. The panel turns Gold and connectFlg is 1 only while the
		/// timer is torn down and the thread is saved. The finally block always puts the panel back
		/// to DodgerBlue with connectFlg 0, even when nothing was running.
		/// </summary>
		private void AutoReloadStop()
		{
			try
			{
				autoReloadTime=0;
				if( autoReloadTimer != null)
				{
					DelGe.setPanelColor(panel3,Color.Gold);
					mainForm.connectFlg = 1;
					mainForm.printIndicator();
					wmTextViewX1.autoReloadMessage = null;
					autoReloadTimer.Enabled = false;
					autoReloadTimer.Dispose();
					autoReloadTimer = null;
					if( viewTopi != null && viewTopiTSDT != null)
					{
						viewTopiTSDT.save();
						viewTopi.parent.save();
					}
				}
			}
			catch
			{
			}
			finally
			{
				DelGe.setPanelColor(panel3,Color.DodgerBlue);
				mainForm.connectFlg = 0;
				mainForm.printIndicator();
				printDLindicator();
			}

			try
			{
				autoReloadKey = "";
				AutoReloadFlg = false;
				liveViewFlg = false;
				wmTextViewX1.autoScrollStop();
				wmTextViewX1.viewUpdate();
				// menuItemSwitchTbl[5] holds the live-mode menu items, which are also checked or
				// unchecked in liveView and liveViewOnOff.
				foreach(MenuItem mi in menuItemSwitchTbl[5])
				{
					mi.Checked=false;
				}
			}
			catch
			{
			}
			setIconMD();
		}


		/// <summary>
		/// Timer tick. Outside live mode it first subtracts the real elapsed seconds from the
		/// countdown, so a slow or late tick still counts correctly; for example, 300 seconds left
		/// and 30 seconds since the last tick leaves 270. When the countdown reaches zero it tears
		/// down the timer. Otherwise it reloads the thread unless a board fetch or cursor mode is
		/// in progress.
		/// </summary>
		private void AutoReload(object sender, System.EventArgs e)
		{
			if( ! liveViewFlg)
			{
				// タイマーインターバルを現在時刻補正
				DateTime dt =DateTime.Now;
				TimeSpan ts = dt -autoReloadStartTime;
				autoReloadTime -= (int)ts.TotalSeconds;
				autoReloadStartTime = dt;

				// AutoReloadFlg blocks a nested run, for example from the DoEvents loop below. It
				// must be cleared on every return after this point.
				if(AutoReloadFlg) return;
				AutoReloadFlg=true;
				// 終了
				if( autoReloadTime <= 0 )
				{
					wmTextViewX1.autoReloadMessage = null;
					autoReloadTimer.Enabled = false;
					autoReloadTimer.Dispose();
					autoReloadTimer = null;
					autoReloadKey = "";
					AutoReloadFlg=false;
					wmTextViewX1.viewUpdate();

					if( viewTopi != null && viewTopiTSDT != null)
					{
						viewTopiTSDT.save();
					}
					setIconMD();
					return;
				}
			}
			// 板情報取得中は抜ける
			if( AppStatus.local != 0)
			{
				AutoReloadFlg=false;
				return;
			}
			if( wmTextViewX1.UDCurcorMode != 0)
			{
				AutoReloadFlg=false;
				return;
			}

			// 自動読込
			if( viewTopi != null && viewTopiTSDT != null 
				&& autoReloadKey == viewTopiTSDT.topi.id
				&& ! viewTopiTSDT.updatebusyFlag && ! viewTopiTSDT.updateBusyFlg)
			{
				keybd_event(0x87,0,0, UIntPtr.Zero);
				keybd_event(0x87,0,6, UIntPtr.Zero);
				viewTopiTSDT.update();
				// updateCntResBk holds the last seen count. A change means new posts arrived, so
				// the interval goes back to its base. No change counts as a miss, and the time of
				// the first miss is recorded.
				if( updateCntResBk != viewTopiTSDT.topi.get)
				{
					// 取得された
					if( noUpdateCnt != 0) 
					{
						autoReloadTimer.Interval = AppStatus.autoReloadTime*1000;
						noUpdateCnt = 0;
					}
				}
				else
				{
					if( noUpdateCnt == 0 ) updateStopTime = System.DateTime.Now;;
					updateCntResBk = viewTopiTSDT.topi.get;
					// 取得されていない
					noUpdateCnt++;
				}
				// 次スレッドチェック
				if( liveViewFlg && viewTopiTSDT.topi.get != "" && System.Convert.ToInt32( viewTopiTSDT.topi.get ) > AppStatus.liveViewNSSP)
				{
					if( (System.DateTime.Now - nsurestime).TotalSeconds > 15)
					{
						nsurestime = System.DateTime.Now;
						DB.Topics ta = viewTopiTSDT.topi.parent;
						if( liveNsure == null && ! ta.updateNsearchNsureFlag && ta != null)
						{
							ta.updateNsearchNsure( viewTopiTSDT.topi.title);
							int cnt=0;
							// Waits up to 40 × 300 ms = 12 s for the board update, pumping UI
							// messages so the form stays responsive meanwhile.
							while( cnt < 40 && ta.updateFlg )
							{
								cnt++;
								System.Threading.Thread.Sleep(300);
								System.Windows.Forms.Application.DoEvents();
							}
						}
					}
				}
			}

			// 自動更新間隔調整
			if( noUpdateCnt > 1 )
			{
				// 徐々に遅く
				int i = AppStatus.autoReloadTime * noUpdateCnt;
				autoReloadTimer.Interval = i *1000;
			}
			AutoReloadFlg=false;
		}

		// liveモード中に次スレが来たらそちらへ
		private bool liveViewChgNsure()
		{
			if( liveNsure != null)
			{
				saveViewPos(true);
				// 履歴追加
				DB.OkiniData res = BBS.historyDb.add(liveNsure,1);
				if(res != null)
				{
					if( viewTopiTSDT != null) viewTopiTSDT.save();
					moveCursorStack.Clear();
					viewTopiTSDT = null;
					viewTopi = null;
					wmTextViewX1.allclear();
					wmTextViewX1.resAnchorTbl.Clear();
					wmTextViewX1.idTbl.Clear();
					wmTextViewX1.idblkTbl.Clear();
					wmTextViewX1.newText.Length=0;
					wmTextViewX1.lineTbl.Clear();
					wmTextViewX1.linePosTbl.Clear();
					wmTextViewX1.jumpTbl.Clear();
					wmTextViewX1.MaxLine=0;
					wmTextViewX1.nameTbl.Clear();
					wmTextViewX1.pictureTbl.Clear();
					wmTextViewX1.AATbl.Clear();
					viewTopi = liveNsure;	// 新スレッドを開く
					// Reuses the typeset data already cached for the thread, and creates it only
					// if none exists.
					typeset.TypesetData data = BBS.TXDB.TSDB.get(viewTopi);
					if( data == null)
					{
						data = BBS.TXDB.TSDB.Add(liveNsure);
					}
					if( data != null)
					{
						viewTopiTSDT = data;
						viewTopiTSDT.updateMPPosKeep = liveNsure.pos;
						viewTopiTSDT.update();
					}
					liveNsure = null;
				}
			}
			return true;
		}

		/// <summary>
		/// Turns on live mode with a zero-minute start. The countdown is skipped while liveViewFlg
		/// is set, so live mode runs until it is stopped.
		/// </summary>
		private void liveView(object sender, System.EventArgs e)
		{
			liveViewFlg = true;
			foreach(MenuItem mi in menuItemSwitchTbl[5])
			{
				mi.Checked=true;
			}
			wmTextViewX1.autoScrollModeOnOff(true);
			AutoReloadStart(0);
			setIconMD();
		}

		private void liveViewOnOff(object sender, System.EventArgs e)
		{
			liveViewOnOff();
		}

		/// <summary>
		/// Toggles live mode. Turning it off clears the next-thread callback, stops the reload and
		/// runs the configured end-of-live process. Turning it on needs an open thread; it runs the
		/// start process, sets liveViewChgNsure as the callback, and starts scrolling and
		/// reloading.
		/// </summary>
		private void liveViewOnOff()
		{
			if( liveViewFlg)
			{
				wmTextViewX1.LiveViewNextSure = null;
				AutoReloadStop();
				liveNsure = null;
				liveViewFlg = false;
				// 実況モード終了時
				if (AppStatus.BProcLiveMode != "") mainForm.runExtProc(AppStatus.BProcLiveMode, AppStatus.BProcLiveModeOpt);

				foreach(MenuItem mi in menuItemSwitchTbl[5])
				{
					mi.Checked=false;
				}
			}
			else
			{
				if( viewTopi != null && viewTopiTSDT != null)
				{
					liveNsure = null;
					liveViewFlg = true;
					// 実況モード開始時
					if (AppStatus.FProcLiveMode != "") mainForm.runExtProc(AppStatus.FProcLiveMode, AppStatus.FProcLiveModeOpt);

					wmTextViewX1.LiveViewNextSure = new WMTextView.WMTextViewX.LiveViewNextSureDG(liveViewChgNsure) ;
					wmTextViewX1.autoScrollModeOnOff(true);
					AutoReloadStart(0);
					foreach(MenuItem mi in menuItemSwitchTbl[5])
					{
						mi.Checked=true;
					}
				}
			}
		}

		private void setAutoScrollSpeed(object sender, System.EventArgs e)
		{
			try
			{
				// The menu item's text is a number that is turned into milliseconds. For example,
				// "4" gives 250. Non-numeric text or "0" throws, and the exception is swallowed.
				int t= 1000 / System.Convert.ToInt32( ((MenuItem)sender).Text);
				wmTextViewX1.setAutoScrollSpeed( t );
			}
			catch
			{}
		}

		private void AutoReload005(object sender, System.EventArgs e)
		{
			AutoReloadStart(5);
		}

		private void AutoReload010(object sender, System.EventArgs e)
		{
			AutoReloadStart(10);
		}

		private void AutoReload015(object sender, System.EventArgs e)
		{
			AutoReloadStart(15);
		}

		private void AutoReload030(object sender, System.EventArgs e)
		{
			AutoReloadStart(30);
		}

		private void AutoReload090(object sender, System.EventArgs e)
		{
			AutoReloadStart(90);
		}

		private void AutoReload060(object sender, System.EventArgs e)
		{
			AutoReloadStart(60);
		}

		private void AutoReload120(object sender, System.EventArgs e)
		{
			AutoReloadStart(120);
		}

		private void autoScrollWMVOnOff(object sender, System.EventArgs e)
		{
			wmTextViewX1.autoScrollModeOnOff();
			setIconMD();
		}

		private void autoScrollWMVOnOff()
		{
			wmTextViewX1.autoScrollModeOnOff();
			setIconMD();
		}

		private void autoScrollSpeedAcceleratorPanelOnOff(object sender, System.EventArgs e)
		{
			autoScrollSpeedAcceleratorPanelOnOff();
		}

		/// <summary>
		/// Shows or hides the scroll speed panel. When it opens, the track bar is set to ten times
		/// the current speed; an out-of-range value throws and leaves the bar unchanged.
		/// </summary>
		private void autoScrollSpeedAcceleratorPanelOnOff()
		{
			if( autoScrollSpeedAcceleratorPanel)
			{
				panel4.Visible = false;
				autoScrollSpeedAcceleratorPanel=false;
				wmTextViewX1.Focus();
			}
			else
			{
				panel4.Visible = true;
				try
				{
					trackBar1.Value = (int)(autoScrollSpeedWork*10);
				}
				catch
				{}
				autoScrollSpeedAcceleratorPanel = true;
				panel4.Focus();
			}
		}

		private void autoScrollSpeedAcceleratorPanelOff()
		{
			panel4.Visible = false;
			autoScrollSpeedAcceleratorPanel = false;
			if(tabSelectIndex==3)
			{
				wmTextViewX1.Focus();
			}
		}

		private void trackBar1_ValueChanged(object sender, System.EventArgs e)
		{
			// The track bar stores tenths. For example, a value of 15 gives a speed of 1.5 and a
			// step of (int)(1000/1.5) = 666 ms.
			double t = System.Math.Round(System.Convert.ToDouble( trackBar1.Value ) / 10.0 , 1);
			autoScrollSpeedWork = t;
			label5.Text = t.ToString("0.0");
			wmTextViewX1.setAutoScrollSpeed( (int)(1000.0/t) );
		}

		private void trackBar1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Up and Down move the bar by 10, clamped to the range 1 to 200. For example, 195 plus
			// 10 stops at 200.
			if( e.KeyCode == Keys.Up)
			{
				int v = trackBar1.Value;
				e.Handled = true;
				v+=10;
				if(v>200) v=200;
				trackBar1.Value = v;
			}
			else if( e.KeyCode == Keys.Down)
			{
				int v = trackBar1.Value;
				e.Handled = true;
				v-=10;
				if(v<1) v=1;
				trackBar1.Value = v;
			}
			else if( e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				panel4.Visible = false;
				autoScrollSpeedAcceleratorPanel = false;
				wmTextViewX1.Focus();
			}
		}

		private void autoScrollSpeedDefSet(object sender, System.EventArgs e)
		{
			// Only this handler makes the working speed persistent; trackBar1 changes last only
			// for the session.
			AppStatus.autoScrollSpeed = autoScrollSpeedWork;
			AppStatus.save();
		}

		/// <summary>
		/// Left key on the text tab (index 3). In order of priority, it does one of these: leaves
		/// tab-select mode, goes back one text viewer, or returns to whichever list tab tabindexBak
		/// indicates.
		/// </summary>
		private void v5left(System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = true;
			if(tabSelectIndex != 3) return ;
			if(form1KeyDelFlg==1) return;
			if(resViewTabSelMode)
			{
				panel6.Focus();mainForm.Focus();
				return;
			}
			if(textViewerStack.Count > 0)
			{
				textViewerRCV();
				return;
			}
			if(tabindexBak==1)
			{
				selectTab(1,false);
				wmListViewX2.Focus();
			}
			else
			{
				selectTab(2,false);
				wmListViewX1.Focus();
			}
		}

		private void v5right(System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = true;
			if(tabSelectIndex != 3) return ;
			if(form1KeyDelFlg==1) return;
			if(resViewTabSelMode)
			{
				panel6.Focus();mainForm.Focus();
				return;
			}
			// When writeTabMove is set, the write tab takes priority over going back in the viewer
			// stack.
			if(AppStatus.writeTabMove)
			{
				selectTab(4);
				return;
			}
			if(textViewerStack.Count > 0)
			{
				textViewerRCV();
				return;
			}
			selectTab(0,false);
			wmListViewX3.Focus();
		}
		
		private void chgViewMode(object sender, System.EventArgs e)
		{
			if( viewTopi != null && viewTopiTSDT != null && viewTopiTSDT.restextdata.Length > 0)
			{
				wmTextViewX1.chgViewMode();
			}
		}

		private void chgViewMode()
		{
			if( viewTopi != null && viewTopiTSDT != null && viewTopiTSDT.restextdata.Length > 0)
			{
				wmTextViewX1.chgViewMode();
			}
		}


		/// <summary>
		/// Typesets the thread again for a new width and font, then points the view at the rebuilt
		/// text, line, anchor and jump tables.
		/// </summary>
		private void resVresize(WMTextView.WMTextViewX wmtv,int width,Font txFomt)
		{
			if( viewTopiTSDT != null)
			{
				typesetTT.width = width;
				typesetTT.TextFont = new System.Drawing.Font(txFomt.Name,txFomt.Size,txFomt.Style);
				viewTopiTSDT.typeset();
				wmtv.resAnchorTbl = viewTopiTSDT.resAnchorTbl;
				wmtv.newText = viewTopiTSDT.TSText;
				wmtv.lineTbl = viewTopiTSDT.TSlineTbl;
				wmtv.linePosTbl = viewTopiTSDT.TSlinePosTbl;
				wmtv.jumpTbl = viewTopiTSDT.TSjumpTbl;
				wmtv.MaxLine = viewTopiTSDT.maxLine;
				wmtv.setMaxLine( viewTopiTSDT.maxLine );
				wmTextViewX1.reDraw();
			}
		}


		private void historyCir(object sender, System.EventArgs e)
		{
			historyCir();
		}


		/// <summary>
		/// Starts crawling every history entry whose topic data can be found, with up to connectLTH
		/// parallel http2 workers. Old logs and queues are cleared only when no worker slot is
		/// busy, so a crawl already running keeps its queue.
		/// </summary>
		private void historyCir()
		{
			if( textViewerStack.Count > 0)
			{
				textViewerRFF(false);
			}
			bool flg = false;
			for(int III=0;III<httpJyunkaiTT.Length;III++)
			{
				if( httpJyunkaiTT[III] != null) flg = true;
			}
			if( ! flg)
			{
				AppStatus.jyunkaiLog.Length = 0;
				httpJyunkaiTbl.Clear();
				jyunkaiQueue.Clear();
				httpJyunkaiItemCnt=0;
			}
			saveViewPos( false);
			// Keeps the worker count between 1 and 15. It is used below as the number of
			// httpJyunkaiTT slots to fill.
			if( AppStatus.connectLTH < 1) AppStatus.connectLTH=1;
			if( AppStatus.connectLTH >15) AppStatus.connectLTH=15;
			jyunkaiGet=0;
			jyunkaiErr=0;
			System.GC.Collect();
			System.Threading.Thread.Sleep(500);
			wmTextViewX1.imgCacheDEL(13);
			try
			{
				foreach(DB.OkiniData data in BBS.historyDb.hisTbl)
				{
					DB.Topics ta = BBS.topicDB.get(data.category, data.board, data.url);
					if( ta != null)
					{
						ta.prmUpdateFlg = false;
						DB.TopicData tad = ta.get(data.category, data.board, data.filename);
						if( tad != null)
						{
							addJyunkaiQueue(tad);
						}
					}
				}
				if( jyunkaiQueue.Count > 0)
				{
					if( AppStatus.printJyunkaiStatus && mainForm.jyunkaiInfoProcWIDtbl[0] != 0) jyunkaiInfoPanel_on();

					if( AppStatus.connectLTH > 1)
					{
						// The bar's maximum is the queued count plus 1, and its value starts at 1.
						// For example, 20 items gives a maximum of 21 and a starting value of 1.
						httpJyunkaiItemMax = httpJyunkaiItemCnt+1;
						DelGe.setPBmax( mainForm.progressBar2 , httpJyunkaiItemMax);
						DelGe.setPBval( mainForm.progressBar2 , httpJyunkaiItemMax - httpJyunkaiItemCnt);
					}
					for(int I=0;I<AppStatus.connectLTH;I++)
					{
						// Only empty slots get a new worker, so busy workers keep running and new
						// ones are added to them. Workers pull items through getJyunkaiQueue, and
						// singleMode is set when only one connection is allowed.
						if( httpJyunkaiTT[I] == null )
						{ 
							httpJyunkaiMsg[I].Length=0;
							httpJyunkaiTT[I] = new http2();
							httpJyunkaiTT[I].http2IDX = I;
							mainForm.updateMode = true;

							httpJyunkaiTT[I].httpProcTSF = null;
							httpJyunkaiTT[I].httpProcFin = new http2.httpProcFinDG(okiniJyunkaiMF);
							httpJyunkaiTT[I].httpProcGetQue = new http2.httpProcGetQueDG(getJyunkaiQueue);
							httpJyunkaiTT[I].httpProc = null;
							httpJyunkaiTT[I].httpProcStart = null;
							httpJyunkaiTT[I].httpProcTSDataClear = null;
							httpJyunkaiTT[I].httpProcEnd = new http2.httpProcEndDG(okiniJyunkaiME);
							if( AppStatus.printJyunkaiStatus)
							{
								httpJyunkaiTT[I].httpPrintST = new http2.httpPrintSTDG(okiniJyunkaiSrintST);
							}
							if( AppStatus.connectLTH > 1)
							{
								httpJyunkaiTT[I].singleMode = false;
							}
							else
							{
								httpJyunkaiTT[I].singleMode = true;
							}
							httpJyunkaiTT[I].chkUpdate();
						}
					}
				}
			}
			catch
			{
				label3.Text = "巡回リスト作成エラー";  
			}
		}


		private void ClearHistoryList(object sender, System.EventArgs e)
		{
			ClearHistoryList();
		}


		/// <summary>
		/// Empties the history database, updates the history panel, and refreshes the list only
		/// when the text tab is showing.
		/// </summary>
		private void ClearHistoryList()
		{
			BBS.historyDb.clear();
			HisPanelOnOff();
			if(tabSelectIndex == 3)
			{
				setHistoryList();
			}
		}

	}
}
