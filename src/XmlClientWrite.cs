/*
 * Wraps a grid layout's XML in an indented "xml" element whose id is the layout name plus "_xml",
 * with SaveLayoutData writing the body.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace Infragistics.WebUI.UltraWebGrid
{
	public class XmlClientWrite : XmlWrite
	{
		#region Constructors
		public XmlClientWrite() : base() { }
		#endregion Constructors

		#region Public Methods
        

		public override void SaveLayout( UltraGridLayout lo, XmlTextWriter tw, bool bWriteStyles, bool bWriteBehaviors, bool bWriteColumns, bool bWriteData )
		{
			// Set before any element is written, so the whole output is indented three spaces per
			// level.
			tw.Formatting = Formatting.Indented;
			tw.Indentation = 3;
			
			tw.WriteStartElement("xml");
			tw.WriteAttributeString("id", lo.Name + "_xml");
			
			this.SaveLayoutData( lo, tw, bWriteStyles, bWriteBehaviors, bWriteColumns, bWriteData);
			
			// Runs after SaveLayoutData so everything it writes nests inside the "xml" element.
			tw.WriteEndElement();
		}

		#endregion Public Methods
	}
}
