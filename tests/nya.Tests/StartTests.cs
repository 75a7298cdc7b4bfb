using System.Windows.Forms;
using Xunit;

namespace nya.Tests
{
	[Collection("nya")]
	public class StartTests
	{
		NyaFixture nya;
		public StartTests(NyaFixture f) { nya = f; }

		[Fact]
		public void programMainOpensTheMainWindowOnTheBoardListTab()
		{
			Assert.True(nya.run(() => nya.form.Visible));
			Control boards = nya.run(() => Helpers.get<Control>(nya.form, "wmListViewX3"));
			Assert.True(nya.run(() => boards.Visible && boards.Parent != null));
		}

		// The start's order: formInit's selectTab(0) queues the soft-key rebuild, setMenuItem makes
		// the tab's メニュー item anew, programIni puts it in the menu bar, and the queued rebuild runs last.
		[Fact]
		public void theMenuKeyOfTheBoardListKeepsTheMenuThatTheStartMade()
		{
			nya.run(() => {
				nya.form.selectTab(0);
				nya.form.tab1mentL = (MenuItem)Helpers.call(nya.form, "setMenuItemM", global::nya.AppStatus.softKeyMenu1, 0);
				Helpers.call(nya.form, "programIni");
			});
			Helpers.waitFor(() => nya.run(() => Helpers.get<object>(nya.form, "setMenuItemTM") == null), 10);
			Assert.Same(nya.form.tab1mentL, nya.run(() => nya.form.Menu.MenuItems[1]));
		}
	}
}
