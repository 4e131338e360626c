<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebGrid" %>
<script runat="server">
	// Two plug-in renderers, one at the top and one at the bottom of the grid frame; a posted "remove" removes the top one.
	class Factory : IPlugInFactory
	{
		public string Text;
		public RenderLocation Where;

		public IPlugInRender CreateExternalRenderer()
		{
			return new InGridRenderer(delegate(HtmlTextWriter output) { output.Write(Text); }, Where);
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		Factory top = new Factory();
		top.Text = "[top plug-in]";
		top.Where = RenderLocation.Top;
		Factory bottom = new Factory();
		bottom.Text = "[bottom plug-in]";
		bottom.Where = RenderLocation.Bottom;
		((IPlugInConsumer)Grid).AddFactory(top);
		((IPlugInConsumer)Grid).AddFactory(bottom);
		if (Request.Form["remove"] != null)
			((IPlugInConsumer)Grid).RemoveFactory(top);
		if (!IsPostBack)
		{
			DataTable t = new DataTable("Items");
			t.Columns.Add("ID", typeof(int));
			t.Rows.Add(1);
			Grid.DataSource = t;
			Grid.DataBind();
		}
	}
</script>
<html><body><form runat="server">
<igtbl:UltraWebGrid ID="Grid" runat="server" />
</form></body></html>
