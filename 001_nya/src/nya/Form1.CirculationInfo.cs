/*
 * Draws and shows a small status panel for the form and holds a set of assorted Form1 handlers.
 * For the panel, jyunkaiInfoPanel_ini sizes an off-screen bitmap and its layout rectangles,
 * jyunkaiInfoPanel_print paints into that bitmap from a scripted action list, jyunkaiInfoPanel_on
 * places and shows pictureBox8, and jyunkaiInfoPanel_off hides it after a delay. Two shared flags
 * keep sizing and painting from running at the same time. The other handlers clear cached images,
 * check for a newer program version, and post replies or new topics to boards. Posting goes from
 * write2chTab, which picks the target, to write2ch, which confirms and calls write2chRes to build
 * the form fields for the board type. The last group saves, deletes and picks name/mail presets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading;
using System.Text.RegularExpressions;

namespace nya
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the fonts, the bitmap and the rectangles that jyunkaiInfoPanel_print draws
        /// with. jyunkaiInfoPrintWorkFlag1 marks a resize in progress, so print and on return early
        /// while it is set. jyunkaiInfoPrintWorkFlag marks painting in progress, so this method
        /// waits for it to clear before touching the shared bitmap.
        /// </summary>
        public void jyunkaiInfoPanel_ini()
        {
            if (AppStatus.printJyunkaiStatus == false) return;
            // A second call made while a resize is still pending returns at once instead of
            // queuing another resize.
            if (jyunkaiInfoPrintWorkFlag1) return;
            jyunkaiInfoPrintWorkFlag1 = true;
            int rr = 0;
            // Polls every 500 ms while a paint is running and pumps messages so that the paint can
            // finish. After 31 polls (about 15.5 seconds) it gives up, clears its own flag and
            // leaves the layout unchanged.
            while (jyunkaiInfoPrintWorkFlag)
            {
                if (rr > 30)
                {
                    jyunkaiInfoPrintWorkFlag1 = false;
                    return;
                }
                rr++;
                Thread.Sleep(500);
                System.Windows.Forms.Application.DoEvents();
            }
            jyunkaiInfoPrintWorkFlag = true;

            int pw = this.Width;
            int ph = this.Height;
            // A zero-sized form, for example one that is minimized or not yet laid out, would give
            // zero-sized geometry, so both flags are released and nothing is rebuilt.
            if ((pw == 0) || (ph == 0))
            {
                jyunkaiInfoPrintWorkFlag = false;
                jyunkaiInfoPrintWorkFlag1 = false;
                return;
            }
            try
            {
                jyunkaiInfoFont1.Dispose();
                this.jyunkaiInfoFont1 = new System.Drawing.Font("Tahoma", AppStatus.jyunkaiInfoFontSize1, System.Drawing.FontStyle.Regular);
                jyunkaiInfoFont2.Dispose();
                this.jyunkaiInfoFont2 = new System.Drawing.Font("Tahoma", AppStatus.jyunkaiInfoFontSize2, System.Drawing.FontStyle.Regular);
                // A stored width under 50 means no usable layout yet (jyunkaiInfoPanel_on forces
                // this by zeroing the width), so every size is derived from the form width.
                // Example: pw = 240 and block size 3 give 240/30 = 8, which is raised to the
                // minimum of 9. Then BSh = 9/2+1 = 5, H = 5*5+10 = 35, and with 4 connections W =
                // 11*6 = 66.
                if (jyunkaiInfoW < 50)
                {
                    jyunkaiInfoWL = (int)(pw / 20);
                    // The divisor shrinks as AppStatus.jyunkaiInfoBlockSize grows: size 1 divides
                    // by 40 and size 3 by 30. This makes blocks bigger for a larger setting. A
                    // setting of 9 would make the divisor zero.
                    jyunkaiInfoBS = (pw / (45 - (AppStatus.jyunkaiInfoBlockSize * 5)));
                    if (jyunkaiInfoBS < 9) jyunkaiInfoBS = 9;
                    jyunkaiInfoBSh = (int)(jyunkaiInfoBS / 2 + 1);
                    // Each connection gets one column of block width plus 2 px of spacing. The two
                    // extra columns hold the legend boxes and counters drawn on the left.
                    jyunkaiInfoW = ((jyunkaiInfoBS + 2) * (AppStatus.connectLTH + 2));
                    jyunkaiInfoH = jyunkaiInfoBSh * 5 + 10;
                }
                else
                {
                    // With a usable width already stored, the block size is taken from the
                    // existing panel width rather than the form, so the panel keeps its width. The
                    // height is recomputed only if it has fallen below 35.
                    jyunkaiInfoWL = (int)(pw / 20);
                    jyunkaiInfoBS = jyunkaiInfoW / (45 - (AppStatus.jyunkaiInfoBlockSize * 5));
                    jyunkaiInfoBSh = (int)(jyunkaiInfoBS / 2 + 1);
                    if (jyunkaiInfoH < 35) jyunkaiInfoH = (jyunkaiInfoBSh * 5 + 10);
                }

                // pictureBox8 is detached from the old bitmap before that bitmap is disposed, so
                // the control never holds a disposed image.
                if (jyunkaiInfoBmp != null)
                {
                    DelGe.PBox_setPBoxImage(pictureBox8, null);
                    jyunkaiInfoBmp.Dispose();
                }
                jyunkaiInfoBmp = new System.Drawing.Bitmap(jyunkaiInfoW, jyunkaiInfoH);
                DelGe.PBox_setPBoxImage(pictureBox8, jyunkaiInfoBmp);
                pictureBox8.Width = jyunkaiInfoW;
                pictureBox8.Height = jyunkaiInfoH;

                // The left strip is split into a top half and a bottom half. Each half has a
                // colour box (jyunkaiInfoBox1/2) at the top and a counter text area
                // (jyunkaiInfoText1/2) just below it. Box1 and Text1 are drawn with brush 1, and
                // Box2 and Text2 with brush 4.
                this.jyunkaiInfoText1.X = 1;
                this.jyunkaiInfoText1.Y = jyunkaiInfoBSh - 1;
                this.jyunkaiInfoText1.Width = (jyunkaiInfoBS) * 2;
                this.jyunkaiInfoText1.Height = (jyunkaiInfoBSh) * 3 / 2 + 6;
                this.jyunkaiInfoText2.X = 1;
                this.jyunkaiInfoText2.Y = (jyunkaiInfoH / 2) + jyunkaiInfoBSh - 1;
                this.jyunkaiInfoText2.Width = (jyunkaiInfoBS) * 2;
                this.jyunkaiInfoText2.Height = (jyunkaiInfoBSh) * 3 / 2 + 6;

                this.jyunkaiInfoBox1.X = jyunkaiInfoBS / 2;
                this.jyunkaiInfoBox1.Y = 1;
                this.jyunkaiInfoBox1.Width = jyunkaiInfoBS;
                this.jyunkaiInfoBox1.Height = jyunkaiInfoBSh;
                this.jyunkaiInfoBox2.X = jyunkaiInfoBS / 2;
                this.jyunkaiInfoBox2.Y = jyunkaiInfoH / 2;
                this.jyunkaiInfoBox2.Width = jyunkaiInfoBS;
                this.jyunkaiInfoBox2.Height = jyunkaiInfoBSh;

                // jyunkaiInfoText3 covers the whole bitmap inset by 3 px. Free text is drawn into
                // it when an 's' action gives no coordinates.
                this.jyunkaiInfoText3.X = 3;
                this.jyunkaiInfoText3.Y = 3;
                this.jyunkaiInfoText3.Width = (jyunkaiInfoW - 6);
                this.jyunkaiInfoText3.Height = (jyunkaiInfoH - 6);
                this.jyunkaiInfoTextSF.Alignment = StringAlignment.Center;
                this.jyunkaiInfoTextSF.LineAlignment = StringAlignment.Center;
                this.jyunkaiInfoTextSF2.Alignment = StringAlignment.Near;
                this.jyunkaiInfoTextSF2.LineAlignment = StringAlignment.Center;
            }
            catch
            { }
            jyunkaiInfoPrintWorkFlag = false;
            jyunkaiInfoPrintWorkFlag1 = false;
        }

        /// <summary>
        /// Paints the panel by running the action list stored in jyunkaiInfoProc for the current
        /// worker type and event code. It does nothing while a paint or a resize is in progress, or
        /// when jyunkaiInfoProcWIDtbl has 0 for the worker type. The action list is looked up first
        /// as "workerTp:eventCode" and then as "workerTp:*".
        /// </summary>
        public void jyunkaiInfoPanel_print()
        {
            if (AppStatus.printJyunkaiStatus == false) return;
            if (jyunkaiInfoPrintWorkFlag) return;
            if (jyunkaiInfoPrintWorkFlag1) return;

            if (jyunkaiInfoProcWIDtbl[jyunkaiInfoWorkerTp] == 0) return;
            jyunkaiInfoPrintWorkFlag = true;

            if (this.jyunkaiInfoBmp != null)
            {
                System.Drawing.Graphics gra = null;
                try
                {
                    gra = System.Drawing.Graphics.FromImage(this.jyunkaiInfoBmp);

                    string jyKey = "";
                    if (jyunkaiInfoProc.ContainsKey(jyunkaiInfoWorkerTp.ToString() + ":" + jyunkaiInfoEventCode)) jyKey = jyunkaiInfoWorkerTp.ToString() + ":" + jyunkaiInfoEventCode;
                    else if (jyunkaiInfoProc.ContainsKey(jyunkaiInfoWorkerTp.ToString() + ":*")) jyKey = jyunkaiInfoWorkerTp.ToString() + ":*";
                    if ((jyKey != "") && (jyunkaiInfoProc.ContainsKey(jyKey)))
                    {
                        string[] act = jyunkaiInfoProc[jyKey];
                        // The background (the wallpaper image if set, otherwise white) is painted
                        // only when there is at least one action. A missing or empty list leaves
                        // the previous picture in place.
                        if (act.Length > 0)
                        {
                            if (jyunkaiInfoWallpaper != null) gra.DrawImage(jyunkaiInfoWallpaper, 0, 0);
                            else gra.Clear(System.Drawing.Color.White);

                            // The first character of each action picks what it does, and its
                            // fields are separated by \x01. 'p' draws the image named in field 1
                            // at x = field 2 and y = field 3. 's' draws text, 'i' draws the
                            // connection bar chart, and 'w' plays a sound file. Unknown letters
                            // are ignored. An empty action string throws, and the catch below
                            // stops the rest of the list.
                            foreach (string mn in act)
                            {
                                switch (mn[0])
                                {
                                    case 'p':
                                        {
                                            string[] ss = mn.Split('\x01');
                                            int xx = Convert.ToInt32(ss[2]);
                                            int yy = Convert.ToInt32(ss[3]);
                                            if (jyunkaiInfoProcImg.ContainsKey(ss[1]))
                                                gra.DrawImage(jyunkaiInfoProcImg[ss[1]], xx, yy);
                                        }
                                        break;
                                    case 's':
                                        {
                                            string[] ss = mn.Split('\x01');
                                            string ss1 = ss[1];
                                            // Only %m carries a value (JyunkaiResult). The other
                                            // placeholders are removed so that they never show up
                                            // as literal text.
                                            ss1 = ss1.Replace("%m", JyunkaiResult.ToString());
                                            ss1 = ss1.Replace("%d", "");
                                            ss1 = ss1.Replace("%t", "");
                                            ss1 = ss1.Replace("%e", "");
                                            ss1 = ss1.Replace("%s", "");
                                            ss1 = ss1.Replace("%n", "");
                                            // Text is drawn only when icon info mode is off. It
                                            // goes at the given x,y when the action has at least
                                            // four fields, otherwise it is left-aligned and
                                            // vertically centred in jyunkaiInfoText3.
                                            if (AppStatus.IconInfoOnOffFlag == false)
                                            {
                                                if (ss.Length > 3)
                                                {
                                                    int xx = Convert.ToInt32(ss[2]);
                                                    int yy = Convert.ToInt32(ss[3]);
                                                    gra.DrawString(ss1, jyunkaiInfoFont2, jyunkaiInfoBrush4, (float)xx, (float)yy);
                                                }
                                                else
                                                    gra.DrawString(ss1, jyunkaiInfoFont2, jyunkaiInfoBrush4, this.jyunkaiInfoText3, this.jyunkaiInfoTextSF2);
                                            }
                                        }
                                        break;
                                    case 'i':
                                        {
                                            // Columns start after the two legend columns. Each
                                            // connection with a message of two or more characters
                                            // gets a stack of blocks that grows upward from the
                                            // bottom edge. The message's first character picks the
                                            // brush ('1' to '5', anything else gives brush 0), and
                                            // its second digit is the block count. Example: "23"
                                            // draws three blocks with brush 2 at y = H-(BSh+2),
                                            // then H-2(BSh+2), then H-3(BSh+2).
                                            int xx = (jyunkaiInfoBS + 2) * 2;
                                            int rr = 0;
                                            int yy = jyunkaiInfoH - (jyunkaiInfoBS + 3);
                                            for (int n = 0; n < AppStatus.connectLTH; n++)
                                            {
                                                if ((httpJyunkaiTT[n] != null) && (httpJyunkaiMsg[n].Length > 1))
                                                {
                                                    yy = jyunkaiInfoH - (jyunkaiInfoBSh + 2);
                                                    if (httpJyunkaiMsg[n][0] == '1') jyunkaiInfoBrush = jyunkaiInfoBrush1;
                                                    else if (httpJyunkaiMsg[n][0] == '2') jyunkaiInfoBrush = jyunkaiInfoBrush2;
                                                    else if (httpJyunkaiMsg[n][0] == '3') jyunkaiInfoBrush = jyunkaiInfoBrush3;
                                                    else if (httpJyunkaiMsg[n][0] == '4') jyunkaiInfoBrush = jyunkaiInfoBrush4;
                                                    else if (httpJyunkaiMsg[n][0] == '5') jyunkaiInfoBrush = jyunkaiInfoBrush5;
                                                    else jyunkaiInfoBrush = jyunkaiInfoBrush0;
                                                    rr = (int)httpJyunkaiMsg[n][1] - (int)'0';
                                                    for (int n1 = 0; n1 < rr; n1++)
                                                    {
                                                        gra.FillRectangle(jyunkaiInfoBrush, xx, yy, jyunkaiInfoBS, jyunkaiInfoBSh);
                                                        yy -= (jyunkaiInfoBSh + 2);
                                                    }
                                                }
                                                // The x position moves one column for every
                                                // connection, drawn or not, so each connection keeps
                                                // a fixed column.
                                                xx += (jyunkaiInfoBS + 2);
                                            }
                                            gra.FillRectangle(jyunkaiInfoBrush1, this.jyunkaiInfoBox1);
                                            gra.FillRectangle(jyunkaiInfoBrush4, this.jyunkaiInfoBox2);

                                            // The two counters jyunkaiGet and jyunkaiErr are drawn
                                            // centred under their matching colour boxes, in the
                                            // same colours.
                                            gra.DrawString(jyunkaiGet.ToString(), jyunkaiInfoFont1, jyunkaiInfoBrush1, this.jyunkaiInfoText1, this.jyunkaiInfoTextSF);
                                            gra.DrawString(jyunkaiErr.ToString(), jyunkaiInfoFont1, jyunkaiInfoBrush4, this.jyunkaiInfoText2, this.jyunkaiInfoTextSF);
                                        }
                                        break;
                                    case 'w':
                                        {
                                            string[] ss = mn.Split('\x01');
                                            // The sound plays asynchronously, so painting goes on
                                            // without waiting. A blank or missing file is skipped
                                            // quietly.
                                            if ((ss[1] != "") && (File.Exists(ss[1]))) WCE_PlaySound(ss[1], System.IntPtr.Zero, PlaySoundFlags.SND_FILENAME | PlaySoundFlags.SND_ASYNC);

                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    // The same bitmap is assigned to pictureBox8 again so that the control shows
                    // what was just drawn.
                    DelGe.PBox_setPBoxImage(pictureBox8, this.jyunkaiInfoBmp);
                }
                catch
                { }
                finally
                {
                    if (gra != null) gra.Dispose();
                }
            }
            // Messages are pumped before the paint flag is cleared, so a resize waiting in
            // jyunkaiInfoPanel_ini only goes ahead after the repaint has been handed to the
            // control.
            System.Windows.Forms.Application.DoEvents();
            jyunkaiInfoPrintWorkFlag = false;
        }

        /// <summary>
        /// Shows the panel. A pending hide timer is disposed first, so a later show cancels an
        /// earlier delayed hide.
        /// </summary>
        public void jyunkaiInfoPanel_on()
        {
            if (AppStatus.printJyunkaiStatus == false) return;
            if (jyunkaiInfoPrintWorkFlag) return;
            if (jyunkaiInfoPrintWorkFlag1) return;

            if (jyunkaiInfoPanelOFFtimer != null)
            {
                jyunkaiInfoPanelOFFtimer.Dispose();
                jyunkaiInfoPanelOFFtimer = null;
            }

            // A panel as wide as tabPanel1, or one with no bitmap, gets a full rebuild. Setting
            // jyunkaiInfoW to 0 sends jyunkaiInfoPanel_ini down its form-width branch. If that
            // rebuild still produces no bitmap (for example a zero-sized form or a wait that timed
            // out), nothing is shown.
            if ((pictureBox8.Width == tabPanel1.Width) || (jyunkaiInfoBmp == null))
            {
                jyunkaiInfoW = 0;
                jyunkaiInfoPanel_ini();
                if (jyunkaiInfoBmp == null) return;
            }

            pictureBox8.Width = jyunkaiInfoW;
            pictureBox8.Height = jyunkaiInfoH;
            // The bitmap is cleared to white so that the last picture does not flash before the
            // next paint.
            Graphics gra = System.Drawing.Graphics.FromImage(this.jyunkaiInfoBmp);
            gra.Clear(System.Drawing.Color.White);
            gra.Dispose();

            // In icon info mode the panel's right edge lines up with label3's right edge inside
            // panel1. Otherwise the panel sits in the bottom-right corner of the selected tab's
            // panel, jyunkaiInfoWL from the right and 2 px from the bottom. An unknown tab index
            // keeps the old location.
            if (AppStatus.IconInfoOnOffFlag)
            {
                int wwx = panel1.Location.X + label3.Width + label3.Location.X - (pictureBox8.Width);
                int wwy = panel1.Location.Y + label3.Location.Y;
                pictureBox8.Location = new System.Drawing.Point(wwx, wwy);
            }
            else
            {
                switch (tabSelectIndex)
                {
                    case 0:
                        pictureBox8.Location = new System.Drawing.Point(tabPanel1.Width - (pictureBox8.Width + jyunkaiInfoWL), tabPanel1.Height - (pictureBox8.Height + 2));
                        break;
                    case 1:
                        pictureBox8.Location = new System.Drawing.Point(tabPanel2.Width - (pictureBox8.Width + jyunkaiInfoWL), tabPanel2.Height - (pictureBox8.Height + 2));
                        break;
                    case 2:
                        pictureBox8.Location = new System.Drawing.Point(tabPanel3.Width - (pictureBox8.Width + jyunkaiInfoWL), tabPanel3.Height - (pictureBox8.Height + 2));
                        break;
                    case 3:
                        pictureBox8.Location = new System.Drawing.Point(tabPanel4.Width - (pictureBox8.Width + jyunkaiInfoWL), tabPanel4.Height - (pictureBox8.Height + 2));
                        break;
                    case 4:
                        pictureBox8.Location = new System.Drawing.Point(tabPanel5.Width - (pictureBox8.Width + jyunkaiInfoWL), tabPanel5.Height - (pictureBox8.Height + 2));
                        break;
                    default:
                        break;
                }
            }
            pictureBox8.Visible = true;
        }

        /// <summary>
        /// Starts a one-shot 5-second timer (Timeout.Infinite means no repeat) that calls
        /// jyunkaiInfoPanelOFFCB. If a hide is already pending, the call does nothing, so repeated
        /// calls do not push the hide back.
        /// </summary>
        public void jyunkaiInfoPanel_off()
        {
            if (jyunkaiInfoPanelOFFtimer == null)
            {
                jyunkaiInfoPanelOFFtimer = new System.Threading.Timer(jyunkaiInfoPanelOFFCB, null, 5000, System.Threading.Timeout.Infinite);
            }
        }

        /// <summary>
        /// Disposes the hide timer and hides pictureBox8 through DelGe, so that a later
        /// jyunkaiInfoPanel_off can start a new timer.
        /// </summary>
        public void jyunkaiInfoPanel_off_m(object sender)
        {
            if (jyunkaiInfoPanelOFFtimer != null)
            {
                jyunkaiInfoPanelOFFtimer.Dispose();
                jyunkaiInfoPanelOFFtimer = null;
            }
            DelGe.PBox_setPBoxVisN(pictureBox8, false);
        }

        private void okiniiriRecoveryURL(object sender, EventArgs e)
        {
            BBS.okiniiriDb.recoveURL();
            BBS.historyDb.recoveURL();
        }

        private void imgCacheClear(object sender, EventArgs e)
        {
            this.wmTextViewX1.imgCacheClear();
        }

        /// <summary>
        /// For each picture entry of the current topic, it deletes the cached copy in the log temp
        /// directory and its "thm2_" thumbnail under Thumbnail. Each entry can hold several URLs
        /// separated by \x01, and only the file-name part of each URL is used. Every delete is in
        /// its own try block, so one failure does not stop the rest.
        /// </summary>
        private void imgCacheFileClear(object sender, EventArgs e)
        {
            string targetfileDir = FileLib.logdir(AppStatus.logDir) + "\\temp\\";
            if ((viewTopi != null) || (viewTopiTSDT != null))
            {
                string[] pp;
                string pp1;
                foreach (int pn in viewTopiTSDT.pictureTbl.Keys)
                {
                    pp = viewTopiTSDT.pictureTbl[pn].Split('\x01');
                    foreach (string pu in pp)
                    {
                        pp1 = Path.GetFileName(pu);
                        try
                        {
                            if (File.Exists(targetfileDir + pp1))
                                File.Delete(targetfileDir + pp1);
                        }
                        catch
                        { }
                        try
                        {
                            if (File.Exists(targetfileDir + "Thumbnail\\" + "thm2_" + pp1))
                                File.Delete(targetfileDir + "Thumbnail\\" + "thm2_" + pp1);
                        }
                        catch
                        { }
                    }
                }
            }
        }

        public void centerKeyMenu()
        {
        }

        private void test()
        {
        }


        /// <summary>
        /// It does nothing until F1RSFlg is set and tabs are in use. The history panel is laid out
        /// again only when panel6's width has really changed (tracked in panel6wb). The text view
        /// is redrawn on every resize that passes these checks.
        /// </summary>
        private void panel6_Resize(object sender, EventArgs e)
        {
            if (F1RSFlg == false) return;
            if (AppStatus.useTab == false) return;
            if (AppStatus.HistoryPanel)
            {
                int wpbw = DelGe.getPanelWidth(panel6);
                if (panel6wb != wpbw)
                {
                    panel6wb = wpbw;
                    setHisPanel();
                }
            }
            wmTextViewX1.reDraw();
        }
        private void textBox8_GotFocus(object sender, EventArgs e)
        {
            wmTextViewX1.Focus();
        }

        private void tabPanel2_Resize(object sender, EventArgs e)
        {
            // It keeps the list at 85% of the panel width, for example 240 gives 204. A list with
            // zero width is left alone.
            if (wmListViewX5.Width >0 ) 
                wmListViewX5.Width = (tabPanel2.Width * 85) / 100;
        }
        public void fm1KeyDown(object sender, KeyEventArgs e)
        {
            Form1_KeyDown(sender, e);
        }

        public void fm1KeyUp(object sender, KeyEventArgs e)
        {
            Form1_KeyUp(sender, e);
        }
        private void Form1_Activated(object sender, EventArgs e)
        {
        }
        private void Form1_Deactivate(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Downloads the update info file to the program's temp folder and reads it as
        /// tab-separated key/value lines. "ver" sets the version, "file" adds to updfile and
        /// "message" appends to msgbuf. Lines that are empty, have no tab or use an unknown key are
        /// skipped.
        /// </summary>
        private void nyaUpdate(object sender, EventArgs e)
        {
            bool gr = http.downloadData("http://updates.example/latest/updateInfo.txt", AppStatus.programDir + "\\temp\\updateInfo.txt");
            string vinfo = "";
            StringBuilder msgbuf = new StringBuilder();
            List<string> updfile = new List<string>();
            if (gr == true)
            {
                StreamReader sr = null;
                try
                {
                    if (File.Exists(AppStatus.programDir + "\\temp\\updateInfo.txt"))
                    {
                        sr = new StreamReader(AppStatus.programDir + "\\temp\\updateInfo.txt", System.Text.Encoding.Default);
                        if (sr != null)
                        {
                            string ss;
                            string[] nn;
                            while (sr.Peek() != -1)
                            {
                                ss = sr.ReadLine();
                                if (ss != "")
                                {
                                    nn = ss.Split('\t');
                                    if (nn.Length > 1)
                                    {
                                        switch (nn[0])
                                        {
                                            case "ver":
                                                vinfo = nn[1];
                                                break;
                                            case "file":
                                                updfile.Add(nn[1]);
                                                break;
                                            case "message":
                                                msgbuf.Append(nn[1] + "\r\n");
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                { }
                finally
                {
                    if (sr != null) sr.Close();
                    sr = null;
                }
                // Any version string that differs from AppStatus.verinfo counts as new. The
                // strings are not compared for order. If the user agrees and nyaUpdate.exe exists,
                // nyaUpdateFlag is set and the form is closed. If the updater is missing, the
                // update is dropped without a message.
                if ((vinfo != "") && (vinfo != AppStatus.verinfo))
                {
                    DialogResult dd = MessageBox.Show("新しいバージョンがあります。\r\n更新しますか？", "new Version", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    if (dd == DialogResult.Yes)
                    {
                        if (File.Exists(AppStatus.programDir + "\\nyaUpdate.exe"))
                        {
                            nyaUpdateFlag = true;
                            this.Close();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("更新はありません");
                }
            }
            else
            {
                MessageBox.Show("アップデート確認エラー");
            }
        }
        private void write2chTab(object sender, EventArgs e)
        {
            write2chTab();
        }
        /// <summary>
        /// Opens the posting tab (index 4) for the list being viewed. From the board tab (2) it
        /// posts a new topic, with an editable title. From the topic tab (3) it posts a reply, and
        /// the title field is locked to the topic title. The tab it came from is saved in
        /// w2chtabkeep. On any other tab, or with nothing selected, it does nothing.
        /// </summary>
        private void write2chTab()
        {
            switch (tabSelectIndex)
            {
                case 2:
                    if (viewBoard != null)
                    {
                        w2chtabkeep = 2;
                        writeType = 1;
                        writeBode = viewBoard;
                        selectTab(4);
                        textBox1.ReadOnly = false;
                        textBox1.Text = "";
                    }
                    break;
                case 3:
                    if (viewTopi != null)
                    {
                        w2chtabkeep = 3;
                        writeType = 2;
                        writeTopi = viewTopi;
                        selectTab(4);
                        textBox1.ReadOnly = true;
                        textBox1.Text = viewTopi.title;
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Posts the message in textBox2 after the user confirms. A new topic needs writeBode. A
        /// reply needs viewTopi, and the reading position is saved first; if saveViewPos reports a
        /// change, both list views are refreshed. Any other state cancels the post.
        /// </summary>
        private void write2ch()
        {
            if (textBox2.Text == "") return;
            if (writeType == 1)
            {
                if (writeBode == null) return;
            }
            else if ((writeType == 2) && (viewTopi != null))
            {
                if (saveViewPos(false))
                {
                    updateTP1();
                    wmListViewX1.viewUpdate();
                    updateTP2();
                    wmListViewX2.viewUpdate();
                }
            }
            else
                return;
            http.quickResModeFlag = false;
            DialogResult dd = MessageBox.Show("書き込み確認", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            if (dd != DialogResult.OK) return;
            // The write helpers return false on success and true on failure. On success the
            // message is cleared and the form goes back to the board or topic tab and reloads it,
            // so the new post shows up.
            bool rx = true;
            http.bordtypeW = 0;
            if (writeType == 1)
            {
                rx = write2chTopi();
            }
            else
            {
                rx = write2chRes(textBox2.Text);
            }
            if (rx == false)
            {
                textBox2.Text = "";
                if (writeType == 1)
                {
                    selectTab(2);
                    if (viewBoard != null)
                    {
                        updateMode = true;
                        viewBoard.update();
                    }
                }
                else if (writeType == 2)
                {
                    selectTab(3, false);
                    this.wmTextViewX1.Focus();
                    if (viewTopi != null)
                    {
                        // The reply view's current position is kept only when it is positive, so
                        // that a position of 0 does not overwrite the stored one before the
                        // reload.
                        int wpp = this.wmTextViewX1.getViewPos();
                        if (wpp > 0) viewTopi.pos = wpp;
                        updateMode = true;
                        if (AppStatus.TopicResLRScrollDef) this.wmTextViewX1.keyMode = AppStatus.TopicResLRScrollMode;
                        viewTopiTSDT.update();
                    }
                }
            }
            // bordtypeW is reset after every post attempt, so a later request does not inherit the
            // last board type.
            http.bordtypeW = 0;
        }
        private bool write2chRes(string MsgValue)
        {
            return write2chRes(MsgValue, false);
        }
        /// <summary>
        /// Builds the POST fields for a reply to viewTopi and sends them. It returns false only
        /// when http.write2chSuccess is set afterwards. An exception while building the fields
        /// shows an error and returns true without sending anything. ageFlg forces the mail field
        /// to "age", ahead of the sage checkbox and the mail box.
        /// </summary>
        private bool write2chRes(string MsgValue, bool ageFlg)
        {
            bool rr = true;
            Regex re;
            Match ma;
            System.Collections.Hashtable pdata = new System.Collections.Hashtable();
            string posturl = "";
            http.bordtypeW = 0;
            try
            {
                if (viewTopi != null)
                {
                    try
                    {
                        BBS.historyDb.addSureHis(viewTopi, 3, true);
                    }
                    catch
                    { }
                    // The board type from BBScheck sets both the field names and the target URL,
                    // and it is also passed on to http through bordtypeW.
                    int tp = BBScheck.getBodeType(viewTopi.parent.url);
                    http.bordtypeW = tp;
                    if ((tp == 3) || (tp == 2))
                    {
                        pdata["submit"] = "書き込む";
                        re = new Regex(@"^(.*)/(.*)$");
                        ma = re.Match(viewTopi.parent.url.TrimEnd('/'));
                        Regex re1 = new Regex(@"^(\d+)\..*");
                        Match ma1 = re1.Match(viewTopi.id);
                        pdata["Referer"] = "http://" + ma.Groups[1].Value + "/";
                        pdata["BBS"] = ma.Groups[2].Value;
                        pdata["KEY"] = ma1.Groups[1].Value;
                        posturl = "http://" + ma.Groups[1].Value + "/bbs/write.cgi";
                        re = new Regex(@"^(.+)\.cgi");
                        ma = re.Match(viewTopi.id);
                        pdata["KEY"] = ma.Groups[1].Value;
                        pdata["TIME"] = "1104688508";
                        pdata["NAME"] = textBox6.Text;
                        if (ageFlg) pdata["MAIL"] = "age";
                        else if (checkBox1.Checked) pdata["MAIL"] = "sage";
                        else pdata["MAIL"] = textBox3.Text;
                        pdata["MESSAGE"] = MsgValue;
                    }
                    else if (tp == 1)
                    {
                        pdata["submit"] = "書き込む";
                        re = new Regex(@"^(.*)/(.*)/(.*)$");
                        ma = re.Match(viewTopi.parent.url.TrimEnd('/'));
                        Regex re1 = new Regex(@"^(\d+)\..*");
                        Match ma1 = re1.Match(viewTopi.id);
                        pdata["Referer"] = "http://" + viewTopi.parent.url.TrimEnd('/') + "/";
                        pdata["BBS"] = ma.Groups[3].Value;
                        pdata["DIR"] = ma.Groups[2].Value;
                        pdata["KEY"] = ma1.Groups[1].Value;
                        posturl = "http://" + ma.Groups[1].Value + "/bbs/write.cgi/" + ma.Groups[2].Value + "/" + ma.Groups[3].Value + "/" + ma1.Groups[1].Value + @"/";
                        pdata["TIME"] = "1200754369";
                        pdata["NAME"] = textBox6.Text;
                        if (ageFlg) pdata["MAIL"] = "age";
                        else if (checkBox1.Checked) pdata["MAIL"] = "sage";
                        else pdata["MAIL"] = textBox3.Text;
                        pdata["MESSAGE"] = MsgValue;
                    }
                    else
                    {
                        http.write2chDOLIB = checkBox2.Checked;
                        pdata["submit"] = "書き込む";
                        re = new Regex(@"(.+/)([^/]+)/$");
                        ma = re.Match(viewTopi.parent.url);
                        pdata["Referer"] = "http://" + viewTopi.parent.url;
                        pdata["bbs"] = ma.Groups[2].Value;
                        posturl = "http://" + ma.Groups[1].Value + "test/bbs.cgi";
                        re = new Regex(@"^(.+)\.dat");
                        ma = re.Match(viewTopi.id);
                        pdata["key"] = ma.Groups[1].Value;
                        pdata["time"] = "1104688508";
                        pdata["FROM"] = textBox6.Text;
                        if (ageFlg) pdata["mail"] = "age";
                        else if (checkBox1.Checked) pdata["mail"] = "sage";
                        else pdata["mail"] = textBox3.Text;
                        pdata["MESSAGE"] = MsgValue;
                    }
                }
            }
            catch
            {
                MessageBox.Show("書き込みデータエラー", "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return rr;
            }
            // An exception during the request is swallowed, so the result rests only on
            // http.write2chSuccess.
            try
            {
                http.getWebDataP(posturl, pdata);
            }
            catch
            { }
            if (http.write2chSuccess) rr = false;
            return rr;
        }
        private void handleSave(object sender, EventArgs e)
        {
            handleSave();
        }
        /// <summary>
        /// Deletes any identical name/mail pair first, so saving twice does not create duplicates.
        /// The default pair, an empty name with sage, is never stored because the context menu
        /// always shows it.
        /// </summary>
        private void handleSave()
        {
            handleDel();
            string name1 = textBox6.Text;
            string mail1 = textBox3.Text;
            if (checkBox1.Checked) mail1 = "sage";
            if ((name1 != "") || (mail1 != "sage")) AppStatus.handleTBL.Add(name1 + "\t" + mail1);
            AppStatus.save();
        }

        private void handleDel(object sender, EventArgs e)
        {
            handleDel();
        }
        private void handleDel()
        {
            string name1 = textBox6.Text;
            string mail1 = textBox3.Text;
            // A ticked sage box always stands for the mail "sage", whatever is typed in textBox3.
            // handleSave and handle follow the same rule, so entries match.
            if (checkBox1.Checked) mail1 = "sage";
            string itm = name1 + "\t" + mail1; 
            try
            {
                AppStatus.handleTBL.Remove(itm);
            }
            catch
            { }
            AppStatus.save();
        }

        private void handle(object sender, EventArgs e)
        {
            handle();
        }
        /// <summary>
        /// Rebuilds the preset menu and shows it near the form's top-left corner. There are two
        /// fixed entries (empty name with and without sage), followed by each saved entry that
        /// splits into exactly two tab-separated fields. The entry that matches the current name
        /// and mail is checked. Every item's text uses the "@[name] #[mail]" form that handleSet
        /// parses back.
        /// </summary>
        private void handle()
        {
            contextMenu1.MenuItems.Clear();
            string name1 = textBox6.Text;
            string mail1 = textBox3.Text;
            if (checkBox1.Checked) mail1 = "sage";
            MenuItem mi;
            mi = new MenuItem();
            mi.Click += new EventHandler(handleSet);
            mi.Text = "@[] #[sage]";
            if ((name1 == "") && (mail1 == "sage")) mi.Checked = true; 
            contextMenu1.MenuItems.Add(mi);

            mi = new MenuItem();
            mi.Click += new EventHandler(handleSet);
            mi.Text = "@[] #[]";
            if ((name1 == "") && (mail1 == "")) mi.Checked = true; 
            contextMenu1.MenuItems.Add(mi);

            foreach (string handleitm in AppStatus.handleTBL)
            {
                if (handleitm != "")
                {
                    string[] nn = handleitm.Split('\t');
                    if (nn.Length == 2)
                    {
                        mi = new MenuItem();
                        mi.Click += new EventHandler(handleSet);
                        mi.Text = "@[" + nn[0] + "] #[" + nn[1] + "]";
                        if ((nn[0] == name1) && (nn[1] == mail1)) mi.Checked = true; 
                        contextMenu1.MenuItems.Add(mi);
                    }
                }
            }
            contextMenu1.Show(mainForm, new Point(mainForm.Width / 10, mainForm.Height / 10));
        }
        private void handleSet(object sender, EventArgs e)
        {
            string ss = ((MenuItem)sender).Text;
            // The groups are greedy, so a name that contains "] #[" itself splits at the last such
            // sequence.
            Regex re = new Regex(@"^@\[(.*)\] #\[(.*)\]$");
            Match ma = re.Match(ss);
            if (ma.Success)
            {
                handleSet(ma.Groups[1].Value, ma.Groups[2].Value);
            }
            else
            {
                MessageBox.Show("ハンドルを設定できませんでした");
            }
        }

        /// <summary>
        /// A mail of "sage" ticks the sage box and empties the mail box, so the box, not the text,
        /// carries sage. Every menu item in menuItemContentsChgTbl[0] is renamed to show the new
        /// pair.
        /// </summary>
        private void handleSet(string name, string mail)
        {
            textBox6.Text = name;
            if (mail == "sage")
            {
                checkBox1.Checked = true;
                textBox3.Text = "";
            }
            else
            {
                checkBox1.Checked = false;
                textBox3.Text = mail;
            }
            foreach (MenuItem mi in menuItemContentsChgTbl[0])
            {
                mi.Text = "投稿 @[" + name + "] #[" + mail + "]";
            }
        }
    }
}
