using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// This class provides a high-performance replacement for System.Timers.Timer
    /// </summary>
    public sealed class Timer : IDisposable
    {
        /// <summary>
        /// An event that is called each time the timer fires.
        /// </summary>
        public event EventHandler<TimerEventArgs> TimerEvent;

        public object UserToken { get; set; }

        /// <summary>
        /// Replaced on every Change, so an entry still sitting in the shared queue from an earlier
        /// Change no longer refers to this timer.
        /// </summary>
        private QueueData m_queueData;
        /// <summary>
        /// One queue and one thread serve every Timer, SingleShot and WeakSingleShot in the
        /// process, keyed by UTC fire time.
        /// </summary>
        private static PriorityQueue<DateTime, IQueueData> s_timerQueue = new PriorityQueue<DateTime, IQueueData>();
        /// <summary>
        /// Set only when a new entry becomes the earliest, so the timer thread wakes and shortens
        /// its wait.
        /// </summary>
        private static AutoResetEvent s_resetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Creates an instance of Timer that is immediately active.
        /// </summary>
        public Timer(EventHandler<TimerEventArgs> timerEvent, object userToken, TimeSpan dueTime, TimeSpan period)
        {
            TimerEvent += timerEvent;
            UserToken = userToken;
            m_queueData = new QueueData(this);

            Change(dueTime, period);
        }

        /// <summary>
        /// Creates an inactive instance of Timer that can be activated using the Change method.
        /// </summary>
        public Timer() : this(null, null, ThreadInvoker.InfiniteTimeout, ThreadInvoker.InfiniteTimeout) { }

        /// <summary>
        /// The Change method causes the timer to start or stop firing. 
        /// </summary>
        /// <param name="dueTime">An amount of time to wait before firing the first tick (use InfiniteTimeout to stop the timer)</param>
        /// <param name="period">The amount of time to wait between all subsequent ticks (use InfiniteTimeout for one-shot events)</param>
        public void Change(TimeSpan dueTime, TimeSpan period)
        {
            // A negative due time is allowed only as InfiniteTimeout, which stops the timer.
            if (dueTime < TimeSpan.Zero && dueTime != ThreadInvoker.InfiniteTimeout)
            {
                throw new ArgumentOutOfRangeException("dueTime");
            }
            // A zero period is rejected; use InfiniteTimeout for a one-shot timer.
            if (period <= TimeSpan.Zero && period != ThreadInvoker.InfiniteTimeout)
            {
                throw new ArgumentOutOfRangeException("period");
            }

            lock (this)
            {
                try
                {
                    // Clearing the old weak target makes the stale queue entry report disposed, so
                    // it fires no more and is dropped when it reaches the head.
                    m_queueData.Self.SetTarget(null);
                }
                catch (InvalidOperationException ex) // This can happen if the object is finalized while we do this
                {
                    Logger.Instance.Error("error clearing timer target", ex);
                }

                // If we are creating a new timer entry, enter it into the entry queue
                if (dueTime != ThreadInvoker.InfiniteTimeout)
                {
                    // The queue entry holds the timer weakly, so an active timer that nobody
                    // references stops firing once it is collected.
                    m_queueData = new QueueData(this) { Interval = period };
                    EnqueueEntry(m_queueData, dueTime);
                }
            }

        }

        static void EnqueueEntry(IQueueData entry, TimeSpan dueTime)
        {
            bool firstPosition = false;
            lock (s_timerQueue)
            {
                // Remove any expired items before we insert new items
                while (s_timerQueue.Count > 0 && s_timerQueue.Peek().Value.IsDisposed)
                {
                    s_timerQueue.Dequeue();
                }

                // Set the insertion point time using the current time
                firstPosition = s_timerQueue.Enqueue(DateTime.UtcNow.Add(dueTime), entry);
            }

            // Set outside the lock; the timer thread takes the same lock after waking, so the new
            // head is seen either way.
            if (firstPosition)
            {
                s_resetEvent.Set();
            }
        }

        public void Dispose()
        {
            // A null Self makes IsDisposed true and FireNextEvent return MinValue, so the entry is
            // dropped without firing.
            m_queueData.Self = null;
        }


        /// <summary>
        /// Similar to SystemBeginInvokeLater this method can be used to queue up a function call (but there is no handle for canceling it)
        /// A strong reference to the target object is kept until the call is executed
        /// </summary>
        public static IDisposable SingleShot(TimeSpan dueTime, EventHandler<TimerEventArgs> handler, object userToken)
        {
            if (handler.IsNull())
            {
                throw new ArgumentNullException("handler");
            }
            // Zero is allowed and fires on the next pass of the timer thread.
            if (dueTime.Ticks < 0)
            {
                throw new ArgumentOutOfRangeException("dueTime");
            }

            SingleShotData data = new SingleShotData();
            try
            {
                data.Handler = handler;
                data.UserToken = userToken;
                EnqueueEntry(data, dueTime);
            }
            catch
            {
                // Disposing clears the handler, so an entry that did get queued is skipped instead
                // of firing.
                data.Dispose();
                throw;
            }
            // Disposing the returned object before it fires cancels the call.
            return data;
        }

        /// <summary>
        /// Similar to SystemBeginInvokeLater(TimeSpan) this method can be used to queue up a function call (but there is no handle for canceling it)
        /// but unlike that method the handler passed will be called using a weak reference, and will not fire if the handler goes out of scope
        /// </summary>
        public static IDisposable WeakSingleShot(TimeSpan dueTime, EventHandler<TimerEventArgs> handler, object userToken)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            if (dueTime.Ticks < 0)
            {
                throw new ArgumentOutOfRangeException("dueTime");
            }

            WeakSingleShotData data = new WeakSingleShotData();
            try
            {
                // Stored through WeakEvent, so the handler's target is not kept alive by the
                // queue.
                data.Handler.Add(handler);
                data.UserToken = userToken;
                EnqueueEntry(data, dueTime);
            }
            catch
            {
                data.Dispose();
                throw;
            }
            return data;
        }


        static Timer()
        {
            // A dedicated thread is used as opposed to ThreadPool.RegisterWaitForSingleObject, which will dispatch the timer events on worker threads
            // which may all be busy, making timings non-deterministic.  The use of a single dedicated thread can therefore guarantee a certain measure of determinism
            Thread thread = new Thread(TimerThread) { IsBackground = true, Name = "LORLEVEX.Utilities.Timer Thread" };
            // The culture is captured here on the thread that first touches Timer and applied to
            // the timer thread.
            thread.Start(new TimerThreadData());
        }

        class TimerThreadData
        {
            public CultureInfo CurrentCulture = CultureInfo.CurrentCulture;
            public CultureInfo CurrentUICulture = CultureInfo.CurrentUICulture;
        }

        static void TimerThread(object o)
        {
            TimerThreadData data = o as TimerThreadData;
            Thread.CurrentThread.CurrentCulture = data.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = data.CurrentUICulture;

            TimeSpan waitInterval = ThreadInvoker.InfiniteTimeout;

            while (true)
            {
                // Zero means the previous pass serviced an entry, so the queue is checked again at
                // once without waiting.
                if (waitInterval != TimeSpan.Zero)
                {
                    s_resetEvent.WaitOne(waitInterval.TotalMilliseconds > int.MaxValue ? TimeSpan.FromMilliseconds(int.MaxValue) : waitInterval);
                }

                lock (s_timerQueue)
                {
                    // If there are no more entries in the queue, wait for the reset event to be set again
                    if (s_timerQueue.Count == 0)
                    {
                        waitInterval = ThreadInvoker.InfiniteTimeout;
                        // The continue still runs the wait at the top of the loop, now with an
                        // infinite timeout until an entry is added.
                        continue;
                    }

                    // If the top item in the queue is still the future, wait until it is the present (the reset event may fire in the meantime)
                    KeyValuePair<DateTime, IQueueData> entry = s_timerQueue.Peek();
                    DateTime utcNow = DateTime.UtcNow;
                    if (entry.Key > utcNow)
                    {
                        // Example: head due at 10.250 s with the clock at 10.000 s gives a 250 ms
                        // wait, cut short if an earlier entry is enqueued.
                        waitInterval = entry.Key.Subtract(utcNow);
                        continue;
                    }

                    // We are now going to service the next event, remove it from the queue
                    s_timerQueue.Dequeue();
                    // Handlers run on the thread pool, so a slow handler never delays this thread
                    // or other timers.
                    DateTime nextTime = entry.Value.FireNextEvent(entry.Key, utcNow);

                    // If it is a repeating event, add it back into the queue at the correct time
                    if (nextTime != DateTime.MinValue)
                    {
                        // Re-queued under the same lock, so a repeating entry never leaves the
                        // queue between ticks.
                        s_timerQueue.Enqueue(nextTime, entry.Value);
                    }
                }
                waitInterval = TimeSpan.Zero;
            }
        }

        interface IQueueData
        {
            DateTime FireNextEvent(DateTime tick, DateTime utcNow);
            bool IsDisposed { get; }
        }
        class QueueData : IQueueData
        {
            public WeakReference<Timer> Self;

            public QueueData(Timer timer)
            {
                Self = new WeakReference<Timer>(timer);
            }

            public TimeSpan Interval;

            public bool IsDisposed
            {
                get
                {
                    Timer t;
                    if (Self?.TryGetTarget(out t) == true)
                    {
                        return false;
                    }
                    return true;
                }
            }

            public DateTime FireNextEvent(DateTime tick, DateTime utcNow)
            {
                Timer t = null;
                // A collected, disposed or superseded timer does not fire and is not re-queued.
                if (Self?.TryGetTarget(out t) != true)
                {
                    return DateTime.MinValue;
                }

                // The timer is passed strongly only for the lifetime of this work item, keeping it
                // alive until its handlers have run.
                ThreadPool.QueueUserWorkItem(o => 
                {
                    try
                    {
                        Tuple<DateTime, Timer> data = (Tuple<DateTime, Timer>)o;
                        data.Item2.TimerEvent.RaiseEvent(data.Item2, new TimerEventArgs(data.Item1, data.Item2.UserToken)); 
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.Error("Exception thrown by event handler of LORLEVEX.Utilities.Timer timer event", ex);
                    }
                }, new Tuple<DateTime, Timer>( tick, t));

                if (Interval > TimeSpan.Zero)
                {
                    // Calculate the next fire time based on the timer period
                    DateTime nextTime = tick;
                    // Example: tick 0 ms, interval 100 ms, now 350 ms gives skip 3, so the next
                    // tick is 400 ms and ticks 100 to 300 are dropped.
                    if (utcNow > nextTime.Add(Interval))
                    {
                        // If we missed at least one fire event, skip them
                        long skip = (utcNow.Ticks - nextTime.Ticks) / Interval.Ticks;
                        nextTime = nextTime.AddTicks(skip * Interval.Ticks);
                    }

                    // The next time is taken from the ideal tick, not the current time, so a
                    // periodic timer does not drift.
                    nextTime = nextTime.Add(Interval);

                    return nextTime;
                }
                return DateTime.MinValue;
            }
        }

        class SingleShotData : IQueueData, IDisposable
        {
            public bool IsDisposed { get { return Handler.IsNull(); } }

            public EventHandler<TimerEventArgs> Handler;
            public object UserToken;

            public DateTime FireNextEvent(DateTime tick, DateTime utcNow)
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {
                        DateTime timeStamp = (DateTime)o;
                        // Read once into a local so a concurrent Dispose cannot null it between
                        // the check and the call.
                        EventHandler<TimerEventArgs> handler = this.Handler;
                        if (handler.IsNull())
                        {
                            // A call that was in flight when the timer was disposed came through
                            return;
                        }
                        handler.RaiseEvent(null, new TimerEventArgs(timeStamp, UserToken));
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.Error("Exception thrown by event handler of LORLEVEX.Utilities.Timer timer event", ex);
                    }
                }, tick);
                // MinValue tells the timer thread not to re-queue the entry.
                return DateTime.MinValue;
            }

            public void Dispose()
            {
                Handler = null;
            }
        }

        class WeakSingleShotData : IQueueData, IDisposable
        {
            public bool IsDisposed { get { return Handler.IsNull(); } }

            public WeakEvent<TimerEventArgs> Handler = new WeakEvent<TimerEventArgs>();
            public object UserToken;

            public DateTime FireNextEvent(DateTime tick, DateTime utcNow)
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {
                        DateTime timeStamp = (DateTime)o;
                        // Invoke calls only handlers whose target is still alive; after Close it
                        // calls nothing.
                        Handler.Invoke(null, new TimerEventArgs(timeStamp, UserToken));
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.Error("Exception thrown by event handler of LORLEVEX.Utilities.Timer timer event", ex);
                    }
                }, tick);
                return DateTime.MinValue;
            }

            public void Dispose()
            {
                Handler.Close();
            }

        }
    }
}
