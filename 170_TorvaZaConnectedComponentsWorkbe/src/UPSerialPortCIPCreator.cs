/*
 * Creates and removes the CIP objects for an isolated serial port plug-in: a serial port object
 * plus DF1, ASCII and Modbus serial link drivers, each keyed by a class GUID and an instance ID
 * derived from the slot. All of these objects live in the shared DeviceInfo store, reached through
 * an overridable accessor. Removal does not check the module type, so deleting any module from a
 * slot clears these four objects for that slot.
 */
using System;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    class UPSerialPortCIPCreator : IUPCIPCreator
    {
        public bool VerifyCondition(IUPModule iUP)
        {
            return PPICDConstants.IsSERIALISOL((ushort)iUP.PhysicalID);
        }

        public void AddCIPObject(IUPModule iUP, int slot)
        {
            // The serial port object is always dropped and rebuilt. The three drivers below are
            // created only if missing, so an existing driver object for the slot is kept.
            RemoveSerialPort(slot);
            CreateSerialPort(slot);
            CreateDF1ComDriver(slot);
            CreateASCIIComDriver(slot);
            CreateModbusSerialLink(slot);
        }

        private void CreateModbusSerialLink(int slot)
        {           
            if (NotContainsInDevice(SuperTDBConstants.GUID_Modbus, GetUPInstanceID(slot)))
            {
                var cfgObject = new ModbusSerialLinkObject(GetUPInstanceID(slot));
                AddCIPObjectInDevice(cfgObject);
            }
        }

        private void CreateASCIIComDriver(int slot)
        {
            if (NotContainsInDevice(SuperTDBConstants.GUID_ASCII, GetUPInstanceID(slot)))
            {
                var cfgObject = new ASCIIComDriverObject(GetUPInstanceID(slot));
                AddCIPObjectInDevice(cfgObject);
            }
        }

        private void CreateDF1ComDriver(int slot)
        {
            if (NotContainsInDevice(SuperTDBConstants.GUID_DF1, GetUPInstanceID(slot)))
            {
                var cfgObject = new DF1ComDriverObject(GetUPInstanceID(slot));
                AddCIPObjectInDevice(cfgObject);
            }
        }

        private void CreateSerialPort(int slot)
        {
            if (NotContainsInDevice(SuperTDBConstants.GUID_SerialPort, GetUPInstanceID(slot)))
            {
                var cfgObject = new SerialPortObject(GetUPInstanceID(slot));
                AddCIPObjectInDevice(cfgObject);
            }
        }

        public void RemoveCIPObject(IUPModule iUP, int slot)
        {
            RemoveSerialPort(slot);
            RemoveDF1ComDriver(slot);
            RemoveASCIIComDriver(slot);
            RemoveModbusSerialLink(slot);
        }

        private void RemoveSerialPort(int slot)
        {
            RemoveCIPObjectInDevice(SuperTDBConstants.GUID_SerialPort, GetUPInstanceID(slot));
        }

        private void RemoveDF1ComDriver(int slot)
        {
            RemoveCIPObjectInDevice(SuperTDBConstants.GUID_DF1, GetUPInstanceID(slot));
        }

        private void RemoveASCIIComDriver(int slot)
        {
            RemoveCIPObjectInDevice(SuperTDBConstants.GUID_ASCII, GetUPInstanceID(slot));
        }

        private void RemoveModbusSerialLink(int slot)
        {
           RemoveCIPObjectInDevice(SuperTDBConstants.GUID_Modbus, GetUPInstanceID(slot));
        }

        protected void AddCIPObjectInDevice(ICIPConfigObject cfgObject)
        {
            GetDeviceInfo().SetObject(cfgObject);
        }

        /// <summary>
        /// True when DeviceInfo has no object of that class and instance. The Create methods use it
        /// so they never add a second copy.
        /// </summary>
        protected bool NotContainsInDevice(Guid classID, UInt16 instance)
        {
            return GetDeviceInfo().FindObject(classID, instance) == null;
        }

        private void RemoveCIPObjectInDevice(Guid classID, UInt16 instance)
        {
            // A missing object is skipped, so removing from an empty slot does nothing.
            var cipObj = GetDeviceInfo().FindObject(classID, instance);
            if (cipObj != null)
            {
                GetDeviceInfo().RemoveObject(cipObj);
            }
        }

        /// <summary>
        /// Virtual so that a subclass can supply another IDeviceInfo in place of the singleton.
        /// </summary>
        protected virtual IDeviceInfo GetDeviceInfo()
        {
            return DeviceInfo.Instance;
        }

        /// <summary>
        /// Instance IDs start at COMMSChannelID_UNIV_SLOT_MIN: slot 0 maps to that value and slot 2
        /// to two above it. The sum is cast to 16 bits.
        /// </summary>
        private UInt16 GetUPInstanceID(int slot)
        {
            return (UInt16) (slot + PPICDConstants.COMMSChannelID_UNIV_SLOT_MIN);
        }
    }
}
