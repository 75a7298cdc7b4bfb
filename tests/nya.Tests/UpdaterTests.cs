/*
 * Tests run the updater form end to end. A background HttpListener serves an info file and payload
 * files from an in-memory dictionary. runUpdater starts the form with a version, info URL, target
 * folder and exe name, waits for it to close, and returns the message box texts. Each test then
 * checks the target folder.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace nya.Tests
{
	// nyaUpdate as Program.Main builds it: Application.Run(new Form1(cmdArgs)).
	public class UpdaterTests
	{
		static string exeDir = Path.GetDirectoryName(typeof(nyaUpdate.Form1).Assembly.Location);

		// Serves files from a dictionary on a free loopback port.
		static HttpListener serve(System.Collections.Generic.Dictionary<string, byte[]> files, out string prefix)
		{
			int port = Helpers.freePort();
			prefix = "http://127.0.0.1:" + port + "/";
			HttpListener l = new HttpListener();
			l.Prefixes.Add(prefix);
			l.Start();
			new Thread(() => {
				while (l.IsListening) {
					HttpListenerContext c;
					// Disposing the listener at the end of the using block makes GetContext throw,
					// and the catch ends the serving thread.
					try { c = l.GetContext(); } catch { return; }
					byte[] b;
					// Entries are added to the dictionary before the updater starts, so every
					// lookup sees them; any other path gets 404.
					if (files.TryGetValue(c.Request.Url.AbsolutePath, out b)) { c.Response.ContentLength64 = b.Length; c.Response.OutputStream.Write(b, 0, b.Length); }
					else { c.Response.StatusCode = 404; }
					c.Response.Close();
				}
			}) { IsBackground = true }.Start();
			return l;
		}

		// Runs the updater's form on its own thread; returns the texts of the message boxes it showed.
		static string runUpdater(string[] args)
		{
			// formCloseFlg is static: one updater a process; each run here is a fresh start.
			typeof(nyaUpdate.Form1).GetField("formCloseFlg", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			Helpers.answerDialogs();
			lock (Helpers.messages) Helpers.messages.Clear();
			// Application.Run on a new thread gives the form its own message loop, so Join can
			// time out and fail the test rather than hang.
			Thread t = new Thread(() => Application.Run(new nyaUpdate.Form1(args)));
			t.Start();
			Assert.True(t.Join(60000), "nyaUpdate did not close");
			// Returns null when no box was shown, which is how the short-argument test proves a
			// silent close.
			lock (Helpers.messages) return Helpers.messages.Count == 0 ? null : string.Join("\n", Helpers.messages);
		}

		[Fact]
		public void updateDownloadsAndReplacesFilesRenamingNya()
		{
			string target = Helpers.tempDir();
			File.WriteAllText(Path.Combine(target, "mynya.exe"), "old");
			File.WriteAllText(Path.Combine(target, "data.txt"), "old data");
			var files = new System.Collections.Generic.Dictionary<string, byte[]>();
			string prefix;
			using (HttpListener l = serve(files, out prefix)) {
				// Per the assertions below, the plain file line lands under the fourth argument's
				// name (mynya.exe), and the text after a comma names the local file (data2.txt
				// saved as data.txt).
				files["/up/info.txt"] = Encoding.UTF8.GetBytes("ver\t2.0\nmessage\tfixes\nfile\t" + prefix + "up/nya.exe\nfile\t" + prefix + "up/data2.txt,data.txt\n");
				files["/up/nya.exe"] = Encoding.UTF8.GetBytes("new nya");
				files["/up/data2.txt"] = Encoding.UTF8.GetBytes("new data");
				runUpdater(new string[] { "1.0", prefix + "up/info.txt", target, "mynya.exe" });
			}
			Assert.Equal("new nya", File.ReadAllText(Path.Combine(target, "mynya.exe")));
			Assert.Equal("new data", File.ReadAllText(Path.Combine(target, "data.txt")));
			// No nya.exe is left behind, so the download was renamed rather than copied alongside.
			Assert.False(File.Exists(Path.Combine(target, "nya.exe")));
		}

		[Fact]
		public void sameVersionSaysNoUpdateAndLeavesFiles()
		{
			string target = Helpers.tempDir();
			File.WriteAllText(Path.Combine(target, "mynya.exe"), "old");
			var files = new System.Collections.Generic.Dictionary<string, byte[]>();
			string prefix;
			using (HttpListener l = serve(files, out prefix)) {
				// The listed version equals the current one, so no file should be touched.
				files["/up/info.txt"] = Encoding.UTF8.GetBytes("ver\t1.0\nfile\t" + prefix + "up/nya.exe\n");
				files["/up/nya.exe"] = Encoding.UTF8.GetBytes("new nya");
				string msg = runUpdater(new string[] { "1.0", prefix + "up/info.txt", target, "mynya.exe" });
				Assert.Contains("更新はありません", msg);
			}
			Assert.Equal("old", File.ReadAllText(Path.Combine(target, "mynya.exe")));
		}

		[Fact]
		public void fewerThanFourArgumentsClosesAtOnce()
		{
			Assert.Null(runUpdater(new string[] { "1.0" }));
		}
	}
}
