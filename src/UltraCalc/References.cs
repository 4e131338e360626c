namespace Infragistics.WebUI.UltraWebGrid.UltraCalc
{
	using System;
	using System.Collections;
	using System.Globalization;

	using Infragistics.WebUI.CalcEngine;
	using Infragistics.WebUI.UltraWebGrid;

	#region BandReference class (band level calc ref)

	/// <summary>
	/// The reference of a band: its columns, its child bands and its footers, independent of any rows.
	/// </summary>
	internal class BandReference : UltraWebGridRefBase
	{
		#region Data
		private UltraGridBand band = null;
		// GroupLevelReference by group-by column, GroupLevelFooterReference by footer and group-by column.
		private Hashtable groupLevelReferences = new Hashtable( );
		private Hashtable groupLevelFooterReferences = new Hashtable( );
		#endregion

		#region Construction
		internal BandReference( UltraGridBand band ) : base( band.Layout, band )
		{
			this.band = band;
		}
		#endregion

		internal UltraGridBand Band
		{
			get { return this.band; }
		}

		#region Base Overrides
		public override string ElementName
		{
			get { return this.band.CalcReferenceName; }
		}

		public override RefBase BaseParent
		{
			get
			{
				UltraGridBand parentBand = this.band.ParentBand;
				if ( null == parentBand )
					return this.Layout.CalcReference;
				return RefUtils.GetBandReference( parentBand );
			}
		}

		public override bool IsDisposedReference
		{
			get { return null == this.band.Layout || null == this.band.PrimaryCollection; }
		}

		public override bool Equals( object obj )
		{
			if ( obj is RefUnAnchored || obj is NestedBandReference )
				return obj.Equals( this );

			BandReference other = obj as BandReference;
			return null != other && this.band == other.band;
		}

		public override int GetHashCode( )
		{
			return this.band.GetHashCode( );
		}
		#endregion

		#region FindItem
		// A child band or a column of this band.
		public override IUltraCalcReference FindItem( string name )
		{
			BandsCollection bands = this.Layout.Bands;
			for ( int i = 0, count = bands.Count; i < count; i++ )
			{
				UltraGridBand child = bands[i];
				if ( child.ParentBand == this.band && child.NormalizedCalcReferenceName == name )
					return RefUtils.GetBandReference( child );
			}

			UltraGridColumn column = RefUtils.GetColumn( this.band, name, false );
			if ( null != column )
				return RefUtils.GetColumnReference( column );

			return RefUtils.CreateMissingColumnReference( this.band, name );
		}

		// Band references stand for all rows; an index or id is applied when the reference is resolved in a context.
		public override IUltraCalcReference FindItem( string name, string index )
		{
			return this.FindItem( name );
		}

		public override IUltraCalcReference FindItem( string name, int index, bool isRelative )
		{
			return this.FindItem( name );
		}

		public override IUltraCalcReference FindAll( string name )
		{
			return this.FindItem( name );
		}

		public override IUltraCalcReference FindSummaryItem( string name )
		{
			return RefUtils.GetColumnFooterReference( this.band, name );
		}
		#endregion

		#region GetChildReferences
		public override IUltraCalcReference[] GetChildReferences( ChildReferenceType referenceType )
		{
			ArrayList list = new ArrayList( );
			foreach ( UltraGridColumn column in this.band.Columns )
			{
				if ( ChildReferenceType.All == referenceType || column.HasActiveFormula )
					list.Add( column.CalcReference );
			}

			return list.Count > 0 ? (IUltraCalcReference[])list.ToArray( typeof( IUltraCalcReference ) ) : null;
		}
		#endregion

		#region Group levels
		// The reference of the group level of groupByColumn: its parent is the level of the group-by column before it,
		// or this band for the first one.
		private GroupLevelReference GetGroupLevelReference( UltraGridColumn groupByColumn )
		{
			GroupLevelReference reference = (GroupLevelReference)this.groupLevelReferences[groupByColumn];
			if ( null == reference )
			{
				UltraGridColumn previous = null;
				for ( UltraGridColumn c = RefUtils.GetNextGroupByColumn( this.band, null ); null != c && c != groupByColumn; c = RefUtils.GetNextGroupByColumn( this.band, c ) )
					previous = c;

				UltraWebGridRefBase parent = null == previous ? (UltraWebGridRefBase)this : this.GetGroupLevelReference( previous );
				reference = new GroupLevelReference( parent, groupByColumn );
				this.groupLevelReferences[groupByColumn] = reference;
			}

			return reference;
		}

		// The reference of footer at the group level of groupByColumn; the footer's own reference without a column.
		internal FooterReference GetFooterReference( ColumnFooter footer, UltraGridColumn groupByColumn )
		{
			if ( null == groupByColumn )
				return footer.CalcReference;

			Pair key = new Pair( footer, groupByColumn );
			GroupLevelFooterReference reference = (GroupLevelFooterReference)this.groupLevelFooterReferences[key];
			if ( null == reference )
			{
				reference = new GroupLevelFooterReference( this.GetGroupLevelReference( groupByColumn ), footer );
				this.groupLevelFooterReferences[key] = reference;
			}

			return reference;
		}

		// After the rows were grouped again: group level footer references whose column is no longer grouped, or whose
		// footer lost its formula, are disposed and taken out of the calc network.
		internal void VerifyGroupLevelFooterFormulas( )
		{
			ArrayList grouped = new ArrayList( );
			for ( UltraGridColumn c = RefUtils.GetNextGroupByColumn( this.band, null ); null != c; c = RefUtils.GetNextGroupByColumn( this.band, c ) )
				grouped.Add( c );

			ArrayList stale = new ArrayList( );
			foreach ( DictionaryEntry entry in this.groupLevelFooterReferences )
			{
				GroupLevelFooterReference reference = (GroupLevelFooterReference)entry.Value;
				if ( ! grouped.Contains( reference.GroupByColumn ) || ! reference.Footer.HasActiveFormula )
					stale.Add( entry.Key );
			}

			IUltraCalcManager calcManager = this.CalcManager;
			foreach ( object key in stale )
			{
				GroupLevelFooterReference reference = (GroupLevelFooterReference)this.groupLevelFooterReferences[key];
				reference.InternalSetIsDisposed( true );
				reference.RegisterFormula( null );
				if ( null != calcManager )
					calcManager.RemoveReference( reference );
				this.groupLevelFooterReferences.Remove( key );
			}

			ArrayList columns = new ArrayList( this.groupLevelReferences.Keys );
			foreach ( UltraGridColumn column in columns )
			{
				if ( ! grouped.Contains( column ) )
					this.groupLevelReferences.Remove( column );
			}
		}

		// A key made of two objects.
		private class Pair
		{
			private object first;
			private object second;

			internal Pair( object first, object second )
			{
				this.first = first;
				this.second = second;
			}

			public override bool Equals( object obj )
			{
				Pair other = obj as Pair;
				return null != other && this.first == other.first && this.second == other.second;
			}

			public override int GetHashCode( )
			{
				return this.first.GetHashCode( ) ^ this.second.GetHashCode( );
			}
		}
		#endregion
	}

	#endregion // BandReference class (band level calc ref)

	#region RowReference class (row level calc ref)

	/// <summary>
	/// The reference of a data row: its cells and the rows of its child band.
	/// </summary>
	internal class RowReference : RowReferenceBase
	{
		internal RowReference( UltraGridRow row ) : base( row ) { }

		// "band(index)", e.g. "Orders(3)"; a row that left its collection keeps its last index.
		public override string ElementName
		{
			get
			{
				int index = RefUtils.GetRowCalcIndex( this.Row );
				if ( 0 > index && 0 <= this.lastValidIndex )
					index = this.lastValidIndex;
				this.lastValidIndex = index;

				return this.Row.Band.CalcReferenceName + "(" + index.ToString( CultureInfo.InvariantCulture ) + ")";
			}
		}

		// The parent row (a group-by row or the row of the parent band), or the grid for a root row, so that the name
		// reads like the path to the row: //Grid/Customers(2)/Orders(3).
		public override RefBase BaseParent
		{
			get
			{
				UltraGridRow parentRow = RefUtils.GetParentRow( this.Row );
				if ( null == parentRow )
					return this.Layout.CalcReference;
				return RefUtils.GetRowReference( parentRow );
			}
		}

		private UltraGridBand GetChildBand( string name )
		{
			BandsCollection bands = this.Layout.Bands;
			for ( int i = 0, count = bands.Count; i < count; i++ )
			{
				if ( bands[i].ParentBand == this.Row.Band && bands[i].NormalizedCalcReferenceName == name )
					return bands[i];
			}

			return null;
		}

		#region FindItem
		// A cell of this row, or the rows of a child band.
		public override IUltraCalcReference FindItem( string name )
		{
			if ( null != this.GetChildBand( name ) )
				return RefUtils.GetRowsReference( this.Row.Rows );

			UltraGridColumn column = RefUtils.GetColumn( this.Row.Band, name, false );
			if ( null != column )
				return RefUtils.GetCellReference( this.Row, column );

			return RefUtils.CreateMissingColumnReference( this.Row.Band, name );
		}

		// The child row with the given key.
		public override IUltraCalcReference FindItem( string name, string index )
		{
			UltraGridBand childBand = this.GetChildBand( name );
			if ( null == childBand )
				return new UltraCalcReferenceError( name, SR.GetString( "LE_Calc_InvalidReference", name ) );

			return RefUtils.FindRowReference( this.Row.Rows, childBand, index, name );
		}

		// The child row at index, or the cell of the row at (or that many rows from) index.
		public override IUltraCalcReference FindItem( string name, int index, bool isRelative )
		{
			if ( null != this.GetChildBand( name ) )
			{
				if ( isRelative )
					return new UltraCalcReferenceError( name, SR.GetString( "LE_RefGridChildRowRelative" ) );
				return RefUtils.GetRowReference( this.Row.Rows, index, name );
			}

			UltraGridColumn column = RefUtils.GetColumn( this.Row.Band, name );
			UltraGridRow row = isRelative
				? RefUtils.GetRowRelative( this.Row, index )
				: RefUtils.GetRow( this.Row.ParentCollection, index );
			return RefUtils.GetCellReference( row, column );
		}

		// The whole column among the rows of this row's collection, or the rows of a child band.
		public override IUltraCalcReference FindAll( string name )
		{
			if ( null != this.GetChildBand( name ) )
				return RefUtils.GetRowsReference( this.Row.Rows );

			UltraGridColumn column = RefUtils.GetColumn( this.Row.Band, name );
			return RefUtils.GetNestedColumnReference( this.Row.ParentCollection, column );
		}
		#endregion
	}

	#endregion // RowReference class (row level calc ref)

	#region CellReference class (cell level calc ref)

	/// <summary>
	/// The reference of a cell: its value, and the target of its column's formula.
	/// </summary>
	internal class CellReference : FormulaTargetRefBase
	{
		private UltraGridCell cell = null;
		private bool hasError = false;

		internal CellReference( UltraGridCell cell )
			: base( cell.Band.Layout, null == cell.Column ? null : cell.Column.CalcReference, cell )
		{
			this.cell = cell;
		}

		internal UltraGridCell Cell
		{
			get { return this.cell; }
		}

		// True if the last formula result written to the cell was an error.
		internal bool HasError
		{
			get { return this.hasError && this.HasFormula; }
		}

		private RowReferenceBase RowReference
		{
			get { return (RowReferenceBase)RefUtils.GetRowReference( this.cell.Row ); }
		}

		#region Base Overrides
		public override string ElementName
		{
			get { return this.cell.Column.FormulaHolder.ReferenceName; }
		}

		public override RefBase BaseParent
		{
			get { return this.RowReference; }
		}

		public override bool IsDataReference
		{
			get { return true; }
		}

		public override bool IsDisposedReference
		{
			get { return null == this.cell.Row || null == this.cell.Column || this.RowReference.IsDisposedReference; }
		}

		internal override int ParserInstanceVersion
		{
			get { return this.RowReference.ParserInstanceVersion; }
		}

		public override bool Equals( object obj )
		{
			if ( obj is RefUnAnchored )
				return obj.Equals( this );

			CellReference other = obj as CellReference;
			return null != other && this.cell == other.cell;
		}

		public override int GetHashCode( )
		{
			return this.cell.GetHashCode( );
		}
		#endregion

		#region Value
		// The formula result last written (errors included) while the column has a formula, else the cell's value.
		public override UltraCalcValue Value
		{
			get
			{
				UltraCalcValue result = base.Value;
				if ( null != result && this.HasFormula )
					return result;

				return RefUtils.GetCalcValue( this.cell.Value, this );
			}
			set
			{
				base.Value = value;
				this.MarkValueVerified( );

				UltraGridColumn column = this.cell.Column;
				Type type = null != column.DataType && column.DataType.Length > 0 ? Type.GetType( column.DataType ) : null;
				bool isError;
				object cellValue = RefUtils.GetValueFromCalcValue( value, type, out isError, this );
				this.hasError = isError;
				if ( isError && null != column.FormulaErrorValueResolved )
					cellValue = column.FormulaErrorValueResolved;

				RowReferenceBase rowReference = this.RowReference;
				rowReference.inCellReferenceValueSet = true;
				try
				{
					this.cell.Value = cellValue;
				}
				finally
				{
					rowReference.inCellReferenceValueSet = false;
				}
			}
		}
		#endregion

		#region FindItem / ResolveReference
		public override IUltraCalcReference FindItem( string name )
		{
			return this.RowReference.FindItem( name );
		}

		public override IUltraCalcReference FindItem( string name, string index )
		{
			return this.RowReference.FindItem( name, index );
		}

		public override IUltraCalcReference FindItem( string name, int index, bool isRelative )
		{
			return this.RowReference.FindItem( name, index, isRelative );
		}

		public override IUltraCalcReference FindAll( string name )
		{
			return this.RowReference.FindAll( name );
		}

		public override IUltraCalcReference FindSummaryItem( string name )
		{
			return this.RowReference.FindSummaryItem( name );
		}

		// References are resolved in the context of the cell's row.
		public override IUltraCalcReference ResolveReference( IUltraCalcReference reference, ResolveReferenceType referenceType )
		{
			IUltraCalcReference resolved = this.RowReference.ResolveReferenceHelper( reference, referenceType, this.cell );
			return null != resolved ? resolved : base.ResolveReference( reference, referenceType );
		}
		#endregion
	}

	#endregion // CellReference class (cell level calc ref)

	#region RangeReference class (a range of cells of a column)

	/// <summary>
	/// The cells of a column from one row index to another ("Amount(2:5)"), in every rows collection of the column's
	/// band below the given rows (all rows when none are given yet).
	/// </summary>
	internal class RangeReference : UltraWebGridRefBase
	{
		private UltraGridColumn column = null;
		private RowsCollection rows = null;
		private int fromIndex;
		private int toIndex;

		internal RangeReference( UltraGridColumn column, RowsCollection rows, int fromIndex, int toIndex )
			: base( column.Band.Layout, column )
		{
			this.column = column;
			this.rows = rows;
			this.fromIndex = fromIndex;
			this.toIndex = toIndex;
		}

		// The range over what found names (a column, or a column within rows) given by a marked tuple.
		internal static IUltraCalcReference Create( IUltraCalcReference found, RefTuple tuple )
		{
			RefBase reference = found as RefBase;
			if ( null == reference || reference is UltraCalcReferenceError )
				return found;

			reference = reference.WrappedReference;
			if ( reference is ColumnReference )
				return new RangeReference( ((ColumnReference)reference).Column, null, tuple.ScopeIndex, tuple.ScopeEndIndex );
			if ( reference is NestedColumnReference )
				return new RangeReference( ((NestedColumnReference)reference).Column, ((NestedColumnReference)reference).Rows, tuple.ScopeIndex, tuple.ScopeEndIndex );

			return new UltraCalcReferenceError( tuple.ToString( ), SR.GetString( "LE_Calc_InvalidReference", tuple.ToString( ) ) );
		}

		internal RowsCollection Rows
		{
			get { return this.rows; }
		}

		// The same range within the rows of the given context: the context row's child rows when the column belongs to
		// its child band, else rows.
		internal IUltraCalcReference GetResolvedRangeReference( RowsCollection rows, UltraGridRow rowContext )
		{
			RowsCollection target = rows;
			if ( null != rowContext && rowContext.Band.Index + 1 == this.column.Band.Index )
				target = rowContext.Rows;

			return new RangeReference( this.column, target, this.fromIndex, this.toIndex );
		}

		#region Base Overrides
		public override string ElementName
		{
			get
			{
				return this.column.FormulaHolder.ReferenceName + "(" + this.fromIndex.ToString( CultureInfo.InvariantCulture )
					+ ":" + this.toIndex.ToString( CultureInfo.InvariantCulture ) + ")";
			}
		}

		public override RefBase BaseParent
		{
			get
			{
				if ( null == this.rows )
					return RefUtils.GetBandReference( this.column.Band );
				if ( this.rows.Band == this.column.Band )
					return RefUtils.GetRowsReference( this.rows );
				return RefUtils.GetNestedBandReference( this.rows, this.column.Band );
			}
		}

		public override bool IsRange
		{
			get { return true; }
		}

		public override bool IsEnumerable
		{
			get { return true; }
		}

		public override bool IsDisposedReference
		{
			get { return null == this.column.PrimaryCollection; }
		}

		public override IUltraCalcReferenceCollection ScopedReferences( RefParser scopeRP )
		{
			return new RefCellCollection( this, this.column, scopeRP );
		}

		internal override int ParserInstanceVersion
		{
			get { return null == this.rows ? base.ParserInstanceVersion : this.rows.CalcReference.ParserInstanceVersion; }
		}

		public override bool Equals( object obj )
		{
			if ( obj is RefUnAnchored )
				return obj.Equals( this );

			RangeReference other = obj as RangeReference;
			return null != other && this.column == other.column && this.rows == other.rows
				&& this.fromIndex == other.fromIndex && this.toIndex == other.toIndex;
		}

		public override int GetHashCode( )
		{
			return this.column.GetHashCode( ) ^ ( this.fromIndex << 16 ) ^ this.toIndex;
		}
		#endregion
	}

	#endregion // RangeReference class

	#region NestedFooterReference class (rows collection member references)

	/// <summary>
	/// The footer values of a footer in every rows collection of its band below the given rows, e.g. the order total
	/// of each customer below the customers' rows.
	/// </summary>
	internal class NestedFooterReference : NestedReference
	{
		private FooterReference footerReference = null;

		internal NestedFooterReference( RowsCollection rows, FooterReference footerReference )
			: base( rows, footerReference, footerReference.Footer )
		{
			this.footerReference = footerReference;
		}

		#region Base Overrides
		public override string ElementName
		{
			get { return this.footerReference.ElementName; }
		}

		public override RefBase BaseParent
		{
			get
			{
				UltraGridBand band = this.footerReference.Footer.Band;
				if ( this.Rows.Band == band )
					return RefUtils.GetRowsReference( this.Rows );
				return RefUtils.GetNestedBandReference( this.Rows, band );
			}
		}

		public override bool IsEnumerable
		{
			get { return true; }
		}

		public override bool IsDisposedReference
		{
			get { return null == this.Rows || this.footerReference.IsDisposedReference; }
		}

		public override IUltraCalcReferenceCollection ScopedReferences( RefParser scopeRP )
		{
			return new RefFooterValueCollection( this, this.footerReference.Footer, scopeRP );
		}

		internal override int ParserInstanceVersion
		{
			get { return this.Rows.CalcReference.ParserInstanceVersion; }
		}

		// Equal to a nested footer reference of the same footer and rows, and, for the root rows, to the footer's
		// reference itself.
		public override bool Equals( object obj )
		{
			if ( obj is RefUnAnchored )
				return obj.Equals( this );

			NestedFooterReference other = obj as NestedFooterReference;
			if ( null != other )
				return this.Rows == other.Rows && this.footerReference.Equals( other.footerReference );

			FooterReference footer = obj as FooterReference;
			return null != footer && 0 == this.Rows.Band.Index && null == this.Rows.Owner && footer.Equals( this.footerReference );
		}

		public override int GetHashCode( )
		{
			int rv = this.footerReference.GetHashCode( );
			if ( 0 != this.Rows.Band.Index || null != this.Rows.Owner )
				rv ^= this.Rows.GetHashCode( );
			return rv;
		}
		#endregion

		#region FindItem
		public override IUltraCalcReference FindItem( string name )
		{
			return RefUtils.GetRowsReference( this.Rows ).FindItem( name );
		}

		public override IUltraCalcReference FindItem( string name, string index )
		{
			return RefUtils.GetRowsReference( this.Rows ).FindItem( name, index );
		}

		public override IUltraCalcReference FindItem( string name, int index, bool isRelative )
		{
			return RefUtils.GetRowsReference( this.Rows ).FindItem( name, index, isRelative );
		}

		public override IUltraCalcReference FindAll( string name )
		{
			return RefUtils.GetRowsReference( this.Rows ).FindAll( name );
		}

		public override IUltraCalcReference FindSummaryItem( string name )
		{
			return RefUtils.GetRowsReference( this.Rows ).FindSummaryItem( name );
		}
		#endregion
	}

	#endregion // NestedFooterReference class
}
