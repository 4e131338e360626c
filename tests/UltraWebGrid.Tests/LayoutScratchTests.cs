using Xunit;
namespace UltraWebGrid.Tests
{
	public class LayoutScratchTests
	{
		[Fact]
		public void Scratch()
		{
			Response first = PageHost.Get("LayoutScratch.aspx");
			Response second = PageHost.Post(first, "", "");
			Assert.True(false, System.Text.RegularExpressions.Regex.Match(first.Html, "row italic[^<]*").Value + " || " + System.Text.RegularExpressions.Regex.Match(second.Html, "row italic[^<]*").Value);
		}
	}
}
