/*
 * Gathers the fixed strings and codes for addressing server items and for reading target replies.
 * Constants holds full item paths, each a management group, an optional subgroup such as safety,
 * security or diagnostics, and an item name, all joined by periods. ManagementVariables holds the
 * same segments on their own, so joining them with periods rebuilds many of those paths.
 * IsaReturnedCheck lists the byte return codes that TargetReturnedCodeManager turns into text.
 * ParamContainerConstants holds the flag values and prefixes for the project loading parameter
 * string.
 */
namespace ZalveLia.Opc.Api
{
    /// <summary>
    /// Most members are dotted paths that begin with a period, so each reads as a suffix placed
    /// after some leading name; ProjectLoad and the plain names from Events onward have none. Each
    /// item keeps its own capitalization and spacing, for example "Get Resource Restricted Access"
    /// next to "SET BREAK-POINT", so an exact, case-sensitive match has to use the text exactly as
    /// written.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// All four resource restricted access paths sit under resource management.safety. In the
        /// force variant the item text reads "Force Resource Release Restricted Access", with
        /// Resource before Release, which is not the word order of the member name.
        /// </summary>
        public const string Getresourcerestrictedaccess = ".resource management.safety.Get Resource Restricted Access";
        public const string Releaseresourcerestrictedaccess = ".resource management.safety.Release Resource Restricted Access";
        public const string Getresourcerestrictedaccessinfo = ".resource management.safety.Get Resource Restricted Access Info";
        public const string Forcereleaseresourcerestrictedaccess = ".resource management.safety.Force Resource Release Restricted Access";

        /// <summary>
        /// Onlinechangeaccept is a prefix of OnlinechangeAcceptAndSave, so a starts-with test on
        /// the shorter path also matches the longer one; compare whole strings to tell them apart.
        /// </summary>
        public const string Onlinechangedownload = ".resource management.safety.ON-LINE CHANGE DOWNLOAD FOR AGREEMENT";
        public const string Onlinechangegetagreement = ".resource management.safety.ON-LINE CHANGE GET AGREEMENT";
        public const string Onlinechangeaccept = ".resource management.safety.ON-LINE CHANGE ACCEPT";
        public const string OnlinechangeAcceptAndSave = ".resource management.safety.ON-LINE CHANGE ACCEPT AND SAVE";
        public const string SaveResourceCode = ".resource management.safety.SAVE RESOURCE CODE";

        /// <summary>
        /// The " (ms)" suffix is part of the item name itself, so a lookup has to include it.
        /// </summary>
        public const string Cycletime = ".resource management.safety.Execution Cycle Time (ms)";
        public const string Vafbinst = ".resource management.safety.Current Breakpoint FB name";
        
        /// <summary>
        /// Breakpoint setting, SFC transition forcing, running status and restore sit under safety,
        /// while the breakpoint removal items further down sit under security.
        /// </summary>
        public const string Setbreakpoint = ".resource management.safety.SET BREAK-POINT";
        public const string Forcesfctransition = ".resource management.safety.FORCE SFC TRANSITION";
        public const string Runningstatus = ".resource management.safety.RUNNING STATUS";
        public const string Restore = ".resource management.safety.RESTORE";

        /// <summary>
        /// Safetyrestore holds exactly the same path as Restore, so the two compare equal and code
        /// that branches on the string value cannot tell which name was used.
        /// </summary>
        public const string Safetyrestore = ".resource management.safety.RESTORE";
        /// <summary>
        /// Offlinedownload is a prefix of Offlinedownloadandsave, so whole-string comparison is
        /// needed here as well.
        /// </summary>
        public const string Offlinedownloadandsave = ".resource management.safety.OFF-LINE DOWNLOAD AND SAVE";
        public const string Offlinedownload = ".resource management.safety.OFF-LINE DOWNLOAD";
        /// <summary>
        /// The two CHANGE-CONFIGURE items join CONFIGURE with a hyphen, while the other online
        /// change items use spaces only.
        /// </summary>
        public const string Onlinechangeconfigure = ".resource management.safety.ON-LINE CHANGE-CONFIGURE";
        public const string OnlineChangeConfigureAndSave = ".resource management.safety.ON-LINE CHANGE-CONFIGURE AND SAVE";
        /// <summary>
        /// Upload maps to "OFF-LINE UPLOAD-CONFIGURE" in the safety subgroup; LegacyUpload below is
        /// a separate item, "UPLOAD TARGET", in config management.
        /// </summary>
        public const string Upload = ".resource management.safety.OFF-LINE UPLOAD-CONFIGURE";
        /// <summary>
        /// CustomResourceCommand and CustomConfigCommand share the item name "CUSTOM COMMAND" and
        /// differ only in their group path.
        /// </summary>
        public const string CustomResourceCommand = ".resource management.safety.CUSTOM COMMAND";
        /// <summary>
        /// GetCustomCommandReturnCodeCommand's path is a prefix of
        /// GetCustomCommandReturnCodeStringCommand's, so only an exact match keeps the two apart.
        /// </summary>
        public const string GetCustomCommandReturnCodeCommand = ".resource management.safety.GET CUSTOM COMMAND RETURN CODE";
        public const string GetCustomCommandReturnCodeStringCommand = ".resource management.safety.GET CUSTOM COMMAND RETURN CODE STRING";
        public const string GetCustomCommandServerStateCommand = ".resource management.safety.GET CUSTOM COMMAND SERVER STATE";

        
        /// <summary>
        /// These four paths use the security subgroup of resource management rather than safety.
        /// </summary>
        public const string Removeallbreakpoint = ".resource management.security.REMOVE ALL BREAKPOINT";
        public const string Removebreakpoint = ".resource management.security.REMOVE BREAKPOINT";
        public const string DownloadEmbeddedZipSource = ".resource management.security.DOWNLOAD EMBEDDED ZIP SOURCE";
        public const string Symboltable = ".resource management.security.DOWNLOAD SYMBOL TABLE";
        
        /// <summary>
        /// Diagnostics items include the Compilation, Running and Stored groups, each with CRC,
        /// Date and Version items, plus Running Project and the uppercase command items.
        /// </summary>
        public const string Getresourcecapabilities = ".resource management.diagnostics.GET RESOURCE CAPABILITIES";
        public const string Compilationcrc = ".resource management.diagnostics.Compilation CRC";
        public const string Compilationdate = ".resource management.diagnostics.Compilation Date";
        public const string Compilationversion = ".resource management.diagnostics.Compilation Version";
        public const string Runningdate = ".resource management.diagnostics.Running Date";
        public const string Runningversion = ".resource management.diagnostics.Running Version";
        public const string Runningproject = ".resource management.diagnostics.Running Project";
        
        public const string Storedcrc = ".resource management.diagnostics.Stored CRC";
        public const string Storeddate = ".resource management.diagnostics.Stored Date";
        public const string Storedversion = ".resource management.diagnostics.Stored Version";
        public const string Info2 = ".resource management.diagnostics.INFO2";
        public const string Runningcrc = ".resource management.diagnostics.Running CRC";
        public const string GetPouInfoByNumber = ".resource management.diagnostics.GET POU INFO BY NUMBER";
        
        /// <summary>
        /// Download progress comes as a percentage and a file item, once for the project and once
        /// for the resource.
        /// </summary>
        public const string Downloadingprojectpercentage = ".resource management.diagnostics.DOWNLOADING PROJECT PERCENTAGE";
        public const string Downloadingprojectfile = ".resource management.diagnostics.DOWNLOADING PROJECT FILE";
        public const string Downloadingresourcepercentage = ".resource management.diagnostics.DOWNLOADING RESOURCE PERCENTAGE";
        public const string Downloadingresourcefile = ".resource management.diagnostics.DOWNLOADING RESOURCE FILE";
        public const string Getlocklist = ".resource management.diagnostics.GET LOCK LIST";
        /// <summary>
        /// The member name LastIxlError differs from its item text, "GET LAST RESOURCE IXL ERROR".
        /// </summary>
        public const string LastIxlError = ".resource management.diagnostics.GET LAST RESOURCE IXL ERROR";
        public const string Resourcecrcmismatch = ".resource management.diagnostics.RESOURCE CRC MISMATCH";
        /// <summary>
        /// These two use the __STEPPINGINFO subgroup, which has no matching segment in
        /// ManagementVariables, so they cannot be rebuilt from that class.
        /// </summary>
        public const string Stepid = ".resource management.__STEPPINGINFO.StepID";
        public const string Pounum = ".resource management.__STEPPINGINFO.PouNum";

        /// <summary>
        /// Config management paths have just one level below the group, with no safety, security or
        /// diagnostics subgroup.
        /// </summary>
        public const string TargetRDCC = ".config management.TARGET RDCC";
        public const string Downloaduserfiles = ".config management.DOWNLOAD USER FILES";
        /// <summary>
        /// CMG and IXD restricted access each come as a get and release pair under config
        /// management.
        /// </summary>
        public const string Getcmgrestrictedaccess = ".config management.Get CMG Restricted Access";
        public const string Getixdrestrictedaccess = ".config management.Get IXD Restricted Access";
        public const string Releasecmgrestrictedaccess = ".config management.Release CMG Restricted Access";
        public const string Releaseixdrestrictedaccess = ".config management.Release IXD Restricted Access";
        public const string Createresource = ".config management.CREATE RESOURCE";
        public const string Killresource = ".config management.KILL RESOURCE";
        public const string RemoveResource = ".config management.REMOVE RESOURCE";
        /// <summary>
        /// FaultResetResource's item is the title-case "Fault Reset", not an upper-case command
        /// name like its neighbours.
        /// </summary>
        public const string FaultResetResource = ".config management.Fault Reset";
        public const string CleanStorage = ".config management.CLEAN STORAGE";
        public const string Getactiveresourcelist = ".config management.GET ACTIVE RESOURCE LIST";
        public const string Getstoredresourcelist = ".config management.GET STORED RESOURCE LIST";
        public const string Targetalive = ".config management.TARGET ALIVE";
        public const string Routingtable = ".config management.DOWNLOAD ROUTING TABLE";
        public const string LegacyUpload = ".config management.UPLOAD TARGET";
        public const string Getsystemevents = ".config management.GET SYSTEM EVENTS";
        public const string CustomConfigCommand = ".config management.CUSTOM COMMAND";

        /// <summary>
        /// Password items: the protection query keeps title case, while ENTER PASSWORD and CHANGE
        /// PASSWORD are upper case.
        /// </summary>
        public const string Ispasswordprotected = ".config management.Is Target Password Protected";
        public const string Enterpassword = ".config management.ENTER PASSWORD";
        public const string Changepassword = ".config management.CHANGE PASSWORD";
        public const string OPCReconnect = ".config management.RECONNECT";
        public const string Enableredundancy = ".config management.ENABLE REDUNDANCY";

        /// <summary>
        /// Inside Constants the name PouInfo resolves to this string, not to the static class
        /// PouInfo of the same namespace, so code here needs the qualified name to reach that
        /// class.
        /// </summary>
        public const string PouInfo = ".pou management.POU INFO";

        /// <summary>
        /// Unlike the paths above, this one has no leading period and starts directly with the
        /// group name.
        /// </summary>
        public const string ProjectLoad = "project management.LOAD PROJECT";

        /// <summary>
        /// Plain names with no dots or group path; Config is also reused to build the XPath below.
        /// </summary>
        public const string Events = "Events";
        public const string Config = "Config";
        public const string Targetreal = "TargetReal";
        public const string OpcLockingSingleMemberNode = "LockingSingleMember";
        /// <summary>
        /// Built at compile time from const parts, giving "/Config/LockingSingleMember", an
        /// absolute XPath to LockingSingleMember elements directly under a root element named
        /// Config.
        /// </summary>
        public const string OpcLockingSingleMemberNodeXpath = @"/" + Config + @"/" + OpcLockingSingleMemberNode;

        /// <summary>
        /// SOFTWARE is also the first segment of Opcserverregistrykey below, so changing it changes
        /// that key path too.
        /// </summary>
        public const string SOFTWARE = "SOFTWARE";
        public const string REGISTRYKEY = "RegistryKey";
        
        /// <summary>
        /// A subkey path relative to a registry hive, equal to "SOFTWARE\ZalveLia\CAMOPCServer".
        /// The INSTALLDIR, MultipleProject and DBPATH names below are value names read under
        /// registry keys.
        /// </summary>
        public const string Opcserverregistrykey = SOFTWARE + @"\ZalveLia\CAMOPCServer";
        public const string Installdir = "INSTALLDIR";
        public const string Multipleproject = "MultipleProject";

        public const string Dbpath = "DBPATH";
        
        public const string GATEWAY = "GATEWAY";
        
        /// <summary>
        /// The digit zero as text, not a number.
        /// </summary>
        public const string Zero = "0";

        /// <summary>
        /// These fragments join into labelled lists: those with a leading ", " follow an earlier
        /// field, so "POU=" + "3" + ", LINE=" + "12" gives "POU=3, LINE=12" and TYPE, NAME and VAR
        /// join the same way.
        /// </summary>
        public const string Pou = "POU=";
        public const string Line = ", LINE=";
        public const string Type = "TYPE=";
        public const string Name = ", NAME=";
        public const string Var = ", VAR=";
        /// <summary>
        /// Starts with a colon and no space, so it attaches directly to the text before it: "X" +
        /// Error gives "X:ERROR".
        /// </summary>
        public const string Error = ":ERROR";

        /// <summary>
        /// A bare file name with no directory part.
        /// </summary>
        public const string Opclog = @"ZalveliaOPC.log";

    }

    /// <summary>
    /// Backed by a byte, so any value from 0 to 255 can be cast to this type, named or not. The
    /// named values have gaps, such as 0x0A to 0x0E, and an unnamed value still converts but has no
    /// member name.
    /// </summary>
    public enum IsaReturnedCheck : byte
    {
        /// <summary>
        /// As value zero this is default(IsaReturnedCheck), so a field or array element of this
        /// type that was never set reads as successful.
        /// </summary>
        ISA_RC_SUCCESSFUL = 0x00,
        ISA_RC_RC_BAD_RET = 0x01,
        ISA_RC_SRV_OPENMSGQ = 0x02,
        ISA_RC_SRV_FULLCONNECT = 0x03,
        ISA_RC_SRV_MSGDISCARDED = 0x04,
        ISA_RC_SRV_MSGQFULL = 0x05,
        ISA_RC_SRV_NOANSWER = 0x06,
        ISA_RC_HSD_MSGDISCARDED = 0x07,
        ISA_RC_SRV_BADRESNUM = 0x08,
        ISA_RC_SRV_TOOMANYVAR = 0x09,
        ISA_RC_SRV_ERROR = 0x0F,
        ISA_RC_IXD_ERROR = 0x10,
        ISA_RC_IXD_ANSWCORRUPT = 0x11,
        ISA_RC_NET_ERROR = 0x20,
        ISA_RC_INTERNAL = 0x30,
        ISA_RC_INVALIDREQUEST = 0x31,
        ISA_RC_RQFAILED = 0x32,
        ISA_RC_RQLOCKED = 0x33,
        ISA_RC_UNKNOWNTYPE = 0x34,
        ISA_RC_INVALIDCNX = 0x35,
        ISA_RC_NORESRUNNING = 0x36,
        ISA_RC_RESRUNNING = 0x37,
        ISA_RC_BUFFER_OVERFLOW = 0x71,
        ISA_RC_BADKERSTATE = 0x72,
        ISA_RC_SPCALLOC = 0x73,
        ISA_RC_SPCALLOCEXISTS = 0x74,
        ISA_RC_BADPARAM = 0x75,
        ISA_RC_BADTGTNAME = 0x76,
        ISA_RC_BADRDCCVERS = 0x77,
        ISA_RC_BADRDBCRC = 0x78,
        ISA_RC_BADMODNAME = 0x79,
        ISA_RC_BADRESNAME = 0x7A,
        ISA_RC_CORRUPTMODULE = 0x7B,
        ISA_RC_TGTNONSGMTD = 0x7C,
        ISA_RC_SPCSAVE = 0x7D,
        ISA_RC_MDFNOTINIT = 0x7E,
        ISA_RC_MDFMEMTOOSHORT = 0x7F,
        ISA_RC_MDFNOMODIF = 0x80,
        ISA_RC_MDFBADPOUOBJ = 0x81,
        ISA_RC_MDFSAVENOCODE = 0x82,
        ISA_RC_IOMISMATCH = 0x83,
        ISA_RC_OMISMATCH = 0x84,
        ISA_RC_IMISMATCH = 0x85,
        ISA_RC_BKPALREADYSET = 0x86,
        ISA_RC_BKPTOOMANYSET = 0x87,
        ISA_RC_BKPTOOMANYTRACLR = 0x88,
        ISA_RC_UPLDATAINVALIDID = 0x89,
        ISA_RC_UPLDATANOTAVAIL = 0x8A,
        ISA_RC_MDFNOTALLOWED = 0x8B,
        ISA_RC_HOTSPCMISSING = 0x8C,
        ISA_RC_HOTFAILED = 0x8D,
        ISA_RC_SYSWNG = 0x8E,
        ISA_RC_RESTRICTED_ACCESS_DENIED = 0x8F,
        ISA_RC_DBG_TOO_MANY_BKP = 0x90,
        ISA_RC_DBG_INVALID_POU_NUM = 0x91,
        ISA_RC_DBG_INVALID_STEP_ID = 0x92,
        ISA_RC_DBG_INVALID_STATE = 0x93,
        ISA_RC_DBG_INVALID_STATE_DIV_0 = 0x94,
        ISA_RC_DBG_INVALID_STATE_BOUND_ERROR = 0x95,
        ISA_RC_DBG_NOT_DEFINED_NOT_ENABLED = 0x96,
        ISA_RC_PASSWDINVALID = 0xA0,
        ISA_RC_CONFPASSWD = 0xA1,
    }

    /// <summary>
    /// Bare segment names with no periods. The lower-case entries, such as ResourceManagement,
    /// Safety, Security, Diagnostics, ConfigManagement, PouManagement and ProjectManagement, match
    /// the group segments of the Constants paths. For example "." + ResourceManagement + "." +
    /// Safety + "." + Restore gives ".resource management.safety.RESTORE", which equals
    /// Constants.Restore. Some items here, such as GetBreakpointList or HotRestartFreeze, have no
    /// full path in Constants.
    /// </summary>
    public static class ManagementVariables
    {
        public const string ChangePassword = "CHANGE PASSWORD";
        public const string CleanStorage = "CLEAN STORAGE";
        public const string CommandStatus = "COMMAND STATUS";
        /// <summary>
        /// Symbols such as "(%)" and " / minute" are part of these item names and have to be kept
        /// when matching.
        /// </summary>
        public const string CommUsage = "Communication Usage (%)";
        public const string CompileCrc = "Compilation CRC";
        public const string CompileDate = "Compilation Date";
        public const string CompileVersion = "Compilation Version";
        public const string ConfigManagement = "config management";
        public const string ConnectToSecondaryIP = "CONNECT TO SECONDARY IP ADDRESS";
        public const string CreateResource = "CREATE RESOURCE";
        public const string CurrentBreakFBname = "Current Breakpoint FB name";
        public const string CustomCommand = "CUSTOM COMMAND";
        public const string CycleTime = "Execution Cycle Time (ms)";
        public const string Diagnostics = "diagnostics";
        public const string DownloadEmbeddedZipSource = "DOWNLOAD EMBEDDED ZIP SOURCE";
        public const string DownloadingProjectFile = "DOWNLOADING PROJECT FILE";
        public const string DownloadingProjectPercentage = "DOWNLOADING PROJECT PERCENTAGE";
        public const string DownloadingResFile = "DOWNLOADING RESOURCE FILE";
        public const string DownloadingResPercentage = "DOWNLOADING RESOURCE PERCENTAGE";
        public const string DownloadRoutingTable = "DOWNLOAD ROUTING TABLE";
        public const string DownloadSymbolTable = "DOWNLOAD SYMBOL TABLE";
        public const string DownloadUserFiles = "DOWNLOAD USER FILES";
        public const string DRV = "directly represented variables";
        public const string EnableRedundancy = "ENABLE REDUNDANCY";
        public const string EnterPassword = "ENTER PASSWORD";
        public const string FaultReset = "Fault Reset";
        public const string ForceReleaseResourceRestrictedAccess = "Force Resource Release Restricted Access";
        public const string ForceSfcTransition = "FORCE SFC TRANSITION";
        public const string GetActiveResList = "GET ACTIVE RESOURCE LIST";
        public const string GetBreakpointList = "GET BREAKPOINT LIST";
        public const string GetCallStack = "GET CALL STACK";
        public const string GetCmgRestrictedAccess = "Get CMG Restricted Access";
        public const string GetCustomCommandReturnCode = "GET CUSTOM COMMAND RETURN CODE";
        public const string GetCustomCommandReturnCodeString = "GET CUSTOM COMMAND RETURN CODE STRING";
        public const string GetCustomCommandServerState = "GET CUSTOM COMMAND SERVER STATE";
        public const string GetFaultList = "Get Fault List";
        public const string GetIxdRestrictedAccess = "Get IXD Restricted Access";
        public const string GetLastResourceIxlError = "GET LAST RESOURCE IXL ERROR";
        public const string GetLockList = "GET LOCK LIST";
        public const string GetPouInfoByNumber = "GET POU INFO BY NUMBER";
        public const string GetResourceCapabilities = "GET RESOURCE CAPABILITIES";
        public const string GetResourceRestrictedAccess = "Get Resource Restricted Access";
        public const string GetResourceRestrictedAccessInfo = "Get Resource Restricted Access Info";
        public const string GetStoredResList = "GET STORED RESOURCE LIST";
        public const string GetSystemEvents = "GET SYSTEM EVENTS";
        public const string HotRestartFreeze = "HOT-RESTART FREEZE";
        public const string HotRestartRestore = "HOT-RESTART RESTORE";
        public const string Info1 = "INFO1";
        public const string Info2 = "INFO2";
        public const string IsSimulator = "IS SIMULATOR";
        public const string KillResource = "KILL RESOURCE";
        public const string LoadProject = "LOAD PROJECT";
        public const string LoadSymbols = "LOAD SYMBOLS";
        public const string MaxMessagePerMinute = "Maximum messages / minute";
        public const string OffLineDownload = "OFF-LINE DOWNLOAD";
        public const string OffLineDownloadAndSave = "OFF-LINE DOWNLOAD AND SAVE";
        public const string OffLineUploadFiles = "OFF-LINE UPLOAD-CONFIGURE";
        public const string OnLineChangeAccept = "ON-LINE CHANGE ACCEPT";
        public const string OnLineChangeAcceptAndSave = "ON-LINE CHANGE ACCEPT AND SAVE";
        public const string OnLineChangeConfigure = "ON-LINE CHANGE-CONFIGURE";
        public const string OnLineChangeConfigureAndSave = "ON-LINE CHANGE-CONFIGURE AND SAVE";
        public const string OnLineChangeDownloadForAgreement = "ON-LINE CHANGE DOWNLOAD FOR AGREEMENT";
        public const string OnLineChangeGetAgreement = "ON-LINE CHANGE GET AGREEMENT";
        public const string PouInfo = "POU INFO";
        public const string PouManagement = "pou management";
        public const string ProjectManagement = "project management";
        public const string ReadMessagePerMinute = "Scheduled reads / minute";
        public const string ReadProcCapacity = "Read Processing Capacity (%)";
        public const string ReadQueueOverflow = "Read Queue Overflow (%)";
        public const string Reconnect = "RECONNECT";
        public const string ReleaseCmgRestrictedAccess = "Release CMG Restricted Access";
        public const string ReleaseIxdRestrictedAccess = "Release IXD Restricted Access";
        public const string ReleaseResourceRestrictedAccess = "Release Resource Restricted Access";
        public const string RemoveAllBreakpoint = "REMOVE ALL BREAKPOINT";
        public const string RemoveBreakpoint = "REMOVE BREAKPOINT";
        public const string RemoveResource = "REMOVE RESOURCE";
        public const string ResourceCrcMismatch = "RESOURCE CRC MISMATCH";
        public const string ResourceManagement = "resource management";
        public const string Restore = "RESTORE";
        public const string RunningCrc = "Running CRC";
        public const string RunningDate = "Running Date";
        public const string RunningProject = "Running Project";
        public const string RunningStatus = "RUNNING STATUS";
        public const string RunningVersion = "Running Version";
        public const string Safety = "safety";
        public const string SaveResourceCode = "SAVE RESOURCE CODE";
        public const string Security = "security";
        public const string SetBreakPoint = "SET BREAK-POINT";
        public const string StoredCrc = "Stored CRC";
        public const string StoredDate = "Stored Date";
        public const string StoredVersion = "Stored Version";
        public const string TargetAlive = "TARGET ALIVE";
        public const string TargetPasswordProtected = "Is Target Password Protected";
        public const string TargetRDCC = "TARGET RDCC";
        public const string UploadTarget = "UPLOAD TARGET";
        public const string UserMsgPerMinute = "User messages / minute";
    }

    /// <summary>
    /// The parameter prefixes below are held without the leading "--" shown in the usage comment.
    /// </summary>
    public static class ParamContainerConstants {
        // Usage of project loading parameter
        // --lm= --tt=
        // Parameter is case sensitive
        //
        // lm -> Loading Mode.
        // It is an uint value composed of bit & and bit or values to determine the selection of the section to be downlaod.
        //
        // tt -> Target Type
        // It is an integer value that determine if the command is sent to a simulator or tic/c target
        //
        public const uint PROJECT_LOADING_SECTION_NO_VAR = 0x0;
        /// <summary>
        /// The section flags are single bits that can be combined. With lm=3, 3 &amp; 0x1 is 1 and
        /// 3 &amp; 0x2 is 2, so both sections are selected; with lm=2 only the regular one is, and
        /// 0 selects none.
        /// </summary>
        public const uint PROJECT_LOADING_SECTION_SYS_VAR = 0x1;
        public const uint PROJECT_LOADING_SECTION_REGULAR_VAR = 0x2;
        /// <summary>
        /// Equals PROJECT_LOADING_SECTION_SYS_VAR | PROJECT_LOADING_SECTION_REGULAR_VAR, that is
        /// 0x1 | 0x2 = 0x3.
        /// </summary>
        public const uint PROJECT_LOADING_SECTION_ALL_VAR = 0x3;

        /// <summary>
        /// Each prefix ends in '=', so the value follows directly: "lm=" + 3 gives "lm=3".
        /// </summary>
        public const string PROJECT_LOADING_MODE_PARAM = "lm=";
        public const string PROJECT_LOADING_TARGET_PARAM = "tt=";

        /// <summary>
        /// The three target type values are the integers 0, 1 and 2.
        /// </summary>
        public const int ISA_TARGET_TYPE_SIM = 0;
        public const int ISA_TARGET_TYPE_TIC = 1;
        public const int ISA_TARGET_TYPE_C = 2;
        /// <summary>
        /// Defined through ISA_TARGET_TYPE_TIC, so the default is 1.
        /// </summary>
        public const int DEFAULT_targetType = ISA_TARGET_TYPE_TIC;
    }

}
