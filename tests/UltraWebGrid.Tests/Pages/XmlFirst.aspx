<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// The example's customers and orders for the XML browser level, bound on the first request.
	protected void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			return;
		DataSet ds = new DataSet();
		DataTable c = ds.Tables.Add("Customers"), o = ds.Tables.Add("Orders");
		c.Columns.Add("CustomerID", typeof(int));
		c.Columns.Add("CompanyName");
		c.Columns.Add("City");
		o.Columns.Add("OrderID", typeof(int));
		o.Columns.Add("CustomerID", typeof(int));
		o.Columns.Add("Amount", typeof(decimal));
		string[] cities = { "Berlin", "London", "Madrid", "Paris", "Rome" };
		for (int i = 1; i <= 20; i++)
		{
			c.Rows.Add(i, "Company " + i, cities[i % 5]);
			for (int j = 1; j <= i % 3 + 1; j++)
				o.Rows.Add(i * 10 + j, i, i * j * 10m);
		}
		ds.Relations.Add("CustomerOrders", c.Columns["CustomerID"], o.Columns["CustomerID"]);
		Grid.DataSource = ds;
		Grid.DataMember = "Customers";
		Grid.DataBind();
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" Browser="Xml">
	<DisplayLayout ViewType="Hierarchical" />
</igtbl:UltraWebGrid>
</form></body></html>
