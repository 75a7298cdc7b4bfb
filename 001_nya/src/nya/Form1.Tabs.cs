/*
 * Drives Form1's tab switching, soft-key menus and key dispatch across five tab panels numbered 0
 * to 4. selectTab is the hub: it closes image view, records the previous tab, shows only the
 * chosen panel, and then for that tab sets the IME mode, picks the two soft-key MenuItems and
 * focuses a list or text view. setTabMenu does not build the menu at once. It restarts a 150 ms
 * timer, and the timer's tick, setTabMenuT, installs softMenuW01 and softMenuW02 in mainMenu1 and
 * fills submenus through setTabMenuM when softMenuW00 is set. Form1_KeyDown handles the Shift and
 * Back prefix keys and lets arrows pass through, then keyFunc maps the key through per-tab tables
 * to a function number for keyFuncProc.
 */
using System; 
using System.Timers;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using OpenNETCF.Drawing.Imaging;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.VisualBasic;


namespace nya
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	/// 
	public partial class Form1 : System.Windows.Forms.Form 
	{
        /// <summary>
        /// Removes the selected category, by its name selectOkiPL.name, from BBS.okiniiriDb. It
        /// does nothing unless AppStatus.useOkiniCate is on and a category is selected.
        /// </summary>
        private void okiniiriCateDelete(object sender, System.EventArgs e)
        {
            if (AppStatus.useOkiniCate)
            {
                if (selectOkiPL != null)
                {
                    // The default button is Button2, which is Cancel, so pressing Enter without
                    // choosing keeps the category and its contents.
                    System.Windows.Forms.DialogResult r = System.Windows.Forms.MessageBox.Show("カテゴリとその内容を削除します", "カテゴリ削除：" + selectOkiPL.name, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                    if (r == System.Windows.Forms.DialogResult.OK)
                    {
                        BBS.okiniiriDb.delete(selectOkiPL.name);
                        // Clears both selectOkiPL and selectOkiniCate before viewOkiniTP runs, so
                        // the redraw starts with no category selected rather than the deleted one.
                        selectOkiPL = null;
                        selectOkiniCate = "";
                        viewOkiniTP();
                    }
                    // Runs after Cancel as well as after OK, so the category submenu is rebuilt
                    // either way.
                    setTabMenuCate();
                }
            }
        }
        /// <summary>
        /// Flips the jyunkaiFlg of the selected category. It needs the same two preconditions as
        /// the delete handler: categories enabled and one selected.
        /// </summary>
        private void okiniiriCateJyunkaiOnOff(object sender, System.EventArgs e)
        {
            if (AppStatus.useOkiniCate)
            {
                if (selectOkiPL != null)
                {
                    if (selectOkiPL.jyunkaiFlg)
                    {
                        selectOkiPL.jyunkaiFlg = false;
                    }
                    else
                    {
                        selectOkiPL.jyunkaiFlg = true;
                    }
                    // Saves the database right away so the flag survives without any later save.
                    // setTabMenuCate then rebuilds the submenu so its check marks show the new
                    // flag.
                    BBS.okiniiriDb.save();
                    setTabMenuCate();
                }
            }
        }
        /// <summary>
        /// Rebuilds menuItem4's submenu only while tab 1 is shown and categories are enabled. On
        /// any other tab menuItem4 refers to a different soft key, so it is left alone.
        /// </summary>
        private void setTabMenuCate()
        {
            if (tabSelectIndex == 1 && AppStatus.useOkiniCate)
            {
                // Clearing first keeps repeated calls from adding duplicate entries. The loop
                // below matches the case 1 branch of setTabMenuM, which fills a submenu that
                // selectTab has already cleared.
                menuItem4.MenuItems.Clear();
                foreach (DB.OKINIPOOL op in BBS.okiniiriDb.okiniCate)
                {
                    // The entry whose name is the fixed string "板" gets no menu item. Every other
                    // category gets one item.
                    if (op.name != "板")
                    {
                        System.Windows.Forms.MenuItem mi = new System.Windows.Forms.MenuItem();
                        mi.Click += new System.EventHandler(softMenuSelectOkiniCate);
                        mi.Text = op.name;
                        // Each item's check mark mirrors that category's jyunkaiFlg, and every
                        // item shares the softMenuSelectOkiniCate click handler.
                        mi.Checked = op.jyunkaiFlg;
                        DelGe.MIadd(menuItem4, mi);
                    }
                }
            }
        }
        /// <summary>
        /// Losing focus ends order-edit mode. The handler shows a status text in label3, clears
        /// okiniChgOrdModeFlg and wmListViewX2.editMode, and saves the database so the edited order
        /// persists.
        /// </summary>
        private void wmListViewX2_LostFocus(object sender, System.EventArgs e)
        {
            if (okiniChgOrdModeFlg)
            {
                label3.Text = "お気に入り編集終了";
                okiniChgOrdModeFlg = false;
                wmListViewX2.editMode = false;
                BBS.okiniiriDb.save();
            }
        }
        /// <summary>
        /// Does the same as wmListViewX2_LostFocus. It always switches off wmListViewX2's editMode,
        /// whichever control raised the event.
        /// </summary>
        private void LV05_LostFocus(object sender, System.EventArgs e)
        {
            if (okiniChgOrdModeFlg)
            {
                label3.Text = "お気に入り編集終了";
                okiniChgOrdModeFlg = false;
                wmListViewX2.editMode = false;
                BBS.okiniiriDb.save();
            }
        }
        private void wmListViewX5_GotFocus(object sender, System.EventArgs e)
        {
            // Widens wmListViewX5 to 85 percent of tabPanel2 using integer math. For example, a
            // 240-pixel panel gives 240 * 85 / 100 = 204 pixels.
            wmListViewX5.Width = tabPanel2.Width * 85 / 100;
        }
        private void wmListViewX2_GotFocus(object sender, System.EventArgs e)
        {
            // Collapses wmListViewX5 to zero width when wmListViewX2 takes focus. It is the
            // counterpart of wmListViewX5_GotFocus above.
            wmListViewX5.Width = 0;
        }
        /// <summary>
        /// Event-handler wrapper so the same sort can also be called directly without sender and
        /// event arguments.
        /// </summary>
        private void okiniSort1(object sender, System.EventArgs e)
        {
            okiniSort1();
        }
        private void okiniSort1()
        {
            // Sorts wmListViewX1's data on column 6, passing false as the second argument, and
            // then calls view() so the list shows the new order.
            wmListViewX1.Data.Sort(6,false);
            wmListViewX1.view();
        }
		/// <summary>
		/// Selects a tab and lets it move keyboard focus; this is the same as selectTab(index,
		/// true).
		/// </summary>
		public void selectTab(int index)
		{
            selectTab(index, true);

		}
		/// <summary>
		/// Switches to tab index. When cntFocus is false, most branches leave focus to the caller,
		/// which then focuses a control itself (see moveMainTabF). Tab 4 always focuses textBox2.
		/// </summary>
		public void selectTab(int index,bool cntFocus)
		{
            // Returns early while mainForm is null, because the steps below use mainForm.Handle
            // for IME changes and mainForm.Focus.
            if (mainForm == null)
            {
                return;
            }
            // Indexes above 4 are ignored, because the soft-key switch below only handles tabs 0
            // to 4.
            if (index > 4)
            {
                return;
            }
            // Any open image view is closed first, so the new tab is not covered by it.
            if (viewImageMode)
            {
                viewImage_close();
            }
            midokuokiniFlg = false;
            if (autoScrollSpeedAcceleratorPanel)
            {
                autoScrollSpeedAcceleratorPanelOff();
            }
            // Selecting the tab that is already shown only restores panel1's dock and focus. The
            // tab button colours are left as they are.
            if (tabSelectIndex == index)
            {
                switch (tabSelectIndex)
                {
                    case 0:
                        if (AppStatus.QResPosTop)
                        {
                            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
                        }
                        textBox4.Visible = false;
                        if (!wmListViewX3.Focused && !wmListViewX4.Focused && cntFocus)
                        {
                            wmListViewX3.Focus();
                        }
                        break;
                    case 1:
                        if (AppStatus.QResPosTop)
                        {
                            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
                        }
                        textBox4.Visible = false;
                        // On tab 1, tabSelectOkiniList records which list is active: 0 means
                        // wmListViewX5 and 1 means wmListViewX2.
                        if (wmListViewX5.Focused)
                        {
                            tabSelectOkiniList = 0;
                        }
                        else if (wmListViewX2.Focused)
                        {
                            tabSelectOkiniList = 1;
                            // If wmListViewX2 has items but no selection (selectIndex < 0), the
                            // cursor is placed at position 1 and the view refreshed, so a
                            // selection is shown.
                            if (   wmListViewX2.Data.Count > 0
                                && wmListViewX2.selectIndex < 0)
                            {
                                wmListViewX2.setCursorPos(1);
                                wmListViewX2.viewUpdate();
                            }
                        }
                        else if (wmListViewX2.Data.Count > 0)
                        {
                            tabSelectOkiniList = 1;
                            if(cntFocus){
                                wmListViewX2.Focus();
                            }
                        }
                        else
                        {
                            tabSelectOkiniList = 0;
                            if(cntFocus){
                                wmListViewX5.Focus();
                            }
                        }
                        break;
                    case 2:
                        // On tab 2, when wmListViewX1 already has focus, only panel1 and textBox4
                        // are reset. Otherwise focus moves to it if cntFocus allows.
                        if (wmListViewX1.Focused)
                        {
                            if (AppStatus.QResPosTop)
                            {
                                panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
                            }
                            textBox4.Visible = false;
                        }
                        else if (cntFocus)
                        {
                            wmListViewX1.Focus();
                        }
                        break;
                    case 3:
                        if (cntFocus)
                        {
                            if (!wmTextViewX1.Focused)
                            {
                                wmTextViewX1.Focus();
                            }
                        }
                        break;
                    case 4:
                        if (cntFocus)
                        {
                            if (!textBox2.Focused)
                            {
                                textBox2.Focus();
                            }
                        }
                        break;
                }

            }
            else
            {
                // Leaving a tab while textViewerStack holds entries calls textViewerRFF(false)
                // before the switch.
                if (textViewerStack.Count > 0)
                {
                    textViewerRFF(false);
                }
                // The >= 0 guard skips recolouring when tabSelectIndex is still negative.
                if (tabSelectIndex >= 0) tabButtons[tabSelectIndex].BackColor = System.Drawing.SystemColors.Control;
            }
			// tabSelectIndexBak keeps the tab that was active before this call. The new tab button
			// is then shown in the lighter highlight colour.
			tabSelectIndexBak = tabSelectIndex ;
			tabSelectIndex = index;
			tabButtons[tabSelectIndex].BackColor = System.Drawing.SystemColors.ControlLight;
			printIndicator();

			// Only the selected panel is enabled and made visible. Other panels are hidden and
			// disabled only if they are currently visible, which avoids needless property changes.
			for(int i=0;i<tabPanels.Length;i++)
			{ 
				if(i == tabSelectIndex)
				{
                    tabPanels[i].Enabled = true;
                    tabPanels[i].Visible = true;
				}
				else
				{
                    if (tabPanels[i].Visible)
                    {
                        tabPanels[i].Visible = false;
                        tabPanels[i].Enabled = false;
                    }
				}
			}

            // Switching tabs always ends order-edit mode and resViewTabSelMode. Unlike the
            // LostFocus handlers, this path does not save the database.
            okiniChgOrdModeFlg = false;
            resViewTabSelMode = false;

            if (AppStatus.JyunkaiVibration)
            {
                LED.VibrationStop();
            }

            // Keeps a two-step tab history. tabindexBak gets the tab from the previous call and
            // tabindexBakW gets the new one. For example, moving from 3 to 0 leaves tabindexBak 3
            // and tabindexBakW 0. Reselecting the same tab makes the two equal.
            tabindexBak = tabindexBakW;
            tabindexBakW = tabSelectIndex;

            // Leaving tab 3 for another tab runs saveViewPos(false). Only when that returns true
            // are both topic lists (TP1 and TP2) rebuilt and redrawn.
            if (tabindexBak == 3)
            {
                if (tabindexBakW != 3)
                {//レビュー画面からタブをクリック
                    if (viewTopi != null)
                    {
                        if (saveViewPos(false))
                        {
                            updateTP1();
                            wmListViewX1.viewUpdate();
                            updateTP2();
                            wmListViewX2.viewUpdate();
                        }
                    }
                    // When AppStatus.IconInfoOnOffFlag is off and IconInfoOffwithHisTab is on,
                    // leaving tab 3 also calls sureTabHide.
                    if(AppStatus.IconInfoOnOffFlag == false && AppStatus.IconInfoOffwithHisTab){
                        sureTabHide();
                    }
                }
            }
            else
            {
                // Entering tab 3 from any other tab forces wmTextViewX1 to redraw.
                if (tabindexBakW == 3)
                {
                    wmTextViewX1.reDraw();
                }
            }

			switch(tabSelectIndex)
			{
				case 0:
                    // When AppStatus.QResPosTop is set, panel1 is docked at the bottom on every
                    // tab except tab 3. Only tab 3, with the reply box open, moves it to the top.
                    if (AppStatus.QResPosTop)
                    {
                        if (panel1.Dock != System.Windows.Forms.DockStyle.Bottom)
                        {
                            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
                        }
                    }
					textBox4.Visible = false;
					// Tabs 0 to 3 switch the IME to alpha mode when AppStatus.ChangeIMEmode is
					// set. Tab 4 switches it to kana mode instead.
					if(AppStatus.ChangeIMEmode)
						changeIMEMode(mainForm.Handle,IMEMODE.IMEMODE_ALPHA_NONE,false);
					// Each tab owns its own pair of MenuItems: menuItem4 is the right soft key and
					// menuItem5 the left one. The tab fixes their captions here.
					menuItem4 = tab1mentR;
					menuItem4.Text = "更新";
                    menuItem5 = tab1mentL;
                    menuItem5.Text = "メニュー";
                    // A false softMenuW00 tells setTabMenuT to install the two soft keys without
                    // filling any submenu.
                    softMenuW00 = false;
                    softMenuW01 = menuItem4;
                    softMenuW02 = menuItem5;
					setTabMenu();
					if(cntFocus)
					{
                        if (!wmListViewX3.Focused && !wmListViewX4.Focused)
                        {
                            wmListViewX3.Focus();
                        }
					}
					break;
				case 1:
                    if (AppStatus.QResPosTop)
                    {
                        if (panel1.Dock != System.Windows.Forms.DockStyle.Bottom)
                        {
                            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
                        }
                    }
					textBox4.Visible = false;
					if(AppStatus.ChangeIMEmode)
						changeIMEMode(mainForm.Handle,IMEMODE.IMEMODE_ALPHA_NONE,false);
					menuItem4 = tab2mentR;
                    // The right soft key's submenu is cleared here. With categories enabled,
                    // softMenuW00 is set so the timer fills the submenu with categories through
                    // setTabMenuM.
                    menuItem4.MenuItems.Clear();
					menuItem5 = tab2mentL;
                    menuItem5.Text = "メニュー";
                    softMenuW00 = false;
                    if (AppStatus.useOkiniCate)
                    {
                        menuItem4.Text = "カテゴリ";
                        softMenuW00 = true;
                    }
                    else
                    {
                        menuItem4.Text = "巡回";
                    }

                    softMenuW01 = menuItem4;
                    softMenuW02 = menuItem5;
					setTabMenu();
					// Picks which tab 1 list gets focus. A list with data is preferred over an
					// empty one, and the one already focused or last recorded in
					// tabSelectOkiniList comes first. For example, wmListViewX5 focused but empty
					// while wmListViewX2 has 3 items moves focus to wmListViewX2 and sets
					// tabSelectOkiniList to 1.
					if(cntFocus)
					{
                        if (wmListViewX5.Focused)
                        {
                            if (wmListViewX5.Data.Count == 0 && wmListViewX2.Data.Count > 0)
                            {
                                tabSelectOkiniList = 1;
                                wmListViewX2.Focus();
                            }
                            else
                            {
                                tabSelectOkiniList = 0;
                                wmListViewX5.Focus();
                            }
                        }
                        else if (wmListViewX2.Focused)
                        {
                            tabSelectOkiniList = 1;
                            if (wmListViewX2.Data.Count > 0)
                            {
                                if (wmListViewX2.selectIndex < 0)
                                {
                                    wmListViewX2.setCursorPos(1);
                                    wmListViewX2.viewUpdate();
                                }
                                wmListViewX2.Focus();
                            }
                            else
                            {
                                tabSelectOkiniList = 0;
                                wmListViewX5.Focus();
                            }
                        }
                        else if (tabSelectOkiniList == 0)
                        {
                            if (wmListViewX5.Data.Count == 0 && wmListViewX2.Data.Count > 0)
                            {
                                tabSelectOkiniList = 1;
                                wmListViewX2.Focus();
                                if (wmListViewX2.selectIndex < 0)
                                {
                                    wmListViewX2.setCursorPos(1);
                                    wmListViewX2.viewUpdate();
                                }
                                wmListViewX2.Focus();
                            }
                            else
                            {
                                tabSelectOkiniList = 0;
                                wmListViewX5.Focus();
                            }
                        }
                        else
                        {
                            tabSelectOkiniList = 1;
                            if (wmListViewX2.Data.Count > 0)
                            {
                                if (wmListViewX2.selectIndex < 0)
                                {
                                    wmListViewX2.setCursorPos(1);
                                    wmListViewX2.viewUpdate();
                                }
                                wmListViewX2.Focus();
                            }
                            else
                            {
                                tabSelectOkiniList = 0;
                                wmListViewX5.Focus();
                            }
                        }

                        // Whichever list ended up focused, a focused wmListViewX5 with data but no
                        // selection gets its cursor placed at position 1.
                        if (wmListViewX5.Focused)
                        {
                            if (wmListViewX5.Data.Count > 0 && wmListViewX5.selectIndex < 0)
                            {
                                wmListViewX5.setCursorPos(1);
                                wmListViewX5.viewUpdate();
                            }
                        }
					}
					break;
				case 2:
                    if (AppStatus.QResPosTop)
                    {
                        if (panel1.Dock != System.Windows.Forms.DockStyle.Bottom)
                        {
                            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
                        }
                    }
					textBox4.Visible = false;
                    if (AppStatus.ChangeIMEmode)
                        changeIMEMode(mainForm.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);

					menuItem5 = tab3mentL;
                    menuItem5.Text = "メニュー";

					menuItem4 = tab3mentR;					
                    menuItem4.MenuItems.Clear();
                    menuItem4.Text = "履歴";

                    // On tab 2, softMenuW00 is true so the delayed menu fill calls setHistoryList2
                    // for the right soft key.
                    softMenuW00 = true;
                    softMenuW01 = menuItem4;
                    softMenuW02 = menuItem5;
					setTabMenu();
					if(cntFocus)
					{
                        if (!wmListViewX1.Focused)
                        {
                            wmListViewX1.Focus();
                        }
					}
					break;
				case 3:
                    if (AppStatus.ChangeIMEmode)
                        changeIMEMode(mainForm.Handle,IMEMODE.IMEMODE_ALPHA_NONE,false);
					// With an empty textViewerStack the normal tab 3 menus are used. Otherwise
					// both soft keys become the dummy pair, both captioned with the same return
					// label.
					if(textViewerStack.Count == 0)
					{
						menuItem4 = tab4mentR;
						menuItem4.MenuItems.Clear();
						menuItem5 = tab4mentL;
						menuItem5.Text = "メニュー";
                        softMenuW00 = false;
						// With the quick reply box open, panel1 may move to the top and textBox4
						// is shown. The post caption is built from textBox6 and either the fixed
						// "sage" or textBox3, depending on checkBox1.
						if(quickResWinOpn)
						{
                            if (AppStatus.QResPosTop)
                            {
                                if (panel1.Dock != System.Windows.Forms.DockStyle.Top)
                                {
                                    panel1.Dock = System.Windows.Forms.DockStyle.Top;
                                }
                            }
							textBox4.Visible = true;
							string s;
							if(checkBox1.Checked)
                                s = "投稿 @[" + textBox6.Text + "] #[sage]" ;
							else
                                s = "投稿 @[" + textBox6.Text + "] #[" + textBox3.Text + "]";
							// Every menu item in menuItemContentsChgTbl[0] gets the same caption
							// s, and menuItem4 is then switched to qResMenuI.
							for(int i=0;i<menuItemContentsChgTbl[0].Count;i++)
							{
								menuItemContentsChgTbl[0][i].Text = s;
							}
							menuItem4 = qResMenuI;
							menuItem4.Text = "書込メニュー";
						}
						else
						{
                            // Without the reply box, the right soft key shows one of three things.
                            // If AppStatus.leftMenu[3] is 1 it shows the quick reply label.
                            // Otherwise, if useTab is set, it shows the tab menu. If neither
                            // holds, it shows history, filled later by setHistoryList.
                            if (AppStatus.leftMenu[3] == 1)
                            {
                                menuItem4.Text =  "クイックレス";
                            }
                            else if(AppStatus.useTab)
                            {
                                menuItem4 = hisTabMenuI;
                                menuItem4.Text = "タブ";
                            }
                            else
                            {
                                if (AppStatus.QResPosTop)
                                {
                                    if (panel1.Dock != System.Windows.Forms.DockStyle.Bottom)
                                    {
                                        panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
                                    }
                                }
                                textBox4.Visible = false;
                                menuItem4.Text =  "履歴";
                                softMenuW00 = true;
                            }
						}
                        softMenuW01 = menuItem4;
                        softMenuW02 = menuItem5;
						setTabMenu();
						// label3 shows the board name in brackets followed by the topic title. It
						// is emptied when no topic is open.
						if(viewTopi != null)
						{
							label3.Text = "《" + viewTopi.parent.boardname + "》 " + viewTopi.title;
						}
						else
						{
							label3.Text = "";
						}
					}
					else
					{
                        menuItem4 = tabMentDmyR;
                        menuItem5 = tabMentDmyL;
                        menuItem4.Text = "戻る";
                        menuItem5.Text = "戻る";
                        softMenuW00 = false;
						softMenuW01 = menuItem4;
						softMenuW02 = menuItem5;
						setTabMenu();
					}
					if(cntFocus)
					{
                        if (!wmTextViewX1.Focused)
                        {
                            wmTextViewX1.Focus();
                        }
					}
					break;
				case 4:
                    if (AppStatus.QResPosTop)
                    {
                        if (panel1.Dock != System.Windows.Forms.DockStyle.Bottom)
                        {
                            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
                        }
                    }
					textBox4.Visible = false;
					if(AppStatus.ChangeIMEmode)
						changeIMEMode(mainForm.Handle,IMEMODE.IMEMODE_KANA_JAPANESE,false);
					menuItem4 = tabMentDmyR;
                    menuItem4.MenuItems.Clear();
                    menuItem4.Text = "投稿";
					menuItem5 = tab5mentL;
                    menuItem5.Text = "メニュー";
                    softMenuW00 = false;
                    softMenuW01 = menuItem4;
                    softMenuW02 = menuItem5;
					setTabMenu();
					// label3 starts with a notice that no target topic is set. The branches below
					// replace it once a board or topic is found.
					label3.Text = "★書込スレが不明です★\r\n書込スレを開いてください";

                    // When the previous tab was 2, an open board (viewBoard) takes priority:
                    // textBox1 is cleared and the write type becomes BOARD. Only without a board
                    // does the open topic make it TOPI. From any other tab only viewTopi is
                    // checked.
                    if (tabindexBak == 2)
                    {
                        if (viewBoard != null)
                        {
                            textBox1.Text = "";
                            label3.Text = "【スレ立て】" + viewBoard.boardname;
                            writeType = (short)WRITD_TYPE.BOARD;
                        }
                        else if (viewTopi != null)
                        {
                            textBox1.Text = viewTopi.title;
                            label3.Text = "【レス投稿】" + viewTopi.title;
                            writeType = (short)WRITD_TYPE.TOPI;
                        }
                    }
                    else
                    {
                        if (viewTopi != null)
                        {
                            textBox1.Text = viewTopi.title;
                            label3.Text = "【レス投稿】" + viewTopi.title;
                            writeType = (short)WRITD_TYPE.TOPI;
                        }
                    }

                    // textBox2 is focused whatever cntFocus says.
                    textBox2.Focus();
					break;
			}
		}
        private void tabBtn1_GotFocus(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Uses the clicked button's TabIndex as the tab number, so each tab button's TabIndex must
        /// equal its tab index from 0 to 4.
        /// </summary>
        private void tabBtn1_Click(object sender, System.EventArgs e)
        {
            selectTab(((System.Windows.Forms.Button)sender).TabIndex);
            // A click on tab 1 while tab 1 is shown moves focus to the other list when that list
            // has items. For example, with tabSelectOkiniList 0 and wmListViewX2 holding items,
            // focus goes to wmListViewX2. If both lists are empty, focus lands on wmListViewX5.
            if (tabSelectIndex == 1 && ((System.Windows.Forms.Button)sender).TabIndex == 1)
            {
                if (tabSelectOkiniList == 0)
                {//カテゴリ
                    if (wmListViewX2.Data.Count > 0)
                    {
                        wmListViewX2.Focus();
                    }
                }
                else
                {//スレ一覧
                    if (wmListViewX5.Data.Count > 0)
                    {
                        wmListViewX5.Focus();
                    }
                    else if(wmListViewX2.Data.Count == 0)
                    {
                        wmListViewX5.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Debounces menu building: every call throws away any pending timer and starts a new 150
        /// ms one. Several quick tab switches therefore build the menu only once, for the last tab.
        /// </summary>
        private void setTabMenu()
        {
            if (setMenuItemTM == null)
            {
                setMenuItemTM = new System.Windows.Forms.Timer();
                setMenuItemTM.Interval = 150;
                setMenuItemTM.Tick += new EventHandler(setTabMenuT);
                setMenuItemTM.Enabled = true;
            }
            else
            {
                if (setMenuItemTM != null)
                {
                    setMenuItemTM.Enabled = false;
                    setMenuItemTM.Dispose();
                }
                setMenuItemTM = new System.Windows.Forms.Timer();
                setMenuItemTM.Interval = 150;
                setMenuItemTM.Tick += new EventHandler(setTabMenuT);
                setMenuItemTM.Enabled = true;

            }            
        }
        /// <summary>
        /// The timer is one-shot: it is disabled, disposed and set to null before the menu is
        /// touched.
        /// </summary>
        private void setTabMenuT(object sender, System.EventArgs e)
        {
            if (setMenuItemTM != null)
            {
                setMenuItemTM.Enabled = false;
                setMenuItemTM.Dispose();
                setMenuItemTM = null;
            }
            // mainMenu1 is replaced by the two chosen soft keys only when a right key was set.
            if (softMenuW01 != null)
            {
                mainMenu1.MenuItems.Clear();
                mainMenu1.MenuItems.Add(softMenuW01);
                mainMenu1.MenuItems.Add(softMenuW02);
            }
            if (softMenuW00)
            {
                // tabIdx snapshots the tab at tick time, and setTabMenuM then works from that
                // value.
                tabIdx = tabSelectIndex;
                setTabMenuM();
            }
            // DoEvents lets the rebuilt menu be processed before the tick handler returns.
            System.Windows.Forms.Application.DoEvents();

        }
        /// <summary>
        /// Fills the submenu of the right soft key according to tabIdx. Tabs 0 and 4 need nothing,
        /// and any exception thrown while filling is discarded.
        /// </summary>
        private void setTabMenuM()
        {
            try
            {
                switch (tabIdx)
                {
                    case 1:
                        if(AppStatus.useOkiniCate)
                        {
                            foreach (DB.OKINIPOOL op in BBS.okiniiriDb.okiniCate)
                            {
                                if (op.name != "板")
                                {
                                    System.Windows.Forms.MenuItem mi = new System.Windows.Forms.MenuItem();
                                    mi.Click += new System.EventHandler(softMenuSelectOkiniCate);
                                    mi.Text = op.name;
                                    mi.Checked = op.jyunkaiFlg;
                                    DelGe.MIadd(menuItem4, mi);
                                }
                            }
                        }
                        break;
                    case 2:
                        setHistoryList2();
                        break;
                    case 3:
                        // For tab 3 the same three-way choice as in selectTab is made again.
                        // mainMenu1 is then rebuilt, because menuItem4 may now refer to a
                        // different MenuItem than the one the timer installed.
                        if (textViewerStack.Count == 0)
                        {
                            string s;
                            if (quickResWinOpn)
                            {
                                if (checkBox1.Checked)
                                    s = "投稿 @[" + textBox6.Text + "] #[sage]";
                                else
                                    s = "投稿 @[" + textBox6.Text + "] #[" + textBox3.Text + "]";
                                for (int i = 0; i < menuItemContentsChgTbl[0].Count; i++)
                                {
                                    menuItemContentsChgTbl[0][i].Text = s;
                                }
                                menuItem4 = qResMenuI;
                            }
                            else
                            {
                                if (AppStatus.leftMenu[3] == 1)
                                {//クイックレス表示
                                    menuItem4.Text = "クイックレス";
                                }
                                else if (AppStatus.useTab)
                                {
                                    menuItem4 = hisTabMenuI;
                                }
                                else
                                {//履歴表示
                                    setHistoryList();
                                }
                            }
                            mainMenu1.MenuItems.Clear();
                            mainMenu1.MenuItems.Add(menuItem4);
                            mainMenu1.MenuItems.Add(menuItem5);

                        }
                        break;
                    case 0:
                        break;
                    case 4:
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }

		/// <summary>
		/// The moveTab handlers each jump straight to a fixed tab: B to 0, O to 1, S to 2, V to 3
		/// and W to 4.
		/// </summary>
		private void moveTabB(object sender, System.EventArgs e)
		{
			selectTab(0);
		}

		private void moveTabO(object sender, System.EventArgs e)
		{
			selectTab(1);
		}

		private void moveTabS(object sender, System.EventArgs e)
		{
			selectTab(2);
		}

		private void moveTabV(object sender, System.EventArgs e)
		{
			selectTab(3);
		}

		private void moveTabW(object sender, System.EventArgs e)
		{
			selectTab(4);
		}

		private void moveTabCancel(object sender, System.EventArgs e)
		{
            // Returns to the tab stored in w2chtabkeep only if that value is below
            // tabPanels.Length.
            if (w2chtabkeep < tabPanels.Length)
			    selectTab(w2chtabkeep);
		}

        private void moveMainTabF(object sender, System.EventArgs e)
        {
            moveMainTabF();
        }
        /// <summary>
        /// Moves focus one step forward. On tab 0 it goes from wmListViewX3 to wmListViewX4, then
        /// to tab 1. On tab 1 it goes to wmListViewX2 or to tab 2, tab 2 goes to tab 3, and tab 3
        /// goes to tab 4, the text viewer stack or tab 0. Tab 4 and any other index return to tab
        /// 0.
        /// </summary>
        private void moveMainTabF()
        {
            switch (tabSelectIndex)
            {
                case 0:
                    if (wmListViewX3.Focused)
                    {
                        wmListViewX4.Focus();
                        if (wmListViewX4.selectIndex < 0)
                        {
                            wmListViewX4.setCursorPos(1);
                            wmListViewX4.viewUpdate();
                        }
                    }
                    else
                    {
                        // Tab 1 is selected without focus so this method can choose the list:
                        // wmListViewX5 if it has data, otherwise wmListViewX2 if it has data,
                        // otherwise the empty wmListViewX5.
                        selectTab(1,false);
                        if(wmListViewX5.Data.Count > 0)
                        {
                            wmListViewX5.Focus();
                            if (wmListViewX5.selectIndex < 0)
                            {
                                wmListViewX5.setCursorPos(1);
                                wmListViewX5.viewUpdate();
                            }
                        }
                        else if (wmListViewX2.Data.Count > 0)
                        {
                            wmListViewX2.Focus();
                            if (wmListViewX2.selectIndex < 0)
                            {
                                wmListViewX2.setCursorPos(1);
                                wmListViewX2.viewUpdate();
                            }
                        }
                        else
                        {
                            wmListViewX5.Focus();
                        }
                    }
                    break;
                case 1:
                    // On tab 1, the forward key first ends order-edit mode and saves. Only when
                    // the mode is not active does it move on.
                    if (okiniChgOrdModeFlg)
                    {
                        label3.Text = "お気に入り編集終了";
                        okiniChgOrdModeFlg = false;
                        wmListViewX2.editMode = false;
                        BBS.okiniiriDb.save();
                    }
                    else
                    {
                        if (wmListViewX2.Data.Count > 0)
                        {
                            wmListViewX2.Focus();
                        }
                        else
                        {
                            selectTab(2, false);
                            wmListViewX1.Focus();
                        }
                    }
                    break;
                case 2:
                    selectTab(3, false);
                    // resViewTabSelMode is cleared after selectTab so the text view receives focus
                    // normally.
                    resViewTabSelMode = false;
                    wmTextViewX1.Focus();
                    break;
                case 3:
                    if (resViewTabSelMode)
                    {
                        // In resViewTabSelMode, focus is moved to panel6 and then to the form
                        // before the tab changes.
                        panel6.Focus();
                        mainForm.Focus();
                    }

                    // When AppStatus.writeTabMove is set the next step is the posting tab.
                    // Otherwise a non-empty textViewerStack is handled by textViewerRCV, and only
                    // when both fail does it wrap to tab 0.
                    if (AppStatus.writeTabMove)
                    {
                        selectTab(4);
                    }
                    else if (textViewerStack.Count > 0)
                    {
                        textViewerRCV();
                    }
                    else
                    {
                        selectTab(0,false);
                        wmListViewX3.Focus();
                        if (wmListViewX3.Data.Count > 0 && wmListViewX3.selectIndex < 0)
                        {
                            wmListViewX3.setCursorPos(1);
                            wmListViewX3.viewUpdate();
                        }
                    }
                    break;
                case 4:
                    selectTab(0);
                    break;
                case 5:
                    selectTab(0);
                    break;
                default:
                    selectTab(0);
                    break;
            }
        }
 
		///////////////////////////////////////
		// キー入力処理 ここから
		///////////////////////////////////////
		private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            // Shift works as a prefix: it only sets form1KeyShiftFlg. The next key is consumed
            // whatever it is, and only OemQuotes ("D*") and D3 ("D#") are looked up in the
            // string-keyed tables.
            if (e.KeyCode == Keys.ShiftKey)
            {
                form1KeyShiftFlg = 1;
                return;
            }
            if (form1KeyShiftFlg == 1)
            {
                if (e.KeyCode == Keys.OemQuotes)
                {
                    keyFunc(e, "D*");
                }
                else if (e.KeyCode == Keys.D3)
                {
                    keyFunc(e, "D#");
                }
                e.Handled = true;
                form1KeyShiftFlg = 0;
                return;
            }
            // f only becomes nonzero on tab 3. The switch first puts focus back on the tab's main
            // control, so the key reaches a known target.
            int f = 0;
            switch (tabSelectIndex)
            {
                case 0:
                    if (!wmListViewX3.Focused && !wmListViewX4.Focused)
                    {
                        wmListViewX3.Focus();
                    }
                    break;
                case 1:
                    if (wmListViewX5.Focused)
                    {
                        wmListViewX5.Focus();
                    }
                    else
                    {
                        wmListViewX2.Focus();
                    }
                    break;
                case 2:
                    if (!wmListViewX1.Focused)
                    {
                        wmListViewX1.Focus();
                    }
                    break;
                case 3:
                        // On tab 3, keys typed into textBox4 or pressed during resViewTabSelMode
                        // are left to the control untouched.
                        if (textBox4.Focused)
                        {
                            return;
                        }
                        if (resViewTabSelMode)
                        {
                            return;
                        }
                        // With AppStatus.refViewCBack on and textViewerStack non-empty, f becomes
                        // 3, which makes Left and Right call textViewerRCV below.
                        if (AppStatus.refViewCBack)
                        {
                            if (textViewerStack.Count > 0)
                            {
                                f =3 ;
                            }
                        }
                        if (!wmTextViewX1.Focused)
                        {
                            wmTextViewX1.Focus();
                        }
                    break;
                case 4:
                    // On tab 4, Tab from checkBox1 returns focus to textBox2. Keys in any of the
                    // four text boxes are left to the box and skip all shortcuts.
                    if (checkBox1.Focused)
                    {
                        if (e.KeyCode == Keys.Tab)
                        {
                            textBox2.Focus();
                            return;
                        }
                    }
                    if (   !textBox2.Focused 
                        && !textBox1.Focused
                        && !textBox6.Focused
                        && !textBox3.Focused)
                    {
                        break;
                    }
                    return;
                case 5:
                    break;
                default:
                    break;
            }

            // With AppStatus.useClrKey on, Back also works as a prefix. The next key chooses one
            // of clrKeyProc1 to 5 through rubProc: Return, Up, Down, Left or Right. Any other key
            // just cancels the prefix, and both key presses are marked handled.
            if (e.KeyCode == Keys.Back && AppStatus.useClrKey && form1KeyDelFlg == 0)
            {
                e.Handled = true;
                form1KeyDelFlg = 1;
                return;
            }
            else if(form1KeyDelFlg == 1)
            {
                clearKeyBuffer();
                if (e.KeyCode == Keys.Up)
                {
                    rubProc(AppStatus.clrKeyProc2);
                }
                else if(e.KeyCode == Keys.Down)
                {
                    rubProc(AppStatus.clrKeyProc3);
                }
                else if(e.KeyCode == Keys.Left)
                {
                    rubProc(AppStatus.clrKeyProc4);
                }
                else if(e.KeyCode == Keys.Right)
                {
                    rubProc(AppStatus.clrKeyProc5);
                }
                else if(e.KeyCode == Keys.Return)
                {
                    rubProc(AppStatus.clrKeyProc1);
                }
                e.Handled = true;
                form1KeyDelFlg = 0;
                return;
            }
            // Any key that reaches here clears a pending Back prefix.
            form1KeyDelFlg = 0;
            if (f > 0)
            {
                // Up, Down and Return are left to the focused control even when f is set.
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
                {
                    return;
                }
                if (e.KeyCode == Keys.Left)
                {
                    switch (f)
	                {
                        case 1:
                            e.Handled = true;
                            selectTab(1, false);
                            if (wmListViewX2.Data.Count > 0)
                            {
                                wmListViewX2.Focus();
                            }
                            else
                            {
                                wmListViewX5.Focus();
                                if (wmListViewX5.Data.Count > 0 && wmListViewX5.selectIndex < 0)
                                {
                                    wmListViewX5.setCursorPos(1);
                                    wmListViewX5.viewUpdate();
                                }
                            }
                            break;

                        case 3:
                            if (textViewerStack.Count > 0)
                            {
                                textViewerRCV();
                                e.Handled = true;
                            }
                            break;

                        case 5:
                            e.Handled = true;
                            selectTab(4);
                            break;                       
	                }
                    return;
                }

                if (e.KeyCode == Keys.Right)
                {
                    switch (f)
                    {
                        case 1:
                            e.Handled = true;
                            selectTab(3,false);
                            wmTextViewX1.Focus();
                            break;
                        case 3:
                            if (textViewerStack.Count > 0)
                            {
                                textViewerRCV();
                                e.Handled = true;
                            }
                            break;
                        case 5:
                            e.Handled = true;
                            selectTab(0);
                            break;
                    }
                    return;
                }
            }
            else
            {
            	// Arrow keys and Return are left to the focused control for list and text
            	// scrolling. All other keys go to keyFunc as shortcuts.
            	if( e.KeyCode == Keys.Up || e.KeyCode == Keys.Down
                 || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right
                 || e.KeyCode == Keys.Return)
            		return;
            }
			keyFunc(e);
		}
		/// <summary>
		/// Maps a key to a function number and runs it. AppStatus.keyCVTbl first remaps the full
		/// KeyData, including modifiers, to a Keys value. The current tab's table is tried next,
		/// and the shared functionKeyList is the fallback.
		/// </summary>
		private void keyFunc(System.Windows.Forms.KeyEventArgs e)
		{
			int f = 0;
            Keys k = e.KeyCode;
            if (AppStatus.keyCVTbl.ContainsKey(e.KeyData))
            {
                k = (Keys)AppStatus.keyCVTbl[e.KeyData];
            }
			// In image view only tab 3 has shortcuts, and they come from functionKeyList6 alone,
			// with no fallback. On other tabs every key is ignored while an image is shown.
			if(!viewImageMode)
			{
				switch(tabSelectIndex)
				{
					case 0:
						if(functionKeyList0.ContainsKey(k))
						{
							f = (int)functionKeyList0[k];
						}
						break;
					case 1:
						if(functionKeyList1.ContainsKey(k))
						{
							f = (int)functionKeyList1[k];
						}
						break;
					case 2:
						if(functionKeyList2.ContainsKey(k))
						{
							f = (int)functionKeyList2[k];
						}
						break;
					case 3:
						if(functionKeyList3.ContainsKey(k))
						{
							f = (int)functionKeyList3[k];
						}
						break;
					case 4:
						if(functionKeyList4.ContainsKey(k))
						{
							f = (int)functionKeyList4[k];
						}
						break;
					case 5:
						if(functionKeyList5.ContainsKey(k))
						{
							f = (int)functionKeyList5[k];
						}
						break;
				}
				if(f == 0) // !=だとキー番号にずれ発生
				{
					if(functionKeyList.ContainsKey(k))
					{
						f = (int)functionKeyList[k];
					}
				}
			}
			else
			{
				if(tabSelectIndex == 3)
				{
					if(functionKeyList6.ContainsKey(k))
					{
						f = (int)functionKeyList6[k];
					}
				}
			}
			// keyFuncProc receives the original e.KeyCode, not the remapped k. Only keys that map
			// to a positive function number are marked handled.
			if(f > 0)
			{
				if(e != null)
					e.Handled = true;
				keyFuncProc(f,e.KeyCode);
			}
		}
        /// <summary>
        /// Same lookup for the string keys made by the Shift prefix, without keyCVTbl remapping. On
        /// tab 3 image view uses functionKeyList6, and with no match there the shared fallback is
        /// skipped.
        /// </summary>
        private void keyFunc(System.Windows.Forms.KeyEventArgs e, string k)
		{
			int f = 0;
            switch (tabSelectIndex)
            {
                case 0:
                    if (functionKeyList0.ContainsKey(k))
                    {
                        f = (int)functionKeyList0[k];
                    }
                    break;
                case 1:
                    if (functionKeyList1.ContainsKey(k))
                    {
                        f = (int)functionKeyList1[k];
                    }
                    break;
                case 2:
                    if (functionKeyList2.ContainsKey(k))
                    {
                        f = (int)functionKeyList2[k];
                    }
                    break;
                case 3:
                    if (viewImageMode)
                    {
                        if (functionKeyList6.ContainsKey(k))
                        {
                            f = (int)functionKeyList6[k];
                        }
                    }
                    else if (functionKeyList3.ContainsKey(k))
                    {
                        f = (int)functionKeyList3[k];
                    }
                    break;
                case 4:
                    if (functionKeyList4.ContainsKey(k))
                    {
                        f = (int)functionKeyList4[k];
                    }
                    break;
                case 5:
                    if (functionKeyList5.ContainsKey(k))
                    {
                        f = (int)functionKeyList5[k];
                    }
                    break;
            }
            // If no tab-specific match was found, the shared functionKeyList is used unless image
            // view is active.
            if (f == 0) 
            {
                if (viewImageMode)
                {
                    return;
                }
                if (functionKeyList.ContainsKey(k))
                {
                    f = (int)functionKeyList[k];
                }
            }
			if(f > 0)
			{
				if(e != null)
					e.Handled = true;
				keyFuncProc(f,e.KeyCode);
			}
		}
    }//完
}
