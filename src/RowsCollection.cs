using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;

using Infragistics.WebUI.CalcEngine;
using Infragistics.WebUI.UltraWebGrid.UltraCalc;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// A collection of rows of one band: the top level rows of the grid, the child rows of a row
	/// or the rows grouped under a <see cref="GroupByRow"/>.
	/// </summary>
	/// <remarks>
	/// While view state is tracked the collection records its changes as collection change triplets
	/// (see UltraWebGrid.CreateCollectionChangeTriplet): 0 = a row inserted at the index, 1 = the row at the
	/// index removed, 3 = a group-by row appended (the 1 entries that follow it move the first plain rows
	/// into that group-by row), 4 = the group-by rows replaced by their rows. LoadViewState replays them to
	/// recreate the rows and then restores the state of each row by its position.
	/// </remarks>
	[PersistenceMode(PersistenceMode.InnerProperty)]
	public class RowsCollection : KeyedObjectCollectionBase, IStateManager, IEnumerable
	{
		// change triplet operations used by the grouping (UltraWebGrid.GroupRows/UnGroupRows)
		internal const ushort groupRowInsert = 3;
		internal const ushort unGroup = 4;
		// index of a removal that stands for clearing the whole collection
		private const uint clearIndex = uint.MaxValue;

		private UltraGridBand band = null;
		private bool isTrackingViewState = false;
		private Hashtable footerTexts = new Hashtable();
		private FooterValue footer = null;
		private RowsCollectionReference calcReference = null;

		internal ArrayList changes = new ArrayList();

		/// <summary>
		/// Compare the texts of the rows case sensitively when sorting.
		/// </summary>
		internal bool bCaseSensitive = false;

		/// <summary>
		/// Initializes a new <see cref="RowsCollection"/>.
		/// </summary>
		public RowsCollection()
		{
		}

		/// <summary>
		/// Initializes a new <see cref="RowsCollection"/>.
		/// </summary>
		/// <param name="trackViewState">True to start tracking view state.</param>
		public RowsCollection(bool trackViewState)
		{
			if (trackViewState)
				((IStateManager)this).TrackViewState();
		}

		#region Properties

		/// <summary>
		/// Returns false: rows can be added and removed.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The row at the given position, or null.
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
		/// The band the rows belong to.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGridBand Band
		{
			get
			{
				return this.band;
			}
			set
			{
				this.band = value;
			}
		}

		internal bool IsTrackingViewState
		{
			get
			{
				return this.isTrackingViewState;
			}
		}

		internal RowsCollectionReference CalcReference
		{
			get
			{
				// During initialization the layout may not be set yet.
				if (this.calcReference == null && this.band != null && this.band.Layout != null)
					this.calcReference = new RowsCollectionReference(this);
				return this.calcReference;
			}
		}

		// The footer values the calc manager computed for the footer formulas of these rows.
		internal FooterValue Footer
		{
			get
			{
				if (this.footer == null)
					this.footer = new FooterValue(this);
				return this.footer;
			}
		}

		// The number of data rows, counting the rows under group-by rows instead of the group-by rows.
		internal int CountPlanes
		{
			get
			{
				int count = 0;
				for (int i = 0; i < this.Count; i++)
					count += this[i] is GroupByRow ? this[i].Rows.CountPlanes : 1;
				return count;
			}
		}

		#endregion Properties

		#region Add, Insert, Remove, Clear

		/// <summary>
		/// Adds a row to the end of the collection.
		/// </summary>
		public int Add(UltraGridRow row)
		{
			return this.Add(row, true, true);
		}

		/// <summary>
		/// Adds a row to the end of the collection.
		/// </summary>
		/// <param name="row">The row to add.</param>
		/// <param name="trackViewState">True to record the addition in view state (when it is tracked).</param>
		/// <param name="notifyCalcManager">True to let the calc manager know that the rows changed.</param>
		public int Add(UltraGridRow row, bool trackViewState, bool notifyCalcManager)
		{
			if (trackViewState)
				this.RecordInsert(row, this.Count);
			int index = base.InternalAdd(row);
			if (notifyCalcManager)
				this.NotifyCalcManager_RowsChanged();
			return index;
		}

		// Adds a row without recording it, for rows whose move the caller records itself.
		internal int InternalAdd(UltraGridRow row)
		{
			return base.InternalAdd(row);
		}

		/// <summary>
		/// Inserts a row at the given position.
		/// </summary>
		public void Insert(int index, UltraGridRow row)
		{
			this.Insert(index, row, true);
		}

		/// <summary>
		/// Inserts a row at the given position.
		/// </summary>
		/// <param name="index">The position; a position past the end adds the row.</param>
		/// <param name="row">The row to insert.</param>
		/// <param name="trackViewState">True to record the insertion in view state (when it is tracked).</param>
		public void Insert(int index, UltraGridRow row, bool trackViewState)
		{
			if (trackViewState)
				this.RecordInsert(row, Math.Min(index, this.Count));
			this.InternalInsert(index, row);
			this.NotifyCalcManager_RowsChanged();
		}

		/// <summary>
		/// Removes a row.
		/// </summary>
		public void Remove(UltraGridRow row)
		{
			this.Remove(row, true);
		}

		/// <summary>
		/// Removes a row.
		/// </summary>
		/// <param name="row">The row to remove.</param>
		/// <param name="trackViewState">True to record the removal in view state (when it is tracked).</param>
		public void Remove(UltraGridRow row, bool trackViewState)
		{
			int index = this.index(row);
			if (index != -1)
				this.RemoveAt(index, trackViewState);
		}

		/// <summary>
		/// Removes the row at the given position.
		/// </summary>
		public new void RemoveAt(int index)
		{
			this.RemoveAt(index, true);
		}

		private void RemoveAt(int index, bool trackViewState)
		{
			UltraGridRow row = this[index];
			if (row == null)
				return;

			// A removed row can no longer be selected or active.
			UltraGridLayout layout = this.band == null ? null : this.band.Layout;
			if (layout != null)
			{
				layout.SelectedRows.Remove(row);
				if (layout.ActiveCell != null && layout.ActiveCell.Row == row)
					layout.ActiveCell = null;
				if (layout.ActiveRow == row)
					layout.ActiveRow = null;
			}

			if (trackViewState && this.isTrackingViewState)
				this.RecordChange(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, (uint)index, 0));
			this.InternalRemoveAt(index);
			this.NotifyCalcManager_RowsChanged();
		}

		/// <summary>
		/// Removes all rows.
		/// </summary>
		public new void Clear()
		{
			this.Clear(true);
		}

		/// <summary>
		/// Removes all rows.
		/// </summary>
		/// <param name="trackViewState">True to record the clearing in view state (when it is tracked).</param>
		public void Clear(bool trackViewState)
		{
			// Nothing recorded before a clear matters after it, so the clear replaces the recorded changes.
			if (trackViewState && this.isTrackingViewState)
			{
				this.changes.Clear();
				this.RecordChange(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, clearIndex, 0));
			}
			// Removed rows can no longer be selected or active.
			UltraGridLayout layout = this.band == null ? null : this.band.Layout;
			if (layout != null)
			{
				foreach (UltraGridRow row in this.InnerList)
				{
					layout.SelectedRows.Remove(row);
					if (layout.ActiveCell != null && layout.ActiveCell.Row == row)
						layout.ActiveCell = null;
					if (layout.ActiveRow == row)
						layout.ActiveRow = null;
				}
			}
			this.InternalClear();
			this.footerTexts.Clear();
			this.NotifyCalcManager_RowsChanged();
		}

		private void RecordInsert(UltraGridRow row, int index)
		{
			if (!this.isTrackingViewState)
				return;

			if (!((IStateManager)row).IsTrackingViewState)
				((IStateManager)row).TrackViewState();
			this.RecordChange(UltraWebGrid.CreateCollectionChangeTriplet(
				row is GroupByRow ? groupRowInsert : (ushort)ObjectCollectionChangeOperationType.Insert, (uint)index, 0));

			// A row filled before it was tracked must save all its state.
			row.SetDirty();
			for (int i = 0; i < row.Cells.Count; i++)
				row.Cells[i].SetDirty();
		}

		internal void setOwner(UltraGridRow row)
		{
			this.SetOwner(row);
		}

		#endregion Add, Insert, Remove, Clear

		#region Navigation

		internal int index(UltraGridRow row)
		{
			return this.List.IndexOf(row);
		}

		internal UltraGridRow nextSibling(UltraGridRow row)
		{
			int index = this.index(row);
			return index == -1 ? null : this[index + 1];
		}

		internal UltraGridRow prevSibling(UltraGridRow row)
		{
			int index = this.index(row);
			return index == -1 ? null : this[index - 1];
		}

		// The data row at the given position when the rows under group-by rows are counted in place of them.
		internal UltraGridRow GetRowPlane(int index)
		{
			for (int i = 0; i < this.Count; i++)
			{
				UltraGridRow row = this[i];
				if (row is GroupByRow)
				{
					int planes = row.Rows.CountPlanes;
					if (index < planes)
						return row.Rows.GetRowPlane(index);
					index -= planes;
				}
				else if (index-- == 0)
					return row;
			}
			return null;
		}

		/// <summary>
		/// Returns the row at a path of row indexes separated by underscores, from these rows down
		/// through the child rows (e.g. "_2_0" or "2_0"), or null.
		/// </summary>
		internal UltraGridRow GetRowFromPath(string path)
		{
			RowsCollection rows = this;
			UltraGridRow row = null;
			foreach (string part in path.Split('_'))
			{
				if (part.Length == 0)
					continue;
				row = rows == null ? null : rows[int.Parse(part, CultureInfo.InvariantCulture)];
				if (row == null)
					return null;
				rows = row.HasChildRows ? row.Rows : null;
			}
			return row;
		}

		#endregion Navigation

		#region Sort

		/// <summary>
		/// Sorts the rows by the sorted columns of the band (UltraGridRow.CompareTo); rows that compare
		/// equal keep their order.
		/// </summary>
		/// <param name="caseSensitive">True to compare texts case sensitively.</param>
		public void Sort(bool caseSensitive)
		{
			this.bCaseSensitive = caseSensitive;
			if (this.band == null || !this.band.HasSortedColumns || this.Count < 2)
				return;

			UltraGridRow[] rows = new UltraGridRow[this.Count];
			this.InnerList.CopyTo(rows);
			int[] order = new int[rows.Length];
			for (int i = 0; i < order.Length; i++)
				order[i] = i;
			Array.Sort(order, delegate(int a, int b)
			{
				int result = rows[a].CompareTo(rows[b]);
				return result != 0 ? result : a.CompareTo(b);
			});

			for (int i = 0; i < order.Length; i++)
				this.InnerList[i] = rows[order[i]];
			this.NotifyCalcManager_RowsChanged();
		}

		#endregion Sort

		#region Footer

		/// <summary>
		/// Returns the text shown in the footer of a column for these rows: the text set with SetFooterText,
		/// otherwise the column's summary (FooterTotal) over these rows, otherwise the column's FooterText.
		/// </summary>
		public string GetFooterText(int columnIndex)
		{
			string text = (string)this.footerTexts[columnIndex];
			if (text != null)
				return text;

			UltraGridColumn column = this.band == null ? null : this.band.Columns[columnIndex];
			if (column == null || !column.HasFooter)
				return null;
			if (column.FooterTotal == SummaryInfo.Text)
				return column.FooterText;
			return RenderDHTMLGrid.ColumnFooterSummary(this, column, column.FooterTotal);
		}

		/// <summary>
		/// Sets the text shown in the footer of a column for these rows.
		/// </summary>
		public void SetFooterText(int columnIndex, string text)
		{
			this.footerTexts[columnIndex] = text;
		}

		/// <summary>
		/// The values of the footer formulas of a rows collection, by column index.
		/// </summary>
		internal class FooterValue
		{
			private RowsCollection rows;
			private Hashtable values = new Hashtable();
			private Hashtable errors = new Hashtable();
			private int currentColumnIndex = -1;

			internal FooterValue(RowsCollection rows)
			{
				this.rows = rows;
			}

			// The rows the values are computed over.
			internal RowsCollection Rows
			{
				get
				{
					return this.rows;
				}
			}

			// The footer of the current column (SetCurrentColumnIndex), or null.
			internal ColumnFooter Footer
			{
				get
				{
					UltraGridColumn column = this.rows.Band == null ? null : this.rows.Band.Columns[this.currentColumnIndex];
					return column != null && column.HasFooter ? column.Footer : null;
				}
			}

			// The value of the footer of a column; setting it clears its error.
			internal object this[int columnIndex]
			{
				get
				{
					return this.values[columnIndex];
				}
				set
				{
					this.values[columnIndex] = value;
					this.errors.Remove(columnIndex);
				}
			}

			internal void SetCurrentColumnIndex(int columnIndex)
			{
				this.currentColumnIndex = columnIndex;
			}

			internal void SetError(int columnIndex)
			{
				this.errors[columnIndex] = true;
			}

			internal bool IsError(int columnIndex)
			{
				return this.errors.ContainsKey(columnIndex);
			}

			// The value of the footer of a column as text, formatted with the column's Format.
			internal string GetFooterText(int columnIndex)
			{
				object value = this.values[columnIndex];
				if (value is UltraCalcValue)
				{
					bool isError;
					value = RefUtils.GetValueFromCalcValue((UltraCalcValue)value, null, out isError, this.rows.CalcReference);
				}
				if (value == null)
					return String.Empty;

				UltraGridColumn column = this.rows.Band == null ? null : this.rows.Band.Columns[columnIndex];
				if (column != null && column.Format != null && column.Format.Length > 0)
					return String.Format("{0:" + column.Format + "}", value);
				return value.ToString();
			}
		}

		#endregion Footer

		#region Calc

		// Tells the calc manager that the value of a cell of these rows changed.
		internal void NotifyCalcManager_ValueChanged(UltraGridCell cell)
		{
			// No notice without an active calc manager, nor for values it computes itself (formula columns).
			UltraGridLayout layout = this.band == null ? null : this.band.Layout;
			if (layout == null || layout.CalcManager == null || layout.CalcManagerNotificationsSuspended
				|| cell.Column == null || cell.Column.HasActiveFormula || cell.CalcReference == null)
				return;
			layout.CalcManager.NotifyValueChanged(cell.CalcReference);
		}

		// The rows were added, removed or moved: references into them are resolved again and the grid is
		// registered with its calc manager again, so that the formulas are recalculated.
		private void NotifyCalcManager_RowsChanged()
		{
			if (this.calcReference != null)
				this.calcReference.BumpParserInstanceVersion();

			UltraGridLayout layout = this.band == null ? null : this.band.Layout;
			if (layout == null || !layout.HasCalcReference || layout.CalcManager == null || layout.CalcManagerNotificationsSuspended)
				return;
			layout.SuspendCalcManagerNotifications();
			layout.ResumeCalcManagerNotifications();
		}

		#endregion Calc

		#region Export

		// Passes the rows and, depth first, their child rows to the exporter; false when the export was terminated.
		internal bool InternalTraverseRowsHelper(IUltraGridExporter exporter)
		{
			return this.TraverseRows(exporter, new ProcessRowParams());
		}

		private bool TraverseRows(IUltraGridExporter exporter, ProcessRowParams processRowParams)
		{
			for (int i = 0; i < this.Count; i++)
			{
				UltraGridRow row = this[i];
				processRowParams.Reset();
				exporter.ProcessRow(row, processRowParams);
				if (processRowParams.TerminateExport)
					return false;

				bool skipSiblings = processRowParams.SkipSiblings;
				if (!processRowParams.SkipDescendants && row.HasChildRows && !row.Rows.TraverseRows(exporter, processRowParams))
					return false;
				if (skipSiblings)
					break;
			}
			return true;
		}

		#endregion Export

		#region View state

		internal void RecordChange(ulong change)
		{
			this.changes.Add(change);
		}

		internal void CopyChanges(ArrayList changes)
		{
			this.changes.AddRange(changes);
		}

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return this.isTrackingViewState;
			}
		}

		void IStateManager.TrackViewState()
		{
			if (!this.isTrackingViewState)
				this.changes.Clear();
			this.isTrackingViewState = true;

			foreach (UltraGridRow row in this.InnerList)
				((IStateManager)row).TrackViewState();
		}

		object IStateManager.SaveViewState()
		{
			object[] state = new object[3];

			if (this.changes.Count > 0)
				state[0] = this.changes;

			bool anyRowState = false;
			ArrayList rowStates = new ArrayList(this.Count);
			foreach (UltraGridRow row in this.InnerList)
			{
				object rowState = ((IStateManager)row).SaveViewState();
				anyRowState |= rowState != null;
				rowStates.Add(rowState);
			}
			if (anyRowState)
				state[1] = rowStates;

			if (this.footerTexts.Count > 0)
				state[2] = this.footerTexts;

			if (state[0] != null || state[1] != null || state[2] != null)
				return state;
			return null;
		}

		void IStateManager.LoadViewState(object savedState)
		{
			if (savedState == null)
				return;
			object[] state = (object[])savedState;
			if (state.Length != 3)
				return;

			if (state[0] != null)
				this.ReplayChanges((ArrayList)state[0]);

			if (state[1] != null)
			{
				ArrayList rowStates = (ArrayList)state[1];
				for (int i = 0; i < rowStates.Count && i < this.Count; i++)
				{
					if (rowStates[i] != null)
						((IStateManager)this[i]).LoadViewState(rowStates[i]);
				}
			}

			if (state[2] != null)
				this.footerTexts = (Hashtable)state[2];
		}

		// Recreates the rows from the recorded changes; the replayed changes are recorded again.
		private void ReplayChanges(ArrayList changes)
		{
			GroupByRow group = null;
			for (int i = 0; i < changes.Count; i++)
			{
				ulong change = (ulong)changes[i];
				ushort operation = UltraWebGrid.GetOperationTypeFromCollectionChangeTriplet(change);
				uint index = UltraWebGrid.GetIndexFromCollectionChangeTriplet(change);

				if (operation == (ushort)ObjectCollectionChangeOperationType.Insert)
				{
					this.Insert((int)Math.Min(index, (uint)this.Count), new UltraGridRow(this.isTrackingViewState), true);
					group = null;
				}
				else if (operation == groupRowInsert)
				{
					group = new GroupByRow(this.isTrackingViewState);
					this.Add(group, true, false);
				}
				else if (operation == (ushort)ObjectCollectionChangeOperationType.Remove && index == clearIndex)
				{
					this.Clear(true);
					group = null;
				}
				else if (operation == (ushort)ObjectCollectionChangeOperationType.Remove && group != null
					&& this.Count > 0 && !(this[0] is GroupByRow))
				{
					// the first plain row goes into the group-by row appended last
					UltraGridRow row = this[0];
					if (this.isTrackingViewState)
						this.RecordChange(change);
					this.InternalRemoveAt(0);
					group.Rows.InternalAdd(row);
					row.setParentCollection(group.Rows);
				}
				else if (operation == (ushort)ObjectCollectionChangeOperationType.Remove)
				{
					this.RemoveAt((int)index, true);
					group = null;
				}
				else if (operation == unGroup)
				{
					this.UnGroup();
					group = null;
				}
			}
		}

		// Replaces the group-by rows by the rows grouped under them.
		private void UnGroup()
		{
			if (this.isTrackingViewState)
				this.RecordChange(UltraWebGrid.CreateCollectionChangeTriplet(unGroup, 0, 0));

			ArrayList rows = new ArrayList(this.Count);
			foreach (UltraGridRow row in this.InnerList)
			{
				if (row is GroupByRow)
					rows.AddRange(row.Rows.InnerList);
				else
					rows.Add(row);
			}
			this.InternalClear();
			foreach (UltraGridRow row in rows)
				base.InternalAdd(row);
		}

		#endregion View state
	}
}
