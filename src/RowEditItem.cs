using System.Web.UI;
using System.ComponentModel;
using System.Resources;

using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	///		Used to create the edit item template that will be displayed
	///		on the Row Items of the grid. It has the same behavior as the
	///		EditItem.
	/// </summary>
	[ToolboxItem(false)]
	public class RowEditItem : System.Web.UI.Control, System.Web.UI.INamingContainer
	{
		/// <summary>
		/// Initializes a new <see cref="RowEditItem"/> instance.
		/// </summary>
		/// <param name="band"></param>
		public RowEditItem(UltraGridBand band)
		{
			this.band = band;
		}

		#region member vars
		private UltraGridBand band;
		#endregion member vars
	}
}
