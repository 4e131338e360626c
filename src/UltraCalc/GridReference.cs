using Band = Infragistics.WebUI.UltraWebGrid.UltraGridBand;
using Column = Infragistics.WebUI.UltraWebGrid.UltraGridColumn;

namespace Infragistics.WebUI.UltraWebGrid.UltraCalc
{
    using System;
    using System.Collections;
    using System.Text;
    using System.Runtime.CompilerServices;

    using Infragistics.WebUI.CalcEngine;
	using Infragistics.WebUI.UltraWebGrid.UltraCalc;
    using Infragistics.WebUI.UltraWebGrid;

    #region GridReference class (layout level cal ref)

    internal class GridReference : UltraWebGridRefBase
	{
		#region Data
		private string		gridName		= null;
		private	ArrayList	childRefs	= null;
		#endregion

		#region NestedReferenceHolder class

		private class NestedReferenceHolder
		{
			internal RowsCollection			rows				= null;
			internal object					obj					= null;
			internal UltraWebGridRefBase	reference			= null;

			internal NestedReferenceHolder( RowsCollection rows, object obj )
			{
				this.rows		= rows;
				this.obj		= obj;
			}

			// Added this overload so HashTable would be built faster.
			// 
			public override int GetHashCode( ) 
			{
				return this.rows.GetHashCode( ) ^ this.obj.GetHashCode( );
			}

			public override bool Equals(object nestedRefSpec)
			{
				NestedReferenceHolder nestedRef = nestedRefSpec as NestedReferenceHolder;
				return nestedRef != null && this.rows == nestedRef.rows && this.obj == nestedRef.obj;
			}
		}
		#endregion

		#region Construction
		internal GridReference( UltraGridLayout layout ) : base( layout, layout.Grid )
		{
			string name			= null;
			UltraWebGrid grid	= layout.Grid;
			name				= grid.ID;

			// Clear out child band references in case someone's adding bands at runtime
			// 
			BandsCollection bands = grid.Bands;
			for ( int i = 0, count = bands.Count; i < count; i++ )
				bands[i].ResetCalcReference( );

			// If the grid is being added as a child of webcombo, we need to use webcombo
			// as the parent for the grid in the formulas.
			// 
			if ( null != grid.Parent
				&& "WebCombo" == grid.Parent.GetType( ).Name  // avoid direct dependency
				)
				this.gridName = RefParser.EscapeString( grid.Parent.ID, false );
			else
				this.gridName			= RefParser.EscapeString( name, false );
			this.childRefs			= new ArrayList( );
		}
		#endregion

		#region Base Overrides
		public override string AbsoluteName 
		{
			get { return "//" + this.ElementName; }
		}

		public override bool IsDisposedReference 
		{
			get { return null == this.Layout; }
		} 

		
		public override string ElementName 
		{
			get { return this.gridName; }
		}

		public override RefBase BaseParent 
		{
			get { return null; }
		}
		#endregion

		#region ChildReferences
		protected ArrayList ChildReferences
		{
			get { return this.childRefs; }
		}
		#endregion

		#region CreateReference
		public override IUltraCalcReference CreateReference( string reference )
		{
			RefBase newRef = null;
			RefParser newRefObj;
			try
			{
				// Parse the reference into a parser object
				newRefObj = new RefParser( reference );

				// Check to see if the parser found anything
				if ( newRefObj.TupleCount == 0 )
				{
					return new UltraCalcReferenceError(
						reference, 
						SR.GetString("LE_RefMalformedReference", reference)
						);
				}

				// Generate the reference that the parser created
				bool returnedRefFromThisGrid;
				IUltraCalcReference refReference = this.BuildReferenceHelper( newRefObj, false, out returnedRefFromThisGrid );
				if ( returnedRefFromThisGrid && refReference is RefBase && !(refReference is UltraCalcReferenceError) )
				{
					newRef = (RefBase)refReference;
					// This means that the reference resolved to an item in this grid's calc engine, so check
					// the referece to see if it is anchored, and if so, make it unanchored
					if ( newRef.IsAnchored ) 
					{
						newRef = new RefUnAnchored( newRef );
					}

					// Set it's relative reference member to the newRefObj, the relative part of the formula string
					newRef.RelativeReference = newRefObj;
					return this.FilterReference( newRef );
				}
				else
				{
					return refReference;
				}
			}
			catch ( Exception ex )
			{
				return new UltraCalcReferenceError( reference, ex.Message );
			}
		}
		#endregion

		#region GetChildReferences
		public override IUltraCalcReference[] GetChildReferences(ChildReferenceType referenceType)
		{
			this.ChildReferences.Clear( );
			if ( null != this.Layout && !(this.IsDisposedReference) && null != this.Layout.Bands )
			{
				BandsCollection bands = this.Layout.Bands;
				for ( int i = 0, count = bands.Count; i < count; i++ )
				{
					IUltraCalcReference reference = bands[i].CalcReference;
					if ( null != reference )
						this.ChildReferences.Add( reference );
				}
			}

			return ( this.ChildReferences.Count > 0 ) 
				? (IUltraCalcReference[])ChildReferences.ToArray( typeof( IUltraCalcReference ) ) 
				: null;
		}
		#endregion
		#region FindAll
		public override IUltraCalcReference FindAll( string name )
		{
			return this.FindItem( name );
		}
		#endregion
		#region FindItem

		public override IUltraCalcReference FindItem( string name )
		{
			return RefUtils.GetBandRowsReference( this.Layout, name, this.Layout.Rows );
		}
		public override IUltraCalcReference FindItem( string name, string index )
		{
			IUltraCalcReference reference =	RefUtils.GetBandReference( this.Layout, null, name );
			if (!(reference is BandReference))
				return reference;
			return RefUtils.FindRowReference( this.Layout.Rows, ((BandReference)reference).Band, index, name );
		}

		public override IUltraCalcReference FindItem( string name, int index, bool isRelative )
		{
			IUltraCalcReference reference =	RefUtils.GetBandReference( this.Layout, null, name );
			if ( ! (reference is BandReference) )
				return reference;

			if ( isRelative )
				return new UltraCalcReferenceError( SR.GetString( "LE_RefGridChildRowRelative" ) );
			
			return RefUtils.GetRowReference( this.Layout.Rows, index, name );
		}
		#endregion

		#region FindSummary Item
		public override IUltraCalcReference FindSummaryItem(string name)
		{
			return new UltraCalcReferenceError( 
				name,
				SR.GetString( "LE_RefGridExpectedRootBand", this.Layout.CalcReference.ElementName, name ) 
				);
		}
		#endregion

		#region GetFirstValidTuple
		protected RefTuple GetFirstValidTuple( RefParser newRef, IEnumerator tupleEnum, out UltraCalcReferenceError errorObj  )
		{
			RefTuple tuple = null;
			errorObj = null;

			if ( !( tupleEnum.MoveNext( ) ) )
			{
				errorObj = new UltraCalcReferenceError( 
					newRef.ToString(),
					SR.GetString( "LE_RefGridMissingIdentifier", this.ElementName ) 
					);
				return tuple;
			}

			try
			{
				tuple = (RefTuple)tupleEnum.Current;
			}
			catch ( InvalidCastException ex )
			{
				throw ex;
			}

			// The first identifier must be a band type with the default scope, only that is valid for
			// root level bands (which become the grid level references)
			if ( RefTuple.RefType.Band != tuple.Type )
			{
				errorObj = new UltraCalcReferenceError( 
					newRef.ToString(),
					SR.GetString("LE_RefGridUnexpectedIdentifier", this.ElementName == null ? "(null)" : this.ElementName, tuple.Type )
					);
			}
			else if ( RefTuple.RefScope.Default != tuple.Scope )
			{
				errorObj = new UltraCalcReferenceError( 
					newRef.ToString(),
					SR.GetString("LE_RefGridUnexpectedScope", this.ElementName == null ? "(null)" : this.ElementName, tuple.Scope )
					);
			}

			return tuple;
		}
		#endregion

		#region BuildReference
		protected override IUltraCalcReference BuildReference( RefParser newRef, bool forceDataRef )
		{
			if ( newRef == null )
				throw new ArgumentNullException( "newRef" );

			bool dummy;
			return this.BuildReferenceHelper( newRef, forceDataRef, out dummy );
		}
		#endregion

		#region BuildReferenceHelper
		private IUltraCalcReference BuildReferenceHelper( RefParser rp, bool forceDataRef, out bool returnedRefFromThisGrid )
		{
			IEnumerator tuples = rp.GetEnumerator( );
			returnedRefFromThisGrid = false;

			UltraCalcReferenceError tempErrObj;
			if ( rp.IsFullyQualified )
			{
				// get the first tuple
				RefTuple gridTuple = this.GetFirstValidTuple( rp, tuples, out tempErrObj );
				if (null != gridTuple)
				{
					//the grid in the reference doesn't match the actual grid, so ask the calcmanager to try it out.
					if ( 0 != String.Compare( this.ElementName, gridTuple.Name, true ) )
					{
						IUltraCalcReference refReference = this.CalcManager.GetReference( rp.ToString( ) );
						return refReference as RefBase;
					}
				}
				else 
					// otherwise, return the error
					return tempErrObj;
			}

			// return in the reference from this grid to the BuildRefHelper in RefBase
			returnedRefFromThisGrid = true;
			return this.RefLoop( this, tuples, forceDataRef );
		}
		#endregion

		#region EnsureReferenceIsRootBand
		private void EnsureReferenceIsRootBand( Band band, string name )
		{
			if ( null == band || 0 != band.Index )
			{
				throw new UltraCalcReferenceException(
					SR.GetString( "LE_RefGridExpectedRootBand", this.ElementName == null ? "(null)" : this.ElementName, name == null ? "(null)" : name )
					);
			}
		}
		#endregion
    }
    #endregion // GridReference class (layout level cal ref)

	#region RowReferenceBase class (rows collection and rows cal ref)

	internal abstract class RowReferenceBase : UltraWebGridRefBase
	{
		#region Data
		
		private UltraGridRow row								= null;
		protected int lastValidIndex							= -1;
        internal bool inCellReferenceValueSet					= false;

		#endregion

		#region Construction
		internal RowReferenceBase( UltraGridRow row ) : base( row.Band.Layout, row ) 
		{
			this.row = row;
		}
		#endregion

		#region Public Implementation
		public override bool IsDataReference 
		{
			get { return false; }
		}

		public override bool IsDisposedReference 
		{
			get { return  
				this.row == null ||
				this.row.Band == null ||
				this.row.PrimaryCollection == null ||
				null == this.row.Band.PrimaryCollection; }
		}
		#endregion

		#region Equals
		public override bool Equals(object obj)
		{
			// Since we are now using clones for unanchored references, we need to call
			// the Equals at the unanchored level.
			//
			if ( obj is RefUnAnchored )
				return obj.Equals( this );

			RowReferenceBase r = obj as RowReferenceBase;
			return null != r && this.row == r.row; 
		}
		#endregion

		
		#region Internal Implementation (protected members and properties)
		internal UltraGridRow Row 
		{ 
			get { return this.row; }
		}

		internal override UltraGridBand BandContext
		{
			get { return this.row.Band; }
		}

		internal override int ParserInstanceVersion
		{
			get
			{
				RowsCollection rowsCol = this.Row.ParentCollection;
				return null != rowsCol ? rowsCol.CalcReference.ParserInstanceVersion : 0;
			}
		}
		#endregion

		#region GetHashCode
		public override int GetHashCode()
		{
			return this.row.GetHashCode();
		}
		#endregion

		#region ContainsReference
		public override bool ContainsReference( IUltraCalcReference inReference )
		{
			IUltraCalcReference refBase = inReference;
			if ( refBase is RefUnAnchored )
				refBase = ((RefUnAnchored)(object)refBase).WrappedReference;

			if ( refBase is FooterReference )
				return false;

			return base.ContainsReference( inReference );
		}
		#endregion

		#region ContainsReferenceHelper
		protected override bool ContainsReferenceHelper( IUltraCalcReference inReference, bool isSubset )
		{
			UltraWebGridRefBase underlyingRef = RefUtils.GetUnderlyingReference( inReference ) as UltraWebGridRefBase;
			if ( underlyingRef is CellReference )
				return ((CellReference)underlyingRef).Cell.Row.IsTrivialDescendantOf( this.row );
			else if ( underlyingRef is ColumnReference )
				return ! isSubset && underlyingRef.BandContext.IsTrivialDescendantOf( this.BandContext );
			else
				return base.ContainsReferenceHelper( inReference, isSubset );
		}
		#endregion

		#region FindSummaryItem
		public override IUltraCalcReference FindSummaryItem(string name)
		{
			UltraGridColumn column = RefUtils.GetColumn( this.Row.Band, name );
			if ( column.HasFooter )
				return RefUtils.GetFooterValueReference( this.Row.ParentCollection, column.Footer );

			return null;
		}
		#endregion

		#region GetColumnByName
		private UltraGridColumn GetColumnByName( string name )
		{
			if ( !( this.Row.Band.Columns.Exists( name ) ) )
			{
				throw new UltraCalcReferenceException(
					SR.GetString( "LE_RefRowColumnNotFound", name == null ? "(null)" : name )
					);
			}

			return this.Row.Band.Columns.FromKey( name );
		}
		#endregion

		#region ResolveReference
		public override IUltraCalcReference ResolveReference(IUltraCalcReference reference, ResolveReferenceType referenceType)
		{
			IUltraCalcReference resolvedReference = this.ResolveReferenceHelper( reference, 
				referenceType, 
				null );

			if ( null != resolvedReference )
                return resolvedReference;

			return base.ResolveReference( reference, referenceType );
		}
		internal	IUltraCalcReference ResolveReferenceHelper( IUltraCalcReference inReference, 
			ResolveReferenceType referenceType, UltraGridCell cellContext )
		{
			// If we get a column or group reference in a row reference that has a context of that column's
			// band then have it resolve to this row as opposed to resolving to ColumnReference since in
			// this case it's a context based reference to a cell.
			// 
			RefBase refBase = inReference as RefBase;
			if( null != refBase && ! refBase.IsRange )
			{
				try
				{
					UltraGridColumn column = null;
					RefUnAnchored anchoredReference = refBase as RefUnAnchored; 
					if (null != anchoredReference )
						refBase = anchoredReference.WrappedReference;

					if ( refBase is ColumnReference )
						column = ((ColumnReference)refBase).Column;
					else if ( refBase is NestedColumnReference )
						column = ((NestedColumnReference)refBase).Column;

					if ( null != column && column.Band == this.row.Band && ! (this.row is GroupByRow) )
					{
						// If it's top level column reference or a reference that refers to the current
						// row implicitly then resolve the reference to this row. Otherwise the column
						// reference can potentially refer to something else. For example, in group-by
						// rows, a column reference refers to the group-by value for the group by a given
						// row.
						// 
						RefParser relativeRef = anchoredReference != null ? anchoredReference.ParsedReference : refBase.ParsedReference;
						if ( null == relativeRef || relativeRef.TupleCount <= 0 || 
							( ! relativeRef.HasRelativeIndex && ! relativeRef.HasAbsoluteIndex && 
							! relativeRef.LastTuple.Marked && RefTuple.RefScope.Relative != relativeRef.LastTuple.Scope ) )
						{
							return RefUtils.GetCellReference( this.Row.Cells[ column.Index ] );
						}
					}
				}
				catch ( Exception ex )
				{
					return new UltraCalcReferenceError( refBase.AbsoluteName, ex.Message );
				}
			}

			return this.row.ParentCollection.CalcReference.ResolveReferenceHelper(inReference, referenceType, this.row);
		}
		#endregion
	}

	#endregion // RowReferenceBase class (rows collection and rows cal ref)

	#region GroupByRowReference class (rows collection and rows cal ref)


	internal class GroupByRowReference : RowReferenceBase
	{
		internal GroupByRowReference( GroupByRow row ) : base( row ) { }

		internal GroupByRow GroupByRow
		{
			get { return this.Row as GroupByRow; }
		}

		public override string ElementName 
		{
			get 
			{
				int index = RefUtils.GetRowCalcIndex( this.Row );
				if ( 0 > index && 0 <= this.lastValidIndex )
					index = this.lastValidIndex;
				this.lastValidIndex = index;

				string columnName = this.GroupByRow.Column.CalcReference.ElementName;

				// Reference name of ColumnReference already has a trailing ']' character. 
				//
				StringBuilder sb = new StringBuilder( columnName.Length + 3 + index / 10 );				
				sb.Append( columnName ).Append( '(' ).Append( index ).Append( ')' );
				return sb.ToString( );
			}
		}

		public override RefBase BaseParent
		{
			get 
			{
				UltraGridRow parentRow = RefUtils.GetParentRow( this.Row );
				if ( null == parentRow || ! (parentRow is GroupByRow) )
					return RefUtils.GetRowsReference( this.Row.ParentCollection );
				else
					return RefUtils.GetRowReference( parentRow );
			}
		}

		#region FindAll

		public override IUltraCalcReference FindAll(string name)
		{
			return this.FindItemHelper( name, true );
		}
		#endregion

		#region FindItem

		public override IUltraCalcReference FindItem(string name)
		{
			return this.FindItemHelper( name, false );
		}

		public override IUltraCalcReference FindItem(string name, string index)
		{
			int childBandIndex = this.Row.Band.PrimaryCollection.IndexOf( name );
			// band name was found, find the row in the child band
			if ( -1 != childBandIndex )
			{
				if ( this.Row.HasChildRows )
				{
					UltraGridBand childBand = RefUtils.GetChildBand( this.Row, name );
					UltraGridRow row = RefUtils.FindRow( this.Row.Rows, childBand, index, false );
					return RefUtils.GetRowReference( row );
				}
			}
			else
			{
				UltraGridColumn column = RefUtils.GetColumn( this.Row.Band, name );
				if ( column == RefUtils.GetNextGroupByColumn( this.GroupByRow.Column ) )
				{
					GroupByRow grow = RefUtils.FindGroupByRow( this.GroupByRow.Rows, index );
					if ( null != grow )
					{
						return RefUtils.GetRowReference( grow );
					}
				}
			}

			return new UltraCalcReferenceError( name, string.Format( "Next group-by column or child band named '{0}' expected, but not found.", name ) );
		}

		public override IUltraCalcReference FindItem(string name, int index, bool isRelative)
		{
			UltraGridRow group = null;

			
            int childBandIndex = this.GroupByRow.Band.PrimaryCollection.IndexOf( name );
			
            if ( -1 != childBandIndex )
			{
				// get the child band so an error is raised if the band is not found
                RefUtils.GetChildBand( this.Row, name );
				if ( isRelative )
					return new UltraCalcReferenceError( name, SR.GetString( "LE_RefGridChildRowRelative" ) );
				
				group = RefUtils.GetRow( this.GroupByRow.Rows, index );
				return RefUtils.GetRowReference( group );
			}

			if ( isRelative )
				group = RefUtils.GetRowRelative( this.Row, index );
			else
				group = RefUtils.GetRow( this.Row.ParentCollection, index );
			
			UltraGridCell cell = group.Cells.FromKey( name );
			return RefUtils.GetCellReference( cell );
		}
		private IUltraCalcReference FindItemHelper( string name, bool all )
		{
			int index = this.Row.Band.PrimaryCollection.IndexOf( name );
			
            if ( index < 0 )
			{
                if ( all )
				{
					UltraGridColumn column = this.GetColumnByName( name, true );
					return RefUtils.GetNestedColumnReference( this.Row.ParentCollection, column );
				}
				else
					return new UltraCalcReferenceError(name, "Column invalid on a group-by row.");			
			}
			else
				return RefUtils.GetRowsReference( this.Row.Rows );

		}

		#endregion		

		#region FindSummaryItem

		public override IUltraCalcReference FindSummaryItem(string name)
		{
			return RefUtils.GetFooterValueReference( this.GroupByRow.Rows, name );
		}
		#endregion

		#region ResolveReference

		public override IUltraCalcReference ResolveReference(IUltraCalcReference reference, ResolveReferenceType referenceType)
		{
			IUltraCalcReference resolvedReference = this.GroupByRow.Rows.CalcReference.ResolveReferenceHelper(
				reference, referenceType, null
				);

			if ( null != resolvedReference 
				&& resolvedReference is NestedColumnReference 
				)
				return resolvedReference;

			return base.ResolveReference (reference, referenceType);
		}
		#endregion

		private Column GetColumnByName( string name, bool raiseError )
		{
			if ( !( this.Row.Band.Columns.Exists( name ) ) )
			{
				if ( raiseError )
					throw new UltraCalcReferenceException(
						SR.GetString( "LE_RefRowColumnNotFound", name == null ? "(null)" : name )
						);
				else
					return null;
			}

			return (Column)this.Row.Band.Columns.FromKey( name );
		}

		
	}

	#endregion // GroupByRowReference class (rows collection and rows cal ref)

	#region NestedReference class (rows collection member references)

	internal abstract class NestedReference : UltraWebGridRefBase
	{
		private RowsCollection rows = null;
		private UltraWebGridRefBase	nestingReference = null;
		internal NestedReference( RowsCollection rows, UltraWebGridRefBase nestingReference, object context ) 
			: base( rows.Band.Layout, context )
		{
			if ( null == rows )
				throw new ArgumentNullException( "rows" );
			if ( null == nestingReference )
				throw new ArgumentNullException( "nestingReference" );

			this.nestingReference = nestingReference;
			this.rows = rows;
		}

		internal RowsCollection Rows
		{
			get { return this.rows; }
		}

		public override bool RecalcDeferred
		{
			get	{ return this.nestingReference.RecalcDeferred; }
		}
	}
	
	internal class NestedBandReference : NestedReference
	{
		private UltraGridBand band = null;
		internal NestedBandReference( RowsCollection rows, UltraGridBand band ) : base( rows, band.CalcReference, band )
		{
			this.band	= band;
		}

		internal UltraGridBand Band
		{
			get { return this.band; }
		}

		public override bool IsDisposedReference 
		{ 
			get { return this.band == null || this.band.Layout == null || null == this.Rows; }
		}

		public override RefBase BaseParent
		{
			get
			{
				if ( this.Rows.Band == this.band.ParentBand || this.Rows.Band == this.band )
					return RefUtils.GetRowsReference( this.Rows );
				else
					return RefUtils.GetNestedBandReference( this.Rows, this.band.ParentBand );
			}
		}

		#region EqualsGetHashCode
		public override bool Equals(object obj)
		{
			// Since we are now using clones for unanchored references, we need to call
			// the Equals at the unanchored level.
			//
			if ( obj is RefUnAnchored )
				return obj.Equals( this );

			NestedBandReference nbr = obj as NestedBandReference;
			if ( null != nbr )
				return this.band == nbr.band && this.Rows == nbr.Rows;

			BandReference br = obj as BandReference;
			// band reference for root band and a corresponding nested band reference are
			// equal since softlinking for root level band is implemented at the layout level
			return null != br && 0 == this.Rows.Band.Index && br.Band == this.band;
		}

		public override int GetHashCode()
		{
			int rv = band.GetHashCode();
			// band reference for root band and a corresponding nested band reference are
			// equal since softlinking for root level band is implemented at the layout level
			if ( this.Rows.Band.Index != 0 )
				rv ^= this.Rows.GetHashCode();
			return rv;
		}
		#endregion

		#region Base Overrides
		public override string ElementName 
		{
			get { return this.band.CalcReferenceName; }
		}
			
		#endregion

		#region FindAll
		public override IUltraCalcReference FindAll(string name)
		{
			return this.FindItem(name);
		}
		#endregion

		#region FindItem

		public override IUltraCalcReference FindItem(string name)
		{
			UltraGridBand band = null;
			
			BandsCollection bands = this.Band.PrimaryCollection as BandsCollection;
			if ( null != bands )
			{
				for ( int i = 0, count = bands.Count; i < count; i++ )
				{
					UltraGridBand tmp = bands[i];
					if ( null != tmp && tmp.NormalizedCalcReferenceName == name )
					{
						band = tmp;
						break;
					}
				}
			}

			if ( null != band )
				// band name was found, so find the row in the child band, ensures a valid band exists
				return RefUtils.GetNestedBandReference( this.Rows, band );
			
			// look for a column
			UltraGridColumn column = RefUtils.GetColumn( this.Band, name );
			return RefUtils.GetNestedColumnReference( this.Rows, column );
		}
		
		public override IUltraCalcReference FindItem(string name, string index)
		{
			IUltraCalcReference renRef = this.FindItem( name );
			return renRef is RefBase ? new RefUnAnchored( renRef as RefBase ) : renRef;
		}

		public override IUltraCalcReference FindItem(string name, int index, bool isRelative)
		{
			return this.FindItem( name );
		}
		#endregion

		#region FindSummaryItem
		public override IUltraCalcReference FindSummaryItem(string name)
		{
			IUltraCalcReference reference = RefUtils.GetColumnFooterReference( this.band, name );
			if ( ! ( reference is UltraCalcReferenceError ) )
			{
				FooterReference refBase = (FooterReference)reference; /* ColumnFooterReference */
				reference = RefUtils.GetNestedFooterReference( this.Rows, refBase );
			}

            return reference;
		}
		#endregion

		
		
		
	}

	#endregion // NestedReference class (rows collection member references)

	#region GroupLevelReference class (band member references)


	internal class GroupLevelReference : UltraWebGridRefBase
	{

		private UltraWebGridRefBase parentReference = null;
		private UltraGridColumn groupByColumn				= null;

		internal GroupLevelReference( UltraWebGridRefBase parentReference, UltraGridColumn groupByColumn )
			: base( groupByColumn.Band.Layout, groupByColumn.Band )
		{
			if ( null == parentReference )
				throw new System.ArgumentNullException( "parentReference" );
			if (!(parentReference is GroupLevelReference) && !(parentReference is BandReference))
				throw new System.ArgumentException("parentReference must be either a BandReference or another GroupLevelReference.");
			this.groupByColumn	= groupByColumn;
			this.parentReference = parentReference;
		}

		internal UltraGridColumn GroupByColumn
		{
			get { return this.groupByColumn; }
		}

		// the corresponding band for a group level reference
		private BandReference BandReference
		{
			get	{ return RefUtils.GetBandReference( this.groupByColumn.Band ); }
		}

		public override RefBase BaseParent
		{
			get { return this.parentReference; }
		}

		public override bool Equals(object obj)
		{
			// Since we are now using clones for unanchored references, we need to call
			// the Equals at the unanchored level.
			//
			if ( obj is RefUnAnchored )
				return obj.Equals( this );

			GroupLevelReference g = obj as GroupLevelReference;
			return null != g && this.groupByColumn == g.groupByColumn;
		}

		public override string ElementName 
		{
			get { return this.groupByColumn.FormulaHolder.ReferenceName; }
		}



		public override IUltraCalcReference FindAll(string name)
		{
			return this.FindItem( name );
		}

		public override IUltraCalcReference FindItem(string name)
		{
			return this.BandReference.FindItem( name );
		}

		public override IUltraCalcReference FindItem(string name, string index)
		{
			return this.FindItem( name );
		}

		public override IUltraCalcReference FindItem(string name, int index, bool isRelative)
		{
			return this.FindItem( name );
		}

		#region FindSummaryItem

		public override IUltraCalcReference FindSummaryItem(string name)
		{
			return this.BandReference.FindSummaryItem( name );
		}
		#endregion

		public override int GetHashCode()
		{
			return 134143162 ^ this.groupByColumn.GetHashCode();
		}
	}

	#endregion // GroupLevelReference class (band member references)

	#region GroupLevelFooterReference class (band member references)

	internal class GroupLevelFooterReference : FooterReference
	{
		private GroupLevelReference parentReference = null;
		private bool isDisposed = false;

		internal GroupLevelFooterReference( GroupLevelReference parentReference, ColumnFooter footer ) : base( footer )
		{
			this.parentReference = parentReference;
		}
        
		internal UltraGridColumn GroupByColumn
		{
			get { return this.ParentReference.GroupByColumn; }
		}

		internal GroupLevelReference ParentReference
		{
			get { return this.parentReference; }
		}

		public override Infragistics.WebUI.CalcEngine.RefBase BaseParent
		{
			get { return this.ParentReference; }
		}

		public override bool Equals(object obj)
		{
			// Since we are now using clones for unanchored references, we need to call
			// the Equals at the unanchored level.
			//
			if ( obj is RefUnAnchored )
				return obj.Equals( this );
			if ( obj is NestedFooterReference )
				return obj.Equals( this );

			GroupLevelFooterReference glfr = obj as GroupLevelFooterReference;
			return null != glfr && this.parentReference.Equals( glfr.parentReference ) && this.Footer == glfr.Footer;
		}

		public override int GetHashCode()
		{
			return 128699887 ^ this.parentReference.GetHashCode();
		}

		internal void InternalSetIsDisposed( bool disposed )
		{
			this.isDisposed = disposed;
		}

		public override bool IsDisposedReference
		{
			get
			{
				return this.isDisposed || base.IsDisposedReference;
			}
		}
	}

	#endregion // GroupLevelFooterReference class (band member references)

	#region NestedColumnReference class (rows collection member references)


	internal class NestedColumnReference : NestedReference
	{
		private UltraGridColumn column = null;
		internal RowsCollection rowsParameter = null;

		internal NestedColumnReference( RowsCollection rows, UltraGridColumn column, bool forFooter, bool forRelativeRef ) 
			: base( InitRowsCollection( rows, column, forFooter, forRelativeRef ), column.CalcReference, column )
		{
			if ( null == column )
				throw new ArgumentNullException( "column" );
			if ( rows.Band.Index > column.Band.Index )
				throw new ArgumentException( "Rows must be at a higher level than the column." );
			this.column = column;
			this.rowsParameter = rows;
		}

		private static RowsCollection InitRowsCollection( RowsCollection rows, UltraGridColumn column, bool forFooter, bool forRelativeRef )
		{
			if ( forFooter || rows.Band != column.Band )
				return rows;

			// We have to check for forRelativeRef because some functions like LookUp has extra
			// footer arguments not just cell references. We've to make sure it still works.
			// 
			
			if ( ! forRelativeRef )
			{
				// Traverse up while the rows collection is owned by a non group-by parent row.
				//
				for ( ; rows.Owner is UltraGridRow && ! ( rows.Owner is GroupByRow ); rows = ((UltraGridRow)rows.Owner).ParentCollection )
				{
				}
			}
		
			return rows;
		}
		internal UltraGridColumn Column
		{
			get { return this.column; }
		}

		// Column formula property to enable setting formulas at the band level.
		public override IUltraCalcFormula Formula
		{
			get
			{
				ColumnReference cRef = this.column.CalcReference;
				if (null == cRef)
					return null;
				
				return cRef.Formula;
			}
		}
		
		public override bool IsDisposedReference 
		{ 
			get { return this.column == null || null == this.Rows || null == this.column.PrimaryCollection; }
		}

		#region EqualsGetHashCode
		public override bool Equals(object obj)
		{
			// Since we are now using clones for unanchored references, we need to call
			// the Equals at the unanchored level.
			//
			if ( obj is RefUnAnchored )
				return obj.Equals( this );

			NestedColumnReference ncr = obj as NestedColumnReference;
			if ( null != ncr )
				return this.column == ncr.column && this.Rows == ncr.Rows;

			ColumnReference cr = obj as ColumnReference;
			// column reference for root band and a corresponding nested column reference are
			// equal since softlinking for root level band is implemented at the layout level
			return null != cr && 0 == this.Rows.Band.Index && cr.Column == this.column;
		}

		public override int GetHashCode()
		{
			int rv = this.column.GetHashCode( );

			// column reference for root band and a corresponding nested column reference are
			// equal since softlinking for root level band is implemented at the layout level
			if ( this.Rows.Band.Index != 0 )
				rv ^= this.Rows.GetHashCode();
			return rv;
		}
		#endregion

		public override bool IsEnumerable
		{
			get { return true; }
		}

		#region Base Overrides
		public override string ElementName 
		{
			get { return this.Column.FormulaHolder.ReferenceName; }
		}

		public override IUltraCalcReferenceCollection References
		{
			get { return this.ScopedReferences( this.ParsedReference ); }
		}
		#endregion

		

		#region ScopedReferences
		public override IUltraCalcReferenceCollection ScopedReferences( Infragistics.WebUI.CalcEngine.RefParser scopeRP )
		{
			return new RefCellCollection( this, this.Column, scopeRP );
		}
		#endregion

		#region FindAll
		// since this reference refers to a column, return CellCollection references for
		// all requested items
		public override IUltraCalcReference FindAll(string name)
		{
			return this.FindItem( name );
		}
		#endregion

		#region FindItem

		// since this reference refers to a column, return CellCollection references for
		// all requested items
		public override IUltraCalcReference FindItem(string name)
		{
			RowsCollectionReference rcr = RefUtils.GetRowsReference( this.Rows );
			return rcr.FindItem( name );
		}
		
		public override IUltraCalcReference FindItem(string name, string index)
		{
			return this.FindItem( name );
		}

		public override IUltraCalcReference FindItem(string name, int index, bool isRelative)
		{
			return this.FindItem( name );
		}
		#endregion		

		#region FindSummaryItem

		// since this reference refers to a column, return CellCollection references for
		// all requested items
		public override IUltraCalcReference FindSummaryItem(string name)
		{
			RowsCollectionReference rcr = RefUtils.GetRowsReference( this.Rows );
			return rcr.FindSummaryItem( name );
		}
		#endregion

		public override RefBase BaseParent
		{
			get
			{
				if ( this.Rows.Band == this.Column.Band )
					return RefUtils.GetRowsReference( this.Rows );
				else
					return RefUtils.GetNestedBandReference( this.Rows, this.column.Band );
			}
		}

		
		

		#region ParserInstanceVersion
		internal override int ParserInstanceVersion
		{
			get
			{
				RowsCollection rowsCol = this.Rows;
				return null != rowsCol ? rowsCol.CalcReference.ParserInstanceVersion : 0;
			}
		}
		#endregion
	}

	#endregion // NestedColumnReference class (rows collection member references)
}
