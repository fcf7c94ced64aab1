/*
 * Answers OPC requests for an RSI-connected target and runs batched variable reads for it.
 * ExecuteIsaRequestNoComm answers from local state without contacting the target,
 * ExecuteIsaRequest dispatches target-wide commands, and ExecuteIsaRequestForResource checks a
 * resource's kill flag and communication state before dispatching per-resource commands.
 * ExecuteReadRequest drains one resource's read queue into a single packet, sends it over
 * myRsiStream, and copies the answers into readAnswerCache. Per-resource state lives in Hashtables
 * keyed by resource number. Every exchange is timed through messageDurationTime's Begin/End/Abort
 * calls, and after each dispatch opcRequestVarList.CommandStatus is set back to IDLE.
 */
using System;
using System.Collections;
using System.IO;
using ZalveLia.Opc.Api;
using ZalveLia.Opc.ConfigurationInfo;
using ZalveLia.Opc.ProductInfo;
using ZalveLia.Opc.ProductInfo.Api;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Server;
using System.Threading;
using System.Reflection;
using SELDALOR.PipeClient;

namespace ZalveLia.OPC.DA
{
	/// <summary>
	/// This class is the Thread containing a OPC/Zalvelia client
	/// </summary>
	internal partial class IsaComRsiThread:IsaComThread
	{
		#region "private variables"
    private System.IO.Ports.SerialPort comSerial;
    private ushort myRsiAddress;
    /// <summary>
    /// Outgoing stream to the target; ExecuteReadRequest passes it to myReadRequest.SendRequest
    /// together with netRd, which reads the answers back.
    /// </summary>
    private System.IO.Stream myRsiStream;
    private System.IO.BinaryReader netRd;
    private ushort rsiChannelNumber_CMG;
    private ushort rsiChannelNumber_IXD;
    /// <summary>
    /// Marker value for an RSI channel number that holds no valid channel.
    /// </summary>
    private const ushort ISA_RSI_INVALID_CHANNEL = 0xFFFF;
    private const uint ISA_SYSVA_RESMODE = 0x124;
    /// <summary>
    /// Returned unchanged, with GOOD quality, by the IsaTargetRdcc request in
    /// ExecuteIsaRequestNoComm.
    /// </summary>
    private uint targetRdcc;
		/// <summary>
		/// TargetType 0 is reported as a simulator. AcquireLock supplies the object that guards
		/// ReloadSymbolTableOfResource during a symbol reload.
		/// </summary>
		private Isa5Loader mySymbolLoader;
    /// <summary>Project name as an empty string or the name of the first resource</summary>
    private string projectName;
		/// <summary>Target endian</summary>
		private bool targetIsBigEndian;

		private System.Collections.Generic.List<ResourceDescriptor> resourcesInProject;

		/// <summary>
		/// Resource number to the ushort RSI channel that ExecuteReadRequest sends with each read
		/// packet for that resource.
		/// </summary>
		private System.Collections.Hashtable resourcesRsiChannel;
		/// <summary>
		/// Resource number to its ReadRequestList. ExecuteReadRequest consumes the list from its
		/// head, removing each request once it is merged into a packet or discarded.
		/// </summary>
		private System.Collections.Hashtable resourcesReadRequestQueue;
		/// <summary>
		/// Set to IsaResStateLoading when a read returns ISA_RC_BADKERSTATE.
		/// </summary>
		private System.Collections.Hashtable resourcesState;
		private System.Collections.Hashtable resourcesLastState;
		/// <summary>
		/// Resource number to IsaCommunicationState. Only RES_RUNNING and RES_NOT_RUNNING let
		/// per-resource requests through, and only RES_RUNNING lets reads be sent.
		/// </summary>
		private System.Collections.Hashtable resourcesCommState;
		private System.Collections.Hashtable resourcesLastCommState;
		private System.Collections.Hashtable resourcesCacheEnabled;
		private System.Collections.Hashtable resourcesName;
		private System.Collections.Hashtable resourcesCrcMismatch;
		private System.Collections.Hashtable resourcesCapability;
		private System.Collections.Hashtable resourcesInfoCache ;
		/// <summary>
		/// Set to true for a resource when a read fails with any return check other than
		/// ISA_RC_BADKERSTATE.
		/// </summary>
		private System.Collections.Hashtable resourcesCommError;
		private System.Collections.Hashtable resourcesPasswordToSet;
		private System.Collections.Hashtable resourcesAccessGranted;
		/// <summary>
		/// Holds a boolean per resource. It is unboxed directly, so every resource number reaching
		/// ExecuteIsaRequestForResource needs an entry, because unboxing a missing entry throws.
		/// </summary>
		private System.Collections.Hashtable resourcesKill;
		private System.Collections.Hashtable resourcesLaunch;
		private System.Collections.Hashtable resourcesStateChange;
		private System.Collections.Hashtable resourcesLastConnectTry;
		private System.Collections.Hashtable resourcesReadyToConnect;
		/// <summary>
		/// Holds a boolean per resource. When it is false, ExecuteReadRequest sends nothing and
		/// marks the cached values of the dropped reads OUT_OF_SERVICE.
		/// </summary>
		private System.Collections.Hashtable resourcesHasMatchedVersion;
		private System.Collections.Hashtable resourcesBreakpointList;
    private System.Collections.Generic.Dictionary<ushort, global::EvvoLor.ReturnedValue<String>> resourcesPouInfo;

		private System.Collections.Hashtable myLockCacheTable;

		/// <summary>
		/// Builds one read packet from a VA-keyed table of requests and sends it. RetCheck keeps
		/// the target's return check when the send reports failure.
		/// </summary>
		private RsiReadRequest myReadRequest;
		private RsiWriteRequest myWriteRequest;
    private RsiLockGetList myGetLockList;
		/// <summary>
		/// Keyed by GetDualKey(resource, VA) and refreshed after every read packet. Its
		/// invalidate/acknowledge/valid-again events coordinate with the cache user while symbols
		/// are reloaded.
		/// </summary>
		private ReadRequestCache readAnswerCache;

		/// <summary>Measures to the target to complete a requests</summary>
		private DurationStats messageDurationTime;
		/// <summary>Read messages processed by target count</summary>
		private uint readRequestCount;
		/// <summary>Write messages processed by target count</summary>
		private uint writeRequestCount;
		/// <summary>All messages processed by target count</summary>
		private uint totalRequestCount;
		/// <summary>Read variables transfered from this to the target count</summary>
		private uint readVariableCount;
		/// <summary>Write variables transfered from this to the target count</summary>
		private uint writeVariableCount;
		/// <summary>All variables transfered from this to the target count</summary>
		private uint totalVariableCount;

		private bool isMsgBoxDisplayed;

		private ushort myResNumberToDisplay;

		private bool hideMessageBox;
		private const int HOUSEKEEPING_RATE = 30000;  // 30000 or every half minutes
		private byte halfMinuteCounter;

		private bool managementVariableActivate;
		private int minimumClientRefreshRate;

		private netParamRSI rsiParameter;
		private ParamContainer theUserParams;
    private EventDescriptorFile myEventDescriptor;
    private String currentDownloadedProjectFileName;
    private float currentDownloadedProjectFilePercent;
    private Hashtable currentDownloadedResourceFileNames;
    private Hashtable currentDownloadedResourceFilePercents;
		private bool commError;
		private ushort ResEnterStateChange ;

		/// <summary>
		/// Manual-reset events start unsignaled and stay signaled after Set until someone calls
		/// Reset.
		/// </summary>
		private ManualResetEvent resKilledEvent = new ManualResetEvent(false);
		private ManualResetEvent resCreatedEvent = new ManualResetEvent(false);
		private ManualResetEvent[] myWakeupEvents;

		private DateTime lostConnectionTime;
    private int connectRsiTryCount;

		#endregion "private variables"

		#region "windows API declaration"
		/// <summary>
		/// Win32 call that copies a key's value from an INI-style file section into retVal, falls
		/// back to def, and returns the number of characters copied.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("kernel32")]
		private static extern int GetPrivateProfileString(string section, string key,string def, System.Text.StringBuilder retVal,
			int size, string filePath);
		#endregion "windows API declaration"

		#region "run mode"
		/// <summary>
		/// Executes the isa requests that are answered without any exchange with the target.
		/// Returns true when the request has been handled here.
		/// </summary>
		private Boolean ExecuteIsaRequestNoComm(IsaRequest theRequest)
		{
			// Returning true tells the caller the request was answered here and needs no exchange
			// with the target; false means the type is not one of those handled locally.
			Boolean success = false;
			// Liveness comes only from the thread's communication state: CONNECTED or
			// HALF_CONNECTED reports true, and every other state reports false.
			if (theRequest.IsaTransactionType == EtcpRequestCode.IsaIsTargetAlive)
			{
				Boolean isAlive;
				if (currentCommState == IsaCommunicationState.IsaComState_CONNECTED || currentCommState == IsaCommunicationState.IsaComState_HALF_CONNECTED)
					isAlive = true;
				else
					isAlive = false;
				theRequest.Value = new Softing.OPCToolbox.ValueQT(isAlive, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;
				success = true;
			}
			// This test begins a new if/else-if chain, so it is evaluated even after the alive
			// block above has run. Only the branches from here down exclude one another.
			if (theRequest.IsaTransactionType == EtcpRequestCode.IsaIsSimulator)
			{
				Boolean isSimulator  = (mySymbolLoader.TargetType == 0);
				theRequest.Value = new Softing.OPCToolbox.ValueQT(isSimulator, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;
				success = true;
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaTargetRdcc)
			{
				theRequest.Value = new Softing.OPCToolbox.ValueQT(targetRdcc, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;
				success = true;
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaIsPasswordProtected)
			{
				theRequest.Value = new Softing.OPCToolbox.ValueQT(targetIsPasswordProtected, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;
				success = true;
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCommAverageTime)
			{
				// Timing statistics come from messageDurationTime, which the exchange methods feed
				// through BeginCommUsage/EndCommUsage.
				uint avg = messageDurationTime.GetAverage();
				theRequest.Value = new Softing.OPCToolbox.ValueQT(avg, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;
				success = true;
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCommMinTime)
			{
				uint min = messageDurationTime.GetMinimum();
				theRequest.Value = new Softing.OPCToolbox.ValueQT(min, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;
				success = true;
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCommMaxTime)
			{
				uint max = messageDurationTime.GetMaximum();
				theRequest.Value = new Softing.OPCToolbox.ValueQT(max, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;
				success = true;
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaUserMessagePerMinute)
			{
				// Besides setting the request value, this pushes the count to the address space
				// element through ValueChanged, so subscribers receive it without issuing a read.
				uint cnt = messageDurationTime.LastIntervalEntryCount;
				Softing.OPCToolbox.ValueQT valCnt = new Softing.OPCToolbox.ValueQT(cnt, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Value = valCnt;
				theRequest.AddressSpaceElement.ValueChanged(valCnt);
				theRequest.Result = EnumResultCode.S_OK;
				success = true;
			}
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetLastResourceIxlError)
			{
				theRequest.Value = new Softing.OPCToolbox.ValueQT((uint)lastIxlRcError, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;
				success = true;
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaLoadSymbols)
			{
				bool isSuccessful = true;
        ushort resNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
        // Symbol reload handshake: when the cache is in use, CacheInvalidEvent is signaled and the
        // code waits up to 5000 ms for CacheInvalidAckEvent. On timeout no reload is attempted and
        // the cache events are left as they are.
        if (readAnswerCache.CacheInUsage)
        {
            // Before reloading symbols, cache must be in invalidation mode to avoid reaching bad memory location
					readAnswerCache.CacheInvalidEvent.Set();
            if (!readAnswerCache.CacheInvalidAckEvent.WaitOne(5000, false))
					{	// cache invalidation not acknowledged. System could be hang up !
                isSuccessful = false;
						Form1.OPCLog.Error ("IsaComRsiThread: R:" + resNumber + ", Cache invalidation not acknowledged error");
					}
					else
							Log.InfoFine (Form1.OPCLog, "IsaComRsiThread: R:" + resNumber + ", Cache invalidation acknowledged");
        }
				// The current descriptor supplies the project, configuration and resource names
				// that identify which symbol table to reload.
				ResourceDescriptor rd = GetResourceDescriptor(resNumber);
					ResourceDescriptor newResource = null;

        if (isSuccessful)
        {
					bool moniLocked = false;
					object symbolLock = null;
					try
					{
						// This Monitor.Enter overload sets moniLocked only when the lock is
						// actually taken, so the finally block releases it only if it is held,
						// even when the reload throws.
						System.Threading.Monitor.Enter(symbolLock = mySymbolLoader.AcquireLock(), ref moniLocked);
						newResource = mySymbolLoader.ReloadSymbolTableOfResource (rd.ProjectName, rd.ConfigName, rd.ResName);
					}
					finally
					{
						if (moniLocked)
								System.Threading.Monitor.Exit (symbolLock);
						moniLocked = false;
					}
					// A null descriptor from the reload counts as failure.
					isSuccessful = newResource != null ;
					// Whether or not the reload produced a descriptor, the cache is emptied and
					// both invalidation events are reset before CacheValidAgainEvent is set. The
					// cache user therefore resumes only against the new, empty state.
					readAnswerCache.ResetCache();
                readAnswerCache.CacheInvalidEvent.Reset();
                readAnswerCache.CacheInvalidAckEvent.Reset();
                readAnswerCache.CacheValidAgainEvent.Set();
				}
				if (isSuccessful)
					isSuccessful = SetResourceDescriptor (resNumber, newResource);
				if (isSuccessful)
				{
					string resultString = "NoError";
					theRequest.Value = new Softing.OPCToolbox.ValueQT(resultString, EnumQuality.GOOD, DateTime.UtcNow);
					Form1.OPCLog.Info("IsaComRsiThread: " + hostName + " R:" + resNumber + ", Symbols Reloaded successfully");
					theRequest.Result = EnumResultCode.S_OK;
				}
				else
				{
					string resultString = "Error";
					theRequest.Value = new ValueQT(resultString, EnumQuality.BAD, DateTime.UtcNow);
					Form1.OPCLog.Error("IsaComRsiThread: " + hostName + " R:" + resNumber + ", Symbols Reload Error");
					theRequest.Result = EnumResultCode.E_FAIL;
				}
				// Returns true in both outcomes, because the request was handled here; success or
				// failure travels in Result and in the GOOD or BAD value.
				success = true;
			}
			return (success);
		}

    /// <summary>
    /// Dispatches target-wide commands. It returns false when the type is not one of them, and
    /// hands back the handler's result through theSuccessCode. Handlers whose result is not
    /// captured leave the code at S_OK.
    /// </summary>
    private Boolean ExecuteIsaRequest(IsaRequest theRequest, ref EnumResultCode theSuccessCode)
    {
			// A timing sample is opened before dispatch and is either completed or abandoned in
			// the finally block.
			messageDurationTime.BeginCommUsage();
        // Default parameters .
        Boolean isFound = true;
        EnumResultCode rc= EnumResultCode.S_OK;
        try
        {
            if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetActiveResList)
            {
               // #ACR
                ExecuteGetActiveResList(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredResList)
            {   // #ACR
                ExecuteGetStoredResList(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetSystemEvents)
            {   // #ACR
                ExecuteGetSystemEvents(theRequest);
            }
           else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaChangePassword)
            {   // #ACR
                rc = ExecuteChangePassword(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCheckPassword)
            {   // #ACR
                rc = ExecuteCheckPassword(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCreateResource)
            {  // #ACR
                rc = ExecuteCreateResource(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCustomCommand)
            {  // #ACR
                rc = ExecuteCustomCommand(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaKillResource)
            {  // #ACR
                rc = ExecuteKillResource(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaRemoveResource)
            {  // #ACR
                rc = ExecuteRemoveResource(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaStorageCleanup)
            {  // #ACR
                rc = ExecuteStorageCleanup(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaDownloadUserFiles)
            {  // #ACR
                rc = ExecuteDownloadUserFiles(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredCrc)
            {  // #ACR
                ExecuteGetStoredCrc(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredDate)
            {  // #ACR
                ExecuteGetStoredDate(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredVersion)
            {  // #ACR
                ExecuteGetStoredVersion(theRequest);
            }
			   else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetCustomCommandServerState)
            {  // #ACR
                ExecuteGetCustomCommandServerState(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetCustomCommandReturnCode)
            {  // #ACR
                ExecuteGetCustomCommandReturnCode(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetCustomCommandReturnCodeString)
            {  // #ACR
                ExecuteGetCustomCommandReturnCodeString(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaUploadFiles)
            {  // #ACR
                rc = ExecuteCmgUploadFiles(theRequest);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaDownloadNetworkConf)
            {  // #ACR
                rc = ExecuteDownloadNetworkConf(theRequest);
            }
            else
            {
                // An unrecognized type is reported as not found, so the caller can try another
                // dispatcher.
                isFound = false;
            }
        }
        finally
        {
            // A duration is recorded only for communication elements whose type was recognized.
            // Otherwise the open sample is aborted, so local or unmatched requests stay out of the
            // timing statistics.
            if (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).CommElement && isFound != false)
				messageDurationTime.EndCommUsage();
			else
				messageDurationTime.AbortLastCommUsage();
        }
        // Reached only on normal completion; an exception from a handler skips the IDLE reset and
        // the result assignment.
        opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
        theSuccessCode = rc;
        return (isFound);
    }

		/// <summary>
		/// This is the side where the real target exchange happens: Execute the resource isa request or the resource defined in
		/// the configured target (when &lt;theRequest&gt; is not empty).
		/// For Resource isa request, we either execute it and for read, wait till the relevant information comes up, we remove it from the list
		/// and then return the result
		/// </summary>
		private Softing.OPCToolbox.EnumResultCode ExecuteIsaRequestForResource(IsaRequest theRequest)
		{
			EnumResultCode result = EnumResultCode.S_OK;
			// The resource number comes from the address space element, not from the request
			// payload.
			ushort resNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
			// Resource numbers start at 1, so 0 is rejected before any table lookup.
			if (resNumber < 1)
				return EnumResultCode.E_FAIL;
			// A resource flagged for kill accepts no further requests.
			if ((bool)resourcesKill[resNumber])
				return EnumResultCode.E_FAIL;
			IsaCommunicationState resCommState = (IsaCommunicationState)resourcesCommState[resNumber];
			// Any other state, such as loading, answers with an OUT_OF_SERVICE value and E_FAIL
			// before any communication happens.
			if (resCommState != IsaCommunicationState.IsaComState_RES_RUNNING && 
				resCommState != IsaCommunicationState.IsaComState_RES_NOT_RUNNING)
			{ // Not RES_RUNNING nor RES_NOT_RUNNING, then RES_LOADING, then no read should be attempted
				theRequest.Value = new Softing.OPCToolbox.ValueQT(0, EnumQuality.OUT_OF_SERVICE, DateTime.UtcNow);
				return EnumResultCode.E_FAIL;
			}
			if (resCommState == IsaCommunicationState.IsaComState_RES_NOT_RUNNING)
			{
				// For a resource that is not running, the first group of types is still executed
				// and the second group is refused with OUT_OF_SERVICE. Types listed in neither
				// group, such as project download, fall to default and proceed.
				switch (theRequest.IsaTransactionType)
				{
					case EtcpRequestCode.IsaGetResourceCapabilities:
					case EtcpRequestCode.IsaGetResourceInfo:
					case EtcpRequestCode.IsaGetResourceRunningState:
					case EtcpRequestCode.IsaGetStoredCrc:
					case EtcpRequestCode.IsaGetStoredDate:
					case EtcpRequestCode.IsaGetStoredVersion:
					case EtcpRequestCode.IsaLoadSymbols:
					case EtcpRequestCode.IsaRead:
                case EtcpRequestCode.IsaRestoreResource:
                    case EtcpRequestCode.IsaSaveResourceCode:
                    case EtcpRequestCode.IsaStartResource:
					case EtcpRequestCode.IsaStopResource:
                    case EtcpRequestCode.IsaGetLastResourceIxlError:
						// do Not Change  set, get list, condition, kill
						break;
					case EtcpRequestCode.IsaChangeLock:
					case EtcpRequestCode.IsaForceSfcTransition:
					case EtcpRequestCode.IsaGetLockList:
					case EtcpRequestCode.IsaGetPouInfo:
                case EtcpRequestCode.IsaGetPouInfoByNumber:
					case EtcpRequestCode.IsaSetToGetPouInfoByNumber:
					case EtcpRequestCode.IsaGetRunningCrc:
					case EtcpRequestCode.IsaGetRunningDate:
					case EtcpRequestCode.IsaGetRunningProject:
					case EtcpRequestCode.IsaGetRunningVersion:
					case EtcpRequestCode.IsaHotRestartFreeze:
					case EtcpRequestCode.IsaHotRestartRestore:
					case EtcpRequestCode.IsaIsResourceCrcMismatch:
					case EtcpRequestCode.IsaSetCycleTime:
					case EtcpRequestCode.IsaUploadFiles:
					case EtcpRequestCode.IsaWrite:
                case EtcpRequestCode.IsaGetResourceBreakList:
                case EtcpRequestCode.IsaGetResourceCallStack:
                case EtcpRequestCode.IsaRemoveBreakpoint:
                case EtcpRequestCode.IsaRemoveAllBreakpoint:
                case EtcpRequestCode.IsaSetBreakpoint:
                case EtcpRequestCode.IsaSetToGetResourceBreakList:
                case EtcpRequestCode.IsaStepCommand:
						// not applicable or do not execute code if not running
						theRequest.Value = new Softing.OPCToolbox.ValueQT(0, EnumQuality.OUT_OF_SERVICE, DateTime.UtcNow);
						return EnumResultCode.E_FAIL;
					default: 
						break;
				}
			}
			// The timing sample covers the whole dispatch and is closed in the finally block.
			messageDurationTime.BeginCommUsage();
			try
			{
				switch (theRequest.IsaTransactionType)
				{
					case EtcpRequestCode.IsaWrite:
						// This call takes no argument and its outcome does not change result, so a
						// write always reports S_OK here.
						ExecuteWriteRequest();
						break;
					case EtcpRequestCode.IsaChangeLock:
						bool success = ExecuteChangeLockRequest(theRequest) == EnumResultCode.S_OK;
						if (!success)
							result = EnumResultCode.E_FAIL;
						break;
					case EtcpRequestCode.IsaGetResourceRunningState:
						// The getters called without capturing a return code leave result at S_OK;
						// their outcome is carried in the request itself.
						ExecuteGetResourceRunningState(theRequest);
						break;
					case EtcpRequestCode.IsaIsResourceCrcMismatch:
						ExecuteIsResourceCrcMismatch(theRequest);
						break;
					case EtcpRequestCode.IsaGetResourceCapabilities:
						ExecuteGetResourceCapabilities(theRequest);
						break;
					case EtcpRequestCode.IsaGetResourceInfo:
						ExecuteGetResourceInfo(theRequest);
						break;
					case EtcpRequestCode.IsaGetRunningCrc:
						ExecuteGetRunningCrc(theRequest);
						break;
					case EtcpRequestCode.IsaGetRunningDate:
						ExecuteGetRunningDate(theRequest);
						break;
					case EtcpRequestCode.IsaGetRunningProject:
						ExecuteGetRunningProject(theRequest);
						break;
					case EtcpRequestCode.IsaGetRunningVersion:
						ExecuteGetRunningVersion(theRequest);
						break;
					case EtcpRequestCode.IsaGetPouInfo:
						bool bSuccess1 = ExecuteGetPouInfo(theRequest) == EnumResultCode.S_OK;
						if (!bSuccess1)
							result = EnumResultCode.E_FAIL;
						break;
					case EtcpRequestCode.IsaSetToGetPouInfoByNumber:
						bool bSuccess9b = ExecuteSetToGetPouInfoByNumber(theRequest) == EnumResultCode.S_OK;
						if (!bSuccess9b)
							result = EnumResultCode.E_FAIL;
						break;
					case EtcpRequestCode.IsaGetPouInfoByNumber:
						bool bSuccess9 = ExecuteGetPouInfoByNumber(theRequest) == EnumResultCode.S_OK;
						if (!bSuccess9)
							result = EnumResultCode.E_FAIL;
						break;
					case EtcpRequestCode.IsaHotRestartFreeze:
						bool bSuccess2 = ExecuteHotRestartFreeze(theRequest) == EnumResultCode.S_OK;
						if (!bSuccess2)
							result = EnumResultCode.E_FAIL;
						break;
					case EtcpRequestCode.IsaHotRestartRestore:
						bool bSuccess3 = ExecuteHotRestartRestore(theRequest) == EnumResultCode.S_OK;
						if (!bSuccess3)
							result = EnumResultCode.E_FAIL;
						break;
					case EtcpRequestCode.IsaDownloadProject:
						// The boolean chooses a plain download (false) or a download followed by a
						// save (true); the modification cases below use the same pattern.
						bool bSuccess4 = ExecuteDownloadProject(theRequest, false) == EnumResultCode.S_OK;
						if (!bSuccess4)
							result = EnumResultCode.E_FAIL;
						break;
                case EtcpRequestCode.IsaDownloadProjectAndSave:
                    bool bSuccessProjectSave = ExecuteDownloadProject(theRequest, true) == EnumResultCode.S_OK;
                    if (!bSuccessProjectSave)
                        result = EnumResultCode.E_FAIL;
                    break;
                case EtcpRequestCode.IsaDownloadModification:
						bool bSuccess5 = ExecuteDownloadModification(theRequest, false) == EnumResultCode.S_OK;
						if (!bSuccess5)
							result = EnumResultCode.E_FAIL;
						break;
               case EtcpRequestCode.IsaDownloadModificationAndSave:
                  bool bSuccessModifSave = ExecuteDownloadModification(theRequest, true) == EnumResultCode.S_OK;
                  if (!bSuccessModifSave)
                  result = EnumResultCode.E_FAIL;
                  break;
					case EtcpRequestCode.IsaDownloadSymbolTable:
						bool bSuccess6 = ExecuteDownloadSymbolTable(theRequest) == EnumResultCode.S_OK;
						if (!bSuccess6)
							result = EnumResultCode.E_FAIL;
						break;
               case EtcpRequestCode.IsaDownloadEmbeddedZipSource:
                  bool bSucessEmbeddedSource = ExecuteDownloadEmbeddedSourceFile(theRequest) == EnumResultCode.S_OK;
                  if(!bSucessEmbeddedSource)
                     result = EnumResultCode.E_FAIL;
                  break;
					case EtcpRequestCode.IsaUploadFiles:
						bool bSuccess11 = ExecuteUploadFiles(theRequest) == EnumResultCode.S_OK;
						if (!bSuccess11)
							result = EnumResultCode.E_FAIL;
						break;
               case EtcpRequestCode.IsaSetToGetResourceBreakList:
                  bool bSuccessBreakSetIndicationRequest = ExecuteSetToGetBreakpointList(theRequest) == EnumResultCode.S_OK;
                  if(!bSuccessBreakSetIndicationRequest)
                     result = EnumResultCode.E_FAIL;
                  break;
               case EtcpRequestCode.IsaGetResourceBreakList:
                  bool bSuccessBreakGetListRequest = ExecuteGetBreakpointList(theRequest) == EnumResultCode.S_OK;
                  if(!bSuccessBreakGetListRequest)
                     result = EnumResultCode.E_FAIL;
                  break;
               case EtcpRequestCode.IsaGetLockList:
                  bool bSuccessGetLockListRequest = ExecuteGetLockList(theRequest) == EnumResultCode.S_OK;
                  if(!bSuccessGetLockListRequest)
                     result = EnumResultCode.E_FAIL;
                  break;
               case EtcpRequestCode.IsaSetCycleTime:
                  bool bSuccessSetCycleTime = ExecuteSetCycleTime(theRequest) == EnumResultCode.S_OK;
                  if(!bSuccessSetCycleTime)
                     result = EnumResultCode.E_FAIL;
                  break;
               case EtcpRequestCode.IsaGetResourceCallStack:
                  bool bSuccessCallStack = ExecuteGetCallStack(theRequest) == EnumResultCode.S_OK;
                  if(!bSuccessCallStack)
                    result = EnumResultCode.E_FAIL;
                  break;
               case EtcpRequestCode.IsaSetBreakpoint:
                  bool bSuccessBreakSetRequest = ExecuteSetBreakpoint(theRequest) == EnumResultCode.S_OK;
                  if(!bSuccessBreakSetRequest)
                     result = EnumResultCode.E_FAIL;
                  break;
               case EtcpRequestCode.IsaRemoveBreakpoint:
                  bool bSuccessBreakDeleteRequest = ExecuteRemoveBreakpoint(theRequest) == EnumResultCode.S_OK;
                  if(!bSuccessBreakDeleteRequest)
                     result = EnumResultCode.E_FAIL;
                  break;
               case EtcpRequestCode.IsaRemoveAllBreakpoint:
                  bool bSuccessBreakDelAllRequest = ExecuteRemoveAllBreakpoint(theRequest) == EnumResultCode.S_OK;
                  if(!bSuccessBreakDelAllRequest)
                     result = EnumResultCode.E_FAIL;
                  break;
               case EtcpRequestCode.IsaStepCommand:
                  bool bStepRequestSuccess = ExecuteStepCommand(theRequest) == EnumResultCode.S_OK;
                  if(!bStepRequestSuccess)
                     result = EnumResultCode.E_FAIL;
                  break;
               case EtcpRequestCode.IsaRestoreResource:
                  bool bSuccess7 = ExecuteRestoreResource(theRequest) == EnumResultCode.S_OK;
                  if (!bSuccess7)
                     result = EnumResultCode.E_FAIL;
                  break;
               case EtcpRequestCode.IsaSaveResourceCode:
                  bool bSaveSuccess = ExecuteSaveResourceCode(theRequest) == EnumResultCode.S_OK;
                  if (!bSaveSuccess)
                     result = EnumResultCode.E_FAIL;
                  break;
               case EtcpRequestCode.IsaStartResource:
                  bool bSuccess8 = ExecuteStartResource(theRequest) == EnumResultCode.S_OK;
                  if (!bSuccess8)
                     result = EnumResultCode.E_FAIL;
                  break;
					case EtcpRequestCode.IsaStopResource:
						bool bSuccessStop = ExecuteStopResource(theRequest) == EnumResultCode.S_OK;
						if (!bSuccessStop)
							result = EnumResultCode.E_FAIL;
						break;
					// Types with no case are logged with their item id and fail.
					default:
						Form1.OPCLog.Error("isaComRsiThread: This Request is unknown:" + theRequest.AddressSpaceElement.ItemId + "  Type="
							+ theRequest.TransactionType);
						result = EnumResultCode.E_FAIL;
						break;
				}
			}
			finally
			{
				// Unlike ExecuteIsaRequest, the duration is kept for any communication element,
				// even when the handler failed or the type was unknown.
				if (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).CommElement)
					messageDurationTime.EndCommUsage();
				else
					messageDurationTime.AbortLastCommUsage();
			}
			opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return (result);
		}

		/// <summary>
		/// execute the batched Isa read requests for one resource
		/// outputs:
		/// <paramref name="theResource"/> the ISa resource number where the Read packet should be send
		/// <paramref name="variableCountInPacket"/> the number of variables in this new packet
		/// <paramref name="stillReadRequestToDo"/> true when we still have variables to process after the execution of this method
		/// </summary>
		private Boolean ExecuteReadRequest(ushort theResource, ref int variableCountInPacket, ref bool stillReadRequestToDo)
		{
			// Stays false unless the packet fills up. A normal send of a partial packet also
			// returns false, so the return value tells whether the size or entry limit was
			// reached.
			bool success = false;
			stillReadRequestToDo = false;
			// theResource needs entries in both the version and queue tables, and its queue must
			// hold at least one request, because the head is read right away.
			bool versionMatch = (bool)resourcesHasMatchedVersion[theResource];
         ReadRequestList readRequestList = (ReadRequestList)resourcesReadRequestQueue[theResource];
			ReadWriteRequest currentReq = readRequestList[0];
			// State and channel are looked up with the head request's resource number, and the
			// merge stops at the first queued request for a different resource.
			ushort currentResource = currentReq.ResourceNumber;
			ushort resourceNb = (ushort)currentResource;
			uint firstVAForThisRequest = 0;
			firstVAForThisRequest = currentReq.VA;
         IsaCommunicationState currentResState = (IsaCommunicationState)resourcesCommState[resourceNb];
			ushort rsiChannel = (ushort) resourcesRsiChannel[resourceNb]; 

         variableCountInPacket = 0;
			// On a version mismatch, consecutive head requests for this resource are dropped. Any
			// cached copy is set to OUT_OF_SERVICE with the current time, and nothing is sent.
			if (!versionMatch)
			{   //Remove the concerned request from the list
				// First update the Cache content to the error quality
           string key;
				do
				{
					key = GetDualKey(currentReq.ResourceNumber, currentReq.VA);
					if (readAnswerCache.IsInCacheRVA(key))
					{   ReadWriteRequest cacheValue = (ReadWriteRequest) readAnswerCache[key];
						cacheValue.Quality = EnumQuality.OUT_OF_SERVICE;
						cacheValue.Timestamp = DateTime.UtcNow;
						readAnswerCache[key] = cacheValue;
					}
					readRequestList.RemoveAt(0);
               if (readRequestList.Count > 0) 
					{
						currentReq = readRequestList[0];
						currentResource = currentReq.ResourceNumber;
					} 
               else 
					{
						currentReq = null;
						currentResource = 0;
					}
				}
				while (currentReq != null && currentResource == resourceNb);
				return success;
			}
			// A resource that is not running has its consecutive head requests dropped without
			// touching the cache.
			if (currentResState != IsaCommunicationState.IsaComState_RES_RUNNING)
			{   //Remove the concerned request from the list
				do
				{
					readRequestList.RemoveAt(0);
               if (readRequestList.Count > 0) 
					{
						currentReq = readRequestList[0];
						currentResource = currentReq.ResourceNumber;
					} 
               else 
					{
						currentReq = null;
						currentResource = 0;
					}
				}
				while (currentReq != null && currentResource == resourceNb);
				return success;
			}
			// Base packet length is 2 plus the network header and footer; each merged VA then adds
			// its entry size.
			uint currentMessageLenth = 2;
			currentMessageLenth += GetNetworkHeaderSize();
			currentMessageLenth += GetNetworkFooterSize();
			bool copyNextRequestToNewMessage = true;
			bool excludeRequestToActiveResources = false;
			bool requestFullMessage = false;
			int loopCounter = 0;
			uint neededMessageSize;
			Hashtable pivotTable = new Hashtable();
			ushort globalEntryCount = 0; // entry in total in this packet e.g. regroup varliables may add multiple entries per request

			//MERGE LOOP
			while (copyNextRequestToNewMessage && readRequestList.Count >= 1)
			{
				while (currentReq != null && currentResource == resourceNb && readRequestList.Count > 0)
				{
					currentReq = (ReadWriteRequest)readRequestList[0];
					if (currentReq.ResourceNumber != resourceNb)
					{
						currentResource = currentReq.ResourceNumber;
						break;
					}
					currentResource = currentReq.ResourceNumber; 
					// The active-elements marker stops merging and stays at the head of the queue
					// for separate handling.
					if (currentReq.VA == 0xFAFAFAFA)
					{ // Request to ACTIVE elements
						excludeRequestToActiveResources = true;
						break;
					}
					// Each entry costs 9 bytes plus its value size, with a minimum of 4. A 2-byte
					// value takes 9 + 4 = 13 bytes, and an 8-byte value takes 17.
					uint neededMsgSize = 9;
					uint valCallSize = currentReq.Size;
					if (valCallSize  < 4) 
						valCallSize  = 4; /* minimum for read */
					neededMsgSize += valCallSize ; /* In future if the target is LE, we have to multiply by 2,4 or 8 */
					neededMessageSize = currentMessageLenth + neededMsgSize;
					// The packet is closed when this entry would push it past
					// clientToServerMaxSize or when 0xFFFE entries are reached. The rejected
					// request stays queued for the next packet.
					if (neededMessageSize > clientToServerMaxSize || globalEntryCount >= (ushort)(0xFFFE)) // 0xFFFF, 65535 reserved for ACTIVE
					{//This is the case where we need to finish this packet
						requestFullMessage = true;
						break;
					}
					// The entry count includes duplicates, but packet size grows only once per
					// distinct VA.
					globalEntryCount++;
					ReadWriteRequest copiedRequest = new ReadWriteRequest(currentReq.Type, currentReq.ResourceNumber);
					copiedRequest.VA = currentReq.VA;
					copiedRequest.Size = valCallSize;
					copiedRequest.ResourceNumber = currentReq.ResourceNumber;
					// The table is keyed by VA. A second request for the same VA is removed from
					// the queue without its own entry, and its answer reaches clients through the
					// shared cache key.
					if (!pivotTable.Contains(copiedRequest.VA))
					{ // 2 requests to the same VA should not add to message size
						pivotTable.Add(copiedRequest.VA, copiedRequest);
						currentMessageLenth = (uint)(currentMessageLenth + neededMsgSize);
					} 
               // hope we are OK for unicity, we are checking that we do not count 2 time the same element twice in the packet size
               if (globalEntryCount == 1)
               {
					   firstVAForThisRequest = currentReq.VA;
               }
					readRequestList.RemoveAt(0);
				}
				// Example: three reads drain the queue on the first pass with no stop reason, so
				// the code sleeps 30 ms. If nothing new arrived, the empty queue ends the loop
				// with success still false.
				if (requestFullMessage)
				{
					if (readRequestList.Count >= 1)
						stillReadRequestToDo = true;
					success = true;
					copyNextRequestToNewMessage = false;
				}
				else if (currentResource != resourceNb)
				{
					copyNextRequestToNewMessage = false; // change resource
				}
				else if (excludeRequestToActiveResources)
				{
					copyNextRequestToNewMessage = false;
				}
				else if (loopCounter >= 1)
				{ // 2 loops are enough 
					if (readRequestList.Count >= 1)
						stillReadRequestToDo = true;
					copyNextRequestToNewMessage = false;
				}
				else
				{ // wait for some time, maybe some more readRequest will arrive
					System.Threading.Thread.Sleep(30);
				}
				loopCounter++;
			}
			//EXCHANGE LOOP
			messageDurationTime.BeginCommUsage();
			try
			{
				// Reports distinct VAs sent. readVariableCount below adds every merged entry,
				// duplicates included.
				variableCountInPacket = pivotTable.Count;
				// On failure, the return check is logged by name when it is a defined enum value,
				// otherwise as a raw byte. ISA_RC_BADKERSTATE marks the resource as loading, and
				// any other failure sets the resource's comm-error flag.
				if (!myReadRequest.SendRequest(myRsiStream, netRd, pivotTable, resourceNb, rsiChannel))
				{
					if (Enum.IsDefined(typeof(IsaReturnedCheck), myReadRequest.RetCheck))
						Form1.OPCLog.Error("IsaComRsiThread : READ ERROR (no exception) with the target, R:" + resourceNb + " VA:" + firstVAForThisRequest
							+ ", RC: " + myReadRequest.RetCheck);
					else
						Form1.OPCLog.Error("IsaComRsiThread : READ ERROR (no exception) with the target, R:" + resourceNb + " VA:" 
                     + firstVAForThisRequest + ", UNKNOWN RC = "+ (byte)myReadRequest.RetCheck);
					if (myReadRequest.RetCheck == IsaReturnedCheck.ISA_RC_BADKERSTATE)
					{
						resourcesState[resourceNb] = IsaResourceState.IsaResStateLoading;
					}
					else
					{
						resourcesCommError[resourceNb] = true;
					} 
				}
				// Request and variable counters are incremented whether or not the send succeeded.
				readRequestCount++;
				readVariableCount += globalEntryCount;
				return success;
			}
			finally
			{
				messageDurationTime.EndCommUsage();
				// Runs after every send attempt and copies each sent entry's value and quality
				// into its cache slot, if present. A slot flagged ValueManuallyUpdated keeps its
				// value for this one read, and the flag is cleared.
				System.Collections.ICollection req = pivotTable.Values;
				foreach (ReadWriteRequest reqDontUseAsKey in req)
				{
					string key = GetDualKey(reqDontUseAsKey.ResourceNumber, reqDontUseAsKey.VA);
					if (readAnswerCache.IsInCacheRVA(key))
					{
						ReadWriteRequest cacheValue = readAnswerCache[key];
						if (cacheValue.ValueManuallyUpdated)
						{
							cacheValue.ValueManuallyUpdated = false;
							readAnswerCache[key] = cacheValue;
						}
						else
						{
							cacheValue.Value = reqDontUseAsKey.Value;
							cacheValue.Quality = reqDontUseAsKey.Quality;
							readAnswerCache[key] = cacheValue;
						}
					}
				}
			}
		}
		#endregion "read mode"
	}
}
