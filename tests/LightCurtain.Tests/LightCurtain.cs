using System;
using System.Globalization;
using System.IO;
using NORSAREX.Base;
using NORSAREX.CIPFactory;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.DataManager;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.Device.MetaData;
using NORSAREX.Device.Services;
using NORSAREX.ServiceProvider;
using NORSAREX.Utilities;
using RSLinx;

namespace LightCurtain.Tests
{
    /// <summary>
    /// The light-curtain services as the package registers them, a device added to the data
    /// manager, and the stand-in device on the RSLinx driver. The device window's view is WPF
    /// (no WPF in Mono), so the data manager here leaves it out.
    /// </summary>
    internal static class LightCurtain
    {
        public const string Catalog = "450L-E4FL0320YD";
        public const string Path = "PC!AB_ETHIP-1\\10.0.0.7";
        public const string Zone = "00370100/Configuration/ARRAY/0STRUCT/25ARRAY/0STRUCT/";

        private sealed class DataManager : DevicesDataManager
        {
            protected override IDeviceData CreateDeviceData(int windowId, string catalog, ushort productCode, MajorMinorRevision firmware)
            {
                var data = new Data(windowId, catalog, productCode, firmware);
                data.InitDataModel(false);
                return data;
            }
        }

        private sealed class Data : DeviceData
        {
            public Data(int windowId, string catalog, ushort productCode, MajorMinorRevision firmware) : base(windowId, catalog, productCode, firmware) { }

            protected override IDeviceDetailsCtrl CreateDetailsCtrl(int windowId)
            {
                return null;
            }
        }

        /// <summary>Fresh services with one device of the catalog, firmware 2.1, under the window id.</summary>
        public static IDevicesDataManager AddDevice(int windowId)
        {
            var services = LcServicesProvider.Instance;
            services.RemoveServiceProvider<IDeviceMetaData>();
            services.AddServiceProvider<IDeviceMetaData>(new DeviceMetaData());
            var old = services.GetServiceProvider<IDevicesDataManager>();
            if (old != null) old.Cleanup();
            services.RemoveServiceProvider<IDevicesDataManager>();
            services.AddServiceProvider<IDevicesDataManager>(new DataManager());
            DeviceServices.DevicesDataMgr.OnDeviceAdded(windowId, Catalog, 1, new MajorMinorRevision("2.1"));
            return DeviceServices.DevicesDataMgr;
        }

        /// <summary>The stand-in device at Path: its identity, USB and light curtain objects, and its two files sealed with their CRCs.</summary>
        public static RSLinxDevice StandInDevice()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            string config = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Fenlevio", "IDF", "Config4", "CommConfig.xml");
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(config));
            File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommConfig.xml"), config, true);
            CCWUtilities.IsRsLinxClassic = true;
            RSLinxServer.Reset();
            var device = RSLinxServer.AddDriver("AB_ETHIP-1", RSLinxServer.EtherNetIPBus).AddDevice("10.0.0.7",
                new RSLinxDevice { Name = Catalog, VendorId = 1, DeviceType = 0x64, ProductCode = 1, MajorRevision = 2, MinorRevision = 1 });

            var identity = (ICIPObject)ConfigObjectFactory.CreateConfigObject("00010001");
            foreach (var id in new[] { 15, 16 }) device.SetAttribute(1, 1, (uint)id, identity.GetInstanceAttribute(id).GetBuffer());
            foreach (var key in new[] { "033A0001", "03AA0001" })
            {
                var cipObject = (ICIPObject)ConfigObjectFactory.CreateConfigObject(key);
                if (key == "03AA0001") cipObject.SetValue(LcObjectFullNames.SystemStatus, "3");
                foreach (var a in cipObject.InstanceAttributesList) device.SetAttribute(cipObject.ClassCode, 1, (uint)a.Id, a.GetBuffer());
            }

            var configuration = ConfigObjectFactory.CreateConfigObject("00370100");
            configuration.SetValue(Zone + "0BYTE", "3");
            configuration.SetValue(Zone + "1UINT", "5");
            configuration.SetValue(Zone + "2UINT", "8");
            device.SetFile(0x100, Seal(configuration, ConfigurationFileFullNames.ConfigurationChecksum, 4));
            device.SetFile(0x101, Seal(ConfigObjectFactory.CreateConfigObject("00370101"), SystemInfoFullNames.SystemInfomationChecksum, 1));
            return device;
        }

        /// <summary>Sets each checksum to the CRC of what it covers, as the device keeps it.</summary>
        public static byte[] Seal(IConfigObject file, string checksum, int count)
        {
            for (int i = 0; i < count; i++)
            {
                var crc = file.GetCIPDataType(string.Format(CultureInfo.InvariantCulture, checksum, i));
                crc.Value = CipCrc.Calculate(ConfigObjectBase.CoveredBytes(crc)).ToString(CultureInfo.InvariantCulture);
            }
            return file.ToPacket();
        }
    }
}
