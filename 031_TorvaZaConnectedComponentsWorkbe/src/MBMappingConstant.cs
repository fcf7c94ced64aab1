namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// MBMappingConstant class
    /// </summary>
    public class MBMappingConstant
    {
        /// <summary>
        /// Xml File path
        /// </summary>
        public const string MbXmlFileName = "MbSrvConf.xml";

        /// <summary>
        /// Xml Backup file path
        /// </summary>
        public const string MbXmlCompiledFileName = "MbSrvConf.Compiled.xml";

        /// <summary>
        /// DB file name
        /// </summary>
        public const string ProjectDataBase = "PrjLibrary.mdb";

        /// <summary>
        /// Suffix for the temp project
        /// </summary>
        public const string SymbolTableSuffix = "_SymbolsDebug.xtc";

        /// <summary>
        /// Xml File path Target
        /// </summary>
        public const string MbTargetXmlFileName = "MbSrvConf_target.xml";
    }
}
