/*
 * Static HTTP layer that fetches lists, settings, pages and files, posts forms and logs in for a
 * session id. Background jobs go through startWorker, which keeps one list or check job in
 * WGGTPThread and one download in WGGDLThread. After each job it clears that slot, turns the
 * indicator off and runs the end hook. Every request is built by request(), which picks the user
 * agent and proxy. getText, download and post report failures through error(), which logs them and
 * shows them on the status label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace nya
{
    /// <summary>
    /// 静的 HTTP モジュール。板一覧・スレッド一覧(subject.txt)の取得、画像・ファイルのダウンロード、
    /// 書き込み(bbs.cgi への POST)、検索、●ログインを行う。
    /// 一覧と板移動チェックは WGGTPThread、画像は WGGDLThread の上で動き、呼び出し側が設定したフックを
    /// 開始(httpTPProcStart) → 受信テキスト(httpTPProc, httpTPProcChk が false の時だけ) → 終了(httpTPProcEnd) の順に呼ぶ。
    /// 要求はすべてプロキシ設定(AppStatus.usebProxy / httpProxyR / proxyIDR)に従う。
    /// </summary>
    public static class http
    {
        /// <summary>
        /// Hook signatures are a text handler, a no-argument start/end notifier and a check that
        /// returns true while the consumer is not ready for more text.
        /// </summary>
        public delegate void httpProcDG(StringBuilder str);
        public delegate void httpProcEndDG();
        public delegate bool httpProcChkDG();

        // ユーザーエージェント（R:読込 W:書込）。空なら userAgent を使う
        public static string userAgent = "Monazilla/1.00 (nya)";
        private static string uaR = "";
        private static string uaW = "";
        /// <summary>
        /// Setting null or the shared userAgent clears the override, so the getter then follows
        /// later changes to userAgent. For example, setting "X" returns "X", and setting userAgent
        /// again returns to the default. userAgentW works the same way.
        /// </summary>
        public static string userAgentR
        {
            get { return uaR != "" ? uaR : userAgent; }
            set { uaR = (value == null || value == userAgent) ? "" : value; }
        }
        public static string userAgentW
        {
            get { return uaW != "" ? uaW : userAgent; }
            set { uaW = (value == null || value == userAgent) ? "" : value; }
        }

        public static int bordtype = 0;         // 取得中の一覧の板種別
        public static int bordtypeW = 0;        // 書き込み先の板種別（0:2ch 1:したらば 2,3:まち 9）
        public static bool quickResModeFlag = false;   // クイックレスから書き込み中
        public static string downloadFilePath = "";
        public static bool getWebDataGErrFlagDL = false;
        public static string[] ImageViewURLReplaceTbl = null;  // 画像URL置換テーブルの該当行
        public static string[] expectedFormats = { "r", "ddd, dd MMM yyyy HH:mm:ss 'GMT'", "dddd, dd-MMM-yy HH:mm:ss 'GMT'", "ddd MMM d HH:mm:ss yyyy" };
        public static int TimeAdjustD = 60;     // 時刻補正する差（秒）

        // 板移動チェック：対象板URL と 結果（旧ホスト/ → 新ホスト/、移動なしは ""）
        public static List<string> boardsURITbl = new List<string>();
        /// <summary>
        /// Keys are text up to the first '/', as cut by boardMoveChk. The value is the new host
        /// with a trailing '/'. It is empty when no target was found or the request failed.
        /// </summary>
        public static Dictionary<string, string> boardsURIres = new Dictionary<string, string>();
        public static httpProcDG BMovChkT;

        // 書き込み結果
        public static string write2chMSG = "";      // 応答ページのタイトル
        public static string write2chMSG2 = "";     // 応答の結果（2ch_X: true/false/error/check/cookie）
        public static bool write2chSuccess = false;
        public static bool write2chDOLIB = false;   // ●で書き込む

        // ●
        public static bool DOLIBflag = false;
        public static string DOLIBssid = "";
        public static DateTime DOLIBdt = DateTime.MinValue;
        private static string DOLIBurl = "http://2chv.tora3.net/futen.cgi";
        /// <summary>
        /// Serializes DOLIB, so concurrent callers do not post the login twice.
        /// </summary>
        private static object DOLIBlock = new object();

        public static DB.Topics gtopilMtopis;
        public static httpProcDG httpTPProc;
        public static httpProcEndDG httpTPProcStart;
        public static httpProcEndDG httpTPProcEnd;
        public static httpProcChkDG httpTPProcChk;
        public static httpProcEndDG httpDLProcEnd;
        public static Thread WGGTPThread;
        public static Thread WGGDLThread;

        /// <summary>
        /// Shared by every post, so cookies set by a confirmation page are sent on the retry. init
        /// replaces the container and drops them.
        /// </summary>
        private static CookieContainer cookies = new CookieContainer();

        /// <summary>
        /// The encodings are looked up again on each access.
        /// </summary>
        private static Encoding sjis { get { return Encoding.GetEncoding("Shift_JIS"); } }
        private static Encoding euc { get { return Encoding.GetEncoding("euc-jp"); } }

        /// <summary>
        /// Returns to the startup state. It aborts both workers and forgets board-move results, the
        /// replace table, cookies and the login session.
        /// </summary>
        public static void init()
        {
            stop();
            boardsURITbl.Clear();
            boardsURIres.Clear();
            ImageViewURLReplaceTbl = null;
            cookies = new CookieContainer();
            DOLIBflag = false;
            DOLIBssid = "";
            DOLIBdt = DateTime.MinValue;
        }

        public static void stop()
        {
            // Each slot is cleared before Abort, so a following startWorker finds nothing to wait
            // for.
            Thread t = WGGTPThread;
            WGGTPThread = null;
            if (t != null) t.Abort();
            t = WGGDLThread;
            WGGDLThread = null;
            if (t != null) t.Abort();
        }

        /// <summary>板一覧(bbsmenu.html)を取得し、本文を httpTPProc へ渡す</summary>
        public static void getBoardList(string url)
        {
            getTP(full(url), sjis, "板一覧取得中");
        }

        /// <summary>板の subject.txt を取得し、受信に合わせて httpTPProc へ渡す</summary>
        public static void getTopicList(string url, string category, string board)
        {
            bordtype = BBScheck.getBodeType(url);
            getTP(full(url).TrimEnd('/') + "/subject.txt", (bordtype == 1 || bordtype == 9) ? euc : sjis, "接続中\r\n" + category + " / " + board);
        }

        private static void getTP(string url, Encoding e, string msg)
        {
            // The hooks are captured at request time, so the job keeps them even if the caller
            // reassigns them while it runs.
            httpProcDG proc = httpTPProc;
            httpProcEndDG st = httpTPProcStart;
            httpProcChkDG chk = httpTPProcChk;
            startWorker(false, delegate()
            {
                indicator(true, msg);
                if (st != null) st();
                StringBuilder sb = getText(url, e, chk, proc);
                // An empty result means the fetch failed or returned nothing. In that case proc is
                // skipped and only the end hook runs.
                if (sb.Length > 0 && proc != null)
                {
                    // 解析中なら終わるまで待ってから全文を渡す
                    for (int i = 0; chk != null && i < 100 && chk(); i++) Thread.Sleep(300);
                    // The wait above gives up after at most 100 × 300 ms = 30 s, so proc may run
                    // while chk still reports busy. proc gets the whole body here, including text
                    // already handed over during the read.
                    proc(sb);
                }
            }, httpTPProcEnd);
        }

        /// <summary>boardsURITbl の板をホストごとに1つ開き、移動先を boardsURIres に入れて BMovChkT を呼ぶ</summary>
        public static void boardMoveChk()
        {
            // mes collects errors and moved hosts. It is passed to BMovChkT from the worker thread
            // after the loop.
            httpProcDG fin = BMovChkT;
            // The table is copied, so edits to boardsURITbl during the check do not affect the
            // loop.
            List<string> urls = new List<string>(boardsURITbl);
            StringBuilder mes = new StringBuilder();
            startWorker(false, delegate()
            {
                boardsURIres.Clear();
                foreach (string u in urls)
                {
                    // The key is the text through the first '/', e.g. "host/board/" → "host/".
                    // Only the first board seen per key is requested.
                    string key = Regex.Match(u, @"^(.*?/)").Groups[1].Value;
                    if (key == "" || boardsURIres.ContainsKey(key)) continue;
                    indicator(true, "板移動チェック\r\n" + u);
                    string nh = "";
                    HttpWebResponse res = null;
                    try
                    {
                        HttpWebRequest req = request(full(u), false);
                        // Redirects are not followed, so the Location header itself can be read.
                        req.AllowAutoRedirect = false;
                        res = respond(req);
                        string loc = res.Headers["Location"];
                        if (string.IsNullOrEmpty(loc))
                        {
                            // 移動した板は移動先へ飛ばすページを返す
                            loc = Regex.Match(readAll(res, sjis), @"window\.location\.href\s*=\s*[""']([^""']+)").Groups[1].Value;
                        }
                        nh = Regex.Match(loc, @"^(?:https?://)?([^/]+/)").Groups[1].Value;
                    }
                    catch (Exception ex)
                    {
                        mes.Append(u + " : " + ex.Message + "\r\n");
                    }
                    finally
                    {
                        if (res != null) res.Close();
                    }
                    // Stored even after a failure, as "", so that key is not requested again in
                    // this run.
                    boardsURIres[key] = nh;
                    if (nh != "" && nh != key) mes.Append(key + " → " + nh + "\r\n");
                }
            }, delegate() { if (fin != null) fin(mes); });
        }

        /// <summary>画像などを logdir\temp へ WGGDLThread で取得し、httpDLProcEnd を呼ぶ（referer 省略時は置換テーブルから）</summary>
        public static void downloadWebData(string url, string referer)
        {
            string[] tbl = ImageViewURLReplaceTbl;
            // The file is named after the last URL segment, e.g. ".../a/b.jpg" →
            // logdir\temp\b.jpg.
            string path = FileLib.logdir(AppStatus.logDir) + "\\temp\\" + Path.GetFileName(url);
            downloadFilePath = path;
            // Failure is assumed until download reports success, so readers see an error while the
            // job is pending.
            getWebDataGErrFlagDL = true;
            startWorker(true, delegate()
            {
                indicator(true, "取得中\r\n" + url);
                string u = url, ua = null;
                // A replace-table row needs at least 3 entries: [0] pattern, [1] replacement for
                // the fetched URL, [2] replacement giving the referer, and optionally [6] a user
                // agent. The referer is derived from the original URL before u is rewritten.
                if (tbl != null && tbl.Length > 2 && Regex.IsMatch(u, tbl[0]))
                {
                    if (string.IsNullOrEmpty(referer)) referer = Regex.Replace(u, tbl[0], tbl[2]);
                    if (tbl.Length > 6 && tbl[6] != "") ua = tbl[6];
                    u = Regex.Replace(u, tbl[0], tbl[1]);
                }
                getWebDataGErrFlagDL = !download(u, path, referer, ua);
            }, httpDLProcEnd);
        }

        /// <summary>ファイルを取得して path に保存する（同期）。成功で true</summary>
        public static bool downloadData(string url, string path)
        {
            // Runs on the calling thread, without startWorker or the indicator.
            return download(full(url), path, null, null);
        }

        /// <summary>スレッド検索ページを取得する（同期）</summary>
        public static StringBuilder search2ch(string url, string word)
        {
            Encoding e = euc;
            // The search word is percent-encoded as EUC-JP. Failure returns an empty builder.
            return getText(url + "?STR=" + urlEncode(word, e) + "&SCEND=A&SORT=MODIFIED&COUNT=50&TYPE=TITLE&BBS=ALL", e, null, null);
        }

        /// <summary>SETTING.TXT を取得し、path があれば Shift_JIS で保存する（失敗は ""）</summary>
        public static string getSettingTXT(string url, string path)
        {
            string s = getText(full(url), sjis, null, null).ToString();
            // An empty body is never written, so an earlier saved copy stays.
            if (s != "" && !string.IsNullOrEmpty(path))
            {
                try
                {
                    mkdir(path);
                    File.WriteAllText(path, s, sjis);
                }
                catch (Exception ex)
                {
                    AppStatus.appLog.Append("保存エラー：" + path + " " + ex.Message + "\r\n");
                }
            }
            return s;
        }

        /// <summary>ローカルルール(head.txt)を取得する（失敗は ""）</summary>
        public static string getLocalRule(string url)
        {
            return getText(full(url), sjis, null, null).ToString();
        }

        /// <summary>おすすめページを取得し、スレッドへのリンクを {URL, タイトル} の一覧で返す</summary>
        public static string[][] getOsusume2ch(string url)
        {
            List<string[]> list = new List<string[]>();
            string s = getText(full(url), sjis, null, null).ToString();
            foreach (Match m in Regex.Matches(s, @"<a\s[^>]*href=[""']?([^""' >]+)[^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                if (m.Groups[1].Value.IndexOf("read.cgi") < 0) continue;
                string u = new Uri(new Uri(full(url)), m.Groups[1].Value).ToString();
                list.Add(new string[] { u, Regex.Replace(m.Groups[2].Value, "<[^>]*>", "").Trim() });
            }
            return list.ToArray();
        }

        /// <summary>
        /// フォームを POST する（同期）。data の "Referer" はリファラ、他はフィールド。
        /// 応答から write2chMSG(タイトル) / write2chMSG2(結果) / write2chSuccess を設定する。確認ページなら送り直す。
        /// </summary>
        public static void getWebDataP(string url, Hashtable data)
        {
            write2chMSG = "";
            write2chMSG2 = "";
            write2chSuccess = false;
            // Board types 1 and 9 post in EUC-JP, others in Shift_JIS. The reply is read the same
            // way unless it declares a charset.
            Encoding e = (bordtypeW == 1 || bordtypeW == 9) ? euc : sjis;
            string referer = data["Referer"] as string;
            // Copied, so removing Referer and adding sid or hidden fields leaves the caller's
            // table unchanged.
            Hashtable f = new Hashtable(data);
            f.Remove("Referer");
            if (write2chDOLIB && bordtypeW == 0)
            {
                // Logs in again when no session is held or the last attempt is more than an hour
                // old.
                if (DOLIBflag == false || (DateTime.Now - DOLIBdt).TotalHours > 1) DOLIB();
                if (DOLIBflag && DOLIBssid != "") f["sid"] = DOLIBssid;
            }
            string page = "";
            // At most three POSTs: the first one plus up to two resends after a confirmation page.
            for (int i = 0; i < 3; i++)
            {
                StringBuilder body = new StringBuilder();
                foreach (DictionaryEntry d in f)
                {
                    if (body.Length > 0) body.Append('&');
                    // Field order follows Hashtable enumeration. Keys and values are
                    // percent-encoded in the board's encoding, and null values are sent as empty.
                    body.Append(urlEncode((string)d.Key, e) + "=" + urlEncode(d.Value as string, e));
                }
                page = post(url, body.ToString(), true, referer, e, null);
                write2chMSG = Regex.Match(page, @"<title>\s*(.*?)\s*</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value;
                // Without a result token in the reply, a title containing either success wording
                // counts as "true".
                write2chMSG2 = Regex.Match(page, @"2ch_X:(\w+)").Groups[1].Value;
                if (write2chMSG2 == "" && (write2chMSG.IndexOf("書きこみました") >= 0 || write2chMSG.IndexOf("書き込みました") >= 0)) write2chMSG2 = "true";
                // Stops unless the token asks for a cookie or the title shows the confirmation
                // page. For example, "false" or "error" end the loop at once.
                if (write2chMSG2 != "cookie" && write2chMSG.IndexOf("書き込み確認") < 0) break;
                // 確認ページ：隠しフィールドを足して（クッキーを持って）もう一度送る
                foreach (Match h in Regex.Matches(page, @"<input[^>]*type=""?hidden""?[^>]*>", RegexOptions.IgnoreCase))
                {
                    Match n = Regex.Match(h.Value, @"name=""?([^"" >]+)", RegexOptions.IgnoreCase);
                    Match v = Regex.Match(h.Value, @"value=(?:""([^""]*)""|([^ >]*))", RegexOptions.IgnoreCase);
                    // Hidden fields are added only when absent, so values already in f are kept.
                    // The value is taken from whichever quoted or bare group matched.
                    if (n.Success && !f.ContainsKey(n.Groups[1].Value)) f[n.Groups[1].Value] = v.Groups[1].Value + v.Groups[2].Value;
                }
            }
            // Only a "true" token counts as success. Otherwise the message is the reply with head
            // and tags removed and whitespace collapsed, cut to 200 characters.
            write2chSuccess = write2chMSG2 == "true";
            string msg = write2chSuccess ? "書きこみました。" : "書き込みエラー\r\n" + Regex.Replace(Regex.Replace(page, @"(?s)<head.*?</head>|<[^>]*>", ""), @"\s+", " ").Trim();
            if (msg.Length > 200) msg = msg.Substring(0, 200);
            AppStatus.appLog.Append(msg + "\r\n");
            try { DelGe.LBL_setTxt(Form1.mainForm.label3, msg); } catch { }
        }

        /// <summary>●ログイン。ID/パスワードを POST し、応答の SESSION-ID を DOLIBssid に持つ</summary>
        public static void DOLIB()
        {
            lock (DOLIBlock)
            {
                // 別スレッドが直前にログインしていればそれを使う
                if (DOLIBflag && (DateTime.Now - DOLIBdt).TotalMinutes < 1) return;
                // State is reset before the attempt, so a missing ID or a failed login leaves
                // DOLIBflag false and the session id empty.
                DOLIBdt = DateTime.Now;
                DOLIBflag = false;
                DOLIBssid = "";
                if (string.IsNullOrEmpty(AppStatus.Dolib2chID)) return;
                // Passing a user agent makes post send it and move the normal agent into the extra
                // UA header.
                string s = post(DOLIBurl, "ID=" + urlEncode(AppStatus.Dolib2chID, sjis) + "&PW=" + urlEncode(AppStatus.Dolib2chPassword, sjis), false, null, sjis, "DOLIB/1.0");
                string sid = Regex.Match(s, @"SESSION-ID=([^\r\n]*)").Groups[1].Value.Trim();
                // No match, or a value starting with "ERROR", counts as a failed login.
                if (sid != "" && !sid.StartsWith("ERROR"))
                {
                    DOLIBssid = sid;
                    DOLIBflag = true;
                }
                AppStatus.appLog.Append(DOLIBflag ? "●ログイン\r\n" : "●ログイン失敗\r\n");
            }
        }

        // ---- 共通 ----

        // 前の処理を（2秒待って）止めてから job をワーカースレッドで動かし、終わったら end を呼ぶ
        private static void startWorker(bool dl, ThreadStart job, httpProcEndDG end)
        {
            // Only the slot of the same kind is replaced, so a download never stops a list fetch
            // or the reverse. A job started from its own worker thread does not wait on itself.
            Thread old = dl ? WGGDLThread : WGGTPThread;
            if (old != null && old != Thread.CurrentThread && !old.Join(2000)) old.Abort();
            // t is assigned before the thread starts, so the finally block can compare the slots
            // with this very thread.
            Thread t = null;
            t = new Thread(delegate()
            {
                try
                {
                    job();
                }
                catch (Exception ex)
                {
                    AppStatus.appLog.Append("http：" + ex.Message + "\r\n");
                }
                finally
                {
                    // A slot is cleared only while it still holds this thread, so a newer job
                    // registered meanwhile stays registered.
                    if (WGGTPThread == t) WGGTPThread = null;
                    if (WGGDLThread == t) WGGDLThread = null;
                }
                // The indicator goes off before the end hook, so the hook can set its own status
                // text.
                indicator(false, null);
                try
                {
                    if (end != null) end();
                }
                catch (Exception ex)
                {
                    AppStatus.appLog.Append("http：" + ex.Message + "\r\n");
                }
            });
            // Background threads do not keep the process alive after the main form closes.
            t.IsBackground = true;
            // Registered before Start, so even a job that ends immediately finds itself in the
            // slot and clears it.
            if (dl) WGGDLThread = t; else WGGTPThread = t;
            t.Start();
        }

        private static void indicator(bool on, string msg)
        {
            // Display errors, such as no main form yet, are swallowed, so a job never fails
            // because of the indicator.
            try
            {
                // While any patrol entry in httpJyunkaiTT is non-null, turning the indicator off
                // is left to it and nothing changes.
                if (on == false)
                {
                    // 巡回中なら表示はそちらに任せる
                    foreach (http2 h in Form1.mainForm.httpJyunkaiTT) if (h != null) return;
                }
                DelGe.setPanelColor(Form1.mainForm.panel3, on ? Color.Crimson : Color.DodgerBlue);
                // connectFlg is 2 while on and 0 when off, then printIndicator redraws.
                Form1.mainForm.connectFlg = on ? 2 : 0;
                Form1.mainForm.printIndicator();
                if (msg != null) DelGe.LBL_setTxt(Form1.mainForm.label3, msg);
            }
            catch
            {
            }
        }

        private static string full(string url)
        {
            return (url.StartsWith("http://") || url.StartsWith("https://")) ? url : "http://" + url;
        }

        private static void mkdir(string path)
        {
            // Creates the folder part of path. A path with no separator, or one only at index 0,
            // creates nothing.
            int p = path.LastIndexOfAny(new char[] { '\\', '/' });
            if (p > 0) Directory.CreateDirectory(path.Substring(0, p));
        }

        private static HttpWebRequest request(string url, bool write)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            // Writes use the write user agent, and also the write proxy with its credentials when
            // one is set. Otherwise the read settings apply.
            req.UserAgent = write ? userAgentW : userAgentR;
            req.Timeout = 60000;
            string px = AppStatus.httpProxyR, id = AppStatus.proxyIDR, pw = AppStatus.proxyPassR;
            if (write && !string.IsNullOrEmpty(AppStatus.httpProxyW))
            {
                px = AppStatus.httpProxyW;
                id = AppStatus.proxyIDW;
                pw = AppStatus.proxyPassW;
            }
            // usebProxy false forces a direct connection. An empty proxy or "IE" leaves the
            // request's default proxy.
            if (AppStatus.usebProxy == false)
            {
                req.Proxy = GlobalProxySelection.GetEmptyWebProxy();
            }
            else if (!string.IsNullOrEmpty(px) && px != "IE")
            {
                req.Proxy = new WebProxy(px);
                if (!string.IsNullOrEmpty(id)) req.Proxy.Credentials = new NetworkCredential(id, pw);
            }
            return req;
        }

        // エラー応答でも本文を読めるように応答を返す
        private static HttpWebResponse respond(HttpWebRequest req)
        {
            // Error statuses such as 404 or 500 still return their response, so callers can read
            // the body. Only failures with no response, like timeouts, throw.
            try
            {
                return (HttpWebResponse)req.GetResponse();
            }
            catch (WebException ex)
            {
                if (ex.Response == null) throw;
                return (HttpWebResponse)ex.Response;
            }
        }

        // 本文を読む（Content-Type の charset があればそれで）
        private static StreamReader reader(HttpWebResponse res, Encoding e)
        {
            // Appending "" turns a null content type into an empty string. A declared charset
            // overrides e, e.g. "text/html; charset=EUC-JP" is read as EUC-JP, and an unknown name
            // keeps e.
            Match m = Regex.Match(res.ContentType + "", @"charset=""?([\w\-]+)", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                try { e = Encoding.GetEncoding(m.Groups[1].Value); } catch { }
            }
            return new StreamReader(res.GetResponseStream(), e);
        }

        private static string readAll(HttpWebResponse res, Encoding e)
        {
            return reader(res, e).ReadToEnd();
        }

        // GET して本文を返す（エラーは空）。proc があれば受信中も行の区切りまでを渡す（chk が false の時）
        private static StringBuilder getText(string url, Encoding e, httpProcChkDG chk, httpProcDG proc)
        {
            StringBuilder sb = new StringBuilder();
            HttpWebResponse res = null;
            try
            {
                // GetResponse is called directly, so error statuses throw here and give an empty
                // result.
                res = (HttpWebResponse)request(url, false).GetResponse();
                StreamReader sr = reader(res, e);
                char[] buf = new char[4096];
                int n, handed = 0;
                while ((n = sr.Read(buf, 0, buf.Length)) > 0)
                {
                    sb.Append(buf, 0, n);
                    // A chunk is handed over only when proc and chk are both set, more than 16384
                    // new characters have arrived, and chk reports ready.
                    if (proc != null && chk != null && sb.Length - handed > 16384 && chk() == false)
                    {
                        // Cuts after the last newline so a chunk ends on a whole line. For
                        // example, 20000 characters with the last '\n' at 18000 hands characters
                        // 0–18000. Each chunk is the whole prefix so far, not just the new part.
                        int p = sb.ToString().LastIndexOf('\n') + 1;
                        if (p > handed)
                        {
                            handed = p;
                            proc(new StringBuilder(sb.ToString(0, p)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, even mid-stream, discards the text, so the caller gets the full
                // body or an empty builder.
                sb.Length = 0;
                error(url, ex);
            }
            finally
            {
                if (res != null) res.Close();
            }
            return sb;
        }

        private static bool download(string url, string path, string referer, string ua)
        {
            HttpWebResponse res = null;
            FileStream fs = null;
            try
            {
                HttpWebRequest req = request(url, false);
                if (!string.IsNullOrEmpty(referer)) req.Referer = referer;
                if (!string.IsNullOrEmpty(ua)) req.UserAgent = ua;
                res = (HttpWebResponse)req.GetResponse();
                Stream st = res.GetResponseStream();
                mkdir(path);
                // FileMode.Create overwrites an existing file.
                fs = new FileStream(path, FileMode.Create);
                byte[] buf = new byte[8192];
                int n;
                while ((n = st.Read(buf, 0, buf.Length)) > 0) fs.Write(buf, 0, n);
                return true;
            }
            catch (Exception ex)
            {
                // A partly written file is closed and deleted, and fs is set to null so the
                // finally block does not close it again.
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                    try { File.Delete(path); } catch { }
                }
                error(url, ex);
                return false;
            }
            finally
            {
                if (fs != null) fs.Close();
                if (res != null) res.Close();
            }
        }

        // フォームを POST して応答本文を返す（エラーは空）
        private static string post(string url, string body, bool write, string referer, Encoding e, string ua)
        {
            HttpWebResponse res = null;
            try
            {
                // The body is already percent-encoded, so its ASCII bytes match it one to one.
                byte[] b = Encoding.ASCII.GetBytes(body);
                HttpWebRequest req = request(url, write);
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = b.Length;
                // The shared container sends and keeps cookies across posts, including the resend
                // after a confirmation page.
                req.CookieContainer = cookies;
                // The body is sent without waiting for a 100-Continue reply.
                req.ServicePoint.Expect100Continue = false;
                if (!string.IsNullOrEmpty(referer)) req.Referer = referer;
                if (ua != null)
                {
                    // The extra UA header carries the normal user agent while ua replaces
                    // User-Agent.
                    req.Headers["X-2ch-UA"] = req.UserAgent;
                    req.UserAgent = ua;
                }
                using (Stream s = req.GetRequestStream()) s.Write(b, 0, b.Length);
                res = respond(req);
                return readAll(res, e);
            }
            catch (Exception ex)
            {
                error(url, ex);
                // Failures return "", which getWebDataP reads as no title and no result token.
                return "";
            }
            finally
            {
                if (res != null) res.Close();
            }
        }

        private static void error(string url, Exception ex)
        {
            AppStatus.appLog.Append("接続エラー：" + url + " " + ex.Message + "\r\n");
            // The failure is logged first and then shown on the label. If updating the label
            // throws, that is ignored.
            try { DelGe.LBL_setTxt(Form1.mainForm.label3, "接続エラー\r\n" + ex.Message); } catch { }
        }

        private static string urlEncode(string s, Encoding e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte c in e.GetBytes(s == null ? "" : s))
            {
                // Bytes a–z, A–Z, 0–9 and - _ . * pass through unchanged, a space becomes '+', and
                // every other byte becomes %XX. For example, "a b" → "a+b" and "&" → "%26".
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append((char)c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(c.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
