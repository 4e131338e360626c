<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Three customers with two orders each. On a postback the grid is exported to an exporter that logs each row's
	// first cell; at the row whose first cell is the posted "at" it sets the posted ProcessRowParams field "set".
	class Exporter : IUltraGridExporter
	{
		public Label Log;
		public string At, Set;

		public void BeginExport(UltraGridLayout layout, RowsCollection rows)
		{
			Log.Text += "Begin " + rows.Count + "|";
		}

		public void ProcessRow(UltraGridRow row, ProcessRowParams processRowParams)
		{
			Log.Text += row.Cells[0].Value + "|";
			if (row.Cells[0].Value.ToString() == At)
				typeof(ProcessRowParams).GetField(Set).SetValue(processRowParams, true);
		}

		public void EndExport(bool cancelled)
		{
			Log.Text += "End " + cancelled;
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
		{
			Exporter exporter = new Exporter();
			exporter.Log = Log;
			exporter.At = Request.Form["at"];
			exporter.Set = Request.Form["set"];
			Grid.Export(exporter);
			return;
		}
		DataSet ds = new DataSet();
		DataTable c = ds.Tables.Add("Customers"), o = ds.Tables.Add("Orders");
		c.Columns.Add("CustomerID", typeof(int));
		o.Columns.Add("OrderID", typeof(int));
		o.Columns.Add("CustomerID", typeof(int));
		for (int i = 1; i <= 3; i++)
		{
			c.Rows.Add(i);
			o.Rows.Add(i * 10 + 1, i);
			o.Rows.Add(i * 10 + 2, i);
		}
		ds.Relations.Add(c.Columns[0], o.Columns[1]);
		Grid.DataSource = ds;
		Grid.DataMember = "Customers";
		Grid.DataBind();
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server"><DisplayLayout ViewType="Hierarchical" /></igtbl:UltraWebGrid>
<asp:Label ID="Log" runat="server" EnableViewState="false" />
</form></body></html>
