/*
 * Fills the topic list (wmListViewX1) from a web search, from titles related to the open topic,
 * from saved logs or from one board, sorts it, and refreshes the counts and icons of both topic
 * lists. It also opens or deletes the selected topic's log. Opening a topic goes through the topic
 * database to find the stored TopicData, records it in the history database, empties every table
 * of wmTextViewX1 and passes the topic to its typeset data for update or redisplay. Rows handed to
 * the lists are ten-element object arrays whose last element is the TopicData kept as the item's
 * tag, and list positions are 1-based, so item access subtracts one. Shared form state ties these
 * methods together: viewBoard, viewTopi, viewTopiTSDT and the topiselWorkFlg guard. Board-list
 * changes are pushed into topics, favourites and history, then shown through a 200 ms debounce
 * timer.
 */
namespace nya
{
    using ICSharpCode.SharpZipLib.Zip;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using Microsoft.WindowsCE.Forms;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using WMListView;
    using WMTextView;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Sends a keyword search to the search service, parses each result line of the returned
        /// HTML into a topic and shows the hits in the topic list on tab 2. An empty searchWord
        /// does nothing, and an empty response leaves the list cleared.
        /// </summary>
        private void topiSearch2ch(string searchWord)
        {
            if (searchWord != "")
            {
                this.selectTab(2);
                // viewBoard is cleared because the list is about to hold results from many boards
                // rather than one board's topics.
                this.viewBoard = null;
                wmListViewX1.clear();
                this.wmListViewX1.view();
                StringBuilder strData = http.search2ch("http://find.2ch.net/", searchWord);
                ArrayList buflvi = new ArrayList();
                if (strData.Length > 0)
                {
                    string datBBS2;
                    string datURL2;
                    Match match;
                    string strTemp = strData.ToString();
                    // Parsing starts just after the first "\n<dl>\n" marker, and the +6 skips its
                    // six characters. If the marker is absent, or sits at index 0, the whole
                    // response is scanned.
                    int startNo = strTemp.IndexOf("\n<dl>\n");
                    if (startNo > 0)
                    {
                        strTemp = strTemp.Substring(startNo + 6);
                    }
                    int lineNo = 0;
                    int newLineNo = 0;
                    // Hits from boards not yet in the topic database are collected under a
                    // placeholder "temp" category and board with empty url and filename, so that
                    // dbTopics can own them.
                    DB.CategoryDB dbcategoryDB = BBS.bbsDb.@add("temp");
                    dbcategoryDB.url = "";
                    DB.CategoryData dbCategoryData = dbcategoryDB.@add("temp");
                    dbCategoryData.url = "";
                    dbCategoryData.filename = "";
                    DB.Topics dbTopics = BBS.topicDB.@add("", dbCategoryData.url, dbCategoryData.category, dbCategoryData.title);
                    // Splits the text by hand on '\n'. lineNo marks where the current line starts
                    // and newLineNo is one past its newline, so text after the last newline is
                    // never matched.
                    for (int i = 0; i < strTemp.Length; i++)
                    {
                        if (strTemp[i] == '\n')
                        {
                            newLineNo = i + 1;
                            // Matches one result line. Group 1 is the thread link, 2 its title, 3
                            // the response count, 4 the board link, 5 the board name and 6 the
                            // trailing text.
                            Match match2 = Regex.Match(strTemp.Substring(lineNo, newLineNo - lineNo), @"^<dt><a href=""([^""]+)"">([^<]*)</a> \(([0-9]+)\) - <font size=-1><a href=([^>]*)>([^<]*)</a>([^>]*)</font></dt>");
                            lineNo = newLineNo;
                            if (match2.Success)
                            {
                                match = Regex.Match(match2.Groups[1].Value, @"http://([^/]+)/test/read.cgi/([^/]+)/([^/]+)/(.*)");
                                if (match.Success)
                                {
                                    datBBS2 = match.Groups[1].Value;
                                    datURL2 = match.Groups[2].Value;
                                    DB.TopicData topicData = null;
                                    // For a known board, the stored topic with id "<key>.dat" is
                                    // reused, or added there with the search title. For an unknown
                                    // board, the topic is added to the placeholder dbTopics.
                                    DB.Topics topics = BBS.topicDB.@get(datBBS2 + "/" + datURL2 + "/");
                                    if (topics != null)
                                    {
                                        topicData = topics.@get(topics.category, topics.boardname, match.Groups[3].Value + ".dat");
                                        if (topicData == null)
                                        {
                                            topicData = topics.@add(match.Groups[3].Value + ".dat", match2.Groups[2].Value);
                                        }
                                    }
                                    else
                                    {
                                        topicData = dbTopics.@add(match.Groups[3].Value + ".dat", match2.Groups[2].Value);
                                    }
                                    if (topicData != null)
                                    {
                                        // Search data overwrites the board name, response count
                                        // and url on the topic, and force is set to "-1" for every
                                        // hit.
                                        topicData.boardname = match2.Groups[5].Value;
                                        topicData.res = match2.Groups[3].Value;
                                        topicData.url = datBBS2 + "/" + datURL2 + "/";
                                        topicData.force = "-1";
                                        // Row layout shared by every list fill in this file: no,
                                        // title, res, get, pos, st, resBk, force, readpos, then
                                        // the TopicData itself as the tag.
                                        buflvi.Add(new object[] { topicData.no,
                                            topicData.title,
                                            topicData.res,
                                            topicData.get,
                                            topicData.pos.ToString(),
                                            topicData.st.ToString(),
                                            topicData.resBk,
                                            topicData.force,
                                            topicData.readpos.ToString(),
                                            topicData });
                                    }
                                }
                            }
                        }
                    }
                    // Rows are added in one batch after parsing, and only when there is at least
                    // one hit. setDatalength must follow the add so the list knows its new size
                    // before drawing.
                    if (buflvi.Count > 0)
                    {
                        mainForm.wmListViewX1.Data.@add(buflvi);
                        mainForm.wmListViewX1.setDatalength();
                        if (mainForm.wmListViewX1.Data.Count > 0)
                        {
                            mainForm.wmListViewX1.viewUpdate();
                            // selectIndex is 1-based. A negative value moves the cursor to the
                            // first row, and a value past the end is clamped to the last row.
                            if (mainForm.wmListViewX1.selectIndex < 0)
                            {
                                mainForm.wmListViewX1.setCursorPos(1);
                            }
                            if (mainForm.wmListViewX1.selectIndex > mainForm.wmListViewX1.Data.Count)
                            {
                                mainForm.wmListViewX1.setCursorPos(mainForm.wmListViewX1.Data.Count);
                            }
                            this.wmListViewX1.view();
                        }
                        else
                        {
                            mainForm.wmListViewX1.view();
                        }
                        // DoEvents lets the UI repaint before the row buffer is released.
                        Application.DoEvents();
                        buflvi.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Event-handler wrappers like this one let menu items and buttons call the parameterless
        /// version of the same method.
        /// </summary>
        public void listSort1(object sender, EventArgs e)
        {
            this.listSort1();
        }

        /// <summary>
        /// Each listSortN passes a column number and a flag to Data.Sort: listSort1 passes 0 and
        /// true, the others pass their own number and false. The cursor is then reset to row 1,
        /// since the old position no longer points at the same topic.
        /// </summary>
        public void listSort1()
        {
            this.wmListViewX1.Data.Sort(0, true);
            mainForm.wmListViewX1.setCursorPos(1);
            this.wmListViewX1.view();
        }

        public void listSort2(object sender, EventArgs e)
        {
            this.listSort2();
        }

        public void listSort2()
        {
            this.wmListViewX1.Data.Sort(2, false);
            mainForm.wmListViewX1.setCursorPos(1);
            this.wmListViewX1.view();
        }

        public void listSort3(object sender, EventArgs e)
        {
            this.listSort3();
        }

        public void listSort3()
        {
            this.wmListViewX1.Data.Sort(3, false);
            mainForm.wmListViewX1.setCursorPos(1);
            this.wmListViewX1.view();
        }

        public void listSort4(object sender, EventArgs e)
        {
            this.listSort4();
        }

        public void listSort4()
        {
            this.wmListViewX1.Data.Sort(4, false);
            mainForm.wmListViewX1.setCursorPos(1);
            this.wmListViewX1.view();
        }

        public void listSort5(object sender, EventArgs e)
        {
            this.listSort5();
        }

        public void listSort5()
        {
            this.wmListViewX1.Data.Sort(5, false);
            mainForm.wmListViewX1.setCursorPos(1);
            this.wmListViewX1.view();
        }

        public void listSort7(object sender, EventArgs e)
        {
            this.listSort7();
        }

        public void listSort7()
        {
            this.wmListViewX1.Data.Sort(7, false);
            mainForm.wmListViewX1.setCursorPos(1);
            this.wmListViewX1.view();
        }

        public void listSort8(object sender, EventArgs e)
        {
            this.listSort8();
        }

        public void listSort8()
        {
            this.wmListViewX1.Data.Sort(8, false);
            mainForm.wmListViewX1.setCursorPos(1);
            this.wmListViewX1.view();
        }

        public void listSort9(object sender, EventArgs e)
        {
            this.listSort9();
        }

        public void listSort9()
        {
            this.wmListViewX1.Data.Sort(9, false);
            mainForm.wmListViewX1.setCursorPos(1);
            this.wmListViewX1.view();
        }

        public void listSort(int keyno)
        {
        }

        /// <summary>
        /// Left key in the topic list moves to tab 1 and focuses wmListViewX2 when it has rows,
        /// otherwise wmListViewX5. The key is marked handled even when form1KeyDelFlg is 1 and
        /// nothing else happens.
        /// </summary>
        public void topiKeyDowmLeft(KeyEventArgs e)
        {
            e.Handled = true;
            if (this.form1KeyDelFlg != 1)
            {
                this.selectTab(1, false);
                if (wmListViewX2.Data.Count > 0)
                {
                    this.wmListViewX2.Focus();
                }
                else
                {
                    wmListViewX5.Focus();
                }
            }
        }

        /// <summary>
        /// Right key moves to tab 3, leaves tab-selection mode and gives the text view focus,
        /// unless form1KeyDelFlg is 1.
        /// </summary>
        public void topiKeyDowmRight(KeyEventArgs e)
        {
            e.Handled = true;
            if (this.form1KeyDelFlg != 1)
            {
                this.selectTab(3, false);
                this.resViewTabSelMode = false;
                this.wmTextViewX1.Focus();
            }
        }

        /// <summary>
        /// Opens the topic carried by tag in the text view. e may be null when this is called
        /// outside a key event. selIndex is not read here, and mode is only passed on to
        /// historyDb.add.
        /// </summary>
        public void topiKeyDowmItemSel(KeyEventArgs e, object tag, int selIndex, int mode)
        {
            if (e != null)
            {
                e.Handled = true;
            }
            if (this.form1KeyDelFlg == 1)
            {
                return;
            }
            // topiselWorkFlg blocks a second entry while a topic is being opened. It is cleared
            // after the try block whatever happens, and any exception inside is swallowed.
            if (topiselWorkFlg)
            {
                return;
            }
            try
            {
                DB.TopicData topicData;
                DB.Topics topics;
                topiselWorkFlg = true;
                // Any stacked text viewer is closed and the current view position saved before the
                // displayed topic changes.
                if (textViewerStack.Count > 0)
                {
                    textViewerRFF(false);
                }
                midokuokiniFlg = false;
                saveViewPos(true);
                topicData = (DB.TopicData)tag;
                topics = null;
                // An empty parent category marks a topic built from search results. Its board is
                // looked up by the topic's url, a placeholder "temp" category entry is made when
                // the board is unknown, and the topic is reparented to that board's Topics.
                if (topicData.parent.category == "")
                {
                    if (topicData.url != "")
                    {
                        DB.CategoryData dbCategoryData = BBS.bbsDb.getcate(topicData.url);
                        if (dbCategoryData == null)
                        {
                            DB.CategoryDB dbcategoryDB = BBS.bbsDb.@add("temp");
                            dbcategoryDB.url = "";
                            dbCategoryData = dbcategoryDB.@add("temp");
                            dbCategoryData.url = topicData.url;
                            dbCategoryData.filename = topicData.url;
                        }
                        if (dbCategoryData != null)
                        {
                            topics = BBS.topicDB.@get(dbCategoryData.category, dbCategoryData.title, dbCategoryData.url);
                            if (topics == null)
                            {
                                topics = BBS.topicDB.@add("", dbCategoryData.url, dbCategoryData.category, dbCategoryData.title);
                            }
                            if (topics != null)
                            {
                                topicData.parent = topics;
                            }
                        }
                    }
                }
                else
                {
                    // For a topic with a real category, the stored board is looked up by category,
                    // board name and url.
                    topics = BBS.topicDB.@get(topicData.parent.category, topicData.parent.boardname, topicData.parent.url);
                }
                if (topics != null)
                {
                    // When the board holds a TopicData with the same id, that stored instance
                    // replaces the passed object, so positions are kept on one shared object.
                    // Otherwise the passed object is used.
                    topicData = topics.@get(topicData.parent.category, topicData.parent.boardname, topicData.id);
                    if (topicData == null)
                    {
                        topicData = (DB.TopicData)tag;
                    }
                }
                else
                {
                    // When no board was found, a new board entry is created and the topic is added
                    // to it. That add may return null, which the next check handles.
                    topics = BBS.topicDB.@add("", topicData.parent.url, topicData.parent.category, topicData.parent.boardname);
                    topicData = topics.@add(topicData.id, topicData.title);
                }
                if (topicData == null)
                {
                    topiselWorkFlg = false;
                }
                else
                {
                    // Records the topic in history with mode. A null result stops the open,
                    // leaving the current view as it was.
                    DB.OkiniData okiniData = BBS.historyDb.@add(topicData, mode);
                    if (okiniData == null)
                    {
                        topiselWorkFlg = false;
                    }
                    else
                    {
                        // The cursor-move stack belongs to the previously shown topic, so it is
                        // cleared only when a topic was being shown.
                        if (viewTopi != null)
                        {
                            moveCursorStack.Clear();
                        }
                        viewTopiTSDT = null;
                        viewTopi = null;
                        this.wmTextViewX1.allclear();
                        // When the default scroll setting is on, the text view's key mode is reset
                        // to it, and pictureBox6 shows image 4 for mode 0 or image 3 otherwise.
                        if (AppStatus.TopicResLRScrollDef)
                        {
                            this.wmTextViewX1.keyMode = AppStatus.TopicResLRScrollMode;
                            if (AppStatus.TopicResLRScrollMode == 0)
                            {
                                this.pictureBox6.Image = this.imageList3.Images[4];
                            }
                            else
                            {
                                this.pictureBox6.Image = this.imageList3.Images[3];
                            }
                        }
                        this.resViewTabSelMode = false;
                        this.wmTextViewX1.keyClearFlg = true;
                        this.wmTextViewX1.Focus();
                        viewTopi = topicData;
                        // The typeset width is the bitmap width minus both margins, e.g. 240 - (4
                        // + 6) = 230 pixels.
                        typesetTT.width = this.wmTextViewX1.viewBMP.Width - (this.wmTextViewX1.LeftSpace + this.wmTextViewX1.RightSpace);
                        typeset.TypesetData topiTSDT = BBS.TXDB.TSDB.get(viewTopi);
                        // All per-topic tables of the text view are emptied before the new typeset
                        // output fills them.
                        this.wmTextViewX1.resAnchorTbl.Clear();
                        wmTextViewX1.idTbl.Clear();
                        wmTextViewX1.idblkTbl.Clear();
                        this.wmTextViewX1.newText.Length = 0;
                        this.wmTextViewX1.lineTbl.Clear();
                        this.wmTextViewX1.linePosTbl.Clear();
                        this.wmTextViewX1.jumpTbl.Clear();
                        this.wmTextViewX1.MaxLine = 0;
                        this.wmTextViewX1.nameTbl.Clear();
                        this.wmTextViewX1.pictureTbl.Clear();
                        this.wmTextViewX1.AATbl.Clear();
                        // The typeset data is fetched or created, and updateMPPosKeep gets the
                        // topic's saved position. AppStatus.local == 0 selects update(); any other
                        // value redisplays existing data with reView().
                        if (topiTSDT == null)
                        {
                            topiTSDT = BBS.TXDB.TSDB.Add(topicData);
                        }
                        if (topiTSDT != null)
                        {
                            viewTopiTSDT = topiTSDT;
                            viewTopiTSDT.updateMPPosKeep = topicData.pos;
                            if (AppStatus.local == 0)
                            {
                                viewTopiTSDT.update();
                            }
                            else
                            {
                                viewTopiTSDT.reView();
                            }
                        }
                        // The history panel is refreshed only when both tabs and the panel are
                        // enabled.
                        if (AppStatus.useTab && AppStatus.HistoryPanel)
                        {
                            HisPanelUpdate();
                        }
                        selectTab(3);
                    }
                }
            }
            catch
            {
            }
            topiselWorkFlg = false;
        }

        private void relativeTopi(object sender, EventArgs e)
        {
            this.relativeTopi();
        }

        /// <summary>
        /// Shows topics related to the open one, after closing any stacked viewer and saving the
        /// view position. It does nothing when no topic is open.
        /// </summary>
        private void relativeTopi()
        {
            if (viewTopi != null)
            {
                if (textViewerStack.Count > 0)
                {
                    textViewerRFF(false);
                }
                saveViewPos(false);
                relativeTopi(viewTopi);
            }
        }

        /// <summary>
        /// Builds a related-topics list from the same board. Keywords from topi's title are matched
        /// against every other title there, and the best-scoring topics replace the list on tab 2.
        /// The list is left unchanged when no keyword or match is found.
        /// </summary>
        private void relativeTopi(DB.TopicData topi)
        {
            this.resViewTabSelMode = false;
            ArrayList arrayList = new ArrayList();
            ArrayList tag = new ArrayList();
            // Keywords are runs of at least three hiragana, three katakana, two kanji, or three
            // characters in the A-z range. For example, "Solar panel news" gives "Solar", "panel"
            // and "news".
            MatchCollection matchs = Regex.Matches(topi.title, @"([ぁ-ゔ]{3,})|([ァ-ヺ]{3,})|([㐀-龳]{2,})|([A-z]{3,})");
            if (matchs.Count > 0)
            {
                int offset;
                int l;
                int jj;
                DB.Topics parent = topi.parent;
                wmListViewX1.setCursorPos(1);
                // update2 refreshes the board's topics. The loop then waits in 200 ms steps,
                // pumping messages, until updateFlg drops, so matching runs on the refreshed list.
                parent.update2();
                while (parent.updateFlg)
                {
                    Thread.Sleep(200);
                    Application.DoEvents();
                }
                // Only the first five keywords are used.
                int num4 = matchs.Count;
                if (num4 > 5)
                {
                    num4 = 5;
                }
                
                // A topic's score is the number of keywords found as substrings of its title, e.g.
                // "Solar news today" scores 2 against the example above. Topics with an identical
                // title are skipped, those scoring 0 are dropped, and a topic whose st is 9 is
                // scored 1 however many keywords match.
                foreach (DB.TopicData topicData2 in parent.topics)
                {
                    jj = 0;
                    if (topicData2.title != topi.title)
                    {
                        for (l = 0; l < num4; l++)
                        {
                            offset = topicData2.title.IndexOf(matchs[l].Value);
                            if (offset >= 0)
                            {
                                jj++;
                            }
                        }
                        if (jj > 0)
                        {
                            if (topicData2.st == 9)
                            {
                                jj = 1;
                            }
                            arrayList.Add(new object[] { jj, topicData2 });
                        }
                    }
                }
            }
            
            if (arrayList.Count > 0)
            {
                // After sorting with cmpRT, rows are taken in order. num5 holds the score of the
                // current group and num4 counts the rows taken. A new score group is entered only
                // while fewer than five rows are taken, and one group stops after 17 rows. For
                // example, groups of 3 and 10 give 13 rows, and a single group of 20 gives 17.
                arrayList.Sort(this.cmpRT);
                int num4 = 0;
                int num5 = 0;
                IEnumerator enumerator2 = arrayList.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    object[] current = (object[])enumerator2.Current;
                    if (num5 != ((int)current[0]))
                    {
                        if (num4 >= 5)
                        {
                            break;
                        }
                        num5 = (int)current[0];
                    }
                    else if (num4 > 0x10)
                    {
                        break;
                    }
                    num4++;
                    tag.Add((DB.TopicData)current[1]);
                }
                if (tag.Count > 0)
                {
                    viewBoard = null;
                    wmListViewX1.clear();
                    foreach (DB.TopicData topi2 in tag)
                    {
                        // Rows use the same ten-field layout as the search results, with the
                        // TopicData last as the tag.
                        wmListViewX1.Data.@add(new object[] { topi2.no, topi2.title, 
                            topi2.res, topi2.get, topi2.pos.ToString(), topi2.st.ToString(), topi2.resBk, 
                            topi2.force, topi2.readpos.ToString(), topi2 });
                    }
                    wmListViewX1.setDatalength();
                    wmListViewX1.setCursorPos(1);
                    wmListViewX1.viewUpdate();
                    selectTab(2);
                }
            }
        }

        private void viewAllTopicList(object sender, EventArgs e)
        {
            this.viewAllTopicList();
        }

        /// <summary>
        /// Lists every topic with a stored log, via topicDB.allLogListDT. A null or empty result
        /// leaves an empty list with the cursor on row 1.
        /// </summary>
        private void viewAllTopicList()
        {
            this.viewBoard = null;
            wmListViewX1.clear();
            ArrayList arrayList = BBS.topicDB.allLogListDT();
            if (arrayList != null && arrayList.Count > 0)
            {
                wmListViewX1.Data.addWMLVI(arrayList);
            }
            wmListViewX1.setDatalength();
            wmListViewX1.setCursorPos(1);
            wmListViewX1.view();
        }

        /// <summary>
        /// Rebuilds menuItem4 from hisTbl2, walking from the last entry to the first, so entries
        /// are added in reverse table order. Null entries are skipped. The item text
        /// "category|board" is the key that historyList2_Click later passes to historyDb.get2.
        /// </summary>
        private void setHistoryList2()
        {
            MIclearDG clearMenuItemDG = new MIclearDG(this.MIClear);
            MIaddDG dgMIadd = new MIaddDG(this.MIadd);
            clearMenuItemDG(this.menuItem4);
            for (int listNo = BBS.historyDb.hisTbl2.Count - 1; listNo >= 0; listNo--)
            {
                DB.OkiniData okiniData = (DB.OkiniData)BBS.historyDb.hisTbl2[listNo];
                if (okiniData != null)
                {
                    MenuItem menuItem = new MenuItem();
                    menuItem.Text = okiniData.category + "|" + okiniData.board;
                    menuItem.Click += new EventHandler(this.historyList2_Click);
                    dgMIadd(this.menuItem4, menuItem);
                }
            }
        }

        /// <summary>
        /// Opens the board chosen from the history menu. The history entry is found by the menu
        /// text, the board's Topics is recorded in history again and the menu rebuilt. The list on
        /// tab 2 is then cleared and the board refreshed; exceptions from that UI work are
        /// swallowed.
        /// </summary>
        private void historyList2_Click(object sender, EventArgs e)
        {
            DB.OkiniData okini = BBS.historyDb.get2(((MenuItem)sender).Text);
            if (okini != null)
            {
                DB.Topics topics = BBS.topicDB.get(okini.category, okini.board, okini.url);
                if (topics != null)
                {
                    BBS.historyDb.add(topics);
                    this.setHistoryList2();
                    try
                    {
                        this.selectTab(2, false);
                        this.wmListViewX1.Focus();
                        this.wmListViewX1.clear();
                        this.viewBoard = topics;
                        this.wmListViewX1.setCursorPos(1);
                        topics.update();
                        this.label3.Text = "";
                    }
                    catch
                    {
                    }
                }
            }
        }

        public void cyotomi(object sender, EventArgs e)
        {
            this.cyotomi();
        }

        /// <summary>
        /// Opens the topic selected in wmListViewX1 the same way topiKeyDowmItemSel does, with
        /// three differences: history mode is 1, AppStatus.cyotomiLine is copied to the typeset
        /// data before an online update, and there is no reentry guard. It does nothing when no row
        /// is selected.
        /// </summary>
        public void cyotomi()
        {
            this.midokuokiniFlg = false;
            if (textViewerStack.Count > 0)
            {
                textViewerRFF(false);
            }
            saveViewPos(true);
            if (wmListViewX1.selectIndex > 0)
            {
                // selectIndex is 1-based, so the row sits at selectIndex - 1, and its tag is the
                // TopicData.
                DB.TopicData topi = (DB.TopicData)wmListViewX1.Data.Item(wmListViewX1.selectIndex - 1).tag;
                DB.Topics topics = BBS.topicDB.@get(topi.parent.category, topi.parent.boardname, topi.parent.url);
                if (topics != null)
                {
                    // The stored TopicData with the same id is preferred, with a fallback to the
                    // row's own tag.
                    topi = topics.@get(topi.parent.category, topi.parent.boardname, topi.id);
                    if (topi == null)
                    {
                        topi = (DB.TopicData)wmListViewX1.Data.Item(wmListViewX1.selectIndex - 1).tag;
                    }
                }
                else
                {
                    // When the board is not in the topic database, it is added and the topic
                    // created under it.
                    topics = BBS.topicDB.@add("", topi.parent.url, topi.parent.category, topi.parent.boardname);
                    topi = topics.@add(topi.id, topi.title);
                }
                if (topi != null)
                {
                    DB.OkiniData okini = BBS.historyDb.@add(topi, 1);
                    if (okini != null)
                    {
                        if (viewTopi != null)
                        {
                            moveCursorStack.Clear();
                        }
                        this.viewTopiTSDT = null;
                        this.viewTopi = null;
                        this.wmTextViewX1.allclear();
                        if (AppStatus.TopicResLRScrollDef)
                        {
                            wmTextViewX1.keyMode = AppStatus.TopicResLRScrollMode;
                            if (AppStatus.TopicResLRScrollMode == 0)
                            {
                                this.pictureBox6.Image = this.imageList3.Images[4];
                            }
                            else
                            {
                                this.pictureBox6.Image = this.imageList3.Images[3];
                            }
                        }
                        this.resViewTabSelMode = false;
                        this.wmTextViewX1.Focus();
                        this.viewTopi = topi;
                        typesetTT.width = this.wmTextViewX1.viewBMP.Width - (this.wmTextViewX1.LeftSpace + this.wmTextViewX1.RightSpace);
                        typeset.TypesetData topiTSDT = BBS.TXDB.TSDB.get(this.viewTopi);
                        this.wmTextViewX1.resAnchorTbl.Clear();
                        wmTextViewX1.idTbl.Clear();
                        wmTextViewX1.idblkTbl.Clear();
                        this.wmTextViewX1.newText.Length = 0;
                        this.wmTextViewX1.lineTbl.Clear();
                        this.wmTextViewX1.linePosTbl.Clear();
                        this.wmTextViewX1.jumpTbl.Clear();
                        this.wmTextViewX1.MaxLine = 0;
                        this.wmTextViewX1.nameTbl.Clear();
                        this.wmTextViewX1.pictureTbl.Clear();
                        this.wmTextViewX1.AATbl.Clear();
                        if (topiTSDT == null)
                        {
                            topiTSDT = BBS.TXDB.TSDB.Add(topi);
                        }
                        if (topiTSDT != null)
                        {
                            this.viewTopiTSDT = topiTSDT;
                            this.viewTopiTSDT.updateMPPosKeep = topi.pos;
                            if (AppStatus.local == 0)
                            {
                                this.viewTopiTSDT.cyotomiLine = AppStatus.cyotomiLine;
                                this.viewTopiTSDT.update();
                            }
                            else
                            {
                                this.viewTopiTSDT.reView();
                            }
                        }
                        if (AppStatus.useTab && AppStatus.HistoryPanel)
                        {
                            this.HisPanelUpdate();
                        }
                        this.selectTab(3);
                    }
                }
            }
        }

        public void importDAT(object sender, EventArgs e)
        {
            this.importDAT();
        }

        /// <summary>
        /// Reloads the board being shown: readX and save run on viewBoard, then the list is
        /// refilled from getTopidatas with the cursor on row 1. It does nothing when no board is
        /// shown.
        /// </summary>
        public void importDAT()
        {
            if (this.viewBoard != null)
            {
                this.viewBoard.readX();
                this.viewBoard.save();
                this.wmListViewX1.Data.clear();
                ArrayList arrayList = this.viewBoard.getTopidatas();
                this.wmListViewX1.Data.addWMLVI(arrayList);
                this.wmListViewX1.setDatalength();
                this.wmListViewX1.setCursorPos(1);
                this.wmListViewX1.view();
            }
        }

        /// <summary>
        /// Refreshes the columns and icon of every row in wmListViewX1 from its TopicData. Missing
        /// titles are read from the topic's log file.
        /// </summary>
        public void updateTP1()
        {
            int num2 = 0;
            foreach (WMListItem item in this.wmListViewX1.Data.Items)
            {
                if (item.tag != null)
                {
                    if (item.Title == "")
                    {
                        item.Title = this.updateTPgetTitle((DB.TopicData)item.tag);
                    }
                    // resup shows responses added since the last check: res minus resBk, e.g.
                    // "120" and "100" give "20". An empty resBk, or a result of zero or less,
                    // leaves it empty. Convert.ToInt32 throws on non-numeric text, and nothing
                    // here catches that.
                    num2 = 0;
                    if (item.res != "")
                    {
                        num2 = Convert.ToInt32(item.res);
                    }
                    if (((DB.TopicData)item.tag).resBk != "")
                    {
                        num2 -= Convert.ToInt32(((DB.TopicData)item.tag).resBk);
                    }
                    else
                    {
                        num2 = 0;
                    }
                    if (num2 > 0)
                    {
                        item.resup = num2.ToString();
                    }
                    else
                    {
                        item.resup = "";
                    }
                    item.res = ((DB.TopicData)item.tag).res;
                    item.aqu = ((DB.TopicData)item.tag).get;
                    item.pos = ((DB.TopicData)item.tag).readpos.ToString();
                    item.power = ((DB.TopicData)item.tag).force;
                    // Icon rules. For a topic with a number (no non-empty): st 1 gives 2, an empty
                    // get gives 3, a read position equal to the response count gives 1, and
                    // anything else gives 6. Without a number, st 9 gives 5 and other values give
                    // 0. Rows without a tag get 5.
                    if (((DB.TopicData)item.tag).no != "")
                    {
                        if (((DB.TopicData)item.tag).st != 1)
                        {
                            if (((DB.TopicData)item.tag).get != "")
                            {
                                if (item.res == item.pos)
                                {
                                    item.imageNo = 1;
                                }
                                else
                                {
                                    item.imageNo = 6;
                                }
                            }
                            else
                            {
                                item.imageNo = 3;
                            }
                        }
                        else
                        {
                            item.imageNo = 2;
                        }
                    }
                    else if (((DB.TopicData)item.tag).st != 9)
                    {
                        item.imageNo = 0;
                    }
                    else
                    {
                        item.imageNo = 5;
                    }
                }
                else
                {
                    item.imageNo = 5;
                }
            }
        }

        /// <summary>
        /// Refreshes the rows of wmListViewX2 from their TopicData. Rows whose tag is another type
        /// get icon 2, and rows without a tag are left unchanged.
        /// </summary>
        public void updateTP2()
        {
            int num2 = 0;
            foreach (WMListItem item in this.wmListViewX2.Data.Items)
            {
                if (item.tag != null)
                {
                    if (item.tag is DB.TopicData)
                    {
                        if (item.Title == "")
                        {
                            item.Title = this.updateTPgetTitle((DB.TopicData)item.tag);
                        }
                        item.res = ((DB.TopicData)item.tag).res;
                        item.aqu = ((DB.TopicData)item.tag).get;
                        item.pos = ((DB.TopicData)item.tag).readpos.ToString();
                        // The unread count is res minus readpos, clamped at zero, e.g. res "50"
                        // and readpos 42 give 8. It is written to both no and power, and resup
                        // takes the read position.
                        if (item.res != "")
                        {
                            num2 = Convert.ToInt32(item.res);
                        }
                        else
                        {
                            num2 = 0;
                        }
                        num2 -= ((DB.TopicData)item.tag).readpos;
                        if (num2 < 0)
                        {
                            num2 = 0;
                        }
                        item.no = num2.ToString();
                        item.power = num2.ToString();
                        item.resup = item.pos;
                        // Icon 11 is never overwritten. Otherwise st 9 gives 5, an empty no gives
                        // 0, st 1 gives 2, and the remaining topics get 1 with unread responses or
                        // 3 without.
                        if (item.imageNo != 11)
                        {
                            if (((DB.TopicData)item.tag).st != 9 && ((DB.TopicData)item.tag).no != "")
                            {
                                if (((DB.TopicData)item.tag).st != 1)
                                {
                                    if (num2 > 0)
                                    {
                                        item.imageNo = 1;
                                    }
                                    else
                                    {
                                        item.imageNo = 3;
                                    }
                                }
                                else
                                {
                                    item.imageNo = 2;
                                }
                            }
                            else if (((DB.TopicData)item.tag).st != 9)
                            {
                                item.imageNo = 0;
                            }
                            else
                            {
                                item.imageNo = 5;
                            }
                        }
                    }
                    else
                    {
                        item.imageNo = 2;
                    }
                }
            }
        }

        /// <summary>
        /// Variant of updateTP2 with two additions: blank counts are filled from the matching topic
        /// in the topic database, and an st 9 topic is rechecked for a log file. A topic with no
        /// number and st other than 9 gets icon 9 instead of 0.
        /// </summary>
        public void updateTP2X()
        {
            int num2 = 0;
            DB.TopicData tag;
            DB.TopicData topicData2 = null;
            DB.Topics topics = null;
            // The log directory is resolved once, before the loop, for the file-existence checks.
            string str = FileLib.logdir(AppStatus.logDir);
            foreach (WMListItem item in this.wmListViewX2.Data.Items)
            {
                if (item.tag != null)
                {
                    if (item.tag is DB.TopicData)
                    {
                        tag = (DB.TopicData)item.tag;
                        topicData2 = null;
                        if (item.Title == "")
                        {
                            item.Title = this.updateTPgetTitle(tag);
                        }
                        item.res = tag.res;
                        item.aqu = tag.get;
                        item.pos = tag.readpos.ToString();
                        // Only rows with an empty res trigger the lookup. For every other row
                        // topicData2 stays null, so the st 9 recheck below is skipped.
                        if (item.res == "")
                        {
                            topics = mainForm.BBS.topicDB.@get(tag.parent.category, tag.parent.boardname, tag.parent.url);
                            if (topics != null)
                            {
                                topicData2 = topics.@get(tag.parent.category, tag.parent.boardname, tag.id);
                                if (topicData2 != null)
                                {
                                    item.res = topicData2.res;
                                    item.aqu = topicData2.get;
                                    item.pos = topicData2.readpos.ToString();
                                }
                            }
                        }
                        if (item.res != "")
                        {
                            num2 = Convert.ToInt32(item.res);
                        }
                        else
                        {
                            num2 = 0;
                        }
                        // The unread count uses this row's own readpos, even when res and pos were
                        // taken from the stored topic.
                        num2 -= tag.readpos;
                        if (num2 < 0)
                        {
                            num2 = 0;
                        }
                        item.no = num2.ToString();
                        item.power = num2.ToString();
                        item.resup = item.pos;
                        // datafile 1 clears st at once. datafile 0 is resolved by checking
                        // logdir\category\board\id on disk: when the file exists, datafile becomes
                        // 1 and st is cleared, otherwise datafile becomes 3. Any other value
                        // leaves st at 9.
                        if ((tag.st == 9) && (topicData2 != null))
                        {
                            if (topicData2.datafile == 1)
                            {
                                tag.st = 0;
                            }
                            else if (topicData2.datafile == 0)
                            {
                                if (File.Exists(str + @"\" + topicData2.parent.category + @"\" + topicData2.parent.boardname + @"\" + topicData2.id))
                                {
                                    tag.st = 0;
                                    topicData2.datafile = 1;
                                }
                                else
                                {
                                    topicData2.datafile = 3;
                                }
                            }
                        }
                        if (item.imageNo != 11)
                        {
                            if (tag.st != 9 && tag.no != "")
                            {
                                if (tag.st != 1)
                                {
                                    if (num2 > 0)
                                    {
                                        item.imageNo = 1;
                                    }
                                    else
                                    {
                                        item.imageNo = 3;
                                    }
                                }
                                else
                                {
                                    item.imageNo = 2;
                                }
                            }
                            else if (tag.st != 9)
                            {
                                item.imageNo = 9;
                            }
                            else
                            {
                                item.imageNo = 5;
                            }
                        }
                    }
                    else
                    {
                        item.imageNo = 2;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the title stored in a topic's log file, or "" when the file is missing,
        /// unreadable or has too few fields. The first line's "&lt;&gt;" separators are swapped to
        /// \x0001 so Split can use one char, and the fifth field is the title, e.g.
        /// "a&lt;&gt;b&lt;&gt;c&lt;&gt;d&lt;&gt;Title" gives "Title". An empty file makes ReadLine
        /// return null; the resulting exception is caught and "" is returned.
        /// </summary>
        public string updateTPgetTitle(DB.TopicData topi)
        {
            StreamReader reader = null;
            string str = FileLib.logdir(AppStatus.logDir) + @"\" + topi.parent.category + @"\" + topi.parent.boardname + @"\" + topi.id;
            string result = "";
            try
            {
                if (File.Exists(str))
                {
                    reader = FileLib.openFile(str, "");
                    if (reader != null)
                    {
                        string str2 = reader.ReadLine().Replace("<>", "\x0001");
                        string[] strArray = str2.Split(new char[] { '\x0001' });
                        if (strArray.Length >= 5)
                        {
                            result = strArray[4];
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // The reader is closed in finally, so it is released on both the success and the
                // exception path.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return result;
        }

        private void deleteLog(object sender, EventArgs e)
        {
            this.deleteLog();
        }

        /// <summary>
        /// Deletes the log of one topic, chosen by the current tab. Tab 1 uses the selected
        /// wmListViewX2 row, but only while that list has focus. Tab 2 uses the selected
        /// wmListViewX1 row. Tab 3 uses the open topic, whose view is also closed. Other tabs do
        /// nothing.
        /// </summary>
        private void deleteLog()
        {
            int index = 0;
            switch (this.tabSelectIndex)
            {
                case 1:
                    if (wmListViewX2.Focused && (wmListViewX2.Data.Count > 0))
                    {
                        index = wmListViewX2.selectIndex - 1;
                        if ((index >= 0) && (wmListViewX2.Data.Item(index).tag is DB.TopicData))
                        {
                            DB.TopicData tag = wmListViewX2.Data.Item(index).tag as DB.TopicData;
                            if (tag != null)
                            {
                                // Fetch state and positions are zeroed, then the topic's own
                                // deleteLog and the file helper below both run. Finally datafile
                                // is set to 3 and the board saved.
                                tag.get = "";
                                tag.LastG = "";
                                tag.sMachiPos = 0;
                                tag.size = 0;
                                tag.st = 0;
                                tag.pos = 0;
                                tag.readpos = 0;
                                tag.viewPosBak = 0;
                                tag.deleteLog();
                                this.deleteLog(tag);
                                tag.datafile = 3;
                                tag.parent.save();
                            }
                        }
                    }
                    return;

                case 2:
                    index = wmListViewX1.selectIndex - 1;
                    if ((index >= 0) && (wmListViewX1.Data.Item(index).tag is DB.TopicData))
                    {
                        DB.TopicData data2 = wmListViewX1.Data.Item(index).tag as DB.TopicData;
                        if (data2 != null)
                        {
                            data2.get = "";
                            data2.LastG = "";
                            data2.sMachiPos = 0;
                            data2.size = 0;
                            data2.st = 0;
                            data2.pos = 0;
                            data2.readpos = 0;
                            data2.viewPosBak = 0;
                            data2.deleteLog();
                            this.deleteLog(data2);
                            data2.datafile = 3;
                            data2.parent.save();
                        }
                    }
                    return;

                case 3:
                    if (this.viewTopi != null)
                    {
                        this.viewTopi.get = "";
                        this.viewTopi.LastG = "";
                        this.viewTopi.sMachiPos = 0;
                        this.viewTopi.size = 0;
                        this.viewTopi.st = 0;
                        this.viewTopi.pos = 0;
                        this.viewTopi.readpos = 0;
                        this.viewTopi.viewPosBak = 0;
                        this.viewTopi.deleteLog();
                        this.deleteLog(this.viewTopi);
                        this.viewTopi.datafile = 3;
                        this.viewTopi.parent.save();
                        // The cached typeset output for the topic is cleared, then the view is
                        // closed and viewTopi and viewTopiTSDT are released.
                        typeset.TypesetData topiTSDT = BBS.TXDB.TSDB.get(this.viewTopi);
                        if (topiTSDT != null)
                        {
                            topiTSDT.clear();
                        }
                        this.resViewClose();
                        this.viewTopiTSDT = null;
                        this.viewTopi = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// Deletes the file logdir\category\board\id, resets the fetch fields, and redraws both
        /// lists through updateTP1 and updateTP2. A missing file gets the same resets. If the
        /// delete throws, the fields and lists are left untouched. A null topic or an empty id does
        /// nothing.
        /// </summary>
        private void deleteLog(DB.TopicData topi)
        {
            if ((topi != null) && (topi.id != ""))
            {
                string str = FileLib.logdir(AppStatus.logDir) + @"\" + topi.parent.category + @"\" + topi.parent.boardname + @"\" + topi.id;
                if (File.Exists(str))
                {
                    try
                    {
                        File.Delete(str);
                        topi.get = "";
                        topi.LastG = "";
                        topi.size = 0;
                        topi.st = 0;
                        topi.viewPosBak = 0;
                        topi.datafile = 3;
                        this.updateTP1();
                        this.updateTP2();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    topi.get = "";
                    topi.LastG = "";
                    topi.size = 0;
                    topi.st = 0;
                    topi.viewPosBak = 0;
                    topi.datafile = 3;
                    this.updateTP1();
                    this.updateTP2();
                }
            }
        }

        /// <summary>
        /// Board-list refresh is delegated entirely to bbsDb.update.
        /// </summary>
        private void updateBoardList()
        {
            BBS.bbsDb.update();
        }

        /// <summary>
        /// After the board list changes, copies each board's new url onto every entry keyed by
        /// category plus board title. Favourites take the url from the category table first, then
        /// from topicDB when it has the key, so topicDB wins. Both history tables take theirs from
        /// topicDB. Favourites and history are then saved, the board list is redrawn and
        /// wmListViewX3 is focused.
        /// </summary>
        public void updateBoardListMM()
        {
            DB.CategoryDB cate;
            foreach (DB.CategoryDB cate2 in BBS.bbsDb.categoryDBPool)
            {
                foreach (DB.CategoryData title in cate2.CategoryDataPool)
                {
                    if (BBS.topicDB.topicDB.ContainsKey(title.category + title.title))
                    {
                        BBS.topicDB.topicDB[title.category + title.title].url = title.url;
                    }
                }
            }
            foreach (DB.OKINIPOOL pool in BBS.okiniiriDb.okiniCate)
            {
                foreach (DB.OkiniData okini in pool.okiniPL)
                {
                    if (BBS.bbsDb.categoryDBPoolKey.ContainsKey(okini.category))
                    {
                        int index = BBS.bbsDb.categoryDBPoolKey[okini.category];
                        cate = (DB.CategoryDB)BBS.bbsDb.categoryDBPool[index];
                        if (cate.CategoryDataPoolKey.ContainsKey(okini.title))
                        {
                            index = cate.CategoryDataPoolKey[okini.title];
                            okini.url = ((DB.CategoryData)cate.CategoryDataPool[index]).url;
                        }
                    }
                    if (BBS.topicDB.topicDB.ContainsKey(okini.category + okini.board))
                    {
                        okini.url = BBS.topicDB.topicDB[okini.category + okini.board].url;
                    }
                }
            }
            foreach (DB.OkiniData okini in BBS.historyDb.hisTbl)
            {
                if (BBS.topicDB.topicDB.ContainsKey(okini.category + okini.board))
                {
                    okini.url = BBS.topicDB.topicDB[okini.category + okini.board].url;
                }
            }
            foreach (DB.OkiniData okini in BBS.historyDb.hisTbl2)
            {
                if (BBS.topicDB.topicDB.ContainsKey(okini.category + okini.board))
                {
                    okini.url = BBS.topicDB.topicDB[okini.category + okini.board].url;
                }
            }
            BBS.okiniiriDb.save();
            BBS.historyDb.save();
            this.viewBoardList();
            DelGe.wmListViewFocus(this.wmListViewX3);
        }

        /// <summary>
        /// Lists every category in wmListViewX3 with icon 5 and the CategoryDB as tag, then
        /// schedules chgBoardCate. Any exception, including one from chgBoardCate, is swallowed.
        /// </summary>
        private void viewBoardList()
        {
            try
            {
                
                this.wmListViewX3.clear();
                foreach (DB.CategoryDB cate in BBS.bbsDb.categoryDBPool)
                {
                    WMListView.WMListItem item = new WMListView.WMListItem();
                    item.Title = cate.title;
                    item.tag = cate;
                    item.imageNo = 5;
                    wmListViewX3.Data.@add(item);
                }
                this.wmListViewX3.setCursorPos(1);
                this.wmListViewX3.setDatalength();
                this.wmListViewX3.viewUpdate();
                try
                {
                    chgBoardCate();
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Category selection changes go through the debounce below instead of refreshing at once.
        /// </summary>
        private void cateSelectedIndexChanged(object obj)
        {
            this.chgBoardCate();
        }

        /// <summary>
        /// Debounces category changes. Each call disposes any pending timer and starts a new 200 ms
        /// one whose Tick runs chgBoardCateM, so rapid calls keep restarting the wait and the
        /// earlier timers never tick.
        /// </summary>
        private void chgBoardCate()
        {
            if (chgBoardCateTimer == null)
            {
                chgBoardCateTimer = new System.Windows.Forms.Timer();
                chgBoardCateTimer.Interval = 200;
                chgBoardCateTimer.Tick += new EventHandler(this.chgBoardCateM);
                chgBoardCateTimer.Enabled = true;
            }
            else
            {
                if (chgBoardCateTimer != null)
                {
                    chgBoardCateTimer.Enabled = false;
                    chgBoardCateTimer.Dispose();
                }
                chgBoardCateTimer = new System.Windows.Forms.Timer();
                chgBoardCateTimer.Interval = 200;
                chgBoardCateTimer.Tick += new EventHandler(this.chgBoardCateM);
                chgBoardCateTimer.Enabled = true;
            }
        }
    }
}
