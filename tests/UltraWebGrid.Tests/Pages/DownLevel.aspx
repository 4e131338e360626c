<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// The example's customers in the down-level renderer, bound on the first request only (rows come back from view state);
	// the grid's events are written to the Events label.
	protected void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			return;
		DataSet ds = new DataSet();
		DataTable c = ds.Tables.Add("Customers"), o = ds.Tables.Add("Orders");
		c.Columns.Add("CustomerID", typeof(int));
		c.Columns.Add("CompanyName");
		c.Columns.Add("City");
		c.Columns.Add("Balance", typeof(decimal));
		o.Columns.Add("OrderID", typeof(int));
		o.Columns.Add("CustomerID", typeof(int));
		o.Columns.Add("Amount", typeof(decimal));
		string[] cities = { "Berlin", "London", "Madrid", "Paris", "Rome" };
		for (int i = 1; i <= 20; i++)
		{
			c.Rows.Add(i, "Company " + i, cities[i % 5], i * 125.5m);
			for (int j = 1; j <= i % 3 + 1; j++)
				o.Rows.Add(i * 10 + j, i, i * j * 10m);
		}
		ds.Relations.Add("CustomerOrders", c.Columns["CustomerID"], o.Columns["CustomerID"]);
		Grid.DataSource = ds;
		Grid.DataMember = "Customers";
		Grid.DataBind();
	}

	void Log(string line) { Events.Text += "[" + line + "]"; }
	protected void Grid_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e) { Log("Page " + e.NewPageIndex); }
	protected void Grid_SortColumn(object sender, SortColumnEventArgs e) { Log("Sort " + e.BandNo + "_" + e.ColumnNo); }
	protected void Grid_GroupColumn(object sender, ColumnEventArgs e) { Log("Group " + e.Column.Key); }
	protected void Grid_SelectedRowsChange(object sender, SelectedRowsEventArgs e) { Log("Select " + e.SelectedRows[0].Index); }
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" Browser="DownLevel" OnPageIndexChanged="Grid_PageIndexChanged"
	OnSortColumn="Grid_SortColumn" OnGroupColumn="Grid_GroupColumn" OnSelectedRowsChange="Grid_SelectedRowsChange">
	<DisplayLayout ViewType="OutlookGroupBy" AllowSortingDefault="Yes" HeaderClickActionDefault="SortMulti" AllowUpdateDefault="Yes"
		SelectTypeRowDefault="Single" RowSelectorsDefault="Yes" ColFootersVisibleDefault="Yes" EnableInternalRowsManagement="True"
		AutoGenerateColumns="False">
		<Pager AllowPaging="True" PageSize="5" />
	</DisplayLayout>
	<Bands>
		<igtbl:UltraGridBand>
			<Columns>
				<igtbl:UltraGridColumn Key="CustomerID" BaseColumnName="CustomerID" HeaderText="ID" />
				<igtbl:UltraGridColumn Key="CompanyName" BaseColumnName="CompanyName" HeaderText="Company" />
				<igtbl:UltraGridColumn Key="City" BaseColumnName="City" HeaderText="City" Type="DropDownList">
					<ValueList>
						<ValueListItems>
							<igtbl:ValueListItem DataValue="Berlin" DisplayText="Berlin" />
							<igtbl:ValueListItem DataValue="London" DisplayText="London" />
							<igtbl:ValueListItem DataValue="Madrid" DisplayText="Madrid" />
							<igtbl:ValueListItem DataValue="Paris" DisplayText="Paris" />
							<igtbl:ValueListItem DataValue="Rome" DisplayText="Rome" />
						</ValueListItems>
					</ValueList>
				</igtbl:UltraGridColumn>
				<igtbl:UltraGridColumn Key="Balance" BaseColumnName="Balance" HeaderText="Balance" DataType="System.Decimal">
					<Footer Total="Sum" />
				</igtbl:UltraGridColumn>
			</Columns>
		</igtbl:UltraGridBand>
		<igtbl:UltraGridBand>
			<Columns>
				<igtbl:UltraGridColumn Key="OrderID" BaseColumnName="OrderID" HeaderText="Order" />
				<igtbl:UltraGridColumn Key="Amount" BaseColumnName="Amount" HeaderText="Amount" DataType="System.Decimal" />
			</Columns>
		</igtbl:UltraGridBand>
	</Bands>
</igtbl:UltraWebGrid>
<p><asp:Label ID="Events" runat="server" EnableViewState="false" /></p>
</form></body></html>
