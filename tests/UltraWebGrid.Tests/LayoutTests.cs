using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	public class LayoutTests
	{
		static string Part(Response page, string grid)
		{
			return Regex.Match(page.Html, "<!--" + grid + "-->(.*)<!--/" + grid + "-->", RegexOptions.Singleline).Groups[1].Value;
		}

		[Fact]
		public void SavedLayoutLoadedIntoANewGridRendersTheSame()
		{
			Response page = PageHost.Get("LayoutSave.aspx");
			string g1 = Part(page, "G1"), g2 = Part(page, "G2");
			Assert.Contains("Company 5", g1);
			Assert.Equal(g1.Replace("G1", "G2"), g2);
		}

		[Fact]
		public void PresetRoundTrips()
		{
			Response page = PageHost.Get("LayoutPreset.aspx");
			string p1 = Regex.Match(page.Html, "<pre id=\"p1\">(.*?)</pre>", RegexOptions.Singleline).Groups[1].Value;
			string p2 = Regex.Match(page.Html, "<pre id=\"p2\">(.*?)</pre>", RegexOptions.Singleline).Groups[1].Value;
			Assert.Contains("Company", p1);
			Assert.Equal(p1, p2);
			Assert.Equal(Part(page, "G1").Replace("G1", "G2"), Part(page, "G2"));
			Assert.Contains("kept=3 120", page.Html);
		}

		[Fact]
		public void PageBoundOnlyOnceKeepsRowsSortSelectionAndAddedColumnAcrossPostbacks()
		{
			Response first = PageHost.Get("LayoutViewState.aspx");
			string grid = Part(first, "G");
			Assert.Contains("note 20", grid);
			Assert.True(grid.IndexOf("Company 20") < grid.IndexOf("Company 19"), grid);
			Assert.Contains("selected=1:18 sorted=1:CustomerID Descending", first.Html);
			Response second = PageHost.Post(first, "", "");
			Assert.Contains("postback", second.Html);
			Assert.Equal(grid, Part(second, "G"));
			Response third = PageHost.Post(second, "", "");
			Assert.Equal(grid, Part(third, "G"));
			Assert.Contains("selected=1:18 sorted=1:CustomerID Descending", third.Html);
		}

		[Fact]
		public void ColumnsRemovedMovedAndTemplatedActiveRowAndSelectionsSurvivePostbacks()
		{
			Response first = PageHost.Get("LayoutColumns.aspx");
			string grid = Part(first, "G");
			Assert.DoesNotContain("Paris", grid);
			Assert.True(grid.IndexOf(">CompanyName<") < grid.IndexOf(">CustomerID<"), grid);
			Assert.Contains("[tpl 6]", grid);
			Assert.Contains("active=5 cells=1:2 columns=1:CompanyName", first.Html);
			Response second = PageHost.Post(first, "", "");
			Assert.Equal(grid, Part(second, "G"));
			Response third = PageHost.Post(second, "", "");
			Assert.Equal(grid, Part(third, "G"));
			Assert.Contains("active=5 cells=1:2 columns=1:CompanyName", third.Html);
		}

		[Fact]
		public void RowsAddedRemovedAndGroupedInCodeSurvivePostbacks()
		{
			Response first = PageHost.Get("LayoutGroupBy.aspx");
			string grid = Part(first, "G");
			Assert.Contains("groups=3", first.Html);
			Assert.Contains("Company 7", grid);
			Assert.DoesNotContain("Company 1<", grid);
			Response second = PageHost.Post(first, "", "");
			Assert.Equal(grid, Part(second, "G"));
			Response third = PageHost.Post(second, "", "");
			Assert.Equal(grid, Part(third, "G"));
			Assert.Contains("groups=3", third.Html);
		}

		[Fact]
		public void LayoutSetInCodeOnceSurvivesPostbacks()
		{
			Response first = PageHost.Get("LayoutSlots.aspx");
			string grid = Part(first, "G");
			Assert.Contains("Drop here", grid);
			Assert.Contains("/img/", grid);
			Assert.Contains("\"http://images.example.com/new.gif\"", grid);
			Assert.Contains("myInit", grid);
			Response second = PageHost.Post(first, "", "");
			Assert.Equal(grid, Part(second, "G"));
			Assert.Equal(grid, Part(PageHost.Post(second, "", ""), "G"));
		}
	}
}
