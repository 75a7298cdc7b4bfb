#pragma warning disable 108

namespace nya
{
	using System.Runtime.CompilerServices;
	using Microsoft.VisualBasic.CompilerServices;
	using Microsoft.WindowsCE.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class ucSet02 : UserControl
	{
		#region 宣言部

		private IContainer components;

		public CheckBox checkBox47;

		private Label label133;

		public ComboBox comboBox23;

		private Label label132;

		public ComboBox comboBox22;

		private Label label131;

		public ComboBox comboBox21;

		private Label label130;

		public CheckBox checkBox40;

		public CheckBox checkBox39;

		private Label label93;

		public CheckBox checkBox17;

		public CheckBox checkBox16;

		public CheckBox checkBox15;

		public CheckBox checkBox14;

		public CheckBox checkBox13;

		private Label label91;

		public NumericUpDown numericUpDown6;

		private Label label90;

		public NumericUpDown numericUpDown5;

		private Label label89;

		public NumericUpDown numericUpDown4;

		private Label label88;

		public NumericUpDown numericUpDown3;

		public NumericUpDown numericUpDown2;

		private Label label87;

		private Label label86;

		public CheckBox checkBox7;

		private Label label85;

		public ComboBox comboBox1;

		public CheckBox checkBox6;

		public CheckBox ckb23;

		public CheckBox ckb22;

		public CheckBox ckb21;

		public NumericUpDown numericUpDown1;

		private Label label1;

		public ComboBox comboBox2;

		private Label label2;

		public ComboBox comboBox3;

		public CheckBox checkBox1;

		public ComboBox comboBox4;

		public ComboBox comboBox5;

		public CheckBox checkBox2;

		public NumericUpDown numericUpDown7;

		private Label label3;
		#endregion

		#region メソッド

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.checkBox47 = new System.Windows.Forms.CheckBox();
			this.label133 = new System.Windows.Forms.Label();
			this.comboBox23 = new System.Windows.Forms.ComboBox();
			this.label132 = new System.Windows.Forms.Label();
			this.comboBox22 = new System.Windows.Forms.ComboBox();
			this.label131 = new System.Windows.Forms.Label();
			this.comboBox21 = new System.Windows.Forms.ComboBox();
			this.label130 = new System.Windows.Forms.Label();
			this.checkBox40 = new System.Windows.Forms.CheckBox();
			this.checkBox39 = new System.Windows.Forms.CheckBox();
			this.label93 = new System.Windows.Forms.Label();
			this.checkBox17 = new System.Windows.Forms.CheckBox();
			this.checkBox16 = new System.Windows.Forms.CheckBox();
			this.checkBox15 = new System.Windows.Forms.CheckBox();
			this.checkBox14 = new System.Windows.Forms.CheckBox();
			this.checkBox13 = new System.Windows.Forms.CheckBox();
			this.label91 = new System.Windows.Forms.Label();
			this.numericUpDown6 = new System.Windows.Forms.NumericUpDown();
			this.label90 = new System.Windows.Forms.Label();
			this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
			this.label89 = new System.Windows.Forms.Label();
			this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
			this.label88 = new System.Windows.Forms.Label();
			this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.label87 = new System.Windows.Forms.Label();
			this.label86 = new System.Windows.Forms.Label();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			this.label85 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.ckb23 = new System.Windows.Forms.CheckBox();
			this.ckb22 = new System.Windows.Forms.CheckBox();
			this.ckb21 = new System.Windows.Forms.CheckBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.comboBox4 = new System.Windows.Forms.ComboBox();
			this.comboBox5 = new System.Windows.Forms.ComboBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.numericUpDown7 = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// checkBox47
			// 
			this.checkBox47.Location = new System.Drawing.Point(3, 528);
			this.checkBox47.Name = "checkBox47";
			this.checkBox47.Size = new System.Drawing.Size(254, 17);
			this.checkBox47.TabIndex = 94;
			this.checkBox47.Text = "クイックレス枠を上に表示する";
			// 
			// label133
			// 
			this.label133.Location = new System.Drawing.Point(5, 502);
			this.label133.Name = "label133";
			this.label133.Size = new System.Drawing.Size(135, 22);
			this.label133.Text = "画像表示 基本サイズ";
			// 
			// comboBox23
			// 
			this.comboBox23.Items.Add("全体");
			this.comboBox23.Items.Add("Fit");
			this.comboBox23.Items.Add("原寸");
			this.comboBox23.Location = new System.Drawing.Point(141, 499);
			this.comboBox23.Name = "comboBox23";
			this.comboBox23.Size = new System.Drawing.Size(65, 22);
			this.comboBox23.TabIndex = 93;
			// 
			// label132
			// 
			this.label132.Location = new System.Drawing.Point(5, 474);
			this.label132.Name = "label132";
			this.label132.Size = new System.Drawing.Size(135, 22);
			this.label132.Text = "サムネイル保持期間";
			// 
			// comboBox22
			// 
			this.comboBox22.Location = new System.Drawing.Point(141, 471);
			this.comboBox22.Name = "comboBox22";
			this.comboBox22.Size = new System.Drawing.Size(65, 22);
			this.comboBox22.TabIndex = 92;
			// 
			// label131
			// 
			this.label131.Location = new System.Drawing.Point(5, 448);
			this.label131.Name = "label131";
			this.label131.Size = new System.Drawing.Size(135, 22);
			this.label131.Text = "画像保持期間（日）";
			// 
			// comboBox21
			// 
			this.comboBox21.Location = new System.Drawing.Point(141, 445);
			this.comboBox21.Name = "comboBox21";
			this.comboBox21.Size = new System.Drawing.Size(65, 22);
			this.comboBox21.TabIndex = 91;
			// 
			// label130
			// 
			this.label130.Location = new System.Drawing.Point(3, 658);
			this.label130.Name = "label130";
			this.label130.Size = new System.Drawing.Size(105, 26);
			this.label130.Text = ".";
			// 
			// checkBox40
			// 
			this.checkBox40.Location = new System.Drawing.Point(4, 170);
			this.checkBox40.Name = "checkBox40";
			this.checkBox40.Size = new System.Drawing.Size(175, 18);
			this.checkBox40.TabIndex = 79;
			this.checkBox40.Text = "レスViewでPopup表示する";
			// 
			// checkBox39
			// 
			this.checkBox39.Location = new System.Drawing.Point(4, 147);
			this.checkBox39.Name = "checkBox39";
			this.checkBox39.Size = new System.Drawing.Size(175, 17);
			this.checkBox39.TabIndex = 78;
			this.checkBox39.Text = "スレ一覧でPopup表示する";
			// 
			// label93
			// 
			this.label93.Location = new System.Drawing.Point(5, 422);
			this.label93.Name = "label93";
			this.label93.Size = new System.Drawing.Size(121, 22);
			this.label93.Text = "自動スクロール速度";
			// 
			// checkBox17
			// 
			this.checkBox17.Location = new System.Drawing.Point(3, 394);
			this.checkBox17.Name = "checkBox17";
			this.checkBox17.Size = new System.Drawing.Size(212, 21);
			this.checkBox17.TabIndex = 89;
			this.checkBox17.Text = "お気に入りでカテゴリ使用する";
			// 
			// checkBox16
			// 
			this.checkBox16.Location = new System.Drawing.Point(95, 371);
			this.checkBox16.Name = "checkBox16";
			this.checkBox16.Size = new System.Drawing.Size(55, 22);
			this.checkBox16.TabIndex = 88;
			this.checkBox16.Text = "AA";
			// 
			// checkBox15
			// 
			this.checkBox15.Location = new System.Drawing.Point(19, 371);
			this.checkBox15.Name = "checkBox15";
			this.checkBox15.Size = new System.Drawing.Size(55, 22);
			this.checkBox15.TabIndex = 86;
			this.checkBox15.Text = "ID";
			// 
			// checkBox14
			// 
			this.checkBox14.Location = new System.Drawing.Point(95, 352);
			this.checkBox14.Name = "checkBox14";
			this.checkBox14.Size = new System.Drawing.Size(75, 22);
			this.checkBox14.TabIndex = 87;
			this.checkBox14.Text = "Mail";
			// 
			// checkBox13
			// 
			this.checkBox13.Location = new System.Drawing.Point(19, 352);
			this.checkBox13.Name = "checkBox13";
			this.checkBox13.Size = new System.Drawing.Size(75, 22);
			this.checkBox13.TabIndex = 85;
			this.checkBox13.Text = "名前";
			// 
			// label91
			// 
			this.label91.Location = new System.Drawing.Point(5, 331);
			this.label91.Name = "label91";
			this.label91.Size = new System.Drawing.Size(165, 22);
			this.label91.Text = "マナーモード（非表示項目）";
			// 
			// numericUpDown6
			// 
			this.numericUpDown6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.numericUpDown6.Location = new System.Drawing.Point(89, 301);
			this.numericUpDown6.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.numericUpDown6.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numericUpDown6.Name = "numericUpDown6";
			this.numericUpDown6.Size = new System.Drawing.Size(78, 20);
			this.numericUpDown6.TabIndex = 84;
			this.numericUpDown6.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// label90
			// 
			this.label90.Location = new System.Drawing.Point(5, 304);
			this.label90.Name = "label90";
			this.label90.Size = new System.Drawing.Size(72, 19);
			this.label90.Text = "履歴保持数";
			// 
			// numericUpDown5
			// 
			this.numericUpDown5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.numericUpDown5.Location = new System.Drawing.Point(82, 275);
			this.numericUpDown5.Maximum = new decimal(new int[] {
            36,
            0,
            0,
            0});
			this.numericUpDown5.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
			this.numericUpDown5.Name = "numericUpDown5";
			this.numericUpDown5.Size = new System.Drawing.Size(78, 20);
			this.numericUpDown5.TabIndex = 83;
			this.numericUpDown5.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
			// 
			// label89
			// 
			this.label89.Location = new System.Drawing.Point(5, 278);
			this.label89.Name = "label89";
			this.label89.Size = new System.Drawing.Size(67, 18);
			this.label89.Text = "タブサイズ";
			// 
			// numericUpDown4
			// 
			this.numericUpDown4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.numericUpDown4.Location = new System.Drawing.Point(132, 248);
			this.numericUpDown4.Name = "numericUpDown4";
			this.numericUpDown4.Size = new System.Drawing.Size(78, 20);
			this.numericUpDown4.TabIndex = 82;
			// 
			// label88
			// 
			this.label88.Location = new System.Drawing.Point(5, 251);
			this.label88.Name = "label88";
			this.label88.Size = new System.Drawing.Size(119, 18);
			this.label88.Text = "スクロールバーサイズ";
			// 
			// numericUpDown3
			// 
			this.numericUpDown3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.numericUpDown3.Location = new System.Drawing.Point(150, 221);
			this.numericUpDown3.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.numericUpDown3.Name = "numericUpDown3";
			this.numericUpDown3.Size = new System.Drawing.Size(78, 20);
			this.numericUpDown3.TabIndex = 81;
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.numericUpDown2.Location = new System.Drawing.Point(119, 194);
			this.numericUpDown2.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new System.Drawing.Size(78, 20);
			this.numericUpDown2.TabIndex = 80;
			// 
			// label87
			// 
			this.label87.Location = new System.Drawing.Point(5, 223);
			this.label87.Name = "label87";
			this.label87.Size = new System.Drawing.Size(142, 17);
			this.label87.Text = "クイックレスエリア最小高さ";
			// 
			// label86
			// 
			this.label86.Location = new System.Drawing.Point(5, 197);
			this.label86.Name = "label86";
			this.label86.Size = new System.Drawing.Size(112, 17);
			this.label86.Text = "情報エリア最小高さ";
			// 
			// checkBox7
			// 
			this.checkBox7.Location = new System.Drawing.Point(4, 121);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.Size = new System.Drawing.Size(254, 20);
			this.checkBox7.TabIndex = 77;
			this.checkBox7.Text = "最終レスで未読お気に入りを表示";
			// 
			// label85
			// 
			this.label85.Location = new System.Drawing.Point(5, 96);
			this.label85.Name = "label85";
			this.label85.Size = new System.Drawing.Size(146, 22);
			this.label85.Text = "巡回同時取得（接続）数";
			// 
			// comboBox1
			// 
			this.comboBox1.Items.Add("1");
			this.comboBox1.Items.Add("2");
			this.comboBox1.Items.Add("3");
			this.comboBox1.Items.Add("4");
			this.comboBox1.Items.Add("5");
			this.comboBox1.Items.Add("6");
			this.comboBox1.Items.Add("7");
			this.comboBox1.Items.Add("8");
			this.comboBox1.Location = new System.Drawing.Point(154, 93);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(65, 22);
			this.comboBox1.TabIndex = 76;
			// 
			// checkBox6
			// 
			this.checkBox6.Location = new System.Drawing.Point(3, 70);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new System.Drawing.Size(279, 26);
			this.checkBox6.TabIndex = 75;
			this.checkBox6.Text = "ローカルモード時、巡回後に接続を切断する";
			// 
			// ckb23
			// 
			this.ckb23.Location = new System.Drawing.Point(3, 47);
			this.ckb23.Name = "ckb23";
			this.ckb23.Size = new System.Drawing.Size(254, 26);
			this.ckb23.TabIndex = 74;
			this.ckb23.Text = "レスViewで日時の前で改行する";
			// 
			// ckb22
			// 
			this.ckb22.Location = new System.Drawing.Point(3, 24);
			this.ckb22.Name = "ckb22";
			this.ckb22.Size = new System.Drawing.Size(229, 26);
			this.ckb22.TabIndex = 73;
			this.ckb22.Text = "お気に入り追加時、先頭に追加する";
			// 
			// ckb21
			// 
			this.ckb21.Location = new System.Drawing.Point(3, 3);
			this.ckb21.Name = "ckb21";
			this.ckb21.Size = new System.Drawing.Size(207, 26);
			this.ckb21.TabIndex = 72;
			this.ckb21.Text = "←・→キーで書込タブへの移動";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(142, 418);
			this.numericUpDown1.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(64, 22);
			this.numericUpDown1.TabIndex = 107;
			this.numericUpDown1.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(19, 636);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 17);
			this.label1.Text = "摩擦";
			// 
			// comboBox2
			// 
			this.comboBox2.Items.Add("0");
			this.comboBox2.Items.Add("1");
			this.comboBox2.Items.Add("2");
			this.comboBox2.Items.Add("3");
			this.comboBox2.Items.Add("4");
			this.comboBox2.Items.Add("5");
			this.comboBox2.Items.Add("6");
			this.comboBox2.Items.Add("7");
			this.comboBox2.Items.Add("8");
			this.comboBox2.Items.Add("9");
			this.comboBox2.Items.Add("10");
			this.comboBox2.Location = new System.Drawing.Point(80, 633);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(65, 22);
			this.comboBox2.TabIndex = 124;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(19, 610);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 17);
			this.label2.Text = "加速";
			// 
			// comboBox3
			// 
			this.comboBox3.Items.Add("5");
			this.comboBox3.Items.Add("7");
			this.comboBox3.Items.Add("10");
			this.comboBox3.Items.Add("20");
			this.comboBox3.Items.Add("30");
			this.comboBox3.Items.Add("40");
			this.comboBox3.Items.Add("50");
			this.comboBox3.Items.Add("60");
			this.comboBox3.Items.Add("70");
			this.comboBox3.Items.Add("80");
			this.comboBox3.Items.Add("90");
			this.comboBox3.Items.Add("100");
			this.comboBox3.Items.Add("110");
			this.comboBox3.Items.Add("120");
			this.comboBox3.Items.Add("130");
			this.comboBox3.Items.Add("140");
			this.comboBox3.Items.Add("150");
			this.comboBox3.Items.Add("160");
			this.comboBox3.Items.Add("170");
			this.comboBox3.Items.Add("180");
			this.comboBox3.Items.Add("190");
			this.comboBox3.Items.Add("200");
			this.comboBox3.Location = new System.Drawing.Point(80, 607);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(65, 22);
			this.comboBox3.TabIndex = 123;
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(3, 581);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(212, 19);
			this.checkBox1.TabIndex = 122;
			this.checkBox1.Text = "慣性スクロールを有効にする";
			// 
			// comboBox4
			// 
			this.comboBox4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.comboBox4.Items.Add("50");
			this.comboBox4.Items.Add("100");
			this.comboBox4.Items.Add("200");
			this.comboBox4.Items.Add("300");
			this.comboBox4.Items.Add("500");
			this.comboBox4.Items.Add("700");
			this.comboBox4.Items.Add("800");
			this.comboBox4.Items.Add("1000");
			this.comboBox4.Items.Add("1200");
			this.comboBox4.Items.Add("1500");
			this.comboBox4.Items.Add("1700");
			this.comboBox4.Items.Add("2000");
			this.comboBox4.Items.Add("2500");
			this.comboBox4.Location = new System.Drawing.Point(179, 145);
			this.comboBox4.Name = "comboBox4";
			this.comboBox4.Size = new System.Drawing.Size(72, 20);
			this.comboBox4.TabIndex = 138;
			// 
			// comboBox5
			// 
			this.comboBox5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.comboBox5.Items.Add("50");
			this.comboBox5.Items.Add("100");
			this.comboBox5.Items.Add("200");
			this.comboBox5.Items.Add("300");
			this.comboBox5.Items.Add("500");
			this.comboBox5.Items.Add("700");
			this.comboBox5.Items.Add("800");
			this.comboBox5.Items.Add("1000");
			this.comboBox5.Items.Add("1200");
			this.comboBox5.Items.Add("1500");
			this.comboBox5.Items.Add("1700");
			this.comboBox5.Items.Add("2000");
			this.comboBox5.Items.Add("2500");
			this.comboBox5.Location = new System.Drawing.Point(179, 168);
			this.comboBox5.Name = "comboBox5";
			this.comboBox5.Size = new System.Drawing.Size(72, 20);
			this.comboBox5.TabIndex = 139;
			// 
			// checkBox2
			// 
			this.checkBox2.Location = new System.Drawing.Point(16, 661);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(212, 19);
			this.checkBox2.TabIndex = 154;
			this.checkBox2.Text = "enter長押でメニューを表示する";
			this.checkBox2.Visible = false;
			// 
			// numericUpDown7
			// 
			this.numericUpDown7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.numericUpDown7.Location = new System.Drawing.Point(85, 555);
			this.numericUpDown7.Maximum = new decimal(new int[] {
            8000,
            0,
            0,
            0});
			this.numericUpDown7.Name = "numericUpDown7";
			this.numericUpDown7.Size = new System.Drawing.Size(78, 20);
			this.numericUpDown7.TabIndex = 170;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(5, 557);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(74, 18);
			this.label3.Text = "スレ取得数";
			// 
			// ucSet02
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.numericUpDown7);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.comboBox5);
			this.Controls.Add(this.comboBox4);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBox3);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.checkBox47);
			this.Controls.Add(this.label133);
			this.Controls.Add(this.comboBox23);
			this.Controls.Add(this.label132);
			this.Controls.Add(this.comboBox22);
			this.Controls.Add(this.label131);
			this.Controls.Add(this.comboBox21);
			this.Controls.Add(this.label130);
			this.Controls.Add(this.checkBox40);
			this.Controls.Add(this.checkBox39);
			this.Controls.Add(this.label93);
			this.Controls.Add(this.checkBox17);
			this.Controls.Add(this.checkBox16);
			this.Controls.Add(this.checkBox15);
			this.Controls.Add(this.checkBox14);
			this.Controls.Add(this.checkBox13);
			this.Controls.Add(this.label91);
			this.Controls.Add(this.numericUpDown6);
			this.Controls.Add(this.label90);
			this.Controls.Add(this.numericUpDown5);
			this.Controls.Add(this.label89);
			this.Controls.Add(this.numericUpDown4);
			this.Controls.Add(this.label88);
			this.Controls.Add(this.numericUpDown3);
			this.Controls.Add(this.numericUpDown2);
			this.Controls.Add(this.label87);
			this.Controls.Add(this.label86);
			this.Controls.Add(this.checkBox7);
			this.Controls.Add(this.label85);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.checkBox6);
			this.Controls.Add(this.ckb23);
			this.Controls.Add(this.ckb22);
			this.Controls.Add(this.ckb21);
			this.Name = "ucSet02";
			this.Size = new System.Drawing.Size(480, 725);
			this.ResumeLayout(false);
		}

		public ucSet02()
		{
			this.InitializeComponent();
			string[] keepDays = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "10", "14", "15", "20", "21", "25", "28", "30", "40", "50", "60", "90", "120", "180" };
			for (int i = 0; i < keepDays.Length; i++)
			{
				this.comboBox22.Items.Add(keepDays[i]);
				this.comboBox21.Items.Add(keepDays[i]);
			}
			this.init();
		}
		#endregion
		public void init()
		{
			this.comboBox23.SelectedIndex = 0;

			this.ckb21.Checked = AppStatus.writeTabMove;
			this.ckb22.Checked = AppStatus.okiniAddTop;
			this.ckb23.Checked = AppStatus.rdLinebreak;
			this.checkBox6.Checked = AppStatus.cutConnection;
			this.comboBox1.Text = AppStatus.connectLTH.ToString();
			this.checkBox7.Checked = AppStatus.nextokiniview;
			if (AppStatus.usePopupList > 0)
			{
				checkBox39.Checked = true;
			}
			if (AppStatus.usePopupView > 0)
			{
				checkBox40.Checked = true;
			}
			this.comboBox4.Text = AppStatus.listPopupTime.ToString();
			this.comboBox5.Text = AppStatus.viewPopupTime.ToString();

			numericUpDown2.Value = (decimal)AppStatus.infoHeight;
			numericUpDown3.Value = (decimal)AppStatus.QRHeight;
			numericUpDown4.Value = (decimal)AppStatus.wmvScrollBarWidth;
			numericUpDown5.Value = (decimal)AppStatus.wmVTabLblSize;
			numericUpDown6.Value = (decimal)AppStatus.HistorySize;

			int businessModeType = AppStatus.businessModeType;
			if ((businessModeType & 1) != 0)
			{
				checkBox13.Checked = true;
			}
			if ((businessModeType & 2) != 0)
			{
				checkBox14.Checked = true;
			}
			if ((businessModeType & 4) != 0)
			{
				checkBox15.Checked = true;
			}
			if ((businessModeType & 8) != 0)
			{
				checkBox16.Checked = true;
			}

			checkBox17.Checked = AppStatus.useOkiniCate;
			numericUpDown1.Value = (decimal)(double)AppStatus.autoScrollSpeed * 10m;
			comboBox21.Text = AppStatus.imgKeepLength.ToString();
			comboBox22.Text = AppStatus.imgThmKeepLength.ToString();
			comboBox23.SelectedIndex = AppStatus.imageViewerDefSize;
			checkBox47.Checked = AppStatus.QResPosTop;
			try
			{
				numericUpDown7.Value = (decimal)AppStatus.topicGetRecordLimit;
			}
			catch
			{
			}
			checkBox2.Checked = AppStatus.useCenterKeyMenu;
			this.checkBox1.Checked = AppStatus.inertialScroll;
			this.comboBox3.Text = AppStatus.inertialScrollAC.ToString();
			this.comboBox2.Text = AppStatus.inertialScrollCF.ToString();
		}
	}
}
