/*
 * Maps a board to an integer type code, from either a category id or a board URL. The URL regex
 * checks for five host or path fragments and gives each its own code. When nothing matches, both
 * overloads fall back to 0.
 */
namespace nya
{

	using System;
	using System.Text.RegularExpressions;

	//===========================================================
	// BBScheck
	//-----------------------------------------------------------
	// 板設定情報
	//===========================================================
	internal static class BBScheck
	{
		//-------------------------------------------------------
		// 板種別取得
		//-------------------------------------------------------
		public static int getBodeType(DB.CategoryData cate, string url)
		{
			// Starts at -1 so the later check can tell "no URL fragment matched" apart from a real
			// code.
			int port = -1;
			Match m;
			// A known category id decides the code outright, and the URL is never read. For
			// example, an id of "MACHI" is lowercased to "machi" and returns 3.
			switch (cate.id.ToLower())
			{
				case "2ch":
					port = 0;
					return port;
				case "machi":
					port = 3;
					return port;
				case "jbbs":
					port = 1;
					return port;
				case "c2ch":
					port = 0;
					return port;
			}

			m = System.Text.RegularExpressions.Regex.Match(url, @"(\.2ch\.net\/|\.bbspink\.com\/|\.machi\.to\/|jbbs\.livedoor\.jp\/|~jxli/bbs/)");
			if (m.Success) {
				if (m.Groups[1].Value == ".2ch.net/" || m.Groups[1].Value == ".bbspink.com/") {
					port = 0;
				} else if (m.Groups[1].Value == "jbbs.livedoor.jp/") {
					port = 1;
				} else if (m.Groups[1].Value == ".machi.to/") {
					port = 3;
				} else if (m.Groups[1].Value == "~jxli/bbs/") {
					port = 9;
				}
			}
			// Covers a URL that matches none of the fragments. Such a URL ends up with the same
			// default code as "2ch".
			if (port < 0) {
				port = 0;
			}
			return port;
		}
		/// <summary>
		/// Does the same URL mapping without a category. Because port starts at 0, a URL with no
		/// match returns 0 directly.
		/// </summary>
		public static int getBodeType(string url)
		{
			Match m = System.Text.RegularExpressions.Regex.Match(url, @"(\.2ch\.net\/|\.bbspink\.com\/|\.machi\.to\/|jbbs\.livedoor\.jp\/|~jxli/bbs/)");
			int port = 0;
			if (m.Success) {
				if (m.Groups[1].Value == ".2ch.net/" || m.Groups[1].Value == ".bbspink.com/") {
					port = 0;
				} else if (m.Groups[1].Value == "jbbs.livedoor.jp/") {
					port = 1;
				} else if (m.Groups[1].Value == ".machi.to/") {
					port = 3;
				} else if (m.Groups[1].Value == "~jxli/bbs/") {
					port = 9;
				}
			}
			return port;
		}

	}
}
