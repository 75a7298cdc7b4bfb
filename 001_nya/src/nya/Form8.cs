/*
 * Read-only text viewer dialog. The caller fills the public textBox1 before showing the form. On
 * load the caret goes to the start with nothing selected. The close menu item, F2 or Escape closes
 * the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace nya
{
	/// <summary>
	/// テキスト表示。呼び出し側が textBox1 に文字列（とフォント）を入れて ShowDialog する。
	/// 読み取り専用で、選択とコピーはできる。「閉じる」か F2 で閉じる。
	/// </summary>
	public class Form8 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		public System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form8()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "閉じる";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(480, 588);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // Form8
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 588);
            this.Controls.Add(this.textBox1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form8";
            this.Text = "テキスト";
            this.Load += new System.EventHandler(this.Form8_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void Form8_Load(object sender, System.EventArgs e)
		{
			// 先頭から表示する（全選択にしない）。
			textBox1.SelectionStart = 0;
			textBox1.SelectionLength = 0;
			textBox1.Focus();
		}

		private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Escape closes the dialog as well as F2. Marking the key handled keeps the text box
			// from acting on it too.
			if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				Close();
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
