namespace nya
{
    partial class ucSet07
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
            this.cmb27 = new System.Windows.Forms.ComboBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox19 = new System.Windows.Forms.CheckBox();
            this.checkBox12 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmb39 = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmb40 = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmb41 = new System.Windows.Forms.ComboBox();
            this.checkBox34 = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBox7 = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox8 = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBox12 = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBox11 = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.comboBox10 = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.comboBox9 = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.cmb37 = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cmb38 = new System.Windows.Forms.ComboBox();
            this.checkBox18 = new System.Windows.Forms.CheckBox();
            this.checkBox32 = new System.Windows.Forms.CheckBox();
            this.checkBox33 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 20);
            this.label1.Text = "左右キーの動作";
            // 
            // cmb27
            // 
            this.cmb27.Items.Add("ページ送り");
            this.cmb27.Items.Add("レス送り");
            this.cmb27.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb27.Location = new System.Drawing.Point(160, 6);
            this.cmb27.Name = "cmb27";
            this.cmb27.Size = new System.Drawing.Size(200, 22);
            this.cmb27.TabIndex = 1;
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new System.Drawing.Point(5, 32);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(150, 22);
            this.radioButton1.TabIndex = 2;
            this.radioButton1.Text = "←で先へ進む";
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(160, 32);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(150, 22);
            this.radioButton2.TabIndex = 3;
            this.radioButton2.Text = "→で先へ進む";
            // 
            // checkBox4
            // 
            this.checkBox4.Location = new System.Drawing.Point(5, 58);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(440, 22);
            this.checkBox4.TabIndex = 4;
            this.checkBox4.Text = "スレを開く時は左右キーの動作を既定に戻す";
            // 
            // checkBox19
            // 
            this.checkBox19.Location = new System.Drawing.Point(5, 84);
            this.checkBox19.Name = "checkBox19";
            this.checkBox19.Size = new System.Drawing.Size(440, 22);
            this.checkBox19.TabIndex = 5;
            this.checkBox19.Text = "先頭・末尾でループする";
            // 
            // checkBox12
            // 
            this.checkBox12.Location = new System.Drawing.Point(5, 110);
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.Size = new System.Drawing.Size(440, 22);
            this.checkBox12.TabIndex = 6;
            this.checkBox12.Text = "参照レス表示から戻る時は元の位置に戻る";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(5, 136);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(440, 22);
            this.label2.Text = "Enterキー";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 165);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(150, 20);
            this.label3.Text = "コマンド入力待ち(ms)";
            // 
            // comboBox1
            // 
            this.comboBox1.Items.Add("100");
            this.comboBox1.Items.Add("200");
            this.comboBox1.Items.Add("300");
            this.comboBox1.Items.Add("400");
            this.comboBox1.Items.Add("500");
            this.comboBox1.Items.Add("700");
            this.comboBox1.Items.Add("1000");
            this.comboBox1.Location = new System.Drawing.Point(160, 162);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(70, 22);
            this.comboBox1.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 191);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(150, 20);
            this.label4.Text = "クロスキー併用時の待ち(ms)";
            // 
            // comboBox2
            // 
            this.comboBox2.Items.Add("100");
            this.comboBox2.Items.Add("200");
            this.comboBox2.Items.Add("300");
            this.comboBox2.Items.Add("400");
            this.comboBox2.Items.Add("500");
            this.comboBox2.Items.Add("700");
            this.comboBox2.Items.Add("1000");
            this.comboBox2.Location = new System.Drawing.Point(160, 188);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(70, 22);
            this.comboBox2.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(5, 217);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(150, 20);
            this.label5.Text = "入力待ち回数";
            // 
            // comboBox3
            // 
            this.comboBox3.Items.Add("1");
            this.comboBox3.Items.Add("2");
            this.comboBox3.Items.Add("3");
            this.comboBox3.Items.Add("4");
            this.comboBox3.Items.Add("5");
            this.comboBox3.Location = new System.Drawing.Point(160, 214);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(70, 22);
            this.comboBox3.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(5, 243);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(150, 20);
            this.label6.Text = "１回押し";
            // 
            // cmb39
            // 
            this.cmb39.Items.Add("（なし）");
            this.cmb39.Items.Add("リンク・アンカーを開く");
            this.cmb39.Items.Add("レス番号メニュー");
            this.cmb39.Items.Add("ポップアップ表示");
            this.cmb39.Items.Add("クイックレス");
            this.cmb39.Items.Add("このレスにレス");
            this.cmb39.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb39.Location = new System.Drawing.Point(160, 240);
            this.cmb39.Name = "cmb39";
            this.cmb39.Size = new System.Drawing.Size(200, 22);
            this.cmb39.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(5, 269);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(150, 20);
            this.label7.Text = "２回押し";
            // 
            // cmb40
            // 
            this.cmb40.Items.Add("（なし）");
            this.cmb40.Items.Add("リンク・アンカーを開く");
            this.cmb40.Items.Add("レス番号メニュー");
            this.cmb40.Items.Add("ポップアップ表示");
            this.cmb40.Items.Add("クイックレス");
            this.cmb40.Items.Add("このレスにレス");
            this.cmb40.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb40.Location = new System.Drawing.Point(160, 266);
            this.cmb40.Name = "cmb40";
            this.cmb40.Size = new System.Drawing.Size(200, 22);
            this.cmb40.TabIndex = 11;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(5, 295);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(150, 20);
            this.label8.Text = "３回押し";
            // 
            // cmb41
            // 
            this.cmb41.Items.Add("（なし）");
            this.cmb41.Items.Add("リンク・アンカーを開く");
            this.cmb41.Items.Add("レス番号メニュー");
            this.cmb41.Items.Add("ポップアップ表示");
            this.cmb41.Items.Add("クイックレス");
            this.cmb41.Items.Add("このレスにレス");
            this.cmb41.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb41.Location = new System.Drawing.Point(160, 292);
            this.cmb41.Name = "cmb41";
            this.cmb41.Size = new System.Drawing.Size(200, 22);
            this.cmb41.TabIndex = 12;
            // 
            // checkBox34
            // 
            this.checkBox34.Location = new System.Drawing.Point(5, 318);
            this.checkBox34.Name = "checkBox34";
            this.checkBox34.Size = new System.Drawing.Size(440, 22);
            this.checkBox34.TabIndex = 13;
            this.checkBox34.Text = "Enter＋十字キーのコマンドを使用する";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(5, 347);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(150, 20);
            this.label9.Text = "Enter → ↑";
            // 
            // comboBox5
            // 
            this.comboBox5.Items.Add("（なし）");
            this.comboBox5.Items.Add("前ページ");
            this.comboBox5.Items.Add("次ページ");
            this.comboBox5.Items.Add("前レス");
            this.comboBox5.Items.Add("次レス");
            this.comboBox5.Items.Add("レス番号選択");
            this.comboBox5.Items.Add("次のお気に入り");
            this.comboBox5.Items.Add("スレ一覧へ");
            this.comboBox5.Items.Add("お気に入りへ");
            this.comboBox5.Items.Add("新着板リストへ");
            this.comboBox5.Items.Add("お気に入りスレへ");
            this.comboBox5.Items.Add("書き込み");
            this.comboBox5.Items.Add("クイックレス");
            this.comboBox5.Items.Add("先頭へ");
            this.comboBox5.Items.Add("末尾へ");
            this.comboBox5.Items.Add("スレを閉じる");
            this.comboBox5.Items.Add("表示モード切替");
            this.comboBox5.Items.Add("表示モード切替２");
            this.comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox5.Location = new System.Drawing.Point(160, 344);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(200, 22);
            this.comboBox5.TabIndex = 14;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(5, 373);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(150, 20);
            this.label10.Text = "Enter → ↓";
            // 
            // comboBox6
            // 
            this.comboBox6.Items.Add("（なし）");
            this.comboBox6.Items.Add("前ページ");
            this.comboBox6.Items.Add("次ページ");
            this.comboBox6.Items.Add("前レス");
            this.comboBox6.Items.Add("次レス");
            this.comboBox6.Items.Add("レス番号選択");
            this.comboBox6.Items.Add("次のお気に入り");
            this.comboBox6.Items.Add("スレ一覧へ");
            this.comboBox6.Items.Add("お気に入りへ");
            this.comboBox6.Items.Add("新着板リストへ");
            this.comboBox6.Items.Add("お気に入りスレへ");
            this.comboBox6.Items.Add("書き込み");
            this.comboBox6.Items.Add("クイックレス");
            this.comboBox6.Items.Add("先頭へ");
            this.comboBox6.Items.Add("末尾へ");
            this.comboBox6.Items.Add("スレを閉じる");
            this.comboBox6.Items.Add("表示モード切替");
            this.comboBox6.Items.Add("表示モード切替２");
            this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox6.Location = new System.Drawing.Point(160, 370);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size(200, 22);
            this.comboBox6.TabIndex = 15;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(5, 399);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(150, 20);
            this.label11.Text = "Enter → ←";
            // 
            // comboBox7
            // 
            this.comboBox7.Items.Add("（なし）");
            this.comboBox7.Items.Add("前ページ");
            this.comboBox7.Items.Add("次ページ");
            this.comboBox7.Items.Add("前レス");
            this.comboBox7.Items.Add("次レス");
            this.comboBox7.Items.Add("レス番号選択");
            this.comboBox7.Items.Add("次のお気に入り");
            this.comboBox7.Items.Add("スレ一覧へ");
            this.comboBox7.Items.Add("お気に入りへ");
            this.comboBox7.Items.Add("新着板リストへ");
            this.comboBox7.Items.Add("お気に入りスレへ");
            this.comboBox7.Items.Add("書き込み");
            this.comboBox7.Items.Add("クイックレス");
            this.comboBox7.Items.Add("先頭へ");
            this.comboBox7.Items.Add("末尾へ");
            this.comboBox7.Items.Add("スレを閉じる");
            this.comboBox7.Items.Add("表示モード切替");
            this.comboBox7.Items.Add("表示モード切替２");
            this.comboBox7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox7.Location = new System.Drawing.Point(160, 396);
            this.comboBox7.Name = "comboBox7";
            this.comboBox7.Size = new System.Drawing.Size(200, 22);
            this.comboBox7.TabIndex = 16;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(5, 425);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(150, 20);
            this.label12.Text = "Enter → →";
            // 
            // comboBox8
            // 
            this.comboBox8.Items.Add("（なし）");
            this.comboBox8.Items.Add("前ページ");
            this.comboBox8.Items.Add("次ページ");
            this.comboBox8.Items.Add("前レス");
            this.comboBox8.Items.Add("次レス");
            this.comboBox8.Items.Add("レス番号選択");
            this.comboBox8.Items.Add("次のお気に入り");
            this.comboBox8.Items.Add("スレ一覧へ");
            this.comboBox8.Items.Add("お気に入りへ");
            this.comboBox8.Items.Add("新着板リストへ");
            this.comboBox8.Items.Add("お気に入りスレへ");
            this.comboBox8.Items.Add("書き込み");
            this.comboBox8.Items.Add("クイックレス");
            this.comboBox8.Items.Add("先頭へ");
            this.comboBox8.Items.Add("末尾へ");
            this.comboBox8.Items.Add("スレを閉じる");
            this.comboBox8.Items.Add("表示モード切替");
            this.comboBox8.Items.Add("表示モード切替２");
            this.comboBox8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox8.Location = new System.Drawing.Point(160, 422);
            this.comboBox8.Name = "comboBox8";
            this.comboBox8.Size = new System.Drawing.Size(200, 22);
            this.comboBox8.TabIndex = 17;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(5, 451);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(150, 20);
            this.label13.Text = "Enter２回 → ↑";
            // 
            // comboBox12
            // 
            this.comboBox12.Items.Add("（なし）");
            this.comboBox12.Items.Add("前ページ");
            this.comboBox12.Items.Add("次ページ");
            this.comboBox12.Items.Add("前レス");
            this.comboBox12.Items.Add("次レス");
            this.comboBox12.Items.Add("レス番号選択");
            this.comboBox12.Items.Add("次のお気に入り");
            this.comboBox12.Items.Add("スレ一覧へ");
            this.comboBox12.Items.Add("お気に入りへ");
            this.comboBox12.Items.Add("新着板リストへ");
            this.comboBox12.Items.Add("お気に入りスレへ");
            this.comboBox12.Items.Add("書き込み");
            this.comboBox12.Items.Add("クイックレス");
            this.comboBox12.Items.Add("先頭へ");
            this.comboBox12.Items.Add("末尾へ");
            this.comboBox12.Items.Add("スレを閉じる");
            this.comboBox12.Items.Add("表示モード切替");
            this.comboBox12.Items.Add("表示モード切替２");
            this.comboBox12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox12.Location = new System.Drawing.Point(160, 448);
            this.comboBox12.Name = "comboBox12";
            this.comboBox12.Size = new System.Drawing.Size(200, 22);
            this.comboBox12.TabIndex = 18;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(5, 477);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(150, 20);
            this.label14.Text = "Enter２回 → ↓";
            // 
            // comboBox11
            // 
            this.comboBox11.Items.Add("（なし）");
            this.comboBox11.Items.Add("前ページ");
            this.comboBox11.Items.Add("次ページ");
            this.comboBox11.Items.Add("前レス");
            this.comboBox11.Items.Add("次レス");
            this.comboBox11.Items.Add("レス番号選択");
            this.comboBox11.Items.Add("次のお気に入り");
            this.comboBox11.Items.Add("スレ一覧へ");
            this.comboBox11.Items.Add("お気に入りへ");
            this.comboBox11.Items.Add("新着板リストへ");
            this.comboBox11.Items.Add("お気に入りスレへ");
            this.comboBox11.Items.Add("書き込み");
            this.comboBox11.Items.Add("クイックレス");
            this.comboBox11.Items.Add("先頭へ");
            this.comboBox11.Items.Add("末尾へ");
            this.comboBox11.Items.Add("スレを閉じる");
            this.comboBox11.Items.Add("表示モード切替");
            this.comboBox11.Items.Add("表示モード切替２");
            this.comboBox11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox11.Location = new System.Drawing.Point(160, 474);
            this.comboBox11.Name = "comboBox11";
            this.comboBox11.Size = new System.Drawing.Size(200, 22);
            this.comboBox11.TabIndex = 19;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(5, 503);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(150, 20);
            this.label15.Text = "Enter２回 → ←";
            // 
            // comboBox10
            // 
            this.comboBox10.Items.Add("（なし）");
            this.comboBox10.Items.Add("前ページ");
            this.comboBox10.Items.Add("次ページ");
            this.comboBox10.Items.Add("前レス");
            this.comboBox10.Items.Add("次レス");
            this.comboBox10.Items.Add("レス番号選択");
            this.comboBox10.Items.Add("次のお気に入り");
            this.comboBox10.Items.Add("スレ一覧へ");
            this.comboBox10.Items.Add("お気に入りへ");
            this.comboBox10.Items.Add("新着板リストへ");
            this.comboBox10.Items.Add("お気に入りスレへ");
            this.comboBox10.Items.Add("書き込み");
            this.comboBox10.Items.Add("クイックレス");
            this.comboBox10.Items.Add("先頭へ");
            this.comboBox10.Items.Add("末尾へ");
            this.comboBox10.Items.Add("スレを閉じる");
            this.comboBox10.Items.Add("表示モード切替");
            this.comboBox10.Items.Add("表示モード切替２");
            this.comboBox10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox10.Location = new System.Drawing.Point(160, 500);
            this.comboBox10.Name = "comboBox10";
            this.comboBox10.Size = new System.Drawing.Size(200, 22);
            this.comboBox10.TabIndex = 20;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(5, 529);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(150, 20);
            this.label16.Text = "Enter２回 → →";
            // 
            // comboBox9
            // 
            this.comboBox9.Items.Add("（なし）");
            this.comboBox9.Items.Add("前ページ");
            this.comboBox9.Items.Add("次ページ");
            this.comboBox9.Items.Add("前レス");
            this.comboBox9.Items.Add("次レス");
            this.comboBox9.Items.Add("レス番号選択");
            this.comboBox9.Items.Add("次のお気に入り");
            this.comboBox9.Items.Add("スレ一覧へ");
            this.comboBox9.Items.Add("お気に入りへ");
            this.comboBox9.Items.Add("新着板リストへ");
            this.comboBox9.Items.Add("お気に入りスレへ");
            this.comboBox9.Items.Add("書き込み");
            this.comboBox9.Items.Add("クイックレス");
            this.comboBox9.Items.Add("先頭へ");
            this.comboBox9.Items.Add("末尾へ");
            this.comboBox9.Items.Add("スレを閉じる");
            this.comboBox9.Items.Add("表示モード切替");
            this.comboBox9.Items.Add("表示モード切替２");
            this.comboBox9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox9.Location = new System.Drawing.Point(160, 526);
            this.comboBox9.Name = "comboBox9";
            this.comboBox9.Size = new System.Drawing.Size(200, 22);
            this.comboBox9.TabIndex = 21;
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label17.Location = new System.Drawing.Point(5, 552);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(440, 22);
            this.label17.Text = "ホイール・つかんでスクロール";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(5, 581);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(150, 20);
            this.label18.Text = "ホイール１回の移動量";
            // 
            // cmb37
            // 
            this.cmb37.Items.Add("1");
            this.cmb37.Items.Add("2");
            this.cmb37.Items.Add("3");
            this.cmb37.Items.Add("4");
            this.cmb37.Items.Add("5");
            this.cmb37.Items.Add("8");
            this.cmb37.Items.Add("10");
            this.cmb37.Location = new System.Drawing.Point(160, 578);
            this.cmb37.Name = "cmb37";
            this.cmb37.Size = new System.Drawing.Size(70, 22);
            this.cmb37.TabIndex = 22;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(5, 607);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(150, 20);
            this.label19.Text = "ホイールの移動単位";
            // 
            // cmb38
            // 
            this.cmb38.Items.Add("行");
            this.cmb38.Items.Add("レス");
            this.cmb38.Items.Add("ページ");
            this.cmb38.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb38.Location = new System.Drawing.Point(160, 604);
            this.cmb38.Name = "cmb38";
            this.cmb38.Size = new System.Drawing.Size(200, 22);
            this.cmb38.TabIndex = 23;
            // 
            // checkBox18
            // 
            this.checkBox18.Location = new System.Drawing.Point(5, 630);
            this.checkBox18.Name = "checkBox18";
            this.checkBox18.Size = new System.Drawing.Size(440, 22);
            this.checkBox18.TabIndex = 24;
            this.checkBox18.Text = "ホイールで先頭・末尾を越えたらスレを切り替える";
            // 
            // checkBox32
            // 
            this.checkBox32.Location = new System.Drawing.Point(5, 656);
            this.checkBox32.Name = "checkBox32";
            this.checkBox32.Size = new System.Drawing.Size(440, 22);
            this.checkBox32.TabIndex = 25;
            this.checkBox32.Text = "つかんでスクロール：左右ドラッグでページ送り";
            // 
            // checkBox33
            // 
            this.checkBox33.Location = new System.Drawing.Point(5, 682);
            this.checkBox33.Name = "checkBox33";
            this.checkBox33.Size = new System.Drawing.Size(440, 22);
            this.checkBox33.TabIndex = 26;
            this.checkBox33.Text = "つかんでスクロール：慣性を付ける";
            // 
            // ucSet07
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmb27);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.checkBox19);
            this.Controls.Add(this.checkBox12);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comboBox3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmb39);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cmb40);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cmb41);
            this.Controls.Add(this.checkBox34);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.comboBox5);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.comboBox6);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.comboBox7);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.comboBox8);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.comboBox12);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.comboBox11);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.comboBox10);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.comboBox9);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.cmb37);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.cmb38);
            this.Controls.Add(this.checkBox18);
            this.Controls.Add(this.checkBox32);
            this.Controls.Add(this.checkBox33);
            this.Name = "ucSet07";
            this.Size = new System.Drawing.Size(480, 725);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox cmb27;
        public System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        public System.Windows.Forms.CheckBox checkBox4;
        public System.Windows.Forms.CheckBox checkBox19;
        public System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.ComboBox cmb39;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.ComboBox cmb40;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.ComboBox cmb41;
        public System.Windows.Forms.CheckBox checkBox34;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.ComboBox comboBox6;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.ComboBox comboBox7;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.ComboBox comboBox8;
        private System.Windows.Forms.Label label13;
        public System.Windows.Forms.ComboBox comboBox12;
        private System.Windows.Forms.Label label14;
        public System.Windows.Forms.ComboBox comboBox11;
        private System.Windows.Forms.Label label15;
        public System.Windows.Forms.ComboBox comboBox10;
        private System.Windows.Forms.Label label16;
        public System.Windows.Forms.ComboBox comboBox9;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        public System.Windows.Forms.ComboBox cmb37;
        private System.Windows.Forms.Label label19;
        public System.Windows.Forms.ComboBox cmb38;
        public System.Windows.Forms.CheckBox checkBox18;
        public System.Windows.Forms.CheckBox checkBox32;
        public System.Windows.Forms.CheckBox checkBox33;
    }
}
