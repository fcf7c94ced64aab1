/*
 * Models the CIP TCP/IP interface object of a Micro800 controller: the status, capability and
 * control words, the physical link path, IP settings, host name, ACD selection, last conflict
 * record and encapsulation inactivity timeout, all annotated for a property grid. Reading the
 * device goes through ActionToServiceConversion: for the Get action it builds one
 * GetAttributeSingle command per attribute, each with FromPacket as its callback, and FromPacket
 * decodes each reply into the matching member. The Set action turns the control word, interface
 * configuration, ACD selection and, when enabled, the conflict record and timeout into
 * SetAttributeSingle commands using the nested types' explicit byte[] conversions. The Verify
 * methods check static-address settings before a download. GetInternetProtocolChange compares an
 * online and an offline copy to report what changed and whether the controller must go offline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;

using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// TCP/IP Interface Object for CIP
    /// </summary>
    [Serializable]
    [TypeVersion("9.0")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TCPIPObject:CIPObject
    {
        #region Constant and data definition

        /// <summary>
        /// Byte count of the 16-bit length prefix in front of the host name and domain name
        /// strings, both when FromPacket reads them and when CInterfaceConfiguration serializes its
        /// domain name.
        /// </summary>
        public static int NameHeaderLength = 2;
        /// <summary>
        /// Fixed sizes of the conflict record's remote MAC buffer and ARP message buffer; together
        /// with the activity byte they make the 35 bytes reported by DataSizeOfLastConflictDetected
        /// (1 + 6 + 28).
        /// </summary>
        public static int RemoteMacLength = 6;
        public static int ARPMessageLength = 28;

        /// <summary>
        /// Largest path size, counted in 16-bit words, that FromPacket and the CPhysicalLink
        /// constructor accept, so a path holds at most 12 bytes.
        /// </summary>
        readonly static ushort MaxPhysicalLinkPathSize = 6;
        /// <summary>
        /// Byte limits for the host name and domain name; longer values are ignored by the setters
        /// and by FromPacket, and the getters return an empty string if a stored buffer is longer.
        /// </summary>
        readonly static ushort MaxHostnameLength = 64;
        readonly static ushort MaxDomainNameLength = 48;

        /// <summary>
        /// FromPacket decodes an InactivityTimeout reply only when the reply holds no more than
        /// this many bytes, the size of one UInt16.
        /// </summary>
        const UInt32 _encapsulationInactivityTimeoutLength = 2;

        /// <summary>
        /// The IP validation constants are compared as dotted-decimal strings or as single octet
        /// strings after Utility.ConvertUINTToIPString and Split('.'), except
        /// MulticastIPFirstField, which is compared numerically as a lower bound on the first
        /// octet.
        /// </summary>
        public const string BroadcastIP = "255.255.255.255";
        public const string ZeroIP = "0.0.0.0";
        public const UInt32 MulticastIPFirstField = 224;
        public const string ClassAIPFirstFieldInvalid = "127";
        public const string IPFirstFieldInvalidZero = "0";
        public const string IPLastFieldInvalidZero = "0";
        public const string IPLastFieldInvalidMax = "255";
        public const string LinkLocalIPFirstFieldInvalid = "169";
        public const string LinkLocalIPSecondFieldInvalid = "254";

        /// <summary>
        /// Classful masks returned by AutoGenerateSubMaskValue according to the first octet of the
        /// IP address; VerifyGateway falls back to them when no network mask is configured.
        /// </summary>
        const string classASubnetMask = "255.0.0.0";
        const string classBSubnetMask = "255.255.0.0";
        const string classCSubnetMask = "255.255.255.0";
        const string classDSubnetMask = "240.0.0.0";
        /// <summary>
        /// First octect value = 127 for class A IP Addresses
        /// </summary>
        const Int32 classAIPMaxValue = 127;
        /// <summary>
        /// First octect value =191 for class B IP Addresses
        /// </summary>
        const Int32 classBIPMaxValue = 191;
        /// <summary>
        /// First octect value = 223 for class C IP Addresses
        /// </summary>
        const Int32 classCIPMaxValue = 223;
        /// <summary>
        /// Number of dotted octets an address string must split into before any octet check runs;
        /// any other count makes the Verify methods return false and AutoGenerateSubMaskValue
        /// return 0.
        /// </summary>
        const Int32 ipFieldNumber = 4;

        /// <summary>
        /// When true, SetToServiceConversion also writes the LastConflictDetected attribute; when
        /// false, only SelectAcd, the timeout, the control word and the interface configuration are
        /// sent.
        /// </summary>
        public bool DownloadACDInfo;
        
        #endregion

        /// <summary>
        /// Convenience constructors default the instance to 1 and the controller data to null; all
        /// of them end in the four-argument constructor.
        /// </summary>
        public TCPIPObject():this(1,null)
        {
        }
        public TCPIPObject(IMicro800Data controllerData)
            : this(1, controllerData)
        {
        }
        public TCPIPObject(UInt16 instance)
            : this(instance, null)
        { 
        }
        /// <summary>
        /// Passes class 245 and the instance to CIPObject. The order matters: ConfigCapability is
        /// assigned before InterfaceConfiguration because the InterfaceConfiguration setter drops
        /// its value unless ConfigurationSettable is set, and 0x94 sets the DHCPClient (0x04),
        /// ConfigurationSettable (0x10) and AcdCapable (0x80) bits.
        /// </summary>
        public TCPIPObject(UInt16 instance, IMicro800Data controllerData) : base(245, instance, controllerData)
        {
            Status = new CStatus((UInt32)TCPIPObject.eConfigStatus.NotConfigured);
            ConfigCapability = new CConfigCapability(0x94);
            // A new object starts in DHCP startup mode, so the Verify methods accept it until it
            // is switched to static addressing.
            ConfControl = new CConfControl((UInt32)TCPIPObject.eStartupConfig.DHCPStartup);
            // PathSize 2 counts 16-bit words, which matches the four path bytes here; FromPacket
            // uses the same rule when it reads a path (2 words means 4 bytes).
            byte[] path = { 0x20, 0xF6, 0x24, 0x01 };
            PhysicalLink = new CPhysicalLink(2, path);
            InterfaceConfiguration = new CInterfaceConfiguration();
            HostName = string.Empty;
            ConflictDetected = new CLastConflictDetected();   
            SelectACD = true;
            // The timeout is set to 120 first; setting InactivityTimeoutEnabled to true then
            // changes the flag from its default false, so its setter writes the default timeout
            // again, leaving 120 and enabled.
            InactivityTimeout = DefaultInactivityTimeout;
            InactivityTimeoutEnabled = true;
        }
        #region CategoryProperties

        [ReadOnly(true), Category("TCP/IP Object Settings"), Description("Interface status")]
        public CStatus Status
        {
            get;
            set;
        }
        [ReadOnly(true), Category("TCP/IP Object Settings"), Description("Interface capability flags")]
        public CConfigCapability ConfigCapability
        {
            get;
            set;
        }
        [Category("TCP/IP Object Settings"), Description("Interface control flags")]
        public CConfControl ConfControl
        {
            get;
            set;
        }

        [ReadOnly(true), Category("TCP/IP Object Settings"), Description("Path to physical link object")]
        public CPhysicalLink PhysicalLink
        {
            get;
            set;
        }

        CInterfaceConfiguration infConfigData;

        /// <summary>
        /// The setter ignores the assignment while ConfigCapability.ConfigurationSettable is clear,
        /// so the previous configuration stays in place; FromPacket and the constructor depend on
        /// that bit being set when they assign a new instance.
        /// </summary>
        [Category("TCP/IP Object Settings"), Description("TCP/IP network interface configuration")]
        public CInterfaceConfiguration InterfaceConfiguration
        {
            get
            {
                return this.infConfigData;
            }
            set
            {
                if (ConfigCapability.ConfigurationSettable)
                {
                    this.infConfigData = value;
                }
            }
        }

        /// <summary>
        /// Backed by raw ASCII bytes in host_name. The getter returns an empty string for a missing
        /// or over-long buffer and trims NUL characters from both ends. The setter ignores null or
        /// strings longer than 64 characters and keeps the old bytes. ASCIIEncoding turns each
        /// non-ASCII character into '?', so the byte count equals the character count.
        /// </summary>
        [Category("TCP/IP Object Settings")]
        public string HostName
        {
            get
            {
                StringBuilder retStr = new StringBuilder();
                if (host_name != null && host_name.Length <= MaxHostnameLength)
                {
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    retStr.Append(encoding.GetString(host_name));
                }
                return retStr.ToString().Trim('\0');
            }
            set
            {
                if (value != null && value.Length <= MaxHostnameLength)
                {
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    host_name = encoding.GetBytes(value);
                }
            }
        }
        /// <summary>
        /// Written by the HostName setter and directly by FromPacket, which stores the device's
        /// bytes without the length check on characters the setter applies.
        /// </summary>
        byte[] host_name;

        [Category("TCP/IP Object Settings")]
        public bool SelectACD
        {
            get;
            set;
        }

        [Category("TCP/IP Object Settings"), Description("Structure containing information related to the last conflict detected")]
        public CLastConflictDetected ConflictDetected
        {
            get;
            set;
        }

        #endregion
        #region Metadata
        /// <summary>
        /// Sum of the smallest encodings of all attributes: 4 + 4 + 4 + 2 + 22 + 2 + 1 + 35 = 74
        /// bytes. The 2 is the host name length prefix (NameHeaderLength) and the 1 is the single
        /// SelectACD byte read in FromPacket.
        /// </summary>
        [Browsable(false)]
        public int MinDataSize
        {
            get
            {
                return (Status.DataSizeOfStatus +
                        ConfigCapability.DataSizeOfConfigcapability +
                        ConfControl.DataSizeOfConfigControl +
                        PhysicalLink.MindataSizeOfPhysicalLink +
                        InterfaceConfiguration.MinDataSizeOfInfConfiguration +
                        2 +
                        1 +
                        ConflictDetected.DataSizeOfLastConflictDetected);
            }
        }


        /// <summary>
        /// Bounds used by VerifyInactivityTimeout; 0 is the value stored while the timeout is
        /// disabled, and 120 is restored whenever it is enabled again.
        /// </summary>
        [Browsable(false)]
        public UInt16 MinInactivityTimeout{get{return PPICDConstants.MinInactivityTimeout;}}
        [Browsable(false)]
        public UInt16 MaxInactivityTimeout{get{return PPICDConstants.MaxInactivityTimeout;}}
        [Browsable(false)]
        public UInt16 DefaultInactivityTimeout{get{return 120;}}
        [Browsable(false)]
        public UInt16 DisabledInactivityTimeout{get{return 0;}}

        /// <summary>
        /// Returns early when the value does not change, so a custom timeout survives repeated
        /// assignments of the same flag. A real change overwrites the timeout: with a timeout of
        /// 300, setting false stores 0, and setting true again stores 120, not 300.
        /// </summary>
        [Category("TCP/IP Object Settings")]
        public bool InactivityTimeoutEnabled
        {
            get
            {
                return _inactivityTimeoutEnabled;
            }
            set
            {
                if (_inactivityTimeoutEnabled == value)
                {
                    return;
                }

                _inactivityTimeoutEnabled = value;

                if (_inactivityTimeoutEnabled)
                {
                    InactivityTimeout = DefaultInactivityTimeout;
                }
                else if (!_inactivityTimeoutEnabled)
                {
                    InactivityTimeout = DisabledInactivityTimeout;
                }
            }
        }

        /// <summary>
        /// No range check here; VerifyInactivityTimeout reports out-of-range values. Assigning the
        /// timeout does not change InactivityTimeoutEnabled.
        /// </summary>
        [Category("TCP/IP Object Settings")]
        public UInt16 InactivityTimeout
        {
            get
            {
                return _inactivityTimeout;
            }
            set
            {
                _inactivityTimeout = value;
            }                        
        }
                

        /// <summary>
        /// Follows the ShouldSerialize naming pattern that XmlSerializer and the property grid use
        /// to decide whether to write or show a property. With no controller data it follows the
        /// global Ethernet inactivity support flag; otherwise it requires a firmware major revision
        /// of at least R10_MAJORVERSION.
        /// </summary>
        public bool ShouldSerializeInactivityTimeout()
        {
            if (ControllerData == null)
            {
                return SuperTDB.Instance.IsEthernetInactivitySupported;
            }
            else
            {
                return ControllerData.FirmwareOSRevision.Major >= PPICDConstants.R10_MAJORVERSION;
            }
        }

        /// <summary>
        /// Same rule as ShouldSerializeInactivityTimeout, so the flag and the timeout value are
        /// either both written or both left out.
        /// </summary>
        public bool ShouldSerializeInactivityTimeoutEnabled()
        {
            if (ControllerData == null)
            {
                return SuperTDB.Instance.IsEthernetInactivitySupported;
            }
            else
            {
                return ControllerData.FirmwareOSRevision.Major >= PPICDConstants.R10_MAJORVERSION;
            }
        }

        /// <summary>
        /// Returns the SuperTDB identifier that marks this object as the TCP/IP object.
        /// </summary>
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_TCPIP;
        }
        #endregion          

        #region VerifyConfig
        public bool VerifyIP()
        {
            if ((UInt32)ConfControl.StartupConfig == (UInt32)TCPIPObject.eStartupConfig.StoreStartup)
            {
                string strIpAddress = Utility.ConvertUINTToIPString(InterfaceConfiguration.IPAddress);
                string[] ipStrArr = strIpAddress.Split('.');

                if (ipStrArr != null && ipStrArr.Length == ipFieldNumber)
                {
                    if (ipStrArr[0] == ClassAIPFirstFieldInvalid
                        || Utility.UInt16Parse(ipStrArr[0]) >= MulticastIPFirstField
                        || ipStrArr[3] == IPLastFieldInvalidZero
                        || ipStrArr[3] == IPLastFieldInvalidMax
                        || strIpAddress == BroadcastIP
                        || strIpAddress == ZeroIP
                        || ((ipStrArr[0] == LinkLocalIPFirstFieldInvalid) && (ipStrArr[1] == LinkLocalIPSecondFieldInvalid))
                        || ipStrArr[0] == IPFirstFieldInvalidZero)
                    {
                        return false;
                    }
                }
                else
                {
                    // Invalid IP Address cause it doesn't have all 4 fields
                    return false;
                }

                // A zero IP address is already rejected above through ZeroIP; this test rejects an
                // address that equals the configured gateway.
                if (InterfaceConfiguration.IPAddress != 0 && InterfaceConfiguration.IPAddress == InterfaceConfiguration.GatewayAddress)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only checked for static startup. Rejects the all-ones mask, then requires the set bits
        /// of NetworkMask to form one run from the most significant bit. For 0xFFFFFF00 the inverse
        /// 0xFF plus 1 is 0x100, and 0xFF AND 0x100 is 0, which is valid. For 0xFF00FF00 the
        /// inverse 0x00FF00FF plus 1 is 0x00FF0100, and their AND is 0x00FF0000, which is rejected.
        /// </summary>
        public bool VerifySubnet()
        {
            if ((UInt32)ConfControl.StartupConfig == (UInt32)TCPIPObject.eStartupConfig.StoreStartup)
            {
                string subnet = Utility.ConvertUINTToIPString(InterfaceConfiguration.NetworkMask);

                if (subnet == BroadcastIP)
                {
                    return false;
                }
                // For a mask of 0 the inverse is 0xFFFFFFFF and adding 1 wraps to 0 in an
                // unchecked context, so an all-zero mask passes this test.
                UInt32 subnetInvert = (~(InterfaceConfiguration.NetworkMask));
                UInt32 subnetInvert1 = subnetInvert + 1;
                if ((subnetInvert & subnetInvert1) != 0)
                {
                    // Invalid subnet mask, because bits are set to 0
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only checked for static startup. A zero gateway means none is set and is accepted at
        /// once. Otherwise the gateway must not start with 0 or 127, must be below 224 in its first
        /// octet, must not be broadcast or 169.254.x.x, must differ from the IP address, and must
        /// lie in the IP address's subnet.
        /// </summary>
        public bool VerifyGateway()
        {
            if ((UInt32)ConfControl.StartupConfig == (UInt32)TCPIPObject.eStartupConfig.StoreStartup)
            {
                string strGateWay = Utility.ConvertUINTToIPString(InterfaceConfiguration.GatewayAddress);

                if (strGateWay.Equals(ZeroIP))
                {
                    return true;
                }

                string[] ipStrArr = strGateWay.Split('.');
                UInt32 subnet = InterfaceConfiguration.NetworkMask;

                if (subnet == 0)
                {
                    subnet = AutoGenerateSubMaskValue();
                }

                if (ipStrArr != null && ipStrArr.Length == ipFieldNumber)
                {
                    bool notinSubnet = ((InterfaceConfiguration.IPAddress & subnet) != (InterfaceConfiguration.GatewayAddress & subnet));

                    if ((ipStrArr[0] == ClassAIPFirstFieldInvalid
                         || Utility.UInt16Parse(ipStrArr[0]) >= MulticastIPFirstField
                         || strGateWay == BroadcastIP
                         || ((ipStrArr[0] == LinkLocalIPFirstFieldInvalid) && (ipStrArr[1] == LinkLocalIPSecondFieldInvalid)))
                        || notinSubnet
                        || ipStrArr[0] == IPFirstFieldInvalidZero)
                    {
                        return false;
                    }
                        
                }
                else
                {
                    // Invalid IP Address
                    return false;
                }
                // The zero-gateway case already returned above, so this rejects a gateway equal to
                // the device's own IP address.
                if (InterfaceConfiguration.GatewayAddress != 0 && InterfaceConfiguration.IPAddress == InterfaceConfiguration.GatewayAddress)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Range-checks the timeout only when Ethernet inactivity is supported globally and the
        /// timeout is enabled; a disabled timeout of 0 therefore passes. This uses the global
        /// support flag even when ControllerData is present, unlike the ShouldSerialize methods.
        /// </summary>
        public bool VerifyInactivityTimeout()
        {
            bool retStatus = true;

            if (SuperTDB.Instance.IsEthernetInactivitySupported && InactivityTimeoutEnabled)
            {
                if (InactivityTimeout < MinInactivityTimeout || InactivityTimeout > MaxInactivityTimeout)
                {
                    retStatus = false;
                }
            }

            return retStatus;
        }
        #endregion

        #region Data Conversion to or from other data structure

        public UInt32 AutoGenerateSubMaskValue()
        {
            string[]ipStrArr = Utility.ConvertUINTToIPString(InterfaceConfiguration.IPAddress).Split('.');
            if (ipStrArr != null && ipStrArr.Length == ipFieldNumber)
            {
                Int32 firstFieldNum = Utility.Int32Parse(ipStrArr[0]);
                if (firstFieldNum >= 0 && firstFieldNum <= classAIPMaxValue)
                {
                    return Utility.ConvertIPStringToUINT(classASubnetMask);
                }
                else if (firstFieldNum <= classBIPMaxValue)
                {
                    return Utility.ConvertIPStringToUINT(classBSubnetMask);
                }
                else if (firstFieldNum <= classCIPMaxValue)
                {
                    return Utility.ConvertIPStringToUINT(classCSubnetMask);
                }
                else
                {
                    return Utility.ConvertIPStringToUINT(classDSubnetMask);
                }
            }

            return 0;
        }

        /// <summary>
        /// Defines which services should be used to upload/download the object, pass that information
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(DeviceConfigurationServiceInterface.eUploadDownload uploadDownloadType)
        {
            // A download is carried out with the Set action and an upload with the Get action;
            // ActionToServiceConversion later expands either GUID into CIP commands. Both cases
            // pass the same value 22 to UploadDownloadInfo.
            if (eUploadDownload.Download == uploadDownloadType)
            {
                List<Guid> rsList = new List<Guid>();
                rsList.Add(SuperTDBConstants.GUID_Set);
                return new UploadDownloadInfo(eUploadDownload.Download, rsList, 22);
            }
            else
            {
                List<Guid> gsList = new List<Guid>();
                gsList.Add(SuperTDBConstants.GUID_Get);
                return new UploadDownloadInfo(eUploadDownload.Upload, gsList, 22);
            }
        }
        /// <summary>
        /// Decodes one reply to a GetAttributeSingle command built by GetToServiceConversion;
        /// replies for any other service code are ignored. The command's attribute number selects
        /// the branch. Each branch checks the reply length, creates a missing sub-object and reads
        /// little-endian values with BinaryReader. A short reply throws ArgumentException, and a
        /// null command or empty data throws ArgumentNullException.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            if (cmd == null)
            {
                throw new ArgumentNullException();
            }
            if (data == null || data.Count() <= 0)
            {
                throw new ArgumentNullException();
            }
            if (cmd.ServiceCode() == (byte)eCIPService.GetAttributeSingle)
            {
                using (MemoryStream inStream = new MemoryStream(data))
                {
                    using (BinaryReader inReader = new BinaryReader(inStream))
                    {
                        if (cmd.Attribute() == (UInt16)CIPTCPInterfaceAttribute.InterfaceStatus)
                        {
                            // If Insufficient data send the Error
                            if (data.Count() < Status.DataSizeOfStatus)
                            {
                                throw new ArgumentException();
                            }

                            if (Status == null)
                            {
                                Status = new CStatus();
                            }

                            // The whole 32-bit status word is replaced; CStatus then exposes its
                            // bits as properties.
                            this.Status.StatusValue = inReader.ReadUInt32();
                        }
                        else if (cmd.Attribute() == (UInt16)CIPTCPInterfaceAttribute.InterfaceCapability)
                        {
                            // If Insufficient data send the Error
                            if (data.Count() < ConfigCapability.DataSizeOfConfigcapability)
                            {
                                throw new ArgumentException();
                            }

                            if (ConfigCapability == null)
                            {
                                ConfigCapability = new CConfigCapability();
                            }

                            this.ConfigCapability.CapabilityValue = inReader.ReadUInt32();
                        }
                        else if (cmd.Attribute() == (UInt16)CIPTCPInterfaceAttribute.InterfaceControl)
                        {
                            // If Insufficient data send the Error
                            if (data.Count() < ConfControl.DataSizeOfConfigControl)
                            {
                                throw new ArgumentException();
                            }

                            if (ConfControl == null)
                            {
                                ConfControl = new CConfControl();
                            }

                            this.ConfControl.ControlValue = inReader.ReadUInt32();
                        }
                        else if (cmd.Attribute() == (UInt16)CIPTCPInterfaceAttribute.PhysicalLink)
                        {
                            // The reply is a UInt16 path size in words followed by that many words
                            // of path. A size above 6 is ignored, leaving the previous path in
                            // place. For size 2 the reply must hold at least 2 + 4 = 6 bytes, and
                            // 4 path bytes are read into a new array.
                            if (PhysicalLink == null)
                            {
                                PhysicalLink = new CPhysicalLink();
                            }
                            if (data.Count() < PhysicalLink.MindataSizeOfPhysicalLink)
                            {
                                throw new ArgumentException();
                            }
                            UInt16 tempPathSize = inReader.ReadUInt16();

                            if (tempPathSize <= MaxPhysicalLinkPathSize)
                            {
                                this.PhysicalLink.PathSize = tempPathSize;
                                if (data.Count() < (PhysicalLink.MindataSizeOfPhysicalLink + (PhysicalLink.PathSize * 2)))
                                {
                                    throw new ArgumentException();
                                }
                                PhysicalLink.Path = new byte[tempPathSize * 2];
                                inReader.Read(PhysicalLink.Path, 0, (tempPathSize * 2));
                            }
                        }
                        else if (cmd.Attribute() == (UInt16)CIPTCPInterfaceAttribute.InterfaceConfiguration)
                        {
                            if (InterfaceConfiguration == null)
                            {
                                InterfaceConfiguration = new CInterfaceConfiguration();
                            }

                            // The reply holds five UInt32 values (IP, mask, gateway and two name
                            // servers, 20 bytes), then a UInt16 domain length, then the domain
                            // bytes. The second length check adds the domain length to the 22-byte
                            // minimum. A domain longer than 48 bytes is skipped, and the previous
                            // DomainName stays.
                            if (data.Count() < InterfaceConfiguration.MinDataSizeOfInfConfiguration)
                            {
                                throw new ArgumentException();
                            }
                            InterfaceConfiguration.IPAddress = inReader.ReadUInt32();
                            this.InterfaceConfiguration.NetworkMask = inReader.ReadUInt32();
                            this.InterfaceConfiguration.GatewayAddress = inReader.ReadUInt32();
                            this.InterfaceConfiguration.NameServer = inReader.ReadUInt32();
                            this.InterfaceConfiguration.NameServer2 = inReader.ReadUInt32();
                            UInt16 domainLength = inReader.ReadUInt16();
                            if (data.Count() < (InterfaceConfiguration.MinDataSizeOfInfConfiguration + domainLength))
                            {
                                throw new ArgumentException();
                            }
                            if (domainLength == 0)
                            {
                                // Going through the DomainName setter stores an empty byte array,
                                // which the byte[] conversion later writes as a zero length
                                // prefix.
                                this.InterfaceConfiguration.DomainName = String.Empty;
                            }
                            else if (domainLength <= MaxDomainNameLength)
                            {
                                StringBuilder tempStr = new StringBuilder();
                                byte[] tempByteArr = new byte[domainLength];
                                inReader.Read(tempByteArr, 0, domainLength);
                                ASCIIEncoding encoding = new ASCIIEncoding();
                                tempStr.Append(encoding.GetString(tempByteArr));
                                this.InterfaceConfiguration.DomainName = tempStr.ToString();
                            }
                        }
                        else if (cmd.Attribute() == (UInt16)CIPTCPInterfaceAttribute.HostName)
                        {
                            // The reply is a UInt16 length followed by that many ASCII bytes. A
                            // zero length clears the host name. A length above 64 passes the size
                            // checks but stores nothing, so the old host name remains. The bytes
                            // are written to host_name directly rather than through the HostName
                            // setter.
                            if (data.Count() < NameHeaderLength)
                            {
                                throw new ArgumentException();
                            }

                            UInt16 hostnameLength = inReader.ReadUInt16();
                            if (data.Count() < NameHeaderLength + hostnameLength)
                            {
                                throw new ArgumentException();
                            }
                            if (hostnameLength == 0)
                            {
                                this.host_name = new byte[0];
                            }
                            else if (hostnameLength <= MaxHostnameLength)
                            {
                                this.host_name = new byte[hostnameLength];
                                inReader.Read(this.host_name, 0, hostnameLength);
                            }
                        }

                        else if (cmd.Attribute() == (UInt16)CIPTCPInterfaceAttribute.SelectAcd)
                        {
                            if (data.Count() < 1)
                            {
                                throw new ArgumentException();
                            }

                            // ReadBoolean consumes one byte and treats any non-zero value as true.
                            this.SelectACD = inReader.ReadBoolean();
                        }
                        else if (cmd.Attribute() == (UInt16)CIPTCPInterfaceAttribute.LastConflictDetected)
                        {
                            // Expects the activity byte followed by the 6-byte remote MAC and the
                            // 28-byte ARP message, 35 bytes in all. The two buffers are filled in
                            // place, so they must already exist with those lengths, as the default
                            // CLastConflictDetected constructor ensures.
                            if (data.Count() < ConflictDetected.DataSizeOfLastConflictDetected)
                            {
                                throw new ArgumentException();
                            }

                            if (ConflictDetected == null)
                            {
                                ConflictDetected = new CLastConflictDetected();
                            }
                            this.ConflictDetected.AcdActivity = (eACDMode)inReader.ReadByte();
                            inReader.Read(ConflictDetected.RemoteMAC, 0, RemoteMacLength);
                            inReader.Read(ConflictDetected.ArpPdu, 0, ARPMessageLength);
                        }
                        else if ((cmd.Attribute() == (UInt16)CIPTCPInterfaceAttribute.InactivityTimeout) && (data.Count() <= _encapsulationInactivityTimeoutLength))
                        {
                            // The backing fields are set directly: going through the
                            // InactivityTimeoutEnabled setter would overwrite the device's timeout
                            // with 0 or 120. Enabled is derived from the value, so a reply of 0
                            // means disabled and any other value means enabled with that timeout.
                            _inactivityTimeout = inReader.ReadUInt16();
                            _inactivityTimeoutEnabled = _inactivityTimeout > DisabledInactivityTimeout;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the Get and Set action GUIDs to this object's attribute commands; any other action
        /// is handled by CIPObject.
        /// </summary>
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            if (action == (SuperTDBConstants.GUID_Get))
            {
                return GetToServiceConversion();
            }
            else if (action == (SuperTDBConstants.GUID_Set))
            {
                return SetToServiceConversion();
            }
            else
            {
                return base.ActionToServiceConversion(action);
            }
        }


        /// <summary>
        /// Builds eight GetAttributeSingle commands, one per attribute, or nine when Ethernet
        /// inactivity is supported. Each uses FromPacket as its response callback, so every reply
        /// is decoded by the branch matching its attribute. Adding an attribute here needs a
        /// matching branch in FromPacket, or its reply is silently ignored.
        /// </summary>
        private List<ICIPServiceCommand> GetToServiceConversion()
        {
            List<ICIPServiceCommand> listCmd = new List<ICIPServiceCommand>();

            listCmd.Add(GetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.InterfaceStatus, new ResponseCallback(FromPacket)));
            listCmd.Add(GetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.InterfaceCapability, new ResponseCallback(FromPacket)));
            listCmd.Add(GetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.InterfaceControl, new ResponseCallback(FromPacket)));
            listCmd.Add(GetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.PhysicalLink, new ResponseCallback(FromPacket)));
            listCmd.Add(GetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.InterfaceConfiguration, new ResponseCallback(FromPacket)));
            listCmd.Add(GetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.HostName, new ResponseCallback(FromPacket)));
            listCmd.Add(GetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.SelectAcd, new ResponseCallback(FromPacket)));
            listCmd.Add(GetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.LastConflictDetected, new ResponseCallback(FromPacket)));
            if (SuperTDB.Instance.IsEthernetInactivitySupported)
            {
                listCmd.Add(GetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.InactivityTimeout, new ResponseCallback(FromPacket)));
            }
            return listCmd;
        }

        /// <summary>
        /// Serializes the writable attributes up front through the nested types' explicit byte[]
        /// conversions, then queues the commands in order: SelectAcd, LastConflictDetected when
        /// DownloadACDInfo is set, the inactivity timeout when supported, the control word, and the
        /// interface configuration for static startup only. Status, capability, physical link and
        /// host name are never written.
        /// </summary>
        private List<ICIPServiceCommand> SetToServiceConversion()
        {
            List<ICIPServiceCommand> serviceList = new List<ICIPServiceCommand>();

            byte[] conf = (byte[])ConfControl;
            byte[] inter = (byte[])InterfaceConfiguration;
            // SelectAcd is sent as a single byte, 1 for true and 0 for false, matching the one
            // byte FromPacket reads back.
            byte[] acddata = { (byte)(this.SelectACD?1:0) };
            byte[] lastdata = (byte[])ConflictDetected;

            serviceList.Add(SetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.SelectAcd, acddata));
            if (DownloadACDInfo)
            {
                serviceList.Add(SetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.LastConflictDetected, lastdata));
            }

            if (SuperTDB.Instance.IsEthernetInactivitySupported)
            {
                // The UInt16 timeout becomes two bytes in the machine's byte order, which is
                // little-endian on typical Windows hardware and matches the ReadUInt16 decoding in
                // FromPacket.
                byte[] inactivityData = BitConverter.GetBytes(this.InactivityTimeout);
                serviceList.Add(SetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.InactivityTimeout, inactivityData));
            }            
            
            //Set Control then Interface Data so that Control Object is set before the interface data is set
            serviceList.Add(SetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.InterfaceControl, conf));
            // In BOOTP or DHCP mode the device obtains its addresses itself, so the stored IP
            // configuration is not sent.
            if ((UInt32)ConfControl.StartupConfig == (UInt32)TCPIPObject.eStartupConfig.StoreStartup)
            {
                serviceList.Add(SetAttributeSingle(Instance, (UInt16)CIPTCPInterfaceAttribute.InterfaceConfiguration, inter));
            }
        
            return serviceList;
        }
        /// <summary>
        /// Restore the configured configuration
        /// </summary>
        public void Restoreconfiguration()
        {
            ConfigCapability.ConfigurationSettable = true;
            ConfigCapability.AcdCapable = true;
            ConfControl.StartupConfig = TCPIPObject.eStartupConfig.DHCPStartup;
            HostName = String.Empty;
        }
        /// <summary>
        /// Clear the ARP Message
        /// </summary>
        public void ARPmessageClear()
        {
            Array.Clear(ConflictDetected.ArpPdu, 0, ConflictDetected.ArpPdu.Length);
        }
        #endregion
        #region RuntimeMethodsustomation
        /// <summary>
        /// Reports whether the capability word allows a startup mode: static needs
        /// ConfigurationSettable, BOOTP needs BOOTPClient and DHCP needs DHCPClient. Any other enum
        /// value returns false.
        /// </summary>
        public static bool IsStartupAvailable(TCPIPObject.eStartupConfig startup, CConfigCapability capability)
        {
            bool startupEnabled = false;
            switch (startup)
            {
                case TCPIPObject.eStartupConfig.StoreStartup:
                    if (capability.ConfigurationSettable)
                        startupEnabled = true;
                    break;
                case TCPIPObject.eStartupConfig.BootpStartup:
                    if (capability.BOOTPClient)
                        startupEnabled = true;
                    break;
                case TCPIPObject.eStartupConfig.DHCPStartup:
                    if (capability.DHCPClient)
                        startupEnabled = true;
                    break;
            }
            return startupEnabled;
        }

        /// <summary>
        /// Returns the localized caption for a startup mode, or an empty string for a value outside
        /// the three defined modes.
        /// </summary>
        public static string GetStartupMessage(TCPIPObject.eStartupConfig startup)
        {
            string startupMsg = "";
            switch (startup)
            {
                case TCPIPObject.eStartupConfig.StoreStartup:
                    startupMsg = DataAndMetadataRes.TCPIPObjectStaticStartupCaption;
                    break;
                case TCPIPObject.eStartupConfig.BootpStartup:
                    startupMsg = DataAndMetadataRes.TCPIPObjectBOOTPStartupCaption;
                    break;
                case TCPIPObject.eStartupConfig.DHCPStartup:
                    startupMsg = DataAndMetadataRes.TCPIPObjectDHCPStartupCaption;
                    break;
            }
            return startupMsg;
        }
        
        /// <summary>
        /// eConfigStatus and eStartupConfig values equal the low four bits of the status and
        /// control words, so the getters in CStatus and CConfControl can cast those bits directly.
        /// eACDMode values are the first byte of the conflict record.
        /// </summary>
        public enum eConfigStatus : uint { NotConfigured = 0, ConfServer = 1, ConfHardware = 2 };
        public enum eStartupConfig : uint { StoreStartup = 0, BootpStartup = 1, DHCPStartup = 2 };
        public enum eACDMode : byte { NoConflictDetected, ProbeIpv4Address, OngoingDetection, SemiActiveProbe };
        /// <summary>
        /// Wraps the 32-bit interface status word: the low four bits hold the configuration status,
        /// 0x10 is McastPending, 0x20 is InterfaceConfigPending and 0x80 is AcdFault. Bit 0x40 and
        /// the bits above 0x80 are kept in StatusValue but have no property.
        /// </summary>
        [Serializable]
        public class CStatus
        {
            uint statusData;

            public CStatus()
            {
                statusData = 0;
            }
            public CStatus(uint value)
            {
                statusData = value;
            }
            public TCPIPObject.eConfigStatus InterfaceConfigureStatus
            {
                get
                {
                    return (TCPIPObject.eConfigStatus)((uint)statusData & (uint)0x0F);
                }
                // Clears the low nibble and writes the new code while keeping the other bits. For
                // example, 0x21 set to ConfHardware becomes 0x22. An undefined value clears the
                // nibble, which reads back as NotConfigured.
                set
                {
                    switch (value)
                    {
                        case TCPIPObject.eConfigStatus.NotConfigured:
                            statusData &= ~0x0Fu;
                            break;
                        case TCPIPObject.eConfigStatus.ConfServer:
                            statusData = (statusData & ~0x0Fu) | 0x01u;
                            break;
                        case TCPIPObject.eConfigStatus.ConfHardware:
                            statusData = (statusData & ~0x0Fu) | 0x02u;
                            break;
                        default:
                            statusData &= ~0x0Fu;
                            break;
                    }
                }
            }
            public bool McastPending
            {
                get
                {
                    return ((statusData & 0x10u) != 0);
                }
                set
                {
                    statusData = value ? statusData | 0x10u : statusData & ~0x10u;
                }
            }
            public bool InterfaceConfigPending
            {
                get
                {
                    return ((statusData & 0x20u) != 0);
                }
                set
                {
                    statusData = value ? statusData | 0x20u : statusData & ~0x20u;
                }
            }
            public bool AcdFault
            {
                get
                {
                    return ((statusData & 0x80u) != 0);
                }
                set
                {
                    statusData = value ? statusData | 0x80u : statusData & ~0x80u;
                }
            }
            [Browsable(false)]
            public uint StatusValue
            {
                get
                {
                    return statusData;
                }
                set
                {
                    statusData = value;
                }
            }
            [Browsable(false)]
            public int DataSizeOfStatus
            {
                get { return 4; }
            }

            /// <summary>
            /// Two statuses are equal when their whole 32-bit words match, including bits without a
            /// property.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool isEqual = false;
                if (obj != null)
                {
                    CStatus status = obj as CStatus;
                    if (status != null)
                    {
                        isEqual = status.StatusValue == this.StatusValue;
                    }
                }
                return isEqual;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        /// <summary>
        /// Wraps the 32-bit capability word, with one flag per bit from 0x01 (BOOTPClient) to 0x80
        /// (AcdCapable); the constructor default of 0x94 sets DHCPClient, ConfigurationSettable and
        /// AcdCapable.
        /// </summary>
        [Serializable]
        public class CConfigCapability
        {
            uint configcapabilityData;

            public CConfigCapability()
            {
                configcapabilityData = 0;
            }
            public CConfigCapability(uint value)
            {
                configcapabilityData = value;
            }
            public bool BOOTPClient
            {
                get
                {
                    return ((configcapabilityData & 0x01u) != 0);
                }
                set
                {
                    configcapabilityData = value ? configcapabilityData | 0x01u : configcapabilityData & ~0x01u;
                }
            }
            public bool DNSClient 
            {
                get
                {
                    return ((configcapabilityData & 0x02u) != 0);
                }
                set
                {
                    configcapabilityData = value ? configcapabilityData | 0x02u : configcapabilityData & ~0x02u;
                }
            }
            public bool DHCPClient
            {
                get
                {
                    return ((configcapabilityData & 0x04u) != 0);
                }
                set
                {
                    configcapabilityData = value ? configcapabilityData | 0x04u : configcapabilityData & ~0x04u;
                }
            }
            public bool DHCPDNSUpdate
            {
                get
                {
                    return ((configcapabilityData & 0x08u) != 0);
                }
                set
                {
                    configcapabilityData = value ? configcapabilityData | 0x08u : configcapabilityData & ~0x08u;
                }
            }
            /// <summary>
            /// Besides describing the device, this bit gates the TCPIPObject.InterfaceConfiguration
            /// setter and selects whether static startup is offered in IsStartupAvailable.
            /// </summary>
            public bool ConfigurationSettable
            {
                get
                {
                    return ((configcapabilityData & 0x10u) != 0);
                }
                set
                {
                    configcapabilityData = value ? configcapabilityData | 0x10u : configcapabilityData & ~0x10u;
                }
            }
            public bool HardwareConfigurable
            {
                get
                {
                    return ((configcapabilityData & 0x20u) != 0);
                }
                set
                {
                    configcapabilityData = value ? configcapabilityData | 0x20u : configcapabilityData & ~0x20u;
                }
            }
            /// <summary>
            /// GetInternetProtocolChange reads this flag on the online object to cancel the
            /// go-offline request.
            /// </summary>
            public bool RequiresReset
            {
                get
                {
                    return ((configcapabilityData & 0x40u) != 0);
                }
                set
                {
                    configcapabilityData = value ? configcapabilityData | 0x40u : configcapabilityData & ~0x40u;
                }
            }
            public bool AcdCapable
            {
                get
                {
                    return ((configcapabilityData & 0x80u) != 0);
                }
                set
                {
                    configcapabilityData = value ? configcapabilityData | 0x80u : configcapabilityData & ~0x80u;
                }
            }
            [Browsable(false)]
            public uint CapabilityValue
            {
                get
                {
                    return configcapabilityData;
                }
                set
                {
                    configcapabilityData = value;
                }
            }
            [Browsable(false)]
            public int DataSizeOfConfigcapability
            {
                get { return 4; }
            }

            public override bool Equals(object obj)
            {
                bool isEqual = false;
                if (obj != null)
                {
                    CConfigCapability capability = obj as CConfigCapability;
                    if (capability != null)
                    {
                        isEqual = capability.CapabilityValue == this.CapabilityValue;
                    }
                }
                return isEqual;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        /// <summary>
        /// Wraps the 32-bit control word: the low four bits hold the startup mode and 0x10 is
        /// DNSEnable.
        /// </summary>
        [Serializable]
        public class CConfControl
        {
            uint configcontrolData;

            public CConfControl()
            {
                configcontrolData = 0;
            }
            public CConfControl(uint value)
            {
                configcontrolData = value;
            }
            public TCPIPObject.eStartupConfig StartupConfig
            {
                get
                {
                    return (TCPIPObject.eStartupConfig)((uint)configcontrolData & (uint)0x0F);
                }
                // Clears the low nibble and writes the mode code while keeping DNSEnable and the
                // upper bits. For example, 0x12 (DNS on, DHCP) set to StoreStartup becomes 0x10.
                // An undefined value falls back to StoreStartup.
                set
                {
                    switch (value)
                    {
                        case TCPIPObject.eStartupConfig.StoreStartup:
                            configcontrolData &= ~0x0Fu;
                            break;
                        case TCPIPObject.eStartupConfig.BootpStartup:
                            configcontrolData = (configcontrolData & ~0x0Fu) | 0x01u;
                            break;
                        case TCPIPObject.eStartupConfig.DHCPStartup:
                            configcontrolData = (configcontrolData & ~0x0Fu) | 0x02u;
                            break;
                        default:
                            configcontrolData &= ~0x0Fu;
                            break;
                    }
                }
            }
            public bool DNSEnable
            {
                get
                {
                    return ((configcontrolData & 0x10u) != 0);
                }
                set
                {
                    configcontrolData = value ? configcontrolData | 0x10u : configcontrolData & ~0x10u;
                }
            }
            [Browsable(false)]
            public uint ControlValue
            {
                get
                {
                    return configcontrolData;
                }
                set
                {
                    configcontrolData = value;
                }
            }
            [Browsable(false)]
            public int DataSizeOfConfigControl
            {
                get { return 4; }
            }

            /// <summary>
            /// Used to Convert the ConfControl Class to the CIP Octet Array and pass over a link
            /// </summary>
            /// <param name="confcontrol"></param>
            /// <returns></returns>
            public static explicit operator byte[](TCPIPObject.CConfControl confcontrol)
            {
                // Produces the 4-byte encoding of ControlValue from BitConverter, in the machine's
                // byte order; arrIndex and cmdArrIndex are both 0, so the array is just those four
                // bytes.
                int arrIndex = 0;
                int cmdArrIndex = 0;

                byte[] dataBits = BitConverter.GetBytes(confcontrol.ControlValue);

                byte[] cmdrequest = new byte[arrIndex + dataBits.Count()];

                dataBits.CopyTo(cmdrequest, cmdArrIndex);

                return cmdrequest;
            }

            public override bool Equals(object obj)
            {
                bool isEqual = false;

                if (obj != null)
                {
                    CConfControl controlObj = obj as CConfControl;
                    if (controlObj != null)
                    {
                        isEqual = controlObj.ControlValue == this.ControlValue;
                    }
                }
                return isEqual;

            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        /// <summary>
        /// Holds the path from this interface to its physical link object as a size in 16-bit words
        /// plus the raw path bytes.
        /// </summary>
        [Serializable]
        public class CPhysicalLink
        {
            public CPhysicalLink()
            {
               
            }
            /// <summary>
            /// A path size above 6 is ignored, leaving PathSize 0 and Path null. The caller must
            /// supply PathSize * 2 bytes, since that is not checked here.
            /// </summary>
            public CPhysicalLink(UInt16 pathsize, byte[]  linkpath)
            {
                if(pathsize <= MaxPhysicalLinkPathSize)
                {
                    PathSize = pathsize;
                    Path = linkpath;                
                }
            }
            [Description("Path to physical link object ")]
            public UInt16 PathSize
            {
                get;
                set;
            }
           
            [Description("Path to physical link object")]
            public byte[] Path
            {
                get;
                set;
            }
            [Browsable(false)]
            public int MindataSizeOfPhysicalLink
            {
                get { return 2; }
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Equal when the word counts match and Utility.ArrayCompare accepts both path arrays.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool isEqual = false;

                if (obj != null)
                {
                    CPhysicalLink path = obj as CPhysicalLink;
                    if (path != null)
                    {
                        isEqual = path.PathSize == this.PathSize
                                    && Utility.ArrayCompare(path.Path, this.Path);
                    }
                }

                return isEqual;
            }

        }
        /// <summary>
        /// Holds the static IP settings as raw UInt32 values, exactly as read from or written to
        /// the device, plus the domain name as ASCII bytes.
        /// </summary>
        [Serializable]
        public class CInterfaceConfiguration
        {
            /// <summary>
            /// Backing bytes for DomainName; the byte[] conversion reads this field directly for
            /// the length prefix and body.
            /// </summary>
            private byte[] domainName;
            public CInterfaceConfiguration()
            {
                 IPAddress = 0;
                 NetworkMask = 0;
                 GatewayAddress = 0;
                 NameServer = 0;
                 NameServer2 = 0;
                DomainName = String.Empty;               
            }
            public CInterfaceConfiguration(uint ipaddress,
                                            uint networkmask,
                                            uint gatewayaddress,
                                            uint nameserver,
                                            uint nameserver2,
                                            string domainname)
            {
                IPAddress = ipaddress;
                NetworkMask = networkmask;
                GatewayAddress = gatewayaddress;
                NameServer = nameserver;
                NameServer2 = nameserver2;
                DomainName = domainname;
            }
            [Category("TCP/IP Object Settings")]
            public uint IPAddress
            {
                get;
                set;
            }
            [Category("TCP/IP Object Settings")]
            public uint NetworkMask
            {
                get;
                set;
            }
            [Category("TCP/IP Object Settings")]
            public uint GatewayAddress
            {
                get;
                set;
            }
            [Category("TCP/IP Object Settings")]
            public uint NameServer
            {
                get;
                set;
            }
            [Category("TCP/IP Object Settings")]
            public uint NameServer2
            {
                get;
                set;
            }
            /// <summary>
            /// Same rules as TCPIPObject.HostName, with a 48-byte limit: null or longer strings are
            /// ignored, and the getter trims NUL characters.
            /// </summary>
            [Category("TCP/IP Object Settings")]
            public string DomainName
            {
                get
                {
                    StringBuilder retStr = new StringBuilder();
                    if (domainName != null && domainName.Length <= MaxDomainNameLength)
                    {
                        ASCIIEncoding encoding = new ASCIIEncoding();
                        retStr.Append(encoding.GetString(domainName));
                    }
                    return retStr.ToString().Trim('\0');
                }
                set
                {
                    if (value != null && value.Length <= MaxDomainNameLength)
                    {
                        ASCIIEncoding encoding = new ASCIIEncoding();
                        domainName = encoding.GetBytes(value);
                    }
                }
            }
            [Browsable(false)]
            public int MinDataSizeOfInfConfiguration
            {
                get { return 22; }//5 Fields*4 each (20)+ 1 Field*2(2)=22
            }

            /// <summary>
            /// Used to Convert the InterfaceConfiguration Class to the ACD Octet Array and pass over a link
            /// </summary>
            /// <param name="interfaceconfiguration"></param>
            /// <returns></returns>
            public static explicit operator byte[](TCPIPObject.CInterfaceConfiguration interfaceconfiguration)
            {
                int arrIndex = 0;
                int cmdArrIndex = 0;

                byte[] dataBits = BitConverter.GetBytes(interfaceconfiguration.IPAddress);
                int onefieldIndex = arrIndex + dataBits.Count();

                int cmdonefieldIndex = cmdArrIndex + dataBits.Count();
                byte[] dataBits1 = BitConverter.GetBytes(interfaceconfiguration.NetworkMask);
                int twofieldIndex = onefieldIndex + dataBits1.Count();
                int cmdtwofieldIndex = cmdonefieldIndex + dataBits1.Count();
                byte[] dataBits2 = BitConverter.GetBytes(interfaceconfiguration.GatewayAddress);
                int threefieldIndex = twofieldIndex + dataBits2.Count();
                int cmdthreefieldIndex = cmdtwofieldIndex + dataBits2.Count();
                byte[] dataBits3 = BitConverter.GetBytes(interfaceconfiguration.NameServer);
                int fourfieldIndex = threefieldIndex + dataBits3.Count();
                int cmdfourfieldIndex = cmdthreefieldIndex + dataBits3.Count();
                byte[] dataBits4 = BitConverter.GetBytes(interfaceconfiguration.NameServer2);
                int fivefieldIndex = fourfieldIndex + dataBits4.Count();
                int cmdfivefieldIndex = cmdfourfieldIndex + dataBits4.Count();

                byte[] dataBits5 = new byte[TCPIPObject.NameHeaderLength];
                BitConverter.GetBytes((UInt16)interfaceconfiguration.domainName.Length).CopyTo(dataBits5, 0);

                int domainpaddedlength = 0;
                // An odd-length domain gets one extra byte so the block ends on a 16-bit boundary;
                // the new array is zero-filled, and the pad byte is also written as 0 explicitly.
                if (interfaceconfiguration.domainName.Length % 2 == 1) //Pad to even Length
                {
                    domainpaddedlength = TCPIPObject.NameHeaderLength + interfaceconfiguration.domainName.Length + 1;
                }
                else
                {
                    domainpaddedlength = TCPIPObject.NameHeaderLength + interfaceconfiguration.domainName.Length;
                }
                byte[] dataBits6 = new byte[domainpaddedlength];
                if (dataBits5 != null && dataBits6 != null)
                {
                    dataBits5.CopyTo(dataBits6, 0);
                    interfaceconfiguration.domainName.CopyTo(dataBits6, TCPIPObject.NameHeaderLength);
                }
                if (interfaceconfiguration.domainName.Length % 2 == 1) // Pad to even length
                {
                    dataBits6[domainpaddedlength - 1] = 0;
                }

                // fivefieldIndex is the 20 bytes of the five numeric fields, so the domain block
                // starts at offset 20.
                byte[] cmdrequest = new byte[fivefieldIndex + dataBits6.Count()];

                dataBits.CopyTo(cmdrequest, cmdArrIndex);
                dataBits1.CopyTo(cmdrequest, cmdonefieldIndex);
                dataBits2.CopyTo(cmdrequest, cmdtwofieldIndex);
                dataBits3.CopyTo(cmdrequest, cmdthreefieldIndex);
                dataBits4.CopyTo(cmdrequest, cmdfourfieldIndex);
                dataBits6.CopyTo(cmdrequest, cmdfivefieldIndex);

                return cmdrequest;
            }

            /// <summary>
            /// Compares all five numeric fields and the decoded DomainName string, so two objects
            /// whose raw domain bytes differ only by trailing NULs compare equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool isEqual = false;

                if (obj != null)
                {
                    CInterfaceConfiguration interfaceObj = obj as CInterfaceConfiguration;
                    if (interfaceObj != null)
                    {
                        isEqual = interfaceObj.IPAddress == this.IPAddress
                                    && interfaceObj.NetworkMask == this.NetworkMask
                                    && interfaceObj.GatewayAddress == this.GatewayAddress
                                    && interfaceObj.NameServer == this.NameServer
                                    && interfaceObj.NameServer2 == this.NameServer2
                                    && interfaceObj.DomainName == this.DomainName; 
                    }
                }

                return isEqual;

            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Copies field by field into an existing instance instead of replacing the reference;
            /// DomainName goes through the setter, so the target gets its own byte array.
            /// </summary>
            public void CopyTo(CInterfaceConfiguration  config)
            {
                config.IPAddress = this.IPAddress;
                config.NetworkMask = this.NetworkMask;
                config.GatewayAddress = this.GatewayAddress;
                config.NameServer = this.NameServer;
                config.NameServer2 = this.NameServer2;
                config.DomainName = this.DomainName;
            }
        }
        /// <summary>
        /// Holds the device's last address conflict record: an activity code, the 6-byte MAC of the
        /// conflicting node and the 28-byte ARP message that revealed the conflict.
        /// </summary>
        [Serializable]
        public class CLastConflictDetected
        {
            
            /// <summary>
            /// Allocates both buffers at their fixed sizes; FromPacket reads into these buffers in
            /// place and needs them to exist.
            /// </summary>
            public CLastConflictDetected()
            {
                AcdActivity = eACDMode.NoConflictDetected;
                RemoteMAC = new byte[RemoteMacLength];
                Array.Clear(RemoteMAC, 0, RemoteMacLength);
                ArpPdu = new byte[ARPMessageLength];
                Array.Clear(ArpPdu, 0, ARPMessageLength);
            }

            /// <summary>
            /// A MAC or ARP buffer of the wrong length is not assigned, so that property stays
            /// null.
            /// </summary>
            public CLastConflictDetected(eACDMode acdactivity, byte[] remotemac, byte[] arppdu)
            {
                AcdActivity = acdactivity;
                if (remotemac.Count() == RemoteMacLength)
                {
                    RemoteMAC = remotemac;
                }
                if (arppdu.Count() == ARPMessageLength)
                {
                    ArpPdu = arppdu;
                }
            }
            [ReadOnly(true), Category("TCP/IP Object Settings")]
            public eACDMode AcdActivity
            {
                get;
                set;
            }

            [ReadOnly(true), Category("TCP/IP Object Settings")]
            public byte[] RemoteMAC
            {
                get;
                set;
            }

            [ReadOnly(true), Category("TCP/IP Object Settings")]
            public byte[] ArpPdu
            {
                get;
                set;
            }
            [Browsable(false)]
            public int DataSizeOfLastConflictDetected
            {
                get{ return 35;}
            }

            /// <summary>
            /// Resets the activity code and zeroes both buffers in place, keeping their sizes and
            /// references.
            /// </summary>
            public void Clear()
            {
                AcdActivity = eACDMode.NoConflictDetected;
                Array.Clear(RemoteMAC, 0, RemoteMAC.Length);
                Array.Clear(ArpPdu, 0, ArpPdu.Length);
            }

            /// <summary>
            /// Used to Convert the LastConflictDetected Class to the Octet Array and pass over a link
            /// </summary>
            /// <param name="conflictdetected"></param>
            /// <returns></returns>
            public static explicit operator byte[](TCPIPObject.CLastConflictDetected conflictdetected)
            {
                int startIndex = 0;
                int cmdStartIndex = 0;

                byte acdData = (byte)conflictdetected.AcdActivity;
                int acdLength = startIndex + 1;

                int cmdAcdLength = cmdStartIndex + 1;

                byte[] remoteData = conflictdetected.RemoteMAC;
                int remoteLength = acdLength + remoteData.Count();
                int cmdRemoteLength = cmdAcdLength + remoteData.Count();

                byte[] arpData = conflictdetected.ArpPdu;
                byte[] cmdrequest = new byte[remoteLength + arpData.Count()];

                cmdrequest[0] = acdData;
                remoteData.CopyTo(cmdrequest, cmdAcdLength);
                arpData.CopyTo(cmdrequest, cmdRemoteLength);

                return cmdrequest;
            }

            /// <summary>
            /// Compares the activity code and the remote MAC only; the ARP message bytes are not
            /// part of equality.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool isEqual = false;

                if (obj != null)
                {
                    CLastConflictDetected conflictdetectedObj = obj as CLastConflictDetected;
                    if (conflictdetectedObj != null)
                    {
                        isEqual = conflictdetectedObj.AcdActivity == this.AcdActivity
                                    && Utility.ArrayCompare(conflictdetectedObj.RemoteMAC, this.RemoteMAC);

                    }
                }

                return isEqual;

            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

        }
        #endregion

        /// <summary>
        /// Compares the controller's live settings (online) with the project's settings (offline).
        /// It returns true if any compared setting differs, sets goOffline when applying the change
        /// needs the controller offline, and builds changeMsg from numbered localized lines.
        /// Startup-mode, IP, mask and gateway changes add lines and request going offline. Timeout
        /// and SelectACD changes only set the return value.
        /// </summary>
        public static bool GetInternetProtocolChange(TCPIPObject onlineTCPIPObj, TCPIPObject offlineTCPIPObj, out bool goOffline, out string changeMsg)
        {
            bool hasChanged = false;
            goOffline = false;
            changeMsg = String.Empty;

            int bulletcount = 1;
            StringBuilder tempMsg = new StringBuilder();

            // Only static-to-DHCP and DHCP-to-static transitions get message text, but bulletcount
            // advances for any startup change, so a change to or from BOOTP uses up a number
            // without adding a line.
            if (onlineTCPIPObj.ConfControl.StartupConfig != offlineTCPIPObj.ConfControl.StartupConfig)
            {
                // StoreStartup: choose static IP address
                if ((UInt32)onlineTCPIPObj.ConfControl.StartupConfig == (UInt32)TCPIPObject.eStartupConfig.StoreStartup
                    && offlineTCPIPObj.ConfControl.StartupConfig == TCPIPObject.eStartupConfig.DHCPStartup)
                {
                    tempMsg.Append(String.Format(DataAndMetadataRes.DeviceInfoStarupStaticToDHCPFormat, bulletcount));
                }
                // DHCPStartup: choose dynamic IP address       
                else if (onlineTCPIPObj.ConfControl.StartupConfig == TCPIPObject.eStartupConfig.DHCPStartup
                            && (UInt32)offlineTCPIPObj.ConfControl.StartupConfig == (UInt32)TCPIPObject.eStartupConfig.StoreStartup)
                {
                    tempMsg.Append(String.Format(DataAndMetadataRes.DeviceInfoStarupDHCPToStaticFormat, bulletcount));
                }

                bulletcount++;

                goOffline = true; // download requires offlineing
                hasChanged = true;
            }

            // Address fields are compared only when the project uses static startup, since the
            // other modes obtain addresses at run time. Example: online DHCP and offline static
            // with a new IP gives lines numbered 1 and 2, and goOffline true.
            if ((UInt32)offlineTCPIPObj.ConfControl.StartupConfig == (UInt32)TCPIPObject.eStartupConfig.StoreStartup)
            {
                // IP address changes
                if (onlineTCPIPObj.InterfaceConfiguration.IPAddress != offlineTCPIPObj.InterfaceConfiguration.IPAddress)
                {
                    tempMsg.Append(String.Format(DataAndMetadataRes.DeviceInfoIPAddressChangeFormat, bulletcount));
                    bulletcount++;
                    goOffline = true; // download requires offlineing
                    hasChanged = true;
                }

                // subnet mask changes
                if (onlineTCPIPObj.InterfaceConfiguration.NetworkMask != offlineTCPIPObj.InterfaceConfiguration.NetworkMask)
                {
                    tempMsg.Append(String.Format(DataAndMetadataRes.DeviceInfoSubnetMaskChangeFormat, bulletcount));
                    bulletcount++;
                    goOffline = true; // download requires offlineing
                    hasChanged = true;
                }

                //gateway address changes
                if (onlineTCPIPObj.InterfaceConfiguration.GatewayAddress != offlineTCPIPObj.InterfaceConfiguration.GatewayAddress)
                {
                    tempMsg.Append(String.Format(DataAndMetadataRes.DeviceInfoGatewayAddressChangeFormat, bulletcount));
                    bulletcount++;
                    goOffline = true; // download requires offlineing
                    hasChanged = true;
                }
            }
            
            if(SuperTDB.Instance.IsEthernetInactivitySupported)
            {
                if( (onlineTCPIPObj.InactivityTimeout != offlineTCPIPObj.InactivityTimeout || 
                    onlineTCPIPObj.InactivityTimeoutEnabled != offlineTCPIPObj.InactivityTimeoutEnabled))
                {
                    hasChanged = true;
                }
            }

            if (onlineTCPIPObj.SelectACD != offlineTCPIPObj.SelectACD)
            {
                hasChanged = true;
            }

            // Checked last so it overrides every earlier request: when the live device reports
            // that it needs a reset, goOffline ends false even if addresses changed.
            if (onlineTCPIPObj.ConfigCapability.RequiresReset)
            {
                goOffline = false; // device requires reset, do not force going offline instead 
            }

            changeMsg = tempMsg.ToString();

            return hasChanged;
        }




        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// A reference match returns true at once; otherwise CIPObject equality must hold first,
        /// then every sub-object and the host name are compared. InactivityTimeout counts only when
        /// Ethernet inactivity is supported, and InactivityTimeoutEnabled and DownloadACDInfo are
        /// not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            bool hasEqual = false;
            if (base.Equals(obj))
            {
                TCPIPObject tobj = obj as TCPIPObject;
                if (tobj != null)
                {
                    bool inactivityTimeout = true;

                    if (SuperTDB.Instance.IsEthernetInactivitySupported)
                    {
                        if (InactivityTimeout != tobj.InactivityTimeout)
                        {
                            inactivityTimeout = false;
                        }
                    }

                hasEqual = this.Status.Equals(tobj.Status)
                        && this.ConfigCapability.Equals(tobj.ConfigCapability)
                        && this.ConfControl.Equals(tobj.ConfControl)
                        && this.PhysicalLink.Equals(tobj.PhysicalLink)
                        && this.InterfaceConfiguration.Equals(tobj.InterfaceConfiguration)
                        && this.HostName == tobj.HostName
                        && this.SelectACD == tobj.SelectACD
                        && this.ConflictDetected.Equals(tobj.ConflictDetected)
                        && inactivityTimeout;
                }
            }
           
            return hasEqual;
        }

        #region Encapsulation Inactivity
        /// <summary>
        /// Backing fields for the inactivity timeout properties. FromPacket writes them directly so
        /// that the device's value and enabled state are stored without the property setters' side
        /// effects.
        /// </summary>
        private UInt16 _inactivityTimeout;
        private Boolean _inactivityTimeoutEnabled;
        #endregion
    }
}
