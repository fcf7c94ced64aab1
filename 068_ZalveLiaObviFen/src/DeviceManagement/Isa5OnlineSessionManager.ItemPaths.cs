/*
 * Defines the dotted item paths the online session manager uses to reach controller management
 * variables, along with enums for target type, download mode, run action and session state, and
 * structures that mirror the records of a compiled execution file. Each path is a static string,
 * built once when the type initializes by joining ManagementVar segment names with dots. Resource
 * paths go through a Safety, Diagnostics or Security group, while configuration paths sit directly
 * under ConfigManagement. Every path begins with a dot, so the name it is joined to must not end
 * in one.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Vsc;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.ObviFen.Polyline.SessionHandling;
using ZalveLia.ObviFen.Utilities;
using log4net;
using System.Threading;
using ZalveLia.OPC.Globalization;
using System.IO;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
    {
        #region Logger

        /// <summary>
        /// Shared by every instance and by derived classes; it is assigned once from
        /// Isa5Logger.Logger when the type initializes, so all session managers write to the same
        /// logger.
        /// </summary>
        protected static ILog logger = Isa5Logger.Logger;

        #endregion

        #region Polyline_STR file global variables
        /// <summary>
        /// NONE is -1, so the zero value of this enum is SIMULATOR rather than no target, and a
        /// default-initialized field reads as the simulator.
        /// </summary>
        public enum EnumTargetTypes { NONE = -1, SIMULATOR = 0, REAL = 1, CTARGET = 2 };
        /// <summary>
        /// Members start at 1, so default(EnumDownloadTypes) is 0, which matches no named member
        /// and fails an Enum.IsDefined check.
        /// </summary>
        public enum EnumDownloadTypes { FULL_DEBUG = 1, ONLINE_CHANGE = 2 };
        /// <summary>
        /// Numbered 1 to 8 with no zero member, so an unset field of this type holds 0, which names
        /// no action.
        /// </summary>
        public enum EnumRunningActions { CONTINUE_TO_NEXT_CYCLE = 1, STEP = 2, STEP_INTO = 3, STEP_AND_CONTINUE = 4, SKIP_TO_NEXT_CYCLE = 5, STOP = 6, KILL = 7, START = 8 };

        //#################### Handle the state of the simulation/debug. ####################
        // START follows a controller power-up or cold start.
        public enum EnumOnlineSessionManagerState { DEBUG = 0, DOWNLOAD = 1, IDLE = 2, MONITORING = 3, UPLOAD = 4, START = 5 };
        #endregion


        /// <summary>
        /// Static, so one value is shared by every session manager in the process; it starts as
        /// null.
        /// </summary>
        private static SynchronizationContext _mainUIThread = null;
        /// <summary>
        /// Static and unsigned, starting at 0; one value is shared by every instance of the class.
        /// </summary>
        private static uint cookie = 0;


        #region Management variables

        /// <summary>
        /// These fields are static but not readonly, so assigning any of them changes the path for
        /// every instance from then on. Each concatenation runs during type initialization, so the
        /// ManagementVar values in effect at that moment are fixed into the strings; with segments
        /// A, B and C for ResourceManagement, Safety and GetResourceRestrictedAccess, the result is
        /// ".A.B.C".
        /// </summary>
        public static string Getresourcerestrictedaccess = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.GetResourceRestrictedAccess;
        /// <summary>
        /// Configuration-level paths have only two segments, ConfigManagement and the variable,
        /// with no intermediate group, unlike the resource paths that add Safety, Diagnostics or
        /// Security.
        /// </summary>
        public static string Getcmgrestrictedaccess = "." + ManagementVar.ConfigManagement + "." + ManagementVar.GetCmgRestrictedAccess;
        public static string Getixdrestrictedaccess = "." + ManagementVar.ConfigManagement + "." + ManagementVar.GetIxdRestrictedAccess;
        public static string Releaseresourcerestrictedaccess = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.ReleaseResourceRestrictedAccess;
        public static string Releasecmgrestrictedaccess = "." + ManagementVar.ConfigManagement + "." + ManagementVar.ReleaseCmgRestrictedAccess;
        public static string Releaseixdrestrictedaccess = "." + ManagementVar.ConfigManagement + "." + ManagementVar.ReleaseIxdRestrictedAccess;
        public static string Getresourcerestrictedaccessinfo = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.GetResourceRestrictedAccessInfo;
        public static string Forcereleaseresourcerestrictedaccess = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.ForceReleaseResourceRestrictedAccess;

        /// <summary>
        /// The three online-change paths share the ResourceManagement.Safety prefix and differ only
        /// in their last segment.
        /// </summary>
        public static string Onlinechangedownload = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.OnLineChangeDownloadForAgreement;
        public static string Onlinechangegetagreement = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.OnLineChangeGetAgreement;
        public static string Onlinechangeaccept = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.OnLineChangeAccept;

        /// <summary>
        /// Unlike its neighbours, the last segment is a literal containing spaces rather than a
        /// ManagementVar member, so this path does not follow changes to the ManagementVar names.
        /// </summary>
        public static string Resourcecrcmismatch = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + ".RESOURCE CRC MISMATCH";

        public static string Cycletime = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.CycleTime;

        // Breakpoints
        public static string Stepid = "." + ManagementVar.ResourceManagement + ".__STEPPINGINFO.StepID";
        /// <summary>
        /// This and Stepid use a literal __STEPPINGINFO group placed directly under
        /// ResourceManagement, without the Safety, Diagnostics or Security level that the other
        /// resource paths have.
        /// </summary>
        public static string Pounum = "." + ManagementVar.ResourceManagement + ".__STEPPINGINFO.PouNum";
        public static string Vafbinst = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.CurrentBreakFBname;

        public static string CallStack = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.GetCallStack;

        /// <summary>
        /// Both remove paths go through the Security group while Setbreakpoint goes through Safety,
        /// so the three breakpoint commands do not share one prefix.
        /// </summary>
        public static string Removeallbreakpoint = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Security + "." + ManagementVar.RemoveAllBreakpoint;
        public static string Removebreakpoint = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Security + "." + ManagementVar.RemoveBreakpoint;
        public static string Setbreakpoint = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.SetBreakPoint;

        public static string Forcesfctransition = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.ForceSfcTransition;

        public static string Runningstatus = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.RunningStatus;
        public static string Restore = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.Restore;
        /// <summary>
        /// Built from exactly the same segments as Restore, so both fields hold the same string
        /// unless one of them is reassigned.
        /// </summary>
        public static string Safetyrestore = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.Restore;

        /// <summary>
        /// Offlinedownloadandsave and Offlinedownload differ only in their final segment;
        /// Downloaduserfiles sits at configuration level instead.
        /// </summary>
        public static string Offlinedownloadandsave = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.OffLineDownloadAndSave;
        public static string Downloaduserfiles = "." + ManagementVar.ConfigManagement + "." + ManagementVar.DownloadUserFiles;
        public static string Offlinedownload = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.OffLineDownload;

        public static string Onlinechangeconfigure = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.OnLineChangeConfigure;

        public static string Createresource = "." + ManagementVar.ConfigManagement + "." + ManagementVar.CreateResource;
        public static string Killresource = "." + ManagementVar.ConfigManagement + "." + ManagementVar.KillResource;
        public static string CleanStorage = "." + ManagementVar.ConfigManagement + "." + ManagementVar.CleanStorage;
        public static string Getactiveresourcelist = "." + ManagementVar.ConfigManagement + "." + ManagementVar.GetActiveResList;
        public static string Getstoredresourcelist = "." + ManagementVar.ConfigManagement + "." + ManagementVar.GetStoredResList;

        public static string Targetalive = "." + ManagementVar.ConfigManagement + "." + ManagementVar.TargetAlive;

        public static string Routingtable = "." + ManagementVar.ConfigManagement + "." + ManagementVar.DownloadRoutingTable;
        public static string Symboltable = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Security + "." + ManagementVar.DownloadSymbolTable;
        public static string Getresourcecapabilities = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.GetResourceCapabilities;
        public static string Upload = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Safety + "." + ManagementVar.OffLineUploadFiles;

        public static string Getsystemevents = "." + ManagementVar.ConfigManagement + "." + ManagementVar.GetSystemEvents;

        // Version information
        public static string Compilationcrc = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.CompileCrc;
        /// <summary>
        /// The compile and running paths pair up by CRC, date and version under Diagnostics, so a
        /// compiled value and its running counterpart are reached through paths that differ only in
        /// the last segment.
        /// </summary>
        public static string Compilationdate = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.CompileDate;
        public static string Compilationversion = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.CompileVersion;
        public static string Runningcrc = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.RunningCrc;
        public static string Runningdate = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.RunningDate;
        public static string Runningversion = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.RunningVersion;
        public static string Runningproject = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.RunningProject;

        public static string Info2 = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.Info2;

        // Custom Methods
        public static string Customcommand = "." + ManagementVar.ConfigManagement + "." + ManagementVar.CustomCommand;

        // Downloadpercentages
        public static string Downloadingprojectpercentage = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.DownloadingProjectPercentage;
        /// <summary>
        /// The percentage and file paths come in project and resource pairs, all under
        /// ResourceManagement.Diagnostics.
        /// </summary>
        public static string Downloadingprojectfile = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.DownloadingProjectFile;
        public static string Downloadingresourcepercentage = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.DownloadingResPercentage;
        public static string Downloadingresourcefile = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.DownloadingResFile;

        // Reconnect
        public static string Ispasswordprotected = "." + ManagementVar.ConfigManagement + "." + ManagementVar.TargetPasswordProtected;
        /// <summary>
        /// The password and reconnect paths are configuration-level, so they carry only the
        /// ConfigManagement prefix.
        /// </summary>
        public static string Enterpassword = "." + ManagementVar.ConfigManagement + "." + ManagementVar.EnterPassword;
        public static string Changepassword = "." + ManagementVar.ConfigManagement + "." + ManagementVar.ChangePassword;
        public static string OPCReconnect = "." + ManagementVar.ConfigManagement + "." + ManagementVar.Reconnect;

        // Locks
        public static string Getlocklist = "." + ManagementVar.ResourceManagement + "." + ManagementVar.Diagnostics + "." + ManagementVar.GetLockList;

        // Redondant targets
        public static string Enableredundancy = "." + ManagementVar.ConfigManagement + "." + ManagementVar.EnableRedundancy;

        #endregion


        #region Polyline_Commands
        public IIsa5BehaviorHandler GetBehaviorHandler()
        {
            return null;
        }

        #endregion Polyline_Commands

        #region Definition of variables for Polyline.STR file

        /// <summary>
        /// Structs default to sequential layout, so field order here is the byte order used when
        /// marshaling; two UInt16 fields make a 4-byte record.
        /// </summary>
        internal struct StrMainEntry
        {
            internal UInt16 HuNbFiles;            // Number of file stored in execution file.
            internal UInt16 HuOffsToCorrTable;    // Offset to correspondance table.
        }

        internal struct StrRdccModulId
        {
            /// <summary>
            /// ByValTStr with SizeConst 16 marshals the name as an inline buffer of 16 characters,
            /// the last kept for the terminator, so longer names are cut to 15 characters; with the
            /// default ANSI character set that is 16 bytes, and the twelve uint fields that follow
            /// add 48, giving a 64-byte record.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
            internal string psTgtName;
            internal uint luRdccVers; // RDCC Version
            internal uint luRDtaBaseCrc;
            internal uint luModulCrc;
            internal uint luParam;
            internal uint luModulSize;
            internal uint luDataSize;
            internal uint luPCRNameOfs;
            internal uint luModNameOfs;
            internal uint luDataOfs;
            internal uint luModulCmpDate;
            internal uint luModulCmpVers;
            internal uint luModulUsVers;
        }

        // Linked to the RDCC_CORR_TBL_ENTRY structure of RDCC32 project
        internal struct StrCorrEntry
        {
            internal UInt16 HuFileNameOfs;	// File name offset.
            internal UInt16 HuPouOrder;		// Pou number in the project.
        }

        #endregion
    }
}
