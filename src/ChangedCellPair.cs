namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Id double valued class that contains UltraGridCell and it's changed text.
	/// </summary>
	public class ChangedCellPair
	{
		/// <summary>
		/// Both fields stay null after the parameterless constructor. Nothing here checks that a
		/// cell is set, so callers must allow for a null Cell or ChangedValue.
		/// </summary>
		private UltraGridCell cell = null;
		private string changedValue = null;

		/// <summary>
		/// Initializes a new ChangedCellPair.
		/// </summary>
		public ChangedCellPair()
		{
		}

		/// <summary>
		/// Initializes a new ChangedCellPair.
		/// </summary>
		public ChangedCellPair( UltraGridCell cell, string changedValue )
		{
			this.cell = cell;
			this.changedValue = changedValue;
		}

		///<summary>
		/// Gets/sets cell.
		///</summary>
		public UltraGridCell Cell
		{
			get
			{ 
				return this.cell; 
			}
			set 
			{ 
				this.cell = value;
			}
		}
		
		///<summary>
		/// Gets/sets changed text for the cell.
		///</summary>
		public string ChangedValue
		{
			get
			{ 
				return changedValue; 
			}
			set 
			{ 
				changedValue = value;
			}
		}
	}
}
