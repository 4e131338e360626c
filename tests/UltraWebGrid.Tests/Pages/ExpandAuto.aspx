<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// LoadOnDemand Automatic: InitializeDataSource hands the grid a DataSet of customers and their orders (customer i has
	// orders "Ord-i-1", "Ord-i-2") at every binding: the grid binds itself on the first request and again when a row
	// opens, and fills only the children of expanded rows.
	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e)
	{
		DataSet ds = new DataSet();
		DataTable c = ds.Tables.Add("Customers");
		c.Columns.Add("CustomerID", typeof(int));
		c.Columns.Add("CompanyName");
		DataTable o = ds.Tables.Add("Orders");
		o.Columns.Add("OrderID");
		o.Columns.Add("CustomerID", typeof(int));
		for (int i = 1; i <= 6; i++)
		{
			c.Rows.Add(i, "Co-" + i);
			o.Rows.Add("Ord-" + i + "-1", i);
			o.Rows.Add("Ord-" + i + "-2", i);
		}
		ds.Relations.Add("CustomerOrders", c.Columns["CustomerID"], o.Columns["CustomerID"]);
		Grid.DataSource = ds;
		Grid.DataMember = "Customers";
		Log.Text += "[Bind]";
	}

	protected void Grid_ExpandRow(object sender, RowEventArgs e) { Log.Text += "[Expand " + e.Row.Index + "]"; }
	protected void Grid_CollapseRow(object sender, RowEventArgs e) { Log.Text += "[Collapse " + e.Row.Index + "]"; }
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnInitializeDataSource="Grid_InitializeDataSource" OnExpandRow="Grid_ExpandRow" OnCollapseRow="Grid_CollapseRow">
	<DisplayLayout ViewType="Hierarchical" LoadOnDemand="Automatic" />
</igtbl:UltraWebGrid>
<asp:Label ID="Log" runat="server" EnableViewState="false" />
</form></body></html>
