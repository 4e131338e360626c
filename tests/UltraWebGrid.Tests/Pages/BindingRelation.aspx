<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// A DataSet (Orders first, so DataMember matters) with a Customers -> Orders relation, shown hierarchically,
	// given in the grid's InitializeDataSource event.
	int layouts, bands, rows;
	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e)
	{
		DataSet ds = new DataSet();
		DataTable o = ds.Tables.Add("Orders"), c = ds.Tables.Add("Customers");
		c.Columns.Add("CustomerID", typeof(int));
		c.Columns.Add("CompanyName");
		o.Columns.Add("OrderID", typeof(int));
		o.Columns.Add("CustomerID", typeof(int));
		o.Columns.Add("Amount", typeof(decimal));
		for (int i = 1; i <= 3; i++)
		{
			c.Rows.Add(i, "Company " + i);
			for (int j = 1; j <= i; j++)
				o.Rows.Add(i * 10 + j, i, i * j * 1.5m);
		}
		ds.Relations.Add("CustomerOrders", c.Columns["CustomerID"], o.Columns["CustomerID"]);
		Grid.DataSource = ds;
		Grid.DataMember = "Customers";
	}
	protected void Page_PreRender(object sender, EventArgs e)
	{
		Counts.Text = "layout=" + layouts + " band=" + bands + " row=" + rows;
	}
	protected void Grid_InitializeLayout(object sender, LayoutEventArgs e) { layouts++; }
	protected void Grid_InitializeBand(object sender, BandEventArgs e) { bands++; }
	protected void Grid_InitializeRow(object sender, RowEventArgs e) { rows++; }
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnInitializeDataSource="Grid_InitializeDataSource"
	OnInitializeLayout="Grid_InitializeLayout" OnInitializeBand="Grid_InitializeBand" OnInitializeRow="Grid_InitializeRow">
	<DisplayLayout ViewType="Hierarchical" />
</igtbl:UltraWebGrid>
<asp:Label ID="Counts" runat="server" EnableViewState="false" />
</form></body></html>
