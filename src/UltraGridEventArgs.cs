using System;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Base class of the event arguments of the grid's server events.
	/// </summary>
	public class UltraGridEventArgs : EventArgs
	{
		private bool cancel = false;

		/// <summary>
		/// Initializes a new <see cref="UltraGridEventArgs"/> instance.
		/// </summary>
		public UltraGridEventArgs()
		{
		}

		/// <summary>
		/// Determines if the operation should be cancelled or performed.
		/// </summary>
		public virtual bool Cancel
		{
			get
			{
				return this.cancel;
			}
			set
			{
				this.cancel = value;
			}
		}
	}
}
