/*
 * Turns an array of numeric menu ids into Windows CE menu items for the main form. setMenuItemM
 * walks the ids in order and builds one MenuItem for each id it recognises. Each item gets a
 * label, sometimes a suffix from getShortcutKey, usually a Click handler pointing at a Form1
 * method, and sometimes nested submenus. The finished item goes either into a supplied ContextMenu
 * or under a new parent item that the method returns. Some items are also appended to the shared
 * lists menuItemSwitchTbl and menuItemContentsChgTbl, which grow with every call. Many commands
 * are wired to more than one id, so the same action can appear in several menus.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

using ICSharpCode.SharpZipLib.Zip;




namespace nya

{
    /// <summary>
    /// Form1 の概要の説明です。
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds menu entries for each id in mentTbl_, keeping the array order as menu order. When
        /// CTM is null, every entry goes under a new parent MenuItem, and that parent is returned.
        /// Otherwise entries are appended to CTM.MenuItems and the method returns null. menuNo_FS_
        /// is not used here except as the second argument of every getShortcutKey call. Example:
        /// mentTbl_ {4, 0, 1} with CTM null returns a parent holding 更新, a separator and 終了, in
        /// that order. A null mentTbl_ throws at the foreach. An empty one returns an empty parent,
        /// or leaves CTM unchanged.
        /// </summary>
        private System.Windows.Forms.MenuItem setMenuItemM(
            int[] mentTbl_, System.Windows.Forms.ContextMenu CTM,
            int menuNo_FS_)
        {

            // Stays null whenever a ContextMenu is supplied, so in that mode the final return
            // hands back null rather than a menu.
            MenuItem returnMenuItem = null;
            // Whether CTM is null decides the whole mode: checked here to create the holder, and
            // again after each id to pick where the item is attached.
            if (CTM == null)
            {
                // This parent item has no text or handler of its own; it only collects the built
                // entries, so the caller can nest it or add its children elsewhere.
                returnMenuItem = new MenuItem();
            }

            // These three variables are reused for every item built. Once an item has been added
            // to its parent collection, the variable can be overwritten safely, because the parent
            // keeps the item.
            MenuItem newItem, newItem2, newItem3;
            // Duplicate ids are not filtered. Each occurrence builds a fresh item with its own
            // handler subscription, and any registration in menuItemSwitchTbl happens once per
            // occurrence.
            foreach (int i_ in mentTbl_)
            {
                // A new MenuItem is made before the id is checked. Unknown ids fall to the default
                // case, which drops it.
                newItem = new MenuItem();
                // Ids do not follow a numeric order or grouping. Several ids build identical
                // items, for example 54 and 95, or 66 and 98, so different menu tables can ask for
                // the same command.
                switch (i_)
                {
                    // Ids 0, 10, 11, 12, 38, 39, 63, 64, 65, 105, 92, 93, 94, 33, 34 and 35 all
                    // produce the same item: Text "-", which a WinForms MenuItem shows as a
                    // separator bar. No handler is attached.
                    case 0:
                        newItem.Text = "-";
                        break;
                    case 10:
                        newItem.Text = "-";
                        break;
                    case 11:
                        newItem.Text = "-";
                        break;
                    case 12:
                        newItem.Text = "-";
                        break;
                    case 38:
                        newItem.Text = "-";
                        break;
                    case 39:
                        newItem.Text = "-";
                        break;
                    case 63:
                        newItem.Text = "-";
                        break;
                    case 64:
                        newItem.Text = "-";
                        break;
                    case 65:
                        newItem.Text = "-";
                        break;
                    case 105:
                        newItem.Text = "-";
                        break;//スレ開いてるメニュー
                    case 92:
                        newItem.Text = "-";
                        break;
                    case 93:
                        newItem.Text = "-";
                        break;//スレメニュー
                    case 94:
                        newItem.Text = "-";
                        break;
                    case 33:
                        newItem.Text = "-";
                        break;
                    case 34:
                        newItem.Text = "-";
                        break;
                    case 35:
                        newItem.Text = "-";
                        break;


                    // Exit command. The same handler and the same shortcut key number 99 are also
                    // used for the last entry of the システム submenu built under id 20.
                    case 1:
                        newItem.Click += new EventHandler(programEnd);
                        // getShortcutKey's result is concatenated to the label. Whatever it
                        // returns for key number 99 and this menuNo_FS_ therefore becomes part of
                        // the visible text.
                        newItem.Text = "終了" + getShortcutKey(99, menuNo_FS_);//設定カスタム必須メニュー
                        break;


                    // Settings command. The システム submenu under id 20 builds an identical item with
                    // the same handler and key number 31.
                    case 3:
                        newItem.Click += new EventHandler(setting);
                        newItem.Text = "設定" + getShortcutKey(31, menuNo_FS_);//設定カスタム必須メニュー
                        break;
                    // Closes the response view. The スレッド submenu under id 21 repeats it with the
                    // same handler and key number 43.
                    case 2:
                        newItem.Click += new EventHandler(resViewClose);
                        newItem.Text = "閉じる" + getShortcutKey(43, menuNo_FS_);//レスビューカスタム必須メニュー
                        break;
                    // Refresh command, with shortcut key number 11.
                    case 4:
                        newItem.Click += new EventHandler(koushinn);
                        newItem.Text = "更新" + getShortcutKey(11, menuNo_FS_);//📖
                        break;
                    // History patrol. Ids 25 (inside the 履歴 submenu) and 115 use key number 14 as
                    // well; 115 has a different handler.
                    case 5:
                        newItem.Click += new EventHandler(historyCir);
                        newItem.Text = "履歴巡回" + getShortcutKey(14, menuNo_FS_);
                        break;
                    // Patrol command, with shortcut key number 12.
                    case 6:
                        newItem.Click += new EventHandler(jyunnkai);
                        newItem.Text = "巡回" + getShortcutKey(12, menuNo_FS_);
                        break;
                    // Search uses key number 41. The separate 新規検索 item under id 13 has its own
                    // handler and key number 42.
                    case 7:
                        newItem.Click += new EventHandler(search);
                        newItem.Text = "検索" + getShortcutKey(41, menuNo_FS_);
                        break;
                    // Changes the display magnification, with key number 44.
                    case 8:
                        newItem.Click += new EventHandler(chgViewMode);
                        newItem.Text = "表示倍率変更" + getShortcutKey(44, menuNo_FS_);//レスビューカスタム必須メニュー
                        break;
                    // Adds to favourites, with key number 22.
                    case 9:
                        newItem.Click += new EventHandler(okiniiriADD);
                        newItem.Text = "お気に入りに追加" + getShortcutKey(22, menuNo_FS_);//📖
                        break;
                    case 13:
                        newItem.Click += new EventHandler(newSearch);
                        newItem.Text = "新規検索" + getShortcutKey(42, menuNo_FS_);
                        break;
                    // Opens the posting tab, with key number 61.
                    case 14:
                        newItem.Click += new EventHandler(write2chTab);
                        newItem.Text = "レス投稿" + getShortcutKey(61, menuNo_FS_);//レスビューカスタム必須メニュー
                        break;
                    // Uses the same write2chTab handler as id 14 but shows a different label and
                    // no shortcut. The two clicks differ only in which item is the sender.
                    case 15:
                        newItem.Click += new EventHandler(write2chTab);
                        newItem.Text = "スレッド新規作成";
                        break;//報告レス集などは除外

                    // Online/offline toggle. Besides being added to its parent, the item is
                    // registered in slot 0 of menuItemSwitchTbl.
                    case 16:
                        newItem.Click += new EventHandler(pictureBox3_Click);
                        newItem.Text = "オン/オフライン" + getShortcutKey(IMECMODE_CHARCODE, menuNo_FS_);
                        // Slot 0 also receives the online/offline item built inside the システム
                        // submenu (id 20). Every call that builds either id adds another entry,
                        // and nothing in this method ever removes one.
                        menuItemSwitchTbl[0].Add(newItem);
                        break; //オン/オフライン切替

                    //抽出
                    case 17:
                        // 抽出 carries no Click handler of its own; clicking it only opens the five
                        // filter commands attached below it.
                        newItem.Text = "抽出" + getShortcutKey(46, menuNo_FS_);//スレビューカスタム
                        // Each child reuses newItem2. The order of the Add calls below sets the
                        // order in which the five filters appear.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(linkDistiller);
                        newItem2.Text = "レス・Httpリンク";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(textDistiller);
                        newItem2.Text = "テキスト";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(idDistiller);
                        newItem2.Text = "ID";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(resnumDistiller);
                        newItem2.Text = "被アンカーレス";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(blnumResDistiller);
                        newItem2.Text = "引用";
                        newItem.MenuItems.Add(newItem2);

                        // After this break, the parent item with its five children is attached in
                        // the shared step that follows the switch.
                        break;

                    // Deletes selected entries, with no shortcut suffix.
                    case 18:
                        newItem.Click += new EventHandler(menuItem1_Click);
                        newItem.Text = "選択項目削除";
                        break;//スレタブリストカスタム

                    //案内板年齢制限メニュー
                    case 19:
                        // The sort parent has no handler itself, only the shortcut suffix for key
                        // number 81. Its eight children each call their own listSort method.
                        newItem.Text = "ソート" + getShortcutKey(81, menuNo_FS_);
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(listSort1);
                        newItem2.Text = "番号順";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(listSort2);
                        newItem2.Text = "レス数順";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(listSort3);
                        newItem2.Text = "取得レス数順";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(listSort4);
                        newItem2.Text = "取得レス順";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(listSort5);
                        newItem2.Text = "勢い";
                        newItem.MenuItems.Add(newItem2);

                        // This label is wired to listSort7, not listSort6. Each child's handler is
                        // named explicitly, so reordering these blocks changes only the display
                        // order.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(listSort7);
                        newItem2.Text = "新着スレ順";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(listSort8);
                        newItem2.Text = "未読レス数順";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(listSort9);
                        newItem2.Text = "既得新着レス数順";
                        newItem.MenuItems.Add(newItem2);


                        break;
                    // System submenu with 22 children, four of them separators. It collects
                    // toggles, settings, external app launches and connection control under one
                    // parent without a handler.
                    case 20:
                        newItem.Text = "システム";


                        // This online/offline entry matches the one under id 16 (same handler,
                        // same key), and it also goes into menuItemSwitchTbl slot 0.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(pictureBox3_Click);
                        newItem2.Text = "オン/オフライン" + getShortcutKey(IMECMODE_CHARCODE, menuNo_FS_); //システム
                        menuItemSwitchTbl[0].Add(newItem2);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(SelProxy);
                        newItem2.Text = "プロキシ";//システム
                        newItem.MenuItems.Add(newItem2);

                        // Toggle for ●. It is registered in slot 1 of menuItemSwitchTbl, the same
                        // slot id 129 uses for its item with the same handler.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(w2cDolibOnOff);
                        newItem2.Text = "●使用ON/OFF";
                        newItem.MenuItems.Add(newItem2);
                        menuItemSwitchTbl[1].Add(newItem2);

                        // A separator inside a submenu works the same way as at top level: Text
                        // "-" and no handler.
                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);

                        // AA toggle, with key number 93, registered in menuItemSwitchTbl slot 2.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(AA_OnOff);
                        newItem2.Text = "AA ON/OFF" + getShortcutKey(93, menuNo_FS_); //システム
                        newItem.MenuItems.Add(newItem2);
                        menuItemSwitchTbl[2].Add(newItem2);

                        // Reduced AA display toggle, with key number 96, in menuItemSwitchTbl slot
                        // 3.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(chgReduceAAMode);
                        newItem2.Text = "AA縮小表示 ON/OFF" + getShortcutKey(96, menuNo_FS_);//システム
                        newItem.MenuItems.Add(newItem2);
                        menuItemSwitchTbl[3].Add(newItem2);


                        // AA reverse toggle. It goes into menuItemSwitchTbl slot 8 and gets no
                        // shortcut suffix.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(chgReverseAA);
                        newItem2.Text = "AA反転 ON/OFF";//システム
                        newItem.MenuItems.Add(newItem2);
                        menuItemSwitchTbl[8].Add(newItem2);

                        // Toggle registered in menuItemSwitchTbl slot 4, with key number 94.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(businessMode_OnOff);
                        newItem2.Text = "マナーモードON/OFF" + getShortcutKey(94, menuNo_FS_); //システム
                        newItem.MenuItems.Add(newItem2);
                        menuItemSwitchTbl[4].Add(newItem2);



                        // Icon/info panel toggle, with key number 90. Unlike the neighbouring
                        // toggles it is not put in any menuItemSwitchTbl slot; id 86 builds the
                        // same item at top level.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(IconInfoOnOff);
                        newItem2.Text = "アイコン・情報枠ON/OFF" + getShortcutKey(90, menuNo_FS_); //システム
                        newItem.MenuItems.Add(newItem2);


                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(setting);
                        newItem2.Text = "設定" + getShortcutKey(31, menuNo_FS_); //システム
                        newItem.MenuItems.Add(newItem2);


                        // Runs nyaVersionCopy; the label is a fixed string with no shortcut
                        // suffix.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(nyaVersionCopy);
                        newItem2.Text = "ﾆｬｰ Version"; //システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(showSysLog);
                        newItem2.Text = "接続ログ表示";//システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);

                        // App1 and App2 launch entries, with key numbers 73 and 74, each wired to
                        // its own handler.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(runProcApp1);
                        newItem2.Text = "App1実行" + getShortcutKey(73, menuNo_FS_); //システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(runProcApp2);
                        newItem2.Text = "App2実行" + getShortcutKey(74, menuNo_FS_); //システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);

                        // The update, cache clear, 取得中止 and 強制切断 entries have no shortcut suffix.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(nyaUpdate);
                        newItem2.Text = "アップデート"; //システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(imgCacheClear);
                        newItem2.Text = "画像キャッシュメモリクリア"; //システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(ConnectionEnd);
                        newItem2.Text = "取得中止";//システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(CutConnection);
                        newItem2.Text = "強制切断";//システム
                        newItem.MenuItems.Add(newItem2);

                        // Second exit entry; it duplicates id 1, including key number 99.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(programEnd);
                        newItem2.Text = "終了" + getShortcutKey(99, menuNo_FS_);//設定カスタム必須メニュー
                        newItem.MenuItems.Add(newItem2);
                        
                        break;


                    // Thread submenu. Two of its children, 定期更新 and 自動スクロール速度, have menus of their
                    // own, so this case builds three levels of items.
                    case 21:
                        newItem.Text = "スレッド";//スレビューメニュー


                        // Re-fetch, with key number 17. Id 44 builds the same command at top
                        // level.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(saisyutoku);
                        newItem2.Text = "再取得" + getShortcutKey(17, menuNo_FS_);//スレッドメニュー 📖
                        newItem.MenuItems.Add(newItem2);


                        // This middle-level item gets its nine children, built through newItem3,
                        // before it is added to the thread submenu. Creating the whole branch
                        // first and attaching it afterwards gives the same result.
                        newItem2 = new MenuItem();
                        newItem2.Text = "定期更新" + getShortcutKey(84, menuNo_FS_);

                        // Each interval has its own AutoReload handler, from 5 to 120 minutes. The
                        // labels and the handlers must be kept in step if either is changed.
                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(AutoReload005);
                        newItem3.Text = "5分";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(AutoReload010);
                        newItem3.Text = "10分";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(AutoReload015);
                        newItem3.Text = "15分";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(AutoReload030);
                        newItem3.Text = "30分";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(AutoReload060);
                        newItem3.Text = "60分";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(AutoReload090);
                        newItem3.Text = "90分";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(AutoReload120);
                        newItem3.Text = "120分";
                        newItem2.MenuItems.Add(newItem3);

                        // The separator before the stop entry exists only in this nested copy; the
                        // top-level version under id 75 has none.
                        newItem3 = new MenuItem();
                        newItem3.Text = "-";//システム
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(AutoReloadStop);
                        newItem3.Text = "停止（終了）";
                        newItem2.MenuItems.Add(newItem3);

                        // Attaches the finished auto-reload branch as the second child of the
                        // thread submenu.
                        newItem.MenuItems.Add(newItem2);



                        // Live mode toggle, with key number 37, registered in menuItemSwitchTbl
                        // slot 5.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(liveViewOnOff);
                        newItem2.Text = "実況モードON/OFF" + getShortcutKey(37, menuNo_FS_);//スレッドメニュー 📖
                        newItem.MenuItems.Add(newItem2);
                        menuItemSwitchTbl[5].Add(newItem2);

                        // Scroll-speed parent. Its first child opens the speed panel (key number
                        // 38); the last stores the current value as the default.
                        newItem2 = new MenuItem();
                        newItem2.Text = "自動スクロール速度";

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(autoScrollSpeedAcceleratorPanelOnOff);
                        newItem3.Text = "自動スクロール速度設定" + getShortcutKey(38, menuNo_FS_);
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Text = "-";//システム
                        newItem2.MenuItems.Add(newItem3);

                        // All eleven speed entries share setAutoScrollSpeed and no other field.
                        // Their Text, 1 through 20 including 2.5 and 3.5, is the only thing that
                        // tells them apart.
                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(setAutoScrollSpeed);
                        newItem3.Text = "1";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(setAutoScrollSpeed);
                        newItem3.Text = "2";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(setAutoScrollSpeed);
                        newItem3.Text = "2.5";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(setAutoScrollSpeed);
                        newItem3.Text = "3";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(setAutoScrollSpeed);
                        newItem3.Text = "3.5";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(setAutoScrollSpeed);
                        newItem3.Text = "4";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(setAutoScrollSpeed);
                        newItem3.Text = "5";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(setAutoScrollSpeed);
                        newItem3.Text = "7";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(setAutoScrollSpeed);
                        newItem3.Text = "10";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(setAutoScrollSpeed);
                        newItem3.Text = "15";
                        newItem2.MenuItems.Add(newItem3);

                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(setAutoScrollSpeed);
                        newItem3.Text = "20";
                        newItem2.MenuItems.Add(newItem3);


                        newItem3 = new MenuItem();
                        newItem3.Text = "-";//システム
                        newItem2.MenuItems.Add(newItem3);

                        // Saves the current speed as the default, through autoScrollSpeedDefSet.
                        newItem3 = new MenuItem();
                        newItem3.Click += new EventHandler(autoScrollSpeedDefSet);
                        newItem3.Text = "現在の値をデフォルト設定にする";
                        newItem2.MenuItems.Add(newItem3);

                        // Adds the complete scroll-speed branch (15 children, separators included)
                        // to the thread submenu.
                        newItem.MenuItems.Add(newItem2);


                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);

                        // Close entry, a copy of id 2 with key number 43.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(resViewClose);
                        newItem2.Text = "閉じる" + getShortcutKey(43, menuNo_FS_);//レスビューカスタム必須メニュー
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);






                        // Redisplay, with key number 18. The top-level id 72 builds the same
                        // command without a suffix.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(retypeset);
                        newItem2.Text = "再表示" + getShortcutKey(18, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);


                        // Same handler as top-level id 60, and no shortcut.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(boardNV);
                        newItem2.Text = "現在の板";
                        newItem.MenuItems.Add(newItem2);


                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(relativeTopi);
                        newItem2.Text = "関連スレ検索";//📖
                        newItem.MenuItems.Add(newItem2);


                        // Copies the thread URL and the thread title to the clipboard, through
                        // separate handlers.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(clipboardCopySureURL);
                        newItem2.Text = "スレURLコピー";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(clipboardCopySureTitle);
                        newItem2.Text = "スレタイトルコピー";
                        newItem.MenuItems.Add(newItem2);


                        // Opens a thread from a URL the user enters, through the openURL handler.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(openURL);
                        newItem2.Text = "urlを指定してスレを開く";
                        newItem.MenuItems.Add(newItem2);


                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(viewProperty);
                        newItem2.Text = "プロパティ";//システム
                        newItem.MenuItems.Add(newItem2);



                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);



                        // Two cache commands: imgCacheClear (also in the システム submenu, there
                        // labelled クリア) and imgCacheFileClear, which appears only here.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(imgCacheClear);
                        newItem2.Text = "画像キャッシュメモリ削除"; //システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(imgCacheFileClear);
                        newItem2.Text = "画像キャッシュファイル削除"; //システム
                        newItem.MenuItems.Add(newItem2);



                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);


                        // Deletes the log, with key number 26. Top-level id 58 uses the same
                        // handler with no suffix.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(deleteLog);
                        newItem2.Text = "ログ削除" + getShortcutKey(26, menuNo_FS_);//スレビューカスタムメニュー
                        newItem.MenuItems.Add(newItem2);



                        break;
                    // Favourites edit submenu with 11 children. 順序編集 shares its handler with
                    // top-level id 69.
                    case 22:
                        newItem.Text = "編集";//お気に入りのメニュー
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(okiniChgOrdMode);
                        newItem2.Text = "順序編集";//項目メニューも同様
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(okiniiriCateMOV);
                        newItem2.Text = "カテゴリ移動";
                        newItem.MenuItems.Add(newItem2);

                        // Separators split the submenu into four groups: ordering and moving, item
                        // deletion, URL repair, and category operations.
                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(okiniiriDelMode);
                        newItem2.Text = "項目削除";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(okiniiriRecoveryURL);
                        newItem2.Text = "url修復";
                        newItem.MenuItems.Add(newItem2);


                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(okiniiriCateJyunkaiOnOff);
                        newItem2.Text = "選択カテゴリ巡回ON/OFF";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(okiniiriCateCreate);
                        newItem2.Text = "カテゴリ新規作成";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(okiniiriCateChgName);
                        newItem2.Text = "現カテゴリ名変更";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(okiniiriCateDelete);
                        newItem2.Text = "現カテゴリ削除";
                        newItem.MenuItems.Add(newItem2);

                        break;
                    // Runs okiniJyunnkaiALL directly; the item has no submenu.
                    case 23:
                        newItem.Click += new EventHandler(okiniJyunnkaiALL);
                        newItem.Text = "全カテゴリ巡回";
                        break;//お気に入りループカスタム
                    // Tab navigation submenu. The five tabs use key numbers 1 to 5 in the order
                    // they are added.
                    case 24:
                        newItem.Text = "タブ移動";
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveTabB);
                        newItem2.Text = "板一覧" + getShortcutKey(1, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveTabO);
                        newItem2.Text = "お気に入り" + getShortcutKey(2, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveTabS);
                        newItem2.Text = "スレ一覧" + getShortcutKey(3, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveTabV);
                        newItem2.Text = "レスView" + getShortcutKey(4, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveTabW);
                        newItem2.Text = "書き込み" + getShortcutKey(5, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        break;
                    // History submenu with 10 children. Top-level ids 5, 70, 88, 89 and 76 build
                    // the same commands on their own, with shortcut suffixes on ids 5 (14) and 70
                    // (VK_KANA) only.
                    case 25:
                        newItem.Text = "履歴";
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(historyCir);
                        newItem2.Text = "履歴巡回" + getShortcutKey(14, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);

                        // History tab toggle, with key number 75. It is not registered in
                        // menuItemSwitchTbl.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(HisTabOnOff);
                        newItem2.Text = "履歴タブON/OFF" + getShortcutKey(75, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);


                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(ClearHistoryList);
                        newItem2.Text = "履歴クリア";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);

                        // 書込スレ履歴 opens through ciewHistoryCTM3, and Closeスレ履歴 below through
                        // ciewHistoryCTM4. Each is a separate handler.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(ciewHistoryCTM3);
                        newItem2.Text = "書込スレ履歴";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(writeHistoryClear);
                        newItem2.Text = "書込スレ履歴クリア";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Text = "-";//システム
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(ciewHistoryCTM4);
                        newItem2.Text = "Closeスレ履歴";
                        newItem.MenuItems.Add(newItem2);

                        break;
                    // Single item that clears the search history.
                    case 27:
                        newItem.Click += new EventHandler(ClearSearchHistory);
                        newItem.Text = "検索履歴クリア";
                        break;//新規検索メニューカスタム
                    // Single item that starts DAT import through importDAT.
                    case 29:
                        newItem.Click += new EventHandler(importDAT);
                        newItem.Text = "datインポート";
                        break;
                    // Parent that moves focus between the posting form fields. None of the five
                    // children has a shortcut suffix.
                    case 30:
                        newItem.Text = "入力欄移動";
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(w2chMT);
                        newItem2.Text = "タイトル";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(w2chMN);
                        newItem2.Text = "名前";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(w2chMM);
                        newItem2.Text = "メール";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(w2chMC);
                        newItem2.Text = "内容";
                        newItem.MenuItems.Add(newItem2);

                        // sage toggle, registered in menuItemSwitchTbl slot 6.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(w2chMS);
                        newItem2.Text = "sage (on/off)";//writeカスタムメニュー
                        newItem.MenuItems.Add(newItem2);
                        menuItemSwitchTbl[6].Add(newItem2);

                        break;//書き込みメニューカテゴリ

                    // Switches the response display mode, with key number 95.
                    case 31:
                        newItem.Click += new EventHandler(chgResViewMode);
                        newItem.Text = "レス表示切替" + getShortcutKey(95, menuNo_FS_);
                        break;

                    // Labelled Text View but wired to linkDistiller, the same handler as the first
                    // 抽出 child under id 17.
                    case 36:
                        newItem.Click += new EventHandler(linkDistiller);
                        newItem.Text = "Text View";
                        break;//テキストビュー関連

                    // Ids 37 and 40 build single items for moveTabCancel and moveMainTabF.
                    case 37:
                        newItem.Click += new EventHandler(moveTabCancel);
                        newItem.Text = "キャンセル";
                        break;//書き込みメニュー閉じない

                    case 40:
                        newItem.Click += new EventHandler(moveMainTabF);
                        newItem.Text = "タブ移動";
                        break;//書き込みメニュー閉じない

                    // Top-level re-fetch, with key number 17 as in the thread submenu.
                    case 44:
                        newItem.Click += new EventHandler(saisyutoku);
                        newItem.Text = "再取得" + getShortcutKey(17, menuNo_FS_);
                        break;//ビュー再取得メニュー

                    // Gets a label but no Click handler, so clicking it does nothing unless code
                    // elsewhere attaches one.
                    case 45:
                        newItem.Text = "削除";
                        break;

                    // Jump parent, with key number 83. Six children have shortcuts (50, 55, 56,
                    // 52, 51, 57); 戻る has none.
                    case 46:
                        newItem.Text = "ジャンプ" + getShortcutKey(83, menuNo_FS_);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveCursorRP);
                        newItem2.Text = "未読" + getShortcutKey(50, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveCursorT);
                        newItem2.Text = "先頭" + getShortcutKey(55, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveCursorB);
                        newItem2.Text = "末尾" + getShortcutKey(56, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveCursorPU);
                        newItem2.Text = "前レス" + getShortcutKey(52, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveCursorPD);
                        newItem2.Text = "次レス" + getShortcutKey(51, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveCursorNUM);
                        newItem2.Text = "番号指定" + getShortcutKey(57, menuNo_FS_);
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(moveCursorBK);
                        newItem2.Text = "戻る";
                        newItem.MenuItems.Add(newItem2);
                        break;

                    // Same handler as the 未読 jump entry, with its own label and no shortcut.
                    case 47:
                        newItem.Click += new EventHandler(moveCursorRP);
                        newItem.Text = "未読レスに移動";
                        break;

                    // Quick-response entry with key number 66. Id 78 builds the same command
                    // without a suffix.
                    case 53:
                        newItem.Click += new EventHandler(w2chQRes);
                        newItem.Text = "クイックレス" + getShortcutKey(66, menuNo_FS_);
                        break;

                    // Post entry that also goes into menuItemContentsChgTbl slot 0. Id 95 builds
                    // an identical item and registers it in the same slot.
                    case 54:
                        newItem.Click += new EventHandler(w2chQResW);
                        newItem.Text = "投稿";
                        menuItemContentsChgTbl[0].Add(newItem);
                        break;



                    // Ids 55, 56 and 57 mirror ids 96, 97 and 104: same handlers, same labels.
                    case 55:
                        newItem.Click += new EventHandler(w2chQResV);
                        newItem.Text = "レスView";
                        break;
                    case 56:
                        newItem.Click += new EventHandler(w2chQResE);
                        newItem.Text = "投稿Edit";
                        break;
                    case 57:
                        newItem.Click += new EventHandler(w2chQResC);
                        newItem.Text = "閉じる";
                        break;


                    // Log delete without a shortcut suffix; the thread submenu version has key
                    // number 26.
                    case 58:
                        newItem.Click += new EventHandler(deleteLog);
                        newItem.Text = "ログ削除";
                        break;

                    case 59:
                        newItem.Click += new EventHandler(relativeTopi);
                        newItem.Text = "関連スレ検索";
                        break;//📖

                    case 60:
                        newItem.Click += new EventHandler(boardNV);
                        newItem.Text = "現在の板";
                        break;

                    // Anchor paste. Id 103 is an identical item.
                    case 62:
                        newItem.Click += new EventHandler(ancPaste);
                        newItem.Text = "レスアンカー";
                        break;


                    //qreswレスビュー系
                    case 66:
                        // Ids 66, 67, 68 and 143 give copy, cut, paste and clear. Ids 98, 99, 100
                        // and 142 build the same four.
                        newItem.Click += new EventHandler(w2cCopy);
                        newItem.Text = "コピー";
                        break;


                    case 67:
                        newItem.Click += new EventHandler(w2cCut);
                        newItem.Text = "カット";
                        break;


                    case 68:
                        newItem.Click += new EventHandler(w2cPaste);
                        newItem.Text = "ペースト";
                        break;

                    case 143:
                        newItem.Click += new EventHandler(writeTextClear);
                        newItem.Text = "クリア";
                        break;




                    // Single-item form of the favourites reorder command found in the id 22
                    // submenu.
                    case 69:
                        newItem.Click += new EventHandler(okiniChgOrdMode);
                        newItem.Text = "順序編集";
                        break;

                    // History clear whose suffix comes from the VK_KANA key number, not from a
                    // literal value as most items here use.
                    case 70:
                        newItem.Click += new EventHandler(ClearHistoryList);
                        newItem.Text = "履歴クリア" + getShortcutKey(VK_KANA, menuNo_FS_);
                        break;

                    case 72:
                        newItem.Click += new EventHandler(retypeset);
                        newItem.Text = "再表示";
                        break;//📖

                    // Ids 73, 74 and 136 mirror ids 101, 102 and 135: quote, anchor by response
                    // number, and text patterns.
                    case 73:
                        newItem.Click += new EventHandler(referRes);
                        newItem.Text = "引用";
                        break;

                    case 74:
                        newItem.Click += new EventHandler(referRes2);
                        newItem.Text = "レスアンカー（レス番）";
                        break;

                    case 136:
                        newItem.Click += new EventHandler(showTextPatternList);
                        newItem.Text = "定型文";
                        break;

                    // Top-level auto-reload parent, with key number 84 and eight children. It has
                    // the same handlers as the nested copy under id 21 but no separator.
                    case 75:
                        newItem.Text = "定期更新" + getShortcutKey(84, menuNo_FS_);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(AutoReload005);
                        newItem2.Text = "5分";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(AutoReload010);
                        newItem2.Text = "10分";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(AutoReload015);
                        newItem2.Text = "15分";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(AutoReload030);
                        newItem2.Text = "30分";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(AutoReload060);
                        newItem2.Text = "60分";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(AutoReload090);
                        newItem2.Text = "90分";
                        newItem.MenuItems.Add(newItem2);

                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(AutoReload120);
                        newItem2.Text = "120分";
                        newItem.MenuItems.Add(newItem2);

                        // Stop entry added directly after the 120-minute entry.
                        newItem2 = new MenuItem();
                        newItem2.Click += new EventHandler(AutoReloadStop);
                        newItem2.Text = "停止（終了）";
                        newItem.MenuItems.Add(newItem2);

                        break;//スレ一覧

                    // Ids 76 and 77 open different history lists, through ciewHistoryCTM4 and
                    // ciewHistoryCTM5.
                    case 76:
                        newItem.Click += new EventHandler(ciewHistoryCTM4);
                        newItem.Text = "Closeスレ履歴";
                        break;

                    case 77:
                        newItem.Click += new EventHandler(ciewHistoryCTM5);
                        newItem.Text = "おきにいり削除履歴";
                        break;

                    // Single item wired to QResAutoOff.
                    case 79:
                        newItem.Click += new EventHandler(QResAutoOff);
                        newItem.Text = "クイックレス自動OFF";
                        break;

                    // Shows all logs through viewAllTopicList.
                    case 85:
                        newItem.Click += new EventHandler(viewAllTopicList);
                        newItem.Text = "全ログ";
                        break;

                    // Same toggle as in the システム submenu, with key number 90.
                    case 86:
                        newItem.Click += new EventHandler(IconInfoOnOff);
                        newItem.Text = "アイコン・情報枠ON/OFF" + getShortcutKey(90, menuNo_FS_);
                        break;

                    //案内板

                    case 87:
                        newItem.Text = "ログ検索";
                        break;
                    // Ids 88 and 89 repeat the write-history entries of the 履歴 submenu.
                    case 88:
                        newItem.Click += new EventHandler(ciewHistoryCTM3);
                        newItem.Text = "書込スレ履歴";
                        break;
                    case 89:
                        newItem.Click += new EventHandler(writeHistoryClear);
                        newItem.Text = "書込スレ履歴クリア";
                        break;


                    // Favourite threads dialog, with key number 91.
                    case 90:
                        newItem.Click += new EventHandler(viewOkiniListDialog);
                        newItem.Text = "お気に入りスレ" + getShortcutKey(91, menuNo_FS_);
                        break;

                    case 91:
                        newItem.Click += new EventHandler(viewProperty);
                        newItem.Text = "プロパティ" + getShortcutKey(92, menuNo_FS_);
                        break;
                    // Proxy selection, a copy of the システム submenu entry.
                    case 106:
                        newItem.Click += new EventHandler(SelProxy);
                        newItem.Text = "プロキシ";
                        break;
                    // Ids 107, 108 and 109 each have their own handle handler: save, delete and
                    // select.
                    case 107:
                        newItem.Click += new EventHandler(handleSave);
                        newItem.Text = "ハンドル保存";
                        break;
                    case 108:
                        newItem.Click += new EventHandler(handleDel);
                        newItem.Text = "ハンドル削除";
                        break;
                    case 109:
                        newItem.Click += new EventHandler(handle);
                        newItem.Text = "ハンドル";
                        break;
                    // Ids 110 and 111 both use the dmy handler and differ only in their labels.
                    case 110:
                        newItem.Click += new EventHandler(dmy);
                        newItem.Text = "beログイン";
                        break;
                    case 111:
                        newItem.Click += new EventHandler(dmy);
                        newItem.Text = "beログアウト";
                        break;
                    // Same as id 54, including the registration in menuItemContentsChgTbl slot 0.
                    // A menu containing both ids adds two entries to that list.
                    case 95:
                        newItem.Click += new EventHandler(w2chQResW);
                        newItem.Text = "投稿";
                        menuItemContentsChgTbl[0].Add(newItem);
                        break;
                    case 96:
                        newItem.Click += new EventHandler(w2chQResV);
                        newItem.Text = "レスView";
                        break;
                    case 97:
                        newItem.Click += new EventHandler(w2chQResE);
                        newItem.Text = "投稿Edit";
                        break;

                    // Copy, cut and paste, mirroring ids 66 to 68.
                    case 98:
                        newItem.Click += new EventHandler(w2cCopy);
                        newItem.Text = "コピー";
                        break;
                    case 99:
                        newItem.Click += new EventHandler(w2cCut);
                        newItem.Text = "カット";
                        break;
                    case 100:
                        newItem.Click += new EventHandler(w2cPaste);
                        newItem.Text = "ペースト";
                        break;

                    // Clear entry, mirroring id 143.
                    case 142:
                        newItem.Click += new EventHandler(writeTextClear);
                        newItem.Text = "クリア";
                        break;


                    // Quote, anchor by number and anchor paste, mirroring ids 73, 74 and 62.
                    case 101:
                        newItem.Click += new EventHandler(referRes);
                        newItem.Text = "引用";
                        break;
                    case 102:
                        newItem.Click += new EventHandler(referRes2);
                        newItem.Text = "レスアンカー（レス番）";
                        break;
                    case 103:
                        newItem.Click += new EventHandler(ancPaste);
                        newItem.Text = "レスアンカー";
                        break;

                    // Close for the quick-response window, mirroring id 57.
                    case 104:
                        newItem.Click += new EventHandler(w2chQResC);
                        newItem.Text = "閉じる";
                        break;

                    // Post variant with its own handler, w2chQResWage. It is not registered in
                    // menuItemContentsChgTbl.
                    case 118:
                        newItem.Click += new EventHandler(w2chQResWage);
                        newItem.Text = "投稿(age)";
                        break;

                    case 135:
                        newItem.Click += new EventHandler(showTextPatternList);
                        newItem.Text = "定型文";
                        break;


                    // Same command as id 53 without the shortcut suffix.
                    case 78:
                        newItem.Click += new EventHandler(w2chQRes);
                        newItem.Text = "クイックレス";
                        break;


                    // Ids 112 and 113 both use key number 76 but call different handlers,
                    // sureTabSelMode and sureTabSelout.
                    case 112:
                        newItem.Click += new EventHandler(sureTabSelMode);
                        newItem.Text = "タブ選択" + getShortcutKey(76, menuNo_FS_);
                        break;


                    case 113:
                        newItem.Click += new EventHandler(sureTabSelout);
                        newItem.Text = "View" + getShortcutKey(76, menuNo_FS_);
                        break;

                    // Ids 114 to 117 and 140 are single thread-tab commands, each with its own
                    // handler.
                    case 114:
                        newItem.Click += new EventHandler(sureTabSelClose);
                        newItem.Text = "選択タブを閉じる";
                        break;
                    case 115:
                        newItem.Click += new EventHandler(sureTabJyunkai);
                        newItem.Text = "タブ巡回" + getShortcutKey(14, menuNo_FS_);
                        break;
                    case 116:
                        newItem.Click += new EventHandler(sureTabHide);
                        newItem.Text = "タブ遮蔽";
                        break;
                    case 117:
                        newItem.Click += new EventHandler(sureTabOpen);
                        newItem.Text = "タブ表示";
                        break;

                    // Reorders tabs through resViewTabEditStart, not the favourites reorder
                    // handler used by id 69.
                    case 119:
                        newItem.Click += new EventHandler(resViewTabEditStart);
                        newItem.Text = "順序編集";
                        break;
                    case 140:
                        newItem.Click += new EventHandler(sureTabAllClose);
                        newItem.Text = "すべてのタブを閉じる";
                        break;



                    // Sort label with no handler and no children.
                    case 131:
                        newItem.Text = "ソート";
                        break;

                    // Favourites sort by number, through okiniSort1.
                    case 132:
                        newItem.Click += new EventHandler(okiniSort1);
                        newItem.Text = "番号順";
                        break;

                    // Toggles the patrol flag through okiniJyunkaiFlgOnOff. It is not registered
                    // in menuItemSwitchTbl.
                    case 137:
                        newItem.Click += new EventHandler(okiniJyunkaiFlgOnOff);
                        newItem.Text = "巡回ON/OFF";
                        break;
                    // Quick-look entry wired to cyotomi.
                    case 126:
                        newItem.Click += new EventHandler(cyotomi);
                        newItem.Text = "ちょっと見る";

                        break;

                    // ● toggle as a single item. Like the システム submenu entry, it is added to
                    // menuItemSwitchTbl slot 1.
                    case 129:
                        newItem.Click += new EventHandler(w2cDolibOnOff);
                        newItem.Text = "●使用";
                        menuItemSwitchTbl[1].Add(newItem);
                        break;




                    // Image view commands. 全体, Fit, 原寸, 拡大 and 縮小 have key numbers 89, 86, 85, 87
                    // and 88.
                    case 145:
                        newItem.Click += new EventHandler(viewImage_all);
                        newItem.Text = "全体" + getShortcutKey(89, menuNo_FS_);
                        break;

                    case 146:
                        newItem.Click += new EventHandler(viewImage_Fit);
                        newItem.Text = "Fit" + getShortcutKey(86, menuNo_FS_);
                        break;

                    case 147:
                        newItem.Click += new EventHandler(viewImage_OrgSize);
                        newItem.Text = "原寸" + getShortcutKey(85, menuNo_FS_);
                        break;
                    case 148:
                        newItem.Click += new EventHandler(viewImage_zoomI);
                        newItem.Text = "拡大" + getShortcutKey(87, menuNo_FS_);
                        break;
                    case 149:
                        newItem.Click += new EventHandler(viewImage_zoomO);
                        newItem.Text = "縮小" + getShortcutKey(88, menuNo_FS_);
                        break;

                    // Close, redisplay, open in external viewer, and rotate have no shortcut
                    // suffix.
                    case 150:
                        newItem.Click += new EventHandler(viewImage_close);
                        newItem.Text = "閉じる";
                        break;
                    case 151:
                        newItem.Click += new EventHandler(viewImage_review);
                        newItem.Text = "再表示";
                        break;
                    case 153:
                        newItem.Click += new EventHandler(imageViewEXIV);
                        newItem.Text = "外部画像ビューアで開く";
                        break;
                    case 154:
                        newItem.Click += new EventHandler(viewImage_rotate);
                        newItem.Text = "90度回転";
                        break;




                    // Save under another name, through viewImage_save.
                    case 159:
                        newItem.Click += new EventHandler(viewImage_save);
                        newItem.Text = "別名で保存";
                        break;

                    // Wired to imageViewMenu with an English label.
                    case 160:
                        newItem.Click += new EventHandler(imageViewMenu);
                        newItem.Text = "image viewer";
                        break;


                    // Custom menus 1 to 9. Ids 161 to 169 map one to one onto customMenu1 to
                    // customMenu9 and key numbers 101 to 109.
                    case 161:
                        newItem.Click += new EventHandler(customMenu1);
                        newItem.Text = "メニュー１" + getShortcutKey(101, menuNo_FS_);
                        break;
                    case 162:
                        newItem.Click += new EventHandler(customMenu2);
                        newItem.Text = "メニュー２" + getShortcutKey(102, menuNo_FS_);
                        break;
                    case 163:
                        newItem.Click += new EventHandler(customMenu3);
                        newItem.Text = "メニュー３" + getShortcutKey(103, menuNo_FS_);
                        break;
                    case 164:
                        newItem.Click += new EventHandler(customMenu4);
                        newItem.Text = "メニュー４" + getShortcutKey(104, menuNo_FS_);
                        break;
                    case 165:
                        newItem.Click += new EventHandler(customMenu5);
                        newItem.Text = "メニュー５" + getShortcutKey(105, menuNo_FS_);
                        break;
                    case 166:
                        newItem.Click += new EventHandler(customMenu6);
                        newItem.Text = "メニュー６" + getShortcutKey(106, menuNo_FS_);
                        break;
                    case 167:
                        newItem.Click += new EventHandler(customMenu7);
                        newItem.Text = "メニュー７" + getShortcutKey(107, menuNo_FS_);
                        break;
                    case 168:
                        newItem.Click += new EventHandler(customMenu8);
                        newItem.Text = "メニュー８" + getShortcutKey(108, menuNo_FS_);
                        break;
                    case 169:
                        newItem.Click += new EventHandler(customMenu9);
                        newItem.Text = "メニュー９" + getShortcutKey(109, menuNo_FS_);
                        break;

                    // Ids 120 to 125 and 152 are matched but left untouched. The item made before
                    // the switch is still added, with empty text and no handler, unlike the
                    // default case, which adds nothing.
                    case 120:
                        break;
                    case 121:
                        break;
                    case 122:
                        break;
                    case 123:
                        break;
                    case 124:
                        break;
                    case 125:
                        break;
                    case 152:
                        break;

                    // Any id with no case, such as 26 or 28, is silently skipped; no error is
                    // raised.
                    default:
                        // The MenuItem created before the switch is dropped here without being
                        // attached anywhere.
                        newItem = null;
                        break;

                }
                // Only items that survived the switch are attached. Attaching happens once per id,
                // after every nested child has already been added.
                if (newItem != null)
                {
                    // Same test as at the top of the method: when CTM is null, returnMenuItem is
                    // non-null, so this Add cannot hit a null parent.
                    if (CTM == null)
                    {
                        returnMenuItem.MenuItems.Add(newItem);
                    }
                    else
                    {
                        // Items appended to an existing ContextMenu go after whatever it already
                        // holds; nothing in this method clears it first.
                        CTM.MenuItems.Add(newItem);
                    }
                }

            }

            // Returns the parent filled in the CTM-null mode, or null when the entries went into
            // CTM.
            return returnMenuItem;//呼び出し元で開放してください。

        }


    }
}
