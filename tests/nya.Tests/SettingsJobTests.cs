using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace nya.Tests
{
	// The settings dialog as a user works it: Form1.setting() shows the modal Form2, controls on
	// its pages are changed, OK copies them into AppStatus, saves them and reapplies them.
	[Collection("nya")]
	public class SettingsJobTests : IDisposable
	{
		NyaFixture nya;
		string proxyR = AppStatus.proxyR, proxyW = AppStatus.proxyW, httpProxyR = AppStatus.httpProxyR, httpProxyW = AppStatus.httpProxyW;
		bool usebProxy = AppStatus.usebProxy;
		Hashtable proxyTBL = AppStatus.proxyTBL;

		public SettingsJobTests(NyaFixture f) { nya = f; }

		// The shared nya keeps its way to the server, and the next test gets a new dialog.
		public void Dispose()
		{
			AppStatus.proxyR = proxyR; AppStatus.proxyW = proxyW; AppStatus.proxyTBL = proxyTBL;
			AppStatus.httpProxyR = httpProxyR; AppStatus.httpProxyW = httpProxyW; AppStatus.usebProxy = usebProxy;
			nya.run(() => { if (nya.form.SettingForm != null) nya.form.SettingForm.Dispose(); nya.form.SettingForm = null; });
			AppStatus.save();
		}

		// Opens the dialog, selects the pages (each is built when first selected), changes them and
		// presses OK or Cancel through the menu item's handler; returns when setting() has returned.
		// With until, the dialog's own message loop runs until it holds before OK or Cancel.
		void dialog(int[] pages, Action<Form2> change, bool ok = true, Func<Form2, bool> until = null)
		{
			bool done = false;
			Exception error = null;
			nya.form.BeginInvoke((MethodInvoker)delegate {
				try { Helpers.call(nya.form, "setting"); } catch (Exception e) { error = e; }
				done = true;
			});
			Form2 d = null;
			Helpers.waitFor(() => { foreach (Form f in Helpers.openForms()) if (f is Form2 && f.Visible) d = (Form2)f; return d != null; }, 20);
			nya.run(() => {
				foreach (int p in pages) Helpers.get<TabControl>(d, "tabControl1").SelectedIndex = p;
				change(d);
			});
			if (until != null) Helpers.waitFor(() => nya.run(() => until(d)), 10);
			nya.run(() => Helpers.call(d, ok ? "menuItem1_Click_1" : "menuItem2_Click_1", d, EventArgs.Empty));
			Helpers.waitFor(() => done, 20);
			if (error != null) throw error;
		}

		[Fact]
		public void okCarriesAFontSizeAndAProxyIntoAppStatusSavesAndReappliesThem()
		{
			string proxy = "127.0.0.1:" + nya.port;
			int size = AppStatus.TopicFontSize;
			try {
				dialog(new[] { 2, 4 }, d => {
					d.UCSET05.cmb05.SelectedIndex = d.UCSET05.cmb05.Items.IndexOf("12");
					// the board server registered on the connect page and picked for reading and writing
					Helpers.get<ComboBox>(d.UCSET03, "comboBox1").Text = "srv";
					Helpers.get<TextBox>(d.UCSET03, "textBox1").Text = proxy;
					Helpers.call(d.UCSET03, "button1_Click", null, EventArgs.Empty);
					d.UCSET03.comboBox15.SelectedItem = "srv";
					d.UCSET03.comboBox16.SelectedItem = "srv";
				});
				Assert.Equal(12, AppStatus.TopicFontSize);
				Assert.Equal(12f, nya.run(() => Helpers.get<WMListView.WMListViewX>(nya.form, "wmListViewX1").TextFont2.Size));
				Assert.Equal("srv", AppStatus.proxyR);
				Assert.Equal(proxy, AppStatus.httpProxyR);
				Assert.Equal(proxy, AppStatus.httpProxyW);
				// saved: a load brings them back
				AppStatus.TopicFontSize = size;
				AppStatus.proxyTBL = new Hashtable();
				AppStatus.load();
				Assert.Equal(12, AppStatus.TopicFontSize);
				Assert.Equal(proxy, ((string[])AppStatus.proxyTBL["srv"])[2]);
			} finally {
				AppStatus.TopicFontSize = size;
				nya.run(() => Helpers.call(nya.form, "prmSet"));
			}
		}

		[Fact]
		public void aKeyAssignedOnTheKeyPageRunsItsFunction()
		{
			object[] row = (object[])AppStatus.keyFuncTblH[2].Clone();
			try {
				nya.run(() => Helpers.call(nya.form, "selectTab", 0));
				dialog(new[] { 7 }, d => {
					foreach (ListViewItem i in d.UCSET08.listView1.Items) i.Selected = (int)((object[])i.Tag)[0] == 2;	// タブ２へ
					Helpers.get<ComboBox>(d.UCSET08, "comboBox1").SelectedIndex = 1;	// 共通 ２
					Helpers.call(d.UCSET08, "textBox1_KeyDown", null, new KeyEventArgs(Keys.F6));
				});
				Assert.Equal(Keys.F6, AppStatus.keyFuncTblH[2][2]);
				nya.run(() => Helpers.call(nya.form, "Form1_KeyDown", nya.form, new KeyEventArgs(Keys.F6)));
				Assert.Equal(1, nya.run(() => Helpers.get<int>(nya.form, "tabSelectIndex")));
				// the saved key table comes back with a load
				AppStatus.keyFuncTblH[2][2] = null;
				AppStatus.load();
				Assert.Equal(Keys.F6, AppStatus.keyFuncTblH[2][2]);
			} finally {
				Array.Copy(row, AppStatus.keyFuncTblH[2], row.Length);
				nya.run(() => { Helpers.get<Hashtable>(nya.form, "functionKeyList").Remove(Keys.F6); Helpers.call(nya.form, "selectTab", 0); });
			}
		}

		[Fact]
		public void aCustomMenuMadeOnTheMenuPageShowsAndRunsItsItems()
		{
			int[] old = AppStatus.customKeyMenu1;
			bool flag = AppStatus.IconInfoOnOffFlag;
			ContextMenu menu = Helpers.get<ContextMenu>(nya.form, "contextMenu1");
			try {
				dialog(new[] { 9 }, d => {
					d.UCSET10.comboBox24.SelectedIndex = 5;	// メニュー１
					ListView items = Helpers.get<ListView>(d.UCSET10, "listView3");
					foreach (string t in new[] { "更新", "アイコン・情報枠ON/OFF" }) {
						foreach (ListViewItem i in items.Items) i.Selected = i.Text == t;
						Helpers.call(d.UCSET10, "lv3DblClk", items, EventArgs.Empty);
					}
				});
				Assert.Equal(new[] { 4, 86 }, AppStatus.customKeyMenu1);
				nya.form.BeginInvoke((MethodInvoker)delegate { Helpers.call(nya.form, "customMenu1", nya.form, EventArgs.Empty); });
				Helpers.waitFor(() => nya.run(() => menu.MenuItems.Count == 2), 10);
				Assert.StartsWith("アイコン・情報枠ON/OFF", nya.run(() => menu.MenuItems[1].Text));
				nya.run(() => { Helpers.call(menu, "Hide"); menu.MenuItems[1].PerformClick(); });
				Assert.Equal(!flag, AppStatus.IconInfoOnOffFlag);
			} finally {
				AppStatus.customKeyMenu1 = old;
				if (AppStatus.IconInfoOnOffFlag != flag) nya.run(() => Helpers.call(nya.form, "IconInfoOnOff"));
			}
		}

		[Fact]
		public void anItemAddedToTheBoardMenuShowsAtItsEnd()
		{
			int[] old = AppStatus.softKeyMenu1;
			try {
				// the page's own defaults (デフォルト) hold an item it does not show; then cancel
				// (adding with AppStatus's defaults: aDoubleClickOnTheItemListAddsTheItemToTheMenu)
				dialog(new[] { 9 }, d => {
					ListView items = Helpers.get<ListView>(d.UCSET10, "listView3"), menu = Helpers.get<ListView>(d.UCSET10, "listView4");
					Helpers.call(d.UCSET10, "button33_Click", null, EventArgs.Empty);
					foreach (ListViewItem i in items.Items) i.Selected = i.Text == "設定";
					Helpers.call(d.UCSET10, "lv3DblClk", items, EventArgs.Empty);
					Assert.Equal("設定", menu.Items[menu.Items.Count - 1].Text);
				}, false);
			} finally {
				AppStatus.softKeyMenu1 = old;
			}
		}

		// The page's defaults (デフォルト) hold ids it does not show (81 on カテゴリ・板): the row taken
		// out or moved is the one selected, the unshown id keeps its place, and a cancelled move is not kept.
		[Fact]
		public void theMenuPageRemovesAndMovesTheSelectedRowAndOnlyOkKeepsIt()
		{
			int[] old1 = AppStatus.softKeyMenu1, was2 = (int[])AppStatus.softKeyMenu2.Clone();
			Func<Form2, ListView> menu = d => Helpers.get<ListView>(d.UCSET10, "listView4");
			try {
				dialog(new[] { 9 }, d => {
					Helpers.call(d.UCSET10, "button33_Click", null, EventArgs.Empty);
					foreach (ListViewItem i in menu(d).Items) i.Selected = i.Text == "お気に入りに追加";
					Helpers.call(d.UCSET10, "lv4DblClk", menu(d), EventArgs.Empty);
				});
				Assert.Equal(new[] { 4, 11, 81, 12, 0, 24, 10, 20 }, AppStatus.softKeyMenu1);
				dialog(new[] { 9 }, d => {
					Helpers.call(d.UCSET10, "button33_Click", null, EventArgs.Empty);
					Helpers.call(d.UCSET10, "listViewItemMove", menu(d), 7, -1);	// システム up
				});
				Assert.Equal(new[] { 4, 11, 81, 12, 9, 0, 24, 20, 10 }, AppStatus.softKeyMenu1);
				dialog(new[] { 9 }, d => {
					d.UCSET10.comboBox24.SelectedIndex = 1;	// おきにいり
					Helpers.call(d.UCSET10, "listViewItemMove", menu(d), 0, 1);	// 巡回 down
				}, false);
				Assert.Equal(was2, AppStatus.softKeyMenu2);
			} finally {
				AppStatus.softKeyMenu1 = old1; AppStatus.softKeyMenu2 = was2;
			}
		}

		// A double click goes to the window that shows the list's items and reaches the page as the
		// device's list window gets it.
		[Fact]
		public void aDoubleClickOnTheItemListAddsTheItemToTheMenu()
		{
			int[] old = AppStatus.softKeyMenu1;
			try {
				ListView items = null, menu = null;
				dialog(new[] { 9 }, d => {
					d.UCSET10.comboBox24.SelectedIndex = 0;	// カテゴリ・板
					items = Helpers.get<ListView>(d.UCSET10, "listView3"); menu = Helpers.get<ListView>(d.UCSET10, "listView4");
					foreach (ListViewItem i in items.Items) i.Selected = i.Text == "設定";
					Type xp = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
					var post = xp.GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4);
					post.Invoke(null, new object[] { Helpers.get<Control>(items, "item_control").Handle, Enum.ToObject(post.GetParameters()[1].ParameterType, 0x203), IntPtr.Zero, IntPtr.Zero });
				}, true, d => menu.Items[menu.Items.Count - 1].Text == "設定");
				Assert.Equal(3, AppStatus.softKeyMenu1[AppStatus.softKeyMenu1.Length - 1]);
			} finally {
				AppStatus.softKeyMenu1 = old;
			}
		}

		[Fact]
		public void anNgWordAddedOnTheNgPageIsSavedAndLoadedBack()
		{
			List<string> old = AppStatus.NGword;
			string word = "設定テストのNG語";
			try {
				dialog(new[] { 11 }, d => {
					Helpers.get<TextBox>(d.UCSET12, "textBox12").Text = word;
					Helpers.call(d.UCSET12, "button19_Click", null, EventArgs.Empty);
					// the list ends above the page's buttons, so its last rows show
					Assert.True(Helpers.get<ListView>(d.UCSET12, "listView2").Bottom <= Helpers.get<Panel>(d.UCSET12, "panel3").Top);
				});
				Assert.Contains(word, AppStatus.NGword);
				Assert.Contains(word, File.ReadAllLines(Path.Combine(AppStatus.programDir, "NGword.txt")));
				AppStatus.NGword = new List<string>();
				AppStatus.loadNGTbl();
				Assert.Contains(word, AppStatus.NGword);
			} finally {
				AppStatus.NGword = old;
				AppStatus.saveNGTbl();
			}
		}

		[Fact]
		public void cancelChangesNothing()
		{
			int size = AppStatus.TopicFontSize;
			dialog(new[] { 4 }, d => d.UCSET05.cmb05.Text = (size + 3).ToString(), false);
			Assert.Equal(size, AppStatus.TopicFontSize);
		}

		[Fact]
		public void aValueThatIsNoNumberEndsOnlyTheRestOfItsPage()
		{
			bool reload = AppStatus.nextOkiniReload;
			int wait = AppStatus.listScrollWait, fst = AppStatus.listScrollWaitFst, size = AppStatus.TopicFontSize;
			try {
				dialog(new[] { 0, 4 }, d => {
					d.UCSET01.comboBox1.Text = (wait + 10).ToString();
					d.UCSET01.comboBox10.Text = "x";
					d.UCSET01.checkBox1.Checked = !reload;
					d.UCSET05.cmb05.Text = (size + 1).ToString();
				});
				Assert.Equal(fst, AppStatus.listScrollWaitFst);
				Assert.Equal(wait, AppStatus.listScrollWait);
				Assert.Equal(reload, AppStatus.nextOkiniReload);
				Assert.Equal(size + 1, AppStatus.TopicFontSize);
			} finally {
				AppStatus.TopicFontSize = size;
				nya.run(() => Helpers.call(nya.form, "prmSet"));
			}
		}

		// A start of its own (AppStatus is per application domain): init() and load() in a folder
		// of nya.exe with no settings file, then with an older one.
		[Fact]
		public void aMissingOrOlderSettingsFileLeavesTheDefaults()
		{
			string dir = Helpers.tempDir();
			foreach (string f in Directory.GetFiles(NyaFixture.binDir))
				if (f.EndsWith(".dll") || f.EndsWith(".exe")) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
			AppDomain dom = AppDomain.CreateDomain("start", null, new AppDomainSetup { ApplicationBase = dir });
			try {
				dom.DoCallBack(start);
				File.WriteAllText(Path.Combine(dir, "nya.ini"), "iniVersion=1\nTopicFontSize=15\nhttpProxyR=127.0.0.1:1\n");
				dom.DoCallBack(start);
				File.WriteAllText(Path.Combine(dir, "nya.ini"), "iniVersion=2\nTopicFontSize=15\n");
				dom.DoCallBack(start);
				Assert.Equal(new object[] { "9 http://menu.2ch.net/bbsmenu.html  False D2", "9 http://menu.2ch.net/bbsmenu.html  False D2",
					"15 http://menu.2ch.net/bbsmenu.html  False D2" }, (object[])dom.GetData("seen"));
			} finally {
				AppDomain.Unload(dom);
			}
		}

		static void start()
		{
			AppStatus.init();
			AppStatus.load();
			List<object> seen = new List<object>((object[])AppDomain.CurrentDomain.GetData("seen") ?? new object[0]);
			seen.Add(string.Join(" ", AppStatus.TopicFontSize, AppStatus.boardListURL, AppStatus.httpProxyR, AppStatus.usebProxy, AppStatus.keyFuncTblH[2][1]));
			AppDomain.CurrentDomain.SetData("seen", seen.ToArray());
		}
	}
}
