/*
 * Represents one grid cell whose settings live in a lazily created StateBag, so they round-trip
 * through ASP.NET view state. A cell knows its place only through its owning CellsCollection: Row
 * comes from that collection, Column from the cell's position matched against the band's columns,
 * and Band and Layout from those. Setting Value converts it to the column's data type, notifies
 * the row collection's calc manager, rebinds a templated cell and updates the row's data key.
 * Selection and activation live in the layout, not in the cell. SaveViewState and LoadViewState
 * exchange a two-slot array holding bag state and style state.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Infragistics.WebUI.UltraWebGrid.UltraCalc;

    public class UltraGridCell : KeyedObjectBase, IStateManager
    {
        private bool _isTrackingViewState;
        /// <summary>
        /// Created on first use by the ViewState property. Reset sets it back to null.
        /// </summary>
        private StateBag _viewState;
        private StateChange _currentCellChange = null;
        /// <summary>
        /// The cell's own style, created on first read of Style. HasStyle tests this field so that
        /// it does not create one.
        /// </summary>
        private GridItemStyle style = null;
        /// <summary>
        /// Cache of the style built by StyleMerged. It is built once and kept until the setter
        /// replaces it.
        /// </summary>
        private GridItemStyle styleMerged = null;
        /// <summary>
        /// Calc reference, created once the cell can reach a band with a layout.
        /// </summary>
        private CellReference calcReference = null;

        public UltraGridCell()
        {
        }

        /// <summary>
        /// Passing true starts tracking before any value is stored, so every later setting is
        /// saved.
        /// </summary>
        public UltraGridCell(bool bTrackViewState)
        {
            if (bTrackViewState)
            {
                this.TrackViewState();
            }
        }

        /// <summary>
        /// A value set here, before the cell joins a collection, has no column yet, so it is stored
        /// as given without type conversion or notifications.
        /// </summary>
        public UltraGridCell(object val)
        {
            this.Value = val;
        }

        /// <summary>
        /// The active cell is held by the layout. The cell is active only when the layout's
        /// ActiveCell is this instance.
        /// </summary>
        [Browsable(false), NotifyParentProperty(true), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Activated
        {
            get
            {
                return ((this.Column != null) && (this.Column.Band.Layout.ActiveCell == this));
            }
            // Setting false clears the layout's active cell only when this cell holds it, so
            // another active cell is left alone.
            set
            {
                if (value)
                {
                    this.Activate();
                }
                else if (this.Activated && (this.Column != null))
                {
                    this.Column.Band.Layout.ActiveCell = null;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public UltraGridBand Band
        {
            get
            {
                if (this.Row == null)
                {
                    return null;
                }
                return this.Row.Band;
            }
        }

        /// <summary>
        /// Built lazily. While the cell has no band or layout the result is null, and creation is
        /// tried again on the next read.
        /// </summary>
        internal CellReference CalcReference
        {
            get
            {
                if (null == this.calcReference)
                {
                    UltraGridBand band = this.Band;
                    if ((band != null) && (band.Layout != null))
                    {
                        this.calcReference = new CellReference(this);
                    }
                }
                return this.calcReference;
            }
        }

        internal bool HasCalcReference
        {
            get
            {
                return (null != this.calcReference);
            }
        }

        internal bool HasFormulaCalcError
        {
            get
            {
                string str;
                return this.GetFormulaCalcError(out str);
            }
        }

        /// <summary>
        /// Needs a Column. Only columns with an active formula can report an error, and
        /// errorInfoText stays null otherwise.
        /// </summary>
        internal bool GetFormulaCalcError(out string errorInfoText)
        {
            errorInfoText = null;
            if (this.Column.HasActiveFormula)
            {
                bool isError;
                RefUtils.GetFormulaCalcValue(this.CalcReference, out isError, out errorInfoText, null);
                return isError;
            }
            return false;
        }

        /// <summary>
        /// The column is found from the cell's position, so moving a cell within its collection
        /// changes its column. The result is null when the cell has no collection, row or band.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public UltraGridColumn Column
        {
            get
            {
                if (((this.PrimaryCollection == null) || (((CellsCollection)this.PrimaryCollection).Row == null)) || (((CellsCollection)this.PrimaryCollection).Row.Band == null))
                {
                    return null;
                }
                return ((CellsCollection)this.PrimaryCollection).Row.Band.Columns[this.PrimaryCollection.IndexOf(this)];
            }
        }

        /// <summary>
        /// Stored in view state, and false when never set.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DataChanged
        {
            get
            {
                object stored = this.ViewState["DataChanged"];
                return ((stored != null) && ((bool)stored));
            }
            set
            {
                this.ViewState["DataChanged"] = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Tag
        {
            get
            {
                return this.ViewState["Tag"];
            }
            set
            {
                this.ViewState["Tag"] = value;
            }
        }

        /// <summary>
        /// With a column, formatting is left to the column. Without one, dates and floating or
        /// decimal numbers are written with the en-US culture, and other values with ToString.
        /// </summary>
        [LocalizedCategory("LC_Data"), LocalizedDescription("LD_UltraGridCell_P_Text"), DefaultValue((string)null), NotifyParentProperty(true)]
        public string Text
        {
            get
            {
                if (this.Column != null)
                {
                    return this.Column.GetText(this.Value);
                }
                if (this.Value != null)
                {
                    string name = this.Value.GetType().ToString();
                    if (name != null)
                    {
                        if (name == "System.DateTime")
                        {
                            return ((DateTime)this.Value).ToString(CultureInfo.CreateSpecificCulture("en-US"));
                        }
                        if (name == "System.Single")
                        {
                            return ((float)this.Value).ToString(CultureInfo.CreateSpecificCulture("en-US"));
                        }
                        if (name == "System.Double")
                        {
                            return ((double)this.Value).ToString(CultureInfo.CreateSpecificCulture("en-US"));
                        }
                        if (name == "System.Decimal")
                        {
                            return ((decimal)this.Value).ToString(CultureInfo.CreateSpecificCulture("en-US"));
                        }
                    }
                    return this.Value.ToString();
                }
                return null;
            }
            // Goes through the Value setter, so the string is converted to the column's data type
            // where possible.
            set
            {
                this.Value = value;
            }
        }

        /// <summary>
        /// A check-box column with no stored value reads as false instead of null.
        /// </summary>
        [LocalizedDescription("LD_UltraGridCell_P_Value"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public object Value
        {
            get
            {
                object stored = this.ViewState["Value"];
                if (((this.Column != null) && (this.Column.Type == ColumnType.CheckBox)) && (stored == null))
                {
                    return false;
                }
                return stored;
            }
            set
            {
                // The raw value is stored first and stays stored if the conversion below fails.
                this.ViewState["Value"] = value;
                if (((this.Column != null) && (this.Column.DataType != null)) && (this.Column.DataType.Length > 0))
                {
                    Type destinationType = Type.GetType(this.Column.DataType);
                    // Conversion is tried only when the value's runtime type differs from the
                    // column's DataType and a TypeDescriptor converter accepts it. Exceptions from
                    // the converter are swallowed.
                    if (((value != null) && (destinationType != value.GetType())) && TypeDescriptor.GetConverter(destinationType).CanConvertFrom(value.GetType()))
                    {
                        try
                        {
                            this.ViewState["Value"] = TypeDescriptor.GetConverter(destinationType).ConvertFrom(value);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                UltraGridRow row = this.Row;
                UltraGridColumn column = this.Column;
                // The remaining side effects need both a row and a column, so a detached cell only
                // stores the value.
                if ((row != null) && (column != null))
                {
                    RowsCollection primaryCollection = row.PrimaryCollection as RowsCollection;
                    if (primaryCollection != null)
                    {
                        primaryCollection.NotifyCalcManager_ValueChanged(this);
                    }
                    if (column is TemplatedColumn)
                    {
                        TemplatedColumn column2 = (TemplatedColumn)this.Column;
                        int collectionIndex = row.CollectionIndex;
                        // Only the CellItem at the row's collection index is rebound, and only
                        // when that slot exists.
                        if ((((collectionIndex >= 0) && (column2.CellTemplate != null)) && ((column2.CellItems != null) && (collectionIndex < column2.CellItems.Count))) && (column2.CellItems[collectionIndex] != null))
                        {
                            ((CellItem)column2.CellItems[collectionIndex]).DataBind();
                        }
                    }
                    UltraGridBand band = this.Band;
                    // DataKeyField is a comma-separated list of column names, and entries are
                    // trimmed before matching.
                    if ((band != null) && ((band.DataKeyField != null) && (band.DataKeyField.Length > 0)))
                    {
                        string dataKeyField = band.DataKeyField;
                        char[] separator = new char[] { ',' };
                        string[] strArray = dataKeyField.Split(separator);
                        for (int i = 0; i < strArray.Length; i++)
                        {
                            strArray[i] = strArray[i].Trim();
                        }
                        // A single key field equal to the column name makes the value the whole
                        // data key. Otherwise the value goes into one slot of an object array
                        // sized to the field count.
                        if ((strArray.Length == 1) && (column.BaseColumnName == band.DataKeyField))
                        {
                            row.DataKey = value;
                        }
                        else
                        {
                            int index = 0;
                            while (index < strArray.Length)
                            {
                                if (strArray[index] == column.BaseColumnName)
                                {
                                    break;
                                }
                                index++;
                            }
                            // Example: DataKeyField "OrderID, LineNo" and a cell in column LineNo:
                            // index is 1, DataKey becomes object[2] if it is not already an array,
                            // and slot 1 receives the value.
                            if (index < strArray.Length)
                            {
                                if ((row.DataKey == null) || !(row.DataKey is object[]))
                                {
                                    row.DataKey = new object[strArray.Length];
                                }
                                ((object[])row.DataKey)[index] = value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plain holder for a StateChange; the cell only stores and returns it.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal StateChange CurrentCellChange
        {
            get
            {
                return this._currentCellChange;
            }
            set
            {
                this._currentCellChange = value;
            }
        }

        /// <summary>
        /// The owning row comes from the collection, so a cell outside any CellsCollection has no
        /// row.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public UltraGridRow Row
        {
            get
            {
                if (this.PrimaryCollection != null)
                {
                    return ((CellsCollection)this.PrimaryCollection).Row;
                }
                return null;
            }
        }

        [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)), LocalizedDescription("LD_UltraGridCell_P_Style"), LocalizedCategory("LC_Appearance"), PersistenceMode(PersistenceMode.InnerProperty)]
        public GridItemStyle Style
        {
            get
            {
                if (this.style == null)
                {
                    this.style = new GridItemStyle(this.IsTrackingViewState);
                }
                return this.style;
            }
            set
            {
                this.style = value;
            }
        }

        /// <summary>
        /// The base style is copied from the first present of: the cell's own style, the column's
        /// cell style, or the row's style. When the layout's MergeStyles is on, the column, row and
        /// band row style (alternate or normal) are merged over it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        internal GridItemStyle StyleMerged
        {
            get
            {
                if (this.styleMerged == null)
                {
                    this.styleMerged = new GridItemStyle();
                    if (this.HasStyle)
                    {
                        this.styleMerged.CopyFrom(this.Style);
                    }
                    else if ((this.Column != null) && this.Column.HasCellStyle)
                    {
                        this.styleMerged.CopyFrom(this.Column.CellStyle);
                    }
                    else if ((this.Row != null) && this.Row.HasStyle)
                    {
                        this.styleMerged.CopyFrom(this.Row.Style);
                    }
                    if ((this.Band != null) && this.Band.Layout.MergeStyles)
                    {
                        if ((this.Column != null) && this.Column.HasCellStyle)
                        {
                            this.styleMerged.MergeWith(this.Column.CellStyle);
                        }
                        if ((this.Row != null) && this.Row.HasStyle)
                        {
                            this.styleMerged.MergeWith(this.Row.Style);
                        }
                        if (this.Row != null)
                        {
                            if (this.Row.IsAlternate())
                            {
                                this.styleMerged.MergeWith(this.Band.RowAlternateStyleMerged);
                            }
                            else
                            {
                                this.styleMerged.MergeWith(this.Band.RowStyleMerged);
                            }
                        }
                    }
                }
                return this.styleMerged;
            }
            // Setting null forces the next read to rebuild the merged style from current sources.
            set
            {
                this.styleMerged = value;
            }
        }

        [Browsable(false), DefaultValue(false), LocalizedDescription("LD_UltraGridCell_P_Selected"), NotifyParentProperty(true)]
        public bool Selected
        {
            get
            {
                // Selection is membership in the layout's SelectedCells, so a cell without a band
                // or layout is never selected.
                return ((this.Band != null) && ((this.Band.Layout != null) && this.Band.Layout.SelectedCells.Contains(this)));
            }
            set
            {
                if ((this.Band != null) && (this.Band.Layout != null))
                {
                    if (value)
                    {
                        // The band's cell select type wins, and the layout default is used when
                        // the band's is NotSet. With NotSet or None a request to select is
                        // ignored. Single clears all other selected cells first.
                        SelectType selectTypeCell = this.Band.SelectTypeCell;
                        if (selectTypeCell == SelectType.NotSet)
                        {
                            selectTypeCell = this.Band.Layout.SelectTypeCellDefault;
                        }
                        if ((selectTypeCell != SelectType.NotSet) && (selectTypeCell != SelectType.None))
                        {
                            if (selectTypeCell == SelectType.Single)
                            {
                                this.Band.Layout.SelectedCells.Clear();
                            }
                            this.Band.Layout.SelectedCells.Add(this);
                        }
                    }
                    else
                    {
                        this.Band.Layout.SelectedCells.Remove(this);
                    }
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool HasStyle
        {
            get
            {
                return (this.style != null);
            }
        }

        /// <summary>
        /// Reads as 1 when unset.
        /// </summary>
        [NotifyParentProperty(true), DefaultValue(1), LocalizedDescription("LD_UltraGridCell_P_ColSpan"), LocalizedCategory("LC_Behavior")]
        public int ColSpan
        {
            get
            {
                object stored = this.ViewState["ColSpan"];
                if (stored != null)
                {
                    return (int)stored;
                }
                return 1;
            }
            // Values under 1 are ignored. With a column, the span must not pass the last column
            // and the column must not merge cells, or the value is dropped. Example: 5 columns and
            // column index 3 allow at most 2.
            set
            {
                if (value > 0)
                {
                    if (this.Column != null)
                    {
                        if (!this.Column.MergeCells && (value <= (this.Column.Band.Columns.Count - this.Column.Index)))
                        {
                            this.ViewState["ColSpan"] = value;
                        }
                    }
                    else
                    {
                        this.ViewState["ColSpan"] = value;
                    }
                }
            }
        }

        [LocalizedDescription("LD_UltraGridCell_P_RowSpan"), NotifyParentProperty(true), DefaultValue(1), LocalizedCategory("LC_Behavior")]
        public int RowSpan
        {
            get
            {
                object stored = this.ViewState["RowSpan"];
                if (stored != null)
                {
                    return (int)stored;
                }
                return 1;
            }
            // Values under 1 are ignored. In a row, the span must not pass the last row of the
            // row's parent collection. Example: 10 rows and row index 8 allow at most 2.
            // Merged-cell columns drop the value.
            set
            {
                if (value > 0)
                {
                    if ((this.Row != null) && (this.Column != null))
                    {
                        if (!this.Column.MergeCells && (value <= (this.Row.ParentCollection.Count - this.Row.Index)))
                        {
                            this.ViewState["RowSpan"] = value;
                        }
                    }
                    else
                    {
                        this.ViewState["RowSpan"] = value;
                    }
                }
            }
        }

        [NotifyParentProperty(true), LocalizedDescription("LD_UltraGridCell_P_AllowEditing"), DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowEditing.NotSet), LocalizedCategory("LC_Behavior")]
        public Infragistics.WebUI.UltraWebGrid.AllowEditing AllowEditing
        {
            get
            {
                object stored = this.ViewState["AllowEditing"];
                if (stored != null)
                {
                    return (Infragistics.WebUI.UltraWebGrid.AllowEditing)stored;
                }
                return Infragistics.WebUI.UltraWebGrid.AllowEditing.NotSet;
            }
            // When the layout's ReadOnly is anything other than NotSet, a request for Yes is
            // ignored silently, while other values are still stored.
            set
            {
                if (((this.Column != null) && (this.Column.Band != null)) && (this.Column.Band.Layout != null))
                {
                    if ((this.Column.Band.Layout.ReadOnly != ReadOnly.NotSet) && (value == Infragistics.WebUI.UltraWebGrid.AllowEditing.Yes))
                    {
                        return;
                    }
                    this.ViewState["AllowEditing"] = value;
                }
                else
                {
                    this.ViewState["AllowEditing"] = value;
                }
            }
        }

        /// <summary>
        /// Reads as -1 when unset.
        /// </summary>
        internal int CellItemIndex
        {
            get
            {
                object stored = this.ViewState["CellItemIndex"];
                if (stored != null)
                {
                    return (int)stored;
                }
                return -1;
            }
            set
            {
                this.ViewState["CellItemIndex"] = value;
            }
        }

        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraGridCell_P_Title"), DefaultValue((string)null), NotifyParentProperty(true)]
        public string Title
        {
            get
            {
                object stored = this.ViewState["Title"];
                if (stored != null)
                {
                    return (string)stored;
                }
                return null;
            }
            set
            {
                this.ViewState["Title"] = value;
            }
        }

        [NotifyParentProperty(true), DefaultValue((string)null), LocalizedCategory("LC_Data")]
        public override string Key
        {
            get
            {
                object stored = this.ViewState["Key"];
                if (stored == null)
                {
                    if (this.Column == null)
                    {
                        return null;
                    }
                    return this.Column.Key;
                }
                return (string)stored;
            }
            set
            {
                this.ViewState["Key"] = value;
            }
        }

        /// <summary>
        /// An empty text, a null text or the literal "CellText" is shown as "Cell".
        /// </summary>
        public override string ToString()
        {
            if (((this.Text == null) || (this.Text.Length == 0)) || (this.Text == "CellText"))
            {
                return "Cell";
            }
            return this.Text;
        }

        /// <summary>
        /// Needs a column with a band and layout. A detached cell has a null Column, and this call
        /// then fails with a NullReferenceException.
        /// </summary>
        public void Activate()
        {
            this.Column.Band.Layout.ActiveCell = this;
        }

        /// <summary>
        /// Unlike Text, which returns null, this returns an empty string when there is no column,
        /// and uses the column's formatted text otherwise.
        /// </summary>
        public string GetText()
        {
            if (this.Column == null)
            {
                return "";
            }
            return this.Column.GetFormattedText(this.Value);
        }

        /// <summary>
        /// Copying onto itself returns at once. Values go through this cell's setters, so Value is
        /// converted and ColSpan and RowSpan are checked against this cell's own column and row.
        /// Any existing style is reset before the source style is copied.
        /// </summary>
        public UltraGridCell CopyFrom(UltraGridCell cell)
        {
            if (cell == this)
            {
                return this;
            }
            this.AllowEditing = cell.AllowEditing;
            this.DataChanged = cell.DataChanged;
            this.Key = cell.Key;
            this.Tag = cell.Tag;
            this.Value = cell.Value;
            this.ColSpan = cell.ColSpan;
            this.RowSpan = cell.RowSpan;
            this.Title = cell.Title;
            if ((cell.Column != null) && (cell.Key != cell.Column.Key))
            {
                this.Key = cell.Key;
            }
            if (this.HasStyle)
            {
                this.Style.Reset();
            }
            if (cell.HasStyle)
            {
                this.Style.CopyFrom(cell.Style);
            }
            return this;
        }

        /// <summary>
        /// Drops all stored settings and the own style. The next ViewState read creates a fresh
        /// bag, tracking if the cell tracks. The merged-style cache is not touched.
        /// </summary>
        public void Reset()
        {
            this._viewState = null;
            this.style = null;
        }

        /// <summary>
        /// A cell-level AllowEditing overrides the column. When it is NotSet the column decides,
        /// which needs a non-null Column.
        /// </summary>
        public bool IsEditable()
        {
            if (this.AllowEditing != Infragistics.WebUI.UltraWebGrid.AllowEditing.NotSet)
            {
                return (this.AllowEditing == Infragistics.WebUI.UltraWebGrid.AllowEditing.Yes);
            }
            return this.Column.IsEditable();
        }

        /// <summary>
        /// Builds layout name + "rc" + row level + "_" + column index. Example: layout "Grid1", row
        /// level "0" and column index 3 give "Grid1rc0_3". Needs a row, band and column.
        /// </summary>
        internal string GetId()
        {
            StringBuilder builder = new StringBuilder();
            string rowLevel = this.Row.GetRowLevel();
            builder.Append(this.Row.Band.Layout.Name);
            builder.Append("rc");
            builder.Append(rowLevel);
            builder.Append("_");
            builder.Append(this.Column.Index.ToString());
            return builder.ToString();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected StateBag ViewState
        {
            get
            {
                if (this._viewState == null)
                {
                    // StateBag(false) keeps keys case-sensitive. A bag created after tracking
                    // began tracks at once, so its changes are saved.
                    this._viewState = new StateBag(false);
                    if (this._isTrackingViewState)
                    {
                        ((IStateManager)this._viewState).TrackViewState();
                    }
                }
                return this._viewState;
            }
        }

        /// <summary>
        /// Marks every stored key dirty so the next SaveViewState writes all of them.
        /// CellsCollection relies on this for cells inserted while tracking. With no bag there is
        /// nothing to mark.
        /// </summary>
        internal void SetDirty()
        {
            if (this._viewState != null)
            {
                ICollection collection = this._viewState.Keys;
                foreach (string str in collection)
                {
                    this._viewState.SetItemDirty(str, true);
                }
            }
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
        /// Expects the {bag state, style state} array from SaveViewState and throws
        /// ArgumentException for any other length. Restoring style state creates the style if it
        /// does not exist.
        /// </summary>
        protected virtual void LoadViewState(object savedState)
        {
            object[] objArray = null;
            if (savedState != null)
            {
                objArray = (object[])savedState;
                if (objArray.Length != 2)
                {
                    throw new ArgumentException("Invalid ViewState");
                }
                if (objArray[0] != null)
                {
                    ((IStateManager)this.ViewState).LoadViewState(objArray[0]);
                }
                if (objArray[1] != null)
                {
                    ((IStateManager)this.Style).LoadViewState(objArray[1]);
                }
            }
        }

        void IStateManager.LoadViewState(object savedState)
        {
            this.LoadViewState(savedState);
        }

        /// <summary>
        /// Returns null when neither the bag nor the style has anything to save. This lets
        /// CellsCollection leave the cell's slot null.
        /// </summary>
        protected virtual object SaveViewState()
        {
            object viewState = null;
            object styleState = null;
            if (this._viewState != null)
            {
                viewState = ((IStateManager)this._viewState).SaveViewState();
            }
            if (this.HasStyle)
            {
                styleState = ((IStateManager)this.Style).SaveViewState();
            }
            if ((viewState != null) || (styleState != null))
            {
                return new object[] { viewState, styleState };
            }
            return null;
        }

        object IStateManager.SaveViewState()
        {
            return this.SaveViewState();
        }

        /// <summary>
        /// Only the existing bag and style start tracking here. Ones created later check the
        /// tracking flag when they are created.
        /// </summary>
        protected virtual void TrackViewState()
        {
            this._isTrackingViewState = true;
            if (this._viewState != null)
            {
                ((IStateManager)this._viewState).TrackViewState();
            }
            if (this.HasStyle)
            {
                ((IStateManager)this.Style).TrackViewState();
            }
        }

        void IStateManager.TrackViewState()
        {
            this.TrackViewState();
        }
    }
}
