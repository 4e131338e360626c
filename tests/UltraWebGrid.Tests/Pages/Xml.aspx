<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// A grid loading on demand through XmlHTTP: Customers -> Orders (a DataSet with a relation) given in InitializeDataSource.
	// An XmlHTTP answer holds only the grid, so each event is logged into grid.ClientResponse.Tag (written in the response's
	// <Tag>); the event named by the posted field "cancel" is cancelled; a posted "add" allows adding rows.
	// A posted "netscape" makes the request come from Netscape 7; a posted "key" is added to each row's data key, a posted
	// "style" gives each row a size and a top border.
	void Write(string name, UltraGridEventArgs e, string text)
	{
		Grid.ClientResponse.Tag += name + ": " + text + "|";
		e.Cancel = Request.Form["cancel"] == name;
	}

	string Cells(UltraGridRow row)
	{
		string s = "";
		foreach (UltraGridCell cell in row.Cells)
			s += "," + cell.Value;
		return s.Length == 0 ? s : s.Substring(1);
	}

	protected void Page_Init(object sender, EventArgs e)
	{
		if (Request.Form["add"] != null)
			Grid.DisplayLayout.AllowAddNewDefault = AllowAddNew.Yes;
		if (Request.Form["netscape"] != null)
		{
			HttpBrowserCapabilities netscape = new HttpBrowserCapabilities();
			netscape.Capabilities = new System.Collections.Hashtable { { "browser", "Netscape" }, { "version", "7.0" }, { "majorversion", "7" } };
			Request.Browser = netscape;
		}
	}

	protected void Grid_InitializeRow(object sender, RowEventArgs e)
	{
		if (Request.Form["key"] != null)
			e.Row.DataKey += Request.Form["key"];
		if (Request.Form["style"] != null)
		{
			e.Row.Style.Height = Unit.Pixel(20);
			e.Row.Style.Width = Unit.Pixel(300);
			e.Row.Style.BorderDetails.ColorTop = System.Drawing.Color.Red;
			e.Row.Style.BorderDetails.WidthTop = Unit.Pixel(2);
		}
	}

	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e)
	{
		DataSet ds = new DataSet();
		DataTable c = ds.Tables.Add("Customers"), o = ds.Tables.Add("Orders");
		c.Columns.Add("CustomerID", typeof(int));
		c.Columns.Add("CompanyName");
		c.Columns.Add("City");
		o.Columns.Add("OrderID", typeof(int));
		o.Columns.Add("CustomerID", typeof(int));
		o.Columns.Add("Amount", typeof(decimal));
		c.PrimaryKey = new DataColumn[] { c.Columns[0] };
		for (int i = 1; i <= 30; i++)
		{
			c.Rows.Add(i, "Company " + i, "City " + i % 4);
			for (int j = 1; j <= i % 3 + 1; j++)
				o.Rows.Add(i * 10 + j, i, i * j);
		}
		ds.Relations.Add("CustomerOrders", c.Columns["CustomerID"], o.Columns["CustomerID"]);
		Grid.DataSource = ds;
		Grid.DataMember = "Customers";
		Grid.ClientResponse.Tag += "InitializeDataSource|";
	}

	protected void Grid_XmlHTTPRequest(object sender, XmlHTTPRequestEventArgs e)
	{
		Write("XmlHTTPRequest", e, e.Type + " " + (e.Band == null ? "-" : e.Band.Index.ToString()) + " " + (e.Column == null ? "-" : e.Column.Key)
			+ " " + e.RowNo + " " + e.RowDataKey + " " + (e.Data is UltraGridRow ? Cells((UltraGridRow)e.Data) : e.Data));
	}
	protected void Grid_UpdateCell(object sender, CellEventArgs e) { Write("UpdateCell", e, e.Cell.Column.Key + " " + e.Data + " > " + e.Cell.Value); }
	protected void Grid_AddRow(object sender, RowEventArgs e) { Write("AddRow", e, e.Row.Band.Index + " " + Cells(e.Row)); }
	protected void Grid_UpdateRow(object sender, RowEventArgs e) { Write("UpdateRow", e, (e.Data is UltraGridRow ? Cells((UltraGridRow)e.Data) : "-") + " > " + Cells(e.Row)); }
	protected void Grid_DeleteRow(object sender, RowEventArgs e) { Write("DeleteRow", e, e.Data + " " + Cells(e.Row)); }
	protected void Grid_UpdateGrid(object sender, UpdateEventArgs e) { Grid.ClientResponse.Tag += "UpdateGrid|"; }
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" Browser="Xml" OnInitializeDataSource="Grid_InitializeDataSource" OnInitializeRow="Grid_InitializeRow"
	OnXmlHTTPRequest="Grid_XmlHTTPRequest" OnUpdateCell="Grid_UpdateCell" OnAddRow="Grid_AddRow" OnUpdateRow="Grid_UpdateRow"
	OnDeleteRow="Grid_DeleteRow" OnUpdateGrid="Grid_UpdateGrid">
	<DisplayLayout LoadOnDemand="Xml" ViewType="Hierarchical" RowsRange="10" AllowUpdateDefault="Yes" AllowDeleteDefault="Yes" />
</igtbl:UltraWebGrid>
</form></body></html>
