/*
 * Shows the stored login and BE settings by copying AppStatus values into the text boxes and the
 * check box; init runs from the constructor only after InitializeComponent has created those
 * controls.
 */
using System.Windows.Forms;

namespace nya
{
    /// <summary>
    /// ●：ログインID・パスワードと BE のメールアドレス・認証コード。
    /// </summary>
    public partial class ucSet14 : UserControl
    {
        public ucSet14()
        {
            InitializeComponent();
            init();
        }

        public void init()
        {
            this.textBox3.Text = AppStatus.Dolib2chID;
            this.textBox4.Text = AppStatus.Dolib2chPassword;
            this.textBox6.Text = AppStatus.BE2chMail;
            this.textBox5.Text = AppStatus.BE2chCode;
            this.checkBox1.Checked = AppStatus.Dolib2chAutoLogin;
        }
    }
}
