namespace Infragistics.WebUI.UltraWebGrid.UltraCalc
{
	using System;
	using System.Collections;

	using Infragistics.WebUI.CalcEngine;
	using Infragistics.WebUI.UltraWebGrid;

	#region RefRowIterator class

	/// <summary>
	/// Iterates the rows an enumerable reference covers: the data rows of a column (for its cells), or one row of each
	/// rows collection of a footer's band (for its footer values); group-by rows are passed through, not returned.
	/// </summary>
	internal class RefRowIterator
	{
		private RowsCollection rows = null;
		private UltraGridBand band = null;
		private bool perCollection = false;
		private UltraGridColumn groupByColumn = null;
		private int fromIndex = 0;
		private int toIndex = int.MaxValue;
		private ArrayList list = null;
		private int position = -1;

		private RefRowIterator( ) { }

		// The iterator of reference within layout: nested references cover the rows below their rows collection, the
		// others all rows; scope (the reference's name) may limit the rows to an index ("Amount(3)") or a range
		// ("Amount(2:5)").
		internal static RefRowIterator CreateRowIterator( UltraGridLayout layout, RefParser scope, UltraWebGridRefBase reference )
		{
			RefRowIterator iterator = new RefRowIterator( );
			iterator.rows = layout.Rows;
			iterator.band = reference.BandContext;

			if ( reference is NestedReference )
				iterator.rows = ((NestedReference)reference).Rows;
			else if ( reference is RangeReference && null != ((RangeReference)reference).Rows )
				iterator.rows = ((RangeReference)reference).Rows;

			iterator.perCollection = reference is FooterReference || reference is NestedFooterReference;
			if ( reference is GroupLevelFooterReference )
				iterator.groupByColumn = ((GroupLevelFooterReference)reference).GroupByColumn;

			RefTuple tuple = null == scope ? null : scope.LastTuple;
			if ( ! iterator.perCollection && null != tuple && RefTuple.RefScope.Indexed == tuple.Scope )
			{
				iterator.fromIndex = tuple.ScopeIndex;
				iterator.toIndex = tuple.ScopeEndIndex;
			}

			return iterator;
		}

		internal UltraGridRow Current
		{
			get
			{
				if ( null == this.list || this.position < 0 || this.position >= this.list.Count )
					return null;
				return (UltraGridRow)this.list[this.position];
			}
		}

		internal bool MoveNext( )
		{
			if ( null == this.list )
			{
				this.list = new ArrayList( );
				if ( null != this.band )
					this.Collect( this.rows );
			}

			if ( this.position < this.list.Count )
				this.position++;
			return this.position < this.list.Count;
		}

		internal void Reset( )
		{
			this.list = null;
			this.position = -1;
		}

		private void Collect( RowsCollection rows )
		{
			if ( null == rows || 0 == rows.Count || null == rows.Band || rows.Band.Index > this.band.Index )
				return;

			bool inBand = rows.Band == this.band;
			if ( inBand && this.perCollection && ( null == this.groupByColumn
				|| rows.Owner is GroupByRow && ((GroupByRow)rows.Owner).Column == this.groupByColumn ) )
				this.list.Add( rows[0] );

			for ( int i = 0, count = rows.Count; i < count; i++ )
			{
				UltraGridRow row = rows[i];
				if ( row is GroupByRow )
					this.Collect( row.Rows );
				else if ( ! inBand )
				{
					if ( row.HasChildRows )
						this.Collect( row.Rows );
				}
				else if ( ! this.perCollection && i >= this.fromIndex && i <= this.toIndex )
					this.list.Add( row );
			}
		}
	}

	#endregion // RefRowIterator class

	#region RefCellCollection class

	/// <summary>
	/// The cell references of a column within the rows a column, nested column or range reference covers.
	/// </summary>
	internal class RefCellCollection : IUltraCalcReferenceCollection
	{
		private UltraWebGridRefBase referenceBeingEnumerated = null;
		private UltraGridColumn column = null;
		private RefParser scopeRP = null;

		internal RefCellCollection( UltraWebGridRefBase referenceBeingEnumerated, UltraGridColumn column, RefParser scopeRP )
		{
			if ( null == column )
				throw new ArgumentNullException( "column" );

			this.referenceBeingEnumerated = referenceBeingEnumerated;
			this.column = column;
			this.scopeRP = scopeRP;
		}

		public IEnumerator GetEnumerator( )
		{
			ArrayList cells = new ArrayList( );
			RefRowIterator rows = RefRowIterator.CreateRowIterator( this.column.Band.Layout, this.scopeRP, this.referenceBeingEnumerated );
			while ( rows.MoveNext( ) )
				cells.Add( RefUtils.GetCellReference( rows.Current, this.column ) );

			return cells.GetEnumerator( );
		}
	}

	#endregion // RefCellCollection class
}
