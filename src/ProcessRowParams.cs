namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// This is a parameter class which gives users more control when they use the ProcessRow event.
	/// </summary>

	public class ProcessRowParams
	{
		/// <summary>
		/// If set to true, this will skip the processing of all of this row's children.
		/// </summary>
		public bool SkipDescendants;
		/// <summary>
		/// If set to true, this will skip the processing of this row's siblings.
		/// </summary>
		public bool SkipSiblings;
		/// <summary>
		/// If set to true, this will terminate the export process at this row.
		/// </summary>
		public bool TerminateExport;
		
		/// <summary>
		/// Clears all three flags, so a reused instance starts a row with nothing skipped and the
		/// export not terminated.
		/// </summary>
		internal void Reset()
		{
			this.SkipDescendants = false;
			this.SkipSiblings = false;
			this.TerminateExport = false;
		}
	}
}
