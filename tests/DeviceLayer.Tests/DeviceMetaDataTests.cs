using System.Linq;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.MetaData;
using NORSAREX.Device.Services;
using NORSAREX.ServiceProvider;
using Xunit;

namespace DeviceLayer.Tests
{
    public class DeviceMetaDataTests
    {
        private const string Catalog = "450L-E4FL0320YD";

        [Fact]
        public void MetaDataServiceAnswersConfigObjectKeysFromTheDeviceCollection()
        {
            // Registered as the host package does, then reached through DeviceServices.
            LcServicesProvider.Instance.AddServiceProvider<IDeviceMetaData>(new DeviceMetaData());
            IDeviceMetaData metaData = DeviceServices.DevicesMetaData;

            // 2.0 is not listed: the highest minor of major 2 (2.1) is used.
            var keys = metaData.MetaDataParser.GetConfigObjectKeys(Catalog, 1, new MajorMinorRevision("2.0"));
            Assert.Equal(new[] { "00010001", "033A0001", "03AA0001", "00370100", "00370101" }, keys);
            Assert.Equal(ConfigObjectKeys.LightCurtainObj, metaData.GetConfigId(Catalog, 1, "1.1", "03AA"));
        }

        [Fact]
        public void UnsupportedMajorRevisionAndUnknownDeviceAreRefused()
        {
            var parser = new DeviceMetaDataParser();
            Assert.Throws<LcException>(() => parser.GetConfigObjectKeys(Catalog, 1, new MajorMinorRevision("3.0")));
            Assert.Throws<LcException>(() => parser.GetDependencyKeys(Catalog, 2));
            Assert.Empty(parser.GetSupportedFirmwares("unknown", 1));
        }

        [Fact]
        public void DependencyKeysAreVendorTypeProductAndMajorInHexHighestFirst()
        {
            var parser = new DeviceMetaDataParser();
            Assert.Equal(new[] { "00010064000102", "00010064000101" }, parser.GetDependencyKeys(Catalog, 1));
        }
    }
}
