/*
 * Keeps the program's settings and runtime state in public static fields and stores most of them
 * through reflection. The static constructor finds the program directory and calls init, so
 * defaults are in place before load reads nya.ini. load only overwrites fields that the file
 * names, so any field the file leaves out keeps its current value. save and load walk the same
 * public static fields and convert by field type through getValue and setValue. Nested values are
 * written as type-tagged cells inside tab-joined, escaped lists so that each setting fits on one
 * line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace nya
{
	/// <summary>
	/// プログラムの設定と共有状態。init() が既定値を入れ、load()/save() が programDir の
	/// nya.ini（UTF-8、1行目 iniVersion=N、以下 名前=値）との間で公開静的フィールドを読み書きする。
	/// NG 表、定型文、拡張子別アプリ表はそれぞれ別ファイル。
	/// </summary>
	public static class AppStatus
	{
		#region 実行時に決まるもの（保存しない）
		/// <summary>
		/// Folder of the executable. Every settings and table file is resolved against it, and the
		/// default log directory is derived from it.
		/// </summary>
		public static string programDir;
		public static string myName;
		public static string programDirDefLog;
		public static string verinfo;
		/// <summary>
		/// Receives the failure messages from save, saveNGTbl and saveTextPattern. init leaves it
		/// untouched, and save leaves it out because getValue returns null for a StringBuilder.
		/// </summary>
		public static StringBuilder appLog = new StringBuilder();
		public static StringBuilder jyunkaiLog = new StringBuilder();
		/// <summary>
		/// Rebuilt in bold from tabFontName and tabFontSize by init and by load, each of which
		/// disposes the previous font first. getValue cannot encode a Font, so it is never written
		/// to the ini.
		/// </summary>
		public static Font tabFont;
		public static int tabBtnH;
		public static int infoFontH;
		public static int mainTabHeight;
		public static int IconSizeDef;
		/// <summary>
		/// Not read from the file. After reading, load sets it to true when either the read-side or
		/// the write-side HTTP proxy string is non-empty.
		/// </summary>
		public static bool usebProxy;
		/// <summary>
		/// Indexes by function number the same row objects that keyFuncTbl holds, so a change made
		/// to a row through either collection is seen by both. kf and the keyFuncTbl branch of
		/// setValue keep the two collections in step.
		/// </summary>
		public static Dictionary<int, object[]> keyFuncTblH = new Dictionary<int, object[]>();
		/// <summary>
		/// Maps a lowercase extension with its leading dot to an application path. ProcAppTblLoad
		/// fills it from ProcApp.dat, not from the ini.
		/// </summary>
		public static Hashtable ProcAppTbl = new Hashtable();
		#endregion

		#region 設定
		/// <summary>
		/// init sets this to INI_VERSION and load sets it to the file's number. It is listed in
		/// notSaved because save writes it itself as the first line.
		/// </summary>
		public static int iniVersion;
		// 情報取得
		public static string boardListURL, logDir;
		public static bool scrollEventOK, ChangeIMEmode, AdjustDateTime, AAsensor, nextOkiniReload, HistoryReload;
		public static bool ResViewRecovery, grabAndDragScroll, viewVanishTopic, JyunkaiVibration, useTab, useW2ChDolib;
		public static int listScrollWaitFst, listScrollWait, listScrollWaitAccel, listScrollWaitMin, viewScrollWait, viewScrollWaitAccel, viewScrollDrag;
		public static int infoFontSize, JyunkaiVibrationCnt, fontBoldLim, tabFontSize, tabWidth;
		public static string tabFontName;
		// 動作
		public static bool writeTabMove, okiniAddTop, rdLinebreak, cutConnection, cutConnectionLocalModeOnly, nextokiniview;
		public static bool useOkiniCate, QResPosTop, useCenterKeyMenu, inertialScroll, usePopupListCloseKey;
		public static int connectLTH, usePopupList, usePopupView, listPopupTime, viewPopupTime, infoHeight, QRHeight;
		public static int wmvScrollBarWidth, wmVTabLblSize, HistorySize, businessModeType, imgKeepLength, imgThmKeepLength;
		public static int imageViewerDefSize, topicGetRecordLimit, inertialScrollAC, inertialScrollCF, HTTPReadRecLength;
		public static double autoScrollSpeed;
		// 接続（proxyTBL: 名前 → string[]{ 読込UA, 書込UA, プロキシ("IE"=IEの設定, 空=なし), ID, パスワード }）
		public static Hashtable proxyTBL = new Hashtable();
		public static string proxyR, proxyW, useragentR, useragentW, httpProxyR, httpProxyW, proxyIDR, proxyIDW, proxyPassR, proxyPassW;
		public static int autoReloadTime;
		// 外部アプリ
		public static string FProcBbsWrite, FProcBbsWriteOpt, BProcBbsWrite, BProcBbsWriteOpt, FProcLiveMode, FProcLiveModeOpt;
		public static string BProcLiveMode, BProcLiveModeOpt, FProcCutConnexion, FProcCutConnexionOpt, FProcImageViewer, FProcImageViewerOpt;
		public static string BrowserPath, youtubeBrowser, youtubeBrowserOpt, ProcApplication1, ProcApplication2;
		public static bool FProcImageViewerPR;
		// 外観（色は ARGB の int、フォントは名前と pt の組）
		public static string BoardCategoryFontName, BoardNameFontName, OkiniFontName, OkiniNumFontName, TopicFontName, TopicNumFontName;
		public static int BoardCategoryFontSize, BoardNameFontSize, OkiniFontSize, OkiniSFontSize, OkiniNumFontSize, TopicFontSize, TopicNumFontSize;
		public static int BoardCategoryColorB, BoardCategoryColorB2, BoardCategoryColorF, BoardNameColorB, BoardNameColorB2, BoardNameColorF;
		public static int OkiniColorB, OkiniColorB2, OkiniColorF, OkiniLine, TopicColorB, TopicColorB2, TopicColorF, TopicLine;
		public static string popupFontName, TopicResFontName, smallViewFontName, QResFontName;
		public static int popupFontSize, TopicResFontSize, smallViewFontSize, QResFontSize, TopicResLineSkip;
		public static int TopicResColorF, TopicResColorB, TopicResColor2, TopicResColor3, TopicResColor4, TopicResColor5, TopicResColor6, TopicResColor7;
		public static bool priintReadMarker, printReadMarkerFF, inlinePicture, inlinePicHorizontalLine, nondefNameChgFont;
		public static bool sureViewSet1SmallSizeFL, sureViewSet2SmallSizeFL, reduceAA, reverseAA, AAOnOff, businessMode;
		public static int readMarkerColor, ancResNumColoringLim, imageViewerZoomQuality, imageViewerZoomMax, sureViewSet, sureViewSet1, sureViewSet2;
		// レス画面の操作
		public static int TopicResLRScrollMode, useCenterKeyCommandWaitBas, useCenterKeyCommandWaitCom, useCenterKeyCommandWaitCnt;
		public static int RVScrollWheelMLen, RVScrollWheelTMode, ResViewEnt1Click, ResViewEnt2Click, ResViewEnt3Click, ResViewEnt4Click;
		public static int grabAndDragScrollMode, resViewNumSelMode;
		public static bool TopicResLRScrollLF, TopicResLRScrollDef, resViewScrollLoop, refViewCBack, RVScrollWheelATLS, useResViewEntCrsCmd;
		/// <summary>
		/// Has eight entries, each -1 by default. It is listed in fixedArrays, so load copies saved
		/// values into the existing array instead of resizing it.
		/// </summary>
		public static int[] ResViewEntCrsClick;
		// キー・メニュー（keyFuncTbl の各行 object[17]: [0] 機能番号, [1][2] 共通, [3]～[14] タブ0～5, [15][16] 画像表示中）
		public static List<object[]> keyFuncTbl = new List<object[]>();
		/// <summary>
		/// Maps NumPad0 to NumPad9 onto D0 to D9. As a Hashtable it is saved and loaded as tagged
		/// key and value pairs.
		/// </summary>
		public static Hashtable keyCVTbl = new Hashtable();
		public static bool useClrKey;
		public static int clrKeyProc1, clrKeyProc2, clrKeyProc3, clrKeyProc4, clrKeyProc5;
		public static int[] softKeyMenu1, softKeyMenu2, softKeyMenu3, softKeyMenu4, softKeyMenu5, quickResMenu, imageViewMenu;
		public static int[] customKeyMenu1, customKeyMenu2, customKeyMenu3, customKeyMenu4, customKeyMenu5;
		public static int[] customKeyMenu6, customKeyMenu7, customKeyMenu8, customKeyMenu9;
		// アイコン
		public static int IconSize, Icon2Proc, Icon3Proc, Icon4Proc, Icon5Proc;
		public static string Icon01, Icon02, Icon03, Icon04, Icon05, Icon06, Icon07, Icon08;
		public static bool IconInfoOnOffFlag, IconInfoOffwithHisTab, IconInfoOffwithMainTab, HistoryPanel;
		// NG（あぼーん）: 表は NG*.txt
		public static List<string> NGword = new List<string>(), NGname = new List<string>(), NGid = new List<string>(), NGbe = new List<string>();
		public static bool NGChain;
		public static int abonType;
		// 定型文: "カテゴリ,サブカテゴリ,タイトル" → 本文（TextPattern.txt）
		public static Dictionary<string, string> TextPattern = new Dictionary<string, string>();
		// ログイン
		public static string Dolib2chID, Dolib2chPassword, BE2chMail, BE2chCode;
		public static bool Dolib2chAutoLogin;
		// 状態
		public static int local, ResViewRcvVT, landscapeList1, landscapeList2, portraitList1, portraitList2;
		public static int cyotomiLine, liveViewNSSP, jyunkaiInfoBlockSize, jyunkaiInfoFontSize1, jyunkaiInfoFontSize2;
		public static bool QResAutoOff, printJyunkaiStatus, W2CHsage;
		public static string ResViewRcvDT, W2CHname, W2CHemail, IDviewWallPaperL, IDviewWallPaperP, InteriorDesign;
		public static string resSearchWord, topiSearchWord;
		public static List<string> resSearchWords = new List<string>(), topiSearchWords = new List<string>(), handleTBL = new List<string>();
		/// <summary>
		/// After init, leftMenu has 8 entries and listviewPosTbl has 24. Both are in fixedArrays,
		/// so a longer saved list is cut to fit and a shorter one leaves the trailing entries
		/// unchanged.
		/// </summary>
		public static int[] leftMenu, listviewPosTbl;
		#endregion

		/// <summary>
		/// load ignores the whole file when its first setting line gives a smaller iniVersion, or
		/// gives none. save never writes a number below this one.
		/// </summary>
		private const int INI_VERSION = 2;
		private const string INI_FILE = "nya.ini";
		private const string TEXTPATTERN_FILE = "TextPattern.txt";
		private const string PROCAPP_FILE = "ProcApp.dat";
		// 保存しないフィールド（実行時に決まる・別ファイルで持つ）
		private static readonly string[] notSaved = { "programDir", "myName", "programDirDefLog", "verinfo", "tabBtnH", "infoFontH",
			"mainTabHeight", "IconSizeDef", "usebProxy", "keyFuncTblH", "ProcAppTbl", "iniVersion", "NGword", "NGname", "NGid", "NGbe", "TextPattern" };
		// 長さが決まっている表: 読んだ値を今の配列に写す
		private static readonly string[] fixedArrays = { "ResViewEntCrsClick", "leftMenu", "listviewPosTbl" };

		/// <summary>
		/// The assembly path supplies myName and programDir. If reading it throws, the fixed name
		/// and "." are used instead, so paths resolve against the current directory. init runs last
		/// because logDir takes its default from programDirDefLog.
		/// </summary>
		static AppStatus()
		{
			try {
				string asmPath = Assembly.GetExecutingAssembly().Location;
				myName = Path.GetFileName(asmPath);
				programDir = Path.GetDirectoryName(asmPath);
			} catch {
				myName = "nya.exe";
				programDir = ".";
			}
			programDirDefLog = programDir + @"\Log";
			verinfo = "v." + Assembly.GetExecutingAssembly().GetName().Version.ToString();
			init();
		}

		/// <summary>
		/// Colors are stored as signed ARGB ints. For example, Color.White has ARGB 0xFFFFFFFF and
		/// is therefore stored as -1.
		/// </summary>
		private static int rgb(Color c) { return c.ToArgb(); }

		/// <summary>既定値を入れる（programDir などの実行時の値と appLog はそのまま）。</summary>
		public static void init()
		{
			// Puts the settings back to their defaults and leaves programDir, myName, verinfo and
			// appLog as they are. List, table and dictionary fields get new instances, so
			// references taken before this call still point at the old objects.
			iniVersion = INI_VERSION;
			boardListURL = "http://menu.2ch.net/bbsmenu.html";
			logDir = programDirDefLog;
			scrollEventOK = true; ChangeIMEmode = true; AdjustDateTime = false; AAsensor = true; nextOkiniReload = false;
			HistoryReload = false; ResViewRecovery = true; grabAndDragScroll = true; viewVanishTopic = false; JyunkaiVibration = false;
			useTab = true; useW2ChDolib = false;
			listScrollWaitFst = 200; listScrollWait = 150; listScrollWaitAccel = 50; listScrollWaitMin = 10;
			viewScrollWait = 150; viewScrollWaitAccel = 50; viewScrollDrag = 1;
			infoFontSize = 9; JyunkaiVibrationCnt = 1; fontBoldLim = 0; tabFontName = "Tahoma"; tabFontSize = 8; tabWidth = 4;
			// The previous font is disposed before it is replaced. On the first call, from the
			// static constructor, it is still null.
			if (tabFont != null) tabFont.Dispose();
			tabFont = new Font(tabFontName, tabFontSize, FontStyle.Bold);

			writeTabMove = true; okiniAddTop = false; rdLinebreak = false; cutConnection = false; cutConnectionLocalModeOnly = false;
			nextokiniview = true; useOkiniCate = false; QResPosTop = false; useCenterKeyMenu = false; inertialScroll = false;
			usePopupListCloseKey = false;
			connectLTH = 4; usePopupList = 1; usePopupView = 1; listPopupTime = 1000; viewPopupTime = 1000; infoHeight = 0; QRHeight = 0;
			wmvScrollBarWidth = 13; wmVTabLblSize = 9; HistorySize = 10; businessModeType = 7; imgKeepLength = 7; imgThmKeepLength = 30;
			imageViewerDefSize = 0; topicGetRecordLimit = 0; inertialScrollAC = 50; inertialScrollCF = 10; HTTPReadRecLength = 8192;
			autoScrollSpeed = 4.0;

			proxyTBL = new Hashtable();
			proxyR = ""; proxyW = ""; useragentR = ""; useragentW = ""; httpProxyR = ""; httpProxyW = "";
			proxyIDR = ""; proxyIDW = ""; proxyPassR = ""; proxyPassW = "";
			usebProxy = false;
			autoReloadTime = 60;

			FProcBbsWrite = ""; FProcBbsWriteOpt = ""; BProcBbsWrite = ""; BProcBbsWriteOpt = ""; FProcLiveMode = ""; FProcLiveModeOpt = "";
			BProcLiveMode = ""; BProcLiveModeOpt = ""; FProcCutConnexion = ""; FProcCutConnexionOpt = ""; FProcImageViewer = "";
			FProcImageViewerOpt = ""; BrowserPath = ""; youtubeBrowser = ""; youtubeBrowserOpt = ""; ProcApplication1 = ""; ProcApplication2 = "";
			FProcImageViewerPR = false;

			BoardCategoryFontName = "Tahoma"; BoardNameFontName = "Tahoma"; OkiniFontName = "Tahoma"; OkiniNumFontName = "Tahoma";
			TopicFontName = "Tahoma"; TopicNumFontName = "Tahoma";
			BoardCategoryFontSize = 10; BoardNameFontSize = 10; OkiniFontSize = 9; OkiniSFontSize = 8; OkiniNumFontSize = 7;
			TopicFontSize = 9; TopicNumFontSize = 7;
			BoardCategoryColorB = rgb(Color.White); BoardCategoryColorB2 = rgb(Color.FromArgb(235, 240, 255)); BoardCategoryColorF = rgb(Color.Black);
			BoardNameColorB = rgb(Color.White); BoardNameColorB2 = rgb(Color.FromArgb(235, 240, 255)); BoardNameColorF = rgb(Color.Black);
			OkiniColorB = rgb(Color.White); OkiniColorB2 = rgb(Color.FromArgb(255, 250, 230)); OkiniColorF = rgb(Color.Black); OkiniLine = 2;
			TopicColorB = rgb(Color.White); TopicColorB2 = rgb(Color.FromArgb(235, 240, 255)); TopicColorF = rgb(Color.Black); TopicLine = 2;
			popupFontName = "Tahoma"; TopicResFontName = "Tahoma"; smallViewFontName = "Tahoma"; QResFontName = "Tahoma";
			popupFontSize = 8; TopicResFontSize = 9; smallViewFontSize = 7; QResFontSize = 9; TopicResLineSkip = 1;
			TopicResColorB = rgb(Color.White); TopicResColorF = rgb(Color.Black); TopicResColor2 = rgb(Color.Green);
			TopicResColor3 = rgb(Color.Gray); TopicResColor4 = rgb(Color.Blue); TopicResColor5 = rgb(Color.Red);
			TopicResColor6 = rgb(Color.DarkOrange); TopicResColor7 = rgb(Color.Purple);
			priintReadMarker = true; printReadMarkerFF = false; inlinePicture = false; inlinePicHorizontalLine = false; nondefNameChgFont = false;
			sureViewSet1SmallSizeFL = false; sureViewSet2SmallSizeFL = true; reduceAA = false; reverseAA = false; AAOnOff = false; businessMode = false;
			readMarkerColor = rgb(Color.Red); ancResNumColoringLim = 3; imageViewerZoomQuality = 0; imageViewerZoomMax = 200;
			// 表示セット: 192 + 表示する欄のビット（1,2,4,8,16,32）。セット１は全欄（ID の欄は 32）
			sureViewSet = 0; sureViewSet1 = 192 + 63; sureViewSet2 = 192 + 1 + 8;

			TopicResLRScrollMode = 0; useCenterKeyCommandWaitBas = 300; useCenterKeyCommandWaitCom = 500; useCenterKeyCommandWaitCnt = 2;
			RVScrollWheelMLen = 3; RVScrollWheelTMode = 0; ResViewEnt1Click = 0; ResViewEnt2Click = 0; ResViewEnt3Click = 0; ResViewEnt4Click = 0;
			grabAndDragScrollMode = 0; resViewNumSelMode = 0;
			TopicResLRScrollLF = true; TopicResLRScrollDef = false; resViewScrollLoop = false; refViewCBack = false; RVScrollWheelATLS = false;
			useResViewEntCrsCmd = false;
			// The length of eight matters because load copies saved values into this array rather
			// than replacing it.
			ResViewEntCrsClick = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };

			// Rebuilds keyFuncTbl, keyFuncTblH and keyCVTbl from scratch, which discards any key
			// assignments an earlier load made.
			initKeyTbl();
			useClrKey = false;
			clrKeyProc1 = 0; clrKeyProc2 = 0; clrKeyProc3 = 0; clrKeyProc4 = 0; clrKeyProc5 = 0;
			// メニュー番号は Form1.MenuItems.cs setMenuItemM の番号（0,10 などは区切り線）
			softKeyMenu1 = new int[] { 4, 9, 0, 24, 10, 20 };
			softKeyMenu2 = new int[] { 6, 23, 137, 0, 131, 39, 22, 10, 24, 20 };
			softKeyMenu3 = new int[] { 4, 19, 9, 0, 7, 10, 29, 15, 11, 58, 63, 85, 12, 24, 20 };
			softKeyMenu4 = new int[] { 4, 21, 17, 9, 8, 31, 0, 46, 7, 13, 10, 25, 11, 14, 53, 79, 12, 24, 20 };
			softKeyMenu5 = new int[] { 66, 67, 68, 143, 65, 73, 74, 62, 136, 10, 107, 108, 109, 0, 37, 24, 20 };
			quickResMenu = new int[] { 95, 96, 97, 0, 98, 99, 100, 142, 10, 101, 102, 103, 135, 11, 104 };
			imageViewMenu = new int[] { 145, 146, 147, 148, 149, 0, 153, 154, 159, 160, 10, 151, 150 };
			// Empty menus are saved as an empty value, and setValue turns that back into
			// zero-length arrays.
			customKeyMenu1 = new int[0]; customKeyMenu2 = new int[0]; customKeyMenu3 = new int[0];
			customKeyMenu4 = new int[0]; customKeyMenu5 = new int[0]; customKeyMenu6 = new int[0];
			customKeyMenu7 = new int[0]; customKeyMenu8 = new int[0]; customKeyMenu9 = new int[0];

			IconSize = 0; Icon2Proc = 0; Icon3Proc = 0; Icon4Proc = 0; Icon5Proc = 0;
			Icon01 = ""; Icon02 = ""; Icon03 = ""; Icon04 = ""; Icon05 = ""; Icon06 = ""; Icon07 = ""; Icon08 = "";
			IconInfoOnOffFlag = true; IconInfoOffwithHisTab = false; IconInfoOffwithMainTab = false; HistoryPanel = false;

			NGword = new List<string>(); NGname = new List<string>(); NGid = new List<string>(); NGbe = new List<string>();
			NGChain = false; abonType = 0;
			TextPattern = new Dictionary<string, string>();

			Dolib2chID = ""; Dolib2chPassword = ""; BE2chMail = ""; BE2chCode = ""; Dolib2chAutoLogin = false;

			local = 0; ResViewRcvVT = 0; landscapeList1 = 0; landscapeList2 = 0; portraitList1 = 0; portraitList2 = 0;
			cyotomiLine = 5; liveViewNSSP = 1000; jyunkaiInfoBlockSize = 1; jyunkaiInfoFontSize1 = 8; jyunkaiInfoFontSize2 = 7;
			QResAutoOff = false; printJyunkaiStatus = true; W2CHsage = true;
			ResViewRcvDT = ""; W2CHname = ""; W2CHemail = "sage"; IDviewWallPaperL = ""; IDviewWallPaperP = ""; InteriorDesign = "";
			resSearchWord = ""; topiSearchWord = "";
			resSearchWords = new List<string>(); topiSearchWords = new List<string>(); handleTBL = new List<string>();
			leftMenu = new int[8];
			listviewPosTbl = new int[24];
		}

		#region キー表
		// 機能番号 f の行。sk は (スロット番号, キー) の組の並び。
		private static void kf(int f, params object[] sk)
		{
			// Each row has seventeen cells. Cell 0 is the function number and cells 1 to 16 are
			// key slots that stay null unless given. The entries in sk are read in pairs as slot
			// then key. The i + 1 bound ignores a trailing unpaired element, and a slot that is
			// not a boxed int throws on the cast. For example, kf(17, 9, Keys.D9) puts Keys.D9 in
			// slot 9, the first slot of tab 3.
			object[] row = new object[17];
			row[0] = f;
			for (int i = 0; i + 1 < sk.Length; i += 2) row[(int)sk[i]] = sk[i + 1];
			keyFuncTbl.Add(row);
			// If a function number repeated, the list would get a second row while the index
			// pointed only at the newer one.
			keyFuncTblH[f] = row;
		}

		// スロット: 1,2 共通 / 3+2n,4+2n タブn（0 板, 1 スレ一覧, 2 お気に入り, 3 レス, 4 書込, 5 その他）/ 15,16 画像表示中
		private static void initKeyTbl()
		{
			// New instances are created rather than cleared, so code that still holds the old list
			// or dictionary does not see the rebuilt table.
			keyFuncTbl = new List<object[]>();
			keyFuncTblH = new Dictionary<int, object[]>();
			kf(1, 1, Keys.D1); kf(2, 1, Keys.D2); kf(3, 1, Keys.D3); kf(4, 1, Keys.D4); kf(5, 1, Keys.D5);
			// Cells can hold strings such as "D#" and "D*" instead of Keys values. encObj saves
			// these with the s tag and decObj returns them as strings.
			kf(7); kf(8); kf(9); kf(11, 1, Keys.D0); kf(12); kf(13); kf(14, 1, "D#"); kf(17, 9, Keys.D9); kf(18);
			kf(21); kf(22, 1, Keys.D9); kf(26); kf(31, 1, Keys.F10); kf(32); kf(33); kf(35);
			kf(36, 9, Keys.D0); kf(37); kf(38); kf(42, 1, Keys.D7); kf(43); kf(44, 1, Keys.D8); kf(46);
			// レス画面: 1 先頭, 2 ページ上, 3 書込, 5 番号ジャンプ, 7 末尾, 8 ページ下
			kf(50); kf(51, 9, Keys.D8); kf(52, 9, Keys.D2); kf(53); kf(54); kf(55, 9, Keys.D1); kf(56, 9, Keys.D7);
			kf(57, 9, Keys.D5); kf(58); kf(61, 9, Keys.D3); kf(66); kf(73); kf(74); kf(75); kf(76);
			// 画像表示中: 1 縮小, 3 拡大, 5 原寸, 0 Fit, 7 全体
			kf(85, 15, Keys.D5); kf(86, 15, Keys.D0); kf(87, 15, Keys.D3); kf(88, 15, Keys.D1); kf(89, 15, Keys.D7);
			kf(90, 1, "D*"); kf(91); kf(92); kf(93); kf(94); kf(95); kf(96); kf(98); kf(99);
			for (int i = 101; i <= 109; i++) kf(i);
			// テンキーは数字キーとして扱う
			keyCVTbl = new Hashtable();
			// Adding i to NumPad0 and to D0 relies on both key ranges being consecutive in the
			// Keys enumeration, so NumPad5 maps to D5.
			for (int i = 0; i <= 9; i++) keyCVTbl[Keys.NumPad0 + i] = Keys.D0 + i;
		}
		#endregion

		#region 設定ファイル
		/// <summary>
		/// programDir\nya.ini を読む。無い、または iniVersion が古い（無い）ときは既定値のまま。
		/// 知らない名前や読めない値の行は飛ばす。
		/// </summary>
		public static void load()
		{
			// Nothing is reset first. Fields the file does not name keep their defaults or earlier
			// values, and a missing or unreadable file leaves all settings unchanged.
			string path = Path.Combine(programDir, INI_FILE);
			if (!File.Exists(path)) return;
			string[] lines;
			try {
				lines = File.ReadAllLines(path, Encoding.UTF8);
			} catch {
				return;
			}
			// Only the first line that is not blank and not a # or ; comment decides the version.
			// If that line is not an iniVersion line, ver stays -1 and the whole file is ignored.
			// For example, iniVersion=1 returns here, while iniVersion=2 goes on.
			int ver = -1;
			foreach (string l in lines) {
				if (l.Trim() == "" || l.StartsWith("#") || l.StartsWith(";")) continue;
				if (l.StartsWith("iniVersion=")) int.TryParse(l.Substring(11).Trim(), out ver);
				break;
			}
			if (ver < INI_VERSION) return;
			iniVersion = ver;
			// Each line is split at its first '=', so a value may itself contain '='. Lines with
			// no '=' or with '=' as their first character are skipped. So are names in notSaved,
			// iniVersion among them, and names that match no writable public static field.
			foreach (string l in lines) {
				int p = l.IndexOf('=');
				if (p <= 0 || l.StartsWith("#") || l.StartsWith(";")) continue;
				string name = l.Substring(0, p).Trim();
				if (Array.IndexOf(notSaved, name) >= 0) continue;
				FieldInfo fi = typeof(AppStatus).GetField(name, BindingFlags.Public | BindingFlags.Static);
				if (fi == null || fi.IsInitOnly || fi.IsLiteral) continue;
				// A value that fails to parse throws inside setValue. Only that line is dropped
				// and the rest of the file is still read.
				try {
					setValue(fi, l.Substring(p + 1));
				} catch { }
			}
			// 読込側・書込側のどちらかにプロキシがあれば使う
			usebProxy = httpProxyR != "" || httpProxyW != "";
			// The font is rebuilt because its name and size may just have changed. If the stored
			// values cannot make a font, bold Tahoma 8 is used.
			if (tabFont != null) tabFont.Dispose();
			try {
				tabFont = new Font(tabFontName, tabFontSize, FontStyle.Bold);
			} catch {
				tabFont = new Font("Tahoma", 8, FontStyle.Bold);
			}
		}

		/// <summary>programDir\nya.ini に書く（iniVersion を先頭に）。定型文も保存する。</summary>
		public static void save()
		{
			StringBuilder sb = new StringBuilder();
			// The version line goes first because load looks for it on the first setting line. A
			// lower value held in memory is raised to INI_VERSION so that the next load accepts
			// the file.
			sb.Append("iniVersion=").Append(iniVersion < INI_VERSION ? INI_VERSION : iniVersion).Append("\r\n");
			foreach (FieldInfo fi in typeof(AppStatus).GetFields(BindingFlags.Public | BindingFlags.Static)) {
				// Fields whose type getValue cannot encode, such as tabFont, appLog and
				// jyunkaiLog, come back as null and are left out of the file.
				if (fi.IsInitOnly || fi.IsLiteral || Array.IndexOf(notSaved, fi.Name) >= 0) continue;
				string v = getValue(fi.GetValue(null));
				if (v != null) sb.Append(fi.Name).Append('=').Append(v).Append("\r\n");
			}
			try {
				// Written as UTF-8 without a byte-order mark, with CRLF line ends. A write failure
				// goes to appLog, and the text patterns are saved afterwards either way.
				File.WriteAllText(Path.Combine(programDir, INI_FILE), sb.ToString(), new UTF8Encoding(false));
			} catch (Exception e) {
				appLog.Append("設定の保存に失敗: " + e.Message + "\r\n");
			}
			saveTextPattern();
		}

		// 値 → 文字列。扱えない型は null（保存しない）。
		private static string getValue(object v)
		{
			// Returns null for types it does not handle, which makes save leave that field out.
			// Numbers and bools use the invariant culture, so the double 4.0 is written as "4" and
			// a bool becomes "True" or "False". An int[] such as {4, 9, 0} becomes "4,9,0".
			if (v == null) return null;
			if (v is string) return esc((string)v);
			if (v is bool || v is int || v is long || v is double || v is float) return Convert.ToString(v, CultureInfo.InvariantCulture);
			if (v is int[]) {
				int[] a = (int[])v;
				string[] s = new string[a.Length];
				for (int i = 0; i < a.Length; i++) s[i] = a[i].ToString(CultureInfo.InvariantCulture);
				return string.Join(",", s);
			}
			if (v is List<string>) return encList((List<string>)v);
			// Each entry becomes a two-cell list holding the tagged key and the tagged value, and
			// the entries are then joined as an outer list. Tabs inside an entry are escaped again
			// at the outer level, so decList in setValue removes one level at a time. For example,
			// a proxyTBL entry becomes "s" plus the name, then a tab, then "a" plus its five
			// escaped strings.
			if (v is Hashtable) {
				List<string> ents = new List<string>();
				foreach (DictionaryEntry de in (Hashtable)v) ents.Add(encList(new string[] { encObj(de.Key), encObj(de.Value) }));
				return encList(ents);
			}
			// Each row of keyFuncTbl becomes a list of tagged cells, with null cells written as
			// empty strings. The rows are then joined as an outer list.
			if (v is List<object[]>) {
				List<string> rows = new List<string>();
				foreach (object[] r in (List<object[]>)v) {
					string[] s = new string[r.Length];
					for (int i = 0; i < r.Length; i++) s[i] = encObj(r[i]);
					rows.Add(encList(s));
				}
				return encList(rows);
			}
			return null;
		}

		// 文字列 → フィールド
		private static void setValue(FieldInfo fi, string s)
		{
			// Picks a conversion from the field's declared type. A type it does not recognise,
			// other than the keyFuncTbl field, is silently left alone. Parse failures throw back
			// to load, which skips that line.
			Type t = fi.FieldType;
			if (t == typeof(string)) fi.SetValue(null, unesc(s));
			else if (t == typeof(bool)) fi.SetValue(null, bool.Parse(s.Trim()));
			else if (t == typeof(int)) fi.SetValue(null, int.Parse(s.Trim(), CultureInfo.InvariantCulture));
			else if (t == typeof(double)) fi.SetValue(null, double.Parse(s.Trim(), CultureInfo.InvariantCulture));
			else if (t == typeof(int[])) {
				// A blank value gives a zero-length array, while an empty element, as in "1,,2",
				// throws on int.Parse.
				string[] p = s.Trim() == "" ? new string[0] : s.Split(',');
				int[] a = new int[p.Length];
				for (int i = 0; i < p.Length; i++) a[i] = int.Parse(p[i].Trim(), CultureInfo.InvariantCulture);
				// Fixed-length tables keep their own array and take only the overlapping prefix.
				// With the 8-entry leftMenu, a saved list of 10 copies its first 8 values, and a
				// list of 3 overwrites entries 0 to 2 and leaves the rest.
				if (Array.IndexOf(fixedArrays, fi.Name) >= 0) {
					int[] cur = (int[])fi.GetValue(null);
					Array.Copy(a, cur, Math.Min(a.Length, cur.Length));
				} else {
					fi.SetValue(null, a);
				}
			}
			else if (t == typeof(List<string>)) fi.SetValue(null, decList(s));
			else if (t == typeof(Hashtable)) {
				// A fresh table replaces the old one. Entries that do not split into exactly two
				// cells, or whose key decodes to null, are dropped.
				Hashtable h = new Hashtable();
				foreach (string e in decList(s)) {
					List<string> kv = decList(e);
					if (kv.Count == 2 && decObj(kv[0]) != null) h[decObj(kv[0])] = decObj(kv[1]);
				}
				fi.SetValue(null, h);
			}
			else if (fi.Name == "keyFuncTbl") {
				// 既定の表に重ねる: 知っている機能はスロットを書き換え、知らない機能は行を足す
				foreach (string r in decList(s)) {
					// Rows whose function number is not an int are skipped. A known number keeps
					// its existing row object, so keyFuncTblH still points to it. An unknown
					// number gets a new row, added to both collections.
					List<string> c = decList(r);
					object f = c.Count > 0 ? decObj(c[0]) : null;
					if (!(f is int)) continue;
					object[] row;
					if (!keyFuncTblH.TryGetValue((int)f, out row)) {
						row = new object[17];
						row[0] = f;
						keyFuncTbl.Add(row);
						keyFuncTblH[(int)f] = row;
					}
					// Slots 1 to 16 are all replaced from the saved row. Missing cells become null
					// and cells past slot 16 are ignored. A cell that fails to decode throws, and
					// rows already handled on this line stay applied.
					for (int i = 1; i < 17; i++) row[i] = i < c.Count ? decObj(c[i]) : null;
				}
			}
		}

		// 値の型を頭の一文字で持つ: i int, k Keys, s string, b bool, a string[]、空は null
		private static string encObj(object o)
		{
			// Null becomes an empty string, while an empty string becomes "s", so decObj can tell
			// the two apart. Keys is tested first because a boxed enum is not an int. For example,
			// Keys.D1 becomes "k49" and the int 5 becomes "i5".
			if (o == null) return "";
			if (o is Keys) return "k" + ((int)(Keys)o).ToString(CultureInfo.InvariantCulture);
			if (o is int) return "i" + ((int)o).ToString(CultureInfo.InvariantCulture);
			if (o is bool) return "b" + o.ToString();
			if (o is string[]) return "a" + encList((string[])o);
			return "s" + o.ToString();
		}

		/// <summary>
		/// The first character picks the type and the rest is the value. For example, "k49" gives
		/// Keys.D1, "i5" gives 5 and "s" gives an empty string. An unrecognised tag is read as a
		/// string, and a bad number throws to the caller.
		/// </summary>
		private static object decObj(string s)
		{
			if (s == "") return null;
			string v = s.Substring(1);
			switch (s[0]) {
			case 'k': return (Keys)int.Parse(v, CultureInfo.InvariantCulture);
			case 'i': return int.Parse(v, CultureInfo.InvariantCulture);
			case 'b': return bool.Parse(v);
			case 'a': return decList(v).ToArray();
			default: return v;
			}
		}

		// 要素をエスケープしてタブでつなぐ（入れ子にしても一行に収まる）
		private static string encList(IEnumerable<string> items)
		{
			// Each item is escaped before joining, so a tab inside an item cannot be mistaken for
			// a separator. An empty sequence gives an empty string, and so does a sequence holding
			// one empty string.
			StringBuilder sb = new StringBuilder();
			bool first = true;
			foreach (string s in items) {
				if (!first) sb.Append('\t');
				sb.Append(esc(s));
				first = false;
			}
			return sb.ToString();
		}

		private static List<string> decList(string s)
		{
			List<string> l = new List<string>();
			// An empty string decodes as an empty list, so a saved list that held a single empty
			// item comes back empty.
			if (s == "") return l;
			foreach (string p in s.Split('\t')) l.Add(unesc(p));
			return l;
		}

		/// <summary>
		/// Backslashes are doubled first so that the escapes added afterwards are not doubled
		/// again. Null becomes an empty string.
		/// </summary>
		private static string esc(string s)
		{
			if (s == null) return "";
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		/// <summary>
		/// Reverses esc. The escapes \t, \r and \n become control characters, and any other escaped
		/// character is taken as it is. A backslash at the very end is kept. For example, the text
		/// a\\tb with two backslashes gives a, one backslash, t and b.
		/// </summary>
		private static string unesc(string s)
		{
			if (s.IndexOf('\\') < 0) return s;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'r' ? '\r' : n == 'n' ? '\n' : n);
				} else {
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
		#endregion

		#region NG 表・定型文・拡張子別アプリ
		/// <summary>
		/// The order matches the NGword, NGname, NGid, NGbe order used by loadNGTbl and saveNGTbl.
		/// </summary>
		private static readonly string[] ngFiles = { "NGword.txt", "NGname.txt", "NGid.txt", "NGbe.txt" };

		/// <summary>NG 表を programDir の NGword.txt, NGname.txt, NGid.txt, NGbe.txt（UTF-8、1行1件）から読む。</summary>
		public static void loadNGTbl()
		{
			// Each list is replaced by a new one. A missing or unreadable file gives an empty
			// list.
			NGword = readLines(ngFiles[0]);
			NGname = readLines(ngFiles[1]);
			NGid = readLines(ngFiles[2]);
			NGbe = readLines(ngFiles[3]);
		}

		/// <summary>NG 表を書く。</summary>
		public static void saveNGTbl()
		{
			// Each file is written in its own try block, so one failure is logged and the other
			// tables are still saved. Line breaks inside an entry are removed and empty entries
			// are dropped, so each entry takes exactly one line.
			List<string>[] tbl = { NGword, NGname, NGid, NGbe };
			for (int i = 0; i < ngFiles.Length; i++) {
				try {
					StringBuilder sb = new StringBuilder();
					foreach (string s in tbl[i]) {
						string w = s.Replace("\r", "").Replace("\n", "");
						if (w != "") sb.Append(w).Append("\r\n");
					}
					File.WriteAllText(Path.Combine(programDir, ngFiles[i]), sb.ToString(), new UTF8Encoding(false));
				} catch (Exception e) {
					appLog.Append("NG表の保存に失敗: " + e.Message + "\r\n");
				}
			}
		}

		/// <summary>
		/// Returns an empty list when the file is missing or reading throws. Empty lines are
		/// dropped, but lines are not trimmed, so a line of only spaces is kept.
		/// </summary>
		private static List<string> readLines(string file)
		{
			List<string> l = new List<string>();
			try {
				string path = Path.Combine(programDir, file);
				if (File.Exists(path)) {
					foreach (string s in File.ReadAllLines(path, Encoding.UTF8)) {
						if (s != "") l.Add(s);
					}
				}
			} catch { }
			return l;
		}

		/// <summary>
		/// 定型文を programDir\TextPattern.txt から読む。1行1件で「カテゴリ,サブカテゴリ,タイトル」タブ 本文
		/// （本文の改行は \n、タブは \t、\ は \\）。同じ辞書をそのまま使い続ける（ucSet13 が共有する）。
		/// </summary>
		public static void loadTextPattern()
		{
			// The existing dictionary is cleared and refilled rather than replaced. The key is the
			// text before the first tab. Lines with no tab, a tab in the first position or a
			// leading "//" are skipped, and a repeated key keeps the later body. For example, a
			// line holding a,b,c, a tab and Hello\nWorld gives key "a,b,c" with a two-line body.
			if (TextPattern == null) TextPattern = new Dictionary<string, string>();
			TextPattern.Clear();
			try {
				string path = Path.Combine(programDir, TEXTPATTERN_FILE);
				if (!File.Exists(path)) return;
				foreach (string l in File.ReadAllLines(path, Encoding.UTF8)) {
					int p = l.IndexOf('\t');
					if (p <= 0 || l.StartsWith("//")) continue;
					TextPattern[unesc(l.Substring(0, p))] = unesc(l.Substring(p + 1));
				}
			} catch { }
		}

		/// <summary>
		/// Called only from save. Keys and bodies are both escaped, so a tab inside a key is
		/// written as \t and does not move the split point when the file is read back.
		/// </summary>
		private static void saveTextPattern()
		{
			if (TextPattern == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in TextPattern) {
				sb.Append(esc(kv.Key)).Append('\t').Append(esc(kv.Value)).Append("\r\n");
			}
			try {
				File.WriteAllText(Path.Combine(programDir, TEXTPATTERN_FILE), sb.ToString(), new UTF8Encoding(false));
			} catch (Exception e) {
				appLog.Append("定型文の保存に失敗: " + e.Message + "\r\n");
			}
		}

		/// <summary>
		/// 拡張子別に開くアプリの表を programDir\ProcApp.dat から読む。1行1件「拡張子 タブ アプリのパス」、
		/// "//" で始まる行は注釈。拡張子は小文字・"." 付き（".mp3"）で持つ。
		/// </summary>
		public static void ProcAppTblLoad()
		{
			// The table is cleared first, so a missing file leaves it empty. Columns after the
			// second are ignored, and a later line for the same extension replaces an earlier one.
			// For example, MP3 followed by a tab and a path is stored under ".mp3".
			ProcAppTbl.Clear();
			foreach (string l in readLines(PROCAPP_FILE)) {
				if (l.StartsWith("//")) continue;
				string[] rec = l.Split('\t');
				if (rec.Length < 2 || rec[0].Trim() == "" || rec[1].Trim() == "") continue;
				string ext = rec[0].Trim().ToLower();
				if (!ext.StartsWith(".")) ext = "." + ext;
				ProcAppTbl[ext] = rec[1].Trim();
			}
		}
		#endregion
	}
}
