/*
 * Drives the running nya form through the shared fixture to check image and update features. These
 * include images fetched from the board server into Log/temp, thumbnails, the built-in viewer's
 * zoom and rotate functions, zip viewing, the thread and board property dialogs, opening a URL,
 * the external application key and the update check. Private members are reached by reflection
 * inside nya.run, so every read and call happens on the UI thread. Modal dialogs are worked from a
 * second thread by onDialog while the UI thread sits in ShowDialog. Message boxes are answered by
 * the Helpers watcher, and their texts are checked only from a count taken before the action.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WMListView;
using Xunit;

namespace nya.Tests
{
	// 画像(サムネイル・ビューア・zip・ダウンロード)、プロパティ、URLを開く、外部アプリ、アップデート
	[Collection("nya")]
	public class ImageAndUpdateJobTests
	{
		/// <summary>
		/// One fixture serves the whole "nya" collection, so every test shares one form and one
		/// copy of the board data; tests put back what they change (selected tab, inlinePicture,
		/// ProcApplication1, Helpers.answer).
		/// </summary>
		NyaFixture nya;
		public ImageAndUpdateJobTests(NyaFixture f) { nya = f; }

		static Encoding sjis = Encoding.GetEncoding("Shift_JIS");
		/// <summary>
		/// Where the program saves fetched images and their Thumbnail folder; the tests assert on
		/// files here.
		/// </summary>
		static string temp { get { return Path.Combine(NyaFixture.binDir, "Log", "temp"); } }
		const System.Reflection.BindingFlags all = (System.Reflection.BindingFlags)60; // Instance|Static|Public|NonPublic
		/// <summary>
		/// Sets a field of the runtime type only, with no thread switch of its own, so its uses
		/// wrap it in nya.run.
		/// </summary>
		static void set(object o, string n, object v) { o.GetType().GetField(n, all).SetValue(o, v); }
		T get<T>(string n) { return nya.run(() => Helpers.get<T>(nya.form, n)); }
		void call(string n, params object[] a) { nya.run(() => Helpers.call(nya.form, n, a)); }
		/// <summary>
		/// Taken before an action so waitMessage skips the texts noted earlier; the lock matches
		/// the watcher thread that appends to the list.
		/// </summary>
		int msgCount { get { lock (Helpers.messages) return Helpers.messages.Count; } }
		/// <summary>
		/// Looks only at messages after from, for one containing text; throws TimeoutException
		/// after 20 s.
		/// </summary>
		void waitMessage(int from, string text) { Helpers.waitFor(() => { lock (Helpers.messages) return Helpers.messages.Skip(from).Any(m => m.Contains(text)); }, 20); }
		/// <summary>
		/// Despite its name it encodes a blank bitmap in any format f; the two-colour tests rely on
		/// a new 1bpp bitmap drawing black.
		/// </summary>
		static byte[] png(int w, int h, ImageFormat f, PixelFormat p = PixelFormat.Format32bppArgb) { using (Bitmap b = new Bitmap(w, h, p)) using (MemoryStream m = new MemoryStream()) { b.Save(m, f); return m.ToArray(); } }

		// 板一覧が未取得なら「更新」で取る
		void boards()
		{
			// getcate returns null for the newsplus board until the board list has been loaded,
			// which is how the early return below knows nothing needs fetching.
			object bbs = Helpers.get<object>(Helpers.get<object>(nya.form, "BBS"), "bbsDb");
			if (nya.run(() => Helpers.call(bbs, "getcate", "news.2ch.net/newsplus/")) != null) return;
			call("updateBoardList");
			// Waits for both the board lookup and rows in the category list, since the list fills
			// after the lookup works.
			Helpers.waitFor(() => nya.run(() => Helpers.call(bbs, "getcate", "news.2ch.net/newsplus/")) != null && nya.run(() => get<WMListViewX>("wmListViewX3").Data.Count) > 0, 20);
		}

		// 開いたダイアログ T を act で操作する(ShowDialog を呼ぶ UI スレッドの外から)
		void onDialog<T>(Action<T> act, Action open) where T : Form
		{
			Exception err = null;
			var t = new System.Threading.Thread(() => {
				try {
					// The dialog comes up on the UI thread inside open, so this thread polls for a
					// visible T for up to 15 s.
					Helpers.waitFor(() => Helpers.openForms().Any(f => f is T && f.Visible), 15);
					T d = (T)Helpers.openForms().First(f => f is T);
					// A short pause lets the dialog finish filling its controls before act reads
					// them.
					System.Threading.Thread.Sleep(300);
					act(d);
				} catch (Exception e) { err = e; }
			});
			t.Start();
			// nya.run blocks until open returns, which is only after the modal dialog closes, so
			// act must close it; if open throws, the waiting thread is aborted rather than left
			// polling.
			try { nya.run(open); } catch (Exception) { t.Abort(); throw; }
			t.Join();
			// An exception from act is raised here, on the test's thread, after the dialog thread
			// has ended.
			if (err != null) throw err;
		}

		void openURL(string url)
		{
			// act runs off the UI thread, so the text is set and the OK handler called through
			// d.Invoke.
			onDialog<Form13>(d => d.Invoke((MethodInvoker)delegate { d.textBox1.Text = url; Helpers.call(d, "menuItem1_Click", null, null); }), () => Helpers.call(nya.form, "openURL", null, EventArgs.Empty));
		}

		/// <summary>
		/// Going back to tab 0 leaves the next test starting from the same tab.
		/// </summary>
		void closeViewer() { nya.run(() => { Helpers.call(nya.form, "viewImage_close"); nya.form.selectTab(0); }); }

		// 投稿のリンクを押し、出たメニュー(Show は選ぶまで待つ)の item を選ぶ
		void pickLink(string url, string item)
		{
			ContextMenu cm = get<ContextMenu>("contextMenu1");
			// pictViewer shows the link menu with a Show that waits for a choice, so it is only
			// queued here and the test keeps control.
			var done = nya.form.BeginInvoke((MethodInvoker)delegate { Helpers.call(nya.form, "pictViewer", url); });
			// The menu's window being visible is the sign that Show is waiting.
			Helpers.waitFor(() => nya.run(() => { var w = Helpers.get<Control>(cm, "Wnd"); return w != null && w.Visible; }), 10);
			try { nya.run(() => cm.MenuItems.Cast<MenuItem>().First(m => m.Text == item).PerformClick()); }
			finally { nya.run(() => Helpers.call(Helpers.get<object>(cm, "tracker"), "Deactivate")); nya.form.EndInvoke(done); }
		}

		/// <summary>
		/// Rotates the viewer's picture by picking the "90度回転" item of its menu.
		/// </summary>
		void rotate() { nya.run(() => get<MenuItem>("imageViewMenuI").MenuItems.Cast<MenuItem>().First(m => m.Text == "90度回転").PerformClick()); }

		[Fact]
		public void aThreadLinkingAnImageShowsItsThumbnailAndTheViewerZooms()
		{
			boards();
			// One post whose body links an image on the server; the last field is the thread's
			// title.
			File.WriteAllText(Path.Combine(nya.data, "news.2ch.net/newsplus/dat/1700000500.dat"),
				"名無し<><>2026/12/01(火) 10:00:00.00 ID:Aa<> 画像です http://img.example/pic.png <>画像スレ\n", sjis);
			nya.run(() => { AppStatus.inlinePicture = true; nya.form.wmTextViewX1.inlinePicture = true; });
			openURL("http://news.2ch.net/test/read.cgi/newsplus/1700000500/");
			nya.run(() => nya.form.selectTab(3));
			// 描画で画像がキューに入り、取得されてサムネイルができ、本文の上に描かれる
			Helpers.waitFor(() => File.Exists(Path.Combine(temp, "Thumbnail", "thm2_pic.png")), 20);
			// The picture rectangles are only collected while drawing, so each poll redraws first.
			Helpers.waitFor(() => { nya.run(() => nya.form.wmTextViewX1.reDraw()); return nya.run(() => Helpers.get<System.Collections.IList>(nya.form.wmTextViewX1, "picRects").Count) >= 1; }, 20);
			// The saved copy must match the server's file byte for byte.
			Assert.Equal(File.ReadAllBytes(Path.Combine(nya.data, "img.example/pic.png")), File.ReadAllBytes(Path.Combine(temp, "pic.png")));

			// 「内蔵ImageViewerで開く」、機能 85-89
			nya.run(() => { set(nya.form, "picUrl", "http://img.example/pic.png"); Helpers.call(nya.form, "OpenImageView", null, EventArgs.Empty); });
			Func<int> scale = () => get<int>("imgScale");
			Assert.True(get<bool>("viewImageMode"));
			// Function 85 gives scale 100 with imgsize_vx 16; 87 and 88 zoom in and out.
			call("keyFuncProc", 85, Keys.None);
			Assert.Equal(100, scale());
			Assert.Equal(16, get<int>("imgsize_vx"));
			call("keyFuncProc", 87, Keys.None);
			int zoomed = scale();
			Assert.True(zoomed > 100);
			call("keyFuncProc", 88, Keys.None);
			Assert.True(scale() < zoomed);
			call("keyFuncProc", 86, Keys.None);
			Size box = nya.run(() => Helpers.get<Bitmap>(nya.form, "PictureBMP").Size);
			// Function 86 scales by the longer side of PictureBMP: for a 640x480 box, 640 * 100 /
			// 16 = 4000; function 89 below uses the shorter side, giving 3000.
			Assert.Equal(Math.Max(box.Width, box.Height) * 100 / 16, scale());
			call("keyFuncProc", 89, Keys.None);
			Assert.Equal(Math.Min(box.Width, box.Height) * 100 / 16, scale());

			// スレのプロパティ
			string title = null, url = null;
			// Reads the title and URL from the property dialog, then closes it with menuItem2; the
			// viewer is closed first so viewProperty shows the thread's properties.
			onDialog<Form11>(d => d.Invoke((MethodInvoker)delegate { title = d.textBox1.Text; url = d.textBox2.Text; Helpers.call(d, "menuItem2_Click", null, null); }),
				() => { Helpers.call(nya.form, "viewImage_close"); Helpers.call(nya.form, "viewProperty"); });
			Assert.Equal("画像スレ", title);
			// The URL is the read.cgi address with l50 appended.
			Assert.Equal("http://news.2ch.net/test/read.cgi/newsplus/1700000500/l50", url);
			nya.run(() => { nya.form.selectTab(0); AppStatus.inlinePicture = nya.form.wmTextViewX1.inlinePicture = false; });
		}

		[Fact]
		public void anImageThatAnswers404IsReportedAndNotSaved()
		{
			int from = msgCount;
			// none.png is not in the server's data, so the server answers 404.
			call("downloadPictures", new System.Collections.Generic.List<string> { "http://img.example/none.png" });
			waitMessage(from, "404");
			Assert.False(File.Exists(Path.Combine(temp, "none.png")));
		}

		[Fact]
		public void theImagesInsideAZipAreShownInNameOrder()
		{
			using (var z = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(Path.Combine(nya.data, "img.example/pics.zip")))) {
				// b.png (20x10) is written before a.png (30x40), so a width of 30 first shows the
				// viewer sorts by name, not by zip order.
				foreach (var e in new[] { Tuple.Create("b.png", 20, 10), Tuple.Create("a.png", 30, 40) }) {
					z.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry(e.Item1));
					byte[] b = png(e.Item2, e.Item3, ImageFormat.Png, PixelFormat.Format1bppIndexed);
					z.Write(b, 0, b.Length);
				}
			}
			// zip のリンクから「ZIPで開く」: 取得して開く
			pickLink("http://img.example/pics.zip", "ZIPで開く");
			Func<int> w = () => nya.run(() => Helpers.get<Bitmap>(nya.form, "Picture").Width);
			Helpers.waitFor(() => get<bool>("viewImageZV") && w() == 30, 20);
			rotate();
			// Rotating a.png turns 30x40 into 40 wide; the next image, b.png, then shows at its
			// own width of 20.
			Assert.Equal(40, w());
			call("imageViewZV_F");
			Assert.Equal(20, w());
			closeViewer();
		}

		[Fact]
		public void aTwoColourPngRotatesAndTheRotatedPictureIsShown()
		{
			File.WriteAllBytes(Path.Combine(nya.data, "img.example/bw.png"), png(40, 20, ImageFormat.Png, PixelFormat.Format1bppIndexed));
			pickLink("http://img.example/bw.png", "内蔵ImageViewerで開く");
			Helpers.waitFor(() => get<bool>("viewImageMode") && get<Bitmap>("Picture") != null, 20);
			rotate();
			Assert.Equal(new Size(20, 40), nya.run(() => Helpers.get<Bitmap>(nya.form, "Picture").Size));
			// 画面には縦長の黒い絵が全体表示で描かれている
			Bitmap shown = get<Bitmap>("PictureBMP");
			// s is the fit scale in percent: for a 400x300 PictureBMP, min(400*100/20, 300*100/40)
			// = 750, so the 20-wide picture spans 150 pixels, and x = y = 150.
			int s = nya.run(() => Math.Min(shown.Width * 100 / 20, shown.Height * 100 / 40)), x = 20 * s / 100, y = 20 * s / 100;
			Assert.Equal(Color.Black.ToArgb(), nya.run(() => shown.GetPixel(x / 2, y).ToArgb()));
			// Three pixels past the drawn width lies the WhiteSmoke background.
			Assert.Equal(Color.WhiteSmoke.ToArgb(), nya.run(() => shown.GetPixel(x + 3, y).ToArgb()));
			closeViewer();
		}

		[Fact]
		public void boardPropertiesShowSettingTxtLocalRuleAndRecommendations()
		{
			boards();
			File.WriteAllText(Path.Combine(nya.data, "news.2ch.net/news/dat/1700000101.dat"), "名無し<><>2026/12/01(火) 10:00:00.00 ID:Bb<> おすすめ先 <>おすすめ先スレ\n", sjis);
			// The i/1700000100.html page links thread 1700000101, which the dialog lists as its
			// recommendation.
			Directory.CreateDirectory(Path.Combine(nya.data, "news.2ch.net/news/i"));
			File.WriteAllText(Path.Combine(nya.data, "news.2ch.net/news/i/1700000100.html"), "<html><a href=\"http://news.2ch.net/test/read.cgi/news/1700000101/\">おすすめ先スレ</a></html>", sjis);
			WMListViewX cate = get<WMListViewX>("wmListViewX3"), bod = get<WMListViewX>("wmListViewX4"), topics = get<WMListViewX>("wmListViewX1");
			// 板「ニュース速報」を選んでスレ一覧を出し、1 行目のプロパティ
			nya.run(() => { cate.setCursorPos(1); Helpers.call(nya.form, "cateSelectedIndexChanged", cate.Data.Item(0).tag); });
			// Gives the 1-based row of the board; an absent board makes FirstOrDefault's 0 read as
			// 1, so the wait needs more than 1.
			Func<int> find = () => nya.run(() => Enumerable.Range(0, bod.Data.Count).FirstOrDefault(i => ((DB.CategoryData)bod.Data.Item(i).tag).title == "ニュース速報") + 1);
			Helpers.waitFor(() => find() > 1, 10);
			int row = find(); 
			nya.run(() => { bod.setCursorPos(row); Helpers.call(nya.form, "bodKeyDowmItemSel", null, null, 0, 0); });
			// 1-based row of the thread in the thread list, 0 while it is not listed.
			Func<string, int> rowOf = id => nya.run(() => { for (int i = 0; i < topics.Data.Count; i++) if (((DB.TopicData)topics.Data.Item(i).tag).id == id) return i + 1; return 0; });
			Helpers.waitFor(() => rowOf("1700000101.dat") > 0, 20);
			string setting = null, rule = null;
			string[] osusume = null;
			onDialog<Form11>(d => {
				// textBox9 starts empty and is filled with the board's setting text, so the dialog
				// is only read once it has text.
				Helpers.waitFor(() => d.Controls.Cast<Control>().Any(c => c.Name == "textBox9" && c.Text != ""), 10);
				d.Invoke((MethodInvoker)delegate {
					Control t9 = d.Controls["textBox9"];
					setting = t9.Text;
					// button3 puts the local rule into the same box, and button2 fills listBox1
					// with the recommendations.
					Helpers.call(d, "button3_Click", null, null);
					rule = t9.Text;
					Helpers.call(d, "button2_Click", null, null);
					osusume = ((ListBox)d.Controls["listBox1"]).Items.Cast<object>().Select(x => x.ToString()).ToArray();
					Helpers.call(d, "menuItem1_Click", null, null);
				});
			}, () => { topics.setCursorPos(rowOf("1700000100.dat")); Helpers.call(nya.form, "viewProperty"); });
			Assert.Contains("BBS_TITLE=ニュース速報", setting);
			Assert.Contains("荒らしは放置。", rule);
			Assert.Equal(new[] { "おすすめ先スレ" }, osusume);
			// 選んだおすすめはそのスレを開く
			Helpers.waitFor(() => nya.run(() => nya.form.wmTextViewX1.newText.ToString()).Contains("おすすめ先"), 20);
			nya.run(() => nya.form.selectTab(0));
		}

		[Fact]
		public void openURLRejectsAnAddressItCannotOpen()
		{
			int from = msgCount;
			openURL("http://www.example.com/index.html");
			waitMessage(from, "未対応のurlです");
		}

		[Fact]
		public void openURLOpensTheThreadOfAQueryFormAddressWithAStartPost()
		{
			boards();
			openURL("http://news.2ch.net/test/read.cgi?bbs=newsplus&key=1700000001&st=2");
			// The thread counts as open once its data object is no longer busy and holds text.
			Helpers.waitFor(() => nya.run(() => nya.form.viewTopiTSDT != null && nya.form.viewTopi.id == "1700000001.dat" && !nya.form.viewTopiTSDT.chkBusyFlg() && nya.form.viewTopiTSDT.TSText.Length > 0), 20);
			// 43 closes the thread's tab
			nya.run(() => { nya.form.selectTab(3); Helpers.call(nya.form, "keyFuncProc", 43, Keys.None); nya.form.selectTab(0); });
		}

		[Fact]
		public void theExternalApplicationKeyStartsTheProgramOfTheSettings()
		{
			string dir = Helpers.tempDir(), script = Path.Combine(dir, "app.sh"), mark = Path.Combine(dir, "ran");
			// The script leaves a file behind when run, so the test can tell that the program
			// started it; chmod makes it executable.
			File.WriteAllText(script, "#!/bin/sh\necho ok > " + mark + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
			string old = AppStatus.ProcApplication1;
			try {
				// Function 73 starts ProcApplication1; the old value is put back in finally.
				nya.run(() => { AppStatus.ProcApplication1 = script; Helpers.call(nya.form, "keyFuncProc", 73, Keys.None); });
				Helpers.waitFor(() => File.Exists(mark), 10);
			} finally { AppStatus.ProcApplication1 = old; }
		}

		[Fact]
		public void theUpdateMenuReadsTheUpdateInfoAndAsksBeforeUpdating()
		{
			string info = Path.Combine(nya.data, "updates.example/latest/updateInfo.txt");
			string text = File.ReadAllText(info);
			string tmp = Path.Combine(NyaFixture.binDir, "temp", "updateInfo.txt");
			int from = msgCount;
			// No answers the prompt about a new version, so nothing is updated and the form stays
			// visible.
			Helpers.answer = DialogResult.No;
			try {
				call("nyaUpdate", null, EventArgs.Empty);
				waitMessage(from, "新しいバージョンがあります");
				Assert.Equal(text, File.ReadAllText(tmp));
				Assert.False(Helpers.get<bool>(nya.form, "nyaUpdateFlag"));
				Assert.True(nya.run(() => nya.form.Visible));
				// 同じ版なら更新なし、取れなければエラー
				File.WriteAllText(info, "ver\t" + AppStatus.verinfo + "\n");
				from = msgCount;
				call("nyaUpdate", null, EventArgs.Empty);
				waitMessage(from, "更新はありません");
				File.Delete(info);
				from = msgCount;
				call("nyaUpdate", null, EventArgs.Empty);
				waitMessage(from, "アップデート確認エラー");
			} finally { Helpers.answer = DialogResult.OK; File.WriteAllText(info, text); }
		}

		// Yes starts nyaUpdate.exe from nya's own folder: nya's build puts it there
		[Fact]
		public void nyaUpdateIsBuiltBesideNya()
		{
			// nya's own build folder is found by replacing the test project's part of binDir with
			// 001_nya.
			string dir = NyaFixture.binDir.Replace(Path.Combine("tests", "nya.Tests"), "001_nya");
			Assert.True(File.Exists(Path.Combine(dir, "nya.exe")));
			Assert.True(File.Exists(Path.Combine(dir, "nyaUpdate.exe")));
		}

		[Fact]
		public void theWheelMovesTheBoardListAndAPhotoGetsAThumbnailOfThumbnailSize()
		{
			boards();
			WMListViewX cate = get<WMListViewX>("wmListViewX3");
			nya.run(() => cate.setCursorPos(1));
			Type xp = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
			// SendMessage of the internal XplatUI is used with its enum message parameter, so the
			// wheel message goes through the form's message handling.
			var send = xp.GetMethods(all).First(m => m.Name == "SendMessage" && m.GetParameters().Length == 4 && m.GetParameters()[1].ParameterType.IsEnum);
			// 0x20A is WM_MOUSEWHEEL; shifting by 16 puts the wheel delta in the high word of
			// wParam.
			Action<int> wheel = d => nya.run(() => send.Invoke(null, new object[] { cate.Handle, Enum.ToObject(send.GetParameters()[1].ParameterType, 0x20A), (IntPtr)(d << 16), IntPtr.Zero }));
			wheel(-120);
			// One notch down moves the cursor from row 1 to row 2, and one notch up brings it
			// back.
			Assert.Equal(2, nya.run(() => cate.selectIndex));
			wheel(120);
			Assert.Equal(1, nya.run(() => cate.selectIndex));

			// 写真(640x480 の JPEG)から「サムネイル再作成」
			Directory.CreateDirectory(temp);
			File.WriteAllBytes(Path.Combine(temp, "photo.jpg"), png(640, 480, ImageFormat.Jpeg));
			nya.run(() => { set(nya.form, "picUrl", "http://img.example/photo.jpg"); Helpers.call(nya.form, "makeThumbnail", null, EventArgs.Empty); });
			// The expected 128x96 thumbnail keeps the photo's 4:3 shape.
			using (Bitmap b = new Bitmap(new MemoryStream(File.ReadAllBytes(Path.Combine(temp, "Thumbnail", "thm2_photo.jpg")))))
				Assert.Equal(new Size(128, 96), b.Size);
		}
	}
}
