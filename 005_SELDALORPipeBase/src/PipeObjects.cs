using System;
using System.IO;
using System.Linq;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Threading;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using SELDALOR.Logger;

namespace SELDALOR.PipeBase
{
	#region Error objects
	/// <summary>
	/// Base error record carried on a transaction. Every error object starts with ResponseFailed
	/// set; only the IXL subclass clears it.
	/// </summary>
	[Serializable]
	public class CCWErrorObject
	{
		// Common status codes we use
		public const long ERR_NOTCONNECTED = (long)0xffffffff;
		/// <summary>
		/// The three shared codes are the top values of the 32-bit range, held in a long so that
		/// they never collide with small status codes.
		/// </summary>
		public const long ERR_COMMSNORESPONSE = (long)0xfffffffe;
		public const long ERR_UNSPECIFIED_COMMSERROR = (long)0xfffffffd;
	
		public CCWErrorObject(long error, string msg)
		{
			Message = msg;
			ErrorCode = error;
			ResponseFailed = true;
		}

		/// <summary>
		/// Only an exact CCWErrorObject with ERR_NOTCONNECTED reports disconnected. A subclass
		/// holding the same code still reports connected.
		/// </summary>
		public bool IsConnected()
		{
			if (GetType() == typeof(CCWErrorObject))
			{
				if (ErrorCode == ERR_NOTCONNECTED)
					return false;
			}
			
			return true;
		}

		public override string ToString()
		{
			// Prints the code as eight hex digits, for example 0xfffffffe for no response.
			return string.Format("0x{0:x8} - {1}", ErrorCode, Message);
		}

		public string Message { get; private set; }
		
		public long ErrorCode { get; private set; }

		public bool ResponseFailed { get; protected set; }
	}

	[Serializable]
	public class CCWCipErrorObject : CCWErrorObject
	{
		/// <summary>
		/// The general status byte also becomes ErrorCode through the base. A null additional
		/// status becomes an empty list, so ExtendedError never sees null.
		/// </summary>
		public CCWCipErrorObject(byte generalStatus, string msg, byte[] additionalStatus) : base(generalStatus, msg)
		{
			GeneralStatus = generalStatus;
			if (additionalStatus == null)
				AdditionalStatus = new List<byte>();
			else
				AdditionalStatus = new List<byte>(additionalStatus);
		}

		public byte GeneralStatus { get; private set; }

        public List<byte> AdditionalStatus { get; private set; }

		public byte ExtendedError
		{
			get
			{
                // The extended error is the first additional status byte, and it is reported only
                // when the general status is nonzero. Otherwise it is 0.
                if (GeneralStatus != 0 && AdditionalStatus.Count > 0)
					return AdditionalStatus[0];
				else
					return 0;
			}
		}

		public override string ToString()
		{
			// The "GeneralStatus" label here is followed by the additional status bytes as spaced
			// hex, for example "01 02".
			return string.Format("0x{0:x8} - {1} GeneralStatus: {2}", ErrorCode, Message, (AdditionalStatus == null) ? "<empty>" : BitConverter.ToString(AdditionalStatus.ToArray()).Replace("-", " "));
		}
	}

	[Serializable]
	public class CCWRSLinxErrorObject : CCWErrorObject
	{
		public CCWRSLinxErrorObject(long error, string msg) : base(error, msg)
		{

		}
		public override string ToString()
		{
			return string.Format("GeneralStatus: 0x{0:x8} {1}", ErrorCode, Message);
		}
	}

    [Serializable]
    public class CCWExceptionErrorObject : CCWErrorObject
    {
        public CCWExceptionErrorObject(long error, string msg) : base(error, msg)
        {

        }
    }
    
	[Serializable]
	public class CCWIXLErrorObject : CCWErrorObject
	{
		/// <summary>
		/// This has the same value as ERR_NOTCONNECTED, but IsConnected still returns true for it
		/// because the type check excludes subclasses.
		/// </summary>
		public const long ERR_IXLREPLY = 0xffffffff;

		public CCWIXLErrorObject(long error, string msg) : base(error, msg)
		{
			// An IXL reply is kept as an error object while the response itself counts as not
			// failed.
			ResponseFailed = false;
		}
	}

	// Lightweight error message to be returned from the pipe server when something wrong happens within the server
	[Serializable]
	public class CCWNamedPipeErrorObject : CCWErrorObject
	{
		public CCWNamedPipeErrorObject(long error, string msg)
			: base(error, msg)
		{
			ResponseFailed = true;
		}
	}

	/// <summary>
	/// Error codes that a transaction's error object can carry from the communication driver.
	/// </summary>
	public static class BACErrors
	{
		/// <summary>
		/// No file gives this number. The TORLELIX pipe's CIPConnectionWrapper makes the same check
		/// (a failed send whose error object holds this code counts as success) against 0xb, so
		/// that value is taken here.
		/// </summary>
		public const long BacTimeoutSslc = 0xb;
	}
	#endregion Error objects

	#region Transaction Objects
	#region CIP transaction
	/// <summary>
	/// This is an encapsulation of some detail of a CIP transaction to go through the pipe to the server process (explicit messaging)
	/// </summary>
	[Serializable]
	public class CIPMessageTransaction : PipeTransaction
	{
		public uint ClassCode { get; set; }
		public uint Instance { get; set; }
		public uint Attribute { get; set; }
		public byte ServiceCode { get; set; }
		public List<byte> Data;
		public uint SendTimeout { get; set; }

        /// <summary>
        /// Transaction to get general status from an explicit messaging. The class code, instance, attribute and service code don't really matter
        /// </summary>
        public static PipeTransaction GeneralStatusTransaction
        {
            // Get_Attribute_Single on class 1, instance 1, attribute 5.
            get { return new CIPMessageTransaction(0x01, 0x01, 0x0005, (byte)0x0E); } // Get_Attribute_Single
        }

		public CIPMessageTransaction()
		{
            AdditionalStatus = new List<uint>();
		}

        public CIPMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode)
        {
            ClassCode = classCode;
            Instance = instance;
            Attribute = attribute;
            ServiceCode = serviceCode;
            Data = new List<byte>();
            AdditionalStatus = new List<uint>();
            SendTimeout = 15000;
        }

		public CIPMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode, uint sndMsgtimeout)
		{
			ClassCode = classCode;
			Instance = instance;
			Attribute = attribute;
			ServiceCode = serviceCode;
			Data = new List<byte>();
            AdditionalStatus = new List<uint>();
			SendTimeout = sndMsgtimeout;
		}

		public CIPMessageTransaction(uint classCode, uint instance, byte serviceCode)
		{
			ClassCode = classCode;
			Instance = instance;
			// 0xffff marks "no attribute". The conversion to CipMessage then builds a
			// class/instance path only, so 0xffff cannot be used as a real attribute.
			Attribute = 0xffff; // Instance has to be supplied always so 16 bit is enough for attribute
			ServiceCode = serviceCode;
			Data = new List<byte>();
			AdditionalStatus = new List<uint>();
			SendTimeout = 15000;
		}

		public CIPMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode, byte[] data)
		{
			// A null data array becomes an empty list, so ToString and the CipMessage conversion
			// can call Data.Count.
			Data = (data == null) ? new List<byte>() : new List<byte>(data);
			
			ClassCode = classCode;
			Instance = instance;
			Attribute = attribute;
			ServiceCode = serviceCode;
            AdditionalStatus = new List<uint>();
			SendTimeout = 15000;
		}

		public CIPMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode, byte[] data , uint SndMsgTimeout)
		{
			Data = (data == null) ? new List<byte>() : new List<byte>(data);
			
			ClassCode = classCode;
			Instance = instance;
			Attribute = attribute;
			ServiceCode = serviceCode;
            AdditionalStatus = new List<uint>();
			SendTimeout = SndMsgTimeout;
		}
	
		public CIPMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode, List<byte> data)
		{
			ClassCode = classCode;
			Instance = instance;
			Attribute = attribute;
			ServiceCode = serviceCode;
			// The caller's list is stored as is, not copied, and Execute later replaces it with
			// the reply data.
			Data = data;
            AdditionalStatus = new List<uint>();
			SendTimeout = 15000;
		}

		/// <summary>
		/// This constructor never creates AdditionalStatus itself and relies on the base
		/// constructor to do so.
		/// </summary>
		public CIPMessageTransaction(ICIPServiceCommand cip)
		{
			ClassCode = cip.ClassCode();
			Instance = cip.Instance();
			Attribute = cip.Attribute();
			ServiceCode = cip.ServiceCode();
			var d = cip.DataToSend();
			Data = d == null ? new List<byte>() : new List<byte>(d);
			SendTimeout = 15000;
		}

        public static int maxPacketTrace_ = 512;

		public override string ToString()
		{
			try
			{
				var maxTraceStr = ConfigurationManager.AppSettings["PacketTrace"];
				// The PacketTrace app setting limits how many data bytes are traced. Values of 1
				// or less keep the default of 512.
				var maxTrace = 512;
				if (maxTraceStr != null)
				{
					var mt = Convert.ToInt32(maxTraceStr);
					if (mt > 1)
						maxTrace = mt;
				}

				var dataString = "";
				if (Data.Count > 0)
				{
					// Takes at most maxTrace bytes, for example the first 512 of a 2000-byte
					// payload.
					dataString = BitConverter.ToString(Data.GetRange(0, Math.Min(Data.Count, maxTrace)).ToArray()).Replace("-", " ");
				}

				return string.Format("{0:x4} {1:x2} {2:x2} {3:x2} {4}", ClassCode, Instance, Attribute, ServiceCode, dataString);
			}
			catch { }
			// Any failure while formatting, such as a non-numeric setting or null Data, falls back
			// to the type name.
			return base.ToString();
		}
   
        public override void Execute(IPipeServer server)
        {
            if (server.IsConnected)
            {
                OnlineResponseMessage response = null;

                // The last-sent time is updated before sending, so it is recorded even if the
                // reply times out.
                server.UpdateLastSent();
                logger_.DebugIfAppKey("   Send: " + this, "PacketTrace");

                // Before we send the message, create something that will wait on "complete" and pass that into SendMessage()
                AutoResetEvent commsComplete = new AutoResetEvent(false);

                // The reply arrives on a callback. The event lets this thread block until that
                // callback runs.
                server.CommDriver.SendMessage((CipMessage)this, PipeConstants.ReplyUserToken, messageResponse =>
                    {
                        response = messageResponse;

                        // Now that we have an answer, set the event
                        commsComplete.Set();
                    });

                // Wait for the send to complete
                if (commsComplete.WaitOne(PipeConstants.SERVER_SENDMESSAGE_TIMEOUT))
                {
                    // If the wait succeeded, the callback has already run, so response is set.
                    if (response.Result.IsSuccess())
                    {
                        // On success the request data is replaced by the reply payload.
                        GeneralStatus = 0;
                        Data = new List<byte>(response.Data);
                        logger_.DebugIfAppKey("Receive: " + this, "PacketTrace");
                    }
                    else
                    {
                        ProcessResultInfo(response);
                    }
                }
                else // The result didn't come back from SendMessage before our deadline
                {
                    // After 60 s with no callback the transaction is marked as failed. A callback
                    // that arrives later still writes response, but nothing reads it.
                    AddErrorObject(CCWErrorObject.ERR_COMMSNORESPONSE, "Reply not received from RSLinx SendMessage call");
                }
            }
			else
			{
				AddErrorObject(CCWErrorObject.ERR_NOTCONNECTED, "Driver is not connected");
			}
        }

        private void ProcessResultInfo(OnlineResponseMessage response )
        {
            logger_.DebugFormat("SendMessage failed, IsCanceled: {0}", response.Result.IsCancel() );

            // The request data is cleared so that only data returned with the failure remains.
            Data = new List<byte>();
            
            // Make copies of any data that the lower layer might have returned
            if (response.Data != null)
            {
                Data.AddRange(response.Data);
            }
            
            if (response.Result is CipResult)
            {
                var cipResult = response.Result as CipResult;

                GeneralStatus = cipResult.GeneralStatus;
                var additionalStatusByteCount = cipResult.AdditionalStatus == null ? 0 : cipResult.AdditionalStatus.Count();
                if (additionalStatusByteCount > 0)
                {
                    // Additional status is replaced only when the CIP result carries bytes;
                    // otherwise the earlier list is kept.
                    AdditionalStatus = new List<uint>(additionalStatusByteCount);
                    for (var i = 0; i < additionalStatusByteCount; i++)
                    {
                        AdditionalStatus.Add(cipResult.AdditionalStatus[i]);
                    }
                }
                // Adding the error object overwrites GeneralStatus with 0xff. The CIP general
                // status set above survives only inside the error object.
                AddErrorObject(new CCWCipErrorObject(cipResult.GeneralStatus, cipResult.Message, cipResult.AdditionalStatus));
            }
            else if (response.Result is LORLEVEX.Comm.RSLinxEnterprise.RSLEResult)
            {
                var rsleResult = response.Result as LORLEVEX.Comm.RSLinxEnterprise.RSLEResult;
                // As in the CIP branch, GeneralStatus ends up as 0xff after AddErrorObject. The
                // driver error code is kept in the error object.
                GeneralStatus = rsleResult.ErrorCode;
                AdditionalStatus = new List<uint>();
                AddErrorObject(new CCWRSLinxErrorObject(GeneralStatus, rsleResult.Message));
            }
            else if (response.Result is LORLEVEX.Comm.RSLinx.RSLinxResult)
            {
                var result = response.Result as LORLEVEX.Comm.RSLinx.RSLinxResult;
                GeneralStatus = result.ErrorCode;
                AdditionalStatus = new List<uint>();
                AddErrorObject(new CCWRSLinxErrorObject(GeneralStatus, result.Message));
            }
            else
            {
                logger_.DebugFormat("SendMessage failed, ResultInfo: {0}",response.Result.ToString());
                AddErrorObject(CCWErrorObject.ERR_UNSPECIFIED_COMMSERROR, response.Result.Message);
            }
        }

		/// <summary>
		/// With no error object the transaction counts as connected.
		/// </summary>
		public bool IsConnected()
		{
			var err = ErrorObject;
			if (err != null)
				return err.IsConnected();
			return true;
		}

		/// <summary>
		/// Convenience operator to quickly convert our object to the UDC data type
		/// </summary>
		/// <returns></returns>
		public static implicit operator CipMessage(CIPMessageTransaction cipObjParameters)
		{
			var cipMessage = new CipMessage();
			// The 0xffff attribute marker selects a class/instance path without an attribute.
			if (cipObjParameters.Attribute == 0xffff)
			{
				cipMessage.IOI = CipMessage.CreateIoi(cipObjParameters.ClassCode, cipObjParameters.Instance, true);
			}
			else
			{
				cipMessage.IOI = CipMessage.CreateIoi(cipObjParameters.ClassCode, cipObjParameters.Instance, cipObjParameters.Attribute, true);
			}

			cipMessage.ServiceNumber = cipObjParameters.ServiceCode;
			// Empty data is sent as an empty array rather than null.
			cipMessage.ServiceData = cipObjParameters.Data.Count > 0 ? cipObjParameters.Data.ToArray() : new byte[0];
			cipMessage.Timeout = cipObjParameters.SendTimeout;

			return cipMessage;
		}
	}
	#endregion CIP transaction

	#region CCWPipe Constants

	public class PipeConstants
	{
        // Maximum size of a non chunked CIP ConnectionManager packet            	     
		public const uint CIP_CONNECTION_MAX_PACKET_SIZE = 502;

		// Default value from CIMPLICITY
		public const uint CIP_CONNECTION_RPI_DEFAULT_VALUE = 7500;
		public const uint CIP_CONNECTION_TIMEOUT_DEFAULT_VALUE = 20000;
		/// <summary>
		/// The Message Router is class 2, instance 1.
		/// </summary>
		public const uint CIP_MESSAGEROUTER_CLASS = 2;				// Message Router Object
		public const uint CIP_MESSAGEROUTER_INSTANCE = 1;
				
	    // User tokens
        public const uint ConnUserToken             = 1192227;
        public const uint ReplyUserToken            = 3281697;

		// Send message timeout
		public const int SERVER_SENDMESSAGE_TIMEOUT	= 60000;
		/// <summary>
		/// Timeouts are in milliseconds, so 60000 is 60 s.
		/// </summary>
		public const int CLIENT_CONNECT_TO_PIPE_TIMEOUT = 120000;
		public const int SERVER_WAIT_FOR_READY_EVENT = 10000;

        // Common TNS
        public static byte UnspecifiedCommError = 0xff;
	}
	#endregion CCW Pipe Constants
	#endregion Transaction objects

	#region Multi transaction objects
	/// <summary>
	/// Convenience class to let the caller combine multiple shorter transactions into 1 pipe send.
	/// </summary>
	[Serializable]
	public class PipeMultiTransaction : PipeTransaction
	{
		/// <summary>
		/// The list of transactions to send
		/// </summary>
		public List<PipeTransaction> TransactionList { get; private set; }

		public PipeMultiTransaction()
		{
			TransactionList = new List<PipeTransaction>();
		}

		public PipeMultiTransaction(List<PipeTransaction> transactionList)
		{
			TransactionList = transactionList;
		}

		/// <summary>
		/// Runs the sub-transactions in order and stops after the first one whose general status is
		/// nonzero. The last error object seen is kept.
		/// </summary>
		public override void Execute(IPipeServer server)
		{
			// Reset any old stage status info
			AdditionalStatus = new List<uint>();
			foreach (var tr in TransactionList)
			{
				tr.Execute(server);
				if (tr.ErrorObject != null)
					ErrorObject = tr.ErrorObject;

				var genStatus = tr.GeneralStatus;
				// One general status is added per executed sub-transaction. For example, if the
				// second of five fails, the list is [0, 0xff].
				AdditionalStatus.Add(genStatus);
				if (genStatus != 0)
					break;
			}
		}
	}
	#endregion Multi transaction objects

	#region Transaction base class
	/// <summary>
	/// This is an encapsulation of some detail of a transaction to go through the pipe to the server process
	/// </summary>
	[Serializable]
	public abstract class PipeTransaction
	{
		/// <summary>
		/// This logger is static, so it is shared by all transactions and is not part of serialized
		/// copies.
		/// </summary>
		protected static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public PipeTransaction()
        {
            AdditionalStatus = new List<uint>();
        }

		/// <summary>
		/// The method to implement to do the actual transaction itself
		/// </summary>
		/// <param name="server">The pipe server object to process the transaction</param>
		public virtual void Execute(IPipeServer server)
		{

		}
	
		public virtual bool Succeeded()
		{
            // Success needs both a zero status and no error object, so an IXL reply with
            // ResponseFailed false still counts as failure here.
            return GeneralStatus == 0 && ErrorObject == null;
		}

		/// <summary>
		/// Returns the error information object from this transaction
		/// </summary>
		public CCWErrorObject ErrorObject { get; protected set; }

		/// <summary>
		/// Convenience method to add error object information to the transaction object
		/// </summary>
		/// <param name="error">Main TNS return to place in transaction as the general status</param>
		/// <param name="msg">Error message to be associated with error</param>
		public void AddErrorObject(long error, string msg)
		{
			AddErrorObject(new CCWErrorObject(error, msg));
		}
	
		/// <summary>
		/// Convenience method to add error object information to the transaction object
		/// </summary>
		/// <param name="errObj">Error Object information for the transaction</param>
		public void AddErrorObject(CCWErrorObject errObj)
		{
			ErrorObject = errObj;
            logger_.Debug(ErrorObject);
			// Any error forces the general status to 0xff, replacing whatever was set before.
			GeneralStatus = PipeConstants.UnspecifiedCommError;
		}

		/// <summary>
		/// Returns the general error status associated with the transaction
		/// </summary>
		public uint GeneralStatus { get; set; }

		/// <summary>
        /// Returns the additional status information.
        /// Transactions that originate from CIP will place the 1 byte Extended Status (actually the size is datatype dependent)
        /// Transactions that originate from other transactions (the only ones not from CIP) are the GeneralStatus bytes as part of 
        /// the additional status
		/// </summary>
        public List<uint> AdditionalStatus { get; set; }
		
		/// <summary>
		/// Creates an 32 bit 'windows' HRESULT like object
		/// This conversion is only used for CIP fault codes currently (which always have 4 bytes of extended status)
		/// </summary>
		public uint GetHResult()
		{
			// No additional status gives 0. Exactly four entries are packed in list order, with
			// BitConverter using machine byte order, so on little-endian hardware [0x01,0,0,0x80]
			// gives 0x80000001. Any other count gives the fixed fallback 0x80040005.
			if (AdditionalStatus.Count == 0)
				return 0;
			
			if (AdditionalStatus.Count == 4)
			{
				// Convert.ToByte throws OverflowException for any entry above 255.
				var bArray = new byte[4] {Convert.ToByte(AdditionalStatus[0]),
										  Convert.ToByte(AdditionalStatus[1]),
										  Convert.ToByte(AdditionalStatus[2]),
										  Convert.ToByte(AdditionalStatus[3])};

				return BitConverter.ToUInt32(bArray, 0);
			}
			return 0x80040005;
		}
  
		/// <summary>
		/// Makes a deep copy of this object
		/// </summary>
		public PipeTransaction DeepCopy()
		{
			// BinaryFormatter copies the whole object graph, so every type reachable from a
			// transaction must be [Serializable].
			BinaryFormatter formatter = new BinaryFormatter();

            using (Stream stream = new MemoryStream())
            {
				formatter.Serialize(stream, this);
                // The stream must be rewound before deserializing.
                stream.Position = 0;
				return (PipeTransaction)formatter.Deserialize(stream);
			}
		}
	}
	#endregion Transaction base class

}
