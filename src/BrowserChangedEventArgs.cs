/*
 * Carries the browser level before and after a change; both values are set once in the constructor
 * and are read-only afterwards.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Summary description for BrowserChangedEventArgs.
	/// </summary>
	internal class BrowserChangedEventArgs
	{
		private BrowserLevel _old;
		private BrowserLevel _new;
		public BrowserLevel OldLevel{ get{ return _old;} }
		public BrowserLevel NewLevel{ get{ return _new;} }
		
		public BrowserChangedEventArgs(BrowserLevel oldLvl, BrowserLevel newLvl)
		{
			_old = oldLvl;
			_new = newLvl;
		}
	}
}
