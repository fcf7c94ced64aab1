using CefSharp.WinForms;
using TorvaZa.TrendingPackage;
using Xunit;

namespace Trending.Tests
{
    /// <summary>
    /// The events the trend window sends its page as scripts, as TrendWindow sends them on the
    /// device monitor's events.
    /// </summary>
    public class TrendingPackageRegressionTests
    {
        [Fact]
        public void DeviceAddedWhileItsConnectionIsUnknown_SendsNullForTheFlag()
        {
            var frame = (ChromiumWebBrowser.Frame)new ChromiumWebBrowser("").GetMainFrame();

            frame.DispatchDeviceAdded("device1", null);

            Assert.Contains("{detail:{deviceId: \"device1\", isConnected: null }", frame.Scripts[0]);
        }
    }
}
