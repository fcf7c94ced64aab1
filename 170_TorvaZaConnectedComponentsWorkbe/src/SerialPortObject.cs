/*
 * Models one instance of the serial port CIP object (class code 111) as a set of port settings.
 * Uploads decode a flat byte array at fixed offsets in FromPacket. Downloads turn the Set action
 * into one Set_Attribute_Single command per attribute in SetToServiceCodeConversion. Defaults,
 * binary deserialization and uploads all end in UpdateComDriverForFWOne, which reads the shared
 * DeviceInfo.Instance controller and replaces DF1 with ASCII on firmware major revision 1.
 * UpdateBaudRate picks a baud rate from the chosen driver.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// 0x6F Serial port class code
    /// </summary>
    [Serializable]
    [TypeVersion("9.0")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SerialPortObject : CIPObject
    {
        /// <summary>
        /// Supported baud rates in ascending order, from 1200 to 38400.
        /// </summary>
        private static readonly UInt32[] _eBaudRate = new UInt32[]
        {
            1200U,
            2400,
            4800,
            9600,
            19200,
            38400
        };

        public enum eControlLine
        {
            No_Handshake = 0,
            Full_Duplex = 1,
            Half_Duplex = 2,
            Half_Duplex_Continuous_Carrier = 3,
            Rs_Cs = 4
        };

        public enum eStopBits
        {
            _1StopBit = 1,
            ASCII = 2
        };

        public enum eDataBits
        {
            ASCII = 7,
            _8Bit = 8
        };

        public enum eParity
        {
            None = 0,
            Odd = 1,
            Even = 2
        };

        public enum eComDriver
        {
            DF1 = 0xA2,
            ASCII = 0xA3,
            MODBUS_RTU = 0x46,
            SHUTDOWN = 0x00,
            AutoSense = 0xFF // the driver is found on the port; no file gives its code, so the last byte value is taken
        }

        public enum eHardwareImplementation
        {
            RS232 = 1,
            RS485 = 4,
        }

        #region Constructors

        public static UInt32[] eBaudRate
        {
            // Returns a copy, so callers cannot change the shared static table.
            get { return (UInt32[])(_eBaudRate.Clone()); }
        }

        /// <summary>
        /// default is instance = 2
        /// </summary>
        public SerialPortObject() : this((UInt16)2, null){}

        public SerialPortObject(UInt16 instance) : this(instance, null){ }

        /// <summary>
        /// Class code 111 is the 0x6F serial port class. Defaults are applied right away, so every
        /// constructor yields a fully set object.
        /// </summary>
        public SerialPortObject(UInt16 instance, IMicro800Data data)
            : base(111, instance, data)
        {
            ResetDefaultValues();
        }

        #endregion

        #region Category("Serial Port Settings")
        [Category("Serial Port Settings")]
        public UInt32 BaudRate
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public eParity Parity
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public eDataBits DataBits
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public eStopBits StopBits
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public eComDriver ComDriver
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public UInt16 RTSOffDelay
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public UInt16 RTSSendDelay
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public eControlLine ControlLine
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public bool RemoteModeChangeFlag
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public byte ModeChangeAttentionChar
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public byte SystemModeChar
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public byte UserModeChar
        {
            get;
            set;
        }

        [Category("Serial Port Settings")]
        public UInt16 DCDDelay
        {
            get;
            set;
        }

        /// <summary>
        /// Stores an eHardwareImplementation value as a raw byte. It is read from packet offset 0
        /// but written back only on firmware 6 or later.
        /// </summary>
        [Category("Serial Port Settings")]
        public byte HardwareImplementation
        {
            get;
            set;
        }
        #endregion

        #region Public methods

        #region IUploadDownloadable
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_SerialPort;
        }

        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Download is two actions, Set then Apply; upload is a single Get.
            return uploadDownloadType == eUploadDownload.Download ? new UploadDownloadInfo(eUploadDownload.Download, new List<Guid>() { SuperTDBConstants.GUID_Set, SuperTDBConstants.GUID_Apply }, 7) : new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid>() { SuperTDBConstants.GUID_Get }, 5);
        }
        #endregion

        /// <summary>
        /// Fixed offsets: 0 hardware, 1-4 baud rate, 5 parity, 6 data bits, 7 stop bits, 8 driver,
        /// 10-11 and 12-13 RTS delays, 14 control line, 17 remote flag, 18-20 mode characters,
        /// 21-22 DCD delay. Offsets 9, 15 and 16 are skipped. Data shorter than 23 bytes throws
        /// partway through, leaving earlier fields already assigned.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, Byte[] data)
        {
            HardwareImplementation = data[0];
            // BitConverter reads in the host's byte order, so multi-byte fields assume the packet
            // matches it.
            BaudRate = BitConverter.ToUInt32(data, 1);
            Parity = (eParity)data[5];
            DataBits = (eDataBits)data[6];
            StopBits = (eStopBits)data[7];
            ComDriver = (eComDriver)data[8];
            RTSOffDelay = BitConverter.ToUInt16(data, 10);
            RTSSendDelay = BitConverter.ToUInt16(data, 12);
            // Every value other than 3 passes through as is, including 4 for Rs_Cs. Values outside
            // the enum are kept as undefined enum values.
            ControlLine = (eControlLine)(data[14] == 3 ? 2 : data[14]); // remove half duplex continuous from spec
            RemoteModeChangeFlag = (data[17] == 0) ? false : true;
            ModeChangeAttentionChar = data[18];
            SystemModeChar = data[19];
            UserModeChar = data[20];
            DCDDelay = BitConverter.ToUInt16(data, 21);
            // Runs last, so a DF1 driver reported by FW1 firmware is turned into ASCII, and the
            // baud rate just read is replaced by 19200.
            UpdateComDriverForFWOne();
        }

        /// <summary>
        /// Converts the Set action into Set_Attribute_Single CIP service commands
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            // Only Set is handled here. Every other action goes to the base class.
            if (action == SuperTDBConstants.GUID_Set)
            {
                return SetToServiceCodeConversion();
            }
            return base.ActionToServiceConversion(action);
        }

        /// <summary>
        /// Each setting becomes its own attribute write on this instance. Multi-byte values are
        /// encoded with BitConverter in host byte order (4 bytes for baud rate, 2 bytes for each
        /// delay), and single-byte values are wrapped in one-element arrays.
        /// </summary>
        private List<ICIPServiceCommand> SetToServiceCodeConversion()
        {
            var listToReturn = new List<ICIPServiceCommand>();
            
            var baudRate = BitConverter.GetBytes(BaudRate);
            var parity = new byte[] { (byte)Parity };
            var dataBit = new byte[] { (byte)DataBits };
            var stopBit = new byte[] { (byte)StopBits };
            var comDriver = new byte[] { (byte)ComDriver };
            var rtsOffDelay = BitConverter.GetBytes(RTSOffDelay);
            var rtsSendDelay = BitConverter.GetBytes(RTSSendDelay);
            var controlLine = new byte[] { (byte)ControlLine };
            var remoteModeChangeFlag = new byte[] { (byte)(RemoteModeChangeFlag ? 1 : 0) };
            var modeChangeAttentionChr = new[] { ModeChangeAttentionChar };
            var systemModeChr = new[] { SystemModeChar };
            var userModeChr = new[] { UserModeChar };
            var dcdDelay = BitConverter.GetBytes(DCDDelay);
            // Attribute 1 is sent only to firmware major revision 6 or later, so older controllers
            // receive one command fewer.
            if (DeviceInfo.Instance.Controller.FWOSRevision.MajorRev >= 6)
            {
                var hardwareImplementation = new[] { HardwareImplementation };
                listToReturn.Add(
                    SetAttributeSingle(Instance, 1, hardwareImplementation));
            }

            // Attributes go out in ascending order, skipping 7, 11 and 12, which no property here
            // maps to.
            listToReturn.Add(SetAttributeSingle(Instance, 2, baudRate));
            listToReturn.Add(SetAttributeSingle(Instance, 3, parity));
            listToReturn.Add(SetAttributeSingle(Instance, 4, dataBit));
            listToReturn.Add(SetAttributeSingle(Instance, 5, stopBit));
            listToReturn.Add(SetAttributeSingle(Instance, 6, comDriver));
            listToReturn.Add(SetAttributeSingle(Instance, 8, rtsOffDelay));
            listToReturn.Add(SetAttributeSingle(Instance, 9, rtsSendDelay));
            listToReturn.Add(SetAttributeSingle(Instance, 10, controlLine));
            listToReturn.Add(SetAttributeSingle(Instance, 13, remoteModeChangeFlag));
            listToReturn.Add(SetAttributeSingle(Instance, 14, modeChangeAttentionChr));
            listToReturn.Add(SetAttributeSingle(Instance, 15, systemModeChr));
            listToReturn.Add(SetAttributeSingle(Instance, 16, userModeChr));
            listToReturn.Add(SetAttributeSingle(Instance, 17, dcdDelay));

            return listToReturn;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // A type check comes before base.Equals, so a non-serial-port object is rejected
            // early. All fourteen settings must then match.
            if (this == obj)
            {
                return true;
            }
            var serialPort = obj as SerialPortObject;
            if (serialPort == null)
            {
                return false;
            }
            return base.Equals(obj)
                    && HardwareImplementation == serialPort.HardwareImplementation
                    && BaudRate == serialPort.BaudRate
                    && Parity == serialPort.Parity
                    && DataBits == serialPort.DataBits
                    && StopBits == serialPort.StopBits
                    && ComDriver == serialPort.ComDriver
                    && RTSOffDelay == serialPort.RTSOffDelay
                    && RTSSendDelay == serialPort.RTSSendDelay
                    && ControlLine == serialPort.ControlLine
                    && RemoteModeChangeFlag == serialPort.RemoteModeChangeFlag
                    && ModeChangeAttentionChar == serialPort.ModeChangeAttentionChar
                    && SystemModeChar == serialPort.SystemModeChar
                    && UserModeChar == serialPort.UserModeChar
                    && DCDDelay == serialPort.DCDDelay;
        }

        public void UpdateBaudRate()
        {
            // DF1 gets 38400. Every other driver, including SHUTDOWN and AutoSense, gets 19200.
            switch (ComDriver)
            {
                case eComDriver.DF1:
                    BaudRate = 38400U; break;
                case eComDriver.ASCII:
                    BaudRate = 19200U; break;
                case eComDriver.MODBUS_RTU:
                    BaudRate = 19200U; break;
                default:
                    BaudRate = 19200U; break;
            }
        }

        /// <summary>
        /// We need to set Half_Duplex_Continuous_Carrier as Half_Duplex after deserializing the 
        /// data from Persistance definitions.
        /// </summary>
        /// <param name="context"></param>
        [OnDeserialized]
        internal void OnSerializedMethod(StreamingContext context)
        {
            // The enum still defines value 3, so persisted data can carry it. Folding it to
            // Half_Duplex keeps deserialized objects the same as uploaded ones, and the FW1 driver
            // rule is then applied against the current controller.
            if (ControlLine == eControlLine.Half_Duplex_Continuous_Carrier)
            {
                ControlLine = eControlLine.Half_Duplex;
            }
            UpdateComDriverForFWOne();
        }

        /// <summary>
        /// when ResetAll or restoring the Controller, we need to reset the data to default
        /// </summary>
        public void ResetDefaultValues()
        {
            // On a FW1 controller, the DF1 and 38400 defaults set here end up as ASCII and 19200
            // once the final call runs.
            HardwareImplementation = (byte)eHardwareImplementation.RS232;
            BaudRate = 38400;
            Parity = eParity.None;
            DataBits = eDataBits._8Bit;
            StopBits = eStopBits._1StopBit;
            ComDriver = eComDriver.DF1;
            RTSOffDelay = 0;
            RTSSendDelay = 0;
            ControlLine = eControlLine.No_Handshake;
            RemoteModeChangeFlag = false;
            ModeChangeAttentionChar = 0x1B;
            SystemModeChar = (byte)'S';
            UserModeChar = (byte)'U';
            DCDDelay = 0;
            UpdateComDriverForFWOne();
        }

        #endregion

        /// <summary>
        /// In FW1 there is no DF1 option, so DF1 is replaced by ASCII
        /// and the baud rate is set accordingly.
        /// </summary>
        private void UpdateComDriverForFWOne()
        {
            // Each link of the controller chain is null-checked, so this can run from the
            // constructor before any controller is known; in that case nothing changes. Only DF1
            // is replaced, and UpdateBaudRate then overwrites any baud rate already set.
            if ((DeviceInfo.Instance != null) && (DeviceInfo.Instance.Controller != null) &&
                 (DeviceInfo.Instance.Controller.FWOSRevision != null) &&
                 (DeviceInfo.Instance.Controller.FWOSRevision.MajorRev == 1) &&
                 (ComDriver == eComDriver.DF1))
            {
                ComDriver = eComDriver.ASCII;
                UpdateBaudRate();
            }
        }



    }
}
