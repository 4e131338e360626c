/*
 * Keeps a set of client-side grid event handler strings, one property per event, all stored in the
 * ViewState bag inherited from the base type and not in fields of this class. Every getter reads
 * its own key and returns the stored string, or null when nothing is there; every setter writes
 * the value under that same key without checking it. The properties share only that bag and each
 * uses a different key, so they can be set in any order without affecting one another. CopyFrom
 * moves all 55 handler values from another instance into this one, and ToString always yields an
 * empty string.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Windows.Forms.Design;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.Shared;


namespace Infragistics.WebUI.UltraWebGrid {
// ClientSideEvents class
// This class takes a number of named properties that refer to client-side events going on in
// the grid and user interface.  It saves these event handlers a handler for the events.

    // <ClientSideEventsClass>
    public class ClientSideEvents :  WebComponentBase {

	/// <summary>
	/// Assembly-qualified name of the design-time editor, given as a string so each Editor
	/// attribute below can name that type without this code referencing it directly. Every handler
	/// property uses this one constant, so changing it changes the editor named by all of them at
	/// once.
	/// </summary>
	private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

	/// <summary>
	/// Writes nothing to ViewState, so a handler reads back as non-null only after some value has
	/// reached its key.
	/// </summary>
	public ClientSideEvents()   {      }

	/// <summary>
	/// The attributes are metadata only; the get and set bodies below never read them. This
	/// property is stored under the key AfterRowUpdate, and ClientSideEventArguments lists gridName
	/// and rowId. The same shape repeats for every handler property that follows, each with its own
	/// key and argument list.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterRowUpdateHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterRowUpdateHandler {
	    // Reads the bag on every call and caches nothing in a field, so the bag is the only place
	    // a handler value lives.
	    get {
		// When nothing is stored under this key, oValue is null and the getter returns null, so
		// callers cannot tell an unset handler from one explicitly set to null.
		object oValue = ViewState["AfterRowUpdate"];
		// The cast assumes a string is stored under this key. The setter only ever stores strings,
		// but a non-string value placed under the same key by other code would make the cast throw
		// InvalidCastException.
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		// The value is stored unchanged. Setting "" reads back as "", not null, so assigning an
		// empty string and assigning null give callers different results.
		ViewState["AfterRowUpdate"] = value;
	    }
	}
	
	/// <summary>
	/// Uses the same argument list as AfterRowUpdateHandler but its own key, BeforeRowUpdate, so
	/// setting one never changes the other.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowUpdateHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeRowUpdateHandler {
	    get {
		object oValue = ViewState["BeforeRowUpdate"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeRowUpdate"] = value;
	    }
	}
	
	/// <summary>
	/// The only handler whose argument list adds gridResponse after gridName and rowId; like the
	/// others, its key drops the Handler suffix of the property name.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_XmlHTTPResponse")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId, gridResponse")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string XmlHTTPResponseHandler {
	    get {
		object oValue = ViewState["XmlHTTPResponse"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		// CopyFrom reads and writes through this property, not through the key, so the getter and
		// setter must keep using the same key string or copied values would be lost.
		ViewState["XmlHTTPResponse"] = value;
	    }
	}

	/// <summary>
	/// This cell-level handler lists cellId where the row-level handlers list rowId.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterCellUpdateHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterCellUpdateHandler {
	    get {
		object oValue = ViewState["AfterCellUpdate"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterCellUpdate"] = value;
	    }
	}
	
	/// <summary>
	/// Column handlers identify their target by columnId; this one and BeforeColumnMoveHandler list
	/// the same two arguments.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterColumnMove")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, columnId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterColumnMoveHandler {
	    get {
		object oValue = ViewState["AfterColumnMove"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterColumnMove"] = value;
	    }
	}
	
	/// <summary>
	/// Adds width as a third argument; BeforeColumnSizeChangeHandler lists the same three names
	/// under a separate key.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterColumnSizeChangeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, columnId, width")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterColumnSizeChangeHandler {
	    get {
		object oValue = ViewState["AfterColumnSizeChange"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterColumnSizeChange"] = value;
	    }
	}
	
	/// <summary>
	/// Forms a pair with BeforeEnterEditModeHandler; both list gridName and cellId, and each is
	/// stored under its own key.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterEnterEditModeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterEnterEditModeHandler {
	    get {
		object oValue = ViewState["AfterEnterEditMode"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterEnterEditMode"] = value;
	    }
	}
	
	/// <summary>
	/// The exit-edit pair mirrors the enter-edit pair: the same two arguments, with separate keys
	/// for the Before and After forms.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterExitEditModeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterExitEditModeHandler {
	    get {
		object oValue = ViewState["AfterExitEditMode"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterExitEditMode"] = value;
	    }
	}
	
	/// <summary>
	/// The row activation handlers, this one and BeforeRowActivateHandler, list only gridName and
	/// rowId.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterRowActivateHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterRowActivateHandler {
	    get {
		object oValue = ViewState["AfterRowActivate"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterRowActivate"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_AfterRowCollapsedHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterRowCollapsedHandler {
	    get {
		object oValue = ViewState["AfterRowCollapsed"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterRowCollapsed"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_AfterRowDeletedHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterRowDeletedHandler {
	    get {
		object oValue = ViewState["AfterRowDeleted"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterRowDeleted"] = value;
	    }
	}
	
	/// <summary>
	/// Lists bSaveChanges as a third argument, matching BeforeRowTemplateCloseHandler.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterRowTemplateClose")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId, bSaveChanges")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterRowTemplateCloseHandler {
	    get {
		object oValue = ViewState["AfterRowTemplateClose"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterRowTemplateClose"] = value;
	    }
	}
	
	/// <summary>
	/// Lists only two arguments, while BeforeRowTemplateOpenHandler adds templateId, so the two
	/// template-open handlers do not share an argument list.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterRowTemplateOpen")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterRowTemplateOpenHandler {
	    get {
		object oValue = ViewState["AfterRowTemplateOpen"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterRowTemplateOpen"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_AfterRowExpandedHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterRowExpandedHandler {
	    get {
		object oValue = ViewState["AfterRowExpanded"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterRowExpanded"] = value;
	    }
	}
	
	/// <summary>
	/// Lists index after rowId; BeforeRowInsertHandler also puts parentRowId before rowId, making
	/// four arguments.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterRowInsertHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId, index")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterRowInsertHandler {
	    get {
		object oValue = ViewState["AfterRowInsert"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterRowInsert"] = value;
	    }
	}
	
	/// <summary>
	/// Adds height as a third argument, while BeforeRowSizeChangeHandler lists only gridName and
	/// rowId.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterRowSizeChangeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId, height")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterRowSizeChangeHandler {
	    get {
		object oValue = ViewState["AfterRowSizeChange"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterRowSizeChange"] = value;
	    }
	}
	
	/// <summary>
	/// Takes a generic id rather than rowId or cellId, as do BeforeSelectChangeHandler and the
	/// mouse handlers.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterSelectChangeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, id")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterSelectChangeHandler {
	    get {
		object oValue = ViewState["AfterSelectChange"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterSelectChange"] = value;
	    }
	}
	
	/// <summary>
	/// Sort handlers identify the column by columnId, like the move handlers.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_AfterSortColumnHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, columnId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string AfterSortColumnHandler {
	    get {
		object oValue = ViewState["AfterSortColumn"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["AfterSortColumn"] = value;
	    }
	}

	/// <summary>
	/// Kept apart from CellChangeHandler further down: the two list the same arguments but use
	/// different keys, BeforeCellChange and CellChange.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeCellChangeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeCellChangeHandler {
	    get {
		object oValue = ViewState["BeforeCellChange"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeCellChange"] = value;
	    }
	}
	
	/// <summary>
	/// The one Before handler that lists value after cellId, the same name that
	/// TemplateUpdateControlsHandler lists last.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeCellUpdateHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId, value")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeCellUpdateHandler {
	    get {
		object oValue = ViewState["BeforeCellUpdate"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeCellUpdate"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeColumnMove")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, columnId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeColumnMoveHandler {
	    get {
		object oValue = ViewState["BeforeColumnMove"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeColumnMove"] = value;
	    }
	}
	
	/// <summary>
	/// Lists the same three names as AfterColumnSizeChangeHandler, including width.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeColumnSizeChangeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, columnId, width")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeColumnSizeChangeHandler {
	    get {
		object oValue = ViewState["BeforeColumnSizeChange"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeColumnSizeChange"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeEnterEditModeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeEnterEditModeHandler {
	    get {
		object oValue = ViewState["BeforeEnterEditMode"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeEnterEditMode"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeExitEditModeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeExitEditModeHandler {
	    get {
		object oValue = ViewState["BeforeExitEditMode"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeExitEditMode"] = value;
	    }
	}
	
	/// <summary>
	/// Stored under BeforeRowActivate; its value is copied by CopyFrom exactly like its After
	/// counterpart.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowActivateHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeRowActivateHandler {
	    get {
		object oValue = ViewState["BeforeRowActivate"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeRowActivate"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowCollapsedHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeRowCollapsedHandler {
	    get {
		object oValue = ViewState["BeforeRowCollapsed"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeRowCollapsed"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowDeletedHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeRowDeletedHandler {
	    get {
		object oValue = ViewState["BeforeRowDeleted"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeRowDeleted"] = value;
	    }
	}
	
	/// <summary>
	/// Lists bSaveChanges, the same as the After form, under its own key.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowTemplateClose")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId, bSaveChanges")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeRowTemplateCloseHandler {
	    get {
		object oValue = ViewState["BeforeRowTemplateClose"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeRowTemplateClose"] = value;
	    }
	}
	    
	/// <summary>
	/// The only handler that lists templateId.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowTemplateOpen")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId, templateId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeRowTemplateOpenHandler {
	    get {
		object oValue = ViewState["BeforeRowTemplateOpen"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeRowTemplateOpen"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowExpandedHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeRowExpandedHandler {
	    get {
		object oValue = ViewState["BeforeRowExpanded"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeRowExpanded"] = value;
	    }
	}
	
	/// <summary>
	/// Lists four arguments, the longest list in this class: gridName, parentRowId, rowId and
	/// index.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowInsertHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, parentRowId, rowId, index")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeRowInsertHandler {
	    get {
		object oValue = ViewState["BeforeRowInsert"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeRowInsert"] = value;
	    }
	}
	
	/// <summary>
	/// Lists only gridName and rowId, unlike AfterRowSizeChangeHandler, which also lists height.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowSizeChangeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeRowSizeChangeHandler {
	    get {
		object oValue = ViewState["BeforeRowSizeChange"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeRowSizeChange"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeSelectChangeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, id")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeSelectChangeHandler {
	    get {
		object oValue = ViewState["BeforeSelectChange"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["BeforeSelectChange"] = value;
	    }
	}
	
	/// <summary>
	/// Sort handlers list the same gridName and columnId arguments for both the Before and After
	/// forms.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_BeforeSortColumnHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, columnId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string BeforeSortColumnHandler {
	    get {
		object oValue = ViewState["eforeSortColumn"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["eforeSortColumn"] = value;
	    }
	}
	
	/// <summary>
	/// Lists gridName and cellId, the same two names as CellChangeHandler and DblClickHandler.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_ClickCellButtonHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string ClickCellButtonHandler {
	    get {
		object oValue = ViewState["ClickCellButton"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["ClickCellButton"] = value;
	    }
	}

	[LocalizedDescription("LD_ClientSideEvents_P_CellChangeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string CellChangeHandler {
	    get {
		object oValue = ViewState["CellChange"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["CellChange"] = value;
	    }
	}
	
	/// <summary>
	/// Lists button as a third argument, as ColumnHeaderClickHandler, RowSelectorClickHandler and
	/// the mouse down and up handlers also do.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_CellClickHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId, button")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string CellClickHandler {
	    get {
		object oValue = ViewState["CellClick"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["CellClick"] = value;
	    }
	}
	
	/// <summary>
	/// Lists insertBeforeColumnId as a third argument; no other handler here uses it.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_ColumnDragHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, columnId, insertBeforeColumnId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string ColumnDragHandler {
	    get {
		object oValue = ViewState["ColumnDrag"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["ColumnDrag"] = value;
	    }
	}
	
	/// <summary>
	/// Lists columnId and button; CellClickHandler lists cellId and button for the cell form.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_ColumnHeaderClickHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, columnId, button")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string ColumnHeaderClickHandler {
	    get {
		object oValue = ViewState["ColumnHeaderClick"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["ColumnHeaderClick"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_DblClickHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string DblClickHandler {
	    get {
		object oValue = ViewState["DblClick"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["DblClick"] = value;
	    }
	}
	
	/// <summary>
	/// The edit key handlers list key after cellId, as KeyDownHandler and KeyUpHandler do, but all
	/// four use separate keys.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_EditKeyDownHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId, key")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string EditKeyDownHandler {
	    get {
		object oValue = ViewState["EditKeyDown"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["EditKeyDown"] = value;
	    }
	}
	
	/// <summary>
	/// The blank line between the attribute lines has no effect; all four attribute lines still
	/// apply to this property.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_EditKeyUpHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]

	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId, key")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string EditKeyUpHandler {
	    get {
		object oValue = ViewState["EditKeyUp"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["EditKeyUp"] = value;
	    }
	}
	
	/// <summary>
	/// Lists only gridName, like InitializeLayoutHandler.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_GridCornerImageClickHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string GridCornerImageClickHandler {
	    get {
		object oValue = ViewState["GridCornerImageClick"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["GridCornerImageClick"] = value;
	    }
	}
	
	/// <summary>
	/// Lists gridName alone, so no row, cell or column id is named for this handler.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_InitializeLayoutHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string InitializeLayoutHandler {
	    get {
		object oValue = ViewState["InitializeLayout"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["InitializeLayout"] = value;
	    }
	}
	
	/// <summary>
	/// Lists gridName and rowId, while InitializeLayoutHandler lists only gridName.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_InitializeRowHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string InitializeRowHandler {
	    get {
		object oValue = ViewState["InitializeRow"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["InitializeRow"] = value;
	    }
	}
	
	/// <summary>
	/// Stored under KeyDown, apart from EditKeyDown, so setting one of the two key-down handlers
	/// leaves the other unchanged.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_KeyDownHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId, key")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string KeyDownHandler {
	    get {
		object oValue = ViewState["KeyDown"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["KeyDown"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_KeyUpHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, cellId, key")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string KeyUpHandler {
	    get {
		object oValue = ViewState["KeyUp"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["KeyUp"] = value;
	    }
	}
	
	/// <summary>
	/// Lists a generic id and button; MouseUpHandler lists the same three names.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_MouseDownHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, id, button")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string MouseDownHandler {
	    get {
		object oValue = ViewState["MouseDown"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["MouseDown"] = value;
	    }
	}
	
	/// <summary>
	/// Lists objectType where the down and up handlers list button; MouseOutHandler uses the same
	/// list.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_MouseOverHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, id, objectType")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string MouseOverHandler {
	    get {
		object oValue = ViewState["MouseOver"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["MouseOver"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_MouseOutHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, id, objectType")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string MouseOutHandler {
	    get {
		object oValue = ViewState["MouseOut"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["MouseOut"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_MouseUpHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, id, button")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string MouseUpHandler {
	    get {
		object oValue = ViewState["MouseUp"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["MouseUp"] = value;
	    }
	}
	
	/// <summary>
	/// Lists rowId and button, the row form of the click handlers.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_RowSelectorClickHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, rowId, button")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string RowSelectorClickHandler {
	    get {
		object oValue = ViewState["RowSelectorClick"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["RowSelectorClick"] = value;
	    }
	}
	
	/// <summary>
	/// Lists controlId before cellId; TemplateUpdateControlsHandler adds value as a fourth
	/// argument.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_TemplateUpdateCellsHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, controlId, cellId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string TemplateUpdateCellsHandler {
	    get {
		object oValue = ViewState["TemplateUpdateCells"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["TemplateUpdateCells"] = value;
	    }
	}
	
	[LocalizedDescription("LD_ClientSideEvents_P_TemplateUpdateControlsHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, controlId, cellId, value")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string TemplateUpdateControlsHandler {
	    get {
		object oValue = ViewState["TemplateUpdateControls"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["TemplateUpdateControls"] = value;
	    }
	}
	
	/// <summary>
	/// Lists selectId and cellId; it is the last handler property, and CopyFrom includes it.
	/// </summary>
	[LocalizedDescription("LD_ClientSideEvents_P_ValueListSelChangeHandler")]
	[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
	[NotifyParentProperty(true), ClientSideEventArguments("gridName, selectId, cellId")]
	[DefaultValue(""), SwitchToDesignView(true)]
	public string ValueListSelChangeHandler {
	    get {
		object oValue = ViewState["ValueListSelChange"];
		if ( oValue != null )
		    return (string)oValue;
		return null;
	    }
	    set {
		ViewState["ValueListSelChange"] = value;
	    }
	}

	/// <summary>
	/// Always returns an empty string, whichever handlers are set, so anything that formats this
	/// object gets no text.
	/// </summary>
	public override string ToString() 
	{
	    return "";
	}

	/// <summary>
	/// Assigns every one of the 55 handler properties from passin to this instance through the
	/// public setters and returns this instance. A null passin is not checked, so the first
	/// property read on it fails with NullReferenceException.
	/// </summary>
	public ClientSideEvents CopyFrom(ClientSideEvents passin) 
	{
	    // Copying an instance onto itself would only rewrite each value with itself, so it returns
	    // right away.
	    if(passin == this) 
		return this;

	    // Null values are copied as well, so a handler unset in passin also reads back as null
	    // here afterward. The result matches passin rather than merging with what was set before.
	    AfterCellUpdateHandler = passin.AfterCellUpdateHandler;
	    AfterColumnMoveHandler = passin.AfterColumnMoveHandler;
	    AfterColumnSizeChangeHandler = passin.AfterColumnSizeChangeHandler;
	    AfterEnterEditModeHandler = passin.AfterEnterEditModeHandler;
	    AfterExitEditModeHandler = passin.AfterExitEditModeHandler;
	    AfterRowActivateHandler = passin.AfterRowActivateHandler;
	    AfterRowCollapsedHandler = passin.AfterRowCollapsedHandler;
	    AfterRowDeletedHandler = passin.AfterRowDeletedHandler;
	    AfterRowTemplateCloseHandler = passin.AfterRowTemplateCloseHandler;
	    AfterRowTemplateOpenHandler = passin.AfterRowTemplateOpenHandler;
	    AfterRowExpandedHandler = passin.AfterRowExpandedHandler;
	    AfterRowInsertHandler = passin.AfterRowInsertHandler;
	    AfterRowSizeChangeHandler = passin.AfterRowSizeChangeHandler;
	    AfterSelectChangeHandler = passin.AfterSelectChangeHandler;
	    BeforeCellChangeHandler = passin.BeforeCellChangeHandler;
	    BeforeCellUpdateHandler = passin.BeforeCellUpdateHandler;
	    BeforeColumnMoveHandler = passin.BeforeColumnMoveHandler;
	    BeforeColumnSizeChangeHandler = passin.BeforeColumnSizeChangeHandler;
	    BeforeEnterEditModeHandler = passin.BeforeEnterEditModeHandler;
	    BeforeExitEditModeHandler = passin.BeforeExitEditModeHandler;
	    BeforeRowActivateHandler = passin.BeforeRowActivateHandler;
	    BeforeRowCollapsedHandler = passin.BeforeRowCollapsedHandler;
	    BeforeRowDeletedHandler = passin.BeforeRowDeletedHandler;
	    BeforeRowTemplateCloseHandler = passin.BeforeRowTemplateCloseHandler;
	    BeforeRowTemplateOpenHandler = passin.BeforeRowTemplateOpenHandler;
	    BeforeRowExpandedHandler = passin.BeforeRowExpandedHandler;
	    BeforeRowInsertHandler = passin.BeforeRowInsertHandler;
	    BeforeRowSizeChangeHandler = passin.BeforeRowSizeChangeHandler;
	    BeforeSelectChangeHandler = passin.BeforeSelectChangeHandler;
	    DblClickHandler = passin.DblClickHandler;
	    EditKeyDownHandler = passin.EditKeyDownHandler;
	    EditKeyUpHandler = passin.EditKeyUpHandler;
	    GridCornerImageClickHandler = passin.GridCornerImageClickHandler;
	    CellChangeHandler = passin.CellChangeHandler;
	    CellClickHandler = passin.CellClickHandler;
	    ClickCellButtonHandler = passin.ClickCellButtonHandler;
	    ColumnDragHandler = passin.ColumnDragHandler;
	    ColumnHeaderClickHandler = passin.ColumnHeaderClickHandler;
	    InitializeLayoutHandler = passin.InitializeLayoutHandler;
	    InitializeRowHandler = passin.InitializeRowHandler;
	    KeyDownHandler = passin.KeyDownHandler;
	    KeyUpHandler = passin.KeyUpHandler;
	    MouseDownHandler = passin.MouseDownHandler;
	    MouseOverHandler = passin.MouseOverHandler;
	    MouseOutHandler = passin.MouseOutHandler;
	    MouseUpHandler = passin.MouseUpHandler;
	    RowSelectorClickHandler = passin.RowSelectorClickHandler;
	    TemplateUpdateCellsHandler = passin.TemplateUpdateCellsHandler;
	    TemplateUpdateControlsHandler = passin.TemplateUpdateControlsHandler;
	    ValueListSelChangeHandler = passin.ValueListSelChangeHandler;
	    // The last five assignments fall outside the order of the others, but every property
	    // writes a different key, so the order of assignment does not change the result.
	    AfterSortColumnHandler = passin.AfterSortColumnHandler;
	    BeforeSortColumnHandler = passin.BeforeSortColumnHandler;
	    AfterRowUpdateHandler = passin.AfterRowUpdateHandler;
	    BeforeRowUpdateHandler = passin.BeforeRowUpdateHandler;
	    XmlHTTPResponseHandler = passin.XmlHTTPResponseHandler;

	    // Returns this instance so the call can be chained or used as an expression.
	    return this;
	}
    }
    // </ClientSideEventsClass>
}
