using System;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	/// <summary>Footers and summaries, value lists, templated columns and row edit templates, plug-in renderers, export.</summary>
	public class FooterTests
	{
		// the texts of the footer cells of band 0 in each tfoot of the page, one string per footer row
		static string[] Footers(Response page)
		{
			MatchCollection feet = Regex.Matches(page.Html, "<tfoot.*?</tfoot>", RegexOptions.Singleline);
			string[] result = new string[feet.Count];
			for (int i = 0; i < feet.Count; i++)
				foreach (Match cell in Regex.Matches(feet[i].Value, "<th id='Gridf_0_\\d+'[^>]*>(.*?)(?=<th|</tr>)", RegexOptions.Singleline))
					result[i] += (result[i] == null ? "" : ",") + Regex.Replace(cell.Groups[1].Value, "<[^>]*>|\\s", "");
			return result;
		}

		// the grid's state field: the escaped StateChange fragment; each Value escaped once more
		static string State(params string[] changes)
		{
			string s = "";
			for (int i = 0; i + 2 < changes.Length; i += 3)
				s += "<StateChange Type=\"" + changes[i] + "\" Level=\"" + changes[i + 1] + "\" Value=\"" + Uri.EscapeDataString(changes[i + 2]) + "\"></StateChange>";
			return Uri.EscapeDataString("<DisplayLayout><StateChanges>" + s + "</StateChanges></DisplayLayout>");
		}

		// what the page logged
		static string Log(Response page)
		{
			return Regex.Match(page.Html, "<span id=\"Log\">(.*?)</span>").Groups[1].Value;
		}

		// the cell of row r, column c of band 0: its attributes and text
		static string Cell(Response page, int r, int c)
		{
			Match m = Regex.Match(page.Html, "<td id='Gridrc_" + r + "_" + c + "'([^>]*)>(.*?)(?=<td|</tr>)");
			return m.Groups[1].Value.Trim() + ":" + Regex.Replace(m.Groups[2].Value, "<[^>]*>", "");
		}

		#region Footers

		[Fact]
		public void FooterShowsTheSummaryOfItsColumn()
		{
			Response page = PageHost.Get("FooterSum.aspx");
			Assert.Equal(new[] { "Total,,150,3.75,2.5,2004-01-01,3,6" }, Footers(page));
		}

		[Fact]
		public void StationaryFooterShowsTheSummaryOnceOutsideTheScrolledRows()
		{
			Response page = PageHost.Post(PageHost.Get("FooterSum.aspx"), "", "", "stationary", "1");
			Assert.Equal(new[] { "Total,,150,3.75,2.5,2004-01-01,3,6" }, Footers(page));
			Assert.True(page.Html.IndexOf("<tfoot") > page.Html.IndexOf("id=\"Grid_div\""));
		}

		[Theory]
		[InlineData("Sum", "150,18.75,7.5,,3,22.5")]
		[InlineData("Avg", "30,3.75,1.5,2004-01-03,,4.5")]
		[InlineData("Min", "10,1.25,0.5,2004-01-01,,1.5")]
		[InlineData("Max", "50,6.25,2.5,2004-01-05,,7.5")]
		[InlineData("Count", "6,6,6,6,6,6")]
		public void SummaryFollowsTheDataTypeAndSkipsEmptyCells(string total, string footer)
		{
			Response page = PageHost.Post(PageHost.Get("FooterSum.aspx"), "", "", "total", total);
			Assert.Equal(new[] { "Total,," + footer }, Footers(page));
		}

		[Fact]
		public void GroupedRowsHaveAFooterPerGroupAndTheGroupRowSumsItsNestedGroups()
		{
			Response page = PageHost.Post(PageHost.Get("FooterSum.aspx"), "", "", "group", "1");
			Assert.Equal(new[] { "n=2,60,3.75,2,2004-01-02,0,2", "n=4,90,3.75,2.5,2004-01-01,3,4" }, Footers(page));

			page = PageHost.Post(page, "", "", "group", "2");
			Assert.Equal(new[] { "n=2", "n=1", "n=3" }, Array.ConvertAll(Footers(page), f => f.Split(',')[0]));
			Assert.Equal(1, page.Count("Paris: 90<"));
		}

		#endregion

		#region Value lists

		[Fact]
		public void ValueListCellShowsItsDisplayTextAndAPostedValueStoresTheItemsDataValue()
		{
			Response page = PageHost.Get("ValueList.aspx");
			Assert.Equal("igDataValue='B':Berlin", Cell(page, 0, 1));
			Assert.Equal("igDataValue='3':High", Cell(page, 1, 2));

			Response after = PageHost.Post(page, "Grid", "", "Grid", State("ChangedCells", "0_1", "R", "ChangedCells", "0_2", "2"));
			Assert.Equal("City=R (String)|Grade=2 (Int32)|", Log(after));
			Assert.Equal("igDataValue='R':Rome", Cell(after, 0, 1));
			Assert.Equal("igDataValue='2':Mid", Cell(after, 0, 2));
		}

		#endregion

		#region Templated columns

		// the value of the template's TextBox in row i (or null), when it stands in that row's cell
		static string Box(Response page, int i)
		{
			Match m = Regex.Match(page.Html, "<td id='Gridrc_" + i + "_1'[^>]*><input type=\"text\" value=\"([^\"]*)\" name=\"Grid\\$ci_0_1_" + i + "\\$Box\"");
			return m.Success ? m.Groups[1].Value : null;
		}

		[Fact]
		public void TemplatedColumnRendersItsControlsInEachRowAndTheyKeepTheirStateOnPostBack()
		{
			Response page = PageHost.Get("Template.aspx");
			Assert.Equal(new[] { "Name 1", "Name 2", "Name 3" }, new[] { Box(page, 0), Box(page, 1), Box(page, 2) });
			Assert.Equal(1, page.Count("<b>Head</b>"));
			Assert.Equal(1, page.Count("<i>Foot</i>"));
			Assert.Equal(3, page.Count("[mark]"));

			Response after = PageHost.Post(page, "", "", "Grid$ci_0_1_1$Box", "Changed");
			Assert.Equal("1=Changed|", Log(after));
			Assert.Equal(new[] { "Name 1", "Changed", "Name 3" }, new[] { Box(after, 0), Box(after, 1), Box(after, 2) });
			Assert.Equal(1, after.Count("<b>Head</b>"));
			Assert.Equal(3, after.Count("[mark]"));
		}

		[Fact]
		public void RowEditTemplateRendersHiddenOnceAndItsChangesUpdateTheRow()
		{
			Response page = PageHost.Get("TemplateRow.aspx");
			Match template = Regex.Match(page.Html, "<div id='Grid_rowtempl_0'[^>]*display:none;[^>]*>(.*?)</div>", RegexOptions.Singleline);
			Assert.Contains("columnKey=\"Name\"", template.Groups[1].Value);
			Assert.Contains("name=\"Grid$ctl00$Note\"", template.Groups[1].Value);

			Response after = PageHost.Post(page, "Grid", "", "Grid", State("ChangedCells", "1_1", "New"), "Grid$ctl00$Note", "noted");
			Assert.Equal("UpdateRow 1: New (note noted)|", Log(after));
			Assert.Contains("value=\"noted\"", Regex.Match(after.Html, "<div id='Grid_rowtempl_0'.*?</div>", RegexOptions.Singleline).Value);
		}

		#endregion

		#region Plug-in renderers

		[Fact]
		public void PlugInRenderersWriteTheirRowsAtTheTopAndBottomOfTheGridFrame()
		{
			Response page = PageHost.Get("PlugIn.aspx");
			string frame = Regex.Replace(Regex.Match(page.Html, "<table[^>]*id='Grid_main'.*?</div></td></tr>.*?</table>", RegexOptions.Singleline).Value, ">\\s+<", "><");
			Assert.Matches("^<table[^>]*><tr><td style=\"height: 1%\">\\[top plug-in\\]</td></tr><tr", frame);
			Assert.EndsWith("</div></td></tr><tr><td style=\"height: 1%\">[bottom plug-in]</td></tr></table>", frame);

			Response removed = PageHost.Post(page, "", "", "remove", "1");
			Assert.Equal(0, removed.Count("[top plug-in]"));
			Assert.Equal(1, removed.Count("[bottom plug-in]"));
		}

		#endregion

		#region Export

		[Theory]
		[InlineData("", "", "1|11|12|2|21|22|3|31|32|End False")]
		[InlineData("21", "TerminateExport", "1|11|12|2|21|End True")]
		[InlineData("2", "SkipDescendants", "1|11|12|2|3|31|32|End False")]
		[InlineData("11", "SkipSiblings", "1|11|2|21|22|3|31|32|End False")]
		public void ExportVisitsTheRowsDepthFirstAndFollowsTheProcessRowParams(string at, string set, string visited)
		{
			Response page = PageHost.Post(PageHost.Get("Export.aspx"), "", "", "at", at, "set", set);
			Assert.Equal("Begin 3|" + visited, Log(page));
		}

		#endregion
	}
}
