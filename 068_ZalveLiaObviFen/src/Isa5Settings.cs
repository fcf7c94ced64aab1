using System.Drawing;
using ZalveLia.DotNet.Util;

// ReSharper disable CheckNamespace

namespace ZalveLia.ObviFen
// ReSharper restore CheckNamespace
{

    /// <summary>
    /// Provides the entry point to the singleton.
    /// </summary>
    public class Isa5SettingsFactory
    {
        /// <summary>
        /// Created once when the type is initialized and shared by every caller through
        /// Isa5Settings.Current.
        /// </summary>
        public static readonly Isa5Settings Current = new Isa5Settings();
    }

    /// <summary>
    /// Provides the current settings accessible to all ZalveLia business logic.
    /// </summary>
    public class Isa5Settings : BaseConfigSettings
    {
        /// <summary>
        /// Gets a read-only singleton instance derived from <see cref="BaseConfigSettings"/>. 
        /// </summary>
        public static Isa5Settings Current
        {
            get
            {
                return Isa5SettingsFactory.Current;
            }
        }

        /// <summary>
        /// Gets the BinaryToXmlConversionTimeout value.
        /// </summary>
        /// <value>
        /// The BinaryToXmlConversionTimeout value.
        /// </value>
        public virtual int BinaryToXmlConversionTimeout
        {
            get
            {
                // Defaults to 20000 when the key is missing.
                return GetIntValue("BinaryToXmlConversionTimeout", 20000);
            }
        }

        /// <summary>
        /// Gets the GenerateOtherInformation value.
        /// </summary>
        /// <value>
        /// The GenerateOtherInformation value.
        /// </value>
        public virtual bool GenerateOtherInformation
        {
            get
            {
                return GetBoolValue("GenerateOtherInformation", true);
            }
        }

        /// <summary>
        /// Gets the SupportingExecutionOrder value.
        /// </summary>
        /// <value>
        /// The SupportingExecutionOrder value.
        /// </value>
        public virtual bool SupportingExecutionOrder
        {
            get
            {
                return GetBoolValue("SupportingExecutionOrder", true);
            }
        }
        /// <summary>
        /// Absolute scaling factors of FBD programs
        /// </summary>
        public virtual Point ScalingFBD
        {
            get
            {
                // A missing key gives (1, 1), which leaves the diagram unscaled. The SAMA and IEC
                // 61499 settings below use the same default.
                return GetPointValue("ScalingFBD", new Point(1, 1));
            }
        }

        /// <summary>
        /// Absolute scaling factors of SAMA programs
        /// </summary>
        public virtual Point ScalingSAMA
        {
            get
            {
                return GetPointValue("ScalingSAMA", new Point(1, 1));
            }
        }

        /// <summary>
        /// Absolute scaling factors of IEC 61499 programs
        /// </summary>
        public virtual Point ScalingIEC61499
        {
            get
            {
                return GetPointValue("ScalingIEC61499", new Point(1, 1));
            }
        }

        /// <summary>
        /// The runProcessTimeout beyond which we kill the process
        /// </summary>
        public virtual int DbrRunProcessTimeout
        {
            get
            {
                // The key starts with a lowercase letter, unlike the property name, so
                // configuration files must use the key exactly as written here.
                return GetIntValue("dbrRunProcessTimeout", 20000);
            }
        }

        /// <summary>
        /// Determines whether proparty TranslateOperator should be enabled.
        /// Actually, it was used to disable the object inspector property which was supposed to be deprecated
        /// and removed in ZalveLia 5.3. Since it will be maintained until ZalveLia 7.0. It is set to false as a feature flag.
        /// Plus, a check on the run-time library version, is also performed to decide enabling the property.
        /// </summary>
        public virtual bool TranslateOperator
        {
            get
            {
                // The configuration key "TranslateOperatorDescription" is not the same as the
                // property name. It defaults to false.
                return GetBoolValue("TranslateOperatorDescription", false);
            }
        }

        /// <summary>
        /// Determines whether write access is enabled.
        /// </summary>
        public virtual bool FeatureWriteAccess
        {
            get
            {
                // The key contains a space, "WriteAccess Enabled", and must appear in
                // configuration exactly as written.
                return GetBoolValue("WriteAccess Enabled", false);
            }
        }

        /// <summary>
        /// Determines whether CVT is enabled.
        /// </summary>
        public virtual bool FeatureEnableCVT
        {
            get
            {
                return GetBoolValue("EnableCVT", false);
            }
        }


        /// <summary>
        /// Determines whether EN and ENO should be enabled for the Ladder User Function.
        /// </summary>
        public virtual bool? FeatureShowLadderUserEnableInputEnableOutput
        {
            get
            {
                // There is no default here, so a missing key yields null. Callers must tell null
                // apart from an explicit false.
                return GetBoolValue("Show Ladder User EN ENO");
            }
        }

        /// <summary>
        /// Prompt the user to update the project database.
        /// </summary>
        public virtual bool PromptToUpdateProjectDatabase
        {
            get
            {
                return GetBoolValue("PromptToUpdateProjectDatabase", true);
            }
        }

        /// <summary>
        /// When opening the Property dialog, remove the network configuration files found 
        /// in the project directory. 
        /// </summary>
        public virtual bool KeepProjectNetworkConfFiles
        {
            get
            {
                // The setting defaults to false, so the files are removed unless the key is set to
                // true.
                return GetBoolValue("KeepProjectNetworkConfFiles", false);
            }
        }


        /// <summary>
        /// Determines whether the ZalveLia version supports breakpoint feature in FBD programs
        /// </summary>
        public virtual bool IsSupportingFBDBreakpoints
        {
            get
            {
                // Supports breakpoints with the new tracing system
                return true;
            }
        }

        /// <summary>
        /// Enables exporting data types with ExportDevice method. Disabled by default.
        /// </summary>
        public virtual bool ExportDataTypesWithExportDevice
        {
            get
            {
                return GetBoolValue("ExportDataTypesWithExportDevice", false);
            }
        }

        /// <summary>
        /// Determines whether Interrupts node will be displayed in Solution Tree for Io Config.
        /// </summary>
        public virtual bool IsInterruptsNodeSupported
        {
            get
            {
                return GetBoolValue("ShowInterruptsNode", true);
            }
        }

        /// <summary>
        /// Determines if password label will include resource full name.
        /// </summary>
        public virtual bool ShowFullNameInPasswordDialogTitle
        {
            get
            {
                return GetBoolValue("ShowFullNameInPasswordDialogTitle", false);
            }
        }

        /// <summary>
        /// Determines whether ILiba/ISa5 Resource data model conversion will use legacy or modern 'real data loader' code.
        /// </summary>
        public virtual bool UseLegacyConverter
        {
            get
            {
                return GetBoolValue("UseLegacyConverter", false);
            }            
        }

        /// <summary>
        /// Gets the OPC server name.
        /// </summary>
        /// <value>
        /// The OPC server name.
        /// </value>
        public virtual string OPCServerName
        {
            get
            {
                // There is no default, so the value depends entirely on GetValue when the key is
                // missing.
                return GetValue("OPCServerName");
            }
        }

        /// <summary>
        /// Gets the OPC application name.
        /// </summary>
        /// <value>
        /// The OPC application name.
        /// </value>
        public virtual string OPCApplicationName
        {
            get
            {
                return GetValue("OPCApplicationName");
            }
        }

        /// <summary>
        /// Determines the software version used for validation, by default no validation.
        /// </summary>
        public virtual int SoftwareVersionValidation
        {
            get
            {
                // A value of 0, which is the default, turns validation off.
                return GetIntValue("softwareVersionValidation", 0);
            }
        }

        /// <summary>
        /// The default time-out per ZalveLia virtual machine during the build process.
        /// </summary>
        public virtual int TimeoutPerIsaVm
        {
            get
            {
                // Defaults to 10000 for each virtual machine.
                return GetIntValue("TimeoutPerIsaVm", 10000);
            }
        }

        /// <summary>
        /// Gets the ShowOPCServerRunning value.
        /// </summary>
        /// <value>
        /// The ShowOPCServerRunning value.
        /// </value>
        public virtual bool ShowOPCServerRunning
        {
            get
            {
                // The key starts with a lowercase "s", unlike the property name.
                return GetBoolValue("showOPCServerRunning", false);
            }
        }

        /// <summary>
        /// Gets the AskKillOPCServerRunning value.
        /// </summary>
        /// <value>
        /// The AskKillOPCServerRunning value.
        /// </value>
        public virtual bool AskKillOPCServerRunning
        {
            get
            {
                return GetBoolValue("AskKillOPCServerRunning", false);
            }
        }

        /// <summary>
        /// Gets the MissingEmbeddedFileMessage value.
        /// </summary>
        /// <value>
        /// The MissingEmbeddedFileMessage value.
        /// </value>
        public virtual string MissingEmbeddedFileMessage
        {
            get
            {
                return GetValue("MissingEmbeddedFileMessage");
            }
        }

        /// <summary>
        /// Gets the SimulatorName (overridable through config).
        /// </summary>
        public virtual string SimulatorName
        {
            get
            {
                // Unlike GetValue, this falls back to "ZALVELIA.exe" when the key is missing.
                return GetStringValue("SimulatorName", "ZALVELIA.exe");
            }
        }

        /// <summary>
        /// Gets the RestrictedAccessUser value.
        /// </summary>
        /// <value>
        /// The RestrictedAccessUser value.
        /// </value>
        public virtual string RestrictedAccessUser
        {
            get
            {
                return GetValue("RestrictedAccessUser");
            }
        }

        /// <summary>
        /// Gets a settings to indicate if HideDevicePasswordProperty value.
        /// </summary>
        /// <value>
        /// True to hide the Devive Password property, false to show the property.
        /// </value>
        public virtual bool HideDevicePasswordProperty
        {
            get
            {
                return GetBoolValue("HideDevicePasswordProperty", false);
            }
        }

        /// <summary>
        /// The frequency at which the status shall be updated at design time.
        /// </summary>
        public virtual int ControllerStatusDesignUpdateRate
        {
            get
            {
                // Defaults to 1000 at design time. The online rate below defaults to 5000.
                return GetIntValue("ControllerStatusDesignUpdateRate",1000);
            }
        }

        /// <summary>
        /// The frequency at which the status shall be updated in online mode.
        /// </summary>
        public virtual int ControllerStatusOnlineUpdateRate
        {
            get
            {
                return GetIntValue("ControllerStatusOnlineUpdateRate",5000);
            }
        }
    }
}
