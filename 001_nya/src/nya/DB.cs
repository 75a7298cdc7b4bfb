/*
 * Keeps the program's in-memory stores for the board list (BBSDB), named pools of saved entries
 * (OKINIDB and OKINIPOOL), several history tables (HistoryDb) and per-board thread lists (TopicDB
 * and Topics), and reads and writes them as tab-separated text files. DB builds one of each store
 * and sets back-references, so that the history and pool stores can reach the board list and the
 * thread stores. Board entries come from parsing an HTML menu in BBSDB.updateM, plus extra index
 * files read by readN. Thread lists are parsed from downloaded text on a worker thread in
 * Topics.updateMPS, merged into topics and topicsTbl by Topics.updateM, and written by a separate
 * save thread. Loading saved pools and histories links each thread entry to a TopicData through
 * TopicDB.get, which can read or create Topics as a side effect. Many steps swallow exceptions, so
 * a failed read or write often leaves data unchanged with no message.
 */
namespace nya
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Threading;
    using System.Drawing;
    using System.Windows.Forms;
    using WMListView;
    using System.Text.RegularExpressions;

    /// <summary>
    /// データベース集合体
    /// </summary>
    public class DB
    {
        /// <summary>
        /// ボードデータベース
        /// </summary>
        public BBSDB bbsDb = new BBSDB("2ch");
        /// <summary>
        /// おきにいりデータベース
        /// </summary>
        public OKINIDB okiniiriDb = new OKINIDB();
        /// <summary>
        /// ヒストリーデータベース
        /// </summary>
        public HistoryDb historyDb = new HistoryDb();
        /// <summary>
        /// トピックスデータベース
        /// </summary>
        public TopicDB topicDB = new TopicDB();
        /// <summary>
        /// タイプセットデータベース
        /// </summary>
        public nya.typeset TXDB = new nya.typeset();

        /// <summary>
        /// データベースのコンストラクタ
        /// </summary>
        public DB()
        {
            // okiniiriDb and historyDb reach bbsDb and topicDB through parent when they rebuild
            // URLs or link loaded entries to threads; without these assignments those paths would
            // dereference a null parent.
            okiniiriDb.parent = this;
            historyDb.parent = this;
            // HistoryDb adds and deletes typeset records through this reference, so it must be the
            // same instance as TXDB for both views to see one set of records.
            historyDb.TSXDB = TXDB;
        }

        /// <summary>
        /// topicDataを退避する
        /// </summary>
        public void saveTopiDataFix()
        {
            // saveTopiDataFix writes one line per thread held by a saved pool entry or a
            // board-history entry: the entry's url, a tab, then the eleven fields of
            // TopicData.getData. loadTopiDataFix reads that file back and then deletes it.
            StreamWriter sw = null;
            try
            {
                // already is keyed by url + filename and marks entries written from the pools, so
                // the board-history pass below skips an entry with the same pair and each pair is
                // written once. Example: a pool entry and a hisTbl2 entry that share the same url
                // and filename produce one line.
                Dictionary<string, int> already = new Dictionary<string, int>();
                // The result of createFile is checked for null below, so when the file can't be
                // created nothing is written and no message is shown.
                sw = FileLib.createFile(FileLib.logdir(AppStatus.logDir),"topicData.Fix");
                StringBuilder sb = new StringBuilder();

                if (sw != null)
                {
                    // Pools are visited in okiniCate order and their items in okiniPL order; only
                    // entries whose topi link is set produce a line.
                    foreach (OKINIPOOL kp in okiniiriDb.okiniCate)
                    {
                        foreach (OkiniData kd in kp.okiniPL)
                        {
                            if (kd.topi != null)
                            {
                                sb.Append(kd.url + "\t" + kd.topi.getData() + "\r\n");
                                already[kd.url + kd.filename] = 1;
                            }
                        }
                    }
                    // hisTbl2 entries are added after the pools and only when their key was not
                    // already written; entries without a topi link are skipped here as well.
                    foreach (OkiniData kd in historyDb.hisTbl2)
                    {
                        if ((kd.topi != null) && (!already.ContainsKey(kd.url + kd.filename)))
                        {
                            sb.Append(kd.url + "\t" + kd.topi.getData() + "\r\n");
                        }
                    }
                    // The whole text is built in memory first and written with one call, so an
                    // exception while building leaves the file empty but still closed by the
                    // finally block.
                    sw.Write(sb);
                }
            }
            catch
            {
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }
        }
        /// <summary>
        /// topicDataを復元する
        /// </summary>
        public void loadTopiDataFix()
        {
            // loadTopiDataFix turns each saved line back into a thread under the board found by
            // its url, then deletes the file so the same data is applied once.
            StreamReader sr = null;
            // The full path is built here only for the existence checks and the delete; openFile
            // receives the directory and the name separately.
            string fname = FileLib.logdir(AppStatus.logDir) + "\\topicData.Fix";

            try
            {
                if (System.IO.File.Exists(fname))
                {
                    sr = FileLib.openFile(FileLib.logdir(AppStatus.logDir), "topicData.Fix");
                    if (sr != null)
                    {
                        string[] items2;
                        // Line ends are normalised to LF before splitting, so the empty string
                        // left after a final newline has no tab and is dropped by the n > 0 check.
                        string[] lines = sr.ReadToEnd().Replace("\r\n", "\n").Split('\n');
                        string url;
                        int n;
                        CategoryData cate;
                        Topics topi;

                        for (int t = 0; t < lines.Length; t++)
                        {
                            n = lines[t].IndexOf('\t');
                            // n > 0 needs a non-empty url before the first tab; lines that start
                            // with a tab or have none are ignored.
                            if (n > 0)
                            {
                                url = lines[t].Substring(0, n);
                                items2 = lines[t].Substring(n + 1).Split('\t');
                                // More than five fields must follow the url. A line written by
                                // saveTopiDataFix carries the eleven getData fields, so it passes;
                                // a shorter line is skipped.
                                if (items2.Length > 5)
                                {
                                    // getcate tries the exact url in categoryDBPoolKeyUB and then
                                    // matches the trailing path segment in each category; when the
                                    // board is not in the board list, the line is dropped.
                                    cate = bbsDb.getcate(url);
                                    if (cate != null)
                                    {
                                        // topicDB.add returns the existing Topics for the same
                                        // category + title key, so several lines for one board all
                                        // add into one Topics object.
                                        topi = topicDB.add(cate.id,cate.url,cate.category,cate.title);
                                        if (topi != null)
                                        {
                                            // Topics.add(string[]) keeps the first TopicData for
                                            // an id, so a later line with the same id does not
                                            // overwrite it.
                                            topi.add(items2);

                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike saveTopiDataFix, a read failure here is shown to the user in a message
                // box, and the reader is still closed in finally.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
            // The file is deleted after reading whether parsing succeeded or not, so its contents
            // are applied at most once; a failed delete is ignored.
            if (System.IO.File.Exists(fname))
            {
                try
                {
                    System.IO.File.Delete(fname);
                }
                catch
                {
                }
            }
        }



        /// <summary>
        /// ヒストリデータベース
        /// </summary>
        public class HistoryDb
        {
            /// <summary>
            /// ヒストリテーブル
            /// </summary>
            public ArrayList hisTbl = new ArrayList();
            /// <summary>
            /// ボードヒストリテーブル
            /// </summary>
            public ArrayList hisTbl2 = new ArrayList();
            /// <summary>
            /// スレ立てヒストリテーブル
            /// </summary>
            public ArrayList hisTbl3 = new ArrayList();
            /// <summary>
            /// 過去ログ化ヒストリテーブル
            /// </summary>
            public ArrayList hisTbl4 = new ArrayList();
            /// <summary>
            /// 消えたトピックスヒストリテーブル
            /// </summary>
            public ArrayList hisTbl5 = new ArrayList();
            /// <summary>
            /// ヒストリのサイズ
            /// </summary>
            public int HistorySize = 20;
            /// <summary>
            /// タイプセットデータベース
            /// </summary>
            public nya.typeset TSXDB;

            /// <summary>
            /// Set by the DB constructor; recoveURL, load and saveTbl go through it to bbsDb and
            /// topicDB, so a HistoryDb built elsewhere needs it assigned before those calls.
            /// </summary>
            public DB parent;

            /// <summary>
            /// ヒストリに追加する
            /// </summary>
            /// <param name="topi">スレデータ</param>
            /// <returns>ヒストリ</returns>
            public DB.OkiniData add(DB.TopicData topi)
            {
                // The one-argument form passes mode 0, which in tab mode places the thread in a
                // slot of its own instead of replacing the thread that is shown.
                return add(topi, 0);
            }

            /// <summary>
            /// selAddMode is written by hisaddsel when a menu item is clicked: -1 means nothing
            /// chosen, 0 means the current-tab item, and n &gt;= 1 is the two-digit number at the
            /// start of a slot item, that is the 1-based slot position.
            /// </summary>
            public int selAddMode = -1;
            /// <summary>
            /// ヒストリに追加する
            /// </summary>
            /// <param name="topi">スレデータ</param>
            /// <param name="mode">0:履歴を開く方法</param>
            /// <returns>ヒストリ</returns>
            public DB.OkiniData add(DB.TopicData topi, int mode)
            {
                // add returns the entry placed in hisTbl, or null when nothing was placed; every
                // non-null result also gets a typeset record and causes history.dat to be
                // rewritten.
                DB.OkiniData hisd = null;
                bool selFlag = false;
                try
                {
                    // With tabs, hisTbl is a fixed set of at most HistorySize slots and a full
                    // table asks the user which slot to reuse; without tabs, it is a recency list
                    // trimmed from the front.
                    if (AppStatus.useTab)
                    {
                        bool matchFlg = false;
                        int matchNo = 0;
                        // An empty title is filled from the main form first, because later matches
                        // compare titles.
                        if (topi.title == "")
                        {
                            topi.title = Form1.mainForm.updateTPgetTitle(topi);
                        }
                        // This pass looks for a slot with the same board name and thread id.
                        // matchNo ends as the matching index, or as hisTbl.Count when nothing
                        // matches; an entry whose comparison throws (for example with no topi) is
                        // counted and passed over.
                        foreach (OkiniData d in hisTbl)
                        {
                            try
                            {
                                if (d.board == topi.parent.boardname && d.topi.id == topi.id)
                                {
                                    matchFlg = true;
                                    hisd = d;
                                    break;
                                }
                            }
                            catch
                            {
                            }
                            matchNo++;
                        }
                        // A new slot is wanted when no thread is shown or mode is 0; otherwise the
                        // new thread takes the place of the shown one in the else branch below.
                        if (Form1.mainForm.viewTopi == null || mode == 0)
                        {
                            if (matchFlg == false)
                            {
                                // While the table has room, the thread simply gets a new slot at
                                // the end.
                                if (hisTbl.Count < HistorySize)
                                {
                                    hisd = new DB.OkiniData(topi);
                                    hisTbl.Add(hisd);
                                }
                                else
                                {
                                    // The table is full, so a popup menu lists the slots. When a
                                    // thread is shown, a fixed-text first item (mapped to 0 by
                                    // hisaddsel) and a separator are added before the list.
                                    ContextMenu mm = new ContextMenu();
                                    mm.MenuItems.Clear();

                                    if (Form1.mainForm.viewTopi != null)
                                    {
                                        MenuItem m = new MenuItem();
                                        m.Click += new System.EventHandler(hisaddsel);
                                        m.Text = "現在のタブで開く";
                                        mm.MenuItems.Add(m);

                                        m = new MenuItem();
                                        m.Text = "-";
                                        mm.MenuItems.Add(m);
                                    }
                                    int ii = 0;
                                    foreach (OkiniData d in hisTbl)
                                    {
                                        ii++;
                                        MenuItem m = new MenuItem();
                                        m.Click += new System.EventHandler(hisaddsel);
                                        // Each slot item begins with its two-digit 1-based
                                        // position, which hisaddsel parses back. Example: the
                                        // third entry titled T becomes "03:T" and a click on it
                                        // sets selAddMode to 3.
                                        m.Text = ii.ToString("00") + ":" + d.title;
                                        mm.MenuItems.Add(m);
                                    }
                                    // Reset before Show so that closing the menu without a click
                                    // leaves -1 and falls into the no-choice branch.
                                    selAddMode = -1;
                                    // selAddMode is read right after Show returns, so the branches
                                    // below depend on the click handler having already run by that
                                    // point.
                                    mm.Show(Form1.mainForm, new System.Drawing.Point(Form1.mainForm.Width / 10, Form1.mainForm.Height / 10));
                                    if (selAddMode >= 0)
                                    {
                                        // Choice 0: find the slot holding the thread now shown, by
                                        // board name and title. selAddMode becomes that index, or
                                        // hisTbl.Count when no slot matches.
                                        if (selAddMode == 0)
                                        {
                                            matchFlg = false;
                                            matchNo = 0;
                                            foreach (OkiniData d in hisTbl)
                                            {
                                                if (d.board == Form1.mainForm.viewTopi.parent.boardname && d.title == Form1.mainForm.viewTopi.title)
                                                {
                                                    matchFlg = true;
                                                    hisd = d;
                                                    break;
                                                }
                                                matchNo++;
                                            }
                                            selAddMode = matchNo;
                                        }
                                        else
                                        {
                                            // A numbered choice picks slot n - 1. Example:
                                            // clicking "03:..." gives selAddMode 3 and index 2.
                                            matchFlg = true;
                                            selAddMode--;
                                            hisd = (DB.OkiniData)hisTbl[selAddMode];
                                        }
                                        // When a slot was identified, it is replaced in place by a
                                        // new entry, so the slot order of the table stays the
                                        // same.
                                        if (matchFlg)
                                        {
                                            hisd = new DB.OkiniData(topi);
                                            hisTbl[selAddMode] = hisd;
                                        }
                                        else
                                        {
                                            // The shown thread had no slot, so the thread is
                                            // appended if the table has room and otherwise the
                                            // result is null.
                                            if (hisTbl.Count < HistorySize)
                                            {
                                                hisd = new DB.OkiniData(topi);
                                                hisTbl.Add(hisd);
                                            }
                                            else
                                            {
                                                hisd = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The menu closed with no choice. selFlag keeps the
                                        // message at the end from appearing for a choice the user
                                        // declined.
                                        selFlag = true;
                                        hisd = null;
                                    }
                                }
                            }
                            else
                            {
                                // The thread already has a slot; a fresh entry replaces it at the
                                // same index, which keeps the slot order.
                                hisd = new DB.OkiniData(topi);
                                hisTbl[matchNo] = hisd;

                            }

                        }
                        else
                        {
                            // In replace mode the order of tries is: reuse the slot the new thread
                            // already has, else the slot of the thread now shown (matched by board
                            // name and title), else append while there is room, else return null.
                            if (matchFlg == false)
                            {
                                matchFlg = false;
                                matchNo = 0;
                                if (Form1.mainForm.viewTopi != null)
                                {
                                    foreach (OkiniData d in hisTbl)
                                    {
                                        if (d.board == Form1.mainForm.viewTopi.parent.boardname && d.title == Form1.mainForm.viewTopi.title)
                                        {
                                            matchFlg = true;
                                            hisd = d;
                                            break;
                                        }
                                        matchNo++;
                                    }
                                    if (matchFlg)
                                    {
                                        hisd = new DB.OkiniData(topi);
                                        hisTbl[matchNo] = hisd;
                                    }
                                    else
                                    {
                                        if (hisTbl.Count < HistorySize)
                                        {
                                            hisd = new DB.OkiniData(topi);
                                            hisTbl.Add(hisd);
                                        }
                                        else
                                        {
                                            hisd = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // With no thread shown there is nothing to replace in this
                                    // branch, so the result is null.
                                    hisd = null;
                                }
                            }
                            else
                            {
                                hisd = new DB.OkiniData(topi);
                                hisTbl[matchNo] = hisd;

                            }
                        }
                    }
                    else
                    {
                        // Without tabs, an earlier entry with the same board name and title is
                        // removed, the oldest entries are dropped until there is room, and the
                        // thread is appended. Example: with HistorySize 20 and 20 other entries,
                        // index 0 is dropped and the new entry lands at index 19.
                        int matchNo = 0;
                        foreach (DB.OkiniData d in hisTbl)
                        {
                            if (d.board == topi.parent.boardname && d.title == topi.title)
                            {
                                hisTbl.RemoveAt(matchNo);
                                break;
                            }
                            matchNo++;
                        }
                        while (hisTbl.Count >= HistorySize)
                        {
                            DB.OkiniData dv = (DB.OkiniData)hisTbl[0];
                            // Evicted thread entries (type "2") also lose their typeset record, so
                            // TSDB does not keep records for threads that left the history.
                            if (dv.type == "2")
                            {
                                TSXDB.TSDB.Delete(dv.category, dv.board, dv.filename);
                            }
                            hisTbl.RemoveAt(0);
                        }
                        // In this mode an entry is always appended, so a null result can only come
                        // from an exception earlier in the try block.
                        hisd = new DB.OkiniData(topi);
                        hisTbl.Add(hisd);
                    }
                    // Only a placed entry gets a typeset record; a record whose maxLine is below 1
                    // is loaded at once, and then history.dat is rewritten.
                    if (hisd != null)
                    {
                        nya.typeset.TypesetData ti = TSXDB.TSDB.Add(topi);
                        if (ti != null)
                        {
                            if (ti.maxLine< 1)
                            {
                                ti.load();
                            }
                        }
                        save();
                    }
                }
                catch
                {
                }
                // A null result shows a message box unless the user dismissed the menu; this also
                // happens when an exception stopped add before an entry was placed.
                if ((hisd == null) && (selFlag == false))
                {
                    MessageBox.Show("これ以上開けません");
                }
                return hisd;
            }

            /// <summary>
            /// コンテキストメニュのイベント用
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void hisaddsel(object sender, EventArgs e)
            {
                // hisaddsel starts from -1 so that an item whose text cannot be parsed counts as
                // no choice.
                selAddMode = -1;
                
                // The fixed-text item added only while a thread is shown maps to 0.
                if (((System.Windows.Forms.MenuItem)sender).Text == "現在のタブで開く")
                {
                    selAddMode = 0;
                    return;
                }

                try
                {
                    // Slot items are parsed from their first two characters. Example: "07:title"
                    // gives 7; text that does not start with two digits throws and leaves -1.
                    selAddMode = Convert.ToInt32(((System.Windows.Forms.MenuItem)sender).Text.Substring(0, 2));
                }
                catch
                {
                    selAddMode = -1;
                }
            }

            /// <summary>
            /// ヒストリーに追加する
            /// </summary>
            /// <param name="board">ボード</param>
            /// <returns>ヒストリ</returns>
            public DB.OkiniData add(DB.Topics board)
            {
                // add(Topics) records a board in hisTbl2, matched by category and board name. Any
                // older copy is removed and the list is trimmed from the front, so the newest
                // board is last.
                int n = 0;
                foreach (OkiniData d in hisTbl2)
                {
                    if (d.category == board.category && d.board == board.boardname)
                    {
                        hisTbl2.RemoveAt(n);
                        break;
                    }
                    n++;
                }
                while (hisTbl2.Count >= HistorySize)
                {
                    hisTbl2.RemoveAt(0);
                }
                // The entry is type "1", and board.id goes into the Filename position of the
                // six-argument constructor.
                DB.OkiniData hisd = new DB.OkiniData("1",board.category,board.boardname,board.title,board.id,board.url);
                hisTbl2.Add(hisd);
                // history.dat is rewritten on every call, so it always holds both hisTbl and
                // hisTbl2 as they are now.
                save();
                return hisd;
            }
            /// <summary>
            /// スレログヒストリーにスレを追加する
            /// </summary>
            /// <param name="topi">スレデータ</param>
            /// <param name="tbmNo">ヒストリ番号</param>
            /// <param name="saveFlg">セーブを行うか</param>
            public void addSureHis(DB.TopicData topi, int tbmNo, bool saveFlg)
            {
                ArrayList nowArray = null;
                // Table numbers 3, 4 and 5 choose hisTbl3, hisTbl4 and hisTbl5; any other number
                // leaves nowArray null and the call does nothing.
                if (tbmNo == 3)
                {
                    nowArray = hisTbl3;
                }
                else if (tbmNo == 4)
                {
                    nowArray = hisTbl4;
                }
                else if (tbmNo == 5)
                {
                    nowArray = hisTbl5;
                }
                if (nowArray != null)
                {
                    int n = 0;
                    foreach (DB.OkiniData d in nowArray)
                    {
                        // An entry with the same board name and title is removed first, so adding
                        // a thread again moves it to the end instead of keeping two copies.
                        if (d.board == topi.parent.boardname && d.title == topi.title)
                        {
                            nowArray.RemoveAt(n);
                            break;
                        }
                        n++;
                    }
                    // Trimming to below HistorySize before the append keeps the table at
                    // HistorySize entries or fewer, with the oldest at index 0.
                    while (nowArray.Count >= HistorySize)
                    {
                        DB.OkiniData hi = (DB.OkiniData)nowArray[0];
                        nowArray.RemoveAt(0);
                    }
                    // A new OkiniData built from topi is stored, so later edits to this entry do
                    // not touch entries in other tables.
                    nowArray.Add(new DB.OkiniData(topi));
                    // Passing saveFlg false lets a caller add many entries and write the file
                    // once, as clear does with table 4.
                    if (saveFlg)
                        saveT(tbmNo);
                }
            }
            /// <summary>
            /// スレログヒストリーにスレを追加する
            /// </summary>
            /// <param name="topi">スレデータ</param>
            /// <param name="tbmNo">ヒストリ番号</param>
            /// <param name="saveFlg">セーブを行うか</param>
            public void addSureHis(DB.OkiniData topi, int tbmNo, bool saveFlg)
            {
                ArrayList nowArray = null;
                if (tbmNo == 3)
                {
                    nowArray = hisTbl3;
                }
                else if (tbmNo == 4)
                {
                    nowArray = hisTbl4;
                }
                else if (tbmNo == 5)
                {
                    nowArray = hisTbl5;
                }
                if (nowArray != null)
                {
                    int n = 0;
                    foreach (DB.OkiniData d in nowArray)
                    {
                        // This overload matches on the entry's own board field instead of a
                        // TopicData parent.
                        if (d.board == topi.board && d.title == topi.title)
                        {
                            nowArray.RemoveAt(n);
                            break;
                        }
                        n++;
                    }
                    while (nowArray.Count >= HistorySize)
                    {
                        DB.OkiniData hi = (DB.OkiniData)nowArray[0];
                        nowArray.RemoveAt(0);
                    }
                    // The given object itself is appended, so the same OkiniData instance can sit
                    // in this table and in another list at the same time.
                    nowArray.Add(topi);
                    if (saveFlg)
                        saveT(tbmNo);
                }
            }
            /// <summary>
            /// 履歴をクリアする
            /// </summary>
            public void clear()
            {
                // clear moves every entry of hisTbl into hisTbl4 through addSureHis, which removes
                // duplicates and trims, then writes closeHistory.dat once. Example: 25 entries
                // with HistorySize 20 leave only the last 20 in hisTbl4.
                foreach (DB.OkiniData d  in hisTbl)
                {
                    addSureHis(d, 4, false);
                }
                saveT(4);

                // hisTbl is cleared only after the copy loop, because that loop enumerates it;
                // history.dat is then rewritten.
                hisTbl.Clear();
                save();
            }

            /// <summary>
            /// ヒストリーをクリアする
            /// </summary>
            public void clear2()
            {
                // clear2 to clear5 empty the lists in memory only; the files keep their old
                // contents until the next save or saveT call.
                hisTbl.Clear();
            }

            /// <summary>
            /// スレ立てヒストリーをクリアする
            /// </summary>
            public void clear3()
            {
                hisTbl3.Clear();
            }

            /// <summary>
            /// 過去ログ化ヒストリーをクリアする
            /// </summary>
            public void clear4()
            {
                hisTbl4.Clear();
            }

            /// <summary>
            /// 消えたトピックスヒストリーをクリアする
            /// </summary>
            public void clear5()
            {
                hisTbl5.Clear();
            }

            /// <summary>
            /// ヒストリーを移動する
            /// </summary>
            /// <param name="src">移動元</param>
            /// <param name="dst">移動先</param>
            public void move(int src,int dst)
            {
                // move takes the entry out and inserts it again; the target wraps: below 0 becomes
                // the last index of the shortened list, and at or past its end becomes 0. Example:
                // with five entries, move(0, -1) inserts at index 3 of the four left, second from
                // the end. Nothing is saved.
                DB.OkiniData d = (DB.OkiniData)hisTbl[src];
                hisTbl.RemoveAt(src);
                int o = dst;
                if (o < 0)
                {
                    o = hisTbl.Count - 1;
                }
                if (o >= hisTbl.Count)
                {
                    o = 0;
                }
                hisTbl.Insert(o, d);
            }
            /// <summary>
            /// ヒストリーを削除
            /// </summary>
            /// <param name="index">削除するインデックス</param>
            public void delete(int index)
            {
                // An index at or past the end is ignored; a removal also rewrites history.dat.
                if (index < hisTbl.Count)
                {
                    hisTbl.RemoveAt(index);
                    save();
                }
            }
            /// <summary>
            /// ヒストリを削除
            /// </summary>
            /// <param name="board">削除するボード</param>
            public void delete(DB.Topics board)
            {
                // The first board-history entry with the same category and board name is removed
                // and saved; the break right after RemoveAt stops the foreach before it continues
                // over the changed list, which would throw.
                int n = 0;
                foreach (OkiniData d in hisTbl2)
                {
                    if (d.category == board.category && d.board == board.boardname)
                    {
                        hisTbl2.RemoveAt(n);
                        save();
                        break;
                    }
                    n++;
                }
            }
            /// <summary>
            /// ヒストリを削除
            /// </summary>
            /// <param name="topi">削除するスレデータ</param>
            public void delete(DB.TopicData topi)
            {
                int n = 0;
                foreach (OkiniData d in hisTbl)
                {
                    // Thread entries are matched by board name and title; the thread's typeset
                    // record is removed together with the entry.
                    if (d.board == topi.parent.boardname && d.title == topi.title)
                    {
                        TSXDB.TSDB.Delete(topi);
                        hisTbl.RemoveAt(n);
                        save();
                        break;
                    }
                    n++;
                }
            }
            /// <summary>
            /// ヒストリを削除
            /// </summary>
            /// <param name="name">削除する名前</param>
            public void delete(string name)
            {
                // Names have the form marker, board, '|', title, where the marker is one character
                // from the set. The lazy group stops the board at the first '|'. Example:
                // "●news|A|B" gives board "news" and title "A|B".
                Match mm = Regex.Match(name, "^[　●○★☆▲△×](.+?)\\|(.+)$");
                if (mm.Success)
                {
                    foreach (OkiniData d in hisTbl)
                    {
                        if (d.board == mm.Groups[1].Value && d.title == mm.Groups[2].Value)
                        {
                            TSXDB.TSDB.Delete(d.category, d.board, d.filename);
                            // Remove is followed by break, so the foreach does not go on over the
                            // changed list.
                            hisTbl.Remove(d);
                            save();
                            break;
                        }
                    }
                }
            }
            /// <summary>
            /// ヒストリを取得
            /// </summary>
            /// <param name="name">検索する名前</param>
            /// <returns>スレ履歴</returns>
            public DB.OkiniData get(string name)
            {
                // get uses the same name form as delete(string) and has no side effects; it
                // returns null when the name does not fit the form or no entry matches.
                Match mm = Regex.Match(name, "^[　●○★☆▲△×](.+?)\\|(.+)$");
                DB.OkiniData okid = null;
                if (mm.Success)
                {
                    foreach (OkiniData d in hisTbl)
                    {
                        if (d.board == mm.Groups[1].Value && d.title == mm.Groups[2].Value)
                        {
                            okid = d;
                            break;
                        }
                    }
                }
                return okid;
            }
            /// <summary>
            /// ヒストリを取得
            /// </summary>
            /// <param name="name">検索する名前</param>
            /// <returns>スレ履歴</returns>
            public DB.OkiniData getb(string name)
            {
                // getb reads the groups the other way round: the greedy first group runs to the
                // last '|', and the text before it is the title while the text after it is the
                // board. Example: "●A|B|news" gives title "A|B" and board "news".
                Match mm = Regex.Match(name, "^[　●○★☆▲△×](.+)\\|(.+)$");
                DB.OkiniData okid = null;
                if (mm.Success)
                {
                    foreach (OkiniData d in hisTbl)
                    {
                        if (d.board == mm.Groups[2].Value && d.title == mm.Groups[1].Value)
                        {
                            okid = d;
                            break;
                        }
                    }
                }
                return okid;
            }
            /// <summary>
            /// ボードヒストリに登録されているかを確認
            /// </summary>
            /// <param name="name">板名</param>
            /// <returns>ボード履歴</returns>
            public DB.OkiniData get2(string name)
            {
                // get2 searches board history without a marker character: the text before the
                // first '|' is the category and the rest is the board. Example: "Cat|News" gives
                // category "Cat" and board "News".
                Match mm = Regex.Match(name, "(.+?)\\|(.+)$");
                DB.OkiniData okid = null;
                if (mm.Success)
                {
                    foreach (OkiniData d in hisTbl2)
                    {
                        if (d.category == mm.Groups[1].Value && d.board == mm.Groups[2].Value)
                        {
                            okid = d;
                            break;
                        }
                    }
                }
                return okid;
            }
            /// <summary>
            /// アドレスをBBSデータベース内の情報を使って復元する
            /// </summary>
            public void recoveURL()
            {
                // recoveURL sets the url of every entry in tables 3 to 5 from the board list by
                // category and board name; getBDurl returns "" when either one is missing, so an
                // unknown board ends up with an empty url.
                try
                {
                    foreach (OkiniData okdata in hisTbl3)
                    {
                        okdata.url = parent.bbsDb.getBDurl(okdata.category, okdata.board);
                    }
                }
                catch
                {
                }
                // Each table has its own try block, so an exception in one table does not stop the
                // others from being rebuilt.
                try
                {
                    foreach (OkiniData okdata in hisTbl4)
                    {
                        okdata.url = parent.bbsDb.getBDurl(okdata.category, okdata.board);
                    }
                }
                catch
                {
                }
                try
                {
                    foreach (OkiniData okdata in hisTbl5)
                    {
                        okdata.url = parent.bbsDb.getBDurl(okdata.category, okdata.board);
                    }
                }
                catch
                {
                }
                // All four history files are rewritten after the rebuild, including history.dat,
                // whose tables this method does not change.
                save();
                saveT(3);
                saveT(4);
                saveT(5);
            }

            /// <summary>
            /// ヒストリを保存
            /// </summary>
            public void save()
            {
                StreamWriter appsw = null;
                try
                {
                    // Each line is type tag, category, board, title, filename and url separated by
                    // tabs and ended with "\n". hisTbl lines carry "2" and hisTbl2 lines carry
                    // "1", and load uses the tag to send each line back to its table.
                    StringBuilder xx = new StringBuilder();
                    foreach (DB.OkiniData i in hisTbl)
                    {
                        xx.Append("2\t" + i.category + "\t" + i.board + "\t" + i.title + "\t" + i.filename + "\t" + i.url + "\n");
                    }
                    foreach (DB.OkiniData i in hisTbl2)
                    {
                        xx.Append("1\t" + i.category + "\t" + i.board + "\t" + i.title + "\t" + i.filename + "\t" + i.url + "\n");
                    }
                    // The text is built before the file is opened, so an exception while building
                    // leaves the old history.dat untouched.
                    appsw = FileLib.createFile(AppStatus.programDir, "history.dat");
                    if (appsw != null)
                    {
                        appsw.Write(xx.ToString());
                    }
                }
                catch
                {
                }
                finally
                {
                    if (appsw != null)
                        appsw.Close();
                }
            }
            /// <summary>
            /// 書き込みヒストリを保存
            /// </summary>
            public void saveW()
            {
                StreamWriter appsw = null;
                try
                {
                    // saveW writes hisTbl3 to the same file as saveT(3), with the same "2"-tagged
                    // line format.
                    appsw = FileLib.createFile(AppStatus.programDir, "writeHistory.dat");
                    if (appsw != null)
                    {
                        foreach (DB.OkiniData i in hisTbl3)
                        {
                            appsw.WriteLine("2\t" + i.category + "\t" + i.board + "\t" + i.title + "\t" + i.filename + "\t" + i.url);
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    if (appsw != null)
                        appsw.Close();
                }
            }
            public void saveT(int tblNo)
            {
                StreamWriter appsw = null;
                // Table numbers 3, 4 and 5 select the file name and the list; any other number
                // leaves nowTbl null and writes nothing.
                string tblName = "";
                ArrayList nowTbl = null;
                if (tblNo == 3)
                {
                    tblName = "writeHistory.dat";
                    nowTbl = hisTbl3;
                }
                else if (tblNo == 4)
                {
                    tblName = "closeHistory.dat";
                    nowTbl = hisTbl4;
                }
                else if (tblNo == 5)
                {
                    tblName = "delBmHistory.dat";
                    nowTbl = hisTbl5;
                }
                if (nowTbl != null)
                {
                    try
                    {
                        appsw = FileLib.createFile(AppStatus.programDir, tblName);
                        if (appsw != null)
                        {
                            foreach (DB.OkiniData i in nowTbl)
                            {
                                // Every line carries the tag "2", which saveTbl requires when it
                                // reads these files back.
                                appsw.WriteLine("2\t" + i.category + "\t" + i.board + "\t" + i.title + "\t" + i.filename + "\t" + i.url);
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (appsw != null)
                            appsw.Close();
                    }
                }
            }
            /// <summary>
            /// ヒストリを読み込み
            /// </summary>
            public void load()
            {
                // load appends to hisTbl and hisTbl2 without clearing them first, so calling it
                // twice puts every entry in twice.
                StreamReader jyunkai = null;
                try
                {
                    string line;
                    string[] spline;
                    string dataf = AppStatus.programDir + "\\history.dat";
                    if (System.IO.File.Exists(dataf))
                    {
                        // The name is passed with a leading backslash, which gives the same path
                        // as the dataf string used for the existence check.
                        jyunkai = FileLib.openFile(AppStatus.programDir, "\\history.dat");
                        if (jyunkai != null)
                        {
                            // Lines are read until the end of the stream; empty lines are skipped.
                            while (jyunkai.Peek() != -1)
                            {
                                line = jyunkai.ReadLine();
                                if (line != "")
                                {
                                    spline = line.Split('\t');
                                    // A line needs at least six tab fields; fields after the sixth
                                    // are ignored.
                                    if (spline.Length > 5)
                                    {
                                        // Tag "1" lines go to board history and get no thread
                                        // link.
                                        if (spline[0] == "1")
                                        {
                                            DB.OkiniData add = new DB.OkiniData("1", spline[1], spline[2], spline[3], spline[4], spline[5]);
                                            hisTbl2.Add(add);
                                        }
                                        else if (spline[0] == "2")
                                        {
                                            // ここでtopiに依存関係を持たせている
                                            DB.OkiniData add = new DB.OkiniData("2", spline[1], spline[2], spline[3], spline[4], spline[5]);
                                            // The entry is added before linking, so if linking
                                            // throws, the outer catch ends the read and keeps the
                                            // entries already added.
                                            hisTbl.Add(add);
                                            DB.TopicData topi = null;
                                            // Each entry is linked to its TopicData, which is
                                            // created if the board or thread list does not have
                                            // it. A created thread is linked at the final
                                            // assignment.
                                            Topics tps = parent.topicDB.get(add.category, add.board, add.url);
                                            // topicDB.get returns the cached Topics, or reads
                                            // topicList.dat, or scans the board's log files; it
                                            // returns null when none of these gives any threads.
                                            if (tps != null)
                                            {
                                                topi = tps.get(add.category, add.board, add.filename);
                                                if (topi != null)
                                                {
                                                    add.topi = topi;
                                                }
                                                else
                                                {
                                                    // Topics.add creates the TopicData under the
                                                    // existing Topics with no number and an empty reply
                                                    // count.
                                                    topi = tps.add(add.filename, add.title);
                                                }
                                            }
                                            else
                                            {
                                                // With no Topics for the board, one is created with
                                                // an empty id and cached under category + board, so
                                                // later entries for the same board find it.
                                                tps = parent.topicDB.add("", add.url, add.category, add.board);
                                                topi = tps.add(add.filename, add.title) ;
                                            }
                                            add.topi = topi;

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (jyunkai != null)
                        jyunkai.Close();
                }

                // saveTbl reads files despite its name; the three other tables load after
                // history.dat whether or not history.dat was found.
                saveTbl("writeHistory.dat", hisTbl3);
                saveTbl("closeHistory.dat", hisTbl4);
                saveTbl("delBmHistory.dat", hisTbl5);
            }
            /// <summary>
            /// テーブルの読み込み
            /// </summary>
            /// <param name="fn">読み込みファイル名</param>
            /// <param name="tbl">読み込みテーブル</param>
            private void saveTbl(string fn, ArrayList tbl)
            {
                StreamReader jyunkai = null;
                try
                {
                    // saveTbl reads one of the history-table files into tbl, using the same line
                    // format as history.dat.
                    jyunkai = null;
                    string line;
                    string[] spline;
                    string dataf = AppStatus.programDir + "\\" + fn;
                    if (System.IO.File.Exists(dataf))
                    {
                        jyunkai = FileLib.openFile(AppStatus.programDir, "\\" + fn);
                        if (jyunkai != null)
                        {
                            while (jyunkai.Peek() != -1)
                            {
                                line = jyunkai.ReadLine();
                                if (line != "")
                                {
                                    spline = line.Split('\t');
                                    if (spline.Length > 5)
                                    {
                                        // Only tag "2" lines are accepted, because saveT writes
                                        // nothing else; each becomes a thread entry linked to a
                                        // TopicData the same way load links one.
                                        if (spline[0] == "2")
                                        {
                                            // ここでtopiに依存関係を持たせている
                                            DB.OkiniData add = new DB.OkiniData("2", spline[1], spline[2], spline[3], spline[4], spline[5]);
                                            tbl.Add(add);
                                            DB.TopicData topi = null;
                                            // The same lookup-or-create sequence as in load: the
                                            // cached Topics, then the board's files, then a new
                                            // Topics keyed by category + board.
                                            Topics tps = parent.topicDB.get(add.category, add.board, add.url);
                                            if (tps != null)
                                            {
                                                topi = tps.get(add.category, add.board, add.filename);
                                                if (topi != null)
                                                {
                                                    add.topi = topi;
                                                }
                                                else
                                                {
                                                    topi = tps.add(add.filename, add.title);
                                                }
                                            }
                                            else
                                            {
                                                tps = parent.topicDB.add("", add.url, add.category, add.board);
                                                topi = tps.add(add.filename, add.title);
                                            }
                                            add.topi = topi;

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (jyunkai != null)
                        jyunkai.Close();
                }
            }
        }

        /// <summary>
        /// おきにいりデータベース
        /// </summary>
        public class OKINIDB
        {
            /// <summary>
            /// Set by the DB constructor; recoveURL and load use it to reach bbsDb and topicDB.
            /// </summary>
            public DB parent;
            /// <summary>
            /// おきにいりの配列
            /// </summary>
            public ArrayList okiniCate = new ArrayList();
            /// <summary>
            /// おきにいりの名称からボードプールを引く辞書
            /// </summary>
            private Hashtable okiniCateH = new Hashtable();

            /// <summary>
            /// おきにいりを追加する
            /// </summary>
            /// <param name="cate">ボードプールの名称</param>
            /// <returns>ボードプール</returns>
            public DB.OKINIPOOL add(string cate,bool jyunkaiFlg)
            {
                // add(string, bool) finds or creates a pool by name: okiniCate keeps the pools in
                // order and okiniCateH looks them up by name.
                DB.OKINIPOOL added = null;
                if (okiniCateH.ContainsKey(cate))
                {
                    added = (OKINIPOOL)okiniCateH[cate];
                }
                else
                {
                    added = new DB.OKINIPOOL();
                    added.name = cate;
                    okiniCate.Add(added);
                    okiniCateH[cate] = added;
                }
                // The flag is written even when the pool already existed. Example: add("A", true)
                // then add("A", false) leaves one pool A with jyunkaiFlg false.
                added.jyunkaiFlg = jyunkaiFlg;
                return added;
            }

            /// <summary>
            /// おきにいりを取得する
            /// </summary>
            /// <param name="cate">ボードプールの名称</param>
            /// <returns>ボードプール</returns>
            public DB.OKINIPOOL get(string cate)
            {
                // Returns null when no pool has that name.
                DB.OKINIPOOL added = null;
                if (okiniCateH.ContainsKey(cate))
                {
                    added = (DB.OKINIPOOL)okiniCateH[cate];
                }
                return added;
            }
            /// <summary>
            /// ボードプールの名称を変更する
            /// </summary>
            /// <param name="oldname">旧ボードプール名</param>
            /// <param name="newname">新ボードプール名</param>
            public void rename(string oldname,string newname)
            {
                DB.OKINIPOOL tmpk = null;
                // A missing oldname does nothing. Otherwise only the lookup key and the name
                // change, and the pool keeps its place in okiniCate and its items.
                if (okiniCateH.ContainsKey(oldname))
                {
                    tmpk =  (OKINIPOOL)okiniCateH[oldname];
                    okiniCateH.Remove(oldname);
                    okiniCateH[newname] = tmpk;
                    tmpk.name = newname;
                }
            }
            /// <summary>
            /// おきにいりにデータを追加する
            /// </summary>
            /// <param name="cate">ボードプールの名称</param>
            /// <param name="tc">追加するデータ</param>
            /// <returns>おきにいりのデータ</returns>
            public DB.OkiniData add(string cate,object tc)
            {
                // Creates the pool if it is missing, with the OKINIPOOL default jyunkaiFlg of
                // true.
                DB.OKINIPOOL added = null;
                if (okiniCateH.ContainsKey(cate))
                {
                    added = (DB.OKINIPOOL)okiniCateH[cate];
                }
                else
                {
                    added = new DB.OKINIPOOL();
                    added.name = cate;
                    okiniCate.Add(added);
                    okiniCateH[cate] = added;
                }
                DB.OkiniData dd = null;
                if (added != null)
                {
                    // Because tc is typed object, the add(object) overload is chosen, which
                    // returns null for anything but a TopicData or a CategoryData.
                    dd = added.add(tc);
                }
                return dd;
            }
            /// <summary>
            /// おきにいりからデータを削除する
            /// </summary>
            /// <param name="cate">ボードプールの名称</param>
            public void delete(string cate)
            {
                // The pool is removed from the list and from the lookup together, so the two stay
                // in step.
                if (okiniCateH.ContainsKey(cate))
                {
                    DB.OKINIPOOL added = (DB.OKINIPOOL)okiniCateH[cate];
                    okiniCate.Remove(added);
                    okiniCateH.Remove(cate);
                }
            }
            /// <summary>
            /// ボードプールを削除する
            /// </summary>
            /// <param name="no">番号</param>
            public void delete(int no)
            {
                // Out-of-range numbers are ignored; the name key is removed before the list entry.
                if (no >= 0 && no < okiniCate.Count)
                {
                    DB.OKINIPOOL added = (DB.OKINIPOOL)okiniCate[no];
                    okiniCateH.Remove(added.name);
                    okiniCate.RemoveAt(no);
                }
            }
            /// <summary>
            /// トピを移動する
            /// </summary>
            /// <param name="o">トピ元番号</param>
            /// <param name="n">トピ先番号</param>
            public void moveTP(int o, int n)
            {
                // moveTP removes pool o and reinserts it at o + n - 1 for n >= 0, or at o + n for
                // n < 0, wrapping below 0 to the last index and at or past the end to 0. Example:
                // for [a,b,c,d], moveTP(1, 2) gives index 2, so [a,c,b,d].
                DB.OKINIPOOL d = (DB.OKINIPOOL)okiniCate[o];
                okiniCate.RemoveAt(o);
                int nn = o;
                if (n >= 0)
                {
                    nn += n - 1;
                }
                else
                {
                    nn += n;
                }
                if (nn < 0)
                {
                    // The wrap uses the list after removal. Example: moveTP(0, -1) on four pools
                    // gives -1, which becomes index 2 of [b,c,d], so [b,c,a,d].
                    nn = okiniCate.Count - 1;
                }
                if (nn >= okiniCate.Count)
                {
                    nn = 0;
                }
                okiniCate.Insert(nn, d);
            }
            /// <summary>
            /// 板を移動する
            /// </summary>
            /// <param name="o">移動元</param>
            /// <param name="n">移動先</param>
            public void moveBD(int o,int n)
            {
                // moveBD uses the same offset and wrap arithmetic as moveTP on the pool list.
                DB.OKINIPOOL d = (DB.OKINIPOOL)okiniCate[o];
                okiniCate.RemoveAt(o);
                int nn = o;
                if (n >= 0)
                {
                    nn += n-1;
                }
                else
                {
                    nn += n;
                }
                if (nn < 0)
                {
                    nn = okiniCate.Count - 1;
                }
                if (nn >= okiniCate.Count)
                {
                    nn = 0;
                }
                okiniCate.Insert(nn, d);
            }
            /// <summary>
            /// URLを復元する
            /// </summary>
            public void recoveURL()
            {
                // Every entry in every pool gets its url from the board list by category and board
                // name, "" when not found; each pool has its own try block, and the file is saved
                // afterwards.
                foreach (DB.OKINIPOOL okpf in okiniCate)
                {
                    try
                    {
                        foreach (DB.OkiniData okdata in okpf.okiniPL)
                        {
                            okdata.url = parent.bbsDb.getBDurl(okdata.category, okdata.board);
                        }
                    }
                    catch
                    {
                    }
                }
                save();
            }
            /// <summary>
            /// おきにいりをセーブする
            /// </summary>
            public void save()
            {
                StreamWriter appsw = null;
                StringBuilder xx = new StringBuilder();
                try
                {
                    // Before overwriting, okiniList.dat is copied to okiniList.dat.bak when its
                    // last write is more than 12 hours old. Example: written 13 hours ago, it is
                    // copied first; written 2 hours ago, the old backup stays.
                    string dataf = AppStatus.programDir + "\\okiniList.dat";
                    if (System.IO.File.Exists(dataf))
                    {
                        DateTime dt = System.IO.File.GetLastWriteTime(dataf);
                        if ((DateTime.Now - dt).TotalHours > 12)
                        {
                            System.IO.File.Copy(dataf, AppStatus.programDir + "\\okiniList.dat.bak", true);
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // Each pool is written as a header line, name + tab + the flag as "True" or
                    // "False", followed by one seven-field line per item (type, category, board,
                    // title, filename, url, jyunkaiFlg), with CRLF line ends.
                    foreach (DB.OKINIPOOL okpf in okiniCate)
                    {
                        try
                        {
                            xx.Append(okpf.name + "\t" + okpf.jyunkaiFlg.ToString() + "\r\n");
                            foreach (DB.OkiniData okdata in okpf.okiniPL)
                            {
                                xx.Append(okdata.type + "\t" + okdata.category + "\t" + okdata.board + "\t" + okdata.title + "\t" + okdata.filename + "\t" + okdata.url + "\t" + okdata.jyunkaiFlg + "\r\n");
                            }
                        }
                        catch
                        {
                        }
                    }
                    // If createFile returns null, the Write call throws, the catch swallows it,
                    // and the file is not written.
                    appsw = FileLib.createFile(AppStatus.programDir, "okiniList.dat");
                    appsw.Write(xx.ToString());
                }
                catch
                {
                }
                finally
                {
                    if (appsw != null)
                        appsw.Close();
                }
            }
            /// <summary>
            /// おきにいり読み込み
            /// </summary>
            public void load()
            {
                StreamReader jyunkai = null;
                string[] sp2;
                bool dfFlg = false;
                DB.OKINIPOOL okpf = null;
                string dataf;
                // load rebuilds all pools from the file, so both the list and the lookup are
                // cleared first.
                okiniCate.Clear();
                okiniCateH.Clear();
                // Seeds a first pool with jyunkaiFlg false, and in the other mode also a second
                // pool with true, so okiniCate[0] and okiniCate[1] exist for the fallback paths
                // below.
                if (AppStatus.useOkiniCate)
                {
                    add("板",false);
                }
                else
                {
                    add("板",false);
                    add("おきにいり", true);
                }
                // okiniAddTop is turned off while loading so items are appended in file order;
                // with it on, every list would come back reversed. The finally block restores it.
                bool nowFl = AppStatus.okiniAddTop;
                AppStatus.okiniAddTop = false;
                try
                {
                    dataf = AppStatus.programDir + "\\okiniList.dat";
                    if (System.IO.File.Exists(dataf))
                    {
                        jyunkai = FileLib.openFile(AppStatus.programDir, "\\okiniList.dat");
                        if (jyunkai != null)
                        {
                            // LF characters are removed and the text is split on CR, so CRLF text
                            // written by save splits into one entry per line.
                            string[] lines = jyunkai.ReadToEnd().Replace("\n", "").Split('\r');
                            // The reader is closed right after reading and set to null, so the
                            // finally block does not close it a second time.
                            jyunkai.Close();
                            jyunkai = null;
                            if (AppStatus.useOkiniCate)
                            {

                                foreach (string okiLine in lines)
                                {
                                    try
                                    {
                                        if (okiLine != "")
                                        {
                                            sp2 = okiLine.Split('\t');
                                            // A two-field line is a pool header. An empty flag
                                            // reuses the first pool (or creates one if there is
                                            // none); otherwise the pool is found or created by
                                            // name with the flag parsed by Convert.ToBoolean.
                                            // Example: "A\tFalse" selects pool A with flag false.
                                            if (sp2.Length == 2)
                                            {
                                                if (sp2[1] == "")
                                                {
                                                    if (okiniCate.Count == 0)
                                                    {
                                                        okpf = add("おきにいり", true);
                                                    }
                                                    else
                                                    {
                                                        okpf = (DB.OKINIPOOL)okiniCate[0];
                                                    }
                                                }
                                                else
                                                {
                                                    okpf = add(sp2[0], Convert.ToBoolean(sp2[1]));
                                                }
                                            }
                                            else if (sp2.Length > 5)
                                            {
                                                // An item line before any header sets dfFlg, and
                                                // from then on items are sent by type: "1" to
                                                // okiniCate[0] and anything else to okiniCate[1].
                                                // Example: a file with no header lines puts every
                                                // board in the first pool and every thread in the
                                                // second.
                                                if (okpf == null)
                                                {
                                                    dfFlg = true;
                                                    add("おきにいり", true);
                                                }
                                                if (dfFlg)
                                                {
                                                    if (sp2[0] == "1")
                                                    {
                                                        okpf = (DB.OKINIPOOL)okiniCate[0];
                                                    }
                                                    else
                                                    {
                                                        okpf = (DB.OKINIPOOL)okiniCate[1];
                                                    }
                                                }
                                                if (sp2[0] == "1")
                                                {
                                                    DB.OkiniData d = null;
                                                    d = new DB.OkiniData();
                                                    d.type = "1";
                                                    d.category = sp2[1];
                                                    d.board = sp2[2];
                                                    d.title = sp2[3];
                                                    d.filename = sp2[4];
                                                    d.url = sp2[5];
                                                    // The seventh field is optional, so lines without
                                                    // jyunkaiFlg keep its default of "".
                                                    if (sp2.Length > 6)
                                                    {
                                                        d.jyunkaiFlg = sp2[6];
                                                    }
                                                    // OKINIPOOL.add(OkiniData) returns the stored entry
                                                    // when the key already exists, so a repeated line
                                                    // does not add a second item.
                                                    okpf.add(d);
                                                }
                                                else if (sp2[0] == "2")
                                                {
                                                    DB.OkiniData d = null;
                                                    d = new DB.OkiniData();
                                                    d.type = "2";
                                                    d.category = sp2[1];
                                                    d.board = sp2[2];
                                                    d.title = sp2[3];
                                                    d.filename = sp2[4];
                                                    d.url = sp2[5];
                                                    if (sp2.Length > 6)
                                                    {
                                                        d.jyunkaiFlg = sp2[6];
                                                    }
                                                    okpf.add(d);
                                                    // ここでtopiに依存関係を持たせている
                                                    DB.TopicData topi = null;
                                                    // Thread entries are linked to a TopicData: the
                                                    // Topics is found or read from the board's files,
                                                    // else created, and the thread is found by filename
                                                    // or created.
                                                    DB.Topics tps = parent.topicDB.get(d.category, d.board, d.url);
                                                    if (tps != null)
                                                    {
                                                        topi = tps.get(d.category, d.board, d.filename);
                                                        if (topi == null)
                                                        {
                                                            topi = tps.add(d.filename, d.title);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tps = parent.topicDB.add("", d.url, d.category, d.board);
                                                        topi = tps.add(d.filename, d.title) ;
                                                    }
                                                    d.topi = topi;
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else
                            {
                                // In this mode no header lines are used: type "1" items go to the
                                // first seeded pool and type "2" to the second, and two-field
                                // lines fail the more-than-five check and are skipped.
                                DB.OKINIPOOL tbp = get("板");
                                DB.OKINIPOOL obp = get("おきにいり");
                                foreach (string okiline in lines)
                                {
                                    try
                                    {
                                        if (okiline != "")
                                        {
                                            sp2 = okiline.Split('\t');
                                            if (sp2.Length > 5)
                                            {
                                                if (sp2[0] == "1")
                                                {
                                                    DB.OkiniData d = null;
                                                    d = new DB.OkiniData();
                                                    d.type = "1";
                                                    d.category = sp2[1];
                                                    d.board = sp2[2];
                                                    d.title = sp2[3];
                                                    d.filename = sp2[4];
                                                    d.url = sp2[5];
                                                    if (sp2.Length > 6)
                                                    {
                                                        d.jyunkaiFlg = sp2[6];
                                                    }
                                                    tbp.add(d);

                                                }
                                                else if (sp2[0] == "2")
                                                {
                                                    DB.OkiniData d = null;
                                                    d = new DB.OkiniData();
                                                    d.type = "2";
                                                    d.category = sp2[1];
                                                    d.board = sp2[2];
                                                    d.title = sp2[3];
                                                    d.filename = sp2[4];
                                                    d.url = sp2[5];
                                                    if (sp2.Length > 6)
                                                    {
                                                        d.jyunkaiFlg = sp2[6];
                                                    }
                                                    // Thread items go to the second seeded pool and are
                                                    // linked to a TopicData the same way as in the other
                                                    // mode.
                                                    obp.add(d);
                                                    // ここでtopiに依存関係を持たせている
                                                    DB.TopicData topi = null;
                                                    DB.Topics tps = parent.topicDB.get(d.category, d.board, d.url);
                                                    if (tps != null)
                                                    {
                                                        topi = tps.get(d.category, d.board, d.filename);
                                                        if (topi == null)
                                                        {
                                                            topi = tps.add(d.filename, d.title);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tps = parent.topicDB.add("", d.url, d.category, d.board);
                                                        topi = tps.add(d.filename, d.title);
                                                    }
                                                    d.topi = topi;
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only file-level failures reach this message box; failures on single lines
                    // are swallowed by the per-line catch, and reading goes on with the next line.
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    AppStatus.okiniAddTop = nowFl;
                    if (jyunkai != null)
                        jyunkai.Close();
                }
            }
        }

        /// <summary>
        /// おきにいりボードプール
        /// </summary>
        public class OKINIPOOL
        {
            public DB parent;
            /// <summary>
            /// おきにいり名
            /// </summary>
            public string name = "";
            /// <summary>
            /// 巡回フラグ
            /// </summary>
            public bool jyunkaiFlg = true;
            /// <summary>
            /// おきにいりプール
            /// </summary>
            public List<OkiniData> okiniPL = new List<OkiniData>();
            /// <summary>
            /// お気に入りプールのキーからお気に入りデータを引く辞書
            /// </summary>
            public Dictionary<string, DB.OkiniData> okiniPLDB = new Dictionary<string, DB.OkiniData>();

            /// <summary>
            /// おきにいりにデータを追加します
            /// </summary>
            /// <param name="okini">追加するデータ</param>
            /// <returns>おきにいりのデータ</returns>
            public DB.OkiniData add(DB.OkiniData okini)
            {
               try
               { 
                    // The key is type + board + category + filename joined with no separator.
                    // Example: type "2", board "news", category "C", filename "f" give "2newsCf".
                    // When the key is present, the stored entry is returned and the argument is
                    // not added.
                    if (okiniPLDB.ContainsKey(okini.type + okini.board + okini.category + okini.filename))
                    {
                        return okiniPLDB[okini.type + okini.board + okini.category + okini.filename];
                    }
               }
               catch
               {
               }
                // okiniAddTop decides whether new items go to the front or the end of okiniPL; the
                // key dictionary does not depend on the position.
                if (AppStatus.okiniAddTop == true)
                {
                    okiniPL.Insert(0, okini);
                }
                else
                {
                    okiniPL.Add(okini);
                }
                okiniPLDB[okini.type + okini.board + okini.category + okini.filename] = okini;
                return okini;
            }
            /// <summary>
            /// おきにいりにスレを追加します
            /// </summary>
            /// <param name="topi">追加するデータ</param>
            /// <returns>おきにいりに追加したデータ</returns>
            public DB.OkiniData add(DB.TopicData topi)
            {
                // The key is built from the thread's parent board and id in the same order as
                // add(OkiniData), so both overloads detect the same duplicates.
                if (okiniPLDB.ContainsKey("2" + topi.parent.boardname + topi.parent.category + topi.id))
                {
                    return okiniPLDB["2" + topi.parent.boardname + topi.parent.category + topi.id];
                }
                DB.OkiniData okini = new OkiniData();
                okini.type = "2";
                okini.category = topi.parent.category;
                okini.board = topi.parent.boardname;
                okini.title = topi.title;
                okini.filename = topi.id;
                okini.url = topi.parent.url;
                okini.topi = topi;
                if (AppStatus.okiniAddTop == true)
                {
                    okiniPL.Insert(0, okini);
                }
                else
                {
                    okiniPL.Add(okini);
                }
                okiniPLDB[okini.type + okini.board + okini.category + okini.filename] = okini;
                return okini;
            }
            /// <summary>
            /// おきにいりにボードを追加します
            /// </summary>
            /// <param name="cate">追加するデータ</param>
            /// <returns>おきにいりに追加したデータ</returns>
            public DB.OkiniData add(DB.CategoryData cate)
            {
                // add(CategoryData) has no duplicate check: a repeated add puts a second item in
                // okiniPL and points the key at the newest one. The url is left empty here, while
                // add(object) copies it.
                DB.OkiniData okini = new DB.OkiniData();
                okini.type = "1";
                okini.category = cate.category;
                okini.board = cate.title;
                okini.title = cate.title;
                okini.filename = "";
                okini.url = "";
                if (AppStatus.okiniAddTop == true)
                {
                    okiniPL.Insert(0, okini);
                }
                else
                {
                    okiniPL.Add(okini);
                }
                okiniPLDB[okini.type + okini.board + okini.category + okini.filename] = okini;
                return okini;
            }

            /// <summary>
            /// おきにいりにボードを追加します
            /// </summary>
            /// <param name="obj">追加するデータ</param>
            /// <returns>おきにいりに追加したデータ</returns>
            public DB.OkiniData add(object obj)
            {
                DB.OkiniData okini = null;
                // add(object) checks the runtime type: a TopicData becomes a type "2" entry with a
                // duplicate check, a CategoryData becomes a type "1" entry, and any other value,
                // including null, returns null.
                if (obj is DB.TopicData)
                {
                    if (okiniPLDB.ContainsKey("2" + ((DB.TopicData)obj).parent.boardname + ((DB.TopicData)obj).parent.category + ((DB.TopicData)obj).id))
                    {
                        return okiniPLDB["2" + ((DB.TopicData)obj).parent.boardname + ((DB.TopicData)obj).parent.category + ((DB.TopicData)obj).id];
                    }
                    okini = new OkiniData();
                    okini.type = "2";
                    okini.category = ((DB.TopicData)obj).parent.category;
                    okini.board = ((DB.TopicData)obj).parent.boardname;
                    okini.title = ((DB.TopicData)obj).title;
                    okini.filename = ((DB.TopicData)obj).id;
                    okini.url = ((DB.TopicData)obj).parent.url;
                    okini.topi = (DB.TopicData)obj;
                    if (AppStatus.okiniAddTop == true)
                    {
                        okiniPL.Insert(0, okini);
                    }
                    else
                    {
                        okiniPL.Add(okini);
                    }
                    okiniPLDB[okini.type + okini.board + okini.category + okini.filename] = okini;
                }
                else if (obj is DB.CategoryData)
                {
                    okini = new OkiniData();
                    okini.type = "1";
                    okini.category = ((DB.CategoryData)obj).category;
                    okini.board = ((DB.CategoryData)obj).title;
                    okini.title = ((DB.CategoryData)obj).title;
                    okini.filename = "";
                    okini.url = ((DB.CategoryData)obj).url;
                    if (AppStatus.okiniAddTop == true)
                    {
                        okiniPL.Insert(0, okini);
                    }
                    else
                    {
                        okiniPL.Add(okini);
                    }
                    okiniPLDB[okini.type + okini.board + okini.category + okini.filename] = okini;
                }
                return okini;
            }

            /// <summary>
            /// おきにいりからボードを削除します
            /// </summary>
            /// <param name="okini">削除するデータ</param>
            public void delete(DB.OkiniData okini)
            {
                try
                {
                    // Before an entry is removed from this pool, it is added to history table 5 of
                    // the main form's store and that table is written to disk.
                    if (okiniPLDB.ContainsKey(okini.type + okini.board + okini.category + okini.filename))
                    {
                        Form1.mainForm.BBS.historyDb.addSureHis(okini, 5, true);
                        okiniPLDB.Remove(okini.type + okini.board + okini.category + okini.filename);
                        okiniPL.Remove(okini);
                    }
                }
                catch
                {
                }
            }
            /// <summary>
            /// おきにいりからボードを削除します
            /// </summary>
            /// <param name="cate">削除するデータ</param>
            public void delete(DB.CategoryData cate)
            {
                try
                {
                    // The key is built as add(CategoryData) stores it: "1" + board + category, with an
                    // empty filename.
                    if (okiniPLDB.ContainsKey("1" + cate.title + cate.category))
                    {
                        DB.OkiniData okini = okiniPLDB["1" + cate.title + cate.category];
                        okiniPLDB.Remove("1" + cate.title + cate.category);
                        okiniPL.Remove(okini);
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// おきにいりからボードを削除します
            /// </summary>
            /// <param name="no">おきにいりの番号</param>
            public void delete(int no)
            {
                // Removes by position; the key is removed only if present, and numbers at or past
                // the end are ignored.
                if (no < okiniPL.Count)
                {
                    DB.OkiniData okini = (DB.OkiniData)okiniPL[no];
                    if (okiniPLDB.ContainsKey(okini.type + okini.board + okini.category + okini.filename))
                    {
                        okiniPLDB.Remove(okini.type + okini.board + okini.category + okini.filename);
                    }
                    okiniPL.RemoveAt(no);
                }
            }
            /// <summary>
            /// おきにいりからスレを削除します
            /// </summary>
            /// <param name="topi">トピックデータ</param>
            public void delete(DB.TopicData topi)
            {
                // Unlike delete(OkiniData), removing a thread this way does not record it in
                // history table 5.
                if (okiniPLDB.ContainsKey("2" + topi.parent.boardname + topi.parent.category + topi.id))
                {
                    DB.OkiniData okini = okiniPLDB["2" + topi.parent.boardname + topi.parent.category + topi.id];
                    okiniPLDB.Remove("2" + topi.parent.boardname + topi.parent.category + topi.id);
                    okiniPL.Remove(okini);
                }
            }
            /// <summary>
            /// スレを移動する
            /// </summary>
            /// <param name="o">移動元</param>
            /// <param name="n">移動先</param>
            public void moveTP(int o, int n)
            {
                // moveTP moves item o to o + n (both branches add n). Below 0 wraps to the last
                // index; above Count wraps to 0, while exactly Count inserts at the end. Example:
                // with five items, moveTP(3, 1) gives 4 of the four left, so the item goes last;
                // moveTP(4, 1) gives 5, which wraps to the front.
                DB.OkiniData d = (DB.OkiniData)okiniPL[o];
                okiniPL.RemoveAt(o);
                int nn = o;
                if (n >= 0)
                {
                    nn += n;
                }
                else
                {
                    nn += n;
                }
                if (nn < 0)
                {
                    nn = okiniPL.Count - 1;
                }
                if (nn > okiniPL.Count)
                {
                    nn = 0;
                }
                okiniPL.Insert(nn, d);
            }
            /// <summary>
            /// 板を移動する
            /// </summary>
            /// <param name="o">移動元</param>
            /// <param name="n">移動先</param>
            public void moveBD(int o, int n)
            {
                // moveBD uses the same arithmetic and wrap as moveTP on the item list.
                DB.OkiniData d = (DB.OkiniData)okiniPL[o];
                okiniPL.RemoveAt(o);
                int nn = o;
                if (n >= 0)
                {
                    nn += n;
                }
                else
                {
                    nn += n;
                }
                if (nn < 0)
                {
                    nn = okiniPL.Count - 1;
                }
                if (nn > okiniPL.Count)
                {
                    nn = 0;
                }
                okiniPL.Insert(nn, d);
            }
        }

        /// <summary>
        /// おきにいりのデータ
        /// </summary>
        public class OkiniData
        {
            public int st;
            /// <summary>
            /// 種別（1：板、2：スレ）
            /// </summary>
            public string type = "";
            /// <summary>
            /// カテゴリ
            /// </summary>
            public string category = "";
            /// <summary>
            /// ボード名
            /// </summary>
            public string board = "";
            /// <summary>
            /// タイトル
            /// </summary>
            public string title = "";
            /// <summary>
            /// URL
            /// </summary>
            public string url = "";
            /// <summary>
            /// ファイル名(種別スレの場合)
            /// </summary>
            public string filename = "";
            /// <summary>
            /// 巡回フラグ
            /// </summary>
            public string jyunkaiFlg = "";
            /// <summary>
            /// listItemのtagの代わりに使われている
            /// </summary>
            public DB.TopicData topi;
            
            public DB.CategoryData cate;

            /// <summary>
            /// おきにいりのデータのコンストラクタ
            /// </summary>
            public OkiniData()
            {
            }
            /// <summary>
            /// おきにいりのデータのコンストラクタ
            /// </summary>
            /// <param name="topidt">おきにいりデータ</param>
            public OkiniData(DB.TopicData topidt)
            {
                // Builds a type "2" entry from a thread: board fields come from the thread's
                // parent Topics, the filename is the thread id, and the url is the board's url.
                this.topi = topidt;
                this.type = "2";
                this.category = topidt.parent.category;
                this.board = topidt.parent.boardname;
                this.filename = topidt.id;
                this.title = topidt.title;
                this.url = topidt.parent.url;
            }
            /// <summary>
            /// おきにいりのデータのコンストラクタ
            /// </summary>
            /// <param name="Type">おきにいりの種類</param>
            /// <param name="Category">カテゴリ名</param>
            /// <param name="Board">ボード名</param>
            /// <param name="Title">タイトル</param>
            /// <param name="Filename">ファイル名</param>
            /// <param name="Url">URL</param>
            public OkiniData(string Type, string Category, string Board, string Title, string Filename, string Url)
            {
            // The parameters put Title before Filename, and each value is assigned to its own
            // field; load and saveTbl pass file fields 3 and 4 in that order.
            this.type = Type;
            this.category = Category;
            this.board = Board;
            this.filename = Filename;
            this.title = Title;
            this.url = Url;
            }
            /// <summary>
            /// おきにいりのデータのコンストラクタ
            /// </summary>
            /// <param name="Type">おきにいりの種類</param>
            /// <param name="Category">カテゴリ名</param>
            /// <param name="Board">ボード名</param>
            /// <param name="Title">タイトル</param>
            /// <param name="Filename">ファイル名</param>
            /// <param name="Url">URL</param>
            /// <param name="JyunkaiFlag">巡回フラグ</param>
            public OkiniData(string Type, string Category, string Board, string Title, string Filename, string Url, string JyunkaiFlag)
            {
            this.type = Type;
            this.category = Category;
            this.board = Board;
            this.title = Title;
            this.filename = Filename;
            this.url = Url;
            this.jyunkaiFlg = JyunkaiFlag;
            }
        }

        /// <summary>
        /// ボードデータベース
        /// </summary>
        public class BBSDB
        {
            /// <summary>
            /// ボードリスト
            /// </summary>
            public ArrayList categoryDBPool = new ArrayList();
            /// <summary>
            /// タイトルからボードリストの添字を引く辞書
            /// </summary>
            public Dictionary<string,int> categoryDBPoolKey = new Dictionary<string,int>();
            /// <summary>
            /// URLからカテゴリーデータを引く辞書
            /// </summary>
            public Dictionary<string, DB.CategoryData> categoryDBPoolKeyUB = new Dictionary<string, DB.CategoryData>();
            /// <summary>
            /// ID
            /// </summary>
            public string id = "";
            /// <summary>
            /// URL
            /// </summary>
            public string url = "";
            /// <summary>
            /// ファイルネーム
            /// </summary>
            public string filename = "";
            /// <summary>
            /// タイトル
            /// </summary>
            public string title = "";

            /// <summary>
            /// ボードデータベースのコンストラクタ
            /// </summary>
            /// <param name="Title">タイトル</param>
            public BBSDB(string Title)
            {
                // The title passed in becomes the file name prefix in save and read, giving title
                // + "Index.dat" in the log directory.
                this.title = Title;
            }
            /// <summary>
            /// ボードデータベースのアイテムを削除する
            /// </summary>
            public void clearItem()
            {
                // categoryDBPoolKeyUB is left as it is here, so getcate can still find boards by
                // url after this call; updateM clears all three collections.
                categoryDBPool.Clear();
                categoryDBPoolKey.Clear();
            }
            /// <summary>
            /// ボードデータベースのアイテムを追加する
            /// </summary>
            /// <param name="Title">タイトル</param>
            /// <returns>ボードプール</returns>
            public DB.CategoryDB add(string Title)
            {
                // categoryDBPoolKey maps a title to its index in categoryDBPool. The indexes stay
                // valid because categories are only appended, and both collections are cleared
                // together.
                DB.CategoryDB added = null;
                if (categoryDBPoolKey.ContainsKey(Title))
                {
                    added = (DB.CategoryDB)categoryDBPool[categoryDBPoolKey[Title]];
                }
                else
                {
                    added = new DB.CategoryDB(Title);
                    categoryDBPoolKey[Title] = categoryDBPool.Count;
                    categoryDBPool.Add(added);
                }
                return added;
            }
            /// <summary>
            /// ボードデータベースのアイテムを追加する
            /// </summary>
            /// <param name="item">アイテム</param>
            /// <returns>ボードプール</returns>
            public DB.CategoryDB add(string[] item)
            {
                DB.CategoryDB added = null;
                // The title is item[1], and a new CategoryDB takes id, title, filename and url
                // from item[0] to item[3], the order written by CategoryDB.getData.
                if (categoryDBPoolKey.ContainsKey(item[1]))
                {
                    added = (DB.CategoryDB)categoryDBPool[categoryDBPoolKey[item[1]]];
                }
                else
                {
                    added = new DB.CategoryDB(item);
                    categoryDBPoolKey[item[1]] = categoryDBPool.Count;
                    categoryDBPool.Add(added);
                }
                return added;
            }
            /// <summary>
            /// ボードデータベースのカテゴリを取得する
            /// </summary>
            /// <param name="url">origのURL</param>
            /// <returns>ボードプール</returns>
            public DB.CategoryData getcate(string url)
            {
                // getcate tries the url map first and then asks each category in order to match
                // the url's last path segment; the first match wins and null means no match.
                if (categoryDBPoolKeyUB.ContainsKey(url))
                {
                    return categoryDBPoolKeyUB[url];
                }
                DB.CategoryData added = null;
                foreach (DB.CategoryDB cb in categoryDBPool)
                {
                    added = cb.getCateData(url);
                    if (added != null)
                    {
                        break;
                    }
                }
                return added;
            }
            /// <summary>
            /// ボードデータベースのカテゴリを名前で取得する
            /// </summary>
            /// <param name="cate">カテゴリ名</param>
            /// <returns>ボードプール</returns>
            public DB.CategoryDB getCateN(string cate)
            {
                // A linear search by category title; returns null when none matches.
                DB.CategoryDB added = null;
                foreach (DB.CategoryDB cb in categoryDBPool)
                {
                    if (cb.title == cate)
                    {
                        added = cb;
                        break;
                    }
                }
                return added;
            }
            /// <summary>
            /// BBSDBのURLを取得する
            /// </summary>
            /// <param name="cateName">カテゴリ名</param>
            /// <param name="boardName">ボード名</param>
            /// <returns>URL</returns>
            public string getBDurl(string cateName, string boardName)
            {
                // getBDurl finds the first category titled cateName, then the first board in it
                // titled boardName, and returns that board's url, or "" when either is missing.
                DB.CategoryData cd = null;
                string hist = "";
                foreach (DB.CategoryDB bk in categoryDBPool)
                {
                    if (bk.title == cateName)
                    {
                        foreach (DB.CategoryDB kk in categoryDBPool)
                        {
                            cd = bk.getCateDataN(boardName);
                            if (cd != null)
                            {
                                hist = cd.url;
                                break;
                            }
                        }
                        break;
                    }
                }
                return hist;
            }
            /// <summary>
            /// BBSDBをアップデートする
            /// </summary>
            public void update()
            {
                // In local mode (local not 0) an update is only done while the main form's
                // updateMode is set; otherwise the call returns at once.
                if(Form1.mainForm.updateMode == false && AppStatus.local!=0)
                {
                    return;
                }
                // The http callbacks are fields reached through the type name, so registering
                // updateM and updateME here replaces whatever callbacks an earlier request had
                // set.
                http.httpTPProcStart = null;
                http.httpTPProcChk = null;
                http.httpTPProc = new http.httpProcDG(updateM);
                http.httpTPProcEnd = new http.httpProcEndDG(updateME);
                // An empty url falls back to the fixed menu address; otherwise the stored url is
                // fetched.
                if (this.url == "")
                {
                    http.getBoardList("http://menu.2ch.net/bbsmenu.html");
                }
                else
                {
                    http.getBoardList(this.url);
                }
            }

            /// <summary>
            /// BBSDBをアップデートする
            /// </summary>
            public void update2()
            {
                // update2 skips the local-mode check and the fallback address, so it needs url
                // set.
                http.httpTPProcStart = null;
                http.httpTPProcChk = null;
                http.httpTPProc = new http.httpProcDG(updateM);
                http.httpTPProcEnd = new http.httpProcEndDG(updateME);
                http.getBoardList(this.url);
            }
            /// <summary>
            /// BBSDBをアップデートする
            /// </summary>
            /// <param name="str"></param>
            public void updateM(System.Text.StringBuilder str)
            {
                // updateM rebuilds the board list from menu HTML. Text between tags collects in
                // tmp; on '<' the pending text is pushed onto the stack; on '>' the tag text is
                // examined. Bold closings start a new category and anchor closings add boards to
                // it.
                DB.CategoryDB brd = null;
                if (str.Length > 0)
                {
                    // All three collections are cleared only when text arrived, so an empty
                    // download keeps the old list.
                    this.categoryDBPool.Clear();
                    this.categoryDBPoolKey.Clear();
                    this.categoryDBPoolKeyUB.Clear();
                    StringBuilder tmp = new StringBuilder();
                    Stack stcek = new Stack();
                    int n = 0;
                    int matcTag = 0;
                    int tag = 0;
                    for (int c = 0; c < str.Length; c++)
                    {

                        // CR and LF are dropped, so text and tags can run across line breaks in
                        // the HTML.
                        switch (str[c])
                        {
                            case '<':
                                if (tmp.Length > 0)
                                {
                                    stcek.Push(tmp.ToString());
                                    tmp.Length = 0;
                                    // matcTag 1 only marks a tag start and causes no action;
                                    // matcTag 2 at '>' triggers the checks below, and '>' with an
                                    // empty tmp is ignored.
                                    matcTag = 1;
                                }
                                break;
                            case '>':
                                if (tmp.Length > 0)
                                {
                                    matcTag = 2;
                                }
                                break;
                            case '\n':
                            case '\r':
                                break;
                            default:
                                tmp.Append(str[c]);
                                break;
                        }
                        if (matcTag > 0)
                        {
                            switch (matcTag)
                            {
                                case 1:
                                //Htmの開始タグ
                                break;
                                case 2:
                                //Htmの終わりタグ
                                if (tmp.ToString() == "/A")
                                {
                                    string title = (string)stcek.Pop();
                                    string url = (string)stcek.Pop();
                                    if ((url.Length > 7) && (url.Substring(0, 7).ToLower() == "a href="))
                                    {
                                        n = url.IndexOf(' ', 14);
                                        if (n > 14)
                                        {
                                            url = url.Substring(14, n - 14);
                                        }
                                        else
                                        {
                                            url = url.Substring(14);
                                        }

                                        if (url.EndsWith("index2.html"))
                                        {
                                            // Removes the eleven characters of "index2.html" so
                                            // such links end in '/' and are treated like other
                                            // board links.
                                            url = url.Substring(0, url.Length - 11);
                                        }
                                        // Only urls ending in '/' become boards; other links are
                                        // passed over.
                                        if (url.EndsWith("/"))
                                        {
                                            try
                                            {
                                                // tag is the first '/' position. tag < Length - 1
                                                // needs a path after the host, so a bare "host/" is
                                                // skipped while "h.d/b/" (tag 3, length 6) is kept.
                                                tag = url.IndexOf('/');
                                                if (tag < url.Length - 1)
                                                {
                                                    DB.CategoryData cb = null;
                                                    n = url.IndexOf('.') + 1;
                                                    // A host without a '.' before its first '/' makes
                                                    // the length here negative; Substring throws and the
                                                    // catch below skips that link.
                                                    string stg = url.Substring(n, tag - n);
                                                    if ((stg == "2ch.net") || (stg == "bbspink.com"))
                                                    {
                                                        // Each rule adds the board only when a category has
                                                        // been seen; links before the first bold heading are
                                                        // dropped.
                                                        if (brd != null)
                                                        {
                                                            cb = brd.add(title);
                                                            cb.id = "2ch";
                                                            cb.url = url;
                                                            cb.filename = url;
                                                            cb.type = 0;
                                                        }
                                                    }
                                                    else if (stg == "machi.to")
                                                    {
                                                        if (brd != null)
                                                        {
                                                            cb = brd.add(title);
                                                            cb.id = "machi";
                                                            cb.url = url;
                                                            cb.filename = url;
                                                            cb.type = 0;
                                                        }
                                                    }
                                                    else if (url.StartsWith("jbbs.livedoor.jp"))
                                                    {
                                                        if(brd != null)
                                                        {
                                                            cb = brd.add(title);
                                                            cb.id = "jbbs";
                                                            cb.url = url;
                                                            cb.filename = url;
                                                            cb.type = 0;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (brd != null)
                                                        {
                                                            cb = brd.add(title);
                                                            cb.id = "c2ch";
                                                            cb.url = url;
                                                            cb.filename = url;
                                                            cb.type = 0;
                                                        }
                                                    }

                                                    if (cb != null)
                                                    {
                                                        // Boards are keyed by the url after the scheme was
                                                        // removed, which is the form getcate and readN look
                                                        // up.
                                                        categoryDBPoolKeyUB[url] = cb;
                                                    }

                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                else if (tmp.ToString().ToLower() == "/b")
                                {
                                    // A closing bold tag turns the popped text into a category
                                    // (found or created), and later links are added to it.
                                    // Example: <B>News</B> makes category "News" current.
                                    brd = add((string)stcek.Pop());
                                }
                                else
                                {
                                    // Other tags are pushed as text so that an anchor's opening
                                    // tag sits under its link text when "/A" arrives.
                                    stcek.Push(tmp.ToString());
                                    tmp.Length = 0;
                                }
                                tmp.Length = 0;
                                break;
                            }
                            matcTag = 0;
                        }

                    }
                }
                
                // readN is called even when str was empty, so the index files are added on top of
                // the old list in that case.
                readN();
            }
            /// <summary>
            /// BBSのアップデートを終了する
            /// </summary>
            public void updateME()
            {
                // The list is saved only when it has categories, so an empty result does not
                // overwrite the saved index.
                if (categoryDBPool.Count > 0)
                {
                    save();
                }

                Form1.mainForm.updateMode = false;
                // The main form's update flag is cleared and its board list redrawn whether or not
                // the download produced anything.
                Form1.mainForm.updateBoardListMM();
                DelGe.LBL_setTxt(Form1.mainForm.label3, "");
            }
            /// <summary>
            /// BBSのアイテムをセーブします
            /// </summary>
            public void save()
            {
                StreamWriter appsw = null;
                try
                {
                    AppStatus.appLog.Append("ボードリスト保存\r\n");
                    // Each category is written as its four getData fields, then each of its type 0
                    // boards as a tab followed by four fields, which splits into five fields when
                    // read. Type 1 boards from readN are left out because readN reloads them from
                    // their own files.
                    appsw = FileLib.createFile(FileLib.logdir(AppStatus.logDir),title+"Index.dat");
                    if (appsw != null)
                    {
                        foreach(DB.CategoryDB cd in categoryDBPool)
                        {
                            appsw.WriteLine(cd.getData());
                            foreach(DB.CategoryData cdt in cd.CategoryDataPool)
                            {
                                if (cdt.type == 0)
                                {
                                    appsw.WriteLine("\t" + cdt.getData());
                                }
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    AppStatus.appLog.Append("ボードリスト保存エラー：" + ex.Message + "\r\n");
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    if (appsw != null)
                        appsw.Close();
                }
            }
            /// <summary>
            /// BBSのアイテムをオープンします
            /// </summary>
            public void read()
            {
                StreamReader appsw = null;
                DB.CategoryDB stg = null;
                try
                {
                    appsw = FileLib.openFile(FileLib.logdir(AppStatus.logDir), title + "Index.dat");
                    if (appsw != null)
                    {
                        string[] lines = appsw.ReadToEnd().Replace("\r\n", "\n").Split('\n');
                        string[] elements;
                        DB.CategoryData cb;
                        foreach (string line in lines)
                        {
                            elements = line.Split('\t');
                            // Four fields make a category line. Five fields make a board line
                            // under the last category: element 2 is the title, element 3 becomes
                            // url and the key in categoryDBPoolKeyUB, and element 4 becomes
                            // filename.
                            if (elements.Length == 4)
                            {
                                stg = this.add(elements);
                            }
                            else if (elements.Length == 5)
                            {
                                // Board lines before any category line are skipped, and every
                                // board read here gets the id "2ch".
                                if (stg != null)
                                {
                                    cb = stg.add(elements[2]);
                                    cb.id = "2ch";
                                    cb.url = elements[3];
                                    cb.filename = elements[4];
                                    categoryDBPoolKeyUB[elements[3]] = cb;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    if (appsw != null)
                        appsw.Close();
                }
            }
            /// <summary>
            /// BBSのアイテムをオープンします
            /// </summary>
            public void readN()
            {
                StreamReader appsw = null;
                string line;
                DB.CategoryDB stg = null;
                try
                {
                    // Reads every file in the log directory whose name matches "B*Index.dat", in
                    // the order Directory.GetFiles returns them.
                    string[] dir = Directory.GetFiles(FileLib.logdir(AppStatus.logDir),"B*Index.dat");
                    if(dir != null)
                    {
                        if (dir.Length > 0)
                        {

                            foreach (string dx in dir)
                            {
                                try
                                {
                                    try
                                    {
                                        if (System.IO.File.Exists(dx))
                                        {
                                            appsw = null;
                                            appsw = new StreamReader(dx, Encoding.Default);
                                            if (appsw != null)
                                            {
                                                while (appsw.Peek() != -1)
                                                {
                                                    line = appsw.ReadLine();
                                                    string[] elements = line.Split('\t');
                                                    if (elements.Length == 4)
                                                    {
                                                        stg = this.add(elements);
                                                    }
                                                    else if (elements.Length == 5)
                                                    {
                                                        if (stg != null)
                                                        {
                                                            elements[3] = Regex.Replace(elements[3], @"^http://", "");
                                                            elements[4] = Regex.Replace(elements[4], @"^http://", "");
                                                            // Characters not allowed in Windows file names are
                                                            // replaced with full-width forms. The board title
                                                            // becomes the board folder name under the category
                                                            // folder in the log directory, and that path would
                                                            // fail with the original characters.
                                                            elements[2] = elements[2].Replace('*', '＊');
                                                            elements[2] = elements[2].Replace('\\', '￥');
                                                            elements[2] = elements[2].Replace('/', '／');
                                                            elements[2] = elements[2].Replace('?', '？');
                                                            elements[2] = elements[2].Replace('\"', '”');
                                                            elements[2] = elements[2].Replace(':', '：');
                                                            elements[2] = elements[2].Replace('|', '｜');
                                                            elements[2] = elements[2].Replace('<', '＜');
                                                            elements[2] = elements[2].Replace('>', '＞');
                                                            DB.CategoryData cb = stg.add(elements[2]);
                                                            // The id comes from the file in lower case, and type
                                                            // 1 marks the board so save leaves it out.
                                                            cb.id = elements[1].ToLower();
                                                            cb.url = elements[3];
                                                            cb.filename = elements[4];
                                                            cb.type = 1;
                                                            categoryDBPoolKeyUB[elements[3]] = cb;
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
                                finally
                                {
                                    // Each file is closed and the reader cleared in its own
                                    // finally block, so a bad file does not stop the next one.
                                    if (appsw != null)
                                        appsw.Close();
                                    appsw = null;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }

        }
        /// <summary>
        /// ボードプールデータベース
        /// </summary>
        public class CategoryDB
        {
            /// <summary>
            /// ID
            /// </summary>
            public string id = "";
            /// <summary>
            /// タイトル
            /// </summary>
            public string title = "";
            /// <summary>
            /// ファイル名
            /// </summary>
            public string filename = "";
            /// <summary>
            /// URL
            /// </summary>
            public string url = "";
            /// <summary>
            /// ボードプールデータ
            /// </summary>
            public ArrayList CategoryDataPool = new ArrayList();

            /// <summary>
            /// ボードプールデータを引く辞書
            /// </summary>
            public Dictionary<string, int> CategoryDataPoolKey = new Dictionary<string, int>();



            /// <summary>
            /// ボードプールデータベースのコンストラクタ
            /// </summary>
            /// <param name="Title">ボードプールのタイトル</param>
            public CategoryDB(string Title)
            {
                // A category built from a title alone has empty id, filename and url.
                this.title = Title;
            }
            /// <summary>
            /// ボードプールデータベースのコンストラクタ
            /// </summary>
            /// <param name="item">ボードプールの配列</param>
            public CategoryDB(string[] item)
            {
                // Field order id, title, filename, url is the order getData writes.
                this.id = item[0];
                this.title = item[1];
                this.filename = item[2];
                this.url = item[3];
            }
            /// <summary>
            /// ボードプールの配列を返します
            /// </summary>
            /// <returns></returns>
            public string getData()
            {
                // read relies on four tab fields here to tell category lines from board lines.
                return this.id + "\t" + this.title + "\t" + this.filename + "\t" + this.url;
            }
            /// <summary>
            /// ボードデータを取得する
            /// </summary>
            /// <param name="url">URL</param>
            /// <returns>ボードデータ</returns>
            public DB.CategoryData getCateData(string url)
            {
                DB.CategoryData grd = null;
                // The greedy .* leaves the group holding the last path segment with its slashes.
                // Example: "h.d/news/" gives "/news/", and the first board whose url ends with it
                // is returned; a url not ending in '/' does not match and returns null.
                Match mt = Regex.Match(url, @".*(/.+?/)$");
                if (mt.Success)
                {
                    foreach (DB.CategoryData cd in CategoryDataPool)
                    {
                        if (cd.url.EndsWith(mt.Groups[1].Value))
                        {
                            grd = cd;
                            break;
                        }
                    }
                }
                return grd;
            }
            /// <summary>
            /// ボードデータを取得する
            /// </summary>
            /// <param name="borde">ボード名</param>
            /// <returns>ボードデータ</returns>
            public DB.CategoryData getCateDataN(string borde)
            {
                // Matches on the board's title, which is the name histories and pools store in
                // their board field.
                DB.CategoryData rcd = null;
                foreach (DB.CategoryData cd in CategoryDataPool)
                {
                    if (cd.title == borde)
                    {
                        rcd = cd;
                        break;
                    }
                }
                return rcd;
            }
            /// <summary>
            /// ボードデータを追加する
            /// </summary>
            /// <param name="Title">ボードデータのタイトル</param>
            /// <returns>ボードデータ</returns>
            public DB.CategoryData add(string Title)
            {
                // add(string) has no duplicate check; the key map points at the newest board with
                // that title, and category is set to this category's title.
                DB.CategoryData ccd = new DB.CategoryData();
                ccd.title = Title;
                ccd.category = title;
                CategoryDataPoolKey[Title] = CategoryDataPool.Count;
                CategoryDataPool.Add(ccd);
                return ccd;
            }
            /// <summary>
            /// ボードデータを追加する
            /// </summary>
            /// <param name="item">ボードデータの配列</param>
            /// <returns>ボードデータ</returns>
            public DB.CategoryData add(string[] item)
            {
                // Reads url from item[2] and filename from item[3], and sets category to this
                // category's title.
                DB.CategoryData ccd = new DB.CategoryData();
                ccd.id = item[0];
                ccd.title = item[1];
                ccd.url = item[2];
                ccd.filename = item[3];
                ccd.category = title;
                CategoryDataPoolKey[item[1]] = CategoryDataPool.Count;
                CategoryDataPool.Add(ccd);
                return ccd;
            }

        }
        /// <summary>
        /// ボードプールのデータ
        /// </summary>
        public class CategoryData
        {
            /// <summary>
            /// 1：おきにいり専用
            /// </summary>
            public int type = 0;
            /// <summary>
            /// ID
            /// </summary>
            public string id = "";
            /// <summary>
            /// URL
            /// </summary>
            public string url = "";
            /// <summary>
            /// ファイル名
            /// </summary>
            public string filename = "";
            /// <summary>
            /// カテゴリ
            /// </summary>
            public string category = "";
            /// <summary>
            /// タイトル
            /// </summary>
            public string title = "";

            /// <summary>
            /// ボードプールのデータのコンストラクタ
            /// </summary>
            public CategoryData()
            {
            }

            /// <summary>
            /// ボードプールのデータのコンストラクタ
            /// </summary>
            /// <param name="item">カテゴリの配列</param>
            public CategoryData(string[] item)
            {
                // Field order id, title, filename, url, the same as getData.
                this.id = item[0];
                this.title = item[1];
                this.filename = item[2];
                this.url = item[3];
            }
            /// <summary>
            /// プールのデータを返します
            /// </summary>
            /// <returns></returns>
            public string getData()
            {
                // This is the four-field text save writes after a leading tab for each board line.
                return this.id + "\t" + this.title + "\t" + this.filename + "\t" + this.url;
            }
        }

        /// <summary>
        /// トピックスデータベース
        /// </summary>
        public class TopicDB
        {
            /// <summary>
            /// トピックスのプール
            /// </summary>
            public Dictionary<string, Topics> topicDB = new Dictionary<string, Topics>();

            /// <summary>
            /// トピックスデータベースのコンストラクタ
            /// </summary>
            public TopicDB()
            {
            }
            /// <summary>
            /// トピックスをトピックスプールに追加する
            /// </summary>
            /// <param name="id">ID</param>
            /// <param name="url">URL</param>
            /// <param name="cate">カテゴリ</param>
            /// <param name="brd">ボード</param>
            /// <returns>トピックス</returns>
            public DB.Topics add(string id, string url, string cate, string brd)
            {
                // The key is category + board joined with no separator. Example: category "News",
                // board "Local" give "NewsLocal". An existing entry is returned unchanged, so id
                // and url are ignored for it.
                if (topicDB.ContainsKey(cate + brd))
                {
                    return topicDB[cate + brd];
                }
                DB.Topics added = new DB.Topics(id, url, cate, brd);
                topicDB[cate + brd] = added;
                return added;
            }
            /// <summary>
            /// トピックスをトピックスプールから取得する
            /// </summary>
            /// <param name="url">FilterURL</param>
            /// <returns>トピックス</returns>
            public DB.Topics get(string url)
            {
                // A linear scan for an exact url match; returns null when none matches.
                DB.Topics kp = null;
                foreach (string k in topicDB.Keys)
                {
                    DB.Topics tmp = (DB.Topics)topicDB[k];
                    if (tmp.url == url)
                    {
                        kp = tmp;
                        break;
                    }
                }
                return kp;
            }
            /// <summary>
            /// トピックスをトピックスプールから取得する
            /// </summary>
            /// <param name="cate">カテゴリ</param>
            /// <param name="brd">ボード</param>
            /// <param name="url"></param>
            /// <returns>トピックス</returns>
            public DB.Topics get(string cate, string brd, string url)
            {
                // Cached entries are returned first. Otherwise a board with a topicList.dat is
                // created, registered and read; failing that, a Topics is kept only when readX
                // found at least one log file, so a board with no data returns null and is scanned
                // again on the next call.
                if (topicDB.ContainsKey(cate + brd))
                {
                    return topicDB[cate + brd];
                }
                if (System.IO.File.Exists(FileLib.logdir(AppStatus.logDir) + "\\" + cate + "\\" + brd + "\\topicList.dat"))
                {
                    DB.Topics added = new DB.Topics("", url, cate, brd);
                    topicDB[cate + brd] = added;//これが先でないと永久ループ
                    added.read();
                    return added;
                }
                else
                {
                    DB.Topics added = new DB.Topics("",url,cate,brd);
                    if (added.readX())
                    {
                        topicDB[cate + brd] = added;//これが先でないと永久ループ
                        return added;
                    }
                }
                return null;
            }
            /// <summary>
            /// 過去ログにあるもののファイルパスを取得する
            /// </summary>
            /// <returns>ファイルパスのリスト</returns>
            public ArrayList allLogList()
            {
                // Collects the log path of every thread whose log file exists, in the form log
                // directory, category, board, thread id.
                ArrayList all = new ArrayList();
                foreach (string tpkey in topicDB.Keys)
                {
                    DB.Topics tp = (DB.Topics)topicDB[tpkey];
                    foreach (DB.TopicData tpd in tp.topics)
                    {
                        string td = FileLib.logdir(AppStatus.logDir) + "\\" + tp.category + "\\" + tp.boardname + "\\" + tpd.id;
                        if (System.IO.File.Exists(td))
                        {
                            all.Add(td);
                        }
                    }
                }
                return all;
            }
            /// <summary>
            /// トピリスト（過去ログにあるもの）の取得
            /// </summary>
            /// <returns>リスト</returns>
            public ArrayList allLogListDT()
            {
                // okilist marks every saved thread entry by category + board + title, so threads
                // that are also in a pool get their own icon below.
                Dictionary<string, int> okilist = new Dictionary<string, int>();
                ArrayList all = new ArrayList();
                int willNo = 0;
                foreach (DB.OKINIPOOL p in Form1.mainForm.BBS.okiniiriDb.okiniCate)
                {
                    foreach (DB.OkiniData o in p.okiniPL)
                    {
                        if (o.type == "2")
                        {
                            okilist[o.category + o.board + o.title] = 1;
                        }
                    }
                }
                foreach (string tpkey in topicDB.Keys)
                {
                    DB.Topics tp = (DB.Topics)topicDB[tpkey];
                    foreach (DB.TopicData tpd in tp.topics)
                    {
                        string td = FileLib.logdir(AppStatus.logDir) + "\\" + tp.category + "\\" + tp.boardname + "\\" + tpd.id;
                        if (System.IO.File.Exists(td))
                        {
                            WMListItem wmi = new WMListItem();
                            wmi.no = tpd.no;
                            wmi.Title = tpd.title;
                            wmi.res = tpd.res;
                            wmi.aqu = tpd.get;
                            wmi.pos = tpd.readpos.ToString();
                            wmi.power = tpd.force;
                            wmi.tag = tpd;
                            willNo = 0;
                            // The badge shows res minus resBk only when resBk is set and the
                            // result is positive. Example: res "120" and resBk "100" give "20"; an
                            // empty resBk gives no badge.
                            if (tpd.res != "")
                            {
                                willNo = Convert.ToInt32(tpd.res);
                            }
                            if (tpd.resBk != "")
                            {
                                willNo = willNo - Convert.ToInt32(tpd.resBk);
                            }
                            else
                            {
                                willNo = 0;
                            }
                            if (willNo > 0)
                            {
                                wmi.resup = willNo.ToString();
                            }
                            if (wmi.tag == null)
                            {
                                wmi.imageNo = 10;
                            }
                            else if (okilist.ContainsKey(tp.category + tp.boardname + tpd.title))
                            {
                                wmi.imageNo = 9;
                            }
                            else if (tpd.no != "")
                            {
                                if (tpd.st != 1)
                                {
                                    if (tpd.get != "")
                                    {
                                        if (tpd.res != tpd.pos.ToString())
                                        {
                                            wmi.imageNo = 6;
                                        }
                                        else
                                        {
                                            wmi.imageNo = 1;
                                        }
                                    }
                                    else
                                    {
                                        wmi.imageNo = 3;
                                    }
                                }
                                else
                                {
                                    wmi.imageNo = 2;
                                }
                            }
                            else
                            {
                                wmi.imageNo = 5;
                            }
                            all.Add(wmi);
                        }
                    }
                }
                return all;
            }
            /// <summary>
            /// 全ログから名称が一致するスレタイトルリストを抽出
            /// </summary>
            /// <param name="searchKey">検索文字</param>
            /// <returns>トピックス</returns>
            public ArrayList searchAllLogTL(string searchKey)
            {
                // Searches every cached thread title with String.IndexOf, so the match is
                // case-sensitive and uses the current culture; rows have the same ten-value layout
                // as getTopidatas(int).
                ArrayList all = new ArrayList();
                foreach (string tpkey in topicDB.Keys)
                {
                    DB.Topics tp = (DB.Topics)topicDB[tpkey];
                    foreach (DB.TopicData tpd in tp.topics)
                    {
                        if (tpd.title.IndexOf(searchKey)>=0)
                        {
                            all.Add(new object[] { tpd.no, tpd.title, tpd.res, tpd.get, tpd.pos.ToString(), tpd.st.ToString(), tpd.resBk, tpd.force, tpd.readpos.ToString(), tpd });
                        }
                    }
                }
                return all;
            }

        }
        /// <summary>
        /// トピック
        /// </summary>
        public class Topics
        {
            public bool prmUpdateFlg = false;
            /// <summary>
            /// ロードしたか
            /// </summary>
            public bool loadFlg = false;

            /// <summary>
            /// セッティングロードしたか
            /// </summary>
            public bool settingLoagFlg = false;
            /// <summary>
            /// アップデート中か
            /// </summary>
            public bool updateFlg = false;

            /// <summary>
            /// だめっぽいリスト
            /// </summary>
            private Dictionary<string, int> dutmp = new Dictionary<string, int>();
            /// <summary>
            /// ロード中の現在位置
            /// </summary>
            private int itemPosWork = 0;
            /// <summary>
            /// ロード中の現在位置
            /// </summary>
            private int strPosWork = 0;
            /// <summary>
            /// トピックの合計
            /// </summary>
            public int topicGetRecordCnt = 0;
            /// <summary>
            /// Holds the downloaded list text handed from updateMP to the worker thread; strPosWork
            /// marks how much of it has been parsed.
            /// </summary>
            private System.Text.StringBuilder topiListStr = new StringBuilder();

            /// <summary>
            /// The parse worker is static, so one thread-list parse runs at a time across all
            /// boards; non-null means busy, and updateMP drops new data while it is set.
            /// </summary>
            public static Thread TopiUpdateThread = null;
            /// <summary>
            /// The save thread is per board; save waits until it is null before starting another,
            /// so two writes of one topicList.dat do not overlap.
            /// </summary>
            public Thread topiListSaveThread = null;

            public string id = "";
            public string url = "";
            public string category = "";
            public string boardname = "";
            public string title = "";
            /// <summary>
            /// Filled from setting.txt by readSetting; update downloads that file when the value is
            /// still empty.
            /// </summary>
            public string defaultName = "";
            /// <summary>
            /// topics keeps display order and topicsTbl maps thread id to the same TopicData
            /// objects; updateM rebuilds both together.
            /// </summary>
            public List<DB.TopicData> topics = new List<DB.TopicData>();
            public Dictionary<string, DB.TopicData> topicsTbl = new Dictionary<string, DB.TopicData>();

            public Topics()
            {
            }
            /// <summary>
            /// Id and url are stored as given; category and board name together form the TopicDB
            /// key and the log folder path.
            /// </summary>
            public Topics(string Id, string Url, string Category, string Boardname)
            {
                this.id = Id;
                this.url = Url;
                this.category = Category;
                this.boardname = Boardname;
            }
            /// <summary>
            /// Finds or creates a thread by id; a new thread has empty no and res, so the list
            /// shows it with the no-number icon until a fetch lists it.
            /// </summary>
            public DB.TopicData add(string topiId, string topiTitle)
            {
                if (topicsTbl.ContainsKey(topiId))
                {
                    return topicsTbl[topiId];
                }
                DB.TopicData added = new DB.TopicData();
                added.parent = this;
                added.no = "";
                added.id = topiId;
                added.title = topiTitle;
                added.res = "";
                topics.Add(added);
                topicsTbl[topiId] = added;
                return added;
            }
            /// <summary>
            /// topitext follows the getData order, with the id first.
            /// </summary>
            public DB.TopicData add(string[] topitext)
            {
                if (topicsTbl.ContainsKey(topitext[0]))
                {
                    return topicsTbl[topitext[0]];
                }
                DB.TopicData added = new DB.TopicData(this, topitext);
                topics.Add(added);
                topicsTbl[topitext[0]] = added;
                return added;
            }
           public ArrayList getTopidatas()
           {
               // Builds one list item per thread; with viewVanishTopic off, threads with st 9 are
               // left out. Icons: empty no gets 5, st 1 gets 2, empty get gets 3, res different
               // from pos gets 6, otherwise 1.
               ArrayList rct = new ArrayList();
               int wn = 0;
               WMListItem wmi;
               if (AppStatus.viewVanishTopic == true)
               {
                   foreach (DB.TopicData td in topics)
                   {
                       wmi = new WMListItem();
                       wmi.no = td.no;
                       wmi.Title = td.title;
                       wmi.res = td.res;
                       wmi.aqu = td.get;
                       wmi.pos = td.readpos.ToString();
                       wmi.power = td.force;
                       wmi.tag = td;
                       // Reply increase since the previous fetch, shown only when positive.
                       // Example: res "50" and resBk "45" give resup "5".
                       wn = 0;
                       if (td.res != "")
                       {
                           wn = Convert.ToInt32(td.res);
                       }
                       if (td.resBk != "")
                       {
                           wn = wn - Convert.ToInt32(td.resBk);
                       }
                       else
                       {
                           wn = 0;
                       }
                       if (wn > 0)
                       {
                           wmi.resup = wn.ToString();
                       }
                       if (wmi.tag == null)
                       {
                           wmi.imageNo = 10;
                       }
                       else if (td.st.ToString() == "B")
                       {
                           wmi.imageNo = 9;
                       }
                       else if (td.no != "")
                       {
                           if (td.st != 1)
                           {
                               if (td.get != "")
                               {
                                   if (td.res != td.pos.ToString())
                                   {
                                       wmi.imageNo = 6;
                                   }
                                   else
                                   {
                                       wmi.imageNo = 1;
                                   }
                               }
                               else
                               {
                                   wmi.imageNo = 3;
                               }
                           }
                           else
                           {
                               wmi.imageNo = 2;
                           }
                       }
                       else
                       {
                           wmi.imageNo = 5;
                       }
                       rct.Add(wmi);
                   }
               }
               else
               {
                   foreach (DB.TopicData td in topics)
                   {
                       if (td.st != 9)
                       {
                           wmi = new WMListItem();
                           wmi.no = td.no;
                           wmi.Title = td.title;
                           wmi.res = td.res;
                           wmi.aqu = td.get;
                           wmi.pos = td.readpos.ToString();
                           wmi.power = td.force;
                           wmi.tag = td;
                           wn = 0;
                           if (td.res != "")
                           {
                               wn = Convert.ToInt32(td.res);
                           }
                           if (td.resBk != "")
                           {
                               wn = wn - Convert.ToInt32(td.resBk);
                           }
                           else
                           {
                               wn = 0;
                           }
                           if (wn > 0)
                           {
                               wmi.resup = wn.ToString();
                           }
                           if (wmi.tag == null)
                           {
                               wmi.imageNo = 10;
                           }
                           else if (td.st.ToString() == "B")
                           {
                               wmi.imageNo = 9;
                           }
                           else if (td.no != "")
                           {
                               if (td.st != 1)
                               {
                                   if (td.get != "")
                                   {
                                       if (td.res != td.pos.ToString())
                                       {
                                           wmi.imageNo = 6;
                                       }
                                       else
                                       {
                                           wmi.imageNo = 1;
                                       }
                                   }
                                   else
                                   {
                                       wmi.imageNo = 3;
                                   }
                               }
                               else
                               {
                                   wmi.imageNo = 2;
                               }
                           }
                           else
                           {
                               wmi.imageNo = 5;
                           }
                           rct.Add(wmi);
                       }
                   }
               }
               return rct;
           }
           public ArrayList getTopidatas(int n)
           {
               // Returns rows from index n onwards as ten-value arrays, leaving out st 9 threads
               // unless viewVanishTopic is on.
               ArrayList rct = new ArrayList();
               if (AppStatus.viewVanishTopic == true)
               {
                   for (int i = n; i < topics.Count; i++)
                   {
                       DB.TopicData td = topics[i];
                       rct.Add(new object[] { td.no, td.title, td.res, td.get, td.pos.ToString(), td.st.ToString(), td.resBk, td.force, td.readpos.ToString(),td });
                   }
               }
               else
               {
                   for (int i = n; i < topics.Count; i++)
                   {
                       DB.TopicData td = topics[i];
                       if (td.st != 9)
                       {
                           rct.Add(new object[] { td.no, td.title, td.res, td.get, td.pos.ToString(), td.st.ToString(), td.resBk, td.force, td.readpos.ToString(),td });
                       }
                   }
               }
               return rct;
           }

           public DB.TopicData get(string cate,string brd,string fn)
           {
               // The lookup uses fn alone; when nothing has been loaded yet and topicList.dat
               // exists, read runs once and the lookup is tried again.
               DB.TopicData td = null;
               if (topicsTbl.ContainsKey(fn))
               {
                   td = topicsTbl[fn];
               }
               else
               {
                 if (topicsTbl.Count < 1)
                    {
                        if (System.IO.File.Exists(FileLib.logdir(AppStatus.logDir) + "\\" + category + "\\" + boardname + "\\topicList.dat"))
                        {
                            read();
                            if (topicsTbl.ContainsKey(fn))
                            {
                                td = topicsTbl[fn];
                          }
                        }
                    }
                    
               }
               return td;
           }
           /// <summary>
           /// トピックス内情報を更新する
           /// </summary>
           public void update()
           {
               // The file is read on first use or when the list is empty, and the cached list is
               // shown before any network work.
               if((loadFlg==false)||(topics.Count==0))
               {
                   read();
               }
               if(topics.Count>0)
               {
                   ArrayList rct = getTopidatas();
                   Form1.mainForm.wmListViewX1.Data.addWMLVI(rct);
                   Form1.mainForm.wmListViewX1.setDatalength();
                   Form1.mainForm.wmListViewX1.viewUpdate();
               }

                // In local mode without updateMode, only the cached list is shown and no request
                // is made.
                if (Form1.mainForm.updateMode == false && AppStatus.local != 0)
                {
                    return;
                }
                // Every thread loses its number here; updateM numbers only the threads found in
                // the new list, so an empty number afterwards marks a thread that dropped off.
                foreach (DB.TopicData td in topics)
                {
                    td.no = "";
                }
                // Resetting both positions makes the new download parse from its start and replace
                // topics from index 0.
                updateFlg = true;
                itemPosWork = 0;
                strPosWork = 0;

                // Registers data, start, end and busy-check callbacks on the http type and names
                // this board as target before the request starts, so the callbacks are in place
                // when the request calls them.
                http.httpTPProc = new http.httpProcDG(updateMP);
                http.httpTPProcStart = new http.httpProcEndDG(updateMS);
                http.httpTPProcEnd = new http.httpProcEndDG(updateME);
                http.httpTPProcChk = new http.httpProcChkDG(updateMPChk);
                http.gtopilMtopis = this;
                http.getTopicList(this.url, this.category, this.boardname);
                // When the default-name option is on and the name is unknown, setting.txt is read
                // once per board (settingLoagFlg) and downloaded when it still gives no name.
                if (AppStatus.nondefNameChgFont)
                {
                    if (defaultName == "" && settingLoagFlg == false)
                    {
                        settingLoagFlg = true;
                        readSetting();
                        if (defaultName == "")
                        {
                            downloadData html = new downloadData();
                            html.downloadHtmlData("http://" + url.TrimEnd('/') + "/SETTING.TXT", FileLib.logdir(AppStatus.logDir) + "\\" + category + "\\" + boardname + "\\setting.txt", this);
                        }
                    }
                }
           }
           /// <summary>
           /// トピックス内情報を更新する（ローカルモードでも更新する）
           /// </summary>
            public void update2()
            {
                // update2 does the same as update but requests the list even in local mode.
                if ((loadFlg == false) || (topics.Count == 0))
                {
                    read();
                }
                if (topics.Count > 0)
                {
                    ArrayList rct = getTopidatas();
                    Form1.mainForm.wmListViewX1.Data.addWMLVI(rct);
                    Form1.mainForm.wmListViewX1.setDatalength();
                    Form1.mainForm.wmListViewX1.viewUpdate();
                }

                foreach (DB.TopicData td in topics)
                {
                    td.no = "";
                }
                updateFlg = true;
                itemPosWork = 0;
                strPosWork = 0;

                http.httpTPProc = new http.httpProcDG(updateMP);
                http.httpTPProcStart = new http.httpProcEndDG(updateMS);
                http.httpTPProcEnd = new http.httpProcEndDG(updateME);
                http.httpTPProcChk = new http.httpProcChkDG(updateMPChk);
                http.gtopilMtopis = this;
                http.getTopicList(this.url, this.category, this.boardname);
                if (AppStatus.nondefNameChgFont)
                {
                    if (defaultName == "" && settingLoagFlg == false)
                    {
                            settingLoagFlg = true;
                            readSetting();
                            if (defaultName == "")
                            {
                                downloadData html = new downloadData();
                                html.downloadHtmlData("http://" + url.TrimEnd('/') + "/SETTING.TXT", FileLib.logdir(AppStatus.logDir) + "\\" + category + "\\" + boardname + "\\setting.txt", this);
                            }

                    }
                }

            }

            /// <summary>
            /// Set while updateNsearchNsure's fetch is running, so a second call returns at once.
            /// </summary>
            public bool updateNsearchNsureFlag = false;
            private string updateNsearchNsureTitle = "";
            public void updateNsearchNsure(string title)
            {
                // A second call while one is running returns at once; the flag is cleared at the
                // end of updateNsearchNsureME.
                if (updateNsearchNsureFlag)
                {
                    return;
                }
                updateNsearchNsureFlag = true;
                updateNsearchNsureTitle = title;
                // Reads the file only when the list is empty, whereas update also reads when
                // loadFlg is false.
                if (topics.Count == 0)
                {
                    read();
                }
                foreach (DB.TopicData td in topics)
                {
                    td.no = "";
                }
                updateFlg = true;
                itemPosWork = 0;
                strPosWork = 0;
                http.httpTPProc = new http.httpProcDG(updateMP);
                http.httpTPProcStart = new http.httpProcEndDG(updateMS);
                // The end callback differs from update: updateNsearchNsureME picks the thread that
                // seems to follow the given title and leaves the list views as they are.
                http.httpTPProcEnd = new http.httpProcEndDG(updateNsearchNsureME);
                http.httpTPProcChk = new http.httpProcChkDG(updateMPChk);
                http.gtopilMtopis = this;
                http.getTopicList(this.url, this.category, this.boardname);
                if (AppStatus.nondefNameChgFont)
                {
                    if (defaultName == "" && settingLoagFlg == false)
                    {
                        settingLoagFlg = true;
                        readSetting();
                        if (defaultName == "")
                        {
                            downloadData html = new downloadData();
                            html.downloadHtmlData("http://" + url.TrimEnd('/') + "/SETTING.TXT", FileLib.logdir(AppStatus.logDir) + "\\" + category + "\\" + boardname + "\\setting.txt", this);
                        }

                    }
                }
            }
            public void updateNsearchNsureME()
            {
                int n = 0;

                // Waits up to 20 times 400 ms, about 8 seconds, for the parse worker while pumping
                // messages, then goes on whether or not it finished.
                while (TopiUpdateThread != null)
                {
                    n++;
                    Thread.Sleep(400);
                    System.Windows.Forms.Application.DoEvents();
                    if (n >= 20)
                    {
                        break;
                    }

                }
                try
                {
                    // Threads with st 10 (dropped with no log) are removed from both collections,
                    // walking backwards so removal does not shift indexes still to be visited.
                    for (int i = topics.Count - 1; i >= 0; i--)
                    {
                        if (topics[i].st == 10)
                        {
                            topicsTbl.Remove(topics[i].id);
                            topics.RemoveAt(i);
                        }
                    }
                    save();
                    int okiline=0;
                    // Takes the last run of digits that follows a non-digit and adds one. Example:
                    // "Part 41" gives 41, so okiline 42; a title whose only digits are at its
                    // start does not match.
                    Match mc2 = Regex.Match(updateNsearchNsureTitle, @".*[^0-9０-９]([0-9０-９]+).*", RegexOptions.IgnoreCase);
                    if (mc2.Success)
                    {
                        try
                        {
                            // Full-width digits are converted by their offset from the full-width
                            // zero. Example: "４１" becomes "41".
                            string mcs = Regex.Replace(mc2.Groups[1].Value, @"[０-９]", delegate(Match mw) { return ((char)('0' + (mw.Value[0] - '０'))).ToString(); });
                            okiline = (Convert.ToInt32(mcs) + 1);
                        }
                        catch
                        {
                        }
                    }
                    // A title with no number makes the search look for 2.
                    if (okiline == 0)
                    {
                        okiline = 2;
                    }
                    // Each match is a single word character of the old title; they are counted
                    // against every candidate title below.
                    MatchCollection kword = System.Text.RegularExpressions.Regex.Matches(updateNsearchNsureTitle, @"(\w)");
                    Match mc3;
                    string tmp;
                    int otmp;
                    int tmp2;
                    DB.TopicData td2 = null;
                    foreach (DB.TopicData td in topics)
                    {
                        mc3 = Regex.Match(td.title, @".*[^0-9０-９]([0-9０-９]+).*", RegexOptions.IgnoreCase);
                        if (mc3.Success)
                        {
                            try
                            {
                                tmp = Regex.Replace(mc3.Groups[1].Value, @"[０-９]", delegate(Match mww) { return ((char)('0' + (mww.Value[0] - '０'))).ToString(); });
                                otmp = Convert.ToInt32(tmp);
                                // A candidate must carry exactly the number okiline.
                                if (otmp == okiline)
                                {
                                    tmp2 = 0;
                                    foreach (Match kt in kword)
                                    {
                                        if (td.title.IndexOf(kt.Value) >= 0)
                                        {
                                            tmp2++;
                                        }
                                    }
                                    if (tmp2 > 0)
                                    {
                                        // tmp2 counts matched characters and cannot exceed
                                        // kword.Count, so the integer quotient is at least 10.
                                        // Example: 20 characters with 5 found give 40 > 4, so any
                                        // candidate sharing one character passes.
                                        if ((kword.Count) * 10 / tmp2 > 4)
                                        {
                                            td2 = td;
                                            break;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    if (td2 != null)
                    {
                        // The first passing thread in list order is stored on the main form; when
                        // none passes, liveNsure keeps its old value.
                        Form1.mainForm.liveNsure = td2;
                    }
                }
                catch
                {
                }
                // The flags are reset after the try block, so they are cleared even when the
                // search threw.
                updateNsearchNsureFlag = false;
                Form1.mainForm.updateMode = false;
                updateFlg = false;
            }
            /// <summary>
            /// トピックス内情報を更新中を確認
            /// </summary>
            /// <returns></returns>
            public bool updateMPChk()
            {
                // Reports busy while the shared parse worker is set, so the http side can tell
                // that a parse is still running.
                if (TopiUpdateThread != null)
                {
                    return true;
                }
                return false;
            }
            /// <summary>
            /// トピックス内情報を更新中
            /// </summary>
            /// <param name="str"></param>
        public void updateMP(System.Text.StringBuilder str)
        {
            // When a parse is already running, this chunk is dropped. Otherwise the buffer is
            // replaced with str and a new worker parses it from strPosWork onward.
            if (TopiUpdateThread != null)
            {
                return;
            }
            this.topiListStr.Length = 0;
            this.topiListStr.Append(str);
            Topics.TopiUpdateThread = new Thread(new ThreadStart(updateMPS));
            Topics.TopiUpdateThread.Start();
        }
        public void updateMPS()
        {
                // Runs on the worker thread: splits new text into rows, merges them with updateM,
                // and refreshes the list view when this board is shown.
                this.topicGetRecordCnt=0;
                ArrayList tlList = new ArrayList();
                this.dutmp.Clear();
                try
                {
                if ((this.topiListStr != null) && (this.topiListStr.Length > strPosWork))
                    {
                        string list = this.topiListStr.ToString(strPosWork, this.topiListStr.Length - strPosWork);
                        string[] clist = list.Split('\n');
                        if ((clist != null) && (clist.Length > 0))
                        {
                            // The format is chosen from the first line. Lines with "<>" separators
                            // are split on them; otherwise lines are split on commas and "@`" in
                            // the title field is turned back into ','. Example: "f<>T (3)" gives
                            // ["f", "T (3)"].
                            string[] citem = clist[0].Replace("<>", "\x0001").Split('\x0001');
                            if (citem.Length > 1)
                            {
                                foreach (string cd in clist)
                                {
                                    try
                                    {
                                        citem = cd.Replace("<>", "\x0001").Split('\x0001');
                                        // dutmp keeps the first row for each id in this pass, so a
                                        // repeated id later in the text is ignored.
                                        if (this.dutmp.ContainsKey(citem[0])==false)
                                        {
                                            this.dutmp[citem[0]]=0;
                                            tlList.Add(citem);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else
                            {
                                foreach (string cd in clist)
                                {
                                    try
                                    {
                                        citem = cd.Split(',');
                                        if (this.dutmp.ContainsKey(citem[0])==false)
                                        {
                                            this.dutmp[citem[0]]=0;
                                            // @`を,に戻す
                                            citem[1] = citem[1].Replace("@`", ",");
                                            tlList.Add(citem);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    // Marks the buffer as consumed, so a later updateMP call parses only text past
                    // this offset.
                    this.strPosWork = this.topiListStr.Length;
                    updateM(tlList);
                    // The list view is rebuilt only when the board shown on the main form has this
                    // url.
                    if ((Form1.mainForm.viewBoard != null) && (Form1.mainForm.viewBoard.url == url))
                    {
                        ArrayList fdt = getTopidatas();
                        Form1.mainForm.wmListViewX1.clear();
                        Form1.mainForm.wmListViewX1.Data.addWMLVI(fdt);
                        Form1.mainForm.wmListViewX1.setDatalength();
                        if (Form1.mainForm.wmListViewX1.Data.Count > 0)
                        {
                            if (Form1.mainForm.wmListViewX1.selectIndex < 0)
                            {
                                Form1.mainForm.wmListViewX1.setCursorPos(1);
                            }
                            if (Form1.mainForm.wmListViewX1.selectIndex > Form1.mainForm.wmListViewX1.Data.Count)
                            {
                                Form1.mainForm.wmListViewX1.setCursorPos(Form1.mainForm.wmListViewX1.Data.Count);
                            }
                            Form1.mainForm.wmListViewX1.viewUpdate();

                        }
                        else
                        {
                            Form1.mainForm.wmListViewX1.viewUpdate();
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    // The static worker field is cleared in finally, so updateMP, updateMPChk and
                    // the end callbacks stop waiting even after an exception.
                    Topics.TopiUpdateThread = null;
                }
                Topics.TopiUpdateThread = null;
           }

           public void updateM(ArrayList tl)
           {
               // updateM merges parsed rows into topics, keeps threads missing from the rows with
               // a status, and rebuilds topicsTbl to match.
               DB.TopicData td;
               Dictionary<string, TopicData> ntbl = new Dictionary<string, TopicData>();
               nya.http.bordtype = 0;
               System.DateTime now = System.DateTime.Parse("1970/01/01 00:00:00");
               System.TimeSpan ts = System.DateTime.Now - now;

               // nt is the local clock in seconds from 1970; each thread's age is nt minus the
               // number at the start of its id.
               double nt = ts.TotalSeconds - 32400;//ここで9時間を引いて表記と調整
               double ttt; int n; int m = 0; int n2 = 0; string ll = "";
               int itemPosInTr = 0;
               double da = 0.0;
               // Rows from itemPosWork on are removed and rebuilt from tl, and topicsTbl still
               // holds them, so known threads are found again instead of created.
               if (this.topics.Count > itemPosWork)
               {
                   this.topics.RemoveRange(itemPosWork, this.topics.Count - itemPosWork);
               }
               itemPosInTr = itemPosWork;
               foreach (string[] th in tl)
               {
                   if (th.Length > 1)
                   {
                       if (th[0] != "")
                       {
                           // A reply count in trailing parentheses, ASCII or full-width, is cut
                           // out into ll and the title is cut before '('. Example: "Topic (123)"
                           // gives title "Topic " and ll "123".
                           m = th[1].LastIndexOf('(');
                           if (m < 0)
                           {
                               m = th[1].LastIndexOf('（');
                           }
                           n2 = th[1].LastIndexOf(')');
                           if (n2 < 0)
                           {
                               n2 = th[1].LastIndexOf('）');
                           }
                           if ((m >= 0) && (n2 >= 0))
                           {
                               ll = th[1].Substring(m + 1, n2 - m - 1);
                               th[1] = th[1].Substring(0, m);
                           }
                           // Numbers count on from itemPosWork, so a later chunk continues the
                           // numbering. Example: itemPosWork 30 makes the first row of a new chunk
                           // number 31.
                           itemPosInTr++;
                           // A known thread keeps its object: the old res moves to resBk for the
                           // increase badge, st becomes 0, and the id moves to ntbl and out of
                           // topicsTbl, so topicsTbl ends holding only threads not in the rows.
                           if (topicsTbl.ContainsKey(th[0]))
                           {
                               td = topicsTbl[th[0]];
                               td.title = th[1];
                               td.no = itemPosInTr.ToString();
                               td.resBk = td.res;
                               td.res = ll;
                               td.st = 0;
                               n = td.id.IndexOf('.');
                               // The id up to its first '.' is read as the thread's start time in
                               // seconds.
                               ttt = System.Convert.ToDouble(td.id.Substring(0, n));

                               try
                               {
                                   if (ll != "")
                                   {
                                       // force is replies per day: replies times 86400 divided by
                                       // the age in seconds. Example: 120 replies at 43200 seconds
                                       // give 240, shown "240"; 30 replies at 172800 seconds give
                                       // 15, shown "15.0".
                                       da = System.Convert.ToDouble(ll) * 86400 / (nt - ttt);
                                   }
                                   else
                                   {
                                       da = 0;
                                   }
                               }
                               catch
                               {
                                   // A reply count that cannot be parsed sets res to "0".
                                   td.res = "0";
                               }
                               if (da < 100)
                               {
                                td.force = da.ToString("#0.0");
                               }
                               else
                               {
                                td.force = da.ToString("#0");
                               }
                               this.topics.Add(td);
                               ntbl[th[0]] = td;
                            topicsTbl.Remove(th[0]);
                           }
                           else
                           {
                               // A thread first seen in this fetch gets st 1, which the list shows
                               // with its own icon.
                               td = new TopicData();
                               td.parent = this;
                               td.no = itemPosInTr.ToString();
                               td.id = th[0];
                               td.title = th[1];
                               td.res = ll;
                               td.st = 1;
                               n = td.id.IndexOf('.');
                               ttt = System.Convert.ToDouble(td.id.Substring(0, n));
                               try
                               {
                                   if (ll != "")
                                   {
                                       da = System.Convert.ToDouble(ll) * 86400 / (nt - ttt);
                                   }
                                   else
                                   {
                                       da = 0;
                                   }
                               }
                               catch
                               {
                                   td.res = "0";
                               }
                               if (da < 100)
                               {
                                   td.force = da.ToString("#0.0");
                               }
                               else
                               {
                                   td.force = da.ToString("#0");
                               }
                               this.topics.Add(td);
                               ntbl[th[0]] = td;

                               topicsTbl[th[0]] = td;
                           }
                       }
                   }
               }
               // Threads left in topicsTbl were not in the rows. Any that still carry a number
               // stay in the lookup but are not added to topics again.
               if (this.topicsTbl.Count > 0)
               {
                   string dirl = FileLib.logdir(AppStatus.logDir) + "\\" + this.category + "\\" + this.boardname + "\\";
                   foreach (string tbkey in topicsTbl.Keys)
                   {
                       td = (TopicData)topicsTbl[tbkey];
                       if (td.no!="")
                       {
                           ntbl[tbkey]=td;
                           continue;
                       }
                       // datafile 0 means not yet checked: an existing log file gives st 9 and
                       // datafile 1, a missing one gives st 10 and datafile 3. Known datafile 1
                       // gives st 9, any other value gives st 10, and updateME later removes st 10
                       // threads.
                       if (td.datafile == 0)
                       {
                           if (System.IO.File.Exists(dirl + td.id))
                           {
                               td.no = "";
                               td.st = 9;
                               td.datafile = 1;
                               this.topics.Add(td);
                               ntbl[tbkey] = td;
                           }
                           else
                           {
                               td.no = "";
                               td.st = 10;
                               td.datafile = 3;
                               this.topics.Add(td);
                               ntbl[tbkey] = td;
                           }
                       }
                       else
                       {
                           if (td.datafile == 1)
                           {
                               td.no = "";
                               td.st = 9;
                               this.topics.Add(td);
                               ntbl[tbkey] = td;
                           }
                           else
                           {
                               td.no = "";
                               td.st = 10;
                               this.topics.Add(td);
                               ntbl[tbkey] = td;
                           }
                       }
                   }
               }
               // topicsTbl is replaced by ntbl, which holds every thread kept in topics, so the
               // list and the lookup stay in step, also when every listed thread was known.
               this.topicsTbl.Clear();
               this.topicsTbl = ntbl;
               // The count of processed rows becomes the start for the next chunk, so later text
               // appends rather than replaces.
               this.itemPosWork = itemPosInTr;
        }

        public void updateMS()
        {
           }
           public void updateME()
           {
                int n = 0;

                // Waits up to 9 times 800 ms, about 7 seconds, for the parse worker while pumping
                // messages, then goes on anyway.
                while (TopiUpdateThread != null)
                {
                n++;
                Thread.Sleep(800);
                System.Windows.Forms.Application.DoEvents();
                if (n >= 9)
                {
                    break;
                }

                }
                try
                {
                    try
                    {
                // Removes threads that dropped off with no log (st 10) from both collections,
                // walking backwards so indexes stay valid.
                for (int i = topics.Count - 1; i >= 0; i--)
                        {
                            if (topics[i].st == 10)
                            {
                                topicsTbl.Remove(topics[i].id);
                                topics.RemoveAt(i);
                            }
                        }
                    }
                    catch
                    {
                    }
                    // save starts the background write of topicList.dat after removal, so removed
                    // threads are not written.
                    save();
                    bool whTh = false;
                    // The connection indicator is reset only when none of the main form's crawl
                    // threads is running.
                    for (int a = 0; a < Form1.mainForm.httpJyunkaiTT.Length; a++)
                    {
                        if (Form1.mainForm.httpJyunkaiTT[a] != null)
                        {
                            whTh = true;
                        }
                    }
                    if (whTh == false)
                    {
                        DelGe.setPanelColor(Form1.mainForm.panel3, Color.DodgerBlue);
                        Form1.mainForm.connectFlg = 0;
                        Form1.mainForm.printIndicator();
                    }
                    if ((Form1.mainForm.viewBoard != null) && (Form1.mainForm.viewBoard.url == url))
                    {
                        ArrayList fdt = getTopidatas();
                        Form1.mainForm.wmListViewX1.clear();
                        Form1.mainForm.wmListViewX1.Data.addWMLVI(fdt);
                        Form1.mainForm.wmListViewX1.setDatalength();
                        if (Form1.mainForm.wmListViewX1.Data.Count > 0)
                        {
                            if (Form1.mainForm.wmListViewX1.selectIndex < 0)
                            {
                                Form1.mainForm.wmListViewX1.setCursorPos(1);
                            }
                            if (Form1.mainForm.wmListViewX1.selectIndex > Form1.mainForm.wmListViewX1.Data.Count)
                            {
                                Form1.mainForm.wmListViewX1.setCursorPos(Form1.mainForm.wmListViewX1.Data.Count);
                            }
                            Form1.mainForm.wmListViewX1.viewUpdate();

                        }
                        else
                        {
                            Form1.mainForm.wmListViewX1.view();
                        }
                    }
                    // Both list views are refreshed; the cursor is put on the first row when
                    // nothing is selected, or pulled back inside the list when the selection is
                    // past its end.
                    Form1.mainForm.updateTP2X();
                    if (Form1.mainForm.wmListViewX2.Data.Count > 0)
                    {
                        if (Form1.mainForm.wmListViewX2.selectIndex < 0)
                        {
                            Form1.mainForm.wmListViewX2.setCursorPos(1);
                            Form1.mainForm.wmListViewX2.view();
                        }
                        else
                        {
                            if (Form1.mainForm.wmListViewX2.selectIndex > Form1.mainForm.wmListViewX2.Data.Count)
                            {
                                Form1.mainForm.wmListViewX2.setCursorPos(Form1.mainForm.wmListViewX2.Data.Count);
                            }
                            Form1.mainForm.wmListViewX2.viewUpdate();
                        }
                    }
                    else
                    {
                        Form1.mainForm.wmListViewX2.view();
                    }
                }
                catch
                {
                }
                // These flags are cleared even when the refresh threw, so the next update is not
                // blocked.
                Form1.mainForm.updateMode = false;
                updateFlg = false;
            }
            /// <summary>
            /// トピックス内情報を読み込み
            /// </summary>
            public void read()
            {
                StreamReader topi = null;
                DB.TopicData dt = null;
                try
                {
                    // loadFlg is set before the file check, so a board with no file still lets
                    // save write its list later.
                    loadFlg = true;
                    string dataf = FileLib.logdir(AppStatus.logDir) + "\\" + this.category + "\\" + this.boardname + "\\topicList.dat";
                    if (System.IO.File.Exists(dataf) == true)
                    {
                        topi = FileLib.openFile(FileLib.logdir(AppStatus.logDir) + "\\" + this.category+"\\"+this.boardname,"topicList.dat");
                        if (topi != null)
                        {
                            System.Text.StringBuilder topitext = new StringBuilder();
                            topitext.Append(topi.ReadToEnd());
                            // CR is removed before splitting on LF, so CRLF files written by saveM
                            // split one thread per line.
                            topitext=topitext.Replace("\r","");
                            string[] topitexts = topitext.ToString().Split('\n');
                            string[] items;
                            foreach (string th in topitexts)
                            {
                items = th.Split('\t');
                // Threads already in topicsTbl are kept and their line skipped. The tenth and
                // eleventh fields give force and a readpos that overrides pos, in the getData
                // order.
                if (items.Length >= 7)
                {
                    if (topicsTbl.ContainsKey(items[0]) == false)
                    {
                        dt = new DB.TopicData();
                        dt.id = items[0];
                        dt.no = items[1];
                        dt.title = items[2];
                        dt.res = items[3];
                        dt.get = items[4];
                        dt.LastG = items[5];
                        dt.LastW = items[6];
                        dt.pos = dt.readpos = Convert.ToInt32(items[7]);
                        dt.size = Convert.ToInt32(items[8]);
                        dt.parent = this;
                        if (items.Length > 8)
                        {
                            dt.force = items[9];
                        }
                        if (items.Length > 9)
                        {
                            dt.readpos = Convert.ToInt32(items[10]);
                        }
                        topics.Add(dt);
                        topicsTbl[items[0]] = dt;
                    }

                }
                            }
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    if (topi != null)
                        topi.Close();
                }

                // readSetting runs after every read, so defaultName comes from setting.txt when
                // the file is there.
                readSetting();
            }
            /// <summary>
            /// 設定情報を読み込み
            /// </summary>
            public void readSetting()
            {
                StreamReader topi = null;
                bool htmlFlg = false;
                string dataf = "";
                try
                {
                    loadFlg = true;
                    dataf = FileLib.logdir(AppStatus.logDir) + "\\" + this.category + "\\" + this.boardname + "\\setting.txt";
                    if (System.IO.File.Exists(dataf) == true)
                    {
                        topi = FileLib.openFile(FileLib.logdir(AppStatus.logDir) + "\\" + this.category + "\\" + this.boardname, "setting.txt");
                        if (topi != null)
                        {
                            System.Text.StringBuilder topitext = new StringBuilder();
                            topitext.Append(topi.ReadToEnd());
                            // A file starting with '<' is treated as HTML and deleted after the
                            // reader is closed, so the next update downloads it again. An empty
                            // file throws at this index and is caught, leaving defaultName as it
                            // was.
                            if (topitext[0] == '<')
                            {
                                htmlFlg = true;
                            }
                            else
                            {
                                topitext = topitext.Replace("\r", "");
                                string[] topitexts = topitext.ToString().Split('\n');
                                string[] items;
                                foreach (string th in topitexts)
                                {
                                    if (th != "")
                                    {
                                        // Only the BBS_NONAME_NAME key is used, and the first one
                                        // found wins.
                                        items = th.Split('=');
                                        if (items[0] == "BBS_NONAME_NAME")
                                        {
                                            defaultName = items[1];
                                            break;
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
                finally
                {
                    if (topi != null)
                        topi.Close();
                }
                // The delete happens after the finally block has closed the reader, so the file is
                // no longer open.
                if (htmlFlg)
                {
                    try
                    {
                        System.IO.File.Delete(dataf);
                    }
                    catch
                    {
                    }
                }
            }
            /// <summary>
            /// トピックス内情報を旧データベースからの変換も含めて読み込み
            /// </summary>
            public bool readX()
            {
                StreamReader topi = null;
                System.Text.StringBuilder topitext = new StringBuilder();
                int fileSize = 0;
                bool rtd = false;
                string dataf = FileLib.logdir(AppStatus.logDir) + "\\" + this.category + "\\" + this.boardname;
                if (System.IO.Directory.Exists(dataf))
                {
                    // readX builds a thread list from the board's log files: each .dat other than
                    // topicList.dat whose first line has five "<>" fields with a non-empty fifth
                    // becomes a thread titled by that field.
                    string[] dir = System.IO.Directory.GetFiles(dataf, "*.dat");
                    if (dir != null)
                    {
                        if (dir.Length > 0)
                        {
                            string fname;
                            foreach (string dx in dir)
                            {
                                fname = System.IO.Path.GetFileName(dx);
                                if (fname != "topicList.dat" && (topicsTbl.ContainsKey(fname.ToLower())) == false)
                                {
                                    try
                                    {
                                        topi = FileLib.openFile(dataf, fname);
                                        if (topi != null)
                                        {
                                            topitext.Length = 0;
                                            topitext.Append(topi.ReadLine());
                                            // The file length becomes the thread's size.
                                            fileSize = (int)topi.BaseStream.Length;
                                            string[] items = topitext.ToString().Replace("<>", "\x0001").Split('\x0001');
                                            if (items.Length == 5)
                                            {
                                                if (items[4] != "")
                                                {
                                                    // The array follows the getData order: id, no,
                                                    // title, res, get, LastG, LastW, pos, size, force,
                                                    // readpos.
                                                    DB.TopicData dt = new DB.TopicData(this, new string[] { fname, "", items[4], "", "", "", "", "0", fileSize.ToString(), "0", "0" });
                                                    topics.Add(dt);
                                                    topicsTbl[fname] = dt;
                                                    rtd = true;
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    finally
                                    {
                                        if (topi != null)
                                            topi.Close();
                                        topi = null;
                                    }
                                }
                            }
                        }
                    }
                }
                // readX does not set loadFlg, so save writes nothing for such a board until read
                // or update has run.
                return rtd;
            }
            /// <summary>
            /// トピックス内情報を保存
            /// </summary>
            public void save()
            {
                // Nothing is written until the list was loaded, so an empty list never overwrites
                // the file.
                if (loadFlg == false)
                {
                    return;
                }
                // Waits for the previous save thread of this board while pumping messages, so two
                // writes of the same file never overlap.
                while (this.topiListSaveThread != null)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(500);
                }
                this.topiListSaveThread = new Thread(new ThreadStart(this.saveM));
                this.topiListSaveThread.Start();
            }
            public void saveM()
            {
                if (loadFlg == false)
                {
                    this.topiListSaveThread = null;
                    return;
                }
                System.Windows.Forms.Application.DoEvents();
                StreamWriter jyunkai = null;
                // n allows up to four attempts to create and write the file, with a 500 ms pause
                // after each failure.
                int n = 4;
                string fname = FileLib.logdir(AppStatus.logDir) + "\\" + this.category + "\\" + this.boardname + "\\topicList.dat";
                System.Text.StringBuilder tos = new StringBuilder();
                try
                {
                    // The text is taken from topics before the file is opened; an exception while
                    // building keeps the text built so far.
                    foreach (DB.TopicData td in this.topics)
                    {
                        if (td != null)
                        {
                            tos.Append(td.getData() + "\r\n");
                        }
                    }
                }
                catch
                {
                }
                System.Windows.Forms.Application.DoEvents();
                try
                {
                    AppStatus.appLog.Append("トピリスト保存：" + fname + "\r\n");
                    while (n > 0)
                    {
                    try
                    {
                        n--;
                        jyunkai = null;
                        jyunkai = FileLib.createFile(FileLib.logdir(AppStatus.logDir) + "\\" + this.category + "\\" + this.boardname, "topicList.dat");
                        if (jyunkai != null)
                        {
                                jyunkai.Write(tos);
                                // Success sets n to 0 and breaks, so no further attempts are made.
                                n = 0;
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            AppStatus.appLog.Append("トピリスト保存エラー：" + e.Message + "\r\n");
                            System.Windows.Forms.Application.DoEvents();
                            Thread.Sleep(500);
                            System.Windows.Forms.Application.DoEvents();
                        }
                        finally
                        {
                            if (jyunkai != null)
                        jyunkai.Close();
                        }
                    }
                }
                catch
                {
                }
                // Cleared at the end so a waiting save can start its own thread.
                this.topiListSaveThread = null;
            }
        }

        /// <summary>
        /// トピックスデータ
        /// </summary>
        public class TopicData
        {
            /// <summary>
            /// pos and readpos start equal when loaded; a stored readpos field overrides readpos,
            /// and the lists compare res with pos for the unread icon.
            /// </summary>
            public int pos = 0;
            public int readpos = 0;
            public int size = 0;
            /// <summary>
            /// Status set by Topics.updateM: 0 known and still listed, 1 new in the last fetch, 9
            /// dropped with a log file, 10 dropped with no log.
            /// </summary>
            public int st = 0;
            public int sMachiPos = 0;
            public DB.Topics parent;

            /// <summary>
            /// Log-file state: 0 not checked, 1 the log exists, 3 no log (set by updateM, or by
            /// deleteLog after a delete).
            /// </summary>
            public int datafile = 0;
            /// <summary>
            /// タブでボードを開いた際に戻り地点を確保しておくもの
            /// </summary>
            public int viewPosBak = 0;
            /// <summary>
            /// 少々無理やりデータを落とす
            /// </summary>
            public http2 getWebData = null;
            /// <summary>
            /// ID
            /// </summary>
            public string id = "";
            /// <summary>
            /// 通し番号/トピリストの走査中に空でなくなる
            /// </summary>
            public string no = "";
            /// <summary>
            /// タイトル
            /// </summary>
            public string title = "";
            /// <summary>
            /// レス数
            /// </summary>
            public string res = "";
            /// <summary>
            /// The res value from before the latest merge; the lists subtract it from res for the
            /// increase badge.
            /// </summary>
            public string resBk = "";
            /// <summary>
            /// レス取得数
            /// </summary>
            public string get = "";
            /// <summary>
            /// より新しいレスを取得して最後に表示していた時のレス番号を記録する
            /// </summary>
            public string LastG = "";
            /// <summary>
            /// より新しいレスを書き込んで最後に表示していた時のレス番号を記録する
            /// </summary>
            public string LastW = "";
            /// <summary>
            /// 勢い
            /// </summary>
            public string force = "0";
            public string url = "";
            public string boardname = "";
            public TopicData()
            {
            }
            public TopicData(string Title)
            {
            }
            public void close()
            {
            }
            /// <summary>
            /// ログ削除
            /// </summary>
            public void deleteLog()
            {
                try
                {
                    // Fetch state is reset before the file delete, so it is cleared even when no
                    // log file exists.
                    this.LastG = "";
                    this.resBk = "";
                    this.@get = "";
                    this.size = 0;
                    this.sMachiPos = 0;
                    string kk = FileLib.logdir(AppStatus.logDir) + "\\" + this.parent.category + "\\" + this.parent.boardname + "\\" + id;
                    if (System.IO.File.Exists(kk))
                    {
                        System.IO.File.Delete(kk);
                        // datafile becomes 3 only when a file was actually deleted, so a later
                        // merge marks the thread st 10 if it is no longer listed.
                        datafile = 3;
                    }
                }
                catch
                {
                }
            }
            /// <summary>
            /// スレ情報を返す
            /// </summary>
            /// <returns></returns>
            public string getData()
            {
                // Eleven tab fields in the order read, readX and both array constructors expect;
                // saveM writes one such line per thread.
                return this.id + "\t" + this.no + "\t" + this.title + "\t" + this.res + "\t" + this.get + "\t" + this.LastG + "\t" + this.LastW + "\t" + this.pos.ToString() + "\t" + this.size.ToString() + "\t" + this.force + "\t" + this.readpos.ToString();
            }

            /// <summary>
            /// トピックスデータのコンストラクタ
            /// </summary>
            /// <param name="items">トピックスデータ</param>
            public TopicData(string[] items)
            {
                try
                {
                    // An exception (too few fields or a non-numeric position) stops filling,
                    // keeping the fields set so far.
                    this.id = items[0];
                    this.no = items[1];
                    this.title = items[2];
                    this.res = items[3];
                    this.get = items[4];
                    this.LastG = items[5];
                    this.LastW = items[6];
                    this.pos = this.readpos = Convert.ToInt32(items[7]);
                    this.size = Convert.ToInt32(items[8]);
                    if (items.Length > 8)
                    {
                        this.force = items[9];
                    }
                    if (items.Length > 9)
                    {
                        this.readpos = Convert.ToInt32(items[10]);
                    }
                }
                catch
                {
                }

            }
            /// <summary>
            /// トピックスデータのコンストラクタ
            /// </summary>
            /// <param name="topis">トピックス</param>
            /// <param name="items">トピックスデータの配列</param>
            public TopicData(DB.Topics topis, string[] items)
            {
                try
                {
                    // Same as the array-only constructor but also sets parent, which the
                    // path-building methods need.
                    this.id = items[0];
                    this.no = items[1];
                    this.title = items[2];
                    this.res = items[3];
                    this.get = items[4];
                    this.LastG = items[5];
                    this.LastW = items[6];
                    this.pos = this.readpos = Convert.ToInt32(items[7]);
                    this.size = Convert.ToInt32(items[8]);
                    this.parent = topis;
                    if (items.Length > 8)
                    {
                        this.force = items[9];
                    }
                    if (items.Length > 9)
                    {
                        this.readpos = Convert.ToInt32(items[10]);
                    }
                }
                catch
                {
                }

            }

            public void titleRecovery()
            {
                StreamReader sr = null;
                string line = "";
                try
                {
                    // titleRecovery reads the first line of the thread's log and takes its fifth
                    // field, split on "<>" or else on commas, as the new title when that field is
                    // non-empty.
                    string dataf = FileLib.logdir(AppStatus.logDir) + "\\" + parent.category + "\\" + parent.boardname + "\\" + id;
                    sr = FileLib.openFile(dataf, "");
                    if (sr != null)
                    {
                        line = sr.ReadLine();
                    }
                }
                catch
                {
                }
                finally
                {
                    if (sr != null)
                        sr.Close();
                }
                // A missing file leaves line as "", so the title stays unchanged.
                if (line != "")
                {
                    string[] item;
                    string tmp = line.Replace("<>", "\x0001");
                    item = tmp.Split('\x0001');
                    if (item.Length > 4)
                    {
                        if (item[4] != "")
                        {
                            title = item[4];
                        }
                    }
                    else
                    {
                        item = line.Split(',');
                        if (item.Length > 4)
                        {
                            if (item[4] != "")
                            {
                                title = item[4];
                            }
                        }
                    }
                }
            }
            public void getContents()
            {
                System.Text.StringBuilder date = null;
                // getContents works only while getWebData is set; in local mode without updateMode
                // it feeds the saved log to the same callbacks a download would use, then clears
                // getWebData.
                if (getWebData != null)
                {
                    if (Form1.mainForm.updateMode == false && AppStatus.local != 0)
                    {
                        StreamReader jyunkai = null;
                        date = new StringBuilder();
                        try
                        {
                            string dataf = FileLib.logdir(AppStatus.logDir) + "\\" + this.parent.category + "\\" + this.parent.boardname + "\\" + this.id;
                            jyunkai = FileLib.openFile(dataf, "");
                            if (jyunkai != null)
                            {
                                date.Append(jyunkai.ReadToEnd());
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            if (jyunkai != null)
                                jyunkai.Close();
                        }
                        if (getWebData.httpProc != null)
                        {
                            // The log text goes through the data callback and then the end
                            // callback in the order a network fetch calls them.
                            this.getWebData.httpProc(date);
                        }
                        if (getWebData.httpProcEnd != null)
                        {
                            this.getWebData.httpProcEnd();
                        }
                        DelGe.LBL_setTxt(Form1.mainForm.label3, "");
                        getWebData = null;
                        return;
                    }
                    // Otherwise the board type is found from the board url and a one-thread update
                    // check is started through getWebData.
                    int kw = BBScheck.getBodeType(this.parent.url);
                    this.getWebData.bordtype = kw;
                    ArrayList kpl = new ArrayList();
                    kpl.Add(this);
                    this.getWebData.chkUpdate(kpl);
                }
            }
            /// <summary>
            /// ログを読み込む
            /// </summary>
            /// <returns></returns>
            public StringBuilder getContentsP()
            {
                // getContentsP returns the log text, or an empty builder when the file cannot be
                // opened or read.
                StringBuilder date = null;
                StreamReader jyunkai = null;
                date = new StringBuilder();
                try
                {
                    string dataf = FileLib.logdir(AppStatus.logDir) + "\\" + this.parent.category + "\\" + this.parent.boardname + "\\" + this.id;
                    jyunkai = FileLib.openFile(dataf, "");
                    if (jyunkai != null)
                    {
                        date.Append(jyunkai.ReadToEnd());
                    }
                }
                catch
                {
                }
                finally
                {
                    if (jyunkai != null)
                        jyunkai.Close();
                }
                return date;
            }

        }
    }
}
