namespace WMTextView
{
	partial class WMTextViewX
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		public System.Windows.Forms.VScrollBar vScrollBar1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Timer autoScrollTimer;
		private System.Windows.Forms.Timer inertialTimer;
		private System.Windows.Forms.Timer entTimer;
		private System.Windows.Forms.Timer popupTimer;

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.autoScrollTimer = new System.Windows.Forms.Timer(this.components);
			this.inertialTimer = new System.Windows.Forms.Timer(this.components);
			this.entTimer = new System.Windows.Forms.Timer(this.components);
			this.popupTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(321, 371);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.Resize += new System.EventHandler(this.pictureBox1_Resize);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBar1.Location = new System.Drawing.Point(321, 0);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(13, 371);
			this.vScrollBar1.TabIndex = 2;
			this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
			// 
			// textBox2
			// 
			this.textBox2.BackColor = System.Drawing.SystemColors.Info;
			this.textBox2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.textBox2.Location = new System.Drawing.Point(4, 22);
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox2.Size = new System.Drawing.Size(300, 80);
			this.textBox2.TabIndex = 16;
			this.textBox2.Visible = false;
			// 
			// autoScrollTimer
			// 
			this.autoScrollTimer.Interval = 250;
			this.autoScrollTimer.Tick += new System.EventHandler(this.autoScrollTimer_Tick);
			// 
			// inertialTimer
			// 
			this.inertialTimer.Interval = 100;
			this.inertialTimer.Tick += new System.EventHandler(this.inertialTimer_Tick);
			// 
			// entTimer
			// 
			this.entTimer.Interval = 300;
			this.entTimer.Tick += new System.EventHandler(this.entTimer_Tick);
			// 
			// popupTimer
			// 
			this.popupTimer.Interval = 3000;
			this.popupTimer.Tick += new System.EventHandler(this.popupTimer_Tick);
			// 
			// WMTextViewX
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.vScrollBar1);
			this.Name = "WMTextViewX";
			this.Size = new System.Drawing.Size(334, 371);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.WMTextViewX_KeyUp);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WMTextViewX_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
