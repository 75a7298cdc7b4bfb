/*
 * Shows pictures in pictureBox7, either one image file or the image entries of a ZIP archive, and
 * lets the user zoom, drag, rotate, copy the file elsewhere or open it in an external viewer.
 * Loading puts the decoded bitmap in Picture. The sizing methods (viewImage_all, viewImage_Fit,
 * viewImage_OrgSize, viewImage_zoomI, viewImage_zoomO) then set imgScale and the imgsize_* fields;
 * below 100 percent they also keep a pre-resized copy in PictureRs. viewImage draws Picture or
 * PictureRs at the offset imgVpos_x/imgVpos_y onto the off-screen canvas PictureBMP and hands it
 * to pictureBox7. viewImageMode gates the sizing methods, and viewImage_close releases every
 * bitmap and archive stream before returning to the tab view.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using WMTextView;

namespace nya
{
	public partial class Form1 : System.Windows.Forms.Form
	{
			//----------------------------------------------------------
			public void imageViewMenu(object sender, System.EventArgs e)
			{
			}

			//----------------------------------------------------------
			//タイマーでの呼び出し用
			private void imageViewZVD()
			{
				// Parameterless wrapper that passes the stored imgfilePath as the archive path,
				// for call sites that cannot pass arguments.
				imageViewZV(imgfilePath);
			}
			//
			//	========================================================
			//	画像を表示　ZIPファイル内の画像を表示：ファイル名の昇順で表示
			//	
				public void imageViewZV(string zipPath)
				{
					// A missing path does nothing at all: the mode flags, menu and picture box are
					// left as they were.
					if(System.IO.File.Exists(zipPath))
					{
    	
						string fnExt;
	
						// viewImageMode lets the sizing and drag methods act; viewImageZV marks
						// archive browsing, as opposed to the single-file view that imageView sets
						// up.
						viewImageMode = true;
						viewImageZV = true;

						// The two menu fields are pointed at the viewer's items and the main menu
						// is rebuilt with only those two, so the bar offers just close and the
						// viewer menu while an image is shown.
						this.menuItem4 = tabMentDmyR;
						this.menuItem5 = imageViewMenuI;

						menuItem4.Text = "閉じる";
						menuItem5.Text = "メニュー";

						// Usermenu
						mainMenu1.MenuItems.Clear();
						//
						mainMenu1.MenuItems.Add(menuItem4);
						mainMenu1.MenuItems.Add(menuItem5);

						//	picturebox
						DelGe.PBox_setPBoxVis(pictureBox7, true);
						//
						//	フォーカスをテキストボックスへ
						DelGe.TB_focus(textBox7);
						//
						imageViewZVfn = zipPath;
						// This first pass opens the archive read-only only to list its entries;
						// both streams are closed again before any picture is decoded.
						imageViewZVfs = new System.IO.FileStream(imageViewZVfn, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
						imageViewZVzs = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(imageViewZVfs);
	
						// Clearing the list and resetting the position means every archive starts
						// at its first image in sort order.
						imageViewZVlist.Clear();
						imageViewZVpos = 0;

						// ic counts every entry, including folders and non-images, so it is the
						// 1-based position of the entry in the archive stream; imageViewZVimg
						// calls GetNextEntry that many times to reach it again.
						int ic=0;
						ICSharpCode.SharpZipLib.Zip.ZipEntry zEntry;
						//リストに入れる
						while ((zEntry = imageViewZVzs.GetNextEntry()) != null)
						{
							ic++;
							if (!zEntry.IsDirectory)
							{
								// The extension check is case-insensitive through ToLower, and
								// only .jpg, .gif, .png and .bmp are kept.
								fnExt = System.IO.Path.GetExtension(zEntry.Name).ToLower();
								if(fnExt == ".jpg" || fnExt == ".gif" || fnExt == ".png" || fnExt == ".bmp")
								{
									imageViewZVlist.Add(zEntry.Name + "\u0001" + ic.ToString());
								}
							}
						}
						//
						if(imageViewZVlist.Count > 0)
						{
							// This is a plain string sort, not a numeric one, so "img10.jpg" comes
							// before "img2.jpg".
							imageViewZVlist.Sort();
						}
						//
						imageViewZVzs.Close();
						// Both streams are closed here; imageViewZVimg reopens the file for each
						// picture it shows.
						imageViewZVfs.Close();
    			//
    			if(imageViewZVlist.Count > 0)
    			{
    				// An archive with no matching images leaves the viewer mode and menu switched
    				// on with nothing drawn.
    				imageViewZVimg();
    			}
				}
			}
			//
			//	ZV
			public void imageViewZV_F()
			{
				// Steps forward but clamps at the last item without redrawing; with Count 3 and
				// pos 2, pos becomes 3, fails the test and is set back to 2.
				imageViewZVpos++;
				if(imageViewZVpos < imageViewZVlist.Count)
				{
					imageViewZVimg();
				}
				else
				{
					imageViewZVpos = imageViewZVlist.Count-1;
				}
			}
			/// <summary>
			/// Mirror of imageViewZV_F: stepping back from 0 gives -1, which is reset to 0 without
			/// redrawing.
			/// </summary>
			public void imageViewZV_B()
			{
				imageViewZVpos--;
				if(imageViewZVpos >= 0)
				{
					imageViewZVimg();
				}
				else
				{
					imageViewZVpos = 0;
				}
			}
			/// <summary>
			/// ZipInputStream only reads forward, so each display reopens the archive and walks
			/// entries from the start to the stored position; the cost grows with the entry's place
			/// in the archive.
			/// </summary>
			public void imageViewZVimg()
			{
				// aaa[1] is the stream position that imageViewZV appended after the separator.
				string[] aaa = imageViewZVlist[imageViewZVpos].Split('\u0001');
				int ic = Convert.ToInt32(aaa[1]);
				imageViewZVfs = new System.IO.FileStream(imageViewZVfn, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				imageViewZVzs = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(imageViewZVfs);
				//
				ICSharpCode.SharpZipLib.Zip.ZipEntry zEntry = null;
				//
				for (int i=0;i<ic;i++)
				{
					// After the loop zEntry is the ic-th entry and the stream is positioned on its
					// data, so the Read calls below return that entry's bytes.
					zEntry = imageViewZVzs.GetNextEntry();
				}
    		//
    		if (!zEntry.IsDirectory)
    		{
						System.IO.FileStream fs = null;
						System.IO.MemoryStream ms = null;
						//
						//	表示画像クリア
						if(PictureBMP != null)
						{
							PictureBMP.Dispose();
							pictureBox7.Image = null;
						}
						// The old canvas is disposed and detached from the box before a new one is
						// made at the box's current size, so the box never shows a disposed
						// bitmap.
						PictureBMP = new Bitmap(pictureBox7.Width, pictureBox7.Height);

						try
    				{
	    				//
							ms = new System.IO.MemoryStream();
							// The entry is copied in 20 KB chunks into memory so the decoder gets
							// a seekable stream; Read returns 0 at the end of the current entry.
							byte[] buf = new byte[1024 * 20];//20KB
							int size;
							while ((size = imageViewZVzs.Read(buf, 0, buf.Length)) > 0)
							{
								ms.Write(buf, 0, size);
    					}
    					ms.Flush();
    					// Rewinds so the decoder, or the fallback below, reads from the first
    					// byte.
    					ms.Position = 0;
							//
	    				//
    				  try
    				  {
	    				  //
	    				  //	表示画像割り当て
      					if(Picture != null)
      					{
      						Picture.Dispose();
      					}
      					Picture = null;
      					//				
    				  	Picture = new Bitmap(ms);
    				  	// The using block disposes the first decode once the copy exists, so only
    				  	// the converted bitmap stays in Picture.
    				  	using (Bitmap b = Picture) Picture = new Bitmap(b); // 端末の Bitmap と同じく画面の形式(ここでは 32bit)にする。パレット画像のままでは回転の LockBits が通らない
    				  	//
    				  	imgsize_ox = Picture.Width;
							imgsize_oy = Picture.Height;
							// 1000 differs from the fit scale viewImage_all computes for most
							// pictures, so its imgScale != siz test rebuilds PictureRs for the new
							// image.
							imgScale = 1000;

	    				viewImage_all();
    				  }
    				  catch
    				  {
	    				  ms.Position = 0;
	    				  // If Bitmap cannot decode the bytes, the same memory stream is rewound
	    				  // and handed to WMimage.CreateThumbnail with 1000 by 1000, and the
	    				  // result is converted to a Bitmap.
	    				  OpenNETCF.Drawing.Imaging.IBitmapImage ibmpImg = WMimage.CreateThumbnail(ms, 1000, 1000);
	    				  Picture = OpenNETCF.Drawing.Imaging.ImageUtils.IBitmapImageToBitmap(ibmpImg);
							  //
							  imgsize_ox = Picture.Width;
								imgsize_oy = Picture.Height;
							  //
	  					  //
	    				  viewImage_review();
	    				}
    				}
    				catch
    				{
    				}
    				finally
    				{
	    				// The finally block closes the memory copy whether decoding worked or not;
	    				// the archive streams stay in their fields until viewImage_close closes
	    				// them.
	    				if(ms != null)
	    				{
	    					ms.Close();
	    				}
	    				if(fs != null)
	    				{
	    					fs.Close();
	    				}
    				}
    		}
			}

			//----------------------------------------------------------
			//タイマーでの呼び出し用
			private void imageViewD()
			{
				// Parameterless wrapper that reloads imgfilePath, for call sites that cannot pass
				// arguments.
				imageView(imgfilePath);
			}
			//
			//	========================================================
			//	画像を表示
			//	
				public void imageView(string filePath)
				{
					//
					//	ロード画像があればクリア
					if(Picture != null)
					{
						// Picture is released before the existence check, so a missing path leaves
						// the viewer with no loaded image.
						Picture.Dispose();
					}
					Picture = null;
					//
					if(System.IO.File.Exists(filePath))
					{
						// The path is kept for the review, save and external-viewer actions, which
						// all read imgfilePath.
						imgfilePath = filePath;
	
						this.viewImageMode = true;
						this.viewImageZV = false;

						this.menuItem4 = tabMentDmyR;
						this.menuItem5 = imageViewMenuI;

						this.menuItem4.Text = "閉じる";
						this.menuItem5.Text = "メニュー";

						// Usermenu
						this.mainMenu1.MenuItems.Clear();
						//
						this.mainMenu1.MenuItems.Add(menuItem4);
						this.mainMenu1.MenuItems.Add(menuItem5);
						//
						//	picturebox
						DelGe.PBox_setPBoxVis(pictureBox7, true);
						//
						//	フォーカスをテキストボックスへ
						DelGe.TB_focus(textBox7);
						//
						//	移動位置初期化
						imgVpos_x=0;
						// A new image always starts with its top-left corner at the top-left of
						// the box.
						imgVpos_y=0;
    				//
	    			//	表示画像クリア
	    			if(PictureBMP != null)
	    			{
	  					PictureBMP.Dispose();
	  					pictureBox7.Image = null;
	    			}
						// The canvas is recreated at the box's size and filled with WhiteSmoke; a
						// failing Clear is ignored so loading continues.
						PictureBMP = new Bitmap(pictureBox7.Width, pictureBox7.Height);
	    			//
							//以下背景クリア： NEW
	    			//
    					Graphics grphW = Graphics.FromImage(this.PictureBMP);
    					try
    					{
	    					//
    						grphW.Clear(System.Drawing.Color.WhiteSmoke);
    					}
    					catch
    					{
    						//
    						//	強制的にクリアするので、エラーの場合はのぞく
    					}
    					finally
    					{
    						grphW.Dispose();
    					}
    					//
    					//
    					if(PictureRs != null)
    					{
    						// Any resized copy from the previous image is released before the new
    						// file is decoded.
    						PictureRs.Dispose();
    					}
    					//
    					//	リサイズ等
    					//
						try{
    						// The whole file is read into memory and decoded from there, so the
    						// Bitmap does not keep the file itself open.
    						PictureRs = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(filePath)));
    						using (Bitmap b = PictureRs) PictureRs = new Bitmap(b); // 端末の Bitmap と同じく画面の形式(ここでは 32bit)にする。パレット画像のままでは回転の LockBits が通らない
    						//
    						Picture = (Bitmap)PictureRs.Clone();
    						// The temporary is released and nulled so that viewImage does not
    						// treat it as a resized copy.
    						PictureRs.Dispose();
    						PictureRs = null;
    					}
    					catch
    					{
    						//	---
    						try
    						{
    							// Fallback decoder with 1000 by 1000 arguments; if it also throws,
    							// Picture stays null and no sizing method runs.
    							Picture = WMimage.readImage(filePath, 1000, 1000);
    						}
    						catch
    						{
    							Picture = null;
    						}
    					}
    					//
    					// 0 makes the view functions below rebuild the sizes for the new picture.
    					imgScale = 0;
    					if(Picture != null)
    					{
						  	// AppStatus.imageViewerDefSize picks the opening layout: 1 fills the
						  	// box, 2 shows actual size and any other value fits the whole image.
						  	switch(AppStatus.imageViewerDefSize)
						  	{
		                case 1:
												//fit size
												viewImage_Fit();
		                    break;
		                case 2:
												//actual size
												viewImage_OrgSize();
		                    break;
                    default:
												//all view
	    										viewImage_all();
	    										break;
		            }
   					}
					}
				}
			//
			//	========================================================
			//	imgVpos_x,y
			//	
				public void viewImage()
				{
					//
					//	処理中フラグが立っていなければ処理
					if(viewImageWorkFlag == true)
					{
						// viewImageWorkFlag blocks re-entry; the finally block below calls
						// Application.DoEvents, which can deliver a mouse move that calls
						// viewImage again.
						return;
					}
					//
    			if(this.Picture == null)
    			{
    				return;
    			}
    			//
    			//
    			if(PictureBMP == null)
    			{
    				return;
    			}
    			//
    			//
					viewImageWorkFlag = true;
					//
					try
					{
		    		//
		    		viewImageGrph = null;
		    		// The whole canvas is cleared on every draw, so any area the image does not
		    		// cover shows WhiteSmoke.
		    		viewImageGrph = System.Drawing.Graphics.FromImage(PictureBMP);
		    		viewImageGrph.Clear(System.Drawing.Color.WhiteSmoke);
		    		//
						if(imgScale < 100 || PictureRs != null)
						{
		  				viewImageGrph.DrawImage(PictureRs, imgVpos_x, imgVpos_y);
						}
						else
						{
		    			if(imgScale == 100)
		    			{
		  					viewImageGrph.DrawImage(Picture, imgVpos_x, imgVpos_y);
		    			}
							else
							{
		    				if(PictureRs == null)
		    				{
		    					//	新しい拡大、縮小点表示
									//
									//
									//表示領域
									int gsx_x = imgVpos_x;
									int gsx_y = imgVpos_y;
									int gsx_c = PictureBMP.Width;
									int gsx_d = PictureBMP.Height;
									//
									int imgsizeV_x = gsx_c * 100 / imgScale;	//	元画像地での表示サイズ
									int imgsizeV_y = gsx_d * 100 / imgScale;
									//
									int img_x = imgsize_vx;
									int img_y = imgsize_vy;
									//
									//	再顕用 POF
									int popf_x = imgVpos_x;
									int popf_y = imgVpos_y;
									//
									//	負数は零とする
									if(imgVpos_x < 0)
									{
										gsx_x = 0;
										popf_x = -imgVpos_x;
									}
									else
									{
										popf_x = 0;
									}
									//
									if(imgVpos_y < 0)
									{
										gsx_y = 0;
										popf_y = -imgVpos_y;
									}
									else
									{
										popf_y = 0;
									}

									//
									//
									//表示位置
									//	
									///元サイズでの表示位置
									//
									int pox_x = gsx_x * 100 / imgScale;
									// A positive offset becomes a source-unit destination start;
									// offset 40 at 200 percent gives 20.
									int pox_y = gsx_y * 100 / imgScale;
									
									//
									//サイズオーバー時の補正
									//	x
									if(pox_x + img_x > imgsizeV_x)
									{
										// Trims the source width to what fits beside the
										// destination start; with pox_x 20 and 120 visible, 400 is
										// cut to 100.
										img_x = imgsizeV_x - pox_x;
									}
									//	y
									if(pox_y + img_y > imgsizeV_y)
									{
										img_y = imgsizeV_y - pox_y;
									}
									//
									//	同様に表示位置にも反映
									//
									popf_x = popf_x * 100 / imgScale;
									// Converts the hidden part from screen to source pixels, 100 *
									// 100 / 200 = 50 in the example.
									popf_y = popf_y * 100 / imgScale;
									
									//
									//サイズ再計算
									//

									gsx_x = pox_x * imgScale / 100;
									// Back to screen pixels; the integer round trip can lose a
									// pixel, since 41 * 100 / 200 = 20 and 20 * 200 / 100 = 40.
									gsx_y = pox_y * imgScale / 100;
									gsx_c = img_x * imgScale / 100;
									gsx_d = img_y * imgScale / 100;
									
									
									//
									//ゼロ、マイナス回避
									//
									if(gsx_c > 10 && gsx_d > 10 && img_x > 10 && img_y > 10)
									{
										// Every scaled crop forces a collection and waits half a
										// second before drawing, so each drag step at zoom above
										// 100 takes at least that long.
										System.GC.Collect();
		    						System.Threading.Thread.Sleep(500);
		    						viewImageGrph.DrawImage(
													Picture, 
													new Rectangle(gsx_x, gsx_y, gsx_c, gsx_d), 
													new Rectangle(popf_x, popf_y, img_x, img_y), 
													GraphicsUnit.Pixel
											);
									}
		    				}
		    				else
		    				{
									viewImageGrph.DrawImage(PictureRs, imgVpos_x, imgVpos_y);
		    				}
							}
						}

					}
					catch
					{
					}
					
					finally
					{
						//
						if(viewImageGrph != null)
						{
							// The canvas is handed to the box even if drawing failed part-way, and
							// DoEvents lets pending input run; if no Graphics could be made,
							// nothing is published.
							viewImageGrph.Dispose();
							viewImageGrph = null;
							pictureBox7.Image = PictureBMP;
							pictureBox7.Update();
							Application.DoEvents();
						}
					}
					
					//
					viewImageWorkFlag = false;
				}
			//
			//	========================================================
			//	イメージ外部アプリ連係
			//	
				private void imageViewEXIVw(object sender, System.EventArgs e)
				{
    			//外部EXEの実行
    			//
    			if(System.IO.File.Exists(imgfilePath))
    			{
    				// An empty setting means no external viewer is configured; the path is wrapped
    				// in quotes after the option string so spaces in it survive.
    				if(AppStatus.FProcImageViewer != "")
    				{
	    				//tab_MouseOver処理が終わるまで待つ
   					  //
   	  				Application.DoEvents();
		  			  //
		  			  //
  			  		mainForm.runExtProcB(AppStatus.FProcImageViewer, AppStatus.FProcImageViewerOpt + " \"" + imgfilePath + "\"");
    				}
    			}
				}

			//	========================================================
			//	リサイズ表示：全体：　画像表示メニュー
			//	
				private void viewImage_all(object sender, System.EventArgs e)
				{
    			// Menu handler that forwards to the parameterless whole-image fit.
    			viewImage_all();
				}
			//
				public void viewImage_all()
				{
    			//
    			if(Picture == null)
    			{
    				return;
    			}
    			//
    			if(!viewImageMode)
    			{
    				return;
    			}
    			//
    			this.imgsize_ox = Picture.Width;
					this.imgsize_oy = Picture.Height;
    			//
    			int xsiz = PictureBMP.Width * 100 / imgsize_ox;
    			int ysiz = PictureBMP.Height * 100 / imgsize_oy;
    			//
    			int siz;
    			if(xsiz < ysiz)
    			{
    				// A picture smaller than the box gives a value above 100, such as 240 for a
    				// 100 by 100 image; the enlarged copy then sits in PictureRs and viewImage
    				// draws it unscaled.
    				siz = xsiz;
    			}
    			else
    			{
    				siz = ysiz;
    			}
    			//
    			//	表示サイズにサイズアップできる場合はサイズアップ
    			if(imgScale != siz)
    			{
	    			//
	    			//
    				imgScale = siz;
		    		imgsize_vx = imgsize_ox * siz / 100;
		    		imgsize_vy = imgsize_oy * siz / 100;

    				imgsize_vxZ = imgsize_vx;
    				imgsize_vyZ = imgsize_vy;
		    		//
						if(PictureRs != null)
						{
							PictureRs.Dispose();
						}
						//
						PictureRs = (Bitmap)Picture.Clone();
						
						// WMimage.resize receives a clone of Picture and its result becomes the
						// new PictureRs.
						this.PictureRs = WMimage.resize(PictureRs, imgsize_vx, imgsize_vy);
    			}
    			//
    			//
					imgVpos_x=0;
					// Refitting always resets the view to the top-left before redrawing.
					imgVpos_y=0;
    			this.viewImage();
    			//
			
				}
				//
			//	========================================================
			//	リサイズ表示：フィット：　画像表示メニュー
			//	
				private void viewImage_Fit(object sender, System.EventArgs e)
				{
					// Menu handler that forwards to the parameterless fill.
					this.viewImage_Fit();
				}
			//
				public void viewImage_Fit()
				{
    			//
    			if(Picture == null)
    			{
    				return;
    			}
    			//
    			if(!viewImageMode)
    			{
    				return;
    			}
    			//
    			this.imgsize_ox = Picture.Width;
					this.imgsize_oy = Picture.Height;
    			//
    			int xsiz = PictureBMP.Width * 100 / imgsize_ox;
    			// Same ratios as viewImage_all, but the larger one is kept so the image fills the
    			// box on one axis and overflows on the other, which dragging can scroll; 800 by
    			// 600 in 240 by 320 gives 53 and a 424 by 318 copy.
    			int ysiz = PictureBMP.Height * 100 / imgsize_oy;
    			//
    			int siz;
    			if(xsiz < ysiz)
    			{
    				siz = ysiz;
    			}
    			else
    			{
    				siz = xsiz;
    			}
    			//
    			//	表示サイズにサイズアップできる場合はサイズアップ
    			if(imgScale != siz)
    			{
	    			//
	    			//
    				imgScale = siz;
		    		imgsize_vx = imgsize_ox * siz / 100;
		    		imgsize_vy = imgsize_oy * siz / 100;

    				imgsize_vxZ = imgsize_vx;
    				imgsize_vyZ = imgsize_vy;
		    		//
						if(PictureRs != null)
						{
							PictureRs.Dispose();
						}
						//
						PictureRs = (Bitmap)Picture.Clone();
						
						this.PictureRs = WMimage.resize(PictureRs, imgsize_vx, imgsize_vy);
    			}
    			//
    			//
					imgVpos_x=0;
					imgVpos_y=0;
    			this.viewImage();
    			//
				}
			//
			//	========================================================
			//	元サイズ表示：画像表示メニュー
			//	
				private void viewImage_OrgSize(object sender, System.EventArgs e)
				{
    			// Menu handler that forwards to the parameterless actual-size view.
    			this.viewImage_OrgSize();
				}
			//
				public void viewImage_OrgSize()
				{
    			//
    			if(Picture == null)
    			{
    				return;
    			}
    			//
    			if(!viewImageMode)
    			{
    				return;
    			}
    			//
    			this.imgsize_ox = Picture.Width;
					this.imgsize_oy = Picture.Height;
    			//表示サイズが既定でなければ処理
    			if(imgScale != 100)
    			{
	    			//
	    			//
    				imgScale = 100;
		    		imgsize_vx = imgsize_ox;
		    		imgsize_vy = imgsize_oy;

    				imgsize_vxZ = imgsize_vx;
    				imgsize_vyZ = imgsize_vy;
		    		//
						if(PictureRs != null)
						{
							PictureRs.Dispose();
							PictureRs = null;
						}
    			}
    			//
    			//
					imgVpos_x=0;
					imgVpos_y=0;
    			this.viewImage();
			
				}
				//
			//	========================================================
			//	拡大表示
			//	
				private void viewImage_zoomI(object sender, System.EventArgs e)
				{
    			// Menu handler that forwards to the zoom-in step.
    			this.viewImage_zoomI();
				}
				//
			//	========================================================
			//	拡大表示補助
			//	
				private void viewImage_zoomI()
				{
    			// Uses the imgsize_ox/oy recorded by the last load or sizing call; it does not
    			// read them from Picture.
    			if(Picture == null)
    			{
    				return;
    			}
    			//
    			if(!viewImageMode)
    			{
    				return;
    			}
    			//
    			int siz = imgScale;
    			//
    			if(siz < AppStatus.imageViewerZoomMax)
    			{
    				// Below 100 the scale rises by 25 and snaps to a multiple of 25, otherwise by
    				// 50 and snaps to a multiple of 50; 30 becomes 50, 90 becomes 125, 130 becomes
    				// 200. A scale already at or above AppStatus.imageViewerZoomMax is left
    				// unchanged.
    				if(siz < 100)
    				{
    					siz = siz + 25;
    					siz = ((siz - 12) / 25) * 25 + 25;	//	四捨五入
    				}
    				else
    				{
    					siz = siz + 50;
    					siz = ((siz - 25) / 50) * 50 + 50;	//	四捨五入
    				}
    				//
    				//	最大値覆う場合
    				if(siz > AppStatus.imageViewerZoomMax)
    				{
    					siz = AppStatus.imageViewerZoomMax;
    				}
    			}
    			//
    			//	表示サイズが既定と異なってば処理せず
    			if(imgScale != siz)
    			{
    				
    				// Below 100 a resized copy is built; from 100 up the copy is dropped and
    				// Picture is cropped and stretched by viewImage, with imgsize_vxZ/vyZ holding
    				// the zoomed size that limits dragging.
    				if(siz < 100)
    				{
	    				//
	    				//
	    				this.imgScale = siz;
	    				
			    		imgsize_vx = imgsize_ox * siz / 100;
			    		imgsize_vy = imgsize_oy * siz / 100;

			    		imgsize_vxZ = imgsize_vx;
			    		imgsize_vyZ = imgsize_vy;
			    		//
							if(PictureRs != null)
							{
								PictureRs.Dispose();
							}
							//
							PictureRs = WMimage.resize((Bitmap)Picture.Clone(), imgsize_vx, imgsize_vy);
						}
						else
						{
	    				if(PictureRs != null)
	    				{
								PictureRs.Dispose();
								PictureRs = null;
	    				}
							this.imgScale = siz;
	    				//
	    				//	元サイズの表示サイズ
	    				//
			    		imgsize_vx = imgsize_ox;
			    		imgsize_vy = imgsize_oy;
			    		//
			    		//	倍率を加味した表示サイズ
			    		imgsize_vxZ = imgsize_vx * imgScale / 100;
			    		imgsize_vyZ = imgsize_vy * imgScale / 100;
			    		//
    				}

					}
    			//表示
					imgVpos_x=0;
					imgVpos_y=0;
    			this.viewImage();
				}
				//
			//	========================================================
			//	縮小表示
			//	
				private void viewImage_zoomO(object sender, System.EventArgs e)
				{
    			// Menu handler that forwards to the zoom-out step.
    			this.viewImage_zoomO();
				}
				//
			//	========================================================
			//	縮小表示補助
			//	
				private void viewImage_zoomO()
				{
    			if(Picture == null)
    			{
    				return;
    			}
    			//
    			if(!viewImageMode)
    			{
    				return;
    			}
    			//
    			int siz = imgScale;
    			//
    			if(siz > 30)
    			{
    				if(siz < 100)
    				{
    					siz = siz - 25;
    					siz = ((siz + 12) / 25) * 25;	//	四捨五入
    				}
    				else
    				{
    					siz = siz - 50;
    					siz = ((siz + 25) / 50) * 50;	//	四捨五入
    				}
    				//
    				//	最小値制限
    				if(siz < 5)
    				{
    					siz = 5;
    				}
    			}
    			//
    			//	表示サイズが既定と異なってば処理せず
    			if(imgScale != siz)
    			{
    				// Same split as zoom-in: a resized copy below 100, otherwise a cropped draw
    				// with the zoomed size stored for the drag limits.
    				if(siz < 100)
    				{
	    				//
	    				//
	    				this.imgScale = siz;
	    				
			    		imgsize_vx = imgsize_ox * siz / 100;
			    		imgsize_vy = imgsize_oy * siz / 100;

			    		imgsize_vxZ = imgsize_vx;
			    		imgsize_vyZ = imgsize_vy;
			    		//
							if(PictureRs != null)
							{
								PictureRs.Dispose();
							}
							//
							PictureRs = WMimage.resize((Bitmap)Picture.Clone(), imgsize_vx, imgsize_vy);
						}
						else
						{
	    				// Any resized copy is released so viewImage takes the actual-size or scaled-crop path.
	    				if(PictureRs != null)
	    				{
								PictureRs.Dispose();
								PictureRs = null;
	    				}
							this.imgScale = siz;
	    				//
	    				//	元サイズの表示サイズ
	    				//
			    		imgsize_vx = imgsize_ox;
			    		imgsize_vy = imgsize_oy;
			    		//
			    		//	倍率を加味した表示サイズ
			    		imgsize_vxZ = imgsize_vx * imgScale / 100;
			    		imgsize_vyZ = imgsize_vy * imgScale / 100;
			    		//
    				}
					}
    			//各表示
					imgVpos_x=0;
					imgVpos_y=0;
    			this.viewImage();
				}
			//
			//	========================================================
			//	拡大縮小表示補助
			//	
				public void viewImage_zoom(int n)
				{
    			// n is not used; this only redraws with the current scale and offset.
    			this.viewImage();
				}
			//
			//	========================================================
			//	画像表示終了
			//	
				private void viewImage_close(object sender, System.EventArgs e)
				{
    			// Menu handler that forwards to the parameterless close.
    			viewImage_close();
				}
				//
				public void viewImage_close()
				{
    			//
    			if(Picture != null)
    			{
    				// Releases the decoded picture, the canvas, the resized copy and both archive
    				// streams, and detaches the canvas from the box so it never shows a disposed
    				// bitmap.
    				Picture.Dispose();
    				Picture = null;
    			}
    			//
    			//
    			if(PictureBMP != null)
    			{
    				PictureBMP.Dispose();
    				PictureBMP = null;
        		pictureBox7.Image = null;
    			}
    			//
    			if(PictureRs != null)
    			{
    				PictureRs.Dispose();
    				PictureRs = null;
    			}
    			//
    			//
    			//
    			if(imageViewZVfs != null)
    			{
    				imageViewZVfs.Close();
    				imageViewZVfs = null;
    			}
    			if(imageViewZVzs != null)
    			{
    				imageViewZVzs.Close();
    				imageViewZVzs = null;
    			}
    			//
    			pictureBox7.Visible = false;
					pictureBox7.Dock = DockStyle.None;
    			//
    			viewImageMode = false;
    			viewImageZV = false;
    			//
    			System.GC.Collect();
    			// Forces a collection and waits half a second after releasing the bitmaps, before
    			// switching back to the tab.
    			System.Threading.Thread.Sleep(500);
    			//
    			//
    			//表示タブに戻す = 一般化
    			//
    			this.selectTab(this.tabSelectIndex, false);
    			wmTextViewX1.Focus();
    			
    			
				}
	//
	//-----------------
	//
	private void pictureBox7_Resize(object sender, System.EventArgs e)
	{
		// Only while viewing with a canvas present: the canvas is rebuilt at the new box size and
		// redrawn with the current scale and offset, without refitting.
		if(viewImageMode)
		{
			//もろもろクリア
			if(PictureBMP != null)
			{
				PictureBMP.Dispose();
				PictureBMP = new Bitmap(pictureBox7.Width, pictureBox7.Height);
				pictureBox7.Image = null;
				this.viewImage();
			}
		}
	}


	private void pictureBox7_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		// Anchor for drag deltas; MouseMove moves it forward only when a step is actually applied.
		imgVmousePos_x = e.X;
		imgVmousePos_y = e.Y;
	}

	private void pictureBox7_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if(Picture != null)
		{
			Point mPos = new Point(e.X, e.Y);
			//
			//	水平、垂直分離処理
			int mv_y = mPos.Y - imgVmousePos_y;
			int mv_x = mPos.X - imgVmousePos_x;
			//
			//
			const int limitY = 6;
			const int limitX = 8;
			//	
			//	垂直、水平相互排除の補助判定
			//	
				if(System.Math.Abs(mv_y) > System.Math.Abs(mv_x))
				{
					mv_x = 0;
				}
				else
				{
					mv_y = 0;
				}
			//
			if(System.Math.Abs(mv_x) > limitX)
			{
				//グラブアンドドラック、スクロールモードフラグ。X
				if((AppStatus.grabAndDragScrollMode & 1) == 0)
				{
					imgVpos_x = imgVpos_x + mv_x;
				}
				else
				{
					imgVpos_x = imgVpos_x - mv_x;
				}
				//表示基点以下の移動を制限
				if((imgVpos_x+imgsize_vxZ) < 1)
				{
					imgVpos_x = 1-imgsize_vxZ;
				}
				//表示基点以上の移動を制限
				if(imgVpos_x > imgsize_vxZ)
				{
					imgVpos_x = imgsize_vxZ-1;
				}
				//
				imgVmousePos_x = mPos.X;
				imgVmousePos_y = mPos.Y;
				//				
				viewImage();
			}
			//
			else if(System.Math.Abs(mv_y) >= limitY)
			{
				//グラブアンドドラック、スクロールモードフラグ。Y
				if((AppStatus.grabAndDragScrollMode & 2) == 0)
				{
					imgVpos_y = imgVpos_y + mv_y;
				}
				else
				{
					imgVpos_y = imgVpos_y - mv_y;
				}
				//表示基点以下の移動を制限
				if((imgVpos_y+imgsize_vyZ) < 1)
				{
					imgVpos_y = 1-imgsize_vyZ;
				}
				//表示基点以上の移動を制限
				if(imgVpos_y > imgsize_vyZ)
				{
					imgVpos_y = imgsize_vyZ-1;
				}
				//
				imgVmousePos_x = mPos.X;
				imgVmousePos_y = mPos.Y;
				//				
				viewImage();
			}
		}
	}
	//
	//	========================================================
	//	簡易画像表示・連続表示では処理しない
	//	
		private void viewImage_review(object sender, System.EventArgs e)
		{
			// Menu handler that forwards to the quick reload.
			this.viewImage_review();
		}
		private void viewImage_review()
		{
			// Reloads imgfilePath and fits the whole image like viewImage_all, but draws the
			// resized copy straight onto the canvas at (0,0) and sets the box image through DelGe
			// instead of calling viewImage.
			if(Picture != null)		//	ロード画像があればクリア
			{
				Picture.Dispose();
			}
			//
			if(System.IO.File.Exists(imgfilePath))
			{
				//	移動位置初期化
				imgVpos_x=0;
				imgVpos_y=0;
    		//
    		//	表示画像クリア
    		if(PictureBMP != null)
    		{
  				PictureBMP.Dispose();
  				pictureBox7.Image = null;
    		}
    		//
				PictureBMP = new Bitmap(pictureBox7.Width, pictureBox7.Height);
    		//
				//以下背景クリア： NEW
    		Graphics grphW = Graphics.FromImage(this.PictureBMP);
    		grphW.Clear(System.Drawing.Color.WhiteSmoke);
    		//
    		if(PictureRs != null)
    		{
    			PictureRs.Dispose();
    		}
    		//
    		//	リサイズ等
				try
				{
					// Falls back to WMimage.readImage with 1000 by 1000 when Bitmap cannot open
					// the file.
					Picture = new Bitmap(imgfilePath);
				}
				catch
				{
    			//---
    			Picture = WMimage.readImage(imgfilePath, 1000, 1000);
				}
    		//
    		if(Picture != null)
    		{
    			try
    			{
    				if(PictureRs != null)
    				{
    					PictureRs.Dispose();
    				}
    				//
    				PictureRs = (Bitmap)Picture.Clone();
    				//
    				//	
		    		imgsize_ox = Picture.Width;
						imgsize_oy = Picture.Height;
    				//
		    		int xsiz = PictureBMP.Width * 100 / imgsize_ox;
		    		int ysiz = PictureBMP.Height * 100 / imgsize_oy;
		    		//
		    		int siz;
		    		if(xsiz < ysiz)
		    		{
		    			siz = xsiz;
		    		}
		    		else
		    		{
		    			siz = ysiz;
		    		}
		    		//
		    		//	表示サイズにサイズアップできる場合はサイズアップ
						this.imgScale = siz;
    				//
    				//	元サイズの表示サイズ
    				//
		    		imgsize_vx = imgsize_ox * siz / 100;
		    		imgsize_vy = imgsize_oy * siz / 100;
		    		//
		    		//	倍率を加味した表示サイズ
		    		imgsize_vxZ = imgsize_vx;
		    		imgsize_vyZ = imgsize_vy;
		    		//
						this.PictureRs = (Bitmap)WMimage.resize(PictureRs, imgsize_vx, imgsize_vy);
						// Any failure while resizing or drawing is ignored, leaving the WhiteSmoke
						// canvas.
						grphW.DrawImage(PictureRs, 0, 0);
    			}
    			catch
    			{
    			}
    		}
    		
    		grphW.Dispose();
    		//
    		//
  			DelGe.PBox_setPBoxImage(pictureBox7, PictureBMP);
    		//
			}
		}
	//
	//	回転
	//	
		private void viewImage_rotate(object sender, System.EventArgs e)
		{
			// Menu handler that forwards to the parameterless rotation.
			viewImage_rotate();
		}
		private void viewImage_rotate()
		{
			//
			if(Picture != null)		//	ロード画像
			{
				//	画像:
				int iwidth = Picture.Width;
				int iheight = Picture.Height;
				//	表示域
				int mwidth = pictureBox7.Width;
				int mheight = pictureBox7.Height;
				//
				if(iwidth > iheight)
				{
					if(mwidth < mheight)
					{
						rotate270();
						viewImage();
					}
					else
					{
						rotate90();
						viewImage();
					}
				}
				else if(iwidth < iheight)
				{
					if(mwidth > mheight)
					{
						rotate90();
						viewImage();
					}
					else
					{
						rotate270();
						viewImage();
					}
				}
				//	縮小コピー(PictureRs)は回転前の画像のまま。倍率をどの値とも違う -1 にして、回転後の画像から作り直させて全体表示
				imgScale = -1;
				viewImage_all();
			}
		}
		//
		//	90
		//	
		private unsafe void rotate90()
		{
			//
			if(Picture != null)
			{
    		//	
    		int wid;
    		int hig;
    		int wid90;
    		int hig90;
    		int x;
    		int y;
    		//
    		//
    		System.Drawing.Imaging.BitmapData src = null;       //回転前の画像データ
    		System.Drawing.Imaging.BitmapData dst = null;      //回転後の画像データ
    		Bitmap tmpPicture = null;
    		// pixelFormat starts at the IMECMODE_CHARCODE marker, which selects the 32-bit path;
    		// 24 or 16 are stored only when a fallback lock succeeds.
    		int pixelFormat = IMECMODE_CHARCODE;
    		//
    		//	rotate and PixelFormat Test from Format32bppRgb
    		//
    		wid = Picture.Width;
    		hig = Picture.Height;
    		wid90 = hig;
    		// The rotated bitmap swaps width and height.
    		hig90 = wid;
    		//
    		try
    		{
    			//	32bit
	    		src = Picture.LockBits(new Rectangle(0, 0, wid, hig), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
    		}
    		catch
    		{
    			try
    			{
		    		//	24bit
		    		src = Picture.LockBits(new Rectangle(0, 0, wid, hig), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
		    		pixelFormat = 24;
		    	}
		    	catch
		    	{
		    		//	16bit
		    		src = Picture.LockBits(new Rectangle(0, 0, wid, hig), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format16bppRgb555);
		    		pixelFormat = 16;
		    	}
    		}
    		//
   			if(pixelFormat == IMECMODE_CHARCODE)
   			{
		    	// The destination is created and locked in the same format as the source lock, so
		    	// the per-pixel byte count matches on both sides.
		    	tmpPicture = new Bitmap(wid90, hig90, PixelFormat.Format32bppRgb);
		    	dst = tmpPicture.LockBits(new Rectangle(0, 0, wid90, hig90), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
   			}
   			else if(pixelFormat == 24)
   			{
		    	tmpPicture = new Bitmap(wid90, hig90, PixelFormat.Format24bppRgb);
		    	dst = tmpPicture.LockBits(new Rectangle(0, 0, wid90, hig90), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
   			}
   			else if(pixelFormat == 16)
   			{
		    	tmpPicture = new Bitmap(wid90, hig90, PixelFormat.Format16bppRgb555);
		    	dst = tmpPicture.LockBits(new Rectangle(0, 0, wid90, hig90), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format16bppRgb555);
   			}
    		//
    		if(src != null)
    		{
    			try
    			{
		    		byte *fsrc, fdst;
		    		int rsrc = src.Stride;
		    		int rdst = dst.Stride;
		    		int fy = 0;
						int fx = 0;
						// Byte offset of the start of the last source row; Stride is used instead
						// of width because rows can be padded.
						int pszfx = (hig-1)*rsrc;
		    		//
		    		fsrc = (byte*)src.Scan0.ToPointer();
		    		fdst = (byte*)dst.Scan0.ToPointer();
						//
						//	処理３２ビット処理モード
						if(pixelFormat == IMECMODE_CHARCODE)
						{
		    			for(y=0;y<hig90;++y)
		    			{
		    				// Destination row y is source column y read from the bottom row up, so
		    				// dest(x, y) = src(y, hig - 1 - x), a clockwise turn; for a 3 by 2
		    				// source, destination row 0 is source column 0 from bottom to top.
		    				fy = rdst*y;
		    				fx = pszfx + y*4;
		    				for(x=0;x<wid90;++x)
		    				{
		    					// Only blue, green and red are copied; the fourth byte of each
		    					// destination pixel keeps the new bitmap's initial content, which
		    					// Format32bppRgb does not use.
		    					fdst[fy+0] = fsrc[fx+0];      //blue
		    					fdst[fy+1] = fsrc[fx+1];      //green
		    					fdst[fy+2] = fsrc[fx+2];      //red
		    					fy+=4;	//	rgbに分離している為
		    					fx-=rsrc;
		    				}
		    			}
						}
						//
						//	処理２４ビット処理モード
						else if(pixelFormat == 24)
						{
		    			for(y=0;y<hig90;++y)
		    			{
		    				fy = rdst*y;
		    				fx = pszfx + y*3;
		    				for(x=0;x<wid90;++x)
		    				{
		    					fdst[fy+0] = fsrc[fx+0];      //blue
		    					fdst[fy+1] = fsrc[fx+1];      //green
		    					fdst[fy+2] = fsrc[fx+2];      //red
		    					fy+=3;
		    					fx-=rsrc;
		    				}
		    			}
						}
						//
						//	処理１６ビット処理モード
						else if(pixelFormat == 16)
						{
		    			for(y=0;y<hig90;++y)
		    			{
		    				fy = rdst*y;
		    				fx = pszfx + y*2;
		    				for(x=0;x<wid90;++x)
		    				{
		    					// In 16-bit mode both bytes of each pixel are copied unchanged.
		    					fdst[fy] = fsrc[fx];      //pixel
		    					fdst[fy+1] = fsrc[fx+1];    //pixel
		    					fy+=2;
		    					fx-=rsrc;
		    				}
		    			}
						}
    				//
    				// これらは必要、Disposeでは解放されない。
    				Picture.UnlockBits(src);
    				//
    				//
    				Picture.Dispose();
    				//
    				tmpPicture.UnlockBits(dst);
    				// The rotated bitmap replaces Picture only after both locks are released; on
    				// any failure the catch releases the locks and the temporary, and Picture
    				// stays unrotated.
    				Picture = tmpPicture;
    			}
    			catch
    			{
    				//	エラー時は
    				if(src != null)
    				{
	    				Picture.UnlockBits(src);
    				}
    				if(dst != null)
    				{
    					tmpPicture.UnlockBits(dst);
    				}
    				//
    				if(tmpPicture != null)
    				{
    					tmpPicture.Dispose();
    				}
    			}
    		}
			}
		}
		//
		//	270
		private unsafe void rotate270()
		{
			//
			if(Picture != null)
			{
    		//	
    		int wid;
    		int hig;
    		int wid90;
    		int hig90;
    		int x;
    		int y;
    		//
    		//
    		System.Drawing.Imaging.BitmapData src = null;       //回転前の画像データ
    		System.Drawing.Imaging.BitmapData dst = null;      //回転後の画像データ
    		Bitmap tmpPicture = null;
    		// Same format marker and fallback sequence as rotate90.
    		int pixelFormat = IMECMODE_CHARCODE;
    		//
    		//	rotate and PixelFormat Test from Format32bppRgb
    		//
    		wid = Picture.Width;
    		hig = Picture.Height;
    		wid90 = hig;
    		hig90 = wid;
    		//	
    		try
    		{
    			//	32bit
	    		src = Picture.LockBits(new Rectangle(0, 0, wid, hig), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
    		}
    		catch
    		{
    			try
    			{
		    		//	24bit
		    		src = Picture.LockBits(new Rectangle(0, 0, wid, hig), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
		    		pixelFormat = 24;
		    	}
		    	catch
		    	{
		    		//	16bit
		    		src = Picture.LockBits(new Rectangle(0, 0, wid, hig), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format16bppRgb555);
		    		pixelFormat = 16;
		    	}
    		}
    		//
   			if(pixelFormat == IMECMODE_CHARCODE)
   			{
		    	tmpPicture = new Bitmap(wid90, hig90, PixelFormat.Format32bppRgb);
		    	dst = tmpPicture.LockBits(new Rectangle(0, 0, wid90, hig90), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
   			}
   			else if(pixelFormat == 24)
   			{
		    	tmpPicture = new Bitmap(wid90, hig90, PixelFormat.Format24bppRgb);
		    	dst = tmpPicture.LockBits(new Rectangle(0, 0, wid90, hig90), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
   			}
   			else if(pixelFormat == 16)
   			{
		    	tmpPicture = new Bitmap(wid90, hig90, PixelFormat.Format16bppRgb555);
		    	dst = tmpPicture.LockBits(new Rectangle(0, 0, wid90, hig90), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format16bppRgb555);
   			}
   			//
   			if(src != null)
   			{
    			try
    			{
		    		byte *fsrc, fdst;
		    		int rsrc = src.Stride;
		    		int rdst = dst.Stride;
		    		int fy = 0;
						int fx = 0;
		    		//
		    		fsrc = (byte*)src.Scan0.ToPointer();
		    		fdst = (byte*)dst.Scan0.ToPointer();
    				//
    				//	処理３２ビット処理モード
    				if(pixelFormat == IMECMODE_CHARCODE)
    				{
		    			for(y=0;y<hig90;++y)
		    			{
		    				fy = rdst*y;
		    				// Starts at column wid - 1 - y of the first source row and steps down
		    				// one row per destination pixel, so dest(x, y) = src(wid - 1 - y, x),
		    				// a counter-clockwise turn; destination row 0 is the source's
		    				// rightmost column from top to bottom.
		    				fx = ((wid-(y+1)) * 4);
		    				for(x=0;x<wid90;++x)
		    				{
		    					fdst[fy+0] = fsrc[fx+0];      //blue
		    					fdst[fy+1] = fsrc[fx+1];      //green
		    					fdst[fy+2] = fsrc[fx+2];      //red
		    					fy+=4;	//	rgbに分離している為
		    					fx+=rsrc;
		    				}
		    			}
						}
						//
						//	処理２４ビット処理モード
						else if(pixelFormat == 24)
						{
		    			for(y=0;y<hig90;++y)
		    			{
		    				fy = rdst*y;
		    				fx = ((wid-(y+1)) * 3);
		    				for(x=0;x<wid90;++x)
		    				{
		    					fdst[fy+0] = fsrc[fx+0];      //blue
		    					fdst[fy+1] = fsrc[fx+1];      //green
		    					fdst[fy+2] = fsrc[fx+2];      //red
		    					fy+=3;
		    					fx+=rsrc;
		    				}
		    			}
						}
						//
						//	処理１６ビット処理モード
						else if(pixelFormat == 16)
						{
		    			for(y=0;y<hig90;++y)
		    			{
		    				fy = rdst*y;
		    				fx = ((wid-(y+1)) * 2);
		    				for(x=0;x<wid90;++x)
		    				{
		    					fdst[fy] = fsrc[fx];      //pixel
		    					fdst[fy+1] = fsrc[fx+1];      //pixel
		    					fy+=2;
		    					fx+=rsrc;
		    				}
		    			}
						}
						//
    				// これらは必要、Disposeでは解放されない。
    				Picture.UnlockBits(src);
    				// The source is unlocked before Picture is disposed, and the destination is
    				// unlocked before it becomes Picture.
    				Picture.Dispose();
    				tmpPicture.UnlockBits(dst);
    				//
    				Picture = tmpPicture;
    			}
    			catch
    			{
    				//	エラー時は
    				if(src != null)
    				{
	    				Picture.UnlockBits(src);
    				}
    				if(dst != null)
    				{
    					tmpPicture.UnlockBits(dst);
    				}
    				//
    				if(tmpPicture != null)
    				{
    					tmpPicture.Dispose();
    				}
    			}
    		}
    	}
  	}
	//
	//	========================================================
	//	
	//	便宜的な名称とする
	//	
		private void viewImage_save(object sender, System.EventArgs e)
		{
			// Menu handler that forwards to the save action.
			this.viewImage_save();
		}
		private void viewImage_save()
		{
			//
			if(System.IO.File.Exists(imgfilePath))
			{
				//
				//	保存ダイアログ
				//
				SaveFileDialog sfd = new SaveFileDialog();
				// Copies the original file on disk, so rotation and zoom are not saved; the filter
				// uses the bare extension as both description and pattern, e.g. ".jpg|.jpg".
				sfd.FileName = System.IO.Path.GetFileName(imgfilePath);
				//ファイルの種類を指定して下さい
				string fileExt = System.IO.Path.GetExtension(imgfilePath);
				sfd.Filter = fileExt+"|" + fileExt;
				//デフォルトの新規保存
				sfd.FilterIndex = 0;
				DialogResult result = sfd.ShowDialog();
				if(result == DialogResult.OK)
				{
					//OK
					
    			//
					try
					{
						// Copying onto the source path is skipped; File.Copy without overwrite
						// throws when the target exists, and the message is shown to the user.
						if(imgfilePath != sfd.FileName)
						{
							System.IO.File.Copy(imgfilePath, sfd.FileName);
						}
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					//
				}
				sfd.Dispose();
				// Disposes the dialog and reactivates the form so it gets focus back after the
				// dialog closes.
				Activate();
			}
		}
	}
}
