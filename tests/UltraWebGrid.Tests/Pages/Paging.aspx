<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Bound on the first request only; rows come back from view state and are paged, sorted and grouped in memory.
	// The posted field "cancel" cancels the grid's events, "to" sets the page PageIndexChanged goes to; the events are
	// written to the Events label.
	protected void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			return;
		DataTable t = new DataTable("Customers");
		t.Columns.Add("CustomerID", typeof(int));
		t.Columns.Add("CompanyName");
		t.Columns.Add("City");
		t.PrimaryKey = new DataColumn[] { t.Columns[0] };
		string[] cities = { "Berlin", "London", "Madrid", "Paris" };
		for (int i = 1; i <= 20; i++)
			t.Rows.Add(i, "Co-" + i.ToString("00"), cities[i % 4]);
		Grid.DataSource = t;
		Grid.DataBind();
	}

	bool Log(string line)
	{
		Events.Text += "[" + line + "]";
		return Request.Form["cancel"] == "1";
	}

	protected void Grid_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
	{
		e.Cancel = Log("Page " + e.OldPageIndex + ">" + e.NewPageIndex);
		if (Request.Form["to"] != null)
			e.NewPageIndex = int.Parse(Request.Form["to"]);
	}
	protected void Grid_SortColumn(object sender, SortColumnEventArgs e) { e.Cancel = Log("Sort " + e.BandNo + "_" + e.ColumnNo + (e.ShiftKey ? " shift" : "")); }
	protected void Grid_GroupColumn(object sender, ColumnEventArgs e) { e.Cancel = Log("Group " + e.Column.Key); }
	protected void Grid_UnGroupColumn(object sender, ColumnEventArgs e) { e.Cancel = Log("UnGroup " + e.Column.Key); }
	protected void Grid_InitializeGroupByRow(object sender, RowEventArgs e) { Log("GroupByRow " + ((GroupByRow)e.Row).Value + " " + e.Row.Rows.Count); }
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnPageIndexChanged="Grid_PageIndexChanged" OnSortColumn="Grid_SortColumn"
	OnGroupColumn="Grid_GroupColumn" OnUnGroupColumn="Grid_UnGroupColumn" OnInitializeGroupByRow="Grid_InitializeGroupByRow">
	<DisplayLayout ViewType="OutlookGroupBy" AllowSortingDefault="Yes" HeaderClickActionDefault="SortMulti" EnableInternalRowsManagement="True"
		GroupByRowDescriptionMaskDefault="[caption]=[value] ([count] rows, sum [sum:CustomerID])">
		<Pager AllowPaging="True" PageSize="8" />
	</DisplayLayout>
</igtbl:UltraWebGrid>
<p><asp:Label ID="Events" runat="server" EnableViewState="false" /></p>
</form></body></html>
