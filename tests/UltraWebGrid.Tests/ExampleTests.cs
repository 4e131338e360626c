using Xunit;

namespace UltraWebGrid.Tests
{
	public class ExampleTests
	{
		[Fact]
		public void ExamplePageShowsTheGridAndPostsPageTwo()
		{
			Response page = PageHost.Get("Default.aspx");
			Assert.True(page.Html.Contains("igtbl_initGrid"), page.Html);
			Assert.Contains("Company 5", page.Html);
			Assert.DoesNotContain("Company 6", page.Html);
			Assert.Contains("Drag a column header here to group by that column", page.Html);
			Assert.Contains("26355.0", page.Html);

			Response two = PageHost.Post(page, "Grid", "Page:2");
			Assert.Contains("PageIndexChanged: page 1 -&gt; 2", two.Html);
			Assert.Contains("Company 6", two.Html);
			Assert.DoesNotContain("Company 5<", two.Html);
		}
	}
}
