using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	/// <summary>The down-level renderer and its postback links, and the read-only levels.</summary>
	public class DownLevelTests
	{
		// the company numbers of the rendered rows, in order
		static string Rows(Response page)
		{
			return string.Join(" ", Regex.Matches(page.Html, @">Company (\d+)<").Cast<Match>().Select(m => m.Groups[1].Value));
		}

		static string Log(Response page)
		{
			return Regex.Match(page.Html, "<span id=\"Events\">(.*?)</span>").Groups[1].Value;
		}

		// posts what the page's link with the given text (or argument prefix) posts: its __doPostBack target and argument
		static Response Follow(Response page, string text, string argument = "")
		{
			Match link = Regex.Match(page.Html, "doPostBack\\('([^']*)','(" + Regex.Escape(argument) + "[^']*)'\\);?\"[^>]*>" + Regex.Escape(text));
			Assert.True(link.Success, "no link " + text + argument);
			return PageHost.Post(page, link.Groups[1].Value, link.Groups[2].Value);
		}

		[Fact]
		public void DownLevelSortAndPageLinksPostBack()
		{
			Response first = PageHost.Get("DownLevel.aspx");
			Assert.Contains("<table id='G_Grid' width='100%'", first.Html);
			Assert.Equal("1 2 3 4 5", Rows(first));
			// a value-list column shows its value
			Assert.Contains("<td>1<td>Company 1<td>London<td>125.5</tr>", first.Html);
			Response sorted = Follow(first, "Company</a>");
			Assert.Equal("[Sort 0_1]", Log(sorted));
			Assert.Equal("1 10 11 12 13", Rows(sorted));
			Assert.Contains(">Company</a> <img src='/ig_common/Images/ig_tblSortAsc.gif'", sorted.Html);
			Response paged = Follow(sorted, "2</a>", "Page:");
			Assert.Equal("[Page 2]", Log(paged));
			Assert.Equal("14 15 16 17 18", Rows(paged));
		}

		[Fact]
		public void DownLevelRowLinks()
		{
			Response first = PageHost.Get("DownLevel.aspx");
			// the expander, the row selector and the edit link of row 1
			Assert.DoesNotContain("<td>21<td>20</tr>", first.Html);
			Response expanded = Follow(first, "<img src=\"/ig_common/Images/ig_tblPlus.gif\"", "Toggle:_1");
			Assert.Contains("<a href=\"javascript:igtbl_doPostBack('Grid','Toggle:_1');\"><img src=\"/ig_common/Images/ig_tblMinus.gif\"", expanded.Html);
			Assert.Matches("<tr id='Gridrh_1'>\\s*<td style=\"width:6mm;\" align=middle></td>\\s*<td style=\"width:6mm;\"></td>\\s*<td colspan='5'", expanded.Html);
			Assert.Contains("<td>21<td>20</tr>", expanded.Html);
			Assert.Contains("<a href=\"javascript:igtbl_selectRow('Grid','_1')\">", first.Html);
			Response selected = PageHost.Post(first, "Grid", "SelectRow:_1");
			Assert.Equal("[Select 1]", Log(selected));
			Assert.Contains("<a href=\"javascript:igtbl_selectRow('Grid','_1')\"><img id='Gridr_1_triImg'", selected.Html);
			Assert.Contains("<a href=\"javascript:igtbl_editRow('Grid','_1')\">Edit</a>", first.Html);
			Response editing = PageHost.Post(first, "Grid", "Edit:_1");
			Assert.Contains("<input name='GridCell_1_1' type=text size=12 value='Company 2' />", editing.Html);
			Assert.Contains("<a href=\"javascript:igtbl_updateRow('Grid','_1',4)\">Update</a>", editing.Html);
			Response cancelled = Follow(editing, "Cancel</a>", "Cancel:");
			Assert.DoesNotContain("<input name='GridCell", cancelled.Html);
			Assert.Equal("1 2 3 4 5", Rows(cancelled));
		}

		[Fact]
		public void DownLevelGroupByBoxLinks()
		{
			Response first = PageHost.Get("DownLevel.aspx");
			Response grouped = Follow(first, "<img src=\"/ig_common/Images/ig_tblGroupBy.gif\"", "GroupByDrop:group:0:2:");
			Assert.Equal("[Group City]", Log(grouped));
			Assert.Matches("<tr id='Gridgr_0' groupRow='true' ><td>\\s*<table ", grouped.Html);
			Assert.Contains("City : Berlin (4)", grouped.Html);
			// the group box's sort link points at the grouped column itself, also when updates add an edit column
			Response sorted = Follow(grouped, "City</a>");
			Assert.Equal("[Sort 0_2]", Log(sorted));
			Assert.Equal("Rome Paris Madrid London Berlin", string.Join(" ", Regex.Matches(sorted.Html, @"City : (\w+)").Cast<Match>().Select(m => m.Groups[1].Value)));
			Response ungrouped = Follow(sorted, "<img src=\"/ig_common/Images/ig_tblUnGroupBy.gif\"", "GroupByDrop:ungroup:0:2");
			Assert.DoesNotContain("groupRow='true'", ungrouped.Html);
		}

		[Fact]
		public void ReadOnlyLevelsRenderOnlyReadOnlyScripts()
		{
			Response one = PageHost.Get("ReadOnly.aspx");
			Assert.Equal(new[] { "/ig_common/20043/scripts/ig_WebGrid_ro.js" }, Regex.Matches(one.Html, "<script src=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
			Assert.Contains("<td id='Gridrc_0_1'><nobr>Company 1</nobr>", one.Html);
			Assert.Contains("onclick=\"igtblro_toggleRow('Grid','Gridr_0',", one.Html);
			Assert.DoesNotContain("igtbl_Grid_GridProps", one.Html);
			Assert.DoesNotContain("igtbl_initGrid", one.Html);
			Assert.Matches("function igtblro_initGrid\\(gridId\\)\\{[\\s\\S]*?var oGrid = igtblro_initGrid\\(\"Grid\"\\);", one.Html);
			Response two = PageHost.Post(one, "", "", "level", "LevelTwo");
			Assert.Equal(new[] { "/ig_common/20043/scripts/ig_WebGrid_ro.js", "/ig_common/20043/scripts/ig_WebGrid_ro2.js" }, Regex.Matches(two.Html, "<script src=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
			Assert.Contains("var oGrid = igtblro_initGrid(\"Grid\");", two.Html);
		}
	}
}
