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
	}
}
