/*
 * Runs a named-pipe server for one device. A background thread accepts one client at a time,
 * deserializes a transaction from it, executes it against this object and writes the transaction
 * back. Executed transactions call back into the server to open a CIP connection through a
 * communication driver, to read its status or to stop the loop. Connection status arrives
 * asynchronously through a callback. The callback stores the status under a lock, wakes any
 * waiting connect and starts or stops the connection keeper. Start must create the events and
 * keeper before the thread runs, and Shutdown tears everything down once until Start is called
 * again.
 */
using System;
using System.Linq;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Base;
using LORLEVEX.Comm;
using SELDALOR.CCWCommsExceptions;
using SELDALOR.PipeBase;
using IPipeServer = NORSAREX.Device.Interfaces.Comm.IPipeServer;
using NORSAREX.Logger;
using NORSAREX.Utilities;
using NORSAREX.Globalization;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System.IO.Pipes;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace NORSAREX.Pipes
{
  public class PipeServer : IPipeServer, SELDALOR.PipeBase.IPipeServer
  {
    /// <summary>
    /// Guarded by timeStampLock_ because a DateTime read or write is not guaranteed to be atomic
    /// when other threads touch it.
    /// </summary>
    private DateTime lastMsgTimestamp_ = DateTime.Now;
    private readonly System.Threading.ReaderWriterLockSlim timeStampLock_ = new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.NoRecursion);
    public DateTime LastMsgTimestamp 
    { 
      get { timeStampLock_.EnterReadLock(); var tmp = lastMsgTimestamp_; timeStampLock_.ExitReadLock(); return tmp; }
      private set { timeStampLock_.EnterWriteLock(); lastMsgTimestamp_ = value; timeStampLock_.ExitWriteLock(); }
    }

    public string PipeName { get; private set; }

    /// <summary>
    /// Derived from PipeName, so every process computing it for the same device id opens the same
    /// system-wide named event.
    /// </summary>
    private string ServerReadyEventName { get { return PipeHelper.GetServerReadyEventName(PipeName); } }

    private ConnectionKeeper ConnKeeper {get; set;}
    public System.Threading.EventWaitHandle ServerReadyEvent {get; private set;}
    private ManualResetEvent ServerStop {get;set;}
    private ManualResetEvent ServerQuit {get;set;}
    /// <summary>
    /// Makes Shutdown's teardown run once; Start clears it again.
    /// </summary>
    private bool isShutdown_ = false;

    public PipeServer(int deviceId)
    {
      // The constructor starts the loop thread at once, so the pipe is served as soon as the
      // object exists.
      PipeName = PipeHelper.GetPipeName(deviceId);
      Start();
    }

    public void Start()
    {
      isShutdown_ = false;
      PipeCommsExceptionPolicy policy = new PipeCommsExceptionPolicy();
      // These objects must exist before the thread below starts, since the loop polls ServerStop
      // and sets ServerReadyEvent.
      policy.Process(() =>
      {
          // Auto-reset: each Set releases one waiter and the event resets itself.
          ServerReadyEvent = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset, ServerReadyEventName);
          ServerStop = new ManualResetEvent(false);
          ServerQuit = new System.Threading.ManualResetEvent(false);
          ConnStatusEvent = new System.Threading.ManualResetEvent(false);
          ConnKeeper = new ConnectionKeeper(this);
      }, true);

      // ServerQuit is set only after ProcessPipeLoop returns; StopSeverThread spins on it to know
      // the thread is done.
      System.Threading.Thread processThread = new System.Threading.Thread(() =>
        {
            ProcessPipeLoop();
            LcLogger.Debug(ToString(), "Before ServerQuit event Set");
            this.ServerQuit.Set();

        });
      processThread.Start();
    }

    public void Shutdown()
    {
      LcLogger.Debug(ToString(), "Enter into Shutdown");
      if (!isShutdown_)
      {
        // Subscribers are dropped first, so a status callback arriving during teardown notifies no
        // one.
        ConnectionClosed = null;
        // The thread is stopped before the events are closed, because StopSeverThread still uses
        // ServerReadyEvent to decide whether to send a dummy message.
        StopSeverThread();
        Disconnect();
        if (this.ServerReadyEvent != null)
        {
          ServerReadyEvent.Close();
          ServerReadyEvent = null;
        }
        if (this.ConnStatusEvent != null)
        {
          ConnStatusEvent.Close();
          ConnStatusEvent = null;
        }
        if (ConnKeeper != null)
        {
          ConnKeeper.Stop();
          ConnKeeper = null;
        }
        isShutdown_ = true;
      }
    }
    private void ProcessPipeLoop()
    {
      LcLogger.Debug(this.ToString(), "Initializing Pipe Server, loop thread is started.");

      // Each pass serves one client. The stop check is a non-blocking poll, so stopping needs the
      // blocking WaitForConnection to return first.
      do
      {
        var policy = new PipeCommsExceptionPolicy();
        policy.Process(ProcessPipeMessage, true);
      } while (!ServerStop.WaitOne(0));
      // The instance pre-opened for a next client is closed on exit so the pipe name is no longer
      // listened on.
      if (nextPipeServerStream_ != null)
      {
        nextPipeServerStream_.Close();
        nextPipeServerStream_ = null;
      }
      LcLogger.Debug(this.ToString(), "Loop thread is ended.");
  }

    [System.Diagnostics.Conditional("PIPE_DEBUG")]
    void LogDebugInfo(string message)
    {
      LcLogger.Debug(ToString(), message);
    }

    /// <summary>
    /// The pipe instance for the next client, opened as soon as a client is connected: a client
    /// that connects while the last one is answered waits for it (with Mono's pipes, one listener
    /// serves a name only while an instance of it is open).
    /// </summary>
    private NamedPipeServerStream nextPipeServerStream_;

    private NamedPipeServerStream NewPipeServerStream()
    {
      // -1 equals NamedPipeServerStream.MaxAllowedServerInstances, so the instance count is not
      // limited here.
      return new NamedPipeServerStream(PipeName, PipeDirection.InOut, -1, PipeTransmissionMode.Byte, PipeOptions.WriteThrough);
    }

    private void ProcessPipeMessage()
    {
      // Ownership moves to the local, which the finally closes. Clearing the field keeps that
      // instance from being reused on the next pass. It is null on the first pass or after a
      // failed wait, so a new one is opened then.
      NamedPipeServerStream pipeServerStream = nextPipeServerStream_ ?? NewPipeServerStream();
      nextPipeServerStream_ = null;

      try
      {
        pipeServerStream.WaitForConnection();
        nextPipeServerStream_ = NewPipeServerStream();
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        // The binder maps each type name read from the stream to the type to create.
        binaryFormatter.Binder = new PipeHelper.TransactionBinder();
        
        // Marks that a client was accepted; StopSeverThread tests this event to tell whether the
        // loop needs a dummy client to wake it.
        ServerReadyEvent.Set();
        
        // Process streams:
        PipeTransaction trx = binaryFormatter.Deserialize(pipeServerStream) as PipeTransaction;
        if (trx == null)
        {
          throw new LcException(ToString(), "The PipeTransaction which was deserialized is null.");
        }

        // The same object, now holding its results, goes back to the client. The drain wait keeps
        // the finally from closing the stream before the client has read it.
        trx.Execute(this);
        binaryFormatter.Serialize(pipeServerStream, trx);
        PipeHelper.WaitForPipeDrain(pipeServerStream);
      }
      // A message that cannot be read (refused, cut short) reaches the loop's policy as it is,
      // which drops it and serves the next client.
      catch (Exception ex) when (!(ex is SerializationException))
      {
        // Only the message is kept; the new exception carries no inner exception.
        throw new LcException(ToString(), ex.Message);
      }
      finally
      {
        pipeServerStream.Close();
      }
    }

    private void CreateRSLinxConnection()
    {

      // Any earlier driver is disposed, so each connect attempt starts with a fresh one.
      if (CommDriver != null)
      {
        LcLogger.DebugFormat(ToString(), "Disposing communication connection to {0}", CommDriver.ConnectionPath);
        CommDriver.Dispose();
        CommDriver = null;
      }

      // One of two browser class names is chosen by the edition flag and matched against each
      // browser's ToString text.
      string rslinxBrowser = (CCWUtilities.IsRsLinxClassic) ?
        "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser" : "LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser";

      var commBrowserList = CommBrowser.GetBrowserList();
      foreach (var commDriverItem in commBrowserList)
      {
        string classInfo = commDriverItem.ToString();

        if (classInfo.EqualsOrdinal(rslinxBrowser, false))
        {
          Browser = commDriverItem;
          CommDriver = Browser.CreateComm();
          LcLogger.Debug(ToString(), "Creating communication connection ...");
          break;
        }
      }

      // With no matching browser the method throws, so SetPathAndConnect never reaches
      // OpenPathAndConnect without a driver.
      if (CommDriver == null)
      {
        throw new RSLinxException(1, null, CommunicationRes.CannotFindLinxBrowser);
      }
    }

    private void StopSeverThread()
    {
      ServerStop.Set();
      LcLogger.Debug(ToString(), "After Server Stop event was set.");
      try
      {
        // An unsignaled event means the loop may be blocked waiting for a client. An empty
        // transaction is sent with a 500 ms timeout so one iteration runs and then sees
        // ServerStop. Because the event is auto-reset, testing it here also consumes a pending
        // signal.
        if (!ServerReadyEvent.WaitOne(0))
        {
          //dummy
          PipeTransaction emptyTrx = new EmptyTransaction();
          PipeCommsExceptionPolicy policy = new PipeCommsExceptionPolicy();
          policy.Process(() => { PipeHelper.SendPipeMessage(ref emptyTrx, this.PipeName, this.ServerReadyEvent, 500); }, true);
        }
        else
        {
          LcLogger.Debug(ToString(), "--- Server Ready Event has been set ---");
        }
        
        // Busy-waits until the loop thread reports it has ended; only then are the two events
        // closed.
        while (!ServerQuit.WaitOne(0))
          ;
      }
      finally
      {
        ServerStop.Close();
        ServerQuit.Close();
      }
    }

    private System.Threading.ManualResetEvent ConnStatusEvent { get; set; }
    public CommConnection CommDriver { get; private set; }
    private CommBrowser Browser { get; set; }
    /// <summary>
    /// True only if the driver supports connected messaging, is online and CIP-connected, and the
    /// last reported status is Established.
    /// </summary>
    public bool IsConnected
    {
      get
      {
        var messaging = CommDriver as ICipConnectedMessaging;
        if (messaging == null)
          return false;
        return ((CommDriver.Status == StatusConnection.Online)
            && messaging.IsCipConnected && (ConnStatus == ConnectionStatus.Established));
      }
    }

    private System.Threading.ReaderWriterLockSlim connStatusLockSlim_ = new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.NoRecursion);
    private ConnectionStatus connectionStatus_;
    public ConnectionStatus ConnStatus
    {
      get
      {
        connStatusLockSlim_.EnterReadLock();
        var tmp = connectionStatus_;
        connStatusLockSlim_.ExitReadLock();
        return tmp;
      }
      private set
      {
        connStatusLockSlim_.EnterWriteLock();
        connectionStatus_ = value;
        connStatusLockSlim_.ExitWriteLock();
      }
    }

    public event EventHandler<EventArgs> ConnectionClosed;

    public void Disconnect()
    {
        ConnKeeper.Stop();
        if ((CommDriver != null) && (CommDriver.Status == StatusConnection.Online))
        {
            CommDriver.Dispose();
        }

        CommDriver = null;
        LcLogger.Debug(this.ToString(), "Disconnect done.");

    }

    public bool SetPathAndConnect(string cipPath)
    {
      // Preset so a failed attempt cannot leave an earlier Established status in place.
      ConnStatus = ConnectionStatus.Timeout;

      if (String.IsNullOrWhiteSpace(cipPath))
      {
        LcLogger.ErrorFormat(this.ToString(),
          "Invalid CIP path '{0}'", cipPath);
        return false;
      }

      CreateRSLinxConnection();

      //Use ICipconnectedMessaging to create connection
      var connMsg = CommDriver as ICipConnectedMessaging;

      Result resultInfo = OpenPathAndConnect(cipPath, connMsg);

      return HandleConnResult(resultInfo);
     }

    private Result OpenPathAndConnect(string cipPath, ICipConnectedMessaging connMsg)
    {
      // Null when the driver created above does not implement ICipConnectedMessaging.
      if (connMsg == null)
      {
        throw new LcException(ToString(), "The conversion from CommDriver is failed.");
      }

      Result resultInfo = connMsg.Open(cipPath);
      if (!resultInfo.IsSuccess())
      {
        return resultInfo;
      }
      // Reset before connecting, so HandleConnResult's wait only sees a status reported for this
      // attempt.
      if (ConnStatusEvent != null)
      {
        ConnStatusEvent.Reset();
      }

      // ConnStatusCallback receives status reports; reading Result blocks this thread until the
      // connect task completes.
      var connTask = connMsg.ConnectAsync(CipMessage.CreateIoi((uint)0x02u, 1, true), //Default for CIP
        300, 7500, 20000,
        0x123123u, ConnStatusCallback);
      LcLogger.DebugFormat(this.ToString(), "Created communication connection to: {0}", CommDriver.ConnectionPath);
      return connTask.Result;
    }

    private bool HandleConnResult(Result resultInfo)
    {
      if (resultInfo.IsSuccess())
      {
        if (ConnStatusEvent != null)
        {
          // Waits up to 60,000 ms for the first status callback. On timeout it returns false and
          // leaves the driver in place.
          if (!ConnStatusEvent.WaitOne(60000))
          {
            LcLogger.ErrorFormat(this.ToString(), "Timed-out while waiting for connection status from communication connection with {0}.", CommDriver.ConnectionPath);
            return false;
          }
          else
          {
            LcLogger.DebugFormat(this.ToString(), "Initial connection status received from communication connection with {0}.", CommDriver.ConnectionPath);
          }
        }
      }
      else
      {
        LcLogger.Debug(this.ToString(), resultInfo.ToString());
        return false;
      }
      return true;
    }

    /// <summary>
    /// Called by the driver. Established starts the keeper; error, timeout, failed, closed or
    /// unknown values stop it and raise ConnectionClosed. The status event is set in every case, so
    /// a waiting HandleConnResult always wakes.
    /// </summary>
    private void ConnStatusCallback(Response<ConnectionStatus> response)
    {
      bool notifyNow = false;
      //Get result info
      ConnStatus = response.Data;

      LcLogger.DebugFormat(this.ToString(), "The ResultInfo.ConnectionStatus is '{0}'", ConnStatus);
      switch (ConnStatus)
      {
        case ConnectionStatus.Established:
          ConnKeeper.Start();
          break;
        // Bad, unexpected, failed, and closed.
        case ConnectionStatus.Error:
        case ConnectionStatus.Timeout:
        case ConnectionStatus.Failed:
        case ConnectionStatus.Closed:
          {
            notifyNow = true;
            break;
          }

        default:
          {
            LcLogger.Error(ToString(), "Unknown status.");
            notifyNow = true;
            break;
          }
      }
      if (ConnStatusEvent != null)
      {
        ConnStatusEvent.Set();
      }

      if (notifyNow)
      {
        ConnKeeper.Stop();
        // Null after Shutdown, which clears all handlers before tearing down.
        if (ConnectionClosed != null)
        {
          ConnectionClosed(this, EventArgs.Empty);
        }
      }
    }

    public void UpdateLastSent()
    {
      // Stamped with local time, matching the initial value of lastMsgTimestamp_.
      LastMsgTimestamp = DateTime.Now;
    }

    // The transactions of SELDALOR.PipeBase run against this server through that interface.
    void SELDALOR.PipeBase.IPipeServer.Stop()
    {
      // Only raises the stop flag. Called from a transaction on the loop thread, it ends the loop
      // right after the current message. It does not wait or release resources the way Shutdown
      // does.
      ServerStop.Set();
    }

    bool SELDALOR.PipeBase.IPipeServer.SetPathAndConnect(string cipPath, string rslinxEdition)
    {
      // The second argument is not used; the edition comes from the flag read in
      // CreateRSLinxConnection.
      return SetPathAndConnect(cipPath);
    }

    ConnectionStatus SELDALOR.PipeBase.IPipeServer.ConnectionStatus { get { return ConnStatus; } }
  }
}
