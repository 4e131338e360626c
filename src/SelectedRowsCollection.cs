using System;
using System.Collections;
using System.Text;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The rows selected in the grid (<see cref="UltraGridLayout.SelectedRows"/>).
	/// </summary>
	public class SelectedRowsCollection : CollectionBase, IStateManager
	{
		internal UltraGridLayout lo = null;
		private bool isTrackingViewState = false;
		private ArrayList serStrings = null;

		/// <summary>
		/// Initializes a new <see cref="SelectedRowsCollection"/>.
		/// </summary>
		public SelectedRowsCollection()
		{
		}

		/// <summary>
		/// Initializes a new <see cref="SelectedRowsCollection"/> for a layout.
		/// </summary>
		public SelectedRowsCollection(UltraGridLayout layout)
		{
			this.lo = layout;
		}

		/// <summary>
		/// The selected row at the given position, or null.
		/// </summary>
		public UltraGridRow this[int index]
		{
			get
			{
				if (index < 0 || index >= this.Count)
					return null;
				return (UltraGridRow)this.List[index];
			}
		}

		/// <summary>
		/// Adds a row to the selection unless it is already selected.
		/// </summary>
		public int Add(UltraGridRow row)
		{
			int i = this.index(row);
			return i != -1 ? i : this.List.Add(row);
		}

		/// <summary>
		/// Removes a row from the selection.
		/// </summary>
		public void Remove(UltraGridRow row)
		{
			if (this.List.Contains(row))
				this.List.Remove(row);
		}

		/// <summary>
		/// Returns true if the row is selected.
		/// </summary>
		public bool Contains(UltraGridRow row)
		{
			return this.List.Contains(row);
		}

		internal int index(UltraGridRow row)
		{
			return this.List.IndexOf(row);
		}

		// Path of a row as the row indexes from the top level down, e.g. "_2_0".
		internal static string GetRowPath(UltraGridRow row)
		{
			StringBuilder path = new StringBuilder();
			for (; row != null; row = row.ParentRow)
				path.Insert(0, "_" + row.Index.ToString());
			return path.ToString();
		}

		// Re-links the selection saved as row paths once the rows have been restored.
		internal void RestoreFromStrings()
		{
			if (this.serStrings == null || this.lo == null)
				return;

			foreach (string path in this.serStrings)
			{
				UltraGridRow row = this.lo.Rows.GetRowFromPath(path);
				if (row != null)
					this.Add(row);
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
			foreach (UltraGridRow row in this.InnerList)
				strings.Add(GetRowPath(row));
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
