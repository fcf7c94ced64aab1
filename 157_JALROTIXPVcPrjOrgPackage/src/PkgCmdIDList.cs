namespace JALROTIX.PVcPrjOrgPackage
{
    /// <summary>
    /// Command ids must equal the ids in the package command table; changing a value here alone
    /// breaks the menu binding.
    /// </summary>
    static class PkgCmdIDList
    {
        // PVc Project Org
        public const uint cmdidPVcPrjOrg = 257 + 0;
        // PVc Device Toolbox
        public const uint cmdidPVcDevToolbox = 257 + 1;
        // PVc Save
        public const uint cmdidPVcSaveApp = 257 + 2;
        // PVc Close
        public const uint cmdidPVcCloseApp = 257 + 3;
        // PVc Open
        public const uint cmdidPVcOpenApp = 257 + 4;
        // PVc Save As
        public const uint cmdidPVcSaveAsApp = 257 + 5;
        // Device types
        public const uint cmdidPVcNewCatalogList = 0x0200 + 0;

        /// <summary>
        /// These menu and group ids share the same id space as the commands, so every value must
        /// stay unique.
        /// </summary>
        public const uint NewPVcAppMenu = 0x1100;
        public const uint DeviceTopLevelMenuPVc = 0x1101;
        public const uint cmdidPVcDownload = 0x1102;
        
        // validation
        public const uint cmdidPVcValidateApp = 0x5100;

        // Download options
        public const uint cmdidPVcDownloadApp = 0x5201; // download command
        /// <summary>
        /// Font and screen saver downloads sit next to the app download at 0x5201 inside the 0x5200
        /// download group.
        /// </summary>
        public const uint cmdidDownloadFont = 0x5202;//download font command
        public const uint cmdidDownloadScreenSaver = 0x5203;//Download screen saver

        // Export Option
        public const uint cmdidPVcExportApp = 0x5103; // Export command
        public const uint DevicesDownloadListGroup = 0x5200; //Validate Download Export List GROUP in Menu

        // Generate Report
        public const uint cmdidPVcGenerateReport = 0x5104; // Generate Report command

        // Change catalog
        public const uint cmdidPVcChangeCatalog = 0x5105; // change the catalog displayed

        // Upload
        public const uint cmdidPVcUploadApp = 0x5106; // upload a pVcApp from the terminal
    };
}
