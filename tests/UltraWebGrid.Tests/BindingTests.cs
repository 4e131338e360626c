using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGrid.Tests
{
	/// <summary>Binding each kind of data source and rendering the up-level grid.</summary>
	public class BindingTests
	{
		/// <summary>Checks the nesting of the table tags outside scripts (a td/th may stay open, as HTML allows); null when well formed.</summary>
		internal static string TableStructureError(string html)
		{
			html = Regex.Replace(html, "<script.*?</script>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			Stack<string> open = new Stack<string>();
			foreach (Match m in Regex.Matches(html, "<(/?)(table|thead|tbody|tfoot|tr|td|th)\\b", RegexOptions.IgnoreCase))
			{
				string tag = m.Groups[2].Value.ToLower(), top = open.Count > 0 ? open.Peek() : "";
				bool close = m.Groups[1].Value == "/", cell = tag == "td" || tag == "th";
				if ((top == "td" || top == "th") && (cell && !close || tag == "tr" && close))
				{
					open.Pop();
					top = open.Count > 0 ? open.Peek() : "";
				}
				string parents = tag == "table" ? ",,td,th," : cell ? ",tr," : tag == "tr" ? ",table,thead,tbody,tfoot," : ",table,";
				if (close ? top != tag : !parents.Contains("," + top + ","))
					return m.Value + " in <" + top + "> at: " + html.Substring(m.Index, System.Math.Min(200, html.Length - m.Index));
				if (close)
					open.Pop();
				else
					open.Push(tag);
			}
			return open.Count == 0 ? null : "unclosed <" + open.Peek() + ">";
		}

		private static Response Get(string page)
		{
			Response response = PageHost.Get(page);
			Assert.True(response.Html.Contains("igtbl_initGrid(\"Grid\")"), response.Html);
			Assert.Null(TableStructureError(response.Html));
			return response;
		}

		[Fact]
		public void DataTableRendersItsRowsColumnsAndArrays()
		{
			Response page = Get("Table.aspx");
			Assert.Equal(20, page.Count("<tr id='Gridr_"));
			Assert.Contains("<td id='Gridrc_19_1' class='Grid-0-ic'><nobr>Company 20</nobr>", page.Html);
			Assert.Contains("<th id='Gridc_0_2' columnNo='2' class='Grid-hc'><nobr>City</nobr>", page.Html);
			Assert.Contains("[\"Customers\",", page.Html);
			Assert.Contains("[\"CompanyName\",\"CompanyName\",8,", page.Html);
			Assert.Contains("igtbl_Grid_Events = [", page.Html);
			Assert.Contains("layout=1 band=1 row=20", page.Html);
		}

		[Fact]
		public void GridStylesSetInMarkupBeforeInitReachTheFrame()
		{
			Response page = Get("Table.aspx");
			Assert.Contains("id='Grid_main' style=\"overflow:hidden;table-layout:fixed;width:400px;height:300px;background:#FFEEDD;border-color:#112233;\"", page.Html);
		}

		[Fact]
		public void DataSetWithRelationRendersTheChildBand()
		{
			Response page = Get("BindingRelation.aspx");
			Assert.Contains("[\"Customers\",", page.Html);
			Assert.Contains("[\"Orders\",", page.Html);
			Assert.Contains("igtbl_Grid_Columns_1 = [", page.Html);
			Assert.Equal(3, Regex.Matches(page.Html, "<tr id='Gridr_\\d+' sizing='0' showExpand='true'>").Count);
			Assert.Equal(3, page.Count("hiddenRow='true'>"));
			Assert.Equal(3, page.Count("bandNo='1'"));
			Assert.Equal(6, Regex.Matches(page.Html, "<tr id='Gridr_\\d+_\\d+'").Count);
			Assert.Contains("<td id='Gridrc_2_2_0'><nobr>33</nobr>", page.Html);
			Assert.Contains("layout=1 band=2 row=9", page.Html);
		}

		[Fact]
		public void ObjectListRendersTheChildBandOfItsListProperty()
		{
			Response page = Get("BindingObjects.aspx");
			Assert.Contains("<td id='Gridrc_1_1'><nobr>Company 2</nobr>", page.Html);
			Assert.DoesNotContain("Gridc_0_2", page.Html);
			Assert.Contains("<th id='Gridc_1_1' columnNo='1' class='Grid-hc'><nobr>Amount</nobr>", page.Html);
			Assert.Equal(3, page.Count("bandNo='1'"));
			Assert.Equal(6, Regex.Matches(page.Html, "<tr id='Gridr_\\d+_\\d+'").Count);
			Assert.Contains("<td id='Gridrc_2_2_0'><nobr>33</nobr>", page.Html);
			Assert.Contains("layout=1 band=2 row=9", page.Html);
		}

		[Fact]
		public void DataReaderRendersItsRows()
		{
			Response page = Get("BindingReader.aspx");
			Assert.Equal(4, page.Count("<tr id='Gridr_"));
			Assert.Contains("<td id='Gridrc_3_1'><nobr>Product 4</nobr>", page.Html);
			Assert.Contains("[\"ProductID\",\"ProductID\",3,", page.Html);
		}

		[Fact]
		public void DeclaredColumnsStylesPagerAndFooters()
		{
			Response page = Get("BindingMarkup.aspx");
			Assert.Contains("<nobr>Company name</nobr>", page.Html);
			Assert.Contains("<nobr>Town</nobr>", page.Html);
			Assert.DoesNotContain("Gridc_0_2", page.Html);
			Assert.Contains(".Grid-hc{ color:#123456; background-color:#ABCDEF; vertical-align:top;}", page.Html);
			Assert.Contains(".Grid-0-aic{ color:#123456; background-color:#EEEEEE; }", page.Html);
			Assert.Contains("<th id='Gridc_0_1' columnNo='1' class='myHeader Grid-hc'>", page.Html);
			Assert.Contains("<td id='Gridrc_0_1' class='Grid-0-ic townCell' style=' font-weight:bold;'", page.Html);
			Assert.Contains("<td id='Gridrc_1_0' class='Grid-0-aic firstCell' style=' color:Red;'", page.Html);
			Assert.Contains("<tfoot><tr>", page.Html);
			Assert.Equal(2, page.Count("__doPostBack('Grid','Page:2')"));
		}

		[Fact]
		public void ClientSideEventsGoIntoTheEventsArray()
		{
			Response page = Get("BindingMarkup.aspx");
			Assert.Contains("[\"myAfterCellUpdate\", 1],", page.Html);
			Assert.Contains("[\"myMouseOver\", 0],", page.Html);
		}
	}
}
