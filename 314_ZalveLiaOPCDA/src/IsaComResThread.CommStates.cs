/*
 * Runs the per-resource communication state machine for the OPC DA server. Each CommState_ method
 * handles one value of currentCommState, reads the flags commError, reconnect, resStateChange,
 * connectToIp, passwordToSet and enterResStateMonitor, and picks the next state. The event methods
 * lower in the file only set those fields and wait handles. The state methods clear each flag once
 * they act on it, so a request takes effect at the next state step. Connection setup goes from
 * NOT_CONNECTED to HALF_CONNECTED and then to running or not-running, with retry and
 * address-toggle states on failure. Periodic work polls the resource state and CRC, and copies the
 * target's paged lock list into the lock cache and the read answer cache.
 */
using ZalveLia.Opc.Api;
using Softing.OPCToolbox;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace ZalveLia.OPC.DA
{
    internal abstract partial class IsaComResThread : IsaComThread
    {
        // -----------------------------------------------------------------
        protected virtual bool SendStartDialogAsynchronous(NetworkStream theNetStream,
                                            BinaryReader netRd,
                                            ushort resNum,
                                            uint DlgVer)
        // -----------------------------------------------------------------
        {
            EtcpCommonHeader myOutgoingHeader = null;
            EtcpCommonHeader tmpHeader = null;
            EtcpGenericAnswerBody answerBody = null;
            EtcpStartDialogBody etcpbody = null;
            BinaryWriter outgoingBW = null;
            MemoryStream outgoingMS = null;
            bool startDialogOk = true;

            // A null stream fails at once with BadParameter, before the status fields are reset
            // and before anything is sent.
            if (theNetStream == null)
            {
                errNo = 0;
                lastIxlRcError = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_RQFAILED;
                etcpStatus = EtcpError.Etcp_Err_BadParameter;
                return false;
            }

            // All three status fields are reset to success first, so after the call they describe
            // only this exchange. The answer checks below then overwrite them one after another.
            errNo = 0;
            lastIxlRcError = ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_SUCCESSFUL;
            etcpStatus = EtcpError.Etcp_Err_OK;

            try
            {
                outgoingMS = new MemoryStream();
                outgoingBW = new BinaryWriter(outgoingMS);

                // Two header objects are used: myOutgoingHeader is sent, and tmpHeader is reused
                // on every loop pass to receive whatever header the target sends back.
                myOutgoingHeader = new EtcpCommonHeader(7, 18, notificationID);
                tmpHeader = new EtcpCommonHeader(0, 0, notificationID);
                answerBody = new EtcpGenericAnswerBody();
                etcpbody = new EtcpStartDialogBody(resNum,
                                                    (ushort)1,  // Stop dialog at the end
                                                    DlgVer); // Protocol version

                // Header and body are serialised into one memory buffer and sent with a single
                // Write, so they reach the stream together.
                myOutgoingHeader.BuildHeaderForNet(outgoingBW);
                etcpbody.BuildBodyForNet(outgoingBW);
                IxlClient.GetIsaNetworkStream().Write(outgoingMS.ToArray(), 0, (int)outgoingMS.Length);

                // Wait for first command from the PLC
                byte[] outbuffer = new byte[GetNetworkHeaderSize()];
                // WaitAny returns index 0 for the stop event and 1 for ConnectLogicalEvent. Either
                // one, or the timeout, ends the wait for the pending BeginRead.
                ManualResetEvent[] stopEvents = new ManualResetEvent[2];
                stopEvents[0] = opcRequestVarList.StopThreadEvent;
                stopEvents[1] = ConnectLogicalEvent;
                bool headerReady = false;
                while (!headerReady)
                {
                    // The event is reset before each BeginRead so that a signal left over from an
                    // earlier pass cannot end this wait early.
                    ConnectLogicalEvent.Reset();

                    IAsyncResult _asyncResult = theNetStream.BeginRead(outbuffer, 0, outbuffer.Length, new AsyncCallback(myResourceConnectHandler), null);
                    int eventSig = WaitHandle.WaitAny(stopEvents, ConnectNoResponseTimeOut, false);
                    // The stop flag is checked before the timeout and before any data is read, so
                    // a stop request wins even if the header has also arrived.
                    if (opcRequestVarList.StopThread == true)
                    {
                        Form1.OPCLog.Info("SendStartDialogAsynchronous: R:" + resNum + ", Thread stopped");
                        return false; // Exit even if start dialog answer not received
                    }
                    if (eventSig == 258) // WaitTimeout
                    {
                        Form1.OPCLog.Info("SendStartDialogAsynchronous: R:" + resNum + ", Time-Out");
                        return false; // Exit even if start dialog answer not received
                    }
                    // EndRead completes the asynchronous read started above before the buffer is
                    // parsed as a header.
                    theNetStream.EndRead(_asyncResult);
                    MemoryStream outgoingMemS = new MemoryStream(outbuffer);
                    BinaryReader outgoingBinR = new BinaryReader(outgoingMemS);

                    // The header comes from the buffer just filled. A header that is not ready
                    // loops back to another BeginRead.
                    headerReady = IxlClient.GetIsaNetworkStream().ReadHeaderFromMem(outgoingBinR, tmpHeader);
                    // A skipped header with code 137 has a body on the stream. MessageLength minus
                    // the 8-byte header is drained from netRd so that the next read starts on a
                    // message boundary. For example, MessageLength 20 discards 12 bytes.
                    if (!headerReady && tmpHeader.CommandCode == 137)
                    {
                        // Discard the correct amount of data
                        for (uint discardCount = tmpHeader.MessageLength - 8u; discardCount > 0; discardCount--)
                        {
                            netRd.ReadByte();
                        }
                    }
                }

                // The body is read only after the header loop ends, from netRd. Its layout depends
                // on the command code: 199 carries the error numbers that are copied into the
                // status fields.
                if (tmpHeader.CommandCode == 199)
                {
                    // The PLC has closed - this may happen if this resource is not running at protocol level
                    EtcpGenericAnswerBody closeError = new EtcpGenericAnswerBody();

                    closeError.ReadBodyFromNet(netRd);

                    errNo = closeError.ErrNo;
                    lastIxlRcError = closeError.Rc_Trc;
                    etcpStatus = EtcpError.Etcp_Err_RxGenericError;

                    startDialogOk = false;
                }
                else
                {
                    // A wrong answer code marks failure, but the body is still read so that the
                    // stream stays aligned with the message.
                    if (tmpHeader.CommandCode != 135)
                    {
                        etcpStatus = EtcpError.Etcp_Err_RxBadIxlAnswerCode;
                        startDialogOk = false;
                    }

                    answerBody.ReadBodyFromNet(netRd);

                    // The checks are not exclusive, so the last one that fails sets etcpStatus.
                    // For example, ErrNo 5 together with a failed Rc_Trc ends as
                    // Etcp_Err_RxBadRetCheck.
                    if (answerBody.ErrNo != 0)
                    {
                        etcpStatus = EtcpError.Etcp_Err_RxGenericError;
                        startDialogOk = false;
                    }
                    if (answerBody.Rc_Trc != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
                    {
                        etcpStatus = EtcpError.Etcp_Err_RxBadRetCheck;
                        startDialogOk = false;
                    }
                }

                return startDialogOk;
            }
            catch (System.IO.IOException ex)
            {
                Form1.OPCLog.Error("SendStartDialogAsynchronous: R:" + resNum + " Timeout Exception ", ex);
                return false;
            }
            catch (Exception ex)
            {
                Form1.OPCLog.Error("SendStartDialogAsynchronous: R:" + resNum + " Exception ", ex);
                OpcCrashDump.CreateMiniDump(ToString());
                return false;
            }
            finally
            {
                // Clean-up
                if (outgoingMS != null) outgoingMS.Close();
                // Both the buffer and the writer are closed on every exit path, including the
                // early returns inside the wait loop.
                if (outgoingBW != null) outgoingBW.Close();
            }
        }

        // -------------------------
        public void DisplayMessageBox()
        // -------------------------
        {
            // MessageBox.Show blocks until the user closes the dialog. This method is started on
            // its own thread by the CRC checks, so the state machine keeps running meanwhile.
            MessageBox.Show("Resource " + resourceNumber + " has changed." + "\n\nIn order to reflect these changes when browsing variables," +
                                               " you need to close the OPC client, then wait 10 seconds before restarting it.");
            // Clearing the flag only after the dialog closes stops a second dialog from opening
            // while one is still shown.
            isMsgBoxDisplayed = false;
        }

        // ----------------------------------------------------------------------
        protected override void ReadHeaderFromNet(IConnectionProvider connection,
                                                BinaryReader br,
                                                IHeaderSerialization rxHeader)
        // ----------------------------------------------------------------------
        {
            // Headers are read in a loop until one is reported ready. Headers that are not ready
            // are only logged, then the next header is read.
            EtcpCommonHeader tmpHeader = (EtcpCommonHeader)rxHeader;
            bool headerReady = false;

            while (!headerReady)
            {
                headerReady = myRxHeader.ReadHeaderFromNet(netRd);
                if (!headerReady)
                {
                    // Code 10 with MessageLength 8 has no body beyond the 8-byte header, and is
                    // logged at debug level as a ping. Any other code is logged with its body
                    // size, MessageLength minus 8.
                    if ((tmpHeader.CommandCode == 10) &&
                        (tmpHeader.MessageLength == 8u))
                    {
                        Form1.OPCLog.Debug("IsaComResThread: R:" + resourceNumber + ", PING message received");
                    }
                    else
                    {
                        Log.InfoFine(Form1.OPCLog, "IsaComResThread: R:" + resourceNumber + ", UNSOLICITED message received : code=" + tmpHeader.CommandCode.ToString("X") +
                                 ", body size=" + (tmpHeader.MessageLength - 8u));
                    }
                }
            }
        }

        // -------------------------------
        private void CommState_NotConnected()
        // -------------------------------
        {
            Form1.OPCLog.Debug("CommState_NotConnected: *** Starting WAIT in state : " + currentCommState);
            // Waits up to 15 seconds for a wake-up event. The timeout case and the signalled case
            // are handled alike below.
            WaitHandle.WaitAny(myWakeupEventsWhileKilled, 15000, false);
            if (opcRequestVarList.Count == 0 && opcReadRequestVarList.Count == 0)
            {
                Form1.OPCLog.Debug("CommState_NotConnected: *** Exiting WAIT in state : " + currentCommState + ", NO request pending");
            }
            else if (opcRequestVarList.Count == 0 && opcReadRequestVarList.Count != 0)
            {
                Form1.OPCLog.Debug("CommState_NotConnected: *** Exiting WAIT in state : " + currentCommState + ", Request READ pending");
            }
            else
            {
                Form1.OPCLog.Debug("CommState_NotConnected: *** Exiting WAIT in state : " + currentCommState + ", Request pending");
            }
            // Both NotEmptyEvents are cleared here, and requestPending is taken from the list
            // counts instead, so items queued earlier still count even though their signal is
            // consumed.
            opcRequestVarList.NotEmptyEvent.Reset();
            opcReadRequestVarList.NotEmptyEvent.Reset();
            bool requestPending = opcReadRequestVarList.Count != 0 || opcRequestVarList.Count != 0;

            // A pending connect-to-IP request takes precedence over a new connection attempt and
            // moves straight to toggling the address.
            if (connectToIp == true)
            {
                Form1.OPCLog.Debug("CommState_NotConnected: IP:" + hostName + " R:" + resourceNumber + ", State : " + currentCommState + ", Event : connectToIp");

                currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_FAST;
                connectToIp = false;
            }
            else
            {
                if (requestPending)
                {
                    // Any previous connection is closed before each attempt, and the attempt
                    // counter is raised before the result is known.
                    CloseConnection();
                    connectTryCount++;

                    if (ConnectToCommunicationChannel()) // Establish the tcp connection
                    {
                        TcpClient myClient = (TcpClient)IxlClient;
                        Form1.OPCLog.Info("CommState_NotConnected: CONNECTED to address, IP:" + hostName + ", R:" + resourceNumber + ", Port:" + tcpPortNumber + ", Socket:" + myClient.Client.Handle);

                        // Both counters restart after a successful TCP connect, so a later failure
                        // gets the full retry budget on every address.
                        linkTryCount = 0;
                        connectTryCount = 0;

                        currentCommState = IsaCommunicationState.IsaComState_HALF_CONNECTED;
                    }
                    else // Connection failed
                    {
                        Form1.OPCLog.Warn("CommState_NotConnected: COULD NOT CONNECT to address, IP:" + hostName + ", R:" + resourceNumber + ", Port:" + tcpPortNumber);

                        // With ConnectMaxRetries 3, failed tries 1, 2 and 3 leave 3, 2 and 1
                        // retries, and the fourth failure leaves 0. That gives four attempts
                        // before moving to redundancy handling.
                        int remainingRetries = ConnectMaxRetries - connectTryCount + 1;
                        if (remainingRetries > 0)	// Can we retry on the same server?
                        {
                            currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                            Form1.OPCLog.Warn("CommState_NotConnected: Will try to connect again " + remainingRetries + " times");
                        }
                        else
                        {
                            // With redundancy, each exhausted address raises linkTryCount. Once
                            // every address in the list has been tried, or the connection is
                            // forced, currentCommState is left as it is and only a warning is
                            // logged.
                            if (myCmgThread.RedundancyEnabled)
                            {
                                linkTryCount++;
                                if ((linkTryCount >= myCmgThread.ResInfo.IpAddresses.Count) || (myCmgThread.ForcedConnectionMode == true))
                                {
                                    Form1.OPCLog.Warn("CommState_NotConnected: IP:" + hostName + " R:" + resourceNumber + ", No target alive found");
                                }
                                else
                                {
                                    currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_FAST;
                                }
                            }
                            else
                            {
                                Form1.OPCLog.Warn("CommState_NotConnected: IP:" + hostName + " R:" + resourceNumber + ", No target alive found");
                            }
                        }
                    }
                }
            }
        }

        // ------------------------------
        private void CommState_HalfConnected()
        // ------------------------------
        {
            // commError is checked first. With redundancy active and no forced connection, it
            // adopts the CMG thread's link index if that differs, and cancels any pending
            // connect-to-IP because the index is already chosen.
            if (commError == true)
            {
                Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", State : " + currentCommState + ", Event : commError");
                if ((myCmgThread.RedundancyEnabled == true) && (myCmgThread.ForcedConnectionMode == false))
                {
                    if (myCmgThread.LinkIndexToUse != linkIndexCurrent)
                    {
                        linkIndexToUse = myCmgThread.LinkIndexToUse;
                        connectToIp = false;
                    }
                    // This state moves to the slow toggle, while the same error in the connected
                    // state uses the fast toggle.
                    currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW;
                }
                else
                {
                    currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                }
                commError = false;
            }
            else if (ConnectToLogicalModule() == true)
            {
                // A password set before the logical connection is sent here. GetTargetInformation
                // runs only on the first successful grant, because targetAccessGranted then stays
                // true.
                if (passwordToSet == true)
                {
                    if ((EnterPasswordToTarget(targetPassword) == true) && (targetAccessGranted == false))
                    {
                        targetAccessGranted = true;
                        GetTargetInformation();
                    }
                    passwordToSet = false;
                }
                if (currentResState == IsaResourceState.IsaResStateStarted)
                {
                    currentCommState = IsaCommunicationState.IsaComState_RES_RUNNING;
                }
                else
                {
                    currentCommState = IsaCommunicationState.IsaComState_RES_NOT_RUNNING;
                }
                // The next state already reflects currentResState, so a pending resStateChange is
                // cleared instead of being handled a second time in the connected state.
                resStateChange = false;
            }
            else // Connection failed
            {
                currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", No target alive found");
            }
        }

        // --------------------------
        private void CommState_Connected()
        // --------------------------
        {
            // Only the first raised flag in this if/else chain is handled per call: commError,
            // then reconnect, resStateChange, connectToIp, passwordToSet and enterResStateMonitor.
            // The others wait for later calls.
            if (commError == true)
            {
                Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", State : " + currentCommState + ", Event : commError");
                if ((myCmgThread.RedundancyEnabled == true) && (myCmgThread.ForcedConnectionMode == false))
                {
                    if (myCmgThread.LinkIndexToUse != linkIndexCurrent)
                    {
                        linkIndexToUse = myCmgThread.LinkIndexToUse;
                        connectToIp = false;
                    }
                    currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_FAST;
                }
                else
                {
                    currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                }
                commError = false;
            }
            else if (reconnect == true)
            {
                // The dialog is stopped whether or not it succeeds. The link indices and counters
                // are then reset so that the new connection starts from the first address in
                // myResInfo, which ReconnectLinkEvent may have just replaced.
                if (StopDialog(ConnectionProvider, netRd) == true)
                {
                    Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + ", Reconnection, STOP DIALOG sent successfully");
                }
                else
                {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + ", Reconnection, STOP DIALOG failure");
                }
                linkIndexToUse = 0;
                linkIndexCurrent = 0;
                linkTryCount = 0;
                connectTryCount = 0;

                // resourceNumber is also reloaded here, so a resource renumbered by
                // ReconnectLinkEvent is used from the next connection on.
                hostName = myResInfo.IpAddresses[linkIndexCurrent];
                resourceNumber = myResInfo.ResNumber;
                currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                reconnect = false;
            }
            else if (resStateChange == true)
            {
                Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", State : " + currentCommState + ", Event : resStateChange");
                if (currentResState == IsaResourceState.IsaResStateStarted)
                {
                    currentCommState = IsaCommunicationState.IsaComState_RES_RUNNING;
                }
                else
                {
                    currentCommState = IsaCommunicationState.IsaComState_RES_NOT_RUNNING;
                }
                resStateChange = false;
            }
            else if (connectToIp == true)
            {
                Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", State : " + currentCommState + ", Event : connectToIp");

                // The current dialog is stopped before the address toggle, whether or not the stop
                // message succeeds.
                if (StopDialog(ConnectionProvider, netRd) == true)
                {
                    Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", CMG IP address change, STOP DIALOG sent successfully");
                }
                else
                {
                    Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", CMG IP address change, STOP DIALOG failure");
                }
                currentCommState = IsaCommunicationState.IsaComState_TOGGLE_IP_FAST;
                connectToIp = false;
            }
            else if (passwordToSet == true)
            {
                Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", State : " + currentCommState + ", Event : passwordToSet");
                if ((EnterPasswordToTarget(targetPassword) == true) && (targetAccessGranted == false))
                {
                    targetAccessGranted = true;
                    GetTargetInformation();
                }
                passwordToSet = false;
            }
            else if (enterResStateMonitor == true)
            {
                Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", State : " + currentCommState + ", Event : enterResStateMonitor");
                currentCommState = IsaCommunicationState.IsaComState_RES_STATE_MONITOR;
                enterResStateMonitor = false;
            }

            // A NotEmptyEvent left signalled while the read list is empty is cleared before the
            // wait below.
            if (opcReadRequestVarList.Count == 0 && opcReadRequestVarList.NotEmptyEvent.WaitOne(0, false)) // this handle must be reset !
            {
                opcReadRequestVarList.NotEmptyEvent.Reset();
            }
            // The thread sleeps up to 15 seconds only when both request lists are empty. With work
            // queued, it returns at once for the next step.
            if (opcRequestVarList.Count == 0 && opcReadRequestVarList.Count == 0)
            {
                WaitHandle.WaitAny(myWakeupEvents, 15000, false);
            }
            // Both events are cleared after every step. A pending kill request signal is also
            // cleared, so the same signal is not seen on the next call.
            opcRequestVarList.NotEmptyEvent.Reset();
            opcReadRequestVarList.NotEmptyEvent.Reset();
            if (resKillRequestEvent.WaitOne(0, false) == true)
            {
                resKillRequestEvent.Reset();
            }
        }

        // --------------------------
        private void CommState_Monitor()
        // --------------------------
        {
            // Clean-up any received message from the OPC client
            DateTime startTime = System.DateTime.UtcNow;
            // Incoming messages are drained first. The check repeats every 100 ms until it returns
            // true or 2 seconds have passed since startTime, whichever comes first.
            bool headerReady = CheckForUnexpectedMessage(netRd);
            TimeSpan afterTimeSpan = DateTime.UtcNow - startTime;

            // Current implementation: try every .1 sec, up to 2 seconds
            while ((headerReady == false) && (afterTimeSpan.TotalMilliseconds < 2000))
            {
                Thread.Sleep(100);
                headerReady = CheckForUnexpectedMessage(netRd);
                afterTimeSpan = DateTime.UtcNow - startTime;
            }

            EtcpResourceGetState currentState = new EtcpResourceGetState();
            // If the state query fails, currentResState keeps its previous value, and that value
            // still decides the next state below.
            if (currentState.SendResourceGetState(MyNetStream, netRd, notificationID) == false)
            {
                Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ",  (source:RES_STATE_MONITOR) Get resource RUNNING STATE ERROR: " + currentState.RetCheck);
            }
            else
            {
                currentResState = currentState.ResourceState;
            }

            // lastResState exists only to log changes, so an unchanged state is not logged again
            // on every monitor pass.
            if (currentResState != lastResState)
            {
                Log.InfoFine(Form1.OPCLog, "IsaComResThread: R:" + resourceNumber + ", (source:RES_STATE_MONITOR) Resource State : " + currentResState);
                lastResState = currentResState;
            }

            if (currentResState == IsaResourceState.IsaResStateStarted)
            {
                EtcpResourceGetInfo newPlcCrcInfo = new EtcpResourceGetInfo();
                if (newPlcCrcInfo.SendResourceGetInfo(MyNetStream, netRd, resourceNumber, notificationID) == false)
                {
                    Form1.OPCLog.Error("IsaComResThread: R:" + resourceNumber + ", (source:RES_STATE_MONITOR) COULD NOT get resource info");
                }
                else
                {
                    // A matching CRC marks the target version as matched. Any difference stores
                    // the new CRC, so the dialog and error are raised once per change and the next
                    // pass compares against the new value.
                    if (newPlcCrcInfo.ResourceCrc == resCrc)
                    {
                        Form1.OPCLog.Debug("IsaComResThread: R:" + resourceNumber + " Unchanged Resource Module CRC = 0x" + newPlcCrcInfo.ModuleCrc.ToString("X"));
                        resourceCrcMismatch = false;
                        targetHasMatchedVersion = true;
                    }
                    else
                    {
                        // The dialog is suppressed by hideMessageBox and is never stacked:
                        // isMsgBoxDisplayed stays true until DisplayMessageBox returns.
                        if ((hideMessageBox == false) && (isMsgBoxDisplayed == false))
                        {
                            isMsgBoxDisplayed = true;
                            Thread dialogThread = new Thread(new ThreadStart(DisplayMessageBox));
                            dialogThread.Start();
                        }
                        // With management variables active, the CRC change is logged as
                        // information, otherwise as an error. The flags are updated the same way
                        // in both cases.
                        if (managementVariableActivate)
                        {
                            Form1.OPCLog.Info("IsaComResThread: R:" + resourceNumber + " (source:RES_STATE_MONITOR) Module CRC have changed for this resource");
                        }
                        else
                        {
                            Form1.OPCLog.Error("IsaComResThread: R:" + resourceNumber + " Module CRC have changed for this resource");
                        }
                        resourceCrcMismatch = true;
                        targetHasMatchedVersion = false;
                        resCrc = newPlcCrcInfo.ResourceCrc;
                    }
                }
            }

            // The monitor state always leaves after one pass, to running or not-running depending
            // on the resource state just read.
            if (currentResState == IsaResourceState.IsaResStateStarted)
            {
                currentCommState = IsaCommunicationState.IsaComState_RES_RUNNING;
            }
            else
            {
                currentCommState = IsaCommunicationState.IsaComState_RES_NOT_RUNNING;
            }
        }

        // --------------------------
        private void CommState_ResKilled()
        // --------------------------
        {
            // Unlike the other waits, a timeout here keeps the thread in the killed state. Any
            // signalled event resets resCreatedEvent and returns to NOT_CONNECTED.
            int eventSig = WaitHandle.WaitAny(myWakeupEventsWhileKilled, 15000, false);

            // Don't execute pending requests
            opcRequestVarList.NotEmptyEvent.Reset();
            opcReadRequestVarList.NotEmptyEvent.Reset();

            if (eventSig != WaitHandle.WaitTimeout)
            {
                resCreatedEvent.Reset();
                currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
            }
        }

        // -----------------------------
        private void CommState_RetryConnection()
        // -----------------------------
        {
            // Waits up to ConnectRetryTimeInterval milliseconds and then goes back to
            // NOT_CONNECTED, or goes back early if a wake-up comes after the interval has already
            // passed since lostConnectionTime.
            int eventSig = WaitHandle.WaitAny(myWakeupEvents, ConnectRetryTimeInterval, false);

            // Don't execute pending requests
            opcRequestVarList.NotEmptyEvent.Reset();
            opcReadRequestVarList.NotEmptyEvent.Reset();
            // For example, with an interval of 5000 ms and a wake-up after 1 s, a connection lost
            // 6 s ago goes to NOT_CONNECTED, while one lost 2 s ago stays in this state.
            TimeSpan messageDuration = (DateTime.UtcNow - lostConnectionTime);

            if ((eventSig == WaitHandle.WaitTimeout) || (messageDuration.TotalMilliseconds > ConnectRetryTimeInterval))
            {
                currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
            }
        }

        // ---------------------------
        protected override void CloseConnection()
        // ---------------------------
        {
            // The base connection is closed first, then the reader and the cached request objects.
            // Each is set to null so that a repeated call skips it.
            base.CloseConnection();

            if (netRd != null)
            {
                netRd.Close();
                netRd = null;
            }
            if (this._myWriteRequest != null)
            {
                this._myWriteRequest.Dispose();
                _myWriteRequest = null;
            }
            if (this._myReadRequest != null)
            {
                this._myReadRequest.Dispose();
                _myReadRequest = null;
            }
        }

        // -------------------------------------------------
        private bool EnterPasswordToTarget(string thePassword)
        // -------------------------------------------------
        {
            EtcpPasswordCheck myPasswordCheck = new EtcpPasswordCheck();

            // Returns true on success, and also when the target answers ISA_RC_INVALIDREQUEST,
            // which is logged as no password support. Any other return check gives false.
            if (myPasswordCheck.SendPasswordCheck(MyNetStream, netRd, thePassword, notificationID) == true)
            {
                Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Set Password OK");
                return true;
            }
            else if (myPasswordCheck.RetCheck == ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
            {
                Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Target does not support Password");
                return true;
            }
            else
            {
                Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", CHECK PASSWORD FAILURE: " + myPasswordCheck.RetCheck);
                return false;
            }
        }

        // -----------------------
        private void ToggleIpAddress()
        // -----------------------
        {
            // changingIpAddress is raised for the whole switch, so ConnectToIpEvent ignores
            // requests that arrive meanwhile.
            changingIpAddress = true;
            UInt16 ipTotaltAddresses = (UInt16)myResInfo.IpAddresses.Count;
            if (ipTotaltAddresses > 1)
            {
                // A requested index that differs from the current one is used as it is. Otherwise
                // the index moves to the next address, wrapping around: with 3 addresses, index 2
                // becomes 0.
                if (linkIndexToUse != linkIndexCurrent)
                {
                    linkIndexCurrent = linkIndexToUse;
                }
                else
                {
                    linkIndexCurrent++;
                    linkIndexCurrent %= ipTotaltAddresses;
                    linkIndexToUse = linkIndexCurrent;
                }
                hostName = myResInfo.IpAddresses[linkIndexCurrent];
            }
            else
            {
                // With one address, the host stays unchanged and only a warning is logged.
                Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", cannot change IP address, only one available");
            }
            changingIpAddress = false;
        }

        // -------------------------------------------
        private void HalfMinuteUpdate(bool theFirstTime)
        // -------------------------------------------
        {
            // The interval updater is reset on every second call: counts 2, 4 and 6 reset it,
            // while 1, 3 and 5 do not.
            halfMinuteCounter++;
            if ((halfMinuteCounter % 2 == 0) && (halfMinuteCounter != 0))
            {
                messageDurationTime.ResetIntervalUpdater();
            }

            // The first call only advances the counter and performs no target polling.
            if (theFirstTime == true) return;

            // Polling
            EtcpResourceGetState currentPlcState = new EtcpResourceGetState();
            // A failed state query keeps the previous currentResState. The CRC check below depends
            // on currentCommState, not on the state just read.
            if (currentPlcState.SendResourceGetState(MyNetStream, netRd, notificationID) == false)
            {
                Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + ", Could not get RESOURCE STATE");
            }
            else
            {
                currentResState = currentPlcState.ResourceState;
            }

            if (currentCommState == IsaCommunicationState.IsaComState_RES_RUNNING)
            {
                EtcpResourceGetInfo currentPlcCrcInfo = new EtcpResourceGetInfo();
                // When resource info cannot be read, the method returns and leaves the CRC flags
                // as they were.
                if (currentPlcCrcInfo.SendResourceGetInfo(MyNetStream, netRd, resourceNumber, notificationID) == false)
                {
                    Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + ", Could not get RESOURCE INFO");
                    return;
                }
                else
                {
                    // The CRC rules here match those in CommState_Monitor: the new CRC is stored
                    // on a difference, so the change is reported once.
                    if (currentPlcCrcInfo.ResourceCrc == resCrc)
                    {
                        Form1.OPCLog.Debug("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + " Unchanged Resource Module CRC = 0x" + currentPlcCrcInfo.ModuleCrc.ToString("X"));
                        resourceCrcMismatch = false;
                        targetHasMatchedVersion = true;
                    }
                    else
                    {
                        if ((hideMessageBox == false) && (isMsgBoxDisplayed == false))
                        {
                            isMsgBoxDisplayed = true;
                            Thread dialogThread = new Thread(new ThreadStart(DisplayMessageBox));
                            dialogThread.Start();
                        }
                        if (managementVariableActivate)
                        {
                            Form1.OPCLog.Info("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + " Module CRC have changed for this resource");
                        }
                        else
                        {
                            Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + " Module CRC have changed for this resource");
                        }
                        resourceCrcMismatch = true;
                        targetHasMatchedVersion = false;
                        resCrc = currentPlcCrcInfo.ResourceCrc;
                    }
                }
            }
        }

        // ------------------------------
        private void RefreshLockFlag()
        // ------------------------------
        {
            ICollection readAnswerCollection = ReadAnswerCache.ValuesCollection;
            // With a version mismatch, every cached read answer is set to BAD_OUT_OF_SERVICE and
            // no lock list is fetched from the target.
            if (targetHasMatchedVersion == false)
            {
                lock (ReadAnswerCache.AcquireLock())
                {
                    foreach (ReadWriteRequest tmpParcel in readAnswerCollection)
                    {
                        // Cover all situations where local resource is stopped
                        tmpParcel.Quality = Softing.OPCToolbox.EnumQuality.BAD_OUT_OF_SERVICE;
                    }
                }
                return;
            }

            // The lock list is fetched only while the resource is running. Otherwise the cache is
            // left untouched.
            if (currentCommState != IsaCommunicationState.IsaComState_RES_RUNNING)
            {
                return;
            }

            // Retrieve ALL locked VAs from target
            List<uint> newLockList = new List<uint>();
            // The first request uses the maximum count per list; after each answer the loop
            // continues while the total minus the entries read so far is above zero.
            ushort TotalLockCount = myGetLockList.LockMaxCountInList;
            ushort lockIndex = 0;
            while (TotalLockCount > 0)
            {
                // A failed page ends the loop with the pages gathered so far, which are still
                // applied below.
                if (myGetLockList.SendLockGetList(MyNetStream, netRd, lockIndex, notificationID) == false)
                {
                    Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + ", Could not get LOCK LIST");
                    TotalLockCount = 0; // We skip that update lock list cycle
                }
                else
                {
                    // Each answer carries LockCountInList entries, which are read one by one
                    // through NextLock, and lockIndex moves past them to request the next page.
                    for (ushort countInList = myGetLockList.LockCountInList; countInList > 0; countInList--)
                    {
                        newLockList.Add(myGetLockList.NextLock);
                    }
                    lockIndex += myGetLockList.LockCountInList;
                    // The remaining count is computed from the total minus the running index; for
                    // a total of 50 in pages of 20 this gives 30, then 10, then 0.
                    TotalLockCount = (ushort) (myGetLockList.LockTotalCount > lockIndex ? myGetLockList.LockTotalCount - lockIndex : 0);
                }
            }

            // Locking single member and structure member
            List<uint> combinedVAList = new List<uint>(); // variables uniquement liées par leur parent
            // Unless single members may be locked, each locked structure also counts every member
            // that is in neither list yet. For example, locked structure 100 with members 101 and
            // 102, where 101 is already listed, adds only 102.
            if (!theUserParams.LockingSingleMember)
            {
                foreach (uint combinedVA in newLockList)
                {
                    List<uint> memberList = GetListOfLockBlockVA(combinedVA); // returns null if not structure
                    if (memberList != null) // structure lock
                    {
                        foreach (uint memberVA in memberList)
                        {
                            if (!(newLockList.Contains(memberVA)) && !(combinedVAList.Contains(memberVA)))
                            {
                                combinedVAList.Add(memberVA);
                            }
                        }
                    }
                }
                newLockList.AddRange(combinedVAList); // add combinedVA not included in the lock list coming from the server
            }

            // Update lock list cache
            lock (LockListCache.AcquireLock())
            {
                // The lock cache is rebuilt from scratch under its lock, so entries unlocked on
                // the target disappear, and it is stamped with the refresh time.
                LockListCache.ResetCache();
                LockListCache.Timestamp = DateTime.UtcNow;
                foreach (uint lockedVA in newLockList)
                {
                    LockListCache.InsertLock(lockedVA, resourceNumber, GetVariableNameFromVA(lockedVA));
                }
            }

            // Update IsLocked Flag in Read Answer Cache
            lock (ReadAnswerCache.AcquireLock())
            {
                foreach (ReadWriteRequest parcel in readAnswerCollection)
                {
                    // A parcel just changed by a write keeps its lock state for this one refresh.
                    // The flag is cleared so that the next refresh overwrites it, and such a
                    // parcel also keeps its current Quality.
                    if(parcel.LockManuallyUpdated) // flag raised because of Write operation only
                    {
                        parcel.LockManuallyUpdated = false; // So that write is the only operation
                        // in one OPC cycle that is able to overrule the lock status
                        continue;
                    }
                    // Lock flag refresh is based on the lock list just obtained from the target
                    if (newLockList.Contains(parcel.VA))
                    {
                        parcel.IsLocked = true;
                    }
                    else
                    {
                        parcel.IsLocked = false;
                    }
                    // Parcels reached here are set to GOOD quality, which undoes the
                    // BAD_OUT_OF_SERVICE set above once the versions match again.
                    parcel.Quality = EnumQuality.GOOD;
                }
            }
        }

        // --------------------------------
        private uint GetVariableBlockSize(IsaRequest theRequest)
        {
            // The size depends on the variable's simple type. A type not listed in the switch
            // gives 0.
            uint theSize = 0;
            IsaVariableIXLSimpleType myIsaVarIXLSimpleType = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarIXLSimpleType;
            switch (myIsaVarIXLSimpleType)
            {
                case IsaVariableIXLSimpleType.IsaBool:
                case IsaVariableIXLSimpleType.IsaSint:
                case IsaVariableIXLSimpleType.IsaUsint:
                    theSize = 10;
                    break;
                case IsaVariableIXLSimpleType.IsaInt:
                case IsaVariableIXLSimpleType.IsaUint:
                    theSize = 11;
                    break;
                case IsaVariableIXLSimpleType.IsaDint:
                case IsaVariableIXLSimpleType.IsaTime:
                case IsaVariableIXLSimpleType.IsaReal:
                case IsaVariableIXLSimpleType.IsaUdint:
                case IsaVariableIXLSimpleType.IsaDate:
                    theSize = 13;
                    break;
                case IsaVariableIXLSimpleType.IsaLint:
                case IsaVariableIXLSimpleType.IsaUlint:
                case IsaVariableIXLSimpleType.IsaLreal:
                    theSize = 17;
                    break;
                case IsaVariableIXLSimpleType.IsaString:
                    string myString = (string)((ValueData)theRequest.Value).Data;
                    // A string's size is its character count plus 12: for example, "ABC" gives 15.
                    theSize = (uint)(myString.Length + 12);
                    break;
            }
            return theSize;
        }

        // ------------------------------------------
        private void ResourceCreatedEvent(ushort theResourceNumber)
        // ------------------------------------------
        {
            // Only events for this thread's resource number are acted on. In states other than
            // RES_KILLED the event is only logged.
            if (theResourceNumber == resourceNumber)
            {
                if (currentCommState == IsaCommunicationState.IsaComState_RES_KILLED)
                {
                    // Pending resource restart, no longer necessary, remove event and set
                    // current thread state to "Not Connected" state.
                    resCreatedEvent.Set();
                    resourceKilled = false;
                    resKillRequestEvent.Reset();
                }
                Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP: " + hostName + " R:" + resourceNumber + " Resource Created Event");
            }
        }

        // -------------------------------------
        private void ConnectToIpEvent(string theIpAddress)
        // -------------------------------------
        {
            // Requests that arrive while ToggleIpAddress runs, or that name the current host, are
            // logged and ignored.
            if (changingIpAddress == true)
            {
                Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP: " + hostName + " R:" + resourceNumber + " CMG Connect Event : Connect to : " + theIpAddress +
                                    ", ignored because already changing the address");
            }
            else
            {
                if (hostName != theIpAddress)
                {
                    int loopIndex = 0;
                    foreach (string addr in myResInfo.IpAddresses)
                    {
                        if (addr == theIpAddress)
                        {
                            // The matching position becomes the requested link index, and
                            // connectToIp makes the state methods switch to it on their next step.
                            linkIndexToUse = (ushort)loopIndex;
                            connectToIp = true;
                            Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP: " + hostName + " R:" + resourceNumber + " CMG Connect Event : Connect to : " + theIpAddress + ", will change connection");

                            break;
                        }
                        loopIndex++;
                    }
                    //If the IP address sent is not in the list, we can't find it - ERROR
                    if (loopIndex == myResInfo.IpAddresses.Count)
                    {
                        Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + " CMG Connect Event : Connect to : " + theIpAddress +
                                            ", could not find this IP address in the list");

                    }
                }
                else
                {
                    Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP: " + hostName + " R:" + resourceNumber + " CMG Connect Event : Connect to : " + theIpAddress + ", ignored");
                }
            }
        }

        // ------------------------------------------
        private void ReconnectLinkEvent(IEnumerable<ResourceDescriptor> theNewResInfoList)
        // ------------------------------------------
        {
            // Address list and number are copied from every entry whose name matches; if several
            // match, the last one wins, and with no match the old values stay.
            foreach (var curResInfo in theNewResInfoList)
            {
                if (curResInfo.ResName == myResInfo.ResName)
                {
                    myResInfo.IpAddresses = curResInfo.IpAddresses;
                    myResInfo.ResNumber = curResInfo.ResNumber;
                }
            }
            // The reconnect flag is handled by CommState_Connected, which stops the dialog and
            // reconnects to the first address.
            reconnect = true;
            Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Reconnection will occur to IP:" + myResInfo.IpAddresses[0] + " R:" + myResInfo.ResNumber);
        }

        // ------------------------------------------
        private void ResourceKilledEvent(ushort theResourceNumber, ManualResetEvent theAcknowledge)
        // ------------------------------------------
        {
            if (theResourceNumber == resourceNumber)
            {
                // The acknowledge handle is kept for later use. The request event is set and
                // resCreatedEvent is reset, so a later creation event is needed to signal it
                // again.
                resKillAcknowledgeEvent = theAcknowledge;
                resourceKilled = true;
                resKillRequestEvent.Set();
                resCreatedEvent.Reset();
                Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP: " + hostName + " R:" + resourceNumber + " Resource Killed Event");
            }
        }

        // ---------------------------
        private void PasswordSetEvent(string thePassword)
        // ---------------------------
        {
            // Only flags are stored here. The password is sent by CommState_HalfConnected or
            // CommState_Connected at their next step.
            passwordToSet = true;
            targetIsPasswordProtected = true;
            targetPassword = thePassword;
        }
    }
}
