namespace nya
{
    partial class ucSet09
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
            this.comboBox36 = new System.Windows.Forms.ComboBox();
            this.label147 = new System.Windows.Forms.Label();
            this.checkBox46 = new System.Windows.Forms.CheckBox();
            this.comboBox26 = new System.Windows.Forms.ComboBox();
            this.comboBox27 = new System.Windows.Forms.ComboBox();
            this.comboBox28 = new System.Windows.Forms.ComboBox();
            this.comboBox29 = new System.Windows.Forms.ComboBox();
            this.label143 = new System.Windows.Forms.Label();
            this.label144 = new System.Windows.Forms.Label();
            this.label145 = new System.Windows.Forms.Label();
            this.label146 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboBox36
            // 
            this.comboBox36.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox36.Location = new System.Drawing.Point(97, 34);
            this.comboBox36.Name = "comboBox36";
            this.comboBox36.Size = new System.Drawing.Size(376, 22);
            this.comboBox36.TabIndex = 45;
            // 
            // label147
            // 
            this.label147.Location = new System.Drawing.Point(13, 36);
            this.label147.Name = "label147";
            this.label147.Size = new System.Drawing.Size(77, 20);
            this.label147.Text = "CLR + Enter";
            // 
            // checkBox46
            // 
            this.checkBox46.Location = new System.Drawing.Point(2, 9);
            this.checkBox46.Name = "checkBox46";
            this.checkBox46.Size = new System.Drawing.Size(237, 20);
            this.checkBox46.TabIndex = 40;
            this.checkBox46.Text = "クリア（BS）キーに機能を割り当てる";
            // 
            // comboBox26
            // 
            this.comboBox26.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox26.Location = new System.Drawing.Point(97, 138);
            this.comboBox26.Name = "comboBox26";
            this.comboBox26.Size = new System.Drawing.Size(376, 22);
            this.comboBox26.TabIndex = 44;
            // 
            // comboBox27
            // 
            this.comboBox27.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox27.Location = new System.Drawing.Point(97, 112);
            this.comboBox27.Name = "comboBox27";
            this.comboBox27.Size = new System.Drawing.Size(376, 22);
            this.comboBox27.TabIndex = 43;
            // 
            // comboBox28
            // 
            this.comboBox28.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox28.Location = new System.Drawing.Point(97, 86);
            this.comboBox28.Name = "comboBox28";
            this.comboBox28.Size = new System.Drawing.Size(376, 22);
            this.comboBox28.TabIndex = 42;
            // 
            // comboBox29
            // 
            this.comboBox29.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox29.Location = new System.Drawing.Point(97, 60);
            this.comboBox29.Name = "comboBox29";
            this.comboBox29.Size = new System.Drawing.Size(376, 22);
            this.comboBox29.TabIndex = 41;
            // 
            // label143
            // 
            this.label143.Location = new System.Drawing.Point(13, 140);
            this.label143.Name = "label143";
            this.label143.Size = new System.Drawing.Size(63, 20);
            this.label143.Text = "CLR + →";
            // 
            // label144
            // 
            this.label144.Location = new System.Drawing.Point(13, 114);
            this.label144.Name = "label144";
            this.label144.Size = new System.Drawing.Size(63, 20);
            this.label144.Text = "CLR + ←";
            // 
            // label145
            // 
            this.label145.Location = new System.Drawing.Point(13, 88);
            this.label145.Name = "label145";
            this.label145.Size = new System.Drawing.Size(63, 20);
            this.label145.Text = "CLR + ↓";
            // 
            // label146
            // 
            this.label146.Location = new System.Drawing.Point(13, 62);
            this.label146.Name = "label146";
            this.label146.Size = new System.Drawing.Size(63, 20);
            this.label146.Text = "CLR + ↑";
            // 
            // ucSet09
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.comboBox36);
            this.Controls.Add(this.label147);
            this.Controls.Add(this.checkBox46);
            this.Controls.Add(this.comboBox26);
            this.Controls.Add(this.comboBox27);
            this.Controls.Add(this.comboBox28);
            this.Controls.Add(this.comboBox29);
            this.Controls.Add(this.label143);
            this.Controls.Add(this.label144);
            this.Controls.Add(this.label145);
            this.Controls.Add(this.label146);
            this.Name = "ucSet09";
            this.Size = new System.Drawing.Size(480, 725);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.ComboBox comboBox36;
        private System.Windows.Forms.Label label147;
        public System.Windows.Forms.CheckBox checkBox46;
        public System.Windows.Forms.ComboBox comboBox26;
        public System.Windows.Forms.ComboBox comboBox27;
        public System.Windows.Forms.ComboBox comboBox28;
        public System.Windows.Forms.ComboBox comboBox29;
        private System.Windows.Forms.Label label143;
        private System.Windows.Forms.Label label144;
        private System.Windows.Forms.Label label145;
        private System.Windows.Forms.Label label146;



    }
}
