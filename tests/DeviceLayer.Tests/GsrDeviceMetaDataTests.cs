using System;
using System.Linq;
using TORLELIX.DeviceMetaData;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
using Xunit;

namespace DeviceLayer.Tests
{
    // GSRMetaData's constructor reads the product version from the IDE shell's registry root, which
    // needs WPF (not under Mono): the tests read what its Initialize reads, through the profile's parser.
    public class GsrDeviceMetaDataTests
    {
        private const string Catalog = "440C-CR30-22BBB";

        [Fact]
        public void ProfileManagerFindsTheRelayAndItsProfileAnswersPerFirmware()
        {
            var manager = new GSRDeviceProfileManager();
            Assert.Equal(Catalog, manager.GetSupportedDevices().Single().CatalogID);
            var profile = (DeviceProfile)manager.GetDeviceProfile(1, 0x23, 1);
            Assert.Same(profile, manager.GetDeviceProfile(Catalog));
            Assert.Equal("Host Safety", string.Join(" ", profile.Slots.Select(s => s.SlotType)));
            Assert.Equal(new[] { "0001002300010A", "00010023000109" }, manager.GetDependencyKeys(Catalog));

            var parser = profile.DevProfileParser;
            var v10 = new MajorMinorRevision(10, 0);
            Assert.Equal("TORLELIX.SLE.ViewModel.SafetyEditorVmV10", parser.GetSLEViewModelClass(v10));
            Assert.Equal(24, parser.GetSMFMaxInstanceCount(v10));
            Assert.Equal(new[] { "000100010100" }, parser.GetWorkingConfigObjectKeys(v10));
            Assert.Contains("<ClassCode>0x01</ClassCode>", GSRDefinitionRes._000100010100);
        }

        [Fact]
        public void MinorRevisionFallsBackToItsMajorAndUnknownDevicesOrMajorsAreRefused()
        {
            var manager = new GSRDeviceProfileManager();
            var parser = ((DeviceProfile)manager.GetDeviceProfile(Catalog)).DevProfileParser;
            // 9.3 is not listed: firmware 9.0 (no Ethernet) answers for it.
            Assert.Equal(FeatureMatrix.PasswordProtection | FeatureMatrix.FunctionBlockRename, parser.GetSupportedFeatures(new MajorMinorRevision(9, 3)));
            Assert.Throws<NotSupportedException>(() => parser.GetConfigStructs(new MajorMinorRevision(8, 0)));
            Assert.Null(manager.GetDeviceProfile(1, 0x23, 2));
            Assert.Throws<Exception>(() => manager.CreateMetaData("440C-CR31", "relay", new MajorMinorRevision(10, 0)));
        }
    }
}
