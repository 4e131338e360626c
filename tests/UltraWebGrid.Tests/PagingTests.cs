using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	public class PagingTests
	{
		// the company names of the rendered rows, in order
		static string Rows(Response page)
		{
			return string.Join(" ", Regex.Matches(page.Html, @">Co-(\d\d)<").Cast<Match>().Select(m => m.Groups[1].Value));
		}

		// the grid's state field: StateChange elements (type, level, value or null), their values escaped once more
		static string State(params string[] changes)
		{
			StringBuilder xml = new StringBuilder("<DisplayLayout><StateChanges>");
			for (int i = 0; i + 2 < changes.Length; i += 3)
				xml.Append("<StateChange Type=\"" + changes[i] + "\" Level=\"" + changes[i + 1] + "\"" +
					(changes[i + 2] == null ? "" : " Value=\"" + Uri.EscapeDataString(changes[i + 2]) + "\"") + "></StateChange>");
			return Uri.EscapeDataString(xml.Append("</StateChanges></DisplayLayout>").ToString());
		}

		[Fact]
		public void PageCommandShowsThatPage()
		{
			Response first = PageHost.Get("Paging.aspx");
			Assert.Equal("01 02 03 04 05 06 07 08", Rows(first));
			Response second = PageHost.Post(first, "Grid", "Page:2");
			Assert.Equal(1, second.Count("[Page 1>2]"));
			Assert.Equal("09 10 11 12 13 14 15 16", Rows(second));
			Response cancelled = PageHost.Post(second, "Grid", "Page:3", "cancel", "1");
			Assert.Equal(1, cancelled.Count("[Page 2>3]"));
			Assert.Equal("09 10 11 12 13 14 15 16", Rows(cancelled));
		}

		[Fact]
		public void PageIndexChangedHandlerChoosesThePage()
		{
			Response first = PageHost.Get("Paging.aspx");
			Response third = PageHost.Post(first, "Grid", "Page:2", "to", "3");
			Assert.Equal(1, third.Count("[Page 1>2]"));
			Assert.Equal("17 18 19 20", Rows(third));
			Assert.Contains("<a href=\"javascript:__doPostBack('Grid','Page:2')\">2</a> 3 </td>", third.Html);
			Response second = PageHost.Post(third, "", "", "Grid", State("PageChanged", "", "1"), "to", "2");
			Assert.Equal(1, second.Count("[Page 3>1]"));
			Assert.Equal("09 10 11 12 13 14 15 16", Rows(second));
		}

		[Fact]
		public void SortCommandSortsInMemory()
		{
			Response first = PageHost.Get("Paging.aspx");
			Response byCity = PageHost.Post(first, "Grid", "Sort:0_2");
			Assert.Equal(1, byCity.Count("[Sort 0_2]"));
			Assert.Equal("04 08 12 16 20 01 05 09", Rows(byCity));
			// shift-click adds CompanyName ascending, a second one turns it descending
			Response added = PageHost.Post(byCity, "Grid", "Sort:0_1:true");
			Assert.Equal(1, added.Count("[Sort 0_1 shift]"));
			Response desc = PageHost.Post(added, "Grid", "Sort:0_1:true");
			Assert.Equal("20 16 12 08 04 17 13 09", Rows(desc));
			// a plain click replaces the sort; cancelled it leaves the grid as it was
			Response cancelled = PageHost.Post(desc, "Grid", "Sort:0_0", "cancel", "1");
			Assert.Equal(1, cancelled.Count("[Sort 0_0]"));
			Assert.Equal("20 16 12 08 04 17 13 09", Rows(cancelled));
		}

		[Fact]
		public void GroupByDropGroupsAndUngroups()
		{
			Response first = PageHost.Get("Paging.aspx");
			Response cancelled = PageHost.Post(first, "Grid", "GroupByDrop:group:0:2:true:band:0", "cancel", "1");
			Assert.Equal(1, cancelled.Count("[Group City]"));
			Assert.Equal(0, cancelled.Count("City="));
			Assert.Equal("01 02 03 04 05 06 07 08", Rows(cancelled));
			Response grouped = PageHost.Post(cancelled, "Grid", "GroupByDrop:group:0:2:true:band:0");
			Assert.Equal(1, grouped.Count("[Group City]"));
			Assert.Contains("[GroupByRow Berlin 5]", grouped.Html);
			Assert.Equal(1, grouped.Count("City=Berlin (5 rows, sum 60)"));
			Response ungrouped = PageHost.Post(grouped, "Grid", "GroupByDrop:ungroup:0:2");
			Assert.Equal(1, ungrouped.Count("[UnGroup City]"));
			Assert.Equal(0, ungrouped.Count("City=Berlin"));
		}

		[Fact]
		public void GroupOpensOnOnePageGroupedGrid()
		{
			Response grouped = PageHost.Post(PageHost.Get("Paging.aspx"), "Grid", "GroupByDrop:group:0:2:true:band:0");
			Assert.Equal(1, grouped.Count("[GroupByRow Berlin 5]"));
			Assert.Contains("<tr id='Gridrh_0' style='display:none;' hiddenRow='true'>", grouped.Html);
			// the four groups fit one page: the rows restored from view state are not grouped again
			Response opened = PageHost.Post(grouped, "Grid", "Toggle:_0");
			Assert.Equal(0, opened.Count("[GroupByRow"));
			Assert.Contains("<tr id='Gridrh_0' hiddenRow='true'>", opened.Html);
			Assert.Contains("<tr id='Gridrh_1' style='display:none;' hiddenRow='true'>", opened.Html);
		}

		[Fact]
		public void StateChangesPageSortAndGroup()
		{
			Response first = PageHost.Get("Paging.aspx");
			// two consecutive entries are one multi-column sort: City ascending, then CompanyName descending
			Response sorted = PageHost.Post(first, "", "", "Grid", State("SortedColumns", "0_2", "true:1", "SortedColumns", "0_1", "false:2"));
			Assert.Equal(1, sorted.Count("[Sort 0_1 shift]"));
			Assert.Equal("20 16 12 08 04 17 13 09", Rows(sorted));
			Response cancelled = PageHost.Post(sorted, "", "", "Grid", State("SortedColumns", "0_0", "true:2", "SortedColumns", "0_1", "false:1"), "cancel", "1");
			Assert.Equal(1, cancelled.Count("[Sort 0_1 shift]"));
			Assert.Equal("20 16 12 08 04 17 13 09", Rows(cancelled));
			Response second = PageHost.Post(cancelled, "", "", "Grid", State("PageChanged", "", "2"));
			Assert.Equal(1, second.Count("[Page 1>2]"));
			Assert.Equal("05 01 18 14 10 06 02 19", Rows(second));
			Response grouped = PageHost.Post(second, "", "", "Grid", State("ColumnGroup", "0_2", "group:0:2:true:band:0"));
			Assert.Equal(1, grouped.Count("[Group City]"));
			Assert.Equal(1, grouped.Count("City=Paris (5 rows, sum 55)"));
			Response kept = PageHost.Post(grouped, "", "", "Grid", State("ColumnGroup", "0_2", "ungroup"), "cancel", "1");
			Assert.Equal(1, kept.Count("[UnGroup City]"));
			Assert.Equal(1, kept.Count("City=Paris (5 rows, sum 55)"));
		}

		[Fact]
		public void PageChangeRebindsThroughTheSortedView()
		{
			Response first = PageHost.Get("PagingBound.aspx");
			Assert.Equal("01 02 03 04 05 06 07 08", Rows(first));
			// without a re-bind the rows of the page are sorted in memory
			Response sorted = PageHost.Post(first, "Grid", "Sort:0_2");
			Assert.Equal(1, sorted.Count("[Sort 0_2]"));
			Assert.Equal("04 08 01 05 02 06 03 07", Rows(sorted));
			// the page change binds again, through DataView.Sort = "City"
			Response second = PageHost.Post(sorted, "", "", "Grid", State("PageChanged", "", "2"));
			Assert.Equal(1, second.Count("[Page 1>2]"));
			Assert.Equal("13 17 02 06 10 14 18 03", Rows(second));
		}
	}
}
