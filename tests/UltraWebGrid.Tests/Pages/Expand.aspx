<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// A hierarchical grid bound once to a DataSet of customers and their orders (customer i has orders "Ord-i-1", "Ord-i-2");
	// the rows come back from view state. Events are logged in "Log"; the posted field "cancel" cancels them. The posted
	// field "all" runs Grid.ExpandAll() ("1") or Bands[0].ExpandAll(false) ("0"), "toggle" runs Rows[n].Toggle(false).
	protected void Page_Load(object sender, EventArgs e)
	{
		if (Request.Form["all"] == "1")
			Grid.ExpandAll();
		if (Request.Form["all"] == "0")
			Grid.Bands[0].ExpandAll(false);
		if (Request.Form["toggle"] != null)
			Grid.Rows[int.Parse(Request.Form["toggle"])].Toggle(false);
		if (IsPostBack)
			return;
		DataSet ds = new DataSet();
		DataTable c = ds.Tables.Add("Customers");
		c.Columns.Add("CustomerID", typeof(int));
		c.Columns.Add("CompanyName");
		DataTable o = ds.Tables.Add("Orders");
		o.Columns.Add("OrderID");
		o.Columns.Add("CustomerID", typeof(int));
		for (int i = 1; i <= 6; i++)
		{
			c.Rows.Add(i, "Co-" + i);
			o.Rows.Add("Ord-" + i + "-1", i);
			o.Rows.Add("Ord-" + i + "-2", i);
		}
		ds.Relations.Add("CustomerOrders", c.Columns["CustomerID"], o.Columns["CustomerID"]);
		Grid.DataSource = ds;
		Grid.DataMember = "Customers";
		Grid.DataBind();
	}

	void Write(string text, UltraGridEventArgs e)
	{
		Log.Text += "[" + text + "]";
		e.Cancel = Request.Form["cancel"] == "1";
	}

	protected void Grid_ExpandRow(object sender, RowEventArgs e) { Write("Expand " + e.Row.Index, e); }
	protected void Grid_CollapseRow(object sender, RowEventArgs e) { Write("Collapse " + e.Row.Index, e); }
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" OnExpandRow="Grid_ExpandRow" OnCollapseRow="Grid_CollapseRow">
	<DisplayLayout ViewType="Hierarchical" />
</igtbl:UltraWebGrid>
<asp:Label ID="Log" runat="server" EnableViewState="false" />
</form></body></html>
