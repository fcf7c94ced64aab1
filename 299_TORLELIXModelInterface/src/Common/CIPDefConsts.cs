/*
 * Holds fixed eight-character key references for CIP objects and files, and works out the
 * per-processor application, IO, LED, plugin and verification file keys at runtime from the active
 * device's metadata. Each runtime property passes a private entry name to GetConfigKeyRef.
 * GetConfigKeyRef gets the metadata through the MetaData property, finds the one ConfigData entry
 * with that name and returns the first eight characters of its key. Nothing is cached, so each
 * value follows whichever device is active when it is read. A read throws if no device data
 * manager can be obtained.
 */
using System;
using System.Linq;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Store CIP Definition constants.
    /// </summary>
    public static class CIPDefConsts
    {
        #region CIP defined constant value.

        /// <summary>
        /// CIP identity object
        /// </summary>
        public static readonly string CIP_IdentityObj = "00010001";

        /// <summary>
        /// CIP Modbus Client object.
        /// </summary>
        public static readonly string CIP_ModbusObj = "00440001";

        /// <summary>
        /// Modbus Serial Link Object.
        /// </summary>
        public static readonly string CIP_ModbusSerialObj = "00460001";

        /// <summary>
        /// SerialPortObject.
        /// </summary>
        public static readonly string CIP_SerialPortObj = "006F0001";

        /// <summary>
        /// USB Object.
        /// </summary>
        public static readonly string CIP_USBObj = "033A0001";

        /// <summary>
        /// Processer information file.
        /// </summary>
        public static readonly string CIP_ProcessorInfoFile = "00370201";

        /// <summary>
        /// Memory module file.
        /// </summary>
        public static readonly string CIP_MemoryModuleFile = "00370202";

        /// <summary>
        /// Fault log file.
        /// </summary>
        public static readonly string CIP_FaultLogFile = "00370204";

        /// <summary>
        /// System status file.
        /// </summary>
        public static readonly string CIP_SystemStatusFile = "00370207";

        /// <summary>
        /// Miscellaneous file.
        /// </summary>
        public static readonly string CIP_MiscFile = "00370208";

        /// <summary>
        /// Device Diagnostic Configuration File.
        /// </summary>
        public static readonly string CIP_DiagnosticFile = "00370203";

        /// <summary>
        /// Plugin host file.
        /// </summary>
        public static readonly string CIP_PluginHostFile = "00370136";

        /// <summary>
        /// Authentication object.
        /// </summary>
        public static readonly string CIP_AuthenticationObj = "00890001";

        /// <summary>
        /// Function block alias file
        /// </summary>
        public static readonly string CIP_FunctionBlockAliasFile = "00370124";

        /// <summary>
        /// TCPIP object key ref of config part file
        /// NOTICE: The value is the key ref in gsd file with cip format.
        /// </summary>
        public static readonly string CIP_TCPIPObj = "00F50001";

        /// <summary>
        /// Ethernet link objet key ref of config part file
        /// NOTICE: The value is the key ref in gsd file with cip format.
        /// </summary>
        public static readonly string CIP_EthernetLinkObj = "00F60001";

        /// <summary>
        /// Configuration assembly object
        /// </summary>
        public static readonly string CIP_ConfigurationAssemblyObj = "00040065";

        #endregion CIP defined constant value.

        #region Firmware feature content object keys - from device_meta_data

        /// <summary>
        /// These names are matched against the Name of ConfigData entries in the active metadata.
        /// Each feature comes as a processor A and processor B pair, and each pair feeds one A
        /// property and one B property below.
        /// </summary>
        private const string AppPart1ProcessorAName = "AppPart1ProcessorA";

        private const string AppPart1ProcessorBName = "AppPart1ProcessorB";

        private const string AppPart2ProcessorAName = "AppPart2ProcessorA";

        private const string AppPart2ProcessorBName = "AppPart2ProcessorB";

        private const string IOConfigProcessorAName = "IOConfigProcessorA";

        private const string IOConfigProcessorBName = "IOConfigProcessorB";

        private const string LEDConfigProcessorAName = "LEDConfigProcessorA";

        private const string LEDConfigProcessorBName = "LEDConfigProcessorB";

        private const string SafetyPluginProcessorAName = "SafetyPluginProcessorA";

        private const string SafetyPluginProcessorBName = "SafetyPluginProcessorB";

        private const string VerificationProcessorAName = "VerificationProcessorA";

        private const string VerificationProcessorBName = "VerificationProcessorB";
        #endregion Firmware feature content object keys - from device_meta_data

        #region Download file reference to Customers' app programs
        /// <summary>
        /// Computed on every get rather than stored, so a change of active device changes the
        /// result. The get throws when the active metadata has no entry, or more than one entry,
        /// named by AppPart1ProcessorAName.
        /// </summary>
        public static string CIP_APPConfigPart1FileA
        {
            get
            {
                return GetConfigKeyRef(AppPart1ProcessorAName);
            }
        }

        /// <summary>
        /// Same lookup as the A variant, made against the processor B entry name.
        /// </summary>
        public static string CIP_APPConfigPart1FileB
        {
            get
            {
                return GetConfigKeyRef(AppPart1ProcessorBName);
            }
        }

        public static string CIP_APPConfigPart2FileA
        {
            get
            {
                return GetConfigKeyRef(AppPart2ProcessorAName);
            }
        }

        public static string CIP_APPConfigPart2FileB
        {
            get
            {
                return GetConfigKeyRef(AppPart2ProcessorBName);
            }
        }

        public static string CIP_IOConfigFileA
        {
            get
            {
                return GetConfigKeyRef(IOConfigProcessorAName);
            }
        }

        public static string CIP_IOConfigFileB
        {
            get
            {
                return GetConfigKeyRef(IOConfigProcessorBName);
            }
        }

        public static string CIP_LedConfigFileA
        {
            get
            {
                return GetConfigKeyRef(LEDConfigProcessorAName);
            }
        }

        public static string CIP_LedConfigFileB
        {
            get
            {
                return GetConfigKeyRef(LEDConfigProcessorBName);
            }
        }

        /// <summary>
        /// The plugin properties use the SafetyPlugin entry names, not a name containing
        /// PluginFile.
        /// </summary>
        public static string CIP_PluginFileA
        {
            get
            {
                return GetConfigKeyRef(SafetyPluginProcessorAName);
            }
        }

        public static string CIP_PluginFileB
        {
            get
            {
                return GetConfigKeyRef(SafetyPluginProcessorBName);
            }
        }

        /// <summary>
        /// This is the last A/B pair. A new pair needs both a private name constant and a property
        /// that calls GetConfigKeyRef.
        /// </summary>
        public static string CIP_VerifyConfigFileA
        {
            get
            {
                return GetConfigKeyRef(VerificationProcessorAName);
            }
        }

        public static string CIP_VerifyConfigFileB
        {
            get
            {
                return GetConfigKeyRef(VerificationProcessorBName);
            }
        }

        /// <summary>
        /// Fetched from the GsrServicesProvider singleton on every access, with no caching. It
        /// returns whatever ActiveDeviceMetaData holds at that moment.
        /// </summary>
        private static IDeviceMetaData MetaData
        {
            get
            {
                var dataMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
                // The as cast gives null when the service is missing or is not an
                // IDeviceDataManager, and that case ends in a GsrException named after this class.
                if (dataMgr != null)
                {
                    return dataMgr.ActiveDeviceMetaData;
                }
                throw new GsrException(typeof(CIPDefConsts).Name, "Can't get data Manager");
            }
        }

        /// <summary>
        /// Shared by all twelve A/B properties.
        /// </summary>
        private static string GetConfigKeyRef(string name)
        {
            // Single throws InvalidOperationException on zero or several matching names. Substring
            // throws ArgumentOutOfRangeException on a key shorter than eight characters. A
            // twelve-character key returns only its first eight, which is the same length as fixed
            // keys such as CIP_IdentityObj.
            return MetaData.ConfigData.Single(i => i.Name.EqualsOrdinal(name)).Key.Substring(0, 8);
        }
        #endregion Download file reference to Customers' app programs
    }
}
