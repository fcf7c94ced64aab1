using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using NORSAREX.Base;
using NORSAREX.Device.DataManager;
using NORSAREX.Device.Interfaces;
using Xunit;

namespace LightCurtain.Tests
{
    [Collection("Light curtain")]
    public class ProjectFileTests
    {
        private static string SavedDevice(string name)
        {
            var manager = LightCurtain.AddDevice(233);
            var device = manager.GetDeviceDataById(233);
            device.DeviceConfiguration.DeviceName = "Press1";
            device.DeviceConfiguration.GetConfigObject(ConfigObjectKeys.ConfigurationFile).SetValue(LightCurtain.Zone + "1UINT", "5");
            string file = Path.Combine(Path.GetTempPath(), "LightCurtainTests", name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            PersistenceOperater.Write(device, file);
            manager.Cleanup();
            return file;
        }

        [Fact]
        public void SavedConfigurationLoadsAgain()
        {
            var loaded = PersistenceOperater.Read(SavedDevice("Press1.lc"), 234);
            Assert.Equal("450L-E4FL0320YD", loaded.CatalogName);
            Assert.Equal("Press1", loaded.DeviceConfiguration.DeviceName);
            Assert.Equal("5", loaded.DeviceConfiguration.GetConfigObject(ConfigObjectKeys.ConfigurationFile).GetValue(LightCurtain.Zone + "1UINT"));
        }

        [Fact]
        public void ManifestNamingAMissingObjectIsRefused()
        {
            string file = SavedDevice("Broken.lc");
            using (var package = Package.Open(file, FileMode.Open, FileAccess.ReadWrite))
            {
                var part = package.GetPart(new Uri("/Manifest.xml", UriKind.Relative));
                var manifest = XDocument.Load(part.GetStream());
                var entry = new XElement(manifest.Descendants("ConfigObjectManifestEntry").First());
                entry.Element("ClassCode").Value = "940";
                manifest.Descendants("ConfigObjectManifestEntryList").Single().Add(entry);
                using (var stream = part.GetStream(FileMode.Create)) manifest.Save(stream);
            }
            var error = Assert.Throws<LcException>(() => PersistenceOperater.Read(file, 235));
            Assert.Contains("940", error.Message);
        }
    }
}
