/*
 * A settings dialog that holds fifteen tab pages. Each of the first fourteen pages gets its
 * settings user control the first time its tab is selected; tabCnt records which pages are built,
 * and the matching UCSETnn field holds the control. setParameter then calls init on whichever
 * controls exist so far. The OK and Cancel menu items set DialogResult and close the form. Return
 * pressed inside the tab control is turned into a synthetic Tab keystroke, and FormKeyDownBak
 * carries key state from Form2_KeyPress to Form2_KeyUp.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;

namespace nya
{
	public class Form2 : System.Windows.Forms.Form
	{
		public Form1 mainform;
		/// <summary>
		/// Each settings control stays null until its tab is first selected, so any code that reads
		/// these fields must check for null.
		/// </summary>
		public ucSet01 UCSET01;
		public ucSet02 UCSET02;
		public ucSet03 UCSET03;
		public ucSet04 UCSET04;
		public ucSet05 UCSET05;
		public ucSet06 UCSET06;
		public ucSet07 UCSET07;
		public ucSet08 UCSET08;
		public ucSet09 UCSET09;
		public ucSet10 UCSET10;
		public ucSet11 UCSET11;
        public ucSet12 UCSET12;
        public ucSet13 UCSET13;
		public ucSet14 UCSET14;
        public ucSet15 UCSET15;

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage kihon;
		private System.Windows.Forms.TabPage nya;
		private System.Windows.Forms.Label label6;
		public System.Windows.Forms.Label label7;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TabPage tabPageKey;
		private System.Windows.Forms.TabPage res;
		private System.Windows.Forms.TabPage list;
		private System.Windows.Forms.TabPage DOLIB;
		private System.Windows.Forms.TabPage connect;
		private System.Windows.Forms.TabPage NG;
		private System.Windows.Forms.Button button21;
		private System.Windows.Forms.TabPage menuEnt;
		private System.Windows.Forms.TabPage IconE;
		private System.Windows.Forms.TabPage template;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.TabPage kihon2;
		private System.Windows.Forms.TabPage proc;
		private System.Windows.Forms.TabPage resView;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.TabPage Key2;

        [DllImport("coredll.dll")]
        public static extern uint keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        [DllImport("coredll.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 Msg, Int32 wParam, Int32 lParam);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern int PostMessage(IntPtr hWnd, int msg,int wParam, int lParam);

        /// <summary>
        /// Read by Form2_KeyPress and Form2_KeyUp. A value of 0 means nothing is pending, and every
        /// key release puts it back to 0.
        /// </summary>
        private int FormKeyDownBak;

        public Dictionary<int,string> menutbl=new Dictionary<int,string>();
        /// <summary>
        /// Indexed by tabControl1.SelectedIndex. An entry becomes true once that page's control has
        /// been built. It has sixteen slots for the tab indices 0 to 14.
        /// </summary>
        public bool[] tabCnt = new bool[16];
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form2()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
            // InitializeComponent already sets index 0, so assigning it again may not raise
            // SelectedIndexChanged. The handler is therefore called directly to build the first
            // page.
            this.tabControl1.SelectedIndex = 0;
            tabControl1_SelectedIndexChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで修正しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.kihon = new System.Windows.Forms.TabPage();
            this.kihon2 = new System.Windows.Forms.TabPage();
            this.connect = new System.Windows.Forms.TabPage();
            this.proc = new System.Windows.Forms.TabPage();
            this.list = new System.Windows.Forms.TabPage();
            this.res = new System.Windows.Forms.TabPage();
            this.resView = new System.Windows.Forms.TabPage();
            this.tabPageKey = new System.Windows.Forms.TabPage();
            this.Key2 = new System.Windows.Forms.TabPage();
            this.menuEnt = new System.Windows.Forms.TabPage();
            this.IconE = new System.Windows.Forms.TabPage();
            this.NG = new System.Windows.Forms.TabPage();
            this.template = new System.Windows.Forms.TabPage();
            this.DOLIB = new System.Windows.Forms.TabPage();
            this.nya = new System.Windows.Forms.TabPage();
            this.button21 = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.tabControl1.SuspendLayout();
            this.nya.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.kihon);
            this.tabControl1.Controls.Add(this.kihon2);
            this.tabControl1.Controls.Add(this.connect);
            this.tabControl1.Controls.Add(this.proc);
            this.tabControl1.Controls.Add(this.list);
            this.tabControl1.Controls.Add(this.res);
            this.tabControl1.Controls.Add(this.resView);
            this.tabControl1.Controls.Add(this.tabPageKey);
            this.tabControl1.Controls.Add(this.Key2);
            this.tabControl1.Controls.Add(this.menuEnt);
            this.tabControl1.Controls.Add(this.IconE);
            this.tabControl1.Controls.Add(this.NG);
            this.tabControl1.Controls.Add(this.template);
            this.tabControl1.Controls.Add(this.DOLIB);
            this.tabControl1.Controls.Add(this.nya);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(480, 748);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Tag = "0";
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl1_KeyDown);
            // 
            // kihon
            // 
            this.kihon.AutoScroll = true;
            this.kihon.Location = new System.Drawing.Point(0, 0);
            this.kihon.Name = "kihon";
            this.kihon.Size = new System.Drawing.Size(480, 725);
            this.kihon.Text = "基本1";
            this.kihon.Click += new System.EventHandler(this.kihon_Click);
            // 
            // kihon2
            // 
            this.kihon2.AutoScroll = true;
            this.kihon2.Location = new System.Drawing.Point(0, 0);
            this.kihon2.Name = "kihon2";
            this.kihon2.Size = new System.Drawing.Size(480, 725);
            this.kihon2.Text = "基本２";
            // 
            // connect
            // 
            this.connect.AutoScroll = true;
            this.connect.Location = new System.Drawing.Point(0, 0);
            this.connect.Name = "connect";
            this.connect.Size = new System.Drawing.Size(480, 725);
            this.connect.Text = "接続";
            // 
            // proc
            // 
            this.proc.AutoScroll = true;
            this.proc.Location = new System.Drawing.Point(0, 0);
            this.proc.Name = "proc";
            this.proc.Size = new System.Drawing.Size(480, 725);
            this.proc.Text = "proc";
            // 
            // list
            // 
            this.list.AutoScroll = true;
            this.list.Location = new System.Drawing.Point(0, 0);
            this.list.Name = "list";
            this.list.Size = new System.Drawing.Size(480, 725);
            this.list.Text = "リスト";
            // 
            // res
            // 
            this.res.AutoScroll = true;
            this.res.Location = new System.Drawing.Point(0, 0);
            this.res.Name = "res";
            this.res.Size = new System.Drawing.Size(480, 725);
            this.res.Text = "レス";
            // 
            // resView
            // 
            this.resView.AutoScroll = true;
            this.resView.Location = new System.Drawing.Point(0, 0);
            this.resView.Name = "resView";
            this.resView.Size = new System.Drawing.Size(480, 725);
            this.resView.Text = "レスView";
            // 
            // tabPageKey
            // 
            this.tabPageKey.Location = new System.Drawing.Point(0, 0);
            this.tabPageKey.Name = "tabPageKey";
            this.tabPageKey.Size = new System.Drawing.Size(480, 725);
            this.tabPageKey.Text = "Key";
            // 
            // Key2
            // 
            this.Key2.Location = new System.Drawing.Point(0, 0);
            this.Key2.Name = "Key2";
            this.Key2.Size = new System.Drawing.Size(480, 725);
            this.Key2.Text = "Key2";
            // 
            // menuEnt
            // 
            this.menuEnt.Location = new System.Drawing.Point(0, 0);
            this.menuEnt.Name = "menuEnt";
            this.menuEnt.Size = new System.Drawing.Size(480, 725);
            this.menuEnt.Text = "メニュー";
            // 
            // IconE
            // 
            this.IconE.AutoScroll = true;
            this.IconE.Location = new System.Drawing.Point(0, 0);
            this.IconE.Name = "IconE";
            this.IconE.Size = new System.Drawing.Size(472, 722);
            this.IconE.Text = "アイコン";
            this.IconE.Click += new System.EventHandler(this.Icon_Click);
            // 
            // NG
            // 
            this.NG.AutoScroll = true;
            this.NG.Location = new System.Drawing.Point(0, 0);
            this.NG.Name = "NG";
            this.NG.Size = new System.Drawing.Size(472, 722);
            this.NG.Text = "NG";
            // 
            // template
            // 
            this.template.Location = new System.Drawing.Point(0, 0);
            this.template.Name = "template";
            this.template.Size = new System.Drawing.Size(472, 722);
            this.template.Text = "定型文";
            // 
            // DOLIB
            // 
            this.DOLIB.AutoScroll = true;
            this.DOLIB.Location = new System.Drawing.Point(0, 0);
            this.DOLIB.Name = "DOLIB";
            this.DOLIB.Size = new System.Drawing.Size(472, 722);
            this.DOLIB.Text = "●";
            // 
            // nya
            // 
            this.nya.Controls.Add(this.button21);
            this.nya.Controls.Add(this.pictureBox1);
            this.nya.Controls.Add(this.label7);
            this.nya.Controls.Add(this.label6);
            this.nya.Location = new System.Drawing.Point(0, 0);
            this.nya.Name = "nya";
            this.nya.Size = new System.Drawing.Size(472, 722);
            this.nya.Text = "ﾆｬｰ";
            // 
            // button21
            // 
            this.button21.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button21.Location = new System.Drawing.Point(7, 63);
            this.button21.Name = "button21";
            this.button21.Size = new System.Drawing.Size(450, 20);
            this.button21.TabIndex = 1;
            this.button21.Text = "ﾆｬｰ HP";
            this.button21.Click += new System.EventHandler(this.button21_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(7, 89);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(462, 633);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(7, 34);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(450, 20);
            this.label7.Text = "v.0";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(7, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(450, 20);
            this.label6.Text = "ﾆｬｰ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tabControl1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(480, 748);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "OK";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click_1);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "キャンセル";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click_1);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.menuItem3);
            this.contextMenu1.MenuItems.Add(this.menuItem5);
            this.contextMenu1.MenuItems.Add(this.menuItem4);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "開く";
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "これにレス";
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "引用";
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 748);
            this.Controls.Add(this.panel4);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.Text = "設定";
            this.Load += new System.EventHandler(this.Form2_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form2_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form2_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form2_KeyUp);
            this.Resize += new System.EventHandler(this.Form2_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form2_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.nya.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// DialogResult is set before Close so that the caller of ShowDialog receives OK.
			DialogResult=DialogResult.OK;
			Close();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
			Close();

		}

		private void Form2_Load(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// Only controls whose tabs have been opened exist, so pages the user never visited are
		/// skipped rather than initialised.
		/// </summary>
		public void setParameter(){
			if (UCSET01!=null)UCSET01.init();
			if (UCSET02!=null)UCSET02.init();
			if (UCSET03!=null)UCSET03.init();
			if (UCSET04!=null)UCSET04.init();
			if (UCSET05!=null)UCSET05.init();
			if (UCSET06!=null)UCSET06.init();
			if (UCSET07!=null)UCSET07.init();
			if (UCSET08!=null)UCSET08.init();
			if (UCSET09!=null)UCSET09.init();
			if (UCSET10!=null)UCSET10.init();
			if (UCSET11!=null)UCSET11.init();
			if (UCSET12!=null)UCSET12.init();
            if (UCSET13 != null) UCSET13.init();
			if (UCSET14!=null)UCSET14.init();
		}

		private void button21_Click(object sender, System.EventArgs e)
		{
			// TopMost is cleared first so that this dialog does not stay above the window of the
			// process started below.
			this.TopMost=false;
			string url="http://homepage.example/nya/index.html";
            try
            {
                // An empty BrowserPath opens the address through the shell, and an existing
                // BrowserPath file is run with the address as its argument. Any other value falls
                // back to the shell. Any exception from starting the process is ignored.
                if (AppStatus.BrowserPath == "")
                {
                    System.Diagnostics.Process.Start(url, null);
                }
                else if (System.IO.File.Exists(AppStatus.BrowserPath))
                {
                    System.Diagnostics.Process.Start(AppStatus.BrowserPath, url);
                }
                else
                {
                    System.Diagnostics.Process.Start(url, null);
                }
            }
            catch { }
		}

		private void button27_Click(object sender, System.EventArgs e)
		{
			// Wired to UCSET01.button27 when the first page is built. The chosen path is copied
			// into UCSET01.textBox3 only when the folder dialog returns OK. The dialog is disposed
			// afterwards and this form is reactivated.
			folderSel fs=new folderSel();
			DialogResult dr = fs.ShowDialog();
			if (dr == DialogResult.OK && UCSET01 != null) UCSET01.textBox3.Text = fs.selPath;
			fs.Dispose();
			this.Activate();
		}

		private void Icon_Click(object sender, System.EventArgs e)
		{
		
		}

		private void menuItem1_Click_1(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.OK;
			Close();
		}

		private void menuItem2_Click_1(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
			Close();
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This guard builds each page at most once, so returning to a tab already visited
			// keeps its existing control and values.
			if (tabCnt[tabControl1.SelectedIndex]==false){
				switch ( tabControl1.SelectedIndex	){
					case 0:
						//基本１
						tabCnt[0]=true;
						UCSET01=new ucSet01();
						// Only the first page hooks an event of its control back into this form.
						this.UCSET01.button27.Click += new System.EventHandler(this.button27_Click);
						this.UCSET01.Dock =System.Windows.Forms.DockStyle.Fill;
						this.kihon.Controls.Add(this.UCSET01);
						break;
					case 1:
						//基本２
						tabCnt[1]=true;
						UCSET02=new ucSet02();
						this.UCSET02.Dock =System.Windows.Forms.DockStyle.Fill;
						this.kihon2.Controls.Add(this.UCSET02);
						break;
					case 2:
						//接続
						tabCnt[2]=true;
						UCSET03=new ucSet03();
						this.UCSET03.Dock =System.Windows.Forms.DockStyle.Fill;
						this.connect.Controls.Add(this.UCSET03);
						break;
					case 3:
						//proc
						tabCnt[3]=true;
						UCSET04=new ucSet04();
						this.UCSET04.Dock =System.Windows.Forms.DockStyle.Fill;
						this.proc.Controls.Add(this.UCSET04);
						break;
					case 4:
						//リストメイン
						tabCnt[4]=true;
						UCSET05=new ucSet05();
						this.UCSET05.Dock =System.Windows.Forms.DockStyle.Fill;
						this.list.Controls.Add(this.UCSET05);
						break;
					case 5:
						//レス設定
						tabCnt[5]=true;
						UCSET06=new ucSet06();
						this.UCSET06.Dock =System.Windows.Forms.DockStyle.Fill;
						this.res.Controls.Add(this.UCSET06);
						break;
					case 6:
						//レスView設定
						tabCnt[6]=true;
						UCSET07=new ucSet07();
						this.UCSET07.Dock =System.Windows.Forms.DockStyle.Fill;
						this.resView.Controls.Add(this.UCSET07);
						break;
					case 7:
						//Key
						tabCnt[7]=true;
						UCSET08=new ucSet08();
						this.UCSET08.Dock =System.Windows.Forms.DockStyle.Fill;
						this.tabPageKey.Controls.Add(this.UCSET08);
						break;
					case 8:
						//Key2
						tabCnt[8]=true;
						UCSET09=new ucSet09();
						this.UCSET09.Dock =System.Windows.Forms.DockStyle.Fill;
						this.Key2.Controls.Add(this.UCSET09);
						break;
					case 9:
						//メニュー
						tabCnt[9]=true;
						UCSET10=new ucSet10();
						this.UCSET10.Dock =System.Windows.Forms.DockStyle.Fill;
						this.menuEnt.Controls.Add(this.UCSET10);
						break;
					case 10:
						//icon
						tabCnt[10]=true;
						UCSET11=new ucSet11();
						this.UCSET11.Dock =System.Windows.Forms.DockStyle.Fill;
						this.IconE.Controls.Add(this.UCSET11);
						// The previews are copied from the main form through the static
						// Form1.mainForm. This needs that form to exist and imageList3 to hold at
						// least five images, since indices 0, 1, 3 and 4 are read.
						this.UCSET11.pictureBox2.Image=Form1.mainForm.imageList3.Images[4];
						this.UCSET11.pictureBox3.Image=Form1.mainForm.imageList3.Images[3];
						this.UCSET11.pictureBox4.Image=Form1.mainForm.pictureBox2.Image;
						this.UCSET11.pictureBox5.Image=Form1.mainForm.pictureBox4.Image;
						this.UCSET11.pictureBox6.Image=Form1.mainForm.pictureBox5.Image;
						this.UCSET11.pictureBox7.Image=Form1.mainForm.pictureBox1.Image;
						this.UCSET11.pictureBox8.Image=Form1.mainForm.imageList3.Images[1];
						this.UCSET11.pictureBox9.Image=Form1.mainForm.imageList3.Images[0];
						break;
					case 11:
						//NG
						tabCnt[11]=true;
						UCSET12=new ucSet12();
						this.UCSET12.Dock =System.Windows.Forms.DockStyle.Fill;
						this.NG.Controls.Add(this.UCSET12);
						break;
					case 12:
						//テンプレ
						tabCnt[12]=true;
                        UCSET13 = new ucSet13();
						this.UCSET13.Dock =System.Windows.Forms.DockStyle.Fill;
						this.template.Controls.Add(this.UCSET13);
						break;
					case 13:
						//DOLIB
						tabCnt[13]=true;
						UCSET14=new ucSet14();
						this.UCSET14.Dock =System.Windows.Forms.DockStyle.Fill;
						this.DOLIB.Controls.Add(this.UCSET14);

						break;
					// The last page is filled at design time with labels, a picture and a button,
					// so nothing is created here. tabCnt[14] never becomes true, so this case is
					// reached on every visit but does nothing.
					case 14:
						break;
				}
			}
		}

		private void tabControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Return inside the tab control is replaced by a synthetic press of virtual key 9, the
			// Tab key. The key goes down, then up (flag 2) after 100 ms, which moves focus to the
			// next control.
			if(e.KeyCode==Keys.Return){
				keybd_event(9,0,0,UIntPtr.Zero);
				Thread.Sleep(100);
				keybd_event(9,0,2,UIntPtr.Zero);

			}
		}

		private void Form2_Resize(object sender, System.EventArgs e)
		{
			this.Activate();
		}

		private void Form2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void Form2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// If a key down recorded state 9, this release is consumed and a Tab press and release
			// is sent in its place. In every case the state goes back to 0.
			if (FormKeyDownBak==9){
                e.Handled = true;
				FormKeyDownBak=0;
				keybd_event(9,0,0,UIntPtr.Zero);
				Thread.Sleep(100);
				keybd_event(9,0,2,UIntPtr.Zero);
			}else{
                FormKeyDownBak = 0;
			}
		}

		private void Form2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// In state 2, the next non-Tab character is swallowed and the state is cleared, while
			// Tab characters pass through and leave state 2 in place. In state 9, every character
			// is swallowed until Form2_KeyUp clears the state.
			if (FormKeyDownBak==2){
                if (e.KeyChar == '\t') return;
                FormKeyDownBak = 0;
                e.Handled = true;
            }else if (FormKeyDownBak == 9){
                e.Handled = true;
            }
		}

		private void Form2_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // TopMost is cleared on close so that the form does not stay above other windows while
            // it is being torn down.
            TopMost = false;
		}

        private void kihon_Click(object sender, EventArgs e)
        {

        }

	}
}
