<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Footers of each summary kind over six rows (one of them with empty cells). A posted "total" sets the summary of
	// every column from Qty on; a posted "group" groups the rows by City (and, when it is "2", then by Paid).
	// A posted "stationary" makes the footer stationary. InitializeFooter puts the number of rows in the ID footer of each grouped rows collection.
	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e)
	{
		DataTable t = new DataTable("Items");
		t.Columns.Add("ID", typeof(int));
		t.Columns.Add("City");
		t.Columns.Add("Qty", typeof(int));
		t.Columns.Add("Price", typeof(decimal));
		t.Columns.Add("Rate", typeof(double));
		t.Columns.Add("Shipped", typeof(DateTime));
		t.Columns.Add("Paid", typeof(bool));
		t.Columns.Add("Note");
		for (int i = 1; i <= 5; i++)
			t.Rows.Add(i, i % 2 == 0 ? "Berlin" : "Paris", i * 10, i * 1.25m, 0.5 * i, new DateTime(2004, 1, i), i % 2 == 1, (i * 1.5).ToString(System.Globalization.CultureInfo.InvariantCulture));
		t.Rows.Add(6, "Paris", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
		Grid.DataSource = t;
	}

	protected void Grid_InitializeFooter(object sender, FooterEventArgs e)
	{
		if (e.Rows.Owner is GroupByRow)
			e.Rows.SetFooterText(0, "n=" + e.Rows.Count);
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		if (Request.Form["total"] != null)
			for (int i = 2; i < Grid.Columns.Count; i++)
				Grid.Columns[i].FooterTotal = (SummaryInfo)Enum.Parse(typeof(SummaryInfo), Request.Form["total"]);
		if (Request.Form["stationary"] != null)
			Grid.DisplayLayout.StationaryMargins = StationaryMargins.Footer;
		if (Request.Form["group"] != null)
			Grid.Columns.FromKey("City").IsGroupByColumn = true;
		if (Request.Form["group"] == "2")
			Grid.Columns.FromKey("Paid").IsGroupByColumn = true;
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnInitializeDataSource="Grid_InitializeDataSource" OnInitializeFooter="Grid_InitializeFooter">
	<DisplayLayout ViewType="OutlookGroupBy" ColFootersVisibleDefault="Yes" AutoGenerateColumns="False" />
	<Bands>
		<igtbl:UltraGridBand GroupByRowDescriptionMask="[value]: [sum:Qty]">
			<Columns>
				<igtbl:UltraGridColumn Key="ID" BaseColumnName="ID" DataType="System.Int32" FooterText="Total" />
				<igtbl:UltraGridColumn Key="City" BaseColumnName="City" AllowGroupBy="Yes" />
				<igtbl:UltraGridColumn Key="Qty" BaseColumnName="Qty" DataType="System.Int32"><Footer Total="Sum" /></igtbl:UltraGridColumn>
				<igtbl:UltraGridColumn Key="Price" BaseColumnName="Price" DataType="System.Decimal" Format="0.00"><Footer Total="Avg" /></igtbl:UltraGridColumn>
				<igtbl:UltraGridColumn Key="Rate" BaseColumnName="Rate" DataType="System.Double"><Footer Total="Max" /></igtbl:UltraGridColumn>
				<igtbl:UltraGridColumn Key="Shipped" BaseColumnName="Shipped" DataType="System.DateTime" Format="yyyy-MM-dd"><Footer Total="Min" /></igtbl:UltraGridColumn>
				<igtbl:UltraGridColumn Key="Paid" BaseColumnName="Paid" DataType="System.Boolean" AllowGroupBy="Yes"><Footer Total="Sum" /></igtbl:UltraGridColumn>
				<igtbl:UltraGridColumn Key="Note" BaseColumnName="Note"><Footer Total="Count" /></igtbl:UltraGridColumn>
			</Columns>
		</igtbl:UltraGridBand>
	</Bands>
</igtbl:UltraWebGrid>
</form></body></html>
