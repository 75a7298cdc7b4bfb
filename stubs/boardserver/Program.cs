// Stand-in for the 2ch-style board servers (bbsmenu, boards, bbs.cgi, machi, jbbs, search, sign-in,
// update files), which this machine can't reach. It listens on 127.0.0.1 only and serves by host
// and path from a data folder: DATA/<host>/<path>. A folder holding dat/ is a board; its dat files
// (Shift_JIS, "name<>mail<>date ID:xxx<>body<>title") are the threads, and subject.txt, the machi
// and jbbs forms, the search page and posts are made from them for real.
// Requests come in proxy form (GET http://host/path) through nya's proxy setting; a request
// addressed to 127.0.0.1 itself takes the first path segment as the host.
// Usage: mono boardserver.exe PORT DATA
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

static class BoardServer
{
	static string data;
	static Encoding sjis = Encoding.GetEncoding("Shift_JIS");
	static Encoding euc = Encoding.GetEncoding("EUC-JP");
	static object postLock = new object();

	static void Main(string[] args)
	{
		int port = int.Parse(args[0]);
		data = Path.GetFullPath(args[1]);
		TcpListener l = new TcpListener(IPAddress.Loopback, port);
		l.Start();
		Console.WriteLine("board server on 127.0.0.1:" + port + " serving " + data);
		while (true) {
			TcpClient c = l.AcceptTcpClient();
			new Thread(() => handle(c)) { IsBackground = true }.Start();
		}
	}

	class Req { public string method, host, path, query = ""; public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); public byte[] body = new byte[0]; public string remote; }
	class Res { public int status = 200; public byte[] body = new byte[0]; public string type = "text/plain"; public Dictionary<string, string> headers = new Dictionary<string, string>(); }

	static void handle(TcpClient c)
	{
		try {
			using (c) {
				NetworkStream s = c.GetStream();
				Req r = read(s);
				if (r == null) return;
				r.remote = ((IPEndPoint)c.Client.RemoteEndPoint).Address.ToString();
				Res res;
				try { res = route(r); } catch (Exception e) { res = text(500, e.Message, sjis); }
				Console.WriteLine(r.method + " " + r.host + r.path + r.query + " -> " + res.status);
				StringBuilder h = new StringBuilder();
				h.Append("HTTP/1.1 " + res.status + " " + reason(res.status) + "\r\n");
				// Every response closes the connection, so each request needs a connection of its
				// own; an HTTP/1.1 server would by default keep the connection open for further
				// requests.
				h.Append("Content-Type: " + res.type + "\r\nContent-Length: " + res.body.Length + "\r\nConnection: close\r\n");
				foreach (var kv in res.headers) h.Append(kv.Key + ": " + kv.Value + "\r\n");
				h.Append("\r\n");
				byte[] hb = Encoding.ASCII.GetBytes(h.ToString());
				s.Write(hb, 0, hb.Length);
				if (r.method != "HEAD") s.Write(res.body, 0, res.body.Length);
				s.Flush();
			}
		} catch (IOException) { }
	}

	static string reason(int st)
	{
		// A status not listed here, such as the 500 that handle sends when routing throws, gets
		// the reason phrase "Status" in this stub, where HTTP names 500 "Internal Server Error".
		switch (st) { case 200: return "OK"; case 206: return "Partial Content"; case 304: return "Not Modified"; case 404: return "Not Found"; case 416: return "Requested Range Not Satisfiable"; default: return "Status"; }
	}

	static Req read(Stream s)
	{
		List<byte> head = new List<byte>();
		while (true) {
			int b = s.ReadByte();
			if (b < 0) return null;
			head.Add((byte)b);
			int n = head.Count;
			if (n >= 4 && head[n - 4] == '\r' && head[n - 3] == '\n' && head[n - 2] == '\r' && head[n - 1] == '\n') break;
		}
		string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
		string[] first = lines[0].Split(' ');
		Req r = new Req { method = first[0] };
		foreach (string line in lines.Skip(1)) {
			int i = line.IndexOf(':');
			if (i > 0) r.headers[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
		}
		string target = first[1];
		if (target.StartsWith("http://")) {
			Uri u = new Uri(target);
			r.host = u.Host; r.path = u.AbsolutePath; r.query = u.Query;
		} else {
			int q = target.IndexOf('?');
			r.path = q < 0 ? target : target.Substring(0, q);
			r.query = q < 0 ? "" : target.Substring(q);
			string h; r.headers.TryGetValue("Host", out h);
			r.host = (h ?? "").Split(':')[0];
		}
		if (r.host == "127.0.0.1" || r.host == "localhost" || r.host == "") {
			string p = r.path.TrimStart('/');
			int i = p.IndexOf('/');
			r.host = i < 0 ? p : p.Substring(0, i);
			r.path = i < 0 ? "/" : p.Substring(i);
		}
		string cl;
		// The request body is read only by Content-Length: a chunked body, which HTTP/1.1 allows,
		// is left unread here, so its form fields come out empty.
		if (r.headers.TryGetValue("Content-Length", out cl)) {
			int len = int.Parse(cl), got = 0;
			r.body = new byte[len];
			while (got < len) { int k = s.Read(r.body, got, len - got); if (k <= 0) break; got += k; }
		}
		return r;
	}

	static Res text(int st, string body, Encoding e) { return new Res { status = st, body = e.GetBytes(body), type = "text/html; charset=" + e.WebName }; }

	static string hostDir(Req r) { return Path.Combine(data, r.host); }
	static bool isMachi(string host) { return host.EndsWith(".machi.to"); }
	static bool isJbbs(string host) { return host == "jbbs.livedoor.jp"; }

	static Res route(Req r)
	{
		string[] seg = r.path.Trim('/').Split('/');
		NameValueCollection q = HttpUtility.ParseQueryString(r.query, sjis);
		if (r.method == "POST") {
			string path = r.path.TrimEnd('/');
			if (path.EndsWith("/test/bbs.cgi")) {
				NameValueCollection f = form(r, sjis);
				return post(r, Path.Combine(hostDir(r), f["bbs"] ?? ""), f["key"], f["FROM"], f["mail"], f["MESSAGE"], f["subject"], sjis);
			}
			if (isMachi(r.host) && path == "/bbs/write.cgi") {
				NameValueCollection f = form(r, sjis);
				return post(r, Path.Combine(hostDir(r), f["BBS"] ?? ""), f["KEY"], f["NAME"], f["MAIL"], f["MESSAGE"], f["SUBJECT"], sjis);
			}
			if (isJbbs(r.host) && seg.Length >= 5 && seg[0] == "bbs" && seg[1] == "write.cgi") {
				NameValueCollection f = form(r, euc);
				return post(r, Path.Combine(hostDir(r), seg[2], seg[3]), seg[4] == "new" ? null : seg[4], f["NAME"], f["MAIL"], f["MESSAGE"], f["SUBJECT"], euc);
			}
			// sign-in service stand-in: any id and password get a session id (no real account check).
			NameValueCollection a = form(r, sjis);
			if ((a["ID"] ?? "") != "") return text(200, "SESSION-ID=Monazilla/2.00:" + Guid.NewGuid().ToString("N") + "\n", sjis);
			return text(404, "not found", sjis);
		}
		if (r.host == "find.2ch.net") return search(r);
		if (seg.Length >= 2 && seg[seg.Length - 1] == "subject.txt") {
			string board = Path.Combine(hostDir(r), string.Join("/", seg.Take(seg.Length - 1)));
			if (Directory.Exists(Path.Combine(board, "dat"))) return subject(r, board);
		}
		if (seg.Length >= 3 && seg[seg.Length - 2] == "dat" && seg[seg.Length - 1].EndsWith(".dat")) return dat(r, Path.Combine(hostDir(r), string.Join("/", seg)));
		if (isMachi(r.host) && r.path == "/bbs/read.pl") return machi(Path.Combine(hostDir(r), q["BBS"] ?? "", "dat", (q["KEY"] ?? "") + ".dat"), int.Parse(q["START"] ?? "1"));
		if (isJbbs(r.host) && seg.Length >= 5 && seg[1] == "rawmode.cgi")
			return jbbs(Path.Combine(hostDir(r), seg[2], seg[3], "dat", seg[4] + ".dat"), seg.Length > 5 ? int.Parse(seg[5].TrimEnd('-').Split('-')[0]) : 1);
		string file = Path.Combine(hostDir(r), r.path.TrimStart('/'));
		if (r.path.EndsWith("/")) file = Path.Combine(file, "index.html");
		if (!File.Exists(file)) return text(404, "not found", sjis);
		return withDate(r, file, File.ReadAllBytes(file), type(file));
	}

	static string type(string f)
	{
		switch (Path.GetExtension(f).ToLower()) { case ".png": return "image/png"; case ".jpg": case ".jpeg": return "image/jpeg"; case ".gif": return "image/gif"; case ".html": return "text/html"; case ".txt": return "text/plain"; default: return "application/octet-stream"; }
	}

	static NameValueCollection form(Req r, Encoding e) { return HttpUtility.ParseQueryString(Encoding.ASCII.GetString(r.body), e); }

	// Last-Modified from the file; an If-Modified-Since not older than it gets 304.
	static Res withDate(Req r, string file, byte[] body, string type)
	{
		DateTime mod = File.GetLastWriteTimeUtc(file);
		mod = new DateTime(mod.Year, mod.Month, mod.Day, mod.Hour, mod.Minute, mod.Second, DateTimeKind.Utc);
		string ims; DateTime since;
		if (r.headers.TryGetValue("If-Modified-Since", out ims) && DateTime.TryParse(ims, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out since) && mod <= since)
			return new Res { status = 304 };
		Res res = new Res { body = body, type = type };
		res.headers["Last-Modified"] = mod.ToString("r");
		return res;
	}

	static Res dat(Req r, string file)
	{
		if (!File.Exists(file)) return text(404, "not found", sjis);
		byte[] all = File.ReadAllBytes(file);
		Res res = withDate(r, file, all, "text/plain");
		string range;
		if (res.status == 200 && r.headers.TryGetValue("Range", out range) && range.StartsWith("bytes=")) {
			// Only the first offset of the range is used. bytes=100-199 returns everything from
			// byte 100 to the end, where HTTP returns bytes 100 to 199. A suffix range such as
			// bytes=-500 gives int.Parse an empty string, and the FormatException it throws
			// becomes a 500 in handle.
			int from = int.Parse(range.Substring(6).Split('-')[0]);
			if (from >= all.Length) return new Res { status = 416 };
			res.status = 206;
			res.body = all.Skip(from).ToArray();
			res.headers["Content-Range"] = "bytes " + from + "-" + (all.Length - 1) + "/" + all.Length;
		}
		return res;
	}

	// A thread's posts: [name, mail, date ID, body, title] each.
	static List<string[]> posts(string file)
	{
		List<string[]> l = new List<string[]>();
		if (!File.Exists(file)) return l;
		foreach (string line in sjis.GetString(File.ReadAllBytes(file)).Split('\n'))
			if (line != "") l.Add(line.Replace("<>", "\x01").Split('\x01'));
		return l;
	}

	static Res subject(Req r, string board)
	{
		bool comma = isMachi(r.host) || isJbbs(r.host);
		StringBuilder sb = new StringBuilder();
		foreach (string f in Directory.GetFiles(Path.Combine(board, "dat"), "*.dat").OrderByDescending(f => File.GetLastWriteTimeUtc(f))) {
			List<string[]> p = posts(f);
			string title = p.Count > 0 && p[0].Length > 4 ? p[0][4] : "";
			string key = Path.GetFileNameWithoutExtension(f);
			if (comma) sb.Append(key + ".cgi," + title.Replace(",", "@`") + "(" + p.Count + ")\n");
			else sb.Append(key + ".dat<>" + title + " (" + p.Count + ")\n");
		}
		Encoding e = isJbbs(r.host) ? euc : sjis;
		return new Res { body = e.GetBytes(sb.ToString()), type = "text/plain" };
	}

	// machi read.pl: the posts from START on as its HTML.
	static Res machi(string file, int start)
	{
		List<string[]> p = posts(file);
		if (p.Count == 0) return text(404, "not found", sjis);
		StringBuilder sb = new StringBuilder("<html><head><title>" + p[0][4] + "</title></head><body>\n<dl>\n");
		for (int i = Math.Max(start, 1); i <= p.Count; i++) {
			string[] x = p[i - 1];
			string name = x[1] != "" ? "<a href=\"mailto:" + x[1] + "\"><b>" + x[0] + "</b></a>" : "<font color=\"#008800\"><b>" + x[0] + "</b></font>";
			sb.Append("<dt>" + i + " 名前：" + name + " 投稿日：" + x[2] + "<br><dd>" + x[3] + "<br><br>\n");
		}
		sb.Append("</dl></body></html>\n");
		return text(200, sb.ToString(), sjis);
	}

	// jbbs rawmode.cgi: "no<>name<>mail<>date<>body<>title<>id" from START on, in EUC-JP.
	static Res jbbs(string file, int start)
	{
		List<string[]> p = posts(file);
		if (p.Count == 0) return text(404, "not found", euc);
		StringBuilder sb = new StringBuilder();
		for (int i = Math.Max(start, 1); i <= p.Count; i++) {
			string[] x = p[i - 1];
			int id = x[2].IndexOf(" ID:");
			sb.Append(i + "<>" + x[0] + "<>" + x[1] + "<>" + (id < 0 ? x[2] : x[2].Substring(0, id)) + "<>" + x[3] + "<>" + (i == 1 ? x[4] : "") + "<>" + (id < 0 ? "" : x[2].Substring(id + 4)) + "\n");
		}
		return new Res { body = euc.GetBytes(sb.ToString()), type = "text/plain" };
	}

	static Res answer(bool ok, string msg, Encoding e)
	{
		if (ok) return text(200, "<html><head><title>書きこみました。</title></head><body>書きこみが終わりました。<!-- 2ch_X:true --></body></html>", e);
		return text(200, "<html><head><title>ＥＲＲＯＲ！</title></head><body><b>ＥＲＲＯＲ：" + msg + "</b><!-- 2ch_X:error --></body></html>", e);
	}

	// A post: appended to the thread's dat, or a new thread when no key and a subject come.
	static Res post(Req r, string board, string key, string name, string mail, string message, string subjectText, Encoding e)
	{
		if (!Directory.Exists(Path.Combine(board, "dat"))) return answer(false, "板がありません！", e);
		if (string.IsNullOrEmpty(message) || message.Trim() == "") return answer(false, "本文がありません！", e);
		lock (postLock) {
			string title = "";
			if (string.IsNullOrEmpty(key)) {
				if (string.IsNullOrEmpty(subjectText)) return answer(false, "サブジェクトが存在しません！", e);
				long k = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
				foreach (string f in Directory.GetFiles(Path.Combine(board, "dat"), "*.dat")) k = Math.Max(k, long.Parse(Path.GetFileNameWithoutExtension(f)) + 1);
				key = k.ToString();
				title = esc(subjectText);
			}
			string file = Path.Combine(board, "dat", key + ".dat");
			if (title == "" && !File.Exists(file)) return answer(false, "該当するスレッドはありません。", e);
			DateTime now = DateTime.Now;
			string date = now.ToString("yyyy/MM/dd") + "(" + "日月火水木金土"[(int)now.DayOfWeek] + ") " + now.ToString("HH:mm:ss.ff");
			string id = Convert.ToBase64String(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(r.remote + board + now.ToString("yyyyMMdd")))).Substring(0, 8);
			string n = string.IsNullOrEmpty(name) ? noName(board) : esc(name);
			string line = n + "<>" + esc(mail ?? "") + "<>" + date + " ID:" + id + "<> " + esc(message).Replace("\r\n", "\n").Replace("\n", " <br> ") + " <>" + title + "\n";
			DateTime before = File.Exists(file) ? File.GetLastWriteTimeUtc(file) : DateTime.MinValue;
			using (FileStream fs = new FileStream(file, FileMode.Append)) { byte[] b = sjis.GetBytes(line); fs.Write(b, 0, b.Length); }
			// Last-Modified counts whole seconds: a change moves the time on by one at least.
			if (before != DateTime.MinValue && DateTime.UtcNow < before.AddSeconds(1)) File.SetLastWriteTimeUtc(file, before.AddSeconds(1));
		}
		return answer(true, "", e);
	}

	static string esc(string s) { return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;"); }

	static string setting(string board, string name)
	{
		string f = Path.Combine(board, "SETTING.TXT");
		if (File.Exists(f)) foreach (string l in File.ReadAllLines(f, sjis)) if (l.StartsWith(name + "=")) return l.Substring(name.Length + 1);
		return null;
	}

	static string noName(string board) { return setting(board, "BBS_NONAME_NAME") ?? "名無しさん"; }

	// The search page (EUC-JP): thread titles of the 2ch-style boards that hold the word.
	static Res search(Req r)
	{
		string word = "";
		foreach (Encoding e in new[] { euc, sjis, Encoding.UTF8 }) {
			NameValueCollection q = HttpUtility.ParseQueryString(r.query.TrimStart('?'), e);
			foreach (string k in q.AllKeys) if (k != null && q[k].Length > 0 && !q[k].Contains("\uFFFD") && k.ToUpper() != "COUNT" && k.ToUpper() != "TYPE" && k.ToUpper() != "BBS") { word = q[k]; break; }
			if (word != "") break;
		}
		StringBuilder sb = new StringBuilder("<html><head><title>find</title></head><body>\n<dl>\n");
		if (word != "") {
			foreach (string hd in Directory.GetDirectories(data)) {
				string host = Path.GetFileName(hd);
				if (isMachi(host) || isJbbs(host)) continue;
				foreach (string dd in Directory.GetDirectories(hd, "dat", SearchOption.AllDirectories)) {
					string board = Path.GetDirectoryName(dd), bname = Path.GetFileName(board);
					foreach (string f in Directory.GetFiles(dd, "*.dat")) {
						List<string[]> p = posts(f);
						if (p.Count == 0 || p[0].Length < 5 || p[0][4].IndexOf(word, StringComparison.OrdinalIgnoreCase) < 0) continue;
						sb.Append("<dt><a href=\"http://" + host + "/test/read.cgi/" + bname + "/" + Path.GetFileNameWithoutExtension(f) + "/\">" + p[0][4] + "</a> (" + p.Count + ") - <font size=-1><a href=http://" + host + "/" + bname + "/>" + (setting(board, "BBS_TITLE") ?? bname) + "</a></font></dt>\n");
					}
				}
			}
		}
		sb.Append("</dl>\n</body></html>\n");
		return text(200, sb.ToString(), euc);
	}
}
