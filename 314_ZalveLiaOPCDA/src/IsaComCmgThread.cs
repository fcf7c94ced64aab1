/*
 * Runs one communication worker per target connection. Run loops until the request list's stop
 * flag is set, and each pass calls UpdateCommunicationStateMachine, which moves through
 * not-connected, half-connected, connected, retry, IP-toggle and no-target states. Queued OPC
 * requests are drained while connected, or at any time once a no-target state has been seen. Each
 * request goes through ExecuteIsaRequest: answers that need no target traffic come from
 * ExecuteIsaRequestNoComm, and the rest run in ExecuteIsaRequestWithComm inside a take/release of
 * restricted access. The flags commError, reconnect, ipTogglingNeeded and the
 * linkIndexToUse/linkIndexCurrent pair are written by request handlers, the housekeeping timer and
 * exception handlers, then read by the state machine on its next step; that is how a failure or an
 * operator command becomes a reconnect or an address switch. Subclasses supply the transport:
 * opening the connection, writing, and taking and releasing restricted access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ZalveLia.Opc.Api;
using log4net;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Server;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// This class implements the ISA communication thread for the ZalveLia OPC DA server device
    /// This thread manages the IXL/ETCP/TCP communication and protocol
    /// Each device thread communicates individualy
    /// This redundancy is based on the IP address of the targets
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal abstract class IsaComCmgThread : IsaComThread
    {
        /// <summary>
        /// Command number sent, with four zero data words, by the failover status query in both
        /// GetTargetInformation and OneMinuteUpdate; the reply's ReturnCodeString becomes
        /// failoverStatus.
        /// </summary>
        private const uint customCommand = 24;
        /// <summary>
        /// Milliseconds between OneMinuteUpdate calls. Run measures this from lastTriggerTime and
        /// checks it only while the state is CONNECTED, so no housekeeping traffic is sent on a
        /// broken link.
        /// </summary>
        private const int HOUSEKEEPING_RATE = 60000;
        /// <summary>
        /// Holds the last ReturnCodeString of the failover query. ConnectToLogicalModule and
        /// OneMinuteUpdate compare it with "STANDBY". A failed query leaves the previous value in
        /// place, so the initial "ACTIVE" means a target that has never answered is treated as not
        /// standby.
        /// </summary>
        private string failoverStatus = "ACTIVE";
        /// <summary>
        /// Run forces this back to true when it starts. After that only an IsaWriteRedundancy
        /// request or the public property changes it. When false, the state machine retries the
        /// same address and never toggles.
        /// </summary>
        private bool redundancyEnabled = true;
        /// <summary>
        /// Set when the connected target reports a standby failover status. The HALF_CONNECTED and
        /// CONNECTED steps consume it: they send STOP DIALOG, switch the address and clear the
        /// flag.
        /// </summary>
        private bool ipTogglingNeeded;
        /// <summary>
        /// Created in Run with notificationID, then reused for every received header.
        /// ReadHeaderFromNet always reads into this object, whatever header it is passed.
        /// </summary>
        protected IHeaderSerialization myRxHeader;
        protected ushort resourceNumber; //!< Communication thread shared protected members
        /// <summary>
        /// Default until the constructor copies the descriptor's target name.
        /// </summary>
        private string targetName = "NONAME";
        /// <summary>
        /// ResKillAckEvent : Event generated from the communication thread when a kill resource request is being sent to the redundant thread and started to execute it
        /// </summary>
        private readonly ManualResetEvent ResourceKillAckEvent = new ManualResetEvent(false);
        /// <summary>
        /// Sentinel text for faultList. IsaGetFaultList compares against it with an ordinal match
        /// to refuse answering until a fault-list read has filled the list.
        /// </summary>
        private const string UNINITIALIZEDFAULTLIST = "Error, uninitialized list";
        /// <summary>
        /// Filled only by an IsaFaultReset request with value 0. Any other IsaFaultReset value puts
        /// the sentinel back, so the list must be read again after faults are reset.
        /// </summary>
        private string faultList = UNINITIALIZEDFAULTLIST;
        //ResInfo: Embedded info of resource
        private readonly Isa5Loader mySymbolLoader;
        /// <summary>
        /// Its IpAddresses list is indexed by linkIndexCurrent everywhere an address is chosen. An
        /// IsaReconnect request replaces that list.
        /// </summary>
        private readonly ResourceDescriptor myResInfo;
        /// <summary>
        /// Built on each physical connect. ConnectToLogicalModule passes its DialogVersion to
        /// StartDialog, so a logical connect needs a successful ConnectToCommunicationChannel
        /// first.
        /// </summary>
        private EtcpConnectAnswerFrame myRxConnect;
        //This object must be release for closing the net conection
        private BinaryReader netRd;
        /// <summary>
        /// Generic answer body read right after the connect answer header. Its content is not
        /// inspected here.
        /// </summary>
        private EtcpGenericAnswerBody myRxGeneric;
        //For open/cps
        private uint targetRdcc;
        //specific members
        protected EventDescriptorFile myEventDescriptor;
        //For redundancy
        private ushort connectToSecondaryIP;       //!< 0 if no forcing, 1..n if index into host category
        /// <summary>
        /// When true, the state machine does not toggle away from the current address after
        /// failures or a standby report. ToggleIpAddress sets it when it jumps to an
        /// operator-chosen index; disabling redundancy or writing index 0 clears it.
        /// </summary>
        private bool forcedConnectionMode;

        /// <summary>
        /// Kept for the life of the thread. Each IsaCustomCommand overwrites it, and the three
        /// IsaGetCustomCommand* requests read it with no target traffic, so they report the most
        /// recent custom command.
        /// </summary>
        private readonly EtcpCustomCommand lastCustomCommandResults = new EtcpCustomCommand();

        //For downloading user files
        private string currentDownloadedProjectFileName;
        /// <summary>
        /// Written during DownloadUserFiles. Either a plain file name and 0..100 percent, or text
        /// from GetProgressText and GetProgressPercent.
        /// </summary>
        private float currentDownloadedProjectFilePercent;
        /// <summary>
        /// The constructor replaces this with a synchronized wrapper. This class never writes to
        /// it; it is only reachable through the public property.
        /// </summary>
        private Hashtable currentDownloadedResourceFileNames;
        private Hashtable currentDownloadedResourceFilePercents;
        //For open/cps
        private readonly ManualResetEvent[]  myWakeupEvents;

        /// <summary>
        /// Plain storage behind public properties; nothing in this class reads or writes it.
        /// </summary>
        private bool resCapabilitiesGotten;
        private uint resCapabilities;

        /// <summary>
        /// Keyed by resource number and built in Run, one ResourceInfoCache per resource in
        /// resList. Requests for a resource number missing from this table fail with BAD quality.
        /// </summary>
        protected Hashtable resourceInfoCaches;
        /// <summary>
        /// Stamped each time the state changes into RETRY_CONNECTION. The waiting phase of the
        /// state machine measures against it.
        /// </summary>
        private DateTime lostConnectionTime;
        /// <summary>
        /// Counters used only for logging. Each write request increments writeRequestCounter when
        /// executed or flushed, and writeAnswerCounter when completed.
        /// </summary>
        private int writeRequestCounter;
        private int writeAnswerCounter;

        /// <summary>
        /// Supplies the download progress settings DownloadProgressDisplayThreshold and
        /// DownloadProgressByFile, among others.
        /// </summary>
        private readonly ParamContainer theUserParameters;    //!< Access to identification parameter of client

        /// <summary>
        /// Copies the descriptors, lets InitValue set up the shared base state from the parameters
        /// and the request list, and gives the download tables and buffer sizes their starting
        /// values. The wake-up array is filled last, from opcRequestVarList, after InitValue has
        /// received inputListOfRequest.
        /// </summary>
        public IsaComCmgThread(ResourceDescriptor theResInfo, //!< Embeded info of resource
                               IsaComList          inputListOfRequest, //!< Input list of Request
                               ParamContainer      theParams,          //!< User parameters, including identification info
                               Isa5Loader          theSymbolsLoader,    //!< ref to the symbol loader object
                               string              configPassword,     //!< Configured password after import, if any
                               EventDescriptorFile theEventDescriptor) //!< Event Descriptor File
        {
            // Both numbers start at 4095. Run builds myRxHeader from notificationID, so whatever
            // value it holds when Run starts is carried in every header object built there.
            resourceNumber = 4095; //Resource number not set yet this constructor does not used it.
            notificationID = 4095; //Resource number not set yet this constructor does not used it.
            TargetName = theResInfo.TargetName;
            mySymbolLoader = theSymbolsLoader;
            theUserParameters  = theParams;
            myResInfo          = theResInfo;
            myEventDescriptor  = theEventDescriptor;

            InitValue(theResInfo, theParams, inputListOfRequest, configPassword);

            //For download user files
            Hashtable hFN = new Hashtable();
            // The two tables are exposed through public setters and getters, so they are wrapped
            // with Hashtable.Synchronized rather than used raw.
            currentDownloadedResourceFileNames = Hashtable.Synchronized(hFN);
            Hashtable hFP = new Hashtable();
            currentDownloadedResourceFilePercents = Hashtable.Synchronized(hFP);
            currentDownloadedProjectFileName = "None";
            currentDownloadedProjectFilePercent = 0;

            // Defaults stay in force unless GetTargetInformation reads real sizes from a target
            // whose RDCC is above 7.
            serverToClientMaxSize = DEFAULT_SERVER_TO_CLIENT_SIZE;
            clientToServerMaxSize = DEFAULT_CLIENT_TO_SERVER_SIZE;

            // Reset before each physical connect attempt and set by myEtcpConnectHandler when the
            // asynchronous connect completes.
            ConnectPhysicalEvent = new ManualResetEvent(false);
            myWakeupEvents = new ManualResetEvent[2];

            // The order matters: WaitAny returns 0 for a new request and 1 for a stop signal.
            myWakeupEvents[0] = opcRequestVarList.NotEmptyEvent;
            myWakeupEvents[1] = opcRequestVarList.StopThreadEvent;
        }

        /// <summary>
        /// The handler receives the resource number and the acknowledgement event. It must Set that
        /// event when the kill begins; the caller waits 5 s for it.
        /// </summary>
        public delegate void ResourceKillRequestEventHandler(ushort resourceNumber, ManualResetEvent killAck);
        public delegate void ResourceCreatedEventHandler(ushort resourceNumber);
        public delegate void PasswordSetEventHandler(string password);
        public delegate void ConnectToIpEventHandler(string newIp);
        public delegate void ReconnectEventHandler(IEnumerable<ResourceDescriptor> resourceObjectsList);
        /// <summary>
        /// ExecuteIsaRequestWithComm raises this without a null check, so a subscriber must be
        /// attached before any IsaKillResource request runs for a started resource thread.
        /// </summary>
        public event ResourceKillRequestEventHandler ResourceKillRequestEvent;
        public event ResourceCreatedEventHandler ResourceCreatedEvent;
        /// <summary>
        /// Raised with the new password after a successful change or check. It is invoked without a
        /// null check, so it needs a subscriber.
        /// </summary>
        public event PasswordSetEventHandler PasswordSetEvent;
        /// <summary>
        /// Raised by ToggleIpAddress with the newly chosen address, only when there is more than
        /// one address.
        /// </summary>
        public event ConnectToIpEventHandler ConnectIpEvent;
        /// <summary>
        /// Raised by an IsaReconnect request with the resources that share this configuration,
        /// after their address lists have been replaced.
        /// </summary>
        public event ReconnectEventHandler ReconnectEvent;

        /// <summary>
        /// Writing a value different from linkIndexCurrent while connected with redundancy on makes
        /// the next CONNECTED step send STOP DIALOG and switch to that index.
        /// </summary>
        public ushort LinkIndexToUse { get { return linkIndexToUse; } set { linkIndexToUse = value; } }
        public bool RedundancyEnabled { get { return redundancyEnabled; } set { redundancyEnabled = value; } }
        //Forced connection means that if a responding address is the standby one, do not toggle
        public bool ForcedConnectionMode { get { return forcedConnectionMode; } set { forcedConnectionMode = value; } }

        //For user file downloading
        public string CurrentDownloadedProjectFileName { get { return currentDownloadedProjectFileName; } set { currentDownloadedProjectFileName = value; } }

        //For user file downloading
        public float CurrentDownloadedProjectFilePercent { get { return currentDownloadedProjectFilePercent; } set { currentDownloadedProjectFilePercent = value; } }

        //For user file downloading
        public Hashtable CurrentDownloadedResourceFileNames { get { return currentDownloadedResourceFileNames; } set { currentDownloadedResourceFileNames = value; } } //!< Hashtable of strings, key is resource number, value = current downloaded user files

        //For user file downloading
        public Hashtable CurrentDownloadedResourceFilePercents { get { return currentDownloadedResourceFilePercents; } set { currentDownloadedResourceFilePercents = value; } } //!< Hashtable of string precentage of download, key is resource number, value = current downloaded user files

        //For open/cps resource elements capacity requests
        public bool ResCapabilitiesGotten { get { return resCapabilitiesGotten; } set { resCapabilitiesGotten = value; } }

        public uint ResCapabilities { get { return resCapabilities; } set { resCapabilities = value; } }

        public string TargetName { get { return targetName; } set { targetName = value; } }

        /// <summary>
        /// Set by GetTargetInformation. Values above 6 enable the failover query, above 7 the
        /// buffer size query, and 7 or more allow user file download.
        /// </summary>
        public uint TargetRdcc { get { return targetRdcc; } set { targetRdcc = value; } }

        /// <summary>
        /// Updated by a successful IsaChangePassword, or by an IsaCheckPassword with a non-empty
        /// password. ConnectToLogicalModule offers it on each new connection.
        /// </summary>
        public string TargetPassword { get { return targetPassword; } } //!< Target Password obtained after a successfully password test

        public ParamContainer UserParams { get { return theUserParameters; } } //!< Access to identification parameter of client

        public ResourceDescriptor ResInfo { get { return myResInfo; } } //!< Access to resource info needed for debugging

        /// <summary>
        /// A value of 0 is treated as a simulator. No STOP DIALOG is sent on shutdown, restricted
        /// access requests are answered locally, and IsaIsSimulator returns true.
        /// </summary>
        public int TargetType { get { return mySymbolLoader.TargetType; } }

        /// <summary>
        /// Called before every communication request and before the failover query. Afterwards,
        /// isRestAccessOwnedAuto and isRestAccessOwnedManual decide whether ReleaseIxlRestAccess
        /// follows.
        /// </summary>
        protected abstract bool GetIxlRestAccess(EtcpRequestCode theRequest);  //!< For gaining control over a target (for simulation detection)

        protected abstract bool ReleaseIxlRestAccess();

        /// <summary>
        /// On success MyNetStream must be usable, because ConnectToCommunicationChannel wraps it in
        /// a BinaryReader immediately and starts reading.
        /// </summary>
        protected abstract bool OpenConnection(string host, int port, AsyncCallback requestCallback, object state);

        protected abstract IAsyncResult BeginConnect(string host, int port, AsyncCallback requestCallback, object state);

        protected abstract bool Connect(string host, int port);

        //used for the communication state machine
        private bool commError;
        //This flag is used as a trigger to reconnect if the IP addresses are modified from the GUI
        private bool reconnect;

        /// <summary>
        /// Builds the download progress text displayed for the current transfer
        /// </summary>
        public string GetProgressText(string fileName, long current, long total)
        {
            // Transfers smaller than the configured threshold get an empty text, so small
            // downloads show no progress. Per-file mode returns just the file name; otherwise the
            // name is replaced by the counts.
            if (total < UserParams.DownloadProgressDisplayThreshold)
                return string.Empty;

            var progressText = fileName;
            if (!UserParams.DownloadProgressByFile)
            {
                var unit = "bytes";
                var divider = 1f;
                var format = " {0} / {1} {2}";
                // The unit thresholds are decimal and the divisors binary. Example: current
                // 1,250,000 of total 2,500,000 gives Mb with divider 1048576, printed as " 1.19 /
                // 2.38 Mb". A total of 50,000 falls in Kb, and 8,000 stays in whole bytes.
                if (total > 1000000)
                {
                    unit = "Mb";
                    divider = 1048576f;
                    format = " {0:0.00} / {1:0.00} {2}";
                }
                else if (total > 10000)
                {
                    unit = "Kb";
                    divider = 1024f;
                    format = " {0:0.00} / {1:0.00} {2}";
                }
                // The format replaces the file name entirely and keeps the leading space, so in
                // total-size mode only the counts and the unit are shown.
                progressText = string.Format(format, current / divider, total / divider, unit);
            }
            return progressText;
        } //GetProgressText

        /// <summary>
        /// Computes the download progress percentage of the current transfer
        /// </summary>
        public float GetProgressPercent(long current, long total)
        {
            // Mirrors the threshold in GetProgressText, so a small transfer reports 0 percent and
            // empty text together.
            if (total < UserParams.DownloadProgressDisplayThreshold)
                return 0f;

            // The cast to float happens before the division, so integer truncation cannot occur.
            // Example: 512 of 2048 gives 0.25 * 100 = 25.
            return (float)current / total * 100f;
        } //GetProgressPercent

        /// <summary>
        /// Main thread loop
        /// </summary>
        public override void Run()
        {
            Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", STARTED");

            // Held for the whole life of the loop and released in the outer finally. Another party
            // waiting on this mutex can therefore tell when the thread has fully stopped.
            opcRequestVarList.MutexThreadEnd.WaitOne();

            try
            {
                // Declared outside the loop so the exception handlers can still answer the request
                // that was in flight when the failure was thrown.
                IsaRequest currentRequest = null;
                int occurrenceCount = 0;
                Task connectionTask = null;
                // Once a NO_TARGET_ALIVE state has been seen this stays true for the rest of Run.
                // From then on the state machine runs on a background task while disconnected, and
                // queued requests are drained even without a link, which ExecuteIsaRequest answers
                // as out of service.
                bool restartAfterHardFailure = false;

                //create cache objects for all associated resources
                resourceInfoCaches = new Hashtable(resList.Count);
                foreach (ResourceDescriptor resourceObject in resList)
                {
                    // Each cache entry expires 500 ms after it is filled. Repeated CRC, version or
                    // date reads within that window cost no extra target traffic.
                    var cacheObject = new ResourceInfoCache(new TimeSpan(0, 0, 0, 0, 500));
                    resourceInfoCaches.Add(resourceObject.ResNumber, cacheObject);
                }

                myRxHeader = new EtcpCommonHeader(0, 0, notificationID);
                myRxGeneric = new EtcpGenericAnswerBody();

                // Every start of Run, or restart after an outer stop, begins from NOT_CONNECTED
                // with all trigger flags cleared.
                currentCommState      = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                lastCommState      = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                commError                      = false;
                ipTogglingNeeded               = false;
                redundancyEnabled              = true;

               // thread loop
                DateTime lastTriggerTime;
                lastTriggerTime = DateTime.UtcNow;
                
                 // The outer loop only re-enters after an exception handler or a STOPPED state
                 // ended the inner loop. The finally block closes the connection between passes.
                 while (!opcRequestVarList.StopThread) // opcRequestVarList.MutexThreadEnd is use to signal thread end
                {
                    try
                    {
                        lastTriggerTime = DateTime.UtcNow;

                        // Only UpdateCommunicationStateMachine sets STOPPED, and only when the
                        // stop flag is raised, so this inner loop normally runs for the whole
                        // session.
                        while (currentCommState != IsaCommunicationState.IsaComState_STOPPED)
                        {
                            // In hard-failure mode the state machine's long waits would block
                            // request draining, so it runs on a separate Task. A new task starts
                            // only after the previous one completes; otherwise the loop sleeps 50
                            // ms so it does not spin.
                            if (currentCommState != IsaCommunicationState.IsaComState_CONNECTED && restartAfterHardFailure) //don't burn CPU waiting for a request is it won't help
                            {
                                //asynchronous trigger of state machine, runs as Task independent from request
                                if (connectionTask == null || connectionTask.IsCompleted)
                                {
                                    connectionTask = new Task(UpdateCommunicationStateMachine);
                                    connectionTask.Start();
                                }
                                else
                                    Thread.Sleep(50);

                            }
                            else
                            {
                                //synchronous trigger
                                UpdateCommunicationStateMachine();
                            }

                            // Requests are drained when connected, or in hard-failure mode so
                            // clients get quick out-of-service answers instead of waiting for the
                            // link.
                            if (currentCommState == IsaCommunicationState.IsaComState_CONNECTED || restartAfterHardFailure)
                            {
                                // get pending request over link
                                while ((opcRequestVarList.Count > 0) && !IsStateMachineEventPending())
                                {
                                    occurrenceCount++;
                                    // The request is peeked, not removed. ExecuteIsaRequest
                                    // removes index 0 when it finishes, and the exception handlers
                                    // remove it if the call throws.
                                    currentRequest = opcRequestVarList[0];
                                    
                                    ExecuteIsaRequest(currentRequest);
                                }
                            }

                            if (currentCommState == IsaCommunicationState.IsaComState_CONNECTED)
                            {
                                TimeSpan myTimeSpan = DateTime.UtcNow - lastTriggerTime;
                                // Example: with lastTriggerTime 60.2 s ago, OneMinuteUpdate runs
                                // and the clock restarts. Its keep-alive traffic can throw a
                                // SocketException, which lands in the handlers below like any
                                // other link failure.
                                if (myTimeSpan.TotalMilliseconds >= HOUSEKEEPING_RATE)
                                {
                                    OneMinuteUpdate();
                                    lastTriggerTime = DateTime.UtcNow;
                                }
                            }

                            // The state machine sets NO_TARGET_ALIVE and returns before its next
                            // step turns it into a toggle or retry, so this check sees it for
                            // exactly one pass.
                            if (currentCommState == IsaCommunicationState.IsaComState_NO_TARGET_ALIVE)
                                restartAfterHardFailure = true;
                        }
                    }
                    catch (ThreadAbortException eTa)
                    {
                        // Setting the stop flag makes the outer loop exit after the finally block
                        // closes the connection.
                        opcRequestVarList.StopThread = true;
                        int aborting = eTa.GetHashCode();
                        Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Aborted Thread Occured");
                    }
                    catch (SocketException es)
                    {
                        // A socket failure fails the in-flight request and every queued write,
                        // then sets commError so the next state machine step moves to retry or
                        // switch addresses.
                        Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", SocketException :" + es);

                        // A request already answered, for example by ExecuteIsaRequest before the
                        // throw, is not answered a second time.
                        if (currentRequest != null && currentRequest.RequestState != EnumRequestState.Answered) //Simple [cps] This request has not been canceled, answer it
                        {
                            ReadWriteRequest lastAnswer;

                            // Bit-field elements are answered using their original element type;
                            // all other elements use their simple type.
                            if (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).isBitField)
                                lastAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ElementOriginalType);
                            else
                                lastAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).IsaVarIXLSimpleType);

                            lastAnswer.Quality = EnumQuality.BAD_COMM_FAILURE;
                            GiveAnAnswerToOpcServer(currentRequest, lastAnswer);
                            currentRequest.Complete();
                            if (currentRequest.TransactionType == EnumTransactionType.WRITE) writeAnswerCounter++;
                            Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", SocketException : Answering current request: " + ((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ItemId);
                        }

                        // Removes the in-flight request, which ExecuteIsaRequest did not get to
                        // remove because the throw interrupted it.
                        if (opcRequestVarList.Count > 0)
                            opcRequestVarList.RemoveAt(0);

                        // Only write requests are completed with BAD_COMM_FAILURE and E_FAIL.
                        // Other queued requests are just removed from the list. The queue is empty
                        // afterwards.
                        while (opcRequestVarList.Count > 0)
                        {
                            currentRequest = opcRequestVarList[0];
                            if (currentRequest.TransactionType == EnumTransactionType.WRITE)
                            {
                                currentRequest.Value  = new ValueQT(currentRequest.Value.Data,
                                                                    EnumQuality.BAD_COMM_FAILURE,
                                                                    DateTime.UtcNow);
                                currentRequest.Result = EnumResultCode.E_FAIL; //E_FAIL
                                currentRequest.Complete();
                                writeRequestCounter++;
                                writeAnswerCounter++;
                                Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", SocketException : Answering queued request: " + ((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ItemId);
                            }
                            opcRequestVarList.RemoveAt(0);
                        }

                        Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", SocketException : Received write request: " + writeRequestCounter);
                        Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", SocketException : Answered write request: " + writeAnswerCounter);
                        commError = true;
                    }
                    catch (IOException eio)
                    {
                        // Same recovery path as the socket case: fail the in-flight request and
                        // the queued writes, then raise commError.
                        int tt = eio.GetHashCode();
                        Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", IOException :" + eio);

                        if (currentRequest != null && currentRequest.RequestState != EnumRequestState.Answered) //Simple [cps] This request has not been canceled, answer it
                        {
                            ReadWriteRequest lastAnswer;

                            if (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).isBitField)
                                lastAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ElementOriginalType);
                            else
                                lastAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).IsaVarIXLSimpleType);

                            lastAnswer.Quality = EnumQuality.BAD_COMM_FAILURE;
                            GiveAnAnswerToOpcServer(currentRequest, lastAnswer);
                            currentRequest.Complete();
                            if (currentRequest.TransactionType == EnumTransactionType.WRITE) writeAnswerCounter++;
                            Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", IOException : Answering current request: " + ((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ItemId);
                        }

                        if (opcRequestVarList.Count > 0)
                            opcRequestVarList.RemoveAt(0);

                        while (opcRequestVarList.Count > 0)
                        {
                            currentRequest = opcRequestVarList[0];
                            if (currentRequest.TransactionType == EnumTransactionType.WRITE)
                            {
                                currentRequest.Value  = new ValueQT(currentRequest.Value.Data,
                                                                    EnumQuality.BAD_COMM_FAILURE,
                                                                    DateTime.UtcNow);
                                currentRequest.Result = EnumResultCode.E_FAIL; //E_FAIL
                                currentRequest.Complete();
                                writeRequestCounter++;
                                writeAnswerCounter++;
                                Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", IOException : Answering queued request: " + ((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ItemId);
                            }
                            opcRequestVarList.RemoveAt(0);
                        }

                        Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", IOException : Received write request: " + writeRequestCounter);
                        Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", IOException : Answered write request: " + writeAnswerCounter);
                        commError = true;
                    }
                    catch (Exception ein)
                    {
                        // For any other exception only the in-flight request is answered, even if
                        // it was already answered, and the queue is left as it is. A mini dump is
                        // written before commError is set.
                        Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Generic Exception :" + ein);

                        if (currentRequest != null)
                        {
                            ReadWriteRequest lastAnswer;

                            if (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).isBitField)
                                lastAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ElementOriginalType);
                            else
                                lastAnswer = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).IsaVarIXLSimpleType);

                            lastAnswer.Quality = EnumQuality.BAD_COMM_FAILURE;
                            GiveAnAnswerToOpcServer(currentRequest, lastAnswer);
                        }
                        commError = true;
                        OpcCrashDump.CreateMiniDump(this + "1");
                    }
                    finally
                    {
                        // Runs after every pass, including a normal exit on STOPPED, so the stream
                        // and reader never outlive one pass of the outer loop.
                        CloseConnection();
                        opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
                    }
                } //Main loop
            }
            finally
            {
                Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", Stopped, releasing Mutex");
                // The mutex is released before the final CloseConnection. That second close does
                // not touch the reader again, because netRd is already null.
                opcRequestVarList.MutexThreadEnd.ReleaseMutex();
                CloseConnection();
            }
        } //Run


        protected abstract override void Write(IConnectionProvider connection, byte[] buffer, int offset, int size);

        /// <summary>
        /// Base cleanup runs first, then the reader is closed and set to null, so later calls skip
        /// the reader.
        /// </summary>
        protected override void CloseConnection()
        {
            base.CloseConnection();

            if (netRd != null)
            {
                netRd.Close();
                netRd = null;
            }
        }

        /// <summary>
        /// This function manages the communication state machine.  
        /// This machine is controlling the TCP connection, the physical link by socket and logical link by handshakes and password check.
        /// To avoid "blocking" state the timeouts must be set to minimum (1ms in logical link, 4ms in physical link)
        /// See the state machine description object for more details.
        /// </summary>
        protected override void UpdateCommunicationStateMachine()
        {
            // The stop check comes before every state. STOP DIALOG is sent only from CONNECTED on
            // a real target, since a simulator (TargetType 0) has no dialog to end.
            if (opcRequestVarList.StopThread)
            {
                if (currentCommState == IsaCommunicationState.IsaComState_CONNECTED && TargetType != 0)
                {
                    if (StopDialog(ConnectionProvider, netRd))
                        Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", Thread stopped, STOP DIALOG sent successfully");
                    else
                        Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Thread stopped, STOP DIALOG failure");
                }
                Form1.OPCLog.Info("IsaComCmgThread: IP: " + hostName + ", Stopping...");
                // No case in either switch handles STOPPED, so the rest of this call does nothing,
                // and Run's inner loop ends when it reads the state.
                currentCommState = IsaCommunicationState.IsaComState_STOPPED;

            }
            else if (reconnect && (currentCommState != IsaCommunicationState.IsaComState_CONNECTED)) //if we are connected to a target, don't do this
            {
                // A pending reconnect is applied at once while not connected: all counters reset
                // and the first configured address is chosen. In CONNECTED the same reset happens
                // in that case's branch, after STOP DIALOG.
                linkIndexToUse = 0;
                linkIndexCurrent = 0;
                linkTryCount = 0;
                connectTryCount = 0;
                hostName = myResInfo.IpAddresses[linkIndexCurrent];
                reconnect = false;
            }

            bool goOn;
            // This first switch decides the state transition. The second switch below performs the
            // wait belonging to the resulting state.
            switch (currentCommState)
            {
                case IsaCommunicationState.IsaComState_RETRY_CONNECTION:
                    // This state must lasts long to avoid too frequent reconnections
                    opcRequestVarList.StopThreadEvent.WaitOne(ConnectRetryTimeInterval);
                    // The wait above is on StopThreadEvent only, so a stop request cuts the retry
                    // pause short. New requests do not shorten it.
                    if (opcRequestVarList.StopThread)
                        return;
                    currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                    break;

                case IsaCommunicationState.IsaComState_NOT_CONNECTED:
                    // Closing first drops any stale stream from a half-finished previous attempt
                    // before the new physical connect.
                    CloseConnection();
                    connectTryCount++;
                    goOn = ConnectToCommunicationChannel();
                    if (goOn)
                    {
                        Form1.OPCLog.Info("IsaComCmgThread: CONNECTED to address, IP:" + hostName + ", Port:" + tcpPortNumber);
                        linkTryCount = 0;
                        connectTryCount = 0;
                        currentCommState = IsaCommunicationState.IsaComState_HALF_CONNECTED;
                    }
                    else
                    {
                        Form1.OPCLog.Warn("IsaComCmgThread: COULD NOT CONNECT to address, IP:" + hostName + ", Port:" + tcpPortNumber);
                        // Example with ConnectMaxRetries 3: attempts 1, 2 and 3 leave 3, 2 and 1
                        // retries, and attempt 4 leaves 0. An address is therefore tried
                        // ConnectMaxRetries + 1 times before redundancy handling takes over.
                        var retriesLeft = ConnectMaxRetries - connectTryCount + 1;

                        if (retriesLeft > 0)
                        {
                            currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                            Form1.OPCLog.Warn("IsaComCmgThread: Will try to connect again " + retriesLeft + " times");
                        }
                        else if (RedundancyEnabled)
                        {
                            linkTryCount++;
                            // linkTryCount counts addresses that have been exhausted. With two
                            // addresses the first exhaustion gives 1 and toggles; the second gives
                            // 2 and declares no target alive. Forced mode never toggles.
                            if (linkTryCount >= myResInfo.IpAddresses.Count || ForcedConnectionMode)
                                currentCommState = IsaCommunicationState.IsaComState_NO_TARGET_ALIVE;
                            else
                                currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW;
                        }
                        else
                            currentCommState = IsaCommunicationState.IsaComState_NO_TARGET_ALIVE;
                    }
                    break;

                case IsaCommunicationState.IsaComState_HALF_CONNECTED:
                    // A failure that came in during the half-connected phase goes to the next
                    // address when redundancy is free to move, and otherwise to a timed retry on
                    // the same address.
                    if (commError)
                    {
#pragma warning disable 612,618
                        Form1.OPCLog.Debug("IsaComCmgThread: IP:" + hostName + " R:" + resourceNumber + ", State : " + currentCommState + ", Event : commError");
#pragma warning restore 612,618
                        if (RedundancyEnabled && !ForcedConnectionMode)
                        {
                            if (LinkIndexToUse != linkIndexCurrent)
                                linkIndexToUse = LinkIndexToUse;
                            currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW;
                        }
                        else
                        {
                            currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                        }
                        commError = false;
                    }
                    else
                    {
                        // Runs START DIALOG, the password handling and the target information
                        // reads. A false result with ipTogglingNeeded set means a standby failover
                        // target answered.
                        goOn = ConnectToLogicalModule();

                        if (goOn)
                            currentCommState = IsaCommunicationState.IsaComState_CONNECTED;
                        else if (ipTogglingNeeded && RedundancyEnabled && !ForcedConnectionMode)
                        {
                            // FAST toggling skips the retry pause and goes straight to
                            // NOT_CONNECTED on the next address, because the standby target was
                            // reachable and the peer is expected to be too.
                            if (StopDialog(ConnectionProvider, netRd))
                                Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", target is STANDBY, STOP DIALOG sent successfully");
                            else
                                Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", target is STANDBY, STOP DIALOG failure");
                            currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_FAST;
                            ipTogglingNeeded = false;
                        }
                        else
                            currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                    }
                    break;

                case IsaCommunicationState.IsaComState_CONNECTED:
                    // In CONNECTED the triggers are checked in priority order: a comm failure,
                    // then an operator reconnect, then a requested link change. Only the first one
                    // that matches acts.
                    if (commError)
                    {
                        if (RedundancyEnabled && !ForcedConnectionMode) //We can redundancy on since we are connected to primary, reset to enable
                        {
                            currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW;
                        }
                        else
                        {
                            currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION; //Loop back to connected again
                        }
                        commError = false;
                    }
                    else if (reconnect)
                    {
                        if (StopDialog(ConnectionProvider, netRd))
                            Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", Reconnection, STOP DIALOG sent successfully");
                        else
                            Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Reconnection, STOP DIALOG failure");

                        // Counters and indices are reset so the new address list is walked from
                        // its first entry. The retry state then waits before dialing.
                        linkIndexToUse = 0;
                        linkIndexCurrent = 0;
                        linkTryCount = 0;
                        connectTryCount = 0;
                        hostName = myResInfo.IpAddresses[linkIndexCurrent];
                        currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                        reconnect = false;
                    }
                    else if (RedundancyEnabled && (linkIndexToUse != linkIndexCurrent))
                    {
                        // linkIndexToUse is changed by IsaUseSecondaryIP or the LinkIndexToUse
                        // setter. TOGGLE_IP_SLOW makes ToggleIpAddress jump to that index and turn
                        // forced mode on.
                        if (StopDialog(ConnectionProvider, netRd))
                            Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", Force link, STOP DIALOG sent successfully");
                        else
                            Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Force link, STOP DIALOG failure");
                        currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW; //Force the ip to be the one in LinkToUse
                    }

                    // This check runs after the if-chain above and can override the state it
                    // chose. In this state the flag is only set by OneMinuteUpdate, when a
                    // connected failover target turns standby.
                    if (ipTogglingNeeded)
                    {
                        if (StopDialog(ConnectionProvider, netRd))
                            Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", target is STANDBY, STOP DIALOG sent successfully");
                        else
                            Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", target is STANDBY, STOP DIALOG failure");
                        currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW;
                        ipTogglingNeeded = false;
                    }
                    break;

                // SLOW toggling passes through RETRY_CONNECTION, so the new address is dialed only
                // after the retry pause.
                case IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW:
                    Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Will try to change IP address");
                    ToggleIpAddress();
                    currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                    break;

                case IsaCommunicationState.IsaComState_TOGGLE_IP_FAST:
                    Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Will try to change IP address");
                    ToggleIpAddress();
                    currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                    break;

                // Counters are cleared so the next round starts fresh. Run has already seen this
                // state and switched to hard-failure mode before this step runs.
                case IsaCommunicationState.IsaComState_NO_TARGET_ALIVE:
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", No target alive found");
                    linkTryCount = 0;
                    connectTryCount = 0;
                    if (RedundancyEnabled && !ForcedConnectionMode)
                        currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW;
                    else
                        currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                    break;
            }

            //If new state occurred, write it
            if (currentCommState != lastCommState)
            {
                // Logged only on change. Entering RETRY_CONNECTION stamps lostConnectionTime,
                // which the waiting phase below uses.
                Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP: " + hostName + ", Communication State : " + currentCommState);
                lastCommState = currentCommState;
                if (currentCommState == IsaCommunicationState.IsaComState_RETRY_CONNECTION)
                {
                    lostConnectionTime = DateTime.UtcNow;
                }
            }

            switch (currentCommState)
            {
                // Entered right after a step that chose the retry state. A timeout moves straight
                // to NOT_CONNECTED. A wake by a request within the interval leaves the state
                // unchanged, so Run can drain requests, and the next call then pauses again in the
                // first switch.
                case IsaCommunicationState.IsaComState_RETRY_CONNECTION:

                    {
                        //Toolbox based implementation
                        int result = WaitHandle.WaitAny(myWakeupEvents, ConnectRetryTimeInterval);

                        //reset the request event so we don't trigger too soon
                        opcRequestVarList.NotEmptyEvent.Reset();

                        //If requests pile up against closed connection, reset to force connection attempt sooner
                        var connectionTimespan = DateTime.UtcNow - lostConnectionTime;
                        // The elapsed-time test catches repeated wake-ups. Once a full retry
                        // interval has passed since the link was lost, a request wake-up also
                        // forces a connect attempt.
                        if (result == WaitHandle.WaitTimeout || connectionTimespan.TotalMilliseconds > ConnectRetryTimeInterval)
                        {
                            //go back and try once
                            currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                        }
                    }
                    break;

                case IsaCommunicationState.IsaComState_CONNECTED:
                    {
                        // Blocks up to 30 s only when no request is queued. This keeps the
                        // connected loop from spinning while staying responsive to new requests
                        // and stop signals.
                        if ((opcRequestVarList.Count == 0))
                        {
                            WaitHandle.WaitAny(myWakeupEvents, 30000);  // wait 30s 
                        }

                        //reset the request event so we don't trigger too soon
                        opcRequestVarList.NotEmptyEvent.Reset();

                        break;
                    }
            }
        } //UpdateCommunicationStateMachine

        /// <summary>
        /// This method allows interruption of the state machine when a new request is here and the state machine is waiting
        /// </summary>
        /// <returns></returns>
        protected override bool IsStateMachineEventPending()
        {
            // Run's drain loop checks this between requests, so a raised commError stops request
            // processing until the state machine has handled it.
            if (commError)
                return true;

            return false;
        } //IsStateMachineEventPending

        /// <summary>
        /// This method is used by the connect method to set an event when the connecting process is done
        /// </summary>
        /// <param name="ar"></param> Asynchronous connect state object
        protected void myEtcpConnectHandler(IAsyncResult ar)
        {
            // Passed to OpenConnection as the asynchronous callback. Signaling
            // ConnectPhysicalEvent lets waiters know the connect attempt finished, whether it
            // succeeded or not.
            ConnectPhysicalEvent.Set();
        } //EtcpConnectHandler

        /// <summary>
        /// This function is used for TCP physical connect only. 
        /// The TCP connection is using the configured IP address and port number
        /// </summary>
        /// <returns></returns>
        protected override bool ConnectToCommunicationChannel()
        {
            try // Just for exceptions
            {
                // The cast assumes the base class built IxlClient as a TcpClient. Any other type
                // throws, and the catch below turns that into a failed attempt.
                var tcpClientVarLocal      = (TcpClient)IxlClient;

                var pingExtender = new global::EvvoLor.IsaComThread.PingExtender(Form1.OPCLog,"IsaComCmgThread");
                // No TCP connection is attempted unless the host answers a ping within the
                // no-response timeout and retry count.
                var respExt      = pingExtender.Send(hostName, ConnectNoResponseTimeOut, PingRetries);

                if (!respExt)
                    return false;

                ConnectPhysicalEvent.Reset();
                
                //The receive and transmit timeout setup the timeout for the whole communication stack.
                //The task must not be blocked on any lower layers. The communication code only explicitly sleep while waiting for a new 
                //command to arrive. 
                //The receive timeout should be huge enough to allow the reception of all tcp fragments of the answer IF you do
                //not expect to receive something in the half time.
                //The transmit timeout should be huge enough to allow the transmission of the biggest frame + all retransmission.
                //2008-07-10: The communication task never sleeps until it receives something known. So no need to set huge
                //            timeout anymore.
                tcpClientVarLocal.ReceiveTimeout = connectNoResponseTimeOut;
                // Both timeouts are scaled by IxlTimeoutMultiFactor. Example: a 2000 ms
                // no-response timeout with factor 3 gives a 6000 ms receive timeout.
                tcpClientVarLocal.ReceiveTimeout *= IxlTimeoutMultiFactor;
                Form1.OPCLog.Info("IsaComCmgThread:  IP:" + hostName + ", Reception Time-out set to " + tcpClientVarLocal.ReceiveTimeout + " (ms)");
                tcpClientVarLocal.SendTimeout    = CONNECTION_TRANSMIT_TIMEOUT;
                tcpClientVarLocal.SendTimeout *= IxlTimeoutMultiFactor;
                Form1.OPCLog.Info("IsaComCmgThread:  IP:" + hostName + ", Transmit Time-out set to " + tcpClientVarLocal.SendTimeout + " (ms)");

                //Get the port number associated with the addres
                var ixlIp = hostName;
                var ixlIpLength = ixlIp.LastIndexOf(":");
                if (ixlIpLength > 0)
                {
                    //Ok, there is a port number specified in the TCP ip address, get it
                    var stringPortNumber = ixlIp.Substring(ixlIpLength + 1);
                    //Change the ip addresss to remove it
                    hostName = ixlIp.Substring(0, ixlIpLength);
                    try
                    {
                        TcpPortNumber = Convert.ToInt32(stringPortNumber);
                    }
                    catch (FormatException)
                    {
                       Form1.OPCLog.Error("Invalid TCP port number found in IP address : " + ixlIp);
                    }
                    catch (Exception)
                    {
                        Form1.OPCLog.Error("Invalid TCP port number found in IP address : " + ixlIp);
                    }
                }

                // Open connection in Simple Ixl library  [cps]
                if (!OpenConnection(hostName, TcpPortNumber, myEtcpConnectHandler, null))
                    return false;

                // The reader must exist before any protocol exchange. Every later request on this
                // connection reads through it.
                netRd = new BinaryReader(MyNetStream);

                // The reads run in a fixed sequence: connect answer body, then a header, then a
                // generic answer body. Changing the order would misalign the byte stream.
                myRxConnect = new EtcpConnectAnswerFrame();
                myRxConnect.ReadBodyFromNet(netRd);
                ReadHeaderFromNet(ConnectionProvider, netRd, myRxHeader);

                var eRxHeader = (EtcpCommonHeader)myRxHeader;
                // Any command code other than 131 in the first header counts as a rejection. The
                // state machine then treats the attempt as a failed connect.
                if (eRxHeader.CommandCode != 131)
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Target reject the connection");
                    return false;
                }

                myRxGeneric.ReadBodyFromNet(netRd);

                return true;
            }
            catch (SocketException e)
            {
                // Exceptions are logged and turned into false, so connect failures are counted and
                // retried by the state machine instead of reaching Run's handlers.
                Form1.OPCLog.Info("ConnectToCommunicationChannel: SocketException :" + e);

                var lastIxlEc = e.Message;
                return false;
            }
            catch (Exception e)
            {
                Form1.OPCLog.Info("ConnectToCommunicationChannel: Exception :" + e);

                var lastIxlEc = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Opens the logical dialog, then settles access: either by offering the stored password,
        /// or by probing for protection when no password is stored. Once access is granted it reads
        /// the target information. It returns true even when access was not granted;
        /// OneMinuteUpdate keeps offering the password while connected, and IsaCheckPassword or
        /// IsaChangePassword can grant access later.
        /// </summary>
        protected override bool ConnectToLogicalModule()
        {
            if (StartDialog(ConnectionProvider, netRd, resourceNumber, myRxConnect.DialogVersion))
                Form1.OPCLog.Info("IsaComCmgThread: START DIALOG DONE,  resNumber:" + resourceNumber + " server IP:" + hostName);
            else
            {
                Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", START DIALOG ERROR: " + lastIxlRcError);
                return false;
            }

            // A stored password that is rejected leaves targetAccessGranted as it was. The
            // connection still completes, but target information is not read.
            if (targetPassword.Length > 0)
            {
                if (EnterPasswordToTarget(targetPassword))
                    targetAccessGranted = true;
            }
            else
            {
                //We must determine if the target is password protected or not
                if (IsTargetPasswordProtected())
                {
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Target is password protected");
                    targetIsPasswordProtected = true;
                }
                else 
                    targetAccessGranted = true;
            }

            if (targetAccessGranted)
            {
                GetTargetInformation(); //Get rdcc ...

                // A standby failover target makes the logical connect count as failed. The state
                // machine then sends STOP DIALOG and moves fast to the next address.
                if (failoverStatus == "STANDBY")
                {
                    ipTogglingNeeded = true; //found a standby target in the main IP address, stay with it but toggle when possible to find a master
                    return false;            //Will stop dialog and change IP at next run
                }
            }
            return true;
        }

        /// <summary>
        /// This function checks the target password protection
        /// </summary>
        /// <returns></returns>
        protected override bool IsTargetPasswordProtected()
        {
            // The reply must fit one server-to-client buffer, so the network header and footer
            // sizes are subtracted from the negotiated maximum.
            var x = serverToClientMaxSize;
            //Get the size of the network headers
            x -= GetNetworkHeaderSize();
            x -= GetNetworkFooterSize();

            var myRequest = new EtcpGetActiveResourceList(x);
            if (!myRequest.SendGetActiveResourceList(MyNetStream, netRd, notificationID))
            {
                // Only a failure whose return check is 161 is taken as password protection.
                // Success, and any other failure, report an unprotected target.
                if ((int)myRequest.RetCheck == 161)
                    return true;
            }
            return false;
        }//IsTargetPasswordProtected

        /// <summary>
        /// Reads the target's RDCC and, depending on its value, the failover status and the real
        /// buffer sizes. Later size calculations depend on the buffer sizes read here.
        /// </summary>
        protected override void GetTargetInformation()
        {
            var myRequest = new EtcpResourceGetRdcc();
            if (!myRequest.SendResourceGetRdcc(MyNetStream, netRd, notificationID))
            {
                // A target that rejects the RDCC request as invalid is given RDCC 4, which
                // disables every feature gated above 6 or 7. Other errors keep the previous value.
                if (myRequest.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                    targetRdcc = 4;
                else
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Get resource RDCC ERROR: " + myRequest.RetCheck);
            }
            else
                targetRdcc = myRequest.ResourceRdcc;

            Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Target RDCC = " + targetRdcc);

            //Format 2.3. failover projects
            if (myResInfo.IsFailoverProject && RedundancyEnabled && targetRdcc > 6)
            {
                var tempReqCode = EtcpRequestCode.IsaCustomCommand;
                // The failover query runs under automatic restricted access. The access is
                // released afterwards only if it was not taken manually by a client.
                GetIxlRestAccess(tempReqCode);

                var myRequest2 = new EtcpCustomCommand();
                var data = new uint[4];
                data[0] = 0;
                data[1] = 0;
                data[2] = 0;
                data[3] = 0;

                // failoverStatus changes only on a successful reply; a failed query keeps the
                // earlier status.
                if (myRequest2.SendCustomCommand(MyNetStream, netRd, customCommand, data,notificationID))
                {
                    failoverStatus = myRequest2.ReturnCodeString;
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Failover status: " + myRequest2.ReturnCodeString);
                }
                if (isRestAccessOwnedAuto && !isRestAccessOwnedManual)
                {
                    ReleaseIxlRestAccess();
                }
            }

            //Format 3.0: Get the input and output resource buffer size from the target
            if (targetRdcc > 7)
            {
                var myRequest3 = new EtcpGetIxlBufferSize();
                if (!myRequest3.SendGetIxlBufferSize(MyNetStream, netRd, notificationID))
                    Form1.OPCLog.Error("IsaComCmgThread: GetIxlBufferSize ERROR: " + myRequest3.RetCheck );

                // These sizes drive every maxSize calculation in this class, including the upload
                // and download block sizes.
                serverToClientMaxSize = myRequest3.ServerToClientBufferSize;
                clientToServerMaxSize = myRequest3.ClientToServerBufferSize;
            }

            Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Target buffer size server to client = " + serverToClientMaxSize +
                ", client to server = " + clientToServerMaxSize);
            // An undersized buffer is only warned about; the connection continues.
            if (serverToClientMaxSize < GetNetworkServerToClientMinSize())
                Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Target buffer size server to client is too short for some messages, MIN size = " + GetNetworkServerToClientMinSize());
        } //GetTargetInformation

        /// <summary>
        /// Wait until an ETCP header is seen on the network. Checks for pings while waiting
        /// </summary>
        /// <param name="connection">Active connection. Only applies to ZalveLia Classic</param>
        /// <param name="br">The BinaryReader that sends and receives the data</param>
        /// <param name="rxHeader">EtcpCommonHeader of the received packet</param>
        protected override void ReadHeaderFromNet(IConnectionProvider connection, BinaryReader br, IHeaderSerialization rxHeader)
        {
            // The loop reads through netRd into myRxHeader and tests the rxHeader argument for
            // pings. In this class's call both are the same object.
            var eRxHeader = (EtcpCommonHeader)rxHeader;
            bool gotIt = false;

            while (!gotIt)
            {
                gotIt = myRxHeader.ReadHeaderFromNet(netRd);
                if (!gotIt)
                {
                    // If the reception is ping or something else
                    if (eRxHeader.CommandCode == 10 && eRxHeader.MessageLength == 8)
                    {
                        Form1.OPCLog.Debug("IsaComCmgThread: PING message received");
                    } 
                    else
                    {
                        Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: UNSOLICITED message received : code=" + eRxHeader.CommandCode.ToString("X") + ", body size=" + (eRxHeader.MessageLength - 8));
                        // We receive communication event (do nothing they are sent to each thread???)
                    }
                }
            }
        }//ReadHeaderFromNet

        private bool EnterPasswordToTarget(string thePassword)
        {
            // Success, or a target that rejects the check as an invalid request, both count as
            // access. Only other return checks refuse it.
            var myRequest = new EtcpPasswordCheck();
            if (myRequest.SendPasswordCheck(MyNetStream, netRd, thePassword,notificationID))
            {
                Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Set Password OK");

                return true;
            }

            // No password check for this target accept the connection
            if (myRequest.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
            {
                Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Target does not support Password");
                return true;
            }

            Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", CHECK PASSWORD FAILURE: " + myRequest.RetCheck);
            return false;
        }//EnterPasswordToTarget


        /// <summary>
        /// This function update the content of the IxlClient object's IP field using linkIndexCurrent and linkMax
        /// </summary>
        private void ToggleIpAddress()
        {
            // The address count is truncated to ushort here. With a single address nothing changes
            // apart from the warning.
            var maxIpIndex = (ushort)myResInfo.IpAddresses.Count;

            //No need to toggle if only one possibility
            if (maxIpIndex > 1)
            {
                // An operator-chosen index wins and switches forced mode on, so later failures do
                // not toggle away from it. Otherwise the index advances round-robin; example with
                // three addresses: index 2 becomes (2 + 1) % 3 = 0.
                if (linkIndexToUse != linkIndexCurrent)
                {
                    linkIndexCurrent = linkIndexToUse;
                    ForcedConnectionMode = true;
                }
                else
                {
                    linkIndexCurrent++;
                    linkIndexCurrent %= maxIpIndex;
                    linkIndexToUse = linkIndexCurrent;
                }

                // hostName takes the chosen entry, including any ":port" suffix. The next physical
                // connect splits the port off again.
                hostName = myResInfo.IpAddresses[linkIndexCurrent];
                if (ConnectIpEvent != null)
                    ConnectIpEvent(hostName);
            }
            else
            {
                Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", cannot change IP address, only one available");
            }
        } //ToggleIpAddress

        private void ExecuteIsaRequest(IsaRequest theRequest)
        {
            // Write requests are counted here so that they can be matched against
            // writeAnswerCounter in the logs.
            if (theRequest.TransactionType == EnumTransactionType.WRITE) writeRequestCounter++;

            // Local answers come first, so status requests such as target alive or redundancy
            // state work even when no link exists.
            var kickMachine = ExecuteIsaRequestNoComm(theRequest);

            if (kickMachine == false)
            {
                // Protocol requests run only in CONNECTED. Automatic restricted access taken for
                // this request is released afterwards unless a client holds it manually.
                if (currentCommState == IsaCommunicationState.IsaComState_CONNECTED)
                {
                    //Get control over the target
                    GetIxlRestAccess(theRequest.IsaTransactionType);

                    //make protocol run actual request
                    ExecuteIsaRequestWithComm(theRequest);
                    if (isRestAccessOwnedAuto && !isRestAccessOwnedManual)
                    {
                        ReleaseIxlRestAccess();
                    }

                }
                else if (currentCommState != IsaCommunicationState.IsaComState_STOPPED)
                {
                    // When not connected and not stopping, the client gets a BAD_OUT_OF_SERVICE
                    // answer with E_FAIL. In the STOPPED state the request is only completed.
                    Form1.OPCLog.Debug("IsaComCmgThread: IP:" + hostName + ", ### Answering OUT OF SERVICE to : " + theRequest.AddressSpaceElement.ItemId);
                    ReadWriteRequest savedRequest;
                    if (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).isBitField)
                        savedRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).ElementOriginalType);
                    else
                        savedRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarIXLSimpleType);

                    savedRequest.Quality = EnumQuality.BAD_OUT_OF_SERVICE;
                    GiveAnAnswerToOpcServer(theRequest, savedRequest);
                    theRequest.Result    = EnumResultCode.E_FAIL;
                }
            }

            // Every path that returns normally ends here. The request is completed and index 0
            // removed, and Run relies on this to move its queue along.
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

            theRequest.Complete();
            opcRequestVarList.RemoveAt(0);
            if (theRequest.TransactionType == EnumTransactionType.WRITE) writeAnswerCounter++;
        } //ExecuteIsaRequest

        /// <summary>
        /// Housekeeping has three mutually exclusive actions. Without access it offers the password
        /// again; on a failover target it re-queries the failover status; otherwise it requests the
        /// active resource list as a keep-alive.
        /// </summary>
        private void OneMinuteUpdate()
        {
            Form1.OPCLog.Debug("IsaComCmgThread: IP:" + hostName + ", Received write request: " + writeRequestCounter);
            Form1.OPCLog.Debug("IsaComCmgThread: IP:" + hostName + ", Answered write request: " + writeAnswerCounter);

            if (!targetAccessGranted)
            {
                var tempReq = new EtcpPasswordCheck();
                tempReq.SendPasswordCheck(MyNetStream, netRd, targetPassword, notificationID);
                // A timeout is turned into a SocketException so that Run's socket handler drops
                // the link and the state machine reconnects.
                if (tempReq.EtcpStatus == EtcpError.Etcp_Err_TimeOut)
                    throw new SocketException();
            }
            else if (myResInfo.IsFailoverProject && RedundancyEnabled && targetRdcc > 6)
            {
                var tempReqCode = EtcpRequestCode.IsaCustomCommand;
                GetIxlRestAccess(tempReqCode);

                var myRequest2 = new EtcpCustomCommand();
                var data = new uint[4];
                data[0] = 0;
                data[1] = 0;
                data[2] = 0;
                data[3] = 0;

                if (myRequest2.SendCustomCommand(MyNetStream, netRd, customCommand, data,notificationID))
                {
                    failoverStatus = myRequest2.ReturnCodeString;
                }
                // The check uses failoverStatus even when the query just failed, so the last known
                // status decides. A standby result sets ipTogglingNeeded, which the CONNECTED step
                // acts on.
                if (failoverStatus == "STANDBY")
                {
                    Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Connected FAILOVER target is no longer ACTIVE");
                    ipTogglingNeeded = true; //Found a standby target, stay with it but toggle when possible to find a master
                }
                if (isRestAccessOwnedAuto && !isRestAccessOwnedManual)
                {
                    ReleaseIxlRestAccess();
                }
            }
            else
            {
                // find message size to accommodate to target
                var maxSize = serverToClientMaxSize;

                // Remove ETCP network header and footer
                maxSize -= GetNetworkHeaderSize();
                // The keep-alive reply must fit one buffer, so header and footer are removed from
                // the maximum. A failed exchange is raised as a SocketException for Run to handle.
                maxSize -= GetNetworkFooterSize();

                var getList = new EtcpGetActiveResourceList(maxSize);
                if (!getList.SendGetActiveResourceList(MyNetStream, netRd, notificationID))
                    throw new SocketException();
            }
        }//OneMinuteUpdate

        /// <summary>
        /// Returns true when the request was answered from local state. The caller then skips
        /// target traffic and restricted access altogether.
        /// </summary>
        private bool ExecuteIsaRequestNoComm(IsaRequest theRequest)
        {
            bool requestDone;

            requestDone = false;

            if (theRequest.IsaTransactionType == EtcpRequestCode.IsaIsTargetAlive)
            {
                // Counts HALF_CONNECTED as alive, since the socket is already open. The answer
                // always carries GOOD quality, even when it is false.
                var isCommTest = currentCommState == IsaCommunicationState.IsaComState_CONNECTED ||
                    currentCommState == IsaCommunicationState.IsaComState_HALF_CONNECTED;
                Form1.OPCLog.Debug("IsaComCmgThread: IP:" + hostName + ", ### Answering Target alive : " + isCommTest);
                theRequest.Value = new ValueQT(isCommTest,
                                               EnumQuality.GOOD,
                                               DateTime.UtcNow);
                theRequest.Result = EnumResultCode.S_OK;
                requestDone       = true;
            }

            // The first two checks are independent ifs; from the RDCC check onward the tests form
            // one else-if chain.
            if (theRequest.IsaTransactionType == EtcpRequestCode.IsaIsSimulator)
            {
                var isSimulator = TargetType == 0;
                theRequest.Value  = new ValueQT(isSimulator,
                    EnumQuality.GOOD,
                    DateTime.UtcNow);
                theRequest.Result = EnumResultCode.S_OK;
                requestDone       = true;
            }

            if (theRequest.IsaTransactionType == EtcpRequestCode.IsaTargetRdcc)
            {
                theRequest.Value  = new ValueQT(targetRdcc,
                                                EnumQuality.GOOD,
                                                DateTime.UtcNow);
                theRequest.Result = EnumResultCode.S_OK;
                requestDone = true;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaWriteRedundancy)
            {
                // A null value is accepted as a no-op with S_OK. With fewer than two addresses the
                // change is refused but still reported as S_OK.
                if (theRequest.Value != null)
                {
                    if (myResInfo.IpAddresses.Count < 2)
                        Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Cannot change redundancy, no secondary addresses available");
                    else if ((bool)theRequest.Value.Data)
                    {
                        RedundancyEnabled = true;
                        Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Redundancy enabled");
                    }
                    else
                    {
                        // Disabling redundancy also drops any forced secondary address, so the
                        // thread stays on its current address.
                        RedundancyEnabled = false;
                        connectToSecondaryIP = 0;
                        forcedConnectionMode = false;
                        Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Redundancy disabled");
                    }
                }
                theRequest.Result = EnumResultCode.S_OK;
                requestDone = true;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaReadRedundancy)
            {
                theRequest.Value = new ValueQT(RedundancyEnabled,
                                               EnumQuality.GOOD,
                                               DateTime.UtcNow);
                theRequest.Result = EnumResultCode.S_OK;
                requestDone = true;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaReconnect)
            {
                // Reloads addresses from the project through the symbol loader. The failover flag
                // chooses between failover and regular addresses.
                var allResourcesWithIpAddresses = mySymbolLoader.GetAllResourcesWithConnections(myResInfo.ProjectPath);
                // This Where is deferred: the foreach below and each ReconnectEvent handler re-run
                // the filter over allResourcesWithIpAddresses.
                var resourceWithThisConfigName = allResourcesWithIpAddresses.Where(nextRes => nextRes.ConfigName == myResInfo.ConfigName);

                var failoverProject = mySymbolLoader.GetFailoverFlag(myResInfo.ProjectPath, myResInfo.NetworkName, myResInfo.ConfigName);
                List<string> ipAddressList;
                if (failoverProject) //uses failover IPs
                    ipAddressList = mySymbolLoader.GetFailoverIpAddresses(myResInfo.ProjectPath, myResInfo.NetworkName, myResInfo.ConfigName);
                else //uses regular IPs
                    ipAddressList = mySymbolLoader.GetIpAddresses(myResInfo.ProjectPath, myResInfo.NetworkName, myResInfo.ConfigName);

                // An empty list aborts with E_FAIL and keeps the current addresses. A non-empty
                // list makes index 0 below always exist.
                if (ipAddressList.Count != 0) //doublecheck that the configuration has IPs
                {
                    myResInfo.IpAddresses = ipAddressList;

                    //update IP addresses for all OTHER resources that use the same configuration
                    foreach (ResourceDescriptor res in resourceWithThisConfigName)
                    {
                        res.IpAddresses = ipAddressList;
                    }

                    // The state machine applies this on its next step. When not connected it
                    // resets to the first address at once; when connected it first sends STOP
                    // DIALOG.
                    reconnect = true;
                    Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Reconnection will occur to IP:" + ipAddressList[0]);
                    if (ReconnectEvent != null)
                        ReconnectEvent(resourceWithThisConfigName);
                    theRequest.Result = EnumResultCode.S_OK;
                }
                else
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Reconnection request but no IP addresses found in MDB");
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
                requestDone = true;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaUseSecondaryIP)
            {
                if (theRequest.Value != null)
                {
                    // The unboxing cast requires the value to arrive as a boxed ushort. The index
                    // is one-based, and 0 means stop forcing.
                    var newIpIndex = (ushort)theRequest.Value.Data;

                    var availableIpCount = (ushort)myResInfo.IpAddresses.Count;

                    if (newIpIndex == 0)
                    {
                        connectToSecondaryIP = 0;
                        forcedConnectionMode = false;
                        Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Stop forcing secondary IP");
                    }
                    else if (availableIpCount < 2)
                        Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Cannot force secondary IP, no secondary addresses available");
                    else if (newIpIndex > availableIpCount)
                        Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Cannot force secondary IP index: " + newIpIndex + ", available address count: " + availableIpCount);
                    else if (!RedundancyEnabled)
                        Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Cannot force secondary IP, redundancy is disabled");
                    else
                    {
                        connectToSecondaryIP = newIpIndex;
                        //Convert from IP connection one to MDB zero based index
                        linkIndexToUse = (ushort)(newIpIndex - 1);
                        Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Forcing connection to IP: " + myResInfo.IpAddresses[linkIndexToUse]);
                    }
                }
                theRequest.Result = EnumResultCode.S_OK;
                requestDone = true;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaReadUseSecondaryIP)
            {
                theRequest.Value = new ValueQT(connectToSecondaryIP,
                                               EnumQuality.GOOD,
                                               DateTime.UtcNow);
                theRequest.Result = EnumResultCode.S_OK;
                requestDone = true;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetCustomCommandServerState)
            {
                // These three answers come from lastCustomCommandResults, which holds the most
                // recent IsaCustomCommand. Before any custom command they report whatever a
                // freshly built EtcpCustomCommand holds.
                theRequest.Value = new ValueQT(lastCustomCommandResults.ServerState,
                                               EnumQuality.GOOD,
                                               DateTime.UtcNow);
                theRequest.Result = EnumResultCode.S_OK;
                requestDone = true;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetCustomCommandReturnCode)
            {
                theRequest.Value = new ValueQT(lastCustomCommandResults.ReturnCode,
                                               EnumQuality.GOOD,
                                               DateTime.UtcNow);
                theRequest.Result = EnumResultCode.S_OK;
                requestDone = true;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetCustomCommandReturnCodeString)
            {
                theRequest.Value = new ValueQT(lastCustomCommandResults.ReturnCodeString,
                                               EnumQuality.GOOD,
                                               DateTime.UtcNow);
                theRequest.Result = EnumResultCode.S_OK;
                requestDone = true;
            }

            if (requestDone)
                Form1.OPCLog.Debug("IsaComCmgThread: IP:" + hostName + ", ### Answered request NO COMM : " + theRequest.AddressSpaceElement.ItemId);

            return requestDone;
        } //Execute ISaRequest with no comm

        /// <summary>
        /// Dispatches protocol requests by transaction type, and is only called while CONNECTED
        /// with restricted access already taken. Each branch sets Result, and most set Value with a
        /// quality. Unknown types are answered S_OK without the debug log.
        /// </summary>
        private void ExecuteIsaRequestWithComm(IsaRequest theRequest)
        {
            var requestDone = true;

            // Answered from the flag set during ConnectToLogicalModule or by password requests; no
            // frame is sent.
            if (theRequest.IsaTransactionType == EtcpRequestCode.IsaIsPasswordProtected)
            {
                theRequest.Value = new ValueQT(targetIsPasswordProtected,
                                               EnumQuality.GOOD,
                                               DateTime.UtcNow);
                theRequest.Result = EnumResultCode.S_OK;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetActiveResList)
            {
                var maxSize = serverToClientMaxSize;
                //Get the size of the network headers
                maxSize -= GetNetworkHeaderSize();
                maxSize -= GetNetworkFooterSize();

                var GetListRequest = new EtcpGetActiveResourceList(maxSize);
                if (!GetListRequest.SendGetActiveResourceList(MyNetStream, netRd, notificationID))
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", GET ACTIVE RESOURCE LIST ERRRO: " + GetListRequest.RetCheck);
                else
                {
                    // The list is rendered as text; for example, active resources 3 and 7 give
                    // "Res=3,Res=7,", trailing comma included. A failed exchange keeps the
                    // incoming value but still ends with S_OK.
                    var resList = "";
                    //Get all active resources
                    var i = GetListRequest.ActiveResourceCount;
                    while (i > 0)
                    {
                        var res = GetListRequest.GetNextActiveResource();
                        resList += "Res=";
                        resList += res;
                        resList += ",";
                        i--;
                    }
                    theRequest.Value  = new ValueQT(resList,
                                                    EnumQuality.GOOD,
                                                    DateTime.UtcNow);
                }
                theRequest.Result = EnumResultCode.S_OK;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredResList)
            {
                var tempMaxSize = serverToClientMaxSize;
                //Get the size of the network headers
                tempMaxSize -= GetNetworkHeaderSize();
                tempMaxSize -= GetNetworkFooterSize();

                var tempGetListRequest = new EtcpGetStoredResourceList(tempMaxSize);
                if (!tempGetListRequest.SendGetStoredResourceList(MyNetStream, netRd, notificationID))
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", GET STORED RESOURCE LIST ERROR: " + tempGetListRequest.RetCheck );
                else
                {
                    // Same text format as the active list, built from StoredResourceCount reads of
                    // NextStoredResource.
                    var resList = "";
                    //Get all stored resources
                    var j = tempGetListRequest.StoredResourceCount;
                    while (j > 0)
                    {
                        var res = tempGetListRequest.NextStoredResource;
                        resList += "Res=";
                        resList += res;
                        resList += ",";
                        j--;
                    }
                    theRequest.Value  = new ValueQT(resList,
                                                    EnumQuality.GOOD,
                                                    DateTime.UtcNow);
                }
                theRequest.Result = EnumResultCode.S_OK;
            }
            //System Events
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetSystemEvents)
            {
                // On success the value becomes an empty string with GOOD quality; on failure the
                // incoming data is kept with BAD quality. The result is S_OK either way.
                if (GetAndFormatSystemEvents(theRequest))
                {
                    Log.InfoFine(Form1.OPCLog, "IsaComCmgThread: IP:" + hostName + ", Got and format System Events successfully");
                    var resList = "";
                    theRequest.Value = new ValueQT(resList,
                                                   EnumQuality.GOOD,
                                                   DateTime.UtcNow);
                }
                else
                {
                    theRequest.Value = new ValueQT(theRequest.Value.Data,
                                                   EnumQuality.BAD,
                                                   DateTime.UtcNow);

                }
                theRequest.Result = EnumResultCode.S_OK;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCustomCommand)
            {
                //expect this to come in as C=264,1,11,21,31 or C=269,0 (Changing this to be more flexible, so if number not found after "C=", no error)
                var commandString = (string) theRequest.Value.Data;
                // Initial value that is only replaced when a comma split happens; it is never
                // sent.
                var splitResult = "BadFood";
                uint command = 0;
                var data = new uint[4];

                // Text without "C=" sends command 0 with four zero data words. Example "C=5,7":
                // the prefix removal leaves "5,7", so command 5 and data[0] = 7.
                if (commandString.Contains("C="))
                {
                    commandString = commandString.Remove(0, commandString.IndexOf("=") + 1);
                    if (commandString.Contains(","))
                    {
                        splitResult = commandString.Remove(commandString.IndexOf(","));
                        command = Convert.ToUInt32(splitResult);
                    }
                    else
                    {
                        command = Convert.ToUInt32(commandString);
                    }

                    var i = 0;
                    // Each pass removes up to and including the next comma, then reads one number.
                    // Only four data slots exist, so a fifth value would index past data, and
                    // non-numeric text makes Convert throw.
                    while (commandString.Contains(","))
                    {
                        commandString = commandString.Remove(0, commandString.IndexOf(",") + 1);
                        if (commandString.Contains(","))
                        {
                            splitResult = commandString.Remove(commandString.IndexOf(","));
                            data[i] = Convert.ToUInt32(splitResult);
                            i++;
                        }
                        else
                        {
                            data[i] = Convert.ToUInt32(commandString);
                            i++;
                        }
                    }
                }

                // The shared lastCustomCommandResults object is used, so its results stay readable
                // by the NoComm custom-command requests afterwards.
                if (lastCustomCommandResults.SendCustomCommand(MyNetStream, netRd, command, data, notificationID))
                {
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Sent custom command successfully");

                    var resList = "";
                    theRequest.Value = new ValueQT(resList,
                                                   EnumQuality.GOOD,
                                                   DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.S_OK;
                }
                else
                {
                    theRequest.Value = new ValueQT(theRequest.Value.Data,
                                                   EnumQuality.BAD,
                                                   DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCreateResource)
            {
                var myRequest = new EtcpLaunchResource();
                // The unboxing cast requires a boxed ushort resource number. The dialogs text is
                // sent empty.
                var launchRes = (ushort) theRequest.Value.Data;
                var dialogs = "";
                if (myRequest.SendLaunchResource(MyNetStream, netRd, launchRes, dialogs, notificationID))
                {
                    // On success, listeners of ResourceCreatedEvent are told so the server can
                    // refresh its resource list.
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Launched successfully resource : " +
                                      launchRes);
                    theRequest.Value  = new ValueQT(0,
                                                    EnumQuality.GOOD,
                                                    DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.S_OK;
                    // notify the server that its resource list should be updated
                    var resourceCreated = launchRes;
                    //Log: Resource created
                    if (ResourceCreatedEvent != null)
                        ResourceCreatedEvent(resourceCreated);
                }
                else if ((int) myRequest.RetCheck == (int) IsaReturnedCheck.ISA_RC_RESTRICTED_ACCESS_DENIED)
                {
                    // Access denied leaves the value untouched and reports E_ACCESSDENIED. Every
                    // other failure gives value 0 with BAD quality and E_FAIL.
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Could not launch resource : " + launchRes +
                                      ", Access denied");
                    theRequest.Result = EnumResultCode.E_ACCESSDENIED;
                }
                else
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", LAUNCH RESOURCE ERROR: " +
                                       myRequest.RetCheck);
                    theRequest.Value  = new ValueQT(0,
                                                    EnumQuality.BAD,
                                                    DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaKillResource)
            {
                var killRes = (ushort) theRequest.Value.Data;

                // notify the server that its resource list should be updated
                foreach (var res in resList)
                {
                    // Before terminating, every started comm thread serving this resource number
                    // is asked to stop. Each ask waits up to 5 s for its acknowledgement, and a
                    // timeout is only logged.
                    if (res.ResNumber == killRes && res.CommThread.IsIsaThreadStarted())
                    {
                        ResourceKillAckEvent.Reset();

                        //Stop communication with this resource
                        ResourceKillRequestEvent(killRes, ResourceKillAckEvent);

                        if (!ResourceKillAckEvent.WaitOne(5000))
                        {
                            Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Resource did not acknowledge resource killing");
                        }
                    }
                }
                var waitResourceDeletion = false;

                var myRequest = new EtcpTerminateResource();
                // Only a successfully sent terminate starts the wait for the resource to leave the
                // active list.
                if (myRequest.SendTerminateResource(MyNetStream, netRd, killRes, notificationID))
                {
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Terminate command sent successfully to R: " +  killRes);
                    theRequest.Value  = new ValueQT(0,
                                                    EnumQuality.GOOD,
                                                    DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.S_OK;

                    waitResourceDeletion = true;
                }
                else if ((int)myRequest.RetCheck == (int)IsaReturnedCheck.ISA_RC_RESTRICTED_ACCESS_DENIED)
                {
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Could not Terminate resource : " + killRes + ", Access denied");
                    theRequest.Result = EnumResultCode.E_ACCESSDENIED;
                }
                else
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", TERMINATE RESOURCE ERROR: " + myRequest.RetCheck);
                    theRequest.Value  = new ValueQT(0,
                                                    EnumQuality.BAD,
                                                    DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.E_FAIL;
                }

                if (waitResourceDeletion)
                {
                    var maxSize = serverToClientMaxSize;
                    //Get the size of the network headers
                    maxSize -= GetNetworkHeaderSize();
                    maxSize -= GetNetworkFooterSize();

                    var GetListRequest = new EtcpGetActiveResourceList(maxSize);

                    //Wait that resource is killed
                    var startTimeSpan = DateTime.UtcNow;
                    var timeSpan = DateTime.UtcNow - startTimeSpan;

                    var notInActiveListAnymore = false;

                    // Polls the active list every 200 ms for up to 5 s. Example: if the resource
                    // has gone by the third reply, the loop ends after about 600 ms.
                    while (!notInActiveListAnymore && timeSpan.TotalMilliseconds < 5000)
                    {
                        if (!GetListRequest.SendGetActiveResourceList(MyNetStream, netRd, notificationID))
                        {
                            Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Could not get list of active resource, ERROR: " +
                                   GetListRequest.RetCheck);
                            theRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                            theRequest.Result = EnumResultCode.E_FAIL;
                            // After a poll error the loop breaks with the flag still false, so the
                            // still-running block below also runs and sets E_FAIL again.
                            break;
                        }

                        var activeResources = GetListRequest.ActiveResourceList;
                        notInActiveListAnymore = !activeResources.Contains(killRes);
                        Thread.Sleep(200);
                        timeSpan = DateTime.UtcNow - startTimeSpan;
                    }

                    //Resource is still not dead, EtcpRes down
                    if (!notInActiveListAnymore)
                    {
                        Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Resource is still running after a terminate try for R: " + killRes);
                        theRequest.Value  = new ValueQT(0,
                                                        EnumQuality.BAD,
                                                        DateTime.UtcNow);
                        theRequest.Result = EnumResultCode.E_FAIL;
                    }
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaRemoveResource)
            {
                var myRequest = new EtcpRemoveResource();
                var removeRes = (ushort) theRequest.Value.Data;
                // Same pattern as launch: GOOD 0 on success, E_ACCESSDENIED on a denial, and BAD 0
                // with E_FAIL otherwise.
                if (myRequest.SendRemoveResource(MyNetStream, netRd, removeRes, notificationID))
                {
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Removed successfully resource : " + removeRes);
                    theRequest.Value  = new ValueQT(0,
                                                    EnumQuality.GOOD,
                                                    DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.S_OK;
                }
                else if ((int) myRequest.RetCheck == (int) IsaReturnedCheck.ISA_RC_RESTRICTED_ACCESS_DENIED)
                {
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Could not remove resource : " + removeRes +
                                      ", Access denied");
                    theRequest.Result = EnumResultCode.E_ACCESSDENIED;
                }
                else
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", REMOVE RESOURCE ERROR: " +
                                       myRequest.RetCheck);
                    theRequest.Value  = new ValueQT(0,
                                                    EnumQuality.BAD,
                                                    DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaDownloadUserFiles)
            {
                // Download requires RDCC 7 or more; older targets get BAD quality and E_FAIL
                // without any traffic.
                if (targetRdcc >= 7)
                {
                    // DownloadUserFiles also returns true when the given path exists neither as a
                    // file nor as a directory, so that case is reported as success here.
                    if (DownloadUserFiles(theRequest))
                    {
                        var resList = "empty"; //A attendre car valeurs conservees par la suite
                        theRequest.Value  = new ValueQT(resList,
                                                        EnumQuality.GOOD,
                                                        DateTime.UtcNow);
                        theRequest.Result = EnumResultCode.S_OK;
                    }
                    else
                    {
                        Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Download User Files ERROR");
                        theRequest.Value  = new ValueQT(theRequest.Value.Data,
                                                        EnumQuality.BAD,
                                                        DateTime.UtcNow);
                        theRequest.Result = EnumResultCode.E_FAIL;
                    }
                }
                else
                {
                    Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Downloaded User Files ERROR, target too old");
                    theRequest.Value  = new ValueQT(theRequest.Value.Data,
                                                    EnumQuality.BAD,
                                                    DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaStorageCleanup)
            {
                var myRequest = new EtcpStorageCleanup();
                // No parameters are sent; the answer value is 0 with a quality that reflects
                // success or failure.
                if (myRequest.SendStorageCleanup (MyNetStream, netRd, notificationID))
                {
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Resource Storage Cleanup");
                    theRequest.Value  = new ValueQT(0,
                                                    EnumQuality.GOOD,
                                                    DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.S_OK;
                }
                else
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Resource Storage Cleanup ERROR: " +
                                       myRequest.RetCheck);
                    theRequest.Value  = new ValueQT(0,
                                                    EnumQuality.BAD,
                                                    DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredCrc)
            {
                var resNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

                // The CRC, version and date branches share one pattern. Look up the resource's
                // cache, refresh it from the target only after its 500 ms expiry, then answer from
                // the cache.
                if (resourceInfoCaches.Contains(resNb))
                {
                    var thisCache = (ResourceInfoCache)resourceInfoCaches[resNb];
                    var errorOccurred = false;

                    //Cache not valid? Let's refresh it
                    if (thisCache.IsExpired())
                    {
                        var request = new EtcpResourceGetInfo();
                        if (request.SendResourceGetInfo(MyNetStream, netRd, resNb, notificationID))
                        {
                            thisCache.UpdateContent(request); //save a copy of all data indicated in request
                        }
                        else
                        {
                            Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Resource Get Info ERROR: " + request.RetCheck);
                            theRequest.Value  = new ValueQT(0,
                                                            EnumQuality.BAD,
                                                            DateTime.UtcNow);
                            // Unlike the version and date branches, the CRC branch reports E_FAIL
                            // when the refresh or the lookup fails.
                            theRequest.Result = EnumResultCode.E_FAIL;
                            errorOccurred     = true;
                        }
                    }

                    if (!errorOccurred)
                    {
                        theRequest.Value = new ValueQT(thisCache.ResourceCrc,
                                                       EnumQuality.GOOD,
                                                       DateTime.UtcNow);
                        theRequest.Result = EnumResultCode.S_OK;
                    }
                }
                else
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Unknown Resource Number: " + resNb);
                    theRequest.Value  = new ValueQT(0,
                                                    EnumQuality.BAD,
                                                    DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredVersion)
            {
                var resNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

                if (resourceInfoCaches.Contains(resNb))
                {
                    var thisCache = (ResourceInfoCache)resourceInfoCaches[resNb];
                    var errorOccurred = false;

                    //Cache not valid? Let's refresh it
                    if (thisCache.IsExpired())
                    {
                        var request = new EtcpResourceGetInfo();
                        if (request.SendResourceGetInfo(MyNetStream, netRd, resNb, notificationID))
                        {
                            thisCache.UpdateContent(request); //save a copy of all data indicated in request
                        }
                        else
                        {
                            Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Resource Get Info ERROR: " + request.RetCheck);
                            theRequest.Value  = new ValueQT(0,
                                                            EnumQuality.BAD,
                                                            DateTime.UtcNow);
                            errorOccurred = true;
                        }
                    }

                    if (!errorOccurred)
                    {
                        theRequest.Value = new ValueQT(thisCache.CompileVersion,
                                                       EnumQuality.GOOD,
                                                       DateTime.UtcNow);
                    }
                }
                else
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Unknown Resource Number: " + resNb);
                    theRequest.Value  = new ValueQT(0,
                                                    EnumQuality.BAD,
                                                    DateTime.UtcNow);
                }
                // The version branch always ends with S_OK; failures show only as BAD quality with
                // value 0.
                theRequest.Result = EnumResultCode.S_OK;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredDate)
            {
                var resNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;

                if (resourceInfoCaches.Contains(resNb))
                {
                    var thisCache = (ResourceInfoCache)resourceInfoCaches[resNb];
                    var errorOccurred = false;

                    //Cache not valid? Let's refresh it
                    if (thisCache.IsExpired())
                    {
                        var request = new EtcpResourceGetInfo();
                        if (request.SendResourceGetInfo(MyNetStream, netRd, resNb, notificationID))
                        {
                            thisCache.UpdateContent(request); //save a copy of all data indicated in request
                        }
                        else
                        {
                            Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Resource Get Info ERROR: " + request.RetCheck);
                            theRequest.Value = new ValueQT(0,
                                                            EnumQuality.BAD,
                                                            DateTime.UtcNow);
                            errorOccurred = true;
                        }
                    }

                    if (!errorOccurred)
                    {
                        // CompileDate is taken as seconds after TIME_T_REF. Example: 86400 gives
                        // the moment one day after TIME_T_REF.
                        var date = TIME_T_REF.AddSeconds((double)thisCache.CompileDate);
                        theRequest.Value = new ValueQT(date,
                                                       EnumQuality.GOOD,
                                                       DateTime.UtcNow);
                    }
                }
                else
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Unknown Resource Number: " + resNb);
                    theRequest.Value = new ValueQT(0,
                        EnumQuality.BAD,
                        DateTime.UtcNow);
                }
                theRequest.Result = EnumResultCode.S_OK;
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaChangePassword)
            {
                //format: new,old  --> "test1,test2"
                //also handle old,new for legacy
                var reqStr = (string) theRequest.Value.Data;
                // Splits the text into old and new passwords. A format it rejects ends with E_FAIL
                // before any traffic.
                var valid = GetOldAndNewPassword(reqStr, out string oldPassword, out string newPassword);

                if (valid)
                {
                    try
                    {
                        var myRequest = new EtcpPasswordChange();

                        if (myRequest.SendPasswordChange(MyNetStream, netRd, newPassword, oldPassword, notificationID))
                        {
                            Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Change Password OK");
                            theRequest.Result = EnumResultCode.S_OK;
                            // A link that stalled on a bad password gets access now and reads the
                            // target information it skipped. It also re-runs the failover status
                            // check.
                            if (!targetAccessGranted)
                            {
                                targetAccessGranted = true;
                                GetTargetInformation();
                            }
                            targetPassword      = newPassword;
                            // An empty new password marks the target unprotected; any other value
                            // marks it protected. Both are reported through PasswordSetEvent.
                            if (newPassword.Length != 0)
                            {
                                targetIsPasswordProtected = true;
                            }
                            else
                            {
                                targetIsPasswordProtected = false;
                            }
                            PasswordSetEvent(targetPassword);
                        }
                        else if (myRequest.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                        {
                            Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Target does not support Password, cannot change it");
                            theRequest.Result = EnumResultCode.S_OK;
                        }
                        else
                        {
                            Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", CHANGE PASSWORD ERROR: " + myRequest.RetCheck);
                            theRequest.Result = EnumResultCode.E_FAIL;
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception here is logged and dumped but not rethrown, and Result is
                        // not set on this path.
                        Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", Could not change password", e);
                        OpcCrashDump.CreateMiniDump(this + "1");
                    }
                }
                else
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP: " + hostName + ", CHANGE PASSWORD ERROR, wrong data format");
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCheckPassword)
            {
                var myRequest = new EtcpPasswordCheck();
                var testPassword = (string) theRequest.Value.Data;
                // Success grants access and reads the target information if it was missing. Only a
                // non-empty password is stored and announced.
                if (myRequest.SendPasswordCheck(MyNetStream, netRd, testPassword, notificationID))
                {
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Set Password OK");
                    theRequest.Result = EnumResultCode.S_OK;

                    //If connection was not done due to a password error, continue
                    if (!targetAccessGranted)
                    {
                        targetAccessGranted = true;
                        GetTargetInformation();
                    }
                    if (testPassword.Length > 0)
                    {
                        targetIsPasswordProtected = true;
                        targetPassword            = testPassword;
                        PasswordSetEvent(testPassword);
                    }
                }
                else if (myRequest.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                {
                    // A target without password support leaves Result unset on this path.
                    Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", Target does not support Password");
                }
                else
                {
                    Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", CHECK PASSWORD FAILURE: " + myRequest.RetCheck);
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaFaultReset)
            {
                var myRequest = new FaultResetRequest();
                // The unboxing cast requires a boxed ushort. A value of 0 fetches the fault list,
                // and any other value resets the faults and clears the cached list.
                var read = (ushort) theRequest.Value.Data;
                if (!myRequest.ExecuteFaultReset(MyNetStream, netRd, read, notificationID))
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", FAULT RESET ERROR: " + myRequest.RetCheck);
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
                else
                {
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Sent FaultReset successfully");

                    if (read == 0)
                    {
                        faultList = myRequest.FaultList;
                        Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Got the Fault List successfully");
                    }
                    else
                    {
                        faultList = UNINITIALIZEDFAULTLIST;
                        Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Faults have been reset");
                    }
                    theRequest.Result = EnumResultCode.S_OK;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetFaultList)
            {
                // The ordinal compare against the sentinel refuses the request until a read-mode
                // fault reset has filled the list.
                if (string.Compare(faultList, UNINITIALIZEDFAULTLIST, StringComparison.Ordinal) == 0)
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", GET FAULT LIST ERROR, FAULT RESET request must be called first");
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
                else
                {
                    theRequest.Value = new ValueQT(faultList,
                                                   EnumQuality.GOOD,
                                                   DateTime.UtcNow);
                    theRequest.Result = EnumResultCode.S_OK;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetRestrictedAccess)
            {
                // The identification name is stored before the attempt, so it changes even when
                // the request fails.
                identificationName = (string) theRequest.Value.Data;
                var myRequest = new GetIxlRestrictedAccess(identificationName);

                if (TargetType == 0)
                {
                    theRequest.Value = new ValueQT(null,
                        EnumQuality.GOOD,
                        DateTime.UtcNow);
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + " R:" + resourceNumber +
                                      ", Simulation - No Restricted Access Request");
                    theRequest.Result = EnumResultCode.S_OK;
                }
                else if (myRequest.SendGetIxlRestAccess(MyNetStream, netRd, notificationID))
                {
                    theRequest.Value  = new ValueQT(null,
                                                    EnumQuality.GOOD,
                                                    DateTime.UtcNow);
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + " R:" + resourceNumber +
                                      ", Got Restricted Access successfully for User: " + identificationName);
                    theRequest.Result      = EnumResultCode.S_OK;
                    // Manual ownership suppresses the automatic release after each request, the
                    // failover query and housekeeping, until a release request clears it.
                    isRestAccessOwnedManual = true;
                }
                else if ((int) myRequest.RetCheck == (int) IsaReturnedCheck.ISA_RC_RESTRICTED_ACCESS_DENIED)
                {
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + " R:" + resourceNumber +
                                      ", GET RESTRICTED ACCESS ERROR: " + myRequest.RetCheck);
                    theRequest.Result = EnumResultCode.E_ACCESSDENIED;
                }
                else
                {
                    theRequest.Value  = new ValueQT(theRequest.Value.Data,
                                                    EnumQuality.BAD,
                                                    DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + " R:" + resourceNumber +
                                       ", GET RESTRICTED ACCESS ERROR: " + myRequest.RetCheck);
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaReleaseRestrictedAccess)
            {
                var myRequest = new ReleaseIxlRestrictedAccess();

                // On a simulator both take and release succeed locally and the ownership flag is
                // not touched.
                if (TargetType == 0)
                {
                    theRequest.Value = new ValueQT(null,
                        EnumQuality.GOOD,
                        DateTime.UtcNow);
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + " R:" + resourceNumber +
                                      ", Simulation - No Restricted Access Release");
                    theRequest.Result = EnumResultCode.S_OK;
                }
                else if (myRequest.SendReleaseIxlRestAccess(MyNetStream, netRd, notificationID))
                {
                    theRequest.Value  = new ValueQT(null,
                                                    EnumQuality.GOOD,
                                                    DateTime.UtcNow);
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + " R:" + resourceNumber +
                                      ", Released Restricted Access successfully");
                    theRequest.Result      = EnumResultCode.S_OK;
                    isRestAccessOwnedManual = false;
                }
                else if ((int) myRequest.RetCheck == (int) IsaReturnedCheck.ISA_RC_RESTRICTED_ACCESS_DENIED)
                {
                    Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + " R:" + resourceNumber +
                                      ", RELEASE RESTRICTED ACCESS ERROR: " + myRequest.RetCheck);
                    theRequest.Result = EnumResultCode.E_ACCESSDENIED;
                }
                else
                {
                    theRequest.Value  = new ValueQT(theRequest.Value.Data,
                                                    EnumQuality.BAD,
                                                    DateTime.UtcNow);
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + " R:" + resourceNumber +
                                       ", RELEASE RESTRICTED ACCESS ERROR: " + myRequest.RetCheck);
                    theRequest.Result = EnumResultCode.E_FAIL;
                }
            }
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaUploadFiles)
            {
                theRequest.Result = ExecuteUploadFiles(theRequest);
            }
            else
            {
                // An unknown type is answered S_OK with the value unchanged. Clearing requestDone
                // suppresses the answered-request log line.
                Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", This Request is unknown:" +
                                   theRequest.AddressSpaceElement.ItemId + "  Type=" + theRequest.TransactionType);
                theRequest.Result = EnumResultCode.S_OK; // Discard unknown request return OK
                requestDone       = false;
            }

            if (requestDone)
                Form1.OPCLog.Debug("IsaComCmgThread: IP:" + hostName + ", ### Answered request WITH COMM : " + theRequest.AddressSpaceElement.ItemId);
        } //Execute ISaRequest with comm

        /// <summary>
        /// Upload the symbol file(s) from a target
        /// The protocol defines 3 dedicated files :
        /// .SYM : uncompressed symbol file
        /// .UDAT : Userdat files
        /// .EZS : Compressed (zipped) symbol file
        /// We workaround the server control limitation by obtaining the 3 types of symbol file and ignoring the link error
        /// </summary>
        /// <param name="theRequest"></param>
        private EnumResultCode ExecuteUploadFiles(IsaRequest theRequest)
        {
            // Uploads the SYM, UDAT and EZS files of one resource in turn and writes each to disk.
            // A missing file is skipped. The first transfer error stops everything and returns
            // E_FAIL, and only when all three are missing is E_FAIL returned without an error.
            var haveError = false;
            var result = EnumResultCode.S_OK;
            var packetRequest = new EtcpUploadFilePacket();
            var bufArray = new ArrayList();
            // Example: a 1024-byte buffer with 24 bytes of header and footer gives 1024 - 45 - 24
            // = 955 bytes per block. A 2000-byte file then arrives as 955, 955 and 90 bytes.
            var maxFileBlock = serverToClientMaxSize - 45; //remove max eh boilerplate in RSI com manager class
            //Get the size of the other network headers
            maxFileBlock -= GetNetworkHeaderSize();
            maxFileBlock -= GetNetworkFooterSize();

            Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Uploading Files from target");

            //expected user input format: {resource number},{directory on local disk}
            var userStr = (string)theRequest.Value.Data;
            // The expected input is "resource,directory". Text without a comma, or a resource part
            // that does not parse, fails with E_FAIL before any traffic.
            if (!userStr.Contains(",")) { Form1.OPCLog.Error("ExecuteUploadFiles: IP:" + hostName + ", Bad user string format"); return EnumResultCode.E_FAIL; }

            var resNbs = userStr.Substring(0, userStr.IndexOf(","));
            ushort resNb = 0;
            try{resNb = Convert.ToUInt16(resNbs);}
            catch (FormatException) { Form1.OPCLog.Error("ExecuteUploadFiles: IP:" + hostName + ", Bad user string format"); return EnumResultCode.E_FAIL; }
            // An unknown resource number yields an empty name, so the saved file names begin with
            // "_IDS".
            var resName = GetResourceNameFromNumber(resNb);
            var fileSaveDir = userStr.Substring(userStr.IndexOf(",") + 1);
            //Workaround for the GetLocalPath from ICD creating a path with some extra weird char, removing
            if (fileSaveDir.Contains("\0"))
                fileSaveDir = fileSaveDir.Replace("\0", "");

            //**** .SYM file
            var symWorked = true;
            //Attempt symbol file 
            if (!packetRequest.SendUploadFilePacket(MyNetStream, netRd, resNb, "SYM", 0, 0, notificationID))
            {
                symWorked = false;
                Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", UploadFilesRequest : No SYMBOLS file on target");
            }

            if (symWorked)
            {
                // The probe packet (size 0, offset 0) returned FileSize. Blocks are then requested
                // at increasing offsets and appended to bufArray until remaining reaches 0.
                uint offset = 0;
                var remaining = packetRequest.FileSize;
                uint transferSize = 0;
                bufArray.Clear();

                while (remaining > 0 && !haveError)
                {
                    transferSize = Math.Min(remaining, maxFileBlock);

                    //attempt live
                    if (!packetRequest.SendUploadFilePacket(MyNetStream, netRd, resNb, "SYM", transferSize, offset, notificationID))
                    {
                        haveError     = true;
                        remaining     = 0;
                        Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", EtcpUploadFilePacket ERROR: " + packetRequest.RetCheck);
                        result = EnumResultCode.E_FAIL;
                    }
                    else
                    {
                        remaining -= transferSize;
                        offset    += transferSize;

                        bufArray.AddRange(packetRequest.FileData);
                    }
                }
            }
            //Write symbol file to disk
            if (symWorked && !haveError)
            {
                var filepathToSave = fileSaveDir;
                filepathToSave += @"\";
                // Example: resource "Res1" number 3 gives directory\Res1_IDS00301. The number is
                // three hex digits, so 26 becomes "01A", and no extension is appended. The suffix
                // is 01 for SYM, 02 for UDAT and 03 for EZS.
                filepathToSave += resName; // Res1_IDS010301.SYM
                filepathToSave += "_IDS";
                filepathToSave += resNb.ToString("X").PadLeft(3, '0');
                filepathToSave += "01";

                var fi = new FileInfo(filepathToSave);
                // FileInfo.Create overwrites an existing file of the same name.
                var writeStream = fi.Create();
                var writer = new BinaryWriter(writeStream);

                var fileData = new byte[bufArray.Count];
                bufArray.CopyTo(fileData);

                writer.Write(fileData);
                writer.Close();
                Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Uploaded successfully file : " + filepathToSave);
            }
            // A transfer error ends the upload here, so later file types are not attempted.
            if (haveError)
            return result;

            //**** .USR file
            var usrWorked = true;
            //Attempt userdat file 
            if (!packetRequest.SendUploadFilePacket(MyNetStream, netRd, resNb, "UDAT", 0, 0, notificationID))
            {
                usrWorked = false;
                Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", UploadFilesRequest : No USER DATA file on target");
            }

            if (usrWorked)
            {
                uint offset = 0;
                var remaining = packetRequest.FileSize;
                uint transferSize = 0;
                bufArray.Clear();

                while (remaining > 0 && !haveError)
                {
                    transferSize = Math.Min(remaining, maxFileBlock);

                    //attempt live
                    if (!packetRequest.SendUploadFilePacket(MyNetStream, netRd, resNb, "UDAT", transferSize, offset, notificationID))
                    {
                        haveError     = true;
                        remaining     = 0;
                        Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", EtcpUploadFilePacket ERROR: " + packetRequest.RetCheck);
                        result = EnumResultCode.E_FAIL;
                    }
                    else
                    {
                        remaining -= transferSize;
                        offset    += transferSize;

                        bufArray.AddRange(packetRequest.FileData);
                    }
                }
            }
            //Write usr file to disk
            if (usrWorked && !haveError)
            {
                var filepathToSave = fileSaveDir;
                filepathToSave += @"\";
                filepathToSave += resName; // Res1_IDS010301.SYM
                filepathToSave += "_IDS";
                filepathToSave += resNb.ToString("X").PadLeft(3, '0');
                filepathToSave += "02";

                var fi = new FileInfo(filepathToSave);
                var writeStream = fi.Create();
                var writer = new BinaryWriter(writeStream);

                var fileData = new byte[bufArray.Count];
                bufArray.CopyTo(fileData);

                writer.Write(fileData);
                writer.Close();
                Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Uploaded successfully file : " + filepathToSave);
            }

            if (haveError)
            return result;
            

            //**** .EZS file
            var zipWorked = true;
            if (!packetRequest.SendUploadFilePacket(MyNetStream, netRd, resNb, "EZS", 0, 0, notificationID))
            {
                zipWorked = false;
                Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", UploadFilesRequest : No EMBEDDED ZIPPED SOURCE file on target");
            }

            if (zipWorked)
            {
                uint offset = 0;
                var remaining = packetRequest.FileSize;
                uint transferSize = 0;
                bufArray.Clear();

                while (remaining > 0 && !haveError)
                {
                    transferSize = Math.Min(remaining, maxFileBlock);

                    if (!packetRequest.SendUploadFilePacket(MyNetStream, netRd, resNb, "EZS", transferSize, offset, notificationID))
                    {
                        haveError     = true;
                        remaining     = 0;
                        Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", EtcpUploadFilePacket ERROR: " + packetRequest.RetCheck);
                        result = EnumResultCode.E_FAIL;
                    }
                    else
                    {
                        remaining -= transferSize;
                        offset    += transferSize;

                        bufArray.AddRange(packetRequest.FileData);
                    }
                }
            }

            //Write zip file to disk
            if (zipWorked && !haveError)
            {
                var filepathToSave = fileSaveDir;
                filepathToSave += @"\";
                filepathToSave += resName; // Res1_IDS010301.SYM
                filepathToSave += "_IDS";
                filepathToSave += resNb.ToString("X").PadLeft(3, '0');
                filepathToSave += "03";

                var fi = new FileInfo(filepathToSave);
                var writeStream = fi.Create();
                var writer = new BinaryWriter(writeStream);

                var fileData = new byte[bufArray.Count];
                bufArray.CopyTo(fileData);

                writer.Write(fileData);
                writer.Close();
                Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Uploaded successfully file : " + filepathToSave);
            }
            
            //We did not found any symbol file
            if (!haveError && !zipWorked && !usrWorked && !symWorked)
            {
                // Reached only without errors. If every probe failed, the target holds none of the
                // three files.
                result = EnumResultCode.E_FAIL;
            }

            return result;
        }//ExecuteUploadFiles

        private string GetResourceNameFromNumber(ushort theResNumber)
        {
            // Returns the name of the first resource in resList with this number, or an empty
            // string when none matches.
            var resName = String.Empty;
            foreach (var resourceObject in resList)
            {
                if (resourceObject.ResNumber == theResNumber)
                {
                    resName = resourceObject.ResName;
                    break;
                }
            }
            return resName;
        }//GetResourceNameFromNumber
        /// <summary>
        /// DownloadUserFiles : Download a user file, or all files of a user directory, to the target
        /// </summary>
        private bool DownloadUserFiles(IsaRequest theRequest)
        {
            // Downloads one file, or every top-level file of a directory, to the target one block
            // at a time, updating the download progress fields after each block.
            var userDir  = (string) theRequest.Value.Data;  //May be a file name or a Directory containing user files
            var dirName = "";        //The concatenated name of the directories
            var fileName = "";        //The name of the single file
            long total = 0;
            long current = 0;

            //Workaround for the GetLocalPath from ICD creating a path with some extra weird char, removing
            if (userDir.Contains("\0"))
                userDir = userDir.Replace("\0", "");

            // A path that exists as neither a directory nor a file only logs a warning and returns
            // true.
            if (!Directory.Exists(userDir))
                if (!File.Exists(userDir))
                {
                    Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", DOWNLOAD USER FILE , file or directory not found:" + userDir);
                    return true;
                }
                else
                    fileName = userDir;
            else
                dirName = userDir;

            var result = false;
            var localError = false;
            string []orderedFileList;
            if (dirName.Length > 0)
            {
                // Directory.GetFiles lists only the files directly in the directory, not in
                // subdirectories. An empty directory sets localError, so the method returns false.
                orderedFileList = Directory.GetFiles(userDir);
                if (orderedFileList.Length == 0)
                {
                    Form1.OPCLog.Warn("IsaComCmgThread: IP:" + hostName + ", DOWNLOAD USER FILE,  no file found in directory:" + dirName);
                    localError = true;
                }
            }
            else
            {
                orderedFileList = new string[1];
                orderedFileList[0] = fileName;
            }

            // In total-size mode the lengths of all files are summed first, so progress covers the
            // whole batch.
            if(!UserParams.DownloadProgressByFile)
            {
                 foreach (var nextFile in orderedFileList) 
                {
                    var tf = new FileInfo(nextFile);
                    total += tf.Length;
                }
            }

            foreach (var fileToOpen in orderedFileList)
            {
                var nameToSend = fileToOpen.Remove(0, fileToOpen.LastIndexOf ("\\"));
                if (nameToSend.Contains("\\"))
                    nameToSend = nameToSend.Remove(0, 1);

                var initRequest = new EtcpDownloadFileInit(nameToSend);
                // localError is never cleared, so one failed init or packet also skips every later
                // file in the list.
                if (!initRequest.SendDownloadFileInit(MyNetStream, netRd, notificationID))
                {
                    localError = true;
                    result = false;
                }

                if (!localError)
                {
                    var theFile = new FileInfo(fileToOpen);
                    uint offset = 0;
                    var left = (uint)theFile.Length;
                    uint transferSize = 0;
                    // The whole file is read into memory and wrapped in an ArrayList so that each
                    // block can be copied out by offset.
                    var readStream = new byte[theFile.Length];
                    var br = new BinaryReader(theFile.OpenRead());
                    br.Read(readStream, 0, (int)theFile.Length);

                    var file = new ArrayList(readStream);
                    var packetRequest = new EtcpDownloadFilePacket(nameToSend, (uint) theFile.Length);

                    //For downloadProgress in GUI
                    if(UserParams.DownloadProgressByFile)
                    {
                        currentDownloadedProjectFileName    = nameToSend;
                        currentDownloadedProjectFilePercent = 0;
                        total                               = theFile.Length;
                    }

                    //Get the size of the network headers
                    var downloadBufferSize = clientToServerMaxSize - 46u;
                    downloadBufferSize -= GetNetworkHeaderSize();
                    downloadBufferSize -= GetNetworkFooterSize();

                    while (left > 0 && !localError)
                    {
                        transferSize = Math.Min(left, downloadBufferSize);
                        var sendArray = new byte[transferSize];

                        file.CopyTo((int) offset, sendArray, 0, (int) (transferSize));
                        if (!packetRequest.SendDownloadFilePacket(MyNetStream, netRd, offset, sendArray,notificationID))
                        {
                            left = 0;
                            localError = true;
                            Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", DOWNLOAD USER FILE PACKET ERROR: " + packetRequest.RetCheck);
                        }
                        else
                        {
                            left -= transferSize;
                            offset += transferSize;

                            // current holds the bytes of the files already finished. Example:
                            // files of 3000 and 1000 bytes (total 4000) at offset 500 in the
                            // second file give 3500 of 4000, 87.5 percent.
                            currentDownloadedProjectFileName    = GetProgressText(nameToSend, current + offset, total);
                            currentDownloadedProjectFilePercent = GetProgressPercent(current + offset, total);
                        }
                    }
                    // result reflects the latest file. Because localError is sticky, it stays
                    // false after any failure.
                    result = !localError;
                    br.Close();
                    if (result)
                        Form1.OPCLog.Info("IsaComCmgThread: IP:" + hostName + ", Download User File successfully, File=" + nameToSend);

                    if (!UserParams.DownloadProgressByFile) 
                    {
                        current += theFile.Length;
                    }
                }
            }
            return result;
        }//DownloadUserFiles

        /// <summary>
        /// GetAndFormatSystemEvents : Get the last events up to 5 * 100
        /// </summary>
        /// <param name="theRequest"> </param>
        /// <returns></returns>
        private bool GetAndFormatSystemEvents(IsaRequest theRequest)
        {
            // Open the ZalveLia event definition file
            if (myEventDescriptor != null)
            {
                // Both a missing descriptor and one whose file did not load make the request fail
                // before any traffic.
                if (!myEventDescriptor.FileOK)
                {
                    Form1.OPCLog.Error("isaComRsiThread: GET EVENT LIST ERROR: No event descriptor file loaded");
                    return false;
                }
            }
            else
                return false;

            //Get the last 100 events

            //Send the first command to get the first 100 events
            // find message size to accommodate to target
            var maxSize = serverToClientMaxSize;
            //Get the size of the network headers
            maxSize -= GetNetworkHeaderSize();
            maxSize -= GetNetworkFooterSize();

            var requestSystemEvent = new EtcpGetEventList (maxSize);
            // The same request object is sent again until it reports no events remaining; any
            // failed exchange aborts with false. Its EventList is then formatted.
            do
            {
                if (!requestSystemEvent.SendGetEventList (MyNetStream, netRd, notificationID))
                {
                    Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", GET EVENT LIST ERROR: " + requestSystemEvent.RetCheck);
                    return false;
                }
            } while (requestSystemEvent.EventCountRemaining > 0);

            // Now instantiate each event and set the value in the request variable
            if (!FormatSystemEvents(theRequest, requestSystemEvent.EventList, myEventDescriptor, resList))
            {
                Form1.OPCLog.Error("IsaComCmgThread: IP:" + hostName + ", FORMAT EVENT LIST ERROR");
                return false;
            }
            return true;
        } //GetAndFormatSystemEvents
    } //class IsaComCmgThread
}
