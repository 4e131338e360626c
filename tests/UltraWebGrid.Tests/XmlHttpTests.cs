using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Xunit;

namespace UltraWebGrid.Tests
{
	/// <summary>XmlHTTP requests of a grid with Browser and LoadOnDemand Xml, and the XML island it answers with.</summary>
	public class XmlHttpTests
	{
		// posts a payload (command \x01 data) the way the client's XmlHTTP call does, with extra name/value pairs for the page
		static Response Request(string payload, params string[] fields)
		{
			string[] all = new string[fields.Length + 2];
			all[0] = "Grid";
			all[1] = payload;
			fields.CopyTo(all, 2);
			return PageHost.Post(PageHost.Get("Xml.aspx"), "Grid", "XmlHttpRequest", all);
		}

		// the grid's <xml> island, parsed
		static XmlDocument Island(Response r)
		{
			Match island = Regex.Match(r.Html, "<xml id='Grid_xml'>(.*?)</xml>", RegexOptions.Singleline);
			Assert.True(island.Success, "no closed <xml> island");
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(island.Groups[1].Value);
			return doc;
		}

		static XmlNamespaceManager ns = Namespaces();
		static XmlNamespaceManager Namespaces()
		{
			XmlNamespaceManager m = new XmlNamespaceManager(new NameTable());
			m.AddNamespace("g", "http://schemas.infragistics.com/WebGrid");
			m.AddNamespace("lit", "http://schemas.infragistics.com/WebGrid/Literal");
			return m;
		}

		// the events the page logged into the response's Tag
		static string Log(XmlDocument doc)
		{
			return HttpUtility.UrlDecode(doc.SelectSingleNode("/g:UltraWebGrid/g:XmlHTTPResponse/g:Tag", ns).InnerText);
		}

		// "level:value,value|…" of the Row elements under a path
		static string Rows(XmlDocument doc, string path)
		{
			string s = "";
			foreach (XmlElement row in doc.SelectNodes(path, ns))
			{
				s += (s.Length == 0 ? "" : "|") + row.GetAttribute("level", "http://schemas.infragistics.com/WebGrid/Literal") + ":";
				XmlNodeList values = row.SelectNodes("g:Cells/g:Cell/g:Value", ns);
				for (int i = 0; i < values.Count; i++)
					s += (i == 0 ? "" : ",") + values[i].InnerText;
			}
			return s;
		}

		[Fact]
		public void PageCarriesLayoutAndTheFirstRowsInAClosedXmlIsland()
		{
			Response page = PageHost.Get("Xml.aspx");
			Assert.Contains("/ig_common/20043/scripts/ig_WebGrid_xml.js", page.Html);
			Assert.Matches("<style type=\"text/css\"><!--\\s*\\.Grid-hc\\{", page.Html);
			Assert.Contains("igtbl_Grid_GridProps = [", page.Html);
			Assert.Contains("igtbl_Grid_Columns_1 = [", page.Html);
			XmlDocument doc = Island(page);
			Assert.Equal("Grid", ((XmlElement)doc.SelectSingleNode("/g:UltraWebGrid/g:Header/g:UltraGridLayout", ns)).GetAttribute("Name"));
			Assert.Equal(2, doc.SelectNodes("/g:UltraWebGrid/g:Header/g:UltraGridLayout/g:Bands/g:Band", ns).Count);
			// RowsRange rows of the 30; their child rows load on demand
			XmlNodeList rows = doc.SelectNodes("/g:UltraWebGrid/g:Body/g:Rows/g:Row", ns);
			Assert.Equal(10, rows.Count);
			Assert.Equal("1 Company 1 City 1", string.Join(" ", rows[0].SelectNodes("g:Cells/g:Cell/g:Value", ns).Cast<XmlNode>().Select(n => n.InnerText)));
			Assert.Null(doc.SelectSingleNode("//g:XmlHTTPResponse", ns));
			// the DHTML frame follows the island with headers and an empty body; the startup script builds the rows
			Assert.Matches("</xml><input type='hidden' id='Grid' name='Grid' value=\"\"><table [^>]*id='Grid_main'.*<th id='Gridc_0_1' [^>]*><nobr>CompanyName</nobr>.*<tbody></tbody></table>", page.Html);
			Assert.DoesNotContain("<td id='Gridrc_", page.Html);
			Assert.Contains("igtbl_Grid_XmlGridProps = [30,", page.Html);
			Assert.Contains("var oGrid = igtbl_initGrid(\"Grid\");", page.Html);
			// a row's style with its size and a border side's colour and width
			Response styled = Request("LODXml\x01" + "3\x02\x02\x02" + "Amount;OrderID;CustomerID\x02" + "1", "style", "1");
			Assert.Matches("<DefaultStyle>\\s*<Border><Color><Top>Red</Top></Color><Width><Top>2px</Top></Width></Border><Dimensions><Height>20px</Height>\\s*<Width>300px</Width>", styled.Html);
			// Netscape (posting its first request) gets the rows in DHTML, each with its data key
			Response netscape = PageHost.Site.Process("Xml.aspx", "netscape=1&key=%27%3C%26%3E", null);
			Assert.Contains("<tr id='Gridr_0' lit:DataKey='1&#39;&lt;&amp;&gt;'", netscape.Html);
		}

		[Fact]
		public void LoadRequestsAnswerWithTheAskedRows()
		{
			// children of row 3, with band 1's columns in a posted order: each cell once, in that order
			XmlDocument doc = Island(Request("LODXml\x01" + "3\x02\x02\x02" + "Amount;OrderID;CustomerID\x02" + "1"));
			Assert.Equal("InitializeDataSource|XmlHTTPRequest: LoadChildRows 1 - 3  |", Log(doc));
			Assert.Equal("3_0:4,Company 4,City 0", Rows(doc, "/g:UltraWebGrid/g:Body/g:Rows/g:Row"));
			Assert.Equal("0_0_0:4,41,4|0_1_1:8,42,4", Rows(doc, "/g:UltraWebGrid/g:Body/g:Rows/g:Row/g:Rows/g:Row"));

			// sorting them: band 1 column 2 (Amount), not grouped, descending
			doc = Island(Request("Sort\x01" + "3\x02\x02\x02\x02" + "1|2\x02" + "false\x02" + "2"));
			Assert.Equal("InitializeDataSource|XmlHTTPRequest: Sort 1 - 3  |", Log(doc));
			Assert.Equal("0_0_0:42,4,8|0_1_1:41,4,4", Rows(doc, "/g:UltraWebGrid/g:Body/g:Rows/g:Row/g:Rows/g:Row"));

			// the next RowsRange rows of band 0 from row 10
			doc = Island(Request("NeedMoreRows\x01" + "10\x02" + "10\x02\x02"));
			Assert.Equal("InitializeDataSource|XmlHTTPRequest: LoadMoreRows 0 - 10  |", Log(doc));
			Assert.Equal(10, doc.SelectNodes("/g:UltraWebGrid/g:Body/g:Rows/g:Row", ns).Count);
			Assert.Equal("10_10:11,Company 11,City 3", Rows(doc, "/g:UltraWebGrid/g:Body/g:Rows/g:Row[1]"));

			// a cancelled request answers nothing
			Assert.Equal("", Request("LODXml\x01" + "3\x02\x02", "cancel", "XmlHTTPRequest").Html);
		}

		[Fact]
		public void UpdateRequestsAnswerWithTheChangedRow()
		{
			XmlDocument doc = Island(Request("UpdateCell\x01" + "0\x02" + "2\x02" + "4\x02" + "5\x02" + "Berlin\x02" + "4_2"));
			Assert.Equal("InitializeDataSource|XmlHTTPRequest: UpdateCell 0 City 4 5 Berlin|UpdateCell: City City 1 > Berlin|UpdateGrid|", Log(doc));
			Assert.Equal("4_4:5,Company 5,Berlin", Rows(doc, "/g:UltraWebGrid/g:XmlHTTPResponse/g:Row"));
			Assert.Null(doc.SelectSingleNode("/g:UltraWebGrid/g:Body", ns));

			doc = Island(Request("UpdateRow\x01" + "0\x02" + "0\x02" + "4\x02" + "5\x02" + "10\x04" + "UpdateCell\x06" + "City\x02" + "Berlin"));
			Assert.Equal("InitializeDataSource|XmlHTTPRequest: UpdateRow 0 - -1 5 5,Company 5,Berlin|UpdateCell: City City 1 > Berlin|"
				+ "UpdateRow: 5,Company 5,City 1 > 5,Company 5,Berlin|UpdateGrid|", Log(doc));
			Assert.Equal("4_4:5,Company 5,Berlin", Rows(doc, "/g:UltraWebGrid/g:XmlHTTPResponse/g:Row"));

			// a band 0 row added through UpdateRow: appended after the RowsRange bound rows; refused (nothing answered) when adding isn't allowed
			string add = "UpdateRow\x01" + "1\x02" + "0\x02\x02\x02" + "10\x04" + "AddNewRow\x06\x02\x04" + "UpdateCell\x06" + "CustomerID\x02" + "99";
			doc = Island(Request(add, "add", "1"));
			Assert.Equal("InitializeDataSource|XmlHTTPRequest: UpdateRow 0 - -1  99,,|AddRow: 0 99,,|UpdateCell: CustomerID  > 99|UpdateRow: - > 99,,|UpdateGrid|", Log(doc));
			Assert.Equal("10_10:99,,", Rows(doc, "/g:UltraWebGrid/g:XmlHTTPResponse/g:Row"));
			Assert.Equal("", Request(add).Html);

			doc = Island(Request("AddNewRow\x01" + "0\x02\x02"));
			Assert.Equal("InitializeDataSource|XmlHTTPRequest: AddNewRow 0 - -1  |", Log(doc));
		}

		[Fact]
		public void DeleteRequestAnswersWithTheRowAndACancelWithNoRows()
		{
			string delete = "DeleteRow\x01" + "0\x02" + "4\x02" + "5\x02" + "4";
			XmlDocument doc = Island(Request(delete));
			Assert.Equal("InitializeDataSource|XmlHTTPRequest: DeleteRow 0 - 4 5 5,Company 5,City 1|DeleteRow: 4 5,Company 5,City 1|UpdateGrid|", Log(doc));
			Assert.Equal("4_4:5,Company 5,City 1", Rows(doc, "/g:UltraWebGrid/g:XmlHTTPResponse/g:Row"));

			Response cancelled = Request(delete, "cancel", "XmlHTTPRequest");
			Assert.DoesNotContain("<html>", cancelled.Html);
			doc = Island(cancelled);
			Assert.Equal("InitializeDataSource|XmlHTTPRequest: DeleteRow 0 - 4 5 5,Company 5,City 1|", Log(doc));
			Assert.Equal("true", doc.SelectSingleNode("/g:UltraWebGrid/g:XmlHTTPResponse/g:Cancel", ns).InnerText);
			Assert.Equal(0, doc.SelectNodes("//g:Row", ns).Count);
		}
	}
}
