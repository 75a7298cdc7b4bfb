namespace nya
{
    partial class ucSet08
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
            this.listView1 = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.Add("機能", 100);
            this.listView1.Columns.Add("共通", 45);
            this.listView1.Columns.Add("板", 45);
            this.listView1.Columns.Add("お気に入り", 45);
            this.listView1.Columns.Add("スレ一覧", 45);
            this.listView1.Columns.Add("レス", 45);
            this.listView1.Columns.Add("タブ5", 45);
            this.listView1.Columns.Add("タブ6", 45);
            this.listView1.Columns.Add("画像", 45);
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.MultiSelect = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Location = new System.Drawing.Point(5, 6);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(465, 560);
            this.listView1.TabIndex = 1;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 573);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "割当先";
            // 
            // comboBox1
            // 
            this.comboBox1.Items.Add("共通 １");
            this.comboBox1.Items.Add("共通 ２");
            this.comboBox1.Items.Add("板 １");
            this.comboBox1.Items.Add("板 ２");
            this.comboBox1.Items.Add("お気に入り １");
            this.comboBox1.Items.Add("お気に入り ２");
            this.comboBox1.Items.Add("スレ一覧 １");
            this.comboBox1.Items.Add("スレ一覧 ２");
            this.comboBox1.Items.Add("レス １");
            this.comboBox1.Items.Add("レス ２");
            this.comboBox1.Items.Add("タブ5 １");
            this.comboBox1.Items.Add("タブ5 ２");
            this.comboBox1.Items.Add("タブ6 １");
            this.comboBox1.Items.Add("タブ6 ２");
            this.comboBox1.Items.Add("画像 １");
            this.comboBox1.Items.Add("画像 ２");
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(70, 570);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(130, 22);
            this.comboBox1.TabIndex = 2;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(205, 573);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 20);
            this.label2.Text = "キー";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(245, 570);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(110, 22);
            this.textBox1.TabIndex = 3;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(360, 570);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 22);
            this.button1.TabIndex = 4;
            this.button1.Text = "解除";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 599);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(440, 20);
            this.label3.Text = "一覧で機能を選び、割当先を選んでキー欄でキーを押してください";
            // 
            // ucSet08
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Name = "ucSet08";
            this.Size = new System.Drawing.Size(480, 725);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label3;
    }
}
