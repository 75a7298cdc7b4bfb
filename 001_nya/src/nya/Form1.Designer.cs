namespace nya
{
	partial class Form1
	{
		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.contextMenu2 = new System.Windows.Forms.ContextMenu();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.imageList3 = new System.Windows.Forms.ImageList(this.components);
			this.panel9 = new System.Windows.Forms.Panel();
			this.tabBtn5 = new System.Windows.Forms.Button();
			this.tabBtn4 = new System.Windows.Forms.Button();
			this.tabBtn3 = new System.Windows.Forms.Button();
			this.tabBtn2 = new System.Windows.Forms.Button();
			this.tabBtn1 = new System.Windows.Forms.Button();
			this.panel10 = new System.Windows.Forms.Panel();
			this.tabPanel1 = new System.Windows.Forms.Panel();
			this.wmListViewX4 = new WMListView.WMListViewX();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.wmListViewX3 = new WMListView.WMListViewX();
			this.tabPanel2 = new System.Windows.Forms.Panel();
			this.wmListViewX2 = new WMListView.WMListViewX();
			this.wmListViewX5 = new WMListView.WMListViewX();
			this.tabPanel3 = new System.Windows.Forms.Panel();
			this.wmListViewX1 = new WMListView.WMListViewX();
			this.tabPanel4 = new System.Windows.Forms.Panel();
			this.wmTextViewX1 = new WMTextView.WMTextViewX();
			this.tabPanel5 = new System.Windows.Forms.Panel();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox6 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.panel6 = new System.Windows.Forms.Panel();
			this.pictureBox7 = new System.Windows.Forms.PictureBox();
			this.panel5 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.label5 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.pictureBox8 = new System.Windows.Forms.PictureBox();
			this.pictureBox9 = new System.Windows.Forms.PictureBox();
			this.textBox8 = new System.Windows.Forms.TextBox();
			this.textBox7 = new System.Windows.Forms.TextBox();
			this.panel7 = new System.Windows.Forms.Panel();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.panel9.SuspendLayout();
			this.panel10.SuspendLayout();
			this.tabPanel1.SuspendLayout();
			this.tabPanel2.SuspendLayout();
			this.tabPanel3.SuspendLayout();
			this.tabPanel4.SuspendLayout();
			this.tabPanel5.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel7.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem4);
			this.mainMenu1.MenuItems.Add(this.menuItem5);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "更新";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.MenuItems.Add(this.menuItem1);
			this.menuItem5.MenuItems.Add(this.menuItem3);
			this.menuItem5.MenuItems.Add(this.menuItem9);
			this.menuItem5.Text = "メニュー";
			this.menuItem5.Popup += new System.EventHandler(this.menuItem5_Popup);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "削除";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "全削除";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Text = "実況";
			this.menuItem9.Click += new System.EventHandler(this.liveView);
			// 
			// contextMenu1
			// 
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// contextMenu2
			// 
			this.contextMenu2.MenuItems.Add(this.menuItem10);
			// 
			// menuItem10
			// 
			this.menuItem10.Text = "外部ビューアで開く";
			this.menuItem10.Click += new System.EventHandler(this.imageViewEXIVw);
			// 
			// menuItem11
			// 
			this.menuItem11.Text = "ZIPで開く";
			this.menuItem11.Click += new System.EventHandler(this.OpenImageViewZip);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(24, 24);
			this.imageList1.Images.AddRange(new System.Drawing.Image[] {
				new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24),
				new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24),
				new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24),
				new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24),
				new System.Drawing.Bitmap(24, 24)});
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.Images.AddRange(new System.Drawing.Image[] {
				new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16),
				new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16),
				new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16)});
			// 
			// imageList3
			// 
			this.imageList3.ImageSize = new System.Drawing.Size(24, 24);
			this.imageList3.Images.AddRange(new System.Drawing.Image[] {
				new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24),
				new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24), new System.Drawing.Bitmap(24, 24)});
			// 
			// panel9
			// 
			this.panel9.Controls.Add(this.tabBtn5);
			this.panel9.Controls.Add(this.tabBtn4);
			this.panel9.Controls.Add(this.tabBtn3);
			this.panel9.Controls.Add(this.tabBtn2);
			this.panel9.Controls.Add(this.tabBtn1);
			this.panel9.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel9.Location = new System.Drawing.Point(0, 512);
			this.panel9.Name = "panel9";
			this.panel9.Size = new System.Drawing.Size(480, 24);
			// 
			// tabBtn5
			// 
			this.tabBtn5.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabBtn5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.tabBtn5.Location = new System.Drawing.Point(192, 0);
			this.tabBtn5.Name = "tabBtn5";
			this.tabBtn5.Size = new System.Drawing.Size(48, 24);
			this.tabBtn5.TabIndex = 4;
			this.tabBtn5.Text = "書";
			this.tabBtn5.Click += new System.EventHandler(this.tabBtn1_Click);
			this.tabBtn5.GotFocus += new System.EventHandler(this.tabBtn1_GotFocus);
			// 
			// tabBtn4
			// 
			this.tabBtn4.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabBtn4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.tabBtn4.Location = new System.Drawing.Point(144, 0);
			this.tabBtn4.Name = "tabBtn4";
			this.tabBtn4.Size = new System.Drawing.Size(48, 24);
			this.tabBtn4.TabIndex = 3;
			this.tabBtn4.Text = "読";
			this.tabBtn4.Click += new System.EventHandler(this.tabBtn1_Click);
			this.tabBtn4.GotFocus += new System.EventHandler(this.tabBtn1_GotFocus);
			// 
			// tabBtn3
			// 
			this.tabBtn3.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabBtn3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.tabBtn3.Location = new System.Drawing.Point(96, 0);
			this.tabBtn3.Name = "tabBtn3";
			this.tabBtn3.Size = new System.Drawing.Size(48, 24);
			this.tabBtn3.TabIndex = 2;
			this.tabBtn3.Text = "ｽﾚ";
			this.tabBtn3.Click += new System.EventHandler(this.tabBtn1_Click);
			this.tabBtn3.GotFocus += new System.EventHandler(this.tabBtn1_GotFocus);
			// 
			// tabBtn2
			// 
			this.tabBtn2.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabBtn2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.tabBtn2.Location = new System.Drawing.Point(48, 0);
			this.tabBtn2.Name = "tabBtn2";
			this.tabBtn2.Size = new System.Drawing.Size(48, 24);
			this.tabBtn2.TabIndex = 1;
			this.tabBtn2.Text = "★";
			this.tabBtn2.Click += new System.EventHandler(this.tabBtn1_Click);
			this.tabBtn2.GotFocus += new System.EventHandler(this.tabBtn1_GotFocus);
			// 
			// tabBtn1
			// 
			this.tabBtn1.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabBtn1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.tabBtn1.Location = new System.Drawing.Point(0, 0);
			this.tabBtn1.Name = "tabBtn1";
			this.tabBtn1.Size = new System.Drawing.Size(48, 24);
			this.tabBtn1.TabIndex = 0;
			this.tabBtn1.Text = "板";
			this.tabBtn1.Click += new System.EventHandler(this.tabBtn1_Click);
			this.tabBtn1.GotFocus += new System.EventHandler(this.tabBtn1_GotFocus);
			// 
			// panel10
			// 
			this.panel10.Controls.Add(this.pictureBox7);
			this.panel10.Controls.Add(this.panel5);
			this.panel10.Controls.Add(this.panel4);
			this.panel10.Controls.Add(this.tabPanel1);
			this.panel10.Controls.Add(this.tabPanel2);
			this.panel10.Controls.Add(this.tabPanel3);
			this.panel10.Controls.Add(this.tabPanel4);
			this.panel10.Controls.Add(this.tabPanel5);
			this.panel10.Controls.Add(this.panel6);
			this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel10.Location = new System.Drawing.Point(0, 0);
			this.panel10.Name = "panel10";
			this.panel10.Size = new System.Drawing.Size(480, 444);
			this.panel10.Resize += new System.EventHandler(this.panel10_Resize);
			// 
			// tabPanel1
			// 
			this.tabPanel1.Controls.Add(this.wmListViewX4);
			this.tabPanel1.Controls.Add(this.splitter1);
			this.tabPanel1.Controls.Add(this.wmListViewX3);
			this.tabPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPanel1.Location = new System.Drawing.Point(0, 0);
			this.tabPanel1.Name = "tabPanel1";
			this.tabPanel1.Size = new System.Drawing.Size(480, 444);
			// 
			// wmListViewX4
			// 
			this.wmListViewX4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wmListViewX4.Location = new System.Drawing.Point(164, 0);
			this.wmListViewX4.Name = "wmListViewX4";
			this.wmListViewX4.Size = new System.Drawing.Size(316, 444);
			this.wmListViewX4.TabIndex = 1;
			this.wmListViewX4.DoubleClick += new System.EventHandler(this.lv2DblClk);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(160, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 444);
			// 
			// wmListViewX3
			// 
			this.wmListViewX3.Dock = System.Windows.Forms.DockStyle.Left;
			this.wmListViewX3.Location = new System.Drawing.Point(0, 0);
			this.wmListViewX3.Name = "wmListViewX3";
			this.wmListViewX3.Size = new System.Drawing.Size(160, 444);
			this.wmListViewX3.TabIndex = 0;
			this.wmListViewX3.DoubleClick += new System.EventHandler(this.lv3DblClk);
			// 
			// tabPanel2
			// 
			this.tabPanel2.Controls.Add(this.wmListViewX2);
			this.tabPanel2.Controls.Add(this.wmListViewX5);
			this.tabPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPanel2.Location = new System.Drawing.Point(0, 0);
			this.tabPanel2.Name = "tabPanel2";
			this.tabPanel2.Size = new System.Drawing.Size(480, 444);
			this.tabPanel2.Visible = false;
			this.tabPanel2.Resize += new System.EventHandler(this.tabPanel2_Resize);
			// 
			// wmListViewX2
			// 
			this.wmListViewX2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wmListViewX2.Location = new System.Drawing.Point(408, 0);
			this.wmListViewX2.Name = "wmListViewX2";
			this.wmListViewX2.Size = new System.Drawing.Size(72, 444);
			this.wmListViewX2.TabIndex = 1;
			this.wmListViewX2.GotFocus += new System.EventHandler(this.wmListViewX2_GotFocus);
			this.wmListViewX2.LostFocus += new System.EventHandler(this.wmListViewX2_LostFocus);
			// 
			// wmListViewX5
			// 
			this.wmListViewX5.Dock = System.Windows.Forms.DockStyle.Left;
			this.wmListViewX5.Location = new System.Drawing.Point(0, 0);
			this.wmListViewX5.Name = "wmListViewX5";
			this.wmListViewX5.Size = new System.Drawing.Size(408, 444);
			this.wmListViewX5.TabIndex = 0;
			this.wmListViewX5.GotFocus += new System.EventHandler(this.wmListViewX5_GotFocus);
			this.wmListViewX5.LostFocus += new System.EventHandler(this.LV05_LostFocus);
			// 
			// tabPanel3
			// 
			this.tabPanel3.Controls.Add(this.wmListViewX1);
			this.tabPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPanel3.Location = new System.Drawing.Point(0, 0);
			this.tabPanel3.Name = "tabPanel3";
			this.tabPanel3.Size = new System.Drawing.Size(480, 444);
			this.tabPanel3.Visible = false;
			// 
			// wmListViewX1
			// 
			this.wmListViewX1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wmListViewX1.Location = new System.Drawing.Point(0, 0);
			this.wmListViewX1.Name = "wmListViewX1";
			this.wmListViewX1.Size = new System.Drawing.Size(480, 444);
			this.wmListViewX1.TabIndex = 0;
			// 
			// tabPanel4
			// 
			this.tabPanel4.Controls.Add(this.wmTextViewX1);
			this.tabPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPanel4.Location = new System.Drawing.Point(0, 0);
			this.tabPanel4.Name = "tabPanel4";
			this.tabPanel4.Size = new System.Drawing.Size(480, 444);
			this.tabPanel4.Visible = false;
			// 
			// wmTextViewX1
			// 
			this.wmTextViewX1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wmTextViewX1.Location = new System.Drawing.Point(0, 0);
			this.wmTextViewX1.Name = "wmTextViewX1";
			this.wmTextViewX1.Size = new System.Drawing.Size(480, 444);
			this.wmTextViewX1.TabIndex = 0;
			// 
			// tabPanel5
			// 
			this.tabPanel5.Controls.Add(this.textBox2);
			this.tabPanel5.Controls.Add(this.panel2);
			this.tabPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPanel5.Location = new System.Drawing.Point(0, 0);
			this.tabPanel5.Name = "tabPanel5";
			this.tabPanel5.Size = new System.Drawing.Size(480, 444);
			this.tabPanel5.Visible = false;
			// 
			// textBox2
			// 
			this.textBox2.AcceptsReturn = true;
			this.textBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox2.Location = new System.Drawing.Point(0, 76);
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox2.Size = new System.Drawing.Size(480, 368);
			this.textBox2.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.textBox6);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.textBox3);
			this.panel2.Controls.Add(this.checkBox2);
			this.panel2.Controls.Add(this.checkBox1);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.textBox1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(480, 76);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 20);
			this.label1.Text = "名前";
			// 
			// textBox6
			// 
			this.textBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox6.Location = new System.Drawing.Point(60, 2);
			this.textBox6.Name = "textBox6";
			this.textBox6.Size = new System.Drawing.Size(340, 21);
			this.textBox6.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(2, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 20);
			this.label2.Text = "メール";
			// 
			// textBox3
			// 
			this.textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox3.Location = new System.Drawing.Point(60, 26);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(340, 21);
			this.textBox3.TabIndex = 1;
			// 
			// checkBox2
			// 
			this.checkBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBox2.Location = new System.Drawing.Point(406, 2);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(72, 20);
			this.checkBox2.TabIndex = 4;
			this.checkBox2.Text = "●";
			this.checkBox2.CheckStateChanged += new System.EventHandler(this.checkBox2_CheckStateChanged);
			// 
			// checkBox1
			// 
			this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBox1.Location = new System.Drawing.Point(406, 26);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(72, 20);
			this.checkBox1.TabIndex = 2;
			this.checkBox1.Text = "sage";
			this.checkBox1.CheckStateChanged += new System.EventHandler(this.checkBox1_CheckStateChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(2, 52);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 20);
			this.label4.Text = "スレタイ";
			// 
			// textBox1
			// 
			this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox1.Location = new System.Drawing.Point(60, 50);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(418, 21);
			this.textBox1.TabIndex = 3;
			// 
			// panel6
			// 
			this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel6.Location = new System.Drawing.Point(0, 444);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(480, 0);
			this.panel6.Resize += new System.EventHandler(this.panel6_Resize);
			this.panel6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel6_MouseDown);
			this.panel6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel6_MouseUp);
			// 
			// pictureBox7
			// 
			this.pictureBox7.BackColor = System.Drawing.Color.Black;
			this.pictureBox7.ContextMenu = this.contextMenu2;
			this.pictureBox7.Location = new System.Drawing.Point(0, 0);
			this.pictureBox7.Name = "pictureBox7";
			this.pictureBox7.Size = new System.Drawing.Size(480, 444);
			this.pictureBox7.Visible = false;
			this.pictureBox7.Resize += new System.EventHandler(this.pictureBox7_Resize);
			this.pictureBox7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox7_MouseDown);
			this.pictureBox7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox7_MouseMove);
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.DodgerBlue;
			this.panel5.Location = new System.Drawing.Point(6, 424);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(12, 12);
			this.panel5.Visible = false;
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.SystemColors.Control;
			this.panel4.Controls.Add(this.trackBar1);
			this.panel4.Controls.Add(this.label5);
			this.panel4.Location = new System.Drawing.Point(120, 190);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(240, 52);
			this.panel4.Visible = false;
			this.panel4.Resize += new System.EventHandler(this.panel4_Resize);
			// 
			// trackBar1
			// 
			this.trackBar1.LargeChange = 10;
			this.trackBar1.Location = new System.Drawing.Point(2, 2);
			this.trackBar1.Maximum = 200;
			this.trackBar1.Minimum = 1;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(190, 45);
			this.trackBar1.TabIndex = 0;
			this.trackBar1.TickFrequency = 10;
			this.trackBar1.Value = 40;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
			this.trackBar1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trackBar1_KeyDown);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(194, 14);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(44, 20);
			this.label5.Text = "4.0";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.textBox4);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.progressBar2);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.pictureBox2);
			this.panel1.Controls.Add(this.pictureBox3);
			this.panel1.Controls.Add(this.pictureBox4);
			this.panel1.Controls.Add(this.pictureBox5);
			this.panel1.Controls.Add(this.pictureBox6);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 444);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(480, 68);
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panel3.BackColor = System.Drawing.Color.DodgerBlue;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(480, 4);
			// 
			// textBox4
			// 
			this.textBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left)));
			this.textBox4.Location = new System.Drawing.Point(2, 6);
			this.textBox4.Multiline = true;
			this.textBox4.Name = "textBox4";
			this.textBox4.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox4.Size = new System.Drawing.Size(386, 56);
			this.textBox4.TabIndex = 0;
			this.textBox4.Visible = false;
			this.textBox4.GotFocus += new System.EventHandler(this.textBox4_GotFocus);
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left)));
			this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(2, 6);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(386, 56);
			// 
			// progressBar2
			// 
			this.progressBar2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.progressBar2.Location = new System.Drawing.Point(2, 62);
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size(386, 4);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.Location = new System.Drawing.Point(420, 41);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(24, 24);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox2.Location = new System.Drawing.Point(420, 14);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(24, 24);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
			// 
			// pictureBox3
			// 
			this.pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox3.Location = new System.Drawing.Point(448, 41);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(24, 24);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
			// 
			// pictureBox4
			// 
			this.pictureBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox4.Location = new System.Drawing.Point(448, 14);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(24, 24);
			this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox4.Click += new System.EventHandler(this.pictureBox4_Click);
			// 
			// pictureBox5
			// 
			this.pictureBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox5.Location = new System.Drawing.Point(392, 41);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(24, 24);
			this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox5.Click += new System.EventHandler(this.pictureBox5_Click);
			// 
			// pictureBox6
			// 
			this.pictureBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox6.Location = new System.Drawing.Point(392, 14);
			this.pictureBox6.Name = "pictureBox6";
			this.pictureBox6.Size = new System.Drawing.Size(24, 24);
			this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox6.Click += new System.EventHandler(this.pictureBox6_Click);
			// 
			// pictureBox8
			// 
			this.pictureBox8.Location = new System.Drawing.Point(368, 400);
			this.pictureBox8.Name = "pictureBox8";
			this.pictureBox8.Size = new System.Drawing.Size(100, 40);
			this.pictureBox8.Visible = false;
			// 
			// pictureBox9
			// 
			this.pictureBox9.Location = new System.Drawing.Point(10, 10);
			this.pictureBox9.Name = "pictureBox9";
			this.pictureBox9.Size = new System.Drawing.Size(460, 516);
			this.pictureBox9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox9.Visible = false;
			// 
			// textBox8
			// 
			this.textBox8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox8.Location = new System.Drawing.Point(0, 400);
			this.textBox8.Multiline = true;
			this.textBox8.Name = "textBox8";
			this.textBox8.ReadOnly = true;
			this.textBox8.Size = new System.Drawing.Size(480, 28);
			this.textBox8.TabIndex = 3;
			this.textBox8.Visible = false;
			this.textBox8.GotFocus += new System.EventHandler(this.textBox8_GotFocus);
			// 
			// textBox7
			// 
			this.textBox7.Location = new System.Drawing.Point(0, 0);
			this.textBox7.Name = "textBox7";
			this.textBox7.Size = new System.Drawing.Size(8, 21);
			this.textBox7.TabIndex = 4;
			this.textBox7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox7_KeyDown);
			this.textBox7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox7_KeyPress);
			this.textBox7.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox7_KeyUp);
			this.textBox7.LostFocus += new System.EventHandler(this.textBox7_LostFocus);
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.listBox1);
			this.panel7.Location = new System.Drawing.Point(40, 60);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(400, 300);
			this.panel7.Visible = false;
			// 
			// listBox1
			// 
			this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox1.Location = new System.Drawing.Point(0, 0);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(400, 300);
			this.listBox1.TabIndex = 0;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(480, 536);
			this.Controls.Add(this.pictureBox9);
			this.Controls.Add(this.panel7);
			this.Controls.Add(this.pictureBox8);
			this.Controls.Add(this.textBox8);
			this.Controls.Add(this.panel10);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel9);
			this.Controls.Add(this.textBox7);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "ﾆｬｰ";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Activated += new System.EventHandler(this.Form1_Activated);
			this.Deactivate += new System.EventHandler(this.Form1_Deactivate);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyUp);
			this.panel9.ResumeLayout(false);
			this.panel10.ResumeLayout(false);
			this.tabPanel1.ResumeLayout(false);
			this.tabPanel2.ResumeLayout(false);
			this.tabPanel3.ResumeLayout(false);
			this.tabPanel4.ResumeLayout(false);
			this.tabPanel5.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
