using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace nya.Tests
{
	static class Helpers
	{
		const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;

		// The program's own members, private ones too, as its handlers reach them.
		public static T get<T>(object o, string name)
		{
			System.Type t = o as System.Type ?? o.GetType();
			var f = t.GetField(name, all);
			if (f != null) return (T)f.GetValue(o is System.Type ? null : o);
			return (T)t.GetProperty(name, all).GetValue(o is System.Type ? null : o, null);
		}

		public static object call(object o, string name, params object[] args)
		{
			System.Type t = o as System.Type ?? o.GetType();
			foreach (var m in t.GetMethods(all))
				if (m.Name == name && m.GetParameters().Length == args.Length) {
					try { return m.Invoke(o is System.Type ? null : o, args); }
					catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
				}
			throw new MissingMethodException(t.Name, name);
		}

		// Appends to a dat of the server as a post does, moving its time on by a second at least
		// (If-Modified-Since and Last-Modified count whole seconds).
		public static void appendDat(string dat, string text)
		{
			DateTime before = File.GetLastWriteTimeUtc(dat);
			File.AppendAllText(dat, text, System.Text.Encoding.GetEncoding("Shift_JIS"));
			if (DateTime.UtcNow < before.AddSeconds(1)) File.SetLastWriteTimeUtc(dat, before.AddSeconds(1));
		}

		// The program's log is trimmed from the front as it grows: a mark finds where a job's part begins.
		public static string mark() { string m = "\r\n#" + Guid.NewGuid().ToString("N") + "\r\n"; lock (nya.AppStatus.appLog) nya.AppStatus.appLog.Append(m); return m; }
		public static string since(string mark) { string s = nya.AppStatus.appLog.ToString(); int i = s.IndexOf(mark); return i < 0 ? "" : s.Substring(i); }
		// A thread's fetch is over when its part of the log after the mark ends with its time (another job's part may come first).
		public static bool fetched(string mark, string title) { string s = since(mark); int i = s.IndexOf("[" + title + "]"); return i >= 0 && s.IndexOf("time：", i) > 0; }

		public static int freePort()
		{
			TcpListener t = new TcpListener(IPAddress.Loopback, 0);
			t.Start();
			int p = ((IPEndPoint)t.LocalEndpoint).Port;
			t.Stop();
			return p;
		}

		public static string tempDir()
		{
			string d = Path.Combine(Path.GetTempPath(), "nyatest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(d);
			return d;
		}

		public static void copyDir(string from, string to)
		{
			foreach (string d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories)) Directory.CreateDirectory(to + d.Substring(from.Length));
			foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) File.Copy(f, to + f.Substring(from.Length), true);
		}

		// Waits until the condition holds (what the program does runs on its own threads).
		public static void waitFor(Func<bool> cond, int seconds)
		{
			DateTime until = DateTime.Now.AddSeconds(seconds);
			while (true) {
				try { if (cond()) return; } catch (Exception) { }
				if (DateTime.Now > until) throw new TimeoutException("condition not met in " + seconds + " s");
				System.Threading.Thread.Sleep(100);
			}
		}

		// The program's message boxes, answered as a user would (answer) by one watcher for the
		// whole test run, their texts noted in order.
		public static List<string> messages = new List<string>();
		public static DialogResult answer = DialogResult.OK;
		static System.Threading.Thread watcher;

		public static void answerDialogs()
		{
			lock (messages) {
				if (watcher != null) return;
				watcher = new System.Threading.Thread(() => {
					while (true) {
						System.Threading.Thread.Sleep(100);
						foreach (Form f in openForms())
							if (f.GetType().Name.Contains("MessageBox") && f.Visible) {
								try { f.Invoke((MethodInvoker)delegate { lock (messages) messages.Add(allText(f)); f.DialogResult = answer; }); } catch { }
							}
					}
				}) { IsBackground = true };
				watcher.Start();
			}
		}

		public static List<Form> openForms()
		{
			List<Form> l = new List<Form>();
			try { foreach (Form f in Application.OpenForms) l.Add(f); } catch (InvalidOperationException) { }
			return l;
		}

		public static string allText(Control c)
		{
			string s = c.Text;
			// Mono's message box draws its text itself and keeps it in a field.
			foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
				if (f.FieldType == typeof(string)) s += "\n" + f.GetValue(c);
			foreach (Control x in c.Controls) s += "\n" + allText(x);
			return s;
		}
	}
}
