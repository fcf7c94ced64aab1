/*
 * Keeps a pipe server's device connection alive by sending an identity status transaction whenever
 * no message has gone through for longer than the keep-alive timeout. Start arms a one-shot timer
 * and Stop disarms it. While running, each tick re-arms the timer itself, so ticks never overlap.
 * The idle flag is shared between the caller's thread and the timer thread, so it is read and
 * written under a reader-writer lock.
 */
using System;
using SELDALOR.CCWCommsExceptions;
using SELDALOR.PipeBase;
using NORSAREX.Logger;
using LORLEVEX.Comm;

namespace NORSAREX.Pipes
{
  public class ConnectionKeeper
  {
    /// <summary>
    /// With ticks every TimerQuantum ms, a send goes out at the first tick after 8000 ms of
    /// silence. For example, with the last message at 0, ticks come at 3200, 6400 and 9600, and the
    /// send happens at 9600.
    /// </summary>
    private const uint DefaultKeepAliveTimeOut = 8000;  // 8s.

    private const uint TimerQuantum = 3200;

    private readonly PipeServer server_;
    private readonly System.Threading.Timer timer_;
    private bool IsIdle { get { idleLock_.EnterReadLock(); var tmp = isIdle_; idleLock_.ExitReadLock(); return tmp; } }
    private bool isIdle_ = true;
    private System.Threading.ReaderWriterLockSlim idleLock_ = new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.NoRecursion);

    public ConnectionKeeper(PipeServer server)
    {
      this.server_ = server;
      // Created disarmed (infinite due time), so nothing fires until Start.
      timer_ = new System.Threading.Timer(TimerCallback, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
    }

    public void Start()
    {
      try
      {
        idleLock_.EnterWriteLock();
        // Start does nothing while already running, so repeated calls do not restart the
        // countdown.
        if (isIdle_)
        {
          isIdle_ = false;
          timer_.Change(TimerQuantum, System.Threading.Timeout.Infinite);
        }
      }
      finally
      {
        idleLock_.ExitWriteLock();
      }
    }

    public void Stop()
    {
      try
      {
        idleLock_.EnterWriteLock();
        if (!isIdle_)
        {
          isIdle_ = true;
          timer_.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }
      }
      finally
      {
        idleLock_.ExitWriteLock();
      }
    }

    private void TimerCallback(object state)
    {
      // If Stop ran since the last tick, the callback returns without re-arming, which ends the
      // tick chain.
      bool tmp = IsIdle;
      if (!tmp)
      {
        var latest = server_.LastMsgTimestamp;
        var elapsed = DateTime.Now - latest;
        if ((uint)elapsed.TotalMilliseconds > DefaultKeepAliveTimeOut)
        {
          var cipMessage = IdentityStatusTransaction;
          var policy = new PipeCommsExceptionPolicy();
          // Goes to the server's own pipe name and ready event, so it arrives as an ordinary
          // client request in that server's ProcessPipeMessage.
          policy.Process(() => { PipeHelper.SendPipeMessage(ref cipMessage, server_.PipeName, server_.ServerReadyEvent, 60000); }, false);
          LcLogger.InfoFormat(ToString(), "Time elapsed : {0}", elapsed);
        }
        // Re-armed only after the send, so a slow send (up to 60000 ms) delays the next tick
        // instead of overlapping it.
        timer_.Change(TimerQuantum, System.Threading.Timeout.Infinite);
      }
    }

    /// <summary>
    /// Returns a new instance on each read, because the send takes it by ref.
    /// </summary>
    private static PipeTransaction IdentityStatusTransaction
    {
      get
      {
        return new CIPMessageTransaction(1, 1, 5, 0x0e);
      }
    }
  }
}
