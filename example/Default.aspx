<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Customers and their Orders, kept in the session so that the grid's edits show on the next request.
	DataSet Data
	{
		get
		{
			DataSet ds = (DataSet)Session["data"];
			if (ds == null)
			{
				ds = new DataSet();
				DataTable c = ds.Tables.Add("Customers"), o = ds.Tables.Add("Orders");
				c.Columns.Add("CustomerID", typeof(int));
				c.Columns.Add("CompanyName");
				c.Columns.Add("City");
				c.Columns.Add("Balance", typeof(decimal));
				o.Columns.Add("OrderID", typeof(int));
				o.Columns.Add("CustomerID", typeof(int));
				o.Columns.Add("OrderDate", typeof(DateTime));
				o.Columns.Add("Amount", typeof(decimal));
				c.PrimaryKey = new DataColumn[] { c.Columns[0] };
				o.PrimaryKey = new DataColumn[] { o.Columns[0] };
				string[] cities = { "Berlin", "London", "Madrid", "Paris", "Rome" };
				for (int i = 1; i <= 20; i++)
				{
					c.Rows.Add(i, "Company " + i, cities[i % 5], i * 125.5m);
					for (int j = 1; j <= i % 3 + 1; j++)
						o.Rows.Add(i * 10 + j, i, new DateTime(2004, i % 12 + 1, j * 7), i * j * 10m);
				}
				ds.Relations.Add("CustomerOrders", c.Columns["CustomerID"], o.Columns["CustomerID"]);
				ds.AcceptChanges();
				Session["data"] = ds;
			}
			return ds;
		}
	}

	void Log(string line)
	{
		Events.Text += Server.HtmlEncode(line) + "<br>";
	}

	// the band's table (band 0 Customers, band 1 Orders) and the row with the grid row's key
	DataRow Find(UltraGridRow row)
	{
		return Data.Tables[row.Band.Index].Rows.Find(row.DataKey);
	}

	protected void Grid_InitializeDataSource(object sender, UltraGridEventArgs e)
	{
		Grid.DataSource = Data;
		Grid.DataMember = "Customers";
	}

	protected void Grid_InitializeLayout(object sender, LayoutEventArgs e) { Log("InitializeLayout: " + e.Layout.Bands.Count + " bands"); }
	protected void Grid_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e) { Log("PageIndexChanged: page " + e.OldPageIndex + " -> " + e.NewPageIndex); }
	protected void Grid_SortColumn(object sender, SortColumnEventArgs e) { Log("SortColumn: band " + e.BandNo + ", column " + e.ColumnNo + (e.ShiftKey ? " (added)" : "")); }
	protected void Grid_ExpandRow(object sender, RowEventArgs e) { Log("ExpandRow: " + e.Row.DataKey); }
	protected void Grid_CollapseRow(object sender, RowEventArgs e) { Log("CollapseRow: " + e.Row.DataKey); }
	protected void Grid_GroupColumn(object sender, ColumnEventArgs e) { Log("GroupColumn: " + e.Column.Key); }
	protected void Grid_UnGroupColumn(object sender, ColumnEventArgs e) { Log("UnGroupColumn: " + e.Column.Key); }
	protected void Grid_SelectedRowsChange(object sender, SelectedRowsEventArgs e) { Log("SelectedRowsChange: " + e.SelectedRows.Count + " selected"); }

	protected void Grid_UpdateCell(object sender, CellEventArgs e)
	{
		DataRow r = Find(e.Cell.Row);
		if (r != null)
		{
			r[e.Cell.Column.Key] = e.Cell.Value ?? DBNull.Value;
			r.AcceptChanges();
		}
		Log("UpdateCell: " + e.Cell.Column.Key + " of " + e.Cell.Row.DataKey + " = " + e.Cell.Value);
	}

	protected void Grid_AddRow(object sender, RowEventArgs e)
	{
		DataTable t = Data.Tables[e.Row.Band.Index];
		int id = t.Rows.Count == 0 ? 1 : (int)t.Compute("MAX(" + t.Columns[0].ColumnName + ")", "") + 1;
		DataRow r = t.NewRow();
		r[0] = id;
		if (e.Row.ParentRow != null)
			r["CustomerID"] = e.Row.ParentRow.DataKey;
		t.Rows.Add(r);
		t.AcceptChanges();
		e.Row.DataKey = id;
		e.Row.Cells[0].Value = id;
		Log("AddRow: " + t.TableName + " " + id);
	}

	protected void Grid_DeleteRow(object sender, RowEventArgs e)
	{
		DataRow r = Find(e.Row);
		if (r != null)
		{
			r.Delete();
			Data.AcceptChanges();
		}
		Log("DeleteRow: " + e.Row.DataKey);
	}
</script>
<html>
<head><title>UltraWebGrid example</title></head>
<body>
<form id="Form1" runat="server">
	<igtbl:UltraWebGrid ID="Grid" runat="server"
		OnInitializeDataSource="Grid_InitializeDataSource" OnInitializeLayout="Grid_InitializeLayout"
		OnPageIndexChanged="Grid_PageIndexChanged" OnSortColumn="Grid_SortColumn" OnExpandRow="Grid_ExpandRow"
		OnCollapseRow="Grid_CollapseRow" OnGroupColumn="Grid_GroupColumn" OnUnGroupColumn="Grid_UnGroupColumn"
		OnSelectedRowsChange="Grid_SelectedRowsChange" OnUpdateCell="Grid_UpdateCell" OnAddRow="Grid_AddRow"
		OnDeleteRow="Grid_DeleteRow">
		<DisplayLayout ViewType="OutlookGroupBy" AllowSortingDefault="Yes" HeaderClickActionDefault="SortMulti"
			AllowUpdateDefault="Yes" AllowAddNewDefault="Yes" AllowDeleteDefault="Yes" SelectTypeRowDefault="Single"
			RowSelectorsDefault="Yes" CellClickActionDefault="Edit" ColFootersVisibleDefault="Yes"
			EnableInternalRowsManagement="True" AutoGenerateColumns="False">
			<Pager AllowPaging="True" PageSize="5" />
			<AddNewBox Hidden="False" />
		</DisplayLayout>
		<Bands>
			<igtbl:UltraGridBand Key="Customers" BaseTableName="Customers" DataKeyField="CustomerID">
				<Columns>
					<igtbl:UltraGridColumn Key="CustomerID" BaseColumnName="CustomerID" HeaderText="ID" AllowUpdate="No" />
					<igtbl:UltraGridColumn Key="CompanyName" BaseColumnName="CompanyName" HeaderText="Company" />
					<igtbl:UltraGridColumn Key="City" BaseColumnName="City" HeaderText="City" Type="DropDownList">
						<ValueList>
							<ValueListItems>
								<igtbl:ValueListItem DataValue="Berlin" DisplayText="Berlin" />
								<igtbl:ValueListItem DataValue="London" DisplayText="London" />
								<igtbl:ValueListItem DataValue="Madrid" DisplayText="Madrid" />
								<igtbl:ValueListItem DataValue="Paris" DisplayText="Paris" />
								<igtbl:ValueListItem DataValue="Rome" DisplayText="Rome" />
							</ValueListItems>
						</ValueList>
					</igtbl:UltraGridColumn>
					<igtbl:UltraGridColumn Key="Balance" BaseColumnName="Balance" HeaderText="Balance" DataType="System.Decimal">
						<Footer Total="Sum" />
					</igtbl:UltraGridColumn>
				</Columns>
			</igtbl:UltraGridBand>
			<igtbl:UltraGridBand Key="Orders" BaseTableName="Orders" DataKeyField="OrderID">
				<Columns>
					<igtbl:UltraGridColumn Key="OrderID" BaseColumnName="OrderID" HeaderText="Order" AllowUpdate="No" />
					<igtbl:UltraGridColumn Key="CustomerID" BaseColumnName="CustomerID" Hidden="True" />
					<igtbl:UltraGridColumn Key="OrderDate" BaseColumnName="OrderDate" HeaderText="Date" />
					<igtbl:UltraGridColumn Key="Amount" BaseColumnName="Amount" HeaderText="Amount" DataType="System.Decimal" />
				</Columns>
			</igtbl:UltraGridBand>
		</Bands>
	</igtbl:UltraWebGrid>
	<p><asp:Label ID="Events" runat="server" EnableViewState="false" /></p>
</form>
</body>
</html>
