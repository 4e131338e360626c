namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data for the (Infragistics.WebUI.UltraWebGrid.UltraGridLayout).ItemFooter event.
	/// </summary>
	public class FooterEventArgs : UltraGridEventArgs
	{
		RowsCollection rows = null;

		internal FooterEventArgs(RowsCollection rows)
		{
			this.rows = rows;
		}

		/// <summary>
		/// The set of Rows that are displayed on the bottom of the grid.
		/// </summary>
		public RowsCollection Rows
		{
			get
			{ 
				return this.rows; 
			}
			// The setter lets a handler swap in a different rows collection.
			set
			{ 
				this.rows = value; 
			}
		}
	}
}
