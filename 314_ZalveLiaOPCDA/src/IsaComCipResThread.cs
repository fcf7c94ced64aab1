/*
 * Runs one communication thread per controller resource and drains two shared queues. The read
 * queue holds variable addresses, which are packed into batched read requests whose answers
 * refresh ReadAnswerCache. The command queue holds OPC requests, which ExecuteIsaRequest sends to
 * write, lock, debug, download, upload and resource-state handlers. Run connects through
 * IDeviceConnect and opens a dialog with ConnectToLogicalModule. Each pass of its loop then
 * handles one command (or one batch of consecutive writes) and one read batch, and calls
 * HalfMinuteUpdate about every 29 seconds to poll resource state and CRC. Handlers complete their
 * request and leave ExecuteIsaRequest to dequeue it, except writes, which dequeue themselves;
 * disconnects, stops or an IP change end the loop, and the finally block resets state before the
 * next attempt.
 */
using System;
using System.IO;
using System.Net.Sockets;
using Softing.OPCToolbox;
using ZalveLia.Opc.Api;
using EvvoLor;
using log4net;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Linq;

namespace ZalveLia.OPC.DA {

    /// <summary>
    /// Gets its queues, caches, counters, host data and network stream from IsaComResThread and
    /// overrides the connection hooks. The socket-oriented overrides at the end all throw
    /// NotSupportedException, so every exchange goes through IDeviceConnect and the
    /// MyNetStream/netRd pair handed to each request object.
    /// </summary>
    internal class IsaComCipResThread : IsaComResThread {
        /// <summary>
        /// Lower bound of the hysteresis on isOtherRequestQueueTooBig in Run. The flag is set once
        /// the command queue grows past MAX_FOR_QUEUE_TOO_BIG (1000) and is cleared only when the
        /// queue falls below this value (500). A queue that hovers around 1000 therefore logs the
        /// capacity error once, not on every pass.
        /// </summary>
        private const int HYSTERESIS_FOR_QUEUE_TOO_BIG = 500;
        /// <summary>
        /// Besides the queue limit, Run's finally block passes this value to Thread.Sleep, so
        /// reconnect attempts are spaced 1000 milliseconds apart.
        /// </summary>
        private const int MAX_FOR_QUEUE_TOO_BIG = 1000;
        /// <summary>
        /// System address written with a one-byte value by PutResourceToFrozenMode (0) and
        /// PutResourceToRealTimeMode (3). The resource mode is switched through an ordinary write
        /// request.
        /// </summary>
        private const uint ISA_SYSVA_RESMODE = 292;
        /// <summary>
        /// Sentinel VA placed in the read queue to request a lock-list refresh instead of a read.
        /// Run handles it with RefreshLockFlag. ExecuteReadRequest stops packing when it meets one,
        /// so the refresh happens in queue order relative to the reads around it.
        /// </summary>
        private const uint LOCK_LIST_REQUEST_VA = 0xFAFAFAFA;

        /// <summary>
        /// Replaced on every connection attempt by ConnectToCommunicationChannel.
        /// ConnectToLogicalModule passes its DialogVersion to the start-dialog request.
        /// </summary>
        private CipConnectAnswerFrame myRxConnect;
        private CipCommonHeader _myRxHeader;
        /// <summary>
        /// Last known resource state. The constructor and every disconnect set it to NotRunning,
        /// and a successful start dialog sets it to Started. HalfMinuteUpdate and the start, stop,
        /// restore and running-state handlers refresh it from the target. Reads need Started;
        /// writes and most commands refuse to contact the target while it is NotRunning.
        /// </summary>
        private IsaResourceState resourceState;
        /// <summary>
        /// Reader passed with MyNetStream to every request object; CloseConnection closes it and
        /// sets it to null.
        /// </summary>
        private BinaryReader netRd;
        private CipGenericAnswerBody myRxGeneric;
        /// <summary>
        /// Built in ConnectToLogicalModule with the negotiated server-to-client size.
        /// RefreshLockFlag uses it to page through the target's lock list.
        /// </summary>
        private CipLockGetList myGetLockList;
        /// <summary>
        /// Backing fields for the lazy MyReadRequest and MyWriteRequest properties. CloseConnection
        /// disposes them and sets them to null, so each connection builds new objects with the
        /// current notificationID.
        /// </summary>
        private CipReadRequest _myReadRequest;
        private CipWriteRequest _myWriteRequest;
        /// <summary>
        /// Holds the outcome of the most recent ExecuteCustomCommand. The three GetCustomCommand
        /// handlers read ServerState, ReturnCode and ReturnCodeString from it, so they report
        /// whatever the latest custom command produced.
        /// </summary>
        private readonly CipCustomCommand lastCustomCommandResults;
        /// <summary>
        /// Result stored by ExecuteSetToGetPouInfoByNumber and read back by
        /// ExecuteGetPouInfoByNumber; null until the first set request.
        /// </summary>
        private ReturnedValue<string> pouInfoReturnedValue;
        /// <summary>
        /// Text built by ExecuteSetToGetBreakpointList and returned unchanged by
        /// ExecuteGetBreakpointList. A get therefore returns the list from the latest set request,
        /// or an empty string before any.
        /// </summary>
        private string breakpointList = "";

        #region Properties
        /// <summary>
        /// Created on first use after each connection, because CloseConnection sets the backing
        /// field back to null.
        /// </summary>
        private CipReadRequest MyReadRequest {
            get {
                if (_myReadRequest == null) {
                    _myReadRequest = new CipReadRequest(notificationID);
                }
                return _myReadRequest;
            }
        }

        /// <summary>
        /// Same lazy pattern as MyReadRequest: the write request object is rebuilt on the first
        /// write after each reconnect.
        /// </summary>
        private CipWriteRequest MyWriteRequest {
            get {
                if (_myWriteRequest == null) {
                    _myWriteRequest = new CipWriteRequest(notificationID);
                }
                return _myWriteRequest;
            }
        }

        /// <summary>
        /// Win32 INI reader used to parse the modification link report. It returns the number of
        /// characters copied into retVal, so 0 means the key was missing or empty and the caller
        /// keeps its defaults.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        #endregion
        #region Execute functions
        /// <summary>
        /// Dispatches the request at the head of opcRequestVarList to its handler by
        /// IsaTransactionType. Writes are completed and dequeued inside ExecuteWriteRequest,
        /// possibly together with the writes that follow them. Every other type takes its Result
        /// from the handler (S_OK for handlers that return nothing) and is completed and removed
        /// from index 0 here. Handlers other than the write path must therefore never dequeue their
        /// own request.
        /// </summary>
        private void ExecuteIsaRequest(IsaRequest theRequest) {
            // Stays S_OK for the void handlers, including the statistics requests and the
            // unknown-type default branch.
            Softing.OPCToolbox.EnumResultCode resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;

            switch (theRequest.IsaTransactionType) {
                case EtcpRequestCode.IsaWrite: {
                        ExecuteWriteRequest();
                        break;
                    }

                case EtcpRequestCode.IsaChangeLock: {
                        resultCode = ExecuteChangeLockRequest(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetResourceRunningState: {
                        ExecuteGetResourceRunningState(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaIsResourceCrcMismatch: {
                        ExecuteIsResourceCrcMismatch(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetResourceCapabilities: {
                        ExecuteGetResourceCapabilities(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetResourceInfo: {
                        ExecuteGetResourceInfo(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetRunningCrc: {
                        ExecuteGetRunningCrc(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetRunningDate: {
                        ExecuteGetRunningDate(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetRunningVersion: {
                        ExecuteGetRunningVersion(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetPouInfo: {
                        resultCode = ExecuteGetPouInfo(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaSetToGetPouInfoByNumber: {
                        resultCode = ExecuteSetToGetPouInfoByNumber(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetPouInfoByNumber: {
                        resultCode = ExecuteGetPouInfoByNumber(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaHotRestartFreeze: {
                        resultCode = ExecuteHotRestartFreeze(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaHotRestartRestore: {
                        resultCode = ExecuteHotRestartRestore(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaCustomCommand: {
                        resultCode = ExecuteCustomCommand(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetCustomCommandServerState: {
                        resultCode = ExecuteGetCustomCommandServerState(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetCustomCommandReturnCode: {
                        resultCode = ExecuteGetCustomCommandReturnCode(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetCustomCommandReturnCodeString: {
                        resultCode = ExecuteGetCustomCommandReturnCodeString(theRequest);
                        break;
                    }

                // Project download and download-and-save share one handler; saveAfterDownload only
                // decides whether the link message keeps its save options.
                case EtcpRequestCode.IsaDownloadProject: {
                        resultCode = ExecuteDownloadProject(theRequest, saveAfterDownload: false);
                        break;
                    }

                case EtcpRequestCode.IsaDownloadProjectAndSave: {
                        resultCode = ExecuteDownloadProject(theRequest, saveAfterDownload: true);
                        break;
                    }

                // The same save flag applies to modifications, where it reaches the accept message
                // instead of the link.
                case EtcpRequestCode.IsaDownloadModification: {
                        resultCode = ExecuteDownloadModification(theRequest, saveAfterDownload: false);
                        break;
                    }

                case EtcpRequestCode.IsaDownloadModificationAndSave: {
                        resultCode = ExecuteDownloadModification(theRequest, saveAfterDownload: true);
                        break;
                    }

                case EtcpRequestCode.IsaDownloadModificationForAgreement: {
                        resultCode = ExecuteDownloadModificationForAgreement(theRequest);
                        break;
                    }

                // Accepting a modification left pending by the for-agreement download; the save
                // flag again controls the accept message's SaveOptions.
                case EtcpRequestCode.IsaDownloadedModificationAccept: {
                        resultCode = ExecuteDownloadedModificationAccept(theRequest, saveAfterDownload: false);
                        break;
                    }

                case EtcpRequestCode.IsaDownloadedModificationAcceptAndSave: {
                        resultCode = ExecuteDownloadedModificationAccept(theRequest, saveAfterDownload: true);
                        break;
                    }

                case EtcpRequestCode.IsaDownloadSymbolTable: {
                        resultCode = ExecuteDownloadSymbolTable(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaUploadFiles: {
                        resultCode = ExecuteUploadFiles(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaSetToGetResourceBreakList: {
                        resultCode = ExecuteSetToGetBreakpointList(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaLoadSymbols: {
                        resultCode = ExecuteLoadSymbols(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetResourceBreakList: {
                        resultCode = ExecuteGetBreakpointList(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaSetCycleTime: {
                        resultCode = ExecuteSetCycleTime(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaGetResourceCallStack: {
                        resultCode = ExecuteGetCallStack(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaSetBreakpoint: {
                        resultCode = ExecuteSetBreakpoint(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaRemoveBreakpoint:
                case EtcpRequestCode.IsaRemoveAllBreakpoint: {
                        resultCode = ExecuteRemoveBreakpoint(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaStepCommand: {
                        resultCode = ExecuteStepCommand(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaRestoreResource: {
                        resultCode = ExecuteRestoreResource(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaSaveResourceCode: {
                        resultCode = ExecuteSaveResourceCode(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaStartResource: {
                        resultCode = ExecuteStartResource(theRequest);
                        break;
                    }

                case EtcpRequestCode.IsaStopResource: {
                        resultCode = ExecuteStopResource(theRequest);
                        break;
                    }

                // All statistics requests are answered locally from messageDurationTime or the
                // queue length and never reach the target.
                case EtcpRequestCode.IsaCommAverageTime:
                case EtcpRequestCode.IsaCommMaxTime:
                case EtcpRequestCode.IsaCommNumber:
                case EtcpRequestCode.IsaScheduledOthersRequestsPending:
                case EtcpRequestCode.IsaCommMinTime: {
                        ExecuteStatisticRequest(theRequest);
                        break;
                    }

                // An unknown type is only logged. It is still completed with S_OK and removed
                // below, so the queue keeps moving.
                default: {
                        Form1.OPCLog.Error(
                            "IsaComCipResThread: This Request is unknown:" + theRequest.AddressSpaceElement.ItemId + "  Type=" + theRequest.TransactionType);
                        break;
                    }
            }

            // Closes the timing sample started by a communication handler. Elements flagged
            // CommElement end the measurement, others discard it, so locally answered requests do
            // not enter the message duration statistics.
            if (theRequest.AddressSpaceElement.CommElement) {
                messageDurationTime.EndCommUsage();
            }
            else {
                messageDurationTime.AbortLastCommUsage();
            }

            // Writes were already completed and removed in ExecuteWriteRequest. Removing index 0
            // again here would drop an unrelated request.
            if (theRequest.IsaTransactionType != EtcpRequestCode.IsaWrite) {
                theRequest.Result = resultCode;
                theRequest.Complete();
                opcRequestVarList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Packs as many queued read addresses as fit in one target packet, sends it, and copies
        /// each answer into ReadAnswerCache. It returns true only when packing stopped because the
        /// packet was full, which tells Run to send follow-up reads at once. variableCountInPacket
        /// receives the number of distinct VAs sent. stillReadRequestToDo is set when reads remain
        /// queued after a full packet or after the second packing pass.
        /// </summary>
        private bool ExecuteReadRequest(ref int variableCountInPacket, ref bool stillReadRequestToDo) {
            // Keyed by VA, so a VA queued twice is sent once. The duplicate is still removed from
            // the queue and counted in packetSize.
            var packetReadVariableList = new Hashtable();
            uint firstVA = 0;
            var requestedVariableCountIsOk = false;

            stillReadRequestToDo = false;
            variableCountInPacket = 0;

            // Without a connected, version-matched, started resource nothing is sent. Queued reads
            // are dropped up to any lock marker, and their cache entries are marked out of service
            // so OPC clients see the loss instead of old good values.
            if (!TargetRunning || (!targetHasMatchedVersion) || (resourceState != IsaResourceState.IsaResStateStarted)) {
                var lockWasTaken = false;
                var temp = opcReadRequestVarList.AcquireLock();
                try {
                    Monitor.Enter(temp, ref lockWasTaken);
                    while (opcReadRequestVarList.Count > 0) {
                        var requestToAnswer = opcReadRequestVarList[0];

                        if (requestToAnswer.VA == LOCK_LIST_REQUEST_VA) {
                            //we leave it for updating the individual read request later
                            break;
                        }

                        if (ReadAnswerCache.IsInCacheVA(requestToAnswer.VA)) {
                            var res = ReadAnswerCache[requestToAnswer.VA];
                            res.Quality = EnumQuality.QUALITY_OUT_OF_SERVICE;
                            ReadAnswerCache[requestToAnswer.VA] = res;
                        }
                        // Dropping the request loses nothing, because clients are answered from
                        // the cache entry, not from the read request.
                        opcReadRequestVarList.RemoveAt(0);
                    }
                }
                finally {
                    if (lockWasTaken) Monitor.Exit(temp);
                }

                return false;
            }

            int packetSize;
            uint requestBlockSize;
            bool requestCountOk;

            packetSize = 0;
            // Fixed packet overhead of 8 + 2 bytes plus the sequence byte, so an empty packet
            // already counts 11 bytes.
            requestBlockSize = 8;
            requestBlockSize += 2;
            requestBlockSize++; //1 byte for the sequence number at the end

            requestCountOk = true;

            var iLoop = 0;
            var exitForLockRequest = false;
            var variablePackedSizeTooBig = false;
            // Runs at most two packing passes. The first drains the queue; if the packet is
            // neither full nor stopped by a lock marker, it sleeps 30 ms so more reads can join.
            // The second pass always ends packing, reporting anything still queued through
            // stillReadRequestToDo.
            while (requestCountOk && opcReadRequestVarList.Count >= 1) {
                var lockWasTaken = false;
                var temp = opcReadRequestVarList.AcquireLock();
                try {
                    Monitor.Enter(temp, ref lockWasTaken);
                    while (opcReadRequestVarList.Count >= 1) {
                        var readRequest = opcReadRequestVarList[0];

                        if (readRequest.VA == LOCK_LIST_REQUEST_VA) {
                            exitForLockRequest = true;
                            break;
                        }

                        // Values narrower than 4 bytes are still given 4 bytes, both in the size
                        // budget and in the Size sent for the variable.
                        uint sizeToAdd = readRequest.Size;
                        if (sizeToAdd < 4) {
                            sizeToAdd = 4;
                        }

                        uint requestPartialBlockSize = requestBlockSize + sizeToAdd;

                        // Budget check against the negotiated client-to-server size minus 13, or
                        // the cap of 65534 items. Example with clientToServerMaxSize 1000 and
                        // 4-byte values: the limit is 987. After n variables the block is 11 +
                        // 13n, so the 76th candidate gives 986 + 4 = 990 > 987 and the packet
                        // holds 75 variables.
                        if (requestPartialBlockSize > (clientToServerMaxSize - 13) || packetSize >= 65534) {
                            variablePackedSizeTooBig = true;
                            break;
                        }
                        //in packet we have variable to read
                        packetSize++;

                        var myVariable = new ReadWriteRequest(readRequest.Type);
                        myVariable.VA = readRequest.VA;
                        myVariable.Size = sizeToAdd;
                        if (!packetReadVariableList.Contains(myVariable.VA)) {
                            Form1.OPCLog.Debug("IsaComCipResThread: Reading VA :" + myVariable.VA);
                            packetReadVariableList.Add(myVariable.VA, myVariable);
                        }

                        // firstVA is kept only so the error log can name the first address of a
                        // failed packet.
                        if (packetSize == 1) {
                            firstVA = readRequest.VA;
                        }

                        // Each accepted variable adds 9 bytes on top of its rounded-up size;
                        // GetVariableBlockSize uses the same 9-byte figure for writes.
                        requestBlockSize += 9;
                        requestBlockSize += sizeToAdd;
                        opcReadRequestVarList.RemoveAt(0);
                    }
                }
                finally {
                    if (lockWasTaken) Monitor.Exit(temp);
                }

                // A full packet makes the method return true. stillReadRequestToDo tells Run
                // whether reads were left behind for the follow-up requests.
                if (variablePackedSizeTooBig) {
                    if (opcReadRequestVarList.Count >= 1) {
                        stillReadRequestToDo = true;
                    }
                    requestedVariableCountIsOk = true;
                    requestCountOk = false;
                }
                else if (exitForLockRequest) {
                    requestCountOk = false;
                }
                else if (iLoop >= 1) {
                    if (opcReadRequestVarList.Count >= 1) {
                        stillReadRequestToDo = true;
                    }
                    requestCountOk = false;
                }
                else {
                    // The first pass emptied the queue, so the thread waits briefly to batch reads
                    // that arrive next into the same packet.
                    Thread.Sleep(30); //30 because there would be more request
                }
                iLoop++;
            }

            try {
                // Timing sample for the statistics requests, always closed in the finally block
                // even when the send throws.
                messageDurationTime.BeginCommUsage();

                variableCountInPacket = packetReadVariableList.Count;

                // A failed read is logged and marks the resource NotRunning. That ends Run's inner
                // loop and forces a reconnect once both queues have been answered.
                if (!(MyReadRequest.SendRequest(MyNetStream, netRd, packetReadVariableList))) {
                    // The return code is printed by name only when it is a defined
                    // IsaReturnedCheck value, otherwise as its raw byte.
                    if (Enum.IsDefined(typeof(IsaReturnedCheck), MyReadRequest.RetCheck)) {
                        Form1.OPCLog.Error("IsaComCipResThread thread : READ ERROR (no exception) with the target: IP:" + hostName + " Res:" + resourceNumber +
                                   " VA:" + firstVA + ", RC: " + MyReadRequest.RetCheck);
                    }
                    else {
                        Form1.OPCLog.Error("IsaComCipResThread thread : READ ERROR (no exception) with the target: IP:" + hostName + " Res:" + resourceNumber +
                                  " VA:" + firstVA + ", UNKNOWN RC = " + (byte)MyReadRequest.RetCheck);
                    }
                    resourceState = IsaResourceState.IsaResStateNotRunning;
                }
                // readVariableCount counts every dequeued item, duplicate VAs included, while
                // variableCountInPacket counts distinct ones.
                readRequestCount++;
                readVariableCount += (uint)packetSize;
                return requestedVariableCountIsOk;
            }
            catch (Exception exc) {
                exc.GetHashCode();
                throw;
            }
            finally {
                // Runs after success, failure and exceptions alike. Every VA that is already
                // cached takes the value and quality its packet entry holds after SendRequest,
                // with a new UTC timestamp. VAs not in the cache are skipped.
                messageDurationTime.EndCommUsage();

                var valueList = packetReadVariableList.Values;
                foreach (ReadWriteRequest result in valueList) {
                    if (ReadAnswerCache.IsInCacheVA(result.VA)) {
                        Form1.OPCLog.Debug("IsaComCipResThread: Updating cache at VA :" + result.VA);
                        var theRes = ReadAnswerCache[result.VA];
                        theRes.Value = result.Value;
                        theRes.Quality = result.Quality;
                        theRes.Timestamp = DateTime.UtcNow;
                        ReadAnswerCache[result.VA] = theRes;
                    }
                }
            }
        }

        /// <summary>
        /// Gate used by most handlers. When the connection is down or the resource is NotRunning,
        /// it answers the OPC request at once with the cached value marked out of service and
        /// returns false, so the caller skips the target. It does not test targetHasMatchedVersion;
        /// handlers that need that check it first.
        /// </summary>
        private bool IsReadyToExecute(IsaRequest theRequest) {
            var result = true;
            if ((!TargetRunning) || (resourceState == IsaResourceState.IsaResStateNotRunning)) {
                var tmpValue = GetValueFromCache(theRequest);
                tmpValue.Quality = EnumQuality.QUALITY_OUT_OF_SERVICE;
                GiveAnAnswerToOpcServer(theRequest, tmpValue);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Sends the write at the head of the command queue together with every directly following
        /// write that fits in one packet. It then completes and dequeues all of them and mirrors
        /// the written values into ReadAnswerCache. A value that cannot be converted to its
        /// variable type keeps the whole batch from being sent and fails every request in it with
        /// E_BADCONFIG.
        /// </summary>
        private void ExecuteWriteRequest() {
            var theRequest = opcRequestVarList[0];

            // Not connected, not version-matched or NotRunning: answer from the cache as out of
            // service, fail with E_FAIL, and dequeue only this one request.
            if ((!TargetRunning) || (!targetHasMatchedVersion) || (resourceState == IsaResourceState.IsaResStateNotRunning)) {
                var tmpValue = GetValueFromCache(theRequest);
                tmpValue.Quality = EnumQuality.QUALITY_OUT_OF_SERVICE;
                GiveAnAnswerToOpcServer(theRequest, tmpValue);
                theRequest.Result = EnumResultCode.E_FAIL;
                theRequest.Complete();
                opcRequestVarList.RemoveAt(0);
                return;
            }

            ReadWriteRequest singleWriteRequest = null;
            var packetWriteVariableList = new Hashtable();

            // A bit-field element is written as its whole containing variable, so the request uses
            // the container type and EnterValueToWriteInRequest merges the single bit into it.
            if (theRequest.AddressSpaceElement.isBitField) {
                singleWriteRequest = new ReadWriteRequest(theRequest.AddressSpaceElement.ElementOriginalType);
            }
            else {
                singleWriteRequest = new ReadWriteRequest(theRequest.AddressSpaceElement.IsaVarIXLSimpleType);
            }

            singleWriteRequest.VA = theRequest.AddressSpaceElement.IsaVarVa;
            singleWriteRequest.Size = theRequest.AddressSpaceElement.IsaVarSize;
            bool allErrorsForWrite = EnterValueToWriteInRequest(theRequest, singleWriteRequest, packetWriteVariableList);
            if (!packetWriteVariableList.Contains(singleWriteRequest.VA)) {
                packetWriteVariableList.Add(singleWriteRequest.VA, singleWriteRequest);
            }

            // Number of queue entries in the batch, duplicates included. The completion loop
            // dequeues exactly this many entries from the head.
            var packetSizeInRequest = (UInt16)1;

            // Same 11-byte base as the read packet, plus the first write's block size from
            // GetVariableBlockSize.
            uint maxRequestBlockSize = 8;
            maxRequestBlockSize += 2;
            maxRequestBlockSize += 1; //1 byte for the sequence number at the end
            maxRequestBlockSize += GetVariableBlockSize(theRequest);

            // Extends the batch while the next queued request is also a write and the packet stays
            // within clientToServerMaxSize. Example with 4-byte DINT writes (13 bytes each) and a
            // limit of 1000: the base is 24 and each further DINT adds 13. Since 24 + 13k must
            // stay at or below 1000, 75 more writes fit, 76 in all.
            while (opcRequestVarList.Count > packetSizeInRequest) {
                theRequest = opcRequestVarList[packetSizeInRequest];
                // Stops at the first non-write, so a command queued between writes is not
                // overtaken.
                if (theRequest.IsaTransactionType != EtcpRequestCode.IsaWrite) {
                    break;
                }
                uint sizeToAdd = GetVariableBlockSize(theRequest);
                uint requestSize = maxRequestBlockSize + sizeToAdd;
                if (requestSize > clientToServerMaxSize || packetSizeInRequest >= 65534) {
                    break;
                }
                packetSizeInRequest++;
                if (theRequest.AddressSpaceElement.isBitField) {
                    singleWriteRequest = new ReadWriteRequest(theRequest.AddressSpaceElement.ElementOriginalType);
                }
                else {
                    singleWriteRequest = new ReadWriteRequest(theRequest.AddressSpaceElement.IsaVarIXLSimpleType);
                }
                singleWriteRequest.VA = theRequest.AddressSpaceElement.IsaVarVa;
                singleWriteRequest.Size = theRequest.AddressSpaceElement.IsaVarSize;
                // The |= means one failed conversion anywhere in the batch marks the whole batch
                // as failed.
                allErrorsForWrite |= EnterValueToWriteInRequest(theRequest, singleWriteRequest, packetWriteVariableList);
                // A second write to the same VA replaces the earlier entry, so the later value
                // wins and the packet does not grow. A bit write reads the earlier entry's value
                // first, so two bit writes to one word in the same batch combine.
                if (!packetWriteVariableList.Contains(singleWriteRequest.VA)) {
                    packetWriteVariableList.Add(singleWriteRequest.VA, singleWriteRequest);
                    maxRequestBlockSize += sizeToAdd;
                }
                else {
                    packetWriteVariableList[singleWriteRequest.VA] = singleWriteRequest;
                }
            }

            var writeFailed = false;
            if (!allErrorsForWrite) {

                var writeToDisk = false;
                // Capability mask 4 selects the writeToDisk option of the write request; the same
                // test appears in ExecuteSetCycleTime and the resource-mode helpers.
                if ((resCapabilities & 4) != 0) {
                    writeToDisk = true;
                }

                Form1.OPCLog.Debug("IsaComCipResThread: WRITE count : " + packetWriteVariableList.Count);

                if (!(MyWriteRequest.SendRequest(MyNetStream, netRd, packetWriteVariableList, writeToDisk))) {
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", ExecuteWriteRequest : WRITE ERROR with the target: " + MyWriteRequest.RetCheck);
                    writeFailed = true;
                }
            }

            // Dequeues packetSizeInRequest entries from the head under the queue lock. Each takes
            // its quality from the packet entry for its VA, so duplicates of one VA share the
            // final answer.
            bool lockWasTaken = false;
            var temp = opcRequestVarList.AcquireLock();
            try {
                Monitor.Enter(temp, ref lockWasTaken);

                theRequest.Result = EnumResultCode.S_OK;
                for (int i = 0; i < packetSizeInRequest; i++) {
                    theRequest = opcRequestVarList[0];

                    uint tmpVA = theRequest.AddressSpaceElement.IsaVarVa;
                    var writeAnswer = (ReadWriteRequest)packetWriteVariableList[tmpVA];
                    // Conversion failure: nothing was sent, so every batched request gets
                    // CONFIG_ERROR quality and E_BADCONFIG.
                    if (allErrorsForWrite) {
                        writeAnswer.Quality = EnumQuality.QUALITY_CONFIG_ERROR;
                        Form1.OPCLog.Error($"IsaComCipResThread, IP:{hostName} Res:{resourceNumber}, WRITE BAD_CONFIG_ERROR");
                        theRequest.Result = EnumResultCode.E_BADCONFIG;
                    }
                    // The request keeps the data the client wrote, with the packet quality and a
                    // new timestamp.
                    theRequest.Value = new ValueQT(theRequest.Value.Data, writeAnswer.Quality, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: WRITE updated for item:" + theRequest.AddressSpaceElement.ItemId + " value=" + theRequest.Value.Data + " quality=" + writeAnswer.Quality);

                    // A failed send overrides the result of every request in the batch with
                    // E_FAIL.
                    if (writeFailed) {
                        theRequest.Result = EnumResultCode.E_FAIL;
                    }

                    theRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }
            }
            catch (Exception exc) {
                Form1.OPCLog.Error("IsaComCipResThread: Exception while answering OPC", exc);
                // An exception stops completion of the remaining batched requests. It is logged
                // and a dump is written; the finally block still releases the queue lock.
                OpcCrashDump.CreateMiniDump(ToString() + "1");
            }
            finally {
                if (lockWasTaken) Monitor.Exit(temp);
            }

            // Skipped when a value failed to convert. Locked cache entries keep their value. Other
            // cached entries take the written value with good quality, and VAs not yet cached are
            // inserted with at least 4 bytes so later reads can answer from them.
            if (!allErrorsForWrite) {
                lockWasTaken = false;
                var temp2 = ReadAnswerCache.AcquireLock();
                try {
                    Monitor.Enter(temp2, ref lockWasTaken);

                    var valueList = packetWriteVariableList.Values;
                    foreach (ReadWriteRequest result in valueList) {
                        if (ReadAnswerCache.IsInCacheVA(result.VA)) {
                            ReadWriteRequest theRes = ReadAnswerCache[result.VA];
                            if (!theRes.IsLocked) {
                                theRes.Quality = EnumQuality.QUALITY_GOOD;
                                theRes.Value = result.Value;
                                ReadAnswerCache[result.VA] = theRes;
                            }
                        }
                        else {
                            Form1.OPCLog.Debug("ExecuteWriteRequest: Adding in Read Cache: Write item at VA=" + result.VA);
                            result.Quality = EnumQuality.QUALITY_GOOD;
                            if (result.Size < 4) {
                                result.Size = 4;
                            }
                            ReadAnswerCache.InsertVA(result);
                        }
                    }
                }
                catch (Exception exc) {
                    Form1.OPCLog.Error("IsaComCipResThread: Exception while updating cache", exc);
                }
                finally {
                    if (lockWasTaken) Monitor.Exit(temp2);
                }
            }

            // These counters feed totalVariableCount in Run; duplicates of one VA are counted each
            // time.
            writeRequestCount++;
            writeVariableCount += packetSizeInRequest;
        }

        /// <summary>
        /// Reloads this resource's symbol table after a cache invalidation handshake.
        /// CacheInvalidEvent is raised, and the reload proceeds only if the cache is not in use or
        /// CacheInvalidAckEvent arrives within 5 seconds. After any reload attempt the cache is
        /// reset and readers are released through CacheValidAgainEvent. myResInfo is replaced only
        /// when the loader returned a new descriptor, and the request value is the text NoError or
        /// Error.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteLoadSymbols(IsaRequest theRequest) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            var allowChange = true;

            // An acknowledgement is awaited only when something is using the cache; otherwise the
            // reload starts immediately.
            if (ReadAnswerCache.CacheInUsage) {
                ReadAnswerCache.CacheInvalidEvent.Set();
                if (ReadAnswerCache.CacheInvalidAckEvent.WaitOne(5000, false)) {
                    Log.InfoFine(Form1.OPCLog, $"IsaComResThread: R:{resourceNumber}, Cache invalidation acknowledged");
                }
                else {
                    allowChange = false;
                    Form1.OPCLog.Error($"IsaComResThread: R:{resourceNumber}, Cache invalidation not acknowledged error");
                }
            }

            ResourceDescriptor myNewRes = null;

            if (allowChange) {
                var lockWasTaken = false;
                // The symbol loader is shared with other threads, so the reload runs under its
                // lock.
                var temp = mySymbolLoader.AcquireLock();
                try {
                    Monitor.Enter(temp, ref lockWasTaken);
                    myNewRes = mySymbolLoader.ReloadSymbolTableOfResource(
                        myResInfo.ProjectName, myResInfo.ConfigName, myResInfo.ResName);
                }
                finally {
                    if (lockWasTaken) Monitor.Exit(temp);
                }
                allowChange = (myNewRes != null);

                // Cleared whenever a reload was attempted, successful or not. The events are
                // returned to their idle states before readers are released.
                ReadAnswerCache.ResetCache();

                ReadAnswerCache.CacheInvalidEvent.Reset();
                ReadAnswerCache.CacheInvalidAckEvent.Reset();
                ReadAnswerCache.CacheValidAgainEvent.Set();
            }

            if (allowChange) {
                myResInfo = myNewRes;

                var result = "NoError";
                theRequest.Value = new ValueQT(result, Softing.OPCToolbox.EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                Form1.OPCLog.Info($"IsaComResThread: IP:{hostName} R:{resourceNumber}, Symbols Reloaded successfully");

                theRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
            }
            else {
                var result = "Error";
                theRequest.Value = new ValueQT(result, Softing.OPCToolbox.EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                Form1.OPCLog.Error($"IsaComResThread: IP:{hostName} R:{resourceNumber}, Symbols Reload Error");
                theRequest.Result = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            if (!allowChange) {
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            return resultCode;
        }

        /// <summary>
        /// Locks or unlocks the variable on the target according to the boolean in the request
        /// value. INTERNAL memory uses the enhanced lock messages, which carry the variable size;
        /// other memory uses the I/O lock messages, which take only the VA. Either way the request
        /// value becomes the wanted state, with good or bad quality.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteChangeLockRequest(IsaRequest theRequest) {
            if (!targetHasMatchedVersion) {
                return Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            Softing.OPCToolbox.EnumResultCode resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            if (IsReadyToExecute(theRequest)) {
                // The request data is cast to bool. Any other type throws, which Run's generic
                // catch turns into a failed request and a dropped connection.
                var wantedLockState = (bool)theRequest.Value.Data;
                if (wantedLockState) {
                    if (theRequest.AddressSpaceElement.IsaVarMemory == EnumIsaVarMemory.INTERNAL) {
                        var lockChanger = new CipLock();
                        if (!(lockChanger.SendIoLockEnh(MyNetStream, netRd, theRequest.AddressSpaceElement.IsaVarVa, theRequest.AddressSpaceElement.IsaVarSize, notificationID))) {
                            theRequest.Value = new ValueQT(wantedLockState, Softing.OPCToolbox.EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                            Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                                hostName + " Res:" + resourceNumber + ", LOCK ERROR: " + lockChanger.RetCheck);
                            resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                        }
                        else {
                            theRequest.Value = new ValueQT(wantedLockState, Softing.OPCToolbox.EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                            Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                                hostName + " Res:" + resourceNumber + ", Lock successfully, VA=" + theRequest.AddressSpaceElement.IsaVarVa);
                        }
                    }
                    else {
                        var lockChanger = new CipIoLock();
                        if (!(lockChanger.SendIoLock(MyNetStream, netRd, theRequest.AddressSpaceElement.IsaVarVa, notificationID))) {
                            theRequest.Value = new ValueQT(wantedLockState, Softing.OPCToolbox.EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                            Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                                hostName + " Res:" + resourceNumber + ", LOCK ERROR: " + lockChanger.RetCheck);
                            resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                        }
                        else {
                            theRequest.Value = new ValueQT(wantedLockState, Softing.OPCToolbox.EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                            Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                                hostName + " Res:" + resourceNumber + ", Lock successfully, VA=" + theRequest.AddressSpaceElement.IsaVarVa);
                        }
                    }
                }
                else {
                    if (theRequest.AddressSpaceElement.IsaVarMemory == EnumIsaVarMemory.INTERNAL) {
                        var lockChanger = new CipUnlock();
                        if (!(lockChanger.SendIoUnlockEnh(MyNetStream, netRd, theRequest.AddressSpaceElement.IsaVarVa, theRequest.AddressSpaceElement.IsaVarSize, notificationID))) {
                            theRequest.Value = new ValueQT(wantedLockState, Softing.OPCToolbox.EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                            Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                                hostName + " Res:" + resourceNumber + ", UNLOCK ERROR:" + lockChanger.RetCheck);
                            resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                        }
                        else {
                            theRequest.Value = new ValueQT(wantedLockState, Softing.OPCToolbox.EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                            Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                                hostName + " Res:" + resourceNumber + ", Unlock successfully, VA=" + theRequest.AddressSpaceElement.IsaVarVa);
                        }
                    }
                    else {
                        var lockChanger = new CipIoUnlock();
                        if (!(lockChanger.SendIoUnlock(MyNetStream, netRd, theRequest.AddressSpaceElement.IsaVarVa, notificationID))) {
                            theRequest.Value = new ValueQT(wantedLockState, Softing.OPCToolbox.EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                            Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                                hostName + " Res:" + resourceNumber + ", UNLOCK ERROR: " + lockChanger.RetCheck);
                            resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                        }
                        else {
                            theRequest.Value = new ValueQT(wantedLockState, Softing.OPCToolbox.EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                            Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                                hostName + " Res:" + resourceNumber + ", Unlock successfully, VA=" + theRequest.AddressSpaceElement.IsaVarVa);
                        }
                    }
                }
            }
            else {
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            return resultCode;
        }

        /// <summary>
        /// Answers the statistics requests from messageDurationTime without contacting the target.
        /// The pending-requests value is the command queue length, which still includes this
        /// request.
        /// </summary>
        private void ExecuteStatisticRequest(IsaRequest theRequest) {
            if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCommAverageTime) {
                var average = messageDurationTime.GetAverage();
                theRequest.Value = new ValueQT(average, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                Form1.OPCLog.Debug("IsaComCipResThread: Average Time Request Answered, IP:" + hostName + ", Res:" + resourceNumber);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCommMaxTime) {
                var max = messageDurationTime.GetMaximum();
                theRequest.Value = new ValueQT(max, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                Form1.OPCLog.Debug("IsaComCipResThread: Max Time Request Answered, IP:" + hostName + ", Res:" + resourceNumber);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCommNumber) {
                // The message count is also pushed to the address space through ValueChanged,
                // unlike the other statistics.
                var numberOfMessages = messageDurationTime.LastIntervalEntryCount;
                var item = new ValueQT(numberOfMessages, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                theRequest.Value = item;
                theRequest.AddressSpaceElement.ValueChanged(item);
                Form1.OPCLog.Debug("IsaComCipResThread: COMM Number Request Answered, IP:" + hostName + ", Res:" + resourceNumber);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCommMinTime) {
                var min = messageDurationTime.GetMinimum();
                theRequest.Value = new ValueQT(min, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                Form1.OPCLog.Debug("IsaComCipResThread: Min Time Request Answered, IP:" + hostName + ", Res:" + resourceNumber);
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaScheduledOthersRequestsPending) {
                theRequest.Value = new ValueQT(opcRequestVarList.Count, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                Form1.OPCLog.Debug("IsaComCipResThread: Min Time Request Answered, IP:" + hostName + ", Res:" + resourceNumber);
            }
        }

        /// <summary>
        /// Reports the resource state as a byte. When disconnected or NotRunning it answers
        /// NotRunning with good quality without asking the target. Otherwise it queries the target
        /// and, only on success, stores the answer in resourceState, which can end Run's inner loop
        /// if the target reports NotRunning.
        /// </summary>
        private void ExecuteGetResourceRunningState(IsaRequest theRequest) {
            if ((!TargetRunning) || (resourceState == IsaResourceState.IsaResStateNotRunning)) {
                theRequest.Value = new ValueQT((byte)IsaResourceState.IsaResStateNotRunning, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
            }
            else {
                var resourceStateGetter = new CipResourceGetState();
                if (!(resourceStateGetter.SendResourceGetState(MyNetStream, netRd, notificationID))) {
                    theRequest.Value = new ValueQT((byte)(resourceStateGetter.ResourceState), EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Get resource RUNNING STATE ERROR: " + resourceStateGetter.RetCheck);
                }
                else {
                    theRequest.Value = new ValueQT((byte)(resourceStateGetter.ResourceState), EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                         hostName + " Res:" + resourceNumber + ", Get resource Running State successfully");
                    resourceState = resourceStateGetter.ResourceState;
                }
            }
        }

        /// <summary>
        /// Returns the resourceCrcMismatch flag kept by HalfMinuteUpdate, or the NotRunning byte
        /// when the resource is unreachable, so the value type differs between the two cases.
        /// </summary>
        private void ExecuteIsResourceCrcMismatch(IsaRequest theRequest) {
            if ((!TargetRunning) || (resourceState == IsaResourceState.IsaResStateNotRunning)) {
                theRequest.Value = new ValueQT((byte)IsaResourceState.IsaResStateNotRunning, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
            }
            else {
                theRequest.Value = new ValueQT(resourceCrcMismatch, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                    hostName + " Res:" + resourceNumber + ", Is resource CRC mismatch Request Answered");
            }
        }

        /// <summary>
        /// Returns the capabilities read at connect time by ConnectToLogicalModule; no target call
        /// is made.
        /// </summary>
        private void ExecuteGetResourceCapabilities(IsaRequest theRequest) {
            if (IsReadyToExecute(theRequest)) {
                theRequest.Value = new ValueQT(resCapabilities, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                    hostName + " Res:" + resourceNumber + ", Get Resource Capabilities successfully");

                // Command processing is set back to IDLE once the answer is ready; the download
                // stages test this status to decide whether to continue.
                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }
        }

        /// <summary>
        /// Queries the resource info and flattens it into one readable string. On failure the value
        /// is the text Error with bad quality.
        /// </summary>
        private void ExecuteGetResourceInfo(IsaRequest theRequest) {
            if (IsReadyToExecute(theRequest)) {
                var answer = "Error";

                var resourceInfoGetter = new CipResourceGetInfo();
                if (!(resourceInfoGetter.SendResourceGetInfo(
                    MyNetStream, netRd, resourceNumber, notificationID))) {
                    theRequest.Value = new ValueQT(answer, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Get RESOURCE INFO ERROR: " + resourceInfoGetter.RetCheck);
                }
                else {
                    // CompileDate is a count of seconds after TIME_T_REF; for example 3600 gives
                    // TIME_T_REF plus one hour.
                    var runningDate = TIME_T_REF.AddSeconds(resourceInfoGetter.CompileDate);

                    answer = "Resource ";
                    answer += resourceInfoGetter.ResourceName;
                    answer += "=";
                    answer += resourceInfoGetter.ResourceNumber;
                    answer += ", project CRC=";
                    answer += resourceInfoGetter.ResourceCrc;
                    answer += ", project RDCC=";
                    answer += resourceInfoGetter.ResourceRdcc;
                    answer += ", module CRC=";
                    answer += resourceInfoGetter.ModuleCrc;
                    answer += ", module size=";
                    answer += resourceInfoGetter.ModuleSize;
                    answer += ", running date=";
                    answer += runningDate.ToString();
                    answer += ", running version=";
                    answer += resourceInfoGetter.CompileVersion;
                    answer += ", user version=";
                    answer += resourceInfoGetter.UserVersion;
                    answer += ", code type=";
                    // CodeType 1 is shown as TIC and every other value as C; call-stack entries
                    // use the same rule.
                    if (resourceInfoGetter.CodeType == 1) {
                        answer += "TIC";
                    }
                    else {
                        answer += "C";
                    }
                    if (resourceInfoGetter.IsModified) {
                        answer += " modified";
                    }
                    else {
                        answer += " unmodified";
                    }
                    answer += ", mode=";
                    // Any mode not listed is reported as Unknown Mode rather than causing a
                    // failure.
                    switch (resourceInfoGetter.ResourceMode) {
                        case IsaResourceMode.IsaResModeNoResource: {
                                answer += "No resource";
                                break;
                            }

                        case IsaResourceMode.IsaResModeStored: {
                                answer += "Stored";
                                break;
                            }

                        case IsaResourceMode.IsaResModeReady: {
                                answer += "Ready";
                                break;
                            }

                        case IsaResourceMode.IsaResModeRealTime: {
                                answer += "Continuous";
                                break;
                            }

                        case IsaResourceMode.IsaResModeSingleCycle: {
                                answer += "Single Cycle";
                                break;
                            }

                        case IsaResourceMode.IsaResModeBreak: {
                                answer += "SFC Breakpoint";
                                break;
                            }

                        case IsaResourceMode.IsaResModeSingleStep: {
                                answer += "Single Step";
                                break;
                            }

                        case IsaResourceMode.IsaResModeFatalError: {
                                answer += "Fatal Error";
                                break;
                            }

                        case IsaResourceMode.IsaResModeStepError: {
                                answer += "Single Step and encountered an exception";
                                break;
                            }

                        case IsaResourceMode.IsaResModeStepDivZero: {
                                answer += "Single Step and encountered a divide by zero";
                                break;
                            }

                        case IsaResourceMode.IsaResModeStepBound: {
                                answer += "Single Step and encountered a bound check";
                                break;
                            }

                        default: {
                                answer += "Unknown Mode";
                                break;
                            }
                    }
                    theRequest.Value = new ValueQT(answer, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Get Resource Info successfully");
                }
            }
        }

        /// <summary>
        /// Same info query as ExecuteGetResourceInfo, but it returns only ResourceCrc, or 0 with
        /// bad quality on failure.
        /// </summary>
        private void ExecuteGetRunningCrc(IsaRequest theRequest) {
            if (IsReadyToExecute(theRequest)) {
                var resourceInfoGetter = new CipResourceGetInfo();
                if (!(resourceInfoGetter.SendResourceGetInfo(
                    MyNetStream, netRd, resourceNumber, notificationID))) {
                    theRequest.Value = new ValueQT(0, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Get RESOURCE INFO ERROR: " + resourceInfoGetter.RetCheck);
                }
                else {
                    theRequest.Value = new ValueQT(resourceInfoGetter.ResourceCrc, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Get Resource Info successfully");
                }
            }
        }

        /// <summary>
        /// Returns the compile date converted from seconds after TIME_T_REF. On failure it returns
        /// the current time with bad quality.
        /// </summary>
        private void ExecuteGetRunningDate(IsaRequest theRequest) {
            if (IsReadyToExecute(theRequest)) {
                var resourceInfoGetter = new CipResourceGetInfo();
                if (!(resourceInfoGetter.SendResourceGetInfo(
                    MyNetStream, netRd, resourceNumber, notificationID))) {
                    theRequest.Value = new ValueQT(DateTime.UtcNow, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Get RESOURCE INFO ERROR: " + resourceInfoGetter.RetCheck);
                }
                else {
                    var runningDate = TIME_T_REF.AddSeconds(resourceInfoGetter.CompileDate);
                    theRequest.Value = new ValueQT(runningDate, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Get Resource Info successfully");
                }
            }
        }

        /// <summary>
        /// Returns CompileVersion, or 0 with bad quality on failure.
        /// </summary>
        private void ExecuteGetRunningVersion(IsaRequest theRequest) {
            if (IsReadyToExecute(theRequest)) {
                var resourceInfoGetter = new CipResourceGetInfo();
                if (!(resourceInfoGetter.SendResourceGetInfo(
                    MyNetStream, netRd, resourceNumber, notificationID))) {
                    theRequest.Value = new ValueQT(0, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Get RESOURCE INFO ERROR: " + resourceInfoGetter.RetCheck);
                }
                else {
                    theRequest.Value = new ValueQT(resourceInfoGetter.CompileVersion, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Get Resource Info successfully");
                }
            }
        }

        /// <summary>
        /// Answers for the POU number configured on the address space element, through
        /// DoGetPouInfo. An exception becomes a bad-quality Exception Occured value, a crash dump
        /// and E_FAIL, so it never reaches Run.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteGetPouInfo(IsaRequest theRequest) {
            Softing.OPCToolbox.EnumResultCode resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            if (IsReadyToExecute(theRequest)) {
                var pouInfo = "Unknown";

                try {
                    var pouNumber = theRequest.AddressSpaceElement.IsaResPouNb;
                    resultCode = DoGetPouInfo(pouNumber, out pouInfo);
                    if (resultCode == Softing.OPCToolbox.EnumResultCode.S_OK) {
                        theRequest.Value = new ValueQT(pouInfo, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    }
                    else {
                        theRequest.Value = new ValueQT(pouInfo, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    }
                }
                catch (Exception exc) {
                    var result = "Exception Occured";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " R:" + resourceNumber + ", Could not get POU info", exc);
                    OpcCrashDump.CreateMiniDump(ToString() + "2");
                }

                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }

            return resultCode;
        }

        /// <summary>
        /// First half of a two-step exchange. It parses a POU number from text such as POU=12
        /// (trailing NUL characters removed), queries the target, and stores the formatted info in
        /// pouInfoReturnedValue for a later ExecuteGetPouInfoByNumber. Text without = or a number
        /// that fails to parse returns E_FAIL.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteSetToGetPouInfoByNumber(IsaRequest theRequest) {
            // Reset first, so a failed query or bad text leaves a default value instead of the
            // previous POU's info.
            pouInfoReturnedValue = new ReturnedValue<string>();

            Softing.OPCToolbox.EnumResultCode resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            bool pouNumberTorvodexFormatted = false;

            var object1 = (string)theRequest.Value.Data;
            var commandString = object1.TrimEnd('\0');
            Form1.OPCLog.InfoFormat("IsaComCipResThread: R:{0} , Set to Get POU info by number ({1})", resourceNumber, commandString);
            try {
                if (commandString.Contains("=")) {
                    // Everything after the first = must parse as UInt32. POU=12 gives 12, while
                    // POU=x throws and is handled by the catch.
                    var indexString = commandString.Substring(commandString.IndexOf("=") + 1);
                    var pouNumberToExtract = UInt32.Parse(indexString);

                    string pouInfo;
                    // The result of this query does not change the returned code; a target failure
                    // only leaves pouInfoReturnedValue at its default.
                    var getPouResult = DoGetPouInfo(pouNumberToExtract, out pouInfo);
                    if (getPouResult == Softing.OPCToolbox.EnumResultCode.S_OK) {
                        pouInfoReturnedValue = new ReturnedValue<string>(pouInfo);
                    }
                }
                else {
                    pouNumberTorvodexFormatted = true;
                }
            }
            catch (Exception exc) {
                Form1.OPCLog.Error("IsaComCipResThread: R:" + resourceNumber + ", Set to Get POU info by number ERROR", exc);
                pouNumberTorvodexFormatted = true;
                OpcCrashDump.CreateMiniDump(ToString() + "10");
            }
            finally {
                if (pouNumberTorvodexFormatted) {
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    Form1.OPCLog.Debug("IsaComCipResThread: Set to Get POU info by number ERROR");
                }
                else {
                    Form1.OPCLog.Debug("IsaComCipResThread: Set to Get POU info by number successfully");
                }
            }

            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return resultCode;
        }

        /// <summary>
        /// Second half of the exchange. It returns the stored info, Error when the stored value
        /// reports Error, or Unknown when no set request has run. It always returns S_OK and never
        /// contacts the target.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteGetPouInfoByNumber(IsaRequest theRequest) {
            if (pouInfoReturnedValue != null) {
                if (pouInfoReturnedValue.Error) {
                    theRequest.Value = new ValueQT("Error", EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                }
                else {
                    theRequest.Value = new ValueQT(pouInfoReturnedValue.Value, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                }
            }
            else {
                theRequest.Value = new ValueQT("Unknown", EnumQuality.QUALITY_BAD, DateTime.UtcNow);
            }

            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return Softing.OPCToolbox.EnumResultCode.S_OK;
        }

        /// <summary>
        /// Sends a POU info request and formats the number, module CRC, module size and modified
        /// flag with PouInfo.Isa5PouInfoFormat. On failure pouInfo is Message Error and E_FAIL is
        /// returned; callers choose the quality from the result code.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode DoGetPouInfo(UInt32 pouNumber, out string pouInfo) {
            pouInfo = "Unknown";

            var resourcePouInfoGetter = new CipResourceGetPouInfo();
            if (!(resourcePouInfoGetter.SendResourceGetPouInfo(MyNetStream, netRd, resourceNumber, pouNumber, notificationID))) {
                Form1.OPCLog.Error("IsaComCipResThread: R:" + resourceNumber + ", Get POU INFO ERROR: " + resourcePouInfoGetter.RetCheck);
                pouInfo = "Message Error";
                return Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }
            else {
                pouInfo = String.Format(
                    PouInfo.Isa5PouInfoFormat,
                    pouNumber,
                    resourcePouInfoGetter.ModuleCrc,
                    resourcePouInfoGetter.ModuleSize,
                    resourcePouInfoGetter.IsModified);
                Form1.OPCLog.Debug("IsaComCipResThread: R:" + resourceNumber + ", Get Pou Info successfully");
                return Softing.OPCToolbox.EnumResultCode.S_OK;
            }
        }

        /// <summary>
        /// Saves the resource's hot-restart data in two steps: a backup message first, then a save
        /// message naming the file given in the request value. The save is skipped when the backup
        /// fails. On success the request value becomes empty; on failure it keeps the file name
        /// with bad quality.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteHotRestartFreeze(IsaRequest theRequest) {
            if (!targetHasMatchedVersion) {
                return Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;

            if (IsReadyToExecute(theRequest)) {
                try {
                    var tryStep = false;
                    var szFileName = (string)theRequest.Value.Data;

                    //Backup current data
                    var hotRestartBackuper = new CipHotRestartBackup();
                    if (!hotRestartBackuper.SendHotRestartBackup(MyNetStream, netRd, notificationID)) {
                        tryStep = true;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                            ", SendHotRestartBackup ERROR: " + hotRestartBackuper.RetCheck);
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    }

                    //Save data to disk
                    if (!tryStep) {
                        var hotRestartSaver = new CipHotRestartSave();
                        if (!hotRestartSaver.SendHotRestartSave(MyNetStream, netRd, szFileName, notificationID)) {
                            tryStep = true;
                            Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                                ", SendHotRestartSave ERROR: " + hotRestartSaver.RetCheck);
                            resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                        }
                    }

                    if (!tryStep) {
                        var result = "empty";
                        theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                        Form1.OPCLog.Debug("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                            ", Freeze HOT target data to " + szFileName + " successfully");
                    }
                    else {
                        theRequest.Value = new ValueQT((string)theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Could not Freeze HOT target data");
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    }
                }
                catch (Exception exc) {
                    var result = "Exception Occured";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Could not freeze HOT data", exc);
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    OpcCrashDump.CreateMiniDump(ToString() + "3");
                }

                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }
            else {
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            return resultCode;
        }

        /// <summary>
        /// Restores hot-restart data in a fixed order: load the file named in the request, freeze
        /// the resource, check the loaded data, restore it, then return the resource to real-time
        /// mode. Each step runs only if all earlier ones succeeded. A failure after the freeze
        /// therefore skips the return to real-time mode.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteHotRestartRestore(IsaRequest theRequest) {
            if (!targetHasMatchedVersion) {
                return Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;

            if (IsReadyToExecute(theRequest)) {
                try {
                    var tryStep = false;
                    var szFileName = (string)theRequest.Value.Data;

                    //Load data from disk
                    var hotRestartLoader = new CipHotRestartLoad();
                    if (!hotRestartLoader.SendHotRestartLoad(MyNetStream, netRd, szFileName, notificationID)) {
                        tryStep = true;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                            ", CipHotRestartLoad ERROR: " + hotRestartLoader.RetCheck);
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    }

                    //Freeze first
                    if (!tryStep) {
                        if (PutResourceToFrozenMode()) {
                            // Check data
                            var hotRestartCheck = new CipHotRestartCheck();
                            if (!hotRestartCheck.SendHotRestartCheck(MyNetStream, netRd,
                                2, notificationID)) {
                                tryStep = true;
                                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                                    ", CipHotRestartCheck ERROR: " + hotRestartCheck.RetCheck);
                                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                            }

                            if (!tryStep) {
                                // Restore frozen data from those check just now
                                var hotRestartRestorer = new CipHotRestartRestore();
                                if (!hotRestartRestorer.SendHotRestartRestore(MyNetStream, netRd, true, notificationID)) {
                                    tryStep = true;
                                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                                        ", EtcpHotRestartRestore ERROR: " + hotRestartRestorer.RetCheck);
                                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                                }
                            }

                            if (!tryStep) {
                                // Put Continuous
                                if (!PutResourceToRealTimeMode()) {
                                    tryStep = true;
                                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                                        ", PutResourceToRealTimeMode ERROR");
                                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                                }
                            }
                        }
                        else {
                            tryStep = true;
                            Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                                ", PutResourceToFrozenMode ERROR");
                            resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                        }
                    }

                    if (!tryStep) {
                        var result = "empty";
                        theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                        Form1.OPCLog.Debug("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                            ", Restored HOT target data from " + szFileName + " successfully");
                    }
                    else {
                        theRequest.Value = new ValueQT((string)theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Could not Restore HOT target data");
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    }
                }
                catch (Exception exc) {
                    var result = "Exception Occured";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Could not freeze HOT data", exc);
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    OpcCrashDump.CreateMiniDump(ToString() + "4");
                }

                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }
            else {
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            return resultCode;
        }

        /// <summary>
        /// Parses a custom command from text such as C=5,10,20 (case does not matter) into a
        /// function id and up to four unsigned arguments. It sends the command and keeps the answer
        /// in lastCustomCommandResults for the follow-up GetCustomCommand requests. Text without C=
        /// sends function 0 with all arguments zero.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteCustomCommand(IsaRequest theRequest) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;

            var originalCommand = ((string)theRequest.Value.Data).ToUpperInvariant();

            string customString;
            uint functionId = 0;
            uint[] functionArgs = new uint[4];

            if (originalCommand.Contains("C=")) {
                // Drops everything up to the first =, so C=5,10,20 becomes 5,10,20; the id is the
                // part before the first comma, here 5.
                originalCommand = originalCommand.Remove(0, originalCommand.IndexOf("=") + 1);

                if (originalCommand.Contains(",")) {
                    var stringFunctionId = originalCommand.Remove(originalCommand.IndexOf(","));
                    functionId = Convert.ToUInt32(stringFunctionId);
                }
                else {
                    functionId = Convert.ToUInt32(originalCommand);
                }

                var nbArg = 0;
                // Each pass strips one leading field, so 5,10,20 yields 10 and then 20, leaving
                // functionArgs as {10, 20, 0, 0}. Only four slots exist, and non-numeric fields
                // throw from Convert.ToUInt32.
                while (originalCommand.Contains(",")) {
                    originalCommand = originalCommand.Remove(0, originalCommand.IndexOf(",") + 1);
                    if (originalCommand.Contains(",")) {
                        customString = originalCommand.Remove(originalCommand.IndexOf(","));
                        functionArgs[nbArg] = Convert.ToUInt32(customString);
                        nbArg++;
                    }
                    else {
                        functionArgs[nbArg] = Convert.ToUInt32(originalCommand);
                        nbArg++;
                    }
                }
            }

            // Success sets the request value to an empty string; failure keeps the original
            // command text with bad quality.
            if (lastCustomCommandResults.SendCustomCommand(MyNetStream, netRd, functionId, functionArgs, notificationID)) {
                Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + ", Sent Resource CustomCommand successfully");

                var result = "";
                theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
            }
            else {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Resource CustomCommand ERROR: " + lastCustomCommandResults.RetCheck);
                theRequest.Value = new ValueQT((string)theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return resultCode;
        }

        /// <summary>
        /// This getter and the two below only read fields of lastCustomCommandResults. They return
        /// the initial values until a custom command has been sent, and the latest results after
        /// that.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteGetCustomCommandServerState(IsaRequest theRequest) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;

            theRequest.Value = new ValueQT(lastCustomCommandResults.ServerState, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);

            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return resultCode;
        }

        private Softing.OPCToolbox.EnumResultCode ExecuteGetCustomCommandReturnCode(IsaRequest theRequest) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;

            theRequest.Value = new ValueQT(lastCustomCommandResults.ReturnCode, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);

            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return resultCode;
        }

        private Softing.OPCToolbox.EnumResultCode ExecuteGetCustomCommandReturnCodeString(IsaRequest theRequest) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;

            theRequest.Value = new ValueQT(lastCustomCommandResults.ReturnCodeString, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);

            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return resultCode;
        }

        /// <summary>
        /// Runs a full project download when the resource is reachable and CheckDownloadCapability
        /// accepts it; the request value is the folder holding the compiled files. A failed
        /// download or a refused capability check returns E_BADCONFIG. An unreachable resource
        /// returns E_FAIL after IsReadyToExecute has answered the request.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteDownloadProject(IsaRequest theRequest, bool saveAfterDownload) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            if (IsReadyToExecute(theRequest)) {
                if (CheckDownloadCapability(theRequest, ResName, resRdcc, resCapabilities)) {
                    if (DownloadProject(theRequest, saveAfterDownload)) {
                        var result = "empty";
                        theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                        Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Download a project successfully");
                        resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
                    }
                    else {
                        theRequest.Value = new ValueQT((string)theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Could not make a DOWNLOAD project");
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_BADCONFIG;
                    }
                }
                else {
                    theRequest.Value = new ValueQT((string)theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_BADCONFIG;
                }
                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }

            return resultCode;
        }

        /// <summary>
        /// Same pattern as ExecuteDownloadProject, applied to an online modification through
        /// DownloadModification.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteDownloadModification(IsaRequest theRequest, bool saveAfterDownload) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;

            if (IsReadyToExecute(theRequest)) {
                if (CheckDownloadCapability(theRequest, ResName, resRdcc, resCapabilities)) {
                    if (DownloadModification(theRequest, saveAfterDownload)) {
                        var result = "empty";
                        theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                        Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                           hostName + " Res:" + resourceNumber + ", Download a project modification successfully");
                        resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
                    }
                    else {
                        theRequest.Value = new ValueQT((string)theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                            hostName + " Res:" + resourceNumber + ", Could not make a DOWNLOAD MODIFICATION");
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_BADCONFIG;
                    }
                }
                else {
                    theRequest.Value = new ValueQT((string)theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_BADCONFIG;
                }
                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }

            return resultCode;
        }

        /// <summary>
        /// Downloads a modification without accepting it, leaving the change on the target until
        /// ExecuteDownloadedModificationAccept accepts or cleans it. Unlike the other download
        /// handlers it does not call IsReadyToExecute first.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteDownloadModificationForAgreement(IsaRequest theRequest) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;

            if (CheckDownloadCapability(theRequest, ResName, resRdcc, resCapabilities)) {
                if (DownloadModificationForAgreement(theRequest)) {
                    var result = "empty";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" + hostName + " R:" + resourceNumber +
                        ", Download a project modification and a request for download Agreement successfully");
                    resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
                }
                else {
                    theRequest.Value = new ValueQT((string)theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " R:" + resourceNumber +
                        ", Could not download the project modification and get the download Agreement");
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_BADCONFIG;
                }
            }
            else {
                theRequest.Value = new ValueQT((string)theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                resultCode = Softing.OPCToolbox.EnumResultCode.E_BADCONFIG;
            }

            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return resultCode;
        }

        /// <summary>
        /// Sends the symbol file from the folder in the request value. Unlike the project downloads
        /// it does not call CheckDownloadCapability.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteDownloadSymbolTable(IsaRequest theRequest) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            if (IsReadyToExecute(theRequest)) {
                if (DownloadSymbolTable(theRequest)) {
                    var result = "empty";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Download Symbol Table successfully");
                }
                else {
                    theRequest.Value = new ValueQT((string)theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Could not make a DOWNLOAD symbol table");
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                }
                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }
            else {
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            return resultCode;
        }

        /// <summary>
        /// Fetches the breakpoint list for the POU given as POU=n and stores it as text in
        /// breakpointList for ExecuteGetBreakpointList. The list arrives in pages: each reply gives
        /// BreakpointCountInList entries and the total, and the next request starts at the running
        /// offset.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteSetToGetBreakpointList(IsaRequest theRequest) {
            if (!targetHasMatchedVersion) {
                return Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            if (IsReadyToExecute(theRequest)) {
                var isError = false;
                try {
                    var commandString = (string)theRequest.Value.Data;
                    if (commandString.Contains("=")) {
                        var breakListGetter = new CipDebugGetBreakList();
                        // Seeded with the page capacity only so the loop runs at least once; after
                        // the first reply it holds total minus offset.
                        var remainingCount = breakListGetter.BreakpointMaxCountInList;
                        UInt16 pouNumber = 0;
                        UInt16 listOffset = 0;

                        var pouString = commandString.Substring(commandString.IndexOf("=") + 1);
                        if (pouString.Contains("\0")) {
                            pouString = pouString.Replace("\0", "");
                        }
                        // NUL padding is stripped before parsing; a non-numeric POU throws and is
                        // handled by the catch.
                        pouNumber = Convert.ToUInt16(pouString);

                        while (remainingCount > 0) {
                            if (!breakListGetter.SendDebugGetBreakList(MyNetStream, netRd, listOffset, pouNumber, notificationID)) {
                                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " R:" + resourceNumber +
                                    ", Get BREAKPOINT LIST ERROR: " + breakListGetter.RetCheck);
                                remainingCount = 0;
                                isError = true;
                                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                            }
                            else {
                                var countInList = breakListGetter.BreakpointCountInList;
                                // The first page resets the text: No Breakpoint when the target
                                // has none, otherwise an empty string to append to, so a previous
                                // list is never mixed in.
                                if (listOffset == 0 && countInList == 0) {
                                    breakpointList = "No Breakpoint";
                                }
                                else if (listOffset == 0) {
                                    breakpointList = "";
                                }

                                while (countInList > 0) {
                                    var breakpoint = breakListGetter.NextBreakpoint;
                                    // Entries are appended as POU=3,LINE=42, with a comma after
                                    // every entry, including the last.
                                    breakpointList += "POU=";
                                    breakpointList += breakpoint.pouNumber.ToString();
                                    breakpointList += ",";
                                    breakpointList += "LINE=";
                                    breakpointList += breakpoint.stepID.ToString();
                                    breakpointList += ",";
                                    countInList--;
                                }

                                // Example with 25 breakpoints in pages of 10: requests go out at
                                // offsets 0, 10 and 20, and the remaining count is 15, 5 and then
                                // 0, ending the loop.
                                listOffset += breakListGetter.BreakpointCountInList;
                                remainingCount = (UInt16)(breakListGetter.BreakpointTotalCount - listOffset);
                            }
                        }
                    }
                    else {
                        // Text without = only sets isError, which is logged. resultCode is left as
                        // it is and breakpointList keeps its previous text.
                        isError = true;
                    }
                }
                catch (Exception exc) {
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Get BREAKPOINT LIST ERROR", exc);
                    isError = true;
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    OpcCrashDump.CreateMiniDump(ToString() + "5");
                }
                finally {
                    if (isError) {
                        Form1.OPCLog.Debug("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Get Resource Breakpoint List ERROR");
                    }
                    else {
                        Form1.OPCLog.Debug("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Get Resource Breakpoint List successfully");
                    }
                }

                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }

            return resultCode;
        }

        /// <summary>
        /// Returns the text saved by the last ExecuteSetToGetBreakpointList without contacting the
        /// target; empty until a set request has run.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteGetBreakpointList(IsaRequest theRequest) {
            if (!targetHasMatchedVersion) {
                return Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            if (IsReadyToExecute(theRequest)) {
                theRequest.Value = new ValueQT(breakpointList, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
                Form1.OPCLog.Debug("IsaComCipResThread: GetResourceBreakpointList Answered, IP:" + hostName + ", Res:" + resourceNumber);
                return Softing.OPCToolbox.EnumResultCode.S_OK;
            }

            return Softing.OPCToolbox.EnumResultCode.E_FAIL;
        }

        /// <summary>
        /// Writes a new cycle time straight into the resource's system variables. If the target has
        /// the microsecond capability, a value with a fractional part whose thousandfold is below
        /// 32766 goes out in microsecond mode. Otherwise the mode flag is cleared and the value is
        /// truncated to a whole number for the ordinary cycle-time variable. Nothing is written
        /// while capabilities are not yet known.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteSetCycleTime(IsaRequest theRequest) {
            var useMicroSecondCycle = false;
            var capabilitiesKnown = false;
            var microSecondCycleSupported = false;
            uint microSecondModeVa = 364;
            uint cycleTimeVa = 268;
            uint microSecondCycleTimeVa = 372;
            float cycleTime = 0;
            ReadWriteRequest writeRequest;
            var requestToTarget = new Hashtable();

            if (!targetHasMatchedVersion) {
                return Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            if (IsReadyToExecute(theRequest)) {
                if (myCmgThread.ResCapabilitiesGotten) {
                    capabilitiesKnown = true;
                    // Mask 4096 of the capabilities stored on the management thread enables the
                    // microsecond path.
                    if ((myCmgThread.ResCapabilities & 4096) != 0) {
                        microSecondCycleSupported = true;
                    }
                }

                cycleTime = (float)theRequest.Value.Data;
                // Examples: 2.5 has a fraction and 2500 < 32766, so 2500 is sent in microsecond
                // mode. 5.0 has no fraction, and 40.5 scales to 40500; both fall back to the plain
                // path and are written as 5 and 40.
                if (microSecondCycleSupported) {
                    var roundedCycleTime = (float)Math.Round(cycleTime);
                    var hasFraction = roundedCycleTime != cycleTime;
                    cycleTime *= 1000f;
                    if (cycleTime < 32766d && hasFraction) {
                        useMicroSecondCycle = true;
                    }
                    else {
                        // Restores the unscaled value for the plain path.
                        cycleTime = (float)theRequest.Value.Data;
                    }
                }

                if (capabilitiesKnown && microSecondCycleSupported && useMicroSecondCycle) {
                    writeRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaBool);
                    writeRequest.VA = microSecondModeVa;
                    writeRequest.ValueBool = true;
                    requestToTarget.Add(writeRequest.VA, writeRequest);

                    writeRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaDint);
                    writeRequest.VA = microSecondCycleTimeVa;
                    writeRequest.ValueInt32 = (int)cycleTime;
                    requestToTarget.Add(writeRequest.VA, writeRequest);
                }
                else if (capabilitiesKnown && microSecondCycleSupported && !useMicroSecondCycle) {
                    writeRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaBool);
                    writeRequest.VA = microSecondModeVa;
                    writeRequest.ValueBool = false;
                    requestToTarget.Add(writeRequest.VA, writeRequest);

                    writeRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaTime);
                    writeRequest.VA = cycleTimeVa;
                    writeRequest.ValueUInt32 = (uint)cycleTime;
                    requestToTarget.Add(writeRequest.VA, writeRequest);
                }
                else if (capabilitiesKnown) {
                    writeRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaTime);
                    writeRequest.VA = cycleTimeVa;
                    writeRequest.ValueUInt32 = (uint)cycleTime;
                    requestToTarget.Add(writeRequest.VA, writeRequest);
                }

                if (capabilitiesKnown) {
                    bool writeToDisk = false;
                    if ((resCapabilities & 4) != 0) {
                        writeToDisk = true;
                    }

                    if (!(MyWriteRequest.SendRequest(MyNetStream, netRd, requestToTarget, writeToDisk))) {
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                            hostName + " Res:" + resourceNumber + ", ExecuteSetCycleTime : WRITE ERROR with the target: " + MyWriteRequest.RetCheck);
                        // The returned value is the truncated integer that was sent, with quality
                        // showing whether the write succeeded.
                        theRequest.Value = new ValueQT((int)cycleTime, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    }
                    else {
                        theRequest.Value = new ValueQT((int)cycleTime, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    }
                }

                return Softing.OPCToolbox.EnumResultCode.S_OK;
            }

            return Softing.OPCToolbox.EnumResultCode.E_FAIL;
        }

        /// <summary>
        /// Collects the call stack in pages, as the breakpoint list does, into entries of the form
        /// POU=n, VA=..., SFC VA=..., code type=TIC,. A failed page turns the whole answer into
        /// Error with bad quality. The returned code is S_OK whenever IsReadyToExecute passed.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteGetCallStack(IsaRequest theRequest) {
            if (!targetHasMatchedVersion) {
                return Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            if (IsReadyToExecute(theRequest)) {
                var isError = false;
                var callStackGetter = new CipDebugGetCallStack();
                UInt16 listOffset = 0;
                var remainingCount = callStackGetter.CallStackEntryMaxCountInLIst;
                var callStack = "";

                while (remainingCount > 0) {
                    if (!callStackGetter.SendDebugGetCallStack(MyNetStream, netRd, listOffset, notificationID)) {
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                            hostName + " Res:" + resourceNumber + ", Get CALL STACK ERROR: " + callStackGetter.RetCheck);
                        remainingCount = 0;
                        isError = true;
                    }
                    else {
                        for (var countInList = callStackGetter.CallStackEntryCountInList; countInList > 0; countInList--) {
                            var callStackEntry = callStackGetter.NextCallStackEntry;
                            callStack += "POU=";
                            callStack += callStackEntry.pouNumber.ToString();
                            callStack += ", ";
                            callStack += "VA=";
                            callStack += callStackEntry.instanceVA.ToString();
                            callStack += ", ";
                            callStack += "SFC VA=";
                            callStack += callStackEntry.sfcVA.ToString();
                            callStack += ", ";
                            callStack += "code type=";
                            if (callStackEntry.codeType == 1) {
                                callStack += "TIC";
                            }
                            else {
                                callStack += "C";
                            }
                            callStack += ", ";
                        }

                        listOffset += callStackGetter.CallStackEntryCountInList;
                        remainingCount = (UInt16)(callStackGetter.CallStackEntryTotalCount - listOffset);
                    }
                }

                if (isError) {
                    var result = "Error";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                }
                else {
                    theRequest.Value = new ValueQT(callStack, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Get Resource Call Stack successfully");
                }

                return Softing.OPCToolbox.EnumResultCode.S_OK;
            }

            return Softing.OPCToolbox.EnumResultCode.E_FAIL;
        }

        /// <summary>
        /// Sets one breakpoint from text such as POU=3,LINE=42. The POU number is the text between
        /// the first = and the first comma, and the line is everything after the next =. Parse
        /// errors and target errors both give an Error value with bad quality.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteSetBreakpoint(IsaRequest theRequest) {
            if (!targetHasMatchedVersion) {
                return Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            if (IsReadyToExecute(theRequest)) {
                var isError = false;
                Str_breakpoint breakpoint;
                breakpoint.pouNumber = 0;
                breakpoint.stepID = 0;

                try {
                    var commandString = (string)theRequest.Value.Data;
                    if (commandString.Contains("=") && commandString.Contains(",")) {
                        var pouString = commandString.Substring(commandString.IndexOf("=") + 1,
                            commandString.IndexOf(",") - (commandString.IndexOf("=") + 1));
                        // Cutting after the first = leaves 3,LINE=42, so the next = found is the
                        // one before the line number.
                        commandString = commandString.Substring(commandString.IndexOf("=") + 1);
                        if (commandString.Contains("=")) {
                            var lineString = commandString.Substring(commandString.IndexOf("=") + 1);
                            breakpoint.pouNumber = Convert.ToUInt16(pouString);
                            breakpoint.stepID = Convert.ToUInt32(lineString);

                            var breakpointSetter = new CipDebugSetBreakpoint();
                            if (!breakpointSetter.SendDebugSetBreakpoint(MyNetStream, netRd, breakpoint, notificationID)) {
                                Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                                    hostName + " Res:" + resourceNumber + ", SET BREAKPOINT ERROR: " + breakpointSetter.RetCheck);
                                isError = true;
                                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                            }
                        }
                    }
                    else {
                        isError = true;
                    }
                }
                catch (Exception exc) {
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", SET BREAKPOINT ERROR", exc);
                    isError = true;
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    OpcCrashDump.CreateMiniDump(ToString() + "6");
                }

                if (isError) {
                    var result = "Error";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                }
                else {
                    var result = "empty";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Set Resource Breakpoint successfully");
                }

                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }
            else {
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            return resultCode;
        }

        private Softing.OPCToolbox.EnumResultCode ExecuteRemoveBreakpoint(IsaRequest theRequest) {
            if (!targetHasMatchedVersion) {
                return Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            if (IsReadyToExecute(theRequest)) {
                var isError = false;
                try {
                    var commandString = "POU=0,line=0";
                    if (theRequest.IsaTransactionType != EtcpRequestCode.IsaRemoveAllBreakpoint) {
                        commandString = (string)theRequest.Value.Data;
                    }

                    Str_breakpoint breakpoint;
                    breakpoint.pouNumber = 0;
                    breakpoint.stepID = 0;

                    if (commandString.Contains("=") && commandString.Contains(",")) {
                        var pouString = commandString.Substring(commandString.IndexOf("=") + 1,
                            commandString.IndexOf(",") - (commandString.IndexOf("=") + 1));
                        commandString = commandString.Substring(commandString.IndexOf("=") + 1);
                        if (commandString.Contains("=")) {
                            var lineString = commandString.Substring(commandString.IndexOf("=") + 1);
                            breakpoint.pouNumber = Convert.ToUInt16(pouString);
                            breakpoint.stepID = Convert.ToUInt32(lineString);

                            var breakpointRemover = new CipDebugRemoveBreakpoint();
                            if (!breakpointRemover.SendDebugRemoveBreakpoint(MyNetStream, netRd, breakpoint, notificationID)) {
                                Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                                    hostName + " Res:" + resourceNumber + ", REMOVE BREAKPOINT ERROR: " + breakpointRemover.RetCheck);
                                isError = true;
                                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                            }
                            else {
                                Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                                    hostName + " Res:" + resourceNumber + ", Remove Resource Breakpoint successfully");
                            }
                        }
                    }
                    else {
                        isError = true;
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    }
                }
                catch (Exception exc) {
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", REMOVE BREAKPOINT ERROR", exc);
                    isError = true;
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    OpcCrashDump.CreateMiniDump(ToString() + "7");
                }

                if (isError) {
                    var result = "Error";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                }
                else {
                    var result = "empty";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Remove Resource Breakpoint successfully");
                }

                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }
            else {
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            return resultCode;
        }

        /// <summary>
        /// Sends the step command carried in the request value, which must be an IsaStepCommand;
        /// the value becomes empty on success or Error on failure.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteStepCommand(IsaRequest theRequest) {
            if (!targetHasMatchedVersion) {
                return Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            if (IsReadyToExecute(theRequest)) {
                var stepExecuter = new CipDebugExecuteStep();
                var stepCommand = (IsaStepCommand)theRequest.Value.Data;
                if (!stepExecuter.SendDebugExecuteStepCommand(MyNetStream, netRd, stepCommand, notificationID)) {
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", EXECUTE STEP COMMAND ERROR: " + stepExecuter.RetCheck);
                    var result = "Error";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                }
                else {
                    var result = "empty";
                    theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Execute Step Command successfully");
                }

                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }
            else {
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            return resultCode;
        }

        /// <summary>
        /// Asks the target to save its resource code with the option flags from the request value,
        /// which must be a uint. It runs without IsReadyToExecute or version checks, so it is sent
        /// even when the resource is NotRunning.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteSaveResourceCode(IsaRequest theRequest) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            var isError = false;

            try {
                var saveOptions = (uint)theRequest.Value.Data;
                var codeSaver = new CipResourceSaveCode();
                if (!codeSaver.SendResourceSaveCode(MyNetStream, netRd, notificationID, saveOptions)) {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Save Resource Code Error: " + codeSaver.RetCheck);
                    isError = true;
                }
            }
            catch (Exception exc) {
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Save Resource Code Error", exc);
                isError = true;
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                OpcCrashDump.CreateMiniDump(ToString() + "6");
            }

            if (isError) {
                var result = "Error";
                theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }
            else {
                var result = "empty";
                theRequest.Value = new ValueQT(result, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Save Resource Code successfully");
            }

            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            return resultCode;
        }

        /// <summary>
        /// Sends a restore to the resource and, when it succeeds, re-reads the resource state at
        /// once so resourceState reflects the outcome. The start and stop handlers below follow the
        /// same pattern.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteRestoreResource(IsaRequest theRequest) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            if (IsReadyToExecute(theRequest)) {
                var resourceRestorer = new CipResourceRestore();
                if (!resourceRestorer.SendResourceRestore(MyNetStream, netRd, notificationID)) {
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", RESTORE RESOURCE ERROR: " + resourceRestorer.RetCheck);
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                }
                else {
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Restore Resource successfully");
                }
                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }
            else {
                Form1.OPCLog.Error("IsaComResThread: IP:" +
                    hostName + " Res:" + resourceNumber + ", RESTORE RESOURCE NOT DONE, RESOURCE NOT RUNNING");
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            // A failed state query here is only logged; it does not change the returned result.
            if (resultCode == Softing.OPCToolbox.EnumResultCode.S_OK) {
                var resourceStateGetter = new CipResourceGetState();
                if (!resourceStateGetter.SendResourceGetState(MyNetStream, netRd, notificationID)) {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " Res:" + resourceNumber + ", Could not get RESOURCE STATE");
                }
                else {
                    resourceState = resourceStateGetter.ResourceState;
                    Form1.OPCLog.Info("IsaComResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", (Restore Command) Resource State = " + resourceState);
                }
            }

            return resultCode;
        }

        private Softing.OPCToolbox.EnumResultCode ExecuteStartResource(IsaRequest theRequest) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            if (IsReadyToExecute(theRequest)) {
                var resourceStarter = new CipResourceStart();
                if (!resourceStarter.SendResourceStart(MyNetStream, netRd, notificationID)) {
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", START RESOURCE ERROR: " + resourceStarter.RetCheck);
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                }
                else {
                    theRequest.Value = new ValueQT(null, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Start Resource successfully");
                }
                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }
            else {
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                Form1.OPCLog.Error("IsaComResThread: IP:" +
                    hostName + " Res:" + resourceNumber + ", START RESOURCE NOT DONE, RESOURCE NOT RUNNING");
            }

            if (resultCode == Softing.OPCToolbox.EnumResultCode.S_OK) {
                var resourceStateGetter = new CipResourceGetState();
                if (!resourceStateGetter.SendResourceGetState(MyNetStream, netRd, notificationID)) {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " Res:" + resourceNumber + ", Could not get RESOURCE STATE");
                }
                else {
                    resourceState = resourceStateGetter.ResourceState;
                    Form1.OPCLog.Info("IsaComResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", (Start Command) Resource State = " + resourceState);
                }
            }

            return resultCode;
        }

        private Softing.OPCToolbox.EnumResultCode ExecuteStopResource(IsaRequest theRequest) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            if (IsReadyToExecute(theRequest)) {
                var resourceStopper = new CipResourceStop();
                if (!resourceStopper.SendResourceStop(MyNetStream, netRd, notificationID)) {
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", STOP RESOURCE ERROR: " + resourceStopper.RetCheck);
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                }
                else {
                    theRequest.Value = new ValueQT(null, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                    Form1.OPCLog.Debug("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", Stop Resource successfully");
                }
                opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            }
            else {
                resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
            }

            if (resultCode == Softing.OPCToolbox.EnumResultCode.S_OK) {
                var resourceStateGetter = new CipResourceGetState();
                if (!resourceStateGetter.SendResourceGetState(MyNetStream, netRd, notificationID)) {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " Res:" + resourceNumber + ", Could not get RESOURCE STATE");
                }
                else {
                    resourceState = resourceStateGetter.ResourceState;
                    Form1.OPCLog.Info("IsaComResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", (Stop Command) Resource State = " + resourceState);
                }
            }

            return resultCode;
        }

        /// <summary>
        /// Lists the request types that ExecuteStatisticRequest answers locally.
        /// </summary>
        private bool IsRequestStatistic(IsaRequest theRequest) {
            return theRequest.IsaTransactionType == EtcpRequestCode.IsaCommAverageTime
                || theRequest.IsaTransactionType == EtcpRequestCode.IsaCommMaxTime
                || theRequest.IsaTransactionType == EtcpRequestCode.IsaCommNumber
                || theRequest.IsaTransactionType == EtcpRequestCode.IsaCommMinTime
                || theRequest.IsaTransactionType == EtcpRequestCode.IsaScheduledOthersRequestsPending;
        }

        /// <summary>
        /// Full project download in stages: check the files, send an abort, prepare with the config
        /// size, send the config in packets, allocate POUs, send each POU file, then link. Each
        /// stage runs only if the previous one succeeded. Between stages the download is dropped if
        /// opcRequestVarList.CommandStatus has gone back to IDLE. Returns true only when the link
        /// was sent.
        /// </summary>
        private bool DownloadProject(IsaRequest theRequest, bool saveAfterDownload) {
            uint maxPacketSize = clientToServerMaxSize;

            if (!Form1.opcRedistributableInstalled) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                    ", Cannot Download Project, OPC Foundation redistributable not installed");
                return false;
            }

            // Only resources whose TargetCodeType is 1 can be downloaded here.
            if (myResInfo.TargetCodeType != 1) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                    ", Cannot Download Project, Target is not in TIC code mode");
                return false;
            }

            Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadProject");

            var resourcePath = (string)theRequest.Value.Data;
            if (resourcePath.Contains("\0")) {
                resourcePath = resourcePath.Replace("\0", "");
            }

            // The config file is <folder>\<ResName>_Conf.xtc and must exist before anything is
            // sent.
            var configFilePath = resourcePath;
            configFilePath += "\\";
            var configFileName = ResName;
            configFileName += "_Conf.xtc";
            configFilePath += configFileName;

            var configFile = new FileInfo(configFilePath);
            if (!configFile.Exists) {
                Form1.OPCLog.Error("IsaComCipResThread: DOWNLOAD PROJECT ERROR, config file not found:" + configFilePath);
                return false;
            }

            // Only POUs named in the folder's DwlOrder.txt are sent. Each must have its
            // <ResName>_pou_<name>.xtc file, or the download is refused before the target is
            // contacted. The SortedDictionary sends them in ascending POU number order.
            var pouList = mySymbolLoader.GetResourcePouListForTarget(resourceNumber);
            var eligiblePous = GetEligiblePousToDownload(resourcePath, pouList);
            var hasPouToDownload = false;
            var pousToDownload = new SortedDictionary<uint, string>();

            foreach (var pouNumber in eligiblePous.Keys.Cast<uint>().ToList()) {
                var pouName = ((string)eligiblePous[pouNumber]).ToLowerInvariant();
                var pouFilePath = resourcePath;
                pouFilePath += "\\";
                var pouFileName = ResName;
                pouFileName += "_pou_";
                pouFileName += pouName;
                pouFileName += ".xtc";
                pouFilePath += pouFileName;

                if (File.Exists(pouFilePath)) {
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " R:" + resourceNumber + ", DownloadProject : POU to download : " + pouName);
                    pousToDownload.Add(pouNumber, pouName);
                    hasPouToDownload = true;
                }
                else {
                    Form1.OPCLog.Error("IsaComCipResThread: DOWNLOAD PROJECT ERROR, POU file not found:" + pouFilePath);
                    return false;
                }
            }

            // The abort result is ignored, so preparation proceeds whether or not an earlier
            // download was active.
            var downloadAborter = new CipDownloadAbort();
            downloadAborter.SendDownloadAbort(MyNetStream, netRd, notificationID);

            // Progress dictionaries held by the management thread, keyed by resource number; each
            // stage stores the current file name and its percentage there.
            var fileNames = myCmgThread.CurrentDownloadedResourceFileNames;
            var filePercents = myCmgThread.CurrentDownloadedResourceFilePercents;

            var downloadPrepared = false;
            var downloadPreparer = new CipDownloadPrepare();
            if (!downloadPreparer.SendDownloadPrepare(MyNetStream, netRd, (uint)configFile.Length, notificationID)) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DOWNLOAD PREPARE ERROR: " + downloadPreparer.RetCheck);
            }
            else {
                Form1.OPCLog.Info("IsaComCipResThread: DownloadProject: Sent PREPARE config, hostName: " + hostName + ", resourceNumber: " + resourceNumber);
                downloadPrepared = true;
            }

            var configDownloaded = false;
            if (downloadPrepared) {
                var isError = false;
                uint byteOffset = 0;
                var remainingSize = (uint)configFile.Length;
                uint packetSize = 0;
                // From here the packet limit is the smaller of the negotiated
                // clientToServerMaxSize and the MaxPacketSize returned by prepare.
                maxPacketSize = downloadPreparer.MaxPacketSize;

                var configPacketSender = new CipDownloadConfigPacket();
                var fileBuffer = new byte[configFile.Length];
                var binReader = new BinaryReader(configFile.OpenRead());
                binReader.Read(fileBuffer, 0, (int)configFile.Length);
                var fileData = new ArrayList(fileBuffer);

                if (fileNames.ContainsKey(resourceNumber)) {
                    fileNames[resourceNumber] = configFileName;
                    filePercents[resourceNumber] = 0f;
                }
                else {
                    fileNames.Add(resourceNumber, configFileName);
                    filePercents.Add(resourceNumber, 0f);
                }

                // Example: a 2500-byte file with an effective limit of 1000 goes out as 1000, 1000
                // and 500 bytes at offsets 0, 1000 and 2000, and the percentage reads 40, 80, 100.
                // A failed packet stops the loop and the download.
                while (remainingSize > 0 && !isError) {
                    if (remainingSize > clientToServerMaxSize || remainingSize > maxPacketSize) {
                        packetSize = Math.Min(clientToServerMaxSize, maxPacketSize);
                    }
                    else {
                        packetSize = remainingSize;
                    }

                    var packetData = new byte[packetSize];
                    fileData.CopyTo((int)byteOffset, packetData, 0, (int)packetSize);

                    if (!configPacketSender.SendDownloadConfigPacket(MyNetStream, netRd, byteOffset, packetData, notificationID)) {
                        isError = true;
                        remainingSize = 0;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DOWNLOAD CONFIG PACKET ERROR: " + configPacketSender.RetCheck);
                    }
                    else {
                        remainingSize -= packetSize;
                        byteOffset += packetSize;
                        filePercents[resourceNumber] = (float)byteOffset / configFile.Length * 100f;
                    }
                }

                configDownloaded = !isError;
                if (configDownloaded) {
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadProject : Downloaded config file successfully");
                }
                binReader.Close();
            }

            // IDLE here means the command status was reset while the config was being sent, so the
            // later stages are skipped.
            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.IDLE) {
                configDownloaded = false;
            }

            var pouAllocated = false;
            if (configDownloaded) {
                var pouAllocator = new CipDownloadPouAlloc();
                if (!pouAllocator.SendDownloadPouAlloc(MyNetStream, netRd, notificationID)) {
                    // ISA_RC_BADTGTNAME gets its own message naming the configured target; other
                    // codes are logged as they are.
                    if (pouAllocator.RetCheck == IsaReturnedCheck.ISA_RC_BADTGTNAME) {
                        Form1.OPCLog.Error("IsaComCipResThread: DownloadProject : Project target name: " +
                            myCmgThread.TargetName + " not the same as the target one");
                    }
                    else {
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DOWNLOAD POU ALLOC ERROR: " + pouAllocator.RetCheck);
                    }
                }
                else {
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadProject : Sent POU ALLOC");
                    pouAllocated = true;
                }
            }

            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.IDLE) {
                pouAllocated = false;
            }

            var pousDownloaded = false;
            if (pouAllocated) {
                if (hasPouToDownload) {
                    // isError is shared across POUs. After one POU fails, the remaining POUs still
                    // open their files but send nothing, and pousDownloaded ends false.
                    var isError = false;

                    foreach (var pouNumber in pousToDownload.Keys.ToList()) {
                        var pouName = ((string)pouList[pouNumber]).ToLowerInvariant();
                        var pouFilePath = resourcePath;
                        pouFilePath += "\\";
                        var pouFileName = ResName;
                        pouFileName += "_pou_";
                        pouFileName += pouName;
                        pouFileName += ".xtc";
                        pouFilePath += pouFileName;

                        var pouFile = new FileInfo(pouFilePath);
                        uint byteOffset = 0;
                        var remainingSize = (uint)pouFile.Length;
                        uint packetSize = 0;
                        var fileBuffer = new byte[pouFile.Length];
                        var binReader = new BinaryReader(pouFile.OpenRead());
                        binReader.Read(fileBuffer, 0, (int)pouFile.Length);
                        var fileData = new ArrayList(fileBuffer);
                        var pouPacketSender = new CipDownloadPouPacket();

                        fileNames[resourceNumber] = pouFileName;
                        filePercents[resourceNumber] = 0f;

                        while (remainingSize > 0 && !isError) {
                            if (remainingSize > clientToServerMaxSize || remainingSize > maxPacketSize) {
                                packetSize = Math.Min(clientToServerMaxSize, maxPacketSize);
                            }
                            else {
                                packetSize = remainingSize;
                            }

                            var packetData = new byte[packetSize];
                            fileData.CopyTo((int)byteOffset, packetData, 0, (int)packetSize);

                            // POU packets carry the POU number as a 16-bit value together with the
                            // byte offset.
                            if (!pouPacketSender.SendDownloadPouPacket(MyNetStream, netRd, (ushort)pouNumber, byteOffset, packetData, notificationID)) {
                                remainingSize = 0;
                                isError = true;
                                Form1.OPCLog.Error("IsaComCipResThread: IP: " + hostName + " Res: " + resourceNumber + ", DOWNLOAD POU PACKET ERROR: " + pouPacketSender.RetCheck);
                            }
                            else {
                                remainingSize -= packetSize;
                                byteOffset += packetSize;
                                filePercents[resourceNumber] = (float)byteOffset / pouFile.Length * 100f;
                            }
                        }

                        binReader.Close();

                        if (!isError) {
                            Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadProject : Downloaded successfully POU : " + pouName);
                        }
                    }

                    pousDownloaded = !isError;
                }
            }

            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.IDLE) {
                pousDownloaded = false;
            }

            if (!hasPouToDownload) {
                Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " R:" + resourceNumber + ", DownloadProject : There is no POU to download in this project");
            }

            var linkSent = false;
            // A project with no eligible POUs goes straight from allocation to the link.
            if (pousDownloaded || (pouAllocated && !hasPouToDownload)) {
                var downloadLinker = new CipDownloadLink();
                // SaveOptions is cleared unless saving was requested; otherwise the value set by
                // CipDownloadLink is kept.
                if (!saveAfterDownload) {
                    downloadLinker.SaveOptions = 0;
                }
                if (!downloadLinker.SendDownloadLink(MyNetStream, netRd, notificationID)) {
                    if (downloadLinker.RetCheck == IsaReturnedCheck.ISA_RC_BADTGTNAME) {
                        Form1.OPCLog.Error("IsaComCipResThread: DownloadProject : Project target name: " +
                            myCmgThread.TargetName + " not the same as the target one");
                    }
                    else {
                        Form1.OPCLog.Error("IsaComCipResThread: IP: " + hostName + " Res: " + resourceNumber + ", LINK DOWNLOAD ERROR: " + downloadLinker.RetCheck);
                    }
                }
                else {
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadProject : Sent Download LINK");
                    linkSent = true;
                }
            }

            return linkSent;
        }

        /// <summary>
        /// Sends &lt;ResName&gt;_SymbolsTarget.xtc from the folder in the request value as an
        /// optional module. An init message carries the file size, then packets follow, each
        /// limited by the smaller of clientToServerMaxSize and the init's MaxPacketSize. Returns
        /// true when every packet was accepted.
        /// </summary>
        private bool DownloadSymbolTable(IsaRequest theRequest) {
            Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadSymbolTable");

            var fileNames = myCmgThread.CurrentDownloadedResourceFileNames;
            var filePercents = myCmgThread.CurrentDownloadedResourceFilePercents;

            var symbolFilePath = (string)theRequest.Value.Data;
            if (symbolFilePath.Contains("\0")) {
                symbolFilePath = symbolFilePath.Replace("\0", "");
            }
            symbolFilePath += "\\";
            var symbolFileName = ResName;
            symbolFileName += "_SymbolsTarget.xtc";
            symbolFilePath += symbolFileName;

            var symbolFile = new FileInfo(symbolFilePath);
            if (!symbolFile.Exists) {
                Form1.OPCLog.Warn("IsaComCipResThread: DOWNLOAD SYMBOL ERROR, file not found:" + symbolFilePath);
                return false;
            }

            var moduleInitializer = new CipDownloadOptionalModuleInit();
            if (!moduleInitializer.SendDownloadOptionalModuleInit(MyNetStream, netRd, (uint)symbolFile.Length, notificationID)) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadSymbolTable : INIT ERROR: " + moduleInitializer.RetCheck);
            }
            else {
                Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadSymbolTable : INIT sent");
            }

            var isError = false;
            uint byteOffset = 0;
            var remainingSize = (uint)symbolFile.Length;
            uint packetSize = 0;
            var maxPacketSize = moduleInitializer.MaxPacketSize;
            var fileBuffer = new byte[symbolFile.Length];
            var binReader = new BinaryReader(symbolFile.OpenRead());
            binReader.Read(fileBuffer, 0, (int)symbolFile.Length);
            var fileData = new ArrayList(fileBuffer);
            var modulePacketSender = new CipDownloadOptionalModulePacket();

            if (fileNames.ContainsKey(resourceNumber)) {
                fileNames[resourceNumber] = symbolFileName;
                filePercents[resourceNumber] = 0f;
            }
            else {
                fileNames.Add(resourceNumber, symbolFileName);
                filePercents.Add(resourceNumber, 0f);
            }

            while (remainingSize > 0 && !isError) {
                if (remainingSize > clientToServerMaxSize || remainingSize > maxPacketSize) {
                    packetSize = Math.Min(clientToServerMaxSize, maxPacketSize);
                }
                else {
                    packetSize = remainingSize;
                }

                var packetData = new byte[packetSize];
                fileData.CopyTo((int)byteOffset, packetData, 0, (int)packetSize);

                if (!modulePacketSender.SendDownloadOptionalModulePacket(MyNetStream, netRd, byteOffset, packetData, notificationID)) {
                    remainingSize = 0;
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadSymbolTable : DOWNLOAD PACKET ERROR: " + modulePacketSender.RetCheck);
                    isError = true;
                }
                else {
                    remainingSize -= packetSize;
                    byteOffset += packetSize;
                    filePercents[resourceNumber] = (float)byteOffset / symbolFile.Length * 100f;
                }
            }

            var downloaded = !isError;
            if (downloaded) {
                Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadSymbolTable successfully");
            }
            binReader.Close();

            return downloaded;
        }

        /// <summary>
        /// Online modification in stages driven by the link report
        /// &lt;ResName&gt;_MdfLinkReport.mtc. The stages are: read the report, clean any pending
        /// change, add the new CRC, check RDCC compatibility, collect changed POUs, send each file
        /// as a new change with its packets, then accept. Each stage depends on the previous one
        /// and is skipped if the command status went back to IDLE. If a later stage fails after a
        /// successful clean, a second clean is sent; returns true only when the change was
        /// accepted.
        /// </summary>
        private bool DownloadModification(IsaRequest theRequest, bool saveAfterDownload) {
            var fileToDownloadPaths = new ArrayList();
            var fileToDownloadTypes = new ArrayList();
            uint oldCrc = 0;
            uint newCrc = 0;

            if (!Form1.opcRedistributableInstalled) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                    ", Cannot Download Modification, OPC Foundation redistributable not installed");
                return false;
            }

            if (myResInfo.TargetCodeType != 1) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                    ", Cannot Download Modification, Target is not in TIC code mode");
                return false;
            }

            Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Downloading Modification");

            var resourcePath = (string)theRequest.Value.Data;
            if (resourcePath.Contains("\0")) {
                resourcePath = resourcePath.Replace("\0", "");
            }

            var configFilePath = resourcePath + "\\" + ResName + "_Conf.xtc";
            var constantsFilePath = resourcePath + "\\" + ResName + "_Constants.xtc";
            var linkReportFilePath = resourcePath + "\\" + ResName + "_MdfLinkReport.mtc";
            var updateFilePath = resourcePath + "\\" + ResName + "_MdfUpdate.xtc";

            var modificationFound = false;
            var linkReportFile = new FileInfo(linkReportFilePath);
            if (linkReportFile.Exists) {
                var iniValue = new StringBuilder(255);
                // The report is read as an INI file; [RESULT] ON_LINE must be exactly Y for a
                // modification to exist.
                if (GetPrivateProfileString("RESULT", "ON_LINE", "", iniValue, 255, linkReportFilePath) > 0) {
                    if (string.Equals(iniValue.ToString(), "Y")) {
                        modificationFound = true;
                    }
                    else {
                        Form1.OPCLog.Error("IsaComCipResThread: DOWNLOAD MODIFICATION ABORTED, no modification occured");
                    }
                }

                if (modificationFound) {
                    // TBL_CONF equal to Y queues the full config as type 3; any other value queues
                    // the constants file as type 2. A missing key queues neither.
                    if (GetPrivateProfileString("RESULT", "TBL_CONF", "", iniValue, 255, linkReportFilePath) > 0) {
                        if (string.Equals(iniValue.ToString(), "Y")) {
                            fileToDownloadPaths.Add(configFilePath);
                            fileToDownloadTypes.Add((byte)3);
                        }
                        else {
                            fileToDownloadPaths.Add(constantsFilePath);
                            fileToDownloadTypes.Add((byte)2);
                        }
                    }
                    // The CRCs are hexadecimal text, so 1A2B becomes 6699; missing keys leave 0.
                    if (GetPrivateProfileString("RESULT", "CRC_OLD", "", iniValue, 255, linkReportFilePath) > 0) {
                        oldCrc = Convert.ToUInt32(iniValue.ToString(), 16);
                    }
                    if (GetPrivateProfileString("RESULT", "CRC_NEW", "", iniValue, 255, linkReportFilePath) > 0) {
                        newCrc = Convert.ToUInt32(iniValue.ToString(), 16);
                    }
                }
            }
            else {
                Form1.OPCLog.Error("IsaComCipResThread: DOWNLOAD MODIFICATION ERROR, file not found : " + linkReportFilePath);
            }

            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.IDLE) {
                modificationFound = false;
            }

            var cleanDone = false;
            if (modificationFound) {
                var changeCleaner = new CipOnLineChangeClean();
                if (!changeCleaner.SendOnLineChangeClean(MyNetStream, netRd, notificationID)) {
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipOnLineChangeClean ERROR: " + changeCleaner.RetCheck);
                }
                else {
                    cleanDone = true;
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadModification : CLEAN sent successfully");
                }
            }

            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.IDLE) {
                cleanDone = false;
            }

            var crcAdded = false;
            if (cleanDone) {
                crcAdded = true;
                // The CRC add is sent only when the old and new CRCs differ; equal CRCs count as
                // done.
                if (newCrc != oldCrc) {
                    var crcAdder = new CipOnLineChangeCrcAdd();
                    if (!crcAdder.SendOnLineChangeCrcAdd(MyNetStream, netRd, newCrc, notificationID)) {
                        crcAdded = false;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipOnLineChangeCrcAdd ERROR: " + crcAdder.RetCheck);
                    }
                    else {
                        Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadModification : CRC ADD sent successfully");
                    }
                }
            }

            var projectRdccRead = false;
            uint projectRdcc = 0;
            if (crcAdded) {
                // The project RDCC is read from the config file in the target's byte order; 0
                // means it could not be read.
                projectRdcc = GetRdccFromBinaryFile(configFilePath, targetIsBigEndian);
                if (projectRdcc != 0) {
                    projectRdccRead = true;
                }
            }

            var rdccCompatible = false;
            // Needs a project RDCC of at least 5 and a target RDCC no lower than it. Example:
            // project 8 with target 9 passes, while target 7 fails with a warning.
            if (projectRdccRead && projectRdcc >= 5) {
                if (resRdcc >= projectRdcc) {
                    rdccCompatible = true;
                }
                else {
                    Form1.OPCLog.Warn("IsaComCipResThread: DOWNLOAD MODIFICATION FAILED, target RDCC too old:" + resRdcc);
                }
            }

            var pousChecked = false;
            if (rdccCompatible) {
                // A POU error returns false at once, without reaching the accept or clean stages.
                pousChecked = CheckEligibleModifiedPOUsToDownload(resourcePath, fileToDownloadPaths, fileToDownloadTypes);
                if (!pousChecked) {
                    return false;
                }
            }

            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.IDLE) {
                pousChecked = false;
            }

            // The update file, when present, is queued last as type 4, after the config or
            // constants file and the POU files.
            if (pousChecked) {
                var updateFile = new FileInfo(updateFilePath);
                if (updateFile.Exists) {
                    fileToDownloadPaths.Add(updateFilePath);
                    fileToDownloadTypes.Add((byte)4);
                }
            }

            var filesDownloaded = false;
            if (pousChecked) {
                var isError = false;
                var fileNames = myCmgThread.CurrentDownloadedResourceFileNames;
                var filePercents = myCmgThread.CurrentDownloadedResourceFilePercents;
                var changeCreator = new CipOnLineChangeNew();
                var changePacketSender = new CipOnLineChangePacket();

                // Files go out in queue order. Each gets a new-change message announcing its type
                // and size, and the DeltaID from that message tags every packet of the file.
                while (fileToDownloadPaths.Count > 0) {
                    var filePath = (string)fileToDownloadPaths[0];
                    var fileToDownload = new FileInfo(filePath);
                    fileToDownloadPaths.RemoveAt(0);
                    var fileType = (byte)fileToDownloadTypes[0];
                    fileToDownloadTypes.RemoveAt(0);

                    if (!changeCreator.SendOnLineChangeNew(MyNetStream, netRd, fileType, (uint)fileToDownload.Length, notificationID)) {
                        isError = true;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipOnLineChangeNew ERROR: " + changeCreator.RetCheck);
                    }
                    else {
                        var fileBuffer = new byte[fileToDownload.Length];
                        var fileStream = fileToDownload.OpenRead();
                        var binReader = new BinaryReader(fileStream);
                        binReader.Read(fileBuffer, 0, (int)fileToDownload.Length);
                        var fileData = new ArrayList(fileBuffer);
                        uint byteOffset = 0;
                        var remainingSize = (uint)fileToDownload.Length;
                        uint packetSize = 0;
                        var maxPacketSize = changeCreator.MaxPacketSize;
                        // The progress name keeps the leading backslash: C:\p\R_Conf.xtc gives
                        // \R_Conf.xtc.
                        var fileName = filePath.Remove(0, filePath.LastIndexOf("\\"));

                        if (fileNames.ContainsKey(resourceNumber)) {
                            fileNames[resourceNumber] = fileName;
                            filePercents[resourceNumber] = 0f;
                        }
                        else {
                            fileNames.Add(resourceNumber, fileName);
                            filePercents.Add(resourceNumber, 0f);
                        }

                        while (remainingSize > 0 && !isError) {
                            if (remainingSize > clientToServerMaxSize || remainingSize > maxPacketSize) {
                                packetSize = Math.Min(clientToServerMaxSize, maxPacketSize);
                            }
                            else {
                                packetSize = remainingSize;
                            }

                            var packetData = new byte[packetSize];
                            fileData.CopyTo((int)byteOffset, packetData, 0, (int)packetSize);

                            if (!changePacketSender.SendOnLineChangePacket(MyNetStream, netRd, changeCreator.DeltaID, byteOffset, packetData, notificationID)) {
                                remainingSize = 0;
                                isError = true;
                                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipOnLineChangePacket ERROR: " + changePacketSender.RetCheck);
                            }
                            else {
                                remainingSize -= packetSize;
                                byteOffset += packetSize;
                                filePercents[resourceNumber] = (float)byteOffset / fileToDownload.Length * 100f;
                            }
                        }

                        if (!isError) {
                            Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Downloaded successfully modified file : " + filePath);
                        }
                        binReader.Close();
                    }
                }

                filesDownloaded = !isError;
            }

            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.IDLE) {
                filesDownloaded = false;
            }

            var modificationAccepted = false;
            if (filesDownloaded) {
                var modifAccepter = new CipOnLineChangeAccept();
                // SaveOptions is cleared unless saving was requested, as for the project link.
                if (!saveAfterDownload) {
                    modifAccepter.SaveOptions = 0;
                }
                if (!modifAccepter.SendOnLineChangeAccept(MyNetStream, netRd, notificationID)) {
                    if (modifAccepter.RetCheck == IsaReturnedCheck.ISA_RC_BADTGTNAME) {
                        Form1.OPCLog.Error("IsaComCipResThread: DownloadModification : Project target name: " +
                            myCmgThread.TargetName + " not the same as the target one");
                    }
                    else {
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipOnLineChangeAccept ERROR: " + modifAccepter.RetCheck);
                    }
                }
                else {
                    modificationAccepted = true;
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Download modifications accepted successfully");
                }
            }
            else if (cleanDone) {
                var changeCleaner = new CipOnLineChangeClean();
                if (!changeCleaner.SendOnLineChangeClean(MyNetStream, netRd, notificationID)) {
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipOnLineChangeClean ERROR: " + changeCleaner.RetCheck);
                }
                else {
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadModification : CLEAN sent successfully after prior error");
                }
            }

            return modificationAccepted;
        }

        /// <summary>
        /// Same stages as DownloadModification except the final accept. The change stays pending on
        /// the target and the result tells whether all files were sent.
        /// ExecuteDownloadedModificationAccept later accepts or rejects it.
        /// </summary>
        private bool DownloadModificationForAgreement(IsaRequest theRequest) {
            var fileToDownloadPaths = new ArrayList();
            var fileToDownloadTypes = new ArrayList();
            uint oldCrc = 0;
            uint newCrc = 0;

            if (!Form1.opcRedistributableInstalled) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                    ", Cannot Download Modification, OPC Foundation redistributable not installed");
                return false;
            }

            if (myResInfo.TargetCodeType != 1) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                    ", Cannot Download Modification, Target is not in TIC code mode");
                return false;
            }

            Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Downloading Modification");

            var resourcePath = (string)theRequest.Value.Data;
            if (resourcePath.Contains("\0")) {
                resourcePath = resourcePath.Replace("\0", "");
            }

            var configFilePath = resourcePath + "\\" + ResName + "_Conf.xtc";
            var constantsFilePath = resourcePath + "\\" + ResName + "_Constants.xtc";
            var linkReportFilePath = resourcePath + "\\" + ResName + "_MdfLinkReport.mtc";
            var updateFilePath = resourcePath + "\\" + ResName + "_MdfUpdate.xtc";

            var modificationFound = false;
            var linkReportFile = new FileInfo(linkReportFilePath);
            if (linkReportFile.Exists) {
                var iniValue = new StringBuilder(255);
                if (GetPrivateProfileString("RESULT", "ON_LINE", "", iniValue, 255, linkReportFilePath) > 0) {
                    if (string.Equals(iniValue.ToString(), "Y")) {
                        modificationFound = true;
                    }
                    else {
                        Form1.OPCLog.Error("IsaComCipResThread: DOWNLOAD MODIFICATION ABORTED, no modification occured");
                    }
                }

                if (modificationFound) {
                    if (GetPrivateProfileString("RESULT", "TBL_CONF", "", iniValue, 255, linkReportFilePath) > 0) {
                        if (string.Equals(iniValue.ToString(), "Y")) {
                            fileToDownloadPaths.Add(configFilePath);
                            fileToDownloadTypes.Add((byte)3);
                        }
                        else {
                            fileToDownloadPaths.Add(constantsFilePath);
                            fileToDownloadTypes.Add((byte)2);
                        }
                    }
                    if (GetPrivateProfileString("RESULT", "CRC_OLD", "", iniValue, 255, linkReportFilePath) > 0) {
                        oldCrc = Convert.ToUInt32(iniValue.ToString(), 16);
                    }
                    if (GetPrivateProfileString("RESULT", "CRC_NEW", "", iniValue, 255, linkReportFilePath) > 0) {
                        newCrc = Convert.ToUInt32(iniValue.ToString(), 16);
                    }
                }
            }
            else {
                Form1.OPCLog.Error("IsaComResThread: DOWNLOAD MODIFICATION ERROR, file not found : " + linkReportFilePath);
            }

            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.IDLE) {
                modificationFound = false;
            }

            var cleanDone = false;
            if (modificationFound) {
                var changeCleaner = new CipOnLineChangeClean();
                if (!changeCleaner.SendOnLineChangeClean(MyNetStream, netRd, notificationID)) {
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipOnLineChangeClean ERROR: " + changeCleaner.RetCheck);
                }
                else {
                    cleanDone = true;
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadModification : CLEAN sent successfully");
                }
            }

            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.IDLE) {
                cleanDone = false;
            }

            var crcAdded = false;
            if (cleanDone) {
                crcAdded = true;
                if (newCrc != oldCrc) {
                    var crcAdder = new CipOnLineChangeCrcAdd();
                    if (!crcAdder.SendOnLineChangeCrcAdd(MyNetStream, netRd, newCrc, notificationID)) {
                        crcAdded = false;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipOnLineChangeCrcAdd ERROR: " + crcAdder.RetCheck);
                    }
                    else {
                        Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", DownloadModification : CRC ADD sent successfully");
                    }
                }
            }

            var projectRdccRead = false;
            uint projectRdcc = 0;
            if (crcAdded) {
                projectRdcc = GetRdccFromBinaryFile(configFilePath, targetIsBigEndian);
                if (projectRdcc != 0) {
                    projectRdccRead = true;
                }
            }

            var rdccCompatible = false;
            if (projectRdccRead && projectRdcc >= 5) {
                if (resRdcc >= projectRdcc) {
                    rdccCompatible = true;
                }
                else {
                    Form1.OPCLog.Warn("IsaComCipResThread: DOWNLOAD MODIFICATION FAILED, target RDCC too old:" + resRdcc);
                }
            }

            var pousChecked = false;
            if (rdccCompatible) {
                pousChecked = CheckEligibleModifiedPOUsToDownload(resourcePath, fileToDownloadPaths, fileToDownloadTypes);
                if (!pousChecked) {
                    return false;
                }
            }

            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.IDLE) {
                pousChecked = false;
            }

            if (pousChecked) {
                var updateFile = new FileInfo(updateFilePath);
                if (updateFile.Exists) {
                    fileToDownloadPaths.Add(updateFilePath);
                    fileToDownloadTypes.Add((byte)4);
                }
            }

            var filesDownloaded = false;
            if (pousChecked) {
                var isError = false;
                var fileNames = myCmgThread.CurrentDownloadedResourceFileNames;
                var filePercents = myCmgThread.CurrentDownloadedResourceFilePercents;
                var changeCreator = new CipOnLineChangeNew();
                var changePacketSender = new CipOnLineChangePacket();

                while (fileToDownloadPaths.Count > 0) {
                    var filePath = (string)fileToDownloadPaths[0];
                    var fileToDownload = new FileInfo(filePath);
                    fileToDownloadPaths.RemoveAt(0);
                    var fileType = (byte)fileToDownloadTypes[0];
                    fileToDownloadTypes.RemoveAt(0);

                    if (!changeCreator.SendOnLineChangeNew(MyNetStream, netRd, fileType, (uint)fileToDownload.Length, notificationID)) {
                        isError = true;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipOnLineChangeNew ERROR: " + changeCreator.RetCheck);
                    }
                    else {
                        var fileBuffer = new byte[fileToDownload.Length];
                        var fileStream = fileToDownload.OpenRead();
                        var binReader = new BinaryReader(fileStream);
                        binReader.Read(fileBuffer, 0, (int)fileToDownload.Length);
                        var fileData = new ArrayList(fileBuffer);
                        uint byteOffset = 0;
                        var remainingSize = (uint)fileToDownload.Length;
                        uint packetSize = 0;
                        var maxPacketSize = changeCreator.MaxPacketSize;
                        var fileName = filePath.Remove(0, filePath.LastIndexOf("\\"));

                        if (fileNames.ContainsKey(resourceNumber)) {
                            fileNames[resourceNumber] = fileName;
                            filePercents[resourceNumber] = 0f;
                        }
                        else {
                            fileNames.Add(resourceNumber, fileName);
                            filePercents.Add(resourceNumber, 0f);
                        }

                        while (remainingSize > 0 && !isError) {
                            if (remainingSize > clientToServerMaxSize || remainingSize > maxPacketSize) {
                                packetSize = Math.Min(clientToServerMaxSize, maxPacketSize);
                            }
                            else {
                                packetSize = remainingSize;
                            }

                            var packetData = new byte[packetSize];
                            fileData.CopyTo((int)byteOffset, packetData, 0, (int)packetSize);

                            if (!changePacketSender.SendOnLineChangePacket(MyNetStream, netRd, changeCreator.DeltaID, byteOffset, packetData, notificationID)) {
                                remainingSize = 0;
                                isError = true;
                                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipOnLineChangePacket ERROR: " + changePacketSender.RetCheck);
                            }
                            else {
                                remainingSize -= packetSize;
                                byteOffset += packetSize;
                                filePercents[resourceNumber] = (float)byteOffset / fileToDownload.Length * 100f;
                            }
                        }

                        if (!isError) {
                            Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Downloaded successfully modified file : " + filePath);
                        }
                        binReader.Close();
                    }
                }

                filesDownloaded = !isError;
            }

            if (opcRequestVarList.CommandStatus == ThreadCommandStatus.IDLE) {
                filesDownloaded = false;
            }

            if (pousChecked) {
                return filesDownloaded;
            }

            return false;
        }

        /// <summary>
        /// Returns the part of pouList whose names appear in &lt;folder&gt;\DwlOrder.txt, keyed by
        /// POU number with lower-case names. Lines equal to &lt;UNUSED&gt; in any case are ignored,
        /// and matching ignores case because both sides are lowered. A missing order file only logs
        /// a warning and yields an empty table, so no POU qualifies.
        /// </summary>
        private static Hashtable GetEligiblePousToDownload(string pathResource, Hashtable pouList) {
            var orderFilePath = pathResource + "\\DwlOrder.txt";
            var orderFile = new FileInfo(orderFilePath);
            var orderedPouNames = new ArrayList();

            if (orderFile.Exists) {
                var orderReader = File.OpenText(orderFilePath);
                var line = string.Empty;
                while ((line = orderReader.ReadLine()) != null) {
                    if (string.Compare(line, "<UNUSED>", StringComparison.OrdinalIgnoreCase) != 0) {
                        line = line.ToLowerInvariant();
                        orderedPouNames.Add(line);
                    }
                }
            }
            else {
                Form1.OPCLog.Warn("IsaComCipResThread: DOWNLOAD PROJECT ERROR, file not found:" + orderFilePath);
            }

            // The Hashtable does not keep the file's order; callers sort the result by POU number.
            var eligiblePous = new Hashtable();
            foreach (var pouNumber in pouList.Keys.Cast<uint>().ToList()) {
                var pouName = (string)pouList[pouNumber];
                pouName = pouName.ToLowerInvariant();
                if (orderedPouNames.Contains(pouName)) {
                    eligiblePous.Add(pouNumber, pouName);
                }
            }

            return eligiblePous;
        }

        /// <summary>
        /// Adds the POU files a modification must send to the two parallel lists as type 1, in
        /// ascending POU number. A POU the target does not answer for is treated as new and needs
        /// its file. A known POU is sent only when the CRC stored in its project file differs from
        /// the target's module CRC. A missing file or an unreadable CRC (0) makes the result false,
        /// but the remaining POUs are still examined.
        /// </summary>
        private bool CheckEligibleModifiedPOUsToDownload(string pathResource, ArrayList fileToDownloadPaths, ArrayList fileToDownloadTypes) {
            var pouList = mySymbolLoader.GetResourcePouListForTarget(resourceNumber);
            var eligiblePous = GetEligiblePousToDownload(pathResource, pouList);
            var isError = false;

            var sortedPous = new SortedDictionary<uint, string>();
            foreach (var pouNumber in eligiblePous.Keys.Cast<uint>().ToList()) {
                sortedPous.Add(pouNumber, (string)eligiblePous[pouNumber]);
            }

            foreach (var pouNumber in sortedPous.Keys.ToList()) {
                var pouName = ((string)eligiblePous[pouNumber]).ToLowerInvariant();
                uint targetPouCrc = 0;
                uint projectPouCrc = 0;
                var pouFilePath = pathResource;
                pouFilePath += "\\";
                pouFilePath += ResName;
                pouFilePath += "_pou_";
                pouFilePath += pouName;
                pouFilePath += ".xtc";

                var pouInfoGetter = new CipResourceGetPouInfo();
                if (!pouInfoGetter.SendResourceGetPouInfo(MyNetStream, netRd, resourceNumber, pouNumber, notificationID)) {
                    if (File.Exists(pouFilePath)) {
                        fileToDownloadPaths.Add(pouFilePath);
                        fileToDownloadTypes.Add((byte)1);
                        Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " R:" + resourceNumber + ", New POU to download : " + pouName);
                    }
                    else {
                        isError = true;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " R:" + resourceNumber + ", POU file not found: " + pouFilePath);
                    }
                }
                else {
                    targetPouCrc = pouInfoGetter.ModuleCrc;
                    projectPouCrc = GetModuleCrcFromBinaryFile(pouFilePath, targetIsBigEndian);
                    if (projectPouCrc == 0) {
                        isError = true;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " R:" + resourceNumber + ", Bad project POU CRC for POU: " + pouName);
                    }
                    else if (projectPouCrc != targetPouCrc) {
                        fileToDownloadPaths.Add(pouFilePath);
                        fileToDownloadTypes.Add((byte)1);
                        Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " R:" + resourceNumber + ", Modified POU to download : " + pouName);
                    }
                }
            }

            return !isError;
        }

        /// <summary>
        /// Finishes a modification left pending by ExecuteDownloadModificationForAgreement. True in
        /// the request value accepts it, saving only when saveAfterDownload is set; false sends a
        /// clean to discard it.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteDownloadedModificationAccept(IsaRequest theRequest, bool saveAfterDownload) {
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;

            var acceptNow = (bool)theRequest.Value.Data;

            if (acceptNow) {
                var modifAccepter = new CipOnLineChangeAccept();
                if (!saveAfterDownload) {
                    modifAccepter.SaveOptions = 0;
                }
                if (!(modifAccepter.SendOnLineChangeAccept(MyNetStream, netRd, notificationID))) {
                    if (modifAccepter.RetCheck == IsaReturnedCheck.ISA_RC_BADTGTNAME) {
                        Form1.OPCLog.Error("IsaComCipResThread: AcceptDownloadedModification : Project target name: " +
                                myCmgThread.TargetName + " not the same as the target one");
                        theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_BADCONFIG;
                    }
                    else {
                        Form1.OPCLog.Error("IsaComCipResThread: AcceptDownloadedModification, IP:" +
                            hostName + " R:" + resourceNumber + ", EtcpOnLineChangeAccept ERROR: " + modifAccepter.RetCheck);
                        theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    }
                }
                else {
                    Form1.OPCLog.Info("IsaComCipResThread: AcceptDownloadedModification, IP:" +
                        hostName + " R:" + resourceNumber + ", Download modifications accepted successfully");
                    theRequest.Value = new ValueQT(true, EnumQuality.QUALITY_GOOD, DateTime.UtcNow);
                }
            }
            else {
                var modifRejecter = new CipOnLineChangeClean();
                if (!(modifRejecter.SendOnLineChangeClean(MyNetStream, netRd, notificationID))) {
                    Form1.OPCLog.Error("IsaComCipResThread: AcceptDownloadedModification, IP:" +
                        hostName + " R:" + resourceNumber + ", AcceptDownloadedModification(false) - Clean ERROR: " + modifRejecter.RetCheck);
                    theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                    resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                }
                else {
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" +
                        hostName + " R:" + resourceNumber + ", AcceptDownloadedModification : CLEAN sent successfully after prior error");
                    theRequest.Value = new ValueQT(true, EnumQuality.QUALITY_BAD, DateTime.UtcNow);
                }
            }

            return resultCode;
        }

        /// <summary>
        /// Uploads three target files in turn: SYM, UDAT and EZS. Each is probed with a zero-size
        /// read at offset 0 to learn FileSize, then read in packets of at most
        /// clientToServerMaxSize. Each is written to &lt;folder&gt;\&lt;ResName&gt;_IDS followed by
        /// the resource number as three digits and 01, 02 or 03; for resource 7 the SYM file ends
        /// in _IDS00701. A file missing on the target is skipped with a warning, but a failed
        /// packet stops the upload with E_FAIL.
        /// </summary>
        private Softing.OPCToolbox.EnumResultCode ExecuteUploadFiles(IsaRequest theRequest) {
            var isError = false;
            var resultCode = Softing.OPCToolbox.EnumResultCode.S_OK;
            var theNetRequest = new CipUploadFilePacket();

            var packetFileData = new ArrayList();

            Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Uploading Files from target");

            // File SYM
            var theUploadPath = (string)theRequest.Value.Data;
            if (theUploadPath.Contains("\0")) {
                theUploadPath = theUploadPath.Replace("\0", "");
            }

            var symbols_found = true;

            if (!(theNetRequest.SendUploadFilePacket(MyNetStream, netRd, resourceNumber, "SYM", 0, 0, notificationID))) {
                symbols_found = false;
                Form1.OPCLog.Warn("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", UploadFilesRequest : No SYMBOLS file on target");
            }

            if (symbols_found) {
                uint tmpByteOffset = 0;
                // Example: FileSize 2500 with a limit of 1000 reads 1000, 1000 and 500 bytes at
                // offsets 0, 1000 and 2000, appending each FileData block to packetFileData.
                var remainingSize = theNetRequest.FileSize;
                uint tmpPacketSize = 0;

                // The buffer is shared by the three files, so it is cleared before each one.
                packetFileData.Clear();

                while (remainingSize > 0 && !isError) {
                    tmpPacketSize = remainingSize;
                    if (tmpPacketSize > clientToServerMaxSize) {
                        tmpPacketSize = clientToServerMaxSize;
                    }

                    if (!(theNetRequest.SendUploadFilePacket(
                        MyNetStream, netRd, resourceNumber, "SYM", tmpPacketSize, tmpByteOffset, notificationID))) {
                        isError = true;
                        remainingSize = 0;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipUploadFilePacket ERROR: " + theNetRequest.RetCheck);
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    }
                    else {
                        remainingSize -= tmpPacketSize;
                        tmpByteOffset += tmpPacketSize;
                        packetFileData.AddRange(theNetRequest.FileData);
                    }
                }
            }

            if (symbols_found && !isError) {
                var szPath1 = theUploadPath;
                szPath1 += "\\";
                szPath1 += ResName;
                szPath1 += "_IDS";
                szPath1 += resourceNumber.ToString("D3");
                szPath1 += "01";
                var tmpFileInfo1 = new FileInfo(szPath1);
                // FileInfo.Create truncates an existing file of the same name, so a new upload
                // replaces the old copy.
                var tmpFileStream1 = tmpFileInfo1.Create();
                var tmpBinWriter1 = new BinaryWriter((Stream)tmpFileStream1);
                var tmpBuffWrite1 = new Byte[packetFileData.Count];
                packetFileData.CopyTo(tmpBuffWrite1);
                tmpBinWriter1.Write(tmpBuffWrite1);
                tmpBinWriter1.Close();
                Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Uploaded successfully file : " + szPath1);
            }

            if (isError) {
                return resultCode;
            }

            // File UDAT
            var udat_found = true;

            if (!(theNetRequest.SendUploadFilePacket(MyNetStream, netRd, resourceNumber, "UDAT", 0, 0, notificationID))) {
                udat_found = false;
                Form1.OPCLog.Warn("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", UploadFilesRequest : No USER DATA file on target");
            }

            if (udat_found) {
                uint tmpByteOffset = 0;
                var remainingSize = theNetRequest.FileSize;
                uint tmpPacketSize = 0;

                packetFileData.Clear();

                while (remainingSize > 0 && !isError) {
                    tmpPacketSize = remainingSize;
                    if (tmpPacketSize > clientToServerMaxSize) {
                        tmpPacketSize = clientToServerMaxSize;
                    }

                    if (!(theNetRequest.SendUploadFilePacket(
                        MyNetStream, netRd, resourceNumber, "UDAT", tmpPacketSize, tmpByteOffset, notificationID))) {
                        isError = true;
                        remainingSize = 0;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipUploadFilePacket ERROR: " + theNetRequest.RetCheck);
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    }
                    else {
                        remainingSize -= tmpPacketSize;
                        tmpByteOffset += tmpPacketSize;
                        packetFileData.AddRange(theNetRequest.FileData);
                    }
                }
            }

            if (udat_found && !isError) {
                var szPath1 = theUploadPath;
                szPath1 += "\\";
                szPath1 += ResName;
                szPath1 += "_IDS";
                szPath1 += resourceNumber.ToString("D3");
                szPath1 += "02";
                var tmpFileInfo1 = new FileInfo(szPath1);
                var tmpFileStream1 = tmpFileInfo1.Create();
                var tmpBinWriter1 = new BinaryWriter((Stream)tmpFileStream1);
                var tmpBuffWrite1 = new Byte[packetFileData.Count];
                packetFileData.CopyTo(tmpBuffWrite1);
                tmpBinWriter1.Write(tmpBuffWrite1);
                tmpBinWriter1.Close();
                Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Uploaded successfully file : " + szPath1);
            }

            if (isError) {
                return resultCode;
            }

            // File EZS
            var ezs_found = true;

            if (!(theNetRequest.SendUploadFilePacket(MyNetStream, netRd, resourceNumber, "EZS", 0, 0, notificationID))) {
                ezs_found = false;
                Form1.OPCLog.Warn("IsaComCipResThread: IP:" +
                    hostName + " Res:" + resourceNumber + ", UploadFilesRequest : No EMBEDDED ZIPPED SOURCE file on target");
            }

            if (ezs_found) {
                uint tmpByteOffset = 0;
                var remainingSize = theNetRequest.FileSize;
                uint tmpPacketSize = 0;

                packetFileData.Clear();

                while (remainingSize > 0 && !isError) {
                    tmpPacketSize = remainingSize;
                    if (tmpPacketSize > clientToServerMaxSize) {
                        tmpPacketSize = clientToServerMaxSize;
                    }

                    if (!(theNetRequest.SendUploadFilePacket(
                        MyNetStream, netRd, resourceNumber, "EZS", tmpPacketSize, tmpByteOffset, notificationID))) {
                        isError = true;
                        remainingSize = 0;
                        Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", CipUploadFilePacket ERROR: " + theNetRequest.RetCheck);
                        resultCode = Softing.OPCToolbox.EnumResultCode.E_FAIL;
                    }
                    else {
                        remainingSize -= tmpPacketSize;
                        tmpByteOffset += tmpPacketSize;
                        packetFileData.AddRange(theNetRequest.FileData);
                    }
                }
            }

            if (ezs_found && !isError) {
                var szPath1 = theUploadPath;
                szPath1 += "\\";
                szPath1 += ResName;
                szPath1 += "_IDS";
                szPath1 += resourceNumber.ToString("D3");
                szPath1 += "03";
                var tmpFileInfo1 = new FileInfo(szPath1);
                var tmpFileStream1 = tmpFileInfo1.Create();
                var tmpBinWriter1 = new BinaryWriter((Stream)tmpFileStream1);
                var tmpBuffWrite1 = new Byte[packetFileData.Count];
                packetFileData.CopyTo(tmpBuffWrite1);
                tmpBinWriter1.Write(tmpBuffWrite1);
                tmpBinWriter1.Close();
                Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Uploaded successfully file : " + szPath1);
            }

            return resultCode;
        }
        #endregion

        /// <summary>
        /// Writes 0 to ISA_SYSVA_RESMODE as a one-byte value through the shared write request. The
        /// hot-restart restore calls it before checking and restoring data.
        /// </summary>
        private bool PutResourceToFrozenMode() {
            var requestToTarget = new Hashtable();

            var writeRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUsint);
            writeRequest.VA = ISA_SYSVA_RESMODE;
            writeRequest.ValueByte = 0;
            requestToTarget.Add(writeRequest.VA, writeRequest);

            bool writeToDisk = false;
            if ((resCapabilities & 4) != 0) {
                writeToDisk = true;
            }

            if (!(MyWriteRequest.SendRequest(MyNetStream, netRd, requestToTarget, writeToDisk))) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                    hostName + " Res:" + resourceNumber + ", PutResourceToFrozenMode : WRITE ERROR with the target: " + MyWriteRequest.RetCheck);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes 3 to the same address to return the resource to real-time mode at the end of a
        /// hot-restart restore.
        /// </summary>
        private bool PutResourceToRealTimeMode() {
            var requestToTarget = new Hashtable();

            var writeRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUsint);
            writeRequest.VA = ISA_SYSVA_RESMODE;
            writeRequest.ValueByte = 3;
            requestToTarget.Add(writeRequest.VA, writeRequest);

            bool writeToDisk = false;
            if ((resCapabilities & 4) != 0) {
                writeToDisk = true;
            }

            if (!(MyWriteRequest.SendRequest(MyNetStream, netRd, requestToTarget, writeToDisk))) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                    hostName + " Res:" + resourceNumber + ", PutResourceToRealTimeMode : WRITE ERROR with the target: " + MyWriteRequest.RetCheck);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills TheWriteRequest from the OPC value and returns true when the value cannot be
        /// written. A plain variable needs a client value of exactly the matching CLR type: bool,
        /// sbyte, byte, short, ushort, int, uint, long, ulong, float, double, string or DateTime.
        /// No conversion is attempted, so an int sent to an INT variable is rejected. A bit field
        /// reads its containing word, changes one bit, and writes the whole word back.
        /// </summary>
        private bool EnterValueToWriteInRequest(IsaRequest theOpcRequest, ReadWriteRequest TheWriteRequest, Hashtable writeRequestList) {
            var isWriteErrors = false;
            // For a bit field, the base word comes from an earlier write to the same VA in this
            // packet, else from the read cache, else 0. WriteBit then applies the boolean at
            // BitFieldPosition, so two bit writes to one word in a batch combine instead of the
            // second erasing the first.
            if (theOpcRequest.AddressSpaceElement.isBitField) {
                var i = theOpcRequest.AddressSpaceElement.IsaVarVa;
                var bytePos = theOpcRequest.AddressSpaceElement.BitFieldPosition;

                var lockWasTaken = false;
                // The cache lock is held while the base word is read from ReadAnswerCache.
                var temp = ReadAnswerCache.AcquireLock();
                try {
                    Monitor.Enter(temp, ref lockWasTaken);
                    switch (theOpcRequest.AddressSpaceElement.ElementOriginalType) {
                        case IsaVariableIXLSimpleType.IsaSint: {
                                TheWriteRequest.ValueSbyte = 0;
                                if (writeRequestList.Contains(i)) {
                                    var readInPacket = (ReadWriteRequest)writeRequestList[i];
                                    TheWriteRequest.ValueSbyte = readInPacket.ValueSbyte;
                                }
                                else if (ReadAnswerCache.IsInCacheVA(i)) {
                                    TheWriteRequest.ValueSbyte = ReadAnswerCache[i].ValueSbyte;
                                }
                                var currentValue = new BitFieldValue(TheWriteRequest.ValueSbyte);
                                currentValue.WriteBit(bytePos, (bool)theOpcRequest.Value.Data);
                                TheWriteRequest.ValueSbyte = currentValue.ValueSbyte;
                                break;
                            }

                        case IsaVariableIXLSimpleType.IsaUsint: {
                                TheWriteRequest.ValueByte = 0;
                                if (writeRequestList.Contains(i)) {
                                    var readInPacket = (ReadWriteRequest)writeRequestList[i];
                                    TheWriteRequest.ValueByte = readInPacket.ValueByte;
                                }
                                else if (ReadAnswerCache.IsInCacheVA(i)) {
                                    TheWriteRequest.ValueByte = ReadAnswerCache[i].ValueByte;
                                }
                                var currentValue = new BitFieldValue(TheWriteRequest.ValueByte);
                                currentValue.WriteBit(bytePos, (bool)theOpcRequest.Value.Data);
                                TheWriteRequest.ValueByte = currentValue.ValueByte;
                                break;
                            }

                        case IsaVariableIXLSimpleType.IsaInt: {
                                TheWriteRequest.ValueInt16 = 0;
                                if (writeRequestList.Contains(i)) {
                                    var readInPacket = (ReadWriteRequest)writeRequestList[i];
                                    TheWriteRequest.ValueInt16 = readInPacket.ValueInt16;
                                }
                                else if (ReadAnswerCache.IsInCacheVA(i)) {
                                    TheWriteRequest.ValueInt16 = ReadAnswerCache[i].ValueInt16;
                                }
                                var currentValue = new BitFieldValue(TheWriteRequest.ValueInt16);
                                currentValue.WriteBit(bytePos, (bool)theOpcRequest.Value.Data);
                                TheWriteRequest.ValueInt16 = currentValue.ValueInt16;
                                break;
                            }

                        case IsaVariableIXLSimpleType.IsaUint: {
                                TheWriteRequest.ValueUInt16 = 0;
                                if (writeRequestList.Contains(i)) {
                                    var readInPacket = (ReadWriteRequest)writeRequestList[i];
                                    TheWriteRequest.ValueUInt16 = readInPacket.ValueUInt16;
                                }
                                else if (ReadAnswerCache.IsInCacheVA(i)) {
                                    TheWriteRequest.ValueUInt16 = ReadAnswerCache[i].ValueUInt16;
                                }
                                var currentValue = new BitFieldValue(TheWriteRequest.ValueUInt16);
                                currentValue.WriteBit(bytePos, (bool)theOpcRequest.Value.Data);
                                TheWriteRequest.ValueUInt16 = currentValue.ValueUInt16;
                                break;
                            }

                        case IsaVariableIXLSimpleType.IsaDint: {
                                TheWriteRequest.ValueInt32 = 0;
                                if (writeRequestList.Contains(i)) {
                                    var readInPacket = (ReadWriteRequest)writeRequestList[i];
                                    TheWriteRequest.ValueInt32 = readInPacket.ValueInt32;
                                }
                                else if (ReadAnswerCache.IsInCacheVA(i)) {
                                    TheWriteRequest.ValueInt32 = ReadAnswerCache[i].ValueInt32;
                                }
                                var currentValue = new BitFieldValue(TheWriteRequest.ValueInt32);
                                currentValue.WriteBit(bytePos, (bool)theOpcRequest.Value.Data);
                                TheWriteRequest.ValueInt32 = currentValue.ValueInt32;
                                break;
                            }

                        case IsaVariableIXLSimpleType.IsaUdint: {
                                TheWriteRequest.ValueUInt32 = 0;
                                if (writeRequestList.Contains(i)) {
                                    var readInPacket = (ReadWriteRequest)writeRequestList[i];
                                    TheWriteRequest.ValueUInt32 = readInPacket.ValueUInt32;
                                }
                                else if (ReadAnswerCache.IsInCacheVA(i)) {
                                    TheWriteRequest.ValueUInt32 = ReadAnswerCache[i].ValueUInt32;
                                }
                                var currentValue = new BitFieldValue(TheWriteRequest.ValueUInt32);
                                currentValue.WriteBit(bytePos, (bool)theOpcRequest.Value.Data);
                                TheWriteRequest.ValueUInt32 = currentValue.ValueUInt32;
                                break;
                            }

                        case IsaVariableIXLSimpleType.IsaLint: {
                                TheWriteRequest.ValueInt64 = 0;
                                if (writeRequestList.Contains(i)) {
                                    var readInPacket = (ReadWriteRequest)writeRequestList[i];
                                    TheWriteRequest.ValueInt64 = readInPacket.ValueInt64;
                                }
                                else if (ReadAnswerCache.IsInCacheVA(i)) {
                                    TheWriteRequest.ValueInt64 = ReadAnswerCache[i].ValueInt64;
                                }
                                var currentValue = new BitFieldValue(TheWriteRequest.ValueInt64);
                                currentValue.WriteBit(bytePos, (bool)theOpcRequest.Value.Data);
                                TheWriteRequest.ValueInt64 = currentValue.ValueInt64;
                                break;
                            }

                        case IsaVariableIXLSimpleType.IsaUlint: {
                                TheWriteRequest.ValueUInt64 = 0;
                                if (writeRequestList.Contains(i)) {
                                    var readInPacket = (ReadWriteRequest)writeRequestList[i];
                                    TheWriteRequest.ValueUInt64 = readInPacket.ValueUInt64;
                                }
                                else if (ReadAnswerCache.IsInCacheVA(i)) {
                                    TheWriteRequest.ValueUInt64 = ReadAnswerCache[i].ValueUInt64;
                                }
                                var currentValue = new BitFieldValue(TheWriteRequest.ValueUInt64);
                                currentValue.WriteBit(bytePos, (bool)theOpcRequest.Value.Data);
                                TheWriteRequest.ValueUInt64 = currentValue.ValueUInt64;
                                break;
                            }

                        // Only integer containers can hold bit fields; every other type is
                        // reported as a write error.
                        case IsaVariableIXLSimpleType.IsaBool:
                        case IsaVariableIXLSimpleType.IsaTime:
                        case IsaVariableIXLSimpleType.IsaReal:
                        case IsaVariableIXLSimpleType.IsaString:
                        case IsaVariableIXLSimpleType.IsaDate:
                        case IsaVariableIXLSimpleType.IsaLreal: {
                                isWriteErrors = true;
                                break;
                            }

                        default: {
                                isWriteErrors = true;
                                break;
                            }
                    }
                }
                finally {
                    if (lockWasTaken) Monitor.Exit(temp);
                }
            }
            else {
                switch (theOpcRequest.AddressSpaceElement.IsaVarIXLSimpleType) {
                    case IsaVariableIXLSimpleType.IsaBool: {
                            if (theOpcRequest.Value.Data is bool) {
                                TheWriteRequest.ValueBool = (bool)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    case IsaVariableIXLSimpleType.IsaSint: {
                            if (theOpcRequest.Value.Data is sbyte) {
                                TheWriteRequest.ValueSbyte = (sbyte)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    case IsaVariableIXLSimpleType.IsaUsint: {
                            if (theOpcRequest.Value.Data is byte) {
                                TheWriteRequest.ValueByte = (byte)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    case IsaVariableIXLSimpleType.IsaInt: {
                            if (theOpcRequest.Value.Data is short) {
                                TheWriteRequest.ValueInt16 = (short)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    case IsaVariableIXLSimpleType.IsaUint: {
                            if (theOpcRequest.Value.Data is UInt16) {
                                TheWriteRequest.ValueUInt16 = (UInt16)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    case IsaVariableIXLSimpleType.IsaDint: {
                            if (theOpcRequest.Value.Data is int) {
                                TheWriteRequest.ValueInt32 = (int)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    case IsaVariableIXLSimpleType.IsaReal: {
                            if (theOpcRequest.Value.Data is float) {
                                TheWriteRequest.ValueFloat = (float)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    // TIME and UDINT both need a UInt32 client value.
                    case IsaVariableIXLSimpleType.IsaTime:
                    case IsaVariableIXLSimpleType.IsaUdint: {
                            if (theOpcRequest.Value.Data is UInt32) {
                                TheWriteRequest.ValueUInt32 = (UInt32)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    // DATE values are sent as whole seconds after TIME_T_REF and must lie between
                    // TIME_T_REF and TIME_T_MAX. For example, TIME_T_REF plus 90.7 seconds is sent
                    // as 90, because the integer division truncates.
                    case IsaVariableIXLSimpleType.IsaDate: {
                            if (theOpcRequest.Value.Data is DateTime) {
                                DateTime dateTimeToSend = (DateTime)theOpcRequest.Value.Data;
                                if ((dateTimeToSend >= TIME_T_REF) && (dateTimeToSend <= TIME_T_MAX)) {
                                    long tmpResult = dateTimeToSend.Ticks;
                                    tmpResult -= TIME_T_REF.Ticks;
                                    tmpResult /= TimeSpan.TicksPerSecond;
                                    UInt32 uTimeSpan = (UInt32)tmpResult;
                                    TheWriteRequest.ValueUInt32 = uTimeSpan;
                                }
                                else {
                                    isWriteErrors = true;
                                }
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    case IsaVariableIXLSimpleType.IsaLreal: {
                            if (theOpcRequest.Value.Data is double) {
                                TheWriteRequest.ValueDouble = (double)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    case IsaVariableIXLSimpleType.IsaLint: {
                            if (theOpcRequest.Value.Data is long) {
                                TheWriteRequest.ValueInt64 = (long)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    case IsaVariableIXLSimpleType.IsaUlint: {
                            if (theOpcRequest.Value.Data is UInt64) {
                                TheWriteRequest.ValueUInt64 = (UInt64)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }

                    case IsaVariableIXLSimpleType.IsaString: {
                            if (theOpcRequest.Value.Data is string) {
                                TheWriteRequest.ValueString = (string)theOpcRequest.Value.Data;
                            }
                            else {
                                isWriteErrors = true;
                            }
                            break;
                        }
                }
            }
            return isWriteErrors;
        }

        /// <summary>
        /// Builds the thread over the shared queues and caches handed to the base class. resCrc
        /// starts from the rdcc argument and is later compared with the target's resource CRC to
        /// set targetHasMatchedVersion. Port and password come from the management thread, and the
        /// state starts NotRunning until a dialog is opened.
        /// </summary>
        public IsaComCipResThread(ResourceDescriptor theResInfo, ReadRequestList inputReadRequest, IsaComList inputRequest,
                ReadRequestCache outputReadAnswer, LockCache outputLockList, int minClientRefreshRate,
                UInt32 rdcc, bool isBigEndian, IsaComCipCmgThread theConfigCmgThread, ParamContainer theParams, Isa5Loader theSymbolsLoader) :
                base(theResInfo, inputReadRequest, inputRequest, outputReadAnswer, outputLockList, minClientRefreshRate,
                rdcc, isBigEndian, theConfigCmgThread, theParams, theSymbolsLoader) {
            resCrc = rdcc;
            resourceState = IsaResourceState.IsaResStateNotRunning;

            messageDurationTime = new DurationStats(100);
            minimumClientRefreshRate = minClientRefreshRate;
            TcpPortNumber = theConfigCmgThread.TcpPortNumber;
            var password = theConfigCmgThread.Password;

            InitValue(myResInfo, theParams, inputRequest, password);

            targetIsBigEndian = isBigEndian;

            myCmgThread = theConfigCmgThread;

            _myRxHeader = new CipCommonHeader(notificationID);
            myRxHeader = _myRxHeader;
            myRxGeneric = new CipGenericAnswerBody();

            // Custom command results are tied to this resource number for the thread's lifetime.
            lastCustomCommandResults = new CipCustomCommand(resourceNumber);
        }

        #region Threads Functions
        /// <summary>
        /// Byte order used when reading the RDCC and module CRCs out of project files during
        /// modifications.
        /// </summary>
        private readonly bool targetIsBigEndian;

        /// <summary>
        /// Thread body; it holds MutexThreadEnd until it exits. Each outer pass connects, opens a
        /// dialog, and runs the inner loop until a stop, an IP switch, a connection loss, or
        /// NotRunning with both queues empty. The catch blocks fail the request in progress and may
        /// request the secondary IP. The finally block waits one second and resets connection state
        /// before the next pass.
        /// </summary>
        public override void Run() {
            myComThread.Priority = ThreadPriority.Normal;

            Form1.OPCLog.Info($"IsaComCipResThread: STARTED, IP:{hostName} Res:{resourceNumber}");

            opcRequestVarList.MutexThreadEnd.WaitOne();
            IsaRequest lastRequest = null;

            bool justStarted = true;
            TargetRunning = false;
            bool connectToSecondaryIP = false;

            var myCmgThread2 = (IsaComCipCmgThread)myCmgThread; // to avoid repeated casting

            while (!opcRequestVarList.StopThread) {
                TargetRunning = ConnectToCommunicationChannel();

                try {
                    if (TargetRunning) {
                        try {
                            // A dialog failure leaves TargetRunning true but the state NotRunning.
                            // The inner loop then answers queued work as out of service through
                            // the handlers' gates and exits once both queues are empty.
                            if (!ConnectToLogicalModule()) {
                                resourceState = IsaResourceState.IsaResStateNotRunning;
                            }
                        }
                        catch (IOException) {
                            TargetRunning = false;
                        }
                    }

                    var lastTime = DateTime.UtcNow;
                    // The loop continues while not stopped, not switching IP and connected, and
                    // either the resource is not NotRunning or one of the queues still holds work.
                    // Queued requests are therefore answered even after the resource stops.
                    do {
                        // Refreshes currentCommState from IDeviceConnect on every pass, which
                        // RefreshLockFlag checks before asking for locks.
                        UpdateCommunicationStateMachine();

                        var currentTime = DateTime.UtcNow;
                        if (opcRequestVarList.Count > 0) {
                            if (!isOtherRequestQueueTooBig && opcRequestVarList.Count > MAX_FOR_QUEUE_TOO_BIG) {
                                Form1.OPCLog.Error($"IsaComCipResThread: IP:{hostName} RES:{resourceNumber}, Exceeding polling rate capacity, queue size = {opcRequestVarList.Count}");
                                isOtherRequestQueueTooBig = true;
                            }
                            else if (opcRequestVarList.Count < HYSTERESIS_FOR_QUEUE_TOO_BIG) {
                                isOtherRequestQueueTooBig = false;
                            }
                            // lastRequest is set while a command runs, so the catch blocks can
                            // fail that command if it throws.
                            lastRequest = opcRequestVarList[0];
                            ExecuteIsaRequest(lastRequest);
                            lastRequest = null;
                            totalRequestCount++;
                        }

                        if (opcReadRequestVarList.Count > 0) {
                            int increaseReadVariableCount = 1;
                            bool requestedVariableCountIsOk = false;
                            var nextRequest = opcReadRequestVarList[0];
                            // Lock-list marker: refresh the lock flags, stamp the time on the read
                            // list and drop the marker.
                            if (nextRequest.VA == LOCK_LIST_REQUEST_VA) {
                                Form1.OPCLog.Debug("IsaComResThread: Getting list of LOCK");
                                RefreshLockFlag();
                                opcReadRequestVarList.LockTimestamp = DateTime.UtcNow;
                                opcReadRequestVarList.RemoveAt(0);
                            }
                            else {
                                var stillReadRequestToDo = false;
                                requestedVariableCountIsOk = ExecuteReadRequest(ref increaseReadVariableCount, ref stillReadRequestToDo);

                                totalVariableCount = readVariableCount + writeVariableCount;
                                totalRequestCount++;
                                // Keeps the largest distinct-VA packet seen so far on the read
                                // list.
                                if (increaseReadVariableCount > opcReadRequestVarList.ReadPacketSizeMaxCount) {
                                    opcReadRequestVarList.ReadPacketSizeMaxCount = increaseReadVariableCount;
                                }

                                // After a full packet, further reads are sent at once instead of
                                // waiting for the next pass. The count is the ceiling of the
                                // remaining cached variables over the packet size. With 200 cached
                                // VAs and 75 per packet, (200 - 75) / 75 is 1 remainder 50, so up
                                // to 2 more reads, stopping early when the queue empties.
                                if (requestedVariableCountIsOk) {
                                    if (stillReadRequestToDo && increaseReadVariableCount != 0) {
                                        var totalNumberOfToVarToDo = ReadAnswerCache.CacheSize() - increaseReadVariableCount;
                                        var requestToReDo = totalNumberOfToVarToDo / increaseReadVariableCount;
                                        if ((totalNumberOfToVarToDo % increaseReadVariableCount) != 0) {
                                            requestToReDo++;
                                        }

                                        while (requestToReDo > 0 && stillReadRequestToDo) {
                                            ExecuteReadRequest(ref increaseReadVariableCount, ref stillReadRequestToDo);
                                            requestToReDo--;

                                            totalVariableCount = readVariableCount + writeVariableCount;
                                            totalRequestCount++;
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            // Idle read queue: wait the client refresh rate before the next pass.
                            Thread.Sleep(minimumClientRefreshRate);
                        }

                        TimeSpan span = currentTime - lastTime;
                        // Runs on the first pass with a live resource, then whenever 29 seconds
                        // have passed. lastTime moves only when the update actually ran, so a
                        // NotRunning resource keeps it due.
                        if (span.TotalSeconds >= 29 || justStarted) {
                            if (TargetRunning && (resourceState != IsaResourceState.IsaResStateNotRunning)) {
                                justStarted = false;
                                HalfMinuteUpdate();
                                lastTime = DateTime.UtcNow;
                            }
                        }

                        // A change of address chosen by the management thread ends the inner loop,
                        // so the next connection uses the other address.
                        if (myCmgThread2.CmgUsingSecondaryIP != usingSecondaryIP) {
                            connectToSecondaryIP = true;
                        }
                    } while ((!opcRequestVarList.StopThread) && (!connectToSecondaryIP) && ((TargetRunning)
                            && ((resourceState != IsaResourceState.IsaResStateNotRunning)
                                || ((opcRequestVarList.Count != 0) || (opcReadRequestVarList.Count != 0)))));

                    if (TargetRunning) {
                        if (opcRequestVarList.StopThread) {
                            Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Disconnecting, thread has been stopped");
                        }
                        else if (connectToSecondaryIP) {
                            Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Disconnecting, must use alternate IP address");
                        }
                        else if (resourceState == IsaResourceState.IsaResStateNotRunning) {
                            Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber + ", Disconnecting, resource not running");
                        }

                        Form1.OPCLog.Info(
                            "IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                            "Before Sending Stop Dialog"
                        );
                        // A stop-dialog request is sent on every orderly exit while still
                        // connected; its outcome is only logged.
                        if (SendCipStopDialogRequest(MyNetStream, netRd)) {
                            Form1.OPCLog.Info("IsaComCipResThread: IP:" +
                               hostName + " Res:" + resourceNumber + ", STOP DIALOG sent successfully");
                        }
                        else {
                            Form1.OPCLog.Info("IsaComCipResThread: IP:" +
                               hostName + " Res:" + resourceNumber + ",STOP DIALOG sent Failed");
                        }
                    }
                }
                catch (ThreadAbortException threadAbord) {
                    // A thread abort also ends the outer loop by setting StopThread.
                    opcRequestVarList.StopThread = true;
                    threadAbord.GetHashCode();
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName + ", Aborted Thread Occured");
                }
                catch (SocketException socketException) {
                    Form1.OPCLog.Error(
                        "IsaComCipResThread: SocketException: IP: " + hostName + " Res: " + resourceNumber + " :: " + socketException);
                    // The command in progress is answered from the cache with COMM_FAILURE
                    // quality, failed and dequeued, so it is not repeated after reconnecting.
                    if (lastRequest != null) {
                        var tmpValue = GetValueFromCache(lastRequest);
                        tmpValue.Quality = EnumQuality.QUALITY_COMM_FAILURE;
                        GiveAnAnswerToOpcServer(lastRequest, tmpValue);
                        lastRequest.Result = EnumResultCode.E_FAIL;
                        lastRequest.Complete();
                        if (opcRequestVarList.Count > 0) {
                            opcRequestVarList.RemoveAt(0);
                        }
                        lastRequest = null;
                    }
                    TargetRunning = false;

                    // A switch of address is requested only when redundancy is enabled,
                    // isSecondaryIP is set, and the management thread's ConnectToSecondaryIP is
                    // not.
                    if (!myCmgThread2.ConnectToSecondaryIP && myCmgThread2.RedondancyEnabled && isSecondaryIP) {
                        connectToSecondaryIP = true;
                    }
                }
                catch (IOException ioException) {
                    ioException.GetHashCode();
                    Form1.OPCLog.Info("IsaComCipResThread: Catching IOException");
                    if (lastRequest != null) {
                        var tmpValue = GetValueFromCache(lastRequest);
                        tmpValue.Quality = EnumQuality.QUALITY_COMM_FAILURE;
                        GiveAnAnswerToOpcServer(lastRequest, tmpValue);
                        lastRequest.Result = EnumResultCode.E_FAIL;
                        lastRequest.Complete();
                        if (opcRequestVarList.Count > 0) {
                            opcRequestVarList.RemoveAt(0);
                        }
                        lastRequest = null;
                    }
                    TargetRunning = false;

                    if (!myCmgThread2.ConnectToSecondaryIP && myCmgThread2.RedondancyEnabled && isSecondaryIP) {
                        connectToSecondaryIP = true;
                    }
                }
                catch (Exception e) {
                    Form1.OPCLog.Error("IsaComCipResThread: Generic Exception: IP:" + hostName + " Res: " + resourceNumber + " :: " + e);
                    if (lastRequest != null) {
                        var tmpValue = GetValueFromCache(lastRequest);
                        tmpValue.Quality = EnumQuality.QUALITY_COMM_FAILURE;
                        GiveAnAnswerToOpcServer(lastRequest, tmpValue);
                        lastRequest.Result = EnumResultCode.E_FAIL;
                        lastRequest.Complete();
                        if (opcRequestVarList.Count > 0) {
                            opcRequestVarList.RemoveAt(0);
                        }
                        lastRequest = null;
                    }
                    TargetRunning = false;

                    if (!myCmgThread2.ConnectToSecondaryIP && myCmgThread2.RedondancyEnabled && isSecondaryIP) {
                        connectToSecondaryIP = true;
                    }
                }
                finally {
                    // Unless the thread is stopping, it waits MAX_FOR_QUEUE_TOO_BIG milliseconds
                    // (one second) before reconnecting.
                    if (!opcRequestVarList.StopThread) {
                        if ((!TargetRunning) || connectToSecondaryIP) {
                            if (!TargetRunning) {
                                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName + ", Connection lost");
                            }
                            if (connectToSecondaryIP) {
                                Form1.OPCLog.Warn("IsaComCipResThread: IP:" + hostName + ", Will change IP address");
                            }
                        }
                        else {
                            Form1.OPCLog.Error("IsaComCipResThread: Resource not running, will try start dialog in 1 second... Res: " + resourceNumber);
                        }

                        Thread.Sleep(MAX_FOR_QUEUE_TOO_BIG);
                    }

                    // Every pass ends disconnected: command status IDLE, state NotRunning, and
                    // NOT_CONNECTED published on the read list.
                    CloseConnection();
                    opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
                    resourceState = IsaResourceState.IsaResStateNotRunning;
                    TargetRunning = false;
                    connectToSecondaryIP = false;
                    currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                    opcReadRequestVarList.ResCommState = currentCommState;
                }
            }

            // Released only after the outer loop has ended.
            opcRequestVarList.MutexThreadEnd.ReleaseMutex();
            Form1.OPCLog.Debug($"IsaComCipResThread: STOPPED,  IP:{hostName} Res:{resourceNumber}" + "Exitting");
        }

        /// <summary>
        /// Besides the base cleanup, closes the reader and disposes the lazily created read and
        /// write requests, so the next connection starts with new objects.
        /// </summary>
        protected override void CloseConnection() {
            base.CloseConnection();
            if (netRd != null) {
                netRd.Close();
                netRd = null;
            }
            if (!(_myWriteRequest == null)) {
                _myWriteRequest.Dispose();
                _myWriteRequest = null;
            }
            if (!(_myReadRequest == null)) {
                _myReadRequest.Dispose();
                _myReadRequest = null;
            }
        }

        /// <summary>
        /// Whether the channel is usable is taken from IDeviceConnect, and any exception counts as
        /// not connected. A new connect-answer frame is made on each attempt for
        /// ConnectToLogicalModule.
        /// </summary>
        protected override bool ConnectToCommunicationChannel() {
            try {
                myRxConnect = new CipConnectAnswerFrame();

                return IDeviceConnect.IsConnected();
            }
            catch (System.Net.Sockets.SocketException s) {
                Form1.OPCLog.Info("IsaComCipResThread: SocketException :" + s);
                return false;
            }
            catch (Exception e) {
                Form1.OPCLog.Info("IsaComCipResThread: Exception :" + e);
                return false;
            }
        }

        /// <summary>
        /// Maps the connection status to RES_RUNNING or NOT_CONNECTED and publishes it on the read
        /// list.
        /// </summary>
        protected override void UpdateCommunicationStateMachine() {
            var aux = IDeviceConnect.IsConnected();
            if (aux) {
                currentCommState = IsaCommunicationState.IsaComState_RES_RUNNING;
            }
            else {
                currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
            }
            opcReadRequestVarList.ResCommState = currentCommState;
        }

        /// <summary>
        /// Opens the dialog and negotiates the session in order: start dialog, password check when
        /// a password is set, capabilities, RDCC, and buffer sizes when RDCC is above 7. Any
        /// failure returns false. It ends by comparing the running resource CRC with resCrc to
        /// decide targetHasMatchedVersion.
        /// </summary>
        protected override bool ConnectToLogicalModule() {
            //send the start dialog request
            if (SendCipStartDialogRequest(MyNetStream, netRd, resourceNumber, myRxConnect.DialogVersion)) {
                resourceState = IsaResourceState.IsaResStateStarted;
                Form1.OPCLog.Info("IsaComCipResThread: START DIALOG DONE, IP:" + hostName + " Res:" + resourceNumber);
            }
            else {
                resourceState = IsaResourceState.IsaResStateNotRunning;
                Form1.OPCLog.Info("IsaComCipResThread: IP:" +
                    hostName + " Res:" + resourceNumber + ", COULD NOT start a dialog");
                return false;
            }

            //send the password if we have one
            if (password.Length != 0) {
                var passwordSender = new CipPasswordCheck();
                if (passwordSender.SendPasswordCheck(MyNetStream, netRd, password, notificationID)) {
                    Form1.OPCLog.Info("IsaComCipResThread: IP:" +
                       hostName + " Res:" + resourceNumber + " Target is password protected, password set OK");
                }
                else {
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + " Target is password protected, password set ERROR");
                    return false;
                }
            }
            else {
                Form1.OPCLog.Info("IsaComCipResThread: IP:" + hostName +
                     " Res:" + resourceNumber + " Target is NOT password protected");
            }

            //Get the capabilities of the resource
            var resourceCapabilitiesGetter = new CipResourceGetCapabilities();
            if (!(resourceCapabilitiesGetter.SendResourceGetCapabilities(MyNetStream, netRd, notificationID))) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" + hostName +
                    " Res:" + resourceNumber + ", Get resource CAPABILITIES ERROR: " + resourceCapabilitiesGetter.RetCheck);
                return false;
            }

            resVerMajor = resourceCapabilitiesGetter.ResourceVersionMajor;
            resVerMinor = resourceCapabilitiesGetter.ResourceVersionMinor;
            resCapabilities = resourceCapabilitiesGetter.ResourceCapabilities;
            // Capabilities are also stored on the management thread, where ExecuteSetCycleTime
            // reads them back.
            myCmgThread.ResCapabilities = resCapabilities;
            myCmgThread.ResCapabilitiesGotten = true;

            Form1.OPCLog.Info("IsaComCipResThread:  IP:" +
                hostName + " Res:" + resourceNumber + ", Resource Major Version = " +
                resVerMajor + ", Minor Version = " + resVerMinor + ", Capabilities = 0x" + resCapabilities.ToString("X"));

            LogResourceCapabilities(resourceNumber, resCapabilities);

            //Get the resource RDCC
            var resourceRdccGetter = new CipResourceGetRdcc();
            if (!(resourceRdccGetter.SendResourceGetRdcc(MyNetStream, netRd, notificationID))) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                    hostName + " Res:" + resourceNumber + ", Get resource RDCC ERROR: " + resourceRdccGetter.RetCheck);
                return false;
            }

            resRdcc = resourceRdccGetter.ResourceRdcc;

            Form1.OPCLog.Info("IsaComCipResThread:  IP:" +
                hostName + " Res:" + resourceNumber + ", Resource RDCC = " + resRdcc);

            //set the maximum packet size
            serverToClientMaxSize = DEFAULT_SERVER_TO_CLIENT_SIZE;
            clientToServerMaxSize = DEFAULT_CLIENT_TO_SERVER_SIZE;

            if (resRdcc > 7) {
                var ixlBufferSizeGetter = new CipGetIxlBufferSize();
                if (!ixlBufferSizeGetter.SendGetIxlBufferSize(MyNetStream, netRd, notificationID)) {
                    Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                        hostName + " Res:" + resourceNumber + ", GetIxlBufferSize ERROR: " + ixlBufferSizeGetter.RetCheck);
                    return false;
                }

                serverToClientMaxSize = ixlBufferSizeGetter.ServerToClientBufferSize;
                clientToServerMaxSize = ixlBufferSizeGetter.ClientToServerBufferSize;
            }

            Form1.OPCLog.Info("IsaComCipResThread:  IP:" +
                hostName + " Res:" + resourceNumber + ", Target buffer size: server to client = " +
                serverToClientMaxSize + ", client to server = " + clientToServerMaxSize);

            // 50 bytes of headroom are taken off each direction when possible: 1024 becomes 974,
            // while 50 or less is kept as it is.
            if (serverToClientMaxSize > 50) {
                serverToClientMaxSize -= 50;
            }
            if (clientToServerMaxSize > 50) {
                clientToServerMaxSize -= 50;
            }

            myGetLockList = new CipLockGetList(serverToClientMaxSize);

            // The version check runs only when the start dialog left the state Started. A mismatch
            // is logged and leaves targetHasMatchedVersion unchanged.
            if (resourceState == IsaResourceState.IsaResStateStarted) {
                var resourceInfoGetter = new CipResourceGetInfo();
                if (!(resourceInfoGetter.SendResourceGetInfo(
                    MyNetStream, netRd, resourceNumber, notificationID))) {
                    Form1.OPCLog.Error($"IsaComCipResThread: IP: {hostName} R: {resourceNumber}, GetResourceInfo ERROR: {resourceInfoGetter.RetCheck}");
                }
                else {
                    if (resourceInfoGetter.ResourceCrc == resCrc) {
                        targetHasMatchedVersion = true;
                    }
                    else {
                        Form1.OPCLog.Warn($"IsaComCipResThread: IP: {hostName} R: {resourceNumber} Resource running a different version than the project");
                    }
                }
            }

            return true;
        }

        protected override IClient GetNetworkClient() {
            return null;
        }

        protected override NetworkStream GetNetworkStream() {
            return null;
        }

        // The CIP threads reach the controller through the communication server's pipe
        // (IDeviceConnect); like IsaComCipCmgThread they have no socket of their own.
        protected override uint GetNetworkHeaderSize() {
            throw new System.NotSupportedException();
        }

        protected override uint GetNetworkFooterSize() {
            throw new System.NotSupportedException();
        }

        protected override uint GetNetworkServerToClientMinSize() {
            throw new System.NotSupportedException();
        }

        protected override bool OpenConnection(string host, int port, AsyncCallback requestCallback, object state) {
            throw new System.NotSupportedException();
        }

        protected override IAsyncResult BeginConnect(string host, int port, AsyncCallback requestCallback, object state) {
            throw new System.NotSupportedException();
        }

        protected override bool Connect(string host, int port) {
            throw new System.NotSupportedException();
        }

        protected override void Write(IConnectionProvider connectionProvider, byte[] buffer, int offset, int size) {
            throw new System.NotSupportedException();
        }

        protected override bool GetIxlRestAccess(EtcpRequestCode theRequest) {
            throw new System.NotSupportedException();
        }

        protected override bool ReleaseIxlRestAccess() {
            throw new System.NotSupportedException();
        }

        protected override bool CheckForUnexpectedMessage(BinaryReader theBR) {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Periodic check called from Run. Every second call resets the message statistics
        /// interval; then it refreshes resourceState and compares the resource CRC with resCrc. On
        /// a mismatch it sets resourceCrcMismatch, clears targetHasMatchedVersion so version-gated
        /// requests fail, and stores the new CRC so later calls match again. It also shows a
        /// message box once unless hidden, and reloads the symbols with the same cache handshake as
        /// ExecuteLoadSymbols.
        /// </summary>
        private void HalfMinuteUpdate() {
            halfMinuteCounter++;
            // With calls about 29 seconds apart, counts 2, 4, 6 reset the statistics interval
            // roughly once a minute.
            if ((halfMinuteCounter % 2) == 0 && halfMinuteCounter != 0) {
                messageDurationTime.ResetIntervalUpdater();
            }

            if (opcRequestVarList.StopThread == true) {
                Form1.OPCLog.Info("IsaComCipResThread: HMU: Res:" + resourceNumber + ", StopThread called so Return");
                return;
            }

            Form1.OPCLog.Info("IsaComCipResThread: HMU: Res:" + resourceNumber + ", SendResourceState Request");
            var myRxResourceState = new CipResourceGetState();
            if (!(myRxResourceState.SendResourceGetState(MyNetStream, netRd, notificationID))) {
                Form1.OPCLog.Error("IsaComCipResThread: HMU : Res:" + resourceNumber + ", Could not get RESOURCE STATE");
            }
            else {
                var oldState = resourceState;
                resourceState = myRxResourceState.ResourceState;
                if (resourceState != oldState) {
                    Form1.OPCLog.Info("IsaComResThread: IP:" +
                         hostName + " Res:" + resourceNumber + ", New Resource State = " + resourceState);
                }
            }
            Form1.OPCLog.Info("IsaComCipResThread: HMU: Res:" + resourceNumber + ", SendResourceGetInfo Request");
            var myRxResourceInfo = new CipResourceGetInfo();

            if (opcRequestVarList.StopThread == true) {
                Form1.OPCLog.Info("IsaComCipResThread: HMU: Res:" + resourceNumber + ", OPC StopThread called so Return");
                return;
            }

            if (!(myRxResourceInfo.SendResourceGetInfo(
                MyNetStream, netRd, resourceNumber, notificationID))) {
                Form1.OPCLog.Error("IsaComCipResThread: IP:" +
                    hostName + " Res:" + resourceNumber + ", Could not get RESOURCE INFO");
                return;
            }

            if (myRxResourceInfo.ResourceCrc == resCrc) {
                Form1.OPCLog.Debug("IsaComCipResThread: IP:" + hostName + " Res:" + resourceNumber +
                    " Unchanged Resource Module CRC = 0x" + myRxResourceInfo.ModuleCrc.ToString("X"));
                return;
            }
            Form1.OPCLog.Info(
                $"IsaComCipResThread: HMU1  hideMessageBox: {hideMessageBox} IsMessageBoxDisplayed : {isMsgBoxDisplayed}");
            // The message box runs on its own thread so this loop is not blocked;
            // isMsgBoxDisplayed keeps a second box from opening.
            if (!hideMessageBox && !isMsgBoxDisplayed) {
                isMsgBoxDisplayed = true;
                var myThread = new Thread(DisplayMessageBox);
                myThread.Start();
            }
            Form1.OPCLog.Info(
                $"IsaComCipResThread: HMU2 hideMessageBox: {hideMessageBox} IsMessageBoxDisplayed : {isMsgBoxDisplayed}");
            Form1.OPCLog.Info("IsaComCipResThread: IP:" +
                hostName + " Res:" + resourceNumber + " Module CRC have changed, you must restart the OPC Server");

            resourceCrcMismatch = true;

            targetHasMatchedVersion = false;
            resCrc = myRxResourceInfo.ResourceCrc;
            var allowChange = true;

            if (ReadAnswerCache.CacheInUsage) {
                ReadAnswerCache.CacheInvalidEvent.Set();
                if (ReadAnswerCache.CacheInvalidAckEvent.WaitOne(5000, false)) {
                    Log.InfoFine(Form1.OPCLog, $"IsaComResThread: R:{resourceNumber}, Cache invalidation acknowledged");
                }
                else {
                    allowChange = false;
                    Form1.OPCLog.Error($"IsaComResThread: R:{resourceNumber}, Cache invalidation not acknowledged error");
                }
            }

            ResourceDescriptor myNewRes = null;
            if (allowChange) {
                var lockWasTaken = false;
                var temp = mySymbolLoader.AcquireLock();
                try {
                    Monitor.Enter(temp, ref lockWasTaken);
                    myNewRes = mySymbolLoader.ReloadSymbolTableOfResource(
                        myResInfo.ProjectName, myResInfo.ConfigName, myResInfo.ResName);
                }
                finally {
                    if (lockWasTaken) Monitor.Exit(temp);
                }
                allowChange = (myNewRes != null);

                ReadAnswerCache.ResetCache();

                ReadAnswerCache.CacheInvalidEvent.Reset();
                ReadAnswerCache.CacheInvalidAckEvent.Reset();
                ReadAnswerCache.CacheValidAgainEvent.Set();
            }

            if (allowChange) {
                Form1.OPCLog.Info(
                    $"IsaComCipResThread: HMU4 hideMessageBox: {hideMessageBox} IsMessageBoxDisplayed : {isMsgBoxDisplayed}");
                if (mySymbolLoader != null) {
                    var lockWasTaken = false;
                    var temp = mySymbolLoader.AcquireLock();
                    try {
                        Monitor.Enter(temp, ref lockWasTaken);
                        mySymbolLoader.ReloadSymbolTableOfResource(
                        myResInfo.ProjectName, myResInfo.ConfigName, myResInfo.ResName);
                    }
                    finally {
                        if (lockWasTaken) Monitor.Exit(temp);
                    }

                }
                Form1.OPCLog.Info(
                    $"IsaComCipResThread: HMU5 hideMessageBox: {hideMessageBox} IsMessageBoxDisplayed : {isMsgBoxDisplayed}");
                ReadAnswerCache.ResetCache();
            }
        }

        /// <summary>
        /// Rebuilds the lock information. When versions do not match, every cached value is marked
        /// out of service and the target is not asked. Otherwise, and only in RES_RUNNING state, it
        /// reads the full lock list in pages and, unless single-member locking is set, widens it to
        /// whole lock blocks. It then copies the result into LockListCache and applies it as
        /// IsLocked flags in ReadAnswerCache.
        /// </summary>
        private void RefreshLockFlag() {
            var listCache = ReadAnswerCache.ValuesCollection;

            if (!targetHasMatchedVersion) {
                //locks are all bad because target has been reloaded
                var lockWasTaken = false;
                var temp = ReadAnswerCache.AcquireLock();
                try {
                    Monitor.Enter(temp, ref lockWasTaken);
                    foreach (ReadWriteRequest result in listCache) {
                        result.Quality = EnumQuality.QUALITY_OUT_OF_SERVICE;
                    }
                }
                finally {
                    if (lockWasTaken) Monitor.Exit(temp);
                }
                return;
            }

            if (currentCommState != IsaCommunicationState.IsaComState_RES_RUNNING) {
                return;
            }

            //refresh list of lock
            var refreshListOfLock = new List<uint>();
            var listTotalNumberOfLock = myGetLockList.LockMaxCountInList;

            UInt16 listOffset = 0;

            // Paging as for breakpoints: with 250 locks in pages of 100, requests go out at
            // offsets 0, 100 and 200, and the remaining count is 150, 50 and 0.
            while (listTotalNumberOfLock > 0) {
                bool noExceptionOccured = myGetLockList.SendLockGetList(MyNetStream, netRd, listOffset, notificationID);
                if (!noExceptionOccured) {
                    Form1.OPCLog.Error($"IsaCipComResThread: IP: {hostName} R:{resourceNumber}, Could not get LOCK LIST");
                    listTotalNumberOfLock = 0;
                }
                else {
                    for (var iPos = myGetLockList.LockCountInList; iPos > 0; iPos--) {
                        refreshListOfLock.Add(myGetLockList.NextLock);
                    }

                    listOffset += myGetLockList.LockCountInList;
                    listTotalNumberOfLock = (UInt16)(myGetLockList.LockTotalCount - listOffset);
                }
            }

            var subMemberLocked = new List<uint>();

            // Unless single-member locking is configured, every VA that GetListOfLockBlockVA
            // returns for a locked VA is added once. The other members of that block therefore
            // show as locked too.
            if (!theUserParams.LockingSingleMember) {
                foreach (var va in refreshListOfLock) {
                    //goBackToTopVa
                    var vaListForTopVa = GetListOfLockBlockVA(va);
                    if (vaListForTopVa != null) {
                        foreach (var tmpVa in vaListForTopVa) {
                            if (!refreshListOfLock.Contains(tmpVa) && !subMemberLocked.Contains(tmpVa)) {
                                subMemberLocked.Add(tmpVa);
                            }
                        }
                    }
                }
                refreshListOfLock.AddRange(subMemberLocked);
            }

            var tmpLockWasTaken = false;
            var tmpTemp = LockListCache.AcquireLock();
            try {
                Monitor.Enter(tmpTemp, ref tmpLockWasTaken);
                // The lock cache is replaced rather than merged, and stamped with the refresh
                // time.
                LockListCache.ResetCache();
                LockListCache.Timestamp = DateTime.UtcNow;
                foreach (uint va in refreshListOfLock) {
                    LockListCache.InsertLock(va, resourceNumber, GetVariableNameFromVA(va));
                }
            }
            finally {
                if (tmpLockWasTaken) Monitor.Exit(tmpTemp);
            }

            //update all flag and qualities in read cache
            var cacheTmpWasTaken = false;
            var cacheTemp = ReadAnswerCache.AcquireLock();
            try {
                Monitor.Enter(cacheTemp, ref cacheTmpWasTaken);
                foreach (ReadWriteRequest result in listCache) {
                    // An entry whose lock flag was changed by hand keeps it through this one
                    // refresh. The marker is then cleared, so the next refresh overwrites the
                    // flag.
                    if (result.LockManuallyUpdated) {
                        result.LockManuallyUpdated = false;
                        continue;
                    }
                    if (refreshListOfLock.Contains(result.VA)) {
                        result.IsLocked = true;
                    }
                    else {
                        result.IsLocked = false;
                    }
                    // Every other entry is also reset to good quality.
                    result.Quality = EnumQuality.QUALITY_GOOD;
                }
            }
            finally {
                if (cacheTmpWasTaken) Monitor.Exit(cacheTemp);
            }

        }
        #endregion

        /// <summary>
        /// Bytes a write of this variable adds to a packet: 9 plus the value width, so 10 for
        /// one-byte types, 11 for two, 13 for four and 17 for eight. A string adds its length plus
        /// 12, so ABC needs 15, and an unlisted type adds 0.
        /// </summary>
        private uint GetVariableBlockSize(IsaRequest theRequest) {
            switch (theRequest.AddressSpaceElement.IsaVarIXLSimpleType) {
                case IsaVariableIXLSimpleType.IsaBool:
                case IsaVariableIXLSimpleType.IsaSint:
                case IsaVariableIXLSimpleType.IsaUsint: {
                        return 10;
                    }

                case IsaVariableIXLSimpleType.IsaInt:
                case IsaVariableIXLSimpleType.IsaUint: {
                        return 11;
                    }

                case IsaVariableIXLSimpleType.IsaDint:
                case IsaVariableIXLSimpleType.IsaTime:
                case IsaVariableIXLSimpleType.IsaReal:
                case IsaVariableIXLSimpleType.IsaUdint:
                case IsaVariableIXLSimpleType.IsaDate: {
                        return 13;
                    }

                case IsaVariableIXLSimpleType.IsaLint:
                case IsaVariableIXLSimpleType.IsaUlint:
                case IsaVariableIXLSimpleType.IsaLreal: {
                        return 17;
                    }

                case IsaVariableIXLSimpleType.IsaString: {
                        // Uses the string's character count, read from the request value.
                        var varString = (string)theRequest.Value.Data;
                        return (uint)(varString.Length + 12);
                    }
            }
            return 0;
        }

        /// <summary>
        /// Gives the value used to answer a request without contacting the target. VA 0 produces a
        /// CONFIG_ERROR placeholder; a cached VA returns the cache entry; otherwise a LAST_USABLE
        /// placeholder of the right type is built. Placeholders get at least 4 bytes, like read
        /// entries.
        /// </summary>
        private ReadWriteRequest GetValueFromCache(IsaRequest nextRequest) {
            ReadWriteRequest theValue;
            uint tmpVarVa = nextRequest.AddressSpaceElement.IsaVarVa;
            if (tmpVarVa == 0) {
                if (nextRequest.AddressSpaceElement.isBitField) {
                    theValue = new ReadWriteRequest(nextRequest.AddressSpaceElement.ElementOriginalType);
                    theValue.Quality = EnumQuality.QUALITY_CONFIG_ERROR;
                }
                else {
                    theValue = new ReadWriteRequest(nextRequest.AddressSpaceElement.IsaVarIXLSimpleType);
                    theValue.Quality = EnumQuality.QUALITY_CONFIG_ERROR;
                }

                theValue.Timestamp = DateTime.UtcNow;
                theValue.Size = nextRequest.AddressSpaceElement.IsaVarSize;
                if (theValue.Size < 4) {
                    theValue.Size = 4;
                }
            }
            else if (ReadAnswerCache.IsInCacheVA(tmpVarVa)) {
                theValue = ReadAnswerCache[tmpVarVa];
            }
            else {
                if (nextRequest.AddressSpaceElement.isBitField) {
                    theValue = new ReadWriteRequest(nextRequest.AddressSpaceElement.ElementOriginalType);
                }
                else {
                    theValue = new ReadWriteRequest(nextRequest.AddressSpaceElement.IsaVarIXLSimpleType);
                }

                theValue.VA = tmpVarVa;
                theValue.Quality = EnumQuality.QUALITY_LAST_USABLE;
                theValue.Timestamp = DateTime.UtcNow;
                theValue.Size = nextRequest.AddressSpaceElement.IsaVarSize;
                if (theValue.Size < 4) {
                    theValue.Size = 4;
                }
            }

            return theValue;
        }
    }
}
