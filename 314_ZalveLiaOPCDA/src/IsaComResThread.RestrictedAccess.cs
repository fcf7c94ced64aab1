/*
 * Keeps one resource's communication state. It turns OPC write values into typed fields of a
 * ReadWriteRequest, and for bit fields it merges the new bit into a base word. It also sends the
 * restricted-access get, release, info and force-release messages to the target. The constructor
 * copies the resource and user parameters, subscribes to the configuration manager thread's events
 * and builds two wait-handle arrays, one for the idle phase and one for the work phase. Each
 * restricted-access method returns S_OK, a timeout code or a bad-rights code, updates the
 * request's value and quality, and sets the request list's CommandStatus back to IDLE.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Threading;
using ZalveLia.Opc.Api;
using Softing.OPCToolbox;
using ValueQT = Softing.OPCToolbox.ValueQT;

namespace ZalveLia.OPC.DA
{
	internal abstract partial class IsaComResThread : IsaComThread
	{
		#region Constants, Members and Properties
		// Check code returned by the target when a restricted access request timed out
		private const IsaReturnedCheck RESTRICTED_ACCESS_TIMEOUT = (IsaReturnedCheck)143;

		// Result codes for restricted access requests
		private const EnumResultCode RESULT_TIMED_OUT = unchecked((EnumResultCode)(int)0x80070005);
		/// <summary>
		/// Both literals have the high bit set, so they are above int.MaxValue and need an
		/// unchecked cast to int before the enum conversion.
		/// </summary>
		private const EnumResultCode RESULT_BAD_RIGHTS = unchecked((EnumResultCode)(int)0x80040005);

		// Instances for reading and writing of variables
		private EtcpReadRequest myReadRequest { get { return _myReadRequest != null ? _myReadRequest : (_myReadRequest = new EtcpReadRequest(this.notificationID, this.resourceNumber)); } }
		/// <summary>
		/// Each request object is built on first use from the notificationID and resourceNumber
		/// current at that moment, and the same instance is returned on every later access.
		/// </summary>
		private EtcpWriteRequest myWriteRequest { get { return _myWriteRequest != null ? _myWriteRequest : (_myWriteRequest = new EtcpWriteRequest(this.notificationID, this.resourceNumber)); } }

		// Get the communication statistics
		public DurationStats CommunicationStats { get { return this.messageDurationTime; } }

		//breakpoint variable list
		private string breakpointList = "";

		#endregion

		#region Public methods
		/// <summary>
		/// The order of steps matters: InitValue must run before the wake-up arrays are built,
		/// because the arrays read opcRequestVarList and this constructor never assigns that field
		/// itself.
		/// </summary>
		public IsaComResThread(ResourceDescriptor theResInfo, ReadRequestList inputReadRequest, IsaComList inputRequest,
			ReadRequestCache outputReadAnswer, LockCache outputLockList, int minClientRefreshRate, uint rdcc,
			bool isBigEndian, IsaComCmgThread theConfigCmgThread, ParamContainer theParams, Isa5Loader theSymbolsLoader)
		{
			this.managementVariableActivate = theParams.ManagementVariable;
			this.resCrc = rdcc;
			this.hideMessageBox = theParams.HideMessageBox;
			this.resourceNumber = theResInfo.ResNumber;
			// The notification ID takes the same value as the resource number, and it is the value
			// passed to the common Rx header and to every restricted-access send below.
			this.notificationID = theResInfo.ResNumber;
			this.projectName = theResInfo.ProjectName;
			this.myResInfo = theResInfo;

			this.LockListCache = outputLockList;
			this.ReadAnswerCache = outputReadAnswer;
			this.messageDurationTime = new DurationStats(100u);
			this.minimumClientRefreshRate = minClientRefreshRate;
			this.mySymbolLoader = theSymbolsLoader;
			this.theUserParams = theParams;
			this.targetIsBigEndian = isBigEndian;
			// The fifth TimeSpan argument is milliseconds, so the resource info cache uses
			// HYSTERESIS_FOR_QUEUE_TOO_BIG as a duration in milliseconds.
			TimeSpan cacheTimeSpan = new TimeSpan(0, 0, 0, 0, HYSTERESIS_FOR_QUEUE_TOO_BIG);
			this.currentResInfo = new ResourceInfoCache(cacheTimeSpan);

			// Get the config password entered by the user on the coordinator
			this.myCmgThread = theConfigCmgThread;
			// The password is read from the configuration manager thread here so that InitValue
			// receives it together with the resource info and parameters.
			string cmgPassword = this.myCmgThread.ConfigPassword;
			this.InitValue(theResInfo, theParams, inputRequest, cmgPassword);

			// This list's NotEmptyEvent is the first handle in both wake-up arrays, so it must be
			// set before they are built.
			this.opcReadRequestVarList = inputReadRequest;

			// relation to theConfigCmgThread
			this.myCmgThread = theConfigCmgThread;

			// the common header for Rx is common to all messages
			this.myRxHeader = new EtcpCommonHeader(0x00, 0x00000000, this.notificationID);

			// Instantiate the EtcpGenericAnswer
			this.myRxGeneric = new EtcpGenericAnswerBody();

			// subscription to events of the configuration manager thread
			theConfigCmgThread.ResourceCreatedEvent += new IsaComCmgThread.ResourceCreatedEventHandler(this.ResourceCreatedEvent);
			// From here on the configuration manager thread can call back into this object for
			// resource creation, kill requests, IP connect, reconnect and password changes.
			theConfigCmgThread.ResourceKillRequestEvent += new IsaComCmgThread.ResourceKillRequestEventHandler(this.ResourceKilledEvent);
			theConfigCmgThread.ConnectIpEvent += new IsaComCmgThread.ConnectToIpEventHandler(this.ConnectToIpEvent);
			theConfigCmgThread.ReconnectEvent += new IsaComCmgThread.ReconnectEventHandler(this.ReconnectLinkEvent);
			theConfigCmgThread.PasswordSetEvent += new IsaComCmgThread.PasswordSetEventHandler(this.PasswordSetEvent);

			//resource creation and killing
			this.resKillRequestEvent = new ManualResetEvent(false);
			// Both events start non-signalled. resCreatedEvent is the last handle of the
			// idle-phase array and resKillRequestEvent is the last handle of the work-phase array.
			this.resCreatedEvent = new ManualResetEvent(false);

			// Queue to remember that at least one read request has to be sent due to 
			// a connection Ethernet established
			this.ConnectPhysicalEvent = new ManualResetEvent(false);

			// Queue to remember that at least one read request has to be sent due to 
			// a connection started
			this.ConnectLogicalEvent = new ManualResetEvent(false);

			// Message size limits in both directions start at the defaults. The two arrays below
			// share their first three handles (read list not empty, request list not empty, stop
			// thread) and differ only in their last one.
			this.serverToClientMaxSize = DEFAULT_SERVER_TO_CLIENT_SIZE;
			this.clientToServerMaxSize = DEFAULT_CLIENT_TO_SERVER_SIZE;

			// Precalculate array for IDLE phase
			this.myWakeupEventsWhileKilled = new ManualResetEvent[] {
				this.opcReadRequestVarList.NotEmptyEvent,
				this.opcRequestVarList.NotEmptyEvent,
				this.opcRequestVarList.StopThreadEvent,
				this.resCreatedEvent 
			};

			// Precalculate array for WORK phase
			this.myWakeupEvents = new ManualResetEvent[] {
				this.opcReadRequestVarList.NotEmptyEvent,
				this.opcRequestVarList.NotEmptyEvent,
				this.opcRequestVarList.StopThreadEvent,
				this.resKillRequestEvent
			};

			// Init checker for simulation mode online change "Active Co Exists with Management variable"
			this.onlineChangeStatus = IsaReturnedCheck.ISA_RC_MDFNOTINIT;
		}
		#endregion

		#region handling for the physically write of values to the resource

		/// <summary>
		/// Returns true on error, not on success. A bit field is written by merging the new bit
		/// into a base word. The base is taken first from a pending write for the same VA in
		/// writeRequestList, then from the read cache, else zero. This method only reads
		/// writeRequestList and never adds to it.
		/// </summary>
		private bool EnterValueToWriteInRequest(IsaRequest theOpcRequest, ReadWriteRequest TheWriteRequest, Hashtable writeRequestList)
		{
			// dummy only holds the object returned by AcquireLock so it can serve as the lock
			// target; the read cache is accessed under that lock.
			Object dummy = null;
			BitFieldValue currentBitValue;
			byte bitPosition;
			bool isError = false;

			// Bit-field elements take the read-modify-write path; every other element takes the
			// scalar path in the else branch.
			if (((ZalveLiaDaAddressSpaceElement)theOpcRequest.AddressSpaceElement).isBitField)
			{
				// The VA of the word that holds the bit is the key for both the pending write list
				// and the read cache.
				UInt32 va = ((ZalveLiaDaAddressSpaceElement)theOpcRequest.AddressSpaceElement).IsaVarVa;
				bitPosition = ((ZalveLiaDaAddressSpaceElement)theOpcRequest.AddressSpaceElement).BitFieldPosition;

				// read the DWORD in GD/RD of the PLC
				lock (dummy = this.ReadAnswerCache.AcquireLock())
				{
					// from the request first, if bitfield already in list
					IsaVariableIXLSimpleType eltType = ((ZalveLiaDaAddressSpaceElement)theOpcRequest.AddressSpaceElement).ElementOriginalType;
					// The switch is on ElementOriginalType, the integer type of the containing
					// word, rather than on IsaVarIXLSimpleType.
					switch (eltType)
					{
						case IsaVariableIXLSimpleType.IsaSint:
							// Start from zero, so a word found in neither source gets all its
							// other bits cleared.
							TheWriteRequest.ValueSbyte = 0;
							// A pending write wins over the cache. Example: if a write for this VA
							// already holds 0x01 and the cache holds 0x00, the new bit is merged
							// into 0x01, so two bit writes to the same word in one batch both
							// survive.
							if (writeRequestList.Contains(va))
							{
								ReadWriteRequest otherBitFieldWriteRequest = (ReadWriteRequest)writeRequestList[va];
								TheWriteRequest.ValueSbyte = otherBitFieldWriteRequest.ValueSbyte;
							}
							else if (this.ReadAnswerCache.IsInCacheVA(va))
							{
								TheWriteRequest.ValueSbyte = this.ReadAnswerCache[va].ValueSbyte;
							}
							currentBitValue = new BitFieldValue(TheWriteRequest.ValueSbyte);
							currentBitValue.WriteBit(
								bitPosition,
								(Boolean)theOpcRequest.Value.Data);
							// The result is cast back so it fits the signed byte field of the
							// request.
							TheWriteRequest.ValueSbyte = (sbyte)currentBitValue.ValueSbyte;
							break;
						case IsaVariableIXLSimpleType.IsaUsint:
							TheWriteRequest.ValueByte = 0;
							if (writeRequestList.Contains(va))
							{
								ReadWriteRequest otherBitFieldWriteRequest = (ReadWriteRequest)writeRequestList[va];
								TheWriteRequest.ValueByte = otherBitFieldWriteRequest.ValueByte;
							}
							else if (this.ReadAnswerCache.IsInCacheVA(va))
							{
								TheWriteRequest.ValueByte = this.ReadAnswerCache[va].ValueByte;
							}
							currentBitValue = new BitFieldValue(TheWriteRequest.ValueByte);
							currentBitValue.WriteBit(
								bitPosition,
								(Boolean)theOpcRequest.Value.Data);
							TheWriteRequest.ValueByte = currentBitValue.ValueByte;
							break;
						case IsaVariableIXLSimpleType.IsaInt:
							TheWriteRequest.ValueInt16 = 0;
							if (writeRequestList.Contains(va))
							{
								ReadWriteRequest otherBitFieldWriteRequest = (ReadWriteRequest)writeRequestList[va];
								TheWriteRequest.ValueInt16 = otherBitFieldWriteRequest.ValueInt16;
							}
							else if (this.ReadAnswerCache.IsInCacheVA(va))
							{
								TheWriteRequest.ValueInt16 = this.ReadAnswerCache[va].ValueInt16;
							}
							currentBitValue = new BitFieldValue(TheWriteRequest.ValueInt16);
							currentBitValue.WriteBit(
								bitPosition,
								(Boolean)theOpcRequest.Value.Data);
							TheWriteRequest.ValueInt16 = (Int16)currentBitValue.ValueInt16;
							break;
						case IsaVariableIXLSimpleType.IsaUint:
							TheWriteRequest.ValueUInt16 = 0;
							if (writeRequestList.Contains(va))
							{
								ReadWriteRequest otherBitFieldWriteRequest = (ReadWriteRequest)writeRequestList[va];
								TheWriteRequest.ValueUInt16 = otherBitFieldWriteRequest.ValueUInt16;
							}
							else if (this.ReadAnswerCache.IsInCacheVA(va))
							{
								TheWriteRequest.ValueUInt16 = this.ReadAnswerCache[va].ValueUInt16;
							}
							currentBitValue = new BitFieldValue(TheWriteRequest.ValueUInt16);
							currentBitValue.WriteBit(
								bitPosition,
								(Boolean)theOpcRequest.Value.Data);
							TheWriteRequest.ValueUInt16 = (UInt16)currentBitValue.ValueUInt16;
							break;
						case IsaVariableIXLSimpleType.IsaDint:
							TheWriteRequest.ValueInt32 = 0;
							if (writeRequestList.Contains(va))
							{
								ReadWriteRequest otherBitFieldWriteRequest = (ReadWriteRequest)writeRequestList[va];
								TheWriteRequest.ValueInt32 = otherBitFieldWriteRequest.ValueInt32;
							}
							else if (this.ReadAnswerCache.IsInCacheVA(va))
							{
								TheWriteRequest.ValueInt32 = this.ReadAnswerCache[va].ValueInt32;
							}
							currentBitValue = new BitFieldValue(TheWriteRequest.ValueInt32);
							currentBitValue.WriteBit(
								bitPosition,
								(Boolean)theOpcRequest.Value.Data);
							TheWriteRequest.ValueInt32 = currentBitValue.ValueInt32;
							break;
						case IsaVariableIXLSimpleType.IsaUdint:
							TheWriteRequest.ValueUInt32 = 0;
							if (writeRequestList.Contains(va))
							{
								ReadWriteRequest otherBitFieldWriteRequest = (ReadWriteRequest)writeRequestList[va];
								TheWriteRequest.ValueUInt32 = otherBitFieldWriteRequest.ValueUInt32;
							}
							else if (this.ReadAnswerCache.IsInCacheVA(va))
							{
								TheWriteRequest.ValueUInt32 = this.ReadAnswerCache[va].ValueUInt32;
							}
							currentBitValue = new BitFieldValue(TheWriteRequest.ValueUInt32);
							currentBitValue.WriteBit(
								bitPosition,
								(Boolean)theOpcRequest.Value.Data);
							TheWriteRequest.ValueUInt32 = currentBitValue.ValueUInt32;
							break;
						case IsaVariableIXLSimpleType.IsaLint:
							TheWriteRequest.ValueInt64= 0;
							if (writeRequestList.Contains(va))
							{
								ReadWriteRequest otherBitFieldWriteRequest = (ReadWriteRequest)writeRequestList[va];
								TheWriteRequest.ValueInt64 = otherBitFieldWriteRequest.ValueInt64;
							}
							else if (this.ReadAnswerCache.IsInCacheVA(va))
							{
								TheWriteRequest.ValueInt64 = this.ReadAnswerCache[va].ValueInt64;
							}
							currentBitValue = new BitFieldValue(TheWriteRequest.ValueInt64);
							currentBitValue.WriteBit(
								bitPosition,
								(Boolean)theOpcRequest.Value.Data);
							TheWriteRequest.ValueInt64 = currentBitValue.ValueInt64;
							break;
						case IsaVariableIXLSimpleType.IsaUlint:
							TheWriteRequest.ValueUInt64 = 0;
							if (writeRequestList.Contains(va))
							{
								ReadWriteRequest otherBitFieldWriteRequest = (ReadWriteRequest)writeRequestList[va];
								TheWriteRequest.ValueUInt64 = otherBitFieldWriteRequest.ValueUInt64;
							}
							else if (this.ReadAnswerCache.IsInCacheVA(va))
							{
								TheWriteRequest.ValueUInt64 = this.ReadAnswerCache[va].ValueUInt64;
							}
							currentBitValue = new BitFieldValue(TheWriteRequest.ValueUInt64);
							currentBitValue.WriteBit(
								bitPosition,
								(Boolean)theOpcRequest.Value.Data);
							TheWriteRequest.ValueUInt64 = currentBitValue.ValueUInt64;
							break;
						// Container types that are not integers, such as REAL or BOOL, set the
						// error flag and leave the request fields unchanged.
						default: isError = true; break;
					}
				}
			}
			else
			{
				// Scalar writes switch on the variable's own type and require the boxed value to
				// be exactly the matching CLR type, with no conversion. Example: an Int32 sent to
				// an INT variable sets isError.
				IsaVariableIXLSimpleType eltType = ((ZalveLiaDaAddressSpaceElement)theOpcRequest.AddressSpaceElement).IsaVarIXLSimpleType;
				switch (eltType)
				{
					case IsaVariableIXLSimpleType.IsaBool:
						if (theOpcRequest.Value.Data is Boolean)
							TheWriteRequest.ValueBool = (Boolean)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
					case IsaVariableIXLSimpleType.IsaSint:
						if (theOpcRequest.Value.Data is sbyte)
							TheWriteRequest.ValueSbyte = (sbyte)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
					case IsaVariableIXLSimpleType.IsaUsint:
						if (theOpcRequest.Value.Data is byte)
							TheWriteRequest.ValueByte = (byte)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
					case IsaVariableIXLSimpleType.IsaInt:
						if (theOpcRequest.Value.Data is Int16)
							TheWriteRequest.ValueInt16 = (Int16)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
					case IsaVariableIXLSimpleType.IsaUint:
						if (theOpcRequest.Value.Data is UInt16)
							TheWriteRequest.ValueUInt16 = (UInt16)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
					case IsaVariableIXLSimpleType.IsaDint:
						if (theOpcRequest.Value.Data is Int32)
							TheWriteRequest.ValueInt32 = (Int32)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
					case IsaVariableIXLSimpleType.IsaReal:
						if (theOpcRequest.Value.Data is Single)
							TheWriteRequest.ValueFloat = (Single)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
					case IsaVariableIXLSimpleType.IsaTime:
					// TIME and UDINT both travel in the UInt32 field.
					case IsaVariableIXLSimpleType.IsaUdint:
						if (theOpcRequest.Value.Data is UInt32)
							TheWriteRequest.ValueUInt32 = (UInt32)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
					case IsaVariableIXLSimpleType.IsaString:
						if (theOpcRequest.Value.Data is String)
							TheWriteRequest.ValueString = (String)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
					// A DATE is sent as whole seconds since TIME_T_REF, and dates outside the
					// range from TIME_T_REF to TIME_T_MAX are rejected.
					case IsaVariableIXLSimpleType.IsaDate:
						if (theOpcRequest.Value.Data is DateTime)
						{
							DateTime tmpDate = (DateTime)theOpcRequest.Value.Data;
							if (tmpDate >= TIME_T_REF && tmpDate <= TIME_T_MAX)
							{
								long timeNb = tmpDate.Ticks;
								timeNb -= TIME_T_REF.Ticks;
								// The divisor is 10,000 × 1000 = 10,000,000 ticks, which is one
								// second. Example: TIME_T_REF plus 90.7 s gives 907,000,000 ticks,
								// which becomes 90, so fractions of a second are truncated.
								timeNb /= TimeSpan.TicksPerMillisecond * 1000;
								UInt32 timeDWORD = (UInt32)timeNb;
								TheWriteRequest.ValueUInt32 = timeDWORD;
							}
							else
								isError = true;
						}
						else
							isError = true;
						break;
					case IsaVariableIXLSimpleType.IsaLreal:
						if (theOpcRequest.Value.Data is Double)
							TheWriteRequest.ValueDouble = (Double)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
					case IsaVariableIXLSimpleType.IsaLint:
						if (theOpcRequest.Value.Data is Int64)
							TheWriteRequest.ValueInt64 = (Int64)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
					case IsaVariableIXLSimpleType.IsaUlint:
						if (theOpcRequest.Value.Data is UInt64)
							TheWriteRequest.ValueUInt64 = (UInt64)theOpcRequest.Value.Data;
						else
							isError = true;
						break;
				}
			}
			// The scalar switch has no default branch, so an element type it does not list returns
			// false without setting any request field.
			return isError;
		}

		#endregion

		#region GET and RELEASE Restricted Access + Break Point

		/// <summary>
		/// Takes restricted access for the user name held in the request value; the string cast
		/// throws for other types. There are four outcomes. On a simulator nothing is sent and the
		/// result is GOOD. On success the result is GOOD and manual ownership is recorded. On the
		/// timeout check the result is a timeout and the value is left as it was. Any other failure
		/// gives BAD quality and bad rights.
		/// </summary>
		private EnumResultCode ExecuteGetRestrictedAccess(IsaRequest theRequest)
		{
			EnumResultCode retCode = EnumResultCode.S_OK;

			string uName = (string)theRequest.Value.Data;

			var message = new GetIxlRestrictedAccess(uName);

			// Target simulated, return with an empty value
			if (myCmgThread.TargetType == (int)global::EvvoLor.Loader.TargetType.Simulator)
			{
				// The simulator check comes before any network call, so on a simulator target the
				// stream is not used at all.
				theRequest.Value = new ValueQT(null, EnumQuality.GOOD, DateTime.UtcNow);
				Form1.OPCLog.Info("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", Simulation - No Restricted Access Request");
			}
			else if (message.SendGetIxlRestAccess(this.MyNetStream, this.netRd, this.notificationID))
			{
				theRequest.Value = new ValueQT(null, EnumQuality.GOOD, DateTime.UtcNow);
				Form1.OPCLog.Info("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", Got Restricted Access successfully for User: " + uName);

				// This flag records that restricted access was taken through this request; the
				// release and force-release methods clear it.
				this.isRestAccessOwnedManual = true;
			}
			else if (message.RetCheck == RESTRICTED_ACCESS_TIMEOUT)
			{
				Form1.OPCLog.Info("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", GET RESTRICTED ACCESS ERROR: " + message.RetCheck);
				// On timeout the request value and its quality are left untouched; only the
				// returned code reports the failure.
				retCode = RESULT_TIMED_OUT;
			}
			else
			{
				// The original data is kept but marked BAD, so the client sees which value was
				// refused.
				theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", GET RESTRICTED ACCESS ERROR: " + message.RetCheck);
				retCode = RESULT_BAD_RIGHTS;
			}

			// The request list returns to IDLE on every path, whatever the outcome.
			this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return retCode;
		}

		/// <summary>
		/// Mirrors the get method: the simulator is skipped, success clears manual ownership, a
		/// timeout leaves the value as it was, and any other failure marks it BAD. The ownership
		/// flag is cleared only when the send succeeds.
		/// </summary>
		private EnumResultCode ExecuteReleaseRestrictedAccess(IsaRequest theRequest)
		{
			EnumResultCode retCode = EnumResultCode.S_OK;

			var message = new ReleaseIxlRestrictedAccess();

			// Target simulated, return with an empty value
			if (myCmgThread.TargetType == (int)global::EvvoLor.Loader.TargetType.Simulator)
			{
				theRequest.Value = new ValueQT(null, EnumQuality.GOOD, DateTime.UtcNow);
				Form1.OPCLog.Info("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", Simulation - No Restricted Access Release");
			}
			else if (message.SendReleaseIxlRestAccess(this.MyNetStream, this.netRd, this.notificationID))
			{
				theRequest.Value = new ValueQT(null, EnumQuality.GOOD, DateTime.UtcNow);
				Form1.OPCLog.Info("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", Released Restricted Access successfully");
				// Restricted access is released
				this.isRestAccessOwnedManual = false;
			}
			else if (message.RetCheck == RESTRICTED_ACCESS_TIMEOUT)
			{
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", RELEASE RESTRICTED ACCESS ERROR: " + message.RetCheck);

				// Ownership stays set after a timeout, because the release was not confirmed.
				retCode = RESULT_TIMED_OUT;
			}
			else
			{
				theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", RELEASE RESTRICTED ACCESS ERROR: " + message.RetCheck);
				retCode = RESULT_BAD_RIGHTS;
			}

			this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return retCode;
		}

		/// <summary>
		/// Has no simulator branch, so it always sends. The out argument writes the class field
		/// restrictedAccessInfo, and each call overwrites it. A failed send is checked first, so
		/// the timeout branch is reached only when the send returns true but RetCheck still equals
		/// RESTRICTED_ACCESS_TIMEOUT.
		/// </summary>
		private EnumResultCode ExecuteGetRestrictedAccessInfo(IsaRequest theRequest)
		{
			EnumResultCode retCode = EnumResultCode.S_OK;
			var message = new IxlRestrictedAccessGetInfo();

			if (!message.SendGetIxlRestAccessInfo(this.MyNetStream, this.netRd, this.notificationID, out restrictedAccessInfo))
			{
				// A failed send always gives the string ERROR with BAD quality and
				// RESULT_BAD_RIGHTS, whatever RetCheck holds.
				theRequest.Value = new ValueQT(@"ERROR", EnumQuality.BAD, DateTime.UtcNow);
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", GET RESTRICTED ACCESS INFO ERROR: " + message.RetCheck);
				retCode = RESULT_BAD_RIGHTS;
			}
			else if (message.RetCheck == RESTRICTED_ACCESS_TIMEOUT)
			{
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", GET RESTRICTED ACCESS INFO ERROR: " + message.RetCheck);
				retCode = RESULT_TIMED_OUT;
			}
			else
			{
				// The field just filled by the send becomes the value returned to the client.
				theRequest.Value = new ValueQT(restrictedAccessInfo, EnumQuality.GOOD, DateTime.UtcNow);
				Form1.OPCLog.Debug("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", Got Restricted Access Info (from the target) successfully");
			}

			this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return retCode;
		}

		/// <summary>
		/// Releases restricted access whoever holds it. There is no simulator branch, so the
		/// message is always sent. Success clears manual ownership, and the timeout and error paths
		/// match the release method.
		/// </summary>
		private EnumResultCode ExecuteForceReleaseRestrictedAccess(IsaRequest theRequest)
		{
			EnumResultCode retCode = EnumResultCode.S_OK;

			var message = new ForceReleaseIxlRestrictedAccess();

			if (message.SendForceReleaseIxlRestAccess(this.MyNetStream, this.netRd, this.notificationID))
			{
				theRequest.Value = new ValueQT(null, EnumQuality.GOOD, DateTime.UtcNow);
				Form1.OPCLog.Info("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", Forced the release of Restricted Access successfully");
				// Restricted access is released
				this.isRestAccessOwnedManual = false;
			}
			else if (message.RetCheck == RESTRICTED_ACCESS_TIMEOUT)
			{
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", FORCE RELEASE RESTRICTED ACCESS ERROR: " + message.RetCheck);

				retCode = RESULT_TIMED_OUT;
			}
			else
			{
				theRequest.Value = new ValueQT(theRequest.Value.Data, EnumQuality.BAD, DateTime.UtcNow);
				Form1.OPCLog.Error("IsaComResThread: IP:" + this.hostName + " R:" + this.resourceNumber +
					", FORCE RELEASE RESTRICTED ACCESS ERROR: " + message.RetCheck);
				retCode = RESULT_BAD_RIGHTS;
			}

			// Like the other restricted-access handlers, it puts the request list back to IDLE
			// before returning.
			this.opcRequestVarList.CommandStatus = ThreadCommandStatus.IDLE;
			return retCode;
		}
		#endregion

		#region Miscellaneous
		// Get the resource number
		public UInt16 ResourceNumber { get { return this.resourceNumber; } }
		#endregion
	}
}
