/*
 * Evaluates a list of scan items on a one-shot timer that is re-armed only at the end of each
 * pass, so passes never overlap. Scanning starts and stops with the session's IsOnlineChanged
 * event or with explicit Start and Stop calls, and the timer runs only when the interval is
 * positive. AddTask and RemoveTask edit the list under listLock_, while Scan works on a snapshot.
 * timeLock_ guards the stopped flag and every timer change, so once Stop returns no pass can
 * re-arm the timer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;

using System.Reflection;
using System.Diagnostics;

namespace TORLELIX.Communication.Scanner
{
    public class ScanManager : IDisposable,
        IScanManager
    {
        private static GSRLogger logger_;
        private List<ScanItem> scanList_;
        /// <summary>
        /// Guards scanList_ for adds, removes, clears and the snapshot in Scan.
        /// </summary>
        private Object listLock_;
        private long interval_;
        /// <summary>
        /// True until StartTimer arms the timer; read and written only under timeLock_.
        /// </summary>
        private bool bStopped_;
        private Object timeLock_;
        private Timer timer_;
        private IOnlineSession session_;
        private bool bDisposed_ = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }
        public ScanManager(IOnlineSession session, long interval)
        {
            scanList_ = new List<ScanItem>();
            listLock_ = new Object();
            timeLock_ = new Object();
            interval_ = interval;

            session_ = session;

            //Initialization of the timer with a null interval.  The timer will be restarted when a value is defined.
            timer_ = new Timer(Scan, null, Timeout.Infinite, Timeout.Infinite);
            bStopped_ = true;
            SubscribeToIsOnlineChanged();
        }

        ~ScanManager()
        {
            this.Dispose();
        }

        #region IScanManager Implementation

        public void Start()
        {
            Logger.Debug("Start scan");
            StartTimer();
        }

        public void Stop()
        {
            StopTimer();
            Logger.Debug("Stop scan");
        }

        /// <summary>
        /// A rate of zero or less gives an item that runs once on the next pass.
        /// </summary>
        public void AddTask(long rate, IScanItemTask task, Object state)
        {
            ScanItem item = new ScanItem(rate, task, state);
            lock (listLock_)
            {
                scanList_.Add(item);
            }
        }

        public void RemoveTask(IScanItemTask task)
        {
            lock (listLock_)
            {
                // Tasks are matched by reference, and only the first matching item is removed.
                ScanItem item = scanList_.Find(o => (o.Task == task));
                if (item != null)
                {
                    scanList_.Remove(item);
                }
                else
                {
                    Logger.ErrorFormat("Can't find Task to remove: {0}", task.Name);
                }
            }
        }

        private void Clear()
        {
            lock (listLock_)
            {
                scanList_.Clear();
            }
        }
        #endregion

        #region Timer Methods

        private void StartTimer()
        {
            lock (timeLock_)
            {
                // A non-positive interval makes Start a no-op, and a repeated Start does not
                // reschedule a timer that is already running.
                if (bStopped_ && (interval_ > 0))
                {
                    bStopped_ = false;
                    timer_.Change(interval_, Timeout.Infinite);
                }
            }
        }

        private void StopTimer()
        {
            lock (timeLock_)
            {
                if (!bStopped_)
                {
                    bStopped_ = true;
                    // Cancels any pending callback, and a pass already running finishes first
                    // because it holds timeLock_.
                    timer_.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
        }
        #endregion

        #region Execute the Scan
        private void Scan(Object state)
        {
            ScanItem[] scanItems = null;
            lock (listLock_)
            {
                // Takes a snapshot, so tasks added or removed during a pass take effect on the
                // next one.
                scanItems = scanList_.ToArray();
            }

            // Items start their own threads, so holding the lock here only covers the scheduling
            // checks, not the task work.
            lock (timeLock_)
            {
                //The program must be in Started
                if (!bStopped_)
                {
                    if (scanItems != null)
                    {
                        foreach (ScanItem itr in scanItems)
                        {
                            itr.Evaluate(interval_);
                        }
                    }
                    // Re-arming after the pass spaces passes by the interval plus the pass time,
                    // e.g. 500 ms plus 20 ms of evaluation gives about 520 ms between starts.
                    timer_.Change(interval_, Timeout.Infinite);
                }
            }
        }
        #endregion

        #region Dispose
        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
        }

        // If disposing equals true, the event subscription is removed,
        // the scan is stopped and the task list is cleared.
        public void Dispose(bool bDisposing)
        {
            // Later calls do nothing once the flag is set.
            if (!bDisposed_)
            {
                if (bDisposing)
                {
                    // Unsubscribing before Stop keeps an online event from restarting the timer
                    // during disposal.
                    UnSubscribeToIsOnlineChanged();
                    Stop();
                    Clear();
                }
                bDisposed_ = true;
            }
        }
        #endregion

        #region private methods
        private void SubscribeToIsOnlineChanged()
        {
            if (session_ != null)
            {
                //first unsubscribe event, in case it was already subscribed elsewhere
                session_.IsOnlineChanged -= IsOnlineChangedEventHandler;
                session_.IsOnlineChanged += IsOnlineChangedEventHandler;
            }
        }

        private void UnSubscribeToIsOnlineChanged()
        {
            if (session_ != null)
            {
                session_.IsOnlineChanged -= IsOnlineChangedEventHandler;
            }
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Throws when the arguments are not OnlineChangeEventArgs, and otherwise mirrors the
        /// online state onto Start or Stop.
        /// </summary>
        public void IsOnlineChangedEventHandler(Object sender, EventArgs e)
        {
            OnlineChangeEventArgs args = e as OnlineChangeEventArgs;
            if (args == null)
            {
                throw new Exception("Scanner Manger - Args of online change is invalid.");
            }

            //start scan if online; for watch window, since attribute value update only the first connection
            if (args.IsOnline)
            {
                Start();
            }
            else
            {   //stop scan if offline
                Stop();
            }
        }
        #endregion
    }
}
