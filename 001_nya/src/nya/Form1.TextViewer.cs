/*
 * Handles anchor navigation in the thread viewer. Clicked menu text (a link, an ID or result
 * numbers) becomes a list of result numbers or ranges. Their text is gathered from viewTopiTSDT,
 * laid out through the shared BBS.TXDB.TSDB.worktsdb and shown in wmTextViewX1. Each such view
 * pushes a snapshot of the viewer's tables onto textViewerStack. textViewerRCV pops one level and
 * textViewerRFF pops them all, and when the stack empties both rebuild the view from viewTopiTSDT
 * and restore the normal menus. The other methods quote results into the reply boxes, show result
 * text in a Form8 dialog, or return filtered text through distallText.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace nya
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Dispatches on the clicked menu item's text: URLs go to the picture viewer, an "ID:"
		/// prefix goes to the ID lookup and a bare number goes to blnumView. Anything else is
		/// scanned for numbers and ranges.
		/// </summary>
		private void linkView(object sender, System.EventArgs e) {
			string linktext = ((MenuItem)sender).Text;
			if (linktext.StartsWith("http") || linktext.StartsWith("shttp")) {
				pictViewer(linktext);
				return;
			}
			if (linktext.StartsWith("ID:")) {
				ldView(linktext.Substring(3));
				return;
			}
			if (System.Text.RegularExpressions.Regex.IsMatch(linktext, @"^\d+$")) {
				blnumView(linktext);
				return;
			}

			// Each match is a number, or a range joined by '-' or 'ｰ' with optional half- or
			// full-width spaces. For example "12 - 15, 20" matches "12 - 15" and "20", which
			// become "12-15" and "20" once the spaces are removed.
			MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(linktext, @"(\d+[ 　]*[-ｰ][ 　]*\d+|\d+)");
			if (matches.Count>0) {
				int i=0;
				if (matches.Count > 0) {
					string[] range=new string[matches.Count];
					foreach (Match m in matches) {
						range[i] = System.Text.RegularExpressions.Regex.Replace(m.Value, "[ 　]", "");
						i++;
					}
					textViewer(range);
				}
			}
        }

        /// <summary>
        /// Inserts a "&gt;&gt;number" line at the caret of the quick-reply box when it is shown.
        /// Otherwise it switches to tab 4 and inserts the line at the caret of textBox2.
        /// </summary>
        private void koreniResu(string bno) {
			if (textBox4.Visible) {
				textBox4.SelectedText = ">>" + bno + "\r\n";
				textBox4.Focus();
				return;
			}
			textBox2.SelectedText = ">>" + bno + "\r\n";
			selectTab(4,false);
			textBox2.Focus();
		}

		private void ldView(object sender, System.EventArgs e) {
			ldView(((MenuItem)sender).Text);
        }

		/// <summary>
		/// Accepts the ID with or without the "ID:" prefix. The ID table holds a comma-separated
		/// list of result numbers, which is shown through textViewer; unknown IDs and empty lists
		/// do nothing.
		/// </summary>
		private void ldView(string id) {
			if (id.StartsWith("ID:")) {
				id=id.Substring(3);
			}
			if (viewTopi!=null && viewTopiTSDT.idTbl.ContainsKey(id)) {
				id=viewTopiTSDT.idTbl[id];
				if (id!="") {
					string[] range=id.Split(new Char[] { ',' });
					if (range.Length>0) {
						textViewer(range);
					}
				}
			}
		}

		private void blnumView(object sender, System.EventArgs e) {
			blnumView(((MenuItem)sender).Text);
		}

		/// <summary>
		/// Only all-digit text is looked up. The comma-separated list stored for that number in
		/// resAnchorTbl is shown through textViewer, and missing keys or empty lists do nothing.
		/// </summary>
		private void blnumView(string num) {
			if (Regex.IsMatch(num, @"^\d+$") && viewTopi!=null && viewTopiTSDT.resAnchorTbl.ContainsKey(num)) {
				num=viewTopiTSDT.resAnchorTbl[num];
				if (num!="") {
					string[] range=num.Split(new Char[] { ',' });
					if (range.Length>0) {
						textViewer(range);
					}
				}
			}
		}

		private void blnumResDistiller(object sender, System.EventArgs e) {
			blnumResDistiller();
		}

		/// <summary>
		/// Builds a popup of result numbers for the lines currently in view, and each item quotes
		/// that result through blnumRes. A start of 0 is lifted to 1, so a range of [0,3] lists 1,
		/// 2 and 3; a start past the end leaves the menu untouched.
		/// </summary>
		private void blnumResDistiller() {
			int[] range = wmTextViewX1.getViewPosRange();
			if (range[0] == 0) {
				range[0] = 1;
			}
			if (range[0] > range[1]) {
				return;
			}
			contextMenu1.MenuItems.Clear();
			for(int i = range[0]; i <= range[1]; i++) {
				MenuItem mi = new MenuItem();
				mi.Click += new System.EventHandler(blnumRes);
				mi.Text = i.ToString();
				contextMenu1.MenuItems.Add(mi);
			}
			// The popup appears one tenth of the way across and down the main form.
			contextMenu1.Show(mainForm, new Point(mainForm.Width/10, mainForm.Height/10));
        }

        private void blnumRes(object sender, System.EventArgs e) {
			blnumRes(((MenuItem)sender).Text);
		}

		/// <summary>
		/// Builds a quoted copy of one result and appends it to the end of the visible reply box,
		/// whereas koreniResu inserts at the caret.
		/// </summary>
		private void blnumRes(string num) {
			if (Regex.IsMatch(num, @"^\d+$") && viewTopi!=null && viewTopiTSDT != null && num != "") {
				string str=viewTopiTSDT.getTextR(System.Convert.ToInt32(num));
				// Everything before the first newline is dropped when that newline is not at index
				// 0, and the kept part starts with the newline itself.
				int findWard = str.ToString().IndexOf("\n");
				if(findWard > 0){
					str = str.Substring(findWard);
				}
				str = str.TrimEnd('\n', '\r');
				StringBuilder sb=new StringBuilder();
				sb.Append(">>" + num + "\r\n");
				// Each NUL, CR or LF starts a new ">>" line, and other control characters are
				// dropped. When the kept text begins with a newline, result 12 comes out as
				// ">>12", a blank line, then ">>" before each body line. A CR LF pair gives an
				// extra line holding only ">>".
				for(int i = 0; i < str.Length;i++){
					if (str[i] == '\0') {
						sb.Append("\r\n"+">>");
					} else if (str[i] ==  '\r' || str[i] ==  '\n' ) {
						sb.Append("\r\n" + ">>");
					} else if (str[i] >=  ' ' ) {
						sb.Append(str[i]);
					}
				}
				sb.Append("\r\n");

				if (textBox4.Visible) {
					textBox4.Text = textBox4.Text
						+ Regex.Replace(sb.ToString(), @"[ 　]+$", "", RegexOptions.Multiline);
					textBox4.Focus();
					return;
				}
				selectTab(4, false);
				textBox2.Text = textBox2.Text
					+ Regex.Replace(sb.ToString(), @"[ 　]+$", "", RegexOptions.Multiline);
				textBox2.Focus();
			}
		}

		/// <summary>
		/// Menu text that is not a number throws in the conversion and is silently ignored.
		/// </summary>
		private void textStringViewerM(object sender, System.EventArgs e) {
			try {
				int rno=System.Convert.ToInt32(((MenuItem)sender).Text);
				textStringViewer(rno);
			} catch {
			}
		}

		/// <summary>
		/// Shows one result in a modal Form8 under a 【board】title heading. NUL becomes a space, CR
		/// and LF each become a line break, and other control characters are dropped. Nothing
		/// happens when no thread is loaded or its text is empty.
		/// </summary>
		private void textStringViewer(int rno) {
			if (viewTopi!=null && viewTopiTSDT.restextdata.Length > 0) {
				string str=viewTopiTSDT.getTextR(rno);
				StringBuilder sb=new StringBuilder();
				sb.Append("【" + viewTopi.parent.boardname + "】" + viewTopi.title + "\r\n");
				int i;
				for(i = 0; i < str.Length;i++){
					if (str[i] ==  '\0' ) {
						sb.Append(" ");
					} else if (str[i] ==  '\r' ||  str[i] ==  '\n' ) {
						sb.Append("\r\n");
					} else if (str[i] >=  ' ' ) {
						sb.Append(str[i]);
					}
				}
				Form8 form8=new Form8();
				form8.textBox1.Text=Regex.Replace(sb.ToString(), @"[ 　]+$","",RegexOptions.Multiline);
				form8.ShowDialog();
				form8.Dispose();
				// Brings the main form back to the front after the modal dialog closes.
				Activate();
			}
		}

		/// <summary>
		/// Shows arbitrary text in a modal Form8; an empty string shows nothing.
		/// </summary>
		private static void textStringVViewer(string str) {
			if (str!="") {
				System.Text.StringBuilder sb=new StringBuilder(str);
				//delete redundant garbage
				sb=sb.Replace("\0", "");
				// Line breaks are normalised in two passes: a lone LF or CR becomes CR LF, while
				// an existing CR LF pair becomes two CR LF pairs.
				sb=sb.Replace("\n", "\r");
				sb=sb.Replace("\r", "\r\n");
				string result=Regex.Replace(sb.ToString(), @"[ 　]+$","",RegexOptions.Multiline);
				Form8 form8=new Form8();
				// Removes the remaining control characters except LF and CR, so tabs are dropped
				// too.
				form8.textBox1.Text=Regex.Replace(result, @"[\x00-\x09\x0B-\x0C\x0E-\x1F]","");
				form8.ShowDialog();
				form8.Dispose();
			}
		}

		/// <summary>
		/// Replaces the viewer contents with the given results and pushes the previous state so
		/// textViewerRCV can return to it. Each entry is a number or an "a-b" range. For example
		/// ["3-5","9"] shows results 3 to 5 then 9, and records 3,4,5,9 in resNumCvTbl.
		/// </summary>
		private void textViewer(string[] range) {
			midokuokiniFlg = false;

			if (viewTopi!=null && viewTopiTSDT.restextdata.Length > 0) {
				// Snapshot layout by index: 0 result list, 1 ID table, 2 anchor table, 3 idblk
				// table, 4 text, 5 line table, 6 line positions, 7 jump table, 8 MaxLine, 9
				// ViewLine, 10 name table, 11 picture table, 12 AA table. textViewerRCV casts by
				// these indexes. The bottom snapshot keeps the viewer's own objects, and restoring
				// it in textViewerRFF, or in textViewerRCV when viewTopiTSDT is set, uses only
				// indexes 0 and 9.
				if (textViewerStack.Count == 0) {
					textViewerStack.Push( new object[]{wmTextViewX1.resNumCvTbl, wmTextViewX1.idTbl, wmTextViewX1.resAnchorTbl, wmTextViewX1.idblkTbl, wmTextViewX1.newText,
							wmTextViewX1.lineTbl, wmTextViewX1.linePosTbl, wmTextViewX1.jumpTbl, wmTextViewX1.MaxLine, wmTextViewX1.ViewLine,
							wmTextViewX1.nameTbl, wmTextViewX1.pictureTbl, wmTextViewX1.AATbl});
				} else {
					// Deeper snapshots copy the result list, text and line tables, so a snapshot
					// is not affected if the objects the viewer holds are changed later.
					textViewerStack.Push(new object[]{ wmTextViewX1.resNumCvTbl.Clone(), wmTextViewX1.idTbl, wmTextViewX1.resAnchorTbl, wmTextViewX1.idblkTbl,
							new StringBuilder(wmTextViewX1.newText.ToString()),
							new List<List<int>>(wmTextViewX1.lineTbl.ToArray()),
							new List<int>(wmTextViewX1.linePosTbl.ToArray()),
							new List<int>(wmTextViewX1.jumpTbl.ToArray()), wmTextViewX1.MaxLine,
							wmTextViewX1.ViewLine, wmTextViewX1.nameTbl, wmTextViewX1.pictureTbl, wmTextViewX1.AATbl});
				}
				int subinx1=0;//首無し指定の場合がある
				int subinx2=0;
				StringBuilder sb=new StringBuilder();
				StringBuilder revstrng = new StringBuilder();
				ArrayList al = new ArrayList();
				string str_tmp;
				string[] range2;
				foreach (string str in range) {
					// A bad entry is skipped on its own, and an entry with more than one dash is
					// ignored.
					try {
						str_tmp=str.Replace('ｰ','-');
						range2=str_tmp.Split(new Char[] { '-' });
						if (range2.Length == 1) {
							subinx1 = System.Convert.ToInt32(str_tmp);
							al.Add(subinx1);
							sb.Append(viewTopiTSDT.getTextR(subinx1));
						} else if (range2.Length == 2) {
							subinx1 = System.Convert.ToInt32(range2[0]);
							subinx2 = System.Convert.ToInt32(range2[1]);
							sb.Append(viewTopiTSDT.getTextR(subinx1 , subinx2));
							for (int inx=subinx1;inx<=subinx2;inx++) {
								al.Add(inx);
							}
						}
						revstrng.Append(str_tmp);
					} catch {
					}
				}
				// While a sub-view is shown, the main menu holds only tabMentDmyR and tabMentDmyL
				// for moving back.
				if (sb.Length> 0) {
					menuItem4=tabMentDmyR;
					menuItem5=tabMentDmyL;
					menuItem4.Text="戻る";
					menuItem5.Text="復帰";
					mainMenu1.MenuItems.Clear();
					mainMenu1.MenuItems.Add(menuItem4);
					mainMenu1.MenuItems.Add(menuItem5);
					wmTextViewX1.resNumCvTbl = al;

					// The work database receives the thread's lookup tables and the collected text
					// before typeset runs. The viewer then takes the text and tables that typeset
					// leaves in worktsdb.
					BBS.TXDB.TSDB.worktsdb.linetbl = viewTopiTSDT.linetbl;
					BBS.TXDB.TSDB.worktsdb.idTbl = viewTopiTSDT.idTbl;
					BBS.TXDB.TSDB.worktsdb.idblkTbl = viewTopiTSDT.idblkTbl;
					BBS.TXDB.TSDB.worktsdb.resAnchorTbl = viewTopiTSDT.resAnchorTbl;
					BBS.TXDB.TSDB.worktsdb.AATbl = viewTopiTSDT.AATbl;
					BBS.TXDB.TSDB.worktsdb.nameTbl = viewTopiTSDT.nameTbl;
					BBS.TXDB.TSDB.worktsdb.pictureTbl = viewTopiTSDT.pictureTbl;
					BBS.TXDB.TSDB.worktsdb.topi = viewTopi;
					BBS.TXDB.TSDB.worktsdb.workFlg = true;
					BBS.TXDB.TSDB.worktsdb.restextdata = sb;
					BBS.TXDB.TSDB.worktsdb.typeset();

					wmTextViewX1.resAnchorTbl=BBS.TXDB.TSDB.worktsdb.resAnchorTbl;
					wmTextViewX1.idTbl=BBS.TXDB.TSDB.worktsdb.idTbl;
					wmTextViewX1.idblkTbl = BBS.TXDB.TSDB.worktsdb.idblkTbl;
					wmTextViewX1.nameTbl = BBS.TXDB.TSDB.worktsdb.nameTbl;
					wmTextViewX1.pictureTbl = BBS.TXDB.TSDB.worktsdb.pictureTbl;
					wmTextViewX1.newText=BBS.TXDB.TSDB.worktsdb.TSText;
					wmTextViewX1.lineTbl=BBS.TXDB.TSDB.worktsdb.TSlineTbl;
					wmTextViewX1.linePosTbl=BBS.TXDB.TSDB.worktsdb.TSlinePosTbl;
					wmTextViewX1.jumpTbl=BBS.TXDB.TSDB.worktsdb.TSjumpTbl;
					wmTextViewX1.MaxLine=BBS.TXDB.TSDB.worktsdb.maxLine;
					wmTextViewX1.setMaxLine(BBS.TXDB.TSDB.worktsdb.maxLine);
					wmTextViewX1.AATbl = BBS.TXDB.TSDB.worktsdb.AATbl;
					// The sub-view opens at its first line.
					wmTextViewX1.ViewLine = 1;
					wmTextViewX1.reDraw();
					wmTextViewX1.tapValid = true;
				} else {
					label3.Text = "アンカー表示エラー";
					// Nothing was collected, so the snapshot pushed above is removed to keep the
					// stack matched to the views shown.
					textViewerStack.Pop();
				}
			} else {
				label3.Text = "アンカー表示エラー";
			}
		}

        /// <summary>
        /// Returns result text as a plain string, with funcNum choosing the source: 0 numbers and
        /// ranges, 1 the anchor table entry for range[0], 2 the ID table entry for range[0], 3
        /// getUrlInfo, and 5 one result unfiltered. Any other value returns an empty string. An
        /// error stops the gathering, and whatever was built is returned with trailing CR and LF
        /// trimmed.
        /// </summary>
        private string distallText(string[] range,int funcNum) {
			StringBuilder retsb=new StringBuilder();
			StringBuilder sb=new StringBuilder();
			if (range.Length == 0) {
				return "";
			}
			try {
				int len;
				int subinx1=0;
				int subinx2=0;
				string str;
				string[] range2;
				switch (funcNum) {
					case 0://num
						foreach (string str1 in range) {
							try {
								str=str1.Replace('ｰ','-');
								range2=str.Split(new Char[] { '-' });
								if (range2.Length == 1) {
									subinx1 = System.Convert.ToInt32(str);
									sb.Append(viewTopiTSDT.getTextR(subinx1));
								} else if (range2.Length == 2) {
									subinx1 = System.Convert.ToInt32(range2[0]);
									subinx2 = System.Convert.ToInt32(range2[1]);
									sb.Append(viewTopiTSDT.getTextR(subinx1 , subinx2));
								}
							} catch (System.Exception) {
							}
						}
						// Only the first 2500 characters of the gathered text are scanned. Each CR
						// and each LF becomes its own CR LF, and NUL and other control characters
						// are dropped.
						len=sb.Length;
						if (len > 2500) {
							len = 2500;
						}
						for(int i = 0; i < len;i++){
							if (sb[i] == '\n' || sb[i] == '\r'){
								retsb.Append("\r\n");
							} else if (sb[i] > 0x1F) {
								retsb.Append(sb[i]);
							}
						}
						break;
						//get from anchor
					case 1:
						// range[0] in the caller's array is overwritten with the looked-up list.
						if (viewTopi!=null && viewTopiTSDT.resAnchorTbl.ContainsKey(range[0])) {
							range[0]=viewTopiTSDT.resAnchorTbl[range[0]];
							if (range[0]!="") {
								range2=range[0].Split(new Char[] { ',' });
								foreach (string str1 in range2) {
									try {
										sb.Append(viewTopiTSDT.getTextR(System.Convert.ToInt32(str1)));
									} catch (System.Exception) {
									}
								}
								len=sb.Length;
								if (len > 2500) {
									len = 2500;
								}
								for(int i = 0; i < len;i++){
									if (sb[i] == '\n' || sb[i] == '\r'){
										retsb.Append("\r\n");
									} else if (sb[i] > 0x1F) {
										retsb.Append(sb[i]);
									}
								}
							}
						}
						break;
						//get from ID
					case 2:
						// The "ID:" prefix is stripped and the caller's range[0] is replaced, as
						// in case 1. This case has no 2500-character cap.
						if (range[0].StartsWith("ID:")) {
							range[0]=range[0].Substring(3);
						}
						if (viewTopi!=null && viewTopiTSDT.idTbl.ContainsKey(range[0])) {
							range[0]=viewTopiTSDT.idTbl[range[0]];
							if (range[0]!="") {
								range2=range[0].Split(new Char[] { ',' });
								if (range2.Length>0) {
									foreach (string str1 in range2) {
										try {
											sb.Append(viewTopiTSDT.getTextR(System.Convert.ToInt32(str1)));
										} catch (System.Exception) {
										}
									}
									for(int i = 0; i < sb.Length;i++){
										if (sb[i] == '\n' || sb[i] == '\r'){
											retsb.Append("\r\n");
										} else if (sb[i] > 0x1F) {
											retsb.Append(sb[i]);
										}
									}
								}
							}
						}
						break;
					case 3:
						retsb.Append(getUrlInfo(range[0]));
						break;
					case 5:
						retsb.Append(viewTopiTSDT.getTextR(System.Convert.ToInt32(range[0])));
						break;
				}
			}
			catch{
			}
			return retsb.ToString().TrimEnd('\n', '\r');
		}

		//back
		private void textViewerRCV(object sender, System.EventArgs e) {
			textViewerRCV();
		}

		/// <summary>
		/// Goes back one level, because the popped snapshot holds the state from before the level
		/// being left. For example, with two levels stacked, the first pop restores the first
		/// anchor view in full and the second pop returns to the thread.
		/// </summary>
		private void textViewerRCV() {
			midokuokiniFlg = false;

			if (textViewerStack.Count <= 0) {
				return;
			}
			object[] obj=(object[])textViewerStack.Pop();
			// Back at the thread, the tables come from viewTopiTSDT, and only the result list and
			// the view line are taken from the snapshot.
			if (textViewerStack.Count == 0 && viewTopiTSDT != null) {
				wmTextViewX1.resNumCvTbl = (ArrayList)obj[0];
				wmTextViewX1.resAnchorTbl = viewTopiTSDT.resAnchorTbl;
				wmTextViewX1.idTbl = viewTopiTSDT.idTbl;
				wmTextViewX1.idblkTbl = viewTopiTSDT.idblkTbl;
				wmTextViewX1.nameTbl = viewTopiTSDT.nameTbl;
				wmTextViewX1.pictureTbl = viewTopiTSDT.pictureTbl;
				wmTextViewX1.AATbl = viewTopiTSDT.AATbl;
				wmTextViewX1.newText = viewTopiTSDT.TSText;
				wmTextViewX1.lineTbl = viewTopiTSDT.TSlineTbl;
				wmTextViewX1.linePosTbl = viewTopiTSDT.TSlinePosTbl;
				wmTextViewX1.jumpTbl = viewTopiTSDT.TSjumpTbl;
				wmTextViewX1.MaxLine = viewTopiTSDT.maxLine;
				wmTextViewX1.setMaxLine(viewTopiTSDT.maxLine);
				wmTextViewX1.ViewLine = (int)obj[9];
			} else {
				wmTextViewX1.resNumCvTbl = (ArrayList)obj[0];
				wmTextViewX1.idTbl = (Dictionary<string, string>)obj[1];
				wmTextViewX1.resAnchorTbl = (Dictionary<string, string>)obj[2];
				wmTextViewX1.idblkTbl = (Dictionary<string, string>)obj[3];
				wmTextViewX1.newText = (StringBuilder)obj[4];
				wmTextViewX1.lineTbl = (List<List<int>>)obj[5];
				wmTextViewX1.linePosTbl = (List<int>)obj[6];
				wmTextViewX1.jumpTbl = (List<int>)obj[7];
				wmTextViewX1.MaxLine = (int)obj[8];
				wmTextViewX1.ViewLine = (int)obj[9];
				wmTextViewX1.setMaxLine((int)obj[8], (int)obj[9]);
				wmTextViewX1.nameTbl = (Dictionary<string, string>)obj[10];
				wmTextViewX1.pictureTbl = (Dictionary<int, string>)obj[11];
				wmTextViewX1.AATbl = (Dictionary<int, string>)obj[12];
			}
			wmTextViewX1.reDraw();
			wmTextViewX1.tapValid = true;
			// The menus and quick-reply box are restored only when the thread view is reached on
			// tab index 3.
			if (textViewerStack.Count == 0 && tabSelectIndex == 3) {
				if (AppStatus.ChangeIMEmode) {
					changeIMEMode(mainForm.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
				}
				menuItem5=tab4mentL;
				menuItem5.Text="メニュー";
				// With the quick-reply box open, the items in menuItemContentsChgTbl[0] are titled
				// with the name field and either sage or the mail field.
				if (quickResWinOpn) {
					if (AppStatus.QResPosTop) {
						panel1.Dock = DockStyle.Top;
					}
					textBox4.Visible=true;
					string menutitle;
					if (checkBox1.Checked) {
						menutitle = "投稿 @[" + textBox6.Text + "] #[sage]";
					} else {
						menutitle = "投稿 @[" + textBox6.Text + "] #[" + textBox3.Text + "]";
					}

					foreach (MenuItem list in menuItemContentsChgTbl[0]) {
						list.Text = menutitle;
					}

					menuItem4=qResMenuI;
					menuItem4.Text="書込メニュー";
				} else if (AppStatus.leftMenu[3] == 1) {
					menuItem4 = tabMentDmyR;
					menuItem4 .Text = "クイックレス";
				} else	if (AppStatus.useTab) {
					if (AppStatus.QResPosTop) {
						panel1.Dock = DockStyle.Bottom;
					}
					textBox4.Visible=false;
					menuItem4=hisTabMenuI;
					menuItem4.Text="タブ";
				} else {
					if (AppStatus.QResPosTop) {
						panel1.Dock = DockStyle.Bottom;
					}
					textBox4.Visible=false;
					menuItem4=tab4mentR;
					// The history submenu is cleared and then refilled by setHistoryList.
					menuItem4.MenuItems.Clear();
					menuItem4.Text="履歴";
					setHistoryList();
				}
				mainMenu1.MenuItems.Clear();
				mainMenu1.MenuItems.Add(menuItem4);
				mainMenu1.MenuItems.Add(menuItem5);
				if (viewTopi!=null) {
					label3.Text="《" + viewTopi.parent.boardname + "》 " + viewTopi.title;
				} else {
					label3.Text="";
				}
				if (!wmTextViewX1.Focused) {
					wmTextViewX1.Focus();
				}
			}
		}

		/// <summary>
		/// Drops every level at once and returns to the thread, keeping the view line and result
		/// list of the bottom snapshot, which is the last one popped. With reDraw false only the
		/// viewer data is restored, and the redraw, menus and quick-reply state are left to the
		/// caller. Unlike textViewerRCV, it does not check the tab index.
		/// </summary>
		private void textViewerRFF(bool reDraw) {
			midokuokiniFlg = false;

			if (textViewerStack.Count <= 0) {
				return;
			}
			object[] obj = null;
            while (textViewerStack.Count > 0) {
				obj=(object[])textViewerStack.Pop();
			}
			if (obj == null) {
				return;
			}
			wmTextViewX1.resNumCvTbl= (ArrayList)obj[0];
			wmTextViewX1.resAnchorTbl=viewTopiTSDT.resAnchorTbl;
			wmTextViewX1.idTbl=viewTopiTSDT.idTbl;
			wmTextViewX1.idblkTbl = viewTopiTSDT.idblkTbl;
			wmTextViewX1.nameTbl = viewTopiTSDT.nameTbl;
			wmTextViewX1.pictureTbl = viewTopiTSDT.pictureTbl;
			wmTextViewX1.AATbl = viewTopiTSDT.AATbl;
			wmTextViewX1.newText=viewTopiTSDT.TSText;
			wmTextViewX1.lineTbl=viewTopiTSDT.TSlineTbl;
			wmTextViewX1.linePosTbl=viewTopiTSDT.TSlinePosTbl;
			wmTextViewX1.jumpTbl=viewTopiTSDT.TSjumpTbl;
			wmTextViewX1.MaxLine=viewTopiTSDT.maxLine;
			wmTextViewX1.setMaxLine(viewTopiTSDT.maxLine);
			wmTextViewX1.ViewLine=(int)obj[9];
			if (reDraw) {
				wmTextViewX1.reDraw();
				wmTextViewX1.tapValid = true;
				if (textViewerStack.Count == 0) {
					if (AppStatus.ChangeIMEmode) {
						changeIMEMode(mainForm.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
					}
					menuItem5=tab4mentL;
					menuItem5.Text="メニュー";
					if (quickResWinOpn) {
						if (AppStatus.QResPosTop) {
							panel1.Dock = DockStyle.Top;
						}
						textBox4.Visible=true;
						string menutitle;
						if (checkBox1.Checked) {
							menutitle = "投稿 @[" + textBox6.Text + "] #[sage]";
						} else {
							menutitle = "投稿 @[" + textBox6.Text + "] #[" + textBox3.Text + "]";
						}

						foreach (MenuItem list in menuItemContentsChgTbl[0]) {
							list.Text = menutitle;
						}

						menuItem4=qResMenuI;
						menuItem4.Text="書込メニュー";
					} else if (AppStatus.leftMenu[3] == 1) {
						menuItem4 = tabMentDmyR;
						menuItem4 .Text = "クイックレス";
					} else	if (AppStatus.useTab) {
						if (AppStatus.QResPosTop) {
							panel1.Dock = DockStyle.Bottom;
						}
						textBox4.Visible=false;
						menuItem4=hisTabMenuI;
						menuItem4.Text="タブ";
					} else {
						if (AppStatus.QResPosTop) {
							panel1.Dock = DockStyle.Bottom;
						}
						textBox4.Visible=false;
						menuItem4=tab4mentR;
						menuItem4.MenuItems.Clear();
						menuItem4.Text="履歴";
						setHistoryList();
					}
					mainMenu1.MenuItems.Clear();
					mainMenu1.MenuItems.Add(menuItem4);
					mainMenu1.MenuItems.Add(menuItem5);
					if (viewTopi!=null) {
						label3.Text="《" + viewTopi.parent.boardname + "》 " + viewTopi.title;
					} else {
						label3.Text="";
					}
					if (!wmTextViewX1.Focused) {
						wmTextViewX1.Focus();
					}
				}
			}
		}
	}
}
