/*
 * Turns key-function numbers and menu choices into actions on the main form, and handles cursor,
 * page and number jumps in its list and text views. keyFuncProc and rubProc each map their own
 * numbering to the same actions. keyFuncProc also stamps funcKeyClickTime, which Form1_KeyUp reads
 * for function 41. Navigation branches on tabSelectIndex and on which list view has focus. In tab
 * 3, jumps push the old position onto moveCursorStack so moveCursorBK can return to it. The popup
 * menus all reuse contextMenu1: each clears it, refills it and shows it at a tenth of the main
 * form's size.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace nya
{
	public partial class Form1 : System.Windows.Forms.Form
	{
    #region     ｷｰ処理

    //  機能発動
    private void keyFuncProc(int funcNo,Keys key)
    {
      // The stamp is taken before dispatch, even for numbers that do nothing here. Form1_KeyUp
      // subtracts it from the release time to choose between newSearch and search for function 41.
      funcKeyClickTime = DateTime.Now;
      // funcNo comes from the key-function table. Cases 1 to 5 select tabs 0 to 4 directly, and
      // any number not listed falls to default and does nothing.
      switch (funcNo)
      {
        // タブ切り替え・ｱｸﾃｨﾌﾞ化
        case 1:		// ｽﾚｯﾄﾞ一覧＜板
          selectTab(0);
          break;
        case 2:		// 板＜スレ一覧
          selectTab(1);
          break;
        case 3:		// 履歴＜ﾚｽ
          selectTab(2);
          break;
        case 4:		// ﾚｽ
          selectTab(3);
          break;
        case 5:		// 環境設定
          selectTab(4);
          break;
        
        // 新着板リストへ
        case 7:
          // Selects tab 1, then focuses wmListViewX5. In tab 1 the navigation methods branch on
          // wmListViewX5.Focused, so later top, bottom and page keys act on this list.
          selectTab(1,false);
          wmListViewX5.Focus();
          break;
        // メモリの板リストへ
        case 8:
          // Same tab, but wmListViewX5 loses focus. Tab 1 navigation then goes to wmListViewX2,
          // and only while viewBoard is non-null.
          selectTab(1,false);
          wmListViewX2.Focus();
          break;

        // WM間でこうじんりょく、べつわく
        case 9 :
          moveMainTabF();
          break;

        // こうしんﾎﾟｯﾌﾟｱｯﾌﾟﾒﾆｭｰ
        case 11 :
          koushinn();
          break;
        // ｼﾞｭﾝｶｲ系のﾍﾟｰｼﾞまで戻る
        case 12 :
          jyunnkai2ch();
          break;
        // 絞込み巡回開始
        case 13 :
          okiniJyunkai(1);
          break;
        // 巡回
        case 14 :
          historyCir();
          break;
        // ｻｲｼｭﾄｸ
        case 17 :
          saisyutoku();
          break;
        // 再ﾚｲｱｳﾄ
        case 18 :
          retypeset();
          break;
        // 履歴削除
        case 21 :
          // After the history store is cleared, only the views showing it are refreshed: the panel
          // when tabs and the history panel are both enabled, and the list when tab 3 is current.
          BBS.historyDb.clear();
          if(AppStatus.useTab && AppStatus.HistoryPanel)
            HisPanelUpdate();
          if(tabSelectIndex == 3)
            setHistoryList();
          break;
        // ｵｷﾆｲﾘ追加
        case 22 :
          addOkiniiri();
          break;
        // ﾛｸﾞを削除
        case 26 :
          // ﾄﾋﾟ削除
          deleteLog();
          break;
        // 環境設定ﾀﾌﾞへ行かずにﾀﾌﾞ環境設定を実行
        case 31 :
          setting();
          break;
        // Online/off__line切り替え
        case 32 :
          ChgOnOffLine();
          break;
        // 振動機能切り替え
        case 33 :
          VibrationOnOff();
          break;
        // ﾌﾟﾛｷｼ選択
        case 35 :
          SelProxy();
          break;
        // 自動ｽｸﾛｰﾙのON OFF
        case 36 :
          autoScrollWMVOnOff();
          break;
        // ﾗｲﾌﾞﾋﾞｭｰONOFF
        case 37 :
          liveViewOnOff();
          break;
        // 自動ｽｸﾛｰﾙ速度加速ﾊﾟﾈﾙON OFF
        case 38 :
          autoScrollSpeedAcceleratorPanelOnOff();
          break;
        // ｷｰﾜｰﾄﾞ検索
        case 42:
          newSearch();
          break;
        // ﾚｽ一覧を閉じる
        case 43 :
          resViewClose();
          break;
        // ﾃｷｽﾄ表示形式の切れ替え ﾜｲﾄﾞ・縦長・横長
        case 44 :
          chgViewMode();
          break;
        // LDで開く
        case 46:
          // Acts only while tab 3 is current and a topic is loaded in viewTopi.
          if(tabSelectIndex == 3  && viewTopi != null)
            linkDistillerCTM();
          break;
        // ﾚｽ番号指定状態へ
        case 50:
          moveCursorRP();
          break;
        // ページ下まで読む
        case 51 :
          moveCursorPD();
          break;
        // ページ上まで読む
        case 52 :
          moveCursorPU();
          break;
        // 前ページ下まで読む
        case 53 :
          moveCursorPPD();
          break;
        // 次ページ上まで読む
        case 54 :
          moveCursorPPU();
          break;
        // 先頭へ
        case 55 :
          moveCursorT();
          break;
        // 末尾へ
        case 56 :
          moveCursorB();
          break;
        // 番号ｼﾞｬﾝﾌﾟ
        case 57 :
          moveCursorNUM();
          break;
        // 横ｽｸﾛｰﾙ
        case 58 :
          // The pressed key is passed to the text view along with the scroll request. This and
          // case 59 do nothing outside tab 3.
          if(tabSelectIndex == 3)
            wmTextViewX1.scrollRightKK(key);
          break;
        case 59 :
          if(tabSelectIndex == 3)
            wmTextViewX1.scrollLeftKK(key);
          break;
        // 書き込みﾀﾌﾞを開く
        case 61 :
          write2chTab();
          break;
        // ﾚｽ抽出結果表示
        case 66:
          if(tabSelectIndex == 3)
            w2chQRes();
          break;
        // おきこんﾘｽﾄを開く
        case 71:
          viewOkiniListDialog();
          break;
        // 外部アプリ
        case 73:
          // An empty setting means no application is configured, so nothing is launched. Case 74
          // follows the same rule for the second application.
          if(AppStatus.ProcApplication1 != "")
            runExtProcB(AppStatus.ProcApplication1,"");
          break;
        // 外部アプリ
        case 74:
          if(AppStatus.ProcApplication2 != "")
            runExtProcB(AppStatus.ProcApplication2,"");
          break;
        // 履歴べつわく開閉
        case 75:
          HisTabOnOff();
          break;
        // 履歴べつわく切り替え
        case 76:
          HisTabSelMode();
          break;

        // These numbers do nothing here. 41 is among them because Form1_KeyUp acts on it on
        // release, using the time stamped above.
        case 6:
        case 10:
        case 15:
        case 16:
        case 19:
        case 20:
        case 23:
        case 24:
        case 25:
        case 27:
        case 28:
        case 29:
        case 30:
        case 34:
        case 39:
        case 40:
        case 41:
        case 45:
        case 47:
        case 48:
        case 49:
        case 60:
        case 62:
        case 63:
        case 64:
        case 65:
        case 67:
        case 68:
        case 69:
        case 70:
        case 72:
        case 77:
        case 78:
        case 79:
        case 80:
        case 97:
        case 100:
          break;
        // ｶｽﾀﾑﾒﾆｭｰ
        case 81:
          sortMenu();
          break;
        case 82:
          distillerMenu();
          break;
        case 83:
          jumpMenu();
          break;
        case 84:
          autoReloadMenu();
          break;
        case 85:
          viewImage_OrgSize();
          break;
        case 86:
          viewImage_Fit();
          break;
        case 87:
          viewImage_zoomI();
          break;
        case 88:
          viewImage_zoomO();
          break;
        case 89:
          viewImage_all();
          break;
        // ｱｲｺﾝ情報取得　ｵﾝｵﾌ
        case 90:
          IconInfoOnOff();
          break;
        // おきこみﾘｽﾄを開く
        case 91:
          viewOkiniListDialog();
          break;
        // ﾌﾟﾛﾊﾟﾃｨ
        case 92:
          viewProperty();
          break;
        // アスキー補正ON/OFF
        case 93:
          AA_OnOff();
          break;
        // 業務用ﾓｰﾄﾞ
        case 94:
          businessMode_OnOff();
          break;
        // ﾚｽ表示ﾓｰﾄﾞ切り替え
        case 95:
          chgResViewMode();
          break;
        // 板をｹｰﾀｲ化する　形状ﾓｰﾄﾞ改
        case 96:
          chgReduceAAMode();
          break;
        // ﾒﾆｭｰ部分のｱｸﾃｨﾌﾞ化 強制発動で削除
        case 98:
          // Synthesizes a press and then a release of the same virtual key through keybd_event.
          // The second call's flags include the key-up flag, which makes it the release.
          keybd_event(0x71,0,0,(UIntPtr)0);	//  ｷｰのPush
          keybd_event(0x71,0,6,(UIntPtr)0);	//  ｷｰのRelease
          break;
        // ｱﾌﾟﾘ終了
        case 99:
          Close();
          break;
        // ｶｽﾀﾑﾒﾆｭｰ
        case 101:
          // Cases 101 to 109 open custom menus 1 to 9, the same menus rubProc reaches with 42 to
          // 50.
          customMenu(1);
          break;
        case 102:
          customMenu(2);
          break;
        case 103:
          customMenu(3);
          break;
        case 104:
          customMenu(4);
          break;
        case 105:
          customMenu(5);
          break;
        case 106:
          customMenu(6);
          break;
        case 107:
          customMenu(7);
          break;
        case 108:
          customMenu(8);
          break;
        case 109:
          customMenu(9);
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Runs on every key release. The shift flag is reset before any early return, so it never
    /// stays set past a release.
    /// </summary>
    private void Form1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      form1KeyShiftFlg = 0;
      // ﾀｯﾁﾊﾟﾈﾙのShift
      if(form1KeyDelFlg == 1)
      {
        // While form1KeyDelFlg is 1 the release is consumed and nothing else is checked.
        e.Handled = true;
        return;		//  何もしない
      }
      
      //  他のキーに反応しないように押されたキーは無効にする
      if(functionKeyList.ContainsKey(e.KeyCode))
      {
        // Any key assigned in functionKeyList is marked handled so the focused control does not
        // also react to it.
        e.Handled = true;		//  is't process other then focus control

        // ｺﾝﾎﾞｷｰ用
        DateTime dntNow = DateTime.Now;
        // Time since the last keyFuncProc call, for any function number.
        TimeSpan span = dntNow - funcKeyClickTime;
        // 機能取得
        int tmpFnKKind = (int)functionKeyList[e.KeyCode];
        // Only function 41 acts on release; other assigned keys are merely swallowed.
        switch(tmpFnKKind)
        {
          case 41:
            // At 1000 ms or more a new search opens; below that the current search continues. For
            // example, 1500 ms gives newSearch and 400 ms gives search.
            if(span.TotalMilliseconds >= 1000)
              newSearch();
            else
            	#region 次に進む
              search();
              #endregion
            break;
          default:
            break;
        }
      }
    }
    #endregion

    #region     しおり
    //　しおり ﾊﾝﾄﾞﾗ
    private void moveCursorRP(object sender, System.EventArgs e)
    {
      moveCursorRP();
    }
    // しおり番号ｶｰｿﾙ表示
    private void moveCursorRP()
    {
      // Jumps to the reading position of the loaded topic, and only in tab 3.
      if(tabSelectIndex == 3 && viewTopi != null)
      {
        // ﾚｽ番号を先取　ﾚｽ番号なら破壊 ﾚｽが無ければ0
        int resN =  viewTopi.readpos+1;
        if(resN > 0 && resN < 9999)	// 1～9998までOK
        {
          // Pushing the current position first lets moveCursorBK return here.
          moveCursorStackPush(wmTextViewX1.getViewPosS());
          wmTextViewX1.ViewBlockNo = resN;
        }
      }
    }
		#endregion

		#region     移動
		// 先頭へ行く ﾊﾝﾄﾞﾗ
		private void moveCursorT(object sender, System.EventArgs e)
		{
			moveCursorT();
		}

		/// <summary>
		/// Moves to the start of the current tab's view. In tab 0, and for the focused wmListViewX5
		/// in tab 1, it only sets the cursor to 1 when the list has data and nothing is selected;
		/// otherwise nothing happens. Tab 1 without that focus, and tab 2, need a loaded board. In
		/// tab 3 the old position is pushed for moveCursorBK. Tab 4 does nothing.
		/// </summary>
		private void moveCursorT()
		{
			switch(tabSelectIndex)
			{
				case 0:
					if(wmListViewX3.Focused)
					{
						if(wmListViewX3.Data.Count > 0 && wmListViewX3.selectIndex < 0)
						{
							wmListViewX3.setCursorPos(1);
							wmListViewX3.viewUpdate();
						}
					}
					else
					{
						if(wmListViewX4.Data.Count > 0 && wmListViewX4.selectIndex < 0)
						{
							wmListViewX4.setCursorPos(1);
							wmListViewX4.viewUpdate();
						}
					}
					break;
				case 1:
					if(wmListViewX5.Focused)
					{
						if(wmListViewX5.Data.Count > 0 && wmListViewX5.selectIndex < 0)
						{
							wmListViewX5.setCursorPos(1);
							wmListViewX5.viewUpdate();
						}
					}
					else if(viewBoard != null)
						wmListViewX2.viewTop();
					break;
				case 2:
					if(viewBoard != null)
						wmListViewX1.viewTop();
					break;
				case 3:
					if(viewTopi != null)
					{
						moveCursorStackPush(wmTextViewX1.getViewPosS());
						wmTextViewX1.viewTop();
					}
					break;
				default :
					break;
			}
		}

		// 末尾へ行く ﾊﾝﾄﾞﾗ
		private void moveCursorB(object sender, System.EventArgs e)
		{
			moveCursorB();
		}

		/// <summary>
		/// Mirrors moveCursorT but calls viewBottom. For the tab 0 and wmListViewX5 lists the only
		/// precondition is a non-empty list, with no selection check.
		/// </summary>
		private void moveCursorB()
		{
			switch(tabSelectIndex)
			{
				case 0:
					if(wmListViewX3.Focused)
					{
						if(wmListViewX3.Data.Count > 0)
							wmListViewX3.viewBottom();
					}
					else
					{
						if(wmListViewX4.Data.Count > 0)
							wmListViewX4.viewBottom();
					}
					break;
				case 1:
					if(wmListViewX5.Focused)
					{
						if(wmListViewX5.Data.Count > 0)
							wmListViewX5.viewBottom();
					}
					else if(viewBoard != null)
						wmListViewX2.viewBottom();
					break;
				case 2:
					if(viewBoard != null)
						wmListViewX1.viewBottom();
					break;
				case 3:
					if(viewTopi != null)
					{
						moveCursorStackPush(wmTextViewX1.getViewPosS());
						wmTextViewX1.viewBottom();
					}
					break;
				default :
					break;
			}
		}
		#endregion
		#region     ページ移動

		#region ★1ﾍﾟｰｼﾞ前へ		moveCursorPU
		private void moveCursorPU(object sender, System.EventArgs e)
		{
			moveCursorPU();
		}

		/// <summary>
		/// Steps back one block in the current tab's view. Unlike top, bottom and number jumps, the
		/// tab 3 step pushes nothing, so moveCursorBK cannot undo it.
		/// </summary>
		private void moveCursorPU()
		{
			switch(tabSelectIndex)
			{
				case 0:
					if(wmListViewX3.Focused)
					{
						if(wmListViewX3.Data.Count > 0)
							wmListViewX3.viewBlockB();
					}
					else
					{
						if(wmListViewX4.Data.Count > 0)
							wmListViewX4.viewBlockB();
					}
					break;
				case 1:
					if(wmListViewX5.Focused)
					{
						if(wmListViewX5.Data.Count > 0)
							wmListViewX5.viewBlockB();
					}
					else if(viewBoard != null)
						wmListViewX2.viewBlockB();
					break;
				case 2:
					if(viewBoard != null)
						wmListViewX1.viewBlockB();
					break;
				case 3:
					if(viewTopi != null)
					{
						wmTextViewX1.viewBlockB();
					}
					break;
				default :
					break;
			}
		}
		#endregion
		#region ★1ﾍﾟｰｼﾞ先へ		moveCursorPD
		private void moveCursorPD(object sender, System.EventArgs e)
		{
			moveCursorPD();
		}

		/// <summary>
		/// Forward counterpart of moveCursorPU, with the same tab and focus rules and no stack push
		/// in tab 3.
		/// </summary>
		private void moveCursorPD()
		{
			switch(tabSelectIndex)
			{
				case 0:
					if(wmListViewX3.Focused)
					{
						if(wmListViewX3.Data.Count > 0)
							wmListViewX3.viewBlockF();
					}
					else
					{
						if(wmListViewX4.Data.Count > 0)
							wmListViewX4.viewBlockF();
					}
					break;
				case 1:
					if(wmListViewX5.Focused)
					{
						if(wmListViewX5.Data.Count > 0)
							wmListViewX5.viewBlockF();
					}
					else if(viewBoard != null)
						wmListViewX2.viewBlockF();
					break;
				case 2:
					if(viewBoard != null)
						wmListViewX1.viewBlockF();
					break;
				case 3:
					if(viewTopi != null)
					{
						wmTextViewX1.viewBlockF();
					}
					break;
				default :
					break;
			}
		}
		#endregion
		#region ★2ﾍﾟｰｼﾞ前へ		moveCursorPPU
		private void moveCursorPPU(object sender, System.EventArgs e)
		{
			moveCursorPPU();
		}

		/// <summary>
		/// Identical to moveCursorPU for the list tabs. Only tab 3 differs: it calls viewPageB
		/// instead of viewBlockB, so this is a larger step than the block step.
		/// </summary>
		private void moveCursorPPU()
		{
			switch(tabSelectIndex)
			{
				case 0:
					if(wmListViewX3.Focused)
					{
						if(wmListViewX3.Data.Count > 0)
							wmListViewX3.viewBlockB();
					}
					else
					{
						if(wmListViewX4.Data.Count > 0)
							wmListViewX4.viewBlockB();
					}
					break;
				case 1:
					if(wmListViewX5.Focused)
					{
						if(wmListViewX5.Data.Count > 0)
							wmListViewX5.viewBlockB();
					}
					else if(viewBoard != null)
						wmListViewX2.viewBlockB();
					break;
				case 2:
					if(viewBoard != null)
						wmListViewX1.viewBlockB();
					break;
				case 3:
					if(viewTopi != null)
						wmTextViewX1.viewPageB();
					break;
				default :
					break;
			}
		}
		#endregion
		#region ★2ﾍﾟｰｼﾞ先へ		moveCursorPPD
		private void moveCursorPPD(object sender, System.EventArgs e)
		{
			moveCursorPPD();
		}

		/// <summary>
		/// Identical to moveCursorPD for the list tabs. Tab 3 uses viewPageF, the page-sized step,
		/// instead of viewBlockF.
		/// </summary>
		private void moveCursorPPD()
		{
			switch(tabSelectIndex)
			{
				case 0:
					if(wmListViewX3.Focused)
					{
						if(wmListViewX3.Data.Count > 0)
							wmListViewX3.viewBlockF();
					}
					else
					{
						if(wmListViewX4.Data.Count > 0)
							wmListViewX4.viewBlockF();
					}
					break;
				case 1:
					if(wmListViewX5.Focused)
					{
						if(wmListViewX5.Data.Count > 0)
							wmListViewX5.viewBlockF();
					}
					else if(viewBoard != null)
						wmListViewX2.viewBlockF();
					break;
				case 2:
					if(viewBoard != null)
						wmListViewX1.viewBlockF();
					break;
				case 3:
					if(viewTopi != null)
						wmTextViewX1.viewPageF();
					break;
				default :
					break;
			}
		}
		#endregion
		#endregion

		#region     番号指定
		private void moveCursorNUM(object sender, System.EventArgs e)
		{
			moveCursorNUM();
		}

		/// <summary>
		/// Shows the Form9 dialog to ask for a block number, and only in tab 3 with a topic loaded.
		/// When the setting asks for it, IME conversion is first set to alphanumeric on the
		/// dialog's handle.
		/// </summary>
		private void moveCursorNUM()
		{
			if(tabSelectIndex == 3 && viewTopi != null)
			{
				// dialogbox
				Form9 form9 = new Form9();
				// IMEの自動変換を切る
				if(AppStatus.ChangeIMEmode)
					changeIMEMode(form9.Handle,IMEMODE.IMEMODE_ALPHA_NONE,false);
				DialogResult ret = form9.ShowDialog();
				if(ret == DialogResult.OK)
				{
					// ｼﾞｬﾝﾌﾟ
					try
					{
						// For example, "120" jumps to block 120. Text like "abc" or an empty box
						// throws, and the empty catch below ignores it. 12000 passes parsing but
						// fails the 1 to 9998 range check.
						int resN = Convert.ToInt32(form9.textBox1.Text);
						if(resN > 0 && resN < 9999)
						{
							moveCursorStackPush(wmTextViewX1.getViewPosS());
							wmTextViewX1.ViewBlockNo = resN;
						}
					}
					catch{}
				}
				// 設定戻す
				Activate();
				if(form9 != null)
				{
					form9.Dispose();
					form9 = null;
				}
			}
		}

		//  ﾚｽ一旦戻し
		private void moveCursorBK(object sender, System.EventArgs e)
		{
			moveCursorBK();
		}
		//  ﾚｽ一旦戻し
		private void moveCursorBK()
		{
			// Pops the most recently saved position and jumps back to it, in tab 3 only. An empty
			// stack means no jump.
			if(tabSelectIndex == 3 && viewTopi != null && moveCursorStack.Count > 0)
			{
				int N = (int)moveCursorStack.Pop();
				wmTextViewX1.ViewBlockNo = N;
			}
		}
		// 番号移動のｽﾀｯｸ
		private void moveCursorStackPush(int bno)
		{
			// Keeps the jump history bounded. Each push can trigger a trim, so the stack never
			// holds more than 15 entries after this returns.
			moveCursorStack.Push(bno);
			// 15を超えたら10以下にする
			if(moveCursorStack.Count > 15)
			{
				// For example, after the 16th push the 10 newest entries are popped into stk2,
				// which reverses them. Clear then drops the 6 oldest. Popping stk2 back restores
				// the original order, so the newest entry is still on top.
				Stack stk2 = new Stack();
				for(int ii=0;ii<10;ii++)
					stk2.Push(moveCursorStack.Pop());
				moveCursorStack.Clear();
				while(stk2.Count > 0)
					moveCursorStack.Push(stk2.Pop());
			}
		}
		#endregion
		#region     ﾙｯﾌﾟﾙｰﾌﾟ

		/// <summary>
		/// A second number-to-action table, with its own numbering separate from keyFuncProc. 52,
		/// 53 and unknown codes do nothing.
		/// </summary>
		private void rubProc(int code)
		{
			switch(code)
			{
				case 1:		//  ｱﾌﾟﾘ終了
					Close();
					break;
				case 2:		//  ﾚｽﾋﾞｭｰ終了
					resViewClose();
					break;
				case 3:		//  環境設定へ行く
					setting();
					break;
				case 4:
					koushinn();
					break;
				case 5:
					jyunnkai2ch();
					break;
				case 6:
					search();
					break;
				case 7:
					chgViewMode();
					break;
				case 8:
					okiniiriADD();
					break;
				case 9:
					write2chTab();
					break;
				case 10:
					menuItem1_Click();
					break;
				case 11:
					sortMenu();
					break;
				case 12:
					listSort1();
					break;
				case 13:
					listSort2();
					break;
				case 14:
					listSort3();
					break;
				case 15:
					listSort4();
					break;
				case 16:
					listSort5();
					break;
				case 17:
					distillerMenu();
					break;
				case 18:
					linkDistiller();
					break;
				case 19:
					textDistiller();
					break;
				case 20:
					idDistiller();
					break;
				case 21:
					resnumDistiller();
					break;
				case 22:
					blnumResDistiller();
					break;
				case 23:
					jumpMenu();
					break;
				case 24:
					moveCursorT();
					break;
				case 25:
					moveCursorB();
					break;
				case 26:
					moveCursorPU();
					break;
				case 27:
					moveCursorPD();
					break;
				case 28:
					moveCursorNUM();
					break;
				case 29:
					moveCursorBK();
					break;
				case 30:
					w2chQRes();
					break;
				case 31:
					relativeTopi();
					break;
				case 32:
					saisyutoku();
					break;
				case 33:
					retypeset();
					break;
				case 34:
					deleteLog();
					break;
				case 35:
					ClearHistoryList();
					break;
				case 36:
					autoReloadMenu();
					break;
				case 37:
					viewOkiniListDialog();
					break;
				case 38:
					viewProperty();
					break;
				case 39:
					SelProxy();
					break;
				case 40:
					liveViewOnOff();
					break;
				case 41:
					autoScrollWMVOnOff();
					break;
				case 42:		//　ｶｽﾀﾑﾒﾆｭｰ
					customMenu(1);
					break;
				case 43:
					customMenu(2);
					break;
				case 44:
					customMenu(3);
					break;
				case 45:
					customMenu(4);
					break;
				case 46:
					customMenu(5);
					break;
				case 47:
					customMenu(6);
					break;
				case 48:
					customMenu(7);
					break;
				case 49:
					customMenu(8);
					break;
				case 50:
					customMenu(9);
					break;
				case 51:		// ﾒﾆｭｰ部分のｱｸﾃｨﾌﾞ化 強制発動しない正規送りﾒﾆｭｰは常設しないので。2006/02/23
					// Same synthesized press and release as keyFuncProc case 98.
					keybd_event(0x71,0,0,(UIntPtr)0);	//  ｷｰのPush
					keybd_event(0x71,0,6,(UIntPtr)0);	//  ｷｰのRelease
					break;
				case 52:
				case 53:
				default :
					break;
			}
		}
		
		
		/// <summary>
		/// EventHandler-shaped wrappers, so each custom menu can be attached where an event handler
		/// is required.
		/// </summary>
		private void customMenu1(object sender, System.EventArgs e){customMenu(1);}
		private void customMenu2(object sender, System.EventArgs e){customMenu(2);}
		private void customMenu3(object sender, System.EventArgs e){customMenu(3);}
		private void customMenu4(object sender, System.EventArgs e){customMenu(4);}
		private void customMenu5(object sender, System.EventArgs e){customMenu(5);}
		private void customMenu6(object sender, System.EventArgs e){customMenu(6);}
		private void customMenu7(object sender, System.EventArgs e){customMenu(7);}
		private void customMenu8(object sender, System.EventArgs e){customMenu(8);}
		private void customMenu9(object sender, System.EventArgs e){customMenu(9);}
		
		// カスタム
		#region ㎡ カスタム1-9
		private void customMenu(int munuNo)
		{
			// contextMenu1 is shared with the other popup menus, so it is cleared first.
			contextMenu1.MenuItems.Clear();
			try
			{
				switch(munuNo)
				{
					case 1:
						// A setting of length 0 or 1 adds nothing, which leaves the menu empty so
						// it is not shown. Numbers outside 1 to 9 also leave it empty.
						if(AppStatus.customKeyMenu1.Length > 1)
							setMenuItemM(AppStatus.customKeyMenu1,contextMenu1,-1);
						break;
					case 2:
						if(AppStatus.customKeyMenu2.Length > 1)
							setMenuItemM(AppStatus.customKeyMenu2,contextMenu1,-1);
						break;
					case 3:
						if(AppStatus.customKeyMenu3.Length > 1)
							setMenuItemM(AppStatus.customKeyMenu3,contextMenu1,-1);
						break;
					case 4:
						if(AppStatus.customKeyMenu4.Length > 1)
							setMenuItemM(AppStatus.customKeyMenu4,contextMenu1,-1);
						break;
					case 5:
						if(AppStatus.customKeyMenu5.Length > 1)
							setMenuItemM(AppStatus.customKeyMenu5,contextMenu1,-1);
						break;
					case 6:
						if(AppStatus.customKeyMenu6.Length > 1)
							setMenuItemM(AppStatus.customKeyMenu6,contextMenu1,-1);
						break;
					case 7:
						if(AppStatus.customKeyMenu7.Length > 1)
							setMenuItemM(AppStatus.customKeyMenu7,contextMenu1,-1);
						break;
					case 8:
						if(AppStatus.customKeyMenu8.Length > 1)
							setMenuItemM(AppStatus.customKeyMenu8,contextMenu1,-1);
						break;
					case 9:
						if(AppStatus.customKeyMenu9.Length > 1)
							setMenuItemM(AppStatus.customKeyMenu9,contextMenu1,-1);
						break;
				}
				// The position is a tenth of the form's size; a 480 by 640 form gives point (48,
				// 64). Any exception while building or showing is swallowed by the empty catch,
				// leaving whatever items were added.
				if(contextMenu1.MenuItems.Count > 0)
				{
					//メニューの表示
					contextMenu1.Show((Control)mainForm, 
						new System.Drawing.Point(mainForm.Width/10, mainForm.Height/10));
				}
			}
			catch
			{
			}
		}
		#endregion

		#region ㎡　ソート
		/// <summary>
		/// Builds the list sort menu, only in tab 2 with a board loaded. Eight items are added in a
		/// fixed order, each wired to its listSort handler, and the menu is always shown.
		/// </summary>
		private void sortMenu()
		{
			if(tabSelectIndex != 2 || viewBoard == null)
				return;
			contextMenu1.MenuItems.Clear();
			//追加するメニュー
			System.Windows.Forms.MenuItem menuItem;
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(listSort1);
			menuItem.Text = "番号順";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(listSort2);
			menuItem.Text = "レス数順";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(listSort3);
			menuItem.Text = "取得レス数順";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(listSort4);
			menuItem.Text = "取得レス順";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(listSort5);
			menuItem.Text = "勢い";
			contextMenu1.MenuItems.Add(menuItem);

			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(listSort7);
			menuItem.Text = "新着スレ順";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(listSort8);
			menuItem.Text = "未読レス数順";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(listSort9);
			menuItem.Text = "既得新着レス数順";
			contextMenu1.MenuItems.Add(menuItem);
			
			//メニューの表示
			contextMenu1.Show((Control)mainForm, 
				new System.Drawing.Point(mainForm.Width/10, mainForm.Height/10));
		}
		#endregion

		#region ㎡　蒸留
		/// <summary>
		/// Builds the filter menu, only in tab 3 with a topic loaded. Each of the five items calls
		/// one distiller handler.
		/// </summary>
		private void distillerMenu()
		{
			if(tabSelectIndex != 3 || viewTopi == null)
				return;
			contextMenu1.MenuItems.Clear();
			//追加するメニュー
			System.Windows.Forms.MenuItem menuItem;
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(linkDistiller);
			menuItem.Text = "レス・Httpリンク";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(textDistiller);
			menuItem.Text = "テキスト";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(idDistiller);
			menuItem.Text = "ID";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(resnumDistiller);
			menuItem.Text = "被アンカーレス";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(blnumResDistiller);
			menuItem.Text = "引用";
			contextMenu1.MenuItems.Add(menuItem);
			
			//メニューの表示
			contextMenu1.Show((Control)mainForm, 
				new System.Drawing.Point(mainForm.Width/10, mainForm.Height/10));
		}
		#endregion

		#region ㎡ 表示移動 ﾚｽｼﾞｬﾝﾌﾟ
		private void jumpMenu()
		{
			// Allows tabs 0 to 3 but still requires a loaded topic. Each item calls a navigation
			// handler, which then acts on whichever tab is current when it is clicked.
			if(tabSelectIndex > 3 || viewTopi == null)
				return;
			contextMenu1.MenuItems.Clear();
			//追加するメニュー
			System.Windows.Forms.MenuItem menuItem;

			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(moveCursorT);
			menuItem.Text = "先頭";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(moveCursorB);
			menuItem.Text = "末尾";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(moveCursorPU);
			menuItem.Text = "前レス";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(moveCursorPD);
			menuItem.Text = "次レス";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(moveCursorNUM);
			menuItem.Text = "番号指定";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(moveCursorBK);
			menuItem.Text = "戻る";
			contextMenu1.MenuItems.Add(menuItem);
			
			//メニューの表示
			contextMenu1.Show((Control)mainForm, 
				new System.Drawing.Point(mainForm.Width/10, mainForm.Height/10));
		}
		#endregion

		#region ﾁｪｯｸ 5,10,15,30,60,90,120
		
		/// <summary>
		/// Offers auto-reload intervals of 5 to 120 minutes plus a stop item. It opens only in tab
		/// 3 with a topic loaded.
		/// </summary>
		private void autoReloadMenu()
		{
			if(tabSelectIndex != 3 || viewTopi == null)
				return;
			contextMenu1.MenuItems.Clear();
			//追加するメニュー
			System.Windows.Forms.MenuItem menuItem;
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(AutoReload005);
			menuItem.Text = "5分";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(AutoReload010);
			menuItem.Text = "10分";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(AutoReload015);
			menuItem.Text = "15分";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(AutoReload030);
			menuItem.Text = "30分";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(AutoReload060);
			menuItem.Text = "60分";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(AutoReload090);
			menuItem.Text = "90分";
			contextMenu1.MenuItems.Add(menuItem);
			
			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(AutoReload120);
			menuItem.Text = "120分";
			contextMenu1.MenuItems.Add(menuItem);

			menuItem = new System.Windows.Forms.MenuItem();
			menuItem.Click += new System.EventHandler(AutoReloadStop);
			menuItem.Text = "停止（終了）";
			contextMenu1.MenuItems.Add(menuItem);
			
			contextMenu1.Show((Control)mainForm, 
				new System.Drawing.Point(mainForm.Width/10, mainForm.Height/10));
		}

		#endregion
		#endregion

		#region     ｷｰﾜｰﾄﾞ検索
		// スレ一覧検索
		private void viewTopicList(DB.Topics topis)
		{
			// The order matters: data is cleared, the topic items are added, the length is
			// updated, and only then is the view redrawn.
			wmListViewX1.Data.clear();	// 初クリアをしないとエラー
			ArrayList wmlvList = topis.getTopidatas();
			wmListViewX1.Data.addWMLVI(wmlvList);
			wmListViewX1.setDatalength();
			wmListViewX1.view();
		}
		// キーワード検索（文字でぬりつぶし）
		private void topiSearch(string searchWord)
		{
			// An empty word is ignored. The search runs only over rows already loaded in
			// wmListViewX1 and does nothing when the list is empty; afterwards the cursor goes to
			// row 1.
			if(searchWord == "")
				return;
			if(wmListViewX1.Data.Count > 0)
			{
				// データ内だけ検索
				wmListViewX1.Data.search(searchWord);
				mainForm.wmListViewX1.setCursorPos(1);
				wmListViewX1.view();
			}
		}

		// 全ログ検索
		private void topiSearchAllLog(string searchWord)
		{
			if(searchWord == "")
				return;
			// Clearing viewBoard means tab 2 top, bottom and page moves do nothing until a board
			// is loaded again, because they check viewBoard.
			viewBoard = null;
			wmListViewX1.Data.clear();	// 初クリアをしないとエラー
			ArrayList datas = BBS.topicDB.searchAllLogTL(searchWord);
			// A null or empty result leaves the list empty, but the cursor is still reset and the
			// view redrawn.
			if(datas != null && datas.Count > 0)
			{
				wmListViewX1.Data.add(datas);
			}
			mainForm.wmListViewX1.setCursorPos(1);
			wmListViewX1.view();
		}
		#endregion
	}
}
