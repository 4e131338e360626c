namespace Infragistics.WebUI.UltraWebGrid 
{
	using Infragistics.WebUI.Shared;

	/// <summary>
	/// Later members take 1 to 4 in order; reordering changes their numeric values.
	/// </summary>
	public enum StyleContext
	{
		/// <summary>
		/// Zero, so an unset StyleContext field or default(StyleContext) is Default.
		/// </summary>
		Default = 0,

		/// <summary>
		/// Style proprties will be retrived from/set to grid or band levels
		/// </summary>
		Layout,

		/// <summary>
		/// Style proprties will be retrived from/set to cell levels and further scaled down to row and column level per property level
		/// </summary>
		Data,

		/// <summary>
		/// Style proprties will be retrived from/set to header levels and further scaled down to column level per property level
		/// </summary>
		Header,

		/// <summary>
		/// Same as Data but for footer
		/// </summary>
		Footer,
	}
}
