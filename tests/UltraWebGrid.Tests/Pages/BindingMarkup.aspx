<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Declared bands, columns, styles and client-side events; grid-level style attributes set before Init.
	protected void Page_Load(object sender, EventArgs e)
	{
		DataTable t = new DataTable("Customers");
		t.Columns.Add("CustomerID", typeof(int));
		t.Columns.Add("CompanyName");
		t.Columns.Add("City");
		for (int i = 1; i <= 3; i++)
			t.Rows.Add(i, "Company " + i, "City " + i);
		Grid.DataSource = t;
		Grid.DataBind();
	}
	protected void Grid_UpdateCell(object sender, CellEventArgs e) { }
	protected void Grid_InitializeRow(object sender, RowEventArgs e)
	{
		if (e.Row.Index == 1)
		{
			e.Row.Style.ForeColor = System.Drawing.Color.Red;
			e.Row.Cells[0].Style.CssClass = "firstCell";
		}
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server"
	OnUpdateCell="Grid_UpdateCell" OnInitializeRow="Grid_InitializeRow">
	<Bands>
		<igtbl:UltraGridBand Key="Customers" BaseTableName="Customers" DataKeyField="CustomerID">
			<RowAlternateStyle BackColor="#EEEEEE" />
			<Columns>
				<igtbl:UltraGridColumn Key="CompanyName" BaseColumnName="CompanyName" HeaderText="Company name" />
				<igtbl:UltraGridColumn Key="City" BaseColumnName="City" HeaderText="Town">
					<CellStyle CssClass="townCell" Font-Bold="True" />
				</igtbl:UltraGridColumn>
			</Columns>
		</igtbl:UltraGridBand>
	</Bands>
	<DisplayLayout AutoGenerateColumns="False" ColFootersVisibleDefault="Yes">
		<Pager AllowPaging="True" PageSize="2" PagerAppearance="Both" />
		<HeaderStyleDefault BackColor="#ABCDEF" CssClass="myHeader" />
		<RowStyleDefault ForeColor="#123456" />
		<ClientSideEvents AfterCellUpdateHandler="myAfterCellUpdate" MouseOverHandler="myMouseOver" />
	</DisplayLayout>
</igtbl:UltraWebGrid>
</form></body></html>
