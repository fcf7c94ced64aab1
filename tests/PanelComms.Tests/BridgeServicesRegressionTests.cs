using System;
using System.Collections.Generic;
using System.IO;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using JALROTIX.PVcBridgePackage.Services;
using MvDesigntimeLib;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The bridge services (189) over the designer runtime stand-in: an application's rights and the
    /// opening of an application by name.
    /// </summary>
    public class BridgeServicesRegressionTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BridgeServicesRegressionTests-" + Guid.NewGuid().ToString("N"));
        private readonly List<PVcBridgeServicesLocal> sessions = new List<PVcBridgeServicesLocal>();

        public BridgeServicesRegressionTests()
        {
            DesignerEngine.Instance.DataFolder = folder;
        }

        public void Dispose()
        {
            sessions.ForEach(s => s.Dispose());
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private PVcBridgeServices Start()
        {
            var local = new PVcBridgeServicesLocal();
            sessions.Add(local);
            Assert.True(((IPVcLocalServices)local).StartBridge());
            return new PVcBridgeServices(local);
        }

        private PVcBridgeServices NewApplication()
        {
            PVcBridgeServices services = Start();
            int appId;
            Assert.True(((IPVcApplicationManager)services).SetPlatformType("2711R-T7T_L"));
            Assert.True(((IPVcApplicationManager)services).CreateNewApplication(out appId));
            return services;
        }

        [Fact]
        public void RightsAreKeptAsTheyWereNamed()
        {
            var security = (IPVcSecurityManager)NewApplication();

            Assert.True(security.SetRightList(new List<string> { "Default", "Operator", "Maintenance" }));

            var rights = new List<string>();
            Assert.True(security.GetRightList(ref rights));
            Assert.Equal(new[] { "Default", "Operator", "Maintenance" }, rights);
        }

        [Fact]
        public void AnApplicationNamedByNoneOfTheSavedOnesDoesNotOpen()
        {
            Assert.True(((IPVcApplicationManager)NewApplication()).SaveApplication("Line1"));
            sessions[0].Dispose();
            sessions.Clear();

            var app = (IPVcApplicationManager)Start();
            int appId;
            Assert.True(app.OpenExistingApplication("Line1", out appId));

            Assert.False(app.OpenExistingApplication("Line2", out appId));
        }
    }
}
