using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Timer = System.Windows.Forms.Timer;

namespace WMListView
{
    /// <summary>
    /// WMListViewX の概要の説明です。
    /// </summary>
    public class WMListViewX : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.Label label3;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        /// <summary>
        /// Public so the host can reach it. printScrollBar keeps its Value equal to viewLine, and
        /// vScrollBar1_ValueChanged turns a change the user makes back into viewLine. Its range
        /// comes from setDatalength.
        /// </summary>
        public System.Windows.Forms.VScrollBar vScrollBar1;
        /// <summary>
        /// The tooltip box. It stays hidden until viewPopupM fills and shows it. viewList,
        /// cursorOut and cursorOut2 hide it again before drawing, and LostFocus hides it too;
        /// KeyDown also hides it when usePopupCloseKey is set.
        /// </summary>
        public System.Windows.Forms.TextBox textBox2;

        /// <summary>
        /// Created in the constructor from this control's Handle. Its MouseWheel event is the route
        /// by which wheel input reaches textView_MouseWheel.
        /// </summary>
        private NWW nww;                          // マウスホイール取得用
        /// <summary>
        /// Static, so every instance shares it; it holds whichever instance ran init last.
        /// </summary>
        public static WMListViewX myForm;
        /// <summary>
        /// Off-screen buffer the same size as pictureBox1. It is null until init. init,
        /// pictureBox1_Resize and columnPrm replace it when the size differs, and every draw method
        /// paints into it before handing it to the picture box.
        /// </summary>
        private Bitmap viewBMP;                   // 描画用バッファ

        #region 外部メソッド＆構造体
        /// <summary>
        /// scroolUp and scrollDown call this with Keys.Up or Keys.Down after each sleep in their
        /// key-repeat loops, to see whether the arrow is still held. scrollPCM also calls it.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern short GetAsyncKeyState(Keys vKey);

        /// <summary>
        /// Called with PM_REMOVE over WM_KEYFIRST..WM_KEYLAST to take pending keyboard messages off
        /// the queue, at most 100 per pass. Key repeats that piled up while the UI thread slept in
        /// a scroll loop are dropped this way and do not start another scroll. Inside the repeat
        /// loops, a message of 0x101 (key up) also ends the hold.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool PeekMessage(ref MSG lpMsg, IntPtr hwnd, int wMsgFilterMin, int wMsgFilterMax, PeekMsgOption wRemoveMsg);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool GetMessage(ref MSG lpMsg, IntPtr hWnd, int wMsgFilterMin, int wMsgFilterMax);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool TranslateMessage(ref MSG lpMsg);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern int DispatchMessage(ref MSG lpMsg);

        /// <summary>
        /// Used only by viewPopupM, which reads the vertical scroll range of textBox2 after its
        /// text is set so the tooltip can be made taller to fit.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern int GetScrollInfo(IntPtr hWnd, int nBar, ref SCROLLINFO lpScrollInfo);

        [DllImport("coredll.dll")]
        private static extern int SetScrollInfo(IntPtr hWnd, int nBar, ref SCROLLINFO lpScrollInfo, bool fRedraw);

        private const int WM_VSCROLL = 0x115;
        private const int WM_HSCROLL = 0x114;
        /// <summary>
        /// Message range passed to every PeekMessage call here, so only keyboard messages are
        /// removed and all other messages stay queued.
        /// </summary>
        private const int WM_KEYFIRST = 0x100;
        private const int WM_KEYLAST = 0x108;
        private const int SB_LINEUP = 0;
        private const int SB_LINEDOWN = 1;
        private const int SB_PAGEUP = 2;
        private const int SB_PAGEDOWN = 3;
        private const int SB_THUMBPOSITION = 4;
        private const int SB_THUMBTRACK = 5;
        private const int SB_TOP = 6;
        private const int SB_BOTTOM = 7;
        private const int SB_ENDSCROLL = 8;
        /// <summary>
        /// SB_VERT selects the vertical bar and SIF_ALL asks GetScrollInfo for every SCROLLINFO
        /// field; viewPopupM uses both.
        /// </summary>
        private const int SB_VERT = 1;
        private const uint SIF_ALL = 0x17;



        /// <summary>
        /// Every call here passes PM_REMOVE, so peeked messages are discarded and not just
        /// inspected.
        /// </summary>
        enum PeekMsgOption : int
        {
            PM_NOREMOVE = 0,
            PM_REMOVE = 1,
        };

        struct POINTAPI
        {
            public int x;
            public int y;
        };

        /// <summary>
        /// Buffer that PeekMessage fills through msgPP. Only its Msg field is read, to spot the
        /// key-up message.
        /// </summary>
        struct MSG
        {
            public int HWnd;
            public int Msg;
            public int WParam;
            public int LParam;
            public int Time;
            public POINTAPI Pt;
        };

        /// <summary>
        /// cbSize must hold Marshal.SizeOf of this struct and fMask must be set before
        /// GetScrollInfo fills it. viewPopupM reads only nMax and nPage.
        /// </summary>
        struct SCROLLINFO
        {
            public uint cbSize;

            public uint fMask;

            public int nMin;

            public int nMax;

            public int nPage;

            public int nPos;

            public int nTrackPos;

        }
        #endregion

        #region delegate
        /// <summary>
        /// KeyDown passes Left and Right key-downs on through BtmLeft and BtmRight with the same
        /// KeyEventArgs; when a field is null the key does nothing here.
        /// </summary>
        public delegate void btmLeft(KeyEventArgs e);
        public btmLeft BtmLeft;

        public delegate void btmRight(KeyEventArgs e);
        public btmRight BtmRight;

        /// <summary>
        /// Invoked to open an item with (key args or null, the item's tag, the 0-based item index,
        /// mode). Mode 0 comes from Enter key-up, a double click and menuItem1; mode 1 comes only
        /// from menuItem2.
        /// </summary>
        public delegate void selItem(KeyEventArgs e, object tag, int index,int mode);
        public selItem SelItem;

        /// <summary>
        /// Receives the tag of the selected item whenever the selection is reported: after a mouse
        /// selection, after a wheel move, after a refresh that finds the control focused, and from
        /// scrollPCM once a key scroll ends.
        /// </summary>
        public delegate void selItemMessage(object obj);
        public selItemMessage SelItemMessage;

        public delegate void keyinput(KeyEventArgs e);
        public keyinput KeyInput;

        /// <summary>
        /// Called on a long press (release 1000 ms or more after the press) when useCenterKeyMenu
        /// is true. It then replaces the HistoryPanel context menu.
        /// </summary>
        public delegate void centerKeyMenuDG();
        public centerKeyMenuDG centerKeyMenu;
        #endregion
        public bool scrollEV = false;  // 慣性スクロール中か

        #region 初期化
        /// <summary>
        /// The context menu appears only on a long press released while the item selected at the
        /// press is still selected. useCenterKeyMenu must be false and SelItem must be set.
        /// </summary>
        public bool HistoryPanel=false;      //クリック時にコンテキストメニューを表示するか
        public bool useCenterKeyMenu = false;   //決定キーメニュー（右メニュー）を使用するか

        /// <summary>
        /// Builds the child controls and hooks wheel input but allocates no bitmap. Until init
        /// runs, drawing calls have nothing to draw into and resize events are ignored.
        /// </summary>
        public WMListViewX()
        {
            this.SuspendLayout();
            InitializeComponent();
            this.ResumeLayout();

            // Far alignment right-aligns the number, res and aqu columns. Titles are drawn without
            // this format, so they keep the default left alignment.
            lvStringFormat.Alignment = StringAlignment.Far;
            lvStringFormat.LineAlignment = StringAlignment.Near;

            // Reading Handle here makes sure the window handle exists before NWW is given it.
            nww = new NWW(this.Handle);                // ハンドルを取得させる
            nww.MouseWheel += new NWW.MouseWheelEVH(textView_MouseWheel);      
                                             
        }

        /// <summary>
        /// Stops the timer that reports selections. It clears scrollBtnDown so that a key-repeat
        /// loop would leave its while loop, waits up to one second for btmThread and aborts it if
        /// the field is still set. It then frees the bitmap and the three fonts.
        /// </summary>
        ~WMListViewX()
        {
            scrollPCTimer.Enabled = false;
            scrollPCTimer.Dispose();

            if (btmThread != null)
            {
                scrollBtnDown = false;
                btmThread.Join(1000);
                if (btmThread != null)
                {
                    btmThread.Abort();
                }
            }

            if (viewBMP != null) viewBMP.Dispose();
            TextFont1.Dispose();
            TextFont2.Dispose();
            TextFont3.Dispose();
        }

        /// <summary>
        /// Must run after the control has its final size and before data is shown. It sizes viewBMP
        /// to pictureBox1, derives the row metrics, lays out the columns and hooks scrollPCM to
        /// scrollPCTimer. Last, it clears resizeFlg so that later resizes are handled.
        /// </summary>
        public void init()
        {
            myForm = this;

            if (viewBMP != null)
            {
                viewBMP.Dispose();
            }

            if (viewBMP != null)
            {
                viewBMP.Dispose();
                delGe.PBox_setPBoxImage(pictureBox1, null);
            }
            viewBMP = new Bitmap(
                pictureBox1.Width,
                pictureBox1.Height);
            Graphics g = Graphics.FromImage(viewBMP);
            g.Clear(LVbackcolor1);
            // Row height is the measured height of one kanji in TextFont2. Example: charHight 12
            // and recordLine 2 give recordHight 24; with 3 px of padding on each side,
            // recordHightP is 30.
            charHight = (int)g.MeasureString( "漢",TextFont2).Height;
            recordHight = charHight * recordLine;
            recordHightP = recordHight + recordHightAki * 2;
            g.Dispose();
            // Integer division counts only full rows. A 355 px high picture box with recordHightP
            // 30 gives 11.
            recParLine = pictureBox1.Height / recordHightP;
            columnAutoSize();

            // Once a key scroll finishes, scrollPCM runs after this interval to report the
            // selection and arm the tooltip. scroolUp and scrollDown re-enable the timer at their
            // end.
            scrollPCTimer.Interval = 70;
            scrollPCTimer.Tick += new EventHandler(scrollPCM);
            scrollPCTimer.Enabled = false;

            // Until this point pictureBox1_Resize returns at once, so resize events allocate no
            // bitmap and lay out no columns before init.
            resizeFlg = false;
        }

        //PC側時の簡便呼び出しの為の変数
        public bool UseIcon = true;
        public bool UseResI = true;
        public bool UseGetI = true;

        /// <summary>
        /// Single message buffer reused by every PeekMessage call.
        /// </summary>
        private MSG msgPP = new MSG();

        /// <summary>
        /// The item collection this control draws. Hosts fill it through Data and then call view or
        /// viewUpdate to show it.
        /// </summary>
        private WMListItems listviewXitems = new WMListItems();
        public WMListItems Data
        {
            get { return listviewXitems; }
        }

        /// <summary>
        /// 1-based index into Data, so the selected item is Data.Item(selectIndex - 1). It is -1
        /// after dataclear or when view finds no items, and the move code keeps it equal to
        /// viewLine + cursorPos.
        /// </summary>
        public int selectIndex = -1;                // カーソル位置
        /// <summary>
        /// Blank pixels above and below the text of each row; recordHightP = recordHight + 2 *
        /// recordHightAki.
        /// </summary>
        private int recordHightAki = 3;             // レコード開け
        private int recordHightP = 32;              // レコード高さ（Font+上下3ピクセル、リストビュー用）
        public int recordHight = 32;                // レコード高さ（Font、リストビュー用）
        private int charHight = 32;                 // 文字の高さ
        /// <summary>
        /// When greater than 1, listMode 0 rows also draw resup and power on a second line, under
        /// the res and aqu columns.
        /// </summary>
        public int recordLine = 1;                  // １レコード当たりのデータ行数
        /// <summary>
        /// Rows per page as last computed by init or setBrush. Many methods instead compute a local
        /// value from the current picture box height; mouse drag and inertial scrolling use this
        /// field.
        /// </summary>
        private int recParLine = 5;                 // 画面に表示されるデータ行

        /// <summary>
        /// TextFont1 draws the number, res and aqu columns. TextFont2 draws the titles and sets the
        /// row height, and TextFont3 draws the second-line values. The finalizer disposes all
        /// three.
        /// </summary>
        public Font TextFont1 = new Font("ＭＳ Ｐゴシック", 8, FontStyle.Regular);
        public Font TextFont2 = new Font("ＭＳ Ｐゴシック", 7, FontStyle.Bold);
        public Font TextFont3 = new Font("ＭＳ Ｐゴシック", 7, FontStyle.Bold);
        public Color LVbackcolor1 = Color.GhostWhite;
        public Color LVbackcolor2 = Color.Lavender;
        public Color LVtextcolor1 = Color.Black;
        public Color LVtextcolor2 = Color.Red;

        /// <summary>
        /// In the drawing code brush3 fills the cursor band and brush4 draws text on it. brush5
        /// paints the alternate row backgrounds, and cursorOut uses brush6 for the other rows.
        /// setBrush rebuilds brush1, brush2, brush5 and brush6 from the colour fields; the other
        /// brushes keep their initial colours.
        /// </summary>
        public SolidBrush brush1 = new SolidBrush(Color.Black);     // 文字色１
        public SolidBrush brush2 = new SolidBrush(Color.Red);       // 文字色２
        public SolidBrush brush3 = new SolidBrush(SystemColors.Highlight);   // 選択文字色
        public SolidBrush brush4 = new SolidBrush(SystemColors.HighlightText);// 選択カーソル背景色
        public SolidBrush brush5 = new SolidBrush(Color.Lavender);          // 背景２
        public SolidBrush brush6 = new SolidBrush(Color.GhostWhite);          // 背景１
        public SolidBrush brush7 = new SolidBrush(SystemColors.InactiveCaption);// フォーカス外れ時カーソル背景色
        public SolidBrush brush8 = new SolidBrush(SystemColors.InactiveCaptionText);// フォーカス外れ時カーソル文字色

        /// <summary>
        /// Rows whose item color is nonzero draw their text with brush9. In viewList, brush10 and
        /// brush11 draw the resup and power values of color-0 rows.
        /// </summary>
        public SolidBrush brush9 = new SolidBrush(Color.Red);       // 文字色３ 非アクティブ
        public SolidBrush brush10 = new SolidBrush(Color.DeepPink);   // レス数用 非アクティブ
        public SolidBrush brush11 = new SolidBrush(Color.RoyalBlue);  // POW用   非アクティブ

        public SolidBrush brushCK = new SolidBrush(Color.Red);       // 文字色３ 非アクティブ

        /// <summary>
        /// Indexed by an item's imageNo; a negative imageNo draws no icon. When statusMark[0] is
        /// set, its width becomes c11width.
        /// </summary>
        public Bitmap[] statusMark = new Bitmap[12];              // 0リプ 1画像 2音楽 3動画 4その他 5自身 6ニュース 7鯖落ち
        private Timer scrollPCTimer = new Timer();

        /// <summary>
        /// Key-repeat timing in milliseconds. The first step waits scrollWaitFst. Later steps wait
        /// w3, which starts at scrollWait and drops by scrollWaitAcc each step until it is no
        /// longer above scrollWaitMin. With the defaults the waits are 200, then 200, 160, 120, 80,
        /// 40, then 20 for every further step.
        /// </summary>
        public int scrollWait = 200;            // 次のスクロールまでの感覚（ミリ秒）
        public int scrollWaitFst = 200;         // 最初のページ遷移ウェイト
        public int scrollWaitAcc = 40;          // このspeedでどんどん速く
        public int scrollWaitMin = 20;          // 次のスクロールまでの最速ミリ秒

        public Color LVcursorcolor = SystemColors.Highlight; // カーソル帯の色

        /// <summary>
        /// When true the header layout uses colWidth[0..3]; when false it uses colWidth[4..7].
        /// </summary>
        public bool TateFlg = true;             // 横ならTrue

        public bool inertialScroll = true;      //オートスクロールするか
        /// <summary>
        /// inertialScrollCF is the friction taken from the speed on every tick, five or fifteen
        /// times over at higher speeds. inertialScrollAC scales each drag distance, as a
        /// percentage, before it is added to the speed.
        /// </summary>
        public int inertialScrollCF = 5;        //慣性の抵抗、小さくすると止まらない
        public int inertialScrollAC = 100;       //POWの何%か POWが少ないときはここだけが頼りですわよ

        /// <summary>
        /// Delay before the tooltip appears once the cursor settles on an item whose title is too
        /// wide.
        /// </summary>
        public int listPopupTime = 1700;                     // ツールチップが出るまでの時間
        public bool usePopup = false;                         // ツールチップを表示するか
        public bool usePopupCloseKey = false;        // ツールチップを消すとき すぐに消すか choice

        /// <summary>
        /// Two sets of four header widths, chosen by TateFlg. columnAutoSize overwrites the active
        /// set from the font metrics, and columnPrm reads it.
        /// </summary>
        public int[] colWidth = new int[8] 
            {
                60, 285, 45, 45, 
                70,540,60,60
            };     // 列幅

        private StringFormat lvStringFormat = new StringFormat();

        /// <summary>
        /// Stays true until init finishes.
        /// </summary>
        private bool resizeFlg = true;

        private SCROLLINFO lpScrollInfoY = new SCROLLINFO();

        /// <summary>
        /// Height of one line of tooltip text, measured by setPopupFontSize; viewPopupM sizes the
        /// box in multiples of it.
        /// </summary>
        private int popupFontHeight = 15;       //ツールチップの文字の高さ
        #endregion

        #region 描画関係

        /// <summary>
        /// Call this after changing the colour, font or recordLine fields. It rebuilds four brushes
        /// and remeasures the row height. viewBMP must already exist, because a Graphics is made
        /// from it outside any try block.
        /// </summary>
        public void setBrush()
        {
            brush1 = new SolidBrush(LVtextcolor1);               // 文字色１
            brush2 = new SolidBrush(LVtextcolor2);
            brush5 = new SolidBrush(LVbackcolor2);               // 背景２
            brush6 = new SolidBrush(LVbackcolor1);               // 背景１
            Graphics g = Graphics.FromImage(viewBMP);
            g.Clear(LVbackcolor1);
            charHight = (int)g.MeasureString("漢", TextFont2).Height;
            recordHight = charHight * recordLine;
            recordHightP = recordHight + recordHightAki * 2;
            g.Dispose();
            // Rows per page and the column layout are refreshed only when the picture box is wider
            // than 10 px.
            if (pictureBox1.Width > 10)
            {
                recParLine = pictureBox1.Height / recordHightP;
                columnAutoSize();
            }
        }
        #region クロスアクセス用
        /// <summary>
        /// These helpers read or change a picture box through Control.Invoke. The work runs on the
        /// thread that owns the box, and the caller waits for the result. Many routines here call
        /// picBoxHeightGet to get the height for their rows-per-page count.
        /// </summary>
        private delegate void picBoxImadeSetDG(PictureBox pictBox, Bitmap bmp);
        private static picBoxImadeSetDG picBoxImadeSetD
            = new picBoxImadeSetDG(picBoxImadeSetM);
        public static void picBoxImadeSet(PictureBox pictBox, Bitmap bmp)
        {
            pictBox.Invoke(picBoxImadeSetD, new object[] { pictBox, bmp });
        }
        private static void picBoxImadeSetM(PictureBox pictBox, Bitmap bmp)
        {
            pictBox.Image = bmp;
            pictBox.Update();
        }

        private delegate void picBoxUpdateDG(PictureBox pictBox);
        private static picBoxUpdateDG picBoxUpdateD
            = new picBoxUpdateDG(picBoxUpdateM);
        public static void picBoxUpdate(PictureBox pictBox)
        {
            pictBox.Invoke(picBoxUpdateD, new object[] { pictBox });
        }
        private static void picBoxUpdateM(PictureBox pictBox)
        {
            pictBox.Update();
        }

        private delegate int picBoxHeightGetDG(PictureBox pictBox);
        private static picBoxHeightGetDG picBoxWidthGetD
            = new picBoxHeightGetDG(picBoxWidthGetM);
        /// <summary>
        /// The boxed int that Invoke returns is cast back to int.
        /// </summary>
        public static int picBoxWidthGet(PictureBox pictBox)
        {
            return (int)pictBox.Invoke(picBoxWidthGetD, new object[] { pictBox });
        }
        private static int picBoxWidthGetM(PictureBox pictBox)
        {
            return pictBox.Width;
        }
        private static picBoxHeightGetDG picBoxHeightGetD
            = new picBoxHeightGetDG(picBoxHeightGetM);
        public static int picBoxHeightGet(PictureBox pictBox)
        {
            return (int)pictBox.Invoke(picBoxHeightGetD, new object[] { pictBox });
        }
        private static int picBoxHeightGetM(PictureBox pictBox)
        {
            return pictBox.Height;
        }
        #endregion
        // タイトルとリスト欄のカラム情報設定
        public void setTitleHeaderStr(string str)
        {
            // label2 is the header of the title column.
            label2.Text = str;
        }

        // スクロールバーの書き換え
        public void setDatalength()
        {
            int lpn = picBoxHeightGet(pictureBox1) / recordHightP;
            int d = Data.Count;
            if (d < lpn)
            {
                d = 9;
            }
            else
            {
                d = d - lpn + 9;
            }
            delGe.SetMVVScrollBar(vScrollBar1, d);
        }

        // クリアー
        public void dataclear()
        {
            // Resets the selection and the remembered cursor row but leaves the bitmap as drawn.
            // clear does the opposite: it blanks the bitmap and keeps selectIndex.
            listviewXitems.clear();
            selectIndex = -1;
            cursorPosBak = 0;
        }
        
        // 新規にデータをセット
        public void clear()
        {
            // Blanks the bitmap only when it exists, so calling this before init just empties the
            // list.
            listviewXitems.clear();
            if (viewBMP != null)
            {
                Graphics g = Graphics.FromImage(viewBMP);
                g.Clear(LVbackcolor1);
                g.Dispose();
                delGe.PBox_setPBoxImage(pictureBox1, viewBMP);
            }
        }

        // 選択された番号にカーソル位置を変更する
        public void viewItem(string label)
        {
            if (listviewXitems.Items.Count == 0)
            {
                return;
            }

            bool f = false; int n = 0;
            foreach (WMListItem i in listviewXitems.Items)
            {
                n++;
                if (i.Title == label)
                {
                    f = true;
                    break;
                }
            }
            if (f == false)
            {
                n = 1;
            }

            int recParLine = picBoxHeightGet(pictureBox1) / recordHightP;  
            selectIndex = n;
            if (selectIndex < 1)
            {
                selectIndex = listviewXitems.Count;
            }
            // Pages are aligned to multiples of the row count. Example: 11 rows and n = 25 give b
            // = 2, viewLine 22 and cursorPos 3.
            int b = (selectIndex - 1) / recParLine;
            viewLine = recParLine * b;
            cursorPos = selectIndex - viewLine;

            viewList();
            printScrollBar();
        }

        // カーソルポジを変更する
        public void setCursorPos(int pos)
        {
            // A pos from 1 to the item count puts the cursor on that item's page, aligned as in
            // viewItem. Any other value (0, negative or past the end) moves to the top. Only the
            // scroll bar is updated here; the caller must redraw.
            if (pos <= Data.Items.Count)
            {
                if (pos > 0)
                {
                    selectIndex = pos;
                    int recParLine = picBoxHeightGet(pictureBox1) / recordHightP;
                    int b = (selectIndex - 1) / recParLine;
                    viewLine = recParLine * b;
                    cursorPos = selectIndex - viewLine;
                }
                else
                {
                    viewLine = 0;
                    selectIndex = 1;
                    cursorPos = 1;
                    cursorPosBak = 0;
                }
            }
            else
            {
                viewLine = 0;
                selectIndex = 1;
                cursorPos = 1;
                cursorPosBak = 0;
            }
            printScrollBar();
        }

        // 非同期画面更新
        public void viewUpdate()
        {
            // Only one asynchronous refresh can be pending. While viewUpdateThread is set, further
            // calls return without doing anything, and viewUpdateMM clears the field when it
            // finishes.
            if (viewUpdateThread != null) return;
            viewUpdateThread = new Thread(new System.Threading.ThreadStart(viewUpdateM));
            viewUpdateThread.Start();
            Application.DoEvents();
        }
         
        public void viewUpdateM()
        {
            // Runs on the worker thread and passes the real work to the control's thread through
            // Invoke.
            this.Invoke(new viewUpdateDG(viewUpdateMM));
        }
        private delegate void viewUpdateDG();

        // 同期画面更新
        public void viewUpdateMM()
        {
            // Redraws while keeping the current position where possible. An empty list goes to
            // view, which blanks the bitmap. Otherwise the columns and row metrics are refreshed,
            // the selection is pulled back if the list shrank, and the page is redrawn. If
            // delGe.UC_getUCFocus(this) is true the selection is then reported; if not, the cursor
            // is repainted in inactive colours. Errors are swallowed, and viewUpdateThread is
            // cleared in either case.
            try
            {
                if (listviewXitems.Count == 0)
                {
                    view();
                    viewUpdateThread = null;
                    return;
                }
                columnPrm();

                Graphics g = Graphics.FromImage(viewBMP);
                g.Clear(LVbackcolor1);
                charHight = (int)g.MeasureString("漢", TextFont2).Height;
                recordHight = charHight * recordLine;
                recordHightP = recordHight + recordHightAki * 2;
                g.Dispose();

                // The list shrank below the selection, so the selection moves near the end and
                // cursorPos is kept. Example: cursorPos 5 and a list cut to 20 items give
                // selectIndex 19 and viewLine 14. If viewLine would be negative, the cursor goes
                // to row 1 instead.
                if (selectIndex > Data.Items.Count)
                {
                    selectIndex = Data.Items.Count - 1;
                    int recParLine = picBoxHeightGet(pictureBox1) / recordHightP;
                    viewLine = selectIndex - cursorPos;
                    if (viewLine < 0)
                    {
                        cursorPos = 1;
                        viewLine = selectIndex - cursorPos;
                    }
                }
                else
                {
                    if (cursorPos == 0)
                    {
                        cursorPos = 1;
                    }
                    selectIndex = viewLine + cursorPos;
                }

                viewList();

                if (delGe.UC_getUCFocus(this))
                {   // アクティブ
                    if ((selectIndex > 0) && (selectIndex <= Data.Items.Count) && (SelItemMessage != null))
                    {
                        SelItemMessage(Data.Item(selectIndex - 1).tag);
                    }
                }
                else
                {
                    cursorOut2();
                }
                printScrollBar();
            }
            catch { }
            viewUpdateThread = null;
        }

        /// <summary>
        /// Full redisplay after new data. It refreshes the metrics and rebuilds the position from
        /// scratch so the previous selectIndex lands on its page. It then repaints and either
        /// reports the selection or repaints the cursor inactive, depending on
        /// delGe.UC_getUCFocus(this). With no items it sets selectIndex to -1 and clears the bitmap
        /// without giving it to the picture box.
        /// </summary>
        public void view()
        {
            if (viewBMP == null)
            {
                return;
            }
            if (listviewXitems.Count > 0)
            {
                columnPrm();
                Graphics g = Graphics.FromImage(viewBMP);
                g.Clear(LVbackcolor1);
                charHight = (int)g.MeasureString("漢", TextFont2).Height;
                recordHight = charHight * recordLine;
                recordHightP = recordHight + recordHightAki * 2;
                g.Dispose();

                // Resetting to the top first gives setCursorPos a clean start, and setCursorPos
                // then places the old selection. Example: an old selectIndex of 25 with 11 rows
                // gives viewLine 22 and cursorPos 3. An old value of -1, or one past the end,
                // leaves the top row selected.
                viewLine = 0;
                int a = selectIndex;
                selectIndex = 1;
                cursorPos = 1;
                cursorPosBak = 0;
                setCursorPos(a);
                viewList();

                if (delGe.UC_getUCFocus(this))
                {   // アクティブ
                    if ((selectIndex > 0) && (SelItemMessage != null))
                    {
                        SelItemMessage(Data.Item(selectIndex - 1).tag);
                    }
                    return;
                }
                else
                {
                    cursorOut2();
                    return;
                }
            }
            else
            {
                selectIndex = -1;
                Graphics g = Graphics.FromImage(viewBMP);
                g.Clear(LVbackcolor1);
                g.Dispose();
            }
        }

        /// <summary>
        /// Repaints every visible row, starting at item viewLine, into viewBMP and shows the
        /// result. Any pending tooltip is cancelled first. The cursor row is drawn highlighted, and
        /// its item index and text bottom are saved for the tooltip.
        /// </summary>
        public void viewList()
        {
            if (viewPopupTimer != null)
            {
                viewPopupTimer.Enabled = false;
                viewPopupTimer.Dispose();
                viewPopupTimer = null;
            }

            if (delGe.TB_getVis(textBox2))
            {
                delGe.TB_setVis(textBox2, false);
            }

            if (listviewXitems.Count < 1)
            {
                return;
            }

            // viewList, cursorOut and cursorOut2 share viewworkFlg: while one of them is drawing,
            // another call returns at once without drawing. The flag is cleared after the finally
            // block, so a swallowed exception does not leave it set.
            if (viewworkFlg)
            {
                return;
            }
            viewworkFlg = true;

            int vl = viewLine;
            int vbw = delGe.PBox_getPBoxWidth(pictureBox1);
            int vbh = delGe.PBox_getPBoxHeight(pictureBox1);
            int ch = recordHight;
            if (ch > 24) ch = 24;
            SolidBrush brushT = null;
            SolidBrush brushTN = null;
            SolidBrush brushTNN = null;
            int vtscy = 0;
            // The column rectangles are built once, and only their Y moves from row to row. The
            // second-line rectangles r31 and r41 start 15 px further left, are 15 px wider and
            // begin charHight + 1 below the first line.
            Rectangle rect = new Rectangle(0, 0, vbw, recordHightP);
            Rectangle r1 = new Rectangle(c11pos, 0, c12width, recordHight);
            Rectangle r2 = new Rectangle(c2pos, 0, c2width, recordHight);
            Rectangle r3 = new Rectangle(c3pos, 0, c3width, recordHight);
            Rectangle r31 = new Rectangle(c3pos - 15, charHight + 1, c3width + 15, recordHight - (charHight + 1));
            Rectangle r4 = new Rectangle(c4pos, 0, c4width, recordHight);
            Rectangle r41 = new Rectangle(c4pos - 15, charHight + 1, c4width + 15, recordHight - (charHight + 1));

            Graphics g = null;

            try
            {
                if (g != null)
                {
                    g.Dispose();
                }
                g = null;

                g = Graphics.FromImage(viewBMP);
                g.Clear(LVbackcolor1);

                if (cursorPos == 0)
                {
                    cursorPos = 1;
                }

                // i1 is the row's top in pixels, starting 2 px down. i2 is the 1-based row number
                // that is compared with cursorPos, and vl is the item index.
                int i2 = 1; int i1 = 2;
                WMListItem li;
                bool acflg = true;
                // A row is drawn while its top is inside the picture box, so a partly visible last
                // row is drawn too. Example: height 355 and pitch 30 give tops 2, 32 ... 332,
                // which is twelve rows, while the rows-per-page count is 11.
                while (i1 < vbh)
                {
                    if (vl >= listviewXitems.Count) break;
                    li = listviewXitems.Item(vl);

                    rect.Y = i1;                    // 背景の場所を指定する
                    // Cursor row: the band uses brush3 and all text uses brush4. acflg is reset so
                    // the next coloured row picks brush9 again.
                    if (i2 == cursorPos)
                    {
                        acflg = true;
                        g.FillRectangle(brush3, rect);
                        brushT = brush4;
                        brushTN = brush4;
                        brushTNN = brush4;
                        viewPopupLineNo = vl;
                        viewPopupyPos = i1 + recordHightAki + recordHight;
                    }
                    else
                    {
                        // acflg only avoids reassigning the same brushes. Every row with a nonzero
                        // color ends up with brush9 text: a preceding color-0 or cursor row sets
                        // acflg, and a preceding coloured row has already left brush9 in place.
                        if (li.color == 0)
                        {
                            acflg = true;
                            brushT = brush1;
                            brushTN = brush10;
                            brushTNN = brush11;
                        }
                        else
                        {
                            if (acflg)
                            {
                                acflg = false;
                                brushT = brush9;
                                brushTN = brush10;
                                brushTNN = brush11;
                            }
                        }

                        // Even item indexes get the brush5 band, and odd ones keep the
                        // LVbackcolor1 clear colour. The choice follows the item index, so the
                        // stripes stay with their items while scrolling.
                        if ((vl % 2) == 0)
                        {
                            g.FillRectangle(brush5, rect);      // 交互の背景色で塗る
                        }
                    }

                    vtscy = r1.Y = r2.Y = r3.Y = r4.Y = (i1 + recordHightAki);
                    r31.Y = r41.Y = (i1 + recordHightAki + charHight + 1);
                    // listMode 0 is the four-column layout. Any other value draws only the title,
                    // inset 8 px on each side of the title column.
                    if (listMode == 0)
                    {
                        if (li.imageNo >= 0)
                        {   // ついてたら挿入
                            g.DrawImage(statusMark[li.imageNo], 0, vtscy);
                        }

                        if (li.color == 0)
                        {   // これは２行表示で・・
                            g.DrawString(li.no, TextFont1, brushT, r1, lvStringFormat);
                            g.DrawString(li.Title, TextFont2, brushT, r2);
                        }
                        else
                        {   // これは２行表示で・・
                            g.DrawString(li.no, TextFont1, brushT, r1, lvStringFormat);
                            g.DrawString(li.Title, TextFont2, brushT, r2);
                        }
                        g.DrawString(li.res, TextFont1, brushT, r3, lvStringFormat);
                        g.DrawString(li.aqu, TextFont1, brushT, r4, lvStringFormat);
                        // Second line: resup under res and power under aqu, drawn with brushTN and
                        // brushTNN.
                        if (recordLine > 1)
                        {
                            g.DrawString(li.resup, TextFont3, brushTN, r31, lvStringFormat);
                            g.DrawString(li.power, TextFont3, brushTNN, r41, lvStringFormat);
                        }
                    }
                    else
                    {
                        if (li.color == 0)
                        {
                            g.DrawString(li.Title, TextFont2, brushT,
                                new Rectangle(
                                    c2pos+8, i1 + recordHightAki,
                                    c2width-16, recordHight));
                        }
                        else
                        {
                            g.DrawString(li.Title, TextFont2, brushT,
                                new Rectangle(
                                    c2pos + 8, i1 + recordHightAki,
                                    c2width - 16, recordHight));
                        }
                    }
                    i1 += recordHightP;
                    vl++;
                    i2++;
                }

                // The Graphics is disposed and nulled before the image is handed over, so the
                // finally block does not dispose it a second time.
                g.Dispose();
                g = null;
                delGe.PBox_setPBoxImage(pictureBox1, viewBMP);
                // Remembered so that cursorOut knows which row to repaint as a normal row on the
                // next cursor move.
                cursorPosBak = cursorPos;
            }
            catch { }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                }
                g = null;
            }
            viewworkFlg = false;
        }
                
        /// <summary>
        /// Moves the highlight within the current page without redrawing the whole list. It
        /// repaints the row in cursorPosBak as a normal row, then draws the row at cursorPos
        /// highlighted. It relies on viewLine being unchanged since the last full draw, so callers
        /// use it only when the move stays on the same page.
        /// </summary>
        public void cursorOut()
        {
            if (viewPopupTimer != null)
            {
                viewPopupTimer.Enabled = false;
                viewPopupTimer.Dispose();
                viewPopupTimer = null;
            }

            if (delGe.TB_getVis(textBox2))
            {
                delGe.TB_setVis(textBox2, false);
            }

            if (cursorPos < 1)
            {
                return;
            }

            if (listviewXitems.Items.Count < 1)
            {
                return;
            }

            if (viewworkFlg)
            {
                return;
            }
            viewworkFlg = true;

            Graphics g = null;
            try
            {
                g = Graphics.FromImage(viewBMP);
                int vbw = viewBMP.Width;
                int vbh = viewBMP.Height;
                int ch = recordHight;
                if (ch > 24) ch = 24;

                #region バック Highlight は解除

                int j, k;
                 
                // A cursorPosBak of 0 means no row is highlighted yet, so nothing is erased.
                if (cursorPosBak > 0)
                {
                    j = cursorPosBak + viewLine-1;
                    if (j < listviewXitems.Items.Count )
                    {
                        // The top of 1-based row r is recordHightP * (r - 1) + recordHightAki, and
                        // text starts recordHightAki below that. Example: pitch 30 and row 4 give
                        // 93, with the text drawn at 96.
                        k = recordHightP * (cursorPosBak - 1) + recordHightAki;
                        // This method paints both stripe colours explicitly, brush5 for even item
                        // indexes and brush6 for odd ones, so the old highlight band is covered
                        // whatever the row.
                        if ((j % 2) == 0)
                        {
                            g.FillRectangle(brush5, new Rectangle(0, k, vbw, recordHightP));
                        }
                        else
                        {
                            g.FillRectangle(brush6, new Rectangle(0, k, vbw, recordHightP));
                        }
                        if (listMode == 0)
                        {
                            if (listviewXitems.Item(j).imageNo >= 0)
                            {   // ついてたら挿入
                                g.DrawImage(statusMark[listviewXitems.Item(j).imageNo], c1pos, k + recordHightAki);
                            }

                            if (listviewXitems.Item(j).color == 0)
                            {
                                brushT = brush1;
                                brushTN = brush10;
                                brushTNN = brush11;
                                g.DrawString(listviewXitems.Item(j).no, TextFont1, brushT,
                                    new Rectangle(
                                        c11pos, k + recordHightAki,
                                        c12width, recordHight),
                                        lvStringFormat);
                                g.DrawString(listviewXitems.Item(j).Title, TextFont2, brushT,
                                    new Rectangle(
                                        c2pos, k + recordHightAki,
                                        c2width, recordHight));
                            }
                            else
                            {
                                brushT = brush9;
                                brushTN = brush9;
                                brushTNN = brush9;
                                g.DrawString(listviewXitems.Item(j).no, TextFont1, brushT,
                                    new Rectangle(
                                        c11pos, k + recordHightAki,
                                        c12width, recordHight),
                                        lvStringFormat);
                                g.DrawString(listviewXitems.Item(j).Title, TextFont2, brushT,
                                    new Rectangle(
                                        c2pos, k + recordHightAki,
                                        c2width, recordHight));
                            }
                            g.DrawString(listviewXitems.Item(j).res, TextFont1, brushT,
                                new Rectangle(
                                    c3pos, k + recordHightAki,
                                    c3width, recordHight),
                                    lvStringFormat);

                            g.DrawString(listviewXitems.Item(j).aqu, TextFont1, brushT,
                                new Rectangle(
                                    c4pos, k + recordHightAki,
                                    c4width, recordHight),
                                    lvStringFormat);

                            if (recordLine > 1)
                            {
                                g.DrawString(listviewXitems.Item(j).resup, TextFont3, brushTN,
                                    new Rectangle(
                                        c3pos - 15, k + recordHightAki + charHight + 1,
                                        c3width + 15, recordHight - (charHight + 1)),
                                        lvStringFormat);
                                g.DrawString(listviewXitems.Item(j).power, TextFont3, brushTNN,
                                    new Rectangle(
                                        c4pos - 15, k + recordHightAki + charHight + 1,
                                        c4width + 15, recordHight - (charHight + 1)),
                                        lvStringFormat);
                            }
                        }
                        else
                        {
                            if (listviewXitems.Item(j).color == 0)
                            {
                                brushT = brush1;
                                g.DrawString(listviewXitems.Item(j).Title, TextFont2, brushT,
                                    new Rectangle(
                                        c2pos+8, k + recordHightAki,
                                        c2width-16, recordHight));
                            }
                            else
                            {
                                brushT = brush9;
                                g.DrawString(listviewXitems.Item(j).Title, TextFont2, brushT,
                                    new Rectangle(
                                        c2pos + 8, k + recordHightAki,
                                        c2width - 16, recordHight));
                            }
                        }
                    }
                }
                #endregion
                // If the cursor row points past the last item, the last item is used instead, and
                // cursorPos (and viewLine if needed) is recomputed from it.
                j = cursorPos + viewLine - 1;
                if (j >= listviewXitems.Items.Count)
                {
                    j = listviewXitems.Items.Count - 1;
                    cursorPos = j - viewLine;
                    if (cursorPos < 1)
                    {
                        viewLine = viewLine + cursorPos-1;
                        cursorPos = 1;
                    }
                }
                // The new cursor band uses brush3, and every text on it uses brush4.
                k = recordHightP * (cursorPos - 1) + recordHightAki;
                g.FillRectangle(brush3, new Rectangle(0, k, vbw, recordHightP));

                if (listMode == 0)
                {
                    if (listviewXitems.Item(j).imageNo >= 0)
                    {   // ついてたら挿入
                        g.DrawImage(statusMark[listviewXitems.Item(j).imageNo], c1pos, k + recordHightAki);
                    }

                    if (listviewXitems.Item(j).color == 0)
                    {

                        g.DrawString(listviewXitems.Item(j).no, TextFont1, brush4,
                            new Rectangle(
                                c11pos, k + recordHightAki,
                                c12width, recordHight),
                                lvStringFormat);
                        g.DrawString(listviewXitems.Item(j).Title, TextFont2, brush4,
                            new Rectangle(
                                c2pos, k + recordHightAki,
                                c2width, recordHight));
                    }
                    else
                    {
                        g.DrawString(listviewXitems.Item(j).no, TextFont1, brush4,
                            new Rectangle(
                                c11pos, k + recordHightAki,
                                c12width, recordHight),
                                lvStringFormat);
                        g.DrawString(listviewXitems.Item(j).Title, TextFont2, brush4,
                            new Rectangle(
                                c2pos, k + recordHightAki,
                                c2width, recordHight));
                    }
                    g.DrawString(listviewXitems.Item(j).res, TextFont1, brush4,
                        new Rectangle(
                            c3pos, k + recordHightAki,
                            c3width, recordHight),
                            lvStringFormat);

                    g.DrawString(listviewXitems.Item(j).aqu, TextFont1, brush4,
                        new Rectangle(
                            c4pos, k + recordHightAki,
                            c4width, recordHight),
                            lvStringFormat);
                    if (recordLine > 1)
                    {
                        g.DrawString(listviewXitems.Item(j).resup, TextFont3, brush4,
                            new Rectangle(
                                c3pos - 15, k + recordHightAki + charHight + 1,
                                c3width + 15, recordHight - (charHight + 1)),
                                lvStringFormat);
                        g.DrawString(listviewXitems.Item(j).power, TextFont3, brush4,
                            new Rectangle(
                                c4pos - 15, k + recordHightAki + charHight + 1,
                                c4width + 15, recordHight - (charHight + 1)),
                                lvStringFormat);
                    }
                }
                else
                {
                    if (listviewXitems.Item(j).color == 0)
                    {
                        g.DrawString(listviewXitems.Item(j).Title, TextFont2, brush4,
                            new Rectangle(
                                c2pos+8, k + recordHightAki,
                                c2width-16, recordHight));
                    }
                    else
                    {
                        g.DrawString(listviewXitems.Item(j).Title, TextFont2, brush4,
                            new Rectangle(
                                c2pos + 8, k + recordHightAki,
                                c2width - 16, recordHight));
                    }
                }

                // Saved for viewPopup and viewPopupM: the 0-based item index, and the y just below
                // the row's text.
                viewPopupLineNo = j;
                viewPopupyPos = k + recordHightAki + recordHight;

                g.Dispose();
                g = null;

                delGe.PBox_setPBoxImage(pictureBox1, viewBMP);

            }
            catch { }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                    g = null;
                }
            }
            
            // Also updated after a swallowed exception, so the next call erases this row.
            cursorPosBak = cursorPos;

            viewworkFlg = false;
        }
        
        /// <summary>
        /// Repaints only the cursor row, in colours chosen by delGe.UC_getUCFocus(this): brush3 and
        /// brush4 when it is true, brush7 and brush8 otherwise. No other row is erased. It is used
        /// on focus changes, after a resize while unfocused, and by view and viewUpdateMM.
        /// </summary>
        public void cursorOut2()
        {
            if (viewPopupTimer != null)
            {
                viewPopupTimer.Enabled = false;
                viewPopupTimer.Dispose();
                viewPopupTimer = null;
            }

            if (delGe.TB_getVis(textBox2))
            {
                delGe.TB_setVis(textBox2, false);
            }

            if (listviewXitems.Count < 1)
            {
                return;
            }

            if (cursorPos < 1)
            {
                return;
            }

            if (viewworkFlg)
            {
                return;
            }
            viewworkFlg = true;

            Graphics g = null;
            try
            {
                g = Graphics.FromImage(viewBMP);
                int vbw = viewBMP.Width;
                int vbh = viewBMP.Height;
                int ch = recordHight;
                if (ch > 24) ch = 24;
                int j, k;

                #region バック Highlight は解除

                // Same end-of-list clamp as in cursorOut, applied before the row position is
                // computed.
                j = cursorPos + viewLine - 1;
                if (j >= listviewXitems.Items.Count)
                {
                    j = listviewXitems.Items.Count - 1;
                    cursorPos = j - viewLine;
                    if (cursorPos < 1)
                    {
                        viewLine = viewLine + cursorPos - 1;
                        cursorPos = 1;
                    }
                }
                k = recordHightP * (cursorPos - 1) + recordHightAki;     // 書き出し場所
                if (delGe.UC_getUCFocus(this))
                {
                    g.FillRectangle(brush3, new Rectangle(0, k, vbw, recordHightP));
                    brushT = brush4;
                    brushTN = brush4;
                    brushTNN = brush4;
                }
                else
                {
                    g.FillRectangle(brush7, new Rectangle(0, k, vbw, recordHightP));
                    brushT = brush8;
                    brushTN = brush8;
                    brushTNN = brush8;
                }
                if (listMode == 0)
                {
                    if (listviewXitems.Item(j).imageNo >= 0)
                    {   // ついてたら挿入
                        g.DrawImage(statusMark[listviewXitems.Item(j).imageNo], c1pos, k + recordHightAki);
                    }

                    if (listviewXitems.Item(j).color == 0)
                    {
                        g.DrawString(listviewXitems.Item(j).no, TextFont1, brushT,
                            new Rectangle(
                                c11pos, k + recordHightAki,
                                c12width, recordHight),
                                lvStringFormat);
                        g.DrawString(listviewXitems.Item(j).Title, TextFont2, brushT,
                            new Rectangle(
                                c2pos, k + recordHightAki,
                                c2width, recordHight));
                    }
                    else
                    {
                        g.DrawString(listviewXitems.Item(j).no, TextFont1, brushT,
                            new Rectangle(
                                c11pos, k + recordHightAki,
                                c12width, recordHight),
                                lvStringFormat);
                        g.DrawString(listviewXitems.Item(j).Title, TextFont2, brushT,
                            new Rectangle(
                                c2pos, k + recordHightAki,
                                c2width, recordHight));
                    }
                    g.DrawString(listviewXitems.Item(j).res, TextFont1, brushT,
                        new Rectangle(
                            c3pos, k + recordHightAki,
                            c3width, recordHight),
                            lvStringFormat);

                    g.DrawString(listviewXitems.Item(j).aqu, TextFont1, brushT,
                        new Rectangle(
                            c4pos, k + recordHightAki,
                            c4width, recordHight),
                            lvStringFormat);

                    if (recordLine > 1)
                    {
                        g.DrawString(listviewXitems.Item(j).resup, TextFont3, brush4,
                            new Rectangle(
                                c3pos - 15, k + recordHightAki + charHight + 1,
                                c3width + 15, recordHight - (charHight + 1)),
                                lvStringFormat);
                        g.DrawString(listviewXitems.Item(j).power, TextFont3, brush4,
                            new Rectangle(
                                c4pos - 15, k + recordHightAki + charHight + 1,
                                c4width + 15, recordHight - (charHight + 1)),
                                lvStringFormat);
                    }
                }
                else
                {
                    if (listviewXitems.Item(j).color == 0)
                    {
                        g.DrawString(listviewXitems.Item(j).Title, TextFont2, brushT,
                            new Rectangle(
                                c2pos+8, k + recordHightAki,
                                c2width-16, recordHight));
                    }
                    else
                    {
                        g.DrawString(listviewXitems.Item(j).Title, TextFont2, brushT,
                            new Rectangle(
                                c2pos + 8, k + recordHightAki,
                                c2width - 16, recordHight));
                    }
                }

                g.Dispose();
                g = null;

                delGe.PBox_setPBoxImage(pictureBox1, viewBMP);

                #endregion
            }
            catch { }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                    g = null;
                }
            }
            cursorPosBak = cursorPos;

            viewworkFlg = false;
        }

        // ぽっぷあっぷ表示
        private void viewPopup()
        {
            // Arms the tooltip for the item under the cursor. This happens only when usePopup is
            // on, the control has focus and editMode is off, and only when the title is wider than
            // c2width times recordLine. Example: c2width 200 and recordLine 2 need a title wider
            // than 400 px.
            if ((usePopup == true) && (this.Focused == true) && (editMode == false))
            {
               
                if (viewPopupLineNo > listviewXitems.Count)
                {
                    return;
                }
                Graphics g = Graphics.FromImage(viewBMP);

                int sw = (int)g.MeasureString(
                   listviewXitems.Item(viewPopupLineNo).Title,
                    TextFont2).Width;    // 文字列の長さ

                g.Dispose();

                if (sw > ((recordLine) * c2width))
                {
                    // A new Timer is made each time; viewList, cursorOut, cursorOut2 and LostFocus
                    // stop and dispose the current one.
                    viewPopupTimer = new Timer();
                    viewPopupTimer.Interval = listPopupTime;
                    viewPopupTimer.Tick += new EventHandler(viewPopupM);
                    viewPopupTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Timer tick that shows the tooltip once and then disposes its timer. The text is "[no]
        /// &lt;resup&gt; Title (pos/res)" for the saved item. The box starts three text lines tall
        /// and is placed above the cursor row; errors while filling it are ignored.
        /// </summary>
        private void viewPopupM(object sender, EventArgs e)
        {
            viewPopupTimer.Enabled = false;
            try
            {
                int h = popupFontHeight * 3;

                textBox2.Height = h;
                textBox2.Width = (int)(pictureBox1.Width * 0.9);
                textBox2.Text = "[" + listviewXitems.Item(viewPopupLineNo).no +
                                "] <" + listviewXitems.Item(viewPopupLineNo).resup +
                                "> " + listviewXitems.Item(viewPopupLineNo).Title +
                    " (" + listviewXitems.Item(viewPopupLineNo).pos + "/" + listviewXitems.Item(viewPopupLineNo).res +
                    ")";
                // cbSize has to be set on every call for GetScrollInfo to accept the struct.
                lpScrollInfoY.cbSize = (uint)Marshal.SizeOf(lpScrollInfoY);
                lpScrollInfoY.fMask = SIF_ALL;
                GetScrollInfo(textBox2.Handle, SB_VERT, ref lpScrollInfoY);
                // If the text needs scrolling, the height becomes nMax + 2 lines of
                // popupFontHeight. Once that reaches Height - 30 it is cut to 95% of the control
                // height. Example: popupFontHeight 15 and nMax 4 give 90 px.
                if ((lpScrollInfoY.nMax > 0) && ((lpScrollInfoY.nMax + 2) > lpScrollInfoY.nPage))
                {
                    h = popupFontHeight * (lpScrollInfoY.nMax + 2);
                    if (h >= (this.Height - 30))
                    {
                        h = (int)((double)this.Height * 0.95);
                    }
                    textBox2.Height = h;
                }

                // The box's top sits h + recordHight above viewPopupyPos, but never above y = 10.
                // Example: viewPopupyPos 200, h 90 and recordHight 24 give 86; with viewPopupyPos
                // 60 the top is 10.
                int a = viewPopupyPos - (h + recordHight);
                if (a < 10)
                {
                    a = 10;
                }
                textBox2.Bounds = new Rectangle(10, a, (int)(pictureBox1.Width * 0.95), h);
                textBox2.Visible = true;
            }
            catch
            {
            }
            viewPopupTimer.Dispose();
            viewPopupTimer = null;
        }

        /// <summary>
        /// Sets the tooltip font and measures one kanji on a scratch 32x32 bitmap to get
        /// popupFontHeight. On any error the previous height stays.
        /// </summary>
        public void setPopupFontSize(Font font)
        {
            try
            {
                textBox2.Font = font;
                Bitmap bmp = new Bitmap(32, 32);
                Graphics g = Graphics.FromImage(bmp);
                popupFontHeight = (int)g.MeasureString("漢", textBox2.Font).Height;
                g.Dispose();
                bmp.Dispose();
            }
            catch
            {
            }
        }
        #endregion

        #region スクロールバー関係
        /// <summary>
        /// Moves the selection up one item and keeps repeating while the Up key stays down. Between
        /// steps it sleeps on the UI thread, using the accelerating waits from scrollWaitFst,
        /// scrollWait, scrollWaitAcc and scrollWaitMin. scrollWork blocks a second entry, and
        /// meanwhile KeyDown, the wheel and scrollPCM back off. The selection is not reported after
        /// each step; re-enabling scrollPCTimer at the end reports it once.
        /// </summary>
        private void scroolUp()
        {
            if (scrollWork)
            {
                return;
            }

            int w2 = 0;             // 
            int w3 = 0;             // ウェイト変数
            // A picture box shorter than one row gives 0 rows, and the method returns before
            // dividing by it.
            int recParLine = picBoxHeightGet(pictureBox1) / recordHightP;
            if (recParLine == 0)
            {
                return;
            }

            int p1 = (selectIndex - 1) / recParLine;

            int b = -1;
            scrollWork = true;

            scrollPCTimer.Enabled = false;

            scrollStartWait = true;
            w3 = scrollWait;
            int i = 0;
            if (listviewXitems.Count > 0)
            {
                // scrollBtnDown is cleared at the top of each pass and set again only when the key
                // check after the sleep finds Up still held, so each pass is one step.
                while (scrollBtnDown == true)
                {
                    scrollBtnDown = false;
                    w2++;
                    selectIndex--;
                    // Stepping above the first item wraps to the last item and shows its page.
                    // Example: 40 items and 11 rows give viewLine 33 and cursorPos 7.
                    if (selectIndex < 1)
                    {
                        selectIndex = listviewXitems.Count;
                        b = (selectIndex - 1) / recParLine;
                        viewLine = recParLine * b;
                        cursorPos = selectIndex - viewLine;
                        viewList();
                        printScrollBar();
                    }
                    else if (cursorPos <= 1)
                    {
                        // With the cursor on the top row, the page moves back a whole page and the
                        // cursor lands on its last row. If that would go past the top, the page
                        // starts at 0 and the cursor row shifts. Example: 11 rows, viewLine 5 and
                        // selection 5 after the decrement: viewLine becomes -6, so cursorPos
                        // becomes 5 and viewLine 0.
                        if (viewLine > 0)
                        {
                            viewLine -= recParLine;
                            if (viewLine < 0)
                            {
                                cursorPos = recParLine + viewLine;
                                viewLine = 0;
                            }
                            else
                            {
                                cursorPos = recParLine;
                            }
                            selectIndex = viewLine + cursorPos;
                        }
                        else
                        {
                            selectIndex = listviewXitems.Count;
                            b = (selectIndex - 1) / recParLine;
                            viewLine = recParLine * b;
                            cursorPos = selectIndex - viewLine;
                        }

                        viewList();
                        printScrollBar();
                    }
                    else
                    {
                        // The move stays on the same page, so only the two affected rows are
                        // repainted.
                        cursorPos--;
                        cursorOut();
                    }

                    delGe.PBox_PBoxUpDate(pictureBox1);
                    GetAsyncKeyState(Keys.Up);
                    if (scrollStartWait == true)
                    {
                        System.Threading.Thread.Sleep(scrollWaitFst);
                        scrollStartWait = false;
                    }
                    else if (w3 > scrollWaitMin)
                    {
                        System.Threading.Thread.Sleep(w3);
                        w3 -= scrollWaitAcc;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(scrollWaitMin);
                    }

                    // When the key test on Up is nonzero, pending messages are pumped and up to
                    // 100 queued keyboard messages are removed. A key-up message (0x101) among
                    // them ends the repeat.
                    if ((GetAsyncKeyState(Keys.Up) & (-32767)) != 0)
                    {
                        Application.DoEvents();
                        i = 0;
                        scrollBtnDown = true;
                        while (i < 100)
                        {
                            if (PeekMessage(ref msgPP, (IntPtr)0,
                                 WM_KEYFIRST, WM_KEYLAST, PeekMsgOption.PM_REMOVE) == false)
                            {
                                break;
                            }

                            i++;
                            if (msgPP.Msg == 0x101)                            // キーアップイベント
                            {
                                scrollBtnDown = false;
                            }
                        }
                    }
                } ;
            }
            else
            {
                scrollBtnDown = false;
            }
            // After the loop the keyboard queue is drained once more, so auto-repeat key-downs
            // queued during the sleeps do not start another scroll.
            try
            {
                i = 0;
                while (i < 100)
                {
                    if (PeekMessage(ref msgPP,
                        (IntPtr)0,
                        WM_KEYFIRST, WM_KEYLAST, PeekMsgOption.PM_REMOVE) == false)
                    {
                        break;
                    }
                    i++;
                }
            }
            catch
            {
            }
            // Re-arms scrollPCTimer so the final selection is reported after the interval set in
            // init, then clears the scroll flags.
            scrollPCTimer.Enabled = true;
            scrollWork = false;
            scrollBtnDown = false;

            btmThread = null;
        }

        /// <summary>
        /// Works like scroolUp but for the Down key, with two differences. Moving past the last row
        /// of the page starts the new page at the new item, and the queue drain stops at the first
        /// key-up message.
        /// </summary>
        private void scrollDown()
        {
             if (scrollWork)
            {
                return;
            }
            scrollWork = true;

            int w2 = 0;             // 
            int w3 = 0;             // ウェイト変数
            int recParLine = picBoxHeightGet(pictureBox1) / recordHightP;
            if (recParLine == 0)
            {
                scrollWork = false;
                return;
            }

            int p1 = (selectIndex - 1) / recParLine;

            scrollPCTimer.Enabled = false;

            scrollStartWait = true; // 最初のウェイト掛ける用
            w3 = scrollWait;
            int i = 0;
            if (listviewXitems.Count > 0)
            {
                while (scrollBtnDown == true)
                {
                    scrollBtnDown = false;//スペースで複数回スクロールはちょっぴし不便
                    w2++;
                    selectIndex++;
                    // Stepping past the last item wraps the selection to the top.
                    if (selectIndex > listviewXitems.Count)
                    {
                        selectIndex = 1;
                        viewLine = 0;
                        cursorPos = 1;
                        viewList();
                        printScrollBar();
                    }
                    else
                    {
                        cursorPos++;
                        // Leaving the page puts the new item on the top row. Example: 11 rows,
                        // viewLine 0 and cursorPos 11: stepping to item 12 gives cursorPos 1 and
                        // viewLine 11.
                        if (cursorPos > recParLine)
                        {
                            cursorPos = 1;
                            viewLine = selectIndex - 1;
                            selectIndex = viewLine + cursorPos;
                            viewList();
                            printScrollBar();
                        }
                        else
                        {
                            cursorOut();
                        }
                    }

                    delGe.PBox_PBoxUpDate(pictureBox1);
                    if (scrollStartWait == true)
                    {
                        System.Threading.Thread.Sleep(scrollWaitFst);
                        scrollStartWait = false;
                    }
                    else if (w3 > scrollWaitMin)
                    {
                        System.Threading.Thread.Sleep(w3);
                        w3 -= scrollWaitAcc;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(scrollWaitMin);
                    }
                    if ((GetAsyncKeyState(Keys.Down) & (-32767)) != 0)
                    {
                        Application.DoEvents();
                        i = 0;
                        scrollBtnDown = true;
                        while (i < 100)
                        {
                            if (PeekMessage(ref msgPP, (IntPtr)0,
                                 WM_KEYFIRST, WM_KEYLAST, PeekMsgOption.PM_REMOVE) == false)
                            {
                                break;
                            }
                            i++;
                            if (msgPP.Msg == 0x101)                            // キーアップイベント
                            {
                                scrollBtnDown = false;
                                break;
                            }
                        }
                    }
                };
            }
            else
            {
                scrollBtnDown = false;
            }

            try
            {
                i = 0;
                while (i < 100)
                {
                    if (PeekMessage(ref msgPP,
                        (IntPtr)0,
                        WM_KEYFIRST, WM_KEYLAST, PeekMsgOption.PM_REMOVE) == false)
                    {
                        break;
                    }
                    i++;
                }
            }
            catch
            {
            }

            scrollPCTimer.Enabled = true;
            scrollWork = false;
            scrollBtnDown = false;

            btmThread = null;
        }
        
        private void scrollPC()
        {
            scrollPCTimer.Interval = 700;
            scrollPCTimer.Enabled = true;
        }

        /// <summary>
        /// scrollPCTimer tick; it runs once each time the timer is armed. It does nothing while a
        /// key scroll runs or when the selection is past the end. Otherwise it arms the tooltip,
        /// reports the selected item through SelItemMessage and then clears queued keyboard
        /// messages.
        /// </summary>
        private void scrollPCM(object sender, EventArgs e)
        {
            scrollPCTimer.Enabled = false;
            if (scrollWork)
            {
                return;
            }
            scrollStartWait = true;
            if (Data.Count < selectIndex)
            {
                return;
            }
            if (selectIndex > 0)
            {
                viewPopup();
                if (SelItemMessage != null)
                {
                    SelItemMessage(Data.Item(selectIndex - 1).tag);
                }
            }
            try
            {
                int i = 0;
                while (i < 100)
                {
                    if (PeekMessage(ref msgPP,
                        (IntPtr)0,
                        WM_KEYFIRST, WM_KEYLAST, PeekMsgOption.PM_REMOVE) == false)
                    {
                        break;
                    }
                    i++;
                }
            }
            catch
            {
            }
            GetAsyncKeyState(Keys.Up);
            GetAsyncKeyState(Keys.Down);
        }

        #endregion

        #region 機能
        /// <summary>
        /// When the user moves the scroll bar, viewLine takes its value and the cursor row is kept,
        /// so selectIndex = value + cursorPos. Calls made during printScrollBar are ignored through
        /// scbChgFlg, and an unchanged value causes no redraw.
        /// </summary>
        private void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            if (scbChgFlg == true)
            {
                return;
            }
            if (Data.Count > 0)
            {
                int vv = vScrollBar1.Value;
                if (viewLine != vv)
                {
                    viewLine = vv;
                    selectIndex = vv + cursorPos;
                    viewList();
                    delGe.PBox_PBoxUpDate(pictureBox1);
                }
            }
        }

        /// <summary>
        /// Copies viewLine into the scroll bar with scbChgFlg set around the call, so
        /// vScrollBar1_ValueChanged returns at once if it runs meanwhile. With no items nothing is
        /// done, and errors are ignored.
        /// </summary>
        private void printScrollBar()
        {
            try
            { 
                if (Data.Count > 0)
                {
                    scbChgFlg = true;
                    delGe.SetVVScrollBar(vScrollBar1, viewLine);
                    scbChgFlg = false;
                }

            }
            catch
            {
            }
        }

        // 先頭へ移動
        public void viewTop()
        {
            // Goes to the first item; this method does not send the selection to SelItemMessage.
            viewLine = 0;
            selectIndex = 1;
            cursorPos = 1;
            viewList();
            printScrollBar();
        }
        // 最後へ移動
        public void viewBottom()
        {
            int rpl = picBoxHeightGet(pictureBox1) / recordHightP;
            selectIndex = Data.Count;
            if (rpl > Data.Count)
            {
                viewLine = 0;
                cursorPos = Data.Count;
            }
            else
            {
                int a = (Data.Count - 1) / rpl;
                viewLine = a * rpl;
                cursorPos = Data.Count - a * rpl;
            }
            viewList();
            printScrollBar();
        }

        // 次のページ移動
        public void viewBlockF()
        {
            int rpl = picBoxHeightGet(pictureBox1) / recordHightP;
            int b = (selectIndex - 1) / rpl;
            int e = (Data.Count - 1) / rpl;
            b++;
            if (b > e)
            {
                b = 0;
            }
            viewLine = b * rpl;
            selectIndex = viewLine + 1;
            cursorPos = 1;
            viewList();
            printScrollBar();
        }

        // 前のページ移動
        public void viewBlockB()
        {
            int rpl = picBoxHeightGet(pictureBox1) / recordHightP;
            int b = (selectIndex - 1) / rpl;
            int e = (Data.Count - 1) / rpl;
            b--;
            if (b < 0)
            {
                b = e;
            }
            viewLine = b * rpl;
            selectIndex = viewLine + 1;
            cursorPos = 1;

            viewList();

            printScrollBar();
        }
        #endregion
        #region リサイズ
        //リサイズ時の処理
        private void pictureBox1_Resize(object sender, EventArgs e)
        {
            if (resizeFlg) return;
            if (pictureBox1.Width < 1)
            {
                return;
            }
            if (pictureBox1.Height < 1)
            {
                return;
            }
            try
            {

                if (viewBMP != null)
                {
                    if ((delGe.PBox_getPBoxWidth(pictureBox1) == viewBMP.Width) &&
                        (delGe.PBox_getPBoxHeight(pictureBox1) == viewBMP.Height))
                    {
                        return;
                    }
                    viewBMP.Dispose();
                    delGe.PBox_setPBoxImage(pictureBox1, null);
                }
                viewBMP = new Bitmap(
                    delGe.PBox_getPBoxWidth(pictureBox1),
                    delGe.PBox_getPBoxHeight(pictureBox1));

                // columnAutoSize measures with the new bitmap and reads the new width, so it runs
                // after the reallocation.
                columnAutoSize();

                setDatalength();

                viewList();

                // viewList draws the cursor in focused colours, so when the control lacks focus
                // cursorOut2 repaints it in the inactive ones.
                if (!this.Focused)
                {
                    cursorOut2();
                }
            }
            catch
            {
            }
        }

        // 表示されるフィールドの幅を変更する
        private void columnPrm()
        {
            int wid = delGe.PBox_getPBoxWidth(pictureBox1);    // 幅
            if (wid < 1)
            {
                return;
            }
            int hei = delGe.PBox_getPBoxHeight(pictureBox1);   // 高さ
            if (hei < 1)
            {
                return;
            }

            if (viewBMP != null)
            {
                if ((wid == viewBMP.Width) &&
                    (hei == viewBMP.Height))
                {
                    return;
                }

                viewBMP.Dispose();
                delGe.PBox_setPBoxImage(pictureBox1, null);
            }
            viewBMP = new Bitmap(wid, hei);

            wid = delGe.PBox_getPBoxWidth(pictureBox1);
            // vs is the width less 30 px. Each label is clamped twice: wider than vs becomes vs /
            // 2, then narrower than 20 becomes 20. Example: a 321 px box gives vs 291, so a 540 px
            // title column becomes 145.
            int vs = wid - 30;
            int hei2 = delGe.Panel_getPanelHeight(panel3);
            hei2 -= 2;
            #region カラム幅決定
            {
                delGe.Label_setLabelHeight(label1, hei2);               // 高さはスクロールバーを除く幅
                delGe.Label_setLabelHeight(label2, hei2);               // 高さはスクロールバーを除く幅
                delGe.Label_setLabelHeight(label3, hei2);               // 高さはスクロールバーを除く幅
                delGe.Label_setLabelHeight(label4, hei2);               // 高さはスクロールバーを除く幅
                if (TateFlg)
                {
                    delGe.Label_setLabelWidth(label1, colWidth[0]);      // 横幅をセット
                    delGe.Label_setLabelWidth(label2, colWidth[1]);      // 横幅をセット
                    delGe.Label_setLabelWidth(label3, colWidth[2]);      // 横幅をセット
                    delGe.Label_setLabelWidth(label4, colWidth[3]);      // 横幅をセット
                }
                else
                {
                    delGe.Label_setLabelWidth(label1, colWidth[4]);      // 横幅をセット
                    delGe.Label_setLabelWidth(label2, colWidth[5]);      // 横幅をセット
                    delGe.Label_setLabelWidth(label3, colWidth[6]);      // 横幅をセット
                    delGe.Label_setLabelWidth(label4, colWidth[7]);      // 横幅をセット
                }

                if (delGe.Label_getLabelWidth(label1) > vs)
                {
                    delGe.Label_setLabelWidth(label1, vs / 2);  // 横幅を調整する
                }
                if (delGe.Label_getLabelWidth(label2) > vs)
                {
                    delGe.Label_setLabelWidth(label2, vs / 2);  // 横幅を調整する
                }
                if (delGe.Label_getLabelWidth(label3) > vs)
                {
                    delGe.Label_setLabelWidth(label3, vs / 2);  // 横幅を調整する
                }
                if (delGe.Label_getLabelWidth(label4) > vs)
                {
                    delGe.Label_setLabelWidth(label4, vs / 2);  // 横幅を調整する
                }

                if (delGe.Label_getLabelWidth(label1) < 20)         // 横幅最小はここだー
                {
                    delGe.Label_setLabelWidth(label1, 20);  // 横幅を調整する
                }
                if (delGe.Label_getLabelWidth(label2) < 20)         // 横幅最小はここだー
                {
                    delGe.Label_setLabelWidth(label2, 20);  // 横幅を調整する
                }
                if (delGe.Label_getLabelWidth(label3) < 20)         // 横幅最小はここだー
                {
                    delGe.Label_setLabelWidth(label3, 20);  // 横幅を調整する
                }
                if (delGe.Label_getLabelWidth(label4) < 20)         // 横幅最小はここだー
                {
                    delGe.Label_setLabelWidth(label4, 20);  // 横幅を調整する
                }

                // Labels are placed left to right with 3 px gaps, and the drawing positions and
                // widths are copied from them. Example: widths 60, 200, 45 and 45 give x = 0, 63,
                // 266 and 314.
                int ww = 0;
                delGe.Label_setLabelLocation(label1, new Point(0, 1));
                ww = delGe.Label_getLabelWidth(label1) + 3;
                delGe.Label_setLabelLocation(label2, new Point(ww, 1));
                ww += delGe.Label_getLabelWidth(label2) + 3;
                delGe.Label_setLabelLocation(label3, new Point(ww, 1));
                ww += delGe.Label_getLabelWidth(label3) + 3;
                delGe.Label_setLabelLocation(label4, new Point(ww, 1));
                c1pos = delGe.Label_getLabelLocation(label1).X;
                c11pos = delGe.Label_getLabelLocation(label1).X;
                c2pos = delGe.Label_getLabelLocation(label2).X;
                c3pos = delGe.Label_getLabelLocation(label3).X;
                c4pos = delGe.Label_getLabelLocation(label4).X;
                if (statusMark[0] != null)
                {
                    c11width = statusMark[0].Width;
                }
                else
                {
                    c11width = 4;
                }
                // The number column is drawn 8 px narrower than its header.
                c12width = delGe.Label_getLabelWidth(label1) - 8;
                c2width = delGe.Label_getLabelWidth(label2);
                c3width = delGe.Label_getLabelWidth(label3);
                c4width = delGe.Label_getLabelWidth(label4);
            }
            #endregion
        }

        private void WMListViewX_Resize(object sender, EventArgs e)
        {
        }
        #endregion
        #region キー入力、マウス
        /// スクロール状態からキーが回復したときに、
        /// キーイベントだと 選択・ディテールに入ったから
        /// 残留キーイベントを削除する、
        /// このフラグがOOならだめ
        /// 関係ない処理の時は残留クリアする
        public bool keyClearFlg = false;
        /// <summary>
        /// GotFocus creates this timer when keyClearFlg is set. After 2000 ms keyClearFlgClear
        /// clears the flag and disposes the timer.
        /// </summary>
        private Timer keyClearTimer;        // キーイベント残留クリア用
        /// <summary>
        /// One-shot: closes the period during which GotFocus drains queued keys.
        /// </summary>
        private void keyClearFlgClear(object sender, EventArgs e)
        {
            keyClearFlg = false;
            keyClearTimer.Enabled = false;
            keyClearTimer.Dispose();
            keyClearTimer = null;
        }

        // The arrows are the list's own keys, as on the device; as dialog keys they would move
        // the focus on to the scroll bar.
        protected override bool IsInputKey(Keys keyData)
        {
            // Masking with KeyCode drops the modifiers, so Shift+Up and Shift+Down also reach
            // KeyDown, which uses them for page moves.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Handles the navigation keys. pushEnterKey is cleared first, so SelItem fires on key-up
        /// only for an Enter whose key-down was the last key-down. While a key scroll runs, every
        /// key is swallowed.
        /// </summary>
        private void WMListViewX_KeyDown(
            object sender, KeyEventArgs e)
        {
            pushEnterKey = false;       // リターン一度禁止

            if (scrollWork)
            {
                e.Handled = true;     // 処理終わり宣言
                return;
            }
            // With the tooltip open and usePopupCloseKey set, any key other than Enter, Up and
            // Down only closes the tooltip.
            if (textBox2.Visible && usePopupCloseKey)
            { // ぽっぷあっぷ料がオンならキータイプでそっこー消去
                if (
                    (e.KeyCode != Keys.Return) &&
                    (e.KeyCode != Keys.Up) &&
                    (e.KeyCode != Keys.Down)
                    )
                {
                    textBox2.Visible = false;
                    e.Handled = true;     // 処理終わり宣言
                    return;
                }
            }
            // Up without Shift starts the blocking repeat loop in scroolUp, and with Shift it
            // pages back. If scrollBtnDown is already set, this key-down only clears it, which
            // ends a running repeat. Down below works the same way.
            if (e.KeyCode == Keys.Up)
            {                               // ＵＰ
                e.Handled = true;           // 処理終わり宣言
                if (scrollBtnDown == false)
                {
                    if (e.Shift)
                    {        // Shiftキー同時押し
                        viewBlockB();
                    }
                    else
                    {
                        scrollBtnDown = true;
                        scroolUp();
                    }
                }
                else
                {
                    scrollBtnDown = false;
                }
            }
            else if (e.KeyCode == Keys.Down)
            {                               // ＤＯＷＮ
                e.Handled = true;           // 処理終わり宣言
                if (scrollBtnDown == false)
                {
                    if (e.Shift)
                    {         // Shiftキー同時押し
                        viewBlockF();
                    }
                    else
                    {
                        scrollBtnDown = true;
                        scrollDown();
                    }
                }
                else
                {
                    scrollBtnDown = false;
                }
            }

            else if (e.KeyCode == Keys.Left)
            {
                if (BtmLeft != null)
                {
                    BtmLeft(e);
                }
            }

            else if (e.KeyCode == Keys.Right)
            {
                if (BtmRight != null)
                {
                    BtmRight(e);
                }
            }
            else
            {
                // Enter only records the time and arms pushEnterKey; the item opens on key-up.
                if (e.KeyCode == Keys.Return)
                {      // ＯＫキー
                    enterPushTime = System.DateTime.Now;
                    e.Handled = true;           // 処理終わり宣言
                    pushEnterKey = true;
                }
                else
                {
                    // F23 records the time without arming Enter.
                    if (e.KeyCode == Keys.F23)
                    {
                        enterPushTime = System.DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// When an armed Enter is released, there are items and the selection is valid, opens the
        /// selected item with mode 0. The flag is cleared after every key-up.
        /// </summary>
        private void WMListViewX_KeyUp(object sender, KeyEventArgs e)
        {
            if (pushEnterKey)
            {
                if (e.KeyCode == Keys.Return)
                {      // ＯＫキー
                    e.Handled = true;           // 処理終わり宣言
                    if ((SelItem != null) &&
                        (Data.Count > 0) &&
                        (selectIndex > 0))
                    {
                        e.Handled = true;           // 処理終わり宣言
                        if (editMode)
                        {
                            SelItem(e, Data.Item(selectIndex - 1).tag, selectIndex - 1,0);
                        }
                        else
                        {
                            SelItem(e, Data.Item(selectIndex - 1).tag, selectIndex - 1,0);
                        }
                    }
                }
            }
            pushEnterKey = false;

        }

        // 一時的に中心マウスボタンハンドル
        #region 中央マウスボタン処理
        /// <summary>
        /// マウスボタン押されたら
        /// </summary>
        private void pictureBox1_MouseMove(
            object sender, MouseEventArgs e)
        {
            // Drag handling. It runs only while a button is held on the picture box, there are
            // items and grabAndDragScroll is on. Displacement is measured from mousePos, which the
            // press set. Mostly vertical moves scroll; mostly horizontal moves stop inertial
            // scrolling.
            if (listviewXitems.Count > 0)
            {
                if (mouseBtmDown)
                {
                    if ( grabAndDragScroll  )
                    {
                        Point movePt = new Point(e.X, e.Y);
                        int diffY = movePt.Y - mousePos.Y;
                        int diffX = movePt.X - mousePos.X;

                        if (Math.Abs(diffY) > Math.Abs(diffX))
                        {
                            if (inertialScroll)
                            {
                                // Inertial mode. Moves under 6 px are ignored and moves under 30
                                // px count one third. The value is then scaled by inertialScrollAC
                                // percent, its sign is flipped for downward drags, and it is added
                                // to the current speed. Example with AC 100: a 45 px drag down
                                // adds -45 and a 20 px drag down adds -6. mousePos does not move
                                // here, so each further move event adds the whole displacement
                                // from the press again.
                                int vMouse = Math.Abs(diffY);
                                if (vMouse < 6) return;
                                if (vMouse < 30) vMouse /= 3;
                                vMouse *= inertialScrollAC;
                                vMouse /= 100;
                                // inertialScrollEF makes the next MouseUp skip its click handling,
                                // and inertialScrollVP is set back to the current viewLine in
                                // hundredths.
                                inertialScrollEF = true;     // マウスで慣性を解除することができるから
                                inertialScrollVP = viewLine * 100;           // 慣性以外でも止まってることを確認できるから
                                if (diffY > 0) vMouse *= -1;
                                if (inertialScrollSpeed != 0)
                                {
                                    inertialScrollSpeed += vMouse;
                                }
                                else
                                {
                                    inertialScrollSpeed = vMouse;
                                }

                                // The timer is created and its handler attached only here, on the
                                // first drag; later drags just re-enable it.
                                if (inertialScrollTimer == null)
                                {
                                    inertialScrollMM();
                                }
                                else
                                {
                                    if (inertialScrollTimer.Enabled == false)
                                    {
                                        inertialScrollTimer.Enabled = true;
                                    }
                                }
                            }
                            else
                            {
                                // Direct drag mode. Moves under 6 px are ignored. mouseMoveCount
                                // grows by one per event in the same direction, resets when the
                                // direction flips and is added to the displacement, so a long
                                // steady drag moves faster.
                                if (Math.Abs(diffY) < 6) return;
                                if (System.Math.Sign(mouseMoveCount) != System.Math.Sign(diffY))
                                {
                                    mouseMoveCount = 0;
                                }
                                diffY += mouseMoveCount;
                                if (diffY > 0)
                                {
                                    mouseMoveCount++;
                                }
                                else
                                {
                                    mouseMoveCount--;
                                }

                                // The list moves one line per 30 px, against the drag direction,
                                // and not above the top. Example: viewLine 10 and a 64 px drag
                                // down with mouseMoveCount 0 give 10 - 64 / 30 = 8.
                                diffY *= -1;
                                diffY = viewLine + diffY / 30;
                                if (diffY < 0) diffY = 0;
                                if (viewLine != diffY)
                                {
                                    viewLine = diffY;
                                    selectIndex = diffY + cursorPos;
                                    // Near the end the page is pinned to start at count -
                                    // recParLine, and cursorPos is set to 0.
                                    if (selectIndex > listviewXitems.Count - recParLine)
                                    {
                                        cursorPos = 0;
                                        selectIndex = listviewXitems.Count - recParLine;
                                        viewLine = selectIndex;
                                    }
                                    viewList();
                                    delGe.PBox_PBoxUpDate(pictureBox1);
                                    printScrollBar();

                                    // mousePos follows only when the page actually moved, so small
                                    // moves add up until they cross a 30 px step.
                                    mousePos = movePt;
                                }
                            }
                        }
                        else
                        {
                            if ((inertialScroll) && (inertialScrollTimer != null))
                            {
                                if (inertialScrollTimer.Enabled)
                                {
                                    inertialScrollSpeed = 0;
                                    inertialScrollTimer.Enabled = false;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Step counter for one drag; reset on press and on release.
        /// </summary>
        private int mouseMoveCount;

        /// <summary>
        /// マウスボタンを離した時だから
        /// </summary>
        private bool mouseBtmDown = false;
        /// <summary>
        /// An inertial drag sets this flag and inertialScrollTT clears it when the motion stops.
        /// While it is set, MouseUp returns before its click logic.
        /// </summary>
        private bool inertialScrollEF = false;     // マウスで慣性を解除することができるから
        /// <summary>
        /// Click logic on release; nothing happens while inertial scrolling runs. A release 1000 ms
        /// or more after mouseTime is a long press, which opens centerKeyMenu or, with
        /// HistoryPanel, the context menu. A quicker release counts clicks: the second one on the
        /// same item opens it with mode 0, the first one is only counted.
        /// </summary>
        private void pictureBox1_MouseUp(
            object sender, MouseEventArgs e)
        {
            mouseBtmDown = false;
            mouseMoveCount = 0;
            if (inertialScrollEF) return;
            TimeSpan m = System.DateTime.Now - mouseTime;
            if ((inertialScroll) && (inertialScrollTimer != null))
            {
                if (inertialScrollTimer.Enabled)  // 終わるまではメニューもなしだから
                {   // 慣性が掛かってるので
                    return;
                }
            }
            // Long press: the menu appears at one tenth of the control's width and height. The
            // click count is reset whether or not a menu opens.
            if (m.TotalMilliseconds >= 1000 )
            {
                clickCnt = 0;
                if (useCenterKeyMenu)
                {
                    if (centerKeyMenu != null)
                    {
                        centerKeyMenu();
                    }
                }
                else if (clickPosBak == selectIndex )
                {
                    if (HistoryPanel == true)
                    {
                        if ((SelItem != null) &&
                            (Data.Count > 0) &&
                            (selectIndex > 0))
                        {
                            contextMenu1.Show(this, new Point(this.Width / 10, this.Height / 10));
                            return;
                        }
                    }
                }

                return;
            }

            // Only the first press resets mouseTime, so both clicks of a double click must finish
            // within 1000 ms of that press. Example: first press at 0 ms and second release at 800
            // ms opens the item; a second press after 1000 ms starts the count again.
            if (clickCnt > 0)
            {
                if (clickPosBak == selectIndex )
                {
                    if ((SelItem != null) &&
                        (Data.Count > 0) &&
                        (selectIndex > 0))
                    {
                        SelItem(null, (object)Data.Item(selectIndex - 1).tag, selectIndex - 1, 0);
                    }
                }
                clickCnt = 0;
                clickPosBak = -1;
            }
            else
            {
                clickCnt++;
            }

        }
        
        /// <summary>
        /// マウスボタンを押した時だから
        /// </summary>
        private int clickCnt = 0;   // シングル、ダブルクリック
        /// <summary>
        /// selectIndex at the first press of a click pair, or -1 for none. The second release opens
        /// the item only if the selection is still the same.
        /// </summary>
        private int clickPosBak = -1;   // ダブルクリックの位置確認用
        /// <summary>
        /// Time of the first press of a click pair, or of a header press.
        /// </summary>
        private DateTime mouseTime = System.DateTime.Now;
        private DateTime enterPushTime = System.DateTime.Now;
        private Point mousePos = new Point();
        /// <summary>
        /// When false, MouseMove ignores drags entirely.
        /// </summary>
        public bool grabAndDragScroll = true;       //PSP専用慣性スクロールするかどうか
        /// <summary>
        /// Press on the picture box. It records the point for dragging, restarts the double-click
        /// clock if it has run out, turns the y coordinate into a row and moves the cursor there.
        /// While inertial scrolling runs, a press only records clickPosBak.
        /// </summary>
        private void pictureBox1_MouseDown(
            object sender, MouseEventArgs e)
        {
            pushEnterKey = false;
            mouseBtmDown = true;
            mouseMoveCount = 0;

            mousePos = new Point(e.X, e.Y);     // カーソルポジ検出用
            if (listviewXitems.Count < 1) return;
            if (clickCnt == 0)
            {
                mouseTime = System.DateTime.Now;
            }
            else
            {
                DateTime timeNow = System.DateTime.Now;
                TimeSpan res = timeNow - mouseTime;
                if (res.TotalMilliseconds > 1000)
                {
                    clickCnt = 0;
                    mouseTime = System.DateTime.Now;
                }
            }

            // Row from y: (y - recordHightAki) / recordHightP + 1. Example: pitch 30 and y 70 give
            // row 3. Rows past the last item are ignored below.
            int y = (e.Y - recordHightAki) / (recordHightP) + 1;
            if ((inertialScroll) && (inertialScrollTimer != null))
            {
                if (inertialScrollTimer.Enabled)  // 慣性を止める（スピードまで止むかは不明）
                {
                    if (clickCnt == 0)
                    {
                        clickPosBak = selectIndex;
                    }
                    return;
                }
            }

            // With focus, pressing the row that already holds the cursor changes nothing. Without
            // focus, the control takes focus and the row is selected even if it is the same row.
            if (this.Focused)
            {
                if ((y != cursorPos) && ((viewLine + y) <= listviewXitems.Count))
                {
                    selectIndex = viewLine + y;
                    cursorPos = y;
                    cursorOut();
                    viewPopup();
                    if ((selectIndex > 0) && (selectIndex <= Data.Items.Count))
                    {
                        if (SelItemMessage != null)
                        {
                            SelItemMessage(Data.Item(selectIndex - 1).tag);
                        }
                    }
                }
            }
            else
            {
                this.Focus();
                if ((viewLine + y) <= listviewXitems.Count)
                {
                    selectIndex = viewLine + y;
                    cursorPos = y;
                    cursorOut();
                    viewPopup();
                    if ((selectIndex > 0) && (selectIndex <= Data.Items.Count))
                    {
                        if (SelItemMessage != null)
                        {
                            SelItemMessage(Data.Item(selectIndex - 1).tag);
                        }
                    }
                }
            }
            if (clickCnt == 0)
            {
                clickPosBak = selectIndex;
            }
        }
        #endregion
        #region 慣性スクロール
        //慣性スクロールの制御
        private int inertialScrollSpeed = 30;
        /// <summary>
        /// Fixed-point scroll state: inertialScrollVP is the position in hundredths of a line
        /// (viewLine * 100), and inertialScrollSpeed is added to it on every 100 ms tick. Positive
        /// speeds move toward the end of the list.
        /// </summary>
        private int inertialScrollVP = 30;
        private Timer inertialScrollTimer;          // 慣性スクロール用タイマー
        /// <summary>
        /// Starts the inertial motion from the current viewLine. It creates the timer if needed,
        /// sets a 100 ms interval, attaches inertialScrollTT and enables the timer.
        /// </summary>
        private void inertialScrollMM()
        {
            inertialScrollVP = viewLine * 100;

            if (inertialScrollTimer == null)
            {
                inertialScrollTimer = new Timer();
            }

            inertialScrollTimer.Interval = 100;
            inertialScrollTimer.Tick += new EventHandler(inertialScrollTT);
            inertialScrollTimer.Enabled = true;
        }


        /// <summary>
        /// Keeps a tick from running while the previous tick is still drawing.
        /// </summary>
        private bool inertialScrollWorkFlag = false;
        /// <summary>
        /// One inertial step. It stops, clearing inertialScrollEF, when inertialScroll is off or
        /// the speed is 0. Otherwise it advances the position, applies friction and redraws,
        /// stopping at the end of the list.
        /// </summary>
        private void inertialScrollTT(object sender, EventArgs e)
        {
            if (!inertialScroll)
            {
                inertialScrollEF = false;
                inertialScrollTimer.Enabled = false;
                return;
            }

            if (inertialScrollWorkFlag)
            {
                return;
            }
            if (inertialScrollSpeed == 0)
            {
                inertialScrollEF = false;
                inertialScrollTimer.Enabled = false;
                return;
            }
            inertialScrollWorkFlag = true;

            if (listviewXitems.Count > 0)
            {
                // Friction: a speed below 60 in size loses inertialScrollCF per tick, below 200
                // five times that, and above that fifteen times, never crossing zero. Example with
                // CF 5: 250 becomes 175, then loses 25 per tick down to 50, then 5 per tick.
                inertialScrollVP += inertialScrollSpeed;
                //慣性抵抗の調整

                if (inertialScrollSpeed > 0)
                {
                    if (inertialScrollSpeed < 60)
                    {
                        inertialScrollSpeed -= inertialScrollCF;
                    }
                    else if (inertialScrollSpeed < 200)
                    {
                        inertialScrollSpeed -= (inertialScrollCF * 5);
                    }
                    else
                    {
                        inertialScrollSpeed -= (inertialScrollCF * 15);
                    }
                    if (inertialScrollSpeed < 0)
                    {
                        inertialScrollSpeed = 0;
                    }
                }
                else if (inertialScrollSpeed < 0)
                {
                    if (inertialScrollSpeed > -60)
                    {
                        inertialScrollSpeed += inertialScrollCF;
                    }
                    else if (inertialScrollSpeed > -200)
                    {
                        inertialScrollSpeed += (inertialScrollCF * 5);
                    }
                    else
                    {
                        inertialScrollSpeed += (inertialScrollCF * 15);
                    }
                    if (inertialScrollSpeed > 0)
                    {
                        inertialScrollSpeed = 0;
                    }
                }

                // The visible page is the whole-line part of the position. Anything below 1 snaps
                // to the top, with the cursor on the first row.
                viewLine = inertialScrollVP / 100;
                if (viewLine < 1)
                {
                    viewLine = 0;
                    cursorPos = 1;
                }

                selectIndex = viewLine + cursorPos;

                // Reaching count - recParLine pins the last page: viewLine becomes count -
                // recParLine (at least 0), the cursor goes to the page's first row and the motion
                // stops. Example: 40 items and 11 rows give viewLine 29 and selection 30.
                if (selectIndex < listviewXitems.Count - recParLine)
                {
                    viewList();
                    delGe.PBox_PBoxUpDate(pictureBox1);
                    printScrollBar();
                }
                else
                {
                    cursorPos = 1;
                    selectIndex = listviewXitems.Count - recParLine;
                    if (selectIndex < 0)
                    {
                        selectIndex = 0;
                    }
                    viewLine = selectIndex;
                    selectIndex = viewLine + cursorPos;
                    viewList();
                    delGe.PBox_PBoxUpDate(pictureBox1);
                    printScrollBar();
                    inertialScrollSpeed = 0;
                    inertialScrollEF = false;
                    inertialScrollTimer.Enabled = false;
                }
            }

            inertialScrollWorkFlag = false;
        }
        #endregion
        /// <summary>
        /// Press on the header: cancels any click pair on the list and records the time and
        /// position for panel3_MouseUp.
        /// </summary>
        private void panel3_MouseDown(object sender, MouseEventArgs e)
        {
            pushEnterKey = false;
            clickCnt = 0;
            clickPosBak = -1;

            mouseTime = System.DateTime.Now;

            mposkeepX = e.X;
            mposkeepY = e.Y;
        }

        /// <summary>
        /// Press position on the header; panel3_MouseUp uses the x.
        /// </summary>
        private int mposkeepX;
        private int mposkeepY;
        /// <summary>
        /// Header release. It uses the press position, not the release position, to find which
        /// label was hit (lno) or whether the press fell in the 7 px zone at a label's right edge
        /// (tno). A quick press on label1 sorts the data and shows it from the top. A press of 1000
        /// ms or more on label2 runs columnAutoSize again. A press in an edge zone only repaints.
        /// </summary>
        private void panel3_MouseUp(object sender, MouseEventArgs e)
        {
            clickCnt = 0;
            clickPosBak = -1;

            int mposX = e.X;
            int mposY = e.Y;
            int wid = mposkeepX;
            int lno = -1;
            int tno = -1;
            // Example with label widths 60, 200, 45 and 45: x 0-57 is label1, 58-64 its edge,
            // 65-260 label2, 261-267 its edge, and 268-308 label3.
            wid -= (label1.Width - 2);
            if (wid < 0)
            {
                lno = 0;
            }
            else
            {
                if (wid < 7)
                {
                    tno = 0;
                }
                else
                {
                    wid -= label2.Width + 3;
                    if (wid < 0)
                    {
                        lno = 1;
                    }
                    else
                    {

                        if (wid < 7)
                        {
                            tno = 1;
                        }
                        else
                        {
                            wid -= label3.Width + 3;
                            if (wid < 0)
                            {
                                lno = 2;
                            }
                            else
                            {
                                if (wid < 7)
                                {
                                    tno = 2;
                                }
                                else
                                {
                                    wid -= label4.Width + 3;
                                    if (wid < 0)
                                    {
                                        lno = 3;
                                    }
                                    else
                                    {

                                        if (wid < 7)
                                        {
                                            tno = 3;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (lno >= 0)
            {
                DateTime timeNow = System.DateTime.Now;
                TimeSpan res = timeNow - mouseTime;
                if (res.TotalMilliseconds < 1000)
                {
                    if (lno == 0)
                    {
                        Data.Sort(0, true);
                        setCursorPos(1);
                        view();
                    }
                }
                else
                {
                    if (lno == 1)
                    {
                        columnAutoSize();
                        viewList();
                    }
                }
            }
            else if (tno >= 0)
            {
                viewList();
            }
        }
        #endregion
        #region カラム関係
        // カラムサイズ自動調整
        public void columnAutoSize()
        {
            // Fits the columns to the picture box width from font metrics. It measures with
            // viewBMP, so before init it returns without changes.
            if (viewBMP == null)
            {
                return;
            }
            int vs = pictureBox1.Width;
            int ch = recordHight;
            if (ch > 24) ch = 24;
            Graphics g = Graphics.FromImage(viewBMP);
            g.Clear(LVbackcolor1);

            int w1, w2, w3, w4;
            SizeF c;
            // w1 fits three digits and w2 four digits in TextFont1, each plus 2 px. ch, the row
            // height capped at 24, is added to the first column.
            c = g.MeasureString("999", TextFont1);
            w1 = (int)c.Width + 2;
            w2 = (int)g.MeasureString("9999", TextFont1).Width + 2;
            g.Dispose();

            int ww = 0;
            if (listMode == 0)
            {
                // In four-column mode the title column gets what is left after w1 + 2 * w2 + ch +
                // 18, and the columns change only if more than 30 px remain. Example: width 321,
                // w1 20, w2 26 and ch 24 leave 207, and the columns become 52, 207, 26 and 26.
                vs -= (w1 + w2 + w2 + ch + 18);
                if (vs > 30)
                {
                    if (TateFlg)
                    {
                        colWidth[0] = w1 + ch + 8;
                        colWidth[1] = vs;
                        colWidth[2] = w2;
                        colWidth[3] = w2;
                        label1.Width = colWidth[0];
                        label2.Width = colWidth[1];
                        label3.Width = colWidth[2];
                        label4.Width = colWidth[3];
                    }
                    else
                    {
                        colWidth[4] = w1 + ch;
                        colWidth[5] = vs;
                        colWidth[6] = w2;
                        colWidth[7] = w2;
                        label1.Width = colWidth[4];
                        label2.Width = colWidth[5];
                        label3.Width = colWidth[6];
                        label4.Width = colWidth[7];
                    }

                    ww = 0;
                    label1.Location = new System.Drawing.Point(0, 1);
                    ww = label1.Width + 3;
                    label2.Location = new System.Drawing.Point(ww, 1);
                    ww += label2.Width + 3;
                    label3.Location = new System.Drawing.Point(ww, 1);
                    ww += label3.Width + 3;
                    label4.Location = new System.Drawing.Point(ww, 1);
                    c1pos = label1.Location.X;
                    c11pos = label1.Location.X;
                    c2pos = label2.Location.X;
                    c3pos = label3.Location.X;
                    c4pos = label4.Location.X;
                    if (statusMark[0] != null)
                    {
                        c11width = statusMark[0].Width;
                    }
                    else
                    {
                        c11width = 4;
                    }
                    c12width = label1.Width - 8;
                    c2width = label2.Width;
                    c3width = label3.Width;
                    c4width = label4.Width;
                    return;
                }
            }
            else
            {
                // Any other listMode gives the whole width to the title column and zero to the
                // other three.
                if (TateFlg)
                {
                    colWidth[0] = 0;
                    colWidth[1] = vs;
                    colWidth[2] = 0;
                    colWidth[3] = 0;
                    label1.Width = colWidth[0];
                    label2.Width = colWidth[1];
                    label3.Width = colWidth[2];
                    label4.Width = colWidth[3];
                }
                else
                {
                    colWidth[4] = 0;
                    colWidth[5] = vs;
                    colWidth[6] = 0;
                    colWidth[7] = 0;
                    label1.Width = colWidth[4];
                    label2.Width = colWidth[5];
                    label3.Width = colWidth[6];
                    label4.Width = colWidth[7];
                }

                ww = 0;
                label1.Location = new System.Drawing.Point(0, 1);
                ww = label1.Width + 3;
                label2.Location = new System.Drawing.Point(ww, 1);
                ww += label2.Width + 3;
                label3.Location = new System.Drawing.Point(ww, 1);
                ww += label3.Width + 3;
                label4.Location = new System.Drawing.Point(ww, 1);
                c1pos = label1.Location.X;
                c11pos = label1.Location.X;
                c2pos = label2.Location.X;
                c3pos = label3.Location.X;
                c4pos = label4.Location.X;
                if (statusMark[0] != null)
                {
                    c11width = statusMark[0].Width;
                }
                else
                {
                    c11width = 4;
                }
                c12width = label1.Width - 8;
                c2width = label2.Width;
                c3width = label3.Width;
                c4width = label4.Width;
            }
        }
        #endregion
        #region 変数
        /// <summary>
        /// True while scroolUp or scrollDown is looping. KeyDown swallows keys meanwhile, and the
        /// wheel and scrollPCM do nothing.
        /// </summary>
        private bool scrollWork = false;
        /// <summary>
        /// Key-held flag that drives the repeat loops. The finalizer and a repeated KeyDown clear
        /// it to stop a loop.
        /// </summary>
        private bool scrollBtnDown = false;
        /// <summary>
        /// Set only by printScrollBar, around its update.
        /// </summary>
        private bool scbChgFlg = false;
        private bool scrollStartWait = true;    // 最初のウェイト掛ける用
        /// <summary>
        /// When true, viewPopup arms no tooltip.
        /// </summary>
        public bool editMode = false;           // 編集モードか
        /// <summary>
        /// An Enter key-down arms it. Mouse presses on the list or header, focus changes, the
        /// wheel, menu clicks and other key-downs clear it, so KeyUp opens an item only for an
        /// uninterrupted Enter.
        /// </summary>
        private bool pushEnterKey = false;      // 決定キーが押されたか
        #endregion

        #region カーソルアウト処理関連

        private Thread btmThread = null;

        // スクロールモード
        // 0:ウェイト　1：シームレス２：
        public int listMode = 0;

        #region 更新スレッド관
        /// <summary>
        /// Non-null while an asynchronous refresh is pending.
        /// </summary>
        private Thread viewUpdateThread=null;
        #endregion

        #region 再描画フラグ
        /// <summary>
        /// 0-based index of the first visible item; printScrollBar copies it into the scroll bar.
        /// </summary>
        public int viewLine = 0;        // 表示ライン

        /// <summary>
        /// Set while viewList, cursorOut or cursorOut2 draws into viewBMP.
        /// </summary>
        private bool viewworkFlg = false;
        #endregion
        // ブラシ
        private SolidBrush brushT;      // カーソルライン文字色
        /// <summary>
        /// brushT, brushTN and brushTNN hold the brushes picked for the row being drawn.
        /// </summary>
        private SolidBrush brushTN;     // カーソルライン文字色 非アクティブ
        private SolidBrush brushTNN;    // カーソルライン文字色 非アクティブ
        /// <summary>
        /// Column x positions, copied from the header labels by columnAutoSize and columnPrm; c1pos
        /// and c11pos both take label1's x.
        /// </summary>
        private int c1pos;              // No.1　
        private int c11pos;             // No.1　
        private int c2pos;              // dat_name　
        private int c3pos;              // cnt
        private int c4pos;              // res_cnt

        private int c11width;             // No.1　
        /// <summary>
        /// Width of the number column: label1's width less 8.
        /// </summary>
        private int c12width;              // No.1　
        private int c2width;            // dat_name　
        private int c3width;            // cnt
        private int c4width;            // res_cnt

        /// <summary>
        /// Row last drawn highlighted; 0 means none.
        /// </summary>
        private int cursorPosBak = 0;           //カーソルバッファ
        /// <summary>
        /// 1-based cursor row within the page; the draw methods treat 0 as 1.
        /// </summary>
        private int cursorPos = 0;              // バーの位置　ポインタ
        #endregion

        #region 操作関連
        /// <summary>
        /// Public. Holds the pending tooltip timer, or null when none is armed.
        /// </summary>
        public Timer viewPopupTimer;
        /// <summary>
        /// Bottom of the cursor row's text; the tooltip is placed above it.
        /// </summary>
        private int viewPopupyPos = 0;          // ぽっぷあっぷ表示
        private int viewPopupLineNo = 0;          // ぽっぷあっぷ表示
        #endregion
        #region PC添付
        /// <summary>
        /// Wheel input from nww. A positive e.X moves the selection up one item and any other value
        /// moves it down one, wrapping at both ends. If the aligned page changes the whole list is
        /// redrawn, otherwise only the cursor rows; the selection is then reported.
        /// </summary>
        public void textView_MouseWheel(object sender, MouseEventArgs e)
        {
            pushEnterKey = false;
            if (scrollWork)
            {
                return;
            }

            if (listviewXitems.Count > 0)
            {
                int recParLine = picBoxHeightGet(pictureBox1) / recordHightP;
                int a = (selectIndex - 1) / recParLine;     // 元インデックス
                int b = -1;             //書き換えインデックス
                if (e.X > 0)
                {
                    selectIndex--;
                }
                else
                {
                    selectIndex++;
                }
                if (selectIndex < 1)
                {
                    selectIndex = listviewXitems.Count;
                }
                else if (selectIndex > listviewXitems.Count)
                {
                    selectIndex = 1;
                }
                // Example with 11 rows: moving from item 11 to 12 changes the page from 0 to 1, so
                // viewLine becomes 11 and viewList runs.
                b = (selectIndex - 1) / recParLine;
                viewLine = recParLine * b;
                cursorPos = selectIndex - viewLine;
                if (a != b)
                {
                    viewList();
                }
                else
                {
                    cursorOut();
                    viewPopup();
                }

                printScrollBar();
                pictureBox1.Update();
                if ((selectIndex > 0) && (SelItemMessage != null))
                {
                    SelItemMessage(Data.Item(selectIndex - 1).tag);
                }
            }
        }
        #region コンテキストメニュー表示
        /// <summary>
        /// Context-menu item that opens the selected item with mode 0.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            pushEnterKey = false;
            if ((SelItem != null) &&
                        (Data.Count > 0) &&
                        (selectIndex > 0))
            {
                SelItem(null, Data.Item(selectIndex - 1).tag, selectIndex - 1, 0);
            }


        }

        /// <summary>
        /// Context-menu item that opens the selected item with mode 1.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            pushEnterKey = false;
            if ((SelItem != null) &&
                        (Data.Count > 0) &&
                        (selectIndex > 0))
            {
                SelItem(null, Data.Item(selectIndex - 1).tag, selectIndex - 1, 1);
            }
        }

        /// <summary>
        /// Passes key events on to the control's own handlers, so keys behave the same from this
        /// text box.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            WMListViewX_KeyDown(sender, e);
        }

        private void textBox1_KeyUp(object sender, KeyEventArgs e)
        {
            WMListViewX_KeyUp(sender, e);
        }
        #endregion
        #endregion
        #region フォーカス、リサイズ系動作
        /// <summary>
        /// On focus, if keyClearFlg is set, up to 100 queued keyboard messages for this window are
        /// dropped and a 2000 ms timer is started once to clear the flag. The cursor row is then
        /// repainted for the new focus state.
        /// </summary>
        private void WMListViewX_GotFocus(object sender, EventArgs e)
        {
            pushEnterKey = false;
            try
            {
                if (keyClearFlg)
                {
                    int i;
                    for (i = 0; i < 100; i++)
                    {
                        if (PeekMessage(ref msgPP, this.Handle,
                            WM_KEYFIRST, WM_KEYLAST, PeekMsgOption.PM_REMOVE) == false)
                        {
                            break;
                        }
                    }
                    if (keyClearTimer == null)
                    {
                        keyClearTimer = new Timer();
                        keyClearTimer.Interval = 2000;
                        keyClearTimer.Tick += new EventHandler(keyClearFlgClear);
                        keyClearTimer.Enabled = true;
                    }
                }
            }
            catch
            {
            }
            cursorOut2();
        }

        /// <summary>
        /// On losing focus, the cursor row is repainted, the tooltip timer is cancelled, inertial
        /// scrolling stops and the tooltip is hidden.
        /// </summary>
        private void WMListViewX_LostFocus(object sender, EventArgs e)
        {
            pushEnterKey = false;
            cursorOut2();
            if (viewPopupTimer != null)
            {
                viewPopupTimer.Enabled = false;
                viewPopupTimer.Dispose();
                viewPopupTimer = null;
            }
            if (inertialScrollTimer != null)       // ここで最終的な
            {
                if (inertialScrollTimer.Enabled)
                {
                    inertialScrollSpeed = 0;
                    inertialScrollTimer.Enabled = false;
                }
            }
            if (textBox2.Visible)
            {
                textBox2.Visible = false;
            }
        }

        #endregion

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls. The picture box fills the client area, panel3 holds the four
        /// header labels along the top, the scroll bar is docked right, and textBox2 starts hidden
        /// as the tooltip. The mouse, resize, focus and key handlers used above are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(321, 355);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.Resize += new System.EventHandler(this.pictureBox1_Resize);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(321, 16);
            this.panel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel3_MouseDown);
            this.panel3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel3_MouseUp);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.Control;
            this.label4.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(173, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 16);
            this.label4.Text = "Get";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(115, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 20);
            this.label3.Text = "Res";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(59, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 20);
            this.label2.Text = "Title";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 20);
            this.label1.Text = "No";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.menuItem1);
            this.contextMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "新しいタブで開く";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "現在のタブで開く";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.Location = new System.Drawing.Point(321, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(13, 371);
            this.vScrollBar1.TabIndex = 2;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // textBox2
            // 
            this.textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox2.BackColor = System.Drawing.SystemColors.Info;
            this.textBox2.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.textBox2.Location = new System.Drawing.Point(3, 22);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox2.Size = new System.Drawing.Size(167, 15);
            this.textBox2.TabIndex = 16;
            this.textBox2.Visible = false;
            // 
            // WMListViewX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.vScrollBar1);
            this.Name = "WMListViewX";
            this.Size = new System.Drawing.Size(334, 371);
            this.GotFocus += new System.EventHandler(this.WMListViewX_GotFocus);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.WMListViewX_KeyUp);
            this.Resize += new System.EventHandler(this.WMListViewX_Resize);
            this.LostFocus += new System.EventHandler(this.WMListViewX_LostFocus);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WMListViewX_KeyDown);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }


}
