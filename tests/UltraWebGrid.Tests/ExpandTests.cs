using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	public class ExpandTests
	{
		// the grid's state field with StateChanges of the given type and row levels
		static string State(string type, params string[] levels)
		{
			return Uri.EscapeDataString("<DisplayLayout><StateChanges>" +
				string.Concat(levels.Select(l => "<StateChange Type=\"" + type + "\" Level=\"" + l + "\"></StateChange>")) +
				"</StateChanges></DisplayLayout>");
		}

		static string Log(Response page)
		{
			return Regex.Match(page.Html, "<span id=\"Log\">(.*?)</span>").Groups[1].Value;
		}

		// the rows whose hidden child row is shown, e.g. "0 3"
		static string Open(Response page)
		{
			return string.Join(" ", Regex.Matches(page.Html, "<tr id='Gridrh_(\\d+)' hiddenRow").Cast<Match>().Select(m => m.Groups[1].Value));
		}

		// the rendered child rows, in order
		static string Orders(Response page)
		{
			return string.Join(" ", Regex.Matches(page.Html, ">Ord-(\\d-\\d)<").Cast<Match>().Select(m => m.Groups[1].Value));
		}

		// the expanded row ids handed to the client script
		static string Script(Response page)
		{
			return Regex.Match(page.Html, @"igtbl_Grid_XmlGridProps = \[[^,]*,[^,]*,[^,]*,\[([^\]]*)\]").Groups[1].Value;
		}

		[Fact]
		public void ToggleExpandsAndCollapsesRow()
		{
			Response first = PageHost.Get("Expand.aspx");
			Assert.Equal("", Open(first));
			Assert.Contains("<img src=\"/ig_common/Images/ig_tblPlus.gif\" border='0' onclick=\"igtbl_toggleRow('Grid','Gridr_3');\">", first.Html);
			Assert.Matches("<tr id='Gridrh_3' style='display:none;' hiddenRow='true'>.*?<table id='Gridt_3' bandNo='1'.*?<tr id='Gridr_3_0'.*?>Ord-4-1<", first.Html);
			Assert.Equal("", Script(first));
			Response expanded = PageHost.Post(first, "Grid", "Toggle:_3");
			Assert.Equal("[Expand 3]", Log(expanded));
			Assert.Equal("3", Open(expanded));
			Assert.Equal("\"Gridr_3\"", Script(expanded));
			Assert.Contains("<img src=\"/ig_common/Images/ig_tblMinus.gif\" border='0' onclick=\"igtbl_toggleRow('Grid','Gridr_3');\">", expanded.Html);
			Response collapsed = PageHost.Post(expanded, "Grid", "Toggle:_3");
			Assert.Equal("[Collapse 3]", Log(collapsed));
			Assert.Equal("", Open(collapsed));
			Assert.Equal("", Script(collapsed));
			// cancelled events leave the row as it was
			Assert.Equal("", Open(PageHost.Post(collapsed, "Grid", "Toggle:_3", "cancel", "1")));
			Response kept = PageHost.Post(expanded, "Grid", "Toggle:_3", "cancel", "1");
			Assert.Equal("[Collapse 3]", Log(kept));
			Assert.Equal("3", Open(kept));
		}

		[Fact]
		public void StateChangesExpandAndCollapseRows()
		{
			Response first = PageHost.Get("Expand.aspx");
			Response expanded = PageHost.Post(first, "", "", "Grid", State("ExpandedRows", "3"));
			Assert.Equal("[Expand 3]", Log(expanded));
			Assert.Equal("3", Open(expanded));
			Response both = PageHost.Post(expanded, "", "", "Grid", State("ExpandedRows", "1"));
			Assert.Equal("[Expand 1]", Log(both));
			Assert.Equal("1 3", Open(both));
			Assert.Equal("\"Gridr_1\",\"Gridr_3\"", Script(both));
			Response collapsed = PageHost.Post(both, "", "", "Grid", State("CollapsedRows", "3"));
			Assert.Equal("[Collapse 3]", Log(collapsed));
			Assert.Equal("1", Open(collapsed));
			// cancelled events revert
			Response notExpanded = PageHost.Post(collapsed, "", "", "Grid", State("ExpandedRows", "3"), "cancel", "1");
			Assert.Equal("[Expand 3]", Log(notExpanded));
			Assert.Equal("1", Open(notExpanded));
			Response notCollapsed = PageHost.Post(collapsed, "", "", "Grid", State("CollapsedRows", "1"), "cancel", "1");
			Assert.Equal("[Collapse 1]", Log(notCollapsed));
			Assert.Equal("1", Open(notCollapsed));
		}

		[Fact]
		public void ExpandAllAndRowToggle()
		{
			Response first = PageHost.Get("Expand.aspx");
			Response all = PageHost.Post(first, "", "", "all", "1");
			Assert.Equal("0 1 2 3 4 5", Open(all));
			Assert.Equal("", Log(all));
			Response none = PageHost.Post(all, "", "", "all", "0");
			Assert.Equal("", Open(none));
			Assert.Equal("2", Open(PageHost.Post(none, "", "", "toggle", "2")));
		}

		[Fact]
		public void ManualLoadsChildrenThroughDemandLoad()
		{
			Response first = PageHost.Get("ExpandManual.aspx");
			Assert.Equal("1-1 1-2", Orders(first));
			Assert.Contains("onclick=\"igtbl_toggleRow('Grid','Gridr_3');\"", first.Html);
			Response expanded = PageHost.Post(first, "Grid", "Toggle:_3");
			Assert.Equal("[Expand 3][DemandLoad 3]", Log(expanded));
			Assert.Equal("3", Open(expanded));
			Assert.Equal("1-1 1-2 4-1 4-2", Orders(expanded));
			// the state form loads the same way; rows that have children load nothing
			Response second = PageHost.Post(expanded, "", "", "Grid", State("ExpandedRows", "2", "0"));
			Assert.Equal("[Expand 2][DemandLoad 2][Expand 0]", Log(second));
			Assert.Equal("0 2 3", Open(second));
			Assert.Equal("1-1 1-2 3-1 3-2 4-1 4-2", Orders(second));
		}

		[Fact]
		public void AutomaticBindsOnlyTheExpandedRowsChildren()
		{
			Response first = PageHost.Get("ExpandAuto.aspx");
			Assert.Equal("[Bind]", Log(first));
			Assert.Equal("", Orders(first));
			Assert.Contains("onclick=\"igtbl_toggleRow('Grid','Gridr_3');\"", first.Html);
			Response expanded = PageHost.Post(first, "", "", "Grid", State("ExpandedRows", "3"));
			Assert.Equal("[Bind][Expand 3]", Log(expanded));
			Assert.Equal("3", Open(expanded));
			Assert.Equal("4-1 4-2", Orders(expanded));
			Response both = PageHost.Post(expanded, "", "", "Grid", State("ExpandedRows", "1"));
			Assert.Equal("[Bind][Expand 1]", Log(both));
			Assert.Equal("2-1 2-2 4-1 4-2", Orders(both));
			Response collapsed = PageHost.Post(both, "", "", "Grid", State("CollapsedRows", "3"));
			Assert.Equal("[Bind][Collapse 3]", Log(collapsed));
			Assert.Equal("2-1 2-2", Orders(collapsed));
		}
	}
}
