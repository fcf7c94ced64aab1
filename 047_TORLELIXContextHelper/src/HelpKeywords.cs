/*
 * Holds the F1 help keyword strings shared by the context helper classes. The mapping tables
 * reference these fields, and the values are passed unchanged to the shell's F1 lookup and to
 * DisplayTopicFromF1Keyword. Each value must therefore match the help topic's keyword exactly.
 */
namespace TORLELIX.ContextHelper
{
    /// <summary>
    /// The fields are static readonly rather than const. Assemblies that reference them read the
    /// current value at run time instead of a copy fixed when they were compiled.
    /// </summary>
    public static class HelpKeywords
    {
        //top window keywords
        public static readonly string SafetyController = "cr30_safety_controller";

        public static readonly string SafetyLogicEditor = "cr30_safety_logic_editor";

        public static readonly string SafetyRelayDeviceGraphicView = "cr30_controller_overview_pane";

        /// <summary>
        /// ConfigPageKeywordsMapping uses this keyword for the general configuration page.
        /// </summary>
        public static readonly string SafetyRelay = "cr30_safety_relay_general_prop";

        public static readonly string SafetyRelaySerialPort = "cr30_serial_port";

        public static readonly string SafetyRelayCIPSerial = "cr30_CIP_serial";

        public static readonly string SafetyRelayModbusRTU = "cr30_modbus_RTU";

        public static readonly string SafetyRelayShutdown = "cr30_shutdown";

        public static readonly string SafetyRelayUSBPort = "cr30_USB_port";

        public static readonly string SafetyRelayLEDConfiguration = "cr30_LED_configuration";

        public static readonly string SafetyRelayFaults = "cr30_faults";

        public static readonly string SafetyRelayModbusMapping = "cr30_modbus_mapping";

        /// <summary>
        /// ConfigPageKeywordsMapping uses this for the plug-in page as a whole. The per-module
        /// keywords below are chosen by PluginKeywordsMapping from the module ID instead.
        /// </summary>
        public static readonly string SafetyRelayPlugin = "cr30_plugin_modules";

        public static readonly string SafetyRelayVerificationWindow = "cr30_verification_window";

        public static readonly string BackupRestore = "cr30_BackupRestore";

        public static readonly string PasswordProtection = "cr30_password_protection";

        public static readonly string CreatePassword = "cr30_create_password";

        public static readonly string ChangePassword = "cr30_change_password";

        public static readonly string ClearPassword = "cr30_clear_password";

        public static readonly string ReportGeneration = "Coll_ISa5_acf.dgn_ISa5.document_generation";

        //CCW Keywords
        public static readonly string RevisionSelection = "Coll_RACD_acf.ctrlcfg_CCW.controller_revision_selector";

        //Plugin keywords
        public static readonly string PluginIQ4OB4 = "Coll_RACD_acf.ctrlcfg_CCW.2080_IQ4OB4_plug_in_module_parameters";

        public static readonly string PluginOB4 = "Coll_RACD_acf.ctrlcfg_CCW.2080_OB4_plug_in_module_parameters";

        public static readonly string PluginIQ4 = "Coll_RACD_acf.ctrlcfg_CCW.2080_IQ4_plug_in_module_parameters";

        public static readonly string PluginOW4I = "Coll_RACD_acf.ctrlcfg_CCW.2080_OW4I_plug_in_module_parameters";

        /// <summary>
        /// PluginKeywordsMapping looks this up for the Ethernet module ID.
        /// </summary>
        public static readonly string Plugin440C_ENET = "440C_ENET_plugin_config";

        public static readonly string CommunicationDiagnostic = "CCWCommunicatonDiagnosticsSafetyRelay";
    }
}
