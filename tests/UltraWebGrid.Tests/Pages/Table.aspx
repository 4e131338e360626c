<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
	// A grid bound to a DataTable on the first request only; the tests post back to it.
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
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" />
</form></body></html>
