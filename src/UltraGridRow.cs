/*
 * Models one row of a hierarchical web grid: it holds the row's cells, child rows and per-row
 * settings, and works out position, navigation, selection, sort order, search results and
 * client-side identifiers from the collection and band it sits in. Most plain settings live in a
 * StateBag created on first use, while the two styles, the child rows and the cells are separate
 * state managers; TrackViewState, SaveViewState and LoadViewState walk these five parts in one
 * fixed slot order so saved state restores slot for slot. Band, layout and grid are reached only
 * through ParentCollection, so most members assume the row has been added to a RowsCollection
 * whose band is attached to a layout. Sorting goes from CompareTo into a recursive, type-aware
 * MultiColCompare, and searching keeps its query, direction and last hit on the grid, so Find sets
 * up the state that FindNext continues from.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;
using System.Data;
using System.Globalization;
using System.Collections;
using System.ComponentModel;
using System.Text;
namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Represents a row.
	/// </summary>
	public class UltraGridRow : KeyedObjectBase,System.IComparable, System.Web.UI.IStateManager
	{

		#region Private member variables
		internal bool InInitializeRowEvent = false;
		/// <summary>
		/// Built on first read of CalcReference, and only once the row has a band with a layout. It
		/// stays null until then, which HasCalcReference reports without forcing creation.
		/// </summary>
		private Infragistics.WebUI.UltraWebGrid.UltraCalc.RowReference calcReference = null;
		private CellsCollection cells = null;
		/// <summary>
		/// Held in a plain field rather than in the StateBag, so SaveViewState does not persist it
		/// across requests; CopyFrom copies it explicitly.
		/// </summary>
		private DataChanged dataChanged = Infragistics.WebUI.UltraWebGrid.DataChanged.Unchanged;
		private System.Web.UI.WebControls.Unit height = System.Web.UI.WebControls.Unit.Empty;
		/// <summary>
		/// Created on first read of RowSelectorStyle. Null means the style was never touched, which
		/// HasRowSelectorStyle, the merged style, TrackViewState and SaveViewState all test to
		/// avoid creating an empty style.
		/// </summary>
		internal GridItemStyle rowSelectorStyle = null;
		/// <summary>
		/// Cache of the merged selector style. It is computed on its first read and reused until it
		/// is assigned, so later edits to this row's or the band's selector style do not refresh a
		/// cache that already exists.
		/// </summary>
		private GridItemStyle rowSelectorStyleMerged = null;
		/// <summary>
		/// Child rows, created on first read of Rows. While null, HasChildRows and FirstRow report
		/// no children without creating the collection.
		/// </summary>
		internal RowsCollection rows;
		/// <summary>
		/// Created on first read of Style; null means no row-level style was set, which HasStyle,
		/// CopyFrom and the view-state methods rely on.
		/// </summary>
		private GridItemStyle style = null;

        /// <summary>
        /// Scratch stack reused by ListIndex to gather indexes from this row up to the root. It is
        /// created only together with the calc reference and emptied after each use, so
        /// CalcReference must have been read before ListIndex is.
        /// </summary>
        private System.Collections.Stack ancestorOrSelfIndexes;
        /// <summary>
        /// Last array built by ListIndex, reused on later reads while caching is allowed.
        /// </summary>
        private object[] cachedListIndex;
        /// <summary>
        /// False by default, so ListIndex caches its result until CacheListIndexAllowed is set to
        /// false.
        /// </summary>
        private bool cachingListIndexProhibited;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of UltraGridRow.
		/// </summary>
		public UltraGridRow() 
		{
			// Reading Cells creates the collection on demand; linking it back lets cells reach
			// their row. Tracking is off here, so the new collection does not track either.
			this.Cells.Row = this; 
		}

		/// <summary>
		/// Initializes a new instance of UltraGridRow.
		/// </summary>
		/// <param name="bTrack">True to start tracking view state</param>
		public UltraGridRow( bool bTrack )
		{
			// Tracking is switched on before Cells is first read because the Cells getter starts
			// tracking on a new collection only when the row already tracks.
			if ( bTrack )
				this.TrackViewState();
			this.Cells.Row = this;
		}

		// This constructor makes UltraGridRow designer serializable.
		//
		/// <summary>
		/// Overloaded. Initializes a new instance of UltraGridRow.
		/// </summary>
		/// <param name="values">Values</param>
		public UltraGridRow( object [] values ) 
		{
			// The cells collection exists before TrackViewState runs, so TrackViewState starts
			// tracking on it as well.
			this.Cells.Row = this;
			// Track view state. This will make it serializable.
			//
			this.TrackViewState( );

			// One cell is added per value in array order, so cell i holds values[i]; a null array
			// makes the foreach throw.
			foreach ( object val in values )
				this.Cells.Add( new UltraGridCell( val ) );
		}
		
		#endregion

		#region Public Properties

		#region Key
		/// <summary>
		/// Gets or sets the key of the row.
		/// </summary>
		/// <value>string</value>
		[NotifyParentProperty( true )]
		[LocalizedCategory( "LC_Data" )]
		[LocalizedDescription( "LD_UltraGridRow_P_Key" )]
		[DefaultValue( "" )]
		public override string Key
		{
			get
			{
				// An unset key reads as null; any string written is stored in the StateBag and is
				// included in the row's saved view state.
				object objectValue = ViewState["Key"];
				return (objectValue == null) ? null : (string)objectValue;
			}
			set
			{
				ViewState["Key"] = value;
			}
		}
		#endregion // Key

		#region Unsupported Prog Lang Attributes / Properties

		/// <summary>
		/// Gets or sets whether the row is the active row.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool Activated
		{
			get
			{
				// True only when this row is the layout's active row and no cell is active. While
				// any cell is active, the row does not count as activated, even if it is still
				// ActiveRow.
				return ( this.Band != null && this.Band.Layout.ActiveCell == null && this.Band.Layout.ActiveRow == this ); 
			}
			set
			{
				// Setting true delegates to Activate, which also clears an active cell so the
				// getter then reads true.
				if ( value )
				{
					this.Activate();
				}
				else if ( this.Activated )
					this.Band.Layout.ActiveRow		= null;
			}
		}
		
		#region Band
		/// <summary>
		/// Gets the UltraGridBand in which the row is contained.
		/// </summary>
		/// <value>A UltraGridBand</value>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridBand Band
		{
			get
			{
				// Null while the row is not in a collection; the collection's own band may also
				// still be null.
				UltraGridBand result = null;
				if ( this.ParentCollection != null )
					result = this.ParentCollection.Band;
            
				return result;
			}
		}
		#endregion // Band
		#endregion // Unsupported Prog Lang Attributes / Properties

		#region CalcReference
		internal Infragistics.WebUI.UltraWebGrid.UltraCalc.RowReference CalcReference
		{
			get
			{
				// Built once, then reused; reads before the row reaches a layout keep returning
				// null and retry on the next read.
				if (null == this.calcReference)
				{
					UltraGridBand band = this.Band;

					// During initialization the layout may not be set yet so check for this
					//
					if (null != band && null != band.Layout)
					{
						// The reference and a fresh index stack are created together, so ListIndex
						// can push onto the stack only after this branch has run.
						this.calcReference = new Infragistics.WebUI.UltraWebGrid.UltraCalc.RowReference(this);
                        
                        // Initialize a new ancestor or self indexes collection whenever
                        // the CalcReference is re-created
                        ancestorOrSelfIndexes = new Stack();
					}
				}
				return this.calcReference;
			}
		}

		internal bool HasCalcReference
		{
			get
			{
				// Tests the field directly so that asking does not create a reference as
				// CalcReference would.
				return ( null != this.calcReference );
			}
		}

		#endregion //CalcReference

		#region Cells
		/// <summary>
		/// Gets the collection of cells in the row.
		/// </summary>
		/// <value>A UltraGridCellsCollection</value>
		[LocalizedCategory( "LC_Data" )]	
		public CellsCollection Cells
		{
			get 
			{
				// The collection is made on first read, so this getter never returns null; it
				// starts tracking only if the row already tracks, and no Row link is set here.
				if (this.cells == null)
				{
					this.cells = new CellsCollection();
					if (this.IsTrackingViewState)
						((IStateManager)this.cells).TrackViewState();
				}
				return this.cells;
			}
			
		}
		
		/// <summary>
		/// Swaps in the given collection as is: it does not link the collection's Row to this row
		/// or start its tracking.
		/// </summary>
		internal void setCells( CellsCollection PassInCells )
		{
			this.cells = PassInCells;
		}

		/// <summary>
		/// Determines whether property should be serialized at design-time
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
        protected bool ShouldSerializeCells( )
		{
			// Reads the field rather than Cells so that asking does not create an empty
			// collection.
			return null != this.cells && this.cells.Count > 0;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetCells( )
		{
			// Nothing to clear or report when there are no cells.
			if ( ! this.ShouldSerializeCells( ) )
				return;

			this.cells.Clear( );

			// The designer is told about the change only when the row reaches a grid that is in
			// design mode; otherwise clearing the cells is the whole reset.
			UltraGridBand band = this.Band;
			if ( null == band || null == band.Layout )
				return;

			UltraWebGrid grid = band.Layout.Grid;
			if ( null == grid || ! grid.IsDesign )
				return;

			// The grid and the property name Rows are passed to the shared style helper's designer
			// update after the cells are gone.
			Infragistics.WebUI.Shared.Style.UpdateDesigner( grid, "Rows" );
		}

		#endregion // Cells

		#region DataChanged
		/// <summary>
		/// Gets or sets whether the row's cell members have changed since their last read from the datasource.
		/// </summary>
		/// <value>DataChanged</value>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ Browsable(false) ]
		public  DataChanged DataChanged
		{
			get 
			{
				// Plain field access; the value is not part of view state.
				return this.dataChanged; 
			}
			set
			{
				this.dataChanged = value; 
			}
		}
		#endregion //DataChanged

		#region Height
		/// <summary>
		/// Gets or sets the height of the row.
		/// </summary>
		/// <value>Unit</value>
		[NotifyParentProperty( true )]
		[DefaultValue( null )]
		[LocalizedDescription("LD_UltraGridRow_P_Height")]
		[ LocalizedCategory( "LC_Appearance" ) ]
		public Unit Height
		{
			get 
			{
				// Unset reads as Unit.Empty, which HeightResolved treats as not set.
				object objectValue = ViewState["Height"];
				return (objectValue == null) ? Unit.Empty : (Unit)objectValue;
			}
			set
			{
				ViewState["Height"] = value;
			}

		}

		/// <summary>
		/// Gets the value of the row's Height property.  If this row's Height property is empty it is resolved from the band's or the layout's default row height.
		/// </summary>
		/// <value>Unit</value>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ Browsable(false) ]
		public Unit HeightResolved
		{
			get 
			{
				// Precedence is row, then band, then layout: with row empty, band 20px and layout
				// 18px the result is 20px; with band empty too it is 18px. The row must have a
				// band with a layout.
				Unit unitResolved = this.Band.Layout.RowHeightDefault;
				if ( this.Height != Unit.Empty )
					unitResolved = this.Height;
				else if ( this.Band.DefaultRowHeight != Unit.Empty )
					unitResolved = this.Band.DefaultRowHeight;
                
				return unitResolved;
			}

		}
		#endregion //Height

		#region RowSelectorStyle
		/// <summary>
		/// Gets or sets the style of the row selector.  This style in merged with the band's row selector style. Empty members in this style get filled from that style.
		/// </summary>
		/// <value>GridItemStyle</value>
		[NotifyParentProperty( true )]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor( "Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) )]
		[LocalizedDescription("LD_UltraGridRow_P_RowSelectorStyle")]
		[ LocalizedCategory( "LC_Appearance" ) ]
		public GridItemStyle RowSelectorStyle
		{
			get 
			{
				// Reading this property creates the style, which flips HasRowSelectorStyle to
				// true; code that only wants to test for a style should read HasRowSelectorStyle.
				if (this.rowSelectorStyle == null)
				{
					// The new style starts tracking if the row already tracks, so later edits to
					// it are saved.
					this.rowSelectorStyle = new GridItemStyle(this.IsTrackingViewState);
				}
				return this.rowSelectorStyle;
			}
			set
			{
				this.rowSelectorStyle = value; 
				
			}
		}

		/// <summary>
		/// Gets the value of the merge of RowSelectorStyle property with the Band's RowSelectorStyleMerged.  Empty members in this style get filled from that style.
		/// </summary>
		/// <value>GridItemStyle</value>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		internal GridItemStyle RowSelectorStyleMerged
		{
			get 
			{
				if (this.rowSelectorStyleMerged == null)
				{
					// Starts from an empty style so neither this row's style nor the band's is
					// changed by the merge.
					this.rowSelectorStyleMerged = new GridItemStyle();

					// Checking HasRowSelectorStyle first avoids creating an empty style on the row
					// just to copy from it.
					if (this.HasRowSelectorStyle ) 
						this.rowSelectorStyleMerged.CopyFrom ( RowSelectorStyle ) ;

					// Without MergeStyles the merged style holds only this row's own settings;
					// with it, members still empty are filled from the band's merged selector
					// style. Band and layout must be present.
					if (Band.Layout.MergeStyles)
					{

						this.rowSelectorStyleMerged.MergeWith ( Band.RowSelectorStyleMerged ) ;
						// A second merge from the same band style is made with the width member
						// named explicitly.
						this.rowSelectorStyleMerged.MergeWith ( Band.RowSelectorStyleMerged, "width" ) ;
					}		
				}
				return rowSelectorStyleMerged;
			}
			set
			{
				this.rowSelectorStyleMerged = value; 
				
			}
		}
		#endregion //RowSelectorStyle

		#region Hidden
		/// <summary>
		/// Gets or sets  whether the row is hidden.
		/// </summary>
		/// <value>bool</value>
		[NotifyParentProperty( true )]
		[DefaultValue(false)]
		[LocalizedDescription("LD_UltraGridRow_P_Hidden")]
		[ LocalizedCategory( "LC_Behavior" ) ]
		public bool Hidden
		{
			get 
			{ 
				
				// Unset reads as false, so rows are shown unless hidden explicitly.
				object objectValue = ViewState["Hidden"];
				return (objectValue == null) ? false : (bool)objectValue;
			}
			set
			{
				ViewState["Hidden"] = value; 
			}

		}
		#endregion //Hidden

		#region Selection
		/// <summary>
		/// Gets or sets the property whether the row is selected.
		/// </summary>
		/// <value>bool</value>
		[ Browsable( false ) ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[NotifyParentProperty( true ) ]
		[DefaultValue( false )]
		public bool Selected
		{
			get
			{
				// Selection is kept in the layout's SelectedRows, not on the row; a row without
				// band or layout always reads as unselected.
				return ( this.Band != null && this.Band.Layout != null && this.Band.Layout.SelectedRows.Contains( this ) );
			}
			set
			{
				// Rows without a band or layout ignore both selecting and deselecting.
				if ( this.Band != null && this.Band.Layout != null )
				{
					if ( value )
					{
						// The band's own setting wins; NotSet falls back to the layout default.
						// For example, band NotSet and layout Single resolve to Single.
						SelectType selectType = this.Band.SelectTypeRow;
						if ( selectType == SelectType.NotSet )
							selectType			= this.Band.Layout.SelectTypeRowDefault;

						// NotSet after fallback or None leaves the selection unchanged; Single
						// first clears every selected row so this row ends up the only one.
						if ( selectType == SelectType.NotSet || selectType == SelectType.None )
							return;
						else if ( selectType == SelectType.Single )
							this.Band.Layout.SelectedRows.Clear();
						
						// Any other resolved type adds this row alongside rows already selected.
						this.Band.Layout.SelectedRows.Add( this );

					}
					else
						this.Band.Layout.SelectedRows.Remove( this );
				}
			}
			
		}
		#endregion //Selection


		#region Sizing
		/// <summary>
		/// Gets or sets whether the user can size the row.
		/// </summary>
		/// <value>AllowSizing</value>
		[ DefaultValue( AllowSizing.NotSet ) ]
		[NotifyParentProperty( true )]
		[ LocalizedDescription( "LD_UltraGridRow_P_Sizing" ) ]
		public AllowSizing Sizing
		{
			get 
			{ 
				// Unset reads as NotSet, which SizingResolved replaces with the band's setting.
				object objectValue = ViewState["Sizing"];
				return (objectValue == null) ? AllowSizing.NotSet : (AllowSizing)objectValue;
			}
			set
			{
				ViewState["Sizing"] = value; 
			}

		}

		/// <summary>
		/// Returns the user's ability to size the row as determined by the row's Sizing setting and the band's RowSizingResolved setting.
		/// </summary>
		/// <value>AllowSizing</value>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AllowSizing SizingResolved
		{
			get 
			{ 
				// A row-level setting other than NotSet wins; otherwise the band's resolved
				// setting is used, which needs the row to have a band.
				if (this.Sizing != AllowSizing.NotSet )
					return this.Sizing;
				else
					return this.Band.RowSizingResolved;
			}

		}		
		#endregion //Sizing

		#region ParentRow
		/// <summary>
		/// Gets the parent row of this row.
		/// </summary>
		/// <value>UltraGridRow</value>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridRow ParentRow
		{
			get 
			{ 
				// The owner of the row's collection is the parent; the cast means the owner must
				// be a row or null, and a row outside any collection has no parent.
				return this.PrimaryCollection != null ? (UltraGridRow)this.PrimaryCollection.Owner : null; 
			}

		}

		#endregion

		#region Level
		/// <summary>
		/// Gets the depth of the row.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public int Level
		{
			get
			{
				// Counts ancestors by walking ParentRow: a top-level row is level 0 and a child of
				// a top-level row is level 1.
				UltraGridRow rowParent = this.ParentRow;
				int index = 0;
				while ( rowParent!= null )
				{
					index++;
					rowParent = rowParent.ParentRow;
				}
				return index;
			}
		}
		#endregion // Level

		// Caching version of the list index getter.
        internal bool CacheListIndexAllowed
        {
            set
            {
                // Switching caching off also drops the stored array so the next read rebuilds it;
                // switching it on keeps whatever is cached.
                this.cachingListIndexProhibited = !value;
                if ( this.cachingListIndexProhibited )
                    this.cachedListIndex = null;
            }
        }

        internal object[] ListIndex
        {
            get
            {
                // A rebuild happens on every read while caching is off, or on the first read
                // otherwise.
                if ( this.cachingListIndexProhibited || null == cachedListIndex )
                {
                    // Pushes this row's index first and then each ancestor's, so the root's index
                    // ends up on top of the stack.
                    ancestorOrSelfIndexes.Push( this.Index );
                    UltraGridRow currentRow = this.ParentRow;
                    while ( null != currentRow )
                    {
                        ancestorOrSelfIndexes.Push( currentRow.Index );
                        currentRow = currentRow.ParentRow;
                    }

                    // Stack.ToArray returns items in pop order, so the array runs root first: a
                    // row at index 2 under a parent at 5 under a root at 1 pushes 2, 5, 1 and
                    // yields {1, 5, 2} as boxed ints.
                    this.cachedListIndex = ancestorOrSelfIndexes.ToArray();
                    // Emptied so the shared stack is ready for the next rebuild.
                    this.ancestorOrSelfIndexes.Clear();
                }
                return this.cachedListIndex;
            }
        }

		#region ParentCollection
		/// <summary>
		/// Gets the parent rows collection of this row.
		/// </summary>
		/// <value>RowsCollection</value>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public RowsCollection ParentCollection
		{
			get 
			{ 
				// The primary collection is cast to a rows collection; null when the row belongs
				// to none.
				return (RowsCollection)this.PrimaryCollection; 
			}
		}
		internal void setParentCollection( RowsCollection rows )
		{
			// Sets the membership directly, which changes ParentCollection, Band and ParentRow at
			// once.
			this.PrimaryCollection = rows;
		}
		#endregion //ParentCollection

		#region Rows
		/// <summary>
		/// Gets the rows in the next lower lever.
		/// </summary>
		/// <value>RowsCollection</value>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public RowsCollection Rows
		{
			get 
			{
				// The new collection starts tracking if the row already tracks.
				if (this.rows == null)
				{
					this.rows = new RowsCollection(this.IsTrackingViewState);
				}
				// The child band is assigned only once, and only when this row has a band.
				if ( this.rows.Band == null && this.Band != null )
				{
					// A group-by row's children share its band; a normal row's children get the
					// next band in layout order, and the band stays null when this row is in the
					// last band.
					if ( this is GroupByRow )
						this.rows.Band = this.Band;
					else if ( this.Band.Layout.Bands.Count > ( this.Band.Index + 1 ) )
						this.rows.Band = this.Band.Layout.Bands[ this.Band.Index + 1 ];
				}
				// Setting the owner makes each child's ParentRow resolve to this row.
				if (this.rows.Owner == null)
					this.rows.SetOwner(this);

				return this.rows; 
			}

		}
		internal void setRows( RowsCollection rows )
		{
			this.rows = rows;
		}
		/// <summary>
		/// Returns true if the row has any child rows
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasChildRows
		{
			get
			{
				// Reads the field so the check does not create an empty child collection.
				return ( this.rows != null && this.rows.Count > 0 );
			}
		}
		internal UltraGridRow FirstRow
		{
			get
			{
				// Returns null without creating the child collection when there are no children.
				if ( this.HasChildRows && this.Rows.Count > 0 )
				{
					return this.Rows[0];
				}
				return null;
			}
		}
		#endregion // Rows

		#region Tag
		/// <summary>
		/// Gets or sets a user-defined property.
		/// </summary>
		/// <value>object</value>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public object Tag
		{
			get 
			{
				// Stored in the StateBag, so the tag is part of the row's saved view state.
				object objectValue = ViewState["Tag"];
				return (objectValue == null) ? null : objectValue;
			}
			set
			{
				ViewState["Tag"] = value; 
			}

		}
		#endregion //Tag

		#region Expanded
		/// <summary>
		/// Gets or sets whether the row is expanded to show child rows.
		/// </summary>
		/// <value>bool</value>
		[NotifyParentProperty( true )]
		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( false )]
		public bool Expanded
		{
			get 
			{ 
				// Unset reads as false; IsExpanded additionally needs actual child rows.
				object objectValue = ViewState["Expanded"];
				return (objectValue == null) ? false : (bool)objectValue;
			}
			set
			{
				ViewState["Expanded"] = value; 
			}

		}
		#endregion //Expanded

		#region DataSourceIndex
		/// <summary>
		/// Gets or sets the source index of the row's data.
		/// </summary>
		/// <value>int</value>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public int DataSourceIndex
		{
            get
            {
                // When no index has been stored, the row's Index is returned.
                //
                object objectValue = ViewState["DataSourceIndex"];
                return ( null != objectValue ) ? (int)objectValue : this.Index;
            }
            
		    set
			{
				// Setting -1 clears the stored index.
                //
                if ( -1 == value )
					ViewState["DataSourceIndex"] = null;
				else
                    ViewState["DataSourceIndex"] = value;
            }
		}
		#endregion // DataSourceIndex

		#region Style
		/// <summary>
		/// Gets or sets the style of the row's cells.  This style in merged with the layout's rowStyle and the band's rowStyle styles. Empty members in this style get filled from those styles.
		/// </summary>
		/// <value>GridItemStyle</value>
		[ LocalizedCategory( "LC_Appearance" ) ]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor( "Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.1105, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) )]
		public GridItemStyle Style
		{
			get 
			{
				if (this.style == null)
				{
					// The new style starts tracking if the row already tracks, so later edits are
					// saved.
					this.style = new GridItemStyle(this.IsTrackingViewState);
				}
				return this.style;
			}
			set
			{
				this.style = value; 
				
			}

		}


		#endregion //Style

		#region DataKey

		/// <summary>
		/// Gets or sets the datakey for the row.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public object DataKey
		{
			get 
			{
				// Holds a single key value, or an object array with one entry per key field when
				// there are several; IsDataKeyEqual reads it in the matching shape.
				object objectValue = ViewState["DataKey"];
				return (objectValue == null) ? null : objectValue;
			}
			set
			{
				ViewState["DataKey"] = value;
			}

		}
		#endregion //DataKey

	
		#region ShowExpand
		/// <summary>
		/// Gets or sets whether the expand image for this row will always be displayed. If this property is not set, it gets its value from HasChildRows.
		/// </summary>
		/// <value>bool</value>
		[DefaultValue( false )]
		[NotifyParentProperty( true )]
		[ LocalizedDescription( "LD_UltraGridRow_P_ShowExpand" ) ]
		public bool ShowExpand
		{
			get 
			{ 
				// Unset falls back to HasChildRows, so a row with children shows its expander
				// unless it is set to false.
				object objectValue = ViewState["ShowExpand"];
				return (objectValue == null) ? HasChildRows : (bool)objectValue;
			}
			set
			{
				ViewState["ShowExpand"] = value; 
			}

		}
		#endregion //ShowExpand

		#region ToString
		/// <summary>
		/// Returns a string representation of the row (overrides Object.ToString).
		/// </summary>
		/// <returns>A string representation of the row</returns>
		public override string ToString() 
		{ 
			// Every row gives the same fixed text, whatever its cells or position.
			return "Row";
		}
		#endregion //ToString
		#endregion // Public Properties		

		#region Public Methods

		#region Unsupported Prog Lang Methods

		#region Collapse
		/// <summary>
		/// Collapses the row.
		/// </summary>
		/// <param name="all">Collapse the children as well, True or False </param>
		public void Collapse( bool all )
		{
			// Collapses through the shared helper, which with all set also collapses every
			// descendant.
			this.toggle( false, all );
		}
		#endregion // Collapse

		#region Expand
		/// <summary>
		/// Expands the row.
		/// </summary>
		/// <param name="all">Expand the children as well, True or False</param>
		public void Expand( bool all )
		{
			// Expands through the shared helper, which with all set also expands every descendant.
			this.toggle( true, all );
		}
		#endregion // Expand

		#region Toggle
		/// <summary>
		/// Toggles the row's expansion state.
		/// </summary>
		/// <param name="all">Expand the children as well, True or False</param>
		public void Toggle( bool all )
		{
			// The flip applies to this row only; with all set, descendants get this row's new
			// state instead of each flipping its own.
			this.toggle( !this.Expanded, all );
		}
		#endregion // Toggle

		#endregion // Unsupported Prog Lang Methods

		#region Helper methods for toggle
		/// <summary>
		/// Sets this row's flag, then with all walks the children through FirstRow and NextRow and
		/// recurses depth first; rows without children end the walk without creating child
		/// collections.
		/// </summary>
		private void toggle( bool exp, bool all )
		{
			this.Expanded = exp;
			if ( ! all )
				return;

			UltraGridRow row  = this.FirstRow;
			while ( row != null )
			{
				row.toggle( exp, all );
				row = row.NextRow;
			}
		}
		#endregion // Helper methods for toggle

		#region IsChild
		/// <summary>
		/// Returns true if row passed in is the child of this row.
		/// </summary>
		/// <param name="row">UltraGridRow to determine if its child of this row </param>
		/// <returns>bool</returns>
		public bool IsChild( UltraGridRow row )
		{
			// Only direct children count: the scan compares references along the first level of
			// children, so a grandchild gives false.
			UltraGridRow child = this.FirstRow;
			if ( row == null || child == null)
				return false;
			while ( child != row && child != null )
				child = child.NextRow;
			return ( child != null );
		}
		#endregion // IsChild

		/// <summary>
		/// True when the row is the given row itself or one of its ancestors.
		/// </summary>
		internal bool IsTrivialDescendantOf( UltraGridRow row )
		{
			return this == row || this.IsDescendantOf( row );
		}

		/// <summary>
		/// Walks up the ParentRow chain one level per call; a null argument gives false.
		/// </summary>
		internal bool IsDescendantOf( UltraGridRow row )
		{
			if ( null != row )
			{
				if ( this.ParentRow == row )
					return true;

				if ( this.ParentRow != null )
					return this.ParentRow.IsDescendantOf( row );
			}
			
			return false;
		}
		/// <summary>
		/// True when this row or any ancestor sits directly in the given collection; the check
		/// starts with this row itself.
		/// </summary>
		internal bool IsDescendantOf( RowsCollection rows )
		{
			UltraGridRow cur_row = this;
			while ( cur_row != null && cur_row.ParentCollection != rows )
				cur_row = cur_row.ParentRow;
			return ( cur_row != null );
		}

		#region HasNextSibling
		/// <summary>
		/// Returns true if this row, has any Row following it in the same Collection
		/// </summary>
		/// <returns>bool</returns>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public bool HasNextSibling
		{
			get
			{
                // The parent collection answers the question, so the row must belong to one.
                return this.ParentCollection.nextSibling( this ) != null;
			}
		}
		#endregion // HasNextSibling

		#region HasPrevSibling
		/// <summary>
		/// Returns true if this row, has any Row previous to it in the same Collection
		/// </summary>
		/// <returns>bool</returns>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasPrevSibling
		{
			get
			{
				// The parent collection answers the question, so the row must belong to one.
				return this.ParentCollection.prevSibling( this ) != null;
			}
		}
		#endregion // HasPrevSibling

		#region HasParent
		/// <summary>
		/// Returns true if this row, has any parent 
		/// </summary>
		/// <returns>bool</returns>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasParent
		{
			get
			{
				// Top-level rows and rows outside any collection both report no parent.
				return ( this.ParentRow == null ? false : true );
			}
		}
		#endregion // HasParent

		#region IsDescendant
		/// <summary>
		/// Returns true if the row passes in is the descendant of this row.
		/// </summary>
		/// <param name="row">UltraGridRow to determine whether this row is the descendant of the row passed in </param>
		/// <returns>bool</returns>
		public bool IsDescendant( UltraGridRow row )
		{
			// The direction is the reverse of IsDescendantOf: this asks whether the argument lies
			// below this row, at any depth.
			UltraGridRow child = this.FirstRow;
			bool found = false;
			if ( row == null || child == null )
				return false;
			// The direct-children check runs first; only then does the method recurse into each
			// child in order, stopping at the first subtree that contains the row.
			if ( this.IsChild( row ) )
				return true;
			while ( child != null )
			{
				if ( child.IsDescendant( row ) )
				{
					found = true;
					break;
				}
				child = child.NextRow;
			}
			return found;
		}
		#endregion // IsDescendant

		#region AddSorted (Private Method)
		private void AddSorted( UltraGridRow row, bool caseS )
		{
		}
		#endregion // AddSorted

		#region NextVisible
		/// <summary>
		/// Returns the next visible row in the collection.
		/// </summary>
		/// <value>UltraGridRow</value>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridRow NextVisible
		{
			get
			{
				// The first candidate is the first child when the row is expanded and has
				// children, and otherwise the next sibling.
				UltraGridRow cur_row = null;
				if ( this.FirstRow != null && this.Expanded )
					cur_row = this.FirstRow;
				else if ( this.NextRow != null ) 
					cur_row = this.NextRow;

				// Hidden rows are passed over together with their children, since the loop never
				// descends: it moves to the next sibling, or, at the end of a collection, climbs
				// to the nearest ancestor that still has a following sibling.
				while ( cur_row != null && cur_row.Hidden == true )
				{
					if ( cur_row.NextRow == null )
					{
						// Climbs while the parent is also the last in its collection. For example,
						// a hidden last child under B, where B is followed by D, lands on D.
						while ( cur_row.ParentRow != null )
						{
							if ( cur_row.ParentRow.NextRow == null )
								cur_row = cur_row.ParentRow;
							else
								break;
						}
						if ( cur_row != null )
							cur_row = ( cur_row.ParentRow != null ) ? cur_row.ParentRow.NextRow : null;
					}
					else
						cur_row = cur_row.NextRow;
				}
				
				return cur_row;
				
			}
		}
		#endregion // NextVisible

		#region NextRow
		/// <summary>
		/// Returns the next row in the collection.
		/// </summary>
		/// <value>UltraGridRow</value>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridRow NextRow
		{
			get
			{
				// The parent collection supplies the sibling, so the row must belong to one.
				return this.ParentCollection.nextSibling( this );
			}
		}
		#endregion // NextRow
		
		#region PrevRow
		/// <summary>
		/// Returns the immidiate previous row in the collection.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public UltraGridRow PrevRow
		{
			get
			{
				// The parent collection supplies the sibling, so the row must belong to one.
				return this.ParentCollection.prevSibling( this );
			}
		}
		#endregion // PrevRow

		#region NextSiblingParent (Private Method)
		private UltraGridRow NextSiblingParent()
		{
			// Gives the next sibling, or else the next sibling of the nearest ancestor that has
			// one, and null at the end of the tree.
			if ( this.NextRow != null )
				return this.NextRow;
			if ( this.ParentRow != null )
				return this.ParentRow.NextSiblingParent();
			return null;
		}
		#endregion // NextSiblingParent

		#region PrevVisible
		/// <summary>
		/// Returns the previous visible row in the collection.
		/// </summary>
		/// <value>UltraGridRow</value>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridRow PrevVisible
		{
			get
			{	
				// Candidates come from this row's level and above: the previous sibling, or the
				// parent when there is none.
				UltraGridRow cur_row = null;
				if ( this.PrevRow != null )
					cur_row = this.PrevRow;
				else if ( this.ParentRow != null )
					cur_row = this.ParentRow;

				// Hidden candidates are skipped by stepping to their previous sibling, or to their
				// parent at the start of a collection, until a visible row or null is reached.
				while ( cur_row != null && cur_row.Hidden )
				{
					if ( cur_row.PrevRow == null )
						cur_row = cur_row.ParentRow;
					else
						cur_row = cur_row.PrevRow;
				}
				return cur_row;
			}
		}
		#endregion // PrevVisible

		#region Index
		/// <summary>
		/// Gets the position of the row in its parent collection.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int Index
		{
			get
			{
				// A row outside any collection reports -1.
				if (this.ParentCollection != null)
					return this.ParentCollection.index( this );
				return -1;
			}
		}
		#endregion Index

		#region BandIndex
		/// <summary>
		/// Gets the position of the row among all the rows of its band.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public int BandIndex
		{
			get
			{
				// Enumerates every row of the band from the start and counts up to this row, so
				// the third row enumerated gives 2; cost grows with the number of rows in the
				// band.
				if (this.Band != null)
				{
					int index = -1;
					UltraGridRowsEnumerator enumerator = this.Band.GetRowsEnumerator();
					enumerator.Reset();
					while (enumerator.MoveNext())
					{
						index++;
						UltraGridRow row = enumerator.Current;
						if (row == this)
							break;
					}
					return index;
				}
				return -1;	
			}
		}
		internal int CollectionIndex
		{
			get
			{
				// First counts how many ancestors lie above this row; that count is the depth at
				// which GetCollectionIndex must look.
				int retValue = 0;
                UltraGridRow row = this;
				while(row.ParentRow != null)
				{
					row = row.ParentRow;
					retValue++;
				}
				
                bool continueSearch = true;
                // The search starts from the root ancestor's collection, with the flag cleared
                // once the row is found.
                retValue = this.GetCollectionIndex( row.ParentCollection, this, retValue, ref continueSearch );
				return retValue;
			}
		}
        // Recursive helper function.  First recursion is on the ancestor whose ParentCollection
        //  is the one we're dealing with.  Subsequent recursions are done only on indexes less
        //  than this on that collection, in a depth first manner.  Also, we set a bool to not even 
        //  bother continuing to search once we hit our target.
        internal int GetCollectionIndex( RowsCollection rows, UltraGridRow row, int depth, ref bool continueSearch )
        {
            // An empty or missing collection contributes -1; collections reached by recursion are
            // never empty because only rows with children are followed.
            if ( null == rows || rows.Count == 0 )
                return -1;
            
            // Base Case, found our row in rows
            if ( 0 == depth )
            {
                // At the target depth, the collection holding the row gives the row's own index
                // and stops the search, while any other collection gives its full count.
                if ( rows.Contains( row ) )
                {
                    continueSearch = false;
                    return row.Index;
                }
                // This is right - we have to know how many rows we need to skip

                else
                    return rows.Count;
            }

            // The sum over children is the number of rows at the target depth before this row. For
            // example, roots A and B with children a0–a2 and b0–b1, and target b1: A adds 3, B
            // adds 1, giving 4.
            int retVal = 0;

            for ( int i = 0; i < rows.Count && continueSearch; i++ )
            {
                // Rows without children are skipped, so their missing subtrees add nothing.
                if ( rows[i].HasChildRows )
                {
                    retVal += GetCollectionIndex( rows[i].Rows, row, 
                        depth - 1, ref continueSearch );
                }
            }

            return retVal;
        }
		#endregion // BandIndex

		#endregion // Public Methods

		#region Internal Methods

		
		#region IsDataKeyEqual
		internal bool IsDataKeyEqual( object item, string [] dataKeyFields )
		{
            // Uses PropertyDescriptor.GetValue() rather than MemberInfo.GetValue() (which fails on DataSetView and DataRowView objects).
            bool dataKeyMatch = true;
			// Starts as a match and stops both loops at the first mismatch, so an empty field list
			// matches any item.
			for ( int i = 0; i < dataKeyFields.Length && dataKeyMatch; i++ )
			{
				for ( int j = 0; j < this.Cells.Count && dataKeyMatch; j++ )
				{
					// The cell for a key field is found through its column's BaseColumnName; a
					// field with no matching cell is skipped and counts as matching.
					if ( dataKeyFields[i] == ( this.Cells[j].Column.BaseColumnName ) )
					{
						// if only one DataKey field exists, simply compare
						if ( dataKeyFields.Length == 1 )
						{
							// With one key field, DataKey is compared whole to the item's value
							// read through the column's property descriptor; an unset DataKey is
							// skipped and counts as matching.
							if ( this.DataKey == null ) 
								break;
                            
							// Equals on boxed values also compares their types, so a key of boxed
							// int 7 does not equal a long 7 from the item.
							dataKeyMatch = this.DataKey.Equals( 
								this.Cells[j].Column.propertyDescriptor.GetValue( item ) );
							break;
						}
						else
						{
							// With several fields, DataKey must be an object array whose entry i
							// belongs to field i; for fields Id and Region with key {7, "N"}, an
							// item with Region "S" fails the match.
							if ( ((object[])this.DataKey)[i] == null )
								break;
							dataKeyMatch = ((object[])this.DataKey)[i].Equals( 
								this.Cells[j].Column.propertyDescriptor.GetValue(item) );
							break;
						}
					}
				}
			}

			return dataKeyMatch;
		}
		#endregion // IsDataKeyEqual
		
		#region ChildBands (Private)
		internal UltraGridBand[] ChildBands
		{
			get
			{
				// Scans every band in the layout and keeps those whose parent band is this row's
				// band, in layout order; when there are none, an empty array results.
				ArrayList oList = new ArrayList( this.Band.Layout.Bands.Count );

				BandsCollection bands = this.Band.Layout.Bands;
				for (int i = 0; i < bands.Count; i++ )
				{
					if (bands[i].ParentBand == this.Band)
						oList.Add(bands[i]); 
				}

				return oList.ToArray( typeof( UltraGridBand ) ) as UltraGridBand[];
			}
		}
		#endregion // ChildBands
		
		#region GetCellText
		public String GetCellText( UltraGridColumn column )
		{
			// The Cells getter creates the collection, so this check always passes and the lookup
			// is always tried.
			if ( this.HasCells )
			{
				// Get the cell by the column's index, since more than one cell
				// may be bound to the same column.
				// 
				UltraGridCell cell = this.Cells[ column.Index ];
				// Explicitly set text wins; otherwise the value is formatted below, and a null
				// value gives null.
				if ( null != cell && null != cell.Text )
					return cell.Text;
			}
			// if the text was not explicitly set check for a value and convert it to a string
			Object val = this.GetCellValue( column );

			if ( val == null )
				return null;

			// Dispatches on the full type name. Dates and the three fractional types are formatted
			// with the en-US culture, so a double of 1234.5 gives 1234.5 whatever the server
			// culture; every other type uses its own ToString.
			switch ( val.GetType().ToString() )
			{
				case "System.DateTime":
						return ( (DateTime)val ).ToString( CultureInfo.CreateSpecificCulture( "en-US" ) );
					
				case "System.Single":
						return ( (float)val ).ToString( CultureInfo.CreateSpecificCulture( "en-US" ) );

				case "System.Double":
						return ( (double)val ).ToString( CultureInfo.CreateSpecificCulture( "en-US" ) );

				case "System.Decimal":
						return ( (decimal)val ).ToString( CultureInfo.CreateSpecificCulture( "en-US" ) );
			}
				
			return val.ToString();
		}
		#endregion // GetCellText

		#region GetCellValue
		/// <summary>
		/// A missing cell and a null cell value both give null, so callers cannot tell the two
		/// apart.
		/// </summary>
		public Object GetCellValue( UltraGridColumn column )
		{
			if ( this.HasCells )
			{
				// Get the cell by the column's index, since more than one cell
				// may be bound to the same column.
				// 
				UltraGridCell cell = this.Cells[ column.Index ];
				if ( null != cell && null != cell.Value )
					return cell.Value;
			}
			return null;
		}
		#endregion // GetCellValue

		#region SetCellValue
		internal void SetCellValue( UltraGridColumn column, object value )
		{
			// Writes through only when a cell exists at the column's index; otherwise the call
			// does nothing.
			if ( this.HasCells )
			{
				// Get the cell by the column's index, since more than one cell
				// may be bound to the same column.
				// 
				UltraGridCell cell = this.Cells[ column.Index ];
				if ( null != cell )
					cell.Value = value;
			}
		}
		#endregion //SetCellValue

		#endregion //Internal Methods

		#region Activate
		/// <summary>
		/// Makes this row the active row.
		/// </summary>
		public void Activate()
		{
			// Clears any active cell first, since Activated and IsActiveRow count the row as
			// active only while no cell is active. The row must have a band with a layout.
			if ( this.Band.Layout.ActiveCell != null )
				this.Band.Layout.ActiveCell.Activated = false;
			this.Band.Layout.ActiveRow = this; 
		}
		#endregion //Activate

		#region ExpandAncestors
		/// <summary>
		/// Expands all the ancestors of the row.
		/// </summary>	
		public void ExpandAncestors()
		{	
			// Starts at the parent, so every ancestor is expanded while this row's own state is
			// left as it was.
			UltraGridRow parentRow = this.ParentRow;
			UltraGridRow curRow = parentRow;
			while ( curRow != null )
			{
				curRow.Expanded = true;
				curRow = curRow.ParentRow;
			}
		}
		#endregion // ExpandAncestors

		#region Delete
		/// <summary>
		/// Deletes the row.
		/// </summary>
		public void Delete()
		{
			// Removes the row from its parent collection, so it needs to belong to one.
			this.ParentCollection.Remove( this );
		}
		#endregion Delete

		#region CompareTo
		/// <summary>
		/// Compares this row to another row.
		/// </summary>	
		/// <param name="row">Row to be compared to</param>
		/// <returns>int</returns>
		public int CompareTo(object row)
		{
			// The argument is cast to a row, so comparing with any other type throws.
			UltraGridRow newRow = (UltraGridRow)row;
			ArrayList sortedCellIndexes = new ArrayList();
			// Collects the positions of the cells bound to each sorted column, in sort priority
			// order. With sorted columns Name then Age and cells Id, Age, Name, the list is {2,
			// 1}.
			int count = this.ParentCollection.Band.SortedColumns.Count;

			for (int i = 0; i < count; i++)
			{
				for ( int j = 0; j < this.Cells.Count; j++)
				{
					if (this.Cells[j].Column == this.ParentCollection.Band.SortedColumns[i])
						sortedCellIndexes.Add(j);
				}
			}

			// Starts at sort level 0; the list is built fresh on each call because MultiColCompare
			// consumes it.
			return MultiColCompare( this, newRow, sortedCellIndexes, 0 );
		}
        #endregion //CompareTo


        #region MultiColCompare

		// Compares the rows on the first sorted cell and recurses on the
		// remaining sorted cells while they are equal.
		// 
		private int MultiColCompare( UltraGridRow thisRow, UltraGridRow otherRow, 
			System.Collections.ArrayList sortedColumnsCell, int level )
		{
			int ret = 0;

            // With no sorted cells the rows count as equal.
            if ( sortedColumnsCell.Count == 0 )
                return 0;

			object val1, val2;

			// The same cell position is read from both rows, so both must have the same cell
			// layout; the column and its data type are taken from this row's cell.
			UltraGridCell cellThis = thisRow.Cells[ (int)sortedColumnsCell[0] ];

			val1  = cellThis.Value;

			UltraGridCell cellOther = otherRow.Cells[ (int)sortedColumnsCell[0] ];

			val2  = cellOther.Value;

			UltraGridColumn column	= cellThis.Column;
			Type dataType			= column.internalDataType;

			// Null and DBNull are treated alike and sort before any value; two empty values tie
			// here and the comparison moves to the next sorted column.
			if ( ( val1 == null || val1 == DBNull.Value ) && ( val2 == null || val2 == DBNull.Value ) )
				ret = 0;
            else if ( val1 == DBNull.Value || null == val1 )
				ret = -1;
            else if ( val2 == DBNull.Value || null == val2 )
                ret = 1;
                // Drop down columns showing display text are compared by text.
                //
            else if ( null == dataType || object.ReferenceEquals( dataType, typeof( string ) ) 
                || ( ( null != column.ValueList
					&& ( column.ValueList.ValueListItems.Count > 0 || null != column.ValueList.WebCombo) ) &&
					( column.Type == ColumnType.DropDownList ) && 
					( ( column.ValueList.DisplayStyle == ValueListDisplayStyle.NotSet ) ||
					( column.ValueList.DisplayStyle == ValueListDisplayStyle.DisplayText ) ) ) )
            {  
                // Compares the displayed text rather than the values. This covers string or
                // untyped columns, and drop-down list columns with items or a combo that show
                // display text; for example, apple against Apple ties when the collection is not
                // case sensitive.
                string strThis = cellThis.Text;
                string strOther = cellOther.Text;
                // The third argument of String.Compare means ignore case, so it is the negation of
                // the collection's case-sensitivity flag.
                if ( String.Compare( strThis, strOther, !(this.ParentCollection.bCaseSensitive) ) > 0 )
                    ret = 1;
                if ( String.Compare( strThis, strOther, !(this.ParentCollection.bCaseSensitive) ) < 0 )
                    ret = -1;
            }
            else if ( object.ReferenceEquals( dataType, typeof( bool ) ) )
            {
                bool thisBool = false;
                bool otherBool = false;

                try
                {
                    // A value that fails to convert ranks below one that converts; if both fail,
                    // the result is a tie. The same rule is used for every typed branch below.
                    thisBool = System.Convert.ToBoolean( val1 );
                }
                catch ( System.FormatException )
                {
                    ret = -1;
                }

                try
                {
                    otherBool = System.Convert.ToBoolean( val2 );
                }
                catch ( System.FormatException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }

                if ( thisBool == true && otherBool == false && ret == 0 )
                    ret = 1;
                if ( thisBool == false && otherBool == true && ret == 0 )
                    ret = -1;

            }
            else if ( object.ReferenceEquals( dataType, typeof( Int32 ) )  )
            {
                // Defaults matter only when both conversions fail, and then they are equal, so the
                // result is a tie. A value of abc against 5 gives -1, placing abc first in
                // ascending order. Only format and overflow failures are absorbed; other
                // conversion exceptions reach the sort caller.
                Int32 thisInt = Int32.MinValue;
                Int32 otherInt = Int32.MinValue;
				try
				{
					thisInt = System.Convert.ToInt32( val1 );
				}
                catch ( System.FormatException )
                {
                    ret = -1;
                }
                catch ( System.OverflowException )
                {
                    ret = -1;
                }

				try
				{
					otherInt = System.Convert.ToInt32( val2 );
				}
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
                catch ( System.OverflowException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                // The numeric comparison runs only when neither conversion failed.
                if ( thisInt > otherInt && ret == 0 )
                    ret = 1; 
                if ( thisInt < otherInt && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( decimal ) ) )
            {
                // Same scheme for decimal columns; the starting values are equal and only decide
                // the both-failed case.
                decimal thisDec = new Decimal( -1, -1, -1, true, 0 );
                decimal otherDec = new Decimal( -1, -1, -1, true, 0 );
				try
				{
					thisDec = System.Convert.ToDecimal( val1 );
				}
                catch ( System.FormatException )
                {
                    ret = -1;
                }
                catch ( System.OverflowException )
                {
                    ret = -1;
                }

				try
				{
					otherDec = System.Convert.ToDecimal( val2 );
				}
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
                catch ( System.OverflowException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                if ( thisDec > otherDec && ret == 0 )
                    ret = 1; 
                if ( thisDec < otherDec && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( float ) ) )
            {
                // Same scheme for float columns, with equal starting values for the both-failed
                // case.
                float thisFloat = Single.MinValue;
                float otherFloat = Single.MinValue;
				try
				{
					thisFloat = System.Convert.ToSingle( val1 );
				}
                catch ( System.FormatException )
                {
                    ret = -1;
                }
                catch ( System.OverflowException )
                {
                    ret = -1;
                }

				try
				{
					otherFloat = System.Convert.ToSingle( val2 );
				}
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
                catch ( System.OverflowException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                if ( thisFloat > otherFloat && ret == 0 )
                    ret = 1; 
                if ( thisFloat < otherFloat && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( UInt32 ) ) )
            {
                // Same scheme for unsigned 32-bit columns.
                UInt32 thisInt = 0;
                UInt32 otherInt = 0;
				try
				{
					thisInt = System.Convert.ToUInt32( val1 );
				}
                catch ( System.FormatException )
                {
                    ret = -1;
                }
                catch ( System.OverflowException )
                {
                    ret = -1;
                }

				try
				{
					otherInt = System.Convert.ToUInt32( val2 );
				}
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
                catch ( System.OverflowException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                if ( thisInt > otherInt && ret == 0 )
                    ret = 1; 
                if ( thisInt < otherInt && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( Int64 ) ) )
            {
                // Same scheme for 64-bit columns.
                Int64 thisInt = Int64.MinValue;
                Int64 otherInt = Int64.MinValue;
				try
				{
					thisInt = System.Convert.ToInt64( val1 );
				}
                catch ( System.FormatException )
                {
                    ret = -1;
                }
                catch ( System.OverflowException )
                {
                    ret = -1;
                }

				try
				{
					otherInt = System.Convert.ToInt64( val2 );
				}
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
                catch ( System.OverflowException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                if ( thisInt > otherInt && ret == 0 )
                    ret = 1; 
                if ( thisInt < otherInt && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( UInt64 ) ) )
            {
                // Same scheme for unsigned 64-bit columns.
                UInt64 thisInt = 0;
                UInt64 otherInt = 0;
				try
				{
					thisInt = System.Convert.ToUInt64( val1 );
				}
                catch ( System.FormatException )
                {
                    ret = -1;
                }
                catch ( System.OverflowException )
                {
                    ret = -1;
                }

				try
				{
					otherInt = System.Convert.ToUInt64( val2 );
				}
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
                catch ( System.OverflowException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                if ( thisInt > otherInt && ret == 0 )
                    ret = 1; 
                if ( thisInt < otherInt && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( Int16 ) ) )
            {
                // Same scheme for 16-bit columns.
                Int16 thisInt = Int16.MinValue;
                Int16 otherInt = Int16.MinValue;
				try
				{
					thisInt = System.Convert.ToInt16( val1 );
				}
                catch ( System.FormatException )
                {
                    ret = -1;
                }
                catch ( System.OverflowException )
                {
                    ret = -1;
                }

				try
				{
					otherInt = System.Convert.ToInt16( val2 );
				}
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
                catch ( System.OverflowException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                if ( thisInt > otherInt && ret == 0 )
                    ret = 1; 
                if ( thisInt < otherInt && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( UInt16 ) ) )
            {
                // Same scheme for unsigned 16-bit columns.
                UInt16 thisInt = 0;
                UInt16 otherInt = 0;
				try
				{
					thisInt = System.Convert.ToUInt16( val1 );
				}
                catch ( System.FormatException )
                {
                    ret = -1;
                }
                catch ( System.OverflowException )
                {
                    ret = -1;
                }

				try
				{
					otherInt = System.Convert.ToUInt16( val2 );
				}
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
                catch ( System.OverflowException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                if ( thisInt > otherInt && ret == 0 )
                    ret = 1; 
                if ( thisInt < otherInt && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( double ) ) )
            {
                // Same scheme for double columns.
                double thisInt = Double.MinValue;
                double otherInt = Double.MinValue;
				try
				{
					thisInt = System.Convert.ToDouble( val1 );
				}
                catch ( System.FormatException )
                {
                    ret = -1;
                }
                catch ( System.OverflowException )
                {
                    ret = -1;
                }

				try
				{
					otherInt = System.Convert.ToDouble( val2 );
				}
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
                catch ( System.OverflowException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                if ( thisInt > otherInt && ret == 0 )
                    ret = 1; 
                if ( thisInt < otherInt && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( byte ) ) )
            {
                // Same scheme for byte columns.
                byte thisInt = 0;
                byte otherInt = 0;
				try
				{
					thisInt = System.Convert.ToByte( val1 );
				}
                catch ( System.FormatException )
                {
                    ret = -1;
                }
                catch ( System.OverflowException )
                {
                    ret = -1;
                }

				try
				{
					otherInt = System.Convert.ToByte( val2 );
				}
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
                catch ( System.OverflowException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                if ( thisInt > otherInt && ret == 0 )
                    ret = 1; 
                if ( thisInt < otherInt && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( sbyte ) ) )
            {
                // Same scheme for signed byte columns.
                sbyte thisInt = SByte.MinValue;
                sbyte otherInt = SByte.MinValue;
				try
				{
					thisInt = System.Convert.ToSByte( val1 );
				}
                catch ( System.FormatException )
                {
                    ret = -1;
                }
                catch ( System.OverflowException )
                {
                    ret = -1;
                }

				try
				{
					otherInt = System.Convert.ToSByte( val2 );
				}
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
                catch ( System.OverflowException )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                if ( thisInt > otherInt && ret == 0 )
                    ret = 1; 
                if ( thisInt < otherInt && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( DateTime ) ) )
            {
                // Dates convert with the en-US culture, so date strings are read month first; only
                // format failures are absorbed here.
                DateTime thisInt = DateTime.MinValue;
                DateTime otherInt = DateTime.MinValue;
                try
                {
                    thisInt = System.Convert.ToDateTime(  val1,  CultureInfo.CreateSpecificCulture( "en-US" ) );
                }
                catch ( System.FormatException )
                {
                    ret = -1;
                }

                try
                {
                    otherInt = System.Convert.ToDateTime( val2, CultureInfo.CreateSpecificCulture( "en-US" )  );
                }
                catch ( System.FormatException  )
                {
                    if ( ret == -1 )
                        ret = 0;
                    else
                        ret = 1;
                }
               
                if ( thisInt > otherInt && ret == 0 )
                    ret = 1; 
                if ( thisInt < otherInt && ret == 0 )
                    ret = -1; 
            }
            else if ( object.ReferenceEquals( dataType, typeof( TimeSpan ) ) ) 
            {
                TimeSpan thisTS = TimeSpan.MinValue;
                TimeSpan otherTS = TimeSpan.MinValue;
                // TimeSpan values are used as they are, while other values are parsed from their
                // text; a parse failure follows the same ranking rule.
                if ( val1 is TimeSpan )
                    thisTS = ( TimeSpan ) val1;
                else
                {
                    try
                    {
                        thisTS = System.TimeSpan.Parse( val1.ToString() );
                    }
                    catch ( System.FormatException )
                    {
                        ret = -1;
                    }
                }
                if ( val2 is TimeSpan )
                    otherTS = ( TimeSpan ) val2;
                else
                {
                    try
                    {
                        otherTS = System.TimeSpan.Parse( val2.ToString() );
                    }
                    catch ( System.FormatException )
                    {
                        if ( ret == -1 )
                            ret = 0;
                        else
                            ret = 1;
                    }
                }
               
                if ( thisTS > otherTS && ret == 0 )
                    ret = 1; 
                if ( thisTS < otherTS && ret == 0 )
                    ret = -1; 
            }

            // Columns of any other data type leave the result at 0 and defer to the next sorted
            // column. A nonzero result is oriented by the sorted column at this level: ascending
            // keeps it, descending negates it, and disabled or none end the comparison as a tie
            // without consulting later columns.
            if ( ret != 0 )
            {
                if ( thisRow.ParentCollection.Band.SortedColumns[level].SortIndicator == SortIndicator.Ascending )
                    return ret;
                else if ( thisRow.ParentCollection.Band.SortedColumns[level].SortIndicator == SortIndicator.Descending )
                    return ret * -1;
                else if ( thisRow.ParentCollection.Band.SortedColumns[level].SortIndicator == SortIndicator.Disabled )
                    return 0;
				else if ( thisRow.ParentCollection.Band.SortedColumns[level].SortIndicator == SortIndicator.None )
					return 0;
            }

            // A tie on the last sorted cell makes the rows equal.
            if ( sortedColumnsCell.Count == 1 ) 
				return 0;
            else
            {
                // Drops the cell just compared and moves one sort level on, so list position and
                // sort level stay in step. With Name ascending and Age descending, equal names and
                // ages 30 against 40 give -1, which becomes 1 at level 1.
                sortedColumnsCell.RemoveAt( 0 );
                return MultiColCompare( thisRow, otherRow, sortedColumnsCell, ++level );
            }
                                 
        }
        #endregion // MultiColCompare

        #region HasCells
        /// <summary>
        /// Returns true if the row has any cells
        /// </summary>
        /// <returns>bool</returns>
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasCells
        {
            get
            {
                // Reading Cells creates the collection on demand, so this is true for every row
                // and creates an empty collection as a side effect.
                return ( this.Cells != null );
            }
        }
        #endregion // HasCells
        #region HasStyle
        /// <summary>
        /// Tests the field, so asking does not create a style the way reading Style does.
        /// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasStyle
		{
			get 
			{
				return ( this.style != null ) ? true : false;
			}
		}
		#endregion // HasSyle
		#region HasRowSelectorStyle
		/// <summary>
		/// Returns true if the row selector style has been set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasRowSelectorStyle
		{
			get 
			{
				// Tests the field, so asking does not create a style the way reading
				// RowSelectorStyle does.
				return ( this.rowSelectorStyle != null ) ? true : false;
			}
		}
		#endregion HasRowSelectorStyle

		#region IsSelectable
		/// <summary>
		/// Returns true if the row is selectable. The method returns False unless the resolved row select type is Single or Extended.
		/// </summary>
		public bool IsSelectable( )
		{
			// The band's own setting wins, and NotSet falls back to the layout default; only
			// Single or Extended make the row selectable.
			if (  this.Band.SelectTypeRow == SelectType.NotSet )
				return ( this.Band.Layout.SelectTypeRowDefault == SelectType.Single || this.Band.Layout.SelectTypeRowDefault == SelectType.Extended );
			else 
				return ( this.Band.SelectTypeRow == SelectType.Single || this.Band.SelectTypeRow == SelectType.Extended );
		}
		#endregion IsSelectable
		#region IsAlternate
		/// <summary>
		/// Returns True if the current index of the Grid
		/// is the Alternate.
		/// </summary>
		public bool IsAlternate( )
		{
			// Odd positions in the parent collection alternate: index 0 gives false and 1 gives
			// true, while a detached row at -1 gives false because -1 % 2 is -1 in C#.
			return ( this.Index % 2 == 1 );
		}
		#endregion // IsAlternate()

		#region IsActiveRow
		/// <summary>
		/// Returns True if the current row is the active row.
		/// </summary>
		public bool IsActiveRow( )
		{
			// Same rule as the Activated getter, but the row must have a band with a layout.
			return this.Band.Layout.ActiveCell == null &&
				( this == this.Band.Layout.ActiveRow );
		}
		#endregion // IsActiveRow()

		#region IsExpanded()
		/// <summary>
		/// Returns true if row is expanded
		/// </summary>
		/// <returns>bool</returns>
		public bool IsExpanded()
		{			
			// Needs both the expanded flag and actual child rows, so an expanded row with no
			// children reports false.
			return ( this.Expanded == true && this.HasChildRows ) ? true : false;
		}

		internal bool IsVisible()
		{
			// A row hidden by its own flag is invisible whatever its bands say.
			if ( this.Hidden == true )
				return false;
			else
			{
				bool visible = true;
				// Checks this band and every band with a lower index in the layout's list; any
				// hidden one makes the row invisible. For example, a row in band 2 is invisible
				// when band 1 is hidden.
				for ( int i = Band.Index; i >= 0 && visible != false; i-- )
				{
					if ( this.Band.Layout.Bands[i].Hidden )
						visible = false;	
				}
				return visible;
			}
		}
		#endregion // IsExpanded

		#region OnAddedToCollection
		protected override void OnAddedToCollection(KeyedObjectCollectionBase primaryCollection)
		{
			base.OnAddedToCollection (primaryCollection);
		}
		#endregion //OnAddedToCollection

		public UltraGridRow CopyFrom ( UltraGridRow passin )
		{			
			// Copying from itself returns at once; continuing would replace this row's child rows
			// and cells before they were read.
			if ( passin == this )
				return this;
			this.DataChanged = passin.DataChanged;
			this.Expanded = passin.Expanded;
			this.Height = passin.Height;
			this.Hidden = passin.Hidden;
			this.Key = passin.Key;
			// Existing styles are reset before copying so settings absent from the source do not
			// survive on this row.
			if (this.HasRowSelectorStyle)
				this.RowSelectorStyle.Reset();
			if (passin.HasRowSelectorStyle)
				this.RowSelectorStyle.CopyFrom(passin.RowSelectorStyle);
			// A new child collection replaces the old one; its band is looked up by the source
			// band's index in this row's own layout.
			this.rows = new RowsCollection(this.IsTrackingViewState);
			if ( this.Band != null && passin.Rows.Band != null )
				this.rows.Band =
					this.Band.Layout.Bands[passin.Rows.Band.Index];
			for ( int i = 0; i < passin.Rows.Count; i++ )
			{
				// Each child is a new row with this row's tracking state, then filled by a
				// recursive copy, so the whole subtree is duplicated. Reading the source's Rows
				// creates its child collection if it had none.
				this.Rows.Add( new UltraGridRow( this.IsTrackingViewState ), true, false );
				this.Rows[i].CopyFrom( passin.Rows[i] );
			}
			this.Sizing = passin.Sizing;
			// Tag and DataKey are assigned by reference, so a mutable key array ends up shared by
			// both rows.
			this.Tag = passin.Tag;
			this.DataKey = passin.DataKey;
			// A new cell collection is made with this row's tracking state and linked back to this
			// row, then each source cell is copied into a fresh cell.
			this.cells = new CellsCollection(this.IsTrackingViewState);
			this.cells.Row = this;
			for ( int i = 0; i < passin.Cells.Count; i++ )
			{
				this.Cells.Add( new UltraGridCell() );
				this.Cells[i].CopyFrom( passin.Cells[i] );
			}
			// An unstored source index reads as the source's Index, so the copy stores that number
			// explicitly; only -1 stays unstored.
			this.DataSourceIndex  = passin.DataSourceIndex;
			if (this.HasStyle)
				this.Style.Reset();
			if (passin.HasStyle)
				this.Style.CopyFrom(passin.Style);
			// Copies the resolved value, so a source that fell back to HasChildRows gives the copy
			// an explicit setting.
			this.ShowExpand = passin.ShowExpand;

			return this;
		}

		#region Public Find
		/// <summary>
		/// Finds the first visible cell in the row whose value starts with, or equals, the string passed to the method.
		/// The comparison is not case sensitive.
		/// </summary>
		/// <param name="lookingString">The string to look for</param>
		/// <param name="backward">True to search from the last cell backward</param>
		/// <param name="findExact">True to require the whole value to match</param>
		/// <returns>The cell found, or null</returns>
		public UltraGridCell Find( String lookingString, bool backward, bool findExact )
		{
			// The query is lowercased with the current culture and stored on the grid; a null
			// argument keeps the previous query, and having no query at all gives null.
			UltraWebGrid grid = this.Band.Layout.Grid;
			if ( lookingString != null )
				grid.lookingString		= lookingString.ToLower(CultureInfo.CurrentCulture);
			if ( grid.lookingString == null )
				return null;
			
			// The last hit is reset and the direction and exactness are stored so FindNext can
			// continue from this search.
			grid.lastSearchedCell	= null;
			grid.backwardSearch		= backward;
			grid.findExact		= findExact;
			UltraGridCell retCell = null;
			{
				// Prefix mode matches when the lowercased value starts with the query; exact mode
				// needs the whole lowercased value to equal it. For example, sm finds Smith only
				// in prefix mode.
				if ( ! grid.findExact )
				{
					if ( ! grid.backwardSearch )
					{
						// A forward search starts at the first cell and a backward one at the
						// last. Cells in hidden columns or with null values are skipped, and each
						// step moves by the column index.
						retCell = Cells[0];
						while (retCell != null && (retCell.Column.Hidden || 
							( retCell.Value == null || !retCell.Value.ToString().ToLower(CultureInfo.CurrentCulture).StartsWith(grid.lookingString))))
						{
							retCell = Cells[retCell.Column.Index + 1];
						}
					}
					else
					{
						retCell = Cells[Cells.Count - 1];
						while (retCell != null && (retCell.Column.Hidden ||
							(retCell.Value == null || !retCell.Value.ToString().ToLower(CultureInfo.CurrentCulture).StartsWith(grid.lookingString))))
						{
							retCell = Cells[retCell.Column.Index - 1];
						}
					}
				}
				else
				{
					if ( ! grid.backwardSearch )
					{
						retCell	= Cells[0];
						while ( retCell != null && ( retCell.Column.Hidden ||
							( retCell.Value == null || !retCell.Value.ToString().ToLower(CultureInfo.CurrentCulture).Equals( grid.lookingString ) ) ) )
						{
							retCell = Cells[ retCell.Column.Index + 1 ];
						}
					}
					else
					{
						retCell	= Cells[Cells.Count - 1];
						while ( retCell != null && ( retCell.Column.Hidden || 
							( retCell.Value == null || !retCell.Value.ToString().ToLower(CultureInfo.CurrentCulture).Equals( grid.lookingString ) ) ) )
						{
							retCell = Cells[ retCell.Column.Index - 1 ];
						}
					}
				}

				// The hit, or null, is stored on the grid as the starting point for FindNext.
				grid.lastSearchedCell = retCell;
			}
			return retCell;

		}

		public UltraGridCell Find( String lookingString, bool backward)
		{
			// Keeps the exactness stored on the grid by the last search.
			return this.Find( lookingString, backward, this.Band.Layout.Grid.findExact );
		}

		public UltraGridCell Find( String lookingString )
		{
			// Keeps the direction and exactness stored on the grid by the last search.
			return this.Find( lookingString, this.Band.Layout.Grid.backwardSearch, this.Band.Layout.Grid.findExact );
		}

		public UltraGridCell Find()
		{
			// Repeats the stored query with the stored settings, from the start of this row.
			return this.Find( this.Band.Layout.Grid.lookingString, this.Band.Layout.Grid.backwardSearch, 
				this.Band.Layout.Grid.findExact );
		}

		#endregion

		#region Public FindNext method
		/// <summary>
		/// Finds the next matching cell in the row after the cell found last.  This is called after the Find method has been called.
		/// </summary>
		/// <returns>The cell found, or null</returns>
		public UltraGridCell FindNext()
		{
			UltraWebGrid grid = this.Band.Layout.Grid;
			// With no previous hit, or a hit in another row, the search starts over in this row
			// with the stored settings.
			if ( grid.lastSearchedCell == null || grid.lastSearchedCell.Row != this )
				return this.Find( grid.lookingString, grid.backwardSearch, grid.findExact );
			
			if ( grid.lookingString == null )
				return null;

			UltraGridCell cell = null;
			{
				if ( grid.findExact )
				{
					if ( ! grid.backwardSearch )
					{
						// The scan resumes at the neighbour of the last hit in the stored
						// direction and uses the same skip and match rules as Find.
						cell = Cells[grid.lastSearchedCell.Column.Index + 1];
						while (cell != null && (cell.Column.Hidden ||
							( cell.Value == null || !cell.Value.ToString().ToLower( CultureInfo.CurrentCulture ).Equals( grid.lookingString ) ) ) )
						{
							cell = Cells[cell.Column.Index + 1];
						}
					}
					else
					{
						cell = Cells[grid.lastSearchedCell.Column.Index - 1];
						while ( cell != null && (cell.Column.Hidden || 
							( cell.Value == null || !cell.Value.ToString().ToLower( CultureInfo.CurrentCulture ).Equals( grid.lookingString ) ) ) )
						{
							cell = Cells[cell.Column.Index - 1];
						}
					}
				}
				else
				{
					if ( ! grid.backwardSearch )
					{
						cell = Cells[grid.lastSearchedCell.Column.Index + 1];
						while ( cell != null && (cell.Column.Hidden || 
							( cell.Value == null || !cell.Value.ToString().ToLower(CultureInfo.CurrentCulture).StartsWith(grid.lookingString) ) ) )
						{
							cell = Cells[cell.Column.Index + 1];
						}
					}
					else
					{
						cell = Cells[grid.lastSearchedCell.Column.Index - 1];
						while (cell != null && (cell.Column.Hidden || 
							(cell.Value == null ||!cell.Value.ToString().ToLower(CultureInfo.CurrentCulture).StartsWith(grid.lookingString))))
						{
							cell = Cells[cell.Column.Index - 1];
						}
					}
				}
				// Storing the new hit lets repeated calls walk through every match in the row;
				// null is stored once no further match exists.
				grid.lastSearchedCell = cell;
			}
			return cell;
		}

		public UltraGridCell FindNext( String lookingString )
		{
			// The new query replaces the stored one without clearing the last hit, so the scan
			// continues after the previous hit.
			this.Band.Layout.Grid.lookingString = ( lookingString == null ) ? null : lookingString.ToLower( CultureInfo.CurrentCulture );
			return this.FindNext();
		}

		public UltraGridCell FindNext( String lookingString, bool backward )
		{
			// Also replaces the stored direction before continuing after the previous hit.
			this.Band.Layout.Grid.lookingString = ( lookingString == null ) ? null : lookingString.ToLower( CultureInfo.CurrentCulture );
			this.Band.Layout.Grid.backwardSearch = backward;
			return this.FindNext();
		}

		public UltraGridCell FindNext( String lookingString, bool backward, bool findExact )
		{
			// Also replaces the stored direction and exactness before continuing after the
			// previous hit.
			this.Band.Layout.Grid.lookingString = ( lookingString == null ) ? null : lookingString.ToLower( CultureInfo.CurrentCulture );
			this.Band.Layout.Grid.backwardSearch = backward;
			this.Band.Layout.Grid.findExact = findExact;
			return this.FindNext();
		}

		#endregion
	
		#region Misc Data Attributes

		internal bool IsTrackingViewState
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

		private bool isTrackingViewState;
        private System.Web.UI.StateBag _viewState;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected System.Web.UI.StateBag ViewState
		{
			get
			{
				if (this._viewState == null)
				{
					// Keys are case sensitive (the ignoreCase argument is false); the bag starts
					// tracking if the row already tracks.
					this._viewState = new System.Web.UI.StateBag(false);
					if (this.IsTrackingViewState)
						((IStateManager)this._viewState).TrackViewState();
				}
				return this._viewState;
			}
		}

		/// <summary>
		/// Marks every stored entry dirty so the next save writes all of them, not only those
		/// changed since tracking began.
		/// </summary>
		internal void SetDirty()
		{
			if ( null != this._viewState )
			{
				System.Collections.ICollection keys = this._viewState.Keys;
				foreach ( string key in keys )
				{
					this._viewState.SetItemDirty( key, true );
				}
			}
		}
	
		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return this.IsTrackingViewState;
			}
		}

		protected virtual void LoadViewState(object savedState)
		{
			object[] state = null;
			
			if (savedState == null)
				return;
			
			// Saved state must be a five-slot array in the order SaveViewState writes: bag,
			// selector style, child rows, style, cells; any other length throws.
			state = (object[]) savedState;
			if (state.Length != 5)
				throw new ArgumentException("Invalid ViewState");

			// Each non-null slot goes through its property getter, which creates that part if it
			// is missing before loading into it.
			if (state[0] != null)
				((IStateManager)this.ViewState).LoadViewState(state[0]);
			if (state[1] != null)
				((IStateManager)this.RowSelectorStyle).LoadViewState(state[1]);
			if (state[2] != null)
				((IStateManager)this.Rows).LoadViewState(state[2]);
			if (state[3] != null)
				((IStateManager)this.Style).LoadViewState(state[3]);
			if (state[4] != null)
				((IStateManager)this.Cells).LoadViewState(state[4]);


		}

		void IStateManager.LoadViewState(object savedState)
		{
			this.LoadViewState(savedState);
		}

		protected virtual object SaveViewState()
		{
			// Each slot is filled only for a part that exists, read through the field or a Has
			// check so saving creates nothing; since HasCells is always true, the cells are always
			// asked for their state.
			object[] state = new object[5];
			
			if (this._viewState != null)
				state[0] = ((IStateManager)this._viewState).SaveViewState();
			if (this.HasRowSelectorStyle)
				state[1] = ((IStateManager)this.RowSelectorStyle).SaveViewState();
			if (this.HasChildRows)
				state[2] = ((IStateManager)this.Rows).SaveViewState();
			if (this.HasStyle)
				state[3] = ((IStateManager)this.Style).SaveViewState();			
			if (this.HasCells)
				state[4] = ((IStateManager)this.Cells).SaveViewState();
			
			// When every slot is empty, null is returned so an unchanged row adds nothing to the
			// page state.
			for (int i = 0; i < state.Length; i++)
			{
				if (state[i] != null)
					return state;
			}
			return null;
		}

		object IStateManager.SaveViewState()
		{
			return this.SaveViewState();
		}

		protected virtual void TrackViewState()
		{
			// The flag is set first so parts created later start tracking on their own; parts that
			// already exist start here.
			this.IsTrackingViewState = true;

			if (this._viewState != null)
				((IStateManager)this._viewState).TrackViewState();
			if (this.HasRowSelectorStyle)
				((IStateManager)this.RowSelectorStyle).TrackViewState();
			if (this.HasChildRows)
				((IStateManager)this.Rows).TrackViewState();
			if (this.HasStyle)
				((IStateManager)this.Style).TrackViewState();
			if (this.HasCells)
				((IStateManager)this.Cells).TrackViewState();			

		}
		void IStateManager.TrackViewState()
		{
			this.TrackViewState();
		}
		#endregion

		#region GetRowLevel
        // returns a string of ints each preceded by an underscore, relating the 'level' of particular row.
        // e.g. if called on a row at level 2 in the grid, would return a string like '_x_y_z';
		/// <summary>
		/// Returns the row level for a row.
		/// </summary>
		internal string GetRowLevel()
		{
			// Builds a root-first path of data source indexes such as _1_3, for a row at 3 under a
			// parent at 1.
			StringBuilder sBuilder = new StringBuilder( "_" );

			// XmlHttpRequest support = AJAX
			int normalizingFactorAjax = 0;

			// For out-of-band requests an offset is chosen: the grid's start row when neither the
			// band nor the grid names a row to expand for this band, else the grid's per-band
			// entry, else the band's own value.
			if ( this.Band.Layout.Grid.IsXmlHttpRequest )
			{
				UltraWebGrid grid = this.Band.Layout.Grid;
				UltraGridBand band = this.Band;
				if ( band.rowToExpand == -1 &&
					( grid.rowToExpand == null || grid.rowToExpand.Length <= band.Index ) )
					normalizingFactorAjax = grid.rowToStart;
				else if ( grid.rowToExpand != null && grid.rowToExpand.Length > band.Index )
					normalizingFactorAjax = grid.rowToExpand[ band.Index ];
				else
					normalizingFactorAjax = band.rowToExpand;
			}
			
			//        add the row's dataSourceIndex to the string 
			sBuilder.Append( ( this.DataSourceIndex + normalizingFactorAjax ).ToString() );
            
			// now step backwards through the parent rows till we get to the top level, inserting each
			//        parent's dataSourceIndex at the beginning of the code

			UltraGridRow tmpRow = this;
			while ( tmpRow.HasParent )
			{                               
				tmpRow = tmpRow.ParentRow;
                
				// group by rows are skipped
				if (!(tmpRow is GroupByRow))
				{
					sBuilder.Insert( 0, ( tmpRow.DataSourceIndex + normalizingFactorAjax ).ToString() );
					sBuilder.Insert( 0, "_" );
				}

            } //end loop
			
			return sBuilder.ToString(); 
		}

		internal string GetRowLevel(bool thruGroup)
		{
			// Without thruGroup, the path is built from data source indexes as in the overload
			// above.
			if (!thruGroup)
				return GetRowLevel();

			// XmlHttpRequest support = AJAX
			int normalizingFactorAjax = 0;

			if ( this.Band.Layout.Grid.IsXmlHttpRequest )
			{
				UltraWebGrid grid = this.Band.Layout.Grid;
				UltraGridBand band = this.Band;
				if ( band.rowToExpand == -1 &&
					( grid.rowToExpand == null || grid.rowToExpand.Length <= band.Index ) )
					normalizingFactorAjax = grid.rowToStart;
				else if ( grid.rowToExpand != null && grid.rowToExpand.Length > band.Index )
					normalizingFactorAjax = grid.rowToExpand[ band.Index ];
				else
					normalizingFactorAjax = band.rowToExpand;
			}

			StringBuilder level = new StringBuilder( "_" );

			// Uses collection positions rather than data source indexes and includes group-by
			// ancestors, so a row at 2 under a group row at 0 gives _0_2 with no offset.
			level.Append( ( this.Index + normalizingFactorAjax ).ToString() );

			UltraGridRow row = this;
			while (row.HasParent)
			{
				row = row.ParentRow;

				level.Insert( 0, ( row.Index + normalizingFactorAjax ).ToString() );
				level.Insert( 0, "_" );
			}

			return level.ToString();
		}
			

		internal string GetPageRowLevel( UltraGridLayout layout )
		{
			UltraGridRow tmpRow = this;

			// No need for row pager specific dataSourceIndex adjustments if no 
			// paging activated

			int currentPageIndex	= 0;
			// Paging subtracts (current page index - 1) * page size from the top-level segment
			// only, which is 0 on page index 1, and only for internal, non-custom paging.
			int normalizingFactorPaging	= 0;

			// setup paging for internal row management only
			if ( layout.Pager.AllowPaging && 
				 ! layout.Pager.AllowCustomPaging && 
				 layout.EnableInternalRowsManagement )
			{ 
				currentPageIndex	= layout.Pager.CurrentPageIndex;
				normalizingFactorPaging	= ( currentPageIndex - 1 ) * 
					layout.Pager.PageSize;
			}


			// XmlHttpRequest support = AJAX
			int normalizingFactorAjax = 0;

			if ( this.Band.Layout.Grid.IsXmlHttpRequest )
			{
				UltraWebGrid grid = this.Band.Layout.Grid;
				UltraGridBand band = this.Band;
				// handle rows expanded across requests for different bands
				// need to perform per request normalization on a band basis
				if ( band.rowToExpand == -1 &&
					( grid.rowToExpand == null || grid.rowToExpand.Length <= band.Index ) )
				{
					normalizingFactorAjax = grid.rowToStart;
				}
				else if ( grid.rowToExpand != null &&
					grid.rowToExpand.Length > band.Index )
				{
					normalizingFactorAjax = grid.rowToExpand[ band.Index ];
				}
				else
				{
					normalizingFactorAjax = band.rowToExpand;
				}

			}


			string level = "_";

			// Child levels use their plain Index. On page index 3 with page size 20 the factor is
			// 40, so a top-level row at 45 gives _5 and its child at 2 gives _5_2.
			level += ( tmpRow.HasParent ? tmpRow.Index : tmpRow.Index - normalizingFactorPaging + normalizingFactorAjax ).ToString();

			while ( tmpRow.HasParent )
			{
				tmpRow = tmpRow.ParentRow;

				level = "_" + ( tmpRow.HasParent ? tmpRow.Index : tmpRow.Index - normalizingFactorPaging + normalizingFactorAjax ) + level;
			}

			return level;
		}

		#endregion // GetRowLevel

		#region GetRowId
		// given a row returns the client side row Id of element
		// in the grid's html dom representation
		internal string GetRowId()
		{
			StringBuilder rowId = new StringBuilder();

			// Group-by rows take the position-based path through group rows; other rows take the
			// data-source-index path.
			string rowLevel = this.GetRowLevel( this is GroupByRow ); 

			// The ID is the layout name, then sgr for group-by rows or r for others, then the
			// level path; a layout named G and path _1_3 give Gr_1_3.
			rowId.Append( this.Band.Layout.Name );
			if ( this is GroupByRow )
				rowId.Append( "sgr" ) ;
			else
				rowId.Append( "r" );

			rowId.Append( rowLevel );

			return rowId.ToString();
		}
		#endregion // GetRowId

	} // end class UltraGridRow
}
