<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Drawing" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// G1 is bound and configured; its layout (with rows) is saved and loaded into G2, which is never bound.
	protected void Page_Load(object sender, EventArgs e)
	{
		DataTable t = new DataTable("Customers");
		t.Columns.Add("CustomerID", typeof(int));
		t.Columns.Add("CompanyName");
		t.Columns.Add("City");
		for (int i = 1; i <= 5; i++)
			t.Rows.Add(i, "Company " + i, i % 2 == 0 ? "Berlin" : "Paris");
		G1.DataSource = t;
		G1.DataBind();
		UltraGridLayout lo = G1.DisplayLayout;
		lo.RowSelectorsDefault = RowSelectors.No;
		lo.CellPaddingDefault = 3;
		lo.HeaderStyleDefault.BackColor = Color.FromArgb(0, 0, 128);
		lo.HeaderStyleDefault.Font.Bold = true;
		lo.RowAlternateStyleDefault.BackColor = Color.FromArgb(255, 255, 224);
		lo.ColFootersVisibleDefault = ShowMarginInfo.Yes;
		lo.Bands[0].Columns[2].FooterText = "Cities";
		lo.FooterStyleDefault.BorderDetails.WidthTop = Unit.Pixel(2);
		lo.Bands[0].Columns[1].HeaderText = "Company";
		lo.Bands[0].Columns[1].Width = Unit.Pixel(180);
		lo.Bands[0].Columns[2].CellStyle.HorizontalAlign = HorizontalAlign.Right;
		lo.Bands[0].Columns[0].Hidden = true;
		lo.Rows[1].Sizing = AllowSizing.Free;
		lo.Bands[0].HeaderStyle.ForeColor = Color.FromArgb(0, 96, 0);
		lo.Bands[0].RowExpandEffects.Duration = 300;
		Xml.Text = Server.HtmlEncode(lo.SaveLayout());
		G2.DisplayLayout.LoadLayout(lo.SaveLayout());
	}
</script>
<html><body><form runat="server">
<!--G1-->
<igtbl:UltraWebGrid ID="G1" runat="server" />
<!--/G1-->
<!--G2-->
<igtbl:UltraWebGrid ID="G2" runat="server" />
<!--/G2-->
<pre><asp:Literal ID="Xml" runat="server" /></pre>
</form></body></html>
