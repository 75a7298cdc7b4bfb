/*
 * Handles form shutdown and a few menu actions: opening the current image in an external program
 * chosen by its extension, copying its URL to the clipboard, showing the application log in a
 * modal dialog, emptying the temp folder and building the soft-key menus. On closing, shutdown
 * flags are set first, then downloads, viewers, auto-scroll, auto-reload, patrol and HTTP work are
 * stopped, the open thread is recorded in AppStatus and parameters are saved. If an update is
 * pending, an external updater is started last.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using OpenNETCF.Drawing.Imaging;

namespace nya
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private void imageViewRunApp(object sender, System.EventArgs e)
        {
            // An empty URL means no image is shown, so nothing is launched.
            if ( imageUrl == "" ) {
                return;
            }
            try {
                // The lower-cased extension is the key into AppStatus.ProcAppTbl, so "photo.JPG"
                // looks up ".jpg"; the program starts only if the key exists and its mapped path
                // exists, with the URL quoted so a path with spaces stays one argument, and any
                // exception is ignored.
                string ext = Path.GetExtension( imageUrl ).ToLower();
                if ( AppStatus.ProcAppTbl.ContainsKey( ext ) && File.Exists( (string) AppStatus.ProcAppTbl[ext] ) ) {
                    Process.Start( (string)AppStatus.ProcAppTbl[ext], "\"" + imageUrl + "\"" );
                }
            }
            catch { }
        }

        private void urlcopy(object sender, System.EventArgs e)
        {
            try {
                // Clipboard failures are ignored so this menu action never raises.
                Clipboard.SetDataObject( imageUrl );
            }
            catch { }
        }

        private void showSysLog(object sender, System.EventArgs e)
        {
            showSysLog();
        }

        private void showSysLog()
        {
            Form8 form8i = new Form8();
            // Keeps the font name and style but forces an 8-point size for the log text.
            form8i.textBox1.Font = new Font( form8i.textBox1.Font.Name, 8F, form8i.textBox1.Font.Style );
            form8i.textBox1.Text = AppStatus.appLog.ToString();
            form8i.ShowDialog();
            // ShowDialog blocks until the log window closes, so disposal happens only after the
            // user dismisses it; Activate then returns focus to this form.
            form8i.Dispose();
            form8i = null;
            Activate();
        }

        private void deleteTempFile()
        {
            string tempDir = AppStatus.programDir + @"\temp";

            // GetFiles itself is not guarded, but each delete is, so a locked file is skipped and
            // the remaining files are still deleted.
            string[] fs = Directory.GetFiles( tempDir );

            foreach ( string f in fs ){
                try {
                    File.Delete( f );
                }
                catch {
                }
            }
        }

        private void imageDataTest()
        {
            Bitmap bitmap1 = new Bitmap( @"C:\サンプル.jpg" );
        }

        private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The flags are set before workers are stopped, so code that checks them can see that
            // shutdown has begun.
            DelGe.formCloseFlg = true;
            programEndFlg = true;

            downloadImage.stop();
            if ( viewImageMode ) {
                viewImage_close();
            }

            if ( viewTopi != null ) {
                // An open text viewer stack is unwound before the view position is saved.
                if ( textViewerStack.Count > 0 ) {
                    textViewerRFF(false);
                }
                saveViewPos( true );
            }

            try {
                wmTextViewX1.autoScrollStop();
                AutoReloadStop();
            }
            catch {}

            if ( httpJyunkai != null ) {
                httpJyunkai.stop();
            }
            if ( SettingForm != null ) {
                SettingForm.Dispose();
                SettingForm = null;
            }
            // ResViewRcvDT stays empty unless a thread is open; otherwise it holds
            // category|boardname|id.
            AppStatus.ResViewRcvVT = tabSelectIndex;
            AppStatus.ResViewRcvDT = "";
            if ( ( mainForm.viewTopiTSDT != null ) && ( mainForm.viewTopiTSDT.topi != null ) ) {
                AppStatus.ResViewRcvDT = viewTopiTSDT.topi.parent.category + "|" + viewTopiTSDT.topi.parent.boardname + "|" + viewTopiTSDT.topi.id;
            }
            if ( viewTopi != null && viewTopiTSDT != null ) {
                viewTopiTSDT.save();
            }

            // Parameters are saved after the resume fields above are set, so those values are
            // included.
            saveParameter();
            http.stop();
            BBS.TXDB.TSDB.stop();
            
            if ( LV4Thread != null ) {
                LV4Thread.Abort();
            }
            // Forces a collection and waits half a second before the updater is started.
            System.GC.Collect();
            System.Threading.Thread.Sleep( 500 );
            if ( nyaUpdateFlag ) {
                try {
                    if ( File.Exists( AppStatus.programDir + @"\nyaUpdate.exe" ) ) {
                        Process p;
                        p = new Process();
                        p.StartInfo.FileName = AppStatus.programDir + @"\nyaUpdate.exe";
                        // Passes, each quoted, the version info, the update info file in temp, the
                        // program directory and the program name.
                        p.StartInfo.Arguments = "\"" + AppStatus.verinfo + "\" \"" + AppStatus.programDir + "\\temp\\updateInfo.txt\" \"" + AppStatus.programDir + "\" \"" + AppStatus.myName + "\"";
                        p.Start();
                    }
                }
                catch {
                }
            }
        }

        private void setMenuItem()
        {
            // Each tab's soft-key menu is built from its configured item table with its tab index,
            // while the menus below pass -1.
            tab1mentL = setMenuItemM( AppStatus.softKeyMenu1, 0 );
            tab2mentL = setMenuItemM( AppStatus.softKeyMenu2, 1 );
            tab3mentL = setMenuItemM( AppStatus.softKeyMenu3, 2 );
            tab4mentL = setMenuItemM( AppStatus.softKeyMenu4, 3 );
            tab5mentL = setMenuItemM( AppStatus.softKeyMenu5, 4 );

            hisTabMenuI = setMenuItemM( new int[]{112, 113, 105, 114, 140, 115, 92, 119, 116, 117}, -1 );
            qResMenuI = setMenuItemM( AppStatus.quickResMenu, -1 );
            imageViewMenuI = setMenuItemM( AppStatus.imageViewMenu, -1 );

            hisTabMenuI.Text = "タブ";
            qResMenuI.Text = "書込メニュー";

            // Every right-side tab menu item, including the dummy, shares one click handler.
            tab1mentR.Click += new System.EventHandler( this.menuItem4_Click );
            tab2mentR.Click += new System.EventHandler( this.menuItem4_Click );
            tab3mentR.Click += new System.EventHandler( this.menuItem4_Click );
            tab4mentR.Click += new System.EventHandler( this.menuItem4_Click );
            tab5mentR.Click += new System.EventHandler( this.menuItem4_Click );
            tab6mentR.Click += new System.EventHandler( this.menuItem4_Click );
            tabMentDmyR.Click += new System.EventHandler( this.menuItem4_Click );

            tabMentDmyL.Click += new EventHandler( this.menuItem5_Click );
        }

        private MenuItem setMenuItemM( int[] mentTbl, int menuNo )
        {
            // Builds the menu without a context menu.
            return setMenuItemM(mentTbl, (ContextMenu)null, menuNo);
        }
    }
}
