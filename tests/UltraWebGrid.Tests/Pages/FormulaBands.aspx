<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Register TagPrefix="igcalc" Namespace="Infragistics.WebUI.UltraWebCalcManager" Assembly="Infragistics.WebUI.Stubs" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Customers (Discount 0.1 * i) and their orders (customer i has i orders of 100 * j), all rows expanded. The posted
	// fields "f0" and "f1" are the formulas of the column Test of band 0 and band 1.
	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e)
	{
		DataSet ds = new DataSet();
		DataTable c = ds.Tables.Add("Customers"), o = ds.Tables.Add("Orders");
		c.Columns.Add("CustomerID", typeof(int));
		c.Columns.Add("Discount", typeof(decimal));
		o.Columns.Add("OrderID", typeof(int));
		o.Columns.Add("CustomerID", typeof(int));
		o.Columns.Add("Amount", typeof(decimal));
		for (int i = 1; i <= 3; i++)
		{
			c.Rows.Add(i, i * 0.1m);
			for (int j = 1; j <= i; j++)
				o.Rows.Add(i * 10 + j, i, j * 100m);
		}
		ds.Relations.Add("CustomerOrders", c.Columns["CustomerID"], o.Columns["CustomerID"]);
		Grid.DataSource = ds;
		Grid.DataMember = "Customers";
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		if (Request.Form["f0"] != null)
			Grid.Bands[0].Columns.FromKey("Test").Formula = Request.Form["f0"];
		if (Request.Form["f1"] != null)
			Grid.Bands[1].Columns.FromKey("Test").Formula = Request.Form["f1"];
	}

	protected void Page_PreRender(object sender, EventArgs e) { Grid.ExpandAll(); }
</script>
<html><body><form runat="server">
<igcalc:UltraWebCalcManager ID="Calc1" runat="server" />
<igtbl:UltraWebGrid ID="Grid" runat="server" OnInitializeDataSource="Grid_InitializeDataSource">
	<DisplayLayout ViewType="Hierarchical" ColFootersVisibleDefault="Yes" />
	<Bands>
		<igtbl:UltraGridBand Key="Customers" BaseTableName="Customers">
			<Columns>
				<igtbl:UltraGridColumn Key="CustomerID" IsBound="True" BaseColumnName="CustomerID" DataType="System.Int32" />
				<igtbl:UltraGridColumn Key="Discount" IsBound="True" BaseColumnName="Discount" DataType="System.Decimal" />
				<igtbl:UltraGridColumn Key="Test" />
			</Columns>
		</igtbl:UltraGridBand>
		<igtbl:UltraGridBand Key="Orders" BaseTableName="Orders">
			<Columns>
				<igtbl:UltraGridColumn Key="OrderID" IsBound="True" BaseColumnName="OrderID" DataType="System.Int32" />
				<igtbl:UltraGridColumn Key="CustomerID" IsBound="True" BaseColumnName="CustomerID" DataType="System.Int32" />
				<igtbl:UltraGridColumn Key="Amount" IsBound="True" BaseColumnName="Amount" DataType="System.Decimal">
					<Footer Total="Formula" Formula="sum([Amount])" />
				</igtbl:UltraGridColumn>
				<igtbl:UltraGridColumn Key="Test" />
			</Columns>
		</igtbl:UltraGridBand>
	</Bands>
</igtbl:UltraWebGrid>
</form></body></html>
