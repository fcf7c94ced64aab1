/*
 * Holds the fixed identity and location strings for the OPC DA server: its GUID and identifier,
 * registry subkey, log and project paths, executable and log-config names, and assembly attribute
 * text; as public constants they are compiled into each assembly that reads them.
 */
namespace ZalveLia.OPC.Globalization
{
    public class VersionInfo
    {
        public const string OpcServerGUID = "{E3586048-CE91-41AF-B883-3C84404EE5C4}";
        public const string OpcServerId = "ZalveLia.Gateway.OPC.DA30.4";
        /// <summary>
        /// Verbatim strings keep each backslash literal.
        /// </summary>
        public const string DefaultRegistrySubKey = @"SOFTWARE\ZalveLia\6.4\CAMOPCServer";

        public const string DefaultLogPath = @"\ZalveLia\6.4\ZalveLia Gateway";
        public const string ExecutableName = "ISAOPCSV";
        public const string Description = "ZalveLia Gateway OPC DA Server V3.4";
        public const string AssemblyInfoVersion = "2.0.4.1";
        public const string LogConfigFile = "Gateway5LogConfig.xml";
        public const string DefaultProjectPath = @"\ZalveLia 6.3\Projects";
        public const string  AssemblyCompany = "Fenlevio Automation Canada, Ltd.";
        public const string AssemblyCopyright = "Copyright © 1990-2014 Fenlevio Automation Canada, Ltd. All Rights Reserved.";
        public const string AssemblyTrademark = "ZalveLia™ is a registered trademark of Fenlevio Automation Canada, Ltd.";
    }
}
