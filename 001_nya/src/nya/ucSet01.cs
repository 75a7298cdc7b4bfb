/*
 * A settings page that, when built, copies the static AppStatus values into its text boxes, check
 * boxes and combo boxes. It only reads AppStatus and never writes back to it. Calling init again
 * overwrites any unsaved edits on the page with the stored values.
 */
using System.Windows.Forms;

namespace nya
{
    /// <summary>
    /// 基本１：板一覧の取得先、ログフォルダ、スクロール待ち、フォントサイズ、タブなど。
    /// </summary>
    public partial class ucSet01 : UserControl
    {
        public ucSet01()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because init writes into controls that only
            // exist once the designer code has created them.
            init();
        }

        /// <summary>
        /// AppStatus の値を各コントロールに表示する。数値はコンボの文字列として扱う
        /// （Form1.setting が Text を数値に戻す）。
        /// </summary>
        public void init()
        {
            this.textBox4.Text = AppStatus.boardListURL;
            this.textBox3.Text = AppStatus.logDir;
            this.checkBox12.Checked = AppStatus.scrollEventOK;
            // The wait and acceleration numbers are put into the combo boxes as text, so each
            // value keeps its exact digits and need not match one of the listed items.
            this.comboBox10.Text = AppStatus.listScrollWaitFst.ToString();
            this.comboBox1.Text = AppStatus.listScrollWait.ToString();
            this.comboBox9.Text = AppStatus.listScrollWaitAccel.ToString();
            this.comboBox8.Text = AppStatus.viewScrollWait.ToString();
            this.comboBox7.Text = AppStatus.viewScrollWaitAccel.ToString();
            this.comboBox5.Text = AppStatus.infoFontSize.ToString();
            this.checkBox11.Checked = AppStatus.ChangeIMEmode;
            this.checkBox10.Checked = AppStatus.AdjustDateTime;
            this.checkBox9.Checked = AppStatus.AAsensor;
            this.checkBox1.Checked = AppStatus.nextOkiniReload;
            this.checkBox8.Checked = AppStatus.HistoryReload;
            this.checkBox7.Checked = AppStatus.ResViewRecovery;
            this.checkBox5.Checked = AppStatus.grabAndDragScroll;
            this.checkBox4.Checked = AppStatus.viewVanishTopic;
            this.checkBox3.Checked = AppStatus.JyunkaiVibration;
            this.comboBox4.Text = AppStatus.JyunkaiVibrationCnt.ToString();
            this.comboBox6.Text = AppStatus.fontBoldLim.ToString();
            // The tab check box is set before the tab font size and width, but nothing here
            // enables or disables those two fields based on it.
            this.checkBox6.Checked = AppStatus.useTab;
            this.comboBox3.Text = AppStatus.tabFontSize.ToString();
            this.comboBox2.Text = AppStatus.tabWidth.ToString();
        }
    }
}
