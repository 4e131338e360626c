namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data about the grid when the grid is reset.
	/// </summary>
	public class UpdateEventArgs : UltraGridEventArgs
	{
		UltraWebGrid grid = null;

		internal UpdateEventArgs(UltraWebGrid grid)
		{
			this.grid = grid;
		}

		/// <summary>
		/// This is the grid class.
		/// </summary>
		public UltraWebGrid Grid
		{
			get
			{ 
				return grid; 
			}
			// The setter lets a handler replace the grid reference that the event carries.
			set
			{ 
				grid = value;
			}
		}
	}
}
