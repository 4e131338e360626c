using System.Reflection;
using Infragistics.WebUI.Shared;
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
			Assert.True(((IUltraLicensedComponent)grid).License.IsTrial);
			FieldInfo trial = typeof(UltraGridLayout).GetField("trial", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.True((bool)trial.GetValue(grid.DisplayLayout));
		}
	}
}
