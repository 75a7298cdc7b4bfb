/*
 * Edits a shared set of text snippets stored in a dictionary under keys of the form
 * category,subcategory,title. TextPatternDBChg rebuilds a lookup of category to subcategory to
 * titles from the dictionary keys, and the three cascading combo boxes read that lookup. Picking a
 * category fills the subcategories, picking a subcategory fills the titles, and picking a title
 * loads its text into the text box. Saving and deleting change the dictionary and then call
 * TextPatternDBChg so the lists match it again.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace nya
{
    public partial class ucSet13 : UserControl
    {
        public ucSet13()
        {
            InitializeComponent();
            init();
        }

        public Dictionary<string, string> TextPattern = new Dictionary<string, string>();
        /// <summary>
        /// Maps each category to a Hashtable of subcategory to an ArrayList of titles.
        /// TextPatternDBChg rebuilds it from scratch.
        /// </summary>
        public Hashtable TextPatternCateTBL = new Hashtable();
        public Hashtable TextPatternSubCateTBL = new Hashtable();

        // ***************************************************************
        // *******
        // *******          初期化
        // *******
        // ***************************************************************
        public void init()
        {

            // Takes the same dictionary object as AppStatus.TextPattern, so saves and deletes here
            // change it directly.
            TextPattern = nya.AppStatus.TextPattern;
            TextPatternDBChg();

        }

        // ***************************************************************
        // *******
        // *******          ダイアログボタン
        // *******
        // ***************************************************************

        // ***************************************************************
        // チェック  -> [更新・追加]
        // ***************************************************************
        private void button30_Click(object sender, EventArgs e)
        {
            string cate3 = comboBox50.Text;
            string cate2 = comboBox51.Text;
            string cate1 = comboBox52.Text;
            string val = textBox16.Text;

            // Trailing line breaks are cut and a single CRLF is appended, so "abc" followed by two
            // CRLFs is stored as "abc" with one CRLF.
            val = val.TrimEnd('\r', '\n');
            if (val != "")
            {
                val += "\r\n";
            }

            // A comma inside any of the three parts gives a key that TextPatternDBChg skips, so
            // the entry is saved but never appears in the lists.
            string key = comboBox50.Text + "," + comboBox51.Text + "," + comboBox52.Text;

            // The check uses the untrimmed text, so a body made only of line breaks passes and is
            // stored as an empty string.
            if (cate3 == "" || cate2 == "" || cate1 == "" || textBox16.Text == "")
            {
                MessageBox.Show("カテゴリ、タイトル等が入力されていません");
                return;
            }

            if (TextPattern.ContainsKey(key))
            {
                // No is the default button, so an overwrite needs an explicit Yes.
                DialogResult kk = MessageBox.Show("上書きしますか", "上書確認", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2);
                if (kk != DialogResult.Yes)
                {
                    return;
                }
            }

            TextPattern[key] = val;

            comboBox50.Text = "";
            comboBox51.Text = "";
            comboBox52.Text = "";
            textBox16.Text = "";

            TextPatternDBChg();

        }

        // ***************************************************************
        // [削除]
        // ***************************************************************
        private void button31_Click(object sender, EventArgs e)
        {
            string key = comboBox50.Text + "," + comboBox51.Text + "," + comboBox52.Text;
            if (TextPattern.ContainsKey(key))
            {
                TextPattern.Remove(key);
            }
            // Only the title and body are cleared here; the category and subcategory texts are
            // left as they are.
            comboBox52.Text = "";
            textBox16.Text = "";

            TextPatternDBChg();

        }


            private void comboBox50_SelectedIndexChanged(object sender, EventArgs e)
            {
                comboBox51.Text = "";
                comboBox51.Items.Clear();

                // A typed category that is not in the lookup leaves the subcategory list empty.
                if (!(this.TextPatternCateTBL.ContainsKey(comboBox50.Text)))
                    return;

                Hashtable tb1 = (Hashtable)(this.TextPatternCateTBL[comboBox50.Text]);

                string[] vk = new string[tb1.Keys.Count];
                tb1.Keys.CopyTo(vk, 0);
                Array.Sort(vk);

                foreach (string s1 in vk)
                {
                    comboBox51.Items.Add(s1);
                }


            }

        private void comboBox51_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBox52.Text = "";
            comboBox52.Items.Clear();

            if (!(this.TextPatternCateTBL.ContainsKey(comboBox50.Text)))
                return;

            Hashtable tb1 = (Hashtable)(this.TextPatternCateTBL[comboBox50.Text]);
            if (!(tb1.ContainsKey(comboBox51.Text)))
                return;

            ArrayList vv1 = (ArrayList)(tb1[comboBox51.Text]);
            // Sorts the stored list in place, so the lookup itself ends up sorted.
            vv1.Sort();

            foreach (string s1 in vv1)
            {
                comboBox52.Items.Add(s1);
            }

        }

        private void comboBox52_SelectedIndexChanged(object sender, EventArgs e)
        {
            string key = comboBox50.Text + "," + comboBox51.Text + "," + comboBox52.Text;
            if (TextPattern.ContainsKey(key))
            {
                textBox16.Text = TextPattern[key];
            }
            else
            {
                textBox16.Text = "";
            }

        }

        public void TextPatternDBChg()
        {

            comboBox50.Items.Clear();
            TextPatternCateTBL.Clear();

            string key1 = "";
            string key2 = "";
            Hashtable tb1 = null;
            ArrayList vv1 = null;
            string[] vk = new string[TextPattern.Keys.Count];

            TextPattern.Keys.CopyTo(vk, 0);
            // The walk below relies on the sort putting keys with the same category and
            // subcategory next to each other. A new Hashtable starts whenever the category differs
            // from the previous key, and a new title list starts whenever the subcategory differs.
            Array.Sort(vk);

            // カテゴリ、サブカテゴリのデータテーブル作成
            foreach (string k1 in vk)
            {
                string[] ss1 = k1.Split(',');
                // Keys that do not split into exactly three parts are left out of the lists but
                // stay in the dictionary.
                if (ss1.Length != 3) continue;
                if (key1 != ss1[0])
                {
                    key1 = ss1[0];
                    key2 = ss1[1];
                    tb1 = new Hashtable();
                    TextPatternCateTBL[key1] = tb1;

                    vv1 = new ArrayList();
                    tb1[key2] = vv1;
                    // Example: the keys A,x,t1, A,x,t2, A,y,t3 and B,z,t4 give A with x to [t1,t2]
                    // and y to [t3], and B with z to [t4].
                    vv1.Add(ss1[2]);

                    continue;
                }

                if (key2 != ss1[1])
                {
                    if (tb1 != null)
                    {
                        key2 = ss1[1];
                        vv1 = new ArrayList();
                        tb1[key2] = vv1;
                        vv1.Add(ss1[2]);
                    }

                    continue;
                }

                if (vv1 != null)
                {
                    vv1.Add(ss1[2]);
                }
            }

            comboBox50.Items.Clear();
            vk = new string[TextPatternCateTBL.Keys.Count];
            TextPatternCateTBL.Keys.CopyTo(vk, 0);
            Array.Sort(vk);
            foreach (string k1 in vk)
            {
                comboBox50.Items.Add(k1);
            }


        }



    }
}
