using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace nya.Tests
{
	// nya started as a user starts it: its Program.Main on a thread of its own, its settings
	// pointing the proxy at the board server stand-in, which runs in this process on a free port
	// with a fresh copy of stubs/boardserver/data.
	public class NyaFixture : IDisposable
	{
		public static string binDir = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
		public string data;
		public int port;
		public Form1 form;
		Thread ui;

		public NyaFixture()
		{
			data = Helpers.tempDir();
			Helpers.copyDir(Path.Combine(binDir, "boarddata"), data);
			port = Helpers.freePort();
			MethodInfo server = Assembly.Load("boardserver").EntryPoint;
			new Thread(() => server.Invoke(null, new object[] { new string[] { port.ToString(), data } })) { IsBackground = true }.Start();
			foreach (string d in new[] { "Log", "temp" }) if (Directory.Exists(Path.Combine(binDir, d))) Directory.Delete(Path.Combine(binDir, d), true);
			foreach (string f in Directory.GetFiles(binDir)) {
				string n = Path.GetFileName(f);
				if (n.EndsWith(".dat") || n.EndsWith(".ini") || n.StartsWith("NG") || n == "TextPattern.txt") File.Delete(f);
			}
			// the server as the 接続 page saves it: an entry of proxyTBL (UA, UA, proxy, ID, password) chosen by proxyR and proxyW
			File.WriteAllText(Path.Combine(binDir, "nya.ini"), "iniVersion=2\nproxyTBL=sboardserver\\ta\\\\t\\\\t127.0.0.1:" + port + "\\\\t\\\\t\nproxyR=boardserver\nproxyW=boardserver\n");
			ui = new Thread(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
			ui.Start();
			Helpers.waitFor(() => Form1.mainForm != null && Form1.mainForm.IsHandleCreated, 60);
			form = Form1.mainForm;
			Helpers.answerDialogs();
			// start-up runs on the UI thread, letting calls in at its DoEvents: it has ended when it has set
			// DUpdateTP1 and cleared formInitThread
			Helpers.waitFor(() => run(() => form.DUpdateTP1 != null && form.formInitThread == null), 60);
		}

		public void run(Action a) { form.Invoke((MethodInvoker)delegate { a(); }); }
		public T run<T>(Func<T> f) { T r = default(T); form.Invoke((MethodInvoker)delegate { r = f(); }); return r; }

		public void Dispose()
		{
			try { form.Invoke((MethodInvoker)delegate { form.Close(); }); } catch { }
			ui.Join(10000);
		}
	}

	[CollectionDefinition("nya")]
	public class NyaCollection : ICollectionFixture<NyaFixture> { }
}
