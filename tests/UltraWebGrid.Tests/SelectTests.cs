using System;
using System.Data;
using System.Text.RegularExpressions;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;

namespace UltraWebGrid.Tests
{
	public class SelectTests
	{
		// the grid's state field: escaped StateChange fragment, each Value escaped once more
		static string Changes(params string[] changes)
		{
			string s = "";
			for (int i = 0; i + 2 < changes.Length; i += 3)
				s += "<StateChange Type=\"" + changes[i] + "\" Level=\"" + changes[i + 1] + "\"" + (changes[i + 2] == null ? "" : " Value=\"" + Uri.EscapeDataString(changes[i + 2]) + "\"") + "></StateChange>";
			return Uri.EscapeDataString("<DisplayLayout><StateChanges>" + s + "</StateChanges></DisplayLayout>");
		}

		// the page's event log ("Name:object|" per event) and its view of the model after the events
		static string Events(Response page)
		{
			return Regex.Match(page.Html, "<span id=\"Events\">(.*?)</span>").Groups[1].Value.Replace("&gt;", ">");
		}

		static string State(Response page)
		{
			return Regex.Match(page.Html, "<span id=\"State\">(.*?)</span>").Groups[1].Value;
		}

		// the startup script's selected rows, selected cells, active cell, active row and selected columns
		static string Script(Response page)
		{
			Match m = Regex.Match(page.Html, @"XmlGridProps = \[[^\[]*\[[^\]]*\],(\[[^\]]*\]),(\[[^\]]*\]),(""[^""]*""),(""[^""]*""),.*,(\[[^\]]*\])\];");
			return m.Groups[1].Value + m.Groups[2].Value + m.Groups[3].Value + m.Groups[4].Value + m.Groups[5].Value;
		}

		[Fact]
		public void SelectionAndActivationFollowThePostAndCancelRestores()
		{
			Response page = PageHost.Get("Select.aspx");
			Response row = PageHost.Post(page, "Grid", "SelectRow:_2");
			Assert.Equal("SelectedRowsChange:r2|", Events(row));
			Assert.StartsWith("rows=r2, cells= cols= active=r2/-", State(row));
			Assert.Equal("[\"Gridr_2\"][]\"\"\"Gridr_2\"[]", Script(row));
			Assert.Contains("<tr id='Gridr_2' selected='true'", row.Html);
			Assert.Contains(".Grid-sic{ background-color:Navy;}", row.Html);
			Assert.Contains("[true,\"#FF0000\",\"Dashed\",\"1px\",", row.Html);
			// the client sends the whole selection; the old one is dropped
			Response rows = PageHost.Post(row, "", "", "Grid", Changes("SelectedRows", "1", "true", "SelectedRows", "3", "true", "ActiveRow", "3", null));
			Assert.Equal("ActiveRowChange:r3|SelectedRowsChange:r1r3|", Events(rows));
			Assert.Equal("[\"Gridr_1\",\"Gridr_3\"][]\"\"\"Gridr_3\"[]", Script(rows));
			Response kept = PageHost.Post(rows, "", "", "Grid", Changes("SelectedRows", "4", "true", "ActiveRow", "4", null), "cancel", "SelectedRowsChange");
			Assert.Equal("ActiveRowChange:r4|SelectedRowsChange:r4|", Events(kept));
			Assert.StartsWith("rows=r1,r3, cells= cols= active=r4/-", State(kept));
			// cells and the active cell
			Response cells = PageHost.Post(rows, "", "", "Grid", Changes("SelectedCells", "1_1", "true", "SelectedCells", "2_2", "true", "ActiveCell", "2_2", null));
			Assert.Equal("ActiveCellChange:c2.City|ActiveRowChange:r2|SelectedCellsChange:c1.CompanyNamec2.City|SelectedRowsChange:|", Events(cells));
			Assert.StartsWith("rows= cells=c1.CompanyName,c2.City, cols= active=r2/c2.City", State(cells));
			Assert.Equal("[][\"Gridrc_1_1\",\"Gridrc_2_2\"]\"Gridrc_2_2\"\"Gridr_2\"[]", Script(cells));
			Response cellKept = PageHost.Post(cells, "", "", "Grid", Changes("SelectedCells", "1_1", "true", "ActiveCell", "4_1", null), "cancel", "ActiveCellChange");
			Assert.Equal("ActiveCellChange:c4.CompanyName|SelectedCellsChange:c1.CompanyName|", Events(cellKept));
			Assert.StartsWith("rows= cells=c1.CompanyName, cols= active=r2/c2.City", State(cellKept));
			Response rowKept = PageHost.Post(cells, "", "", "Grid", Changes("SelectedCells", "1_1", "true", "SelectedCells", "2_2", "true", "ActiveRow", "5", null), "cancel", "ActiveRowChange");
			Assert.Equal("ActiveCellChange:-|ActiveRowChange:r5|SelectedCellsChange:c1.CompanyNamec2.City|", Events(rowKept));
			Assert.StartsWith("rows= cells=c1.CompanyName,c2.City, cols= active=r2/c2.City", State(rowKept));
			// columns, by state change and by the Select: command
			Response cols = PageHost.Post(cells, "", "", "Grid", Changes("SelectedColumns", "0_1", "true"));
			Assert.Equal("SelectedColumnsChange:CompanyName|SelectedCellsChange:|", Events(cols));
			Assert.EndsWith("[\"Gridc_0_1\"]", Script(cols));
			Response colKept = PageHost.Post(cols, "", "", "Grid", Changes("SelectedColumns", "0_2", "true"), "cancel", "SelectedColumnsChange");
			Assert.Equal("SelectedColumnsChange:City|", Events(colKept));
			Assert.StartsWith("rows= cells= cols=CompanyName,", State(colKept));
			Response select = PageHost.Post(cols, "Grid", "Select:0_2");
			Assert.Equal("SelectedColumnsChange:City|", Events(select));
			Assert.StartsWith("rows= cells= cols=City, active=r2/c2.City", State(select));
			// a post without changes keeps the selection from view state
			Response again = PageHost.Post(select, "", "");
			Assert.Equal("", Events(again));
			Assert.Equal(State(select), State(again));
			// the posted scroll position comes back in the state field
			Response scrolled = PageHost.Post(select, "", "", "Grid", Changes("ScrollLeft", "0", "25", "ScrollTop", "0", "40"));
			Assert.Contains("%3CScrollLeft%20value%3D%2225%22%3E%3C/ScrollLeft%3E%3CScrollTop%20value%3D%2240%22%3E", scrolled.Html);
		}

		[Fact]
		public void ClicksAndCellButtonsRaiseTheirEventsWithTheirObject()
		{
			Response page = PageHost.Get("Select.aspx");
			Assert.Contains("<td id='Gridrc_1_3' onmousedown='return igtbl_cancelEvent(event);'><div class='Grid-cds'><div class='Grid-cdf-0-3'><nobr><input type=button style=\"width:100%;height:100%;\" value=\"Open 1\" onclick=\"igtbl_colButtonClick(event,'Grid');\"", page.Html);
			Assert.Equal("Click:r3--|", Events(PageHost.Post(page, "Grid", "RowClick:Gridr_3")));
			Assert.Equal("DblClick:r1--|", Events(PageHost.Post(page, "Grid", "RowDblClick:Gridr_0\u00051")));
			Assert.Equal("Click:--c3.CompanyName|", Events(PageHost.Post(page, "Grid", "CellClick:Gridrc_3_1")));
			Assert.Equal("DblClick:--c4.City|", Events(PageHost.Post(page, "Grid", "CellDblClick:Gridrc_0_0\u00054_2")));
			Assert.Equal("Click:-CompanyName-|", Events(PageHost.Post(page, "Grid", "HeaderClick:Gridc_0_1")));
			Assert.Equal("DblClick:-City-|", Events(PageHost.Post(page, "Grid", "HeaderDblClick:Gridc_0_2")));
			Assert.Equal("ClickCellButton:c2.Go|", Events(PageHost.Post(page, "Grid", "CellButtonClick:Gridrc_2_3")));
			Assert.Equal("ClickCellButton:c4.Go|", Events(PageHost.Post(page, "Grid", "CellButtonClick:Gridrc_0_3\u00054_3")));
			// an id that is not a cell's is ignored
			Assert.Equal("", Events(PageHost.Post(page, "Grid", "CellButtonClick:Gridr_2")));
			Assert.StartsWith("rows= cells= cols= active=-/-", State(PageHost.Post(page, "Grid", "CellClick:Gridrc_3_1")));
		}

		[Fact]
		public void ColumnsMoveResizeAndFixRowsResize()
		{
			Response page = PageHost.Get("Select.aspx");
			Response moved = PageHost.Post(page, "", "", "Grid", Changes("ColumnMove", "0_0", "2"));
			Assert.Equal("ColumnMove:CustomerID>2|", Events(moved));
			Assert.Contains("order=CompanyName,City,CustomerID,Go,", State(moved));
			Assert.True(moved.Html.IndexOf(">Co-0<") < moved.Html.IndexOf(">City 0<") && moved.Html.IndexOf(">City 0<") < moved.Html.IndexOf("><nobr>0</nobr><"));
			Assert.Contains("order=CompanyName,City,CustomerID,Go,", State(PageHost.Post(moved, "", "")));
			Response back = PageHost.Post(page, "", "", "Grid", Changes("ColumnMove", "0_0", "2"), "cancel", "ColumnMove");
			Assert.Equal("ColumnMove:CustomerID>2|", Events(back));
			Assert.Contains("order=CustomerID,CompanyName,City,Go,", State(back));
			// dropped beside a reference column: x:x:x:<dropRight>:x:<refIndex>, and the GroupByDrop:move command
			Assert.Contains("order=CustomerID,City,CompanyName,Go,", State(PageHost.Post(page, "", "", "Grid", Changes("ColumnMove", "0_2", "x:x:x:false:x:0"))));
			Response drop = PageHost.Post(page, "Grid", "GroupByDrop:move:0:0:true:x:2");
			Assert.Equal("ColumnMove:CustomerID>1|", Events(drop));
			Assert.Contains("order=CompanyName,CustomerID,City,Go,", State(drop));
			// sizes
			Response sized = PageHost.Post(page, "", "", "Grid", Changes("ResizedColumns", "0_1", "150", "ResizedRows", "2", "40"));
			Assert.Equal("ColumnSizeChange:CompanyName>150px|RowSizeChange:r2>40px|", Events(sized));
			Assert.Contains("order=CustomerID,CompanyName@150px,City,Go, heights=r2@40px,", State(sized));
			Assert.Contains("<col width='150px'>", sized.Html);
			Assert.Contains("<tr id='Gridr_2' style='height:40px;'", sized.Html);
			Assert.Contains("heights=r2@40px,", State(PageHost.Post(sized, "", "")));
			Response unsized = PageHost.Post(sized, "", "", "Grid", Changes("ResizedColumns", "0_1", "90", "ResizedRows", "2", "60"), "cancel", "RowSizeChange");
			Assert.Contains("order=CustomerID,CompanyName@90px,City,Go, heights=r2@40px,", State(unsized));
			// fixing moves the column to the fixed ones on the left: no scrolling div, the "on" indicator
			Response fixd = PageHost.Post(page, "Grid", "Fix:0:2");
			Assert.Contains("order=City#,CustomerID,CompanyName,Go,", State(fixd));
			Assert.Contains("<th id='Gridc_0_0' columnNo='0' class='Grid-hc'><nobr>Town</nobr> <img src='/ig_common/Images/ig_tblFixedOn.gif'", fixd.Html);
			Assert.Contains("<th id='Gridc_0_1' columnNo='1'><div class='Grid-cds'><div class='Grid-hc Grid-hdf-0-1'><nobr>ID</nobr> <img src='/ig_common/Images/ig_tblFixedOff.gif'", fixd.Html);
			Assert.Contains("<td id='Gridrc_0_0'><nobr>City 0</nobr>", fixd.Html);
			Response two = PageHost.Post(fixd, "Grid", "Fix:0:3");
			Assert.Contains("order=City#,Go#,CustomerID,CompanyName,", State(two));
			Response unfixed = PageHost.Post(two, "Grid", "Unfix:0:0");
			Assert.Contains("order=Go#,City,CustomerID,CompanyName,", State(unfixed));
		}

		static string Id(UltraGridCell cell)
		{
			return cell == null ? "null" : cell.Row.Index + "." + cell.Column.Key;
		}

		[Fact]
		public void FindWalksTheMatchingVisibleCells()
		{
			DataTable t = new DataTable("T");
			t.Columns.Add("ID", typeof(int));
			t.Columns.Add("Name");
			t.Columns.Add("City");
			t.Columns.Add("Note");
			t.Rows.Add(0, "Alpha", "Berlin", "Bern");
			t.Rows.Add(1, "Bravo", "Bern", "x");
			t.Rows.Add(2, "Berta", "London", "Berlin");
			t.Rows.Add(3, "Delta", "Berlin", "-");
			t.Rows.Add(4, "Echo", "Bergen", "b");
			Infragistics.WebUI.UltraWebGrid.UltraWebGrid grid = new Infragistics.WebUI.UltraWebGrid.UltraWebGrid("G");
			grid.DataSource = t;
			grid.DataBind();
			grid.Rows[3].Hidden = true;
			grid.Columns.FromKey("Note").Hidden = true;
			UltraGridColumn city = grid.Columns.FromKey("City");
			UltraGridBand band = grid.Bands[0];

			Assert.Equal("0.City 1.City 4.City null", Id(city.Find("BER", false, false)) + " " + Id(city.FindNext()) + " " + Id(city.FindNext()) + " " + Id(city.FindNext()));
			Assert.Equal("0.City null", Id(city.Find("berlin", false, true)) + " " + Id(city.FindNext()));
			Assert.Equal("4.City 1.City 0.City null", Id(city.Find("ber", true, false)) + " " + Id(city.FindNext()) + " " + Id(city.FindNext()) + " " + Id(city.FindNext()));
			Assert.Equal("0.City 1.City 2.Name 4.City null", Id(band.Find("ber", false, false)) + " " + Id(band.FindNext()) + " " + Id(band.FindNext()) + " " + Id(band.FindNext()) + " " + Id(band.FindNext()));
			Assert.Equal("4.City 2.Name 1.City 0.City null", Id(band.Find("ber", true, false)) + " " + Id(band.FindNext()) + " " + Id(band.FindNext()) + " " + Id(band.FindNext()) + " " + Id(band.FindNext()));
			Assert.Equal("1.City null", Id(band.Find("bern", true, true)) + " " + Id(band.FindNext()));
			Assert.Equal("2.Name null", Id(grid.Rows[2].Find("ber", false, false)) + " " + Id(grid.Rows[2].FindNext()));
			Assert.Equal("0.City null 0.ID", Id(grid.Rows[0].Find("b", true, false)) + " " + Id(grid.Rows[0].FindNext()) + " " + Id(grid.Rows[0].FindNext("0", false, true)));
			// after null the search starts again from the first match
			Assert.Equal("0.City", Id(band.FindNext("ber", false, false)));
		}
	}
}
