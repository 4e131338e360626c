using Xunit;

namespace UltraWebGrid.Tests
{
	public class BindingTests
	{
		[Fact]
		public void DataTableRendersItsRows()
		{
			Response page = PageHost.Get("Table.aspx");
			Assert.True(page.Html.Contains("Company 20"), page.Html);
		}
	}
}
