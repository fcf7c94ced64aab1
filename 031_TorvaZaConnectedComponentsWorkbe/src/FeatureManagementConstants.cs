using System;
using System.Diagnostics.CodeAnalysis;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// The constant of feature management.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class FeatureManagementConstants
    {
        /// <summary>
        /// The Feature Management XML Tag 
        /// </summary>
        public const string FeatureManagement = "FeatureManagement";// ex.> <FeatureManagement >

        /// <summary>
        /// The Feature XML File Name
        /// </summary>
        public const string FeatureConfXMLFile = "FeatureConf.xml";// ex.> FeatureConf.xml

        /// <summary>
        /// The Feature Definition List
        /// </summary>
        public const string FeatureDefinition = "FeatureDefinition";// ex.> <FeatureDefinition >

        /// <summary>
        /// The Feature  Defined in FeatureDefinition
        /// </summary>
        public const string Feature = "Feature";// ex.> <Feature >

        /// <summary>
        /// The featrue name attribtue name. It should be a uniqueck
        /// </summary>
        public const string Name = "Name";// ex.> <Feature Name="Identity" >

        /// <summary>
        /// The feature id attribute name. Feature ID could be shared
        /// </summary>
        public const string Id = "Id";// ex.> <Feature Id="Identity" >

        /// <summary>
        /// The feature converter id attribute name
        /// </summary>
        public const string ConverterId = "ConverterId";// ex.> <Feature ConverterId="IdentityConverter">

        /// <summary>
        /// Indicates the feature whether is configurable or not
        /// </summary>
        public const string Configurable = "Configurable";// ex.> <Feature Configurable="true">

        /// <summary>
        /// The Guid of CIP Object Collection
        /// </summary>
        public const string Guid = "Guid";// ex.> <Guid="e127b2eb-a1e2-44a0-93a0-31d06a7c5e01>

        /// <summary>
        /// The CIP object XML Tag
        /// </summary>
        public const string CIPObjects = "CIPObjects";// ex.>  <CIPObjects>

        /// <summary>
        /// The CIP usb object Tag
        /// </summary>
        public const string CIPObject = "CIPObject";// ex.> <CIPObject>

        /// <summary>
        /// The FeatureGroups XML Tag
        /// </summary>
        public const string FeatureGroups = "FeatureGroups";// <FeatureGroups>

        /// <summary>
        /// The FeatureGroup XML Tag
        /// </summary>
        public const string FeatureGroup = "FeatureGroup";// <FeatureGroup>

        /// <summary>
        /// The FeatureUpgradingGroups XML Tag
        /// </summary>
        public const string FeatureUpgradingGroups = "FeatureUpgradingGroups";// <FeatureUpgradingGroups>

        /// <summary>
        /// The FeatureUpgradingGroup XML Tag
        /// </summary>
        public const string FeatureUpgradingGroup = "FeatureUpgradingGroup";// <FeatureUpgradingGroup>

        /// <summary>
        /// The targets XML Tag
        /// </summary>
        public const string Targets = "Targets";//<Targets>

        /// <summary>
        /// The target XML Tag
        /// </summary>
        public const string Target = "Target";//  <Target>

        /// <summary>
        /// The UniqueKey XML Tag
        /// </summary>
        public const string UniqueKey = "UniqueKey";//  <UniqueKey>

        /// <summary>
        /// The AnyController XML Tag
        /// </summary>
        public const string AnyController = "AnyController";//  <AnyController>

        /// <summary>
        /// The feature applies to what kind of plugin module devices 
        /// </summary>
        public const string UPModuleFeatures = "UPModuleFeatures";//  <UPModuleFeatures>

        /// <summary>
        /// The target groups XML Tag
        /// </summary>
        public const string TargetGroups = "TargetGroups";// <TargetGroups>

        /// <summary>
        /// The target group XML Tag
        /// </summary>
        public const string TargetGroup = "TargetGroup";// <TargetGroup>

        /// <summary>
        /// The targets supported XML Tag
        /// </summary>
        public const string TargetsSupported = "TargetsSupported";// <TargetsSupported>

        #region Feature Ids

        /// <summary>
        /// The identity feature ID
        /// </summary>
        public const string FeatureIdentityId = "Identity";

        /// <summary>
        /// The memory feature ID
        /// </summary>
        public const string FeatureMemoryId = "Memory";

        /// <summary>
        /// The serial port CIP/BC feature ID
        /// </summary>
        public const string FeatureSerialPortId = "Serial Port";

        /// <summary>
        /// The serial port ASCII driver feature ID
        /// </summary>
        public const string FeatureASCIIDriverId = "ASCII Driver";

        /// <summary>
        /// The serial port DF1 feature ID
        /// </summary>
        public const string FeatureDF1DriverId = "DF1 Driver";

        /// <summary>
        /// The USB port feature ID
        /// </summary>
        public const string FeatureUSBPortId = "USB Port";

        /// <summary>
        /// The ethernet feature ID
        /// </summary>
        public const string FeatureEthernetId = "Ethernet";

        /// <summary>
        /// The IP feature ID
        /// </summary>
        public const string FeatureTCPIPId = "TCPIP";

        /// <summary>
        /// The date and time feature ID
        /// </summary>
        public const string FeatureDateAndTimeId = "Date and Time";

        /// <summary>
        /// The interrupts feature ID
        /// </summary>
        public const string FeatureInterruptsId = "Interrupts"; 
        
        /// <summary>
        /// The startup feature ID
        /// </summary>        
        public const string FeatureStartupId = "Startup";

        /// <summary>
        /// The faults feature ID
        /// </summary>
        public const string FeatureFaultsId = "Faults";

        /// <summary>
        /// The fault log feature ID
        /// </summary>
        public const string FeatureTechSupportFaultLogId = "Tech Support Fault Log";

        /// <summary>
        /// The modbus mapping feature ID
        /// </summary>
        public const string FeatureModbusMappingId = "Modbus Mapping";

        /// <summary>
        /// The real time clock feature ID
        /// </summary>
        public const string FeatureRealTimeClockId = "Real Time Clock";

        /// <summary>
        /// The trim pots feature ID
        /// </summary>
        public const string FeatureTrimPotsId = "Trim Pots";

        /// <summary>
        /// The embedded I/O feature ID
        /// </summary>
        public const string FeatureEmbeddedIOId = "Embedded I/O";

        /// <summary>
        /// The LCD feature ID
        /// </summary>
        public const string FeatureLCDId = "LCD";

        /// <summary>
        /// The memory module feature ID.
        /// </summary>
        public const string FeatureMemoryModuleId = "Memory Module";

        /// <summary>
        /// The wallclock time feature ID
        /// </summary>
        public const string FeatureWallClockTimeId = "Wall Clock Time";

        /// <summary>
        /// The processor hardware information feature ID
        /// </summary>
        public const string FeaturePHIId = "Processor Hardware Information";

        /// <summary>
        /// The system status feature ID
        /// </summary>
        public const string FeatureSystemStatusId = "System Status";

        /// <summary>
        /// The plugin modules feature ID
        /// </summary>
        public const string FeaturePlugInModulesId = "Plug-In Modules";

        /// <summary>
        /// The expansion module feature ID
        /// </summary>
        public const string FeatureExpansionModulesId = "Expansion Modules";

        /// <summary>
        /// The motion modules feature ID
        /// </summary>
        public const string FeatureMotionId = "Motion";

        /// <summary>
        /// The embedded EDS feature ID
        /// </summary>
        public const string FeatureEmbeddedEDSId = "Embedded EDS";

        /// <summary>
        /// The remote LCD feature ID
        /// </summary>
        public const string FeatureRemoteLCDId = "RemoteLCD";

        /// <summary>
        /// The datalog feature ID
        /// </summary>
        public const string FeatureDatalogId = "Datalog";

        /// <summary>
        /// The recipe feature ID
        /// </summary>
        public const string FeatureRecipeId = "Recipe";

        /// <summary>
        /// The serial port feature ID for Micro820.
        /// The Micro820 use its own serial port feature & converter.
        /// </summary>
        public const string FeatureSerialPortMicro820Id = "Serial Port - Micro820";
        
        /// <summary>
        /// The serial port ASCII RS485 feature ID.
        /// </summary>
        public const string FeatureSerialPortASCIIRS485Id = "Serial Port - ASCII_RS485";

        #endregion

        #region Feature Converter Ids

        /// <summary>
        /// The expansion IO converter ID
        /// </summary>
        public const string ExpansionIOConverterId = "ExpansionIOConverter";

        /// <summary>
        /// The feature converter base ID.
        /// </summary>
        public const string FeatureConverterBaseId = "FeatureConverterBase";

        /// <summary>
        /// The identity converter ID
        /// </summary>
        public const string IdentityConverterId = "IdentityConverter";

        /// <summary>
        /// The interrupt converer ID
        /// </summary>
        public const string InterruptConverterId = "InterruptConverter";

        /// <summary>
        /// The memory converter ID
        /// </summary>
        public const string MemoryConverterId = "MemoryConverter";

        /// <summary>
        /// The motion converter ID
        /// </summary>
        public const string MotionConverterId = "MotionConverter";

        /// <summary>
        /// The serial port converter ID
        /// </summary>
        public const string SerialPortConverterId = "SerialPortConverter";

        /// <summary>
        /// The UPM config converter ID
        /// </summary>
        public const string UPMConfigConverterId = "UPMConfigConverter";

        /// <summary>
        /// The embedded IO converter ID
        /// </summary>
        public const string EmbeddedIOConverterID = "EmbeddedIOConverter";

        /// <summary>
        /// The modbus mapping converter ID
        /// </summary>
        public const string ModbusMappingConverterID = "ModbusMappingConverter";

        /// <summary>
        /// The startup converter ID
        /// </summary>
        public const string StartupConverterId = "StartupConverter";

        /// <summary>
        /// The USB port converter ID
        /// </summary>

        public const string UsbPortConverterId = "UsbPortConverter";

        /// <summary>
        /// The date and time converter ID
        /// </summary>
        public const string DateTimeConverterId = "DateTimeConverter";

        /// <summary>
        /// The remote LCD converter ID.
        /// </summary>
        public const string RemoteLCDConverterID = "RemoteLCDConverter";

        /// <summary>
        /// The datalog converter ID.
        /// </summary>
        public const string DatalogConverterID = "DatalogConverter";

        /// <summary>
        /// The recipe converter ID.
        /// </summary>
        public const string RecipeConverterID = "RecipeConverter";

        /// <summary>
        /// The real time clock converter ID.
        /// </summary>
        public const string RealTimeClockConverterId = "RealTimeClockConverter";

        /// <summary>
        /// The TCPIP converter ID.
        /// </summary>
        public const string TCPIPConverterId = "TCPIPConverter";

        /// <summary>
        /// The UPM IO converter ID.
        /// </summary>
        public const string UPMIOConverterId = "UPMIOConverter";

        /// <summary>
        /// The UPM memory RTC converter ID.
        /// </summary>
        public const string UPMMemRTCConverterId = "UPMMemRTCConverter";

        /// <summary>
        /// The UPM serial converter ID.
        /// </summary>
        public const string UPMSerialConverterId = "UPMSerialConverter";

        /// <summary>
        /// The UPM trim pot converter ID.
        /// </summary>
        public const string UPMTrimPotConverterId = "UPMTrimPotConverter";

        /// <summary>
        /// The UPIO module name.
        /// </summary>
        public const string UPIOModuleFeatureName = "UPIOModule";

        /// <summary>
        /// The UPM HSC converter Id.
        /// </summary>
        public const string UPMHSCConverterId = "UPMHSCConverter";

        /// <summary>
        /// The FBMC motion converter Id.
        /// </summary>
        public const string FBMotionConverterId = "FBMotionConverter";

        /// <summary>
        /// The HSC app mode converter Id.
        /// </summary>
        public const string HSCAppModeConverterId = "HSCAppModeConverter";

        /// <summary>
        /// The HSC instruction converter Id.
        /// </summary>
        public const string HSCInstructionConverterId = "HSCInstructionConverter";

        /// <summary>
        /// The Miscella2 config converter Id.
        /// </summary>
        public const string Miscella2ConfigConverterId = "Miscella2ConfigConverter";

        #endregion
    }
}
