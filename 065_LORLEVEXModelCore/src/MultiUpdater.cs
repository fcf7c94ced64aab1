using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// The default data updater implementation used in the model core.
    /// When query events, it gathers all the data
    /// and sends the data all in one batch, after a fixed interval.
    /// </summary>
    public sealed class MultiUpdater : IDataUpdater
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MultiUpdater"/> class.
        /// </summary>
        /// <param name="node">The top data manager.</param>
        /// <exception cref="ArgumentNullException">
        /// When <paramref name="node"/> is null.
        /// </exception>
        public MultiUpdater(INode node)
        {
            if (node.IsNull())
            {
                throw new ArgumentNullException("topDataManager");
            }
            m_topDataManager_AA00r = node;
            m_connection_AA00r = node.Connection;
            this.Items = new MultiUpdaterItems(this);
        }

        /// <summary>
        /// Closes this updater as it is no longer in use.
        /// </summary>
        public void Close()
        {
            // Setting the infinite timeout first withdraws the read requests while the items are
            // still present.
            this.UpdateInterval = ThreadInvoker.InfiniteTimeout;
            this.Update = null;
            Items.Clear();
        }

        /// <summary>
        /// Occurs when the data is updated.
        /// </summary>
        public event EventHandler<UpdaterEventArgs> Update;

        /// <summary>
        /// Gets or sets the interval using which the updater should poll the
        /// changing data for updates.
        /// </summary>
        public TimeSpan UpdateInterval
        {
            get
            {
                lock (m_C1_lock)
                {    return m_updateInterval_C1;   }
            }
            set
            {
                // Only the infinite timeout (-1 ms) may be negative; any other negative span
                // throws.
                if (value.Ticks < 0 &&
                    value != ThreadInvoker.InfiniteTimeout)
                {
                    throw new ArgumentOutOfRangeException("value", "Negative timespans aren't allowed - except for -1 ms to indicate 'listen only'");
                }

                lock (m_C1_lock)
                {
                    // This must be read before the new interval is stored, because resuming from
                    // listen-only mode depends on the old value.
                    Boolean wasInfinite = m_updateInterval_C1 == ThreadInvoker.InfiniteTimeout;

                    // mark the last tick as 0 so that we don't resume on that tick
                    // and fire off a callback too soon.
                    m_lastIntervalTick_C1 = DateTime.MinValue;

                    m_updateInterval_C1 = value;

                    if (wasInfinite
                        && value != ThreadInvoker.InfiniteTimeout)
                    {
                        // we need to fire out all the "last" values immediately
                        // because say you had a changing datum like "COOLING", that
                        // hasn't changed since the data has been changing. 

                        // so lets say your update interval is 500 ms and you have one item.
                        // you would last fire off that event (of it going into "listen" mode)
                        // at 5200ms.
                        // Then, at 5400ms, we set the update interval to be back to 500 ms
                        // The next event you see is at 5700.

                        // In the mean time though, that one item was in a non-updating state
                        // because you weren't requesting updates.
                        //
                        // The following code fixes that.
                        List<UpdateInfo> list = new List<UpdateInfo>();
                        // Each item is resent with its current data as both new and previous
                        // value, so subscribers get every value again at once.
                        list.AddRange(Items.GetSnapshot_C1().Select(a => new UpdateInfo(a, a.Data, a.Data)));
                        this.BeginUpdateEvent(list);
                    }

                    // Runs after the snapshot is sent, so every item starts the new interval
                    // counted as not yet updated.
                    Items.ResetAllItemsForInterval_C1();
                    
                    if (value != ThreadInvoker.InfiniteTimeout)
                    {
                        // wake up intervals
                        this.MarkNextInterval_C1Unlocked();
                    }
                    else
                    {
                        // put outta here
                        ConnectionUpdateInfo connectionInfo;

                        // In listen-only mode the read requests for every item are withdrawn from
                        // the connection, if one is registered.
                        if (CentralManager.TryGetExistingConnectionInfo_M1(m_connection_AA00r,
                            out connectionInfo))
                        {
                            foreach (IChangingData changingData in this.Items)
                            {
                                connectionInfo.UnregisterReadRequest_M1(changingData,
                                    changingData.ReadSource, m_updaterID_99r);
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Gets the node.
        /// </summary>
        public INode Node
        {
            get { return m_topDataManager_AA00r; }
        }

        /// <summary>
        /// Gets or sets the callback data to use.
        /// </summary>
        public CallbackData CallbackData
        {
            get { return m_callbackData_99; }
            set
            {
                if (!Enum.IsDefined(typeof(CallbackData), value))
                {
                    throw new ArgumentOutOfRangeException("value", "value is not a defined CallbackData");
                }
                m_callbackData_99 = value;
            }
        }

        /// <summary>
        /// Gets or sets the values that should and should not be reported 
        /// to the user.
        /// </summary>
        public Boolean ReportPendingValues { get; set; }

        /// <summary>
        /// Gets or sets the main invoker for updates to be fired on the main thread.
        /// When set to null, the asynchronous invoker is used.
        /// </summary>
        /// <value>The main invoker.</value>
        public IThreadInvoker MainInvoker
        {
            get { return m_mainInvoker_99; }
            set
            {
                // Null is replaced with the asynchronous invoker, so the invoker is never null.
                if (value.IsNull())
                {
                    value = AsyncInvoker.Instance;
                }
                m_mainInvoker_99 = value;
            }
        }

        /// <summary>
        /// Gets or sets the message priority that this multi-updater should use
        /// when contacting other connection-infos for managing read requests.
        /// </summary>
        public MessagePriority MessagePriority
        {
            get { return m_messagePriority_99; }
            set
            {
                if (!Enum.IsDefined(typeof(MessagePriority), value))
                {
                    throw new ArgumentOutOfRangeException("value", "value is not a defined MessagePriority");
                }
                m_messagePriority_99 = value;
            }
        }

        /// <summary>
        /// Gets an enumerable list of the items being watched
        /// </summary>
        public MultiUpdaterItems Items { get; private set; }

        #region Private
        /// <summary>
        /// Marks the last tick, executes and callback and marks the next interval.
        /// </summary>
        private void MarkNextInterval_C1Unlocked()
        {
            // A disposed node closes the updater, which sets listen-only mode and clears the
            // items, so no further intervals are scheduled.
            if (this.Node.IsDisposed)
            {
                Logger.Instance.Warn("Multi-Updater not closed before disposing of the Node");
                this.Close();
                return;
            }
            TimeSpan updateInterval = m_updateInterval_C1;
            DateTime lastTick = m_lastIntervalTick_C1;
            DateTime nowTick = DateTime.UtcNow;

            if (updateInterval == ThreadInvoker.InfiniteTimeout)
            {
                return;
            }
            // if we have a new last tick, and 
            // not all the items have been updated, don't execute
            // anything
            if (lastTick != DateTime.MinValue)
            {
                // A new interval starts only after every item has reported since the last one, so
                // a slow item holds back the whole batch.
                if (!Items.AllItemsUpdated_C1)
                {
                    return;
                }
            }

            // With the last tick at DateTime.MinValue, nextTick is far in the past, so the first
            // interval starts at once.
            DateTime nextTick = lastTick + updateInterval;
            Boolean okToExec = false;
            // A zero interval always starts a new interval as soon as all items have updated.
            if (updateInterval == TimeSpan.Zero)
            {
                okToExec = true;
            }
            else if (nextTick <= nowTick)
            {
                okToExec = true;
            }

            if (okToExec)
            {
                // marks the beginning of an interval
                m_timerToken_C1 = null;
                m_lastIntervalTick_C1 = nowTick;
                // Starting an interval resets the per-item flags and invalidates all items, which
                // asks them to read again.
                Items.ResetAllItemsForInterval_C1();
                Items.InvalidateAllItems_C1();
            }
            else
            {
                // Only one timer is pending at a time; the token lets the callback ignore timers
                // that have been replaced or cleared.
                if (m_timerToken_C1.IsNull())
                {
                    m_timerToken_C1 = new object();
                    // Example: with the last tick at 5200 ms, a 500 ms interval, and now at 5400
                    // ms, the timer fires after 300 ms.
                    Timer.WeakSingleShot(nextTick - nowTick, TimerCallback_AA00, m_timerToken_C1);
                }
            }
        }

        /// <summary>
        /// Stores the received updates and sends those that should be reported.
        /// </summary>
        /// <param name="updates">The received updates.</param>
        /// <param name="fullUpdate">The full updated data set.</param>
        void IDataUpdater.PerformUpdate_AA00(List<UpdateInfo> updates, UpdatedDataSet fullUpdate)
        {
            lock (m_C1_lock)
            {
                // Item data is stored before filtering, so updates that are held back still change
                // each item's current value.
                Items.UpdateItemData_C1(updates);

                List<UpdateInfo> updatesToSend = new List<UpdateInfo>();
                foreach (UpdateInfo info in updates)
                {
                    if (this.CanSendUpdate_AA00(info))
                    {
                        updatesToSend.Add(info);
                    }
                }

                if (updatesToSend.Count > 0)
                {
                    this.BeginUpdateEvent(updatesToSend);
                }

                // A pending timer will start the next interval itself, so it is only checked here
                // when none is waiting.
                if (m_timerToken_C1.IsNull())
                {
                    this.MarkNextInterval_C1Unlocked();
                }
            }
        }

        /// <summary>
        /// Invokes interval notifications on the main thread.
        /// </summary>
        internal void BeginUpdateEvent(IEnumerable<UpdateInfo> updatesToSend)
        {
            if (this.Node.IsDisposed)
            {
                // Just to make sure we're closed.
                this.Close();
                return;
            }
            m_mainInvoker_99.BeginThreadInvoke(
                this.Update, this, new UpdaterEventArgs(updatesToSend));
        }

        /// <summary>
        /// Callback that executes every time the timer's tick.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="TimerEventArgs"/> instance containing the event data.</param>
        private void TimerCallback_AA00(Object sender, TimerEventArgs args)
        {
            lock (m_C1_lock)
            {
                // A timer whose token is no longer current was replaced or cancelled, so it does
                // nothing.
                if (!args.UserToken.RefEquals(m_timerToken_C1))
                {
                    return;
                }

                m_timerToken_C1 = null;

                this.MarkNextInterval_C1Unlocked();
            }
        }

        /// <summary>
        /// Determines whether the specified update can be sent.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        private Boolean CanSendUpdate_AA00(UpdateInfo info)
        {
            if (!info.UpdateSuccessful_99)
            {
                return false;
            }

            // if we're not reporting pending values and the current data
            // has a pending value OR
            // if the data being received is for a pending commit
            // (we don't care about receiving pending commits that aren't
            // for the top level pending value)
            // (we want to report pending commits that are for the 
            // top level pending value, to allow us to use pending editing
            // for internal user-settable data
            if (ReportPendingValues)
            {
                // While pending values are reported, ordinary updates are held back for data that
                // has a pending commit text or value, but pending-edit updates still go through.
                if (!(info is PendingEditUpdateInfo))
                {
                    IChangingData changingData = info.ChangingData;
                    Object value;
                    var map = changingData.Manager.Node.AttachedNodeProperties;
                    if (map.TryGetProperty(changingData, "PendingCommitText", out value)
                    || map.TryGetProperty(changingData, "PendingCommitValue", out value))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Pending-edit updates are dropped when pending values are not reported.
                if (info is PendingEditUpdateInfo)
                {
                    return false;
                }
            }

            // if this is initial data sent that didn't change at all,
            // and the callback data is only onlyChanged
            // it doesn't need sending
            if (!info.IsDataChanged && info.PreviousData.UtcTimeStamp != DateTime.MinValue)
            {
                if (this.m_callbackData_99 == CallbackData.OnlyChanged)
                {
                    // In OnlyChanged mode unchanged data is skipped, except for pending-edit
                    // updates.
                    if (!(info is PendingEditUpdateInfo))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        internal readonly Object m_C1_lock = new Object();
        internal readonly Int32 m_updaterID_99r = CentralManager.GetID_99();
        readonly INode m_topDataManager_AA00r;
        internal readonly Utilities.Message.IConnection m_connection_AA00r;
        IThreadInvoker m_mainInvoker_99 = ThreadInvoker.Current;
        CallbackData m_callbackData_99 = CallbackData.OnlyChanged;
        internal MessagePriority m_messagePriority_99 = MessagePriority.MediumLow;
        DateTime m_lastIntervalTick_C1 = DateTime.MinValue;
        TimeSpan m_updateInterval_C1 = TimeSpan.FromMilliseconds(500);
        Object m_timerToken_C1;
    }
}
