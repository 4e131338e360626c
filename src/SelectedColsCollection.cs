using System;
using System.Collections;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The columns selected in the grid (<see cref="UltraGridLayout.SelectedColumns"/>).
	/// </summary>
	public class SelectedColsCollection : CollectionBase, IStateManager
	{
		internal UltraGridLayout lo = null;
		private bool isTrackingViewState = false;
		private ArrayList serStrings = null;

		/// <summary>
		/// Initializes a new <see cref="SelectedColsCollection"/>.
		/// </summary>
		public SelectedColsCollection()
		{
		}

		/// <summary>
		/// Initializes a new <see cref="SelectedColsCollection"/> for a layout.
		/// </summary>
		public SelectedColsCollection(UltraGridLayout layout)
		{
			this.lo = layout;
		}

		/// <summary>
		/// The selected column at the given position, or null.
		/// </summary>
		public UltraGridColumn this[int index]
		{
			get
			{
				if (index < 0 || index >= this.Count)
					return null;
				return (UltraGridColumn)this.List[index];
			}
		}

		/// <summary>
		/// Adds a column to the selection unless it is already selected.
		/// </summary>
		public int Add(UltraGridColumn column)
		{
			int i = this.index(column);
			return i != -1 ? i : this.List.Add(column);
		}

		/// <summary>
		/// Removes a column from the selection.
		/// </summary>
		public void Remove(UltraGridColumn column)
		{
			if (this.List.Contains(column))
				this.List.Remove(column);
		}

		/// <summary>
		/// Returns true if the column is selected.
		/// </summary>
		public bool Contains(UltraGridColumn column)
		{
			return this.List.Contains(column);
		}

		internal int index(UltraGridColumn column)
		{
			return this.List.IndexOf(column);
		}

		// Re-links the selection saved as "band index_column index" once the bands have been restored.
		internal void RestoreFromStrings()
		{
			if (this.serStrings == null || this.lo == null)
				return;

			foreach (string path in this.serStrings)
			{
				string[] parts = path.Split('_');
				UltraGridBand band = this.lo.Bands[int.Parse(parts[0])];
				UltraGridColumn column = band == null ? null : band.Columns[int.Parse(parts[1])];
				if (column != null)
					this.Add(column);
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
			foreach (UltraGridColumn column in this.InnerList)
				strings.Add(column.Band.Index.ToString() + "_" + column.Index.ToString());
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
