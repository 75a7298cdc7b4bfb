/*
 * Draws a thread whose text has already been laid out elsewhere into the offscreen bitmap viewBMP,
 * which is then shown in pictureBox1, and turns scroll-bar, keyboard, wheel, drag, inertial and
 * timed auto-scroll input into changes of the top line viewLine. The host fills newText, lineTbl,
 * linePosTbl and jumpTbl plus the lookup tables, sets MaxLine, and must call init once the
 * PictureBox has its size; until then viewBMP is null and reDraw draws nothing. Taps are
 * hit-tested against the drawn segments and thumbnails and sent back through the public delegates.
 * The timers, viewLine, hitLine/hitPos and the drag fields are shared by these handlers on the UI
 * thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace WMTextView
{
	/// <summary>
	/// WMTextViewX スレ（レス）表示ビュー。typesetTT が組んだ行テーブルを PictureBox のビットマップへ描く。
	/// lineTbl[n] は 4 int 単位の区間（x オフセット, ブロック種別, newText 開始位置, 文字数）、
	/// linePosTbl[n] は n 行目の newText 開始位置（末尾に newText.Length）、jumpTbl[k] は k+1 番目のレスの先頭行。
	/// </summary>
	public partial class WMTextViewX : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Built in the constructor from this control's Handle; its MouseWheel event goes to
		/// textView_MouseWheel.
		/// </summary>
		private NWW nww;                          // マウスホイール取得用
		/// <summary>
		/// Replaced by init whenever the PictureBox size changes; drawView paints it and reDraw
		/// assigns it to pictureBox1.Image.
		/// </summary>
		public Bitmap viewBMP;                    // 描画用バッファ

		#region delegate
		public delegate void btmLeft(KeyEventArgs e);
		public btmLeft BtmLeft;
		public delegate void btmRight(KeyEventArgs e);
		public btmRight BtmRight;
		public delegate void textview(string[] range);		// アンカー先のレスを表示
		public textview TextView;
		public delegate void pictview(string uri);			// リンク・画像を開く
		public pictview PictView;
		public delegate void textString(int no);
		public textString TextString;						// レス本文をテキストで表示
		/// <summary>
		/// Receives the new keyMode (0 or 1) after the Multiply key toggles it.
		/// </summary>
		public textString ScrollMode;						// 左右キーモード変更通知
		/// <summary>
		/// Receives a command number taken from ResViewEnt1Click to ResViewEnt4Click or from
		/// ResViewEntCrsClick.
		/// </summary>
		public textString enterCrsCmd;						// 決定キーコマンド
		public delegate void textStringV(string str);
		public textStringV TextStringV;
		public delegate void idview(string id);
		public idview IdView;
		public delegate void resancview(string num);
		public resancview ResancView;						// このレスへのアンカー一覧
		public resancview ResResView;						// このレスを引用
		public delegate void resizeDG(WMTextViewX wmtv, int width, Font txFont);
		public resizeDG resizeV;
		public delegate void printSelLinkInfoDG(string uri);
		public printSelLinkInfoDG printSelLinkInfo;
		/// <summary>
		/// A true result from nextOkini stops Down-key handling, so the loop-to-top fallback is
		/// skipped.
		/// </summary>
		public delegate bool nextOkiniDG();
		public nextOkiniDG nextOkini;						// 末尾で次の未読お気に入りへ
		public nextOkiniDG HistoryTabSelMode;				// 先頭でタブ選択モードへ
		/// <summary>
		/// funcNum selects what tapAt asks for: 0 an anchor range, 1 the replies to a res number, 2
		/// an ID; the returned text is shown in the popup.
		/// </summary>
		public delegate string getTextDG(string[] range, int funcNum);
		public getTextDG getText;
		public delegate void resresDG(string bno);
		public resresDG KoreResView;						// これにレス
		/// <summary>
		/// Called by Ctrl+A with the res number at the top of the view.
		/// </summary>
		public delegate void aaMarkerOnOffGM(WMTextViewX wmtv, int resNo);
		public aaMarkerOnOffGM aaMarkerOnOff;
		/// <summary>
		/// Gets the URLs collected during one drawView call, in a single batch.
		/// </summary>
		public delegate void downloadPicturesDG(List<string> picList);
		public downloadPicturesDG downloadPictures;
		public delegate void centerKeyMenuDG();
		public centerKeyMenuDG centerKeyMenu;
		/// <summary>
		/// Its result is put in front of InfoPrintString on every redraw of the info bar.
		/// </summary>
		public delegate string autoReloadDG();
		public autoReloadDG autoReloadMessage;
		/// <summary>
		/// Called on every auto-scroll tick once the view can no longer move down.
		/// </summary>
		public delegate bool LiveViewNextSureDG();
		public LiveViewNextSureDG LiveViewNextSure;
		#endregion

		#region 表示データ
		/// <summary>
		/// Every segment in lineTbl and every entry of linePosTbl is an index into this text.
		/// </summary>
		public StringBuilder newText = new StringBuilder();
		/// <summary>
		/// Entries may be null; drawLine skips them. Only groups of four ints are read, so trailing
		/// extra ints are ignored.
		/// </summary>
		public List<List<int>> lineTbl = new List<List<int>>();
		/// <summary>
		/// Must be ascending for the binary search in lineOfPos; getViewString and tapAt read one
		/// entry past the last drawn line.
		/// </summary>
		public List<int> linePosTbl = new List<int>();
		/// <summary>
		/// Must be ascending: blockOfLine and isPostHead both search it by halves.
		/// </summary>
		public List<int> jumpTbl = new List<int>();
		/// <summary>
		/// Keyed by res number; only the presence of a key is used, to mark that res as AA.
		/// </summary>
		public Dictionary<int, string> AATbl = new Dictionary<int, string>();
		public Dictionary<string, string> idTbl = new Dictionary<string, string>();
		public Dictionary<string, string> idblkTbl = new Dictionary<string, string>();
		public Dictionary<string, string> nameTbl = new Dictionary<string, string>();
		public Dictionary<int, string> pictureTbl = new Dictionary<int, string>();
		/// <summary>
		/// Keys are res numbers as strings; tapping a number shows its replies only when the number
		/// is a key here.
		/// </summary>
		public Dictionary<string, string> resAnchorTbl = new Dictionary<string, string>();
		/// <summary>
		/// While this list is non-empty, the read marker is not drawn and readPos is not advanced.
		/// </summary>
		public ArrayList resNumCvTbl = new ArrayList();		// 抽出表示時: ブロック番号→レス番号
		/// <summary>
		/// Drawing and hit-testing use the smaller of MaxLine and lineTbl.Count.
		/// </summary>
		public int MaxLine = 0;
		/// <summary>
		/// Highest res number seen on screen; drawView only ever raises it.
		/// </summary>
		public int readPos = 0;
		/// <summary>
		/// Used as a block index: jumpTbl[readPosBak] is the head line of res readPosBak+1, where
		/// the read marker is drawn.
		/// </summary>
		public int readPosBak = 0;
		public string InfoPrintString = "";
		/// <summary>
		/// Also sets infoH and LinesPerPage, so toggling it changes how many lines fit.
		/// </summary>
		public bool InfoPrintFlag = false;		// true: 情報行を表示しない
		public string searchWord = "";

		/// <summary>
		/// Bitmaps here belong to the cache and are disposed when evicted or cleared.
		/// </summary>
		public Dictionary<string, Bitmap> imgCache = new Dictionary<string, Bitmap>();
		/// <summary>
		/// Oldest first; getThumbnail trims it to 13 entries, removing the front.
		/// </summary>
		public List<string> imgCacheFN = new List<string>();		// キャッシュ登録順
		/// <summary>
		/// Only the presence of a key is checked; getThumbnail loads the file only for keys found
		/// here.
		/// </summary>
		public Dictionary<string, string> imgFilePool = new Dictionary<string, string>();	// 作成済みサムネイル
		public string imgFileDir = "";
		/// <summary>
		/// The thumbnail key is appended directly to this string, so it has to end with a path
		/// separator.
		/// </summary>
		public string imgThmFileDir = "";
		#endregion

		#region 設定
		/// <summary>
		/// Index 0 is the background, 1 the body text and fallback, 2 to 17 the segment types, 18
		/// the read marker and 19 the info bar; the constructor reads the first 20 entries, so the
		/// array needs at least that many.
		/// </summary>
		public Color[] empColor = new Color[] {
			Color.White, Color.Black, Color.Green, Color.Gray, Color.Blue, Color.Red, Color.DarkOrange, Color.Purple,
			Color.Blue, Color.Gray, Color.Silver, Color.Brown, Color.Navy, Color.Teal, Color.Maroon, Color.Olive,
			Color.DarkCyan, Color.Blue, Color.Red, Color.LightYellow };
		public Font textFont = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Regular);
		public Font textFontS = new Font("ＭＳ Ｐゴシック", 7, FontStyle.Regular);
		public int smallViewFontSize = 7;
		public bool smallsizeFL = false;		// レス先頭行を小フォントで組む
		public Bitmap wallPaper = null;
		public int LeftSpace = 2;
		public int RightSpace = 2;
		/// <summary>
		/// Extra pixels added to the measured line height lineH.
		/// </summary>
		public int TextAki = 1;					// 行間
		public bool tapValid = true;
		/// <summary>
		/// Also toggled by the Multiply key; mode 1 shows ↕ in the info bar.
		/// </summary>
		public int keyMode = 0;					// 0:左右キーでパネル移動 1:左右キーでページスクロール
		public int keyModeLR = 0;
		public bool LRScrollLF = false;			// 左右スクロール時に半ページ送り
		public bool grabAndDragScroll = true;
		public int grabAndDragScrollMode = 0;	// &2: 縦ドラッグ反転
		public bool resViewScrollLoop = false;
		public bool priintReadMarker = true;
		public bool printReadMarkerFF = false;
		public bool useResViewEntCrsCmd = false;
		/// <summary>
		/// Applied with a floor of 50 ms.
		/// </summary>
		public int entCmdInpWait = 300;
		/// <summary>
		/// Enter presses after which the command runs without waiting; values below 1 act as 1.
		/// </summary>
		public int entCmdInpWaitCnt = 1;
		/// <summary>
		/// Commands for one, two, three and four-or-more Enter presses; 0 means no command.
		/// </summary>
		public int ResViewEnt1Click = 0;
		public int ResViewEnt2Click = 0;
		public int ResViewEnt3Click = 0;
		public int ResViewEnt4Click = 0;
		/// <summary>
		/// Indices 0 to 3 are read for Up, Down, Left and Right after an Enter press.
		/// </summary>
		public int[] ResViewEntCrsClick = new int[8];
		public bool inlinePicture = false;
		public bool reduceAA = false;
		public bool reverseAA = false;
		public bool AAOnOff = true;
		public bool hideName = false;
		public bool hideMail = false;
		public bool hideID = false;
		/// <summary>
		/// Above 0, anchor, ID and reply taps show text in the popup textBox2 instead of calling
		/// the view delegates.
		/// </summary>
		public int popupMode = 0;
		public int resViewNumSelMode = 0;
		public bool scrollEV = false;
		/// <summary>
		/// Multiplies drag distance; values below 1 act as 1.
		/// </summary>
		public int scrollAcc = 1;
		public int scrollBtWaitMax = 200;
		public int scrollBtWaitAcc = 40;
		public int WheelScrollStep = 3;
		public int WheelScrollMode = 0;			// 0:行 1:ページ 2:レス
		public bool WheelScrollATLS = false;	// 末尾・先頭でループ
		public bool inertialScroll = true;
		/// <summary>
		/// Subtracted from inertialSpeed (tenths of a line) on each inertial tick; values below 1
		/// act as 1.
		/// </summary>
		public int inertialScrollCF = 5;
		/// <summary>
		/// Scales the last drag step on release: 100 keeps its lines per tick, 50 halves it.
		/// </summary>
		public int inertialScrollAC = 100;
		public bool useCenterKeyMenu = false;
		/// <summary>
		/// The popup hides after three times this, at least 1000 ms; 0 leaves it up until the next
		/// tap or key.
		/// </summary>
		public int viewPopupTime = 1000;
		public int UDCurcorMode = 0;
		public bool resViewTabSelMode = false;
		public bool keyClearFlg = false;
		/// <summary>
		/// While true, pictureBox1_Resize does nothing.
		/// </summary>
		public bool formInitWork = true;
		public bool dataUpdateFlg = false;		// 受信中
		public bool dataUpdateingFlg = false;	// テーブル差替え中は描画しない
		public bool vtextworkFlg = false;		// 描画中
		#endregion

		#region 内部状態
		private int viewLine = 0;		// 先頭表示行 (0 origin)
		private int xScroll = 0;		// 横スクロール量
		/// <summary>
		/// Recomputed by setBrush; never below 4.
		/// </summary>
		private int lineH = 14;
		private int lineHS = 12;
		/// <summary>
		/// Height of the info bar at the top, 0 when InfoPrintFlag hides it.
		/// </summary>
		private int infoH = 0;
		/// <summary>
		/// hitPos is an index into newText; the next search starts one character after it.
		/// </summary>
		private int hitLine = -1, hitPos = -1;	// 検索ヒット
		/// <summary>
		/// Set while printScrollBar writes the scroll bar so vScrollBar1_ValueChanged ignores its
		/// own change.
		/// </summary>
		private bool scbChgFlg = false;
		private bool mouseDown = false, dragged = false;
		private Point mousePos, mouseDownPos;
		private DateTime lastTap = DateTime.MinValue;
		/// <summary>
		/// Drag pixels not yet turned into whole lines.
		/// </summary>
		private int dragRest = 0;
		/// <summary>
		/// Tenths of a line per inertial tick; the sign is the direction.
		/// </summary>
		private int inertialSpeed = 0;
		private int autoScrollSpeed = 250;
		private int entCount = 0;
		private Font viewFont = null;			// 表示倍率変更時のフォント
		/// <summary>
		/// Kept parallel to empColor by setBrush.
		/// </summary>
		private SolidBrush[] brushes = new SolidBrush[20];
		/// <summary>
		/// URLs already passed to downloadPictures, so later redraws do not ask again.
		/// </summary>
		private List<string> dlRequested = new List<string>();
		/// <summary>
		/// Thumbnails drawn in the last frame, each with the URL opened when it is tapped.
		/// </summary>
		private List<KeyValuePair<Rectangle, string>> picRects = new List<KeyValuePair<Rectangle, string>>();	// 描いたサムネイル
		/// <summary>
		/// Parallel to picRects; the bitmaps come from imgCache.
		/// </summary>
		private List<Bitmap> picBmps = new List<Bitmap>();
		private static Regex urlRx = new Regex(@"(sh|h)?t?tps?://[!-~]+");
		/// <summary>
		/// Only an extension at the very end matches, so a URL followed by a query string is
		/// skipped.
		/// </summary>
		private static Regex imgRx = new Regex(@"\.(jpe?g|png|gif|bmp)$", RegexOptions.IgnoreCase);
		#endregion

		public WMTextViewX()
		{
			this.SuspendLayout();
			InitializeComponent();
			this.ResumeLayout();
			// Brushes exist before init so setBrush can dispose and replace each one.
			for (int i = 0; i < brushes.Length; i++) brushes[i] = new SolidBrush(empColor[i]);
			// NWW needs the window handle, so it is created after InitializeComponent.
			nww = new NWW(this.Handle);
			nww.MouseWheel += new NWW.MouseWheelEVH(textView_MouseWheel);
		}

		/// <summary>
		/// PictureBox の大きさが決まってから呼ぶ。描画用ビットマップを確保し、行の高さを測る。
		/// </summary>
		public void init()
		{
			// The old bitmap is detached from the PictureBox through delGe before it is disposed.
			if (viewBMP != null)
			{
				delGe.PBox_setPBoxImage(pictureBox1, null);
				viewBMP.Dispose();
			}
			// A floor of 16×16 keeps a collapsed box from giving a zero-sized bitmap.
			viewBMP = new Bitmap(Math.Max(pictureBox1.Width, 16), Math.Max(pictureBox1.Height, 16));
			setBrush();
		}

		/// <summary>
		/// empColor とフォントからブラシと行の高さを作り直す。
		/// </summary>
		public void setBrush()
		{
			// Rebuilt from empColor so color changes take effect; each old brush is disposed
			// first.
			for (int i = 0; i < brushes.Length; i++)
			{
				if (brushes[i] != null) brushes[i].Dispose();
				brushes[i] = new SolidBrush(empColor[i]);
			}
			// Measuring needs the bitmap, so before init the line heights keep their earlier
			// values.
			if (viewBMP == null) return;
			using (Graphics g = Graphics.FromImage(viewBMP))
			{
				// Measured from one full-width character; lineH includes TextAki, lineHS does not.
				lineH = (int)g.MeasureString("漢", VFont).Height + TextAki;
				lineHS = (int)g.MeasureString("漢", textFontS).Height;
			}
			if (lineH < 4) lineH = 4;
			infoH = InfoPrintFlag ? 0 : lineHS + 2;
			printScrollBar();
		}

		public void setPopupFontSize(Font font)
		{
			textBox2.Font = font;
		}

		private Font VFont { get { return viewFont != null ? viewFont : textFont; } }

		#region 位置
		/// <summary>1 画面の行数</summary>
		private int LinesPerPage
		{
			// Example: box height 371, lineHS 12 (infoH 14), lineH 14 gives (371 - 14) / 14 = 25
			// lines.
			get
			{
				int n = (delGe.PBox_getPBoxHeight(pictureBox1) - (InfoPrintFlag ? 0 : lineHS + 2)) / lineH;
				return n < 1 ? 1 : n;
			}
		}
		/// <summary>
		/// Highest top line that still fills a page: 100 lines with 25 per page gives 75.
		/// </summary>
		private int MaxViewLine { get { return Math.Max(0, Math.Min(MaxLine, lineTbl.Count) - LinesPerPage); } }

		/// <summary>先頭表示行 (1 origin)</summary>
		public int ViewLine
		{
			get { return viewLine + 1; }
			// Allows any line up to LastLine, so the top line can go past MaxViewLine.
			set { setViewLine(value - 1, LastLine); reDraw(); }
		}
		/// <summary>先頭表示行 (1 origin) を再描画せずに設定する</summary>
		public int ViewLineWO
		{
			set { setViewLine(value - 1, LastLine); }
		}
		private int LastLine { get { return Math.Max(0, Math.Min(MaxLine, lineTbl.Count) - 1); } }
		private void setViewLine(int l)
		{
			// Ordinary scrolling is clamped to MaxViewLine so the last page stays full.
			setViewLine(l, MaxViewLine);
		}
		/// <summary>先頭行を設定する。レス・検索へのジャンプは max に最終行を渡し、そのレスを先頭に出せる。</summary>
		private void setViewLine(int l, int max)
		{
			// The upper clamp runs first, so with max below 0 the result is still 0.
			if (l > max) l = max;
			if (l < 0) l = 0;
			viewLine = l;
			printScrollBar();
		}

		/// <summary>行 line を含むレスのブロック番号 (0 origin)、レスの前なら -1</summary>
		private int blockOfLine(int line)
		{
			int lo = 0, hi = jumpTbl.Count - 1, r = -1;
			while (lo <= hi)
			{
				int m = (lo + hi) / 2;
				if (jumpTbl[m] <= line) { r = m; lo = m + 1; } else hi = m - 1;
			}
			return r;
		}
		/// <summary>ブロック番号からレス番号（抽出表示では resNumCvTbl で変換）</summary>
		private int blockToResNo(int blk)
		{
			// 0 means no res; callers use it to skip AA lookups and the read marker.
			if (blk < 0) return 0;
			if (resNumCvTbl != null && resNumCvTbl.Count > 0)
				return blk < resNumCvTbl.Count ? Convert.ToInt32(resNumCvTbl[blk]) : Convert.ToInt32(resNumCvTbl[resNumCvTbl.Count - 1]);
			return blk + 1;
		}
		private int resNoToBlock(int no)
		{
			if (resNumCvTbl != null && resNumCvTbl.Count > 0)
			{
				for (int i = 0; i < resNumCvTbl.Count; i++)
					if (Convert.ToInt32(resNumCvTbl[i]) >= no) return i;
				return resNumCvTbl.Count - 1;
			}
			// Without a conversion table, block index is res number - 1, which is negative for 0
			// or less.
			return no - 1;
		}
		private bool isPostHead(int line)
		{
			// Exact match only: true when line is the first line of a res.
			return jumpTbl.BinarySearch(line) >= 0;
		}
		/// <summary>newText の位置 pos を含む行</summary>
		private int lineOfPos(int pos)
		{
			// Last line whose start is not after pos; 0 if pos is before every line.
			int lo = 0, hi = Math.Min(linePosTbl.Count, lineTbl.Count) - 1, r = 0;
			while (lo <= hi)
			{
				int m = (lo + hi) / 2;
				if (linePosTbl[m] <= pos) { r = m; lo = m + 1; } else hi = m - 1;
			}
			return r;
		}

		/// <summary>先頭に表示中のレスのブロック番号 (0 origin)</summary>
		public int nowViewBlock
		{
			get { return blockOfLine(viewLine); }
		}

		/// <summary>表示レス番号。設定すると、そのレスの先頭行へ移動する。</summary>
		public int ViewBlockNo
		{
			get { return getViewPos(); }
			set
			{
				int blk = resNoToBlock(value);
				// An empty jumpTbl gives -1 here and the setter returns without moving.
				if (blk >= jumpTbl.Count) blk = jumpTbl.Count - 1;
				if (blk < 0) return;
				setViewLine(jumpTbl[blk], LastLine);
				reDraw();
			}
		}

		/// <summary>先頭に表示中のレス番号</summary>
		public int getViewPos()
		{
			return blockToResNo(blockOfLine(viewLine));
		}
		/// <summary>先頭に表示中のレス番号（レスの前なら 1）</summary>
		public int getViewPosS()
		{
			int r = getViewPos();
			return r < 1 ? 1 : r;
		}
		/// <summary>画面に見えているレス番号の範囲 {先頭, 末尾}</summary>
		public int[] getViewPosRange()
		{
			// {0, -1} means no line is visible.
			int last = Math.Min(viewLine + LinesPerPage, Math.Min(MaxLine, lineTbl.Count)) - 1;
			if (last < viewLine) return new int[] { 0, -1 };
			return new int[] { blockToResNo(blockOfLine(viewLine)), blockToResNo(blockOfLine(last)) };
		}
		public int getReadPos()
		{
			return readPos;
		}
		/// <summary>画面に見えている本文</summary>
		public string getViewString()
		{
			// Bounded by linePosTbl.Count - 1 so linePosTbl[e] stays in range.
			int n = Math.Min(MaxLine, Math.Min(lineTbl.Count, linePosTbl.Count - 1));
			if (viewLine >= n) return "";
			int e = Math.Min(viewLine + LinesPerPage, n);
			int s = linePosTbl[viewLine];
			int en = Math.Min(linePosTbl[e], newText.Length);
			return en > s ? newText.ToString(s, en - s) : "";
		}

		public void setMaxLine(int max)
		{
			MaxLine = max;
			// Clamps the top line but does not redraw.
			if (viewLine > LastLine) viewLine = LastLine;
			printScrollBar();
		}
		/// <summary>行数と先頭表示行 (1 origin) をまとめて設定</summary>
		public void setMaxLine(int max, int line)
		{
			MaxLine = max;
			setViewLine(line - 1, LastLine);
		}

		private void printScrollBar()
		{
			try
			{
				scbChgFlg = true;
				int lpp = LinesPerPage;
				// From another thread the range and value go through delGe instead of the direct
				// setters below.
				if (vScrollBar1.InvokeRequired) { delGe.SetMVVScrollBar(vScrollBar1, MaxLine + lpp); delGe.SetVVScrollBar(vScrollBar1, viewLine); }
				else
				{
					vScrollBar1.Minimum = 0;
					vScrollBar1.LargeChange = lpp;
					// Example: MaxLine 100 and 25 lines per page give Maximum 99; the highest
					// thumb value is 99 - 25 + 1 = 75, matching MaxViewLine.
					vScrollBar1.Maximum = Math.Max(MaxLine - 1, 0) + (MaxLine > lpp ? 0 : lpp);
					// Assigning Value outside Minimum..Maximum throws in WinForms, so it is only
					// set within range.
					if (viewLine <= vScrollBar1.Maximum) vScrollBar1.Value = viewLine;
				}
			}
			catch { }
			scbChgFlg = false;
		}

		private void vScrollBar1_ValueChanged(object sender, EventArgs e)
		{
			// Changes made by printScrollBar itself must not scroll again.
			if (scbChgFlg) return;
			if (vScrollBar1.Value != viewLine)
			{
				// Goes through the MaxViewLine clamp, so the thumb cannot place the top line past
				// a full last page.
				setViewLine(vScrollBar1.Value);
				reDraw();
			}
		}
		#endregion

		#region スクロール
		/// <summary>n 行スクロール。端で止まったら false。</summary>
		private bool scrollLines(int n)
		{
			int old = viewLine;
			// The limit is at least the current top line, so after a jump past MaxViewLine
			// scrolling down reports false instead of snapping back. Example: top 90, MaxViewLine
			// 75: scrollLines(1) stays at 90, scrollLines(-1) moves to 89.
			setViewLine(viewLine + n, Math.Max(MaxViewLine, viewLine));
			if (old == viewLine) return false;
			reDraw();
			return true;
		}
		public void viewTop() { setViewLine(0); reDraw(); }
		public void viewBottom() { setViewLine(MaxViewLine); reDraw(); }
		public void viewPageF() { pageF(); }
		public void viewPageB() { pageB(); }
		private bool pageF()
		{
			// One line of overlap is kept between pages.
			if (scrollLines(LinesPerPage - 1)) return true;
			if (resViewScrollLoop) { viewTop(); return true; }
			return false;
		}
		private bool pageB()
		{
			if (scrollLines(-(LinesPerPage - 1))) return true;
			if (resViewScrollLoop) { viewBottom(); return true; }
			return false;
		}
		/// <summary>次のレスの先頭へ</summary>
		public void viewBlockF()
		{
			// Before the first res blockOfLine gives -1, so this goes to block 0.
			int blk = blockOfLine(viewLine) + 1;
			if (blk < jumpTbl.Count) { setViewLine(jumpTbl[blk], LastLine); reDraw(); }
			else viewBottom();
		}
		/// <summary>前のレスの先頭へ（レス途中ならそのレスの先頭へ）</summary>
		public void viewBlockB()
		{
			int blk = blockOfLine(viewLine);
			// Mid-res this goes to that res's head; already on a head, it goes to the previous
			// res.
			if (blk >= 0 && jumpTbl[blk] == viewLine) blk--;
			if (blk >= 0) { setViewLine(jumpTbl[blk], LastLine); reDraw(); }
			else viewTop();
		}
		/// <summary>横スクロール（AA など幅を超える行）</summary>
		public void scrollRightKK(Keys key)
		{
			// Half the bitmap width per step, at least 8 pixels.
			xScroll += Math.Max(viewBMP.Width / 2, 8);
			reDraw();
		}
		public void scrollLeftKK(Keys key)
		{
			xScroll -= Math.Max(viewBMP.Width / 2, 8);
			if (xScroll < 0) xScroll = 0;
			reDraw();
		}
		#endregion

		#region 自動スクロール
		public bool autoScrollMode
		{
			get { return autoScrollTimer.Enabled; }
		}
		public void setAutoScrollSpeed(int ms)
		{
			// Intervals below 10 ms are raised to 10.
			autoScrollSpeed = ms < 10 ? 10 : ms;
			autoScrollTimer.Interval = autoScrollSpeed;
		}
		public void autoScrollModeOnOff()
		{
			autoScrollModeOnOff(!autoScrollTimer.Enabled);
		}
		public void autoScrollModeOnOff(bool on)
		{
			autoScrollTimer.Interval = autoScrollSpeed;
			autoScrollTimer.Enabled = on;
			// Redraw so the ▼ marker in the info bar follows the timer state.
			reDraw();
		}
		public void autoScrollStop()
		{
			autoScrollTimer.Enabled = false;
		}
		private void autoScrollTimer_Tick(object sender, EventArgs e)
		{
			// Skipped ticks are not made up; the next tick tries again.
			if (dataUpdateingFlg || vtextworkFlg) return;
			if (!scrollLines(1))
			{
				// 末尾に着いた: 実況モードなら次スレへ
				if (LiveViewNextSure != null) LiveViewNextSure();
			}
		}
		#endregion

		#region 描画
		public void viewUpdate()
		{
			// Invoke blocks until the UI thread has rebuilt brushes and redrawn.
			if (this.InvokeRequired) this.Invoke(new MethodInvoker(viewUpdateM));
			else viewUpdateM();
		}
		private void viewUpdateM()
		{
			setBrush();
			reDraw();
		}
		public void printIndicator()
		{
			reDraw();
		}

		public void reDraw()
		{
			// Marshals onto the UI thread and waits for it.
			if (this.InvokeRequired) { this.Invoke(new MethodInvoker(reDraw)); return; }
			if (viewBMP == null || dataUpdateingFlg) return;
			// Lets autoScrollTimer_Tick skip ticks while a frame is being drawn.
			vtextworkFlg = true;
			try
			{
				drawView();
			}
			catch { }
			finally
			{
				vtextworkFlg = false;
			}
			// Reassigning and invalidating makes the PictureBox repaint from the updated bitmap.
			pictureBox1.Image = viewBMP;
			pictureBox1.Invalidate();
		}

		private SolidBrush brushOf(int type)
		{
			// Types 2 to 17 use their own color; 1, 0 and anything else use the body color.
			return brushes[(type >= 2 && type < 18) ? type : 1];
		}

		private void drawView()
		{
			using (Graphics g = Graphics.FromImage(viewBMP))
			{
				int w = viewBMP.Width, h = viewBMP.Height;
				// Background color first, then the wallpaper stretched over the whole bitmap.
				g.Clear(empColor[0]);
				if (wallPaper != null) g.DrawImage(wallPaper, new Rectangle(0, 0, w, h), new Rectangle(0, 0, wallPaper.Width, wallPaper.Height), GraphicsUnit.Pixel);
				infoH = InfoPrintFlag ? 0 : lineHS + 2;
				int n = Math.Min(MaxLine, lineTbl.Count);
				int y = infoH;
				List<string> dl = new List<string>();
				picRects.Clear();
				picBmps.Clear();
				for (int i = viewLine; i < n && y < h; i++, y += lineH)
					drawLine(g, i, y, w, dl);
				// サムネイルは本文の上に重ねる
				for (int k = 0; k < picRects.Count; k++)
					g.DrawImage(picBmps[k], picRects[k].Key, new Rectangle(0, 0, picBmps[k].Width, picBmps[k].Height), GraphicsUnit.Pixel);

				// 既読マーカー: 前回読んだレスの次のレスの頭に線を引く
				if (priintReadMarker && readPosBak > 0 && (resNumCvTbl == null || resNumCvTbl.Count == 0) && readPosBak < jumpTbl.Count)
				{
					// Example: readPosBak 50 puts the line at the head of res 51.
					int ml = jumpTbl[readPosBak];
					// One extra line is allowed so a head just below the last full line still gets
					// its marker at the bottom edge.
					if (ml >= viewLine && ml < viewLine + LinesPerPage + 1)
					{
						int my = infoH + (ml - viewLine) * lineH;
						g.FillRectangle(brushes[18], 0, my - 1, printReadMarkerFF ? w : w / 3, 2);
					}
				}

				// 読んだ位置を進める
				int last = Math.Min(viewLine + LinesPerPage, n) - 1;
				// Not advanced in extracted views, where block numbers are not thread positions.
				if ((resNumCvTbl == null || resNumCvTbl.Count == 0) && last >= 0)
				{
					int r = blockToResNo(blockOfLine(last));
					// Seeing the last line counts every res as read even if that res started above
					// the view.
					if (last == n - 1) r = jumpTbl.Count;
					if (r > readPos) readPos = r;
				}

				if (!InfoPrintFlag)
				{
					g.FillRectangle(brushes[19], 0, 0, w, infoH);
					// Example result: "↕ ▼ 12/345" in page-key mode with auto-scroll on.
					string pos = (keyMode == 1 ? "↕ " : "") + (autoScrollTimer.Enabled ? "▼ " : "") + getViewPos() + "/" + jumpTbl.Count;
					SizeF ps = g.MeasureString(pos, textFontS);
					string info = InfoPrintString;
					if (autoReloadMessage != null) info = autoReloadMessage() + " " + info;
					// The rectangle leaves room on the right for the position text so the two do
					// not overlap.
					g.DrawString(info, textFontS, brushes[1], new RectangleF(1, 1, w - ps.Width - 4, lineHS));
					g.DrawString(pos, textFontS, brushes[1], w - ps.Width - 1, 1);
				}

				if (dl.Count > 0 && downloadPictures != null)
				{
					// Recorded before the callback so a redraw during the download does not ask
					// for the same URLs.
					dlRequested.AddRange(dl);
					downloadPictures(dl);
				}
			}
		}

		/// <summary>
		/// i 行目を y に描く。区間の種別 (typesetTG のタグ) ごとに empColor[種別] の色:
		/// 1 本文 2 日付 3 ID 4 番号 5 名前(太字) 6 アンカー 7 メール 8 リンク。
		/// </summary>
		private void drawLine(Graphics g, int i, int y, int w, List<string> dl)
		{
			List<int> seg = lineTbl[i];
			if (seg == null) return;
			int blk = blockOfLine(i);
			int resNo = blockToResNo(blk);
			// Same font rule as segAt, which measures hit areas the same way.
			Font f = (smallsizeFL && isPostHead(i)) ? textFontS : VFont;
			bool aa = AAOnOff && resNo > 0 && AATbl != null && AATbl.ContainsKey(resNo);
			Font af = null, bf = null;
			// Reduced AA font is 70% of the size, at least 4 pt, and is disposed at the end of the
			// line.
			if (aa && reduceAA) f = af = new Font(f.Name, Math.Max(f.Size * 0.7f, 4f), f.Style);
			// Reverse AA paints the line in the body color and, below, draws text in the
			// background color.
			if (aa && reverseAA) g.FillRectangle(brushes[1], 0, y, w, lineH);
			if (i == hitLine) g.FillRectangle(Brushes.Yellow, 0, y, w, lineH);
			int x0 = LeftSpace - xScroll;
			// Reads the row in groups of four: x offset, type, start, length.
			for (int k = 0; k + 3 < seg.Count; k += 4)
			{
				int st = seg[k + 2], cnt = seg[k + 3], type = seg[k + 1];
				// Starts outside newText are skipped and lengths running past its end are cut.
				if (st < 0 || st >= newText.Length) continue;
				if ((hideName && type == 5) || (hideMail && type == 7) || (hideID && type == 3)) continue;
				if (st + cnt > newText.Length) cnt = newText.Length - st;
				string s = visible(newText.ToString(st, cnt));
				if (s.Length == 0) continue;
				int x = x0 + seg[k];
				// Segments after the first one starting past the right edge are not drawn.
				if (x > w) break;
				Font ff = f;
				// Names are bold except in AA, where the bold font is created once per line and
				// disposed after.
				if (type == 5 && !aa) { if (bf == null) bf = new Font(f, FontStyle.Bold); ff = bf; }
				g.DrawString(s, ff, (aa && reverseAA) ? brushes[0] : brushOf(type), x, y);
				if (type == 8 && inlinePicture) drawPicture(g, s, resNo, w, y, dl);
			}
			if (af != null) af.Dispose();
			if (bf != null) bf.Dispose();
		}
		/// <summary>制御文字（区切り 28～30 など）を除く</summary>
		private static string visible(string s)
		{
			// Only builds a copy once a control character is found. Characters 0x1C to 0x1F become
			// spaces and lower ones (tab and newline included) are dropped: "a\x1eb" gives "a b",
			// "a\nb" gives "ab".
			StringBuilder sb = null;
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] < ' ')
				{
					if (sb == null) sb = new StringBuilder(s.Substring(0, i));
					if (s[i] >= '\x1c') sb.Append(' ');
				}
				else if (sb != null) sb.Append(s[i]);
			}
			return sb == null ? s : sb.ToString();
		}

		/// <summary>画像 URL の行にサムネイルを右寄せで描く。無ければダウンロード依頼に積む。</summary>
		private void drawPicture(Graphics g, string s, int resNo, int w, int y, List<string> dl)
		{
			string pics = "";
			// TryGetValue leaves pics null for a missing res, which the IsNullOrEmpty test below
			// covers.
			if (pictureTbl != null) pictureTbl.TryGetValue(resNo, out pics);
			foreach (Match m in urlRx.Matches(s))
			{
				// pictureTbl[レス番号] はそのレスの画像 URL を \x01 で区切ったもの。折り返しで切れた URL はここから補う。
				string url = m.Value;
				if (!string.IsNullOrEmpty(pics))
					foreach (string u in pics.Split('\x01'))
						if (u.Length > url.Length && u.Contains(url)) { url = u; break; }
				if (!imgRx.IsMatch(url)) continue;
				string key = "thm2_" + Path.GetFileName(url);
				Bitmap bmp = getThumbnail(key);
				if (bmp != null)
				{
					// Thumbnails are three lines tall and at most half the width. Example: 200×100
					// image, lineH 14 gives 84×42; with w 120, tw becomes 60 and th 100×60/200 =
					// 30.
					int th = lineH * 3;
					int tw = bmp.Width * th / Math.Max(bmp.Height, 1);
					if (tw > w / 2) { tw = w / 2; th = bmp.Height * tw / Math.Max(bmp.Width, 1); }
					// Right-aligned at the line's top; it may reach over following lines, which is
					// why it is drawn after all text.
					Rectangle r = new Rectangle(w - tw - RightSpace, y, tw, th);
					picBmps.Add(bmp);
					picRects.Add(new KeyValuePair<Rectangle, string>(r, url.StartsWith("ttp") ? "h" + url : url));
				}
				else if (!imgFilePool.ContainsKey(key) && !dlRequested.Contains(url) && !dl.Contains(url))
				{
					dl.Add(url.StartsWith("ttp") ? "h" + url : url);
				}
			}
		}

		private Bitmap getThumbnail(string key)
		{
			if (imgCache.ContainsKey(key)) return imgCache[key];
			// Only keys listed in imgFilePool are read from disk; others return null.
			if (!imgFilePool.ContainsKey(key)) return null;
			try
			{
				string fn = imgThmFileDir + key;
				if (!File.Exists(fn)) return null;
				Bitmap b;
				using (FileStream fs = File.OpenRead(fn)) b = new Bitmap(fs);
				imgCache[key] = b;
				imgCacheFN.Add(key);
				// The new key is the newest, so trimming to 13 removes older ones first.
				imgCacheDEL(13);
				return b;
			}
			catch { return null; }
		}

		/// <summary>キャッシュを n 個まで古い順に捨てる</summary>
		public void imgCacheDEL(int n)
		{
			// Removes from the front of imgCacheFN, the oldest entries, disposing each bitmap.
			while (imgCacheFN.Count > n)
			{
				string k = imgCacheFN[0];
				imgCacheFN.RemoveAt(0);
				if (imgCache.ContainsKey(k)) { imgCache[k].Dispose(); imgCache.Remove(k); }
			}
		}
		public void imgCacheDEL(string key)
		{
			if (imgCache.ContainsKey(key)) { imgCache[key].Dispose(); imgCache.Remove(key); }
			imgCacheFN.Remove(key);
			// Clearing the request list lets images be requested again on the next draw.
			dlRequested.Clear();
		}
		public void imgCacheClear()
		{
			foreach (Bitmap b in imgCache.Values) b.Dispose();
			imgCache.Clear();
			imgCacheFN.Clear();
			dlRequested.Clear();
		}

		/// <summary>表示中スレを消す（テーブルは新しい空のものにする。元のテーブルは typeset 側のもの）</summary>
		public void allclear()
		{
			// Also stops auto-scroll and hides the popup so nothing keeps acting on the cleared
			// thread.
			autoScrollTimer.Enabled = false;
			newText = new StringBuilder();
			lineTbl = new List<List<int>>();
			linePosTbl = new List<int>();
			jumpTbl = new List<int>();
			AATbl = new Dictionary<int, string>();
			idTbl = new Dictionary<string, string>();
			idblkTbl = new Dictionary<string, string>();
			nameTbl = new Dictionary<string, string>();
			pictureTbl = new Dictionary<int, string>();
			resAnchorTbl = new Dictionary<string, string>();
			resNumCvTbl = new ArrayList();
			MaxLine = 0;
			viewLine = 0;
			xScroll = 0;
			readPos = readPosBak = 0;
			hitLine = -1;
			InfoPrintString = "";
			dlRequested.Clear();
			textBox2.Visible = false;
			printScrollBar();
			reDraw();
		}

		/// <summary>表示倍率変更: 通常フォントと小フォントを切り替えて組み直させる</summary>
		public void chgViewMode()
		{
			// Toggles between the smaller view font and textFont.
			viewFont = viewFont == null ? new Font(textFont.Name, smallViewFontSize, textFont.Style) : null;
			// Res number taken before relayout so the view can return to it.
			int blk = getViewPos();
			setBrush();
			// The host relayouts for the text width inside both margins and the new font.
			if (resizeV != null) resizeV(this, viewBMP.Width - (LeftSpace + RightSpace), VFont);
			if (blk > 0) ViewBlockNo = blk; else reDraw();
		}
		#endregion

		#region 検索
		/// <summary>
		/// searchWord を現在の先頭行の次から探し（末尾まで無ければ先頭から）、見つかった行を先頭に表示する。
		/// 見つかった行 (ViewLine と同じ 1 origin) を返す。無ければ -1。
		/// </summary>
		public int search()
		{
			if (string.IsNullOrEmpty(searchWord) || newText.Length == 0) return -1;
			string t = newText.ToString();
			// Continues one character after the last hit, or else starts at the top visible line.
			int from = (hitLine >= 0 && hitPos >= 0) ? hitPos + 1 : (viewLine < linePosTbl.Count ? linePosTbl[viewLine] : 0);
			// Ordinal, case-insensitive search.
			int p = t.IndexOf(searchWord, Math.Min(from, t.Length), StringComparison.OrdinalIgnoreCase);
			// Wraps to the start of the text when nothing is found after the start point.
			if (p < 0) p = t.IndexOf(searchWord, StringComparison.OrdinalIgnoreCase);
			if (p < 0)
			{
				hitLine = hitPos = -1;
				InfoPrintString = "「" + searchWord + "」なし";
				reDraw();
				return -1;
			}
			hitPos = p;
			hitLine = lineOfPos(p);
			// LastLine limit lets the hit line sit at the top even near the end.
			setViewLine(hitLine, LastLine);
			reDraw();
			return hitLine + 1;
		}
		#endregion

		#region 当たり判定
		/// <summary>座標 (x,y) の行番号、範囲外は -1</summary>
		private int lineAt(int y)
		{
			if (y < infoH) return -1;
			// Example: y 40, infoH 14, lineH 14 gives viewLine + 1.
			int i = viewLine + (y - infoH) / lineH;
			return (i < Math.Min(MaxLine, lineTbl.Count)) ? i : -1;
		}

		/// <summary>座標 (x,y) にある区間（行 line の k 番目、4 int 単位）</summary>
		private bool segAt(int x, int y, out int line, out int k)
		{
			k = -1;
			line = lineAt(y);
			if (line < 0) return false;
			List<int> seg = lineTbl[line];
			Font f = (smallsizeFL && isPostHead(line)) ? textFontS : VFont;
			// Widths are measured with the same font and visible() text that drawLine used.
			using (Graphics g = Graphics.FromImage(viewBMP))
			{
				for (int j = 0; j + 3 < seg.Count; j += 4)
				{
					int st = seg[j + 2], cnt = seg[j + 3];
					if (st < 0 || st >= newText.Length) continue;
					if (st + cnt > newText.Length) cnt = newText.Length - st;
					int sx = LeftSpace - xScroll + seg[j];
					// Returns the first segment whose measured span contains x.
					if (x >= sx && x < sx + g.MeasureString(visible(newText.ToString(st, cnt)), f).Width) { k = j; return true; }
				}
			}
			return false;
		}

		/// <summary>区間とその前後の、同じ種別で newText 上つながっている区間（折り返された続き）を合わせた文字列</summary>
		private string tokenAt(int line, int k)
		{
			List<int> seg = lineTbl[line];
			int type = seg[k + 1], st = seg[k + 2], en = st + seg[k + 3];
			int l = line, j = k;
			while (true)
			{
				// Steps back one segment, or to the last segment of the previous line, while the
				// type matches and that segment ends where the current one starts.
				if (j >= 4) j -= 4;
				else if (l > 0 && lineTbl[l - 1] != null && lineTbl[l - 1].Count >= 4) { l--; j = lineTbl[l].Count - 4; }
				else break;
				List<int> p = lineTbl[l];
				if (p[j + 1] != type || p[j + 2] + p[j + 3] != st) break;
				st = p[j + 2];
			}
			l = line; j = k;
			int n = Math.Min(MaxLine, lineTbl.Count);
			// Extends forward in the same way while the next segment begins where the text so far
			// ends. Example: a URL split as (type 8, start 100, 20 chars) at line end and (type 8,
			// start 120, 15 chars) on the next line gives chars 100 to 134 from either tap.
			while (true)
			{
				if (j + 4 < lineTbl[l].Count) j += 4;
				else if (l + 1 < n && lineTbl[l + 1] != null && lineTbl[l + 1].Count >= 4) { l++; j = 0; }
				else break;
				List<int> p = lineTbl[l];
				if (p[j + 1] != type || p[j + 2] != en) break;
				en = p[j + 2] + p[j + 3];
			}
			en = Math.Min(en, newText.Length);
			return en > st ? visible(newText.ToString(st, en - st)).Trim() : "";
		}

		/// <summary>
		/// タップ位置のリンク・アンカー・ID・レス番号・名前を区間の種別で判定して、フォームから渡されたデリゲートを呼ぶ。
		/// アンカー → TextView（popupMode ならポップアップ）、ID → IdView、リンク → PictView、
		/// レス番号 → ResancView（ダブルタップで KoreResView）、名前 → TextView(その名前のレス)、
		/// その他のダブルタップ → TextString（AA なら TextStringV）。
		/// </summary>
		private bool tapAt(int x, int y, bool dbl)
		{
			// Thumbnails are checked first because they are drawn over the text.
			foreach (KeyValuePair<Rectangle, string> pr in picRects)
				if (pr.Key.Contains(x, y)) { if (PictView != null) PictView(pr.Value); return true; }
			int i, k;
			if (segAt(x, y, out i, out k))
			{
				int type = lineTbl[i][k + 1];
				string t = tokenAt(i, k);
				switch (type)
				{
					case 8:
						// Completes links written without leading letters.
						if (t.StartsWith("ttp")) t = "h" + t; else if (t.StartsWith("tp")) t = "ht" + t;
						if (printSelLinkInfo != null) printSelLinkInfo(t);
						if (PictView != null) PictView(t);
						return true;
					case 6:
						// Example: "＞＞１２,１５" loses its marks, becomes "12,15" and splits into
						// {"12", "15"}.
						string[] range = toHalf(t.TrimStart('>', '＞', '≫', ' ')).Split(',');
						if (popupMode > 0 && getText != null) showPopup(getText(range, 0), y);
						else if (TextView != null) TextView(range);
						return true;
					case 3:
						string id = t.StartsWith("ID:") ? t.Substring(3) : t;
						if (popupMode > 0 && getText != null) showPopup(getText(new string[] { id }, 2), y);
						else if (IdView != null) IdView(id);
						return true;
					case 4:
						// A double tap on a res number calls KoreResView with that number.
						if (dbl) { if (KoreResView != null) KoreResView(t); }
						else if (resAnchorTbl != null && resAnchorTbl.ContainsKey(t))
						{
							if (popupMode > 0 && getText != null) showPopup(getText(new string[] { t }, 1), y);
							else if (ResancView != null) ResancView(t);
						}
						else if (resViewNumSelMode != 0 && ResResView != null) ResResView(t);
						return true;
					case 5:
						// The stored value is a comma list passed to TextView; an unknown or empty
						// name falls through to the double-tap handling below.
						if (nameTbl != null && nameTbl.ContainsKey(t) && nameTbl[t] != "" && TextView != null) { TextView(nameTbl[t].Split(',')); return true; }
						break;
				}
			}
			// i is the line under y even when no segment matched, so a double tap in blank space
			// on a res line still acts.
			int blk = i >= 0 ? blockOfLine(i) : -1;
			if (dbl && blk >= 0)
			{
				int resNo = blockToResNo(blk);
				if (AAOnOff && AATbl != null && AATbl.ContainsKey(resNo) && TextStringV != null)
				{
					// AA text spans from the res's head line to the next res's head, or to the end
					// of newText.
					int s0 = linePosTbl[jumpTbl[blk]];
					int e0 = blk + 1 < jumpTbl.Count ? linePosTbl[jumpTbl[blk + 1]] : newText.Length;
					TextStringV(newText.ToString(s0, e0 - s0));
				}
				else if (TextString != null) TextString(resNo);
				return true;
			}
			return false;
		}

		private static string toHalf(string s)
		{
			StringBuilder sb = new StringBuilder(s);
			for (int i = 0; i < sb.Length; i++)
				if (sb[i] >= '０' && sb[i] <= '９') sb[i] = (char)(sb[i] - '０' + '0');
			return sb.ToString();
		}

		private void showPopup(string text, int y)
		{
			if (string.IsNullOrEmpty(text)) { textBox2.Visible = false; return; }
			// Line breaks become CRLF for the multiline TextBox, and other control characters
			// become spaces.
			textBox2.Text = Regex.Replace(Regex.Replace(text, "\r\n|\n|\r", "\r\n"), @"[\x00-\x09\x0b\x0c\x0e-\x1f]", " ");
			// At least four lines (or 40 px) tall, but never more than half the view.
			int h = Math.Min(pictureBox1.Height / 2, Math.Max(lineH * 4, 40));
			// Placed below the tapped line if it fits, otherwise above it.
			textBox2.SetBounds(4, y + lineH < pictureBox1.Height - h ? y + lineH : Math.Max(0, y - h), pictureBox1.Width - 8, h);
			textBox2.Visible = true;
			textBox2.BringToFront();
			if (viewPopupTime > 0) { popupTimer.Interval = Math.Max(viewPopupTime * 3, 1000); popupTimer.Enabled = true; }
		}
		private void popupTimer_Tick(object sender, EventArgs e)
		{
			popupTimer.Enabled = false;
			textBox2.Visible = false;
		}
		#endregion

		#region マウス
		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			if (!this.Focused) this.Focus();
			textBox2.Visible = false;
			mouseDown = true;
			dragged = false;
			dragRest = 0;
			mousePos = mouseDownPos = new Point(e.X, e.Y);
			// A press that stops inertial scrolling counts as a drag, so releasing it does not
			// trigger a tap.
			if (inertialTimer.Enabled) { inertialTimer.Enabled = false; inertialSpeed = 0; dragged = true; }
		}

		private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
		{
			if (!mouseDown || !grabAndDragScroll) return;
			int dy = e.Y - mousePos.Y;
			// A drag starts only after moving half a line plus 2 pixels vertically: 9 px with
			// lineH 14.
			if (!dragged && Math.Abs(e.Y - mouseDownPos.Y) < lineH / 2 + 2) return;
			dragged = true;
			if ((grabAndDragScrollMode & 2) != 0) dy = -dy;
			dragRest += dy * Math.Max(scrollAcc, 1);
			// Example: dy 30 with lineH 14 scrolls back 2 lines and keeps 2 px for the next move.
			int n = dragRest / lineH;
			if (n != 0)
			{
				dragRest -= n * lineH;
				scrollLines(-n);
				inertialSpeed = -n;
			}
			mousePos = new Point(e.X, e.Y);
		}

		private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
		{
			if (!mouseDown) return;
			mouseDown = false;
			if (dragged)
			{
				if (inertialScroll && inertialSpeed != 0)
				{
					// Converts the last step in lines into tenths: -2 lines with inertialScrollAC
					// 100 gives -20.
					inertialSpeed = inertialSpeed * inertialScrollAC / 10;
					inertialTimer.Enabled = true;
				}
				return;
			}
			if (!tapValid) return;
			DateTime now = DateTime.Now;
			// Double tap is a second release within the system double-click time.
			bool dbl = (now - lastTap).TotalMilliseconds < SystemInformation.DoubleClickTime;
			// Resetting after a double tap makes a third tap a new single one.
			lastTap = dbl ? DateTime.MinValue : now;
			tapAt(e.X, e.Y, dbl);
		}

		/// <summary>慣性スクロール: 速度 (1/10 行単位) を inertialScrollCF で減らしながら流す</summary>
		private void inertialTimer_Tick(object sender, EventArgs e)
		{
			// Example with inertialScrollCF 5: -20, -15, -10, -5 scroll -2, -1, -1 lines, then
			// -5/10 = 0 stops the timer.
			int n = inertialSpeed / 10;
			if (n == 0 || !scrollLines(n)) { inertialTimer.Enabled = false; inertialSpeed = 0; return; }
			int cf = Math.Max(inertialScrollCF, 1);
			if (inertialSpeed > 0) inertialSpeed = Math.Max(0, inertialSpeed - cf); else inertialSpeed = Math.Min(0, inertialSpeed + cf);
		}

		/// <summary>NWW からのホイール。e.X の符号が向き（正で上）。</summary>
		public void textView_MouseWheel(object sender, MouseEventArgs e)
		{
			// WM_MOUSEMOVE も同じイベントで来る。ホイールは WParam の上位ワードに回転量がある。
			int d = (short)(e.X >> 16);
			// A positive delta scrolls up.
			if (d != 0) wheel(d > 0);
		}
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (e.Delta != 0) wheel(e.Delta > 0);
		}
		private void wheel(bool up)
		{
			bool moved;
			// Mode 1 scrolls a page with one line of overlap, mode 2 moves a whole res, any other
			// mode WheelScrollStep lines (at least 1).
			if (WheelScrollMode == 1) moved = up ? scrollLines(-(LinesPerPage - 1)) : scrollLines(LinesPerPage - 1);
			else if (WheelScrollMode == 2) { int v = viewLine; if (up) viewBlockB(); else viewBlockF(); moved = v != viewLine; }
			else moved = scrollLines(up ? -Math.Max(WheelScrollStep, 1) : Math.Max(WheelScrollStep, 1));
			// With WheelScrollATLS, a wheel that cannot move jumps to the other end.
			if (!moved && WheelScrollATLS) { if (up) viewBottom(); else viewTop(); }
		}
		#endregion

		#region キー
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				// Claiming these keys makes WinForms deliver them to KeyDown instead of using them
				// to move focus.
				case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Return: return true;
			}
			return base.IsInputKey(keyData);
		}

		private void WMTextViewX_KeyDown(object sender, KeyEventArgs e)
		{
			textBox2.Visible = false;
			// During the wait after an Enter press, an arrow picks a command from
			// ResViewEntCrsClick and ends the Enter sequence.
			if (entTimer.Enabled && useResViewEntCrsCmd)
			{
				// 決定キーに続く十字キー: コマンド
				int d = e.KeyCode == Keys.Up ? 0 : e.KeyCode == Keys.Down ? 1 : e.KeyCode == Keys.Left ? 2 : e.KeyCode == Keys.Right ? 3 : -1;
				if (d >= 0)
				{
					entTimer.Enabled = false;
					entCount = 0;
					e.Handled = true;
					if (enterCrsCmd != null) enterCrsCmd(ResViewEntCrsClick[d]);
					return;
				}
			}
			switch (e.KeyCode)
			{
				case Keys.Up:
					e.Handled = true;
					// In tab select mode the arrow is consumed but does nothing here.
					if (resViewTabSelMode) return;
					if (e.Shift) { viewBlockB(); return; }
					if (!scrollLines(-1))
					{
						if (HistoryTabSelMode != null) HistoryTabSelMode();
						else if (resViewScrollLoop) viewBottom();
					}
					break;
				case Keys.Down:
					e.Handled = true;
					if (resViewTabSelMode) return;
					if (e.Shift) { viewBlockF(); return; }
					if (!scrollLines(1))
					{
						if (nextOkini != null && nextOkini()) return;
						if (resViewScrollLoop) viewTop();
					}
					break;
				case Keys.PageUp: e.Handled = true; pageB(); break;
				case Keys.PageDown: case Keys.Space: e.Handled = true; pageF(); break;
				case Keys.Home: e.Handled = true; viewTop(); break;
				case Keys.End: e.Handled = true; viewBottom(); break;
				case Keys.Left:
					// In page-key mode Left and Right page back and forward, or move half a page
					// with LRScrollLF; otherwise the host handles them.
					if (keyMode == 1 && !resViewTabSelMode) { e.Handled = true; if (LRScrollLF) scrollLines(-LinesPerPage / 2); else pageB(); }
					else if (BtmLeft != null) BtmLeft(e);
					break;
				case Keys.Right:
					if (keyMode == 1 && !resViewTabSelMode) { e.Handled = true; if (LRScrollLF) scrollLines(LinesPerPage / 2); else pageF(); }
					else if (BtmRight != null) BtmRight(e);
					break;
				case Keys.Multiply:
					e.Handled = true;
					keyMode = keyMode == 0 ? 1 : 0;
					if (ScrollMode != null) ScrollMode(keyMode);
					reDraw();
					break;
				case Keys.A:
					// AA マーカー切替（先頭のレス）
					if (e.Control && aaMarkerOnOff != null && getViewPos() > 0) { e.Handled = true; aaMarkerOnOff(this, getViewPos()); }
					break;
			}
		}

		private void WMTextViewX_KeyUp(object sender, KeyEventArgs e)
		{
			// keyClearFlg swallows exactly one key-up.
			if (keyClearFlg) { keyClearFlg = false; e.Handled = true; return; }
			if (e.KeyCode != Keys.Return) return;
			e.Handled = true;
			// 決定キー: entCmdInpWait ms 以内の連打回数でコマンドを選ぶ
			entCount++;
			entTimer.Enabled = false;
			// 待つ回数に達したら（十字キーコマンドを待たないなら）すぐ実行
			if (!useResViewEntCrsCmd && entCount >= Math.Max(entCmdInpWaitCnt, 1)) { entTimer_Tick(null, null); return; }
			// Each press restarts the wait, so the count ends after a quiet interval.
			entTimer.Interval = Math.Max(entCmdInpWait, 50);
			entTimer.Enabled = true;
		}

		private void entTimer_Tick(object sender, EventArgs e)
		{
			entTimer.Enabled = false;
			int n = entCount;
			entCount = 0;
			// A single press opens the center-key menu when it is enabled.
			if (n <= 1 && useCenterKeyMenu && centerKeyMenu != null) { centerKeyMenu(); return; }
			// Four or more presses share ResViewEnt4Click.
			int cmd = n <= 1 ? ResViewEnt1Click : n == 2 ? ResViewEnt2Click : n == 3 ? ResViewEnt3Click : ResViewEnt4Click;
			if (cmd != 0 && enterCrsCmd != null) enterCrsCmd(cmd);
			else if (n <= 1) pageF();
		}
		#endregion

		#region リサイズ
		private void pictureBox1_Resize(object sender, EventArgs e)
		{
			// Ignored during form setup, before init and for sizes under 16 pixels.
			if (formInitWork || viewBMP == null || pictureBox1.Width < 16 || pictureBox1.Height < 16) return;
			if (viewBMP.Width == pictureBox1.Width && viewBMP.Height == pictureBox1.Height) return;
			// Only a width change needs the host to relayout; a height change just needs a new
			// bitmap.
			bool wchg = viewBMP.Width != pictureBox1.Width;
			int pos = getViewPos();
			init();
			if (wchg && resizeV != null && lineTbl.Count > 0)
			{
				resizeV(this, viewBMP.Width - (LeftSpace + RightSpace), VFont);
				// The ViewBlockNo setter redraws, so the redraw below is skipped.
				if (pos > 0) { ViewBlockNo = pos; return; }
			}
			reDraw();
		}
		#endregion
	}
}
