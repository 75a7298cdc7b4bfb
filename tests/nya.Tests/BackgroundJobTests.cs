/*
 * Drives the running main form the way a user would, with every form access wrapped in nya.run.
 * Each test writes its own dat under the server's news.2ch.net/newsplus folder. It then opens the
 * board and that thread through the list views, starts one feature and polls with Helpers.waitFor
 * until the view text, a row or the status label shows the result. Each test uses its own key
 * (1700009101 to 1700009107), so threads in the shared data folder never clash. AppStatus settings
 * a test changes are put back in finally blocks, and each test ends with home() so the next one
 * starts from tab 0.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WMListView;
using WMTextView;
using Xunit;

namespace nya.Tests
{
	// Jobs that run in the background or filter: circulation of the favourites, the 2ch search,
	// NG (abon), auto-scroll, live view and auto-reload of an open thread.
	[Collection("nya")]
	public class BackgroundJobTests
	{
		/// <summary>
		/// One fixture is shared by every test in the "nya" collection. xUnit runs the tests of one
		/// collection one after another, so they use the same form and data folder in turn.
		/// </summary>
		NyaFixture nya;
		static readonly Encoding sjis = Encoding.GetEncoding("Shift_JIS");
		public BackgroundJobTests(NyaFixture f) { nya = f; }

		WMListViewX lv(string n) { return nya.run(() => Helpers.get<WMListViewX>(nya.form, n)); }
		WMTextViewX view { get { return nya.form.wmTextViewX1; } }
		string viewText { get { return nya.run(() => view.newText.ToString()); } }
		int viewLine { get { return nya.run(() => Helpers.get<int>(view, "viewLine")); } }
		void home() { nya.run(() => nya.form.selectTab(0)); }
		void ui(string handler, params object[] args) { nya.run(() => Helpers.call(nya.form, handler, args)); }

		// A thread of our own on the newsplus board of the server.
		string writeDat(string key, string title, params string[] posts)
		{
			string f = Path.Combine(nya.data, "news.2ch.net", "newsplus", "dat", key + ".dat");
			// Each post gets its own line ending in "\n", and only the first post gets the title.
			// post() ends in "<>", so the title lands in the fifth field, where the server reads a
			// thread's title. For example, post("一","aaa","最初") followed by "巡回のスレ" gives
			// "一<><>2026/12/02 09:00 ID:aaa<> 最初 <>巡回のスレ".
			File.WriteAllText(f, string.Join("", posts.Select((p, i) => p + (i == 0 ? title : "") + "\n")), sjis);
			return f;
		}
		// A post that arrives later: the server's Last-Modified counts whole seconds.
		static void append(string dat, string line) { Helpers.appendDat(dat, line + "\n"); }
		/// <summary>
		/// The mail field is left empty. " ID:" in the date field is what the server and the view
		/// split the ID from, and the NG-ID test depends on that.
		/// </summary>
		static string post(string name, string id, string body) { return name + "<><>2026/12/02 09:00 ID:" + id + "<> " + body + " <>"; }

		// The board list, the category and the board as the user picks them; returns the thread row.
		DB.TopicData openBoard(string key)
		{
			WMListViewX x3 = lv("wmListViewX3"), x4 = lv("wmListViewX4"), x1 = lv("wmListViewX1");
			// The board list is fetched only while it is empty, so later tests reuse the list the
			// first test loaded.
			if (nya.run(() => x3.Data.Count) == 0) ui("updateBoardList");
			Helpers.waitFor(() => nya.run(() => x3.Data.Count) > 0, 20);
			nya.run(() => { nya.form.selectTab(0); x3.setCursorPos(1); Helpers.call(nya.form, "chgBoardCateM", null, null); });
			nya.run(() => {
				// setCursorPos takes index plus one here. If more than one category URL ended in
				// /newsplus/, the last one would be chosen.
				for (int i = 0; i < x4.Data.Count; i++) if (((DB.CategoryData)x4.Data.Item(i).tag).url.EndsWith("/newsplus/")) x4.setCursorPos(i + 1);
				Helpers.call(nya.form, "bodKeyDowmItemSel", null, null, 0, 0);
			});
			return rowOf(x1, key, 20);
		}

		DB.TopicData rowOf(WMListViewX x1, string key, int seconds)
		{
			DB.TopicData td = null;
			Helpers.waitFor(() => nya.run(() => {
				// Row ids carry the ".dat" suffix, which is why the key gets it appended. td stays
				// null until a matching row shows up.
				for (int i = 0; i < x1.Data.Count; i++) if (x1.Data.Item(i).tag is DB.TopicData t && t.id == key + ".dat") td = t;
				return td != null;
			}), seconds);
			return td;
		}

		// The thread list row opened as the list's item select does.
		void openThread(DB.TopicData td, string expect)
		{
			ui("topiKeyDowmItemSel", null, td, 1, 0);
			Helpers.waitFor(() => viewText.Contains(expect), 20);
		}

		// A dialog of the program answered as the user would, from another thread while it is shown.
		static void whenShown<T>(Action<T> answer) where T : Form
		{
			new System.Threading.Thread(() => {
				// Polls 200 times at 100 ms intervals, about 20 seconds, then gives up without
				// answering. It starts before the handler that opens the dialog, so it is already
				// watching when the dialog appears. Invoke runs the answer on the dialog's own
				// thread.
				for (int i = 0; i < 200; i++) {
					T f = Helpers.openForms().OfType<T>().FirstOrDefault(x => x.Visible);
					if (f != null) { f.Invoke((MethodInvoker)delegate { answer(f); }); return; }
					System.Threading.Thread.Sleep(100);
				}
			}) { IsBackground = true }.Start();
		}

		// The search menu on the thread list tab, 2ch search chosen in its dialog.
		WMListViewX search2ch(string word)
		{
			nya.run(() => nya.form.selectTab(2));
			whenShown<Form7>(f => { f.comboBox1.Text = word; f.radioButton3.Checked = true; f.DialogResult = DialogResult.OK; });
			ui("search", null, null);
			return lv("wmListViewX1");
		}

		// as okiniiriADD does for a row of the thread list with categories off
		void favourite(DB.TopicData td)
		{
			nya.run(() => { DB db = Helpers.get<DB>(nya.form, "BBS"); db.okiniiriDb.add("おきにいり", td); db.okiniiriDb.save(); Helpers.call(nya.form, "viewOkiniList"); });
		}

		string circulate()
		{
			nya.run(() => { nya.form.selectTab(1); Helpers.call(nya.form, "okiniJyunnkaiALL", null, null); });
			// Circulation counts as finished only when every circulation slot is null and the
			// status label starts with 取得完了. The wait is up to 30 seconds.
			Helpers.waitFor(() => nya.run(() => nya.form.httpJyunkaiTT.All(h => h == null) && nya.form.label3.Text.StartsWith("取得完了")), 30);
			return nya.run(() => nya.form.label3.Text);
		}

		[Fact]
		public void circulationFetchesTheNewPostsOfTheFavourites()
		{
			string dat = writeDat("1700009101", "巡回のスレ", post("一", "aaa", "最初"), post("二", "bbb", "次"));
			DB.TopicData td = openBoard("1700009101");
			openThread(td, "最初");
			favourite(td);
			append(dat, post("三", "ccc", "巡回で見つかる新着"));
			AppStatus.JyunkaiVibration = true;	// the notice the settings can turn on
			string result;
			// The flag is reset in finally, so a failing circulation does not leave it on for
			// later tests.
			try { result = circulate(); } finally { AppStatus.JyunkaiVibration = false; }
			Assert.Contains("新着：", result);
			// A non-null LEDThread shows that the notice enabled above actually started.
			Assert.NotNull(Helpers.get<System.Threading.Thread>(typeof(Form1).Assembly.GetType("nya.LED"), "LEDThread"));
			// The row's count moves from 2 to 3 once the appended post is fetched, and the saved
			// log holds that post's ID.
			Assert.Equal("3", td.res);
			string log = Path.Combine(AppStatus.logDir, td.parent.category, td.parent.boardname, td.id);
			Assert.Contains("ID:ccc", File.ReadAllText(log));
			// the favourites list shows the thread with its new count
			WMListViewX x2 = lv("wmListViewX2");
			Assert.True(nya.run(() => Enumerable.Range(0, x2.Data.Count).Select(i => x2.Data.Item(i)).Any(r => r.Title.Contains("巡回のスレ") && r.res == "3")));
			home();
		}

		[Fact]
		public void circulationCountsABoardThatAnswersAnError()
		{
			string dat = writeDat("1700009102", "消えるスレ", post("一", "aaa", "消える前"));
			DB.TopicData td = openBoard("1700009102");
			openThread(td, "消える前");
			favourite(td);
			// With the dat deleted, the server answers this thread with 404. Circulation must
			// count that as one error, and the row's st must reach 9.
			File.Delete(dat);
			string result = circulate();
			Assert.Contains("エラー：1", result);
			Helpers.waitFor(() => td.st == 9, 10);
			home();
		}

		[Fact]
		public void search2chListsTheHitsAndAHitOpens()
		{
			writeDat("1700009103", "見つかる鳥のスレ", post("一", "aaa", "鳥の話"), post("二", "bbb", "飛ぶ"));
			WMListViewX x1 = search2ch("見つかる鳥");
			DB.TopicData td = rowOf(x1, "1700009103", 5);
			// The server matches the word against thread titles without regard to case. Only this
			// test's title contains it, so exactly one row is expected.
			Assert.Equal(1, nya.run(() => x1.Data.Count));
			Assert.Equal("2", td.res);
			openThread(td, "鳥の話");
			Assert.Contains("飛ぶ", viewText);
			home();
		}

		[Fact]
		public void search2chWithNoHitsLeavesAnEmptyList()
		{
			WMListViewX x1 = search2ch("どこにもない語");
			Assert.Equal(0, nya.run(() => x1.Data.Count));
			home();
		}

		[Fact]
		public void ngWordNameAndIdFromTheSettingsHidePostsAndTheirChain()
		{
			writeDat("1700009104", "NGのスレ", post("一", "aaa", "残る一"), post("荒らし名", "bbb", "名前で消える"), post("三", "ngid0", "IDで消える"),
				post("四", "ccc", "禁句で消える"), post("五", "ddd", "&gt;&gt;4 連鎖で消える"), post("六", "eee", "残る六"));
			DB.TopicData td = openBoard("1700009104");
			// the settings dialog, its NG page: a word, an ID and a name added, chain on, OK
			whenShown<Form2>(f => {
				// Tab page 11 of the settings dialog is the NG page whose controls the loop below
				// fills.
				Helpers.get<TabControl>(f, "tabControl1").SelectedIndex = 11;
				ucSet12 p = f.UCSET12;
				// Each pair selects the NG kind with a radio button, types the entry and adds it
				// with button19. The ID entry is typed with its "ID:" prefix.
				foreach (var ng in new[] { new[] { "radioButton3", "禁句" }, new[] { "radioButton4", "ID:ngid0" }, new[] { "radioButton9", "荒らし" } }) {
					Helpers.get<RadioButton>(p, ng[0]).Checked = true;
					Helpers.get<TextBox>(p, "textBox12").Text = ng[1];
					Helpers.call(p, "button19_Click", null, EventArgs.Empty);
				}
				p.checkBox5.Checked = true;
				Helpers.call(f, "menuItem1_Click", null, EventArgs.Empty);
			});
			string text;
			try {
				ui("setting", null, null);
				Assert.True(AppStatus.NGChain);
				openThread(td, "残る六");
				text = viewText;
			} finally { AppStatus.NGword.Clear(); AppStatus.NGname.Clear(); AppStatus.NGid.Clear(); AppStatus.NGChain = false; home(); }
			Assert.Contains("残る一", text);
			foreach (string gone in new[] { "名前で消える", "IDで消える", "禁句で消える", "連鎖で消える" }) Assert.DoesNotContain(gone, text);
			Assert.Contains("あぼーん", text);
			// the lists are kept for the next start
			Assert.Contains("禁句", File.ReadAllText(Path.Combine(AppStatus.programDir, "NGword.txt")));
		}

		[Fact]
		public void autoReloadShowsPostsThatArriveInTheOpenThread()
		{
			string dat = writeDat("1700009105", "自動更新のスレ", post("一", "aaa", "始まり"));
			openThread(openBoard("1700009105"), "始まり");
			int period = AppStatus.autoReloadTime; AppStatus.autoReloadTime = 10;	// the shortest period the settings allow (s)
			ui("AutoReload005", null, null);
			try {
				// Starting auto-reload must show its message before a post is appended. The wait
				// for the new post then allows 25 seconds, more than the 10-second period.
				Assert.StartsWith("自動更新： 5.00", nya.run(() => view.autoReloadMessage()));
				append(dat, post("二", "bbb", "自動で届いた"));
				Helpers.waitFor(() => viewText.Contains("自動で届いた"), 25);
			} finally { ui("AutoReloadStop", null, null); AppStatus.autoReloadTime = period; }
			Assert.Null(nya.run(() => view.autoReloadMessage));
			home();
		}

		[Fact]
		public void liveViewScrollsAndReloadsUntilTurnedOff()
		{
			string dat = writeDat("1700009106", "実況のスレ", Enumerable.Range(1, 40).Select(i => post("実況" + i, "l" + i, "行" + i)).ToArray());
			openThread(openBoard("1700009106"), "行40");
			int period = AppStatus.autoReloadTime; AppStatus.autoReloadTime = 10;
			// The view is moved to the top first, so the 40 posts leave room to scroll. Once
			// viewLine passes 2, the view is known to have moved.
			nya.run(() => { view.viewTop(); Helpers.call(nya.form, "liveViewOnOff"); });
			try {
				Assert.Equal("実況モード", nya.run(() => view.autoReloadMessage()));
				Assert.True(nya.run(() => view.autoScrollMode));
				Helpers.waitFor(() => viewLine > 2, 10);
				append(dat, post("実況41", "l41", "実況の新着"));
				Helpers.waitFor(() => viewText.Contains("実況の新着"), 25);
			} finally { ui("liveViewOnOff"); AppStatus.autoReloadTime = period; }
			Assert.False(nya.run(() => view.autoScrollMode || Helpers.get<bool>(nya.form, "liveViewFlg")));
			home();
		}

		[Fact]
		public void autoScrollMovesTheViewDownAndStops()
		{
			writeDat("1700009107", "流れるスレ", Enumerable.Range(1, 40).Select(i => post("名" + i, "s" + i, "段" + i)).ToArray());
			openThread(openBoard("1700009107"), "段40");
			nya.run(() => { view.viewTop(); Helpers.call(nya.form, "autoScrollWMVOnOff"); });
			Helpers.waitFor(() => viewLine > 2, 10);
			// The second call stops auto-scroll. After 600 ms the line must not have moved.
			ui("autoScrollWMVOnOff");
			int at = viewLine;
			System.Threading.Thread.Sleep(600);
			Assert.Equal(at, viewLine);
			home();
		}
	}
}
