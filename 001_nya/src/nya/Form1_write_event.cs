/*
 * Handles the posting side of the main form: sending a new thread, clipboard and reply-anchor
 * editing in the two message boxes, the sage toggle, and reopening threads from history lists.
 * write2chTopi chooses form field names by the board type from BBScheck.getBodeType, posts through
 * http.getWebDataP and reads the outcome from fields on http rather than from a return value.
 * textBox2 is the compose target when tabSelectIndex is 4, and textBox4 is the target in most
 * other cases. ciewHistoryCTM fills contextMenu1 and wcbHistoryTbl in step, so ciewHistoryCTMsel
 * can map a clicked item's index to its topic.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Text;

namespace nya
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region 2ch書込

		/// <summary>
		/// Returns true when the post is not confirmed and false on success. An exception while
		/// building the fields shows a message box and returns true without sending anything.
		/// </summary>
		private Boolean write2chTopi()
		{
			Boolean ret = true;

			System.Text.RegularExpressions.Match m;
			Hashtable ht = new Hashtable();
			string url = "";

			// Reset before detection, so a throw from getBodeType leaves http holding 0 rather
			// than an earlier board's type.
			http.bordtypeW = 0;
			try
			{
				int bodeType = nya.BBScheck.getBodeType(this.writeBode.url);
				http.bordtypeW = bodeType;
				if (bodeType == 1)
				{
					ht["submit"] = "新規書き込み";
					m = System.Text.RegularExpressions.Regex.Match(writeBode.url.TrimEnd('/'), @"^(.*)/(.*)/(.*)$");
					ht["Referer"] = "http://" + writeBode.url.TrimEnd('/') + "/";
					ht["BBS"] = m.Groups[2].Value;
					ht["DIR"] = m.Groups[3].Value;
					url = "http://" + m.Groups[1].Value + "/bbs/write.cgi/" + m.Groups[2].Value + "/" + m.Groups[3].Value + "/new/";
					ht["TIME"] = "1104688508";
					ht["SUBJECT"] = textBox1.Text;
					ht["NAME"] = textBox6.Text;
					// When sage is checked, the mail field ignores textBox3, which
					// checkBox1_CheckStateChanged also makes read-only.
					if (checkBox1.Checked)
					{
						ht["MAIL"] = "sage";
					}
					else
					{
						ht["MAIL"] = textBox3.Text;
					}
					ht["MESSAGE"] = textBox2.Text;
				}
				else
				{
					ht["submit"] = "新規スレッド作成";
					ht["subject"] = textBox1.Text;
					m = System.Text.RegularExpressions.Regex.Match(writeBode.url, @"(.+/)([^/]+)/$");
					if (http.bordtypeW == 9)
					{
						ht["Referer"] = "http://" + writeBode.url;
						ht["bbs"] = m.Groups[2].Value;
						ht["write"] = "new";
						url = "http://" + m.Groups[1].Value + "test/bbs.cgi";
					}
					else
					{
						ht["Referer"] = "http://" + writeBode.url;
						ht["bbs"] = m.Groups[2].Value;
						url = "http://" + m.Groups[1].Value + "test/bbs.cgi";
					}
					ht["time"] = "1104688508";
					ht["FROM"] = textBox6.Text;
					if (checkBox1.Checked)
					{
						ht["mail"] = "sage";
					}
					else
					{
						ht["mail"] = textBox3.Text;
					}
					ht["MESSAGE"] = textBox2.Text;
				}
			}
			catch
			{
				// Reached when board detection or field building throws; no request is sent.
				MessageBox.Show("書き込みデータエラー", "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				return ret;
			}

			// The server's reply is checked through write2chMSG, which must equal the success
			// text, or write2chMSG2, which must equal "true".
			http.getWebDataP(url, ht);
			if (http.write2chMSG == "書きこみました。" || http.write2chMSG2 == "true")
			{
				ret = false;
			}

			return (ret);
		}

		private void w2cCopy(object sender, System.EventArgs e)
		{
			w2cCopy();
		}
		/// <summary>
		/// Acts only on whichever of textBox2 or textBox4 has focus; if neither has focus, nothing
		/// is copied.
		/// </summary>
		private void w2cCopy()
		{
			if (textBox2.Focused)
			{
				Clipboard.SetDataObject(textBox2.SelectedText);
			}
			else if (textBox4.Focused)
			{
				Clipboard.SetDataObject(textBox4.SelectedText);
			}
		}

		private void w2cCut(object sender, System.EventArgs e)
		{
			w2cCut();
		}
		/// <summary>
		/// Copies the selection, then replaces it with an empty string, which removes it from the
		/// box.
		/// </summary>
		private void w2cCut()
		{
			if (textBox2.Focused)
			{
				Clipboard.SetDataObject(textBox2.SelectedText);
				textBox2.SelectedText = "";
			}
			else if (textBox4.Focused)
			{
				Clipboard.SetDataObject(textBox4.SelectedText);
				textBox4.SelectedText = "";
			}
		}

		private void w2cPaste(object sender, System.EventArgs e)
		{
			w2cPaste();
		}
		private void w2cPaste()
		{
			IDataObject iData = Clipboard.GetDataObject();

			// テキストデータの場合のみ貼り付け操作を行う
			if (iData.GetDataPresent(DataFormats.Text))
			{
				if (textBox2.Focused)
				{
					textBox2.SelectedText = (string)iData.GetData(DataFormats.Text);
				}
				else if (textBox4.Focused)
				{
					textBox4.SelectedText = (string)iData.GetData(DataFormats.Text);
				}
			}
		}

		private void referRes(object sender, System.EventArgs e)
		{
			referRes();
		}
		/// <summary>
		/// Prompts with Form9, prefilled with the current view position, for a response number,
		/// then appends that response as a quote to the end of the active compose box.
		/// </summary>
		private void referRes()
		{
			if (viewTopi == null) return;

			Form9 f = new Form9();
			int pos = wmTextViewX1.getViewPosS();
			f.textBox1.Text = pos.ToString();
			f.textBox1.SelectAll();
			if (AppStatus.ChangeIMEmode) changeIMEMode(f.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
			System.Windows.Forms.DialogResult r = f.ShowDialog();
			if (r == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					int tmp = Convert.ToInt32(f.textBox1.Text);
					// Only 1 to 9998 is accepted. Other numbers do nothing, and text that fails to
					// parse is swallowed by the empty catch.
					if (tmp > 0 && tmp < 9999)
					{
						String s = viewTopiTSDT.getTextR(tmp);
						// Drops everything before the first newline but keeps that newline, so the
						// quote starts on a new line. A newline at index 0 is left in place.
						int mp2 = s.ToString().IndexOf("\n");
						if (mp2 > 0)
						{
							s = s.Substring(mp2);
						}
						s = s.TrimEnd('\n', '\r');
						if (s != null && s.Length > 0)
						{
							StringBuilder sb = new StringBuilder();
							sb.Append(">>" + tmp.ToString() + "\r\n");
							// Each NUL, CR or LF becomes a line break followed by ">>", and other
							// control characters are dropped. For example, "\nfoo\nbar" gives
							// ">>5\r\n\r\n>>foo\r\n>>bar\r\n" when 5 was entered.
							for (int j = 0; j < s.Length; j++)
							{
								if (s[j] == 0)
								{
									sb.Append("\r\n>>");
									continue;
								}
								else if (s[j] == '\r' || s[j] == '\n')
								{
									sb.Append("\r\n>>");
									continue;
								}
								else if (s[j] < (char)32)
								{
									continue;
								}
								sb.Append(s[j]);
							}
							sb.Append("\r\n");
							if (tabSelectIndex == 4)
							{
								textBox2.Text = textBox2.Text + sb.ToString();
								selectTab(4, false);
								textBox2.Focus();
							}
							else
							{
								textBox4.Text = textBox4.Text + sb.ToString();
								textBox4.Focus();
							}

						}
					}
				}
				catch
				{
				}
			}
			// Reactivates the main form after the modal dialog closes, then disposes the dialog on
			// every path.
			Activate();
			if (f != null) { f.Dispose(); f = null; }
		}

		private void referRes2(object sender, System.EventArgs e)
		{
			referRes2();
		}
		/// <summary>
		/// Uses the same prompt as referRes, but inserts only the "&gt;&gt;N" anchor at the caret.
		/// It then switches the box's IME to kana when that option is enabled.
		/// </summary>
		private void referRes2()
		{
			if (viewTopi == null) return;
			Form9 f = new Form9();
			int pos = wmTextViewX1.getViewPosS();
			f.textBox1.Text = pos.ToString();
			f.textBox1.SelectAll();
			if (AppStatus.ChangeIMEmode) changeIMEMode(f.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
			System.Windows.Forms.DialogResult r = f.ShowDialog();
			if (r == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					int tmp = Convert.ToInt32(f.textBox1.Text);
					if (tmp > 0 && tmp < 9999)
					{
						if (tabSelectIndex == 4)
						{
							textBox2.SelectedText = ">>" + tmp.ToString();
							if (AppStatus.ChangeIMEmode) changeIMEMode(textBox2.Handle, IMEMODE.IMEMODE_KANA_JAPANESE, false);
							textBox2.Focus();
						}
						else
						{
							textBox4.SelectedText = ">>" + tmp.ToString();
							if (AppStatus.ChangeIMEmode) changeIMEMode(textBox4.Handle, IMEMODE.IMEMODE_KANA_JAPANESE, false);
							textBox4.Focus();
						}
					}
				}
				catch
				{
				}
			}
			Activate();
			if (f != null) { f.Dispose(); f = null; }
		}

		private void ancPaste(object sender, System.EventArgs e)
		{
			ancPaste();
		}
		/// <summary>
		/// Takes the first run of digits followed by a 0x1E character in the view string as the
		/// response number. For example, "12\x1e..." inserts "&gt;&gt;12".
		/// </summary>
		private void ancPaste()
		{
			if (viewTopi == null) return;

			string s = wmTextViewX1.getViewString();
			if (s == "") return;
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(s, @"(\d+)\x1e");
			if (m.Success)
			{
				// Uses textBox4 if it is visible; otherwise it switches to tab 4 and inserts into
				// textBox2.
				if (textBox4.Visible)
				{
					textBox4.SelectedText = ">>" + m.Groups[1].Value;
					textBox4.Focus();
				}
				else
				{
					textBox2.SelectedText = ">>" + m.Groups[1].Value;
					selectTab(4, false);
					textBox2.Focus();
				}
			}
		}

		private void inpTemplate(object sender, System.EventArgs e)
		{
			inpTemplate();
		}
		private void inpTemplate()
		{
		}

		/// <summary>
		/// Keeps textBox3's read-only state and every menu item in menuItemSwitchTbl[6] matched to
		/// checkBox1.
		/// </summary>
		private void checkBox1_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (checkBox1.Checked == true)
			{
				textBox3.ReadOnly = true;
				foreach (MenuItem m in menuItemSwitchTbl[6])
				{
					m.Checked = true;
				}
			}
			else
			{
				textBox3.ReadOnly = false;
				foreach (MenuItem m in menuItemSwitchTbl[6])
				{
					m.Checked = false;
				}
			}
		}

		/// <summary>
		/// Clears textBox2 on tab 4 or textBox4 on tab 3; on any other tab it does nothing.
		/// </summary>
		private void writeTextClear(object sender, System.EventArgs e)
		{
			if (tabSelectIndex == 4)
			{
				textBox2.Text = "";
			}
			else if (tabSelectIndex == 3)
			{
				textBox4.Text = "";
			}
		}

		private void w2chMT(object sender, System.EventArgs e)
		{
			if (textBox1.Enabled == true) textBox1.Focus();
		}
		private void w2chMN(object sender, System.EventArgs e)
		{
			textBox6.Focus();
		}
		private void w2chMM(object sender, System.EventArgs e)
		{
			if (textBox3.Enabled == true) textBox3.Focus();
		}
		private void w2chMC(object sender, System.EventArgs e)
		{
			textBox2.Focus();
		}

		/// <summary>
		/// Flips checkBox1 and sets the same menu items to the new state.
		/// </summary>
		private void w2chMS(object sender, System.EventArgs e)
		{
			if (checkBox1.Checked == true)
			{
				checkBox1.Checked = false;
				foreach (MenuItem m in menuItemSwitchTbl[6])
				{
					m.Checked = false;
				}
			}
			else
			{
				checkBox1.Checked = true;
				foreach (MenuItem m in menuItemSwitchTbl[6])
				{
					m.Checked = true;
				}
			}
		}
		#endregion

		#region 履歴から呼び出し
		private void ciewHistoryCTM3(object sender, System.EventArgs e)
		{
			ciewHistoryCTM(3);
		}
		private void ciewHistoryCTM4(object sender, System.EventArgs e)
		{
			ciewHistoryCTM(4);
		}
		private void ciewHistoryCTM5(object sender, System.EventArgs e)
		{
			ciewHistoryCTM(5);
		}

		/// <summary>
		/// Does nothing while textViewerStack holds entries. It saves the view position, then
		/// rebuilds the popup from history table 3, 4 or 5.
		/// </summary>
		private void ciewHistoryCTM(int tblNo)
		{
			if (textViewerStack.Count > 0) return;

			ArrayList al = null;
			saveViewPos(true);
			if (tblNo == 3)
			{
				al = BBS.historyDb.hisTbl3;
			}
			else if (tblNo == 4)
			{
				al = BBS.historyDb.hisTbl4;
			}
			else if (tblNo == 5)
			{
				al = BBS.historyDb.hisTbl5;
			}

			if (al != null)
			{
				this.wcbHistoryTbl.Clear();
				this.contextMenu1.MenuItems.Clear();
				// Walks backwards so the most recently added entries come first in the menu.
				for (int i = al.Count - 1; i >= 0; i--)
				{
					DB.OkiniData okiniData = (DB.OkiniData)al[i];
					try
					{
						// Only type "2" entries that have a topic are listed. A missing topic
						// title is fetched and stored back, and an entry that throws is skipped.
						if (okiniData.type == "2" && okiniData.topi != null)
						{
							if (okiniData.topi.res != "")
							{
								int r = Convert.ToInt32(okiniData.topi.res);
								int p = okiniData.topi.pos;
							}
							if (okiniData.topi.title == "")
							{
								okiniData.topi.title = this.updateTPgetTitle(okiniData.topi);
							}
							MenuItem m = new MenuItem();
							m.Click += new System.EventHandler(this.ciewHistoryCTMsel);
							m.Text = okiniData.title;
							this.contextMenu1.MenuItems.Add(m);
							this.wcbHistoryTbl.Add(okiniData.topi);
						}
					}
					catch
					{
					}
				}
				if (this.wcbHistoryTbl.Count > 0)
				{
					// The menu appears one-tenth of the main form's width and height in from its
					// corner.
					this.contextMenu1.Show(mainForm, new System.Drawing.Point(mainForm.Width / 10, mainForm.Height / 10));
				}
			}
		}

		private void ciewHistoryCTMsel(object sender, System.EventArgs e)
		{
			try
			{
				// The menu index equals the wcbHistoryTbl index, because both were appended
				// together in ciewHistoryCTM.
				int n = this.contextMenu1.MenuItems.IndexOf((MenuItem)sender);
				DB.TopicData topiCur = (DB.TopicData)wcbHistoryTbl[n];

				// A null result from historyDb.add aborts before any view state is touched.
				nya.DB.OkiniData okini1 = BBS.historyDb.add(topiCur);
				if (okini1 == null)
				{
					return;
				}

				viewTopiTSDT = null;
				viewTopi = null;
				wmTextViewX1.allclear();
				wmTextViewX1.Focus();
				// Reuses the topic's stored thread data or creates it. It then restores the saved
				// position, and refreshes through update() when AppStatus.local is 0 or through
				// reView() otherwise.
				this.viewTopiTSDT = BBS.TXDB.TSDB.get(topiCur);
				if (this.viewTopiTSDT == null)
				{
					viewTopiTSDT = BBS.TXDB.TSDB.Add(topiCur);
				}

				moveCursorStack.Clear();

				viewTopi = topiCur;
				selectTab(3);
				if (this.viewTopiTSDT != null)
				{
					viewTopiTSDT.updateMPPosKeep = topiCur.pos;
					if (AppStatus.local == 0)
					{
						viewTopiTSDT.update();
					}
					else
					{
						viewTopiTSDT.reView();
					}
				}
				if (AppStatus.useTab && AppStatus.HistoryPanel) HisPanelUpdate();
			}
			catch
			{
			}
		}
		#endregion

		#region 書き込み履歴なくした
		private void writeHistoryClear(object sender, System.EventArgs e)
		{
			writeHistoryClear();
		}
		private void writeHistoryClear()
		{
		}
		#endregion

		/// <summary>
		/// Disposes the designer's components container before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
