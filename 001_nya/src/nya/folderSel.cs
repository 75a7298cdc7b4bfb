/*
 * Lets the user browse to a folder and pick it. Load starts from selPath or the log folder, climbs
 * to the nearest existing ancestor, and hands it to showDir, which fills label1 and listBox1 and
 * records curDir. enterDir and the Left/Back keys move down or up, always through showDir. The
 * select item copies curDir into selPath and returns OK, while cancel returns Cancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace nya
{
	/// <summary>
	/// フォルダ選択。label1 に今のフォルダ、listBox1 に ".." とサブフォルダを並べ、決定キーか
	/// ダブルタップで移動する。「選択」で今のフォルダを selPath に入れて OK を返す。
	/// 開始位置は selPath、空ならログフォルダ。
	/// </summary>
	public class folderSel : System.Windows.Forms.Form
	{
		public string selPath = "";
		/// <summary>
		/// Folder currently listed. Only showDir sets it, and only after the listing succeeded;
		/// until then it is empty.
		/// </summary>
		private string curDir = "";
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox listBox1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public folderSel()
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
            this.label1 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "選択";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "キャンセル";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(480, 20);
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.Location = new System.Drawing.Point(0, 20);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(480, 568);
            this.listBox1.TabIndex = 0;
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            this.listBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox1_KeyDown);
            // 
            // folderSel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 588);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "folderSel";
            this.Text = "フォルダ選択";
            this.Load += new System.EventHandler(this.folderSel_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void folderSel_Load(object sender, System.EventArgs e)
		{
			string dir = selPath != "" ? selPath : FileLib.logdir(AppStatus.logDir);
			// Backslashes are swapped for the platform separator when that differs, so
			// DirectoryInfo can resolve the path.
			if (Path.DirectorySeparatorChar != '\\') dir = dir.Replace('\\', Path.DirectorySeparatorChar);
			// 無いフォルダなら、あるところまで上がる。
			DirectoryInfo di = null;
			try
			{
				di = new DirectoryInfo(dir);
				while (di != null && !di.Exists) di = di.Parent;
			}
			catch { di = null; }
			// If DirectoryInfo throws, or no ancestor exists, the root of the current directory is
			// shown instead.
			showDir(di != null ? di.FullName : Path.GetPathRoot(Environment.CurrentDirectory));
		}

		/// <summary>dir のサブフォルダを並べる。読めないフォルダなら今の表示のまま。</summary>
		private void showDir(string dir)
		{
			string[] subs;
			try
			{
				subs = Directory.GetDirectories(dir);
			}
			catch
			{
				return;
			}
			// Sorting is ordinal and ignores case, so for example "b", "A", "c" are listed as A,
			// b, c.
			Array.Sort(subs, StringComparer.OrdinalIgnoreCase);
			curDir = dir;
			label1.Text = dir;
			listBox1.BeginUpdate();
			listBox1.Items.Clear();
			// ".." is offered only when a parent exists, so a drive root lists just its
			// subfolders.
			if (Directory.GetParent(dir) != null) listBox1.Items.Add("..");
			foreach (string s in subs)
			{
				listBox1.Items.Add(Path.GetFileName(s));
			}
			listBox1.EndUpdate();
			// Selecting the first row lets Enter act at once. An empty list, such as a root with
			// no subfolders, leaves nothing selected.
			if (listBox1.Items.Count > 0) listBox1.SelectedIndex = 0;
		}

		/// <summary>選んだ行（".." なら親）へ移る。</summary>
		private void enterDir()
		{
			if (listBox1.SelectedIndex < 0) return;
			string name = (string)listBox1.SelectedItem;
			if (name == "..")
			{
				DirectoryInfo p = Directory.GetParent(curDir);
				if (p != null) showDir(p.FullName);
			}
			else
			{
				showDir(Path.Combine(curDir, name));
			}
		}

		private void listBox1_DoubleClick(object sender, System.EventArgs e)
		{
			enterDir();
		}

		private void listBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Right)
			{
				e.Handled = true;
				enterDir();
			}
			else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Back)
			{
				e.Handled = true;
				// Left and Back go up directly, whatever row is selected.
				DirectoryInfo p = Directory.GetParent(curDir);
				if (p != null) showDir(p.FullName);
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// Returns the folder being shown, not the highlighted row.
			selPath = curDir;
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
