/*
 * Holds per-column header settings and the columns collection of one grid band. ColumnHeader keeps
 * its click action, fixed flag and fixed-header indicator in ViewState. It resolves the values in
 * effect by falling back from the header to the band and then to the layout default. Setting Fixed
 * also moves the column so that fixed columns stay together at the front. ColumnsCollection keeps
 * each row's cells in step with column inserts and removals, and while tracking view state it
 * records every insert, remove and clear as a packed change triplet. On load those triplets are
 * replayed first, so the collection has the right shape before each column's own state is applied
 * by position.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
    /// An object representing UltraWebGridColumn header
	/// </summary>
	public class ColumnHeader : HeaderBase
	{
        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnHeader() : base() { }

        /// <summary>
        /// The header's own click action, kept in ViewState so it survives postbacks. When nothing
        /// was ever assigned it reads NotSet, which means the band or layout setting applies (see
        /// ClickActionResolved).
        /// </summary>
        [NotifyParentProperty(true)]
        [LocalizedDescriptionAttribute("LD_UltraGridColumn_P_HeaderClickAction")]
        [DefaultValue(typeof(HeaderClickAction), "NotSet")]
        public HeaderClickAction ClickAction
        {
            get
            {
                object o = this.ViewState["ClickAction"];
                if (o != null) return (HeaderClickAction) o;
                return HeaderClickAction.NotSet;
            }
            set
            {
                this.ViewState["ClickAction"] = value;
                
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HeaderClickAction ClickActionResolved
        {
            get
            {
                // Precedence runs header first, then band, then layout default. Select is used
                // only when there is no column and the header itself is NotSet. Example: header
                // NotSet, band NotSet, layout default Select gives Select; a header value other
                // than NotSet always wins.
                HeaderClickAction retValue = HeaderClickAction.Select;

                // Assumes that a column always has a band with a layout, because Band and Layout
                // are dereferenced without null checks.
                if (this.Column != null)
                    retValue = this.Column.Band.Layout.HeaderClickActionDefault;

                if(this.ClickAction != HeaderClickAction.NotSet)
                    retValue = this.ClickAction;
                else if(this.Column != null && this.Column.Band.HeaderClickAction != HeaderClickAction.NotSet)
                    retValue = this.Column.Band.HeaderClickAction;

                return retValue;
            }
        }

        [LocalizedDescriptionAttribute("LD_ColumnHeader_P_Fixed")]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool Fixed
        {
            get
            {
                object o = this.ViewState["Fixed"];
                return o != null && (bool)o;
            }
            set
            {
                // Assigning the current value is a no-op, so no column move happens.
                if (value == this.Fixed)
                {
                    return;
                }
                // Only a header attached to a band repositions its column; a detached header just
                // stores the flag.
                if (this.Column != null && this.Column.Band != null)
                {
                    // When the layout has fixed headers switched off, the assignment is discarded
                    // by removing the entry, so Fixed reads false whatever value was given.
                    if (!this.Column.Band.Layout.UseFixedHeaders)
                    {
                        this.ViewState.Remove("Fixed");
                        return;
                    }
                    // Counts the leading run of fixed columns in the band's primary collection.
                    // Fixed columns are kept as one contiguous block at the front, and this
                    // column's own flag still holds its old value during the count.
                    int fixedCount = 0;
                    while (fixedCount < this.Column.PrimaryCollection.Count &&
                        ((ColumnsCollection)this.Column.PrimaryCollection)[fixedCount].Header.Fixed)
                    {
                        fixedCount++;
                    }
                    // When fixing, the target is the first slot after the block. When unfixing,
                    // this column is inside the block, so the target is the block's last slot.
                    // Example: columns 0–2 are fixed and column 1 is unfixed: the run is 3, the
                    // target becomes 2, and because Index 1 < 2 the column is moved to 2.
                    fixedCount -= value ? 0 : 1;
                    // When fixing, the column moves unless it already sits right after the block.
                    // Example: columns 0–1 are fixed and column 4 is fixed: the target is 2 and 4
                    // ≠ 2, so it moves to 2. When unfixing, it moves only if it sits before the
                    // target.
                    if (value && fixedCount != this.Column.Index ||
                        !value && this.Column.Index < fixedCount)
                    {
                        this.Column.Move(fixedCount);
                    }
                }
                // Written after Move, so the fixed-run count above saw this column's previous
                // value.
                this.ViewState["Fixed"] = value;
            }
        }

        /// <summary>
        /// The header's own indicator choice in ViewState; NotSet defers to the band and then to
        /// the layout default.
        /// </summary>
        [DefaultValue(typeof(FixedHeaderIndicator), "NotSet")]
        [NotifyParentProperty(true)]
        [LocalizedDescriptionAttribute("LD_ColumnHeader_P_FixedHeaderIndicator")]
        public FixedHeaderIndicator FixedHeaderIndicator
        {
            get
            {
                object o = this.ViewState["FixedHeaderIndicator"];
                if (o != null) return (FixedHeaderIndicator) o;
                return FixedHeaderIndicator.NotSet;
            }
            set
            {
                this.ViewState["FixedHeaderIndicator"] = value;
                
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FixedHeaderIndicator FixedHeaderIndicatorResolved
        {
            get
            {
                // Same precedence as ClickActionResolved: header, then band, then layout default.
                // None is used only without a column and with the header left NotSet.
                FixedHeaderIndicator retValue = FixedHeaderIndicator.None;

                if (this.Column != null)
                    retValue = this.Column.Band.Layout.FixedHeaderIndicatorDefault;

                if (this.FixedHeaderIndicator != FixedHeaderIndicator.NotSet)
                    retValue = this.FixedHeaderIndicator;
                else if (this.Column != null && this.Column.Band.FixedHeaderIndicator != FixedHeaderIndicator.NotSet)
                    retValue = this.Column.Band.FixedHeaderIndicator;

                return retValue;
            }
        }

        internal bool IsFixed
        {
            get
            {
                // Fixed only counts while the layout uses fixed headers. Requires Column to be
                // set, because Band is dereferenced without a check.
                return this.Fixed && this.Column.Band.Layout.UseFixedHeaders;
            }
        }

        internal string FixedHeaderIndicatorHTMLCode
        {
            get
            {
                // Markup for the pin image is produced only for an attached column, in a layout
                // with fixed headers, whose resolved indicator is Button. Otherwise the result is
                // an empty string.
                if(this.Column != null && this.Column.Band.Layout.UseFixedHeaders && 
                    this.FixedHeaderIndicatorResolved == FixedHeaderIndicator.Button)
                {
                    // The two branches differ only in the image URL: the "on" image for a fixed
                    // header and the "off" image otherwise. Both wire onclick to the client
                    // function igtbl_fixedClick and add an empty alt attribute when
                    // Section508Compliant is set.
                    if (this.Fixed)
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        return GridRendererBase.concat(sb,
                            "<img src='", this.Column.Band.Layout.ImageUrls.FixedHeaderOnImageResolved,
                            "' border='0'", this.Column.Band.Layout.Section508Compliant ? " alt=''" : "", 
                            " width='12' height='12' imgType='fixed' onclick='igtbl_fixedClick(event)'>");
                    }
                    else
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        return GridRendererBase.concat(sb,
                            "<img src='", this.Column.Band.Layout.ImageUrls.FixedHeaderOffImageResolved,
                            "' border='0'", this.Column.Band.Layout.Section508Compliant ? " alt=''" : "", 
                            " width='12' height='12' imgType='fixed' onclick='igtbl_fixedClick(event)'>");
                    }
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Copies values from the source column header
        /// </summary>
        /// <param name="source">Column header to copy from</param>
        /// <returns>Returns this column header</returns>
        public ColumnHeader CopyFrom(ColumnHeader source)
        {
            if (source == this) return this; // Guard against a copy to itself.

            // Base header values are copied first, then the header-specific ones.
            base.CopyFrom(source);
            this.ClickAction = source.ClickAction;
            // Goes through the Fixed setter, so for a header attached to a band this can move the
            // column, or drop the flag when the layout has fixed headers off.
            this.Fixed = source.Fixed;
            this.FixedHeaderIndicator = source.FixedHeaderIndicator;

            return this;
        }


    }

    /// <summary>
    /// The columns of one band. Supports custom enumeration, key lookup, cell-aware insert and
    /// removal, structural view-state tracking and backup/rollback.
    /// </summary>
    [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
    public class ColumnsCollection : KeyedObjectCollectionBase, IStateManager, System.Collections.IEnumerable, ISupportRollback
    {
        /// <summary>
        /// Assigned by setBand. While it is null, Add and Insert skip the primary-collection link
        /// and cell updates.
        /// </summary>
        private UltraGridBand band;
        private bool isInitialized = false;
        /// <summary>
        /// Snapshot of the column references taken by CreateBackup and replayed by Rollback; null
        /// means no backup exists.
        /// </summary>
        private System.Collections.ArrayList backupCopy = null;

        /// <summary>
        /// Set by TrackViewState; while true, Add, Insert, Remove, RemoveAt and Clear record
        /// triplets in changes.
        /// </summary>
        private bool _isTrackingViewState = false;

        /// <summary>
        /// Packed (operation, index, object type) triplets built by
        /// UltraWebGrid.CreateCollectionChangeTriplet, handed out by SaveViewState and replayed in
        /// order by LoadViewState.
        /// </summary>
        internal System.Collections.ArrayList changes = new System.Collections.ArrayList();

        public ColumnsCollection() : base()  { }


        #region Public properties

        [Browsable(false)]
        public UltraGridBand Band
        {
            get
            {
                return this.band;
            }			
        }

        internal void setBand(UltraGridBand band)
        {
            this.band = band;
        }


        /// <summary>
        /// Allows for enumeration of the columns through the use of a foreach statement
        /// </summary>
        public new System.Collections.IEnumerator GetEnumerator() 
        {
            // ColumnEnumerator walks by position through the indexer, re-reading Count on every
            // step.
            return new ColumnEnumerator(this);
        }

        /// <summary>
        /// Returns false if the collection is not read only
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Overloaded.
        /// The UltraGridColumn at the corresponding index of the collection.
        /// </summary>
        public UltraGridColumn this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing.
                if (index >= this.Count || index < 0)
                    return null;
                return ((UltraGridColumn) (this.List[index]));
            }
        }

        /// <summary>
        /// Overloaded.
        /// The UltraGridColumn with the correct key if it exists.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraGridColumn FromKey(string key)
        {
            int i = 0;
            // Only the lookup key is trimmed; stored keys are compared as they are with string ==,
            // which is ordinal and case-sensitive. The first matching column wins.
            if (key != null && key.Length > 0)
                key = key.Trim();
            // look for existing value in collection
            for (i = 0; i < this.Count; i++)
            {
                if (this[i].Key == key) 
                    break;
            }
            // The loop ran off the end, so no column has this key.
            if (i >= this.Count)
                return null;
            // return the column with the key
            return ((UltraGridColumn) (this.List[i]));
        }


        #endregion


        #region Add

        /// <summary>
        /// The UltraGridColumn associated with the added WebGridColumn;
        /// </summary>
        public virtual int Add(UltraGridColumn webGridColumn) 
        {
            // A column instance that is already present is rejected with COLUMN_NOT_FOUND rather
            // than being added twice.
            if (this.index(webGridColumn) == UltraGridColumn.COLUMN_NOT_FOUND)
            {
                // Records an Insert at the current Count, the append position, so a replay in
                // LoadViewState sees colIndex == Count and appends. The column is tracked and
                // marked dirty only while the collection itself is tracking.
                if (((IStateManager)this).IsTrackingViewState)
                {
                    // Track the changes to the collection itself.
                    this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet(
                        (ushort)ObjectCollectionChangeOperationType.Insert,
                        (uint)this.Count,
                        (ushort)(webGridColumn is TemplatedColumn ? ObjectCollectionChangeObjectType.TemplatedColumn :
                            ObjectCollectionChangeObjectType.Column)));

                    // Start tracking the col.
                    //
                    if( false == ((IStateManager)webGridColumn).IsTrackingViewState )
                        ((IStateManager)webGridColumn).TrackViewState();
                    webGridColumn.SetDirty();
                }
                int returnValue = this.InternalAdd(webGridColumn);
                if (Band != null)
                {
                    // Links the column to the band's Columns as its primary collection; the
                    // header's Fixed setter counts fixed columns through PrimaryCollection.
                    webGridColumn.setPrimaryCollection(this.Band.Columns);
                    // A column whose value list has a WebCombo gets the grid name, column index
                    // and band index as attributes on that combo. Index is read after InternalAdd,
                    // so it is the new position.
                    if (webGridColumn.HasValueList && webGridColumn.ValueList.WebCombo != null)
                    {
                        webGridColumn.ValueList.WebCombo.Attributes.Add("ParentWebGridId", webGridColumn.Band.Layout.Name);
                        webGridColumn.ValueList.WebCombo.Attributes.Add("ParentColumnIndex", webGridColumn.Index.ToString());
                        webGridColumn.ValueList.WebCombo.Attributes.Add("ParentBandIndex", webGridColumn.Band.Index.ToString());
                    }
                }
                return returnValue;
            }
            return UltraGridColumn.COLUMN_NOT_FOUND;
        }

        /// <summary>
        /// The UltraGridColumn associated with the added key;
        /// </summary>
        public int Add(string key) 
        {
            // A duplicate key adds nothing and returns COLUMN_NOT_FOUND. The new column is created
            // with the same tracking state as the collection.
            if (this.FromKey(key) == null) 
            {
                UltraGridColumn newWebGridColumn = new UltraGridColumn( ((IStateManager)this).IsTrackingViewState );
                newWebGridColumn.Key = key;
                return this.Add(newWebGridColumn);
            }
            else
                return UltraGridColumn.COLUMN_NOT_FOUND;
        }

        /// <summary>
        /// The UltraGridColumn associated with the added key and adds initial header test.
        /// </summary>
        public int Add(string key, string headerText) 
        {
            // Same as Add(key), but the header text is set before the column is added.
            if (this.FromKey(key) == null) 
            {
                UltraGridColumn newWebGridColumn = new UltraGridColumn( ((IStateManager)this).IsTrackingViewState  );
                newWebGridColumn.Key = key;
                newWebGridColumn.HeaderText = headerText;
                return this.Add(newWebGridColumn);
            }
            else
                return UltraGridColumn.COLUMN_NOT_FOUND;
        }
        #endregion

        #region Insert
        public virtual void Insert(int index, UltraGridColumn webGridColumn)
        {
            // The public overload always inserts matching cells into existing rows.
            Insert(index, webGridColumn, true);
        }

        //changes to cell collections are not tracked by viewstate since they are always recreated
        internal void Insert(int index, UltraGridColumn webGridColumn, bool addCells)
        {
            // An instance already in the collection is ignored silently.
            if (this.index(webGridColumn) == UltraGridColumn.COLUMN_NOT_FOUND)
            {
                if (((IStateManager)this).IsTrackingViewState)
                {
                    // Track the changes to the collection itself.
                    this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet(
                        (ushort)ObjectCollectionChangeOperationType.Insert,
                        (uint)index,
                        (ushort)(webGridColumn is TemplatedColumn ? ObjectCollectionChangeObjectType.TemplatedColumn :
                            ObjectCollectionChangeObjectType.Column)));

                    // Start trackign the column
                    //
                    if( false == ((IStateManager)webGridColumn).IsTrackingViewState )
                        ((IStateManager)webGridColumn).TrackViewState();
                    webGridColumn.SetDirty();
                }
                this.InternalInsert(index, webGridColumn);
                if (Band != null)
                {
                    webGridColumn.setPrimaryCollection(this.Band.Columns);
                    //add cells to the rows associated with the band
                    if (addCells)
                    {
                        // Every row of the band gets an empty cell at the same index, so each
                        // row's cell positions keep matching column positions.
                        UltraGridRowsEnumerator rowEnum = this.Band.GetRowsEnumerator();
                        rowEnum.Reset();
                        while (rowEnum.MoveNext())
                        {
                            UltraGridRow row = rowEnum.Current;
                            row.Cells.Insert(index, new UltraGridCell());
                        }
                    }
                }
            }
        } 

        public virtual void Insert(int index, string key)
        {
            // A duplicate key is ignored silently, with no column created.
            if (this.FromKey(key) == null) 
            {
                UltraGridColumn newWebGridColumn = new UltraGridColumn( ((IStateManager)this).IsTrackingViewState  );
                newWebGridColumn.Key = key;
                this.Insert(index, newWebGridColumn);
            }
        }
        #endregion

        #region Initialization

        internal bool IsInitialized
        {
            get
            {
                return this.isInitialized;
            }
        }

        internal void OnInit()
        {
            // Marks the collection initialized, then forwards OnInit to each column; the count is
            // captured once before the loop.
            this.isInitialized = true;

            for (int i = 0, c = this.Count; i < c; i++)
            {
                this[i].OnInit();
            }
        }

        #endregion

        #region Remove

        public virtual void Remove(UltraGridColumn webGridColumn)
        {
            this.Remove(webGridColumn, true);
        }

        internal void Remove(UltraGridColumn webGridColumn, bool removeCells)
        {
            if (webGridColumn == null) return;
            // Any NullReferenceException raised in this block, for example by a column whose band
            // is not set, is caught and ends the removal; steps after the throwing one are
            // skipped.
            try
            {
                // The position is captured before removal because each row's cell is removed at
                // that old index.
                int index = webGridColumn.Index;
                // Clears the layout's active cell if it lies in this column, so it no longer
                // points at a removed column.
                if (webGridColumn.Band != null && webGridColumn.Band.Layout != null && webGridColumn.Band.Layout.ActiveCell != null && webGridColumn.Band.Layout.ActiveCell.Column == webGridColumn)
                    webGridColumn.Band.Layout.ActiveCell = null;
                // Records the removal using the index the column held before InternalRemove.
                if (((IStateManager)this).IsTrackingViewState)
                    this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet(
                                     (ushort)ObjectCollectionChangeOperationType.Remove,
                                     (uint)webGridColumn.Index, 
                                     (ushort)ObjectCollectionChangeObjectType.Column));
                this.InternalRemove(webGridColumn);
                // Removes the cell at the old index from every row of the band, keeping cells
                // aligned with columns.
                if (removeCells)
                {
                    //Remove cell from each row of the band associated with the columns collection
                    UltraGridRowsEnumerator rowEnum = this.Band.GetRowsEnumerator();
                    rowEnum.Reset();
                    while (rowEnum.MoveNext())
                    {
                        UltraGridRow row = rowEnum.Current;
                        row.Cells.RemoveAt(index);
                    }
                }

                // Selection and group-by state are cleared on the removed column after it leaves
                // the collection.
                if (webGridColumn.Selected == true) webGridColumn.Selected = false;
                if (webGridColumn.IsGroupByColumn == true) {webGridColumn.IsGroupByColumn = false; return;}
            }
            catch (System.NullReferenceException) { }
        }    

        public virtual void RemoveAt(int index)
        {
            this.RemoveAt(index, true);
        }    

        internal void RemoveAt(int index, bool removeCells)
        {
            // An out-of-range index is ignored.
            if (index >= ((System.Collections.ICollection) (this.List)).Count || index < 0) return;
            UltraGridColumn webGridColumn = this[index];
            if (webGridColumn == null) return;


            // Clears the active cell if it belongs to this column, as Remove does.
            if (webGridColumn.Band != null && webGridColumn.Band.Layout != null && 
                webGridColumn.Band.Layout.ActiveCell != null && 
                webGridColumn.Band.Layout.ActiveCell.Column == webGridColumn)
                webGridColumn.Band.Layout.ActiveCell = null;

            if (((IStateManager)this).IsTrackingViewState)
                this.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet(
                                 (ushort)ObjectCollectionChangeOperationType.Remove,
                                (uint)index, 
                                 (ushort)ObjectCollectionChangeObjectType.Column));
            this.InternalRemoveAt(index);
            // Without the try/catch of Remove, so this path requires Band to be set whenever
            // removeCells is true.
            if (removeCells)
            {
                UltraGridRowsEnumerator rowEnum = this.Band.GetRowsEnumerator();
                rowEnum.Reset();
                while (rowEnum.MoveNext())
                {
                    UltraGridRow row = rowEnum.Current;
                    row.Cells.RemoveAt(index);
                }
            }

            if (webGridColumn.Selected == true) webGridColumn.Selected = false;
            if (webGridColumn.IsGroupByColumn == true) { webGridColumn.IsGroupByColumn = false; return; }

        }

        #endregion

        #region Clear

        public virtual void Clear()
        {
            // Clears group-by and selection on each column and records one Remove at index 0 per
            // column. Replaying that removes from the front until the list is empty. Example: 3
            // columns give three Remove(0) triplets.
            foreach(UltraGridColumn column in this)
            {
                if (column.IsGroupByColumn == true) column.IsGroupByColumn = false;
                if (column.Selected == true) column.Selected = false;
                // Track the removal of each column from the front of the collection
                if( ((IStateManager)this).IsTrackingViewState )
                    this.changes.Add(
                        UltraWebGrid.CreateCollectionChangeTriplet(
                            (ushort)ObjectCollectionChangeOperationType.Remove,
                            0,
                            (ushort)ObjectCollectionChangeObjectType.Column));
            }
            // Cells in the band's rows are not touched here.
            this.InternalClear();
        }
        #endregion


        #region helpers for Add, Insert, Remove, Clear

        internal int index(UltraGridColumn webGridColumn)
        {
            // Reference lookup; Add and Insert compare the result against COLUMN_NOT_FOUND.
            return this.List.IndexOf(webGridColumn);
        }
        #endregion

        /// <summary>
        /// Copies values from the source collection of columns.
        /// </summary>
        /// <param name="columns">The source collection of columns</param>
        /// <returns>Returns this column collection</returns>
        public ColumnsCollection CopyFrom(ColumnsCollection columns)
        {
            if(columns == this) return this; // Guard against a copy to itself.

            // Emptying first records removals while tracking, so a replay also starts from an
            // empty list.
            this.Clear();

            foreach(UltraGridColumn column in columns)
            {
                UltraGridColumn newColumn;
                // Keeps the column kind: a TemplatedColumn is copied into a new TemplatedColumn,
                // anything else into a plain column.
                if(column is TemplatedColumn)
                {
                    newColumn = new TemplatedColumn(((IStateManager)this).IsTrackingViewState);
                }
                else
                { 
                    newColumn = new UltraGridColumn(((IStateManager)this).IsTrackingViewState);
                }

                // Added before CopyFrom, so the new column already belongs to this collection
                // while its values are copied.
                this.Add(newColumn);

                newColumn.CopyFrom(column);
            }
            
            return this;
        }

        #region  ISupportRollback Members

        #region ISupportRollback.HasChanges
        [EditorBrowsable(EditorBrowsableState.Never), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool HasChanges
        {
            get
            {
                // True as soon as any column reports changes; structural changes to the collection
                // itself are not considered.
                foreach (UltraGridColumn column in this)
                {
                    if (column.HasChanges)
                        return true;
                }
                return false;
            }
        }
        #endregion
        
        #region ISupportRollback.CreateBackup
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void CreateBackup()
        {
            // A copy of the list of column references only; each column then backs up its own
            // settings.
            this.backupCopy = new System.Collections.ArrayList(this.InnerList);

            foreach (UltraGridColumn column in this)
            {
                column.CreateBackup(); 
            }
        }
        #endregion
        
        #region ISupportRollback.Commit
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void Commit()
        {
            // Forwards Commit to each column; backupCopy is left in place.
            foreach (UltraGridColumn column in this)
                column.Commit();
        }
        #endregion
        
        #region ISupportRollback.Rollback
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void Rollback()
        {
            // Clears first, recording removals while tracking. With no backup the collection stays
            // empty; otherwise each backed-up column has its settings rolled back and is re-added
            // in backed-up order.
            this.Clear();

            if (this.backupCopy == null) return;
            
            foreach (UltraGridColumn column in this.backupCopy)
            {
                column.Rollback();
                this.Add(column);
            }
        }
        #endregion

        #endregion
        //Private enumerator class
        private class ColumnEnumerator : System.Collections.IEnumerator
        {
            private ColumnsCollection theColumns;
            private int location;

            /// <summary>
            /// Starts before the first item and reads Count live, so MoveNext and Current follow
            /// the collection's current length; Current returns null past the end.
            /// </summary>
            public ColumnEnumerator(ColumnsCollection theColumns)
            {
                this.theColumns = theColumns;
                location = -1;
            }

            public bool MoveNext()
            {
                this.location ++;
                if (this.location >= this.theColumns.Count) return false;
                return true;
            }

            public object Current
            {
                get
                {
                    if (this.location >= this.theColumns.Count) return null;
                    return this.theColumns[location];
                }
            }

            public void Reset()
            {
                this.location = -1;
            }
        }    // end class ColumnEnumerator

        #region IStateManager Impl

        bool IStateManager.IsTrackingViewState
        {
            get
            {
                return _isTrackingViewState;
            }
        }

        void IStateManager.LoadViewState(object savedState)
        {
            // Expects a two-element array of [change triplets, per-column states]; any other shape
            // is ignored.
            if (savedState == null) return;

            object[] stateArray = null;
            stateArray = (object[])savedState;

            if (stateArray.Length != 2) return;

            // Replays the structural changes in recorded order before applying column state,
            // because column state is matched by position.
            if (stateArray[0] != null)
            {
                System.Collections.ArrayList changes = (System.Collections.ArrayList) stateArray[0];

                for (int i = 0; i < changes.Count; i++)
                {

                    ushort colChangeOper = UltraWebGrid.GetOperationTypeFromCollectionChangeTriplet((ulong) changes[i]);
                    int colIndex = (int) UltraWebGrid.GetIndexFromCollectionChangeTriplet((ulong)changes[i]);
                    ushort objectType = UltraWebGrid.GetObjectTypeFromCollectionChangeTriplet((ulong)changes[i]);

                    // A Move spans three consecutive entries: this marker, one whose index is the
                    // source and one whose index is the destination. Only their indexes are read.
                    // Example: marker, index 4, index 1 removes the column at 4 without cells and
                    // reinserts it at 1.
                    if (colChangeOper == (ushort)ObjectCollectionChangeOperationType.Move) 
                    {
                        // Track the changes to the collection itself
                        if (((IStateManager)this).IsTrackingViewState)
                        {
                            // Only the marker is added here. While tracking, the RemoveAt and
                            // Insert below append their own Remove and Insert triplets, so the
                            // re-recorded sequence keeps the three-entry shape.
                            this.changes.Add(
                                UltraWebGrid.CreateCollectionChangeTriplet(
                                    (ushort)ObjectCollectionChangeOperationType.Move, 0, 0));
                        }
                                                
                        i++; //triplet with the index to remove
                        colIndex = (int) UltraWebGrid.GetIndexFromCollectionChangeTriplet((ulong)changes[i]);

                        UltraGridColumn colMoved = (UltraGridColumn) this [colIndex];
                        this.RemoveAt(colIndex, false);

                        i++; //triplet with the index to insert
                        colIndex = (int) UltraWebGrid.GetIndexFromCollectionChangeTriplet((ulong)changes[i]);
                        this.Insert(colIndex, colMoved, false);
                    }
                    else if (colChangeOper == (ushort)ObjectCollectionChangeOperationType.Insert)
                    {
                        // An index equal to Count appends, and any other index inserts without
                        // cells. Any object type other than Column becomes a TemplatedColumn.
                        if (colIndex == this.Count)
                        {
                            if (objectType == (ushort)ObjectCollectionChangeObjectType.Column)
                            {
                                // New columns start with default values; their settings arrive
                                // from the per-column part below.
                                this.Add(new UltraGridColumn(((IStateManager)this).IsTrackingViewState));
                            }
                            else
                            {
                                this.Add(new TemplatedColumn(((IStateManager)this).IsTrackingViewState));
                            }
                        }
                        else
                        {
                            if (objectType == (ushort)ObjectCollectionChangeObjectType.Column)
                            {
                                this.Insert(colIndex, new UltraGridColumn(((IStateManager)this).IsTrackingViewState), false);
                            }
                            else
                            {
                                this.Insert(colIndex, new TemplatedColumn(((IStateManager)this).IsTrackingViewState), false);
                            }
                        }
                    }
                    else if (colChangeOper == (ushort)ObjectCollectionChangeOperationType.Remove)
                    {
                        // Cells are not removed while replaying.
                        this.RemoveAt(colIndex, false);
                    }
                }
            }

            if (stateArray[1] != null)
            {
                // Entries are positional, and a null entry means that column saved nothing.
                System.Collections.ArrayList columnArray = (System.Collections.ArrayList) stateArray[1];

                for (int i = 0; i < columnArray.Count; i++)
                {
                    if (columnArray[i] != null)
                    {
                        UltraGridColumn column = this[i];
                        ((IStateManager)column).LoadViewState(columnArray[i]);
                    }
                }
            }
        }

        void IStateManager.TrackViewState()
        {
            // changes is cleared only on the first switch to tracking, so a second call keeps what
            // was recorded.
            if(!this._isTrackingViewState)
                this.changes.Clear();

            this._isTrackingViewState = true;

            // Tracking cascades to every column so that each one records its own state.
            foreach (UltraGridColumn column in this.InnerList)
            {
                ((IStateManager)column).TrackViewState();
            }
        }

        object IStateManager.SaveViewState()
        {
            object[] stateArray = new object[2];
            
            // Track the changes to the collection itself
            if (this.changes.Count > 0)
            {
                stateArray[0] = this.changes;
            }

            bool colIsDirty = false;
            // An empty collection yields only the change list, or null when that is also empty.
            if(this.InnerList.Count == 0)
                return stateArray[0] != null ? stateArray : null;


            System.Collections.ArrayList columnState = 
                new System.Collections.ArrayList(this.Count);
            
            // Every column gets a slot, even a null one, so positions line up with LoadViewState's
            // index matching.
            for (int i = 0; i < this.Count; i++)
            {
                UltraGridColumn column = (UltraGridColumn)this.List[i];
                object colState = ((IStateManager)column).SaveViewState();

                if (colState != null)
                    colIsDirty = true;

                columnState.Add(colState);
            }

            if (columnState.Count > 0)
            {
                // The column part is kept only if at least one column saved state. Example: 3
                // columns with only the second dirty give [null, state, null].
                if (colIsDirty)
                    stateArray[1] = columnState;
            }

            // Returns null when neither part holds anything.
            if(stateArray[0] != null || stateArray[1] != null)
                return stateArray;
            
            return null;
        }

        #endregion

    }
}
