namespace Infragistics.WebUI.UltraWebGrid
{
    using System;
    using System.Collections;

	/// <summary>
	/// Enumerates invalid cells that were cached with InvalidChangedCellPairs property of the grid.
	/// </summary>
	public class InvalidCellsEnumerator: IEnumerator
	{
		private ChangedCellPair chCellPair = null;
		private UltraWebGrid grid = null;

		/// <summary>
		/// Initializes a new InvalidCellsEnumerator
		/// </summary>
		public InvalidCellsEnumerator( UltraWebGrid grid )
		{
			this.grid = grid;
		}

		/// <summary>
		/// Moves to the next cached invalid cell.
		/// </summary>
		public bool MoveNext()
		{
			if ( chCellPair == null )
			{
				// An empty list ends enumeration at once, and Current stays null.
				if ( grid.invalidChangedCellPairs.Count == 0 )
					return false;
				chCellPair = (ChangedCellPair)grid.invalidChangedCellPairs[0];
			}
			else
			{
				// The position is found on every call by searching the list for the current pair
				// by reference, so each step may scan the whole list.
				for ( int i = 0; i < grid.invalidChangedCellPairs.Count; i++ )
				{
					if ( grid.invalidChangedCellPairs[i] == chCellPair )
					{
					    if ( i < grid.invalidChangedCellPairs.Count - 1 )
						    chCellPair = (ChangedCellPair)grid.invalidChangedCellPairs[i + 1];
						else
						{
							// The current pair is cleared at the end, so a further MoveNext starts
							// again from the first cached pair.
							chCellPair = null;
							return false;
						}
						break;
					}
				}
			}
			return true;
		}
		
		///<summary>
		/// Gets the current item.
		///</summary>
		Object IEnumerator.Current
		{
			get
			{
				return this.chCellPair;
			}
		}
		
		///<summary>
		/// Gets the current item.
		///</summary>
		public ChangedCellPair Current
		{
			get
			{
				return this.chCellPair;
			}
		}
			
		///<summary>
		/// Resets the enumerator to initial position.
		///</summary>
		public void Reset()
		{
			this.chCellPair = null;
		}
	}
}
