/*
 * Runs the communication thread for one serial (RSI) link: it opens the port, connects and starts
 * a dialog with two logical modules (CMG on channel 10, then IXD on channel 11), reads target
 * details, and then serves OPC requests from opcRequestVarList. Run drives the work by calling
 * UpdateCommunicationStateMachine in a loop, which dispatches on currentCommState to the
 * CommState_* handlers that move between RETRY_CONNECTION, NOT_CONNECTED, HALF_CONNECTED,
 * CONNECTED, NO_TARGET_ALIVE, RES_STATE_MONITOR and STOPPED. While CONNECTED, requests that are
 * not reads are handled first, and per-resource read queues are drained only when
 * IsStateMachineEventPending reports nothing. comSerial is shared and locked with Monitor whenever
 * myRsiStream and netRd are built or closed. An exception in a session sets commError and closes
 * the stream and reader, and the state machine then falls back to retrying.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Net.Sockets;
using Softing.OPCToolbox;
using ZalveLia.OPC.DA;
using ZalveLia.Opc.Api;
using ZalveLia.Opc.ConfigurationInfo;
using log4net;

namespace ZalveLia.OPC.DA
{
	//******************** IsaComRsiThread ******************
	//*******************************************************

	internal partial class IsaComRsiThread : IsaComThread //include the Thread
	{
		/// <summary>
		/// Returns a read answer for a client item in one of three ways. A zero VA yields a new
		/// request marked BAD_CONFIG_ERROR, a key already in readAnswerCache yields the cached
		/// entry, and otherwise a new request marked UNCERTAIN_LAST_USABLE is returned. Sizes below
		/// 4 are raised to 4, so a 1-byte variable reports Size 4.
		/// </summary>
		public ReadWriteRequest GetValueFromCache(IsaRequest nextRequest)
		{
			IsaVariableIXLSimpleType nextElementType = ((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).IsaVarIXLSimpleType;
			ushort bitPos = ((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).BitFieldPosition;
			ReadWriteRequest readRequest;
			ushort resNumber = ((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).IsaTargetResNb;
			uint systemVa = ((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).IsaVarVa;
			// Cache entries are keyed by resource number and VA together through GetDualKey.
			string dualKey = GetDualKey(resNumber, systemVa);

			// A zero VA is treated as unconfigured. The cache is not consulted, and the returned
			// request never gets its VA set.
			if (systemVa == 0)
			{
				if (((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).isBitField)
				{
					// Bit fields are typed by the element's original type rather than by its IXL
					// simple type, both here and in the not-cached branch.
					readRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).ElementOriginalType, resNumber);
					readRequest.Quality = EnumQuality.BAD_CONFIG_ERROR;
				}
				else
				{
					readRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).IsaVarIXLSimpleType, resNumber);
					readRequest.Quality = EnumQuality.BAD_CONFIG_ERROR;
				}
				readRequest.Timestamp = DateTime.UtcNow;
				readRequest.Size = ((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).IsaVarSize;
				if (readRequest.Size < 4)
				{
					readRequest.Size = 4;
				}
			}
			else if (readAnswerCache.IsInCacheRVA(dualKey))
			{
				// The cached entry is returned as it is, with whatever quality, timestamp and size
				// it already holds.
				readRequest = readAnswerCache[dualKey];
			}
			else // not in cache
			{
				if (((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).isBitField)
				{
					readRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).ElementOriginalType, resNumber);
				}
				else
				{
					readRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).IsaVarIXLSimpleType, resNumber);
				}
				readRequest.VA = systemVa;
				// The item has an address but no answer has been read yet, so the value is
				// returned with an uncertain quality instead of a bad one.
				readRequest.Quality = EnumQuality.UNCERTAIN_LAST_USABLE; // Not in cache yet
				readRequest.Timestamp = DateTime.UtcNow;
				readRequest.Size = ((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).IsaVarSize;
				if (readRequest.Size < 4)
				{
					readRequest.Size = 4;
				}
			}
			return readRequest;
		} // GetValueFromCache

		public void DisplayMessageBox()
		{
			// MessageBox.Show blocks until the user dismisses the box, so the flag below is
			// cleared only after the box has been closed.
			System.Windows.Forms.MessageBox.Show("Resource " + myResNumberToDisplay + " has changed.\n\nIn order to reflect these changes when browsing variables, you need to close the OPC client, then wait 10 seconds before restarting it.");
			isMsgBoxDisplayed = false;
		} // DisplayMessageBox
	 
		/// <summary>
		/// Reports whether the state machine has work that must preempt request handling: a global
		/// commError, any resource with a comm error, kill or launch flag, or a nonzero
		/// ResEnterStateChange. Run and LookForNonReadOrLockRequests use it to stop serving
		/// requests and go back to the state machine.
		/// </summary>
		protected override bool IsStateMachineEventPending()
		{
			if (commError)
			{
				return true;
			}

			bool eventFlag = false;
			// Each value in these per-resource tables is cast to bool during enumeration.
			// eventFlag is reused across the loops, but it is still false whenever a loop starts
			// because every true result has already returned.
			ICollection resCollection = resourcesCommError.Values;
			foreach (bool commErrFlag in resCollection) { eventFlag |= commErrFlag; }
			if (eventFlag) { return true; }

			resCollection = resourcesKill.Values;
			foreach (bool killFlag in resCollection) { eventFlag |= killFlag; }
			if (eventFlag) {
				return true;
			}

			resCollection = resourcesLaunch.Values;
			foreach (bool launchFlag in resCollection) { eventFlag |= launchFlag; }
			if (eventFlag) {
				return true;
			}

			if (ResEnterStateChange != 0) { return true;}
			return false;
		} // IsStateMachineEventPending()
	 

		//***** ConnectToCommunicationChannel ***
		//Return true if the channel is opened, else false
		protected override bool ConnectToCommunicationChannel()
		{
			bool locked=false;
			// Monitor.Enter with the ref flag ensures the finally block releases the lock only if
			// it was actually taken. The same lock is used by the close in Run's finally, so
			// opening the port and building the stream cannot interleave with closing it.
			try {
				System.Threading.Monitor.Enter(comSerial, ref locked);
				if (!comSerial.IsOpen) {
					// Address 0 means a direct link, so the log line leaves out the RSI address.
					if (myRsiAddress == 0) {
						Form1.OPCLog.Info("IsaComRsiThread : Opening serial port : " + rsiParameter.port + ", BaudRate : " + rsiParameter.baudrate + ", Parity : " + rsiParameter.parity + ", Stop Bit Count : " + rsiParameter.stopbit + ", Hard Handshake : " + rsiParameter.flowcontrol);
					} else {
						Form1.OPCLog.Info("IsaComRsiThread : Opening serial port : " 
							+ rsiParameter.port + ", BaudRate : " + rsiParameter.baudrate + ", Parity : " 
							+ rsiParameter.parity + ", Stop Bit Count : " + rsiParameter.stopbit + ", Hard Handshake : " 
							+ rsiParameter.flowcontrol + " for RSI address : " + myRsiAddress);
					}

					// Both timeouts are scaled by IxlTimeoutMultiFactor. For example, a base of
					// 1000 ms with a factor of 3 gives 3000 ms.
					comSerial.ReadTimeout = connectNoResponseTimeOut;
					comSerial.ReadTimeout *= IxlTimeoutMultiFactor; // Scale read time out
                    Form1.OPCLog.Info("IsaComRsiThread: Reception Time-out set to " + comSerial.ReadTimeout + " (ms)");
                    comSerial.WriteTimeout = CONNECTION_TRANSMIT_TIMEOUT;
					comSerial.WriteTimeout *= IxlTimeoutMultiFactor; // Scale transmit time out
                    Form1.OPCLog.Info("IsaComRsiThread: Transmit Time-out set to " + comSerial.WriteTimeout + " (ms)");

                    // Parity characters other than 'O' or 'E', and stop-bit counts other than 1 or
                    // 2, leave the port's current setting unchanged.
                    if (rsiParameter.parity == 'O')
					{ 
						comSerial.Parity = Parity.Odd;
					}
					else if (rsiParameter.parity == 'E')
					{ 
						comSerial.Parity = Parity.Even;
					}

					if (rsiParameter.stopbit == 1)
					{ 
						comSerial.StopBits = StopBits.One;
					}
					else if (rsiParameter.stopbit == 2)
					{ 
						comSerial.StopBits = StopBits.Two;
					}

					// Hardware flow control is only reported as an error. The port is still opened
					// without it.
					if (rsiParameter.flowcontrol == true)
					{ 
						Form1.OPCLog.Error("IsaComRsiThread: Hardware flow control not supported"); 
					}

					// Each open failure returns false, and CommState_NotConnected counts that as a
					// failed attempt. Returning from inside the outer try still runs its finally,
					// so the lock is released.
					try {

						comSerial.Open(); 

					} catch (System.InvalidOperationException) {
						Form1.OPCLog.Warn("IsaComRsiThread: Cannot open already opened serial port : " + rsiParameter.port);
						return false;
					} catch (UnauthorizedAccessException) {
						Form1.OPCLog.Warn("IsaComRsiThread: Not allowed to open serial port : " + rsiParameter.port);
						return false;
					} catch (System.IO.IOException) {
						Form1.OPCLog.Warn("IsaComRsiThread: Error opening serial port : " + rsiParameter.port);
						return false;
					} catch (Exception) {
						Form1.OPCLog.Warn("IsaComRsiThread: Error opening serial port : " + rsiParameter.port);
						return false;
					}
				} else {// serial port is already open
					// The port configuration above is applied only when this call opens the port.
					// An already open port keeps its existing timeouts and framing.
					Form1.OPCLog.Info("IsaComRsiThread : Using already opened serial port : " + rsiParameter.port + ", BaudRate : " + rsiParameter.baudrate + ", Parity : " + rsiParameter.parity + ", Stop Bit Count : " + rsiParameter.stopbit + ", Hard Handshake : " + rsiParameter.flowcontrol + " for RSI address : " + myRsiAddress);
				}

				// With address 0 the raw port stream is used directly. Otherwise the stream is
				// wrapped in an RsiNetworkStream that carries the port and the remote RSI address.
				if (myRsiAddress == 0) {
					myRsiStream = comSerial.BaseStream;
				} else {
					myRsiStream = new RsiNetworkStream(comSerial.BaseStream);
					((RsiNetworkStream)myRsiStream).SerialHandler = comSerial;
					((RsiNetworkStream)myRsiStream).RemoteRsiAddress = myRsiAddress;
				}
				// netRd reads from the same stream. Both are rebuilt on every call and are closed
				// and set to null in Run's finally.
				netRd = new BinaryReader(myRsiStream);

			} finally {
				if (locked) System.Threading.Monitor.Exit(comSerial);
			}
			return true;
		} // ConnectToCommunicationChannel

        //***** ConnectToLogicalModule ***
        protected override bool ConnectToLogicalModule()
        {
            //First, try to make a RSI connect with the CMG
            RsiConnect rsiConnect = new RsiConnect();

            // The connect sequence is: RSI connect to CMG, start dialog, password handling and
            // target information, then RSI connect to IXD, start dialog and password. Any failure
            // in the CMG steps, or in the IXD connect or dialog, returns false, and the caller
            // counts a retry.
            if (rsiConnect.SendConnect(myRsiStream, netRd, resNumber_CMG, 10))
            { // Connect on channel 10
                Form1.OPCLog.Info("IsaComRsiThread : Connected successfully to CMG :" + myRsiAddress);
                // The channel ID returned by the connect is used for every later request sent to
                // CMG.
                rsiChannelNumber_CMG = rsiConnect.ChannelID;
            }
            else
            { // Else, RSI connect error !!!!
                Form1.OPCLog.Warn("IsaComRsiThread : COULD NOT CONNECT RSI with the CMG :" + myRsiAddress);
                return false;
            }

            // OK, now a RSI connect has been made with the CMG, 
            // Do a start dialog request On that channel with the CMG
            if (SendStartDialogRequest(myRsiStream, netRd, resNumber_CMG, rsiChannelNumber_CMG))
            {
                Form1.OPCLog.Info("IsaComRsiThread : START DIALOG OK with the CMG :" + myRsiAddress);
            }
            else
            {
                Form1.OPCLog.Error("IsaComRsiThread : Could not start a dialog with the CMG :" + myRsiAddress);
                return false;
            }

            // With a configured password, ISA_RC_INVALIDREQUEST is taken to mean the target has no
            // password support, and access is still granted. Any other failure aborts the
            // connection.
            if (targetPassword.Length > 0)//if "Password" is not empty,
            {
                RsiPasswordCheck rsiPWDChk = new RsiPasswordCheck();
                if (rsiPWDChk.SendPasswordCheck(myRsiStream, netRd, targetPassword, resNumber_CMG, rsiChannelNumber_CMG))
                {
                    Form1.OPCLog.Info("IsaComRsiThread: Target is password protected, password set OK to CMG :" + myRsiAddress);
                    targetAccessGranted = true;
                }
                else if (rsiPWDChk.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                { // Seems the target cannot manage password
                    Form1.OPCLog.Warn("IsaComRsiThread: Target does not support Password : " + myRsiAddress);
                    targetAccessGranted = true;
                }
                else
                {
                    Form1.OPCLog.Error("IsaComRsiThread: Target is password protected, password set ERROR to CMG :" + myRsiAddress);
                    return false;
                }
            }
            else if (IsTargetPasswordProtected())
            {
                targetIsPasswordProtected = true;
                Form1.OPCLog.Info("IsaComRsiThread: Target is password protected : " + myRsiAddress);
            }
            else
            {
                targetAccessGranted = true;
            }

            // Buffer sizes, the RDCC value and the list of resources ready to connect are only
            // refreshed when access was granted.
            if (targetAccessGranted)
            {
                // Now the redirection channel for this resource can be setup, retrieving other target information
                GetTargetInformation();
            }

            //Then, try to make a RSI connect with the IXD

            if (rsiConnect.SendConnect(myRsiStream, netRd, resNumber_IXD, 11))
            { // Connect on channel 11
                Form1.OPCLog.Info("IsaComRsiThread : Connected successfully to IXD :" + myRsiAddress);
                rsiChannelNumber_IXD = rsiConnect.ChannelID;
            }
            else
            { // Else, RSI connect error !!!!
                Form1.OPCLog.Error("IsaComRsiThread : COULD NOT CONNECT RSI with the IXD :" + myRsiAddress);
                return false;
            }

            // OK, now a RSI connect has been made with the IXD, 
            // Do a start dialog request On that channel with the IXD
            if (SendStartDialogRequest(myRsiStream, netRd, resNumber_IXD, rsiChannelNumber_IXD))
            {
                Form1.OPCLog.Info("IsaComRsiThread : START DIALOG OK with the IXD : " + myRsiAddress);
            }
            else
            {
                Form1.OPCLog.Error("IsaComRsiThread : Could not start a dialog with the IXD :" + myRsiAddress);
                return false;
            }

            // Unlike the CMG step, a password failure on IXD is only logged, and the connection
            // still succeeds.
            if (targetPassword.Length > 0)//if "Password" is not empty,
            { //execute a targetpassword
                RsiPasswordCheck rsiPWDChk = new RsiPasswordCheck();
                if (rsiPWDChk.SendPasswordCheck(myRsiStream, netRd, targetPassword, resNumber_IXD, rsiChannelNumber_IXD))
                {
                    Form1.OPCLog.Info("IsaComRsiThread: Target is password protected, password set OK to IXD :" + myRsiAddress);
                }
                else if (rsiPWDChk.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
                { // Seems the target cannot manage password
                    Form1.OPCLog.Warn("IsaComRsiThread: Target does not support Password :" + myRsiAddress);
                }
                else
                {
                    Form1.OPCLog.Error("IsaComRsiThread: Target is password protected, password set ERROR to IXD :" + myRsiAddress);
                }
            }

            // Every project resource starts over from INITIAL and inherits the target-wide access
            // flag, so the per-resource state machines restart after each logical connect.
            foreach (ResourceDescriptor res in resourcesInProject)
            {
                resourcesCommState[res.ResNumber] = IsaCommunicationState.IsaComState_INITIAL;
                resourcesLastCommState[res.ResNumber] = IsaCommunicationState.IsaComState_INITIAL;
                resourcesAccessGranted[res.ResNumber] = targetAccessGranted;
            }
            return true;
        } // ConnectToLogicalModule

		//***** IsTargetPasswordProtected ***
		protected override bool IsTargetPasswordProtected()
		{
			// The response payload limit is the server-to-client buffer minus the 16-byte header
			// and the 4-byte footer. For example, 1024 gives 1004.
			uint maxResponsePacketSize = serverToClientMaxSize;
			maxResponsePacketSize -= GetNetworkHeaderSize();
			maxResponsePacketSize -= GetNetworkFooterSize();

			RsiGetActiveResourceList rsiListActiveResource = new RsiGetActiveResourceList(maxResponsePacketSize);
			bool bResult = rsiListActiveResource.SendGetActiveResourceList(myRsiStream, netRd, resNumber_CMG, rsiChannelNumber_CMG);
			// Only a failed request whose RetCheck equals 0xA1 counts as protected. A success or
			// any other failure returns false.
			if (!bResult && (int) rsiListActiveResource.RetCheck == 0xA1) {
				return true;
			}
			return false;
		} // IsTargetPasswordProtected

		//***** GetTargetInformation ***
		protected override void GetTargetInformation()
		{
			// Reads the target's RDCC. If the target rejects the request as invalid, version 4 is
			// assumed. Any other error is logged and leaves targetRdcc at its previous value.
			RsiResourceGetRdcc rsiGetRdcc = new RsiResourceGetRdcc();
			if (!rsiGetRdcc.SendResourceGetRdcc(myRsiStream, netRd, resNumber_CMG, rsiChannelNumber_CMG))
			{
				if (rsiGetRdcc.RetCheck == IsaReturnedCheck.ISA_RC_INVALIDREQUEST)
				{ // Bridged device, assume version 4 RDCC
					targetRdcc = 4;
				}
				else
				{
					Form1.OPCLog.Error("IsaComRsiThread: Get resource RDCC ERROR: " + rsiGetRdcc.RetCheck + " for config : " + myRsiAddress);
				}
			}
			else
			{
				targetRdcc = rsiGetRdcc.ResourceRdcc;
			}
			Form1.OPCLog.Info("IsaComRsiThread: RDCC = " + targetRdcc + " for config : " + myRsiAddress);

			// Buffer sizes are reset to the defaults on every call. Only a target with RDCC above
			// 7 is asked for its own sizes.
			serverToClientMaxSize = DEFAULT_SERVER_TO_CLIENT_SIZE;
			clientToServerMaxSize = DEFAULT_CLIENT_TO_SERVER_SIZE;

			if (targetRdcc > 7)
			{ // Query the target for its buffer capacity
				RsiGetIxlBufferSize rsiGetIxlBufferSize = new RsiGetIxlBufferSize();

				if (!rsiGetIxlBufferSize.SendGetIxlBufferSize(myRsiStream, netRd, resNumber_CMG, rsiChannelNumber_CMG))
				{
					Form1.OPCLog.Error("IsaComRsiThread : COULD NOT GetIxlBufferSize from the target : " + myRsiAddress);
				}
				serverToClientMaxSize = rsiGetIxlBufferSize.ServerToClientBufferSize;
				clientToServerMaxSize = rsiGetIxlBufferSize.ClientToServerBufferSize;
			}
			Form1.OPCLog.Info("IsaComRsiThread: Target buffer size server to client = " + serverToClientMaxSize + " for target : " + myRsiAddress);
			Form1.OPCLog.Info("IsaComRsiThread: Target buffer size client to server = " + clientToServerMaxSize + " for target : " + myRsiAddress);

			// A buffer below the minimum only produces a warning; the connection goes ahead.
			if (serverToClientMaxSize < GetNetworkServerToClientMinSize())
			{
				Form1.OPCLog.Warn("IsaComRsiThread: , Target buffer size server to client is too short for some messages, MIN size = " + GetNetworkServerToClientMinSize());
			}

			uint maxResponsePacketSize = serverToClientMaxSize;
			maxResponsePacketSize -= GetNetworkHeaderSize();
			maxResponsePacketSize -= GetNetworkFooterSize();
			// The lock-list helper is sized to the same payload limit as the active-resource
			// request below.
			myGetLockList = new RsiLockGetList(maxResponsePacketSize);

			ArrayList lockList = new ArrayList();
			RsiGetActiveResourceList rsiListActiveResource = new RsiGetActiveResourceList(maxResponsePacketSize);
			// A 0xA1 failure marks the target as password protected and ends the method. Other
			// failures leave resourcesReadyToConnect unchanged.
			if (!rsiListActiveResource.SendGetActiveResourceList(myRsiStream, netRd, resNumber_CMG, rsiChannelNumber_CMG))
			{
				if ((int)rsiListActiveResource.RetCheck == 0xA1)
				{ 
					targetIsPasswordProtected = true;
					return;
				}
			}
			else
			{
				// Each listed resource is marked ready to connect. Entries for resources that are
				// not listed are not cleared here.
				ushort nbRes = rsiListActiveResource.ActiveResourceCount;
				for (; nbRes > 0; nbRes--)
				{
					ushort nextResource = rsiListActiveResource.GetNextActiveResource();
					resourcesReadyToConnect[nextResource] = true;
				}
			}
		} // GetTargetInformation
		
		//***** Run ***				
		///<summary>
		/// Main running thread.
		/// Runs the communication state machine with the PLC
		/// and serves the requests of the OPCRequestVarList.
		///</summary>
		public override void Run()
		{
			// Thread body. An outer loop restarts whole sessions until StopThread is set, and an
			// inner loop drives the state machine until STOPPED. Exceptions end only the current
			// session.
			Form1.OPCLog.Info("IsaComRsiThread: STARTED for : " + rsiParameter.port + ", address : " + myRsiAddress);

			// MutexThreadEnd is held for the whole life of the thread and released in the outer
			// finally. Another thread waiting on it can only acquire it after Run has ended.
			opcRequestVarList.MutexThreadEnd.WaitOne();
			try{
				myComThread.Priority = System.Threading.ThreadPriority.AboveNormal;

				IsaRequest nextRequest = null;
				currentCommState = IsaCommunicationState.IsaComState_INITIAL; 
				lastCommState = IsaCommunicationState.IsaComState_INITIAL; 
				commError = false;

				while (!opcRequestVarList.StopThread)//while valid
				{ 
					try{
						// Fresh read and write request helpers are created for each session, so
						// nothing carries over from a session that ended with an exception.
						myReadRequest  = new RsiReadRequest();
						myWriteRequest = new  RsiWriteRequest(); 

						DateTime lastQualityCheck = DateTime.UtcNow;
						// Starting with halfMinuteCheck true makes HalfMinuteUpdate run on the
						// first pass with true, and after that every 30 seconds.
						bool halfMinuteCheck = true; // Just to kickstart

						while (currentCommState != IsaCommunicationState.IsaComState_STOPPED)
						{
							UpdateCommunicationStateMachine();

							// Requests that are not reads go first. If they raise a state-machine
							// event, the reads are skipped and the loop returns to the state
							// machine at once.
							if (currentCommState == IsaCommunicationState.IsaComState_CONNECTED)
							{
								LookForNonReadOrLockRequests();
								if (IsStateMachineEventPending())
								{
									continue;
								}
								LookForReadOrLockRequests();
							}
							else if (currentCommState == IsaCommunicationState.IsaComState_NO_TARGET_ALIVE)
							{
								// Process as many requests as we can on this iteration
								int INbRequest = opcRequestVarList.Count;
								for (int i = INbRequest; i > 0; i--)
								{
									nextRequest = opcRequestVarList[0];//then take the first one to be executed
									// CommState_NotConnected or CommState_HalfConnected sets
									// NO_TARGET_ALIVE in the same pass, and
									// CommState_NoTargetAlive moves on to RETRY_CONNECTION on the
									// next pass. So this branch answers the pending requests once
									// each time the connect attempts run out.
									if (ExecuteIsaRequestNoComm(nextRequest))
									{
										Form1.OPCLog.Debug("IsaComRsiThread: *** Responding No Target to NO COM : " + nextRequest.AddressSpaceElement.ItemId);
										nextRequest.Complete();		//Send the request to the OpcRequestVarList for refreshing values
										opcRequestVarList.RemoveAt(0);//Remove the request from the list
										totalRequestCount++;
									}
									else
									{ 
										// Requests that cannot be answered locally are completed
										// with a zero value, BAD_OUT_OF_SERVICE quality and
										// E_NOCOMM.
										nextRequest.Value = new ValueQT(0, EnumQuality.BAD_OUT_OF_SERVICE, DateTime.UtcNow);
										Form1.OPCLog.Debug("IsaComRsiThread: *** Responding No Target OOS to COM : " + nextRequest.AddressSpaceElement.ItemId);
										nextRequest.Result = EnumResultCode.E_NOCOMM;
										nextRequest.Complete();		//Send the request to the OpcRequestVarList for refreshing values
										opcRequestVarList.RemoveAt(0);//Remove the request from the list
										totalRequestCount++;
									}
									nextRequest = null;
								} // for Nb requests
								// With no target alive, each resource's read queue is emptied by
								// removing its entries one at a time from the head.
								if (IsReadOrLockRequestPendingForaResource())
								{
									foreach (ResourceDescriptor res in resourcesInProject)
									{
										ReadRequestList localReadRequestList = (ReadRequestList)resourcesReadRequestQueue[res.ResNumber];
										while (localReadRequestList.Count > 0)
										{
											localReadRequestList.RemoveAt(0);
										}
									}
								}
								else
									Form1.OPCLog.Debug("IsaComRsiThread: ALL READ REQUEST QUEUE EMPTY (NOT CONNECTED)");
							} // RSI State == notConnected

							// Check time and fire "half minute" code once, to update status and cleanup
							TimeSpan checkTimePassed = DateTime.UtcNow - lastQualityCheck;
							// For example, if the last check was at t, the update runs again on
							// the first pass at or after t + 30 s.
							if (checkTimePassed.TotalMilliseconds >= 30 * 1000.0 || halfMinuteCheck)
							{
								HalfMinuteUpdate(halfMinuteCheck);
								lastQualityCheck = DateTime.UtcNow;
								halfMinuteCheck = false;
							}

							// ReadLockPendingMinCount keeps the smallest queue length seen so far
							// for each resource.
							ICollection resCollection = resourcesReadRequestQueue.Values;
							foreach (ReadRequestList readReqList in resCollection)
							{
								if (readReqList.Count < readReqList.ReadLockPendingMinCount) { readReqList.ReadLockPendingMinCount = readReqList.Count; }
							}
						} // Communication state not stopped
					}catch(System.TimeoutException te)
					{
						te.GetHashCode();
						// nextRequest is only set inside the NO_TARGET_ALIVE loop, so other
						// timeouts are recorded only through commError.
						if (nextRequest != null)
						{
							Form1.OPCLog.Error("IsaComRsiThread: TimeoutException on request : " + nextRequest.AddressSpaceElement.ItemId);
							nextRequest = null;
						}
						// After cleanup, the next session finds currentCommState unchanged. When
						// that state is CONNECTED, CommState_Connected sees commError and moves
						// the machine to RETRY_CONNECTION.
						commError = true;
					}catch(System.IO.IOException ioex)
					{
						Form1.OPCLog.Error("IsaComRsiThread: IOException :" + ioex);
						commError = true;
					}catch(System.Exception ex)
					{
						Form1.OPCLog.Error("IsaComRsiThread: Exception :" + ex.ToString());
						commError = true;
						// Only exceptions other than timeout and I/O exceptions produce a mini
						// dump.
						OpcCrashDump.CreateMiniDump(this.ToString());
					}
					finally
					{
						opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;

						// Close the connection
						bool locked = false;
						try
						{
							// Only the stream and the reader are closed here, under the same lock
							// used by ConnectToCommunicationChannel. comSerial itself is not
							// closed, and the next connect reuses the open port.
							System.Threading.Monitor.Enter(comSerial, ref locked);
							if (myRsiStream != null) {
								myRsiStream.Close();
								myRsiStream = null;
							}
							if (netRd != null) {
								netRd.Close();
								netRd = null;
							}
						}
						finally 
						{
							if(locked) System.Threading.Monitor.Exit(comSerial); 
						}
						// The channel was closed above, so a half-connected attempt must start again
						// from the channel connect.
						if (currentCommState == IsaCommunicationState.IsaComState_HALF_CONNECTED)
						{
							currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
							commError = false;
						}
					}

				}// End of Main thread loop"


			}finally
			{
				// Released even if the session loop ends through an exception that escapes it.
				opcRequestVarList.MutexThreadEnd.ReleaseMutex();
				Form1.OPCLog.Info("IsaComRsiThread: STOPPED, config :" + myRsiAddress);
			}
		}//end of Run method


		/// <summary>
		/// Runs in three phases: handling a stop request, one step of the current state's handler,
		/// and then logging any state change followed by the state's wait step.
		/// </summary>
		protected override void UpdateCommunicationStateMachine()
		{
			// New state determination execution
			if (opcRequestVarList.StopThread)
				if (currentCommState != IsaCommunicationState.IsaComState_RES_STATE_MONITOR && ResEnterStateChange == 0)
				{
                    // A stop is acted on only outside RES_STATE_MONITOR and with no pending state
                    // change. A CONNECTED link is first disconnected from the logical module
                    // unless the symbol loader's TargetType is 0. Entering STOPPED ends Run's
                    // inner loop.
                    if (currentCommState == IsaCommunicationState.IsaComState_CONNECTED)
                    { // Used to disconnect from RSI peer component, symbols and channel ID's must not be requested every reconnect!
						if (mySymbolLoader.TargetType != 0) // Not simulator
							DisconnectFromLogicalModule();
                    } // Close the logical connection with the master station

                    Form1.OPCLog.Info("IsaComRsiThread: Stopping : " + myRsiAddress);
					currentCommState = IsaCommunicationState.IsaComState_STOPPED;
					UpdateCommunicationStateMachineOfAllResources();
				}
			
			// INITIAL and NOT_CONNECTED share a handler. STOPPED has no case, so nothing further
			// runs once stopped.
			switch (currentCommState)
			{
				case IsaCommunicationState.IsaComState_RETRY_CONNECTION:
					CommState_RetryConnection();
					break;
				case IsaCommunicationState.IsaComState_INITIAL:
				case IsaCommunicationState.IsaComState_NOT_CONNECTED:
					CommState_NotConnected();
					break;
				case IsaCommunicationState.IsaComState_HALF_CONNECTED:
					CommState_HalfConnected();
					break;
				case IsaCommunicationState.IsaComState_NO_TARGET_ALIVE:
					CommState_NoTargetAlive();
					break;
				case IsaCommunicationState.IsaComState_CONNECTED:
					CommState_Connected();
					break;
				case IsaCommunicationState.IsaComState_RES_STATE_MONITOR:
					CommState_Monitor();
					break;
			}

			//If the current state is different from the last state display a message
			if (currentCommState != lastCommState)
			{
				Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: Communication State for : " + rsiParameter.port + ", address : " + myRsiAddress + " : " + currentCommState);
                lastCommState = currentCommState;

                // lostConnectionTime is recorded only when the state changes to RETRY_CONNECTION,
                // so it marks when the current retry wait began.
                if (currentCommState == IsaCommunicationState.IsaComState_RETRY_CONNECTION)
                { // Start of retry waiting time
                    lostConnectionTime = DateTime.UtcNow; 
                }
			}
			// During a stop, no wait step runs, so the loop reaches STOPPED without delay.
			if (opcRequestVarList.StopThread)
			{ return; } // exit waiting loop

			// Only RETRY_CONNECTION and CONNECTED have a wait step.
			switch (currentCommState)
			{
				case IsaCommunicationState.IsaComState_RETRY_CONNECTION:
					WaitInState_RetryConnection();
					break;
				case IsaCommunicationState.IsaComState_CONNECTED:
					WaitInState_Connected();
					break;
			}
		} // UpdateCommunicationStateMachine
	

		//***** GetNetworkHeaderSize ***
		protected override uint GetNetworkHeaderSize()
		{
			return 16;
		} // GetNetworkHeaderSize

		//***** GetNetworkFooterSize ***
		protected override uint GetNetworkFooterSize()
		{
			return 4;
		} // GetNetworkFooterSize

		//***** GetNetworkServerToClientMinSize ***
		protected override uint GetNetworkServerToClientMinSize()
		{
			// The minimum includes framing: 281 + 16 + 4 = 301 bytes.
			uint minSize = 281; // RDCC == 7, GetNamedValueApplication with 255 names 
			minSize += GetNetworkHeaderSize();
			minSize += GetNetworkFooterSize();
			return minSize;
		} // GetNetworkServerToClientMinSize

		//***** LookForNonReadOrLockRequests ***
		private void LookForNonReadOrLockRequests()
		{
			// Serves the head of opcRequestVarList while no state-machine event is pending. First
			// it tries local handling, then a CMG/IXD request, then dispatch by the resource's
			// comm state. Resources that are RUNNING or NOT_RUNNING get
			// ExecuteIsaRequestForResource. Other states except INITIAL, STOPPED and
			// RES_STATE_MONITOR get out of service. INITIAL without resourcesReadyToConnect also
			// gets out of service. In every other case the method returns.
			int loopCnt = 0;
			while (opcRequestVarList.Count > 0 && !IsStateMachineEventPending())
			{
				IsaRequest thisRequest = opcRequestVarList[0];
				bool isHandled = ExecuteIsaRequestNoComm(thisRequest);

				if (!isHandled)
				{
					var result = default(EnumResultCode);
					isHandled = ExecuteIsaRequest(thisRequest, ref result);
				    if (!isHandled)
				    {
					    ushort resNumber = ((ZalveLiaDaAddressSpaceElement) (thisRequest.AddressSpaceElement)).IsaTargetResNb;
					    // resourcesCommState must hold an entry for the item's resource number,
					    // because the cast needs a value.
					    IsaCommunicationState resCommState = (IsaCommunicationState) resourcesCommState[resNumber];
					    if (resCommState == IsaCommunicationState.IsaComState_RES_RUNNING || resCommState == IsaCommunicationState.IsaComState_RES_NOT_RUNNING)
					    {
						    Form1.OPCLog.Debug("IsaComRsiThread: *** Responding to COMM (R) : " + thisRequest.AddressSpaceElement.ItemId);
						    thisRequest.Result = ExecuteIsaRequestForResource(thisRequest);
						    isHandled = true;
					    }
					    else if (resCommState != IsaCommunicationState.IsaComState_INITIAL
						    && resCommState != IsaCommunicationState.IsaComState_STOPPED
						    && resCommState != IsaCommunicationState.IsaComState_RES_STATE_MONITOR)
					    {
						    thisRequest.Value = new ValueQT(0, EnumQuality.BAD_OUT_OF_SERVICE, DateTime.UtcNow);
						    thisRequest.Result = EnumResultCode.E_NOCOMM;
						    isHandled = true;
					    }
					    else if (resCommState == IsaCommunicationState.IsaComState_INITIAL && (bool) resourcesReadyToConnect[resNumber] == false)
					    {
						    Form1.OPCLog.Debug("IsaComRsiThread: *** OUT OF SERVICE to : " + thisRequest.AddressSpaceElement.ItemId);
						    thisRequest.Value = new ValueQT(0, EnumQuality.BAD_OUT_OF_SERVICE, DateTime.UtcNow);
						    thisRequest.Result = EnumResultCode.E_NOCOMM;
						    isHandled = true;
					    }
					    else
					    {
						    Form1.OPCLog.Debug("IsaComRsiThread: *** Until dialog started with resource Do not answer to request : " + thisRequest.AddressSpaceElement.ItemId);
						    // Stop processing, exit loop
						    return;
					    }
				    }	// Not handled by initial execution of request
				    else
				    {
					    Form1.OPCLog.Debug("IsaComRsiThread: *** Responding to COMM (CMG-IXD) : " + thisRequest.AddressSpaceElement.ItemId);
					    thisRequest.Result = result;
				    }
			    }
			    else
			    {
				    Form1.OPCLog.Debug("IsaComRsiThread: *** Responding to NO COMM : " + thisRequest.AddressSpaceElement.ItemId);
			    }

				if (isHandled)
				{
					// Write requests are neither completed nor removed here. Because the loop
					// reads index 0 again, the head only changes for a write if the call that
					// handled it removed it.
					if (thisRequest.IsaTransactionType != EtcpRequestCode.IsaWrite)
					{
						thisRequest.Complete();          //Send the request to the OpcRequestVarList for refreshing values
						opcRequestVarList.RemoveAt(0);   //Remove the request from the list
					}

					loopCnt++;
					thisRequest = null;
					opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				}
			}
		} // LookForNonReadOrLockRequests

		//***** LookForReadOrLockRequests ***
		private void LookForReadOrLockRequests()
		{
			// Performs at most one read per resource on each call, going through
			// resourcesInProject in order. Extra reads are added only when the cache-full flag
			// calls for them.
			if (IsReadOrLockRequestPendingForaResource())
			{
				foreach (ResourceDescriptor res in resourcesInProject)
				{
					ReadRequestList localReadRequestList = (ReadRequestList)resourcesReadRequestQueue[ res.ResNumber ];
					if (localReadRequestList.Count > 0)
					{ 
						int loopCount = 1;
						bool readMade = false;
						ReadWriteRequest rwRq = localReadRequestList[0];
						// Entries with this VA are not sent as reads. They trigger RefreshLockFlag
						// for the resource and are then dropped from the queue.
						if (rwRq.VA == 0xFAFAFAFA)// If request has kernel VA : 0xFAFAFAFA
						{ // Internal lock/unlock refresh
							RefreshLockFlag(res.ResNumber);
							localReadRequestList.RemoveAt(0); // Read answer received, remove request from list
						}
						else
						{
							bool isCacheFull = false;
							// loopCount starts at 1 and comes back from ExecuteReadRequest. The
							// returned value is also kept as the resource's largest read packet
							// count.
							readMade = ExecuteReadRequest(res.ResNumber, ref loopCount, ref isCacheFull);
							totalVariableCount = readVariableCount + writeVariableCount;
							totalRequestCount ++;

							if (loopCount > localReadRequestList.ReadPacketSizeMaxCount)
							{ 
								localReadRequestList.ReadPacketSizeMaxCount = loopCount;
							}

							// See if we have space and stuff for another request, fill up cache a bit more
							if (readMade && isCacheFull)
							{
								// This is the ceiling of (CacheSize - loopCount) / loopCount. For
								// example, a cache size of 100 with loopCount 30 gives 70 / 30 = 2
								// with remainder 10, so the limit is 3.
								int loopLimit = (readAnswerCache.CacheSize() - loopCount) / loopCount;
								if ((readAnswerCache.CacheSize() - loopCount) % loopCount != 0)
									loopLimit++;

								// Extra reads continue while ExecuteReadRequest keeps returning
								// the flag as true, up to loopLimit times. Their readMade results
								// are not used.
								while (loopLimit > 0 && isCacheFull)
								{
									// We have more requests in queue and room for them in the cache, perform more requests
									// Just ignore the read made here
									ExecuteReadRequest(res.ResNumber, ref loopCount, ref isCacheFull);
									loopLimit--;
									totalVariableCount = readVariableCount + writeVariableCount;
									totalRequestCount ++;
								} // while loop limit
							} // if readMade and cacheIsFull
						} // not res lock/unlock, regular request from client
					} // if we have a request from client
				}
			}
 		} // LookForReadOrLockRequests

		//***** CommState_RetryConnection ***
		private void CommState_RetryConnection()
		{
			// Waits for ConnectRetryTimeInterval, but returns early if StopThreadEvent is
			// signalled. After a stop the state stays RETRY_CONNECTION so that the stop logic can
			// end the machine.
			opcRequestVarList.StopThreadEvent.WaitOne(ConnectRetryTimeInterval, false);
			if (opcRequestVarList.StopThread)
			{ return; }
			currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
		} // CommState_RetryConnection


		//***** CommState_NotConnected ***
		private void CommState_NotConnected()
		{
			// retriesLeft is ConnectMaxRetries minus the attempt count plus 1. With
			// ConnectMaxRetries 3, the first failure leaves 3 and the fourth leaves 0, so four
			// failed attempts lead to NO_TARGET_ALIVE.
			connectTryCount++;
			if (ConnectToCommunicationChannel())
			{
				Form1.OPCLog.Info("IsaComRsiThread: Serial Port " + rsiParameter.port + " opened successfully");
				// A success resets the counter, so each later loss of the link gets the full
				// number of attempts again.
				connectTryCount = 0;
				currentCommState = IsaCommunicationState.IsaComState_HALF_CONNECTED;
			}
			else
			{
				int retriesLeft = ConnectMaxRetries - connectTryCount + 1;
				if (retriesLeft > 0)
				{
					currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
					Form1.OPCLog.Warn("IsaComRsiThread: Will try to connect again " + retriesLeft + " times");
				}
				else
				{
					currentCommState = IsaCommunicationState.IsaComState_NO_TARGET_ALIVE;
				}
			}
		} // CommState_NotConnected


		//***** CommState_HalfConnected ***
		private void CommState_HalfConnected()
		{
			// Uses the same retry arithmetic with connectRsiTryCount. A failure passes through
			// RETRY_CONNECTION back to NOT_CONNECTED, so the channel step runs again before the
			// next logical connect.
			connectRsiTryCount++;
			if (ConnectToLogicalModule())
			{
				// Ok, we're connected and logged in. Talk with OPC Server that communication OK
				connectRsiTryCount = 0;
				currentCommState = IsaCommunicationState.IsaComState_CONNECTED;
				// We're connected
				UpdateCommunicationStateMachineOfAllResources();
			}
			else
			{
				int iRetryLeft = ConnectMaxRetries - connectRsiTryCount + 1;
				if (iRetryLeft > 0)
				{
					currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
					Form1.OPCLog.Warn("IsaComRsiThread: Will try to connect again " + iRetryLeft + " times");
				}
				else
				{
					currentCommState = IsaCommunicationState.IsaComState_NO_TARGET_ALIVE;
				}
			}
		} // CommState_HalfConnected


		//***** CommState_NoTargetAlive ***
		private void CommState_NoTargetAlive()
		{
			// Both counters are reset, so after the next retry wait the full series of attempts
			// starts again.
			Form1.OPCLog.Error("IsaComRsiThread: No target alive found");
			connectTryCount = 0;
			connectRsiTryCount = 0;
			currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
		} // CommState_NoTargetAlive

		//***** CommState_Connected ***
		private void CommState_Connected()
		{
			// A communication error marks every project resource NOT_CONNECTED and updates them,
			// then moves to RETRY_CONNECTION and clears commError. Clearing it stops
			// IsStateMachineEventPending from reporting the old error.
			if (commError)
			{ // Was connected but communications error
				foreach (ResourceDescriptor res in resourcesInProject)
				{
                    ushort resNumber = res.ResNumber;
                    resourcesCommState[resNumber] = IsaCommunicationState.IsaComState_NOT_CONNECTED;
				}

				UpdateCommunicationStateMachineOfAllResources();
				currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
				commError = false;
			}
			else
			{
				// A pending resource state change switches to RES_STATE_MONITOR. In that state a
				// stop request is not acted on.
				if (ResEnterStateChange != 0) // If "Edit states" pushed, change to this state
				{ 
					currentCommState = IsaCommunicationState.IsaComState_RES_STATE_MONITOR;
				}
				else
				{
					UpdateCommunicationStateMachineOfAllResources();
				}
			}
		} // CommState_Connected
	}//end of class IsaComRsiThread

}//end of namespace
