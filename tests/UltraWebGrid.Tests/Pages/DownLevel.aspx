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
		DataTable t = new DataTable("Customers");
		t.Columns.Add("CustomerID", typeof(int));
		t.Columns.Add("CompanyName");
		t.Columns.Add("City");
		t.Columns.Add("Balance", typeof(decimal));
		string[] cities = { "Berlin", "London", "Madrid", "Paris", "Rome" };
		for (int i = 1; i <= 20; i++)
			t.Rows.Add(i, "Company " + i, cities[i % 5], i * 125.5m);
		Grid.DataSource = t;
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
	<DisplayLayout ViewType="OutlookGroupBy" AllowSortingDefault="Yes" AllowUpdateDefault="Yes" SelectTypeRowDefault="Single"
		RowSelectorsDefault="Yes" EnableInternalRowsManagement="True">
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
				<igtbl:UltraGridColumn Key="Balance" BaseColumnName="Balance" HeaderText="Balance" DataType="System.Decimal" />
			</Columns>
		</igtbl:UltraGridBand>
	</Bands>
</igtbl:UltraWebGrid>
<p><asp:Label ID="Events" runat="server" EnableViewState="false" /></p>
</form></body></html>
