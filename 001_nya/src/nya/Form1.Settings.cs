/*
 * Shows the application's settings dialog and, when the user confirms it, copies the dialog's
 * control values into the shared AppStatus settings. The dialog object is created on the first
 * call and kept in SettingForm, so later calls reuse it. After OK, each tab's block runs only when
 * its flag in SettingForm.tabCnt is true, so tabs with a false flag leave their AppStatus fields
 * unchanged. Each block swallows its own exceptions: a bad value stops the rest of that block,
 * keeps the fields already assigned, and does not affect other tabs. AppStatus.save() and prmSet()
 * then run once, after all blocks.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace nya
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        #region 設定処理
        /// <summary>
        /// Runs on the UI thread and blocks while the dialog is open. If the user cancels, nothing
        /// is assigned, saved or reapplied.
        /// </summary>
        private void setting()
        {
            // The first call constructs the dialog. Later calls call setParameter on the existing
            // instance instead of building a new form, so the same Form2 and its tab controls
            // persist between openings.
            if (SettingForm == null)
            {
                SettingForm = new nya.Form2();
            }
            else
            {
                SettingForm.setParameter();
            }

            // The version label is rewritten on every opening, whether the dialog is new or
            // reused.
            SettingForm.label7.Text = AppStatus.verinfo;

            // ShowDialog is modal, so the code below runs only after the dialog closes. Only an OK
            // result applies the settings.
            System.Windows.Forms.DialogResult res = SettingForm.ShowDialog();
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                // Each tabCnt index gates one settings page (UCSET01 for index 0, UCSET02 for
                // index 1, and so on). The array must have at least 14 entries, because indexes 0
                // through 13 are read below.
                if (SettingForm.tabCnt[0])
                {
                    #region 情報取得
                    // Convert.ToInt32 on text throws FormatException for an empty or non-numeric
                    // value. Most numeric combo boxes here have no empty-text check, so such a
                    // value ends this block at that field and the catch below discards the
                    // exception.
                    try
                    {
                        AppStatus.boardListURL = SettingForm.UCSET01.textBox4.Text;
                        AppStatus.logDir = SettingForm.UCSET01.textBox3.Text;
                        AppStatus.scrollEventOK = SettingForm.UCSET01.checkBox12.Checked;
                        AppStatus.listScrollWaitFst = Convert.ToInt32(SettingForm.UCSET01.comboBox10.Text);
                        AppStatus.listScrollWait = Convert.ToInt32(SettingForm.UCSET01.comboBox1.Text);
                        AppStatus.listScrollWaitAccel = Convert.ToInt32(SettingForm.UCSET01.comboBox9.Text);
                        AppStatus.viewScrollWait = Convert.ToInt32(SettingForm.UCSET01.comboBox8.Text);
                        AppStatus.viewScrollWaitAccel = Convert.ToInt32(SettingForm.UCSET01.comboBox7.Text);
                        AppStatus.infoFontSize = Convert.ToInt32(SettingForm.UCSET01.comboBox5.Text);
                        AppStatus.ChangeIMEmode = SettingForm.UCSET01.checkBox11.Checked;
                        AppStatus.AdjustDateTime = SettingForm.UCSET01.checkBox10.Checked;
                        AppStatus.AAsensor = SettingForm.UCSET01.checkBox9.Checked;
                        AppStatus.nextOkiniReload = SettingForm.UCSET01.checkBox1.Checked;
                        AppStatus.HistoryReload = SettingForm.UCSET01.checkBox8.Checked;
                        AppStatus.ResViewRecovery = SettingForm.UCSET01.checkBox7.Checked;
                        AppStatus.grabAndDragScroll = SettingForm.UCSET01.checkBox5.Checked;
                        AppStatus.viewVanishTopic = SettingForm.UCSET01.checkBox4.Checked;
                        AppStatus.JyunkaiVibration = SettingForm.UCSET01.checkBox3.Checked;
                        AppStatus.JyunkaiVibrationCnt = Convert.ToInt32(SettingForm.UCSET01.comboBox4.Text);
                        AppStatus.fontBoldLim = Convert.ToInt32(SettingForm.UCSET01.comboBox6.Text);
                        AppStatus.useTab = SettingForm.UCSET01.checkBox6.Checked;
                        AppStatus.tabFontSize = Convert.ToInt32(SettingForm.UCSET01.comboBox3.Text);
                        // The empty-text check keeps the previous tabWidth when the combo box is
                        // blank, instead of throwing.
                        if (SettingForm.UCSET01.comboBox2.Text != "") AppStatus.tabWidth = Convert.ToInt32(SettingForm.UCSET01.comboBox2.Text);
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[1])
                {
                    #region 情報取得
                    try
                    {
                        AppStatus.writeTabMove = SettingForm.UCSET02.ckb21.Checked;
                        AppStatus.okiniAddTop = SettingForm.UCSET02.ckb22.Checked;
                        AppStatus.rdLinebreak = SettingForm.UCSET02.ckb23.Checked;
                        AppStatus.cutConnection = SettingForm.UCSET02.checkBox6.Checked;
                        if (SettingForm.UCSET02.comboBox1.Text != "") AppStatus.connectLTH = Convert.ToInt32(SettingForm.UCSET02.comboBox1.Text);
                        AppStatus.nextokiniview = SettingForm.UCSET02.checkBox7.Checked;
                        // Both popup flags are reset to 0 first, so an unchecked box always yields
                        // 0 and a checked one yields 1.
                        AppStatus.usePopupList = 0;
                        AppStatus.usePopupView = 0;
                        if (SettingForm.UCSET02.checkBox39.Checked) AppStatus.usePopupList = 1;
                        if (SettingForm.UCSET02.checkBox40.Checked) AppStatus.usePopupView = 1;
                        // The inner try keeps a bad popup-time value from skipping the sizes and
                        // options assigned after it. If the first value fails, the second is not
                        // read either.
                        try
                        {
                            AppStatus.listPopupTime = Convert.ToInt32(SettingForm.UCSET02.comboBox4.Text);
                            AppStatus.viewPopupTime = Convert.ToInt32(SettingForm.UCSET02.comboBox5.Text);
                        }
                        catch { }
                        // NumericUpDown.Value is a decimal. Convert.ToInt32 rounds it to the
                        // nearest integer, and exact halves go to the even neighbour.
                        AppStatus.infoHeight = Convert.ToInt32(SettingForm.UCSET02.numericUpDown2.Value);
                        AppStatus.QRHeight = Convert.ToInt32(SettingForm.UCSET02.numericUpDown3.Value);
                        AppStatus.wmvScrollBarWidth = Convert.ToInt32(SettingForm.UCSET02.numericUpDown4.Value);
                        AppStatus.wmVTabLblSize = Convert.ToInt32(SettingForm.UCSET02.numericUpDown5.Value);
                        AppStatus.HistorySize = Convert.ToInt32(SettingForm.UCSET02.numericUpDown6.Value);
                        // Builds a bit mask from four check boxes with weights 1, 2, 4 and 8. For
                        // example, checkBox13 and checkBox15 checked give 1 + 4 = 5, and all four
                        // give 15.
                        int w = 0;
                        if (SettingForm.UCSET02.checkBox13.Checked) w++;
                        if (SettingForm.UCSET02.checkBox14.Checked) w += 2;
                        if (SettingForm.UCSET02.checkBox15.Checked) w += 4;
                        if (SettingForm.UCSET02.checkBox16.Checked) w += 8;
                        AppStatus.businessModeType = w;
                        AppStatus.useOkiniCate = SettingForm.UCSET02.checkBox17.Checked;
                        // The control's value is stored as tenths. For example, a value of 15
                        // becomes an autoScrollSpeed of 1.5.
                        AppStatus.autoScrollSpeed = (double)SettingForm.UCSET02.numericUpDown1.Value / (double)10;
                        if (SettingForm.UCSET02.comboBox21.Text != "") AppStatus.imgKeepLength = Convert.ToInt32(SettingForm.UCSET02.comboBox21.Text);
                        if (SettingForm.UCSET02.comboBox22.Text != "") AppStatus.imgThmKeepLength = Convert.ToInt32(SettingForm.UCSET02.comboBox22.Text);
                        // SelectedIndex is -1 when no item is selected, and that -1 is stored as
                        // is.
                        AppStatus.imageViewerDefSize = Convert.ToInt32(SettingForm.UCSET02.comboBox23.SelectedIndex);
                        AppStatus.QResPosTop = SettingForm.UCSET02.checkBox47.Checked;
                        // The explicit cast from decimal to int truncates toward zero rather than
                        // rounding. The inner try keeps an overflow here from skipping the options
                        // after it.
                        try
                        {
                            AppStatus.topicGetRecordLimit = (int)SettingForm.UCSET02.numericUpDown7.Value;
                        }
                        catch { };
                        AppStatus.useCenterKeyMenu = SettingForm.UCSET02.checkBox2.Checked;
                        AppStatus.inertialScroll = SettingForm.UCSET02.checkBox1.Checked;
                        if (SettingForm.UCSET02.comboBox3.Text != "") AppStatus.inertialScrollAC = Convert.ToInt32(SettingForm.UCSET02.comboBox3.Text);
                        if (SettingForm.UCSET02.comboBox2.Text != "") AppStatus.inertialScrollCF = Convert.ToInt32(SettingForm.UCSET02.comboBox2.Text);
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[2])
                {
                    #region 情報取得
                    try
                    {
                        // Assigns the table object that the proxy control exposes. AppStatus and
                        // the control then refer to the same object if it is a reference type.
                        AppStatus.proxyTBL = SettingForm.UCSET03.proxyTBL;
                        // The empty-text checks keep the previous proxy and reload values when the
                        // combo boxes are blank.
                        if (SettingForm.UCSET03.comboBox15.Text != "") AppStatus.proxyR = SettingForm.UCSET03.comboBox15.Text;
                        if (SettingForm.UCSET03.comboBox16.Text != "") AppStatus.proxyW = SettingForm.UCSET03.comboBox16.Text;
                        if (SettingForm.UCSET03.cmb42.Text != "") AppStatus.autoReloadTime = Convert.ToInt32(SettingForm.UCSET03.cmb42.Text);
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[3])
                {
                    #region 情報取得
                    try
                    {
                        // External program paths and their option strings are stored verbatim,
                        // with no validation; empty text is stored as an empty string. This block
                        // has no conversions, so only a failure in the control accesses can skip
                        // its later fields.
                        AppStatus.FProcBbsWrite = SettingForm.UCSET04.textBox18.Text;
                        AppStatus.FProcBbsWriteOpt = SettingForm.UCSET04.textBox19.Text;
                        AppStatus.BProcBbsWrite = SettingForm.UCSET04.textBox21.Text;
                        AppStatus.BProcBbsWriteOpt = SettingForm.UCSET04.textBox20.Text;
                        AppStatus.FProcLiveMode = SettingForm.UCSET04.textBox23.Text;
                        AppStatus.FProcLiveModeOpt = SettingForm.UCSET04.textBox22.Text;
                        AppStatus.BProcLiveMode = SettingForm.UCSET04.textBox25.Text;
                        AppStatus.BProcLiveModeOpt = SettingForm.UCSET04.textBox24.Text;
                        AppStatus.FProcCutConnexion = SettingForm.UCSET04.textBox27.Text;
                        AppStatus.FProcCutConnexionOpt = SettingForm.UCSET04.textBox26.Text;
                        AppStatus.FProcImageViewer = SettingForm.UCSET04.textBox31.Text;
                        AppStatus.FProcImageViewerOpt = SettingForm.UCSET04.textBox30.Text;
                        AppStatus.BrowserPath = SettingForm.UCSET04.textBox17.Text;
                        AppStatus.youtubeBrowser = SettingForm.UCSET04.textBox32.Text;
                        AppStatus.youtubeBrowserOpt = SettingForm.UCSET04.textBox29.Text;
                        AppStatus.ProcApplication1 = SettingForm.UCSET04.textBox28.Text;
                        AppStatus.ProcApplication2 = SettingForm.UCSET04.textBox15.Text;
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[4])
                {
                    #region 情報取得
                    try
                    {
                        // Font names are taken from the combo box text as typed or selected. Sizes
                        // are converted only when non-empty, so a blank size keeps its old value.
                        AppStatus.BoardCategoryFontName = SettingForm.UCSET05.cmb01.Text;
                        if (SettingForm.UCSET05.cmb02.Text != "") AppStatus.BoardCategoryFontSize = Convert.ToInt32(SettingForm.UCSET05.cmb02.Text);
                        // Colours are read from the BackColor of the picker buttons and stored as
                        // 32-bit ARGB integers through Color.ToArgb, so they can be saved as
                        // numbers.
                        AppStatus.BoardCategoryColorB = (SettingForm.UCSET05.button1.BackColor).ToArgb();
                        AppStatus.BoardCategoryColorB2 = (SettingForm.UCSET05.button26.BackColor).ToArgb();
                        AppStatus.BoardCategoryColorF = (SettingForm.UCSET05.button10.BackColor).ToArgb();
                        AppStatus.BoardNameFontName = SettingForm.UCSET05.cmb04.Text;
                        if (SettingForm.UCSET05.cmb03.Text != "") AppStatus.BoardNameFontSize = Convert.ToInt32(SettingForm.UCSET05.cmb03.Text);
                        AppStatus.BoardNameColorB = (SettingForm.UCSET05.button2.BackColor).ToArgb();
                        AppStatus.BoardNameColorB2 = (SettingForm.UCSET05.button25.BackColor).ToArgb();
                        AppStatus.BoardNameColorF = (SettingForm.UCSET05.button9.BackColor).ToArgb();
                        AppStatus.OkiniFontName = SettingForm.UCSET05.cmb20.Text;
                        if (SettingForm.UCSET05.cmb19.Text != "") AppStatus.OkiniFontSize = Convert.ToInt32(SettingForm.UCSET05.cmb19.Text);
                        if (SettingForm.UCSET05.cmb23.Text != "") AppStatus.OkiniSFontSize = Convert.ToInt32(SettingForm.UCSET05.cmb23.Text);
                        AppStatus.OkiniNumFontName = SettingForm.UCSET05.comboBox18.Text;
                        if (SettingForm.UCSET05.comboBox17.Text != "") AppStatus.OkiniNumFontSize = Convert.ToInt32(SettingForm.UCSET05.comboBox17.Text);
                        AppStatus.OkiniColorB = (SettingForm.UCSET05.button17.BackColor).ToArgb();
                        AppStatus.OkiniColorB2 = (SettingForm.UCSET05.button24.BackColor).ToArgb();
                        AppStatus.OkiniColorF = (SettingForm.UCSET05.button16.BackColor).ToArgb();
                        if (SettingForm.UCSET05.cmb16.Text != "") AppStatus.OkiniLine = Convert.ToInt32(SettingForm.UCSET05.cmb16.Text);
                        AppStatus.TopicFontName = SettingForm.UCSET05.cmb06.Text;
                        if (SettingForm.UCSET05.cmb05.Text != "") AppStatus.TopicFontSize = Convert.ToInt32(SettingForm.UCSET05.cmb05.Text);
                        AppStatus.TopicNumFontName = SettingForm.UCSET05.cmb14.Text;
                        if (SettingForm.UCSET05.cmb12.Text != "") AppStatus.TopicNumFontSize = Convert.ToInt32(SettingForm.UCSET05.cmb12.Text);
                        AppStatus.TopicColorB = (SettingForm.UCSET05.button3.BackColor).ToArgb();
                        AppStatus.TopicColorB2 = (SettingForm.UCSET05.button23.BackColor).ToArgb();
                        AppStatus.TopicColorF = (SettingForm.UCSET05.button8.BackColor).ToArgb();
                        if (SettingForm.UCSET05.cmb15.Text != "") AppStatus.TopicLine = Convert.ToInt32(SettingForm.UCSET05.cmb15.Text);
                        AppStatus.popupFontName = SettingForm.UCSET05.comboBox14.Text;
                        if (SettingForm.UCSET05.comboBox13.Text != "") AppStatus.popupFontSize = Convert.ToInt32(SettingForm.UCSET05.comboBox13.Text);
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[5])
                {
                    #region 情報取得
                    try
                    {
                        // Same pattern as the previous page: names are stored directly, numeric
                        // sizes only when non-empty, and colours come from button BackColor as
                        // ARGB integers.
                        AppStatus.TopicResFontName = SettingForm.UCSET06.cmb08.Text;
                        if (SettingForm.UCSET06.cmb07.Text != "") AppStatus.TopicResFontSize = Convert.ToInt32(SettingForm.UCSET06.cmb07.Text);
                        AppStatus.smallViewFontName = SettingForm.UCSET06.cmb22.Text;
                        if (SettingForm.UCSET06.cmb21.Text != "") AppStatus.smallViewFontSize = Convert.ToInt32(SettingForm.UCSET06.cmb21.Text);
                        AppStatus.QResFontName = SettingForm.UCSET06.comboBox3.Text;
                        if (SettingForm.UCSET06.comboBox2.Text != "") AppStatus.QResFontSize = Convert.ToInt32(SettingForm.UCSET06.comboBox2.Text);
                        if (SettingForm.UCSET06.cmb13.Text != "") AppStatus.TopicResLineSkip = Convert.ToInt32(SettingForm.UCSET06.cmb13.Text);
                        AppStatus.TopicResColorF = (SettingForm.UCSET06.button7.BackColor).ToArgb();
                        AppStatus.TopicResColorB = (SettingForm.UCSET06.button4.BackColor).ToArgb();
                        AppStatus.TopicResColor4 = (SettingForm.UCSET06.button12.BackColor).ToArgb();
                        AppStatus.TopicResColor3 = (SettingForm.UCSET06.button13.BackColor).ToArgb();
                        AppStatus.TopicResColor2 = (SettingForm.UCSET06.button14.BackColor).ToArgb();
                        AppStatus.TopicResColor5 = (SettingForm.UCSET06.button11.BackColor).ToArgb();
                        AppStatus.TopicResColor6 = (SettingForm.UCSET06.button5.BackColor).ToArgb();
                        AppStatus.TopicResColor7 = (SettingForm.UCSET06.button6.BackColor).ToArgb();

                        AppStatus.priintReadMarker = SettingForm.UCSET06.checkBox48.Checked;
                        AppStatus.readMarkerColor = SettingForm.UCSET06.button42.BackColor.ToArgb();
                        AppStatus.printReadMarkerFF = SettingForm.UCSET06.checkBox1.Checked;
                        // This numeric field has no empty check. NumericUpDown.Value is always a
                        // decimal, so the only conversion failure would be an out-of-range value.
                        AppStatus.ancResNumColoringLim = Convert.ToInt32(SettingForm.UCSET06.numericUpDown1.Value);
                        AppStatus.inlinePicture = SettingForm.UCSET06.checkBox37.Checked;
                        // Only an exact match of the combo box text with this item text selects
                        // quality 1. Any other text, including empty, gives 0.
                        if (SettingForm.UCSET06.comboBox20.Text == "高画質")
                        {
                            AppStatus.imageViewerZoomQuality = 1;
                        }
                        else
                        {
                            AppStatus.imageViewerZoomQuality = 0;
                        }
                        AppStatus.inlinePicHorizontalLine = SettingForm.UCSET06.checkBox38.Checked;
                        AppStatus.nondefNameChgFont = SettingForm.UCSET06.checkBox41.Checked;
                        // Builds a flag value starting at 192, adding 1, 2, 4, 8 and 16 for five
                        // check boxes and IMECMODE_CHARCODE for a sixth. For example, checkBox22
                        // and checkBox25 checked give 192 + 1 + 8 = 201.
                        int v1 = 192;
                        if (SettingForm.UCSET06.checkBox22.Checked) v1++;
                        if (SettingForm.UCSET06.checkBox23.Checked) v1 += 2;
                        if (SettingForm.UCSET06.checkBox24.Checked) v1 += 4;
                        if (SettingForm.UCSET06.checkBox25.Checked) v1 += 8;
                        if (SettingForm.UCSET06.checkBox30.Checked) v1 += 16;
                        if (SettingForm.UCSET06.checkBox36.Checked) v1 += IMECMODE_CHARCODE;
                        AppStatus.sureViewSet1 = v1;
                        AppStatus.sureViewSet1SmallSizeFL = SettingForm.UCSET06.checkBox44.Checked;
                        // Same encoding for the second set, with the check boxes read in reverse
                        // numeric order (29, 28, 27, 26 for weights 1, 2, 4, 8). Swapping boxes
                        // here changes which bit each one sets.
                        int v2 = 192;
                        if (SettingForm.UCSET06.checkBox29.Checked) v2++;
                        if (SettingForm.UCSET06.checkBox28.Checked) v2 += 2;
                        if (SettingForm.UCSET06.checkBox27.Checked) v2 += 4;
                        if (SettingForm.UCSET06.checkBox26.Checked) v2 += 8;
                        if (SettingForm.UCSET06.checkBox31.Checked) v2 += 16;
                        if (SettingForm.UCSET06.checkBox35.Checked) v2 += IMECMODE_CHARCODE;
                        AppStatus.sureViewSet2 = v2;
                        AppStatus.sureViewSet2SmallSizeFL = SettingForm.UCSET06.checkBox45.Checked;

                        AppStatus.reduceAA = SettingForm.UCSET06.checkBox42.Checked;
                        AppStatus.reverseAA = SettingForm.UCSET06.checkBox43.Checked;
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[6])
                {
                    #region 情報取得
                    try
                    {
                        // The selected index is stored directly, so -1 is stored when nothing is
                        // selected.
                        AppStatus.TopicResLRScrollMode = SettingForm.UCSET07.cmb27.SelectedIndex;
                        // The radio button state maps straight to the boolean, true when
                        // radioButton1 is checked.
                        if (SettingForm.UCSET07.radioButton1.Checked)
                        {
                            AppStatus.TopicResLRScrollLF = true;
                        }
                        else
                        {
                            AppStatus.TopicResLRScrollLF = false;
                        }
                        AppStatus.TopicResLRScrollDef = SettingForm.UCSET07.checkBox4.Checked;
                        AppStatus.resViewScrollLoop = SettingForm.UCSET07.checkBox19.Checked;
                        AppStatus.refViewCBack = SettingForm.UCSET07.checkBox12.Checked;
                        // The three command-wait values share one inner try. A bad first value
                        // skips the other two, but the assignments after this try still run.
                        try
                        {
                            AppStatus.useCenterKeyCommandWaitBas = Convert.ToInt32(SettingForm.UCSET07.comboBox1.Text);
                            AppStatus.useCenterKeyCommandWaitCom = Convert.ToInt32(SettingForm.UCSET07.comboBox2.Text);
                            AppStatus.useCenterKeyCommandWaitCnt = Convert.ToInt32(SettingForm.UCSET07.comboBox3.Text);
                        }
                        catch { }
                        if (SettingForm.UCSET07.cmb37.Text != "") AppStatus.RVScrollWheelMLen = Convert.ToInt32(SettingForm.UCSET07.cmb37.Text);
                        AppStatus.RVScrollWheelTMode = SettingForm.UCSET07.cmb38.SelectedIndex;
                        AppStatus.RVScrollWheelATLS = SettingForm.UCSET07.checkBox18.Checked;
                        AppStatus.ResViewEnt1Click = SettingForm.UCSET07.cmb39.SelectedIndex;
                        AppStatus.ResViewEnt2Click = SettingForm.UCSET07.cmb40.SelectedIndex;
                        AppStatus.ResViewEnt3Click = SettingForm.UCSET07.cmb41.SelectedIndex;
                        // Two check boxes give a mode from 0 to 3. For example, only checkBox33
                        // checked gives 2, and both checked give 3.
                        int i = 0;
                        if (SettingForm.UCSET07.checkBox32.Checked) i++;
                        if (SettingForm.UCSET07.checkBox33.Checked) i += 2;
                        AppStatus.grabAndDragScrollMode = i;
                        try
                        {
                            AppStatus.useResViewEntCrsCmd = SettingForm.UCSET07.checkBox34.Checked;
                            // Each combo index is shifted down by one, so the first item maps to
                            // -1 and no selection maps to -2. ResViewEntCrsClick must already
                            // exist with at least 8 elements; otherwise the inner catch stops
                            // these assignments.
                            AppStatus.ResViewEntCrsClick[0] = SettingForm.UCSET07.comboBox5.SelectedIndex - 1;
                            AppStatus.ResViewEntCrsClick[1] = SettingForm.UCSET07.comboBox6.SelectedIndex - 1;
                            AppStatus.ResViewEntCrsClick[2] = SettingForm.UCSET07.comboBox7.SelectedIndex - 1;
                            AppStatus.ResViewEntCrsClick[3] = SettingForm.UCSET07.comboBox8.SelectedIndex - 1;
                            AppStatus.ResViewEntCrsClick[4] = SettingForm.UCSET07.comboBox12.SelectedIndex - 1;
                            AppStatus.ResViewEntCrsClick[5] = SettingForm.UCSET07.comboBox11.SelectedIndex - 1;
                            AppStatus.ResViewEntCrsClick[6] = SettingForm.UCSET07.comboBox10.SelectedIndex - 1;
                            AppStatus.ResViewEntCrsClick[7] = SettingForm.UCSET07.comboBox9.SelectedIndex - 1;
                        }
                        catch { }
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[7])
                {
                    #region 情報取得
                    try
                    {
                        // All eight key-lookup dictionaries are emptied before rebuilding, so
                        // bindings removed in the dialog do not linger. If an exception occurs
                        // partway through the loop, the dictionaries keep only the entries added
                        // so far.
                        functionKeyList.Clear();
                        functionKeyList0.Clear();
                        functionKeyList1.Clear();
                        functionKeyList2.Clear();
                        functionKeyList3.Clear();
                        functionKeyList4.Clear();
                        functionKeyList5.Clear();
                        functionKeyList6.Clear();
                        // List items without a Tag are skipped. Each Tag is expected to be an
                        // object array of at least 17 entries: index 0 identifies the function,
                        // and indexes 1 to 16 hold its key assignments.
                        foreach (ListViewItem itm in SettingForm.UCSET08.listView1.Items)
                        {
                            if (itm.Tag != null)
                            {
                                object[] obj = (object[])itm.Tag;
                                // Only functions already present in keyFuncTblH get their 16 key
                                // slots overwritten; unknown ids are not added to the table. Their
                                // keys are still registered in the dictionaries below.
                                if (AppStatus.keyFuncTblH.ContainsKey((int)obj[0]))
                                {
                                    AppStatus.keyFuncTblH[(int)obj[0]][1] = obj[1];
                                    AppStatus.keyFuncTblH[(int)obj[0]][2] = obj[2];
                                    AppStatus.keyFuncTblH[(int)obj[0]][3] = obj[3];
                                    AppStatus.keyFuncTblH[(int)obj[0]][4] = obj[4];
                                    AppStatus.keyFuncTblH[(int)obj[0]][5] = obj[5];
                                    AppStatus.keyFuncTblH[(int)obj[0]][6] = obj[6];
                                    AppStatus.keyFuncTblH[(int)obj[0]][7] = obj[7];
                                    AppStatus.keyFuncTblH[(int)obj[0]][8] = obj[8];
                                    AppStatus.keyFuncTblH[(int)obj[0]][9] = obj[9];
                                    AppStatus.keyFuncTblH[(int)obj[0]][10] = obj[10];
                                    AppStatus.keyFuncTblH[(int)obj[0]][11] = obj[11];
                                    AppStatus.keyFuncTblH[(int)obj[0]][12] = obj[12];
                                    AppStatus.keyFuncTblH[(int)obj[0]][13] = obj[13];
                                    AppStatus.keyFuncTblH[(int)obj[0]][14] = obj[14];
                                    AppStatus.keyFuncTblH[(int)obj[0]][15] = obj[15];
                                    AppStatus.keyFuncTblH[(int)obj[0]][16] = obj[16];
                                }
                                // Key slots are taken in pairs (1–2 into functionKeyList, 3–4 into
                                // functionKeyList0, up to 15–16 into functionKeyList6), each
                                // mapping a key to the function id in obj[0]. The indexer
                                // overwrites, so if two items use the same key in one dictionary,
                                // the later item in list order wins.
                                if (obj[1] != null) functionKeyList[obj[1]] = obj[0];
                                if (obj[2] != null) functionKeyList[obj[2]] = obj[0];
                                if (obj[3] != null) functionKeyList0[obj[3]] = obj[0];
                                if (obj[4] != null) functionKeyList0[obj[4]] = obj[0];
                                if (obj[5] != null) functionKeyList1[obj[5]] = obj[0];
                                if (obj[6] != null) functionKeyList1[obj[6]] = obj[0];
                                if (obj[7] != null) functionKeyList2[obj[7]] = obj[0];
                                if (obj[8] != null) functionKeyList2[obj[8]] = obj[0];
                                if (obj[9] != null) functionKeyList3[obj[9]] = obj[0];
                                if (obj[10] != null) functionKeyList3[obj[10]] = obj[0];
                                if (obj[11] != null) functionKeyList4[obj[11]] = obj[0];
                                if (obj[12] != null) functionKeyList4[obj[12]] = obj[0];
                                if (obj[13] != null) functionKeyList5[obj[13]] = obj[0];
                                if (obj[14] != null) functionKeyList5[obj[14]] = obj[0];
                                if (obj[15] != null) functionKeyList6[obj[15]] = obj[0];
                                if (obj[16] != null) functionKeyList6[obj[16]] = obj[0];
                            }
                        }
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[8])
                {
                    #region 情報取得
                    try
                    {
                        // The five key actions are stored as raw SelectedIndex values, so -1 means
                        // nothing was selected.
                        AppStatus.useClrKey = SettingForm.UCSET09.checkBox46.Checked;
                        AppStatus.clrKeyProc1 = SettingForm.UCSET09.comboBox36.SelectedIndex;
                        AppStatus.clrKeyProc2 = SettingForm.UCSET09.comboBox29.SelectedIndex;
                        AppStatus.clrKeyProc3 = SettingForm.UCSET09.comboBox28.SelectedIndex;
                        AppStatus.clrKeyProc4 = SettingForm.UCSET09.comboBox27.SelectedIndex;
                        AppStatus.clrKeyProc5 = SettingForm.UCSET09.comboBox26.SelectedIndex;
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[9])
                {
                    #region 情報取得
                    try
                    {
                        // The page's softKeyMenu collection is read by position: entries 0–4 fill
                        // softKeyMenu1–5 and entries 5–13 fill customKeyMenu1–9. A missing entry
                        // or one that is not an int array throws and leaves the remaining menus
                        // unchanged.
                        AppStatus.softKeyMenu1 = (int[])SettingForm.UCSET10.softKeyMenu[0];
                        AppStatus.softKeyMenu2 = (int[])SettingForm.UCSET10.softKeyMenu[1];
                        AppStatus.softKeyMenu3 = (int[])SettingForm.UCSET10.softKeyMenu[2];
                        AppStatus.softKeyMenu4 = (int[])SettingForm.UCSET10.softKeyMenu[3];
                        AppStatus.softKeyMenu5 = (int[])SettingForm.UCSET10.softKeyMenu[4];
                        AppStatus.customKeyMenu1 = (int[])SettingForm.UCSET10.softKeyMenu[5];
                        AppStatus.customKeyMenu2 = (int[])SettingForm.UCSET10.softKeyMenu[6];
                        AppStatus.customKeyMenu3 = (int[])SettingForm.UCSET10.softKeyMenu[7];
                        AppStatus.customKeyMenu4 = (int[])SettingForm.UCSET10.softKeyMenu[8];
                        AppStatus.customKeyMenu5 = (int[])SettingForm.UCSET10.softKeyMenu[9];
                        AppStatus.customKeyMenu6 = (int[])SettingForm.UCSET10.softKeyMenu[10];
                        AppStatus.customKeyMenu7 = (int[])SettingForm.UCSET10.softKeyMenu[11];
                        AppStatus.customKeyMenu8 = (int[])SettingForm.UCSET10.softKeyMenu[12];
                        AppStatus.customKeyMenu9 = (int[])SettingForm.UCSET10.softKeyMenu[13];
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[10])
                {
                    #region 情報取得
                    // A blank icon size keeps the previous value, while text that fails to convert
                    // sets IconSize to 0. This block's own try/catch handles the failure, so the
                    // icon assignments below still run.
                    if (SettingForm.UCSET11.cmb48.Text != "")
                    {
                        try
                        {
                            AppStatus.IconSize = Convert.ToInt32(SettingForm.UCSET11.cmb48.Text);
                        }
                        catch
                        {
                            AppStatus.IconSize = 0;
                        }
                    }
                    try
                    {
                        // Each combo index is shifted up by one, so the first item stores 1 and no
                        // selection stores 0.
                        AppStatus.Icon2Proc = SettingForm.UCSET11.cmb43.SelectedIndex + 1;
                        AppStatus.Icon3Proc = SettingForm.UCSET11.cmb44.SelectedIndex + 1;
                        AppStatus.Icon4Proc = SettingForm.UCSET11.cmb45.SelectedIndex + 1;
                        AppStatus.Icon5Proc = SettingForm.UCSET11.cmb46.SelectedIndex + 1;
                        // The eight entries of iconFp are assigned in order to Icon01 through
                        // Icon08. Fewer than eight entries throws and skips the rest.
                        AppStatus.Icon01 = SettingForm.UCSET11.iconFp[0];
                        AppStatus.Icon02 = SettingForm.UCSET11.iconFp[1];
                        AppStatus.Icon03 = SettingForm.UCSET11.iconFp[2];
                        AppStatus.Icon04 = SettingForm.UCSET11.iconFp[3];
                        AppStatus.Icon05 = SettingForm.UCSET11.iconFp[4];
                        AppStatus.Icon06 = SettingForm.UCSET11.iconFp[5];
                        AppStatus.Icon07 = SettingForm.UCSET11.iconFp[6];
                        AppStatus.Icon08 = SettingForm.UCSET11.iconFp[7];
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[11])
                {
                    #region 情報取得
                    try
                    {
                        AppStatus.NGChain = SettingForm.UCSET12.checkBox5.Checked;
                        // Each NG list is replaced with a new List built from an array of the
                        // page's entries. Later edits to the page's collections do not change the
                        // AppStatus lists.
                        AppStatus.NGword = new System.Collections.Generic.List<string>(SettingForm.UCSET12.NGWord.ToArray());
                        AppStatus.NGid = new System.Collections.Generic.List<string>(SettingForm.UCSET12.NGID.ToArray());
                        AppStatus.NGbe = new System.Collections.Generic.List<string>(SettingForm.UCSET12.NGBE.ToArray());
                        AppStatus.NGname = new System.Collections.Generic.List<string>(SettingForm.UCSET12.NGName.ToArray());
                        // The NG tables are saved here, separately from AppStatus.save at the end.
                        // If this call throws, abonType below keeps its previous value.
                        AppStatus.saveNGTbl();
                        // A checked checkBox11 selects abonType 1; unchecked selects 0.
                        if (SettingForm.UCSET12.checkBox11.Checked)
                        {
                            AppStatus.abonType = 1;
                        }
                        else
                        {
                            AppStatus.abonType = 0;
                        }
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[12])
                {
                    #region 情報取得
                    try
                    {
                        // Takes the pattern object held by the page as it is.
                        AppStatus.TextPattern = SettingForm.UCSET13.TextPattern;
                    }
                    catch { }
                    #endregion
                }
                if (SettingForm.tabCnt[13])
                {
                    #region 情報取得
                    try
                    {
                        // Login IDs, passwords and codes are taken as plain text straight from the
                        // text boxes and stored in AppStatus.
                        AppStatus.Dolib2chID = SettingForm.UCSET14.textBox3.Text;
                        AppStatus.Dolib2chPassword = SettingForm.UCSET14.textBox4.Text;
                        AppStatus.BE2chMail = SettingForm.UCSET14.textBox6.Text;
                        AppStatus.BE2chCode = SettingForm.UCSET14.textBox5.Text;
                        AppStatus.BE2chCode = SettingForm.UCSET14.textBox5.Text;
                        AppStatus.Dolib2chAutoLogin = SettingForm.UCSET14.checkBox1.Checked;
                    }
                    catch { }
                    #endregion
                }
                // Runs after every gated block, even when one of them threw, because each block
                // catches its own exceptions. The fields assigned before any failure are therefore
                // saved too.
                AppStatus.save();
                // prmSet is called only after the save, and only on the OK path.
                prmSet();
            }
        }

        #endregion

    }
}
