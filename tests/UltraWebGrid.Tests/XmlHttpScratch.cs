using System;
using Xunit;

namespace UltraWebGrid.Tests
{
	public class XmlHttpScratch
	{
		static void P(string payload, params string[] more)
		{
			Response page = PageHost.Get("Xml.aspx");
			string[] f = new string[more.Length + 2];
			f[0] = "Grid"; f[1] = payload; more.CopyTo(f, 2);
			Response r = PageHost.Post(page, "Grid", "XmlHttpRequest", f);
			System.IO.File.AppendAllText("/tmp/xmlhttp-scratch.txt", "##### " + payload.Replace('\x01','!').Replace('\x02','^').Replace('\x04','$').Replace('\x06','=').Replace('\x03','~').Replace('\x05','#') + " " + string.Join(",", more) + "\n" + r.Html + "\n");
		}
		[Fact]
		public void All()
		{
			System.IO.File.WriteAllText("/tmp/xmlhttp-scratch.txt", "");
			P("LODXml\x01" + "3\x02\x02");
			P("Sort\x01" + "3\x02\x02" + "Amount DESC\x02" + "\x02" + "1|2\x02" + "false\x02" + "2");
			P("Sort\x01" + "\x02\x02" + "City DESC,CompanyName\x02" + "\x02");
			P("NeedMoreRows\x01" + "10\x02" + "10\x02" + "\x02");
			P("UpdateCell\x01" + "0\x02" + "2\x02" + "4\x02" + "5\x02" + "Berlin\x02" + "4_2");
			P("UpdateRow\x01" + "0\x02" + "0\x02" + "4\x02" + "5\x02" + "10\x04" + "UpdateCell\x06" + "City\x02" + "Berlin");
			P("UpdateRow\x01" + "1\x02" + "0\x02" + "\x02" + "\x02" + "10\x04" + "AddNewRow\x06" + "\x02" + "\x04UpdateCell\x06" + "CustomerID\x02" + "99");
			P("AddNewRow\x01" + "0\x02" + "\x02");
			P("DeleteRow\x01" + "0\x02" + "4\x02" + "5\x02" + "4");
			P("DeleteRow\x01" + "0\x02" + "4\x02" + "5\x02" + "4", "cancel", "XmlHTTPRequest");
		}
	}
}
