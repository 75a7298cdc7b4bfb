/*
 * Builds shortcut labels for menu entries and does the start-up setup of the main form, as part of
 * Form1. getShortcutKey reads a per-function object array from AppStatus.keyFuncTblH and turns
 * chosen entries into parenthesised text. formIni fills fixed slots of PictogramTbl. programIni
 * records the assembly version, hands Form1 methods to the text and list views as delegates,
 * applies defaults for settings older than version 2 before calling prmSet, and rebuilds the main
 * menu from tab1mentR and tab1mentL.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace nya
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Menu n reads the pair fc[3+2n] and fc[4+2n] and appends each non-null one as "(value)".
		/// For example, menuNo 2 with fc[7]="A" and fc[8]=null gives "(A)". If both are null and
		/// menuNo is below 6, the pair fc[1] and fc[2] is used instead. An unknown funcCode, or a
		/// menuNo above 6, gives "".
		/// </summary>
		private string getShortcutKey(int funcCode,  int menuNo) {   // ショートカット取得処理

			// A negative menu number yields no shortcut text.
			if (menuNo < 0){
				return "";
			}

			string nul  = "";

			if (AppStatus.keyFuncTblH.ContainsKey(funcCode)){
				// The array must hold at least 17 elements for menuNo 6, since that case reads up
				// to fc[16].
				object[] fc = (object[])AppStatus.keyFuncTblH[funcCode];
				switch(menuNo){
					case 0:
						if (fc[3]!=null) nul = nul + "(" + fc[3].ToString() + ")";
						if (fc[4]!=null) nul = nul + "(" + fc[4].ToString() + ")";
						break;
					case 1:
						if (fc[5]!=null) nul = nul + "(" + fc[5].ToString() + ")";
						if (fc[6]!=null) nul = nul + "(" + fc[6].ToString() + ")";
						break;
					case 2:
						if (fc[7]!=null) nul = nul + "(" + fc[7].ToString() + ")";
						if (fc[8]!=null) nul = nul + "(" + fc[8].ToString() + ")";
						break;
					case 3:
						if (fc[9]!=null) nul = nul + "(" + fc[9].ToString() + ")";
						if (fc[10]!=null) nul = nul + "(" + fc[10].ToString() + ")";
						break;
					case 4:
						if (fc[11]!=null) nul = nul + "(" + fc[11].ToString() + ")";
						if (fc[12]!=null) nul = nul + "(" + fc[12].ToString() + ")";
						break;
					case 5:
						if (fc[13]!=null) nul = nul + "(" + fc[13].ToString() + ")";
						if (fc[14]!=null) nul = nul + "(" + fc[14].ToString() + ")";
						break;
					case 6:
						if (fc[15]!=null) nul = nul + "(" + fc[15].ToString() + ")";
						if (fc[16]!=null) nul = nul + "(" + fc[16].ToString() + ")";
						break;
				}

				// Menu 6 gets no fallback, so it shows only its own pair.
				if ((nul=="") && (menuNo<6)) {
					if (fc[1]!=null) nul = nul + "(" + fc[1].ToString() + ")";
					if (fc[2]!=null) nul = nul + "(" + fc[2].ToString() + ")";
				}
			}
			return nul;
		}

		/// <summary>
		/// Sets nine fixed indices of PictogramTbl. Indices not listed keep whatever value they
		/// already held.
		/// </summary>
		private void formIni() {
			PictogramTbl[2] = 9;
			PictogramTbl[3] = 4;
			PictogramTbl[4] = 7;
			PictogramTbl[5] = 5;
			PictogramTbl[6] = 10;
			PictogramTbl[9] = 8;
			PictogramTbl[36] = 13;
			PictogramTbl[40] = 11;
			PictogramTbl[41] = 15;
		}

		private void programIni() {
			F1RSFlg = true;
			Assembly myself     = Assembly.GetExecutingAssembly();
			Version  ver        = myself.GetName().Version;
			AppStatus.verinfo            = "v." + ver.ToString();
			AppStatus.appLog.Append("ﾆｬｰ " + AppStatus.verinfo + "\r\n");
			http.userAgent = "Monazilla/1.00 (nya / " + ver.ToString() + ")";

			try {
			// Each assignment gives wmTextViewX1 a Form1 method as a delegate, so the control
			// calls back into the form. An exception in any assignment in this block is caught and
			// ignored, and the assignments after it are not made.
			wmTextViewX1.tapValid    = true;
			wmTextViewX1.BtmLeft     = new WMTextView.WMTextViewX.btmLeft(v5left);
			wmTextViewX1.BtmRight    = new WMTextView.WMTextViewX.btmRight(v5right);
			wmTextViewX1.TextView    = new WMTextView.WMTextViewX.textview(textViewer);
			wmTextViewX1.PictView    = new WMTextView.WMTextViewX.pictview(pictViewer);
			wmTextViewX1.TextString  = new WMTextView.WMTextViewX.textString(textStringViewer);
			wmTextViewX1.IdView      = new WMTextView.WMTextViewX.idview(ldView);
			wmTextViewX1.ResancView  = new WMTextView.WMTextViewX.resancview(blnumView);
			wmTextViewX1.ResResView  = new WMTextView.WMTextViewX.resancview(blnumRes);
			wmTextViewX1.ScrollMode  = new WMTextView.WMTextViewX.textString(resViewSM);
			wmTextViewX1.TextStringV = new WMTextView.WMTextViewX.textStringV(textStringVViewer);
			wmTextViewX1.resizeV     = new WMTextView.WMTextViewX.resizeDG(resVresize);
			wmTextViewX1.printSelLinkInfo  = new WMTextView.WMTextViewX.printSelLinkInfoDG(viewUrlInfo);
			wmTextViewX1.nextOkini   = new WMTextView.WMTextViewX.nextOkiniDG(NextOkini);
			wmTextViewX1.HistoryTabSelMode  = new WMTextView.WMTextViewX.nextOkiniDG(sureTabSelModeOn);
			wmTextViewX1.enterCrsCmd = new WMTextView.WMTextViewX.textString(resEnterCrsCmd);
			wmTextViewX1.getText     = new WMTextView.WMTextViewX.getTextDG(distallText);
			wmTextViewX1.KoreResView = new WMTextView.WMTextViewX.resresDG(koreniResu);
			wmTextViewX1.aaMarkerOnOff = new WMTextView.WMTextViewX.aaMarkerOnOffGM(aaMarkerOnOff);
			wmTextViewX1.downloadPictures = new WMTextView.WMTextViewX.downloadPicturesDG(downloadPictures);
			wmTextViewX1.centerKeyMenu = new WMTextView.WMTextViewX.centerKeyMenuDG(centerKeyMenu);
			// Downloaded images go in a temp folder under the log directory, and thumbnails go in
			// its Thumbnail subfolder.
			wmTextViewX1.imgFileDir      = FileLib.logdir(AppStatus.logDir) + "\\temp\\";
			wmTextViewX1.imgThmFileDir   = FileLib.logdir(AppStatus.logDir) + "\\temp\\Thumbnail\\";

			// All five list views share centerKeyMenu. Views X1 and X2 share selItemMessage, X3
			// uses cateSelectedIndexChanged instead, and X4 and X5 get no SelItemMessage.
			wmListViewX1.BtmLeft     = new WMListView.WMListViewX.btmLeft(topiKeyDowmLeft);
			wmListViewX1.BtmRight    = new WMListView.WMListViewX.btmRight(topiKeyDowmRight);
			wmListViewX1.SelItemMessage = new WMListView.WMListViewX.selItemMessage(selItemMessage);
			wmListViewX1.SelItem     = new WMListView.WMListViewX.selItem(topiKeyDowmItemSel);
			wmListViewX1.centerKeyMenu = new WMListView.WMListViewX.centerKeyMenuDG(centerKeyMenu);
			wmListViewX1.listMode = 0; // Topic type

			wmListViewX2.BtmLeft     = new WMListView.WMListViewX.btmLeft(okiKeyDowmLeft);
			wmListViewX2.BtmRight    = new WMListView.WMListViewX.btmRight(okiKeyDowmRight);
			wmListViewX2.SelItemMessage = new WMListView.WMListViewX.selItemMessage(selItemMessage);
			wmListViewX2.SelItem     = new WMListView.WMListViewX.selItem(okiKeyDowmItemSel);
			wmListViewX2.centerKeyMenu = new WMListView.WMListViewX.centerKeyMenuDG(centerKeyMenu);
			wmListViewX2.listMode = 0; // Topic type

			wmListViewX3.BtmLeft     = new WMListView.WMListViewX.btmLeft(cateKeyDowmLeft);
			wmListViewX3.BtmRight    = new WMListView.WMListViewX.btmRight(cateKeyDowmRight);
			wmListViewX3.SelItemMessage = new WMListView.WMListViewX.selItemMessage(cateSelectedIndexChanged);
			wmListViewX3.SelItem     = new WMListView.WMListViewX.selItem(cateKeyDowmItemSel);
			wmListViewX3.centerKeyMenu = new WMListView.WMListViewX.centerKeyMenuDG(centerKeyMenu);
			wmListViewX3.setTitleHeaderStr("カテゴリ");
			wmListViewX3.listMode = 1; // Bod type

			wmListViewX4.BtmLeft     = new WMListView.WMListViewX.btmLeft(bodKeyDowmLeft);
			wmListViewX4.BtmRight    = new WMListView.WMListViewX.btmRight(bodKeyDowmRight);
			wmListViewX4.SelItem     = new WMListView.WMListViewX.selItem(bodKeyDowmItemSel);
			wmListViewX4.centerKeyMenu = new WMListView.WMListViewX.centerKeyMenuDG(centerKeyMenu);
			wmListViewX4.setTitleHeaderStr("板");
			wmListViewX4.listMode = 1; // Bod type

			wmListViewX5.BtmLeft     = new WMListView.WMListViewX.btmLeft(okiBDKeyDowmLeft);
			wmListViewX5.BtmRight    = new WMListView.WMListViewX.btmRight(okiBDKeyDowmRight);
			wmListViewX5.SelItem     = new WMListView.WMListViewX.selItem(okiBDKeyDowmItemSel);
			wmListViewX5.centerKeyMenu = new WMListView.WMListViewX.centerKeyMenuDG(centerKeyMenu);
			wmListViewX5.setTitleHeaderStr("板");
			wmListViewX5.listMode = 1; // Bod type

			downloadImage.httpDLProcEnd = new downloadImage.httpProcEndDG(downloadPicturesE);
			downloadImage.httpDLProcFin = new downloadImage.httpProcEndDG(downloadPicturesF);

			} catch {
			}

			// Initialize v2 Parameter
			if (AppStatus.iniVersion < 2){
				// These list scroll timings are applied only when the loaded settings are older
				// than version 2. The step comes before prmSet() is called.
				AppStatus.listScrollWait = 150;
				AppStatus.listScrollWaitFst = 200;
				AppStatus.listScrollWaitAccel = 50;
				AppStatus.listScrollWaitMin = 10;
				AppStatus.iniVersion = 2;
			}
			// From here on the version is 2, whichever branch ran.
			AppStatus.iniVersion = 2;
			prmSet();

			// menuItem4 and menuItem5 now refer to the tab1mentR and tab1mentL objects, so the
			// changes below apply to those same menu items.
			menuItem4 = tab1mentR;
			menuItem5 = tab1mentL;
			softMenuW02 = menuItem5; // the rebuild that formInit's selectTab(0) left pending installs this one, not the tab1mentL that setMenuItem has replaced
			
			// The right-hand item loses its sub-items and becomes a plain "更新" entry.
			menuItem4.MenuItems.Clear();
			menuItem4.Text = "更新";
			
			menuItem5.Text = "メニュー";
			
			// メインメニュー
			mainMenu1.MenuItems.Clear();
			// Because mainMenu1 was just cleared, it now holds exactly these two entries,
			// menuItem4 first and menuItem5 second.
			mainMenu1.MenuItems.Add(menuItem4);
			mainMenu1.MenuItems.Add(menuItem5);
		}
	}
}
