using System;
using System.Reflection;
using System.Windows.Forms;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcPrjOrgPackage;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcSettingsPackage.Communication;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The communication editor of the settings package (030) starting a driver from its template.
    /// </summary>
    public class PVcSettingsPackageRegressionTests
    {
        [Theory]
        [InlineData("allenbradley_dh485")]
        [InlineData("modbus_ethernet")]
        public void ADriverTemplateHoldsItsOneController(string driverKey)
        {
            CommsConfigWriter.ResetComms();
            try
            {
                CommsConfigWriter.InitializeCommsConfig(driverKey);

                Assert.Equal(1, CommsConfigReader.GetDevicesNum());
                Assert.Contains("\"PLC-1\"", CommsConfigReader.GetJsonStrOfDeviceByIndex(0));
            }
            finally
            {
                CommsConfigWriter.ResetComms();
            }
        }

        /// <summary>The project organizer's tree reports a screen rename left with Escape as a null label.</summary>
        [Fact]
        public void AScreenRenameLeftWithoutAChangeRenamesNothing()
        {
            IServiceProvider bridge = new JALROTIX.PVcBridgePackage.PVcBridgePackagePackage();
            PanelShell.Instance.Set(typeof(SPVcBridgeServices), bridge.GetService(typeof(SPVcBridgeServices)));
            PanelShell.Instance.Set(typeof(SPVcGlobalDataService), bridge.GetService(typeof(SPVcGlobalDataService)));
            var runtime = (IPVcLocalServices)bridge.GetService(typeof(SPVcBridgeServicesLocal));
            Assert.True(runtime.StartBridge());
            IServiceProvider package = new PVcPrjOrgPackagePackage();
            PanelShell.Instance.Set(typeof(SPVcPrjOrgService), package.GetService(typeof(SPVcPrjOrgService)));
            try
            {
                var organizer = new ProjectOrganizer(null);
                var tree = (ProjectOrganizerTree)typeof(ProjectOrganizer).GetField("m_PrjOrgTree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(organizer);
                var screen = new TreeNode("1 - Main") { Name = "Screen", Tag = new ScreenInfo { ScreenNum = 1, Name = "Main" } };
                tree.Nodes.Add(screen);
                tree.SelectedNode = screen;

                typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new NodeLabelEditEventArgs(screen) });

                Assert.Equal("1 - Main", screen.Text);
            }
            finally
            {
                PanelShell.Instance.Set(typeof(SPVcPrjOrgService), null);
                PanelShell.Instance.Set(typeof(SPVcGlobalDataService), null);
                PanelShell.Instance.Set(typeof(SPVcBridgeServices), null);
                ((IDisposable)runtime).Dispose();
            }
        }
    }
}
