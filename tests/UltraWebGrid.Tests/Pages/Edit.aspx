<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// A grid that updates, adds and deletes rows of a DataTable kept in the session (the rows ride in view state).
	// Each event is logged in "Log" and cancelled when the posted field "cancel" names it; a posted "validate" runs
	// the page's validators and logs the invalid cells; a posted "batch" logs band 0's changed rows in UpdateGrid.
	DataTable Table
	{
		get
		{
			DataTable t = (DataTable)Session["edit"];
			if (t == null)
			{
				t = new DataTable("Customers");
				t.Columns.Add("CustomerID", typeof(int));
				t.Columns.Add("CompanyName");
				t.Columns.Add("City");
				t.PrimaryKey = new DataColumn[] { t.Columns[0] };
				for (int i = 1; i <= 10; i++)
					t.Rows.Add(i, "Company " + i, "City " + i);
				Session["edit"] = t;
			}
			return t;
		}
	}

	void Write(string name, UltraGridEventArgs e, string text)
	{
		Log.Text += name + ": " + text + "|";
		e.Cancel = Request.Form["cancel"] == name;
	}

	string Cells(UltraGridRow row)
	{
		string s = "";
		foreach (UltraGridCell cell in row.Cells)
			s += "," + cell.Value;
		return s.Substring(1);
	}

	protected void Page_Init(object sender, EventArgs e)
	{
		Grid.Bands[0].Columns.FromKey("City").DefaultValue = "Nowhere";
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		if (Request.Form["validate"] != null)
		{
			Validate();
			Log.Text += "Valid: " + Required.IsValid + "|";
			InvalidCellsEnumerator invalid = Grid.GetInvalidCellsEnumerator();
			while (invalid.MoveNext())
				Log.Text += "Invalid: " + invalid.Current.Cell.Row.Index + "_" + invalid.Current.Cell.Column.Index + "|";
		}
	}

	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e) { Grid.DataSource = Table; }
	protected void Grid_UpdateCell(object sender, CellEventArgs e) { Write("UpdateCell", e, e.Cell.Column.Key + " " + e.Data + " > " + e.Cell.Value); }
	protected void Grid_UpdateCellBatch(object sender, CellEventArgs e) { Write("UpdateCellBatch", e, e.Cell.Column.Key + " " + e.Data + " > " + e.Cell.Value); }
	protected void Grid_UpdateRow(object sender, RowEventArgs e) { Write("UpdateRow", e, e.Row.Index + " " + Cells((UltraGridRow)e.Data) + " > " + Cells(e.Row)); }
	protected void Grid_UpdateRowBatch(object sender, RowEventArgs e) { Write("UpdateRowBatch", e, e.Row.Index + " " + Cells((UltraGridRow)e.Data) + " > " + Cells(e.Row)); }
	protected void Grid_AddRow(object sender, RowEventArgs e) { Write("AddRow", e, e.Row.Index + " " + Cells(e.Row)); }
	protected void Grid_AddRowBatch(object sender, RowEventArgs e) { Write("AddRowBatch", e, e.Row.Index + " " + Cells(e.Row)); }
	protected void Grid_DeleteRow(object sender, RowEventArgs e) { Write("DeleteRow", e, e.Data + " " + Cells(e.Row)); }
	protected void Grid_DeleteRowBatch(object sender, RowEventArgs e) { Write("DeleteRowBatch", e, e.Data + " " + Cells(e.Row)); }
	protected void Grid_UpdateGrid(object sender, UpdateEventArgs e)
	{
		Log.Text += "UpdateGrid: " + Grid.Rows.Count + "|";
		UltraGridRowsEnumerator rows = Grid.Bands[0].GetBatchUpdates();
		while (Request.Form["batch"] != null && rows.MoveNext())
			Log.Text += "Changed: " + rows.Current.Index + " " + rows.Current.DataChanged + "|";
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnInitializeDataSource="Grid_InitializeDataSource"
	OnUpdateCell="Grid_UpdateCell" OnUpdateCellBatch="Grid_UpdateCellBatch" OnUpdateRow="Grid_UpdateRow"
	OnUpdateRowBatch="Grid_UpdateRowBatch" OnAddRow="Grid_AddRow" OnAddRowBatch="Grid_AddRowBatch"
	OnDeleteRow="Grid_DeleteRow" OnDeleteRowBatch="Grid_DeleteRowBatch" OnUpdateGrid="Grid_UpdateGrid">
	<DisplayLayout AllowUpdateDefault="Yes" AllowAddNewDefault="Yes" AllowDeleteDefault="Yes">
		<AddNewBox Hidden="False" />
	</DisplayLayout>
	<Bands>
		<igtbl:UltraGridBand Key="Customers" BaseTableName="Customers" DataKeyField="CustomerID">
			<Columns>
				<igtbl:UltraGridColumn Key="CustomerID" IsBound="True" BaseColumnName="CustomerID" DataType="System.Int32" />
				<igtbl:UltraGridColumn Key="CompanyName" IsBound="True" BaseColumnName="CompanyName">
					<Validators><igtbl:ValidatorItem Value="Required" /></Validators>
				</igtbl:UltraGridColumn>
				<igtbl:UltraGridColumn Key="City" IsBound="True" BaseColumnName="City" />
			</Columns>
		</igtbl:UltraGridBand>
	</Bands>
</igtbl:UltraWebGrid>
<asp:RequiredFieldValidator ID="Required" runat="server" ControlToValidate="Grid" ErrorMessage="required" />
<asp:Label ID="Log" runat="server" EnableViewState="false" />
</form></body></html>
