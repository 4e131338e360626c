<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Drawing" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Bound and styled in code on the first request only: the layout's styles, boxes, pager, image URLs, client events.
	protected void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			return;
		UltraGridLayout lo = G.DisplayLayout;
		lo.FrameStyle.BorderWidth = Unit.Pixel(3);
		lo.HeaderStyleDefault.BackColor = Color.FromArgb(10, 20, 30);
		lo.RowStyleDefault.Font.Italic = true;
		lo.RowAlternateStyleDefault.BackColor = Color.FromArgb(250, 250, 200);
		lo.SelectedRowStyleDefault.ForeColor = Color.FromArgb(200, 0, 0);
		lo.FooterStyleDefault.BackColor = Color.FromArgb(1, 2, 3);
		lo.ColFootersVisibleDefault = ShowMarginInfo.Yes;
		lo.RowSelectorsDefault = RowSelectors.No;
		lo.Pager.AllowPaging = true;
		lo.Pager.PageSize = 4;
		lo.Pager.PrevText = "Back";
		lo.Pager.NextText = "On";
		lo.Pager.StyleMode = PagerStyleMode.PrevNext;
		lo.ViewType = ViewType.OutlookGroupBy;
		lo.GroupByBox.Prompt = "Drop here";
		lo.AddNewBox.Hidden = false;
		lo.AddNewBox.Prompt = "New:";
		lo.AllowAddNewDefault = AllowAddNew.Yes;
		lo.ImageUrls.ImageDirectory = "/img/";
		lo.ImageUrls.NewRowImage = "http://images.example.com/new.gif";
		lo.ClientSideEvents.InitializeLayoutHandler = "myInit";
		lo.ActivationObject.BorderColor = Color.FromArgb(0, 128, 0);
		DataTable t = new DataTable("Customers");
		t.Columns.Add("CustomerID", typeof(int));
		t.Columns.Add("CompanyName");
		for (int i = 1; i <= 10; i++)
			t.Rows.Add(i, "Company " + i);
		G.DataSource = t;
		G.DataBind();
		G.Bands[0].Columns[1].HeaderText = "Name";
		G.Bands[0].Columns[1].CellStyle.HorizontalAlign = HorizontalAlign.Right;
		G.Bands[0].Columns[1].FooterText = "names";
		G.Bands[0].RowStyle.BackColor = Color.FromArgb(240, 240, 255);
	}
</script>
<html><body><form runat="server">
<!--G-->
<igtbl:UltraWebGrid ID="G" runat="server" />
<!--/G-->
</form></body></html>
