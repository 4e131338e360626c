namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data for the <see cref="UltraWebGrid.RowDblClick"/>
	/// </summary>
	public class RowEventArgs : UltraGridEventArgs
	{
		private UltraGridRow	row		= null;
        private object          data	= null;

		/// <summary>
		/// Data stays null when this constructor is used.
		/// </summary>
		internal RowEventArgs(UltraGridRow row)
		{
			this.row = row;
		}

        /// <summary>
        /// Carries an extra client-supplied object, which Data returns unchanged.
        /// </summary>
        internal RowEventArgs(UltraGridRow row, object data)
        {
            this.row  = row;
            this.data = data ;
        }
                
		/// <summary>
		/// The row object that was double clicked
		/// </summary>
		public UltraGridRow Row
		{
			get
			{ 
				return this.row; 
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
