using Xunit;
using ZalveLia.Acf.VsxBase.Utility;

namespace VsxBase.Tests
{
    public class BreakpointTests
    {
        [Fact]
        public void OnlyAddressNamesAreTakenForBreakpointAddresses()
        {
            Assert.True(Breakpoint.IsVsBreakpointAddress("0x0000002A"));
            Assert.False(Breakpoint.IsVsBreakpointAddress("Main.st, line 3 character 7"));
            Assert.False(Breakpoint.IsVsBreakpointAddress("0x2A"));
            Assert.False(Breakpoint.IsVsBreakpointAddress(null));
        }
    }
}
