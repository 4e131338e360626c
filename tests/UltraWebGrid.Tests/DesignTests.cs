using System;
using System.IO;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;
using Grid = Infragistics.WebUI.UltraWebGrid.UltraWebGrid;

namespace UltraWebGrid.Tests
{
	public class DesignTests
	{
		[Fact]
		public void Scratch()
		{
			System.Text.StringBuilder log = new System.Text.StringBuilder();
			AppDomain.CurrentDomain.FirstChanceException += (o, e) => log.Append(e.Exception.ToString()).Append("\n---\n");
			Grid grid = new Grid("G");
			DesignerHost host = new DesignerHost(grid, null);
			grid.Site = host;
			string html = ((IProvideDesignTimeHtml)grid).GetDesignTimeHtml();
			File.WriteAllText("/tmp/design/empty.html", html + "\n-- changes " + host.Changes + " rows " + grid.Rows.Count + " cols " + grid.Columns.Count);
			string html2 = ((IProvideDesignTimeHtml)grid).GetDesignTimeHtml();
			File.WriteAllText("/tmp/design/empty2.html", html2 + "\n-- changes " + host.Changes);
			File.WriteAllText("/tmp/design/log.txt", log.ToString());
			for (int i = 0; i < 3; i++) { UltraGridColumn c = new UltraGridColumn(); c.HeaderText = "C" + i; grid.Columns.Add(c); }
			Type t = typeof(Grid).Assembly.GetType("Infragistics.WebUI.UltraWebGrid.RenderDesignHTML");
			object r = Activator.CreateInstance(t, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new object[] { grid.DisplayLayout }, null);
			StringWriter sw = new StringWriter();
			try { t.GetMethod("Render").Invoke(r, new object[] { new System.Web.UI.HtmlTextWriter(sw) }); }
			catch (Exception e) { sw.Write("\n" + e); }
			File.WriteAllText("/tmp/design/direct.html", sw.ToString());
		}
	}
}
