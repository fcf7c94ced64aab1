/*
 * Hosts a named-pipe server that serves one client at a time on a background thread: it reads a
 * binary-serialized PipeTransaction, runs it against this instance and writes the same transaction
 * back as the reply. Transactions act on the instance's connection state. SetPathAndConnect picks
 * a comm browser, opens the path and blocks until ConnStatusCallBack reports a first status; that
 * callback also starts or stops KeepAlive and raises ConnectionClosed. SendPipeMessage is the
 * matching client side and relies on the named ServerReadyEvent that the server sets after each
 * accepted connection. Dispose sets ServerStop, wakes the blocked listener with an empty
 * transaction, waits for ServerQuit, and then releases the connection and events.
 */
using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using TORLELIX.PipeBase;
using TORLELIX.Logger;
using TORLELIX.CommsException;

using LORLEVEX;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Comm;
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;
using System.Threading;
using System.Threading.Tasks;

namespace TORLELIX.PipeServer
{
  public class Server : IDisposable, IPipeServer
  {
    public static readonly string ServerReadyStr = @"ServerReady";

    public string PipeName { get; set; }
    /// <summary>
    /// Client processes open the same system event from the pipe name alone; a pipe named "Plant"
    /// yields the event "PlantServerReady".
    /// </summary>
    public string ServerReadyEventName { get { return PipeName + ServerReadyStr; } }
    public EventWaitHandle ServerReadyEvent { get; private set; }
    public ManualResetEvent ServerStop { get; private set; }
    public ManualResetEvent ServerQuit { get; private set; }
    public CommConnection CommDriver { get; private set; }

    public KeepAlive KeepAlive { get; private set; }
    /// <summary>
    /// ConnStatusCallBack writes this while transactions on the pipe thread read it, so both
    /// accessors take the reader-writer lock. The lock is non-recursive, so the accessors must not
    /// be re-entered while it is held.
    /// </summary>
    public  ConnectionStatus ConnStatus
    {
      get
      {
        connectionStatusLock_.EnterReadLock();
        ConnectionStatus connStatus = connectionStatus_;
        connectionStatusLock_.ExitReadLock();
        return connStatus;
      }
      private set
      {
        connectionStatusLock_.EnterWriteLock();
        connectionStatus_ = value;
        connectionStatusLock_.ExitWriteLock();
      }
    }

    /// <summary>
    /// True only when the driver supports connected messaging, reports itself connected, and the
    /// last callback status was Established; with no driver it is false.
    /// </summary>
    public bool IsConnected
    {
      get
      {
        ICipConnectedMessaging pccc = CommDriver as ICipConnectedMessaging;
        if (pccc == null)
          return false;

        return pccc.IsCipConnected && ConnStatus == ConnectionStatus.Established;
      }
    }

    /// <summary>
    /// Defaults to true when no online session manager service is registered, so in that case
    /// SetPathAndConnect takes the enterprise browser and skips the other one.
    /// </summary>
    bool IsRsLinxEnterprise
    {
      get
      {
        bool bFlag = true;
        IOnlineSessionManager onlineSess = GsrServicesProvider.Instance.GetServiceProvider(typeof(IOnlineSessionManager)) as IOnlineSessionManager;
        if (onlineSess != null)
          bFlag = onlineSess.IsRsLinxEnterprise();

        return bFlag;
      }
    }
    static GSRLogger logger_;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    static GSRLogger Logger
    {
      get
      {
        // Created on first use and named after the Server type.
        if (logger_ == null)
          logger_ = GSRLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        return logger_;
      }
    }

    bool isDisposed_;
    
    ConnectionStatus connectionStatus_;
    CommBrowser browser_;

    ManualResetEvent connectionStatusEvent_;
    ReaderWriterLockSlim connectionStatusLock_ = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);
 
    public Server(string name)
    {
      this.PipeName = name;
      // Lets log all exeptions
      PipeCommsExceptionPolicy policy = new PipeCommsExceptionPolicy(true);

      // If the policy handles a failure here, the fields after the failing one stay null, and the
      // check below then starts no loop thread.
      policy.Process(() =>
                     {
                       // Auto-reset, so each Set releases a single waiting client; named, so other
                       // processes can open it.
                       this.ServerReadyEvent = new EventWaitHandle(false, EventResetMode.AutoReset, ServerReadyEventName);
                       this.ServerStop = new ManualResetEvent(false);
                       this.ServerQuit = new ManualResetEvent(false);
                       this.connectionStatusEvent_ = new ManualResetEvent(false);
                       this.KeepAlive = new KeepAlive(this);
                     });

      if (ServerReadyEvent != null && ServerStop != null && ServerQuit != null)
        new System.Threading.Thread(() =>
                                  {
                                    ProcessPipeLoop();
                                    // Set only after the loop has returned; StopServerThread waits
                                    // for it before closing the events.
                                    ServerQuit.Set();
                                  }).Start();
    }

    ~Server()
    {
      Logger.Debug("~Server()");
      Dispose(false);
    }

    public bool SetPathAndConnect(string cipPath)
    {
      bool bFlag = true;
      // The status is reset before anything else, so even an invalid path leaves the server
      // reporting Closed.
      ConnStatus = ConnectionStatus.Closed;
      if (cipPath != null && cipPath.Length > 0)
      {
        if (CommDriver != null)
        {
          Logger.InfoFormat("Disposing comm connection to: {0}", CommDriver.ConnectionPath);
          CommDriver.Dispose();
          CommDriver = null;
        }

        ReadOnlyCollection<CommBrowser> commBrowsers = CommBrowser.GetBrowserList();
        // The first browser that passes the filters is used. The two known browser types exclude
        // each other according to IsRsLinxEnterprise, and any other browser is taken as it is.
        foreach (CommBrowser commBrowser in commBrowsers)
        {
          string browserName = commBrowser.ToString();
          if (String.Equals(browserName, @"LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser", StringComparison.Ordinal))
          {
            if (!IsRsLinxEnterprise)
              continue;
          }
          else if (String.Equals(browserName, @"LORLEVEX.Comm.RSLinx.RSLinxCommBrowser", StringComparison.Ordinal))
          {
            if (IsRsLinxEnterprise)
              continue;
          }          

          if (CommDriver == null)
            CommDriver = commBrowser.CreateComm();

          Logger.DebugFormat( "Creating comm connection ..." );
          break;
        }

        // Reached when the list is empty or every browser was skipped.
        if (CommDriver == null)
          throw new RSLinxException( 1, null, "Unable to find RSLinx Browser" );

        ICipConnectedMessaging pccc = CommDriver as ICipConnectedMessaging;

        UInt32 connectTimeout = 20000;
        UInt32 requestTimeout = 300;
        UInt32 responseTimeout = 7500;

        byte[] routing = CipMessage.CreateIoi(2, 1, true);

        uint encryptionKey = 1192227;

        Result res = CommDriver.Open(cipPath);
        if (res.IsSuccess())
        {
          // reset event on connect
          if (connectionStatusEvent_ != null)
            connectionStatusEvent_.Reset();

          Task<Result> result = pccc.ConnectAsync(routing, requestTimeout, responseTimeout, connectTimeout, encryptionKey, ConnStatusCallBack);
          // Blocks until the connect request itself completes; the connection status arrives
          // separately through ConnStatusCallBack.
          res = result.Result;
          Logger.InfoFormat("Created comm connection to: {0}", CommDriver.ConnectionPath);
        }

        // A true result only means that some status arrived within 60 seconds. A Failed or Timeout
        // status still returns true, so callers read ConnStatus or IsConnected.
        if (res.IsSuccess())
        {
          // connection is established asynchronously - wait for callback...
          if( connectionStatusEvent_ != null )
          {
            // wait 1minute for connection to established or fail - in Callback
            if (!connectionStatusEvent_.WaitOne(60000))
            {
              Logger.ErrorFormat("Timed-out waiting for connection status from comm connection to: {0}.", CommDriver.ConnectionPath);
              bFlag = false;
            }
            else
            {
              Logger.DebugFormat("Initial connection status received from comm connection to: {0}.", CommDriver.ConnectionPath);
            }
          }
        }
        else
        {
          Logger.Debug(res);
          bFlag = false;
        }
      }
      else
      {
        Logger.DebugFormat("Invalid cip path");
        bFlag = false;
      }

      return bFlag;
    }

    public void Disconnect()
    {
      if (KeepAlive != null)
        KeepAlive.Stop();

      // DisconnectAsync is started but not awaited, and the driver is disposed right after it.
      ICipConnectedMessaging pccc = CommDriver as ICipConnectedMessaging;
      if (pccc != null && pccc.IsCipConnected)
        pccc.DisconnectAsync();

      if (CommDriver != null)
      {
        Logger.DebugFormat( "===== Dispose CommDriver object while desconnecting ====");
        CommDriver.Dispose();
        CommDriver = null;
      }

      browser_ = null;
      Logger.Debug("Disconnect");
    }

    public void ProcessPipeLoop()
    {
      Logger.Debug("Initializing Pipe Server, loop thread is started.");
      // ServerStop is polled with a zero timeout only after a message has been handled. A loop
      // blocked in WaitForConnection must therefore be woken by a client, which StopServerThread
      // does with an empty transaction.
      do
      {
        PipeCommsExceptionPolicy policy = new PipeCommsExceptionPolicy(true);
        policy.Process(ProcessPipeMessage);
      }
      while (!ServerStop.WaitOne(0));
      // Disposes the instance that was pre-created for a next client that will no longer come.
      if (listening_ != null)
        listening_.Dispose();
      Logger.Debug("Loop thread is ended.");
    }

    // Mono (unix sockets) drops a client that connects while an instance closes, so the next
    // instance listens before the connected one is served and closed.
    NamedPipeServerStream listening_;

    NamedPipeServerStream NewPipe()
    {
      // -1 requests the maximum number of instances, which the pre-created listener needs in order
      // to exist alongside the instance being served.
      return new NamedPipeServerStream(PipeName, PipeDirection.InOut, -1, PipeTransmissionMode.Byte, PipeOptions.WriteThrough);
    }

    void ProcessPipeMessage()
    {
      // Takes the listener prepared by the previous pass, or makes one on the first pass. Clearing
      // listening_ at once means that a failure before the next listener exists leads to a fresh
      // pipe, not a reused disposed one.
      using (NamedPipeServerStream pipe = listening_ ?? NewPipe())
      {
        listening_ = null;
        if (pipe != null)
        {
          try
          {
            // dispose object, Close pipe, - will unblock the WaitForConnection()
            // dispose ServerReadyEvent object || never mind if the pipe is disconnected from the server...
            pipe.WaitForConnection();
            listening_ = NewPipe();

            BinaryFormatter bin = new BinaryFormatter();
            bin.Binder = new TransactionBinder();

            // Set only once a client is connected; SendPipeMessage waits for this before writing
            // its request.
            ServerReadyEvent.Set();

            // TransactionBinder rejects any type outside its list, so such a stream throws before
            // Execute. The executed transaction, with its results, goes back on the same pipe as
            // the reply.
            PipeTransaction txn = bin.Deserialize(pipe) as PipeTransaction;
            txn.Execute(this);

            bin.Serialize(pipe, txn);
            // Unix pipes (Mono) cannot drain; what was written stays readable after the writer closes.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
              pipe.WaitForPipeDrain();
          }
          finally
          {
            pipe.Close();
          }
        }
      }
    }

    /// <summary>
    /// When the connect or the ready signal times out, an error object is added to txn and nothing
    /// is sent. Otherwise txn is replaced by the server's reply, which is why it is passed by ref.
    /// </summary>
    public static void SendPipeMessage(ref PipeTransaction txn, string pipeName, EventWaitHandle serverReadyEvent, int connectionTimeout)
    {
      using (NamedPipeClientStream pipe = new NamedPipeClientStream(pipeName))
      {
        try
        {
          pipe.Connect(connectionTimeout);

          // The NamedPipeClientStream.Connect method does not throw a timeout exception if the connection cannot be established. 
          // To retrieve the state of the pipe connection, call NamedPipeClientStream.IsConnected.
          // Description: this will return false if the connection timed out.
          if (!pipe.IsConnected)
          {
            txn.AddErrorObject(new CCWNamedPipeErrorObject(2, "NamedPipe Client Timeout"));
            Logger.DebugFormat("After Client Pipe Connect - NOT CONNECTED");
            return;
          }

          // Waits up to 10 seconds for the server to signal that it has accepted a connection.
          if (!serverReadyEvent.WaitOne(10000))
          {
            txn.AddErrorObject(new CCWNamedPipeErrorObject(2, "NamedPipe Client ServerReady Timeout"));
            Logger.DebugFormat("After Client Pipe Connect - TIMEOUT");
            return;
          }

          BinaryFormatter bin = new BinaryFormatter();
          bin.Binder = new TransactionBinder();
          bin.Serialize(pipe, txn);
          // On Windows, draining confirms the server has read the request before the reply is
          // read; elsewhere the read below simply waits for the reply.
          if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            pipe.WaitForPipeDrain();

          txn = (PipeTransaction)bin.Deserialize(pipe);
        }
        finally
        {
          pipe.Close();
        }
      }
    }

    /// <summary>
    /// Binds only what the pipe's two ends write: the transactions of the pipe base, of this server
    /// and of the pipe client (TORLELIXPipeClient builds on this assembly, so its types are named),
    /// the error objects they carry, and their lists and enum. Any other type stops the read.
    /// </summary>
    sealed class TransactionBinder : SerializationBinder
    {
      /// <summary>
      /// These types are matched by full name alone and the sender's assembly name is ignored, so
      /// the server's own definitions are always used.
      /// </summary>
      static readonly Type[] Types =
      {
        typeof(PipeTransaction), typeof(CIPMessageTransaction), typeof(PipeMultiTransaction), typeof(EmptyTransaction),
        typeof(GSRErrorObject), typeof(CCWCipErrorObject), typeof(CCWExceptionErrorObject), typeof(CCWIXLErrorObject),
        typeof(CCWNamedPipeErrorObject), typeof(CCWRSLinxErrorObject),
        typeof(ConnectionStatus), typeof(List<uint>), typeof(List<byte>), typeof(List<PipeTransaction>)
      };

      static readonly string[] ClientTransactions =
      {
        "TORLELIX.PipeClient.ConnectionStatusTransaction", "TORLELIX.PipeClient.DisconnectTransaction",
        "TORLELIX.PipeClient.GetCIPPathTransaction", "TORLELIX.PipeClient.IsConnectedTransaction",
        "TORLELIX.PipeClient.SetCIPPathTransaction"
      };

      /// <summary>
      /// The fixed list is checked first. A named client transaction is then loaded only from an
      /// assembly whose simple name is TORLELIXPipeClient; the same name from any other assembly
      /// falls through to the exception.
      /// </summary>
      public override Type BindToType(string assemblyName, string typeName)
      {
        foreach (Type type in Types)
        {
          if (type.FullName == typeName)
            return type;
        }
        if (Array.IndexOf(ClientTransactions, typeName) >= 0 && new AssemblyName(assemblyName).Name == "TORLELIXPipeClient")
          return Assembly.Load(assemblyName).GetType(typeName, true);
        throw new SerializationException("Unexpected type in pipe message: " + typeName);
      }
    }

    /// <summary>
    /// Called for the first status after ConnectAsync and for later changes. Every non-null call
    /// sets connectionStatusEvent_, so the wait in SetPathAndConnect ends on the first call,
    /// whatever status it carries.
    /// </summary>
    void ConnStatusCallBack(Response<ConnectionStatus> connStatusResponse)
    {
      if (connStatusResponse == null)
      {
        Logger.Error("Callback of Connection status is called but response is null.");
        return;
      }

      ConnStatus = connStatusResponse.Data;
      bool bRaiseConnectionClosed = false;
      // Only Established starts KeepAlive. Every other value, including unknown ones, stops it and
      // raises ConnectionClosed.
      switch (ConnStatus)
      {
        case ConnectionStatus.Established:
          Logger.Info("ConnectionStatus.Established");
          this.KeepAlive.Start();
          break;
        case ConnectionStatus.Closed:
          bRaiseConnectionClosed = true;
          Logger.Info("ConnectionStatus.ClosedManually");
          break;
        case ConnectionStatus.Error:
          bRaiseConnectionClosed = true;
          Logger.Error("ConnectionStatus.ClosedWithError");
          break;
        case ConnectionStatus.Failed:
          bRaiseConnectionClosed = true;
          Logger.Error("ConnectionStatus.CreationFailed");
          break;
        case ConnectionStatus.Timeout:
          bRaiseConnectionClosed = true;
          Logger.Info("ConnectionStatus.ClosedByTimeout");
          break;
        default:
          bRaiseConnectionClosed = true;
          // x8 prints the enum's numeric value as eight hex digits, so a value of 10 logs as
          // 0000000a.
          Logger.InfoFormat("Unknown ConnStatusCallback: {0:x8}", ConnStatus);
          break;
      }

      // Signal Initial Connection Status Callback thread..
      if (connectionStatusEvent_ != null)
        connectionStatusEvent_.Set();

      // Handle Subsequent Connection status changes
      if (bRaiseConnectionClosed)
      {
        this.KeepAlive.Stop();
        if (this.ConnectionClosed != null)
          this.ConnectionClosed(this, new EventArgs());
      }
    }

    public void UpdateLastSent()
    {
      this.KeepAlive.UpdateLastSent();
    }

    public event EventHandler<EventArgs> ConnectionClosed;

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// isDisposed_ makes only the first call do any work. The finalizer path only sets the flag and
    /// releases nothing.
    /// </summary>
    protected virtual void Dispose(bool isDisposing)
    {
      Logger.Debug("disposing");
      if (!isDisposed_)
      {
        if (isDisposing)
        {
          Logger.Debug("disposing(true)");
          // Handlers are dropped first, so a status callback during the teardown below reaches no
          // subscribers.
          this.ConnectionClosed = null;
          // The loop thread is stopped before ServerReadyEvent is closed, because the loop sets
          // that event for each client.
          StopServerThread();
          Disconnect();
          if( ServerReadyEvent != null )
          {
            ServerReadyEvent.Close();
            ServerReadyEvent = null;
          }

          if (connectionStatusEvent_ != null)
          {
            connectionStatusEvent_.Close();
            connectionStatusEvent_ = null;
          }
        }
        else
        {
          Logger.Debug("disposing(false)");
        }
        isDisposed_ = true;
      }
    }

    private void StopServerThread()
    {
      // Without the events the constructor failed and started no server thread, so there is
      // nothing to stop.
      if (ServerStop == null || ServerQuit == null)
        return;

      PipeTransaction emptyPTxn = new EmptyTransaction();

      // lets make the reference valid while it is being used inside closure
      ServerStop.Set();
      // If the thread has not yet quit, it is taken to be blocked in WaitForConnection. An empty
      // transaction with a 500 ms connect timeout wakes it; it answers, and the loop then sees
      // ServerStop.
      if (!ServerQuit.WaitOne(0))
      {
        PipeCommsExceptionPolicy policy = new PipeCommsExceptionPolicy(true);
        policy.Process(
                          () => SendPipeMessage(ref emptyPTxn, PipeName, ServerReadyEvent, 500));
      }
      else
      {
        Logger.Debug("--- ServerReadyEvent has been set ---");
      }

      // Spins until the loop thread has left ProcessPipeLoop, so it no longer uses the events
      // closed below.
      while (!ServerQuit.WaitOne(0))
      { /* empty loop body */ }

      ServerStop.Close();
      ServerQuit.Close();
    }
  }
}
