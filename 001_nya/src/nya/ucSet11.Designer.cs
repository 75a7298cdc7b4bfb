namespace nya
{
    partial class ucSet11
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cmb48 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmb43 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmb44 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmb45 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmb46 = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.label10 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.label11 = new System.Windows.Forms.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.label12 = new System.Windows.Forms.Label();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.label13 = new System.Windows.Forms.Label();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.label14 = new System.Windows.Forms.Label();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.label15 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 20);
            this.label1.Text = "アイコンサイズ";
            // 
            // cmb48
            // 
            this.cmb48.Items.Add("");
            this.cmb48.Items.Add("16");
            this.cmb48.Items.Add("20");
            this.cmb48.Items.Add("24");
            this.cmb48.Items.Add("28");
            this.cmb48.Items.Add("32");
            this.cmb48.Items.Add("40");
            this.cmb48.Items.Add("48");
            this.cmb48.Location = new System.Drawing.Point(120, 6);
            this.cmb48.Name = "cmb48";
            this.cmb48.Size = new System.Drawing.Size(60, 22);
            this.cmb48.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(5, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(440, 22);
            this.label2.Text = "アイコンの機能";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 20);
            this.label3.Text = "アイコン１";
            // 
            // cmb43
            // 
            this.cmb43.Items.Add("アプリ終了");
            this.cmb43.Items.Add("レスを閉じる");
            this.cmb43.Items.Add("設定");
            this.cmb43.Items.Add("更新");
            this.cmb43.Items.Add("巡回");
            this.cmb43.Items.Add("検索");
            this.cmb43.Items.Add("表示倍率変更");
            this.cmb43.Items.Add("お気に入りに追加");
            this.cmb43.Items.Add("スレッド新規作成／レス投稿");
            this.cmb43.Items.Add("選択項目削除");
            this.cmb43.Items.Add("ソートメニュー");
            this.cmb43.Items.Add("（ソート）番号順");
            this.cmb43.Items.Add("（ソート）レス数順");
            this.cmb43.Items.Add("（ソート）取得レス数順");
            this.cmb43.Items.Add("（ソート）取得レス順");
            this.cmb43.Items.Add("（ソート）勢い");
            this.cmb43.Items.Add("抽出メニュー");
            this.cmb43.Items.Add("（抽出）レス・Httpリンク");
            this.cmb43.Items.Add("（抽出）テキスト");
            this.cmb43.Items.Add("（抽出）ID");
            this.cmb43.Items.Add("（抽出）被アンカーレス");
            this.cmb43.Items.Add("（抽出）引用");
            this.cmb43.Items.Add("ジャンプメニュー");
            this.cmb43.Items.Add("（ジャンプ）先頭");
            this.cmb43.Items.Add("（ジャンプ）末尾");
            this.cmb43.Items.Add("（ジャンプ）前レス");
            this.cmb43.Items.Add("（ジャンプ）次レス");
            this.cmb43.Items.Add("（ジャンプ）番号指定");
            this.cmb43.Items.Add("（ジャンプ）戻る");
            this.cmb43.Items.Add("クイックレス");
            this.cmb43.Items.Add("関連スレ検索");
            this.cmb43.Items.Add("再取得");
            this.cmb43.Items.Add("再表示");
            this.cmb43.Items.Add("ログ削除");
            this.cmb43.Items.Add("履歴クリア");
            this.cmb43.Items.Add("自動更新メニュー");
            this.cmb43.Items.Add("お気に入り");
            this.cmb43.Items.Add("プロパティ");
            this.cmb43.Items.Add("プロキシ");
            this.cmb43.Items.Add("実況モードON/OFF");
            this.cmb43.Items.Add("自動スクロールON/OFF");
            this.cmb43.Items.Add("メニュー１");
            this.cmb43.Items.Add("メニュー２");
            this.cmb43.Items.Add("メニュー３");
            this.cmb43.Items.Add("メニュー４");
            this.cmb43.Items.Add("メニュー５");
            this.cmb43.Items.Add("メニュー６");
            this.cmb43.Items.Add("メニュー７");
            this.cmb43.Items.Add("メニュー８");
            this.cmb43.Items.Add("メニュー９");
            this.cmb43.Items.Add("右メニュー");
            this.cmb43.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb43.Location = new System.Drawing.Point(120, 58);
            this.cmb43.Name = "cmb43";
            this.cmb43.Size = new System.Drawing.Size(250, 22);
            this.cmb43.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 87);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 20);
            this.label4.Text = "アイコン２";
            // 
            // cmb44
            // 
            this.cmb44.Items.Add("アプリ終了");
            this.cmb44.Items.Add("レスを閉じる");
            this.cmb44.Items.Add("設定");
            this.cmb44.Items.Add("更新");
            this.cmb44.Items.Add("巡回");
            this.cmb44.Items.Add("検索");
            this.cmb44.Items.Add("表示倍率変更");
            this.cmb44.Items.Add("お気に入りに追加");
            this.cmb44.Items.Add("スレッド新規作成／レス投稿");
            this.cmb44.Items.Add("選択項目削除");
            this.cmb44.Items.Add("ソートメニュー");
            this.cmb44.Items.Add("（ソート）番号順");
            this.cmb44.Items.Add("（ソート）レス数順");
            this.cmb44.Items.Add("（ソート）取得レス数順");
            this.cmb44.Items.Add("（ソート）取得レス順");
            this.cmb44.Items.Add("（ソート）勢い");
            this.cmb44.Items.Add("抽出メニュー");
            this.cmb44.Items.Add("（抽出）レス・Httpリンク");
            this.cmb44.Items.Add("（抽出）テキスト");
            this.cmb44.Items.Add("（抽出）ID");
            this.cmb44.Items.Add("（抽出）被アンカーレス");
            this.cmb44.Items.Add("（抽出）引用");
            this.cmb44.Items.Add("ジャンプメニュー");
            this.cmb44.Items.Add("（ジャンプ）先頭");
            this.cmb44.Items.Add("（ジャンプ）末尾");
            this.cmb44.Items.Add("（ジャンプ）前レス");
            this.cmb44.Items.Add("（ジャンプ）次レス");
            this.cmb44.Items.Add("（ジャンプ）番号指定");
            this.cmb44.Items.Add("（ジャンプ）戻る");
            this.cmb44.Items.Add("クイックレス");
            this.cmb44.Items.Add("関連スレ検索");
            this.cmb44.Items.Add("再取得");
            this.cmb44.Items.Add("再表示");
            this.cmb44.Items.Add("ログ削除");
            this.cmb44.Items.Add("履歴クリア");
            this.cmb44.Items.Add("自動更新メニュー");
            this.cmb44.Items.Add("お気に入り");
            this.cmb44.Items.Add("プロパティ");
            this.cmb44.Items.Add("プロキシ");
            this.cmb44.Items.Add("実況モードON/OFF");
            this.cmb44.Items.Add("自動スクロールON/OFF");
            this.cmb44.Items.Add("メニュー１");
            this.cmb44.Items.Add("メニュー２");
            this.cmb44.Items.Add("メニュー３");
            this.cmb44.Items.Add("メニュー４");
            this.cmb44.Items.Add("メニュー５");
            this.cmb44.Items.Add("メニュー６");
            this.cmb44.Items.Add("メニュー７");
            this.cmb44.Items.Add("メニュー８");
            this.cmb44.Items.Add("メニュー９");
            this.cmb44.Items.Add("右メニュー");
            this.cmb44.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb44.Location = new System.Drawing.Point(120, 84);
            this.cmb44.Name = "cmb44";
            this.cmb44.Size = new System.Drawing.Size(250, 22);
            this.cmb44.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(5, 113);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 20);
            this.label5.Text = "アイコン３";
            // 
            // cmb45
            // 
            this.cmb45.Items.Add("アプリ終了");
            this.cmb45.Items.Add("レスを閉じる");
            this.cmb45.Items.Add("設定");
            this.cmb45.Items.Add("更新");
            this.cmb45.Items.Add("巡回");
            this.cmb45.Items.Add("検索");
            this.cmb45.Items.Add("表示倍率変更");
            this.cmb45.Items.Add("お気に入りに追加");
            this.cmb45.Items.Add("スレッド新規作成／レス投稿");
            this.cmb45.Items.Add("選択項目削除");
            this.cmb45.Items.Add("ソートメニュー");
            this.cmb45.Items.Add("（ソート）番号順");
            this.cmb45.Items.Add("（ソート）レス数順");
            this.cmb45.Items.Add("（ソート）取得レス数順");
            this.cmb45.Items.Add("（ソート）取得レス順");
            this.cmb45.Items.Add("（ソート）勢い");
            this.cmb45.Items.Add("抽出メニュー");
            this.cmb45.Items.Add("（抽出）レス・Httpリンク");
            this.cmb45.Items.Add("（抽出）テキスト");
            this.cmb45.Items.Add("（抽出）ID");
            this.cmb45.Items.Add("（抽出）被アンカーレス");
            this.cmb45.Items.Add("（抽出）引用");
            this.cmb45.Items.Add("ジャンプメニュー");
            this.cmb45.Items.Add("（ジャンプ）先頭");
            this.cmb45.Items.Add("（ジャンプ）末尾");
            this.cmb45.Items.Add("（ジャンプ）前レス");
            this.cmb45.Items.Add("（ジャンプ）次レス");
            this.cmb45.Items.Add("（ジャンプ）番号指定");
            this.cmb45.Items.Add("（ジャンプ）戻る");
            this.cmb45.Items.Add("クイックレス");
            this.cmb45.Items.Add("関連スレ検索");
            this.cmb45.Items.Add("再取得");
            this.cmb45.Items.Add("再表示");
            this.cmb45.Items.Add("ログ削除");
            this.cmb45.Items.Add("履歴クリア");
            this.cmb45.Items.Add("自動更新メニュー");
            this.cmb45.Items.Add("お気に入り");
            this.cmb45.Items.Add("プロパティ");
            this.cmb45.Items.Add("プロキシ");
            this.cmb45.Items.Add("実況モードON/OFF");
            this.cmb45.Items.Add("自動スクロールON/OFF");
            this.cmb45.Items.Add("メニュー１");
            this.cmb45.Items.Add("メニュー２");
            this.cmb45.Items.Add("メニュー３");
            this.cmb45.Items.Add("メニュー４");
            this.cmb45.Items.Add("メニュー５");
            this.cmb45.Items.Add("メニュー６");
            this.cmb45.Items.Add("メニュー７");
            this.cmb45.Items.Add("メニュー８");
            this.cmb45.Items.Add("メニュー９");
            this.cmb45.Items.Add("右メニュー");
            this.cmb45.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb45.Location = new System.Drawing.Point(120, 110);
            this.cmb45.Name = "cmb45";
            this.cmb45.Size = new System.Drawing.Size(250, 22);
            this.cmb45.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(5, 139);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(110, 20);
            this.label6.Text = "アイコン４";
            // 
            // cmb46
            // 
            this.cmb46.Items.Add("アプリ終了");
            this.cmb46.Items.Add("レスを閉じる");
            this.cmb46.Items.Add("設定");
            this.cmb46.Items.Add("更新");
            this.cmb46.Items.Add("巡回");
            this.cmb46.Items.Add("検索");
            this.cmb46.Items.Add("表示倍率変更");
            this.cmb46.Items.Add("お気に入りに追加");
            this.cmb46.Items.Add("スレッド新規作成／レス投稿");
            this.cmb46.Items.Add("選択項目削除");
            this.cmb46.Items.Add("ソートメニュー");
            this.cmb46.Items.Add("（ソート）番号順");
            this.cmb46.Items.Add("（ソート）レス数順");
            this.cmb46.Items.Add("（ソート）取得レス数順");
            this.cmb46.Items.Add("（ソート）取得レス順");
            this.cmb46.Items.Add("（ソート）勢い");
            this.cmb46.Items.Add("抽出メニュー");
            this.cmb46.Items.Add("（抽出）レス・Httpリンク");
            this.cmb46.Items.Add("（抽出）テキスト");
            this.cmb46.Items.Add("（抽出）ID");
            this.cmb46.Items.Add("（抽出）被アンカーレス");
            this.cmb46.Items.Add("（抽出）引用");
            this.cmb46.Items.Add("ジャンプメニュー");
            this.cmb46.Items.Add("（ジャンプ）先頭");
            this.cmb46.Items.Add("（ジャンプ）末尾");
            this.cmb46.Items.Add("（ジャンプ）前レス");
            this.cmb46.Items.Add("（ジャンプ）次レス");
            this.cmb46.Items.Add("（ジャンプ）番号指定");
            this.cmb46.Items.Add("（ジャンプ）戻る");
            this.cmb46.Items.Add("クイックレス");
            this.cmb46.Items.Add("関連スレ検索");
            this.cmb46.Items.Add("再取得");
            this.cmb46.Items.Add("再表示");
            this.cmb46.Items.Add("ログ削除");
            this.cmb46.Items.Add("履歴クリア");
            this.cmb46.Items.Add("自動更新メニュー");
            this.cmb46.Items.Add("お気に入り");
            this.cmb46.Items.Add("プロパティ");
            this.cmb46.Items.Add("プロキシ");
            this.cmb46.Items.Add("実況モードON/OFF");
            this.cmb46.Items.Add("自動スクロールON/OFF");
            this.cmb46.Items.Add("メニュー１");
            this.cmb46.Items.Add("メニュー２");
            this.cmb46.Items.Add("メニュー３");
            this.cmb46.Items.Add("メニュー４");
            this.cmb46.Items.Add("メニュー５");
            this.cmb46.Items.Add("メニュー６");
            this.cmb46.Items.Add("メニュー７");
            this.cmb46.Items.Add("メニュー８");
            this.cmb46.Items.Add("メニュー９");
            this.cmb46.Items.Add("右メニュー");
            this.cmb46.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb46.Location = new System.Drawing.Point(120, 136);
            this.cmb46.Name = "cmb46";
            this.cmb46.Size = new System.Drawing.Size(250, 22);
            this.cmb46.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(5, 162);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(440, 22);
            this.label7.Text = "アイコン画像（クリックで画像ファイルを選ぶ）";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(5, 188);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox2.TabIndex = 6;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(42, 191);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(180, 20);
            this.label8.Text = "左右キー(ページ)";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new System.Drawing.Point(227, 188);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(32, 32);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox3.TabIndex = 7;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(264, 191);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(180, 20);
            this.label9.Text = "左右キー(レス)";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Location = new System.Drawing.Point(5, 224);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(32, 32);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox4.TabIndex = 8;
            this.pictureBox4.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(42, 227);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(180, 20);
            this.label10.Text = "アイコン１";
            // 
            // pictureBox5
            // 
            this.pictureBox5.Location = new System.Drawing.Point(227, 224);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(32, 32);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox5.TabIndex = 9;
            this.pictureBox5.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(264, 227);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(180, 20);
            this.label11.Text = "アイコン２";
            // 
            // pictureBox6
            // 
            this.pictureBox6.Location = new System.Drawing.Point(5, 260);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(32, 32);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox6.TabIndex = 10;
            this.pictureBox6.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(42, 263);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(180, 20);
            this.label12.Text = "アイコン３";
            // 
            // pictureBox7
            // 
            this.pictureBox7.Location = new System.Drawing.Point(227, 260);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(32, 32);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox7.TabIndex = 11;
            this.pictureBox7.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(264, 263);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(180, 20);
            this.label13.Text = "アイコン４";
            // 
            // pictureBox8
            // 
            this.pictureBox8.Location = new System.Drawing.Point(5, 296);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(32, 32);
            this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox8.TabIndex = 12;
            this.pictureBox8.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(42, 299);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(180, 20);
            this.label14.Text = "オンライン";
            // 
            // pictureBox9
            // 
            this.pictureBox9.Location = new System.Drawing.Point(227, 296);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(32, 32);
            this.pictureBox9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox9.TabIndex = 13;
            this.pictureBox9.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(264, 299);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(180, 20);
            this.label15.Text = "オフライン";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(5, 332);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(150, 22);
            this.button1.TabIndex = 14;
            this.button1.Text = "画像を既定に戻す";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ucSet11
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmb48);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmb43);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmb44);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmb45);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmb46);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.pictureBox7);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.pictureBox8);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.pictureBox9);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.button1);
            this.Name = "ucSet11";
            this.Size = new System.Drawing.Size(480, 725);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox cmb48;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox cmb43;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.ComboBox cmb44;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.ComboBox cmb45;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.ComboBox cmb46;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.Label label13;
        public System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.Label label14;
        public System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button button1;
    }
}
