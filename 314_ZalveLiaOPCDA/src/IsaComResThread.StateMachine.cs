/*
 * Runs one worker thread per resource connection: it drives a communication state machine and
 * serves OPC request queues against the target. Run holds the request list's end mutex for its
 * whole life. It calls UpdateCommunicationStateMachine on each pass, inline or on a background
 * Task once a retry has been seen. While the state is RES_RUNNING or RES_NOT_RUNNING, it drains
 * queued requests, then one read packet, then housekeeping. In other states, queued requests are
 * answered as out of service, and socket or I/O failures flush the queue and set commError before
 * the connection is closed and rebuilt. The connect methods ping, open TCP, start a dialog, handle
 * a password and read the target's state, capabilities and buffer sizes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ZalveLia.Opc.Api;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Server;
 
namespace ZalveLia.OPC.DA
{
	internal abstract partial class IsaComResThread : IsaComThread
	{
		/// <summary>
		/// Thread body with two loops: the outer loop runs until StopThread is set, and each pass
		/// runs an inner loop until the state is STOPPED. The outer finally releases the end mutex
		/// on every exit path, so the next worker waiting on it can start.
		/// </summary>
		public override void Run() {
			Form1.OPCLog.Info("IsaComResThread: STARTED, IP: " + hostName + " R:" + resourceNumber);
 
			// wait to get the mutex for this thread & sure that only one thread will be running!
			opcRequestVarList.MutexThreadEnd.WaitOne();
 
			try {
				myComThread.Priority = ThreadPriority.AboveNormal; 
				
				// Declared outside both loops so the exception handlers can still see the request
				// that was being processed when the failure happened.
				IsaRequest currentRequest = null;  // inits local variable
				bool doHousekeeping = true;
				// True only while one queued request is being processed; the handlers use it to
				// know that the head of the queue is still the failed request and must be removed.
				bool completeRequest = false;
				
				Action stateMonitorDelegate = () =>UpdateCommunicationStateMachine();
				Task stateMonitorTask = null;
				// Latched to true the first time the state is RETRY_CONNECTION and never cleared
				// in Run; from then on non-connected states are evaluated on a background Task.
				bool reconnectTimeout = false;
 
				// start: Initalize at thread start
				currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
				lastCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
				commError = false;
				resourceKilled = false;
				myCmgThread.RedundancyEnabled = true;
				cacheEnabled = true;
 
				resStateChange = false;
				lastResState = IsaResourceState.IsaResStateInvalid;
				currentResState = IsaResourceState.IsaResStateInvalid;
				// end : Initalize at thread start
 
				if (connectToIp) {
					Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + ", Will try to change IP address");
					ToggleIpAddress();
					connectToIp = false;
				}
 
				while (!opcRequestVarList.StopThread) {
					try {
 
						// Housekeeping is first due after the random delay from
						// Isa5Loader.GetRandomNumber(HOUSEKEEPING_RATE); this time is re-armed on
						// every outer pass, that is after each reconnection.
						DateTime theHousekeepingTime = DateTime.UtcNow;
						int waitRand = Isa5Loader.GetRandomNumber(HOUSEKEEPING_RATE);
						theHousekeepingTime = theHousekeepingTime.AddMilliseconds(waitRand);
						Log.InfoFine(Form1.OPCLog, "IsaComResThread: R:" + resourceNumber + ", Starting housekeeping in " + (waitRand / MAX_FOR_QUEUE_TOO_BIG) + " seconds");
 
						while (currentCommState != IsaCommunicationState.IsaComState_STOPPED) {
 
						
							// In the two connected states the state machine runs inline, so its
							// checks stay ordered with the request handling below on this thread.
							if (currentCommState == IsaCommunicationState.IsaComState_RES_RUNNING ||
								currentCommState == IsaCommunicationState.IsaComState_RES_NOT_RUNNING ){
								UpdateCommunicationStateMachine();
							}
							else {
								if (reconnectTimeout != false) {
									// Only one background evaluation runs at a time; while it is
									// still busy this thread sleeps 50 ms instead of spinning, and
									// the OnlyOnFaulted continuation passes a task's exception to
									// HandleTaskException.
									if (stateMonitorTask == null || stateMonitorTask.IsCompleted) {
										
										stateMonitorTask = new Task(stateMonitorDelegate);
										stateMonitorTask.ContinueWith((antecedent) => HandleTaskException(antecedent.Exception),TaskContinuationOptions.OnlyOnFaulted);
										stateMonitorTask.Start();
									}
									else {
										Thread.Sleep(50);
									}
								}
								else {
									UpdateCommunicationStateMachine();
								}
							}
							
							// test to see if a request is queued
							if (currentCommState == IsaCommunicationState.IsaComState_RES_RUNNING ||
								currentCommState == IsaCommunicationState.IsaComState_RES_NOT_RUNNING ){
								if (opcRequestVarList.Count > 0) {
									// Hysteresis on the overload log. If the limits were 100 and
									// 50, a queue of 101 logs once and sets the flag. Sizes from
									// 50 upward then stay silent, and only a size below 50 clears
									// the flag so the log can fire again.
									if (!isOtherRequestQueueTooBig && opcRequestVarList.Count > MAX_FOR_QUEUE_TOO_BIG) {
										Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + 
										        ", Exceeding polling rate capacity, queue size = " + opcRequestVarList.Count);
										isOtherRequestQueueTooBig = true;
									}
									else {
										if (opcRequestVarList.Count < HYSTERESIS_FOR_QUEUE_TOO_BIG) {
											isOtherRequestQueueTooBig = false;
										}
									}
									// Draining stops as soon as a state machine event is pending
									// (comm error, kill, resource state change or monitor entry),
									// so the next pass evaluates it before more traffic is sent.
									while ((opcRequestVarList.Count > 0) && 
											!IsStateMachineEventPending()) {
										// stay in loop until request is finished or Cache flush Request
										currentRequest = opcRequestVarList[0];
										completeRequest = true;
										// Counts writes whose ISA transaction type is not IsaWrite
										// when they are taken; IsaWrite requests are counted only
										// in the exception flush.
										if (currentRequest.TransactionType == EnumTransactionType.WRITE) {
											if (currentRequest.IsaTransactionType != EtcpRequestCode.IsaWrite) {
												writeRequestCounter ++;
											}
										}
										// When ExecuteIsaRequestNoComm returns true, the request
										// is handled without ExecuteIsaRequest and Result keeps
										// whatever value it already holds.
										bool noCommWindow = ExecuteIsaRequestNoComm(currentRequest);
										if (!noCommWindow) {
											currentRequest.Result = ExecuteIsaRequest(currentRequest);
										}
										// The request is completed and dequeued when its result
										// equals this one code or when its ISA type is not
										// IsaWrite. An IsaWrite with any other result stays at the
										// head and is taken again on the next iteration, until an
										// event becomes pending.
										if ((unchecked((int)currentRequest.Result) == unchecked((int)0x80070005)) ||
											(currentRequest.IsaTransactionType != EtcpRequestCode.IsaWrite)) {
											currentRequest.Complete();
											opcRequestVarList.RemoveAt(0);
											if (currentRequest.TransactionType == EnumTransactionType.WRITE) {
												writeAnswerCounter ++;
											}
										}
										// Incremented for every attempt, including IsaWrite
										// requests that stayed queued.
										totalRequestCount ++;
										completeRequest = false;
									}
								}
								// test to see if subsciption variable are to be readed
								if (IsStateMachineEventPending()) {
									continue;
								}
								// At most one read packet (plus follow-up packets below) is served
								// per pass, after all queued requests, so queued requests take
								// priority over subscription reads.
								if (opcReadRequestVarList.Count > 0) {
									int packetReadRequestCount = 1;
									bool weHaveGoodAnwsers = false;
									ReadWriteRequest readRequest = opcReadRequestVarList[0];
									// is it the IP_AlivePoll or LockVariable
									if (readRequest.VA == 0xFAFAFAFAu) {
										RefreshLockFlag();
										opcReadRequestVarList.RemoveAt(0);
									}
									else {
										bool lockToDoFutur = false;
										// ExecuteReadRequest reports back through its ref
										// arguments the packet count and lockToDoFutur, which
										// decide whether follow-up packets are read below.
										weHaveGoodAnwsers = ExecuteReadRequest(ref packetReadRequestCount, ref lockToDoFutur);
										totalVariableCount = readVariableCount + writeVariableCount;
										totalRequestCount ++;
										// ReadPacketSizeMaxCount is a high-water mark of the
										// largest packet count seen.
										if (packetReadRequestCount > opcReadRequestVarList.ReadPacketSizeMaxCount) {
											opcReadRequestVarList.ReadPacketSizeMaxCount = packetReadRequestCount;
										}
										if (weHaveGoodAnwsers) {
											if ((lockToDoFutur) && (packetReadRequestCount != 0)) {
											
												// Follow-up packets cover the rest of the cache
												// beyond the first packet, rounded up. For example,
												// cache 25 and packet 10 leave 15, which gives 1
												// full packet plus a remainder of 5, so 2 more
												// packets. The zero check above guards the division.
												// With a cache of 7 the difference is -3; C#
												// truncation gives 0 and the nonzero remainder adds
												// 1.
												int numberOfReadRequest = ReadAnswerCache.CacheSize() - packetReadRequestCount;
												int numberOfPacket = numberOfReadRequest/packetReadRequestCount;
												// CACHE NOT EMPTY
												if ((numberOfReadRequest%packetReadRequestCount) != 0) {
													numberOfPacket ++;
												}
												// The loop also ends early as soon as a follow-up
												// read clears lockToDoFutur.
												while ((numberOfPacket > 0) && (lockToDoFutur)) {
													ExecuteReadRequest(ref packetReadRequestCount, ref lockToDoFutur);
													numberOfPacket --;
													totalVariableCount = readVariableCount + writeVariableCount;
													totalRequestCount ++;
												}
											}
										}	
									}
								}
							}
							else if (currentCommState == IsaCommunicationState.IsaComState_NOT_CONNECTED ) {
								if (opcRequestVarList.Count > 0) {
									currentRequest = opcRequestVarList[0];
									if (currentRequest.TransactionType == EnumTransactionType.WRITE) {
										writeRequestCounter ++;
									}
									Form1.OPCLog.Debug("IsaComResThread: R:" + resourceNumber + ", ##### Answering OUT OF SERVICE to : " + currentRequest.AddressSpaceElement.ItemId);
									currentRequest.Value = new ValueQT(0, EnumQuality.EnumQuality_OUT_OF_SERVICE, DateTime.UtcNow);
									currentRequest.Result = unchecked((EnumResultCode)(int)0x80040005);
									currentRequest.Complete();
									opcRequestVarList.RemoveAt(0);
									totalRequestCount ++;
									if (currentRequest.TransactionType == EnumTransactionType.WRITE) {
										writeAnswerCounter ++;
									} 
								}
							}
							else {
								// Other states, such as half connected, retry, IP toggles and
								// killed, flush the queue only after a retry has been seen and
								// never during RES_STATE_MONITOR.
								if (currentCommState != IsaCommunicationState.IsaComState_STOPPED) {
									
									if (reconnectTimeout && currentCommState != IsaCommunicationState.IsaComState_RES_STATE_MONITOR) {
										// Counts down from a snapshot of Count, so requests added
										// during the flush wait for the next pass; requests that
										// ExecuteIsaRequestNoComm can handle keep their result,
										// and the others get out of service.
										for (int rc = opcRequestVarList.Count; rc > 0; rc --) {
											currentRequest = opcRequestVarList[0];
											if (currentRequest.TransactionType == EnumTransactionType.WRITE) {
												writeRequestCounter ++;
											}
											if (!ExecuteIsaRequestNoComm(currentRequest)) {
												Form1.OPCLog.Debug("IsaComResThread: R:" + resourceNumber + ", ### Answering OUT OF SERVICE to : " + currentRequest.AddressSpaceElement.ItemId);
												currentRequest.Value = new ValueQT(0, EnumQuality.EnumQuality_OUT_OF_SERVICE, DateTime.UtcNow);
												currentRequest.Result = unchecked((EnumResultCode)(int)0x80040005);
											}
											currentRequest.Complete();
											opcRequestVarList.RemoveAt(0);
											totalRequestCount ++;
											if (currentRequest.TransactionType == EnumTransactionType.WRITE) {
												writeAnswerCounter ++;
											}
										}
										// Pending subscription reads are discarded rather than
										// answered.
										while (opcReadRequestVarList.Count > 0) {
											opcReadRequestVarList.RemoveAt(0);
										}
									}
								}
							}
							// Housekeeping runs once the due time has passed, and then only if a
							// full HOUSEKEEPING_RATE has elapsed since it or on the first run. The
							// first run (argument true) happens as soon as the random delay ends.
							// After that, the due time is reset to now, so each later run needs
							// another full rate interval.
							if (currentCommState == IsaCommunicationState.IsaComState_RES_RUNNING ||
								currentCommState == IsaCommunicationState.IsaComState_RES_NOT_RUNNING ){
								if (theHousekeepingTime < DateTime.UtcNow) {
									TimeSpan dif = DateTime.UtcNow - theHousekeepingTime;
									if (dif.TotalMilliseconds >= HOUSEKEEPING_RATE || doHousekeeping) {
										HalfMinuteUpdate(doHousekeeping);
										theHousekeepingTime = DateTime.UtcNow;
										doHousekeeping = false;
									}
								}
							}
						
							// ReadLockPendingMinCount is a low-water mark of the read list length.
							if (opcReadRequestVarList.Count < opcReadRequestVarList.ReadLockPendingMinCount) {
								opcReadRequestVarList.ReadLockPendingMinCount = opcReadRequestVarList.Count;
							}
							if (currentCommState ==  IsaCommunicationState.IsaComState_RETRY_CONNECTION){
								reconnectTimeout = true;
							}
							// end while
						} // While
					}
					catch (ThreadAbortException cAbort) {
						opcRequestVarList.StopThread = true;
						int ExceptionHash = cAbort.GetHashCode();
						Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + ", Aborted Thread Occured");
					}
					catch (SocketException sEx) {
						Form1.OPCLog.Error("IsaComResThread: SocketException: IP: " + hostName + " R:" + resourceNumber + " :: " + sEx.ToString());
						// currentRequest may be an older request that was already completed; the
						// state check keeps it from being answered twice. Bit fields build the
						// failure answer from the element's original type, and other elements from
						// their simple ISA type.
						if (currentRequest != null) {
							if (currentRequest.RequestState != EnumRequestState.EnumRequestState_COMPLETE) {
								ReadWriteRequest rwRequest;
								if (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).isBitField) {
									rwRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ElementOriginalType);
								}
								else {
									rwRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).IsaVarIXLSimpleType);
								}
								rwRequest.Quality = EnumQuality.EnumQuality_COMM_FAILURE;
								GiveAnAnswerToOpcServer(currentRequest, rwRequest);
								currentRequest.Complete();
								if (currentRequest.TransactionType == EnumTransactionType.WRITE) {
									writeAnswerCounter ++;
								}
								Log.InfoFine(Form1.OPCLog, "IsaComResThread: SocketException: R: " + resourceNumber + ", Answering current request: " + ((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ItemId);
							}
							// Removed only if processing had started, because an already completed
							// request was dequeued before the failure.
							if (completeRequest) {
								if (opcRequestVarList.Count > 0) {
									opcRequestVarList.RemoveAt(0);
									completeRequest = false;
								}
							}
						}
 
						// Flushes the whole queue: IsaWrite requests are completed as out of
						// service and keep their data, while other requests are removed without
						// being completed.
						if (opcRequestVarList.Count > 0) {
							do {
								currentRequest = opcRequestVarList[0];
								if (currentRequest.IsaTransactionType == EtcpRequestCode.IsaWrite) {
									currentRequest.Value = new ValueQT(currentRequest.Value.Data, EnumQuality.EnumQuality_OUT_OF_SERVICE, DateTime.UtcNow);
									currentRequest.Result = unchecked((EnumResultCode)(int)0x80040005);
									currentRequest.Complete();
									writeRequestCounter ++;
									writeAnswerCounter ++;
									Log.InfoFine(Form1.OPCLog, "IsaComResThread: SocketException: R: " + resourceNumber + ", Answering queued request: " + ((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ItemId);
								}
								opcRequestVarList.RemoveAt(0);
							} while (opcRequestVarList.Count > 0);
						}
						Log.InfoFine(Form1.OPCLog, "IsaComResThread: R:" + resourceNumber + ", SocketException : Received write request: " + writeRequestCounter);
						Log.InfoFine(Form1.OPCLog, "IsaComResThread: R:" + resourceNumber + ", SocketException : Answered write request: " + writeAnswerCounter);
						// Makes IsStateMachineEventPending true for the state machine's handlers;
						// Run resets it only at thread start.
						commError = true;
					}
					catch (IOException ioEx) {
						int ExceptionHash = ioEx.GetHashCode();
						Form1.OPCLog.Error("IsaComResThread: IOException: IP: " + hostName + " R:" + resourceNumber + " :: " + ioEx.ToString());
						if (currentRequest != null) {
							if (currentRequest.RequestState != EnumRequestState.EnumRequestState_COMPLETE) {
								ReadWriteRequest rwRequest;
								if (((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).isBitField) {
									rwRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ElementOriginalType);
								}
								else {
									rwRequest = new ReadWriteRequest(((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).IsaVarIXLSimpleType);
								}
								rwRequest.Quality = EnumQuality.EnumQuality_COMM_FAILURE;
								GiveAnAnswerToOpcServer(currentRequest, rwRequest);
								currentRequest.Complete();
								if (currentRequest.TransactionType == EnumTransactionType.WRITE) {
									writeAnswerCounter ++;
								}
								Log.InfoFine(Form1.OPCLog, "IsaComResThread: IOException: R: " + resourceNumber + ", Answering current request: " + ((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ItemId);
							}
							if (completeRequest) {
								if (opcRequestVarList.Count > 0) {
									opcRequestVarList.RemoveAt(0);
									completeRequest = false;
								}
							}
						}
 
						if (opcRequestVarList.Count > 0) {
							do {
								currentRequest = opcRequestVarList[0];
								if (currentRequest.IsaTransactionType == EtcpRequestCode.IsaWrite) {
									currentRequest.Value = new ValueQT(currentRequest.Value.Data, EnumQuality.EnumQuality_OUT_OF_SERVICE, DateTime.UtcNow);
									currentRequest.Result = unchecked((EnumResultCode)(int)0x80040005);
									currentRequest.Complete();
									writeRequestCounter ++;
									writeAnswerCounter ++;
									Log.InfoFine(Form1.OPCLog, "IsaComResThread: IOException: R: " + resourceNumber + ", Answering queued request: " + ((ZalveLiaDaAddressSpaceElement)currentRequest.AddressSpaceElement).ItemId);
								}
								opcRequestVarList.RemoveAt(0);
							} while (opcRequestVarList.Count > 0);
						}
						Log.InfoFine(Form1.OPCLog, "IsaComResThread: R:" + resourceNumber + ", IOException : Received write request: " + writeRequestCounter);
						Log.InfoFine(Form1.OPCLog, "IsaComResThread: R:" + resourceNumber + ", IOException : Answered write request: " + writeAnswerCounter);
						commError = true;
					}
					catch (Exception certEx) {
						Form1.OPCLog.Error("IsaComResThread: Generic Exception: IP:" + hostName + " R:" + resourceNumber + " :: " + certEx.ToString());
						// This handler answers the current request from the cache with
						// COMM_FAILURE quality, leaves queued requests for the next pass and
						// writes a mini dump.
						if (currentRequest != null) {
							ReadWriteRequest rwRequest = GetValueFromCache(currentRequest);
							rwRequest.Quality = EnumQuality.EnumQuality_COMM_FAILURE;
							GiveAnAnswerToOpcServer(currentRequest, rwRequest);
						}
						commError = true;
						OpcCrashDump.CreateMiniDump(this.ToString());
					}
					finally {
						// Runs after every inner-loop exit, so the next outer pass starts from a
						// closed connection. The normal exit happens only at STOPPED, which is set
						// only when StopThread is true.
						CloseConnection();
					}
				}
			}
			finally {
				Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Stopped, releasing Mutex");
				opcRequestVarList.MutexThreadEnd.ReleaseMutex();
			}
		}
 
		public uint GetVaMax(){
			return myResInfo.MaxVA;
		}
 
		/// <summary>
		/// Order matters: stop, then kill, then reconnect, then resource state change, and only
		/// then the per-state handler. Stop is deferred while in RES_STATE_MONITOR or while a
		/// resource state change is unprocessed, and STOP DIALOG is sent only when connected and
		/// TargetType is nonzero.
		/// </summary>
		protected override void UpdateCommunicationStateMachine() {
			IsaCommunicationState oldCommState = currentCommState;
			// check Stop crossing thread first. 
			if (opcRequestVarList.StopThread && (currentCommState != IsaCommunicationState.IsaComState_RES_STATE_MONITOR) && (resStateChange == false)) {
				if (currentCommState == IsaCommunicationState.IsaComState_RES_RUNNING ||
					currentCommState == IsaCommunicationState.IsaComState_RES_NOT_RUNNING ){									
					if (myCmgThread.TargetType != 0) {
						if (StopDialog(ConnectionProvider, netRd)) {
							Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Thread stopped, STOP DIALOG sent successfully");
						}
						else {
							Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Thread stopped, STOP DIALOG failure");
						}
					}
				}
				Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Stopping...");
				currentCommState = IsaCommunicationState.IsaComState_STOPPED;						
			} // if (Stop)
			// A kill sends STOP DIALOG when connected, whatever the TargetType, and it overrides a
			// STOPPED set just above. It then clears the flag and signals resKillAcknowledgeEvent
			// for whoever waits on the kill.
			if (resourceKilled) {
				if (currentCommState == IsaCommunicationState.IsaComState_RES_RUNNING ||
					currentCommState == IsaCommunicationState.IsaComState_RES_NOT_RUNNING ){
					
					if (StopDialog(ConnectionProvider, netRd)) {
						Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Resource killed, STOP DIALOG sent successfully");
					}
					else {
						Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Resource killed, STOP DIALOG failure");
					}	
				}
				currentCommState = IsaCommunicationState.IsaComState_RES_KILLED;
				resourceKilled = false;
				resKillAcknowledgeEvent.Set();
			}		
			else if (reconnect ) {
				if (currentCommState != IsaCommunicationState.IsaComState_RES_RUNNING &&
					currentCommState != IsaCommunicationState.IsaComState_RES_NOT_RUNNING) {
					linkIndexToUse = 0;
					linkIndexCurrent = 0;
					linkTryCount = 0;
					connectTryCount = 0;
					hostName = myResInfo.IpAddresses[linkIndexCurrent];
					resourceNumber = myResInfo.ResNumber;
					reconnect = false;
				}
			}
			// resStateChange is not cleared anywhere in this code except at Run's start; while
			// set, it keeps IsStateMachineEventPending true and defers a stop.
			if (currentResState != lastResState) {
				Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Resource State : " + currentResState);
				lastResState = currentResState;
				resStateChange = true;
			}
			Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Evaluating Communication State : " + currentCommState);
			// check the communication  state then State Monitor.
			switch (currentCommState) {
			case IsaCommunicationState.IsaComState_NOT_CONNECTED :
				CommState_NotConnected();
				break;
			case IsaCommunicationState.IsaComState_HALF_CONNECTED :
				CommState_HalfConnected();
				break;
			case IsaCommunicationState.IsaComState_RES_RUNNING :
			case IsaCommunicationState.IsaComState_RES_NOT_RUNNING :
				CommState_Connected();
				break;
			case IsaCommunicationState.IsaComState_RES_STATE_MONITOR :
				CommState_Monitor();
				break;
			case IsaCommunicationState.IsaComState_RES_KILLED :
				CommState_ResKilled();
				break;
			case IsaCommunicationState.IsaComState_RETRY_CONNECTION :
				CommState_RetryConnection();
				break;
			case IsaCommunicationState.IsaComState_TOGGLE_IP_SLOW :
				Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Will try to change IP address");
				ToggleIpAddress();
				currentCommState = IsaCommunicationState.IsaComState_RETRY_CONNECTION;
				break;
			case IsaCommunicationState.IsaComState_TOGGLE_IP_FAST :
				Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Will try to change IP address");
				ToggleIpAddress();
				currentCommState = IsaCommunicationState.IsaComState_NOT_CONNECTED;
				break;
			} // switch( currentCommState )
			// Transition bookkeeping: lostConnectionTime is stamped on entering RETRY_CONNECTION.
			// The cache is enabled only in RES_RUNNING and disabled in every other state,
			// including RES_NOT_RUNNING. The read list then gets the new state.
			if (this.currentCommState != oldCommState) {
				Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", New communication State : " + currentCommState);
				
				lastCommState = oldCommState;
				if (this.currentCommState == IsaCommunicationState.IsaComState_RETRY_CONNECTION) {
					lostConnectionTime = DateTime.UtcNow;
				}
				if (this.currentCommState == IsaCommunicationState.IsaComState_RES_RUNNING) { 
					if (!cacheEnabled) {
						SetCacheToEnable();
					}
				}
				else {
					if (cacheEnabled) {
						SetCacheToDisable();
					}
				}
				opcReadRequestVarList.ResCommState = currentCommState;
			}
		} // EndUpdateCommunicationState
 
		/// <summary>
		/// True when any of the four flags is set; Run uses this to break off request draining and
		/// read servicing.
		/// </summary>
		protected override bool IsStateMachineEventPending() {
			if ((commError == true) || (resourceKilled == true) ||
			  ( resStateChange == true ) || (enterResStateMonitor == true )) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Connection order: ping, then the socket timeouts, then the TCP open, then the connect
		/// answer, then the header check, then the generic body. Any failure, or any exception,
		/// returns false. Each timeout is a base value times IxlTimeoutMultiFactor; for example, a
		/// 2000 ms base with factor 3 gives 6000 ms.
		/// </summary>
		protected override bool ConnectToCommunicationChannel() {
			try {
				// PING Extender START ************
				global::EvvoLor.IsaComThread.PingExtender pExtender = new global::EvvoLor.IsaComThread.PingExtender(Form1.OPCLog, "IsaComResThread");
				bool pingResult = pExtender.Send( hostName, ConnectNoResponseTimeOut, PingRetries);
				if (!pingResult) {
					return false;
				}
				// PING Extender STOP ************
 
				ConnectPhysicalEvent.Reset();
				ManualResetEvent[] connectPhysEvents = new ManualResetEvent[2];
				connectPhysEvents[0]= opcRequestVarList.StopThreadEvent;
				connectPhysEvents[1]= ConnectPhysicalEvent;
				TcpClient tcpClientXX = (TcpClient)IxlClient;
				tcpClientXX.ReceiveTimeout = connectNoResponseTimeOut;
				tcpClientXX.ReceiveTimeout *= IxlTimeoutMultiFactor;
				Form1.OPCLog.Info("IsaComResThread:  IP:" + hostName + " R:" + resourceNumber + ", Reception Time-out set to " + tcpClientXX.ReceiveTimeout + " (ms)");			
				tcpClientXX.SendTimeout = CONNECTION_TRANSMIT_TIMEOUT;
				tcpClientXX.SendTimeout *= IxlTimeoutMultiFactor;
				Form1.OPCLog.Info("IsaComResThread:  IP:" + hostName + " R:" + resourceNumber + ", Transmit Time-out set to " + tcpClientXX.SendTimeout + " (ms)");
				if (!OpenConnection(hostName, TcpPortNumber, myEtcpConnectHandler, null)) {
					return false;
				}
				
				// netRd is rebuilt on every connection and shared by all later exchanges with the
				// target in this class.
				netRd = new BinaryReader(MyNetStream);
				myRxConnect = new EtcpConnectAnswerFrame();
				myRxConnect.ReadBodyFromNet(netRd);
				
				ReadHeaderFromNet(ConnectionProvider, netRd, myRxHeader);
				EtcpCommonHeader thisHeader = (EtcpCommonHeader)myRxHeader;
				// Any command code other than 131 in the answer header is treated as a rejected
				// connection.
				if (thisHeader.CommandCode != 131) {
					Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + ", Target reject the connection");
					return false;
				}
				
				myRxGeneric.ReadBodyFromNet(netRd);
				return true;
			}
			catch (SocketException connectEx) {
				Form1.OPCLog.Error("IsaComResThread: ConnectToCommunicationChannel : IP: " + hostName + " R:" + resourceNumber + ", Socket Exception : " + connectEx.ToString());
				return false;
			}
			catch (Exception connectEx) {
				Form1.OPCLog.Error("IsaComResThread: ConnectToCommunicationChannel : IP: " + hostName + " R:" + resourceNumber + ", Exception : " + connectEx.ToString());
				return false;
			}
		}
 
		/// <summary>
		/// Older targets (TargetRdcc below 11 with a nonzero TargetType) get a
		/// ResourceStartDialogDelay pause before and after the start dialog. The method returns
		/// true even if access was not granted; only a failed start dialog or an exception returns
		/// false.
		/// </summary>
		protected override bool ConnectToLogicalModule() {
			try {
				if ((myCmgThread.TargetRdcc < 11) && (myCmgThread.TargetType != 0)) {
					Thread.Sleep(theUserParams.ResourceStartDialogDelay);
				}
				if(SendStartDialogAsynchronous(MyNetStream, netRd, resourceNumber, myRxConnect.DialogVersion)) {
					Form1.OPCLog.Info("IsaComResThread: START DIALOG sent successfully, IP:" + hostName + " R:" + resourceNumber);
				}
				else {
					if (!opcRequestVarList.StopThread) {
						Form1.OPCLog.Info("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", COULD NOT start a dialog");
					}
					return false;
				}
				if ((myCmgThread.TargetRdcc < 11) && (myCmgThread.TargetType != 0)) {
					Thread.Sleep(theUserParams.ResourceStartDialogDelay);
				}
				// time to enter password if one is provided
				if (targetPassword.Length > 0) {
					if (EnterPasswordToTarget(targetPassword)) {
						targetAccessGranted = true;
					}
				}
				else {
					if (IsTargetPasswordProtected()) {
						targetIsPasswordProtected = true;
					}
					else {
						targetAccessGranted = true;
					}
				}
				// get target type , version, CRC and inactivity retry
				if (targetAccessGranted) {
					GetTargetInformation();
				}
				return true;
			}
			catch (Exception) {
				return false;
			}
		}
 
		/// <summary>
		/// True only when the state query fails with ISA_RC_CONFPASSWD; a successful query or any
		/// other failure counts as not protected.
		/// </summary>
		protected override bool IsTargetPasswordProtected() {
			EtcpResourceGetState resGetState = new EtcpResourceGetState();
			if (!resGetState.SendResourceGetState(MyNetStream, netRd, notificationID)) {
				if (resGetState.RetCheck == IsaReturnedCheck.ISA_RC_CONFPASSWD) {
					return true;
				}
			}
			return false;
		}
 
		/// <summary>
		/// Queries state, capabilities, RDCC and buffer sizes in sequence. An ISA_RC_INTERNAL
		/// failure falls back to version 4.12 with no capabilities, or to RDCC 4. Other failures
		/// leave earlier values, which are still published to myCmgThread.
		/// </summary>
		protected override void GetTargetInformation() {
			Log.InfoFine(Form1.OPCLog, "IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", Get Target Information");
			EtcpResourceGetState stateRes = new EtcpResourceGetState();
			if (!stateRes.SendResourceGetState(MyNetStream, netRd, notificationID)) {
				Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + ", Could not get RESOURCE STATE");
			}
			else {
				currentResState = stateRes.ResourceState;
			}
			EtcpResourceGetCapabilities resCapaEtcp = new EtcpResourceGetCapabilities();
			if (!resCapaEtcp.SendResourceGetCapabilities(MyNetStream, netRd, notificationID)) {
				if (resCapaEtcp.RetCheck == IsaReturnedCheck.ISA_RC_INTERNAL) {
					resVerMajor = 4;
					resVerMinor = 12;
					resCapabilities = 0;
				}
				else {
					Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + ", Get resource CAPABILITIES ERROR: " + resCapaEtcp.RetCheck);
				}
			}
			else {
				resVerMajor = resCapaEtcp.ResourceVersionMajor;
				resVerMinor = resCapaEtcp.ResourceVersionMinor;
				resCapabilities = resCapaEtcp.ResourceCapabilities;
			}
			myCmgThread.ResCapabilities = resCapabilities;
			myCmgThread.ResCapabilitiesGotten = true;
			Form1.OPCLog.Info("IsaComResThread:  IP: " + hostName + " R:" + resourceNumber + ", Resource Major Version = " + resVerMajor + ", Minor Version = " + resVerMinor +
					", Capabilities = 0x" + resCapabilities.ToString("X")); 
			LogResourceCapabilities(resourceNumber, resCapabilities);
			EtcpResourceGetRdcc resRDCC = new EtcpResourceGetRdcc();
			if (!resRDCC.SendResourceGetRdcc(MyNetStream, netRd, notificationID)) {
				if (resRDCC.RetCheck == IsaReturnedCheck.ISA_RC_INTERNAL) {
					resRdcc = 4;
				}
				else {
					Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + ", Get resource RDCC ERROR: " + resRDCC.RetCheck);
				}
			}
			else {
				resRdcc = resRDCC.ResourceRdcc;
			}
			Form1.OPCLog.Info("IsaComResThread:  IP: " + hostName + " R:" + resourceNumber + ", Resource RDCC = " + resRdcc);
			// Buffer sizes are queried only when RDCC is above 7, and the sizes are copied even
			// when that query fails.
			if (resRdcc > 7) {
				EtcpGetIxlBufferSize GetIxlSize = new EtcpGetIxlBufferSize();
				if (!GetIxlSize.SendGetIxlBufferSize(MyNetStream, netRd, notificationID)) {
					Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + ", GetIxlBufferSize ERROR: " + GetIxlSize.RetCheck);
				}
				serverToClientMaxSize = GetIxlSize.ServerToClientBufferSize;
				clientToServerMaxSize = GetIxlSize.ClientToServerBufferSize;
			}
			Form1.OPCLog.Info("IsaComResThread:  IP: " + hostName + " R:" + resourceNumber + ", Target buffer size: server to client = " + serverToClientMaxSize + ", client to server = " + clientToServerMaxSize);
			if (serverToClientMaxSize < GetNetworkServerToClientMinSize()) {
				Form1.OPCLog.Warn("IsaComResThread: IP:" + hostName + ", Target buffer size server to client is too short for some messages, MIN size = " + GetNetworkServerToClientMinSize());
			}
			// The lock list payload is the server-to-client size minus header and footer; for
			// example 1024 - 16 - 4 gives 1004 bytes.
			uint maxDataInGetLockList = serverToClientMaxSize;
			maxDataInGetLockList -= GetNetworkHeaderSize();
			maxDataInGetLockList -= GetNetworkFooterSize();
			myGetLockList = new EtcpLockGetList(maxDataInGetLockList);
			
			// The CRC is compared only for a started resource; a match sets
			// targetHasMatchedVersion, which this method never clears.
			if (currentResState == IsaResourceState.IsaResStateStarted) {
				EtcpResourceGetInfo resInfo = new EtcpResourceGetInfo();
				if (!resInfo.SendResourceGetInfo(MyNetStream, netRd, resourceNumber, notificationID)) {
					Form1.OPCLog.Error("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + ", GetResourceInfo ERROR: " + resInfo.RetCheck);
					return;
				}
				else {
					if (resInfo.ResourceCrc == resCrc) {
						targetHasMatchedVersion = true;
					}
					else {
						Form1.OPCLog.Warn("IsaComResThread: IP: " + hostName + " R:" + resourceNumber + " Resource running a different version than the project");
					}
				}
			}
		} // GetTargetInformation
 
		/// <summary>
		/// Callback passed to OpenConnection; signals ConnectPhysicalEvent when the asynchronous
		/// connect completes.
		/// </summary>
		protected void myEtcpConnectHandler(IAsyncResult  ar) {
			ConnectPhysicalEvent.Set();
		}
		
		private void myResourceConnectHandler(IAsyncResult  ar) {
			ConnectLogicalEvent.Set();
		}
	}
}
