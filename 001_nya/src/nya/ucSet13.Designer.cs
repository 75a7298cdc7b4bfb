namespace nya
{
    partial class ucSet13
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

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox16 = new System.Windows.Forms.TextBox();
            this.button31 = new System.Windows.Forms.Button();
            this.button30 = new System.Windows.Forms.Button();
            this.label81 = new System.Windows.Forms.Label();
            this.comboBox52 = new System.Windows.Forms.ComboBox();
            this.label80 = new System.Windows.Forms.Label();
            this.comboBox51 = new System.Windows.Forms.ComboBox();
            this.label79 = new System.Windows.Forms.Label();
            this.comboBox50 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // textBox16
            // 
            this.textBox16.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox16.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.textBox16.Location = new System.Drawing.Point(4, 109);
            this.textBox16.Multiline = true;
            this.textBox16.Name = "textBox16";
            this.textBox16.Size = new System.Drawing.Size(473, 612);
            this.textBox16.TabIndex = 15;
            // 
            // button31
            // 
            this.button31.Location = new System.Drawing.Point(105, 83);
            this.button31.Name = "button31";
            this.button31.Size = new System.Drawing.Size(72, 20);
            this.button31.TabIndex = 14;
            this.button31.Text = "削除";
            this.button31.Click += new System.EventHandler(this.button31_Click);
            // 
            // button30
            // 
            this.button30.Location = new System.Drawing.Point(8, 83);
            this.button30.Name = "button30";
            this.button30.Size = new System.Drawing.Size(82, 20);
            this.button30.TabIndex = 13;
            this.button30.Text = "更新・追加";
            this.button30.Click += new System.EventHandler(this.button30_Click);
            // 
            // label81
            // 
            this.label81.Location = new System.Drawing.Point(8, 58);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(66, 15);
            this.label81.Text = "タイトル";
            // 
            // comboBox52
            // 
            this.comboBox52.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox52.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBox52.Location = new System.Drawing.Point(80, 55);
            this.comboBox52.Name = "comboBox52";
            this.comboBox52.Size = new System.Drawing.Size(385, 22);
            this.comboBox52.TabIndex = 12;
            this.comboBox52.SelectedIndexChanged += new System.EventHandler(this.comboBox52_SelectedIndexChanged);
            // 
            // label80
            // 
            this.label80.Location = new System.Drawing.Point(8, 32);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(66, 15);
            this.label80.Text = "サブカテゴリ";
            // 
            // comboBox51
            // 
            this.comboBox51.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox51.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBox51.Location = new System.Drawing.Point(80, 29);
            this.comboBox51.Name = "comboBox51";
            this.comboBox51.Size = new System.Drawing.Size(385, 22);
            this.comboBox51.TabIndex = 11;
            this.comboBox51.SelectedIndexChanged += new System.EventHandler(this.comboBox51_SelectedIndexChanged);
            // 
            // label79
            // 
            this.label79.Location = new System.Drawing.Point(8, 6);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(51, 15);
            this.label79.Text = "カテゴリ";
            // 
            // comboBox50
            // 
            this.comboBox50.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox50.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBox50.Location = new System.Drawing.Point(80, 3);
            this.comboBox50.Name = "comboBox50";
            this.comboBox50.Size = new System.Drawing.Size(385, 22);
            this.comboBox50.TabIndex = 10;
            this.comboBox50.SelectedIndexChanged += new System.EventHandler(this.comboBox50_SelectedIndexChanged);
            // 
            // ucSet13
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.textBox16);
            this.Controls.Add(this.button31);
            this.Controls.Add(this.button30);
            this.Controls.Add(this.label81);
            this.Controls.Add(this.comboBox52);
            this.Controls.Add(this.label80);
            this.Controls.Add(this.comboBox51);
            this.Controls.Add(this.label79);
            this.Controls.Add(this.comboBox50);
            this.Name = "ucSet13";
            this.Size = new System.Drawing.Size(480, 725);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox textBox16;
        private System.Windows.Forms.Button button31;
        private System.Windows.Forms.Button button30;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.ComboBox comboBox52;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.ComboBox comboBox51;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.ComboBox comboBox50;
    }
}
