namespace SELDALOR.Shell.CmdPackage
{
    /// <summary>
    /// Helper class that exposes the command IDs used by the package
    /// </summary>
    public static class PkgCmdIDList
    {
        // File menu commands
        // This new command is introduced to be used for "New" - our custom command overriding VS defined one with same purpose
        public const uint cmdidFileNewCmd = 0x100;
        // This new command is introduced to be used for "Open" - our custom command overriding VS defined one with same purpose
        public const uint cmdidFileOpenCmd = 0x101;
        // This new command is introduced to be used for "Close" - our custom command overriding VS defined one with same purpose
        public const uint cmdidFileCloseCmd = 0x102;
        // This new command is introduced to be used for "Save" - our custom command overriding VS defined one with same purpose
        public const uint cmdidFileSaveCmd = 0x103;
        /// <summary>
        /// 0x104 is skipped; these IDs must match those the command table gives for this package.
        /// </summary>
        public const uint cmdidFileRecentProjectsCmd = 0x0105;
        /// <summary>
        /// ID of the recent-projects list; kept apart from the 0x1xx menu commands.
        /// </summary>
        public const uint cmdidMRUList = 0x0500;

        // File toolbar commands
        public const uint cmdidToolbarNewCmd = 0x106;
        public const uint cmdidToolbarOpenCmd = 0x107;
        public const uint cmdidToolbarSaveCmd = 0x108;

        /// <summary>
        /// Hex values: 0x110 comes after 0x10F, not 0x109, so new IDs must avoid ranges already
        /// used.
        /// </summary>
        public const uint cmdidReleaseNotes = 0x109;
        public const uint cmdidAcceleratorToolkits = 0x110;
        public const uint cmdidSampleCodeWeb = 0x111;
        public const uint cmdidSampleProjectCmd = 0x112;
        public const uint cmdidSampleCodeLocal = 0x114;
        public const uint cmdidSdCardUtility = 0x115;


        //Help
        public const uint cmdidKnowledgebase = 0x200;
        public const uint cmdidUserForum = 0x201;
        public const uint cmdidDownloadCenter = 0x202;

        public const uint cmdidQuestionCCW = 0x300;
        public const uint cmdidQuestionM800 = 0x301;
        public const uint cmdidQuestionPVC = 0x302;
        public const uint cmdidQuestionLowDrives = 0x303;
        public const uint cmdidQuestionMedDrives = 0x304;
        public const uint cmdidDeviceNetNodeCommissioning = 0x305;

        /// <summary>
        /// The archive command, handled by ProjectArchiveHelper.ArchiveProject.
        /// </summary>
        public const uint CmdidFileArchiveProject = 0x2003;
        public const uint CmdidImportProject = 0x2004;
        public const uint CmdidExportProject = 0x2005;

        public const uint cmdidModuleProfile = 0x306;
        public const uint CmdidConnectionPath = 0x1224;
        public const uint CmdidDownload = 0x1204;
    }
}
