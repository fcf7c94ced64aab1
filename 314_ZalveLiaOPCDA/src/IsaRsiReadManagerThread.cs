/*
 * Answers an OPC server's queued requests for one RSI serial target. Reads and lock-status queries
 * are served from a read cache shared with a communication thread; when an entry is missing or has
 * expired, a refresh request goes onto that resource's outgoing queue for the communication thread
 * to send. The constructor builds tables keyed by resource number and hands the same queues, cache
 * and lock caches to a new IsaComRsiThread. Run waits for requests, starts the communication
 * thread once, dispatches batches to the read, get-lock and other-request handlers, and once a
 * minute refreshes cycle times and statistics. Expiration times are 90% of the larger of the
 * resource cycle time and the fastest requested update rate.
 */
namespace ZalveLia.OPC.DA {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.Ports;
    using System.Threading;

    using log4net;

    // This object as two tasks; manage the read cache, and execute the request from the OPC Server queue.
    internal partial class IsaRsiReadManagerThread : IsaComThread {
        /// <summary>
        /// System variable VAs read through AskSystemVariableValue: this one returns the cycle time
        /// in milliseconds, used when the target does not report a microsecond time base.
        /// </summary>
        private const uint ISA_SYSVA_TCYCYCTIME  = 268; // so called "system.ismapi.varwrite.tcycctime"
        /// <summary>
        /// Read into a Boolean; when true, the cycle time is taken from ISA_SYSVA_MICROTCYCYCTIME
        /// instead of ISA_SYSVA_TCYCYCTIME.
        /// </summary>
        private const uint ISA_SYSVA_CYCTIMEBASE = 364; // so called "system.ismapi.varwrite.cycctimebase"
        /// <summary>
        /// Read into an Int32 in microseconds. AskResourceCycleTime and ExecuteGetCycleTime both
        /// divide it by 1000.
        /// </summary>
        private const uint ISA_SYSVA_MICROTCYCYCTIME = 372; // so called "system.ismapi.varwrite.microtcycctime"

        // We build a cache for each resource reads requests.
        // A polling rate is done for each entity

        // Each resource has a separated outgoing queue.
        // A Query thread consult the async cache and if necessary, put an entry in the outgoing queue.
        // A Manager thread consults the outgoing queue and sends the request to the target.

        // When the Request ends, the request is taken out off the queue, and the cache entry is updated.

        private const int HOUSEKEEPING_RATE = 60000;

        /// <summary>
        /// Client cycle time from the constructor, passed unchanged to the communication thread.
        /// </summary>
        private int clientCycleTime;
        /// <summary>
        /// Set to the 100 ms default at the start of Run.
        /// </summary>
        private TimeSpan vmCycleTimeSpan;

        /// <summary>
        /// Thread that runs Run. It is created in the constructor but not started there.
        /// </summary>
        private Thread myManagerThread;
        /// <summary>
        /// Communication thread that consumes the outgoing queues and fills the cache. It is also
        /// the source of resource capabilities, VA limits, communication statistics and download
        /// progress.
        /// </summary>
        private IsaComRsiThread myCommThread;

        private Hashtable myOutReadRequestQueues; // The queues which outputs packet to the communication thread

        /// <summary>
        /// Per-resource placeholder ReadWriteRequest. AnswerGetLockRequest queues this single
        /// object to ask for a lock refresh, so each resource has at most this one lock request
        /// object.
        /// </summary>
        private Hashtable resourceLockListRequests;
        private ReadRequestCache myReadRequestCache;
        /// <summary>
        /// Per-resource LockCache. Its Timestamp, not the cache entry's, decides when a lock
        /// refresh is due.
        /// </summary>
        private Hashtable myLockCacheTable;
        /// <summary>
        /// Read requests answered since the last one-minute update. OneMinuteUpdate moves it into
        /// totalReadRequestCountInLastMinute and zeroes it.
        /// </summary>
        private uint totalReadRequestCount;
        /// <summary>
        /// Snapshot of the previous minute's count, returned for IsaReadPerMinute requests.
        /// </summary>
        private uint totalReadRequestCountInLastMinute;



        /// <summary>
        /// Request list shared with the communication thread; its lock and ThreadStarted flag
        /// decide whether Run starts the communication thread.
        /// </summary>
        private IsaComList myInputListOfOthersRequest;
        /// <summary>
        /// Resources of the project; every per-resource table is filled by iterating this list.
        /// </summary>
        private List<ResourceDescriptor> resourceInProject;

        /// <summary>
        /// Per-resource cycle time: 100 ms by default, replaced by the value read from the target
        /// in AskResourceCycleTime.
        /// </summary>
        private Hashtable resourceCycleTimes;

        /// <summary>
        /// Per-resource messages-per-minute as a Double, recomputed each minute from the cycle
        /// time.
        /// </summary>
        private Hashtable lastMaxMessagePerMinutes;

        /// <summary>
        /// Selects 32-bit (true) or 16-bit pointer values for indirect reads.
        /// </summary>
        private bool targetIsMemoryLarge;

        /// <summary>
        /// Timing of AnswerReadRequest batches. Its average feeds the IsaReadProcessingCapacity
        /// answer.
        /// </summary>
        private DurationStats readProcTime;

        /// <summary>
        /// Batch cap for AnswerReadRequest and the base of the overflow test. Set to the larger of
        /// the monitored-variable maximum and the cache size.
        /// </summary>
        private uint variableRegistered;

        private Isa5Loader mySymbolLoader;

        /// <summary>
        /// RSI network parameters given to the constructor.
        /// </summary>
        public netParamRSI RsiParameter { get; set; }

        /// <summary>
        /// Smallest update rate seen per resource since the last minute reset. TimeSpan.MaxValue
        /// means no request has been seen yet.
        /// </summary>
        private Hashtable minReadRequestIntervals;
        private Hashtable minLockRequestIntervals;
        /// <summary>
        /// Per-resource maximum VA from each descriptor.
        /// </summary>
        private Hashtable maxVAs;

        /// <summary>
        /// Per-resource expiration times; a cache entry older than this is queued for refresh. Both
        /// start at 100 ms and are recomputed by UpdateReadExpirationTime and
        /// UpdateLockTimeInterval.
        /// </summary>
        private Hashtable readExpirationTimes;
        private Hashtable lockExpirationTimes;

        public IsaRsiReadManagerThread (SerialPort theSerialPort,
                                        MyCreator          aCreator,
                                        string             theProjectName,
                                        String             theTargetName,
                                        String             theConfigName,
                                        IsaComList         inputListOfReadVar,
                                        IsaComList         inputListOfOthersRequest,
                                        int                theClientCycleTime,
                                        List<ResourceDescriptor> resInProject,
                                        netParamRSI        nwRSI,
                                        Boolean            targetIsBigEndian,
                                        Boolean            targetIsMemLarge,
                                        ParamContainer     theParams,
                                        Isa5Loader         theSymbolsLoader,
                                        string             configPassword,
                                        UInt16             theRsiAddress) {

            // A zero RSI address identifies the target by its port name; any other address yields
            // a host entry "RSIaddress" followed by the number.
            var hostList = new List<string>();
            if ( theRsiAddress == 0 ) {
                hostList.Add(nwRSI.port);
            }
            else {
                hostList.Add("RSIaddress" + theRsiAddress);
            }



            // Stored before InitValue so the parameters are set before the base initialisation
            // runs.
            RsiParameter = nwRSI;


            clientCycleTime = theClientCycleTime;

            mySymbolLoader = theSymbolsLoader;
            var configDescriptor = new ResourceDescriptor();
            configDescriptor.ConfigName = theConfigName;
            configDescriptor.IpAddresses = hostList;
            // Base-class initialisation with a descriptor that carries only the configuration name
            // and the host list built above.
            InitValue(configDescriptor, theParams, inputListOfReadVar, configPassword);

            myInputListOfOthersRequest = inputListOfOthersRequest;
            targetIsMemoryLarge = targetIsMemLarge;

            myManagerThread = new Thread(Run);

            myReadRequestCache = new ReadRequestCache();
            resourceInProject = resInProject;

            // Init the lock cache table.
            myLockCacheTable = new Hashtable(resInProject.Count);
            // One LockCache per resource. A duplicate ResNumber in resInProject makes
            // Hashtable.Add throw, here and in each loop below.
            foreach (ResourceDescriptor resDes in resInProject) {
                var tmpLockCache = new LockCache();
                myLockCacheTable.Add(resDes.ResNumber, tmpLockCache);
            }




            // Init the cycle time tables
            resourceCycleTimes = new Hashtable(resInProject.Count);
            
            // Default cycle time of 100 ms. A TimeSpan tick is 100 ns, so 10000 ticks make one
            // millisecond: 10000 * 100 = 1,000,000 ticks = 100 ms.
            UInt32 defaultVMCycleTime = 100;
            // All per-resource tables are keyed by the boxed ResNumber. A lookup boxing a
            // different integer type would not match these keys.
            foreach (ResourceDescriptor resDescriptor in resInProject) {
                TimeSpan tmpVmCycleTimeSpan = new TimeSpan(10000 * defaultVMCycleTime);
                    resourceCycleTimes.Add(resDescriptor.ResNumber, tmpVmCycleTimeSpan);
            }

            // Init the last MaxMessageCount tables
            lastMaxMessagePerMinutes = new Hashtable(resInProject.Count);
            // Starts at 0.0 so the Double cast in AnswerAllOtherRequest works before the first
            // minute update.
            foreach (ResourceDescriptor resDescriptor1 in resInProject) {
                lastMaxMessagePerMinutes.Add(resDescriptor1.ResNumber, 0.0);
            }

            // Init the Maximum VA tables
            maxVAs = new Hashtable(resInProject.Count);
            foreach (ResourceDescriptor resDescriptor in resInProject) {
                maxVAs.Add(resDescriptor.ResNumber, resDescriptor.MaxVA);
            }


            // Init the output queue tables
            myOutReadRequestQueues = new Hashtable(resInProject.Count);
            // One outgoing queue per resource. These queue objects are the ones handed to the
            // communication thread below.
            foreach (ResourceDescriptor resDescriptor in resInProject) {
                var readQueue = new ReadRequestList(resDescriptor.ResNumber);
                myOutReadRequestQueues.Add(resDescriptor.ResNumber, readQueue);
            }


            readExpirationTimes      = new Hashtable(resInProject.Count);
            lockExpirationTimes      = new Hashtable(resInProject.Count);
            minReadRequestIntervals  = new Hashtable(resInProject.Count);
            minLockRequestIntervals  = new Hashtable(resInProject.Count);


            // Both expiration times start at 100 ms. The minimum request intervals start at
            // Int64.MaxValue ticks (TimeSpan.MaxValue), so the first real update rate is always
            // smaller and replaces them.
            var aTimeSpan  = new TimeSpan(0, 0, 0, 0, 100);
            var aTimeSpan1 = new TimeSpan(Int64.MaxValue);
            foreach (ResourceDescriptor resDesc in resInProject) {
                readExpirationTimes.Add(resDesc.ResNumber, aTimeSpan);
                lockExpirationTimes.Add(resDesc.ResNumber, aTimeSpan);
                minReadRequestIntervals.Add(resDesc.ResNumber, aTimeSpan1);
                minLockRequestIntervals.Add(resDesc.ResNumber, aTimeSpan1);
            }

            // Init the Stopped queue Queue
            resourceLockListRequests = new Hashtable(resInProject.Count);
            // The lock placeholder is typed IsaUsint and given a fixed VA; only its identity is
            // used by this class.
            foreach (ResourceDescriptor resDesc in resInProject) {
                var tmpReadRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUsint);
                tmpReadRequest.VA = 0xFAFAFAFA;
                resourceLockListRequests.Add(resDesc.ResNumber, tmpReadRequest);
            }

            // configPassword must not be null, since its Length is read. An empty password leaves
            // the target marked as unprotected.
            if (configPassword.Length != 0) {
                targetIsPasswordProtected = true;
                targetPassword = configPassword;
            }

            // The same queue table, read cache and lock cache table are passed in, so this thread
            // and the communication thread work on shared objects.
            myCommThread = new IsaComRsiThread(theSerialPort, 
                                            theProjectName, 
                                               theTargetName,
                                            theConfigName, 
                                            inputListOfOthersRequest, 
                                            myOutReadRequestQueues,
                                            myReadRequestCache, 
                                            myLockCacheTable,
                                            clientCycleTime,
                                            resInProject,
                                            nwRSI,
                                            targetIsBigEndian, 
                                            theParams,
                                            theSymbolsLoader, 
                                            configPassword,
                                            theRsiAddress);

            // Links the other-request list to the communication thread. Run later checks this
            // list's ThreadStarted flag before starting that thread.
            inputListOfOthersRequest.SetCommThread(myCommThread);

            // Registers the list and communication thread pair with the creator.
            aCreator.PersistRSIResourceCommunicationThread(inputListOfOthersRequest, myCommThread);


        }

        /// <summary>
        /// Main loop. It ends when StopThread is set or an exception escapes; either way the
        /// finally block releases MutexThreadEnd.
        /// </summary>
        public override void Run() {
            Form1.OPCLog.Info("IsaRsiReadManagerThread: STARTED : " + hostName);
            // The mutex is held for the whole life of the loop. The release in finally lets a
            // thread waiting on it proceed only after this loop has ended.
            opcRequestVarList.MutexThreadEnd.WaitOne();
            try {
                var dummyRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUsint);
                Boolean firstTime = true;

                
                UInt32 defaultVMCycleTime = 100; // the default is 100 ms
                vmCycleTimeSpan = new TimeSpan(10000 * defaultVMCycleTime);
                TimeSpan readExpirationTimeSpan = new TimeSpan(vmCycleTimeSpan.Ticks);
                TimeSpan lockExpirationTimeSpan = new TimeSpan(vmCycleTimeSpan.Ticks);
                readProcTime = new DurationStats(defaultVMCycleTime);

                // WaitAny wakes on new requests, a stop request or cache invalidation; the 30 s
                // timeout also lets the one-minute housekeeping run when idle.
                var threadEvents = new ManualResetEvent[3];
                threadEvents[0] = opcRequestVarList.NotEmptyEvent;
                threadEvents[1] = opcRequestVarList.StopThreadEvent;
                threadEvents[2] = myReadRequestCache.CacheInvalidEvent;


                // The test and the start share the list's lock, so the communication thread is
                // started at most once even if several threads reach here.
                lock (myInputListOfOthersRequest.AcquireLock()) {
                    if (!myInputListOfOthersRequest.ThreadStarted) {
                        myCommThread.StartWorking();
                    }
                }

                // Turns true after two non-startup minute updates, so the overflow purge is not
                // applied during the first minutes after start.
                Boolean firstFew = false;
                int firstFewMinuteCount = 0;

                DateTime lastMinuteTime = DateTime.UtcNow;
                while (!opcRequestVarList.StopThread) {

                    // Wait for stop request or data available event
                    WaitHandle.WaitAny(threadEvents, 30000, false);
                    // NotEmptyEvent is a ManualResetEvent and stays set until reset. Without this
                    // reset, WaitAny would return immediately on every pass.
                    opcRequestVarList.NotEmptyEvent.Reset();
                    if (opcRequestVarList.StopThread) {
                        break;
                    }

                    // Cache invalidation handshake: acknowledge, then wait up to HOUSEKEEPING_RATE
                    // for re-validation before touching the cache. While invalid, no requests are
                    // processed in this pass.
                    myReadRequestCache.CacheInUsage = true;
                    if (myReadRequestCache.CacheInvalidEvent.WaitOne(0, false)) {
                        myReadRequestCache.CacheInvalidAckEvent.Set();
                        Log.InfoFine(Form1.OPCLog, "IsaRsiReadManagerThread: Cache is invalid, waiting");
                        myReadRequestCache.CacheValidAgainEvent.WaitOne(HOUSEKEEPING_RATE);
                        // The zero-timeout check tells a timed-out wait apart from a signalled
                        // one. ValidAgain is reset only when it was seen set.
                        if (!myReadRequestCache.CacheValidAgainEvent.WaitOne(0, false)) {
                            Form1.OPCLog.Error("IsaRsiReadManagerThread: Cache never re-validated");
                        }
                        else {
                            Log.InfoFine(Form1.OPCLog, "IsaRsiReadManagerThread: Cache is valid again");
                            myReadRequestCache.CacheValidAgainEvent.Reset();
                        }
                    }
                    // Process new elements to read
                    else if (opcRequestVarList.Count > 0) {
                        var aRequest1    = opcRequestVarList[0];
                        // Example: a monitored maximum of 150 with 200 cache entries gives
                        // variableRegistered = 200.
                        variableRegistered = opcRequestVarList.MaxNbVariableMonitored;
                        if (variableRegistered < myReadRequestCache.CacheSize()) {
                            variableRegistered = (uint)myReadRequestCache.CacheSize();
                        }

                        // Example: with variableRegistered = 200, more than 1000 pending requests,
                        // a non-empty cache and firstFew set empties the whole queue through
                        // HandleRequestOverflow.
                        if ((opcRequestVarList.Count > (5 * variableRegistered)) && (myReadRequestCache.CacheSize() > 0) && firstFew) {
                            Form1.OPCLog.Error("IsaRsiReadManagerThread: , Exceeding polling rate capacity, cache size = " + myReadRequestCache.CacheSize() +
                                               ", requests count = " + opcRequestVarList.Count + ", variableRegistered = " + variableRegistered);
                            HandleRequestOverflow();
                        }

                        // Each handler removes at least the head request and stops at a type or
                        // resource change, so this loop drains the list in same-kind runs.
                        while (opcRequestVarList.Count > 0) {
                            if (opcRequestVarList[0].IsaTransactionType == EtcpRequestCode.IsaRead) {
                                AnswerReadRequest();
                            }
                            else if (opcRequestVarList[0].IsaTransactionType == EtcpRequestCode.IsaGetLock) {
                                AnswerGetLockRequest();
                            } else {
                                AnswerAllOtherRequest();
                            }
                        }
                    }

                    // Are we sampling the data for 1 minute
                    var currentTimeSpan = DateTime.UtcNow - lastMinuteTime;
                    // Also runs on the first pass so cycle times are requested at start; that call
                    // is flagged startUp and does not count toward firstFewMinuteCount.
                    if (currentTimeSpan.TotalMilliseconds >= HOUSEKEEPING_RATE || firstTime) {
                        OneMinuteUpdate(firstTime, ref firstFewMinuteCount);
                        firstTime = false;
                        lastMinuteTime = DateTime.UtcNow;
                        // firstFewMinuteCount grows only on non-startup updates, so firstFew
                        // becomes true about two minutes after start.
                        if (firstFewMinuteCount >= 2) {
                            firstFew = true;
                        }
                    }
                }
            }
            catch (Exception anException) {
                // Any exception ends the loop: it is logged, a mini dump is written, and the
                // finally block stops the thread cleanly.
                Form1.OPCLog.Error("IsaRsiReadManagerThread:  Exception:", anException);

                OpcCrashDump.CreateMiniDump(ToString());
            }
            finally {
                Form1.OPCLog.Info ("IsaRsiReadManagerThread: Stopping : " + hostName);
                opcRequestVarList.MutexThreadEnd.ReleaseMutex();
                Form1.OPCLog.Info ("IsaRsiReadManagerThread: STOPPED : " + hostName);
            }
        }

        /// <summary>
        /// Communication is handled by IsaComRsiThread, so these base-class state machine and
        /// connection hooks do nothing. Connect calls report success and no password is reported.
        /// </summary>
        protected override void UpdateCommunicationStateMachine() {
        }

        protected override bool IsStateMachineEventPending() {
            return false;
        }

        protected override bool ConnectToCommunicationChannel() {
            return true;
        }

        protected override bool ConnectToLogicalModule() {
            return true;
        }

        protected override bool IsTargetPasswordProtected() {
            return false;
        }

        protected override void GetTargetInformation() {
        }

        /// <summary>
        /// No-op: this class sends nothing itself; requests reach the target through the outgoing
        /// queues.
        /// </summary>
        protected override void Write(IConnectionProvider connection, byte[] buffer, int offset, int size) {
        }

        // The RSI read manager talks over its serial stream; it has no network client.
        protected override IClient GetNetworkClient() {
            return null;
        }

        /// <summary>
        /// Fixed 16-byte header size; GetNetworkServerToClientMinSize adds it.
        /// </summary>
        protected override uint GetNetworkHeaderSize() {
            uint headerSize = 16;
            return headerSize;
        }

        /// <summary>
        /// Fixed 4-byte footer size; GetNetworkServerToClientMinSize adds it.
        /// </summary>
        protected override uint GetNetworkFooterSize() {
            uint tailerSize = 4;
            return tailerSize;
        }

        protected override uint GetNetworkServerToClientMinSize() {
            // Minimum answer size is 281 plus the 16-byte header plus the 4-byte footer, that is
            // 301.
            uint minSize = 281;
            minSize += 16;
            minSize += 4;
            return minSize;
        }

        /// <summary>
        /// Completes every pending request under the request-list lock without contacting the
        /// target. The branch is chosen first by VA: any request whose VA is not UInt32.MaxValue is
        /// answered as a direct read with UNCERTAIN_LAST_USABLE quality. Only a get-lock request
        /// with that VA gets BAD_DEVICE_FAILURE. Any other request with that VA is completed with
        /// no value set.
        /// </summary>
        private void HandleRequestOverflow() {
            var answer = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUsint);

            lock (opcRequestVarList.AcquireLock()) {
                // There is too much request.  Empty the queue with an error
                while (opcRequestVarList.Count > 0) {
                    var aRequest = opcRequestVarList[0];
                    UInt16 theResNumber = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaTargetResNb;
                    UInt32 theVAReadNumber = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaVarVa;

                    if (theVAReadNumber != UInt32.MaxValue) {
                        // It is a direct read.
                        // Do we have it in the Cache
                        var aReadRequestDescriptor = GetDualKey(theResNumber, theVAReadNumber);
                        // A cached entry is returned with its quality changed to
                        // UNCERTAIN_LAST_USABLE. An uncached item gets a fresh object with the
                        // same quality and nothing is queued.
                        if (myReadRequestCache.IsInCacheRVA(aReadRequestDescriptor)) {
                            answer = myReadRequestCache[aReadRequestDescriptor];
                            answer.Quality = Softing.OPCToolbox.EnumQuality.UNCERTAIN_LAST_USABLE;
                        }
                        else {
                            // Ok lets build the answer
                            if (((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).isBitField) {
                                answer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ElementOriginalType, theResNumber);
                            }
                            else {
                                answer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaVarIXLSimpleType, theResNumber);
                            }
                            answer.VA = theVAReadNumber;
                            answer.Quality = Softing.OPCToolbox.EnumQuality.UNCERTAIN_LAST_USABLE;
                            answer.Timestamp = DateTime.UtcNow;
                            answer.Size = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaVarSize;
                            // Sizes below 4 are raised to 4, as in every place that builds a cache
                            // entry in this class.
                            if (answer.Size < 4) {
                                answer.Size = 4;
                            }
                        }
                        GiveAnAnswerToOpcServer(aRequest, answer);
                    }
                    else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaGetLock) {
                        aRequest.Value = new Softing.OPCToolbox.ValueQT(0, Softing.OPCToolbox.EnumQuality.BAD_DEVICE_FAILURE, DateTime.UtcNow);
                    }

                    // Every request is completed with S_OK and removed, so the loop always shrinks
                    // the list and ends when it is empty.
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Answers a run of consecutive read requests for the same resource, up to
        /// variableRegistered of them, under the request-list lock. Each VA is classified as
        /// indirect, zero, out of range, cached or new. Any but an indirect read gets an immediate
        /// answer from the cache or a placeholder. Expired or new entries are put on the resource's
        /// outgoing queue. readProcTime measures the whole batch, and the finally block closes the
        /// measurement even on an exception.
        /// </summary>
        private void AnswerReadRequest() {
            readProcTime.BeginCommUsage();

            try {
                ReadWriteRequest answer = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUsint);

                UInt32 readRequestCount = 0;

                var aRequest = opcRequestVarList[0];
                UInt16 theResNumber = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaTargetResNb;
                UInt16 tmpResNumber = theResNumber;
                ReadRequestList ReadRequestQueue = (ReadRequestList)myOutReadRequestQueues[theResNumber];


                // Read once per batch: a change made by UpdateReadExpirationTime during this batch
                // takes effect from the next call.
                var readExpirationTimeSpan = (TimeSpan)readExpirationTimes[theResNumber];
                var resourceMaxVA          = (uint)      maxVAs[theResNumber];

                // Upper VA limit from the communication thread, compared below against the VA with
                // its top bit cleared.
                var VM_MAX = myCommThread.GetVaMax(theResNumber);


                // The cache lock is taken inside this request-list lock in this method; shown code
                // nests them only in that order.
                lock (opcRequestVarList.AcquireLock()) {

                    do {
                        UInt32 theVAReadNumber = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaVarVa;
                        // The range check ignores bit 31 but the cache key uses the full VA.
                        // Example: VA 0x80000010 is checked as 0x10 and cached under 0x80000010.
                        var vaWithMSB0 = theVAReadNumber & 0x7FFFFFFF;
                        var aReadRequestDescriptor = GetDualKey(theResNumber, theVAReadNumber);

                        Form1.OPCLog.Debug("IsaRsiReadManagerThread: Read request VA :" + theVAReadNumber);

                        var readIsDisabled = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ReadDisable;
                        var doNotAnswer = false;
                        // UInt32.MaxValue marks an indirect read. HandleIndirectRead answers it or
                        // not, so the common answer below is skipped.
                        if (theVAReadNumber == UInt32.MaxValue) {
                            HandleIndirectRead(aRequest, ReadRequestQueue, theResNumber, readIsDisabled);
                            doNotAnswer = true;
                        }
                        else if (theVAReadNumber == 0) {
                            // It is a direct read.
                            if (((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).isBitField) { 
                                    answer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ElementOriginalType, theResNumber);
                                answer.Quality = Softing.OPCToolbox.EnumQuality.BAD_CONFIG_ERROR;
                                Form1.OPCLog.Error("IsaRsiReadManagerThread: R:" + theResNumber + ", Read of VA=0, Item: " + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId + ", BitField Type: " + answer.Type);
                            }
                            else {
                                answer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaVarIXLSimpleType, theResNumber);
                                answer.Quality = Softing.OPCToolbox.EnumQuality.BAD_CONFIG_ERROR;
                                Form1.OPCLog.Error("IsaRsiReadManagerThread: R:" + theResNumber + ", Read of VA=0, Item: " + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId + ", Type: " + answer.Type);
                            }
                        }
                        else if (vaWithMSB0 > VM_MAX) {
                            // It is a direct read.
                            if (((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).isBitField) {
                                // Unlike the VA-0 branch, the answer here is built without the
                                // resource number.
                                answer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ElementOriginalType);
                                answer.Quality = Softing.OPCToolbox.EnumQuality.BAD_CONFIG_ERROR;
                                Form1.OPCLog.Error("IsaRsiReadManagerThread: R:" + theResNumber + ", Read of VA too large, Item: " + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId + ", BitField Type: " +
                                                    answer.Type + ", VA: " + vaWithMSB0 + ", max VA: " + VM_MAX);
                            }
                            else {
                                answer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaVarIXLSimpleType);
                                answer.Quality = Softing.OPCToolbox.EnumQuality.BAD_CONFIG_ERROR;
                                Form1.OPCLog.Error("IsaRsiReadManagerThread: R:" + theResNumber + ", Read of VA too large, Item: " + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId + ", Type: " + 
                                                   answer.Type + ", VA: " + vaWithMSB0 + ", max VA: " + VM_MAX);
                            }
                        }
                        else if (myReadRequestCache.IsInCacheRVA(aReadRequestDescriptor)) {
                            answer = myReadRequestCache[aReadRequestDescriptor];
                            if (readIsDisabled) {
                                answer.Quality = Softing.OPCToolbox.EnumQuality.BAD_OUT_OF_SERVICE;
                            }

                            // Do we have to refresh the cache value
                            if (answer.IsCacheEntryEnable) {
                                // Called before the age test. A true result, for a zero or
                                // negative update rate, forces a refresh whatever the entry's age.
                                var remakeTheAnswer = UpdateReadExpirationTime(theResNumber, aRequest);
                                var cacheCurrentTimeSpan =  DateTime.UtcNow - answer.Timestamp;
                                // Example: with a 225 ms expiration, an entry stamped 300 ms ago
                                // is queued again, and one stamped 100 ms ago is only answered.
                                if ((cacheCurrentTimeSpan.TotalMilliseconds > readExpirationTimeSpan.TotalMilliseconds) || remakeTheAnswer) {
                                    Form1.OPCLog.Debug("IsaRsiReadManagerThread: Read Cache expired:" + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId +
                                                       ", Cache Timestamp=" + answer.Timestamp + "(" + answer.Timestamp.Millisecond + " ms)");
                                    // Put an entry in the read queue
                                    if (ReadRequestQueue.Add(answer)) {
                                        myReadRequestCache[aReadRequestDescriptor].Timestamp = DateTime.UtcNow;
                                    }
                                    else {
                                        Form1.OPCLog.Debug("IsaRsiReadManagerThread: Read Request Pending:" + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId);
                                    }
                                }
                                else {
                                    Form1.OPCLog.Debug("IsaRsiReadManagerThread: Cache NOT expired:" + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId +
                                                       ", Cache Timestamp=" + answer.Timestamp + "(" + answer.Timestamp.Millisecond + " ms)");
                                }
                            }
                        }
                        else {
                            // Cache miss
                            UpdateReadExpirationTime(theResNumber, aRequest);
                            Form1.OPCLog.Debug("IsaRsiReadManagerThread: Adding in Read Cache:" + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId);

                            ReadWriteRequest readWriteRequest = null;
                            if (((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).isBitField) { 
                                readWriteRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ElementOriginalType, theResNumber);
                            }
                            else {
                                readWriteRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaVarIXLSimpleType, theResNumber);
                            }
                            readWriteRequest.VA = theVAReadNumber;
                            readWriteRequest.ResourceNumber = theResNumber;
                            // A new entry starts with BAD_WAITING_FOR_INITIAL_DATA, which is the
                            // value the OPC server receives until the communication thread fills
                            // it in.
                            readWriteRequest.Quality = Softing.OPCToolbox.EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
                            readWriteRequest.Timestamp = DateTime.UtcNow;
                            readWriteRequest.Size = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaVarSize;
                            if (readWriteRequest.Size < 4) {
                                readWriteRequest.Size = 4;
                            }

                            // Inserted under the cache lock because the communication thread
                            // updates the same cache.
                            lock (myReadRequestCache.AcquireLock()) {
                                myReadRequestCache.InsertRVA(readWriteRequest, theResNumber);
                            }

                            answer = readWriteRequest;
                            // A disabled item is cached but never queued, so it stays without
                            // data.
                            if (readIsDisabled) {
                                answer.Quality = Softing.OPCToolbox.EnumQuality.BAD_OUT_OF_SERVICE;
                            }
                            else {
                                ReadRequestQueue.Add(answer);
                            }
                        }

                        if (!doNotAnswer) {
                            GiveAnAnswerToOpcServer(aRequest, answer);
                        }

                        // Every processed request is counted, including indirect and invalid-VA
                        // reads, and then completed and removed from the head.
                        totalReadRequestCount++;
                        aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                        aRequest.Complete();
                        opcRequestVarList.RemoveAt(0);

                        readRequestCount++;
                        // Peeks at the next request so the loop condition can stop on a type
                        // change, on a resource change, or after variableRegistered reads.
                        if (opcRequestVarList.Count > 0) {
                            aRequest = opcRequestVarList[0];
                            tmpResNumber = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaTargetResNb;
                        }
                    }
                    while ((opcRequestVarList.Count > 0) && (readRequestCount < variableRegistered) && (aRequest.IsaTransactionType == EtcpRequestCode.IsaRead) && (tmpResNumber == theResNumber));
                }
            }
            finally {
                readProcTime.EndCommUsage();
            }
        }

        /// <summary>
        /// Answers a run of consecutive get-lock requests for the same resource with a Boolean from
        /// the cache entry's IsLocked. A refresh does not queue the entry itself: it queues the
        /// resource's single placeholder request, and only while the queue's state is
        /// IsaComState_RES_RUNNING. remakeTheAnswer is computed once from the first request and
        /// applies to the whole run.
        /// </summary>
        private void AnswerGetLockRequest() {
            var       aRequest           = opcRequestVarList[0];
            var       theResNumber       = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaTargetResNb;
            var       tmpResNumber       = theResNumber;
            var ReadRequestQueue         = (ReadRequestList)     myOutReadRequestQueues[theResNumber];
            var lockExpirationTimeSpan   = (TimeSpan)            lockExpirationTimes   [theResNumber];
            var stoppedReadRequest       = (ReadWriteRequest)    resourceLockListRequests[theResNumber];
            var lockCache                = (LockCache)           myLockCacheTable      [theResNumber];
            BitArray bitArray;

            var remakeTheAnswer = UpdateLockTimeInterval(theResNumber, aRequest);

            do {
                var theVALockNumber    = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaVarVa;
                // Clears bit 31 of the VA through a BitArray of its four bytes. On a little-endian
                // host index 31 is the top bit, so 0x80000020 becomes 0x20. BitConverter.ToUInt32
                // reads only the first four of the copied bytes.
                bitArray               = new BitArray(BitConverter.GetBytes(theVALockNumber));
                if (bitArray.Get(bitArray.Length - 1) == true) {
                    bitArray.Set(bitArray.Length - 1, false);
                    var byteArray = new Byte[bitArray.Length];
                    bitArray.CopyTo(byteArray, 0);
                    theVALockNumber = BitConverter.ToUInt32(byteArray, 0);
                }
                var aReadRequestDescriptor   = GetDualKey(theResNumber, theVALockNumber);

                var readIsDisabled = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ReadDisable;
                // Disabled items answer false with BAD_OUT_OF_SERVICE, and the cache is neither
                // read nor created for them.
                if (readIsDisabled) {
                    aRequest.Value = new Softing.OPCToolbox.ValueQT((Boolean)false, Softing.OPCToolbox.EnumQuality.BAD_OUT_OF_SERVICE, DateTime.UtcNow);
                }
                else if (myReadRequestCache.IsInCacheRVA(aReadRequestDescriptor)) {
                    // The value is already in the Cache
                    var answer = myReadRequestCache[aReadRequestDescriptor];
                    if (answer.IsCacheEntryEnable) {
                        // Do we have to refresh the cache value
                        var cacheCurrentTimeSpan = DateTime.UtcNow - lockCache.Timestamp;
                        var readQueue            = ReadRequestQueue;
                        if (cacheCurrentTimeSpan.TotalMilliseconds > lockExpirationTimeSpan.TotalMilliseconds ||        // time is up
                            remakeTheAnswer) {                                                                          // interval may have changed
                            // Put an entry in the read queue
                            if (readQueue.ResCommState == IsaCommunicationState.IsaComState_RES_RUNNING) {
                                    if (!readQueue.Add(stoppedReadRequest)) {
                                        Form1.OPCLog.Debug("IsaRsiReadManagerThread: Lock Request Pending:" + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId);
                                    }
                            }
                            Form1.OPCLog.Debug("IsaRsiReadManagerThread: Lock Cache expired:" + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId +
                                           ", LockRequestTime=" + lockCache.Timestamp);
                        }
                    }
                    // The answer pairs the cached IsLocked flag with the entry's quality and is
                    // stamped with the current time, not the entry's timestamp.
                    aRequest.Value = new Softing.OPCToolbox.ValueQT((Boolean)answer.IsLocked, answer.Quality, DateTime.UtcNow);
                }
                else {
                    // Cache miss
                    Form1.OPCLog.Debug("IsaRsiReadManagerThread: Adding in Lock Cache:" + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId) ;

                    ReadWriteRequest readWriteRequest = null;
                        // Lock entries are always built from ElementOriginalType, whether or not
                        // the item is a bit field.
                        readWriteRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ElementOriginalType, theResNumber);
                    readWriteRequest.VA = theVALockNumber;
                    readWriteRequest.ResourceNumber = theResNumber;
                    readWriteRequest.Quality = Softing.OPCToolbox.EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
                    readWriteRequest.Timestamp = DateTime.UtcNow;
                    readWriteRequest.Size = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaVarSize;
                    if (readWriteRequest.Size < 4) {
                        readWriteRequest.Size = 4;
                    }

                    lock (myReadRequestCache.AcquireLock()) {
                        myReadRequestCache.InsertRVA(readWriteRequest, theResNumber);
                    }
                   // Queued only while the resource is running. Otherwise the new entry waits in
                   // the cache until a later request finds the resource running.
                   if (ReadRequestQueue.ResCommState == IsaCommunicationState.IsaComState_RES_RUNNING) {
                        if (!ReadRequestQueue.Add(stoppedReadRequest)) {
                            Form1.OPCLog.Debug("IsaRsiReadManagerThread: Get_Lock Request Pending:" + ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).ItemId);
                        }
                    }
                    // The first answer uses the new entry's initial IsLocked with
                    // BAD_WAITING_FOR_INITIAL_DATA quality.
                    aRequest.Value = new Softing.OPCToolbox.ValueQT((Boolean)readWriteRequest.IsLocked, readWriteRequest.Quality, DateTime.UtcNow);
                }

                aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                aRequest.Complete();
                opcRequestVarList.RemoveAt(0);

                if (opcRequestVarList.Count > 0) {
                    aRequest = opcRequestVarList[0];
                    tmpResNumber = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaTargetResNb;
                }
            }
            while (opcRequestVarList.Count > 0 && aRequest.IsaTransactionType == EtcpRequestCode.IsaGetLock && tmpResNumber == theResNumber);
        }

        /// <summary>
        /// Answers the run of requests at the head that are neither reads nor get-lock requests,
        /// each from local counters, communication-thread state or system variables. Every branch,
        /// including the unknown-type branch, completes the request with S_OK and removes it; a
        /// branch that did not remove its request would loop forever.
        /// </summary>
        private void AnswerAllOtherRequest() {
            while (opcRequestVarList.Count > 0 &&(opcRequestVarList[0].IsaTransactionType != EtcpRequestCode.IsaGetLock
                                                  && opcRequestVarList[0].IsaTransactionType != EtcpRequestCode.IsaRead)) {
                var aRequest      = opcRequestVarList[0];
                var theResNumber  = ((ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement).IsaTargetResNb;

                if (aRequest.IsaTransactionType == EtcpRequestCode.IsaReadPerMinute) {
                    // Reports the previous full minute's count, not the running count.
                    aRequest.Value = new Softing.OPCToolbox.ValueQT(totalReadRequestCountInLastMinute, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }
                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaReadProcessingCapacity) {

                    // Example: if readProcTime.GetAverage() returns 5 and the smallest read
                    // interval is 250 ms, the result is round(5 / 250 * 100) = 2. After the minute
                    // reset the interval is TimeSpan.MaxValue, so the result is near 0 until a
                    // read sets a real interval.
                    var resourceReadRequestInterval = (TimeSpan)minReadRequestIntervals[theResNumber];
                    Double processingCapacity = 0;
                    if (resourceReadRequestInterval.TotalMilliseconds != 0) {
                        processingCapacity = readProcTime.GetAverage() / resourceReadRequestInterval.TotalMilliseconds;
                        processingCapacity = processingCapacity * 100;
                        processingCapacity = Math.Round(processingCapacity);
                    }

                    aRequest.Value = new Softing.OPCToolbox.ValueQT((UInt32)processingCapacity, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaCommUsage) {
                    var durStat = myCommThread.CommunicationStats;
                    var val = 0f;
                    // Percentage of the last interval used for communication, for example 30 out
                    // of 120 gives 25. A zero period gives 0 instead of a division by zero.
                    if (durStat.LastIntervalPeriod != 0) {
                        val = ((float)durStat.LastIntervalCommUsage) * 100f;
                        val = val / (float)durStat.LastIntervalPeriod;
                    }
                    aRequest.Value = new Softing.OPCToolbox.ValueQT(val, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaMaxMessagePerMinute) {
                    // Value computed in OneMinuteUpdate from the resource cycle time; it stays 0
                    // until the first non-startup update.
                    var maxMessagePerMinute = Convert.ToUInt32((Double) lastMaxMessagePerMinutes[theResNumber]);

                    aRequest.Value = new Softing.OPCToolbox.ValueQT(maxMessagePerMinute, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaReadCommQueueOverflow) {
                    var readQueue = (ReadRequestList)myOutReadRequestQueues[theResNumber];
                    // Overflow percentage kept by the resource's outgoing queue, returned as
                    // Int32.
                    aRequest.Value = new Softing.OPCToolbox.ValueQT((Int32)readQueue.OverflowPercentage, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaGetCompileDate) {
                    // The loader's table is keyed by "host,resource", where the host is the target
                    // IP on IP networks and the RSI port otherwise. Example: port COM3 and
                    // resource 2 give "COM3,2".
                    var tmpHost = "BadFood";
                    var requestAddressSpaceElement = (ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement;
                    if (IsaOpcServer.myParams.IsAnIpNetwork(requestAddressSpaceElement.IsaNetwork)) {
                        tmpHost = requestAddressSpaceElement.IsaTargetIp;
                    }
                    else {
                        tmpHost = requestAddressSpaceElement.IsaRSIParameter.port;
                    }
                    tmpHost += ",";
                    tmpHost += theResNumber.ToString(CultureInfo.InvariantCulture);
                    if (Isa5Loader.resourceRdccTable.Contains(tmpHost)) {
                        var aRdccInfo = (Isa5Loader.Str_rdcc)Isa5Loader.resourceRdccTable[tmpHost];
                        // The stored date is a count of seconds added to TIME_T_REF. A missing
                        // entry answers the current time with BAD quality.
                        var rdccDate = TIME_T_REF.AddSeconds(aRdccInfo.date);
                        aRequest.Value = new Softing.OPCToolbox.ValueQT(rdccDate, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    else {
                        aRequest.Value = new Softing.OPCToolbox.ValueQT(DateTime.UtcNow, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);
                    }
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaGetCompileCrc) {
                    var tmpHost = "BadFood";
                    var requestAddressSpaceElement = (ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement;
                    if (IsaOpcServer.myParams.IsAnIpNetwork(requestAddressSpaceElement.IsaNetwork)) {
                        tmpHost = requestAddressSpaceElement.IsaTargetIp;
                    }
                    else {
                        tmpHost = requestAddressSpaceElement.IsaRSIParameter.port;
                    }
                    tmpHost += ",";
                    tmpHost += theResNumber.ToString(CultureInfo.InvariantCulture);
                    if (Isa5Loader.resourceRdccTable.Contains(tmpHost)) {
                        var aRdccInfo = (Isa5Loader.Str_rdcc)Isa5Loader.resourceRdccTable[tmpHost];
                        // The date, CRC and version branches build the same key and differ only in
                        // the field returned; a missing entry gives 0 with BAD quality.
                        aRequest.Value = new Softing.OPCToolbox.ValueQT(aRdccInfo.crc_rdcc, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    else {
                        aRequest.Value = new Softing.OPCToolbox.ValueQT(0, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);
                    }
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaGetCompileVersion) {
                    var tmpHost = "BadFood";
                    var requestAddressSpaceElement = (ZalveLiaDaAddressSpaceElement)aRequest.AddressSpaceElement;
                    if (IsaOpcServer.myParams.IsAnIpNetwork(requestAddressSpaceElement.IsaNetwork)) {
                        tmpHost = requestAddressSpaceElement.IsaTargetIp;
                    }
                    else {
                        tmpHost = requestAddressSpaceElement.IsaRSIParameter.port;
                    }
                    tmpHost += ",";
                    tmpHost += theResNumber.ToString(CultureInfo.InvariantCulture);
                    if (Isa5Loader.resourceRdccTable.Contains(tmpHost)) {
                        var aRdccInfo = (Isa5Loader.Str_rdcc)Isa5Loader.resourceRdccTable[tmpHost];
                        aRequest.Value = new Softing.OPCToolbox.ValueQT(aRdccInfo.vers, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    else {
                        aRequest.Value = new Softing.OPCToolbox.ValueQT(0, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);
                    }
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaGetDownloadResFile) {
                    // A resource with no file name entry answers "None" with GOOD quality; a
                    // missing percentage answers 0 with BAD quality.
                    var tmpResTable = myCommThread.CurrentDownloadedResourceFileNames;
                    if (tmpResTable.Contains(theResNumber)) {
                        var theRes = (String)tmpResTable[theResNumber];
                        aRequest.Value = new Softing.OPCToolbox.ValueQT(theRes, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    else {
                        aRequest.Value = new Softing.OPCToolbox.ValueQT("None", Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaGetDownloadResPercentage) {
                    var tmpResTable = myCommThread.CurrentDownloadedResourceFilePercents;
                    if (tmpResTable.Contains(theResNumber)) {
                        var theRes = (float)tmpResTable[theResNumber];
                        aRequest.Value = new Softing.OPCToolbox.ValueQT(theRes, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    else {
                        aRequest.Value = new Softing.OPCToolbox.ValueQT((Double)0, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);
                    }
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaGetDownloadProjectFile) {
                    // Project download name and percentage come straight from the communication
                    // thread with GOOD quality.
                    aRequest.Value = new Softing.OPCToolbox.ValueQT(myCommThread.CurrentDownloadedProjectFileName, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaGetDownloadProjectPercentage) {
                    aRequest.Value = new Softing.OPCToolbox.ValueQT(myCommThread.CurrentDownloadedProjectFilePercent, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaGetCycleTime) {
                    // Both helpers set aRequest.Value themselves and may block on system-variable
                    // reads before the request is completed.
                    ExecuteGetCycleTime(theResNumber,aRequest);
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else if (aRequest.IsaTransactionType == EtcpRequestCode.IsaGetCurrentBreakFBname) {
                    ExecuteGetBreakFbName(theResNumber, aRequest);
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }

                else {
                    // Ignore it
                    Form1.OPCLog.Error("IsaRsiReadManagerThread: This Request is unknown:" + aRequest.AddressSpaceElement.ItemId + "  Type=" + aRequest.TransactionType);
                    // An unknown request is still completed and removed so the loop moves on.
                    aRequest.Result = Softing.OPCToolbox.EnumResultCode.S_OK;
                    aRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Resolves a pointer read in two steps, both through the cache. The pointer variable at
        /// IsaVarVaIndirect is read first. Once its cached value is GOOD, the target VA is that
        /// value plus IsaVarVaOffsetIndirect, and the target is read from or put into the cache.
        /// Only a GOOD target entry, or a disabled item whose pointer is not GOOD, produces an
        /// answer. In any other case the caller completes the request with no value set, and a
        /// later request picks up the result.
        /// </summary>
        private void HandleIndirectRead(IsaRequest   theRequest,
                                        ReadRequestList ReadRequestQueue,
                                        UInt16   theResNumber,
                                        Boolean  theReadIsDisabled)
        {
            ReadWriteRequest indirectVarElem, nextReadRequest;
            UInt32 theVAReadNumber, nextVAReadNumber;
            String aReadRequestDescriptor  = "BadFood";
            String nextReadRequestDescriptor  = "BadFood";

            TimeSpan readExpirationTimeSpan = (TimeSpan)readExpirationTimes[theResNumber];

            // It is an indirect read. read only the indirect variable for now.
            theVAReadNumber = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarVaIndirect;
            // The pointer's own VA keys the cache lookup for the pointer variable.
            nextVAReadNumber = theVAReadNumber;
            nextReadRequestDescriptor = GetDualKey(theResNumber, nextVAReadNumber);

            if (myReadRequestCache.IsInCacheRVA(nextReadRequestDescriptor)) {
                // We have the indirect variable in cache
                indirectVarElem = myReadRequestCache[nextReadRequestDescriptor];
                // Until the pointer value is GOOD, the target VA is unknown, so nothing is read at
                // the target.
                if (indirectVarElem.Quality == Softing.OPCToolbox.EnumQuality.GOOD) {
                    // We have the indirect variable, in cache with a good quality.
                    if (targetIsMemoryLarge) {
                        // The pointer width follows targetIsMemoryLarge. Example: pointer value
                        // 0x1000 with offset 8 gives target VA 0x1008.
                        theVAReadNumber = indirectVarElem.ValueUInt32;
                    } else {
                        theVAReadNumber = indirectVarElem.ValueUInt16;
                    }
                    theVAReadNumber += ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarVaOffsetIndirect;

                    // Do we have to refresh the cache value
                    if (indirectVarElem.IsCacheEntryEnable) {
                        var remakeTheAnswer = UpdateReadExpirationTime(theResNumber, theRequest);
                        TimeSpan currentTimeSpan = DateTime.UtcNow - indirectVarElem.Timestamp;
                        if ((currentTimeSpan.TotalMilliseconds > readExpirationTimeSpan.TotalMilliseconds) || remakeTheAnswer) {
                            if (ReadRequestQueue.Add(indirectVarElem)) {
                                myReadRequestCache[nextReadRequestDescriptor].Timestamp = DateTime.UtcNow;
                            }
                            else {
                                Form1.OPCLog.Debug("IsaEtcpReadManagerThread: Read VA Request Pending:" + ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).ItemId);
                            }
                        }
                    }

                    // We now have the VA to read.
                    // Do we have it in cache.
                    aReadRequestDescriptor = GetDualKey(theResNumber, theVAReadNumber);
                    if (myReadRequestCache.IsInCacheRVA(aReadRequestDescriptor)) {
                        nextReadRequest = myReadRequestCache[aReadRequestDescriptor];
                        // A cached target that is not yet GOOD gives no answer on this request.
                        if (nextReadRequest.Quality == Softing.OPCToolbox.EnumQuality.GOOD) {
                            // We have the data in cache.
                            // Give the answer to the OPC Server.
                            GiveAnAnswerToOpcServer(theRequest, nextReadRequest);

                            // The refresh check runs after answering, so this request gets the
                            // current cached value and the refresh serves later ones.
                            if (nextReadRequest.IsCacheEntryEnable) {
                                var remakeTheAnswer = UpdateReadExpirationTime(theResNumber, theRequest);
                                if ((DateTime.UtcNow - nextReadRequest.Timestamp).TotalMilliseconds > readExpirationTimeSpan.TotalMilliseconds || remakeTheAnswer) {
                                    if (ReadRequestQueue.Add(nextReadRequest)) {
                                        myReadRequestCache[aReadRequestDescriptor].Timestamp = DateTime.UtcNow;
                                    }
                                    else {
                                        Form1.OPCLog.Debug("IsaEtcpReadManagerThread: Read Request Pending:" + ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).ItemId);
                                    }
                                }
                            }
                        }
                    }
                    else {
                        // The content is not in the cache.
                        // Put the variable in the cache
                        ReadWriteRequest newReadWriteRequest = null;
                        // A new target entry is queued without checking whether reads are
                        // disabled.
                        if (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).isBitField) {
                            newReadWriteRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).ElementOriginalType, theResNumber);
                        }
                        else {
                            newReadWriteRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarIXLSimpleType, theResNumber);
                        }
                        newReadWriteRequest.VA = theVAReadNumber;
                        newReadWriteRequest.ResourceNumber = theResNumber;
                        newReadWriteRequest.Quality = Softing.OPCToolbox.EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
                        newReadWriteRequest.Timestamp = DateTime.UtcNow;
                        newReadWriteRequest.Size = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarSize;
                        if (newReadWriteRequest.Size < 4) {
                            newReadWriteRequest.Size = 4;
                        }

                        lock (myReadRequestCache.AcquireLock()) {
                            myReadRequestCache.InsertRVA(newReadWriteRequest, theResNumber);
                        }
                        ReadRequestQueue.Add(newReadWriteRequest);
                    }
                }
                else if (theReadIsDisabled) {
                    // The pointer entry itself is answered with BAD_OUT_OF_SERVICE quality, and
                    // the change stays on the cached pointer entry.
                    indirectVarElem.Quality = Softing.OPCToolbox.EnumQuality.BAD_OUT_OF_SERVICE;
                    GiveAnAnswerToOpcServer(theRequest, indirectVarElem);
                }
            }
            else {
                // We do not have in cache the indirect variable.
                // Put the variable in the cache
                ReadWriteRequest newIndirectRequest = null;
                // Pointer entries are typed Dint on large-memory targets and Int otherwise,
                // matching the ValueUInt32 or ValueUInt16 read above. They are sized from the
                // item's IsaVarSize, with a minimum of 4.
                if (targetIsMemoryLarge) {
                    newIndirectRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaDint, theResNumber);
                }
                else {
                    newIndirectRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaInt, theResNumber);
                }
                newIndirectRequest.VA = theVAReadNumber;
                newIndirectRequest.ResourceNumber = theResNumber;
                newIndirectRequest.Quality = Softing.OPCToolbox.EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
                newIndirectRequest.Timestamp = DateTime.UtcNow;
                newIndirectRequest.Size = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarSize;
                if (newIndirectRequest.Size < 4) {
                    newIndirectRequest.Size = 4;
                }

                lock (myReadRequestCache.AcquireLock()) {
                    myReadRequestCache.InsertRVA(newIndirectRequest, theResNumber);
                }
                if (!theReadIsDisabled) {
                    ReadRequestQueue.Add(newIndirectRequest);
                }
            }
        }

        /// <summary>
        /// Once-a-minute housekeeping, also called once at startup with startUp true. It always
        /// requests cycle times and resets counters and minimum intervals. Queue statistics and
        /// messages per minute are updated only when startUp is false. minuteCount counts only
        /// non-startup calls.
        /// </summary>
        private void OneMinuteUpdate (Boolean startUp, ref Int32 minuteCount) {


            foreach (ResourceDescriptor resDesc in resourceInProject) {
                // At startup this logs the 100 ms default before asking the target for the real
                // value.
                AskResourceCycleTime(resDesc.ResNumber, startUp);
            }

            if (!startUp) {
                foreach (ResourceDescriptor resDesc in resourceInProject) {
                    ReadRequestList ReadRequestQueue = (ReadRequestList)myOutReadRequestQueues[resDesc.ResNumber];
                    ReadRequestQueue.UpdateStatistic();
                }

                foreach (ResourceDescriptor resDesc in resourceInProject) {
                    ReadRequestList ReadRequestQueue = (ReadRequestList)myOutReadRequestQueues[resDesc.ResNumber];
                   // Resets the queues' per-minute figures to their starting values: the pending
                   // minimum to Int32.MaxValue and the packet size maximum to 0.
                   ReadRequestQueue.ReadLockPendingMinCount = Int32.MaxValue;
                }

                
                foreach (ResourceDescriptor resDesc in resourceInProject) {
                    var theResourceAddress = resDesc.ResNumber;
                    var resourceCycleTimeSpan = (TimeSpan)resourceCycleTimes[theResourceAddress];
                    // Example: a 100 ms cycle gives floor(60000 / 100) = 600 messages per minute,
                    // and 70 ms gives 857. A zero cycle time would divide to infinity, so that
                    // case stores 0.0.
                    var maxMessagePerMinute = 60000.0 / resourceCycleTimeSpan.TotalMilliseconds;
                    if (resourceCycleTimeSpan.TotalMilliseconds != 0) {
                        var messagePerMinute = Math.Floor(maxMessagePerMinute);
                        var lastValue = (Double)lastMaxMessagePerMinutes[theResourceAddress];
                        if (messagePerMinute != lastValue) {
                            lastMaxMessagePerMinutes[theResourceAddress] = messagePerMinute;
                        }
                    } else {
                        lastMaxMessagePerMinutes[theResourceAddress] = 0.0;
                    }

                }

                foreach (ResourceDescriptor resDesc in resourceInProject) {
                    ReadRequestList ReadRequestQueue = (ReadRequestList)myOutReadRequestQueues[resDesc.ResNumber];
                    ReadRequestQueue.ReadPacketSizeMaxCount = 0;
                }
                
            }

            totalReadRequestCountInLastMinute = totalReadRequestCount;
            totalReadRequestCount = 0;

            // Starts a new averaging interval for read batch timing.
            readProcTime.ResetIntervalUpdater();

            foreach (ResourceDescriptor resDesc in resourceInProject) {
                // Resets the minimum intervals to TimeSpan.MaxValue so each minute's values
                // reflect only that minute's update rates. The next UpdateReadExpirationTime or
                // UpdateLockTimeInterval call replaces them with the first rate seen.
                minReadRequestIntervals[resDesc.ResNumber] = TimeSpan.MaxValue;
                minLockRequestIntervals[resDesc.ResNumber] = TimeSpan.MaxValue;
            }

            if (!startUp) {
                minuteCount++;
            }
        }

        /// <summary>
        /// Reads the resource's cycle time from the target and stores it in resourceCycleTimes when
        /// it differs from the stored millisecond value. Capabilities of 0 leave the stored value
        /// untouched. A failed time-base query also returns early. When the time base flag is set
        /// the microsecond variable is used; otherwise the millisecond variable is used.
        /// </summary>
        private void AskResourceCycleTime(UInt16 theResNumber, Boolean theFirstTime) {
            var tmpQuality = Softing.OPCToolbox.EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
            var readQueue = (ReadRequestList)myOutReadRequestQueues[theResNumber];
            var resourceCycleTimeSpan = (TimeSpan)resourceCycleTimes[theResNumber];



            if (theFirstTime) {
                Form1.OPCLog.Info("IsaRsiReadManagerThread: R:" + theResNumber + ", VM cycle time = " +                                                       
                                   resourceCycleTimeSpan.TotalMilliseconds + " (ms), default value, requesting true value");
            }


            var theResourceCapabilities = myCommThread.ResourceCapabilities;
            var resourceCapabilities = (UInt32)theResourceCapabilities[theResNumber];

            Boolean cycleTimeBaseIsMsec = false;

            // The capability value comes from the communication thread; zero means no capabilities
            // are known for this resource yet.
            if (resourceCapabilities == 0) return;
            if ((resourceCapabilities & 0x1000) != 0) { // target supports microsec cycle time ?
                if (!AskSystemVariableValue(theResNumber, ISA_SYSVA_CYCTIMEBASE, ref cycleTimeBaseIsMsec, ref tmpQuality)) {
                    return;
                }
            }
            if (cycleTimeBaseIsMsec) {
                Int32 cycleTimeMicroSec = 0;
                if (AskSystemVariableValue(theResNumber, ISA_SYSVA_MICROTCYCYCTIME, ref cycleTimeMicroSec, ref tmpQuality)) {
                    if (cycleTimeMicroSec != 0) {
                        // Converted to whole milliseconds with a floor of 1 for nonzero values.
                        // Example: 2500 µs gives 2, and 400 µs gives 0, raised to 1. A reported 0
                        // stays 0.
                        cycleTimeMicroSec = cycleTimeMicroSec / 1000;
                        if (cycleTimeMicroSec == 0) {
                            cycleTimeMicroSec = 1;
                        }
                    }
                    Int32 currentCycleTimeMs = (Int32)(resourceCycleTimeSpan.TotalMilliseconds);
                    if (cycleTimeMicroSec != currentCycleTimeMs) {
                        // The stored span is built by multiplying the converted value by
                        // CONNECTION_TRANSMIT_TIMEOUT, unlike the millisecond branch, which
                        // multiplies by 10000 ticks.
                        TimeSpan microSecCycleSpan = new TimeSpan(CONNECTION_TRANSMIT_TIMEOUT * cycleTimeMicroSec);
                        resourceCycleTimes[theResNumber] = microSecCycleSpan;
                        Form1.OPCLog.Info("IsaRsiReadManagerThread: R:" + theResNumber + ", VM cycle time = " +
                                           (microSecCycleSpan.TotalMilliseconds * 1000) + " (microsec)");
                    }
                }
            }
            else {
                UInt32 tCycTime = 0;
                if (AskSystemVariableValue(theResNumber, ISA_SYSVA_TCYCYCTIME, ref tCycTime, ref tmpQuality)) {
                    UInt32 currentCycleTime = (UInt32)resourceCycleTimeSpan.TotalMilliseconds;
                    if (tCycTime != currentCycleTime) {
                        // Example: a reported 50 ms gives 10000 * 50 = 500,000 ticks, which is 50
                        // ms.
                        TimeSpan newCycleSpan = new TimeSpan(10000 * tCycTime);
                        resourceCycleTimes[theResNumber] = newCycleSpan;
                        Form1.OPCLog.Info("IsaRsiReadManagerThread: R:" + theResNumber + ", VM cycle time = " +                                    
                                           newCycleSpan.TotalMilliseconds + " (ms)");
                    }
                }
            }
        }

        // Return true if intervals changed.
        private Boolean UpdateReadExpirationTime(UInt16 theResource, IsaRequest theRequest) {
            var ReadRequestQueue          = (ReadRequestList)   myOutReadRequestQueues[theResource];
            var resourceCycleTimeSpan     = (TimeSpan)          resourceCycleTimes[theResource];
            var resourceReadRequestInterval = (TimeSpan)        minReadRequestIntervals[theResource];
            var readExpirationTimeSpan    = (TimeSpan)          readExpirationTimes[theResource];
            var theReadRequestUpdateRate  =                     theRequest.AddressSpaceElement.UpdateRate;

            if (theRequest == null || theReadRequestUpdateRate == 0) { // Indirect-Offset
                return true;
            }

            if (theReadRequestUpdateRate < 0) {
                return true;
            }
            // Converts milliseconds to 100 ns ticks: 10000 ticks per millisecond.
            var theReadRequestUpdateRateInNano = 10000 * theReadRequestUpdateRate;
            var minReadRequestInterval = Math.Min(theReadRequestUpdateRateInNano, resourceReadRequestInterval.Ticks);
            if (minReadRequestInterval < resourceReadRequestInterval.Ticks) {
                resourceReadRequestInterval = new TimeSpan(minReadRequestInterval);
                minReadRequestIntervals[theResource] = resourceReadRequestInterval;
            }
            var minReadRequestIntervalMs = (UInt32)resourceReadRequestInterval.TotalMilliseconds;

            var theResourceCycleTimeMs = (UInt32)resourceCycleTimeSpan.TotalMilliseconds;
            var maxIntervalMs = Math.Max(theResourceCycleTimeMs, minReadRequestIntervalMs);

            // maxIntervalMs * 9000 ticks equals 0.9 * maxIntervalMs milliseconds. Example: a 100
            // ms cycle and a 250 ms update rate give max 250, so 2,250,000 ticks, which is 225 ms.
            var newReadExpirationTimeSpan = new TimeSpan(((maxIntervalMs * 9) * 1000));
            // The table is written, and the change logged, only when the value changes, so
            // repeated requests at the same rate do not log.
            if (newReadExpirationTimeSpan.TotalMilliseconds != readExpirationTimeSpan.TotalMilliseconds) {
                readExpirationTimes[theResource] = newReadExpirationTimeSpan;
                Form1.OPCLog.Info("IsaRsiReadManagerThread: "+hostName+" R:" + theResource + ", Read Expiration Time = " + newReadExpirationTimeSpan.TotalMilliseconds + " (ms)");
            }
            return false;
        }

        // Return true if intervals changed.
        private Boolean UpdateLockTimeInterval(UInt16 theResource, IsaRequest theRequest) {

            var ReadRequestQueue = (ReadRequestList)myOutReadRequestQueues[theResource];
            var resourceCycleTimeSpan = (TimeSpan)resourceCycleTimes[theResource];
            var resourceLockRequestInterval = (TimeSpan)minLockRequestIntervals[theResource];
            var lockExpirationTimeSpan = (TimeSpan)lockExpirationTimes[theResource];
            var theReadRequestUpdateRate = theRequest.AddressSpaceElement.UpdateRate;

            if (theRequest == null || theReadRequestUpdateRate == 0) { // Indirect-Offset
                return true;
            }

            if (theReadRequestUpdateRate < 0) {
                return true;
            }
            var theReadRequestUpdateRateInNano = 10000 * theReadRequestUpdateRate;
            var minLockRequestInterval = Math.Min(theReadRequestUpdateRateInNano, resourceLockRequestInterval.Ticks);
            if (minLockRequestInterval < resourceLockRequestInterval.Ticks) {
                resourceLockRequestInterval = new TimeSpan(minLockRequestInterval);
                minLockRequestIntervals[theResource] = resourceLockRequestInterval;
            }
            var minLockRequestIntervalMs = (UInt32)resourceLockRequestInterval.TotalMilliseconds;

            var theResourceCycleTimeMs = (UInt32)resourceCycleTimeSpan.TotalMilliseconds;
            var maxIntervalMs = Math.Max(theResourceCycleTimeMs, minLockRequestIntervalMs);

            // Example: a 20 ms cycle and a 1000 ms update rate give max 1000, so 9,000,000 ticks,
            // which is 900 ms.
            var newLockExpirationTimeSpan = new TimeSpan(((maxIntervalMs * 9) * 1000));
            if (newLockExpirationTimeSpan.TotalMilliseconds != lockExpirationTimeSpan.TotalMilliseconds) {
                lockExpirationTimes[theResource] = newLockExpirationTimeSpan;
                Form1.OPCLog.Info("IsaRsiReadManagerThread: " + hostName +" R:" + theResource + ", Lock Expiration Time = " + newLockExpirationTimeSpan.TotalMilliseconds + " (ms)");
            }
            return false;
        }

        /// <summary>
        /// Answers a cycle time query with a live system-variable read. The value starts as 0 with
        /// BAD_WAITING_FOR_INITIAL_DATA and is replaced only by successful reads. If the
        /// capabilities are 0, or the time-base read fails, the resource is not treated as alive
        /// and that value is kept. Finally the list's CommandStatus is set to IDLE.
        /// </summary>
        private void ExecuteGetCycleTime(UInt16 theResource, IsaRequest theRequest) {
            var cycleTimeBaseIsMsec = false;
            var ResourceAlive = false;
            Single val2;

            var tmpQuality = Softing.OPCToolbox.EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
            var theResourceCapabilities = myCommThread.ResourceCapabilities;
            var resourceCapabilities = (UInt32) theResourceCapabilities[theResource];

            theRequest.Value = new Softing.OPCToolbox.ValueQT(0, tmpQuality, DateTime.UtcNow );
            if (resourceCapabilities != 0) {
                if ((resourceCapabilities & 0x1000) != 0) { // target supports microsec cycle time ?
                    if (AskSystemVariableValue(theResource, ISA_SYSVA_CYCTIMEBASE, ref cycleTimeBaseIsMsec, ref tmpQuality)) {
                        theRequest.Value = new Softing.OPCToolbox.ValueQT(0, tmpQuality, DateTime.UtcNow);
                        ResourceAlive = true;
                    }
                }
                else {
                    ResourceAlive = true;
                }
            }

            if (cycleTimeBaseIsMsec && (ResourceAlive != false)) { // cycleTimeBaseIsMsec is 'true' if the cycle time system variable value is not zero.
                Int32 cycleTimeMicroSec = 0;
                if (AskSystemVariableValue(theResource, ISA_SYSVA_MICROTCYCYCTIME, ref cycleTimeMicroSec, ref tmpQuality)) {
                    // The microsecond count becomes fractional milliseconds. Example: 2500 gives 2
                    // from the integer division plus 500 / 1000 = 0.5, that is 2.5.
                    val2 = cycleTimeMicroSec / 1000;
                    Single x = cycleTimeMicroSec % 1000;
                    x /= 1000;
                    val2 += x;
                    theRequest.Value = new Softing.OPCToolbox.ValueQT(val2, tmpQuality, DateTime.UtcNow);
                }
            }
            else if (ResourceAlive) {
                UInt32 tCycTime = 0;
                if (AskSystemVariableValue(theResource, ISA_SYSVA_TCYCYCTIME, ref tCycTime, ref tmpQuality)) {
                    // The millisecond variable is answered as a Single with no conversion.
                    val2 = tCycTime;
                    theRequest.Value = new Softing.OPCToolbox.ValueQT(val2, tmpQuality, DateTime.UtcNow);
                }
            }

            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;


            Form1.OPCLog.Debug("IsaRsiReadManagerThread: IsaGetCycleTime Answered, R:" + theResource);
        }

        /// <summary>
        /// Linear search of the project resources by number; returns null when none matches.
        /// </summary>
        private ResourceDescriptor GetResourceDescriptor(UInt16 theResNumber) {
            foreach ( ResourceDescriptor resDes in resourceInProject) {
                if ( resDes.ResNumber == theResNumber ) {
                    return resDes;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the system variable at the resource's BreakInFbVA into an Int32 and looks that VA
        /// up in the resource's function block list. The name is answered when found, otherwise a
        /// message with the VA. The resource must be in resourceInProject: a null descriptor from
        /// GetResourceDescriptor throws when BreakInFbVA is read.
        /// </summary>
        private void ExecuteGetBreakFbName(UInt16 theResource, IsaRequest theRequest) {

            var theFunctionBlockName = "Function Block VA not in name cache";
            var tmpQuality = Softing.OPCToolbox.EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
            // A placeholder answer is set first, so the request has a value even if the
            // system-variable read fails.
            theRequest.Value = new Softing.OPCToolbox.ValueQT(theFunctionBlockName, tmpQuality, DateTime.UtcNow);

            var resourceDescriptor = GetResourceDescriptor(theResource);
            var breakInFbVa = resourceDescriptor.BreakInFbVA;
            var functionBlockVa = 0;

            if (AskSystemVariableValue(theResource, breakInFbVa, ref functionBlockVa, ref tmpQuality)) {
                var functionBlockList = resourceDescriptor.FunctionBlockList;

                // The lookup key is the read value cast to UInt32, matching the function block
                // list's key type.
                var theVa = (UInt32) functionBlockVa;
                if (functionBlockList.ContainsKey(theVa)) {
                    theFunctionBlockName = functionBlockList[theVa];
                }
                else {
                    theFunctionBlockName = "No Function Block with VA = " + functionBlockVa;
                }
            }
            // The quality comes from the system-variable read; when that read fails, the
            // placeholder quality remains.
            theRequest.Value = new Softing.OPCToolbox.ValueQT(theFunctionBlockName, tmpQuality, DateTime.UtcNow);
        }

        /// <summary>
        /// No-op: headers are parsed by the communication thread, not here.
        /// </summary>
        protected override void ReadHeaderFromNet(IConnectionProvider connection, BinaryReader br, IHeaderSerialization theRxHeader) {
        }

    }
}
