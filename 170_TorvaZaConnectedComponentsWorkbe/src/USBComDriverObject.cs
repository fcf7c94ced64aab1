/*
 * Holds the decoded state of a USB communication driver CIP object for a Micro800 controller and
 * builds the commands that write it back. FromPacket unpacks a fixed 36-byte attribute block, plus
 * optional diagnostic bytes, into scalar properties and two counter structs. GetUploadDownloadInfo
 * tells callers whether Get or Set actions apply. A Set action turns into a single attribute write
 * through ActionToServiceConversion and SetToServiceConversion. The constructor seeds every value
 * so an object that has not yet read a packet still displays and compares consistently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.ComponentModel;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeVersion("9.0")]
    public class USBComDriverObject : CIPObject
    {
        public enum eState : byte
        {
            Iinitializing = 0,
            Fault = 1,
            Initialized = 2,
            Configured = 3,
            Ready = 4,
        }

        public enum eStatus : byte
        {
            Enabled = 0,
            Disabled = 1,
        } 

        public enum eBus_Speed : byte
        {
            Low_Speed = 0,
            Full_Speed = 1,
            High_Speed = 2,
        }

        public enum eMode : byte
        {
            Slave_Mode = 0,
            Host_Mode = 1,
        }

        public enum eCIPIntf_Len : byte
        {
            _default = 24,
        }

        public enum eUSBMedia_cnt_Type : ushort
        {
            Undefined = 0,
            Intel_IXP465 = 1,
        }

        [Serializable]  
        [ReadOnly(true)]  
        [Category("USB Driver Settings")]  
        public struct _CIPInterfaceCounters
        {
            [Category("USB Driver Settings")]
            public eCIPIntf_Len Length { get; set; }

            [ReadOnly(true)]
            [Category("USB Driver Settings")]
            [TypeConverter(typeof(HexTypeConverter))]
            public uint Rx_Good_Counter { get; set; }

            [ReadOnly(true)]
            [Category("USB Driver Settings")]
            [TypeConverter(typeof(HexTypeConverter))]
            public uint Rx_Bad_Counter { get; set; }

            [ReadOnly(true)]
            [Category("USB Driver Settings")]
            [TypeConverter(typeof(HexTypeConverter))]
            public uint Rx_Dropped_Counter { get; set; }
            
            [ReadOnly(true)]
            [Category("USB Driver Settings")]
            [TypeConverter(typeof(HexTypeConverter))]
            public uint Tx_Good_Counter { get; set; }

            [ReadOnly(true)]
            [Category("USB Driver Settings")]
            [TypeConverter(typeof(HexTypeConverter))]
            public uint Tx_Retry_Counter { get; set; }

            [ReadOnly(true)]
            [Category("USB Driver Settings")]
            [TypeConverter(typeof(HexTypeConverter))]
            public uint Tx_Dropped_Counter { get; set; }
        }

        [Serializable]
        public struct _USB_Media_Counters
        {
            [ReadOnly(true)]  
            [Category("USB Driver Settings")]
            public eUSBMedia_cnt_Type Type { get; set; }
            [ReadOnly(true)]  
            [Category("USB Driver Settings")]
            public ushort Length { get; set; }
            [ReadOnly(true)]  
            [Category("USB Driver Settings")]
            public byte[] DiagnosticCounters { get; set; }
        }

        [ReadOnly(true)]
        [Category("USB Driver Settings")]        
        [TypeConverter(typeof(HexTypeConverter))]
        public byte LogicalAddress { get; set; }

        [ReadOnly(true)]
        [Category("USB Driver Settings")]
        public eState State { get; set; }

        [ReadOnly(true)]
        [Category("USB Driver Settings")]
        public bool Suspend { get; set; }

        [Category("USB Driver Settings")]        
        [ReadOnly(true)]
        public eStatus Status { get; set; }

        [ReadOnly(true)]
        [Category("USB Driver Settings")]
        public eBus_Speed BusSpeed { get; set; }

        [ReadOnly(true)]
        [Category("USB Driver Settings")]
        public bool OTGSupport { get; set; }

        [ReadOnly(true)]
        [Category("USB Driver Settings")]
        public eMode Mode { get; set; }

        /// <summary>
        /// The getter returns a copy of the struct, so changing members of the returned value does
        /// not change this object; writes must go through the public field
        /// m_stCIPInterfaceCounters.
        /// </summary>
        [ReadOnly(true)]
        [Category("USB Driver Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public _CIPInterfaceCounters CIPInterfaceCounters
        {
            get
            {
                return this.m_stCIPInterfaceCounters;
            }
        }

        [ReadOnly(true)]
        [Category("USB Driver Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public _USB_Media_Counters USBMediaCounters
        {
            get
            {
                return this.m_stUSBMediaCounnters;
            }
        }

        /// <summary>
        /// These public fields back the two read-only struct properties; the constructor and
        /// FromPacket write them member by member.
        /// </summary>
        public _CIPInterfaceCounters m_stCIPInterfaceCounters;
        public _USB_Media_Counters m_stUSBMediaCounnters;

        // standard constructor
        public USBComDriverObject()
            : this(null)
        {
        }

        // construct from data-handler
        public USBComDriverObject(IMicro800Data data)
            : base(826, 1, data)
        {
            // Defaults describe a ready, enabled, full-speed slave with zeroed counters until
            // FromPacket overwrites them.
            this.LogicalAddress = 255;
            this.State = eState.Ready;
            this.Suspend = false;
            this.Status = eStatus.Enabled;	
            this.BusSpeed = eBus_Speed.Full_Speed;
            this.OTGSupport = false;
            this.Mode = eMode.Slave_Mode;

            this.m_stCIPInterfaceCounters.Length = eCIPIntf_Len._default;
            this.m_stCIPInterfaceCounters.Rx_Good_Counter = 0;
            this.m_stCIPInterfaceCounters.Rx_Bad_Counter = 0;
            this.m_stCIPInterfaceCounters.Rx_Dropped_Counter = 0;
            this.m_stCIPInterfaceCounters.Tx_Good_Counter = 0;
            this.m_stCIPInterfaceCounters.Tx_Retry_Counter = 0;
            this.m_stCIPInterfaceCounters.Tx_Dropped_Counter = 0;

            // A Length of 0 paired with a null DiagnosticCounters array is the same state
            // FromPacket leaves on its failure path.
            this.m_stUSBMediaCounnters.Type = eUSBMedia_cnt_Type.Undefined;
            this.m_stUSBMediaCounnters.Length = 0;
            this.m_stUSBMediaCounnters.DiagnosticCounters = null;

        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_USB;
        }

        /// <summary>
        /// Upload always yields a Get-based descriptor. Download yields a Set-based one only when
        /// the controller's firmware major revision is above R7_MAJORVERSION and the device info
        /// holds a USBComDriverObject for this instance; every other case returns null.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Upload)
            {
                return new UploadDownloadInfo
                                       (eUploadDownload.Upload,
                                        new List<Guid>() {
                                            SuperTDBConstants.GUID_Get
                                        },
                                        21);
            }
            else if (DeviceInfo.Instance.Controller.FWOSRevision.MajorRev > PPICDConstants.R7_MAJORVERSION
                            && uploadDownloadType == eUploadDownload.Download
                            && DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_USB, CIPInstance()) is USBComDriverObject)
            {
                return new UploadDownloadInfo
                                       (eUploadDownload.Download,
                                        new List<Guid>() {
                                            SuperTDBConstants.GUID_Set
                                        },
                                        21);
            }
            return null;
        }

        /// <summary>
        /// Attribute      Hex    Access      Name
        ///****************************************************************************
        ///  1            01      Get       LAN Id
        ///  2            02      Get       LAN State
        ///  3            03      Get       LAN Suspend
        ///  4            04      Set       Device Status
        ///  5            05      Get       Bus Speed
        ///  6            06      Get       OTG Support
        ///  7            07      Get       Mode
        ///  8            08      Get       CIP Interface Counters
        ///  9            09      Get       USB Media Counters
        ///  
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // 36 is the fixed layout: eight single-byte fields (offsets 0–7), six 4-byte counters
            // (8–31) and two 2-byte media fields (32–35), so 8 + 24 + 4 = 36.
            if (data != null && data.Count() < 36)
            {
                throw new IndexOutOfRangeException();
            }

            this.LogicalAddress = data[0];
            // Raw bytes are cast straight to the enums, so a byte value with no named member is
            // still stored without an error.
            this.State = (eState)data[1];
            // Any nonzero byte counts as true; only 0 gives false.
            this.Suspend = data[2] == 0 ? false : true;
            this.Status = (eStatus)data[3];
            this.BusSpeed = (eBus_Speed)data[4];
            this.OTGSupport = data[5] == 0 ? false : true;
            this.Mode = (eMode)data[6];

            this.m_stCIPInterfaceCounters.Length = (eCIPIntf_Len)data[7];

            // 24 is the byte span of the six counters at offsets 8 to 31. If this check throws,
            // the fields already assigned above keep their new values.
            if (this.m_stCIPInterfaceCounters.Length != eCIPIntf_Len._default)
            {
                throw new ArgumentOutOfRangeException();
            }           

            // BitConverter reads each counter in the host's byte order.
            this.m_stCIPInterfaceCounters.Rx_Good_Counter     = BitConverter.ToUInt32(data, 8);
            this.m_stCIPInterfaceCounters.Rx_Bad_Counter      = BitConverter.ToUInt32(data, 12);
            this.m_stCIPInterfaceCounters.Rx_Dropped_Counter  = BitConverter.ToUInt32(data, 16);
            this.m_stCIPInterfaceCounters.Tx_Good_Counter     = BitConverter.ToUInt32(data, 20);
            this.m_stCIPInterfaceCounters.Tx_Retry_Counter    = BitConverter.ToUInt32(data, 24);
            this.m_stCIPInterfaceCounters.Tx_Dropped_Counter  = BitConverter.ToUInt32(data, 28);

            this.m_stUSBMediaCounnters.Type   = (eUSBMedia_cnt_Type)BitConverter.ToUInt16(data, 32);
            this.m_stUSBMediaCounnters.Length = BitConverter.ToUInt16(data, 34);           

            // When Length is 0, any bytes past offset 35 are ignored and DiagnosticCounters keeps
            // whatever it held before.
            if (this.m_stUSBMediaCounnters.Length > 0)
            {
                // The packet must be exactly 36 plus the declared length; for example, a Length of
                // 10 needs 46 bytes, and 45 or 47 bytes both fail.
                if (data.Count() == 36 + this.m_stUSBMediaCounnters.Length)
                {
                    this.m_stUSBMediaCounnters.DiagnosticCounters = new byte[this.m_stUSBMediaCounnters.Length];
                    Array.Copy(data, 36, this.m_stUSBMediaCounnters.DiagnosticCounters, 0, this.m_stUSBMediaCounnters.Length);
                }
                else
                {
                    // Length and the array are reset together before throwing so they never
                    // disagree.
                    this.m_stUSBMediaCounnters.Length = 0;
                    this.m_stUSBMediaCounnters.DiagnosticCounters = null;
                    throw new ArgumentOutOfRangeException();
                }
            }           
        }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only the Set action gets custom handling here; every other action, Get included, is
        /// converted by the base class.
        /// </summary>
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        { 
            if (action == SuperTDBConstants.GUID_Set)
            {
                return this.SetToServiceConversion();
            }
            return base.ActionToServiceConversion(action);
        }

        /// <summary>
        /// Status is the only Set attribute in the summary table (attribute 4), so the write is a
        /// single Set Attribute Single carrying one byte; for example, Disabled sends 0x01.
        /// </summary>
        private List<ICIPServiceCommand> SetToServiceConversion()
        {
            List<ICIPServiceCommand> rlt = new List<ICIPServiceCommand>();

            byte[] data = new byte[1];
            data[0] = (byte)this.Status;

            rlt.Add(this.SetAttributeSingle(this.Instance, 4, data));

            return rlt;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equality requires base equality plus every decoded scalar and CIP counter. The USB media
        /// counters are not compared. GetHashCode uses only the base hash, which stays consistent
        /// because equal objects must also be equal in the base class.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            var param = obj as USBComDriverObject;

            if (param == null)
            {
                return false;
            }

            if (base.Equals(obj)
                && this.LogicalAddress == param.LogicalAddress
                && this.State == param.State
                && this.Suspend == param.Suspend
                && this.Status == param.Status
                && this.BusSpeed == param.BusSpeed
                && this.OTGSupport == param.OTGSupport
                && this.Mode == param.Mode
                && this.CIPInterfaceCounters.Length == param.CIPInterfaceCounters.Length
                && this.CIPInterfaceCounters.Rx_Good_Counter == param.CIPInterfaceCounters.Rx_Good_Counter
                && this.CIPInterfaceCounters.Rx_Bad_Counter == param.CIPInterfaceCounters.Rx_Bad_Counter
                && this.CIPInterfaceCounters.Rx_Dropped_Counter == param.CIPInterfaceCounters.Rx_Dropped_Counter
                && this.CIPInterfaceCounters.Tx_Good_Counter == param.CIPInterfaceCounters.Tx_Good_Counter
                && this.CIPInterfaceCounters.Tx_Retry_Counter == param.CIPInterfaceCounters.Tx_Retry_Counter
                && this.CIPInterfaceCounters.Tx_Dropped_Counter == param.CIPInterfaceCounters.Tx_Dropped_Counter
                )
            {
                return true;
            }

            return false;
        }
    }
}
