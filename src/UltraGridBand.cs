/*
 * Holds the settings of a grid band and resolves them against the layout that owns it. Scalar
 * settings live in a lazily created StateBag so they round-trip through ASP.NET view state, and
 * many have a Resolved getter that falls back to the layout's default when the band value is
 * NotSet, empty or at its default. Each style has a lazily created user object and a Merged cache
 * built once from it plus layout or sibling styles. Find and FindNext keep their search state on
 * the grid, and backup, commit and rollback swap the state bag while passing the call on to styles
 * and columns.
 */
namespace Infragistics.WebUI.UltraWebGrid {
  using System;
  using System.Globalization;
  using System.Text;
  using System.Data;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.ComponentModel.Design.Serialization;
  using System.Security.Permissions;
  using System.Web.Security;
  using System.Web.SessionState;
  using Infragistics.WebUI;
  using Infragistics.WebUI.Shared;
  using Infragistics.WebUI.Shared.Util;
  using System.Collections;
  using Infragistics.WebUI.UltraWebGrid.UltraCalc;
  using Infragistics.WebUI.CalcEngine;

  /// <summary>
  /// Record type for ultraGrid Band. <br />Contains indicators to display and edit columns data on this Band level and all needed metrics. 
  /// Also columns (instances of UltraGridColumn class), that belongs to this record can be accessed thrue columns property.
  /// </summary>
  public class UltraGridBand : KeyedObjectBase, IStateManager, ISupportRollback
  {
    /// <summary>
    /// Indentation returns this value when nothing is stored. IndentationResolved treats any band
    /// value equal to it as unset, so an explicit 22 still resolves to the layout's
    /// IndentationDefault.
    /// </summary>
    private const int indentationDefault = 22;
    /// <summary>
    /// Returned by GroupByRowDescriptionMask when nothing is stored.
    /// GroupByRowDescriptionMaskResolved compares the text against this constant, so a mask set to
    /// exactly this text also defers to the layout's mask. GroupByFormat fills the bracketed
    /// tokens.
    /// </summary>
    private const string groupByRowDescriptionMaskDefault = "[caption] : [value] ([count])";

    /// <summary>
    /// Stem of the calc reference name for a band with an empty Key. The band's index is appended,
    /// so a keyless band at index 2 is named "_Band_2" before escaping.
    /// </summary>
    const string NamePrefix = "_Band_";    
    /// <summary>
    /// Escaped calc reference name built by EnsureCalcReferenceNameInitialized from the Key, or
    /// from NamePrefix plus the index when there is no Key.
    /// </summary>
    private string nameOfCalcRef;
    /// <summary>
    /// Lower-cased form of nameOfCalcRef under the calc culture. Null means the names must be
    /// rebuilt on the next read of CalcReferenceName or NormalizedCalcReferenceName.
    /// </summary>
    private string cachedNormalizedCalcReferenceName;
    /// <summary>
    /// Key value the cached names were built from. A Key that differs from it triggers a rebuild,
    /// and ResetCalcReference clears it.
    /// </summary>
    internal string lastKey;

    /// <summary>
    /// Filled on first access through the getSummaries delegate and returned by every later access.
    /// </summary>
    private UltraGridBand.SummariesCollection summaries;	
    private RowEditItem rowEditItem;

    /// <summary>
    /// Second state bag for the ISupportRollback methods. After CreateBackup it holds the original
    /// bag, while _viewState holds the copy that receives new edits.
    /// </summary>
    private StateBag backupCopy;

    /// <summary>
    /// Set by IStateManager.TrackViewState. Style objects and the state bag that are created later
    /// read it, so they start tracking immediately.
    /// </summary>
    private bool isTrackingViewState;
    /// <summary>
    /// Created on first read of ViewState. Reset sets it to null, which drops every stored setting,
    /// and the rollback methods swap it with backupCopy.
    /// </summary>
    private StateBag _viewState;
    internal string sqlWhere = null;
    internal string sortOrder = "";
    internal string columnsOrder = null;
    internal int rowToExpand = -1;
    /// <summary>
    /// Each style below comes as a pair: the user style, created on the first read of its public
    /// property, and a Merged cache, built on the first read of the Merged property. Nothing here
    /// clears a Merged cache except its setter, so a change to a user or layout style after the
    /// first Merged read is not seen until the cache is set back to null.
    /// </summary>
    private GridItemStyle rowStyle = null;
    private GridItemStyle rowStyleMerged = null;
    private GridItemStyle rowExpAreaStyle = null;
    private GridItemStyle rowExpAreaStyleMerged = null;
    internal GridItemStyle selectedRowStyle = null;
    private GridItemStyle selectedRowStyleMerged = null;
    internal GridItemStyle editCellStyle = null;
    private GridItemStyle editCellStyleMerged = null;
    internal GridItemStyle groupByRowStyle = null;
    private GridItemStyle groupByRowStyleMerged = null;
    internal GridItemStyle selectedGroupByRowStyle = null;
    private GridItemStyle selectedGroupByRowStyleMerged = null;
    internal GridItemStyle rowSelectorStyle = null;
    private GridItemStyle rowSelectorStyleMerged = null;
    private GridItemStyle rowAlternateStyle = null;
    private GridItemStyle rowAlternateStyleMerged = null;
    /// <summary>
    /// Created by the constructor and created again by the Columns getter if it is null. setColumns
    /// can replace it outright.
    /// </summary>
    private ColumnsCollection columns = null;
    internal GridItemStyle headerStyle = null;
    private GridItemStyle headerStyleMerged = null;
    internal GridItemStyle selectedHeaderStyle = null;
    private GridItemStyle selectedHeaderStyleMerged = null;
    /// <summary>
    /// Created on the first read of SortedColumns. HasSortedColumns tests the field directly, so
    /// the check never creates the collection.
    /// </summary>
    private SortedColsCollection sortedColumns = null;
    /// <summary>
    /// Owning layout, the same field that Layout exposes. The Resolved and Merged getters
    /// dereference it without a null check, so it must be assigned before they are read.
    /// </summary>
    private UltraGridLayout lo = null;
    /// <summary>
    /// These two fields are separate from the AllowColSizing and RowSizing properties, which read
    /// and write the state bag instead.
    /// </summary>
    internal AllowSizing allowColSizing = AllowSizing.NotSet;
    internal AllowSizing rowSizing = AllowSizing.NotSet;
    internal GridItemStyle footerStyle = null;
    private GridItemStyle footerStyleMerged = null;
    /// <summary>
    /// Created on the first read of CalcReference once a layout is assigned. ResetCalcReference
    /// sets it back to null.
    /// </summary>
    private Infragistics.WebUI.UltraWebGrid.UltraCalc.BandReference calcReference = null;
    /// <summary>
    /// Both counters are only ever incremented in this class. A caller that kept an earlier value
    /// can tell that a bump has happened since then.
    /// </summary>
    private int columnsVersion = 0;
    private int groupByHierarchyVersion = 0;
    private GridItemStyle formulaErrorStyle = null;
    private GridItemStyle formulaErrorStyleMerged = null;
    internal PropertyDescriptor nextLevelPropDescriptor = null;
    private ITemplate rowEditTemplate = null;
    /// <summary>
    /// Created lazily by RowExpandEffects. HasRowExpandEffects tests this field, so the check does
    /// not create the object.
    /// </summary>
    private ExpandEffects rowExpandEffects = null;
    internal GridItemStyle rowTemplateStyle = null;
    private GridItemStyle rowTemplateStyleMerged = null;
    internal GridItemStyle fixedCellStyle = null;
    private GridItemStyle fixedCellStyleMerged = null;
    internal GridItemStyle fixedHeaderStyle = null;
    private GridItemStyle fixedHeaderStyleMerged = null;
    internal GridItemStyle fixedFooterStyle = null;
    private GridItemStyle fixedFooterStyleMerged = null;
    /// <summary>
    /// Row created by the most recent successful AddNew. Each later successful call replaces it.
    /// </summary>
    internal UltraGridRow addNewRow = null;

    /// <summary>
    /// Constructor for UltraGridBand class
    /// </summary>
    public UltraGridBand( )
    {
		    // The collection is built and linked to this band up front, so Columns returns a
		    // collection on a fresh band without needing its fallback.
		    this.columns = new ColumnsCollection( );
		    this.columns.setBand( this );

        // Summaries starts out pointing at a factory. The first call creates the collection and
        // swaps the delegate for a plain getter, so later reads return the same instance without
        // any null check.
        getSummaries = new GetSummariesDelegate( CreateSummariesCollection );
    }

    /// <summary>
    /// Constructor for ultraGrid Band
    /// </summary>
    public UltraGridBand( bool bTrackViewState ) : this( )
    {
      // Passing true starts tracking before any setting is assigned, so later property sets are
      // marked dirty and are included when view state is saved.
      if (bTrackViewState) 
      {
        ( ( IStateManager )this ).TrackViewState( );
      }
    }

	#region Key
    [LocalizedCategory("LC_Data")]
	[DefaultValue("")]
	[NotifyParentProperty(true)]
    public override string Key 
    { 
      get
      {
        // A Key that was never assigned reads as the empty string. ToString and
        // EnsureCalcReferenceNameInitialized treat an empty Key as no key and fall back to the
        // band's index.
        object val = this.ViewState["Key"]; 
	      if (val != null)
		      return (string)val;
		    return "";
      }
      set
      {
        this.ViewState["Key"] = value;
      }
    }
	#endregion

    #region RowStyle
    [LocalizedCategory("LC_Styles")]
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_RowStyle")]
    [PersistenceMode( PersistenceMode.InnerProperty )]
    [DefaultValue(null)]
    public GridItemStyle RowStyle
    {
      get 
      {
        // Reading RowStyle creates the style, which makes HasRowStyle true from then on. Code that
        // only wants to test for a style should use HasRowStyle. The new style tracks view state
        // only if the band already does.
        if ( null == this.rowStyle )
          this.rowStyle = new GridItemStyle( this.IsTrackingViewState );
        return this.rowStyle; 
      }
      set
      {
        this.rowStyle = value;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal GridItemStyle RowStyleMerged
    {
      get 
      {
        if ( null == this.rowStyleMerged )
        {
          // HasRowStyle is tested here instead of reading RowStyle, so building the merged style
          // does not create an empty user style as a side effect.
          this.rowStyleMerged = new GridItemStyle();
          if (this.HasRowStyle)
            this.rowStyleMerged.CopyFrom( this.RowStyle ); 
          if ( this.Layout.MergeStyles )
          {
            // The layout's merged row style is merged in once in full. The next call merges it
            // again with the attribute list limited to height.
            this.rowStyleMerged.MergeWith( this.Layout.RowStyleMerged );
            this.rowStyleMerged.MergeWith(this.Layout.RowStyleMerged, "height" );
          }
        }
        return this.rowStyleMerged; 
      }
      set{rowStyleMerged = value;}
    }
    #endregion //RowStyle

    #region RowExpAreaStyle
    [LocalizedCategory("LC_Styles")]
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_RowExpAreaStyle")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [DefaultValue(null)]
    public GridItemStyle RowExpAreaStyle
    {
      get 
      {
        if ( null == this.rowExpAreaStyle )
          this.rowExpAreaStyle = new GridItemStyle( this.IsTrackingViewState );
        return this.rowExpAreaStyle; 
      }
      set
      {
        this.rowExpAreaStyle = value;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal GridItemStyle RowExpAreaStyleMerged
    {
      get 
      {
        if ( null == this.rowExpAreaStyleMerged )
        {
          // The band's own expansion-area style is copied first. Under MergeStyles it then
          // receives only the background and padding attributes of the band's merged header style,
          // followed by the layout's default expansion-area style.
          this.rowExpAreaStyleMerged = new GridItemStyle(); 
          if (this.HasRowExpAreaStyle )
            this.rowExpAreaStyleMerged.CopyFrom( this.RowExpAreaStyle );                         
          if ( this.Layout.MergeStyles )
          {
            // Reading HeaderStyleMerged here builds and caches the header cache too, if it did not
            // exist yet.
            rowExpAreaStyleMerged.MergeWith( this.HeaderStyleMerged , "background;padding" );
            rowExpAreaStyleMerged.MergeWith( this.Layout.RowExpAreaStyleDefault );
          }
        }
        return this.rowExpAreaStyleMerged; 
      }
      set{rowExpAreaStyleMerged = value;}
    }
    #endregion //RowExpAreaStyle

    #region SelectedRowStyle
    [LocalizedCategory("LC_Styles")]
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_SelectedRowStyle")]
    [PersistenceMode( PersistenceMode.InnerProperty )]
    [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
    public GridItemStyle SelectedRowStyle
    {
      get 
      {
        if ( null == this.selectedRowStyle )
         this.selectedRowStyle = new GridItemStyle( this.IsTrackingViewState );        
        return this.selectedRowStyle; 
      }
      set
      {
        this.selectedRowStyle = value;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal GridItemStyle SelectedRowStyleMerged
    {
      get 
      {
        if ( null == this.selectedRowStyleMerged )
        {
          // Uses the lo field directly. It is the same layout object that Layout returns in the
          // other Merged getters.
          this.selectedRowStyleMerged = new GridItemStyle(); 
          if (this.HasSelectedRowStyle)
            this.selectedRowStyleMerged.CopyFrom( this.SelectedRowStyle );                           
          if ( this.lo.MergeStyles )
            this.selectedRowStyleMerged.MergeWith( this.lo.SelectedRowStyleMerged );
        }
        return this.selectedRowStyleMerged; 
      }
      set{selectedRowStyleMerged = value;}
    }
    #endregion //SelectedRowStyle

    #region EditCellStyle
    [LocalizedCategory("LC_Styles")]
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_EditCellStyle")]
    [PersistenceMode( PersistenceMode.InnerProperty )]
    [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
    public GridItemStyle EditCellStyle
    {
      get 
      {
        if ( null == this.editCellStyle )
          this.editCellStyle = new GridItemStyle( this.IsTrackingViewState );
        return this.editCellStyle; 
      }
      set
      {
        this.editCellStyle = value;
      }
    }
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal GridItemStyle EditCellStyleMerged
    {
      get 
      {
        if ( null == this.editCellStyleMerged )
        {
          // Edit cells merge only with the layout's default edit-cell style, not with any other
          // style of this band.
          this.editCellStyleMerged = new GridItemStyle(); 
          if (this.HasEditCellStyle)
            this.editCellStyleMerged.CopyFrom( this.EditCellStyle );                           
          if ( this.Layout.MergeStyles )
            this.editCellStyleMerged.MergeWith( this.Layout.EditCellStyleDefault );
        }
        return this.editCellStyleMerged; 
      }
      set{editCellStyleMerged = value;}
    }    
    #endregion //EditCellStyle
		
	#region GridID
	/// <summary>
	/// Gets the id of the grid
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string GridID
	{
		get
		{
			// Stays empty when the id cannot be reached, so callers get an empty string and not an
			// exception.
			string gridID = string.Empty;

			try
			{
				// Either lo or its Grid can be null here. Either case throws
				// NullReferenceException, which the catch below turns into the empty id.
				gridID = this.lo.Grid.ID;
			}
			catch (NullReferenceException) 
			{
				// exception will occur if the band has not been
				// implicitly associated with the grid. this occurs
				// at design time. for this case, simply ignore and
				// return an empty id
			}
			
			return gridID;
		}
	}
	#endregion
	
	#region GroupByRowStyle
    [LocalizedCategory("LC_Styles")]
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_GroupByRowStyle")]
    [PersistenceMode( PersistenceMode.InnerProperty )]
    [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
    public GridItemStyle GroupByRowStyle
    {
      get 
      {
        if ( null == this.groupByRowStyle )
          this.groupByRowStyle = new GridItemStyle( this.IsTrackingViewState );        
        return this.groupByRowStyle; 
      }
      set
      {
        this.groupByRowStyle = value;
      }
    }
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal GridItemStyle GroupByRowStyleMerged
    {
      get 
      {
        if ( null == this.groupByRowStyleMerged )
        {
          // The band's group-by row style is copied first, then the layout's merged group-by row
          // style is merged in when MergeStyles is set.
          this.groupByRowStyleMerged = new GridItemStyle(); 
          if (this.HasGroupByRowStyle)
            this.groupByRowStyleMerged.CopyFrom( this.GroupByRowStyle );                                       
          if ( this.Layout.MergeStyles )
            this.groupByRowStyleMerged.MergeWith( this.Layout.GroupByRowStyleMerged );
        }
        return this.groupByRowStyleMerged; 
      }
      set{groupByRowStyleMerged = value;}
    }    
    #endregion //GroupByRowStyle

    #region SelectedGroupByRowStyle
    [LocalizedCategory("LC_Styles")]
    [NotifyParentProperty( true )]
    [LocalizedDescription("LD_UltraGridBand_P_SelectedGroupByRowStyle")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
    public GridItemStyle SelectedGroupByRowStyle
    {
      get 
      {
        if ( null == this.selectedGroupByRowStyle )
         this.selectedGroupByRowStyle = new GridItemStyle( this.IsTrackingViewState );
        return this.selectedGroupByRowStyle; 
      }
      set
      {
        this.selectedGroupByRowStyle = value;
      }
    }
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal GridItemStyle SelectedGroupByRowStyleMerged
    {
      get 
      {
        if ( null == this.selectedGroupByRowStyleMerged )
        {
          this.selectedGroupByRowStyleMerged = new GridItemStyle(); 
          if (this.HasSelectedGroupByRowStyle)
            this.selectedGroupByRowStyleMerged.CopyFrom( this.SelectedGroupByRowStyle );          
          // The selected-row merged style is merged in before the group-by row merged style.
          // Swapping the two calls changes which source is consulted first.
          if ( this.lo.MergeStyles )
          {
            this.selectedGroupByRowStyleMerged.MergeWith( this.SelectedRowStyleMerged );
            this.selectedGroupByRowStyleMerged.MergeWith( this.GroupByRowStyleMerged );
          }
        }
        return this.selectedGroupByRowStyleMerged; 
      }
      set{selectedGroupByRowStyleMerged = value;}
    }    
    #endregion //SelectedGroupByRowStyle
    
    #region RowSelectors
    [NotifyParentProperty(true)]
    [DefaultValue( RowSelectors.NotSet )]
    public RowSelectors RowSelectors
    {
      get 
      {
        // Nothing stored reads as NotSet. RowSelectorsResolved replaces NotSet with the layout
        // default.
        object o = this.ViewState["RowSelectors"];
        return (o == null) ? RowSelectors.NotSet : (RowSelectors)o;
      }
      set
      {
        this.ViewState["RowSelectors"] = value;
      }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public RowSelectors RowSelectorsResolved
    {
      get
      {
        // Only NotSet defers to lo.RowSelectorsDefault. Any explicit value, including one that
        // turns selectors off, is returned as is.
        if(this.RowSelectors == RowSelectors.NotSet)
          return this.lo.RowSelectorsDefault;
        else
          return this.RowSelectors;
      }
    }
    #endregion
    
    #region RowSelectorStyle
    [LocalizedCategory("LC_Styles")]
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_RowSelectorStyle")]
    [PersistenceMode( PersistenceMode.InnerProperty )]
    [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
    public GridItemStyle RowSelectorStyle
    {
      get 
      {
         // Created on first read, like the other user styles. HasRowSelectorStyle tests the field
         // without creating it.
         if ( null == this.rowSelectorStyle )
           this.rowSelectorStyle = new GridItemStyle( this.IsTrackingViewState );
        return this.rowSelectorStyle; 
      }
      set
      {
        this.rowSelectorStyle = value;
      }
    }
    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal GridItemStyle RowSelectorStyleMerged
    {
      get 
      {
        if ( null == this.rowSelectorStyleMerged )
        {
          this.rowSelectorStyleMerged = new GridItemStyle(); 
          if (this.HasRowSelectorStyle)
            this.rowSelectorStyleMerged.CopyFrom( this.RowSelectorStyle );                  
          if ( this.Layout.MergeStyles )
          {
            // The layout's default selector style is merged first. Next comes only the width from
            // the layout's merged selector style. Last, the listed border, color, cursor,
            // background-image, alignment and text-wrapping attributes come from the band's merged
            // header style.
            this.rowSelectorStyleMerged.MergeWith( this.Layout.RowSelectorStyleDefault );
            this.rowSelectorStyleMerged.MergeWith( this.Layout.RowSelectorStyleMerged, "width");
            this.rowSelectorStyleMerged.MergeWith( HeaderStyleMerged, "background;border-color;border-left-color;border-top-color;border-right-color;border-bottom-color;border-style;border-width;border-left-width;border-top-width;border-right-width;border-bottom-width;color;cursor;background-image;text-align;vertical-align;white-space;text-overflow;");

          }
        }
        return this.rowSelectorStyleMerged; 
      }
      set{rowSelectorStyleMerged = value;}
    }    
    #endregion //RowSelectorStyle

    #region DataKeyField
    [DefaultValue("")]
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_DataKeyField")]
    [Editor(typeof(DataKeyFieldEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string DataKeyField
    {
      get 
      {
        // Nothing stored reads as null, although the designer default attribute says empty string.
        object val = this.ViewState["DataKeyField"]; 
        return val != null ? (string)val : null;
      }
      set
      {
        this.ViewState["DataKeyField"] = value; 
      }
    }
    #endregion //DataKeyField

    #region RowAlternateStyle
    [LocalizedCategory("LC_Styles")]
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_RowAlternateStyle")]
    [PersistenceMode( PersistenceMode.InnerProperty )]
    [DefaultValue(null)]
    public GridItemStyle RowAlternateStyle
    {
      get 
      {
        if ( null == this.rowAlternateStyle )
          this.rowAlternateStyle = new GridItemStyle( this.IsTrackingViewState );
        return this.rowAlternateStyle; 
      }
      set
      {
        this.rowAlternateStyle = value;
      }
    }
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal GridItemStyle RowAlternateStyleMerged
    {
      get 
      {
        if ( null == this.rowAlternateStyleMerged )
        {
          // The band row style, when present, is copied first and the alternate style is copied on
          // top of it. Attributes the alternate style does not set therefore come from the band
          // row style before any layout merging.
          this.rowAlternateStyleMerged = new GridItemStyle(); 
          
          if (this.HasRowStyle )
            this.rowAlternateStyleMerged.CopyFrom( this.RowStyle );        
          
          if (this.HasRowAlternateStyle )
            this.rowAlternateStyleMerged.CopyFrom( this.RowAlternateStyle );
          
          if ( this.Layout.MergeStyles )
          {
            // The layout's merged alternate style is merged in full, then once more with only
            // height, the same pattern RowStyleMerged uses.
            this.rowAlternateStyleMerged.MergeWith( this.Layout.RowAlternateStyleMerged );
            this.rowAlternateStyleMerged.MergeWith( this.Layout.RowAlternateStyleMerged, "height" );
          }
        }
        return this.rowAlternateStyleMerged; 
      }
      set{rowAlternateStyleMerged = value;}
    } 
    #endregion//RowAlternateStyle

    #region Columns
    [LocalizedDescription("LD_UltraGridBand_P_Columns")]
    [Editor(typeof(ColumnsEditor),typeof(System.Drawing.Design.UITypeEditor))]
    public ColumnsCollection Columns
    {
	    get 
	    {
	      // Covers the case where setColumns left the field null: a new empty collection is linked
	      // to this band.
	      if ( null == this.columns )
	      {
	        this.columns = new ColumnsCollection( );
	        this.columns.setBand( this );
	      }
	      return this.columns;
	    }
    }
    [EditorBrowsable ( EditorBrowsableState.Never )]
    protected bool ShouldSerializeColumns()
    {
		    // Designer serialization hook. A null or empty collection is not written. ResetColumns
		    // also uses it to decide whether there is anything to clear.
		    if ( null == this.columns )
			    return false;
		    if ( this.columns.Count == 0 )
			    return false;
		    return true;
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void ResetColumns()
    {
		    // When there are no columns, nothing is cleared and the designer is not notified.
		    if ( !this.ShouldSerializeColumns())
			    return;

		    this.columns.Clear();
        // The columns are already cleared at this point. Without a layout there is no grid to
        // notify, so the method stops.
        if (null == this.lo)
          return;
            
        UltraWebGrid grid = this.lo.Grid;
        // The designer is notified only at design time, and both the grid's Columns and Bands
        // properties are reported as changed.
        if ( null != grid && grid.IsDesign )
        {
          Infragistics.WebUI.Shared.Style.UpdateDesigner(grid, "Columns");
          Infragistics.WebUI.Shared.Style.UpdateDesigner(grid, "Bands");
        }
    }
    internal void setColumns( ColumnsCollection columns )
    {
        // Replaces the collection without calling setBand, so linking the new collection to this
        // band is the caller's job.
        this.columns = columns;
    }

    #endregion //Columns

    #region DefaultColWidth
    [LocalizedDescription("LD_UltraGridBand_P_DefaultColWidth")]
    [DefaultValue(typeof(Unit),"")]
    [NotifyParentProperty(true)]
    public Unit DefaultColWidth
    {
      get 
      {
        object val = this.ViewState["DefaultColWidth"]; 
        // Nothing stored reads as Unit.Empty, the designer default, meaning the band sets no
        // column width of its own.
        return val != null ? (Unit)val : Unit.Empty;
      }
      set
      {
        this.ViewState["DefaultColWidth"] = value; 
      }
    }
    #endregion //DefaultColWidth

    #region DefaultRowHeight
    [LocalizedDescription("LD_UltraGridBand_P_DefaultRowHeight")]
    [DefaultValue(typeof(Unit),"")]
    [NotifyParentProperty(true)]
    public Unit DefaultRowHeight
    {
      get 
      {
        object val = this.ViewState["DefaultRowHeight"];
        return val != null ? (Unit)val : Unit.Empty;
      }
      set
      {
        this.ViewState["DefaultRowHeight"] = value; 
      }
    }
    internal Unit RowHeightResolved
    {
      get
      {
        // An empty default height, which is also the unset value, defers to lo.RowHeightDefault.
        // Any non-empty Unit, even zero pixels, is used as given.
        if (DefaultRowHeight.IsEmpty)
          return lo.RowHeightDefault;
        else
          return DefaultRowHeight;
      }
    }
    #endregion //DefaultRowHeight

    #region Expandable
    [LocalizedDescription("LD_UltraGridBand_P_Expandable")]
    [DefaultValue(Expandable.NotSet)]
    [NotifyParentProperty(true)]
    public Expandable Expandable
    {
      get 
      {
        object o = this.ViewState["Expandable"];
        return (o == null) ? Expandable.NotSet : (Expandable)o;
      }
      set
      {
        this.ViewState["Expandable"] = value;
      }
    }

    internal Expandable ExpandableResolved
    {
      get
      {
        // Only NotSet defers to lo.ExpandableDefault.
        if(this.Expandable == Expandable.NotSet)
          return this.lo.ExpandableDefault;
        else
          return this.Expandable;
      }
    }
    #endregion //Expandable


    #region Index
    [LocalizedDescription("LD_UltraGridBand_P_Index")]
    [DefaultValue( 0 )]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public int Index
    {
      get 
      {
        // A band outside any collection reports -1. Otherwise the position comes from IndexOf on
        // every read, so it changes when bands are inserted or removed before this one.
        if ( PrimaryCollection == null ) return -1;
        BandsCollection bands = (BandsCollection) PrimaryCollection;
        
        return bands.IndexOf(this);
      }
    }

	internal void setPrimaryCollection( BandsCollection bands )
	{
		// Sets the collection that Index searches and that EnsureCalcReferenceNameInitialized
		// checks for duplicate generated names.
		this.PrimaryCollection = bands;
	}
    #endregion //Index

    #region Tag
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public object Tag
    {
      get 
      {
        // Anything assigned to Tag is stored in the state bag, so it goes through view-state
        // serialization when the band saves its state.
        object val = this.ViewState["Tag"]; 
        return val != null ? val : null;
      }
      set
      {
        this.ViewState["Tag"] = value; 
      }
    }   
    #endregion //Tag

    #region AddButtonCaption
    [DefaultValue("")]
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_AddButtonCaption")]        
    public string AddButtonCaption
    {
      get 
      {
        // Nothing stored reads as null.
        object val = this.ViewState["AddButtonCaption"]; 
        return val != null ? (string)val : null;
      }
      set
      {
        this.ViewState["AddButtonCaption"] = value; 
      }
    }   
    #endregion //AddButtonCaption

    #region AddButtonToolTip
    [DefaultValue("")]    
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_AddButtonToolTipText")]        
    public string AddButtonToolTipText
    {
      get 
      {
        object val = this.ViewState["AddButtonToolTipText"]; 
        return val != null ? (string)val : null;
      }
      set
      {
        this.ViewState["AddButtonToolTipText"] = value; 
      }
    }   
    #endregion //AddButtonToolTip

    #region AllowAdd
    [LocalizedDescription("LD_UltraGridBand_P_AllowAdd")]            
    [DefaultValue(AllowAddNew.NotSet)]
    [NotifyParentProperty(true)]
    public AllowAddNew AllowAdd
    {
      get 
      {
        // Nothing stored reads as NotSet. AddNew accepts adding when either this value or the
        // layout default is Yes.
        object val = this.ViewState["AllowAdd"]; 
        return val != null ? (AllowAddNew)val : AllowAddNew.NotSet; 
      }
      set
      {
        this.ViewState["AllowAdd"] = value; 
      }
    }   
    #endregion //AllowAdd

    #region AllowDelete
    [LocalizedDescription("LD_UltraGridBand_P_AllowDelete")]        
    [DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowDelete.NotSet)]
    [NotifyParentProperty(true)]
    public AllowDelete AllowDelete
    {
      get 
      {
        object val = this.ViewState["AllowDelete"]; 
        return val != null ? (AllowDelete)val : AllowDelete.NotSet; 
      }
      set
      {
        this.ViewState["AllowDelete"] = value; 
      }
    }   

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public AllowDelete AllowDeleteResolved
    {
      get
      {
        // Reads the raw bag entry. A missing entry and a stored NotSet both fall back to
        // lo.AllowDeleteDefault.
        object val = this.ViewState["AllowDelete"]; 
        return ( val != null && (AllowDelete)val != AllowDelete.NotSet) ? (AllowDelete)val : this.lo.AllowDeleteDefault; 
      }
    }

    #endregion //AllowDelete

    #region HeaderClickAction
    [LocalizedDescription("LD_UltraGridBand_P_HeaderClickAction")]
    [NotifyParentProperty(true)]
    [ DefaultValue( Infragistics.WebUI.UltraWebGrid.HeaderClickAction.NotSet ) ]
    public HeaderClickAction HeaderClickAction
    {
      get 
      {
        // Nothing stored reads as NotSet. No resolved form is defined in this class.
        object val = this.ViewState["HeaderClickAction"]; 
        return val != null ? (HeaderClickAction)val : HeaderClickAction.NotSet; 
      }
      set
      {
        this.ViewState["HeaderClickAction"] = value; 
      }
    }   

    #endregion //HeaderClickAction

    #region HeaderStyle
    [LocalizedCategory("LC_Styles")]
    [LocalizedDescription("LD_UltraGridBand_P_HeaderStyle")]
    [NotifyParentProperty(true)]
    [PersistenceMode( PersistenceMode.InnerProperty )]
    [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
    public GridItemStyle HeaderStyle
    {
      get 
      {
        if ( null == this.headerStyle )
          this.headerStyle = new GridItemStyle( this.IsTrackingViewState );        
        return this.headerStyle; 
      }
      set
      {
        this.headerStyle = value;
      }
    }
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal GridItemStyle HeaderStyleMerged
    {
      get 
      {
        if ( null == this.headerStyleMerged )
        {
          // The band's header style, when present, is copied and then the layout's merged header
          // style is merged in. Several other Merged getters read this cache, so it is often built
          // indirectly.
          this.headerStyleMerged = new GridItemStyle(); 
          if (this.HasHeaderStyle)
            this.headerStyleMerged.CopyFrom( this.HeaderStyle ); 
          if ( this.Layout.MergeStyles )
            this.headerStyleMerged.MergeWith( this.Layout.HeaderStyleMerged );
        }
        return this.headerStyleMerged; 
      }
      set{headerStyleMerged = value;}
    }   
    #endregion //HeaderStyle

    #region SelectedHeaderStyle
    [LocalizedCategory("LC_Styles")]
    [LocalizedDescription("LD_UltraGridBand_P_SelectedHeaderStyle")]
    [NotifyParentProperty(true)]
    [PersistenceMode( PersistenceMode.InnerProperty )]
    [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
    public GridItemStyle SelectedHeaderStyle
    {
      get 
      {
        if ( null == this.selectedHeaderStyle )
         this.selectedHeaderStyle = new GridItemStyle( this.IsTrackingViewState );
        return this.selectedHeaderStyle; 
      }
      set
      {
        this.selectedHeaderStyle = value;
      }
    }
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal GridItemStyle SelectedHeaderStyleMerged
    {
      get 
      {
        if ( null == this.selectedHeaderStyleMerged )
        {
          // The selected-row merged style is merged before the header merged style, the same order
          // SelectedGroupByRowStyleMerged uses with its group-by counterpart.
          this.selectedHeaderStyleMerged = new GridItemStyle(); 
          if (this.HasSelectedHeaderStyle)
            this.selectedHeaderStyleMerged.CopyFrom( this.SelectedHeaderStyle );          
          if ( this.lo.MergeStyles )
          {
            this.selectedHeaderStyleMerged.MergeWith( this.SelectedRowStyleMerged );
            this.selectedHeaderStyleMerged.MergeWith( this.HeaderStyleMerged );
          }
        }
        return this.selectedHeaderStyleMerged; 
      }
      set{selectedHeaderStyleMerged = value;}
    }    
    #endregion //SelectedHeaderStyle

    #region Hidden
    [LocalizedDescription("LD_UltraGridBand_P_Hidden")]
    [NotifyParentProperty(true)]
    [DefaultValue( false )]
    public bool Hidden
    {
      get 
      {
        // A missing entry reads as false.
        object val = this.ViewState["Hidden"]; 
        return val != null && ((bool)val); 
      }
      set
      {
        this.ViewState["Hidden"] = value; 
      }
    }
    #endregion //Hidden

    #region Indentation
    [NotifyParentProperty(true)]
    [DefaultValue( indentationDefault )]
    [LocalizedDescription("LD_UltraGridBand_P_Indentation")]
    public int Indentation
    {
      get 
      {
        object val = this.ViewState["Indentation"]; 
        // Nothing stored reads as indentationDefault (22), the same value that IndentationResolved
        // treats as unset.
        return val != null ? (int)val : indentationDefault;
      }
      set
      {
        this.ViewState["Indentation"] = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public int IndentationResolved
    {
      get
      {
        // Starts from the layout default and takes the band value only when it differs from 22.
        // For example, band 30 with layout 15 gives 30, while an unset band or an explicit 22 with
        // layout 15 gives 15.
        int returnValue = this.Layout.IndentationDefault;
        if(this.Indentation != indentationDefault)
          returnValue = this.Indentation;
      
        return returnValue;
      }
    }
    #endregion //Indentation

    #region Sorting

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public bool HasSortedColumns
      {
        // True only when the collection exists and holds at least one column. Testing the field
        // avoids the SortedColumns getter, which would create the collection.
        get{return this.sortedColumns != null && this.sortedColumns.Count != 0;}
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public SortedColsCollection SortedColumns
      {
        get
        {
          // Created on the first read and linked to this band, so every read after that returns
          // the same collection.
          if(this.sortedColumns == null)
          {
            this.sortedColumns = new SortedColsCollection();
            this.sortedColumns.setBand( this );
          }          
          
          return this.sortedColumns;
        }
      }
    #endregion //Sorting
    
    #region ColFootersVisible
    [LocalizedDescription("LD_UltraGridBand_P_ColFootersVisible")]
    [NotifyParentProperty(true)]
    [DefaultValue(ShowMarginInfo.NotSet)]
    public ShowMarginInfo ColFootersVisible
    {
      get 
      {
        object val = this.ViewState["ColFootersVisible"]; 
        return val != null ? (ShowMarginInfo)val : ShowMarginInfo.NotSet; 
      }
      set
      {
        this.ViewState["ColFootersVisible"] = value; 
      }
    } 

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ShowMarginInfo ColFootersVisibleResolved
    {
      get 
      {
        // Only NotSet defers to lo.ColFootersVisibleDefault.
        return this.ColFootersVisible == ShowMarginInfo.NotSet ? this.lo.ColFootersVisibleDefault : this.ColFootersVisible; 
      }
    }   
    #endregion //ColFootersVisible

    #region ColHeadersVisible
    [LocalizedDescription("LD_UltraGridBand_P_ColHeadersVisible")]
    [NotifyParentProperty(true)]
    [DefaultValue(ShowMarginInfo.NotSet)]
    public ShowMarginInfo ColHeadersVisible
    {
      get 
      {
        object val = this.ViewState["ColHeadersVisible"]; 
        return val != null ? (ShowMarginInfo)val : ShowMarginInfo.NotSet; 
      }
      set
      {
        this.ViewState["ColHeadersVisible"] = value; 
      }
    } 
	
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ShowMarginInfo ColHeadersVisibleResolved
	{
		get 
		{
			// Only NotSet defers to lo.ColHeadersVisibleDefault.
			return this.ColHeadersVisible == ShowMarginInfo.NotSet ? this.lo.ColHeadersVisibleDefault : this.ColHeadersVisible; 
		}
	}    
    #endregion //ColHeadersVisible

    #region CurrentRowImage
    [LocalizedDescription("LD_UltraGridBand_P_CurrentRowImage")]
    [NotifyParentProperty(true)]
    [DefaultValue("")]
    public string CurrentRowImage
    {
      get 
      {
        // Nothing stored reads as the empty string, which CurrentRowImageResolved treats as unset.
        object val = this.ViewState["CurrentRowImage"]; 
        return val != null ? (string)val : ""; 
      }
      set
      {
        // Backslashes are turned into forward slashes before storing. For example, "img\tri.gif"
        // is stored as "img/tri.gif". Assigning null throws when Replace is called on it.
        string URL = value;
        URL = URL.Replace('\\','/');
        this.ViewState["CurrentRowImage"] = URL;          
      }
    } 
    
    internal string CurrentRowImageResolved
    {
      get
      {
        // An empty value uses the layout's resolved image. Any other value goes through
        // LocalImgPath, with "ig_tblTri.gif" as the fallback name.
        if (this.CurrentRowImage == "")
          return this.lo.ImageUrls.CurrentRowImageResolved;
        else
          return this.LocalImgPath(this.CurrentRowImage ,"ig_tblTri.gif");
      }
    }
    #endregion //CurrentRowImage

    #region CurrentEditRowImage
    [DefaultValue("")]
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_CurrentEditRowImage")]
    public string CurrentEditRowImage
    {
      get 
      {
        object val = this.ViewState["CurrentEditRowImage"]; 
        return val != null ? (string)val : ""; 
      }
      set
      {
        // Same slash normalization as CurrentRowImage. A null value throws in Replace.
        string URL = value;
        URL = URL.Replace('\\','/');
        
        this.ViewState["CurrentEditRowImage"] = URL;
      }
    } 

    internal string CurrentEditRowImageResolved
    {
      get
      {
        // An empty value uses the layout's resolved edit-row image. Any other value is resolved by
        // LocalImgPath.
        if (this.CurrentEditRowImage == "")
          return this.lo.ImageUrls.CurrentEditRowImageResolved;
        else
          return this.LocalImgPath(this.CurrentEditRowImage,"ig_tblTriEdit.gif");
      }
    }
    #endregion //CurrentEditRowImage

    #region CollapseImage
    [NotifyParentProperty(true)]
    [DefaultValue("")]
    [LocalizedDescription("LD_UltraGridBand_P_CollapseImage")]
    public string CollapseImage
    {
      get 
      {
        object val = this.ViewState["CollapseImage"]; 
        return val != null ? (string)val : ""; 
      }
      set
      {
        // Same slash normalization as the other image properties.
        string URL = value;
        URL = URL.Replace('\\','/');
        
        this.ViewState["CollapseImage"] = URL;
      }
    } 

	/// <summary>
	/// Turns an image setting into a URL for the client. Paths starting with "/", "./", "../" or
	/// "~" are resolved against the grid. Values containing "://" after their first character are
	/// returned unchanged. Other names are appended to the layout's resolved image directory, and
	/// an empty name is replaced by defImg.
	/// </summary>
	private string LocalImgPath( string img, string defImg )
	{
		if ( img != null && (img.StartsWith("/") || img.StartsWith("./")||img.StartsWith("../")||img.StartsWith("~")) )
			return Infragistics.WebUI.Shared.Util.ClientScript.ResolveUrl( img, this.lo.Grid );
		if ( img != null && img.IndexOf("://") > 0 )
			return img;
        
		if ( null == img || "" == img)
			img = defImg;

		// This write goes to the layout's ImageUrls object itself. Reading a band image can
		// therefore change shared layout state from null to empty.
		if (null == this.lo.ImageUrls.ImageDirectory)
			this.lo.ImageUrls.ImageDirectory = "";

		// Directory and file name are joined without adding a separator. A directory that resolves
		// to "./images/" plus "a.gif" gives "./images/a.gif", so the directory value must end with
		// its own slash.
		return Infragistics.WebUI.Shared.Util.ClientScript.ResolveImageDirectory( this.lo.ImageUrls.ImageDirectory, this.lo.Grid ) + img;
    }

    internal string CollapseImageResolved
    {
      get
      {
		// An empty value uses the layout's resolved collapse image. Any other value goes through
		// LocalImgPath with "ig_tblMinus.gif" as the fallback.
		if ( this.CollapseImage == "" )
          return this.lo.ImageUrls.CollapseImageResolved;
        else
          return this.LocalImgPath( this.CollapseImage, "ig_tblMinus.gif" );
      }
    }
    #endregion //CollapseImage

    #region ExpandImage
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_ExpandImage")]
    [DefaultValue("")]
    public string ExpandImage
    {
      get 
      {
        object val = this.ViewState["ExpandImage"]; 
        return val != null ? (string)val : "";
      }
      set
      {
        string URL = value;
        URL = URL.Replace('\\','/');
        
        this.ViewState["ExpandImage"] = URL;
      }
    } 

    internal string ExpandImageResolved
    {
      get
      {
        // An empty value uses the layout's resolved expand image. Any other value goes through
        // LocalImgPath with "ig_tblPlus.gif" as the fallback.
        if ( this.ExpandImage == "" )
          return this.lo.ImageUrls.ExpandImageResolved;
        else
          return this.LocalImgPath( this.ExpandImage, "ig_tblPlus.gif" );
      }
    }
    #endregion //ExpandImage

    #region Layout
    [DefaultValue(null)]
    internal UltraGridLayout Layout
    {
      get 
      {
        // Layout and lo are the same field. Code here uses both names interchangeably.
        return this.lo;            
      }
      set
      {
        this.lo = value;
      }
    }
    #endregion //Layout

       
    #region SelectType
    [NotifyParentProperty(true)]
    [DefaultValue(typeof(SelectType),"NotSet")]
    public SelectType SelectTypeCell
    {
      get 
      {
        // The three selection types are stored under separate keys and each reads NotSet when
        // absent. No resolved form is defined in this class.
        object val = this.ViewState["SelectTypeCell"]; 
        return val != null ? (SelectType)val : SelectType.NotSet; 
      }
      set
      {
        this.ViewState["SelectTypeCell"] = value; 
      }
    } 

    [DefaultValue(typeof(SelectType),"NotSet")]    
    [NotifyParentProperty(true)]
    public SelectType SelectTypeRow
    {
      get 
      {
        object val = this.ViewState["SelectTypeRow"]; 
        return val != null ? (SelectType)val : SelectType.NotSet; 
      }
      set
      {
        this.ViewState["SelectTypeRow"] = value;           
      }
    } 

    [NotifyParentProperty(true)]
    [DefaultValue(typeof(SelectType),"NotSet")]
    public SelectType SelectTypeCol
    {
      get 
      {
        object val = this.ViewState["SelectTypeCol"]; 
        return val != null ? (SelectType)val : SelectType.NotSet; 
      }
      set
      {
        this.ViewState["SelectTypeCol"] = value; 
      }
    } 
    #endregion //SelectType

    #region CellClickAction
    [DefaultValue(typeof(CellClickAction),"NotSet")]
    [NotifyParentProperty(true)]
    public CellClickAction CellClickAction
    {
      get 
      {
        // Nothing stored reads as NotSet.
        object val = this.ViewState["CellClickAction"]; 
        return val != null ? (CellClickAction)val : CellClickAction.NotSet; 
      }
      set
      {
        this.ViewState["CellClickAction"] = value; 
      }
    } 
    #endregion //CellClickAction


    #region CellPadding
    [NotifyParentProperty(true)]
    [DefaultValue( 0 )]
    [LocalizedDescription("LD_UltraGridBand_P_CellPadding")]
    public int CellPadding
    {
      get 
      {
        // Nothing stored reads as 0, which CellPaddingResolved treats as unset.
        object val = this.ViewState["CellPadding"]; 
        return val != null ? (int)val : 0;
      }
      set
      {
        this.ViewState["CellPadding"] = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public int CellPaddingResolved
    {
      get
      {
        // Zero doubles as unset, so an explicit padding of 0 still gives the layout default. For
        // example, band 0 with layout 3 resolves to 3, and band 5 resolves to 5.
        if(this.CellPadding != 0)
          return this.CellPadding;
        else
          return this.lo.CellPaddingDefault;
      }
    }
    #endregion //CellPadding

    #region CellSpacing
    [DefaultValue( 0 )]
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_CellSpacing")]
    public int CellSpacing
    {
      get 
      {
        // Nothing stored reads as 0, which CellSpacingResolved treats as unset.
        object val = this.ViewState["CellSpacing"]; 
        return val != null ? (int)val : 0;
      }
      set
      {
        this.ViewState["CellSpacing"] = value;
      }
    }
    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public int CellSpacingResolved
    {
      get
      {
        // Same rule as CellPaddingResolved: a spacing of 0 is replaced by lo.CellSpacingDefault.
        if(this.CellSpacing != 0)
          return this.CellSpacing;
        else
         return this.lo.CellSpacingDefault;
      }
    }
    #endregion //CellSpacing

    #region AllowUpdate
    [LocalizedDescription("LD_UltraGridBand_P_AllowUpdate")]
    [NotifyParentProperty(true)]
    [DefaultValue( Infragistics.WebUI.UltraWebGrid.AllowUpdate.NotSet )]
    public AllowUpdate AllowUpdate
    {
      get 
      {
        object val = this.ViewState["AllowUpdate"];
        return val != null ? (AllowUpdate)val : AllowUpdate.NotSet;
      }
      set
      {
			// When the layout has any ReadOnly setting other than NotSet, attempts to set Yes or
			// RowTemplateOnly return without storing anything. Other values are still stored.
			// CopyFrom goes through this check too.
			if(lo!=null && lo.ReadOnly != ReadOnly.NotSet &&
				(value == AllowUpdate.Yes || value == AllowUpdate.RowTemplateOnly))
				return;
			this.ViewState["AllowUpdate"] = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public AllowUpdate AllowUpdateResolved
    {
      get 
      {
				// A stored value other than NotSet wins. Otherwise lo.AllowUpdateDefault is used,
				// which needs the layout to be assigned.
				if(this.AllowUpdate != AllowUpdate.NotSet)
					return this.AllowUpdate;
				return lo.AllowUpdateDefault;
      }
    }
    #endregion //AllowUpdate

    #region AllowSorting
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_AllowSorting")]
    [DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowSorting.NotSet)]
    public AllowSorting AllowSorting
    {
      get 
      {
        object val = this.ViewState["AllowSorting"];
        return val != null ? (AllowSorting)val : AllowSorting.NotSet;
      }
      set
      {
        this.ViewState["AllowSorting"] = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public AllowSorting AllowSortingResolved
    {
      get 
      {
        // Only NotSet defers to lo.AllowSortingDefault.
        return this.AllowSorting != AllowSorting.NotSet ? this.AllowSorting : this.lo.AllowSortingDefault;
      }
    }
    #endregion //AllowSorting

    #region AllowColSizing
    [LocalizedDescription("LD_UltraGridBand_P_AllowColSizing")]
    [NotifyParentProperty(true)]
    [DefaultValue(AllowSizing.NotSet)]
    public AllowSizing AllowColSizing
    {
      get 
      {
        object val = this.ViewState["AllowColSizing"];
        return val != null ? (AllowSizing)val : AllowSizing.NotSet;
      }
      set
      {
        this.ViewState["AllowColSizing"] = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public AllowSizing AllowColSizingResolved
    {
      get 
      {
        // Only NotSet defers to lo.AllowColSizingDefault. The allowColSizing field is not
        // consulted.
        return this.AllowColSizing != AllowSizing.NotSet ? this.AllowColSizing : this.lo.AllowColSizingDefault;
      }
    }
    #endregion //AllowColsizing

    #region RowSizing
    [LocalizedDescription("LD_UltraGridBand_P_RowSizing")]
    [DefaultValue(AllowSizing.NotSet)]
    [NotifyParentProperty(true)]
    public AllowSizing RowSizing
    {
      get 
      {
        object val = this.ViewState["RowSizing"];
        return val != null ? (AllowSizing)val : AllowSizing.NotSet;
      }
      set
      {
        this.ViewState["RowSizing"] = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public AllowSizing RowSizingResolved
    {
      get 
      {
        // Only NotSet defers to lo.RowSizingDefault. The rowSizing field is not consulted.
        return this.RowSizing != AllowSizing.NotSet ? this.RowSizing : this.lo.RowSizingDefault;
      }
    }
    #endregion //RowSizing

    #region FooterStyle
    [LocalizedCategory("LC_Styles")]
    [LocalizedDescription("LD_UltraGridBand_P_FooterStyle")]
    [NotifyParentProperty(true)]
    [PersistenceMode( PersistenceMode.InnerProperty )]
    [Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
    public GridItemStyle FooterStyle
    {
      get 
      {
        // Created on first read. HasFooterStyle tests the field without creating it.
        if ( null == this.footerStyle )
         this.footerStyle = new GridItemStyle( this.IsTrackingViewState );
        return this.footerStyle; 
      }
      set
      {
        this.footerStyle = value;
      }
    }
    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    internal GridItemStyle FooterStyleMerged
    {
      get 
      {
        if ( null == this.footerStyleMerged )
        {

          // The footer style is copied first. Under MergeStyles it takes the band's raw header
          // style, not the merged one, then the layout's merged footer style, and last only the
          // height of the layout's default header style.
          this.footerStyleMerged =  new GridItemStyle(); 
          
          
          if (this.HasFooterStyle )
            footerStyleMerged.CopyFrom( this.FooterStyle );            
          
          if ( this.Layout.MergeStyles )
          {
            
            // The HasHeaderStyle guard keeps the HeaderStyle getter from creating an empty header
            // style just to merge from it.
            if ( this.HasHeaderStyle )
            {
              footerStyleMerged.MergeWith( this.HeaderStyle );
              footerStyleMerged.MergeWith( this.HeaderStyle, "height");
            }
            footerStyleMerged.MergeWith( Layout.FooterStyleMerged );
            footerStyleMerged.MergeWith( Layout.FooterStyleMerged, "height");
            footerStyleMerged.MergeWith(Layout.HeaderStyleDefault, "height");
          }
        }
        return this.footerStyleMerged; 
      }
      set{footerStyleMerged = value;}
    }

    [Browsable( false )]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool HasFooterStyle
    {
      get { return this.footerStyle != null; } 
    }
    #endregion //FooterStyle	
	
    #region IsDescendantOf
    internal bool IsDescendantOfBand( UltraGridBand band )
    {
	    // Compares positions only. Bands form a chain in which ParentBand is the band one index
	    // lower, so any band with a higher index counts as a descendant.
	    return this.Index > band.Index;
    }

    internal bool IsTrivialDescendantOf( UltraGridBand band )
    {
	    // Same as IsDescendantOfBand, except that a band also counts as a descendant of itself.
	    return this.Index >= band.Index;
    }
    #endregion //IsDescendantOf

    #region IsGrouped
    // tells if this band is being displayed in Outlook groupby style
    internal bool IsGrouped()
    {
	    // Only the first sorted column is checked. Reading SortedColumns here creates the
	    // collection if it did not exist yet.
	    return	this.Layout.ViewType == ViewType.OutlookGroupBy && 
		        this.SortedColumns.Count > 0 &&
			    this.SortedColumns[0].IsGroupByColumn;
    }
    #endregion //IsGrouped

    #region GridLines
    [LocalizedDescription("LD_UltraGridBand_P_GridLines")]
    [NotifyParentProperty(true)]
    [DefaultValue(UltraGridLines.NotSet)]
    public UltraGridLines GridLines
    {
      get 
      {
        object val = this.ViewState["GridLines"];
        return val != null ? (UltraGridLines)val : UltraGridLines.NotSet; 
      }
      set
      {
        this.ViewState["GridLines"] = value; 
      }
    } 

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public UltraGridLines GridLinesResolved
    {
      get
      {
        // Only NotSet defers to lo.GridLinesDefault.
        return this.GridLines != UltraGridLines.NotSet ? this.GridLines : this.lo.GridLinesDefault;
      }
    }
    #endregion //GridLines

    #region GroupByRowDescriptionMask
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_GroupByRowDescriptionMask")]
    [DefaultValue(groupByRowDescriptionMaskDefault)]
    public string GroupByRowDescriptionMask
    {
      get 
      {
        object val = this.ViewState["GroupByRowDescriptionMask"];
        // Nothing stored reads as the built-in mask text.
        return val != null ? (string)val : groupByRowDescriptionMaskDefault;
      }
      set
      {
        this.ViewState["GroupByRowDescriptionMask"] = value;
      }
    } 
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string GroupByRowDescriptionMaskResolved
    {
      get
      {
        // Compared by text, so a mask set to exactly the built-in default still yields the
        // layout's GroupByRowDescriptionMaskDefault.
        return this.GroupByRowDescriptionMask.Equals(groupByRowDescriptionMaskDefault) ? this.lo.GroupByRowDescriptionMaskDefault : this.GroupByRowDescriptionMask;
      }
    }
    #endregion //GroupByRowDescriptionMask

    #region NullText
    [NotifyParentProperty(true)]
    [LocalizedDescription("LD_UltraGridBand_P_NullText")]
    [DefaultValue("")]
    public string NullText
    {
      get 
      {
        object val = this.ViewState["NullText"]; 
        // Nothing stored reads as the empty string.
        return val != null ? (string)val : "";
      }
      set
      {
        this.ViewState["NullText"] = value;
      }
    } 
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string NullTextResolved
    {
      get 
      { 
        // Starts from the layout default. Any non-empty band text replaces it, so an empty string
        // cannot override a non-empty layout default.
        string val = this.lo.NullTextDefault;
        if ( this.NullText != null && this.NullText.Length > 0 )
          val = this.NullText;
      
        return val; 
      }
    }
    #endregion //NullText

    #region ParentBand
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public UltraGridBand ParentBand
    {
      get
      {
        // Band 0 has no parent. Any other band's parent is the band one position earlier in the
        // layout's Bands collection.
        if(this.Index == 0) return null;
      
        return this.Layout.Bands[this.Index-1];
      }
    }
    #endregion //ParentBand

    #region BaseTableName
    [LocalizedDescription("LD_UltraGridBand_P_BaseTableName")]
    [NotifyParentProperty(true)]
    [DefaultValue("")]
    [ReadOnly(true)]
    public string BaseTableName
    {
      get 
      {
        // Nothing stored reads as null.
        object val = this.ViewState["BaseTableName"]; 
        return val != null ? (string)val : null;
      }
      set
      {
        this.ViewState["BaseTableName"] = value;
      }
    } 
    #endregion //BaseTableName

    #region Misc Properties

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool HasRowStyle
    {
      // The Has properties below test the backing fields, so callers can check for a user style
      // without the public getter creating one.
      get{return this.rowStyle != null;}
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool HasRowExpAreaStyle
    {
      get{return this.rowExpAreaStyle != null;}
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool HasSelectedRowStyle
    {
      get{return this.selectedRowStyle != null;}
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool HasEditCellStyle
    {
      get{return this.editCellStyle != null;}
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool HasGroupByRowStyle
    {
      get{return this.groupByRowStyle != null;}
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool HasSelectedGroupByRowStyle
    {
      get{return this.selectedGroupByRowStyle != null;}
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool HasRowSelectorStyle
    {
      get{return this.rowSelectorStyle != null;}
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool HasRowAlternateStyle
    {
      get{return this.rowAlternateStyle != null;}
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool HasHeaderStyle
    {
      get{return this.headerStyle != null;}
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool HasSelectedHeaderStyle
    {
      get{return this.selectedHeaderStyle != null;}
    }

    [Browsable(false)]
    [NotifyParentProperty(true)]
    [DefaultValue("")]
    [LocalizedCategory("LC_Data")]
    public string ChildBandColumn
    {
      get 
      {
        object val = this.ViewState["ChildBandColumn"]; 
        // Nothing stored reads as string.Empty.
        return val != null ? (string)val : string.Empty;
      }
      set
      {
        this.ViewState["ChildBandColumn"] = value;
      }
    } 
    #endregion // Misc Properties

    internal int ColumnsVersion
    {
      get { return this.columnsVersion; }
    }

    internal void BumpColumnsVersion( )
    {
      // Each call raises the value by one. It is never reset in this class.
      this.columnsVersion++;
    }

    internal int GroupByHierarchyVersion
    {
      get { return this.groupByHierarchyVersion; }
    }

    internal void BumpGroupByHierarchyVersion( )
    {
      // Each call raises the value by one. It is never reset in this class.
      this.groupByHierarchyVersion++;
    }

    /// <summary>
    /// Rebuilds both cached names when nothing is cached or the Key differs from lastKey. A keyless
    /// band gets NamePrefix plus its index; if that generated text is already found in the band
    /// collection by IndexOf, a DuplicateNameException reports the position found and this band's
    /// index. Keyed or generated, the name is escaped by RefParser and a lower-cased copy is cached
    /// for lookups.
    /// </summary>
    private void EnsureCalcReferenceNameInitialized( )
	  {
		  // String inequality compares text, so assigning the same Key again does not rebuild the
		  // names.
		  if ( null == this.cachedNormalizedCalcReferenceName || this.lastKey != this.Key )
		  {
			  this.nameOfCalcRef = this.Key;

			  if ( null == nameOfCalcRef || nameOfCalcRef.Length == 0 )
                {
                    // A band outside any collection has index -1, which gives "_Band_-1". The
                    // duplicate check is skipped because there is no collection to search.
                    int index = this.Index;
                    nameOfCalcRef = NamePrefix + index;
                    if (null != PrimaryCollection)
                    {
                        int pos = PrimaryCollection.IndexOf(nameOfCalcRef);
                        if (-1 != pos)
                            throw new DuplicateNameException(SR.GetString("LE_BandKeyContainsReservedTag", pos, index));
                    }
                }

                // Escape the calc reference name if it contains any special characters.
                // This is required otherwise we won't be able to resolve the reference
                // name correctly.
                //
                this.nameOfCalcRef = RefParser.EscapeString( this.nameOfCalcRef,false );

			  // We'll cache the normalized name, which will get used in each calc manager lookup.
                this.cachedNormalizedCalcReferenceName = this.nameOfCalcRef.ToLower( RefUtils.UltraCalcCulture );
                // Recorded after the names are built, so the next call skips the rebuild until the
                // Key changes or ResetCalcReference clears the cache.
                this.lastKey = this.Key;
		  }
	  }    

	  internal Infragistics.WebUI.UltraWebGrid.UltraCalc.BandReference CalcReference
		{
			get
			{
				// While no layout is assigned this stays null, and every read tries again until a
				// layout exists.
				if( null == this.calcReference )
				{
					if ( this.Layout != null )
						this.calcReference = new Infragistics.WebUI.UltraWebGrid.UltraCalc.BandReference( this );
				}
				return calcReference;
			}
		}

	  internal bool HasCalcReference
	  {
		  // Tests the field, so checking does not create a reference the way CalcReference would.
		  get { return null != calcReference; }
	  }

	  // If the band becomes disassociated and later gets associated again, we should reset the
	  // reference and the causes referenced by this instance.
	  //
	  internal void ResetCalcReference( )
	  {
            // Column and footer references are reset only where they already exist. HasFooter is
            // checked first so that reading Footer does not create a footer just to reset it.
            if ( null != this.columns )
            {
                int count = this.columns.Count;
                for ( int i = 0; i < count; i++ )
                {
                    UltraGridColumn column = this.columns[i];
                    if ( null != column )
                    {
                        if ( column.HasCalcReference )
                            column.ResetCalcReference( );                        
                        
                        if ( column.HasFooter )
                        {
                          ColumnFooter footer = column.Footer;
                          // Reset the column footer reference too.
                          //
                          if ( footer.HasCalcReference )
                              footer.ResetCalcReference( );                        
                        }
                    }
                }
            }

            // Clearing all three fields makes the next CalcReference or CalcReferenceName read
            // rebuild from the current Key and Index.
            this.calcReference = null;
            this.cachedNormalizedCalcReferenceName = null;
            this.lastKey = null;
	  }

	#region FormulaErrorStyle
	/// <summary>
		/// Style of the formula error as returned by the calc engine.
		/// </summary>
		[DefaultValue(null)]
		[NotifyParentProperty(true)]		
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraWebGrid_P_FormulaErrorStyle")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public GridItemStyle FormulaErrorStyle
		{
			get 
			{
				// Created on first read. Unlike the other styles, it is saved in slot 16 of the
				// view-state array.
				if (null == this.formulaErrorStyle)
                    this.formulaErrorStyle = new GridItemStyle(this.IsTrackingViewState);
				return this.formulaErrorStyle;
			}
			set
			{
				this.formulaErrorStyle = value;
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle FormulaErrorStyleMerged
		{
			get 
			{
				if (null == this.formulaErrorStyleMerged)
				{
					// The band's formula error style is copied and then the layout's default
					// formula error style is merged in, first in full and then for height only.
					this.formulaErrorStyleMerged = new GridItemStyle(); 
					if (this.HasFormulaErrorStyle)
						this.formulaErrorStyleMerged.CopyFrom(this.FormulaErrorStyle);
					if (this.Layout.MergeStyles)
					{
						this.formulaErrorStyleMerged.MergeWith( this.Layout.FormulaErrorStyleDefault );
						this.formulaErrorStyleMerged.MergeWith( this.Layout.FormulaErrorStyleDefault, "height" );
					}
				}
				return this.formulaErrorStyleMerged;
			}
			set{formulaErrorStyleMerged = value;}
		}
		/// <summary>
		/// Boolean value indicating whether style properties have been set.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasFormulaErrorStyle
		{
			get {return this.formulaErrorStyle != null;}
		}
		/// <summary>
		/// Style of the formula error as returned by the calc engine.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public GridItemStyle FormulaErrorStyleResolved
		{
			get
			{
				// Returns the band's own style object when one exists. Otherwise it returns the
				// layout's default object itself, not a merged copy.
				if (this.HasFormulaErrorStyle)
					return this.FormulaErrorStyle;

				return this.Layout.FormulaErrorStyleDefault;
			}
		}
		#endregion // FormulaErrorStyle

		internal string CalcReferenceName
		{
			get
			{
				// The name is rebuilt if the Key has changed, so this always matches the current
				// Key or index.
				this.EnsureCalcReferenceNameInitialized( );
				return this.nameOfCalcRef;
			}
		}

		internal FormulaRowIndexSource FormulaRowIndexSourceResolved
		{
			get
			{
                // Returns RowIndex unconditionally. No band or layout setting is read.
                return FormulaRowIndexSource.RowIndex;
			}
		}

		internal string NormalizedCalcReferenceName
		{
			get
			{
				// Same rebuild check as CalcReferenceName, returning the lower-cased form.
				this.EnsureCalcReferenceNameInitialized( );
				return this.cachedNormalizedCalcReferenceName;
			}
		}


		#region Summary

		/// <summary>
		/// Keyed collection of ColumnFooter objects. Add returns whatever InternalAdd returns.
		/// </summary>
		internal class SummariesCollection : KeyedObjectCollectionBase
		{
			public SummariesCollection( )
				: base( )
			{
			}

			public override bool IsReadOnly
			{
				get
				{
					// Reports false, so collection code that checks IsReadOnly lets items be added
					// and removed.
					return false;
				}
			}

			#region Add
			/// <summary>
			/// Inserts an item to the collection
			/// </summary>
			/// <param name="footer">ColumnFooter object</param>
			public int Add( ColumnFooter footer )
			{
				return this.InternalAdd( footer );
			}
			#endregion //Add

			#region Remove

			/// <summary>
			/// Removes a footer from the collection
			/// </summary>
			/// <param name="footer">ColumnFooter object</param>
			public void Remove( ColumnFooter footer )
			{					
				this.InternalRemove( footer );					
			}

			#endregion //Remove
		}


        /// <summary>
        /// Summaries goes through this delegate, which points either at the factory or at the plain
        /// getter.
        /// </summary>
        private delegate SummariesCollection GetSummariesDelegate();
        private GetSummariesDelegate getSummaries = null;
        private SummariesCollection GetSummariesCollection()
		{
			return this.summaries;
		}
		/// <summary>
		/// Runs once. It stores the new collection and redirects getSummaries to
		/// GetSummariesCollection, so every later call returns this instance.
		/// </summary>
		private SummariesCollection CreateSummariesCollection( )
		{			
			this.summaries = new SummariesCollection( );
			this.getSummaries = new GetSummariesDelegate(GetSummariesCollection);
			return this.summaries;
		}	
		internal SummariesCollection Summaries
		{
			get 
			{		
				// On the first call the delegate is the factory and creates the collection. After
				// that it simply returns the stored field.
				return this.getSummaries();
			}								
		}

		#endregion // Summary
		
		internal bool HasStationaryHeader
		{
			get
			{
				bool result = false;

				// Only the top band qualifies, and only for IE5, IE6 or up-level Netscape targets.
				// The band must also not be grouped, and its headers must not resolve to No, so
				// NotSet counts as visible. Then the layout's StationaryMargins must be Header or
				// HeaderAndFooter.
				if (this.Index == 0 && (lo.Browser == BrowserTarget.IE6 || lo.Browser == BrowserTarget.IE5 || lo.IsNetscapeUpLevelBrowser()))
				{
					if (!this.IsGrouped() && this.ColHeadersVisibleResolved != ShowMarginInfo.No)
						result = (lo.StationaryMargins == StationaryMargins.Header || lo.StationaryMargins == StationaryMargins.HeaderAndFooter);
				}

				return result;
			}
		}

		internal bool HasStationaryFooter
		{
			get
			{
				bool result = false;

				// Same browser and top-band conditions as HasStationaryHeader. Footers, however,
				// must resolve to exactly Yes, so NotSet here means no stationary footer.
				if (this.Index == 0 && (lo.Browser == BrowserTarget.IE6 || lo.Browser == BrowserTarget.IE5 || lo.IsNetscapeUpLevelBrowser()))
				{
					if (!this.IsGrouped() && this.ColFootersVisibleResolved == ShowMarginInfo.Yes)
						result = (lo.StationaryMargins == StationaryMargins.Footer || lo.StationaryMargins == StationaryMargins.HeaderAndFooter);
				}

			return result;
			}
		}
	

		/// <summary>
		/// The Template used to render the in-line editor when a row is in edit mode. This is a template container template
		/// containing the editor items. The container type will be an UltraWebGrid.RowEditItem type. 
		/// </summary>
		[ Browsable(false) ]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateContainer(typeof(RowEditItem))]
		public ITemplate RowEditTemplate
		{
			get
			{
				return this.rowEditTemplate;
			}
			set
			{
				// Any assignment, null included, first makes sure this band has a RowEditItem,
				// creating one bound to this band if needed.
				if( null == this.RowEditItem )
					this.RowEditItem = new RowEditItem(this);
				this.rowEditTemplate = value;
			}
		}
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public RowEditItem RowEditItem
		{
			get{	return this.rowEditItem; }
			set{ this.rowEditItem = value; }
		}

		#region ExpandEffects

		/// <summary>
		/// Specifies a set of display effects for the row expansion or collapsing actions. 
		/// </summary>
		/// <remarks>
		/// <p class="body">You can specify various types of transitions such as slide, fade and wipe to specify how the rows should smoothly expand/collapse.
		/// You can also specify the duration of the transition and the easing function.</p>
		/// </remarks>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[ NotifyParentProperty(true) ] 
		[ LocalizedDescription("LD_UltraGridBand_P_RowExpandEffects") ]
		public ExpandEffects RowExpandEffects
		{
			get
			{
				// Created on first read without the tracking flag the styles get. TrackViewState
				// reaches it only if it already exists at that time.
				if (null == this.rowExpandEffects)
					this.rowExpandEffects = new ExpandEffects( );
				return this.rowExpandEffects;
			}
			set
			{
				this.rowExpandEffects = value;
			}
		}

		/// <summary>
		/// Boolean value indicating whether the RowExpandEffects property has
		/// been set to a meaningful value.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasRowExpandEffects
		{
			get { return null != this.rowExpandEffects; }
		}

		#endregion // ExpandEffects

		#region RowTemplateStyle

		[ NotifyParentProperty(true) ] 
		[ PersistenceMode(PersistenceMode.InnerProperty) ]
		[ Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)) ]
		[ LocalizedCategory("LC_Styles") ]
		[ LocalizedDescription("LD_UltraGridBand_P_RowTemplateStyle") ]
		public GridItemStyle RowTemplateStyle
		{
			get 
			{
				if ( null == this.rowTemplateStyle )
					this.rowTemplateStyle = new GridItemStyle( this.IsTrackingViewState );
				return this.rowTemplateStyle; 
			}
			set
			{
				this.rowTemplateStyle = value;
			}
		}

		[ Browsable(false) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal GridItemStyle RowTemplateStyleMerged
		{
			get 
			{
				if ( null == this.rowTemplateStyleMerged )
				{
					// The band's template-row style is copied and then merged with RowStyleMerged,
					// which builds and caches the row cache as well.
					this.rowTemplateStyleMerged = new GridItemStyle(); 
					if ( this.HasRowTemplateStyle )
						this.rowTemplateStyleMerged.CopyFrom( this.RowTemplateStyle );                         
					if ( this.Layout.MergeStyles )
						this.rowTemplateStyleMerged.MergeWith( this.RowStyleMerged );
				}

				return this.rowTemplateStyleMerged; 
			}
			set{ this.rowTemplateStyleMerged = value; }
		}

		[ Browsable(false) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasRowTemplateStyle
		{
			get{ return ( null != this.rowTemplateStyle ); }
		}

			#endregion
		
		#region BorderCollapse
		[ NotifyParentProperty(true) ] 
		[ LocalizedDescription("LD_UltraGridBand_P_BorderCollapse") ]
		[ DefaultValue( Infragistics.WebUI.UltraWebGrid.BorderCollapse.NotSet ) ]
		public BorderCollapse BorderCollapse
		{
			get 
			{
				object val = this.ViewState["BorderCollapse"];
				return val != null ? (BorderCollapse)val : BorderCollapse.NotSet;
			}
			set
			{
                if(this.Layout != null && this.Layout.UseFixedHeaders)
                  this.ViewState.Remove("BorderCollapseDefault");
                else
				  this.ViewState["BorderCollapse"] = value;
			}
		}

		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public BorderCollapse BorderCollapseResolved
		{
			get 
			{
				// Only NotSet defers to lo.BorderCollapseDefault.
				return this.BorderCollapse == BorderCollapse.NotSet ? this.lo.BorderCollapseDefault : this.BorderCollapse;
			}
		}
		#endregion //BorderCollapse

		#region AllowColumnMoving

		/// <summary>
		/// Indicator of if the user can move a column inside the grid during run time.
		/// AllowColumnMoving can be one of the AllowColumnMoving enum values. 
		/// NotSet is the default. 
		/// See also UltraWebGrid.AllowColumnMoving property summary.
		/// </summary>
		[ NotifyParentProperty(true) ] 
		[ LocalizedDescription("LD_UltraGridBand_P_AllowColumnMoving") ]
		[ DefaultValue(Infragistics.WebUI.UltraWebGrid.AllowColumnMoving.NotSet) ]
		public AllowColumnMoving AllowColumnMoving
		{
			get 
			{
				// Nothing stored reads as NotSet.
				object val = this.ViewState["AllowColumnMoving"];
				return val != null ? (AllowColumnMoving)val : AllowColumnMoving.NotSet;
			}
			set
			{
				this.ViewState["AllowColumnMoving"] = value;
			}
		}

		/// <overloads>Name=AllowColumnMovingResolved</overloads>
		/// <summary>
		/// Read-Only: Resolves the indicator of allowing column moving at runtime.
		/// </summary>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public AllowColumnMoving AllowColumnMovingResolved
		{
			get 
			{
				// Only NotSet defers to lo.AllowColumnMovingDefault.
				return this.AllowColumnMoving == AllowColumnMoving.NotSet ? this.lo.AllowColumnMovingDefault : this.AllowColumnMoving;
			}
		}


		#endregion // AllowColumnMoving

		#region FixedHeaderIndicator
		[ LocalizedDescription("LD_UltraGridBand_P_FixedHeaderIndicator") ]
		[ NotifyParentProperty(true) ]
		[ DefaultValue(FixedHeaderIndicator.NotSet) ]
		public FixedHeaderIndicator FixedHeaderIndicator
		{
			get 
			{
				object val = this.ViewState["FixedHeaderIndicator"];
				return val != null ? (FixedHeaderIndicator)val : FixedHeaderIndicator.NotSet;
			}
			set
			{
				this.ViewState["FixedHeaderIndicator"] = value;
			}
		}

		/// <overloads>Name=FixedHeaderIndicatorResolved</overloads>
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public FixedHeaderIndicator FixedHeaderIndicatorResolved
		{
			get 
			{
				// The layout default is read before the band value is checked, so the layout must
				// be assigned even when the band has its own setting.
				FixedHeaderIndicator returnValue = this.Layout.FixedHeaderIndicatorDefault;

				if(this.FixedHeaderIndicator != FixedHeaderIndicator.NotSet)
					returnValue = this.FixedHeaderIndicator;

				return returnValue;
			}
		}
		#endregion //FixedHeaderIndicator

		#region FixedCellStyle
		[ NotifyParentProperty(true) ] 
		[ PersistenceMode( PersistenceMode.InnerProperty ) ]
		[ Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)) ]
		[ LocalizedCategory("LC_Styles") ]
		[ LocalizedDescription("LD_UltraGridBand_P_FixedCellStyle") ]
		public GridItemStyle FixedCellStyle
		{
			get 
			{
				if ( null == this.fixedCellStyle )
					this.fixedCellStyle = new GridItemStyle( this.IsTrackingViewState );
				return this.fixedCellStyle; 
			}
			set
			{
				this.fixedCellStyle = value;
			}
		}

		[ Browsable(false) ]
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
		internal GridItemStyle FixedCellStyleMerged
		{
			get 
			{
                if (null == this.fixedCellStyleMerged)
                {
                    // The band's fixed-cell style is copied and then merged with the layout's
                    // merged fixed-cell style.
                    this.fixedCellStyleMerged = new GridItemStyle(); 
                    if (this.HasFixedCellStyle)
                        this.fixedCellStyleMerged.CopyFrom( this.FixedCellStyle );                         
                    if (this.Layout.MergeStyles)
                        this.fixedCellStyleMerged.MergeWith( this.Layout.FixedCellStyleMerged );
                }
				return this.fixedCellStyleMerged; 
			}
			set{ this.fixedCellStyleMerged = value; }
		}
		#endregion //FixedCellStyle

        #region FixedHeaderStyle
        [ NotifyParentProperty(true) ] 
        [ PersistenceMode( PersistenceMode.InnerProperty ) ]
        [ Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)) ]
        [LocalizedCategory("LC_Styles") ]
        [ LocalizedDescription("LD_UltraGridBand_P_FixedHeaderStyle") ]
        public GridItemStyle FixedHeaderStyle
        {
          get 
          {
            if(this.fixedHeaderStyle == null)
              this.fixedHeaderStyle = new GridItemStyle(this.IsTrackingViewState);
            return this.fixedHeaderStyle; 
          }
          set{this.fixedHeaderStyle = value;}
        }

        [ Browsable(false) ]
        [ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
        internal GridItemStyle FixedHeaderStyleMerged
        {
          get 
          {
            if ( null == this.fixedHeaderStyleMerged )
            {
              // The band's fixed-header style is copied and then merged with the layout's merged
              // fixed-header style.
              this.fixedHeaderStyleMerged = new GridItemStyle(); 
              if (this.HasFixedHeaderStyle)
                this.fixedHeaderStyleMerged.CopyFrom( this.FixedHeaderStyle );                         
              if (this.Layout.MergeStyles)
                this.fixedHeaderStyleMerged.MergeWith( this.Layout.FixedHeaderStyleMerged );
            }
            return this.fixedHeaderStyleMerged; 
          }
          set{this.fixedHeaderStyleMerged = value;}
		}
		#endregion //FixedHeaderStyle
		
		#region FixedFooterStyle
		[ NotifyParentProperty(true) ] 
		[ PersistenceMode( PersistenceMode.InnerProperty ) ]
		[ Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)) ]
		[ LocalizedCategory("LC_Styles") ]
		[ LocalizedDescription("LD_UltraGridBand_P_FixedFooterStyle") ]
		public GridItemStyle FixedFooterStyle
		{
			get 
			{
				if(this.fixedFooterStyle == null)
					this.fixedFooterStyle = new GridItemStyle(this.IsTrackingViewState);
				return this.fixedFooterStyle; 
			}
			set{this.fixedFooterStyle = value;}
		}

		[ Browsable(false) ]
		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
		internal GridItemStyle FixedFooterStyleMerged
		{
			get 
			{
				if ( null == this.fixedFooterStyleMerged )
				{
					// The band's fixed-footer style is copied. Under MergeStyles it then takes the
					// band's merged fixed-header style and the layout's merged fixed-footer style,
					// each merged in full and then again for height only.
					this.fixedFooterStyleMerged = new GridItemStyle();
					if (this.HasFixedFooterStyle)
						this.fixedFooterStyleMerged.CopyFrom( this.FixedFooterStyle );

					if (this.Layout.MergeStyles)
					{
                        this.fixedFooterStyleMerged.MergeWith( this.FixedHeaderStyleMerged );
                        this.fixedFooterStyleMerged.MergeWith( this.FixedHeaderStyleMerged, "height");
						this.fixedFooterStyleMerged.MergeWith(this.Layout.FixedFooterStyleMerged);
						this.fixedFooterStyleMerged.MergeWith(this.Layout.FixedFooterStyleMerged, "height");
					}
				}
				return this.fixedFooterStyleMerged; 
			}
			set{this.fixedFooterStyleMerged = value;}
		}

		[ DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public bool HasFixedCellStyle
		{
			get{ return ( null != this.fixedCellStyle ); }
		}
		[ Browsable(false) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasFixedHeaderStyle
		{
			get{ return ( null != this.fixedHeaderStyle ); }
		}
		[ Browsable(false) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasFixedFooterStyle
		{
			get{ return ( null != this.fixedFooterStyle ); }
		}
		#endregion //FixedFooterStyle

		#region ToString
		   /// <summary>
		   /// Returns string representation of the band
		   /// </summary>
		   /// <returns></returns>
		   public override string ToString()
		   {
			   // A keyless band shows the localized text for "Band" with its index in parentheses,
			   // such as "Band (1)" for index 1. A detached band shows -1. A keyed band shows its
			   // Key.
			   if(this.Key == null || this.Key.Length == 0)
			   {
				   string s = this.Index.ToString();
				   return SR.GetString("Band") + " (" + s + ")";
			   }

               return this.Key;
		   }
		#endregion //ToString	

		#region AddNew
		/// <summary>
		/// Returns new GridRow. Returns null if Grid.AddNewRowEnabled = false.
		/// </summary>
		public UltraGridRow AddNew()
		{
			// Adding is allowed when either the band or the layout default says Yes. A band set to
			// No does not override a layout set to Yes.
			if( this.AllowAdd != AllowAddNew.Yes &&
				this.Layout.AllowAddNewDefault != AllowAddNew.Yes )
				return null;

			// An active cell takes priority over the active row when deciding which rows
			// collection receives the new row.
			UltraGridRow ActiveRow = this.Layout.ActiveRow;
			RowsCollection col = null;
			if( this.Layout.ActiveCell != null )
				ActiveRow = this.Layout.ActiveCell.Row;
			if( ActiveRow != null )
			{
				// When the active row is in the parent band, its child rows are the target. When
				// it is deeper, the code climbs from each collection to its owner row's collection
				// until it reaches this band. When it is two or more levels above this band,
				// nothing is added. For example, with this band at index 2 and the active row in
				// band 4, the climb passes band 3 and stops at a band 2 collection.
				col = ActiveRow.ParentCollection;
				if( ActiveRow.Band != this )
				{
					if( ActiveRow.Band.Index == this.Index-1 )
					{
						col = ActiveRow.Rows;
					}
					else if( ActiveRow.Band.Index > this.Index )
					{
						while( col != null && col.Band.Index != this.Index )
							col = ((UltraGridRow)col.Owner).ParentCollection;
					}
					else
						return null;
				}
				// A target collection that is missing, or whose band is in group-by view, also
				// yields null.
				if( col == null || col.Band.IsGrouped() )
					return null;
			}
			else
			{
				// With nothing active, only the top band can add a row, and the row goes into the
				// layout's root rows.
				if( this.Index > 0 )
					return null;
				col = this.Layout.Rows;
			}

			// The row is added to the collection before its parent collection is set. Cells are
			// matched to columns by position, and only columns with a non-null DefaultValue change
			// their cell.
			this.addNewRow = new UltraGridRow();
			col.Add( addNewRow );
			addNewRow.setParentCollection( col );
			for( int i = 0; i < this.Columns.Count; i++ )
			{
				UltraGridCell cell = addNewRow.Cells[i];
				if( this.Columns[i].DefaultValue != null )
					cell.Value = this.Columns[i].DefaultValue;
			}
			// InitializeRow fires after the defaults are applied, so handlers see them. The row is
			// then activated, so a following AddNew starts from it.
			this.Layout.Grid.OnInitializeRow( addNewRow );
			addNewRow.Activate( );
			return addNewRow;
		}
		#endregion //AddNew
		
		#region Reset
		public void Reset()
		{
			// Dropping the bag returns every bag-backed setting to its unset value at once. The
			// bag is created again empty on the next read.
			this._viewState = null;

			// Existing styles are reset in place rather than discarded, so their Has properties
			// stay true. FormulaErrorStyle, the Merged caches, the columns and the edit template
			// are not touched here.
			if( this.HasEditCellStyle )
				this.EditCellStyle.Reset( );
			if( this.HasFooterStyle )
				this.FooterStyle.Reset( );
			if( this.HasGroupByRowStyle )
				this.GroupByRowStyle.Reset( );
			if( this.HasRowTemplateStyle )
				this.RowTemplateStyle.Reset();
			if( this.HasHeaderStyle )
				this.HeaderStyle.Reset( );
			if( this.HasRowAlternateStyle )
				this.RowAlternateStyle.Reset( );
			if( this.HasRowSelectorStyle )
				this.RowSelectorStyle.Reset( );
			if( this.HasRowStyle )
				this.RowStyle.Reset( );
			if(this.HasRowExpAreaStyle)
				this.RowExpAreaStyle.Reset();
			if( this.HasSelectedGroupByRowStyle )
				this.SelectedGroupByRowStyle.Reset( );
			if( this.HasSelectedHeaderStyle )
				this.SelectedHeaderStyle.Reset( );
			if( this.HasSelectedRowStyle )
				this.SelectedRowStyle.Reset( );
			if (this.HasRowExpandEffects)
				this.RowExpandEffects.Reset( );
			if (this.HasFixedCellStyle)
				this.fixedCellStyle.Reset();
			if (this.HasFixedHeaderStyle)
				this.fixedHeaderStyle.Reset();
			if (this.HasFixedFooterStyle)
				this.fixedFooterStyle.Reset();
		}
		#endregion //Reset

		#region GrouppedColumnsCount
		internal int GrouppedColumnsCount()
		{
			int result = 0;
			// Counts every column in the band flagged as a group-by column, not just the sorted
			// ones.
			foreach( UltraGridColumn column in this.Columns )
				if( column.IsGroupByColumn )
					result += 1;
			return result;
		}
		#endregion // GrouppedColumnsCount

		internal string GroupByFormat( string caption, 
			string value,  
			int count,
			RowsCollection rows )
		{
			// Simple tokens are handled first, and every occurrence is replaced. The default mask
			// with caption "City", value "Oslo" and count 4 becomes "City : Oslo (4)".
			string format = "";
			format = this.GroupByRowDescriptionMaskResolved;
			if(format.IndexOf("[caption]") >= 0)
				format = format.Replace("[caption]", caption );
			if(format.IndexOf("[value]") >= 0)
				format = format.Replace("[value]", value );
			if(format.IndexOf("[count]") >= 0)
				format = format.Replace("[count]", count.ToString() );


			#region [avg], [min], [count:], etc...

			// [sum], [avg], [min] and [max] can only apply to the closest parent group-by row and not
			// the top level group-by row. So special case if the rows collection is not of GroupByRow
			// type.
			//
			if ( rows.Owner is GroupByRow )
			{
				// A bare [sum] summarizes the column the parent group-by row is grouped on.
				if(format.IndexOf("[sum]") >= 0)
					format = format.Replace("[sum]",
						RenderDHTMLGrid.ColumnFooterSummary(rows, ((GroupByRow)rows.Owner).Column, SummaryInfo.Sum));
				// Handles every [sum:Key] tag. The text between "[sum:" and the next "]" is looked
				// up as a column key in the rows' band. When the column exists, the whole tag is
				// replaced with that column's sum; otherwise the tag is left as written.
				int idx_sum = format.IndexOf("[sum:");
				while(idx_sum >= 0)
				{
					idx_sum += 5;
					int idx_close = format.IndexOf("]", idx_sum);
					if(idx_close < 0)
						idx_close = format.Length;
					int length = format.Length - idx_close;
					UltraGridColumn col = rows.Band.Columns.FromKey( format.Substring(idx_sum, idx_close - idx_sum) ); 
					if(col != null)
						format = format.Replace(format.Substring(idx_sum -5, idx_close - idx_sum + 6), 
							RenderDHTMLGrid.ColumnFooterSummary( rows, col, SummaryInfo.Sum ) );
					// length counts from the old "]" to the end, so this search resumes just after
					// the replaced text. For example, in "[sum:A] x" the search resumes at " x"
					// whether or not the tag was replaced.
					idx_sum = format.IndexOf("[sum:", format.Length - length + 1);
				}
				// [avg] and [avg:Key] follow the same scheme as [sum], using averages.
				if(format.IndexOf("[avg]") >= 0)
					format = format.Replace("[avg]",
						RenderDHTMLGrid.ColumnFooterSummary(rows, ((GroupByRow)rows.Owner).Column, SummaryInfo.Avg));
				int idx_avg = format.IndexOf("[avg:");
				while(idx_avg >= 0)
				{
					idx_avg += 5;
					int idx_close = format.IndexOf("]", idx_avg);
					if(idx_close < 0)
						idx_close = format.Length;
					int length = format.Length - idx_close;
					UltraGridColumn col = rows.Band.Columns.FromKey( format.Substring(idx_avg, idx_close - idx_avg) ); 
					if(col != null)
						format = format.Replace(format.Substring(idx_avg -5, idx_close - idx_avg + 6), 
							RenderDHTMLGrid.ColumnFooterSummary( rows, col, SummaryInfo.Avg ) );
					idx_avg = format.IndexOf("[avg:", format.Length - length + 1);
				}
				// [min] and [min:Key] follow the same scheme as [sum], using minimums.
				if(format.IndexOf("[min]") >= 0)
					format = format.Replace("[min]",
						RenderDHTMLGrid.ColumnFooterSummary(rows, ((GroupByRow)rows.Owner).Column, SummaryInfo.Min));
				int idx_min = format.IndexOf("[min:");
				while(idx_min >= 0)
				{
					idx_min += 5;
					int idx_close = format.IndexOf("]", idx_min);
					if(idx_close < 0)
						idx_close = format.Length;
					int length = format.Length - idx_close;
					UltraGridColumn col = rows.Band.Columns.FromKey( format.Substring(idx_min, idx_close - idx_min) ); 
					if(col != null)
						format = format.Replace(format.Substring(idx_min -5, idx_close - idx_min + 6), 
							RenderDHTMLGrid.ColumnFooterSummary( rows, col, SummaryInfo.Min ) );
					idx_min = format.IndexOf("[min:", format.Length - length + 1);
				}
				// [max] and [max:Key] follow the same scheme as [sum], using maximums.
				if(format.IndexOf("[max]") >= 0)
					format = format.Replace("[max]",
						RenderDHTMLGrid.ColumnFooterSummary(rows, ((GroupByRow)rows.Owner).Column, SummaryInfo.Max));
				int idx_max = format.IndexOf("[max:");
				while(idx_max >= 0)
				{
					idx_max += 5;
					int idx_close = format.IndexOf("]", idx_max);
					if(idx_close < 0)
						idx_close = format.Length;
					int length = format.Length - idx_close;
					UltraGridColumn col = rows.Band.Columns.FromKey( format.Substring(idx_max, idx_close - idx_max) ); 
					if(col != null)
						format = format.Replace(format.Substring(idx_max -5, idx_close - idx_max + 6), 
							RenderDHTMLGrid.ColumnFooterSummary( rows, col, SummaryInfo.Max ) );
					idx_max = format.IndexOf("[max:", format.Length - length + 1);
				}
			}

			// Any remaining "[count" tag carries a comma list that chooses text by count. Only the
			// first such tag is handled.
			int idx_count = 0;
			int idx = idx_count = format.IndexOf("[count", idx_count);

			if(idx >= 0)
			{
				string repl = "";
				// The loop walks count+1 items, so the zero-based item at position count wins.
				// "[count,none,one,many]" gives "none" for 0, "one" for 1 and "many" for 2. For 3,
				// with no later comma or "]" in the text, repl ends empty and the number "3" is
				// used.
				idx = format.IndexOf(",", idx);
				for(int i = 0; i <= count && idx > 0; i++)
				{
					int end = format.IndexOf(",", idx + 1);
					if(end == -1)
						end = format.IndexOf("]", idx + 1);
					if(end != -1)
						repl = format.Substring(idx + 1, end - idx - 1);
					else
						repl = "";
					idx = end;
				}
				// Everything from "[count" through the first "]" after it is replaced. An empty
				// pick or a tag with no list falls back to the count as a number.
				idx = format.IndexOf("]", idx_count);
				string a = format.Substring(0, idx_count), b = format.Substring(idx + 1, format.Length - idx - 1);
				format = a + (repl.Length == 0 ? count.ToString() : repl) + b;
			}
			#endregion
						
			return format;
		}

		#region CopyFrom
		/// <summary>
		/// Copies the properties of the source band to 'this' one
		/// </summary>
		/// <param name="source">Source UltraGridBand object</param>
		/// <returns>Returns UltraGridBand object. Returns 'this'</returns>
		public UltraGridBand CopyFrom(UltraGridBand source)
		{
			// Copying onto itself returns immediately.
			if ((object) source == (object) this) return this;

			this.Key = source.Key;

            
            // Each style is reset when this band has one and then copied when the source has one.
            // A style the source lacks is therefore left reset, not left with its old values.
            if( this.HasEditCellStyle )                        
              this.EditCellStyle.Reset();                        

            if( source.HasEditCellStyle )                        
              this.EditCellStyle.CopyFrom( source.EditCellStyle);            									
            
            if( this.HasRowStyle )                        
              this.RowStyle.Reset();                        

            if( source.HasRowStyle )                        
              this.RowStyle.CopyFrom( source.RowStyle);            
            
            if( this.HasRowExpAreaStyle )						
              this.RowExpAreaStyle.Reset();						

            if( source.HasRowExpAreaStyle )						
              this.RowExpAreaStyle.CopyFrom( source.RowExpAreaStyle);				
            
            if( this.HasRowTemplateStyle )                        
              this.RowTemplateStyle.Reset();                        

            if( source.HasRowTemplateStyle )                        
              this.RowTemplateStyle.CopyFrom( source.RowTemplateStyle);            
            
                        
            if( this.HasSelectedRowStyle )                        
              this.SelectedRowStyle.Reset();                        

            if( source.HasSelectedRowStyle )                        
              this.SelectedRowStyle.CopyFrom( source.SelectedRowStyle);            
            
            if( this.HasRowAlternateStyle )                        
              this.RowAlternateStyle.Reset();                        

            if( source.HasRowAlternateStyle )                        
              this.RowAlternateStyle.CopyFrom( source.RowAlternateStyle);            
            
            if( this.HasGroupByRowStyle )                        
              this.GroupByRowStyle.Reset();                        

            if( source.HasGroupByRowStyle )                        
              this.GroupByRowStyle.CopyFrom( source.GroupByRowStyle);            
            
            if( this.HasSelectedGroupByRowStyle )                        
              this.SelectedGroupByRowStyle.Reset();                        

            if( source.HasSelectedGroupByRowStyle )                        
              this.SelectedGroupByRowStyle.CopyFrom( source.SelectedGroupByRowStyle);            
            
            if( this.HasHeaderStyle )                        
              this.HeaderStyle.Reset();                        

            if( source.HasHeaderStyle )                        
              this.HeaderStyle.CopyFrom( source.HeaderStyle);            
            
            if( this.HasSelectedHeaderStyle )                        
              this.SelectedHeaderStyle.Reset();                        

            if( source.HasSelectedHeaderStyle )                        
              this.SelectedHeaderStyle.CopyFrom( source.SelectedHeaderStyle);            


			// The layout is shared with the source, not copied. Setters called later, such as
			// AllowUpdate, check this shared layout.
			Layout = source.Layout;
			// Columns are rebuilt as new objects of the same kind, templated or plain, and they
			// track view state if this band does. Each is added to the collection before its
			// settings are copied from the source.
			this.Columns.Clear( );
			for ( int i = 0; i < source.Columns.Count; i++ )
			{
				// Create a new instance of the source column and add it
				// to the columns collection.
				UltraGridColumn newColumn;
				if( source.Columns[i] is TemplatedColumn )
					newColumn = new TemplatedColumn( this.IsTrackingViewState );
				else
					newColumn = new UltraGridColumn( this.IsTrackingViewState );

				this.Columns.Add( newColumn );
				newColumn.CopyFrom( source.Columns[i] );
			}

			#region Common2

			this.BaseTableName		= source.BaseTableName;			

			this.DataKeyField = source.DataKeyField;

			this.DefaultColWidth		= source.DefaultColWidth;
			this.DefaultRowHeight		= source.DefaultRowHeight;
			this.Expandable		        = source.Expandable;
			this.GroupByRowDescriptionMask = source.GroupByRowDescriptionMask;
			this.GridLines = source.GridLines;
			this.Tag = source.Tag;

			this.AddButtonCaption = source.AddButtonCaption;
			this.AddButtonToolTipText = source.AddButtonToolTipText;
			this.AllowAdd = source.AllowAdd;
			this.AllowDelete = source.AllowDelete;
			this.HeaderClickAction = source.HeaderClickAction;			
			this.Hidden = source.Hidden;			
			this.Indentation			= source.Indentation;			
			this.NullText = source.NullText;

			// Sorted columns are mapped by position. Each source sorted column's index in
			// source.Columns picks the matching new column here, which works because the loop
			// above rebuilt the columns in the same order.
			this.SortedColumns.Clear();
			for(int i = 0; i < source.SortedColumns.Count; i++)
			{
				this.SortedColumns.Add( this.Columns[source.Columns.IndexOf(source.SortedColumns[i])]);
				// After the column is added to SortedColumns, its primary collection is set to
				// Columns, so Columns remains the column's owning collection.
				this.Columns[source.Columns.IndexOf(source.SortedColumns[i])].setPrimaryCollection(Columns);
			}
			
			this.ColFootersVisible = source.ColFootersVisible;			
			this.ColHeadersVisible = source.ColHeadersVisible;
			// The image copies go through the setters, so slashes are normalized again. The source
			// getters never return null, so Replace does not throw here.
			this.CurrentRowImage = source.CurrentRowImage;
			this.CollapseImage = source.CollapseImage;
			this.ExpandImage = source.ExpandImage;			
			this.SelectTypeCell = source.SelectTypeCell;
			this.SelectTypeRow = source.SelectTypeRow;
			this.SelectTypeCol = source.SelectTypeCol;
			this.CellClickAction = source.CellClickAction;
			// Goes through the setter, so Yes or RowTemplateOnly is dropped when the shared layout
			// has a ReadOnly setting.
			this.AllowUpdate = source.AllowUpdate;
			this.AllowSorting = source.AllowSorting;
			this.AllowColSizing = source.AllowColSizing;
			this.RowSizing = source.RowSizing;
			this.CellPadding			= source.CellPadding;
			this.CellSpacing			= source.CellSpacing;
            
            
            if( this.HasFooterStyle )                        
              this.FooterStyle.Reset();                        

            if( source.HasFooterStyle )                        
              this.FooterStyle.CopyFrom( source.FooterStyle);            
            

            if( this.HasRowSelectorStyle )                        
              this.RowSelectorStyle.Reset();                        

            if( source.HasRowSelectorStyle )                        
              this.RowSelectorStyle.CopyFrom( source.RowSelectorStyle);
			
            
            this.RowSelectors = source.RowSelectors;
			

			// Expand effects follow the same reset-then-copy rule as the styles.
			if (this.HasRowExpandEffects)
				this.RowExpandEffects.Reset();
			if (source.HasRowExpandEffects)
				this.RowExpandEffects.CopyFrom(source.RowExpandEffects);

			this.BorderCollapse = source.BorderCollapse;
			#endregion // Common2

			#region New Properties
			
			this.AllowColumnMoving = source.AllowColumnMoving;
			// Template and edit item are shared by reference. Assigning the template first creates
			// a RowEditItem for this band, which the source's item then replaces when it exists.
			if(source.RowEditTemplate != null)
				this.RowEditTemplate = source.RowEditTemplate;
			if(source.RowEditItem != null)
				this.RowEditItem = source.RowEditItem;

			if (this.HasFixedCellStyle)
				this.FixedCellStyle.Reset();
			if (source.HasFixedCellStyle)
				this.FixedCellStyle.CopyFrom( source.FixedCellStyle);

			if (this.HasFixedHeaderStyle)
				this.FixedHeaderStyle.Reset();
			if (source.HasFixedHeaderStyle)
				this.FixedHeaderStyle.CopyFrom( source.FixedHeaderStyle);

			if (this.HasFixedFooterStyle)
				this.FixedFooterStyle.Reset();
			if (source.HasFixedFooterStyle)
				this.FixedFooterStyle.CopyFrom( source.FixedFooterStyle);

			this.FixedHeaderIndicator = source.FixedHeaderIndicator;
			#endregion // New Properties

			return this;
		}
		#endregion //Copy

		#region GetBatchUpdates
		/// <summary>
        /// Returns enumerator for updated rows. Only rows are enumerated for which HasChanges is true.
		/// </summary>
		/// <returns></returns>
		public UltraGridRowsEnumerator GetBatchUpdates()
		{
			// The enumerator walks this band's rows in ChangedRows mode.
			return new UltraGridRowsEnumerator( this, RowsEnumMode.ChangedRows );
		}
		#endregion //GetBatchUpdates

        #region GetRowsEnumator
        /// <summary>
        /// Returns enumerator for all rows in the band.
        /// </summary>
        /// <returns></returns>
        public UltraGridRowsEnumerator GetRowsEnumerator()
        {
          // Find, FindNext and FindRowsBck all walk rows through this enumerator.
          return new UltraGridRowsEnumerator( this );
        }
        #endregion //GetRowsEnumator

        #region ExpandAll
        /// <overloads>
        /// <summary>
        /// Expands all of the expandable rows in the band or hides all of the child rows in the band.
        /// </summary>
        /// </overloads>
        public void ExpandAll()
        {
          // Starts from the grid's root rows and passes this band, with expand set to true.
          this.Layout.Grid.ExpandRows( this, this.Layout.Grid.Rows, true );
        }

        /// <summary>
        /// Expands or collapses all the expandable rows in the band.
        /// </summary>
        /// <param name="expand"><c>true</c> to expand the rows and <c>false</c> to collapse them.</param>
        public void ExpandAll(bool expand)
        {
          // Same traversal as ExpandAll(), with the direction chosen by the caller.
          this.Layout.Grid.ExpandRows( this, this.Layout.Grid.Rows, expand );
        }
        #endregion //ExpandAll

    #region Find

    /// <summary>
    /// Returns a cell that matches the specified search string or null (if the search string is not found in any cell of the band).
    /// </summary>
    /// <param name="lookingString">The string to find.</param>
    /// <param name="backward">Specifies the direction of the search.</param>
    /// <param name="findExact">Specifies whether the cell value needs to match the string for a match to be returned.</param>
    /// <returns></returns>
    public UltraGridCell Find( string lookingString, bool backward, bool findExact )
      {
      UltraWebGrid grid = this.Layout.Grid;
      // Search state lives on the grid. A non-null string is lower-cased with the current culture
      // and stored, a null string reuses the stored one, and with nothing stored the result is
      // null.
      if( lookingString != null)
        grid.lookingString = lookingString.ToLower( System.Globalization.CultureInfo.CurrentCulture ); 
         
      if ( grid.lookingString == null )
              return null;
      
      // Clearing the last hit makes every Find start from the beginning, or for a backward search
      // from the end, instead of continuing.
      grid.lastSearchedCell = null;
      grid.backwardSearch = backward;
      grid.findExact = findExact;
      UltraGridRow row = null;
      if ( !grid.backwardSearch )
      {
        // Forward search: rows are taken in enumerator order and the loop stops at the first
        // visible row whose Find returns a match. It also stops when Current becomes null at the
        // end.
        UltraGridRowsEnumerator re = this.GetRowsEnumerator( );
        re.MoveNext( );
        row = re.Current;
        while ( row != null && (row.Hidden || row.Find( ) == null ) )
        {
          re.MoveNext( );
          row = re.Current;
        }          
      }
      else
      {
        UltraGridRowsEnumerator re = this.GetRowsEnumerator( );
        this.FindRowsBck( re );
      }

      // The result is read back from the grid, so the row-level search must store its hit in
      // grid.lastSearchedCell for anything to be returned.
      return grid.lastSearchedCell;
      }

    /// <summary>
    /// Returns a cell that matches the specified search string or null (if the search string is not found in any cell of the band) based on the searching direction.
    /// </summary>
    /// <param name="lookingString">The string to find.</param>
    /// <param name="backward">Specifies the direction of the search.</param>
    /// <returns></returns>
    public UltraGridCell Find( string lookingString, bool backward )
      {
      // Exactness is taken from the grid's stored setting.
      return this.Find( lookingString, backward, Layout.Grid.findExact );
      }

    /// <summary>
    /// Returns a cell that matches the specified search string or null (if the search string is not found in any cell of the band).
    /// </summary>
    /// <param name="lookingString">The string to find.</param>
    /// <returns></returns>
    public UltraGridCell Find( string lookingString )
      {
      // Direction is taken from the grid's stored setting.
      return this.Find( lookingString, Layout.Grid.backwardSearch );
      }

    /// <summary>
    /// Returns the last searched cell or null if the search has not yet been performed.
    /// </summary>
    /// <returns></returns>
    public UltraGridCell Find()
      {
      // Reruns the stored search with the stored direction. Find clears the last hit, so this
      // starts over rather than returning the previous cell.
      return this.Find( Layout.Grid.lookingString, Layout.Grid.backwardSearch );
      }

    #endregion //Find
    
    #region FindNext

    /// <summary>
    /// Returns the next cell that matches the already specified search string or null (if the search string is not found in any cell of the band).
    /// </summary>
    /// <returns></returns>
    public UltraGridCell FindNext()
      {
      UltraWebGrid grid = this.Layout.Grid;
      // With no previous hit, or a hit in another band, this becomes a fresh Find that uses the
      // stored settings.
      if(grid.lastSearchedCell == null || grid.lastSearchedCell.Row.Band != this)
        return this.Find(grid.lookingString, grid.backwardSearch, grid.findExact);

      if ( grid.lookingString == null )
              return null;

      UltraGridRow row = null;
      if ( !grid.backwardSearch )
      {
        // Forward: the enumerator is advanced to the row holding the last hit. The search then
        // continues with that same row, so its remaining cells are searched before the rows that
        // follow.
        UltraGridRowsEnumerator re = this.GetRowsEnumerator( );
        re.MoveNext( );
        row = re.Current;
        while(row != grid.lastSearchedCell.Row)
        {
          re.MoveNext();			
          row = re.Current;
        }

        while(row != null && (row.Hidden || row.FindNext() == null ) )
        {
          re.MoveNext();			
          row = re.Current;
        }
      }
      else
      {
        // Backward continues through FindRowsBck, which stops its descent at the row holding the
        // last hit.
        UltraGridRowsEnumerator re = this.GetRowsEnumerator( );
        this.FindRowsBck( re );
      }

      return grid.lastSearchedCell;
    }

    /// <summary>
    /// Returns the next cell that matches the specified search string or null (if the search string is not found in any cell of the band).
    /// </summary>
    /// <param name="lookingString">The string to find.</param>
    /// <returns></returns>
    public UltraGridCell FindNext( string lookingString )
      {
      // A null string clears the stored search, so the result will be null.
      Layout.Grid.lookingString = lookingString != null ? lookingString.ToLower( System.Globalization.CultureInfo.CurrentCulture ) : null;
      return this.FindNext();
      }
    /// <summary>
    /// Returns the next cell that matches the specified search string or null (if the search string is not found in any cell of the band) based on the searching direction.
    /// </summary>
    /// <param name="lookingString">The string to find.</param>
    /// <param name="backward">Specifies the direction of the search.</param>
    /// <returns></returns>
    public UltraGridCell FindNext( string lookingString, bool backward )
      {
      // Stores the direction as well, so later calls without arguments keep it.
      Layout.Grid.lookingString = lookingString != null ? lookingString.ToLower( System.Globalization.CultureInfo.CurrentCulture ) : null;
      Layout.Grid.backwardSearch = backward;
      return this.FindNext( );
      }

    /// <summary>
    /// Returns the next cell that matches the specified search string based on the search direction and search type (exact match or not).
    /// </summary>
    /// <param name="lookingString">The string to find.</param>
    /// <param name="backward">Specifies the direction of the search.</param>
    /// <param name="findExact">Specifies whether the cell value needs to match the string for a match to be returned.</param>
    /// <returns></returns>
    public UltraGridCell FindNext( string lookingString, bool backward, bool findExact )
      {
      // Stores exactness too. All three settings persist on the grid for later calls.
      Layout.Grid.lookingString = lookingString != null ? lookingString.ToLower( System.Globalization.CultureInfo.CurrentCulture ) : null;
      Layout.Grid.backwardSearch = backward;
      Layout.Grid.findExact = findExact; 
      return this.FindNext( );
      }

        /// <summary>
        /// Advances the enumerator recursively and tests rows while unwinding, so rows are checked
        /// in reverse order. With no hit in this band, the recursion runs to the end and the last
        /// row is tested first. With a hit in this band, it stops at that row, which is retested
        /// along with the rows before it, last to first. Stack depth grows by one for each row
        /// passed.
        /// </summary>
        private bool FindRowsBck( UltraGridRowsEnumerator rowsEnum )
        {
            UltraGridRow row = null;
            bool found = false;
            if ( this.Layout.Grid.lastSearchedCell == null || this.Layout.Grid.lastSearchedCell.Band != this )
            {
                rowsEnum.MoveNext( );
                if ( rowsEnum.Current == null )
                {
                    // The end of the rows is reached with no match, so the last hit is cleared and
                    // the failure propagates up.
                    this.Layout.Grid.lastSearchedCell = null;
                    return false;
                }
                row = rowsEnum.Current;
                found = this.FindRowsBck( rowsEnum );
            }		
            else if (rowsEnum.Current != this.Layout.Grid.lastSearchedCell.Row)
            {
                rowsEnum.MoveNext( );
                row = rowsEnum.Current;
                if (rowsEnum.Current != this.Layout.Grid.lastSearchedCell.Row)
                    found = this.FindRowsBck(rowsEnum);
            }		
            // A match found deeper in the recursion, meaning a later row, ends the search without
            // testing this frame's earlier row.
            if (found)
                return true;

            if ( row == null )
                return false;

            // Hidden rows are skipped. The row's FindNext is expected to record any match on the
            // grid.
            return !row.Hidden && row.FindNext() != null;
        }
        #endregion //FindNext

		#region ISupportRollback

		/// <summary>
		/// true if any design created objects are out of sync with the matching version in viewState
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		public virtual bool HasChanges
		{
			get
			{
				// Only entries marked dirty in the band's own bag count. Changes held in styles or
				// columns are not considered.
				foreach(string key in this.ViewState.Keys)
					if(this.ViewState.IsItemDirty(key))
						return true;

				return false;
			}
		}

		#region CreateBackup

		/// <summary>
		/// Creates a copy of the viewstate collection and place it in the original viewstate
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateBackup()
		{
			// The copy is filled before tracking starts, so none of its entries are dirty. The
			// TrackViewState call at the end makes later edits dirty.
			backupCopy = new StateBag();			

			foreach(string key in this.ViewState.Keys)
				this.backupCopy[key] = this.ViewState[key];

			//swap viewstates
			StateBag view = this.ViewState;
			// After the swap, _viewState is the copy that receives new edits and backupCopy holds
			// the original bag.
			this._viewState = this.backupCopy;
			this.backupCopy = view;

            // Each existing style, the columns and the expand effects take their own backups, so
            // the same edit session spans the whole band.
            if (this.HasRowStyle)
              ((ISupportRollback)this.RowStyle).CreateBackup();
            if( this.HasRowExpAreaStyle )						
              ((ISupportRollback)this.RowExpAreaStyle).CreateBackup();
            if( this.HasSelectedRowStyle )
              ((ISupportRollback)this.SelectedRowStyle).CreateBackup();
            if( this.HasEditCellStyle )
              ((ISupportRollback)this.EditCellStyle).CreateBackup();
            if( this.HasGroupByRowStyle )
              ((ISupportRollback)this.GroupByRowStyle).CreateBackup();
            if( this.HasSelectedGroupByRowStyle )						
              ((ISupportRollback)this.SelectedGroupByRowStyle).CreateBackup();
            if( this.HasRowSelectorStyle )						
              ((ISupportRollback)this.RowSelectorStyle).CreateBackup();
            if( this.HasRowAlternateStyle )						
              ((ISupportRollback)this.RowAlternateStyle).CreateBackup();
            if( this.HasHeaderStyle )						
              ((ISupportRollback)this.HeaderStyle).CreateBackup();
            if( this.HasSelectedHeaderStyle )						
              ((ISupportRollback)this.SelectedHeaderStyle).CreateBackup();
			#region New Styles
            if( this.HasRowTemplateStyle )						
              ((ISupportRollback)this.RowTemplateStyle).CreateBackup();
			#endregion // New Styles

            if( this.HasFooterStyle )						
              ((ISupportRollback)this.FooterStyle).CreateBackup();
            if( null != this.Columns)						
              ((ISupportRollback)this.Columns).CreateBackup();
			if(this.HasRowExpandEffects)
              ((ISupportRollback)this.RowExpandEffects).CreateBackup( );

			((IStateManager)this.ViewState).TrackViewState();
		}

		#endregion //CreateBackup

		#region Commit

		/// <summary>
		/// Replaces the ViewState with the ViewState that was saved when CreateBackup was called.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Commit()
		{
			// save off the current viewstate as a temporary
			StateBag view = this.ViewState;

			// replace the current viewstate w/ the viewstate that was used to create the backup
			this._viewState = this.backupCopy;

            // Each existing style, the columns and the expand effects commit their own backups in
            // the same order CreateBackup used.
            if( this.HasRowStyle )
              ((ISupportRollback)this.RowStyle).Commit();
            if( this.HasRowExpAreaStyle )						
              ((ISupportRollback)this.RowExpAreaStyle).Commit();
            if( this.HasSelectedRowStyle )
              ((ISupportRollback)this.SelectedRowStyle).Commit();
            if( this.HasEditCellStyle )
              ((ISupportRollback)this.EditCellStyle).Commit();
            if( this.HasGroupByRowStyle )
              ((ISupportRollback)this.GroupByRowStyle).Commit();
            if( this.HasSelectedGroupByRowStyle )						
              ((ISupportRollback)this.SelectedGroupByRowStyle).Commit();
            if( this.HasRowSelectorStyle )						
              ((ISupportRollback)this.RowSelectorStyle).Commit();
            if( this.HasRowAlternateStyle )						
              ((ISupportRollback)this.RowAlternateStyle).Commit();
            if( this.HasHeaderStyle )						
              ((ISupportRollback)this.HeaderStyle).Commit();
            if( this.HasSelectedHeaderStyle )						
              ((ISupportRollback)this.SelectedHeaderStyle).Commit();
			#region New Styles
            if( this.HasRowTemplateStyle )						
              ((ISupportRollback)this.RowTemplateStyle).Commit();
			#endregion // New Styles

            if( this.HasFooterStyle )						
              ((ISupportRollback)this.FooterStyle).Commit();
            if( null != this.Columns)						
              ((ISupportRollback)this.Columns).Commit();
			if(this.HasRowExpandEffects)
              ((ISupportRollback)this.RowExpandEffects).Commit( );

			// restore the original viewstate
			((IStateManager)this.ViewState).LoadViewState( ((IStateManager)view).SaveViewState() );
		}

		#endregion //Commit
		
		#region Rollback

		/// <summary>
		/// Replaces the ViewState with the ViewState that was saved when CreateBackup was called.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Rollback()
		{
			// The edited copy is simply dropped. A second Rollback without a new CreateBackup sets
			// _viewState to null, and the next read then starts with an empty bag.
			this._viewState = this.backupCopy;
			this.backupCopy = null;

            // Parts that exist are told to roll back, so their own edits are discarded as well.
            if( this.HasRowStyle )
              ((ISupportRollback)this.RowStyle).Rollback();
            if( this.HasRowExpAreaStyle )						
              ((ISupportRollback)this.RowExpAreaStyle).Rollback();
            if( this.HasSelectedRowStyle )
              ((ISupportRollback)this.SelectedRowStyle).Rollback();
            if( this.HasEditCellStyle )
              ((ISupportRollback)this.EditCellStyle).Rollback();
            if( this.HasGroupByRowStyle )
              ((ISupportRollback)this.GroupByRowStyle).Rollback();
            if( this.HasSelectedGroupByRowStyle )						
              ((ISupportRollback)this.SelectedGroupByRowStyle).Rollback();
            if( this.HasRowSelectorStyle )						
              ((ISupportRollback)this.RowSelectorStyle).Rollback();
            if( this.HasRowAlternateStyle )						
              ((ISupportRollback)this.RowAlternateStyle).Rollback();
            if( this.HasHeaderStyle )						
              ((ISupportRollback)this.HeaderStyle).Rollback();
            if( this.HasSelectedHeaderStyle )						
              ((ISupportRollback)this.SelectedHeaderStyle).Rollback();
			#region New Styles
            if( this.HasRowTemplateStyle )						
              ((ISupportRollback)this.RowTemplateStyle).Rollback();
			#endregion // New Styles

            if( this.HasFooterStyle )						
              ((ISupportRollback)this.FooterStyle).Rollback();
            if( null != this.Columns)						
              ((ISupportRollback)this.Columns).Rollback();
			if(this.HasRowExpandEffects)
              ((ISupportRollback)this.RowExpandEffects).Rollback( );
			
		}

		#endregion //Rollback

		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		protected StateBag ViewState
		{
			get
			{
				// StateBag(false) makes keys case-sensitive. When the band is already tracking,
				// the new bag tracks at once, so values set afterwards are saved.
				if(this._viewState == null) 
				{
					this._viewState = new StateBag(false);
					if (this.IsTrackingViewState)
						((IStateManager)this._viewState).TrackViewState();
				}
				return this._viewState;
			}
		}

		protected bool IsTrackingViewState
		{
			get
			{	
				return this.isTrackingViewState;
			}
			set
			{
				this.isTrackingViewState = value;
			}
		}

		#region SetDirty

		internal void SetDirty()
		{
			// Marks every stored entry dirty, so the next SaveViewState writes all of them, not
			// just those changed while tracking. When no bag exists, nothing happens.
			if(this._viewState != null)
			{
				ICollection keys = this._viewState.Keys;

				foreach(string key in keys)
					this._viewState.SetItemDirty(key, true);
			}
		}

		#endregion //SetDirty

		#endregion //ISupportRollback
        bool System.Web.UI.IStateManager.IsTrackingViewState
        {
            get{return IsTrackingViewState;}
        }

        void IStateManager.LoadViewState(object savedState)
        {
            // A null state means SaveViewState found nothing to save, so there is nothing to
            // restore.
            if (savedState == null) return;

            object[] myState = (object[])savedState ;

            // The array must have exactly the 17 slots SaveViewState writes. Slot 0 holds the
            // band's bag, 1 to 12 the styles in a fixed order, 13 the columns, 14 the sorted
            // columns, 15 the expand effects and 16 the formula error style.
            if (myState.Length != 17)
                throw new ArgumentException("Invalid ViewState");

            if (myState[0] != null)
                ((IStateManager)ViewState).LoadViewState(myState[0]);

		    // Non-null slots are loaded through the public getters, which create each target
		    // first. A style saved on one request therefore exists again after loading.
		    if(myState[1] != null)
				((IStateManager)this.RowStyle).LoadViewState(myState[1]);
		    if(myState[2] != null)
				((IStateManager)this.RowExpAreaStyle).LoadViewState(myState[2]);

            if (myState[3] != null)
                ((IStateManager)this.SelectedRowStyle).LoadViewState(myState[3]);

            if (myState[4] != null)
                ((IStateManager)this.EditCellStyle).LoadViewState(myState[4]);

            if (myState[5] != null)
                ((IStateManager)this.GroupByRowStyle).LoadViewState(myState[5]);

            if (myState[6] != null)
                ((IStateManager)this.SelectedGroupByRowStyle).LoadViewState(myState[6]);

            if (myState[7] != null)
                ((IStateManager)this.RowSelectorStyle).LoadViewState(myState[7]);

            if (myState[8] != null)
                ((IStateManager)this.RowAlternateStyle).LoadViewState(myState[8]);

            if (myState[9] != null)
                ((IStateManager)this.HeaderStyle).LoadViewState(myState[9]);

            if (myState[10] != null)
                ((IStateManager)this.SelectedHeaderStyle).LoadViewState(myState[10]);

            if (myState[11] != null)
                ((IStateManager)this.RowTemplateStyle).LoadViewState(myState[11]);

            if (myState[12] != null)
                ((IStateManager)this.FooterStyle).LoadViewState(myState[12]);

            if (myState[13] != null)
                ((IStateManager)this.Columns).LoadViewState(myState[13]);

            if (myState[14] != null)
                ((IStateManager)this.SortedColumns).LoadViewState(myState[14]);

			if (myState[15] != null)
				((IStateManager)this.RowExpandEffects).LoadViewState(myState[15]);

			if (myState[16] != null)
				((IStateManager)this.FormulaErrorStyle).LoadViewState(myState[16]);
		}

        object IStateManager.SaveViewState()
        {
			// Slot positions must match the order LoadViewState reads them in. Adding a part means
			// changing the size and the length check together.
			Object[] savedState = new Object[17];

            if (this._viewState != null)
                savedState[0] = ((IStateManager)this._viewState).SaveViewState();
            // The Has checks keep saving from creating empty styles. Columns are saved only when
            // there is at least one, and sorted columns only when HasSortedColumns is true.
            if (this.HasRowStyle)
                savedState[1] = ((IStateManager)this.RowStyle).SaveViewState();
            if( this.HasRowExpAreaStyle )						
                savedState[2] = ((IStateManager)this.RowExpAreaStyle).SaveViewState();
            if (this.HasSelectedRowStyle)
                savedState[3] = ((IStateManager)this.SelectedRowStyle).SaveViewState();
            if (this.HasEditCellStyle)
                savedState[4] = ((IStateManager)this.EditCellStyle).SaveViewState();
            if (this.HasGroupByRowStyle)
                savedState[5] = ((IStateManager)this.GroupByRowStyle).SaveViewState();
            if (this.HasSelectedGroupByRowStyle)						
                savedState[6] = ((IStateManager)this.SelectedGroupByRowStyle).SaveViewState();
            if( this.HasRowSelectorStyle )						
                savedState[7] = ((IStateManager)this.RowSelectorStyle).SaveViewState();
            if( this.HasRowAlternateStyle )						
                savedState[8] = ((IStateManager)this.RowAlternateStyle).SaveViewState();
            if (this.HasHeaderStyle)
                savedState[9] = ((IStateManager)this.HeaderStyle).SaveViewState();
            if (this.HasSelectedHeaderStyle)
                savedState[10] = ((IStateManager)this.SelectedHeaderStyle).SaveViewState();
			#region New Styles
            if (this.HasRowTemplateStyle)
                savedState[11] = ((IStateManager)this.RowTemplateStyle).SaveViewState();
			#endregion // New Styles

            if (this.HasFooterStyle)						
                savedState[12] = ((IStateManager)this.FooterStyle).SaveViewState();
            if (this.Columns.Count > 0)						
                savedState[13] = ((IStateManager)this.Columns).SaveViewState();
            if (this.HasSortedColumns)						
                savedState[14] = ((IStateManager)this.SortedColumns).SaveViewState();
			if (this.HasRowExpandEffects)
				savedState[15] = ((IStateManager)this.RowExpandEffects).SaveViewState();
			if (this.HasFormulaErrorStyle)
				savedState[16] = ((IStateManager)this.FormulaErrorStyle).SaveViewState();	

			// When every slot is null the result is null, and LoadViewState returns at once on it.
			// Otherwise the full 17-slot array is returned, even when only one slot has content.
			for(int i=0; i<savedState.Length; i++)
				if(null != savedState[i])
					return savedState;

			return null;
        }

        void IStateManager.TrackViewState()
        {
			// The flag is set first, so objects created afterwards by the lazy getters start
			// tracking. Objects that already exist are told to track now.
			this.IsTrackingViewState = true;

            if ( null!= this._viewState)
              ((IStateManager)this._viewState).TrackViewState();

			if( this.HasRowStyle )
			  ((IStateManager)this.RowStyle).TrackViewState();
			if( this.HasRowExpAreaStyle )						
			  ((IStateManager)this.RowExpAreaStyle).TrackViewState();
			if( this.HasSelectedRowStyle )
			  ((IStateManager)this.SelectedRowStyle).TrackViewState();
			if( this.HasEditCellStyle )
			  ((IStateManager)this.EditCellStyle).TrackViewState();
			if( this.HasGroupByRowStyle )
			  ((IStateManager)this.GroupByRowStyle).TrackViewState();
			if( this.HasSelectedGroupByRowStyle )						
			  ((IStateManager)this.SelectedGroupByRowStyle).TrackViewState();
			if( this.HasRowSelectorStyle )						
			  ((IStateManager)this.RowSelectorStyle).TrackViewState();
			if( this.HasRowAlternateStyle )						
			  ((IStateManager)this.RowAlternateStyle).TrackViewState();
			if( this.HasHeaderStyle )						
			  ((IStateManager)this.HeaderStyle).TrackViewState();
			if( this.HasSelectedHeaderStyle )						
			  ((IStateManager)this.SelectedHeaderStyle).TrackViewState();
			#region New Styles
			if( this.HasRowTemplateStyle )						
			  ((IStateManager)this.RowTemplateStyle).TrackViewState();
			#endregion // New Styles

			if( this.HasFooterStyle )						
			  ((IStateManager)this.FooterStyle).TrackViewState();
			// The Columns getter never returns null, so the columns are always told to track and
			// are created if missing.
			if( null != this.Columns)						
			  ((IStateManager)this.Columns).TrackViewState();
			if( this.HasSortedColumns )						
			  ((IStateManager)this.SortedColumns).TrackViewState();
			if( this.HasRowExpandEffects )						
				((IStateManager)this.RowExpandEffects).TrackViewState();
			if( this.HasFormulaErrorStyle )						
				((IStateManager)this.FormulaErrorStyle).TrackViewState();
        }
        
	}
}
