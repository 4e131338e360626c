using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Reflection;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.UltraWebGrid.Design;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.Util.Serialization;
using Infragistics.WebUI.CalcEngine;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Web grid control that displays and edits tabular and hierarchical data.
	/// </summary>
	/// <example>This sample demonstrates how to define a simple grid on an ASPX 
	/// web page using a Data Source
	/// <code lang="ASP.NET">
	/// <%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI.UltraWebGrid.v4.3" %>
	/// <script language="javascript" runat="server">
	/// void Page_Load(object sender, EventArgs e) { 
	/// 
	/// 	//NOTE: never use the fixed connection string in your code.    Be sure to store it in a configuration file.
	/// 	//designer uses 'string MyConnectionString' variable to store the connection string
	/// 	//For the purposes of this example, the connection string is hard-coded in the WebForm
	/// 	string MyConnectionString = @"Data Source=(local);Initial Catalog=Northwind;Integrated Security=SSPI";
	/// 
	/// 	//designer uses 'string SQLQuery' variable to store query string
	/// 	string SQLQuery = "SELECT [Products].[ProductID], [Products].[QuantityPerUnit], [Products].[UnitPrice] FROM [dbo].[Products]";
	/// 
	/// 	// populate the datagrid with data from the sample Northwind database.
	/// 	SqlConnection myConnection = new SqlConnection(MyConnectionString);
	/// 	SqlDataAdapter myCommand = new SqlDataAdapter(SQLQuery, myConnection);
	/// 
	/// 	// create and fill the dataset.
	/// 	DataSet ds = new DataSet();
	/// 	myCommand.Fill(ds);
	/// 
	/// 	// bind the datagrid to the DataView
	/// 	UltraWebGrid1.DataSource = ds.Tables[0];
	/// 	UltraWebGrid1.DataBind();
	/// }
	/// 
	/// void UltraWebGrid1_InitializeLayout(Object sender, LayoutEventArgs e) { 
	/// 
	/// 	//You can easily change layout by modifying ActiveLayout properies at design-time 
	/// 	//using Property Builder or in code, for instance by uncommenting this block :
	/// 	/*
	/// 	e.Layout.Appearance.BackColor = System.Drawing.Color.White;
	/// 	e.Layout.Appearance.BorderWidth = 1;
	/// 	e.Layout.Appearance.BorderColor = System.Drawing.Color.FromArgb(114, 113, 186);
	/// 	e.Layout.Appearance.Width = System.Web.UI.WebControls.Unit.Pixel(455);
	/// 	e.Layout.Appearance.CellSpacing = 0;
	/// 	e.Layout.Appearance.CellPadding = 4;
	/// 	e.Layout.GridLines = Infragistics.WebUI.UltraWebGrid.UltraGridLines.Both;
	/// 	e.Layout.RowSelectorsDefault = Infragistics.WebUI.UltraWebGrid.RowSelectors.Yes;
	/// 	e.Layout.AllowSortingDefault = Infragistics.WebUI.UltraWebGrid.AllowSorting.Yes;
	/// 	e.Layout.SortIndicators = Infragistics.WebUI.UltraWebGrid.ShowSortIndicators.No;
	/// 	e.Layout.HeaderClickActionDefault =	Infragistics.WebUI.UltraWebGrid.HeaderClickAction.Select;
	/// 
	/// 	e.Layout.HeaderStyleDefault.BackColor = System.Drawing.Color.Gainsboro;
	/// 	e.Layout.HeaderStyleDefault.BorderWidth = 1;
	/// 	e.Layout.HeaderStyleDefault.BorderStyle = System.Web.UI.WebControls.BorderStyle.Solid;
	/// 	e.Layout.HeaderStyleDefault.BorderColor = System.Drawing.Color.FromArgb(147, 146, 220);
	/// 	e.Layout.HeaderStyleDefault.Font.Bold = true;
	/// 
	/// 	e.Layout.RowStyleDefault.BorderStyle = System.Web.UI.WebControls.BorderStyle.Solid;
	/// 	e.Layout.RowStyleDefault.BorderWidth = System.Web.UI.WebControls.Unit.Pixel(1);
	/// 	e.Layout.RowStyleDefault.BorderColor = System.Drawing.Color.Silver;
	/// 
	/// 	e.Layout.SelectedRowStyleDefault.BackColor = System.Drawing.Color.Blue;
	/// 	e.Layout.SelectedRowStyleDefault.ForeColor = System.Drawing.Color.White;
	/// 	*/
	/// }
	/// </script>
	/// 
	/// <html>
	/// <body>
	/// 
	///		<form runat="server">
	///			<igtbl:UltraWebGrid
	/// id="UltraWebGrid1"
	///  runat="server"  OnInitializeLayout="UltraWebGrid1_InitializeLayout">
	/// </igtbl:UltraWebGrid>
	/// 
	///		</form>
	/// </body>
	/// </html>
	/// </code>
	/// </example>
	[
	Infragistics.WebUI.Design.IntellisenseTargetNamespace("http://schemas.infragistics.com/ASPNET/WebControls/UltraWebGrid"),
	DefaultEvent("InitializeLayout"),
	DefaultProperty("DisplayLayout"),
	System.Web.UI.ValidationPropertyAttribute("ValidationProperty"),
	LicenseProvider(typeof(UltraLicenseProvider)),
	UltraLicense("UltraWebGrid"),
	ToolboxData("<{0}:UltraWebGrid runat=server></{0}:UltraWebGrid>"),
	Designer("Infragistics.WebUI.UltraWebGrid.Design.UltraGridDesigner,Infragistics.WebUI.UltraWebGrid.v4.3.Design, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")
	]
	public partial class UltraWebGrid : BaseDataList, IPostBackDataHandler, IPostBackEventHandler, IUltraLicensedComponent, INamingContainer, IGetClientSideEvents, IPlugInConsumer, IProvideDesignTimeHtml, ICanEditNavBar, ISupportPresetSerialization, Infragistics.WebUI.CalcEngine.IUltraCalcParticipant, IResolveStyles
	{
		#region Private members
		internal UltraGridLayout lo;
		private bool isDisposing;
		internal SelectedRowsCollection oldSelRows;
		internal SelectedCellsCollection oldSelCells;
		internal SelectedColsCollection oldSelCols;
		private DBBinding dataBinding;

		private ActiveCellChangeEventHandler activeCellChangeHandler;
		private ActiveRowChangeEventHandler activeRowChangeHandler;
		private AddRowEventHandler addRowHandler;
		private AddRowBatchEventHandler addRowBatchHandler;
		private ClickCellButtonEventHandler clickCellButtonHandler;
		private ClickEventHandler clickHandler;
		private CollapseRowEventHandler collapseRowHandler;
		private ColumnMoveEventHandler columnMoveHandler;
		private ColumnSizeChangeEventHandler columnSizeChangeHandler;
		private ClickEventHandler secondClickHandler;
		private DeleteRowEventHandler deleteRowHandler;
		private DeleteRowBatchEventHandler deleteRowBatchHandler;
		private ExpandRowEventHandler expandRowHandler;
		private GroupColumnEventHandler groupColumnHandler;
		private InitializeBandEventHandler initializeBandHandler;
		private InitializeDataSourceEventHandler initializeDataSourceHandler;
		private XmlHTTPRequestEventHandler xmlHttpRequestHandler;
		private InitializeFooterEventHandler initializeFooterHandler;
		private InitializeLayoutEventHandler initializeLayoutHandler;
		private InitializeRowEventHandler initializeRowHandler;
		private InitializeGroupByRowEventHandler initializeGroupByRowHandler;
		private PageIndexChangedEventHandler pageIndexChangedHandler;
		private RowSizeChangeEventHandler rowSizeChangeHandler;
		private SelectedCellsChangeEventHandler selectedCellsChangeHandler;
		private SelectedColumnsChangeEventHandler selectedColumnsChangeHandler;
		private SelectedRowsChangeEventHandler selectedRowsChangeHandler;
		private SortColumnEventHandler sortColumnHandler;
		private UnGroupColumnEventHandler unGroupColumnHandler;
		private UpdateGridEventHandler updateGridHandler;
		private UpdateCellEventHandler updateCellHandler;
		private UpdateCellBatchEventHandler updateCellBatchHandler;
		private UpdateRowEventHandler updateRowHandler;
		private UpdateRowBatchEventHandler updateRowBatchHandler;
		private DemandLoadEventHandler demandLoadHandler;
		private EventHandler simpleEventHandler;
		private TemplatedColumnRestoredEventHandler templatedColumnRestoredHandler;

		private XmlDocument filterDoc	= null;
		
		internal UltraGridLayout designLayout = null;
		internal RowsCollection tempRows = null;
		internal BandsCollection tempBands = null;
		private string[] rowPath = null;
		private ArrayList addedRowsLevels = new ArrayList();
		private ArrayList deletedRowsLevels = new ArrayList();

		
		internal bool enableClientSideSorting = false;
		internal bool addNewIncl = false;
		public System.Web.UI.Design.TemplatedControlDesigner gridDesigner	= null;
		internal bool bInitialized = false;
		internal bool needPerformGroupRows = false;
		internal bool bCreateChildrenAllowed = true;
		internal int expandingRow = -1;
			
		private int validatorNumber = -1;
		private object tempValidationProperty = null;
		internal ArrayList invalidChangedCellPairs = new ArrayList();
		internal UltraGridCell lastSearchedCell = null;
		internal string lookingString = null;
		internal bool backwardSearch = false;
		internal bool findExact = false;
		private IComponent navBar = null;
		private StyleResolver resolver = null;

        internal RendererConsumerBase mRendererConsumer = null;

		#endregion Private members
		
		#region Protected members
        internal System.Web.UI.HtmlControls.HtmlForm OriginalForm { get { return _originalForm; } set { _originalForm = value; } }
        internal System.Web.UI.Control OriginalParent { get { return _originalParent; } set { _originalParent = value; } }


		private System.Web.UI.HtmlControls.HtmlForm _originalForm = null;
		private System.Web.UI.Control _originalParent = null;
		
	
		#endregion Protected members

		#region Public members
		private XmlHTTPResponse clientResponse				= new XmlHTTPResponse();
		private BrowserLevel browser = BrowserLevel.Auto;
		private bool dropDownCombo = false;
		private StringBuilder renderedPostJavaScript = null;
		internal string sqlWhere = null;
		internal string sortOrder = null;
		internal int[] rowToExpand = null;
		internal int serverRowsLength = -1;
		internal int rowToStart = 0;
		internal int indexToStart = 0;
		internal bool selRowsChanged = false;
		internal bool selColsChanged = false;
		internal bool selCellsChanged = false;
		internal bool gridUpdated = false;
		private bool needDataBind = false;
		private bool isXmlHttpRequest = false;
			
		private GridRendererBase renderer = null;
		
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
		public XmlHTTPResponse ClientResponse { get { return clientResponse; } }
		private bool firstTimeInit = true;
		
		private UltraLicense license = null; 

		internal string _value = "";
		internal System.Xml.XmlDocument _valueXml = null;
		private string _eventArguments = "";
		private bool bInsidePageChange = false;

		#endregion Public members

		private Infragistics.WebUI.CalcEngine.IUltraCalcManager calcManager = null;
        private Infragistics.WebUI.CalcEngine.IUltraCalcManager lastCalcManagerGridRegisteredTo = null;
		private object mTag = null;

        #region Constructors
		/// <summary>
		/// Initializes a new instance of UltraWebGrid <see cref="Infragistics.WebUI.UltraWebGrid.UltraWebGrid"/> class.
		/// </summary>
		public UltraWebGrid()
		{
			dataBinding = new DBBinding(this);
			lo = new UltraGridLayout();
			resolver = new StyleResolver(lo);
			this.PreRender += new EventHandler(PreRenderGrid);
			this.Init += new EventHandler(Control_Init);
			this.Load += new EventHandler(Control_Load);
			license = LicenseManager.Validate(typeof(UltraWebGrid), this) as UltraLicense; 
		}
				
		/// <summary>
		/// Initializes a new instance of UltraWebGrid <see cref="Infragistics.WebUI.UltraWebGrid.UltraWebGrid"/> class.
		/// </summary>
		/// <param name="id">Grid's programmatic ID.</param>
		public UltraWebGrid(String id) : this()
		{		
			this.ID = id;
			license = LicenseManager.Validate(typeof(UltraWebGrid), this) as UltraLicense;

			Initialize();
		}
		#endregion Constructors

		internal void Initialize()
		{
			if (bInitialized)	return;
			
			if (lo == null)
			{
				lo = new UltraGridLayout();
				resolver = new StyleResolver(lo);
			}
			lo.Name = this.ClientID;
			lo.Name = lo.Name.Replace("_", "x");
			if (tempBands != null)
				lo.setBands(tempBands);

			if (tempRows != null)
				lo.Rows = tempRows;
			lo.Bands.lo = lo;

			if (lo.HasAddNewBox) lo.AddNewBox.lo = lo;
			if (lo.GroupByBox != null) lo.GroupByBox.lo = lo;

			if (lo.Bands.Count == 0)
			{
				UltraGridBand ultraGridBand = new UltraGridBand();
				lo.Bands.Add(ultraGridBand);
				lo.Rows.Band = ultraGridBand;
			}
			
			foreach (UltraGridBand band in lo.Bands)
			{
				band.Layout = lo;
				band.Columns.setBand(band);
				foreach (UltraGridColumn column in band.Columns)
				{
					column.setPrimaryCollection (band.Columns);
				}
            
			}
			lo.Grid = this;
			lo.trial = license.IsTrial;

			
			int iRowsCount = lo.Rows.Count;

			lo.Rows.Band = lo.Bands[0];
            mRendererConsumer = new RendererConsumerBase();
			
			bInitialized = true;
		}
        
        // Registers the grid with the calc manager in OnInit().
        //
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (null != this.calcManager)
                this.RegisterWithCalcManager();
        }

		#region Private methods
		private void Control_Init(object sender, EventArgs e)
		{
			Initialize();
			
			int bandsCount = Bands.Count;
			for (int i = 0; i < bandsCount; ++i)
			{
				Bands[i].Columns.OnInit();
			}
			
		}

		private void Control_Load(object sender, EventArgs e)
		{
			if(DisplayLayout.LoadOnDemand == LoadOnDemand.Xml)
			{
				if(false == InitializeDataSourceHandled())
					throw new Exception(SR.GetString("LD_UltraGridLayout_LoadOnDemand_Xml_Settings"));
			}
            
            // Called regardless of the settings.
            FindCalcManagerAndRegisterWithIt();

			if (!this.Page.IsPostBack && Rows.Count == 0)
			{
				bool bInitializeDataSourceHandled =  OnInitializeDataSource();
				if (!bInitializeDataSourceHandled)
					DataBind();
			}	
		}
        #endregion Private methods
        #region IGetClientSideEvents Members

        object IGetClientSideEvents.GetClientSideEvents()
        {
            if (lo == null) return null;
            return lo.ClientSideEvents;
        }

        string IGetClientSideEvents.GetClientSideControlName()
        {
            return this.ID;
        }

        #endregion

		#region ISupportPresetSerialization Members

		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{
				if (filterDoc != null)
					return filterDoc;

				XmlDocument doc = null;
				Stream stream = null;
				XmlTextReader reader = null;
				try
				{
					stream = typeof(UltraWebGrid).Assembly.GetManifestResourceStream("Infragistics.WebUI.UltraWebGrid.UltraWebGridPresetMask.xml");
					if (stream == null)
						return null;

					reader = new XmlTextReader(stream);
					doc = new XmlDocument();
					doc.Load(reader);
					filterDoc = doc;
				}
				catch (Exception)
				{
				}
				finally
				{
					if (reader != null)
						reader.Close();
					reader = null;
					if (stream != null)
						stream.Close();
					stream = null;
				}
				return filterDoc;
			}
		}

		#endregion ISupportPresetSerialization Members

		#region Public methods
		public void SavePreset(string filePath, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset(this, filePath, name, desc, presetType);
		}

		public void SavePreset(TextWriter xtw, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset(this, xtw, name, desc, presetType);
		}

		public void SavePreset(Stream stream, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset(this, stream, name, desc, presetType);
		}

		public void LoadPreset(string filePath, bool reset)
		{
			Serializer.LoadPreset(this, filePath, reset);
		}

		public void LoadPreset(Stream xtw, bool reset)
		{
			Serializer.LoadPreset(this, xtw, reset);
		}

		public void LoadPreset(TextReader xtw, bool reset)
		{
			Serializer.LoadPreset(this, xtw, reset);
		}
		#endregion Public methods

		#region Collection change triplets
		internal static ulong CreateCollectionChangeTriplet(ushort operationType, uint index, ushort objectType)
		{
			return ((ulong)objectType << 48) | ((ulong)operationType << 32) | index;
		}

		internal static ushort GetOperationTypeFromCollectionChangeTriplet(ulong triplet)
		{
			return (ushort)((0x0000FFFF00000000UL & triplet) >> 32);
		}

		internal static uint GetIndexFromCollectionChangeTriplet(ulong triplet)
		{
			return (uint)(0x00000000FFFFFFFFUL & triplet);
		}

		internal static ushort GetObjectTypeFromCollectionChangeTriplet(ulong triplet)
		{
			return (ushort)((0xFFFF000000000000UL & triplet) >> 48);
		}
		#endregion Collection change triplets

		#region Public properties
		public override ControlCollection Controls
		{
			get
			{
				return base.Controls;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object ValidationProperty
		{
			get
			{
				if (tempValidationProperty != null)
					return tempValidationProperty;

				if (this.Page.Validators.Count > 0)
				{
					validatorNumber++;
					if (validatorNumber >= this.Page.Validators.Count)
					{
						validatorNumber = 0;
						invalidChangedCellPairs.Clear();
					}

					while (validatorNumber < this.Page.Validators.Count
						&& (!(this.Page.Validators[validatorNumber] is BaseValidator)
						|| ((BaseValidator)this.Page.Validators[validatorNumber]).ControlToValidate != this.ID))
						validatorNumber++;

					if (validatorNumber < this.Page.Validators.Count)
					{
						BaseValidator validator = (BaseValidator)this.Page.Validators[validatorNumber];
						ChangedCellPair lastPair = null;
						for (int b = 0; b < Bands.Count; b++)
						{
							for (int c = 0; c < Bands[b].Columns.Count; c++)
							{
								UltraGridColumn column = Bands[b].Columns[c];
								UltraGridCell cell = null;
								for (int i = 0; column.HasValidators && i < column.Validators.Count; i++)
								{
									if (((ValidatorItem)column.Validators[i]).Value == validator.ID)
									{
										ChangedCellPair pair;
										while ((pair = GetChangedPostBackValue(column, cell)) != null)
										{
											tempValidationProperty = pair.ChangedValue;
											validator.Validate();
											if (!validator.IsValid)
											{
												invalidChangedCellPairs.Add(pair);
												lastPair = pair;
											}
											else if (validator is RequiredFieldValidator)
												lastPair = pair;
											cell = pair.Cell;
										}
									}
								}
							}
							tempValidationProperty = null;
							if (lastPair != null)
								return lastPair.ChangedValue;
						}
					}
				}

				if (this.Page.Validators != null && this.Page.Validators.Count > 0
					&& validatorNumber < this.Page.Validators.Count
					&& this.Page.Validators[validatorNumber] is RequiredFieldValidator)
					return true;
				return null;
			}
		}

		/// <summary>
		/// Root UltraGridLayout object, the UltraWebGrid.    It contains everything defined in the
		/// layout of the grid, the rows, header and footer text, the appearances and layout style and the add new box.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Appearance")]
		public UltraGridLayout DisplayLayout
		{
			get 
			{
				return lo;
			}
			set
			{
				
				lo = value;
				lo.Grid = this;
				lo.trial = license.IsTrial;
				resolver = new StyleResolver(lo);
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string CssClass
		{
			get
			{
				return lo.FrameStyle.CssClass;
			}
			set
			{
				if (lo != null)
					lo.FrameStyle.CssClass = value;
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool Enabled
		{
			get
			{
				return true;
			}
			set
			{
				//nothing set here
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string ToolTip
		{
			get
			{
				return "";
			}
			set
			{
				//nothing set here
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string AccessKey
		{
			get
			{
				return "";
			}
			set
			{
				//nothing set here
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string DataKeyField
		{
			get
			{
				return "";
			}
			set
			{
				//nothing happens here
			}
		}


		/// <summary>
		/// UltraWebGrid browser level setting.
		/// </summary>
		[DefaultValue(typeof(BrowserLevel), "Auto")]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraWebGrid_P_Browser")]
		[NotifyParentProperty(true)]
		public BrowserLevel Browser 
		{
			get 
			{
				return browser;
			}
			set 
			{
				if (value != BrowserLevel.Xml && DisplayLayout != null)
				{
					if (DisplayLayout.ReadOnly != ReadOnly.NotSet)
						DisplayLayout.ReadOnly = ReadOnly.NotSet;
					if (DisplayLayout.LoadOnDemand == LoadOnDemand.Xml)
						DisplayLayout.LoadOnDemand = LoadOnDemand.NotSet;
					if (DisplayLayout.AllowColumnMovingDefault == AllowColumnMoving.OnClient)
						DisplayLayout.AllowColumnMovingDefault = AllowColumnMoving.OnServer;

					for (int i = 0; i < Bands.Count; i++)
						if (Bands[i].AllowColumnMoving == AllowColumnMoving.OnClient)
							Bands[i].AllowColumnMoving = AllowColumnMoving.OnServer;
				}
				browser = value;
			}
		}

		/// <summary>
		/// The background color of the UltraWebGrid.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_UltraWebGrid_P_BackColor")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get 
			{
				return lo.FrameStyle.BackColor;
			}
			set 
			{
				lo.FrameStyle.BackColor = value;
				if ((this.Site != null) && (this.Site.DesignMode))
					this.RaiseComponentChanged();
			}
		}

		/// <summary>
		/// The border color of the UltraWebGrid.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraWebGrid_P_BorderColor")]
		public override Color BorderColor
		{
			get 
			{
				return lo.FrameStyle.BorderColor;
			}
			set 
			{
				lo.FrameStyle.BorderColor = value;
				if ((this.Site != null) && (this.Site.DesignMode))
					this.RaiseComponentChanged();
			}
		}

		/// <summary>
		/// A value based on the BorderStyleEnum enumerator that indicates the 
		///  type of border for the UltraWebGrid, such as solid, dotted, or dashed.
		/// </summary>
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_UltraWebGrid_P_BorderStyle")]
		[LocalizedCategory("LC_Appearance")]
		public override BorderStyle BorderStyle
		{
			get 
			{
				return lo.FrameStyle.BorderStyle;
			}
			set 
			{
				lo.FrameStyle.BorderStyle = value;
				RaiseComponentChanged();
			}
		}

		/// <summary>
		/// The width of the UltraWebGrid border in pixels.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_UltraWebGrid_P_BorderWidth")]
		public override Unit BorderWidth
		{
			get 
			{
				return lo.FrameStyle.BorderWidth;
			}
			set 
			{
				lo.FrameStyle.BorderWidth = value;
				if ((this.Site != null) && (this.Site.DesignMode))
					this.RaiseComponentChanged();
			}
		}

		/// <summary>
		/// The Font that is used to define text in the UltraWebGrid.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_UltraWebGrid_P_Font")]
		public override FontInfo Font
		{
			get 
			{
				return lo.FrameStyle.Font;
			}
		}

		/// <summary>
		/// The color used to paint the foreground of the UltraWebGrid (how the text is drawn).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_UltraWebGrid_P_ForeColor")]
		public override Color ForeColor
		{
			get 
			{
				return lo.FrameStyle.ForeColor;
			}
			set 
			{
				lo.FrameStyle.ForeColor = value;
				if ((this.Site != null) && (this.Site.DesignMode))
					this.RaiseComponentChanged();
			}
		}

		/// <summary>
		/// The padding, in pixels, that space that is created inside the table and its columns. Columns in a grid have cells
		/// arranged in rows within the table.    The padding surrounds the data in each cell in the columns and rows. The default
		/// value of this property is 0 (no padding).
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
        [DefaultValue(0)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_UltraWebGrid_P_CellPadding")]
		public override int CellPadding
		{
			get 
			{
				return lo.CellPaddingDefault;
			}
			set 
			{
				lo.CellPaddingDefault = value;
				RaiseComponentChanged();
			}
		}

		/// <summary>
		/// The spacing, in pixels, between columns and between each cell's border and contents: The distance between columns and 
		/// between the edges of each cell in the columns and its contents (text and images, for instance).
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		[DefaultValue(0)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_UltraWebGrid_P_CellSpacing")]
		public override int CellSpacing
		{
			get 
			{
				return lo.CellSpacingDefault;
			}
			set 
			{
				lo.CellSpacingDefault = value;
				RaiseComponentChanged();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[NotifyParentProperty(true)]
		[DefaultValue(HorizontalAlign.NotSet)]
		[LocalizedDescription("LD_UltraWebGrid_P_HorizontalAlign")]
		public override HorizontalAlign HorizontalAlign
		{
			get 
			{
				return lo.FrameStyle.HorizontalAlign;
			}
			set 
			{
				lo.FrameStyle.HorizontalAlign = value;
				RaiseComponentChanged();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[NotifyParentProperty(true)]
		[DefaultValue(UltraGridLines.Both)]
        [LocalizedDescription("LD_UltraWebGrid_P_UltraGridLines")]
		public UltraGridLines GridLines
		{
			get 
			{
				return lo.GridLinesDefault;
			}
			set 
			{
				lo.GridLinesDefault = value;
			}
		}

		/// <summary>
		/// A collection of the rows in the grid. Rows that contain cells define the contents of the table: Each row contains one 
		/// cell per column. Because you do not use the Rows collection to add columns or cells to your table. Instead, you
		/// add them to the Columns collection.    The UltraWebGrid automatically adds the cells that are referenced by that column's 
		/// index to each row.
		/// </summary>
		[LocalizedDescription("LD_UltraWebGrid_P_Rows")]
		[LocalizedCategory("LC_Data")]
		public RowsCollection Rows
		{
			get 
			{
				return !bInitialized ? (tempRows == null ? tempRows = new RowsCollection() : tempRows) : lo.Rows;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeRows() { return lo != null && lo.Rows.Count > 0; }
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetRows() 
		{ 
			if (!ShouldSerializeRows()) return;

			Rows.Clear(true);
			if (IsDesign)
				Infragistics.WebUI.Shared.Style.UpdateDesigner(this, "Rows");
		}

		/// <summary>
		/// A collection of UltraGridColumn objects that define rules and the layout of a table; each UltraGridColumn defines
		/// a results set.    It is the collection of columns in the first band. Theleft-most column has index 0. Read-only 
		/// collection of subsequent columns defined through the data view at run time.
		/// </summary>
		[LocalizedDescription("LD_UltraWebGrid_P_Columns")]
		[LocalizedCategory("LC_Data")]
		[Editor(typeof(ColumnsEditor), typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColumnsCollection Columns
		{
			get 
			{
				return lo.Bands[0].Columns;
			}
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeColumns() { return (lo != null && lo.Bands[0]!=null && lo.Bands[0].Columns!=null && lo.Bands[0].Columns.Count > 0); }
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColumns() 
		{ 
			if (!ShouldSerializeColumns()) return;

			Columns.Clear();
			if (IsDesign)
				Infragistics.WebUI.Shared.Style.UpdateDesigner(this, "Columns");
		}

		/// <summary>
		/// The collection of bands in the grid. The master band always has index 0. A band is a visual subdivision of 
		/// the columns in the view, and it acts like a grid preview, with its own columns, appearances and layouts.
		/// </summary>
		[LocalizedDescription("LD_UltraWebGrid_P_Bands")]
		[LocalizedCategory("LC_Data")]
		[Editor(typeof(BandsEditor), typeof(UITypeEditor))]
		public BandsCollection Bands
		{
			get 
			{ 
				return  !bInitialized ? (tempBands == null ? tempBands = new BandsCollection() : tempBands) : lo.Bands;			
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeBands() { return lo != null && lo.Bands.Count > 1; }
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBands() 
		{ 
			if (!ShouldSerializeBands()) return;

			for (int i = Bands.Count - 1; i > 0; i--)
				Bands.RemoveAt(i);
            
			if (IsDesign)
				Infragistics.WebUI.Shared.Style.UpdateDesigner(this, "Bands");
		}

		/// <summary>
		/// The height of the UltraWebGrid.
		/// </summary>
		[LocalizedCategory("LC_Layout")]
		[LocalizedDescription("LD_UltraWebGrid_P_Height")]
		[NotifyParentProperty(true)]
		public override Unit Height
		{
			get 
			{
				return lo.FrameStyle.Height;
			}
			set 
			{
				if (lo != null)
					lo.FrameStyle.Height = value;
				if ((this.Site != null) && (this.Site.DesignMode))
					RaiseComponentChanged();
			}
		}

		/// <summary>
		/// The width of the UltraWebGrid.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Layout")]
		[LocalizedDescription("LD_UltraWebGrid_P_Width")]
		public override Unit Width
		{
			get 
			{
				return lo.FrameStyle.Width;
			}
			set 
			{
				if (lo != null)
					lo.FrameStyle.Width = value;
				if ((this.Site != null) && (this.Site.DesignMode))
					RaiseComponentChanged();
			}
		}
		#endregion Public properties

		#region Internal properties
		[DefaultValue(false)]		
		[NotifyParentProperty(true)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool DropDownCombo
		{ 
			get { return dropDownCombo; }
			set { dropDownCombo = value; }
		}

		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]		
		[NotifyParentProperty(true)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public StringBuilder RenderedPostJavaScript 
		{ 
			get { return renderedPostJavaScript; }
			set { renderedPostJavaScript = value; }
		}
		#endregion Internal properties
	}
}
