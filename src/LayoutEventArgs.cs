namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data for the <see cref="UltraWebGrid.LayoutChanged"/> event.
	/// </summary>
	public class LayoutEventArgs : UltraGridEventArgs
	{
		private UltraGridLayout layout = null;

		internal LayoutEventArgs(UltraGridLayout layout)
		{
			this.layout = layout;
		}

		/// <summary>
		/// The old Layout object.
		/// </summary>
		public UltraGridLayout Layout
		{
			get
			{ 
				return layout; 
			}
			// Writable, so a handler can replace the layout object that the event carries.
			set
			{ 
				layout = value; 
			}
		}
	}
}
