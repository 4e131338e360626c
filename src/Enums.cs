/*
 * Declares the grid library's shared vocabulary: enumerations for per-feature settings, small
 * interfaces for plug-ins, exporters, style resolvers, editors and keyed items, the event delegate
 * types, and a holder of static hashtables. None of it has logic, but other code depends on these
 * member names and integer values. Many enums put NotSet at zero, so a field of that type that was
 * never assigned reads as NotSet. That keeps an unset field distinct from an explicit Yes or No.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	public enum AddNewBoxView
	{
		Full = 0,
		Compact = 1
	}
	public enum AllowAddNew
	{
		NotSet = 0,
		Yes = 1,
		No = 2
	}
	/// <summary>
	/// None (1) is an explicit choice to disallow moving, while NotSet (0) is what an unassigned
	/// field holds; code should not treat the two as the same.
	/// </summary>
	public enum AllowColumnMoving
	{
		NotSet = 0,
		None = 1,
		OnServer = 2,
		OnClient = 3
	}
	public enum AllowDelete
	{
		NotSet = 0,
		Yes = 1,
		No = 2
	}
	public enum AllowEditing
	{
		NotSet = 0,
		Yes = 1,
		No = 2
	}
	public enum AllowGroupBy
	{
		NotSet = 0,
		Yes = 1,
		No = 2
	}
	public enum AllowSizing
	{
		NotSet = 0,
		Fixed = 1,
		Free = 2
	}
	public enum AllowSorting
	{
		NotSet = 0,
		Yes = 1,
		No = 2,
		/// <summary>
		/// OnClient adds a third explicit choice to the Yes/No pattern, so a test that checks only
		/// for Yes treats OnClient as not Yes.
		/// </summary>
		OnClient = 3
	}
	public enum AllowUpdate
	{
		NotSet = 0,
		Yes = 1,
		No = 2,
		/// <summary>
		/// RowTemplateOnly is a third explicit choice beyond Yes and No; a plain equality test
		/// against Yes will not match it.
		/// </summary>
		RowTemplateOnly = 3
	}
	public enum BorderCollapse
	{
		NotSet = 0,
		Collapse = 1,
		Separate = 2
	}
	public enum BoxLocation
	{
		Top = 0,
		Bottom = 1
	}
	/// <summary>
	/// There is no NotSet member here, so the default value zero is IE4: an unassigned field of
	/// this type reads as IE4, not Unknown.
	/// </summary>
	public enum BrowserTarget
	{
		IE4 = 0,
		IE5 = 1,
		IE6 = 2,
		Net4 = 3,
		Net6 = 4,
		Net7 = 5,
		Unknown = 6
	}
	/// <summary>
	/// Auto is zero, so a default-initialized field of this type reads as Auto.
	/// </summary>
	public enum BrowserLevel
	{
		Auto = 0,
		DownLevel = 1,
		UpLevel = 2,
		Xml = 3
	}
	public enum Case
	{
		Unchanged = 0,
		Lower = 1,
		Upper = 2
	}
	public enum CellButtonDisplay
	{
		OnMouseEnter = 0,
		Always = 1
	}
	public enum CellClickAction
	{
		NotSet = 0,
		Edit = 1,
		RowSelect = 2,
		CellSelect = 3
	}
	public enum CellMultiline
	{
		NotSet = 0,
		Yes = 1,
		No = 2
	}
	/// <summary>
	/// The numbers are not consecutive (3, 5, 7, 9, 10). Casting an integer such as 4 to this type
	/// gives a value with no named member. Enum.IsDefined returns false for it, and ToString prints
	/// it as the bare number "4".
	/// </summary>
	public enum ColumnType
	{
		NotSet = 0,
		CheckBox = 3,
		DropDownList = 5,
		Button = 7,
		HyperLink = 9,
		Custom = 10
	}
	/// <summary>
	/// Unchanged is zero, so a newly created, unassigned value reports no change.
	/// </summary>
	public enum DataChanged
	{
		Unchanged = 0,
		Modified = 1,
		Added = 2,
		Deleted = 3
	}
	public enum DataType
	{
		Integer = 0,
		String = 1,
		Boolean = 2,
		Image = 3
	}
	public enum ExpandEffectType
	{
		NotSet = 0,
		Fade = 1,
		Iris = 2,
		Slide = 3,
		RandomDissolve = 4,
		GradientWipe = 5,
		Pixelate = 6
	}
	public enum Expandable
	{
		NotSet = 0,
		Yes = 1,
		No = 2
	}
	public enum FixedColumnScrollType
	{
		Pixel = 0,
		Column = 1,
		Delay = 2
	}
	public enum FixedHeaderIndicator
	{
		NotSet = 0,
		None = 1,
		Button = 2
	}
	public enum FormulaRowIndexSource
	{
		Default = 0,
		RowIndex = 1
	}
	public enum HeaderClickAction
	{
		NotSet = 0,
		Select = 1,
		SortSingle = 2,
		SortMulti = 3
	}
	public interface ICanEditNavBar
	{
		bool IsNavBarEditable
		{
			get;
		}
		void EditNavBar();
	}
	public interface IControlEditorConsumer
	{
		System.Type BoundType
		{
			get;
		}
		System.Web.UI.ControlCollection GetControls(object target);
		void OnValueChanged(object target, string controlID);
		/// <summary>
		/// setSelected is passed by ref, so an implementation can overwrite the caller's variable
		/// as well as returning its bool. C# requires the caller to assign the variable before the
		/// call.
		/// </summary>
		bool IsApplicable(System.Web.UI.Control control, int count, ref bool setSelected);
	}
	public interface IKeyedObject
	{
		/// <summary>
		/// Tells component designers and serializers that null is the default key, so a null Key
		/// counts as unchanged and is left out of persisted output.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute((string)null)]
		string Key
		{
			get;
			set;
		}
		void OnRemovedFromCollection(KeyedObjectCollectionBase primaryCollection);
		void OnAddedToCollection(KeyedObjectCollectionBase primaryCollection);
	}
	public interface IPlugInConsumer
	{
		void AddFactory(IPlugInFactory factoryImpl);
		void RemoveFactory(IPlugInFactory factoryImpl);
	}
	public interface IPlugInFactory
	{
		IPlugInRender CreateExternalRenderer();
	}
	public enum RenderLocation
	{
		Top = 0,
		Bottom = 1
	}
	/// <summary>
	/// Location is read-only, so each renderer fixes its own placement. Render reports its outcome
	/// as a bool rather than by exception.
	/// </summary>
	public interface IPlugInRender
	{
		Infragistics.WebUI.UltraWebGrid.RenderLocation Location
		{
			get;
		}
		bool Render(System.Web.UI.HtmlTextWriter output);
		void Dispose(bool skipped);
	}
	/// <summary>
	/// One Context property is shared by both Resolve overloads. A caller that sets it and then
	/// resolves a cell or a column gets a style computed under whatever context was last assigned.
	/// </summary>
	public interface IResolveStyles
	{
		Infragistics.WebUI.UltraWebGrid.StyleContext Context {get;set;}
		Infragistics.WebUI.UltraWebGrid.GridItemStyle Resolve(Infragistics.WebUI.UltraWebGrid.UltraGridCell cell);
		Infragistics.WebUI.UltraWebGrid.GridItemStyle Resolve(Infragistics.WebUI.UltraWebGrid.UltraGridColumn column);
	}
	/// <summary>
	/// The three methods take, in turn, the layout and root row collection, one row with its
	/// parameters, and a cancellation flag. The exporter itself holds no row state in this
	/// contract.
	/// </summary>
	public interface IUltraGridExporter
	{
		void BeginExport(Infragistics.WebUI.UltraWebGrid.UltraGridLayout exportLayout, Infragistics.WebUI.UltraWebGrid.RowsCollection rows);
		void ProcessRow(Infragistics.WebUI.UltraWebGrid.UltraGridRow row, Infragistics.WebUI.UltraWebGrid.ProcessRowParams processRowParams);
		void EndExport(bool cancelled);
	}
	public enum LoadOnDemand
	{
		NotSet = 0,
		Manual = 1,
		Automatic = 2,
		Xml = 3
	}
	/// <summary>
	/// Inside this namespace, the unqualified non-generic name Nullable resolves to this enum
	/// rather than to System.Nullable. Code here that needs the framework type must qualify it.
	/// </summary>
	public enum Nullable
	{
		Automatic = 0,
		Null = 1,
		EmptyString = 2
	}
	public enum PagerAlignment
	{
		Right = 0,
		Left = 1,
		Center = 2
	}
	public enum PagerAppearance
	{
		Top = 0,
		Bottom = 1,
		Both = 2
	}
	public enum PagerStyleMode
	{
		Numeric = 0,
		PrevNext = 1,
		CustomLabels = 2,
		QuickPages = 3,
		ComboBox = 4
	}
	/// <summary>
	/// The numeric value is one more than the level in each name (LevelZero is 1), because zero is
	/// taken by NotSet.
	/// </summary>
	public enum ReadOnly
	{
		NotSet = 0,
		LevelZero = 1,
		LevelOne = 2,
		LevelTwo = 3
	}
	/// <summary>
	/// Any method that takes an HtmlTextWriter and returns nothing matches this delegate, so it can
	/// be passed in to write markup directly to the output.
	/// </summary>
	public delegate void RenderDelegate(System.Web.UI.HtmlTextWriter output);
	public enum RowSelectors
	{
		NotSet = 0,
		Yes = 1,
		No = 2
	}
	public enum RowsEnumMode
	{
		AllRows = 0,
		ChangedRows = 1
	}
	public enum ScrollBar
	{
		Auto = 0,
		Always = 1,
		Never = 2
	}
	public enum ScrollBarView
	{
		Both = 0,
		Horizontal = 1,
		Vertical = 2
	}
	public enum SelectType
	{
		NotSet = 0,
		None = 1,
		Single = 2,
		Extended = 3
	}
	public enum ShowBandLabels
	{
		Default = 0,
		All = 1,
		None = 2,
		AllWithGroupByColumnsOnly = 3,
		IntermediateBandsOnly = 4
	}
	public enum ShowMarginInfo
	{
		NotSet = 0,
		Yes = 1,
		No = 2
	}
	public enum SortIndicator
	{
		None = 0,
		Ascending = 1,
		Descending = 2,
		Disabled = 3
	}
	/// <summary>
	/// The numbers line up with bits: Header (1) OR Footer (2) equals 3, which is HeaderAndFooter.
	/// The enum carries no FlagsAttribute, however.
	/// </summary>
	public enum StationaryMargins
	{
		No = 0,
		Header = 1,
		Footer = 2,
		HeaderAndFooter = 3
	}
	/// <summary>
	/// Text is zero, so an unassigned summary reads as Text rather than as any calculation.
	/// </summary>
	public enum SummaryInfo
	{
		Text = 0,
		Sum = 1,
		Avg = 2,
		Min = 3,
		Max = 4,
		Count = 5,
		Formula = 6
	}
	public enum TabDirection
	{
		LeftToRight = 0,
		RightToLeft = 1,
		TopToBottom = 2,
		BottomToTop = 3
	}
	public enum TableLayout
	{
		Auto = 0,
		Fixed = 1
	}
	public enum TextOverflow
	{
		Clip = 0,
		Ellipsis = 1
	}
	public enum UltraGridLines
	{
		NotSet = 0,
		None = 1,
		Horizontal = 2,
		Vertical = 3,
		Both = 4
	}
	public enum ValueListDisplayStyle
	{
		NotSet = 0,
		DataValue = 1,
		DisplayText = 2
	}
	public enum ViewState
	{
		NotSet = 0,
		Off = 1,
		On = 2
	}
	/// <summary>
	/// Flat is zero and is the default for an unassigned field.
	/// </summary>
	public enum ViewType
	{
		Flat = 0,
		Hierarchical = 1,
		OutlookGroupBy = 2
	}
	/// <summary>
	/// None is zero, so a default-initialized request type names no operation.
	/// </summary>
	public enum XmlHTTPRequestType
	{
		None = 0,
		LoadChildRows = 1,
		LoadMoreRows = 2,
		Sort = 3,
		UpdateCell = 4,
		AddNewRow = 5,
		DeleteRow = 6,
		UpdateRow = 7
	}
	/// <summary>
	/// Success is zero, so a status field that was never assigned reads as Success, not Fail.
	/// </summary>
	public enum XmlHTTPResponseStatus
	{
		Success = 0,
		Fail = 1
	}
}
namespace Infragistics.WebUI.UltraWebGrid
{
	//Start Delegates
	public delegate void ActiveCellChangeEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.CellEventArgs e);
	/// <summary>
	/// Each handler takes the sender and an event-args object. Several share an argument type, such
	/// as RowEventArgs, yet remain distinct delegate types. A handler instance of one cannot be
	/// assigned to another without wrapping, though a single method can be bound to any of them.
	/// </summary>
	public delegate void ActiveRowChangeEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void AddRowBatchEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void AddRowEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	/// <summary>
	/// This handler is internal, so only code in the same assembly can declare or raise events of
	/// this type.
	/// </summary>
	internal delegate void BrowserChangedEventHandler(object sender, Infragistics.WebUI.UltraWebGrid.BrowserChangedEventArgs bcea);
	public delegate void ClickCellButtonEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.CellEventArgs e);
	public delegate void ClickEventHandler(object sender, Infragistics.WebUI.UltraWebGrid.ClickEventArgs e);
	public delegate void CollapseRowEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void ColumnMoveEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.ColumnEventArgs e);
	public delegate void ColumnSizeChangeEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.ColumnEventArgs e);
	public delegate void DblClickEventHandler(object sender, Infragistics.WebUI.UltraWebGrid.ClickEventArgs e);
	public delegate void DeleteRowBatchEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void DeleteRowEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void DemandLoadEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void ExpandRowEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void GroupColumnEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.ColumnEventArgs e);
	public delegate void InitializeBandEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.BandEventArgs e);
	public delegate void InitializeDataSourceEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.UltraGridEventArgs e);
	public delegate void InitializeFooterEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.FooterEventArgs e);
	public delegate void InitializeGroupByRowEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void InitializeLayoutEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.LayoutEventArgs e);
	public delegate void InitializeRowEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void PageIndexChangedEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.PageEventArgs e);
	public delegate void RowSizeChangeEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void SelectedCellsChangeEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.SelectedCellsEventArgs e);
	public delegate void SelectedColumnsChangeEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.SelectedColumnsEventArgs e);
	public delegate void SelectedRowsChangeEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.SelectedRowsEventArgs e);
	public delegate void SortColumnEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.SortColumnEventArgs e);
	public delegate void TemplatedColumnRestoredEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.ColumnEventArgs e);
	public delegate void UnGroupColumnEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.ColumnEventArgs e);
	public delegate void UpdateCellBatchEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.CellEventArgs e);
	public delegate void UpdateCellEventHandler(object sender,Infragistics.WebUI.UltraWebGrid.CellEventArgs e);
	public delegate void UpdateGridEventHandler(object sender, Infragistics.WebUI.UltraWebGrid.UpdateEventArgs e);
	public delegate void UpdateRowBatchEventHandler(object sender, Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void UpdateRowEventHandler(object sender, Infragistics.WebUI.UltraWebGrid.RowEventArgs e);
	public delegate void XmlHTTPRequestEventHandler(object sender, Infragistics.WebUI.UltraWebGrid.XmlHTTPRequestEventArgs e);
	//End Delegates
}

/// <summary>
/// Declared outside any namespace, so it lives in the global namespace and is visible throughout
/// the assembly only. Its fields are static, so every grid instance in the application domain
/// shares one copy of each table.
/// </summary>
internal class SharedTables {
    /// <summary>
    /// The fields have no initializer, so each table is null until some code assigns it. Reading
    /// before that assignment throws NullReferenceException.
    /// </summary>
    internal static System.Collections.Hashtable Table01;
    internal static System.Collections.Hashtable Table02;
    internal static System.Collections.Hashtable Table03;
    internal static System.Collections.Hashtable Table04;
    internal static System.Collections.Hashtable Table05;
    internal static System.Collections.Hashtable Table06;
    internal static System.Collections.Hashtable Table07;
    internal static System.Collections.Hashtable Table08;
    internal static System.Collections.Hashtable Table09;
    internal static System.Collections.Hashtable Table10;
    internal static System.Collections.Hashtable Table11;
    internal static System.Collections.Hashtable Table12;
    internal static System.Collections.Hashtable Table13;
}
