namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data for the <see cref="UltraWebGrid.SortBand"/> event.
	/// </summary>
	public class BandEventArgs : UltraGridEventArgs
	{
		private UltraGridBand band = null;
		
		internal BandEventArgs(UltraGridBand band)
		{
			this.band = band;
		}

		/// <summary>
		/// The band that is about to be sorted.
		/// </summary>
		public UltraGridBand Band
		{
			get
			{ 
				return this.band; 
			}
			// The setter lets a handler replace the band that this event carries.
			set
			{ 
				this.band = value;
			}
		}
	}
}
