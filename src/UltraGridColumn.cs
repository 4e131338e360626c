using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Represents a column in the grid.
	/// </summary>
	public class UltraGridColumn : KeyedObjectBase, Infragistics.WebUI.CalcEngine.IFormulaProvider, IStateManager
	{
        private static string	BR	=	"<BR/>";
        internal const int COLUMN_NOT_FOUND = -1;

        private System.Web.UI.StateBag backupCopy	= null;

		internal	System.ComponentModel.PropertyDescriptor	propertyDescriptor  =	null;      

		#region Private fields & objects

		private bool						_isTrackingViewState	= false;
		private StateBag					_viewState				= null;

		internal	bool					isInitialized			= false;
		private		string					deferredFormula			= null;
		
		internal	GridItemStyle			cellButtonStyle			= null;
		private		ValueList				valueList				= null;
		private		GridItemStyle			cellStyle				= null;
		private		GridItemStyle			cellStyleMerged			= null;
		private		GridItemStyle			selectedCellStyle		= null;
		private		GridItemStyle			selectedCellStyleMerged	= null;
		private		ValidatorItemsCollection validators				= null;

		// control that provides editor
		internal Infragistics.WebUI.Shared.IProvidesEmbeddableEditor editorControl = null;

		private		ColumnHeader			header					= null;      
		private		ColumnFooter			footer					= null;

		private		object					formulaErrorValue		= null;
		private		Infragistics.WebUI.UltraWebGrid.UltraCalc.ColumnReference calcReference = null;
		private		int						groupByHierarchyVersion	= 0;
		private		Infragistics.WebUI.UltraWebGrid.UltraCalc.FormulaHolder formulaHolder = null;
		private		GridItemStyle			formulaErrorStyle		= null;
		private		GridItemStyle			formulaErrorStyleMerged	= null;

		private static System.Collections.Hashtable dataTypeIndexes = null;

		#endregion																

		#region Constructors

		/// <summary>
		/// Initializes a new 
		/// <B>UltraGridColumn</B>
		/// instance. 
		/// </summary>
		public UltraGridColumn()
		{

		}
		
		/// <summary>
		/// Initializes a new <see cref="UltraGridColumn"/> with the specified values.
		/// </summary>
		/// <param name="bTrackViewState">Indicates whether viewstate should be tracked.</param>
		public UltraGridColumn (bool bTrackViewState)
		{
			if (bTrackViewState)
				this.TrackViewState ();
			this.isInitialized = true;
		}

		/// <summary>
		/// Initializes a new UltraGridColumn with the given key, headerText, ColType, and DefaultValue
		/// </summary>
		/// <param name="key"></param>
		/// <param name="columnHeaderText"></param>
		/// <param name="colType"></param>
		/// <param name="defaultValue"></param>
		public UltraGridColumn(String key, String columnHeaderText, ColumnType colType, Object defaultValue)
		{
			this.Key = key;
			this.HeaderText = columnHeaderText;
			this.Type = colType;
			this.DefaultValue = defaultValue;
			this.isInitialized = true;
		}
		#endregion

		#region Public Properties (in alphabetical order)
		
        /// <summary>
		/// Returns or sets Key for the UltraGridColumn object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Each column has a unique column key used to identify it in the <b>UltraGridColumns</b>
		/// collection.
		/// If not specified, <b>UltraWebGrid</b> will automatically generate a unique key for the column.</p>
		/// </remarks>
		[DefaultValue(null), NotifyParentProperty(true), LocalizedCategory("LC_Data")]
        public override string Key
		{
            get { object o = this.ViewState["Key"]; if (o != null) return (String)o; else return ""; }
            set { this.ViewState["Key"] = value; }
		}

		private UltraGridLayout Layout
		{
			get
			{
				UltraGridBand band = this.Band;
				if (band == null)
				{
					return null;
				}
				return band.Layout;
			}
		}

		/// <summary>
		/// Returns or sets a boolean flag indicating whether column is bound to data.
		/// </summary>
		/// <remarks>
		/// <p class="body">This flag is indicator that column has been bound to data. 
		/// <b>IsBound</b> set to true <b>UltraWebGrid</b> treats
		/// these column with more sensitivity.</p>
		/// </remarks>
		[DefaultValue(false)]
		[LocalizedCategory("LC_Data")]
		public bool IsBound
		{
			get
			{
				object barray = this.ViewState["IsBound"];
                return barray != null && (bool)barray;
			}
			
			set
			{
				this.ViewState["IsBound"] = value;
			}
		}

        internal System.Type internalDataType
        {
            get
            {
                object val1 = this.ViewState["DataType"];
                if ( val1 == null)
					return System.Type.GetType("System.String");
				return System.Type.GetType((string)val1);                
            }
            set
            {
				string strType = "System.String";
				if ( this.ViewState["DataType"] != null)
					strType = (string)this.ViewState["DataType"];

				if ( value.ToString() != strType )
					this.ViewState["DataType"] = value.ToString();
            }
        }

		/// <summary>
		/// Returns or sets the type of data in the column.
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies the .Net data type of values in the column. <b>DataType</b> is set 
		/// automatically when the grid has been initialized with data.
		/// <b>UltraWebGrid</b> adjusts different settings including cell multiline display for
		/// these settings. For example, if column contains values of type "System.Boolean" then 
		/// <b>Checkbox</b> editor is automatically provided by <b>UltraWebGrid</b>.</p>
		/// </remarks>
		[DefaultValue("System.String"), LocalizedCategory("LC_Data"), LocalizedDescription("LD_UltraGridColumn_M_DataType"), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.UltraWebGrid.Design.DataTypeEditor), typeof(UITypeEditor))]
		public string DataType
		{
			get
			{
				object val1 = this.ViewState["DataType"];
                if (val1 != null) return (string)val1;
                return "System.String";
			}
			set
			{
				this.ViewState["DataType"] = value;
			}
		}
		
		/// <summary>
		/// Returns or sets a user-defined object associated with the column.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set the Tag property to an object containing any user data that you want to
		/// associate with the grid. You can set <b>UltraWebGrid</b> Tag property to a single value or
		/// to a reference to a n object.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
		/// Returns or sets a reference to the UltraGridBand holding this column.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property indicates the parent band to which this column belongs.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGridBand Band
		{
			get
			{
				if (this.PrimaryCollection != null)
				{
					return ((ColumnsCollection)this.PrimaryCollection).Band;
				}
				return null;
			}
		}
		
		/// <summary>
		/// If set to <b>Yes</b> causes the <b>UltraWebGrid</b> to render the contents of 
		/// the cell as multiline in all rows where the column is visible. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Cell multiline resolved to no or never for this column if there is group by applied to this column.</p>
		/// </remarks>
		[NotifyParentProperty(true), LocalizedCategory("LC_Behavior"), DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.CellMultiline), "NotSet"), LocalizedDescription("LD_UltraGridColumn_P_CellMultiline")]
		public CellMultiline CellMultiline
		{
			get
			{
				object enumVal = this.ViewState["CellMultiline"];
                if (enumVal != null) return (CellMultiline)enumVal;
                return CellMultiline.NotSet;
			}
			set
			{
				this.ViewState["CellMultiline"] = value;
			}
		}

		/// <summary>
		/// Allow group by for the particular column. If set to NotSet value will be resolved on band level,
		/// ig the same NotSet and on layout level value 'Yes' will be used.
		/// </summary>
		[NotifyParentProperty(true), LocalizedCategory("LC_Behavior"), DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.AllowGroupBy), "Yes"), LocalizedDescription("LD_UltraGridColumn_P_AllowGroupBy")]
		public AllowGroupBy AllowGroupBy
		{
			get
			{
				object enumVal = this.ViewState["AllowGroupBy"];
                if (enumVal != null) return (AllowGroupBy)enumVal;
                return Infragistics.WebUI.UltraWebGrid.AllowGroupBy.Yes;
			}
			set
			{
				this.ViewState["AllowGroupBy"] = value;
			}
		}
		
		/// <summary>
		/// This property is used mostly at design-time when user adds new row. 
		/// </summary>
		/// <remarks>
		/// When user adds a new row via the user interface it is automatically 
		/// assigned the default value. When row added programmatically, the default
		/// value doesn't really matter.
		/// </remarks>
		[NotifyParentProperty(true), LocalizedDescription("LD_UltraGridColumn_P_DefaultValue"), LocalizedCategory("LC_Behavior"), DefaultValue(null)]
		public object DefaultValue
		{
			get
			{
                return this.ViewState["DefaultValue"];
			}
			set
			{
			    this.ViewState["DefaultValue"] = value;
			}
		}

		/// <summary>
		/// Returns or sets a boolean value indicating whether the grid columns can be resized.
		/// </summary>
		/// <remarks>
		/// If set to NotSet, the setting of the parent object of this column is used. 
		/// For example, if this property is NotSet, then the value of the '[band].AllowColSizing'
		/// property is used. If that property is also NotSet, then the
		/// value of the [layout].AllowColSizingDefault property is used. AllowResize can be set
		/// to the following values:
		///		<b>Free</b><br/>
		///		<b>Fixed</b><br/>
		///		<b>NotSet</b><br/>
		/// </remarks>
		[NotifyParentProperty(true), DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.AllowSizing), "NotSet"), LocalizedDescription("LD_UltraGridColumn_P_AllowResize"), LocalizedCategory("LC_Behavior")]
		public AllowSizing AllowResize
		{
			get
			{
				object sizeVal = this.ViewState["AllowResize"];
				if (sizeVal != null)
				{
					return (AllowSizing)sizeVal;
				}
				return AllowSizing.NotSet;
			}
			set
			{
				this.ViewState["AllowResize"] = value;
			}
		}

		/// <summary>
		/// Returns whether columns can be resized or not.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public AllowSizing AllowResizeResolved
		{
			get
			{
				if (this.AllowResize != AllowSizing.NotSet)
				{
					return this.AllowResize;
				}
				if (this.Band.AllowColSizing != AllowSizing.NotSet)
				{
					return this.Band.AllowColSizing;
				}
				return this.Band.Layout.AllowColSizingDefault;
			}
		}

		/// <summary>
		/// Returns or sets the action to be taken when the user clicks on the header with the mouse
		/// </summary>
		/// <remarks>
		/// <p class="body">Sets the action to occur when the user clicks on the header. The behavior
		/// corresponding to any action enumerated in the <B>HeaderClickAction</B> 
		/// enumeration is implemented by <b>UltraWebGrid</b>. For example, 
		/// sorting on the appropriate column will occur if <B>SortSingle</B>
		/// is specified. </p>
		/// </remarks>
		[Browsable(false), NotifyParentProperty(true), LocalizedCategory("LC_Behavior"), DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.HeaderClickAction), "NotSet"), EditorBrowsable(EditorBrowsableState.Never), LocalizedDescription("LD_UltraGridColumn_P_HeaderClickAction")]
		public HeaderClickAction HeaderClickAction
		{
			get
			{
				return this.Header.ClickAction;
			}
			set
			{
				this.Header.ClickAction = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HeaderClickAction HeaderClickActionResolved
		{
			get
			{
				return this.Header.ClickActionResolved;                
			}
		}

		/// <summary>
		/// Determines whether text in column will be displayed in lower case, upper
		/// case or unchanged.
		/// </summary>
		[NotifyParentProperty(true), LocalizedCategory("LC_Behavior"), DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.Case), "Unchanged"), LocalizedDescription("LD_UltraGridColumn_P_Case")]
		public Case Case
		{
			get
			{
				object caseVal = this.ViewState["Case"];
                if (caseVal != null) return (Case)caseVal;
                return Case.Unchanged;
			}
			set
			{
				this.ViewState["Case"] = value;
			}
		}

		/// <summary>
		/// Returns or sets the ColumnType for a UltraGridColumn.
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies the editor to be used when the user clicks on a cell to edit its value.
		/// The behavior corresponding to any editor enumerated in the <B>ColumnType</B> 
		/// enumeration is implemented by <b>UltraWebGrid</b>. For example, clicking on a
		/// cell in a column whose ColumnType is <b>CheckBox</b> will toggle the checkbox
		/// state. If set to <b>NotSet</b> <b>UltraWebGrid</b> adjusts the editor according to
		/// the <b>DataType</b> value. For example, for 'System.Int32' 
		/// integer editor is used.</p>
		/// <p class="body">Setting columnType to dropdown, dropdownlist or dropdowncalendar auto
		/// creates a new ValueList object that contains the list of string values to be used for this column 
		/// if setting any type that support a value list besides datavaluerange.</p>
		/// </remarks>
		[NotifyParentProperty(true), DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.ColumnType), "NotSet"), LocalizedDescription("LD_UltraGridColumn_P_Type"), LocalizedCategory("LC_Behavior")]
		public ColumnType Type
		{
			get
			{
				object caseVal = this.ViewState["ColumnType"];
                if (caseVal != null) return (ColumnType)caseVal;
				return ColumnType.NotSet;
			}
			set
			{
				// if .Type is set after binding while the ValueList hosts a combo,
				// the column has to stay Custom.
				if (this.HasValueList && this.ValueList.WebCombo != null && value != ColumnType.Custom)
				{
					this.ViewState["ColumnType"] = ColumnType.Custom;
                    return;
				}
				this.ViewState["ColumnType"] = value;
			}
		}
		
		/// <summary>
		/// Returns or sets the name of the column in the underlying DataSource.
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies the base column name of the underlying DataSource bound to <b>UltraWebGrid</b>, usually
		/// via a <b>DataSource</b>.</p>
		/// </remarks>
		[DefaultValue(null), NotifyParentProperty(true), LocalizedDescription("LD_UltraGridColumn_P_BaseColumnName"), LocalizedCategory("LC_Data")]
		public string BaseColumnName
		{
			get
			{
                object obj = this.ViewState["BaseColumnName"];
                if (obj != null) return (String)obj;
                return "";
			}
			set
			{
				this.ViewState["BaseColumnName"] = value;
			}
		}

		/// <summary>
		/// Returns or sets the maximum number of characters displayed in a cell of a column. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies the maximum number of characters allowed in a cell of this column.
		/// The <B>FieldLen</B> is useful in editing stock quotes, for example. You can set the <b>FieldLen</b> property
		/// to 4 and then the grid will control entry of non-conforming ticker symbols. For example, if you
		/// enter 'INTC' it will be accepted as valid ticker symbol. However, if you decide to change the name
		/// to 'Integrated Circuit Co' then only 'Inte' will be accepted since 
		/// <b>UltraWebGrid</B> will clip the rest of the text.</p>
		/// </remarks>
		[NotifyParentProperty(true), LocalizedDescription("LD_UltraGridColumn_P_FieldLen"), DefaultValue(0), LocalizedCategory("LC_Data")]
		public int FieldLen
		{
			get
			{
				object lenVal = this.ViewState["FieldLen"];
				if (lenVal != null)
					return (int)lenVal;
				return 0;
			}
			set
			{
				this.ViewState["FieldLen"] = value;
			}
		}

		/// <summary>
		/// Get/set the GridItemStyle (generic Infragistics style class) for the footer.
		/// </summary>
		[NotifyParentProperty(true), LocalizedCategory("LC_Headers and Footers"), DefaultValue(null), Browsable(false), Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)), PersistenceMode(PersistenceMode.InnerProperty), EditorBrowsable(EditorBrowsableState.Never)]
		public GridItemStyle FooterStyle
		{
			get
			{
				return this.Footer.Style;
			}
			set
			{
				this.Footer.Style = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle FooterStyleMerged
		{
			get
			{
				return this.Footer.StyleMerged;
			}
			set
			{
				this.Footer.StyleMerged = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public bool HasFooterStyle
		{
			get
			{
				return this.Footer.HasStyle;
			}
		}
        
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GridItemStyle FooterStyleResolved
		{
			get
			{
				if (this.HasFooterStyle)
					return this.FooterStyle;
				else if (this.Band.HasFooterStyle)
					return this.Band.FooterStyle; 
				else
					return this.Band.Layout.FooterStyleDefault;
			}
		}

		/// <summary>
		/// The text displayed in the column's footer. 
		/// </summary>
		/// <remarks>
		/// If 'FooterTotal' property is set to a non-default value
		///			property is ignored.
		/// </remarks> 
		[LocalizedDescription("LD_UltraGridColumn_P_FooterText"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), NotifyParentProperty(true), DefaultValue(null), LocalizedCategory("LC_Headers and Footers")]
		public string FooterText
		{
			get
			{
				return this.Footer.Caption;
			}
			set
			{
				this.Footer.Caption = value;
			}
		}

		/// <summary>
		/// Sets the summary for a column.
		/// </summary>
		/// <remarks>
		/// SummaryInfo property is ignored in this version
		/// Grid supports only 'Text'
		/// </remarks>
		[Browsable(false), LocalizedCategory("LC_Headers and Footers"), LocalizedDescription("LD_UltraGridColumn_P_FooterTotal"), EditorBrowsable(EditorBrowsableState.Never), NotifyParentProperty(true), DefaultValue(SummaryInfo.Text)]
		public SummaryInfo FooterTotal
		{
			get
			{
                return this.Footer.Total;
			}
			set
			{
				this.Footer.Total = value;
			}
		}
		
		/// <summary>
		/// Determines whether the cell button is displayed always (<B>Always</B>), when the user positions the mouse pointer over
		/// (<B>OnMouseEnter</B>),  when the cell is active and in edit mode (<B>OnCellActivate</B>), or when the row is
		/// active (<B>OnRowActivate</B>).
		/// </summary>
		/// <remarks>This property is specific to a column. The <b>Layout`CellButtonDisplay</b> property takes precedence;
		/// when it is set to a value other than <b>NotSet</b> it controls
		/// when the cell button appears for all cells in the grid.
		/// When the grid is in design mode this property is set to <b>OnMouseEnter</b> by default.
		/// and should be set to NotSet to avoid overriding the layout's settings.	</remarks> 
		[NotifyParentProperty(true), LocalizedDescription("LD_UltraGridColumn_P_CellButtonDisplay"), LocalizedCategory("LC_Behavior"), DefaultValue(Infragistics.WebUI.UltraWebGrid.CellButtonDisplay.OnMouseEnter)]
		public CellButtonDisplay CellButtonDisplay
		{
			get
			{
				object cbBdsp = this.ViewState["CellButtonDisplay"];
				if (cbBdsp != null)
				{
					return (CellButtonDisplay)cbBdsp;
				}
				return CellButtonDisplay.OnMouseEnter;
			}
			set
			{
				this.ViewState["CellButtonDisplay"] = value;
			}
		}

		/// <summary>
		/// Get/set the GridItemStyle (generic Infragistics style class) for the 'drop down list'
		/// editor button for cells where the ColumnType is CompleteDropDown or DropDownList.
		/// </summary>
		/// <remarks>
		/// Currently the only property/ Style attribute of a Cell Button  which is supported (used) is the
		/// backimage property ( or backgroundimage if is no backimage has been set). Setting the backimage property 
		/// to an image that is counted as an arrow is highly recommended. This arrow will than be displayed as the
		/// cell button instead of the default 4x4 dashed button. This is done with the createarrow such as described
		/// at http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dnarrows/html/arrows_in_web_pages.asp.
		/// </remarks> 
		[DefaultValue(""), LocalizedCategory("LC_Appearance"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public GridItemStyle CellButtonStyle
		{
			get
			{
				if (this.cellButtonStyle == null)
				{
					this.cellButtonStyle = new GridItemStyle(this.IsTrackingViewState);
				}
				return this.cellButtonStyle;
			}
			set
			{
				this.cellButtonStyle = value;
			}
		}


		/// <summary>
		/// Get/set the GridItemStyle (generic Infragistics style class) for the header.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <B>HeaderStyle</B> object allows you to specify style attributes, 
		/// such as background color for 'unsorted' state, that will be applied to all 
		/// column headers.</p>
		/// </remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), NotifyParentProperty(true), LocalizedCategory("LC_Headers and Footers"), PersistenceMode(PersistenceMode.InnerProperty), Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)), DefaultValue(null)]
		public GridItemStyle HeaderStyle
		{
			get
			{
				return this.Header.Style;
			}
			set
			{
				this.Header.Style = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle HeaderStyleMerged
		{
			get
			{
				return this.Header.StyleMerged;
			}
			set
			{
				this.Header.StyleMerged = value;
			}
		}

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), LocalizedCategory("LC_Appearance"), Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)), DefaultValue(null), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public GridItemStyle SelectedHeaderStyle
		{
			get
			{
				return this.Header.SelectedStyle;
			}
			set
			{
				this.Header.SelectedStyle = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle SelectedHeaderStyleMerged
		{
			get
			{
				return this.Header.SelectedStyleMerged;
			}
			set
			{
				this.Header.SelectedStyleMerged = value;
			}
		}
		
		/// <summary>
		/// The actual text string you see when a column's caption is displayed.
		/// </summary>
		[LocalizedDescription("LD_UltraGridColumn_P_HeaderText"), LocalizedCategory("LC_Headers and Footers"), DefaultValue(null), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), NotifyParentProperty(true)]
		public string HeaderText
		{
			get
			{
				return this.Header.Caption;
			}
			set
			{
				this.Header.Caption = value;
			}
		}

		/// <summary>
		/// Returns or sets a value indicating whether a column is displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>Hidden</b> is a boolean value indicating if the column
		/// is visible or hidden. Use the <b>Hidden</b> property to control displaying
		/// of a column when <B>ActivateAllowed</B> is not set to <b>No</b>.
		/// Hiding a column removes the group by applied to it.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraGridColumn_P_Hidden"), NotifyParentProperty(true), LocalizedCategory("LC_Behavior"), DefaultValue(false)]
		public bool Hidden
		{
			get
			{
				object havis = this.ViewState["Hidden"];
				return havis != null && (bool)havis;
			}
			set
			{
				this.ViewState["Hidden"] = value;
				if (value)
				{
					if (this.IsGroupByColumn)
					{
						this.IsGroupByColumn = false;
					}
				}
			}
		}

		/// <summary>
		/// Prevents rendering the column in the grid on client side.
		/// </summary>
		/// <remarks>Use this property when you need to exclude column from rendering in browser.
		/// Even in case if row editing is failed column will not appear in browser.
		/// This property is useful when you need to update a row in database and
		/// don't want to expose the information for security reasons.</remarks>
		[LocalizedCategory("LC_Behavior"), NotifyParentProperty(true), LocalizedDescription("LD_UltraGridColumn_P_ServerOnly"), DefaultValue(false)]
		public bool ServerOnly
		{
			get
			{
				object havis = this.ViewState["ServerOnly"];
				return havis != null && (bool)havis;
			}
			set
			{
				this.ViewState["ServerOnly"] = value;
			}
		}

		/// <summary>
		/// Contains index of the column in the column collection
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int Index
		{
            get
            {
                if ( this.PrimaryCollection == null)
                    return -1;
				ColumnsCollection ctrl = (ColumnsCollection)this.PrimaryCollection;
                
                int ndx = ctrl.IndexOf(this);
                return ndx;
            }
		}

        internal void setPrimaryCollection(ColumnsCollection cols)
        {
            this.PrimaryCollection = cols;
            if (cols.IsInitialized)            
                this.OnInit();            
        }

        internal bool IsGroupByColumnInternal
        {
            set
            {
                this.ViewState["IsGroupByColumn"] = value;
            }
        }
      
		/// <summary>
		/// Indicates whether this column has been grouped by with the PropertyChanged method.
		/// </summary>
		/// <remarks>This property works only in outlook view.</remarks>
		[Browsable(false), LocalizedDescription("LD_UltraGridColumn_P_IsGroupByColumn"), NotifyParentProperty(true), DefaultValue(false)]
		public bool IsGroupByColumn
		{
            get
            {
                object val = this.ViewState["IsGroupByColumn"];                
                return val != null && (bool)val;
            }
			set
			{
                object val = this.ViewState["IsGroupByColumn"];

                if ( val != null && (bool)val == value)
                    return;

				if ( this.Band == null || this.Band.Layout == null )
					return;

				if ( this.Band.Layout.ViewType != ViewType.OutlookGroupBy )
					return;

                if (value)
                {
					if (this.AllowGroupBy != AllowGroupBy.Yes)
						return; 
					if ( this.Band.SortedColumns.Contains(this) )
						this.Band.SortedColumns.Remove(this);
					int j = 0 ,jm=this.Band.SortedColumns.Count;
					for ( ; j < jm ; j++)
						if (! this.Band.SortedColumns[j].IsGroupByColumn )
							break;


					this.Band.SortedColumns.Insert(j, this);
					this.setPrimaryCollection(this.Band.Columns);
                    
					if ( this.SortIndicator == SortIndicator.None || this.SortIndicator == SortIndicator.Disabled)
						this.SortIndicator = SortIndicator.Ascending;
					this.HeaderClickAction = HeaderClickAction.SortMulti;
                }
                else
                {
					if ( this.Band.SortedColumns.Contains(this) )
					{
						this.Band.Layout.UnRegisterGroupByColumn(this);					
						this.Band.SortedColumns.Remove(this);
						this.SortIndicator = SortIndicator.None;
						this.HeaderClickAction = HeaderClickAction.NotSet;
					}
                }
                this.ViewState["IsGroupByColumn"] = value;
				this.Band.Layout.Grid.needPerformGroupRows = true;
            }
		}

		/// <summary>
		/// Determines the format of the column's data.
		/// </summary>
		[DefaultValue(null), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.UltraWebGrid.MaskEditor), typeof(UITypeEditor)), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraGridColumn_P_Format")]
		public string Format
		{
			get
			{
				object val = this.ViewState["Format"];
				if (val != null) return (String)val;
				return null;
			}
			set
			{
				this.ViewState["Format"] = value;
			}
		}
		
		/// <summary>
		/// Indicates whether a column is selected.
		/// </summary>
		/// <remarks>
		///  <p class="body"><b>Selected </b>is a boolean value indicating whether a column is currently selected. 
		/// You determine if a column is selected either by checking the <b>Selected</b>
		/// flag or by looking at the <B>Selected Columns</B> collection
		/// on the <b>Layout</b> object.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraGridColumn_P_Selected"), LocalizedCategory("LC_Behavior"), DefaultValue(false), Browsable(false), NotifyParentProperty(true)]
		public bool Selected
		{
            get
            {
                return this.Band != null && this.Band.Layout != null && this.Band.Layout.SelectedColumns.Contains(this);
             }
			set
			{ 				
				if (this.Band != null && this.Band.Layout != null)
				{
					if (value)
					{
						Infragistics.WebUI.UltraWebGrid.SelectType selTypeCol = this.Band.SelectTypeCol;
												 
						if (selTypeCol == SelectType.NotSet)
							selTypeCol = this.Band.Layout.SelectTypeColDefault;

						if (selTypeCol == SelectType.NotSet || selTypeCol == SelectType.None)
							return;

						if (selTypeCol == SelectType.Single)
							this.Band.Layout.SelectedColumns.Clear();

						this.Band.Layout.SelectedColumns.Add(this); 
					}
					else
					{
						if ( this.Band.Layout.SelectedColumns.Contains(this) )					
							this.Band.Layout.SelectedColumns.Remove(this);
					}				
				}

			}		  			
		}		
		
		/// <summary>
		/// The action to be taken when the user clicks on a column header with the mouse.
		/// For example, sorting on the appropriate column will occur if <B>SortSingle</B>
		/// is specified. 
		/// </summary>
		[LocalizedCategory("LC_Appearance"), NotifyParentProperty(true), LocalizedDescription("LD_UltraGridColumn_P_SortIndicator"), DefaultValue(typeof(Infragistics.WebUI.UltraWebGrid.SortIndicator), "None")]
		public SortIndicator SortIndicator
		{
			get
			{
				object indVal = this.ViewState["SortIndicator"];
                if (indVal != null)
					return (SortIndicator)indVal;
				return SortIndicator.None;
			}
			set
			{
				this.ViewState["SortIndicator"] = value;
			}
		}

		internal string SortIndicatorHTMLCode
		{
			get
			{
				switch ( this.SortIndicator )
				{
					case Infragistics.WebUI.UltraWebGrid.SortIndicator.Ascending:                        
						return GridRendererBase.concat(new System.Text.StringBuilder(), new string[] {"<img src='",
							this.Band.Layout.ImageUrls.SortAscendingResolved,
							"' border='0'", this.Band.Layout.Section508Compliant ? " alt=''" : "", " width='12' height='12' imgType='sort'>"});
					case Infragistics.WebUI.UltraWebGrid.SortIndicator.Descending:
						return GridRendererBase.concat(new System.Text.StringBuilder(), new string[] {"<img src='",
							this.Band.Layout.ImageUrls.SortDescendingResolved, 
							"' border='0'", this.Band.Layout.Section508Compliant ? " alt=''" : "", " width='12' height='12' imgType='sort'>"});
				}
				return "";
			}
		}

		/// <summary>
		/// Returns or sets the list of choices for the user in a dropdown list, dropdown calendar, and dropdown.
		/// </summary>
		[NotifyParentProperty(true), LocalizedCategory("LC_Data"), TypeConverter(typeof(ExpandableObjectConverter)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public ValueList ValueList
		{
			get
			{
				if ( this.valueList == null )
				{
					this.valueList = new ValueList(this.IsTrackingViewState);
					this.valueList.Column = this;
				}

                return this.valueList;
			}

			set
			{
				this.valueList = value;
				if (this.IsTrackingViewState && !((IStateManager)this.valueList).IsTrackingViewState)
				{
					((IStateManager)this.valueList).TrackViewState();
				}
				this.valueList.Column = this;
			}
		}

		/// <summary>
		/// Returns true if the valuelist for this column has been initialized
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasValueList
		{
			get
			{
				return this.valueList != null;
			}
		}

		/// <summary>
		/// Sets the string to display for a null cell value
		/// </summary>
		[LocalizedDescription("LD_UltraGridColumn_P_NullText"), LocalizedCategory("LC_Data"), NotifyParentProperty(true), DefaultValue("")]
		public string NullText
		{
			get
			{
                object o = this.ViewState["NullText"];
                if (o != null) return (String)o;
                return "";
			}
			set
			{
				this.ViewState["NullText"] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string NullTextResolved
		{
			get
			{
                string nullText = this.Band.Layout.NullTextDefault;
                if ( this.NullText != null && this.NullText.Length > 0)
                    nullText = this.NullText;
                else if ( this.Band.NullText != null && this.Band.NullText.Length > 0 )
                    nullText = this.Band.NullText;

                return nullText;
			}
		}

		/// <summary>
		/// Width of the column in pixels.
		/// </summary>			
		[DefaultValue(typeof(Unit), ""), LocalizedDescription("LD_UltraGridColumn_P_Width"), LocalizedCategory("LC_Appearance"), NotifyParentProperty(true)]
		public Unit Width
		{
			get
			{
				object ofs = this.ViewState["Width"];
				
				if (ofs != null)
				{
					return (Unit)ofs;
				}
				return Unit.Empty;
			}
			set
			{
				this.ViewState["Width"] = (object)value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Unit WidthResolved
		{
			get
			{
				Unit wdt = this.Band.Layout.ColWidthDefault;
				if ( this.Width != Unit.Empty )
					wdt = this.Width;
				else if ( this.Band.DefaultColWidth != Unit.Empty )
					wdt = this.Band.DefaultColWidth;

				return wdt;
			}
		}
		
		/// <summary>
		/// Get/set the GridItemStyle (generic Infragistics style class) for the cells in this column.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <B>CellStyle</B> property works  similarly to the <b>HeaderStyle</b>.
		/// It allows you to  specify the appearance for all cells in internal column.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance"), PersistenceMode(PersistenceMode.InnerProperty), Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public GridItemStyle CellStyle
		{
			get
			{
				if (this.cellStyle == null)
				{
					this.cellStyle = new GridItemStyle(this.IsTrackingViewState);
				}
				return this.cellStyle;
			}
			set
			{
				this.cellStyle = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		internal GridItemStyle CellStyleMerged
		{
			get
			{
				if ( this.cellStyleMerged == null )
				{
					this.cellStyleMerged = new GridItemStyle();
				
					if ( this.HasCellStyle )
						this.cellStyleMerged.CopyFrom(this.CellStyle);

					if ( this.Band.Layout.MergeStyles )
						this.cellStyleMerged.MergeWith(this.Band.RowStyleMerged);
				}
				return this.cellStyleMerged;
			}
			set
			{
				this.cellStyleMerged = value;
			}
		}

		/// <summary>
		/// Get/set the GridItemStyle (generic Infragistics style class) for a cell that is selected
		/// by user interaction or by setting <B>Cell.Selected</B>.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <B>SelectedCellStyle</B> property is similar to the <B>CellStyle</B> 
		/// property. It allows you to specify the style attributes for a column's cells when 
		/// in the <b>Selected</b> state.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance"), PersistenceMode(PersistenceMode.InnerProperty), Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public GridItemStyle SelectedCellStyle
		{
			get
			{
				if (this.selectedCellStyle == null)
				{
					this.selectedCellStyle = new GridItemStyle(this.IsTrackingViewState);
				}
				return this.selectedCellStyle;
			}
			set
			{
				this.selectedCellStyle = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		internal GridItemStyle SelectedCellStyleMerged
		{
			get
			{
				if ( this.selectedCellStyleMerged == null )
				{
                    this.selectedCellStyleMerged = new GridItemStyle();
					if ( this.HasSelectedCellStyle )
						this.selectedCellStyleMerged.CopyFrom(this.SelectedCellStyle);
					if ( this.Band.Layout.MergeStyles )
						this.selectedCellStyleMerged.MergeWith(this.Band.SelectedRowStyleMerged);
				}
				return this.selectedCellStyleMerged;
			}
			set
			{
				this.selectedCellStyleMerged = value;
			}
		}

		/// <summary>
		/// Determines if a column's cells should NOT be updatable. 
		/// </summary>
		[LocalizedDescription("LD_UltraGridColumn_P_AllowUpdate"), LocalizedCategory("LC_Behavior"), NotifyParentProperty(true), DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowUpdate.NotSet)]
		public AllowUpdate AllowUpdate
		{
			get
			{
				object upd = this.ViewState["AllowUpdate"];
				if (upd != null)
					return (AllowUpdate)upd;
				return AllowUpdate.NotSet;
			}
			set
			{
				if ( this.Band != null && this.Band.Layout != null  )
				{
					if ((this.Band.Layout.ReadOnly == Infragistics.WebUI.UltraWebGrid.ReadOnly.NotSet) ||
						(value != Infragistics.WebUI.UltraWebGrid.AllowUpdate.Yes))
						this.ViewState["AllowUpdate"] = value;
				}
				else
					this.ViewState["AllowUpdate"] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public AllowUpdate AllowUpdateResolved
		{
			get
			{
				if ( this.AllowUpdate != AllowUpdate.NotSet)
                    return this.AllowUpdate;
                return Band.AllowUpdateResolved;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasCellStyle
		{
            get { return this.cellStyle != null; }
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasSelectedCellStyle
		{
            get { return this.selectedCellStyle != null; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool HasHeaderStyle
		{
			get
			{
				return this.Header.HasStyle;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool HasSelectedHeaderStyle
		{
			get
			{
				return this.Header.HasSelectedStyle;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasCellButtonStyle
		{
            get
            {
                return this.cellButtonStyle != null; 
            }
		}

		/// <summary>
		/// Returns a string including the grid id, the bandnumber and the column index-4#_n#_c# used for the unique ident of the column object in the dom.               
		/// </summary>
		internal	string	Id
		{
            get
            { 
                return GridRendererBase.concat(new System.Text.StringBuilder(), new string[] {Band.Layout.Name,(IsGroupByColumn?"cg_":"c_"),Band.Index.ToString(),"_",Index.ToString()});
            }
		}

		/// <summary>
		/// True if you want to merge the cells of the same column if the cell value is the same as the prev. row.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(false), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraGridColumn_P_MergeCells")]
		public bool MergeCells
		{
			get
			{
                object val = this.ViewState["MergeCells"];
                return val != null && (bool)val;
			}
			set
			{
				this.ViewState["MergeCells"] = value;
			}
		}

		/// <summary>
		/// Sets the validators to be applied to the cells of thiss column at the begin of a cell change.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty), DefaultValue(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Editor(typeof(Infragistics.WebUI.UltraWebGrid.ValidatorsEditor), typeof(UITypeEditor)), NotifyParentProperty(true), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraGridColumn_P_Validators")]
		public ValidatorItemsCollection Validators
		{
			get
			{
				if ( this.validators == null )
				{
					this.validators = new ValidatorItemsCollection(this.IsTrackingViewState);
					this.validators.column = this;
				}
				return this.validators;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasValidators
		{
			get
			{
				return this.validators != null;
			}
		}
		
		/// <summary>
		/// Determines whether this column can receive nulls.
		/// </summary>
		/// <remarks>When DataType of a column set to 'System.String' nulls will be converted to 
		/// 'empty string' regardless of what AllowNull is. However if you need to allow setting
		/// 'null' value explicitly associated with the cell - set this property to 'True' and use 
		/// UltraGridCell.Value property to do this. For DataTypes other than 'System.String' nulls
		/// will be allowed. Even through default value for the <b>AllowNull</b> property is 'True'
		/// a column in the grid will be populated with zero values rather than nulls because in fact
		/// DataTypes such as 'System.Int32' will report that the grid contains zeroes rather than nulls. For
		/// example, if you change a value of a cell to empty string - grid will attempt to set the new
		/// value using Convert.ToInt32() conversion and will finally report that the value (null content
		/// and zero value are treated equally) is zero. Exception to this rule is the String datatype -- 
		/// storing &lt;null&gt; value is not allowed and attempt to do this will be interpreted as attempt
		/// to store an empty string.
		/// </remarks>
		[NotifyParentProperty(true), DefaultValue(true), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraGridColumn_P_AllowNull")]
		public bool AllowNull
		{
			get
			{
				object abarr = this.ViewState["AllowNull"];
				return abarr == null || (bool)abarr;
			}
			set
			{
				this.ViewState["AllowNull"] = value;
			}
		}

		/// <summary>
		/// Specifies whether or not content of the column should be htmlencoded/htmldecoded
		/// before content is being rendered/parsed.
		/// If set to 'false', then content of a cell will be sent to client in the same form as it will
		/// be obtained from the binded data source.
		/// If set to 'true', then content will be encoded (HTMLEncode) will be used for all operations with the cells
		/// of this column. (for example, 'New &amp;' will be sent as 'New&amp;amp'), that at the end cause the content
		/// to be displayed in the browser "as-is", without loosing characters that might be used in 
		/// for special html entities (like &amp;), because the content will be encoded at the end anyway.
		/// 
		/// IMPORTANT: setting this flag to 'TRUE' might cause nulls to be displayed in the cells even with 'AllowNull'
		/// set to 'False'. Also activating cells with nulls might not be possible on the client.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(false), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraGridColumn_P_HTMLEncodeContent")]
		public bool HTMLEncodeContent
		{
			get
			{
				object abarr = this.ViewState["HTMLEncodeContent"];
				return abarr != null && (bool)abarr;
            }
			set
			{
				this.ViewState["HTMLEncodeContent"] = value;
			}
		}

		/// <summary>
		/// Sets the ID of the control that hosts a cell in edit mode.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property can be set a user control object. This control should implement the <b>IProvidesEmbeddableEditor</b>
		/// interface. It can be in the same or in a different layout than the <b>UltraWebGrid</b>.
		/// The editor control will not work if it is located in the same layout as the grid and
		/// the grid is inside the same form which contains the content controls of the page.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_UltraGridColumn_P_EditorControlID"), DefaultValue(null), LocalizedCategory("LC_Behavior"), NotifyParentProperty(true), Editor(typeof(Infragistics.WebUI.UltraWebGrid.Design.ColumnControlIDEditor), typeof(UITypeEditor))]
		public string EditorControlID
		{
			get
			{
                object oid = this.ViewState["EditorControlID"];                
                String s = oid == null ? null : (string)oid;

                if (this.editorControl == null && 
					s != null && s.Length > 0 && this.Band != null)
                {
					
                    Control leditc = RenderDHTMLGrid.FindControlNearGrid(this.Band.Layout.Grid, s);
					Infragistics.WebUI.Shared.IProvidesEmbeddableEditor provEditor = leditc as Infragistics.WebUI.Shared.IProvidesEmbeddableEditor;

					if (provEditor != null && provEditor.CanEditType(System.Type.GetType(this.DataType))) 
					{
						this.editorControl = provEditor;
					}
                }

                return s;            
			}
			set
			{
                this.ViewState["EditorControlID"] = value;
                
                if (value != null && value.Length > 0 && this.Band != null)
                {
                    Control lencontrol = RenderDHTMLGrid.FindControlNearGrid(this.Band.Layout.Grid, value);
					if (lencontrol == null)
					{
						lencontrol = this.Band.Layout.Grid.Page.FindControl(value);
						if (lencontrol != null)
						{
							lencontrol = RenderDHTMLGrid.FindControlNearGrid(this.Band.Layout.Grid, lencontrol.ID);
							if (lencontrol != null)
							{
								value = lencontrol.ID;
								this.ViewState["EditorControlID"] = value;
							}
						}
					}
			
					if (lencontrol != null && lencontrol is Infragistics.WebUI.Shared.IProvidesEmbeddableEditor &&
						((Infragistics.WebUI.Shared.IProvidesEmbeddableEditor)lencontrol).CanEditType(System.Type.GetType(this.DataType)))
					{
						this.editorControl = (Infragistics.WebUI.Shared.IProvidesEmbeddableEditor)lencontrol;
						if (lencontrol.Controls != null && lencontrol.Controls.Count > 0 &&
							lencontrol.Controls[0] is UltraWebGrid &&
							this.ValueList.WebCombo != lencontrol)
						{
							this.ValueList.WebCombo = (WebControl)lencontrol;
						}
						this.EditorClientID = this.editorControl.EditorClientID;
						((WebControl)lencontrol).Style.Add("display", "none");
					}
					else
					{
						this.editorControl = null;
					}
                }
				else
				{
					this.editorControl = null;
					if (this.HasValueList && this.ValueList.WebCombo != null)
					{
						this.ValueList.WebCombo = null;
					}
				}
			}
		}

		internal String EditorClientID
		{
			get
			{
				object oecid = this.ViewState["EditorClientID"];                
				if (oecid != null)
					return (String) oecid;
				return null;		
			}
			set
			{
                this.ViewState["EditorClientID"] = value;
            }
		}

		/// <summary>
		/// If set to true the color of a link is changed to indicate that the user has visited it.
		/// </summary>
		/// <remarks>
		/// <p class="body">ChangeLinksColor is a boolean value indicating whether the grid changes the color of a link
		/// to indicate that the user has already visited the hyperlink. <b>ChangeLinksColor</b> is <b>false</b> by default.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraGridColumn_P_ChangeLinksColor"), LocalizedCategory("LC_Appearance"), NotifyParentProperty(true), DefaultValue(false)]
		public bool ChangeLinksColor
		{
			get
			{
                object val = this.ViewState["ChangeLinksColor"];
                return val != null && (bool)val;
			}
			set
			{
				this.ViewState["ChangeLinksColor"] = value;
			}
		}

		/// <summary>
		/// Returns or sets the header object associated with the column object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The grid allows you to customize the appearance of headers using the <b>ColumnHeader</b> object,
		/// which is the appearance object for headers.</p>
		/// </remarks>
		[PersistenceMode(PersistenceMode.InnerProperty), NotifyParentProperty(true), DefaultValue(null), LocalizedCategory("LC_Headers and Footers")]
		public ColumnHeader Header
		{
			get
			{
				if ( this.header == null )
                    this.header = new ColumnHeader();
				if ( this.header.Column == null )
					this.header.SetColumn(this);
				return this.header;
			}
			set
			{
				this.header = value;
			}
		}

		[NotifyParentProperty(true), LocalizedCategory("LC_Headers and Footers"), PersistenceMode(PersistenceMode.InnerProperty), DefaultValue(null)]
		public ColumnFooter Footer
		{
			get
			{
				if ( this.footer == null )
					this.footer = new ColumnFooter();
                if ( this.footer.Column == null || this.footer.PrimaryCollection == null )
					this.footer.SetColumn(this);
				return this.footer;
			}
			set
			{
				this.footer = value;
			}

		}

		/// <summary>
		/// Indicates whether the header was initialized.
		/// </summary>
		/// <remarks>This property is set to 'true' after <i>Header</i> property 
		/// has been accessed the first time.</remarks>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHeader
		{
			get
			{
                return this.header != null;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasFooter
		{
            get
            {
                return this.footer != null;
            }
		}

		#endregion // Public Properties

		#region Public Methods (in alphabetical order)

		/// <summary>
		/// Returns the header text of the column, or a generic caption with its index when no header text is set.
		/// </summary>
		public override string ToString()
		{
			if (this.HeaderText == null || this.HeaderText.Length == 0)
			{
				string index = this.Index.ToString();
				return SR.GetString("Column") + " (" + index + ")";
			}
			return this.HeaderText;
		}

        /// <summary>
        /// Clears the ViewState, resets all child objects.
        /// </summary>
		public void Reset()
		{
			this._viewState = null;            
            this.cellButtonStyle = null;
			this.cellStyle = null;
            this.Header.Reset();
            this.Footer.Reset();
			this.selectedCellStyle = null;
			this.valueList = null;            
		}

		/// <summary>
		/// Provides an ValueType representation of the datatype.
		/// </summary>
		/// <remarks>
		/// <p class="body">DataType is a String property representing the SystemType of the column.
		/// This method provides a value-based representation of the SystemType, which is useful
		/// in comparison operations that are based on the data type.
		/// Prior to using any of the comparison operators, use the
		/// <b>UltraGridColumn.DataTypeInt</b> method to determine
		/// the value type of the column value based on its data type. </p>
		/// </remarks>
		/// <returns>An Integer code identifying the underlying DataType; 8 when the DataType
		/// is not recognized.</returns>
		internal int DataTypeInt()
        {
            if ( dataTypeIndexes == null )
            {
                System.Collections.Hashtable ht = new System.Collections.Hashtable(32, (float)0.5);
                ht.Add("System.SByte", 0);  
                ht.Add("System.Int16", 1);
                ht.Add("System.Int32", 2);
                ht.Add("System.Int64", 3);
                ht.Add("System.Byte", 4);
                ht.Add("System.UInt16", 5);
                ht.Add("System.UInt32", 6);
                ht.Add("System.UInt64", 7);
                ht.Add("System.Single", 8);
                ht.Add("System.Double", 9);
                ht.Add("System.Decimal", 10);
                ht.Add("System.Boolean", 11);
                ht.Add("System.Char", 12);
                ht.Add("System.Object", 13);
                ht.Add("System.DateTime", 14);   
                dataTypeIndexes = ht;
            }
			if ( this.DataType == null )
                return 8;
            string s = this.DataType.ToString();
            object o = s;
            if (s != null && (o = dataTypeIndexes[o]) != null)
				switch (( int)o)
				{
					// sbyte
					case 0 : return 17;
					// short
					case 1:  return 2;
					// int
					case 2:  return 3;
					// long
					case 3:  return 20;
					// byte
					case 4:  return 16;
					// ushort
					case 5:  return 18;
					// uint
					case 6:  return 19;
					// ulong
					case 7:  return 21;
					// float
					case 8:  return 4;
					// double
					case 9:  return 5;
					// decimal
					case 10: return 14;
					// bool
					case 11: return 11;
					// char
					case 12: return 17;
					// object
					case 13: return 12;
					// DateTime
					case 14: return 7;
				}

            return 8;
		}

		/// <summary>
		/// Returns whether a column's cells can be updated by end-users.
		/// </summary>
		/// <remarks>
		/// <p class="body"> Use the <b>IsEditable</b> method to determine if the user
		/// can modify the cells in a column. Whether a cell in a column is user-updatable
		/// depends not only on the value of the <b>AllowUpdate</b> property for the column
		/// but also on the <b>Layout.ReadOnly</b>, <b>Band.Layout.ReadOnly</b>,
		/// <b>Band.AllowUpdate</b>.</p>
		/// <p class="body">The following table shows us the <b>IsEditable</b> method depends
		/// on the <b>AllowUpdate</b> column property:
		/// <list type="bullet">
		///		<item>If the <b>AllowUpdate</b> column property is set to NotSet</item> value,
		///			the <b>Band.AllowUpdate</b> property determines if the 
		///			column's cells can be updated; otherwise, the <b>AllowUpdate</b>
		///			column property determines whether the user can update the column's cells.
		///		<item>If the <b>Band.AllowUpdate</b> property is set to NotSet</item>,
		///			the <b>Band.Layout.ReadOnly</b> property determines if the column cells 
		///			can be updated; otherwise, the <b>Band.AllowUpdate</b>
		///			property determines whether the user can update the cells.
		///		<item>If the <b>Band.Layout.ReadOnly</b> property is set to <b>NotSet</b>,
		///			the <b>Layout.ReadOnly</b> property determines if cells can
		///			be updated; otherwise, the <b>Band.Layout.ReadOnly</b>
		///			property determines whether cells can be updated.
		///		</item>
		/// </list></p>
		/// <p class="body">If the <b>AllowUpdate</b> column property and <b>Band.AllowUpdate</b> are set 
		/// to <b>NotSet</b>, and the <b>Layout.ReadOnly</b> and <b>Band.Layout.ReadOnly</b>
		/// properties are set to <b>NotSet</b> or to <b>No</b> then cells
		/// can be updated.</p>
		/// </remarks>
		/// <returns>Returns <b>true</b> if a column's cells can be updated.</returns>
		public bool IsEditable()
		{
			if (this.AllowUpdate != AllowUpdate.NotSet)
			{
				return this.AllowUpdate == AllowUpdate.Yes;
			}
			else if (this.Band.AllowUpdate != AllowUpdate.NotSet)
			{
				return this.Band.AllowUpdate == AllowUpdate.Yes;
			}
			else
			{
				return this.Band.Layout.AllowUpdateDefault == AllowUpdate.Yes;
			}
		}
	
		/// <summary>
		/// Determines whether a column receives mouse-click events.
		/// </summary>
		/// <remarks>
		/// <p class="body">The HeaderClickAction for a column determines the behavior
		/// that occurs when the user clicks on the column header.</p>
		/// <p class="body">You can call this method to determine if a column can be sorted
		/// or selected.
		/// </p> 
		/// </remarks>
		/// <returns>Returns true if the HeaderClickAction is set to 'Sortsingle', or 'Sortmulti'</returns>
		public bool IsSortable()
		{
			if ( this.Band != null && this.Band.AllowSorting != AllowSorting.NotSet )
                return this.Band.AllowSorting == AllowSorting.Yes && ( this.HeaderClickActionResolved == HeaderClickAction.SortSingle || this.HeaderClickActionResolved == HeaderClickAction.SortMulti);
			else if ( this.Band != null && this.Band.Layout.AllowSortingDefault == AllowSorting.Yes )
                return this.HeaderClickActionResolved == HeaderClickAction.SortSingle || this.HeaderClickActionResolved == HeaderClickAction.SortMulti;
			return false;
		}

		/// <summary>
		/// Determines whether a column is selectable in the grid.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the <b>IsSelectable</b> method to determine if the user can
		/// select the column by clicking on the column header. Whether clicking on the
		/// header selects a column therefore depends not only on the value of the
		/// <b>SelectType</b> property but also on the <b>HeaderClickAction</b> property
		/// for the column and for the band and the layout.</p>
		/// <p class="body">The following table shows us the overall selectability of a column:
		/// <list type="bullet">
		///		<item>If the <b>Band.SelectTypeCol</b> property is set to <b>NotSet</b> or <b>Default</b>,
		///			the <b>Layout.SelectTypeColDefault</b> property determines whether or not
		///			all of the band's columns are selectable; otherwise, the <b>Band.SelectTypeCol</b>
		///			property determines whether or not all columns are selectable.</item>
		///		<item>If the <b>Layout.SelectTypeColDefault</b> property is set to <b>NotSet</b> or <b>Default</b>,
		///			and the <b>Band.SelectTypeCol</b> property is not set to <b>None</b>,
		///			the <b>HeaderClickAction</b> property determines whether the columns are
		///			selectable; otherwise, the <b>Layout.SelectTypeColDefault</b>
		///			property determines whether the columns are selectable.
		/// </list>
		/// </p>
		/// <p class="body">If the <b>Layout.SelectTypeColDefault</b> and <b>Band.SelectTypeCol</b> are set 
		/// to <b>NotSet</b> or to <b>Both</b> or <b>Columns</b>, and the <b>HeaderClickAction</b>
		/// is set to <b>Select</b>, then the column can be selected.</p> 
		/// </remarks>
		/// <returns>Returns true if the <b>SelectTypeCol</b> property is set to <b>Single</b> or 
		/// <b>Extended</b> and
		/// the <b>HeaderClickAction</b> property is set to <b>Select</b>.</returns>
		public bool IsSelectable()
		{
            if ( this.Band != null && this.Band.SelectTypeCol != SelectType.NotSet)
            {
                return (this.Band.SelectTypeCol == SelectType.Single ||
                    this.Band.SelectTypeCol == SelectType.Extended) && this.HeaderClickActionResolved == HeaderClickAction.Select;
            }
            else if ( this.Band != null )
            {
                if (this.Band.Layout.SelectTypeColDefault == SelectType.Single ||
                    this.Band.Layout.SelectTypeColDefault == SelectType.Extended )
                {
                    return this.HeaderClickActionResolved == HeaderClickAction.Select;
                }
            }
			return false;
		}
		#endregion

		#region NonPublic Methods

		/// <summary>
		/// Sets the entire column's appearance.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is useful when you need to clone a column or a group of columns from
		/// one band to another. </p>
		/// </remarks>
		public virtual UltraGridColumn CopyFrom(UltraGridColumn source)
		{
			if (source == this)
			{
				return this;
			}
			this.Key = source.Key;
			this.IsBound = source.IsBound;
			this.propertyDescriptor = source.propertyDescriptor;
			this.DataType = source.DataType;
			this.Tag = source.Tag;
			this.CellMultiline = source.CellMultiline;
			this.AllowGroupBy = source.AllowGroupBy;            
			this.AllowResize = source.AllowResize;
			this.Case = source.Case;
			this.Type = source.Type;            
			this.NullText = source.NullText;
			this.BaseColumnName = source.BaseColumnName;
			this.FieldLen =source.FieldLen;
			this.CellButtonDisplay = source.CellButtonDisplay;
			this.Header.CopyFrom(source.Header);
            this.Footer.CopyFrom(source.Footer);
			if (this.HasCellButtonStyle)
			{
				this.CellButtonStyle.Reset();
			}
			if (source.HasCellButtonStyle)
			{
				this.CellButtonStyle.CopyFrom(source.CellButtonStyle);
			}
			this.Hidden = source.Hidden;
			this.ServerOnly = source.ServerOnly;
			this.Format = source.Format;
			this.SortIndicator = source.SortIndicator;
			if (source.HasValueList)
			{
				this.ValueList.Column = this;
				this.ValueList.CopyFrom(source.ValueList);
			}
			this.Width = source.Width;
			if (this.HasCellStyle)
			{
				this.CellStyle.Reset();
			}
			if (source.HasCellStyle)
			{
				this.CellStyle.CopyFrom(source.CellStyle);
			}
			if (this.HasSelectedCellStyle)
			{
				this.SelectedCellStyle.Reset();
			}
			if (source.HasSelectedCellStyle)
			{
				this.SelectedCellStyle.CopyFrom(source.SelectedCellStyle);
			}
			this.AllowUpdate = source.AllowUpdate;			
			this.MergeCells = source.MergeCells;
			this.AllowNull = source.AllowNull;
			this.HTMLEncodeContent = source.HTMLEncodeContent;
			this.EditorControlID = source.EditorControlID;
			this.ChangeLinksColor = source.ChangeLinksColor;
            if (source.Formula != null && source.Formula.Length > 0)
            {
                this.formulaHolder = null;
                this.Formula = source.Formula;
            }
            if ( source.HasFormulaErrorStyle )
                this.FormulaErrorStyle.CopyFrom(source.FormulaErrorStyle);
            
            this.Validators.Clear();
			
            for (int i = 0; i < source.Validators.Count; i++)
				this.Validators.Add(source.Validators[i]);


            if ( source.IsGroupByColumn )
                this.ViewState["IsGroupByColumn"] =  source.IsGroupByColumn;

			return this;
		}

		/// <summary>
		/// Moves this column to the given known location. 
		/// </summary>
		/// <remarks>
		/// If an updated row is involved its changes will be lost, but followup activity
		///			returns to normal.
		/// </remarks>
		public void Move(int position)
		{
	
			if (position < 0) 
				position = 0;
			if (position >= this.PrimaryCollection.Count)
				position = this.PrimaryCollection.Count - 1;

			if (this.Index == position)
				return;
	
			int oldPosition = this.Index;

			ColumnsCollection columns = (ColumnsCollection)this.PrimaryCollection;

			if ( ((IStateManager)columns).IsTrackingViewState )
				columns.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Move, 0, 0));

            UltraGridRow ActiveRow = (this.Band.Layout.ActiveCell != null && 
                this.Band.Layout.ActiveCell.Column.Index == oldPosition) ? this.Band.Layout.ActiveCell.Row : null;

			columns.RemoveAt(oldPosition, false);
			columns.Insert(position, this, false);

			if ( this.Band.Layout.UseFixedHeaders )
			{
				if ( this.Header.Fixed && this.Index > 0 && this.Band.Columns[this.Index - 1].Header.Fixed == false )
					this.Header.Fixed = false;
				else if ( this.Header.Fixed == false && this.Index < this.Band.Columns.Count - 1 && this.Band.Columns[this.Index + 1].Header.Fixed == true )
					this.Header.Fixed = true;
			}

			UltraGridRowsEnumerator rowsEnum = this.Band.GetRowsEnumerator();
			while (rowsEnum.MoveNext())
			{
				UltraGridRow row = rowsEnum.Current;
				UltraGridCell cell = row.Cells[oldPosition];                

				if ( ((IStateManager)row.Cells).IsTrackingViewState )
					row.Cells.changes.Add(UltraWebGrid.CreateCollectionChangeTriplet((ushort)ObjectCollectionChangeOperationType.Move, 0, 0));

				row.Cells.RemoveAt(oldPosition);                
				row.Cells.Insert(position, cell);                                       
			}
			
			if (ActiveRow != null)
                this.Band.Layout.ActiveCell = ActiveRow.Cells[position];

		}

		/// <summary>
		/// Returns the text representation of the UltraGridColumn in the appropriate 
		/// culture
		/// </summary>
		/// <remarks>
		/// </remarks>
		/// <param name="value">The value to be converted to text.</param>
		/// <returns>The text representation.</returns>
		internal string GetText(Object value)
		{
            return this.GetText(value, System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns the text representation of the UltraGridColumn in the appropriate 
		/// culture
		/// </summary>
		/// <remarks>
		/// </remarks>
		/// <param name="value">The value to be converted to text.</param>
		/// <param name="ci">The culture info to use for culture specific date and
		/// numeric conversions.</param>
		/// <returns>The text representation.</returns>
		internal string GetText(Object value, System.Globalization.CultureInfo ci)
		{
			// First lets see if they have specified a value list
			// and the value has a display text specified
			//
			if (this.ValueList != null)
			{
                // Only get the display text from ValueList if the column type is drop down list
                // or a custom column hosting a combo.
                if ( this.Type == ColumnType.DropDownList || ( this.Type == ColumnType.Custom && this.ValueList.WebCombo != null ) )
                {
                    if (( int)this.ValueList.DisplayStyle == 
                        (int)ValueListDisplayStyle.DataValue ||
					    this.ValueList.DisplayStyle == ValueListDisplayStyle.DisplayText)
					{
						if (this.ValueList.ValueListItems.Count > 0)
						{
							for (int i = 0; i < this.ValueList.ValueListItems.Count; i++)
							{
								if (value != null && value.Equals(this.ValueList.ValueListItems[i].DataValue))
								{
									if (this.ValueList.ValueListItems[i].DisplayText != null &&
										this.ValueList.ValueListItems[i].DisplayText.Length > 0)
										return this.ValueList.ValueListItems[i].DisplayText;
									break;
								}
							}
						} 
					}
				}
			}
			// Otherwise use the culture specific text
			//
			return this.GetCulturedText(value, ci);
		}

		internal string GetCulturedText(Object value, System.Globalization.CultureInfo ci)
		{
			if (value != null)
				switch ( value.GetType().ToString() )
				{
					case "System.DateTime":
						return ((DateTime)value).ToString(ci);
					case "System.Single":
						return ((float)value).ToString(ci);
					case "System.Double":
						return ((double)value).ToString(ci);
					case "System.Decimal":
						return ((decimal)value).ToString(ci);
				}
			if (value != null)
				return value.ToString(); 
			return null;
		}

		internal static string TranslateLineBreaks(string multiText)
		{
			int iDatn = multiText.IndexOf('\n',0);
			int iDatr = multiText.IndexOf('\r',0);
			if ( (iDatn + iDatr) >= -1 )
			{
				StringBuilder mtdat = new StringBuilder(multiText);
				if (iDatn != -1)
				{
					if (iDatr != -1)
					{
						if (iDatn < iDatr)
						{
							mtdat = mtdat.Replace("\n\r", "<br/>", iDatn, mtdat.Length - iDatn);
							mtdat = mtdat.Replace("\r\n", "<br/>", iDatr, mtdat.Length - iDatr);
						}
						else
						{
							mtdat = mtdat.Replace("\r\n", "<br/>", iDatr, mtdat.Length - iDatr);
							mtdat = mtdat.Replace("\n\r", "<br/>", iDatn, mtdat.Length - iDatn);
						}
						mtdat = mtdat.Replace("\n\r", UltraGridColumn.BR, iDatn, mtdat.Length - iDatn);
						mtdat = mtdat.Replace("\r\n", UltraGridColumn.BR, iDatr, mtdat.Length - iDatr);
					}
					mtdat = mtdat.Replace("\n", UltraGridColumn.BR, iDatn, mtdat.Length - iDatn);
				}

				if (iDatr != -1)
				{
					mtdat = mtdat.Replace("\r", UltraGridColumn.BR, iDatr, mtdat.Length - iDatr);
				}

				multiText = mtdat.ToString();
			}
			return multiText;
		}

		/// <summary>
		/// Sortable date string value for rendering dates.
		/// </summary>
		internal string GetSortableDate(object date)
		{
			return date is DateTime ? ((DateTime)date).ToString("u") : date.ToString();
		}

        internal string GetFormattedText(Object value)
        {
            string formattedText = null;

			if (this.Type == ColumnType.Custom && this.editorControl != null 
				&& this.editorControl.CanRenderType(System.Type.GetType(this.DataType)))
				formattedText = this.editorControl.RenderValue(value);

			if (formattedText == null)
				formattedText = this.GetText(value);
			else
				return formattedText;

			if (formattedText == null)
				return null;

			// cell level.
			if (this.Format != null && this.Format.Length > 0 && this.Type != ColumnType.DropDownList)
			{   
				System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
				formattedText = String.Format(ci, 
					GridRendererBase.concat(new System.Text.StringBuilder(), new string[] { "{0:", this.Format, "}" }),
					value);
			}
			else
			{
				if ( this.Case != Infragistics.WebUI.UltraWebGrid.Case.Unchanged ) 
				{
					if ( this.Case == Infragistics.WebUI.UltraWebGrid.Case.Lower )
						formattedText = formattedText.ToLower(System.Globalization.CultureInfo.CurrentCulture);
					else
						formattedText = formattedText.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
				} 
				if (this.FieldLen > 0) 
				{
					formattedText = formattedText.Substring(0,Math.Min(this.FieldLen, formattedText.Length));
				}
			}
			return formattedText;
		}

		/// <summary>
		/// Searches grids cells. Because of the performance we have implemented simple search for "exact" and "starts with". 
		/// Everything is case insensetive. If the requested data was not found function is returning null.
		/// </summary>
		/// <param name="lookingString">Data to search for.</param>
		/// <param name="backward">True if backward search direction</param> 
		///	<param name="findExact">True if seach exact</param> 
		/// <returns>Returns a grid cell which contains the requested data.</returns>
		public UltraGridCell Find(string lookingString, bool backward, bool findExact)
		{
			UltraWebGrid grid = this.Band.Layout.Grid;
			if (lookingString != null)
				grid.lookingString = lookingString.ToLower(System.Globalization.CultureInfo.CurrentCulture);

			if (grid.lookingString == null)
				return null;

			grid.lastSearchedCell = null;
			grid.backwardSearch = backward;
			grid.findExact = findExact;			
			
			UltraGridRow tempRow = null;
			if (!grid.backwardSearch)
			{
				UltraGridRowsEnumerator rowsEnum = this.Band.GetRowsEnumerator();
				rowsEnum.MoveNext();
				tempRow = rowsEnum.Current;

				if (findExact)
				{
					while (tempRow != null && (tempRow.Hidden || tempRow.GetCellValue(this) == null
						|| !tempRow.GetCellValue(this).ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture).Equals(grid.lookingString)))
					{
						rowsEnum.MoveNext();
						tempRow = rowsEnum.Current;
					}
				}
				else
				{
					while (tempRow != null && (tempRow.Hidden || tempRow.GetCellValue(this) == null
						|| !tempRow.GetCellValue(this).ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture).StartsWith(grid.lookingString)))
					{
						rowsEnum.MoveNext();
						tempRow = rowsEnum.Current;
					}
				}
				if  ( tempRow != null )			
					grid.lastSearchedCell = tempRow.Cells[this.Index];
			}
			else
			{
				UltraGridRowsEnumerator rowsEnum = this.Band.GetRowsEnumerator();
				FindRowsBck(rowsEnum);
			}
			return grid.lastSearchedCell;
		}
		
		public UltraGridCell Find(string lookingString, bool backward)
		{
			return Find(lookingString, backward, this.Band.Layout.Grid.findExact);
		}
		
		/// <summary>
		/// Finds the next item in the grid.
		/// </summary>
		/// <param name="lookingString">Requested information.</param>
		public UltraGridCell Find(string lookingString)
		{
			return Find(lookingString, this.Band.Layout.Grid.backwardSearch, this.Band.Layout.Grid.findExact);
		}

		public UltraGridCell Find()
		{
			return Find(this.Band.Layout.Grid.lookingString, this.Band.Layout.Grid.backwardSearch, this.Band.Layout.Grid.findExact);
		}	
		
		/// <summary>
		/// Continues the search from the position it has stopped the last time.
		/// </summary>
		public UltraGridCell FindNext()
		{
			UltraWebGrid grid = this.Band.Layout.Grid;

			if (grid.lastSearchedCell == null || grid.lastSearchedCell.Row.Band != this.Band)
				return Find(grid.lookingString, grid.backwardSearch, grid.findExact);

			if (grid.lookingString == null)
				return null;

			UltraGridRow tempRow = null;
			if (!grid.backwardSearch)
			{
				UltraGridRowsEnumerator rowsEnum = this.Band.GetRowsEnumerator();
				rowsEnum.MoveNext();
				tempRow = rowsEnum.Current;
				while (tempRow != grid.lastSearchedCell.Row)
				{
					rowsEnum.MoveNext();
					tempRow = rowsEnum.Current;
				}
				rowsEnum.MoveNext();
				tempRow = rowsEnum.Current;
				if (grid.findExact)
				{
					while (tempRow != null && (tempRow.Hidden || tempRow.GetCellValue(this) == null
						|| !tempRow.GetCellValue(this).ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture).Equals(grid.lookingString)))
					{
						rowsEnum.MoveNext();
						tempRow = rowsEnum.Current;
					}
				}
				else
				{
					while (tempRow != null && (tempRow.Hidden || tempRow.GetCellValue(this) == null
						|| !tempRow.GetCellValue(this).ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture).StartsWith(grid.lookingString)))
					{
						rowsEnum.MoveNext();
						tempRow = rowsEnum.Current;
					}
				}
				grid.lastSearchedCell = tempRow != null ? tempRow.Cells[this.Index] : null;
			}
			else
			{
				UltraGridRowsEnumerator rowsEnum = this.Band.GetRowsEnumerator();
				FindRowsBck(rowsEnum);
			}
			return grid.lastSearchedCell;
		}
		public UltraGridCell FindNext(string lookingString)
		{
			this.Band.Layout.Grid.lookingString = lookingString != null ? lookingString.ToLower(System.Globalization.CultureInfo.CurrentCulture) : null;
			return FindNext();
		}

		public UltraGridCell FindNext(string lookingString, bool backward)
		{
			this.Band.Layout.Grid.lookingString = lookingString != null ? lookingString.ToLower(System.Globalization.CultureInfo.CurrentCulture) : null;
			this.Band.Layout.Grid.backwardSearch = backward;
			return FindNext();
		}

		public UltraGridCell FindNext(string lookingString, bool backward, bool findExact)
		{
			this.Band.Layout.Grid.lookingString = lookingString != null ? lookingString.ToLower(System.Globalization.CultureInfo.CurrentCulture) : null;
			this.Band.Layout.Grid.backwardSearch = backward;
			this.Band.Layout.Grid.findExact = findExact;
			return FindNext();
		}

		private bool FindRowsBck(UltraGridRowsEnumerator rowsEnum)
		{
			UltraGridRow tempRow = null;
			bool result = false;

			if (this.Band.Layout.Grid.lastSearchedCell == null || this.Band.Layout.Grid.lastSearchedCell.Band != this.Band)
			{
				rowsEnum.MoveNext();
				if (rowsEnum.Current == null)
				{
					this.Band.Layout.Grid.lastSearchedCell = null;
					return false;
				}
				tempRow = rowsEnum.Current;
				result = FindRowsBck(rowsEnum);
			}
			else
			{
				if (rowsEnum.Current != this.Band.Layout.Grid.lastSearchedCell.Row)
				{
					rowsEnum.MoveNext();
					tempRow = rowsEnum.Current;
					if ( rowsEnum.Current != this.Band.Layout.Grid.lastSearchedCell.Row )
						result = FindRowsBck(rowsEnum);
					else
					{
						this.Band.Layout.Grid.lastSearchedCell = null;
						return false;
					}
				}
				else
				{
					this.Band.Layout.Grid.lastSearchedCell = null;
					return false;
				}

			}

			if (!result)
			{
				if (this.Band.Layout.Grid.findExact)
				{
					if (tempRow != null && !tempRow.Hidden && tempRow.GetCellValue(this) != null && tempRow.GetCellValue(this).ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture).Equals(Band.Layout.Grid.lookingString))
					{
						this.Band.Layout.Grid.lastSearchedCell = tempRow.Cells[this.Index];
						return true;
					}
				}
				else
				{
					if (tempRow != null && !tempRow.Hidden && tempRow.GetCellValue(this) != null && tempRow.GetCellValue(this).ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture).StartsWith(Band.Layout.Grid.lookingString))
					{
						this.Band.Layout.Grid.lastSearchedCell = tempRow.Cells[this.Index];
						return true;
					}
				}
				this.Band.Layout.Grid.lastSearchedCell = null;
				return false;
			}
			return result;
		}

		internal string ConvertToBrowserFriendly(string s)
		{
			if ( s == null || !this.HTMLEncodeContent )
				return s;
			return System.Web.HttpUtility.HtmlEncode(s).Replace(" ", "&nbsp;");
		}

		internal string ConvertToBrowserFriendly(string s, bool force)
		{
			if (!force)
				return ConvertToBrowserFriendly(s);
			
			if (s == null)
				return s;
			return System.Web.HttpUtility.HtmlEncode(s).Replace(" ", "&nbsp;");
		}

		internal string ConvertToBrowserFriendly(string s, bool force, bool noSpace)
		{
			if (!force)
				return ConvertToBrowserFriendly(s);
			
			if (s == null)
				return s;

			if ( noSpace )
				return System.Web.HttpUtility.HtmlEncode(s);

			return System.Web.HttpUtility.HtmlEncode(s).Replace(" ", "&nbsp;");

		}

		internal string ConvertFromBrowserFriendly(string s)
		{
			if ( s == null || this.HTMLEncodeContent )
				return s;
			return System.Web.HttpUtility.HtmlDecode(s);
		}

		internal string ConvertFromBrowserFriendly(string s, bool force)
		{

			if (!force)
				return ConvertFromBrowserFriendly(s);
			
			if (s == null)
				return s;
			
			return System.Web.HttpUtility.HtmlDecode(s);
		}
		#endregion
		#region IKeyedObject interface implementation

		#region Public properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]	
		public virtual bool HasChanges
		{
			get 
			{
                foreach (String s in this.ViewState.Keys)
                {
                    if(this.ViewState.IsItemDirty(s))
                        return true;
                }
                return false;
			}
		}
		
		#endregion
		#region Public methods
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateBackup()
		{
            this.backupCopy = new System.Web.UI.StateBag();
			foreach ( String s in this.ViewState.Keys )
			{
				backupCopy[s] = this.ViewState[s];
			}
			StateBag oldViewState = this.ViewState; 
			this._viewState = this.backupCopy;
			this.backupCopy = oldViewState;

			if ( this.HasCellButtonStyle )
				((ISupportRollback)this.CellButtonStyle).CreateBackup();
			if ( this.HasCellStyle )
				((ISupportRollback)this.CellStyle).CreateBackup();			
			if ( this.HasFooterStyle )
				((ISupportRollback)this.FooterStyle).CreateBackup();
			if ( this.HasHeaderStyle )
				((ISupportRollback)this.HeaderStyle).CreateBackup();
			if ( this.HasSelectedCellStyle )
				((ISupportRollback)this.SelectedCellStyle).CreateBackup();
			if ( this.HasSelectedHeaderStyle )
				((ISupportRollback)this.SelectedHeaderStyle).CreateBackup();
			((IStateManager)this.ViewState).TrackViewState();
		}		

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Commit()
		{
			StateBag p = this.ViewState;
			this._viewState = this.backupCopy;
			((IStateManager)this.ViewState).LoadViewState(((IStateManager)p).SaveViewState());

			if ( this.HasCellButtonStyle )
				((ISupportRollback)this.CellButtonStyle).Commit();
			if ( this.HasCellStyle )
				((ISupportRollback)this.CellStyle).Commit();	
			if ( this.HasFooterStyle )
				((ISupportRollback)this.FooterStyle).Commit();
			if ( this.HasHeaderStyle )
				((ISupportRollback)this.HeaderStyle).Commit();
			if ( this.HasSelectedCellStyle )
				((ISupportRollback)this.SelectedCellStyle).Commit();
			if ( this.HasSelectedHeaderStyle )
				((ISupportRollback)this.SelectedHeaderStyle).Commit();
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Rollback()
		{
			this._viewState = this.backupCopy;
			this.backupCopy = null;
            if (this.HasCellButtonStyle)
                ((ISupportRollback)this.CellButtonStyle).Rollback();
			if ( this.HasCellStyle )
				((ISupportRollback)this.CellStyle).Rollback();
			if ( this.HasFooterStyle )
				((ISupportRollback)this.FooterStyle).Rollback();
			if ( this.HasHeaderStyle )
				((ISupportRollback)this.HeaderStyle).Rollback();
			if ( this.HasSelectedCellStyle )
				((ISupportRollback)this.SelectedCellStyle).Rollback();
			if ( this.HasSelectedHeaderStyle )
				((ISupportRollback)this.SelectedHeaderStyle).Rollback();
		}
		#endregion
		#endregion

		#region State Management

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			get
			{
				if (this._viewState == null)
				{
					this._viewState = new System.Web.UI.StateBag(false);
					if (this._isTrackingViewState)
					{
						((IStateManager)this._viewState).TrackViewState();
					}
				}
				return this._viewState;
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

		bool System.Web.UI.IStateManager.IsTrackingViewState
		{
			get
			{
				return this.IsTrackingViewState;
			}
		}

        /// <summary> 
        /// Called when the framework needs to recreate a control in state. 
        /// </summary> 
        /// <remarks> 
        /// Developers should implement <xref uid="Overload:System.Web.UI.Control.LoadViewState"/>
        /// to return all of the state of the control. 
        /// This method is also called to initialize items added to collections that are properties of the control. In this case, 
        /// the <uid format="Legacy">SaveViewState</uid>
        /// method of the item is not called. 
        /// </remarks> 
        /// <param name="savedState"/>
        /// <exception cref="T:System.ArgumentException"/>
		protected virtual void LoadViewState(object savedState)
		{
			object[] colState = null;
			if (savedState == null)
			{
				return;
			}
			colState = (object[])savedState;
			if (colState.Length != 9)
			{
				throw new System.ArgumentException("Invalid ViewState");
			}
			if (colState[0] != null)
			{
				((IStateManager)this.ViewState).LoadViewState(colState[0]);
			}
			if (colState[1] != null)
			{
				((IStateManager)this.CellButtonStyle).LoadViewState(colState[1]);
			}
			if (colState[2] != null)
			{
				((IStateManager)this.CellStyle).LoadViewState(colState[2]);
			}
			if (colState[3] != null)
			{
				((IStateManager)this.SelectedCellStyle).LoadViewState(colState[3]);
			}
			if (colState[4] != null)
			{
				((IStateManager)this.ValueList).LoadViewState(colState[4]);
			}
			if (colState[5] != null)
			{
				((IStateManager)this.Validators).LoadViewState(colState[5]);
			}
			if (colState[6] != null)
			{
				((IStateManager)this.Header).LoadViewState(colState[6]);
			}
            if (colState[7] != null)
            {
                ((IStateManager)this.Footer).LoadViewState(colState[7]);
            }
            if (colState[8] != null)
            {
                ((IStateManager)this.FormulaErrorStyle).LoadViewState(colState[8]);
            }

			if ( this is TemplatedColumn )
			{
				this.Band.Layout.Grid.OnTemplatedColumnRestored(this);
			}
		}

        void System.Web.UI.IStateManager.LoadViewState(object savedState)
        {
            this.LoadViewState(savedState);
            // because we store formulas on the column node and it has to be dirty all the time -
            // we have to set the formula here manually, less dangerous and less time for developing.
            String f = (String)this.ViewState["Formula"];
            if (f != null)
                this.FormulaHolder.Formula = f;
        }

		protected virtual object SaveViewState()
		{
			object viewState = null;
			object cellButtonStyleViewState = null;
			object cellStyleViewState = null;
			object selectedCellStyleViewState = null;
			object valueListViewState = null;
			object validatorsViewState = null;
			object headerViewState = null;
            object footerViewState = null;
			object formulaErrorStyleViewState = null;
			
			if (this._viewState != null)
			{
				viewState = ((IStateManager)this._viewState).SaveViewState();
			}
            if (this.HasCellButtonStyle)
            {                
                cellButtonStyleViewState = ((IStateManager)this.CellButtonStyle).SaveViewState();
            }
			if (this.HasCellStyle)
			{
				cellStyleViewState = ((IStateManager)this.CellStyle).SaveViewState();
			}
			if (this.HasSelectedCellStyle)
			{
				selectedCellStyleViewState = ((IStateManager)this.SelectedCellStyle).SaveViewState();
			}
			if (this.HasValueList)
			{
				valueListViewState = ((IStateManager)this.ValueList).SaveViewState();
			}
			if (this.HasValidators)
			{
				validatorsViewState = ((IStateManager)this.Validators).SaveViewState();
			}
            if (this.HasFooter)
            {
                footerViewState = ((IStateManager)this.Footer).SaveViewState();
            }
			if (this.HasHeader)
			{
				headerViewState = ((IStateManager)this.Header).SaveViewState();
			}
			if (this.HasFormulaErrorStyle)
			{
				formulaErrorStyleViewState = ((IStateManager)this.FormulaErrorStyle).SaveViewState();
			}
			if (viewState != null ||
				cellButtonStyleViewState != null ||
				cellStyleViewState != null ||
				selectedCellStyleViewState != null ||
				valueListViewState != null  ||
				validatorsViewState != null || 
				footerViewState != null || 
				headerViewState != null || 
				formulaErrorValue != null)
			{
				object [] savedState = new object[9];
				savedState[0]  = viewState;
				savedState[1]  = cellButtonStyleViewState;
				savedState[2]  = cellStyleViewState;
				savedState[3]  = selectedCellStyleViewState;
				savedState[4]  = valueListViewState;
				savedState[5]  = validatorsViewState;
				savedState[6]  = headerViewState;
				savedState[7]  = footerViewState;
				savedState[8]  = formulaErrorStyleViewState;
				
				return savedState;
			}
			return null;
		}

		internal void SetDirty()
		{
			if ( this._viewState != null )
			{
				ICollection lcol = this._viewState.Keys;
				foreach (String k in lcol)
				{
					this._viewState.SetItemDirty(k,true);
				}
			}
		
			if (this.HasHeader)
			{
				this.Header.SetDirty();
			}
            if (this.HasFooter)
            {
                this.Footer.SetDirty();
            }
			if (this.HasValueList)
			{
				this.ValueList.SetDirty();
			}
			if (this.HasValidators)
			{
				this.Validators.SetDirty();
			}
		}

		object IStateManager.SaveViewState()
		{
			return this.SaveViewState();
		}

		protected virtual void TrackViewState()
		{
			this._isTrackingViewState = true;
			if (this._viewState != null)
			{
				((IStateManager)this._viewState).TrackViewState();
			}
			if (this.HasCellButtonStyle)
			{
                ((IStateManager)this.CellButtonStyle).TrackViewState();
			}
			if (this.HasCellStyle)
			{
				((IStateManager)this.CellStyle).TrackViewState();
			}
			if (this.HasHeader)
			{
				((IStateManager)this.Header).TrackViewState();
			}
            if (this.HasFooter)
            {
                ((IStateManager)this.Footer).TrackViewState();
            }
			if (this.HasFormulaErrorStyle)
			{
				((IStateManager)this.FormulaErrorStyle).TrackViewState();
			}
			if (this.HasSelectedCellStyle)
			{
				((IStateManager)this.SelectedCellStyle).TrackViewState();
			}
			if (this.HasValueList)
			{
				((IStateManager)this.ValueList).TrackViewState();
			}
			if (this.HasValidators)
			{
				((IStateManager)this.Validators).TrackViewState();
			}
		}

		void  IStateManager.TrackViewState()
		{
			this.TrackViewState();
		}
		#endregion


        #region calc engine related code

        #region Formula code

        [
        Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        NotifyParentProperty(true),
        PersistenceMode(PersistenceMode.Attribute),
        Editor("Infragistics.WebUI.UltraWebCalcManager.Design.FormulaUITypeEditor, Infragistics.WebUI.UltraWebCalcManager.v4.3.Design, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)),
        LocalizedDescription("LD_UltraWebGrid_P_ColumnFormula")
        ]
        public String Formula
        {
            get { this.FormulaHolder.Formula = (String)this.ViewState["Formula"]; return this.FormulaHolder.Formula; }
            set
            {
                if (value != this.FormulaHolder.Formula)
                {
                    if (this.isInitialized)
                    {
                        this.FormulaHolder.Formula = value;
                        this.ViewState["Formula"] = value;
                        this.ReAddFormulaToCalcNetwork();
                    }
                    else
                        this.deferredFormula = value;
                }
            }
        }

        protected override void OnAddedToCollection(KeyedObjectCollectionBase primaryCollection)
        {
            if ( this.Layout != null && this.Layout.Grid != null && this.Layout.Grid.Site != null &&
                this.Layout.Grid.Site.DesignMode)
                this.OnInit();
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeFormula()
        {
            return this.FormulaHolder.Formula != null && 0 < this.FormulaHolder.Formula.Length;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetFormula()
        {
            this.Formula = null;
        }

        internal Infragistics.WebUI.UltraWebGrid.UltraCalc.FormulaHolder FormulaHolder
        {
            get
            {
                if (this.formulaHolder == null)
                {
                    this.formulaHolder = new Infragistics.WebUI.UltraWebGrid.UltraCalc.FormulaHolder(this);
                }

                return this.formulaHolder;
            }
        }
        
        /// <summary>
        /// Gets a count that is increased every time the group by hierarchy changes.
        /// </summary>
        internal int GroupByHierarchyVersion
        {
            get { return this.groupByHierarchyVersion; }
        }

        /// <summary>
        /// Bumps a counter that is used to track the changes to the group by hierarchy.
        /// </summary>
        internal void BumpGroupByHierarchyVersion()
        {
            // ask the band to reset its version first so the band version will never be equal
            // to the column version if either one has been changed
            this.Band.BumpGroupByHierarchyVersion();

            this.groupByHierarchyVersion++;
        }

        internal bool HasActiveFormula
        {
            get { return this.FormulaHolder.Formula != null && this.FormulaHolder.Formula.Length > 0 && null != this.Layout.CalcManager; }
        }

        [LocalizedDescription("LD_UltraWebGrid_P_FormulaErrorStyle")
        , LocalizedCategory("LC_Appearance")
        , NotifyParentProperty(true)
        , Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))
        , PersistenceMode(PersistenceMode.InnerProperty)
        , DefaultValue(null)
        ]
        public GridItemStyle FormulaErrorStyle
        {
            get
            {
                if (null == this.formulaErrorStyle)
                    this.formulaErrorStyle = new GridItemStyle(this.IsTrackingViewState);

                return this.formulaErrorStyle;
            }
            set { this.formulaErrorStyle = value; }
        }
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle FormulaErrorStyleMerged
        {
            get
            {
                if (null == this.formulaErrorStyleMerged)
                {
                    this.formulaErrorStyleMerged = new GridItemStyle();

                    if (this.HasFormulaErrorStyle)
                        this.formulaErrorStyleMerged.CopyFrom(this.FormulaErrorStyle);

                    if (this.Band.Layout.MergeStyles)
                        this.formulaErrorStyleMerged.MergeWith(this.Band.FormulaErrorStyleMerged);
                }

                return this.formulaErrorStyleMerged;
            }
            set { this.formulaErrorStyleMerged = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool HasFormulaErrorStyle
        {
            get { return null != this.formulaErrorStyle; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridItemStyle FormulaErrorStyleResolved
        {
            get
            {
                if (this.HasFormulaErrorStyle)
                    return this.FormulaErrorStyle;
                
                if (this.Band.HasFormulaErrorStyle)
                    return this.Band.FormulaErrorStyle;

                return this.Band.Layout.FormulaErrorStyleDefault;
            }
        }
        /// <summary>
        /// Gets or sets the value that is displayed in the cell if calculation of a cell value generates an error.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note:</b> This property is null by default. If the value is null then the InputErrorMessage
        /// of the CalcEngine is displayed in the cell if the value calculation generates an error.</p>
        /// </remarks>
        [
		TypeConverter( typeof( Infragistics.WebUI.Shared.PrimitiveTypeConverter ) ),
        Editor("Infragistics.WebUI.Design.PrimitiveTypeUITypeEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))
        ]
        public object FormulaErrorValue
        {
            get { return formulaErrorValue; }
            set
            {
                if (formulaErrorValue != value)
                {
                    formulaErrorValue = value;
                }
            }
        }

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeFormulaErrorValue( )
		{
			return null != formulaErrorValue;
		}
	
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ResetFormulaErrorValue( )
		{
			this.FormulaErrorValue = null;
		}
      
        internal object FormulaErrorValueResolved
        {
            get
            {
                if (this.formulaErrorValue == null)
                    return null;
                
                return this.formulaErrorValue;
            }
        }

        internal Infragistics.WebUI.UltraWebGrid.UltraCalc.ColumnReference CalcReference
        {
            get
            {
                if (this.calcReference == null && this.Layout != null)
                {
                    // this reference will be removed from the network if the column
                    // disconnects from its band - we'll add it back in if we re-attach
                    this.calcReference = new Infragistics.WebUI.UltraWebGrid.UltraCalc.ColumnReference(this);
                }

                return this.calcReference;
            }
        }

        internal bool HasCalcReference
        {
            get { return null != this.calcReference; }
        }
        
        internal void ResetCalcReference()
        {
            this.calcReference = null;
            this.deferredFormula = null;
        }

        internal void AddReferenceToCalcNetwork()
        {
            this.ReAddReferenceToCalcNetwork(null);
        }

        private bool IsDesignMode
        {
            get { return this.Layout != null && this.Layout.Grid != null && this.Layout.Grid.Site != null && this.Layout.Grid.Site.DesignMode; }
        }
        
        internal void OnInit()
        {
            this.isInitialized = true;
            
            if ( this.deferredFormula != null )
            {
                this.Formula = this.deferredFormula;
                
                if ( this.IsDesignMode )
                {
                    this.deferredFormula = null;
                }
            }

            if ( this.HasFooter )
                this.footer.OnInit( );
        }

        internal void RemoveReferenceFromCalcNetwork()
        {
            Infragistics.WebUI.UltraWebGrid.UltraGridLayout layout = this.Layout;

            if (layout != null && layout.CalcManager != null && this.HasCalcReference)
                layout.CalcManager.RemoveReference(this.CalcReference);
        }

        internal void ReAddReferenceToCalcNetwork(Infragistics.WebUI.CalcEngine.IUltraCalcManager oldCalcManager)
        {
            Infragistics.WebUI.UltraWebGrid.UltraGridLayout layout = this.Layout;
            
            Infragistics.WebUI.CalcEngine.IUltraCalcManager calcManager = layout != null ? layout.CalcManager : null;

            if (oldCalcManager != null)
                oldCalcManager.RemoveReference(this.CalcReference);

            if (null != calcManager)
            {
                calcManager.AddReference(this.CalcReference);
                
                if (this.Formula != null && 0 < this.Formula.Length)
                    this.ReAddFormulaToCalcNetwork();
            }
        }

        private void ReAddFormulaToCalcNetwork()
        {
            Infragistics.WebUI.UltraWebGrid.UltraGridLayout layout = this.Layout;
            if (layout != null && layout.CalcManager != null && this.CalcReference != null && false == layout.CalcManagerNotificationsSuspended)
                this.CalcReference.RegisterFormula(this.FormulaHolder.Formula);
        }
        #endregion
        #region IFormulaProvider Members

        Infragistics.WebUI.CalcEngine.IUltraCalcParticipant Infragistics.WebUI.CalcEngine.IFormulaProvider.Participant
        {
            get
            {
                Infragistics.WebUI.UltraWebGrid.UltraGridLayout layout = this.Layout;
                if (layout != null)
                    return layout.Grid;

                return null;
            }
        }

        Infragistics.WebUI.CalcEngine.IUltraCalcReference Infragistics.WebUI.CalcEngine.IFormulaProvider.Reference
        {
            get { return this.CalcReference; }
        }



        /// <summary>
        /// IFormulaProvider.CalcManager
        /// </summary>
        Infragistics.WebUI.CalcEngine.IUltraCalcManager Infragistics.WebUI.CalcEngine.IFormulaProvider.CalcManager
        {
            get
            {
                Infragistics.WebUI.UltraWebGrid.UltraGridLayout layout = this.Layout;
                
                if (null == layout)
                    return null;

                return layout.CalcManager;
            }
        }

        #endregion

        #region methods to get reference node collection.

        internal static Infragistics.WebUI.CalcEngine.ReferenceNode GetReferenceNode( UltraGridBand band )
        {
            if (band == null)
                throw new ArgumentNullException("band");

            Infragistics.WebUI.CalcEngine.ReferenceNode band_node = null;
            
            ArrayList nodeList = new ArrayList();
            
            Infragistics.WebUI.UltraWebGrid.ColumnsCollection columns = band.Columns;

            for (int i = 0, count = columns.Count; i < count; i++)
            {
                // create node for each column with a calc reference
                UltraGridColumn column = columns[i];
                
                nodeList.Add(new Infragistics.WebUI.CalcEngine.ReferenceNode(column.CalcReference, null, true));
            }

            if (nodeList.Count > 0)
            {
                band_node = new Infragistics.WebUI.CalcEngine.ReferenceNode(band.CalcReference, (Infragistics.WebUI.CalcEngine.ReferenceNode[])nodeList.ToArray(typeof(Infragistics.WebUI.CalcEngine.ReferenceNode)), false);
            }

            return band_node;
        }
        
        internal Infragistics.WebUI.CalcEngine.ReferenceNode GetDesignerReferences()
        {
            Infragistics.WebUI.CalcEngine.ReferenceNode band_node = null;

            Infragistics.WebUI.UltraWebGrid.UltraGridLayout layout = this.Layout;
            // right now just the root band
            if (layout != null && null != layout.Bands && layout.Bands.Count > 0)
                band_node = GetReferenceNode(layout.Bands[0]);

            return band_node;
        }
        #endregion

        #endregion
	}
}
