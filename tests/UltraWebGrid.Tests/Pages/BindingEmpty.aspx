<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
	protected void Page_Load(object sender, EventArgs e)
	{
		DataSet ds = new DataSet();
		DataTable c = ds.Tables.Add("Customers"), o = ds.Tables.Add("Orders");
		c.Columns.Add("CustomerID", typeof(int));
		o.Columns.Add("OrderID", typeof(int));
		o.Columns.Add("CustomerID", typeof(int));
		ds.Relations.Add("CustomerOrders", c.Columns["CustomerID"], o.Columns["CustomerID"]);
		Grid.DataSource = new DataView(c);
		Grid.DataBind();
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server"><DisplayLayout ViewType="Hierarchical" /></igtbl:UltraWebGrid>
</form></body></html>
