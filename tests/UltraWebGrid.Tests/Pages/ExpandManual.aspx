<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// LoadOnDemand Manual: bound once to a DataSet of customers and their orders in which only customer 1's orders are
	// loaded; every customer row shows the expand image, and DemandLoad adds the orders of a customer when its row opens.
	protected void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			return;
		DataSet ds = new DataSet();
		DataTable c = ds.Tables.Add("Customers");
		c.Columns.Add("CustomerID", typeof(int));
		c.Columns.Add("CompanyName");
		DataTable o = ds.Tables.Add("Orders");
		o.Columns.Add("OrderID");
		o.Columns.Add("CustomerID", typeof(int));
		for (int i = 1; i <= 6; i++)
			c.Rows.Add(i, "Co-" + i);
		o.Rows.Add("Ord-1-1", 1);
		o.Rows.Add("Ord-1-2", 1);
		ds.Relations.Add("CustomerOrders", c.Columns["CustomerID"], o.Columns["CustomerID"]);
		Grid.DataSource = ds;
		Grid.DataMember = "Customers";
		Grid.DataBind();
	}

	protected void Grid_InitializeRow(object sender, RowEventArgs e)
	{
		if (e.Row.Band.Index == 0)
			e.Row.ShowExpand = true;
	}

	protected void Grid_DemandLoad(object sender, RowEventArgs e)
	{
		Log.Text += "[DemandLoad " + e.Row.Index + "]";
		int id = (int)e.Row.Cells[0].Value;
		e.Row.Rows.Add(new UltraGridRow(new object[] { "Ord-" + id + "-1", id }));
		e.Row.Rows.Add(new UltraGridRow(new object[] { "Ord-" + id + "-2", id }));
	}

	protected void Grid_ExpandRow(object sender, RowEventArgs e) { Log.Text += "[Expand " + e.Row.Index + "]"; }
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnInitializeRow="Grid_InitializeRow" OnDemandLoad="Grid_DemandLoad" OnExpandRow="Grid_ExpandRow">
	<DisplayLayout ViewType="Hierarchical" LoadOnDemand="Manual" />
</igtbl:UltraWebGrid>
<asp:Label ID="Log" runat="server" EnableViewState="false" />
</form></body></html>
