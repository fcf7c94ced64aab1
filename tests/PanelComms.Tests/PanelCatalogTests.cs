using System;
using System.Linq;
using ControllerStandIn;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using SELDALOR.CatalogService;
using SELDALOR.PVC.vsx;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The panel catalog (114) as the workbench's catalog manager makes it, with the bridge and
    /// project organizer packages offering their services: a device found on the network is a
    /// panel project only when its identity (read over CIP) is a terminal that can upload.
    /// </summary>
    public class PanelCatalogTests : IDisposable
    {
        private readonly IPVcLocalServices runtime;

        public PanelCatalogTests()
        {
            IServiceProvider bridge = new JALROTIX.PVcBridgePackage.PVcBridgePackagePackage();
            PanelShell.Instance.Set(typeof(SPVcBridgeServices), bridge.GetService(typeof(SPVcBridgeServices)));
            PanelShell.Instance.Set(typeof(SPVcGlobalDataService), bridge.GetService(typeof(SPVcGlobalDataService)));
            runtime = (IPVcLocalServices)bridge.GetService(typeof(SPVcBridgeServicesLocal));
            Assert.True(runtime.StartBridge());
            IServiceProvider organizer = new JALROTIX.PVcPrjOrgPackage.PVcPrjOrgPackagePackage();
            PanelShell.Instance.Set(typeof(SPVcPrjOrgService), organizer.GetService(typeof(SPVcPrjOrgService)));
        }

        public void Dispose()
        {
            ((IDisposable)runtime).Dispose();
            foreach (Type service in new[] { typeof(SPVcBridgeServices), typeof(SPVcGlobalDataService), typeof(SPVcPrjOrgService) })
            {
                PanelShell.Instance.Set(service, null);
            }
        }

        private static bool Offered(IDeviceCatalog catalog, string path)
        {
            var comm = new StandInConnection();
            comm.Open(path);
            return catalog.CanCreateFromCommResponse(comm);
        }

        [Fact]
        public void OnlyATerminalThatCanUploadIsOfferedAsAPanelProject()
        {
            var registration = typeof(PvcVsxPackage).GetCustomAttributes(typeof(CcwCatalogServiceAttribute), false).Cast<CcwCatalogServiceAttribute>().Single();
            var catalog = (IDeviceCatalog)Activator.CreateInstance(registration.CcwCatalogType);

            Assert.True(Offered(catalog, @"AB_ETHIP-1\127.0.0.2"));
            Assert.False(Offered(catalog, @"AB_ETHIP-1\127.0.0.1"));
            Assert.False(Offered(catalog, @"AB_ETHIP-1\127.0.0.9"));
        }
    }
}
