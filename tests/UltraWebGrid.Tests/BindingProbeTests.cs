using Xunit;
namespace UltraWebGrid.Tests
{
	public class BindingProbeTests
	{
		[Fact]
		public void Probe() { PageHost.Get("BindingEmpty.aspx"); }
	}
}
