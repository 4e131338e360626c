<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Bound on the first request only (rows ride in view state). Each event is logged in "Log" as "Name:object" and
	// cancelled when the posted field "cancel" names it; "State" shows the grid's model after the events.
	protected void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			return;
		DataTable t = new DataTable("Customers");
		t.Columns.Add("CustomerID", typeof(int));
		t.Columns.Add("CompanyName");
		t.Columns.Add("City");
		for (int i = 0; i < 6; i++)
			t.Rows.Add(i, "Co-" + i, "City " + i);
		Grid.DataSource = t;
		Grid.DataBind();
	}

	bool Log(string name, string text)
	{
		Events.Text += name + ":" + text + "|";
		return Request.Form["cancel"] == name;
	}

	static string Id(UltraGridRow r) { return r == null ? "-" : "r" + r.Index; }
	static string Id(UltraGridCell c) { return c == null ? "-" : "c" + c.Row.Index + "." + c.Column.Key; }
	static string Id(UltraGridColumn c) { return c == null ? "-" : c.Key; }

	protected void Page_PreRender(object sender, EventArgs e)
	{
		string s = "rows=";
		foreach (UltraGridRow r in Grid.Rows)
			if (r.Selected) s += Id(r) + ",";
		s += " cells=";
		foreach (UltraGridRow r in Grid.Rows)
			foreach (UltraGridCell c in r.Cells)
				if (c.Selected) s += Id(c) + ",";
		s += " cols=";
		foreach (UltraGridColumn c in Grid.Columns)
			if (c.Selected) s += Id(c) + ",";
		s += " active=" + Id(Grid.DisplayLayout.ActiveRow) + "/" + Id(Grid.DisplayLayout.ActiveCell) + " order=";
		foreach (UltraGridColumn c in Grid.Columns)
			s += c.Key + (c.Width.IsEmpty ? "" : "@" + c.Width) + (c.Header.Fixed ? "#" : "") + ",";
		s += " heights=";
		foreach (UltraGridRow r in Grid.Rows)
			if (!r.Height.IsEmpty) s += Id(r) + "@" + r.Height + ",";
		State.Text = s;
	}

	protected void Grid_SelectedRowsChange(object sender, SelectedRowsEventArgs e)
	{
		string s = "";
		foreach (UltraGridRow r in e.SelectedRows) s += Id(r);
		e.Cancel = Log("SelectedRowsChange", s);
	}
	protected void Grid_SelectedCellsChange(object sender, SelectedCellsEventArgs e)
	{
		string s = "";
		foreach (UltraGridCell c in e.SelectedCells) s += Id(c);
		e.Cancel = Log("SelectedCellsChange", s);
	}
	protected void Grid_SelectedColumnsChange(object sender, SelectedColumnsEventArgs e)
	{
		string s = "";
		foreach (UltraGridColumn c in e.SelectedColumns) s += Id(c);
		e.Cancel = Log("SelectedColumnsChange", s);
	}
	protected void Grid_ActiveRowChange(object sender, RowEventArgs e) { e.Cancel = Log("ActiveRowChange", Id(e.Row)); }
	protected void Grid_ActiveCellChange(object sender, CellEventArgs e) { e.Cancel = Log("ActiveCellChange", Id(e.Cell)); }
	protected void Grid_Click(object sender, ClickEventArgs e) { Log("Click", Id(e.Row) + Id(e.Column) + Id(e.Cell)); }
	protected void Grid_DblClick(object sender, ClickEventArgs e) { Log("DblClick", Id(e.Row) + Id(e.Column) + Id(e.Cell)); }
	protected void Grid_InitializeRow(object sender, RowEventArgs e) { e.Row.Cells.FromKey("Go").Value = "Open " + e.Row.Index; }
	protected void Grid_ClickCellButton(object sender, CellEventArgs e) { Log("ClickCellButton", Id(e.Cell)); }
	protected void Grid_ColumnMove(object sender, ColumnEventArgs e) { e.Cancel = Log("ColumnMove", Id(e.Column) + ">" + e.Data); }
	protected void Grid_ColumnSizeChange(object sender, ColumnEventArgs e) { e.Cancel = Log("ColumnSizeChange", Id(e.Column) + ">" + e.Data); }
	protected void Grid_RowSizeChange(object sender, RowEventArgs e) { e.Cancel = Log("RowSizeChange", Id(e.Row) + ">" + e.Row.Height); }
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnSelectedRowsChange="Grid_SelectedRowsChange" OnSelectedCellsChange="Grid_SelectedCellsChange"
	OnSelectedColumnsChange="Grid_SelectedColumnsChange" OnActiveRowChange="Grid_ActiveRowChange" OnActiveCellChange="Grid_ActiveCellChange"
	OnClick="Grid_Click" OnDblClick="Grid_DblClick" OnClickCellButton="Grid_ClickCellButton" OnColumnMove="Grid_ColumnMove"
	OnColumnSizeChange="Grid_ColumnSizeChange" OnRowSizeChange="Grid_RowSizeChange" OnInitializeRow="Grid_InitializeRow">
	<DisplayLayout SelectTypeRowDefault="Extended" SelectTypeCellDefault="Extended" SelectTypeColDefault="Extended"
		AllowColSizingDefault="Free" RowSizingDefault="Free" AllowColumnMovingDefault="OnServer" UseFixedHeaders="True" FixedHeaderIndicatorDefault="Button">
		<ActivationObject BorderColor="Red" BorderStyle="Dashed" />
		<SelectedRowStyleDefault BackColor="Navy" />
	</DisplayLayout>
	<Bands>
		<igtbl:UltraGridBand Key="Customers" BaseTableName="Customers">
			<Columns>
				<igtbl:UltraGridColumn Key="CustomerID" HeaderText="ID" BaseColumnName="CustomerID" IsBound="True" DataType="System.Int32" />
				<igtbl:UltraGridColumn Key="CompanyName" HeaderText="Company" BaseColumnName="CompanyName" IsBound="True" />
				<igtbl:UltraGridColumn Key="City" HeaderText="Town" BaseColumnName="City" IsBound="True" />
				<igtbl:UltraGridColumn Key="Go" HeaderText="Act" Type="Button" CellButtonDisplay="Always" />
			</Columns>
		</igtbl:UltraGridBand>
	</Bands>
</igtbl:UltraWebGrid>
<p><asp:Label ID="Events" runat="server" EnableViewState="false" /></p>
<p><asp:Label ID="State" runat="server" EnableViewState="false" /></p>
</form></body></html>
