/*
 * Downloads image or .zip files one after another on a single background worker and saves them to
 * the temp folder under the log directory. Add queues a URL, a createThumbnail string and a
 * tab-separated rewrite table, and starts downloadDataM when no worker exists; the worker drains
 * the queue, rewrites each URL through its table, optionally fetches a cookie or scrapes values
 * from a page, then streams the file to disk. The static queue, worker reference and stop flag are
 * shared by the caller's thread and the worker. httpDLProcEnd fires after each kept file and
 * httpDLProcFin when the worker ends.
 */
using System;

using System.Runtime;
using System.IO;
using System.Text.RegularExpressions;
using System.Net;

using Microsoft.WindowsCE.Forms;
using System.Collections;
using System.Threading;

using System.Windows.Forms;

using OpenNETCF.Windows.Forms;

using System.Drawing;
using OpenNETCF.Drawing.Imaging;

using System.Collections.Generic;

using Microsoft.VisualBasic;

namespace nya
{
	public static class downloadImage
	{
		public delegate void httpProcEndDG();
        /// <summary>
        /// Each entry is {url, createThumbnail, rewrite table}; Add fills it, the worker drains it
        /// and stop clears it.
        /// </summary>
        private static Queue<string[]> DLqueue = new Queue<string[]>();
        /// <summary>
        /// Non-null while a worker exists; Add starts a thread only when it is null.
        /// </summary>
        private static Thread DLThread = null;
        /// <summary>
        /// Set by stop and checked by the worker before each queue item and before each read block;
        /// Add clears it again.
        /// </summary>
        private static bool threadSpotFlg = false;
		/// <summary>
		/// Called on the worker thread after each file that is kept.
		/// </summary>
		public static httpProcEndDG httpDLProcEnd = null;
		/// <summary>
		/// Called when the worker ends, or by stop when the worker had to be aborted.
		/// </summary>
		public static httpProcEndDG httpDLProcFin = null;

		public static void stop()
		{
			// The first 700 ms wait lets the worker see threadSpotFlg between read blocks and
			// leave on its own; it is aborted only if DLThread is still set afterwards.
			if( DLThread != null )
			{
				threadSpotFlg = true;
				System.Threading.Thread.Sleep(700);
				if( DLThread != null )
				{
					DLThread.Abort();
				}
				// An aborted worker never reaches the cleanup at the end of downloadDataM, because
				// ThreadAbortException is raised again after its catch block, so DLThread is
				// cleared and httpDLProcFin called here instead.
				System.Threading.Thread.Sleep(700);
				if(DLThread!=null)
				{
					DLThread = null;
					httpDLProcFin();
				}
			}
			// Pending requests are dropped whether or not a worker was running.
			DLqueue.Clear();
		}
		
		public static bool workChk()
		{
			// True means idle: no worker thread exists.
			if( DLThread != null )return false;
			return true;
		}
		
		
		/// <summary>
		/// リクエストキューにダウンロードを追加する。
		/// ただしこのとき実際にサーバにはアクセスされません。
		/// </summary>
		/// <param name="url"></param>
		/// <param name="createThumbnail"></param>
		/// <param name="ImageViewURLReplaceTbl"></param>
		public static void Add(string url,
			string createThumbnail,
			string ImageViewURLReplaceTbl)
		{
			DLqueue.Enqueue(new string[] { url, createThumbnail, ImageViewURLReplaceTbl });
			// Clearing the flag lets a request made after stop be processed.
			threadSpotFlg = false;
			if(DLThread==null)
			{
				DLThread = new Thread(new ThreadStart(downloadDataM));
				DLThread.Start();
			}
		}

		/// <summary>
		/// リクエストキューにダウンロード要求がなくなる
		/// か、downloadImage.stopを実施されるまで処理を行い続ける。
		/// </summary>
		private static void downloadDataM()
		{
			HttpWebRequest req = null;
			WebResponse res = null;
			FileStream fs = null;
			Stream st = null;
			StreamReader sr = null;
			string url;
			string createThumbnail;
			string[] ImageViewURLReplaceTbl;
			string html_info_org_url=""; //html_infoから取得したurl
			string cookie_info_org_url=""; //cookie_infoから取得したurl ＊特殊仕様
			string referer_org_url=""; //refererに殿下するurl
			string cookie_org_url=""; //html_info_org_urlの取得前に抽出した新しい画像格納urlのリファラ用
			string cookie_val=""; //Cookie
			string userAgent="";
			// With reads of at most DLBLOCKSABUN (4096) bytes into a DLBLOCK (40960) byte buffer,
			// the file is written roughly every ten reads.
			int DLBLOCK=40960;
			int DLBLOCKSABUN=4096;
			
			bool auto_del_flg=true;
			
			string filename="";
			
			try
			{
                // Checked before each item, so after a stop no further queued request is started.
                while (threadSpotFlg == false && DLqueue.Count > 0)
                {
                    DelGe.setPanelColor(Form1.mainForm.panel3, Color.Crimson);
                    Form1.mainForm.connectFlg = 2;
                    Form1.mainForm.printIndicator();
                    string[] dq = DLqueue.Dequeue();
                    url = dq[0];
                    createThumbnail = dq[1];
                    if (dq[2] != null && dq[2] != "")
                    {
                        // Table columns as used below: 0 match pattern, 1 image URL replacement, 2
                        // referer replacement, 3 a $COOKIE={...} or $EXTRACT={...} directive, 4
                        // pattern run on the scraped page, 6 user agent.
                        ImageViewURLReplaceTbl = dq[2].Split('\t');
                    }
                    else
                    {
                        ImageViewURLReplaceTbl = null;
                    }
                    html_info_org_url = url; // 表の無い URL もリファラの元にする
                    // Every per-item variable is reset so values from the previous item's table do
                    // not carry over.
                    cookie_org_url = "";
                    referer_org_url = "";
                    cookie_val = "";
                    cookie_info_org_url = "";
                    userAgent = "";
                    filename = "";
                    auto_del_flg = true;
                    AppStatus.appLog.Append("ダウンロード：" + url + "\n");
                    //
                    // 取得ページ補正処理
                    // 	テーブル記述を利用して一般化された処理を追加
                    //
                    try
                    {
                        //テーブルの記述で補正を行う
                        if (ImageViewURLReplaceTbl != null)
                        {
                            //テーブルにマッチするか
                            html_info_org_url = url;
                            // The table applies only with at least three columns and a URL
                            // matching column 0. Example: column 0 view/(\d+), column 1 img/$1.jpg
                            // and column 2 view/$1 turn x/view/42 into the image URL x/img/42.jpg
                            // with referer x/view/42.
                            if (ImageViewURLReplaceTbl.Length > 2 && Regex.IsMatch(url, ImageViewURLReplaceTbl[0]))
                            {
                                //ユーザエージェント情報があれば追加
                                if (ImageViewURLReplaceTbl.Length > 6)
                                {
                                    userAgent = ImageViewURLReplaceTbl[6];
                                }

                                //画像URLを補正
                                url = Regex.Replace(html_info_org_url, ImageViewURLReplaceTbl[0], ImageViewURLReplaceTbl[1]);
                                //リファラ
                                if (ImageViewURLReplaceTbl.Length > 2)
                                {
                                    //リファラURL取得
                                    referer_org_url = Regex.Replace(html_info_org_url, ImageViewURLReplaceTbl[0], ImageViewURLReplaceTbl[2]);

                                    //Cookie情報があるか
                                    if (ImageViewURLReplaceTbl.Length > 3 && ImageViewURLReplaceTbl[3].IndexOf("$COOKIE") >= 0)
                                    {
                                        //cookie取得のためのURLと
                                        cookie_org_url = referer_org_url; //＊ここ怪しい

                                        //cookie取得用の補正済URLを求める
                                        //抽出用正規表現から取得URL情報を抽出
                                        Match cookieURL = Regex.Match(html_info_org_url, Regex.Replace(ImageViewURLReplaceTbl[3], @"\$COOKIE=\{(.*)\}", "$1"));
                                        // Stripping the $COOKIE={...} wrapper leaves an inner
                                        // pattern; only when it matches the original URL is its
                                        // first group used in turn as a pattern, replaced by
                                        // column 2, to build the Referer of the cookie request.
                                        if (cookieURL.Success)
                                        {
                                            //Cookie取得用URL
                                            cookie_info_org_url = Regex.Replace(html_info_org_url, cookieURL.Groups[1].Value, ImageViewURLReplaceTbl[2]);

                                        }

                                    }
                                    //抽出情報があるか
                                    if (ImageViewURLReplaceTbl.Length > 4 && ImageViewURLReplaceTbl[3].IndexOf("$EXTRACT") >= 0)
                                    {
                                        // The same wrapper stripping for $EXTRACT={...}; when
                                        // sEXTRACT2 is built it replaces the referer page URL as
                                        // the Referer of the scraping request.
                                        string sEXTRACT2 = ""; //QQ＊特殊情報
                                        Match cookieURL = Regex.Match(html_info_org_url, Regex.Replace(ImageViewURLReplaceTbl[3], @"\$EXTRACT=\{(.*)\}", "$1"));
                                        if (cookieURL.Success)
                                        {
                                            //＊特殊
                                            sEXTRACT2 = Regex.Replace(html_info_org_url, cookieURL.Groups[1].Value, ImageViewURLReplaceTbl[2]);
                                        }

                                        //画像格納URLを抽出
                                        req = (HttpWebRequest)WebRequest.Create(referer_org_url);
                                        //リファラ書いとく
                                        //リファラURLをHTML取得し文字列で抜く
                                        if (sEXTRACT2 != "") req.Referer = sEXTRACT2; //QQ＊
                                        else if (referer_org_url != "") req.Referer = referer_org_url;
                                        else req.Referer = Path.GetDirectoryName(referer_org_url);
                                        // The referer page is read as text and column 4 is matched
                                        // against it; a failed fetch leaves url with its $EXTRACT
                                        // tokens in place.
                                        try
                                        {
                                            res = req.GetResponse();
                                            st = res.GetResponseStream();
                                            sr = new StreamReader(st);

                                            string ExtractHtml = sr.ReadToEnd();

                                            //めんどうなので下から抽出数分試行
                                            //いったん保存用URLに反映しその後取得対象URLに反映。
                                            cookieURL = Regex.Match(ExtractHtml, ImageViewURLReplaceTbl[4], System.Text.RegularExpressions.RegexOptions.Multiline);
                                            // Groups.Count includes group 0, so Count > 9 means
                                            // group 9 exists. Tokens are replaced from 9 down to 1
                                            // because the last pattern, $EXTRACT1?, also matches a
                                            // bare $EXTRACT and would otherwise consume the prefix
                                            // of $EXTRACT2 to $EXTRACT9.
                                            if (cookieURL.Groups.Count > 9)
                                            {
                                                url = Regex.Replace(url, @"\$EXTRACT9", cookieURL.Groups[9].Value);
                                                AppStatus.appLog.Append("$EXTRACT9：" + cookieURL.Groups[9].Value + "\r\n");
                                            }
                                            if (cookieURL.Groups.Count > 8)
                                            {
                                                url = Regex.Replace(url, @"\$EXTRACT8", cookieURL.Groups[8].Value);
                                                AppStatus.appLog.Append("$EXTRACT8：" + cookieURL.Groups[8].Value + "\r\n");
                                            }
                                            if (cookieURL.Groups.Count > 7)
                                            {
                                                url = Regex.Replace(url, @"\$EXTRACT7", cookieURL.Groups[7].Value);
                                                AppStatus.appLog.Append("$EXTRACT7：" + cookieURL.Groups[7].Value + "\r\n");
                                            }
                                            if (cookieURL.Groups.Count > 6)
                                            {
                                                url = Regex.Replace(url, @"\$EXTRACT6", cookieURL.Groups[6].Value);
                                                AppStatus.appLog.Append("$EXTRACT6：" + cookieURL.Groups[6].Value + "\r\n");
                                            }
                                            if (cookieURL.Groups.Count > 5)
                                            {
                                                url = Regex.Replace(url, @"\$EXTRACT5", cookieURL.Groups[5].Value);
                                                AppStatus.appLog.Append("$EXTRACT5：" + cookieURL.Groups[5].Value + "\r\n");
                                            }
                                            if (cookieURL.Groups.Count > 4)
                                            {
                                                url = Regex.Replace(url, @"\$EXTRACT4", cookieURL.Groups[4].Value);
                                                AppStatus.appLog.Append("$EXTRACT4：" + cookieURL.Groups[4].Value + "\r\n");
                                            }
                                            if (cookieURL.Groups.Count > 3)
                                            {
                                                url = Regex.Replace(url, @"\$EXTRACT3", cookieURL.Groups[3].Value);
                                                AppStatus.appLog.Append("$EXTRACT3：" + cookieURL.Groups[3].Value + "\r\n");
                                            }
                                            if (cookieURL.Groups.Count > 2)
                                            {
                                                url = Regex.Replace(url, @"\$EXTRACT2", cookieURL.Groups[2].Value);
                                                AppStatus.appLog.Append("$EXTRACT2：" + cookieURL.Groups[2].Value + "\r\n");
                                            }
                                            if (cookieURL.Groups.Count > 1)
                                            {
                                                url = Regex.Replace(url, @"\$EXTRACT1?", cookieURL.Groups[1].Value);
                                                AppStatus.appLog.Append("$EXTRACT1：" + cookieURL.Groups[1].Value + "\r\n");
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        finally
                                        {
                                            // The shared st, res and sr are closed and nulled so
                                            // the later finally block does not close them again.
                                            if (sr != null) sr.Close();
                                            if (st != null) st.Close();
                                            if (res != null) res.Close();
                                            st = null;
                                            res = null;
                                            sr = null;
                                        }

                                    }
                                }
                                AppStatus.appLog.Append("リファラ：" + referer_org_url + "\r\n");
                                AppStatus.appLog.Append("URL補正：" + url + "\r\n");
                            }
                        }
                    }
                    catch
                    {
                    }
                    //
                    // 取得ページ補正処理ここまで
                    //

                    //最初にテンポラリに置いてないか確認
                    if (File.Exists(FileLib.logdir(AppStatus.logDir) + "\\temp\\" + Path.GetFileName(url)) == false)
                    {
                        //cookie取得
                        try
                        {
                            // Reached only when the temp folder holds no file of that name;
                            // otherwise the item is skipped with no httpDLProcEnd. The cookie
                            // request runs only for a $COOKIE table: it requests the image URL
                            // itself and keeps just the Set-Cookie header.
                            if (cookie_org_url != "")
                            {
                                //HttpWebRequestでGetしてみる
                                req = (HttpWebRequest)WebRequest.Create(url);
                                //前回の返戻値からリファラタッチ＊
                                if (cookie_info_org_url != "") req.Referer = cookie_info_org_url;
                                else if (referer_org_url != "") req.Referer = referer_org_url;
                                else req.Referer = Path.GetDirectoryName(html_info_org_url);
                                //ユーザーエージェントをタッチするか判定
                                if (userAgent != "") req.UserAgent = userAgent;
                                else req.UserAgent = http.userAgentR;
                                //プロクシタッチ
                                if (AppStatus.usebProxy)
                                {
                                    if (AppStatus.httpProxyR != "IE" && AppStatus.httpProxyR != "")
                                    {
                                        req.Proxy = new WebProxy(AppStatus.httpProxyR);
                                        if (AppStatus.proxyIDR != "")
                                        {
                                            req.Proxy.Credentials = new NetworkCredential(AppStatus.proxyIDR, AppStatus.proxyPassR);
                                        }
                                    }
                                }
                                else
                                {
                                    req.Proxy = GlobalProxySelection.GetEmptyWebProxy();
                                }
                                res = req.GetResponse();
                                cookie_val = res.Headers["Set-Cookie"];
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // Only the response is closed; req is replaced by the next request.
                            if (res != null) res.Close();
                            res = null;
                        }

                        //URL問い合わせ
                        req = (HttpWebRequest)WebRequest.Create(url);
                        //ユーザーエージェントタッチ
                        if (userAgent != "") req.UserAgent = userAgent;
                        else req.UserAgent = http.userAgentR;
                        //リファラ＊タッチ
                        if (referer_org_url != "") req.Referer = referer_org_url;
                        else if (html_info_org_url != "") req.Referer = Path.GetDirectoryName(html_info_org_url);
                        //プロクシタッチ
                        if (AppStatus.usebProxy)
                        {
                            // An explicit proxy other than "IE" is used, with credentials only
                            // when a user ID is set; "IE" or an empty address keeps the default;
                            // with the option off the empty proxy connects directly.
                            if (AppStatus.httpProxyR != "IE" && AppStatus.httpProxyR != "")
                            {
                                req.Proxy = new WebProxy(AppStatus.httpProxyR);
                                if (AppStatus.proxyIDR != "")
                                {
                                    req.Proxy.Credentials = new NetworkCredential(AppStatus.proxyIDR, AppStatus.proxyPassR);
                                }
                            }
                        }
                        else
                        {
                            req.Proxy = GlobalProxySelection.GetEmptyWebProxy();
                        }
                        //Cookie使った画像だった時
                        if (cookie_val != "") ((System.Collections.Specialized.NameValueCollection)req.Headers)["cookie"] = cookie_val;
                        //取得
                        HttpWebResponse webResponse = null;
                        // eef, the lower-cased extension of the URL's file name, decides .zip
                        // acceptance, the fallback file name and whether a thumbnail is made.
                        string eef = "";
                        try
                        {
                            webResponse = (HttpWebResponse)req.GetResponse();
                            string tfn = Path.GetFileName(url);
                            eef = Path.GetExtension(tfn).ToLower();
                            if (webResponse.ContentType.IndexOf("image/") == 0 || eef == ".zip")
                            {
                                st = webResponse.GetResponseStream();
                                // ContentLength is -1 when the server sends none; that, or 0,
                                // selects the unknown-size loop below.
                                int maxSize = (int)webResponse.ContentLength;

                                //書き込み先設定
                                string wdir = FileLib.logdir(AppStatus.logDir) + "\\temp";
                                if (!Directory.Exists(wdir)) Directory.CreateDirectory(wdir);
                                try
                                {
                                    //拡張子がないと読み込めないので＊
                                    if (Path.GetExtension(tfn) == "") tfn += ".jpg";
                                    // A name without extension gets .jpg; eef was read before this
                                    // and stays empty.
                                    filename = wdir + "\\" + tfn;
                                    fs = new FileStream(filename, FileMode.Create);
                                }
                                catch
                                {
                                }
                                // When the URL's file name cannot be opened, a time-stamped name
                                // is used, e.g. 3 March 14:05:09 gives img3314509 followed by eef.
                                if (fs == null)
                                {
                                    DateTime d = DateTime.Now;
                                    filename = wdir + "\\img" + d.Month.ToString() + d.Day.ToString() + d.Hour.ToString() + d.Minute.ToString() + d.Second.ToString() + eef;
                                    fs = new FileStream(filename, FileMode.Create);
                                }

                                //取得＆書き込み
                                if (maxSize > 0)
                                {
                                    const string dlst = " / ";
                                    DelGe.LBL_setTxt(Form1.mainForm.label3, "取得中；0" + dlst + maxSize.ToString());

                                    // Reads land at offset loadSize and the buffer is flushed once
                                    // loadSize exceeds 36864 (40960 - 4096), so the largest offset
                                    // read into is 36864 and a 4096-byte read always fits.
                                    byte[] buff = new byte[DLBLOCK];
                                    int loadSize = 0;
                                    int readSize = 0;
                                    int readTotal = 0;

                                    //
                                    //なんでか自分でバッファ管理＊
                                    //
                                    do
                                    {
                                        // A stop request ends the read between blocks and the
                                        // bytes buffered so far are still written. A partial file
                                        // is then deleted.
                                        if (threadSpotFlg)
                                        {
                                            break;
                                        }
                                        readSize = st.Read(buff, loadSize, DLBLOCKSABUN);
                                        loadSize += readSize;
                                        if (loadSize > buff.Length - DLBLOCKSABUN)
                                        {
                                            Application.DoEvents();
                                            fs.Write(buff, 0, loadSize);
                                            loadSize = 0;
                                        }
                                        readTotal += readSize;
                                        DelGe.LBL_setTxt(Form1.mainForm.label3, "ダウンロード中；" + readTotal.ToString() + dlst + maxSize.ToString());
                                    }
                                    while (readSize != 0);
                                    // Writes what remains below the flush threshold, including
                                    // after a stop break.
                                    if (loadSize > 0)
                                    {
                                        fs.Write(buff, 0, loadSize);
                                        loadSize = 0;
                                    }
                                }
                                else
                                {
                                    //サイズが取れないとき
                                    const string dlst = " / ???";
                                    DelGe.LBL_setTxt(Form1.mainForm.label3, "取得中；0" + dlst);

                                    byte[] buff = new byte[DLBLOCK];
                                    int loadSize = 0;
                                    int readSize = 0;
                                    int readTotal = 0;
                                    int lc = 0;

                                    do
                                    {
                                        if (threadSpotFlg)
                                        {
                                            break;
                                        }
                                        readSize = st.Read(buff, loadSize, DLBLOCKSABUN);
                                        loadSize += readSize;
                                        if (loadSize >= buff.Length - DLBLOCKSABUN)
                                        {
                                            Application.DoEvents();
                                            fs.Write(buff, 0, loadSize);
                                            loadSize = 0;
                                        }
                                        readTotal += readSize;
                                        DelGe.LBL_setTxt(Form1.mainForm.label3, "ダウンロード中；" + readTotal.ToString() + dlst);
                                        // This loop flushes at 36864 or more. Zero reads are
                                        // retried: the first three set readSize to 1 so the loop
                                        // goes on, and the fourth consecutive one ends it;
                                        // readTotal was already updated, so the forced 1 is never
                                        // counted.
                                        if (readSize == 0)
                                        {
                                            lc++;
                                            if (lc < 4) readSize = 1;
                                        }
                                        else
                                        {
                                            lc = 0;
                                        }
                                    }
                                    while (readSize != 0);
                                    if (loadSize > 0)
                                    {
                                        fs.Write(buff, 0, loadSize);
                                        loadSize = 0;
                                    }
                                }
                                AppStatus.appLog.Append("ダウンロード完了\n");
                                // auto_del_flg starts true, so every path that does not reach this
                                // line (rejected type, web error, other exception) also ends with
                                // the file deleted.
                                auto_del_flg = threadSpotFlg;
                            }
                            else
                            {
                                filename = "";
                                MessageBox.Show(webResponse.StatusCode.ToString(), "取得エラー"
                                    , MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                            }
                        }
                        catch (WebException we)
                        {
                            // Only WebException is handled here and the worker moves on; any other
                            // exception reaches the outer catch and ends the worker, leaving
                            // remaining requests queued.
                            filename = "";
                            MessageBox.Show(we.Message, "接続エラー"
                                , MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        }
                        finally
                        {
                            if (fs != null) fs.Close();
                            fs = null;
                            if (webResponse != null) webResponse.Close();
                            if (sr != null) sr.Close();
                            if (st != null) st.Close();
                            if (res != null) res.Close();
                            try
                            {
                                // Deletion and thumbnail creation exclude each other: a kept
                                // non-zip file gets an empty thm2_ entry in imgFilePool and a
                                // thumbnail from WMimage.createThumbnail.
                                if (auto_del_flg && filename != "" && File.Exists(filename)) File.Delete(filename);
                                if (auto_del_flg == false && filename != "" && eef != ".zip" && File.Exists(filename))
                                {
                                    Form1.mainForm.wmTextViewX1.imgFilePool["thm2_" + Path.GetFileName(filename)] = "";
                                    WMimage.createThumbnail(filename);
                                }
                            }
                            catch
                            {
                            }
                        }
                        // Only kept files raise httpDLProcEnd.
                        if (auto_del_flg == false)
                        {
                            if (httpDLProcEnd != null) httpDLProcEnd();
                        }

                    }
                }
            }
            catch
            {
            }
            // Reached when the queue is empty, stop was requested, or an exception ended the loop.
            DLThread = null;
			if(httpDLProcFin!=null) httpDLProcFin();
		}
	}
}
