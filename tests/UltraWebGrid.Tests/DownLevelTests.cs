using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	public class DownLevelTests
	{
		[Fact]
		public void Probe()
		{
			Response first = PageHost.Get("DownLevel.aspx");
			PageHost.Post(first, "Grid", "Sort:0_1");
			PageHost.Post(first, "Grid", "Page:2");
			PageHost.Post(first, "Grid", "Toggle:_0");
			PageHost.Post(first, "Grid", "GroupByDrop:group:0:2:true:band:0");
			Response ro = PageHost.Get("ReadOnly.aspx");
			PageHost.Post(ro, "", "", "level", "LevelTwo");
			PageHost.Post(ro, "Grid", "Sort:0_1", "level", "LevelOne");
			PageHost.Get("XmlFirst.aspx");
		}
	}
}
