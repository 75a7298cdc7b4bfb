using System;
using System.Drawing;
using System.Windows.Forms;

namespace nya
{
    /// <summary>
    /// リスト：板カテゴリ・板・お気に入り・スレッド一覧・ポップアップのフォントと色。
    /// 色ボタンは BackColor に色を持ち、押すと色の選択ダイアログを開く。
    /// </summary>
    public partial class ucSet05 : UserControl
    {
        public ucSet05()
        {
            InitializeComponent();
            // フォント名の選択肢はインストールされているフォント
            foreach (FontFamily ff in FontFamily.Families)
            {
                foreach (ComboBox cb in new ComboBox[] { cmb01, cmb04, cmb20, comboBox18, cmb06, cmb14, comboBox14 })
                {
                    cb.Items.Add(ff.Name);
                }
            }
            init();
        }

        public void init()
        {
            this.cmb01.Text = AppStatus.BoardCategoryFontName;
            this.cmb02.Text = AppStatus.BoardCategoryFontSize.ToString();
            setColor(this.button1, AppStatus.BoardCategoryColorB);
            setColor(this.button26, AppStatus.BoardCategoryColorB2);
            setColor(this.button10, AppStatus.BoardCategoryColorF);
            this.cmb04.Text = AppStatus.BoardNameFontName;
            this.cmb03.Text = AppStatus.BoardNameFontSize.ToString();
            setColor(this.button2, AppStatus.BoardNameColorB);
            setColor(this.button25, AppStatus.BoardNameColorB2);
            setColor(this.button9, AppStatus.BoardNameColorF);
            this.cmb20.Text = AppStatus.OkiniFontName;
            this.cmb19.Text = AppStatus.OkiniFontSize.ToString();
            this.cmb23.Text = AppStatus.OkiniSFontSize.ToString();
            this.comboBox18.Text = AppStatus.OkiniNumFontName;
            this.comboBox17.Text = AppStatus.OkiniNumFontSize.ToString();
            setColor(this.button17, AppStatus.OkiniColorB);
            setColor(this.button24, AppStatus.OkiniColorB2);
            setColor(this.button16, AppStatus.OkiniColorF);
            this.cmb16.Text = AppStatus.OkiniLine.ToString();
            this.cmb06.Text = AppStatus.TopicFontName;
            this.cmb05.Text = AppStatus.TopicFontSize.ToString();
            this.cmb14.Text = AppStatus.TopicNumFontName;
            this.cmb12.Text = AppStatus.TopicNumFontSize.ToString();
            setColor(this.button3, AppStatus.TopicColorB);
            setColor(this.button23, AppStatus.TopicColorB2);
            setColor(this.button8, AppStatus.TopicColorF);
            this.cmb15.Text = AppStatus.TopicLine.ToString();
            this.comboBox14.Text = AppStatus.popupFontName;
            this.comboBox13.Text = AppStatus.popupFontSize.ToString();
        }

        // 色をボタンの背景に持たせる。背景は透明色を受け付けないのでアルファは不透明にし、
        // 文字は背景の明るさに応じて白か黒にする
        private static void setColor(Button b, int argb)
        {
            b.BackColor = Color.FromArgb(argb | unchecked((int)0xFF000000));
            b.ForeColor = b.BackColor.GetBrightness() < 0.5f ? Color.White : Color.Black;
        }

        // 色ボタン：選んだ色をボタンの BackColor に持たせる
        private void colorButton_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            using (ColorDialog cd = new ColorDialog())
            {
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
