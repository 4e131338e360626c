namespace Infragistics.WebUI.UltraWebGrid
{
	public partial class UltraWebGrid
	{
		/// <summary>
		/// Operations recorded in the change triplets of the grid's collections.
		/// </summary>
		public enum GridOperations
		{
			/// <summary>An item was added or inserted.</summary>
			ADD = 0,
			/// <summary>An item was deleted.</summary>
			DELETE = 1
		}
	}
}
