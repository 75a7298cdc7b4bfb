/*
 * Builds an editable key-assignment table from AppStatus.keyFuncTbl, one row per function, with a
 * 17-slot copy of its entry kept in the row's Tag. comboBox1 picks a target, and its index i
 * addresses slot i+1, so "共通 １" is slot 1 and "画像 ２" is slot 16. Selecting a row or target shows
 * that slot's key in textBox1; a key pressed there is stored in the slot, and the button clears
 * it. Each change redraws the row from the Tag, and funcName supplies the row labels.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace nya
{
    /// <summary>
    /// Key：機能ごとのキー割当。listView1 の各行の Tag は object[17] で、[0] が機能番号、
    /// [1],[2] が共通、[3],[4] がタブ１ … [13],[14] がタブ６、[15],[16] が画像表示中のキー
    /// （Keys か "D*" などの文字列、null は割当なし）。OK で Form1.setting が Tag を読む。
    /// </summary>
    public partial class ucSet08 : UserControl
    {
        /// <summary>
        /// Function number to row label, shared by all instances and filled once by the static
        /// constructor.
        /// </summary>
        private static readonly Dictionary<int, string> funcName = new Dictionary<int, string>();

        static ucSet08()
        {
            // Flat number/name pairs; the loop reads two at a time, so each even position must
            // hold an int and the next its name.
            object[] n = new object[] {
                1, "タブ１へ", 2, "タブ２へ", 3, "タブ３へ", 4, "タブ４へ", 5, "タブ５へ",
                7, "新着板リストへ", 8, "メモリの板リストへ", 9, "別枠へ移動", 11, "更新メニュー",
                12, "巡回ページへ戻る", 13, "絞込み巡回開始", 14, "巡回", 17, "再取得", 18, "再レイアウト",
                21, "履歴削除", 22, "お気に入り追加", 26, "ログを削除", 31, "設定",
                32, "オンライン/オフライン切替", 33, "振動機能切替", 35, "プロキシ選択",
                36, "自動スクロールON/OFF", 37, "ライブビューON/OFF", 38, "自動スクロール速度パネル",
                42, "キーワード検索", 43, "レス一覧を閉じる", 44, "テキスト表示形式の切替", 46, "LDで開く",
                50, "レス番号指定", 51, "ページ下まで読む", 52, "ページ上まで読む", 53, "前ページ下まで読む",
                54, "次ページ上まで読む", 55, "先頭へ", 56, "末尾へ", 57, "番号ジャンプ", 58, "横スクロール",
                61, "書き込みタブを開く", 66, "レス抽出結果表示", 73, "外部アプリ１", 74, "外部アプリ２",
                75, "履歴別枠開閉", 76, "履歴別枠切替", 90, "アイコン・情報ON/OFF", 91, "書込リストを開く",
                92, "プロパティ", 93, "AA補正ON/OFF", 94, "業務用モード", 95, "レス表示モード切替",
                96, "板の形状モード", 98, "メニューのアクティブ化", 99, "アプリ終了" };
            for (int i = 0; i < n.Length; i += 2) funcName[(int)n[i]] = (string)n[i + 1];
            // Adds numbers 101 to 109 as "カスタムメニュー1" to "カスタムメニュー9".
            for (int i = 1; i <= 9; i++) funcName[100 + i] = "カスタムメニュー" + i;
        }

        public ucSet08()
        {
            InitializeComponent();
            init();
        }

        /// <summary>
        /// AppStatus.keyFuncTbl から一覧を作る。各行は表の写しを持つので、キャンセルすれば表は変わらない。
        /// </summary>
        public void init()
        {
            listView1.BeginUpdate();
            // Clearing first keeps a repeated init from duplicating rows.
            listView1.Items.Clear();
            foreach (object[] tmpValue in AppStatus.keyFuncTbl)
            {
                object[] obj = new object[17];
                // Entries shorter than 17 leave the trailing slots null, meaning unassigned, and
                // longer ones are cut off; edits to the row change this copy, not keyFuncTbl.
                Array.Copy(tmpValue, obj, Math.Min(tmpValue.Length, 17));
                string name;
                if (!funcName.TryGetValue((int)obj[0], out name)) name = "機能" + obj[0];
                ListViewItem itm = new ListViewItem(name);
                // Eight empty sub-items make SubItems[1] to SubItems[8] exist before setRow writes
                // them.
                for (int c = 0; c < 8; c++) itm.SubItems.Add("");
                itm.Tag = obj;
                setRow(itm);
                listView1.Items.Add(itm);
            }
            listView1.EndUpdate();
            // Defaults to the first target so a selected row can be edited at once.
            if (comboBox1.SelectedIndex < 0) comboBox1.SelectedIndex = 0;
        }

        // 行の表示を Tag から作り直す（列 c+1 はスロット 2c+1, 2c+2）
        private static void setRow(ListViewItem itm)
        {
            object[] obj = (object[])itm.Tag;
            for (int c = 0; c < 8; c++)
            {
                // Column c shows slots 2c+1 and 2c+2; c = 0 reads slots 1 and 2, c = 7 reads 15
                // and 16.
                object a = obj[2 * c + 1], b = obj[2 * c + 2];
                // Trim drops the separating space when a slot is null, so only b = F1 shows "F1".
                itm.SubItems[c + 1].Text = ((a != null ? a.ToString() : "") + " " + (b != null ? b.ToString() : "")).Trim();
            }
        }

        private object[] selectedTag()
        {
            // Null when no row or no target is chosen, and the handlers then do nothing.
            if (listView1.SelectedItems.Count == 0 || comboBox1.SelectedIndex < 0) return null;
            return (object[])listView1.SelectedItems[0].Tag;
        }

        // 選んだ機能・割当先の今のキーを表示する
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            object[] obj = selectedTag();
            // Index 9, "レス ２", reads slot 10.
            object k = obj != null ? obj[comboBox1.SelectedIndex + 1] : null;
            textBox1.Text = k != null ? k.ToString() : "";
        }

        // キー欄で押したキーを割り当てる
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Swallowing the key keeps it from being typed, so the box only shows the stored key
            // name.
            e.Handled = true;
            e.SuppressKeyPress = true;
            object[] obj = selectedTag();
            if (obj == null) return;
            // KeyCode carries no modifier bits, so Ctrl+A and A store the same value.
            obj[comboBox1.SelectedIndex + 1] = e.KeyCode;
            textBox1.Text = e.KeyCode.ToString();
            setRow(listView1.SelectedItems[0]);
        }

        // [解除]
        private void button1_Click(object sender, EventArgs e)
        {
            object[] obj = selectedTag();
            if (obj == null) return;
            // A null slot counts as unassigned, and setRow shows it as blank.
            obj[comboBox1.SelectedIndex + 1] = null;
            textBox1.Text = "";
            setRow(listView1.SelectedItems[0]);
        }
    }
}
