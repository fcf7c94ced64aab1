using System;
using SELDALOR.DataAccessor;
using SELDALOR.IOFramework;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Expansion.IRT4
{
    /// <summary>
    /// One channel of the IRT4 module inside the module's configuration block, 6 bytes a channel:
    /// byte 0 channel enable (0x80), unit (0x10), data format (0x07); byte 1 sensor type (0xF8),
    /// RTD wiring type (0x03); byte 2 filter (0xF0), open-circuit response (0x03); byte 3 unused;
    /// bytes 4-5 the 2-wire cable resistance in hundredths of an ohm.
    /// </summary>
    public class IRT4Object
    {
        private const string ConfigItemID = "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED";
        private const int ChannelSize = 6;

        private const byte ChannelEnableMask = 0x80;
        private const byte UnitMask = 0x10;
        private const byte DataFormatMask = 0x07;
        private const byte SensorMask = 0xF8;
        private const byte RTDWiringTypeMask = 0x03;
        private const byte FilterMask = 0xF0;
        private const byte OpenCircuitResponseMask = 0x03;

        // Sensor codes below the 0-500 ohm input are RTDs; from the 0-100 mV input on, no resistance is measured.
        private const byte OhmSensor = 0x50;
        private const byte MilliVoltSensor = 0x70;
        private const byte TwoWire = 0x0;

        private byte[] _configData;
        private IConfigDataAccessor _configDataAccessor;
        private IModuleConfigPageMgr _mgr;
        private int _offset;

        public IRT4Object(IModuleConfigPageMgr mgr, byte channelID)
        {
            _mgr = mgr;
            _offset = channelID * ChannelSize;
            _configDataAccessor = mgr.DataAccessor;
            if (_configDataAccessor != null)
            {
                _configData = (byte[])_configDataAccessor.GetConfigItemValue(ConfigItemID);
            }
            if (_configData == null)
            {
                _configData = (byte[])_mgr.DefaultConfigData.Clone();
            }
        }

        public bool ChannelEnable
        {
            get { return (_configData[_offset] & ChannelEnableMask) != 0; }
            set { SetConfigData(0, value ? ChannelEnableMask : (byte)0, ChannelEnableMask); }
        }

        public byte UnitValue
        {
            get { return (byte)(_configData[_offset] & UnitMask); }
            set { SetConfigData(0, value, UnitMask); }
        }

        public byte DataFormatValue
        {
            get { return (byte)(_configData[_offset] & DataFormatMask); }
            set { SetConfigData(0, value, DataFormatMask); }
        }

        public byte SensorValue
        {
            get { return (byte)(_configData[_offset + 1] & SensorMask); }
            set { SetConfigData(1, value, SensorMask); }
        }

        public byte RTDWiringTypeValue
        {
            get { return (byte)(_configData[_offset + 1] & RTDWiringTypeMask); }
            set { SetConfigData(1, value, RTDWiringTypeMask); }
        }

        public byte FilterValue
        {
            get { return (byte)(_configData[_offset + 2] & FilterMask); }
            set { SetConfigData(2, value, FilterMask); }
        }

        public byte OpenCircuitResponseValue
        {
            get { return (byte)(_configData[_offset + 2] & OpenCircuitResponseMask); }
            set { SetConfigData(2, value, OpenCircuitResponseMask); }
        }

        public ushort RTD2WCableOhm
        {
            get { return BitConverter.ToUInt16(_configData, _offset + 4); }
            set
            {
                BitConverter.GetBytes(value).CopyTo(_configData, _offset + 4);
                Save();
            }
        }

        /// <summary>
        /// Wiring applies to the resistance inputs (RTDs and 0-500 ohm) of an enabled channel.
        /// </summary>
        public bool IsRTDWiringEnabled
        {
            get { return ChannelEnable && SensorValue < MilliVoltSensor; }
        }

        /// <summary>
        /// The cable resistance is compensated only on a 2-wire resistance input.
        /// </summary>
        public bool IsRTDResistanceEnabled
        {
            get { return IsRTDWiringEnabled && RTDWiringTypeValue == TwoWire; }
        }

        /// <summary>
        /// The temperature unit applies to the RTDs and thermocouples, not to the ohm and mV inputs.
        /// </summary>
        public bool IsUnitEnabled
        {
            get { return ChannelEnable && SensorValue != OhmSensor && SensorValue != MilliVoltSensor; }
        }

        /// <summary>
        /// An enabled channel whose settings differ from the module's defaults can be reset.
        /// </summary>
        public bool IsResetButtonEnabled
        {
            get
            {
                if (!ChannelEnable)
                {
                    return false;
                }
                byte[] defaults = _mgr.DefaultConfigData;
                for (int i = 0; i < ChannelSize; i++)
                {
                    int mask = i == 0 ? ~ChannelEnableMask : 0xFF;
                    if ((_configData[_offset + i] & mask) != (defaults[_offset + i] & mask))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Puts the channel's settings back to the module's defaults; the channel stays enabled or disabled.
        /// </summary>
        public void ResetData()
        {
            byte[] defaults = _mgr.DefaultConfigData;
            byte enable = (byte)(_configData[_offset] & ChannelEnableMask);
            Array.Copy(defaults, _offset, _configData, _offset, ChannelSize);
            BitMath.MaskedCopy(ref _configData[_offset], enable, ChannelEnableMask);
            Save();
        }

        private void SetConfigData(int index, byte value, byte mask)
        {
            BitMath.MaskedCopy(ref _configData[_offset + index], value, mask);
            Save();
        }

        private void Save()
        {
            if (_configDataAccessor != null)
            {
                _configDataAccessor.SetConfigItemValue(ConfigItemID, _configData);
            }
        }
    }
}
