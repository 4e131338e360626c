namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data for the <see cref="UltraWebGrid.SelectedRowsChange"/> event.
	/// </summary>
	public class SelectedRowsEventArgs : UltraGridEventArgs
	{
		private SelectedRowsCollection selectedRows = null;

		internal SelectedRowsEventArgs(SelectedRowsCollection selectedRows)
		{
			this.selectedRows = selectedRows;
		}

		/// <summary>
		/// The rows selected after the change.
		/// </summary>
		public SelectedRowsCollection SelectedRows
		{
			get
			{
				return this.selectedRows;
			}
		}
	}

	/// <summary>
	/// Provides data for the <see cref="UltraWebGrid.SelectedCellsChange"/> event.
	/// </summary>
	public class SelectedCellsEventArgs : UltraGridEventArgs
	{
		private SelectedCellsCollection selectedCells = null;

		internal SelectedCellsEventArgs(SelectedCellsCollection selectedCells)
		{
			this.selectedCells = selectedCells;
		}

		/// <summary>
		/// The cells selected after the change.
		/// </summary>
		public SelectedCellsCollection SelectedCells
		{
			get
			{
				return this.selectedCells;
			}
		}
	}

	/// <summary>
	/// Provides data for the <see cref="UltraWebGrid.SelectedColumnsChange"/> event.
	/// </summary>
	public class SelectedColumnsEventArgs : UltraGridEventArgs
	{
		private SelectedColsCollection selectedColumns = null;

		internal SelectedColumnsEventArgs(SelectedColsCollection selectedColumns)
		{
			this.selectedColumns = selectedColumns;
		}

		/// <summary>
		/// The columns selected after the change.
		/// </summary>
		public SelectedColsCollection SelectedColumns
		{
			get
			{
				return this.selectedColumns;
			}
		}
	}
}
