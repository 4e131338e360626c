<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Bound on the first request only: sorted by CustomerID descending, a column added in code with values, a selected row.
	protected void Page_Load(object sender, EventArgs e)
	{
		Posts.Text = IsPostBack ? "postback" : "first";
		if (IsPostBack)
			return;
		DataTable t = new DataTable("Customers");
		t.Columns.Add("CustomerID", typeof(int));
		t.Columns.Add("CompanyName");
		t.Columns.Add("City");
		t.PrimaryKey = new DataColumn[] { t.Columns[0] };
		string[] cities = { "Berlin", "London", "Madrid", "Paris" };
		for (int i = 1; i <= 20; i++)
			t.Rows.Add(i, "Company " + i, cities[i % 4]);
		G.DisplayLayout.SelectTypeRowDefault = SelectType.Single;
		G.DataSource = t;
		G.DataBind();
		UltraGridBand band = G.Bands[0];
		band.Columns.Add(new UltraGridColumn("Note", "Note", ColumnType.NotSet, null));
		foreach (UltraGridRow row in G.Rows)
			row.Cells.FromKey("Note").Value = "note " + row.Cells.FromKey("CustomerID").Value;
		UltraGridColumn id = band.Columns.FromKey("CustomerID");
		id.SortIndicator = SortIndicator.Descending;
		band.SortedColumns.Add(id);
		G.PerformGroupRows();
		G.Rows[2].Selected = true;
	}

	protected void Page_PreRender(object sender, EventArgs e)
	{
		UltraGridBand band = G.Bands[0];
		State.Text = "selected=" + G.DisplayLayout.SelectedRows.Count + ":" + G.DisplayLayout.SelectedRows[0].Cells.FromKey("CustomerID").Text
			+ " sorted=" + band.SortedColumns.Count + ":" + band.SortedColumns[0].Key + " " + band.SortedColumns[0].SortIndicator;
	}
</script>
<html><body><form runat="server">
<asp:Label ID="Posts" runat="server" />
<asp:Label ID="State" runat="server" EnableViewState="false" />
<!--G-->
<igtbl:UltraWebGrid ID="G" runat="server" />
<!--/G-->
</form></body></html>
