using System.Reflection;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;

namespace UltraWebGrid.Tests
{
	public class LicenceTests
	{
		[Fact]
		public void NewGridHoldsATrialLicenceAndItsLayoutKeepsTheTrialNotice()
		{
			Infragistics.WebUI.UltraWebGrid.UltraWebGrid grid = new Infragistics.WebUI.UltraWebGrid.UltraWebGrid("G");
			FieldInfo trial = typeof(UltraGridLayout).GetField("trial", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.True((bool)trial.GetValue(grid.DisplayLayout));
			// a layout assigned after Init keeps the notice too
			Infragistics.WebUI.UltraWebGrid.UltraWebGrid other = new Infragistics.WebUI.UltraWebGrid.UltraWebGrid();
			other.DisplayLayout = grid.DisplayLayout.Clone();
			Assert.True((bool)trial.GetValue(other.DisplayLayout));
		}
	}
}
