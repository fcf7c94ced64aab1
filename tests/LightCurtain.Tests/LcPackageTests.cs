using System.Collections.Generic;
using System.IO;
using NORSAREX.Device.DataManager.LibraryFileStore;
using NORSAREX.Vsx;
using Xunit;

namespace LightCurtain.Tests
{
    [Collection("Light curtain")]
    public class LcPackageTests
    {
        // Opening a light-curtain project: the package reads the device list of the project's
        // library file, in the order it was saved, and then opens <name>.lcx for each name. Without
        // the light-curtain application (no catalog service here) it reads the file itself.
        [Fact]
        public void ProjectOpensWithTheDevicesItsLibraryFileLists()
        {
            string file = Path.Combine(Path.GetTempPath(), "LightCurtainTests", "Library.lc");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var store = LibraryFileStoreFactory.CreateStore(1, file);
            store.CCWVersion = "12.0";
            store.LcSWVersion = "1.0";
            store.DeviceNames = new List<string> { "Press1", "LightCurtain_2" };
            store.Write();

            Assert.Equal(new[] { "Press1", "LightCurtain_2" }, LcLibrary.GetSavedDevicesNames(file));
        }
    }
}
