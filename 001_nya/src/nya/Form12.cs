/*
 * Keeps a set of text snippets, each filed under a category, subcategory and title, in TextPattern
 * as "category,subcategory,title" keys mapped to the text. TextPatternDBChg rebuilds a nested
 * lookup from those keys and fills the category list. Picking a category fills the subcategory
 * list from that lookup, picking a subcategory fills the title list, and picking a title loads its
 * text into the editor. The save and delete buttons change TextPattern and then rebuild, while the
 * menu save stores the entry and closes the form with an OK result. The lists stay empty until
 * TextPatternDBChg has run once after TextPattern is filled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;


namespace nya {
    public class Form12 : System.Windows.Forms.Form {
        /// <summary>
        /// Values are the body text trimmed of trailing line breaks plus one CRLF. A key whose
        /// parts themselves contain commas splits into more than three pieces, and TextPatternDBChg
        /// leaves it out of the lists.
        /// </summary>
        public Dictionary<string, string> TextPattern = new Dictionary<string, string>();
        /// <summary>
        /// Maps each category to a Hashtable of subcategory to ArrayList of titles. It is derived
        /// data, cleared and rebuilt from TextPattern by TextPatternDBChg.
        /// </summary>
        public Hashtable TextPatternCateTBL = new Hashtable();
        public Hashtable TextPatternSubCateTBL = new Hashtable();

        private System.Windows.Forms.MainMenu mainMenu1;

        public Form12() {
            InitializeComponent();
        }        
        #region Dispose
        /// <summary>
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing && components != null) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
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
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "更新・追加";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "終了";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // textBox16
            // 
            this.textBox16.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox16.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.textBox16.Location = new System.Drawing.Point(7, 109);
            this.textBox16.Multiline = true;
            this.textBox16.Name = "textBox16";
            this.textBox16.Size = new System.Drawing.Size(465, 636);
            this.textBox16.TabIndex = 19;
            // 
            // button31
            // 
            this.button31.Location = new System.Drawing.Point(104, 83);
            this.button31.Name = "button31";
            this.button31.Size = new System.Drawing.Size(72, 20);
            this.button31.TabIndex = 18;
            this.button31.Text = "削除";
            this.button31.Click += new System.EventHandler(this.button31_Click);
            // 
            // button30
            // 
            this.button30.Location = new System.Drawing.Point(7, 83);
            this.button30.Name = "button30";
            this.button30.Size = new System.Drawing.Size(82, 20);
            this.button30.TabIndex = 17;
            this.button30.Text = "更新・追加";
            this.button30.Click += new System.EventHandler(this.button30_Click);
            // 
            // label81
            // 
            this.label81.Location = new System.Drawing.Point(7, 58);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(66, 15);
            this.label81.Text = "タイトル";
            // 
            // comboBox52
            // 
            this.comboBox52.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox52.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBox52.Location = new System.Drawing.Point(79, 55);
            this.comboBox52.Name = "comboBox52";
            this.comboBox52.Size = new System.Drawing.Size(393, 22);
            this.comboBox52.TabIndex = 16;
            this.comboBox52.SelectedIndexChanged += new System.EventHandler(this.comboBox52_SelectedIndexChanged);
            // 
            // label80
            // 
            this.label80.Location = new System.Drawing.Point(7, 32);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(66, 15);
            this.label80.Text = "サブカテゴリ";
            // 
            // comboBox51
            // 
            this.comboBox51.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox51.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBox51.Location = new System.Drawing.Point(79, 29);
            this.comboBox51.Name = "comboBox51";
            this.comboBox51.Size = new System.Drawing.Size(393, 22);
            this.comboBox51.TabIndex = 15;
            this.comboBox51.SelectedIndexChanged += new System.EventHandler(this.comboBox51_SelectedIndexChanged);
            // 
            // label79
            // 
            this.label79.Location = new System.Drawing.Point(7, 6);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(51, 15);
            this.label79.Text = "カテゴリ";
            // 
            // comboBox50
            // 
            this.comboBox50.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox50.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBox50.Location = new System.Drawing.Point(79, 3);
            this.comboBox50.Name = "comboBox50";
            this.comboBox50.Size = new System.Drawing.Size(393, 22);
            this.comboBox50.TabIndex = 14;
            this.comboBox50.SelectedIndexChanged += new System.EventHandler(this.comboBox50_SelectedIndexChanged);
            // 
            // Form12
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 748);
            this.Controls.Add(this.textBox16);
            this.Controls.Add(this.button31);
            this.Controls.Add(this.button30);
            this.Controls.Add(this.label81);
            this.Controls.Add(this.comboBox52);
            this.Controls.Add(this.label80);
            this.Controls.Add(this.comboBox51);
            this.Controls.Add(this.label79);
            this.Controls.Add(this.comboBox50);
            this.Menu = this.mainMenu1;
            this.Name = "Form12";
            this.Text = "定型文";
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button31;
        private System.Windows.Forms.Button button30;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.ComboBox comboBox52;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.ComboBox comboBox51;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.ComboBox comboBox50;
        public System.Windows.Forms.TextBox textBox16;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;

        private void button30_Click(object sender, EventArgs e) {
            string cate = comboBox50.Text;
            string sub = comboBox51.Text;
            string title = comboBox52.Text;
            string txt = textBox16.Text;
            // Trailing CR and LF are stripped and exactly one CRLF is added back, so "abc\r\n\r\n"
            // and "abc" both become "abc\r\n".
            txt = txt.TrimEnd(new char[] { '\r', '\n' });
            if (txt != "") {
                txt += "\r\n";
            }
            string key = comboBox50.Text + "," + comboBox51.Text + "," + comboBox52.Text;
            // The emptiness test reads the raw text box, so a body made only of line breaks passes
            // and is stored as an empty string.
            if (cate == "" || sub == "" || title == "" || textBox16.Text == "") {
                MessageBox.Show("カテゴリ、タイトル等が入力されていません");
                return;
            }
            if (TextPattern.ContainsKey(key)) {
                // The second button, No, is the default, so pressing Enter keeps the existing
                // entry.
                DialogResult ret = MessageBox.Show("上書きしますか", "上書確認", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2);
                if (ret != DialogResult.Yes) {
                    return;
                }
            }
            TextPattern[key] = txt;
            // Refills the category list from the updated keys, so a new category appears in the
            // list at once.
            TextPatternDBChg();
        }

        private void button31_Click(object sender, EventArgs e) {
            // A key that isn't stored is simply skipped; the title and body are cleared and the
            // lookup rebuilt either way.
            string key = comboBox50.Text + "," + comboBox51.Text + "," + comboBox52.Text;
            if (TextPattern.ContainsKey(key)) {
                TextPattern.Remove(key);
            }
            comboBox52.Text = "";
            textBox16.Text = "";
            TextPatternDBChg();
        }

        private void comboBox50_SelectedIndexChanged(object sender, EventArgs e) {
            // Clearing the subcategory first keeps a stale subcategory from pairing with the new
            // category. A category missing from the lookup leaves the list empty.
            comboBox51.Text = "";
            comboBox51.Items.Clear();
            if (TextPatternCateTBL.ContainsKey(comboBox50.Text) == false) {
                return;
            }
            Hashtable T = (Hashtable)TextPatternCateTBL[comboBox50.Text];
            
            string[] subs = new string[T.Keys.Count];
            T.Keys.CopyTo(subs, 0);
            // Hashtable keys come in no fixed order, so they are sorted before they fill the list.
            Array.Sort(subs);

            foreach (string tt in subs) {
                comboBox51.Items.Add(tt);
            }
        }

        private void comboBox51_SelectedIndexChanged(object sender, EventArgs e) {
            comboBox52.Text = "";
            comboBox52.Items.Clear();
            if (TextPatternCateTBL.ContainsKey(comboBox50.Text) == false) {
                return;
            }
            Hashtable T;
            T = (Hashtable)TextPatternCateTBL[comboBox50.Text];
            if (T.ContainsKey(comboBox51.Text) == false) {
                return;
            }
            ArrayList A = (ArrayList)T[comboBox51.Text];
            // Sorts the ArrayList stored in the lookup in place, so the lookup itself is
            // reordered.
            A.Sort();
            foreach (string tt in A) {
                comboBox52.Items.Add(tt);
            }
        }

        private void comboBox52_SelectedIndexChanged(object sender, EventArgs e) {
            // Builds the key the same way saving does; a combination with no entry blanks the
            // editor.
            string key = comboBox50.Text + "," + comboBox51.Text + "," + comboBox52.Text;
            if (TextPattern.ContainsKey(key)) {
                textBox16.Text = TextPattern[key];
            } else {
                textBox16.Text = "";
            }
        }

        /// <summary>
        /// Because the keys are sorted, all keys of one category and subcategory arrive together,
        /// so the loop only compares each key with the previous one. For "A,x,t1", "A,x,t2",
        /// "A,y,t3" and "B,x,t4" the result is A → {x: [t1, t2], y: [t3]} and B → {x: [t4]}. Keys
        /// that don't split into exactly three parts are skipped.
        /// </summary>
        public void TextPatternDBChg() {
            comboBox50.Items.Clear();
            TextPatternCateTBL.Clear();
            string oldCate = "";
            string oldSub = "";
            Hashtable T = null;
            ArrayList A = null;
            string[] keys = new string[TextPattern.Keys.Count];
            TextPattern.Keys.CopyTo(keys, 0);
            Array.Sort(keys);
            foreach (string t in keys) {
                string[] T2 = t.Split(new char[] { ',' });
                if (T2.Length == 3) {
                    if (oldCate != T2[0]) {
                        // カテゴリキーが変わった
                        oldCate = T2[0];
                        // A new category also opens its first subcategory group with this title,
                        // so later subcategory comparisons start over inside the new category.
                        oldSub = T2[1];
                        T = new Hashtable();
                        TextPatternCateTBL[oldCate] = T;
                        A = new ArrayList();
                        T[oldSub] = A;
                        A.Add(T2[2]);
                    } else if (oldSub != T2[1]) {
                        // サブカテゴリキーが変わった
                        if (T != null) {
                            oldSub = T2[1];
                            A = new ArrayList();
                            T[oldSub] = A;
                            A.Add(T2[2]);
                        }
                    } else {
                        // 三要素目追加
                        if (A != null) {
                            A.Add(T2[2]);
                        }
                    }
                }
            }
            comboBox50.Items.Clear();
            keys = new string[TextPatternCateTBL.Keys.Count];
            TextPatternCateTBL.Keys.CopyTo(keys, 0);
            Array.Sort(keys);
            foreach (string t in keys) {
                comboBox50.Items.Add(t);
            }
        }

        /// <summary>
        /// Validates and stores exactly as the save button does. Instead of rebuilding the lists,
        /// it sets an OK result and closes, and the caller reads TextPattern afterwards.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e) {
            string cate = comboBox50.Text;
            string sub = comboBox51.Text;
            string title = comboBox52.Text;
            string txt = textBox16.Text;
            txt = txt.TrimEnd(new char[] { '\r', '\n' });
            if (txt != "") {
                txt += "\r\n";
            }
            string key = comboBox50.Text + "," + comboBox51.Text + "," + comboBox52.Text;
            if (cate == "" || sub == "" || title == "" || textBox16.Text == "") {
                MessageBox.Show("カテゴリ、タイトル等が入力されていません");
                return;
            }
            if (TextPattern.ContainsKey(key)) {
                DialogResult ret = MessageBox.Show("上書きしますか", "上書確認", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2);
                if (ret != DialogResult.Yes) {
                    return;
                }
            }
            TextPattern[key] = txt;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void menuItem2_Click(object sender, EventArgs e) {
            // For a form shown with ShowDialog, assigning a result other than None closes it.
            // Nothing is saved.
            DialogResult = DialogResult.No;
        }
     }
}
