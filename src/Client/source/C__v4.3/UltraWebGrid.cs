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
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                ai += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                ai -= value;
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
            if (this.ai != null) 
            {
                XmlHTTPRequestEventArgs e = new XmlHTTPRequestEventArgs(type, band, column, rowNo, rowDataKey, data);
                ai(this, e);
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
            if (this.ai != null) {
                XmlHTTPRequestEventArgs e = new XmlHTTPRequestEventArgs(type, band, column, rowNo, rowDataKey, data);
                ai(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool XmlHTTPRequestHandled() 
        {
            return (null != ai);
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
                aj += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                aj -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="InitializeFooter"/> event.
        /// </summary>
        /// <param name="rows">The Rows.</param>
        public virtual void OnInitializeFooter(RowsCollection rows) 
        {
            if (this.aj != null)
            {
                aj(this, new FooterEventArgs(rows));
            }
        }

        internal bool InitializeFooterHandled() 
        {
            return (null != aj);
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
                ak += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                ak -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="InitializeLayout"/> event.
        /// </summary>
        /// <param name="layout">A <see cref="UltraGridLayout"/> object.</param>
        public virtual void OnInitializeLayout(UltraGridLayout layout) 
        {
            if (ak != null) 
            {
                ak(this, new LayoutEventArgs(layout));
            }
        }

        internal bool InitializeLayoutHandled() 
        {
            return (null != ak);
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
                al += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                al -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="InitializeRow"/> event.
        /// </summary>
		/// <param name="row">A <see cref="UltraGridRow"/> object.</param>
        public virtual void OnInitializeRow(UltraGridRow row) 
        {
            if (al != null)
            {
				if (row != null)
					row.InInitializeRowEvent = true;

                al(this, new RowEventArgs(row));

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
			if (al != null)
			{
				if (row != null)
					row.InInitializeRowEvent = true;

				al(this, new RowEventArgs(row, data));

				if (row != null)
					row.InInitializeRowEvent = false;
			}
		}

        internal bool InitializeRowHandled() 
        {
            return (null != al);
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
                am += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                am -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="InitializeGroupByRow"/> event.
        /// </summary>
        /// <param name="row">A <see cref="GroupByRow"/> object.</param>
        public virtual void OnInitializeGroupByRow(GroupByRow row) 
        {
            if (am != null) 
            {
                am(this, new RowEventArgs(row));
            }
        }

        internal bool InitializeGroupByRowHandled() 
        {
            return (null != am);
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
                an += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                an -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="PageIndexChanged"/> event.
        /// </summary>
        /// <param name="newPageIndex"></param>
        /// <param name="oldPageIndex"></param>
        public virtual bool OnPageIndexChanged(int newPageIndex, int oldPageIndex) 
        {
            if (null != an) {
                PageEventArgs e = new PageEventArgs(newPageIndex, oldPageIndex);
                an(this, e);
                return e.Cancel;
            }
			return false;
        }

        internal bool PageIndexChangedHandled() 
        {
            return (null != an);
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
                ap += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                ap -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="RowSizeChange"/> event.
        /// </summary>
        /// <param name="row"></param>
        public virtual bool OnRowSizeChange(UltraGridRow row) 
        {
            if (null != ap)
            {
                RowEventArgs e = new RowEventArgs(row);
                ap(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool RowSizeChangeHandled() 
        {
            return (null != ap);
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
                aq += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                aq -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectedCellsChange"/> event.
        /// </summary>
        public virtual bool OnSelectedCellsChange(SelectedCellsCollection selectedCells) 
        {
            if (null != aq) 
            {
                SelectedCellsEventArgs e = new SelectedCellsEventArgs(selectedCells);
                aq(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool SelectedCellsChangeHandled() 
        {
            return (null != aq);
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
                ar += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                ar -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectedColumnsChange"/> event.
        /// </summary>
        public virtual bool OnSelectedColumnsChange(SelectedColsCollection selectedCols) 
        {
            if (null != ar) 
            {
                SelectedColumnsEventArgs e = new SelectedColumnsEventArgs(selectedCols);
                ar(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool SelectedColumnsChangeHandled() 
        {
            return (null != ar);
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
                at += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                at -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectedRowsChange"/> event.
        /// </summary>
        public virtual bool OnSelectedRowsChange(SelectedRowsCollection selectedRows) 
        {
            if (null != at) 
            {
                SelectedRowsEventArgs e = new SelectedRowsEventArgs(selectedRows);
                at(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool SelectedRowsChangeHandled() 
        {
            return (null != at);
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
                au += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                au -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="SortColumn"/> event. 
        /// </summary>
        public virtual bool OnSortColumn(int bandNo, int columnNo) 
        {
            if (SortColumnHandled()) 
            {
                SortColumnEventArgs e = new SortColumnEventArgs(bandNo, columnNo);
                au(this, e);
                return e.Cancel;
            }
            return false;
        }

        /// <summary>
        /// Raises the <see cref="SortColumn"/> event. 
        /// </summary>
        public virtual bool OnSortColumn(int bandNo, int columnNo, bool shiftKey) 
        {
            if (SortColumnHandled()) 
            {
                SortColumnEventArgs e = new SortColumnEventArgs(bandNo, columnNo, shiftKey);
                au(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool SortColumnHandled() 
        {
            return (null != au);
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
                av += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                av -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="UnGroupColumn"/> event.
        /// </summary>
        /// <param name="column">The column being ungrouped.</param>
        public virtual bool OnUnGroupColumn(UltraGridColumn column) 
        {
            if (null != av) 
            {
                ColumnEventArgs e = new ColumnEventArgs(column);
                av(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool UnGroupColumnHandled() 
        {
            return (null != av);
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
                aw += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                aw -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="UpdateGrid"/> event.
        /// </summary>
        /// <param name="grid">The grid.</param>
        public virtual void OnUpdateGrid(UltraWebGrid grid) 
        {
            if (null != aw) 
            {
                aw(this, new UpdateEventArgs(grid));
            }
        }

        internal bool UpdateGridHandled() 
        {
            return (null != aw);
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
                ax += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                ax -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="UpdateCell"/> event.
        /// </summary>
        /// <param name="cell">The cell being updated.</param>
        /// <param name="oldValue">The previous value of the cell.</param>
        public virtual void OnUpdateCell(UltraGridCell cell, object oldValue) 
        {
            if (null != ax) 
            {
                ax(this, new CellEventArgs(cell, oldValue));
            }
        }

        internal bool UpdateCellHandled() 
        {
            return (null != ax);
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
                ay += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                ay -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="UpdateCellBatch"/> event.
        /// </summary>
        /// <param name="cell">The cell being updated.</param>
        /// <param name="oldValue">The prior value of the cell.</param>
        public virtual void OnUpdateCellBatch(UltraGridCell cell, object oldValue) 
        {
            if (null != ay) 
            {
                ay(this, new CellEventArgs(cell, oldValue));
            }
        }

        internal bool UpdateCellBatchHandled() 
        {
            return (null != ay);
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
                az += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                az -= value;
            }
        }

        /// <summary>
        /// LD_UltraWebGrid_U_UpdateRowE
        /// </summary>
        public virtual bool OnUpdateRow(UltraGridRow row, object oldRow) 
        {
            if (null != az) 
            {
                RowEventArgs e = new RowEventArgs(row, oldRow);
                az(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool UpdateRowHandled() 
        {
            return (null != az);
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
                ba += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                ba -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="UpdateRowBatch"/> event.
        /// </summary>
        public virtual bool OnUpdateRowBatch(UltraGridRow row, object oldRow) 
        {
            if (null != ba) 
            {
                RowEventArgs e = new RowEventArgs(row, oldRow);
                ba(this, e);
                return e.Cancel;
            }
            return false;
        }

        internal bool UpdateRowBatchHandled() 
        {
            return (null != ba);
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
                bb += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                bb -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="DemandLoad"/> event. 
        /// </summary>
        public virtual void OnDemandLoad(UltraGridRow row) 
        {
            if (null != bb) 
            {
                bb(this, new RowEventArgs(row));
            }
        }

        internal bool DemandLoadHandled() 
        {
            return (null != bb);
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
                bc += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                bc -= value;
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
                bd += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                bd -= value;
            }
        }

        /// <summary>
        /// Raises the <see cref="TemplatedColumnRestored"/> event. 
        /// </summary>
        public virtual void OnTemplatedColumnRestored(UltraGridColumn column) 
        {
            if (null != bd) 
            {
                bd(this, new ColumnEventArgs(column));
            }
        }

        internal bool TemplatedColumnRestoredHandled() 
        {
            return (null != bd);
        }

        #endregion // TemplatedColumnRestored

		#endregion // Events

		#region IUltraLicensedComponent Members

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
            this.isDisposing = true;

			if (this.license != null)
			{
				((System.ComponentModel.License) license).Dispose();
				license = null;
			}

			if (this.calcManager != null)
			{
				this.calcManager = null;
				this.lastCalcManagerGridRegisteredTo = null;
			}

			this._originalParent = null;
			if (this._originalForm != null)
				this._originalForm.Dispose();
			this._originalForm = null;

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
            get
            {
                return null;
            }
        }

        #endregion //About
        
		# region GetRenderer private property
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
                this.renderer = new RenderDHTMLGrid( this.lo );

				this.lo.Browser = BrowserTarget.IE6;

				return this.renderer;
			}

			switch ( this.Browser )
			{
				case BrowserLevel.DownLevel:
					this.renderer = new RenderDnLvlHTML ( this.lo );
					
					return this.renderer;
			}
			
			// Now determine target browser by checking request object.
			//
			string browsername = this.Page.Request.Browser.Browser;
			string version = (string)(this.Page.Request.Browser.Version);
			string[] arrVersions = version.Split(new char[] {'.'});
			int majorVersion = 0, minorVersion = 0;
			
			try 
			{ 
				if (arrVersions.Length > 0)
					majorVersion = Convert.ToInt32 (arrVersions[0]);
				minorVersion = Convert.ToInt32 (arrVersions[1]);
			} 
			catch (ArgumentException) { } 
			catch (FormatException) { } 
			catch (OverflowException) { } 
			finally { }
                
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

		protected override void CreateControlHierarchy (bool useDataSource)
		{
			object dataSource = null;
			int count = -1;
			if (!useDataSource)
			{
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
			this.ExpandRows ( null, this.Rows, true );
		}

        /// <summary>
        /// Expands or collapses all bands.
        /// </summary>
		public void ExpandAll( bool expand )
		{
			this.ExpandRows( null, this.Rows, expand );
		}

		internal void ExpandRows ( UltraGridBand band, RowsCollection rows, bool expand )
		{
			if ( this.DisplayLayout.LoadOnDemand == LoadOnDemand.Xml )
				throw new Exception ( SR.GetString("LD_UltraGridLayout_ExpandAll_Not_Supported" ) );

			foreach ( UltraGridRow row in rows )
			{
				if ( null == band || row.Band.Index <= band.Index )
				{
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
            this.lo.FrameStyle.MergeWith(style);
        }

        #endregion // MergeStyle

		protected override void CreateChildControls()
		{
			if (!bCreateChildrenAllowed || Page != null && (Page.Site == null || !Page.Site.DesignMode) && (!Page.IsPostBack && DataSource != null))
				return;

			Controls.Clear();

			bool templatesFound = false;
			for (int b = 0; b < this.lo.Bands.Count; b++)
			{
                // Row Edit Template			
				if (this.lo.Bands[b].RowEditTemplate != null)
				{			
					this.lo.Bands[b].RowEditItem = new RowEditItem(this.lo.Bands[b]);					
					lo.Bands[b].RowEditTemplate.InstantiateIn(lo.Bands[b].RowEditItem);					
					Controls.Add(lo.Bands[b].RowEditItem);					
					lo.Bands[b].RowEditItem.DataBind();					
				}
				for (int c = 0; c < this.lo.Bands[b].Columns.Count; c++)
				{
					if (this.lo.Bands[b].Columns[c] is TemplatedColumn)
					{
						TemplatedColumn tCol = (TemplatedColumn)this.lo.Bands[b].Columns[c];

                        // Header Template

						if (tCol.HeaderTemplate != null)
						{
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
							templatesFound = true;
							tCol.CellItems.Clear();
						}
					}
				}
			}

			// This codes add Cell Template instances to the Controls collection.
			if (templatesFound)
			{
				this.InstantiateCellItems(this.lo.Rows);
				this.FillCellItemsControlsCollection(this.lo.Rows);
			}
		}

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
							CellItem cItem = new CellItem(rows[c].Cells[col]);							
							tCol.CellTemplate.InstantiateIn(cItem);							
							cItem.DataBind();							

							if (rows[c].Cells[col].CellItemIndex == -1)
							{
								rows[c].Cells[col].CellItemIndex = tCol.CellItems.Add(cItem);
							}
							else
							{
								while ( rows[c].Cells[col].CellItemIndex >= tCol.CellItems.Count )
									tCol.CellItems.Add(null);

								tCol.CellItems[rows[c].Cells[col].CellItemIndex] = cItem;
							}

							cItem.ID = "ci_" + rows.Band.Index.ToString() + "_" + col.ToString() + "_" + rows[c].Cells[col].CellItemIndex.ToString();
						}
					}
				}
				if (rows[c].Rows.Count > 0)
					this.InstantiateCellItems(rows[c].Rows);
			}
		}

		private void FillCellItemsControlsCollection(RowsCollection rows)
		{
			for (int c = 0; c < rows.Count; c++)
			{
				for (int col = 0; col < rows[c].Cells.Count; col++)
				{
					if (rows[c].Cells[col].Column is TemplatedColumn && ((TemplatedColumn)rows[c].Cells[col].Column).CellTemplate != null)
					{
						TemplatedColumn tCol = (TemplatedColumn)rows[c].Cells[col].Column;
						int i = rows[c].CollectionIndex;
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

        public InvalidCellsEnumerator GetInvalidCellsEnumerator()
        {
            return new InvalidCellsEnumerator(this);
        }

        public void EnsureChildControls()
        {
            base.EnsureChildControls();
        }
    }
}
