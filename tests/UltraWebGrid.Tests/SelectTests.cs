using System;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	public class SelectTests
	{
		// the grid's state field (PROTOCOL 2.2): escaped StateChange fragment, each Value escaped once more
		static string Changes(params string[] changes)
		{
			string s = "";
			for (int i = 0; i + 2 < changes.Length; i += 3)
				s += "<StateChange Type=\"" + changes[i] + "\" Level=\"" + changes[i + 1] + "\"" + (changes[i + 2] == null ? "" : " Value=\"" + Uri.EscapeDataString(changes[i + 2]) + "\"") + "></StateChange>";
			return Uri.EscapeDataString("<DisplayLayout><StateChanges>" + s + "</StateChanges></DisplayLayout>");
		}

		static string Events(Response page)
		{
			return Regex.Match(page.Html, "<span id=\"Events\">(.*?)</span>").Groups[1].Value;
		}

		static string State(Response page)
		{
			return Regex.Match(page.Html, "<span id=\"State\">(.*?)</span>").Groups[1].Value;
		}

		[Fact]
		public void Scratch()
		{
			Response page = PageHost.Get("Select.aspx");
			string o = "";
			Func<Response, string, Response> show = (r, n) => { o += n + ": " + Events(r) + "\n   " + State(r) + "\n"; return r; };
			Response a = show(PageHost.Post(page, "Grid", "SelectRow:_2"), "SelectRow");
			Response b = show(PageHost.Post(a, "", "", "Grid", Changes("SelectedRows", "1", "true", "SelectedRows", "3", "true", "ActiveRow", "3", null)), "rows");
			show(PageHost.Post(b, "", "", "Grid", Changes("SelectedRows", "4", "true"), "cancel", "SelectedRowsChange"), "rows cancelled");
			Response c = show(PageHost.Post(b, "", "", "Grid", Changes("SelectedCells", "1_1", "true", "SelectedCells", "2_2", "true", "ActiveCell", "2_2", null)), "cells");
			show(PageHost.Post(c, "", "", "Grid", Changes("ActiveCell", "4_1", null), "cancel", "ActiveCellChange"), "active cell cancelled");
			show(PageHost.Post(c, "", "", "Grid", Changes("ActiveRow", "5", null), "cancel", "ActiveRowChange"), "active row cancelled");
			Response d = show(PageHost.Post(c, "", "", "Grid", Changes("SelectedColumns", "0_1", "true")), "cols");
			show(PageHost.Post(d, "Grid", "Select:0_2"), "Select:");
			show(PageHost.Post(d, "Grid", "Select:0_2", "cancel", "SelectedColumnsChange"), "Select: cancelled");
			show(PageHost.Post(page, "Grid", "RowClick:Gridr_3"), "RowClick");
			show(PageHost.Post(page, "Grid", "RowDblClick:x\u00053"), "RowDblClick");
			show(PageHost.Post(page, "Grid", "CellClick:Gridrc_3_1"), "CellClick");
			show(PageHost.Post(page, "Grid", "CellDblClick:Gridrc_4_2"), "CellDblClick");
			show(PageHost.Post(page, "Grid", "HeaderClick:Gridc_0_1"), "HeaderClick");
			show(PageHost.Post(page, "Grid", "HeaderDblClick:Gridc_0_2"), "HeaderDblClick");
			show(PageHost.Post(page, "Grid", "CellButtonClick:Gridrc_2_3"), "CellButtonClick");
			show(PageHost.Post(page, "Grid", "CellButtonClick:x\u00054_3"), "CellButtonClick lvl");
			Response m = show(PageHost.Post(page, "", "", "Grid", Changes("ColumnMove", "0_0", "2")), "ColumnMove");
			show(PageHost.Post(page, "", "", "Grid", Changes("ColumnMove", "0_0", "2"), "cancel", "ColumnMove"), "ColumnMove cancelled");
			show(PageHost.Post(page, "", "", "Grid", Changes("ColumnMove", "0_2", "x:x:x:false:x:0")), "ColumnMove ref");
			show(PageHost.Post(page, "Grid", "GroupByDrop:move:0:0:true:x:2"), "GroupByDrop move");
			show(PageHost.Post(page, "", "", "Grid", Changes("ResizedColumns", "0_1", "150", "ResizedRows", "2", "40")), "resize");
			show(PageHost.Post(page, "", "", "Grid", Changes("ResizedColumns", "0_1", "150", "ResizedRows", "2", "40"), "cancel", "ColumnSizeChange"), "resize cancelled");
			Response f = show(PageHost.Post(page, "Grid", "Fix:0:1"), "Fix");
			show(PageHost.Post(f, "Grid", "Unfix:0:1"), "Unfix");
			Assert.True(false, o);
		}

		static string Id(Infragistics.WebUI.UltraWebGrid.UltraGridCell c) { return c == null ? "null" : c.Row.Index + "." + c.Column.Key; }

		[Fact]
		public void FindScratch()
		{
			System.Data.DataTable t = new System.Data.DataTable("T");
			t.Columns.Add("ID", typeof(int));
			t.Columns.Add("Name");
			t.Columns.Add("City");
			t.Columns.Add("Note");
			t.Rows.Add(0, "Alpha", "Berlin", "Bern");
			t.Rows.Add(1, "Bravo", "Bern", "x");
			t.Rows.Add(2, "Berta", "London", "Berlin");
			t.Rows.Add(3, "Delta", "Berlin", "-");
			t.Rows.Add(4, "Echo", "Bergen", "b");
			Infragistics.WebUI.UltraWebGrid.UltraWebGrid g = new Infragistics.WebUI.UltraWebGrid.UltraWebGrid("G");
			g.DataSource = t;
			g.DataBind();
			g.Rows[3].Hidden = true;
			g.Columns[3].Hidden = true;
			var city = g.Columns.FromKey("City");
			var band = g.Bands[0];
			string o = "col fwd ber: " + Id(city.Find("ber", false, false));
			for (int i = 0; i < 4; i++) o += " " + Id(city.FindNext());
			o += "\ncol exact berlin: " + Id(city.Find("berlin", false, true)) + " " + Id(city.FindNext());
			var name = g.Columns.FromKey("Name");
			o += "\ncol bck b: " + Id(name.Find("b", true, false));
			for (int i = 0; i < 3; i++) o += " " + Id(name.FindNext());
			o += "\nband fwd ber: " + Id(band.Find("ber", false, false));
			for (int i = 0; i < 5; i++) o += " " + Id(band.FindNext());
			o += "\nband bck exact bern: " + Id(band.Find("bern", true, true));
			for (int i = 0; i < 2; i++) o += " " + Id(band.FindNext());
			o += "\nband bck ber: " + Id(band.Find("ber", true, false));
			for (int i = 0; i < 5; i++) o += " " + Id(band.FindNext());
			o += "\nrow2 ber: " + Id(g.Rows[2].Find("ber", false, false)) + " " + Id(g.Rows[2].FindNext());
			o += "\nrow0 bck b: " + Id(g.Rows[0].Find("b", true, false)) + " " + Id(g.Rows[0].FindNext());
			Assert.True(false, o);
		}
	}
}
