/*
 * Drives the main form's soft-key actions, proxy choice, icon/info pane layout, canned-text menus,
 * connection teardown, external program launching, IME switching, image-view key handling and the
 * title-bar status indicator. Most methods branch on the shared tabSelectIndex (0 to 5) and read
 * or write AppStatus settings, so one setting can change the behaviour of several handlers.
 * Teardown runs in a fixed order: pending work is stopped and the http worker threads are aborted
 * first. The disconnect step runs next. printDLindicator then recomputes the busy state and calls
 * printIndicator, which redraws the title text and the panel5 marker from connectFlg.
 */
using System;

using System.Drawing;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

using ICSharpCode.SharpZipLib.Zip;

namespace nya {
    public partial class Form1 : System.Windows.Forms.Form
    {


        /// <summary>
        /// If the vibration flag is on and LED.VibrationStop() returns true, the key press only
        /// stops the vibration. Otherwise it moves focus to the current tab's list, or on tab 3
        /// calls textViewerRFF(true) if textViewerStack has entries. Tabs 0, 4 and 5 do nothing.
        /// </summary>
        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            if (AppStatus.JyunkaiVibration && LED.VibrationStop()) { return; }
            switch (tabSelectIndex) {
                case 0: //板一覧
                    break;
                case 1: //★
                    // tabSelectOkiniList 0 picks wmListViewX5 and any other value picks
                    // wmListViewX2. Focus is set only if that list does not already have it.
                    if (tabSelectOkiniList == 0) {
                        if (wmListViewX5.Focused) { break; }
                        wmListViewX5.Focus();
                    } else {
                        if (wmListViewX2.Focused) { break; }
                        wmListViewX2.Focus();
                    }
                    break;
                case 2: //スレ一覧
                    if (wmListViewX1.Focused) { break; }
                    wmListViewX1.Focus();
                    break;
                case 3: //スレッド
                    if (textViewerStack.Count > 0) {
                        textViewerRFF(true);
                    }
                    break;
                case 4: //書き込み
                    break;
                case 5: //ブラウザ
                    break;
            }
        }

        /// <summary>
        /// The action of this soft key depends on the tab. An open full-size image view takes
        /// priority over every tab action and is closed instead.
        /// </summary>
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            //仮バイブ停止
            if (AppStatus.JyunkaiVibration && LED.VibrationStop()) { return; }
            if (viewImageMode) { //フルサイズ画像で表示中なら戻る
                viewImage_close();
                return;
            }
            switch (tabSelectIndex) {
                case 0: //板一覧
                    // updateMode is set to true before each refresh call on tabs 0 and 1.
                    updateMode = true;
                    updateBoardList();
                    break;
                case 1: //★
                    updateMode = true;
                    okiniJyunkai(1);
                    break;
                case 2: //スレ一覧
                    break;
                case 3: //スレッド
                    // The menu item's current caption works as a mode switch. When it reads
                    // "クイックレス" the key sends a quick reply. Otherwise it calls textViewerRCV, but
                    // only if textViewerStack is not empty.
                    if (menuItem4.Text == "クイックレス") {
                        w2chQRes();
                    } else if (textViewerStack.Count > 0) {
                        textViewerRCV();
                    }
                    break;
                case 4: //書き込み
                    write2ch();
                    break;
                case 5: //ブラウザ（書き込み待ちへ）
                    // Returns to the tab index saved in tabSelectIndexBak.
                    selectTab(tabSelectIndexBak);
                    break;
            }
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            write2ch();
        }

        private void SelProxy(object sender, System.EventArgs e)
        {
            SelProxy();
        }

        /// <summary>
        /// Every entry in this menu, the two fixed items and one per proxyTBL key, uses the same
        /// Click handler. That handler passes the item's Text to setProxyR, so a selection changes
        /// only the read-side settings. A table key spelled the same as a fixed item would be
        /// treated as that fixed item.
        /// </summary>
        private void SelProxy()
        {
            // contextMenu1 is shared with setTextPatternList, so its items must be cleared before
            // this menu is built.
            contextMenu1.MenuItems.Clear();
            MenuItem MItemClear = new MenuItem();
            MItemClear.Click += new System.EventHandler(setProxy);
            MItemClear.Text = "なし";
            contextMenu1.MenuItems.Add(MItemClear);
            MenuItem MItemClear2 = new MenuItem();
            MItemClear2.Click += new System.EventHandler(setProxy);
            MItemClear2.Text = "IEの設定";
            contextMenu1.MenuItems.Add(MItemClear2);

            // Named entries appear in the order the table's Keys collection enumerates them.
            foreach (string s in AppStatus.proxyTBL.Keys) {
                MenuItem M = new MenuItem();
                M.Click += new System.EventHandler(setProxy);
                M.Text = s;
                contextMenu1.MenuItems.Add(M);
            }
            // The menu opens one tenth of the way into the form. For example, a 240x320 form shows
            // it at (24, 32).
            contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));
        }

        private void setProxy(object sender, System.EventArgs e)
        {
            // The sender must be a MenuItem, because its Text is the label passed on.
            setProxyR(((MenuItem)sender).Text);
        }

        /// <summary>
        /// Clears the read-side proxy fields and both user-agent strings, then applies the
        /// read-side values for the label and writes a status line into label3. The write-side
        /// proxy, ID and password are not cleared here.
        /// </summary>
        private void setProxy(string label)
        {
            AppStatus.useragentR = "";
            AppStatus.useragentW = "";
            AppStatus.httpProxyR = "";
            AppStatus.proxyIDR = "";
            AppStatus.proxyPassR = "";
            // The read user agent falls back to the default http.userAgent unless the chosen entry
            // supplies its own.
            http.userAgentR = http.userAgent;

            if (label == "なし") {
                label3.Text = "プロキシ：使用しない";
            } else if (label == "IEの設定") {
                label3.Text = "プロキシ：IEの設定";
                AppStatus.httpProxyR = "IE";
            } else if (label != "" && AppStatus.proxyTBL.ContainsKey(label)){
                AppStatus.useragentR = ((string[])AppStatus.proxyTBL[label])[0];
                AppStatus.httpProxyR = ((string[])AppStatus.proxyTBL[label])[2];
                AppStatus.proxyIDR = ((string[])AppStatus.proxyTBL[label])[3];
                AppStatus.proxyPassR = ((string[])AppStatus.proxyTBL[label])[4];
                if(AppStatus.httpProxyR != "") {
                    // An entry whose proxy field holds "IE" selects the same IE-settings marker as
                    // the fixed menu item. The branch only decides which status text is shown.
                    if (AppStatus.httpProxyR == "IE") { //ＩＥの設定を使用
                        label3.Text = "プロキシ：IEの設定";
                        AppStatus.httpProxyR = "IE";
                    } else {
                        label3.Text = "プロキシ：" + AppStatus.httpProxyR;
                    }
                } else {
                    label3.Text = "プロキシ：使用しない";
                }
                if (AppStatus.useragentR != "") {
                    http.userAgentR = AppStatus.useragentR;
                }
                // The status line gains a second line showing the read user agent now in effect.
                label3.Text += "\r\nUA(r)：" + http.userAgentR;
            }
        }

        /// <summary>
        /// Works like setProxy(string) but touches only the read side and updates no label. Any
        /// label other than an empty string or "なし" sets usebProxy to true, even a label not found
        /// in the table. This method never sets usebProxy back to false.
        /// </summary>
        private void setProxyR(string label)
        {
            AppStatus.useragentR = "";
            AppStatus.httpProxyR = "";
            AppStatus.proxyIDR = "";
            AppStatus.proxyPassR = "";
            http.userAgentR = http.userAgent;

            // With an empty label or "なし", the read fields stay cleared and usebProxy is left as
            // it was.
            if (label == "" || label == "なし") {
                return;
            }
            AppStatus.usebProxy = true;
            if (label == "IEの設定") {
                AppStatus.httpProxyR = "IE";
            } else if (label != "" && AppStatus.proxyTBL.ContainsKey(label)) {
                // Uses the same layout of table values as setProxy(string). A value shorter than
                // five elements makes the indexing throw.
                AppStatus.useragentR = ((string[])AppStatus.proxyTBL[label])[0];
                AppStatus.httpProxyR = ((string[])AppStatus.proxyTBL[label])[2];
                AppStatus.proxyIDR = ((string[])AppStatus.proxyTBL[label])[3];
                AppStatus.proxyPassR = ((string[])AppStatus.proxyTBL[label])[4];
                if (AppStatus.httpProxyR != "") {
                    if (AppStatus.httpProxyR == "IE") { //ＩＥの設定を使用
                        AppStatus.httpProxyR = "IE";
                    }
                }
                if (AppStatus.useragentR != "") {
                    http.userAgentR = AppStatus.useragentR;
                }
            }
        }

        /// <summary>
        /// This is the write-side twin of setProxyR. The only lookup difference is that the user
        /// agent comes from index 1 instead of 0. Proxy, ID and password use the same indices 2 to
        /// 4, so one table entry gives reads and writes the same proxy.
        /// </summary>
        private void setProxyW(string label)
        {
            AppStatus.useragentW = "";
            AppStatus.httpProxyW = "";
            AppStatus.proxyIDW = "";
            AppStatus.proxyPassW = "";
            http.userAgentW = http.userAgent;

            if (label == "" || label == "なし") {
                return;
            }
            AppStatus.usebProxy = true;
            if (label == "IEの設定") {
                AppStatus.httpProxyW = "IE";
            } else if (label != "" && AppStatus.proxyTBL.ContainsKey(label)) {
                AppStatus.useragentW = ((string[])AppStatus.proxyTBL[label])[1];
                AppStatus.httpProxyW = ((string[])AppStatus.proxyTBL[label])[2];
                AppStatus.proxyIDW = ((string[])AppStatus.proxyTBL[label])[3];
                AppStatus.proxyPassW = ((string[])AppStatus.proxyTBL[label])[4];
                if (AppStatus.httpProxyW != "") {
                    if (AppStatus.httpProxyW == "IE") { //ＩＥの設定を使用
                        AppStatus.httpProxyW = "IE";
                    }
                }
                if (AppStatus.useragentW != "") {
                    http.userAgentW = AppStatus.useragentW;
                }
            }
        }
        private void VibrationOnOff(object sender, System.EventArgs e)
        {
            VibrationOnOff();
        }

        /// <summary>
        /// Toggles JyunkaiVibration and swaps the pictureBox3 icon. Which image is used depends on
        /// whether AppStatus.local is 0. Turning vibration off shows image 1 or 0, and turning it
        /// on shows image 6 or 5.
        /// </summary>
        private void VibrationOnOff()
        {
            if (AppStatus.JyunkaiVibration) {
                AppStatus.JyunkaiVibration = false;
                if (AppStatus.local == 0) {
                    pictureBox3.Image = imageList3.Images[1];
                }else {
                    pictureBox3.Image = imageList3.Images[0];
                }
            } else {
                AppStatus.JyunkaiVibration = true;
                if (AppStatus.local == 0) {
                    pictureBox3.Image = imageList3.Images[6];
                }else {
                    pictureBox3.Image = imageList3.Images[5];
                }
            }
        }

        private void IconInfoOnOff(object sender, System.EventArgs e)
        {
            IconInfoOnOff();
        }

        /// <summary>
        /// Flips the pane flag and then relayouts with the history and main-tab panes included.
        /// </summary>
        private void IconInfoOnOff()
        {
            if (AppStatus.IconInfoOnOffFlag) {
                AppStatus.IconInfoOnOffFlag = false;
            }else {
                AppStatus.IconInfoOnOffFlag = true;
            }
            IconInfoOnOffView(true);
        }

        /// <summary>
        /// Lays out the icon/info pane for the current IconInfoOnOffFlag. F1RSFlg stays false for
        /// the whole relayout and is set back to true just before the viewer is redrawn. The
        /// withHisPane argument decides whether the history tab and main tab panel9 are shown or
        /// hidden too.
        /// </summary>
        private void IconInfoOnOffView(bool withHisPane)
        {
            F1RSFlg = false;
            // A true flag shows the pane. textBox8 is hidden and wmTextViewX1.InfoPrintFlag is
            // turned off; the hidden branch below turns it back on.
            if (AppStatus.IconInfoOnOffFlag) {
                DelGe.TB_setVis(textBox8, false);
                wmTextViewX1.InfoPrintFlag = false;
                if (withHisPane) {
                    if (AppStatus.useTab && !AppStatus.HistoryPanel) {
                        HisPanelOnOffA();
                    }
                    // A panel9 height under 5 counts as collapsed and is restored to
                    // AppStatus.mainTabHeight.
                    if (panel9.Height < 5) {
                        panel9.Height = AppStatus.mainTabHeight;
                    }
                }
                // Width greater than height is treated as landscape. A square screen goes to the
                // portrait branch.
                if (mainForm.Width > mainForm.Height) {
                    //画面横
                    if (quickResWinOpn) {
                        // In landscape the pane is at least one icon row tall, pictureBox1.Width +
                        // 16. QRHeight is used while the quick-reply window is open, and
                        // infoHeight otherwise. A value of 0 or below the minimum is raised to it.
                        // With 32-pixel icons the minimum is 48, so 40 becomes 48 and 60 stays 60.
                        if (AppStatus.QRHeight == 0 || AppStatus.QRHeight < pictureBox1.Width + 16) {
                            panel1.Height = pictureBox1.Width + 16;
                        } else {
                            panel1.Height = AppStatus.QRHeight;
                        }
                    }else if (AppStatus.infoHeight == 0 || AppStatus.infoHeight < pictureBox1.Width + 16) {
                        panel1.Height = pictureBox1.Width + 16;
                    }else {
                        panel1.Height = AppStatus.infoHeight;
                    }
                    // icnf is the horizontal pitch of one icon: its width plus a 4-pixel gap.
                    int icnf = pictureBox1.Width + 4;
                    // Heights below two rows (icnf * 2 + 12) get a single right-aligned row of six
                    // icons at y 14. With 32-pixel icons, icnf is 36 and the threshold is 84.
                    // pictureBox6 then sits at panel1.Width - 220 and pictureBox4 at panel1.Width
                    // - 40, and label3 and textBox4 are 226 pixels narrower than the panel.
                    if (panel1.Height < (icnf * 2) + 12) {  //画面上部に１列表示
                        pictureBox6.Location = new Point(panel1.Width - ((icnf * 6) + 4), 14);
                        pictureBox5.Location = new Point(panel1.Width - ((icnf * 5) + 4), 14);
                        pictureBox1.Location = new Point(panel1.Width - ((icnf * 4) + 4), 14);
                        pictureBox2.Location = new Point(panel1.Width - ((icnf * 3) + 4), 14);
                        pictureBox3.Location = new Point(panel1.Width - ((icnf * 2) + 4), 14);
                        pictureBox4.Location = new Point(panel1.Width - (icnf + 4), 14);
                        label3.Width = panel1.Width - ((icnf * 6) + 10);
                        textBox4.Width = panel1.Width - ((icnf * 6) + 10);
                    }else {         //画面上部に２列表示
                        // In the two-row grid of three columns, the top row at y 14 holds
                        // pictureBox6, 2 and 4. The second row, at pictureBox1.Width + 17, holds
                        // pictureBox5, 1 and 3. The text fields leave room for three columns.
                        pictureBox1.Location = new Point(panel1.Width - ((icnf * 2) + 4), pictureBox1.Width + 17);
                        pictureBox2.Location = new Point(panel1.Width - ((icnf * 2) + 4), 14);
                        pictureBox3.Location = new Point(panel1.Width - (icnf + 4), pictureBox1.Width + 17);
                        pictureBox4.Location = new Point(panel1.Width - (icnf + 4), 14);
                        pictureBox5.Location = new Point(panel1.Width - ((icnf * 3) + 4), pictureBox1.Width + 17);
                        pictureBox6.Location = new Point(panel1.Width - ((icnf * 3) + 4), 14);
                        label3.Width = panel1.Width - ((icnf * 3) + 10);
                        textBox4.Width = panel1.Width - ((icnf * 3) + 10);
                    }
                }else {
                    //画面縦
                    if (quickResWinOpn) {
                        // In portrait the minimum height is always two rows, ((pictureBox1.Width +
                        // 4) * 2) + 12, which is 84 for 32-pixel icons. The icons always use the
                        // same 2x3 grid as the landscape two-row case.
                        if (AppStatus.QRHeight == 0 || AppStatus.QRHeight < ((pictureBox1.Width + 4) * 2) + 12) {
                            panel1.Height = ((pictureBox1.Width + 4) * 2) + 12;
                        } else {
                            panel1.Height = AppStatus.QRHeight;
                        }
                    } else if (AppStatus.infoHeight == 0 || AppStatus.infoHeight < ((pictureBox1.Width + 4) * 2) + 12) {
                        panel1.Height = ((pictureBox1.Width + 4) * 2) + 12;
                    } else {
                        panel1.Height = AppStatus.infoHeight;
                    }
                    pictureBox1.Location = new Point(panel1.Width - (((pictureBox1.Width + 4) * 2) + 4), pictureBox1.Width + 17);
                    pictureBox2.Location = new Point(panel1.Width - (((pictureBox1.Width + 4) * 2) + 4), 14);
                    pictureBox3.Location = new Point(panel1.Width - ((pictureBox1.Width + 4) + 4), pictureBox1.Width + 17);
                    pictureBox4.Location = new Point(panel1.Width - ((pictureBox1.Width + 4) + 4), 14);
                    pictureBox5.Location = new Point(panel1.Width - (((pictureBox1.Width + 4) * 3) + 4), pictureBox1.Width + 17);
                    pictureBox6.Location = new Point(panel1.Width - (((pictureBox1.Width + 4) * 3) + 4), 14);
                    label3.Width = panel1.Width - (((pictureBox1.Width + 4) * 3) + 10);
                    textBox4.Width = panel1.Width - (((pictureBox1.Width + 4) * 3) + 10);
                }
            } else {
                //アイコン情報非表示
                wmTextViewX1.InfoPrintFlag = true;
                // A zero panel1 height hides the pane, and the viewer takes over printing the
                // info.
                panel1.Height = 0;
                if (withHisPane) {
                    // Hiding the history tab and collapsing panel9 each depend on their own
                    // AppStatus setting. The show branch only restores panel9 if it is nearly
                    // zero.
                    if (AppStatus.IconInfoOffwithHisTab && AppStatus.useTab) {
                        sureTabHide();
                    }
                    if (AppStatus.IconInfoOffwithMainTab) {
                        panel9.Height = 0;
                    }
                }
                // textBox8 is repositioned only in res-view tab selection mode and only while
                // panel6 has a nonzero width.
                if (resViewTabSelMode && DelGe.getPanelWidth(panel6) > 0) {
                    DelGe.TB_setTPos(textBox8, panel10, AppStatus.infoFontH, HisTabHeight);
                }
            }
            F1RSFlg = true;
            wmTextViewX1.viewUpdate();
            printIndicator();
        }

        /// <summary>
        /// Sizes panel1 by the same landscape and portrait minimum rules as IconInfoOnOffView. It
        /// does not check or change IconInfoOnOffFlag, move any icons or touch F1RSFlg.
        /// </summary>
        private void IconInfoOpenWin()
        {
            DelGe.TB_setVis(textBox8, false);
            if (mainForm.Width > mainForm.Height) {
                if (quickResWinOpn) {
                    if (AppStatus.QRHeight == 0 || AppStatus.QRHeight < pictureBox1.Width + 16) {
                        panel1.Height = pictureBox1.Width + 16;
                    } else {
                        panel1.Height = AppStatus.QRHeight;
                    }
                } else if (AppStatus.infoHeight == 0 || AppStatus.infoHeight < pictureBox1.Width + 16) {
                    panel1.Height = pictureBox1.Width + 16;
                } else {
                    panel1.Height = AppStatus.infoHeight;
                }
            } else {
                if (quickResWinOpn) {
                    if (AppStatus.QRHeight == 0 || AppStatus.QRHeight < ((pictureBox1.Width + 4) * 2) + 12) {
                        panel1.Height = ((pictureBox1.Width + 4) * 2) + 12;
                    } else {
                        panel1.Height = AppStatus.QRHeight;
                    }
                } else if (AppStatus.infoHeight == 0 || AppStatus.infoHeight < ((pictureBox1.Width + 4) * 2) + 12) {
                    panel1.Height = ((pictureBox1.Width + 4) * 2) + 12;
                } else {
                    panel1.Height = AppStatus.infoHeight;
                }
            }
            printIndicator();
        }

        private void showTextPatternList(object sender, System.EventArgs e)
        {
            setTextPatternList();
        }

        /// <summary>
        /// Builds a three-level menu from TextPattern keys of the form "first,second,item" and
        /// opens it on the shared contextMenu1. One pass over the sorted keys starts a new top item
        /// whenever the first field changes. A new submenu starts when only the second field
        /// changes, and otherwise a leaf is added under the current submenu. A group that shows up
        /// again later in the sorted order starts a duplicate submenu.
        /// </summary>
        private void setTextPatternList()
        {
            TextPTNList.MenuItems.Clear();
            contextMenu1.MenuItems.Clear();
            string level1 = "";
            string level2 = "";
            MenuItem TPl1 = null;
            MenuItem TPl2 = null;
            MenuItem TPl3 = null;
            string[] keys = new string[AppStatus.TextPattern.Keys.Count];
            AppStatus.TextPattern.Keys.CopyTo(keys, 0);
            Array.Sort(keys);
            foreach (string k in keys) {
                // Keys that do not split into exactly three fields are skipped, including any
                // whose item text contains a comma.
                string[] ss = k.Split(new char[] { ',' });
                if (ss.Length == 3) {
                    // A new first field also resets level2, so later second-field comparisons are
                    // made within this group.
                    if (level1 != ss[0]) {
                        level1 = ss[0];
                        level2 = ss[1];
                        TPl1 = new MenuItem();
                        TPl1.Text = level1;
                        contextMenu1.MenuItems.Add(TPl1);
                        TPl2 = new MenuItem();
                        TPl2.Text = level2;
                        TPl1.MenuItems.Add(TPl2);
                        TPl3 = new MenuItem();
                        // Only leaf items get a Click handler; the upper levels only open
                        // submenus.
                        TPl3.Click += new System.EventHandler(TextPattern_Click);
                        TPl3.Text = ss[2];
                        TPl2.MenuItems.Add(TPl3);
                    }else if (level2 != ss[1]) {
                        if (TPl1 != null) {
                            level2 = ss[1];
                            TPl2 = new MenuItem();
                            TPl2.Text = level2;
                            TPl1.MenuItems.Add(TPl2);
                            TPl3 = new MenuItem();
                            TPl3.Click += new System.EventHandler(TextPattern_Click);
                            TPl3.Text = ss[2];
                            TPl2.MenuItems.Add(TPl3);
                        }
                    }else {
                        if (TPl2 != null) {
                            TPl3 = new MenuItem();
                            TPl3.Click += new System.EventHandler(TextPattern_Click);
                            TPl3.Text = ss[2];
                            TPl2.MenuItems.Add(TPl3);
                        }
                    }
                }
            }
            contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));
        }

        /// <summary>
        /// Rebuilds the TextPattern key from the leaf's text and its two parents' texts, joined
        /// with commas as in setTextPatternList. The pattern text is inserted at the caret,
        /// replacing any selection. Tab 3 inserts into textBox4 and tab 4 into textBox2; other tabs
        /// do nothing, and exceptions are ignored.
        /// </summary>
        private void TextPattern_Click(object sender, System.EventArgs e)
        {
            MenuItem m = (MenuItem)sender;
            MenuItem M1 = (MenuItem)m.Parent;
            MenuItem M2 = (MenuItem)M1.Parent;
            string s = M2.Text + "," + M1.Text + "," + m.Text;
            try {
                if (tabSelectIndex == 3) {
                    textBox4.SelectedText = (string)AppStatus.TextPattern[s];
                } else if (tabSelectIndex == 4) {
                    textBox2.SelectedText = (string)AppStatus.TextPattern[s];
                }
            }catch {
            }
        }

        public void CutConnection(object sender, System.EventArgs e)
        {
            CutConnection();
        }

        /// <summary>
        /// Stops all network work, then disconnects. The queue is cleared, the image downloader and
        /// every non-null httpJyunkaiTT slot are stopped, and both http worker threads are aborted
        /// and set to null. flg records whether any slot or thread was stopped. If so, the method
        /// waits one second before disconnecting. It then clears viewTopiTSDT's busy flags and
        /// recomputes the indicator.
        /// </summary>
        public void CutConnection()
        {
            bool flg = false;
            jyunkaiQueue.Clear();
            downloadImage.stop();
            // stop() does not set the slots to null, so printDLindicator keeps counting a stopped
            // slot as busy for as long as it stays non-null.
            for (int i = 0; i < mainForm.httpJyunkaiTT.Length; i++) {
                if (mainForm.httpJyunkaiTT[i] != null) {
                    mainForm.httpJyunkaiTT[i].stop();
                    flg = true;
                }
            }
            if (http.WGGTPThread != null) {
                http.WGGTPThread.Abort();
                http.WGGTPThread = null;
                flg = true;
            }
            if (http.WGGDLThread != null) {
                http.WGGDLThread.Abort();
                http.WGGDLThread = null;
                flg = true;
            }
            // Both branches disconnect; the only difference is the one-second pause that lets
            // stopped work wind down first.
            if (flg) {
                System.Threading.Thread.Sleep(1000);
                CutConnectionCP();
            }else {
                CutConnectionCP();
            }
            if (viewTopiTSDT != null) {
                viewTopiTSDT.updatebusyFlag = false;
                viewTopiTSDT.workFlg = false;
            }
            printDLindicator();
        }

        /// <summary>
        /// When FProcCutConnexion is set, the configured external program is run instead and can
        /// block for up to 20 seconds. Otherwise all RAS connections are closed, but only when
        /// GetWsimStateInfo returns -3. Any exception is ignored.
        /// </summary>
        public void CutConnectionCP()
        {
            try {
                if (AppStatus.FProcCutConnexion != "") {
                    runExtProc(AppStatus.FProcCutConnexion, AppStatus.FProcCutConnexionOpt);
                } else {
                    int wsimRet = GetWsimStateInfo();
                    if (wsimRet == -3) { //接続中なら
                        RasConn.CloseAllConnections();
                        // The sleeps are split into one-second steps with DoEvents between them,
                        // so window messages keep being processed during the roughly four-second
                        // wait on the UI thread.
                        for (int i = 0; i < 4; i++) { //ダイヤルアップ接続を切るため４秒休む
                            Thread.Sleep(1000);
                            Application.DoEvents();
                        }
                    }
                }
            }catch {
            }
        }

        /// <summary>
        /// Runs the program and blocks until it exits or 20000 ms pass, then kills it if it is
        /// still running. A missing file does nothing. Start or wait errors are written to appLog
        /// and shown in label3. The finally block closes the process again, and errors from that
        /// repeated cleanup are ignored.
        /// </summary>
        public void runExtProc(string path, string opt)
        {
            System.Diagnostics.Process p = null;
            try {
                if (File.Exists(path)) {
                    p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = path;
                    p.StartInfo.Arguments = opt;
                    p.Start();
                    Application.DoEvents();
                    p.WaitForExit(20000);
                    Application.DoEvents();
                    if (!p.HasExited) {
                        p.Kill();
                    }
                    p.Dispose();
                }
            }catch(Exception erp) {
                AppStatus.appLog.Append("外部プログラム実行エラー：" + path + "：" + erp.Message + "\r\n");
                DelGe.LBL_setTxt(mainForm.label3, "外部プログラム実行エラー：" + path + "：" + erp.Message + "\r\n");
            }finally {
                if (p != null) {
                    try {
                        p.Close();
                        p.Dispose();
                    }catch {
                    }
                }
            }
        }

        /// <summary>
        /// Starts the program and returns without waiting. An empty path or a missing file does
        /// nothing, and start errors are logged the same way as in runExtProc.
        /// </summary>
        public void runExtProcB(string path, string opt)
        {
            if (path == "") {
                return;
            }
            try {
                if (File.Exists(path)) {
                    System.Diagnostics.Process.Start(path, opt);
                    Application.DoEvents();
                }
            }catch (Exception erp) {
                AppStatus.appLog.Append("外部プログラム実行エラー：" + path + "：" + erp.Message + "\r\n");
                DelGe.LBL_setTxt(mainForm.label3, "外部プログラム実行エラー：" + path + "：" + erp.Message + "\r\n");
            }
        }

        /// <summary>
        /// Launches the configured application with no arguments, but only when a path is set.
        /// </summary>
        public void runProcApp1(object sender, System.EventArgs e)
        {
            if (AppStatus.ProcApplication1 != "") {
                runExtProcB(AppStatus.ProcApplication1, "");
            }
        }

        public void runProcApp2(object sender, System.EventArgs e)
        {
            if (AppStatus.ProcApplication2 != "") {
                runExtProcB(AppStatus.ProcApplication2, "");
            }
        }

        public void ConnectionEnd(object sender, System.EventArgs e)
        {
            ConnectionEnd();
        }

        /// <summary>
        /// Performs the same stop-and-abort sequence as CutConnection but never calls
        /// CutConnectionCP, so no external program runs and no RAS connection is closed.
        /// </summary>
        public void ConnectionEnd()
        {
            jyunkaiQueue.Clear();
            downloadImage.stop();
            for (int i = 0; i < mainForm.httpJyunkaiTT.Length; i++) {
                if (mainForm.httpJyunkaiTT[i] != null) {
                    mainForm.httpJyunkaiTT[i].stop();
                }
            }
            if (http.WGGTPThread != null) {
                http.WGGTPThread.Abort();
                http.WGGTPThread = null;
            }
            if (http.WGGDLThread != null) {
                http.WGGDLThread.Abort();
                http.WGGDLThread = null;
            }
            if (viewTopiTSDT != null) {
                viewTopiTSDT.updatebusyFlag = false;
                viewTopiTSDT.workFlg = false;
            }
            printDLindicator();
        }

        /// <summary>
        /// Recomputes whether any work is running. Work counts as running when any httpJyunkaiTT
        /// slot is non-null, downloadImage.workChk() is true, either http thread is non-null, or
        /// viewTopiTSDT reports updatebusyFlag. Nothing happens once programEndFlg is set. Busy
        /// turns panel3 crimson before the redraw. Idle resets connectFlg, redraws, then turns
        /// panel3 blue.
        /// </summary>
        public void printDLindicator()
        {
            if (programEndFlg) {
                return;
            }
            bool flg = false;
            for (int i = 0; i < httpJyunkaiTT.Length; i++) {
                if (httpJyunkaiTT[i] != null) {
                    flg = true;
                }
            }
            if (downloadImage.workChk()) {
                flg = true;
            }
            if (http.WGGTPThread != null) {
                flg = true;
            }
            if (http.WGGDLThread != null) {
                flg = true;
            }
            if (viewTopiTSDT != null && viewTopiTSDT.updatebusyFlag) {
                flg = true;
            }
            if (flg) {
                DelGe.setPanelColor(mainForm.panel3, Color.Crimson);
                mainForm.printIndicator();
            } else {
                // Once no work is running, connectFlg is reset to 0 before the indicator is redrawn.
                mainForm.connectFlg = 0;
                mainForm.printIndicator();
                DelGe.setPanelColor(panel3, Color.DodgerBlue);
            }
        }

        /// <summary>
        /// Forwards to an empty method, so attaching this handler to an event has no effect.
        /// </summary>
        private void dmy(object sender, System.EventArgs e)
        {
            dmy();
        }

        private void dmy()
        {
        }

        /// <summary>
        /// Gets the IME context for the window handle and chooses one of two SIP input methods,
        /// SIP_SLSID_ROMA or SIP_SLSID_KANA, by mode. It then sets the conversion status and
        /// releases the context inside each case. The four modes differ only in the GUID and the
        /// pair of conversion values. When showIM is true the SIP is shown with SIPF_ON.
        /// Exceptions, such as a bad GUID string, are ignored.
        /// </summary>
        public void changeIMEMode(IntPtr handle, IMEMODE mode, bool showIM)
        {
            try {
                IntPtr hIMC = ImmGetContext(handle);
                switch (mode) {
                    case IMEMODE.IMEMODE_ALPHA_NONE:
                        SipSetCurrentIM(new Guid(SIP_SLSID_ROMA));
                        ImmSetConversionStatus(hIMC, 0, 0);
                        ImmReleaseContext(handle, hIMC);
                        break;
                    case IMEMODE.IMEMODE_ALPHA_JAPANESE:
                        SipSetCurrentIM(new Guid(SIP_SLSID_ROMA));
                        ImmSetConversionStatus(hIMC, 9, 1);
                        ImmReleaseContext(handle, hIMC);
                        break;
                    case IMEMODE.IMEMODE_KANA_NONE:
                        SipSetCurrentIM(new Guid(SIP_SLSID_KANA));
                        ImmSetConversionStatus(hIMC, 9, 0);
                        ImmReleaseContext(handle, hIMC);
                        break;
                    case IMEMODE.IMEMODE_KANA_JAPANESE:
                        SipSetCurrentIM(new Guid(SIP_SLSID_KANA));
                        ImmSetConversionStatus(hIMC, 9, 1);
                        ImmReleaseContext(handle, hIMC);
                        break;
                }
                if (showIM) {
                    SipShowIM(SIPF_ON);
                }
            }catch {
            }
        }


        /// <summary>
        /// Copies checkBox2's state onto every MenuItem in menuItemSwitchTbl[1], so the menu check
        /// marks follow the check box.
        /// </summary>
        private void checkBox2_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (checkBox2.Checked) {
                foreach (MenuItem M in menuItemSwitchTbl[1]) {
                    M.Checked = true;
                }
            }else {
                foreach (MenuItem M in menuItemSwitchTbl[1]) {
                    M.Checked = false;
                }
            }
        }

        private void w2cDolibOnOff(object sender, System.EventArgs e)
        {
            w2cDolibOnOff();
        }

        /// <summary>
        /// Inverts checkBox2 and sets every switch-table item to the new state directly, without
        /// relying on the CheckStateChanged handler.
        /// </summary>
        private void w2cDolibOnOff()
        {
            if (checkBox2.Checked) {
                checkBox2.Checked = false;
                foreach (MenuItem M in menuItemSwitchTbl[1]) {
                    M.Checked = false;
                }
            } else {
                checkBox2.Checked = true;
                foreach (MenuItem M in menuItemSwitchTbl[1]) {
                    M.Checked = true;
                }
            }
        }

        /// <summary>
        /// Every key is marked handled first, so nothing reaches the text box's own processing. In
        /// image mode the arrow keys pan the image, Enter is left to KeyPress, F23 is ignored and
        /// any other key goes to keyFunc. Outside image mode every key goes to resViewTabCrs.
        /// </summary>
        private void textBox7_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled = true;
            if (viewImageMode) {
                if (e.KeyCode == Keys.Return) { //Enter：フルサイズ画像表示終了はKeyPressで処理
                } else if(e.KeyCode == Keys.F23) {
                    return;
                } else if(e.KeyCode == Keys.Up) {
                    // Up raises imgVpos_y by 16 at scales up to 100, otherwise by
                    // IMECMODE_CHARCODE * imgScale / 100 in integer arithmetic. The result is
                    // clamped to imgsize_vyZ - 1. For example, with imgsize_vyZ at 100, a scale of
                    // 100 and a position of 90, the step gives 106, which is clamped to 99.
                    if (imgVpos_y < imgsize_vyZ) {
                        if (imgScale <= 100) {
                            imgVpos_y += 16;
                        } else {
                            imgVpos_y += IMECMODE_CHARCODE * imgScale / 100;
                        }
                        if (imgVpos_y > imgsize_vyZ) {
                            imgVpos_y = imgsize_vyZ - 1;
                        }
                        viewImage();
                    }
                }else if(e.KeyCode == Keys.Down) {
                    // Down mirrors Up and keeps imgVpos_y at or above 1 - imgsize_vyZ. With
                    // imgsize_vyZ at 100 and a position of -90, the step gives -106, which is
                    // clamped to -99.
                    if (imgVpos_y + imgsize_vyZ > 1) {
                        if (imgScale <= 100) {
                            imgVpos_y -= 16;
                        } else {
                            imgVpos_y -= IMECMODE_CHARCODE * imgScale / 100;
                        }
                        if (imgVpos_y + imgsize_vyZ < 1) {
                            imgVpos_y = 1 - imgsize_vyZ;
                        }
                        viewImage();
                    }
                }else if(e.KeyCode == Keys.Left) {
                    // In the viewImageZV state, Left calls imageViewZV_F instead of panning. Right
                    // has no such alternative.
                    if (viewImageZV) {
                        imageViewZV_F();
                    }else {
                        if (imgVpos_x < imgsize_vxZ) {
                            if (imgScale <= 100) {
                                imgVpos_x += 16;
                            } else {
                                imgVpos_x += IMECMODE_CHARCODE * imgScale / 100;
                            }
                            if (imgVpos_x > imgsize_vxZ) {
                                imgVpos_x = imgsize_vxZ - 1;
                            }
                            viewImage();
                        }
                    }
                }else if(e.KeyCode == Keys.Right) {
                    if (imgVpos_x + imgsize_vxZ > 1) {
                        if (imgScale <= 100) {
                            imgVpos_x -= 16;
                        } else {
                            imgVpos_x -= IMECMODE_CHARCODE * imgScale / 100;
                        }
                        if (imgVpos_x + imgsize_vxZ < 1) {
                            imgVpos_x = 1 - imgsize_vxZ;
                        }
                        viewImage();
                    }
                }else {
                    keyFunc(e);
                }
            }else {//Viewer表示中
                resViewTabCrs(e);
            }
        }

        /// <summary>
        /// Enter closes the image view in image mode. Outside it, Enter calls resViewTabEdit in
        /// edit mode and hisTabSelect otherwise. All characters are marked handled, so none are
        /// typed into the box.
        /// </summary>
        private void textBox7_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = true;
            if (viewImageMode) {
                if (e.KeyChar == '\r') {
                    viewImage_close();
                }
            } else {
                if (e.KeyChar == '\r') {
                    if (resViewTabEditMode) {
                        resViewTabEdit();
                    }else {
                        hisTabSelect();
                    }
                }
            }
        }

        private void textBox7_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Focus is pulled back to textBox7 in image mode and in tab-3 res-view selection mode, so
        /// keys keep arriving at these handlers.
        /// </summary>
        private void textBox7_LostFocus(object sender, System.EventArgs e)
        {
            if (viewImageMode) {
                DelGe.TB_focus(textBox7);
            }else if(tabSelectIndex == 3 && resViewTabSelMode) {
                DelGe.TB_focus(textBox7);
            }
        }

        /// <summary>
        /// Removes pending messages whose IDs fall between IMECMODE_NOCONVERSION and 264 with
        /// PM_REMOVE. The loop checks the limit after each removal, so at most 101 messages are
        /// removed per call. Exceptions are ignored.
        /// </summary>
        private void clearKeyBuffer()
        {
            try {
                for (int i = 0; PeekMessage(ref msgPP, 0, IMECMODE_NOCONVERSION, 264, PeekMsgOption.PM_REMOVE); i++) {
                    if (i >= 100) {
                        break;
                    }
                }
            }catch {
            }
        }

        /// <summary>
        /// While the info pane is hidden (flag false), the title shows "ﾆｬｰ " followed by a
        /// connection mark and a tab mark. While the pane is shown, the title is just "ﾆｬｰ " and
        /// panel5 is hidden. For example, connectFlg 3 with httpJyunkaiItemCnt 5 on tab 2 gives
        /// "ﾆｬｰ [*5][ｽﾚ]".
        /// </summary>
        public void printIndicator()
        {
            if (!AppStatus.IconInfoOnOffFlag) {
                string s1 = "";     //板表示
                string s2 = "[･]";     //回転
                //メインタブ表示
                switch (tabSelectIndex) {
                    case 0: //板一覧
                        s1 = "[板]";
                        break;
                    case 1: //★
                        s1 = "[★]";
                        break;
                    case 2: //スレ一覧
                        s1 = "[ｽﾚ]";
                        break;
                    case 3: //スレッド
                        s1 = "[読]";
                        break;
                    case 4: //書き込み
                        s1 = "[書]";
                        break;
                    case 5: //ブラウザ
                        s1 = "[Br]";
                        break;
                }
                //接続状態表示
                if (connectFlg == 0) {
                    DelGe.setPanelColor(mainForm.panel5, Color.DodgerBlue);
                    DelGe.setPanelVis(panel5, false);
                    s2 = "[･]";
                } else if (connectFlg == 1) {
                    DelGe.setPanelColor(mainForm.panel5, Color.Gold);
                    DelGe.setPanelVis(panel5, false);
                    s2 = "[o]";
                } else if (connectFlg == 2) {
                    s2 = "[*]";
                    DelGe.setPanelColor(mainForm.panel5, Color.Crimson);
                    int h = DelGe.getPanelHeight(panel10);
                    DelGe.setPanelPos(panel5, h);
                    DelGe.setPanelVis(panel5, true);
                } else if (connectFlg > 2) {
                    s2 = "[*" + httpJyunkaiItemCnt.ToString() + "]";
                    DelGe.setPanelColor(mainForm.panel5, Color.Crimson);
                    int h = DelGe.getPanelHeight(panel10);
                    DelGe.setPanelPos(panel5, h);
                    DelGe.setPanelVis(panel5, true);
                } else {
                    DelGe.setPanelColor(mainForm.panel5, Color.DodgerBlue);
                    DelGe.setPanelVis(panel5, false);
                    s2 = "[･]";
                }
                DelGe.FORM_setTxt(this, "ﾆｬｰ " + s2 + s1); //表示
            } else {
                DelGe.setPanelVis(panel5, false);
                DelGe.FORM_setTxt(this, "ﾆｬｰ "); //表示
            }
            // Whichever pane branch ran, focus is put back on the list for tab 2, or on the viewer
            // for tab 3. On tab 3 the viewer is skipped while textBox4 has focus, so typing there
            // is not interrupted. Focus errors are ignored.
            try {
                switch (tabSelectIndex) {
                    case 2:
                        wmListViewX1.Focus();
                        break;
                    case 3:
                        if (!DelGe.TB_isFocus(textBox4)) {
                            DelGe.wmTextViewFocus(wmTextViewX1);
                        }
                        break;
                }
            } catch {

            }
        }
    }
}
