namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data for the <see cref="UltraWebGrid.PageIndexChanged"/> event.
	/// </summary>
	public class PageEventArgs : UltraGridEventArgs
	{
		private int newPageIndex = 0;
		private int oldPageIndex = 0;

		/// <summary>
		/// The new index comes first and the old one second. Swapping them at a call site still
		/// compiles.
		/// </summary>
		internal PageEventArgs(int newPageIndex, int oldPageIndex)
		{
			this.newPageIndex = newPageIndex;
			this.oldPageIndex = oldPageIndex;
		}

		/// <summary>
		/// The new page index for the grid, changing this value for the PageIndexChanged event will change the page index for the current operation.
		/// </summary>
		public int NewPageIndex
		{
			get
			{ 
				return newPageIndex; 
			}
			// A handler may overwrite this value to redirect the current paging operation.
			set
			{
				newPageIndex = value;
			}
		}

		/// <summary>
		/// The old page index for the grid.
		/// </summary>
		public int OldPageIndex
		{
			get
			{ 
				return oldPageIndex; 
			}
			set
			{ 
				oldPageIndex = value;
			}
		}
	}
}
