/*
 * Models the Ethernet link CIP object of a Micro800 controller. It holds the link speed, a flag
 * word, a six-byte physical address, interface and media counters, an interface control value, and
 * type, state and admin state bytes. It decodes these from a GetAttributesAll reply and turns Get,
 * Set and GetAndClear actions into CIP service commands. Nested classes wrap the raw flag and
 * control words and expose their bit fields as properties, while the counter classes are plain
 * groups of 32-bit values. GetEthernetLinkChange compares an online copy with an offline one and
 * builds a numbered change message and a go-offline flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.ComponentModel;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid open the nested flag, counter and control
    /// objects in place. The Category attributes below group the settings there, and
    /// Browsable(false) hides the size and raw word values.
    /// </summary>
    [Serializable()]
    [TypeVersionAttribute("9.0")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EthernetLinkObject : CIPObject
    {
        /// <summary>
        /// Uses instance 1 and no controller data.
        /// </summary>
        public EthernetLinkObject() : this( 1, null ) { }
        
        /// <summary>
        /// Uses no controller data.
        /// </summary>
        public EthernetLinkObject( ushort instance ) : this( instance, null ) { }

        /// <summary>
        /// Creates every nested member, so a fresh object can be compared with Equals or filled by
        /// FromPacket without null members. The base receives the EthernetLink class code.
        /// </summary>
        public EthernetLinkObject( ushort instance, IMicro800Data controllerData )
            : base( (int)eClassCode.EthernetLink, instance, controllerData)
        {
            InterfaceSpeed = eInfSpeed.Speed_0;
            InterfaceFlags = new CInterfaceFlags(0);
            // The array length comes from PhysicalAddressLength, the same value that FromPacket
            // reads and DataSize counts.
            PhysicalAddress = new byte[PhysicalAddressLength];
            Array.Clear( PhysicalAddress, 0, PhysicalAddressLength );
            InterfaceCounters = new CInterfaceCounters();
            MediaCounters = new CMediaCounters();
            InterfaceControl = new CInterfaceControl();
            // Defaults are twisted pair, unknown state and admin state enabled.
            InterfaceType = eInterfaceType.Twistedpair;
            InterfaceState = eInterfaceState.Unknown;
            AdminState = eAdminState.Enable;
        }

        #region Properties

        /// <summary>
        /// A shared, writable static. It sizes the address array in the constructor, the address
        /// term in DataSize and the byte count read in FromPacket.
        /// </summary>
        public static int PhysicalAddressLength = 6;

        [Category("Ethernet Link Object Settings")]
        public eInfSpeed InterfaceSpeed { get; set; }
        
        [Category("Ethernet Link Object Settings")]
        public CInterfaceFlags InterfaceFlags { get; set; }
        
        [Category("Ethernet Link Object Settings")]
        public byte[] PhysicalAddress { get; set; }
        
        [Category("Ethernet Link Object Settings")]
        public CInterfaceCounters InterfaceCounters { get; set; }
       
        [Category("Ethernet Link Object Settings")]
        public CMediaCounters MediaCounters { get; set; }
        
        [Category("Ethernet Link Object Settings")]
        public CInterfaceControl InterfaceControl { get; set; }
        
        [Category("Ethernet Link Object Settings")]
        public eInterfaceType InterfaceType { get; set; }
        
        [Category("Ethernet Link Object Settings")]
        public eInterfaceState InterfaceState { get; set; }
        
        [Category("Ethernet Link Object Settings")]
        public eAdminState AdminState { get; set; }

        /// <summary>
        /// Gives the minimum reply length that FromPacket accepts: 4 speed bytes + 4 flag bytes + 6
        /// address bytes + 44 interface counter bytes + 48 media counter bytes + 4 control bytes +
        /// 3 single bytes for type, state and admin state. With the default address length this is
        /// 113.
        /// </summary>
        [Browsable(false)]
        public int DataSize { get { return 4 + InterfaceFlags.DataSize + PhysicalAddressLength +
            InterfaceCounters.DataSize + MediaCounters.DataSize + InterfaceControl.DataSize + 3; } }

        #endregion

        #region Enumeration

        /// <summary>
        /// The underlying values are the speed numbers themselves. InterfaceSpeed is read as a
        /// UInt32, but ForcedInfSpeed is read and written as a 16-bit value.
        /// </summary>
        public enum eInfSpeed : uint
        {
            Speed_0 = 0,
            Speed_10 = 10,
            Speed_100 = 100,
        }

        public enum eInterfaceType : byte
        {
            Unknown = 0,
            Internal = 1,
            Twistedpair = 2,
            Opticalfiber = 3,
        }

        public enum eInterfaceState : byte
        {
            Unknown = 0,
            Enabled = 1,
            Disabled = 2,
            Testing = 3,
        }
        
        /// <summary>
        /// The values match the three-bit field at bits 2..4 of the flag word. The getter can also
        /// yield 5, 6 or 7, which have no name here.
        /// </summary>
        public enum eNegotiationStatus : uint
        {
            Negotiationing = 0,
            Failed = 1,
            SpeedDetected = 2,
            Success = 3,
            NoNegotiation = 4,
        }
        
        /// <summary>
        /// Stored as a single bit: 0 for half and 1 for full.
        /// </summary>
        public enum eDuplexMode : uint
        {
            half = 0,
            full = 1,
        }

        /// <summary>
        /// No member is 0, so a zero byte read by FromPacket gives an unnamed value.
        /// </summary>
        public enum eAdminState : byte
        {
            Enable = 1,
            Disable = 2,
        }
        #endregion

        #region Sub-class

        /// <summary>
        /// Wraps the 32-bit flag word. Each property reads or rewrites only its own bits and leaves
        /// the others as they were. FlagValue exposes the whole word, which FromPacket fills
        /// directly.
        /// </summary>
        [Serializable]
        public class CInterfaceFlags
        {
            private UInt32 interFlagData;
            
            public CInterfaceFlags()
            {
                interFlagData = 0;
            }


            public CInterfaceFlags(uint value)
            {
                interFlagData = value;
            }


            public bool ActiveLinkStatus
            {
                // Bit 0 of the flag word.
                get { return (0 != (interFlagData & 0x0001)); }
                set
                {
                    // A true value ORs in bit 0, and a false value ANDs with the complement so
                    // that only bit 0 is cleared.
                    interFlagData = value ? (interFlagData | (uint) 0x0001) : (interFlagData & (~((uint) 0x0001)));
                }
            }


            public eDuplexMode DuplexMode
            {
                // Bit 1 of the flag word, shifted down, so 0 reads as half and 1 reads as full.
                get { return (eDuplexMode) ((interFlagData & 0x0002) >> 1); }
                set
                {
                    switch ((uint) value)
                    {
                        case (uint) eDuplexMode.half:
                            interFlagData = interFlagData & (~((uint) 0x0002));
                            break;
                        case (uint) eDuplexMode.full:
                            interFlagData = interFlagData | ((uint) 0x0002);
                            break;
                        // Any value other than half or full clears the bit, so it reads back as
                        // half.
                        default:
                            interFlagData = interFlagData & (~((uint) 0x0002));
                            break;
                    }
                }
            }


            public eNegotiationStatus NegotiationStatus
            {
                // Reads bits 2..4 with mask 0x1C. For example, a word of 0x0D gives 0x0D & 0x1C =
                // 0x0C, and shifting right by 2 gives 3, which is Success.
                get { return (eNegotiationStatus) ((interFlagData & 0x001C) >> 2); }
                set
                {
                    // Each case first clears the three bits and then ORs in the status shifted
                    // left by 2, so NoNegotiation (4) becomes 0x10. An unknown value leaves the
                    // field at 0, which reads as Negotiationing.
                    switch ((uint) value)
                    {
                        case (uint) eNegotiationStatus.Negotiationing:
                            interFlagData = interFlagData & (~((uint) 0x001C));
                            break;
                        case (uint) eNegotiationStatus.Failed:
                            interFlagData = (interFlagData & (~((uint) 0x001C))) | ((uint) 0x0004);
                            break;
                        case (uint) eNegotiationStatus.SpeedDetected:
                            interFlagData = (interFlagData & (~((uint) 0x001C))) | ((uint) 0x0008);
                            break;
                        case (uint) eNegotiationStatus.Success:
                            interFlagData = (interFlagData & (~((uint) 0x001C))) | ((uint) 0x000C);
                            break;
                        case (uint) eNegotiationStatus.NoNegotiation:
                            interFlagData = (interFlagData & (~((uint) 0x001C))) | ((uint) 0x0010);
                            break;
                        default:
                            interFlagData = interFlagData & (~((uint) 0x001C));
                            break;
                    }
                }
            }


            /// <summary>
            /// Bit 5 of the flag word.
            /// </summary>
            public bool ManualSettingReset
            {
                get { return (0 != (interFlagData & 0x0020)); }
                set
                {
                    interFlagData = value ? (interFlagData | (uint) 0x0020) : (interFlagData & (~((uint) 0x0020)));
                }
            }

            /// <summary>
            /// Bit 6 of the flag word.
            /// </summary>
            public bool LocalHardwareFault
            {
                get { return (0 != (interFlagData & 0x0040)); }
                set
                {
                    interFlagData = value ? (interFlagData | (uint) 0x0040) : (interFlagData & (~((uint) 0x0040)));
                }
            }

            [Browsable(false)]
            public uint FlagValue
            {
                get { return interFlagData; }
                set { interFlagData = value; }
            }

            [Browsable(false)] 
            public int DataSize { get { return 4; } }

            /// <summary>
            /// Two flag objects are equal when they hold the same raw word. A null argument or
            /// another type gives false.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool r = false;
                if (null != obj)
                {
                    CInterfaceFlags objFlag = obj as CInterfaceFlags;
                    if (null != objFlag)
                    {
                        r = objFlag.FlagValue == FlagValue;
                    }
                }
                return r;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }


        /// <summary>
        /// Holds eleven 32-bit counters in the order that FromPacket reads them, which is why
        /// DataSize is 11 × 4 = 44.
        /// </summary>
        [Serializable]
        public class CInterfaceCounters
        {
            public CInterfaceCounters()
            {
                InOctets = 0;
                InUcastPackets = 0;
                InNUcastPackets = 0;
                InDiscards = 0;
                InErrors = 0;
                InUnknownProtos = 0;
                OutOctets = 0;
                OutUcastPackets = 0;
                OutNUcastPackets = 0;
                OutDiscards = 0;
                OutErrors = 0;
            }


            /// <summary>
            /// The arguments are in the same order as the fields on the wire.
            /// </summary>
            public CInterfaceCounters(uint inoctets, uint inucastPackets, uint innucastPackets, uint indiscards,
                uint inerrors, uint inunknown,
                uint outoctets, uint outucastPackets, uint outnucastPackets, uint outdiscards, uint outerrors)
            {
                InOctets = inoctets;
                InUcastPackets = inucastPackets;
                InNUcastPackets = innucastPackets;
                InDiscards = indiscards;
                InErrors = inerrors;
                InUnknownProtos = inunknown;
                OutOctets = outoctets;
                OutUcastPackets = outucastPackets;
                OutNUcastPackets = outnucastPackets;
                OutDiscards = outdiscards;
                OutErrors = outerrors;
            }

            [Category("Ethernet Link Object Settings")]
            public UInt32 InOctets { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 InUcastPackets { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 InNUcastPackets { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 InDiscards { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 InErrors { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 InUnknownProtos { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 OutOctets { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 OutUcastPackets { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 OutNUcastPackets { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 OutDiscards { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 OutErrors { get; set; }

            [Browsable(false)] 
            public int DataSize { get { return 44; } }

            /// <summary>
            /// True only when all eleven counters match. A null argument or another type gives
            /// false.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool r = false;
                if (null != obj)
                {
                    CInterfaceCounters infCounters = obj as CInterfaceCounters;
                    if (null != infCounters)
                    {
                        r = infCounters.InOctets == InOctets && infCounters.InUcastPackets == InUcastPackets &&
                            infCounters.InNUcastPackets == InNUcastPackets
                            && infCounters.InDiscards == InDiscards && infCounters.InErrors == InErrors
                            && infCounters.InUnknownProtos == InUnknownProtos
                            && infCounters.OutOctets == OutOctets && infCounters.OutUcastPackets == OutUcastPackets
                            && infCounters.OutNUcastPackets == OutNUcastPackets && infCounters.OutDiscards == OutDiscards
                            && infCounters.OutErrors == OutErrors;
                    }
                }
                return r;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

        }

        /// <summary>
        /// Holds twelve 32-bit counters, read by FromPacket in the order the constructor assigns
        /// them, so DataSize is 12 × 4 = 48.
        /// </summary>
        [Serializable]
        public class CMediaCounters
        {

            public CMediaCounters()
            {
                AlignmentErrors = 0;
                FCSErrors = 0;
                SingleCollisions = 0;
                MultipleCollisions = 0;
                SQETestErrors = 0;
                DeferredTransmissions = 0;
                LateCollisions = 0;
                ExcessiveCollisions = 0;
                MACTransmitErrors = 0;
                CarrierSenseErrors = 0;
                FrameTooLong = 0;
                MACReceiveErrors = 0;
            }

            public CMediaCounters(uint alignmenterrors, uint FCSerrors, uint singlecollisions, uint multiplecollisions,
                uint SQEtesterrors, uint deferredtransmissions, uint latecollisions, uint excessivecollisions,
                uint MACtransmiterrors, uint carriersenseerrors, uint frametoolong, uint MACreceiveerrors)
            {
                AlignmentErrors = alignmenterrors;
                FCSErrors = FCSerrors;
                SingleCollisions = singlecollisions;
                MultipleCollisions = multiplecollisions;
                SQETestErrors = SQEtesterrors;
                DeferredTransmissions = deferredtransmissions;
                LateCollisions = latecollisions;
                ExcessiveCollisions = excessivecollisions;
                MACTransmitErrors = MACtransmiterrors;
                CarrierSenseErrors = carriersenseerrors;
                FrameTooLong = frametoolong;
                MACReceiveErrors = MACreceiveerrors;
            }

            [Category("Ethernet Link Object Settings")]
            public UInt32 AlignmentErrors { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 FCSErrors { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 SingleCollisions { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 MultipleCollisions { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 SQETestErrors { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 DeferredTransmissions { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 LateCollisions { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 ExcessiveCollisions { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 MACTransmitErrors { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 CarrierSenseErrors { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 FrameTooLong { get; set; }

            [Category("Ethernet Link Object Settings")]
            public UInt32 MACReceiveErrors { get; set; }

            [Browsable(false)] 
            public int DataSize { get { return 48; } }

            /// <summary>
            /// True only when all twelve counters match, compared in a different order from the
            /// fields. A null argument or another type gives false.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool r = false;
                if (null != obj)
                {
                    CMediaCounters mediaCouters = obj as CMediaCounters;
                    if (null != mediaCouters)
                    {
                        r = mediaCouters.AlignmentErrors == AlignmentErrors &&
                            mediaCouters.FCSErrors == FCSErrors
                            && mediaCouters.SingleCollisions == SingleCollisions &&
                            mediaCouters.MultipleCollisions == MultipleCollisions
                            && mediaCouters.SQETestErrors == SQETestErrors &&
                            mediaCouters.DeferredTransmissions == DeferredTransmissions
                            && mediaCouters.LateCollisions == LateCollisions &&
                            mediaCouters.ExcessiveCollisions == ExcessiveCollisions
                            && mediaCouters.MACReceiveErrors == MACReceiveErrors &&
                            mediaCouters.CarrierSenseErrors == CarrierSenseErrors
                            && mediaCouters.FrameTooLong == FrameTooLong &&
                            mediaCouters.MACTransmitErrors == MACTransmitErrors;
                    }
                }
                return r;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }


        /// <summary>
        /// Holds the interface control value as two 16-bit parts, control bits followed by forced
        /// speed, 4 bytes in all. This is one of the two values the Set action writes.
        /// </summary>
        [Serializable]
        public class CInterfaceControl
        {
            public CInterfaceControl()
            {
                // A control word of 0x0001 means autonegotiation on with half duplex forced, and
                // the forced speed is 0.
                ControlBits = new CControlBits((ushort) 0x0001);
                ForcedInfSpeed = eInfSpeed.Speed_0;
            }


            public CInterfaceControl(ushort value, eInfSpeed speed)
            {
                ControlBits = new CControlBits(value);
                ForcedInfSpeed = speed;
            }


            [Category("Ethernet Link Object Settings")]
            public CControlBits ControlBits { get; set; }
            [Category("Ethernet Link Object Settings")]
            public eInfSpeed ForcedInfSpeed { get; set; }

            [Browsable(false)] 
            public int DataSize { get { return 4; } }

            /// <summary>
            /// Builds the 4-byte attribute data: 2 bytes of control bits followed by 2 bytes of
            /// forced speed, each in BitConverter's machine byte order. For example, bits 0x0003
            /// with Speed_100 give 03 00 64 00 on a little-endian machine.
            /// </summary>
            public static explicit operator byte[](CInterfaceControl interfacecontrol)
            {
                int pos = 0;
                int size = 0;
                byte[] bitvalue = BitConverter.GetBytes(interfacecontrol.ControlBits.ControlBitsValue);
                // pos becomes 2, the offset of the speed bytes, while size stays 0 as the offset
                // of the control bits.
                pos = pos + bitvalue.Count();
                byte[] speedvalue = BitConverter.GetBytes((ushort)(uint)interfacecontrol.ForcedInfSpeed);
                byte[] controlvalue = new byte[pos + speedvalue.Count()];
                bitvalue.CopyTo(controlvalue, size);
                speedvalue.CopyTo(controlvalue, pos);
                return controlvalue;
            }

            /// <summary>
            /// Compares the control bits by value through CControlBits.Equals and compares the
            /// forced speed directly. A null argument or another type gives false.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool r = false;
                if (null != obj)
                {
                    CInterfaceControl objControl = obj as CInterfaceControl;
                    if (null != objControl)
                    {
                        r = objControl.ControlBits.Equals(ControlBits) &&
                            objControl.ForcedInfSpeed == ForcedInfSpeed;
                    }
                }
                return r;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }


            /// <summary>
            /// Wraps a 16-bit control word. Bit 0 turns autonegotiation on, and bit 1 selects
            /// forced full duplex.
            /// </summary>
            [Serializable]
            public class CControlBits
            {

                private UInt16 controlbitsData;


                public CControlBits()
                {
                    controlbitsData = 0;
                }


                public CControlBits(UInt16 value)
                {
                    controlbitsData = value;
                }


                public bool Autonegotiate
                {
                    get { return (0 != (controlbitsData & 0x0001)); }
                    // The bit operation yields an int, so it is cast back to ushort. The value
                    // ~0x0001 clears only bit 0.
                    set { controlbitsData = value ? (ushort) (controlbitsData | 0x0001) : (ushort) (controlbitsData & (~0x0001)); }
                }


                public eDuplexMode ForcedDuplexMode
                {
                    // Bit 1, shifted down, so 0 reads as half and 1 reads as full.
                    get { return (eDuplexMode) ((controlbitsData & 0x0002) >> 1); }
                    set
                    {
                       switch ((uint)value)
                       {
                            case (uint)eDuplexMode.half:
                                controlbitsData = (ushort) (controlbitsData & (~0x0002));
                                break;
                            case (uint)eDuplexMode.full:
                                controlbitsData = (ushort) (controlbitsData | 0x0002);
                                break;
                            // Values other than half or full clear bit 1, the same as half.
                            default:
                                controlbitsData = (ushort) (controlbitsData & (~0x0002));
                                break;
                       }
                    }
                }

                [Browsable(false)]
                public UInt16 ControlBitsValue
                {
                    get { return controlbitsData; }
                    set { controlbitsData = value; }
                }

                /// <summary>
                /// Two control objects are equal when their raw words match. A null argument or
                /// another type gives false.
                /// </summary>
                public override bool Equals(object obj)
                {
                    bool r = false;
                    if (null != obj)
                    {
                        CControlBits objBits = obj as CControlBits;
                        if (null != objBits)
                        {
                            r = objBits.ControlBitsValue == ControlBitsValue;
                        }
                    }
                    return r;
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }
            }

        }

        #endregion

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_EthernetLink;
        }

        /// <summary>
        /// Download maps to the Set action GUID, and every other type, Upload included, maps to the
        /// Get action GUID. The same number 23 is passed in both branches.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo( eUploadDownload uploadDownloadType )
        {
            if( uploadDownloadType == eUploadDownload.Download )
            {
                return new UploadDownloadInfo( eUploadDownload.Download, new List<Guid> { SuperTDBConstants.GUID_Set },
                    23 );
            }
            else
            {
                return new UploadDownloadInfo( eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Get },
                    23 );
            }
        }

        #region Face Plate only to Service Conversions

        /// <summary>
        /// Fills this object from the reply data of a GetAttributesAll command. Replies to other
        /// services are ignored and leave the object unchanged. A null command, or null or empty
        /// data, throws ArgumentNullException. Data shorter than DataSize (113 by default) throws
        /// ArgumentException, so the reads below cannot run past the end. Trailing bytes beyond
        /// DataSize are left unread.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            if (null == cmd)
                throw new ArgumentNullException();

            if (null == data || 0 >= data.Count())
                throw new ArgumentNullException();

            if (cmd.ServiceCode() == (byte)eCIPService.GetAttributesAll)
            {
                if (data.Count() < this.DataSize)
                    throw new ArgumentException();

                // BinaryReader reads little-endian values. The fields are taken in this order and
                // width: a 4-byte speed, 4-byte flags, the address bytes, eleven and then twelve
                // 4-byte counters, two 2-byte control values, and then three single bytes.
                using (MemoryStream ms = new MemoryStream(data))
                {
                    using (BinaryReader reader = new BinaryReader(ms))
                    {
                        InterfaceSpeed = (eInfSpeed)reader.ReadUInt32();
                        // The nested members have public setters and may have been set to null.
                        // Each one is re-created before its values are written.
                        if (InterfaceFlags == null)
                            InterfaceFlags = new EthernetLinkObject.CInterfaceFlags();
                        InterfaceFlags.FlagValue = reader.ReadUInt32();
                        // Reads straight into the existing address array, so that array must
                        // already be non-null and at least PhysicalAddressLength long.
                        reader.Read(PhysicalAddress, 0, EthernetLinkObject.PhysicalAddressLength);

                        if (InterfaceCounters == null)
                            InterfaceCounters = new EthernetLinkObject.CInterfaceCounters();
                        InterfaceCounters.InOctets = reader.ReadUInt32();
                        InterfaceCounters.InUcastPackets = reader.ReadUInt32();
                        InterfaceCounters.InNUcastPackets = reader.ReadUInt32();
                        InterfaceCounters.InDiscards = reader.ReadUInt32();
                        InterfaceCounters.InErrors = reader.ReadUInt32();
                        InterfaceCounters.InUnknownProtos = reader.ReadUInt32();
                        InterfaceCounters.OutOctets = reader.ReadUInt32();
                        InterfaceCounters.OutUcastPackets = reader.ReadUInt32();
                        InterfaceCounters.OutNUcastPackets = reader.ReadUInt32();
                        InterfaceCounters.OutDiscards = reader.ReadUInt32();
                        InterfaceCounters.OutErrors = reader.ReadUInt32();


                        if (MediaCounters == null)
                            MediaCounters = new EthernetLinkObject.CMediaCounters();
                        MediaCounters.AlignmentErrors = reader.ReadUInt32();
                        MediaCounters.FCSErrors = reader.ReadUInt32();
                        MediaCounters.SingleCollisions = reader.ReadUInt32();
                        MediaCounters.MultipleCollisions = reader.ReadUInt32();
                        MediaCounters.SQETestErrors = reader.ReadUInt32();
                        MediaCounters.DeferredTransmissions = reader.ReadUInt32();
                        MediaCounters.LateCollisions = reader.ReadUInt32();
                        MediaCounters.ExcessiveCollisions = reader.ReadUInt32();
                        MediaCounters.MACTransmitErrors = reader.ReadUInt32();
                        MediaCounters.CarrierSenseErrors = reader.ReadUInt32();
                        MediaCounters.FrameTooLong = reader.ReadUInt32();
                        MediaCounters.MACReceiveErrors = reader.ReadUInt32();


                        if (InterfaceControl == null)
                            InterfaceControl = new EthernetLinkObject.CInterfaceControl();
                        // ControlBits itself is not re-created here, so an existing
                        // InterfaceControl must hold a non-null one. The forced speed is read as
                        // 16 bits, unlike the 32-bit InterfaceSpeed above.
                        InterfaceControl.ControlBits.ControlBitsValue = reader.ReadUInt16();
                        InterfaceControl.ForcedInfSpeed = (eInfSpeed)reader.ReadUInt16();


                        // Each enum cast keeps whatever byte was read, whether or not it is a
                        // named value.
                        InterfaceType = (eInterfaceType)reader.ReadByte();
                        InterfaceState = (eInterfaceState)reader.ReadByte();
                        AdminState = (eAdminState)reader.ReadByte();
                    }
                }
            }
        }

        #endregion

        #region Action Service Conversions

        /// <summary>
        /// Routes the Get, Set and GetAndClear GUIDs to local builders. Any other action goes to
        /// the base class.
        /// </summary>
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            if (action == SuperTDBConstants.GUID_Get)
            {
                return GetToServiceConversion();
            }
            else if (action == SuperTDBConstants.GUID_Set)
            {
                return SetToServiceConversion();
            }
            else if (action == SuperTDBConstants.GUID_GetAndClear)
            {
                return GetAndClearToServiceConversion();
            }

            return base.ActionToServiceConversion(action);
        }

        private List<ICIPServiceCommand> GetToServiceConversion()
        {
            // Builds one GetAttributesAll request for this instance, created with FromPacket as
            // the method that decodes the reply.
            return new List<ICIPServiceCommand> { GetAttributesAll(this.Instance, FromPacket) };
        }

        /// <summary>
        /// Writes only the interface control (4 bytes, through the explicit byte[] operator) and
        /// the admin state (1 byte). Speed, flags, address, counters, type and state are not
        /// written. The interface control command is added first, so it precedes the admin state
        /// command in the list.
        /// </summary>
        private List<ICIPServiceCommand> SetToServiceConversion()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();

            byte[] InterfaceControlData =(byte[])this.InterfaceControl;
            byte[] adminstate = new byte[1];
            adminstate[0] = (byte)AdminState;

            cmds.Add(this.SetAttributeSingle(this.Instance, (byte)eAttrCode.InterfaceControl, InterfaceControlData));
            cmds.Add(this.SetAttributeSingle(this.Instance, (byte)eAttrCode.AdminState, adminstate));

            return cmds;
        }

        /// <summary>
        /// Builds two GetAndClear requests that expect no reply, one per counter attribute:
        /// interface counters first, then media counters. Neither carries data.
        /// </summary>
        private List<ICIPServiceCommand> GetAndClearToServiceConversion()
        {
            return new List<ICIPServiceCommand>
            {
                new CIPServiceRequestNoReply("EthernetLinkGetAndClear", (byte)eCIPService.GetAndClear,
                    ClassCode, this.Instance, (byte) eAttrCode.InterfaceCounters, null ),
                new CIPServiceRequestNoReply("EthernetLinkGetAndClear", (byte)eCIPService.GetAndClear,
                    ClassCode, this.Instance, (byte) eAttrCode.MediaCounters, null )

            };
        }

        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The same reference is equal at once. Otherwise base.Equals must hold first, and then
        /// every field is compared: the address by Utility.ArrayCompare and the nested objects by
        /// their own Equals. This object's nested members must be non-null, because their Equals is
        /// called on them.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            bool r = false;
            if (base.Equals(obj))
            {
                EthernetLinkObject objLink = obj as EthernetLinkObject;
                if (null != objLink)
                {
                    r = this.InterfaceSpeed == objLink.InterfaceSpeed &&
                        this.InterfaceFlags.Equals(objLink.InterfaceFlags) &&
                        Utility.ArrayCompare(PhysicalAddress, objLink.PhysicalAddress) &&
                        InterfaceCounters.Equals(objLink.InterfaceCounters) &&
                        MediaCounters.Equals(objLink.MediaCounters) &&
                        InterfaceControl.Equals(objLink.InterfaceControl) &&
                        this.InterfaceType == objLink.InterfaceType && this.InterfaceState == objLink.InterfaceState &&
                        this.AdminState == objLink.AdminState;
                }
            }
            return r;
        }

        /// <summary>
        /// Returns true when the offline settings differ from the online ones in a way that needs
        /// the device to go offline. goOffline is set together with the return value, so the two
        /// always end equal. changeMsg joins one formatted message per change, numbered from 1.
        /// Both arguments must be non-null.
        /// </summary>
        public static bool GetEthernetLinkChange(EthernetLinkObject onlineLinkObj,
            EthernetLinkObject offlineLinkObj, out bool goOffline, out string changeMsg)
        {
            bool r = false;
            goOffline = false;
            changeMsg = string.Empty;

            int changeNumber = 1;
            StringBuilder builder = new StringBuilder();
            // When the admin states match and the online port is disabled, nothing else is
            // compared, and the result is false with an empty message.
            if (onlineLinkObj.AdminState != offlineLinkObj.AdminState ||
                onlineLinkObj.AdminState == EthernetLinkObject.eAdminState.Enable)
            {
                if (onlineLinkObj.AdminState != offlineLinkObj.AdminState)
                {
                    // changeNumber++ numbers each message in the order found. An admin state
                    // change takes 1, so a following autonegotiation change gets 2.
                    builder.Append(string.Format(DataAndMetadataRes.DeviceInfoPortStateChangeFormat, changeNumber++));
                    goOffline = true;
                    r = true;
                }
                // Speed and duplex are compared only when the admin state changed, autonegotiation
                // changed, or the online side has autonegotiation off. With both sides
                // autonegotiating and the admin state unchanged, differences in forced speed and
                // duplex are ignored.
                if (r ||
                    onlineLinkObj.InterfaceControl.ControlBits.Autonegotiate !=
                    offlineLinkObj.InterfaceControl.ControlBits.Autonegotiate ||
                    !onlineLinkObj.InterfaceControl.ControlBits.Autonegotiate)
                {
                    if (onlineLinkObj.InterfaceControl.ControlBits.Autonegotiate !=
                        offlineLinkObj.InterfaceControl.ControlBits.Autonegotiate)
                    {
                        builder.Append(string.Format(DataAndMetadataRes.DeviceInfoAutoNegotiateChangeFormat,
                            changeNumber++));
                        goOffline = true;
                        r = true;
                    }
                    if (onlineLinkObj.InterfaceControl.ForcedInfSpeed !=
                        offlineLinkObj.InterfaceControl.ForcedInfSpeed)
                    {
                        // A change between 0 and Speed_10, in either direction, is not reported.
                        // For example, online 0 with offline Speed_10 adds no message, while
                        // online Speed_100 with offline Speed_10 adds one.
                        if (
                            !(0 == (uint) onlineLinkObj.InterfaceControl.ForcedInfSpeed &&
                              EthernetLinkObject.eInfSpeed.Speed_10
                              == offlineLinkObj.InterfaceControl.ForcedInfSpeed)
                            &&
                            !(EthernetLinkObject.eInfSpeed.Speed_10 == onlineLinkObj.InterfaceControl.ForcedInfSpeed
                              &&
                              0 == (uint) offlineLinkObj.InterfaceControl.ForcedInfSpeed))
                        {
                            builder.Append(string.Format(DataAndMetadataRes.DeviceInfoSpeedChangeFormat, changeNumber++));
                            goOffline = true;
                            r = true;
                        }
                    }
                    // Compares only bit 1 of the two control words.
                    if (onlineLinkObj.InterfaceControl.ControlBits.ForcedDuplexMode !=
                        offlineLinkObj.InterfaceControl.ControlBits.ForcedDuplexMode)
                    {
                        builder.Append(string.Format(DataAndMetadataRes.DeviceInfoDuplexityChangeFormat,
                            changeNumber++));
                        goOffline = true;
                        r = true;
                    }
                }
            }
            // The message is empty when no change was found.
            changeMsg = builder.ToString();
            return r;
        }
    }
}
