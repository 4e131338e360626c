using System;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	/// <summary>Footers and summaries, value lists, templated columns and row edit templates, plug-in renderers, export.</summary>
	public class FooterTests
	{
		// the texts of the footer cells of band 0 in each tfoot of the page, one string per footer row
		static string[] Footers(Response page)
		{
			MatchCollection feet = Regex.Matches(page.Html, "<tfoot.*?</tfoot>", RegexOptions.Singleline);
			string[] result = new string[feet.Count];
			for (int i = 0; i < feet.Count; i++)
				foreach (Match cell in Regex.Matches(feet[i].Value, "<th id='Gridf_0_\\d+'[^>]*>(.*?)</th>", RegexOptions.Singleline))
					result[i] += (result[i] == null ? "" : ",") + Regex.Replace(cell.Groups[1].Value, "<[^>]*>|\\s", "");
			return result;
		}

		#region Footers

		[Fact]
		public void FooterShowsTheSummaryOfItsColumn()
		{
			Response page = PageHost.Get("FooterSum.aspx");
			Assert.Equal(new[] { "Total,,150,3.75,2.5,2004-01-01,3,6" }, Footers(page));
		}

		#endregion
	}
}
