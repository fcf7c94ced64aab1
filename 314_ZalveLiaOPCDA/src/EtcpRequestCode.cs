/*
 * Names one int value for each request kind, from 0 to 100 with no gap and no value repeated, so a
 * code can be range-checked against the first and last member and cast to or from an integer
 * without a lookup table.
 */
namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// The underlying type is int, so a value takes four bytes if written as is; code that puts a
    /// request code into a narrower field must cast it, and all 101 values still fit in one byte.
    /// </summary>
    public enum EtcpRequestCode
    {
        /// <summary>
        /// Zero is the default value of the enum, so an unset field or a newly allocated array of
        /// codes reads as this member rather than as a real request.
        /// </summary>
        IsaNoRequest = 0,
        IsaCommAverageTime = 1,
        IsaCommMaxTime = 2,
        IsaCommNumber = 3,
        IsaRequestNumber = 4,
        IsaRequestNumberPending = 5,
        IsaScheduledOthersRequestsPending = 6,
        IsaCommMinTime = 7,
        IsaCommUsage = 8,
        IsaUserMessagePerMinute = 9,
        IsaReadProcessingCapacity = 10,
        IsaMaxMessagePerMinute = 11,
        IsaReadPerMinute = 12,
        IsaReadCommQueueOverflow = 13,
        IsaChangeLock = 14,
        IsaDownloadSymbolTable = 15,
        IsaDownloadEmbeddedZipSource = 16,
        IsaDownloadProject = 17,
        IsaDownloadProjectAndSave = 18,
        IsaDownloadModification = 19,
        IsaDownloadModificationAndSave = 20,
        IsaDownloadModificationForAgreement = 21,
        IsaGetDownloadModificationAgreement = 22,
        IsaDownloadedModificationAccept = 23,
        IsaDownloadedModificationAcceptAndSave = 24,
        IsaForceSfcTransition = 25,
        IsaGetCompileCrc = 26,
        IsaGetCompileDate = 27,
        IsaGetCompileVersion = 28,
        IsaGetCurrentBreakFBname = 29,
        IsaGetCycleTime = 30,
        IsaGetDownloadResFile = 31,
        IsaGetDownloadResPercentage = 32,
        IsaGetDownloadProjectFile = 33,
        IsaGetDownloadProjectPercentage = 34,
        IsaGetLock = 35,
        IsaGetLockList = 36,
        IsaGetPouInfo = 37,
        IsaGetPouInfoByNumber = 38,
        IsaSetToGetPouInfoByNumber = 39,
        IsaGetResourceCapabilities = 40,
        IsaGetResourceInfo = 41,
        IsaGetResourceRunningState = 42,
        IsaGetRunningCrc = 43,
        IsaGetRunningDate = 44,
        IsaGetRunningProject = 45,
        IsaGetRunningVersion = 46,
        IsaGetStoredCrc = 47,
        IsaGetStoredDate = 48,
        IsaGetStoredVersion = 49,
        IsaHotRestartFreeze = 50,
        IsaHotRestartRestore = 51,
        IsaIsResourceCrcMismatch = 52,
        IsaLoadSymbols = 53,
        /// <summary>
        /// IsaRead (54) and IsaWrite (61) are not adjacent, so code cannot treat reads and writes
        /// as one contiguous range of values.
        /// </summary>
        IsaRead = 54,
        IsaRestoreResource = 55,
        IsaSaveResourceCode = 56,
        IsaSetCycleTime = 57,
        IsaStartResource = 58,
        IsaStopResource = 59,
        IsaUploadFiles = 60,
        IsaWrite = 61,
        IsaGetResourceBreakList = 62,
        IsaGetResourceCallStack = 63,
        IsaGetLastResourceIxlError = 64,
        IsaRemoveBreakpoint = 65,
        IsaRemoveAllBreakpoint = 66,
        IsaSetBreakpoint = 67,
        IsaSetToGetResourceBreakList = 68,
        IsaStepCommand = 69,
        IsaChangePassword = 70,
        IsaCheckPassword = 71,
        IsaDownloadNetworkConf = 72,
        IsaCreateResource = 73,
        IsaCustomCommand = 74,
        IsaDownloadUserFiles = 75,
        IsaFaultReset = 76,
        IsaGetFaultList = 77,
        IsaGetCustomCommandServerState = 78,
        IsaGetCustomCommandReturnCode = 79,
        IsaGetCustomCommandReturnCodeString = 80,
        IsaGetRestrictedAccess = 81,
        IsaReleaseRestrictedAccess = 82,
        IsaGetRestrictedAccessInfo = 83,
        IsaForceReleaseRestrictedAccess = 84,
        IsaIsSimulator = 85,
        IsaKillResource = 86,
        IsaGetActiveResList = 87,
        IsaGetStoredResList = 88,
        IsaGetSystemEvents = 89,
        IsaIsTargetAlive = 90,
        IsaIsPasswordProtected = 91,
        IsaLoadProject = 92,
        IsaReadRedundancy = 93,
        IsaReadUseSecondaryIP = 94,
        IsaReconnect = 95,
        IsaRemoveResource = 96,
        IsaStorageCleanup = 97,
        IsaTargetRdcc = 98,
        IsaUseSecondaryIP = 99,
        /// <summary>
        /// This is the highest value; casting any integer above 100 or below 0 to this enum still
        /// succeeds, but gives an unnamed value for which Enum.IsDefined returns false.
        /// </summary>
        IsaWriteRedundancy = 100,
    }
}
