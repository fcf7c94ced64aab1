/*
 * Holds the names of the server's management variables as public string constants, with no methods
 * or state. Each is a const, so its text is copied into calling code at compile time, and a
 * changed value only reaches other assemblies once they are rebuilt. The value, not the member
 * name, is the identifier, and its spelling, casing, spaces and hyphens are kept exactly as
 * written.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.Opc.Api
{
    /// <summary>
    /// This container is used to store constants strings used to define and 
    /// identify the ZalveLia OPC server's management variables.
    /// </summary>
    public class ManagementVariables
    {
        /// <summary>
        /// Values come in three casings: upper-case entries such as this one, Title-case entries
        /// such as the usage and CRC labels, and eight all-lower-case entries (config, pou, project
        /// and resource management, diagnostics, directly represented variables, safety, security).
        /// </summary>
        public const string ChangePassword = "CHANGE PASSWORD";
        public const string CleanStorage = "CLEAN STORAGE";
        public const string CommandStatus = "COMMAND STATUS";
        /// <summary>
        /// Several Title-case labels carry their unit in the text, such as "(%)", "(ms)" or "/
        /// minute", so the unit is part of the name.
        /// </summary>
        public const string CommUsage = "Communication Usage (%)";
        /// <summary>
        /// Compile, Running and Stored each have a CRC, Date and Version entry built from the same
        /// suffixes, so the three sets line up by suffix.
        /// </summary>
        public const string CompileCrc = "Compilation CRC";
        public const string CompileDate = "Compilation Date";
        public const string CompileVersion = "Compilation Version";
        public const string ConfigManagement = "config management";
        public const string ConnectToSecondaryIP = "CONNECT TO SECONDARY IP ADDRESS";
        public const string CreateResource = "CREATE RESOURCE";
        public const string CurrentBreakFBname = "Current Breakpoint FB name";
        /// <summary>
        /// Goes with the three GET CUSTOM COMMAND entries below, which name the return code, its
        /// string form and the server state.
        /// </summary>
        public const string CustomCommand = "CUSTOM COMMAND";
        public const string CycleTime = "Execution Cycle Time (ms)";
        public const string Diagnostics = "diagnostics";
        public const string DownloadEmbeddedZipSource = "DOWNLOAD EMBEDDED ZIP SOURCE";
        /// <summary>
        /// The file and percentage entries come in matching pairs for project and resource
        /// downloads.
        /// </summary>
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
        public const string GetCustomCommandReturnCode = "GET CUSTOM COMMAND RETURN CODE";
        public const string GetCustomCommandReturnCodeString = "GET CUSTOM COMMAND RETURN CODE STRING";
        public const string GetCustomCommandServerState = "GET CUSTOM COMMAND SERVER STATE";
        public const string GetFaultList = "Get Fault List";
        public const string GetLastResourceIxlError = "GET LAST RESOURCE IXL ERROR";
        public const string GetLockList = "GET LOCK LIST";
        public const string GetPouInfoByNumber = "GET POU INFO BY NUMBER";
        public const string GetResourceCapabilities = "GET RESOURCE CAPABILITIES";
        /// <summary>
        /// Restricted access has Get and Release entries for Resource, CMG and IXD, and only
        /// Resource also has a Force release entry.
        /// </summary>
        public const string GetResourceRestrictedAccess = "Get Resource Restricted Access";
        public const string GetResourceRestrictedAccessInfo = "Get Resource Restricted Access Info";
        public const string GetStoredResList = "GET STORED RESOURCE LIST";
        public const string GetSystemEvents = "GET SYSTEM EVENTS";
        public const string GetCmgRestrictedAccess = "Get CMG Restricted Access";
        public const string GetIxdRestrictedAccess = "Get IXD Restricted Access";
        /// <summary>
        /// The freeze and restore entries share the "HOT-RESTART" prefix, with a hyphen inside it.
        /// </summary>
        public const string HotRestartFreeze = "HOT-RESTART FREEZE";
        public const string HotRestartRestore = "HOT-RESTART RESTORE";
        /// <summary>
        /// The value is the member name in upper case with its digit, so INFO1 and INFO2 differ
        /// only by that digit.
        /// </summary>
        public const string Info1 = "INFO1";
        public const string Info2 = "INFO2";
        public const string IsSimulator = "IS SIMULATOR";
        public const string KillResource = "KILL RESOURCE";
        public const string LoadProject = "LOAD PROJECT";
        public const string LoadSymbols = "LOAD SYMBOLS";
        public const string MaxMessagePerMinute = "Maximum messages / minute";
        public const string OffLineDownload = "OFF-LINE DOWNLOAD";
        /// <summary>
        /// The string it carries is "OFF-LINE UPLOAD-CONFIGURE", so code must match that text and
        /// not the member name.
        /// </summary>
        public const string OffLineUploadFiles = "OFF-LINE UPLOAD-CONFIGURE";
        public const string OffLineDownloadAndSave = "OFF-LINE DOWNLOAD AND SAVE";
        /// <summary>
        /// Each ON-LINE CHANGE accept and configure entry has an "AND SAVE" form that extends the
        /// same text. The configure entries put a hyphen in "CHANGE-CONFIGURE", while the other
        /// on-line change entries use a space there.
        /// </summary>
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
        /// <summary>
        /// The value spells "BREAK-POINT" with a hyphen, while the list and remove entries spell
        /// "BREAKPOINT" as one word, so the two forms are not interchangeable.
        /// </summary>
        public const string SetBreakPoint = "SET BREAK-POINT";
        public const string StoredCrc = "Stored CRC";
        public const string StoredDate = "Stored Date";
        public const string StoredVersion = "Stored Version";
        public const string TargetAlive = "TARGET ALIVE";
        /// <summary>
        /// The value is worded as a question and differs from the member name, which leaves out
        /// "Is".
        /// </summary>
        public const string TargetPasswordProtected = "Is Target Password Protected";
        public const string TargetRDCC = "TARGET RDCC";
        public const string UploadTarget = "UPLOAD TARGET";
        /// <summary>
        /// Ends the per-minute rate labels, which also include maximum messages and scheduled
        /// reads, all sharing the "/ minute" suffix.
        /// </summary>
        public const string UserMsgPerMinute = "User messages / minute";
    }
}
