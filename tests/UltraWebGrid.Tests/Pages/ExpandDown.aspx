<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
	// The down-level form of the hierarchical grid: bound once to customers 1-6 with orders "Ord-i-1", "Ord-i-2".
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
		{
			c.Rows.Add(i, "Co-" + i);
			o.Rows.Add("Ord-" + i + "-1", i);
			o.Rows.Add("Ord-" + i + "-2", i);
		}
		ds.Relations.Add("CustomerOrders", c.Columns["CustomerID"], o.Columns["CustomerID"]);
		Grid.DataSource = ds;
		Grid.DataMember = "Customers";
		Grid.DataBind();
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" Browser="DownLevel">
	<DisplayLayout ViewType="Hierarchical" />
</igtbl:UltraWebGrid>
</form></body></html>
