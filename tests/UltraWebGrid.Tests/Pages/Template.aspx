<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// A templated column with header, cell and footer templates; each cell's TextBox logs its text when it changed.
	// A second templated column, "Mark", is added in code on the first request; its template is set again when
	// the column is restored from view state (TemplatedColumnRestored).
	class MarkTemplate : ITemplate
	{
		public void InstantiateIn(Control container)
		{
			container.Controls.Add(new LiteralControl("[mark]"));
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			return;
		TemplatedColumn mark = new TemplatedColumn(true);
		mark.Key = "Mark";
		mark.CellTemplate = new MarkTemplate();
		Grid.Columns.Add(mark);
	}

	protected void Grid_TemplatedColumnRestored(object sender, ColumnEventArgs e)
	{
		if (e.Column.Key == "Mark")
			((TemplatedColumn)e.Column).CellTemplate = new MarkTemplate();
	}
	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e)
	{
		DataTable t = new DataTable("Items");
		t.Columns.Add("ID", typeof(int));
		t.Columns.Add("Name");
		for (int i = 1; i <= 3; i++)
			t.Rows.Add(i, "Name " + i);
		Grid.DataSource = t;
	}

	protected void Box_TextChanged(object sender, EventArgs e)
	{
		TextBox box = (TextBox)sender;
		Log.Text += ((CellItem)box.NamingContainer).Cell.Row.Index + "=" + box.Text + "|";
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnInitializeDataSource="Grid_InitializeDataSource" OnTemplatedColumnRestored="Grid_TemplatedColumnRestored">
	<DisplayLayout AutoGenerateColumns="False" ColFootersVisibleDefault="Yes" />
	<Bands>
		<igtbl:UltraGridBand>
			<Columns>
				<igtbl:UltraGridColumn Key="ID" BaseColumnName="ID" DataType="System.Int32" />
				<igtbl:TemplatedColumn Key="Name" BaseColumnName="Name">
					<HeaderTemplate><b>Head</b></HeaderTemplate>
					<CellTemplate><asp:TextBox ID="Box" runat="server" Text='<%# Container.Cell.Text %>' OnTextChanged="Box_TextChanged" /></CellTemplate>
					<FooterTemplate><i>Foot</i></FooterTemplate>
				</igtbl:TemplatedColumn>
			</Columns>
		</igtbl:UltraGridBand>
	</Bands>
</igtbl:UltraWebGrid>
<asp:Label ID="Log" runat="server" EnableViewState="false" />
</form></body></html>
