<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Bound on the first request only and grouped by City in code; a row removed and one added in code.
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
		G.DataSource = t;
		G.DataBind();
		G.Rows.RemoveAt(0);
		UltraGridRow row = new UltraGridRow(new object[] { 7, "Company 7", "Rome" });
		G.Rows.Add(row);
		UltraGridColumn city = G.Bands[0].Columns.FromKey("City");
		city.AllowGroupBy = AllowGroupBy.Yes;
		city.IsGroupByColumn = true;
	}

	protected void Page_PreRenderComplete(object sender, EventArgs e)
	{
		State.Text = "groups=" + G.Rows.Count;
	}
</script>
<html><body><form runat="server">
<asp:Label ID="State" runat="server" EnableViewState="false" />
<!--G-->
<igtbl:UltraWebGrid ID="G" runat="server">
	<DisplayLayout ViewType="OutlookGroupBy" />
</igtbl:UltraWebGrid>
<!--/G-->
</form></body></html>
