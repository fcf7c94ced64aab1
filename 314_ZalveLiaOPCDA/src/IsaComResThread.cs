/*
 * Answers OPC DA item requests against one target resource, as part of an abstract per-resource
 * communication thread whose connection and access-control methods are supplied by subclasses.
 * ExecuteIsaRequestNoComm answers timing statistics, the last error code and symbol reloads
 * locally without talking to the resource. ExecuteIsaRequest refuses some request types while the
 * resource is not running, then takes restricted access, dispatches to a per-type handler and
 * releases access in a finally block. ExecuteReadRequest drains queued reads from
 * opcReadRequestVarList into one size-bounded packet, sends it and copies the answers into
 * ReadAnswerCache. The statistics in messageDurationTime are shared by all three paths and are
 * bracketed by BeginCommUsage and EndCommUsage or AbortLastCommUsage.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using EvvoLor;
using ZalveLia.Opc.Api;
using Softing.OPCToolbox;

namespace ZalveLia.OPC.DA
{
	internal abstract partial class IsaComResThread : IsaComThread
	{
		private const int HYSTERESIS_FOR_QUEUE_TOO_BIG = 500;
		private const int MAX_FOR_QUEUE_TOO_BIG = 1000;
		private const uint ISA_SYSVA_RESMODE = 0x00000124;

		private const int HOUSEKEEPING_RATE = 30000;
		protected IHeaderSerialization myRxHeader;
		private EtcpConnectAnswerFrame myRxConnect;
		protected ushort resourceNumber;
		protected String projectName;
		protected IsaResourceState currentResState;
		protected IsaResourceState lastResState;
		/// <summary>
		/// Win32 call that reads a key from an INI-style file into retVal, falling back to def when
		/// the key is absent, and returns the number of characters copied.
		/// </summary>
		[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
		static extern int GetPrivateProfileString(string section, string key,
			string def, StringBuilder retVal, int size, string filePath);
		protected bool targetHasMatchedVersion;
		protected bool resStateChange;
		protected bool connectToIp;
		protected bool resourceCrcMismatch;

		protected int minimumClientRefreshRate;
		protected bool isOtherRequestQueueTooBig;
		protected bool isMsgBoxDisplayed;

		/// <summary>
		/// Reader over the network stream; ExecuteReadRequest passes it with MyNetStream so the
		/// read request can parse the answer.
		/// </summary>
		BinaryReader netRd;
		private readonly EtcpGenericAnswerBody myRxGeneric;
		/// <summary>
		/// Connection primitives each subclass must provide for its own transport.
		/// </summary>
		protected abstract bool OpenConnection(String host, int port, AsyncCallback requestCallback, object state);
		protected abstract IAsyncResult BeginConnect(String host, int port, AsyncCallback requestCallback, object state);
		protected abstract bool Connect(String host, int port);


		private EtcpReadRequest _myReadRequest = null;

		private EtcpWriteRequest _myWriteRequest = null;
		/// <summary>
		/// Called before every request that reaches the dispatch switch in ExecuteIsaRequest; the
		/// matching release happens only for automatically taken access that is not also held
		/// manually.
		/// </summary>
		protected abstract bool GetIxlRestAccess( EtcpRequestCode theRequest );
		protected abstract bool ReleaseIxlRestAccess();
	  private EtcpLockGetList myGetLockList;
		protected abstract bool CheckForUnexpectedMessage(BinaryReader theBR);
	  protected IsaComCmgThread myCmgThread;

		/// <summary>
		/// Shared symbol loader; the symbol reload runs inside the lock returned by AcquireLock.
		/// </summary>
		protected readonly Isa5Loader mySymbolLoader;

		protected readonly bool managementVariableActivate;
		private readonly bool targetIsBigEndian;

		protected UInt32 resCapabilities;
		protected UInt32 resRdcc;
		protected UInt32 resCrc;
		protected readonly bool hideMessageBox;
		protected byte resVerMajor;
		protected byte resVerMinor;

		protected byte halfMinuteCounter = 0;
		protected bool cacheEnabled;
		/// <summary>
		/// Timing statistics per resource message; the average, minimum, maximum and per-minute
		/// counts are served from here without communication.
		/// </summary>
		protected DurationStats messageDurationTime;
		/// <summary>
		/// Incremented once per read packet sent, while readVariableCount grows by the number of
		/// variables that packet carried.
		/// </summary>
		protected UInt32 readRequestCount;
		protected UInt32 writeRequestCount;
		protected UInt32 totalRequestCount;
		protected UInt32 readVariableCount;
		protected UInt32 writeVariableCount;
		protected UInt32 totalVariableCount;
		/// <summary>
		/// Pending read variables, consumed from index 0 by ExecuteReadRequest.
		/// </summary>
		protected readonly ReadRequestList opcReadRequestVarList;
		protected readonly LockCache LockListCache;
		/// <summary>
		/// Last known value and quality per VA; the read path updates it and the symbol reload
		/// resets it.
		/// </summary>
		protected readonly ReadRequestCache ReadAnswerCache;
		private ReturnedValue<String> pouInfoReturnedValue = null;

		protected abstract override void Write(IConnectionProvider connection, byte[] buffer, int offset, int size);

		/// <summary>
		/// This execution is specific to requests that do not need communication with the resource
		/// either because the request is already known
		/// </summary>
		private bool ExecuteIsaRequestNoComm(IsaRequest theRequest)
		{
			// Stays false for request types that need the resource, so the caller knows it must
			// still communicate.
			bool handled = false;

			if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCommAverageTime)
			{
				UInt32 avg = messageDurationTime.GetAverage();
				theRequest.Value = new ValueQT(avg, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;

				handled = true;
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCommMinTime)
			{
				UInt32 min = messageDurationTime.GetMinimum();
				theRequest.Value = new ValueQT(min, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;

				handled = true;
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaCommMaxTime)
			{
				UInt32 max = messageDurationTime.GetMaximum();
				theRequest.Value = new ValueQT(max, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;

				handled = true;
			}
			else if (theRequest.IsaTransactionType == EtcpRequestCode.IsaUserMessagePerMinute)
			{
				// Unlike the other statistics this also pushes the value to the address space
				// element, so subscribers see the per-minute count without polling.
				UInt32 lastM = messageDurationTime.LastIntervalEntryCount;
				ValueQT a = new ValueQT(lastM, EnumQuality.GOOD, DateTime.UtcNow);
				theRequest.Value = a;
				theRequest.AddressSpaceElement.ValueChanged(a);
				theRequest.Result = EnumResultCode.S_OK;

				handled = true;
			}
			else if (theRequest.IsaTransactionType ==
				EtcpRequestCode.IsaGetLastResourceIxlError)
			{
				theRequest.Value = new ValueQT((uint)lastIxlRcError,
																							 EnumQuality.GOOD,
																							 DateTime.UtcNow);
				theRequest.Result = EnumResultCode.S_OK;

				handled = true;
			}
			else if ( theRequest.IsaTransactionType ==
				EtcpRequestCode.IsaLoadSymbols )
			{
				bool cacheInvalidationStatus = true;
				// When a consumer is using the cache it must first acknowledge the invalidation;
				// after 5000 ms with no acknowledgement the reload is skipped and the request
				// fails.
				if ( ReadAnswerCache.CacheInUsage )
				{
					ReadAnswerCache.CacheInvalidEvent.Set();
					if ( ReadAnswerCache.CacheInvalidAckEvent.WaitOne( 5000, false ) )
					{
						Log.InfoFine( Form1.OPCLog, "IsaComResThread: R:" + resourceNumber +
							", Cache invalidation acknowledged" );
					}
					else
					{
						cacheInvalidationStatus = false;
						Form1.OPCLog.Error("IsaComResThread: R:" + resourceNumber +
							", Cache invalidation not acknowledged error");
					}
				}

				ResourceDescriptor reloadedResourceInfo = null;
				if ( cacheInvalidationStatus )
				{
					// The loader is shared, so the reload is serialized through its lock.
					lock ( mySymbolLoader.AcquireLock() )
					{
						reloadedResourceInfo =
							mySymbolLoader.ReloadSymbolTableOfResource(
								myResInfo.ProjectName, myResInfo.ConfigName, myResInfo.ResName );
					}

					// A null descriptor from the loader means the reload failed.
					cacheInvalidationStatus = ( reloadedResourceInfo != null );

					// Once invalidation was acknowledged, the cache and both handshake events are
					// reset and the valid-again event is set even if the reload failed, so
					// consumers are not left blocked.
					ReadAnswerCache.ResetCache();
					ReadAnswerCache.CacheInvalidEvent.Reset();
					ReadAnswerCache.CacheInvalidAckEvent.Reset();
					ReadAnswerCache.CacheValidAgainEvent.Set();
				}

				if ( cacheInvalidationStatus )
				{
					// The resource descriptor is replaced only after a successful reload, so a
					// failure keeps the previous symbol table in use.
					myResInfo = reloadedResourceInfo;

					string info = "NoError";
					theRequest.Value =
						new ValueQT( info, EnumQuality.GOOD, DateTime.UtcNow );
					Form1.OPCLog.Info( "IsaComResThread: IP:" + hostName + " R:" +
						resourceNumber + ", Symbols Reloaded successfully");
					theRequest.Result = EnumResultCode.S_OK;
				}
				else
				{
					string info = "Error";
					theRequest.Value =
						new ValueQT(info, EnumQuality.BAD, DateTime.UtcNow);
					Form1.OPCLog.Error("IsaComResThread: IP:" + hostName + " R:" +
						resourceNumber + ", Symbols Reload Error");
					theRequest.Result = EnumResultCode.E_FAIL;
				}

				handled = true;
			}
			if (handled)
			{
				Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
					", ### Answered request NO COMM : " + theRequest.AddressSpaceElement.ItemId);
			}

			return handled;
		}

		private EnumResultCode ExecuteIsaRequest(IsaRequest theRequest)
		{
			// Handlers that return nothing leave this at S_OK; only handlers that return a result
			// code can change it.
			EnumResultCode handled = EnumResultCode.S_OK;

			// While the resource is not running, the first group of request types still goes
			// through and the second is answered BAD_OUT_OF_SERVICE with E_FAIL without contacting
			// the resource. Types in neither list, such as downloads and restricted-access
			// requests, also go through.
			if (currentCommState == IsaCommunicationState.IsaComState_RES_NOT_RUNNING)
			{
				switch (theRequest.IsaTransactionType)
				{
					case EtcpRequestCode.IsaGetResourceCapabilities:
					case EtcpRequestCode.IsaGetResourceInfo:
					case EtcpRequestCode.IsaGetResourceRunningState:
					case EtcpRequestCode.IsaGetStoredCrc:
					case EtcpRequestCode.IsaGetStoredDate:
					case EtcpRequestCode.IsaGetStoredVersion:
					case EtcpRequestCode.IsaLoadSymbols:
					case EtcpRequestCode.IsaRead:
					case EtcpRequestCode.IsaRestoreResource:
					case EtcpRequestCode.IsaSaveResourceCode:
					case EtcpRequestCode.IsaStartResource:
					case EtcpRequestCode.IsaStopResource:
					case EtcpRequestCode.IsaGetLastResourceIxlError:
						break;

					case EtcpRequestCode.IsaChangeLock:
					case EtcpRequestCode.IsaForceSfcTransition:
					case EtcpRequestCode.IsaGetLockList:
					case EtcpRequestCode.IsaGetPouInfo:
					case EtcpRequestCode.IsaGetPouInfoByNumber:
					case EtcpRequestCode.IsaSetToGetPouInfoByNumber:
					case EtcpRequestCode.IsaGetRunningCrc:
					case EtcpRequestCode.IsaGetRunningDate:
					case EtcpRequestCode.IsaGetRunningProject:
					case EtcpRequestCode.IsaGetRunningVersion:
					case EtcpRequestCode.IsaHotRestartFreeze:
					case EtcpRequestCode.IsaHotRestartRestore:
					case EtcpRequestCode.IsaIsResourceCrcMismatch:
					case EtcpRequestCode.IsaSetCycleTime:
					case EtcpRequestCode.IsaUploadFiles:
					case EtcpRequestCode.IsaWrite:
					case EtcpRequestCode.IsaGetResourceBreakList:
					case EtcpRequestCode.IsaGetResourceCallStack:
					case EtcpRequestCode.IsaRemoveBreakpoint:
					case EtcpRequestCode.IsaRemoveAllBreakpoint:
					case EtcpRequestCode.IsaSetBreakpoint:
					case EtcpRequestCode.IsaSetToGetResourceBreakList:
					case EtcpRequestCode.IsaStepCommand:
					{
						Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber +
							", ### Answered BAD_OUT_OF_SERVICE to request WITH COMM : " +
					theRequest.AddressSpaceElement.ItemId);
						theRequest.Value = new ValueQT(0, EnumQuality.BAD_OUT_OF_SERVICE,
							DateTime.UtcNow);
						return EnumResultCode.E_FAIL;
					}
				}
			}

			// Timing starts here; the finally block either keeps or discards this sample, so every
			// path out of the switch closes it.
			messageDurationTime.BeginCommUsage();

			GetIxlRestAccess( theRequest.IsaTransactionType );
			Boolean success = true;
			try
			{
				switch (theRequest.IsaTransactionType)
				{
					case EtcpRequestCode.IsaWrite:
						// The write handler takes no request argument and returns no code, so
						// handled stays S_OK for writes.
						ExecuteWriteRequest();
						break;

					case EtcpRequestCode.IsaChangeLock:
					{
            handled = ExecuteChangeLockRequest(theRequest);
						break;
					}
					case EtcpRequestCode.IsaGetResourceRunningState:
					{
						ExecuteGetResourceRunningState(theRequest);
						break;
					}

					case EtcpRequestCode.IsaIsResourceCrcMismatch:
					{
						ExecuteIsResourceCrcMismatch(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetResourceCapabilities:
					{
						ExecuteGetResourceCapabilities(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetResourceInfo:
					{
						ExecuteGetResourceInfo(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetRunningCrc:
					{
						ExecuteGetRunningCrc(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetRunningDate:
					{
						ExecuteGetRunningDate(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetRunningProject:
					{
						ExecuteGetRunningProject(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetRunningVersion:
					{
						ExecuteGetRunningVersion(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetPouInfo:
					{
						handled = ExecuteGetPouInfo(theRequest);
						break;
					}

					case EtcpRequestCode.IsaSetToGetPouInfoByNumber:
					{
						handled = ExecuteSetToGetPouInfoByNumber(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetPouInfoByNumber:
					{
						handled = ExecuteGetPouInfoByNumber(theRequest);
						break;
					}

					case EtcpRequestCode.IsaHotRestartFreeze:
					{
						handled = ExecuteHotRestartFreeze(theRequest);
						break;
					}

					case EtcpRequestCode.IsaHotRestartRestore:
					{
						handled = ExecuteHotRestartRestore(theRequest);
						break;
					}

					case EtcpRequestCode.IsaSetToGetResourceBreakList:
					{
						handled = ExecuteSetToGetBreakpointList(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetResourceBreakList:
					{
						handled = ExecuteGetBreakpointList(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetLockList:
					{
						handled = ExecuteGetLockList(theRequest);
						break;
					}

					case EtcpRequestCode.IsaSetCycleTime:
					{
						handled = ExecuteSetCycleTime(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetResourceCallStack:
					{
						handled = ExecuteGetCallStack(theRequest);
						break;
					}

					case EtcpRequestCode.IsaSetBreakpoint:
					{
						handled = ExecuteSetBreakpoint(theRequest);
						break;
					}

					case EtcpRequestCode.IsaForceSfcTransition:
					{
						handled = ExecuteForceSfcTransition(theRequest);
						break;
					}

					case EtcpRequestCode.IsaRemoveBreakpoint:
					{
						handled = ExecuteRemoveBreakpoint(theRequest);
						break;
					}

					case EtcpRequestCode.IsaRemoveAllBreakpoint:
					{
						handled = ExecuteRemoveAllBreakpoint(theRequest);
						break;
					}

					case EtcpRequestCode.IsaStepCommand:
					{
						handled = ExecuteStepCommand(theRequest);
						break;
					}

					case EtcpRequestCode.IsaDownloadProject:
					{
						handled = ExecuteDownloadProject(theRequest, false);
						break;
					}

					case EtcpRequestCode.IsaDownloadProjectAndSave:
					{
						handled = ExecuteDownloadProject(theRequest, true);
						break;
					}

					case EtcpRequestCode.IsaDownloadModification:
					{
						handled = ExecuteDownloadModification(theRequest, false);
						break;
					}

					case EtcpRequestCode.IsaDownloadModificationAndSave:
					{
						handled = ExecuteDownloadModification(theRequest, true);
						break;
					}

					case EtcpRequestCode.IsaDownloadModificationForAgreement:
					{
						handled = ExecuteDownloadModificationForAgreement(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetDownloadModificationAgreement:
					{
						handled = ExecuteGetDownloadModificationAgreement(theRequest);
						break;
					}

					case EtcpRequestCode.IsaDownloadedModificationAccept:
					{
						handled = ExecuteDownloadedModificationAccept(theRequest, false);
						break;
					}

					case EtcpRequestCode.IsaDownloadedModificationAcceptAndSave:
					{
						handled = ExecuteDownloadedModificationAccept(theRequest, true);
						break;
					}

					case EtcpRequestCode.IsaDownloadSymbolTable:
					{
						handled = ExecuteDownloadSymbolTable(theRequest);
						break;
					}

					case EtcpRequestCode.IsaDownloadEmbeddedZipSource:
					{
						handled = ExecuteDownloadEmbeddedZipSource(theRequest);
						break;
					}

					case EtcpRequestCode.IsaUploadFiles:
					{
						handled = ExecuteUploadFiles(theRequest);
						break;
					}

					case EtcpRequestCode.IsaRestoreResource:
					{
						handled = ExecuteRestoreResource(theRequest);
						break;
					}

					case EtcpRequestCode.IsaSaveResourceCode:
					{
						handled = ExecuteSaveResourceCode(theRequest);
						break;
					}

					case EtcpRequestCode.IsaStartResource:
					{
						handled = ExecuteStartResource(theRequest);
						break;
					}

					case EtcpRequestCode.IsaStopResource:
					{
						handled = ExecuteStopResource(theRequest);
						break;
					}

					case EtcpRequestCode.IsaGetRestrictedAccess:
					{
						handled = ExecuteGetRestrictedAccess(theRequest);
						break;
					}

					case EtcpRequestCode.IsaReleaseRestrictedAccess:
					{
						handled = ExecuteReleaseRestrictedAccess(theRequest);
						break;
					}

					case EtcpRequestCode.IsaForceReleaseRestrictedAccess:
					{
						handled = ExecuteForceReleaseRestrictedAccess (theRequest);
						break;
					}
					case EtcpRequestCode.IsaGetRestrictedAccessInfo:
					{
						handled = ExecuteGetRestrictedAccessInfo (theRequest);
						break;
					}

					default:
					{
						// Unknown types only clear success, which suppresses the success log
						// below; the returned code is not changed here.
						Form1.OPCLog.Error("IsaComResThread: This Request is unknown:" +
							theRequest.AddressSpaceElement.ItemId + "  Type=" + theRequest.TransactionType);
						success = false;
						break;
					}
				}
			}
			finally
			{
				// Access taken automatically for this request is given back, but access the client
				// took manually stays held across requests.
				if ( isRestAccessOwnedAuto && !isRestAccessOwnedManual )
				{
					ReleaseIxlRestAccess();
				}
				// Only elements flagged as communication elements count toward the timing
				// statistics; for others the sample started above is dropped.
				if (((ZalveLiaDaAddressSpaceElement)theRequest.AddressSpaceElement).
					CommElement)
				{
					messageDurationTime.EndCommUsage();
				}
				else
				{
					messageDurationTime.AbortLastCommUsage();
				}
				if (success)
				{
					Form1.OPCLog.Debug("IsaComResThread: IP:" + hostName + " R:" + resourceNumber + ", ### Answered to request WITH COMM : " + theRequest.AddressSpaceElement.ItemId);
				}
			}
			return handled;
		}

		/// <summary>
		/// Builds and sends one read packet from the queue. The return value is true when the
		/// packet size or count limit stopped the build, and stillReadRequestToDo reports that
		/// queued reads remain.
		/// </summary>
		private bool ExecuteReadRequest(ref int variableCountInPacket, ref bool stillReadRequestToDo)
		{
			UInt32 netPacketsizeOverhead;
			ReadWriteRequest v;
			ReadWriteRequest answer;
			Hashtable theVariableList = new Hashtable();
			UInt32 lastVa = 0;

			bool tooBigPacketSizeReached = false;

			stillReadRequestToDo = false;
			variableCountInPacket = 0;

			// With an unmatched target version nothing is sent: the queue is drained, cached
			// entries for those VAs are marked BAD_OUT_OF_SERVICE, and false is returned.
			if (!targetHasMatchedVersion)
			{

				while (opcReadRequestVarList.Count > 0)
				{
					v = opcReadRequestVarList[0];

					if (ReadAnswerCache.IsInCacheVA(v.VA))
					{
						answer = ReadAnswerCache[v.VA];
						answer.Quality = EnumQuality.BAD_OUT_OF_SERVICE;
						ReadAnswerCache[v.VA] = answer;
					}
					opcReadRequestVarList.RemoveAt(0);
				}

				return tooBigPacketSizeReached;
			}

			// When the resource is not running the queue is just drained, so cached values keep
			// their previous quality.
			if (currentCommState != IsaCommunicationState.IsaComState_RES_RUNNING)
			{
				while (opcReadRequestVarList.Count > 0)
				{
					opcReadRequestVarList.RemoveAt(0);
				}

				return tooBigPacketSizeReached;
			}

			ushort readVariableCount = 0;

			// Fixed packet cost: 2 bytes plus the network header and footer; per-variable costs
			// are added as new VAs are accepted.
			netPacketsizeOverhead = 2 + GetNetworkHeaderSize() + GetNetworkFooterSize();

			var continueBuildTable = true;
			int readRequestLoopCount = 0;
			bool tooBigVariableDetected = false;
			bool variableTableTooBig = false;
			while (continueBuildTable && opcReadRequestVarList.Count >= 1)
			{
				while (opcReadRequestVarList.Count >= 1)
				{
					UInt32 variableSize;

					// Each variable costs 9 bytes plus its size, which is rounded up to at least
					// 4; for example, a 2-byte variable counts as 4 + 9 = 13 bytes.
					UInt32 variableOverhead = 1 + 4 + 4;

					v = opcReadRequestVarList[0];

					// A VA of 0xFAFAFAFA ends the build and is left at the head of the queue
					// without being sent.
					if (v.VA == 0xFAFAFAFA)
					{
						tooBigVariableDetected = true;
						break;
					}

					variableSize = v.Size;
					if (variableSize < 4)
						variableSize = 4;

					// A variable is composed of an 'overhead' + 'its size'
					variableOverhead += variableSize;

					// This is the size of the potential request to be sent
					UInt32 netPacketDataSize = netPacketsizeOverhead + variableOverhead;

					// Is it bigger than the max packet size ?
					if (netPacketDataSize > clientToServerMaxSize ||
							readVariableCount >= 0xFFFE)
					{
						variableTableTooBig = true;
						break;
					}

					readVariableCount++;

					ReadWriteRequest myRequest =
						new ReadWriteRequest(v.Type);
					myRequest.VA = v.VA;
					myRequest.Size = variableSize;
					// A duplicate VA is still counted and removed from the queue, but it is stored
					// once and does not grow the packet size.
					if (!theVariableList.Contains(myRequest.VA))
					{
						theVariableList.Add(myRequest.VA, myRequest);
						netPacketsizeOverhead = netPacketsizeOverhead + variableOverhead;
					}

					// Remembers the first VA of the packet for the error logs below.
					if (readVariableCount == 1)
					{
						lastVa = v.VA;
					}

					opcReadRequestVarList.RemoveAt(0);
				}

				// After the inner loop empties or stops: a size or count limit ends the build and
				// flags any remaining work. The sentinel or a second pass also ends it.
				if ( variableTableTooBig )
				{
          if ( opcReadRequestVarList.Count >= 1 )
		      {
            stillReadRequestToDo = true;
		      }
					tooBigPacketSizeReached = true;
					continueBuildTable = false;
				}
				else if ( tooBigVariableDetected )
				{
					continueBuildTable = false;
				}
				else if ( readRequestLoopCount >= 1 )
				{
		      if ( opcReadRequestVarList.Count >= 1 )
		      {
            stillReadRequestToDo = true;
          }
          continueBuildTable = false;
				}
				else
				{
					// On the first pass the queue was emptied, so the method waits 30 ms to gather
					// reads queued meanwhile; the outer loop condition ends the build at once if
					// none arrived. At most two passes are made.
					Thread.Sleep(30);
					continueBuildTable = true;
				}
				++readRequestLoopCount;
			}

			messageDurationTime.BeginCommUsage();
			try
			{
				variableCountInPacket = theVariableList.Count;

				if (!myReadRequest.SendRequest(MyNetStream, netRd,
																			 theVariableList))
				{
					if (Enum.IsDefined(typeof(IsaReturnedCheck), myReadRequest.RetCheck))
					{
						Form1.OPCLog.Error(
							"IsaComResThread : READ ERROR (no exception) " +
							"with the target: IP:" + hostName + " R:" + resourceNumber +
							" first VA:" + lastVa + ", RC: " + myReadRequest.RetCheck);
					}
					else
					{
						Form1.OPCLog.Error(
							"IsaComResThread : READ ERROR (no exception) " +
							"with the target: IP:" + hostName + " R:" + resourceNumber +
							" first VA:" + lastVa + ", UNKNOWN RC = " +
							(byte)myReadRequest.RetCheck);
					}
					// A bad kernel state is treated as the resource loading rather than as a
					// communication error; any other failure sets commError.
					if (myReadRequest.RetCheck == IsaReturnedCheck.ISA_RC_BADKERSTATE)
					{
						currentResState = IsaResourceState.IsaResStateLoading;
					}
					else
					{
						commError = true;
					}
				}

				readRequestCount++;
				this.readVariableCount += readVariableCount;

				return tooBigPacketSizeReached;
			}
			catch (Exception ex)
			{
				ex.GetHashCode();
				// Rethrows unchanged so the finally block still updates the cache and timing.
				throw;
			}
			finally
			{
				// Runs after success, failure or an exception. Each cached VA in the packet gets
				// the received value and quality, unless a manual update happened meanwhile; in
				// that case only the flag is cleared, so the manual value survives this one read
				// cycle.
				messageDurationTime.EndCommUsage();
				ICollection valueCol = theVariableList.Values;
				foreach (ReadWriteRequest receivedValue in valueCol)
				{
					if (ReadAnswerCache.IsInCacheVA(receivedValue.VA))
					{
						answer = ReadAnswerCache[receivedValue.VA];
						if (answer.ValueManuallyUpdated)
						{
							answer.ValueManuallyUpdated = false;
							ReadAnswerCache[receivedValue.VA] = answer;
						}
						else
						{
							answer.Value = receivedValue.Value;
							answer.Quality = receivedValue.Quality;
							ReadAnswerCache[receivedValue.VA] = answer;
						}
					}
				}
			}
		}

		protected bool targetToConnect;

	  private readonly ResourceInfoCache currentResInfo;
		private readonly ManualResetEvent ConnectLogicalEvent;
		private readonly ManualResetEvent resKillRequestEvent;
		private ManualResetEvent resKillAcknowledgeEvent;
		private readonly ManualResetEvent resCreatedEvent;

		private bool commError;
		private bool reconnect;
		private bool resourceKilled;
		private bool passwordToSet;

		private bool enterResStateMonitor;
		protected readonly ParamContainer theUserParams;

		private readonly ManualResetEvent[] myWakeupEventsWhileKilled;
		private readonly ManualResetEvent[] myWakeupEvents;

		private String restrictedAccessInfo;

    /// <summary>
    /// Descriptor of this resource; its project, configuration and resource names select the symbol
    /// table to reload, and a successful reload replaces it.
    /// </summary>
    protected ResourceDescriptor myResInfo;
		private IsaReturnedCheck onlineChangeStatus;
		private bool changingIpAddress;
		private DateTime lostConnectionTime;

    int  writeRequestCounter;
    int  writeAnswerCounter;

	}
}
