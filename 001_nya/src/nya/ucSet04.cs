using System.Windows.Forms;

namespace nya
{
    /// <summary>
    /// proc：書込・実況・回線切断時に起動する外部プログラム、画像ビューア、ブラウザ、アプリ。
    /// </summary>
    public partial class ucSet04 : UserControl
    {
        public ucSet04()
        {
            InitializeComponent();
            init();
        }

        public void init()
        {
            this.textBox18.Text = AppStatus.FProcBbsWrite;
            this.textBox19.Text = AppStatus.FProcBbsWriteOpt;
            this.textBox21.Text = AppStatus.BProcBbsWrite;
            this.textBox20.Text = AppStatus.BProcBbsWriteOpt;
            this.textBox23.Text = AppStatus.FProcLiveMode;
            this.textBox22.Text = AppStatus.FProcLiveModeOpt;
            this.textBox25.Text = AppStatus.BProcLiveMode;
            this.textBox24.Text = AppStatus.BProcLiveModeOpt;
            this.textBox27.Text = AppStatus.FProcCutConnexion;
            this.textBox26.Text = AppStatus.FProcCutConnexionOpt;
            this.textBox31.Text = AppStatus.FProcImageViewer;
            this.textBox30.Text = AppStatus.FProcImageViewerOpt;
            this.textBox17.Text = AppStatus.BrowserPath;
            this.textBox32.Text = AppStatus.youtubeBrowser;
            this.textBox29.Text = AppStatus.youtubeBrowserOpt;
            this.textBox28.Text = AppStatus.ProcApplication1;
            this.textBox15.Text = AppStatus.ProcApplication2;
        }
    }
}
