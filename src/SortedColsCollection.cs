/*
 * Holds the columns a band is sorted or grouped by. Every removal path resets the column's
 * SortIndicator to None unless it is Disabled. In single-sort mode, adding a plain sort column
 * first drops the plain ones already at the end, and Insert keeps group-by columns in a block at
 * the front. The overloads taking performSort also set the grid's needPerformGroupRows flag. View
 * state stores each column's position in Band.Columns; LoadViewState only keeps that list, and
 * RestoreFromStrings must be called afterwards to rebuild the collection.
 */
#region Using directives

using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

#endregion

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// A collection of columns in a SortedColsCollection.
	/// </summary>
	[System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
	[Serializable]
	public class SortedColsCollection : ColumnsCollection, System.Web.UI.IStateManager
	{
		bool _isTrackingViewState;
		private ArrayList serStrings = null;
		private bool _saveAll = true;
		
		/// <summary>
		/// Initializes a new SortedColsCollection
		/// </summary>
		public SortedColsCollection()
		{
		}

        ///<summary>
		/// Adds a column to the end of the SortedColsCollection.
		/// </summary>
		public override int Add(UltraGridColumn webGridColumn)
		{

            // A group-by column that is already present is not added again, and -1 is returned.
            if (webGridColumn.IsGroupByColumn && this.IndexOf(webGridColumn) != -1)
            {
                return -1;
            }
            
			if (!webGridColumn.IsGroupByColumn && Band != null && base.Count > 0)
			{
				// Single-sort mode is set on the band, or taken from the layout default when the
				// band is NotSet. Trailing plain columns are removed back to the last group-by
				// column; for example, adding C to [G1, A, B] removes B and then A, leaving [G1,
				// C].
				if (Band.HeaderClickAction == HeaderClickAction.SortSingle || (Band.HeaderClickAction == HeaderClickAction.NotSet 
					&& Band.Layout.HeaderClickActionDefault == HeaderClickAction.SortSingle))
				{					
					while (base.Count > 0 && !this[base.Count - 1].IsGroupByColumn)
						this.RemoveAt(base.Count - 1);
				}
			}
			int retVal = InternalAdd(webGridColumn);
				
			if (Band != null)
				webGridColumn.setPrimaryCollection(Band.Columns);
			return retVal;
        }

		/// <summary>
		/// Adds a column to the end of the SortedColsCollection.
		/// </summary>
		public int Add(UltraGridColumn webGridColumn, bool performSort)
		{
			int retVal = Add( webGridColumn );
			if ( retVal != -1 && Band != null && Band.Layout != null )
			{
				if (performSort )
					this.Band.Layout.Grid.needPerformGroupRows = true;
			}
			return retVal;
		}

		/// <summary>
		/// Inserts a column to the SortedColsCollection.
		/// </summary>
		public override void Insert(int index, UltraGridColumn webGridColumn)
		{
			// If the column is already at the requested position, nothing changes. Otherwise an
			// existing entry is removed first, which resets its SortIndicator, and index then
			// refers to the list after that removal.
			int currIerx = this.index(webGridColumn) ;
			if (  currIerx == index )
				return;

			if ( currIerx != -1 )
				Remove( webGridColumn );

			if (Band != null)
			{
				if (!webGridColumn.IsGroupByColumn && base.Count > 0)
				{
					if (Band.HeaderClickAction == HeaderClickAction.SortSingle || (Band.HeaderClickAction == HeaderClickAction.NotSet 
						&& Band.Layout.HeaderClickActionDefault == HeaderClickAction.SortSingle))
					{					
						while (base.Count > 0 && !this[base.Count - 1].IsGroupByColumn)
							this.RemoveAt(base.Count - 1);
					}
				}
			
				webGridColumn.setPrimaryCollection(Band.Columns);
			}
						
			// i ends at the last index of the leading group-by block, or at -1 when the list is
			// empty or starts with a plain column.
			int i = -1;
			while (base.Count > 0 && (i < base.Count - 1) && this[i + 1].IsGroupByColumn )
				i++;

			// Clamps the position to the block boundary i + 1: a group-by column may not go past
			// it and a plain column may not go before it. Example: with [G1, G2, A], i is 1, so G3
			// asked for index 3 and B asked for index 0 both land at index 2.
			if ( ( webGridColumn.IsGroupByColumn && index > ( 1 + i ) ) ||
				( !webGridColumn.IsGroupByColumn && index < ( 1 + i ) ) )
				InternalInsert( i + 1, webGridColumn);
			else
				InternalInsert(index, webGridColumn);
		}

		/// <summary>
		/// Inserts a column to the SortedColsCollection.
		/// </summary>
		public void Insert(int index, UltraGridColumn webGridColumn, bool performSort )
		{
			// When the column is already in the collection this does nothing, and
			// needPerformGroupRows is not set either.
			if ( this.index(webGridColumn) == -1 )
			{
				Insert( index, webGridColumn );
				if ( Band != null && Band.Layout != null )
				{
					if (performSort )
						this.Band.Layout.Grid.needPerformGroupRows = true;
				}
			}
		}

		/// <summary>
		/// Removes the specified column.
		/// </summary>
		public override void Remove(UltraGridColumn webGridColumn)
		{
			if (!base.Contains(webGridColumn))
				return;
			if ( webGridColumn.SortIndicator != SortIndicator.Disabled )
				webGridColumn.SortIndicator = SortIndicator.None;
			InternalRemove(webGridColumn);
		}

		/// <summary>
		/// Removes the specified column.
		/// </summary>
		public void Remove(UltraGridColumn webGridColumn, bool performSort)
		{
			if (!base.Contains(webGridColumn))
				return;
			Remove(webGridColumn);
			if ( Band != null && Band.Layout != null )
			{
				if (performSort )
					this.Band.Layout.Grid.needPerformGroupRows = true;
			}
		}

		/// <summary>
		/// Removes the column at the specified index.
		/// </summary>
		public override void RemoveAt(int index)
		{
			// Out-of-range indexes are ignored rather than throwing.
			if (index >= base.List.Count || index < 0)
				return;
			if ( this[index].SortIndicator != SortIndicator.Disabled )
				this[index].SortIndicator = SortIndicator.None;
			InternalRemoveAt(index);
		}

		/// <summary>
		/// Removes the column at the specified index.
		/// </summary>
		protected new void RemoveAt(int index, bool performSort)
		{
			if (index >= base.List.Count || index < 0)
				return;
			RemoveAt(index);
			if ( Band != null && Band.Layout != null )
			{
				if (performSort )
					this.Band.Layout.Grid.needPerformGroupRows = true;
			}
		}

		/// <summary>
		/// Clears the SortedColsCollection.
		/// </summary>
		public override void Clear()
		{
			for ( int i = 0 ; i < base.Count ; i ++ )
			{
				if ( this[i].SortIndicator != SortIndicator.Disabled )
					this[i].SortIndicator = SortIndicator.None;
			}
			// Clearing also empties the band's sortOrder string.
			this.Band.sortOrder = "";
			InternalClear();
		}

		/// <summary>
		/// Clears the SortedColsCollection.
		/// </summary>
		public void Clear(bool performSort)
		{
			Clear();
			if ( Band != null && Band.Layout != null )
			{
				if (performSort )
					this.Band.Layout.Grid.needPerformGroupRows = true;
			}
		}

		internal void RestoreFromStrings()
		{
			// Runs once per LoadViewState: the list is discarded at the end, so a second call
			// finds null and returns.
			if ( serStrings == null ) return;

			// Each entry is a column position in Band.Columns written by SaveViewState. Re-adding
			// goes through Add, so single-sort trimming and the group-by duplicate check apply
			// again. Example: ["2", "0"] adds Band.Columns[2] and then Band.Columns[0].
			for ( int i = 0; i < serStrings.Count; i++ )
			{
				UltraGridColumn col =
					this.Band.Columns[ int.Parse( (string)serStrings[i] ) ];
				if ( col != null )
					Add ( col );
			}
			serStrings.Clear();
			serStrings = null;
		}
		bool System.Web.UI.IStateManager.IsTrackingViewState
		{
			get
			{
				return _isTrackingViewState;
			}
		}



		void System.Web.UI.IStateManager.LoadViewState(object savedState)
		{
			if (savedState == null) return;
			ArrayList strings = (ArrayList)savedState;
			int len = strings.Count;
			// A non-empty saved list replaces the current contents, but the columns are only
			// re-added when RestoreFromStrings runs.
			if (len > 0)
				this.Clear();
			serStrings = strings;
		}


		void System.Web.UI.IStateManager.TrackViewState()
		{
            this._isTrackingViewState = true;
			// Tracking is passed on to each column held in the collection.
			foreach (UltraGridColumn col in base.InnerList)
			{
				((IStateManager)col).TrackViewState();
			} 
		}

		object System.Web.UI.IStateManager.SaveViewState()
		{
			// _saveAll is private and only set at its declaration, so this branch always runs.
			// Positions are written as strings: sorted columns Band.Columns[3] and Band.Columns[1]
			// give ["3", "1"], and an empty collection saves null.
			if (_saveAll) 
			{
				if (InnerList.Count == 0) return null;
				ArrayList strings = new ArrayList(base.Count);
				for (int i = 0; i < base.Count; i++) 
					strings.Add(Band.Columns.IndexOf(this[i]).ToString());

				if (strings.Count > 0) 
					return strings;

			}
			return null;
		}
	}
}
