using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using WMListView;

namespace nya
{
	public class ucSet10 : UserControl
	{
        private NWW nwwL3;
        private NWW nwwL4;
        private int skmTbl;
        public object[] softKeyMenu;
        public object[] tab1M;
        private bool lv34ChgMode;
        private int lv34ChgModeSelItem;
        private int lv34ChgModeSelList;
        private int entHitCnt;
        private Timer hitEnterKeyTM;
        private int listViewEnt;

        public Dictionary<int, string> menutbl = new Dictionary<int, string>();

        private int[] DefSoftKeyMenu1 = new int[] { 4, 11, 81, 12, 9, 0, 24, 10, 20 };
        private int[] DefSoftKeyMenu2 = new int[] { 6, 23, 137, 0, 131, 39, 22, 10, 24, 20 };
        private int[] DefSoftKeyMenu3 = new int[] { 4, 19, 9, 0, 7, 10, 29, 15, 11, 58, 63, 85, 12, 24, 20 };
        private int[] DefSoftKeyMenu4 = new int[] { 4, 21, 17, 9, 8, 31, 0, 46, 7, 13, 10, 25, 11, 14, 53, 79, 12, 24, 20 };
        private int[] DefSoftKeyMenu5 = new int[] { 66, 67, 68, 143, 65, 73, 74, 62, 136, 10, 107, 108, 109, 0, 37, 24, 20 };
        private int[] DefSoftKeyMenu6 = new int[] { 120, 121, 122, 10, 24, 20 };

        public int[] softKeyMenu1 = new int[] { 4, 9, 0, 24, 10, 20 };
        public int[] softKeyMenu2 = new int[] { 6, 23, 137, 0, 131, 39, 22, 10, 24, 20 };
        public int[] softKeyMenu3 = new int[] { 4, 19, 9, 0, 7, 10, 29, 15, 11, 58, 63, 85, 12, 24, 20 };
        public int[] softKeyMenu4 = new int[] { 4, 21, 17, 9, 8, 31, 0, 46, 7, 13, 10, 25, 11, 14, 53, 79, 12, 24, 20 };
        public int[] softKeyMenu5 = new int[] { 66, 67, 68, 143, 65, 73, 74, 62, 136, 10, 107, 108, 109, 0, 37, 24, 20 };
        public int[] softKeyMenu6 = new int[] { 120, 121, 122, 10, 24, 20 };
        public int[] customKeyMenu1 = new int[0];
        public int[] customKeyMenu2 = new int[0];
        public int[] customKeyMenu3 = new int[0];
        public int[] customKeyMenu4 = new int[0];
        public int[] customKeyMenu5 = new int[0];
        public int[] customKeyMenu6 = new int[0];
        public int[] customKeyMenu7 = new int[0];
        public int[] customKeyMenu8 = new int[0];
        public int[] customKeyMenu9 = new int[0];

        private int[] tab1M1 = new int[] { 0, 10, 11, 12, 38, 39, 63, 64, 65, 1, 2, 3, 16,  86, 106, 24, 20, 4, 9, 24, 81 };
        private int[] tab1M2 = new int[] { 0, 10, 11, 12, 38, 39, 63, 64, 65, 1, 2, 3, 16,  86, 106, 24, 20, 6, 18, 24, 58, 69, 91, 131, 137, 39, 22, 88, 77 };
        private int[] tab1M3 = new int[] { 0, 10, 11, 12, 38, 39, 63, 64, 65, 1, 2, 3, 16, 86, 106, 24, 20, 4, 19, 9, 7, 15, 24, 58, 85, 38, 70, 91, 27, 29, 88 };
        private int[] tab1M4 = new int[] { 0, 10, 11, 12, 38, 39, 63, 64, 65, 1, 2, 3, 16, 86, 106, 24, 20, 4, 17, 9, 8, 60, 46, 7, 13, 59, 5, 44, 14, 53, 58, 70, 24, 75, 72, 90, 91, 21, 17, 25, 27, 31, 88, 76, 79 };
        private int[] tab1M5 = new int[] { 0, 10, 11, 12, 38, 39, 63, 64, 65, 1, 2, 3, 16, 86, 106, 24, 20, 24, 66, 67, 68, 73, 74, 62, 37, 107, 108, 109, 136, 129, 37, 143 };
        private int[] tab1M6 = new int[] { 0, 10, 11, 12, 38, 39, 63, 64, 65, 1, 2, 3, 16, 86, 106, 24, 20, 120, 121, 122 };
		private int[] tab1MM = new int [] { 0, 10, 11, 12, 1, 2, 3, 4, 5, 6, 7, 8, 9, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 27, 29, 30, 31, 38, 39, 36, 37, 44, 45, 46,
				    53, 54, 55, 56, 57, 58, 59, 60, 62, 66, 67, 68, 69, 70, 72, 63, 64, 65, 73, 74, 75, 77, 79, 85, 86, 88, 89, 90, 91, 106, 107, 108, 109, 131, 136, 137, 143 };

        private ArrayList skmBM = new ArrayList();

        public ucSet10()
        {
            InitializeComponent();

            //ComboSkipCodeStart
            nwwL3 = new NWW(listView3.Handle);
            nwwL3.MouseDoubleClick += lv3DblClk;
            nwwL4 = new NWW(listView4.Handle);
            nwwL4.MouseDoubleClick += lv4DblClk;


            listView3.Width = this.Width / 2;

            listView3.Columns[0].Width = listView3.Width - 30;
            listView4.Columns[0].Width = listView4.Width - 30;

            // タブ１
            tab1M = new object[] { tab1M1, tab1M2, tab1M3, tab1M4, tab1M5, tab1MM, tab1MM, tab1MM, tab1MM, tab1MM, tab1MM, tab1MM, tab1MM, tab1MM };

            menutbl[0] = "------------------";
            menutbl[10] = "------------------";
            menutbl[11] = "------------------";
            menutbl[12] = "------------------";
            menutbl[38] = "------------------";
            menutbl[39] = "------------------";
            menutbl[63] = "------------------";
            menutbl[64] = "------------------";
            menutbl[65] = "------------------";
            menutbl[1] = "終了";
            menutbl[2] = "閉じる";
            menutbl[3] = "設定";
            menutbl[4] = "更新";
            menutbl[5] = "履歴巡回";
            menutbl[6] = "巡回";
            menutbl[7] = "検索";
            menutbl[8] = "表示倍率変更";
            menutbl[9] = "お気に入りに追加";
            menutbl[13] = "新規検索";
            menutbl[14] = "レス投稿";
            menutbl[15] = "スレッド新規作成";
            menutbl[16] = "オン/オフライン";
            menutbl[17] = "抽出 Menu";
            menutbl[18] = "選択項目削除";
            menutbl[19] = "ソート Menu";
            menutbl[20] = "システム Menu";
            menutbl[21] = "スレッド Menu";
            menutbl[22] = "お気に入り編集 Menu";
            menutbl[23] = "全カテゴリ巡回";
            menutbl[24] = "タブ移動 Menu";
            menutbl[25] = "履歴 Menu";
            menutbl[27] = "検索履歴クリア";
            menutbl[29] = "datインポート";
            menutbl[30] = "入力欄移動 Menu";
            menutbl[31] = "レス表示切替";
            menutbl[36] = "Text View";
            menutbl[37] = "キャンセル";
            menutbl[44] = "再取得";
            menutbl[45] = "削除";
            menutbl[46] = "ジャンプ Menu";
            menutbl[53] = "クイックレス";
            menutbl[54] = "投稿";
            menutbl[55] = "レスView";
            menutbl[56] = "投稿Edit";
            menutbl[57]="閉じる";
            menutbl[58]="ログ削除";
            menutbl[59]="関連スレ検索";
            menutbl[60] = "現在の板";
            menutbl[62] = "レスアンカー";
            menutbl[66] = "コピー";
            menutbl[67] = "カット";
            menutbl[68] = "ペースト";
            menutbl[69] = "順序編集";
            menutbl[70] = "履歴クリア";
            menutbl[72] = "再表示";
            menutbl[73] = "引用";
            menutbl[74] = "レスアンカー（レス番）";
            menutbl[75] = "定期更新 Menu";
            menutbl[77] = "おきにいり削除履歴";
            menutbl[79] = "クイックレス自動OFF";
            menutbl[85] = "全ログ";
            menutbl[86]="アイコン・情報枠ON/OFF";
            menutbl[88] = "書込スレ履歴";
            menutbl[89] = "書込スレ履歴クリア";
            menutbl[90] = "お気に入りスレ";
            menutbl[91] = "プロパティ";
            menutbl[106] = "プロキシ";
            menutbl[107] = "ハンドル保存";
            menutbl[108] = "ハンドル削除";
            menutbl[109] = "ハンドル";
            menutbl[131] = "ソート Menu";
            menutbl[136] = "定型文";
            menutbl[137] = "巡回ON/OFF";
            menutbl[143] = "クリア";

            //ComboSkipCodeEnd

            softKeyMenu = new object[] { softKeyMenu1, softKeyMenu2, softKeyMenu3, softKeyMenu4, softKeyMenu5,
                customKeyMenu1, customKeyMenu2, customKeyMenu3, customKeyMenu4, customKeyMenu5, customKeyMenu6, customKeyMenu7, customKeyMenu8, customKeyMenu9 };

            init();
        }

        public void init()
        {
            softKeyMenu[0] = AppStatus.softKeyMenu1;
            softKeyMenu[1] = AppStatus.softKeyMenu2;
            softKeyMenu[2] = AppStatus.softKeyMenu3;
            softKeyMenu[3] = AppStatus.softKeyMenu4;
            softKeyMenu[4] = AppStatus.softKeyMenu5;
            softKeyMenu[5] = AppStatus.customKeyMenu1;
            softKeyMenu[6] = AppStatus.customKeyMenu2;
            softKeyMenu[7] = AppStatus.customKeyMenu3;
            softKeyMenu[8] = AppStatus.customKeyMenu4;
            softKeyMenu[9] = AppStatus.customKeyMenu5;
            softKeyMenu[10] = AppStatus.customKeyMenu6;
            softKeyMenu[11] = AppStatus.customKeyMenu7;
            softKeyMenu[12] = AppStatus.customKeyMenu8;
            softKeyMenu[13] = AppStatus.customKeyMenu9;

            comboBox24.SelectedIndex = 0;

            listView3.Width = panel5.Width / 2;

            listView3.Columns[0].Width = listView3.Width - 30;
            listView4.Columns[0].Width = listView4.Width - 30;

        }

        private void listView3_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Right)
            {
                e.Handled = true;
                lv34ChgMode = false;
                listView4.Focus();
                return;
            }
            if (e.KeyCode == Keys.Left)
            {
                e.Handled = true;
                lv34ChgMode = false;
                listView4.Focus();
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                if (this.hitEnterKeyTM == null)
                {
                    this.listViewEnt = 1;
                    this.entHitCnt = 1;
                    this.hitEnterKeyTM = new Timer();
                    this.hitEnterKeyTM.Interval = 350;
                    this.hitEnterKeyTM.Tick += this.hitEnterKey;
                    this.hitEnterKeyTM.Enabled = true;
                }
                else
                {
                    this.entHitCnt = this.entHitCnt + 1;
                }
            }
        }

        private void listView4_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Right)
            {
                e.Handled = true;
                lv34ChgMode = false;
                listView3.Focus();
                return;
            }
            if (e.KeyCode == Keys.Left)
            {
                e.Handled = true;
                lv34ChgMode = false;
                listView3.Focus();
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                if (this.hitEnterKeyTM == null)
                {
                    this.listViewEnt = 2;
                    this.entHitCnt = 1;
                    this.hitEnterKeyTM = new Timer();
                    this.hitEnterKeyTM.Interval = 350;
                    this.hitEnterKeyTM.Tick += this.hitEnterKey;
                    this.hitEnterKeyTM.Enabled = true;
                }
                else
                {
                    this.entHitCnt = this.entHitCnt + 1;

                }
                return;

            }
            if (e.KeyCode == Keys.Up) {
                if (lv34ChgMode && lv34ChgModeSelList == 2) {
                    e.Handled = true;
                    lv34ChgModeSelItem = listViewItemMove(listView4, lv34ChgModeSelItem, -1);
                    return;
                }
            }
            if (e.KeyCode == Keys.Down) {
                if (lv34ChgMode && lv34ChgModeSelList == 2) {
                    e.Handled = true;
                    lv34ChgModeSelItem = listViewItemMove(listView4, lv34ChgModeSelItem, 1);
                }
            }
        }

        //Hasp-2文字まできいて、タイマーでイベント発生させる
        private void hitEnterKey(Object sender, EventArgs e)
        {
            try
            {
                if (hitEnterKeyTM != null)
                {
                    hitEnterKeyTM.Enabled = false;
                    hitEnterKeyTM.Dispose();
                }
            }
            catch
            {
            }
            finally
            {
                hitEnterKeyTM = null;
            }
            if (this.entHitCnt == 1)
            {
                if (lv34ChgMode) {
                    lv34ChgMode = false;
                } else {
                    lv34ChgModeSelList = 0;
                    if (this.listViewEnt == 2) {
                        lv34ChgMode = true;
                        lv34ChgModeSelList = 2;
                        if (listView4.SelectedIndices.Count > 0) {
                            lv34ChgModeSelItem = listView4.SelectedIndices[0];
						}
					}
				}
            }
            else if (this.entHitCnt == 2)
            {
                lv34ChgMode = false;
                if (this.listViewEnt == 1)
                {
                    lv3DblClkM();
                }
                else if (this.listViewEnt == 2)
                {
                    lv4DblClkM();
                }
            }
            else
            {
                lv34ChgMode = false;
            }
            this.listViewEnt = 0;
            this.entHitCnt = 0;
        }

        private void listView3_LostFocus(Object sender, EventArgs e)
        {
            lv34ChgMode = false;
            this.listViewEnt = 0;
            this.entHitCnt = 0;
        }

        private void listView4_LostFocus(Object sender, EventArgs e)
        {
            lv34ChgMode = false;
            this.listViewEnt = 0;
            this.entHitCnt = 0;
        }

        private void button33_Click(Object sender, EventArgs e)
        {
            softKeyMenu[0] = DefSoftKeyMenu1;
            softKeyMenu[1] = DefSoftKeyMenu2;
            softKeyMenu[2] = DefSoftKeyMenu3;
            softKeyMenu[3] = DefSoftKeyMenu4;
            softKeyMenu[4] = DefSoftKeyMenu5;
            softKeyMenu[5] = DefSoftKeyMenu6;
            comboBox24.SelectedIndex = -1;
            comboBox24.SelectedIndex = 0;
        }

        //lvで選択項目を上下移動
        //LV,LVのヒント、移動方向(-1上,1下)
        private int listViewItemMove(ListView LV,int opos, int d)
        {
            if (LV.Items.Count <= opos || opos < 0) return opos;

#if DEBUG
            Debug.WriteLine("focused " + opos);
#endif
            ListViewItem lvi = LV.Items[opos];
            LV.Items.RemoveAt(opos);
            int pos = opos;
            if (d > 0)
            {
                pos += d;
                if (pos > LV.Items.Count)
                {
                    pos = LV.Items.Count;
                }
            }
            else
            {
                pos += d;
                if (pos <= 0)
                {
                    pos = 0;
                }
            }
            LV.Items.Insert(pos, lvi);
            int[] nt = (int[])((int[])softKeyMenu[skmTbl]).Clone(); // a copy: only OK hands the list on
            for (int i = 0, row = 0; i < nt.Length; i++)
            {
                if (menutbl.ContainsKey(nt[i])) nt[i] = (int)LV.Items[row++].Tag; // an id the list does not show keeps its place
            }
            softKeyMenu[skmTbl] = nt;
            LV.Items[pos].Selected = true;
            LV.Items[pos].Focused = true;
            LV.EnsureVisible(pos);
            return pos;
        }


        private void lv3DblClk(object sender, EventArgs e)
        {
            lv3DblClkM();
        }

        private void lv3DblClkM()
        {
            if (listView3.Items.Count > 0)
            {
                if (listView3.SelectedIndices.Count < 1)
                {
                    listView3.Focus();
                    listView3.Items[0].Selected = true;
                    listView3.EnsureVisible(0);
                }
                else
                {
                    int[] nt = new int[((int[])softKeyMenu[skmTbl]).Length + 1];
                    for (int i = 0; i < ((int[])softKeyMenu[skmTbl]).Length; i++) nt[i] = ((int[])softKeyMenu[skmTbl])[i];
                    nt[nt.Length - 1] = (int)skmBM[listView3.SelectedIndices[0]];
                    softKeyMenu[skmTbl] = nt;
                    setList((int[])tab1M[skmTbl], (int[])softKeyMenu[skmTbl]);
                    listView4.Items[listView4.Items.Count - 1].Focused = true;
                    listView4.EnsureVisible(listView4.Items.Count - 1);
                }
            }
        }

        private void lv4DblClk(object sender, EventArgs e)
        {
            lv4DblClkM();
        }

        private void lv4DblClkM()
        {
            if (listView4.Items.Count > 0)
            {
                if (listView4.SelectedIndices.Count < 1)
                {
                    listView4.Focus();
                    listView4.Items[0].Selected = true;
                    listView4.EnsureVisible(0);
                }
                else
                {
                    int selItem = listView4.SelectedIndices[0];
                    int[] nt = new int[((int[])softKeyMenu[skmTbl]).Length - 1];
                    int pos = 0, row = 0;
                    for (int i = 0; i < ((int[])softKeyMenu[skmTbl]).Length; i++)
                    {
                        if (!menutbl.ContainsKey(((int[])softKeyMenu[skmTbl])[i]) || row++ != selItem) // rows are the ids the list shows
                        {
                            nt[pos] = ((int[])softKeyMenu[skmTbl])[i];
                            pos++;
                        }
                    }
                    softKeyMenu[skmTbl] = nt;
                    setList((int[])tab1M[skmTbl], (int[])softKeyMenu[skmTbl]);
                    selItem--;
                    if (selItem >= listView4.Items.Count) selItem = listView4.Items.Count - 1;
                    if (selItem >= 0)
                    {
                        listView4.Items[selItem].Focused = true;
                        listView4.EnsureVisible(selItem);
                    }
                }
            }
        }

        private void comboBox24_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboBox24.SelectedIndex)
            {
                case 0:
                    skmTbl = 0;
                    setList((int[])tab1M[0], (int[])softKeyMenu[skmTbl]);
                    break;
                case 1:
                    skmTbl = 1;
                    setList((int[])tab1M[1], (int[])softKeyMenu[skmTbl]);
                    break;
                case 2:
                    skmTbl = 2;
                    setList((int[])tab1M[2], (int[])softKeyMenu[skmTbl]);
                    break;
                case 3:
                    skmTbl = 3;
                    setList((int[])tab1M[3], (int[])softKeyMenu[skmTbl]);
                    break;
                case 4:
                    skmTbl = 4;
                    setList((int[])tab1M[4], (int[])softKeyMenu[skmTbl]);
                    break;
                case 5:
                    skmTbl = 5;
                    setList((int[])tab1M[5], (int[])softKeyMenu[skmTbl]);
                    break;
                case 6:
                    skmTbl = 6;
                    setList((int[])tab1M[6], (int[])softKeyMenu[skmTbl]);
                    break;
                case 7:
                    skmTbl = 7;
                    setList((int[])tab1M[7], (int[])softKeyMenu[skmTbl]);
                    break;
                case 8:
                    skmTbl = 8;
                    setList((int[])tab1M[8], (int[])softKeyMenu[skmTbl]);
                    break;
                case 9:
                    skmTbl = 9;
                    setList((int[])tab1M[9], (int[])softKeyMenu[skmTbl]);
                    break;
                case 10:
                    skmTbl = 10;
                    setList((int[])tab1M[10], (int[])softKeyMenu[skmTbl]);
                    break;
                case 11:
                    skmTbl = 11;
                    setList((int[])tab1M[11], (int[])softKeyMenu[skmTbl]);
                    break;
                case 12:
                    skmTbl = 12;
                    setList((int[])tab1M[12], (int[])softKeyMenu[skmTbl]);
                    break;
                case 13:
                    skmTbl = 13;
                    setList((int[])tab1M[13], (int[])softKeyMenu[skmTbl]);
                    break;
            }
            listView3.Focus();
        }

        private void setList(int[] tbl, int[] tbl2)
        {
            ListViewItem lvi;
            Dictionary<int, int> ois = new Dictionary<int, int>();
            listView3.Items.Clear();
            listView4.Items.Clear();
            skmBM.Clear();
            foreach (int id in tbl2)
            {
                if (menutbl.ContainsKey(id))
                {
                    lvi = new ListViewItem(menutbl[id]);
                    lvi.Tag = id;
                    ois[id] = 0;
                    listView4.Items.Add(lvi);
                }
            }
            foreach (int id in tbl)
            {
                if (!ois.ContainsKey(id))
                {
                    if (menutbl.ContainsKey(id))
                    {
                        lvi = new ListViewItem(menutbl[id]);
                        lvi.Tag = id;
                        skmBM.Add(id);
                        listView3.Items.Add(lvi);
                    }
                }
            }
        }

        private void ucSet10_Resize(Object sender, EventArgs e)
        {
            listView3.Width = this.Width / 2;

            listView3.Columns[0].Width = listView3.Width - 30;
            listView4.Columns[0].Width = listView4.Width - 30;
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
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
            this.listView4 = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.listView3 = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.panel5 = new System.Windows.Forms.Panel();
            this.comboBox24 = new System.Windows.Forms.ComboBox();
            this.button33 = new System.Windows.Forms.Button();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView4
            // 
            this.listView4.Columns.Add(this.columnHeader5);
            this.listView4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView4.FullRowSelect = true;
            this.listView4.Location = new System.Drawing.Point(238, 0);
            this.listView4.Name = "listView4";
            this.listView4.Size = new System.Drawing.Size(242, 669);
            this.listView4.TabIndex = 5;
            this.listView4.View = System.Windows.Forms.View.Details;
            this.listView4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView4_KeyDown);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "メニュー表示項目";
            this.columnHeader5.Width = 218;
            // 
            // listView3
            // 
            this.listView3.Columns.Add(this.columnHeader4);
            this.listView3.Dock = System.Windows.Forms.DockStyle.Left;
            this.listView3.FullRowSelect = true;
            this.listView3.Location = new System.Drawing.Point(0, 0);
            this.listView3.Name = "listView3";
            this.listView3.Size = new System.Drawing.Size(238, 669);
            this.listView3.TabIndex = 4;
            this.listView3.View = System.Windows.Forms.View.Details;
            this.listView3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView3_KeyDown);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "項目";
            this.columnHeader4.Width = 212;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.comboBox24);
            this.panel5.Controls.Add(this.button33);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 669);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(480, 56);
            // 
            // comboBox24
            // 
            this.comboBox24.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox24.Items.Add("カテゴリ・板");
            this.comboBox24.Items.Add("おきにいり");
            this.comboBox24.Items.Add("スレ一覧");
            this.comboBox24.Items.Add("レスView");
            this.comboBox24.Items.Add("書き込み");
            this.comboBox24.Items.Add("メニュー１");
            this.comboBox24.Items.Add("メニュー２");
            this.comboBox24.Items.Add("メニュー３");
            this.comboBox24.Items.Add("メニュー４");
            this.comboBox24.Items.Add("メニュー５");
            this.comboBox24.Items.Add("メニュー６");
            this.comboBox24.Items.Add("メニュー７");
            this.comboBox24.Items.Add("メニュー８");
            this.comboBox24.Items.Add("メニュー９");
            this.comboBox24.Location = new System.Drawing.Point(4, 6);
            this.comboBox24.Name = "comboBox24";
            this.comboBox24.Size = new System.Drawing.Size(469, 22);
            this.comboBox24.TabIndex = 29;
            this.comboBox24.SelectedIndexChanged += new System.EventHandler(this.comboBox24_SelectedIndexChanged);
            // 
            // button33
            // 
            this.button33.Location = new System.Drawing.Point(5, 33);
            this.button33.Name = "button33";
            this.button33.Size = new System.Drawing.Size(65, 20);
            this.button33.TabIndex = 8;
            this.button33.Text = "デフォルト";
            this.button33.Click += new System.EventHandler(this.button33_Click);
            // 
            // ucSet10
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.listView4);
            this.Controls.Add(this.listView3);
            this.Controls.Add(this.panel5);
            this.Name = "ucSet10";
            this.Size = new System.Drawing.Size(480, 725);
            this.Resize += new System.EventHandler(this.ucSet10_Resize);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listView4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ListView listView3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Panel panel5;
        public System.Windows.Forms.ComboBox comboBox24;
        private System.Windows.Forms.Button button33;
    }
}
