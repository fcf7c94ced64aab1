using System;
namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// Status bits that are always supported from DPI address...
    /// </summary>
    [Flags]
    public enum DpiCommonStatus : ushort
    {
        /// <summary>
        /// This bit is one whenever the drive is not faulted or booting.
        /// </summary>
        Ready = 1 << 0,
        /// <summary>
        /// This bit is one if a start command has been given.
        /// </summary>
        Active = 1 << 1,
        /// <summary>
        /// This bit is one when positive frequency is currently being commanded.
        /// </summary>
        CommandForward = 1 << 2,
        /// <summary>
        /// This bit is one when the motor is actually turning forward
        /// </summary>
        RotatingForward = 1 << 3,
        /// <summary>
        /// Following is a description of the types of local control that can be transferred to the drive.
        /// Not all drives will have all types. This depends on the drive.
        /// </summary>
        Local0 = 1 << 4,
        /// <summary>
        /// See Local0
        /// </summary>
        Local1 = 1 << 5,
        /// <summary>
        /// See Local0
        /// </summary>
        Local2 = 1 << 6,
        /// <summary>
        /// This bit is one when there is a drive fault.
        /// </summary>
        Fault = 1 << 7,
        /// <summary>
        /// This bit is one when there is a drive alarm.
        /// </summary>
        Alarm = 1 << 8,
        /// <summary>
        /// This bit is one when there is an event that requires attention.
        /// </summary>
        Flash = 1 << 9,


        /// <summary>
        /// This bit is one when Port 1 is controlling the drive.
        /// </summary>
        Port1Control = 1 << 10,
        /// <summary>
        /// This bit is one when Port 2 is controlling the drive.
        /// </summary>
        Port2Control = 1 << 11,
        /// <summary>
        /// This bit is one when Port 3 is controlling the drive.
        /// </summary>
        Port3Control = 1 << 12,
        /// <summary>
        /// This bit is one when Port 4 is controlling the drive.
        /// </summary>
        Port4Control = 1 << 13,
        /// <summary>
        /// This bit is one when Port 5 is controlling the drive.
        /// </summary>
        Port5Control = 1 << 14,
        /// <summary>
        /// This bit is one when Port 6 is controlling the drive.
        /// </summary>
        Port6Control = 1 << 15
    }
    /// <summary>
    /// This Enumeration is used to determine what type of download should happen
    /// </summary>
    [Flags]
    public enum DpiDownloadOptions : uint
    {
        /// <summary>
        /// Default - this means full Download 
        /// </summary>
        None = 0,
        /// <summary>
        /// Piecemeal Download does not erase the target's application memory.
        /// </summary>
        Piecemeal = 1 << 0,
    }
    /// <summary>
    /// all of the possible ways to display Dpi Parameter data as a string
    /// </summary>
    public enum DpiParStrFormat : int
    {
        /// <summary>
        /// Decimal format
        /// </summary>
        Decimal = 1,
        /// <summary>
        /// Hex format
        /// </summary>
        Hexadecimal = 2,
        /// <summary>
        /// Binary format
        /// </summary>
        Binary = 3,
    }
    /// <summary>
    /// tells how different one device is from the other
    /// </summary>
    [Flags]
    public enum DpiPortDifference : uint
    {
        /// <summary>
        /// Only the same items will be indicated as different
        /// </summary>
        None = 0,
        /// <summary>
        /// Indicates that the firmware revisions are different
        /// </summary>
        Revision = 1 << 0,
        /// <summary>
        /// Indicates that the power rating attribute are different
        /// </summary>
        Rating = 1 << 1,
        /// <summary>
        /// Indicates that the series attributes are different
        /// </summary>
        Series = 1 << 2,
        /// <summary>
        /// Indicates that the host firmware revisions are different
        /// </summary>
        HostRevision = 1 << 3,
        /// <summary>
        /// Indicates that the devices are in a boot state
        /// </summary>
        BootMode = 1 << 27,
        /// <summary>
        /// Indicates that the host device types are different
        /// </summary>
        HostType = 1 << 28,
        /// <summary>
        /// A port is empty
        /// </summary>
        Missing = 1 << 29,
        /// <summary>
        /// Indicates that the device types are different
        /// </summary>
        Type = 1 << 30,
        /// <summary>
        /// Indicates that the device type is not known so we need to update the device online
        /// </summary>
        UnknownDpi = 1u << 31,
    }
    /// <summary>
    /// These are the options that may be present in the Extended Support attributes
    /// </summary>
    [Flags]
    public enum DpiProductExtendedSupportOptions : ulong
    {
        /// <summary>
        /// The default
        /// </summary>
        None = 0,
        /// <summary>
        /// Device is aware of Security (Secure Operating Mode)
        /// </summary>
        SecurityAware = 1ul << 0,
        /// <summary>
        /// FactoryTalk utilities supported. (Obsolete now)
        /// </summary>
        Obsolete_FactoryTalk = 1ul << 1,
        /// <summary>
        /// Object IO_ReferenceList/Attribute for individual IO Objects is supported.
        /// </summary>
        IO_ReferenceObj = 1ul << 2,
        /// <summary>
        /// Parameter RAM value access by instance is supported.
        /// </summary>
        ParmRamValueInstance = 1ul << 3,
        /// <summary>
        /// Object InternationalString is supported.
        /// </summary>
        InternationalStrings = 1ul << 4,
        /// <summary>
        /// Router and Driver Access/Standard DPI Virtual Address are supported.
        /// </summary>
        VirtualAccess_Router = 1ul << 5,
        /// <summary>
        /// Real objects are supported.
        /// </summary>
        RealObjects = 1ul << 6,
        /// <summary>
        /// Virtual objects for object access are supported.
        /// </summary>
        VirtualObjects = 1ul << 7,
        /// <summary>
        /// DeviceLogix
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        DeviceLogix = 1ul << 8,
        /// <summary>
        /// DeviceLogix (VIACIPACCESS) (upstream networks only)
        /// </summary>
        DeviceLogix_ViaCipAccess = 1ul << 8,
        /// <summary>
        /// PAREXTRATING (Parameter Extended Rating Table)
        /// </summary>
        RatingTableObj = 1ul << 9,
        /// <summary>
        /// ObjKeyInfo (Object Key Information)
        /// </summary>
        ObjectKeyInfo = 1ul << 10,
        /// <summary>
        /// SAFETYOBJ (Native CIP Safety)
        /// </summary>
        SafetyObj = 1ul << 11,
        /// <summary>
        /// SAFETYS (CIP Safety over EtherNet/IP uppstream networks only)
        /// </summary>
        CipSafety = 1ul << 12,
        /// <summary>
        /// Bit 13 is used for DeviceLogix over a Native CIP connection in Revision 4.001.
        /// </summary>
        DeviceLogix_ViaNativeCip = 1ul << 13,
        /// <summary>
        /// Bits 15 and 14 also have assigned meaning as a status bit mask of 3, which is not worthy of an overload
        /// </summary>
        StatusBits = 1ul << 14,
        /// <summary>
        /// Object PortVerification/Attribute is supported.
        /// </summary>
        PortVerificationObj = 1ul << 15,
        /// <summary>
        /// Parameters for Autotune, Slew Rate, I-X Compensation, and Voltage Offset are all supported.
        /// </summary>
        AdcParameters = 1ul << 16,
        /// <summary>
        /// Object StartupAdv(anced)/Attribute is supported.
        /// </summary>
        AdvancedStartupObj = 1ul << 17,
        /// <summary>
        /// Attribute SupportedDriversUpstream is supported.
        /// </summary>
        CompatibleDriversList = 1ul << 18,
        /// <summary>
        /// Object TrendAdvanced/Attribute is supported.
        /// </summary>
        AdvancedTrendingObj = 1ul << 19,
        /// <summary>
        /// Non-Volatile parameters and the entire ADC configuration can be checked to see if changes have been made since the last save operation.
        /// </summary>
        NvsCrc = 1ul << 20,
        /// <summary>
        /// Attribute DataLinkList is supported.
        /// </summary>
        DatalinkListAttr = 1ul << 21,
        /// <summary>
        /// Attribute ADCSignature is supported.
        /// </summary>
        AdcConfigSignature = 1ul << 22,
        /// <summary>
        /// Object Assembly/Attribute is supported.
        /// </summary>
        DpiAssemblyObj = 1ul << 23,
        /// <summary>
        /// Attribute ParameterList/AccessibleParameters is supported.
        /// </summary>
        AccessibleParmList = 1ul << 24,
        /// <summary>
        /// ParmSave_4/Value parameter command is supported.
        /// </summary>
        NvsCommandValue_4 = 1ul << 25,
        /// <summary>
        /// ParmSave_5/Value parameter command is supported.
        /// </summary>
        NvsCommandValue_5 = 1ul << 26,
        /// <summary>
        /// Drive supports large flash image via file transfer for an image of this drive only.
        /// </summary>
        LargeFlashTransfer = 1ul << 27,
        /// <summary>
        /// This device is a destination of a large flash.
        /// </summary>
        IsLargeFlashTarget = 1ul << 28,
        /// <summary>
        /// Time object supports a Synchronized clock.
        /// </summary>
        TimeSynchronization = 1ul << 29,
        /// <summary>
        /// The DPI object IORead (0x70) and IOWrite (0x80) are supported for unicast connections.
        /// </summary>
        UnicastIO = 1ul << 30,
        /// <summary>
        /// Device Supports Creating Status permissive conditions from parameter values.
        /// </summary>
        DeviceLogixPermissive = 1ul << 31,
        /// <summary>
        /// Indicates that this device supports HS_DSI (High Side DSI) communication
        /// </summary>
        IsHsDsiDevice = 1ul << 32,
        /// <summary>
        /// Indicates that this device supports LongText
        /// </summary>
        LongText = 1ul << 33,
        /// <summary>
        /// Indicates that this device supports allows fault/alarm parameters to be mapped
        /// </summary>
        AdvancedStatusAndEventObject = 1ul << 34,
        /// <summary>
        /// Device supports protected/locked application data access.
        /// </summary>
        ProtectionMode = 1ul << 35,
        /// <summary>
        /// Dynamic Peripheral Support.
        /// </summary>
        DynamicPeriphearalObject = 1ul << 36,
        /// <summary>
        /// File Object 37h
        /// </summary>
        FileObj = 1ul << 37,
        /// <summary>
        /// We need to know if this device has a minor release version.  Product_Subminor_Revision.
        /// </summary>
        ProductSubminor = 1ul << 38,
        /// <summary>
        /// Supported Cip Class List.
        /// </summary>
        SupportedCipClassList = 1ul << 40,
        /// <summary>
        /// Security Mask Definition object is supported.
        /// </summary>
        SecurityMaskDefinition = 1ul << 41,
        /// <summary>
        /// Advanced Startup Mini object is supported.
        /// </summary>
        AdvancedStartupMini = 1ul << 49,
        /// <summary>
        /// Drive supports ADC Parameters.
        /// </summary>
        SupportsADC = 1ul << 54,
        /// <summary>
        /// Device does not require to be reset after downloading application files.
        /// </summary>
        ResetNotRequired = 1ul << 56,
        // The drive tool's device definition files keep these flags beside the product's own; bits
        // chosen from the unused high ones.
        HasVirtualBaseDataLink = 1ul << 57,
        HasVirtualUserParameterData = 1ul << 58,
        VlaMode = 1ul << 59,
        DpiV9Minimum = 1ul << 60,
        TemporaryChangeableReadOnlyParameters = 1ul << 61,
        NvsAccessLevelValues = 1ul << 62,
        NvsPhysicalOnlyValues = 1ul << 63,

    }

    /// <summary>
    /// These are all of the options that can be checked in the Product_Support attribute
    /// </summary>
    [Flags]
    public enum DpiProductSupportOptions : ulong
    {
        /// <summary>
        /// representing no options
        /// </summary>
        None = 0,
        /// <summary>
        /// ProcessDisplay Object
        /// </summary>
        ProcessDisplayObj = 1ul << 0,
        /// <summary>
        /// Startup Object
        /// </summary>
        StartupObj = 1ul << 1,
        /// <summary>
        /// Medium Voltage Startup
        /// </summary>
        MediumVltStartupObj = 1ul << 2,
        /// <summary>
        /// Device is in boot mode.
        /// </summary>
        DeviceInBootMode = 1ul << 3,
        /// <summary>
        /// Trend Object
        /// </summary>
        TrendObj = 1ul << 4,
        /// <summary>
        /// Group Object
        /// </summary>
        GroupObj = 1ul << 5,
        /// <summary>
        /// Password Object
        /// </summary>
        PasswordObj = 1ul << 6,
        /// <summary>
        /// Fault/Alarm Object
        /// </summary>
        AlarmObj = 1ul << 7,
        /// <summary>
        /// EnhancedBitEnum Object
        /// </summary>
        EnhancedBitEnumObj = 1ul << 8,
        /// <summary>
        /// Flash Object
        /// </summary>
        FlashObj = 1ul << 9,
        /// <summary>
        /// ApplicationSet Object
        /// </summary>
        ApplicationSetObj = 1ul << 10,
        /// <summary>
        /// Router Object - Full routing support
        /// </summary>
        RouterObj_Routing = 1ul << 11,
        /// <summary>
        /// Time Object
        /// </summary>
        TimeObj = 1ul << 12,
        /// <summary>
        /// Supported in the ProductSupport attribute but not used
        /// </summary>
        SpeedProfileObj = 1ul << 13,
        /// <summary>
        /// Selection Object
        /// </summary>
        SelectionObj = 1ul << 14,
        /// <summary>
        /// HelpText Object
        /// </summary>
        HelpTextObj = 1ul << 15,
        /// <summary>
        /// ManufactureDataAccess Object
        /// </summary>
        ManufactureDataAccessObj = 1ul << 16,
        /// <summary>
        /// Configuration Object
        /// </summary>
        ConfigurationObj = 1ul << 17,
        /// <summary>
        /// Diagnostic Object
        /// </summary>
        DiagnosticObj = 1ul << 18,
        /// <summary>
        /// EnhancedEnum Object
        /// </summary>
        EnhancedEnumObj = 1ul << 19,
        /// <summary>
        /// Limist Object
        /// </summary>
        LimitsObj = 1ul << 20,
        /// <summary>
        /// LedStatus Object
        /// </summary>
        LedStatusObj = 1ul << 21,
        /// <summary>
        /// FunctionKey Object
        /// </summary>
        FunctionKeyObj = 1ul << 22,
        /// <summary>
        /// ExtendedProductOptions Multiple bits
        /// </summary>
        ExtendedProductOptions = 1ul << 23, 
        /// <summary>
        /// FamilyCodeList Attribute of Product
        /// </summary>
        FamilyCodeListAttribute = 1ul << 24, 
        /// <summary>
        /// LanguageCode Attribute of DeviceLanguage is read only
        /// </summary>
        LanguageCode_ReadOnly = 1ul << 25,
        /// <summary>
        /// Product Attribute PhoneNumber and StreetAddress
        /// </summary>
        TechSupportLine_1_2 = 1ul << 26,
        /// <summary>
        /// Device is a peripeheral (SCANport).
        /// </summary>
        DeviceIsPeripheral  = 1ul << 28,
        /// <summary>
        /// Access Password Attribute of Parameter
        /// </summary>
        Parm_Access_PasswordAttr = 1ul << 29,
        /// <summary>
        /// Max Password Value attribute of Parameter
        /// </summary>
        Parm_Max_PasswordValue   = 1ul << 30,
        /// <summary>
        /// CmnLgcSts_2_3_Redifine
        /// </summary>
        CmnLgcSts_2_3_Redifine   = 1ul << 31,
        /// <summary>
        /// CustomizedDevice attribute supported
        /// </summary>
        CustomizedDevice = 1ul << 32,
        /// <summary>
        /// SmartListFunction attribute supported
        /// </summary>
        SmartListFunction = 1ul << 33,
        /// <summary>
        /// WritableSmartListFunc attribute supported
        /// </summary>
        [Obsolete("This bit has been marked as Deprecated in the DPI Object Class Specification.  Do not use it.", true)]
        WritableSmartListFunc = 1ul << 34,
        /// <summary>
        /// WritableUserSetText attribute supported
        /// </summary>
        WritableUserSetText = 1ul << 35,
        /// <summary>
        /// UserSets attribute supported
        /// </summary>
        UserSets = 1ul << 36,
        /// <summary>
        /// A parameter needs a device reset before it can be used
        /// </summary>
        ParmRequireNvsSave = 1ul << 37,
        /// <summary>
        /// A parameter restores stored values at power up
        /// </summary>
        ParmNvsRecall = 1ul << 38,
        /// <summary>
        /// Nvs command can be selected based on params rather than always using NVS command 0
        /// </summary>
        ParmNvsCommandSelection = 1ul << 39,
        /// <summary>
        /// parameters can support memory links
        /// </summary>
        ParmSupportsLinks = 1ul << 40,
        /// <summary>
        /// Minimum and Maximum parameters support conditionals for MediumVoltageStartup
        /// </summary>
        MedVltStart_Conditionals = 1ul << 41,
        /// <summary>
        /// Two conditional parameters are available for MediumVoltageStartup limits (instead of 1)
        /// </summary>
        MedVltStrt_CondInstance = 1ul << 42,
        /// <summary>
        /// The FlashObj supports status text getting and setting
        /// </summary>
        FlashObjSupportsStsText = 1ul << 43,
        /// <summary>
        /// The Time object supports a real time clock
        /// </summary>
        TimeObjSupportsRTC = 1ul << 44,
        /// <summary>
        /// Only 1 fault instance available
        /// </summary>
        Fault_OnlyInstance1 = 1ul << 45,
        /// <summary>
        /// Only 1 alarm instance available
        /// </summary>
        Alarm_OnlyInstance1 = 1ul << 46,
        /// <summary>
        /// StatusList Attribute is present
        /// </summary>
        StatusListFunction = 1ul << 47,
        /// <summary>
        /// WritableStatusList Attribute is present
        /// </summary>
        [Obsolete("This bit has been marked as Deprecated in the DPI Object Class Specification.  Do not use it.", true)]
        WritableStatusList = 1ul << 48,
        /// <summary>
        /// LongHelpText object
        /// </summary>
        LongHelpText = 1ul << 49,
        /// <summary>
        /// WritableLongHelpText object
        /// </summary>
        WritableLongHelpText = 1ul << 50,
        /// <summary>
        /// Device supports reset addresses in DPI and CIP
        /// </summary>
        Reset = 1ul << 51,
        /// <summary>
        /// Fault Data available via file (via FaultData Attribute in the Fault Object)
        /// </summary>
        FaultData = 1ul << 52,
        /// <summary>
        /// Alarm Data available via file (via AlarmData Attribute in the Alarm Object)
        /// </summary>
        AlarmData = 1ul << 53,
        /// <summary>
        /// Customer Firmware UUID
        /// </summary>
        CustomerFirmwareUuid = 1ul << 54,
        /// <summary>
        /// ProcessDisplay Bar Graph
        /// </summary>
        ProcessDisplayBarGraph = 1ul << 55,
        /// <summary>
        /// Trend_WriteFileSize
        /// </summary>
        Trend_WriteFileSize = 1ul << 56,
        /// <summary>
        /// device has device serial number
        /// </summary>
        DeviceSerialNumber = 1ul << 57,
        /// <summary>
        /// Periph Class Reference
        /// </summary>
        PeriphClassReference = 1ul << 58,
        /// <summary>
        /// User Set No Active Needed
        /// </summary>
        UserSet_NoActiveNeeded = 1ul << 59,
        /// <summary>
        /// Parm_Alias_Support
        /// </summary>
        ParameterAliases = 1ul << 60,
        /// <summary>
        /// User Set Peripheral Instance
        /// </summary>
        UserSet_PeripheralInst = 1ul << 61,
        /// <summary>
        /// Parameter Process Error
        /// </summary>
        ParmProcessError = 1ul << 62,
        /// <summary>
        /// Periphear Select ParmList
        /// </summary>
        PeriphSelParmList = 1ul << 63,
        // The drive tool's device definition files: the physical port answers the access-level
        // values (bit 27, the one the product options leave unused).
        UsePhysicalPortForNvsAccessValues = 1ul << 27,
    }
    /// <summary>
    /// This Enumeration is used to determine what type of upload should happen
    /// </summary>
    [Flags]
    public enum DpiUploadDataOptions : uint
    {
        /// <summary>
        /// No data
        /// </summary>
        None = 0,
        /// <summary>
        /// Configuration Data
        /// </summary>
        ConfigData = 1 << 0,
        /// <summary>
        /// Non-Configurable Data
        /// </summary>
        NonConfigData = 1 << 1,
    }
    /// <summary>
    /// This Enumeration is used to determine what type of upload is desired
    /// </summary>
    [Flags]
    public enum DpiUploadOptions : uint
    {
        /// <summary>
        /// Default - this means full upload 
        /// </summary>
        None = 0,
        /// <summary>
        /// This option allows for per thread uploads
        /// </summary>
        Piecemeal = 1 << 0,
        /// <summary>
        /// This option is to include non-configurable upload data 
        /// </summary>
        IncludeNonConfig = 1 << 1,
    }
}
