/*
 * Drives the shared Form1 through its private members, always on the UI thread through nya.run,
 * and checks what a reader sees and what lands on disk. Each test first writes dat files with
 * thread() into the fixture's data folder, which the fetches serve, as the log-equals-dat asserts
 * show. It then opens the board with openBoard and the returned row with openThread. The fetch log
 * since a mark, the view's text, the typeset tables and the program's Log folder are then
 * compared. The form and AppStatus are shared by every test, so each test undoes what it changes,
 * and Dispose closes the open thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using WMListView;
using WMTextView;
using Xunit;

namespace nya.Tests
{
	// Jobs that read, with typesetTG, WMTextViewX, http and the search dialog.
	[Collection("nya")]
	public class ReadJobTests : IDisposable
	{
		NyaFixture nya;
		Form1 f;
		/// <summary>
		/// Every dat is written and every log is read in this encoding, so a byte-exact comparison
		/// of dat and log holds.
		/// </summary>
		static Encoding sjis = Encoding.GetEncoding("Shift_JIS");
		public ReadJobTests(NyaFixture x) { nya = x; f = x.form; }

		// the history tabs hold 10 threads and then ask which to replace: each thread read here is closed (ﾚｽ一覧を閉じる)
		void closeThread() { nya.run(() => { if (Helpers.get<DB.TopicData>(f, "viewTopi") != null) { Helpers.call(f, "selectTab", 3); Helpers.call(f, "keyFuncProc", 43, Keys.None); } }); }
		/// <summary>
		/// Back on tab 0, so the next test's openBoard starts from the board list.
		/// </summary>
		public void Dispose() { closeThread(); nya.run(() => Helpers.call(f, "selectTab", 0)); }

		/// <summary>
		/// Reads a private member by name, on the UI thread; the properties below read it again on
		/// every use.
		/// </summary>
		T my<T>(string n) { return nya.run(() => Helpers.get<T>(f, n)); }
		WMListViewX topis { get { return my<WMListViewX>("wmListViewX1"); } }
		WMTextViewX tv { get { return my<WMTextViewX>("wmTextViewX1"); } }
		/// <summary>
		/// The view's whole shown text; tests search it for post bodies.
		/// </summary>
		string text { get { return nya.run(() => tv.newText.ToString()); } }
		string datOf(string host, string board, string key) { return Path.Combine(nya.data, host, board, "dat", key + ".dat"); }
		/// <summary>
		/// One dat line: name, mail, date with ID, body and title, separated by "&lt;&gt;". Only a
		/// thread's first post is given a title.
		/// </summary>
		static string post(string id, string body, string title = "") { return "名無しさん<><>2026/12/10(木) 10:00:00.00 ID:" + id + "<> " + body + " <>" + title + "\n"; }
		/// <summary>
		/// The program's own stored copy under binDir/Log, per category and board.
		/// </summary>
		static string logOf(string cate, string board, string file) { return Path.Combine(NyaFixture.binDir, "Log", cate, board, file); }
		/// <summary>
		/// Runs a key function by its number with no modifier; the numbers are named at the calls.
		/// </summary>
		void key(int fn) { nya.run(() => Helpers.call(f, "keyFuncProc", fn, Keys.None)); }

		// answers the next dialog of that type as a user: fill in, then OK
		static void dialog(string type, Action<Form> fill)
		{
			// Must be started before the call that shows the dialog, since nya.run blocks while a
			// modal dialog is open. It polls 100 times, 100 ms apart, and gives up silently.
			// Setting DialogResult on the form's own thread closes it as OK.
			new System.Threading.Thread(() => {
				for (int i = 0; i < 100; i++, System.Threading.Thread.Sleep(100))
					foreach (Form d in Helpers.openForms())
						if (d.GetType().Name == type && d.Visible) { d.Invoke((MethodInvoker)delegate { fill(d); d.DialogResult = DialogResult.OK; }); return; }
			}) { IsBackground = true }.Start();
		}
		// shows a context menu through the program's call and closes it as a user would; its items
		List<string> menu(Action show)
		{
			ContextMenu cm = my<ContextMenu>("contextMenu1");
			// Polls the menu's private window; once it is visible, Hide ends the menu loop that
			// show runs in. Exceptions while the window does not yet exist are swallowed and the
			// poll retries.
			new System.Threading.Thread(() => {
				for (int i = 0; i < 100; i++, System.Threading.Thread.Sleep(100))
					try { if (nya.run(() => { Control w = Helpers.get<Control>(cm, "Wnd"); if (w == null || !w.Visible) return false; Helpers.call(cm, "Hide"); return true; })) return; } catch { }
			}) { IsBackground = true }.Start();
			nya.run(show);
			// The items are read only after show has returned, so they are the ones just built.
			return nya.run(() => { var l = new List<string>(); foreach (MenuItem m in cm.MenuItems) l.Add(m.Text); return l; });
		}

		void boardList()
		{
			// Tab 0 and this handler start the board-list fetch. Ready means at least two
			// categories and updateMode off.
			nya.run(() => { Helpers.call(f, "selectTab", 0); Helpers.call(f, "menuItem4_Click", null, EventArgs.Empty); });
			WMListViewX cate = my<WMListViewX>("wmListViewX3");
			Helpers.waitFor(() => nya.run(() => cate.Data.Count) >= 2 && !nya.run(() => f.updateMode), 20);
		}
		// opens a board from the board list and waits for the thread `key` in its list
		int openBoard(string category, string board, string key)
		{
			// Fetches the board list only when the category list is empty, so later opens reuse
			// it.
			if (my<WMListViewX>("wmListViewX3").Data.Count == 0) boardList();
			WMListViewX cate = my<WMListViewX>("wmListViewX3"), boards = my<WMListViewX>("wmListViewX4");
			nya.run(() => {
				Helpers.call(f, "selectTab", 0);
				// Cursor positions are 1-based, so row i is set as i + 1. With duplicate titles
				// the last one wins.
				for (int i = 0; i < cate.Data.Count; i++) if (cate.Data.Item(i).Title == category) cate.setCursorPos(i + 1);
				Helpers.call(f, "chgBoardCateM", null, EventArgs.Empty);
				for (int i = 0; i < boards.Data.Count; i++) if (boards.Data.Item(i).Title == board) boards.setCursorPos(i + 1);
				Helpers.call(f, "lv2DblClk", null, EventArgs.Empty);
			});
			// the list is built again until the board's fetch has ended
			int row = -1;
			// row is assigned inside the wait. This way the returned row is the one found once
			// updateFlg is off, after the list's last rebuild.
			Helpers.waitFor(() => !nya.run(() => f.viewBoard.updateFlg) && (row = rowOf(key)) >= 0, 20);
			return row;
		}
		int rowOf(string key)
		{
			// Matches the id up to its dot. Key "1700001212" finds "1700001212.dat", while
			// "170000121" does not, since its next character is "2". Gives a 0-based row, or -1.
			return nya.run(() => { for (int i = 0; i < topis.Data.Count; i++) if (((DB.TopicData)topis.Data.Item(i).tag).id.StartsWith(key + ".")) return i; return -1; });
		}
		// opens the row as the list's selection does; returns the fetch log of it
		string openThread(int row, Func<bool> done = null)
		{
			// Closing first keeps the history tabs under their ten threads.
			closeThread();
			// The mark sets where the returned log starts. The title lets Helpers.fetched see the
			// end of this thread's fetch.
			string mark = Helpers.mark();
			string title = nya.run(() => ((DB.TopicData)topis.Data.Item(row).tag).title);
			nya.run(() => { Helpers.call(f, "selectTab", 2); topis.setCursorPos(row + 1); f.topiKeyDowmItemSel(null, topis.Data.Item(row).tag, row, 0); });
			// Offline (local != 0) nothing is fetched, so there is no wait and the log is read
			// after the pause only.
			if (AppStatus.local == 0) Helpers.waitFor(() => Helpers.fetched(mark, title) && (done == null || done()), 20);
			System.Threading.Thread.Sleep(300);
			return Helpers.since(mark);
		}
		string thread(string key, params string[] posts)
		{
			// Each call replaces the whole file, and the path is returned for later appends.
			string dat = datOf("news.2ch.net", "news", key);
			File.WriteAllText(dat, string.Concat(posts), sjis);
			return dat;
		}

		[Fact]
		public void boardListIsFetchedShownAndKeptForTheNextStart()
		{
			boardList();
			Assert.Contains("地域", nya.run(() => my<WMListViewX>("wmListViewX3").Data.Item(1).Title));
			// Waits for the status label to drop its fetching text, so the saved board list is
			// complete before a new BBSDB reads it.
			Helpers.waitFor(() => !my<Label>("label3").Text.Contains("板一覧取得中"), 10);
			DB.BBSDB next = new DB.BBSDB("2ch");
			next.read();
			Assert.Contains("tohoku.machi.to/touhoku", next.getBDurl("地域", "東北"));
		}

		[Fact]
		public void threadListCountsNewPostsSortsAndFindsAWord()
		{
			thread("1700001211", post("Li11", "一"), post("Li11", "二"));
			string dat = thread("1700001212", post("Li22", "一", "並べ替えスレ"));
			int row = openBoard("ニュース", "ニュース速報", "1700001212");
			// A thread seen for the first time counts its one post.
			Assert.Equal("1", nya.run(() => topis.Data.Item(row).res));
			Helpers.appendDat(dat, post("Li33", "二") + post("Li33", "三"));
			row = openBoard("ニュース", "ニュース速報", "1700001212");
			Helpers.waitFor(() => nya.run(() => topis.Data.Item(rowOf("1700001212")).res) == "3", 20);
			// resup is the count of new posts: 3 now against 1 before gives 2.
			Assert.Equal("2", nya.run(() => topis.Data.Item(rowOf("1700001212")).resup));
			nya.run(() => f.listSort2(null, EventArgs.Empty));   // レス数順
			Assert.True(rowOf("1700001212") < rowOf("1700001211"));
			// Checks the descending order pair by pair over the whole list, not only the two
			// threads.
			nya.run(() => { for (int i = 1; i < topis.Data.Count; i++) Assert.True(int.Parse(topis.Data.Item(i - 1).res) >= int.Parse(topis.Data.Item(i).res)); });
			// Started before search, because search opens Form7 modally. The new word goes to the
			// front of topiSearchWords.
			dialog("Form7", d => { Helpers.get<ComboBox>(d, "comboBox1").Text = "ナンバー"; Helpers.get<RadioButton>(d, "radioButton1").Checked = true; });
			nya.run(() => Helpers.call(f, "search"));
			Assert.Equal("ナンバー", AppStatus.topiSearchWords[0]);
			dialog("Form7", d => { Helpers.get<ComboBox>(d, "comboBox1").Text = "並べ替え"; Helpers.get<RadioButton>(d, "radioButton1").Checked = true; });
			nya.run(() => f.listSort1(null, EventArgs.Empty));
			nya.run(() => Helpers.call(f, "search"));
			// After the search the matching thread is moved to row 0 and marked with color 1.
			Assert.Equal(0, rowOf("1700001212"));
			Assert.Equal(1, nya.run(() => topis.Data.Item(0).color));
		}

		[Fact]
		public void refreshesWithNoNewThreadKeepEachThreadOnceInTheListAndOnDisk()
		{
			thread("1700001291", post("Tw11", "一", "二度更新スレ"));
			for (int i = 0; i < 2; i++) {
				openBoard("ニュース", "ニュース速報", "1700001291");
			}
			openThread(rowOf("1700001291"));
			closeThread();
			nya.run(() => Helpers.call(f, "selectTab", 2));
			// Two refreshes that bring no new thread must not duplicate rows, neither in the list
			// nor in topicList.dat, whose first tab field is the id. Blank lines are skipped.
			var ids = nya.run(() => { var l = new List<string>(); for (int i = 0; i < topis.Data.Count; i++) l.Add(((DB.TopicData)topis.Data.Item(i).tag).id); return l; });
			Assert.Equal(ids.Count, new HashSet<string>(ids).Count);
			var rows = new List<string>(File.ReadAllLines(logOf("ニュース", "ニュース速報", "topicList.dat"), sjis)).FindAll(l => l != "").ConvertAll(l => l.Split('\t')[0]);
			Assert.Equal(rows.Count, new HashSet<string>(rows).Count);
		}

		[Fact]
		public void anEmptySearchWordDoesNothing()
		{
			openBoard("ニュース", "ニュース速報+", "1700000001");
			int n = AppStatus.topiSearchWords.Count;
			string first = nya.run(() => topis.Data.Item(0).Title);
			dialog("Form7", d => { Helpers.get<ComboBox>(d, "comboBox1").Text = ""; Helpers.get<RadioButton>(d, "radioButton1").Checked = true; });
			nya.run(() => Helpers.call(f, "search"));
			// An empty word adds nothing to the history and leaves the order as it was.
			Assert.Equal(n, AppStatus.topiSearchWords.Count);
			Assert.Equal(first, nya.run(() => topis.Data.Item(0).Title));
		}

		[Fact]
		public void aThreadIsFetchedWholeThenByRangeAndA304LeavesTheLog()
		{
			string dat = thread("1700001221", post("Rg11", "最初の書き込み", "差分スレ"));
			string log = logOf("ニュース", "ニュース速報", "1700001221.dat");
			Assert.Contains("新規取得", openThread(openBoard("ニュース", "ニュース速報", "1700001221")));
			Assert.Equal(File.ReadAllText(dat, sjis), File.ReadAllText(log, sjis));
			Helpers.appendDat(dat, post("Rg22", "差分の書き込み"));
			Assert.Contains("差分取得", openThread(rowOf("1700001221"), () => text.Contains("差分の書き込み")));
			Assert.Equal(File.ReadAllText(dat, sjis), File.ReadAllText(log, sjis));
			// Third open with no change: no ログ保存 line, and the log's write time stays the same.
			DateTime t = File.GetLastWriteTimeUtc(log);
			string got = openThread(rowOf("1700001221"));
			Assert.DoesNotContain("ログ保存", got);
			Assert.Equal(t, File.GetLastWriteTimeUtc(log));
			Assert.Equal(File.ReadAllText(dat, sjis), File.ReadAllText(log, sjis));
		}

		[Fact]
		public void aShrunkDatIsFetchedWholeAgain()
		{
			string dat = thread("1700001231", post("Sh11", "長い長い一つ目", "縮むスレ"), post("Sh22", "二つ目"));
			openThread(openBoard("ニュース", "ニュース速報", "1700001231"));
			File.WriteAllText(dat, post("Sh33", "短い", "縮むスレ"), sjis);
			File.SetLastWriteTimeUtc(dat, DateTime.UtcNow.AddSeconds(2)); // Last-Modified counts whole seconds
			// A dat shorter than the stored log forces a whole refetch, and the dropped post is
			// gone from the view.
			Assert.Contains("データ不整合：再取得", openThread(rowOf("1700001231"), () => text.Contains("短い")));
			Assert.DoesNotContain("二つ目", text);
			Assert.Equal(File.ReadAllText(dat, sjis), File.ReadAllText(logOf("ニュース", "ニュース速報", "1700001231.dat"), sjis));
		}

		[Fact]
		public void aDatChangedBeforeItsEndIsFetchedWholeAgain()
		{
			string dat = thread("1700001232", post("Mi11", "ずれる前", "ずれるスレ"));
			openThread(openBoard("ニュース", "ニュース速報", "1700001232"));
			// The first post grows, so the old bytes no longer match up to the log's end, although
			// the file is longer. Only a whole refetch makes the log equal the dat again.
			File.WriteAllText(dat, post("Mi11", "ずれる前の書き込みが長くなった", "ずれるスレ") + post("Mi22", "ずれた後"), sjis);
			File.SetLastWriteTimeUtc(dat, DateTime.UtcNow.AddSeconds(2));
			openThread(rowOf("1700001232"), () => text.Contains("ずれた後"));
			Assert.Equal(File.ReadAllText(dat, sjis), File.ReadAllText(logOf("ニュース", "ニュース速報", "1700001232.dat"), sjis));
		}

		[Fact]
		public void theLogReopensOffline()
		{
			string dat = thread("1700001241", post("Of11", "オンラインで読んだ", "オフラインスレ"));
			int row = openBoard("ニュース", "ニュース速報", "1700001241");
			openThread(row);
			Helpers.appendDat(dat, post("Of22", "オフライン中の書き込み"));
			// Toggles offline. The finally toggles back, because AppStatus.local is shared by
			// later tests.
			key(32);   // ChgOnOffLine
			try {
				Assert.Equal(1, AppStatus.local);
				nya.run(() => Helpers.call(f, "selectTab", 0));
				// Offline no fetch starts: the view shows only the stored post, not the one
				// appended meanwhile.
				Assert.DoesNotContain("取得開始", openThread(row));
				Assert.Contains("オンラインで読んだ", text);
				Assert.DoesNotContain("オフライン中の書き込み", text);
			} finally { key(32); }
			Assert.Equal(0, AppStatus.local);
		}

		[Fact]
		public void theViewJumpsPagesAndFindsAWord()
		{
			var posts = new List<string>();
			for (int i = 1; i <= 40; i++) posts.Add(post("Vw" + i, i == 30 ? "ここに目印がある" : "本文" + i, i == 1 ? "長いスレ" : ""));
			thread("1700001251", posts.ToArray());
			openThread(openBoard("ニュース", "ニュース速報", "1700001251"), () => text.Contains("目印"));
			WMTextViewX v = tv;
			// Three lines per post, so 40 posts give 120.
			Assert.Equal(3 * 40, nya.run(() => v.MaxLine));   // header, body, blank line a post
			dialog("Form9", d => Helpers.get<TextBox>(d, "textBox1").Text = "3");
			key(57);   // moveCursorNUM
			Assert.Equal(3, nya.run(() => v.getViewPos()));
			// jumpTbl is 0-based by post, so post 3 is jumpTbl[2]. The view line is that entry +
			// 1.
			Assert.Equal(nya.run(() => v.jumpTbl[2]) + 1, nya.run(() => v.ViewLine));
			key(51);   // page down
			Assert.True(nya.run(() => v.getViewPos()) > 3);
			key(56);   // bottom
			// At the bottom the last post in view is 40.
			Assert.Equal(40, nya.run(() => v.getViewPosRange()[1]));
			key(55);   // top
			Assert.Equal(1, nya.run(() => v.ViewLine));
			// Cleared before and after, so the dialog's word is the one searched and none stays
			// for later tests.
			AppStatus.resSearchWord = "";
			dialog("Form7", d => Helpers.get<ComboBox>(d, "comboBox1").Text = "目印");
			nya.run(() => Helpers.call(f, "search"));
			// The header of post 30 is jumpTbl[29] + 1, and its body line is the next, + 2.
			Assert.Equal(nya.run(() => v.jumpTbl[29]) + 2, nya.run(() => v.ViewLine));   // the body line of post 30
			AppStatus.resSearchWord = "";
		}

		[Fact]
		public void typesetTablesHoldIdsAnchorsPicturesAndNgThenGrowByTheNewPostsOnly()
		{
			string dat = thread("1700001261", post("Ts11", "最初 <br> http://img.example/pic.png", "組版スレ"), post("Ts22", "&gt;&gt;1 返事"), post("Ts11", "禁止語を含む"));
			// NGword is shared AppStatus, so the finally removes the word again.
			nya.run(() => AppStatus.NGword.Add("禁止語"));
			try {
				openThread(openBoard("ニュース", "ニュース速報", "1700001261"), () => text.Contains("返事"));
				typeset.TypesetData ts = my<typeset.TypesetData>("viewTopiTSDT");
				// ID Ts11 wrote posts 1 and 3, and only post 2 anchors post 1.
				Assert.Equal("1,3", ts.idTbl["Ts11"]);
				Assert.Equal("2", ts.resAnchorTbl["1"]);
				Assert.Contains("http://img.example/pic.png", ts.pictureTbl[1]);
				// Post 3 holds the NG word, so its text is replaced by abonText.
				Assert.Contains(typesetTG.abonText, ts.getTextR(3));
				Assert.DoesNotContain("禁止語", text);
				Helpers.appendDat(dat, post("Ts44", "&gt;&gt;1 四つ目"));
				openThread(rowOf("1700001261"), () => text.Contains("四つ目"));
				ts = my<typeset.TypesetData>("viewTopiTSDT");
				// Post 4 also anchors 1. The tables grow by the new post, and "最初" appearing once
				// shows post 1 was not typeset twice.
				Assert.Equal("2,4", ts.resAnchorTbl["1"]);
				Assert.Equal("1,3", ts.idTbl["Ts11"]);
				Assert.Equal(text.IndexOf("最初"), text.LastIndexOf("最初"));
			} finally { nya.run(() => AppStatus.NGword.Remove("禁止語")); }
		}

		[Fact]
		public void anchorsPopUpIdsListTheirPostsAndTheDistillerListsLinks()
		{
			thread("1700001271", post("An11", "元の書き込み http://img.example/pic.png", "アンカースレ"), post("An22", "&gt;&gt;1 それな"), post("An11", "同じ人"));
			openThread(openBoard("ニュース", "ニュース速報", "1700001271"), () => text.Contains("同じ人"));
			WMTextViewX v = tv;
			// a tap on the anchor of post 2 pops up post 1
			click(v, 6);
			Assert.Contains("元の書き込み", nya.run(() => Helpers.get<TextBox>(v, "textBox2").Text));
			Assert.True(nya.run(() => Helpers.get<TextBox>(v, "textBox2").Visible));
			// a tap on an ID lists that ID's posts (popup of the ID's posts)
			click(v, 3);
			string ids = nya.run(() => Helpers.get<TextBox>(v, "textBox2").Text);
			Assert.Contains("元の書き込み", ids);
			Assert.Contains("同じ人", ids);
			Assert.DoesNotContain("それな", ids);
			// the link distiller (LD key) lists links and anchors in view; an anchor opens its post
			Assert.Contains("レス・Httpリンク", menu(() => Helpers.call(f, "linkDistillerCTM")));
			List<string> links = menu(() => Helpers.call(f, "linkDistiller"));
			Assert.Contains("http://img.example/pic.png", links);
			// Opens the first ">>" item: the view shows post 1 alone until textViewerRCV brings
			// back the whole thread.
			nya.run(() => Helpers.call(f, "linkView", new MenuItem(links.Find(l => l.StartsWith(">>"))), EventArgs.Empty));
			Assert.StartsWith("1 ", text);
			Assert.DoesNotContain("それな", text);
			nya.run(() => Helpers.call(f, "textViewerRCV"));
			Assert.Contains("それな", text);
		}
		// clicks the first segment of this tag type (typesetTG's) on the screen
		void click(WMTextViewX v, int type)
		{
			nya.run(() => {
				// Scrolls to the top, so the first lines are on screen.
				v.ViewLine = 1;
				// Each lineTbl row is groups of four ints, with the x offset at k and the tag type
				// at k + 1. The first match is sought, then the screen row y where lineAt gives
				// that line.
				for (int i = 0; i < v.lineTbl.Count; i++)
					for (int k = 0; k + 3 < v.lineTbl[i].Count; k += 4)
						if (v.lineTbl[i][k + 1] == type)
							for (int y = 0; y < v.Height; y++)
								if ((int)Helpers.call(v, "lineAt", y) == i) {
									// Aims 3 pixels into the segment, past LeftSpace. A down
									// followed by an up is a tap. If no segment of that type
									// exists, nothing is clicked.
									var e = new MouseEventArgs(MouseButtons.Left, 1, v.LeftSpace + v.lineTbl[i][k] + 3, y + 3, 0);
									Helpers.call(v, "pictureBox1_MouseDown", null, e);
									Helpers.call(v, "pictureBox1_MouseUp", null, e);
									return;
								}
			});
		}

		[Fact]
		public void logCareRetypesetsRefetchesAndDeletes()
		{
			string dat = thread("1700001281", post("Lc11", "ログの一つ目", "ログスレ"), post("Lc22", "ログの二つ目"));
			string log = logOf("ニュース", "ニュース速報", "1700001281.dat");
			openThread(openBoard("ニュース", "ニュース速報", "1700001281"));
			int lines = nya.run(() => tv.MaxLine);
			key(18);   // retypeset
			// Retypesetting the same log gives the same line count.
			Assert.Equal(lines, nya.run(() => tv.MaxLine));
			Assert.Contains("ログの二つ目", text);
			string mark = Helpers.mark();
			key(17);   // saisyutoku
			// "time：" closes a fetch in the log. The refetch is whole (新規取得), and the log again
			// equals the dat.
			Helpers.waitFor(() => Helpers.since(mark).Contains("time："), 20);
			Assert.Contains("新規取得", Helpers.since(mark));
			Assert.Equal(File.ReadAllText(dat, sjis), File.ReadAllText(log, sjis));
			key(26);   // deleteLog
			// Deleting the log removes the file and leaves no thread in view.
			Assert.False(File.Exists(log));
			Assert.Null(my<DB.TopicData>("viewTopi"));
		}

		[Fact]
		public void machiAndJbbsBoardsReadThroughTheirForms()
		{
			string machi = datOf("tohoku.machi.to", "touhoku", "1700000200");
			// This board's dat is already in the data folder, so only the appended post is written
			// here.
			openThread(openBoard("地域", "東北", "1700000200"), () => text.Contains("牛タン"));
			Helpers.appendDat(machi, "名無しさん<><>2026/12/04(金) 09:00:00.00 ID:Mc33Mc33<> 笹かま <>\n");
			Assert.Contains("差分取得", openThread(rowOf("1700000200"), () => text.Contains("笹かま")));
			// Splitting on "仙台の話" and subtracting one counts it: once means the range fetch did
			// not repeat the first post.
			Assert.Equal(1, text.Split(new[] { "仙台の話" }, StringSplitOptions.None).Length - 1);
			openThread(openBoard("地域", "ゲーム", "1700000300"), () => text.Contains("パズル"));
			Assert.Contains("ゲームの話", text);
		}
	}
}
