/*
 * Serves OPC read, lock and diagnostic requests for one controller resource from a value cache
 * instead of reading the controller directly. Run sleeps until the inherited request list has
 * entries. It then looks at the head request and passes the run of requests of that kind to
 * AnswerReadRequest, AnswerGetLockRequest or AnswerAllOtherRequest, and each of these completes
 * and removes the requests it handles. Cache misses and stale entries go to the shared outgoing
 * read queue, so later requests see values refreshed by the communication side. Once a minute
 * OneMinuteUpdate rereads the controller cycle time, which sets the lower limit of both expiration
 * times, and rolls the per-minute statistics.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using Softing.OPCToolbox;
using System.Collections;
using ZalveLia.OPC.DA;
using System.Collections.Generic;



namespace ZalveLia.OPC.DA
{
    partial class IsaEtcpReadManagerThread : IsaComThread 
	{
		/// <summary>
		/// Resource number used in every log line and passed to the header reader;
		/// ReconnectLinkEvent can replace it while the thread runs.
		/// </summary>
		private ushort resourceNumber; 
		private int clientCycleTime;

		/// <summary>
		/// Controller cycle time. Run sets it to 100 ms and AskResourceCycleTime replaces it. It is
		/// the lower limit of both expiration times and the divisor of the messages-per-minute
		/// figure.
		/// </summary>
		private TimeSpan vmCycleTime;
		/// <summary>
		/// True when the controller reports its cycle time in microseconds; it chooses which of the
		/// two cycle-time system variables is read.
		/// </summary>
		private bool vmTimeBaseMicrosec;

		/// <summary>
		/// System variable addresses read through AskSystemVariableValue: the millisecond cycle
		/// time, the time-base flag and the microsecond cycle time.
		/// </summary>
		public const uint  ISA_SYSVA_TCYCYCTIME		       = 268;
		public const uint  ISA_SYSVA_CYCTIMEBASE            = 364; 
		public const uint  ISA_SYSVA_MICROTCYCYCTIME        = 372; 
		/// <summary>
		/// Period of OneMinuteUpdate, and also the longest wait for the cache to become valid again
		/// after an invalidation.
		/// </summary>
		private const int  HOUSEKEEPING_RATE                = 60000; // msec = 1 minutes
		/// <summary>
		/// VA given to the single marker request that AnswerGetLockRequest queues to ask for fresh
		/// lock state; it is not looked up in the cache.
		/// </summary>
		public  const uint ISA_VA_SPECIAL_FOR_LOCK = 0xFAFAFAFA;  // For status return

		/// <summary>
		/// Shortest positive client update rate seen since the last minute rollover. long.MaxValue
		/// ticks means none seen yet, so the first real rate always wins Math.Min.
		/// </summary>
		private TimeSpan   minReadRequestInterval  = new TimeSpan(long.MaxValue);
		private TimeSpan   minLockRequestInterval = new TimeSpan(long.MaxValue);
		
		/// <summary>
		/// Chooses 32-bit pointer words (true) or 16-bit ones when an indirect read takes its base
		/// VA from the cache.
		/// </summary>
		private bool       targetIsMemoryLarge;
		/// <summary>
		/// Thread that runs Run; the constructor only creates it.
		/// </summary>
		private Thread     myManagerThread;
		
		private IsaComResThread myCommThread;
		private IsaComCmgThread myCmgThread;

		/// <summary>
		/// Outgoing queue of cache entries to be read from the controller. An Add that returns
		/// false leaves the entry's timestamp untouched, so it is tried again at the next expiry
		/// check.
		/// </summary>
		private ReadRequestList  myOutReadRequestQueue;
		/// <summary>
		/// Holds the time of the last lock refresh, which AnswerGetLockRequest compares with
		/// lockExpirationTime.
		/// </summary>
		private LockCache        myLockCache;
		/// <summary>
		/// Last known values keyed by VA; every insertion made here takes the cache's own lock.
		/// </summary>
		private ReadRequestCache myReadRequestCache;

        /// <summary>
        /// Reads answered since the last rollover. OneMinuteUpdate copies it into
        /// totalReadRequestCountInLastMinute and zeroes it, so the reported figure always describes
        /// the previous minute.
        /// </summary>
        private UInt32 totalReadRequestCount;
        private UInt32 totalReadRequestCountInLastMinute;
        private UInt32 readRate;
        /// <summary>
        /// Floor of 60000 divided by the cycle time in ms, reported for IsaMaxMessagePerMinute.
        /// </summary>
        private double lastMaxMessagePerMinute;
        /// <summary>
        /// Highest valid VA of the resource, refreshed from the communication thread at the start
        /// of every read batch.
        /// </summary>
        private UInt32 varVaMax;

        /// <summary>
        /// Cap on reads per batch and base of the overflow test: the larger of the monitored-item
        /// count and the cache size.
        /// </summary>
        private UInt32          variableRegistered;
        /// <summary>
        /// Age after which a cached value is queued again; set to 100 ms in the constructor until
        /// UpdateReadExpirationTime computes it from a real rate.
        /// </summary>
        private TimeSpan        readExpirationTime  = new TimeSpan(long.MaxValue);
        private TimeSpan        lockExpirationTime  = new TimeSpan(long.MaxValue);
        /// <summary>
        /// Time spent answering read batches, averaged for the processing-capacity percentage;
        /// created in Run with the default cycle time.
        /// </summary>
        private DurationStats   readProcTime;
        /// <summary>
        /// List of non-read requests; its started flag, checked under its lock in Run, decides
        /// whether the communication thread is started here.
        /// </summary>
        private IsaComList      myInputListOfOthersRequest;
        private Isa5Loader      mySymbolLoader;
        private ResourceDescriptor myResInfo;

		// -------------------
		// Class constructors
		// -------------------
		public IsaEtcpReadManagerThread(
			MyCreator           aCreator,
			ResourceDescriptor  theResInfo,
			IsaComList		    inputListOfReadVar,
			IsaComList		    inputListOfOthersRequest,
			int                 theClientCycleTime,
			bool                targetIsMemLarge,
			IsaComCmgThread     theConfigCmgThread,
            ParamContainer      theParams,
			// ...WITH NEW CLASS ADDED FOR COMMUNICATION ASYNCHRONOUSLY
			Isa5Loader          theSymbolsLoader,
			ReadRequestCache    theReadRequestCache,
			LockCache           theLockCache,
			ReadRequestList     theOutReadRequestQueue,
			IsaComResThread		theIsaComResThread) // Communication thread added !
		{

			resourceNumber      = theResInfo.ResNumber;
			clientCycleTime     = theClientCycleTime;
			varVaMax			= theResInfo.MaxVA;
			mySymbolLoader      = theSymbolsLoader;
			targetIsMemoryLarge = targetIsMemLarge;
			myResInfo           = theResInfo;
			myCmgThread         = theConfigCmgThread;

			// Base-class setup with the request list this thread serves and the configuration
			// password from the configuration thread.
			InitValue(theResInfo, theParams, inputListOfReadVar, myCmgThread.ConfigPassword);

			myInputListOfOthersRequest = inputListOfOthersRequest;

			// The thread is only created here, not started.
			myManagerThread = new Thread(new ThreadStart(Run));

			myOutReadRequestQueue = theOutReadRequestQueue;

			// For the lock
			readExpirationTime = new TimeSpan(0, 0, 0, 0, 100);
			// Both expirations start at 100 ms. UpdateReadExpirationTime and
			// UpdateLockExpirationTime replace them once a request with a positive update rate
			// arrives.
			lockExpirationTime = new TimeSpan(0, 0, 0, 0, 100);

			myReadRequestCache = theReadRequestCache;
			myLockCache        = theLockCache;
  
			myCommThread = theIsaComResThread;

			// The communication thread is attached to the other-request list and registered with
			// the creator; Run starts it unless that list reports it already started.
			inputListOfOthersRequest.SetCommThread(myCommThread);
			aCreator.PersistETCPResourceCommunicationThread(myCommThread, inputListOfOthersRequest);
			

			// A reconnect can bring a new address list or resource number, which
			// ReconnectLinkEvent copies into myResInfo.
			theConfigCmgThread.ReconnectEvent += new IsaComCmgThread.ReconnectEventHandler(ReconnectLinkEvent); 

		} // Constructor

		// -------------------
		// Public interface
		// -------------------
		//-----------------
		// The thread method
		//-----------------
		public override void Run()
		{
			Form1.OPCLog.Debug("IsaEtcpReadManagerThread: STARTED,  resNumber:" + resourceNumber);

			// Held for the thread's whole life and released in finally, so code waiting on this
			// mutex can tell when the thread has ended.
			opcRequestVarList.MutexThreadEnd.WaitOne();

			try
			{
				
				DateTime currentTime;
				TimeSpan elapsedMinTime;

                // Any of these wakes the idle wait: new requests, a stop request, or a cache
                // invalidation that must be acknowledged.
                ManualResetEvent[] monitoredEvents = new ManualResetEvent[3];
                monitoredEvents[0] = opcRequestVarList.NotEmptyEvent;
                monitoredEvents[1] = opcRequestVarList.StopThreadEvent;
                monitoredEvents[2] = myReadRequestCache.CacheInvalidEvent;

				bool firstTimeExecution = true;

                // Default 100 ms cycle time; at 10000 ticks per millisecond the TimeSpan gets
                // 1,000,000 ticks.
                UInt32 defaultVmCycleTime_ms = 100;
                vmCycleTime = new TimeSpan(10000*defaultVmCycleTime_ms);

                readProcTime = new DurationStats(defaultVmCycleTime_ms);
				// One marker request is reused for every lock refresh; its VA is the special lock
				// value, not a variable address.
				ReadWriteRequest vaForLockRequestReady = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUnknown);
				vaForLockRequestReady.VA = ISA_VA_SPECIAL_FOR_LOCK;
				vmTimeBaseMicrosec = false;
				// Overflow handling is allowed only once nbOfFullPeriod reaches 2, that is, two
				// minute rollovers after the startup pass.
				bool isPreviousOneMinuteFull = false;
				int  nbOfFullPeriod = 0;

				// The subscription for the class IsaComReadHandlerThread the thread might be initialized
				// Avoid the mahic -------------
				lock(myInputListOfOthersRequest.AcquireLock())
				{
					// The started flag is checked under the list's lock, so the check and the
					// start are not interleaved with other code that holds that lock.
					if (!myInputListOfOthersRequest.ThreadStarted)
					{
						myCommThread.StartWorking();
					}
				}
				// -------------

				DateTime trameBlockmustBeComputed = DateTime.UtcNow;

				while (!opcRequestVarList.StopThread)
				{
					// A NotEmptyEvent left set while the list is empty is cleared, so the wait
					// below does not return at once.
					if (opcRequestVarList.Count == 0)
					{
						if (opcRequestVarList.NotEmptyEvent.WaitOne(0,false))
						{
							opcRequestVarList.NotEmptyEvent.Reset();
						}
					}

					if (opcRequestVarList.Count == 0)
					{
						// Waits at most 30 s. A timeout simply falls through, so housekeeping
						// still runs about once a minute on an idle resource.
						WaitHandle.WaitAny(monitoredEvents, 30000, false);
						
						// Reset after every wake-up; any requests present now are handled below
						// whatever the event state.
						opcRequestVarList.NotEmptyEvent.Reset();

						if (opcRequestVarList.StopThread) 
						{ 
                            Form1.OPCLog.Info( "IsaEtcpReadManagerThread: IP: " + hostName + " R:" + resourceNumber +
								", Stopping...");
							break; 
						}
					}

					// Tells the cache owner that this thread uses the cache, so an invalidation
					// must be acknowledged through the handshake below.
					myReadRequestCache.CacheInUsage = true;
					// Invalidation handshake: acknowledge, then wait up to 60 s for revalidation.
					// No requests are answered on this pass, and the loop comes back to them
					// afterwards.
					if (myReadRequestCache.CacheInvalidEvent.WaitOne(0,false))
					{
                        Log.InfoFine(Form1.OPCLog, "IsaEtcpReadManagerThread: R:" + resourceNumber +
							", Cache is invalid, waiting"); // Could be freed because of the stop thread				
						myReadRequestCache.CacheInvalidAckEvent.Set();
						myReadRequestCache.CacheValidAgainEvent.WaitOne(HOUSEKEEPING_RATE,false);
						if (!myReadRequestCache.CacheValidAgainEvent.WaitOne(0,false))
						{
                            Form1.OPCLog.Error("IsaEtcpReadManagerThread: R:" + resourceNumber +
								", Cache never re-validated"); // Could be freed because of the stop thread				
						}
						else
						{
                            Log.InfoFine(Form1.OPCLog, "IsaEtcpReadManagerThread: R:" + resourceNumber +
								", Cache is valid again"); // Could be freed because of the stop thread				
							myReadRequestCache.CacheValidAgainEvent.Reset();
						}
					}
					else if (opcRequestVarList.Count > 0)
					{
						// Example: 40 monitored items and 120 cached VAs give variableRegistered =
						// 120.
						variableRegistered  = opcRequestVarList.MaxNbVariableMonitored; // Not 100% true however...
						if (variableRegistered < (uint) myReadRequestCache.CacheSize())
						{
							variableRegistered = (uint)myReadRequestCache.CacheSize();
						}

						// Overflow needs more than five times variableRegistered pending, a
						// non-empty cache and two full minutes. With 120 registered, 601 queued
						// requests trigger it.
						if ((opcRequestVarList.Count > 5*variableRegistered) &&
							myReadRequestCache.CacheSize() > 0               &&
							isPreviousOneMinuteFull)
						{
                            Form1.OPCLog.Error("IsaEtcpReadManagerThread: R:" + resourceNumber + 
								", Exceeding polling rate capacity, cache size = " + (uint) myReadRequestCache.CacheSize() + 
                                ", requests count = " + (uint)opcRequestVarList.Count + ", variableRegistered = " + variableRegistered);
							// Answers every pending request with last known values instead of
							// queuing refreshes.
							HandleRequestOverflow();
						} 

						// Drains the list in runs of one kind. Each handler takes only consecutive
						// requests of its own type, so the order of the list is kept.
						while (opcRequestVarList.Count > 0)
						{
							IsaRequest theFirstRequest = opcRequestVarList[0];
							if (theFirstRequest.IsaTransactionType == EtcpRequestCode.IsaRead)
							{
								AnswerReadRequest();
							}	
							else if (theFirstRequest.IsaTransactionType == EtcpRequestCode.IsaGetLock)
							{
								AnswerGetLockRequest(vaForLockRequestReady);
							}
							else
							{
								AnswerAllOtherRequest();
							}
						}
					}
						
					currentTime = DateTime.UtcNow;
					// The age of the last housekeeping pass is checked only after the list is
					// drained, so a long burst of requests delays the minute rollover.
					elapsedMinTime = currentTime - trameBlockmustBeComputed;
				
					if ((elapsedMinTime.TotalMilliseconds >= HOUSEKEEPING_RATE) || firstTimeExecution)
					{
						OneMinuteUpdate(firstTimeExecution, ref nbOfFullPeriod);
						firstTimeExecution = false;
						trameBlockmustBeComputed = DateTime.UtcNow;
						if (nbOfFullPeriod >= 2)
						{
							isPreviousOneMinuteFull = true;
						}
					}
				} // while
			}
			catch (Exception ex)
			{
                // Any exception ends the loop and the thread; it is logged and a minidump is
                // written.
                Form1.OPCLog.Error("IsaEtcpReadManagerThread: R:" + resourceNumber +
                    " Exception:", ex);
                OpcCrashDump.CreateMiniDump(ToString());
			} // with the mutex symbolNameTable, catch the BIG errors
			finally
			{
				opcRequestVarList.MutexThreadEnd.ReleaseMutex();
                Form1.OPCLog.Debug("IsaEtcpReadManagerThread: STOPPED,  R:" + resourceNumber);
				
				// The connection is closed on every exit path, after the mutex has been released.
				CloseConnection();
			}
		} // Thread method run


		//------------
		// Commnication state machine
		//------------
		protected override void UpdateCommunicationStateMachine()
		{
		}

		/// <summary>
		/// No state-machine events come from this class; connection state is not driven here.
		/// </summary>
		protected override bool IsStateMachineEventPending()
		{
			return false;
		}

		protected override bool ConnectToCommunicationChannel()
		{
			// Reports success without opening anything; requests reach the controller through the
			// outgoing read queue instead.
			return true;
		}
		
		protected override bool ConnectToLogicalModule()
		{
			return true;
		}

		protected override bool IsTargetPasswordProtected()
		{
			// Always reported as unprotected; the configuration password was already passed to
			// InitValue in the constructor.
			return false;
		}

		protected override void GetTargetInformation()
		{
		}

		// -------------------
		// Implement Methode
		// -------------------

		protected override void Write(
            IConnectionProvider connection, 
			byte[] buffer,
			int    offset,
			int    size) 
		{
			// The connection must wrap an EtcpClient, otherwise the cast throws.
			NetworkStream outStream = ((EtcpClient) connection.Connection).GetStream();
			outStream.Write(
				buffer,
				offset,
				size);
		}

		protected override void ReadHeaderFromNet(
            IConnectionProvider connection,
			BinaryReader br,
			IHeaderSerialization theRxHeader)
		{
            EtcpClient client = (EtcpClient)connection.Connection;
            // With no client the header is left unread.
            if(client != null)
            {
                IIsaNetworkStream myIsaNetworkStream = client.GetIsaNetworkStream();
                // The current resourceNumber is passed, so a number changed by ReconnectLinkEvent
                // takes effect on the next header.
                myIsaNetworkStream.ReadHeaderFromNet(br, theRxHeader, (ushort)resourceNumber);
            }
		}

		/// <summary>
		/// fixed size of the ZalveLia header.
		/// </summary>
		/// <returns></returns>
		protected override UInt32 GetNetworkHeaderSize()
		{
			return 8;  
		}

		/// <summary>
		/// fixed size of the ZalveLia footer.
		/// </summary>
		/// <returns></returns>
		protected override UInt32 GetNetworkFooterSize()
		{
			return 1;
		}

		/// <summary>
		/// Minimum size of the message sent by the controller.
		/// It can have a variale size beyond this value.
		/// </summary>
		/// <returns>size in bytes</returns>
		protected override UInt32 GetNetworkServerToClientMinSize()
		{
			// 281 payload bytes plus the 8-byte header and the 1-byte footer, 290 in total.
			UInt32 size = 281; 

			size += 8;
			size += 1;

			return size;
		}
        
		protected override IClient GetNetworkClient()
		{
			return new EtcpClient();
		}

		private void ReconnectLinkEvent(IEnumerable<ResourceDescriptor> theNewResInfoList)
		{
			// Retry to connect... for all of them (but only a few were disconnected)
			foreach(ResourceDescriptor resDesc in theNewResInfoList)
			{
				// Entries are matched by resource name; only the address list and the resource
				// number are copied.
				if (resDesc.ResName == myResInfo.ResName)
				{
					myResInfo.IpAddresses = resDesc.IpAddresses;
					myResInfo.ResNumber   = resDesc.ResNumber;
				}
			}

			// Compared after the loop, so a renumbering is logged and applied once.
			if (resourceNumber != myResInfo.ResNumber)
			{
                Form1.OPCLog.Warn("IsaEtcpReadManagerThread: R:" + resourceNumber +
					", Resource number changed to R:" + myResInfo.ResNumber);

				resourceNumber = myResInfo.ResNumber;
			}
		}

		// -------------------
		// Real work methods
		// -------------------

		// Find the value in the CACHE and answer to the OPC client

		private void AnswerReadRequest()
		{
			// The whole batch, with cache work and answers, is timed for the capacity statistic;
			// finally makes sure the end mark is always set.
			readProcTime.BeginCommUsage();

			try
			{
				IsaRequest theCurrentRequest;
				ReadWriteRequest  cacheReadRequest     = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUnknown);
				UInt32            numberOfMessage      = 0;
                // The VA limit is refreshed for each batch, so a change on the communication side
                // applies from the next batch on.
                varVaMax = myCommThread.GetVaMax();

				lock(opcRequestVarList.AcquireLock())
				{
					// Stops at the first non-read request or after variableRegistered reads; the
					// rest wait for the next pass of Run.
					for (; (opcRequestVarList.Count > 0 && (numberOfMessage < variableRegistered) ) &&
						   opcRequestVarList[0].IsaTransactionType == EtcpRequestCode.IsaRead; 
						numberOfMessage++)
					{
						theCurrentRequest = opcRequestVarList[0];
						// Find the cache
						UInt32 theRequestedVa   = theCurrentRequest.AddressSpaceElement.IsaVarVa;
						// The top bit is cleared for the range test only. For example, 0x80000010
						// is tested as 0x10 against varVaMax, while the cache lookup below still
						// uses the full value.
						UInt32 theRequestedVaNoMask = theRequestedVa & 0x7FFFFFFF;
						bool   theReadIsDisabled = theCurrentRequest.AddressSpaceElement.ReadDisable;
						bool   indirectMessageRead = false;
						// An all-ones VA marks an indirect item. HandleIndirectRead answers it
						// itself, so the normal answer below is skipped.
						if (theRequestedVa == uint.MaxValue)
						{
							// Handle the indirect request
							HandleIndirectRead(theCurrentRequest, theReadIsDisabled);
							indirectMessageRead = true;
						}
						else if (theRequestedVa == 0) // Should not happend anymore, kept for protection against driver code evevolution
						{
							// Return !
							if (theCurrentRequest.AddressSpaceElement.isBitField)
							{
								// Bit-field items take their original element type and other items
								// their simple type; the same choice is made for every new cache
								// entry below.
								cacheReadRequest = new ReadWriteRequest(theCurrentRequest.AddressSpaceElement.ElementOriginalType); // Create specialize ReadWriteRequest
								cacheReadRequest.Quality	   = EnumQuality.BAD_CONFIGURATION_ERROR;
								Form1.OPCLog.Error("IsaEtcpReadManagerThread: R:" + resourceNumber + 
									", Read of VA=0, Item: " + theCurrentRequest.AddressSpaceElement.ItemId +
									", BitField Type: " + cacheReadRequest.Type.ToString());
							}
							else
							{
								cacheReadRequest = new ReadWriteRequest(theCurrentRequest.AddressSpaceElement.IsaVarIXLSimpleType); // Create non specialize ReadWriteRequest
								cacheReadRequest.Quality	   = EnumQuality.BAD_CONFIGURATION_ERROR;
								Form1.OPCLog.Error("IsaEtcpReadManagerThread: R:" + resourceNumber + 
									", Read of VA=0, Item: " + theCurrentRequest.AddressSpaceElement.ItemId +
									", Type: " + cacheReadRequest.Type.ToString());
							}
						}	
						else if (theRequestedVaNoMask > varVaMax)
						{
							// Return !
							if (theCurrentRequest.AddressSpaceElement.isBitField)
							{
								// A VA beyond the resource range is answered with a configuration
								// error and is never queued or cached.
								cacheReadRequest = new ReadWriteRequest(theCurrentRequest.AddressSpaceElement.ElementOriginalType); // Create specialize ReadWriteRequest
								cacheReadRequest.Quality	   = EnumQuality.BAD_CONFIGURATION_ERROR;
								Form1.OPCLog.Error("IsaEtcpReadManagerThread: R:" + resourceNumber + 
									", Read of VA too large, Item: " + theCurrentRequest.AddressSpaceElement.ItemId +
									", BitField Type: " + cacheReadRequest.Type.ToString() +
									", VA: " + theRequestedVaNoMask +
									", max VA: " + varVaMax);
							}
							else
							{
								cacheReadRequest = new ReadWriteRequest(theCurrentRequest.AddressSpaceElement.IsaVarIXLSimpleType); // Create non specialize ReadWriteRequest
								cacheReadRequest.Quality	   = EnumQuality.BAD_CONFIGURATION_ERROR;
								Form1.OPCLog.Error("IsaEtcpReadManagerThread: R:" + resourceNumber + 
									", Read of VA too large, Item: " + theCurrentRequest.AddressSpaceElement.ItemId +
									", Type: " + cacheReadRequest.Type.ToString() +
									", VA: " + theRequestedVaNoMask + 
									", max VA: " + varVaMax);
							}
						}
						else if(myReadRequestCache.IsInCacheVA(theRequestedVa))
						{
							// Already in CACHE
							cacheReadRequest = myReadRequestCache[theRequestedVa];
							// A disabled read is answered out of service, but the cached entry can
							// still be queued for refresh below.
							if (theReadIsDisabled)
							{
								cacheReadRequest.Quality = EnumQuality.BAD_OUT_OF_SERVICE;
							}

							// Entries with caching disabled are answered as they stand and are
							// never queued again here.
							if (cacheReadRequest.IsCacheEntryEnable)
							{
								// True for a zero or negative update rate, which forces a refresh
								// on every read of the item.
								bool isRateChanged = UpdateReadExpirationTime(theCurrentRequest);
								// Datacache expired ?
								TimeSpan datacacheElapsedTime = DateTime.UtcNow - cacheReadRequest.Timestamp;
								// Example: with an expiration of 450 ms, an entry aged 500 ms is
								// queued again and one aged 300 ms is answered as it is.
								if (datacacheElapsedTime.TotalMilliseconds > readExpirationTime.TotalMilliseconds || isRateChanged)
								{
									if (!myOutReadRequestQueue.Add(cacheReadRequest))
									{
										Form1.OPCLog.Debug("IsaEtcpReadManagerThread: Read Request Pending:" + theCurrentRequest.AddressSpaceElement.ItemId);
									}
									else
									{
										// The timestamp moves only when the queue accepted the
										// entry, so a rejected entry is tried again on the next
										// request for it.
										myReadRequestCache[theRequestedVa].Timestamp = DateTime.UtcNow;
									}
									Form1.OPCLog.Debug("IsaEtcpReadManagerThread: Cache expired:" + theCurrentRequest.AddressSpaceElement.ItemId + ", Cache Timestamp="  + cacheReadRequest.Timestamp + "(" + cacheReadRequest.Timestamp.Millisecond + " ms)");
								} 
								else // read in datacache judged as valid
								{
									Form1.OPCLog.Debug("IsaEtcpReadManagerThread: Cache NOT expired:" + theCurrentRequest.AddressSpaceElement.ItemId + ", Cache Timestamp="  + cacheReadRequest.Timestamp + "(" + cacheReadRequest.Timestamp.Millisecond + " ms)");
								}
							}
						}
						else
						{
							// HandleRequestToBeUpdated:
							// The datachache variable is not in the cache : can't answer to the OPC client
							//    - create a value with the default type
							//    - create a subscription on this VA
							UpdateReadExpirationTime(theCurrentRequest);
							// Unknown VA: a new entry with waiting-for-initial-data quality goes
							// into the cache at once so later requests find it, and is queued for
							// a first read unless reads are disabled.
							ReadWriteRequest addInCacheReadRequest = null;
							if (theCurrentRequest.AddressSpaceElement.isBitField)
							{
								addInCacheReadRequest = new ReadWriteRequest(theCurrentRequest.AddressSpaceElement.ElementOriginalType);
							}
							else
							{
								addInCacheReadRequest = new ReadWriteRequest(theCurrentRequest.AddressSpaceElement.IsaVarIXLSimpleType);
							}

							addInCacheReadRequest.VA        = theRequestedVa;
							Form1.OPCLog.Debug("IsaEtcpReadManagerThread: Adding in cache :" + theCurrentRequest.AddressSpaceElement.ItemId
								+ ", VA = " + theRequestedVa);
							addInCacheReadRequest.Quality   = EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
							addInCacheReadRequest.Timestamp = DateTime.UtcNow;
                            addInCacheReadRequest.Size = theCurrentRequest.AddressSpaceElement.IsaVarSize;
                            if (addInCacheReadRequest.Size < 4)
                            {  // SKC driver does not take into account smaller data size than 4 bytes ... (ex: disturbing for comparison with new data)
                                // For example, a 1-byte or 2-byte item is cached with a size of 4.
                                addInCacheReadRequest.Size = 4;
                            }

							lock(myReadRequestCache.AcquireLock())
							{
								myReadRequestCache.InsertVA(addInCacheReadRequest);
							}
							cacheReadRequest = addInCacheReadRequest;
							
							if (theReadIsDisabled)
							{
								cacheReadRequest.Quality = EnumQuality.BAD_OUT_OF_SERVICE;
							}
							else
							{
								myOutReadRequestQueue.Add(cacheReadRequest);
							}
						}
						// Indirect items were answered, or deliberately left unanswered, inside
						// HandleIndirectRead.
						if (!indirectMessageRead)
						{
							GiveAnAnswerToOpcServer(theCurrentRequest, cacheReadRequest);
						}
						totalReadRequestCount++;
						
						if (opcRequestVarList.Count == 1)
						{
							Form1.OPCLog.Debug("IsaEtcpReadManagerThread: R:" + resourceNumber + ", list of variable processed completly");
						}

						// Frame has been sent --> Complete the request
						theCurrentRequest.Result = EnumResultCode.S_OK;
						// Result is S_OK in every branch; a bad outcome shows only in the quality
						// handed over above.
						theCurrentRequest.Complete();
						// Removing index 0 is what moves the loop forward; the for increment only
						// counts answers against the cap.
						opcRequestVarList.RemoveAt(0);
					}
				}

			}
			finally
			{
				readProcTime.EndCommUsage(); // All time to answer to READ request are counted in usage
			}
		}

		// Find the value in the CACHE and answer to the OPC client

		private void AnswerGetLockRequest(ReadWriteRequest theVaForLockRequest)
		{
			IsaRequest theCurrentRequest;
			ReadWriteRequest cacheLockRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUnknown);
			
			theCurrentRequest = opcRequestVarList[0];
			// The expiration and the forced-refresh flag come from the first lock request only,
			// and apply to the whole run.
			bool isRateChanged = UpdateLockExpirationTime(theCurrentRequest);

			while ((opcRequestVarList.Count > 0) && 
				   (opcRequestVarList[0].IsaTransactionType ==
				    EtcpRequestCode.IsaGetLock))
			{
				theCurrentRequest = opcRequestVarList[0];
				// Find the cache
				UInt32 theRequestedVa = theCurrentRequest.AddressSpaceElement.IsaVarVa;
				// Clears bit 31 of the VA. On a little-endian machine the last BitArray bit is the
				// top bit, so 0x80000020 becomes 0x20.
				BitArray myMaskVA = new BitArray(BitConverter.GetBytes(theRequestedVa));
				if (myMaskVA.Get(myMaskVA.Length-1))
				{	// Unmask VA
					myMaskVA.Set(myMaskVA.Length-1, false);
					byte[] dwordMask = new byte[myMaskVA.Length];
					myMaskVA.CopyTo(dwordMask, 0 );
					theRequestedVa = BitConverter.ToUInt32(dwordMask,0);
				}
				bool   theReadIsDisabled = theCurrentRequest.AddressSpaceElement.ReadDisable;

				if (theReadIsDisabled)
				{
					// A disabled item answers false with out-of-service quality and queues
					// nothing.
					theCurrentRequest.Value     = new ValueQT(false, EnumQuality.BAD_OUT_OF_SERVICE, DateTime.UtcNow);
				}
				else
				{
					if (myReadRequestCache.IsInCacheVA(theRequestedVa))
					{
						// Already in CACHE
						cacheLockRequest = myReadRequestCache[theRequestedVa];
						if (cacheLockRequest.IsCacheEntryEnable)
						{
							// Age is measured from the shared lock cache timestamp rather than the
							// entry's own, so one marker refresh covers every lock item.
							TimeSpan lockRequestElapsedTime = DateTime.UtcNow - myLockCache.Timestamp;
							if (lockRequestElapsedTime.TotalMilliseconds > lockExpirationTime.TotalMilliseconds ||
								isRateChanged)
							{
								// The marker is queued only while the resource link is running;
								// otherwise the cached lock state is answered as it is.
								if (myOutReadRequestQueue.ResCommState == IsaCommunicationState.IsaComState_RES_RUNNING)
								{
									// A rejected marker is only logged and is offered again at the
									// next expiry check.
									if (!myOutReadRequestQueue.Add(theVaForLockRequest))
									{
										Form1.OPCLog.Debug("IsaEtcpReadManagerThread: Lock Request Pending:" + theCurrentRequest.AddressSpaceElement.ItemId);
									}
								}
	
								Form1.OPCLog.Debug("IsaEtcpReadManagerThread: Lock Cache expired:" + theCurrentRequest.AddressSpaceElement.ItemId + ", LockRequestTime="  + myLockCache.Timestamp);
							}
						}
						// Answers the cached lock flag with the entry's quality and the current
						// time.
						theCurrentRequest.Value     = new ValueQT(cacheLockRequest.IsLocked , cacheLockRequest.Quality, DateTime.UtcNow);
					}
					else // Lock value not in the cache
					{
						//HandleRequestToBeUpdated:
						//   The lock value is not in the cache : can't answer to the OPC client
						//    - create a value with the default type
						//    - create a subscription on this VA
						ReadWriteRequest addInCacheLockRequest = null;

						// New lock entries always take the original element type, unlike new read
						// entries.
						addInCacheLockRequest = new ReadWriteRequest(theCurrentRequest.AddressSpaceElement.ElementOriginalType);
						addInCacheLockRequest.VA        = theRequestedVa;
						addInCacheLockRequest.Quality   = EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
						addInCacheLockRequest.Timestamp = DateTime.UtcNow;
                        addInCacheLockRequest.Size = theCurrentRequest.AddressSpaceElement.IsaVarSize;
                        if (addInCacheLockRequest.Size < 4)
                        {  // SKC driver does not take into account smaller data size than 4 bytes ... (ex: disturbing for comparison with new data)
                            addInCacheLockRequest.Size = 4;
                        }

						lock(myReadRequestCache.AcquireLock())
						{
							myReadRequestCache.InsertVA(addInCacheLockRequest);
						}

						// The new VA is read later through the same marker request, not through
						// its own queue entry.
						if (myOutReadRequestQueue.ResCommState == IsaCommunicationState.IsaComState_RES_RUNNING)
						{
							myOutReadRequestQueue.Add(theVaForLockRequest);
						}

						theCurrentRequest.Value     = new ValueQT(cacheLockRequest.IsLocked , cacheLockRequest.Quality, DateTime.UtcNow);
					}
				}
				// Frame has been sent --> Complete the request
				theCurrentRequest.Result = EnumResultCode.S_OK;

				theCurrentRequest.Complete();
				opcRequestVarList.RemoveAt(0);
			}
		}
		
		// Find the value in the CACHE and answer to the OPC client

		private void AnswerAllOtherRequest()
		{
			// Consumes the run of diagnostic requests up to the next read or lock request.
			while ((opcRequestVarList.Count > 0)              && 
				(opcRequestVarList[0].IsaTransactionType != EtcpRequestCode.IsaGetLock) && 
				(opcRequestVarList[0].IsaTransactionType != EtcpRequestCode.IsaRead)
				)
			{
				IsaRequest theCurrentRequest = opcRequestVarList[0];
				if (theCurrentRequest.IsaTransactionType == EtcpRequestCode.IsaReadPerMinute)
				{
					// Reports the count of the previous minute, not the running one.
					theCurrentRequest.Value     = new ValueQT(totalReadRequestCountInLastMinute,
						EnumQuality.GOOD,
						DateTime.UtcNow);

					// Frame has been sent --> Complete the request
					theCurrentRequest.Result = EnumResultCode.S_OK;
					theCurrentRequest.Complete();
					opcRequestVarList.RemoveAt(0);
				}
				else if (theCurrentRequest.IsaTransactionType == EtcpRequestCode.IsaReadProcessingCapacity)
				{
					double average = 0;
					// Share of the shortest requested interval spent answering reads: an average
					// of 20 ms over a 500 ms interval gives 4. Until a positive rate is seen the
					// interval is TimeSpan.MaxValue, so the result rounds to 0.
					if (minReadRequestInterval.TotalMilliseconds != 0)
					{
						average = (double) readProcTime.GetAverage();
						average /= minReadRequestInterval.TotalMilliseconds;
						average *= 100;
						average =  Math.Round(average);
					}

					theCurrentRequest.Value     = new ValueQT((uint)average,
						EnumQuality.GOOD,
						DateTime.UtcNow);

					// Frame has been sent --> Complete the request
					theCurrentRequest.Result = EnumResultCode.S_OK;
					theCurrentRequest.Complete();
					opcRequestVarList.RemoveAt(0);
				}
				else if (theCurrentRequest.IsaTransactionType ==
					EtcpRequestCode.IsaCommUsage)
				{
					// Busy share of the last communication interval: 300 of 1000 gives 30.0, and a
					// zero period gives 0.
					DurationStats comStats = myCommThread.CommunicationStats;
					float average = 0;
					if (comStats.LastIntervalPeriod != 0)
					{
						average = (float)comStats.LastIntervalCommUsage*100;
						average /= (float)comStats.LastIntervalPeriod;
					}

					theCurrentRequest.Value     = new ValueQT(average,
						EnumQuality.GOOD,
						DateTime.UtcNow);

					// Frame has been sent --> Complete the request
					theCurrentRequest.Result = EnumResultCode.S_OK;
					theCurrentRequest.Complete();
					opcRequestVarList.RemoveAt(0);

				}
				else if (theCurrentRequest.IsaTransactionType ==
						EtcpRequestCode.IsaMaxMessagePerMinute)
				{

					// Last computed ceiling from OneMinuteUpdate, for example 600 for a 100 ms
					// cycle.
					UInt32 value = Convert.ToUInt32(lastMaxMessagePerMinute);

					theCurrentRequest.Value     = new ValueQT(value,
						EnumQuality.GOOD,
						DateTime.UtcNow);

					// Frame has been sent --> Complete the request
					theCurrentRequest.Result = EnumResultCode.S_OK;
					theCurrentRequest.Complete();
					opcRequestVarList.RemoveAt(0);
				}
				else if (theCurrentRequest.IsaTransactionType ==
					EtcpRequestCode.IsaReadCommQueueOverflow)
				{
					theCurrentRequest.Value     = new ValueQT((Int32)myOutReadRequestQueue.OverflowPercentage,
						EnumQuality.GOOD,
						DateTime.UtcNow);

					// Frame has been sent --> Complete the request
					theCurrentRequest.Result = EnumResultCode.S_OK;
					theCurrentRequest.Complete();
					opcRequestVarList.RemoveAt(0);
				}
                else if (theCurrentRequest.IsaTransactionType ==
                    EtcpRequestCode.IsaGetCompileDate)
                {
                    // The lookup key is the target IP text, a comma and the resource number; the
                    // CRC and version branches build it the same way.
                    ushort theGetResNb = theCurrentRequest.AddressSpaceElement.IsaTargetResNb;
                    string theGetIp    = theCurrentRequest.AddressSpaceElement.IsaTargetIp;
                    string theIpAndResNb  = theGetIp;
                    theIpAndResNb += ",";
                    theIpAndResNb += (theGetResNb.ToString());
                    if (Isa5Loader.resourceRdccTable.Contains(theIpAndResNb))
                    {
                        Isa5Loader.Str_rdcc dataFromTable = (Isa5Loader.Str_rdcc)(Isa5Loader.resourceRdccTable[theIpAndResNb]);
                        // The stored date is a count of seconds added to TIME_T_REF.
                        DateTime time = TIME_T_REF.AddSeconds((double)dataFromTable.date);
                        theCurrentRequest.Value = new ValueQT(time, EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    else
                    {
                        // Unknown resource: the current time is returned with BAD quality.
                        theCurrentRequest.Value = new ValueQT(DateTime.UtcNow, EnumQuality.BAD, DateTime.UtcNow);
                    }

                    // Frame has been sent --> Complete the request
                    theCurrentRequest.Result = EnumResultCode.S_OK;
                    theCurrentRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }
                else if (theCurrentRequest.IsaTransactionType ==
                    EtcpRequestCode.IsaGetCompileCrc)
                {
                    ushort theGetResNb = theCurrentRequest.AddressSpaceElement.IsaTargetResNb;
                    string theGetIp = theCurrentRequest.AddressSpaceElement.IsaTargetIp;
                    string theIpAndResNb = theGetIp;
                    theIpAndResNb += ",";
                    theIpAndResNb += (theGetResNb.ToString());
                    if (Isa5Loader.resourceRdccTable.Contains(theIpAndResNb))
                    {
                        Isa5Loader.Str_rdcc dataFromTable = (Isa5Loader.Str_rdcc)(Isa5Loader.resourceRdccTable[theIpAndResNb]);
                        theCurrentRequest.Value = new ValueQT(dataFromTable.crc_rdcc, EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    else
                    {
                        // Unknown resource: 0 with BAD quality, as in the version branch.
                        theCurrentRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);
                    }

                    // Frame has been sent --> Complete the request
                    theCurrentRequest.Result = EnumResultCode.S_OK;
                    theCurrentRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }
                else if (theCurrentRequest.IsaTransactionType ==
                    EtcpRequestCode.IsaGetCompileVersion)
                {
                    ushort theGetResNb = theCurrentRequest.AddressSpaceElement.IsaTargetResNb;
                    string theGetIp = theCurrentRequest.AddressSpaceElement.IsaTargetIp;
                    string theIpAndResNb = theGetIp;
                    theIpAndResNb += ",";
                    theIpAndResNb += (theGetResNb.ToString());
                    if (Isa5Loader.resourceRdccTable.Contains(theIpAndResNb))
                    {
                        Isa5Loader.Str_rdcc dataFromTable = (Isa5Loader.Str_rdcc)(Isa5Loader.resourceRdccTable[theIpAndResNb]);
                        theCurrentRequest.Value = new ValueQT(dataFromTable.vers, EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    else
                    {
                        theCurrentRequest.Value = new ValueQT(0, EnumQuality.BAD, DateTime.UtcNow);

                    }

                    // Frame has been sent --> Complete the request
                    theCurrentRequest.Result = EnumResultCode.S_OK;
                    theCurrentRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }
                else if (theCurrentRequest.IsaTransactionType ==
                    EtcpRequestCode.IsaGetDownloadResFile)
                {
                    Hashtable fileNamesList = myCmgThread.CurrentDownloadedResourceFileNames;
                    // Keyed by the boxed resourceNumber; a missing entry gives the text None with
                    // GOOD quality.
                    if (fileNamesList.Contains(resourceNumber))
                    {
                        String fileName = (String)fileNamesList[resourceNumber];
                        theCurrentRequest.Value = new ValueQT(fileName, EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    else
                    {
                        theCurrentRequest.Value = new ValueQT("None", EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    // Frame has been sent --> Complete the request
                    theCurrentRequest.Result = EnumResultCode.S_OK;
                    theCurrentRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }
                else if (theCurrentRequest.IsaTransactionType ==
                    EtcpRequestCode.IsaGetDownloadResPercentage)
                {
                    Hashtable filePercentsList = myCmgThread.CurrentDownloadedResourceFilePercents;
                    if (filePercentsList.Contains(resourceNumber))
                    {
                        // Stored values must be boxed floats for this cast to succeed; a missing
                        // entry gives 0.0 with BAD quality.
                        float filePercent = (float)filePercentsList[resourceNumber];
                        theCurrentRequest.Value = new ValueQT(filePercent, EnumQuality.GOOD, DateTime.UtcNow);
                    }
                    else
                    {
                        theCurrentRequest.Value = new ValueQT(0.0, EnumQuality.BAD, DateTime.UtcNow);
                    }
                    // Frame has been sent --> Complete the request
                    theCurrentRequest.Result = EnumResultCode.S_OK;
                    theCurrentRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }
                else if (theCurrentRequest.IsaTransactionType ==
                    EtcpRequestCode.IsaGetDownloadProjectFile)
                {
                    theCurrentRequest.Value = new ValueQT(myCmgThread.CurrentDownloadedProjectFileName, EnumQuality.GOOD, DateTime.UtcNow);
                    theCurrentRequest.Result = EnumResultCode.S_OK;
                    theCurrentRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }
                else if (theCurrentRequest.IsaTransactionType ==
                    EtcpRequestCode.IsaGetDownloadProjectPercentage)
                {
                    theCurrentRequest.Value = new ValueQT(myCmgThread.CurrentDownloadedProjectFilePercent, EnumQuality.GOOD, DateTime.UtcNow);
                    theCurrentRequest.Result = EnumResultCode.S_OK;
                    theCurrentRequest.Complete();
                    opcRequestVarList.RemoveAt(0);
                }
				else if (theCurrentRequest.IsaTransactionType == EtcpRequestCode.IsaGetCycleTime)
				{
					// ExecuteGetCycleTime sets the value itself. The request is still completed
					// with S_OK when the read fails, and the quality carries the failure.
					ExecuteGetCycleTime(theCurrentRequest);
					theCurrentRequest.Result = EnumResultCode.S_OK;

					theCurrentRequest.Complete();
					opcRequestVarList.RemoveAt(0);

				}
				else if (theCurrentRequest.IsaTransactionType == EtcpRequestCode.IsaGetCurrentBreakFBname)
				{
					// ExecuteGetBreakFbName always sets a text value, even when the
					// system-variable read fails.
					ExecuteGetBreakFbName(theCurrentRequest);
					theCurrentRequest.Result = EnumResultCode.S_OK;

					theCurrentRequest.Complete();
					opcRequestVarList.RemoveAt(0);

				}
				else
				{
					// Never should occur...
					Form1.OPCLog.Error("IsaEtcpReadManagerThread: This Request is unknown:" + 
						theCurrentRequest.AddressSpaceElement.ItemId + "  Type=" + theCurrentRequest.TransactionType);
					theCurrentRequest.Result = EnumResultCode.S_OK; // At least cause the opc synchronous finishis
					theCurrentRequest.Complete();
					opcRequestVarList.RemoveAt(0);
				}
			} // while

		} // AnswerAllOtherRequest

		/// <summary>
		/// Two-stage read. The word at IsaVarVaIndirect holds a base VA, the item's offset is added
		/// to it, and the value at the resulting VA is served. Each stage is cached and queued on
		/// first sight, so an indirect item needs at least two refresh rounds before it is
		/// answered.
		/// </summary>
		private void HandleIndirectRead(IsaRequest theRequest, bool theReadIsDisabled)
		{
			ReadWriteRequest indirectReadRequest;

			UInt32 indirectVa = theRequest.AddressSpaceElement.IsaVarVaIndirect;

			if (myReadRequestCache.IsInCacheVA(indirectVa))
			{
				indirectReadRequest = myReadRequestCache[indirectVa];
				if (indirectReadRequest.Quality == EnumQuality.GOOD)
				{
					// The intermediate VA word is well read
					UInt32 messageVa;
					// Pointer width follows the target memory model: 32-bit words when memory is
					// large, otherwise 16-bit.
					if (targetIsMemoryLarge)
					{
						messageVa = indirectReadRequest.ValueUInt32;
					}
					else
					{
						messageVa = indirectReadRequest.ValueUInt16;
					}
					// Example: a pointer value of 0x1000 plus an offset of 8 gives message VA
					// 0x1008.
					messageVa += theRequest.AddressSpaceElement.IsaVarVaOffsetIndirect;

					// The pointer word is refreshed on its own expiry, independently of the value
					// it points to.
					if (indirectReadRequest.IsCacheEntryEnable)
					{
						bool isRateChanged = UpdateReadExpirationTime(theRequest);
						// Is he read the final value form the controller ?
						TimeSpan indirectElapsedTime = DateTime.UtcNow - indirectReadRequest.Timestamp;
						if (indirectElapsedTime.TotalMilliseconds > readExpirationTime.TotalMilliseconds || 
							isRateChanged)
						{
							if (myOutReadRequestQueue.Add(indirectReadRequest))
							{
								myReadRequestCache[indirectVa].Timestamp = DateTime.UtcNow;
							}
							else
							{
								Form1.OPCLog.Debug("IsaEtcpReadManagerThread: Indirect VA Request Pending:" + theRequest.AddressSpaceElement.ItemId);
							}
						}
					}
					if (myReadRequestCache.IsInCacheVA(messageVa))
					{
						ReadWriteRequest messageReadRequest = myReadRequestCache[messageVa];
						// Only a GOOD message value is answered. Otherwise no value is set on the
						// request here, and the caller still completes it.
						if (messageReadRequest.Quality == EnumQuality.GOOD)
						{
							GiveAnAnswerToOpcServer(theRequest, messageReadRequest);
						
							if (messageReadRequest.IsCacheEntryEnable)
							{
								bool isRateChanged = UpdateReadExpirationTime(theRequest);
								TimeSpan messageElapsedTime = DateTime.UtcNow - messageReadRequest.Timestamp;
								// Is he read the final value form the controller ?
                                if (messageElapsedTime.TotalMilliseconds > readExpirationTime.TotalMilliseconds || isRateChanged)
                                {

									if (myOutReadRequestQueue.Add(messageReadRequest))
									{
										myReadRequestCache[messageVa].Timestamp = DateTime.UtcNow;
									}
									else
									{
										Form1.OPCLog.Debug("IsaEtcpReadManagerThread: Indirect VA Request Pending:" + theRequest.AddressSpaceElement.ItemId);
									}
								}
							}
						}
					}
					else
					{
						// Not in the cache, add it (with NOT CONNECTED QUALITY)
						//    At data received, only the value will be over written
						ReadWriteRequest addInCacheMessageRequest = null;
						// A new message VA is cached and queued at once, whether or not reads are
						// disabled.
						if (theRequest.AddressSpaceElement.isBitField)
						{
							addInCacheMessageRequest = new ReadWriteRequest(theRequest.AddressSpaceElement.ElementOriginalType);
						}
						else
						{
							addInCacheMessageRequest = new ReadWriteRequest(theRequest.AddressSpaceElement.IsaVarIXLSimpleType);
						}
						addInCacheMessageRequest.VA        = messageVa;
						addInCacheMessageRequest.Quality   = EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
						addInCacheMessageRequest.Timestamp = DateTime.UtcNow;
                        addInCacheMessageRequest.Size = theRequest.AddressSpaceElement.IsaVarSize;
                        if (addInCacheMessageRequest.Size < 4)
                        {  // SKC driver does not take into account smaller data size than 4 bytes ... (ex: disturbing for comparison with new data)
                            addInCacheMessageRequest.Size = 4;
                        }
						lock(myReadRequestCache.AcquireLock())
						{
							myReadRequestCache.InsertVA(addInCacheMessageRequest);
						}

						myOutReadRequestQueue.Add(addInCacheMessageRequest);
					}
				}
				else if (theReadIsDisabled)
				{
					// Read-disabled item whose pointer is not GOOD: answered out of service with
					// the pointer entry.
					indirectReadRequest.Quality = EnumQuality.BAD_OUT_OF_SERVICE;
					GiveAnAnswerToOpcServer(theRequest, indirectReadRequest);
				}
			}
			else
			{ // The Indirect Va is not in the cache
				// Troublemaker:: System variables with -1 are already added in the cache because they are not
				//                in the symboltable, however they has proper indirect pair, it might cause
				//                a variable indirectly pointed to the VA -1. A variable indirectly to VA=-1
				//                can't exist
				ReadWriteRequest addInCacheIndirectRequest = null;
				// The pointer entry is typed by the memory model; its size comes from the item,
				// with the 4-byte minimum.
				if (targetIsMemoryLarge)
				{
					addInCacheIndirectRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUlint);
				}
				else
				{
					addInCacheIndirectRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUint);
				}
				addInCacheIndirectRequest.VA        = indirectVa;
				addInCacheIndirectRequest.Quality   = EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
				addInCacheIndirectRequest.Timestamp = DateTime.UtcNow;
                addInCacheIndirectRequest.Size = theRequest.AddressSpaceElement.IsaVarSize;
                if (addInCacheIndirectRequest.Size < 4)
                {  // SKC driver does not take into account smaller data size than 4 bytes ... (ex: disturbing for comparison with new data)
                    addInCacheIndirectRequest.Size = 4;
                }

				lock(myReadRequestCache.AcquireLock())
				{
					myReadRequestCache.InsertVA(addInCacheIndirectRequest);
				}

				// A disabled item still gets a cache entry, but no first read is queued for it.
				if (!theReadIsDisabled)
				{
					myOutReadRequestQueue.Add(addInCacheIndirectRequest);
				}
			} // if (! myReadCache.IsInCache(address))
		} // HandleIndirectRead

		/// <summary>
		/// Called only when opcRequestVarList is full
		/// </summary>
		private void HandleRequestOverflow()
		{
			// Drains every pending request of any kind without using the outgoing queue; reads get
			// last known values marked uncertain.
			IsaRequest  theCurrentRequest;
			ReadWriteRequest  cacheReadRequest = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUnknown);
            UInt32 theRequestedVa;
            bool isLocked;
			
			lock(opcRequestVarList.AcquireLock())
			{
				while (opcRequestVarList.Count > 0)
				{
					theCurrentRequest = opcRequestVarList[0];
					theRequestedVa   = theCurrentRequest.AddressSpaceElement.IsaVarVa;
					if (theRequestedVa != uint.MaxValue) //Indirect read => no answer
					{
						if (myReadRequestCache.IsInCacheVA(theRequestedVa))
						{
							// Already in CACHE
							cacheReadRequest = myReadRequestCache[theRequestedVa];
							// A cached entry is answered with uncertain quality instead of being
							// refreshed.
							cacheReadRequest.Quality = EnumQuality.UNCERTAIN_LAST_USABLE_VALUE;
						}
						else //self made new since the extended test with ... myReadCache.IsInCache(address)
						{
							// Entries built here are only used for the answer; they are neither
							// inserted in the cache nor queued.
							if (theCurrentRequest.AddressSpaceElement.isBitField)
							{
								cacheReadRequest = new ReadWriteRequest(theCurrentRequest.AddressSpaceElement.ElementOriginalType);
							}
							else
							{
								cacheReadRequest = new ReadWriteRequest(theCurrentRequest.AddressSpaceElement.IsaVarIXLSimpleType);
							}
							cacheReadRequest.VA        = theRequestedVa;
							cacheReadRequest.Quality   = EnumQuality.UNCERTAIN_LAST_USABLE_VALUE;
							cacheReadRequest.Timestamp = DateTime.UtcNow;
                            cacheReadRequest.Size = theCurrentRequest.AddressSpaceElement.IsaVarSize;
                            if (cacheReadRequest.Size < 4)
                            {  // SKC driver does not take into account smaller data size than 4 bytes ... (ex: disturbing for comparison with new data)
                                cacheReadRequest.Size = 4;
                            }
						}
						if (theCurrentRequest.IsaTransactionType == EtcpRequestCode.IsaRead)
						{
							GiveAnAnswerToOpcServer(theCurrentRequest, cacheReadRequest);
						}
						else if (theCurrentRequest.IsaTransactionType == EtcpRequestCode.IsaGetLock)
						{
							// Lock state comes from the cache when the VA is there, otherwise
							// false.
							isLocked = false;
							if (myReadRequestCache.IsInCacheVA(theRequestedVa))
							{
								isLocked = myReadRequestCache[theRequestedVa].IsLocked;
							}
							theCurrentRequest.Value = new ValueQT(isLocked, EnumQuality.UNCERTAIN_LAST_USABLE_VALUE, DateTime.UtcNow);
						}
					}
					else
					{
						if (theCurrentRequest.IsaTransactionType == EtcpRequestCode.IsaGetLock) // Lock access
						{
							// Indirect lock items cannot be resolved here and report a device
							// failure; indirect reads get no value.
							theCurrentRequest.Value = new ValueQT(0, EnumQuality.BAD_DEVICE_FAILURE, DateTime.UtcNow);
						} 
					}
					// Other request kinds are completed with S_OK without a value being set here.
					theCurrentRequest.Result = EnumResultCode.S_OK;
					theCurrentRequest.Complete();
					opcRequestVarList.RemoveAt(0);
				}
			}
		} // HandleRequestOverflow

		/// <summary>
		/// Minute rollover: refreshes the cycle time, recomputes the message ceiling and resets
		/// counters and minima, so the next minute's figures start from zero.
		/// </summary>
		private void OneMinuteUpdate(bool startUp, ref int minuteCount)
		{
			AskResourceCycleTime(startUp);
			
			// Queue statistics are reset for the new minute.
			myOutReadRequestQueue.ReadLockPendingMinCount = Int32.MaxValue;
			if (vmCycleTime.TotalMilliseconds != 0)
			{
				// Example: a 100 ms cycle gives 600 messages per minute; a 7 ms cycle gives
				// 8571.43, floored to 8571.
				double readMessageCountPerMinute  = 60000 / vmCycleTime.TotalMilliseconds;
				double readMessageCountPerMinute_floor = Math.Floor(readMessageCountPerMinute);

				if (readMessageCountPerMinute_floor != lastMaxMessagePerMinute )
				{
					lastMaxMessagePerMinute = readMessageCountPerMinute_floor;
				}
			}
			else
			{
				lastMaxMessagePerMinute = 0;
			}

			myOutReadRequestQueue.ReadPacketSizeMaxCount = 0;

			totalReadRequestCountInLastMinute = totalReadRequestCount;
			totalReadRequestCount = 0;

			readProcTime.ResetIntervalUpdater();
			myOutReadRequestQueue.UpdateStatistic();

			// Minima go back to MaxValue, so the next minute's requests set the expiration times
			// from their own rates again.
			minReadRequestInterval = TimeSpan.MaxValue;
			minLockRequestInterval = TimeSpan.MaxValue;

			// The startup pass is not counted, so minuteCount reaches 2 only after two later
			// rollovers.
			if (!startUp)
			{
				minuteCount++;
			}
		} // OneMinuteUpdate

		private void AskResourceCycleTime(bool theFirstTime)
		{
			EnumQuality theCurrentQuality = EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;

			if (theFirstTime)
			{
                // On the first pass the 100 ms default set in Run is still in place.
                Form1.OPCLog.Info("IsaEtcpReadManagerThread: R:" + resourceNumber + ", VM cycle time = " + vmCycleTime.TotalMilliseconds +
					" (ms), default value, requesting true value");
			}

			// maintien de la cohérence, si pas "capable", on ne fera pas de demande d'info et
			// on juge que le cycle temps est connu
			if (!myCmgThread.ResCapabilitiesGotten ||
				((myCmgThread.ResCapabilities & 0x1000) != 0 &&
				 !AskSystemVariableValue(ISA_SYSVA_CYCTIMEBASE, ref vmTimeBaseMicrosec, ref theCurrentQuality)))
			{
				// Returns with the cycle time unchanged when capabilities are unknown, or when
				// capability bit 0x1000 is set but the time-base read fails. Without that bit the
				// time base keeps its previous value.
				return;
			}

            if (vmTimeBaseMicrosec)
			{
				int theNewValue= 0;
				if (AskSystemVariableValue(ISA_SYSVA_MICROTCYCYCTIME, ref theNewValue, ref theCurrentQuality))
				{
					if (theNewValue != 0) // already means no value
					{
						// Microseconds to ms: 2500 gives 2, 400 gives 1 after the 1 ms floor, and
						// 0 stays 0.
						theNewValue = theNewValue/1000;
						if (theNewValue == 0)
						{
							theNewValue = 1; // 1 ms in case high freq is asked
						}
					}
					int tmpVmCyleTime_ms = (int) vmCycleTime.TotalMilliseconds;
					
					// Compared in whole ms, so the cycle time is rebuilt only when the ms value
					// differs.
					if (theNewValue != tmpVmCyleTime_ms )
					{
						vmCycleTime  = new TimeSpan(CONNECTION_TRANSMIT_TIMEOUT*theNewValue );
						Form1.OPCLog.Info("IsaEtcpReadManagerThread: R:" + resourceNumber + ", VM cycle time = " + (vmCycleTime.TotalMilliseconds*1000) + " (microsec)");
					} 
				} // if AskSystemVariableValue
			}
			else
			{
				uint theNewValue= 0;
				if (AskSystemVariableValue(ISA_SYSVA_TCYCYCTIME, ref theNewValue, ref theCurrentQuality))
				{
					uint tmpVmCyleTime_ms = (uint) vmCycleTime.TotalMilliseconds ;
                    if (theNewValue != tmpVmCyleTime_ms)
					{
						// Millisecond path at 10000 ticks per ms; for example 50 gives 500,000
						// ticks.
						vmCycleTime  = new TimeSpan(10000*theNewValue );
						Form1.OPCLog.Info("IsaEtcpReadManagerThread: R:" + resourceNumber + ", VM cycle time = " + vmCycleTime.TotalMilliseconds + " (ms)");
					} 
				} // if AskSystemVariableValue
			}
		}

		private bool UpdateReadExpirationTime(IsaRequest theRequest)
		{
		
			long theVarRate =  theRequest.AddressSpaceElement.UpdateRate;	
			if (theRequest == null || theVarRate == 0)
			{
				// A zero or negative rate returns true, which tells callers to refresh whatever
				// the entry's age; the stored expiration is left as it is.
				return true;
			}
			else if (theVarRate < 0)
			{
				return true;
			}

			// The rate, taken as ms, is turned into ticks (10000 per ms) so it can be compared
			// with the TimeSpan minimum.
			long theVarRate_ms = 10000 * theVarRate;
			
			long tmpReadRequestInterval_ms = Math.Min(theVarRate_ms, minReadRequestInterval.Ticks);
			if (tmpReadRequestInterval_ms < minReadRequestInterval.Ticks)
			{
				minReadRequestInterval = new TimeSpan(tmpReadRequestInterval_ms);
			}
			// Read Expiration time should not be 100% efficient to ensure
			// the client receive the value in time.
			UInt32 readRate_ms = (uint)minReadRequestInterval.TotalMilliseconds;
			UInt32 cycleTime_ms = (uint)vmCycleTime.TotalMilliseconds;
			// The expiration is 90% of the larger of cycle time and shortest rate, at 9000 ticks
			// per ms unit. A 100 ms cycle with a 500 ms rate gives 450 ms; with a 50 ms rate it
			// gives 90 ms.
			readRate = Math.Max(cycleTime_ms, readRate_ms);
			TimeSpan theNewExpirationTime = new TimeSpan((long)readRate*9000);
			if (theNewExpirationTime.TotalMilliseconds != readExpirationTime.TotalMilliseconds)
			{
				readExpirationTime = theNewExpirationTime;
				Form1.OPCLog.Info("IsaEtcpReadManagerThread: R:" + resourceNumber +
					", Read Expiration Time = " + readExpirationTime.TotalMilliseconds + " (ms)");
			}
			return false;
		}


		/// <summary>
		/// Same rules as UpdateReadExpirationTime, but it keeps its own minimum and sets
		/// lockExpirationTime.
		/// </summary>
		private bool UpdateLockExpirationTime(IsaRequest theRequest)
		{
		
			long theVarRate =  theRequest.AddressSpaceElement.UpdateRate;	
			if (theRequest == null || theVarRate == 0)
			{
				return true;
			}
			else if (theVarRate < 0)
			{
				return true;
			}
			long theVarRate_ms = 10000 * theVarRate;

			long tmpLockRequestInterval_ms = Math.Min(theVarRate_ms, minLockRequestInterval.Ticks);
			if (tmpLockRequestInterval_ms < minLockRequestInterval.Ticks)
			{
				minLockRequestInterval = new TimeSpan(tmpLockRequestInterval_ms);
			}

			// Read Expiration time should not be 100% efficient to ensure
			// the client receive the value in time.
			UInt32 requestRate_ms = (uint)minLockRequestInterval.TotalMilliseconds;
			UInt32 cycleTime_ms = (uint)vmCycleTime.TotalMilliseconds;
			UInt32 lockRate = Math.Max(cycleTime_ms, requestRate_ms);
			
			TimeSpan theNewExpirationTime = new TimeSpan((Int64)lockRate*9000);
			if (theNewExpirationTime.TotalMilliseconds != lockExpirationTime.TotalMilliseconds)
			{
				lockExpirationTime = theNewExpirationTime;
				Form1.OPCLog.Info("IsaEtcpReadManagerThread: R:" + resourceNumber +
					", Lock Expiration Time = " + lockExpirationTime.TotalMilliseconds + " (ms)");
			}
			return false;
		}

		private void ExecuteGetCycleTime(IsaRequest theRequest)
		{
			bool isTimeBaseMicrosec = false;
			bool cycleTimeWasRead   = false; 

			float theFloatNewValue;
			EnumQuality theCurrentQuality = EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;

			// Set bad value in case..
			theRequest.Value = new ValueQT(0, theCurrentQuality, DateTime.UtcNow);

			// Same capability rules as AskResourceCycleTime: without bit 0x1000 the millisecond
			// variable is read; with it, the time base must be read first.
			if (myCmgThread.ResCapabilitiesGotten)
			{

				if ((myCmgThread.ResCapabilities & 0x1000) != 0)
				{
					// answer flag set if controller is new model, asking system variable value "independently"
					// maintien de la cohérence, si pas "capable", on ne fera pas de demande d'info et
					// on juge que le cycle temps est connu
					if (AskSystemVariableValue(ISA_SYSVA_CYCTIMEBASE, ref isTimeBaseMicrosec, ref theCurrentQuality))
					{
						theRequest.Value = new ValueQT(0, theCurrentQuality, DateTime.UtcNow);
						cycleTimeWasRead = true;
					}
				}
				else
				{
					cycleTimeWasRead = true;
				}
			}
			if (isTimeBaseMicrosec && cycleTimeWasRead != false)
			{
				int theIntNewValue= 0;
				if (AskSystemVariableValue(ISA_SYSVA_MICROTCYCYCTIME, ref theIntNewValue, ref theCurrentQuality))
				{
					// Whole ms plus the fraction: 2500 µs gives 2 + 0.5 = 2.5 ms.
					theFloatNewValue = theIntNewValue/1000;
					float remainMicrosec = theIntNewValue%1000;
					remainMicrosec /=1000;
					theFloatNewValue += remainMicrosec;
					
					theRequest.Value = new ValueQT(theFloatNewValue, theCurrentQuality, DateTime.UtcNow);
				} // if AskSystemVariableValue
			}
			else if (cycleTimeWasRead)
			{
				uint theNewValue= 0;
				if (AskSystemVariableValue(ISA_SYSVA_TCYCYCTIME, ref theNewValue, ref theCurrentQuality))
				{
					// The millisecond value is reported as a float; for example 50 gives 50.0.
					theFloatNewValue = theNewValue;
					theRequest.Value = new ValueQT(theFloatNewValue, theCurrentQuality, DateTime.UtcNow);
				} // if AskSystemVariableValue
			}

			// The list's command status is reset after every call, whether or not a value was
			// read.
			opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
		}

		private void ExecuteGetBreakFbName(IsaRequest theRequest)
		{
			String retValue = "Function Block VA not in name cache";
			EnumQuality theCurrentQuality = EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
			theRequest.Value = new ValueQT(retValue, theCurrentQuality, DateTime.UtcNow);

			uint breakInFbVaAddress = myResInfo.BreakInFbVA; // $BreakInFBVA 25-010
            int currentBreakInFbVA  = 0;

            // Reads the system variable at the address from the resource info and takes its int
            // value as a function block VA.
            if (AskSystemVariableValue(breakInFbVaAddress, ref currentBreakInFbVA, ref theCurrentQuality))
            {
                uint currentBreakInFbVaUint = (uint)currentBreakInFbVA;
                Dictionary<UInt32, String> functionBlockList = myResInfo.FunctionBlockList;
                // The name is looked up by that VA; an unknown VA produces a text that names the
                // VA.
                if (functionBlockList.ContainsKey(currentBreakInFbVaUint))
                {
                    retValue = functionBlockList[currentBreakInFbVaUint];
                }
                else
                {
                    retValue = "No Function Block with VA = " + currentBreakInFbVA;
                }
            }

			// The answer keeps whatever quality the system-variable read left, starting from
			// waiting-for-initial-data.
			theRequest.Value = new ValueQT(retValue, theCurrentQuality, DateTime.UtcNow);
		}
    }
} // namespace ZalveLia.OPC.DA
