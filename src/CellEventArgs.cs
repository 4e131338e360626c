namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data for the <see cref="UltraWebGrid.CellDblClick"/>
	/// </summary>
	public class CellEventArgs : UltraGridEventArgs
	{
		private UltraGridCell cell = null;
        private object        data = null;

		/// <summary>
		/// Data stays null when this constructor is used.
		/// </summary>
		internal CellEventArgs(UltraGridCell cell)
		{
			this.cell = cell;
		}

        /// <summary>
        /// The data object is stored as given and returned unchanged by Data.
        /// </summary>
        internal CellEventArgs(UltraGridCell cell, object data)
        {
            this.cell = cell;
            this.data = data;
        }

		/// <summary>
		/// The cell object that was double clicked
		/// </summary>
		public UltraGridCell Cell
		{
			get
			{ 
				return this.cell; 
			}
		}

        /// <summary>
        /// Client data.
        /// </summary>
        public object Data
        {
            get
            { 
                return this.data; 
            }
        }
	}
}
