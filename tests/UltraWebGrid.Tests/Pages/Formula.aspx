<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Register TagPrefix="igcalc" Namespace="Infragistics.WebUI.UltraWebCalcManager" Assembly="Infragistics.WebUI.Stubs" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Products in the session (changed cells are kept); Amount is [UnitPrice] * [Quantity], its footer sum([Amount]).
	// A posted "formula" is given to the column Test, "footer" to its footer, "error" to its FormulaErrorValue; a posted
	// "group" groups the rows by Category; a posted "fixed" fixes the column Test and gives the band a fixed cell style.
	DataTable Table
	{
		get
		{
			DataTable t = (DataTable)Session["formula"];
			if (t == null)
			{
				t = new DataTable("Products");
				t.Columns.Add("ID", typeof(int));
				t.Columns.Add("Category");
				t.Columns.Add("UnitPrice", typeof(decimal));
				t.Columns.Add("Quantity", typeof(int));
				t.PrimaryKey = new DataColumn[] { t.Columns[0] };
				for (int i = 1; i <= 5; i++)
					t.Rows.Add(i, i % 2 == 0 ? "Tea" : "Coffee", i * 1.5m, i * 10);
				Session["formula"] = t;
			}
			return t;
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		if (Request.Form["formula"] != null)
			Grid.Columns.FromKey("Test").Formula = Request.Form["formula"];
		if (Request.Form["footer"] != null)
			Grid.Columns.FromKey("Test").Footer.Formula = Request.Form["footer"];
		if (Request.Form["error"] != null)
			Grid.Columns.FromKey("Test").FormulaErrorValue = Request.Form["error"];
		if (Request.Form["group"] != null)
			Grid.Columns.FromKey("Category").IsGroupByColumn = true;
		if (Request.Form["fixed"] != null)
		{
			Grid.DisplayLayout.UseFixedHeaders = true;
			Grid.Columns.FromKey("Test").Header.Fixed = true;
			Grid.Bands[0].FixedCellStyle.BackColor = System.Drawing.Color.Gray;
		}
	}

	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e) { Grid.DataSource = Table; }
</script>
<html><body><form runat="server">
<igcalc:UltraWebCalcManager ID="Calc1" runat="server" />
<igtbl:UltraWebGrid ID="Grid" runat="server" OnInitializeDataSource="Grid_InitializeDataSource">
	<DisplayLayout ViewType="OutlookGroupBy" ColFootersVisibleDefault="Yes" AllowUpdateDefault="Yes" />
	<Bands>
		<igtbl:UltraGridBand Key="Products" BaseTableName="Products" DataKeyField="ID">
			<Columns>
				<igtbl:UltraGridColumn Key="ID" IsBound="True" BaseColumnName="ID" DataType="System.Int32" />
				<igtbl:UltraGridColumn Key="Category" IsBound="True" BaseColumnName="Category" AllowGroupBy="Yes" />
				<igtbl:UltraGridColumn Key="UnitPrice" IsBound="True" BaseColumnName="UnitPrice" DataType="System.Decimal" />
				<igtbl:UltraGridColumn Key="Quantity" IsBound="True" BaseColumnName="Quantity" DataType="System.Int32" />
				<igtbl:UltraGridColumn Key="Amount" DataType="System.Decimal" Formula="[UnitPrice] * [Quantity]">
					<Footer Total="Formula" Formula="sum([Amount])" />
				</igtbl:UltraGridColumn>
				<igtbl:UltraGridColumn Key="Test">
					<FormulaErrorStyle BackColor="Red" />
					<Footer Total="Formula"><FormulaErrorStyle BackColor="Yellow" /></Footer>
				</igtbl:UltraGridColumn>
			</Columns>
		</igtbl:UltraGridBand>
	</Bands>
</igtbl:UltraWebGrid>
</form></body></html>
