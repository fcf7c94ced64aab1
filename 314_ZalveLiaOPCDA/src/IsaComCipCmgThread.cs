/*
 * Runs one worker loop per target that serves a queue of OPC requests over a CIP link,
 * reconnecting whenever the link drops and switching between the primary and secondary IP for
 * redundancy. Run connects through ConnectToCommunicationChannel and then ConnectToLogicalModule,
 * which does the dialog, password, RDCC and buffer-size handshake. It then hands the head of
 * opcRequestVarList to ExecuteIsaRequest, which completes that request and removes it from the
 * list. Every 20 seconds of a live link a keepalive goes out, and a missing reply becomes a
 * SocketException that fails the pending request and reconnects. targetRdcc, the buffer limits,
 * the redundancy flags and netRd are the state shared by these methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Net.Sockets;
using System.Threading;
using System.IO;

namespace ZalveLia.OPC.DA
{
	/// <summary>
	/// Worker thread for a CIP target: it overrides the base communication thread's loop, and the
	/// base transport hooks it does not use throw NotSupportedException.
	/// </summary>
	internal class IsaComCipCmgThread : IsaComCmgThread
	{
		/// <summary>
		/// Custom command code sent as the keepalive when redundancy is on; a reply string of
		/// "STANDBY" means the connected target is not the active one. ConnectToLogicalModule sends
		/// the same code as a literal.
		/// </summary>
		private const uint customCommand = 24;
		/// <summary>
		/// Result code placed on a request when the device or the connection fails it, in Run's
		/// catch blocks and in the failing branches of ExecuteIsaRequest.
		/// </summary>
		private const Softing.OPCToolbox.EnumResultCode DEVICE_ERROR_RESULT = unchecked((Softing.OPCToolbox.EnumResultCode)(-2147221499));

		/// <summary>
		/// Recreated on every connect attempt; its DialogVersion is passed to the start dialog
		/// request in ConnectToLogicalModule.
		/// </summary>
		private CipConnectAnswerFrame myRxConnect;
		/// <summary>
		/// Reader paired with MyNetStream for every request frame; CloseConnection closes it and
		/// sets it back to null.
		/// </summary>
		private BinaryReader netRd;
		/// <summary>
		/// Rebuilt with notificationID at the start of each connection pass and mirrored into the
		/// base myRxHeader.
		/// </summary>
		private CipCommonHeader _myRxHeader;
		private CipGenericAnswerBody myRxGeneric;
		/// <summary>
		/// Set on every successful handshake. It gates the failover keepalive and failover query
		/// (above 6), the buffer-size query (above 7) and user file download (7 or more), and it is
		/// returned by IsaTargetRdcc.
		/// </summary>
		private uint targetRdcc;
		/// <summary>
		/// Changed only by IsaWriteRedundancy requests, and only when a secondary address exists.
		/// </summary>
		private bool redondancyEnabled;
		/// <summary>
		/// Public mirror of usingSecondaryIP; only Run's finally block changes it, when the host is
		/// switched.
		/// </summary>
		private bool cmgUsingSecondaryIP;
		/// <summary>
		/// Holds the outcome of the last client-issued custom command so that later
		/// IsaGetCustomCommand* requests can read it. The keepalive uses its own object, so pings
		/// never overwrite these results.
		/// </summary>
		private readonly CipCustomCommand lastCustomCommandResults;
		/// <summary>
		/// Client request to force the secondary address; Run compares it with usingSecondaryIP on
		/// every pass of the inner loop.
		/// </summary>
		private bool _connectToSecondaryIP;

		public bool ConnectToSecondaryIP {
			get {return _connectToSecondaryIP;}
			set {_connectToSecondaryIP = value;}
		}
		public bool RedondancyEnabled {
			get {return redondancyEnabled;}
			set {redondancyEnabled = value;}
		}
		public bool CmgUsingSecondaryIP {
			get {return cmgUsingSecondaryIP;}
		}
		/// <summary>
		/// resourceNumber must be set before lastCustomCommandResults is built, because its
		/// constructor takes that value.
		/// </summary>
		public IsaComCipCmgThread (ResourceDescriptor theResInfo, IsaComList inputListOfRequest,
			                         ParamContainer theParams, Isa5Loader theSymbolsLoader,
		                               string configPassword, EventDescriptorFile theEventDescriptor)
			: base (theResInfo, inputListOfRequest, theParams, theSymbolsLoader, configPassword, theEventDescriptor)
		{
			notificationID = 4095;
			resourceNumber = 4095;
			CurrentDownloadedProjectFileName = "None";
			CurrentDownloadedProjectFilePercent = 0.0f;
			lastCustomCommandResults = new CipCustomCommand (resourceNumber);
			return ;
		}
		
		/// <summary>
		/// Every pass of the outer loop is one connection lifetime: connect, serve requests until
		/// the link fails or a switch is needed, then close, maybe swap host, wait one second and
		/// try again.
		/// </summary>
		public override void Run ()
		{
			Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + ", STARTED");
			bool somethingToSend, needToConnect;
			needToConnect = false;
			// Held for the whole run and released only in the outer finally, so a WaitOne on this
			// mutex elsewhere blocks until the loop has fully stopped.
			opcRequestVarList.MutexThreadEnd.WaitOne ();
			IsaRequest currentRequest = null;
			
			int iterations = 0;
			// Kept apart from lastCustomCommandResults so keepalive replies never replace results
			// the client asked for.
			CipCustomCommand pingCommand = new CipCustomCommand (resourceNumber);
			uint[] zeroArgs = new uint[4];
						
			try {
				while (! opcRequestVarList.StopThread) {
					try {
						// A fresh header per connection, so nothing read on a previous link
						// carries over.
						_myRxHeader = new CipCommonHeader (notificationID);
						myRxHeader = _myRxHeader;
						
						myRxGeneric = new CipGenericAnswerBody ();
					
						// The handshake runs only if the channel is up. An IOException during the
						// handshake marks the target as not running instead of leaving the pass.
						TargetRunning = ConnectToCommunicationChannel ();
						
						if (TargetRunning) {
							try {
								TargetRunning = ConnectToLogicalModule ();
							}
							catch (IOException) {
								TargetRunning = false;
							}
						}
                     									
						// Start of the current keepalive interval; it is reset after each probe.
						DateTime currentTime = DateTime.UtcNow;
						
						// The inner loop keeps going while the queue is not empty even when the
						// target is down. This lets ExecuteIsaRequest answer queued requests with
						// BAD_OUT_OF_SERVICE instead of leaving them waiting.
						do {
                            // If there are requests we want to send them immediately without sleeping. 
                            // If there arent requests then we should sleep because we dont have more work to do.
                            if (opcRequestVarList.Count > 0)
                            {
                                ++iterations;

                                // Only peeks at the head; ExecuteIsaRequest removes it.
                                // currentRequest stays set during the call so the catch blocks can
                                // fail it if an exception escapes.
                                currentRequest = opcRequestVarList[0];
                                // currentRequest not necessary is equal to opcRequestVarList[0]. It would be equal to opcRequestVarList[0] if we always exit from the loop
                                // by a break or an exception.
								ExecuteIsaRequest (currentRequest);
                                // Cleared after normal completion so a later exception does not
                                // fail a request that has already been answered.
                                currentRequest = null;
                            }
                            else
                            {
                                // Sleeps only when the queue is empty, so queued requests are
                                // served back to back.
                                Thread.Sleep(100);
                            }
							
							// Example: with currentTime at 0 s, the first pass at or after 20.0 s
							// sends one probe, and currentTime is reset after it, so the next
							// probe comes about 20 s later.
							if (((DateTime.UtcNow - currentTime).TotalSeconds >= 20.0) && TargetRunning) {
								// A failover-capable target (RDCC above 6) with redundancy on is
								// pinged with the custom command. Otherwise an RDCC query serves
								// as the keepalive.
								if (redondancyEnabled && (targetRdcc > 6)) {
									bool gotResponse = pingCommand.SendCustomCommand (MyNetStream, netRd, customCommand, zeroArgs, notificationID);
									if (!gotResponse) {
										// Raised on purpose so the SocketException handler fails
										// the pending request and marks the target down.
										throw new System.Net.Sockets.SocketException ();
									}
									else if (pingCommand.ReturnCodeString == "STANDBY") {
										// we are connected to remote secondary
										if (usingSecondaryIP) {
											Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", Connected target (secondary IP) is no longer ACTIVE");
											// While on the secondary, a STANDBY reply triggers a
											// switch back to the primary unless the client forces
											// the secondary.
											if (!ConnectToSecondaryIP) {
												needToConnect = true;
											}
										}
										else {
											Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", Connected target (primary IP) is no longer ACTIVE");
											// While on the primary, a STANDBY reply always
											// triggers a switch to the secondary.
											needToConnect = true;
										}
									}
								}
								else {
									// Without failover the RDCC request only proves the link still
									// answers; its value is not stored.
									CipResourceGetRdcc theRdccRequest = new CipResourceGetRdcc ();
									bool gotResponse = theRdccRequest.SendResourceGetRdcc (MyNetStream, netRd, notificationID);
									
									// In this case socket exception caught in run is ok we need to re-estalish
									if ( ! gotResponse) {
										Form1.OPCLog.Error ("Failure to Get Response for Resource Get RDCC, timeout, throwing Exception for Cleanup ");
										throw new System.Net.Sockets.SocketException();
									}
								}
								currentTime = DateTime.UtcNow;
							}

							// Client forces the secondary while the primary is in use: leave the
							// inner loop so the finally block switches host.
							if ((ConnectToSecondaryIP) &&
							    (redondancyEnabled) &&
							    isSecondaryIP &&
							    (!usingSecondaryIP)) {
								needToConnect = true;
							}

							// Redundancy turned off while on the secondary: reconnect, which swaps
							// back to the primary.
							if ((!redondancyEnabled) &&
							    (usingSecondaryIP) &&
							    isSecondaryIP) {
								needToConnect = true;
							}

							somethingToSend = (opcRequestVarList.Count == 0) ? false : true ;
						}
						// Exit when stopping, when a host switch is due, or when the target is
						// down and the queue is empty.
						while ( (! opcRequestVarList.StopThread) && 
						       ((! needToConnect) && (TargetRunning || somethingToSend))) ;

						if(TargetRunning)
						{
							// The stop dialog is sent only on a live link; after a failure the
							// connection is just closed in finally.
							SendCipStopDialogRequest(MyNetStream, netRd);
						}
					} catch(ThreadAbortException t) {
						// Setting StopThread ends the outer loop. The runtime raises the abort
						// again after this block, and the outer finally still releases the mutex.
						opcRequestVarList.StopThread = true;
						t.GetHashCode();
						Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + ", Aborted Thread Occured");
					} catch(SocketException s) {
						Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", SocketException :" + s.ToString());
						
						// Fails the in-flight request: BAD_COMM_FAILURE quality, typed by the
						// element's original type for bit fields and by its simple type otherwise,
						// plus the device error result. The Count check keeps RemoveAt from
						// throwing on an empty list.
						if(currentRequest != null) {
							ReadWriteRequest answer;
							if (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).isBitField) {
								answer = new ReadWriteRequest (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ElementOriginalType);
							}
							else {
								answer = new ReadWriteRequest (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).IsaVarIXLSimpleType);
							}
							answer.Quality = Softing.OPCToolbox.EnumQuality.BAD_COMM_FAILURE;
							GiveAnAnswerToOpcServer (currentRequest, answer);
							// We need to return a failre to the OPC client
							currentRequest.Result = DEVICE_ERROR_RESULT ;
							currentRequest.Complete ();
							if(opcRequestVarList.Count > 0) {
								opcRequestVarList.RemoveAt (0);
							}
							currentRequest = null;
						}
						
						// After the in message, we asked for an out message
						// We did not get the two messages
						TargetRunning = false;
						
						// Automatic failover: when the secondary is not being forced, redundancy
						// is on and a secondary exists, any link failure flips the host for the
						// next pass. For example, a primary drop leads to a reconnect on the
						// secondary.
						if ((!ConnectToSecondaryIP) &&
						    (redondancyEnabled) &&
						    isSecondaryIP) {
							needToConnect = true;
						}
						
					} catch(IOException i) {

						i.GetHashCode();
						Form1.OPCLog.Error ("IsaComCipCmgThread: Catching IOException: " + i.Message);

						// Same failure handling as for SocketException: answer and complete the
						// in-flight request, then mark the target down.
						if(currentRequest != null) {
							ReadWriteRequest answer;
							if (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).isBitField) {
								answer = new ReadWriteRequest (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ElementOriginalType);
							}
							else {
								answer = new ReadWriteRequest (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).IsaVarIXLSimpleType);
							}
							answer.Quality = Softing.OPCToolbox.EnumQuality.BAD_COMM_FAILURE;
							GiveAnAnswerToOpcServer (currentRequest, answer);
							// We need to return a failre to the OPC client
							currentRequest.Result = DEVICE_ERROR_RESULT ;
							currentRequest.Complete ();
							if(opcRequestVarList.Count > 0) {
								opcRequestVarList.RemoveAt (0);
							}
							currentRequest = null;
						}
						
						// After the in message, we asked for an out message
						// We did not get the two messages
						TargetRunning = false;

						// Same failover rule as in the SocketException handler.
						if ((!ConnectToSecondaryIP) &&
						    (redondancyEnabled) &&
						    isSecondaryIP) {
							needToConnect = true;
						}
					} catch(Exception e) {
						Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", Generic Exception :" + e.ToString());
						
						// Same handling for any other exception, which also writes a mini dump
						// below.
						if(currentRequest != null) {
							ReadWriteRequest answer;
							if (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).isBitField) {
								answer = new ReadWriteRequest (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ElementOriginalType);
							}
							else {
								answer = new ReadWriteRequest (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).IsaVarIXLSimpleType);
							}
							answer.Quality = Softing.OPCToolbox.EnumQuality.BAD_COMM_FAILURE;
							GiveAnAnswerToOpcServer (currentRequest, answer);
							// We need to return a failre to the OPC client
							currentRequest.Result = DEVICE_ERROR_RESULT ;
							currentRequest.Complete ();
							if(opcRequestVarList.Count > 0) {
								opcRequestVarList.RemoveAt (0);
							}
							currentRequest = null;
						}
						
						// After the in message, we asked for an out message
						// We did not get the two messages
						TargetRunning = false;

						if ((!ConnectToSecondaryIP) &&
						    (redondancyEnabled) &&
						    isSecondaryIP) {
							needToConnect = true;
						}
						OpcCrashDump.CreateMiniDump (this.ToString() + "1");
					} finally {
						// The host swap and the one-second back-off are skipped while stopping, so
						// shutdown is not delayed.
						if (! opcRequestVarList.StopThread) {
                            if (! TargetRunning) {
								Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", Connection lost");
							}
							if (needToConnect) {
								Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", Will change IP address");
								// needToConnect always toggles between the two addresses, whatever
								// set it; it never picks a particular one.
								if (usingSecondaryIP) {
									hostName = primaryIP;
									usingSecondaryIP = false;
									cmgUsingSecondaryIP = false;
								}
								else {
									hostName = secondaryIP;
									usingSecondaryIP = true;
									cmgUsingSecondaryIP = true;
								}
							}
                            Thread.Sleep(1000);
                        }
						// Per-connection state is reset and the link closed on every exit from a
						// pass, so the next pass starts from scratch.
						opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
						TargetRunning = false;
						needToConnect = false;
						CloseConnection();
					}
				}	// end of the outside while
			} catch (Exception exc) {
				Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", Exception outside of the main loop:" + exc.ToString());
			} finally {
                // Runs even after an abort or an exception outside the loop, so anyone waiting on
                // MutexThreadEnd is always released.
                opcRequestVarList.MutexThreadEnd.ReleaseMutex();
				Form1.OPCLog.Debug ("IsaComCipCmgThread: IP:" + hostName + ", STOPPED");
			}
		}
		
		/// <summary>
		/// Closes the base connection first, then the reader. Setting netRd to null lets this run
		/// again safely at the end of every pass.
		/// </summary>
		protected override void CloseConnection () {
			base.CloseConnection ();
			if(netRd != null) {
				netRd.Close ();
				netRd = null;
			}
		}
		
		/// <summary>
		/// Run drives the connection directly, so this base state-machine hook is never used here
		/// and throws if called.
		/// </summary>
		protected override void UpdateCommunicationStateMachine ()
		{
            throw new System.NotSupportedException();
        }
		protected override bool IsStateMachineEventPending ()
		{
            throw new System.NotSupportedException();
        }
		
		/// <summary>
		/// Builds a fresh answer frame and reports whether the device connection is up. Any
		/// exception is logged and returned as false, which Run treats as the target being down.
		/// </summary>
		protected override bool ConnectToCommunicationChannel ()
		{
            try
            {
                myRxConnect = new CipConnectAnswerFrame();
                return IDeviceConnect.IsConnected();
            }
            catch (SocketException s)
            {
                Form1.OPCLog.Info("GetTcpCommunicationChannel: SocketException :" + s.ToString());
                string messageException = s.Message;
                return false;
            } catch(Exception exc) {
                Form1.OPCLog.Info("GetTcpCommunicationChannel: Exception :" + exc.ToString());
                string messageException = exc.Message;
                return false;
            }
		}
		
		/// <summary>
		/// Handshake order: start dialog, password check if one is configured, RDCC query, failover
		/// status when RDCC is above 6, buffer sizes when RDCC is above 7. A failed step returns
		/// false and Run then treats the target as down.
		/// </summary>
		protected override bool ConnectToLogicalModule ()
		{
			// On failure the base class field retCheck is what gets logged.
			if (SendCipStartDialogRequest(MyNetStream, netRd, resourceNumber, myRxConnect.DialogVersion)) {
				Form1.OPCLog.Info ("IsaComCipCmgThread: START DIALOG DONE,  resNumber:" + resourceNumber + " server IP:" + hostName);
			}
			else {
				Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", START DIALOG ERROR: " + retCheck);
				return false;
			}

			// Check the password -- found in base class
			if (password.Length > 0) {
				CipPasswordCheck passwordCheck = new CipPasswordCheck ();
				if (passwordCheck.SendPasswordCheck (MyNetStream, netRd, password, notificationID)) {
					Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + " Target is password protected, password set OK");
					}
				else {
					Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + " Target is password protected, password set ERROR");
					return false;
				}
			}
			else {
				Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + " Target is NOT password protected");
			}

			CipResourceGetRdcc rdccResult = new CipResourceGetRdcc ();
			if (! rdccResult.SendResourceGetRdcc (MyNetStream, netRd, notificationID)) {
				Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", Get resource RDCC ERROR: " + rdccResult.RetCheck);
				return false;
			}
			targetRdcc = rdccResult.ResourceRdcc;
			Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + ", Target RDCC = " + targetRdcc);
			// The failover status query only informs the log; a failed send does not stop the
			// handshake.
			if (targetRdcc > 6) {
				CipCustomCommand setTargetActiveCommand = new CipCustomCommand (resourceNumber);
				uint[] zeroArgs  = {0, 0, 0, 0};
				if (setTargetActiveCommand.SendCustomCommand (MyNetStream, netRd, 24, zeroArgs, notificationID)) {
					Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + ", Failover status: " + setTargetActiveCommand.ReturnCodeString);
				}
			}

			// The defaults stay in force for targets with RDCC of 7 or less.
			serverToClientMaxSize = DEFAULT_SERVER_TO_CLIENT_SIZE;
			clientToServerMaxSize = DEFAULT_CLIENT_TO_SERVER_SIZE;
			if (targetRdcc > 7) {
				CipGetIxlBufferSize bufferSizes = new CipGetIxlBufferSize ();
				if (! bufferSizes.SendGetIxlBufferSize (MyNetStream, netRd, notificationID)) {
					Form1.OPCLog.Error ("IsaComCipCmgThread: GetIxlBufferSize ERROR: " + bufferSizes.RetCheck);
					return false;
				}
				serverToClientMaxSize = bufferSizes.ServerToClientBufferSize;
				clientToServerMaxSize = bufferSizes.ClientToServerBufferSize;
			}
			
			Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + ", Target buffer size server to client = " + serverToClientMaxSize +
			                   ", client to server = " + clientToServerMaxSize);

			//make sure max size is less than max size supported by this class
			if (serverToClientMaxSize > 50) {
				serverToClientMaxSize -= 50;
			}
			if (clientToServerMaxSize > 50) {
				clientToServerMaxSize -= 50;
			}			
			return true;
		}
		/// <summary>
		/// Password handling is done inline in ConnectToLogicalModule, so this hook throws.
		/// </summary>
		protected override bool IsTargetPasswordProtected ()
		{
           throw new System.NotSupportedException();
        }
		protected override void GetTargetInformation ()
		{
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// Header, footer and minimum-size hooks are not used by this class and throw if called.
		/// </summary>
		protected override uint GetNetworkHeaderSize()
		{
            throw new System.NotSupportedException();

        }
		protected override uint GetNetworkFooterSize()
		{
            throw new System.NotSupportedException();

        }
		protected override uint GetNetworkServerToClientMinSize()
		{
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// Connection setup is done through ConnectToCommunicationChannel, so the base socket hooks
		/// throw.
		/// </summary>
		protected override bool OpenConnection(string host, int port, System.AsyncCallback requestCallback, object state)
		{
            throw new System.NotSupportedException();
        }

        protected override IAsyncResult BeginConnect(string host, int port, System.AsyncCallback requestCallback, object state)
        {
		    throw new System.NotSupportedException();
        }
        protected override bool Connect(string host, int port)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Returns null; this class sends everything through MyNetStream and netRd, not through a
        /// client object.
        /// </summary>
        protected override IClient GetNetworkClient() {
         
            return null;
        }

		protected override NetworkStream GetNetworkStream()
		{
            return null;
        }


		/// <summary>
		/// Frames are written and read by the Cip* request classes, so the base I/O hooks throw.
		/// </summary>
		protected override void Write(IConnectionProvider connectionProvider, byte[] buffer, int offset, int size)
		{
            throw new System.NotSupportedException();
		}

		protected override void ReadHeaderFromNet(IConnectionProvider connectionProvider, BinaryReader br, IHeaderSerialization theRxHeader)
		{
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// Handles one request by transaction type. Every branch completes the request and removes
		/// index 0, so the caller must pass the list's head. The branches answered from cached
		/// state come before the TargetRunning test, so they still work while the target is
		/// offline. Moving that test higher would make them fail when disconnected.
		/// </summary>
		private void ExecuteIsaRequest (IsaRequest theRequest)
		{
			// Deal with redundancy
			if (theRequest.IsaTransactionType == EtcpRequestCode.IsaWriteRedundancy) {
				if (theRequest.Value != null) {
					// Without a secondary address the request is only logged, but it is still
					// completed with result 0.
					if (! isSecondaryIP) {
						Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", Cannot change redundancy, no secondary address");
					}
					else if (((Boolean)theRequest.Value.Data)) {
						RedondancyEnabled = true;
						Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", Redundancy enabled");
					}
					else {
						RedondancyEnabled = false;
						Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", Redundancy disabled");
					}
				}
				theRequest.Result = 0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt (0);
			}
			// Is target password protected
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaIsPasswordProtected) {
				// This class always reports the target as not password protected.
				theRequest.Value = new Softing.OPCToolbox.ValueQT (false, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = 0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt (0);
			}
			// CIP added (RDCC between 4 and 7)
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaTargetRdcc) {
				theRequest.Value = new Softing.OPCToolbox.ValueQT (targetRdcc, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				
				theRequest.Result = 0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt (0);
			}
			// Deal with redundancy read
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaReadRedundancy) {
				theRequest.Value = new Softing.OPCToolbox.ValueQT (redondancyEnabled, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = 0 ;
				theRequest.Complete ();
				opcRequestVarList.RemoveAt (0);
			}
            else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaUseSecondaryIP) {
				if (theRequest.Value != null) {
					if (! isSecondaryIP) {
						Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", Cannot force secondary IP, no secondary address");
					}
					else if (((Boolean)theRequest.Value.Data)) {
						ConnectToSecondaryIP = true;
						Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", Forcing secondary IP");
					}
					else {
						ConnectToSecondaryIP = false;
						Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", Stop forcing secondary IP");
					}
				}
				theRequest.Result = 0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt (0);
			}
			// Get state of custom command
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetCustomCommandServerState) {
				theRequest.Value = new Softing.OPCToolbox.ValueQT (lastCustomCommandResults.ServerState,
				                                                   Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = 0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt (0);
			}
			// Get custom command return code
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetCustomCommandReturnCode) {
				theRequest.Value = new Softing.OPCToolbox.ValueQT (lastCustomCommandResults.ReturnCode,
				                                                   Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = 0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt (0);
			}
			// Get custom command return code string
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetCustomCommandReturnCodeString) {
				theRequest.Value = new Softing.OPCToolbox.ValueQT (lastCustomCommandResults.ReturnCodeString,
				                                                   Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = 0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt (0);
			}
			// Read redundancy IP setting
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaReadUseSecondaryIP) {
				theRequest.Value = new Softing.OPCToolbox.ValueQT (ConnectToSecondaryIP, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = 0 ;
				theRequest.Complete ();
				opcRequestVarList.RemoveAt (0);
			}
			else if ((! TargetRunning) && (theRequest.IsaTransactionType != EtcpRequestCode.IsaIsTargetAlive)) {
				// Cannot do this, target not connected
				ReadWriteRequest answer;
				if (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).isBitField) {
					answer = new ReadWriteRequest (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).ElementOriginalType);
				}
				else {
					answer = new ReadWriteRequest (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaVarIXLSimpleType);
				}
				answer.Quality = Softing.OPCToolbox.EnumQuality.BAD_OUT_OF_SERVICE;
				GiveAnAnswerToOpcServer (theRequest, answer);
				theRequest.Result = (Softing.OPCToolbox.EnumResultCode)0 ;
				theRequest.Complete ();
				opcRequestVarList.RemoveAt (0);
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetActiveResList) {
				// First request split GetActiveResList in two pars.
				//	First request is for IsaComCipCmgThread to initiate GET_ACTIVE_RESOURCE_LIST command to PLC
				//  Second request is to have IsaComCipCmgThread return the data to OPC server.
				//  Cannot be done atomically because we must stay responsive to incoming data.
				CipGetActiveResourceList getActiveList = new CipGetActiveResourceList ();
				// On a send failure the request keeps its old Value and still completes with
				// result 0.
				if (! getActiveList.SendGetActiveResourceList (MyNetStream, netRd, notificationID)) {
					Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", GET ACTIVE RESOURCE LIST ERRRO: " + getActiveList.RetCheck);
				}
				else {
					string activeResStr = "";
					// Reads NextActiveResource once per counted entry. Example: a count of 2 with
					// resources 1 and 3 gives "Res=1,Res=3,", trailing comma included.
					for (ushort elements = getActiveList.ActiveResourceCount ; elements > 0 ; elements--) {
						ushort nextOne = getActiveList.NextActiveResource;
						activeResStr += "Res=";
						activeResStr += nextOne.ToString();
						activeResStr += ",";
					}
					theRequest.Value = new Softing.OPCToolbox.ValueQT(activeResStr, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				}
				opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				theRequest.Result = 0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt(0);	
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredResList) {
				// First request split GetStoredResList in two pars.
				//	First request is for IsaComCipCmgThread to initiate GET_STORED_RESOURCE_LIST command to PLC
				//  Second request is to have IsaComCipCmgThread return the data to OPC server.
				//  Cannot be done atomically because we must stay responsive to incoming data.
				CipGetStoredResourceList getStoredList = new CipGetStoredResourceList ();
				// Same pattern as the active list: on failure the old Value is kept and the result
				// is 0.
				if (! getStoredList.SendGetStoredResourceList (MyNetStream, netRd, notificationID)) {
					Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", GET STORED RESOURCE LIST ERROR: " + getStoredList.RetCheck);
				}
				else {
					string storedResStr = "";
					// Example: a count of 1 with resource 5 gives "Res=5,".
					for (ushort elements = getStoredList.StoredResourceCount ; elements > 0 ; elements--) {
						ushort nextOne = getStoredList.NextStoredResource;
						storedResStr += "Res=";
						storedResStr += nextOne.ToString();
						storedResStr += ",";
					}
					theRequest.Value = new Softing.OPCToolbox.ValueQT(storedResStr, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				}
				opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				theRequest.Result = 0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt(0);	
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetSystemEvents) {
				// First request split GetSystemEvents in two pars.
				//	First is for IsaComCipCmgThread to initiate GET_EVENT_LIST command to PLC
				//  Second request is to have IsaComCipCmgThread return an array of string to OPC server.
				//  Cannot be done atomically because we must stay responsive to incoming data.
				if (GetAndFormatSystemEvents(theRequest)) {
					Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + ", Got and format System Events successfully");
					string allEvents = "";
					theRequest.Value = new Softing.OPCToolbox.ValueQT(allEvents, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				}
				else {
					theRequest.Value = new Softing.OPCToolbox.ValueQT(theRequest.Value.Data, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);
				}
				opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				theRequest.Result = 0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt(0);	
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCustomCommand) {
				// In the OPC client, find first the index, followed by up to four uint parameters
				//    they should be comma seperated
				//  Ex:  write C=8 for REPORT_RESULT
				//    Ex:  Write C=29,18,0,0,0 for SET_FAILOVER_STATUS_ACTIVE
				//  R is sent to the client
				string theCommandString = ((string)theRequest.Value.Data).ToUpperInvariant();
				string substring = "BadFood";
				uint command = 0;
				uint[] args = {0, 0, 0, 0};
				if (theCommandString.Contains ("C=")) {
					theCommandString =  theCommandString.Remove (0, theCommandString.IndexOf("=")+1);
					if (theCommandString.Contains (",")) {
						substring = theCommandString.Remove (theCommandString.IndexOf(","));
						command = Convert.ToUInt32(substring);
					}
					else {
						command = Convert.ToUInt32(theCommandString);
					}
					// Get parameters to Custom Command
					int argNum = 0;
					while (theCommandString.Contains(",")) {
						theCommandString =  theCommandString.Remove (0, theCommandString.IndexOf(",")+1);
						if (theCommandString.Contains (",")) {
							substring = theCommandString.Remove (theCommandString.IndexOf(","));
							args[argNum] = Convert.ToUInt32(substring);
							argNum++;
						}
						else {
							args[argNum] = Convert.ToUInt32(theCommandString);
							argNum++;
						}					
					}
				}
				// Sent through lastCustomCommandResults so that ServerState, ReturnCode and
				// ReturnCodeString can be read back by later requests.
				if (lastCustomCommandResults.SendCustomCommand(MyNetStream, netRd, command, args, notificationID)) {
					Form1.OPCLog.Info ("IsaComCipCmgThread, Sent custom command successfully.");
					string substring2 = "";
					theRequest.Value = new Softing.OPCToolbox.ValueQT(substring2, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);					
					theRequest.Result = 0;
					
				}
				else {
					Form1.OPCLog.Error ("IsaComCipCmgThread, Sent custom command fails.");
					theRequest.Value = new Softing.OPCToolbox.ValueQT(theRequest.Value.Data, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);					
					theRequest.Result = DEVICE_ERROR_RESULT;
				}
				opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				theRequest.Complete ();
				opcRequestVarList.RemoveAt (0);
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCreateResource) {
				// Use the resource list (comma seperated string of resource numbers) from the OPC client to 
				//	start executing  those resources numbers in resource list string.
				//  returns an int to let the OPC client know that the resource is starting 
				CipLaunchResource myLaunchResource =  new CipLaunchResource ();
				// Value.Data must hold a boxed ushort, because unboxing to a different type throws
				// InvalidCastException. An empty resource list string is sent.
				ushort resNum = (ushort)theRequest.Value.Data;
				string resList = "";
				if (myLaunchResource.SendLaunchResource (MyNetStream, netRd, resNum, resList, notificationID)) {
					Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + ", Launched kernel");					
						theRequest.Value = new Softing.OPCToolbox.ValueQT (0, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);					
						theRequest.Result = 0 ;
				}
				else {
					Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", LAUNCH RESOURCE ERROR: " + myLaunchResource.RetCheck);
					theRequest.Value = new Softing.OPCToolbox.ValueQT (0, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);					
					theRequest.Result = DEVICE_ERROR_RESULT ;
				}
				opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				theRequest.Complete ();
				opcRequestVarList.RemoveAt (0);
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaIsTargetAlive) {
				theRequest.Value = new Softing.OPCToolbox.ValueQT (TargetRunning, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = 0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt (0);
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaKillResource) {
				// Uses the resource number sent by the OPC client to terminate that resources number (as long as its not zero).
				//  I'd return an int to at that time to let the OPC client know if the termination was successfull.
				CipTerminateResource myTerminateResource = new CipTerminateResource ();
				// Same unboxing rule: the client must write a ushort resource number.
				ushort resNum = (ushort)theRequest.Value.Data;
				if (myTerminateResource.SendTerminateResource (MyNetStream, netRd, resNum, notificationID)) {
					Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + ", Terminate resource");					
						theRequest.Value = new Softing.OPCToolbox.ValueQT (0, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);					
						theRequest.Result = 0 ;
				}
				else {
					Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", TERMINATE RESOURCE ERROR: " + myTerminateResource.RetCheck);
					theRequest.Value = new Softing.OPCToolbox.ValueQT (0, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);					
					theRequest.Result = DEVICE_ERROR_RESULT ;
				}
				opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				theRequest.Complete ();
				opcRequestVarList.RemoveAt (0);
			}
			// Let the user download all User Files to the target
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaDownloadUserFiles) {
				// Older targets (RDCC below 7) are refused without contacting the device.
				if (targetRdcc >= 7) {
					if (DownloadUserFiles(theRequest)) {
						string substring = "empty";
						theRequest.Value = new Softing.OPCToolbox.ValueQT(substring, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
						theRequest.Result = 0;
					}
					else {
						Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", Download User Files ERROR");
						theRequest.Value = new Softing.OPCToolbox.ValueQT(theRequest.Value.Data, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);
						theRequest.Result = DEVICE_ERROR_RESULT;
					}
				}
				else {
					Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", Downloaded User Files ERROR, target too old");
					theRequest.Value = new Softing.OPCToolbox.ValueQT(theRequest.Value.Data, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);
					theRequest.Result = DEVICE_ERROR_RESULT;
				}
				opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				theRequest.Complete ();
				opcRequestVarList.RemoveAt (0);
			}
			// Send storage cleanup command to the target
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaStorageCleanup) {
				// The outcome is returned as the value 0 with GOOD or BAD quality, plus the device
				// error result on failure.
				CipStorageCleanup myStorageCleanup = new CipStorageCleanup ();
				if (myStorageCleanup.SendStorageCleanup (MyNetStream, netRd, notificationID)) {
					Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + ", Resource Storage Cleanup");					
						theRequest.Value = new Softing.OPCToolbox.ValueQT (0, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);					
						theRequest.Result = 0 ;
				}
				else {
					Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", Resource Storage Cleanup ERROR: " + myStorageCleanup.RetCheck);
					theRequest.Value = new Softing.OPCToolbox.ValueQT (0, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);					
					theRequest.Result = DEVICE_ERROR_RESULT;
				}
				opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				theRequest.Complete ();
				opcRequestVarList.RemoveAt (0);
				
			}
			// Request on data from a resource, auto updates on client side 
			//   Don't change, modified in CipResHelper.cs
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredCrc) {
				// The resource number comes from the address space element, not from the request
				// value. A failed query gives BAD quality but still result 0.
				ushort resNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
				CipResourceGetInfo myResInfo = new CipResourceGetInfo ();
				if (myResInfo.SendResourceGetInfo (MyNetStream, netRd, resNb, notificationID)) {
                    theRequest.Value = new Softing.OPCToolbox.ValueQT(myResInfo.ResourceCrc, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
                }
				else {
					Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + 
                                        ", Resource Get Info IsaGetStoredCrc ERROR: " + myResInfo.RetCheck);
					theRequest.Value = new Softing.OPCToolbox.ValueQT (0, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);
				}
				opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				theRequest.Result = 0;
				theRequest.Complete ();
				opcRequestVarList.RemoveAt (0);
			}
			// Request on data from a resource, auto updates on client side 
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredVersion) {
				ushort resNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
				CipResourceGetInfo myResInfo = new CipResourceGetInfo ();
				if (myResInfo.SendResourceGetInfo (MyNetStream, netRd, resNb, notificationID)) {
                    theRequest.Value = new Softing.OPCToolbox.ValueQT(myResInfo.CompileVersion, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				}
				else {
					Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", Resource Get Info IsaGetStoredVersion ERROR: " + myResInfo.RetCheck);
					theRequest.Value = new Softing.OPCToolbox.ValueQT (0, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);
				}
				opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				theRequest.Result = 0;
				theRequest.Complete ();
				opcRequestVarList.RemoveAt (0);
			}
			// Request on data from a resource, auto updates on client side 
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaGetStoredDate) {
				ushort resNb = ((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).IsaTargetResNb;
				CipResourceGetInfo myResInfo = new CipResourceGetInfo ();
				if (myResInfo.SendResourceGetInfo (MyNetStream, netRd, resNb, notificationID)) {
					// CompileDate is in seconds from TIME_T_REF, and there are 10,000,000 ticks
					// per second. Example: 86400 becomes 864,000,000,000 ticks, which is one day
					// after TIME_T_REF.
					long compileDate = myResInfo.CompileDate;
					compileDate *= 10000000;
					compileDate += TIME_T_REF.Ticks;
					DateTime theTime = new DateTime(compileDate);
					
					theRequest.Value = new Softing.OPCToolbox.ValueQT (theTime, Softing.OPCToolbox.EnumQuality.GOOD, DateTime.UtcNow);
				}
				else {
					Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", Resource Get Info IsaGetStoredDate ERROR: " + myResInfo.RetCheck);
					theRequest.Value = new Softing.OPCToolbox.ValueQT (0, Softing.OPCToolbox.EnumQuality.BAD, DateTime.UtcNow);
				}
				opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
				theRequest.Result = 0;
				theRequest.Complete ();
				opcRequestVarList.RemoveAt (0);
			}
			else {
                // Unknown types are logged and completed with result 0, so the queue never stalls
                // on them.
                Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", This Request is unknown:" + theRequest.AddressSpaceElement.ItemId + "  Type=" + theRequest.TransactionType);
                theRequest.Result = (Softing.OPCToolbox.EnumResultCode)0 ;
				theRequest.Complete () ;
				opcRequestVarList.RemoveAt (0);
			}
			// Done after every branch, even those that already set it, so the list is always IDLE
			// when this method returns.
			opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
		}

		/// <summary>
		/// Takes a file or directory path from the request value and sends each file as an init
		/// request followed by chunked packets. A path that does not exist is logged and returns
		/// true, and so does an empty directory. errored is never cleared, so one failed file makes
		/// the whole call return false.
		/// </summary>
		private Boolean DownloadUserFiles (IsaRequest theRequest)
		{
			string theValue = (string) theRequest.Value.Data;
			string theDir = "";
			string theFile = "";
			// Embedded null characters from the client string are stripped before the path is
			// checked.
			if (theValue.Contains("\0")) {
				theValue = theValue.Replace("\0","");
				}
			if(! Directory.Exists(theValue)) {
				if(! File.Exists(theValue)) {
					Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", DOWNLOAD USER FILE , file or directory not found:" + theValue);
					return true;
				}
				else {
					theFile = theValue;
				}
			}
			else {
				theDir = theValue;
			}

			Boolean success = false;
			Boolean errored = false;
			String[] theFiles;
			if(theDir.Length > 0) {
				theFiles = Directory.GetFiles (theValue);
				if (theFiles.Length == 0 ) {
					Form1.OPCLog.Warn ("IsaComCipCmgThread: IP:" + hostName + ", DOWNLOAD USER FILE,  no file found in directory:" + theDir);
					success = true;
				}
			}
			else {
				theFiles = new String[1];
				theFiles[0] = theFile;
			}
			string nameOnly;
			CipDownloadFileInit myInit;
			foreach(string nextFile in theFiles) {
				// Example: "C:\\a\\b.bin" gives "\\b.bin" after Remove, and dropping the leading
				// backslash leaves "b.bin". A name with no separator is used as it is.
				int separatorIndex = nextFile.LastIndexOf("\\");
				nameOnly = (separatorIndex >= 0) ? nextFile.Remove(0, separatorIndex) : nextFile;
				if(nameOnly.Contains ("\\")) {
					nameOnly = nameOnly.Remove (0,1);
				}
				// must request a file id from target first
				myInit = new CipDownloadFileInit (nameOnly);
				if (! myInit.SendDownloadFileInit (MyNetStream, netRd, notificationID)) {
					errored = true;
					success = false;
				}
				if(! errored) {
					// Get File Size and keep track of file id and current offset
					FileInfo file = new FileInfo (nextFile);
					uint offset = 0 ;
					uint bytesRemaining = (uint)file.Length;
					uint bytesToSend = 0;
					// The whole file is read into memory and copied into an ArrayList so each
					// chunk can be sliced out by offset.
					byte[] fileContents = new byte[file.Length];
					BinaryReader theInputFile = new BinaryReader (file.OpenRead());
					theInputFile.Read(fileContents, 0, (int)file.Length);
					ArrayList arrayListReady = new ArrayList(fileContents);
					CipDownloadFilePacket subsetOfFile = new CipDownloadFilePacket (nameOnly, (uint)file.Length);
					CurrentDownloadedProjectFileName = nameOnly;
					CurrentDownloadedProjectFilePercent = 0.0f;
					
					// Chunks are at most clientToServerMaxSize. Example: 2500 bytes with a limit
					// of 974 are sent as 974, 974 and 552 bytes, at offsets 0, 974 and 1948.
					while((bytesRemaining > 0) && (!errored)) {
						bytesToSend = bytesRemaining;
						if(bytesRemaining > clientToServerMaxSize) {
							bytesToSend = clientToServerMaxSize;
						}
						byte[] encapsulatedFileContents = new byte[bytesToSend];
						arrayListReady.CopyTo((int)offset, encapsulatedFileContents, 0, (int)bytesToSend);
						if(!subsetOfFile.SendDownloadFilePacket (MyNetStream, netRd, offset, encapsulatedFileContents,
						                                         notificationID)) {
							bytesRemaining = 0;
							errored = true;
							Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", DOWNLOAD USER FILE PACKET ERROR: " + subsetOfFile.RetCheck);
						}
						else {
							bytesRemaining -= bytesToSend;
							offset += bytesToSend;
							// Progress as a percentage of file length; after the first 974 of 2500
							// bytes it reads 38.96.
							CurrentDownloadedProjectFilePercent = (((float)offset)/(float)(file.Length))*100.0f;
						}
					}
					success = (errored)?false:true;
					theInputFile.Close();
					if(success) {
						Form1.OPCLog.Info ("IsaComCipCmgThread: IP:" + hostName + ", Download User File successfully, File=" + nameOnly);
					}
				}
			}
			return success;
		}

		/// <summary>
		/// Needs a loaded event descriptor, and returns false without one. It then repeats the
		/// event list request until the target reports no events remaining, and returns false on
		/// the first failed request.
		/// </summary>
		private Boolean GetAndFormatSystemEvents (IsaRequest theRequest)
		{
			if (myEventDescriptor != null) {
				if (! myEventDescriptor.FileOK) {
					Form1.OPCLog.Error ("IsaComCipCmgThread: GET EVENT LIST ERROR: No event descriptor file loaded");
					return false;
				}
			}
			else {
				return false;
			}
			CipGetEventList myEventList = new CipGetEventList ();
			do {
				if (! myEventList.SendGetEventList (MyNetStream, netRd, notificationID)) {
					Form1.OPCLog.Error ("IsaComCipCmgThread: IP:" + hostName + ", GET EVENT LIST ERROR: " + myEventList.RetCheck);
					return false;
				}
			} while (myEventList.EventCountRemaining > 0);
			return true;
		}

		/// <summary>
		/// Rest access is not used by this class; both hooks throw.
		/// </summary>
		protected override bool GetIxlRestAccess (EtcpRequestCode theRequest)
		{
			throw new System.NotSupportedException();
		}

		protected override bool ReleaseIxlRestAccess ()
		{
			throw new System.NotSupportedException();
		}
    }
}
