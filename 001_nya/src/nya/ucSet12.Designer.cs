using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace nya
{
    public class ucSet12 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を破棄しない場合は false。</param>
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel3 = new System.Windows.Forms.Panel();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.button20 = new System.Windows.Forms.Button();
            this.button19 = new System.Windows.Forms.Button();
            this.textBox12 = new System.Windows.Forms.TextBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.listView2 = new System.Windows.Forms.ListView();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.checkBox11);
            this.panel3.Controls.Add(this.radioButton9);
            this.panel3.Controls.Add(this.button20);
            this.panel3.Controls.Add(this.button19);
            this.panel3.Controls.Add(this.textBox12);
            this.panel3.Controls.Add(this.checkBox5);
            this.panel3.Controls.Add(this.radioButton5);
            this.panel3.Controls.Add(this.radioButton4);
            this.panel3.Controls.Add(this.radioButton3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 628);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(480, 97);
            // 
            // checkBox11
            // 
            this.checkBox11.Location = new System.Drawing.Point(4, 77);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(100, 17);
            this.checkBox11.TabIndex = 10;
            this.checkBox11.Text = "透明あぼん";
            // 
            // radioButton9
            // 
            this.radioButton9.Location = new System.Drawing.Point(118, 57);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new System.Drawing.Size(59, 20);
            this.radioButton9.TabIndex = 8;
            this.radioButton9.Text = "Name";
            this.radioButton9.CheckedChanged += new System.EventHandler(this.radioButton9_CheckedChanged);
            // 
            // button20
            // 
            this.button20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button20.Location = new System.Drawing.Point(404, 35);
            this.button20.Name = "button20";
            this.button20.Size = new System.Drawing.Size(63, 20);
            this.button20.TabIndex = 4;
            this.button20.Text = "選択削除";
            this.button20.Click += new System.EventHandler(this.button20_Click);
            // 
            // button19
            // 
            this.button19.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button19.Location = new System.Drawing.Point(419, 9);
            this.button19.Name = "button19";
            this.button19.Size = new System.Drawing.Size(48, 20);
            this.button19.TabIndex = 3;
            this.button19.Text = "追加";
            this.button19.Click += new System.EventHandler(this.button19_Click);
            // 
            // textBox12
            // 
            this.textBox12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox12.Location = new System.Drawing.Point(6, 8);
            this.textBox12.Name = "textBox12";
            this.textBox12.Size = new System.Drawing.Size(406, 21);
            this.textBox12.TabIndex = 2;
            // 
            // checkBox5
            // 
            this.checkBox5.Location = new System.Drawing.Point(4, 57);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(100, 20);
            this.checkBox5.TabIndex = 9;
            this.checkBox5.Text = "連鎖あぼん";
            // 
            // radioButton5
            // 
            this.radioButton5.Location = new System.Drawing.Point(118, 34);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(44, 20);
            this.radioButton5.TabIndex = 7;
            this.radioButton5.Text = "Be";
            this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.Location = new System.Drawing.Point(68, 34);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(44, 20);
            this.radioButton4.TabIndex = 6;
            this.radioButton4.Text = "ID";
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.Location = new System.Drawing.Point(4, 34);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(58, 20);
            this.radioButton3.TabIndex = 5;
            this.radioButton3.Text = "Word";
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // listView2
            // 
            this.listView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView2.FullRowSelect = true;
            this.listView2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView2.Location = new System.Drawing.Point(0, 0);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(480, 725);
            this.listView2.TabIndex = 3;
            this.listView2.View = System.Windows.Forms.View.Details;
            // 
            // ucSet12
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.panel3);
            this.Name = "ucSet12";
            this.Size = new System.Drawing.Size(480, 725);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public ucSet12()
        {
            InitializeComponent();
            listView2.Columns.Add("", listView2.Width - 30,
                                HorizontalAlignment.Left);

            NGWord = new List<string>(AppStatus.NGword.ToArray());
            NGID = new List<string>(AppStatus.NGid.ToArray());
            NGBE = new List<string>(AppStatus.NGbe.ToArray());
            NGName = new List<string>(AppStatus.NGname.ToArray());

            init();
        }
        public void init()
        {
            radioButton3.Checked = true;
            checkBox5.Checked = AppStatus.NGChain;
            if (AppStatus.abonType == 0)
                checkBox11.Checked = false;
            else
                checkBox11.Checked = true;
        }       


        
        #region メンバの宣言
        private System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.Button button19;
        private System.Windows.Forms.TextBox textBox12;       
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.Button button20;
        public System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.RadioButton radioButton9;


        public List<string> NGWord;//あぼーん
        public List<string> NGID;//いどええはいどええ
        public List<string> NGName;//NAME:
        public List<string> NGLine;
        public List<string> NGBE;

        #endregion
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {

            listView2.Items.Clear();
            listView2.BeginUpdate();
            foreach (string str in NGWord)
            {
                ListViewItem lvi = new ListViewItem(str);
                listView2.Items.Add(lvi);
            }

            listView2.EndUpdate();
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            listView2.Items.Clear();
            listView2.BeginUpdate();
            foreach (string str in NGID)
            {
                ListViewItem lvi = new ListViewItem(str);
                listView2.Items.Add(lvi);
            }

            listView2.EndUpdate();
        }

        private void radioButton5_CheckedChanged(object sender, EventArgs e)
        {
            listView2.Items.Clear();
            listView2.BeginUpdate();
            foreach (string str in NGBE)
            {
                ListViewItem lvi = new ListViewItem(str);
                listView2.Items.Add(lvi);
            }

            listView2.EndUpdate();
        }

        private void radioButton9_CheckedChanged(object sender, EventArgs e)
        {
            listView2.Items.Clear();
            listView2.BeginUpdate();
            foreach (string str in NGName)
            {
                ListViewItem lvi = new ListViewItem(str);
                listView2.Items.Add(lvi);
            }

            listView2.EndUpdate();
        }

        //あぼーん
        //追加ボタン
        private void button19_Click(object sender, EventArgs e)
        {

            if (textBox12.Text == "") return;

            string Word = textBox12.Text;

            if (radioButton3.Checked)
            {
                if (!NGWord.Contains(Word))
                {
                    NGWord.Add(Word);
                    radioButton3_CheckedChanged(null, null);
                }
            }
            else if (radioButton4.Checked)
            {
                int ii = Word.IndexOf("ID:");
                if (ii >= 0) Word = Word.Substring(ii + 3);
                if (!NGID.Contains(Word))
                {
                    NGID.Add(Word);
                    radioButton4_CheckedChanged(null, null);
                }
            }


            else if (radioButton5.Checked)
            {
                int ii = Word.IndexOf("BE:");
                if (ii >= 0) Word = Word.Substring(ii + 3);
                if (!NGBE.Contains(Word))
                {
                    NGBE.Add(Word);
                    radioButton5_CheckedChanged(null, null);
                }
            }



            else if (radioButton9.Checked)
            {
                if (!NGName.Contains(Word))
                {
                    NGName.Add(Word);
                    radioButton9_CheckedChanged(null, null);
                }
            }

            textBox12.Text = "";
        }
        //NG削除ボタン
        private void button20_Click(object sender, EventArgs e)
        {

            if (listView2.SelectedIndices.Count > 0)
            {
                if (radioButton3.Checked)
                {
                    foreach (int ii in listView2.SelectedIndices)
                    {
                        ListViewItem lvi = listView2.Items[ii];
                        if (NGWord.Contains(lvi.Text))
                        {
                            NGWord.Remove(lvi.Text);
                        }
                    }
                    radioButton3_CheckedChanged(null, null);
                }
                else if (radioButton4.Checked)
                {
                    foreach (int ii in listView2.SelectedIndices)
                    {
                        ListViewItem lvi = listView2.Items[ii];
                        if (NGID.Contains(lvi.Text))
                        {
                            NGID.Remove(lvi.Text);
                        }
                    }
                    radioButton4_CheckedChanged(null, null);
                }
                else if (radioButton5.Checked)
                {
                    foreach (int ii in listView2.SelectedIndices)
                    {
                        ListViewItem lvi = listView2.Items[ii];
                        if (NGBE.Contains(lvi.Text))
                        {
                            NGBE.Remove(lvi.Text);
                        }
                    }
                    radioButton5_CheckedChanged(null, null);
                }

                else if (radioButton9.Checked)
                {
                    foreach (int ii in listView2.SelectedIndices)
                    {
                        ListViewItem lvi = listView2.Items[ii];
                        if (NGName.Contains(lvi.Text))
                        {
                            NGName.Remove(lvi.Text);
                        }
                    }
                    radioButton9_CheckedChanged(null, null);
                }
            }


        }


        private void panel3_GotFocus(object sender, EventArgs e)
        {

        }

        private void panel3_Resize(object sender, EventArgs e)
        {
            if (listView2.Columns.Count > 0)
                listView2.Columns[0].Width = listView2.Width - 30;

        }
    }
}
