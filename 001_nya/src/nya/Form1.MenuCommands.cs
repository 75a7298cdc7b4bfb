/*
 * Handles the main form's layout reactions and its menu and icon commands. A form resize stores
 * the new size, switches the list views between their two layouts, reloads the text view's
 * wallpaper for the orientation and redraws the lists. A panel10 resize (p10Resize) sets the top
 * panel's height, places the icon picture boxes and sizes wmListViewX3 from saved values in
 * AppStatus.listviewPosTbl; a panel4 resize writes wmListViewX5's size back into that table unless
 * resizeworkFlg shows p10Resize is running. Most menu handlers call a parameterless twin that
 * branches on tabSelectIndex, toggles an AppStatus flag with its check marks in a
 * menuItemSwitchTbl group, or pushes settings into wmTextViewX1 before viewUpdate.
 */
using System;
using OpenNETCF.Windows.Forms;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.Drawing;
using Microsoft.VisualBasic;

namespace nya
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns early during form initialisation, before mainForm exists, or when the size
		/// matches MFwidthBak/MFheightBak, so repeated events at the same size do no work. Only
		/// strictly wider-than-tall counts as landscape; a square form takes the portrait branch.
		/// </summary>
		private void Form1_Resize(object sender, System.EventArgs e)
		{
			if (formIniFlag) return;
            if (mainForm == null) return;
			if (MFwidthBak == this.Width && MFheightBak == this.Height) return;
			
			// panel6 is collapsed to height 0 through DelGe.setPanelHeight each time the size
			// really changes.
			DelGe.setPanelHeight(panel6, 0);
			MFwidthBak = this.Width;
			MFheightBak = this.Height;
			
			if (this.Width>this.Height)
			{
				wmListViewX1.TateFlg = false;
				wmListViewX2.TateFlg = false;

				// An empty wallpaper path skips the reload and keeps whatever bitmap the text view
				// already holds.
				if (AppStatus.IDviewWallPaperL != "")
				{
					try 
					{
						if (wmTextViewX1.wallPaper != null) wmTextViewX1.wallPaper.Dispose();
						// The field is nulled between Dispose and the new Bitmap, so if loading
						// throws, the swallowed exception leaves wallPaper null rather than
						// pointing at a disposed image.
						wmTextViewX1.wallPaper = null;

						wmTextViewX1.wallPaper = new Bitmap(AppStatus.IDviewWallPaperL);
					}
					catch
					{
					}
				}
			}
			else
			{
				wmListViewX1.TateFlg = true;
				wmListViewX2.TateFlg = true;

				if (AppStatus.IDviewWallPaperP != "")
				{
					try 
					{
						if (wmTextViewX1.wallPaper != null) wmTextViewX1.wallPaper.Dispose();
						wmTextViewX1.wallPaper = null;

						wmTextViewX1.wallPaper = new Bitmap(AppStatus.IDviewWallPaperP);
					}
					catch
					{
					}
				}
				
			}

			// Both lists redraw whether or not a wallpaper was loaded, so the TateFlg change
			// always takes effect.
			wmListViewX1.view();
			wmListViewX2.view();			
		}

		private void panel10_Resize(object sender, System.EventArgs e)
		{
			if (F1RSFlg)
			{//		タブで一番後ろのパネルがリサイズされた時（インフォバーの横幅再計算）

				// Re-layout happens only while F1RSFlg is set; otherwise resizes of this panel are
				// ignored.
				p10Resize();
			}
		}
		private void p10Resize()
		{
            SuspendLayout();
			tateyokoBak = tateyokoBakW;

			// resizeworkFlg stops panel4_Resize from recording list sizes that this method itself
			// produces; the finally block clears it even if layout throws.
			resizeworkFlg = true;

			try
			{
				// The sizing block runs only when the main form's width differs from F1Wak, so
				// height-only changes skip it but still reach the pictureBox8 placement below.
				// F1Wak is stored before the zero-size check, so a later call at the same form
				// width skips this block.
				if (F1Wak != mainForm.Width)
				{
					F1Wak = mainForm.Width;

					int width = panel10.Width;
					int hight = panel10.Height;

					// A zero-sized panel10 ends the method here; ResumeLayout is called before
					// returning because the one at the end would be skipped, and finally still
					// clears resizeworkFlg.
					if (width == 0 || hight == 0) 
					{
                        ResumeLayout();
                        return;
					}
				
					if (mainForm.Width>mainForm.Height)
					{
						// quickResWinOpn takes priority over IconInfoOnOffFlag when choosing the
						// saved height.
						if (quickResWinOpn||AppStatus.IconInfoOnOffFlag)
						{
                            if (quickResWinOpn)
                            {
                                // In landscape the top panel needs at least one icon row: with a
                                // 32-pixel icon the minimum is 48, so a saved height of 0 or 40
                                // becomes 48 while 60 is kept.
                                if (AppStatus.QRHeight == 0 || AppStatus.QRHeight < (pictureBox1.Width + 16))
                                {
                                    panel1.Height = (pictureBox1.Width + 16);
                                }
                                else
                                {
                                    panel1.Height = AppStatus.QRHeight;
                                }
                            }
                            else if (AppStatus.IconInfoOnOffFlag)
                            {
                                if (AppStatus.infoHeight == 0 || AppStatus.infoHeight < (pictureBox1.Width + 16))
                                {
                                    panel1.Height = (pictureBox1.Width + 16);
                                }
                                else
                                {
                                    panel1.Height = AppStatus.infoHeight;
                                }
                            }
                            else
                            {
                                panel1.Height = 0;
                            }
						}
						else
						{
							panel1.Height = 0;
						}
						//					ボタンの配置
						int n = pictureBox1.Width + 4;
                        // A panel shorter than two rows (n*2+12, 84 for a 32-pixel icon) gets all
                        // six icons in one right-aligned row at y=14, pictureBox4 rightmost. With
                        // n=36 and panel1 width 240, pictureBox6 sits at x=20 and label3/textBox4
                        // are 240-226=14 wide.
                        if (panel1.Height < (n * 2 + 12))
                        {
                            pictureBox6.Location = new System.Drawing.Point(panel1.Width - (n * 6 + 4), 14);
                            pictureBox5.Location = new System.Drawing.Point(panel1.Width - (n * 5 + 4), 14);
                            pictureBox1.Location = new System.Drawing.Point(panel1.Width - (n * 4 + 4), 14);
                            pictureBox2.Location = new System.Drawing.Point(panel1.Width - (n * 3 + 4), 14);
                            pictureBox3.Location = new System.Drawing.Point(panel1.Width - (n * 2 + 4), 14);
                            pictureBox4.Location = new System.Drawing.Point(panel1.Width - (n * 1 + 4), 14);

                            label3.Width = panel1.Width - (n * 6 + 10);
                            textBox4.Width = panel1.Width - (n * 6 + 10);
                        }
                        else
                        {
                            // Otherwise the icons form two rows of three; the second row's y is
                            // the icon width plus 17 (49 for a 32-pixel icon), and the label keeps
                            // the width left of three slots.
                            pictureBox1.Location = new System.Drawing.Point(panel1.Width - (n * 2 + 4), pictureBox1.Width + 17);
                            pictureBox2.Location = new System.Drawing.Point(panel1.Width - (n * 2 + 4), 14);
                            pictureBox3.Location = new System.Drawing.Point(panel1.Width - (n * 1 + 4), pictureBox1.Width + 17);
                            pictureBox4.Location = new System.Drawing.Point(panel1.Width - (n * 1 + 4), 14);
                            pictureBox5.Location = new System.Drawing.Point(panel1.Width - (n * 3 + 4), pictureBox1.Width + 17);
                            pictureBox6.Location = new System.Drawing.Point(panel1.Width - (n * 3 + 4), 14);

                            label3.Width = panel1.Width - (pictureBox1.Width + 4) * 3 - 10;
                            textBox4.Width = panel1.Width - (pictureBox1.Width + 4) * 3 - 10;
                        }
						// Setting 0 docks the list to the left and uses saved slot 20 as its
						// width; any other value docks it to the top using slot 22 as its height.
						if (AppStatus.landscapeList1==0)
						{
							wmListViewX3.Dock = DockStyle.Left;
							splitter1.Dock = DockStyle.Left;
							splitter1.Width = 4;
							
							// A saved width counts only above 20; otherwise half the panel is
							// used.
							if (AppStatus.listviewPosTbl[20]>20)
							{
								wmListViewX3.Width = AppStatus.listviewPosTbl[20];
							}
							else
							{
								wmListViewX3.Width = width/2;
							}
							// A width that leaves fewer than 20 pixels of panel also falls back to
							// half: saved 230 in a 240-wide panel becomes 120.
							if (wmListViewX3.Width>width-20)
							{
								wmListViewX3.Width = width/2;
							}
						}
						else
						{
							wmListViewX3.Dock = DockStyle.Top;
							splitter1.Dock = DockStyle.Top;
							splitter1.Height = 4;

			
							// Same rule as the width: the saved height counts only above 20 and
							// must leave 20 pixels of panel, else half the height is used.
							if (AppStatus.listviewPosTbl[22]>20)
							{
								wmListViewX3.Height = AppStatus.listviewPosTbl[22];
							}
							else
							{
								wmListViewX3.Height = hight/2;
							}
							if (wmListViewX3.Height>hight-20)
							{
								wmListViewX3.Height = hight/2;
							}
						}
					}
					else
					{//						ポートレート
						if (quickResWinOpn||AppStatus.IconInfoOnOffFlag)
						{
                            if (quickResWinOpn)
                            {
                                // In portrait the minimum is always two icon rows, (icon width +
                                // 4) * 2 + 12, which is 84 for a 32-pixel icon, so the two-row
                                // placement below always fits.
                                if (AppStatus.QRHeight == 0 || AppStatus.QRHeight < (((pictureBox1.Width + 4) * 2) + 12))
                                {
                                    panel1.Height = ((pictureBox1.Width + 4) * 2) + 12;
                                }
                                else
                                {
                                    panel1.Height = AppStatus.QRHeight;
                                }
                            }
                            else if (AppStatus.IconInfoOnOffFlag)
                            {
                                if (AppStatus.infoHeight == 0 || AppStatus.infoHeight < (((pictureBox1.Width + 4) * 2) + 12))
                                {
                                    panel1.Height = ((pictureBox1.Width + 4) * 2) + 12;
                                }
                                else
                                {
                                    panel1.Height = AppStatus.infoHeight;
                                }
                            }
                            else
                            {
                                panel1.Height = 0;
                            }
						}
						else
						{
							panel1.Height = 0;
						}
						//						ボタンの配置
						pictureBox1.Location = new System.Drawing.Point(panel1.Width - ((pictureBox1.Width+4)*2 + 4), pictureBox1.Width + 17);
						pictureBox2.Location = new System.Drawing.Point(panel1.Width - ((pictureBox1.Width+4)*2 + 4), 14);
						pictureBox3.Location = new System.Drawing.Point(panel1.Width - (pictureBox1.Width+4 + 4), pictureBox1.Width + 17);
						pictureBox4.Location = new System.Drawing.Point(panel1.Width - (pictureBox1.Width+4 + 4), 14);
						pictureBox5.Location = new System.Drawing.Point(panel1.Width - ((pictureBox1.Width+4)*3 + 4), pictureBox1.Width + 17);
						pictureBox6.Location = new System.Drawing.Point(panel1.Width - ((pictureBox1.Width+4)*3 + 4), 14);

						label3.Width = panel1.Width - (pictureBox1.Width + 4) * 3 - 10;
						textBox4.Width = panel1.Width - (pictureBox1.Width + 4) * 3 - 10;

						// Portrait reads slots 0 (left-docked width) and 2 (top-docked height)
						// with the same 20-pixel and half-size rules as landscape.
						if (AppStatus.portraitList1==0)
						{
							wmListViewX3.Dock = DockStyle.Left;
							splitter1.Dock = DockStyle.Left;
							splitter1.Width = 4;

							if (AppStatus.listviewPosTbl[0]>20)
							{
								wmListViewX3.Width = AppStatus.listviewPosTbl[0];
							}
							else
							{
								wmListViewX3.Width = width/2;
							}
							if (wmListViewX3.Width>width-20)
							{
								wmListViewX3.Width = width/2;
							}
						}
						else
						{
							wmListViewX3.Dock = DockStyle.Top;
							splitter1.Dock = DockStyle.Top;
							splitter1.Height = 4;

							if (AppStatus.listviewPosTbl[2]>20)
							{
								wmListViewX3.Height = AppStatus.listviewPosTbl[2];
							}
							else
							{
								wmListViewX3.Height = hight/2;
							}
							if (wmListViewX3.Height>hight-20)
							{
								wmListViewX3.Height = hight/2;
							}
						}
					}
				}

					//	opinfoアイコンの配置
				if (pictureBox8.Visible)
				{
                    // With IconInfoOnOffFlag the icon is right-aligned to label3's right edge,
                    // converted to form coordinates by adding panel1's location; otherwise it goes
                    // to the bottom-right corner of the current tab panel, inset by jyunkaiInfoWL
                    // horizontally and 2 pixels vertically.
                    try
                    {
                        if (AppStatus.IconInfoOnOffFlag)
                        {
                            int x = panel1.Location.X;
                            int x1 = label3.Width + label3.Location.X - pictureBox8.Width;
                            pictureBox8.Location = new System.Drawing.Point(x + x1, panel1.Location.Y + label3.Location.Y);
                        }
                        else
                        {
                            // A tab index outside 0..4 leaves pictureBox8 where it is.
                            switch (tabSelectIndex)
                            {
                                case 0:
                                    pictureBox8.Location = new System.Drawing.Point(tabPanel1.Width - (pictureBox8.Width + jyunkaiInfoWL),
                                        tabPanel1.Height - (pictureBox8.Height + 2));
                                    break;
                                case 1:
                                    pictureBox8.Location = new System.Drawing.Point(tabPanel2.Width - (pictureBox8.Width + jyunkaiInfoWL),
                                        tabPanel2.Height - (pictureBox8.Height + 2));
                                    break;
                                case 2:
                                    pictureBox8.Location = new System.Drawing.Point(tabPanel3.Width - (pictureBox8.Width + jyunkaiInfoWL),
                                        tabPanel3.Height - (pictureBox8.Height + 2));
                                    break;
                                case 3:
                                    pictureBox8.Location = new System.Drawing.Point(tabPanel4.Width - (pictureBox8.Width + jyunkaiInfoWL),
                                        tabPanel4.Height - (pictureBox8.Height + 2));
                                    break;
                                case 4:
                                    pictureBox8.Location = new System.Drawing.Point(tabPanel5.Width - (pictureBox8.Width + jyunkaiInfoWL),
                                        tabPanel5.Height - (pictureBox8.Height + 2));
                                    break;
                            }
                        }
                    }
                    catch
                    {
                    }
				}

			}
			catch
			{
			}
			finally
			{	
				resizeworkFlg = false;
			}
            // Reached after the try/finally whether or not layout threw, pairing the SuspendLayout
            // at the start.
            ResumeLayout();
		}

		private void panel4_Resize(object sender, System.EventArgs e)
		{
			//		デフォルトタブのタブで一番後ろのパネルがリサイズされた時（listview横幅記録）
			if (resizeworkFlg) return;

            SuspendLayout();

			// Writes to the odd neighbours of the slots p10Resize reads: 21/23 in landscape, 1/3
			// in portrait, width or height depending on the docking setting for the second list.
			if (this.Width>this.Height)
			{
				if (AppStatus.landscapeList2==0)
				{
					AppStatus.listviewPosTbl[21]= wmListViewX5.Width;
				}
				else
				{
					AppStatus.listviewPosTbl[23] = wmListViewX5.Height;
				}
			}
			else
			{
				if (AppStatus.portraitList2==0)
				{
					AppStatus.listviewPosTbl[1] = wmListViewX5.Width;
				}
				else
				{
					AppStatus.listviewPosTbl[3] = wmListViewX5.Height;
				}
			}

            ResumeLayout();
		}
		private void selItemMessage(object obj)
		{
			//			ｽﾚ情報、板情報アイテムが選ばれた時のメッセージ
			if (obj != null)
			{
				// A topic without its own board name falls back to its parent's. Any non-topic
				// object is cast to DB.OkiniData; type "1" shows only the title, "2" shows board
				// and title, and other types leave label3 unchanged.
				if (obj is DB.TopicData)
				{
					if (((DB.TopicData)obj).boardname!="")
					{
						DelGe.LBL_setTxt(label3, "《" + ((DB.TopicData)obj).boardname + "》 " + ((DB.TopicData)obj).title);
					}
					else
					{
						DelGe.LBL_setTxt(label3, "《" + ((DB.TopicData)obj).parent.boardname + "》 " + ((DB.TopicData)obj).title);
					}
				}
				else 
				{
					if (((DB.OkiniData)obj).type=="1")
					{
						DelGe.LBL_setTxt(label3, "《" + ((DB.OkiniData)obj).title + "》");
					}
					else if (((DB.OkiniData)obj).type=="2")
					{
						DelGe.LBL_setTxt(label3, "《" + ((DB.OkiniData)obj).board + "》 " + ((DB.OkiniData)obj).title);
					}
				}
			}
		}
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			//			お気に入りに追加
			addOkiniiri();
		}
		/// <summary>
		/// Acts only on tab 0 with wmListViewX4 focused or tab 2 with wmListViewX1 focused; other
		/// tabs or focus do nothing. selectIndex is 1-based with 0 meaning no selection, hence the
		/// -1 when reading Data.
		/// </summary>
		private void addOkiniiri()
		{
			//			お気に入りに追加する
			int i = tabSelectIndex;
			switch (i)
			{
				case 0:
					//												板リストメニュー
					if (wmListViewX4.Focused)
					{
						if (wmListViewX4.selectIndex>0)
						{
							// The category goes into one pool and a topic into another, chosen by
							// the string key; the pool is saved, the list redrawn and focus
							// returned to the source list.
							BBS.okiniiriDb.add("板",(DB.CategoryData)wmListViewX4.Data[wmListViewX4.selectIndex-1].tag);
							BBS.okiniiriDb.save();
							viewOkiniList();
							wmListViewX4.Focus();
						}
					}
					break;
				case 2:
					//												板以外メニュー
					if (wmListViewX1.Focused)
					{
						if (wmListViewX1.selectIndex>0)
						{
							BBS.okiniiriDb.add("おきにいり",(DB.TopicData)wmListViewX1.Data[wmListViewX1.selectIndex-1].tag);
							BBS.okiniiriDb.save();
							viewOkiniList();
							wmListViewX1.Focus();
						}
					}
					break;
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			menuItem1_Click();
		}
        /// <summary>
        /// Clears res-view tab selection mode and leaves order-change mode first, so deletion never
        /// runs while entries are being reordered.
        /// </summary>
        private void menuItem1_Click()
		{
			//			削除
			resViewTabSelMode = false;
			if (okiniChgOrdModeFlg)
			{
				okiniChgOrdModeFlg = false;
				wmListViewX2.editMode = false;
			}

			if (wmListViewX2.Focused)
			{
				if (selectOkiPL == null) return;

				if (wmListViewX2.Data.Count>0)
				{
					// Only a selection within 1..Count is deleted; it is passed zero-based to
					// okiniiriDelModeM and the pool is then saved.
					if (wmListViewX2.selectIndex>0 && wmListViewX2.selectIndex <= wmListViewX2.Data.Count)
					{
						int i = wmListViewX2.selectIndex;

						okiniiriDelModeM(selectOkiPL, i-1);
                        BBS.okiniiriDb.save();
					}
				}
				wmListViewX2.Focus();
			}
			else if (wmListViewX5.Focused)
			{
				// selectIndex is 1-based and is converted with -1 before op.delete, bounded by 0..okiniPL.Count-1.
				int n = wmListViewX5.selectIndex - 1;
				if (n >= 0)
				{
					// A missing pool means nothing is deleted; after a delete the order-change
					// selection is reset to -1 so it cannot point past the shortened list.
					DB.OKINIPOOL op = BBS.okiniiriDb.get("板");
					if (op != null)
					{
						if (n >=0 && n<op.okiniPL.Count)
						{
							op.delete(n);

							BBS.okiniiriDb.save();
							okiniChgOrdModeSelN = -1;
							viewOkiniBD();
						}
					}
				}
				wmListViewX5.Focus();
			}
		}

		/// <summary>
		/// Clears every entry of the selected pool at once, only when wmListViewX2 has focus;
		/// nothing happens with no selected pool.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			//				全削除
			if (wmListViewX2.Focused)
			{
				if (selectOkiPL == null) return;

				selectOkiPL.okiniPL.Clear();

				BBS.okiniiriDb.save();
				viewOkiniList();
				wmListViewX2.Focus();
			}
		}

		private void pictureBox3_Click(object sender, System.EventArgs e)
		{
			//		接続  ON　OFF
			ChgOnOffLine();
		}
		private void ChgOnOffLine()
		{
			// Flips AppStatus.local between 0 and 1; any non-zero value is treated as 1 and
			// becomes 0. Menu items in group 0 are checked exactly when local becomes 0, and the
			// icon image pair used (5/6 or 0/1) depends on JyunkaiVibration.
			if (AppStatus.local==0)
			{
				AppStatus.local = 1;
                if (AppStatus.JyunkaiVibration)
                {
                    pictureBox3.Image = imageList3.Images[5];
                }
                else
                {
                    pictureBox3.Image = imageList3.Images[0];
                }
				foreach (MenuItem mi in menuItemSwitchTbl[0])
				{
					mi.Checked = false;
				}
			}
			else
			{
				AppStatus.local = 0;
                if (AppStatus.JyunkaiVibration)
                {
                    pictureBox3.Image = imageList3.Images[6];
                }
                else
                {
                    pictureBox3.Image = imageList3.Images[1];
                }
				foreach (MenuItem mi in menuItemSwitchTbl[0])
				{
					mi.Checked = true;
				}
			}
		}

		private void chgReduceAAMode(object sender, System.EventArgs e)
		{
			//							AA縮小ビューのON/OFF
			chgReduceAAMode();
		}
		/// <summary>
		/// The toggles here share one pattern: flip the AppStatus flag, set every item in its
		/// menuItemSwitchTbl group to match (3 here, 8 for reverse, 2 for AA, 4 for business mode),
		/// copy the flag to wmTextViewX1 and redraw.
		/// </summary>
		private void chgReduceAAMode()
		{
			if (AppStatus.reduceAA)
			{
				AppStatus.reduceAA=false;
				foreach (MenuItem mi in menuItemSwitchTbl[3])
				{
					mi.Checked = false;
				}
			}
			else
			{
				AppStatus.reduceAA=true;
				foreach (MenuItem mi in menuItemSwitchTbl[3])
				{
					mi.Checked = true;
				}
			}

			wmTextViewX1.reduceAA = AppStatus.reduceAA;
			wmTextViewX1.viewUpdate();
		}

		private void chgReverseAA(object sender, System.EventArgs e)
		{
			//							AA反転ビューのON/OFF
			chgReverseAA();
		}
		private void chgReverseAA()
		{
			if (AppStatus.reverseAA)
			{
				AppStatus.reverseAA=false;
				foreach (MenuItem mi in menuItemSwitchTbl[8])
				{
					mi.Checked = false;
				}
			}
			else
			{
				AppStatus.reverseAA=true;
				foreach (MenuItem mi in menuItemSwitchTbl[8])
				{
					mi.Checked = true;
				}
			}

			wmTextViewX1.reverseAA = AppStatus.reverseAA;
			wmTextViewX1.viewUpdate();
		}

		private void AA_OnOff(object sender, System.EventArgs e)
		{
			//							AAのON/OFF
			AA_OnOff();
		}
		private void AA_OnOff()
		{
			if (AppStatus.AAOnOff)
			{
				AppStatus.AAOnOff=false;
				foreach (MenuItem mi in menuItemSwitchTbl[2])
				{
					mi.Checked = false;
				}
			}
			else
			{
				AppStatus.AAOnOff=true;
				foreach (MenuItem mi in menuItemSwitchTbl[2])
				{
					mi.Checked = true;
				}
			}
			wmTextViewX1.AAOnOff = AppStatus.AAOnOff;
			wmTextViewX1.viewUpdate();
		}

		private void businessMode_OnOff(object sender, System.EventArgs e)
		{
			//							ビジネスモードのON/OFF
			businessMode_OnOff();
		}
		private void businessMode_OnOff()
		{
			// Both branches first clear the hide flags and restore AAOnOff from AppStatus, so
			// switching on starts from a clean state and switching off undoes every change.
			if (AppStatus.businessMode)
			{
				AppStatus.businessMode=false;
				foreach (MenuItem mi in menuItemSwitchTbl[4])
				{
					mi.Checked = false;
				}
				
				wmTextViewX1.hideName=false;
				wmTextViewX1.hideMail=false;
				wmTextViewX1.hideID=false;

				wmTextViewX1.AAOnOff = AppStatus.AAOnOff;
			}
			else
			{
				AppStatus.businessMode=true;
				foreach (MenuItem mi in menuItemSwitchTbl[4])
				{
					mi.Checked = true;
				}
				wmTextViewX1.hideName=false;
				wmTextViewX1.hideMail=false;
				wmTextViewX1.hideID=false;

				wmTextViewX1.AAOnOff = AppStatus.AAOnOff;

				// businessModeType is a bit mask: 1 hides names, 2 mail, 4 IDs, 8 turns AA off in
				// the view only, leaving AppStatus.AAOnOff unchanged. For example 5 hides names
				// and IDs but shows mail.
				int businessModeType = AppStatus.businessModeType;

				if ((businessModeType & 0x1)!=0)
				{
					wmTextViewX1.hideName = true;
				}
				if ((businessModeType & 0x2)!=0)
				{
					wmTextViewX1.hideMail = true;
				}
				if ((businessModeType & 0x4)!=0)
				{
					wmTextViewX1.hideID = true;
				}
				if ((businessModeType & 0x8)!=0)
				{
					wmTextViewX1.AAOnOff = false;
				}
			}
			wmTextViewX1.viewUpdate();
		}

		private void koushinn(object sender, System.EventArgs e)
		{
			//							更新
			koushinn();
		}
		/// <summary>
		/// Leaves res-view tab selection mode first, then forces a garbage collection and blocks
		/// this thread for 500 ms before refreshing.
		/// </summary>
		private void koushinn()
		{
            if (resViewTabSelMode) sureTabSelout();

            int k = tabSelectIndex;
			System.GC.Collect();
			System.Threading.Thread.Sleep(500);

			//		レス番参照画像のキャッシュ削除
			wmTextViewX1.imgCacheDEL(13);

			switch (k)
			{
				case 0://板
					updateMode = true;
					updateBoardList();
					break;
				case 1://オキニイリ
					// Tab 1 refreshes nothing here; it only focuses whichever list
					// tabSelectOkiniList shows.
					if (tabSelectOkiniList==0)
					{
						if (!wmListViewX5.Focused)
						{
							wmListViewX5.Focus();
						}
					}
					else
					{
						if (!wmListViewX2.Focused)
						{
							wmListViewX2.Focus();
						}
					}
					break;
				case 2://スレ
					if (viewBoard!=null)
					{
						// Moves the cursor to the first item (1-based), updates the board, redraws
						// its topics and clears the label.
						wmListViewX1.setCursorPos(1);
						viewBoard.update2();
						viewTopicList(viewBoard);
						label3.Text = "";
						wmListViewX1.Focus();
					}
					break;
				case 3://レス
					if (viewTopi!=null)
					{
						// The view position is saved before updating so it can be restored after
						// the reload.
						saveViewPos(false);
						if (viewTopiTSDT != null)
						{
							updateMode = true;
							
							viewTopiTSDT.update(true);

							wmTextViewX1.Focus();
						}
					}
					break;
			}
			
		}

		private void saisyutoku(object sender, System.EventArgs e)
		{
			//							最終取得メニュー
			saisyutoku();
		}
		/// <summary>
		/// Clears midokuokiniFlg and res-view tab selection mode on any tab, but only tab 3
		/// reloads. The topic's get, size and saved position are reset and its log deleted, then
		/// its TSDB entry is fetched or created, cleared and updated, so the whole thread is
		/// fetched again.
		/// </summary>
		private void saisyutoku()
		{

			midokuokiniFlg = false;
			resViewTabSelMode = false;

			int k = tabSelectIndex;

			switch (k)
			{
				case 3:  //		レスビュー
					if (viewTopi!=null)
					{
						saveViewPos(false);
						
						viewTopi.get = "";
                        viewTopi.size = 0;
                        viewTopi.viewPosBak = 0;
						viewTopi.deleteLog();

						viewTopiTSDT = BBS.TXDB.TSDB.get(viewTopi);
						if (viewTopiTSDT==null)
						{
							viewTopiTSDT = BBS.TXDB.TSDB.Add(viewTopi);
						}
						if (viewTopiTSDT != null)
						{
							updateMode = true;
							viewTopiTSDT.clear();
							viewTopiTSDT.update();
						}
						wmTextViewX1.Focus();
					}
					break;
			}
		}

		/// <summary>
		/// Each of these four icon handlers passes its configured proc code to rubProc; pictureBox3
		/// instead toggles the connection state.
		/// </summary>
		private void pictureBox2_Click(object sender, System.EventArgs e)
		{
			//							モード切り替えアイコン2(上から3番目)
			rubProc(AppStatus.Icon2Proc);
		}

		private void pictureBox4_Click(object sender, System.EventArgs e)
		{
			//							モード切り替えアイコン3(上から2番目)
			rubProc(AppStatus.Icon3Proc);
		}

		private void pictureBox5_Click(object sender, System.EventArgs e)
		{
			//							モード切り替えアイコン4(上から4番目)
			rubProc(AppStatus.Icon4Proc);
		}

		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
			//							モード切り替えアイコン5(1番上)
			rubProc(AppStatus.Icon5Proc);
		}
		/// <summary>
		/// Maps iconPicBoxs in order to Icon2Proc, Icon3Proc, Icon4Proc and Icon5Proc; further
		/// boxes get code 0. Only codes 36, 40 and 41 change an image, picking one of two by
		/// current state; e.g. Icon3Proc 40 with liveViewFlg set gives the second box image 12.
		/// </summary>
		private void setIconMD()
		{
			int icp;
			int i = 0;
			foreach (PictureBox iD in iconPicBoxs)
			{

				switch (i)
				{
					case 0:
						icp = AppStatus.Icon2Proc;
						break;
					case 1:
						icp = AppStatus.Icon3Proc;
						break;
					case 2:
						icp = AppStatus.Icon4Proc;
						break;
					case 3:
						icp = AppStatus.Icon5Proc;
						break;
					default:
						icp = 0;
						break;
				}

				i++;

				switch (icp)
				{
					case 36://									自動更新モード
						if (autoReloadTime>0)
						{
							iD.Image = imageList1.Images[14];
						}
						else
						{
							iD.Image = imageList1.Images[13];
						}
						break;
					case 40://									ライブビューモード
						if (liveViewFlg)
						{
							iD.Image = imageList1.Images[12];
						}
						else
						{
							iD.Image = imageList1.Images[11];
						}
						break;
					case 41://									オートスクロールモード
						if (wmTextViewX1.autoScrollMode)
						{
							iD.Image = imageList1.Images[16];
						}
						else
						{
							iD.Image = imageList1.Images[15];
						}
						break;
				}
			}
		}

		private void search(object sender, System.EventArgs e)
		{
			//								検索メニュー
			search();
		}
		/// <summary>
		/// On tab 2 the dialog is prefilled with the history and the last word, and the IME is
		/// switched to kana before it opens and back afterwards when ChangeIMEmode is set.
		/// </summary>
		private void search()
		{
			int k = tabSelectIndex;
			Form7 form;

			switch (k)
			{
				case 2://スレ
					form = new Form7();
					foreach (string word in AppStatus.topiSearchWords)
					{
						form.comboBox1.Items.Add(word);
					}
					if (AppStatus.ChangeIMEmode)
					{
						changeIMEMode(mainForm.Handle, IMEMODE.IMEMODE_KANA_JAPANESE, false);
					}
					form.comboBox1.Text = AppStatus.topiSearchWord;
					if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						// The word is stored even when empty, but only non-empty words enter the
						// history.
						AppStatus.topiSearchWord = form.comboBox1.Text;
						if (form.comboBox1.Text != "")
						{
							// Keeps the history most-recent-first with no duplicates and at most
							// 20 words: a word already present is moved to the front, and a full
							// list of 20 loses its last entry before the insert.
							if (AppStatus.topiSearchWords.Contains(form.comboBox1.Text))
							{
								AppStatus.topiSearchWords.Remove(form.comboBox1.Text);
							}
							while (AppStatus.topiSearchWords.Count >= 20)
							{
								AppStatus.topiSearchWords.RemoveAt(AppStatus.topiSearchWords.Count - 1);
							}
							AppStatus.topiSearchWords.Insert(0, form.comboBox1.Text);

							// The radio buttons choose the search kind; with none checked the
							// history is still updated but no search runs.
							if (form.radioButton1.Checked)
							{
								topiSearch(AppStatus.topiSearchWord);
							}
							else if (form.radioButton2.Checked)
							{
								topiSearchAllLog(AppStatus.topiSearchWord);
							}
							else if (form.radioButton3.Checked)
							{
								topiSearch2ch(AppStatus.topiSearchWord);
							}
						}
					}
					form.Dispose();
					Activate();
					if (AppStatus.ChangeIMEmode)
					{
						changeIMEMode(mainForm.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
					}
					break;
				case 3://レス
					// Once a res search word is set the dialog is skipped and the view searches
					// again with the same word; clearing resSearchWord brings the dialog back.
					if (AppStatus.resSearchWord == "")
					{
						form = new Form7();
						form.radioButton1.Visible = false;
						form.radioButton2.Visible = false;
						form.radioButton3.Visible = false;
						form.comboBox2.Visible = false;
						foreach (string word in AppStatus.resSearchWords)
						{
							form.comboBox1.Items.Add(word);
						}
						if (AppStatus.ChangeIMEmode)
						{
							changeIMEMode(mainForm.Handle, IMEMODE.IMEMODE_KANA_JAPANESE, false);
						}
						form.comboBox1.Text = AppStatus.resSearchWord;
						if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							AppStatus.resSearchWord = form.comboBox1.Text;
							if (form.comboBox1.Text != "")
							{
								if (AppStatus.resSearchWords.Contains(form.comboBox1.Text))
								{
									AppStatus.resSearchWords.Remove(form.comboBox1.Text);
								}
								while (AppStatus.resSearchWords.Count >= 20)
								{
									AppStatus.resSearchWords.RemoveAt(AppStatus.resSearchWords.Count - 1);
								}
								AppStatus.resSearchWords.Insert(0, form.comboBox1.Text);

								wmTextViewX1.searchWord = AppStatus.resSearchWord;
								wmTextViewX1.search();
							}
						}
						Activate();
						form.Dispose();
						if (AppStatus.ChangeIMEmode)
						{
							changeIMEMode(mainForm.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
						}
					}
					else
					{
						wmTextViewX1.search();
					}
					break;
			}

		}

		private void newSearch(object sender, System.EventArgs e)
		{
			//								新規検索メニュー
			newSearch();
		}
		/// <summary>
		/// Unlike search, always opens the dialog, even with a word already set, so a new word can
		/// be entered; on tab 2 it always runs topiSearch regardless of the radio buttons.
		/// </summary>
		private void newSearch()
		{
			int k = tabSelectIndex;
			Form7 form;

			switch (k)
			{
				case 2://スレ
					form = new Form7();
					foreach (string word in AppStatus.topiSearchWords)
					{
						form.comboBox1.Items.Add(word);
					}
					if (AppStatus.ChangeIMEmode)
					{
						changeIMEMode(mainForm.Handle, IMEMODE.IMEMODE_KANA_JAPANESE, false);
					}
					form.comboBox1.Text = AppStatus.topiSearchWord;
					if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						AppStatus.topiSearchWord = form.comboBox1.Text;
						if (form.comboBox1.Text != "")
						{
							if (AppStatus.topiSearchWords.Contains(form.comboBox1.Text))
							{
								AppStatus.topiSearchWords.Remove(form.comboBox1.Text);
							}
							while (AppStatus.topiSearchWords.Count >= 20)
							{
								AppStatus.topiSearchWords.RemoveAt(AppStatus.topiSearchWords.Count - 1);
							}
							AppStatus.topiSearchWords.Insert(0, form.comboBox1.Text);

							topiSearch(AppStatus.topiSearchWord);
						}
					}
					Activate();
					form.Dispose();
					if (AppStatus.ChangeIMEmode)
					{
						changeIMEMode(mainForm.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
					}
					break;
				case 3://レス
					form = new Form7();
					form.radioButton1.Visible = false;
					form.radioButton2.Visible = false;
					form.radioButton3.Visible = false;
					form.comboBox2.Visible = false;
					foreach (string word in AppStatus.resSearchWords)
					{
						form.comboBox1.Items.Add(word);
					}
					if (AppStatus.ChangeIMEmode)
					{
						changeIMEMode(mainForm.Handle, IMEMODE.IMEMODE_KANA_JAPANESE, false);
					}
					form.comboBox1.Text = AppStatus.resSearchWord;
					if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						AppStatus.resSearchWord = form.comboBox1.Text;
						if (form.comboBox1.Text != "")
						{
							if (AppStatus.resSearchWords.Contains(form.comboBox1.Text))
							{
								AppStatus.resSearchWords.Remove(form.comboBox1.Text);
							}
							while (AppStatus.resSearchWords.Count >= 20)
							{
								AppStatus.resSearchWords.RemoveAt(AppStatus.resSearchWords.Count - 1);
							}
							AppStatus.resSearchWords.Insert(0, form.comboBox1.Text);

							wmTextViewX1.searchWord = AppStatus.resSearchWord;
							wmTextViewX1.search();
						}
					}
					Activate();
					form.Dispose();
					if (AppStatus.ChangeIMEmode)
					{
						changeIMEMode(mainForm.Handle, IMEMODE.IMEMODE_ALPHA_NONE, false);
					}
					break;
			}

		}
		
		private void ClearSearchHistory(object sender, System.EventArgs e)
		{
			//						ワード履歴を削除
			ClearSearchHistory();
		}
		/// <summary>
		/// Clears only the word list for tabs 2 and 3; the current search word stays, so the next
		/// dialog is still prefilled with it.
		/// </summary>
		private void ClearSearchHistory()
		{
			//						ワード履歴を削除

			int k = tabSelectIndex;

			switch (k)
			{
				case 2:
					AppStatus.topiSearchWords.Clear();
					break;
				case 3:
					AppStatus.resSearchWords.Clear();
					break;
			}
		}

		private void jyunnkai(object sender, System.EventArgs e)
		{
			//							順回り
			jyunnkai2ch();
		}
		/// <summary>
		/// Tab 1 focuses the list shown by tabSelectOkiniList, then starts okiniJyunkai(1) in
		/// update mode; tab 3 runs historyCir; tabs 0 and 2 do nothing.
		/// </summary>
		private void jyunnkai2ch()
		{
            int k = tabSelectIndex;

			switch (k)
			{
				case 1://オキニイリ
					if (tabSelectOkiniList==0)
					{
						if (!wmListViewX5.Focused)
						{
							wmListViewX5.Focus();
						}
					}
					else
					{
						if (!wmListViewX2.Focused)
						{
							wmListViewX2.Focus();
						}
					}
					updateMode = true;
					okiniJyunkai(1);
					break;
				case 2://						スレヒストリー
					break;
				case 3://						レス
					updateMode = true;
					historyCir();
					break;
			}
		}

		private void menuItem5_Popup(object sender, System.EventArgs e)
		{
		}
	}
}
