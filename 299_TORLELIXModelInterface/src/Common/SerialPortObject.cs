namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// SerialPortObject attributeID const.
    /// </summary>
    public static class SerialPortConstants
    {
        /// <summary>
        /// Current Activated BaudRate[ ]
        /// </summary>
        public static readonly int BaudRate = 2;

        /// <summary>
        /// Current activated parity: 0 None, 1 Odd, 2 Even
        /// </summary>
        public static readonly int Parity = 3;

        /// <summary>
        /// Current activated number of data bits[ ]
        /// </summary>
        public static readonly int DataBits = 4;

        /// <summary>
        /// Current activated number of stop bits[ ]
        /// </summary>
        public static readonly int StopBits = 5;

        /// <summary>
        /// Current activated communications driver[ ], such as RS-232, RS-485.
        /// </summary>
        public static readonly int ComDriverId = 6;

        /// <summary>
        /// Current activated post-transmission delay[ ].
        /// </summary>
        public static readonly int RTSOffDelay = 8;

        /// <summary>
        /// Current activated the pre-transmission delay[ ].
        /// </summary>
        public static readonly int RTSSendDelay = 9;

        /// <summary>
        /// Control Line[ ]
        /// </summary>
        public static readonly int ControlLine = 10;

        /// <summary>
        /// Pending BaudRate
        /// </summary>
        public static readonly int PendingBaudRate = 18;

        /// <summary>
        /// Pending Parity
        /// </summary>
        public static readonly int PendingParity = 19;

        /// <summary>
        /// Pending Data Bits
        /// </summary>
        public static readonly int PendingDataBits = 20;

        /// <summary>
        /// Pending Stop Bits
        /// </summary>
        public static readonly int PendingStopBits = 21;

        /// <summary>
        /// Pending Driver ID
        /// </summary>
        public static readonly int PendingComDriverId = 108;

        /// <summary>
        /// Pending RTS Off Delay
        /// </summary>
        public static readonly int PendingRTSOffDelay = 109;

        /// <summary>
        /// Pending RTS Send Delay
        /// </summary>
        public static readonly int PendingRTSSendDelay = 110;

        /// <summary>
        /// Pending Control Line
        /// </summary>
        public static readonly int PendingControlLine = 111;

        /// <summary>
        /// Pending remote mode change flag
        /// </summary>
        public static readonly int PendingRemoteModeChangeFlag = 113;

        /// <summary>
        /// Pending Mode Change Attention Character
        /// </summary>
        public static readonly int PendingModeChangeAttentionCharacter = 114;

        /// <summary>
        /// Pending System Mode Character
        /// </summary>
        public static readonly int PendingSystemModeCharacter = 115;

        /// <summary>
        /// Pending User Mode Character
        /// </summary>
        public static readonly int PendingUserModeCharacter = 116;

        /// <summary>
        /// Pending DCD Delay
        /// </summary>
        public static readonly int PendingDCDDelay = 117;
    }

    /// <summary>
    /// Modbus Serial Link Object attribute ID define.
    /// </summary>
    public static class ModbusSerialLinkConstants
    {
        /// <summary>
        /// Type of Modbus serial link to be used.
        /// 0 : Modbus-RTU
        /// 1 : Modbus-ASCII
        /// 2 : Screen Editor Mode (Cipher mode) 
        /// 3 : Screen Echo Mode (ASCII mode) 
        /// </summary>
        public static readonly int Characteristics = 3;

        /// <summary>
        /// ResponseTimer
        /// </summary>
        public static readonly int ResponseTimer = 5;

        /// <summary>
        ///  Broadcast pause, Gap, RTS preset,  RTS Post set.
        /// </summary>
        public static readonly int Delay = 6;

        /// <summary>
        /// RoleNodes
        /// </summary>
        public static readonly int RoleNodes = 100;
    }

    /// <summary>
    /// USB Object attribute ID define.
    /// </summary>
    public static class USBObjAttributeID
    {
        /// <summary>
        /// ConnectionState
        /// </summary>
        public static readonly int State = 2;

        /// <summary>
        /// Suspended state indicator
        /// </summary>
        public static readonly int Suspended = 3;

        /// <summary>
        /// Status
        /// </summary>
        public static readonly int Status = 4;

        /// <summary>
        /// BusSpeed
        /// </summary>
        public static readonly int BusSpeed = 5;

        /// <summary>
        /// Mode
        /// </summary>
        public static readonly int Mode = 7;
    }

    /// <summary>
    /// Configuration Assembly Object attribute ID define.
    /// </summary>
    public static class ConfigAssemblyObjAttributeID
    {
        /// <summary>
        /// Attribute 3 of the configuration assembly object keyed by CIP_ConfigurationAssemblyObj.
        /// </summary>
        public static readonly int GuidAndModuleIDs = 3;

        /// <summary>
        /// Members of the GuidAndModuleIDs structure: the configuration GUID, then the module IDs.
        /// </summary>
        public static readonly int GuidAndModuleIDs_ConfigurationGuidMember = 0;
        public static readonly int GuidAndModuleIDs_PluginHostModuleMember = 1;
        public static readonly int GuidAndModuleIDs_PluginSafetyModuleMember = 2;
    }

    /// <summary>
    /// SerialPort object name.
    /// </summary>
    public static class SerialPortFullNames
    {
        /// <summary>
        /// Full names take the form key/attribute/type, where the key starts with the 8-character
        /// object key from CIPDefConsts. STRUCT/nTYPE selects member n, COMPOSITOR/n selects item
        /// n, and ARRAY/{0} takes an index through string.Format. Lookups go by the exact string.
        /// </summary>
        public static readonly string ComDriverId = "006F00010100/ComDriverId/ENUM";
        public static readonly string BaudRate = "006F00010100/BaudRate/ENUM";
        public static readonly string Parity = "006F00010100/Parity/ENUM";
    }

    /// <summary>
    /// ModbusSerailLink object name.
    /// </summary>
    public static class ModbusSerialLinkObjectFullNames
    {
        /// <summary>
        /// RoleNodes
        /// </summary>
        public static readonly string UnitAddress = "004600010100/RoleNodes/STRUCT/0USINT";

        /// <summary>
        /// ResponseTimer
        /// Application: To define a time to wait before apportioning a response from the device to the Modbus link. This time is measured after the last character of the response has been received.
        /// </summary>
        public static readonly string ResponseTimer = "004600010100/ResponseTimer/UDINT";

        /// <summary>
        /// Broadcast Pause: To define a delay after the port sends a message as defined by the unit address of 0.  
        /// </summary>
        public static readonly string BroadcastPause = "004600010100/Delay/STRUCT/3UDINT";

        /// <summary>
        /// Gap: To define a time to wait between the messages a node of the port sends.
        /// </summary>
        public static readonly string Gap = "004600010100/Delay/STRUCT/4UDINT";

        /// <summary>
        /// RTS Pre-Delay: To define a time to wait before sending the message.
        /// </summary>
        public static readonly string RTSPreDelay = "004600010100/Delay/STRUCT/1UDINT";

        /// <summary>
        /// RTS Post-Delay: To define a time to wait after sending a message before subsequently enabling the receiver.
        /// </summary>
        public static readonly string RTSPostDelay = "004600010100/Delay/STRUCT/2UDINT";
    }

    /// <summary>
    /// {0} is the fault log entry index. Member 0 is the overall error, and members 1 to 21 are the
    /// per-entry fields below, each a single byte.
    /// </summary>
    public static class FaultLogLinkObjectFullNames
    {
        /// <summary>
        /// an overall error will occur if the below members' value are't all zero.
        /// </summary>
        public static readonly string OverAllError = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/0BYTE";
        /// <summary>
        /// Takes the entry index and the member number. string.Format(FaultLogCodeByType, 2, 5)
        /// yields the same path as CommunicationFaults formatted with 2.
        /// </summary>
        public static readonly string FaultLogCodeByType = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/{1}BYTE";

        /// <summary>
        /// Safety Processor HW Faults : If the value is not zero, a fault occurs in the hardware of the safety controller.
        /// </summary>
        public static readonly string ProcessorHWFaults = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/1BYTE";

        /// <summary>
        /// Safety Input HW Faults : If the value is not zero, a fault occurs in the input hardware.
        /// </summary>
        public static readonly string SafetyInputHWFaults = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/2BYTE";

        /// <summary>
        /// Safety Output HW Faults : If the value is not zero, a fault occurs in the output hardware.
        /// </summary>
        public static readonly string SafetyOutputHWFaults = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/3BYTE";

        /// <summary>
        /// Screw Terminal or Main Transistor fault : If value is not zero, a fault occurs in Main Transistor or screw terminal.
        /// </summary>
        public static readonly string PowerSupplyOrMainTransistorFaults = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/4BYTE";

        /// <summary>
        /// Communication Faults : If the value is not zero, a fault occurs in the communications.
        /// </summary>
        public static readonly string CommunicationFaults = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/5BYTE";

        /// <summary>
        /// Configurated Faults : If the value is not zero, configuration doesn't match status of the hardware.
        /// </summary>
        public static readonly string ConfigurationFaults = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/6BYTE";

        /// <summary>
        /// Time Monitoring Faults : If the value is not one of 0, 74, or 156, device needs safety time to respond.
        /// </summary>
        public static readonly string TimeMonitoringFaults = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/7BYTE";

        /// <summary>
        /// Plug-in, SMF, SOF faults
        /// </summary>
        public static readonly string PluginFaults = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/8BYTE";

        /// <summary>
        /// Processor A and processor B each store their first fault index as a high byte and a low
        /// byte in adjacent members: 9-10 for A, 11-12 for B.
        /// </summary>
        public static readonly string FirstFaultIndexHighOfProcessorA = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/9BYTE";

        public static readonly string FirstFaultIndexLowOfProcessorA = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/10BYTE";

        public static readonly string FirstFaultIndexHighOfProcessorB = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/11BYTE";

        public static readonly string FirstFaultIndexLowOfProcessorB = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/12BYTE";

        /// <summary>
        /// Three bytes cover terminals 0 to 23, eight per byte.
        /// </summary>
        public static readonly string StateOfTerminals0to7 = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/13BYTE";
        public static readonly string StateOfTerminals8to15 = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/14BYTE";
        public static readonly string StateOfTerminals16to23 = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/15BYTE";
        /// <summary>
        /// Plug-in 1 input data and Modbus data are each split over two adjacent members, high byte
        /// first.
        /// </summary>
        public static readonly string InputDataPlugin1HighByte = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/16BYTE";
        public static readonly string InputDataPlugin1LowByte = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/17BYTE";
        public static readonly string StateOfPlugin2 = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/18BYTE";
        public static readonly string ModbusDataHighByte = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/19BYTE";
        public static readonly string ModbusDataLowByte = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/20BYTE";
        public static readonly string OutputDataPlugin1 = "003702040100/LastFaultLogInformationDataBlock/ARRAY/{0}STRUCT/21BYTE";
    }

    /// <summary>
    /// FirmwareVersion paths name their members directly, not in the STRUCT/nTYPE form used for
    /// Revision in IdentityObjectFullNames.
    /// </summary>
    public static class MiscConfigFullNames
    {
        public static readonly string ProjectCRC = "003702080100/ProjectCRC/UINT";
        public static readonly string FirmwareVersion_Major = "003702080100/FirmwareVersion/MajorRevision/USINT";
        public static readonly string FirmwareVersion_Minor = "003702080100/FirmwareVersion/MinorRevision/USINT";
    }

    public static class SystemStatusFullNames
    {
        public static readonly string InternalMode = "003702070100/InternalMode/ENUM";
        public static readonly string CCWPortType = "003702070100/CCWPortType/ENUM";
        public static readonly string ErrorState = "003702070100/ErrorState/ENUM";
        public static readonly string ModeChange = "003702070100/ModeChange/ENUM";
        public static readonly string Passwordstate = "003702070100/Passwordstate/ENUM";
        public static readonly string SafetyConfigState = "003702070100/SafetyConfigState/ENUM";
        /// <summary>
        /// The path text is spelled differently from the field name. Lookups use the string, so the
        /// string must stay as it is.
        /// </summary>
        public static readonly string AcknowledgementState = "003702070100/AcknolegementState/ENUM";
        public static readonly string VerifiedState = "003702070100/VerifiedState/ENUM";
    }

    /// <summary>
    /// {0} is the index into the SMF or SOF alias array, filled in with string.Format.
    /// </summary>
    public static class FBAliasesFileFullNames
    {
        public static readonly string Revision = "003701240100/Revision/UINT";
        public static readonly string SMFAliasFormat = "003701240100/SMFBlockAliases/ARRAY/{0}STRING2";
        public static readonly string SOFAliasFormat = "003701240100/SOFBlockAliases/ARRAY/{0}STRING2";
    }

    /// <summary>
    /// Full names of properties in Memory Module config file.
    /// </summary>
    public static class MemoryModuleFileFullNames
    {
        /// <summary>
        /// 32 bytes Memory module catalog Number.
        /// </summary>
        public static readonly string CatalogNumber = "003702020100/CatalogNumber/STATICDATABLOCK";

        /// <summary>
        /// 1 Word Product code Device.Is the safety module a memory module, safety processor, or plug-in?
        /// </summary>
        public static readonly string Device = "003702020100/Device/UINT";

        /// <summary>
        /// 1 Bye CCW major revision.The version of CCW for which the memory module was configured.
        /// </summary>
        public static readonly string CCWMajorRevision = "003702020100/CCWMajorRevision/BYTE";

        /// <summary>
        /// 1 Byte CCW minor revision
        /// </summary>
        public static readonly string CCWMinorRevision = "003702020100/CCWMinorRevision/BYTE";

        /// <summary>
        /// 2 Byte The SignatureID for the configuration in the memory module to correlate between a specific safety and standard program
        /// </summary>
        public static readonly string VerificationID = "003702020100/VerificationID/UINT";

        /// <summary>
        /// String The User defined name of the project in the memory module
        /// </summary>
        public static readonly string UserDefinedName = "003702020100/UserDefinedName/STRING2";

        /// <summary>
        /// 1 Bute Firmware major revision, the firmware version of the software used to modify the product.
        /// </summary>
        public static readonly string FWMajorRevision = "003702020100/FWMajorRevision/BYTE";

        /// <summary>
        /// 1 Byte Firmware minor revision
        /// </summary>
        public static readonly string FWMinorRevision = "003702020100/FWMinorRevision/BYTE";

        /// <summary>
        /// Items 0 to 9 of one attribute, one field per item. The path segment's spelling must stay
        /// as it is for lookups to match.
        /// </summary>
        public static readonly string MemoryModulePresent = "003702020100/MemoryModuleConifgData/COMPOSITOR/0";

        public static readonly string FirmwarePresent = "003702020100/MemoryModuleConifgData/COMPOSITOR/1";

        public static readonly string ConfigurationPresent = "003702020100/MemoryModuleConifgData/COMPOSITOR/2";

        public static readonly string FaultLogPresent = "003702020100/MemoryModuleConifgData/COMPOSITOR/3";

        public static readonly string RestoreProgress = "003702020100/MemoryModuleConifgData/COMPOSITOR/4";

        public static readonly string BackupProgress = "003702020100/MemoryModuleConifgData/COMPOSITOR/5";

        public static readonly string ConfigurationValid = "003702020100/MemoryModuleConifgData/COMPOSITOR/6";

        public static readonly string PasswordMatch = "003702020100/MemoryModuleConifgData/COMPOSITOR/7";

        public static readonly string RestoreCompleted = "003702020100/MemoryModuleConifgData/COMPOSITOR/8";

        public static readonly string BackupCompleted = "003702020100/MemoryModuleConifgData/COMPOSITOR/9";
    }

    /// <summary>
    /// Full names of properties in TCP/IP Interface Object
    /// </summary>
    public static class TCPIPObjectFullNames
    {
        /// <summary>
        /// Select the type of IP address configuration
        /// </summary>
        public static readonly string SelectAcd = "00F500010100/SelectAcd/ENUM";

        /// <summary>
        /// ACD status get from feature list
        /// </summary>
        public static readonly string AcdStatus = "00F500010100/Status/COMPOSITOR/3";

        /// <summary>
        /// DHCP client get from feature list
        /// </summary>
        public static readonly string DHCPClient = "00F500010100/ConfigurationCapability/COMPOSITOR/2";

        /// <summary>
        /// Configuration settable get from feature list
        /// </summary>
        public static readonly string ConfigurationSettable = "00F500010100/ConfigurationCapability/COMPOSITOR/4";

        /// <summary>
        /// ACD capable is get from feature list
        /// </summary>
        public static readonly string AcdCapable = "00F500010100/ConfigurationCapability/COMPOSITOR/7";

        /// <summary>
        /// Config change require reset
        /// </summary>
        public static readonly string ConfigChangeRequireReset = "00F500010100/ConfigurationCapability/COMPOSITOR/5";

        /// <summary>
        /// Control whether this Node will use the node id switches on startup or use NVS value.
        /// </summary>
        public static readonly string StartupConfig = "00F500010100/ConfigurationControl/COMPOSITOR/0";

        /// <summary>
        /// Interface configuration attributes , IP Address
        /// </summary>
        public static readonly string IPAddress = "00F500010100/InterfaceConfiguration/STRUCT/0UDINT";

        /// <summary>
        /// Interface configuration attributes , Subnet Mask
        /// </summary>
        public static readonly string NetworkMask = "00F500010100/InterfaceConfiguration/STRUCT/1UDINT";

        /// <summary>
        /// name of property to contain the string containing the Gateway Address.
        /// </summary>
        public static readonly string GatewayAddress = "00F500010100/InterfaceConfiguration/STRUCT/2UDINT";

        /// <summary>
        /// name of property to contain the string containing the Name server.
        /// </summary>
        public static readonly string PrimaryDns = "00F500010100/InterfaceConfiguration/STRUCT/3UDINT";

        /// <summary>
        /// Name of the property to contain the string containing the Name server 2.
        /// </summary>
        public static readonly string SecondaryDns = "00F500010100/InterfaceConfiguration/STRUCT/4UDINT";

        /// <summary>
        /// Name of the property to contain the string containing the DNS domain name.
        /// </summary>
        public static readonly string DomainName = "00F500010100/InterfaceConfiguration/STRUCT/5STRING";
    }

    /// <summary>
    /// the full name of properties in Ethernet Link Object, according to file "09073-109-01_Device_Level_Ring_Link_Spec.pdf".
    /// </summary>
    public static class EthernetLinkObjectFullNames
    {
        /// <summary>
        /// Interface's administrative state, Up:1, Down:2
        /// </summary>
        public static readonly string AdminState = "00F600010100/AdminState/USINT";

        /// <summary>
        /// Auto-negotiate status.
        /// </summary>
        public static readonly string AutoNegotiate = "00F600010100/InterfaceControl/STRUCT/0COMPOSITOR/0";

        /// <summary>
        /// Forced duplex Mode
        /// </summary>
        public static readonly string ForcedDuplexMode = "00F600010100/InterfaceControl/STRUCT/0COMPOSITOR/1";

        /// <summary>
        /// Forced interface speed.
        /// </summary>
        public static readonly string ForcedInterfaceSpeed = "00F600010100/InterfaceControl/STRUCT/1UINT";

        /// <summary>
        /// MAC address at current Node
        /// </summary>
        public static readonly string MacAddressFormat = "00F600010100/PhysicalAddress/STRUCT/{0}USINT";

        /// <summary>
        /// Type of Interface
        /// </summary>
        public static readonly string InterfaceType = "00F600010100/InterfaceType/USINT";

        /// <summary>
        /// Current Interface Speed
        /// </summary>
        public static readonly string InterfaceSpeed = "00F600010100/InterfaceSpeed/UDINT";

        /// <summary>
        /// Duplex mode flag
        /// </summary>
        public static readonly string DuplexMode = "00F600010100/InterfaceFlags/COMPOSITOR/1";

        /// <summary>
        /// Octets received on the interface
        /// </summary>
        public static readonly string InOctets = "00F600010100/InterfaceCounters/STRUCT/0UDINT";

        /// <summary>
        /// Unicast packets received on the interface
        /// </summary>
        public static readonly string InUcastPackets = "00F600010100/InterfaceCounters/STRUCT/1UDINT";

        /// <summary>
        /// Non-unicast packets received on the interface
        /// </summary>
        public static readonly string InNUcastPackets = "00F600010100/InterfaceCounters/STRUCT/2UDINT";

        /// <summary>
        /// Inbound packets received on the interface but discarded
        /// </summary>
        public static readonly string InDiscards = "00F600010100/InterfaceCounters/STRUCT/3UDINT";

        /// <summary>
        /// Inbound packets that contain errors-does not include In_Discards
        /// </summary>
        public static readonly string InErrors = "00F600010100/InterfaceCounters/STRUCT/4UDINT";

        /// <summary>
        /// Inbound packets with unknown protocol
        /// </summary>
        public static readonly string InUnknownProtos = "00F600010100/InterfaceCounters/STRUCT/5UDINT";

        /// <summary>
        /// Octets sent on the interface
        /// </summary>
        public static readonly string OutOctets = "00F600010100/InterfaceCounters/STRUCT/6UDINT";

        /// <summary>
        /// Unicast packets sent on the interface requested to be transmited to a unicast address,through or not through.
        /// </summary>
        public static readonly string OutUcastPackets = "00F600010100/InterfaceCounters/STRUCT/7UDINT";

        /// <summary>
        /// Packets broadcast or multicast sent requested to be transmitted to a broadcast/multicast address, through or not through.
        /// </summary>
        public static readonly string OutNUcastPackets = "00F600010100/InterfaceCounters/STRUCT/8UDINT";

        /// <summary>
        /// Outbound packets discarded
        /// </summary>
        public static readonly string OutDiscards = "00F600010100/InterfaceCounters/STRUCT/9UDINT";

        /// <summary>
        /// Outbound packets containing errors
        /// </summary>
        public static readonly string OutErrors = "00F600010100/InterfaceCounters/STRUCT/10UDINT";

        /// <summary>
        /// Frames received that are not an integral number of octets in length
        /// </summary>
        public static readonly string AlignmentErrors = "00F600010100/MediaCounters/STRUCT/0UDINT";

        /// <summary>
        /// Frames received that do not pass the frame check sequence (FCS) check
        /// </summary>
        public static readonly string FCSErrors = "00F600010100/MediaCounters/STRUCT/1UDINT";

        /// <summary>
        /// Successfully transmitted frames which experienced single collision
        /// </summary>
        public static readonly string SingleCollisions = "00F600010100/MediaCounters/STRUCT/2UDINT";

        /// <summary>
        /// Times that the SQE test error message is again generated by the physical layer chip after a transmission attempt.The SQE test message is a self test of collision detect circuitry.
        /// </summary>
        public static readonly string SQETestErrors = "00F600010100/MediaCounters/STRUCT/3UDINT";

        /// <summary>
        /// Frames for which the first transmission attempt is delayed because the medium is busy
        /// </summary>
        public static readonly string DeferredTransmits = "00F600010100/MediaCounters/STRUCT/4UDINT";

        /// <summary>
        /// Times a collision is detected later than 512 bit-times into the transmission of a packet
        /// </summary>
        public static readonly string LateCollisions = "00F600010100/MediaCounters/STRUCT/5UDINT";

        /// <summary>
        /// Frames for which transmission fails due to excessive collisions
        /// </summary>
        public static readonly string ExcessiveCollisions = "00F600010100/MediaCounters/STRUCT/6UDINT";

        /// <summary>
        /// Frames for which transmission fails due to an internal MAC sublayer transmit error
        /// </summary>
        public static readonly string MACTransmitErrors = "00F600010100/MediaCounters/STRUCT/7UDINT";

        /// <summary>
        /// Times the carrier sense condition was lost or never asserted when attempting to tranmit a frame
        /// </summary>
        public static readonly string CarrierSenseErrors = "00F600010100/MediaCounters/STRUCT/8UDINT";

        /// <summary>
        /// Frames received that exceed the maximum permitted frame size
        /// </summary>
        public static readonly string FrameTooLong = "00F600010100/MediaCounters/STRUCT/9UDINT";

        /// <summary>
        /// Frames for which reception on an interface fails due to an internal MAC sublayer receive error
        /// </summary>
        public static readonly string MACReceiveErrors = "00F600010100/MediaCounters/STRUCT/10UDINT";
    }

    /// <summary>
    /// Byte offsets into the misc file. The matrix version takes the two bytes at 4 and 5, and the
    /// buffer starts at 6.
    /// </summary>
    public static class MiscFileOffset
    {
        public static readonly int MatrixVersionOffset = 4;
        public static readonly int MatrixBufferOffset = 6;
    }

    /// <summary>
    /// Byte offsets: module ID, vendor ID, product type, product code and revision take two bytes
    /// each at 0 to 9. Four one-byte debounce values follow at 10 to 13.
    /// </summary>
    public static class PluginSafetyConsts
    {
        public static readonly int PluginSafetyA_ModuleID = 0;
        public static readonly int PluginSafetyA_VendorID = 2;
        public static readonly int PluginSafetyA_ProductType = 4;
        public static readonly int PluginSafetyA_ProductCode = 6;
        public static readonly int PluginSafetyA_Revision = 8;
        public static readonly int PluginSafetyA_DebounceValue1 = 10;
        public static readonly int PluginSafetyA_DebounceValue2 = 11;
        public static readonly int PluginSafetyA_DebounceValue3 = 12;
        public static readonly int PluginSafetyA_DebounceValue4 = 13;
    }

    /// <summary>
    /// Same layout as PluginSafetyConsts for offsets 0 to 13, extended to eight one-byte debounce
    /// values at 10 to 17.
    /// </summary>
    public static class PluginHostConsts
    {
        public static readonly int PluginHost_ModuleID = 0;
        public static readonly int PluginHost_VendorID = 2;
        public static readonly int PluginHost_ProductType = 4;
        public static readonly int PluginHost_ProductCode = 6;
        public static readonly int PluginHost_Revision = 8;
        public static readonly int PluginHost_DebounceValue1 = 10;
        public static readonly int PluginHost_DebounceValue2 = 11;
        public static readonly int PluginHost_DebounceValue3 = 12;
        public static readonly int PluginHost_DebounceValue4 = 13;
        public static readonly int PluginHost_DebounceValue5 = 14;
        public static readonly int PluginHost_DebounceValue6 = 15;
        public static readonly int PluginHost_DebounceValue7 = 16;
        public static readonly int PluginHost_DebounceValue8 = 17;
    }

    /// <summary>
    /// One byte per entry, offsets 0 to 33 with no gaps, so the data spans 34 bytes. Names ending
    /// 0To7, 8To15 and 16To23 are consecutive bytes of one group of up to 24 bits.
    /// </summary>
    public static class DiagnosticFileOffset
    {
        public static readonly int TerminalState0To7Offset = 0;
        public static readonly int TerminalState8To15Offset = 1;
        public static readonly int TerminalState16To23Offset = 2;
        public static readonly int PluginSlot2StateOffset = 3;
        public static readonly int SMFState0To7Offset = 4;
        public static readonly int SMFState8To15Offset = 5;
        public static readonly int SMFState16To23Offset = 6;
        public static readonly int LLAState0To7Offset = 7;
        public static readonly int LLAState8To15Offset = 8;
        public static readonly int LLBState0To7Offset = 9;
        public static readonly int LLBState8To15Offset = 10;
        public static readonly int SOFState0To7Offset = 11;
        public static readonly int SOFState8To15Offset = 12;
        public static readonly int SOFReadyToStart0To7Offset = 13;
        public static readonly int SOFReadyToStart8To15Offset = 14;
        public static readonly int SMFFaultBitZero0To7Offset = 15;
        public static readonly int SMFFaultBitZero8To15Offset = 16;
        public static readonly int SMFFaultBitZero16To23Offset = 17;
        public static readonly int SMFFaultBitOne0To7Offset = 18;
        public static readonly int SMFFaultBitOne8To15Offset = 19;
        public static readonly int SMFFaultBitOne16To23Offset = 20;
        public static readonly int SMFFaultBitTwo0To7Offset = 21;
        public static readonly int SMFFaultBitTwo8To15Offset = 22;
        public static readonly int SMFFaultBitTwo16To23Offset = 23;
        public static readonly int SMFFaultBitThree0To7Offset = 24;
        public static readonly int SMFFaultBitThree8To15Offset = 25;
        public static readonly int SMFFaultBitThree16To23Offset = 26;
        public static readonly int SOFRetriggerFault0To7Offset = 27;
        public static readonly int SOFRetriggerFault8To15Offset = 28;
        public static readonly int CrossTerminal15To20Offset = 29;
        /// <summary>
        /// The two 16-bit states are stored low byte first, at 30-31 and at 32-33.
        /// </summary>
        public static readonly int PluginSlot1StateLowOffset = 30;
        public static readonly int PluginSlot1StateHighOffset = 31;
        public static readonly int ModbusStateLowOffset = 32;
        public static readonly int ModbusStateHighOffset = 33;
    }

    /// <summary>
    /// Authentication object's attribute id.
    /// </summary>
    public static class AuthenticationConsts
    {
        /// <summary>
        /// Attribute number of the authentication object keyed by CIP_AuthenticationObj.
        /// </summary>
        public static readonly int State = 1;
    }

    /// <summary>
    /// Module IDs as ushort. The digital ones are not contiguous, and 194 and 196 are not listed.
    /// </summary>
    public static class ModuleConstants
    {
        public static readonly ushort DigitalIQ4ModuleID = 192;
        public static readonly ushort DigitalOB4ModuleID = 193;
        public static readonly ushort DigitalIQ4OB4ModuleID = 195;
        public static readonly ushort DigitalOW4IModuleID = 197;
        public static readonly ushort EthernetModuleID = 103;
        public static readonly ushort MemoryModuleID = 2;
    }

    public static class EthernetObjectsClassCode
    {
        /// <summary>
        /// These must stay equal to the class part of CIP_TCPIPObj ("00F5...") and
        /// CIP_EthernetLinkObj ("00F6...").
        /// </summary>
        public static readonly ushort TCPIPInterfaceObjClassCode = 0xF5;
        public static readonly ushort EthernetLinkObjectClassCode = 0xF6;
    }

    public static class EthernetDiagnoseCounterAttributes
    {
        /// <summary>
        /// Attribute 4 is the InterfaceCounters struct and attribute 5 the MediaCounters struct of
        /// EthernetLinkObjectFullNames. Each has members 0 to 10 as UDINT, so every counter reads 0
        /// to 4294967295.
        /// </summary>
        public static readonly ushort InterfaceCounterAttribute = 4;
        public static readonly ushort MediaCounterAttribute = 5;
    }
}
