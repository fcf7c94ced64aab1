using System;
using System.Collections;
using System.IO;
using System.IO.Packaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using NORSAREX.Device.DataManager;
using NORSAREX.Device.DataManager.ProjectFileStore;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using Xunit;

namespace LightCurtain.Tests
{
    /// <summary>
    /// A project file's config object parts are read back only as the SerializerHelper that the
    /// project's save writes there.
    /// </summary>
    [Collection("Light curtain")]
    public class ProjectFileTypeTests
    {
        /// <summary>The helper that the save writes, with one more value of a type the save never stores.</summary>
        [Serializable]
        private sealed class HelperWithForeignValue : ISerializable
        {
            private readonly SerializerHelper helper_;

            public HelperWithForeignValue(SerializerHelper helper)
            {
                helper_ = helper;
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                helper_.GetObjectData(info, context);
                info.SetType(typeof(SerializerHelper));
                info.AddValue("Extra", new Hashtable());
            }
        }

        [Fact]
        public void ConfigObjectPartHoldingAForeignTypeIsRefused()
        {
            var manager = LightCurtain.AddDevice(236);
            var device = manager.GetDeviceDataById(236);
            device.DeviceConfiguration.DeviceName = "Press2";
            string file = Path.Combine(Path.GetTempPath(), "LightCurtainTests", "Foreign.lc");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            PersistenceOperater.Write(device, file);

            IConfigObject configFile = device.DeviceConfiguration.GetConfigObject(ConfigObjectKeys.ConfigurationFile);
            var helper = new SerializerHelper(configFile, device.CatalogName, device.ProductCode, device.FirmwareRevision);
            manager.Cleanup();
            using (var package = Package.Open(file, FileMode.Open, FileAccess.ReadWrite))
            using (var stream = package.GetPart(new ConfigObjectManifestEntry(configFile).Uri).GetStream(FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, new HelperWithForeignValue(helper));
            }

            Assert.Throws<SerializationException>(() => PersistenceOperater.Read(file, 237));
        }
    }
}
