/*
 * Refreshes a group of items on a repeating timer and raises Update on MainInvoker with what each
 * received data set yields. Each timer tick registers every item for reading and skips the tick if
 * the previous one is still registering. Results come back through PerformUpdate_AA00, which lets
 * Items filter the set. IsUpdating starts and stops the timer, Close stops it for good, and
 * m_D1_lock guards the updating, disposed and interval state.
 */
#region using

using System;
using System.Diagnostics;
using System.Threading;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

#endregion

namespace LORLEVEX.Model.Core
{
  /// <summary>
  /// Refreshes the item group on a shared timer and raises one Update event per received data set with qualifying items
  /// on MainInvoker. Writes are ignored.
  /// </summary>
  public sealed class TrendUpdater : NotifyPropertyChanged, IDataUpdater
  {
    public bool          IsDisposed => m_isDisposed_D1;
    public event EventHandler<UpdaterEventArgs> Update;

    public TrendUpdaterItems Items { get; }

    #region MainInvoker

    public IThreadInvoker MainInvoker
    {
      [DebuggerStepThrough]
      get { return m_mainInvoker_99; }
      set
      {
        if (value == null)
          value = AsyncInvoker.Instance;

        // The atomic exchange returns the previous invoker, so PropertyChanged is raised only when
        // the invoker actually changed.
        IThreadInvoker oldInvoker = Interlocked.Exchange(ref m_mainInvoker_99, value);

        if (value == oldInvoker)
          return;

        RaisePropertyChanged("MainInvoker");
      }
    }

    #endregion

    #region UpdateInterval

    public TimeSpan UpdateInterval
    {
      [DebuggerStepThrough]
      get
      {
        lock (m_D1_lock)
          return m_updateInterval_D1;
      }
      [DebuggerStepThrough]
      set
      {
        // Accepts 10 ms up to 1 hour, both inclusive.
        if (value < TimeSpan.FromMilliseconds(10))
          throw new ArgumentOutOfRangeException("value", "interval must be at least 10 ms");

        if (value > TimeSpan.FromHours(1))
          throw new ArgumentOutOfRangeException("value", "interval must be at most 1 hr");

        lock (m_D1_lock)
        {
          m_lastIntervalTick_D1 = DateTime.MinValue;

          m_updateInterval_D1 = value;

          // While updating, the timer restarts with zero due time, so the first tick under the new
          // interval fires at once.
          if (m_isUpdating_D1)
            m_updateTimer_D1.Change(TimeSpan.Zero, value);
        }

        RaisePropertyChanged("UpdateInterval");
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

        if (value == m_messagePriority_99)
          return;

        m_messagePriority_99 = value;

        RaisePropertyChanged("MessagePriority");
      }
    }

    #endregion

    #region IsUpdating

    public bool IsUpdating
    {
      get
      {
        lock (m_D1_lock)
          return m_isUpdating_D1;
      }
      set
      {
        lock (m_D1_lock)
        {
          // Setting the current value again does nothing, so there is no timer change and no
          // PropertyChanged.
          if (m_isUpdating_D1 == value)
            return;

          m_isUpdating_D1 = value;

          if (value)
            m_updateTimer_D1.Change(TimeSpan.Zero, UpdateInterval);
          else
          {
            // Unregistering is posted through ThreadInvoker.BeginInvoke instead of running under
            // m_D1_lock, and the timer is parked with infinite due time and period.
            ThreadInvoker.BeginInvoke(Items.UnregisterAllItems_AA00);
            m_updateTimer_D1.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
          }
        }

        RaisePropertyChanged("IsUpdating");
      }
    }

    #endregion

    #region Private

    private bool m_isUpdating_D1;
    /// <summary>
    /// Set under m_D1_lock by Close; PerformUpdate_AA00 checks it under the same lock.
    /// </summary>
    internal bool m_isDisposed_D1;

    internal readonly object        m_D1_lock        = new object();

    private IThreadInvoker m_mainInvoker_99 = ThreadInvoker.Current;
    internal readonly   int           m_updaterID_99r  = CentralManager.GetID_99();
    internal MessagePriority   m_messagePriority_99 = MessagePriority.Normal;
    private  TimeSpan          m_updateInterval_D1  = TimeSpan.FromMilliseconds(500);
    private  DateTime          m_lastIntervalTick_D1 = DateTime.MinValue;

    private          LORLEVEX.Utilities.Timer  m_updateTimer_D1            = new LORLEVEX.Utilities.Timer();
    /// <summary>
    /// Held only while a tick registers the items, so overlapping ticks skip instead of running
    /// together.
    /// </summary>
    private          object m_AA000_updateTimerLock     = new object();
    #endregion

    #region Constructor

    public TrendUpdater()
    {
      Items = new TrendUpdaterItems(this);
      m_updateTimer_D1.TimerEvent += UpdateTimer_TimerEvent_D0;
    }

    #endregion

    #region Close

    /// <summary>
    /// Stopping first unregisters the items and parks the timer; the disposed flag then makes
    /// PerformUpdate_AA00 ignore later results, and clearing Update drops every handler.
    /// </summary>
    public void Close()
    {
      IsUpdating = false;

      lock (m_D1_lock)
        m_isDisposed_D1 = true;

      Update = null;
      Items.Clear();

      GC.SuppressFinalize(this);

      RaisePropertyChanged("IsDisposed");
      Items.RaisePropertyChanged("IsReadOnly");
    }

    /// <summary>
    /// Runs Close for an updater that was never closed; Close itself suppresses finalization.
    /// </summary>
    ~TrendUpdater() { Close(); }

    #endregion

    #region IDataUpdater

    void IDataUpdater.PerformUpdate_AA00(System.Collections.Generic.List<UpdateInfo> set, UpdatedDataSet fullUpdate)
    {
      // Any data set that contains a write is ignored entirely.
      if (fullUpdate.HasWrite_99)
        return;

      lock (m_D1_lock)
      {
        if (m_isDisposed_D1)
          return;

        if (!m_isUpdating_D1)
          return;

        var filtered = Items.HandleDataUpdate_D1(set);

        if (filtered.Count == 0)
          return;

        // The Update delegate is read here, so handlers added after this point do not receive this
        // set.
        m_mainInvoker_99.BeginThreadInvoke(Update, this, new UpdaterEventArgs(filtered));
      }
    }

    #endregion

    #region Private

    private void UpdateTimer_TimerEvent_D0(object sender, TimerEventArgs e)
    {
      // only register if we're not already running - this ensures one thread at a time;
      // a skipped tick does no harm, the next tick will take over

      if (Monitor.TryEnter(m_AA000_updateTimerLock))
      {
        try
        {
          Items.RegisterAllItems_AA00();
        }
        finally
        {
          Monitor.Exit(m_AA000_updateTimerLock);
        }
      }
    }

    #endregion
  }
}
