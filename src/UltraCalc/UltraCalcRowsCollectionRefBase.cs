using System;
using System.Data;
using System.Collections;

using Infragistics.WebUI.UltraWebGrid;

using Infragistics.WebUI.CalcEngine;

namespace Infragistics.WebUI.UltraWebGrid.UltraCalc
{
	internal class RowsCollectionReference : UltraWebGridRefBase
	{
		private RowsCollection rows = null;		
		private int parserInstanceVersion = 0;
		internal int resyncEventCounter = 0;


		internal RowsCollectionReference ( RowsCollection rows ) : base( rows.Band.Layout, rows )
		{
			this.rows = rows;
		}

		#region ContextReference Overrides
		public override bool IsDisposedReference
		{
			get { return rows == null || ( rows.Band == null || rows.Band.Layout == null || rows.Band.Layout.Grid == null ); }
		}
		#endregion
	

	

		internal RowsCollection Rows
		{
			get
			{
				return this.rows;
			}
		}

		internal UltraGridBand Band
		{
			get { return this.rows.Band; }
		}

		internal void BumpParserInstanceVersion()
		{
			this.parserInstanceVersion++;
		}

		#region UltraWebGridRefBase Overrides
		internal override UltraGridBand BandContext
		{
			get { return this.rows.Band; }
		}
		#endregion

		#region RefBase Overrides
		public override RefBase BaseParent
		{
			get 
			{
				UltraGridRow parentRow = this.Rows.Owner as UltraGridRow;	
				
				if (parentRow == null)
					return this.Band.Layout.CalcReference;
				
				return parentRow.CalcReference;								
			}
		}

		public override string ElementName
		{
			get	{ return this.Band.CalcReferenceName; }
		}

		internal override int ParserInstanceVersion
		{
			get 
			{				
				int version = this.parserInstanceVersion;
				
				RowsCollection rows = this.Rows;
				
				UltraGridRow row = rows.Owner as UltraGridRow;

				while ( row != null )
				{
					rows = row.ParentCollection;
					version += rows.CalcReference.parserInstanceVersion;
					row = rows.Owner as UltraGridRow;
				}
				
				
				return version;
			}
		}

		private string GroupByColumnReferenceName
		{
			get { return this.Rows.Owner is GroupByRow ? ((GroupByRow)this.Rows.Owner).Column.FormulaHolder.NormalizedCalcReferenceName : null; }
		}


		public override bool Equals(object obj)
		{

			if (obj is RefUnAnchored)
				return obj.Equals(this);

			RowsCollectionReference b = obj as RowsCollectionReference;

			return b != null && this.rows == b.rows;
		}

		public override int GetHashCode()
		{
			return this.rows.GetHashCode();			
		}
		#endregion

		#region IUltraCalcReference members

		public override IUltraCalcReference FindItem(string name)
		{
			UltraGridBand band = null;
			
			BandsCollection bands = this.Band.PrimaryCollection as BandsCollection;


			if (bands != null)
			{
				int bandCount = bands.Count;
				for (int i = 0; i < bandCount; i++)
				{
					UltraGridBand b = bands[i];

					if (b != null && b.NormalizedCalcReferenceName == name)
					{
						band = b;
						break;
					}
				}
			}
			
			if (band != null)
				return RefUtils.GetNestedBandReference(this.Rows, band);
			

			
			UltraGridColumn column = RefUtils.GetColumn(this.Band, name, false);

				
			if (column != null)
				return RefUtils.GetNestedColumnReference(this.Rows, column);
			

			return RefUtils.CreateMissingColumnReference( this.Band, name );
		}

		public override IUltraCalcReference FindItem(string name, string index)
		{
			//Handle the grouping column
			if (this.Rows.Owner is GroupByRow && string.Compare(this.GroupByColumnReferenceName, name, true)==0)
				return RefUtils.GetRowReference( (UltraGridRow)RefUtils.FindGroupByRow(this.Rows, index) );
			
			return FindItem(name);
		}

		public override IUltraCalcReference FindItem(string name, int index, bool isRelative)
		{
			if (this.Rows.Owner is GroupByRow && string.Compare(this.GroupByColumnReferenceName, name, true)==0)
			{
				if (isRelative)
					return new UltraCalcReferenceError(name == null? "(null)":name, SR.GetString("LE_Calc_RelativeIndexInvalid"));
				else
					return RefUtils.GetRowReference(this.Rows, index, name);
			}
			return FindItem(name);
		}

		public override IUltraCalcReference FindAll(string name)
		{
			return FindItem(name);
		}

		public override IUltraCalcReference FindSummaryItem(string name)
		{
			UltraGridColumn column = this.Band.Columns.FromKey(name);

			if (column != null && column.HasFooter)
				return RefUtils.GetFooterValueReference(this.Rows, column.Footer);			
			return null;
		}

		#endregion

		#region ResolveReference

		private IUltraCalcReference ResolveReferenceHelperHelper(RefTuple referenceTuple, 
			UltraWebGridRefBase reference,
			ResolveReferenceType resolveReferenceType,
			RowsCollection rows,
			UltraGridRow rowContext)
		{
			//If the tuple isn't marked search the remainder of the reference
			//for a marked tuple.
			bool hasMarkedTuple = referenceTuple.Marked;
			if (!hasMarkedTuple)
			{
				foreach (RefTuple tuple in reference.ParsedReference)
				{
					if (hasMarkedTuple = tuple.Marked)
						break;
				}
			}
			//If another tuple of this reference is marked but this one isn't and the
			//resolveReferenceType is ForceResolution then return the incoming reference.
			if(hasMarkedTuple && !(referenceTuple.Marked) && resolveReferenceType == ResolveReferenceType.ForceResolution)
				return(reference);

			IUltraCalcReference ret = null;

			if (reference is ColumnReference)
			{	
				UltraGridColumn column = ((ColumnReference)reference).Column;

				// If we're not formatting and the reference has a marked tuple then cheat and switch the tuple
				// scope over to GridSet.  This causes the Range.GetCell to be used to create the cell reference
				// which effectively truncates the reference to the leaf.  
				RefTuple.RefScope referenceScope = (ResolveReferenceType.ForceResolution == resolveReferenceType && hasMarkedTuple) ? RefTuple.RefScope.GridSet : referenceTuple.Scope;

				switch (referenceScope)
				{
					case RefTuple.RefScope.Current:
						if (rowContext != null && rowContext.Band == column.Band)
							ret = RefUtils.GetCellReference(rowContext, column);
						else
							ret = RefUtils.GetNestedColumnReference(rows, column, referenceTuple);
						break;
					case RefTuple.RefScope.GridSet:
						ret = RefUtils.GetNestedColumnReference(rows, column);
						break;
					case RefTuple.RefScope.Relative:
						IUltraCalcReference rowReference = 
							rowContext != null && rowContext.Band == column.Band ? RefUtils.GetRowRelativeReference(rowContext, referenceTuple.ScopeIndex, null) :
							RefUtils.GetNestedColumnReference(rows, column, referenceTuple);

						if (!(rowReference is RowReferenceBase))
							return rowReference;

						ret = RefUtils.GetCellReference(((RowReferenceBase)rowReference).Row, column);
						break;
					case RefTuple.RefScope.Indexed:
						IUltraCalcReference r = RefUtils.GetRowReference(rows, referenceTuple.ScopeIndex, (string)null);
						if (!(r is RowReferenceBase))
							return r;

						ret = RefUtils.GetCellReference(((RowReferenceBase)r).Row, column);
						break;
					case RefTuple.RefScope.ID:
						IUltraCalcReference f = RefUtils.FindRowReference(rows, rowContext != null ? rowContext.Band : rows.Band, referenceTuple.ScopeID, null);
						if (!(f is RowReferenceBase))
							return f;

						ret = RefUtils.GetCellReference(((RowReferenceBase)f).Row, column);
						break;
				}
			}
			else // must be a FooterReference
			{
				FooterReference footerReference = (FooterReference)reference;
				
				// If we're not formatting and the reference has a marked tuple then cheat and switch the tuple
				// scope over to GridSet.  This causes the incoming rows collection to be for the highest level
				// band and a footer will be returned.  
				if (ResolveReferenceType.ForceResolution == resolveReferenceType)
				{
					for ( ; rows.Owner is UltraGridRow && !(rows.Owner is GroupByRow) ; rows = ((UltraGridRow)rows.Owner).ParentCollection );
					
					ret = RefUtils.GetNestedFooterReference(rows, footerReference);
				}
				else
					ret = rows.Band == footerReference.Footer.Band ? 
						RefUtils.GetFooterValueReference(rows, footerReference.Footer) : 
						RefUtils.GetNestedFooterReference(rows, footerReference);
			}

			return ret;
		}


		/// <summary>
		/// Create a set of rows collections that describe where we are
		/// </summary>
		internal IUltraCalcReference ResolveReferenceHelper( IUltraCalcReference inReference, ResolveReferenceType referenceType, UltraGridRow rowContext  )
		{
			RefUnAnchored refUnAnchored = inReference as RefUnAnchored;
			
			// Should only be worrying about webgrid references which may be wrapped by just
			// range references.
			UltraWebGridRefBase reference = refUnAnchored != null ? 
				refUnAnchored.WrappedReference as UltraWebGridRefBase : 
				inReference as UltraWebGridRefBase;
			

			if (reference is RangeReference)
			{
				RangeReference rangeReference = (RangeReference)reference;

				return rangeReference.GetResolvedRangeReference( this.rows, rowContext);
			}

			if (null != refUnAnchored)
			{
				// make sure the reference has been processed
				RefParser parser = refUnAnchored.ParsedReference;
			}
			else if (null != reference)
			{
				RefParser parser = reference.ParsedReference;
			}

			RefParser relativeReference = refUnAnchored != null ? (refUnAnchored).RelativeReference : 
				(reference != null) ? reference.ParsedReference : null;
			

			bool hasNoRowContext = null == rowContext;


			RefTuple referenceTuple = null != relativeReference ? relativeReference.LastTuple : null;
				

			try
			{
				
				// If there isn't a tuple then return the incoming reference
				// Otherwise build the reference
				if (null != referenceTuple)
				{
					if (reference is ColumnReference || reference is FooterReference)
					{
						UltraGridBand refBand = reference is ColumnReference ? ((ColumnReference)reference).Column.Band :
							((FooterReference)reference).Footer.Band;

						// Check if the reference is for a column or footer in another band 
						// which is why we won't be using the this.Rows.  If so, we expect the bands
						// to be nested, unfortunately our references can't guarantee that so if we find
						// the actual bands aren't nested, we'll revert to using this.rows (which is the
						// default collection from the containing band)
						if (refBand != this.Band)
						{
							// If the reference is for a higher level band, get the column and the
							// rows collection from that band...
							if (this.Band.Index > refBand.Index)
							{
								// Here we assume we have a nested grid.  From our own row collection we
								// grab the parent until we find the open grid row for the given band.
								UltraGridRow parentRow = this.rows.Owner as UltraGridRow;
								
								// These have to be nested or this reference is invalid...
								while (parentRow != null && refBand != parentRow.Band)
									parentRow = parentRow.ParentRow;

								// Now grap the rows collection from the matching parent row and try
								// and find the column based on the tuple...

								IUltraCalcReference referenceResult = this.ResolveReferenceHelperHelper( referenceTuple, reference, referenceType, parentRow.ParentCollection, parentRow);

								if (referenceResult is UltraCalcReferenceError)
									return new UltraCalcReferenceError( relativeReference.ToString(), ((UltraCalcReferenceError)referenceResult).Message);
											
								return  referenceResult;

								// Otherwise, assume we're in a grid and this refers to a fixed band from the
								// default rows collection
							}
													
							RowsCollection refCollection = null;

							refCollection = null != rowContext ?						
								rowContext.Rows : this.Rows;
							

							IUltraCalcReference resultReference = this.ResolveReferenceHelperHelper( referenceTuple, reference, referenceType, refCollection, null);
							
							if (resultReference is UltraCalcReferenceError)
								return new UltraCalcReferenceError( relativeReference.ToString(), ((UltraCalcReferenceError)resultReference).Message);

							return resultReference;
						}


						RowsCollection colRows = this.Rows;

						if ( ( reference is ColumnReference && 
							 ( RefTuple.RefScope.GridSet == referenceTuple.Scope ||
								(hasNoRowContext && referenceTuple.Scope == RefTuple.RefScope.Current) ))
						|| reference is FooterReference)
						{
        					if (relativeReference != null && relativeReference.IsRelative)
							{
								bool firstTuple = false;
								foreach(RefTuple currentTuple in relativeReference)
								{
									if (currentTuple.Type != RefTuple.RefType.Parent)
										break;

									if (!firstTuple)
										firstTuple = true;
									else
									{
										UltraGridRow row = (UltraGridRow)colRows[0].ParentRow;
										if (null == row)
											return new UltraCalcReferenceError(inReference.AbsoluteName, SR.GetString("LE_Calc_InvalidReference", inReference.AbsoluteName));
										colRows = row.ParentCollection;
									}
								}
								if (colRows.Band != this.Band)
									return new UltraCalcReferenceError(relativeReference.ToString(), SR.GetString("LE_Calc_InvalidReference", relativeReference.ToString()));
							}
							else if (reference is GroupLevelFooterReference)
							{
								GroupLevelFooterReference groupReference = (GroupLevelFooterReference)reference;

								RowsCollection newColRows = colRows;
								while (newColRows[0].ParentRow is GroupByRow && groupReference.ParentReference.GroupByColumn != ((GroupByRow)newColRows.Owner).Column)
									newColRows = newColRows[0].ParentRow.ParentCollection;
								if (null != newColRows[0].ParentRow && newColRows[0].ParentRow is GroupByRow)
										colRows = newColRows;
								else
									return RefUtils.GetNestedFooterReference(colRows, (GroupLevelFooterReference)reference);

							}
							else
								while (colRows.Owner is UltraGridRow && !(colRows.Owner is GroupByRow))
									colRows = ((UltraGridRow)colRows.Owner).ParentCollection;
						}
						
						// Here we assume the tuples for a multi-tuple reference are
						// for the currently open bands
						IUltraCalcReference result = this.ResolveReferenceHelperHelper( referenceTuple, reference, referenceType, colRows, rowContext);
						// if there was an error, we need to pass it on to the 'high' level so they have something meaningful and not just an exception
						if (result is UltraCalcReferenceError)
							return new UltraCalcReferenceError( relativeReference.ToString(), ((UltraCalcReferenceError)result).Message);
						
						return result;
					}
				}
			}
			catch (Exception )
			{
				// Just stop everything and return an Error Ref...
				return new UltraCalcReferenceError( relativeReference.ToString(), SR.GetString("LE_Calc_InvalidReference", relativeReference.ToString()));
			}

			
			return null;
		}

		public override IUltraCalcReference ResolveReference( IUltraCalcReference reference , ResolveReferenceType referenceType )
		{
			IUltraCalcReference ret = ResolveReferenceHelper(reference, referenceType, null);

			if (null != ret)	
				return ret;

			return base.ResolveReference(reference, referenceType);
		}		

		#endregion
	}

	#region RowsEnumerator
	internal class RowsEnumerator : IEnumerator
	{
		private RowsCollection rows = null;
		private IEnumerator rowsEnumerator = null;
		private UltraGridBand lowestLevelBand = null;
		private RowsEnumerator child = null;
		private UltraGridRow currentRow = null;
		private bool skipGroupByRows = false;


		internal RowsEnumerator(RowsCollection rows, UltraGridBand lowestLevelBand, bool skipGroupByRows)	
		{			
			this.rows = rows;
			this.skipGroupByRows = skipGroupByRows;
			this.lowestLevelBand = lowestLevelBand;
			this.Reset();
		}

		#region IEnumerator Members

		public void Reset()
		{
			this.rowsEnumerator = rows.GetEnumerator();
			this.child = null;
			this.currentRow = null;
		}

		public bool MoveNext()
		{
			do
			{
				// If there's a child enumerator, move it...
				if (this.child != null && this.child.MoveNext())
				{
					this.currentRow = child.Current;
					return true;
				}
					// If there's no child or it doesn't have anymore rows 
					// and the current row is a parent
				else if (this.currentRow != null && this.currentRow.HasChildRows)
				{
					// Look for another child band...
					UltraGridBand band = this.GetNextChildBand(this.child != null ? this.child.rows.Band : this.currentRow.Band);

					// If there's another band and we haven't yet hit the lowest level
					// band...
					if (band != null && this.lowestLevelBand == this.currentRow.Rows.Band)
					{

						// ...create a new child and start the loop over...
						this.child = new RowsEnumerator(this.currentRow.Rows, this.lowestLevelBand, this.skipGroupByRows);
						continue;
					}
				}

				// Move the source of the rows...				
				if (this.rowsEnumerator.MoveNext())
				{
					this.currentRow = (UltraGridRow)this.rowsEnumerator.Current;
					this.child = null;
				}
				else
				{
					this.currentRow = null;
					break;
				}
			}
			while (this.currentRow == null ||
				(this.skipGroupByRows && this.currentRow is GroupByRow));

			return null != this.currentRow;
		}

		public UltraGridRow Current
		{
			get { return this.currentRow; }
		}

		#endregion

		#region object.IEnumerator.Current
		object IEnumerator.Current
		{
			get { return this.currentRow; }			
		}
		#endregion

		private UltraGridBand GetNextChildBand(UltraGridBand band)
		{
			if (band.PrimaryCollection.Count <= band.Index + 1)
				return null;

			UltraGridBand childBand = 			
				band.PrimaryCollection.GetItem(band.Index + 1) as UltraGridBand;

			return childBand;
		}

	}
	#endregion
}
