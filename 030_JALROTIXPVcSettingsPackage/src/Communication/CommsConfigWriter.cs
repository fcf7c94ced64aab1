/*
 * Keeps one communications configuration as a shared JSON string, seeds it from a built-in
 * template picked by driver key, and rewrites parts of it before save. InitializeCommsConfig
 * chooses a private template builder and stores its text through CurCommsconfig, whose setter
 * marks the application modified at most once until ResetComms clears the flag. The path setters
 * do no parsing of their own: they walk a JObject or token that the caller passes in, using
 * semicolon-separated property names, and replace the token they reach.
 * UpdateSpecialPropertiesBeforeSave parses the stored text, looks up the driver description by
 * key, rewrites the top-level and channel fields, writes the result back through CurCommsconfig
 * and then pushes a controller support value to the application manager service. All members are
 * static, so every caller shares the same configuration and flag.
 */
using Newtonsoft.Json.Linq;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcSettingsPackage.Communication.CommXmlParser;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualStudio.Shell;

namespace JALROTIX.PVcSettingsPackage.Communication
{
    /// <summary>
    /// Static holder and editor for the comms JSON; it has no instance state, so the text and the
    /// dirty flag live as long as the process and are shared by all callers.
    /// </summary>
    public class CommsConfigWriter
    {
        /// <summary>
        /// Track whether a new comms config has been loaded after a PVc changes a comms driver
        /// </summary>
        public static bool IsConfigDirtyChanged { get; set; }

        /// <summary>
        /// Text that represents the communication configuration for the comms editor
        /// </summary>
        private static string m_CurConfig = string.Empty;
        /// <summary>
        /// Get/Set the Comms Configuration strings
        /// </summary>
        public static string CurCommsconfig
        {
            // The setter marks the application modified only when an existing, non-empty config is
            // replaced while IsConfigDirtyChanged is still false. For example, after ResetComms
            // the first assignment, from empty to a template, marks nothing. A second, different
            // assignment marks the application modified and sets the flag. Later changes mark
            // nothing more until ResetComms runs again.
            set
            {
                // Assigning the same text again returns here, so it neither touches the flag nor
                // notifies the application manager.
                if (m_CurConfig == value) return;
                // mark application dirty if we are changing the driver
                if (m_CurConfig != string.Empty && !IsConfigDirtyChanged)
                {
                    // The service is looked up on every qualifying change. If the lookup yields
                    // null or does not implement IPVcApplicationManager, the modified notice is
                    // skipped, but the flag below is still set.
                    IPVcApplicationManager appManagerSvc = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
                    if (appManagerSvc != null)
                        appManagerSvc.SetApplicationModified(true);
                    // clear the flag so we don't enter here again
                    IsConfigDirtyChanged = true;
                }
                // The value is stored whether or not the modified notice was sent; a null value is
                // also accepted and stored as is.
                m_CurConfig = value;
            }
            get
            {
                // This returns the raw JSON text. Readers such as
                // UpdateSpecialPropertiesBeforeSave parse it again each time rather than keeping a
                // parsed copy.
                return m_CurConfig;
            }
        }

        /// <summary>
        /// Clears the current config string
        /// </summary>
        public static void ResetComms()
        {
            // Emptying the text means the next assignment counts as a first load and does not mark
            // the application modified. Clearing the flag lets a later driver change raise the
            // modified notice again.
            m_CurConfig = string.Empty;
            IsConfigDirtyChanged = false;
        }

        /// <summary>
        /// Return the initial Df1 json template
        /// </summary>
        private static string GetDefaultTemplateDf1()
        {
            // DF1 serial template. Unlike the other templates it has no CHMINameAnsi property, so
            // the later SetValueByPropertyName call for that name finds nothing and leaves this
            // config without it.
            string baseStr = @"{""CHMIDriverName"":""DF1"",""CHMIConnection"":""Serial"",""CHMIDefaultDevice"":";
            baseStr += @"""PLC-1"",""CHMIPort"":""COM 1"",""CHMIDLL"":""df1_ce.dll"",";
            baseStr += @"""KepwareDriverKey"":""df1"",""Project"":{""Title"":""Untitled"",""Comments"":";
            baseStr += @""""",""ChannelList"":{""Channel"":{""Name"":""Channel1"",""Driver"":""DF1"",";
            baseStr += @"""CHMIDriverKey"":{""noini"":""true"",""value"":""df1""},""CHMIConnection"":";
            baseStr += @"{""noini"":""true"",""value"":""Serial""},""Serial"":{""Port"":""COM 1"",";
            baseStr += @"""Baud"":""19200"",""DataBits"":""8"",""Parity"":""None"",""StopBits"":";
            baseStr += @"""1"",""FlowControl"":""None"",""ReportCommErrors"":""true""},";
            baseStr += @"""WriteOptimizations"":{""Method"":""Write last value only"",""WritesToRead"":""10""},";
            baseStr += @"""Diagnostics"":{""Enabled"":""false""},""CustomChannelProperties"":{""LinkSettings"":";
            baseStr += @"{""StationNumber"":""2"",""Protocol"":{""xs-choice"":{""noini"":""true"",""value"":";
            baseStr += @"""FullDuplex""},""FullDuplex"":{""OnlyAcceptResponsesForStationNum"":""false""}}}},";
            baseStr += @"""DeviceList"":[{""Device"":{""Name"":""PLC-1"",""ModelInfo"":{""Model"":";
            baseStr += @"""Micrologix""},""ID"":""1"",""Timing"":{""ResponseTimeoutMilliseconds"":""1000"",";
            baseStr += @"""FailAfter"":""3""},""AutoDemotion"":{""Enabled"":""false"",""DemoteAfter"":""3"",";
            baseStr += @"""DemoteForMilliseconds"":""10000"",""DiscardWrites"":""false""},""CHMIDeviceDesc"":";
            baseStr += @"{""noini"":""true"",""value"":""""},""CustomDeviceProperties"":{""ProtocolSettings"":";
            baseStr += @"{""ErrorCheckingMethod"":""false"",""SwapPLC5FloatWords"":""false"",";
            baseStr += @"""IsRequestSizeLarge"":""false"",""SupportSLCNFileFloats"":""false""},";
            baseStr += @"""SupportsFunctionFiles"":""false""}}}]}}}}";
            return baseStr;
        }
        /// <summary>
        /// Return the initial DH485 json template
        /// </summary>
        private static string GetDefaultTemplateDH485()
        {
            // DH485 template. The channel has no Serial or CHMIConnection object; its port is kept
            // under CustomChannelProperties.PortName, which is the value GetCurCHMIPort reads when
            // the driver's connection is empty.
            string baseStr = @"{""CHMIDriverName"":""DH485"",""CHMIConnection"":""Serial"",""CHMINameAnsi"":";
            baseStr += @"""true"",""CHMIDefaultDevice"":""PLC-1"",""CHMIPort"":""DHX2"",""CHMIDLL"":";
            baseStr += @"""allenbradley_dh485_ce.dll"",""KepwareDriverKey"":""allenbradley_dh485"",";
            baseStr += @"""Project"":{""Title"":""Untitled"",""Comments"":"""",""ChannelList"":";
            baseStr += @"{""Channel"":{""Name"":""Channel1"",""Driver"":""Allen-Bradley DH485"",";
            baseStr += @"""CHMIDriverKey"":{""noini"":""true"",""value"":""allenbradley_dh485""},";
            baseStr += @"""WriteOptimizations"":{""Method"":""Write last value only"",";
            baseStr += @"""WritesToRead"":""10""},""Diagnostics"":{""Enabled"":""false""},";
            baseStr += @"""CustomChannelProperties"":{""PortName"":""DHX2"",""MaxNode"":""31"",";
            baseStr += @"""StationAddress"":""2"",""BaudRate"":""19200""},""DeviceList"":[{""Device"":";
            baseStr += @"{""Name"":""PLC-1"",""ModelInfo"":{""Model"":""SLC 500 Modular I/O""},";
            baseStr += @"""ID"":"""",""Timing"":{""ResponseTimeoutMilliseconds"":""1000"",""FailAfter"":";
            baseStr += @"""3""},""AutoDemotion"":{""Enabled"":""false"",""DemoteAfter"":""3"",";
            baseStr += @"""DemoteForMilliseconds"":""10000"",""DiscardWrites"":""false""},";
            baseStr += @"""CHMIDeviceDesc"":{""noini"":""true"",""value"":""""},""CustomDeviceProperties"":";
            baseStr += @"{""RequestSize"":""236"",""SLCModuleList"":""""}}}]}}}}";
            return baseStr;
        }
        /// <summary>
        /// Return the initial Modbus RTU json template
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultTemplateModbus()
        {
            // Plain Modbus serial template. Its driver key is exactly modbus, which
            // InitializeCommsConfig matches with Equals rather than Contains.
            string baseStr = @"{""CHMIDriverName"":""Modbus"",""CHMIConnection"":""Serial"",";
            baseStr += @"""CHMINameAnsi"":""true"",""CHMIDefaultDevice"":""PLC-1"",";
            baseStr += @"""CHMIPort"":""COM 1"",""CHMIDLL"":""modbus_ce.dll"",""KepwareDriverKey"":";
            baseStr += @"""modbus"",""Project"":{""Title"":""Untitled"",""Comments"":";
            baseStr += @""""",""ChannelList"":{""Channel"":{""Name"":""Channel1"",";
            baseStr += @"""Driver"":""Modbus Serial"",""CHMIDriverKey"":{""noini"":""true"",""value"":";
            baseStr += @"""modbus""},""CHMIConnection"":{""noini"":""true"",""value"":";
            baseStr += @"""Serial""},""Serial"":{""Port"":""COM 1"",""Baud"":""19200"",""DataBits"":""8"",";
            baseStr += @"""Parity"":""None"",""StopBits"":""1"",""FlowControl"":""None"",";
            baseStr += @"""ReportCommErrors"":""true""},""WriteOptimizations"":{""Method"":";
            baseStr += @"""Write last value only"",""WritesToRead"":""10""},""Diagnostics"":";
            baseStr += @"{""Enabled"":""false""},""DeviceList"":[{""Device"":{""Name"":";
            baseStr += @"""PLC-1"",""ModelInfo"":{""Model"":""Modbus""},""ID"":"""",";
            baseStr += @"""Timing"":{""ResponseTimeoutMilliseconds"":""1000"",""FailAfter"":";
            baseStr += @"""3"",""InterRequestDelayMilliseconds"":""0""},""AutoDemotion"":";
            baseStr += @"{""Enabled"":""false"",""DemoteAfter"":""3"",""DemoteForMilliseconds"":";
            baseStr += @"""10000"",""DiscardWrites"":""false""},""CHMIDeviceDesc"":";
            baseStr += @"{""noini"":""true"",""value"":""""},""CustomDeviceProperties"":";
            baseStr += @"{""Settings"":{""ZeroBasedAddressing"":""true"",";
            baseStr += @"""ZeroBasedBitAddressingRegisters"":""true"",";
            baseStr += @"""HoldingRegisterBitMaskWrites"":""false"",";
            baseStr += @"""ModbusFunction06SingleRegisterWrites"":""true"",";
            baseStr += @"""ModbusFunction05SingleCoilWrites"":""true"",""DefaultModbusByteOrder"":";
            baseStr += @"""true"",""FirstWordLow32BitDataTypes"":""true"",";
            baseStr += @"""FirstDWordLow64BitDataTypes"":""true"",""ModiconBitOrdering"":";
            baseStr += @"""false""},""BlockSizes"":{""Output"":""32"",""Input"":""32"",";
            baseStr += @"""Internal"":""32"",""Holding"":""32""},""Framing"":{""UseTcpFraming"":";
            baseStr += @"""false""},""ErrorHandling"":{""DeactivateOnIllegalAddressException"":";
            baseStr += @"""false""}}}}]}}}}";
            return baseStr;
        }
        /// <summary>
        /// Return the initial Modbus ASCII json template
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultTemplateModbusASCII()
        {
            // Modbus ASCII serial template. It uses the same device Settings and BlockSizes layout
            // as plain Modbus but has no Framing or ErrorHandling sections.
            string baseStr = @"{""CHMIDriverName"":""Modbus Ascii"",""CHMIConnection"":""Serial"",";
            baseStr += @"""CHMINameAnsi"":""true"",""CHMIDefaultDevice"":""PLC-1"",""CHMIPort"":";
            baseStr += @"""COM 1"",""CHMIDLL"":""modbus_ascii_ce.dll"",""KepwareDriverKey"":";
            baseStr += @"""modbus_ascii"",""Project"":{""Title"":""Untitled"",""Comments"":";
            baseStr += @""""",""ChannelList"":{""Channel"":{""Name"":""Channel1"",""Driver"":";
            baseStr += @"""Modbus Ascii Serial"",""CHMIDriverKey"":{""noini"":""true"",""value"":";
            baseStr += @"""modbus_ascii""},""CHMIConnection"":{""noini"":""true"",""value"":";
            baseStr += @"""Serial""},""Serial"":{""Port"":""COM 1"",""Baud"":""19200"",""DataBits"":";
            baseStr += @"""8"",""Parity"":""None"",""StopBits"":""1"",""FlowControl"":""None"",";
            baseStr += @"""ReportCommErrors"":""true""},""WriteOptimizations"":{""Method"":";
            baseStr += @"""Write last value only"",""WritesToRead"":""10""},""Diagnostics"":";
            baseStr += @"{""Enabled"":""false""},""DeviceList"":[{""Device"":{""Name"":""PLC-1"",";
            baseStr += @"""ModelInfo"":{""Model"":""Modbus Ascii""},""ID"":"""",""Timing"":";
            baseStr += @"{""ResponseTimeoutMilliseconds"":""1000"",""FailAfter"":""3""},";
            baseStr += @"""AutoDemotion"":{""Enabled"":""false"",""DemoteAfter"":""3"",";
            baseStr += @"""DemoteForMilliseconds"":""10000"",""DiscardWrites"":""false""},";
            baseStr += @"""CHMIDeviceDesc"":{""noini"":""true"",""value"":""""},""CustomDeviceProperties"":";
            baseStr += @"{""Settings"":{""ZeroBasedAddressing"":""true"",""ZeroBasedBitAddressingRegisters"":";
            baseStr += @"""true"",""HoldingRegisterBitMaskWrites"":""false"",""ModbusFunction06SingleRegisterWrites"":";
            baseStr += @"""true"",""ModbusFunction05SingleCoilWrites"":""true"",""DefaultModbusByteOrder"":";
            baseStr += @"""true"",""FirstWordLow32BitDataTypes"":""true"",""FirstDWordLow64BitDataTypes"":";
            baseStr += @"""true"",""ModiconBitOrdering"":""false""},""BlockSizes"":{""Output"":""32"",";
            baseStr += @"""Input"":""32"",""Internal"":""32"",""Holding"":""32""}}}}]}}}}";
            return baseStr;
        }
        /// <summary>
        /// Return the initial Modbus UNSOLICITED json template
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultTemplateModbusUNSOLICITED()
        {
            // Modbus unsolicited serial template. The device has no Timing or AutoDemotion
            // sections; its settings sit under CustomDeviceProperties.Memory instead.
            string baseStr = @"{""CHMIDriverName"":""Modbus Unsolicited"",""CHMIConnection"":""Serial"",";
            baseStr += @"""CHMINameAnsi"":""true"",""CHMIDefaultDevice"":""PLC-1"",""CHMIPort"":";
            baseStr += @"""COM 1"",""CHMIDLL"":""modbus_unsolicited_ce.dll"",""KepwareDriverKey"":";
            baseStr += @"""modbus_unsolicited"",""Project"":{""Title"":""Untitled"",""Comments"":";
            baseStr += @""""",""ChannelList"":{""Channel"":{""Name"":""Channel1"",""Driver"":";
            baseStr += @"""Modbus Unsolicited Serial"",""CHMIDriverKey"":{""noini"":""true"",""value"":";
            baseStr += @"""modbus_unsolicited""},""CHMIConnection"":{""noini"":""true"",""value"":";
            baseStr += @"""Serial""},""Serial"":{""Port"":""COM 1"",""Baud"":""19200"",""DataBits"":""8"",";
            baseStr += @"""Parity"":""None"",""StopBits"":""1"",""FlowControl"":""None"",""ReportCommErrors"":";
            baseStr += @"""true""},""WriteOptimizations"":{""Method"":""Write last value only"",""WritesToRead"":""10""},";
            baseStr += @"""Diagnostics"":{""Enabled"":""false""},""CustomChannelProperties"":{""Timeout"":";
            baseStr += @"{""CommunicationsTimeout"":""0"",""RequestTimeout"":""0""}},""DeviceList"":";
            baseStr += @"[{""Device"":{""Name"":""PLC-1"",""ModelInfo"":{""Model"":""Modbus""},""ID"":";
            baseStr += @""""",""CHMIDeviceDesc"":{""noini"":""true"",""value"":""""},""CustomDeviceProperties"":";
            baseStr += @"{""Memory"":{""ZeroBasedAddressing"":""true"",""FirstWordLow32BitDataTypes"":";
            baseStr += @"""true"",""FirstDWordLow64BitDataTypes"":""true"",""AllowAddresses"":""9999"",";
            baseStr += @"""DataBadUntilWrite"":""false""}}}}]}}}}";
            return baseStr;
        }
        /// <summary>
        /// Return the initial Modbus Ethernet json template
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultTemplateModbusEthernet()
        {
            // Modbus Ethernet template. CHMIPort is empty, matching what GetCurCHMIPort returns
            // for a connection that is neither serial nor empty.
            string baseStr = @"{""CHMIDriverName"":""Modbus"",""CHMIConnection"":""Ethernet"",";
            baseStr += @"""CHMINameAnsi"":""true"",""CHMIDefaultDevice"":""PLC-1"",""CHMIPort"":";
            baseStr += @""""",""CHMIDLL"":""modbus_ethernet_ce.dll"",""KepwareDriverKey"":""modbus_ethernet"",";
            baseStr += @"""Project"":{""Title"":""Untitled"",""Comments"":"""",""ChannelList"":";
            baseStr += @"{""Channel"":{""Name"":""Channel1"",""Driver"":""Modbus Ethernet"",""CHMIDriverKey"":";
            baseStr += @"{""noini"":""true"",""value"":""modbus_ethernet""},""CHMIConnection"":{""noini"":";
            baseStr += @"""true"",""value"":""Ethernet""},""Ethernet"":{""NetworkAdapter"":""Default""},";
            baseStr += @"""WriteOptimizations"":{""Method"":""Write last value only"",""WritesToRead"":""10""},";
            baseStr += @"""Diagnostics"":{""Enabled"":""false""},""CustomChannelProperties"":";
            baseStr += @"{""UseMultipleSockets"":""true""},""DeviceList"":[{""Device"":{""Name"":""PLC-1"",";
            baseStr += @"""ModelInfo"":{""Model"":""Modbus""},""ID"":"""",""Timing"":{""ConnectionTimeoutSeconds"":";
            baseStr += @"""3"",""ResponseTimeoutMilliseconds"":""1000"",""FailAfter"":""3"",";
            baseStr += @"""InterRequestDelayMilliseconds"":""0""},""AutoDemotion"":{""Enabled"":""false"",";
            baseStr += @"""DemoteAfter"":""3"",""DemoteForMilliseconds"":""10000"",""DiscardWrites"":""false""},";
            baseStr += @"""CHMIDeviceDesc"":{""noini"":""true"",""value"":""""},""CustomDeviceProperties"":";
            baseStr += @"{""Communications"":{""Port"":""502"",""Protocol"":""TCP/IP""},""Settings"":";
            baseStr += @"{""ZeroBasedAddressing"":""true"",""ZeroBasedBitAddressingRegisters"":""true"",";
            baseStr += @"""HoldingRegisterBitMaskWrites"":""true"",""ModbusFunction06SingleRegisterWrites"":";
            baseStr += @"""true"",""ModbusFunction05SingleCoilWrites"":""true"",""ClientPrivileges"":""Read ";
            baseStr += @"Only"",""DefaultModbusByteOrder"":""true"",""FirstWordLow32BitDataTypes"":""true"",";
            baseStr += @"""FirstDWordLow64BitDataTypes"":""true"",""ModiconBitOrdering"":""false""},";
            baseStr += @"""BlockSizes"":{""Output"":""32"",""Input"":""32"",""Internal"":""32"",""Holding"":";
            baseStr += @"""32"",""PerformBlockStringRead"":""false""},""Timeout"":""0"",""ErrorHandling"":";
            baseStr += @"{""DeactivateOnIllegalAddressException"":""false""}}}}]}}}}";
            return baseStr;
        }
        /// <summary>
        /// Return the initial Allen-Bradley SLC/PLC Ethernet json template
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultTemplateABEthernet()
        {
            // Ethernet template selected by keys containing allenbradley_ethernet.
            // CustomChannelProperties and ProtocolParameters hold plain strings, so path setters
            // that go deeper below them find nothing to replace.
            string baseStr = @"{""CHMIDriverName"":""Allen-Bradley SLC/PLC"",""CHMIConnection"":""Ethernet"",";
            baseStr += @"""CHMINameAnsi"":""true"",""CHMIDefaultDevice"":""PLC-1"",""CHMIPort"":"""",";
            baseStr += @"""CHMIDLL"":""allenbradley_ethernet_ce.dll"",""KepwareDriverKey"":";
            baseStr += @"""allenbradley_ethernet"",""Project"":{""Title"":""Untitled"",""Comments"":"""",";
            baseStr += @"""ChannelList"":{""Channel"":{""Name"":""Channel1"",""Driver"":""Allen-Bradley Ethernet"",";
            baseStr += @"""CHMIDriverKey"":{""noini"":""true"",""value"":""allenbradley_ethernet""},";
            baseStr += @"""CHMIConnection"":{""noini"":""true"",""value"":""Ethernet""},""Ethernet"":";
            baseStr += @"{""NetworkAdapter"":""Default""},""WriteOptimizations"":{""Method"":";
            baseStr += @"""Write last value only"",""WritesToRead"":""10""},""Diagnostics"":{""Enabled"":";
            baseStr += @"""false""},""CustomChannelProperties"":"""",""DeviceList"":[{""Device"":{""Name"":";
            baseStr += @"""PLC-1"",""ModelInfo"":{""Model"":""SLC 5/05 Open""},""ID"":"""",";
            baseStr += @"""Timing"":{""ConnectionTimeoutSeconds"":""3"",""ResponseTimeoutMilliseconds"":";
            baseStr += @"""1000"",""FailAfter"":""3""},""AutoDemotion"":{""Enabled"":""false"",";
            baseStr += @"""DemoteAfter"":""3"",""DemoteForMilliseconds"":""10000"",""DiscardWrites"":";
            baseStr += @"""false""},""CHMIDeviceDesc"":{""noini"":""true"",""value"":""""},";
            baseStr += @"""CustomDeviceProperties"":{""SLCModuleList"":"""",""Communications"":{""Port"":";
            baseStr += @"""2222"",""Protocol"":""TCP/IP"",""RequestSize"":""512""},""ProtocolParameters"":""0""}}}]}}}}";
            return baseStr;
        }
        /// <summary>
        /// Return the initial Allen-Bradley MicroLogix/ENI Ethernet json template
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultTemplateControlLogixEthernet()
        {
            // GetDefaultTemplateControlLogixEthernet uses the same DLL and driver key as
            // GetDefaultTemplateCompactLogixEthernet; only CHMIDriverName, the device model and
            // CustomDeviceProperties differ. UpdateSpecialPropertiesBeforeSave relies on that
            // model text to tell the two apart.
            string baseStr = @"{""CHMIDriverName"":""Allen-Bradley MicroLogix/ENI"",""CHMIConnection"":""Ethernet"",";
            baseStr += @"""CHMINameAnsi"":""true"",""CHMIDefaultDevice"":""PLC-1"",""CHMIPort"":"""",";
            baseStr += @"""CHMIDLL"":""controllogix_ethernet_ce.dll"",""KepwareDriverKey"":""controllogix_ethernet"",";
            baseStr += @"""Project"":{""Title"":""Untitled"",""Comments"":"""",""ChannelList"":{""Channel"":";
            baseStr += @"{""Name"":""Channel1"",""Driver"":""ControlLogix Ethernet"",""CHMIDriverKey"":{""noini"":";
            baseStr += @"""true"",""value"":""controllogix_ethernet""},""CHMIConnection"":{""noini"":""true"",";
            baseStr += @"""value"":""Ethernet""},""Ethernet"":{""NetworkAdapter"":""Default""},";
            baseStr += @"""WriteOptimizations"":{""Method"":""Write last value only"",""WritesToRead"":""10""},";
            baseStr += @"""Diagnostics"":{""Enabled"":""false""},""CustomChannelProperties"":"""",";
            baseStr += @"""DeviceList"":[{""Device"":{""Name"":""PLC-1"",""ModelInfo"":{""Model"":";
            baseStr += @"""MicroLogix 1100""},""ID"":"""",""Timing"":{""ConnectionTimeoutSeconds"":";
            baseStr += @"""3"",""ResponseTimeoutMilliseconds"":""1000"",""FailAfter"":""3"",";
            baseStr += @"""InterRequestDelayMilliseconds"":""0""},""AutoDemotion"":{""Enabled"":""false"",";
            baseStr += @"""DemoteAfter"":""3"",""DemoteForMilliseconds"":""10000"",""DiscardWrites"":";
            baseStr += @"""false""},""CHMIDeviceDesc"":{""noini"":""true"",""value"":""""},";
            baseStr += @"""CustomDeviceProperties"":{""Gateway"":{""ENETPort"":""44818"",""RequestSize"":";
            baseStr += @"""232"",""BlockWriteFunctionFiles"":""false""}}}}]}}}}";
            return baseStr;
        }
        /// <summary>
        /// Return the initial Allen-Bradley CompactLogix Ethernet json template
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultTemplateCompactLogixEthernet()
        {
            // Its model string is the text that UpdateSpecialPropertiesBeforeSave and
            // SetCmxSupportState search for to pick the driver name and the controller support
            // value. Its driver key is controllogix_ethernet, not compactlogix_ethernet.
            string baseStr = @"{""CHMIDriverName"":""Allen-Bradley CompactLogix"",""CHMIConnection"":""Ethernet"",";
            baseStr += @"""CHMINameAnsi"":""true"",""CHMIDefaultDevice"":""PLC-1"",""CHMIPort"":"""",";
            baseStr += @"""CHMIDLL"":""controllogix_ethernet_ce.dll"",""KepwareDriverKey"":""controllogix_ethernet"",";
            baseStr += @"""Project"":{""Title"":""Untitled"",""Comments"":"""",""ChannelList"":{""Channel"":";
            baseStr += @"{""Name"":""Channel1"",""Driver"":""ControlLogix Ethernet"",""CHMIDriverKey"":{""noini"":";
            baseStr += @"""true"",""value"":""controllogix_ethernet""},""CHMIConnection"":{""noini"":""true"",";
            baseStr += @"""value"":""Ethernet""},""Ethernet"":{""NetworkAdapter"":""Default""},";
            baseStr += @"""WriteOptimizations"":{""Method"":""Write last value only"",""WritesToRead"":""10""},";
            baseStr += @"""Diagnostics"":{""Enabled"":""false""},""CustomChannelProperties"":"""",";
            baseStr += @"""DeviceList"":[{""Device"":{""Name"":""PLC-1"",""ModelInfo"":{""Model"":";
            baseStr += @"""CompactLogix 5300""},""ID"":"""",""Timing"":{""ConnectionTimeoutSeconds"":";
            baseStr += @"""3"",""ResponseTimeoutMilliseconds"":""1000"",""FailAfter"":""3"",";
            baseStr += @"""InterRequestDelayMilliseconds"":""0""},""AutoDemotion"":{""Enabled"":""false"",";
            baseStr += @"""DemoteAfter"":""3"",""DemoteForMilliseconds"":""10000"",""DiscardWrites"":";
            baseStr += @"""false""},""CHMIDeviceDesc"":{""noini"":""true"",""value"":""""},";
            baseStr += @"""CustomDeviceProperties"":{""Logix"":{""Communications"":{""Port"":""44818"",""InactivityWatchdogSeconds"":""32"",""ArrayBlockSize"":""120""},";
            baseStr += @"""Options"":{""DefaultDataType"":""Float"",""EnablePerformanceStatistics"":""false"",""Protocol"":""Physical Non-Blocking""},";
            baseStr += @"""Database"":{""xs-choice"":{""noini"":""true"",""value"":""ImportDevice""},""ImportDevice"":{""LimitNameLength"":""false"",""TagHierarchy"":""Expanded"",""LimitArraySize"":""0""} }}}}}]}}}}";
            return baseStr;
        }
        /// <summary>
        /// Return the initial Allen-Bradley Micro800 Serial json template
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultTemplateABMicro800Serial()
        {
            // Micro800 serial template, built as one literal. It is a serial config with Baud
            // 38400 and an ID of 1, and its port is read back from the Serial object on save.
            return @"{""CHMIDriverName"":""Allen-Bradley CIP"",""CHMIConnection"":""Serial"",""CHMINameAnsi"":""true"",""CHMIDefaultDevice"":""PLC-1"",""CHMIPort"":""COM 1"",""CHMIDLL"":""allenbradley_micro800_serial_ce.dll"",""KepwareDriverKey"":""allenbradley_micro800_serial"",""Project"":{""Title"":""Untitled"",""Comments"":"""",""ChannelList"":{""Channel"":{""Name"":""Channel1"",""Driver"":""Allen-Bradley Micro800 Serial"",""CHMIDriverKey"":{""noini"":""true"",""value"":""allenbradley_micro800_serial""},""CHMIConnection"":{""noini"":""true"",""value"":""Serial""},""Serial"":{""Port"":""COM 1"",""Baud"":""38400"",""DataBits"":""8"",""Parity"":""None"",""StopBits"":""1"",""FlowControl"":""None"",""ReportCommErrors"":""true""},""WriteOptimizations"":{""Method"":""Write last value only"",""WritesToRead"":""10""},""Diagnostics"":{""Enabled"":""false""},""CustomChannelProperties"":{""LinkSettings"":{""StationId"":""0"",""Protocol"":{""xs-choice"":{""noini"":""true"",""value"":""FullDuplex""},""FullDuplex"":{""OnlyAcceptResponsesForStationId"":""false""}}}},""DeviceList"":[{""Device"":{""Name"":""PLC-1"",""ModelInfo"":{""Model"":""Micro800""},""ID"":""1"",""Timing"":{""ResponseTimeoutMilliseconds"":""1000"",""FailAfter"":""3""},""AutoDemotion"":{""Enabled"":""false"",""DemoteAfter"":""3"",""DemoteForMilliseconds"":""10000"",""DiscardWrites"":""false""},""CHMIDeviceDesc"":{""noini"":""true"",""value"":""""},""CustomDeviceProperties"":{""Communications"":{""ErrorDetection"":""CRC"",""Path"":"""",""InactivityWatchdogSeconds"":""32""},""Options"":{""DefaultDataType"":""Float"",""DataAccessMode"":""Physical Non-Blocking"",""ArrayBlockSize"":""120""},""Database"":{""xs-choice"":{""noini"":""true"",""value"":""ImportDevice""},""ImportDevice"":{""TagHierarchy"":""Expanded"",""ImposeArrayElementCountLimit"":""false"",""ArrayElementCountLimit"":""2000""}}}}}]}}}}";
        }
        /// <summary>
        /// Return the initial Allen-Bradley Micro800 Ethernet json template
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultTemplateABMicro800Ethernet()
        {
            // Micro800 Ethernet template. Like the other Ethernet templates it has an empty
            // CHMIPort and a NetworkAdapter entry under the channel's Ethernet object.
            return @"{""CHMIDriverName"":""Allen-Bradley CIP"",""CHMIConnection"":""Ethernet"",""CHMINameAnsi"":""true"",""CHMIDefaultDevice"":""PLC-1"",""CHMIPort"":"""",""CHMIDLL"":""allenbradley_micro800_ethernet_ce.dll"",""KepwareDriverKey"":""allenbradley_micro800_ethernet"",""Project"":{""Title"":""Untitled"",""Comments"":"""",""ChannelList"":{""Channel"":{""Name"":""Channel1"",""Driver"":""Allen-Bradley Micro800 Ethernet"",""CHMIDriverKey"":{""noini"":""true"",""value"":""allenbradley_micro800_ethernet""},""CHMIConnection"":{""noini"":""true"",""value"":""Ethernet""},""Ethernet"":{""NetworkAdapter"":""Default""},""WriteOptimizations"":{""Method"":""Write last value only"",""WritesToRead"":""10""},""Diagnostics"":{""Enabled"":""false""},""DeviceList"":[{""Device"":{""Name"":""PLC-1"",""ModelInfo"":{""Model"":""Micro800""},""ID"":"""",""Timing"":{""ConnectionTimeoutSeconds"":""3"",""ResponseTimeoutMilliseconds"":""1000"",""FailAfter"":""3""},""AutoDemotion"":{""Enabled"":""false"",""DemoteAfter"":""3"",""DemoteForMilliseconds"":""10000"",""DiscardWrites"":""false""},""CHMIDeviceDesc"":{""noini"":""true"",""value"":""""},""CustomDeviceProperties"":{""Communications"":{""Port"":""44818"",""Path"":"""",""InactivityWatchdogSeconds"":""32""},""Options"":{""DefaultDataType"":""Float"",""DataAccessMode"":""Physical Non-Blocking"",""ArrayBlockSize"":""120""},""Database"":{""xs-choice"":{""noini"":""true"",""value"":""ImportDevice""},""ImportDevice"":{""TagHierarchy"":""Expanded"",""ImposeArrayElementCountLimit"":""false"",""ArrayElementCountLimit"":""2000""}}}}}]}}}}";
        }
        /// <summary>
        /// Base on protocol type value to initialize comms editor
        /// </summary>
        public static void InitializeCommsConfig(string driverKey)
        {
            // The order of tests matters because most of them match substrings. For example,
            // modbus_ethernet contains modbus but fails the Equals test and then reaches its own
            // branch. Any key that matches nothing falls back to the DF1 template. driverKey must
            // not be null, since Contains on null throws. Each assignment goes through the setter,
            // so replacing a loaded config can raise the modified notice before the flag is forced
            // true below.
            if (driverKey.Contains("df1"))
                CurCommsconfig = GetDefaultTemplateDf1();
            else if (driverKey.Contains("allenbradley_dh485"))
                CurCommsconfig = GetDefaultTemplateDH485();
            else if (driverKey.Contains("allenbradley_ethernet"))
                CurCommsconfig = GetDefaultTemplateABEthernet();
            else if (driverKey.Contains("controllogix_ethernet"))
                CurCommsconfig = GetDefaultTemplateControlLogixEthernet();
            else if (driverKey.Contains("compactlogix_ethernet"))
                CurCommsconfig = GetDefaultTemplateCompactLogixEthernet();
            // Note: since modbus is substring of other modbus variants
            //  we use the Equals test for simple modbus
            else if (driverKey.Equals("modbus"))
                CurCommsconfig = GetDefaultTemplateModbus();
            else if (driverKey.Contains("modbus_ascii"))
                CurCommsconfig = GetDefaultTemplateModbusASCII();
            else if (driverKey.Contains("modbus_unsolicited"))
                CurCommsconfig = GetDefaultTemplateModbusUNSOLICITED();
            else if (driverKey.Contains("modbus_ethernet"))
                CurCommsconfig = GetDefaultTemplateModbusEthernet();
            else if (driverKey.Contains("allenbradley_micro800_serial"))
                CurCommsconfig = GetDefaultTemplateABMicro800Serial();
            else if (driverKey.Contains("allenbradley_micro800_ethernet"))
                CurCommsconfig = GetDefaultTemplateABMicro800Ethernet();
            else
                CurCommsconfig = GetDefaultTemplateDf1();
            // mark the config as dirty so we know to update the app
            IsConfigDirtyChanged = true;
        }


#region Setters

        /// <summary>
        /// Set the passed value for the passed property name
        /// </summary>
        /// <param name="propName">Passed property name</param>
        /// <param name="curComms">Json device to be processed.</param>
        /// <param name="value">Value to set the passed property to</param>
        public static void SetValueByPropertyName(string propName, ref JObject curComms, object value)
        {
            // The token is read before the type test. Only the string branch checks it for null,
            // so a missing property is silently left alone there.
            JToken curObjPropToken = curComms[propName];
            // An exact type test, so a JObject value is swapped in as a whole object. Any other
            // value, including other JToken kinds, is turned into a string first.
            if (value.GetType() == typeof(JObject))
            {
                JObject valueJobj = (JObject)value;
                curObjPropToken.Replace(valueJobj);
            }
            else
            {
                // Every non-object value is stored as a JSON string, which keeps numbers and
                // booleans in the same quoted form the templates use, for example "19200" and
                // "true".
                string strValue = GetStringValueByObj(value);
                if (curObjPropToken != null)
                    curObjPropToken.Replace(strValue);
            }
        }
        /// <summary>
        /// Converts a value to the text form stored in the JSON. bool becomes lowercase true or
        /// false instead of the True or False that bool.ToString gives, and everything else uses
        /// its ToString. value must not be null.
        /// </summary>
        public static string GetStringValueByObj(object value)
        {
            // The default result; the bool branch below overrides it because lowercase text is
            // what the templates hold.
            string strValue = value.ToString();
            if (value is bool)
            {
                bool bvalue = (bool)value;
                strValue = bvalue ? "true" : "false";
            }
            else if (value is uint)
                strValue = ((uint)value).ToString();
            return strValue;
        }
        /// <summary>
        /// Set the value for property by propety path
        /// </summary>
        /// <param name="propPath">Passed property path</param>
        /// <param name="curCommJobj">Json object</param>
        /// <param name="value">Value to set the passed property to</param>
        public static void SetValueByPropertyPath(string propPath, ref JObject curCommJobj, object value)
        {
            // The path uses semicolons, for example Project;ChannelList;Channel;Driver, and each
            // segment is trimmed before lookup.
            string[] propNames = propPath.Split(';');
            // Split always returns at least one element, so in practice the guard is for a blank
            // first segment, which leaves the object unchanged.
            if (propNames.Length == 0 || string.IsNullOrEmpty(propNames[0].Trim())) return;
            // Looking up a missing first name gives null. The loop then skips every later segment,
            // and the method returns without changes.
            JToken curToken = curCommJobj[propNames[0].Trim()];
            // start at index 1 to skip first index which is handled above
            for (int ix = 1; ix < propNames.Length; ix++)
            {
                // Blank segments, such as the one after a trailing semicolon, are skipped rather
                // than ending the walk, so A;;B resolves the same as A;B.
                string curPropName = propNames[ix].Trim();
                if (string.IsNullOrEmpty(curPropName) || curToken == null) continue;
                curToken = curToken[curPropName];
            }
            // if nothing is found to replace that's ok, skip it
            if (curToken == null) return;
            // After a successful walk, the found token is replaced in its parent: a JObject value
            // as a whole object, anything else as its string form from GetStringValueByObj.
            if (value.GetType() == typeof(JObject))
            {
                JObject valueJobj = (JObject)value;
                curToken.Replace(valueJobj);
            }
            else
            {
                string strValue = GetStringValueByObj(value);
                curToken.Replace(strValue);
            }
        }

        /// <summary>
        /// Set value for device property
        /// </summary>
        /// <param name="propPath">Path for the property</param>
        /// <param name="devJson">Json string represents device object</param>
        /// <param name="value">New value for the property</param>
        public static void SetDevPropValueByPath(string propPath, JToken devJson, object value)
        {
            // Device paths are full config paths, but the walk starts from the device token, so
            // only the segments after Device are followed. For example,
            // Project;ChannelList;Channel;DeviceList;Device;Timing;FailAfter replaces
            // devJson["Timing"]["FailAfter"].
            string[] propNames = propPath.Split(';');
            JToken tstToken = devJson;
            // The flag switches on after the Device segment is seen, so that segment and
            // everything before it are never looked up. If the path has no Device segment, the
            // token replaced is devJson itself.
            bool startReplace = false;
            for (int u = 0; u < propNames.Length; u++)
            {
                string curPropName = propNames[u].Trim();
                // Lookups stop once a segment is missing, because tstToken stays null and the null
                // check then returns before any replace.
                if (startReplace && !string.IsNullOrEmpty(curPropName) && tstToken != null)
                    tstToken = tstToken[curPropName];
                // The match is exact and case-sensitive after trimming, so a segment such as
                // device does not start the walk.
                if (curPropName.Equals("Device"))
                    startReplace = true;
            }
            // if nothing is found to replace that's ok, skip it
            if (tstToken == null) return;
            if (value.GetType() == typeof(JObject))
            {
                JObject valueJobj = (JObject)value;
                tstToken.Replace(valueJobj);
            }
            else
            {
                string strValue = GetStringValueByObj(value);
                tstToken.Replace(strValue);
            }
        }

        /// <summary>
        /// Set value for slot module property
        /// </summary>
        /// <param name="propPath">Path for the property</param>
        /// <param name="slotModuleJson">Json token represents slot module object</param>
        /// <param name="value">New value for the property</param>
        public static void SetSlotModulePropValueByPath(string propPath, JToken slotModuleJson, object value)
        {
            // The same scheme as SetDevPropValueByPath, but the marker segment is SLCModule. Only
            // the names after it are followed from slotModuleJson.
            string[] propNames = propPath.Split(';');
            JToken tstToken = slotModuleJson;
            bool startReplace = false;
            for (int u = 0; u < propNames.Length; u++)
            {
                string curPropName = propNames[u].Trim();
                if (startReplace && !string.IsNullOrEmpty(curPropName) && tstToken != null)
                    tstToken = tstToken[curPropName];
                // The marker itself is never looked up; the walk starts with the next segment on
                // the next loop pass.
                if (curPropName.Equals("SLCModule"))
                    startReplace = true;
            }
            // if nothing is found to replace that's ok, skip it
            if (tstToken == null) return;
            // As in the other setters, the replaced token keeps its position in the parent, so
            // property order in the serialized JSON does not change.
            if (value.GetType() == typeof(JObject))
            {
                JObject valueJobj = (JObject)value;
                tstToken.Replace(valueJobj);
            }
            else
            {
                string strValue = GetStringValueByObj(value);
                tstToken.Replace(strValue);
            }
        }

        /// <summary>
        /// Update comm Json by value on driver page of the comms editor
        /// </summary>
        public static void UpdateSpecialPropertiesBeforeSave()
        {
            // A blank description is passed in so that GetCurDriverPropDesc can overwrite it; if
            // no driver key matches, nothing below runs and the stored config is left untouched.
            DriverPropDesc curDriver = new DriverPropDesc();
            bool isCorrectDriver = false;
            GetCurDriverPropDesc(ref curDriver, ref isCorrectDriver);
            if (isCorrectDriver)
            {
                // The config is parsed fresh from the stored text. A malformed string makes
                // JObject.Parse throw, and this method does not catch it.
                JObject curJobj = JObject.Parse(CurCommsconfig);
                // Both logix Ethernet templates share one driver key, so the key lookup returns
                // the same description for either. The model text in the config is what restores
                // the CompactLogix driver name.
                var checkCompact = CurCommsconfig.Contains("CompactLogix 5300");
                if (checkCompact && curDriver.Text == "Allen-Bradley MicroLogix/ENI")
                {
                    curDriver.Text = "Allen-Bradley CompactLogix";
                }
                // SetValueByPropertyName replaces only properties that already exist, so these
                // top-level writes never add keys. The DF1 template, which has no CHMINameAnsi,
                // keeps lacking it.
                SetValueByPropertyName("CHMIDriverName", ref curJobj, curDriver.Text);
                SetValueByPropertyName("CHMINameAnsi", ref curJobj, "true");
                // The first device of the list supplies the default device name. When no device
                // JSON is returned, the name is empty and CHMIDefaultDevice is set to an empty
                // string.
                string deviceJson = CommsConfigReader.GetJsonStrOfDeviceByIndex(0);
                string deviceName = string.IsNullOrEmpty(deviceJson) ? "" : CommsConfigReader.GetValueByPropertyName("Name", deviceJson);
                CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref deviceName);
                // Note: set the CHMI default device to the first device in the device list
                SetValueByPropertyName("CHMIDefaultDevice", ref curJobj, deviceName);
                // The port depends on the driver's connection type: the Serial port for serial
                // drivers, PortName for drivers with no connection, and empty for the rest.
                string curPort = GetCurCHMIPort(curDriver);
                SetValueByPropertyName("CHMIPort", ref curJobj, curPort);
                SetValueByPropertyName("CHMIDLL", ref curJobj, curDriver.Dll);
                SetValueByPropertyName("KepwareDriverKey", ref curJobj, curDriver.Key);
                string curPath = @"Project;ChannelList;Channel;Driver";
                // Path writes skip missing tokens, so a template without a given channel field,
                // such as the DH485 channel's CHMIConnection, stays without it after save.
                SetValueByPropertyPath(curPath, ref curJobj, curDriver.Value);
                curPath = @"Project;ChannelList;Channel;CHMIDriverKey";
                // CHMIDriverKey and CHMIConnection are rebuilt as whole objects with noini set to
                // true and the new value, matching the shape the templates use for these fields.
                JObject curDriverKeyJobj = new JObject(new JProperty("noini", "true"));
                curDriverKeyJobj.Add(new JProperty("value", curDriver.Key));
                SetValueByPropertyPath(curPath, ref curJobj, curDriverKeyJobj);
                curPath = @"Project;ChannelList;Channel;CHMIConnection";
                JObject curCHMIConnectionJobj = new JObject(new JProperty("noini", "true"));
                curCHMIConnectionJobj.Add(new JProperty("value", curDriver.Connection));
                SetValueByPropertyPath(curPath, ref curJobj, curCHMIConnectionJobj);
                // Writing back through the setter can raise the modified notice if the text
                // changed and the flag is still false. Formatting.None keeps the stored text
                // compact like the templates.
                CurCommsconfig = curJobj.ToString(Newtonsoft.Json.Formatting.None);
                // This runs only after the new text is stored, because SetCmxSupportState reads
                // CurCommsconfig rather than the local JObject.
                SetCmxSupportState();
            }
        }
        private static string GetCurCHMIPort(DriverPropDesc curDriver)
        {
            // It defaults to empty, which is what Ethernet drivers end up with, because their
            // connection matches neither branch below.
            string curPort = "";
            // add serial port or tcp based on connection type 
            if (curDriver.Connection.Contains(EnumChannelChoice.Serial.ToString()))
            {
                // The serial port is read only when the config actually has a Serial object.
                // Without one, the port stays empty even for a serial driver.
                if (CommsConfigReader.SerialIsContainedInJson())
                {
                    string serialJsonStr = CommsConfigReader.GetSerialJsonStr();
                    curPort = CommsConfigReader.GetValueByPropertyName("Port", serialJsonStr);
                }
            }
            // else if there is no connection, take the port name from the channel properties
            else if (string.IsNullOrEmpty(curDriver.Connection) || curDriver.Connection.Equals("\"\""))
            {
                // An empty connection, or one whose raw JSON value is just two quote characters,
                // takes the port from the channel properties. In the DH485 template this gives
                // DHX2.
                string curPath = @"Project;ChannelList;Channel;CustomChannelProperties;PortName";
                curPort = CommsConfigReader.GetValueByPropertyPath(curPath, CurCommsconfig);
            }
            // make sure we return without the delimiters
            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref curPort);
            // Returns an empty string, never null, when no branch found a port, assuming the
            // reader helpers do not return null.
            return curPort;
        }
        /// <summary>
        /// Sets driver description object by current driver key
        /// </summary>
        private static void GetCurDriverPropDesc(ref DriverPropDesc curDriver, ref bool isCorrectDriver)
        {
            // The key is read from the stored text, not from the JObject being edited, so it
            // reflects the last value assigned to CurCommsconfig.
            string curDriverKeyStr = CommsConfigReader.GetValueByPropertyName("KepwareDriverKey", CurCommsconfig);
            CommsConfigReader.RemoveDoubleQuotationFromJsonValue(ref curDriverKeyStr);
            // Process must run before the driver lists are read; a new extractor is built on each
            // call.
            DriverInfoExtractor driverListReader = new DriverInfoExtractor();
            driverListReader.Process();
            // Every entry is checked without breaking. If a key appears more than once, the last
            // match wins, and because the serial list is scanned second, a serial match replaces
            // an Ethernet one.
            foreach (DriverPropDesc driverDesc in driverListReader.DriversEthernet)
            {
                if (curDriverKeyStr.Equals(driverDesc.Key))
                {
                    isCorrectDriver = true;
                    curDriver = driverDesc;
                } 
            }
            // isCorrectDriver is only ever set to true here. The caller must start it at false,
            // since a key with no match leaves both ref arguments unchanged.
            foreach (DriverPropDesc driverDesc in driverListReader.DriversSerial)
            {
                if (curDriverKeyStr.Equals(driverDesc.Key))
                {
                    isCorrectDriver = true;
                    curDriver = driverDesc;
                }
            }
        }
        private static void SetCmxSupportState()
        {
            try
            {
                // The same model-text test as in UpdateSpecialPropertiesBeforeSave. A config
                // holding that text gets L1Controller_Support, and every other config gets
                // NoController_Support.
                var checkCompact = CurCommsconfig.Contains("CompactLogix 5300");
                CMXSupport cmxSupport = checkCompact ? CMXSupport.L1Controller_Support : CMXSupport.NoController_Support;
                // A missing service or a false return is only traced, so the save continues
                // without the support value being set.
                IPVcApplicationManager pvcAppMgrSvc = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
                if (pvcAppMgrSvc != null)
                {
                    bool retVal = pvcAppMgrSvc.SetCmxSupportValue(cmxSupport);
                    if (!retVal) Trace.WriteLine("SetCmxSupportState Method:*** Unable to Set the CmxSupportValue");
                }
                else
                    Trace.WriteLine("SetCmxSupportState Method:*** Unable to Get the Application Mgr Service");
            }
            catch (System.Exception exc)
            {
                // Any exception from the lookup or the service call is caught and traced here, so
                // a failure in this step does not stop UpdateSpecialPropertiesBeforeSave.
                Trace.WriteLine(("SetCmxSupportState Method: " + exc.Message));
                Trace.WriteLine(exc.StackTrace);
            }
        }

#endregion Setters

        /// <summary>
        /// Get the JProperty built from the sub properties of the passed description
        /// </summary>
        internal static JProperty GetJObjectByCustPropDesc(CustPropDesc custPropDesc)
        {
            // Builds a property named after the description, whose value is an object with one
            // entry per sub-property set to its DefaultValue. For example, a description with no
            // sub-properties gives the name mapped to an empty object.
            JObject jObj = new JObject();
            JProperty jProp = new JProperty(custPropDesc.Name, jObj);
            // Sub-property names must be unique, because JObject.Add throws when a property of the
            // same name already exists.
            foreach (CustPropDesc subCustPropDesc in custPropDesc.SubProperties)
                jObj.Add(new JProperty(subCustPropDesc.Name, subCustPropDesc.DefaultValue));
            return jProp;
        }

        /// <summary>
        ///     Get the JProperty built from the passed property descriptions
        /// </summary>
        /// <param name="propName">Name of the property to build</param>
        /// <param name="list">Descriptions of the sub properties</param>
        /// <returns >JProperty JSON property</returns>
        internal static JProperty GetJObjectByCustPropDesc(string propName, List<CustPropDesc> list)
        {
            // Unlike the single-description overload, this one uses each entry's current Value
            // rather than its DefaultValue, and the property name comes from the caller.
            JObject jObj = new JObject();
            JProperty jProp = new JProperty(propName, jObj);
            foreach(CustPropDesc subCustPropDesc in list )
            {
                // For the EthernetEncapsulation group only, the NetworkAdapter and
                // ConnectionTimeoutSeconds entries are left out of the built object; other groups
                // keep every entry.
                if (propName == "EthernetEncapsulation" && (subCustPropDesc.Name == "NetworkAdapter" || subCustPropDesc.Name == "ConnectionTimeoutSeconds"))
                    continue;
                // Entries are added in list order, and duplicate names make JObject.Add throw, the
                // same as in the other overload.
                jObj.Add(new JProperty(subCustPropDesc.Name, subCustPropDesc.Value));
            }
            return jProp;
        }

    }
}
