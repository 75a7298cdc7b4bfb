/*
 * Applies the settings held in the static AppStatus store to the main form: the five list views,
 * the response text view, the typesetters, HTTP user agents and proxies, the connection limit, and
 * the key-to-function tables. prmSet runs the sections in order, and most sit in their own try
 * block, so a failure in one section does not stop the later ones. Some AppStatus values are
 * clamped and written back, so later readers see the corrected values. The font for tab labels is
 * created before the measuring step, and the layout calls run last, after every size they depend
 * on has been set. setMenuItemChecked mirrors the resulting switches into menu check marks, and
 * setFont is the shared helper that builds every font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using WMListView;
using WMTextView;

namespace nya
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// The steps before the first try block have no handler, so an exception there reaches the
		/// caller and the rest of the method is skipped.
		/// </summary>
		private void prmSet() {
			//板一覧取得先ＵＲＬ
			BBS.bbsDb.url = AppStatus.boardListURL;
			//Webサーバ廻り
			checkBox2.Checked = AppStatus.useW2ChDolib;
			BBS.historyDb.HistorySize = AppStatus.HistorySize;
			//JyunkaiVibration
			if(AppStatus.local == 0) {
				if(AppStatus.JyunkaiVibration) {
					pictureBox3.Image = imageList3.Images[6];
				}
				else {
					pictureBox3.Image = imageList3.Images[1];
				}
			}
			else {
				if(AppStatus.JyunkaiVibration) {
					pictureBox3.Image = imageList3.Images[5];
				}
				else {
					pictureBox3.Image = imageList3.Images[0];
				}
			}
			//オプションを設定
			try {
				//板カテゴリテーブルの外観
				wmListViewX3.LVbackcolor1 = Color.FromArgb(AppStatus.BoardCategoryColorB);
				wmListViewX3.LVbackcolor2 = Color.FromArgb(AppStatus.BoardCategoryColorB2);
				wmListViewX3.LVtextcolor1 = Color.FromArgb(AppStatus.BoardCategoryColorF);
				// setFont makes sizes at or below AppStatus.fontBoldLim bold, so the same
				// configured name can come back bold or regular depending on size.
				wmListViewX3.TextFont1 = this.setFont(AppStatus.BoardCategoryFontName, AppStatus.BoardCategoryFontSize);
				wmListViewX3.TextFont2 = this.setFont(AppStatus.BoardCategoryFontName, AppStatus.BoardCategoryFontSize);
				wmListViewX3.recordLine = 1;
				// Each list view block assigns all its colors, fonts and recordLine first and
				// calls setBrush last.
				wmListViewX3.setBrush();
				//板テーブルの外観
				wmListViewX4.LVbackcolor1 = Color.FromArgb(AppStatus.BoardNameColorB);
				wmListViewX4.LVbackcolor2 = Color.FromArgb(AppStatus.BoardNameColorB2);
				wmListViewX4.LVtextcolor1 = Color.FromArgb(AppStatus.BoardNameColorF);
				wmListViewX4.TextFont1 = this.setFont(AppStatus.BoardNameFontName, AppStatus.BoardNameFontSize);
				wmListViewX4.TextFont2 = this.setFont(AppStatus.BoardNameFontName, AppStatus.BoardNameFontSize);
				wmListViewX4.recordLine = 1;
				wmListViewX4.setBrush();
				//おきにいり板テーブルの外観
				wmListViewX5.LVbackcolor1 = Color.FromArgb(AppStatus.OkiniColorB);
				wmListViewX5.LVbackcolor2 = Color.FromArgb(AppStatus.OkiniColorB2);
				wmListViewX5.LVtextcolor1 = Color.FromArgb(AppStatus.OkiniColorF);
				wmListViewX5.TextFont1 = this.setFont(AppStatus.OkiniFontName, AppStatus.OkiniFontSize);
				wmListViewX5.TextFont2 = this.setFont(AppStatus.OkiniFontName, AppStatus.OkiniFontSize);
				wmListViewX5.recordLine = 1;
				wmListViewX5.setBrush();

				//おきにいりリストテーブルの外観
				wmListViewX2.LVbackcolor1 = Color.FromArgb(AppStatus.OkiniColorB);
				wmListViewX2.LVbackcolor2 = Color.FromArgb(AppStatus.OkiniColorB2);
				wmListViewX2.LVtextcolor1 = Color.FromArgb(AppStatus.OkiniColorF);
				// This view takes its first font from the separate OkiniNum settings, its second
				// size from OkiniSFontSize, and its line count from OkiniLine instead of the fixed
				// 1 used by the three views above.
				wmListViewX2.TextFont1 = this.setFont(AppStatus.OkiniNumFontName, AppStatus.OkiniNumFontSize);
				wmListViewX2.TextFont2 = this.setFont(AppStatus.OkiniFontName, AppStatus.OkiniSFontSize);
				wmListViewX2.recordLine = AppStatus.OkiniLine;
				wmListViewX2.setBrush();
				// setStatusMark is applied only to wmListViewX2 and wmListViewX1, the two views
				// whose recordLine comes from settings.
				this.setStatusMark(this.wmListViewX2);

				//スレッド一覧テーブルの外観
				wmListViewX1.LVbackcolor1 = Color.FromArgb(AppStatus.TopicColorB);
				wmListViewX1.LVbackcolor2 = Color.FromArgb(AppStatus.TopicColorB2);
				wmListViewX1.LVtextcolor1 = Color.FromArgb(AppStatus.TopicColorF);
				wmListViewX1.TextFont1 = this.setFont(AppStatus.TopicNumFontName, AppStatus.TopicNumFontSize);
				wmListViewX1.TextFont2 = this.setFont(AppStatus.TopicFontName, AppStatus.TopicFontSize);
				wmListViewX1.recordLine = AppStatus.TopicLine;
				wmListViewX1.setBrush();
				this.setStatusMark(this.wmListViewX1);
				//レスビューテーブルの外観
				wmTextViewX1.empColor[0] = Color.FromArgb(AppStatus.TopicResColorB);
				// Slots 0 to 7 of empColor are filled here and slot 18 further down; setBrush is
				// called only after all of them are assigned.
				wmTextViewX1.empColor[1] = Color.FromArgb(AppStatus.TopicResColorF);
				wmTextViewX1.empColor[2] = Color.FromArgb(AppStatus.TopicResColor2);
				wmTextViewX1.empColor[3] = Color.FromArgb(AppStatus.TopicResColor3);
				wmTextViewX1.empColor[4] = Color.FromArgb(AppStatus.TopicResColor4);
				wmTextViewX1.empColor[5] = Color.FromArgb(AppStatus.TopicResColor5);
				wmTextViewX1.empColor[6] = Color.FromArgb(AppStatus.TopicResColor6);
				wmTextViewX1.empColor[7] = Color.FromArgb(AppStatus.TopicResColor7);
				wmTextViewX1.textFont = this.setFont(AppStatus.TopicResFontName, AppStatus.TopicResFontSize);
				wmTextViewX1.textFont = this.setFont(AppStatus.TopicResFontName, AppStatus.TopicResFontSize);
				// typesetTT gets the same font name and size as the response view.
				typesetTT.TextFont = this.setFont(AppStatus.TopicResFontName, AppStatus.TopicResFontSize);
				wmTextViewX1.keyModeLR = AppStatus.TopicResLRScrollMode;
				wmTextViewX1.LRScrollLF = AppStatus.TopicResLRScrollLF;
				wmTextViewX1.grabAndDragScroll = AppStatus.grabAndDragScroll;
				wmTextViewX1.resViewScrollLoop = AppStatus.resViewScrollLoop;
				textBox4.Font = this.setFont(AppStatus.QResFontName, AppStatus.QResFontSize);
				wmTextViewX1.priintReadMarker = AppStatus.priintReadMarker;
				wmTextViewX1.empColor[18] = Color.FromArgb(AppStatus.readMarkerColor);
				wmTextViewX1.printReadMarkerFF = AppStatus.printReadMarkerFF;
				wmTextViewX1.setBrush();

			} catch(Exception) {
				//NullPointExceptionの時は何もしない
			}
			// Kept apart from the block above, so a failing color or font there does not skip
			// these wait and small-font settings.
			try {
				wmTextViewX1.TextAki = AppStatus.TopicResLineSkip;
				wmTextViewX1.useResViewEntCrsCmd = AppStatus.useResViewEntCrsCmd;
				// The center-key wait comes from useCenterKeyCommandWaitCom when the command mode
				// is on, and from useCenterKeyCommandWaitBas otherwise.
				if(AppStatus.useResViewEntCrsCmd) {
					wmTextViewX1.entCmdInpWait = AppStatus.useCenterKeyCommandWaitCom;
				}
				else {
					wmTextViewX1.entCmdInpWait = AppStatus.useCenterKeyCommandWaitBas;
				}
				wmTextViewX1.entCmdInpWaitCnt = AppStatus.useCenterKeyCommandWaitCnt;
				wmTextViewX1.textFontS = this.setFont(AppStatus.smallViewFontName, AppStatus.smallViewFontSize);
				wmTextViewX1.smallViewFontSize = AppStatus.smallViewFontSize;
				typesetTT.textFontS = this.setFont(AppStatus.smallViewFontName, AppStatus.smallViewFontSize);
				label3.Font = new Font(label3.Font.Name, AppStatus.infoFontSize, label3.Font.Style);
				// label3 was given its new size just above, so textBox8 copies label3's face and
				// style at the new size.
				textBox8.Font = new Font(label3.Font.Name, AppStatus.infoFontSize, label3.Font.Style);
			} catch {
			}
			try {
				// The previous tab font is not disposed: the history tabs still paint with it until
				// the next layout. The layout block below measures the new font, so this has to run first.
				AppStatus.tabFont = new Font(AppStatus.tabFontName, AppStatus.tabFontSize, FontStyle.Bold);
			} catch {
			}
			try {
				// A stored width of 13 or less changes nothing, and each view keeps the scroll bar
				// width it already has.
				if(AppStatus.wmvScrollBarWidth > 13) {
					wmTextViewX1.vScrollBar1.Width = AppStatus.wmvScrollBarWidth;
					wmListViewX1.vScrollBar1.Width = AppStatus.wmvScrollBarWidth;
					wmListViewX2.vScrollBar1.Width = AppStatus.wmvScrollBarWidth;
					wmListViewX3.vScrollBar1.Width = AppStatus.wmvScrollBarWidth;
					wmListViewX4.vScrollBar1.Width = AppStatus.wmvScrollBarWidth;
					wmListViewX5.vScrollBar1.Width = AppStatus.wmvScrollBarWidth;
				}
				// The bitmap exists only to supply a Graphics object for MeasureString.
				Bitmap bmp = new Bitmap(IMECMODE_CHARCODE,IMECMODE_CHARCODE);
				Graphics gr = Graphics.FromImage(bmp);
				//テキストを描画するのに必要なサイズを取得する
				SizeF fsize1 = gr.MeasureString("漢",AppStatus.tabFont);
				// Truncating cast, for example 15.6 becomes 15.
				AppStatus.tabBtnH = (int)fsize1.Height;
				SizeF fsize2 = gr.MeasureString("漢",this.label3.Font);
				// The cast binds before the multiplication, so a height of 15.6 becomes 15 and
				// then 30.
				AppStatus.infoFontH = (int)fsize2.Height*2;
				Font TabFont = new Font(this.tabBtn1.Font.Name, AppStatus.wmVTabLblSize, this.tabBtn1.Font.Style);
				SizeF fsizeb = gr.MeasureString("漢",TabFont);
				int TabBtnH = (int)fsizeb.Height + 4;	//上下に2ドットマージン
				SizeF fsize3 = gr.MeasureString("漢",TabFont);
				int TabBtnM = (int)fsize3.Width;
				// Larger labels get extra height by integer division: size 24 adds 2 and size 20
				// adds 1, while 12 or less adds nothing.
				if(AppStatus.wmVTabLblSize > 12) {
					TabBtnH += AppStatus.wmVTabLblSize / 12;
				}
				//mainTabsのbounds
				panel9.Height = TabBtnH;
				// Saved so other code can read the tab strip height that was just measured.
				AppStatus.mainTabHeight = TabBtnH;
				foreach(Button tB in this.tabButtons) {
					// Each button is as wide as its own text plus the width of one measured kanji,
					// for example 40.7 becomes 40 plus TabBtnM.
					tB.Width = (int)gr.MeasureString(tB.Text, TabFont).Width + TabBtnM;
					tB.Font = TabFont;
				}
				gr.Dispose();
				bmp.Dispose();
			} catch(Exception) {
			}
			try {
				wmTextViewX1.inlinePicture = AppStatus.inlinePicture;
				wmTextViewX1.reduceAA = AppStatus.reduceAA;
				wmTextViewX1.reverseAA = AppStatus.reverseAA;
				// One font object is passed to the text view and to both popup-capable list views.
				Font popupFont = this.setFont(AppStatus.popupFontName, AppStatus.popupFontSize);
				wmTextViewX1.popupMode = AppStatus.usePopupView;
				wmTextViewX1.setPopupFontSize(popupFont);
				wmTextViewX1.resViewNumSelMode = AppStatus.resViewNumSelMode;

				//ポップアップ使用の可否は各リストビューに同時に反映させる
				if(AppStatus.usePopupList == 0) {
					//０なら使用不可能
					wmListViewX1.usePopup = false;
					// Only wmListViewX1 and wmListViewX2 take popup settings, and any nonzero
					// usePopupList enables them.
					wmListViewX2.usePopup = false;
				}
				else {
					//非０なら使用可能
					wmListViewX1.usePopup = true;
					wmListViewX2.usePopup = true;
				}
				wmListViewX1.usePopupCloseKey = AppStatus.usePopupListCloseKey;
				wmListViewX1.setPopupFontSize(popupFont);
				wmListViewX2.usePopupCloseKey = AppStatus.usePopupListCloseKey;
				wmListViewX2.setPopupFontSize(popupFont);
				//慣性スクロールを使用する場合
				if(AppStatus.inertialScrollAC < 5) {
					// The value is clamped into 5..200 and written back to AppStatus before it is
					// copied to all six views, for example 3 becomes 5 and 250 becomes 200.
					AppStatus.inertialScrollAC = 5;
				}
				if(AppStatus.inertialScrollAC > 200) {
					AppStatus.inertialScrollAC = 200;
				}
				wmListViewX1.scrollEV = AppStatus.scrollEventOK;
				wmListViewX1.scrollWait = AppStatus.listScrollWait;
				wmListViewX1.scrollWaitFst = AppStatus.listScrollWaitFst;
				wmListViewX1.scrollWaitAcc = AppStatus.listScrollWaitAccel;
				wmListViewX2.scrollEV = AppStatus.scrollEventOK;
				wmListViewX2.scrollWait = AppStatus.listScrollWait;
				wmListViewX2.scrollWaitFst = AppStatus.listScrollWaitFst;
				wmListViewX2.scrollWaitAcc = AppStatus.listScrollWaitAccel;
				wmTextViewX1.scrollEV = AppStatus.scrollEventOK;
				//drag速度、サイドボタン長押し速度、ホイール速度は共用
				wmTextViewX1.scrollAcc = AppStatus.viewScrollDrag;
				// The side-button wait limit reuses listScrollWait, the same value the two list
				// views receive above.
				wmTextViewX1.scrollBtWaitMax = AppStatus.listScrollWait;
				wmTextViewX1.scrollBtWaitAcc = AppStatus.viewScrollWaitAccel;
				wmTextViewX1.WheelScrollStep = AppStatus.RVScrollWheelMLen;
				wmTextViewX1.WheelScrollMode = AppStatus.RVScrollWheelTMode;
				wmTextViewX1.WheelScrollATLS = AppStatus.RVScrollWheelATLS;
				wmTextViewX1.ResViewEnt1Click = AppStatus.ResViewEnt1Click;
				wmTextViewX1.ResViewEnt2Click = AppStatus.ResViewEnt2Click;
				wmTextViewX1.ResViewEnt3Click = AppStatus.ResViewEnt3Click;
				wmTextViewX1.ResViewEnt4Click = AppStatus.ResViewEnt4Click;
				wmTextViewX1.inertialScroll = AppStatus.inertialScroll;
				wmTextViewX1.inertialScrollCF = AppStatus.inertialScrollCF;
				wmTextViewX1.inertialScrollAC = AppStatus.inertialScrollAC;
				wmListViewX1.inertialScroll = AppStatus.inertialScroll;
				wmListViewX2.inertialScroll = AppStatus.inertialScroll;
				wmListViewX3.inertialScroll = AppStatus.inertialScroll;
				wmListViewX4.inertialScroll = AppStatus.inertialScroll;
				wmListViewX5.inertialScroll = AppStatus.inertialScroll;
				wmListViewX1.inertialScrollAC = AppStatus.inertialScrollAC;
				wmListViewX2.inertialScrollAC = AppStatus.inertialScrollAC;
				wmListViewX3.inertialScrollAC = AppStatus.inertialScrollAC;
				wmListViewX4.inertialScrollAC = AppStatus.inertialScrollAC;
				wmListViewX5.inertialScrollAC = AppStatus.inertialScrollAC;

				//Ｆ１廻り
				wmTextViewX1.useCenterKeyMenu = AppStatus.useCenterKeyMenu;
				wmListViewX1.useCenterKeyMenu = AppStatus.useCenterKeyMenu;
				wmListViewX2.useCenterKeyMenu = AppStatus.useCenterKeyMenu;
				wmListViewX3.useCenterKeyMenu = AppStatus.useCenterKeyMenu;
				wmListViewX4.useCenterKeyMenu = AppStatus.useCenterKeyMenu;
				wmListViewX5.useCenterKeyMenu = AppStatus.useCenterKeyMenu;

				//キー・ボタン廻り
				wmTextViewX1.viewPopupTime = AppStatus.viewPopupTime;
				wmListViewX1.listPopupTime = AppStatus.listPopupTime;
				wmListViewX2.listPopupTime = AppStatus.listPopupTime;
				wmListViewX3.listPopupTime = AppStatus.listPopupTime;
				wmListViewX4.listPopupTime = AppStatus.listPopupTime;
				wmListViewX5.listPopupTime = AppStatus.listPopupTime;
			} catch {
				//NullPointExceptionの時は何もしない
			}
			try {
				int cmdN = 0;
				// Copies by position. An exception from the indexer ends the copy, and the entries
				// already copied remain.
				foreach(int cmdV in AppStatus.ResViewEntCrsClick) {
					wmTextViewX1.ResViewEntCrsClick[cmdN] = cmdV;
					++cmdN;
				}
			} catch {
			}
			try {
				//アイコン
				Size IconSize;
				// Sizes below 12 fall back to IconSizeDef, so 10 gives the default and 16 gives
				// 16x16 for all six icons.
				if(AppStatus.IconSize >= 12) {
					IconSize = new Size(AppStatus.IconSize, AppStatus.IconSize);
				}
				else {
					IconSize = new Size(AppStatus.IconSizeDef, AppStatus.IconSizeDef);
				}
				this.pictureBox1.Size = IconSize;
				this.pictureBox2.Size = IconSize;
				this.pictureBox3.Size = IconSize;
				this.pictureBox4.Size = IconSize;
				this.pictureBox5.Size = IconSize;
				this.pictureBox6.Size = IconSize;
			} catch {
			}
			try {
				// Clamped into 100..300 and stored back, for example 50 becomes 100.
				if(AppStatus.imageViewerZoomMax < 100) {
					AppStatus.imageViewerZoomMax = 100;
				}
				if(AppStatus.imageViewerZoomMax > 300) {
					AppStatus.imageViewerZoomMax = 300;
				}
			} catch {
			}
			//栞の情報を表示
			try {
				this.IconInfoOnOffView(true);
				this.viewBoardList();
				this.viewOkiniList();
				// The history tab is opened only when HistoryPanel is set, before setHistoryList
				// fills it.
				if(AppStatus.HistoryPanel) sureTabOpen();
				this.setHistoryList();
				// Only 0 selects true, and every other value, not just 1, gives false.
				if(AppStatus.abonType == 0) {
					//あぼーん方法：０番は吸い込み
					typesetTG.viewedAbon = true;
				}
				else {
					//あぼーん方法：１番はグレー
					typesetTG.viewedAbon = false;
				}
				// Only 0 selects set 1, and any other value selects set 2; the text view's
				// smallsizeFL is copied from typesetTT so the two always match.
				if(AppStatus.sureViewSet == 0) {
					//表示セットも同じ
					typesetTT.viewInfo = AppStatus.sureViewSet1;
					typesetTT.viewFLsmallFlg = AppStatus.sureViewSet1SmallSizeFL;
					wmTextViewX1.smallsizeFL = typesetTT.viewFLsmallFlg;
				}
				else {
					//表示セットも異なる
					typesetTT.viewInfo = AppStatus.sureViewSet2;
					typesetTT.viewFLsmallFlg = AppStatus.sureViewSet2SmallSizeFL;
					wmTextViewX1.smallsizeFL = typesetTT.viewFLsmallFlg;
				}
				//最終受信日時改行
				typesetTT.rdLinebreak = AppStatus.rdLinebreak;
	 		} catch {
			}
			try {
				//自動スクロール速度を設定する
				autoScrollSpeedWork = AppStatus.autoScrollSpeed;
				// 1000.0 forces floating division before truncation, so speed 20 gives 50 and
				// speed 3 gives 333.
				int scrollSpeed = (int)(1000.0 / AppStatus.autoScrollSpeed);
				wmTextViewX1.setAutoScrollSpeed(scrollSpeed);
			} catch {
			}
			try {
				//listView3にフォーカスを移す
				wmListViewX3.Focus();
				// Three outcomes: HistoryPanel off hides the tab; on, with IconInfoOnOffFlag false
				// and IconInfoOffwithHisTab true, also hides it; every other case calls
				// setHisPanel.
				if(AppStatus.HistoryPanel) {
					//JIKでも履歴蘭を表示する設定の場合
					if(AppStatus.IconInfoOnOffFlag == false && AppStatus.IconInfoOffwithHisTab == true) {
						//定型句の表示を消したい場合は履歴を閉じる
						sureTabHide();
					}
					else {
						setHisPanel();
					}
				}
				else {
					sureTabHide();
				}
				//AAセンサは１行あけを閉じる
				if(AppStatus.AAsensor == true) {
					typesetTT.AAMonoLine = 1;
				}
				else {
					typesetTT.AAMonoLine = 0;
				}
				//Ｗ２ｃｈ名、メール欄
				textBox6.Text = AppStatus.W2CHname;
				textBox3.Text = AppStatus.W2CHemail;
				//sageチェックボックス
				checkBox1.Checked = AppStatus.W2CHsage;
				// The mail box is editable only while the sage box is checked.
				if(checkBox1.Checked){
					textBox3.ReadOnly = false;
				}
				else {
					textBox3.ReadOnly = true;
				}
				//リストからハッシュテーブルを作る
				functionKeyList.Clear();
				functionKeyList0.Clear();
				functionKeyList1.Clear();
				functionKeyList2.Clear();
				functionKeyList3.Clear();
				functionKeyList4.Clear();
				functionKeyList5.Clear();
				functionKeyList6.Clear();
				// Element 0 of each row is the function, and elements 1 to 16 are key pairs, two
				// per table, in the order functionKeyList, then 0 to 6. Null keys are skipped. A
				// key repeated in later rows ends up mapped to the last row. A row shorter than 17
				// elements throws, which ends the loop with earlier rows already loaded.
				foreach(object[] tmpValue in AppStatus.keyFuncTbl) {
					if(tmpValue[ 1] != null) functionKeyList[ tmpValue[ 1]] = tmpValue[ 0];
					if(tmpValue[ 2] != null) functionKeyList[ tmpValue[ 2]] = tmpValue[ 0];
					if(tmpValue[ 3] != null) functionKeyList0[tmpValue[ 3]] = tmpValue[ 0];
					if(tmpValue[ 4] != null) functionKeyList0[tmpValue[ 4]] = tmpValue[ 0];
					if(tmpValue[ 5] != null) functionKeyList1[tmpValue[ 5]] = tmpValue[ 0];
					if(tmpValue[ 6] != null) functionKeyList1[tmpValue[ 6]] = tmpValue[ 0];
					if(tmpValue[ 7] != null) functionKeyList2[tmpValue[ 7]] = tmpValue[ 0];
					if(tmpValue[ 8] != null) functionKeyList2[tmpValue[ 8]] = tmpValue[ 0];
					if(tmpValue[ 9] != null) functionKeyList3[tmpValue[ 9]] = tmpValue[ 0];
					if(tmpValue[10] != null) functionKeyList3[tmpValue[10]] = tmpValue[ 0];
					if(tmpValue[11] != null) functionKeyList4[tmpValue[11]] = tmpValue[ 0];
					if(tmpValue[12] != null) functionKeyList4[tmpValue[12]] = tmpValue[ 0];
					if(tmpValue[13] != null) functionKeyList5[tmpValue[13]] = tmpValue[ 0];
					if(tmpValue[14] != null) functionKeyList5[tmpValue[14]] = tmpValue[ 0];
					if(tmpValue[15] != null) functionKeyList6[tmpValue[15]] = tmpValue[ 0];
					if(tmpValue[16] != null) functionKeyList6[tmpValue[16]] = tmpValue[ 0];
				}
			} catch {
			}
			// tateyokoBak and tateyokoBakW change only when either dimension exceeds VK_CAPITAL;
			// then 2 means wider than tall, and 1 covers tall and square forms, so 480x640 gives
			// 1.
			try {
				//スクリーンサイズになっていない時は
				if(this.Width > VK_CAPITAL || this.Height > VK_CAPITAL) {
					//正常値が代入されている
					if(this.Width > this.Height) {
						tateyokoBak = 2;
					}
					else {
						tateyokoBak = 1;
					}
					tateyokoBakW = tateyokoBak;
				}
			} catch {
			}
			try {
				//レス画面のAA表示を反転させる
				wmTextViewX1.AAOnOff = AppStatus.AAOnOff;
				//掴んでスクロールをするモードの場合
				wmTextViewX1.grabAndDragScrollMode = AppStatus.grabAndDragScrollMode;
				//businessModeの場合は名前欄・メール欄・IDを非表示
				wmTextViewX1.hideName = false;
				wmTextViewX1.hideMail = false;
				wmTextViewX1.hideID = false;
				// The three hide flags were reset to false above, so switching businessMode off
				// clears any earlier hiding.
				if(AppStatus.businessMode) {
					// Bit flags: 1 hides the name, 2 the mail, 4 the ID, and 8 turns AA off; for
					// example 5 hides the name and the ID.
					int _type = AppStatus.businessModeType;
					if((_type & 1) != 0) {
						wmTextViewX1.hideName = true;
					}
					if((_type & 2) != 0){
						wmTextViewX1.hideMail = true;
					}
					if((_type & 4) != 0){
						wmTextViewX1.hideID = true;
					}
					if((_type & 8) != 0){
						// This overrides only the view's flag; AppStatus.AAOnOff is unchanged, so
						// the AA menu check still shows the stored value.
						wmTextViewX1.AAOnOff = false;
					}
				}
			} catch {
			}
			try {
				//UserAgentの設定
				if(AppStatus.useragentR == "") {
					http.userAgentR = http.userAgent;
				}
				else {
					http.userAgentR = AppStatus.useragentR;
				}
				if(AppStatus.useragentW == "") {
					http.userAgentW = http.userAgent;
				}
				else {
					http.userAgentW = AppStatus.useragentW;
				}
			} catch {
			}
			try {
				// connectLTH is clamped to 1..8 and stored, but the framework limit uses 2..4, so
				// 1 gives 2, 3 gives 3, and 7 gives 4 while AppStatus keeps 7.
				if(AppStatus.connectLTH > 8) {
					AppStatus.connectLTH = 8;
				}
				if(AppStatus.connectLTH < 1) {
					AppStatus.connectLTH = 1;
				}
				if(AppStatus.connectLTH < 2) {
					System.Net.ServicePointManager.DefaultConnectionLimit = 2;
				}
				else if(AppStatus.connectLTH > 4) {
					System.Net.ServicePointManager.DefaultConnectionLimit = 4;
				}
				else {
					System.Net.ServicePointManager.DefaultConnectionLimit = AppStatus.connectLTH;
				}
			} catch {
			}
			try {
				//proxyの設定
				if(AppStatus.proxyR != "") {
					setProxyR(AppStatus.proxyR);
				}
				if(AppStatus.proxyW != "") {
					setProxyW(AppStatus.proxyW);
				}
			} catch {
			}
			try {
				// This layout block runs last, so p10Resize and the icon placement see the fonts,
				// tab height and icon sizes set above.
				F1Wak = 0;	//Form1のF1 disable処理を禁止
				//画面を整える
				p10Resize();
				resViewSM(wmTextViewX1.keyMode);
				//アイコンの移動
				this.setIcon();
				//下部アイコンの移動
				this.setIconMD();
				//切り替えメニューのチェック状態
				setMenuItemChecked();
			} catch {
			}
		}

		/// <summary>
		/// Each entry of menuItemSwitchTbl is a group of menu items showing one switch, and every
		/// item in a group gets the same check state.
		/// </summary>
		private void setMenuItemChecked() {
			//ローカル・オンライン
			if(AppStatus.local == 0) {
				//オンライン
				foreach(MenuItem mChecked in menuItemSwitchTbl[0]) {
					// The online group is checked only when local is 0.
					mChecked.Checked = true;
				}
			}
			else {
				foreach(MenuItem mChecked in menuItemSwitchTbl[0]) {
					mChecked.Checked = false;
				}
			}
			//強制IPv6サーバー使用
			foreach(MenuItem mChecked in menuItemSwitchTbl[1]) {
				// Reads checkBox2, which prmSet set from useW2ChDolib, so it must run after that
				// assignment.
				mChecked.Checked = checkBox2.Checked;
			}
			//AA表示モードA
			foreach(MenuItem mChecked in menuItemSwitchTbl[2]) {
				mChecked.Checked = AppStatus.AAOnOff;
			}
			//AA自動リダクション
			foreach(MenuItem mChecked in menuItemSwitchTbl[3]) {
				mChecked.Checked = AppStatus.reduceAA;
			}
			//ビジネスモード
			foreach(MenuItem mChecked in menuItemSwitchTbl[4]) {
				mChecked.Checked = AppStatus.businessMode;
			}
			//ライヴ↓表示(PC)
			foreach(MenuItem mChecked in menuItemSwitchTbl[5]) {
				mChecked.Checked = liveViewFlg;
			}
			//名前欄sage
			foreach(MenuItem mChecked in menuItemSwitchTbl[6]) {
				mChecked.Checked = checkBox1.Checked;
			}
			//レス画面に戻ったら抽出表示をオフ
			foreach(MenuItem mChecked in menuItemSwitchTbl[7]) {
				mChecked.Checked = AppStatus.QResAutoOff;
			}
			//AA表示モードB
			foreach(MenuItem mChecked in menuItemSwitchTbl[8]) {
				mChecked.Checked = AppStatus.reverseAA;
			}
		}

		/// <summary>
		/// For example, with fontBoldLim 8, size 8 is bold and 9 is regular. Any constructor
		/// exception, such as a size of 0, returns a fixed 9-point regular fallback.
		/// </summary>
		private Font setFont(string name, int size) {
			try {
				if(size <= AppStatus.fontBoldLim) {
					return new Font(name, size ,FontStyle.Bold);
				}
				else {
					return new Font(name, size ,FontStyle.Regular);
				}
			} catch {
				return new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
			}
		}

		/// <summary>
		/// Style matters only above fontBoldLim and is compared case-insensitively, with unknown
		/// names giving regular; a null style throws inside the try and yields the fallback font.
		/// </summary>
		private Font setFont(string name, int size, string style) {
			try {
				if(size <= AppStatus.fontBoldLim) {
					return new Font(name, size ,FontStyle.Bold);
				}
				else {
					switch(style.ToLower()) {
					case "regular":
						return new Font(name, size ,FontStyle.Regular);
					case "bold":
						return new Font(name, size ,FontStyle.Bold);
					case "italic":
						return new Font(name, size ,FontStyle.Italic);
					default:
						return new Font(name, size ,FontStyle.Regular);
					}
				}
			} catch {
				return new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
			}
		}

		/// <summary>
		/// Works on mainForm, not this. Each of the four icons first gets its default image,
		/// indices 0 to 3, and then takes the PictogramTbl image when the configured number is a
		/// key. The separate try blocks keep one bad lookup from affecting the others, and the
		/// (int) unboxing requires boxed int values in the table.
		/// </summary>
		private void setIcon() {
			//メイン画面下なので、はじめは解除しておく
			try {
				mainForm.pictureBox2.Image = mainForm.imageList1.Images[0];
				int acTemp = AppStatus.Icon2Proc;
				if(PictogramTbl.ContainsKey(acTemp)) {
					mainForm.pictureBox2.Image = mainForm.imageList1.Images[(int)PictogramTbl[acTemp]];
				}
			} catch { }
			try {
				mainForm.pictureBox4.Image = mainForm.imageList1.Images[1];
				int acTemp = AppStatus.Icon3Proc;
				if(PictogramTbl.ContainsKey(acTemp)) {
					mainForm.pictureBox4.Image = mainForm.imageList1.Images[(int)PictogramTbl[acTemp]];
				}
			} catch { }
			try {
				mainForm.pictureBox5.Image = mainForm.imageList1.Images[2];
				int acTemp = AppStatus.Icon4Proc;
				if(PictogramTbl.ContainsKey(acTemp)) {
					mainForm.pictureBox5.Image = mainForm.imageList1.Images[(int)PictogramTbl[acTemp]];
				}
			} catch { }
			try {
				mainForm.pictureBox1.Image = mainForm.imageList1.Images[3];
				int acTemp = AppStatus.Icon5Proc;
				if(PictogramTbl.ContainsKey(acTemp)) {
					mainForm.pictureBox1.Image = mainForm.imageList1.Images[(int)PictogramTbl[acTemp]];
				}
			} catch { }
		}

		private void saveParameter()
		{
			// Persistence is left wholly to AppStatus.save.
			AppStatus.save();

		}

		/// <summary>
		/// Takes the event handler signature so it can be attached to a control event, and forwards
		/// to the parameterless setting.
		/// </summary>
		private void setting(object sender, System.EventArgs e) {
			setting();
		}
	}
}
