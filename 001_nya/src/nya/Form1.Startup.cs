/*
 * Sets up the main form at startup and keeps the form-wide state that its other parts share. The
 * constructor builds the controls and creates the window handle. The Load handler records where
 * the program lives. A short-lived worker thread then marshals formloadIniMMM back onto the UI
 * thread through Invoke, and that method runs the whole start-up sequence in a fixed order: splash
 * image, control setup, settings and database loading, history tab labels, IME modes, and an
 * optional restore of the last reader view on its own thread. The remaining handlers move focus
 * between the category list (wmListViewX3), the board list (wmListViewX4) and the topic lists, and
 * a board-move check rewrites stored board URLs from results the http class collects.
 */
namespace nya
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using static typeset;
    using WMListView;
    using WMTextView;

    public partial class Form1 : Form
    {
        /// <summary>
        /// formIniFlag stays true only while InitializeComponent runs and mainForm is registered.
        /// Layout is suspended over the same span, so hiding and disabling panel7 takes effect
        /// before the first layout pass.
        /// </summary>
        public Form1()
        {
            formIniFlag = true;
            this.SuspendLayout();
            this.InitializeComponent();
            this.CreateHandle(); // as on the device the window exists from here, so formloadIniMM's Invoke comes back to this thread (Mono)
            // Other code reaches the form through this static field, so it must be set before any
            // later step that goes through mainForm.
            Form1.mainForm = this;
            formIniFlag = false;
            this.panel7.Visible = false;
            this.panel7.Enabled = false;
            this.ResumeLayout();

            // Lets pending window messages be handled before the constructor returns.
            Application.DoEvents();
        }

        private void send_message(IntPtr Handle, string mes)
        {
        }
 
        /// <summary>
        /// Derives names from the executing module's full path. For a module at
        /// \Programs\nya\nya.exe, myName becomes "nya.exe", programDir becomes "\Programs\nya" and
        /// the default log folder becomes "\Programs\nya\Log". This has to run before formloadIni,
        /// because later steps build their file paths from programDir.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            Assembly currentAsm = Assembly.GetExecutingAssembly();
            string asmPath = currentAsm.ManifestModule.FullyQualifiedName;
            AppStatus.myName = Path.GetFileName(asmPath);
            asmPath = Path.GetDirectoryName(asmPath);
            AppStatus.programDir = asmPath;
            AppStatus.programDirDefLog = asmPath + @"\Log";
            formloadIni();
        }

        /// <summary>
        /// The wait cursor set here is reset only near the end of formloadIniMMM. formInitThread is
        /// cleared at that same point, so it is non-null while start-up is still in progress.
        /// </summary>
        private void formloadIni()
        {
            Cursor.Current = Cursors.WaitCursor;

            formInitThread = new Thread(new ThreadStart(formloadIniMM));
            formInitThread.Start();

            Application.DoEvents();
        }

        /// <summary>
        /// Runs on the worker thread. Invoke blocks it until formloadIniMMM has finished on the
        /// form's own thread, so all control work during start-up happens on the UI thread.
        /// </summary>
        private void formloadIniMM()
        {
            this.Invoke(new formInitDG(formloadIniMMM));
        }

        private void formloadIniMMM()
        {
            bool splashFlg=false;

            Application.DoEvents();

            // The splash is shown only when nyaSS.jpg sits in the program folder. splashFlg
            // records this so the end of start-up knows to hide the picture box and dispose the
            // image. Any failure while loading the image is swallowed and start-up carries on.
            if (System.IO.File.Exists(AppStatus.programDir + "\\nyaSS.jpg"))
            {
                splashFlg = true;
                int w=this.Width-VK_CAPITAL;
                int h=this.Height-VK_CAPITAL;
                Graphics g = null;
                try
                {
                    // The picture box is placed 10 pixels in from the top-left corner and sized
                    // from the form's current width and height minus VK_CAPITAL.
                    pictureBox9.Bounds = new Rectangle(10, 10, w, h);
                    Bitmap gazou = new Bitmap(AppStatus.programDir + "\\nyaSS.jpg");
                    g = System.Drawing.Graphics.FromImage(gazou);
                    pictureBox9.Image = gazou;
                    pictureBox9.Visible = true;
                }
                catch { }
                finally
                {
                    if (g != null)
                    {
                        g.Dispose();
                    }
                }
            }
            Application.DoEvents();
            Application.DoEvents();
            // formInit must come first: it fills the tabButtons and tabPanels arrays and selects
            // tab 0, and the steps after it use the form in that state.
            formInit();

            Application.DoEvents();
            formIni();
            Application.DoEvents();
            // The delegates are kept in fields so updateTP1, updateTP2 and viewOkiniList can be
            // reached through them later. The text view's formInitWork flag is cleared once they
            // exist.
            this.DUpdateTP1 = new updateTPDG(updateTP1);
            this.DUpdateTP2 = new updateTPDG(updateTP2);
            this.DViewOkiniList = new updateTPDG(viewOkiniList);
            this.wmTextViewX1.formInitWork = false;
            Application.DoEvents();
            typesetTG.tagTbl.init();
            http.init();

            AppStatus.init();

            Application.DoEvents();
            // nyaINI runs AppStatus.load, so the AppStatus settings read further down
            // (InteriorDesign, useTab, ChangeIMEmode, ResViewRecovery and others) hold loaded
            // values only from this point on.
            nyaINI();

            Application.DoEvents();
            programIni();

            Size hisTabMentSize = new Size(10, 30);
            // Adds one placeholder label per pass until tabBtms holds more entries than
            // HistorySize. Starting from an empty list with HistorySize 10, the test passes for
            // counts 0 through 10, so 11 labels are created.
            while (this.tabBtms.Count <= this.BBS.historyDb.HistorySize)
            {
                
                Label hisTabMent = new Label();
                DelGe.setLabelPrm(hisTabMent, new Point(2, 2), hisTabMentSize, AppStatus.tabFont, Color.WhiteSmoke, "****");
                panel6.Controls.Add(hisTabMent);
                tabBtms.Add(hisTabMent);
                // A tap on a tab reaches panel6 at its place there, as the device lets it through.
                hisTabMent.MouseDown += new MouseEventHandler(panel6_MouseDown);
                // MouseUp is forwarded with the point moved into panel6 coordinates by adding the
                // label's Left and Top. A release at (5,3) on a label at Left 40, Top 0 reaches
                // panel6_MouseUp as (45,3). MouseDown is passed on with the label-relative point
                // unchanged.
                hisTabMent.MouseUp += delegate(object s, MouseEventArgs a) { panel6_MouseUp(panel6, new MouseEventArgs(a.Button, a.Clicks, ((Label)s).Left + a.X, ((Label)s).Top + a.Y, a.Delta)); };
            }

            // A non-empty InteriorDesign setting names the design that furnitureLoad applies.
            if (AppStatus.InteriorDesign != "")
            {
                this.furnitureLoad(AppStatus.InteriorDesign);
            }

            jyunkaiInfoPanel_ini();

            AppStatus.ProcAppTblLoad();

            BBS.TXDB.TSDB.fileCleanup();

            // The typesetting width is the text view bitmap's width minus its left and right
            // spaces. For example, 480 - (4 + 4) = 472. It is computed after nyaINI has run
            // wmTextViewX1.init.
            typesetTT.width = wmTextViewX1.viewBMP.Width - (wmTextViewX1.LeftSpace + wmTextViewX1.RightSpace);
            // OpenNETCF drawing is switched on only when both of its DLLs are present next to the
            // program.
            if (System.IO.File.Exists(AppStatus.programDir + "\\OpenNETCF.dll") && System.IO.File.Exists(AppStatus.programDir + "\\OpenNETCF.Drawing.dll"))
            {
                WMimage.useOpenNETCF = true;
            }
            WMimage.imageViewerZoomQuality = AppStatus.imageViewerZoomQuality;
            Application.DoEvents();
            this.ResumeLayout();
            Application.DoEvents();
            Cursor.Current = Cursors.Default;
            
            // The last reader view is restored only when the setting is on and a stored key
            // exists. The saved tab is selected first, then resViewRecovery does the loading on a
            // separate thread.
            if (AppStatus.ResViewRecovery && AppStatus.ResViewRcvDT != "")
            {
                selectTab(AppStatus.ResViewRcvVT);
                resViewRecovery();
            }
            if (AppStatus.useTab)
            {
                setHisPanel();
            }
            else
            {
                sureTabHide();
            }

            // When enabled, the two text boxes get kana input mode and the list views, text view
            // and main form get alphanumeric mode, all through changeIMEMode.
            if (AppStatus.ChangeIMEmode)
            {
                changeIMEMode(textBox2.Handle, IMEMODE.IMEMODE_KANA_JAPANESE, false);
                changeIMEMode(textBox4.Handle, IMEMODE.IMEMODE_KANA_JAPANESE, false);
                changeIMEMode(wmListViewX3.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
                changeIMEMode(wmListViewX4.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
                changeIMEMode(wmListViewX5.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
                changeIMEMode(wmListViewX1.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
                changeIMEMode(wmListViewX2.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
                changeIMEMode(wmTextViewX1.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
                changeIMEMode(Form1.mainForm.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
            }

            // Caps concurrent HTTP connections per host at 5 for service points created after this
            // line.
            System.Net.ServicePointManager.DefaultConnectionLimit = 5;

            // The status panel is shown, printed with event code 0 and worker type 8, then hidden,
            // but only when the setting is on and entry 8 of jyunkaiInfoProcWIDtbl is non-zero.
            if (AppStatus.printJyunkaiStatus)
            {
                if (mainForm.jyunkaiInfoProcWIDtbl[8] != 0)
                {
                    this.jyunkaiInfoPanel_on();
                    this.jyunkaiInfoEventCode = 0;
                    this.jyunkaiInfoWorkerTp = 8;
                    jyunkaiInfoPanel_print();
                    jyunkaiInfoPanel_off();
                }
            }


            // Hides the splash and releases its bitmap. The null check covers the case where the
            // image failed to load earlier.
            if (splashFlg)
            {
                pictureBox9.Visible = false;
                try
                {
                    if (pictureBox9.Image != null)
                    {
                        pictureBox9.Image.Dispose();
                        pictureBox9.Image = null;
                    }
                }
                catch { }
                pictureBox9.Enabled = false;
            }
            // Forces a collection of the start-up garbage, then pauses the UI thread for half a
            // second before formInitThread is cleared to mark start-up as finished.
            GC.Collect();
            Thread.Sleep(500);

            Application.DoEvents();

            formInitThread = null;
        }

        private int okiniChgOrdModeSelN = -1;

        private string selectOkiniCate = "";
        private ArrayList nextOkiniTbl = new ArrayList();

        private void receiveCmdMessage(string str)
        {
        }

        /// <summary>
        /// The arrays are filled in matching order, so tabButtons[i] goes with tabPanels[i]. Every
        /// panel is docked to fill, so the selected one covers the whole area. iconPicBoxs lists
        /// pictureBox2, 4, 5 and 1, which receive images 8, 9, 10 and 7 of imageList1 below.
        /// </summary>
        private void formInit()
        {
            this.iconPicBoxs = new PictureBox[] { this.pictureBox2, this.pictureBox4, this.pictureBox5, this.pictureBox1 };
            tabButtons = new Button[] { tabBtn1, tabBtn2, tabBtn3, tabBtn4, tabBtn5 };
            tabPanels = new Panel[] { tabPanel1, tabPanel2, tabPanel3, tabPanel4, tabPanel5 };
            foreach (Panel p in tabPanels)
            {
                p.Dock = DockStyle.Fill;
            }
            this.selectTab(0);
            this.jyunkaiInfoPanelOFFCB = new TimerCallback(jyunkaiInfoPanel_off_m);
            this.textBox4.Visible = false;
            pictureBox6.Image = imageList3.Images[4];
            pictureBox2.Image = imageList1.Images[8];
            pictureBox4.Image = imageList1.Images[9];
            pictureBox5.Image = imageList1.Images[10];
            pictureBox1.Image = imageList1.Images[7];
            // The default icon size is taken from pictureBox1's height as laid out by the
            // designer.
            AppStatus.IconSizeDef = pictureBox1.Height;
        }

        /// <summary>
        /// The thread is kept in ResViewRecoveryThread, and resViewRecoveryM sets the field back to
        /// null when it finishes.
        /// </summary>
        private void resViewRecovery()
        {
            ResViewRecoveryThread = new Thread(new ThreadStart(resViewRecoveryM));
            ResViewRecoveryThread.Start();
        }
        /// <summary>
        /// ResViewRcvDT must split on '|' into at least three parts. For "A|B|C", the category is
        /// looked up with getCateN("A"), the board with getCateDataN("B"), and the topic with
        /// topics.get("A","B","C"). Any exception, including one raised after a lookup finds
        /// nothing, lands in the catch block, which clears viewTopi and viewTopiTSDT.
        /// </summary>
        private void resViewRecoveryM()
        {
            try
            {
                DB.TopicData tmpTopi = null;
                DB.CategoryDB cDB = null;
                DB.CategoryData cData = null;
                string[] tmpAry = AppStatus.ResViewRcvDT.Split('|');
                if (tmpAry.Length > 2)
                {
                    cDB = BBS.bbsDb.getCateN(tmpAry[0]);
                    if (cDB != null)
                    {
                        cData = cDB.getCateDataN(tmpAry[1]);
                        if (cData != null)
                        {
                            DB.Topics topics = BBS.topicDB.get(tmpAry[0], tmpAry[1], cData.url);
                            if (topics != null)
                            {
                                tmpTopi = topics.get(tmpAry[0], tmpAry[1], tmpAry[2]);
                            }
                        }
                    }
                }

                if (tmpTopi != null)
                {
                    // The typeset cache is keyed by the same stored string, and Add builds a new
                    // entry from the topic when none exists.
                    viewTopiTSDT = BBS.TXDB.TSDB.get(AppStatus.ResViewRcvDT);
                    if (viewTopiTSDT == null)
                    {
                        viewTopiTSDT = BBS.TXDB.TSDB.Add(tmpTopi);
                    }
                }
                if (tmpTopi.get != "")
                {
                    if (viewTopiTSDT != null)
                    {
                        // Only an entry with typeset text is restored. Its text, line, jump,
                        // anchor, ID, name, picture and AA tables, its line count and the topic's
                        // read position are all copied into the text view before it is redrawn.
                        if (viewTopiTSDT.TSText.Length > 0)
                        {
                            this.viewTopi = tmpTopi;
                            this.viewTopi = viewTopiTSDT.topi;
                            this.wmTextViewX1.resAnchorTbl = viewTopiTSDT.resAnchorTbl;
                            this.wmTextViewX1.idTbl = viewTopiTSDT.idTbl;
                            this.wmTextViewX1.idblkTbl = viewTopiTSDT.idblkTbl;
                            this.wmTextViewX1.nameTbl = viewTopiTSDT.nameTbl;
                            this.wmTextViewX1.pictureTbl = viewTopiTSDT.pictureTbl;

                            this.wmTextViewX1.newText = viewTopiTSDT.TSText;
                            this.wmTextViewX1.lineTbl = viewTopiTSDT.TSlineTbl;
                            this.wmTextViewX1.linePosTbl = viewTopiTSDT.TSlinePosTbl;
                            this.wmTextViewX1.jumpTbl = viewTopiTSDT.TSjumpTbl;
                            this.wmTextViewX1.MaxLine = viewTopiTSDT.maxLine;
                            this.wmTextViewX1.setMaxLine(viewTopiTSDT.maxLine);
                            this.wmTextViewX1.AATbl = viewTopiTSDT.AATbl;
                            this.wmTextViewX1.readPosBak = viewTopiTSDT.topi.readpos;
                            this.wmTextViewX1.readPos = viewTopiTSDT.topi.readpos;
                            mainForm.wmTextViewX1.InfoPrintString = "【" + tmpTopi.parent.boardname + "】" + tmpTopi.title + " (" + tmpTopi.get + ")";

                            // A positive pos moves the view to the line after TSjumpTbl[pos]. For
                            // example, pos 3 with 10 entries uses TSjumpTbl[3] + 1. When the table
                            // has pos or fewer entries, index pos - 1 is used instead, so a count
                            // of 3 with pos 3 reads TSjumpTbl[2].
                            if (tmpTopi.pos > 0)
                            {
                                if (this.viewTopiTSDT.TSjumpTbl.Count > tmpTopi.pos)
                                {
                                    this.wmTextViewX1.ViewLineWO = viewTopiTSDT.TSjumpTbl[tmpTopi.pos] + 1;
                                }
                                else if (viewTopiTSDT.TSjumpTbl.Count > 0)
                                {
                                    this.wmTextViewX1.ViewLineWO = viewTopiTSDT.TSjumpTbl[tmpTopi.pos - 1] + 1;
                                }
                            }
                            // viewUpdate is called before reDraw so the redraw uses the newly
                            // assigned tables and position.
                            this.wmTextViewX1.viewUpdate();

                            this.wmTextViewX1.reDraw();

                            if (AppStatus.useTab)
                            {
                                setHisPanel();
                            }
                        }
                    }
                    else
                    {
                        this.viewTopi = null;
                        this.viewTopiTSDT = null;
                    }
                }
                else
                {
                    this.viewTopi = null;
                    this.viewTopiTSDT = null;
                }
            }
            catch
            {
                this.viewTopi = null;
                this.viewTopiTSDT = null;
            }
            ResViewRecoveryThread = null;

        }

        /// <summary>
        /// BBS holds the databases used across the form: the board list (bbsDb), topic lists
        /// (topicDB), history, favourites and the typeset text cache (TXDB).
        /// </summary>
        public DB BBS = new DB();
        public Hashtable AppParameter = new Hashtable();
        public MemoryStatus memoryST = new MemoryStatus();
        private bool formIniFlag = true;
        private bool resizeworkFlg = true;
        private MenuItem TextPTNList = new MenuItem();
        /// <summary>
        /// Loads settings before initialising the views and menus that depend on them, then reads
        /// the text patterns, NG table, images and URL-replace data, and loads the databases last.
        /// Any exception while reading the databases is swallowed, so start-up continues with
        /// whatever was read before it.
        /// </summary>
        public void nyaINI()
        {
            // Set before load, so the IME switching stays on unless the loaded settings turn it
            // off.
            AppStatus.ChangeIMEmode = true;
            AppStatus.load();

            this.wmTextViewX1.init();
            this.wmListViewX1.init();
            this.wmListViewX2.init();
            this.wmListViewX3.init();
            this.wmListViewX4.init();
            this.wmListViewX5.init();

            setMenuItem();

            AppStatus.loadTextPattern();

            AppStatus.loadNGTbl();

            picTmpMove();

            setImageList();

            readImageViewURLReplaceDAT();
            
            try
            {
                BBS.bbsDb.read();
                BBS.bbsDb.readN();
                BBS.okiniiriDb.load();
                BBS.historyDb.load();
            }
            catch { }
        }

        /// <summary>
        /// Shows the version text in a message box, copies the same text to the clipboard, and
        /// brings the form back to the front.
        /// </summary>
        private void nyaVersionCopy(object sender, EventArgs e)
        {
            MessageBox.Show("ﾆｬｰ " + AppStatus.verinfo);
            Clipboard.SetDataObject(AppStatus.verinfo);
            this.Activate();
        }

        /// <summary>
        /// Writes to nyaLog.txt beside the module. The first call in a run (writeAppLogFlg still
        /// false), or any call when the file is missing, recreates the file empty. Later calls
        /// append to it. Each message is written as Shift_JIS followed by CRLF. Failures are
        /// ignored, and the stream is closed in finally either way.
        /// </summary>
        private void writeAppLog(string mes)
        {
            Assembly currentAsm = Assembly.GetExecutingAssembly();
            string asmPath = currentAsm.ManifestModule.FullyQualifiedName;
            asmPath = Path.GetDirectoryName(asmPath) + @"\nyaLog.txt";
            FileStream fs = null;
            try
            {
                if (!writeAppLogFlg || !File.Exists(asmPath))
                {
                    fs = File.Create(asmPath);
                    writeAppLogFlg = true;

                }
                else
                {
                    fs = File.Open(asmPath, FileMode.Append, FileAccess.Write);
                }
                if (fs != null)
                {
                    Encoding enc = Encoding.GetEncoding("Shift_JIS");
                    byte[] b = enc.GetBytes(mes + "\r\n");
                    fs.Write(b, 0, b.Length);
                }
            }
            catch { }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }
        private void programEnd(object sender, EventArgs e)
        {
            this.Close();
        }

        private void boardMoveCheck(object sender, EventArgs e)
        {
            boardMoveCheck();
        }
        /// <summary>
        /// Registers boardMoveCheckE as the completion callback, then refills boardsURITbl with the
        /// board URLs whose host matches one of the two domain suffixes in the pattern. The check
        /// itself starts only when at least one URL was collected.
        /// </summary>
        private void boardMoveCheck()
        {
            http.BMovChkT = new http.httpProcDG(boardMoveCheckE);
            http.boardsURITbl.Clear();
            foreach (DB.CategoryDB cate in BBS.bbsDb.categoryDBPool)
            {
                foreach (DB.CategoryData cData in cate.CategoryDataPool)
                {
                    Match mchs = Regex.Match(cData.url, "^.*(\\.2ch\\.net|\\.bbspink\\.com)/(.*)/?");
                    if (mchs.Success)
                    {
                        http.boardsURITbl.Add(cData.url);
                    }
                }
            }
            if (http.boardsURITbl.Count > 0)
            {
                http.boardMoveChk();
            }
        }
        /// <summary>
        /// Runs with the results the http class stored in boardsURIres. For each board URL, group 1
        /// is the text up to and including the first '/' and group 2 is the rest. When the map
        /// gives a different, non-empty value for group 1, the URL becomes that value plus group 2.
        /// For example, "a/b/" with "a/" mapped to "c/" becomes "c/b/". The board list is refreshed
        /// and saved even when nothing changed, and the count goes to appLog and label3.
        /// </summary>
        private void boardMoveCheckE(StringBuilder mes)
        {
            Match m;
            int BBScnt = 0;
            AppStatus.appLog.Append("2ch板移動検索\r\n");
            foreach (DB.CategoryDB cate in BBS.bbsDb.categoryDBPool)
            {
                foreach (DB.CategoryData tmpBoardData in cate.CategoryDataPool)
                {
                    m = Regex.Match(tmpBoardData.url, @"^(.*?/)(.*/?)");
                    if (http.boardsURIres.ContainsKey(m.Groups[1].Value))
                    {
                        string rURL = http.boardsURIres[m.Groups[1].Value];
                        if ((rURL != "") && (rURL != m.Groups[1].Value))
                        {
                            AppStatus.appLog.Append(tmpBoardData.url + " → " + rURL+m.Groups[2].Value + "\r\n");
                            tmpBoardData.url = rURL + m.Groups[2].Value;
                            BBScnt++;
                        }
                    }
                }
            }
            this.updateBoardListMM();
            BBS.bbsDb.save();
            if (BBScnt > 0)
            {
                AppStatus.appLog.Append(BBScnt.ToString() + "件を更新しました\r\n");
                DelGe.LBL_setTxt(mainForm.label3, BBScnt.ToString() + "件を更新しました\r\n詳細は接続ログを参照してください\r\n");
            }
            else
            {
                AppStatus.appLog.Append("板移動はありません\r\n");
                DelGe.LBL_setTxt(mainForm.label3, "板移動はありません\r\n");
            }
        }

        //http2
        public http2[] httpJyunkaiTT = new http2[15];

        public StringBuilder[] httpJyunkaiMsg = new StringBuilder[] { new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16), new StringBuilder(16) };
        public StringBuilder JyunkaiResult = new StringBuilder();
        public ArrayList httpJyunkaiTbl = new ArrayList();
        public int httpJyunkaiItemMax = 1;

        //http
        private List<DB.TopicData> jyunkaiQueue = new List<DB.TopicData>();
        private DB.TopicData dmyTopi = new DB.TopicData("@dummy Topi@");

        //single_wmtextviewx
        private Hashtable functionKeyList = new Hashtable();
        private Hashtable functionKeyList0 = new Hashtable();
        private Hashtable functionKeyList1 = new Hashtable();
        private Hashtable functionKeyList2 = new Hashtable();
        private Hashtable functionKeyList3 = new Hashtable();
        private Hashtable functionKeyList4 = new Hashtable();
        private Hashtable functionKeyList5 = new Hashtable();
        private Hashtable functionKeyList6 = new Hashtable();
        private DateTime funcKeyClickTime = DateTime.Now;

        //moveCursorKey
        private Stack moveCursorStack = new Stack();
        private ICrelativeTopi cmpRT = new ICrelativeTopi();


        /// <summary>
        /// Every key handler marks the key as handled first, even when form1KeyDelFlg is 1 and the
        /// handler returns without doing anything else. Moving left from the category list goes to
        /// tab 4 when writeTabMove is set. Otherwise it goes to tab 3 and focuses the text view.
        /// </summary>
        private void cateKeyDowmLeft(KeyEventArgs e)
        {
            if (e != null)
            {
                e.Handled = true;
            }
            if (form1KeyDelFlg == 1)
            {
                return;
            }
            resViewTabSelMode = false;
            if (AppStatus.writeTabMove)
            {
                this.selectTab(4);
            }
            else
            {
                this.selectTab(3,false);
                this.wmTextViewX1.Focus();
            }
        }

        /// <summary>
        /// List cursor positions start at 1: selectIndex 1 corresponds to Data[0], so a value below
        /// 1 means no item is selected. Moving right focuses the board list and puts the cursor on
        /// its first item if none is selected.
        /// </summary>
        private void cateKeyDowmRight(KeyEventArgs e)
        {
            if (e != null)
            {
                e.Handled = true;
            }
            if (form1KeyDelFlg == 1)
            {
                return;
            }

            wmListViewX4.Focus();
            if (wmListViewX4.Data.Count > 0 && wmListViewX4.selectIndex < 1)
            {
                wmListViewX4.setCursorPos(1);
                wmListViewX4.viewUpdate();
            }
        }

        private int lv2viewIndex = -1;
        /// <summary>
        /// Same as moving right, except the board list gets focus only when it has items.
        /// </summary>
        private void cateKeyDowmItemSel(KeyEventArgs e, object tag, int selIndex, int mode)
        {
            if (e != null)
            {
                e.Handled = true;
            }
            if (form1KeyDelFlg == 1)
            {
                return;
            }

            if (wmListViewX4.Data.Count > 0)
            {
                wmListViewX4.Focus();
                if (wmListViewX4.selectIndex < 1)
                {
                    wmListViewX4.setCursorPos(1);
                    wmListViewX4.viewUpdate();
                }
            }
        }

        /// <summary>
        /// Moving left from the board list returns focus to the category list and selects its first
        /// item if none is selected.
        /// </summary>
        private void bodKeyDowmLeft(KeyEventArgs e)
        {
            if (e != null)
            {
                e.Handled = true;
            }
            if (form1KeyDelFlg == 1)
            {
                return;
            }

            wmListViewX3.Focus();
            if (wmListViewX3.Data.Count > 0 && wmListViewX3.selectIndex < 1)
            {
                wmListViewX3.setCursorPos(1);
                wmListViewX3.viewUpdate();
            }
        }

        /// <summary>
        /// Moving right switches to tab 1. It prefers wmListViewX5 when that list has items, falls
        /// back to wmListViewX2, and focuses wmListViewX5 when both are empty.
        /// </summary>
        private void bodKeyDowmRight(KeyEventArgs e)
        {
            if (e != null)
            {
                e.Handled = true;
            }
            if (form1KeyDelFlg == 1)
            {
                return;
            }

            this.selectTab(1,false);
            if (wmListViewX5.Data.Count > 0)
            {
                wmListViewX5.Focus();
                if (wmListViewX5.selectIndex < 1)
                {
                    wmListViewX5.setCursorPos(1);
                    wmListViewX5.viewUpdate();
                }
            }
            else if (wmListViewX2.Data.Count > 0)
            {
                wmListViewX2.Focus();
                if (wmListViewX2.selectIndex < 1)
                {
                    wmListViewX2.setCursorPos(1);
                    wmListViewX2.viewUpdate();
                }
            }
            else
            {
                wmListViewX5.Focus();
            }
        }

        /// <summary>
        /// Opens the board under the cursor. selectIndex 3 reads Data[2]. The topic list is looked
        /// up by category, title and URL and created when missing. The board is recorded in
        /// history, refreshed and shown with the cursor reset to 1, and label3 is cleared.
        /// </summary>
        private void bodKeyDowmItemSel(KeyEventArgs e,object tag,int selIndex,int mode)
        {
            if (e != null)
            {
                e.Handled = true;
            }
            if (form1KeyDelFlg == 1)
            {
                return;
            }

            if (wmListViewX4.Data.Count > 0 && wmListViewX4.selectIndex > 0)
            {
                this.selectTab(2,false);
                wmListViewX1.Focus();
                DB.CategoryData tCate = (DB.CategoryData)(wmListViewX4.Data[wmListViewX4.selectIndex - 1].tag);
                if (tCate != null)
                {
                    DB.Topics currentBoard = BBS.topicDB.get(tCate.category, tCate.title, tCate.url);
                    if (currentBoard == null)
                    {
                        currentBoard = BBS.topicDB.add(tCate.id, tCate.url, tCate.category, tCate.title);
                    }
                    this.viewBoard = currentBoard;
                    BBS.historyDb.add(currentBoard);
                    wmListViewX1.setCursorPos(1);
                    currentBoard.update();
                    this.viewTopicList(currentBoard);
                    this.updateTP2();
                }
                label3.Text = "";
            }
        }

        /// <summary>
        /// A double-click in the category list only moves focus to the board list, and only when
        /// that list has items and none is selected.
        /// </summary>
        private void lv3DblClk(object sender, EventArgs e)
        {
            if (wmListViewX4.Data.Count > 0 && wmListViewX4.selectIndex < 1)
            {
                wmListViewX4.Focus();
            }
        }

        /// <summary>
        /// Opens the selected board the same way as bodKeyDowmItemSel, but does not add it to
        /// history and ignores form1KeyDelFlg.
        /// </summary>
        private void lv2DblClk(object sender, EventArgs e)
        {
            if (wmListViewX4.Data.Count > 0 && wmListViewX4.selectIndex > 0)
            {
                this.selectTab(2,false);
                wmListViewX1.Focus();
                DB.CategoryData tCate = (DB.CategoryData)(wmListViewX4.Data[wmListViewX4.selectIndex - 1].tag);
                if (tCate != null)
                {
                    DB.Topics currentBoard = BBS.topicDB.get(tCate.category, tCate.title, tCate.url);
                    if (currentBoard == null)
                    {
                        currentBoard = BBS.topicDB.add(tCate.id, tCate.url, tCate.category, tCate.title);
                    }
                    this.viewBoard = currentBoard;
                    wmListViewX1.setCursorPos(1);
                    currentBoard.update();
                    this.viewTopicList(currentBoard);
                    this.updateTP2();
                }
                label3.Text = "";
            }
        }

        /// <summary>
        /// The timer is stopped and disposed first, so each timer run refills the list only once.
        /// lv2viewIndex keeps the 0-based category index. Each board becomes an item with image 5.
        /// With no category selected, the board list is left empty.
        /// </summary>
        private void chgBoardCateM(object sender, EventArgs e)
        {
            if (chgBoardCateTimer != null)
            {
                chgBoardCateTimer.Enabled = false;
                chgBoardCateTimer.Dispose();
                chgBoardCateTimer = null;
            }
            wmListViewX4.clear();
            if (wmListViewX3.selectIndex > 0)
            {
                lv2viewIndex = wmListViewX3.selectIndex - 1;
                foreach (DB.CategoryData kpData in ((DB.CategoryDB)wmListViewX3.Data[lv2viewIndex].tag).CategoryDataPool)
                {
                    WMListItem li = new WMListItem();
                    li.Title = kpData.title;
                    li.tag = kpData;
                    li.imageNo = 5;
                    wmListViewX4.Data.add(li);
                }
            }
            wmListViewX4.setDatalength();
            wmListViewX4.setCursorPos(1);

            wmListViewX4.view();
        }
        private MSG msgPP = new MSG();

        public StringBuilder connectMsg = new StringBuilder(50);
        /// <summary>
        /// Has 10 entries. Start-up reads entry 8 to decide whether to print the status panel.
        /// </summary>
        public int[] jyunkaiInfoProcWIDtbl = new int[10];
        private Dictionary<string, string[]> jyunkaiInfoProc = new Dictionary<string, string[]>();
        private Dictionary<string, Bitmap> jyunkaiInfoProcImg = new Dictionary<string, Bitmap>();
        private Dictionary<string, string> jyunkaiInfoProcWav = new Dictionary<string, string>();
        private SolidBrush jyunkaiInfoBrush0 = new SolidBrush(Color.Green);
        private SolidBrush jyunkaiInfoBrush1 = new SolidBrush(Color.Red);
        private SolidBrush jyunkaiInfoBrush2 = new SolidBrush(Color.Blue);
        private SolidBrush jyunkaiInfoBrush3 = new SolidBrush(Color.Gold);
        private SolidBrush jyunkaiInfoBrush4 = new SolidBrush(Color.Black);
        private SolidBrush jyunkaiInfoBrush5 = new SolidBrush(Color.SandyBrown);
        private StringFormat jyunkaiInfoTextSF = new StringFormat();
        private StringFormat jyunkaiInfoTextSF2 = new StringFormat();
        private Rectangle jyunkaiInfoText1 = new Rectangle();
        private Rectangle jyunkaiInfoText2 = new Rectangle();
        private Rectangle jyunkaiInfoText3 = new Rectangle();
        private Rectangle jyunkaiInfoBox1 = new Rectangle();
        private Rectangle jyunkaiInfoBox2 = new Rectangle();
        private Font jyunkaiInfoFont1 = new Font("Tahoma", 5f, FontStyle.Regular);
        private Font jyunkaiInfoFont2 = new Font("Tahoma", 5f, FontStyle.Regular);
        private int jyunkaiInfoWL = 15;
        private int jyunkaiInfoBS = 100;
        private int jyunkaiInfoBSh = 100;
        private int w2chtabkeep = 9;
        private ArrayList wcbHistoryTbl = new ArrayList();
        private int imgScale = 100;
        private string imgfilePath = "";
        private List<string> imageViewZVlist = new List<string>();
        private string imageViewZVfn = "";
        public Stack textViewerStack = new Stack();
        private string picUrl = "";
        private string imageUrl = "";
        public Hashtable PictogramTbl = new Hashtable();
        public MenuItem tab1mentL = new MenuItem();
        public MenuItem tab2mentL = new MenuItem();
        public MenuItem tab3mentL = new MenuItem();
        public MenuItem tab4mentL = new MenuItem();
        public MenuItem tab5mentL = new MenuItem();
        public MenuItem tab6mentL = new MenuItem();
        public MenuItem tab1mentR = new MenuItem();
        public MenuItem tab2mentR = new MenuItem();
        public MenuItem tab3mentR = new MenuItem();
        public MenuItem tab4mentR = new MenuItem();
        public MenuItem tab5mentR = new MenuItem();
        public MenuItem tab6mentR = new MenuItem();
        public MenuItem hisTabMenuI = new MenuItem();
        public MenuItem qResMenuI = new MenuItem();
        public MenuItem imageViewMenuI = new MenuItem();
        public MenuItem tabMentDmyR = new MenuItem();
        public MenuItem tabMentDmyL = new MenuItem();
        public List<List<MenuItem>> menuItemSwitchTbl = new List<List<MenuItem>>() { new List<MenuItem>(), new List<MenuItem>(), new List<MenuItem>(), new List<MenuItem>(), new List<MenuItem>(), new List<MenuItem>(), new List<MenuItem>(), new List<MenuItem>(), new List<MenuItem>(), new List<MenuItem>() };
        public List<List<MenuItem>> menuItemContentsChgTbl = new List<List<MenuItem>>() { new List<MenuItem>(), new List<MenuItem>() };
        private DateTime autoReloadStartTime = DateTime.Now;
        private string autoReloadKey = "";
        private string updateCntResBk = "";
        private DateTime updateStopTime = DateTime.Now;
        private DateTime nsurestime = DateTime.Now;
        private bool resViewTabSee = true;
        private int resViewTabCursorIdx = -1;
        private DateTime resViewTabTapTime = DateTime.Now;
        /// <summary>
        /// Holds the history tab labels that formloadIniMMM creates, one more than HistorySize.
        /// </summary>
        private ArrayList tabBtms = new ArrayList();
        private int tabBtmWidth = 30;
        private int tabBtmWLen = 1;
        private int h = 30;
        private int hisTabEditSelB = -1;
    }

}
