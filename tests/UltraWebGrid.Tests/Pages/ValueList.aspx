<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Two drop-down columns: City with its items in the markup, Grade bound to a list of grades (one without a name) in Page_Init.
	// UpdateCell logs the stored value and its type.
	protected void Page_Init(object sender, EventArgs e)
	{
		var grades = new[] { new { Id = 1, Name = "Low" }, new { Id = 2, Name = "Mid" }, new { Id = 3, Name = "High" },
			new { Id = 4, Name = (string)null } };
		Grid.Columns.FromKey("Grade").ValueList.DataBind(grades, null, "Name", "Id");
	}

	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e)
	{
		DataTable t = new DataTable("Items");
		t.Columns.Add("ID", typeof(int));
		t.Columns.Add("City");
		t.Columns.Add("Grade", typeof(int));
		t.Rows.Add(1, "B", 1);
		t.Rows.Add(2, "P", 3);
		Grid.DataSource = t;
	}

	protected void Grid_UpdateCell(object sender, CellEventArgs e)
	{
		Log.Text += e.Cell.Column.Key + "=" + e.Cell.Value + " (" + e.Cell.Value.GetType().Name + ")|";
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnInitializeDataSource="Grid_InitializeDataSource" OnUpdateCell="Grid_UpdateCell">
	<DisplayLayout AllowUpdateDefault="Yes" AutoGenerateColumns="False" />
	<Bands>
		<igtbl:UltraGridBand>
			<Columns>
				<igtbl:UltraGridColumn Key="ID" BaseColumnName="ID" DataType="System.Int32" />
				<igtbl:UltraGridColumn Key="City" BaseColumnName="City" Type="DropDownList">
					<ValueList>
						<ValueListItems>
							<igtbl:ValueListItem DataValue="B" DisplayText="Berlin" />
							<igtbl:ValueListItem DataValue="P" DisplayText="Paris" />
							<igtbl:ValueListItem DataValue="R" DisplayText="Rome" />
						</ValueListItems>
					</ValueList>
				</igtbl:UltraGridColumn>
				<igtbl:UltraGridColumn Key="Grade" BaseColumnName="Grade" DataType="System.Int32" Type="DropDownList" />
			</Columns>
		</igtbl:UltraGridBand>
	</Bands>
</igtbl:UltraWebGrid>
<asp:Label ID="Log" runat="server" EnableViewState="false" />
</form></body></html>
