using Infragistics.WebUI.Shared;
using System.Web;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Provides data for the <see cref="UltraWebGrid.SortColumn"/> event.
	/// </summary>
	public class SortColumnEventArgs : UltraGridEventArgs
	{
		/// <summary>
		/// Both constructors overwrite band and column numbers, so -1 is only an initial value.
		/// </summary>
		private int bandNo			= -1;
		private int columnNo		= -1;
		private bool shiftKey		= false;

		/// <summary>
		/// ShiftKey stays false here, so the sort is not marked as secondary.
		/// </summary>
		internal SortColumnEventArgs(int bandNo, int columnNo)
		{
			this.bandNo		= bandNo;
			this.columnNo	= columnNo;
		}

		internal SortColumnEventArgs(int bandNo, int columnNo, bool shiftKey)
		{
			this.bandNo		= bandNo;
			this.columnNo	= columnNo;
			this.shiftKey	= shiftKey;
		}

		/// <summary>
		/// The new Band to Sort By
		/// </summary>
		public int BandNo
		{
			get
			{ 
				return bandNo; 
			}
			// Handlers may change the band and column numbers to redirect the sort.
			set
			{
				bandNo = value;
			}
		}

		/// <summary>
		/// The New Column to Sort By
		/// </summary>
		public int ColumnNo
		{
			get
			{ 
				return columnNo; 
			}
			set
			{ 
				columnNo = value;
			}
		}

		/// <summary>
		/// Indicates if the sort is earmarked as a secondary sort.
		/// </summary>
		public bool ShiftKey
		{
			get
			{ 
				return shiftKey; 
			}
			set
			{
				shiftKey = value;
			}
		}
	}
}
