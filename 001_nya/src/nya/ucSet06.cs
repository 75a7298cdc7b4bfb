/*
 * Loads the response display settings from AppStatus into this page's controls. Font names and
 * sizes, line spacing and the limit appear as text or values, and flags as check boxes. Colors
 * become button backgrounds, and the two view-set bitmasks are split into one check box per bit.
 * The constructor fills the three font lists before calling init, so the stored font names are set
 * on lists that are already filled. A color button keeps its value in BackColor, and
 * colorButton_Click replaces it through setColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace nya
{
    /// <summary>
    /// レス：レス表示のフォント・行間・色、既読マーカー、インライン画像、AA、表示セット１・２。
    /// 色ボタンは BackColor に色を持ち、押すと色の選択ダイアログを開く。
    /// </summary>
    public partial class ucSet06 : UserControl
    {
        // IMECMODE_CHARCODE (0x20)：表示セットの区切り線ビット
        private const int IMECMODE_CHARCODE = 0x0020;

        public ucSet06()
        {
            InitializeComponent();
            // All three font combo boxes get the same list of installed family names.
            foreach (FontFamily ff in FontFamily.Families)
            {
                cmb08.Items.Add(ff.Name);
                cmb22.Items.Add(ff.Name);
                comboBox3.Items.Add(ff.Name);
            }
            init();
        }

        public void init()
        {
            this.cmb08.Text = AppStatus.TopicResFontName;
            this.cmb07.Text = AppStatus.TopicResFontSize.ToString();
            this.cmb22.Text = AppStatus.smallViewFontName;
            this.cmb21.Text = AppStatus.smallViewFontSize.ToString();
            this.comboBox3.Text = AppStatus.QResFontName;
            this.comboBox2.Text = AppStatus.QResFontSize.ToString();
            this.cmb13.Text = AppStatus.TopicResLineSkip.ToString();
            setColor(this.button7, AppStatus.TopicResColorF);
            setColor(this.button4, AppStatus.TopicResColorB);
            setColor(this.button12, AppStatus.TopicResColor4);
            setColor(this.button13, AppStatus.TopicResColor3);
            setColor(this.button14, AppStatus.TopicResColor2);
            setColor(this.button11, AppStatus.TopicResColor5);
            setColor(this.button5, AppStatus.TopicResColor6);
            setColor(this.button6, AppStatus.TopicResColor7);
            this.checkBox48.Checked = AppStatus.priintReadMarker;
            setColor(this.button42, AppStatus.readMarkerColor);
            this.checkBox1.Checked = AppStatus.printReadMarkerFF;
            // Assigning Value outside Minimum..Maximum throws ArgumentOutOfRangeException, so the
            // stored limit is clamped first; if Maximum were 100, a stored 250 would become 100.
            this.numericUpDown1.Value = Math.Max(numericUpDown1.Minimum, Math.Min(numericUpDown1.Maximum, (decimal)AppStatus.ancResNumColoringLim));
            this.checkBox37.Checked = AppStatus.inlinePicture;
            // 0:標準 1:高画質（Form1.setting は項目の文字列 "高画質" で判定する）
            this.comboBox20.SelectedIndex = AppStatus.imageViewerZoomQuality == 1 ? 1 : 0;
            this.checkBox38.Checked = AppStatus.inlinePicHorizontalLine;
            this.checkBox41.Checked = AppStatus.nondefNameChgFont;
            // 表示セットは 192 を土台にしたビットの組（1,2,4,8,16,IMECMODE_CHARCODE）
            int v1 = AppStatus.sureViewSet1;
            // Each check box mirrors one bit: v1 = 201 (192|8|1) checks only checkBox22 and
            // checkBox25, and bits 64 and 128 have no check box.
            this.checkBox22.Checked = (v1 & 1) != 0;
            this.checkBox23.Checked = (v1 & 2) != 0;
            this.checkBox24.Checked = (v1 & 4) != 0;
            this.checkBox25.Checked = (v1 & 8) != 0;
            this.checkBox30.Checked = (v1 & 16) != 0;
            this.checkBox36.Checked = (v1 & IMECMODE_CHARCODE) != 0;
            this.checkBox44.Checked = AppStatus.sureViewSet1SmallSizeFL;
            int v2 = AppStatus.sureViewSet2;
            // Set 2 reads the same bits in the same order, but its check boxes run from checkBox29
            // down to checkBox26.
            this.checkBox29.Checked = (v2 & 1) != 0;
            this.checkBox28.Checked = (v2 & 2) != 0;
            this.checkBox27.Checked = (v2 & 4) != 0;
            this.checkBox26.Checked = (v2 & 8) != 0;
            this.checkBox31.Checked = (v2 & 16) != 0;
            this.checkBox35.Checked = (v2 & IMECMODE_CHARCODE) != 0;
            this.checkBox45.Checked = AppStatus.sureViewSet2SmallSizeFL;
            this.checkBox42.Checked = AppStatus.reduceAA;
            this.checkBox43.Checked = AppStatus.reverseAA;
        }

        // 色をボタンの背景に持たせる。背景は透明色を受け付けないのでアルファは不透明にし、
        // 文字は背景の明るさに応じて白か黒にする
        private static void setColor(Button b, int argb)
        {
            // OR with 0xFF000000 forces alpha to 255, so a stored 0x00336699 shows as opaque;
            // unchecked is needed because the constant exceeds int.MaxValue.
            b.BackColor = Color.FromArgb(argb | unchecked((int)0xFF000000));
            // GetBrightness returns HSL lightness from 0 to 1, so dark colors below 0.5 get white
            // text.
            b.ForeColor = b.BackColor.GetBrightness() < 0.5f ? Color.White : Color.Black;
        }

        // 色ボタン：選んだ色をボタンの BackColor に持たせる
        private void colorButton_Click(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if this handler is attached to anything but a
            // Button.
            Button b = (Button)sender;
            using (ColorDialog cd = new ColorDialog())
            {
                // The dialog opens on the current color, and on Cancel the button is left
                // unchanged.
                cd.Color = b.BackColor;
                cd.FullOpen = true;
                if (cd.ShowDialog() == DialogResult.OK)
                {
                    setColor(b, cd.Color.ToArgb());
                }
            }
        }
    }
}
