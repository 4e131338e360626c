<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// A list of objects whose list-typed property Orders gives the child band.
	public class Order
	{
		public int OrderID { get; set; }
		public decimal Amount { get; set; }
	}
	public class Customer
	{
		public int CustomerID { get; set; }
		public string CompanyName { get; set; }
		public List<Order> Orders { get; set; }
	}
	int layouts, bands, rows;
	protected void Page_Load(object sender, EventArgs e)
	{
		List<Customer> list = new List<Customer>();
		for (int i = 1; i <= 3; i++)
		{
			Customer c = new Customer { CustomerID = i, CompanyName = "Company " + i, Orders = new List<Order>() };
			for (int j = 1; j <= i; j++)
				c.Orders.Add(new Order { OrderID = i * 10 + j, Amount = i * j * 1.5m });
			list.Add(c);
		}
		Grid.DataSource = list;
		Grid.DataBind();
		Counts.Text = "layout=" + layouts + " band=" + bands + " row=" + rows;
	}
	protected void Grid_InitializeLayout(object sender, LayoutEventArgs e) { layouts++; }
	protected void Grid_InitializeBand(object sender, BandEventArgs e) { bands++; }
	protected void Grid_InitializeRow(object sender, RowEventArgs e) { rows++; }
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server"
	OnInitializeLayout="Grid_InitializeLayout" OnInitializeBand="Grid_InitializeBand" OnInitializeRow="Grid_InitializeRow">
	<DisplayLayout ViewType="Hierarchical" />
</igtbl:UltraWebGrid>
<asp:Label ID="Counts" runat="server" EnableViewState="false" />
</form></body></html>
