/*
 * Sends a general-status transaction over the server's own pipe whenever nothing has been sent for
 * a while, and keeps the status from the reply. Start arms a one-shot timer. Each tick checks the
 * time since the last send, which UpdateLastSent refreshes. If that passes the timeout, the tick
 * sends a GeneralStatusTransaction through Server.SendPipeMessage and stores the GeneralStatus it
 * gets back. The tick then rearms the timer. Stop marks the object idle and disarms the timer.
 * Three separate locks guard the idle flag, the last-send time and the status, so no lock is ever
 * held while another is taken.
 */
using System.Diagnostics;
using System.Threading;
using TORLELIX.Logger;
using TORLELIX.PipeBase;
using TORLELIX.CommsException;

namespace TORLELIX.PipeServer
{
  public class KeepAlive
  {
    static GSRLogger logger_;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    static GSRLogger Logger
    {
      get
      {
        if (logger_ == null)
          logger_ = GSRLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        return logger_;
      }
    }

    public const uint DEFAULT_KEEPALIVE_TIMEOUT = 8000;
    /// <summary>
    /// Check period, not the send period: with an 8000 ms timeout, a status goes out on the third
    /// tick after the last send, at about 9600 ms.
    /// </summary>
    const uint TIMER_QUANTUM = 3200;  // milliseconds
    
    Timer keepAliveTimer_;
    System.DateTime lastSent_ = System.DateTime.Now;
    Server server_;
    long generalStatus_;

    ReaderWriterLockSlim keepAliveLock_ = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);
    ReaderWriterLockSlim idleLock_ = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);
    ReaderWriterLockSlim statusLock_ = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);

    /// <summary>
    /// Starts true so the first Start arms the timer; a Start while already running does not rearm
    /// it.
    /// </summary>
    bool bIdle_ = true;

    public KeepAlive(Server server)
    { 
      server_ = server;
      // Created disarmed; nothing fires until Start.
      keepAliveTimer_ = new Timer(TimerCallback, null, Timeout.Infinite, Timeout.Infinite);
    }

    public long GeneralStatus 
    {
      get 
      { 
        statusLock_.EnterReadLock();
        long status = generalStatus_;
        statusLock_.ExitReadLock();
        return status;
      }
      set 
      { 
        statusLock_.EnterWriteLock();
        generalStatus_ = value;
        statusLock_.ExitWriteLock();
      }
    }
        
    public void Start()
    {
      // The status is cleared on every Start, even if the timer is already running.
      GeneralStatus = 0;
      idleLock_.EnterWriteLock();
      if (bIdle_)
      {
        bIdle_ = false;
        // Due time only and an infinite period, so ticks never overlap; each tick rearms the timer
        // itself.
        keepAliveTimer_.Change(TIMER_QUANTUM, Timeout.Infinite);
      }
      idleLock_.ExitWriteLock();
    }

    public void Stop()
    {
      idleLock_.EnterWriteLock();
      if (!bIdle_)
      { 
        bIdle_ = true;
        keepAliveTimer_.Change(Timeout.Infinite, Timeout.Infinite);
      }
      idleLock_.ExitWriteLock();
    }
 
    void TimerCallback(object state)
    {
      idleLock_.EnterReadLock();
      bool bIdle = bIdle_;
      idleLock_.ExitReadLock();
      if (!bIdle)
      {
        keepAliveLock_.EnterReadLock();
        System.DateTime dtLastSent = lastSent_;
        keepAliveLock_.ExitReadLock();
        System.TimeSpan ts = System.DateTime.Now - dtLastSent;
        // Elapsed time is truncated to whole milliseconds; it must exceed 8000, so exactly 8000 ms
        // does not send.
        if ((int)ts.TotalMilliseconds > DEFAULT_KEEPALIVE_TIMEOUT)
        {
          PipeTransaction txn = CIPMessageTransaction.GeneralStatusTransaction;

          // lets make the reference valid while it is being used inside closure
          // The null check was removed, because such a null would be
          // dereferenced inside Server::SendPipeMessage function anyway
          PipeCommsExceptionPolicy policy = new PipeCommsExceptionPolicy();
          // SendPipeMessage may replace txn through the ref with the server's deserialized reply;
          // on a connect or ready timeout, txn stays the original with an error object added.
          policy.Process( () => Server.SendPipeMessage( ref txn, server_.PipeName, server_.ServerReadyEvent,  60000 ) );

          Logger.InfoFormat("KeepAlive: {0}", ts);
          // Read after the call so it takes the reply's status when the exchange succeeded.
          GeneralStatus = txn.GeneralStatus;
        }
        // Rearmed whether or not a send happened; a tick that finds the object idle does not
        // rearm, which ends the cycle after Stop.
        keepAliveTimer_.Change(TIMER_QUANTUM, Timeout.Infinite);
      }
    }

    /// <summary>
    /// Postpones the next keep-alive: any send that calls this resets the 8000 ms countdown.
    /// </summary>
    public void UpdateLastSent()
    {
      keepAliveLock_.EnterWriteLock();
      lastSent_ = System.DateTime.Now;
      keepAliveLock_.ExitWriteLock();
    }
  }
}
