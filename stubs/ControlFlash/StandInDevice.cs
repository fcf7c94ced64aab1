// Stand-in for the ControlFlash tool's device, device identity and electronic key objects: a
// device of the RSLinx Classic stand-in's tree, found by its path (computer!driver\address).
using System;
using System.Linq;
using CONTROLFLASHLib;
using RSLinx;

namespace ControlFlashStandIn
{
    public class StandInDevice : IDevice4
    {
        private RSLinxDevice device_;

        public StandInDevice(string driverShortName)
        {
            DriverShortName = driverShortName;
        }

        public string DriverShortName { get; private set; }

        public string Route { get; set; }

        public int NetworkLatency { get; set; }

        public object DeviceId { get; private set; }

        /// <summary>
        /// Reads the identity of the device at the path; false when the path names no device.
        /// </summary>
        public bool LoadDeviceId(string route)
        {
            string path = route.Substring(route.IndexOf('!') + 1);
            int slash = path.IndexOf('\\');
            RSLinxDriver driver = slash < 0 ? null : RSLinxServer.Drivers.FirstOrDefault(d => string.Equals(d.Name, path.Substring(0, slash), StringComparison.OrdinalIgnoreCase));
            RSLinxDevice device;
            if (driver == null || !driver.Devices.TryGetValue(path.Substring(slash + 1).Trim('\\'), out device))
            {
                return false;
            }
            device_ = device;
            Route = route;
            DeviceId = new StandInDeviceId(device);
            return true;
        }

        internal bool Flash(byte major, byte minor)
        {
            if (device_ == null || !RSLinxServer.Drivers.Any(d => d.Devices.Values.Contains(device_)))
            {
                return false;
            }
            device_.MajorRevision = major;
            device_.MinorRevision = minor;
            DeviceId = new StandInDeviceId(device_);
            return true;
        }

        public IDriverInterface2 DriverInterface { get { throw new NotSupportedException(); } }
        public bool LoadRoute(string CatalogName) { throw new NotSupportedException(); }
        public uint ValidateStatusReg { get { throw new NotSupportedException(); } }
        public string MoreInfoList { get { throw new NotSupportedException(); } }
        public int MoreInfoListLen { get { throw new NotSupportedException(); } }
        public IntPtr DeviceInfoList { get { throw new NotSupportedException(); } }
        public int DeviceInfoListLen { get { throw new NotSupportedException(); } }
        public byte ShowManualPaths { get { throw new NotSupportedException(); } }
        public int AddressPathListLength { set { throw new NotSupportedException(); } }
        public void set_AddressPath(ref string value) { throw new NotSupportedException(); }
        public int DisableSubminor { set { throw new NotSupportedException(); } }
        public bool LoadDeviceId2(ref HandleTypeStruct2 phtsHandle, string Route) { throw new NotSupportedException(); }
        public bool LoadDeviceId3(ref HandleTypeStruct2 phtsHandle, string Route, string sScope, out bool SAIDnoMatch) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// The identity read from the device: serial number, product name and electronic key.
    /// </summary>
    public class StandInDeviceId : IDeviceId, IElectronicKey2
    {
        public StandInDeviceId(RSLinxDevice device)
        {
            SerialNumber = device.SerialNumber.ToString("X8");
            ProductName = device.Name;
            VendorID = (short)device.VendorId;
            ProductType = (short)device.DeviceType;
            ProductCode = (short)device.ProductCode;
            MajorRevision = device.MajorRevision;
            MinorRevision = device.MinorRevision;
        }

        public object ElectronicKey { get { return this; } }
        public string SerialNumber { get; private set; }
        public string ProductName { get; private set; }
        public short VendorID { get; set; }
        public short ProductType { get; set; }
        public short ProductCode { get; set; }
        public byte MajorRevision { get; set; }
        public byte MinorRevision { get; set; }
        public bool HWIdentityExists { get; set; }
        public byte HWIdentityMajorRevision { get; set; }
        public byte HWIdentityMinorRevision { get; set; }
    }
}
