namespace nya
{
    partial class ucSet04
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox18 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox19 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox21 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox20 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox23 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox22 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox25 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox24 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox27 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox26 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox31 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBox30 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBox32 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBox29 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.textBox17 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.textBox28 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.textBox15 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(5, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(440, 22);
            this.label1.Text = "外部プログラム（実行ファイルのパス・引数）";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(5, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 20);
            this.label2.Text = "書込 前処理";
            // 
            // textBox18
            // 
            this.textBox18.Location = new System.Drawing.Point(130, 32);
            this.textBox18.Name = "textBox18";
            this.textBox18.Size = new System.Drawing.Size(220, 22);
            this.textBox18.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(355, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 20);
            this.label3.Text = "引数";
            // 
            // textBox19
            // 
            this.textBox19.Location = new System.Drawing.Point(395, 32);
            this.textBox19.Name = "textBox19";
            this.textBox19.Size = new System.Drawing.Size(80, 22);
            this.textBox19.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 20);
            this.label4.Text = "書込 後処理";
            // 
            // textBox21
            // 
            this.textBox21.Location = new System.Drawing.Point(130, 58);
            this.textBox21.Name = "textBox21";
            this.textBox21.Size = new System.Drawing.Size(220, 22);
            this.textBox21.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(355, 61);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 20);
            this.label5.Text = "引数";
            // 
            // textBox20
            // 
            this.textBox20.Location = new System.Drawing.Point(395, 58);
            this.textBox20.Name = "textBox20";
            this.textBox20.Size = new System.Drawing.Size(80, 22);
            this.textBox20.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(5, 87);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 20);
            this.label6.Text = "実況モード 前処理";
            // 
            // textBox23
            // 
            this.textBox23.Location = new System.Drawing.Point(130, 84);
            this.textBox23.Name = "textBox23";
            this.textBox23.Size = new System.Drawing.Size(220, 22);
            this.textBox23.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(355, 87);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 20);
            this.label7.Text = "引数";
            // 
            // textBox22
            // 
            this.textBox22.Location = new System.Drawing.Point(395, 84);
            this.textBox22.Name = "textBox22";
            this.textBox22.Size = new System.Drawing.Size(80, 22);
            this.textBox22.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(5, 113);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(120, 20);
            this.label8.Text = "実況モード 後処理";
            // 
            // textBox25
            // 
            this.textBox25.Location = new System.Drawing.Point(130, 110);
            this.textBox25.Name = "textBox25";
            this.textBox25.Size = new System.Drawing.Size(220, 22);
            this.textBox25.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(355, 113);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(35, 20);
            this.label9.Text = "引数";
            // 
            // textBox24
            // 
            this.textBox24.Location = new System.Drawing.Point(395, 110);
            this.textBox24.Name = "textBox24";
            this.textBox24.Size = new System.Drawing.Size(80, 22);
            this.textBox24.TabIndex = 8;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(5, 139);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 20);
            this.label10.Text = "回線切断時";
            // 
            // textBox27
            // 
            this.textBox27.Location = new System.Drawing.Point(130, 136);
            this.textBox27.Name = "textBox27";
            this.textBox27.Size = new System.Drawing.Size(220, 22);
            this.textBox27.TabIndex = 9;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(355, 139);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(35, 20);
            this.label11.Text = "引数";
            // 
            // textBox26
            // 
            this.textBox26.Location = new System.Drawing.Point(395, 136);
            this.textBox26.Name = "textBox26";
            this.textBox26.Size = new System.Drawing.Size(80, 22);
            this.textBox26.TabIndex = 10;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(5, 165);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(120, 20);
            this.label12.Text = "画像ビューア";
            // 
            // textBox31
            // 
            this.textBox31.Location = new System.Drawing.Point(130, 162);
            this.textBox31.Name = "textBox31";
            this.textBox31.Size = new System.Drawing.Size(220, 22);
            this.textBox31.TabIndex = 11;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(355, 165);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(35, 20);
            this.label13.Text = "引数";
            // 
            // textBox30
            // 
            this.textBox30.Location = new System.Drawing.Point(395, 162);
            this.textBox30.Name = "textBox30";
            this.textBox30.Size = new System.Drawing.Size(80, 22);
            this.textBox30.TabIndex = 12;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(5, 191);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(120, 20);
            this.label14.Text = "YouTube用ブラウザ";
            // 
            // textBox32
            // 
            this.textBox32.Location = new System.Drawing.Point(130, 188);
            this.textBox32.Name = "textBox32";
            this.textBox32.Size = new System.Drawing.Size(220, 22);
            this.textBox32.TabIndex = 13;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(355, 191);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(35, 20);
            this.label15.Text = "引数";
            // 
            // textBox29
            // 
            this.textBox29.Location = new System.Drawing.Point(395, 188);
            this.textBox29.Name = "textBox29";
            this.textBox29.Size = new System.Drawing.Size(80, 22);
            this.textBox29.TabIndex = 14;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(5, 217);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(120, 20);
            this.label16.Text = "ブラウザ";
            // 
            // textBox17
            // 
            this.textBox17.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox17.Location = new System.Drawing.Point(130, 214);
            this.textBox17.Name = "textBox17";
            this.textBox17.Size = new System.Drawing.Size(340, 22);
            this.textBox17.TabIndex = 15;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(5, 243);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(120, 20);
            this.label17.Text = "アプリケーション１";
            // 
            // textBox28
            // 
            this.textBox28.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox28.Location = new System.Drawing.Point(130, 240);
            this.textBox28.Name = "textBox28";
            this.textBox28.Size = new System.Drawing.Size(340, 22);
            this.textBox28.TabIndex = 16;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(5, 269);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(120, 20);
            this.label18.Text = "アプリケーション２";
            // 
            // textBox15
            // 
            this.textBox15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox15.Location = new System.Drawing.Point(130, 266);
            this.textBox15.Name = "textBox15";
            this.textBox15.Size = new System.Drawing.Size(340, 22);
            this.textBox15.TabIndex = 17;
            // 
            // ucSet04
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox18);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox19);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox21);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox20);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox23);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBox22);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textBox25);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.textBox24);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.textBox27);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textBox26);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textBox31);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.textBox30);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.textBox32);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.textBox29);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.textBox17);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.textBox28);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.textBox15);
            this.Name = "ucSet04";
            this.Size = new System.Drawing.Size(480, 725);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox textBox18;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox textBox19;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox textBox21;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.TextBox textBox20;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.TextBox textBox23;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.TextBox textBox22;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.TextBox textBox25;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.TextBox textBox24;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.TextBox textBox27;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.TextBox textBox26;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.TextBox textBox31;
        private System.Windows.Forms.Label label13;
        public System.Windows.Forms.TextBox textBox30;
        private System.Windows.Forms.Label label14;
        public System.Windows.Forms.TextBox textBox32;
        private System.Windows.Forms.Label label15;
        public System.Windows.Forms.TextBox textBox29;
        private System.Windows.Forms.Label label16;
        public System.Windows.Forms.TextBox textBox17;
        private System.Windows.Forms.Label label17;
        public System.Windows.Forms.TextBox textBox28;
        private System.Windows.Forms.Label label18;
        public System.Windows.Forms.TextBox textBox15;
    }
}
