/*
 * Typed collection of StateChange objects built on CollectionBase.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
    using System.ComponentModel;
    using System.Collections;

	/// <summary>
	/// A collection of StateChange objects.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	[Browsable(false)]
	public class StateChanges : CollectionBase
    {
		#region Indexer

		/// <summary>
		/// Indexer
		/// </summary>
        public StateChange this[int index] { 
			get{ 
				// Out-of-range indexes return null instead of throwing.
				if ( index >= this.Count || index < 0 ) return null;
				return (StateChange)this.List[index]; 
			} 
		}

		#endregion // Indexer
    }
}
