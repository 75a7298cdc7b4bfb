/*
 * A connection settings page that edits a private copy of the proxy table. Edits reach AppStatus
 * only when that copy is handed back. init copies the table and the stored read and write choices,
 * then refreshLists rebuilds all three combo boxes from the copy. Picking a name fills the fields.
 * Add/update and delete change the copy and then call refreshLists again, passing in the current
 * read and write choices so they survive the rebuild.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace nya
{
    /// <summary>
    /// 接続：読込・書込に使うプロキシ設定の選択と、その登録表 proxyTBL の編集、自動更新間隔。
    /// </summary>
    public partial class ucSet03 : UserControl
    {
        /// <summary>
        /// 登録名 → string[] { [0] UserAgent(読込), [1] UserAgent(書込), [2] プロキシ("IE" で IE の設定、
        /// 空で使用しない), [3] ID, [4] パスワード }。OK で AppStatus.proxyTBL に渡される写し。
        /// </summary>
        public Hashtable proxyTBL = new Hashtable();

        public ucSet03()
        {
            // InitializeComponent must come first, since init fills controls that it creates.
            InitializeComponent();
            init();
        }

        /// <summary>
        /// The Hashtable copy is shallow and shares its string[] values with AppStatus. Add/update
        /// stores a new array instead of editing an existing one, so the shared arrays stay
        /// unchanged.
        /// </summary>
        public void init()
        {
            // 写しを編集するので、キャンセルすれば AppStatus の表はそのまま残る。
            proxyTBL = AppStatus.proxyTBL != null ? new Hashtable(AppStatus.proxyTBL) : new Hashtable();
            // Selections are restored by name; a name that is no longer in the table falls back to
            // "なし".
            refreshLists(AppStatus.proxyR, AppStatus.proxyW);
            this.cmb42.Text = AppStatus.autoReloadTime.ToString();
            clearFields();
        }

        /// <summary>
        /// 選択肢を表から作り直す。「なし」「IEの設定」の後に登録名を名前順に並べ、
        /// 見つからない選択は「なし」にする。
        /// </summary>
        private void refreshLists(string selR, string selW)
        {
            // Keys are cast to string in the loop below, so every key in the table must be a
            // string.
            ArrayList names = new ArrayList(proxyTBL.Keys);
            names.Sort();
            comboBox15.Items.Clear();
            comboBox16.Items.Clear();
            // The registration combo lists only registered names, without the two fixed choices.
            comboBox1.Items.Clear();
            foreach (string s in new string[] { "なし", "IEの設定" })
            {
                comboBox15.Items.Add(s);
                comboBox16.Items.Add(s);
            }
            foreach (string s in names)
            {
                comboBox15.Items.Add(s);
                comboBox16.Items.Add(s);
                comboBox1.Items.Add(s);
            }
            // IndexOf gives -1 when the name is missing, and Math.Max turns that into 0, which is
            // "なし". For example, a read proxy named "A" that has been deleted gives -1, so index 0
            // is selected.
            comboBox15.SelectedIndex = Math.Max(0, comboBox15.Items.IndexOf(selR ?? ""));
            comboBox16.SelectedIndex = Math.Max(0, comboBox16.Items.IndexOf(selW ?? ""));
        }

        private void clearFields()
        {
            comboBox1.Text = "";
            textBox1.Text = textBox2.Text = textBox3.Text = textBox4.Text = textBox5.Text = "";
        }

        // 登録名を選ぶとその内容を表示する
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Hashtable indexer gives null for a name that is not a key, so text typed into
            // the box does nothing. A value with fewer than five elements is also ignored.
            string[] v = proxyTBL[comboBox1.Text] as string[];
            if (v == null || v.Length < 5) return;
            textBox4.Text = v[0];
            textBox5.Text = v[1];
            textBox1.Text = v[2];
            textBox2.Text = v[3];
            textBox3.Text = v[4];
        }

        // [追加・更新]
        private void button1_Click(object sender, EventArgs e)
        {
            string name = comboBox1.Text.Trim();
            // The two fixed labels are refused as names so they cannot appear twice in the read
            // and write lists.
            if (name == "" || name == "なし" || name == "IEの設定")
            {
                MessageBox.Show("登録名を入力してください");
                return;
            }
            // An existing name is overwritten. ID and password are kept untrimmed, unlike the
            // other three fields.
            proxyTBL[name] = new string[] { textBox4.Text.Trim(), textBox5.Text.Trim(), textBox1.Text.Trim(), textBox2.Text, textBox3.Text };
            // The arguments are read before refreshLists clears the lists, so the current read and
            // write choices are kept.
            refreshLists(comboBox15.Text, comboBox16.Text);
            // Puts the saved name back in the entry box after its list has been rebuilt.
            comboBox1.Text = name;
        }

        // [削除]
        private void button2_Click(object sender, EventArgs e)
        {
            string name = comboBox1.Text.Trim();
            // A name that is not registered is ignored silently.
            if (!proxyTBL.ContainsKey(name)) return;
            proxyTBL.Remove(name);
            // If the deleted name was the read or write choice, refreshLists resets that choice to
            // "なし".
            refreshLists(comboBox15.Text, comboBox16.Text);
            clearFields();
        }
    }
}
