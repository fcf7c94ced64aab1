/*
 * Describes one device during a port rearrangement: the port and ID it started with, and the port
 * and ID it ends with. A null original port marks an added device and a null new port a deleted
 * one. The flags at the end are derived by comparing the two sides. Each constructor also resolves
 * the device's driver code and preferred default port from module data or the object catalog.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using System.Diagnostics;

namespace LORLEVEX.Model.DPI.Node
{
    [DebuggerDisplay("To: {NewPort} - {NewId}")]
    internal class PortInfo
    {
        public byte? OriginalPort { get; private set; }

        public DpiId OriginalId { get; private set; }

        public byte? NewPort { get; private set; }

        public DpiId NewId { get; private set; }

        public ushort? DriverCode { get; private set; }

        public byte? PreferredDefaultPort { get; private set; }

        private PortInfo() { }

        /// <summary>
        /// Starts unchanged. Drivers are resolved from the first non-null ID that GetIdsFromDpiId
        /// returns for this ID and the primary module ID; if it returns null, both stay null.
        /// </summary>
        public PortInfo(byte? port, DpiId originalID, DpiId primaryModuleId)
        {
            OriginalPort = port;
            NewPort = port;
            OriginalId = originalID;
            NewId = OriginalId;
            var ids = OriginalId.GetIdsFromDpiId(primaryModuleId);
            if (ids.IsNotNull())
            {
                DpiId dpiId = ids.Item1 ?? ids.Item2;
                DriverCode = GetSiDriverCode(dpiId);
                PreferredDefaultPort = GetPreferredDefaultPort(dpiId);
            }
        }

        /// <summary>
        /// Unlike the ID constructor, drivers are resolved from the target ID, because this object
        /// describes the device after the change.
        /// </summary>
        public PortInfo(PortChange portChange, DpiId primaryModuleId)
        {
            OriginalPort = portChange.OriginalPort;
            NewPort = portChange.NewPort;
            OriginalId = (DpiId)portChange.OriginalId;
            NewId = (DpiId)portChange.NewId;
            var ids = NewId.GetIdsFromDpiId(primaryModuleId);
            if (ids.IsNotNull())
            {
                DpiId dpiId = ids.Item1 ?? ids.Item2;
                DriverCode = GetSiDriverCode(dpiId);
                PreferredDefaultPort = GetPreferredDefaultPort(dpiId);
            }
        }

        /// <summary>
        /// Takes the ID from the live port and the driver code from its default module's device
        /// info.
        /// </summary>
        public PortInfo(byte? port, IDpiPort copyFrom)
        {
            OriginalPort = port;
            NewPort = port;
            OriginalId = copyFrom.BasicId;
            NewId = OriginalId;
            DriverCode = GetDeviceInfoInfo(copyFrom.DefaultModule);
            PreferredDefaultPort = GetPreferredDefaultPort(copyFrom.DefaultModule.ModuleId);
        }

        /// <summary>
        /// Copies all six properties into a new object, so later port or ID updates on one PortInfo
        /// leave the other unchanged.
        /// </summary>
        public PortInfo Clone()
        {
            return new PortInfo()
            {
                NewId = NewId,
                NewPort = NewPort,
                OriginalId = OriginalId,
                OriginalPort = OriginalPort,
                DriverCode = DriverCode,
                PreferredDefaultPort = PreferredDefaultPort
            };
        }
        
        private static ushort? GetDeviceInfoInfo(IDpiModule module)
        {
            IDpiDeviceInfoClass deviceInfo = module.DeviceInfo;
            // If the device info did not initialise successfully, the driver code comes from the
            // module database instead.
            if (((ICacheableObject)deviceInfo).InitResult.InitAmount != InitializedAmount.Succeeded)
            {
                return GetSiDriverCode(module.ModuleId);
            }
            return (ushort)deviceInfo.SiDriverCode;
        }

        private static ushort? GetSiDriverCode(DpiId id)
        {
            if (ModuleData.TryGetDatabaseInfo((ModuleId)id, typeof(IDpiDeviceInfoClass).GUID, out RecordInfo deviceInfoUserRecordInfo) == false)
                return null;

            return ((DeviceInfoDefinitionData)deviceInfoUserRecordInfo).SiDriverCode;
        }

        private static byte? GetPreferredDefaultPort(DpiId id)
        {
            Response<object> result = ObjectCatalog.Default.GetCatalogData((ModuleId)id, typeof(IDpiDeviceInfoClass).GUID);
            if (result.Result.IsSuccess() == false)
                return null;

            var catalogData = (DeviceInfoCatalogData)result.Data;
            // The catalog uses -1 for no preferred port, which becomes null.
            if (catalogData.PreferredDefaultPort != -1)
            {
                return (byte)catalogData.PreferredDefaultPort;
            }
            return null;
        }

        public void UpdatePortToDelete()
        {
            NewPort = null;
        }

        public void UpdatePort(byte value)
        {
            NewPort = value;
        }

        public void UpdateId(DpiId id)
        {
            NewId = id;
        }

        public bool IsAdded
        {
            get
            {
                return OriginalPort.HasValue == false;
            }
        }

        public bool IsDeleted
        {
            get
            {
                return NewPort.HasValue == false;
            }
        }

        public bool HasIdChange
        {
            get
            {
                // The IDs are compared after converting both to ModuleId.
                return (ModuleId)OriginalId != (ModuleId)NewId;
            }
        }

        public bool HasPortChange
        {
            get
            {
                // This is a lifted nullable comparison: added (null to 5) and deleted (3 to null)
                // both count as changes, null to null does not, and 3 to 3 does not.
                int? o = OriginalPort;
                int? n = NewPort;
                if (o != n) return true;
                return false;
            }
        }

        public bool IsMoved
        {
            get
            {
                // Only a device that keeps existing but changes port counts as moved.
                return !IsAdded && !IsDeleted && HasPortChange;
            }
        }
    }
}
