/*
 * Keeps one changing data item refreshed at a chosen interval and hands each received update to a
 * caller-supplied callback on MainInvoker. A Create overload wraps the typed callback in an
 * untyped intermediary, builds the updater and schedules its first read through
 * MarkNextInterval_B1Unlocked. That method either registers a read request with the connection
 * info at once or arms a weak single-shot timer. The read result comes back through
 * PerformUpdate_AA00 and the timer through TimerCallback_AA00, and each of them schedules again.
 * The interval, last tick, state and timer token are shared between these paths under m_B1_lock,
 * and an interval of ThreadInvoker.InfiniteTimeout stops scheduling and withdraws the read
 * request.
 */
#region using

using System;
using System.Diagnostics;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

#endregion

namespace LORLEVEX.Model.Core
{
  public sealed class SingleUpdater : IDataUpdater
  {
    public IChangingData Source { get { return m_updateSource_AA00r; } }

    #region MainInvoker

    public IThreadInvoker MainInvoker
    {
      [DebuggerStepThrough]
      get { return m_mainInvoker_99; }
      set
      {
        // A null invoker falls back to AsyncInvoker.Instance, so this setter never stores null.
        if (value == null)
          value = AsyncInvoker.Instance;

        m_mainInvoker_99 = value;
      }
    }

    #endregion

    #region UpdateInterval

    public TimeSpan UpdateInterval
    {
      [DebuggerStepThrough]
      get
      {
        lock (m_B1_lock)
          return m_updateInterval_B1;
      }
      [DebuggerStepThrough]
      set
      {
        // Only ThreadInvoker.InfiniteTimeout may be negative; zero is allowed and makes every
        // scheduling pass request a read at once.
        if ((value.Ticks < 0) && (value != ThreadInvoker.InfiniteTimeout))
          throw new ArgumentOutOfRangeException("value", "Negative timespans aren't allowed - except for -1 ms to indicate " +
                                                         "'listen only'");

        IReadable readSource = m_updateSource_AA00r.ReadSource;

        lock (m_B1_lock)
        {
          bool wasInfinite = m_updateInterval_B1 == ThreadInvoker.InfiniteTimeout;

          // Resetting the last tick to DateTime.MinValue makes the next scheduling pass see its
          // tick as overdue, so a new finite interval starts with an immediate read request rather
          // than a timer.
          m_lastIntervalTick_B1 = DateTime.MinValue;
          m_updateInterval_B1 = value;

          // Leaving listen-only mode posts the current data as an update whose previous and new
          // data are the same item, so the callback gets a starting value as it does on creation.
          if (wasInfinite && (value != ThreadInvoker.InfiniteTimeout))
          {
            Datum dataItem = m_updateSource_AA00r.Data;

            m_mainInvoker_99.BeginThreadInvoke(m_callbackIntermediary_AA00, new UpdateInfo(m_updateSource_AA00r, dataItem, dataItem));
          }

          if (value != ThreadInvoker.InfiniteTimeout)
          {
            MarkNextInterval_B1Unlocked(readSource);
            return;
          }

          ConnectionUpdateInfo connectionInfo;

          // Switching to listen-only withdraws the read request registered under m_updaterID_99r;
          // this is skipped when the connection has no existing info.
          if (CentralManager.TryGetExistingConnectionInfo_M1(m_updateSource_AA00r.Manager.Connection, out connectionInfo))
            connectionInfo.UnregisterReadRequest_M1(m_updateSource_AA00r, m_updateSource_AA00r.ReadSource, m_updaterID_99r);
        }
      }
    }

    #endregion

    #region CallbackData

    public CallbackData CallbackData
    {
      [DebuggerStepThrough]
      get { return m_callbackData_99; }
      [DebuggerStepThrough]
      set
      {
        // Enum.IsDefined rejects integers cast to the enum that match none of its declared
        // members.
        if (!Enum.IsDefined(typeof(CallbackData), value))
          throw new ArgumentOutOfRangeException("value", "value is not a defined CallbackData");

        m_callbackData_99 = value;
      }
    }

    #endregion

    #region MessagePriority

    public MessagePriority MessagePriority
    {
      [DebuggerStepThrough]
      get { return m_messagePriority_99; }
      [DebuggerStepThrough]
      set
      {
        if (!Enum.IsDefined(typeof(MessagePriority), value))
          throw new ArgumentOutOfRangeException("value", "value is not a defined MessagePriority");

        m_messagePriority_99 = value;
      }
    }

    #endregion

    #region ReportPendingValues

    /// <summary>
    /// When true, CanSendUpdate_AA00 lets pending-edit updates through and holds back ordinary
    /// updates while the item has a pending commit attached; when false, pending-edit updates are
    /// dropped.
    /// </summary>
    public bool ReportPendingValues { get; set; }

    #endregion

    #region ReportFailedUpdates

    /// <summary>
    /// When false, updates whose read failed are dropped in CanSendUpdate_AA00 before any other
    /// check runs.
    /// </summary>
    public bool ReportFailedUpdates { get; set; }

    #endregion

    #region Private

    /// <summary>
    /// Guards the _B1 fields; every call to MarkNextInterval_B1Unlocked is made while this lock is
    /// held.
    /// </summary>
    private readonly object     m_B1_lock           = new object();
    /// <summary>
    /// UTC time of the last read request; DateTime.MinValue makes the next scheduling pass request
    /// a read at once.
    /// </summary>
    private          DateTime   m_lastIntervalTick_B1 = DateTime.MinValue;
    private          TimeSpan   m_updateInterval_B1  = TimeSpan.FromMilliseconds(500);
    /// <summary>
    /// WaitingOnRead while a registered read is outstanding, WaitingOnTimer while a single-shot
    /// timer is armed; PerformUpdate_AA00 reschedules only in the first state and
    /// TimerCallback_AA00 only in the second.
    /// </summary>
    private          UpdateState m_state_B1           = UpdateState.WaitingOnRead;

    private readonly        int         m_updaterID_99r             = CentralManager.GetID_99();
    private                 IThreadInvoker m_mainInvoker_99           = ThreadInvoker.Current;
    private                 CallbackData  m_callbackData_99           = CallbackData.OnlyChanged;
    private                 MessagePriority m_messagePriority_99      = MessagePriority.High;
    private                 IChangingData m_updateSource_AA00r;
    private                 Action<UpdateInfo> m_callbackIntermediary_AA00;
    /// <summary>
    /// Incremented for each armed timer; a timer callback carrying a different token is stale and
    /// ignored.
    /// </summary>
    private                 int         m_timerToken_99;

    /// <summary>
    /// Registers with UpdateManager, optionally posts the current data as a starting update when
    /// the source is supported, then schedules with the default 500 ms interval; since the last
    /// tick is still DateTime.MinValue, that schedule registers a read immediately.
    /// </summary>
    private SingleUpdater(IChangingData updateSource, Action<UpdateInfo> callbackIntermediary_AA00, bool fireStartingEvent)
    {
      m_updateSource_AA00r         = updateSource;
      m_callbackIntermediary_AA00  = callbackIntermediary_AA00;

      UpdateManager.ItemAdded_99(this, updateSource, updateSource.Manager.Node);

      IReadable readSource = m_updateSource_AA00r.ReadSource;

      if (fireStartingEvent && updateSource.IsSupported)
      {
        Datum dataItem = updateSource.Data;

        m_mainInvoker_99.BeginThreadInvoke(m_callbackIntermediary_AA00, new UpdateInfo(updateSource, dataItem, dataItem));
      }

      lock (m_B1_lock)
        MarkNextInterval_B1Unlocked(readSource);
    }

    #endregion

    #region Close

    /// <summary>
    /// Order matters: switching to listen-only stops scheduling and withdraws the read, then the
    /// callback is replaced so any update that reaches PerformUpdate_AA00 afterwards posts a no-op,
    /// and finally the updater leaves UpdateManager and the read request is withdrawn again.
    /// </summary>
    public void Close()
    {
      // after this, we no longer listen for updates
      UpdateInterval = ThreadInvoker.InfiniteTimeout;

      // clear the callback, just in case the read callbacks manages to squeak through
      // while we're waiting on the lock
      m_callbackIntermediary_AA00 = u => { };

      UpdateManager.ItemRemoved_99(this, m_updateSource_AA00r, m_updateSource_AA00r.Manager.Node);

      ConnectionUpdateInfo connectionInfo;

      if (CentralManager.TryGetExistingConnectionInfo_M1(m_updateSource_AA00r.Manager.Connection, out connectionInfo))
        connectionInfo.UnregisterReadRequest_M1(m_updateSource_AA00r, m_updateSource_AA00r.ReadSource, m_updaterID_99r);
    }

    #endregion

    #region CreateTyped

    /// <summary>
    /// Passes fireStartingEvent = true, so the callback receives the current data once right after
    /// creation when the source is supported.
    /// </summary>
    public static SingleUpdater Create<T>(IChangingData<T> dataItem,
                                          TimeSpan readTimeSpan,
                                          Action<Datum<T>, UpdateInfo> callback)
      => Create(dataItem, readTimeSpan, callback, true);

    public static SingleUpdater Create<T>(IChangingData<T> dataItem,
                                          TimeSpan readTimeSpan,
                                          Action<Datum<T>, UpdateInfo> callback,
                                          bool fireStartingEvent)
    {
      if (dataItem == null)
        throw new ArgumentNullException("dataItem", "item to get updates from must be set");

      if ((readTimeSpan.Ticks < 0) && (readTimeSpan != ThreadInvoker.InfiniteTimeout))
        throw new ArgumentOutOfRangeException("readTimeSpan", "Negative timespans aren't allowed - except for -1 ms to indicate " +
                                                     "'listen only'");

      if (callback == null)
        throw new ArgumentNullException("callback", "Callback must be set");

      Action<UpdateInfo> callbackIntermediary_AA00 = u =>
      {
        // The typed callback is still called when the update's data is not a Datum<T>, receiving
        // null data alongside the UpdateInfo.
        var data = u.Data as Datum<T>;
        callback(data, u);
      };

      // The constructor has already scheduled with the default interval; the block below replaces
      // the interval and schedules again. For 1 s, the last tick is the constructor's now, so the
      // next tick lies about 1 s ahead and a timer is armed; for zero, another read is registered;
      // for InfiniteTimeout nothing is scheduled.
      var updater = new SingleUpdater(dataItem, callbackIntermediary_AA00, fireStartingEvent);

      IReadable readSource = dataItem.ReadSource;

      lock (updater.m_B1_lock)
      {
        updater.m_updateInterval_B1 = readTimeSpan;
        updater.MarkNextInterval_B1Unlocked(readSource);
      }

      return updater;
    }

    #endregion

    #region CreateUntyped

    public static SingleUpdater Create<T>(IChangingData<T> dataItem,
                                          TimeSpan readTimeSpan,
                                          Action<Datum<T>> callback)
    {
      return Create(dataItem, readTimeSpan, callback, true);
    }

    public static SingleUpdater Create<T>(IChangingData<T> dataItem,
                                          TimeSpan readTimeSpan,
                                          Action<Datum<T>> callback,
                                          bool fireStartingEvent)
    {
      if (dataItem == null)
        throw new ArgumentNullException("dataItem", "item to get updates from must be set");
      
      if ((readTimeSpan.Ticks < 0) && (readTimeSpan != ThreadInvoker.InfiniteTimeout))
        throw new ArgumentOutOfRangeException("readTimeSpan", "Negative timespans aren't allowed - except for -1 ms to indicate " +
                                                     "'listen only'");

      if (callback == null)
        throw new ArgumentNullException("callback", "Callback must be set");

      Action<UpdateInfo> callbackIntermediary_AA00 = u =>
      {
        var data = u.Data as Datum<T>;

        // Unlike the typed overload, updates whose data is not a Datum<T> never reach this
        // callback.
        if (data != null)
          callback(data);
      };

      var updater = new SingleUpdater(dataItem, callbackIntermediary_AA00, fireStartingEvent);

      IReadable readSource = dataItem.ReadSource;

      lock (updater.m_B1_lock)
      {
        updater.m_updateInterval_B1 = readTimeSpan;
        updater.MarkNextInterval_B1Unlocked(readSource);
      }

      return updater;
    }

    #endregion

    #region IDataUpdater

    /// <summary>
    /// Only the first entry of the set is used. After delivering or suppressing it, a new schedule
    /// is made only in WaitingOnRead, because in WaitingOnTimer an armed timer will schedule
    /// instead.
    /// </summary>
    void IDataUpdater.PerformUpdate_AA00(System.Collections.Generic.List<UpdateInfo> set, UpdatedDataSet fullUpdate)
    {
      // A disposed manager closes the updater instead of delivering the update.
      if (m_updateSource_AA00r.Manager.IsDisposed)
      {
        Close();
        return;
      }

      UpdateInfo info = set[0];

      if (CanSendUpdate_AA00(info))
        m_mainInvoker_99.BeginThreadInvoke(m_callbackIntermediary_AA00, info);

      IReadable readSource = m_updateSource_AA00r.ReadSource;

      lock (m_B1_lock)
      {
        if (m_state_B1 == UpdateState.WaitingOnRead)
          MarkNextInterval_B1Unlocked(readSource);
      }
    }

    #endregion

    #region Private

    private enum UpdateState : byte
    {
      WaitingOnRead  = 0x1,
      WaitingOnTimer = 0x2, // this means there is an existing timer callback incoming
    }

    /// <summary>
    /// Runs on the timer's thread; a state or token mismatch means the schedule moved on after this
    /// timer was armed.
    /// </summary>
    void TimerCallback_AA00(object sender, TimerEventArgs args)
    {
      IReadable readSource = m_updateSource_AA00r.ReadSource;

      lock (m_B1_lock)
      {
        if (m_state_B1 != UpdateState.WaitingOnTimer)
        {
          return;
        }

        // check if we're a good listener - an old message shouldn't register anything here
        if ((int)args.UserToken != m_timerToken_99)
          return;

        MarkNextInterval_B1Unlocked(readSource);
      }
    }

    /// <summary>
    /// Chooses between an immediate read and a timer. Example: interval 500 ms, last tick at t, now
    /// t+200 ms gives a next tick of t+500 ms, so a timer is armed for 300 ms; at now t+600 ms the
    /// tick is overdue, a read is registered and the last tick becomes now.
    /// </summary>
    private void MarkNextInterval_B1Unlocked(IReadable readSource)
    {
      if (m_updateSource_AA00r.Manager.IsDisposed)
      {
        Logger.Instance.Warn("Single Updater not closed before disposing of the Node");
        Close();
        return;
      }

      TimeSpan lastInterval = m_updateInterval_B1;
      DateTime lastStartTime  = m_lastIntervalTick_B1;
      DateTime now         = DateTime.UtcNow;

      // Listen-only: neither a read nor a timer is set up, and the state is left unchanged.
      if (lastInterval == ThreadInvoker.InfiniteTimeout)
        return;

      DateTime nextTick       = lastStartTime + lastInterval;
      bool     requestUpdate  = false;

      // A zero interval requests a read on every pass, that is after each received update.
      if (lastInterval == TimeSpan.Zero)
        requestUpdate = true;
      else if (nextTick <= now)
        requestUpdate = true;

      if (requestUpdate)
      {
        m_state_B1            = UpdateState.WaitingOnRead;
        m_lastIntervalTick_B1 = now;

        CentralManager.GetConnectionInfo_M1(m_updateSource_AA00r.Manager.Connection)
          .RegisterItemForRead_M1(m_messagePriority_99, m_updateSource_AA00r, readSource, m_updaterID_99r);

        return;
      }

      m_state_B1 = UpdateState.WaitingOnTimer;
      // The incremented token travels as the timer's user token so TimerCallback_AA00 can tell
      // this timer from earlier ones.
      Timer.WeakSingleShot(nextTick - now, TimerCallback_AA00, System.Threading.Interlocked.Increment(ref m_timerToken_99));
    }

    /// <summary>
    /// Checks run in order: failed reads first, then the pending-edit rules, then suppression of
    /// unchanged data.
    /// </summary>
    private bool CanSendUpdate_AA00(UpdateInfo info)
    {
      if (!info.UpdateSuccessful_99)
        return ReportFailedUpdates;

      if (ReportPendingValues)
      {
        if (!(info is PendingEditUpdateInfo))
        {
          IChangingData changingData = info.ChangingData;

          object pendingCommit;
          AttachedProperties<object, object> props = changingData.Manager.Node.AttachedNodeProperties;

          // While either attached property is set for this item, an edit awaits commit and
          // ordinary updates are held back.
          if (props.TryGetProperty(changingData, "PendingCommitText", out pendingCommit) ||
              props.TryGetProperty(changingData, "PendingCommitValue", out pendingCommit))
            return false;
        }
      }
      else if (info is PendingEditUpdateInfo)
        return false;

      // we only suppress updates after our first update. this lets startup data come through subscribers

      if ((info.IsDataChanged_AA00 == false)
        && (info.PreviousData.UtcTimeStamp != DateTime.MinValue)
        && (m_callbackData_99       == CallbackData.OnlyChanged)
        && !(info is PendingEditUpdateInfo))
        return false;

      // Reached by successful updates that passed the pending-edit rules and either changed, are
      // the first one (previous timestamp DateTime.MinValue), are pending edits, or arrive while
      // CallbackData is not OnlyChanged.
      return true;
    }

    #endregion
  }
}
