using System;
using System.Drawing;
using System.Windows.Forms;

namespace nya
{
	/// <summary>
	/// 検索語の入力。comboBox1 に過去の検索語を並べ、radioButton1～3（スレ一覧／全ログ／2ch検索）
	/// で検索先を選ぶ。comboBox2 は同じ選択をキーで切り替えるためのもの。レス検索では呼び出し側が
	/// radioButton と comboBox2 を隠す。「検索」で OK、「キャンセル」で Cancel を返す。
	/// </summary>
	public class Form7 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both menu items act as the two soft keys; comboBox1_KeyDown also maps F1 and F2 onto
		/// them.
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		public System.Windows.Forms.ComboBox comboBox1;
		public System.Windows.Forms.ComboBox comboBox2;
		public System.Windows.Forms.RadioButton radioButton1;
		public System.Windows.Forms.RadioButton radioButton2;
		public System.Windows.Forms.RadioButton radioButton3;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form7()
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
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "検索";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "キャンセル";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBox1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBox1.Location = new System.Drawing.Point(7, 8);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(226, 24);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Items.Add("スレ一覧");
            this.comboBox2.Items.Add("全ログ");
            this.comboBox2.Items.Add("2ch検索");
            this.comboBox2.Location = new System.Drawing.Point(7, 38);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(110, 22);
            this.comboBox2.TabIndex = 2;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(7, 66);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(226, 20);
            this.radioButton1.TabIndex = 3;
            this.radioButton1.Text = "スレ一覧から検索";
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(7, 88);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(226, 20);
            this.radioButton2.TabIndex = 4;
            this.radioButton2.Text = "全ログから検索";
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.Location = new System.Drawing.Point(7, 110);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(226, 20);
            this.radioButton3.TabIndex = 5;
            this.radioButton3.Text = "2ch検索";
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // Form7
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 136);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.comboBox1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form7";
            this.Text = "検索";
            this.Load += new System.EventHandler(this.Form7_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void Form7_Load(object sender, System.EventArgs e)
		{
			// The handler is attached after radioButton1.Checked is set, so it never fired for the
			// initial state. Calling it here makes comboBox2 match the checked button.
			radioButton_CheckedChanged(null, null);
			comboBox1.SelectAll();
			comboBox1.Focus();
		}

		/// <summary>comboBox2 の選択をラジオボタンに移す。</summary>
		private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index -1 (nothing selected) leaves the radio buttons unchanged.
			if (comboBox2.SelectedIndex == 0) radioButton1.Checked = true;
			else if (comboBox2.SelectedIndex == 1) radioButton2.Checked = true;
			else if (comboBox2.SelectedIndex == 2) radioButton3.Checked = true;
		}

		/// <summary>ラジオボタンの選択を comboBox2 に移す。</summary>
		private void radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			int i = radioButton1.Checked ? 0 : radioButton2.Checked ? 1 : radioButton3.Checked ? 2 : -1;
			// The inequality test ends the loop between the two handlers. Setting SelectedIndex
			// raises comboBox2_SelectedIndexChanged, which sets Checked and calls back here once
			// more with an equal index. When no button is checked, -1 clears comboBox2.
			if (comboBox2.SelectedIndex != i) comboBox2.SelectedIndex = i;
		}

		/// <summary>Enter と F1 で検索、F2 でキャンセル。</summary>
		private void comboBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.F1)
			{
				// Marked handled so the combo box does not also act on Enter, F1 or F2.
				e.Handled = true;
				menuItem1_Click(null, null);
			}
			else if (e.KeyCode == Keys.F2)
			{
				e.Handled = true;
				menuItem2_Click(null, null);
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
