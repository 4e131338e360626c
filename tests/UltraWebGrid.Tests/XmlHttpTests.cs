using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Xunit;

namespace UltraWebGrid.Tests
{
	/// <summary>XmlHTTP requests of a grid with Browser and LoadOnDemand Xml, and the XML it answers with (PROTOCOL 2.6, 2.7, 2.8 example 7).</summary>
	public class XmlHttpTests
	{
		[Fact]
		public void Scratch()
		{
			Response page = PageHost.Get("Xml.aspx");
			Response r = PageHost.Post(page, "Grid", "XmlHttpRequest", "Grid", "LODXml\x01" + "3\x02\x02");
			Assert.Equal("", r.Html);
		}
	}
}
