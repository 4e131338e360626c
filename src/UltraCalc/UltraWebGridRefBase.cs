namespace Infragistics.WebUI.UltraWebGrid.UltraCalc
{
	using System;
	using System.Collections;

	using Infragistics.WebUI.CalcEngine;
	using Infragistics.WebUI.UltraWebGrid;

	#region UltraWebGridRefBase class

	/// <summary>
	/// Base of the grid's calc references: knows the layout, the grid object it stands for (its context) and walks
	/// reference names through the grid's bands, rows, columns, cells and footers.
	/// </summary>
	internal abstract class UltraWebGridRefBase : RefBase
	{
		#region Data
		private UltraGridLayout layout = null;
		private object context = null;
		internal bool requiresMultipleLHS = false;
		#endregion

		#region Construction
		internal UltraWebGridRefBase( UltraGridLayout layout, object context )
		{
			this.layout = layout;
			this.context = context;
		}
		#endregion

		#region Properties
		internal UltraGridLayout Layout
		{
			get { return this.layout; }
		}

		internal UltraWebGrid Grid
		{
			get { return null == this.layout ? null : this.layout.Grid; }
		}

		internal object Context
		{
			get { return this.context; }
		}

		internal IUltraCalcManager CalcManager
		{
			get { return null == this.layout ? null : this.layout.CalcManager; }
		}

		// The band of the grid object this reference stands for.
		internal virtual UltraGridBand BandContext
		{
			get
			{
				if ( this.context is UltraGridBand )
					return (UltraGridBand)this.context;
				if ( this.context is UltraGridColumn )
					return ((UltraGridColumn)this.context).Band;
				if ( this.context is ColumnFooter )
					return ((ColumnFooter)this.context).Band;
				if ( this.context is RowsCollection )
					return ((RowsCollection)this.context).Band;
				if ( this.context is UltraGridRow )
					return ((UltraGridRow)this.context).Band;
				if ( this.context is UltraGridCell )
					return ((UltraGridCell)this.context).Band;
				return null;
			}
		}

		// The column of the grid object this reference stands for (a column or one of its cells).
		internal virtual UltraGridColumn ColumnContext
		{
			get
			{
				if ( this.context is UltraGridColumn )
					return (UltraGridColumn)this.context;
				if ( this.context is UltraGridCell )
					return ((UltraGridCell)this.context).Column;
				return null;
			}
		}

		// Changes whenever the names below this reference may have changed; above the rows level that is when the
		// band's group-by hierarchy changes.
		internal virtual int ParserInstanceVersion
		{
			get
			{
				UltraGridBand band = this.BandContext;
				return null == band ? 0 : band.GroupByHierarchyVersion;
			}
		}
		#endregion

		#region BuildReference
		protected override IUltraCalcReference BuildReference( RefParser newRef, bool forceDataRef )
		{
			if ( newRef == null )
				throw new ArgumentNullException( "newRef" );

			return this.RefLoop( this, newRef.GetEnumerator( ), forceDataRef );
		}
		#endregion

		#region FilterReference
		// Hands out a reference created for this grid only while what it names still exists.
		internal IUltraCalcReference FilterReference( RefBase reference )
		{
			RefBase underlying = reference.WrappedReference;
			if ( underlying.IsDisposedReference
				|| ( underlying is UltraWebGridRefBase && ((UltraWebGridRefBase)underlying).Layout != this.layout ) )
			{
				return new UltraCalcReferenceError( reference.AbsoluteName,
					SR.GetString( "LE_Calc_InvalidReference", reference.AbsoluteName ) );
			}

			return reference;
		}
		#endregion

		#region RefLoop
		// Walks the remaining tuples from start: ".." goes to the parent, "name()" to a summary, "name(a:b)" makes a range
		// and the other scopes pick the matching FindItem / FindAll. Names are passed in their normalized (lower case)
		// form. With forceDataRef the result must hold values: a reference that ends on a row is an error.
		internal IUltraCalcReference RefLoop( UltraWebGridRefBase start, IEnumerator tuples, bool forceDataRef )
		{
			IUltraCalcReference current = start;
			RefTuple tuple = null;
			try
			{
				while ( tuples.MoveNext( ) )
				{
					tuple = (RefTuple)tuples.Current;
					RefBase node = (RefBase)current;
					string name = null == tuple.Name ? null : tuple.Name.ToLower( RefUtils.UltraCalcCulture );

					if ( RefTuple.RefType.Parent == tuple.Type )
						current = node.BaseParent;
					else if ( RefTuple.RefType.Summary == tuple.Type )
						current = node.FindSummaryItem( name );
					else if ( tuple.Marked )
						current = RangeReference.Create( node.FindItem( name ), tuple );
					else
					{
						switch ( tuple.Scope )
						{
							case RefTuple.RefScope.Indexed:
								current = node.FindItem( name, tuple.ScopeIndex, false );
								break;
							case RefTuple.RefScope.Relative:
								current = node.FindItem( name, tuple.ScopeIndex, true );
								break;
							case RefTuple.RefScope.ID:
								current = node.FindItem( name, tuple.ScopeID );
								break;
							case RefTuple.RefScope.GridSet:
								current = node.FindAll( name );
								break;
							default:
								current = node.FindItem( name );
								break;
						}
					}

					if ( null == current )
						return new UltraCalcReferenceError( tuple.ToString( ), SR.GetString( "LE_Calc_InvalidReference", tuple.ToString( ) ) );
					if ( current is UltraCalcReferenceError || ! ( current is RefBase ) )
						return current;
				}
			}
			catch ( Exception ex )
			{
				return new UltraCalcReferenceError( null == tuple ? start.AbsoluteName : tuple.ToString( ), ex.Message );
			}

			if ( forceDataRef && ((RefBase)current).WrappedReference is RowReferenceBase )
				return new UltraCalcReferenceError( ((RefBase)current).AbsoluteName,
					SR.GetString( "LE_Calc_InvalidReference", ((RefBase)current).AbsoluteName ) );

			return current;
		}
		#endregion
	}

	#endregion // UltraWebGridRefBase class

	#region FormulaTargetRefBase class

	/// <summary>
	/// Base of the references that receive the results of a formula held by another reference: the cells of a column
	/// formula, the footer values of a footer formula.
	/// </summary>
	internal abstract class FormulaTargetRefBase : UltraWebGridRefBase
	{
		private FormulaRefBase containingRef = null;

		// Set to one less than the containing formula's valueDirtyCounter when this value is out of date, and to the
		// counter itself when a result has been written.
		internal int verifiedValueDirtyCounter = -1;

		internal FormulaTargetRefBase( UltraGridLayout layout, FormulaRefBase containingRef, object context )
			: base( layout, context )
		{
			this.containingRef = containingRef;
		}

		internal FormulaRefBase ContainingFormulaRef
		{
			get { return this.containingRef; }
		}

		internal bool HasFormula
		{
			get { return null != this.containingRef && this.containingRef.HasFormula; }
		}

		// Records that the value now holds the result of the containing formula.
		protected void MarkValueVerified( )
		{
			if ( null != this.containingRef )
				this.verifiedValueDirtyCounter = this.containingRef.valueDirtyCounter;
		}
	}

	#endregion // FormulaTargetRefBase class
}
