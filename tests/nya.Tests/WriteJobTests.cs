/*
 * Drives the running main form through its private members on the UI thread to post replies and
 * new threads, manage thread and board favourites, walk and clear history, run history circulation
 * and insert a text pattern. Each test then checks the Shift_JIS files the program writes and its
 * list views. Shared helpers build the common path: openBoard fills the thread list, openThread
 * selects a row and waits for its text and fetch, and post fills the write tab and sends it. Most
 * tests open a board first, because row, addOkini and openThread look up rows in that board's
 * thread list. State such as favourites, category mode and the write box is restored at the end of
 * a test or in finally blocks, and Dispose returns to tab 0.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace nya.Tests
{
	// Jobs that write and keep: posts, favourites, history, text patterns.
	[Collection("nya")]
	public class WriteJobTests : IDisposable
	{
		NyaFixture nya;
		Form1 f;
		/// <summary>
		/// The dat, favourites and history files are read and written in this encoding, so the
		/// Japanese names and bodies only match when decoded with it.
		/// </summary>
		static Encoding sjis = Encoding.GetEncoding("Shift_JIS");
		/// <summary>
		/// The fixture is shared by the "nya" collection, so every test here acts on the same form,
		/// and whatever one test leaves behind is seen by the next.
		/// </summary>
		public WriteJobTests(NyaFixture n) { nya = n; f = n.form; }
		public void Dispose() { nya.run(() => Helpers.call(f, "selectTab", 0)); }

		/// <summary>
		/// Reads any member by name on the UI thread, fields like tabSelectIndex as well as
		/// controls.
		/// </summary>
		T ctl<T>(string n) { return nya.run(() => Helpers.get<T>(f, n)); }
		WMListView.WMListViewX lv(string n) { return ctl<WMListView.WMListViewX>(n); }
		int tab() { return ctl<int>("tabSelectIndex"); }
		/// <summary>
		/// NP is the board's dat folder under nya.data; CAT and SUN are thread files that the
		/// board's thread list is expected to hold.
		/// </summary>
		const string NP = "news.2ch.net/newsplus/dat/", CAT = "1700000001.dat", SUN = "1700000002.dat";
		/// <summary>
		/// The dat keeps one post per line, so the last line is the newest post; its fields are
		/// split by "&lt;&gt;", as the patterns below show.
		/// </summary>
		string lastLine(string dat) { return File.ReadAllLines(Path.Combine(nya.data, dat), sjis).Last(); }
		string okiniFile() { return File.ReadAllText(Path.Combine(NyaFixture.binDir, "okiniList.dat"), sjis); }
		/// <summary>
		/// First throws when no row has the id, so calling this alone works as an assertion that
		/// the row is present.
		/// </summary>
		int row(WMListView.WMListViewX l, string id) { return nya.run(() => Enumerable.Range(0, l.Data.Count).First(i => l.Data[i].tag is DB.TopicData && ((DB.TopicData)l.Data[i].tag).id == id)); }

		// The board list's keys: a category, then the board whose url holds `board`.
		void openBoard(string board)
		{
			var x3 = lv("wmListViewX3"); var x4 = lv("wmListViewX4"); var x1 = lv("wmListViewX1");
			// The board list is fetched only on first use; later calls reuse it.
			if (nya.run(() => x3.Data.Count) == 0) {
				nya.run(() => Helpers.call(f, "updateBoardList"));
				Helpers.waitFor(() => nya.run(() => x3.Data.Count) > 0, 20);
			}
			// List cursor positions are one-based: data index i is position i + 1, so categories
			// are walked from 1 to Count.
			for (int c = 1; c <= nya.run(() => x3.Data.Count); c++) {
				nya.run(() => { x3.setCursorPos(c); Helpers.call(f, "chgBoardCateM", null, EventArgs.Empty); });
				for (int i = 0; i < nya.run(() => x4.Data.Count); i++)
					if (nya.run(() => ((DB.CategoryData)x4.Data[i].tag).url.Contains(board))) {
						// The thread list is cleared first so the wait below sees this board's
						// threads, not the ones already shown.
						nya.run(() => { x1.clear(); x4.setCursorPos(i + 1); Helpers.call(f, "bodKeyDowmItemSel", null, null, 0, 0); });
						// Besides rows, it waits for the update flag and both fetch threads to
						// clear, so later steps read a finished list.
						Helpers.waitFor(() => nya.run(() => x1.Data.Count > 0 && !f.viewBoard.updateFlg && http.WGGTPThread == null && DB.Topics.TopiUpdateThread == null), 20);
						return;
					}
			}
			throw new Exception("no board " + board);
		}

		void openThread(string id)
		{
			// The mark is taken before opening so fetched only counts fetches that start after it.
			var x1 = lv("wmListViewX1"); int r = row(x1, id); string m = Helpers.mark();
			nya.run(() => { x1.setCursorPos(r + 1); Helpers.call(f, "topiKeyDowmItemSel", null, x1.Data[r].tag, r, 0); });
			Helpers.waitFor(() => nya.run(() => f.viewTopiTSDT != null && !f.viewTopiTSDT.chkBusyFlg() && f.viewTopiTSDT.TSText.Length > 0), 20);
			// a fetch still going would mark the thread in the next job's thread list
			string title = nya.run(() => ((DB.TopicData)x1.Data[r].tag).title);
			Helpers.waitFor(() => Helpers.fetched(m, title), 20);
		}

		// The write tab (function 61), its fields, then its post button; the watcher confirms.
		void post(string title, string name, bool sage, string msg)
		{
			// All fields are set and the button pressed in one UI call; a null title leaves
			// textBox1 as it is, which is how replies are sent.
			nya.run(() => {
				Helpers.call(f, "keyFuncProc", 61, Keys.None);
				if (title != null) ctl<TextBox>("textBox1").Text = title;
				ctl<TextBox>("textBox6").Text = name; ctl<CheckBox>("checkBox1").Checked = sage; ctl<TextBox>("textBox2").Text = msg;
				Helpers.call(f, "button4_Click", null, EventArgs.Empty);
			});
		}

		// Function 22 (add to favourites) on the thread list row of `id`.
		void addOkini(string id)
		{
			var x1 = lv("wmListViewX1"); int r = row(x1, id);
			// the program adds from the thread list only while it has the focus
			Helpers.waitFor(() => nya.run(() => { f.Activate(); x1.Focus(); x1.setCursorPos(r + 1); Helpers.call(f, "keyFuncProc", 22, Keys.None); return x1.Focused; }), 10);
			// Success is taken as the id appearing in the saved favourites file.
			Helpers.waitFor(() => okiniFile().Contains(id), 10);
		}

		/// <summary>
		/// mode names a form handler that switches the favourites list into a mode before row i is
		/// chosen; null keeps the current mode.
		/// </summary>
		void okiSel(string mode, int i)
		{
			var x2 = lv("wmListViewX2");
			nya.run(() => { if (mode != null) Helpers.call(f, mode, null, EventArgs.Empty); Helpers.call(f, "okiKeyDowmItemSel", null, x2.Data[i].tag, i, 0); });
		}

		/// <summary>
		/// Reloads favourites from the file and redraws the list, so checks afterwards see what was
		/// saved, not what is in memory.
		/// </summary>
		void reload() { nya.run(() => { f.BBS.okiniiriDb.load(); f.viewOkiniList(); }); }

		// Keys as the message loop hands them on: to the control with the focus, through its
		// dialog-key handling, then its window procedure.
		void press(params Keys[] keys)
		{
			// Each key is sent as a key-down (0x100) then a key-up (0x101); lParam carries a
			// repeat count of 1, and for key-up also the previous-state and transition bits.
			foreach (Keys k in keys)
				foreach (int msg in new[] { 0x100, 0x101 })
					nya.run(() => {
						Control c = focused(f);
						Message m = Message.Create(c.Handle, msg, (IntPtr)(int)k, (IntPtr)(msg == 0x100 ? 1 : unchecked((int)0xC0000001)));
						if (c.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed) Helpers.call(c, "WndProc", m);
					});
		}
		/// <summary>
		/// Depth-first: the control itself when it has the focus, else the first focused
		/// descendant, else null.
		/// </summary>
		static Control focused(Control c) { return c.Focused ? c : c.Controls.Cast<Control>().Select(focused).FirstOrDefault(x => x != null); }

		void dialog<T>(Action<T> act) where T : Form
		{
			T d = null;
			// The dialog is shown modally by a call queued with BeginInvoke, so the test thread
			// polls for it and then runs act on the dialog's own thread.
			Helpers.waitFor(() => (d = Helpers.openForms().OfType<T>().FirstOrDefault(x => x.Visible)) != null, 30);
			d.Invoke((MethodInvoker)delegate { act(d); });
		}

		// A context menu opened by the program (Show waits for the choice): the item at `path` is tapped.
		void pickMenu(Action open, params string[] path)
		{
			ContextMenu cm = ctl<ContextMenu>("contextMenu1");
			// Show blocks until a choice is made, so the menu is opened asynchronously and the
			// test thread waits instead.
			var done = f.BeginInvoke((MethodInvoker)delegate { open(); });
			// Ends when either the call has returned or the menu's window is visible.
			Helpers.waitFor(() => done.IsCompleted || nya.run(() => { var w = Helpers.get<Control>(cm, "Wnd"); return w != null && w.Visible; }), 10);
			// with a single choice the program takes it without a menu
			if (done.IsCompleted) { f.EndInvoke(done); return; }
			nya.run(() => {
				Menu m = cm; MenuItem it = null;
				// Each path entry selects a submenu item by its text; First throws if a text is
				// missing.
				foreach (string p in path) { it = m.MenuItems.Cast<MenuItem>().First(x => x.Text == p); m = it; }
				it.PerformClick();
				// Deactivating the tracker closes the menu, so Show returns and EndInvoke below
				// completes, passing on any exception from open.
				Helpers.call(Helpers.get<object>(cm, "tracker"), "Deactivate");
			});
			f.EndInvoke(done);
		}

		[Fact]
		public void aReplyWithNameAndSageLandsInTheDatAndTheThreadShowsIt()
		{
			openBoard("newsplus");
			openThread(SUN);
			// With sage checked the mail field of the new line must be "sage"; after the reply the
			// form moves to tab 3 and its thread view must show the body.
			post(null, "書き手", true, "返信の本文です");
			Assert.Matches("^書き手<>sage<>.* 返信の本文です <>$", lastLine(NP + SUN));
			Assert.Equal(3, tab());
			Helpers.waitFor(() => nya.run(() => f.viewTopiTSDT.TSText.ToString().Contains("返信の本文です")), 20);
		}

		[Fact]
		public void aNewThreadOnABoardIsMadeAndListed()
		{
			openBoard("newsplus");
			// Tab 2 makes the write below create a thread on the board instead of replying.
			nya.run(() => Helpers.call(f, "selectTab", 2));
			post("新しいスレ", "", false, "一番乗り");
			Assert.Equal(2, tab());
			// The new dat is found by content: its first line has the body and then the title
			// field.
			Assert.Contains(Directory.GetFiles(Path.Combine(nya.data, NP)), d => File.ReadAllText(d, sjis).Contains("一番乗り <>新しいスレ"));
			var x1 = lv("wmListViewX1");
			Helpers.waitFor(() => nya.run(() => Enumerable.Range(0, x1.Data.Count).Any(i => x1.Data[i].Title.Contains("新しいスレ"))), 20);
		}

		[Fact]
		public void machiAndJbbsRepliesGoThroughTheirWriteCgi()
		{
			// Each entry gives the text that finds the board, the thread number, and the dat
			// folder the write lands in.
			foreach (string[] b in new[] { new[] { "machi.to", "1700000200", "tohoku.machi.to/touhoku/dat/" }, new[] { "jbbs", "1700000300", "jbbs.livedoor.jp/game/1234/dat/" } }) {
				openBoard(b[0]);
				// These boards list their threads with a ".cgi" id, while the saved log ends in
				// ".dat".
				openThread(b[1] + ".cgi");
				post(null, "住人" + b[1], false, "本文" + b[1]);
				Assert.Matches("^住人" + b[1] + "<>[^<]*<>.* 本文" + b[1] + " <>$", lastLine(b[2] + b[1] + ".dat"));
			}
		}

		// A post that fails: the write tab stays with its text, the dat is as it was.
		void refusedPost(string msg)
		{
			openBoard("newsplus");
			openThread(CAT);
			string before = lastLine(NP + CAT);
			post(null, "", false, msg);
			// Tab 4 is the write tab, so staying there with the text unchanged shows the post was
			// not accepted.
			Assert.Equal(4, tab());
			Assert.Equal(msg, ctl<TextBox>("textBox2").Text);
			Assert.Equal(before, lastLine(NP + CAT));
			// The write box is emptied and the thread tab selected so later tests start without
			// leftover text.
			nya.run(() => { ctl<TextBox>("textBox2").Text = ""; Helpers.call(f, "selectTab", 3); });
		}

		[Fact]
		public void anEmptyMessageIsRefusedUnsentAndTheFormStaysOpen()
		{
			int seen = Helpers.messages.Count;
			refusedPost("");
			// An empty body must be stopped before sending, so Helpers.messages gains no entry.
			Assert.Equal(seen, Helpers.messages.Count);
		}

		[Fact]
		public void aPostTheServerAnswersWithAnErrorKeepsTheForm()
		{
			// A body of spaces is sent, and the server's answer must carry the full-width ERROR
			// text.
			refusedPost("   ");
			Assert.False(http.write2chSuccess);
			Assert.Contains("ＥＲＲＯＲ", http.write2chMSG);
		}

		[Fact]
		public void favouritesAreAddedReorderedDeletedSavedAndLoaded()
		{
			openBoard("newsplus");
			addOkini(CAT);
			addOkini(SUN);
			Assert.Contains(SUN, okiniFile());
			nya.run(() => Helpers.call(f, "selectTab", 1));
			var x2 = lv("wmListViewX2");
			int a = row(x2, CAT), b = row(x2, SUN);
			// The row lower in the list is moved; for a = 3 and b = 5, SUN at 5 is taken and
			// placed before CAT at 3.
			string moved = a > b ? CAT : SUN, other = a > b ? SUN : CAT;
			// reorder mode: the source row, then the row it goes before; Left ends the mode and saves
			okiSel("okiniChgOrdMode", Math.Max(a, b));
			okiSel(null, Math.Min(a, b));
			nya.run(() => Helpers.call(f, "okiKeyDowmLeft", new KeyEventArgs(Keys.Left)));
			Assert.True(okiniFile().IndexOf(moved) < okiniFile().IndexOf(other));
			okiSel("okiniiriDelMode", row(x2, moved));
			nya.run(() => Helpers.call(f, "okiKeyDowmLeft", new KeyEventArgs(Keys.Left)));
			Assert.DoesNotContain(moved, okiniFile());
			// After reloading, row throws if the other favourite did not survive the save.
			reload();
			row(x2, other);
		}

		[Fact]
		public void theChosenBoardFavouriteIsDeleted()
		{
			openBoard("newsplus");
			var x4 = lv("wmListViewX4"); var x5 = lv("wmListViewX5");
			nya.run(() => Helpers.call(f, "selectTab", 0));
			// The first two boards of the category; with one-based cursors they are positions 1
			// and 2 below.
			string[] boards = nya.run(() => new[] { ((DB.CategoryData)x4.Data[0].tag).title, ((DB.CategoryData)x4.Data[1].tag).title });
			// function 22 on the board list puts the board into the pool 板
			for (int i = 1; i <= 2; i++)
				Helpers.waitFor(() => nya.run(() => { f.Activate(); x4.Focus(); x4.setCursorPos(i); Helpers.call(f, "keyFuncProc", 22, Keys.None); return x4.Focused; }), 10);
			// Waiting on the second board's title means both adds have been saved.
			Helpers.waitFor(() => okiniFile().Contains(boards[1]), 10);
			nya.run(() => Helpers.call(f, "selectTab", 1));
			int r = nya.run(() => Enumerable.Range(0, x5.Data.Count).First(i => x5.Data[i].Title == boards[0]));
			// 削除 (選択項目削除 in a menu) on that row
			Helpers.waitFor(() => nya.run(() => { f.Activate(); x5.Focus(); x5.setCursorPos(r + 1); return x5.Focused; }), 10);
			nya.run(() => Helpers.call(f, "menuItem1_Click", null, EventArgs.Empty));
			// The remaining board names are read from the in-memory "板" group after the delete.
			string[] left = nya.run(() => f.BBS.okiniiriDb.get("板").okiniPL.Cast<DB.OkiniData>().Select(o => o.board).ToArray());
			Assert.DoesNotContain(boards[0], left);
			Assert.Contains(boards[1], left);
			// Board favourites are emptied and saved so later tests start without them.
			nya.run(() => { f.BBS.okiniiriDb.get("板").okiniPL.Clear(); f.BBS.okiniiriDb.save(); f.viewOkiniList(); });
		}

		[Fact]
		public void aFavouriteMovedOneRowDownByKeysIsSavedThere()
		{
			openBoard("newsplus");
			addOkini(CAT);
			addOkini(SUN);
			nya.run(() => Helpers.call(f, "selectTab", 1));
			var x2 = lv("wmListViewX2");
			// The ids of the first two rows; after the moves the second must come first in the
			// saved file.
			string a = nya.run(() => ((DB.TopicData)x2.Data[0].tag).id), b = nya.run(() => ((DB.TopicData)x2.Data[1].tag).id);
			Helpers.waitFor(() => nya.run(() => { f.Activate(); x2.Focus(); x2.setCursorPos(1); return x2.Focused; }), 10);
			// 編集 > 順序編集, Return on the first row, Down, Return: it goes to the second; Left ends the mode and saves
			nya.run(() => Helpers.call(f, "okiniChgOrdMode", null, EventArgs.Empty));
			press(Keys.Return, Keys.Down, Keys.Return, Keys.Left);
			Assert.True(okiniFile().IndexOf(b) < okiniFile().IndexOf(a));
		}

		[Fact]
		public void theFavouritesListDialogOpensTheChosenThread()
		{
			openBoard("newsplus");
			addOkini(CAT);
			nya.run(() => Helpers.call(f, "selectTab", 1));
			int k = row(lv("wmListViewX2"), CAT); string m = Helpers.mark();
			// Function 71 opens the favourites dialog modally, so it is queued and dialog handles
			// it.
			f.BeginInvoke((MethodInvoker)delegate { Helpers.call(f, "keyFuncProc", 71, Keys.None); });
			// k + 1 turns the data index into the dialog list's one-based cursor.
			dialog<Form10>(d => { d.wmListViewX1.setCursorPos(k + 1); Helpers.call(d, "menuItem1_Click", null, EventArgs.Empty); });
			Helpers.waitFor(() => nya.run(() => tab() == 3 && f.viewTopi.id == CAT), 20);
			Helpers.waitFor(() => Helpers.fetched(m, f.viewTopi.title), 20);
		}

		[Fact]
		public void aFavouriteGoesIntoANewCategory()
		{
			// Category mode is switched on for this test only; finally switches it off and saves.
			AppStatus.useOkiniCate = true;
			try {
				f.BeginInvoke((MethodInvoker)delegate { Helpers.call(f, "okiniiriCateCreate"); });
				// Setting DialogResult to OK closes the dialog and accepts the name.
				dialog<Form13>(d => { d.textBox1.Text = "猫カテ"; d.DialogResult = DialogResult.OK; });
				Helpers.waitFor(() => okiniFile().Contains("猫カテ\tTrue"), 10);
				openBoard("newsplus");
				openThread(CAT);
				pickMenu(() => Helpers.call(f, "okiniiriADD"), "猫カテ");
				// The category line must be followed directly by an entry starting "2\t" whose
				// line holds CAT.
				Assert.Matches("猫カテ\tTrue\r\n2\t[^\r]*" + CAT, okiniFile());
				nya.run(() => { Helpers.call(f, "selectTab", 1); Helpers.call(f, "softMenuSelectOkiniCate", new MenuItem("猫カテ"), EventArgs.Empty); });
				row(lv("wmListViewX2"), CAT);
				// Deletes the category shown now, which softMenuSelectOkiniCate set just above.
				nya.run(() => Helpers.call(f, "okiniiriCateDelete", null, EventArgs.Empty));
				Assert.Null(f.BBS.okiniiriDb.get("猫カテ"));
			} finally {
				AppStatus.useOkiniCate = false;
				nya.run(() => f.BBS.okiniiriDb.save());
				reload();
			}
		}

		[Fact]
		public void aMissingFavouritesFileLoadsAsEmptyFavourites()
		{
			string file = Path.Combine(NyaFixture.binDir, "okiniList.dat");
			// Saving first makes sure the file exists and matches memory before it is kept.
			nya.run(() => f.BBS.okiniiriDb.save());
			string keep = File.ReadAllText(file, sjis);
			try {
				File.Delete(file);
				reload();
				Assert.Empty(f.BBS.okiniiriDb.get("おきにいり").okiniPL);
				Assert.Equal(0, nya.run(() => lv("wmListViewX2").Data.Count));
			} finally {
				// The kept text is written back and reloaded so later tests find their favourites.
				File.WriteAllText(file, keep, sjis);
				reload();
			}
		}

		[Fact]
		public void historyListsReopensAndClearsForTheNextStart()
		{
			openBoard("newsplus");
			openThread(CAT);
			openThread(SUN);
			var his = f.BBS.historyDb.hisTbl;
			// The history index of CAT, which the tab cursor must reach.
			int want = nya.run(() => Enumerable.Range(0, his.Count).First(i => ((DB.OkiniData)his[i]).filename == CAT));
			// the history tabs' select mode, its cursor keys, then Enter
			nya.run(() => Helpers.call(f, "HisTabSelMode"));
			// Right lowers the cursor index and Left raises it here; the loop is bounded by
			// his.Count + 1 steps, and the assertion after it catches a cursor that never arrives.
			for (int i = 0; i <= his.Count && ctl<int>("resViewTabCursorIdx") != want; i++)
				nya.run(() => Helpers.call(f, "resViewTabCrs", new KeyEventArgs(ctl<int>("resViewTabCursorIdx") > want ? Keys.Right : Keys.Left)));
			nya.run(() => Helpers.call(f, "textBox7_KeyPress", null, new KeyPressEventArgs('\r')));
			Assert.Equal(CAT, nya.run(() => f.viewTopi.id));
			// Function 21 empties the current history, while SUN must still appear in hisTbl4.
			nya.run(() => Helpers.call(f, "keyFuncProc", 21, Keys.None));
			Assert.Equal(0, nya.run(() => his.Count));
			Assert.Contains(f.BBS.historyDb.hisTbl4.Cast<DB.OkiniData>(), d => d.filename == SUN);
			// A new DB loading the history plays the next start; it must find no entries.
			DB next = nya.run(() => new DB());
			nya.run(() => next.historyDb.load());
			Assert.Empty(next.historyDb.hisTbl);
			// a thread that its board's list doesn't hold is made and linked
			File.WriteAllText(Path.Combine(AppStatus.programDir, "history.dat"), "2\tニュース\tニュース速報+\t消えたスレ\t1699999999.dat\tnews.2ch.net/newsplus/\n", sjis);
			DB later = nya.run(() => new DB());
			nya.run(() => later.historyDb.load());
			Assert.Equal("1699999999.dat", ((DB.OkiniData)later.historyDb.hisTbl[0]).topi.id);
		}

		[Fact]
		public void aClickOnAHistoryTabOpensItsThread()
		{
			openBoard("newsplus");
			openThread(CAT);
			openThread(SUN);
			var his = f.BBS.historyDb.hisTbl;
			int k = nya.run(() => Enumerable.Range(0, his.Count).First(i => ((DB.OkiniData)his[i]).filename == CAT));
			// tabBtms holds the history tabs' labels in history order, so index k is CAT's tab.
			Label tab = (Label)ctl<System.Collections.ArrayList>("tabBtms")[k];
			Helpers.waitFor(() => nya.run(() => tab.Visible), 10);
			// A left-button down and up at (3, 3) inside the label make the click.
			nya.run(() => { Helpers.call(tab, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 3, 3, 0)); Helpers.call(tab, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 3, 3, 0)); });
			Assert.Equal(CAT, nya.run(() => f.viewTopi.id));
		}

		[Fact]
		public void historyCirculationFetchesNewPostsOfTheThreadsInHistory()
		{
			openBoard("newsplus");
			openThread(CAT);
			// A new post is appended to the dat the board serves, so circulation has something new
			// to fetch.
			Helpers.appendDat(Path.Combine(nya.data, NP + CAT), "巡回さん<><>2026/12/13(日) 10:00:00.00 ID:Zz<> 巡回で来たレス <>\n");
			nya.run(() => Helpers.call(f, "keyFuncProc", 14, Keys.None));
			// The fetched log sits under Log, then category, then board, under the thread's file
			// name.
			string log = Path.Combine(NyaFixture.binDir, "Log", "ニュース", "ニュース速報+", CAT);
			Helpers.waitFor(() => File.ReadAllText(log, sjis).Contains("巡回で来たレス"), 20);
		}

		[Fact]
		public void aTextPatternFromTheSettingsIsInsertedIntoAPost()
		{
			f.BeginInvoke((MethodInvoker)delegate { Helpers.call(f, "setting"); });
			// Page 12 is selected first in a separate call; the second call then works with
			// UCSET13.
			dialog<Form2>(d => Helpers.get<TabControl>(d, "tabControl1").SelectedIndex = 12);
			dialog<Form2>(d => {
				// Pairs of control name and value: three levels of the pattern menu and the text
				// it inserts.
				string[] v = { "comboBox50", "挨拶", "comboBox51", "朝", "comboBox52", "おはよう", "textBox16", "おはようございます" };
				for (int i = 0; i < v.Length; i += 2) Helpers.get<Control>(d.UCSET13, v[i]).Text = v[i + 1];
				Helpers.call(d.UCSET13, "button30_Click", null, EventArgs.Empty);
				Helpers.call(d, "menuItem1_Click_1", null, EventArgs.Empty);
			});
			// The saved line joins the three menu levels with commas.
			Helpers.waitFor(() => File.ReadAllText(Path.Combine(NyaFixture.binDir, "TextPattern.txt")).Contains("挨拶,朝,おはよう"), 10);
			openBoard("newsplus");
			openThread(SUN);
			TextBox t2 = ctl<TextBox>("textBox2");
			// The caret is set to 4, the end of "前置き ", so the pattern is inserted after the
			// space.
			nya.run(() => { Helpers.call(f, "keyFuncProc", 61, Keys.None); t2.Text = "前置き "; t2.SelectionStart = 4; });
			pickMenu(() => Helpers.call(f, "showTextPatternList", null, EventArgs.Empty), "挨拶", "朝", "おはよう");
			// The pattern text is inserted at the caret followed by a line break.
			Assert.Equal("前置き おはようございます\r\n", nya.run(() => t2.Text));
			nya.run(() => { t2.Text = ""; Helpers.call(f, "selectTab", 3); });
		}
	}
}
