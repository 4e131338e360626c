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
			Grid grid = new Grid("G");
			DesignerHost host = new DesignerHost(grid, null);
			grid.Site = host;
			string html = ((IProvideDesignTimeHtml)grid).GetDesignTimeHtml();
			File.WriteAllText("/tmp/design/empty.html", html + "\n-- changes " + host.Changes + " rows " + grid.Rows.Count + " cols " + grid.Columns.Count);
			string html2 = ((IProvideDesignTimeHtml)grid).GetDesignTimeHtml();
			File.WriteAllText("/tmp/design/empty2.html", html2 + "\n-- changes " + host.Changes);
		}
	}
}
