using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Web.UI.Design;
using Infragistics.WebUI.UltraWebGrid.Design;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Util;
using Infragistics.WebUI.CalcEngine;
using TypeConverterAttribute = System.ComponentModel.TypeConverterAttribute;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// A rich, Web deliverable, Active-X grid control that allows users to display, edit, and interact with hierarchical data.
	/// </summary>
    public partial class UltraWebGrid : BaseDataList,
		IPostBackDataHandler, IPostBackEventHandler, IUltraLicensedComponent, INamingContainer, Infragistics.WebUI.Design.IGetClientSideEvents, 
		IPlugInConsumer, Infragistics.WebUI.Design.IProvideDesignTimeHtml, ICanEditNavBar, IResolveStyles, Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization, IUltraCalcParticipant
	{
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(false)]
        public bool IsXmlHttpRequest
        {
            get { return this.isXmlHttpRequest; }
            set { this.isXmlHttpRequest = value; }
        }

		/// <summary>
		/// Gets or sets the path of the grid's script file.
		/// </summary>
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("/ig_common/20043/scripts/ig_WebGrid.js")]
		[LocalizedCategory("LC_JavaScript")]
		[LocalizedDescription("LD_UltraGridLayout_P_JavaScriptFileName")]
		public string JavaScriptFileName
		{
			get { return this.lo.JavaScriptFileName; }
			set
			{
				this.lo.JavaScriptFileName = value;
				if (base.Site != null && base.Site.DesignMode)
					RaiseComponentChanged();
			}
		}

		/// <summary>
		/// Gets or sets the path of the common script file.
		/// </summary>
		[DefaultValue("/ig_common/20043/Scripts/ig_csom.js")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedCategory("LC_JavaScript")]
		[LocalizedDescription("LD_UltraGridLayout_P_JavaScriptFileNameCommon")]
		public string JavaScriptFileNameCommon
		{
			get { return this.lo.JavaScriptFileNameCommon; }
			set
			{
				this.lo.JavaScriptFileNameCommon = value;
				if (base.Site != null && base.Site.DesignMode)
					RaiseComponentChanged();
			}
		}

		/// <summary>
		/// Returns the image urls used by the grid.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Images")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedDescription("LD_UltraGridLayout_P_ImageUrls")]
		public ImageUrls ImageUrls
		{
			get
			{
				if (this.lo.ImageUrls.grid == null)
					this.lo.ImageUrls.grid = this;
				return this.lo.ImageUrls;
			}
			set { this.lo.ImageUrls = value; }
		}

		// do not prefilter event handler registration, we need to be able to know if they have registered    
		#region Events
        /// <summary>
		/// Event is called as the active cell is about to change.
		/// </summary>
		/// <remarks>
		/// <para class="body">The ActiveCellChange event is always raised server-side when a cell's row is changed, either by the user activating a new row (in edit mode) or adding a new row, or programmatically. However, for this event to be raised client-side when the user actives a new cell within the same row, the AllowUpdate of the UltraWebGrid must NOT be set to NoDataSource and the ActiveCellChangeClientSide property of the UltraWebGrid must be set to True.</para>
		/// </remarks>
		[	
        LocalizedDescription("LD_UltraWebGrid_E_ActiveCellChange")
		,LocalizedCategory("LC_Behavior")]
		public event ActiveCellChangeEventHandler ActiveCellChange
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.activeCellChangeHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.activeCellChangeHandler -= value;  }
		}

		/// <summary>
		/// Raised when the ActiveCellChange event has fired.
		/// </summary>
		/// <param name="cell">The cell that was active</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnActiveCellChange( UltraGridCell cell )
		{
			if ( null != this.activeCellChangeHandler )
			{
				CellEventArgs e = new CellEventArgs (cell);
				activeCellChangeHandler( this, e );
				return e.Cancel;
			}
                
			return false;
		}

		/// <summary>
		/// Raised when the ActiveCellChange event has fired.
		/// </summary>
		/// <param name="cell">The cell that was active</param>
		/// <param name="data">Optional client side event data string.</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnActiveCellChange( UltraGridCell cell, object data )
		{
			if ( null != this.activeCellChangeHandler )
			{
				CellEventArgs e = new CellEventArgs (cell, data);
				activeCellChangeHandler( this, e );
				return e.Cancel;
			}

			return false;
		}

		internal bool ActiveCellChangeHandled()
		{
			return this.activeCellChangeHandler != null;
		}

		/// <summary>
		/// Event is called as the active row is about to change.
		/// </summary>
		[	
        LocalizedDescription("LD_UltraWebGrid_E_ActiveRowChange")
		,LocalizedCategory("LC_Behavior")]
		public event ActiveRowChangeEventHandler ActiveRowChange 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.activeRowChangeHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.activeRowChangeHandler -= value;  }
		}

		/// <summary>
		/// Raises the ActiveRowChange event.
		/// </summary>
		/// <param name="row">The row that was active</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnActiveRowChange(UltraGridRow row)
		{
			if ( null != this.activeRowChangeHandler )
			{
				RowEventArgs e = new RowEventArgs ( row );
				activeRowChangeHandler( this, e ); 
				return e.Cancel;
			}
			return false;
		}

		/// <summary>
		/// Raised before the ActiveRow has changed.
		/// </summary>
		/// <param name="row">The row that was active</param>
		/// <param name="data">This is an optional data object to be passed back in the event handler. This is RowSelectorIndex if ActiveRowChange is raised from row selector index.</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnActiveRowChange( UltraGridRow row, object data )
		{
			if ( null != this.activeRowChangeHandler  )
			{
				RowEventArgs e = new RowEventArgs ( row, data );
				activeRowChangeHandler( this, e ); 
				return e.Cancel;
			}

			return false;
		}

		internal bool ActiveRowChangeHandled()
		{
			return this.activeRowChangeHandler != null;
		}

		/// <summary>
		/// Event is called as a new row has been added.
		/// </summary>
		[	
        LocalizedDescription("LD_UltraWebGrid_E_AddRow")
		,LocalizedCategory("LC_Data")]
		public event AddRowEventHandler AddRow
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.addRowHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.addRowHandler -= value;  }
		}

		/// <summary>
		/// Raises the AddRow event.
		/// </summary>
		/// <param name="row">The row that was added</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnAddRow(UltraGridRow row)
		{
			if ( null != this.addRowHandler )
			{
				RowEventArgs e = new RowEventArgs ( row );
				addRowHandler( this, e );
                return e.Cancel;
			}
			return false;
		}

		internal bool AddRowHandled()
		{
			return this.addRowHandler != null;
		}

		/// <summary>
		/// Event is called as a new row has been added to a batch without being saved.
		/// </summary>
		[	
        LocalizedCategory("LC_Data")
		,LocalizedDescription("LD_UltraWebGrid_E_AddRowBatch")]
		public event AddRowBatchEventHandler AddRowBatch
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.addRowBatchHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.addRowBatchHandler -= value;  }
		}

		/// <summary>
		/// Raises the AddRow event.
		/// </summary>
		/// <param name="row">The row that was added</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnAddRowBatch(UltraGridRow row)
		{
			if ( null != this.addRowBatchHandler )
			{
				RowEventArgs e = new RowEventArgs ( row );
				addRowBatchHandler( this, e );
                return e.Cancel;
			}
                
			return false;
		}

		internal bool AddRowBatchHandled()
		{
			return this.addRowBatchHandler != null;
		}

		/// <summary>
		/// Event is called as a cell button was clicked.
		/// </summary>
		[	
        LocalizedDescription("LD_UltraWebGrid_E_ClickCellButton")
		,LocalizedCategory("LC_Behavior")]
		public event ClickCellButtonEventHandler ClickCellButton 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.clickCellButtonHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.clickCellButtonHandler -= value;  }
		}

		/// <summary>
		/// Raises the ClickCellButton event.
		/// </summary>
		/// <param name="cell">The cell whose button was clicked.</param>
		public virtual void OnClickCellButton(UltraGridCell cell)
		{
			if ( null != this.clickCellButtonHandler )
				clickCellButtonHandler( this, new CellEventArgs ( cell ) ); 
		}

		internal bool ClickCellButtonHandled()
		{
			return this.clickCellButtonHandler != null;
		}

		/// <summary>
		/// Event is called as a row, column, or cell is clicked.
		/// </summary>
		[	
        LocalizedCategory("LC_Behavior")
		,LocalizedDescription("LD_UltraWebGrid_E_Click")]
		public event ClickEventHandler Click 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.clickHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.clickHandler -= value;  }
		}

		/// <summary>
		/// Raises the OnClick event.
		/// </summary>
		/// <param name="row">The row that was clicked</param>
		/// <param name="column">The column that was clicked</param>
		/// <param name="cell">The cell that was clicked</param>
		public virtual void OnClick(UltraGridRow row, UltraGridColumn column, UltraGridCell cell)
		{
			if ( null != this.clickHandler )
				clickHandler( this, new ClickEventArgs ( row, column, cell ) );  
		}
		
		internal bool ClickHandled()
		{
			return this.clickHandler != null;
		}

		/// <summary>
		/// Event is called as a row is collapsed.
		/// </summary>
		[	
        LocalizedDescription("LD_UltraWebGrid_E_CollapseRow")
		,LocalizedCategory("LC_Behavior")]
		public event CollapseRowEventHandler CollapseRow 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.collapseRowHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.collapseRowHandler -= value;  }
		}

		/// <summary>
		/// Raises the CollapseRow event.
		/// </summary>
		/// <param name="row">The row that was collapsed</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnCollapseRow(UltraGridRow row)
		{
			if ( null != this.collapseRowHandler )
			{
				RowEventArgs e = new RowEventArgs ( row );
				collapseRowHandler( this, e );
				return e.Cancel;
			}

			return false;
		}

		internal bool CollapseRowHandled()
		{
			return this.collapseRowHandler != null;
		}

		/// <summary>
		/// Event is called as a column is moved.
		/// </summary>
		[	
        LocalizedDescription("LD_UltraWebGrid_E_ColumnMove")
		,LocalizedCategory("LC_Behavior")]
		public event ColumnMoveEventHandler ColumnMove 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.columnMoveHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.columnMoveHandler -= value;  }
		}

		/// <summary>
		/// Raises the ColumnMove event.
		/// </summary>
		/// <param name="column">The column that was moved</param>
		/// <param name="index">The index of the moved column</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnColumnMove(UltraGridColumn column, object index)
		{
			if ( ColumnMoveHandled() )
			{
				ColumnEventArgs e = new ColumnEventArgs ( column, index );
				columnMoveHandler( this, e );
				return e.Cancel;
			}

			return false;
		}

		internal bool ColumnMoveHandled()
		{
			return this.columnMoveHandler != null;
		}

		/// <summary>
		/// Event is called as a column is resized.
		/// </summary>
		[	
        LocalizedCategory("LC_Behavior")
		,LocalizedDescription("LD_UltraWebGrid_E_ColumnSizeChange")]
		public event ColumnSizeChangeEventHandler ColumnSizeChange 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.columnSizeChangeHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.columnSizeChangeHandler -= value;  }
		}

		/// <summary>
		/// Raises the OnColumnSizeChange event.
		/// </summary>
		/// <param name="column">The column that was resized</param>
		/// <param name="newSize">The new column width</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnColumnSizeChange(UltraGridColumn column, object newSize)
		{
			if ( null != this.columnSizeChangeHandler )
			{
				ColumnEventArgs e = new ColumnEventArgs ( column, newSize );
				columnSizeChangeHandler( this, e );
				return e.Cancel;
			}

			return false;
		}

		internal bool ColumnSizeChangeHandled()
		{
            return this.columnSizeChangeHandler != null;
		}
		
		/// <summary>
		/// Event is called as a row, column, or cell is double-clicked.
		/// </summary>
		[	
        LocalizedDescription("LD_UltraWebGrid_E_DblClick")
		,LocalizedCategory("LC_Behavior")]
		public event ClickEventHandler DblClick 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.secondClickHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.secondClickHandler -= value;  }
		}

		/// <summary>
		/// Raises the OnDblClick event.
		/// </summary>
		/// <param name="row">The row that was clicked.</param>
		/// <param name="column">The column that was clicked.</param>
		/// <param name="cell">The cell that was clicked.</param>
		public virtual void OnDblClick(UltraGridRow row, UltraGridColumn column, UltraGridCell cell )
		{
			if ( null != this.secondClickHandler )
				secondClickHandler( this, new ClickEventArgs ( row, column, cell ) );  
		}

		internal bool DblClickHandled()
		{
			return this.secondClickHandler != null;
		}

		/// <summary>
		/// Event is called as a row is deleted.
		/// </summary>
		[	
        LocalizedDescription("LD_UltraWebGrid_E_DeleteRow")
		,LocalizedCategory("LC_Data")]
		public event DeleteRowEventHandler DeleteRow 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.deleteRowHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.deleteRowHandler -= value;  }
		}

		/// <summary>
		/// Raises the DeleteRow event.
		/// </summary>
		/// <param name="row">The Row to be deleted</param>
		/// <param name="index">The index (Integer) of the row</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnDeleteRow(UltraGridRow row, int index)
		{
			if ( null != this.deleteRowHandler )
			{
				// An index of -1 is passed on as no index.
				RowEventArgs e = new RowEventArgs ( row, index == -1 ? null : (object)index );
				deleteRowHandler( this, e );
				return e.Cancel;	
			}

			return false;
		}

		internal bool DeleteRowHandled()
		{
			return this.deleteRowHandler != null;
		}

		/// <summary>
		/// Event is called as a row is deleted as part of a batch.
		/// </summary>
		[	
        LocalizedDescription("LD_UltraWebGrid_E_DeleteRowBatch")
		,LocalizedCategory("LC_Data")]
		public event DeleteRowBatchEventHandler DeleteRowBatch 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.deleteRowBatchHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.deleteRowBatchHandler -= value;  }
		}

		/// <summary>
		/// Raises the DeleteRowBatch event.
		/// </summary>
		/// <param name="row">The row to be deleted</param>
		/// <param name="index">The index (Integer) of the row</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnDeleteRowBatch(UltraGridRow row, int index)
		{
			if ( null != this.deleteRowBatchHandler )
			{
                // An index of -1 is passed on as no index.
				RowEventArgs e = new RowEventArgs ( row, index == -1 ? null : (object)index );
				deleteRowBatchHandler( this, e );
				return e.Cancel;
			}

			return false;
		}

		internal bool DeleteRowBatchHandled()
		{
			return this.deleteRowBatchHandler != null;
		}

		
		/// <summary>
		/// Event is called as a row is expanded.
		/// </summary>
		[
        LocalizedCategory("LC_Behavior")
		,LocalizedDescription("LD_UltraWebGrid_E_ExpandRow")]
		public event ExpandRowEventHandler ExpandRow 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.expandRowHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.expandRowHandler -= value;  }
		}

		/// <summary>
		/// Raises the ExpandRow event.
		/// </summary>
		/// <param name="row">The row being expanded</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnExpandRow(UltraGridRow row)
		{
			if ( null != this.expandRowHandler )
			{
				RowEventArgs e = new RowEventArgs ( row );
				expandRowHandler( this, e );
				return e.Cancel;
			}

			return false;
		}

		internal bool ExpandRowHandled()
		{
			return this.expandRowHandler != null;
		}
		
		/// <summary>
		/// Event is called as a column is grouped.
		/// </summary>
		[	
        LocalizedDescription("LD_UltraWebGrid_E_GroupColumn")
		,LocalizedCategory("LC_Behavior")]
		public event GroupColumnEventHandler GroupColumn 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.groupColumnHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.groupColumnHandler -= value;  }
		}

		/// <summary>
		/// Raises the GroupColumn event.
		/// </summary>
		/// <param name="column">The column that was grouped</param>
		/// <returns>Returns True to cancel the operation, False otherwise.</returns>
		public virtual bool OnGroupColumn(UltraGridColumn column)
		{
			if ( null != this.groupColumnHandler )
			{
				ColumnEventArgs e = new ColumnEventArgs ( column );
				groupColumnHandler( this, e );
				return e.Cancel;
			}

			return false;
		}

		internal bool GroupColumnHandled()
		{
			return this.groupColumnHandler != null;
		}

		/// <summary>
		/// Event is called as a band is initialized.
		/// </summary>
		[	
        LocalizedCategory("LC_Initialization")
		,LocalizedDescription("LD_UltraWebGrid_E_InitializeBand")]
		public event InitializeBandEventHandler InitializeBand 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.initializeBandHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.initializeBandHandler -= value;  }
		}

		/// <summary>
		/// Raises the InitializeBand event.
		/// </summary>
		/// <param name="band">The band being initialized</param>
		public virtual void OnInitializeBand(UltraGridBand band)
		{
			if ( null != this.initializeBandHandler )
				initializeBandHandler( this, new BandEventArgs ( band ) );  
		}

		internal bool InitializeBandHandled()
		{
			return this.initializeBandHandler != null;
		}

		/// <summary>
		/// Event is called when data is populated within the grid and is fired on postbacks.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b>: This event is added to provide you with flexibility when the DataSource is null  or not set and you still want to implement your business logic.</para>
		/// </remarks>
		[	
        LocalizedCategory("LC_Initialization")
		,LocalizedDescription("LD_UltraWebGrid_E_InitializeDataSource")]
		public event InitializeDataSourceEventHandler InitializeDataSource 
		{ 
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			add    {  this.initializeDataSourceHandler += value;  }
			[ MethodImpl( MethodImplOptions.Synchronized ) ]
			remove {  this.initializeDataSourceHandler -= value;  }
		}

		/// <summary>
		/// Raises the InitializeDataSource event.
		/// </summary>
		public virtual bool OnInitializeDataSource()
		{
            // If this is the first time that a postback has occurred, 
            // we don't want to fire this event since that will result 
            // in the control being databound twice. This isn't bad 
            // unless the data that such - say a DataSet - is large.
            //
			if (false == firstTimeInit)
			{
				return false == InitializeDataSourceHandled();
			}
		    
			firstTimeInit = false;

			if ( null != this.initializeDataSourceHandler )
			{
				UltraGridEventArgs e = new UltraGridEventArgs();
				initializeDataSourceHandler( this, e );

				return e.Cancel;
			}

			return true;
		}

		internal bool InitializeDataSourceHandled()
		{
			return this.initializeDataSourceHandler != null;
		}
		#endregion Events                         

        private void PreRenderGrid(Object sender, EventArgs e)
		{
			if ( null == this.renderer) 
			{
				this.renderer = getRenderer( false );
			}

			#region External EditorControl

			// The following sets up an editor control for a column defined in the grid markup.
			
			// Walk through the columns
			for (int b = 0; b < lo.Bands.Count; b++)
			{
				for (int c = 0; c < lo.Bands[b].Columns.Count; c++)
				{					
					// Only process the columns that have the custom editor
					if (lo.Bands[b].Columns[c].Type == ColumnType.Custom && 
						lo.Bands[b].Columns[c].EditorControlID != null && 
						lo.Bands[b].Columns[c].EditorControlID.Length > 0)
					{						
						Control control;						
						control = RenderDHTMLGrid.FindControlNearGrid(this.lo.Grid, lo.Bands[b].Columns[c].EditorControlID);
						
						if ( null != control )
						{							
							if (null != control.Controls && 
								control.Controls.Count > 0 &&
								control.Controls[0] is UltraWebGrid &&
								null == lo.Bands[b].Columns[c].ValueList.WebCombo)
							{
								lo.Bands[b].Columns[c].ValueList.WebCombo = (WebControl)control;
							}

							//don't show it
							((WebControl)control).Style.Add("display", "none");
						}
					}
				}
			}
			#endregion External EditorControl

			if (this.IsXmlHttpRequest) return;

			if ( this.needPerformGroupRows || 
				(null == DataSource && lo.Pager.AllowPaging && lo.Pager.PageCount == 1 &&
				!(lo.Rows.Count > 0 && lo.Rows[0] is GroupByRow)) ) PerformGroupRows();
			ReadyFooterFormulas();
			if (CalcManager != null) CalcManager.EnsureCalculated(this.lo.CalcReference, true);

			if (this.Page != null)
			{ // This is actually necessary for markup built grids
                this.Page.RegisterRequiresRaiseEvent(this);
				this.Page.RegisterRequiresPostBack(this);
				
#pragma warning disable 0252
				// This func appears to require a postback event
				this.Page.GetPostBackEventReference(this);
#pragma warning restore 0252


				// Register onsubmit operator
				renderer.RenderGeneralJavaScript( this.Page );
			}
		}

        internal int CalculatePageCount()
        {
			int pageCount = 1;

			if (lo.Pager.AllowPaging)
			{
				int count = lo.Rows.Count;
                int pageSize = lo.Pager.PageSize;

				if (pageSize == 0)
				{
					// the pagesize might be 0
					// if this property is not set in the properties grid or programmatically
					pageSize = count;
					lo.Pager.PageSize = pageSize;
				}

				if (pageSize > 0)
				{
					pageCount = count / pageSize;                    

					if(count % pageSize > 0 || count == 0)
						pageCount++;
				}

                lo.Pager.PageCount = pageCount;
            }

            return pageCount;
        }

		
		/// <summary>
		/// Performs grouping on the rows. This is automatically called if necessary and should only be used when setting grouping in script.
		/// </summary>
		public void PerformGroupRows()
		{
			this.EnsureChildControls();

			// use active cell and row directly
			UltraGridCell activeCell = lo.ActiveCell;
			UltraGridRow activeRow  = lo.ActiveRow != null && lo.ActiveRow is GroupByRow ? null : lo.ActiveRow;

            if (lo.HasCalcReference)
                lo.SuspendCalcManagerNotifications();

			lo.Rows = SortGroupRows(lo.Rows);
			
			// use active row and cell directly
			lo.ActiveRow  = activeRow;
			lo.ActiveCell = activeCell;

            // Set PageCount
            CalculatePageCount();
            this.needPerformGroupRows = false;

            if (lo.HasCalcReference)
            {
                lo.ResumeCalcManagerNotifications();
                foreach (UltraGridBand band in lo.Bands)
                    band.CalcReference.VerifyGroupLevelFooterFormulas();            
            }
		}

        #region Sorting Grouping

		/// <summary>
		/// Returns a RowsCollection with the Rows sorted based on their ActiveCell values.
		/// </summary>
		/// <param name="rows">The RowsCollection to sort.</param>
		/// <returns>A sorted RowsCollection.</returns>
        protected RowsCollection SortGroupRows(RowsCollection rows)
        {
            // first un-group the collection passed in
            rows = UnGroupRows(rows);

			UltraGridBand  band    = rows.Band;
            
			bool colAndNotGroup = false;
            if ( lo.ViewType == ViewType.OutlookGroupBy && 
                 band.SortedColumns.Count > 0 && 
                 band.SortedColumns[0].IsGroupByColumn)
			{
				colAndNotGroup = true;
			}

			rows.Sort( false );
				
			// Re-set datasourceIndex postion in the band
            for (int i = 0, count = rows.Count; i < count; i++)
            {
				UltraGridRow currRow = (UltraGridRow)rows[i];
				
				if ( colAndNotGroup )
					currRow.DataSourceIndex = i;

                if (currRow.HasChildRows)
					currRow.setRows( this.SortGroupRows(currRow.Rows) );
            }

			// Group the rows
			if ( colAndNotGroup )
			{                
				rows = GroupRows(rows, band.SortedColumns[0]);
            }
            else
				OnInitializeFooter( rows );
			return rows;			
		}

		/// <summary>
		/// Returns a RowsCollection with its rows grouped on a particular column.
		/// </summary>
		/// <param name="rows">The RowsCollection to be grouped.</param>
		/// <param name="column">The column to group the rows on.</param>
		/// <returns>A grouped RowsCollection.</returns>
        protected RowsCollection GroupRows(RowsCollection rows, UltraGridColumn column)
        {
			if ( !column.IsGroupByColumn )
				return rows;

            RowsCollection outerRowCollection;

            // Create collection of children
			outerRowCollection = new RowsCollection(this.lo.IsTrackingViewState);

			if (rows.IsTrackingViewState) 
				outerRowCollection.CopyChanges( rows.changes );

			outerRowCollection.Band = rows.Band;            
			outerRowCollection.SetOwner(rows.Owner);

			// Register column so that we don't lose our registration on postback
			this.lo.RegisterGroupByColumn(column);
            column.BumpGroupByHierarchyVersion();
            
			for ( int i = 0; i < rows.Count; i++ )
            {
                // Create Row and cells cells                        
				GroupByRow groupByRow = new GroupByRow(this.lo.IsTrackingViewState);
                groupByRow.Rows.Band = rows.Band;
                groupByRow.Column = column;
                groupByRow.Value = rows[i].GetCellValue(column); 
				groupByRow.setParentCollection( outerRowCollection );

				int idx = i;
                object currentColumnValue = rows[i].GetCellValue( column );

				if (rows.IsTrackingViewState && idx < rows.Count )
					outerRowCollection.RecordChange(CreateCollectionChangeTriplet(RowsCollection.groupRowInsert, 
                                                                                   0, 0));

				while ( idx < rows.Count )
				{
					object    newColumnValue = rows[idx].GetCellValue(column);

					if ( (currentColumnValue == null && newColumnValue == null) ||
						(currentColumnValue != null && newColumnValue != null 
                                                    && newColumnValue.Equals(currentColumnValue)) )
					{
						if (rows.IsTrackingViewState) 
							outerRowCollection.RecordChange(CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Remove, 0, 0));

						groupByRow.Rows.InternalAdd(rows[idx] );
						rows[idx++].setParentCollection( groupByRow.Rows );
					}
					else
						break;
				}

				i = idx - 1;
				outerRowCollection.Add( groupByRow, false, false );

				// Call OnInitializeGroupByRow and OnInitializeFooter. If next
				// column in the SortedColumns collection has IsGroupingByColumn = true
				// those methods will get called later
				int colIdx = rows.Band.SortedColumns.IndexOf(column);
				if ( colIdx >= rows.Band.SortedColumns.Count - 1 ||
					 ! rows.Band.SortedColumns[colIdx+1].IsGroupByColumn )
				{
					OnInitializeGroupByRow( groupByRow );
					OnInitializeFooter( groupByRow.Rows );                    
				}
			}

			// Call the next column's GroupRows method
			if ( rows.Band.SortedColumns.IndexOf(column) < rows.Band.SortedColumns.Count - 1 )
			{
				// Loop through all the groupByRows in the new collection
				foreach ( GroupByRow gbRow in outerRowCollection )
				{
					gbRow.setRows( GroupRows(gbRow.Rows, 
											 rows.Band.SortedColumns[rows.Band.SortedColumns.IndexOf(column)+1]) );
					OnInitializeGroupByRow( gbRow );
				}
			}
			return outerRowCollection;
        }

		/// <summary>
		/// Returns a RowsCollection with its group rows removed (ungrouped)
		/// </summary>
		/// <param name="rows">The RowsCollection to be ungrouped.</param>
		/// <returns>An ungrouped RowsCollection.</returns>
        protected  RowsCollection UnGroupRows (RowsCollection rows)
		{
			if ( rows.Count == 0 || !(rows[0] is GroupByRow) )
				return rows;

            RowsCollection outerRowCollection = new RowsCollection(this.lo.IsTrackingViewState);


			outerRowCollection.CopyChanges( rows.changes );				
			outerRowCollection.Band = rows.Band;

			outerRowCollection.SetOwner(rows.Owner);

			UltraGridColumn column = ((GroupByRow)rows[0]).Column;

			// Unregister column
			this.lo.UnRegisterGroupByColumn( column );
            column.BumpGroupByHierarchyVersion();

			if (rows.IsTrackingViewState) 
				outerRowCollection.RecordChange(CreateCollectionChangeTriplet(RowsCollection.unGroup, 0, 0));

			foreach ( GroupByRow row in rows )
			{
				foreach ( UltraGridRow childRow in row.Rows )                    
				{
					outerRowCollection.InternalAdd( childRow );
					
					// Reset datasourceIndex
					childRow.DataSourceIndex = -1;                    
					childRow.setParentCollection( outerRowCollection );
				}
			}
		
			// now call it recursively
			return this.UnGroupRows( outerRowCollection );
		}
        #endregion //Sorting Grouping

		/// <summary>
		/// Outputs the control content into the specified output stream.
		/// </summary>
		/// <param name="output">HtmlTextWriter to output the content into.</param>
        protected override void Render(HtmlTextWriter output)
		{
			this.lo.Name = this.ClientID;
			// Cannot have underscore characters in control names (_)
			this.lo.Name = this.lo.Name.Replace("_", "x");

            if (IsDesign)
                CreateChildControls();
            else
                this.EnsureChildControls();

            if (null != this.Page)
                this.Page.VerifyRenderingInServerForm(this);
	
			// No need to export absolute positioning attributes
			// Pull out position related attributes so they are
			// exported by the layout object
			// Attributes are added when the control is dropped onto the formsedit
			// designer and the user sets the position properties
            this.lo.Left = this.Attributes.CssStyle["LEFT"];
            this.lo.Top = this.Attributes.CssStyle["TOP"];
            this.lo.Position = this.Attributes.CssStyle["POSITION"];

			#region Rendering Process
            getRenderer(true).Render( output );
			#endregion Rendering Process
		}                          
		
		/// <summary> 
		/// Renders design-time HTML. 
		/// </summary> 
        protected void RenderDesignTime (HtmlTextWriter output)
		{
			output.Write("<table>\r\n<tr><td>Cell11</td><td>Cell11</td><td>Cell11</td></tr>" + 
				"<tr><td>Cell11</td><td>Cell11</td><td>Cell11</td></tr>" +
                "<tr><td>Cell11</td><td>Cell11</td><td>Cell11</td></tr></table>");
        }      

		#region IPlugInConsumer Members

		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		void IPlugInConsumer.AddFactory(IPlugInFactory factoryImpl)
		{		
			((IPlugInConsumer)mRendererConsumer).AddFactory( factoryImpl );

			if (this.gridDesigner != null)
				this.gridDesigner.IsDirty = true;
		}

		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		void IPlugInConsumer.RemoveFactory(IPlugInFactory factoryImpl)
		{
			((IPlugInConsumer)mRendererConsumer).RemoveFactory( factoryImpl );
		}

		#endregion

        #region ViewState methods
		/// <summary>
		/// Saves any state that was modified after the LoadViewState method was invoked.	
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();
			((IStateManager)lo).TrackViewState();
		}		

		/// <summary>
		/// Saves any state that was modified after the LoadViewState method was invoked.
		/// </summary>
		/// <returns></returns>
		protected override object SaveViewState()
		{
			object baseState = base.SaveViewState();
			// save UltraGridLayout state
			object loState = ((IStateManager)lo).SaveViewState();
			
			if ( baseState != null || loState != null )
			{
				object[] myState = new object[2];
				myState[0] = baseState;
				myState[1] = loState;
				return myState;
			}
			return null;
		}

		/// <summary>
		/// Restores view-state information from a previous page request that was saved with the SaveViewState() method.
		/// </summary>
		/// <param name="savedState">An object that represents the control state to restore.</param>
		protected override void LoadViewState( object savedState )
		{
			object baseState = null;
			object[] mySate = null;
			
			if ( savedState != null )
			{
				mySate = (object[])savedState;
				
				if ( mySate.Length != 2 )
				{					
					throw new ArgumentException( "Invalid ViewState" );
				}

				baseState = mySate[0];
			}
			
			base.LoadViewState( baseState );
			
			if ( mySate != null && mySate[1] != null )
			{
				((IStateManager)lo).LoadViewState( mySate[1] );
			}

			this.lo.Grid = this;
			this.lo.Bands.lo = this.lo;

			if ( this.lo.HasAddNewBox )
				this.lo.AddNewBox.lo = this.lo;

			if ( this.lo.GroupByBox != null )
				this.lo.GroupByBox.lo = this.lo;
			
			if (this.lo.Pager != null)
				this.lo.Pager.lo = this.lo;

			// Always new up the selected collections after loading state
			if ( this.lo.selectedRows == null )
				this.lo.selectedRows = new SelectedRowsCollection(lo);
			else
				this.lo.selectedRows.lo = this.lo;

			if ( this.lo.selectedCells == null )
				this.lo.selectedCells = new SelectedCellsCollection(lo);
			else
				this.lo.selectedCells.lo = this.lo;
			
			if ( this.lo.selectedColumns == null )
				this.lo.selectedColumns = new SelectedColsCollection(lo);
			else
				this.lo.selectedColumns.lo = this.lo;

	        this.SetupRows( 0, lo.Rows, null );
			
            // Set up the bands information

            for ( int i = 0; i < this.lo.Grid.Bands.Count; i++ )
            {
                UltraGridBand band = this.lo.Grid.Bands[i];
				
				band.setPrimaryCollection( this.lo.Grid.Bands );
                band.Layout     = this.lo;
                band.Columns.setBand( band );
				band.SortedColumns.setBand( band );

                // We need to set the prim coll for the columns and value lists
                for ( int j = 0; j < band.Columns.Count; j++ )
                {
                    UltraGridColumn column = band.Columns[j];

                    column.setPrimaryCollection( band.Columns );

					if (column.HasValueList)
					{
						foreach (ValueListItem vli in column.ValueList.ValueListItems)
							vli.PrimaryCollection = column.ValueList.ValueListItems;

						column.ValueList.ValueListItems.ValueList = column.ValueList;
					}
				}


				// Restore the sorted columns from the SortedColumnsAsStrings array
				//
				band.SortedColumns.RestoreFromStrings();
            }       

			lo.SelectedRows.RestoreFromStrings();
			lo.SelectedCells.RestoreFromStrings();
			lo.SelectedColumns.RestoreFromStrings();

			lo.RestoreActiveRow();
			lo.RestoreActiveCell();

			object groupByColumnRegistry = lo.GroupByColumnRegistry;
		}
		
		private void SetupRows(int bandIndex, RowsCollection rows, RowsCollection oldRows)
		{
			
			// get out of not there
			//
			if ( null == rows )
			    return;

				
			rows.Band = this.lo.Bands[bandIndex];

			for ( int j = 0; j < rows.Count; j++ )
			{
				UltraGridRow row = (UltraGridRow)rows[j];

				row.setParentCollection( rows);

				row.Cells.Row = row;

				// reestablish the back-pointer for cells
				if ( ! (row is GroupByRow) )
				{
					for ( int i = 0; i < row.Cells.Count; i++ )
						row.Cells[i].PrimaryCollection = row.Cells;
				}
				else
				{
					((GroupByRow)row).RestoreGroupColumn();
				}

				if (row.HasChildRows)
				{
					row.Rows.SetOwner(row);
				
					int b = bandIndex;

					if ( !(row is GroupByRow) )
						b++;

					SetupRows(b,row.Rows,null);
				}
			}
		}

        /// <summary>
		/// Binds a data source to the invoked server control and its child controls.
		/// </summary>
        public override void DataBind()
        {
			// Manually raise the OnDataBinding event
            base.OnDataBinding( EventArgs.Empty );
		                   
			//remove old controls from last binding                
			Controls.Clear();
			ClearChildViewState();
		   
            dataBinding.DataBind( DataSource, DataMember );

			// The cell templates of the bound rows (CreateChildControls leaves them to the binding).
			this.InstantiateCellItems(this.lo.Rows);
			this.FillCellItemsControlsCollection(this.lo.Rows);
           
            this.ChildControlsCreated = true;

            // Re-register the grid with the calc manager after the layout
            // has been recreated by the databind.
            //
            if (this.lastCalcManagerGridRegisteredTo != null)
            {
                this.UnRegisterFromCalcManager();
                this.RegisterWithCalcManager();
            }
        }
		#endregion //Public methods
    }


	
}
