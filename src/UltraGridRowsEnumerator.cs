/*
 * Walks the whole row tree depth first, starting from the layout's top-level rows. It yields, in
 * order, each row of one band that is not a GroupByRow; in ChangedRows mode, rows whose
 * DataChanged is Unchanged are skipped. Only the current row is kept, and each step searches
 * onward from it.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
    using System;
	using System.Collections;

	public class UltraGridRowsEnumerator : IEnumerator
	{
		RowsEnumMode mode = RowsEnumMode.AllRows;
		UltraGridBand band = null;
		UltraGridRow row = null;

		public UltraGridRowsEnumerator( UltraGridBand band )
		{
			this.band = band;
		}

		public UltraGridRowsEnumerator( UltraGridBand band, RowsEnumMode mode )
		{
			this.band = band;
			this.mode = mode;
		}

		public bool MoveNext()
		{
			// A null row means the enumerator is before the first item: newly created, reset, or
			// past the last row.
			if ( this.row == null )
			{
				this.row = GetFirst( this.band.Layout.Rows );
				if ( this.row == null ) 
					return false;
			}
			else
			{
				this.row = GetNext( this.row );
				if ( this.row == null )
					return false;
			}
			return true;
		}

		/// <summary>
		/// Rows of another band, and group-by rows, are searched through their children; the
		/// children of a matching row are not visited.
		/// </summary>
		private UltraGridRow GetFirst( RowsCollection rows )
		{
			foreach( UltraGridRow r in rows )
			{
				if ( this.band == rows.Band && !(r is GroupByRow ) )
				{
					if ( mode == RowsEnumMode.ChangedRows )
					{
						if ( r.DataChanged == DataChanged.Unchanged )
							continue;
						else
							return r;
					}
					else return r;
				}
				else
				{
					if ( r.HasChildRows )
					{
						UltraGridRow rw = GetFirst( r.Rows );
						if ( rw != null )
							return rw;
					}
				}		
			}
			return null;
		}

		/// <summary>
		/// Scans the later siblings of row in the same way as GetFirst. When none qualifies, the
		/// search resumes after the parent row, climbing until a top-level row has no parent and
		/// null ends the walk.
		/// </summary>
		private UltraGridRow GetNext( UltraGridRow row )
		{
			for( int i = row.Index + 1; i < row.ParentCollection.Count; i++ )
			{
				UltraGridRow r = row.ParentCollection[i];
				if ( this.band == r.Band && !( r is GroupByRow ) )
				{
					if ( this.mode == RowsEnumMode.ChangedRows )
					{
						if ( r.DataChanged != DataChanged.Unchanged )
							return r;
						else 
							continue;
					}
					else return r;
				}
				else
				{
					if ( r.HasChildRows )
					{
						UltraGridRow retVal = GetFirst( r.Rows );
						if ( retVal != null )
							return retVal;
					}
				}
			}

			if ( row.ParentRow != null )
				return this.GetNext(row.ParentRow);
			else 
				return null;
		}
		
		///<summary>
		/// Property which accesses the row at the current position in an enumeration.
		///</summary>
		Object IEnumerator.Current
		{
			get
			{
				return this.row;
			}
		}
		
		///<summary>
		/// Property which accesses the row at the current position in an enumeration.
		///</summary>
		public UltraGridRow Current
		{
			get
			{
				return this.row;
			}
		}
			
		///<summary>
		/// Resets the current position back to the beginning.
		///</summary>
		public void Reset()
		{
			this.row = null;
		}
	}	
}
