using System.IO;
using TORLELIX.DeviceConfiguration;
using TORLELIX.DeviceDataManager;
using TORLELIX.DeviceMetaData;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
using Xunit;

namespace DeviceLayer.Tests
{
    // Creating a device builds 337's GSRMetaData, whose constructor reads the IDE shell's registry
    // (WPF, not under Mono): the tests run the parts of 319 that take no meta data.
    public class GsrDeviceDataManagerTests
    {
        private const string VendorId = "000100010100/VendorID/UINT";

        [Fact]
        public void DeviceObjectFromItsDefinitionIsSavedToASessionFileAndReadBack()
        {
            var manager = new GSRDeviceDataManager();
            var identity = manager.CreateCIPObj(GSRDefinitionRes._000100010100);
            Assert.Equal(1, identity.ClassCode);
            Assert.Equal("1", identity.GetCIPDataType(VendorId).RealValue.ToString());

            var file = Path.Combine(Path.GetTempPath(), "GsrSession319.xml");
            identity.GetCIPDataType(VendorId).Value = "7";
            var config = new GSRDeviceConfiguration(null, null);
            config.AddCIPObj(identity);
            new SessionFileStore(new DeviceConfigXmlPersist(file, true)).Write(new MajorMinorRevision(10, 0), config);

            var read = manager.CreateCIPObj(GSRDefinitionRes._000100010100);
            Assert.True(manager.ReadFromSessionFile(file, 1, 1, read));
            Assert.Equal("7", read.GetCIPDataType(VendorId).RealValue.ToString());
            // A session file of a newer firmware than the device's is refused.
            Assert.False(manager.ReadFromSessionFile(file, new MajorMinorRevision(9, 0), config));
            Assert.True(manager.ReadFromSessionFile(file, new MajorMinorRevision(10, 0), config));
        }
    }
}
