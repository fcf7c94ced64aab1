namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI
{
    /// <summary>
    /// Names of the import/export options (IeOptions, read from the configuration file's settings)
    /// and the F1 help keywords of the two tabs. No file gives the strings: each is its member's name.
    /// </summary>
    public static class Const
    {
        public const string ExportProtectedVariables = "ExportProtectedVariables";
        public const string AutomaticClosing = "AutomaticClosing";
        public const string MorphingImportExport = "MorphingImportExport";
        public const string ValidateConfigurationTarget = "ValidateConfigurationTarget";
        public const string MonoDeviceAndResource = "MonoDeviceAndResource";
        public const string DeviceAsProject = "DeviceAsProject";
        public const string HideExportVariablesOnly = "HideExportVariablesOnly";
        public const string Help_ImportExchangeFile = "Help_ImportExchangeFile";
        public const string Help_ExportExchangeFile = "Help_ExportExchangeFile";
    }
}
