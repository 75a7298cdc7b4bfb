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
