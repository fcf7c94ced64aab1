namespace SELDALOR.Shell.CmdPackage
{
    /// <summary>
    /// Helper class that exposes the command IDs used by the package
    /// </summary>
    public static class PkgCmdIDList
    {
        // File menu commands
        // This new command is introduced to be used for "New" - our custom command overriding VS defined one with same purpose
        public const uint cmdidFileNew = 0x100;
        // This new command is introduced to be used for "Open" - our custom command overriding VS defined one with same purpose
        public const uint cmdidFileOpen = 0x101;
        // This new command is introduced to be used for "Close" - our custom command overriding VS defined one with same purpose
        public const uint cmdidFileClose = 0x102;
        // This new command is introduced to be used for "Save" - our custom command overriding VS defined one with same purpose
        public const uint cmdidFileSave = 0x103;
        /// <summary>
        /// 0x104 is skipped; these IDs must match those the command table gives for this package.
        /// </summary>
        public const uint cmdidFileRecentProjectsCmd = 0x0105;
        /// <summary>
        /// ID of the recent-projects list; kept apart from the 0x1xx menu commands.
        /// </summary>
        public const uint cmdidMRUList = 0x0500;

        // File toolbar commands
        public const uint cmdidFileNewToolbarButton = 0x106;
        public const uint cmdidFileOpenToolbarButton = 0x107;
        public const uint cmdidFileSaveToolbarButton = 0x108;

        /// <summary>
        /// Hex values: 0x110 comes after 0x10F, not 0x109, so new IDs must avoid ranges already
        /// used.
        /// </summary>
        public const uint cmdidHelpMenuReleaseNotes = 0x109;
        public const uint cmdidOnlineResourcesMenuAcceleratorToolkits = 0x110;
        public const uint cmdOnlineResourcesSampleCode = 0x111;
        public const uint cmdindSampleProjects = 0x112;
        public const uint cmdLocalSampleProjFolder = 0x114;
        public const uint cmdidDriveSdCardBrowser = 0x115;


        //Help
        public const uint cmdKnowledgeBase = 0x200;
        public const uint cmdUserForum = 0x201;
        public const uint cmdSoftwareDownloadCenter = 0x202;

        public const uint cmdSubmitCCW = 0x300;
        public const uint cmdSubmitM800 = 0x301;
        public const uint cmdSubmitPVC = 0x302;
        public const uint cmdSubmitLowDrives = 0x303;
        public const uint cmdSubmitMedDrives = 0x304;
        public const uint cmdidRunNodeComm = 0x305;

        /// <summary>
        /// The archive command, handled by ProjectArchiveHelper.ArchiveProject.
        /// </summary>
        public const uint ArchiveManager = 0x2003;
        public const uint importCcwProject = 0x2004;
        public const uint cmdExportCcwProject = 0x2005;

        public const uint cmdidRunModuleProfileTool = 0x306;
        public const uint findPort = 0x1224;
        public const uint onlineConnect = 0x1204;
    }
}
