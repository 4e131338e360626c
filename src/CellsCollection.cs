/*
 * Holds the cells of one grid row, in the same order as the band's columns, and keeps a change log
 * so the list can be rebuilt when view state is loaded. While tracking is on, adding, inserting,
 * replacing and removing cells each append a packed change triplet to changes before calling the
 * base collection's internal methods. SaveViewState pairs that log with a positional list of
 * per-cell states. LoadViewState replays the log first and then hands each cell its state, so
 * positions line up. The indexer and FromKey grow the list on demand, up to the band's column
 * count.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
    using System;
    using System.Collections;
    using System.Web;
    using System.Web.UI;

    /// <summary>
    /// Row must be set before the indexer or FromKey grow the list, because both read
    /// Row.Band.Columns to find the limit.
    /// </summary>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public class CellsCollection : KeyedObjectCollectionBase, IStateManager, IEnumerable
    {
        private UltraGridRow row;
        /// <summary>
        /// Ordered log of packed triplets (operation, index, extra). LoadViewState reads a Move as
        /// three entries: the Move marker, then an entry holding the source index, then one holding
        /// the target index.
        /// </summary>
        internal ArrayList changes = new ArrayList();
        private bool _isTrackingViewState;

        public CellsCollection()
        {
        }

        /// <summary>
        /// Passing true starts tracking at once, so cells added right after construction are logged
        /// and marked dirty.
        /// </summary>
        public CellsCollection(bool bTrack)
        {
            if (bTrack)
            {
                ((IStateManager)this).TrackViewState();
            }
        }

        /// <summary>
        /// Enumerates by position through the indexer, checking the live Count on each step.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new CellEnumerator(this);
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reading past the end pads the list with blank cells, but only within the band's columns.
        /// Example: 3 cells and 5 columns: index 4 adds cells 3 and 4 and returns cell 4, while
        /// index 5 returns null.
        /// </summary>
        public UltraGridCell this[int index]
        {
            get
            {
                UltraGridCell cell;
                // Negative indexes return null and never grow the list.
                if ((index >= base.Count) || (index < 0))
                {
                    if (index < 0)
                    {
                        return null;
                    }
                    int count = this.Row.Band.Columns.Count;
                    if (index > (count - 1))
                    {
                        return null;
                    }
                    // Each Add appends at base.Count, so the loop ends with a cell at the
                    // requested index.
                    for (int i = base.Count; i <= index; i++)
                    {
                        this.Add();
                    }
                }
                cell = (UltraGridCell)base.List[index];
                return cell;
            }
        }

        /// <summary>
        /// Cell keys fall back to their column's key, so the scan usually matches on column keys.
        /// When nothing matches, the column is looked up by key. Only a column lying beyond the
        /// current cells causes padding and a returned cell; otherwise the result is null.
        /// </summary>
        public UltraGridCell FromKey(string key)
        {
            int index = 0;
            for (index = 0; index < base.Count; index++)
            {
                if (this[index].Key == key)
                {
                    break;
                }
            }
            if (index < base.Count)
            {
                return this[index];
            }
            UltraGridColumn column = this.Row.Band.Columns.FromKey(key);
            if (column == null)
            {
                return null;
            }
            index = column.Index;
            if (index < 0)
            {
                return null;
            }
            // Example: 2 cells and a column at index 4: cells 2, 3 and 4 are added and cell 4 is
            // returned.
            if (index >= base.Count)
            {
                for (int i = base.Count; i <= index; i++)
                {
                    this.Add();
                }
                return this[index];
            }
            return null;
        }

        /// <summary>
        /// Returns the new position, or -1 when this same cell is already in the list.
        /// </summary>
        public int Add(UltraGridCell cell)
        {
            if (this.index(cell) == -1)
            {
                // Set before tracking and insertion so the cell can resolve its Row and Column
                // through this collection.
                cell.PrimaryCollection = this;
                // The cell tracks when either the owning row or this collection tracks.
                if (((this.Row != null) && this.Row.IsTrackingViewState) || this.IsTrackingViewState)
                {
                    ((IStateManager)cell).TrackViewState();
                }
                if (((IStateManager)this).IsTrackingViewState)
                {
                    // The logged index is base.Count before the add, which is the position the
                    // cell is about to take.
                    this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Insert, (uint)base.Count, 0));
                    // The whole state of the cell is marked dirty because a replayed Insert
                    // recreates a blank cell, which needs every stored value.
                    cell.SetDirty();
                }
                return this.InternalAdd(cell);
            }
            return -1;
        }

        /// <summary>
        /// Appends a blank cell. The indexer and FromKey use this to pad the list.
        /// </summary>
        public int Add()
        {
            UltraGridCell cell = new UltraGridCell();
            return this.Add(cell);
        }

        public UltraGridRow Row
        {
            get
            {
                return this.row;
            }
            set
            {
                this.row = value;
            }
        }

        /// <summary>
        /// A cell already in the list is ignored silently. Otherwise the insert is logged at the
        /// target index and the cell's state is marked dirty, as in Add.
        /// </summary>
        public void Insert(int index, UltraGridCell cell)
        {
            if (this.index(cell) == -1)
            {
                if (((this.Row != null) && this.Row.IsTrackingViewState) || this.IsTrackingViewState)
                {
                    ((IStateManager)cell).TrackViewState();
                }
                if (((IStateManager)this).IsTrackingViewState)
                {
                    this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Insert, (uint)index, 0));
                    cell.SetDirty();
                }
                this.InternalInsert(index, cell);
            }
        }

        /// <summary>
        /// Replaces the cell at index in place. Nothing happens when the new cell is already in the
        /// list or the index is out of range.
        /// </summary>
        public void SetAt(int index, UltraGridCell cell)
        {
            if (((this.index(cell) == -1) && (index >= 0)) && (index < base.Count))
            {
                // The replacement takes over the old cell's collection link.
                cell.PrimaryCollection = this[index].PrimaryCollection;
                bool selected = this[index].Selected;
                bool activated = this[index].Activated;
                // Selection and activation are cleared on the old cell, so the layout's
                // SelectedCells and ActiveCell keep no removed cell, and are restored on the
                // replacement further down.
                if (selected)
                {
                    this[index].Selected = false;
                }
                if (activated)
                {
                    this[index].Activated = false;
                }
                if (((IStateManager)this).IsTrackingViewState)
                {
                    // A replacement is logged as a Remove and then an Insert at the same index,
                    // which replay can reproduce.
                    this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, (uint)index, 0));
                }
                this.InternalRemove(this[index]);
                if (((IStateManager)this).IsTrackingViewState)
                {
                    if (!((IStateManager)cell).IsTrackingViewState)
                    {
                        ((IStateManager)cell).TrackViewState();
                    }
                    this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Insert, (uint)index, 0));
                    cell.SetDirty();
                }
                this.InternalInsert(index, cell);
                cell.Selected = selected;
                cell.Activated = activated;
            }
        }

        /// <summary>
        /// The log index comes from cell.Column.Index. Because Column is found from the cell's
        /// position, this equals the cell's current index. The cell must therefore belong to this
        /// collection with a row and band when tracking is on.
        /// </summary>
        public void Remove(UltraGridCell cell)
        {
            try
            {
                if (cell.Selected)
                {
                    cell.Selected = false;
                }
                if (cell.Activated)
                {
                    cell.Activated = false;
                }
                if (((IStateManager)this).IsTrackingViewState)
                {
                    this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, (uint)cell.Column.Index, 0));
                }
                this.InternalRemove(cell);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Indexes outside the list are ignored.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (index < base.List.Count && index >= 0)
            {
                // As in SetAt, the layout's selection and active cell are released before the cell
                // leaves the list.
                if (this[index].Selected)
                {
                    this[index].Selected = false;
                }
                if (this[index].Activated)
                {
                    this[index].Activated = false;
                }
                if (((IStateManager)this).IsTrackingViewState)
                {
                    this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, (uint)index, 0));
                }
                this.InternalRemoveAt(index);
            }
        }

        /// <summary>
        /// Logs one Remove at index 0 per cell. Replaying n such entries empties an n-cell list
        /// from the front. Example: 3 cells give three Remove(0) entries, and the list goes from 3
        /// to 2 to 1 to 0 cells.
        /// </summary>
        public void Clear()
        {
            foreach (UltraGridCell cell in this)
            {
                if (cell.Selected)
                {
                    cell.Selected = false;
                }
                if (cell.Activated)
                {
                    cell.Activated = false;
                }
                if (((IStateManager)this).IsTrackingViewState)
                {
                    this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, 0, 0));
                }
            }
            this.InternalClear();
        }

        /// <summary>
        /// Position of the cell through IList.IndexOf, or -1 when it is absent.
        /// </summary>
        internal int index(UltraGridCell cell)
        {
            return base.List.IndexOf(cell);
        }

        protected bool IsTrackingViewState
        {
            get
            {
                return this._isTrackingViewState;
            }
            set
            {
                this._isTrackingViewState = value;
            }
        }

        bool IStateManager.IsTrackingViewState
        {
            get
            {
                return this.IsTrackingViewState;
            }
        }

        /// <summary>
        /// Expects the two-slot array built by SaveViewState. Any other length is ignored. The
        /// change log is replayed before the cell states are applied, so each state lands on the
        /// cell at its saved position.
        /// </summary>
        void IStateManager.LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                object[] objArray = null;
                objArray = (object[])savedState;
                if (objArray.Length == 2)
                {
                    if (objArray[0] != null)
                    {
                        ArrayList list = (ArrayList)objArray[0];
                        for (int i = 0; i < list.Count; i++)
                        {
                            int indexFromCollectionChangeTriplet;
                            // Each entry is an ulong triplet, from which the operation type and
                            // index are unpacked.
                            ushort operationTypeFromCollectionChangeTriplet = UltraWebGrid.GetOperationTypeFromCollectionChangeTriplet((ulong)list[i]);
                            int index = (int)UltraWebGrid.GetIndexFromCollectionChangeTriplet((ulong)list[i]);
                            // A Move reads its source and target from the next two entries and
                            // advances i past them.
                            if (operationTypeFromCollectionChangeTriplet == (ushort)ObjectCollectionChangeOperationType.Move)
                            {
                                // Only the marker is logged here. RemoveAt and Insert then log
                                // Remove(source) and Insert(target) themselves, which keeps the
                                // same three-entry shape for the next save.
                                if (((IStateManager)this).IsTrackingViewState)
                                {
                                    this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Move, 0, 0));
                                }
                                i++;
                                index = (int)UltraWebGrid.GetIndexFromCollectionChangeTriplet((ulong)list[i]);
                                UltraGridCell cell = this[index];
                                this.RemoveAt(index);
                                i++;
                                indexFromCollectionChangeTriplet = (int)UltraWebGrid.GetIndexFromCollectionChangeTriplet((ulong)list[i]);
                                this.Insert(indexFromCollectionChangeTriplet, cell);
                            }
                            else if (operationTypeFromCollectionChangeTriplet == (ushort)ObjectCollectionChangeOperationType.Insert)
                            {
                                // An insert at the end becomes an Add, so Insert never receives an
                                // index equal to Count. New cells track only when this collection
                                // tracks.
                                if (index == base.Count)
                                {
                                    this.Add(new UltraGridCell(((IStateManager)this).IsTrackingViewState));
                                }
                                else
                                {
                                    this.Insert(index, new UltraGridCell(((IStateManager)this).IsTrackingViewState));
                                }
                            }
                            else if (operationTypeFromCollectionChangeTriplet == (ushort)ObjectCollectionChangeOperationType.Remove)
                            {
                                this.RemoveAt(index);
                            }
                        }
                    }
                    if (objArray[1] != null)
                    {
                        // Positional list: entry j belongs to cell j, and null entries mean that
                        // cell had nothing to restore.
                        ArrayList cellStates = (ArrayList)objArray[1];
                        for (int j = 0; j < cellStates.Count; j++)
                        {
                            if (cellStates[j] != null)
                            {
                                // The indexer may pad the list here. Past the band's columns it
                                // returns null, and that state is skipped.
                                UltraGridCell cell = this[j];
                                if (cell != null)
                                {
                                    ((IStateManager)cell).LoadViewState(cellStates[j]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The log is cleared only when tracking first starts, so changes made before tracking are
        /// not saved. Repeated calls keep the current log.
        /// </summary>
        void IStateManager.TrackViewState()
        {
            if (!this._isTrackingViewState)
            {
                this.changes.Clear();
            }
            this._isTrackingViewState = true;
            // Existing cells begin tracking too. Cells added later pick up tracking in Add or
            // Insert.
            foreach (UltraGridCell cell in base.InnerList)
            {
                ((IStateManager)cell).TrackViewState();
            }
        }

        /// <summary>
        /// Returns {change log or null, per-cell states or null}, or null when both are empty, so
        /// an unchanged row adds nothing to view state.
        /// </summary>
        object IStateManager.SaveViewState()
        {
            object[] objArray = new object[2];
            if (this.changes.Count > 0)
            {
                objArray[0] = this.changes;
            }
            bool dirty = false;
            // One slot per cell, with nulls kept, so positions survive the round trip.
            ArrayList list = new ArrayList(base.Count);
            for (int i = 0; i < base.Count; i++)
            {
                UltraGridCell cell = (UltraGridCell)base.List[i];
                object cellState = ((IStateManager)cell).SaveViewState();
                if (cellState != null)
                {
                    dirty = true;
                }
                list.Add(cellState);
            }
            // The per-cell list is kept only when at least one cell returned state.
            if ((list.Count > 0) && dirty)
            {
                objArray[1] = list;
            }
            if ((objArray[0] != null) || (objArray[1] != null))
            {
                return objArray;
            }
            return null;
        }

        /// <summary>
        /// Position-based enumerator over a CellsCollection. It starts before the first item, as
        /// IEnumerator requires.
        /// </summary>
        private class CellEnumerator : IEnumerator
        {
            private int location;
            private CellsCollection theCells;

            public CellEnumerator(CellsCollection theCells)
            {
                this.theCells = theCells;
                this.location = -1;
            }

            public bool MoveNext()
            {
                this.location++;
                if (this.location >= this.theCells.Count)
                {
                    return false;
                }
                return true;
            }

            public object Current
            {
                get
                {
                    // Past the end it returns null instead of throwing.
                    if (this.location >= this.theCells.Count)
                    {
                        return null;
                    }
                    return this.theCells[this.location];
                }
            }

            public void Reset()
            {
                this.location = -1;
            }
        }
    }
}
