/*
 * Downloads an update list and the files it names into a "temp" folder beside this executable,
 * then copies them into a target folder and starts the target program when the window closes.
 * Form1_Load reads the version, list URL, target folder and program name from the command line and
 * starts updateMain on a worker thread. updateMain and download run off the UI thread, so every
 * change to the label, text box or form goes through the static Invoke helpers. Closing sets
 * formCloseFlg so those helpers stop calling Invoke, and updateThreadFlag asks the download loops
 * to stop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Reflection;
using System.Text;

using System.Threading;

namespace nyaUpdate
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Version given on the command line; if it equals the "ver" entry of the update list,
		/// nothing is downloaded.
		/// </summary>
		private string ver="";
		private string udInfoUrl="";
		/// <summary>
		/// Program name to start after closing; also used as the installed name for a downloaded
		/// file called nya.exe.
		/// </summary>
		private string nyaFileName="";
		private string nyaFilePath="";
		/// <summary>
		/// Bytes are collected in a 40960-byte buffer in reads of up to 4096 bytes, then written to
		/// disk in one call when the buffer is nearly full.
		/// </summary>
		private int dataBufferSize=40960;
		private int readBlockLength=4096;

		private string[] cmd;
		private bool updateSuccess;
		private System.Threading.Thread updateThread;
		/// <summary>
		/// Cancel signal, set by Form1_Closed and polled once per read inside download.
		/// </summary>
		private bool updateThreadFlag;

		/// <summary>
		/// Folder of the running executable; downloads go to its "temp" subfolder.
		/// </summary>
		private string rootDir="";



		public Form1(string[] cmdArgs)
		{
			cmd=cmdArgs;
			InitializeComponent();
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			Assembly ass = Assembly.GetExecutingAssembly();
			string tempExePath = ass.ManifestModule.FullyQualifiedName;
			rootDir = System.IO.Path.GetDirectoryName(tempExePath);

			//cmdArgsが4つ以上
			if(cmd.Length>=4){
				// Expected argument order: current version, list URL or other value, target
				// folder, program name.
				ver=cmd[0];
				udInfoUrl=cmd[1];
				nyaFilePath=cmd[2];
				nyaFileName=cmd[3];

				update();
			}
			else{
				// With fewer than four arguments nothing is updated, and Form1_Closed then tries
				// to start a program from the still-empty path and name.
				this.Close();
			}
		}

		#region WebGet
		//バージョンのチェック
		private void verChk()
		{
		}

		//アップデート開始
		//download and update
		private void update()
		{
			// Reset before starting so the download loops are not cancelled right away.
			updateThreadFlag=false;
			updateThread = new System.Threading.Thread(new ThreadStart(this.updateMain));
			updateThread.Start();
		}

		//アップデート
		private void updateMain(){

			bool returnFlag=true;
			string newVer="";
			StringBuilder msg=new StringBuilder();
			List<string> fNames=new List<string>();
			if(udInfoUrl.StartsWith("http://")){
				returnFlag=download(udInfoUrl,rootDir+"\\temp\\updateInfo.txt");
				if(returnFlag==false){
					// Cleared before formClose so that Form1_Closed does not try to abort this
					// thread.
					updateThread=null;
					formClose(this);
					return;
				}
			}

					StreamReader tempSR=null;
					//更新情報を読み込む
					//Read Update Information.
					try{
						if(System.IO.File.Exists(rootDir + "\\temp\\updateInfo.txt")){
							tempSR=new StreamReader(rootDir + "\\temp\\updateInfo.txt",System.Text.Encoding.Default);
							if(tempSR!=null){

								// Each line is "key<TAB>value"; lines without a tab and unknown
								// keys are skipped, and a later "ver" line overrides an earlier
								// one.
								while(tempSR.Peek()!=-1){
									string temp=tempSR.ReadLine();
									if(temp!=""){
										string[] temp2=temp.Split(new char[]{'\t'});
										if(temp2.Length>1){
											switch(temp2[0]){
												case "ver":
													newVer=temp2[1];
													break;
												case "file":
													fNames.Add(temp2[1]);
													break;
												case "message":
													msg.Append(temp2[1]+"\r\n");
													break;
											}
										}
									}
								}

							}
						}
					}
					catch{
					}
					finally{
						if(tempSR!=null){tempSR.Close();}
						tempSR=null;
					}

			// Read errors are swallowed above, so a missing or unreadable list leaves newVer empty
			// and the comparison runs against that.
			if(ver==newVer){
				System.Windows.Forms.MessageBox.Show("更新はありません。");
				this.updateThread = null;
				formClose(this);
				return;
			}

			//メッセージボックスに表示する 
			//Display it on the message box
			TB_addTxt(textBox1,"更新内容：\r\n"+msg.ToString());
			TB_addTxt(textBox1,"アップデート："+ver+" → "+newVer+"\r\n");

			bool failedDownloadFlag=false;
			List<string> fPath=new List<string>();
			try{
				//ファイルのダウンロード
				//Download file

				foreach(string udFile in fNames){
					// A file entry is "url" or "url,newName"; the saved name is newName, or else
					// the last path part of the url.
					string[] temp=udFile.Split(new char[]{','});
					if(temp.Length>0){
						//リネームする時の新しいファイル名命名
						//New file name when renaming
						string tFilePath;
						if(temp.Length>1 && temp[1]!=""){tFilePath = rootDir + "\\temp\\"+temp[1];}
						else{tFilePath=rootDir + "\\temp\\"+System.IO.Path.GetFileName(temp[0]);}

						// Example: newName "..\x.dll" resolves outside temp\, so the check fails
						// and no file is replaced.
						string tempDirFull=System.IO.Path.GetFullPath(rootDir + "\\temp\\");
						if(!System.IO.Path.GetFullPath(tFilePath).StartsWith(tempDirFull,StringComparison.OrdinalIgnoreCase)){
							failedDownloadFlag=true;
							break;
						}

						TB_addTxt(textBox1,"ダウンロード："+System.IO.Path.GetFileName(temp[0])+"\r\n");

						// A failed download stops the loop, and the failure flag then skips the
						// whole replace step, so no file is partly updated.
						returnFlag=download(temp[0],tFilePath);
						if(returnFlag==false){
							failedDownloadFlag=true;
							break;
						}

						fPath.Add(tFilePath);
					}
				}
			}
			catch{
				System.Windows.Forms.MessageBox.Show("ダウンロードエラー");
				failedDownloadFlag=true;
			}

			bool failedReplaceFile=false;

			//置換を行う
			//Replace file
			if(!failedDownloadFlag){
				try{
					foreach(string rFPath in fPath){
						string dFPath=System.IO.Path.GetFileName(rFPath);

						// A downloaded nya.exe is installed under the name given on the command
						// line, which Form1_Closed later starts.
						if(dFPath=="nya.exe" && nyaFileName!=""){dFPath=nyaFileName;}
						TB_addTxt(textBox1,"ファイル更新："+dFPath+"\r\n");
						// The old file is deleted first because File.Copy without overwrite fails
						// when the target exists.
						if(System.IO.File.Exists(nyaFilePath+"\\"+dFPath)){System.IO.File.Delete(nyaFilePath+"\\"+dFPath);}
						System.IO.File.Copy(rFPath,nyaFilePath+"\\"+dFPath);
					}
				}
				catch{
					System.Windows.Forms.MessageBox.Show("ファイル更新エラー");
				}
			}

			updateThread=null;
			formClose(this);
		}


		#endregion

		#region download

		//ファイルをダウンロードし、指定のパスに保存する
		//File download and save to the specified path.
		private bool download(string requrl,string filePath)
		{
			// Runs on the worker thread; LBL_setTxt marshals the label text to the UI thread.
			LBL_setTxt(label1,"接続中");
			HttpWebRequest httpReq = null;
			WebResponse httpRes = null;
			HttpWebResponse res = null;
			FileStream fs = null;
			Stream resStream = null;
			bool successFlg = false;
			try{
//接続を開く
				httpReq= (HttpWebRequest)WebRequest.Create(requrl);
				httpReq.KeepAlive = true;
//レスポンスバック(リクエストが返ってきてから接続を閉じる)
				res = (HttpWebResponse)httpReq.GetResponse();
				//Responseストリームを取得、保存
				resStream = res.GetResponseStream();
				// ContentLength is -1 when the server sends no length, which selects the
				// unknown-size branch below.
				int len = (int)res.ContentLength; // サイズ
				string dir = System.IO.Path.GetDirectoryName(filePath);
				bool dirChkFlg=true;
				int dirChkCnt=0;
				string dirRoot=Directory.GetDirectoryRoot(dir);
				// Because dirChkFlg starts true, this makes exactly five passes, waiting 700 ms on
				// each pass where the drive root is missing.
				while(!dirChkFlg || dirChkCnt<5){
					dirChkCnt++;
					if(Directory.Exists(dirRoot)==false){
						System.Windows.Forms.Application.DoEvents();
						System.Threading.Thread.Sleep(700);
						System.Windows.Forms.Application.DoEvents();
					}
					else{
						dirChkFlg=true;
					}
				}
				//対象のパスにディレクトリがなければ作成する
				//Create a directory if it does not exist in the target path.
				if(Directory.Exists(dir)==false){Directory.CreateDirectory(dir);}

				//指定したパスにある指定ファイル名でファイルを新規作成する
				//Create a new file with the specified file name on the specified path.
				try{
					// If the file cannot be created, fs stays null, no data is read and the method
					// returns false.
					fs = new FileStream(filePath, System.IO.FileMode.Create);}
				catch{}
				try{
					if(fs!=null){
						if(len>0){
							string lenStr=" / "+ len;
							LBL_setTxt(label1,"取得中；"+0 + lenStr);
							byte[] readLenBuf=new byte[dataBufferSize];
							int readLens = 0;
							int readLenOne =0;
							int readlenSum=0;
							do
							{
								if (updateThreadFlag)
								{
									break;
								}
								//データ領域から指定したサイズのバイト数を、指定した変数を初期位置から取得する
								readLenOne = resStream.Read(readLenBuf, readLens, readBlockLength);
								readLens += readLenOne;
								// Reads fill the buffer at offset readLens: after ten full
								// 4096-byte reads readLens is 40960, which is over 36864, so 40960
								// bytes are written and the offset resets.
								if (readLens > readLenBuf.Length - readBlockLength)
								{
									fs.Write(readLenBuf,0,readLens);
									readLens=0;
								}

								//表示用
								readlenSum += readLenOne;
								LBL_setTxt(label1,"ダウンロード中；" + readlenSum + lenStr);

							} while (readLenOne != 0 );
							if (readLens > 0)
							{
								//ファイルにデータを、バッファから指定した分だけ書込む
								fs.Write(readLenBuf, 0, readLens);
								readLens = 0;
							}
							// A cancelled loop ends early, so the result is false whenever the
							// cancel flag is set.
							successFlg=!updateThreadFlag;
						}
						else{
							string lenStr=" / " + "???";
							LBL_setTxt(label1,"取得中；"+0 + lenStr );
							byte[] readLenBuf=new byte[dataBufferSize];
							int readLens = 0;
							int readLenOne =0;
							int readlenSum=0;
							int readLenZeroCnt=0;

							do
							{
								if (updateThreadFlag)
								{
									break;
								}
								//データ領域から指定したサイズのバイト数を、指定した変数を初期位置から取得する
								readLenOne = resStream.Read(readLenBuf, readLens, readBlockLength);
								readLens += readLenOne;
								// Uses >=, so with full reads the buffer is written after nine
								// reads at 36864 bytes.
								if (readLens >= readLenBuf.Length - readBlockLength)
								{
									fs.Write(readLenBuf,0,readLens);
									readLens=0;
								}

								//表示用
								readlenSum += readLenOne;
								LBL_setTxt(label1,"ダウンロード中；" + readlenSum + lenStr);

								//極稀に発生する現象へ無理やり対応
								if(readLenOne==0){
									readLenZeroCnt++;
									if(readLenZeroCnt<4){
										readLenOne=1;
									}
								}
								else{
									readLenZeroCnt=0;
								}

							} while (readLenOne != 0 );
							if (readLens > 0)
							{
								//ファイルにデータを、バッファから指定した分だけ書込む
								fs.Write(readLenBuf, 0, readLens);
								readLens = 0;
							}
							successFlg=!updateThreadFlag;
						}
					}
				}
				catch (Exception ex)
				{
					successFlg=false;
				}
			}
			catch (WebException ex)
			{
				successFlg = false;
			}finally{
				// Closing the file before returning lets updateMain copy it right away.
				if(fs!=null){fs.Close();}
				if(resStream!=null){resStream.Close();}
				if(httpRes!=null){httpRes.Close();}
				if(httpReq!=null){httpReq.KeepAlive=false;}
				httpReq=null;
			}
			return(successFlg);
		}

		#endregion

		#region close

		private void Form1_Closed(object sender, System.EventArgs e)
		{
			// updateThread is still set only while updateMain has not finished; the flag stops
			// download at its next read, and Abort is used if the thread has not ended within the
			// 1.5 s wait.
			if(updateThread!=null){
				updateThreadFlag=true;
				System.Threading.Thread.Sleep(500);
				updateThread.Join(1000);
				if(updateThread!=null){
					updateThread.Abort();
				}
			}
			//ለ(`α´)ノ←nyaです。
			try{
				// Starts the target program even when the update failed or was cancelled, as long
				// as the file exists.
				if(System.IO.File.Exists(nyaFilePath+"\\"+nyaFileName)){
					System.Diagnostics.Process p=new System.Diagnostics.Process();
					p.StartInfo.FileName=System.IO.Path.Combine(nyaFilePath,nyaFileName);
					p.Start();
				}
			}
			catch{
			}
		}
		#endregion

		#region 他のスレッドからのコントロール操作 Control operation from other threads

		//フォームを終了する
		public static void FORM_close(System.Windows.Forms.Form form)
		{
			// コントロール¨formは別スレッドで作成されました。コントロールの作成元スレッドからコントロールにアクセスしてください。
			form.Invoke(
			closeFormD, new object[] {form});
		}

		private delegate void closeFormDelegate(System.Windows.Forms.Form form);
		/// <summary>
		/// Static delegates are created once and shared by all calls; Invoke runs them on the
		/// thread that owns the control.
		/// </summary>
		private static closeFormDelegate closeFormD=new closeFormDelegate(closeFormM);
		private static void closeFormM(System.Windows.Forms.Form form)
		{
			form.Close();
		}

		//文字を書き加える（上書きしてテキストを表示する）
		//Add characters (overwrite and display text)
		public static void TB_setTxt(System.Windows.Forms.TextBox tb,string msg)
		{
			// After Form1_Closing these helpers return without invoking, since the form and its
			// controls are being torn down.
			if(formCloseFlg){return;}
			tb.Invoke(
			setTBMSGDG, new object[] {tb,msg});
		}

		private delegate void setTBTxtDelegate(System.Windows.Forms.TextBox tb,string str);
		private static setTBTxtDelegate setTBMSGDG=new setTBTxtDelegate(setTBMessageM);
		private static void setTBMessageM(System.Windows.Forms.TextBox tb,string msg)
		{
			tb.Text = msg;
		}

		//文字を書き加える（文字列は追加される）
		//Add characters (strings are added).
		public static void TB_addTxt(System.Windows.Forms.TextBox tb,string msg)
		{
			if(formCloseFlg){return;}
			tb.Invoke(
			addTBMSGDG, new object[] {tb,msg});
		}

		private delegate void addTBTxtDelegate(System.Windows.Forms.TextBox tb,string str);
		private static setTBTxtDelegate addTBMSGDG=new setTBTxtDelegate(addTBMessageM);
		private static void addTBMessageM(System.Windows.Forms.TextBox tb,string msg)
		{
			// New text is put before the old, so the newest message shows at the top of the box.
			tb.Text = msg + tb.Text;
		}

		//Label
		public static void LBL_setTxt(System.Windows.Forms.Label lbl,string msg)
		{
			if(formCloseFlg){return;}
			lbl.Invoke(
			setLBLMSGDG, new object[] {lbl,msg});
		}

		private delegate void setMSGLDelegate(System.Windows.Forms.Label form,string msg);
		private static setMSGLDelegate setLBLMSGDG=new setMSGLDelegate(setLBLMessageM);
		private static void setLBLMessageM(System.Windows.Forms.Label lbl,string msg)
		{
			lbl.Text = msg;
		}
		public static void formClose(Form1 form)
		{
			// Guards against a second close when the user has already closed the window.
			if(formCloseFlg){return;}
			form.Invoke(
			formCloseDG, new object[] {form});
		}

		private delegate void formCloseDelegate(Form1 form);
		private static formCloseDelegate formCloseDG=new formCloseDelegate(formCloseM);
		private static void formCloseM(Form1 form)
		{
			form.Close();
		}
		private static bool formCloseFlg=false;
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Set before Closed runs, so worker-thread UI calls made during the join in
			// Form1_Closed are skipped.
			formCloseFlg=true;
		}

		#endregion

		//中止
		//Cancel
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// Both menu items use this handler; closing leads into Form1_Closed, which cancels the
			// worker and starts the target program.
			this.Close();
		}

	}
}
