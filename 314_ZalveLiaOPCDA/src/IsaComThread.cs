/*
 * Provides the shared base for a worker thread that talks to a controller target over the IXL
 * protocol on behalf of an OPC DA server. Derived classes supply the transport and the state
 * machine: the network client, the frame header and footer sizes, how bytes are written and how an
 * answer header is read. This base builds the client, the connection provider and the stream on
 * first use, and tears all three down together in CloseConnection. InitValue must run before
 * StartWorking, because it stores the request list and creates the thread whose entry point is the
 * overridable Run. Dialogs are opened and closed by paired request/answer exchanges that record
 * their outcome in errNo, lastIxlRcError or retCheck, and etcpStatus. Other helpers check download
 * compatibility from an INI-style file and binary file fields, append system events to a daily
 * text file, and turn cached values into OPC answers.
 */
using System;
using System.Net.Sockets;
using Softing.OPCToolbox;
using System.Threading;
using ZalveLia.Opc.Api;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using log4net;
using SELDALOR.PipeClient;

namespace ZalveLia.OPC.DA
{
  /// <summary>
  /// Abstract base for a communication thread. The abstract members below decide how bytes reach
  /// the target. The protected helpers here share error fields that callers read after each
  /// exchange through ErrNo, EtcpStatus and LastIxlRcError.
  /// </summary>
  internal abstract class IsaComThread : IIsaOpcThread
  {
    /// <summary>
    /// Command codes of the dialog exchange. A start request is sent with 7 and answered with 135
    /// on success or 199 on error; the stop pair below uses 8, 136 and 200. The send methods
    /// compare the received header's command code against these values.
    /// </summary>
    protected const byte  INL_ISXL_STARTDIALOG_QUE      = 7;
    protected const byte  NORMAL_STARTDIALOG_ANS        = 135;
    protected const byte  STARTDIALOG_ERROR_ANS         = 199;
    protected const byte  INL_ISXL_STOPDIALOG_QUE       = 8;
    protected const byte  NORMAL_STOPDIALOG_ANS         = 136;
    protected const byte  STOPDIALOG_ERROR_ANS          = 200;
    /// <summary>
    /// Default maximum message sizes per direction. InitValue resets the working limits
    /// serverToClientMaxSize and clientToServerMaxSize to zero, not to these values.
    /// </summary>
    protected const uint  DEFAULT_CLIENT_TO_SERVER_SIZE = 512;
    protected const uint  DEFAULT_SERVER_TO_CLIENT_SIZE = 1024;

    
    /// <summary>
    /// Socket timeouts, both in milliseconds: 4 s to receive and 10 s to transmit.
    /// </summary>
    protected const int   CONNECTION_RECEIVE_TIMEOUT    = 4000; //millisecond
    protected const int   CONNECTION_TRANSMIT_TIMEOUT   = 10000; //millisecond

    /// <summary>
    /// RDCC levels used as minimum thresholds in CheckDownloadCapability. ISA_RDCC_64BITS applies
    /// to LREAL and LINT variables, ISA_RDCC_NEW_DATA_TYPES to new data types, and
    /// ISA_RDCC_SFC_CHILD_GSTART to extended GSTART/GRST. A resource RDCC below the relevant
    /// threshold rejects the download.
    /// </summary>
    protected const uint  ISA_RDCC_ON_LINE_CHANGE           = 0x00000005;
    protected const uint  ISA_RDCC_NEW_IXL_MESSAGES         = 0x00000007;
    protected const uint  ISA_RDCC_64BITS                   = 0x00000008;
    protected const uint  ISA_RDCC_NEW_DATA_TYPES           = 0x0000000A;
    protected const uint  ISA_RDCC_SFC_CHILD_GSTART         = 0x0000000B;
    protected const int   MIN_CLIENT_RATE                   = 100; //ms

    /// <summary>
    /// Worker thread created by InitValue with Run as its entry point. StartWorking, KillThread and
    /// IsIsaThreadStarted all dereference it, so InitValue must have run before any of them is
    /// called.
    /// </summary>
    protected Thread                            myComThread;

    /// <summary>
    /// Return check filled by the CIP dialog methods, which write here instead of lastIxlRcError.
    /// </summary>
    protected IsaReturnedCheck                  retCheck;

    /// <summary>
    /// Default addresses exposed through PrimaryIP and SecondaryIP. InitValue leaves these
    /// unchanged; it overwrites hostName from the resource's first IP address instead.
    /// </summary>
    protected string                            primaryIP = "127.0.0.1";
    protected string                            secondaryIP = "127.0.0.2";
    protected string                            resName;
    protected string                            configName;
    protected ManualResetEvent                  ConnectPhysicalEvent = null;
    protected string                            targetPassword;
    protected string                            password = string.Empty;
    /// <summary>
    /// Backing field returned by the public Password property.
    /// </summary>
    private string                              _password = string.Empty;
    protected string                            identificationName;
    /// <summary>
    /// Password from the configuration, stored by InitValue and exposed as ConfigPassword. It is
    /// kept apart from targetPassword, which InitValue clears to an empty string.
    /// </summary>
    protected string                            targetPasswordFromMDB;
    protected bool                              targetIsPasswordProtected;
    protected bool                              targetAccessGranted;

    /// <summary>
    /// Target host. It starts as the loopback address and is replaced in InitValue by the first
    /// entry of the resource's IpAddresses, but only when that list is not empty.
    /// </summary>
    protected string                            hostName = "127.0.0.1";
    /// <summary>
    /// Port and timeout multiplier defaults; InitValue overwrites both from the user parameters.
    /// </summary>
    protected int                               tcpPortNumber = 1131;
    protected int                               ixlTimeoutMultiFactor = 3;

    /// <summary>
    /// Queue of OPC requests handed in by InitValue. StartWorking sets ThreadStarted on it before
    /// launching the thread.
    /// </summary>
    protected IsaComList                        opcRequestVarList;

    /// <summary>
    /// Message size limits, both reset to zero by InitValue. Only the client-to-server limit can be
    /// set from outside, through ClientToServerMaxSize.
    /// </summary>
    protected uint                              serverToClientMaxSize;
    protected uint                              clientToServerMaxSize;
    /// <summary>
    /// Outcome of the most recent exchange. errNo holds the error number taken from an error answer
    /// and is zero otherwise; etcpStatus classifies the failure. Each dialog method resets these
    /// fields before sending.
    /// </summary>
    protected uint                              errNo = 0;

    protected EtcpError                         etcpStatus;
    protected RsiError                          rsiStatus;
    /// <summary>
    /// Stream created on first access by MyNetStream and closed and cleared by CloseConnection.
    /// </summary>
    private NetworkStream                       _myNetStream = null;

    protected ushort                            linkIndexCurrent;
    protected ushort                            linkIndexToUse;
    protected int                               linkTryCount;
    protected int                               connectTryCount;
    protected bool                              usingSecondaryIP;
    protected bool                              isSecondaryIP;

    /// <summary>
    /// Resources handled by this thread. AddResource keeps the list free of entries that compare
    /// equal.
    /// </summary>
    protected List<ResourceDescriptor>          resList = new List<ResourceDescriptor>();
    /// <summary>
    /// Time references set in InitValue. TIME_T_REF is the Unix epoch; GiveAnAnswerToOpcServer
    /// converts DATE values counted in seconds from it. TIME_T_MAX is the epoch plus int.MaxValue
    /// seconds, the last instant a signed 32-bit seconds count can reach.
    /// </summary>
    protected DateTime                          TIME_T_REF;
    protected DateTime                          TIME_T_MAX;

    // Added for event
    protected IsaCommunicationState currentCommState;
    /// <summary>
    /// currentCommState is the value the public CommunicationState property returns.
    /// </summary>
    protected IsaCommunicationState lastCommState;
    public    bool                  TargetRunning = false;

    // Added for oscillating connection
    protected int   connectMaxRetries;
    /// <summary>
    /// Reconnection settings copied from the user parameters in InitValue; each can also be changed
    /// through its matching public property.
    /// </summary>
    protected int   connectRetryTimeInterval;
    protected int   connectNoResponseTimeOut;

    // Added for restriced access management
    protected bool  isRestAccessOwnedAuto = false;
    /// <summary>
    /// Restricted-access ownership flags; the constructor clears both.
    /// </summary>
    protected bool  isRestAccessOwnedManual = false;

    // Added for Persistent Events
    protected IsaReturnedCheck                  lastIxlRcError = IsaReturnedCheck.ISA_RC_SUCCESSFUL;

    /// <summary>
    /// Transport objects created on first use; see IxlClient and ConnectionProvider, and
    /// CloseConnection for teardown.
    /// </summary>
    private IClient                             _ixlClient = null;
    private IConnectionProvider                 _ixlConnectionProvider = null;

    /// <summary>
    /// Notification identifier written into both the sent header and the expected answer header of
    /// every dialog request.
    /// </summary>
    private ushort                              _notificationId = 0;

    /// <summary>
    /// Win32 reader for INI-style files. It copies the value of key in section into retVal, up to
    /// size characters, or def when the key is absent, and returns the number of characters copied.
    /// CheckDownloadCapability treats a result above zero as meaning the key is present.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
    static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

    #region Abstract Methods

    /// <summary>
    /// Hooks that each transport supplies: the state machine and connection steps, the network
    /// client, the frame header and footer sizes, and how raw bytes are written and an answer
    /// header is read. The TCP dialog methods call Write and ReadHeaderFromNet, so the framing on
    /// the wire is decided by the derived class.
    /// </summary>
    protected abstract void         UpdateCommunicationStateMachine();
    protected abstract bool         IsStateMachineEventPending();
    protected abstract bool         ConnectToCommunicationChannel();
    protected abstract bool         ConnectToLogicalModule();
    protected abstract bool         IsTargetPasswordProtected();
    protected abstract void         GetTargetInformation();
    protected abstract uint         GetNetworkHeaderSize();
    protected abstract uint         GetNetworkFooterSize();
    protected abstract uint         GetNetworkServerToClientMinSize();
    protected abstract IClient      GetNetworkClient();
    protected abstract void         Write(IConnectionProvider connection, byte[] buffer, int offset, int size);
    protected abstract void         ReadHeaderFromNet(IConnectionProvider connection, BinaryReader br, IHeaderSerialization theRxHeader);
    #endregion

    #region Public Properties

    public string   PrimaryIP           { get{return primaryIP;}}
    public string   SecondaryIP           { get{return secondaryIP;}}
    public string   Password            {get {return _password;}}
    /// <summary>
    /// Identifier stamped on outgoing and expected headers. Its setter is protected, so only this
    /// class and derived classes can change it between requests.
    /// </summary>
    protected ushort notificationID      {get {return _notificationId; } set {_notificationId = value;}}
    public virtual uint ServerToClientMaxSize   {get {return serverToClientMaxSize;}}
    public virtual uint ClientToServerMaxSize   
    {
      get {return clientToServerMaxSize;}
      set {clientToServerMaxSize = value;}
    }
    public IsaCommunicationState CommunicationState {get{return this.currentCommState;}}
    public string   ResName             { get { return resName; } }
    public string   ConfigName          { get { return configName; } }

    public int      TcpPortNumber
    {
      get {return tcpPortNumber;}
      set {tcpPortNumber = value;}
    }

    public int      IxlTimeoutMultiFactor
    {
      get {return ixlTimeoutMultiFactor;}
      set {ixlTimeoutMultiFactor = value;}
    }

    public int      ConnectRetryTimeInterval
    {
      get {return connectRetryTimeInterval;}
      set {connectRetryTimeInterval = value;}
    }

    public int      ConnectNoResponseTimeOut
    {
      get {return connectNoResponseTimeOut;}
      set {connectNoResponseTimeOut = value;}
    }

    public int      ConnectMaxRetries
    {
      get {return connectMaxRetries;}
      set {connectMaxRetries = value;}
    }

    /// <summary>
    /// Ping retry count; InitValue copies it from the user parameters.
    /// </summary>
    public int      PingRetries { get; set;}

    public uint     ErrNo       {get {return errNo;}}
    public EtcpError EtcpStatus {get {return etcpStatus;}}

    public string   ConfigPassword {get {return targetPasswordFromMDB;}}

    public IsaReturnedCheck LastIxlRcError  {get {return lastIxlRcError;}}

    public List<ResourceDescriptor> ResList {get {return resList;}}

    /// <summary>
    /// Creates the client through GetNetworkClient on first access. The same instance is returned
    /// from then on, until CloseConnection clears it.
    /// </summary>
    protected IClient IxlClient 
    {
      get
      {
        if(this._ixlClient == null)
        {
          this._ixlClient = this.GetNetworkClient();
        }

        return this._ixlClient;
      }
    }

    /// <summary>
    /// The provider is rebuilt when none exists or when its Connection has been cleared. A provider
    /// whose client was dropped is therefore replaced rather than reused. Derived classes may
    /// override this property.
    /// </summary>
    protected virtual IConnectionProvider ConnectionProvider 
    {
      get
      {
        if((this._ixlConnectionProvider == null) || (this._ixlConnectionProvider.Connection == null))
        {
          this._ixlConnectionProvider = this.GetConnectionProvider();
        }

        return this._ixlConnectionProvider;
      }
    }

    /// <summary>
    /// Created on first access through the overridable GetNetworkStream and cached until
    /// CloseConnection.
    /// </summary>
    protected NetworkStream MyNetStream 
    {
      get
      {
        if(this._myNetStream == null)
        {
          this._myNetStream = this.GetNetworkStream();
        }

        return this._myNetStream;
      }
    }
    #endregion

    /// <summary>
    /// Both restricted-access flags start cleared. Everything else the thread needs is set up
    /// later, in InitValue.
    /// </summary>
    protected IsaComThread()
    {
      isRestAccessOwnedAuto = false;
      isRestAccessOwnedManual = false;
    }

    /// <summary>
    /// Thread entry point. The base version does nothing, so a derived class must override it for
    /// the thread started by StartWorking to do any work.
    /// </summary>
    public virtual void Run()
    {

    }

#region Thread Management Methods
    /// <summary>
    /// Requires InitValue first, which creates both opcRequestVarList and myComThread. The request
    /// list is marked as having a running thread, then the thread starts. Thread.Start throws if
    /// the thread has already been started once.
    /// </summary>
    public void StartWorking()
    {
      opcRequestVarList.ThreadStarted = true;
      myComThread.Start();
    }

    /// <summary>
    /// Aborts the worker with the state object "Kill", then blocks until the thread has finished.
    /// </summary>
    public void KillThread()
    {
      myComThread.Abort("Kill");
      myComThread.Join();
    }

    /// <summary>
    /// True while the worker thread is running. It is false both before StartWorking and after the
    /// thread ends.
    /// </summary>
    public bool IsIsaThreadStarted()
    {
      return myComThread.IsAlive;
    }
#endregion

    /// <summary>
    /// Adds the resource only if the list holds no equal entry. Repeated calls with the same
    /// descriptor therefore leave a single copy.
    /// </summary>
    public void AddResource(ResourceDescriptor theResourceDescriptor)
    {
      if (!resList.Contains(theResourceDescriptor))
      {
        resList.Add(theResourceDescriptor);
      }
    }

    /// <summary>
    /// The default provider wraps the cached IxlClient. Reading that property calls
    /// GetNetworkClient if no client exists yet.
    /// </summary>
    protected virtual IConnectionProvider GetConnectionProvider()
    {
      IConnectionProvider provider = new IxlConnectionProvider() {Connection = this.IxlClient};

      return provider;
    }
      #region Protected Methods

      /// <summary>
      /// Prepares the thread for one resource. It stores the request list, copies the names and the
      /// first IP address, resets the password and error state, copies the connection settings from
      /// userParams, and creates the worker thread on Run. It must be called before StartWorking.
      /// An empty IpAddresses list leaves hostName at its previous value.
      /// </summary>
      protected void InitValue(ResourceDescriptor theResInfo, ParamContainer userParams, IsaComList inputListOfRequest, string configPassword)
      {
        opcRequestVarList = inputListOfRequest;
        // The size limits start at zero here; this method does not negotiate them.
        serverToClientMaxSize = 0;
        clientToServerMaxSize = 0;

        resName = theResInfo.ResName;
        configName = theResInfo.ConfigName;
        if (theResInfo.IpAddresses.Count > 0)
        {
          hostName = theResInfo.IpAddresses[0];
        }
        // The configured password is kept separately. The working target password starts empty,
        // and access starts as not granted.
        targetPasswordFromMDB = configPassword;
        targetPassword = "";
        targetIsPasswordProtected = false;
        targetAccessGranted = false;
        // Connection settings from userParams overwrite the defaults set by the field
        // initializers.
        tcpPortNumber = userParams.TargetTcpPort;
        ixlTimeoutMultiFactor = userParams.IxlTimeoutMultiFactor;
        connectRetryTimeInterval = userParams.ConnectRetryTimeInterval;
        connectNoResponseTimeOut = userParams.ConnectNoResponseTimeOut;
        connectMaxRetries = userParams.ConnectMaxRetries;
        PingRetries = userParams.PingRetries;

        errNo = 0;
        lastIxlRcError = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
        etcpStatus = EtcpError.Etcp_Err_OK;

        // Example: TIME_T_MAX is 2147483647 seconds after the epoch, roughly 68 years later.
        TIME_T_REF = new DateTime(1970, 1, 1);
        TIME_T_MAX = TIME_T_REF.AddSeconds((double)(int.MaxValue));

        // Instatiate the dedicated thread 			   
        this.myComThread = new Thread(new ThreadStart(Run));
      }

      /// <summary>
      /// Overridable step that opens a dialog with resource resNum. The base version just sends the
      /// standard start request.
      /// </summary>
      protected virtual bool StartDialog(IConnectionProvider connection, BinaryReader br, ushort resNum, uint DlgVer)
      {
        return this.SendStartDialogRequest(connection, br, resNum, DlgVer);
      }

      /// <summary>
      /// Sends a start-dialog request and reads the answer on the same connection. It returns true
      /// only when the answer code is the normal one, ErrNo is zero and the return check is
      /// successful. Failures leave their details in errNo, lastIxlRcError and etcpStatus.
      /// Exceptions inside the try block are logged and turned into false.
      /// </summary>
      protected bool SendStartDialogRequest(IConnectionProvider connection, BinaryReader br, ushort resNum, uint DlgVer)
      {
        EtcpCommonHeader header = null;
        EtcpCommonHeader rxHeader = null;
        EtcpGenericAnswerBody rxBody = null;
        EtcpStartDialogBody body = null;
        BinaryWriter buffw = null;
        MemoryStream ms = null;

        var isSuccess = true;



        // The connection's Connection must be a TcpClient. This line runs before the try block, so
        // a failed cast or GetStream exception reaches the caller directly.
        NetworkStream theNetStream = ((TcpClient)connection.Connection).GetStream();

        // A missing reader is reported as a bad parameter, and no bytes are sent.
        if ((theNetStream == null) || (br == null))
        {
          errNo = 0;
          lastIxlRcError = IsaReturnedCheck.ISA_RC_BADPARAM;
          etcpStatus = EtcpError.Etcp_Err_BadParameter;
          return false;   
        }


        // Clears the shared error fields, so a failure from an earlier exchange is not reported
        // for this one.
        errNo = 0;
        lastIxlRcError = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
        etcpStatus = EtcpError.Etcp_Err_OK;

        try
        {
          ms = new MemoryStream();
          buffw = new BinaryWriter(ms);

          // The request is serialized header first, then body, into a memory buffer so it goes out
          // in a single Write. The expected answer header uses the same notification identifier.
          header = new EtcpCommonHeader(INL_ISXL_STARTDIALOG_QUE, 18, this.notificationID);
          rxHeader = new EtcpCommonHeader(0, 0, this.notificationID);
          rxBody = new EtcpGenericAnswerBody();
          // The body carries the resource number, the constant 1 and the dialog version exactly as
          // given.
          body = new EtcpStartDialogBody(resNum, 1, DlgVer);
          header.BuildHeaderForNet(buffw);
          body.BuildBodyForNet(buffw);

          // Sends the whole buffer; ms.Length is the combined serialized size of header and body.
          this.Write(connection, ms.ToArray(), 0, (int)ms.Length);

          // The derived class reads the answer header from br. Its command code decides how the
          // body is parsed.
          this.ReadHeaderFromNet(connection, br, rxHeader);
          // Error answer: its body supplies the target's error number and return check, which are
          // copied unchanged into the shared fields.
          if (rxHeader.CommandCode == STARTDIALOG_ERROR_ANS)
          {
            EtcpGenericAnswerBody errBody = new EtcpGenericAnswerBody();
            errBody.ReadBodyFromNet(br);
            errNo = errBody.ErrNo;
            lastIxlRcError = errBody.Rc_Trc;
            etcpStatus = EtcpError.Etcp_Err_RxGenericError;
            isSuccess = false;
          }
          else
          {
            // An unexpected code is recorded, but the generic body is still read, so the answer is
            // consumed from the reader.
            if (rxHeader.CommandCode != NORMAL_STARTDIALOG_ANS)
            {
              etcpStatus = EtcpError.Etcp_Err_RxBadIxlAnswerCode;
              isSuccess = false;
            }
            // The checks run one after another and each overwrites etcpStatus, so the last failing
            // check wins. Example: code 135 with ErrNo 5 and a failing return check ends as
            // Etcp_Err_RxBadRetCheck, not Etcp_Err_RxGenericError.
            rxBody.ReadBodyFromNet(br);
            if (rxBody.ErrNo != 0)
            {
              etcpStatus = EtcpError.Etcp_Err_RxGenericError;
              isSuccess = false;
            }
            if (rxBody.Rc_Trc != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
            {
              etcpStatus = EtcpError.Etcp_Err_RxBadRetCheck;
              isSuccess = false;
            }
          }

          return isSuccess;
        }
        catch (System.IO.IOException ex)
        {
          // I/O exceptions are logged as a timeout and give false, without a crash dump.
          Form1.OPCLog.Error("SendStartDialogRequest: Res:" + resNum + " Timeout ", ex);
          return false;
        }
        catch (System.Exception ex)
        {
          // Any other exception is logged and also triggers a mini dump before false is returned.
          Form1.OPCLog.Error("SendStartDialogRequest: Res:" + resNum + " Exception ", ex);
          OpcCrashDump.CreateMiniDump(this.ToString());
          return false;
        }
        finally
        {
          // The serialization buffers are closed whatever the outcome. The connection itself stays
          // open for the caller.
          if (ms != null)
          {
            ms.Close();
          }
          if (buffw != null)
          {
            buffw.Close();
          }
        }
      }

      /// <summary>
      /// Overridable step that closes the dialog. The base version sends the standard stop request.
      /// </summary>
      protected virtual bool StopDialog(IConnectionProvider connection, BinaryReader br)
      {
        return this.SendStopDialogRequest(connection, br);
      }

      /// <summary>
      /// Mirror of SendStartDialogRequest for closing a dialog. It sends a stop request, then
      /// validates the answer the same way. A timeout is logged at Info level rather than Error,
      /// and any other exception triggers a mini dump.
      /// </summary>
      protected bool SendStopDialogRequest(IConnectionProvider connection, BinaryReader br)
      {
        EtcpCommonHeader header = null;
        EtcpCommonHeader rxHeader = null;
        EtcpGenericAnswerBody body = null;
        EtcpGenericAnswerBody rxBody = null;
        BinaryWriter buffw = null;
        MemoryStream ms = null;

        var isSuccess = true;

        var client = (TcpClient)connection.Connection; 
        NetworkStream theNetStream = client.GetStream();

        if ((theNetStream == null) || (br == null))
        {
          errNo = 0;
          lastIxlRcError = IsaReturnedCheck.ISA_RC_BADPARAM;
          etcpStatus = EtcpError.Etcp_Err_BadParameter;
          return false;   
        }
        

        errNo = 0;
        lastIxlRcError = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
        etcpStatus = EtcpError.Etcp_Err_OK;

        try
        {
          ms = new MemoryStream();
          buffw = new BinaryWriter(ms);

          // The stop request body is a generic answer body with IntegrityFlag set to 0xAA,
          // serialized after the header.
          header = new EtcpCommonHeader(INL_ISXL_STOPDIALOG_QUE, 14, this.notificationID);
          rxHeader = new EtcpCommonHeader(0, 0, this.notificationID);
          body = new EtcpGenericAnswerBody();
          body.IntegrityFlag = 0xAA;
          rxBody = new EtcpGenericAnswerBody();
          header.BuildHeaderForNet(buffw);
          body.BuildBodyForNet(buffw);

          this.Write(connection, ms.ToArray(), 0, (int)ms.Length);

          ReadHeaderFromNet(connection, br, rxHeader);
          // Error answer code: the error number and return check come from the answer body.
          if (rxHeader.CommandCode == STOPDIALOG_ERROR_ANS)
          {
            EtcpGenericAnswerBody errBody = new EtcpGenericAnswerBody();
            errBody.ReadBodyFromNet(br);
            errNo = errBody.ErrNo;
            lastIxlRcError = errBody.Rc_Trc;
            etcpStatus = EtcpError.Etcp_Err_RxGenericError;
            isSuccess = false;            
          }
          else
          {
            // An unexpected code is recorded, but the body is still read and checked. As in the
            // start variant, the last failing check sets etcpStatus.
            if (rxHeader.CommandCode != NORMAL_STOPDIALOG_ANS)
            {
              etcpStatus = EtcpError.Etcp_Err_RxBadIxlAnswerCode;
              isSuccess = false;            
            }
            rxBody.ReadBodyFromNet(br);
            if (rxBody.ErrNo != 0)
            {
              etcpStatus = EtcpError.Etcp_Err_RxGenericError;
              isSuccess = false;            
            }
            if (rxBody.Rc_Trc != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
            {
              etcpStatus = EtcpError.Etcp_Err_RxBadRetCheck;
              isSuccess = false;            
            }
          }

          return isSuccess;
        }
        catch (System.IO.IOException) 
        {
          Form1.OPCLog.Info("SendStopDialogRequest: " + ResName + " Timeout ");
          return false;
        }
        catch (System.Exception ex) 
        {
          Form1.OPCLog.Error("SendStopDialogRequest: " + ResName + " Exception ", ex);
          OpcCrashDump.CreateMiniDump(this.ToString());
          return false;
        }
        finally
        {
          if (ms != null)
          {
            ms.Close();
            ms = null;
          }
          if (buffw != null)
          {
            buffw.Close();
            buffw = null;
          }
        }
      }

      /// <summary>
      /// Splits a string of the form key=old,key=new. Example: "P=abc,Q=xyz" gives old "abc", the
      /// text between the first '=' and the first ','. The remainder "abc,Q=xyz" still contains
      /// '=', so new is "xyz" and the result is true. Without a second '=', new is empty and false
      /// is returned. The input needs a ',' after the first '='; otherwise the Substring length is
      /// negative and the call throws.
      /// </summary>
      protected bool GetOldAndNewPassword(string theOldAndNewPassword, out string theOld, out string theNew)
      {
        bool isXcutable = true;
        theOld = theOldAndNewPassword.Substring(theOldAndNewPassword.IndexOf("=") + 1, theOldAndNewPassword.IndexOf(",") - (theOldAndNewPassword.IndexOf("=") + 1));
        // Embedded NUL characters are stripped from both parts.
        theOld = theOld.Replace("\0", "");

        theOldAndNewPassword = theOldAndNewPassword.Substring(theOldAndNewPassword.IndexOf("=") + 1);
        if (theOldAndNewPassword.Contains("="))
        {
          theNew = theOldAndNewPassword.Substring(theOldAndNewPassword.IndexOf("=") + 1);
          theNew = theNew.Replace("\0", "");
        }
        else
        {
          isXcutable = false;
          theNew = "";
        }
        return isXcutable;
      }

      /// <summary>
      /// Decides whether the project in the folder named by the request can be downloaded to a
      /// resource with the given RDCC and capability bits. It reads
      /// &lt;folder&gt;\&lt;resName&gt;_Dwl.txt as an INI file. Each flag set to "1" demands a
      /// minimum RDCC or a capability bit, and the first unmet demand is logged and returns false.
      /// A missing file also returns false.
      /// </summary>
      protected bool CheckDownloadCapability(IsaRequest theRequest, string theResName, uint resRdcc, uint resCapabilities)
      {
        // The request value must hold a string. NUL characters are removed before the file path is
        // built.
        string isaProjectFolder = (string)((ValueData)theRequest.Value).Data;
        if (isaProjectFolder.Contains("\0"))
        {
          isaProjectFolder = isaProjectFolder.Replace("\0", "");
        }

        string isaWorkFolderPath = isaProjectFolder + "\\" + theResName + "_Dwl.txt";

        FileInfo uiWorkFolder = new FileInfo(isaWorkFolderPath);
        if (uiWorkFolder.Exists == false)
        {
          Form1.OPCLog.Error("CheckDownloadCapability : File not found : " + isaWorkFolderPath);
          return false;
        }

        // One 255-character buffer is reused by every lookup below. Example for the LREAL check:
        // VarWithLREALType=1 with resRdcc 7 fails, because 7 is below ISA_RDCC_64BITS (8). With
        // RDCC 8, the large-float capability bit is still required.
        StringBuilder theParamValue = new StringBuilder(255);
        // Try this only if file exists!
        if ((GetPrivateProfileString("VARIABLE", "VarWithLREALType", "", theParamValue, 255, isaWorkFolderPath) > 0) && (string.Equals(theParamValue.ToString(), "1") == true))
        {
          // Look for resource type attribute
          if (resRdcc < ISA_RDCC_64BITS)
          {   
            Form1.OPCLog.Error("CheckDownloadCapability : Target cannot handle LREAL type");
            return false;
          }
          if ((resCapabilities & (uint)IsaResourceCapability.IsaResCapabilityLargeFloat) == 0)
          {   
            Form1.OPCLog.Error("CheckDownloadCapability : Target cannot handle LREAL type");
            return false;
          }
        }
        // LINT variables need an RDCC of at least ISA_RDCC_64BITS and the LINT/ULINT capability
        // bit.
        if ((GetPrivateProfileString("VARIABLE", "VarWithLINTType", "", theParamValue, 255, isaWorkFolderPath) > 0) && (string.Equals(theParamValue.ToString(), "1") == true))
        {
          // Look for resource type attribute
          if (resRdcc < ISA_RDCC_64BITS)
          {   
            Form1.OPCLog.Error("CheckDownloadCapability : Target cannot handle LINT type");
            return false;
          }
          if ((resCapabilities & (uint)IsaResourceCapability.IsaResCapabilityLintUlint) == 0)
          {   
            Form1.OPCLog.Error("CheckDownloadCapability : Target cannot handle LINT type");
            return false;
          }
        }
        // New data types need an RDCC of at least ISA_RDCC_NEW_DATA_TYPES; no capability bit is
        // checked for them.
        if ((GetPrivateProfileString("VARIABLE", "VarWithNewDataType", "", theParamValue, 255, isaWorkFolderPath) > 0) && (string.Equals(theParamValue.ToString(), "1") == true))
        {
          // Look for resource type attribute
          if (resRdcc < ISA_RDCC_NEW_DATA_TYPES)
          {
            Form1.OPCLog.Error("CheckDownloadCapability : Target cannot handle NEW DATA types");
            return false;
          }
        }
        // The extended GSTART/GRST flag, in the FUNCTION section, needs an RDCC of at least
        // ISA_RDCC_SFC_CHILD_GSTART.
        if ((GetPrivateProfileString("FUNCTION", "UseExtGstartGrst", "", theParamValue, 255, isaWorkFolderPath) > 0) && (string.Equals(theParamValue.ToString(), "1") == true))
        {
          // Look for resource type attribute
          if (resRdcc < ISA_RDCC_SFC_CHILD_GSTART)
          {
            Form1.OPCLog.Error("CheckDownloadCapability : Target cannot handle EXTENDED GSTART-GRST");
            return false;
          }
        }
        // The enhanced flag must match in both directions. A project marked "1" needs the
        // enhanced-project capability, and any other value that is present rejects a target that
        // has it. When the key is absent, this check is skipped.
        if ((GetPrivateProfileString("TARGET", "IsEnhancedTarget", "", theParamValue, 255, isaWorkFolderPath) > 0))
        {
          if (string.Equals(theParamValue.ToString(), "1") == true)
          {
            if ((resCapabilities & (uint) IsaResourceCapability.IsaResCapabilityEnhancedProject) == 0)
            {
              Form1.OPCLog.Error("CheckDownloadCapability : Project is ENHANCED but target is not");
              return false;
            }
          }
          else
          {
            if ((resCapabilities & (uint) IsaResourceCapability.IsaResCapabilityEnhancedProject) != 0)
            {
              Form1.OPCLog.Error("CheckDownloadCapability : Target is ENHANCED but project is not");
              return false;
            }
          }
        }      
        // Every declared requirement is met, or the file declared none.
        return true;
      }

      /// <summary>
      /// Builds a lookup key from the resource number and the variable address. Example: resource 3
      /// with address 4096 gives "3,4096".
      /// </summary>
      protected string GetDualKey(ushort theResNumber, uint theVarVA)
      {
        string theDualKey;
        theDualKey = theResNumber.ToString() + "," + theVarVA.ToString();
        return theDualKey;
      }

      /// <summary>
      /// Reads the 32-bit RDCC stored at byte offset 16 of a binary file. Example on a
      /// little-endian host: bytes 0A 00 00 00 give 10 for a little-endian target. For a big-endian
      /// target, bytes 00 00 00 0A are reversed first and also give 10. If the seek or the read
      /// falls short, 0 is returned.
      /// </summary>
      protected uint GetRdccFromBinaryFile(string theFilePath, bool isTargetBigEndian)
      {
        uint theResRdcc = 0;

        FileInfo theBincodeInfo = new FileInfo(theFilePath);
        // OpenRead throws if the file is missing or cannot be opened, and that exception reaches
        // the caller.
        FileStream theBincodeStream = theBincodeInfo.OpenRead();

        // A four-byte buffer sized from a uint; the read overwrites its initial contents.
        byte[] theByteArray = BitConverter.GetBytes(theResRdcc);

        if ((theBincodeStream.Seek(16, SeekOrigin.Begin) == 16) && (theBincodeStream.Read(theByteArray, 0, theByteArray.Length) == theByteArray.Length))
        {
          // The bytes are used as read only when both host and target are little-endian; every
          // other combination reverses the four bytes.
          if ((BitConverter.IsLittleEndian == true) && (isTargetBigEndian == false))
          {
            theResRdcc = (uint)BitConverter.ToInt32(theByteArray, 0);
          }
          else
          {
            // invert bytes to get the correct value...
            byte[] theConvertByteArray = new byte[theByteArray.Length];

            theConvertByteArray[0] = theByteArray[3];
            theConvertByteArray[1] = theByteArray[2];
            theConvertByteArray[2] = theByteArray[1];
            theConvertByteArray[3] = theByteArray[0];
            theResRdcc = (uint)BitConverter.ToInt32(theConvertByteArray, 0);
          }
        }
        theBincodeStream.Close();

        return theResRdcc;
      }

      /// <summary>
      /// Reads the file the same way as GetRdccFromBinaryFile, but takes the 32-bit module CRC from
      /// byte offset 24. A file too short for the read gives 0.
      /// </summary>
      protected uint GetModuleCrcFromBinaryFile(string theFilePath, bool isTargetBigEndian)
      {
        uint theModuleCrc = 0;

        FileInfo theBincodeInfo = new FileInfo(theFilePath);
        FileStream theBincodeStream = theBincodeInfo.OpenRead();

        byte[] theByteArray = BitConverter.GetBytes(theModuleCrc);

        if ((theBincodeStream.Seek(24, SeekOrigin.Begin) == 24) && (theBincodeStream.Read(theByteArray, 0, theByteArray.Length) == theByteArray.Length))
        {
          if ((BitConverter.IsLittleEndian == true) && (isTargetBigEndian == false))
          {
            theModuleCrc = (uint)BitConverter.ToInt32(theByteArray, 0);
          }
          else
          {
            // invert bytes to get the correct value...
            byte[] theConvertByteArray = new byte[theByteArray.Length];

            theConvertByteArray[0] = theByteArray[3];
            theConvertByteArray[1] = theByteArray[2];
            theConvertByteArray[2] = theByteArray[1];
            theConvertByteArray[3] = theByteArray[0];
            theModuleCrc = (uint)BitConverter.ToInt32(theConvertByteArray, 0);
          }
        }
        theBincodeStream.Close();
        return theModuleCrc;
      }

      /// <summary>
      /// Appends one formatted line per event to a daily file, Events_ followed by the UTC date as
      /// yyyyMMdd, in the project folder held by the request. A new file first receives the column
      /// header from WriteEventHeader. Resource numbers are mapped to names so task IDs can be
      /// shown by name. An empty event list returns at once without touching the file, and
      /// exceptions are logged with a crash dump.
      /// </summary>
      protected bool FormatSystemEvents(IsaRequest theRequest, Str_event[] theEventList, EventDescriptorFile theEventDescriptor, List<ResourceDescriptor> resInProject)
      {
        if (theEventList.Length == 0)
          return true;

        System.IO.FileStream theFileStream = null;
      
        try
        {
          System.IO.StreamWriter  theStreamWriter;
          string        theString;
          Hashtable     resource_bank = new Hashtable();

          // Name lookup keyed by resource number. Hashtable.Add throws on a duplicate number, and
          // that exception is handled by the catch below.
          foreach (ResourceDescriptor aRes in resInProject)
            resource_bank.Add(aRes.ResNumber, aRes.ResName);

          // The file name uses the current UTC date; the timestamps on each line come from the
          // events themselves.
          DateTime uiNow = DateTime.UtcNow;
          {
            // The project folder path is the request value with NUL characters removed.
            string isaProjectFolder = (string)((ValueData)theRequest.Value).Data;
            if (isaProjectFolder.Contains("\0"))
            {
              isaProjectFolder = isaProjectFolder.Replace("\0", "");
            }

            string isaWorkFolderPath = isaProjectFolder;

            isaWorkFolderPath += "\\Events_";
            {
              isaWorkFolderPath += uiNow.Year.ToString();
              isaWorkFolderPath += uiNow.Month.ToString("D2");
              isaWorkFolderPath += uiNow.Day.ToString("D2");
            }
            isaWorkFolderPath += ".txt";

            FileInfo uiWorkFolder = new FileInfo(isaWorkFolderPath);

            // A new file is created, given its header, then closed, so it can be reopened below
            // for appending.
            if (uiWorkFolder.Exists == false)
            {
              theStreamWriter = uiWorkFolder.CreateText();

              this.WriteEventHeader(theStreamWriter, theEventDescriptor);
              theStreamWriter.Close();
            }

            // OpenWrite does not truncate the file, so seeking to the end appends after the
            // existing lines.
            theFileStream = uiWorkFolder.OpenWrite();
            theFileStream.Seek(0, SeekOrigin.End);

            byte[] theByteArray;
            string theTaskId;
          
            // Each line holds date, time, level, module, submodule, description, a 10-digit
            // argument, the task ID and the event number in hex. Fields are separated by " - " and
            // padded to the descriptor's column widths.
            foreach (Str_event theIsaEvent in theEventList)
            {
              theString = (theIsaEvent.eventYear).ToString();
              theString += "/";
              theString += (theIsaEvent.eventMonth).ToString("D2");
              theString += "/"; 
              theString += (theIsaEvent.eventDay).ToString("D2");
              theString += " - "; 
              theString += (theIsaEvent.eventHour).ToString("D2");
              theString += ":"; 
              theString += (theIsaEvent.eventMinute).ToString("D2");
              theString += ":"; 
              theString += (theIsaEvent.eventSecond).ToString("D2");
              theString += " - "; 
              // Level, module and submodule texts are looked up in the event descriptor by event
              // number.
              theString += theEventDescriptor.GetLevel(theIsaEvent.eventNumber).PadRight(theEventDescriptor.LevelMaxSize);
              theString += " - "; 
              theString += theEventDescriptor.GetModule(theIsaEvent.eventNumber).PadRight(theEventDescriptor.ModuleMaxSize);
              theString += " - "; 
              theString += theEventDescriptor.GetSubmodule(theIsaEvent.eventNumber).PadRight(theEventDescriptor.SubmoduleMaxSize);
              theString += " - "; 
              // Text carried by the event itself takes precedence; only an empty description falls
              // back to the descriptor's error text.
              if (theIsaEvent.eventDescription.Length > 0)
              {
                theString += (theIsaEvent.eventDescription).PadRight(theEventDescriptor.ErrorMaxSize);
              }
              else
              {
                theString += theEventDescriptor.GetError(theIsaEvent.eventNumber).PadRight(theEventDescriptor.ErrorMaxSize);
              }
              theString += " - "; 
              // Example: argument 42 is written as 0000000042.
              theString += (theIsaEvent.eventArgument).ToString("D10");
              theString += " - "; 
              theTaskId = "";
              // Task IDs 0x0FFF and 0x0FFE get fixed labels. Any other ID is looked up among the
              // resource numbers and, if not found there, printed as its number.
              if (theIsaEvent.taskID == 0x0FFF)
                theTaskId = "CMG"; 
              else if (theIsaEvent.taskID == 0x0FFE)
                theTaskId = "IXD"; 
              else
                theTaskId = (string)resource_bank[theIsaEvent.taskID] ?? theIsaEvent.taskID.ToString();
              theString += theTaskId.PadRight(theEventDescriptor.ModuleMaxSize - theTaskId.Length);
              theString += " - "; 
              theString += "0x";
              // Example: event number 0x1A2B is written as 0x00001A2B.
              theString += (theIsaEvent.eventNumber).ToString("X8"); 
              theString += System.Environment.NewLine; 

              // GetBytes does not emit a byte-order mark, so each appended line is plain UTF-8
              // text.
              theByteArray = new System.Text.UTF8Encoding(true).GetBytes(theString);
              theFileStream.Write(theByteArray, 0, theByteArray.Length);

            }
          }
          theFileStream.Close();
        }
        catch (Exception ex)
        {
          // The stream is closed on error too, so the file is not left open.
          if (theFileStream != null)
            theFileStream.Close();
          Form1.OPCLog.Error("FormatSystemEvents: Generic Exception :" + ex);
          OpcCrashDump.CreateMiniDump(this.ToString());
          return true;
        }

        return true;
      }

      /// <summary>
      /// Writes the column titles, padded with the same descriptor widths used for event lines,
      /// followed by a row of dashes exactly as long as the title line.
      /// </summary>
      protected void WriteEventHeader(StreamWriter theWriter, EventDescriptorFile theEventDescriptor)
      {
        string theString;
        theString  = "   "; 
        theString += "Date"; 
        theString += "      "; 
        theString += "UTC time"; 
        theString += "   "; 
        theString += "Level".PadRight(theEventDescriptor.LevelMaxSize);  
        theString += "   ";      
        theString += "Module".PadRight(theEventDescriptor.ModuleMaxSize); 
        theString += "   ";      
        theString += "Submodule".PadRight(theEventDescriptor.SubmoduleMaxSize); 
        theString += "   ";      
        theString += "Description".PadRight(theEventDescriptor.ErrorMaxSize); 
        theString += "   ";      
        theString += "Argument"; 
        theString += "     ";      
        theString += "Task ID".PadRight(theEventDescriptor.ModuleMaxSize); 
        theString += "  ";      
        theString += "Error Value"; 
        theWriter.WriteLine(theString);

        int LengthToSet = theString.Length; 
        // Example: a 120-character title line is underlined by 120 '-' characters.
        theString = "".PadRight(LengthToSet, '-');
        theWriter.WriteLine(theString);
      }

      /// <summary>
      /// Stores in the request a ValueQT built from the cached value, with the cache's quality and
      /// the current UTC time. Bit-field items yield a single bit read from the integer of the
      /// element's original type; plain items are converted according to their IXL type. An invalid
      /// cast is logged with the request and cache types, and any other exception is logged with a
      /// crash dump. Neither is rethrown.
      /// </summary>
      protected void GiveAnAnswerToOpcServer(IsaRequest nextRequest, ReadWriteRequest theCacheValue)
      {
        try {

          // The request's address space element must be a ZalveLiaDaAddressSpaceElement; every
          // access below casts it.
          byte bitFieldPosition = ((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).BitFieldPosition;
          BitFieldValue theBitFieldValue;

          // Bit-field path: the bit at BitFieldPosition of the containing integer is returned. The
          // method returns here, so the plain-type switch is skipped.
          if (((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).isBitField)
          {
            switch (((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).ElementOriginalType)
            {
              case IsaVariableIXLSimpleType.IsaDint:
                theBitFieldValue = new BitFieldValue(theCacheValue.ValueInt32);
                // ReadBit takes the bit at bitFieldPosition from the cache field that matches the
                // original type; for example, DINT reads ValueInt32.
                nextRequest.Value = new ValueQT(theBitFieldValue.ReadBit(bitFieldPosition), theCacheValue.Quality, System.DateTime.UtcNow);
                break;
              case IsaVariableIXLSimpleType.IsaInt:
                theBitFieldValue = new BitFieldValue(theCacheValue.ValueInt16);
                nextRequest.Value = new ValueQT(theBitFieldValue.ReadBit(bitFieldPosition), theCacheValue.Quality, System.DateTime.UtcNow);
                break;
              case IsaVariableIXLSimpleType.IsaLint:
                theBitFieldValue = new BitFieldValue(theCacheValue.ValueInt64);
                nextRequest.Value = new ValueQT(theBitFieldValue.ReadBit(bitFieldPosition), theCacheValue.Quality, System.DateTime.UtcNow);
                break;
              case IsaVariableIXLSimpleType.IsaSint:
                theBitFieldValue = new BitFieldValue(theCacheValue.ValueSbyte);
                nextRequest.Value = new ValueQT(theBitFieldValue.ReadBit(bitFieldPosition), theCacheValue.Quality, System.DateTime.UtcNow);
                break;
              case IsaVariableIXLSimpleType.IsaUdint:
                theBitFieldValue = new BitFieldValue(theCacheValue.ValueUInt32);
                nextRequest.Value = new ValueQT(theBitFieldValue.ReadBit(bitFieldPosition), theCacheValue.Quality, System.DateTime.UtcNow);
                break;
              case IsaVariableIXLSimpleType.IsaUint:
                theBitFieldValue = new BitFieldValue(theCacheValue.ValueUInt16);
                nextRequest.Value = new ValueQT(theBitFieldValue.ReadBit(bitFieldPosition), theCacheValue.Quality, System.DateTime.UtcNow);
                break;
              case IsaVariableIXLSimpleType.IsaUlint:
                theBitFieldValue = new BitFieldValue(theCacheValue.ValueUInt64);
                nextRequest.Value = new ValueQT(theBitFieldValue.ReadBit(bitFieldPosition), theCacheValue.Quality, System.DateTime.UtcNow);
                break;
              case IsaVariableIXLSimpleType.IsaUsint:
                theBitFieldValue = new BitFieldValue(theCacheValue.ValueByte);
                nextRequest.Value = new ValueQT(theBitFieldValue.ReadBit(bitFieldPosition), theCacheValue.Quality, System.DateTime.UtcNow);
                break;
              // Non-integer original types are answered with false and BAD_CONFIG_ERROR quality.
              case IsaVariableIXLSimpleType.IsaBool:
              case IsaVariableIXLSimpleType.IsaTime:
              case IsaVariableIXLSimpleType.IsaReal:
              case IsaVariableIXLSimpleType.IsaString:
              case IsaVariableIXLSimpleType.IsaDate:
              case IsaVariableIXLSimpleType.IsaLreal:
                nextRequest.Value = new ValueQT(false, EnumQuality.BAD_CONFIG_ERROR, System.DateTime.UtcNow);
                break;
            }
            return;
          }

          // Plain path: the cache field matching the IXL type is passed through. A type not listed
          // here leaves the request value unchanged.
          switch (((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).IsaVarIXLSimpleType)
          {
            case IsaVariableIXLSimpleType.IsaBool:
              nextRequest.Value = new ValueQT((bool)theCacheValue.ValueBool, theCacheValue.Quality, System.DateTime.UtcNow);
              break;
            case IsaVariableIXLSimpleType.IsaDint:
              nextRequest.Value = new ValueQT((int)theCacheValue.ValueInt32, theCacheValue.Quality, System.DateTime.UtcNow);
              break;
            case IsaVariableIXLSimpleType.IsaInt:
              nextRequest.Value = new ValueQT((short)theCacheValue.ValueInt16, theCacheValue.Quality, System.DateTime.UtcNow);
              break;
            case IsaVariableIXLSimpleType.IsaLint:
              nextRequest.Value = new ValueQT((Int64)theCacheValue.ValueInt64, theCacheValue.Quality, System.DateTime.UtcNow);
              break;
            case IsaVariableIXLSimpleType.IsaLreal:
              nextRequest.Value = new ValueQT((double)theCacheValue.ValueDouble, theCacheValue.Quality, System.DateTime.UtcNow);
              break;
            case IsaVariableIXLSimpleType.IsaReal:
              nextRequest.Value = new ValueQT((float)theCacheValue.ValueFloat, theCacheValue.Quality, System.DateTime.UtcNow);
              break;
            case IsaVariableIXLSimpleType.IsaSint:
              nextRequest.Value = new ValueQT((sbyte)theCacheValue.ValueSbyte, theCacheValue.Quality, System.DateTime.UtcNow);
              break;
            case IsaVariableIXLSimpleType.IsaString:
              nextRequest.Value = new ValueQT((string)theCacheValue.ValueString, theCacheValue.Quality, System.DateTime.UtcNow);
              break;
            case IsaVariableIXLSimpleType.IsaDate:
              // DATE is a count of seconds since the Unix epoch; for example, 86400 becomes one
              // day after the epoch. uint.MaxValue is still converted, but its quality is lowered
              // to UNCERTAIN_SUB_NORMAL.
              if (theCacheValue.ValueUInt32 == uint.MaxValue)
              {   
                nextRequest.Value = new ValueQT((DateTime)this.TIME_T_REF.AddSeconds(theCacheValue.ValueUInt32), EnumQuality.UNCERTAIN_SUB_NORMAL, System.DateTime.UtcNow);
              }
              else
              {
                nextRequest.Value = new ValueQT((DateTime)this.TIME_T_REF.AddSeconds(theCacheValue.ValueUInt32), theCacheValue.Quality, System.DateTime.UtcNow);
              }
              break;
            case IsaVariableIXLSimpleType.IsaTime:
              // TIME is forwarded as a raw unsigned count. uint.MaxValue likewise gets
              // UNCERTAIN_SUB_NORMAL quality.
              if (theCacheValue.ValueUInt32 == uint.MaxValue)
              {
                nextRequest.Value = new ValueQT((uint)(theCacheValue.ValueUInt32), EnumQuality.UNCERTAIN_SUB_NORMAL, System.DateTime.UtcNow);
              }
              else
              {
                nextRequest.Value = new ValueQT((uint)(theCacheValue.ValueUInt32), theCacheValue.Quality, System.DateTime.UtcNow);
              }
              break;
            case IsaVariableIXLSimpleType.IsaUdint:
              nextRequest.Value = new ValueQT((uint)(theCacheValue.ValueUInt32), theCacheValue.Quality, System.DateTime.UtcNow);
              break;
            case IsaVariableIXLSimpleType.IsaUint:
              nextRequest.Value = new ValueQT((ushort)theCacheValue.ValueUInt16, theCacheValue.Quality, System.DateTime.UtcNow);
              break;
            case IsaVariableIXLSimpleType.IsaUlint:
              nextRequest.Value = new ValueQT((UInt64)theCacheValue.ValueUInt64, theCacheValue.Quality, System.DateTime.UtcNow);
              break;
            case IsaVariableIXLSimpleType.IsaUsint:
              nextRequest.Value = new ValueQT((byte)theCacheValue.ValueByte, theCacheValue.Quality, System.DateTime.UtcNow);
              break;
          }

        }
        catch (System.InvalidCastException ex)
        {
          ex.GetHashCode();
          string theItemId = ((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).ItemId;
          Form1.OPCLog.Error("GiveAnAnswerToOpcServer: Invalid cast on item :" + theItemId + ", Request type : " + ((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).IsaVarIXLSimpleType + ", Cache type : " + theCacheValue.Type);        
        }
        catch (System.Exception ex)
        {
          string theItemId = ((ZalveLiaDaAddressSpaceElement)(nextRequest.AddressSpaceElement)).ItemId;
          Form1.OPCLog.Error("GiveAnAnswerToOpcServer: Exception on item :" + theItemId + ", Exception " + ex);        
          OpcCrashDump.CreateMiniDump(this.ToString());
        }
      }

      /// <summary>
      /// Logs one Info line for each capability bit listed here, marked as supported or NOT
      /// supported. The full capability set is therefore visible in the log whatever the value.
      /// </summary>
      protected void LogResourceCapabilities(ushort theResNumber, uint theCapabilities)
      {
        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityTicStepByStepDebug) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : TIC Step-by-Step debugging supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : TIC Step-by-Step debugging NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityTicLongJump) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : TIC Long Jump supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : TIC Long Jump NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityInternalVarLocking) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Internal variable locking supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Internal variable locking NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityNewBinding) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : New binding supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : New binding NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityLintUlint) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : LINT and ULINT variable type supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : LINT and ULINT variable type NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityLargeFloat) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : LREAL double precision variable type supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : LREAL double precision variable type NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityRdcc2) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Extended resource information supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Extended resource information NOT supported");
        
        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilitySoeService) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : SOE service supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : SOE service NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityModbusService) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Modbus service supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Modbus service NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityNewBindingUpd) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : New binding update behavior supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : New binding update behavior NOT supported");
      
        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityLockElementOfComplexVar) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Lock an element of a complex variable supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Lock an element of a complex variable NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityOptimisedTic) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Optimised TIC supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Optimised TIC NOT supported");
      
        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityCycletimeInMicrosecond) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Microseconds cycle time supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Microseconds cycle time NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityEnhancedOnLineChanging) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Enhanced on-line-change supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Enhanced on-line-change NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityFlexibleArrayFbInputPtr) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Flexible arrays and FB input ptr supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Flexible arrays and FB input ptr NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityInterruptAssociation) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Interrupt association to a program supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Interrupt association to a program NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityEthercatMaster) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Ethercat Master supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Ethercat Master NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilitySfcTransitionWithPriority) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : SFC transitions with priority supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : SFC transitions with priority NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityIec61850) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : SRV61850 supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : SRV61850 NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityLargePou) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : POU larger than 64KB supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : POU larger than 64KB NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityWiringOnComplexMember) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Wiring of complex member supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Wiring of complex member NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityNetworkInstances) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Network instances supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Network instances NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityFailover) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Failover supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Failover NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityOemParameterInIo) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : OEM parameters on IO channel supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : OEM parameters on IO channel NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityBitAccessInComplexVar) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Bit access on element of complex variable supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Bit access on element of complex variable NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityOnLineChangingCfbInitExit) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : On-Line-Change add-delete of CFB with init/exit supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : On-Line-Change add-delete of CFB with init/exit NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityOnLineChangingPouNumberPersistence) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : On-Line-Change POU number persistence supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : On-Line-Change POU number persistence NOT supported");

        if ((theCapabilities & (uint)IsaResourceCapability.IsaResCapabilityBitAddressing) != 0)
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Indirect Bit Addressing supported");
        else
          Form1.OPCLog.Info("Capability R:" + theResNumber + " : Indirect Bit Addressing NOT supported");
      }

    /// <summary>
    /// Closes the cached stream, then the client, and drops the provider. All three are left null,
    /// so the lazy properties build fresh ones on next access. A second call when nothing is open
    /// does nothing.
    /// </summary>
    protected virtual void CloseConnection()
      {
        if (this._myNetStream != null)
        {
          this._myNetStream.Close();
          this._myNetStream = null;
        }

        if (this._ixlClient != null)
        {
          this._ixlClient.Close();
          this._ixlClient = null;
        }

        this._ixlConnectionProvider = null;
      }

      #region Virtual Method
      /// <summary>
      /// Default stream source for MyNetStream; derived classes can override it to supply their own
      /// stream.
      /// </summary>
      protected virtual NetworkStream GetNetworkStream()
      {
          TcpClient c = new TcpClient();

          return c.GetStream();
      }

      #endregion
      #endregion
      #region Private Methods
      /// <summary>
      /// Returns true for the request codes that need restricted access: downloads, resource
      /// control, writes, breakpoints and stepping, password change, custom commands and similar.
      /// Every other code returns false.
      /// </summary>
      protected bool IsRequestNeedRestrictedAccess(EtcpRequestCode theRequest)
      {
        bool isRestricted = false;
        switch (theRequest)
        {
          case EtcpRequestCode.IsaChangeLock:
          case EtcpRequestCode.IsaDownloadSymbolTable:
          case EtcpRequestCode.IsaDownloadEmbeddedZipSource:
          case EtcpRequestCode.IsaDownloadProject:
          case EtcpRequestCode.IsaDownloadProjectAndSave:
          case EtcpRequestCode.IsaDownloadModification:
          case EtcpRequestCode.IsaDownloadModificationAndSave:
          case EtcpRequestCode.IsaDownloadModificationForAgreement:
          case EtcpRequestCode.IsaGetDownloadModificationAgreement:
          case EtcpRequestCode.IsaDownloadedModificationAccept:
          case EtcpRequestCode.IsaDownloadedModificationAcceptAndSave:
          case EtcpRequestCode.IsaForceSfcTransition:
          case EtcpRequestCode.IsaHotRestartFreeze:
          case EtcpRequestCode.IsaHotRestartRestore:
          case EtcpRequestCode.IsaKillResource:
          case EtcpRequestCode.IsaRestoreResource:
          case EtcpRequestCode.IsaStartResource:
          case EtcpRequestCode.IsaStopResource:
          case EtcpRequestCode.IsaWrite:
          case EtcpRequestCode.IsaRemoveBreakpoint:
          case EtcpRequestCode.IsaRemoveAllBreakpoint:
          case EtcpRequestCode.IsaSetBreakpoint:
          case EtcpRequestCode.IsaStepCommand:
          case EtcpRequestCode.IsaChangePassword:
          case EtcpRequestCode.IsaDownloadNetworkConf:
          case EtcpRequestCode.IsaRemoveResource:
          case EtcpRequestCode.IsaCreateResource:
          case EtcpRequestCode.IsaCustomCommand:
          case EtcpRequestCode.IsaDownloadUserFiles:
          case EtcpRequestCode.IsaFaultReset:
          case EtcpRequestCode.IsaStorageCleanup:
            isRestricted = true;
            break;
          default:
            isRestricted = false;
            break;
        }
        return isRestricted;
      }

      /// <summary>
      /// CIP variant of the start-dialog exchange. The request is built with a CIP header and
      /// passed to IDeviceConnect.SendIXLMessage with a 15000 ms timeout, which returns the answer
      /// reader through br. The answer checks match SendStartDialogRequest, but the return check
      /// goes to retCheck. Unlike the TCP variant, exceptions are logged and rethrown, and the
      /// answer reader is closed in finally.
      /// </summary>
      protected bool SendCipStartDialogRequest(NetworkStream theNetStream, BinaryReader br, ushort resNum, uint DlgVer)
      {
        bool isSuccess = true;
        CipCommonHeader header = null;
        CipCommonHeader rxHeader = null;
        EtcpGenericAnswerBody rxBody = null;
        EtcpStartDialogBody body = null;
        BinaryWriter buffw = null;
        MemoryStream ms = null;

        // Resets the error fields this variant uses, with retCheck taking the place of
        // lastIxlRcError.
        errNo = 0;
        retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
        etcpStatus = EtcpError.Etcp_Err_OK;

        try
        {
          ms = new MemoryStream();
          buffw = new BinaryWriter(ms);

          // Same command code and notification identifier as the TCP start request, framed by
          // CipCommonHeader instead.
          header = new CipCommonHeader(INL_ISXL_STARTDIALOG_QUE, 18, this.notificationID);
          rxHeader = new CipCommonHeader(0, 0, this.notificationID);
          rxBody = new EtcpGenericAnswerBody();
          body = new EtcpStartDialogBody(resNum, 1, DlgVer);
          header.BuildHeaderForNet(buffw);
          body.BuildBodyForNet(buffw);

          // The br argument is replaced by the reader returned with the answer. If sending fails,
          // false is returned with Etcp_Err_RxGenericError.
          var IXLCommIface = IDeviceConnect.SendIXLMessage(this.notificationID, ms, out br, 15000);
          if (IXLCommIface)
          {
            // The CIP header class reads its own header here, rather than going through
            // ReadHeaderFromNet.
            rxHeader.ReadHeaderFromNet(br);
            if (rxHeader.CommandCode == STARTDIALOG_ERROR_ANS)
            {
              EtcpGenericAnswerBody errBody = new EtcpGenericAnswerBody();
              errBody.ReadBodyFromNet(br);
              errNo = errBody.ErrNo;
              retCheck = errBody.Rc_Trc;
              etcpStatus = EtcpError.Etcp_Err_RxGenericError;
              isSuccess = false;
            }
            else
            {
              // As in the TCP variant, the body is read even after an unexpected code, and the
              // last failing check sets etcpStatus.
              if (rxHeader.CommandCode != NORMAL_STARTDIALOG_ANS)
              {
                etcpStatus = EtcpError.Etcp_Err_RxBadIxlAnswerCode;
                isSuccess = false;
              }
              rxBody.ReadBodyFromNet(br);
              if (rxBody.ErrNo != 0)
              {
                etcpStatus = EtcpError.Etcp_Err_RxGenericError;
                isSuccess = false;
              }
              if (rxBody.Rc_Trc != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
              {
                etcpStatus = EtcpError.Etcp_Err_RxBadRetCheck;
                isSuccess = false;
              }
            }
            return isSuccess;
          }
          // Send failure: nothing was received, so no answer fields are parsed.
          Form1.OPCLog.Error("Unable to send message to device");
          etcpStatus = EtcpError.Etcp_Err_RxGenericError;
          return false;
        }
        catch (System.IO.IOException ex)
        {
          // Both catches log and rethrow, so callers must handle transport exceptions themselves.
          Form1.OPCLog.Error("SendStartDialogRequest: Res:" + resNum + " Timeout ", ex);
          throw;
        }
        catch (System.Exception ex)
        {
          Form1.OPCLog.Error("SendStartDialogRequest: Res:" + resNum + " Exception ", ex);
          throw;
        }
        finally
        {
          if (ms != null)
          {
            ms.Close();
            ms = null;
          }
          if (buffw != null)
          {
            buffw.Close();
            buffw = null;
          }
          // The reader obtained from SendIXLMessage is closed here and cannot be reused after the
          // method returns.
          if (br != null)
          {
            br.Close();
            br = null;
          }
        }
      }

      /// <summary>
      /// CIP variant of the stop-dialog exchange, built the same way as SendCipStartDialogRequest.
      /// A send failure here is reported as Etcp_Err_TimeOut, and exceptions are logged and
      /// rethrown.
      /// </summary>
      protected bool SendCipStopDialogRequest(NetworkStream theNetStream, BinaryReader br)
      {
        CipCommonHeader header = null;
        CipCommonHeader rxHeader = null;
        EtcpGenericAnswerBody body = null;
        EtcpGenericAnswerBody rxBody = null;
        BinaryWriter buffw = null;
        MemoryStream ms = null;

        var isSuccess = true;

        errNo = 0;
        retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
        etcpStatus = EtcpError.Etcp_Err_OK;

        try
        {
          ms = new MemoryStream();
          buffw = new BinaryWriter(ms);

          header = new CipCommonHeader(INL_ISXL_STOPDIALOG_QUE, 14, this.notificationID);
          rxHeader = new CipCommonHeader(0, 0, this.notificationID);
          body = new EtcpGenericAnswerBody();
          // Same body as the TCP stop request, with IntegrityFlag 0xAA.
          body.IntegrityFlag = 0xAA;
          rxBody = new EtcpGenericAnswerBody();
          header.BuildHeaderForNet(buffw);
          body.BuildBodyForNet(buffw);

          var IXLCommIface = IDeviceConnect.SendIXLMessage(this.notificationID, ms, out br, 15000);
          if (IXLCommIface)
          {
            rxHeader.ReadHeaderFromNet(br);
            // Error answer: the error number and return check are copied into errNo and retCheck.
            if (rxHeader.CommandCode == STOPDIALOG_ERROR_ANS)
            {
              EtcpGenericAnswerBody errBody = new EtcpGenericAnswerBody();
              errBody.ReadBodyFromNet(br);
              errNo = errBody.ErrNo;
              retCheck = errBody.Rc_Trc;
              etcpStatus = EtcpError.Etcp_Err_RxGenericError;
              isSuccess = false;
            }
            else
            {
              if (rxHeader.CommandCode != NORMAL_STOPDIALOG_ANS)
              {
                etcpStatus = EtcpError.Etcp_Err_RxBadIxlAnswerCode;
                isSuccess = false;
              }
              rxBody.ReadBodyFromNet(br);
              if (rxBody.ErrNo != 0)
              {
                etcpStatus = EtcpError.Etcp_Err_RxGenericError;
                isSuccess = false;
              }
              if (rxBody.Rc_Trc != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
              {
                etcpStatus = EtcpError.Etcp_Err_RxBadRetCheck;
                isSuccess = false;
              }
            }
            return isSuccess;
          }
          Form1.OPCLog.Error("Unable to send message to device");
          etcpStatus = EtcpError.Etcp_Err_TimeOut;
          return false;
        }
        catch (System.IO.IOException ex)
        {
          ex.GetHashCode();
          // Timeouts are logged at Info level, then rethrown to the caller.
          Form1.OPCLog.Info("SendStopDialogRequest: " + ResName + " Timeout ");
          throw;
        }
        catch (System.Exception ex)
        {
          Form1.OPCLog.Error("SendStopDialogRequest: " + ResName + " Exception ", ex);
          throw;
        }
        finally
        {
          if (ms != null)
          {
            ms.Close();
            ms = null;
          }
          if (buffw != null)
          {
            buffw.Close();
            buffw = null;
          }
          if (br != null)
          {
            br.Close();
            br = null;
          }
        }
      }
    #endregion Private Methods
    }
}
