/*
 * Runs one target connection over TCP for the OPC server and serves the shared request queue
 * through a communication state machine: NOT_CONNECTED opens the socket, HALF_CONNECTED starts the
 * dialog and sets the password, and CONNECTED serves requests. Failures lead to RETRY_CONNECTION,
 * IP toggling or NO_TARGET_ALIVE. Run is the thread entry point. On each pass it calls
 * UpdateCommunicationStateMachine, then either executes queued requests through ExecuteIsaRequest
 * or answers them at once with bad quality, depending on the state. Socket and IO exceptions
 * caught in Run complete pending requests with a failure quality and set commError, which the
 * state handlers turn into a reconnection. The configuration thread raises password, connect-to-IP
 * and reconnect events that only set flags and indexes; the state handlers act on them on a later
 * pass. Subclasses supply the transport (OpenConnection, Write) and the automatic
 * restricted-access handling.
 */
using ZalveLia.Opc.Api;
using ZalveLia.Opc.ConfigurationInfo;
using ZalveLia.Opc.ProductInfo.Api;
using log4net;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Server;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Class used by the IxlSimple and IxlRemote modes. Handles a socket connection to the PC.
    /// </summary>
    abstract class IsaComIxdThread : IsaComThread
    {
        /// <summary>
        /// Interval in milliseconds between housekeeping password checks while Run is serving
        /// requests. It is compared with the elapsed TotalMilliseconds, so 60000 means at most one
        /// check per minute of uninterrupted service.
        /// </summary>
        private const int HOUSEKEEPING_RATE = 60000;
        // Command variables
        /// <summary>
        /// Header of the received messages
        /// </summary>
        protected IHeaderSerialization myRxHeader;

        /// <summary>
        /// Answer frame read in ConnectToCommunicationChannel. ConnectToLogicalModule passes its
        /// DialogVersion to StartDialog, so it must only run after a successful channel connect.
        /// </summary>
        private EtcpConnectAnswerFrame myRxConnect;
        /// <summary>
        /// Resource number sent with START DIALOG and written into the state-transition debug logs;
        /// it is fixed in the constructor.
        /// </summary>
        protected UInt16 resourceNumber;
        /// <summary>
        /// Reader over MyNetStream, created anew for each connection and closed and set to null in
        /// CloseConnection. Every send or receive helper that takes netRd therefore needs an open
        /// connection.
        /// </summary>
        private BinaryReader netRd;
        /// <summary>
        /// Body object reused to read the generic answer that follows the connect answer header.
        /// </summary>
        private EtcpGenericAnswerBody myRxGeneric;

        /// <summary>
        /// Reference to the configuration thread pointer
        /// </summary>
        protected IsaComCmgThread myCmgThread;

        /// <summary>
        /// Set by Run's exception handlers after a link failure. IsStateMachineEventPending returns
        /// it to stop request draining, and CommState_Connected or CommState_HalfConnected clears
        /// it once they have chosen the recovery state.
        /// </summary>
        private bool commError;
        /// <summary>
        /// Set by ReconnectLinkEvent on the configuration thread. It is consumed either at the top
        /// of the state machine when not connected, or in CommState_Connected after a STOP DIALOG.
        /// </summary>
        private bool reconnect;
        /// <summary>
        /// Set by PasswordSetEvent and applied once, either in CONNECTED or right after the dialog
        /// starts in HALF_CONNECTED.
        /// </summary>
        private bool passwordToSet;
        /// <summary>
        /// Index 0 is the queue's not-empty event and index 1 its stop event, so WaitAny returns 0,
        /// 1 or WaitTimeout.
        /// </summary>
        private ManualResetEvent[] myWakeupEvents;
        /// <summary>
        /// Set by ConnectToIpEvent together with linkIndexToUse. It is consumed at the start of
        /// Run, in NOT_CONNECTED (fast toggle) or in CONNECTED (STOP DIALOG, then slow toggle).
        /// </summary>
        private bool connectToIp;
        /// <summary>
        /// True only while ToggleIpAddress is changing hostName; ConnectToIpEvent ignores requests
        /// that arrive during that window.
        /// </summary>
        private bool changingIpAddress;
        /// <summary>
        /// Stamped when the state machine enters RETRY_CONNECTION, and used to end the retry wait
        /// once a full interval has passed since the loss.
        /// </summary>
        private DateTime lostConnectionTime;

        /// <summary>
        /// Received and answered write counts, written to the housekeeping and error logs. Every
        /// path that completes a write increments the answered count, so equal values mean no write
        /// is still outstanding.
        /// </summary>
        int writeRequestCounter;
        int writeAnswerCounter;

        /// <summary>
        /// Opens the transport to host:port and registers the callback, which here is
        /// myEtcpConnectHandler signalling ConnectPhysicalEvent. A false return makes
        /// ConnectToCommunicationChannel report failure.
        /// </summary>
        protected abstract bool OpenConnection(string host, int port, AsyncCallback requestCallback, object state);
        protected abstract IAsyncResult BeginConnect(string host, int port, AsyncCallback requestCallback, object state);
        protected abstract bool Connect(string host, int port);
        protected abstract override void Write(IConnectionProvider connection, byte[] buffer, int offset, int size);


        /// <summary>
        /// Called by Run before each request with the request's ISA transaction type, to take
        /// restricted access automatically where the subclass needs it.
        /// </summary>
        protected abstract bool GetIxlRestAccess(EtcpRequestCode theRequest);
        /// <summary>
        /// Run calls this after each request only when access was taken automatically and is not
        /// also held manually through an IsaGetRestrictedAccess request.
        /// </summary>
        protected abstract bool ReleaseIxlRestAccess();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inputListOfRequest"></param>
        /// <param name="theConfigCmgThread"></param>
        protected IsaComIxdThread(IsaComList inputListOfRequest, IsaComCmgThread theConfigCmgThread)
        {
            // The same fixed value is used as the resource number for START DIALOG and as the
            // notification ID carried by every ETCP request and received header.
            this.resourceNumber = 4094;
            this.notificationID = 4094;
            this.myCmgThread = theConfigCmgThread;
            string thePassword = myCmgThread.ConfigPassword;

            // The target is marked password protected only when the configuration supplies a
            // non-empty target password; otherwise both fields keep the values they already have.
            if (myCmgThread.TargetPassword.Length != 0)
            {
                this.targetIsPasswordProtected = true;
                this.targetPassword = myCmgThread.TargetPassword;
            }

            //Call the IsaComThread constructor
            InitValue(this.myCmgThread.ResInfo, this.myCmgThread.UserParams, inputListOfRequest, thePassword);
            // Buffer sizes start at the defaults and are replaced by the configuration thread's
            // sizes in GetTargetInformation once access to a target is granted.
            this.clientToServerMaxSize = (uint)DEFAULT_CLIENT_TO_SERVER_SIZE;

            // Register events for dynamic configuration change and CMG timeout
            theConfigCmgThread.PasswordSetEvent += new IsaComCmgThread.PasswordSetEventHandler(PasswordSetEvent);
            // These handlers run on the configuration thread. They only set flags, indexes and the
            // password, which this thread's state machine reads on its next pass.
            theConfigCmgThread.ConnectIpEvent += new IsaComCmgThread.ConnectToIpEventHandler(ConnectToIpEvent);
            theConfigCmgThread.ReconnectEvent += new IsaComCmgThread.ReconnectEventHandler(ReconnectLinkEvent);

            // Get IXL buffer sizes defined in constants
            this.serverToClientMaxSize = DEFAULT_SERVER_TO_CLIENT_SIZE;
            this.clientToServerMaxSize = DEFAULT_CLIENT_TO_SERVER_SIZE;

            // Manual-reset event signalled by the connect callback; ConnectToCommunicationChannel
            // resets it before each attempt.
            ConnectPhysicalEvent = new ManualResetEvent(false);

            // Create the array of events on which to wait once communication fails
            myWakeupEvents = new ManualResetEvent[2];
            // The queue's own events are reused so that a retry wait ends early when a request is
            // queued or a stop is requested.
            myWakeupEvents[0] = opcRequestVarList.NotEmptyEvent;
            myWakeupEvents[1] = opcRequestVarList.StopThreadEvent;
        }


        /// <summary>
        /// Execution function of the IsaComIxdThread
        /// </summary>
        public override void Run()
        {
            // Thread body: loops until StopThread. Each iteration of the outer loop is one
            // connection lifetime and always ends by closing the connection in the inner finally.
            Form1.OPCLog.Info("IsaComIxdThread: STARTED, IP:" + hostName);

            // Lock the Mutex. Prevents the destructor from finishing before
            // all of the commands are handled.
            opcRequestVarList.MutexThreadEnd.WaitOne();
            // The outer try/finally releases the end mutex on every exit, including a stop, an
            // abort or an exception escaping the inner handlers.
            try
            {
                // Declared outside the inner try so the catch blocks can answer the request that
                // was executing when the exception was thrown.
                IsaRequest isaRequest = null;

                // counter : debug counter of the number of elements of the IO table
                int counter = 0;

                // Watchdog to send password check when working in connection mode
                DateTime watchDogTime = DateTime.UtcNow;
                TimeSpan dtWatchDog;

                // Used to run the state machine on a worker task once the target has been declared
                // unreachable, so blocking reconnection attempts do not keep this loop from
                // answering queued requests.
                Action updateCommunicationStateMachineDelegate = new Action(UpdateCommunicationStateMachine);
                Task UpdateCommunicationStateMachineTask = null;

                // Becomes true the first time NO_TARGET_ALIVE is seen and is never reset in Run.
                // From then on, every pass that is not CONNECTED runs the state machine on the
                // task and drains requests through ExecuteIsaRequest, which answers them as out of
                // service.
                bool wasHaveAlive = false;

                // A connect-to-IP event that arrived before the thread started switches hostName
                // before the first connection attempt.
                if (connectToIp)
                {
                    Form1.OPCLog.Warn("IsaComIxdThread: IP:" + hostName + ", Will try to change IP address");
                    ToggleIpAddress();
                    connectToIp = false;
                }

                // Single header object reused for every reception; ReadHeaderFromNet reads into
                // it.
                this.myRxHeader = new EtcpCommonHeader((byte)0, (uint)0, this.notificationID);
                this.myRxGeneric = new EtcpGenericAnswerBody();

                // Put first state
                currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                // Both states start equal, so the first transition made by the state machine is
                // the first one logged.
                lastCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                commError = false;

                // Loop until an event occurs in the ConnectionStateMachine
                while (!opcRequestVarList.StopThread)
                {
                    // If an exception occurs, send it to the client that made the request.
                    // Then throw to the main thread loop.
                    try
                    {
                        // Update the ConnectionStateMachine
                        watchDogTime = DateTime.UtcNow;

                        // Runs until the state machine sets STOPPED, which it does only after
                        // StopThread. The inner finally then closes the connection and the outer
                        // loop ends.
                        while (currentCommState != IsaCommunicationState.IsaComState_STOPPED)
                        {
                            // At most one state machine task runs at a time. While it is busy,
                            // this thread sleeps 50 ms per pass instead of spinning, and it reads
                            // currentCommState as the task updates it.
                            if ((currentCommState != IsaCommunicationState.IsaComState_CONNECTED) && wasHaveAlive)
                            {
                                if ((UpdateCommunicationStateMachineTask == null) || UpdateCommunicationStateMachineTask.IsCompleted)
                                {
                                    UpdateCommunicationStateMachineTask = new Task(updateCommunicationStateMachineDelegate);
                                    UpdateCommunicationStateMachineTask.Start();
                                }
                                else
                                {
                                    Thread.Sleep(50);
                                }
                            }
                            else
                            {
                                // Synchronous call while CONNECTED, or before the target has ever
                                // been declared unreachable.
                                UpdateCommunicationStateMachine();
                            }

                            // Requests are executed while connected, while no target is alive, or
                            // at any time after that state was reached. ExecuteIsaRequest itself
                            // answers them as out of service when not connected.
                            if (currentCommState == IsaCommunicationState.IsaComState_CONNECTED ||
                                currentCommState == IsaCommunicationState.IsaComState_NO_TARGET_ALIVE ||
                                wasHaveAlive)
                            {
                                // ExecuteIsaRequest removes the head entry, so each pass moves the
                                // queue forward. The loop stops as soon as commError is set, so
                                // the state machine recovers before more requests are sent.
                                while (opcRequestVarList.Count > 0 && !IsStateMachineEventPending())
                                {
                                    counter++;
                                    isaRequest = opcRequestVarList[0];

                                    GetIxlRestAccess(isaRequest.IsaTransactionType);

                                    ExecuteIsaRequest(isaRequest);

                                    // Automatic restricted access is released after each request
                                    // unless a client took it manually.
                                    if (isRestAccessOwnedAuto && !isRestAccessOwnedManual)
                                        ReleaseIxlRestAccess();
                                }

                                ///If StateMachine event occurs then stop working on the request list
                                if (IsStateMachineEventPending())
                                    continue;

                                // Housekeeping runs once HOUSEKEEPING_RATE has elapsed: it logs
                                // the write counters and sends a password check. A timed-out check
                                // is raised as a SocketException, so it is handled like any other
                                // link failure.
                                dtWatchDog = DateTime.UtcNow - watchDogTime;
                                if (dtWatchDog.TotalMilliseconds >= HOUSEKEEPING_RATE)
                                {
                                    Form1.OPCLog.Debug("IsaComIxdThread: IP:" + hostName + ", SocketException : Received write request: " + writeRequestCounter);
                                    Form1.OPCLog.Debug("IsaComIxdThread: IP:" + hostName + ", SocketException : Answered write request: " + writeAnswerCounter);

                                    EtcpPasswordCheck myTxPasswordCheck = new EtcpPasswordCheck();
                                    myTxPasswordCheck.SendPasswordCheck(MyNetStream, netRd, targetPassword, this.notificationID);
                                    if (myTxPasswordCheck.EtcpStatus == EtcpError.Etcp_Err_TimeOut)
                                    {
                                        throw new SocketException();
                                    }

                                    // The watchdog restarts only after a check that did not time
                                    // out; it is also reset at the top of each connection
                                    // lifetime.
                                    watchDogTime = DateTime.UtcNow;
                                }
                            }
                            else if (currentCommState != IsaCommunicationState.IsaComState_STOPPED && currentCommState != IsaCommunicationState.IsaComState_HALF_CONNECTED)
                            {
                                // Clear all requests, with an error code
                                // This is to not wait the timeout if the module is disconnected
                                while (opcRequestVarList.Count > 0)
                                {
                                    // In NOT_CONNECTED, RETRY_CONNECTION or a toggle state, before
                                    // the target was ever declared unreachable, every queued
                                    // request is answered at once with BAD_OUT_OF_SERVICE and
                                    // E_NOCOMM. HALF_CONNECTED is excluded, so its queue waits for
                                    // the dialog.
                                    counter++;
                                    isaRequest = opcRequestVarList[0];
                                    // The value data is kept; only the quality becomes
                                    // BAD_OUT_OF_SERVICE and the timestamp becomes now.
                                    isaRequest.Value = new ValueQT(((ValueData)isaRequest.Value).Data, EnumQuality.BAD_OUT_OF_SERVICE, DateTime.UtcNow);
                                    isaRequest.Result = EnumResultCode.E_NOCOMM;
                                    isaRequest.Complete();
                                    opcRequestVarList.RemoveAt(0);

                                    // A write is counted as both received and answered here
                                    // because it never reaches ExecuteIsaRequest.
                                    if (isaRequest.TransactionType == EnumTransactionType.WRITE)
                                    {
                                        writeRequestCounter++;
                                        writeAnswerCounter++;
                                    }
                                }
                            }

                            // Sticky flag: once set, the background-task mode described at its
                            // declaration stays on for the rest of the thread's life.
                            if (currentCommState == IsaCommunicationState.IsaComState_NO_TARGET_ALIVE)
                                wasHaveAlive = true;
                        }
                    }
                    catch (ThreadAbortException e)
                    {
                        // A thread abort sets the stop flag, so the outer loop ends after the
                        // finally has closed the connection.
                        opcRequestVarList.StopThread = true;

                        e.GetHashCode();
                        Form1.OPCLog.Info("IsaComIxdThread: IP:" + hostName + ", Aborted Thread Occured");
                    }
                    catch (SocketException e)
                    {
                        // Link failure, including the housekeeping timeout. The request in
                        // progress is answered, the queue is emptied, and commError sends the
                        // state machine into recovery.
                        Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", SocketException :" + e.ToString());

                        // Only a request that is not yet complete is answered. The answer is typed
                        // from its address-space element: bit fields use the original element
                        // type, other elements the simple IXL type.
                        if (isaRequest != null && isaRequest.RequestState != EnumRequestState.COMPLETE)
                        {
                            ReadWriteRequest rnswReq;
                            if (((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).isBitField)
                            {
                                rnswReq = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).ElementOriginalType);
                            }
                            else
                            {
                                rnswReq = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).IsaVarIXLSimpleType);
                            }
                            rnswReq.Quality = EnumQuality.BAD_COMM_FAILURE;   // Problem communication
                            // The answer carries BAD_COMM_FAILURE quality and is then completed. A
                            // write is counted as answered because ExecuteIsaRequest never reached
                            // its own answered count.
                            GiveAnAnswerToOpcServer(isaRequest, rnswReq);
                            isaRequest.Complete();
                            if (isaRequest.TransactionType == EnumTransactionType.WRITE)
                            { writeAnswerCounter++; }
                            Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", SocketException : Answering current request: " + ((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).ItemId);
                        }

                        // Clear all requests, with an error code
                        // This is to not wait the timeout if the module is disconnected
                        if (opcRequestVarList.Count > 0)
                        {
                            // ExecuteIsaRequest removes its request only at the end, so after an
                            // exception from it, the head entry is the request answered just
                            // above.
                            opcRequestVarList.RemoveAt(0);
                        }

                        // Remaining queued writes are completed with BAD_OUT_OF_SERVICE and
                        // E_NOCOMM and counted on both counters; other request types are only
                        // removed from the queue.
                        while (opcRequestVarList.Count > 0)
                        {
                            isaRequest = (IsaRequest)opcRequestVarList[0];

                            if (isaRequest.TransactionType == EnumTransactionType.WRITE)
                            {
                                isaRequest.Value = new ValueQT(((ValueData)isaRequest.Value).Data, EnumQuality.BAD_OUT_OF_SERVICE, DateTime.UtcNow);
                                isaRequest.Result = EnumResultCode.E_NOCOMM;
                                isaRequest.Complete();

                                writeRequestCounter++;
                                writeAnswerCounter++;

                                Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", SocketException : Answering queued request: " + ((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).ItemId);
                            }
                            opcRequestVarList.RemoveAt(0);
                        }

                        Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", SocketException : Received write request: " + writeRequestCounter);
                        Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", SocketException : Answered write request: " + writeAnswerCounter);


                        // The finally closes the socket. On the next pass the state machine sees
                        // commError and picks RETRY_CONNECTION or TOGGLE_IP_SLOW.
                        commError = true;
                    }
                    catch (System.IO.IOException e)
                    {
                        // IO failures, such as a receive timeout on the network stream, get the
                        // same handling as the SocketException path above.
                        e.GetHashCode();
                        Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", IOException: IP: " + hostName);

                        if (isaRequest != null && isaRequest.RequestState != EnumRequestState.COMPLETE)
                        {
                            ReadWriteRequest rnswReq;
                            if (((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).isBitField)
                            {
                                rnswReq = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).ElementOriginalType);
                            }
                            else
                            {
                                rnswReq = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).IsaVarIXLSimpleType);
                            }
                            rnswReq.Quality = EnumQuality.BAD_COMM_FAILURE;   // Problem communication
                            GiveAnAnswerToOpcServer(isaRequest, rnswReq);
                            isaRequest.Complete();
                            if (isaRequest.TransactionType == EnumTransactionType.WRITE)
                            { writeAnswerCounter++; }
                            Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", IOException : Answering current request: " + ((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).ItemId);
                        }

                        // Clear all requests, with an error code
                        // This is to not wait the timeout if the module is disconnected
                        if (opcRequestVarList.Count > 0)
                        {
                            opcRequestVarList.RemoveAt(0);
                        }

                        while (opcRequestVarList.Count > 0)
                        {
                            isaRequest = (IsaRequest)opcRequestVarList[0];

                            if (isaRequest.TransactionType == EnumTransactionType.WRITE)
                            {
                                isaRequest.Value = new ValueQT(((ValueData)isaRequest.Value).Data, EnumQuality.BAD_OUT_OF_SERVICE, DateTime.UtcNow);
                                isaRequest.Result = EnumResultCode.E_NOCOMM;
                                isaRequest.Complete();

                                writeRequestCounter++;
                                writeAnswerCounter++;

                                Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", IOException : Answering queued request: " + ((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).ItemId);
                            }
                            opcRequestVarList.RemoveAt(0);
                        }

                        Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", SocketException : Received write request: " + writeRequestCounter);
                        Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", SocketException : Answered write request: " + writeAnswerCounter);

                        commError = true;
                    }
                    catch (Exception e)
                    {
                        // For any other exception, only the request in progress receives a
                        // BAD_COMM_FAILURE answer; the queue is left as it is, commError starts
                        // recovery, and a mini dump is written.
                        Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", Generic Exception :" + e.ToString());

                        if (isaRequest != null)
                        {
                            ReadWriteRequest rnswReq;
                            if (((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).isBitField)
                            {
                                rnswReq = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).ElementOriginalType);
                            }
                            else
                            {
                                rnswReq = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)isaRequest.AddressSpaceElement).IsaVarIXLSimpleType);
                            }
                            rnswReq.Quality = EnumQuality.BAD_COMM_FAILURE;   // Problem communication
                            GiveAnAnswerToOpcServer(isaRequest, rnswReq);
                        }

                        commError = true;

                        // The dump is named from this object's ToString() plus a fixed suffix.
                        OpcCrashDump.CreateMiniDump(ToString() + "2");
                    }
                    finally
                    {
                        // Runs after every exit from the inner try, including the normal STOPPED
                        // exit, so each connection lifetime ends with a closed socket and reader.
                        CloseConnection();
                    }
                }
            }
            finally
            {
                // Released here, so a waiter on MutexThreadEnd resumes only after the last request
                // has been handled.
                Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", Stopped, releasing Mutex");
                // Unlock the Mutex at the end of the task
                // This will allow the destructor to finish
                opcRequestVarList.MutexThreadEnd.ReleaseMutex();
            }
        }

        #region Override IsaComThread abstract methods
        /// <summary>
        /// Function defining the state machine for the connection to a module.
        /// </summary>
        protected override void UpdateCommunicationStateMachine()
        {
            // A stop request takes priority over everything else. A STOP DIALOG is sent only when
            // connected to a target whose TargetType is non-zero; the state then becomes STOPPED,
            // for which the dispatch below has no handler.
            if (opcRequestVarList.StopThread)
            {
                if (currentCommState == IsaCommunicationState.IsaComState_CONNECTED &&
                    myCmgThread.TargetType != 0)
                {

                    if (StopDialog(ConnectionProvider, netRd))
                        Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", Thread stopped, STOP DIALOG sent successfully");
                    else
                        Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", Thread stopped, STOP DIALOG failure");
                }

                Form1.OPCLog.Info("IsaComIxdThread: IP: " + hostName + ", Stopping...");
                currentCommState = IsaCommunicationState.IsaComState_STOPPED;
            }
            else if (reconnect && currentCommState != IsaCommunicationState.IsaComState_CONNECTED)
            {
                // This is the first thing that has to happen after a CMG timeout
                linkIndexToUse = 0;
                linkIndexCurrent = 0;
                linkTryCount = 0;
                connectTryCount = 0;
                // A reconnect requested while not connected restarts from the first configured
                // address with all link and retry counters at zero.
                hostName = myCmgThread.ResInfo.IpAddresses[linkIndexCurrent];
                reconnect = false;
            }

            // Exactly one state handler runs per pass; each handler chooses the next state itself.
            switch (currentCommState)
            {
                case IsaCommunicationState.IsaComState_RETRY_CONNECTION:
                    CommState_RetryConnection();
                    break;
                case IsaCommunicationState.IsaComState_NOT_CONNECTED:
                    CommState_NotConnected();
                    break;
                case IsaCommunicationState.IsaComState_HALF_CONNECTED:
                    CommState_HalfConnected();
                    break;
                case IsaCommunicationState.IsaComState_CONNECTED:
                    CommState_Connected();
                    break;
                case IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW:
                    CommState_ToggleIpSlow();
                    break;
                case IsaCommunicationState.IsaComState_TOGGLE_IP_FAST:
                    CommState_ToggleIpFast();
                    break;
                case IsaCommunicationState.IsaComState_NO_TARGET_ALIVE:
                    CommState_NoTargetAlive();
                    break;
            }

            // Transitions are logged once, and entering RETRY_CONNECTION stamps lostConnectionTime
            // for the wait below.
            if (currentCommState != lastCommState)
            {
                Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP: " + hostName + ", Communication State : " + currentCommState);
                lastCommState = currentCommState;
                if (currentCommState == IsaCommunicationState.IsaComState_RETRY_CONNECTION)
                {
                    lostConnectionTime = DateTime.UtcNow;
                }
            }

            switch (currentCommState)
            {
                case IsaCommunicationState.IsaComState_RETRY_CONNECTION:
                    // Waits up to ConnectRetryTimeInterval for a queued request or a stop, then
                    // resets the manual-reset not-empty event so the next wait does not return at
                    // once. The state moves to NOT_CONNECTED when the wait timed out or a full
                    // interval has passed since the loss. Example: interval 5000 ms and a request
                    // arriving after 2000 ms gives ev 0 and dt 2000, so the state stays in
                    // RETRY_CONNECTION and Run can answer the request before the retry continues.
                    int ev = WaitHandle.WaitAny(myWakeupEvents, ConnectRetryTimeInterval);
                    opcRequestVarList.NotEmptyEvent.Reset();

                    TimeSpan dt = DateTime.UtcNow - lostConnectionTime;
                    if (ev == WaitHandle.WaitTimeout || dt.TotalMilliseconds > ConnectRetryTimeInterval)
                    {
                        currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                    }
                    break;
                case IsaCommunicationState.IsaComState_CONNECTED:  //- Connected mode wait for request
                    // When connected and idle, the thread blocks for at most 30000 ms until a
                    // request or a stop arrives.
                    if (opcRequestVarList.Count == 0)
                    {
                        WaitHandle.WaitAny(myWakeupEvents, 30000);
                    }
                    // Reset even when no wait happened, so a stale signal cannot cut the next idle
                    // wait short.
                    opcRequestVarList.NotEmptyEvent.Reset();
                    break;
            }
        }


        protected override bool IsStateMachineEventPending()
        {
            //Added to recover from socket exception and ixl crashes. 
            return commError;
        }

        /// <summary>
        /// EtcpConnectHandler.
        /// </summary>
        /// <param name="ar"></param>
        protected void myEtcpConnectHandler(IAsyncResult ar)
        {
            // Async connect callback: it only signals that the physical connect finished.
            ConnectPhysicalEvent.Set();
        }


        protected override bool ConnectToCommunicationChannel()
        {
            try
            {
                // IxlClient is cast to TcpClient. Any exception in this method, a failed cast
                // included, is caught below and reported as a failed attempt.
                TcpClient IxlEthClient = (TcpClient)IxlClient;
                global::EvvoLor.IsaComThread.PingExtender s_ping = new global::EvvoLor.IsaComThread.PingExtender(Form1.OPCLog, "IsaComIxdThread");
                // An unanswered ping ends the attempt before any socket work, so NOT_CONNECTED
                // counts it as a failed connect.
                if (!s_ping.Send(hostName, ConnectNoResponseTimeOut, PingRetries))
                {
                    return false;
                }

                //Added for more safety.
                ConnectPhysicalEvent.Reset();

                // Timeouts are scaled by IxlTimeoutMultiFactor. Example: a no-response timeout of
                // 2000 ms with a factor of 3 gives a 6000 ms receive timeout.
                IxlEthClient.ReceiveTimeout = (int)connectNoResponseTimeOut;
                IxlEthClient.ReceiveTimeout *= IxlTimeoutMultiFactor;
                Form1.OPCLog.Info("IsaComIxdThread:  IP:" + hostName + ", Reception Time-out set to " + IxlEthClient.ReceiveTimeout + " (ms)");

                IxlEthClient.SendTimeout = (int)CONNECTION_TRANSMIT_TIMEOUT;
                IxlEthClient.SendTimeout *= IxlTimeoutMultiFactor;
                Form1.OPCLog.Info("IsaComIxdThread:  IP:" + hostName + ", Transmit Time-out set to " + IxlEthClient.SendTimeout + " (ms)");

                // Opens the transport to hostName on the configured TCP port, with
                // myEtcpConnectHandler as the callback.
                if (!OpenConnection(hostName, this.TcpPortNumber, myEtcpConnectHandler, null))
                {
                    return false;
                }

                // After the open, the connect answer frame body is read first, then a common
                // header whose command code must match the expected connect answer, then a generic
                // body.
                netRd = new BinaryReader(MyNetStream);
                myRxConnect = new EtcpConnectAnswerFrame();
                myRxConnect.ReadBodyFromNet(netRd);
                ReadHeaderFromNet(ConnectionProvider, netRd, this.myRxHeader);
                EtcpCommonHeader header = (EtcpCommonHeader)this.myRxHeader;
                // Connect answer code
                if (header.CommandCode != 131)
                {
                    Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", Target reject the connection");
                    return false;
                }

                this.myRxGeneric.ReadBodyFromNet(netRd);

                return true;
            }
            catch (SocketException se)
            {
                Form1.OPCLog.Info("IsaComIxdThread: SocketException :" + se.ToString());
                return false;
            }
            catch (Exception ge)
            {
                Form1.OPCLog.Info("IsaComIxdThread: Exception :" + ge.ToString());
                return false;
            }
        }


        /// <summary>
        /// START DIALOG with the resource number and the dialog version from the connect answer. A
        /// failure returns false, and HALF_CONNECTED falls back to RETRY_CONNECTION.
        /// </summary>
        protected override bool ConnectToLogicalModule()
        {
            if (StartDialog(ConnectionProvider, netRd, this.resourceNumber, myRxConnect.DialogVersion))
                Form1.OPCLog.Info("IsaComIxdThread: START DIALOG DONE,  resNumber:" + this.resourceNumber + " server IP:" + hostName);
            else
            {
                Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", START DIALOG ERROR: " + lastIxlRcError);
                return false;
            }

            // Force password if it is protected in the first place
            if (targetPassword.Length > 0)
            {
                if (EnterPasswordToTarget(targetPassword))
                {
                    targetAccessGranted = true;
                }
            }
            else if (IsTargetPasswordProtected())
            {
                targetIsPasswordProtected = true;
            }
            else
            {
                targetAccessGranted = true;
            }

            // Get Target info if possible
            if (targetAccessGranted)
            {
                GetTargetInformation();
            }

            return true;
        }
        /// <summary>
        /// Sends an empty password as a probe. Any rejected check counts as protected, including a
        /// target that rejects the request as invalid (logged as having no password support). An
        /// accepted check returns false.
        /// </summary>
        protected override bool IsTargetPasswordProtected()
        {
            // Check if a password is really required
            EtcpPasswordCheck myTxCheck = new EtcpPasswordCheck();
            string test = "";
            bool retVal = myTxCheck.SendPasswordCheck(MyNetStream, netRd, test, notificationID);

            if (!retVal)
            {
                if (myTxCheck.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                {
                    Form1.OPCLog.Warn("IsaComIxdThread: IP:" + hostName + ", Target does not support Password");
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Packet size limits come from the configuration thread, not from the target.
        /// </summary>
        protected override void GetTargetInformation()
        {
            serverToClientMaxSize = myCmgThread.ServerToClientMaxSize;
            clientToServerMaxSize = myCmgThread.ClientToServerMaxSize;
        }

        /// <summary>
        /// Read a header waiting for an answer, if an unsolicited message is received,
        /// handle it in the loop for the case of IxlSimple
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="br"></param>
        /// <param name="rxHeader"></param>
        protected override void ReadHeaderFromNet(IConnectionProvider connection, BinaryReader br, IHeaderSerialization rxHeader)
        {
            // Reads headers into myRxHeader until a read reports the awaited answer. Reads that
            // return false are logged: a ping is recognised by its command code and message
            // length, and for any other message the body size is logged as the message length
            // minus 8. The loop ends only when a read succeeds or throws.
            EtcpCommonHeader header = (EtcpCommonHeader)rxHeader;
            bool headerRead = false;

            while (!headerRead)
            {
                headerRead = this.myRxHeader.ReadHeaderFromNet(netRd);

                if (!headerRead)
                {
                    // A PING message from the target should appear, handle it here
                    if (header.CommandCode == 10 && header.MessageLength == 8)
                    {
                        Form1.OPCLog.Debug("IsaComIxdThread: PING message received");
                    }
                    else
                    {
                        Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: UNSOLICITED message received : code=" + header.CommandCode.ToString("X") + ", body size=" + (header.MessageLength - 8));
                    }
                }
            }
        }
        #endregion

        #region Commnunication state machine handling
        /// <summary>
        /// Events are handled in priority order: communication error, then reconnect, then
        /// connect-to-IP, then a pending password. At most one is handled per pass.
        /// </summary>
        private void CommState_Connected()
        {
            // Error
            if (commError)
            {
                // Communication failure detected
                if (myCmgThread.RedundancyEnabled &&
                    !myCmgThread.ForcedConnectionMode)
                {
                    // [Redundancy] Slow-down the reconnection on failure/crash
                    currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW;
                }
                else
                {
                    // Unprotect the reconnection (means no need to change the IP address)
                    currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                }

                commError = false;
            }

            // Reconnection
            else if (reconnect)
            {
                // The dialog is stopped before the link is dropped. The socket itself is closed
                // later by Run's finally or by NOT_CONNECTED before it reconnects.
                if (StopDialog(ConnectionProvider, netRd))
                    Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", Reconnection, STOP DIALOG sent successfully");
                else
                    Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", Reconnection, STOP DIALOG failure");

                // The reconnect restarts from the first configured address with all link and retry
                // counters at zero.
                linkIndexToUse = 0;
                linkIndexCurrent = 0;
                linkTryCount = 0;
                connectTryCount = 0;
                hostName = myCmgThread.ResInfo.IpAddresses[linkIndexCurrent];
                currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;

                reconnect = false;
            }

            // Connect to the new specified IP
            else if (connectToIp)
            {
                // The new address was already stored in linkIndexToUse by ConnectToIpEvent; the
                // slow toggle applies it and then waits a retry interval.
                if (StopDialog(ConnectionProvider, netRd))
                    Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP:" + hostName + ", CMG IP address change, STOP DIALOG sent successfully");
                else
                    Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", CMG IP address change, STOP DIALOG failure");

                currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW;
                connectToIp = false;
            }

            // Set the password
            else if (passwordToSet)
            {
                // Applies a password received while connected; the flag is cleared whatever the
                // check returns.
                EnterPasswordToTarget(targetPassword);
                passwordToSet = false;
            }
        }


        /// <summary>
        /// Half connected means the socket is open but the dialog has not started yet. A pending
        /// error leads to recovery; otherwise the dialog is started here.
        /// </summary>
        private void CommState_HalfConnected()
        {
            if (commError)
            {
                Form1.OPCLog.Debug("IsaComIxdThread: IP:" + hostName + " R:" + resourceNumber + ", State : " + currentCommState + ", Event : commError");

                if (myCmgThread.RedundancyEnabled &&
                    !myCmgThread.ForcedConnectionMode)
                {
                    // [Redundancy] Force to start the toggle IP address procedure at the link requested by the CMG
                    if (myCmgThread.LinkIndexToUse != linkIndexCurrent)
                    {
                        linkIndexToUse = myCmgThread.LinkIndexToUse;
                        connectToIp = false;
                    }
                    // [Redundancy] Slow-down the reconnection on failure/crash
                    currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW;
                }
                else
                {
                    // Unprotect the reconnection (means no need to change the IP address)
                    currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                }

                commError = false;
            }
            else
            {
                // If connection was successful, we can start dialog and get file
                if (ConnectToLogicalModule())
                {
                    // Set the password at this state
                    // Could not do it before because of the Response bit
                    // would have disturbed the dialog
                    if (passwordToSet)
                    {
                        EnterPasswordToTarget(targetPassword);
                        passwordToSet = false;
                    }

                    // Queued requests are served only after this transition, because Run skips
                    // draining in HALF_CONNECTED.
                    currentCommState = IsaCommunicationState.IsaComState_CONNECTED;
                }
                else
                {
                    // A failed START DIALOG drops back to a timed retry on the same address.
                    currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                }
            }
        }


        /// <summary>
        /// Blocks for a full ConnectRetryTimeInterval, which can only end early through the stop
        /// event.
        /// </summary>
        private void CommState_RetryConnection()
        {
            // Wait for 'ConnectRetry.TimeInterval' before returning to 'NOT_CONNECTED'
            opcRequestVarList.StopThreadEvent.WaitOne(ConnectRetryTimeInterval, false);
            // On stop, the state is left unchanged; the next pass sees StopThread and sets
            // STOPPED.
            if (opcRequestVarList.StopThread)
            {
                return;
            }

            // Return to 'NOT_CONNECTED'
            currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
        }


        /// <summary>
        /// A pending connect-to-IP request skips this attempt and goes to TOGGLE_IP_FAST, which
        /// switches the address and reconnects without a retry wait.
        /// </summary>
        private void CommState_NotConnected()
        {
            if (connectToIp)
            {
                Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", State : " + currentCommState + ", Event : connectToIp");

                currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_FAST;
                connectToIp = false;
                return;
            }

            // Any previous socket is closed before each attempt, and every attempt is counted.
            CloseConnection();
            connectTryCount++;

            if (ConnectToCommunicationChannel())
            {
                TcpClient IxlEthClient = (TcpClient)IxlClient;
                Form1.OPCLog.Info("IsaComIxdThread: CONNECTED to address, IP:" + hostName + ", Port:" + tcpPortNumber + ", Socket:" + IxlEthClient.Client.Handle);

                // A successful channel connect resets both counters, so the next failure starts a
                // fresh retry budget.
                linkTryCount = 0;
                connectTryCount = 0;
                currentCommState = IsaCommunicationState.IsaComState_HALF_CONNECTED;
            }
            else
            {
                Form1.OPCLog.Warn("IsaComIxdThread: COULD NOT CONNECT to address, IP:" + hostName + ", Port:" + tcpPortNumber);

                // n is the number of attempts left. Example with ConnectMaxRetries 3: failures 1,
                // 2 and 3 give n = 3, 2 and 1 and lead to RETRY_CONNECTION, while failure 4 gives
                // n = 0 and the retries are exhausted.
                int n = ConnectMaxRetries - connectTryCount + 1;
                if (n > 0)
                {
                    currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                    Form1.OPCLog.
                        Warn("IsaComIxdThread: Will try to connect again " + n + " times");
                }
                else
                {
                    // With redundancy enabled, each exhausted address counts as one link tried.
                    // After as many links as there are configured addresses, or at once in forced
                    // connection mode, the target is declared not alive; otherwise the next
                    // address is tried through a slow toggle.
                    if (myCmgThread.RedundancyEnabled)
                    {
                        linkTryCount++;
                        if (linkTryCount >= myCmgThread.ResInfo.IpAddresses.Count ||
                            myCmgThread.ForcedConnectionMode)
                        {
                            currentCommState = IsaCommunicationState.IsaComState_NO_TARGET_ALIVE;
                        }
                        else
                        {
                            currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW;
                        }
                    }
                    else
                    {
                        currentCommState = IsaCommunicationState.IsaComState_NO_TARGET_ALIVE;
                    }
                }
            }
        }


        /// <summary>
        /// Both counters are reset, so the next round starts with a full retry budget and a full
        /// pass over the links.
        /// </summary>
        private void CommState_NoTargetAlive()
        {
            Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", No target alive found");

            linkTryCount = 0;
            connectTryCount = 0;

            // Recovery from no target alive follows the same redundancy rule as a communication
            // error.
            if (myCmgThread.RedundancyEnabled &&
                !myCmgThread.ForcedConnectionMode)
            {
                // [Redundancy] Slow-down the reconnection on failure/crash
                currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW;
            }
            else
            {
                // Unprotect the reconnection (means no need to change the IP address)
                currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
            }
        }


        /// <summary>
        /// Switches the address, then waits a retry interval before connecting.
        /// </summary>
        private void CommState_ToggleIpSlow()
        {
            Form1.OPCLog.Warn("IsaComIxdThread: IP:" + hostName + ", Will try to change IP address");

            ToggleIpAddress();
            currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
        }


        /// <summary>
        /// Switches the address and connects on the next pass without waiting.
        /// </summary>
        private void CommState_ToggleIpFast()
        {
            Form1.OPCLog.Warn("IsaComIxdThread: IP:" + hostName + ", Will try to change IP address");

            ToggleIpAddress();
            currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
        }
        #endregion

        #region CMG callback methods
        /// <summary>
        /// CMG connect
        /// </summary>
        /// <param name="theIpAddress"></param>
        private void ConnectToIpEvent(string theIpAddress)
        {
            // Runs on the configuration thread. Requests that arrive while ToggleIpAddress is
            // running are dropped.
            if (changingIpAddress)
            {
                Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP: " + hostName + " R:" + resourceNumber + " CMG Connect Event : Connect to : " + theIpAddress + ", ignored because already changing the address");
                return;
            }

            // The address is looked up in the configured list, and its position becomes
            // linkIndexToUse. Example: with the list [A, B], hostName A and an event for B, index
            // 1 is stored and connectToIp is set. An address not in the list is only logged.
            if (hostName != theIpAddress)
            {
                int index = 0;
                foreach (string ipAddress in myCmgThread.ResInfo.IpAddresses)
                {
                    if (ipAddress == theIpAddress)
                    {
                        linkIndexToUse = (UInt16)index;
                        connectToIp = true;
                        Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP: " + hostName + " R:" + resourceNumber + " CMG Connect Event : Connect to : " + theIpAddress + ", will change connection");
                        return;
                    }
                    index++;
                }
                Form1.OPCLog.Error("IsaComIxdThread: IP: " + hostName + " R:" + resourceNumber + " CMG Connect Event : Connect to : " + theIpAddress + ", could not find this IP address in the list");
            }
            else
            {
                Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: IP: " + hostName + " R:" + resourceNumber + " CMG Connect Event : Connect to : " + theIpAddress + ", ignored");
            }
        }


        /// <summary>
        /// CMG Reconnect
        /// </summary>
        /// <param name="theNewResInfoList"></param>
        private void ReconnectLinkEvent(IEnumerable<ResourceDescriptor> theNewResInfoList)
        {
            // Only sets the flag; the list passed in is not read here. The state machine later
            // restarts from ResInfo.IpAddresses[0], which is the address this log line names.
            this.reconnect = true;
            Form1.OPCLog.Warn("IsaComIxdThread: IP:" + hostName + ", Reconnection will occur to IP:" + myCmgThread.ResInfo.IpAddresses[0]);
        }
        #endregion

        #region ETPC messages
        /// <summary>
        /// Sends the password to the target.
        /// </summary>
        /// <param name="thePassword"></param>
        /// <returns></returns>
        private bool EnterPasswordToTarget(string thePassword)
        {
            // Returns true when the password is accepted and also when the target rejects the
            // request as invalid (no password support); any other refusal returns false.
            EtcpPasswordCheck myTxCheck = new EtcpPasswordCheck();
            bool retVal = myTxCheck.SendPasswordCheck(MyNetStream, netRd, thePassword, notificationID);

            if (retVal)
            {
                Form1.OPCLog.Info("IsaComIxdThread: IP:" + hostName + ", Set Password OK");
                return true;
            }
            else
            {
                if (myTxCheck.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                {
                    Form1.OPCLog.Warn("IsaComIxdThread: IP:" + hostName + ", Target does not support Password");
                    return true;
                }
                else
                {
                    Form1.OPCLog.Warn("IsaComIxdThread: IP:" + hostName + ", CHECK PASSWORD FAILURE: " + myTxCheck.RetCheck);
                    return false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Changes the IP address to the next in the list.
        /// </summary>
        private void ToggleIpAddress()
        {
            // The flag makes ConnectToIpEvent ignore new requests while hostName and the link
            // indexes are being changed.
            changingIpAddress = true;

            UInt16 resNumberOfIp = (UInt16)myCmgThread.ResInfo.IpAddresses.Count;

            // With two or more addresses, a requested link different from the current one is taken
            // directly; otherwise the index advances in a circle. Example with 3 addresses,
            // current 2 and requested 2: (2 + 1) % 3 = 0, and both indexes become 0. With one
            // address, hostName stays unchanged.
            if (resNumberOfIp > 1)
            {
                // Force toggle to a specific link in redundancy mode
                if (linkIndexToUse != linkIndexCurrent)
                {
                    linkIndexCurrent = linkIndexToUse;
                }
                else
                {
                    linkIndexCurrent++;
                    linkIndexCurrent %= resNumberOfIp;
                    linkIndexToUse = linkIndexCurrent;
                }

                hostName = myCmgThread.ResInfo.IpAddresses[linkIndexCurrent];
            }
            else
            {
                Form1.OPCLog.Warn("IsaComIxdThread: IP:" + hostName + ", cannot change IP address, only one available");
            }

            changingIpAddress = false;
        }

        protected override void CloseConnection()
        {
            // The null check lets this run several times per lifetime, from NOT_CONNECTED and from
            // Run's finally, without closing the reader twice.
            base.CloseConnection();

            if (netRd != null)
            {
                netRd.Close();
                netRd = null;
            }
        }

        #region DownloadNetworktable

        /// <summary>
        /// Executes a request on the target (network conf download, restricted access)
        /// </summary>
        /// <param name="theRequest"></param>
        private void ExecuteIsaRequest(IsaRequest theRequest)
        {
            // Every write that reaches this method is counted as received; the answered count is
            // incremented at the end.
            if (theRequest.TransactionType == EnumTransactionType.WRITE)
            {
                writeRequestCounter++;
            }

            // When connected, only the three request types below are acted on here. Any other
            // request is completed and removed further down with the Value and Result it already
            // carries.
            if (this.currentCommState == IsaCommunicationState.IsaComState_CONNECTED)
            {
                if (theRequest.IsaTransactionType == EtcpRequestCode.IsaDownloadNetworkConf)
                {
                    // The __DownloadNetworkConf_, file for redundancy mode
                    if (DownloadNetworkTable(theRequest))
                    {
                        // A successful download answers with GOOD quality and a null value; a
                        // failure keeps the request data with BAD quality and E_OPC_BADTYPE.
                        theRequest.Value = new ValueQT(null, EnumQuality.GOOD, DateTime.UtcNow);
                        Form1.OPCLog.Info("IsaComIxdThread: DownloadNetRouting table successfully, hostName:" + hostName);
                        theRequest.Result = ResultCode.S_OK;
                    }
                    else
                    {
                        theRequest.Value = new ValueQT(((ValueData)theRequest.Value).Data, EnumQuality.BAD, DateTime.UtcNow);
                        theRequest.Result = EnumResultCode.E_OPC_BADTYPE;
                    }
                }
                else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetRestrictedAccess)
                {
                    // The request's value data holds the identification name sent with the
                    // restricted-access request.
                    identificationName = (string)((ValueData)theRequest.Value).Data;
                    GetIxlRestrictedAccess restAccessGetter = new GetIxlRestrictedAccess(identificationName);

                    // With TargetType 0, the request is answered GOOD without sending anything to
                    // the target.
                    if (myCmgThread.TargetType == 0)
                    {
                        theRequest.Value = new ValueQT(null, EnumQuality.GOOD, DateTime.UtcNow);
                        Form1.OPCLog.Info("IsaComIxdThread: IP:" + hostName + ", Simulation - No Restricted Access Release");
                        theRequest.Result = ResultCode.S_OK;
                    }
                    else
                    {
                        if (restAccessGetter.SendGetIxlRestAccess(MyNetStream, netRd, notificationID))
                        {
                            theRequest.Value = new ValueQT(null, EnumQuality.GOOD, DateTime.UtcNow);
                            Form1.OPCLog.Info("IsaComIxdThread: IP:" + hostName + ", Got Restricted Access successfully for User: " + identificationName);
                            theRequest.Result = ResultCode.S_OK;
                            // Marks access as held manually, so Run stops releasing it
                            // automatically after each request until an IsaReleaseRestrictedAccess
                            // succeeds.
                            isRestAccessOwnedManual = true;
                        }
                        else if (restAccessGetter.RetCheck == IsaReturnedCheck.ISA_RC_RESTRICTED_ACCESS_DENIED)
                        {
                            // A denial only sets E_ACCESSDENIED and leaves the request value
                            // untouched; other failures set BAD quality and E_NOCOMM.
                            Form1.OPCLog.Info("IsaComIxdThread: IP:" + hostName + ", GET RESTRICTED ACCESS ERROR: " + restAccessGetter.RetCheck);
                            theRequest.Result = EnumResultCode.E_ACCESSDENIED;
                        }
                        else
                        {
                            theRequest.Value = new ValueQT(((ValueData)theRequest.Value).Data, EnumQuality.BAD, DateTime.UtcNow);
                            Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", GET RESTRICTED ACCESS ERROR: " + restAccessGetter.RetCheck);
                            theRequest.Result = EnumResultCode.E_NOCOMM;
                        }
                    }
                }
                else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaReleaseRestrictedAccess)
                {
                    ReleaseIxlRestrictedAccess releaseIxlRest = new ReleaseIxlRestrictedAccess();

                    // With TargetType 0, the release is answered GOOD without sending anything to
                    // the target.
                    if (myCmgThread.TargetType == 0)
                    {
                        theRequest.Value = new ValueQT(null, EnumQuality.GOOD, DateTime.UtcNow);
                        Form1.OPCLog.Info("IsaComIxdThread: IP:" + hostName + ", Simulation - No Restricted Access Release");
                        theRequest.Result = ResultCode.S_OK;
                    }
                    else
                    {
                        if (releaseIxlRest.SendReleaseIxlRestAccess(MyNetStream, netRd, notificationID))
                        {
                            theRequest.Value = new ValueQT(null, EnumQuality.GOOD, DateTime.UtcNow);
                            Form1.OPCLog.Info("IsaComIxdThread: IP:" + hostName + ", Released Restricted Access successfully");
                            theRequest.Result = ResultCode.S_OK;
                            // Clears the manual flag, so Run's automatic release after each
                            // request applies again.
                            isRestAccessOwnedManual = false;
                        }
                        else if (releaseIxlRest.RetCheck == IsaReturnedCheck.ISA_RC_RESTRICTED_ACCESS_DENIED)
                        {
                            Form1.OPCLog.Info("IsaComIxdThread: IP:" + hostName + ", RELEASE RESTRICTED ACCESS ERROR: " + releaseIxlRest.RetCheck);
                            theRequest.Result = EnumResultCode.E_ACCESSDENIED;
                        }
                        else
                        {
                            theRequest.Value = new ValueQT(((ValueData)theRequest.Value).Data, EnumQuality.BAD, DateTime.UtcNow);
                            Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", RELEASE RESTRICTED ACCESS ERROR: " + releaseIxlRest.RetCheck);
                            theRequest.Result = EnumResultCode.E_NOCOMM;
                        }
                    }

                }
            }
            else if (currentCommState != IsaCommunicationState.IsaComState_STOPPED)
            {
                //Specification change. If the target is disconnected send the good value
                //and set quality to BAD
                ReadWriteRequest untypedReq;
                // Outside CONNECTED and STOPPED, the request is answered BAD_OUT_OF_SERVICE with a
                // type taken from its element, while its result is S_OK.
                if (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).isBitField)
                {
                    untypedReq = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).ElementOriginalType);
                }
                else
                {
                    untypedReq = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarIXLSimpleType);
                }
                untypedReq.Quality = EnumQuality.BAD_OUT_OF_SERVICE;   // Out of service
                GiveAnAnswerToOpcServer(theRequest, untypedReq);
                theRequest.Result = ResultCode.S_OK;
            }

            // Remove the request (from the front of the list) that has been sent.
            // Note that we need to lock the queue to use opcRequestVarList.RemoveAt(0);
            opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
            // Completes and then dequeues the head entry. Callers must pass opcRequestVarList[0],
            // as Run does, or the wrong entry would be removed.
            theRequest.Complete();
            opcRequestVarList.RemoveAt(0);

            if (theRequest.TransactionType == EnumTransactionType.WRITE)
            {
                writeAnswerCounter++;
            }
        }

        #region CmgEvent
        private void PasswordSetEvent(string thePassword)
        {
            // Stores the new password and marks the target as protected; CONNECTED or
            // HALF_CONNECTED sends it on a later pass.
            this.passwordToSet = true;
            this.targetIsPasswordProtected = true;
            this.targetPassword = thePassword;
        }
        #endregion

        /// <summary>
        /// Download **_Networkconf.xtc for the Network redundancy feature
        /// </summary>
        /// <param name="theRequest"></param>
        /// <returns></returns>
        protected virtual bool DownloadNetworkTable(IsaRequest theRequest)
        {
            // Sends ABORT, PREPARE with the file size, the file in packets, then LINK, all on the
            // current connection. Any step failing makes the method return false, except ABORT,
            // whose failure is only logged.
            if (!Form1.opcRedistributableInstalled)
            {
                Form1.OPCLog.Error("IsaComIxdThread: IP:" + hostName + ", Cannot Download NetRouting, OPC Foundation redistributable not installed");
                return false;
            }

            //First of all 
            EtcpDownloadAbort myTxAbort = new EtcpDownloadAbort();
            if (!myTxAbort.SendDownloadAbort(MyNetStream, netRd, notificationID))
            {
                Form1.OPCLog.Error("IsaComIxdThread: " + "DownloadNetRouting : DOWNLOAD ABORT ERROR: " + myTxAbort.RetCheck);
            }
            else
                Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: DownloadNetRouting ABORT sent, hostName:" + hostName);

            // The path is the request's string data with NUL characters removed, then a backslash,
            // ConfigName and "_NetworkConf.xtc". Example: "D\0" with ConfigName "P1" gives
            // "D\P1_NetworkConf.xtc".
            string filToOpen = (string)((ValueData)theRequest.Value).Data;
            if (filToOpen.Contains("\0"))
                filToOpen = filToOpen.Replace("\0", "");

            filToOpen += "\\";
            string fileName = ConfigName;
            fileName += "_NetworkConf.xtc";
            filToOpen += fileName;

            FileInfo f = new FileInfo(filToOpen);

            bool myDownloadNetworkFileOk = false;
            EtcpDownloadPrepare myTxPrep = new EtcpDownloadPrepare();
            // A missing file means PREPARE is never sent and the method returns false.
            if (f.Exists)
            {
                if (!myTxPrep.SendDownloadPrepare(MyNetStream, netRd, (uint)f.Length, notificationID))
                {
                    Form1.OPCLog.Error("IsaComIxdThread: " + "DownloadNetRouting : DOWNLOAD PREPARE ERROR: " + myTxPrep.RetCheck);
                }
                else
                {
                    myDownloadNetworkFileOk = true;
                    Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: DownloadNetRouting PREPARE sent, hostName:" + hostName);
                }
            }
            else
            {
                Form1.OPCLog.Error("IsaComIxdThread: DOWNLOAD ROUTING TABLE ERROR, net file not found:" + filToOpen);
            }


            bool retVal = false;
            if (myDownloadNetworkFileOk)
            {
                bool transmitError = false;
                uint identifier = 0;
                uint size = (uint)f.Length;
                uint totalLength = size;
                uint currLength = size;
                uint packetLength;

                // The whole file is read into memory; the ArrayList copy is then sliced into
                // packets by byte offset.
                byte[] fileContent = new byte[f.Length];
                BinaryReader br = new BinaryReader(f.OpenRead());
                br.Read(fileContent, 0, (int)f.Length);
                ArrayList arrayList = new ArrayList(fileContent);
                byte[] packet;
                EtcpDownloadConfigPacket myTxPacket = new EtcpDownloadConfigPacket();

                // Special variables for the download progress indicator
                if (myCmgThread.UserParams.DownloadProgressByFile)
                {
                    // The file name and a zero percentage are shown before the first packet only
                    // when progress is reported per file.
                    myCmgThread.CurrentDownloadedProjectFileName = fileName;
                    myCmgThread.CurrentDownloadedProjectFilePercent = 0.0F;
                }

                // Three headers have to be removed from the size
                uint spaceAvailable = clientToServerMaxSize - 12;
                // Also remove network header size
                spaceAvailable -= GetNetworkHeaderSize();
                // Also remove the network footer size
                //NetCRC16 byte customization support
                spaceAvailable -= GetNetworkFooterSize();
                // Use only the minimum value between the requested packet size limit and
                // the maximum reception packet size of the PC
                uint configPacketSize = Math.Min(spaceAvailable, myTxPrep.MaxPacketSize);

                // The packet size is clientToServerMaxSize minus 12 and the network header and
                // footer sizes, capped by the MaxPacketSize from the PREPARE answer; identifier is
                // the byte offset of each packet. Example: a 1300-byte file with 512-byte packets
                // is sent as offsets 0, 512 and 1024, with lengths 512, 512 and 276.
                while (currLength > 0)
                {
                    packetLength = Math.Min(currLength, configPacketSize);
                    packet = new byte[packetLength];
                    arrayList.CopyTo((int)identifier, packet, 0, (int)packetLength);
                    if (myTxPacket.SendDownloadConfigPacket(MyNetStream, netRd, identifier, packet, notificationID) == false)
                    {
                        // A failed packet ends the loop at once by zeroing the remaining length
                        // and marks the transfer as failed.
                        currLength = 0;
                        transmitError = true;
                        Form1.OPCLog.Error("IsaComIxdThread: " + "DownloadNetRouting : DOWNLOAD CONFIG PACKET ERROR: " + myTxPacket.RetCheck);
                    }
                    else
                    {
                        currLength = currLength - packetLength;
                        identifier = identifier + packetLength;

                        Log.InfoFine(Form1.OPCLog, "IsaComIxdThread: DownloadNetRouting PACKET sent, hostName:" + hostName);

                        // Refresh the progress indicator
                        myCmgThread.CurrentDownloadedProjectFileName = myCmgThread.GetProgressText(fileName, identifier, totalLength);
                        myCmgThread.CurrentDownloadedProjectFilePercent = myCmgThread.GetProgressPercent(identifier, totalLength);
                    }
                }

                retVal = !transmitError;
                // The file reader is closed after the loop whether or not the transfer failed.
                br.Close();
            }

            bool theRetVal = false;
            if (retVal)
            {
                EtcpDownloadLink myTxLink = new EtcpDownloadLink();

                // LINK completes the download. A bad resource number answer is logged as a target
                // name mismatch; any other error is logged with its code.
                if (!myTxLink.SendDownloadLink(MyNetStream, netRd, notificationID))
                {
                    if (myTxLink.RetCheck == IsaReturnedCheck.ISA_RC_SRV_BADRESNUM)
                    {
                        //Priority issue in target side.
                        Form1.OPCLog.Error("IsaComIxdThread: " + "DownloadNetRouting : Project target name: " + myCmgThread.TargetName + " not the same as the target one");
                    }
                    else
                    {
                        Form1.OPCLog.Error("IsaComIxdThread: " + "DownloadNetRouting : LINK DOWNLOAD ERROR: " + myTxLink.RetCheck);
                    }
                }
                else
                {
                    theRetVal = true;
                }
            }

            // True only when PREPARE, every packet and LINK all succeeded.
            return theRetVal;
        }
        #endregion
    }
}
