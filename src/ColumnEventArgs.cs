namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data for the <see cref="UltraWebGrid.ColumnDblClick"/>.
	/// </summary>
	public class ColumnEventArgs : UltraGridEventArgs
	{
		private UltraGridColumn column  = null;
        private object          data    = null;

		/// <summary>
		/// Data remains null when this constructor is used.
		/// </summary>
		internal ColumnEventArgs(UltraGridColumn column)
		{
			this.column = column;
		}

        /// <summary>
        /// Carries an extra client-supplied object, which Data returns exactly as given.
        /// </summary>
        internal ColumnEventArgs(UltraGridColumn column, object data)
        {
            this.column = column;
            this.data   = data;
        }

		/// <summary>
		/// The column object that the double click event occurred on.
		/// </summary>
		public UltraGridColumn Column
		{
			get
			{ 
				return this.column; 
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
