using System;
using System.Drawing;
using System.Windows.Forms;

namespace nya
{
	/// <summary>
	/// お気に入りスレ一覧から一つ選ぶ。呼び出し側が wmListViewX1 に行を入れて ShowDialog し、
	/// OK なら selItem（選んだ行の tag、DB.TopicData）を開く。label1 にはカーソル行の板名と
	/// スレタイを出す。
	/// </summary>
	public class Form10 : System.Windows.Forms.Form
	{
		public object selItem = null;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		public System.Windows.Forms.Label label1;
		public WMListView.WMListViewX wmListViewX1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form10()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// 呼び出し側が setBrush 等で描画バッファを使うので、ここで用意しておく。
			wmListViewX1.init();
			wmListViewX1.SelItem = new WMListView.WMListViewX.selItem(listSelItem);
			wmListViewX1.SelItemMessage = new WMListView.WMListViewX.selItemMessage(listSelItemMessage);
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
            this.label1 = new System.Windows.Forms.Label();
            this.wmListViewX1 = new WMListView.WMListViewX();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "開く";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "閉じる";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(480, 20);
            // 
            // wmListViewX1
            // 
            this.wmListViewX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wmListViewX1.Location = new System.Drawing.Point(0, 20);
            this.wmListViewX1.Name = "wmListViewX1";
            this.wmListViewX1.Size = new System.Drawing.Size(480, 568);
            this.wmListViewX1.TabIndex = 0;
            // 
            // Form10
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 588);
            this.Controls.Add(this.wmListViewX1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form10";
            this.Text = "お気に入りスレ";
            this.Load += new System.EventHandler(this.Form10_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void Form10_Load(object sender, System.EventArgs e)
		{
			if (wmListViewX1.Data.Count > 0)
			{
				wmListViewX1.setCursorPos(1);
				listSelItemMessage(wmListViewX1.Data.Item(0).tag);
			}
			wmListViewX1.viewUpdate();
			wmListViewX1.Focus();
		}

		/// <summary>決定キー・タップで選んだ行を返して閉じる。スレでない行は無視する。</summary>
		private void listSelItem(KeyEventArgs e, object tag, int index, int mode)
		{
			if (tag is DB.TopicData)
			{
				selItem = tag;
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void listSelItemMessage(object obj)
		{
			DB.TopicData td = obj as DB.TopicData;
			label1.Text = td == null ? "" : (td.parent != null ? td.parent.boardname + "  " : "") + td.title;
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			int i = wmListViewX1.selectIndex;
			if (i > 0 && i <= wmListViewX1.Data.Count)
			{
				listSelItem(null, wmListViewX1.Data.Item(i - 1).tag, i - 1, 0);
			}
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
