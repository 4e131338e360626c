<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Drawing" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<%@ Import Namespace="Infragistics.WebUI.Util.Serialization" %>
<script runat="server">
	// G1 is configured and saved as a preset; G2 loads the preset with reset, then both are bound to the same data;
	// g3 loads it without reset.
	DataTable Data()
	{
		DataTable t = new DataTable("Customers");
		t.Columns.Add("CustomerID", typeof(int));
		t.Columns.Add("CompanyName");
		t.Columns.Add("City");
		for (int i = 1; i <= 5; i++)
			t.Rows.Add(i, "Company " + i, i % 2 == 0 ? "Berlin" : "Paris");
		return t;
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		UltraGridLayout lo = G1.DisplayLayout;
		lo.RowSelectorsDefault = RowSelectors.No;
		lo.AllowSortingDefault = AllowSorting.Yes;
		lo.HeaderStyleDefault.BackColor = Color.FromArgb(0, 0, 120);
		lo.HeaderStyleDefault.Font.Bold = true;
		lo.RowAlternateStyleDefault.BackColor = Color.FromArgb(255, 255, 200);
		lo.Pager.AllowPaging = true;
		lo.Pager.PageSize = 3;
		G1.DataSource = Data();
		G1.DataBind();
		lo.Bands[0].Columns[1].HeaderText = "Company";
		lo.Bands[0].Columns[1].Width = Unit.Pixel(180);
		lo.Bands[0].Columns[2].CellStyle.HorizontalAlign = HorizontalAlign.Right;
		StringWriter saved = new StringWriter();
		G1.SavePreset(saved, "Blue", "Navy headers", PresetType.All);
		G2.DisplayLayout.FrameStyle.BackColor = Color.FromArgb(1, 2, 3);
		G2.LoadPreset(new StringReader(saved.ToString()), true);
		UltraWebGrid g3 = new UltraWebGrid();
		g3.DisplayLayout.FrameStyle.BackColor = Color.FromArgb(1, 2, 3);
		g3.LoadPreset(new StringReader(saved.ToString()), false);
		Kept.Text = "kept=" + g3.DisplayLayout.FrameStyle.BackColor.B + " " + g3.DisplayLayout.HeaderStyleDefault.BackColor.B;
		G2.DataSource = Data();
		G2.DataBind();
		StringWriter again = new StringWriter();
		G2.SavePreset(again, "Blue", "Navy headers", PresetType.All);
		Preset1.Text = Server.HtmlEncode(saved.ToString());
		Preset2.Text = Server.HtmlEncode(again.ToString());
	}
</script>
<html><body><form runat="server">
<!--G1-->
<igtbl:UltraWebGrid ID="G1" runat="server" />
<!--/G1-->
<!--G2-->
<igtbl:UltraWebGrid ID="G2" runat="server" />
<!--/G2-->
<asp:Label ID="Kept" runat="server" />
<pre id="p1"><asp:Literal ID="Preset1" runat="server" /></pre>
<pre id="p2"><asp:Literal ID="Preset2" runat="server" /></pre>
</form></body></html>
