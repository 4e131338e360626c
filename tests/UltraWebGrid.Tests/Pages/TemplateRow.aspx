<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Rows edited only through the band's row edit template; UpdateRow logs the row's cells.
	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e)
	{
		DataTable t = new DataTable("Items");
		t.Columns.Add("ID", typeof(int));
		t.Columns.Add("Name");
		for (int i = 1; i <= 3; i++)
			t.Rows.Add(i, "Name " + i);
		Grid.DataSource = t;
	}

	protected void Grid_UpdateRow(object sender, RowEventArgs e)
	{
		Log.Text += "UpdateRow " + e.Row.Index + ": " + e.Row.Cells[1].Value + " (note " + ((TextBox)Grid.Bands[0].RowEditItem.FindControl("Note")).Text + ")|";
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnInitializeDataSource="Grid_InitializeDataSource" OnUpdateRow="Grid_UpdateRow">
	<DisplayLayout AutoGenerateColumns="False" AllowUpdateDefault="RowTemplateOnly" />
	<Bands>
		<igtbl:UltraGridBand>
			<Columns>
				<igtbl:UltraGridColumn Key="ID" BaseColumnName="ID" DataType="System.Int32" />
				<igtbl:UltraGridColumn Key="Name" BaseColumnName="Name" />
			</Columns>
			<RowEditTemplate>Name: <input id="igtbl_reName" type="text" columnKey="Name"><asp:TextBox ID="Note" runat="server" /></RowEditTemplate>
		</igtbl:UltraGridBand>
	</Bands>
</igtbl:UltraWebGrid>
<asp:Label ID="Log" runat="server" EnableViewState="false" />
</form></body></html>
