/*
 * Handles links clicked or pointed at in the text viewer. pictViewer sorts a URI by the URL
 * replacement table, a per-extension application table, a YouTube prefix, image and zip
 * extensions, and the thread URL patterns. It then either fills contextMenu1 with actions or opens
 * the thread or a browser directly. The menu handlers take their target from picUrl and imageUrl,
 * so pictViewer must set those fields before any handler runs. Downloads go through the static
 * http.downloadWebData, and the callback stored in http.httpDLProcEnd just before each call runs
 * when the download ends. Images are cached under the log directory's temp folder, with "thm1_"
 * and "thm2_" thumbnails in temp\Thumbnail, and wmTextViewX1.imgFilePool and imgCache mirror those
 * thumbnails in memory.
 */
namespace nya
{
    using OpenNETCF.Windows.Forms;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Entry point for a clicked URI. Each branch below either builds and shows contextMenu1 at
        /// a tenth of the main form's width and height, opens a thread through openBBS, or asks
        /// before starting a browser.
        /// </summary>
        private void pictViewer(string uri)
        {
            // Both an empty URI and the dialog at the end return without changing picUrl or
            // imageUrl, so the previous values remain for later menu handlers.
            if (uri == "")
            {
                return;
            }

            // The flag is cleared at the start of every call, including for URIs that end up
            // opening a browser.
            this.midokuokiniFlg = false;
            Match match;
            bool flag = false;

            // A leading \x0002 control character may precede the URI, and it is stripped before
            // any matching or extension test so it cannot become part of the file name or pattern
            // input.
            if (uri[0] == '\x0002')
            {
                uri = uri.Remove(0, 1);
            }

            // http.ImageViewURLReplaceTbl is a static slot that the downloader reads. It is reset
            // to null first so a row matched for an earlier URI does not carry over to this one.
            http.ImageViewURLReplaceTbl = null;
            try
            {
                if (Form1.ImageViewURLReplaceTbl.Count > 0)
                {
                    foreach (string[] strArray2 in Form1.ImageViewURLReplaceTbl)
                    {
                        // Only rows with at least three entries are considered, and the first row
                        // whose pattern in entry 0 matches wins. For example, a row {pattern, a,
                        // b} whose pattern matches the URI sets flag to true and is published to
                        // http.
                        if (strArray2.Length > 2 && Regex.IsMatch(uri, strArray2[0]))
                        {
                            flag = true;
                            http.ImageViewURLReplaceTbl = strArray2;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            string extension = Path.GetExtension(uri).ToLower();

            if (flag)
            {
                // A matched row whose fourth entry is "$WEBBROWSER" bypasses every menu. The URI
                // goes straight to the configured browser, or to the shell when no browser is
                // configured or the configured path is missing. In the shell case only URIs that
                // isWebUrl accepts are started.
                if ((http.ImageViewURLReplaceTbl.Length > 3) && (http.ImageViewURLReplaceTbl[3] == "$WEBBROWSER"))
                {
                    if (AppStatus.BrowserPath == "")
                    {
                        if (isWebUrl(uri))
                        {
                            Process.Start(uri, null);
                        }
                        return;
                    }
                    if (File.Exists(AppStatus.BrowserPath))
                    {
                        Process.Start(AppStatus.BrowserPath, uri);
                        return;
                    }
                    if (isWebUrl(uri))
                    {
                        Process.Start(uri, null);
                    }
                    return;
                }
            }
            // The per-extension application table is checked before the image and zip branches, so
            // an extension listed there never gets the image menu even when it is ".jpg".
            if (AppStatus.ProcAppTbl.ContainsKey(extension))
            {
                this.contextMenu1.MenuItems.Clear();
                this.picUrl = uri;
                this.imageUrl = uri;

                MenuItem item = new MenuItem();
                item.Click += new EventHandler(this.imageViewRunApp);
                item.Text = "指定のアプリで開く";
                this.contextMenu1.MenuItems.Add(item);

                item = new MenuItem();
                item.Click += new EventHandler(this.imageViewBR);
                item.Text = "webブラウザで開く";
                this.contextMenu1.MenuItems.Add(item);

                // The menu is shown at a fixed point, a tenth of the main form's size. A form 480
                // by 640 shows it at (48, 64).
                this.contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));
            }
            else if ((AppStatus.youtubeBrowser != "") && (uri.IndexOf("http://jp.youtube.com/watch?v=") == 0))
            {
                this.contextMenu1.MenuItems.Clear();
                this.picUrl = uri;
                this.imageUrl = uri;

                MenuItem item = new MenuItem();
                item.Click += new EventHandler(this.imageViewYoutube);
                item.Text = "youtubeBrowserで開く";
                this.contextMenu1.MenuItems.Add(item);

                item = new MenuItem();
                item.Click += new EventHandler(this.imageViewBR);
                item.Text = "webブラウザで開く";
                this.contextMenu1.MenuItems.Add(item);

                this.contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));
            }
            else
            {
                // A URI matched by the replacement table takes the image menu whatever its
                // extension, because the table row tells the downloader how to fetch it.
                if (flag || (extension == ".jpg") || (extension == ".jpeg") || (extension == ".gif") || (extension == ".png") || (extension == ".bmp"))
                {
                    bool flag3 = false;
                    // Old cache files are pruned and the thumbnail pool is rebuilt before the menu
                    // is built. The existence check that follows therefore sees the cache as it is
                    // after pruning.
                    this.picTmpDelete();
                    this.picUrl = uri;
                    this.imageUrl = uri;
                    this.contextMenu1.MenuItems.Clear();

                    // The cache file name is the last segment of the URI. Two images with the same
                    // file name from different hosts share one cache file.
                    string path = FileLib.logdir(AppStatus.logDir) + @"\temp\" + Path.GetFileName(uri);
                    if (File.Exists(path)) { flag3 = true; }

                    MenuItem item;
                    bool flag4 = false;
                    // When an external viewer is set as preferred and its path is configured, it
                    // becomes the first menu item, and the built-in viewer moves below the
                    // separator.
                    if (AppStatus.FProcImageViewerPR && AppStatus.FProcImageViewer != "")
                    {
                        flag4 = true;
                        item = new MenuItem();
                        item.Click += new EventHandler(this.imageViewEXIV);
                        item.Text = "外部画像ビューアで開く";
                        this.contextMenu1.MenuItems.Add(item);
                    }
                    else
                    {
                        item = new MenuItem();
                        item.Click += new EventHandler(this.OpenImageView);
                        item.Text = "内蔵ImageViewerで開く";
                        this.contextMenu1.MenuItems.Add(item);
                    }


                    // If the image is already cached, the menu offers re-fetching and rebuilding
                    // the thumbnail. Otherwise it offers only a plain fetch.
                    if (flag3)
                    {
                        item = new MenuItem();
                        item.Click += new EventHandler(this.imgDownload);
                        item.Text = "再取得";
                        this.contextMenu1.MenuItems.Add(item);

                        item = new MenuItem();
                        item.Click += new EventHandler(this.makeThumbnail);
                        item.Text = "サムネイル再作成";
                        this.contextMenu1.MenuItems.Add(item);
                    }
                    else
                    {
                        item = new MenuItem();
                        item.Click += new EventHandler(this.imgDownload);
                        item.Text = "取得";
                        this.contextMenu1.MenuItems.Add(item);
                    }

                    item = new MenuItem();
                    item.Text = "-";
                    this.contextMenu1.MenuItems.Add(item);

                    // The second viewer entry is the one not shown first. When the external viewer
                    // is not preferred, it still appears here as long as a path is configured.
                    if (flag4)
                    {
                        item = new MenuItem();
                        item.Click += new EventHandler(this.OpenImageView);
                        item.Text = "内蔵ImageViewerで開く";
                        this.contextMenu1.MenuItems.Add(item);
                    }
                    else if (AppStatus.FProcImageViewer != "")
                    {
                        item = new MenuItem();
                        item.Click += new EventHandler(this.imageViewEXIV);
                        item.Text = "外部画像ビューアで開く";
                        this.contextMenu1.MenuItems.Add(item);
                    }


                    item = new MenuItem();
                    item.Click += new EventHandler(this.imageViewBR);
                    item.Text = "webブラウザで開く";
                    this.contextMenu1.MenuItems.Add(item);

                    item = new MenuItem();
                    item.Click += new EventHandler(this.urlcopy);
                    item.Text = "URLをコピー";
                    this.contextMenu1.MenuItems.Add(item);

                    // "Save as" is offered only when a cached copy exists, because saveImgFile
                    // copies from the cache and does nothing otherwise.
                    if (flag3)
                    {
                        item = new MenuItem();
                        item.Text = "-";
                        this.contextMenu1.MenuItems.Add(item);

                        item = new MenuItem();
                        item.Click += new EventHandler(this.saveImgFile);
                        item.Text = "別名で保存";
                        this.contextMenu1.MenuItems.Add(item);
                    }

                    item = new MenuItem();
                    item.Text = "-";
                    this.contextMenu1.MenuItems.Add(item);

                    item = new MenuItem();
                    item.Click += new EventHandler(this.delImgCache);
                    item.Text = "キャッシュを削除";
                    this.contextMenu1.MenuItems.Add(item);

                    this.contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));
                }
                else if (extension == ".zip")
                {
                    bool flag5 = false;
                    this.picTmpDelete();
                    this.picUrl = uri;
                    this.imageUrl = uri;

                    this.contextMenu1.MenuItems.Clear();
                    // menuItem11 is an existing item reused here rather than a new one, so its
                    // click handler is whatever was attached to it elsewhere.
                    this.contextMenu1.MenuItems.Add(this.menuItem11); // ZIPで開く: picUrl の zip を取得して中の画像を表示

                    string path = FileLib.logdir(AppStatus.logDir) + @"\temp\" + Path.GetFileName(uri);
                    if (File.Exists(path)) { flag5 = true; }

                    MenuItem item = new MenuItem();
                    item.Click += new EventHandler(this.imageViewBR);
                    item.Text = "webブラウザで開く";
                    this.contextMenu1.MenuItems.Add(item);

                    item = new MenuItem();
                    item.Text = "-";
                    this.contextMenu1.MenuItems.Add(item);

                    // A cached zip gets imgDownloadZip, and an uncached one gets imgDownload. Both
                    // start the same download with imgDownloadE as the completion callback.
                    if (flag5)
                    {
                        item = new MenuItem();
                        item.Click += new EventHandler(this.imgDownloadZip);
                        item.Text = "再ダウンロード";
                        this.contextMenu1.MenuItems.Add(item);
                    }
                    else
                    {
                        item = new MenuItem();
                        item.Click += new EventHandler(this.imgDownload);
                        item.Text = "ダウンロード";
                        this.contextMenu1.MenuItems.Add(item);
                    }

                    this.contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));

                }
                else
                {
                    if (uri.IndexOf("tp://www.23ch") < 0)
                    {
                        match = Regex.Match(uri, @"tp://([^/]+?)/(test/read\.cgi|test/r\.i|bbs/read\.cgi|bbs/read\.pl|read\.cgi)/([^/]+)/([^/]+)(/.+)?");
                        if (match.Success)
                        {
                            this.openBBS(match.Groups[1].Value, match.Groups[3].Value, match.Groups[4].Value);
                            return;
                        }
                        match = Regex.Match(uri, @"tp://([^/]+?)/(test/read\.cgi|test/r\.i|bbs/read\.cgi|bbs/read\.pl|read\.cgi)\?bbs=(.+)&key=([^&]+)(&st=.+)?", RegexOptions.IgnoreCase);
                        if (match.Success)
                        {
                            this.openBBS(match.Groups[1].Value, match.Groups[3].Value, match.Groups[4].Value);
                            return;
                        }
                        match = Regex.Match(uri, @"tp://([^/]+?)/([^/]+)/kako/([^/]+)/(\d+)(/\d+)?/(\d+)\.html");
                        if (match.Success)
                        {
                            this.openBBS(match.Groups[1].Value, match.Groups[2].Value, match.Groups[6].Value);
                            return;
                        }
                    }
                    // Anything not opened above falls back to a browser, but only after the user
                    // confirms with OK.
                    DialogResult result = MessageBox.Show("URLをブラウザで開きますか", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.OK)
                    {
                        if (AppStatus.BrowserPath == "")
                        {
                            if (isWebUrl(uri))
                            {
                                Process.Start(uri, null);
                            }
                        }
                        else if (File.Exists(AppStatus.BrowserPath))
                        {
                            Process.Start(AppStatus.BrowserPath, uri);
                        }
                        else
                        {
                            if (isWebUrl(uri))
                            {
                                Process.Start(uri, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-fetches picUrl. It first evicts the large thumbnail from memory and redraws, so the
        /// stale picture is not drawn while the new file downloads.
        /// </summary>
        private void imgDownload(object sender, EventArgs e)
        {
            string localfilename;
            string iv_place;

            localfilename = FileLib.logdir(AppStatus.logDir) + @"\temp\" + Path.GetFileName(picUrl);

            // サムネイル(大)消去
            iv_place = "thm2_" + Path.GetFileName(localfilename);
            if (mainForm.wmTextViewX1.imgFilePool.ContainsKey(iv_place))
            {
                mainForm.wmTextViewX1.imgFilePool.Remove(iv_place);
            }
            if (mainForm.wmTextViewX1.imgCache.ContainsKey(iv_place))
            {
                try
                {
                    // The cached bitmap is disposed before its entry is removed so its resources
                    // are released. Failures are ignored so a partly removed entry does not stop
                    // the download.
                    mainForm.wmTextViewX1.imgCache[iv_place].Dispose();
                    mainForm.wmTextViewX1.imgCache.Remove(iv_place);
                    mainForm.wmTextViewX1.imgCacheFN.Remove(iv_place);
                }
                catch { }
            }

            // 再描画
            this.wmTextViewX1.reDraw();

            // The completion handler lives in a single static field, so it must be assigned before
            // downloadWebData. Whatever was stored last is the method that runs when a download
            // finishes.
            nya.http.httpDLProcEnd = new http.httpProcEndDG(this.imgDownloadE);
            nya.http.downloadWebData(picUrl, null);
        }

        /// <summary>
        /// Rebuilds the thumbnail of an already cached image. It drops the in-memory copy first,
        /// then creates the thumbnail file and re-registers the key so the viewer loads it again on
        /// the next redraw.
        /// </summary>
        private void makeThumbnail(object sender, EventArgs e)
        {
            try
            {
                string localfilename;
                string localdirname;
                string localtempdirname;
                string iv_place;

                iv_place = "thm2_" + Path.GetFileName(picUrl);
                if (mainForm.wmTextViewX1.imgFilePool.ContainsKey(iv_place))
                {
                    mainForm.wmTextViewX1.imgFilePool.Remove(iv_place);
                }
                if (mainForm.wmTextViewX1.imgCache.ContainsKey(iv_place))
                {
                    try
                    {
                        mainForm.wmTextViewX1.imgCache[iv_place].Dispose();
                        mainForm.wmTextViewX1.imgCache.Remove(iv_place);
                        mainForm.wmTextViewX1.imgCacheFN.Remove(iv_place);
                    }
                    catch { }
                }

                // 再描画
                this.wmTextViewX1.reDraw();

                localdirname = FileLib.logdir(AppStatus.logDir) + @"\temp\";
                localtempdirname = FileLib.logdir(AppStatus.logDir) + @"\temp\Thumbnail\";
                localfilename = Path.GetFileName(picUrl);
                localfilename = localdirname + localfilename;

                // Nothing is created when the cache file is missing. The in-memory copy has still
                // been removed and the view redrawn at that point.
                if (File.Exists(localfilename))
                {
                    WMimage.createThumbnail(localfilename);
                    // The pool maps thumbnail names to an empty string. Only the presence of the
                    // key marks the thumbnail as available.
                    mainForm.wmTextViewX1.imgFilePool[iv_place] = ""; // キャッシュプールへ登録
                    // 再描画
                    this.wmTextViewX1.reDraw();
                }
            }
            catch { }
        }

        /// <summary>
        /// Starts the download of picUrl with imgDownloadE as the completion callback, the same
        /// path imgDownload uses, but without evicting any thumbnail.
        /// </summary>
        private void imgDownloadZip(object sender, EventArgs e)
        {
            string localfilename;

            localfilename = FileLib.logdir(AppStatus.logDir) + @"\temp\" + Path.GetFileName(picUrl);

            nya.http.httpDLProcEnd = new http.httpProcEndDG(this.imgDownloadE);
            nya.http.downloadWebData(picUrl, null);
        }

        /// <summary>
        /// Deletes the cached file and both thumbnails for picUrl, each in its own try so one
        /// failure does not stop the others. It then drops the "thm2_" entry from the viewer's
        /// cache and redraws.
        /// </summary>
        private void delImgCache(object sender, EventArgs e)
        {
            string localfilename;

            localfilename = FileLib.logdir(AppStatus.logDir) + @"\temp\" + Path.GetFileName(picUrl);
            try
            {
                if (File.Exists(localfilename) == true) File.Delete(localfilename);
            }
            catch { }

            localfilename = FileLib.logdir(AppStatus.logDir) + @"\temp\Thumbnail\" + @"thm2_" + Path.GetFileName(picUrl);
            try
            {
                if (File.Exists(localfilename) == true) File.Delete(localfilename);
            }
            catch { }

            localfilename = FileLib.logdir(AppStatus.logDir) + @"\temp\Thumbnail\" + @"thm1_" + Path.GetFileName(picUrl);
            try
            {
                if (File.Exists(localfilename) == true) File.Delete(localfilename);
            }
            catch { }

            this.wmTextViewX1.imgCacheDEL("thm2_" + Path.GetFileName(picUrl));
            this.wmTextViewX1.reDraw();
        }

        /// <summary>
        /// Completion callback for plain downloads. It resets the connection indicator, panel
        /// colour and connectFlg to the idle state and redraws so any new thumbnail can appear.
        /// </summary>
        private void imgDownloadE()
        {
            DelGe.setPanelColor(panel3, Color.DodgerBlue);
            mainForm.connectFlg = 0;
            mainForm.printIndicator();


            // 再描画
            this.wmTextViewX1.reDraw();
        }

        /// <summary>
        /// Progress callback. It reports to the patrol information panel as worker type 0, and only
        /// when the first entry of jyunkaiInfoProcWIDtbl is non-zero.
        /// </summary>
        private void imgDownloadPrintST(int threadID, int eventCode, string st)
        {
            if (mainForm.jyunkaiInfoProcWIDtbl[0] != 0)
            {
                this.jyunkaiInfoEventCode = eventCode;
                this.jyunkaiInfoWorkerTp = 0;
                this.jyunkaiInfoPanel_print();
            }
        }

        /// <summary>
        /// Queues every URL in the list for background download, attaching the matching
        /// replacement-table row when there is one.
        /// </summary>
        private void downloadPictures(List<string> picList)
        {
            foreach (string picUr in picList)
            {
                string replaceinfo = "";
                try
                {
                    // replaceinfo stays null when no row matches, so the queue entry then carries
                    // no replacement data.
                    replaceinfo = null;
                    // テーブル検索
                    if (Form1.ImageViewURLReplaceTbl.Count > 0)
                    {
                        foreach (string[] strArray2 in Form1.ImageViewURLReplaceTbl)
                        {
                            if (strArray2.Length > 2 && Regex.IsMatch(picUr, strArray2[0]))
                            {
                                // The matched row is flattened into one tab-separated string.
                                // {"pat", "a", "b"} becomes "pat\ta\tb" after the trailing tab is
                                // trimmed.
                                foreach (string str3 in strArray2)
                                {
                                    replaceinfo = replaceinfo + str3 + "\t";
                                }
                                replaceinfo = replaceinfo.TrimEnd(new char[] { '\t' });
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }

                // 画像ダウンロード キューに追加
                downloadImage.Add(picUr, "", replaceinfo);
            }
        }

        /// <summary>
        /// Completion callback for queued downloads. It only redraws the view.
        /// </summary>
        private void downloadPicturesE()
        {
            // 再描画
            this.wmTextViewX1.reDraw();
        }

        /// <summary>
        /// Final callback for queued downloads. It redraws the view and refreshes the download
        /// indicator.
        /// </summary>
        private void downloadPicturesF()
        {
            // 再描画
            this.wmTextViewX1.reDraw();
            this.printDLindicator();
        }

        /// <summary>
        /// Prunes the image cache and the thumbnail folder by file creation time, each with its own
        /// retention length in days, then rebuilds the thumbnail pool from what remains.
        /// </summary>
        private void picTmpDelete()
        {
            string directory;
            DateTime dtNow = DateTime.Now;
            TimeSpan ts;

            int days = AppStatus.imgKeepLength;

            // 古い画像は削除
            if (days > 0)
            {
                directory = FileLib.logdir(AppStatus.logDir) + @"\temp";
                if (Directory.Exists(directory))
                {
                    string[] files = Directory.GetFiles(directory);
                    foreach (string filepath in files)
                    {
                        try
                        {
                            // Age is measured from creation time, not last access. With a
                            // retention of 3, a file created 3.5 days ago is deleted, while one
                            // exactly 3.0 days old is kept because the test is strictly greater.
                            ts = dtNow - File.GetCreationTime(filepath);
                            if (ts.TotalDays > days)
                            {
                                // Files that cannot be read or deleted are skipped silently, so
                                // pruning continues with the next file.
                                File.Delete(filepath);
                            }
                        }
                        catch { }
                    }
                }
            }

            // 古いサムネイルは削除
            days = AppStatus.imgThmKeepLength;
            if (days > 0)
            {
                directory = FileLib.logdir(AppStatus.logDir) + @"\temp\Thumbnail";
                if (Directory.Exists(directory))
                {
                    string[] files = Directory.GetFiles(directory);
                    foreach (string filepath in files)
                    {
                        try
                        {
                            ts = dtNow - File.GetCreationTime(filepath);
                            if (ts.TotalDays > days)
                            {
                                File.Delete(filepath);
                            }
                        }
                        catch { }
                    }
                }
            }

            //画像リストを更新
            setImageList();
        }

        /// <summary>
        /// Clears the thumbnail pool and re-registers every "thm2_" file found in temp\Thumbnail.
        /// "thm1_" files and anything else are not registered.
        /// </summary>
        private void setImageList()
        {
            string directory;
            string filename;

            wmTextViewX1.imgFilePool.Clear();
            directory = FileLib.logdir(AppStatus.logDir) + @"\temp\Thumbnail";
            if (Directory.Exists(directory))
            {
                string[] files = Directory.GetFiles(directory);
                foreach (string filepath in files)
                {
                    filename = Path.GetFileName(filepath);
                    if (filename.StartsWith("thm2_"))
                    {
                        wmTextViewX1.imgFilePool[filename] = ""; // キャッシュプールへ登録
                    }
                }
            }
        }

        /// <summary>
        /// Copies the cached copy of picUrl to a location the user picks. It does nothing when the
        /// image has not been downloaded.
        /// </summary>
        private void saveImgFile(object sender, EventArgs e)
        {
            string localfilename;

            localfilename = FileLib.logdir(AppStatus.logDir) + @"\temp\" + Path.GetFileName(picUrl);
            if (File.Exists(localfilename))
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                // デフォルトのファイル名を設定する
                saveFileDialog1.FileName = Path.GetFileName(localfilename);
                string ext = Path.GetExtension(localfilename);
                // The filter shows only the cached file's own extension. For ".jpg" the filter
                // string is ".jpg|.jpg".
                saveFileDialog1.Filter = ext + "|" + ext;
                saveFileDialog1.FilterIndex = 0;
                DialogResult result = saveFileDialog1.ShowDialog();
                if (result == DialogResult.OK)
                {
                    try
                    {
                        // Choosing the cache file itself as the target skips the copy. File.Copy
                        // with two arguments does not overwrite, so an existing target raises an
                        // error that is shown in a message box.
                        if (localfilename != saveFileDialog1.FileName)
                        {
                            File.Copy(localfilename, saveFileDialog1.FileName);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                // The form is reactivated after the dialog closes, and the dialog is disposed
                // whether or not a file was saved.
                this.Activate();
                saveFileDialog1.Dispose();
            }
        }

        /// <summary>
        /// Moves "thm2_" files that sit directly in temp into temp\Thumbnail, where setImageList
        /// and the viewer look for them.
        /// </summary>
        private void picTmpMove()
        {
            // temp画像を移動
            string movedir;
            string srcdir;
            bool flg = true;
            int cnt = 0;
            string drive;
            movedir = FileLib.logdir(AppStatus.logDir) + @"\temp\Thumbnail\";
            srcdir = FileLib.logdir(AppStatus.logDir) + @"\temp";
            drive = Directory.GetDirectoryRoot(srcdir);
            // The loop runs five passes. Each pass in which the drive root of the temp folder does
            // not exist pumps messages and sleeps 700 ms, so the wait is at most about 3.5
            // seconds. The move goes ahead either way.
            while ((flg == false) || (cnt < 5))
            {
                cnt++;
                if (Directory.Exists(drive) == false)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(700);
                    Application.DoEvents();
                    continue;
                }
                flg = true;
            }
            if (Directory.Exists(srcdir))
            {
                if (Directory.Exists(movedir) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(movedir);
                    }
                    catch { }
                }
                string[] files = Directory.GetFiles(srcdir, @"thm2_*.*");
                foreach (string filepath in files)
                {
                    try
                    {
                        // Failures are ignored per file. A file that cannot be moved, for example
                        // because a file of that name already exists in Thumbnail, stays in temp.
                        File.Move(filepath, movedir + Path.GetFileName(filepath));
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Opens a thread from host, board key and thread key. Nothing happens when the board
        /// "host/board/" is not in the board database.
        /// </summary>
        private void openBBS(string host, string bbskey, string topikey)
        {
            // 板を探す
            DB.CategoryData cate = BBS.bbsDb.getcate(host + @"/" + bbskey + @"/");
            if (cate != null)
            {
                // The current view is finished first and its position saved, so the thread being
                // left reopens where it was.
                if (textViewerStack.Count > 0)
                {
                    textViewerRFF(true);
                }

                saveViewPos(true);

                // When the board has no thread list yet, an empty one is added so the thread
                // lookup and creation below have a list to use.
                DB.Topics topic = BBS.topicDB.get(cate.category, cate.title, cate.url);
                if (topic == null)
                {
                    topic = BBS.topicDB.add("", cate.url, cate.category, cate.title);
                }
                if (topic != null)
                {
                    // スレッドを探す
                    DB.TopicData th = topic.get(topic.category, topic.boardname, topikey + ".dat");
                    if (th != null)
                    {
                        // If the known thread belongs to a board on another host, its url is
                        // pointed at this host and board and force is set to "-1". The data is
                        // then taken from the URI's host.
                        if (th.parent.url.StartsWith(host + @"/") == false)
                        {
                            th.url = host + @"/" + bbskey + @"/";
                            th.force = "-1";
                        }

                        DB.OkiniData okini = BBS.historyDb.add(th, 0);
                        // The thread is opened only if it could be recorded in history. A null
                        // result leaves the current view untouched.
                        if(okini == null) { return; }

                        // ビューア初期化
                        if (this.viewTopi != null)
                        {
                            // The cursor history is cleared only when a thread was already being
                            // viewed.
                            this.moveCursorStack.Clear();
                        }
                        this.viewTopiTSDT = null;
                        this.viewTopi = null;
                        this.wmTextViewX1.allclear();

                        this.resViewTabSelMode = false;
                        this.wmTextViewX1.Focus();

                        this.textViewerStack.Clear();

                        this.viewTopi = th;
                        // The typesetting width is the view bitmap width minus both margins. A
                        // width of 480 with margins 4 and 6 gives 470.
                        typesetTT.width = this.wmTextViewX1.viewBMP.Width - (this.wmTextViewX1.LeftSpace + this.wmTextViewX1.RightSpace);
                        nya.typeset.TypesetData td = BBS.TXDB.TSDB.get(this.viewTopi);

                        this.wmTextViewX1.resAnchorTbl.Clear();
                        this.wmTextViewX1.idTbl.Clear();
                        this.wmTextViewX1.idblkTbl.Clear();

                        // All per-thread lookup tables and line data are emptied before the new
                        // thread is typeset, so anchors, IDs and pictures from the previous thread
                        // cannot be resolved against it.
                        this.wmTextViewX1.newText.Length = 0;
                        this.wmTextViewX1.lineTbl.Clear();
                        this.wmTextViewX1.linePosTbl.Clear();
                        this.wmTextViewX1.jumpTbl.Clear();
                        this.wmTextViewX1.MaxLine = 0;

                        this.wmTextViewX1.nameTbl.Clear();
                        this.wmTextViewX1.pictureTbl.Clear();
                        this.wmTextViewX1.AATbl.Clear();

                        if (td == null)
                        {
                            td = BBS.TXDB.TSDB.Add(th);
                        }

                        if (td != null)
                        {
                            this.viewTopiTSDT = td;
                            // The thread's saved position is handed over so the typesetter can
                            // return to that post after updating.
                            this.viewTopiTSDT.updateMPPosKeep = th.pos;  // 更新後にカレントレス位置を再取得
                            // In online mode the thread is updated from the network. In local mode
                            // it is only re-rendered from stored data.
                            if (AppStatus.local == 0)
                            {
                                this.viewTopiTSDT.update();
                            }
                            else
                            {
                                this.viewTopiTSDT.reView();
                            }
                        }

                        if ((AppStatus.useTab == true) && (AppStatus.HistoryPanel == true))
                        {
                            HisPanelUpdate();
                        }
                    }
                    else
                    {
                        // The thread is unknown on a known board, so a new entry is created for it
                        // and fetched from the URI's host.
                        this.textViewerStack.Clear();
                        // 板が有ったのでスレッドを探して、立ててみる
                        th = topic.add(topikey + ".dat", "");
                        if (th != null)
                        {
                            th.force = "-1";
                            th.url = host + @"/" + bbskey + @"/";
                            this.viewTopi = th;
                            nya.typeset.TypesetData td = BBS.TXDB.TSDB.get(th);
                            if (td == null)
                            {
                                td = BBS.TXDB.TSDB.Add(th);
                            }
                            if (td != null)
                            {
                                // updateMode is set before the first fetch so the rest of the form
                                // treats this as an update in progress.
                                mainForm.updateMode = true;
                                this.viewTopiTSDT = td;
                                td.update();
                            }

                            BBS.historyDb.add(th);

                            if ((AppStatus.useTab == true) && (AppStatus.HistoryPanel == true))
                            {
                                HisPanelUpdate();
                            }
                            // A positive saved position is restored as the view's block number. A
                            // new entry normally starts at 0, which leaves the view at the top.
                            if (th.pos > 0)
                            {
                                this.wmTextViewX1.ViewBlockNo = th.pos;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts information about a URI into label3. An empty URI shows the current thread's board
        /// and title instead, or leaves the label unchanged when no thread is open.
        /// </summary>
        public void viewUrlInfo(string uri)
        {
            this.midokuokiniFlg = false;

            if (uri == "")
            {
                if (this.viewTopi != null)
                {
                    DelGe.LBL_setTxt(mainForm.label3, "《" + this.viewTopi.parent.boardname + "》" + this.viewTopi.title);
                }
                return;
            }
            DelGe.LBL_setTxt(mainForm.label3, getUrlInfo(uri));
        }

        /// <summary>
        /// Builds a "《board》title" string for a thread URI from the local databases only, without
        /// any network access.
        /// </summary>
        private string getUrlInfo(string uri)
        {
            string bTitle = "";

            if (uri != "")
            {
                try
                {
                    // The label is cleared before the lookup, so a URI that matches nothing leaves
                    // it blank and an empty string is returned.
                    DelGe.LBL_setTxt(mainForm.label3, "");

                    Match match;

                    // Same three URL forms and group numbers as in pictViewer, tried in the same
                    // order. The first form that matches decides, even when its board is not
                    // found.
                    match = Regex.Match(uri, @"tp://([^/]+?)/(test/read\.cgi|test/r\.i|bbs/read\.cgi|bbs/read\.pl|read\.cgi)/([^/]+)/([^/]+)(/.+)?");
                    if (match.Success)
                    {
                        string host = match.Groups[1].Value;
                        string bbskey = match.Groups[3].Value;
                        string topikey = match.Groups[4].Value;

                        // 板を探す
                        DB.CategoryData cate = BBS.bbsDb.getcate(host + @"/" + bbskey + @"/");
                        if (cate != null)
                        {
                            DB.Topics topic = BBS.topicDB.get(cate.category, cate.title, cate.url);
                            if (topic != null)
                            {
                                // スレッドを探す
                                DB.TopicData th = topic.get(topic.category, topic.boardname, topikey + ".dat");
                                if (th != null)
                                {
                                    // A known thread gives "《board》title". A known board without
                                    // that thread gives only "《board》".
                                    bTitle = "《" + th.parent.boardname + "》" + th.title;
                                }
                                else
                                {
                                    bTitle = "《" + topic.boardname + "》";
                                }
                            }
                        }
                    }
                    else
                    {
                        // Query-style form, case-insensitive, with the board from group 3 and the
                        // key from group 4.
                        match = Regex.Match(uri, @"tp://([^/]+?)/(test/read\.cgi|test/r\.i|bbs/read\.cgi|bbs/read\.pl|read\.cgi)\?bbs=(.+)&key=([^&]+)(&st=.+)?", RegexOptions.IgnoreCase);
                        if (match.Success)
                        {
                            string host = match.Groups[1].Value;
                            string bbskey = match.Groups[3].Value;
                            string topikey = match.Groups[4].Value;

                            // 板を探す
                            DB.CategoryData cate = BBS.bbsDb.getcate(host + @"/" + bbskey + @"/");
                            if (cate != null)
                            {
                                DB.Topics topic = BBS.topicDB.get(cate.category, cate.title, cate.url);
                                if (topic != null)
                                {
                                    // スレッドを探す
                                    DB.TopicData th = topic.get(topic.category, topic.boardname, topikey + ".dat");
                                    if (th != null)
                                    {
                                        bTitle = "《" + th.parent.boardname + "》" + th.title;
                                    }
                                    else
                                    {
                                        bTitle = "《" + topic.boardname + "》";
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Archive form, with the board from group 2 and the key from group 6.
                            match = Regex.Match(uri, @"tp://([^/]+?)/([^/]+)/kako/([^/]+)/(\d+)(/\d+)?/(\d+)\.html");
                            if (match.Success)
                            {
                                string host = match.Groups[1].Value;
                                string bbskey = match.Groups[2].Value;
                                string topikey = match.Groups[6].Value;

                                // 板を探す
                                DB.CategoryData cate = BBS.bbsDb.getcate(host + @"/" + bbskey + @"/");
                                if (cate != null)
                                {
                                    DB.Topics topic = BBS.topicDB.get(cate.category, cate.title, cate.url);
                                    if (topic != null)
                                    {
                                        // スレッドを探す
                                        DB.TopicData th = topic.get(topic.category, topic.boardname, topikey + ".dat");
                                        if (th != null)
                                        {
                                            bTitle = "《" + th.parent.boardname + "》" + th.title;
                                        }
                                        else
                                        {
                                            bTitle = "《" + topic.boardname + "》";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            return bTitle;
        }

        /// <summary>
        /// Progress callback for data downloads. It reports to the patrol information panel as
        /// worker type 4, unconditionally.
        /// </summary>
        private void dataDownloadSrintST(int eventCode, string st)
        {
            this.jyunkaiInfoEventCode = eventCode;
            this.jyunkaiInfoWorkerTp = 4;
            this.jyunkaiInfoPanel_print();
        }



        /// <summary>
        /// Opens picUrl in the configured external viewer, downloading it first when it is not
        /// cached. It returns silently when the viewer executable does not exist.
        /// </summary>
        private void imageViewEXIV(object sender, EventArgs e)
        {
            if (File.Exists(AppStatus.FProcImageViewer) == false)
            {
                return;
            }

            string localfilename;
            localfilename = FileLib.logdir(AppStatus.logDir) + @"\temp\" + Path.GetFileName(picUrl);
            if (File.Exists(localfilename))
            {
                // 既に画像保存済み
                Application.DoEvents();

                // The path is quoted only when it contains a space. The configured options always
                // come before the path, separated by one space.
                if (localfilename.IndexOf(' ') >= 0)
                {
                    mainForm.runExtProcB(AppStatus.FProcImageViewer, AppStatus.FProcImageViewerOpt + " \"" + localfilename + "\"");
                }
                else
                {
                    mainForm.runExtProcB(AppStatus.FProcImageViewer, AppStatus.FProcImageViewerOpt + " " + localfilename);
                }
                return;
            }
            else
            {
                // When the image is not cached, the viewer is launched from imageViewEXIVM once
                // the download ends.
                nya.http.httpDLProcEnd = new http.httpProcEndDG(this.imageViewEXIVM);
                nya.http.downloadWebData(picUrl, null);
            }
        }

        /// <summary>
        /// Download callback for the external viewer. It resets the connection indicator and then
        /// launches the viewer on the downloaded file only if the download reported no error and
        /// the file exists. Otherwise it shows an error in label3.
        /// </summary>
        private void imageViewEXIVM()
        {
            DelGe.setPanelColor(panel3, Color.DodgerBlue);
            mainForm.connectFlg = 0;
            mainForm.printIndicator();

            // getWebDataGErrFlagDL and downloadFilePath are static download results, read here as
            // left by the download that invoked this callback.
            if (nya.http.getWebDataGErrFlagDL == false)
            {
                if (File.Exists(http.downloadFilePath))
                {
                    if (AppStatus.FProcImageViewer != "")
                    {
                        Application.DoEvents();
                        if (http.downloadFilePath.IndexOf(' ') >= 0)
                        {
                            mainForm.runExtProcB(AppStatus.FProcImageViewer, AppStatus.FProcImageViewerOpt + " \"" + http.downloadFilePath + "\"");
                        }
                        else
                        {
                            mainForm.runExtProcB(AppStatus.FProcImageViewer, AppStatus.FProcImageViewerOpt + " " + http.downloadFilePath);
                        }
                    }

                }
                else
                {
                    DelGe.LBL_setTxt(mainForm.label3, "画像ファイルエラー\r\n");
                }
            }
            else
            {
                DelGe.LBL_setTxt(mainForm.label3, "画像取得エラー\r\n");
            }
        }


        /// <summary>
        /// Opens picUrl in the built-in viewer, directly from the cache when the file exists,
        /// otherwise after downloading it with OpenImageViewM as the callback.
        /// </summary>
        private void OpenImageView(object sender, EventArgs e)
        {
            string localfilename;
            string localfilename2;
            localfilename = Path.GetFileName(picUrl);
            localfilename2 = FileLib.logdir(AppStatus.logDir) + @"\temp\";

            if (File.Exists(localfilename2 + localfilename))
            {
                // 既に画像保存済み
                this.imageView(localfilename2 + localfilename);
                return;
            }
            else
            {
                nya.http.httpDLProcEnd = new http.httpProcEndDG(this.OpenImageViewM);
                nya.http.downloadWebData(picUrl, null);
            }
        }

        /// <summary>
        /// Download callback for the built-in viewer. The path is handed over through imgfilePath,
        /// and Invoke runs imageViewD on the form's thread.
        /// </summary>
        private void OpenImageViewM()
        {
            DelGe.setPanelColor(panel3, Color.DodgerBlue);
            mainForm.connectFlg = 0;
            mainForm.printIndicator();

            if (nya.http.getWebDataGErrFlagDL == false)
            {
                if (File.Exists(http.downloadFilePath))
                {
                    this.imgfilePath = http.downloadFilePath;
                    this.Invoke(new imageViewDG(this.imageViewD));
                }
                else
                {
                    DelGe.LBL_setTxt(mainForm.label3, "画像ファイルエラー\r\n");
                }
            }
            else
            {
                DelGe.LBL_setTxt(mainForm.label3, "画像取得エラー\r\n");
            }
        }

        /// <summary>
        /// Same flow as OpenImageView for zip files: it shows a cached zip through imageViewZV,
        /// otherwise it downloads it with OpenImageViewZipM as the callback.
        /// </summary>
        private void OpenImageViewZip(object sender, EventArgs e)
        {
            string localfilename;
            string localfilename2;
            localfilename = Path.GetFileName(picUrl);
            localfilename2 = FileLib.logdir(AppStatus.logDir) + @"\temp\";

            if (File.Exists(localfilename2 + localfilename))
            {
                // 既に画像保存済み
                this.imageViewZV(localfilename2 + localfilename);
                return;
            }
            else
            {
                nya.http.httpDLProcEnd = new http.httpProcEndDG(this.OpenImageViewZipM);
                nya.http.downloadWebData(picUrl, null);
            }
        }

        /// <summary>
        /// Download callback for zip viewing. It mirrors OpenImageViewM but marshals imageViewZVD
        /// and uses the shorter error texts.
        /// </summary>
        private void OpenImageViewZipM()
        {
            DelGe.setPanelColor(panel3, Color.DodgerBlue);
            mainForm.connectFlg = 0;
            mainForm.printIndicator();

            if (nya.http.getWebDataGErrFlagDL == false)
            {
                if (File.Exists(http.downloadFilePath))
                {
                    this.imgfilePath = http.downloadFilePath;
                    this.Invoke(new imageViewZipDG(this.imageViewZVD));
                }
                else
                {
                    DelGe.LBL_setTxt(mainForm.label3, "ファイルエラー\r\n");
                }
            }
            else
            {
                DelGe.LBL_setTxt(mainForm.label3, "取得エラー\r\n");
            }
        }

        /// <summary>
        /// Copies picUrl into imageUrl and then selects tab 5.
        /// </summary>
        private void imageViewIV(object sender, EventArgs e)
        {
            this.imageUrl = this.picUrl;
            this.selectTab(5);
        }


        /// <summary>
        /// Opens imageUrl in a browser. The configured browser is used when its file exists;
        /// otherwise the URI is passed to the shell, but only if isWebUrl accepts it. Start
        /// failures are swallowed.
        /// </summary>
        private void imageViewBR(object sender, EventArgs e)
        {
            if (this.imageUrl == "")
            {
                return;
            }
            try
            {
                if (AppStatus.BrowserPath == "")
                {
                    if (isWebUrl(imageUrl))
                    {
                        Process.Start(imageUrl, null);
                    }
                }
                else if (File.Exists(AppStatus.BrowserPath))
                {
                    Process.Start(AppStatus.BrowserPath, imageUrl);
                }
                else
                {
                    if (isWebUrl(imageUrl))
                    {
                        Process.Start(imageUrl, null);
                    }
                }
            }
            catch { }

            return;
        }

        /// <summary>
        /// Starts the configured YouTube browser with imageUrl in quotes. It does nothing when that
        /// program is not configured or its file is missing.
        /// </summary>
        private void imageViewYoutube(object sender, EventArgs e)
        {
            if (this.imageUrl == "")
            {
                return;
            }
            try
            {
                if ((AppStatus.youtubeBrowser != "") && File.Exists(AppStatus.youtubeBrowser))
                {
                    Process.Start(AppStatus.youtubeBrowser, "\"" + this.imageUrl + "\"");
                }
            }
            catch { }
            return;
        }

        private static bool isWebUrl(string uri)
        {
            try
            {
                Uri u = new Uri(uri);
                return !u.IsFile && !u.IsUnc;
            }
            catch
            {
                return false;
            }
        }
    }
}
