/*
 * Downloads one URL to a file on a background thread and then has the given topic object reload
 * its settings from that file. downloadHtmlData stores the URL, path and topic in fields, arms a
 * UI timer whose Tick runs stop, and starts downloadHtmlDataM, which reads those fields, so a
 * second call on the same instance overwrites what a running thread reads. Every failure inside
 * the download thread is swallowed.
 */
using System;

using System.IO;
using System.Text;
using System.Net;

using System.Threading;
using System.Windows.Forms;

namespace nya
{
	public class downloadData
	{
		private Thread DLThread;
		private DB.Topics topis;
		private System.Windows.Forms.Timer DLThreadTimer;
		private string url = "";
		private string filename = "";
		
		public void downloadHtmlData(string Url, string FilePath, DB.Topics Topis)
		{
			// Outside update mode, when AppStatus.local is non-zero, nothing is fetched; the
			// topic's settingLoagFlg is cleared instead.
			if(!Form1.mainForm.updateMode && AppStatus.local!=0)
			{
				if(Topis != null)
					Topis.settingLoagFlg=false;
				return;
			}
			url = Url;
			filename = FilePath;
			topis = Topis;
			DLThreadTimer = new System.Windows.Forms.Timer();
			// 210000 ms is 210 seconds; a thread still running at the first Tick is aborted by
			// stop.
			DLThreadTimer.Interval = 210000;
			DLThreadTimer.Tick += new EventHandler(stop);
			DLThreadTimer.Enabled = true;
			DLThread = new Thread(new ThreadStart(downloadHtmlDataM));
			DLThread.Start();
		}
		
		/// <summary>
		/// Runs on the UI thread as the timer's Tick handler. The timer is disposed, and only
		/// this instance's own download thread, while it runs, is aborted.
		/// </summary>
		private void stop(object sender, EventArgs e)
		{
			if(DLThreadTimer != null) { DLThreadTimer.Enabled = false; DLThreadTimer.Dispose(); }
			if(DLThread != null)
			{
				DLThread.Abort();
			}
		}
		
		private void downloadHtmlDataM()
		{
			HttpWebRequest req = null;
			StringBuilder dum = new StringBuilder();
			
			try
			{
				req = (HttpWebRequest) HttpWebRequest.Create(url);
				req.UserAgent = http.userAgentR;
				// An explicit proxy other than "IE" is used, with credentials only when a user ID
				// is set; "IE" or an empty address keeps the default proxy; with the option off
				// the empty proxy connects directly.
				if(AppStatus.usebProxy)
				{
					if(AppStatus.httpProxyR!="IE" && AppStatus.httpProxyR!="")
					{
						req.Proxy = new WebProxy(AppStatus.httpProxyR);
						if(AppStatus.proxyIDR != "")
						{
							req.Proxy.Credentials = new NetworkCredential(AppStatus.proxyIDR,AppStatus.proxyPassR);
						}
					}
				}
				else
				{
					req.Proxy = GlobalProxySelection.GetEmptyWebProxy();
				}
			
				Stream rStream = null;
				StreamReader sr = null;
				FileStream fs = null;
				WebResponse wr = null;
				try
				{
					wr = req.GetResponse();
					long streamSize = wr.ContentLength;
					
					rStream = wr.GetResponseStream();
					
					string dir = Path.GetDirectoryName(filename);
					if(!Directory.Exists(dir)) Directory.CreateDirectory(dir);
					try
					{
						fs = new FileStream(filename,FileMode.Create);
					}
					catch{}					
					
					// fs stays null when the file cannot be opened, and then nothing is written or
					// reloaded.
					if(fs!=null)
					{
						byte[] buffer = new byte[4096];
						int readSize = 0;
						int lc = 0;
						// The first zero-length read sets readSize to 1 so the loop goes on; only
						// a second consecutive zero read (lc reaching 2) ends it.
						do
						{
							readSize = rStream.Read(buffer,0,buffer.Length);
							if(readSize==0)
							{
								lc++;
								if(lc<2)readSize = 1;
							}
							else
							{
								fs.Write(buffer,0,readSize);
								lc=0;
							}
						}
						while(readSize != 0);
						fs.Close();
						topis.readSetting();
					}
				}
				catch (WebException)
				{
				}
				finally
				{
					if(sr    != null)sr.Close();
					if(fs    != null)fs.Close();
					if(rStream != null)rStream.Close();
					if(wr    != null)wr.Close();
				}
			}
			catch
			{
				
			}
			finally
			{
				if(req!=null) req.KeepAlive=false;
			}
			// A later timer Tick then only disposes the timer.
			DLThread = null;
		}
	}
}
