using System;
using System.IO.Ports;
using System.IO;
using System.Threading;
using Softing.OPCToolbox.Server;
using ZalveLia.Opc.Api;
using System.Collections;
using System.Collections.Generic;
using ZalveLia.Opc.ConfigurationInfo;

namespace ZalveLia.OPC.DA
{
    internal partial class IsaComRsiThread : IsaComThread
    {
        // Monitor the communication status with the module
        // Operates as a close operator
        // Has no impact of variable exchanges
        void CommState_Monitor()
        {


            // Check for unsollicited messages (where resource has changed state)
            // Here one can expect RES_START_STATE or RES_STOP_STATE to occur
            ushort theResNumber = ResEnterStateChange;
            // Zero means no resource was flagged as having changed state. In that case only an
            // internal-error debug line is logged, but the flag reset and the full state refresh
            // below still run.
            if (theResNumber != 0)
            {
                // Polls for up to about 2000 ms: one read at once, then one every 100 ms, which
                // gives roughly twenty more tries before the time runs out.
                DateTime pollStart = DateTime.UtcNow;
                bool messageReceived = CheckForUnexpectedMessage(netRd, theResNumber);
                TimeSpan elapse = DateTime.UtcNow - pollStart;
                // The loop ends on the first message read or when 2000 ms have passed. The state
                // request below is sent either way, so a missing notification only costs this
                // wait.
                while (!messageReceived && elapse.TotalMilliseconds < 2000)
                {
                    Thread.Sleep(100);
                    messageReceived = CheckForUnexpectedMessage(netRd, theResNumber);
                    elapse = DateTime.UtcNow - pollStart;
                }

                // Get the resource state
                ushort theRsiChannel = (ushort)resourcesRsiChannel[theResNumber];
                // The channel number comes from resourcesRsiChannel, which
                // ConnectToLogicalResource fills. Unboxing it needs an entry for this resource
                // number.
                RsiResourceGetState theLogicalResourceState = new RsiResourceGetState();
                // If the state request fails, resourcesState keeps its old value and no CRC check
                // is made.
                if (!theLogicalResourceState.SendResourceGetState(myRsiStream, netRd, theResNumber, theRsiChannel))
                {
                    Form1.OPCLog.Error("IsaComRsiThread: R:" + theResNumber + ", Get resource RUNNING STATE ERROR: " + theLogicalResourceState.RetCheck);
                }//if
                else
                {
                    // Storing the new state here lets
                    // UpdateCommunicationStateMachineOfAllResources see it differ from
                    // resourcesLastState and switch the resource between running and not running.
                    resourcesState[theResNumber] = theLogicalResourceState.ResourceState;
                    // Only a started resource gets its CRC checked; a stopped one only has its new
                    // state recorded.
                    if (theLogicalResourceState.ResourceState == IsaResourceState.IsaResStateStarted)
                    {
                        // Get the new project RDCC from memory
                        // Get the new target RDCC
                        // If changed, display a message box
                        ResourceDescriptor theResDescriptor = GetResourceDescriptor(theResNumber);
                        RsiResourceCheckCrc theMessage = new RsiResourceCheckCrc();
                        // A failed CRC check is handled as a version mismatch between the project
                        // descriptor and the program on the target.
                        if (!theMessage.SendResourceCheckCrc(myRsiStream, netRd, theResDescriptor.ResCRC, theResNumber, theRsiChannel))
                        {
                            // This could be due to widely different as well as slightly different (last ISaVISION revision changed)
                            // versions. So only display warning once
                            if (!hideMessageBox && !isMsgBoxDisplayed)
                            {
                                // isMsgBoxDisplayed is set before the thread starts, so later
                                // mismatches, here or in HalfMinuteUpdate, open no second box
                                // while it stays true. The resource number goes through
                                // myResNumberToDisplay because ThreadStart takes no argument.
                                isMsgBoxDisplayed = true;
                                myResNumberToDisplay = theResNumber;

                                // The box runs on its own thread, so this communication loop goes
                                // on while it is shown.
                                Thread theThread = new Thread(new ThreadStart(DisplayMessageBox));

                                theThread.Start();
                            }

                            // When management variables are active, the same mismatch is logged at
                            // info level instead of error.
                            if (managementVariableActivate)
                                Form1.OPCLog.Info("IsaComThreadSingleConnection: R:" + theResNumber + ", Module CRC have changed for this resource");
                            else
                                Form1.OPCLog.Error("IsaComThreadSingleConnection: R:" + theResNumber + ", Module CRC have changed for this resource");

                            RsiResourceGetInfo theTarget = new RsiResourceGetInfo();
                            // The resource number is passed twice, the same way as in the other
                            // GetInfo calls in this file.
                            if (!theTarget.SendResourceGetInfo(myRsiStream, netRd, theResNumber, theResNumber, theRsiChannel))
                            {
                                Form1.OPCLog.Error("IsaComThreadSingleConnection: R:" + theResNumber + ", COULD NOT get resource info");
                            }
                            else
                            {
                                // The module CRC is only logged when the reported resource CRC
                                // equals the descriptor's. The mismatch flags below are set
                                // whatever GetInfo returned.
                                if (theTarget.ResourceCrc == theResDescriptor.ResCRC)
                                {
                                    Form1.OPCLog.Debug("IsaComThreadSingleConnection: R:" + theResNumber + " Module CRC = " + theTarget.ModuleCrc);
                                }
                            }
                            Form1.OPCLog.Debug(" *** IsaComRsiThread: STATE_MONITOR  R:" + theResNumber + " MISMATCHED VERSION");
                            // These flags feed RefreshLockFlag. While resourcesHasMatchedVersion
                            // is false, it marks this resource's cached answers BAD_OUT_OF_SERVICE
                            // instead of fetching locks.
                            resourcesCrcMismatch[theResNumber] = true;
                            resourcesHasMatchedVersion[theResNumber] = false;
                            // The descriptor takes the CRC that the target reported, so the next
                            // CRC check, here or in HalfMinuteUpdate, compares against it.
                            theResDescriptor.ResCRC = theTarget.ResourceCrc;
                        }
                        else
                        {
                            Form1.OPCLog.Debug(" *** IsaComRsiThread: STATE_MONITOR  R:" + theResNumber + " MATCHED VERSION");
                            // A passing CRC check clears the mismatch, so RefreshLockFlag fetches
                            // locks for this resource again.
                            resourcesCrcMismatch[theResNumber] = false;
                            resourcesHasMatchedVersion[theResNumber] = true;
                        }//if
                    }//if
                }//if
            }//if
            else
                Form1.OPCLog.Debug("IsaComRsiThread: R:" + theResNumber + " Internal error = In state RES_STATE_CHANGE but no resource has changes state");

            // Clearing the flag means this work is not repeated until a new state change is
            // flagged.
            ResEnterStateChange = 0;

            // Refresh states
            UpdateCommunicationStateMachineOfAllResources();
            // After the refresh, the monitor always hands control back to the connected state,
            // whichever branch ran above.
            currentCommState = IsaCommunicationState.IsaComState_CONNECTED;
        }
        /// <summary>
        /// Idles in the connected state. It sleeps on the wakeup events for up to 15 seconds, but
        /// only when no OPC request is queued. It then resets the queue, kill and create events so
        /// that a signal already handled does not end the next wait at once.
        /// </summary>
        void WaitInState_Connected()
        {
            // Wait for module state changed, local requests or 15 seconds
            if (opcRequestVarList.Count == 0)
            {
                // WaitAny returns on the first signalled handle or after 15000 ms. Its result is
                // not kept, because the wait only bounds how long the thread idles.
                WaitHandle.WaitAny(myWakeupEvents, 15000, false);
            }//if

            //
            // Empty queues
            //
            ICollection theValues = resourcesReadRequestQueue.Values;
            // Each per-resource NotEmptyEvent is reset after the wait, as is the OPC list event
            // below. Otherwise an event left signalled would end every later wait immediately.
            foreach (ReadRequestList theList in theValues)
            {
                theList.NotEmptyEvent.Reset();
            }
            opcRequestVarList.NotEmptyEvent.Reset();

            // WaitOne with a zero timeout only tests the event without blocking. Resetting it uses
            // up the kill notification, so it wakes no later wait.
            if (resKilledEvent.WaitOne(0, false))
            {
                resKilledEvent.Reset();
            }//if

            // The create notification is used up the same way as the kill notification above.
            if (resCreatedEvent.WaitOne(0, false))
            {
                resCreatedEvent.Reset();
            }//if
        }
        /// <summary>
        /// Waits out the retry interval after the link was lost. It drops to NOT_CONNECTED if the
        /// wait timed out or the link has been down longer than the interval; an earlier wakeup
        /// keeps the retry state.
        /// </summary>
        void WaitInState_RetryConnection()
        {
            // ConnectRetryTimeInterval is given to WaitAny as a timeout in milliseconds. A result
            // of WaitHandle.WaitTimeout means no event fired.
            int theResult = WaitHandle.WaitAny(myWakeupEvents, ConnectRetryTimeInterval, false);

            //
            // Empty queues
            //
            ICollection theValues = resourcesReadRequestQueue.Values;
            foreach (ReadRequestList theList in theValues)
            {
                theList.NotEmptyEvent.Reset();
            }
            opcRequestVarList.NotEmptyEvent.Reset();

            // Example with a 5000 ms interval: the link was lost 3000 ms before the wait, and an
            // event wakes it after 1000 ms. The result is not a timeout and 4000 ms is not over
            // 5000, so the state stays retrying.
            TimeSpan elapse = DateTime.UtcNow - lostConnectionTime;
            if (theResult == WaitHandle.WaitTimeout ||
                elapse.TotalMilliseconds > ConnectRetryTimeInterval)
            {
                currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
            }//if

            if (resKilledEvent.WaitOne(0, false))
            {
                resKilledEvent.Reset();
            }//if

            if (resCreatedEvent.WaitOne(0, false))
            {
                resCreatedEvent.Reset();
            }//if
        }
        /// <summary>
        /// Closes the two module-level dialogs, first CMG and then IXD. Each gets a stop-dialog
        /// request, a disconnect whatever the stop returned, and its channel field set to
        /// ushort.MaxValue.
        /// </summary>
        void DisconnectFromLogicalModule()
        {
            // IXL Dialog
            RsiDisconnect theDisconnect = new RsiDisconnect();
            // A failed stop is only logged, and the disconnect below is still sent.
            if (!SendStopDialogRequest(myRsiStream, netRd, resNumber_CMG, rsiChannelNumber_CMG))
            {
                Form1.OPCLog.Error("IsaComRsiThread : COULD NOT stop a dialog with the CMG :" + myRsiAddress);
            }
            else
            {
                Log.InfoFine(Form1.OPCLog, ("IsaComRsiThread : STOP DIALOG successfully with the CMG :" + myRsiAddress));
            }//if

            // The result of SendDisconnect is not checked. The same RsiDisconnect object is used
            // again for the IXD dialog below.
            theDisconnect.SendDisconnect(myRsiStream, netRd, resNumber_CMG, rsiChannelNumber_CMG);
            Log.InfoFine(Form1.OPCLog, ("IsaComRsiThread : RSI DISCONNECTED with the CMG :" + myRsiAddress));
            // After a disconnect, ushort.MaxValue is the value this file stores in a channel
            // field.
            rsiChannelNumber_CMG = ushort.MaxValue;


            // IXD Dialog
            if (!SendStopDialogRequest(myRsiStream, netRd, resNumber_IXD, rsiChannelNumber_IXD))
            {
                Form1.OPCLog.Error("IsaComRsiThread : COULD NOT stop a dialog with the IXD :" + myRsiAddress);
            }
            else
            {
                Log.InfoFine(Form1.OPCLog, ("IsaComRsiThread : STOP DIALOG successfully with the IXD :" + myRsiAddress));
            }//if

            theDisconnect.SendDisconnect(myRsiStream, netRd, resNumber_IXD, rsiChannelNumber_IXD);
            Log.InfoFine(Form1.OPCLog, ("IsaComRsiThread : RSI DISCONNECTED with the IXD :" + myRsiAddress));
            rsiChannelNumber_IXD = ushort.MaxValue;
        }//DisconnectFromLogicalModule
        /// <summary>
        /// Runs the same stop-dialog then disconnect sequence for one logical resource, on the
        /// channel stored in resourcesRsiChannel, then stores ushort.MaxValue there. The state
        /// machine calls it when a stop is requested.
        /// </summary>
        void DisconnectFromLogicalResource(ushort theResNumber)
        {
            // Disconnect the RSI dialog with the logical resources
            RsiDisconnect theDisconnect = new RsiDisconnect();
            // Unboxing the stored channel needs an entry for this resource, which
            // ConnectToLogicalResource adds.
            if (SendStopDialogRequest(myRsiStream, netRd, theResNumber, (ushort)resourcesRsiChannel[theResNumber]))
            {
                Log.InfoFine(Form1.OPCLog, ("IsaComRsiThread : STOP DIALOG successfully with resource :" + theResNumber + " of config :" + myRsiAddress));
            }
            else
            {
                Form1.OPCLog.Error("IsaComRsiThread : COULD NOT stop a dialog with resource :" + theResNumber + " of config :" + myRsiAddress);
            }//if

            // The disconnect is sent even when the dialog stop failed.
            theDisconnect.SendDisconnect(myRsiStream, netRd, theResNumber, (ushort)resourcesRsiChannel[theResNumber]);
            Log.InfoFine(Form1.OPCLog, ("IsaComRsiThread : RSI DISCONNECTED with resource " + theResNumber));
            resourcesRsiChannel[theResNumber] = ushort.MaxValue;
        }
        /// <summary>
        /// Reads one waiting unsolicited message through theBR when the serial port holds at least
        /// 16 bytes. It returns true only when a message was read.
        /// </summary>
        bool CheckForUnexpectedMessage(BinaryReader theBR, ushort theResNumber)
        {
            // Without a serial port nothing can be read, so CommState_Monitor's poll runs until
            // its timeout.
            if (comSerial == null)
            {
                return false;
            }//if

            // Locking comSerial keeps other code that locks the same port object from reading
            // between the byte count check and the read.
            lock (comSerial)
            {
                // With fewer than 16 bytes waiting nothing is consumed, so partial data stays for
                // a later poll. Sixteen is also what the log below subtracts from the message
                // length as header.
                if (comSerial.IsOpen && comSerial.BytesToRead >= 16)
                {
                    Form1.OPCLog.Debug(" *** IsaComRsiThread: R:" + theResNumber + ", Getting unexpected message, RX bytes count = " + comSerial.BytesToRead);

                    RsiCommonHeader msgRcvd = new RsiCommonHeader();
                    if (msgRcvd.ReadUnsolicitedMessageFromNet(theBR))
                    {
                        // The last message is kept in lastUnexpectedMessage whether it turns out
                        // to be a ping or another message.
                        lastUnexpectedMessage = msgRcvd.LastUnexpectedMessage;
                        // Command code 10 with a total length of 8 is logged as a ping. Any other
                        // message is logged with its body size, MessageLength minus 16; for
                        // example, length 24 gives 8 body bytes.
                        if (msgRcvd.CommandCode == 10 && msgRcvd.MessageLength == 8)
                        {
                            Form1.OPCLog.Debug("IsaComRsiThread: R:" + theResNumber + ", PING message received");
                        }
                        else
                        {
                            Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + theResNumber + ", UNSOLICITED message received : code="
                                + msgRcvd.CommandCode.ToString("X") + ", body size=" + (msgRcvd.MessageLength - 16u));
                        }//if

                        // Any message read counts, a ping included, so a ping also ends the wait
                        // in CommState_Monitor.
                        return true;
                    }//if
                }
            }
            return false;
        }//CheckForUnexpectedMessage

        /// <summary>
        /// For each project resource it reads the current and last communication and resource
        /// states from the tables and applies stop, kill and state-change events. It then steps the
        /// switch and, when the communication state changed, writes it back and turns the resource
        /// cache on or off.
        /// </summary>
        void UpdateCommunicationStateMachineOfAllResources()
        {

            //
            // Update each module according to its state
            //
            foreach (ResourceDescriptor theResInfo in resourcesInProject)
            {
                ushort theResNumber = (ushort)theResInfo.ResNumber;
                // The values come from Hashtables keyed by resource number, and these casts unbox
                // them. Every project resource therefore needs an entry in each table, or the
                // unboxing throws.
                IsaCommunicationState theCurrState =
                    (IsaCommunicationState)resourcesCommState[theResNumber];
                IsaCommunicationState theLastState =
                    (IsaCommunicationState)resourcesLastCommState[theResNumber];
                IsaResourceState theCurrResState =
                    (IsaResourceState)resourcesState[theResNumber];
                IsaResourceState theLastResState =
                    (IsaResourceState)resourcesLastState[theResNumber];
                ReadRequestList theReadRequestList =
                    (ReadRequestList)resourcesReadRequestQueue[theResNumber];

                //
                // Compute events occured
                //
                if (opcRequestVarList.StopThread)
                {
                    // On stop, only resources with an open dialog, running or not running, are
                    // disconnected before being forced to STOPPED. STOPPED has no case in the
                    // switch below.
                    if (theCurrState == IsaCommunicationState.IsaComState_RES_RUNNING ||
                        theCurrState == IsaCommunicationState.IsaComState_RES_NOT_RUNNING)
                    {
                        DisconnectFromLogicalResource((ushort)theResInfo.ResNumber);
                    }//if
                    theCurrState = IsaCommunicationState.IsaComState_STOPPED;
                }//if

                // A kill request overrides any state, STOPPED included, and is cleared as soon as
                // it is read.
                bool resKill = (bool)resourcesKill[theResNumber];
                if (resKill)
                {
                    theCurrState = IsaCommunicationState.IsaComState_RES_KILLED;
                    resourcesKill[theResNumber] = false;
                }//if

                // Saw state changed while in killed state ...
                // So the only way to exit the killed state is to create the resource
                if (theCurrResState != theLastResState)
                {
                    // A changed resource state is copied to the last state and raises
                    // resourcesStateChange. The running and not-running case uses this flag, while
                    // the NOT_CONNECTED path just clears it.
                    Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + theResNumber + ", Resource State : " + theCurrResState);
                    resourcesState[theResNumber] = theCurrResState;
                    resourcesLastState[theResNumber] = theCurrResState;
                    resourcesStateChange[theResNumber] = true;
                }//if


                //
                // Check the communication state machine
                //
                switch (theCurrState)
                {
                    //
                    // Killed state
                    //
                    case IsaCommunicationState.IsaComState_RES_KILLED:
                        // Only a launch request leaves KILLED. It moves the resource to
                        // NOT_CONNECTED with ready-to-connect set, so the connect happens on the
                        // next pass, not this one.
                        bool resCreate = (bool)resourcesLaunch[theResNumber];
                        if (resCreate)
                        {
                            theCurrState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                            resourcesLaunch[theResNumber] = false; // clear it
                            resourcesReadyToConnect[theResNumber] = true;
                        }//if
                        break;
                    //
                    // Initial state, connect to logical resource
                    //
                    case IsaCommunicationState.IsaComState_INITIAL:
                    // INITIAL and NOT_CONNECTED share this path. A pending comm error is handled
                    // first and sends the resource to retry without trying a connect.
                    case IsaCommunicationState.IsaComState_NOT_CONNECTED:
                        bool resCommError = (bool)resourcesCommError[theResNumber];
                        if (resCommError)
                        {
                            // Stamping the time starts the ConnectRetryTimeInterval wait that the
                            // RETRY_CONNECTION case measures.
                            resourcesLastConnectTry[theResNumber] = DateTime.UtcNow;
                            theCurrState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                            resourcesCommError[theResNumber] = false; // clear it
                        }
                        else
                        {
                            // A launch request arms ready-to-connect. Without it, and without an
                            // earlier arm, the resource stays NOT_CONNECTED and no connect is
                            // tried.
                            bool launchRes = (bool)resourcesLaunch[theResNumber];
                            if (launchRes)
                            {
                                resourcesLaunch[theResNumber] = false; // clear it
                                resourcesReadyToConnect[theResNumber] = true;
                            }//if

                            if ((bool)resourcesReadyToConnect[theResNumber])
                            {
                                if (ConnectToLogicalResource(theResInfo))
                                {
                                    // After a successful connect, the state stored by
                                    // GetResourceInformation picks RUNNING or NOT_RUNNING. If
                                    // access was not granted, that read did not run, so the older
                                    // stored state decides.
                                    theCurrResState = (IsaResourceState)resourcesState[theResNumber];
                                    if (theCurrResState == IsaResourceState.IsaResStateStarted)
                                    {
                                        theCurrState = IsaCommunicationState.IsaComState_RES_RUNNING;
                                    }//if
                                    else
                                    {
                                        theCurrState = IsaCommunicationState.IsaComState_RES_NOT_RUNNING;
                                    }//if
                                }//if
                                else
                                {
                                    // A failed connect stamps the time and waits out the retry
                                    // interval.
                                    resourcesLastConnectTry[theResNumber] = DateTime.UtcNow;
                                    theCurrState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                                }//if
                                // Ready-to-connect is cleared after one attempt either way. In
                                // this file it is only set again together with a launch request.
                                resourcesReadyToConnect[theResNumber] = false;
                            }//if
                            // The state-change flag means nothing while disconnected, so it is
                            // dropped here.
                            resourcesStateChange[theResNumber] = false; // clear it
                        }//if
                        break;

                    //
                    // Lost communication. Retry
                    //
                    case IsaCommunicationState.IsaComState_RETRY_CONNECTION:
                        // Wait a moment between each retry in order not to spam resource
                        // and allow CPU to reschedule threads (like C&I 800 client (reason 2)
                        opcRequestVarList.StopThreadEvent.WaitOne(100, false);
                        // The 100 ms wait on the stop event paces the retries. If a stop was
                        // signalled, the whole method returns, leaving the remaining resources and
                        // this resource's state write-back undone for this pass.
                        if (opcRequestVarList.StopThread)
                        {
                            return;
                        }//if

                        // A launch during retry skips the rest of the wait and arms a connect for
                        // the next pass.
                        bool launchedDuringRetry = (bool)resourcesLaunch[theResNumber];
                        if (launchedDuringRetry)
                        {
                            theCurrState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                            resourcesLaunch[theResNumber] = false; // clear it
                            resourcesReadyToConnect[theResNumber] = true;
                        }
                        else
                        {
                            // Example with a 5000 ms interval: a try stamped 4900 ms ago leaves
                            // the state as it is; at 5000 ms or more the resource goes back to
                            // NOT_CONNECTED.
                            DateTime theLocalDateTime = (DateTime)resourcesLastConnectTry[theResNumber];
                            TimeSpan elapse = DateTime.UtcNow - theLocalDateTime;
                            if (elapse.TotalMilliseconds >= ConnectRetryTimeInterval)
                            {
                                theCurrState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
                            }//if
                        }//if
                        break;

                    //
                    // Refresh Resource State
                    //
                    case IsaCommunicationState.IsaComState_RES_RUNNING:
                    // Running and not running share this path. The checks below run after the comm
                    // error check, so a state change pending in the same pass sets RUNNING or
                    // NOT_RUNNING in place of RETRY_CONNECTION.
                    case IsaCommunicationState.IsaComState_RES_NOT_RUNNING:

                        bool commErrorWhileRunning = (bool)resourcesCommError[theResNumber];
                        if (commErrorWhileRunning)
                        {
                            resourcesLastConnectTry[theResNumber] = DateTime.UtcNow;
                            theCurrState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
                            resourcesCommError[theResNumber] = false; // clear it
                        }//if

                        // Launch requests are dropped while a dialog is open.
                        bool launchedWhileRunning = (bool)resourcesLaunch[theResNumber];
                        if (launchedWhileRunning)
                        {
                            resourcesLaunch[theResNumber] = false; // clear it
                        }//if

                        bool theResState = (bool)resourcesStateChange[theResNumber];
                        if (theResState)
                        {
                            // theCurrResState holds the value read at the top of this loop.
                            if (theCurrResState == IsaResourceState.IsaResStateStarted)
                            {
                                theCurrState = IsaCommunicationState.IsaComState_RES_RUNNING;
                            }//if
                            else
                            {
                                theCurrState = IsaCommunicationState.IsaComState_RES_NOT_RUNNING;
                            }//if
                            resourcesStateChange[theResNumber] = false; // clear it
                        }//if

                        // If a new password has been set, try to change it
                        bool resPassword = (bool)resourcesPasswordToSet[theResNumber];
                        if (resPassword)
                        {
                            // Entering the password is tried once per request, because the flag is
                            // cleared whether or not it succeeds. The first grant of access
                            // triggers a full information read.
                            if (EnterPasswordToResource(theResNumber))
                            {
                                if (!(bool)resourcesAccessGranted[theResNumber])
                                {
                                    resourcesAccessGranted[theResNumber] = true;
                                    GetResourceInformation(theResInfo);
                                }//if
                            }//if
                            resourcesPasswordToSet[theResNumber] = false; // clear it
                        }//if

                        break;
                }//switch


                //
                // Refresh communication state
                //
                if (theCurrState != theLastState)
                {
                    // The cache follows only transitions. Entering RES_RUNNING turns it on and any
                    // other new state turns it off, so a resource that keeps one state causes no
                    // toggling.
                    Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: Communication State for R:" + theResNumber + " : " + theCurrState);
                    resourcesCommState[theResNumber] = theCurrState;
                    resourcesLastCommState[theResNumber] = theCurrState;

                    bool isCacheEnable = (bool)resourcesCacheEnabled[theResNumber];
                    if (theCurrState == IsaCommunicationState.IsaComState_RES_RUNNING)
                    {
                        if (!isCacheEnable)
                        {
                            SetCacheToEnable(theResNumber);
                        }//if
                    }
                    else
                    {
                        if (isCacheEnable)
                        {
                            SetCacheToDisable(theResNumber);
                        }//if
                    }//if
                    // The resource's read request list is given the new state. It must exist in
                    // resourcesReadRequestQueue, or this assignment throws.
                    theReadRequestList.ResCommState = theCurrState;
                }//if
            }//foreach
        }

        /// <summary>
        /// Opens a channel to one resource, stores its channel id and starts a dialog, with extra
        /// delays when targetRdcc is below 11. It enters the password if one is set and reads the
        /// resource information once access is granted. It returns false only when the connect or
        /// the dialog start fails.
        /// </summary>
        bool ConnectToLogicalResource(ResourceDescriptor theResDesciptor)
        {
            ushort theResNumber = theResDesciptor.ResNumber;

            // Connection sequence RSI is customer's dependent
            // Most of customers need a RSI connect on resource
            // Some others connect on the CMG and start a dialog

            // Connect the RSI dialog with the logical resources
            RsiConnect theConnect = new RsiConnect();
            // The channel argument is 11 plus the resource number; for example, resource 3 gives
            // 14.
            if (theConnect.SendConnect(myRsiStream, netRd, theResNumber, (ushort)(11 + theResNumber)))
            {
                // The Contains test keeps a reconnect from throwing, since Hashtable.Add rejects a
                // key that is already present.
                if (resourcesRsiChannel.Contains(theResNumber))
                    resourcesRsiChannel[theResNumber] = theConnect.ChannelID;
                else
                    resourcesRsiChannel.Add(theResNumber, theConnect.ChannelID);

                Form1.OPCLog.Info("IsaComRsiThread : Connected successfully to R :" + theResNumber + " of :" + myRsiAddress);
            }//if
            else
            {
                Form1.OPCLog.Info("IsaComRsiThread : COULD NOT CONNECT RSI to R :" + theResNumber + " of :" + myRsiAddress);
                // On failure the channel table is not touched, so any earlier value stays.
                return false;
            }//if

            // If target RDCC < RDCC 11, wait before starting the dialog
            if (targetRdcc < 11)
            {
                // Insert some delay
                Thread.Sleep(theUserParams.ResourceStartDialogDelay);
            }//if

            // Start A dialog with the Resource
            if (SendStartDialogRequest(myRsiStream, netRd, theResNumber, (ushort)resourcesRsiChannel[theResNumber]))
            {
                Form1.OPCLog.Info("IsaComRsiThread : START DIALOG OK with resource " + theResNumber);
            }
            else
            {
                Form1.OPCLog.Info("IsaComRsiThread : COULD NOT start a dialog with resource " + theResNumber);

                // A failed dialog start returns false but keeps the channel stored above; no
                // disconnect is sent from here.
                return false;
            }//if

            // If target RDCC < RDCC 11, wait after starting the dialog
            if (targetRdcc < 11)
            {
                // Insert some delay, to customize in the "Exchange Server/Workspace/IsaCom/ADVANCED"
                Thread.Sleep(theUserParams.ResourceStartDialogDelay);
            }//if

            // The password is entered only when it is not empty. Its result is not used here;
            // resourcesAccessGranted decides below.
            if (targetPassword.Length > 0)
            {
                EnterPasswordToResource(theResNumber);
            }//if

            // Without granted access, state, capabilities and CRC are not read now. The password
            // branch of the state machine reads them once access is granted later.
            if ((bool)resourcesAccessGranted[theResNumber])
            {
                GetResourceInformation(theResDesciptor);
            }//if

            // Returns true even when the password entry or the information reads failed.
            return true;
        }//ConnectToLogicalResource

        /// <summary>
        /// Linear search that returns the first descriptor with the given resource number, or null
        /// when none matches.
        /// </summary>
        ResourceDescriptor GetResourceDescriptor(ushort theResNumber)
        {
            foreach (ResourceDescriptor theInfo in resourcesInProject)
            {
                if (theInfo.ResNumber == theResNumber)
                    return theInfo;
            }//foreach

            return null;
        }
        /// <summary>
        /// Replaces, in place, the descriptor that has the same resource number. It returns false
        /// when none matches. The index i counts positions in enumeration order, so it lines up
        /// with the indexer of resourcesInProject.
        /// </summary>
        bool SetResourceDescriptor(ushort theResNumber, ResourceDescriptor theInfo)
        {
            // setting the resnumber with the index eases the confusion between the 
            // resource descriptor, and the channel/list indexes
            int i = 0;
            foreach (ResourceDescriptor thePreviousInfo in resourcesInProject)
            {
                if (thePreviousInfo.ResNumber == theResNumber)
                {
                    // Returning right after the assignment means the foreach enumerator is never
                    // advanced after the collection changed.
                    resourcesInProject[i] = theInfo;
                    return true;
                }//if
                i++;
            }//foreach
            return false;
        }
        /// <summary>
        /// Reads the state, then the capabilities, then, for a started resource, the resource info
        /// to compare its CRC with the descriptor. Each failure is only logged and the next step
        /// still runs.
        /// </summary>
        void GetResourceInformation(ResourceDescriptor theResDescriptor)
        {
            ushort theResNumber = theResDescriptor.ResNumber;
            // Unboxing needs a channel entry for this resource, so the resource must have gone
            // through ConnectToLogicalResource first.
            ushort theRsiChannel = (ushort)resourcesRsiChannel[theResNumber];

            // Get the resource state

            // DS LOCKING STEP 3
            // Have to get the resource state
            RsiResourceGetState theLogicalResourceState = new RsiResourceGetState();
            if (!theLogicalResourceState.SendResourceGetState(myRsiStream, netRd, theResNumber, theRsiChannel))
            {
                Form1.OPCLog.Error("isaComRsiThread: R:" + theResNumber + ", Could not get RESOURCE STATE, error=" + theLogicalResourceState.RetCheck);
            }//if
            else
            {
                // The state stored here is the one the NOT_CONNECTED path of the state machine
                // uses to choose RUNNING or NOT_RUNNING.
                resourcesState[theResNumber] = theLogicalResourceState.ResourceState;

            }//if

            // Get resource capalibilities (after GetResourceState)

            RsiResourceGetCapabilities theResourceGetCapabilities = new RsiResourceGetCapabilities();
            if (!theResourceGetCapabilities.SendResourceGetCapabilities(myRsiStream, netRd, theResNumber, theRsiChannel))
            {
                // An ISA_RC_INVALIDREQUEST reply stores capabilities of 0 and logs the fixed
                // version figures 4 and 12. Any other failure leaves resourcesCapability unchanged
                // and logs an error.
                if (theResourceGetCapabilities.RetCheck == ZalveLia.Opc.Api.IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                {
                    // Even if the command GetResCapas returned a bad command ... then RMCmraInfo available = 0
                    uint RMCmraAvailableDefault = 0;

                    resourcesCapability[theResNumber] = RMCmraAvailableDefault;

                    Form1.OPCLog.Info("IsaComRsiThread:  R:" + theResNumber
                        + ", Resource Major Version = " + 4
                        + ", Minor Version = " + 12
                        + ", Capabilities = 0x" + RMCmraAvailableDefault.ToString("X"));
                }
                else
                {
                    Form1.OPCLog.Error("IsaComRsiThread : COULD NOT GetCapabilities from the target");
                }
            }
            else
            {
                // Only a successful reply stores the reported capabilities and logs each of them
                // through LogResourceCapabilities.
                resourcesCapability[theResNumber] = theResourceGetCapabilities.ResourceCapabilities;
                Form1.OPCLog.Info("IsaComRsiThread:  R:" + theResNumber
                    + ", Resource Major Version = " + theResourceGetCapabilities.ResourceVersionMajor
                    + ", Minor Version = " + theResourceGetCapabilities.ResourceVersionMinor
                    + ", Capabilities = 0x" + theResourceGetCapabilities.ResourceCapabilities.ToString("X"));

                LogResourceCapabilities(theResNumber, theResourceGetCapabilities.ResourceCapabilities);
            }//if

            // Get the new target RDCC

            IsaResourceState theResState = (IsaResourceState)resourcesState[theResNumber];
            // The stored state decides here, so if the state read above failed, an older value
            // chooses whether the CRC is compared.
            if (theResState == IsaResourceState.IsaResStateStarted)
            {

                RsiResourceGetInfo theTarget = new RsiResourceGetInfo();
                if (!theTarget.SendResourceGetInfo(myRsiStream, netRd, theResNumber, theResNumber, theRsiChannel))
                {
                    Form1.OPCLog.Error("IsaComRsiThread: R:" + theResNumber + ", GetResourceInfo ERROR: " + theTarget.RetCheck);
                }//if
                else
                {
                    // Unlike the other checks, a match only sets resourcesHasMatchedVersion. A
                    // mismatch only logs a warning and changes no flag and no descriptor CRC.
                    if (theTarget.ResourceCrc == theResDescriptor.ResCRC)
                    {
                        Form1.OPCLog.Debug(" *** IsaComRsiThread: GetResourceInfo  R:" + theResNumber + " MATCHED VERSION");
                        resourcesHasMatchedVersion[theResNumber] = true;
                    }
                    else
                    {
                        Form1.OPCLog.Debug(" *** IsaComRsiThread: HalfMinuteUpdate  R:" + theResNumber + " MISMATCH VERSION");
                        Form1.OPCLog.Warn("IsaComRsiThread: R:" + theResNumber + " Resource running a different version than the project");
                    }//if
                }//if
            }//if
        }//GetResourceInformation
        /// <summary>
        /// Increments the counter and resets the message duration interval updater on every second
        /// call. For each access-granted resource with an open dialog it then re-reads the state,
        /// and for running ones it checks the CRC and updates the mismatch flags and the descriptor
        /// CRC.
        /// </summary>
        void HalfMinuteUpdate(bool theFirstTime)
        {
            // Only check that the values are accurate every other check as the somtimes lengthy time for checksums to occur was locking up the cpu
            // Change interval checks to every 30 seconds: avoid spamming the resource
            halfMinuteCounter++;
            // The counter is increased before the test, so the reset happens on even counts, once
            // every two calls; counts 3 and 4 give a skip, then a reset.
            if ((halfMinuteCounter % 2) == 0)
            {
                // Discard value if it is not accurate

                // Excel VBA can generate bad intervals in this case. However interval = 30 seconds. Initial value OK I hope
                messageDurationTime.ResetIntervalUpdater();
            }//if

            // On the first call, or while target access is not granted, only the counter step
            // above runs.
            if (theFirstTime || !targetAccessGranted)
            {
                return;
            }//if

            // Check the target resource CRC
            RsiResourceCheckCrc theMessage = new RsiResourceCheckCrc();

            foreach (ResourceDescriptor theResDescriptor in resourcesInProject)
            {

                // The channel is unboxed for every project resource before the access test, so
                // each resource needs an entry in resourcesRsiChannel.
                IsaCommunicationState theCurrentCommunicationState = (IsaCommunicationState)resourcesCommState[theResDescriptor.ResNumber];
                ushort theRsiChannel = (ushort)resourcesRsiChannel[theResDescriptor.ResNumber];

                // theMessage, created above, is used again for every resource in this loop.
                if ((bool)resourcesAccessGranted[theResDescriptor.ResNumber])
                {
                    if (theCurrentCommunicationState == IsaCommunicationState.IsaComState_RES_RUNNING ||
                        theCurrentCommunicationState == IsaCommunicationState.IsaComState_RES_NOT_RUNNING)
                    {

                        RsiResourceGetState theLogicalResourceState = new RsiResourceGetState();
                        if (!theLogicalResourceState.SendResourceGetState(myRsiStream, netRd, theResDescriptor.ResNumber, theRsiChannel))
                        {
                            Form1.OPCLog.Error("isaComRsiThread:  R:" + theResDescriptor.ResNumber + ", Could not get RESOURCE STATE");
                        }//if
                        else
                        {
                            resourcesState[theResDescriptor.ResNumber] = theLogicalResourceState.ResourceState;
                        }//if
                    }//if


                    // The CRC is checked only for RES_RUNNING, using the communication state read
                    // before the state refresh above.
                    if (theCurrentCommunicationState == IsaCommunicationState.IsaComState_RES_RUNNING)
                    {
                        if (!theMessage.SendResourceCheckCrc(myRsiStream, netRd, theResDescriptor.ResCRC, theResDescriptor.ResNumber, theRsiChannel))
                        {
                            // This could be due to widely different as well as slightly different (last ISaVISION revision changed)
                            // versions. So only display warning once
                            if (!hideMessageBox && !isMsgBoxDisplayed)
                            {
                                // This shares the one-time message box flag with
                                // CommState_Monitor, so at most one box is open at a time.
                                isMsgBoxDisplayed = true;
                                myResNumberToDisplay = theResDescriptor.ResNumber;

                                Thread theThread = new Thread(new ThreadStart(DisplayMessageBox));

                                theThread.Start();
                            }//if

                            if (managementVariableActivate)
                            {
                                Form1.OPCLog.Info("isaComRsiThread:  R:" + theResDescriptor.ResNumber + ", Module CRC have changed for this resource");
                            }
                            else
                            {
                                Form1.OPCLog.Error("isaComRsiThread:  R:" + theResDescriptor.ResNumber + ", Module CRC have changed for this resource");
                            }//if

                            RsiResourceGetInfo theTarget = new RsiResourceGetInfo();
                            if (!theTarget.SendResourceGetInfo(myRsiStream, netRd, theResDescriptor.ResNumber, theResDescriptor.ResNumber, theRsiChannel))
                            {
                                Form1.OPCLog.Error("IsaComRsiThread:  R:" + theResDescriptor.ResNumber + ", Could not get RESOURCE INFO");
                            }//if
                            else
                            {
                                // Here a GetInfo CRC equal to the descriptor clears the mismatch
                                // and a different one sets it. If GetInfo fails, neither flag
                                // changes.
                                if (theTarget.ResourceCrc == theResDescriptor.ResCRC)
                                {
                                    Form1.OPCLog.Debug("IsaComRsiThread:  R:" + theResDescriptor.ResNumber + " Module CRC = " + theTarget.ModuleCrc);
                                    Form1.OPCLog.Debug(" *** IsaComRsiThread: HalfMinuteUpdate  R:" + theResDescriptor.ResNumber + " MATCHED VERSION");
                                    resourcesCrcMismatch[theResDescriptor.ResNumber] = false;
                                    resourcesHasMatchedVersion[theResDescriptor.ResNumber] = true;
                                }
                                else
                                {
                                    Form1.OPCLog.Debug(" *** IsaComRsiThread: HalfMinuteUpdate  R:" + theResDescriptor.ResNumber + " MISMATCH VERSION");
                                    resourcesCrcMismatch[theResDescriptor.ResNumber] = true;
                                    resourcesHasMatchedVersion[theResDescriptor.ResNumber] = false;
                                }//if
                            }//if
                            // The descriptor takes the target's reported CRC, so the next pass
                            // compares against it.
                            theResDescriptor.ResCRC = theTarget.ResourceCrc;
                        }//if
                        else
                        {
                            // A passing CRC check marks the version as matched, which lets
                            // RefreshLockFlag fetch locks.
                            resourcesCrcMismatch[theResDescriptor.ResNumber] = false;
                            resourcesHasMatchedVersion[theResDescriptor.ResNumber] = true;
                        }//if
                    }//if
                }//if
            }//foreach
        }//HalfMinuteUpdate

        /// <summary>
        /// Rebuilds lock data for one resource. On a version mismatch it marks the resource's
        /// cached answers out of service and stops. When running, it pages the lock list from the
        /// resource, may widen it to whole blocks, refills the lock cache and sets the lock flag
        /// and GOOD quality on the cached answers.
        /// </summary>
        void RefreshLockFlag(ushort theResNumber)
        {
            ushort theRsiChannel = (ushort)resourcesRsiChannel[theResNumber];
            IsaCommunicationState theCommunicationState =
                (IsaCommunicationState)resourcesCommState[theResNumber];
            //
            // Get list of locked signal from the resource and then update cache in both cases
            //

            ArrayList theLocksFromResource = new ArrayList();
            // totalCount starts at the per-reply maximum only so the loop is entered; the first
            // reply replaces it. A maximum of zero would skip the loop.
            ushort totalCount = myGetLockList.LockMaxCountInList;
            ushort startIndex = 0;
            ushort count;

            // if no match, then no point in getting the locks there because they will be wrong
            bool hasMatchedVersion = (bool)resourcesHasMatchedVersion[theResNumber];
            ICollection theValues = readAnswerCache.ValuesCollection;
            LockCache thisResourceLockCache = (LockCache)myLockCacheTable[theResNumber];
            // On a mismatch, the lock cache is left as it was and only qualities change.
            if (!hasMatchedVersion)
            {
                // theValues is a view of readAnswerCache, so it is enumerated only while the cache
                // lock is held.
                lock (readAnswerCache.AcquireLock())
                {
                    // Mark the variables of this resource as out of service
                    foreach (ReadWriteRequest theRequest in theValues)
                    {
                        if (theRequest.ResourceNumber == theResNumber)
                        {
                            theRequest.Quality = Softing.OPCToolbox.EnumQuality.BAD_OUT_OF_SERVICE;
                        }//if
                    }//foreach
                }//lock
                return;
            }//if

            if (theCommunicationState == IsaCommunicationState.IsaComState_RES_RUNNING)
            {
                // DS LOCKING STEP 4
                // Have to get a list of locked signals
                while (totalCount > 0)
                {
                    // A failed page ends the paging, and the locks gathered from earlier pages are
                    // still used below.
                    if (!myGetLockList.SendLockGetList(myRsiStream, netRd, startIndex, theResNumber, theRsiChannel))
                    {
                        Form1.OPCLog.Error("isaComRsiThread: R:" + theResNumber + ", Could not get LOCK LIST");
                        totalCount = 0; // leave the loop!
                    }//if
                    else
                    {
                        // Exactly LockCountInList entries are read through NextLock for this page.
                        for (count = myGetLockList.LockCountInList; count > 0; count--)
                        {
                            theLocksFromResource.Add(myGetLockList.NextLock);
                        }//for
                        // if the resource will possibly get lots of traffice due to the computer constantly asking for locks
                        // resend the getlocklist until all locks are finished being sent from the resource
                        startIndex = (ushort)(startIndex + myGetLockList.LockCountInList);
                        // Remaining count is what the resource reports as total minus what has
                        // been read so far; e.g. total 25, 10 per reply, gives 15 left after the
                        // first request, with startIndex now 10, then 5, then 0.
                        totalCount = (ushort)(myGetLockList.LockTotalCount - startIndex);
                    }//if
                }//while


                // Now walk this list, if it is a block, we want to send the entire block,
                // even if the resource doesn't tell us which variables are locked seperately
                // but instead just the block is locked

                // The variable locking needs first the ResourceDescriptor (SetResourceDescriptor was removed)
                // This was not thought to be done, because 8630 shared variables do not have locks.
                // This has to be done to have 8630's locks working
                ResourceDescriptor theResInfo = GetResourceDescriptor(theResNumber);
                // Make sure there are no direct duplicate VAs
                List<uint> foundButNotYetAdded = new List<uint>();

                // Unless LockingSingleMember is set, each locked VA is widened to all VAs of its
                // block. A null block list is skipped.
                if (!theUserParams.LockingSingleMember)
                {
                    foreach (uint theVA in theLocksFromResource)
                    {
                        List<uint> theVariableBlockVAList = GetListOfLockBlockVA(theResInfo, theVA);
                        if (theVariableBlockVAList == null)
                            continue; //keep going

                        foreach (uint theFoundVA in theVariableBlockVAList)
                        {
                            // New VAs are gathered in a separate list and appended after the loop,
                            // because adding to an ArrayList while a foreach walks it throws.
                            // Example: block {100, 104, 108} with 100 and 104 reported adds only
                            // 108, and only once.
                            if (!theLocksFromResource.Contains(theFoundVA) &&
                                !foundButNotYetAdded.Contains(theFoundVA))
                            {
                                foundButNotYetAdded.Add(theFoundVA);
                            }//if
                        }//foreach
                    }//foreach
                    theLocksFromResource.AddRange(foundButNotYetAdded); // add the list of locked VA blocks to the main list
                }//if

                // The cache is cleared and refilled under its own lock, so code taking the same
                // lock never sees a half-filled cache.
                lock (thisResourceLockCache.AcquireLock()) // purge lock cache of current module
                {
                    thisResourceLockCache.ResetCache();
                    thisResourceLockCache.Timestamp = DateTime.UtcNow;
                    foreach (uint theVA in theLocksFromResource)
                    {
                        // Each VA is turned into its variable name through the resource descriptor
                        // before it is stored.
                        string theFullname = GetVariableNameFromVA(theResInfo, theVA);
                        thisResourceLockCache.InsertLock(theVA, theResNumber, theFullname);
                    }//foreach
                }//lock


                lock (readAnswerCache.AcquireLock())
                {
                    foreach (ReadWriteRequest theRequest in theValues)
                    {
                        if (theRequest.ResourceNumber == theResNumber)
                        {
                            // We may manually change a lock state based upon a ResourceWrite
                            if (theRequest.LockManuallyUpdated)
                            {
                                // A lock change made by a write is kept for one refresh: the flag
                                // is cleared and this request's lock state and quality stay as
                                // they are. The next refresh overwrites them.
                                theRequest.LockManuallyUpdated = false;
                                continue;
                            }//if

                            // The lock flag follows membership in the gathered list, block-widened
                            // VAs included.
                            if (theLocksFromResource.Contains(theRequest.VA))
                            {
                                theRequest.IsLocked = true;
                            }//if
                            else
                            {
                                theRequest.IsLocked = false; // Just in case you unlocked it
                            }
                            // Every other request of this resource gets GOOD quality, which lifts
                            // an earlier out-of-service mark.
                            theRequest.Quality = Softing.OPCToolbox.EnumQuality.GOOD;
                        }//if
                    }//foreach
                }//lock
            }//if
        }//RefreshLockFlag

        /// <summary>
        /// Returns a size for a request's simple type: one fixed value per group of types, the
        /// string length plus 12 for strings and 0 for any other type. The cast throws if the
        /// address space element is of another type.
        /// </summary>
        uint GetVariableBlockSize(IsaRequest theRequest)
        {
            switch (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarIXLSimpleType)
            {
                case IsaVariableIXLSimpleType.IsaBool:
                case IsaVariableIXLSimpleType.IsaSint:
                case IsaVariableIXLSimpleType.IsaUsint:
                    return 10;
                case IsaVariableIXLSimpleType.IsaInt:
                case IsaVariableIXLSimpleType.IsaUint:
                    return 11;
                case IsaVariableIXLSimpleType.IsaDint:
                case IsaVariableIXLSimpleType.IsaUdint:
                case IsaVariableIXLSimpleType.IsaReal:
                case IsaVariableIXLSimpleType.IsaTime:
                case IsaVariableIXLSimpleType.IsaDate:
                    return 13;
                case IsaVariableIXLSimpleType.IsaLint:
                case IsaVariableIXLSimpleType.IsaUlint:
                case IsaVariableIXLSimpleType.IsaLreal:
                    return 17;
                case IsaVariableIXLSimpleType.IsaString:
                    // Example: a string value "ABCDE" gives 5 + 12 = 17. Value must hold ValueData
                    // wrapping a string, or the casts throw.
                    string theValue = (string)((Softing.OPCToolbox.ValueData)theRequest.Value).Data;
                    int theRet = theValue.Length;
                    return (uint)(theRet + 12);
                default:
                    return 0;
            }//switch
        }//GetVariableBlockSize
    }//class
}//namespace
