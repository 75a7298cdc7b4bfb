/*
 * Downloads bulletin-board thread logs, merges them with the locally saved copy and writes the
 * result back to disk. chkUpdate starts chkUpdataM on a worker thread, which takes topics one by
 * one from httpProcGetQue or cirTopiList and runs getTopiLog on each. getTopiLog reads the local
 * file, checks it against the topic record and requests either the whole thread or only the new
 * part. getWebDataGMBT does the HTTP work with retries and fallback URLs, turning HTML or
 * field-based replies into "<>"-separated lines through machi2dat and jbbsshitaraba2dat. Inputs
 * and results travel through shared fields such as bordtype, getWebDataGdata and lastmodified, and
 * progress leaves through the delegate fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.GZip;
using System.Collections;
using System.Drawing;
using System.Text.RegularExpressions;

namespace nya
{
    /// <summary>
    /// Fetch state lives in instance fields that getTopiLog, getWebDataGMBT and the converters all
    /// read and write, so one instance runs one fetch sequence at a time; http2IDX is what tells
    /// instances apart in callbacks and log lines.
    /// </summary>
    public class http2
    {
        /// <summary>
        /// Caps the first byte buffer of a plain dat download: the buffer starts at the smaller of
        /// Content-Length and 40960 and is enlarged only when more bytes arrive than it can hold.
        /// </summary>
        public static int dataBufferSize = 4096 * 10;
        public static int readBlockLength = 4096;

        /// <summary>
        /// Status callback; every call passes http2IDX, a numeric event code and a short code
        /// string, for example (http2IDX, 8, "25") as a batch starts and (http2IDX, 5, "01") when a
        /// topic's post count changed.
        /// </summary>
        public delegate void httpPrintSTDG(int threadID, int eventCode, string st);
        public delegate bool httpProcChkDG();
        public delegate void httpProcDG(StringBuilder str);
        public delegate void httpProcEndDG();
        public delegate void httpProcFinDG(int c);
        public delegate DB.TopicData httpProcGetQueDG();

        public Thread WGG2Thread;
        public bool WGG2ThreadFlag = false;

        /// <summary>
        /// Receives text to display: first the local log, then readDataNow (local text plus
        /// everything downloaded so far) at intervals. A fetch sets it to null as soon as the main
        /// form's viewTopi is not the topic being fetched, and nothing in this class restores it.
        /// </summary>
        public httpProcDG httpProc;
        public httpProcEndDG httpProcEnd;
        /// <summary>
        /// Called with http2IDX when the worker finishes, either at the end of chkUpdataM or after
        /// stop2M has aborted the thread; chkUpdataM clears it and httpProcEnd afterwards, so each
        /// is called at most once per run.
        /// </summary>
        public httpProcFinDG httpProcFin;
        public httpProcEndDG httpProcStart;
        /// <summary>
        /// Called whenever the local text is discarded (missing file, count or size mismatch,
        /// newline check failure, 416 reply, restart from archive), so whatever httpProc has shown
        /// can be cleared before the replacement text arrives.
        /// </summary>
        public httpProcEndDG httpProcTSDataClear;

        /// <summary>
        /// Polled during downloads: partial text is pushed to httpProc only when it returns false,
        /// and the final push in getWebDataGMBT waits in 500 ms steps while it returns true.
        /// </summary>
        public httpProcChkDG httpProcTSF;

        /// <summary>
        /// Topic source that chkUpdataM prefers over cirTopiList; a null return ends the worker
        /// loop.
        /// </summary>
        public httpProcGetQueDG httpProcGetQue;

        public httpPrintSTDG httpPrintST;
        public httpProcFinDG httpProcPrintProgressbar;

        /// <summary>
        /// Board kind from BBScheck.getBodeType, set by getTopiLog and read by getWebDataGMBT, so
        /// it must be set before a fetch. 0 uses a plain dat URL with byte ranges; 2, 3 and 9 use
        /// HTML read scripts; 1 uses a raw-mode script. getTopiLog resets it to 0 at the end.
        /// </summary>
        public int bordtype;

        /// <summary>
        /// When above 0, a plain dat download stops once more than this many newlines have arrived,
        /// and getWebDataGdataLen is cut to the byte offset just past the last complete line.
        /// </summary>
        public int cyottomiLine;

        /// <summary>
        /// True while chkUpdataM works through its queue. While it is true (or WGG2ThreadFlag is
        /// set), connection errors go to the status label instead of a MessageBox, and HTML page
        /// titles are shown in the label.
        /// </summary>
        public bool getWebDataGMbatmode;
        public bool getTopiMode;

        /// <summary>
        /// Request URL handed from getWebDataGXBT to getWebDataGMBT; getWebDataGMBT copies it into
        /// burl and rewrites only the copy, so the fallback logic can still match this original
        /// value.
        /// </summary>
        private string getWebDataGurl = "";
        /// <summary>
        /// Response buffer that getWebDataGXBT returns as-is, not copied: a caller holding the
        /// result shares this builder, and the next getWebDataGXBT call empties it.
        /// </summary>
        private StringBuilder getWebDataGdata = new StringBuilder();
 
        /// <summary>
        /// Per-request parameters in place of method arguments: "REF", "BBS", "KEY" and "START"
        /// build query strings for board types 1, 2, 3 and 9, while "Range" (an int) and
        /// "If-Modified-Since" (a string) become request headers for types 0 and 2. It is the
        /// caller's table, so removing "Range" or "If-Modified-Since" here also removes it for the
        /// caller.
        /// </summary>
        private Hashtable getWebDataHeaders;
        /// <summary>
        /// Last-Modified of the last response that produced data; getTopiLog stores it in the
        /// topic's LastG, which comes back on the next partial fetch as If-Modified-Since.
        /// </summary>
        public string lastmodified = "";

        /// <summary>
        /// Set true at the start of every attempt and false once a response has been read, so it is
        /// still true after a failed attempt or an early offline return; getTopiLog turns it into
        /// topic status 9 or 0.
        /// </summary>
        public bool getWebDataGErrFlag = false;
        /// <summary>
        /// Set to 416 only when a plain dat request carrying a Range header is refused as out of
        /// range; getTopiLog reacts by throwing away the local log and fetching the whole dat.
        /// </summary>
        public int getWebDataGErrCode = 0;
        /// <summary>
        /// Length of the data from the last fetch: characters of converted text for board types 1,
        /// 2, 3 and 9, the Content-Length in bytes for type 0, and 0 when nothing new came back.
        /// </summary>
        public int getWebDataGdataLen;
        public int http2IDX;
        public int jyunkaiGet;
        public int jyunkaiErr;

        /// <summary>
        /// When true, progressBar2 follows the byte count of the current download and is reset to 0
        /// once it finishes.
        /// </summary>
        public bool singleMode = false;

        public string http2ID = "";

        /// <summary>
        /// In the code here, only the branch that re-fetches a plain dat after its first byte
        /// failed the newline check writes to this log.
        /// </summary>
        public StringBuilder log = new StringBuilder();

        /// <summary>
        /// jyunkaiLog records every step of each topic and is appended to AppStatus.appLog when the
        /// worker ends; jyunkaiUpdateLog gets one line per topic whose post count changed;
        /// jyunkaiErrLog gets timeouts, connection failures and save failures.
        /// </summary>
        public StringBuilder jyunkaiLog = new StringBuilder();
        public StringBuilder jyunkaiUpdateLog = new StringBuilder();
        public StringBuilder jyunkaiErrLog = new StringBuilder();

        /// <summary>
        /// Set only by stop and never cleared in this class, so after a stop the worker loop breaks
        /// before processing any further item, including on later chkUpdate runs of the same
        /// instance.
        /// </summary>
        private bool stopFlg = false;
        public Thread WGG2StopThread = null;

        /// <summary>
        /// Fallback queue used when httpProcGetQue is null; items are taken from the front and
        /// removed, so the caller's list empties as the worker runs.
        /// </summary>
        private ArrayList cirTopiList;
        /// <summary>
        /// Label prefix built from http2IDX; download code appends byte or line counts to it for
        /// the status label.
        /// </summary>
        private string cirTopiST = "";

        /// <summary>
        /// UDdts starts when a topic fetch starts, and the first successful response moves it to
        /// that moment and clears UDdtsF, so the logged "time" covers the download itself rather
        /// than the connection wait. Example: connecting 3 s, downloading 2 s logs about 2 sec.
        /// </summary>
        private DateTime UDdts;
        private bool UDdtsF;
        private int strLengthWork = 0;

        /// <summary>
        /// Trims the shared application log on every construction: once it passes 4000 characters
        /// the oldest 2000 are dropped, so 4500 characters become 2500.
        /// </summary>
        public http2()
        {
            http2ID = DateTime.Now.ToString();

            if (AppStatus.appLog.Length > 4000)
            {
                AppStatus.appLog.Remove(0, 2000);
            }
        }

        /// <summary>
        /// Signals the worker through WGG2ThreadFlag, waits up to 500 ms and calls Abort unless the
        /// worker has already set WGG2Thread to null on its way out, then fires any end and finish
        /// callbacks still attached.
        /// </summary>
        ~http2()
        {
            if (WGG2Thread != null)
            {
                WGG2ThreadFlag = true;
                WGG2Thread.Join(500);
                if (WGG2Thread != null)
                {
                    WGG2Thread.Abort();
                }
                if (httpProcEnd != null)
                {
                    httpProcEnd();
                }
                if (httpProcFin != null)
                {
                    httpProcFin(http2IDX);
                }
            }
        }

        /// <summary>
        /// readDataNow holds the local log followed by downloaded text, and readDataNowSPos marks
        /// where the local part ends. Every push cuts readDataNow back to that mark and appends all
        /// of getWebDataGdata, so text is never duplicated: local 1000 chars, first push with 300
        /// downloaded gives 1300; next push with 700 downloaded cuts to 1000 and gives 1700.
        /// </summary>
        public StringBuilder readDataNow = new StringBuilder();
        public int readDataNowSPos = 0;

        /// <summary>
        /// Returns at once; the joins and the abort run in stop2M on their own thread so the
        /// calling thread is not held for up to three seconds.
        /// </summary>
        public void stop()
        {
            stopFlg = true;
            WGG2StopThread = new Thread(new ThreadStart(this.stop2M));
            WGG2StopThread.Start();
        }

        public bool reGetFlg = false;

        /// <summary>
        /// Gives the worker 2 s to notice WGG2ThreadFlag; if WGG2Thread is still set after that,
        /// aborts it, waits 1 s more, flushes jyunkaiLog and calls the finish callback itself,
        /// because an aborted worker never reaches its own wrap-up.
        /// </summary>
        public void stop2M()
        {
            if (WGG2Thread != null)
            {
                WGG2ThreadFlag = true;
                Application.DoEvents();
                WGG2Thread.Join(2000);
                if (WGG2Thread != null)
                {
                    WGG2Thread.Abort();
                    WGG2Thread.Join(1000);

                    AppStatus.appLog.Append(jyunkaiLog.ToString());
                    getWebDataGMbatmode = false;
                    WGG2Thread = null;
                    if (httpProcFin != null)
                    {
                        httpProcFin(http2IDX);
                    }
                }
            }
            WGG2StopThread = null;
        }

        /// <summary>
        /// The list becomes the fallback queue and is used only when httpProcGetQue is null.
        /// </summary>
        public int chkUpdate(ArrayList list)
        {
            cirTopiList = list;
            return (chkUpdate());
        }

        /// <summary>
        /// Stops any running worker first (flag, 2 s join, then Abort), clears WGG2ThreadFlag so
        /// the new worker is not told to stop, then starts chkUpdataM. It always returns 0; results
        /// arrive through the callbacks.
        /// </summary>
        public int chkUpdate()
        {
            if (WGG2Thread != null)
            {
                WGG2ThreadFlag = true;
                WGG2Thread.Join(2000);
                if (WGG2Thread != null)
                {
                    WGG2Thread.Abort();
                }
            }
            Application.DoEvents();
            WGG2ThreadFlag = false;
            WGG2Thread = new Thread(new ThreadStart(this.chkUpdataM));
            WGG2Thread.Start();
            Application.DoEvents();
            return (0);
        }

        /// <summary>
        /// getTopiLogTopidata is getTopiLog's input and must hold a DB.TopicData before the call;
        /// getTopiLogStr receives the final text buffer, which after a full re-fetch is the same
        /// builder as getWebDataGdata.
        /// </summary>
        public StringBuilder getTopiLogStr = null;
        public Object getTopiLogTopidata = null;

        /// <summary>
        /// Worker loop: picks a random per-run timeout, then processes topics until the queue runs
        /// dry or a stop is signalled. Each item runs inside its own try with an empty catch, so
        /// one failing topic does not end the run, and the wrap-up after the loop runs on every
        /// exit except an abort.
        /// </summary>
        private void chkUpdataM()
        {

            WGG2ThreadFlag = false;
            getWebDataGMbatmode = true;

            AppStatus.appLog.Append("取得開始\r\n");

            DelGe.LBL_setTxt(Form1.mainForm.label3, "接続中");

            Object wSL = null;
            Random rand = new Random();
            if (httpPrintST != null)
            {
                httpPrintST(http2IDX, 8, "25");
            }
            // Random start delay of rand.Next(20, 80) * 10 ms, that is 200 to 790 ms, so several
            // instances started together do not connect at the same moment.
            Thread.Sleep(rand.Next(20, 80) * 10);

            // The first request timeout is 50 to 89 seconds, and the extra time added after a
            // timeout is what remains up to 120: a base of 60 gives a 60000 ms first timeout and
            // 120000 ms on the retry.
            timaoutTimeBase = rand.Next(50, 90);
            timaoutTimeBase2 = 120 - timaoutTimeBase;

            if (httpProcGetQue != null)
            {
                wSL = httpProcGetQue();
            }
            else if (cirTopiList != null)
            {
                if (cirTopiList.Count > 0)
                {
                    wSL = cirTopiList[0];
                    cirTopiList.RemoveAt(0);
                }
            }

            // Stop checks sit inside the loop, so a stop takes effect between topics; the current
            // getTopiLog finishes first, apart from its download loops, which also test
            // WGG2ThreadFlag.
            while (wSL != null)
            {
                try
                {
                    if (stopFlg)
                    {
                        break;
                    }
                    if (WGG2ThreadFlag)
                    {
                        break;
                    }

                    DelGe.setPanelColor(Form1.mainForm.panel3, Color.Crimson);
                    Form1.mainForm.connectFlg = 2;
                    Form1.mainForm.printIndicator();

                    cirTopiST = "取得中(" + http2IDX + ") - ";

                    // Only DB.TopicData items are processed; anything else is dequeued and
                    // skipped.
                    if (wSL is DB.TopicData)
                    {
                        DB.TopicData wtopic = (DB.TopicData)wSL;

                        // Items with this fixed title are placeholders: they only report status
                        // code "35" and wait rand.Next(5, 15) * 100 ms, that is 500 to 1400 ms.
                        if (wtopic.title == "@dummy Topi@")
                        {
                            if (httpPrintST != null)
                            {
                                httpPrintST(http2IDX, 8, "35");
                            }
                            Thread.Sleep(rand.Next(5, 15) * 100);
                        }
                        else
                        {
                            if (httpPrintST != null)
                            {
                                httpPrintST(http2IDX, 0, "05");
                            }

                            DelGe.LBL_setTxt(Form1.mainForm.label3, cirTopiST + "0\r\n" + wtopic.title);

                            // When AppStatus.nondefNameChgFont is on and the board has no default
                            // name, board settings are loaded once: settingLoagFlg is set before
                            // reading, so later topics of the same board skip this, and
                            // SETTING.TXT is downloaded into the board's log folder only if
                            // readSetting still left the name empty.
                            if (AppStatus.nondefNameChgFont)
                            {
                                if (wtopic.parent != null)
                                {
                                    if (wtopic.parent.defaultName == "")
                                    {
                                        if (wtopic.parent.settingLoagFlg == false)
                                        {
                                            wtopic.parent.settingLoagFlg = true;
                                            wtopic.parent.readSetting();
                                            if (wtopic.parent.defaultName == "")
                                            {
                                                downloadData wDD2 = new downloadData();
                                                wDD2.downloadHtmlData("http://" + wtopic.parent.url.TrimEnd( new char[] { '/' } ) + "/SETTING.TXT", FileLib.logdir(AppStatus.logDir) + "\\" + wtopic.parent.category + "\\" + wtopic.parent.boardname + "\\setting.txt", wtopic.parent);
                                            }
                                        }
                                    }
                                }
                            }

                            // getTopiLog takes its topic from this field, not from a parameter, so
                            // this assignment must come first.
                            getTopiLogTopidata = wtopic;
                            jyunkaiLog.Append("- - - - - - - - - - - - - - - - - - - - - - \r\n");
                            jyunkaiLog.Append("[" + wtopic.title + "] (" + http2IDX + ")\r\n");
                            UDdts = DateTime.Now;
                            UDdtsF = true;
                            getTopiLog();
                            TimeSpan wts = DateTime.Now - UDdts;
                            jyunkaiLog.Append("time：" + wts.TotalSeconds.ToString() + " sec\r\n");
                        }

                        Application.DoEvents();
                    }
                }
                catch (Exception)
                {
                }

                // The next item comes from the same source chosen at the start: the queue delegate
                // if present, otherwise the front of cirTopiList.
                wSL = null;
                if (httpProcGetQue != null)
                {
                    wSL = httpProcGetQue();
                }
                else if (cirTopiList != null && cirTopiList.Count > 0)
                {
                    wSL = cirTopiList[0];
                    cirTopiList.RemoveAt(0);
                }
            }

            // Wrap-up: flushes the per-run log, leaves batch mode, reports completion, then drops
            // the end and finish callbacks and clears WGG2Thread last, which stop2M, chkUpdate and
            // the finalizer test to tell whether a worker is still running.
            AppStatus.appLog.Append(jyunkaiLog.ToString());
            getWebDataGMbatmode = false;
            if (httpProcFin != null)
            {
                httpProcFin(http2IDX);
            }

            httpProcEnd = null;
            httpProcFin = null;
            WGG2Thread = null;
        }

        public void connectTest(DB.CategoryData cate)
        {
        }

        public void getTopiList(DB.CategoryData cate)
        {
        }

        /// <summary>
        /// Updates one topic: loads its local log, decides whether that log can be extended,
        /// fetches the whole thread or only the new part, recounts posts, saves the file when its
        /// length changed and reports the outcome through httpPrintST and httpProcEnd.
        /// </summary>
        public void getTopiLog()
        {
            int l = 0;
            int sl = 0;
            getWebDataGMBTtopi = null;

            Form1.mainForm.wmTextViewX1.dataUpdateFlg = true;

            strLengthWork = 0;

            // Looks the topic up in the main form's topicDB so updates land on the stored record.
            // If the board is known but the topic is not, the passed object is used as is; if the
            // board is unknown, both board and topic are added and the new record is used.
            DB.TopicData wProcData = (DB.TopicData)getTopiLogTopidata;

            DB.Topics wtopics = Form1.mainForm.BBS.topicDB.get(wProcData.parent.category, wProcData.parent.boardname, wProcData.parent.url);
            if (wtopics != null)
            {
                wProcData = wtopics.get(wProcData.parent.category, wProcData.parent.boardname, wProcData.id);
                if (wProcData == null)
                {
                    wProcData = (DB.TopicData)getTopiLogTopidata;
                    // 異常　使わない
                }
            }
            else
            {
                wtopics = Form1.mainForm.BBS.topicDB.add("", wProcData.parent.url, wProcData.parent.category, wProcData.parent.boardname);
                wProcData = wtopics.add(wProcData.id, wProcData.title);
            }
            // Streaming pushes compare this topic's id with the main form's viewTopi to decide
            // whether httpProc may still be called.
            getWebDataGMBTtopi = wProcData;

            readDataNow.Length = 0;

            Match wm, wm2;
            StringBuilder b = new StringBuilder();
            StringBuilder bufferg = new StringBuilder();

            // Local log path: log directory, then category, board name and topic id, each joined
            // with a backslash.
            string _filename = FileLib.logdir(AppStatus.logDir) + "\\" + wProcData.parent.category + "\\" + wProcData.parent.boardname + "\\" + wProcData.id;

            bordtype = BBScheck.getBodeType(wProcData.parent.url);

            Hashtable wHTW = new Hashtable();

            int resCount = 0;
            int getLogLength = 0;
            StreamReader r = null;

            bufferg.Length = 0;
            try
            {
                r = null;
                // getLogLength is the file size in bytes, not in characters, because the type-0
                // check compares it with the stored size, which comes from byte Content-Length
                // values; in a multibyte encoding the two differ.
                r = FileLib.openFile(_filename, "");
                if (r != null)
                {
                    getLogLength = (int)r.BaseStream.Length;
                    bufferg.Append(r.ReadToEnd());
                    Application.DoEvents();
                }
                else
                {
                    getLogLength = 0;
                    if (httpProcTSDataClear != null)
                    {
                        httpProcTSDataClear();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
            // Length of the local text before any download; the file is rewritten later only if
            // the final buffer's length differs from this.
            l = bufferg.Length;

            // Seeds readDataNow with the local text and sets the split mark at its end, then shows
            // that text through httpProc before any network traffic.
            readDataNow.Length = 0;
            readDataNow.Append(bufferg);
            readDataNowSPos = readDataNow.Length;
            strLengthWork = bufferg.Length;
            if (httpProc != null)
            {
                httpProc(bufferg);
            }
            if (httpProcStart != null)
            {
                httpProcStart();
            }

            getTopiLogStr = bufferg;

            // Offline case: with updateMode off and AppStatus.local non-zero, only the local log
            // is shown and no request is made. getWebDataGMBT repeats the same check.
            if (Form1.mainForm.updateMode == false && AppStatus.local != 0)
            {
                if (httpProcEnd != null)
                {
                    httpProcEnd();
                }
                DelGe.LBL_setTxt(Form1.mainForm.label3, "");
                if (singleMode == true)
                {
                    DelGe.setPBval(Form1.mainForm.progressBar2, 0);
                }
                return;
            }

            // The session id is cleared for every topic and is filled again only by the login
            // steps in getWebDataGMBT.
            dolib2chsid = "";

            try
            {
                // An empty log zeroes size and get, which sends the topic down the full-fetch path
                // below.
                if (bufferg.Length == 0)
                {
                    wProcData.size = 0;
                    wProcData.get = "";

                    readDataNow.Length = 0;
                    readDataNowSPos = 0;
                    strLengthWork = 0;
                }
                else
                {
                    // For board types other than 0 the local file is trusted only if its newline
                    // count equals the stored get value: with get "120" and 118 newlines in the
                    // file, everything local is discarded and the thread is fetched from post 1.
                    if (bordtype != 0)
                    {
                        if (bufferg.Length > 0)
                        {
                            int rc = 0;
                            int i;
                            for (i = 0; i < bufferg.Length; i++)
                            {
                                if (bufferg[i] == '\n')
                                {
                                    rc++;
                                }
                            }

                            if (wProcData.get != rc.ToString())
                            {
                                wProcData.size = 0;
                                wProcData.get = "";
                                wProcData.LastG = "";
                                bufferg.Length = 0;

                                readDataNow.Length = 0;
                                readDataNowSPos = 0;
                                strLengthWork = 0;
                                if (httpProcTSDataClear != null)
                                {
                                    httpProcTSDataClear();
                                }
                            }
                        }
                    }
                    else
                    {
                        // For type 0 the check is the byte size: a stored size of 5000 against a
                        // 4980-byte file discards the local text, because a range request built
                        // from the stored size would not line up.
                        if (bufferg.Length > 0)
                        {
                            if (wProcData.size != getLogLength)
                            {
                                wProcData.size = 0;
                                wProcData.get = "";
                                wProcData.LastG = "";
                                bufferg.Length = 0;

                                readDataNow.Length = 0;
                                readDataNowSPos = 0;
                                strLengthWork = 0;
                                if (httpProcTSDataClear != null)
                                {
                                    httpProcTSDataClear();
                                }
                            }
                        }
                    }
                }

                // Board, category and id are copied into fields because the gzip path in
                // getWebDataGMBT builds its temporary and destination file paths from them.
                reGetFlg = false;
                wboard = wProcData.parent.boardname;
                wcate = wProcData.parent.category;
                wtopiid = wProcData.id;

                // A non-zero size or a non-empty get means part of the thread is already stored,
                // so only the rest is requested.
                if (wProcData.size > 0 || wProcData.get != "")
                {
// 途中まで取得している
                    jyunkaiLog.Append("差分取得\r\n");
                    // Sent as If-Modified-Since, but getWebDataGMBT applies it only for board
                    // types 0 and 2.
                    if (wProcData.LastG != "")
                    {
                        wHTW["If-Modified-Since"] = wProcData.LastG;
                    }
                    if (bordtype == 3 || bordtype == 2 || bordtype == 9)
                    {
                        // Splits the board URL at its last slash: "srv/brd/" is trimmed to
                        // "srv/brd", giving host part "srv" and board "brd". The id
                        // "1234567890.dat" gives the key "1234567890".
                        wm = Regex.Match(wProcData.parent.url.TrimEnd(new char[] { '/' }), @"^(.*)/(.*)$");
                        wm2 = Regex.Match(wProcData.id, @"^(\d+)\..*");

                        int rangel = 1;
                        if (wProcData.get != "")
                        {
                            // Continues after the last stored post: get "120" gives START 121.
                            // sMachiPos keeps the same start number on the topic.
                            rangel = Convert.ToInt32(wProcData.get) + 1;
                        }

                        wHTW["REF"] = "http://" + wProcData.parent.url.TrimEnd(new char[] { '/' }) + "/";
                        wHTW["BBS"] = wm.Groups[2].Value;
                        wHTW["KEY"] = wm2.Groups[1].Value;
                        wHTW["START"] = rangel.ToString();

                        wProcData.sMachiPos = rangel;

                        if (bordtype == 3)
                        {
                            b = getWebDataGXBT("http://" + wm.Groups[1].Value + "/bbs/read.pl", wHTW);
                        }
                        else if (bordtype == 9)
                        {
                            b = getWebDataGXBT("http://" + wm.Groups[1].Value + "/read.cgi", wHTW);
                        }
                        else
                        {
                            b = getWebDataGXBT("http://" + wm.Groups[1].Value + "/bbs/read.cgi", wHTW);
                        }
                        
                        // For these board types size becomes the length in characters of this
                        // request's converted text only, not of the whole log.
                        if (b.Length > 0)
                        {
                            bufferg.Append(b);
                            wProcData.size = getWebDataGdataLen;
                            wProcData.LastG = lastmodified;
                        }
                    }
                    else if (bordtype == 1)
                    {
                        // shitaraba

                        wm = Regex.Match(wProcData.parent.url.TrimEnd(new char[] { '/' }), @"^(.*)/(.*)/(.*)$");
                        wm2 = Regex.Match(wProcData.id, @"^(\d+)\..*");

                        // Same start rule as above: the post after the stored count, or 1 when no
                        // count is stored.
                        int rangel = 0;
                        if (wProcData.get != "")
                        {
                            rangel = Convert.ToInt32(wProcData.get) + 1;
                        }
                        else
                        {
                            rangel = 1;
                        }

                        wHTW["START"] = rangel.ToString();
                        wProcData.sMachiPos = rangel;

                        wHTW["REF"] = "http://" + wProcData.parent.url.TrimEnd(new char[] { '/' }) + "/";

                        // The board URL has three parts here: "srv/dir/num" gives srv, dir and
                        // num, so the request is for srv/bbs/rawmode.cgi/dir/num/<key>, and
                        // getWebDataGMBT appends "/121-" when START is 121.
                        b = getWebDataGXBT("http://" + wm.Groups[1].Value + "/bbs/rawmode.cgi/" + wm.Groups[2].Value + "/" + wm.Groups[3].Value + "/" + wm2.Groups[1].Value, wHTW);

                        if (b.Length > 0)
                        {
                            bufferg.Append(b);
                            wProcData.size = getWebDataGdataLen;
                            wProcData.LastG = lastmodified;
                        }
                    }
                    else
                    {
// 通常サーバ
                        if (getLogLength != wProcData.size)
                        {
                            jyunkaiLog.Append("データ取得位置不整合：" + wProcData.size.ToString() + "→" + getLogLength.ToString() + "\r\n");
                            wProcData.size = getLogLength;
                        }
                        // Asks for the dat from one byte before the local end: a 5000-byte log
                        // gives Range 4999, so the first byte returned should be the log's final
                        // newline, which getWebDataGMBT checks before appending.
                        wHTW["Range"] = wProcData.size - 1;

                        // A topic with its own url is fetched from that host instead of the
                        // board's.
                        if (wProcData.url == "")
                        {
                            b = getWebDataGXBT("http://" + wProcData.parent.url.TrimEnd(new char[] { '/' }) + "/dat/" + wProcData.id, wHTW);
                        }
                        else
                        {
                            b = getWebDataGXBT("http://" + wProcData.url.TrimEnd(new char[] { '/' }) + "/dat/" + wProcData.id, wHTW);
                        }

                        // A 416 reply means the server's dat is now shorter than the local log, so
                        // everything local is dropped and the whole dat is fetched with no
                        // headers.
                        if (getWebDataGErrCode == 416)
                        {
                            jyunkaiLog.Append("データ不整合：再取得\r\n");
                            wProcData.LastG = "";
                            bufferg.Length = 0;
                            readDataNow.Length = 0;
                            readDataNowSPos = 0;
                            if (httpProcTSDataClear != null)
                            {
                                httpProcTSDataClear();
                            }
                            if (wProcData.url == "")
                            {
                                b = getWebDataGXBT("http://" + wProcData.parent.url.TrimEnd(new char[] { '/' }) + "/dat/" + wProcData.id, null);
                            }
                            else
                            {
                                b = getWebDataGXBT("http://" + wProcData.url.TrimEnd(new char[] { '/' }) + "/dat/" + wProcData.id, null);
                            }
                            if (b.Length > 0)
                            {
                                // After this assignment bufferg is the getWebDataGdata builder
                                // itself, which is what getTopiLogStr later receives.
                                bufferg = b;
                                wProcData.size = getWebDataGdataLen;
                                wProcData.LastG = lastmodified;
                            }
                        }
                        else if (b.Length > 0)
                        {
                            // A first character of "\n" is the marker getWebDataGMBT leaves when
                            // the overlap byte was not a newline. Otherwise the new text is
                            // appended, and size grows by Content-Length minus the one overlap
                            // byte: 5000 plus an 801-byte reply gives 5800.
                            if (b[0] != '\n')
                            {
                                bufferg.Append(b);
                                wProcData.size = wProcData.size + (getWebDataGdataLen - 1);
                                wProcData.LastG = lastmodified;
                            }
                            else
                            {
                                log.Append("データ不整合：再取得(" + http2IDX + ")：" + wProcData.title + "\r\n");
                                wProcData.LastG = "";
                                bufferg.Length = 0;
                                readDataNow.Length = 0;
                                readDataNowSPos = 0;
                                if (httpProcTSDataClear != null)
                                {
                                    httpProcTSDataClear();
                                }
                                if (wProcData.url == "")
                                {
                                    b = getWebDataGXBT("http://" + wProcData.parent.url.TrimEnd(new char[] { '/' }) + "/dat/" + wProcData.id, null);
                                }
                                else
                                {
                                    b = getWebDataGXBT("http://" + wProcData.url.TrimEnd(new char[] { '/' }) + "/dat/" + wProcData.id, null);
                                }
                                if (b.Length > 0)
                                {
                                    bufferg = b;
                                    wProcData.size = getWebDataGdataLen;
                                    wProcData.LastG = lastmodified;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Full fetch: whatever was loaded is cleared and the thread is requested from
                    // the start.
                    jyunkaiLog.Append("新規取得\r\n");
                    bufferg.Length = 0;

                    getLogLength = 0;
                    readDataNow.Length = 0;
                    if (httpProcTSDataClear != null)
                    {
                        httpProcTSDataClear();
                    }

                    // Board types counted by post number start at post 1.
                    if (bordtype == 3 || bordtype == 2 || bordtype == 1 || bordtype == 9)
                    {
                        wProcData.sMachiPos = 1;
                    }

                    if (bordtype == 3 || bordtype == 2 || bordtype == 9)
                    {
                        wm = Regex.Match(wProcData.parent.url.TrimEnd(new char[] { '/' }), @"^(.*)/(.*)$");
                        wm2 = Regex.Match(wProcData.id, @"^(\d+)\..*");

                        wHTW["REF"] = "http://" + wProcData.parent.url.TrimEnd(new char[] { '/' }) + "/";
                        wHTW["BBS"] = wm.Groups[2].Value;
                        wHTW["KEY"] = wm2.Groups[1].Value;
                        if (bordtype == 3)
                        {
                            b = getWebDataGXBT("http://" + wm.Groups[1].Value + "/bbs/read.pl", wHTW);
                        }
                        else if (bordtype == 9)
                        {
                            b = getWebDataGXBT("http://" + wm.Groups[1].Value + "/read.cgi", wHTW);
                        }
                        else
                        {
                            b = getWebDataGXBT("http://" + wm.Groups[1].Value + "/bbs/read.cgi", wHTW);
                        }
                    }
                    else if (bordtype == 1)
                    {
                        wHTW["START"] = "1";

                        wm = Regex.Match(wProcData.parent.url.TrimEnd(new char[] { '/' }), @"^(.*)/(.*)/(.*)$");
                        wm2 = Regex.Match(wProcData.id, @"^(\d+)\..*");
                        wHTW["REF"] = "http://" + wProcData.parent.url.TrimEnd(new char[] { '/' }) + "/";
                        b = getWebDataGXBT("http://" + wm.Groups[1].Value + "/bbs/rawmode.cgi/" + wm.Groups[2].Value + "/" + wm.Groups[3].Value + "/" + wm2.Groups[1].Value, wHTW);
                    }
                    else
                    {
// 通常サーバ
                        if (wProcData.url == "")
                        {
                            b = getWebDataGXBT("http://" + wProcData.parent.url.TrimEnd(new char[] { '/' }) + "/dat/" + wProcData.id, null);
                        }
                        else
                        {
                            b = getWebDataGXBT("http://" + wProcData.url.TrimEnd(new char[] { '/' }) + "/dat/" + wProcData.id, null);
                        }
                    }

                    if (b.Length > 0)
                    {
                        bufferg.Append(b);
                        // Size is replaced only when it changed, and only then is the board marked
                        // through prmUpdateFlg.
                        if (wProcData.size != getWebDataGdataLen)
                        {
                            wProcData.parent.prmUpdateFlg = true;
                            wProcData.size = getWebDataGdataLen;
                            wProcData.LastG = lastmodified;
                        }

                        // Recovers a missing title from the first line, whose fifth "<>" field
                        // holds it: "name<>mail<>date<>body<>Title" gives "Title". With five or
                        // fewer fields nothing is set.
                        if (wProcData.title == "")
                        {
                            for (int i = 0; i < bufferg.Length; i++)
                            {
                                if (bufferg[i] == '\n')
                                {
                                    string w = bufferg.ToString(0, i).Replace("<>", "\x02");
                                    string[] vw = w.Split('\x02');
                                    if (vw.Length <= 4)
                                    {
                                        break;
                                    }
                                    wProcData.title = vw[4];
                                    break;
                                }
                            }
                        }
                    }
                }

                // Topic status: 9 when the last request ended in error, 0 otherwise.
                if (getWebDataGErrFlag)
                {
                    wProcData.st = 9; // error
                }
                else
                {
                    wProcData.st = 0; // none
                }

                // Post counting and saving happen only when getWebDataGMBT did not flag a failed
                // request; otherwise only the main form's error counter is raised.
                if (getWebDataGMBTerrFlag == false)
                {
                    if (bordtype == 3 || bordtype == 2 || bordtype == 1 || bordtype == 9)
                    {
                        try
                        {
                            if (bufferg.Length > 0)
                            {
                                wProcData.get = "";

                                // For board types 1, 2, 3 and 9 the post count is the number of
                                // newlines in the whole merged buffer. A changed count is logged,
                                // raises the main form's jyunkaiGet, updates res and marks the
                                // board.
                                resCount = 0;
                                for (int i = 0; i < bufferg.Length; i++)
                                {
                                    if (bufferg[i] == '\n')
                                    {
                                        resCount++;
                                    }
                                }
                                wProcData.get = resCount.ToString();
                                jyunkaiLog.Append("レス数：" + wProcData.get + "\r\n");

                                if (wProcData.res == "" || Convert.ToInt32(wProcData.res) != resCount)
                                {
                                    sl = 1;
                                    jyunkaiLog.Append("レス数更新：" + wProcData.res + "→" + wProcData.get + "\r\n");
                                    jyunkaiUpdateLog.Append("レス数更新(" + http2IDX + ")：" + wProcData.title + "：" + wProcData.res + "→" + wProcData.get + "\r\n");
                                    Form1.mainForm.jyunkaiGet++;
                                    wProcData.res = wProcData.get;
                                    wProcData.parent.prmUpdateFlg = true;
                                }
                            }
                            else
                            {
                                wProcData.get = "";
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // For type 0, sl becomes 1 whenever the buffer is non-empty, so such
                        // topics report status 5 after each successful fetch. A topic whose no
                        // field is empty gets "0" when its count changes.
                        wProcData.get = "";
                        if (bufferg.Length > 0)
                        {
                            resCount = 0;
                            for (int i = 0; i < bufferg.Length; i++)
                            {
                                if (bufferg[i] == '\n')
                                {
                                    resCount++;
                                }
                            }
                            if (wProcData.get == "")
                            {
                                sl = 1;
                            }
                            wProcData.get = resCount.ToString();
                            jyunkaiLog.Append("レス数：" + wProcData.get + "\r\n");

                            if (wProcData.res == "" || Convert.ToInt32(wProcData.res) != resCount)
                            {
                                sl = 1;
                                jyunkaiLog.Append("レス数更新：" + wProcData.res + "→" + wProcData.get + "\r\n");
                                jyunkaiUpdateLog.Append("レス数更新(" + http2IDX + ")：" + wProcData.title + "：" + wProcData.res + "→" + wProcData.get + "\r\n");
                                Form1.mainForm.jyunkaiGet++;
                                wProcData.res = wProcData.get;
                                wProcData.parent.prmUpdateFlg = true;
                                if (wProcData.no == "")
                                {
                                    wProcData.no = "0";
                                }
                            }
                        }
                    }

                    // The log file is rewritten only when the merged buffer's length differs from
                    // the length read at the start; a fetch that brought nothing new leaves the
                    // file untouched.
                    if (bufferg != null && bufferg.Length != l)
                    {
// データに変化あり
                        if (httpPrintST != null)
                        {
                            httpPrintST(http2IDX, 4, "51");
                        }

                        // Up to four write attempts, each failure followed by a 700 ms pause; a
                        // successful write sets the counter to 0 to end the loop.
                        int wtryc = 4;
                        StreamWriter w = null;
                        do
                        {
                            try
                            {
                                Application.DoEvents();
                                wtryc--;
                                w = null;
                                w = FileLib.createFile(_filename, "");
                                if (w != null)
                                {
                                    jyunkaiLog.Append("ログ保存：" + _filename + "\r\n");
                                    w.Write(bufferg.ToString());
                                    wtryc = 0;
                                }
                                else
                                {
                                    jyunkaiLog.Append("ログ保存：ファイルオープンエラー(" + http2IDX + ")：" + wProcData.title + "\r\n");
                                    jyunkaiErrLog.Append("ログ保存：ファイルオープンエラー(" + http2IDX + ")：" + wProcData.title + "\r\n");
                                    Thread.Sleep(700);
                                    Application.DoEvents();
                                }
                            }
                            catch (Exception e)
                            {
                                jyunkaiLog.Append("ログ保存エラー(" + http2IDX + ")：" + e.Message + "\r\n");
                                jyunkaiErrLog.Append("ログ保存エラー(" + http2IDX + ")：" + wProcData.title + "：" + e.Message + "\r\n");
                                Thread.Sleep(700);
                                Application.DoEvents();
                            }
                            finally
                            {
                                if (w != null)
                                {
                                    w.Close();
                                }
                            }
                        }
                        while (wtryc > 0);
                    }
                }
                else
                {
                    Form1.mainForm.jyunkaiErr++;
                }

                // Final status: event 7 on request error, 5 when the post count changed or a
                // type-0 buffer was non-empty, 6 otherwise.
                if (getWebDataGErrFlag)
                {
                    if (httpPrintST != null)
                    {
                        httpPrintST(http2IDX, 7, "01");
                    }
                }
                else
                {
                    if (sl == 1)
                    {
                        if (httpPrintST != null)
                        {
                            httpPrintST(http2IDX, 5, "01");
                        }
                    }
                    else
                    {
                        if (httpPrintST != null)
                        {
                            httpPrintST(http2IDX, 6, "01");
                        }
                    }
                }

            }

            catch { }

            if (httpProcEnd != null)
            {
                httpProcEnd();
            }

            // bordtype goes back to 0 here, so any later direct use of getWebDataGMBT without a
            // new getTopiLog acts as a type-0 fetch.
            bordtype = 0;
            Form1.mainForm.wmTextViewX1.dataUpdateFlg = false;
            getTopiLogStr = bufferg;
        }

        /// <summary>
        /// Loads the fields getWebDataGMBT reads, runs it and returns the shared response builder,
        /// not a copy.
        /// </summary>
        private StringBuilder getWebDataGXBT(string url, Hashtable headers)
        {
            getWebDataGurl = url;
            getWebDataGdata.Length = 0;
            getWebDataGErrFlag = false;
            getWebDataHeaders = headers;
            getWebDataGMBT();
            return (getWebDataGdata);
        }

        /// <summary>
        /// Set when an attempt fails in a way getTopiLog must count as an error; cleared for
        /// timeouts that will be retried, for protocol errors on board types 1, 2, 3 and 9, and for
        /// out-of-range or unchanged replies.
        /// </summary>
        private bool getWebDataGMBTerrFlag = false;
        /// <summary>
        /// The topic being fetched. Every streaming push compares its id with the main form's
        /// viewTopi, and a mismatch detaches httpProc.
        /// </summary>
        private DB.TopicData getWebDataGMBTtopi;
        int getWebDataGMBTdlcnt;
        /// <summary>
        /// machigetLustNo is the last post number parsed; machiNumCnt is the next post number
        /// expected, started from the request's START; machiPEndPos is where the last matched post
        /// ended in the HTML text, so consumed text can be dropped.
        /// </summary>
        public int machigetLustNo = 0;
        private int machiNumCnt;
        private int machiPEndPos;
        /// <summary>
        /// Set by the archive fallbacks; on the next attempt it sends Accept-Encoding gzip and
        /// routes the reply through the temporary-file and unzip path.
        /// </summary>
        private bool usegzip = false;

        /// <summary>
        /// Runs up to five HTTP attempts for getWebDataGurl. Each attempt resets the result fields,
        /// sends the request and reads the reply with the reader that fits bordtype. HTML error
        /// pages, timeouts and protocol errors may rewrite burl and set tr to try again. Afterwards
        /// the collected text is pushed once more to httpProc.
        /// </summary>
        private void getWebDataGMBT()
        {
            reGetFlg = false;
            string l = "";
            getWebDataGMBTdlcnt = 0;
            getWebDataGErrCode = 0;
            getWebDataGdataLen = 0;
            getWebDataGdata.Length = 0;
            getWebDataGErrFlag = true;
            WGG2ThreadFlag = false;
            int turl = 1;
            string sl = "";
            usegzip = false;

            // Offline return; getWebDataGErrFlag was set true just above, so the caller records
            // status 9.
            if (Form1.mainForm.updateMode == false && AppStatus.local != 0)
            {
                return;
            }

            Match wm;

            // Shift_JIS by default; board types 1 and 9 switch to EUC-JP below. Text is decoded
            // only at newline boundaries or whole lines, so multibyte characters are not split.
            Encoding e = System.Text.Encoding.GetEncoding("shift_jis");

            string burl = getWebDataGurl;

            if (bordtype == 3 || bordtype == 2)
            {
                // Types 2 and 3 add the query "?BBS=brd&KEY=1234567890&START=121"; turl takes the
                // start number, which later seeds machiNumCnt.
                burl = burl + "?BBS=" + (string)getWebDataHeaders["BBS"] + "&KEY=" + (string)getWebDataHeaders["KEY"];
                if (getWebDataHeaders.ContainsKey("START"))
                {
                    turl = Convert.ToInt32((string)getWebDataHeaders["START"]);
                    burl = burl + "&START=" + (string)getWebDataHeaders["START"];
                }
            }
            else if (bordtype == 9)
            {
                e = System.Text.Encoding.GetEncoding("euc-jp");
                // Type 9 uses lower-case keys, "st" for the start and a fixed "&nofirst=none".
                burl = burl + "?bbs=" + (string)getWebDataHeaders["BBS"] + "&key=" + (string)getWebDataHeaders["KEY"];
                if (getWebDataHeaders.ContainsKey("START"))
                {
                    turl = Convert.ToInt32((string)getWebDataHeaders["START"]);
                    burl = burl + "&st=" + (string)getWebDataHeaders["START"];
                }
                burl = burl + "&nofirst=none";
            }
            else if (bordtype == 1)
            {
                e = System.Text.Encoding.GetEncoding("euc-jp");
                if (getWebDataHeaders != null && getWebDataHeaders.ContainsKey("START"))
                {
                    turl = Convert.ToInt32((string)getWebDataHeaders["START"]);
                    // Type 1 appends "/<start>-" to the path, for example "/121-".
                    burl = burl + "/" + (string)getWebDataHeaders["START"] + "-";
                }
            }

            DelGe.LBL_setTxt(Form1.mainForm.label3, cirTopiST + "0");

            HttpWebRequest wwr = null;
            System.IO.Stream tserr = null;
            StreamReader tssr = null;
            // tr asks for another pass of the loop; it is reset at the start of each attempt, and
            // rc counts attempts while errc counts timeouts.
            bool tr = false;
            int rc = 0;
            int errc = 0;
            int turl2 = timaoutTimeBase * 1000;

            do
            {
                Application.DoEvents();
                rc++;
                tr = false;
                // At most five attempts: rc is raised before this check, and only the first
                // timeout lowers it again, so that retry does not use up an attempt.
                if (rc > 5)
                {
                    break;
                }

                reGetFlg = false;
                getWebDataGMBTdlcnt = 0;
                getWebDataGErrCode = 0;
                getWebDataGdataLen = 0;
                getWebDataGdata.Length = 0;
                getWebDataGErrFlag = true;
                getWebDataGMBTerrFlag = false;

                try
                {
                    if (httpPrintST != null)
                    {
                        httpPrintST(http2IDX, 1, "04");
                    }

                    jyunkaiLog.Append("接続：" + burl + "\r\n");

                    wwr = null;
                    wwr = (HttpWebRequest)System.Net.WebRequest.Create(burl);
                    wwr.Timeout = turl2;

                    wwr.KeepAlive = true;

                    if (usegzip == true)
                    {
                        wwr.Headers["Accept-Encoding"] = "gzip";
                    }
                    // HTML board types send the board URL from "REF" as Referer.
                    if (bordtype == 3 || bordtype == 2 || bordtype == 9)
                    {
                        wwr.Referer = (string)getWebDataHeaders["REF"];
                        wwr.AllowAutoRedirect = true;
                        wwr.AllowWriteStreamBuffering = true;
                    }
                    wwr.UserAgent = http.userAgentR;

                    // With AppStatus.usebProxy on, a named proxy is used with credentials when an
                    // ID is configured, while the value "IE" leaves the request's default proxy;
                    // with it off, an empty proxy connects directly.
                    if (AppStatus.usebProxy == true)
                    {
                        if (AppStatus.httpProxyR != "IE")
                        {
                            wwr.Proxy = new WebProxy(AppStatus.httpProxyR);
                            if (AppStatus.proxyIDR != "")
                            {
                                wwr.Proxy.Credentials = new NetworkCredential(AppStatus.proxyIDR, AppStatus.proxyPassR);
                            }
                        }
                    }
                    else
                    {
                        wwr.Proxy = System.Net.GlobalProxySelection.GetEmptyWebProxy();
                    }
                    // Header entries apply only to types 0 and 2. Range becomes AddRange with the
                    // stored int; If-Modified-Since is parsed with http.expectedFormats, and a
                    // parse failure just omits it; for type 2 the remaining keys, such as BBS and
                    // KEY, are sent as raw headers too.
                    if (bordtype == 0 || bordtype == 2)
                    {
                        if (getWebDataHeaders != null)
                        {
                            foreach (string key in getWebDataHeaders.Keys)
                            {
                                if (key == "Range")
                                {
                                    wwr.AddRange((int)getWebDataHeaders[key]);
                                }
                                else if (key == "If-Modified-Since")
                                {
                                    try
                                    {
                                        if ((string)getWebDataHeaders[key] != "")
                                        {
                                            DateTime time = DateTime.ParseExact((string)getWebDataHeaders[key], http.expectedFormats, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None);
                                            wwr.IfModifiedSince = time;
                                        }
                                    }
                                    catch { }
                                }
                                else
                                {
                                    wwr.Headers[key] = (string)getWebDataHeaders[key];
                                }
                            }
                        }
                    }

                    if (httpPrintST != null)
                    {
                        httpPrintST(http2IDX, 2, "33");
                    }

                    tserr = null;
                    tssr = null;
                    HttpWebResponse wwres = null;
                    try
                    {
                        Application.DoEvents();
                        wwres = (HttpWebResponse)wwr.GetResponse();
                        // Any of these success statuses leads to reading the body; a 416 status is
                        // handled below, and any other status falls through with no data.
                        if (wwres.StatusCode == HttpStatusCode.OK ||
                            wwres.StatusCode == HttpStatusCode.Accepted ||
                            wwres.StatusCode == HttpStatusCode.Continue ||
                            wwres.StatusCode == HttpStatusCode.Created ||
                            wwres.StatusCode == HttpStatusCode.PartialContent)
                        {
                            if (httpPrintST != null)
                            {
                                httpPrintST(http2IDX, 3, "02");
                            }

                            if (UDdtsF)
                            {
                                UDdts = DateTime.Now;
                                UDdtsF = false;
                            }

                            // Shows download state 3 on the main form indicator, then sets it back
                            // to 2 for the next print.
                            Form1.mainForm.connectFlg = 3; // DownLoad
                            Form1.mainForm.connectMsg.Length = 0;
                            Form1.mainForm.connectMsg.Append(http2IDX.ToString());
                            Form1.mainForm.printIndicator();
                            Form1.mainForm.connectFlg = 2; // Connect

                            // When AppStatus.AdjustDateTime is on and the server Date header
                            // differs from local time by more than http.TimeAdjustD seconds, the
                            // system date and time are set to the server's, converted to local
                            // time. A missing or unparsable header is ignored.
                            if (AppStatus.AdjustDateTime)
                            {
                                try
                                {
                                    String dateStr = wwres.Headers["Date"];
                                    DateTime serverDateTime = DateTime.Now;
                                    DateTime retSDT = DateTime.ParseExact(dateStr, http.expectedFormats, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None).ToLocalTime();
                                    TimeSpan wtsr = serverDateTime - retSDT;
                                    if (Math.Abs(wtsr.TotalSeconds) > http.TimeAdjustD)
                                    {
                                        Microsoft.VisualBasic.DateAndTime.TimeOfDay = retSDT;
                                        Microsoft.VisualBasic.DateAndTime.Today = retSDT;
                                        AppStatus.appLog.Append("時刻補正：" + serverDateTime.ToString() + " → " + retSDT.ToString() + "\r\n");
                                        Application.DoEvents();
                                    }
                                }
                                catch
                                {
                                }
                            }

                            tserr = wwres.GetResponseStream();

                            // HTML reader: lines are read into buffer_left until it holds at least
                            // buffersize characters, then machi2dat converts the complete posts
                            // and the consumed text is dropped. Because ReadLine removes line
                            // breaks, the lines are joined with no separator, and posts are told
                            // apart by their tags.
                            if (bordtype == 3 || bordtype == 2 || bordtype == 9)
                            {
                                machiNumCnt = turl;

                                StringBuilder buffer_left = new StringBuilder();
                                StringBuilder b2 = new StringBuilder();

                                tssr = new StreamReader(tserr, e);

                                getWebDataGdataLen = 0;
                                DelGe.LBL_setTxt(Form1.mainForm.label3, cirTopiST + "0");

                                int chkp = 0;

                                int lpc2 = 0;
                                int buffersize = 4000 * 2;

                                l = "";

                                DateTime lwdt = DateTime.Now;

                                while (tssr.EndOfStream == false)
                                {
                                    // lwdt is set once before the loop, so reading stops after
                                    // about 30 s in total no matter how much data is still coming.
                                    TimeSpan lwts = DateTime.Now - lwdt;
                                    if (lwts.TotalSeconds > 30)
                                    {
                                        break; // メモ 無限ループになる事が"ある"から
                                    }

                                    try
                                    {
                                        if (WGG2ThreadFlag)
                                        {
                                            break;
                                        }
                                        if (tssr.EndOfStream)
                                        {
                                            break;
                                        }
                                        // Lets the target grow by 4000 characters when leftover
                                        // text already fills most of it, so each pass still reads
                                        // new lines.
                                        if (buffer_left.Length > buffersize - 4000)
                                        {
                                            buffersize += 4000;
                                        }

                                        int lpc = 0;
                                        do
                                        {
                                            lpc++;
                                            l = tssr.ReadLine();
                                            if (l != null)
                                            {
                                                buffer_left.Append(l);
                                            }
                                            if (lpc > 1000)
                                            {
                                                lpc = 0;
                                                lwts = DateTime.Now - lwdt;
                                                if (lwts.TotalSeconds > 30)
                                                {
                                                    break; // メモ 無限ループになる事が"ある"から
                                                }
                                            }
                                        } while (tssr.EndOfStream == false && buffer_left.Length < buffersize);


                                        if (buffer_left.Length > 0)
                                        {
                                            b2 = machi2dat(buffer_left.ToString(), turl);
                                            if (b2.Length > 0)
                                            {
                                                // A leading \x01 is machi2dat's stop marker,
                                                // returned when the text contains its end-of-thread
                                                // table, so reading ends there.
                                                if (b2[0] == 1)
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    getWebDataGdata.Append(b2);
                                                    // Drops the text up to the end of the last converted
                                                    // post and sets the next target to the leftover plus
                                                    // 4000 characters.
                                                    buffer_left = buffer_left.Remove(0, machiPEndPos);
                                                    buffersize = buffer_left.Length + 4000;
                                                    lpc2++;
                                                    // chkp stays 0 here, so the first test decides, and
                                                    // the lpc2++ inside skips one count: partial text is
                                                    // pushed at every eighth converted chunk.
                                                    if ((chkp < 3 && (lpc2 & 7) == 0) || (lpc2 & 31) == 0)
                                                    {
                                                        lpc2++;
                                                        if (httpProcTSF != null)
                                                        {
                                                            if (httpProcTSF() == false)
                                                            {
                                                                if (httpProc != null)
                                                                {
                                                                    if (Form1.mainForm.viewTopi == null || Form1.mainForm.viewTopi.id != getWebDataGMBTtopi.id)
                                                                    {
                                                                        httpProc = null;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (readDataNow.Length > readDataNowSPos)
                                                                        {
                                                                            readDataNow.Remove(readDataNowSPos, readDataNow.Length - readDataNowSPos);
                                                                        }
                                                                        readDataNow.Append(getWebDataGdata);
                                                                        httpProc(readDataNow);
                                                                    }

                                                                }
                                                            }
                                                        }
                                                        Application.DoEvents();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Posts were found but all came before the start
                                                // number, so nothing was appended; the text is still
                                                // dropped so it is not parsed again. Example: START
                                                // 121 and a chunk with posts 119 and 120.
                                                if (machiPEndPos > 0)
                                                {
                                                    buffer_left = buffer_left.Remove(0, machiPEndPos);
                                                    buffersize = buffer_left.Length + 4000;
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                                if (getWebDataGdata.Length > 0)
                                {
                                    try
                                    {
                                        lastmodified = wwres.Headers["Last-Modified"];
                                    }
                                    catch
                                    {
                                        lastmodified = "";
                                    }
                                }
                                getWebDataGMBTdlcnt = lpc2;
                                getWebDataGdataLen = getWebDataGdata.Length;

                                getWebDataGErrFlag = false;
                            }
                            else if (bordtype == 1)
                            {
                                // shitaraba
                                machiNumCnt = turl;

                                // Raw-mode reader: reads bytes after any carried partial line,
                                // splits at 0x0A, decodes each complete line as EUC-JP and
                                // converts it with jbbsshitaraba2dat. The unfinished tail is moved
                                // to the front of recv1 for the next read.
                                StringBuilder b2 = new StringBuilder();

                                tssr = new StreamReader(tserr, e);

                                getWebDataGdataLen = 0;
                                DelGe.LBL_setTxt(Form1.mainForm.label3, cirTopiST + "0");

                                int lpc2 = 0;
                                int dl2 = 0;
                                int buffersize = AppStatus.HTTPReadRecLength;

                                int buffer_leftpos = 0;
                                int buffer_leftposOld = 0;
                                string bufferspl;

                                int bytecnt = 0;

                                int cl2 = 0;

                                byte[] recv1 = new byte[1024 * 20];

                                buffer_leftpos = 0;
                                buffer_leftposOld = 0;

                                DateTime lwdt = DateTime.Now;
                                do
                                {
                                    TimeSpan lwts = DateTime.Now - lwdt;
                                    if (lwts.TotalSeconds > 30)
                                    {
                                        break; // メモ 無限ループになる事が"ある"から
                                    }

                                    // Stops before a read could run past the 20480-byte buffer:
                                    // with carry cl2 and block size buffersize, the read fills
                                    // positions cl2 up to cl2 + buffersize - 1.
                                    if (cl2 + buffersize >= recv1.Length) break;
                                    buffer_leftpos = tserr.Read(recv1, cl2, buffersize);
                                    int lenl = cl2 + buffer_leftpos;
                                    bytecnt += buffer_leftpos;
                                    DelGe.LBL_setTxt(Form1.mainForm.label3, cirTopiST + bytecnt.ToString());
                                    if (singleMode == true)
                                    {
                                        DelGe.setPBval(Form1.mainForm.progressBar2, bytecnt);
                                    }

                                    int i2 = 0;
                                    for (int i = 0; i < lenl; i++)
                                    {
                                        if (recv1[i] == 0x0a)
                                        {
                                            dl2++;
                                            bufferspl = e.GetString(recv1, i2, i - i2);
                                            i2 = i + 1;
                                            b2 = jbbsshitaraba2dat(bufferspl, machiNumCnt);
                                            if (b2.Length > 0)
                                            {
                                                getWebDataGdata.Append(b2);
                                                dl2++;
                                                DelGe.LBL_setTxt(Form1.mainForm.label3, cirTopiST + dl2.ToString());
                                                // Partial text is pushed when dl2 is a multiple of
                                                // 16 during the first three pushes and a multiple of
                                                // 64 after that; dl2 grows by one per newline and by
                                                // one more per converted line.
                                                if ((lpc2 < 3 && (dl2 & 15) == 0) || (dl2 & 63) == 0)
                                                {
                                                    lpc2++;
                                                    if (httpProcTSF != null)
                                                    {
                                                        if (httpProcTSF() == false)
                                                        {
                                                            if (httpProc != null)
                                                            {
                                                                if (Form1.mainForm.viewTopi == null || Form1.mainForm.viewTopi.id != getWebDataGMBTtopi.id)
                                                                {
                                                                    httpProc = null;
                                                                }
                                                                else
                                                                {
                                                                    if (readDataNow.Length > readDataNowSPos)
                                                                    {
                                                                        readDataNow.Remove(readDataNowSPos, readDataNow.Length - readDataNowSPos);
                                                                    }
                                                                    readDataNow.Append(getWebDataGdata);
                                                                    httpProc(readDataNow);
                                                                }

                                                            }
                                                        }
                                                    }
                                                    Application.DoEvents();
                                                }

                                            }
                                        }
                                    }

                                    // Carry-over: the bytes after the last newline (from i2 to
                                    // lenl) move to the start of recv1, and cl2 becomes their
                                    // count.
                                    buffer_leftposOld = i2;

                                    cl2 = 0;
                                    for (int i = buffer_leftposOld; i < lenl; i++)
                                    {
                                        recv1[cl2] = recv1[i];
                                        cl2++;
                                    }
                                }
                                while (buffer_leftpos > 0);

                                if (getWebDataGdata.Length > 0)
                                {
                                    try
                                    {
                                        lastmodified = wwres.Headers["Last-Modified"];
                                    }
                                    catch
                                    {
                                        lastmodified = "";
                                    }
                                }

                                getWebDataGMBTdlcnt = dl2;
                                getWebDataGdataLen = getWebDataGdata.Length;

                                getWebDataGErrFlag = false;
                            }
                            else
                            {
                                // Type 0 reads a body only when Content-Length is above 1. A
                                // length of 1 is just the overlap byte of a range request, meaning
                                // nothing new, and an unknown length (-1) or 0 also gives empty
                                // data with no error.
                                if ((int)wwres.ContentLength > 1)
                                {
                                    getWebDataGdataLen = (int)wwres.ContentLength;
                                    try
                                    {
                                        lastmodified = wwres.Headers["Last-Modified"];
                                    }
                                    catch
                                    {
                                        lastmodified = "";
                                    }

                                    sl = " / " + this.getWebDataGdataLen.ToString();

                                    DelGe.LBL_setTxt(Form1.mainForm.label3, cirTopiST + "0" + sl);
                                    // Archive reply: the compressed bytes go to "temp\<topic id>"
                                    // under the log directory, unzip writes the result straight to
                                    // the topic's log file, and that file is read back as the new
                                    // text. getWebDataGdataLen keeps the compressed
                                    // Content-Length.
                                    if (this.usegzip == true)
                                    {
                                        System.IO.FileStream wfs = null;
                                        int ilc1 = 0;
                                        int ilc2 = 0;
                                        string wpath1 = "";
                                        string wpath2 = "";
                                        bool flag1 = false;
                                        try
                                        {
                                            int clen = (int)wwres.ContentLength;
                                            string wld = FileLib.logdir(AppStatus.logDir);
                                            if (!System.IO.Directory.Exists(wld))
                                            {
                                                System.IO.Directory.CreateDirectory(wld);
                                            }
                                            if (!System.IO.Directory.Exists(wld + "\\temp"))
                                            {
                                                System.IO.Directory.CreateDirectory(wld + "\\temp");
                                            }
                                            wpath1 = wld + "\\temp\\" + wtopiid;
                                            wpath2 = wld + "\\" + wcate + "\\" + wboard + "\\" + wtopiid;
                                            if (!System.IO.Directory.Exists(wld + "\\" + wcate))
                                            {
                                                System.IO.Directory.CreateDirectory(wld + "\\" + wcate);
                                            }
                                            if (!System.IO.Directory.Exists(wld + "\\" + wcate + "\\" + wboard))
                                            {
                                                System.IO.Directory.CreateDirectory(wld + "\\" + wcate + "\\" + wboard);
                                            }
                                            wfs = new System.IO.FileStream(wpath1, System.IO.FileMode.Create);
                                            // Reads until Content-Length bytes have arrived. Empty
                                            // reads are tolerated: the first two simply repeat,
                                            // later ones sleep 200 ms each, and once the counter
                                            // passes 10, about 1.8 s of sleeping in all, the loop
                                            // gives up; flag1 is set even then.
                                            if (clen > 0)
                                            {
                                                byte[] readYomi = new byte[AppStatus.HTTPReadRecLength];
                                                int readLength = AppStatus.HTTPReadRecLength;
                                                ilc1 = 0;
                                                ilc2 = 0;
                                                int tilc2 = 0;
                                                int tilc3 = 0;
                                                while (clen > 0)
                                                {
                                                    tilc2++;
                                                    if (readLength > clen)
                                                    {
                                                        readLength = clen;
                                                    }
                                                    ilc1 = tserr.Read(readYomi, 0, readLength);
                                                    if (ilc1 == 0 && tilc3 > 1)
                                                    {
                                                        if (tilc3 > 10)
                                                        {
                                                            break;
                                                        }
                                                        System.Threading.Thread.Sleep(200);
                                                        tilc3++;
                                                    }
                                                    else
                                                    {
                                                        clen -= ilc1;
                                                        if (ilc1 > 0)
                                                        {
                                                            wfs.Write(readYomi, 0, ilc1);
                                                        }
                                                        ilc2 += ilc1;
                                                        DelGe.LBL_setTxt(Form1.mainForm.label3, "取得中；0" + ilc2.ToString() + sl);
                                                        if (singleMode == true)
                                                        {
                                                            DelGe.setPBval(Form1.mainForm.progressBar2, ilc2);
                                                        }
                                                        if ((tilc2 & 7) == 0)
                                                        {
                                                            Application.DoEvents();
                                                        }
                                                        if (ilc1 == 0)
                                                        {
                                                            tilc3++;
                                                        }
                                                        else
                                                        {
                                                            tilc3 = 0;
                                                        }
                                                    }
                                                }
                                                flag1 = true;
                                            }
                                            else
                                            {
                                                byte[] readYomi = new byte[4096];
                                                ilc1 = 0;
                                                ilc2 = 0;
                                                int tilc2 = 0;
                                                int tilc15 = 0;
                                                do
                                                {
                                                    ilc1 = tserr.Read(readYomi, 0, readYomi.Length);
                                                    if (ilc1 == 0)
                                                    {
                                                        tilc15++;
                                                        if (tilc15 < 4)
                                                        {
                                                            ilc1 = 1;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        wfs.Write(readYomi, 0, ilc1);
                                                        ilc2 += ilc1;
                                                        DelGe.LBL_setTxt(Form1.mainForm.label3, "取得中；0" + ilc2.ToString() + sl);
                                                        tilc15 = 0;

                                                        tilc2++;
                                                        if ((tilc2 & 3) == 0)
                                                        {
                                                            Application.DoEvents();
                                                        }
                                                    }
                                                }
                                                while (ilc1 > 0);
                                                if(ilc2 > 0)
                                                {
                                                    flag1 = true;
                                                }
                                                else
                                                {
                                                    jyunkaiLog.Append("過去ログ取得エラー(1)\r\n");
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            jyunkaiLog.Append("過去ログ取得エラー(2)\r\n");
                                        }
                                        finally
                                        {
                                            if (wfs != null)
                                            {
                                                wfs.Close();
                                            }
                                        }
                                        if (flag1 == true)
                                        {
                                            // unzip returns false on success, so this branch is
                                            // the one that uses the unpacked file.
                                            bool flagu = unzip(wpath1, wpath2);
                                            if (flagu == false)
                                            {
                                                StreamReader sr2 = null;
                                                try
                                                {
                                                    sr2 = FileLib.openFile(wpath2, "");
                                                    if (sr2 != null)
                                                    {
                                                        this.getWebDataGdata.Length = 0;
                                                        this.getWebDataGdata.Append(sr2.ReadToEnd());
                                                    }
                                                    else
                                                    {
                                                        this.getWebDataGdata.Length = 0;
                                                    }
                                                }
                                                catch { }
                                                finally
                                                {
                                                    if (sr2 != null)
                                                    {
                                                        sr2.Close();
                                                    }
                                                }
                                                if (this.getWebDataGdata.Length > 0)
                                                {
                                                    // A body starting with "<html>" is an error page
                                                    // rather than a thread, so it is not shown.
                                                    if (this.getWebDataGdata.Length > 6 && this.getWebDataGdata.ToString(0, 6) == "<html>")
                                                    {
                                                        // unzipエラー
                                                    }
                                                    else
                                                    {
                                                        // Drops the first line if a newline appears within
                                                        // roughly the first 100 characters; if none is found
                                                        // there, the text is kept whole.
                                                        int lsc = 0;
                                                        for (int i2 = 0; i2 < this.getWebDataGdata.Length; i2++)
                                                        {
                                                            if (this.getWebDataGdata[i2] == '\n')
                                                            {
                                                                lsc = i2;
                                                                break;
                                                            }
                                                            if (i2 > 100)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        if (lsc > 0)
                                                        {
                                                            this.getWebDataGdata.Remove(0, lsc + 1);
                                                        }

                                                        // The unpacked text replaces the display: the
                                                        // data-clear callback runs first, then httpProc
                                                        // receives the text directly, not through
                                                        // readDataNow.
                                                        if (httpProc != null)
                                                        {
                                                            if (this.getWebDataGdata.Length > 0)
                                                            {
                                                                if (Form1.mainForm.viewTopi == null || Form1.mainForm.viewTopi.id != getWebDataGMBTtopi.id)
                                                                {
                                                                    httpProc = null;
                                                                }
                                                                else
                                                                {
                                                                    if (httpProcTSDataClear != null)
                                                                    {
                                                                        httpProcTSDataClear();
                                                                    }
                                                                    httpProc(this.getWebDataGdata);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                jyunkaiLog.Append("過去ログデータエラー\r\n");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        DelGe.LBL_setTxt(Form1.mainForm.label3, cirTopiST + "0");

                                        int dlcount = 0;
                                        bool errFlag = false;

                                        int readLength = AppStatus.HTTPReadRecLength;

                                        int ilc1 = 0;
                                        int ilc2 = 0;
                                        int sc1 = 0;
                                        int sc2 = 0;
                                        int sc3 = 0;

                                        int getDataLength = (int)wwres.ContentLength;
                                        // The first buffer holds the smaller of Content-Length and
                                        // dataBufferSize, for example min(120000, 40960) = 40960
                                        // bytes.
                                        byte[] readYomi = new byte[Math.Min(getDataLength, dataBufferSize)];

                                        ilc1 = 0;
                                        ilc2 = 0;

                                        bool is404 = false;

                                        bool f404 = true;
                                        try
                                        {
                                            // Local text exists only on the range path, whose
                                            // first byte should be the final newline of the local
                                            // log. A newline moves both line marks to 1 so it is
                                            // not copied; any other byte takes the branch below.
                                            if (readDataNow.Length > 0)
                                            {
                                                ilc1 = tserr.Read(readYomi, 0, 1);
                                                getDataLength -= ilc1;
                                                ilc2 += ilc1;
                                                if (readYomi[0] == 0x0a)
                                                {
                                                    sc3 = 1;
                                                    sc2 = sc3;
                                                }
                                                else {
                                                    // Any other first byte, a stray character or the '<' of an error page, means the log
                                                    // no longer lines up with the dat: "\n" makes the caller fetch the dat whole again.
                                                    this.getWebDataGdata.Append("\n");
                                                    this.getWebDataGdataLen = 0;
                                                    errFlag = true;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        if (errFlag == false)
                                        {
                                            ilc1 = 0;
                                            int tilc3 = 0;
                                            while (getDataLength > 0)
                                            {
                                                if (readLength > getDataLength)
                                                {
                                                    readLength = getDataLength;
                                                }
                                                // Grows the buffer to the larger of double its size
                                                // and what this read needs, capped at what remains:
                                                // 40960 bytes holding 40000 with 4096 to read and
                                                // 100000 left becomes min(max(81920, 44096), 140000)
                                                // = 81920.
                                                if (ilc2 + readLength > readYomi.Length)
                                                {
                                                    byte[] wgrow = new byte[Math.Min(Math.Max(readYomi.Length * 2, ilc2 + readLength), ilc2 + getDataLength)];
                                                    Array.Copy(readYomi, 0, wgrow, 0, ilc2);
                                                    readYomi = wgrow;
                                                }
                                                ilc1 = tserr.Read(readYomi, ilc2, readLength);

                                                // Same empty-read rule as the archive reader: two
                                                // quick repeats, then 200 ms sleeps until the
                                                // counter passes 10.
                                                if (ilc1 == 0 && tilc3 > 1)
                                                {
                                                    if (tilc3 > 10)
                                                    {
                                                        break;
                                                    }
                                                    System.Threading.Thread.Sleep(200);
                                                    tilc3++;
                                                }
                                                else
                                                {
                                                    getDataLength -= ilc1;
                                                    ilc2 += ilc1;
                                                    // Only the first non-empty read is checked: a body
                                                    // starting with "<html>" sets is404, which keeps the
                                                    // page from being pushed to httpProc; the HTML check
                                                    // further down then handles it.
                                                    if (f404)
                                                    {
                                                        f404 = false;
                                                        if (ilc1 > 0)
                                                        {
                                                            if (readYomi[0] == 0x3c /*"<"*/ && readYomi[1] == 0x68 /*"h"*/ && readYomi[2] == 0x74 /*"t"*/ && readYomi[3] == 0x6d /*"m"*/ && readYomi[4] == 0x6c /*"l"*/ && readYomi[5] == 0x3e /*">"*/)
                                                            {
                                                                is404 = true;
                                                            }
                                                        }
                                                    }
                                                    // sc3 ends up just past the last newline received so
                                                    // far, and only whole lines from sc2 to sc3 are
                                                    // decoded. Example: sc2 1 and a last newline at
                                                    // index 480 decode 480 bytes, and sc2 becomes 481.
                                                    for (int i = sc2; i < ilc2; i++)
                                                    {
                                                        if (readYomi[i] == 0x0a)
                                                        {
                                                            sc3 = i + 1;
                                                            dlcount++;
                                                        }
                                                    }
                                                    if (sc3 > sc2)
                                                    {
                                                        sc1++;
                                                        this.getWebDataGdata.Append(e.GetString(readYomi, sc2, sc3 - sc2));
                                                        sc2 = sc3;
                                                        // sc1 counts decoded blocks; the label and the
                                                        // partial push run for the first two blocks and then
                                                        // every sixteenth.
                                                        if (sc1 < 3 || (sc1 & 15) == 0)
                                                        {
                                                            DelGe.LBL_setTxt(Form1.mainForm.label3, cirTopiST + ilc2.ToString() + sl);
                                                            if (singleMode == true)
                                                            {
                                                                DelGe.setPBval(Form1.mainForm.progressBar2, ilc2);
                                                            }
                                                            Application.DoEvents();
                                                            if (is404 == false)
                                                            {
                                                                if (httpProcTSF != null)
                                                                {
                                                                    if (httpProcTSF() == false)
                                                                    {
                                                                        if (httpProc != null)
                                                                        {
                                                                            if (Form1.mainForm.viewTopi == null || Form1.mainForm.viewTopi.id != getWebDataGMBTtopi.id)
                                                                            {
                                                                                httpProc = null;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (readDataNow.Length > readDataNowSPos)
                                                                                {
                                                                                    readDataNow.Remove(readDataNowSPos, readDataNow.Length - readDataNowSPos);
                                                                                }
                                                                                readDataNow.Append(getWebDataGdata);
                                                                                httpProc(readDataNow);
                                                                            }

                                                                        }
                                                                    }
                                                                }
                                                            }                                                                
                                                        }
                                                    }
                                                    if ((this.cyottomiLine > 0) && (dlcount > this.cyottomiLine))
                                                    {
                                                        this.getWebDataGdataLen = sc2;
                                                        break;
                                                    }

                                                    if (ilc1 == 0)
                                                    {
                                                        tilc3++;
                                                    }
                                                    else
                                                    {
                                                        tilc3 = 0;
                                                    }
                                                }
                                            }
                                            // After the loop, bytes after the last newline are
                                            // decoded as well, so a dat without a final newline
                                            // keeps its last line.
                                            if (errFlag == false && sc2 < ilc2)
                                            {
                                                this.getWebDataGdata.Append(e.GetString(readYomi, sc2, ilc2 - sc2));
                                                if (is404 == false)
                                                {
                                                    if (httpProcTSF != null)
                                                    {
                                                        if (httpProcTSF() == false)
                                                        {
                                                            if (httpProc != null)
                                                            {
                                                                if (Form1.mainForm.viewTopi == null || Form1.mainForm.viewTopi.id != getWebDataGMBTtopi.id)
                                                                {
                                                                    httpProc = null;
                                                                }
                                                                else
                                                                {
                                                                    if (readDataNow.Length > readDataNowSPos)
                                                                    {
                                                                        readDataNow.Remove(readDataNowSPos, readDataNow.Length - readDataNowSPos);
                                                                    }
                                                                    readDataNow.Append(getWebDataGdata);
                                                                    httpProc(readDataNow);
                                                                }

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    getWebDataGErrFlag = false;
                                }
                                else
                                {
                                    // No body: empty data but no error, so the caller keeps the
                                    // local log as it is.
                                    getWebDataGdataLen = 0;
                                    getWebDataGdata.Length = 0;
                                    getWebDataGErrFlag = false;
                                }

                                // An HTML page where dat text was expected is turned into a
                                // decision. A known title sets dcc: 1 for the first, 9 for the
                                // second (also clearing the session id), and 3 for the third when
                                // burl is a dat or offlaw.cgi URL, with burl cut to its host part;
                                // "srv/brd/dat/123.dat" keeps "srv".
                                if (getWebDataGdata.Length > 6 && getWebDataGdata.ToString(0, 6) == "<html>")
                                {
                                    int dcc = 0;
                                    wm = Regex.Match(getWebDataGdata.ToString(), "<title>(.*)</title>");
                                    if (wm.Success)
                                    {
                                        if (getWebDataGMbatmode)
                                        {
                                            DelGe.LBL_setTxt(Form1.mainForm.label3, wm.Groups[1].Value);
                                        }
                                        switch (wm.Groups[1].Value)
                                        {
                                            case "もうずっと人大杉":
                                                dcc = 1;
                                                break;
                                            case "この●は、もう、つかえません":
                                                dcc = 9;
                                                dolib2chsid = "";
                                                break;
                                            case "そんな板orスレッドないです。":
// 過去ログファイル
                                                wm = Regex.Match(burl, "^(http://.*)/(.*)/dat/(.*)\\.dat$");
                                                if (wm.Success)
                                                {
                                                    dcc = 3;
                                                    burl = wm.Groups[1].Value;
                                                }
                                                else
                                                {
                                                    wm = Regex.Match(burl, "^(http://.*)/test/offlaw.cgi/(.*)$");
                                                    if (wm.Success)
                                                    {
                                                        dcc = 3;
                                                        burl = wm.Groups[1].Value;
                                                    }
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                        if (dcc == 3)
                                        {
                                            // For dcc 3, a link to the archived thread in the page
                                            // rebuilds burl as an offlaw.cgi request with raw=0.0
                                            // and the session id, and switches on gzip handling;
                                            // without the link dcc drops to 0 and no retry
                                            // follows.
                                            wm = Regex.Match(getWebDataGdata.ToString(), "<p>隊長! dat落ちした、<a href=\"/test/offlaw.cgi/(.*)/kako/(.*)/\">スレッド(.*)</a> を発見しました。");
                                            if (wm.Success)
                                            {
                                                usegzip = true;
                                                burl = burl + "/test/offlaw.cgi/" + wm.Groups[1].Value + "/kako/" + wm.Groups[2].Value + "/" + "?raw=0.0&sid=" + dolib2chsid;
                                            }
                                            else
                                            {
                                                dcc = 0;
                                            }
                                        }
                                    }
                                    // The page is discarded and Range and If-Modified-Since are
                                    // removed from the caller's table, so any retry asks for the
                                    // whole file.
                                    getWebDataGdataLen = 0;
                                    getWebDataGdata.Length = 0;
                                    getWebDataGErrFlag = false;
                                    if (getWebDataHeaders != null)
                                    {
                                        if (getWebDataHeaders.ContainsKey("Range"))
                                        {
                                            getWebDataHeaders.Remove("Range");
                                        }
                                        if (getWebDataHeaders.ContainsKey("If-Modified-Since"))
                                        {
                                            getWebDataHeaders.Remove("If-Modified-Since");
                                        }
                                    }

                                    // The fallbacks below apply only to board type 0.
                                    if (dcc > 0 && bordtype == 0)
                                    {
                                        // For dcc 1 the login is refreshed when
                                        // AppStatus.Dolib2chAutoLogin is on and the last login is
                                        // over an hour old or failed; the session id is taken only
                                        // if the login flag is set and the id is not empty.
                                        if (dcc == 1)
                                        {
                                            if (AppStatus.Dolib2chAutoLogin)
                                            {
                                                DateTime wDT = DateTime.Now;
                                                TimeSpan vTS = wDT - http.DOLIBdt;
                                                if (vTS.TotalHours > 1 || http.DOLIBflag == false)
                                                {
                                                    http.DOLIB();
                                                }
                                            }
                                            if (http.DOLIBflag == true && http.DOLIBssid != "")
                                            {
                                                dolib2chsid = http.DOLIBssid;
                                            }
                                            else
                                            {
                                                dolib2chsid = "";
                                            }
                                        }
                                        // A dcc 3 with a rebuilt offlaw.cgi URL is retried only
                                        // while rc is below 2.
                                        if (dcc == 3 && rc < 2)
                                        {
                                            tr = true;
                                        }
                                        else if (rc == 1)
                                        {
// この板(@)はdat落ち中です。」
                                            wm = Regex.Match(burl, "^(http://.*)/(.*)/dat/(.*)\\.dat$");
                                            // On the first attempt, a dat URL becomes its archive
                                            // path from the id digits: 1234567890 gives
                                            // "brd/kako/1234/12345/1234567890.dat.gz", and
                                            // 123456789 gives "brd/kako/123/123456789.dat.gz". Ids
                                            // of other lengths keep burl unchanged but still retry
                                            // with gzip on.
                                            if (wm.Success)
                                            {
                                                string wsep = wm.Groups[3].Value;

                                                if (wsep.Length == 10)
                                                {
                                                    burl = wm.Groups[1].Value + "/" + wm.Groups[2].Value + "/kako/" + wsep.Substring(0, 4) + "/" + wsep.Substring(0, 5) + "/" + wm.Groups[3].Value + ".dat.gz";
                                                }
                                                else if (wsep.Length == 9)
                                                {
                                                    burl = wm.Groups[1].Value + "/" + wm.Groups[2].Value + "/kako/" + wsep.Substring(0, 3) + "/" + wm.Groups[3].Value + ".dat.gz";
                                                }
                                                usegzip = true;
                                                tr = true;
                                            }
                                            else
                                            {
// 取得済み
                                                wm = Regex.Match(this.getWebDataGurl, @"tp://([^/]+?)/([^/]+)/kako/([^/]+)/(\d+)(/\d+)?/(\d+)\.dat.gz");
                                                if (wm.Success)
                                                {
                                                    string wsep = wm.Groups[6].Value;

                                                    if (wsep.Length == 10)
                                                    {
                                                        burl = wm.Groups[1].Value + "/" + wm.Groups[2].Value + "/kako/" + wsep.Substring(0, 4) + "/" + wsep.Substring(0, 5) + "/" + wm.Groups[3].Value + ".dat";
                                                    }
                                                    else if (wsep.Length == 9)
                                                    {
                                                        burl = wm.Groups[1].Value + "/" + wm.Groups[2].Value + "/kako/" + wsep.Substring(0, 3) + "/" + wm.Groups[3].Value + ".dat";
                                                    }

                                                    usegzip = false;
                                                    tr = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // On later attempts, with a login session id present,
                                            // the original dat URL is requested through offlaw.cgi
                                            // with raw=0.0 and the sid, gzip on.
                                            wm = Regex.Match(getWebDataGurl, "^(http://.*)/(.*)/dat/(.*)\\.dat$");
                                            if (wm.Success)
                                            {
                                                if ((rc > 1) && (http.DOLIBssid != ""))
                                                {
                                                    usegzip = true;
                                                    burl = wm.Groups[1].Value + "/test/offlaw.cgi/" + wm.Groups[2].Value + "/" + wm.Groups[3].Value + "/" + "?raw=0.0&sid=" + dolib2chsid;
                                                    tr = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (wwres.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                        {
                            getWebDataGMBTerrFlag = false;
                        }
                    }

                    catch (WebException e9)
                    {
                        getWebDataGMBTerrFlag = true;

                        if (e9.Status == WebExceptionStatus.Timeout)
                        {
                            // Only the first timeout is retried: the attempt is not counted, the
                            // timeout grows by timaoutTimeBase2 seconds, and about four seconds
                            // pass with message pumping before the retry. A second timeout is
                            // logged and ends with the error flag set.
                            errc++;
                            if (errc < 2)
                            {
                                rc = rc - 1;
                                tr = true;
                                getWebDataGMBTerrFlag = false;
                                turl2 = turl2 + timaoutTimeBase2 * 1000;
                                if (httpPrintST != null)
                                {
                                    httpPrintST(http2IDX, 3, "32");
                                }
                                Application.DoEvents();
                                Thread.Sleep(1000);
                                Application.DoEvents();
                                Thread.Sleep(1000);
                                Application.DoEvents();
                                Thread.Sleep(1000);
                                Application.DoEvents();
                                Thread.Sleep(1000);
                                Application.DoEvents();
                            }
                            else
                            {
                                if (httpPrintST != null)
                                {
                                    httpPrintST(http2IDX, 3, "12");
                                }
                                jyunkaiLog.Append("timeout\r\n");
                                jyunkaiErrLog.Append("timeout\r\n");
                            }
                        }
                        else if (e9.Status == WebExceptionStatus.ProtocolError)
                        {
                            // Protocol errors on board types 1, 2, 3 and 9 are not counted as
                            // errors; the attempt ends with whatever data it had, which is none
                            // when the request itself was refused.
                            if (bordtype == 3 || bordtype == 2 || bordtype == 9)
                            {
                                getWebDataGMBTerrFlag = false;
                            }
                            else if (bordtype == 1)
                            {
                                getWebDataGMBTerrFlag = false;
                            }
                            else
                            {
                                if (httpPrintST != null)
                                {
                                    httpPrintST(http2IDX, 3, "22");
                                }
                                // Range and If-Modified-Since are removed from the caller's table
                                // so any retry of a type-0 request fetches the whole dat.
                                if (getWebDataHeaders != null)
                                {
                                    if (getWebDataHeaders.ContainsKey("Range"))
                                    {
                                        getWebDataHeaders.Remove("Range");
                                    }
                                    if (getWebDataHeaders.ContainsKey("If-Modified-Since"))
                                    {
                                        getWebDataHeaders.Remove("If-Modified-Since");
                                    }
                                }

                                HttpWebResponse herr = (HttpWebResponse)e9.Response;

                                // A 416 reply, or any protocol error while AppStatus.Dolib2chID is
                                // non-empty, is handled as "no data" rather than an error; a 304
                                // reply (next branch) likewise clears the error flag with empty
                                // data, so the local log stands.
                                if ((herr != null && herr.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable) || AppStatus.Dolib2chID != "" )
                                {
// 取得　データ無し・範囲エラー
                                    getWebDataGMBTerrFlag = false;
                                    if (herr != null && herr.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable && wwr != null && wwr.Headers["Range"] != null)
                                    {
// 差分の範囲エラー（datが縮んだ）：呼び出し側が全体を取り直す
                                        getWebDataGErrCode = 416;
                                    }
                                    else if (rc < 3)
                                    {
                                        // On the first two attempts the login is refreshed as for
                                        // dcc 1, then the next URL is chosen: a dat URL turns into
                                        // its archive .dat.gz path by id length, and a URL already
                                        // rewritten leads, given a session id, to the offlaw.cgi
                                        // form of the original dat URL with gzip.
                                        if (AppStatus.Dolib2chAutoLogin)
                                        {
                                            DateTime wDT = DateTime.Now;
                                            TimeSpan vTS = wDT - http.DOLIBdt;
                                            if (vTS.TotalHours > 1 || http.DOLIBflag == false)
                                            {
                                                http.DOLIB();
                                            }
                                        }
                                        if (http.DOLIBflag == true && http.DOLIBssid != "")
                                        {
                                            dolib2chsid = http.DOLIBssid;
                                        }
                                        else
                                        {
                                            dolib2chsid = "";
                                        }
                                        wm = Regex.Match(burl, "^(http://.*)/(.*)/dat/(.*)\\.dat$");
                                        if (wm.Success)
                                        {
// 過去ログファイル
                                            string wsep = wm.Groups[3].Value;
                                            if (wsep.Length == 10)
                                            {
                                                tr = true;
                                                burl = wm.Groups[1].Value + "/" + wm.Groups[2].Value + "/kako/" + wsep.Substring(0, 4) + "/" + wsep.Substring(0, 5) + "/" + wm.Groups[3].Value + ".dat.gz";
                                                this.getWebDataGdata.Length = 0;
                                            }
                                            else if (wsep.Length == 9)
                                            {
                                                tr = true;
                                                burl = wm.Groups[1].Value + "/" + wm.Groups[2].Value + "/kako/" + wsep.Substring(0, 3) + "/" + wm.Groups[3].Value + ".dat.gz";
                                                this.getWebDataGdata.Length = 0;
                                            }
                                        }
                                        else
                                        {
                                            wm = Regex.Match(this.getWebDataGurl, "^(http://.*)/(.*)/dat/(.*)\\.dat$");
                                            if (wm.Success)
                                            {
                                                if (http.DOLIBssid != "")
                                                {
                                                    usegzip = true;
                                                    burl = wm.Groups[1].Value + "/test/offlaw.cgi/" + wm.Groups[2].Value + "/" + wm.Groups[3].Value + "/" + "?raw=0.0&sid=" + dolib2chsid;
                                                    getWebDataGdata.Length = 0;
                                                    tr = true;
                                                }
                                            }
                                            
                                        }
                                    }
                                }
                                else if (herr != null && herr.StatusCode == HttpStatusCode.NotModified)
                                {
// 取得　更新無し
                                    getWebDataGMBTerrFlag = false;
                                }
                                else
                                {
// エラー
                                    this.getWebDataGdata.Length = 0;

                                    // Other HTTP errors: the message is logged, shown in a
                                    // MessageBox only outside batch mode and when no stop is
                                    // pending, and retried once on the first attempt after a 1 s
                                    // pause.
                                    jyunkaiLog.Append("接続メッセージ(1)：" + e9.Message + "\r\n");
                                    jyunkaiErrLog.Append("接続メッセージ(1)：" + e9.Message + "\r\n");
                                    if (this.getWebDataGMbatmode == false && this.WGG2ThreadFlag == false)
                                    {
                                        MessageBox.Show(e9.Message, "接続エラー", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                                    }
                                    else
                                    {
                                        DelGe.LBL_setTxt(Form1.mainForm.label3, "接続エラー");
                                    }
                                    if (rc == 1)
                                    {
                                        tr = true;
                                    }
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                        }
                        else
                        {
                            // Other network failures are logged and shown the same way but not
                            // retried.
                            jyunkaiLog.Append("接続メッセージ(2)：" + e9.Message + "\r\n");
                            jyunkaiErrLog.Append("接続メッセージ(2)：" + e9.Message + "\r\n");
                            if (this.getWebDataGMbatmode == false && this.WGG2ThreadFlag == false)
                            {
                                MessageBox.Show(e9.Message, "接続エラー", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                            }
                            else
                            {
                                DelGe.LBL_setTxt(Form1.mainForm.label3, "接続エラー");
                            }
                            System.Threading.Thread.Sleep(1000);
                        }

                        // A flagged failure leaves no partial text behind for the caller.
                        if (getWebDataGMBTerrFlag)
                        {
                            this.getWebDataGdata.Length = 0;
                        }
                    }

                    catch (Exception e2)
                    {
                        // Any other exception during the attempt counts as a failed request, with
                        // the same logging and display rules.
                        getWebDataGMBTerrFlag = true;

                        this.jyunkaiLog.Append("接続メッセージ(3)：" + e2.Message + "\r\n");
                        this.jyunkaiErrLog.Append("接続メッセージ(3)：" + e2.Message + "\r\n");
                        this.getWebDataGdata.Length = 0;
                        if (this.getWebDataGMbatmode == false && this.WGG2ThreadFlag == false)
                        {
                            MessageBox.Show(e2.Message, "接続エラー", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        }
                        else
                        {
                            DelGe.LBL_setTxt(Form1.mainForm.label3, "接続エラー");
                        }
                        System.Threading.Thread.Sleep(1000);
                    }
                    finally
                    {
                        // Closes reader, stream and response in that order, then aborts the
                        // request with keep-alive off so its connection is not reused.
                        if (tssr != null)
                        {
                            tssr.Close();
                            tssr = null;
                        }
                        if (tserr != null)
                        {
                            tserr.Close();
                            tserr = null;
                        }
                        if (wwres != null)
                        {
                            wwres.Close();
                            wwres = null;
                        }
                        if (wwr != null)
                        {
                            try
                            {
                                wwr.KeepAlive = false;
                                wwr.Abort();
                            }
                            catch
                            {
                            }
                            wwr = null;
                        }
                        // A retry waits 3 s first.
                        if (tr == true)
                        {
                            Application.DoEvents();
                            Thread.Sleep(3000);
                        }
                    }
                }
                catch
                {
                    getWebDataGMBTerrFlag = true;
                }
            } while (tr == true);
                
            try
            {
                // Final push after all attempts: when data arrived and the viewed topic is still
                // this one, waits while httpProcTSF returns true, then hands over readDataNow cut
                // back to the local mark with all downloaded text appended.
                if (getWebDataGdataLen > 0)
                {
                    if (httpPrintST != null)
                    {
                        httpPrintST(http2IDX, 8, "31");
                    }
                    if (httpProc != null)
                    {
                        if (Form1.mainForm.viewTopi == null || Form1.mainForm.viewTopi.id != getWebDataGMBTtopi.id)
                        {
                            httpProc = null;
                        }
                        else
                        {
                            if (httpProcTSF != null)
                            {
                                while (httpProcTSF() == true)
                                {
                                    Thread.Sleep(500);
                                    Application.DoEvents();
                                }
                            }
                            if (readDataNow.Length > readDataNowSPos)
                            {
                                readDataNow.Remove(readDataNowSPos, readDataNow.Length - readDataNowSPos);
                            }
                            readDataNow.Append(getWebDataGdata);
                            httpProc(readDataNow);
                        }
                    }
                }
            }
            catch
            {
            }

            // Clears the status label and, in single mode, the progress bar once the fetch ends.
            DelGe.LBL_setTxt(Form1.mainForm.label3, "");
            if (singleMode == true)
            {
                DelGe.setPBval(Form1.mainForm.progressBar2, 0);
            }
        }

        /// <summary>
        /// Decompresses a gzip file into a new file in 2048-byte blocks. The result is inverted:
        /// false means success and true means an exception occurred; the output file is closed
        /// before the input.
        /// </summary>
        public bool unzip(string input, string output) {
            Stream s1 = null;
            FileStream s2 = null;
            bool flag1 = true;
            try
            {
                s1 = new GZipInputStream(System.IO.File.OpenRead(input));
                s2 = System.IO.File.Create(output);
                int size = 2048;
                byte[] writing = new byte[2048];
                while (true)
                {
                    size = s1.Read(writing, 0, size);
                    if (size <= 0)
                    {
                        break;
                    }
                    s2.Write(writing, 0, size);
                }
                flag1 = false;
            }
            catch { }
            finally
            {
                if (s2 != null)
                {
                    s2.Close();
                }
                if (s1 != null)
                {
                    s1.Close();
                }
            }
            return (flag1);
        }

        /// <summary>
        /// Converts one chunk of an HTML thread page into dat lines
        /// "name&lt;&gt;mail&lt;&gt;date&lt;&gt;body&lt;&gt;title". Post numbers below startNo are
        /// skipped, and gaps are filled with placeholder lines so that line N is always post N:
        /// with machiNumCnt 5 and posts 5 and 8, the result is post 5, two placeholders, post 8,
        /// and machiNumCnt ends at 9.
        /// </summary>
        public StringBuilder machi2dat(string str, int startNo)
        {
            StringBuilder ret = new StringBuilder();
            machigetLustNo = 0;
            machiPEndPos = 0;
            // Text without the post-name marker yields an empty result and leaves machiPEndPos at
            // 0, so the caller keeps reading more text.
            if (str.IndexOf("名前：") >= 0)
            {
                // A table-border tag is treated as the end of the posts and answered with the \x01
                // marker that stops getWebDataGMBT's reader.
                if (str.IndexOf("<table border=\"0\"") >= 0)
                {
                    ret.Append("\x01");
                }
                else
                {
                    // Groups used below: 1 the post number, 2 the tag before the name (a mailto
                    // link supplies the mail field), 4 the name, 7 the date and 10 the body. A
                    // post matches only when a line break, the next post tag, the end of the list,
                    // a div or the end of the text follows it.
                    MatchCollection model = Regex.Matches(str, "<dt>(\\d+) 名前： ?(<.*?>)?(<b>)? ?(.*?) ?(</b>)?(<.*?>) 投稿日： ?(.*?)(<br>)?(</dt>)?<dd> ?(.*?)<br><br>(?=[\\r\\n\\f]|<dt>|</dl>|<div|$)", RegexOptions.IgnoreCase);
                    if (model.Count > 0)
                    {
                        Match wm;
                        wm = model[model.Count - 1];
                        // The end of the last match marks how much text the caller may drop, even
                        // if every post in it is skipped below.
                        machiPEndPos = wm.Index + wm.Length;
                        foreach (Match m in model)
                        {
                            machigetLustNo = Convert.ToInt32(m.Groups[1].Value);
                            if (startNo <= machigetLustNo)
                            {
                                while (machigetLustNo > machiNumCnt)
                                {
                                    machiNumCnt++;
                                    ret.Append("あぼ～ん <>あぼ～ん <>あぼ～ん <>あぼ～ん <>あぼ～ん\n");
                                }
                                if (machigetLustNo == machiNumCnt)
                                {
                                    ret.Append(m.Groups[4].Value + "<>");

                                    wm = Regex.Match(m.Groups[2].Value, "<a href=\"mailto:(.*)\">");
                                    if (wm.Success)
                                    {
                                        ret.Append(wm.Groups[1].Value + "<>");
                                    }
                                    else
                                    {
                                        ret.Append("<>");
                                    }

                                    ret.Append(m.Groups[7].Value + "<>");
                                    ret.Append(m.Groups[10].Value + "<>");

                                    // Only post 1 carries the page title as its fifth field, which
                                    // getTopiLog reads when the topic title is empty.
                                    if (machigetLustNo == 1)
                                    {
                                        Match wm2 = Regex.Match(str, "<title>(.*)</title>");
                                        if (wm2.Success)
                                        {
                                            ret.Append(wm2.Groups[1].Value);
                                        }
                                    }
                                    ret.Append("\n");
                                    machiNumCnt++;
                                }
                            }
                        }
                    }
                }
            }
            return (ret);
        }

        /// <summary>
        /// Converts one raw-mode line of "&lt;&gt;"-separated fields into a dat line, with the same
        /// start-number skip and placeholder gap filling as machi2dat and sharing machiNumCnt with
        /// it.
        /// </summary>
        public StringBuilder jbbsshitaraba2dat(string str, int startNo)
        {
            StringBuilder ret = new StringBuilder();
            machigetLustNo = 0;
            string[] model = str.Replace("<>", "\x01").Split( new char[]{ '\x01' } );
            // A line needs at least seven fields; shorter ones, such as an empty trailing line,
            // give an empty result.
            if (model.Length >= 7)
            {
                machigetLustNo = Convert.ToInt32(model[0]);
                if (startNo <= machigetLustNo)
                {
                    while (machigetLustNo > machiNumCnt)
                    {
                        machiNumCnt++;
                        ret.Append("あぼ～ん <>あぼ～ん <>あぼ～ん <>あぼ～ん <>あぼ～ん\n");
                    }
                    if (machigetLustNo == machiNumCnt)
                    {
                        // Reorders fields: "121<>name<>mail<>date<>body<>title<>abc" becomes
                        // "name<>mail<>date ID:abc<>body<>title", so field 6 ends up after the
                        // date.
                        ret.Append(model[1] + "<>" + model[2] + "<>" + model[3] + " ID:" + model[6] + "<>" + model[4] + "<>" + model[5] + "\n");
                        machiNumCnt++;
                    }
                }
            }
            return (ret);
        }

        private string wboard = "";
        private string wcate = "";
        private string wtopiid = "";

        /// <summary>
        /// The 30-second defaults apply only until chkUpdataM replaces them with its random values;
        /// direct getTopiLog calls on an instance that has not run the worker use them.
        /// </summary>
        private int timaoutTimeBase = 30;
        private int timaoutTimeBase2 = 30;

        /// <summary>
        /// Session id appended as "sid=" to offlaw.cgi URLs; getTopiLog clears it for each topic,
        /// the login steps fill it and a dcc 9 page clears it again.
        /// </summary>
        private string dolib2chsid = "";

    }

}
