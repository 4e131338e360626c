<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Bound by the grid through InitializeDataSource whenever it needs rows; without EnableInternalRowsManagement
	// the grid keeps only the rows of the current page (of the DataView sorted by the grid's sorted columns).
	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e)
	{
		DataTable t = new DataTable("Customers");
		t.Columns.Add("CustomerID", typeof(int));
		t.Columns.Add("CompanyName");
		t.Columns.Add("City");
		t.PrimaryKey = new DataColumn[] { t.Columns[0] };
		string[] cities = { "Berlin", "London", "Madrid", "Paris" };
		for (int i = 1; i <= 20; i++)
			t.Rows.Add(i, "Co-" + i.ToString("00"), cities[i % 4]);
		Grid.DataSource = t;
		Events.Text += "[Bind]";
	}

	protected void Grid_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e) { Events.Text += "[Page " + e.OldPageIndex + ">" + e.NewPageIndex + "]"; }
	protected void Grid_SortColumn(object sender, SortColumnEventArgs e) { Events.Text += "[Sort " + e.BandNo + "_" + e.ColumnNo + "]"; }
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnInitializeDataSource="Grid_InitializeDataSource"
	OnPageIndexChanged="Grid_PageIndexChanged" OnSortColumn="Grid_SortColumn">
	<DisplayLayout AllowSortingDefault="Yes" HeaderClickActionDefault="SortSingle">
		<Pager AllowPaging="True" PageSize="8" />
	</DisplayLayout>
</igtbl:UltraWebGrid>
<p><asp:Label ID="Events" runat="server" EnableViewState="false" /></p>
</form></body></html>
