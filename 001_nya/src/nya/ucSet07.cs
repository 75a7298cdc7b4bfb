/*
 * Loads the stored response-view settings from AppStatus into this page's controls: left/right key
 * mode, Enter-key command waits and commands, wheel scrolling, grab-and-drag bits and the
 * cross-key Enter commands. Numeric choices go through setIndex, which blanks a combo whose stored
 * value has no matching item instead of throwing.
 */
using System.Windows.Forms;

namespace nya
{
    /// <summary>
    /// レスView：左右キーの動作、Enter キー（回数・十字キー併用）のコマンド、ホイール、つかんでスクロール。
    /// 十字キー併用の選択肢は先頭が「なし」(-1) で、以降がコマンド番号 0, 1, 2... に当たる。
    /// </summary>
    public partial class ucSet07 : UserControl
    {
        public ucSet07()
        {
            InitializeComponent();
            // init needs the controls and their items created by InitializeComponent first; being
            // public, calling it again resets the page to the stored values.
            init();
        }

        public void init()
        {
            setIndex(this.cmb27, AppStatus.TopicResLRScrollMode);
            this.radioButton1.Checked = AppStatus.TopicResLRScrollLF;
            // Both radio buttons mirror one bool, so exactly one of them ends up checked.
            this.radioButton2.Checked = !AppStatus.TopicResLRScrollLF;
            this.checkBox4.Checked = AppStatus.TopicResLRScrollDef;
            this.checkBox19.Checked = AppStatus.resViewScrollLoop;
            this.checkBox12.Checked = AppStatus.refViewCBack;
            // These three are set by the number's text rather than by an item index.
            this.comboBox1.Text = AppStatus.useCenterKeyCommandWaitBas.ToString();
            this.comboBox2.Text = AppStatus.useCenterKeyCommandWaitCom.ToString();
            this.comboBox3.Text = AppStatus.useCenterKeyCommandWaitCnt.ToString();
            this.cmb37.Text = AppStatus.RVScrollWheelMLen.ToString();
            setIndex(this.cmb38, AppStatus.RVScrollWheelTMode);
            this.checkBox18.Checked = AppStatus.RVScrollWheelATLS;
            setIndex(this.cmb39, AppStatus.ResViewEnt1Click);
            setIndex(this.cmb40, AppStatus.ResViewEnt2Click);
            setIndex(this.cmb41, AppStatus.ResViewEnt3Click);
            // Bit 1 and bit 2 each drive one box; a mode of 3 checks both, 2 checks only
            // checkBox33.
            this.checkBox32.Checked = (AppStatus.grabAndDragScrollMode & 1) != 0;
            this.checkBox33.Checked = (AppStatus.grabAndDragScrollMode & 2) != 0;
            this.checkBox34.Checked = AppStatus.useResViewEntCrsCmd;
            // ResViewEntCrsClick の並びは combo 5, 6, 7, 8, 12, 11, 10, 9（Form1.setting と同じ）
            ComboBox[] crs = new ComboBox[] { comboBox5, comboBox6, comboBox7, comboBox8, comboBox12, comboBox11, comboBox10, comboBox9 };
            int[] v = AppStatus.ResViewEntCrsClick;
            for (int i = 0; i < crs.Length; i++)
            {
                // Item 0 is "none" (-1), so each command number is shifted by one: -1 gives index
                // 0 and command 2 gives index 3. A null or too-short array also gives 0.
                setIndex(crs[i], (v != null && i < v.Length) ? v[i] + 1 : 0);
            }
        }

        // 範囲外の値は未選択にする（SelectedIndex は範囲外で例外になる）
        private static void setIndex(ComboBox cb, int i)
        {
            // With 4 items, i = 5 gives -1 and leaves the combo with no selection.
            cb.SelectedIndex = (i >= 0 && i < cb.Items.Count) ? i : -1;
        }
    }
}
