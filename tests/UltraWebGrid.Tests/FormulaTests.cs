using System;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	/// <summary>Formulas of columns and footers, computed by the calc manager placed next to the grid.</summary>
	public class FormulaTests
	{
		// the texts of the cells whose id ends in the pattern (e.g. "\d+_4": column 4 of band 0), joined by ','
		static string Cells(Response page, string id)
		{
			string s = null;
			foreach (Match cell in Regex.Matches(page.Html, "<td id='Gridrc_" + id + "'[^>]*><nobr>(.*?)</nobr>"))
				s = (s == null ? "" : s + ",") + cell.Groups[1].Value;
			return s;
		}

		// the texts of footer cell Gridf_<id> in each footer row of the page, joined by ','
		static string Footers(Response page, string id)
		{
			string s = null;
			foreach (Match cell in Regex.Matches(page.Html, "<th id='Gridf_" + id + "'[^>]*>(.*?)(?=<th|</tr>)"))
				s = (s == null ? "" : s + ",") + Regex.Replace(cell.Groups[1].Value, "<[^>]*>", "");
			return s;
		}

		static Response Post(params string[] fields)
		{
			return PageHost.Post(PageHost.Get("Formula.aspx"), "", "", fields);
		}

		#region The job

		[Fact]
		public void ColumnFormulaShowsEachRowsProductAndFooterFormulaTheTotal()
		{
			Response page = PageHost.Get("Formula.aspx");
			Assert.Equal("15,60,135,240,375", Cells(page, "\\d+_4"));
			Assert.Equal("825", Footers(page, "0_4"));
		}

		[Fact]
		public void GroupedRowsShowTheFooterFormulaOfEachGroup()
		{
			Response page = Post("group", "1");
			Assert.Equal("15,135,375,60,240", Cells(page, "\\d+_4"));
			Assert.Equal("525,300", Footers(page, "0_4"));
		}

		[Fact]
		public void ChangedCellPostedBackChangesTheComputedValues()
		{
			// the state field carries the changed cell (row 1, column Quantity)
			string change = "<StateChange Type=\"ChangedCells\" Level=\"1_3\" Value=\"25\"></StateChange>";
			Response page = PageHost.Post(PageHost.Get("Formula.aspx"), "Grid", "", "Grid",
				Uri.EscapeDataString("<DisplayLayout><StateChanges>" + change + "</StateChanges></DisplayLayout>"));
			Assert.Equal("15,75,135,240,375", Cells(page, "\\d+_4"));
			Assert.Equal("840", Footers(page, "0_4"));
		}

		[Fact]
		public void SyntaxErrorShowsTheErrorValueWithFormulaErrorStyle()
		{
			Response page = Post("formula", "[UnitPrice] *", "footer", "sum([Amount]) +");
			Assert.Equal(5, Regex.Matches(page.Html, "<td id='Gridrc_\\d+_5' class='Grid-0-5-cec'[^>]*><nobr>#SYNTAX: value expected at position 14").Count);
			Assert.Contains(".Grid-0-5-cec{ background-color:Red;}", page.Html);
			Assert.Contains("<span style='height:100%;width:100%' class='Grid-0-5-fec'>#SYNTAX: value expected", page.Html);
			Assert.Contains(".Grid-0-5-fec{ background-color:Yellow;}", page.Html);

			page = Post("formula", "[UnitPrice] *", "error", "#ERR");
			Assert.Equal("#ERR,#ERR,#ERR,#ERR,#ERR", Cells(page, "\\d+_5"));
			// fixed, the column moves to the left and the error class follows the fixed cell class
			page = Post("formula", "[UnitPrice] *", "fixed", "1");
			Assert.Equal(5, Regex.Matches(page.Html, "<td id='Gridrc_\\d+_0' class='Grid-0-fcc Grid-0-0-cec'").Count);
		}

		#endregion

		#region The rules

		[Theory]
		[InlineData("sum([Quantity(*)]) - [Quantity]", "140,130,120,110,100")]
		[InlineData("[Amount()] - [Amount]", "810,765,690,585,450")]
		public void ReferencesToAllRowsAndToTheFooterOfAColumn(string formula, string cells)
		{
			Assert.Equal(cells, Cells(Post("formula", formula), "\\d+_5"));
		}

		[Fact]
		public void ReferencesReachChildAndParentBandsAndFootersSumTheirOwnRows()
		{
			Response page = PageHost.Get("FormulaBands.aspx");
			Assert.Equal("100,300,600", Footers(page, "1_2"));

			page = PageHost.Post(page, "", "", "f0", "sum([Orders/Amount]) + [Orders/Amount()]", "f1", "[Amount] * (1 - [../../Discount]) + [Amount(-1)]");
			Assert.Equal("200,600,1200", Cells(page, "\\d+_2"));
			string none = "The reference Orders(-1) is not valid here.";
			Assert.Equal(none + "," + none + ",260," + none + ",240,410", Cells(page, "\\d+_\\d+_3"));

			page = PageHost.Post(page, "", "", "f0", "sum([Orders/Test])", "f1", "[../../Test]");
			Assert.Equal("#CIRCULAR: sum([Orders/Test]),#CIRCULAR: sum([Orders/Test]),#CIRCULAR: sum([Orders/Test])", Cells(page, "\\d+_2"));
		}

		#endregion
	}
}
