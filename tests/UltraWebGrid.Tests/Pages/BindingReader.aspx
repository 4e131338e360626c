<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
	// A grid bound to a data reader.
	protected void Page_Load(object sender, EventArgs e)
	{
		DataTable t = new DataTable("Products");
		t.Columns.Add("ProductID", typeof(int));
		t.Columns.Add("ProductName");
		for (int i = 1; i <= 4; i++)
			t.Rows.Add(i, "Product " + i);
		Grid.DataSource = t.CreateDataReader();
		Grid.DataBind();
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" />
</form></body></html>
