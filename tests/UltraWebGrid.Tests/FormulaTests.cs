using System;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	/// <summary>Formulas of columns and footers computed by the calc manager on the page.</summary>
	public class FormulaTests
	{
		[Fact]
		public void Probe()
		{
			Response page = PageHost.Get("FormulaBands.aspx");
			PageHost.Post(page, "", "", "f0", "[Test] + 1", "f1", "[Amount] * (1 - [../../Discount])");
			PageHost.Post(page, "", "", "f0", "[Orders/Amount()]", "f1", "[../Amount] + [Test(-1)]");
			PageHost.Post(page, "", "", "f0", "sum([Test(*)])", "f1", "[Amount()]");
		}
	}
}
