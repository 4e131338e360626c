using System;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	/// <summary>Formulas of columns and footers computed by the calc manager on the page.</summary>
	public class FormulaTests
	{
		static string State(string level, string value)
		{
			return Uri.EscapeDataString("<DisplayLayout><StateChanges><StateChange Type=\"ChangedCells\" Level=\"" + level + "\" Value=\"" + Uri.EscapeDataString(value) + "\"></StateChange></StateChanges></DisplayLayout>");
		}

		[Fact]
		public void Probe()
		{
			Response page = PageHost.Get("Formula.aspx");
			PageHost.Post(page, "", "", "group", "1");
			PageHost.Post(page, "Grid", "", "Grid", State("1_3", "25"));
			PageHost.Post(page, "", "", "formula", "[UnitPrice] *");
			PageHost.Post(page, "", "", "formula", "1 + 2 * 3 ^ 2 - [Quantity] / 5");
			PageHost.Post(page, "", "", "formula", "[Test] + 1");
			PageHost.Post(page, "", "", "formula", "sum([Quantity]) + count([UnitPrice(*)])");
		}
	}
}
