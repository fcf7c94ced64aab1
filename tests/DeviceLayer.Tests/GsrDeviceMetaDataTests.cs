using System;
using System.Linq;
using TORLELIX.DeviceMetaData;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Module;
using TORLELIX.Utility;
using Xunit;

namespace DeviceLayer.Tests
{
    public class GsrDeviceMetaDataTests
    {
        private const string Catalog = "440C-CR30-22BBB";

        [Fact]
        public void ProfileManagerFindsTheRelayAndBuildsItsMetaDataForAFirmware()
        {
            var manager = new GSRDeviceProfileManager();
            var profile = manager.GetDeviceProfile(1, 0x23, 1);
            Assert.Equal(Catalog, profile.CatalogID);
            Assert.Equal(new[] { DeviceSlotType.Host, DeviceSlotType.Safety }, profile.Slots.Select(s => s.SlotType));
            Assert.Equal(new[] { "000100230010", "000100230009" }, manager.GetDependencyKeys(Catalog));

            var metaData = (GSRMetaData)manager.CreateMetaData(Catalog, "relay", new MajorMinorRevision(10, 0));
            Assert.Equal("TORLELIX.SLE.ViewModel.SafetyEditorVmV10", metaData.SLEViewModelClassName);
            Assert.Equal(24, metaData.SMFMaxInstanceCount);
            Assert.True(metaData.IsFeatureSupported(FeatureMatrix.EthernetFeature | FeatureMatrix.PasswordProtection));
            Assert.Equal(new[] { "000100010100" }, metaData.WorkingConfigObjIDs);
            Assert.Contains("<ClassCode>0x01</ClassCode>", metaData.GetConfigObjDefinition("00010001"));
        }

        [Fact]
        public void MinorRevisionFallsBackToItsMajorAndUnknownDevicesOrMajorsAreRefused()
        {
            var manager = new GSRDeviceProfileManager();
            // 9.3 is not listed: firmware 9.0 (no Ethernet) answers for it.
            Assert.False(manager.CreateMetaData(Catalog, "relay", new MajorMinorRevision(9, 3)).IsFeatureSupported(FeatureMatrix.EthernetFeature));
            Assert.Throws<NotSupportedException>(() => manager.CreateMetaData(Catalog, "relay", new MajorMinorRevision(8, 0)));
            Assert.Null(manager.GetDeviceProfile(1, 0x23, 2));
            Assert.Throws<Exception>(() => manager.CreateMetaData("440C-CR31", "relay", new MajorMinorRevision(10, 0)));
        }
    }
}
