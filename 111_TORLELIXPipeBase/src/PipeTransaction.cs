using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using TORLELIX.Logger;
using System.Threading;
using TORLELIX.ModelInterface.Common;
using System.Configuration;
using LORLEVEX.Comm.RSLinx;
using LORLEVEX.Comm;
using LORLEVEX.Comm.RSLinxEnterprise;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities;

namespace TORLELIX.PipeBase
{
   /// <summary>
   /// Abstract class for all server client IPC transactions.  This class is our end-to-end class passed
   /// from server to client and back.
   /// </summary>
   [Serializable]
   public abstract class PipeTransaction
   {
      /// <summary>
      /// Builds a CCW transaction.
      /// </summary>
      public PipeTransaction()
      {
         // Execute and GetHResult read AdditionalStatus.Count, so the list must never be null
         // after construction.
         AdditionalStatus = new List<uint>();
      }

      /// <summary>
      /// Logger object
      /// </summary>
      private static GSRLogger logger_;

      /// <summary>
      /// Gets Logger instance.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
      protected static GSRLogger Logger
      {
         get
         {
            if (logger_ == null)
            {
               // The logger is created lazily and cached in a static field shared by every derived
               // transaction. GetCurrentMethod inside this getter resolves to PipeTransaction, so
               // all subclasses log under that type.
               logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            }
            return logger_;
         }
      }

      /// <summary>
      /// Executes the transaction.  Called on the server side of the transaction.
      /// </summary>
      /// <param name="server">active CIPPipe server that is running this transaction.</param>
      public virtual void Execute(IPipeServer server)
      {
      }

      /// <summary>
      /// Checks we we succeeded or failed.
      /// </summary>
      /// <returns>True if we succeed.</returns>
      public virtual bool Succeeded()
      {
         // Both conditions must hold. AddErrorObject always sets GeneralStatus to a non-zero
         // value, while a CIP failure can set GeneralStatus before the error object is added.
         return this.GeneralStatus == 0 && this.ErrorObject == null;
      }

      #region Properties

      /// <summary>
      /// Gets the error object filled in by the transaction objects if errors occurred.
      /// </summary>
      public GSRErrorObject ErrorObject { get; protected set; }

      /// <summary>
      /// Builds the error object filled in by the transaction objects if errors occurred.
      /// </summary>
      /// <param name="error">error number</param>
      /// <param name="msg"> error string</param>
      public void AddErrorObject(long error, string msg)
      {
         this.AddErrorObject(new GSRErrorObject(error, msg));
      }

      /// <summary>
      /// Sets the error object filled in by the transaction objects if errors occurred.
      /// </summary>
      /// <param name="errObj">error number</param>
      public void AddErrorObject(GSRErrorObject errObj)
      {
         // Only the latest error is kept; each call replaces any earlier error object.
         ErrorObject = errObj;

         Logger.Debug(ErrorObject);
         // This overwrites any GeneralStatus set just before, such as a CIP or RSLinx code. The
         // specific code is then only kept inside the error object.
         GeneralStatus = PipeConstants.UnspecifiedCommError;  // Set General status to UnknownComm error            
      }

      /// <summary>
      /// Gets or sets Contains the status codes returned by CCW after executing the command
      /// </summary>
      public uint GeneralStatus { get; set; }
      /// <summary>
      /// Gets or sets Contains the additional return status codes returned by CCW after executing the command
      /// </summary>
      public List<uint> AdditionalStatus { get; set; }

      #endregion

      /// <summary>
      /// Gets the HResult of the current tag.
      /// AdditionalStatus[0] = complex structure Alarmstate
      /// AdditionalStatus[1] = tag state
      /// AdditionalStatus[2] = Async result
      /// AdditionalStatus[3] = Quality (need to map quality to struct and bool array)
      /// </summary>
      /// <returns>HResult of current tag</returns>
      public uint GetHResult()
      {
         //Are we an Item status transaction?
         if (this.AdditionalStatus.Count == 0)
         {
            // An empty list is treated as a transaction that carries no item status, and reports
            // HResult 0.
            return 0;
         }

         // Only exactly four entries are read as a packed HResult. Each entry must fit in a byte,
         // or Convert.ToByte throws an OverflowException.
         if (this.AdditionalStatus.Count == 4)
         {
            var hValue = new byte[4];
            for (int i = 0; i < 4; i++)
            {
               hValue[i] = Convert.ToByte(this.AdditionalStatus[i]);
            }

            // The four entries are assembled in machine byte order, little-endian on Windows. For
            // example, entries {0x05, 0x00, 0x04, 0x80} give 0x80040005.
            return BitConverter.ToUInt32(hValue, 0);
         }

         // Any other entry count returns this fixed HResult rather than guessing at a layout.
         return 0x80040005;
      }

      /// <summary>
      /// deep copy pipe transaction
      /// </summary>
      /// <returns>returns a clone of this instance</returns>
      public PipeTransaction DeepCopy()
      {
         // The copy goes through binary serialization, so every object reachable from the
         // transaction must be [Serializable], or Serialize throws.
         BinaryFormatter bFormatter = new BinaryFormatter();

         using (MemoryStream memStrm = new MemoryStream())
         {
            bFormatter.Serialize(memStrm, this);
            // The stream must be rewound before reading back, or Deserialize would start at the
            // end and fail.
            memStrm.Position = 0;

            // Deserializes a stream into an object graph and returns the root of the graph.
            return (PipeTransaction)bFormatter.Deserialize(memStrm);
         }
      }
   }

   /// <summary>
   /// Handles CCW CIP message fetch through the pipes.
   /// </summary>
   [Serializable]
   public class CIPMessageTransaction : PipeTransaction
   {
      /// <summary>
      /// Default number of data bytes written to the packet trace
      /// </summary>
      public static int maxPacketTrace_ = 512;

      /// <summary>
      /// Initializes a new instance of the CIPMessageTransaction class.
      /// </summary>
      public CIPMessageTransaction()
      {
         // Data stays null with this constructor. ToString, Execute and the CipMessage conversion
         // read Data.Count, so Data must be assigned before they are used.
         AdditionalStatus = new List<uint>();
      }

      /// <summary>
      /// Initializes a new instance of the CIPMessageTransaction class.
      /// </summary>
      /// <param name="classCode">class</param>
      /// <param name="instance">instance</param>
      /// <param name="attribute">attribute</param>
      /// <param name="serviceCode">service</param>
      public CIPMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode)
      {
         ClassCode = classCode;
         Instance = instance;
         Attribute = attribute;
         ServiceCode = serviceCode;
         Data = new List<byte>();
         AdditionalStatus = new List<uint>();
         // The timeout is copied into CipMessage.Timeout. For example, 15000 stands for 15
         // seconds.
         SendTimeout = 15000; // 15 second default
      }

      /// <summary>
      /// Initializes a new instance of the CIPMessageTransaction class.
      /// </summary>
      /// <param name="classCode">class</param>
      /// <param name="instance">instance</param>
      /// <param name="attribute">attribute</param>
      /// <param name="serviceCode">service</param>
      /// <param name="sndMsgtimeout">Senmessage timeout </param>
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

      /// <summary>
      /// Initializes a new instance of the CIPMessageTransaction class without attribute
      /// </summary>
      /// <param name="classCode">class</param>
      /// <param name="instance">instance</param>
      /// <param name="serviceCode">service</param>
      public CIPMessageTransaction(uint classCode, uint instance, byte serviceCode)
      {
         ClassCode = classCode;
         Instance = instance;
         // 0xFFFF tells the CipMessage conversion to build a path with no attribute segment.
         Attribute = 0xFFFF;
         ServiceCode = serviceCode;
         Data = new List<byte>();
         AdditionalStatus = new List<uint>();
         SendTimeout = 15000; // 15 second default
      }

      /// <summary>
      /// Initializes a new instance of the CIPMessageTransaction class.
      /// </summary>
      /// <param name="classCode">class</param>
      /// <param name="instance">instance</param>
      /// <param name="attribute">attribute</param>
      /// <param name="serviceCode">service</param>
      /// <param name="data">data</param>
      public CIPMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode, byte[] data)
      {
         // A null array becomes an empty list, so later Data.Count reads do not throw.
         if (data != null) 
            Data = new List<byte>(data);
         else
            Data = new List<byte>();
         ClassCode = classCode;
         Instance = instance;
         Attribute = attribute;
         ServiceCode = serviceCode;
         AdditionalStatus = new List<uint>();
         SendTimeout = 15000; // 15 second default
      }

      /// <summary>
      /// Initializes a new instance of the CIPMessageTransaction class.
      /// </summary>
      /// <param name="classCode">class</param>
      /// <param name="instance">instance</param>
      /// <param name="attribute">attribute</param>
      /// <param name="serviceCode">service</param>
      /// <param name="data">data</param>
      /// <param name="SndMsgTimeout">send message timeout</param>
      public CIPMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode, byte[] data, uint SndMsgTimeout)
      {
         if (data != null)
            Data = new List<byte>(data);
         else
            Data = new List<byte>();
         ClassCode = classCode;
         Instance = instance;
         Attribute = attribute;
         ServiceCode = serviceCode;
         AdditionalStatus = new List<uint>();
         SendTimeout = SndMsgTimeout;
      }

      /// <summary>
      /// Initializes a new instance of the CIPMessageTransaction class.
      /// </summary>
      /// <param name="classCode">class</param>
      /// <param name="instance">instance</param>
      /// <param name="attribute">attribute</param>
      /// <param name="serviceCode">service</param>
      /// <param name="data">data</param>
      public CIPMessageTransaction(uint classCode, uint instance, uint attribute, byte serviceCode, List<byte> data)
      {
         ClassCode = classCode;
         Instance = instance;
         Attribute = attribute;
         ServiceCode = serviceCode;
         // The caller's list is stored as is, without a copy, and may be null. The transaction and
         // the caller then share the same list.
         Data = data;
         AdditionalStatus = new List<uint>();
         SendTimeout = 15000; // 15 second default
      }

      /// <summary>
      /// Initializes a new instance of the CIPMessageTransaction class.
      /// </summary>
      /// <param name="cip">com object with Cip command and data to send</param>
      public CIPMessageTransaction(ICIPServiceCommand cip)
      {
         // AdditionalStatus is left as set by the base constructor, so it is still non-null here.
         ClassCode = cip.ClassCode();
         Instance = cip.Instance();
         Attribute = cip.Attribute();
         ServiceCode = cip.ServiceCode();
         byte[] dataToSend = cip.DataToSend();
         Data = (dataToSend != null) ? new List<byte>(dataToSend) : new List<byte>(); 
         SendTimeout = 15000; // 15 second default
      }

      /// <summary>
      /// Handled debug message print.
      /// </summary>
      /// <returns>Message string.</returns>
      public override string ToString()
      {
         try
         {
            // This can be a long string to display - allow the user to tru to make it configurable
            string value = ConfigurationManager.AppSettings["PacketTrace"];

            int tracesize = maxPacketTrace_;

            if (value != null)
            {
               // A non-numeric setting throws here, and the catch below falls back to the default
               // type name. A value of 1 or less keeps the 512-byte default.
               int trace = Convert.ToInt32(value);
               if (trace > 1)
               {
                  tracesize = trace;
               }
            }

            string message = "";
            if (Data.Count > 0)
            {
               // Only the first tracesize bytes are printed. For example, 600 data bytes with the
               // default prints 512 bytes as space-separated hex.
               message = BitConverter.ToString(Data.GetRange(0, Math.Min(Data.Count, tracesize)).ToArray()).Replace("-", " ");
            }

            // For example, class 1, instance 1, attribute 5, service 0x0E formats as "0001 01 05
            // 0e" followed by the data.
            return string.Format("{0:x4} {1:x2} {2:x2} {3:x2} {4}", ClassCode, Instance, Attribute, ServiceCode, message);
         }
         catch
         { 
         }

         // Any formatting failure, such as a null Data or a bad config value, falls back to the
         // type name so logging never throws.
         return base.ToString();
      }

      /// <summary>
      /// Executes MIP pipe transaction done on server side of pipe connection. This uses a low level async
      /// IAPI interface so that we can execute on the main thread.  This is in place just in case the comm
      /// stack is pure async and going through our send/reply layer would not work in this case.
      /// </summary>
      /// <param name="server">CIPPipeServer that I am being called in.</param>
      public override void Execute(IPipeServer server)
      {
         // Get the IDsf interface and just execute
         if (server.IsConnected)
         {
            // The callback assigns the response, and this thread reads it only after the event is
            // signalled.
            OnlineResponseMessage response = null;
            // This marks activity on the server before the send, even when the send later times
            // out.
            server.UpdateLastSent();

            Logger.DebugIfAppKey("   Send: " + ToString(), "PacketTrace");  

            var commsComplete = new AutoResetEvent(false);

            // The implicit conversion builds the path, service and timeout from this transaction
            // at the moment of sending.
            server.CommDriver.SendMessage((CipMessage)this, PipeConstants.ReplyUserToken, messageResponse => 
            {
               response = messageResponse;
               commsComplete.Set();                
            });

            // We wait an amount of time for the response in order to unlock the delegate lock on this response callback.  Otherwise we could deadlock everything.
            if (commsComplete.WaitOne(PipeConstants.SERVER_SENDMESSAGE_TIMEOUT))       
            {                    
               // At this point the message has processed and the reply message called.  We can now continue and unlock the lock
               if (response.Result.IsSuccess())
               {
                  // Success clears the status and replaces the request data with the reply data.
                  // After this, Data holds the reply, not the request.
                  this.GeneralStatus = 0;
                  this.Data = new List<byte>(response.Data);
                  Logger.DebugIfAppKey("Receive: " + ToString(), "PacketTrace");
               }
               else
               {
                  // If the wait times out, the callback may still run later and assign the
                  // response. By then this method has returned and the transaction already holds
                  // the no-response error.
                  ProcessResultInfo(response);
               }
            }
            else
            {
               AddErrorObject(GSRErrorObject.ERR_COMMSNORESPONSE, "Reply not received from RSLinx SendMessage call");
            }
         }
         else
         {
            AddErrorObject(GSRErrorObject.ERR_NOTCONNECTED, "Driver is not connected");
         }
      }

      /// <summary>
      /// This function will take the response message and use it to fill in the error object information.
      /// Based on overload of the Response.Result we will be able to fill in the info 
      /// This is specific to CIP messaging responses
      /// </summary>
      /// <param name="response">The OnlineResponse message.</param>
      private void ProcessResultInfo(OnlineResponseMessage response)
      {
         // Data is cleared on every failure, so callers never see request bytes presented as a
         // reply.
         Logger.DebugFormat("SendMessage failed, IsCanceled: {0}", response.Result.IsCancel());
         this.Data = new List<byte>();  // Zero the data.  In the past we used to keep data and result if there was an error.

         if (response.Result is CipResult)
         {
            var cipResult = response.Result as CipResult;
            this.GeneralStatus = cipResult.GeneralStatus;

            // The result's additional status may be null. If it is empty, the existing
            // AdditionalStatus list is kept as it was.
            int additionalstatuscount = cipResult.AdditionalStatus == null ? 0 : cipResult.AdditionalStatus.Count();
            if (additionalstatuscount > 0)
            {
               this.AdditionalStatus = new List<uint>(additionalstatuscount);
               for (int i = 0; i < additionalstatuscount; i++)
               {
                  this.AdditionalStatus.Add(cipResult.AdditionalStatus[i]);
               }
            }

            // AddErrorObject then replaces GeneralStatus with UnspecifiedCommError, so the CIP
            // general status survives only inside the CCWCipErrorObject.
            AddErrorObject(new CCWCipErrorObject(cipResult.GeneralStatus, cipResult.Message, cipResult.AdditionalStatus));
         }
         else if (response.Result is RSLEResult)
         {
            var rsleResult = response.Result as RSLEResult;
            this.GeneralStatus = rsleResult.ErrorCode;
            this.AdditionalStatus = new List<uint>(); // none

            // GeneralStatus is passed before AddErrorObject overwrites it, so the error object
            // keeps the driver error code.
            AddErrorObject(new CCWRSLinxErrorObject(GeneralStatus, rsleResult.Message));
         }
         else if (response.Result is RSLinxResult)
         {
            var rslinxResult = response.Result as RSLinxResult;

            this.GeneralStatus = rslinxResult.ErrorCode;
            this.AdditionalStatus = new List<uint>(); // none

            AddErrorObject(new CCWRSLinxErrorObject(GeneralStatus, rslinxResult.Message));
         }
         else
         {
            Logger.DebugFormat("SendMessage failed, ResultInfo: {0}", response.Result.ToString());
            // This path covers results of any other type. The code ERR_UNSPECIFIED_COMMSERROR
            // marks a failure that carries no typed detail.
            AddErrorObject(GSRErrorObject.ERR_UNSPECIFIED_COMMSERROR, response.Result.Message);
         }
      }

      /// <summary>
      /// Sees if GSR object was  in the error or not
      /// </summary>
      /// <returns>True is connected.  No error means connected and an ERR_NOTCONNECTED is not connected.</returns>
      public bool IsConnected()
      {
         GSRErrorObject errObj = this.ErrorObject;
         // With no error, the transaction counts as connected. Otherwise the answer comes from the
         // error object's own IsConnected, which treats only a plain ERR_NOTCONNECTED as
         // disconnected.
         return errObj == null ? true : errObj.IsConnected();
      }

      /// <summary>
      /// Fills in mesage router IOI path with class/instance/attribute
      /// </summary>
      /// <param name="cipObjParameters">The parameter object.</param>
      /// <returns>Path of the CIP</returns>
      public static implicit operator CipMessage(CIPMessageTransaction cipObjParameters)
      {
         var message = new CipMessage();

         // If the Attribute == 0xFFFF then we don't want the attribute route.
         if (cipObjParameters.Attribute == 0xFFFF)
         {
            message.IOI = CipMessage.CreateIoi(cipObjParameters.ClassCode, cipObjParameters.Instance, true);
         }
         else
         {
            message.IOI = CipMessage.CreateIoi(cipObjParameters.ClassCode, cipObjParameters.Instance, cipObjParameters.Attribute, true);
         }

         message.ServiceNumber = cipObjParameters.ServiceCode;
         // A null Data throws here. An empty list is sent as a zero-length array.
         message.ServiceData = cipObjParameters.Data.Count > 0 ? cipObjParameters.Data.ToArray() : new byte[] { };
         message.Timeout = cipObjParameters.SendTimeout;

         return message;
      }

      #region Properties

      /// <summary>
      /// Gets or sets The path Class
      /// </summary>
      public uint ClassCode { get; set; }

      /// <summary>
      /// Gets or sets The path Instance
      /// </summary>
      public uint Instance { get; set; }

      /// <summary>
      /// Gets or sets The path Attribute
      /// </summary>
      public uint Attribute { get; set; }

      /// <summary>
      /// Gets or sets The path Service
      /// </summary>
      public byte ServiceCode { get; set; }

      /// <summary>
      /// Gets or sets Data to send with CIP message
      /// </summary>
      public List<byte> Data;

      /// <summary>
      /// Gets or sets Send message timeout
      /// </summary>
      public uint SendTimeout { get; set; }

      /// <summary>
      /// Gets a PipeTransaction object appropriate for a general status query
      /// </summary>
      public static PipeTransaction GeneralStatusTransaction
      {
         get
         {
            // Each read builds a new transaction with class 1, instance 1, attribute 5 and service
            // 0x0E, so callers never share one instance.
            return new CIPMessageTransaction(
               0x01, 0x01, 0x05, 0x0E);
         }
      }

      #endregion
   }

   /// <summary>
   /// IPC constants used by pipes
   /// </summary>
   public class PipeConstants
   {
      /// <summary>
      /// Maximum packet size for connections
      /// 300 bytes to make sure we give room for encap/CIP overhead.
      /// some devices can handle larger packets, but we wanted to keep this at 300 bytes.
      /// </summary>
      public const uint CIP_CONNECTION_MAX_PACKET_SIZE = 300;

      /// <summary>
      /// Connection RPI default value 
      /// </summary>
      public const uint CIP_CONNECTION_RPI_DEFAULT_VALUE = 7500;

      /// <summary>
      /// Connection timeout default value
      /// </summary>
      public const uint CIP_CONNECTION_TIMEOUT_DEFAULT_VALUE = 20000;

      /// <summary>
      /// Message Router  class = 0x02
      /// </summary>
      public const uint CIP_MESSAGEROUTER_CLASS = 2;

      /// <summary>
      /// Message Router instance = 0x01
      /// </summary>
      public const uint CIP_MESSAGEROUTER_INSTANCE = 1;

      /// <summary>
      /// Error value to show no communication
      /// </summary>
      public static byte UnspecifiedCommError = 0xFF;

      /// <summary>
      /// 1192227 - User token used for all connections
      /// </summary>
      public const uint ConnUserToken = 1192227u;

      /// <summary>
      /// 3281697 - User token used for all reply messages
      /// </summary>
      public const uint ReplyUserToken = 3281697u;

      /// <summary>
      /// Timeout value when sending command to RSLinx (1 minutes)
      /// </summary>
      public const int SERVER_SENDMESSAGE_TIMEOUT = 60000;

      /// <summary>
      /// Timeout value for connecting to pipe from client (2 minutes)
      /// </summary>
      public const int CLIENT_CONNECT_TO_PIPE_TIMEOUT = 120000;

      /// <summary>
      /// Timeout value while waiting for ready event from server (10 seconds)
      /// </summary>
      public const int SERVER_WAIT_FOR_READY_EVENT = 10000;

      /// <summary>
      /// LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser
      /// </summary>
      public const string RsleBrowerString = "LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser";

      /// <summary>
      ///  LORLEVEX.Comm.RSLinx.RSLinxCommBrowser
      /// </summary>
      public const string RslcBrowerString = "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser";
   }

   /// <summary>
   /// Supports the ability to bundle together multiple PipeTransaction objects for execution. This this case we want to 
   /// be able to track multiple transactions along with a single result coming back.  This little skirt also allows for
   /// single transactions to implement their own *Result interfaces.
   /// </summary>
   [Serializable]
   public class PipeMultiTransaction : PipeTransaction
   {
      /// <summary>
      /// Initializes a new instance of the PipeMultiTransaction class.
      /// </summary>
      public PipeMultiTransaction()
      {
         this.TransactionList = new List<PipeTransaction>();
      }

      /// <summary>
      /// Initializes a new instance of the PipeMultiTransaction class.
      /// </summary>
      /// <param name="transactionList">List of tranactions</param>
      public PipeMultiTransaction(List<PipeTransaction> transactionList)
      {
         this.TransactionList = transactionList;
      }

      #region Properties
      /// <summary>
      /// Gets a list of PipeTransactionObjects
      /// </summary>
      public List<PipeTransaction> TransactionList { get; private set; }
      #endregion

      /// <summary>
      /// Executes the MIP read transactions list.
      /// </summary>
      /// <param name="server">active CCWPipe servr which executes on server side of transaction</param>
      public override void Execute(IPipeServer server)
      {
         // Execute all transactions sequentially
         this.AdditionalStatus = new List<uint>();               
         // The transactions run in list order on the same server. Only the last error object seen
         // is kept.
         foreach (PipeTransaction trans in this.TransactionList)
         {
            trans.Execute(server);

            if (trans.ErrorObject != null)
            {
               this.ErrorObject = trans.ErrorObject;
            }

            // Each child's status is appended in order, so the count of entries shows how many
            // transactions ran. For example, statuses {0, 0, 0xFF} mean the third one failed and
            // any later ones were skipped.
            uint transactionGood = trans.GeneralStatus;
            this.AdditionalStatus.Add(transactionGood);
            if (transactionGood != 0)
            {
               break;
            }
         }
      }
   }
}
