/*
 * Declares the grid's server-side events. Each event keeps its subscribers in a private delegate
 * field, with add and remove accessors synchronized on the grid instance. Most events also have an
 * On… method that raises the event and an internal …Handled check, so callers can skip building
 * arguments when nobody listens. Cancellable raisers return the args object's Cancel flag, or
 * false with no subscriber. The rest of the class picks and caches a renderer from request browser
 * data, builds template controls in CreateChildControls, expands rows recursively, and drops
 * license, calculation and form references in Dispose.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
    #region Using directives
    using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Data;
	using System.Drawing.Design;
	using System.Resources;
	using System.Runtime.CompilerServices;
	using System.Security.Permissions;
	using System.Text;
	using System.Web;
	using System.Web.Caching;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Xml.XPath;
	using Infragistics.WebUI.CalcEngine;
	using Infragistics.WebUI.Design;
	using Infragistics.WebUI.Shared;
	using Infragistics.WebUI.Util.Serialization;
	#endregion

	public partial class UltraWebGrid :
		BaseDataList,
		IPostBackDataHandler,
		IPostBackEventHandler,
		IUltraLicensedComponent,
		INamingContainer,
		IGetClientSideEvents, IPlugInConsumer, IProvideDesignTimeHtml, ICanEditNavBar, ISupportPresetSerialization, IUltraCalcParticipant, IResolveStyles
    {
		#region Events

        #region XmlHTTPRequest

        /// <summary>
        /// LD_XmlHTTPRequest_E
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraWebGrid_E_XmlHTTPRequest")]
        public event XmlHTTPRequestEventHandler XmlHTTPRequest 
        {
            // An instance method marked Synchronized locks the grid object itself while it runs,
            // so two threads subscribing at once cannot lose one delegate when combining into the
            // field. Every event accessor in this class uses the same attribute.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                xmlHttpRequestHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                xmlHttpRequestHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="XmlHTTPRequest"/> event.
        /// </summary>
        /// <param name="type">Type of <see cref="XmlHTTPRequestType"/> for this event.</param>
        /// <param name="band">The <see cref="UltraGridBand"/>.</param>
        /// <param name="column">The <see cref="UltraGridColumn"/>.</param>
        /// <param name="rowNo">The row index.</param>
        /// <param name="rowDataKey">The lowest level data key.</param>
        /// <param name="data">Data used by callback.</param>
        public virtual bool OnXmlHTTPRequest(XmlHTTPRequestType type, UltraGridBand band, UltraGridColumn column, int rowNo, string rowDataKey, object data) 
        {
            // With no subscriber no args object is built and the method reports false, meaning not
            // cancelled. Callers get the same answer as if a handler had run and left Cancel
            // unset.
            if (this.xmlHttpRequestHandler != null) 
            {
                XmlHTTPRequestEventArgs e = new XmlHTTPRequestEventArgs(type, band, column, rowNo, rowDataKey, data);
                xmlHttpRequestHandler(this, e);
                // All subscribers share one args instance, so the Cancel value returned is
                // whatever the last handler to touch it left behind.
                return e.Cancel;
            }
            return false;
        }

        /// <summary>
        /// Raises the <see cref="XmlHTTPRequest"/> event.
        /// </summary>
        /// <param name="type">Type of <see cref="XmlHTTPRequestType"/> for this event.</param>
        /// <param name="band">The <see cref="UltraGridBand"/>.</param>
        /// <param name="column">The <see cref="UltraGridColumn"/>.</param>
        /// <param name="rowNo">The row index.</param>
        /// <param name="rowDataKey">The row data key in an array form.</param>
        /// <param name="data">Data used by callback.</param>
        public virtual bool OnXmlHTTPRequest(XmlHTTPRequestType type, UltraGridBand band, UltraGridColumn column, int rowNo, object[] rowDataKey, object data) 
        {
            // Works like the overload above; only the row key differs, arriving as an object array
            // handed unchanged to the args constructor.
            if (this.xmlHttpRequestHandler != null) {
                XmlHTTPRequestEventArgs e = new XmlHTTPRequestEventArgs(type, band, column, rowNo, rowDataKey, data);
                xmlHttpRequestHandler(this, e);
                return e.Cancel;
            }
            return false;
        }

        /// <summary>
        /// Lets internal callers find out whether anyone subscribed before they gather the band,
        /// column and key data the raise methods need. The other …Handled methods below serve the
        /// same purpose for their own events.
        /// </summary>
        internal bool XmlHTTPRequestHandled() 
        {
            return (null != xmlHttpRequestHandler);
        }

        #endregion // XmlHTTPRequest

        #region InitializeFooter

        /// <summary>
        /// LD_UltraWebGrid_E_InitializeFooter
        /// </summary>
        [LocalizedCategory("LC_Initialization")]
        [LocalizedDescription("LD_UltraWebGrid_E_InitializeFooter")]
        public event InitializeFooterEventHandler InitializeFooter 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                initializeFooterHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                initializeFooterHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="InitializeFooter"/> event.
        /// </summary>
        /// <param name="rows">The Rows.</param>
        public virtual void OnInitializeFooter(RowsCollection rows) 
        {
            // This raiser returns nothing, so a footer handler cannot cancel anything through this
            // path; it only receives the rows collection wrapped in FooterEventArgs.
            if (this.initializeFooterHandler != null)
            {
                initializeFooterHandler(this, new FooterEventArgs(rows));
            }
        }

        internal bool InitializeFooterHandled() 
        {
            return (null != initializeFooterHandler);
        }

        #endregion // InitializeFooter

        #region InitializeLayout

        /// <summary>
        /// LD_UltraWebGrid_E_InitializeLayout
        /// </summary>
        [LocalizedCategory("LC_Initialization")]
        [LocalizedDescription("LD_UltraWebGrid_E_InitializeLayout")]
        public event InitializeLayoutEventHandler InitializeLayout 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                initializeLayoutHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                initializeLayoutHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="InitializeLayout"/> event.
        /// </summary>
        /// <param name="layout">A <see cref="UltraGridLayout"/> object.</param>
        public virtual void OnInitializeLayout(UltraGridLayout layout) 
        {
            // The layout object is passed through as is, so a handler's changes to it act directly
            // on the grid's own layout.
            if (initializeLayoutHandler != null) 
            {
                initializeLayoutHandler(this, new LayoutEventArgs(layout));
            }
        }

        internal bool InitializeLayoutHandled() 
        {
            return (null != initializeLayoutHandler);
        }

        #endregion // InitializeLayout

        #region InitializeRow

        /// <summary>
        /// LD_UltraWebGrid_E_InitializeRow
        /// </summary>
        [LocalizedCategory("LC_Initialization")]
        [LocalizedDescription("LD_UltraWebGrid_E_InitializeRow")]
        public event InitializeRowEventHandler InitializeRow 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                initializeRowHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                initializeRowHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="InitializeRow"/> event.
        /// </summary>
		/// <param name="row">A <see cref="UltraGridRow"/> object.</param>
        public virtual void OnInitializeRow(UltraGridRow row) 
        {
            if (initializeRowHandler != null)
            {
				// The row's InInitializeRowEvent flag is true only while the handlers run, so row
				// code can tell that a change comes from inside this event. A null row is still
				// passed to handlers, but no flag is touched.
				if (row != null)
					row.InInitializeRowEvent = true;

                initializeRowHandler(this, new RowEventArgs(row));

				// The flag is cleared after the delegate returns, so it stays true only for the
				// length of the handler call.
				if (row != null)
					row.InInitializeRowEvent = false;
            }
        }

		/// <summary>
		/// Raises the <see cref="InitializeRow"/> event.
		/// </summary>
		/// <param name="row">A <see cref="UltraGridRow"/> object.</param>
		/// <param name="data">Row data (row can be null)</param>
		public virtual void OnInitializeRow(UltraGridRow row, object data) 
		{
			// Same flag handling as the single-argument overload, but it also forwards a data
			// object. The row may be null here, so handlers must check the row before using it and
			// may rely on the data alone.
			if (initializeRowHandler != null)
			{
				if (row != null)
					row.InInitializeRowEvent = true;

				initializeRowHandler(this, new RowEventArgs(row, data));

				if (row != null)
					row.InInitializeRowEvent = false;
			}
		}

        internal bool InitializeRowHandled() 
        {
            return (null != initializeRowHandler);
        }

        #endregion // InitializeRow

        #region InitializeGroupByRow

        /// <summary>
        /// LD_UltraWebGrid_E_InitializeGroupByRow
        /// </summary>
        [LocalizedCategory("LC_Initialization")]
        [LocalizedDescription("LD_UltraWebGrid_E_InitializeGroupByRow")]
        public event InitializeGroupByRowEventHandler InitializeGroupByRow 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                initializeGroupByRowHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                initializeGroupByRowHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="InitializeGroupByRow"/> event.
        /// </summary>
        /// <param name="row">A <see cref="GroupByRow"/> object.</param>
        public virtual void OnInitializeGroupByRow(GroupByRow row) 
        {
            if (initializeGroupByRowHandler != null) 
            {
                // Group-by rows reuse the plain RowEventArgs, and no InInitializeRowEvent flag is
                // set for them, unlike OnInitializeRow.
                initializeGroupByRowHandler(this, new RowEventArgs(row));
            }
        }

        internal bool InitializeGroupByRowHandled() 
        {
            return (null != initializeGroupByRowHandler);
        }

        #endregion // IntializeGroupByRow

        #region PageIndexChanged

        /// <summary>
        /// LD_UltraWebGrid_E_PageIndexChanged
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraWebGrid_E_PageIndexChanged")]
        public event PageIndexChangedEventHandler PageIndexChanged 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                pageIndexChangedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                pageIndexChangedHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="PageIndexChanged"/> event.
        /// </summary>
        /// <param name="newPageIndex"></param>
        /// <param name="oldPageIndex"></param>
        public virtual bool OnPageIndexChanged(int newPageIndex, int oldPageIndex) 
        {
            // Handlers may both cancel and redirect the page change through the args object. The
            // method returns Cancel either way, and returns false without a subscriber.
            if (null != pageIndexChangedHandler) {
                PageEventArgs e = new PageEventArgs(newPageIndex, oldPageIndex);
                pageIndexChangedHandler(this, e);
                // A redirect is written to the pager only if the change was not cancelled and the
                // handler actually changed the index. Example: a move from page 2 to 3 whose
                // handler sets NewPageIndex to 1 writes CurrentPageIndex = 1. If NewPageIndex
                // stays 3, nothing is written here.
                if (!e.Cancel && e.NewPageIndex != newPageIndex)
                    this.lo.Pager.CurrentPageIndex = e.NewPageIndex;
                return e.Cancel;
            }
			return false;
        }

        internal bool PageIndexChangedHandled() 
        {
            return (null != pageIndexChangedHandler);
        }

        #endregion // PageIndexChanged

        #region RowSizeChange

        /// <summary>
        /// LD_UltraWebGrid_E_RowSizeChange
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraWebGrid_E_RowSizeChange")]
        public event RowSizeChangeEventHandler RowSizeChange 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                rowSizeChangeHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                rowSizeChangeHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="RowSizeChange"/> event.
        /// </summary>
        /// <param name="row"></param>
        public virtual bool OnRowSizeChange(UltraGridRow row) 
        {
            // The args wrap only the row, so handlers read the new size from the row itself;
            // returning true tells the caller a handler cancelled the resize.
            if (null != rowSizeChangeHandler)
            {
                RowEventArgs e = new RowEventArgs(row);
                rowSizeChangeHandler(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool RowSizeChangeHandled() 
        {
            return (null != rowSizeChangeHandler);
        }

        #endregion // RowSizeChange

        #region SelectedCellsChange

        /// <summary>
        /// LD_UltraWebGrid_E_SelectedCellsChange
        /// </summary>
        [LocalizedCategory("LC_Selection")]
        [LocalizedDescription("LD_UltraWebGrid_E_SelectedCellsChange")]
        public event SelectedCellsChangeEventHandler SelectedCellsChange 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                selectedCellsChangeHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                selectedCellsChangeHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectedCellsChange"/> event.
        /// </summary>
        public virtual bool OnSelectedCellsChange(SelectedCellsCollection selectedCells) 
        {
            if (null != selectedCellsChangeHandler) 
            {
                // The selected-cells collection is passed by reference, so a handler sees the same
                // collection object the caller supplied.
                SelectedCellsEventArgs e = new SelectedCellsEventArgs(selectedCells);
                selectedCellsChangeHandler(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool SelectedCellsChangeHandled() 
        {
            return (null != selectedCellsChangeHandler);
        }

        #endregion // SelectedCellsChange

        #region SelectedColumnsChange

        /// <summary>
        /// LD_UltraWebGrid_E_SelectedColumnsChange
        /// </summary>
        [LocalizedCategory("LC_Selection")]
        [LocalizedDescription("LD_UltraWebGrid_E_SelectedColumnsChange")]
        public event SelectedColumnsChangeEventHandler SelectedColumnsChange 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                selectedColumnsChangeHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                selectedColumnsChangeHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectedColumnsChange"/> event.
        /// </summary>
        public virtual bool OnSelectedColumnsChange(SelectedColsCollection selectedCols) 
        {
            if (null != selectedColumnsChangeHandler) 
            {
                // Same cancel contract as the cell selection event: true only when a handler set
                // Cancel.
                SelectedColumnsEventArgs e = new SelectedColumnsEventArgs(selectedCols);
                selectedColumnsChangeHandler(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool SelectedColumnsChangeHandled() 
        {
            return (null != selectedColumnsChangeHandler);
        }

        #endregion // SelectedColumnsChange

        #region SelectedRowsChange

        /// <summary>
        /// LD_UltraWebGrid_E_SelectedRowsChange
        /// </summary>
        [LocalizedCategory("LC_Selection")]
        [LocalizedDescription("LD_UltraWebGrid_E_SelectedRowsChange")]
        public event SelectedRowsChangeEventHandler SelectedRowsChange 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                selectedRowsChangeHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                selectedRowsChangeHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectedRowsChange"/> event.
        /// </summary>
        public virtual bool OnSelectedRowsChange(SelectedRowsCollection selectedRows) 
        {
            if (null != selectedRowsChangeHandler) 
            {
                // Same cancel contract as the other selection events; the collection goes to
                // handlers unchanged.
                SelectedRowsEventArgs e = new SelectedRowsEventArgs(selectedRows);
                selectedRowsChangeHandler(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool SelectedRowsChangeHandled() 
        {
            return (null != selectedRowsChangeHandler);
        }

        #endregion // SelectedRowsChange

        #region SortColumn

        /// <summary>
        /// LD_UltraWebGrid_E_SortColumn
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraWebGrid_E_SortColumn")]
        public event SortColumnEventHandler SortColumn 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                sortColumnHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                sortColumnHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="SortColumn"/> event. 
        /// </summary>
        public virtual bool OnSortColumn(int bandNo, int columnNo) 
        {
            // Uses SortColumnHandled instead of an inline null check; the effect is the same,
            // because both overloads test sortColumnHandler before building the args.
            if (SortColumnHandled()) 
            {
                SortColumnEventArgs e = new SortColumnEventArgs(bandNo, columnNo);
                sortColumnHandler(this, e);
                return e.Cancel;
            }
            return false;
        }

        /// <summary>
        /// Raises the <see cref="SortColumn"/> event. 
        /// </summary>
        public virtual bool OnSortColumn(int bandNo, int columnNo, bool shiftKey) 
        {
            // This overload also carries whether the shift key was held, letting handlers tell a
            // multi-column sort request from a single-column one through SortColumnEventArgs.
            if (SortColumnHandled()) 
            {
                SortColumnEventArgs e = new SortColumnEventArgs(bandNo, columnNo, shiftKey);
                sortColumnHandler(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool SortColumnHandled() 
        {
            return (null != sortColumnHandler);
        }

        #endregion // SortColumn

        #region UnGroupColumn

        /// <summary>
        /// LD_UltraWebGrid_E_UnGroupColumn
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraWebGrid_E_UnGroupColumn")]
        public event UnGroupColumnEventHandler UnGroupColumn 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                unGroupColumnHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                unGroupColumnHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="UnGroupColumn"/> event.
        /// </summary>
        /// <param name="column">The column being ungrouped.</param>
        public virtual bool OnUnGroupColumn(UltraGridColumn column) 
        {
            // The column being ungrouped goes to handlers in ColumnEventArgs; true means a handler
            // asked to keep the grouping.
            if (null != unGroupColumnHandler) 
            {
                ColumnEventArgs e = new ColumnEventArgs(column);
                unGroupColumnHandler(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool UnGroupColumnHandled() 
        {
            return (null != unGroupColumnHandler);
        }

        #endregion // UnGroupColumn

        #region UpdateGrid

        /// <summary>
        /// LD_UltraWebGrid_E_UpdateGrid
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_UltraWebGrid_E_UpdateGrid")]
        public event UpdateGridEventHandler UpdateGrid 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                updateGridHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                updateGridHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="UpdateGrid"/> event.
        /// </summary>
        /// <param name="grid">The grid.</param>
        public virtual void OnUpdateGrid(UltraWebGrid grid) 
        {
            if (null != updateGridHandler) 
            {
                // The args carry the grid parameter, not necessarily this instance, while the
                // sender is always this grid.
                updateGridHandler(this, new UpdateEventArgs(grid));
            }
        }

        internal bool UpdateGridHandled() 
        {
            return (null != updateGridHandler);
        }

        #endregion // UpdateGrid

        #region UpdateCell

        /// <summary>
        /// LD_UltraWebGrid_E_UpdateCell
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_UltraWebGrid_E_UpdateCell")]
        public event UpdateCellEventHandler UpdateCell 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                updateCellHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                updateCellHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="UpdateCell"/> event.
        /// </summary>
        /// <param name="cell">The cell being updated.</param>
        /// <param name="oldValue">The previous value of the cell.</param>
        public virtual void OnUpdateCell(UltraGridCell cell, object oldValue) 
        {
            if (null != updateCellHandler) 
            {
                // Not cancellable through this method: handlers get the cell and its old value but
                // no result flows back to the caller.
                updateCellHandler(this, new CellEventArgs(cell, oldValue));
            }
        }

        internal bool UpdateCellHandled() 
        {
            return (null != updateCellHandler);
        }

        #endregion // UpdateCell

        #region UpdateCellBatch

        /// <summary>
        /// LD_UltraWebGrid_E_UpdateCellBatch
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_UltraWebGrid_E_UpdateCellBatch")]
        public event UpdateCellBatchEventHandler UpdateCellBatch 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                updateCellBatchHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                updateCellBatchHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="UpdateCellBatch"/> event.
        /// </summary>
        /// <param name="cell">The cell being updated.</param>
        /// <param name="oldValue">The prior value of the cell.</param>
        public virtual void OnUpdateCellBatch(UltraGridCell cell, object oldValue) 
        {
            if (null != updateCellBatchHandler) 
            {
                // Same shape as OnUpdateCell but raised through the separate batch delegate, so
                // subscribers of one event are not called for the other.
                updateCellBatchHandler(this, new CellEventArgs(cell, oldValue));
            }
        }

        internal bool UpdateCellBatchHandled() 
        {
            return (null != updateCellBatchHandler);
        }

        #endregion // UpdateCellBatch

        #region UpdateRow

        /// <summary>
        /// LD_UltraWebGrid_E_UpdateRow
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_UltraWebGrid_E_UpdateRow")]
        public event UpdateRowEventHandler UpdateRow 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                updateRowHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                updateRowHandler -= value;
            }
        }

        /// <summary>
        /// LD_UltraWebGrid_U_UpdateRowE
        /// </summary>
        public virtual bool OnUpdateRow(UltraGridRow row, object oldRow) 
        {
            if (null != updateRowHandler) 
            {
                // oldRow is stored in the args next to the row, so a handler can compare before
                // and after values; the return value is the handler's Cancel flag.
                RowEventArgs e = new RowEventArgs(row, oldRow);
                updateRowHandler(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool UpdateRowHandled() 
        {
            return (null != updateRowHandler);
        }

        #endregion // UpdateRow

        #region UpdateRowBatch

        /// <summary>
        /// LD_UltraWebGrid_E_UpdateRowBatch
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_UltraWebGrid_E_UpdateRowBatch")]
        public event UpdateRowBatchEventHandler UpdateRowBatch 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                updateRowBatchHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                updateRowBatchHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="UpdateRowBatch"/> event.
        /// </summary>
        public virtual bool OnUpdateRowBatch(UltraGridRow row, object oldRow) 
        {
            if (null != updateRowBatchHandler) 
            {
                // Mirrors OnUpdateRow on the batch delegate; a grid with only UpdateRow
                // subscribers gets false here.
                RowEventArgs e = new RowEventArgs(row, oldRow);
                updateRowBatchHandler(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool UpdateRowBatchHandled() 
        {
            return (null != updateRowBatchHandler);
        }

        #endregion // UpdateRowBatch

        #region DemandLoad

        /// <summary>
        /// LD_UltraWebGrid_E_DemandLoad
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_UltraWebGrid_E_DemandLoad")]
        public event DemandLoadEventHandler DemandLoad 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                demandLoadHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                demandLoadHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="DemandLoad"/> event. 
        /// </summary>
        public virtual void OnDemandLoad(UltraGridRow row) 
        {
            if (null != demandLoadHandler) 
            {
                // Raised with the row whose children are being requested; nothing is returned, so
                // any loading is done by handlers through the row object.
                demandLoadHandler(this, new RowEventArgs(row));
            }
        }

        internal bool DemandLoadHandled() 
        {
            return (null != demandLoadHandler);
        }

        #endregion // DemandLoad

        #region SelectedIndexChanged

        /// <summary>
        /// For VS designer support.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public event EventHandler SelectedIndexChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // This event shares the simpleEventHandler field and has no raiser or …Handled
                // check here; the attributes hide it from code completion and the property grid.
                simpleEventHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                simpleEventHandler -= value;
            }
        }

        #endregion // SelectedIndexChanged

        #region TemplatedColumnRestored

        /// <summary>
        /// LD_TemplateColumnRestored
        /// </summary>
        [LocalizedDescription("LD_UltraWebGrid_E_TemplatedColumnRestored")]
        public event TemplatedColumnRestoredEventHandler TemplatedColumnRestored
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                templatedColumnRestoredHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                templatedColumnRestoredHandler -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="TemplatedColumnRestored"/> event. 
        /// </summary>
        public virtual void OnTemplatedColumnRestored(UltraGridColumn column) 
        {
            if (null != templatedColumnRestoredHandler) 
            {
                // Handlers receive the column whose template was restored, wrapped in the same
                // ColumnEventArgs used by UnGroupColumn.
                templatedColumnRestoredHandler(this, new ColumnEventArgs(column));
            }
        }

        internal bool TemplatedColumnRestoredHandled() 
        {
            return (null != templatedColumnRestoredHandler);
        }

        #endregion // TemplatedColumnRestored

		#endregion // Events

		#region IUltraLicensedComponent Members

		/// <summary>
		/// Explicit interface implementation, so the license is reachable only through an
		/// IUltraLicensedComponent reference; it returns null once Dispose has run.
		/// </summary>
		UltraLicense IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}

		#endregion // IUltraLicensedComponent Members

		public override void Dispose()
        {
            // The flag is set before any reference is released, so code that runs during teardown
            // can tell the grid is being disposed.
            this.isDisposing = true;

			// The field is cast to System.ComponentModel.License to call its Dispose, then cleared
			// so a second Dispose call skips this block.
			if (this.license != null)
			{
				((System.ComponentModel.License) license).Dispose();
				license = null;
			}

			if (this.calcManager != null)
			{
				// The calculation manager is not disposed here; the grid only drops its own
				// reference and the record of the manager it last registered with.
				this.calcManager = null;
				this.lastCalcManagerGridRegisteredTo = null;
			}

			this._originalParent = null;
			// The saved form is disposed before its reference is cleared; the saved parent is only
			// unreferenced.
			if (this._originalForm != null)
				this._originalForm.Dispose();
			this._originalForm = null;

			// Base disposal comes last, after the grid-specific references are gone.
			base.Dispose();
        }

        #region AboutProperty

        /// <summary>
        /// LD_UltraWebGrid_P_Aboutgetreturn
        /// </summary>
        [DesignOnly(true)]
        [LocalizedCategory("LC_Design")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName( true )]
        [Editor("Infragistics.WebUI.Shared.AboutDialogEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [LocalizedDescription("LD_UltraWebGrid_P_Aboutgetreturn")]
        public object About
        {
            // Always returns null; the property only serves as a design-time entry point, and the
            // attributes keep it out of serialization and code completion.
            get
            {
                return null;
            }
        }

        #endregion //About
        
		# region GetRenderer private property
		/// <summary>
		/// Returns the cached renderer if one exists, so once a renderer has been chosen later
		/// calls ignore the protection flag and browser level. Otherwise it chooses a renderer,
		/// sets lo.Browser to match, and stores both for the rest of the request.
		/// </summary>
		private GridRendererBase getRenderer( bool protection )
		{
			// transparently ignore any desired level if we're using a runtime renderer.
			//
			if ( null != this.renderer )
				return this.renderer;

			// Use DHTML if requested by the caller, without a page or at design time.
			//
			if ( protection || this.Page == null || (this.Site != null && this.Site.DesignMode ))
			{
                // With protection, no page, or design mode, the DHTML renderer is used and the
                // target is fixed to BrowserTarget.IE6 without reading any request data.
                this.renderer = new RenderDHTMLGrid( this.lo );

				this.lo.Browser = BrowserTarget.IE6;

				return this.renderer;
			}

			switch ( this.Browser )
			{
				case BrowserLevel.DownLevel:
					// A forced down-level setting picks the plain HTML renderer at once, without
					// browser detection, and leaves lo.Browser unchanged.
					this.renderer = new RenderDnLvlHTML ( this.lo );
					
					return this.renderer;
			}
			
			// Now determine target browser by checking request object.
			//
			string browsername = this.Page.Request.Browser.Browser;
			string version = (string)(this.Page.Request.Browser.Version);
			string[] arrVersions = version.Split(new char[] {'.'});
			// Both parts default to 0, so an empty or unparsable version string makes the later
			// checks act as if the version were 0.
			int majorVersion = 0, minorVersion = 0;
			
			// Parse failures are swallowed part by part. Example: "7.0b" sets major to 7, then
			// Convert.ToInt32("0b") throws FormatException, so minor stays 0 and major keeps 7.
			try 
			{ 
				if (arrVersions.Length > 0)
					majorVersion = Convert.ToInt32 (arrVersions[0]);
				if (arrVersions.Length > 1)
					minorVersion = Convert.ToInt32 (arrVersions[1]);
			} 
			catch (ArgumentException) { } 
			catch (FormatException) { } 
			catch (OverflowException) { } 
			finally { }
                
            // For this browser name, version 5 or higher (or a forced up-level setting) gives IE5
            // when major ≤ 5 and minor < 5, and IE6 otherwise. Example: "5.0" gives IE5, "5.5"
            // gives IE6, "6.0" gives IE6, and "4.0" gives IE4 unless up-level is forced, in which
            // case it gives IE5.
            if ( browsername.Equals("IE"))
			{
				// AJAX - IE 5.0 supports the behavior, but if 4.x, we stopped support.
				if (majorVersion >= 5 || this.Browser == BrowserLevel.UpLevel)
				{
					// AJAX - Here is where we can check for IE5.5+.
					if (majorVersion <= 5 && minorVersion < 5)
						this.lo.Browser = BrowserTarget.IE5;
					else
						this.lo.Browser = BrowserTarget.IE6;
				}
				else
					this.lo.Browser = BrowserTarget.IE4;
                
			}
			else if (browsername.Equals("Netscape"))
			{
				// For this browser name the target is chosen from the user agent text, not the
				// minor version: Net7 when the agent contains the literal tested, Net6 otherwise.
				// Versions below 5 without a forced up-level setting get Net4.
				if (majorVersion >= 5 || this.Browser == BrowserLevel.UpLevel)
				{
                    // Check the user agent for "Netscape/7" instead of the version.
                    if ( this.Page.Request.UserAgent.Contains( "Netscape/7" ) )
					    this.lo.Browser = BrowserTarget.Net7;
                    else
                        this.lo.Browser = BrowserTarget.Net6;
				}
				else
					this.lo.Browser = BrowserTarget.Net4; // Although it's not used at this time.
			}

			// Order matters: the Xml level wins first unless lo.IsNetscape() is true. Next, an
			// unknown or Net4 target falls back to down-level HTML unless up-level is forced.
			// Everything else, including every IE target, gets the DHTML renderer.
			if (this.Browser == BrowserLevel.Xml && !(this.lo.IsNetscape()))
				this.renderer = new RenderXmlGrid(this.lo);
			else if 
				((this.lo.Browser == BrowserTarget.Unknown || this.lo.Browser == BrowserTarget.Net4) 
				&& this.Browser != BrowserLevel.UpLevel)
			{
				this.renderer = new RenderDnLvlHTML ( this.lo );
			}
			else
			{
				this.renderer = new RenderDHTMLGrid ( this.lo );
			}

			return this.renderer;
		}
		#endregion

		/// <summary>
		/// When str begins with the grid name, the name is kept whole as element 0 and only the
		/// rest is split, so separator characters inside the name survive. Example: "My_Grid_r_3"
		/// with grid name "My_Grid" and '_' gives ["My_Grid", "", "r", "3"]; the empty entry comes
		/// from the separator right after the name. Without the prefix, "a_b" splits plainly to
		/// ["a", "b"].
		/// </summary>
		internal static string[] SplitName (string str, string gridName, params char[] splitChar) 
		{
			if (str.StartsWith (gridName)) 
			{
				string[] split = str.Substring (gridName.Length).Split (splitChar);
				string[] finalSplit = new string[split.Length + 1];
				finalSplit[0] = gridName;

				for (int j = 0; j < split.Length; j++) 
					finalSplit[j + 1] = split[j];

				return finalSplit;
			}

			return str.Split (splitChar);
		}

		/// <summary>
		/// Keeps an item count in view state across requests. A pass without the data source reads
		/// ItemCount back and, unless it is -1, builds a DummyDataSource of that many items. A
		/// data-bound pass writes ItemCount again.
		/// </summary>
		protected override void CreateControlHierarchy (bool useDataSource)
		{
			object dataSource = null;
			int count = -1;
			if (!useDataSource)
			{
				// The unboxing cast expects ItemCount to have been stored by an earlier data-bound
				// pass of this method.
				count = (int)(this.ViewState["ItemCount"]);
				if (count != -1)
					dataSource = new DummyDataSource(count);
			}
			else
				dataSource = DataSource;

			if (useDataSource)
			{
				ViewState["ItemCount"] = (dataSource != null) ? count : -1;
			}
		}

		protected override void PrepareControlHierarchy()
		{
			if (!HasControls())
				return;
		}

        /// <summary>
        /// Expands all bands.
        /// </summary>
		public void ExpandAll()
		{
			// A null band means no band filter, so rows at every depth that have children are
			// expanded.
			this.ExpandRows ( null, this.Rows, true );
		}

        /// <summary>
        /// Expands or collapses all bands.
        /// </summary>
		public void ExpandAll( bool expand )
		{
			// Same as ExpandAll() but with a direction: false collapses every row with children at
			// all depths.
			this.ExpandRows( null, this.Rows, expand );
		}

		/// <summary>
		/// Throws when rows load on demand through Xml, before touching any row. With a band given,
		/// rows of shallower bands are walked but not changed, rows of that band get Expanded set,
		/// and rows of deeper bands are skipped. Example: for band index 1, band 0 rows are only
		/// recursed into, band 1 rows are set, and band 2 rows are never reached.
		/// </summary>
		internal void ExpandRows ( UltraGridBand band, RowsCollection rows, bool expand )
		{
			if ( this.DisplayLayout.LoadOnDemand == LoadOnDemand.Xml )
				throw new Exception ( SR.GetString("LD_UltraGridLayout_ExpandAll_Not_Supported" ) );

			foreach ( UltraGridRow row in rows )
			{
				if ( null == band || row.Band.Index <= band.Index )
				{
					// Rows without child rows are neither changed nor recursed into, so leaf rows
					// keep their Expanded value.
					if ( row.HasChildRows )
					{
						if ( null == band || row.Band == band )
							row.Expanded = expand;
						
						this.ExpandRows ( band, row.Rows, expand );

					}
				}
			}
		}

        #region ConvertToUrlEncode

        /// <summary>
        /// Null passes straight through. Otherwise the text is URL-encoded by the DHTML renderer's
        /// encoder, and any '+' in the encoded result is turned back into a space.
        /// </summary>
        internal static string ConvertToUrlEncode(string input)
        {
            if ( null == input )
                return input;


            input = RenderDHTMLGrid.UrlEncode(input);

            return input.Replace("+", " ");
        }

        #endregion // ConvertToUrlEncode

        #region MergeStyle
        
		public void MergeStyle(GridItemStyle style)
        {
            // Merges into the layout's FrameStyle in place; the merge rules themselves belong to
            // GridItemStyle.MergeWith.
            this.lo.FrameStyle.MergeWith(style);
        }

        #endregion // MergeStyle

		/// <summary>
		/// Builds the server controls for row-edit, header, footer and cell templates. All previous
		/// children are cleared first, so each call rebuilds them from scratch.
		/// </summary>
		protected override void CreateChildControls()
		{
			// && binds tighter than ||, so this returns early when creation is disallowed, or when
			// there is a page that is not in design mode and this is a first request with a
			// DataSource set. Design mode therefore always proceeds if creation is allowed.
			if (!bCreateChildrenAllowed || Page != null && (Page.Site == null || !Page.Site.DesignMode) && (!Page.IsPostBack && DataSource != null))
				return;

			Controls.Clear();

			bool templatesFound = false;
			for (int b = 0; b < this.lo.Bands.Count; b++)
			{
                // Row Edit Template			
				if (this.lo.Bands[b].RowEditTemplate != null)
				{			
					// Each template follows the same steps: create the container item, instantiate
					// the template into it, add it to Controls, then DataBind. Adding before
					// binding places the item in the control tree before its data-binding
					// expressions run.
					this.lo.Bands[b].RowEditItem = new RowEditItem(this.lo.Bands[b]);					
					lo.Bands[b].RowEditTemplate.InstantiateIn(lo.Bands[b].RowEditItem);					
					Controls.Add(lo.Bands[b].RowEditItem);					
					lo.Bands[b].RowEditItem.DataBind();					
				}
				for (int c = 0; c < this.lo.Bands[b].Columns.Count; c++)
				{
					// Only TemplatedColumn instances are checked; other column types contribute no
					// template controls.
					if (this.lo.Bands[b].Columns[c] is TemplatedColumn)
					{
						TemplatedColumn tCol = (TemplatedColumn)this.lo.Bands[b].Columns[c];

                        // Header Template

						if (tCol.HeaderTemplate != null)
						{
							// The header and footer items are stored on the column so rendering
							// can find them later, and each column gets at most one of each.
							tCol.HeaderItem = new HeaderItem(tCol);							
							tCol.HeaderTemplate.InstantiateIn(tCol.HeaderItem);							
							Controls.Add(tCol.HeaderItem);							
							tCol.HeaderItem.DataBind();							
						}
                        
                        // Footer Template

						if (tCol.FooterTemplate != null)
						{
							tCol.FooterItem = new FooterItem(tCol);							
							tCol.FooterTemplate.InstantiateIn(tCol.FooterItem);							
							Controls.Add(tCol.FooterItem);							
							tCol.FooterItem.DataBind();							
						}

                        // Cell Template

						if (tCol.CellTemplate != null)
						{
							// Cell templates are not built here. The column's old CellItems are
							// cleared and the flag defers per-row creation until every band has
							// been scanned.
							templatesFound = true;
							tCol.CellItems.Clear();
						}
					}
				}
			}

			// This codes add Cell Template instances to the Controls collection.
			if (templatesFound)
			{
				// Two recursive passes over all rows: the first creates and binds a CellItem for
				// every templated cell and records it in the column's CellItems; the second adds
				// those items to Controls in row order.
				this.InstantiateCellItems(this.lo.Rows);
				this.FillCellItemsControlsCollection(this.lo.Rows);
			}
		}

		/// <summary>
		/// Recurses depth-first through child rows. Group-by rows get no cell items but their child
		/// rows are still visited.
		/// </summary>
		private void InstantiateCellItems(RowsCollection rows)
		{
			for (int c = 0; c < rows.Count; c++)
			{
				if (!(rows[c] is GroupByRow))
				{
					for (int col = 0; col < rows[c].Cells.Count; col++)
					{
						if (rows[c].Cells[col].Column is TemplatedColumn && ((TemplatedColumn)rows[c].Cells[col].Column).CellTemplate != null)
						{
							TemplatedColumn tCol = (TemplatedColumn)rows[c].Cells[col].Column;
							// Each templated cell gets its own CellItem, with the template
							// instantiated into it and bound right away.
							CellItem cItem = new CellItem(rows[c].Cells[col]);							
							tCol.CellTemplate.InstantiateIn(cItem);							
							cItem.DataBind();							

							// A cell with no slot yet (-1) appends its item and keeps the new
							// position as its CellItemIndex. A cell that already has an index
							// reuses that slot.
							if (rows[c].Cells[col].CellItemIndex == -1)
							{
								rows[c].Cells[col].CellItemIndex = tCol.CellItems.Add(cItem);
							}
							else
							{
								// Pads the list with nulls until the stored index fits. Example:
								// index 3 with Count 1 adds three nulls, giving Count 4, then
								// writes the item at position 3.
								while ( rows[c].Cells[col].CellItemIndex >= tCol.CellItems.Count )
									tCol.CellItems.Add(null);

								tCol.CellItems[rows[c].Cells[col].CellItemIndex] = cItem;
							}

							// The ID joins the band index, the cell's position in the row's Cells,
							// and its slot. Example: band 1, cell 2, slot 5 gives "ci_1_2_5".
							cItem.ID = "ci_" + rows.Band.Index.ToString() + "_" + col.ToString() + "_" + rows[c].Cells[col].CellItemIndex.ToString();
						}
					}
				}
				if (rows[c].Rows.Count > 0)
					this.InstantiateCellItems(rows[c].Rows);
			}
		}

		/// <summary>
		/// Walks the same rows in the same order as InstantiateCellItems, reading back each cell's
		/// slot.
		/// </summary>
		private void FillCellItemsControlsCollection(RowsCollection rows)
		{
			for (int c = 0; c < rows.Count; c++)
			{
				for (int col = 0; col < rows[c].Cells.Count; col++)
				{
					if (rows[c].Cells[col].Column is TemplatedColumn && ((TemplatedColumn)rows[c].Cells[col].Column).CellTemplate != null)
					{
						TemplatedColumn tCol = (TemplatedColumn)rows[c].Cells[col].Column;
						int i = rows[c].Cells[col].CellItemIndex;
						// Out-of-range indexes and null padding slots are skipped, so only items
						// actually built end up in Controls.
						if (i >= 0 && i < tCol.CellItems.Count)
						{
							CellItem cItem = (CellItem)tCol.CellItems[i];
							if (cItem != null)
								Controls.Add(cItem);
						}
					}
				}
				if (rows[c].Rows.Count > 0)
					this.FillCellItemsControlsCollection(rows[c].Rows);
			}
		}

        /// <summary>
        /// Returns a new enumerator bound to this grid on every call; the enumeration logic lives
        /// in InvalidCellsEnumerator.
        /// </summary>
        public InvalidCellsEnumerator GetInvalidCellsEnumerator()
        {
            return new InvalidCellsEnumerator(this);
        }

        /// <summary>
        /// Exposes the protected base method publicly. Calling it runs CreateChildControls if the
        /// child controls have not been created yet.
        /// </summary>
        public void EnsureChildControls()
        {
            base.EnsureChildControls();
        }
    }
}
