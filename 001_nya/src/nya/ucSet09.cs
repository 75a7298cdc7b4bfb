/*
 * Settings page for the clear key: fills five combo boxes with the same ordered list of action
 * names, then selects each box's entry from numbers held in AppStatus.
 */
using System.Windows.Forms;

namespace nya
{
    public partial class ucSet09 : UserControl
    {
        public ucSet09()
        {
            InitializeComponent();

            // init assigns the AppStatus numbers straight to SelectedIndex, so an entry's position
            // here is the number it stands for; inserting or reordering entries shifts every saved
            // choice.
            string[] proc = new string[]{
            "（なし）",
            "アプリ終了",
            "レスを閉じる",
            "設定",
            "更新",
            "巡回",
            "検索",
            "表示倍率変更",
            "お気に入りに追加",
            "スレッド新規作成／レス投稿",
            "選択項目削除",
            "ソートメニュー",
                 "（ソート）番号順",
                 "（ソート）レス数順",
                 "（ソート）取得レス数順",
                 "（ソート）取得レス順",
                 "（ソート）勢い",
            "抽出メニュー",
                 "（抽出）レス・Httpリンク",
                 "（抽出）テキスト",
                 "（抽出）ID",
                 "（抽出）被アンカーレス",
                 "（抽出）引用",
            "ジャンプメニュー",
                 "（ジャンプ）先頭",
                 "（ジャンプ）末尾",
                 "（ジャンプ）前レス",
                 "（ジャンプ）次レス",
                 "（ジャンプ）番号指定",
                 "（ジャンプ）戻る",
            "クイックレス",
            "関連スレ検索",
            "再取得",
            "再表示",
            "ログ削除",
            "履歴クリア",
            "自動更新メニュー",
            "お気に入り",
            "プロパティ",
            "プロキシ",
            "実況モードON/OFF",
            "自動スクロールON/OFF",
            "メニュー１",
            "メニュー２",
            "メニュー３",
            "メニュー４",
            "メニュー５",
            "メニュー６",
            "メニュー７",
            "メニュー８",
            "メニュー９",
            "右メニュー"};

            foreach (string para in proc)
            {
                comboBox36.Items.Add(para);
                comboBox29.Items.Add(para);
                comboBox28.Items.Add(para);
                comboBox27.Items.Add(para);
                comboBox26.Items.Add(para);
            }
            // This must come after the items are added, because a SelectedIndex at or past
            // Items.Count throws.
            init();
        }

        /// <summary>
        /// Public, so it can be called again to reset the controls to the values held in AppStatus.
        /// </summary>
        public void init()
        {

            this.checkBox46.Checked = AppStatus.useClrKey;
            // clrKeyProc1 goes to the Enter box; clrKeyProc2 to clrKeyProc5 go to the up, down,
            // left and right boxes, as laid out in the designer.
            this.comboBox36.SelectedIndex = AppStatus.clrKeyProc1;
            this.comboBox29.SelectedIndex = AppStatus.clrKeyProc2;
            this.comboBox28.SelectedIndex = AppStatus.clrKeyProc3;
            this.comboBox27.SelectedIndex = AppStatus.clrKeyProc4;
            this.comboBox26.SelectedIndex = AppStatus.clrKeyProc5;
        }

    }
}
