using System;
using System.Collections;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using TORLELIX.DeviceDataManager;
using TORLELIX.DeviceMetaData;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using Xunit;

namespace DeviceLayer.Tests
{
    /// <summary>
    /// A saved relay project's config objects read back through the project store, and a part that
    /// holds a type the save never writes is refused.
    /// </summary>
    public class GsrProjectFileTypeTests
    {
        private const string VendorId = "000100010100/VendorID/UINT";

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

        // The relay added as the GSR package adds it (see ModuleExtensionTests: the meta data is
        // made without the IDE shell's registry, which needs WPF).
        private static GSRDeviceDataManager AddRelay()
        {
            GsrServicesProvider.Instance.CleanUp();
            var metaData = (GSRMetaData)FormatterServices.GetUninitializedObject(typeof(GSRMetaData));
            typeof(GSRMetaData).GetProperty("DeviceProfile", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(metaData, new GSRDeviceProfileManager().GetDeviceProfile("440C-CR30-22BBB"));
            typeof(GSRMetaData).GetProperty("GsrFWRevision").SetValue(metaData, new MajorMinorRevision(10, 0));
            // What the constructor sets from the shell's product version and the software version.
            typeof(GSRMetaData).GetProperty("CCWRevision").SetValue(metaData, new MajorMinorRevision(12, 0));
            typeof(GSRMetaData).GetProperty("GsrSWRevision").SetValue(metaData, SoftwareConfig.SoftwareVersion);
            metaData.Initialize();

            var dataManager = new GSRDeviceDataManager();
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IDeviceDataManager), dataManager);
            typeof(GSRDeviceDataManager).GetMethod("CreateDevice", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IDeviceMetaData) }, null)
                .Invoke(dataManager, new object[] { metaData });
            return dataManager;
        }

        [Fact]
        public void SavedConfigObjectsReadBackAndAPartHoldingAForeignTypeIsRefused()
        {
            var manager = AddRelay();
            string file = Path.Combine(Path.GetTempPath(), "GsrProject319.gsr");
            manager.ActiveDeviceConfiguration.DeviceConfig.First(o => o.ClassCode == 1).GetCIPDataType(VendorId).Value = "7";
            // The store's writes of GSRDeviceDataManager.Write(fileName); its sync of the
            // verification file's CRCs needs profile entries that the relay's profile here lacks.
            using (IObjectStore store = ObjectStore.Open(file, true))
            {
                store.Write(manager.ActiveDeviceMetaData);
                store.Write(manager.ActiveDeviceId, manager.ActiveDeviceConfiguration);
            }

            // Reading the project puts the saved value back into the device's identity object.
            IConfigObject saved = manager.ActiveDeviceConfiguration.DeviceConfig.First(o => o.ClassCode == 1);
            saved.GetCIPDataType(VendorId).Value = "9";
            using (IObjectStore store = ObjectStore.Open(file))
            {
                store.ReadConfiselmeBex(manager.ActiveDeviceId);
            }
            Assert.Equal("7", saved.GetCIPDataType(VendorId).Value);

            using (var package = Package.Open(file, FileMode.Open, FileAccess.ReadWrite))
            using (var stream = package.GetPart(new ConfigObjectManifestEntry(manager.ActiveDeviceId, saved).URI).GetStream(FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, new HelperWithForeignValue(new SerializerHelper(saved)));
            }
            using (IObjectStore store = ObjectStore.Open(file))
            {
                Assert.Throws<SerializationException>(() => store.ReadConfiselmeBex(manager.ActiveDeviceId));
            }
        }
    }
}
