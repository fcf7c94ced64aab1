using System;
using System.Linq;
using SELDALOR.CatalogService;
using TORLELIX.ServicesProvider;
using TORLELIX.Vsx;
using Xunit;

// The safety-relay tests share the services provider of the relay's parts (one per process).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DeviceLayer.Tests
{
    public class GsrPackageTests
    {
        // The IDE loads the package, which registers the relay's services; the catalog manager creates
        // the package's catalog service from its attribute: its one entry is the relay of the device
        // profiles, with the firmware revisions a project can take. With no relay in the project, the
        // firmware update finds no device to flash.
        [Fact]
        public void CatalogOffersTheRelayOfTheDeviceProfiles()
        {
            GsrServicesProvider.Instance.CleanUp();
            try
            {
                new GSRVsxPackage();
                var attribute = (CcwCatalogServiceAttribute)typeof(GSRVsxPackage).GetCustomAttributes(typeof(CcwCatalogServiceAttribute), false).Single();
                var catalog = (IDeviceCatalog3)Activator.CreateInstance(attribute.CcwCatalogType);

                var item = (IDeviceCatalogItem2)Assert.Single(catalog.GetCatalogItems());
                Assert.Equal("440C-CR30-22BBB", item.Name);
                Assert.Equal(new[] { new Version(10, 0), new Version(9, 0) }, item.SupportedProjectVersion);
                Assert.False(new FlashablePanel().Init(false));
            }
            finally
            {
                GsrServicesProvider.Instance.CleanUp();
            }
        }
    }
}
