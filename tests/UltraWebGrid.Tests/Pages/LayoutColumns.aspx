<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Bound on the first request only; a templated column from the markup, a column removed and one moved in code, an active row.
	protected void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			return;
		DataTable t = new DataTable("Customers");
		t.Columns.Add("CustomerID", typeof(int));
		t.Columns.Add("CompanyName");
		t.Columns.Add("City");
		for (int i = 1; i <= 6; i++)
			t.Rows.Add(i, "Company " + i, i % 2 == 0 ? "Berlin" : "Paris");
		G.DisplayLayout.SelectTypeCellDefault = SelectType.Extended;
		G.DisplayLayout.SelectTypeColDefault = SelectType.Extended;
		G.DataSource = t;
		G.DataBind();
		ColumnsCollection columns = G.Bands[0].Columns;
		columns.Remove(columns.FromKey("City"));
		columns.FromKey("CompanyName").Move(0);
		G.DisplayLayout.ActiveRow = G.Rows[4];
		G.Rows[1].Cells.FromKey("CustomerID").Selected = true;
		G.Bands[0].Columns.FromKey("CompanyName").Selected = true;
	}

	protected void Page_PreRender(object sender, EventArgs e)
	{
		UltraGridRow active = G.DisplayLayout.ActiveRow;
		State.Text = "active=" + (active == null ? "none" : active.Cells.FromKey("CustomerID").Text)
			+ " cells=" + G.DisplayLayout.SelectedCells.Count + (G.DisplayLayout.SelectedCells.Count > 0 ? ":" + G.DisplayLayout.SelectedCells[0].Text : "")
			+ " columns=" + G.DisplayLayout.SelectedColumns.Count + (G.DisplayLayout.SelectedColumns.Count > 0 ? ":" + G.DisplayLayout.SelectedColumns[0].Key : "");
	}
</script>
<html><body><form runat="server">
<asp:Label ID="State" runat="server" EnableViewState="false" />
<!--G-->
<igtbl:UltraWebGrid ID="G" runat="server">
	<Bands>
		<igtbl:UltraGridBand>
			<Columns>
				<igtbl:TemplatedColumn Key="Tpl" HeaderText="Tpl">
					<CellTemplate>[tpl <%# Container.Cell.Row.Cells.FromKey("CustomerID").Text %>]</CellTemplate>
				</igtbl:TemplatedColumn>
			</Columns>
		</igtbl:UltraGridBand>
	</Bands>
</igtbl:UltraWebGrid>
<!--/G-->
</form></body></html>
