using System;
using System.Collections;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The cells selected in the grid (<see cref="UltraGridLayout.SelectedCells"/>).
	/// </summary>
	public class SelectedCellsCollection : CollectionBase, IStateManager
	{
		internal UltraGridLayout lo = null;
		private bool isTrackingViewState = false;
		private ArrayList serStrings = null;

		/// <summary>
		/// Initializes a new <see cref="SelectedCellsCollection"/>.
		/// </summary>
		public SelectedCellsCollection()
		{
		}

		/// <summary>
		/// Initializes a new <see cref="SelectedCellsCollection"/> for a layout.
		/// </summary>
		public SelectedCellsCollection(UltraGridLayout layout)
		{
			this.lo = layout;
		}

		/// <summary>
		/// The selected cell at the given position, or null.
		/// </summary>
		public UltraGridCell this[int index]
		{
			get
			{
				if (index < 0 || index >= this.Count)
					return null;
				return (UltraGridCell)this.List[index];
			}
		}

		/// <summary>
		/// Adds a cell to the selection unless it is already selected.
		/// </summary>
		public int Add(UltraGridCell cell)
		{
			int i = this.index(cell);
			return i != -1 ? i : this.List.Add(cell);
		}

		/// <summary>
		/// Removes a cell from the selection.
		/// </summary>
		public void Remove(UltraGridCell cell)
		{
			if (this.List.Contains(cell))
				this.List.Remove(cell);
		}

		/// <summary>
		/// Returns true if the cell is selected.
		/// </summary>
		public bool Contains(UltraGridCell cell)
		{
			return this.List.Contains(cell);
		}

		internal int index(UltraGridCell cell)
		{
			return this.List.IndexOf(cell);
		}

		// Re-links the selection saved as "row path_cell index" once the rows have been restored.
		internal void RestoreFromStrings()
		{
			if (this.serStrings == null || this.lo == null)
				return;

			foreach (string path in this.serStrings)
			{
				int split = path.LastIndexOf('_');
				UltraGridRow row = this.lo.Rows.GetRowFromPath(path.Substring(0, split));
				UltraGridCell cell = row == null ? null : row.Cells[int.Parse(path.Substring(split + 1))];
				if (cell != null)
					this.Add(cell);
			}
			this.serStrings = null;
		}

		#region IStateManager

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return this.isTrackingViewState;
			}
		}

		void IStateManager.TrackViewState()
		{
			this.isTrackingViewState = true;
		}

		object IStateManager.SaveViewState()
		{
			if (this.Count == 0)
				return null;
			ArrayList strings = new ArrayList(this.Count);
			foreach (UltraGridCell cell in this.InnerList)
				strings.Add(SelectedRowsCollection.GetRowPath(cell.Row) + "_" + cell.Row.Cells.IndexOf(cell).ToString());
			return strings;
		}

		void IStateManager.LoadViewState(object savedState)
		{
			if (savedState == null)
				return;
			this.Clear();
			this.serStrings = (ArrayList)savedState;
		}

		#endregion IStateManager
	}
}
