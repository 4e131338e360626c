namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data for the <see cref="UltraWebGrid.Click"/> event.
	/// </summary>
	public class ClickEventArgs : UltraGridEventArgs
	{
		/// <summary>
		/// These fields have no setters, so handlers can read them but not change them.
		/// </summary>
		UltraGridRow	row		= null;
		UltraGridColumn column	= null;
		UltraGridCell	cell	= null;

		/// <summary>
		/// Each argument is stored as given and any may be null, so handlers should test each
		/// property before using it.
		/// </summary>
		internal ClickEventArgs(UltraGridRow row, UltraGridColumn column, UltraGridCell cell)
		{
			this.row	= row;
			this.column	= column;
			this.cell	= cell;
		}

		/// <summary>
		/// The object for the clicked row, may be null if a column heading was clicked
		/// </summary>
		public UltraGridRow Row
		{
			get
			{ 
				return row; 
			}
		}

		/// <summary>
		/// The object for the clicked column, may be null if a row was clicked
		/// </summary>
		public UltraGridColumn Column
		{
			get
			{ 
				return column; 
			}
		}

		/// <summary>
		/// The Cell object for the given click event.
		/// </summary>
		public UltraGridCell Cell
		{
			get
			{ 
				return cell; 
			}
		}
	}
}
