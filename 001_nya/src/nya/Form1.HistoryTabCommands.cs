/*
 * Drives the main form's history tab strip and some thread-view commands. HisTabSelMode switches a
 * selection mode on and off, where keys go to the history labels, and copies resViewTabSelMode
 * into wmTextViewX1 so the text view follows it. sureTabCursorPrint resets the previous label's
 * colour from its entry's state and highlights the label at resViewTabCursorIdx. Other methods
 * re-typeset the open thread after a marker or view-mode change, write scroll and read positions
 * back to the topic's parent list, and split a typed URL into host, board and key for openBBS.
 * Most commands come as an EventArgs overload that only calls the parameterless version.
 */
namespace nya
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;

	public partial class Form1 : System.Windows.Forms.Form
	{

		/// <summary>
		/// Field order and types follow the Win32 COPYDATASTRUCT layout: a pointer-sized value, a
		/// byte count, then a data pointer.
		/// </summary>
		private struct COPYDATASTRUCT {
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}

		// 戻ってきたアプリに送られてくるメッセージ
		private struct MSG
		{ 
			public Int32 HWnd;
			public Int32 Msg;
			public Int32 WParam;
			public Int32 LParam;
			public Int32 Time;
			public POINTAPI Pt;
		}
		// 座標用
		private struct POINTAPI
		{ 
			public Int32 x;
			public Int32 y;
		}

		// PeekMessageで使われているオプション
		private enum PeekMsgOption : int
		{  
			PM_NOREMOVE = 0,
			PM_REMOVE   = 1   
		}
		// PlaySoundのオプション
		private enum Flags : int
		{ 
			SND_SYNC      = 0,
			SND_ASYNC     = 1, //非同期再生する。
			SND_NODEFAULT = 2,
			SND_MEMORY = 4,
			SND_LOOP      = 8, //シンプル WAV を繰り返し再生する。SND_ASYNC は必ず設定しなければならない。
			SND_NOSTOP    = 16,
			SND_NOWAIT    = 8192,//再生できるサウンド デバイスがドライバにない場合は、この関数は直ちに戻る。

			SND_ALIAS     = 65536, //ユーザー デフォルトのレジストリ サブキー HKEY_CURRENT_USER\Software\Microsoft\Win32\ MMSettings\Sound の pszSound パラメータ内のサウンドイベント名を識別する。この定義は再定義できない。
			SND_ALIAS_ID  = 1114112,
			SND_FILENAME  = 131072,
			SND_RESOURCE  = 262148
		}

		public void HisTabSelMode() {

			// Does nothing unless tab index 3 is selected.
			if(tabSelectIndex != 3) return;
				
			if( !resViewTabSelMode ) { //関数出だし/初回起動時からここから

				resViewTabSelMode = false;

				// Any open edit mode is ended before the mode changes.
				if(resViewTabEditMode) resViewTabEditEnd(); 

				wmTextViewX1.resViewTabSelMode = this.resViewTabSelMode;

				// With an empty history the mode stays off and focus goes back to the text view.
				if(BBS.historyDb.hisTbl.Count < 1) { //要素数が１件も無い場合、ここで終わり。						
					wmTextViewX1.Focus();	
					return;
				}

				// When the panel is hidden, it is refreshed first so the labels exist before
				// highlighting.
				if (AppStatus.HistoryPanel == false) { //履歴が無視設定の場合、履歴を更新して表示する。
					HisPanelUpdate();
				}

				resViewTabSelMode = true;

				wmTextViewX1.resViewTabSelMode = this.resViewTabSelMode;

				//履歴タブなどの配置/配色/再構築
				if (AppStatus.HistoryPanel == false) { //非表示時の場合、履歴形式に　
					setHisPanelM();
				}

				//履歴パネルタイトル更新
				if (AppStatus.IconInfoOnOffFlag == false) {
					// The title box is placed inside panel10 only when the icon info area is off.
					DelGe.TB_setTPos(textBox8,panel10,AppStatus.infoFontH,HisTabHeight);
					if (viewTopiTSDT != null && viewTopiTSDT.topi != null)
						DelGe.TB_setTxt(Form1.mainForm.textBox8,viewTopiTSDT.topi.title);
				}

				// Because the mode is now on, a negative cursor is moved to 0 and highlighted.
				sureTabCursorPrint();

				// Focus moves to textBox7 so that key input reaches the tab strip while the mode
				// is on.
				textBox7.Focus();

				return ;
			}


			// Leaving the mode takes the same steps in reverse, then hands focus back to the text
			// view.
			resViewTabSelMode = false;

			if(resViewTabEditMode) resViewTabEditEnd(); 

			wmTextViewX1.resViewTabSelMode = this.resViewTabSelMode;

			// The panel is hidden only when icon info is off and IconInfoOffwithHisTab is set.
			// Otherwise it goes back to the list layout.
			if ((AppStatus.IconInfoOnOffFlag == false) && (AppStatus.IconInfoOffwithHisTab))
				sureTabHide();
			else
				setHisPanelM(); //タブ非表示/表示関係なく履歴リストモード
													
			wmTextViewX1.Focus();

			if (viewTopi != null)
				DelGe.LBL_setTxt(Form1.mainForm.label3,viewTopi.title);		
		}

		public void sureTabJyunkai (Object sender, System.EventArgs e) {
			sureTabJyunkai();
		}
		public void sureTabJyunkai () {
			historyCir();
		}

		public void sureTabHide (Object sender, System.EventArgs e) {
			sureTabHide();
		}
		/// <summary>
		/// Clears the HistoryPanel flag in AppStatus and in both list views, and collapses panel6
		/// to zero height. resViewTabSelMode is only copied again, not changed.
		/// </summary>
		public void sureTabHide () {
			DelGe.TB_setVis(textBox8,false);
			AppStatus.HistoryPanel = false;
			wmListViewX1.HistoryPanel = false;
			wmListViewX2.HistoryPanel = false;
			resViewTabSee = false;

			wmTextViewX1.resViewTabSelMode = this.resViewTabSelMode;
			panel6.Height = 0;

			if(tabSelectIndex == 3) wmTextViewX1.Focus() ;
		}

		public void sureTabOpen (Object sender, System.EventArgs e) {
			sureTabOpen();
		}
		/// <summary>
		/// Sets the same flags to true and rebuilds the panel through setHisPanel.
		/// </summary>
		public void sureTabOpen () {  //ダブルクリック等
			AppStatus.HistoryPanel = true;
			wmListViewX1.HistoryPanel = true;
			wmListViewX2.HistoryPanel = true;
			setHisPanel();
			if(tabSelectIndex == 3) wmTextViewX1.Focus() ;
		}

									//タブ履歴ポインタの印字	スレ表示時
		public void sureTabCursorPrint (Object sender, System.EventArgs e) {
			sureTabCursorPrint();
		}
		/// <summary>
		/// tabBtms is indexed the same way as hisTbl, so it must hold a Label for each history
		/// entry.
		/// </summary>
		public void sureTabCursorPrint() {

			if(1 > BBS.historyDb.hisTbl.Count) return ;

			// Clamps a cursor that is too large. With 5 entries, a cursor of 7 becomes 4.
			if(resViewTabCursorIdx >= BBS.historyDb.hisTbl.Count) resViewTabCursorIdx = BBS.historyDb.hisTbl.Count - 1;

			//ひとつまえの印字色復帰
			if ((resViewTabCursorIdxBak >= 0) && (resViewTabCursorIdxBak < BBS.historyDb.hisTbl.Count)) {
				((Label)tabBtms[resViewTabCursorIdxBak]).BackColor = Color.WhiteSmoke;
				((Label)tabBtms[resViewTabCursorIdxBak]).ForeColor = System.Drawing.SystemColors.WindowText;
				// The colour depends on the entry's st: 1 is blue, 2 orange-red, 9 gray, and any
				// other value the normal window text.
				switch(((DB.OkiniData)BBS.historyDb.hisTbl[resViewTabCursorIdxBak]).st) {
				case 0:
					((Label)tabBtms[resViewTabCursorIdxBak]).ForeColor = System.Drawing.SystemColors.WindowText;
					break;
				case 1:
					((Label)tabBtms[resViewTabCursorIdxBak]).ForeColor = System.Drawing.Color.Blue;
					break;
				case 2:
					((Label)tabBtms[resViewTabCursorIdxBak]).ForeColor = System.Drawing.Color.OrangeRed;
					break;
				case 9:
					((Label)tabBtms[resViewTabCursorIdxBak]).ForeColor = System.Drawing.Color.Gray;
					break;
				default:
					((Label)tabBtms[resViewTabCursorIdxBak]).ForeColor = System.Drawing.SystemColors.WindowText;
					break;
				}
			}

			// Outside selection mode a negative cursor means no label is highlighted.
			if(resViewTabSelMode && resViewTabCursorIdx < 0) resViewTabCursorIdx = 0;

			//履歴ポインタ印字
			if(resViewTabCursorIdx >= 0) {
				((Label)tabBtms[resViewTabCursorIdx]).BackColor = System.Drawing.SystemColors.ActiveBorder;
				((Label)tabBtms[resViewTabCursorIdx]).ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			
				//選択中履歴のタイトルをファイル表示欄に表示
				try {
					// Any exception while reading or showing the title is swallowed, and the
					// highlight stays.
					string title2 = ((DB.OkiniData)BBS.historyDb.hisTbl[resViewTabCursorIdx]).title;
					DelGe.LBL_setTxt(Form1.mainForm.label3,title2);
					DelGe.TB_setTxt(Form1.mainForm.textBox8,title2);
				} catch{;}

			}

		}

		/// <summary>
		/// Toggles the marker on response resNo, re-typesets the thread and copies every typeset
		/// table into wmtv. wmTextViewX1 is always the view that gets redrawn.
		/// </summary>
		public void aaMarkerOnOff(WMTextView.WMTextViewX wmtv, int resNo) {
			if(viewTopiTSDT != null) {
				viewTopiTSDT.aaMarkerOnOff(resNo);
				viewTopiTSDT.typeset();
				wmtv.resAnchorTbl = viewTopiTSDT.resAnchorTbl;
				wmtv.newText = viewTopiTSDT.TSText;
				wmtv.lineTbl = viewTopiTSDT.TSlineTbl;
				wmtv.linePosTbl = viewTopiTSDT.TSlinePosTbl;
				wmtv.jumpTbl = viewTopiTSDT.TSjumpTbl;
				wmtv.MaxLine = viewTopiTSDT.maxLine;
				wmtv.setMaxLine(viewTopiTSDT.maxLine);
				wmTextViewX1.reDraw();
			}
		}

		public void chgResViewMode (Object sender, System.EventArgs e) {
			chgResViewMode();
		}
		public void chgResViewMode() {
			// sureViewSet 0 switches to 1 with the set-2 settings. Any other value switches to 0
			// with the set-1 settings.
			if(AppStatus.sureViewSet == 0) {
				AppStatus.sureViewSet = 1;
				typesetTT.viewInfo = AppStatus.sureViewSet2;
				typesetTT.viewFLsmallFlg = AppStatus.sureViewSet2SmallSizeFL;
			} else {
				AppStatus.sureViewSet = 0;
				typesetTT.viewInfo = AppStatus.sureViewSet1;
				typesetTT.viewFLsmallFlg = AppStatus.sureViewSet1SmallSizeFL;
			}
			wmTextViewX1.smallsizeFL = typesetTT.viewFLsmallFlg;
			if(viewTopiTSDT != null) {
				// The block position is saved before reView and restored after it, so the view
				// stays on the same block.
				int viewPos = wmTextViewX1.getViewPosS();
				viewTopiTSDT.reView();
				wmTextViewX1.ViewBlockNo = viewPos;
			}
		}

		private void dbgMsgView(string msg) {
			string tx = label3.Text + msg;
			// Keeps the last 100 characters. A 130-character text becomes Substring(30).
			if(tx.Length > 100) tx = tx.Substring(Math.Abs(100 - tx.Length));
			label3.Text = tx;
		}

		private void saveViewPos() {
			if(viewTopi != null) {
				int pos = wmTextViewX1.getViewPos();
				int readpos = wmTextViewX1.getReadPos();
				// A write only happens when a positive value differs from the stored one, and then
				// both values are written. Stored 10 and 12 with pos 0 and readpos 12 gives no
				// write. With readpos 15 instead, pos is stored as 0 as well.
				if((pos > 0 && viewTopi.pos != pos) ||
				   (readpos > 0 && viewTopi.readpos != readpos)) {
					viewTopi.pos = pos;
					viewTopi.readpos = readpos;
					viewTopi.parent.save();
				}
			}
		}
		/// <summary>
		/// Same check as above. Returns true only when it wrote the values and saved the parent.
		/// </summary>
		private bool saveViewPos(bool seveFlg) {

			if(viewTopi != null) {
				int pos = wmTextViewX1.getViewPos();
				int readpos = wmTextViewX1.getReadPos();
				if((pos > 0 && viewTopi.pos != pos) ||
				   (readpos > 0 && viewTopi.readpos != readpos)) {
					viewTopi.pos = pos;
					viewTopi.readpos = readpos;
					viewTopi.parent.save();
					return true;
				}
			}
			return false;
		}


		public delegate void updateTPDG();


		/// <summary>
		/// A static list, so every Form1 instance shares it.
		/// </summary>
		public static System.Collections.Generic.List<string[]> ImageViewURLReplaceTbl = new System.Collections.Generic.List<string[]>() ;
		private delegate void imageViewZipDG();
		private delegate void imageViewDG();

		private void openURL(Object sender, System.EventArgs e) {
			openURL();
		}
		private void openURL() {
			Form13 f2 = new Form13();
			DialogResult result = f2.ShowDialog();
			if(result == DialogResult.OK &&
				f2.textBox1.Text != "") {
				string url = f2.textBox1.Text;
				System.Text.RegularExpressions.Match m =
				System.Text.RegularExpressions.Regex.Match(
				url,
				@"(sh|h)?(t?tps?://[!-~]+)(?=(http://|ttp://|tp://))|(sh|h)?(t?tps?://[!-~]+)");
				if(m.Success) {
					url = m.Value;
					url = System.Text.RegularExpressions.Regex.Replace(
					url, @"^h?t?tp://", "http://");
					url = System.Text.RegularExpressions.Regex.Replace(
					url, @"^h?t?tps://", "https://");
					if(url.IndexOf("tp://www.23ch") < 0) {
						m = System.Text.RegularExpressions.Regex.Match(
						url, @"tp://([^/]+?)/(test/read\.cgi|test/r\.i|bbs/read\.cgi|bbs/read\.pl|read\.cgi)/([^/]+)/([^/]+)(/.+)?");
						if(m.Success) {
							openBBS(m.Groups[1].Value, m.Groups[3].Value, m.Groups[4].Value);
							return;
						}
						// Query-string form, matched case-insensitively. bbs= gives the board and
						// key= gives the key.
						m = System.Text.RegularExpressions.Regex.Match(
						url, @"tp://([^/]+?)/(test/read\.cgi|test/r\.i|bbs/read\.cgi|bbs/read\.pl|read\.cgi)\?bbs=(.+)&key=([^&]+)(&st=.+)?",
						System.Text.RegularExpressions.RegexOptions.IgnoreCase);
						if(m.Success) {
							openBBS(m.Groups[1].Value, m.Groups[3].Value, m.Groups[4].Value);
							return;
						}
						// Archive form host/board/kako/.../KEY.html, so the key comes from group
						// 6.
						m = System.Text.RegularExpressions.Regex.Match(
						url, @"tp://([^/]+?)/([^/]+)/kako/([^/]+)/(\d+)(/\d+)?/(\d+)\.html");
						if(m.Success) {
							openBBS(m.Groups[1].Value, m.Groups[2].Value, m.Groups[6].Value);
							return;
						}
						MessageBox.Show("未対応のurlです");
					} else {
						MessageBox.Show("urlエラー");
					}
				}
			}
			// ひどいバグ(MONO)
			Activate();
			f2.Dispose();
		}

		public enum IMEMODE : int
		{
			IMEMODE_ALPHA_NONE		= 0,
			IMEMODE_ALPHA_JAPANESE	= 1,
			IMEMODE_KANA_NONE		= 2,
			IMEMODE_KANA_JAPANESE	= 3
		}

		private delegate void MIclearDG(System.Windows.Forms.MenuItem ct);
		private delegate void MIaddDG(System.Windows.Forms.MenuItem ct,System.Windows.Forms.MenuItem mi);
		private delegate void formInitDG();

		/// <summary>
		/// Each item must be an object[] whose first element is a boxed int, and the sort is
		/// descending. Comparing 3 with 7 gives 7 - 3 = 4, so 3 sorts after 7.
		/// </summary>
		public class ICrelativeTopi : IComparer {
			public int Compare(object x, object y){
				return (int)((object[])y)[0] - (int)((object[])x)[0];
			}
		}

		public  enum KeyStatePanelStyle : int
		{
			/// <summary>
			/// Each member's value is the matching Win32 virtual-key constant.
			/// </summary>
			CapsLock = Win32.VK_CAPITAL,
			KanaLock = Win32.VK_KANA,
			Insert	 = Win32.VK_INSERT,
			NumLock	 = Win32.VK_NUMLOCK,
			ScrollLock = Win32.VK_SCROLL,
		}

		public enum WSIMState : int
		{
			Normal = 0,
			NoSim = -2,
			Com = -3,
			Off = -7,
		}

		/// <summary>
		/// Only codes 5 to 16 do anything. For 8 and 9 the second argument to selectTab is false,
		/// then focus goes to a list view. Code 11 only acts on tab index 3.
		/// </summary>
		public void resEnterCrsCmd(int cmd) { //設定のスレキー対応コマンドを実行する
			switch(cmd) {
			case 5:
				NextOkini();
				break;
			case 6: //FL 開くパネルに移動する
				selectTab(2); //スレボードパネルへ
				break;
			case 7: //前スレ(外側） FL 前のパネルに移動保する
				selectTab(1); //スレツリーへ
				break;
			case 8: //次スレ（内側）
				selectTab(1,false); //スレツリーへ
				wmListViewX5.Focus();
				break;
			case 9: //前スレ（内側）
				selectTab(1,false); //スレツリーへ
				wmListViewX2.Focus();
				break;
			case 10:
				write2chTab();
				break;
			case 11:
				if(tabSelectIndex == 3) w2chQRes();
				break;
			case 12: //アゲ
				moveCursorT();
				break;
			case 13: //サゲ
				moveCursorB();
				break;
			case 14: //スレ閉じる
				resViewClose();
				break;
			case 15: //ビューモードを切り替える
				chgViewMode();
				break;
			case 16: //ビューモードを切り替える２
				chgResViewMode();
				break;
			default:
				break;
			}
		}


	}
}
