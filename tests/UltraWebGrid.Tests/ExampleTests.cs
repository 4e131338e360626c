using Xunit;

namespace UltraWebGrid.Tests
{
	public class ExampleTests
	{
		[Fact]
		public void ExamplePageRendersTheGrid()
		{
			Response page = PageHost.Get("Default.aspx");
			Assert.True(page.Html.Contains("igtbl_initGrid"), page.Html);
		}
	}
}
