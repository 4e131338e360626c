<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// A grid bound to a DataTable on the first request only; the tests post back to it.
	// Grid-level style attributes are set before Init; Counts shows how often the Initialize* events fired.
	int layouts, bands, rows;
	protected void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			return;
		DataTable t = new DataTable("Customers");
		t.Columns.Add("CustomerID", typeof(int));
		t.Columns.Add("CompanyName");
		t.Columns.Add("City");
		t.PrimaryKey = new DataColumn[] { t.Columns[0] };
		string[] cities = { "Berlin", "London", "Madrid", "Paris" };
		for (int i = 1; i <= 20; i++)
			t.Rows.Add(i, "Company " + i, cities[i % 4]);
		Grid.DataSource = t;
		Grid.DataBind();
		Counts.Text = "layout=" + layouts + " band=" + bands + " row=" + rows;
	}
	protected void Grid_InitializeLayout(object sender, LayoutEventArgs e) { layouts++; }
	protected void Grid_InitializeBand(object sender, BandEventArgs e) { bands++; }
	protected void Grid_InitializeRow(object sender, RowEventArgs e) { rows++; }
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" BackColor="#FFEEDD" BorderColor="#112233" Width="400px" Height="300px"
	OnInitializeLayout="Grid_InitializeLayout" OnInitializeBand="Grid_InitializeBand" OnInitializeRow="Grid_InitializeRow" />
<asp:Label ID="Counts" runat="server" EnableViewState="false" />
</form></body></html>
