/*
 * Runs a set of scan items for one controller connection on a single rescheduling timer. Callers
 * add items with a rate, a transaction and a state. Each timer pass snapshots the list and asks
 * every item whether it is due. The timer is one-shot and is re-armed at the end of each pass, so
 * passes never overlap. Scanning starts and stops with the device's online state, and disposal
 * unhooks that event and releases the timer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using InfoModelBase = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.ScanManager
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class ScanManager : IDisposable, InfoModelBase.IScanManager
    {
        #region Static Fields
        static private readonly SELDALOR.Logger.CCWLogger Logger =
                SELDALOR.Logger.CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static long TIMER_INTERVAL_QUANTUM = 166;

        // Commonly used Scan rates
        public static long SCAN_RATE_FAST_INTERNAL = 300;
        /// <summary>
        /// These rates are in milliseconds, the unit ScanItem reads from the rate given to Add.
        /// </summary>
        public static long SCAN_RATE_FAST_DATA = 400;
        public static long SCAN_RATE_SLOW_DATA = 900;
        public static long SCAN_RATE_FAST_CLOCK = 500;
        public static long SCAN_RATE_SLOW_CLOCK = 1000;
        public static long SCAN_ACD_DETECT = 20000;
        public static long SCAN_PORT_SETTING = 10000;
        public static long SCAN_IP_UPDATE = 10000;
        public static long SCAN_TRIMPOT_VALUE_UPDATE = 1000;

        #endregion

        private readonly List<ScanItem> scanList;
        private readonly object listLock;
        /// <summary>
        /// Delay in milliseconds between the end of one pass and the start of the next; zero or
        /// less keeps the timer from ever starting.
        /// </summary>
        private readonly long interval;
        /// <summary>
        /// Guarded by timeLock and read by Scan, so a pass that fires after Stop does nothing and
        /// does not re-arm the timer.
        /// </summary>
        private bool bStopped;
        private readonly object timeLock;
        private readonly System.Threading.Timer timer;
        private readonly InfoModelBase.IMicro800ConnectedController device;

        public ScanManager(InfoModelBase.IMicro800ConnectedController device, long interval)
        {
            this.scanList = new List<ScanItem>();
            this.listLock = new object();
            this.timeLock = new object();
            this.interval = interval;
            this.device = device;
            // Created disarmed with no period; StartTimer and Scan arm it for one shot at a time.
            this.timer = new System.Threading.Timer(this.Scan, null, Timeout.Infinite, Timeout.Infinite);
            // The manager starts stopped; scanning begins with Start or when the device reports it
            // is online.
            this.bStopped = true;
            this.SubscribeToIsOnlineChanged();
        }

        public void Start()
        {
            Logger.Debug("Start scan");
            this.StartTimer();
        }

        public void Stop()
        {
            this.StopTimer();
            Logger.Debug("Stop scan");
        }

        public void Add(long rate, InfoModelBase.ScanItemTransaction txn, object state)
        {
            lock (this.listLock)
            {
                var item = new ScanItem(rate, txn, state);
                // Duplicates are judged by ScanItem equality on rate, transaction and state.
                // Adding the same triple twice keeps one item, while the same transaction with
                // another rate or state is added again.
                if (!this.scanList.Contains(item))
                {
                    this.scanList.Add(item);
                }
            }
        }

        public void Remove(InfoModelBase.ScanItemTransaction txn)
        {
            lock (this.listLock)
            {
                // Only the first item holding this transaction is removed; others added with
                // another rate or state stay in the list.
                var item = this.scanList.Find(o => o.Transaction == txn);
                if (item != null)
                {
                    this.scanList.Remove(item);
                }
                else
                {
                    Logger.ErrorFormat("Can't find Transaction to remove: {0}", txn.Name);
                }
            }
        }

        private void Clear()
        {
            lock (this.listLock)
            {
                this.scanList.Clear();
            }
        }

        private void StartTimer()
        {
            lock (this.timeLock)
            {
                // Calling Start while already running does nothing, so the pending shot is not
                // reset.
                if (this.bStopped)
                {
                    if (this.interval > 0L)
                    {
                        this.bStopped = false;
                        // Arms a single shot after interval; Scan re-arms it, so the gap is
                        // measured from the end of each pass.
                        this.timer.Change(this.interval, Timeout.Infinite);
                    }
                }
            }
        }

        private void StopTimer()
        {
            lock (this.timeLock)
            {
                // Setting the flag under timeLock makes Stop wait for a pass in progress to
                // finish, and the next pass sees the flag.
                this.bStopped = true;
                this.timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        private void Scan(object state)
        {
            var items = new ScanItem[0];
            lock (this.listLock)
            {
                // Items are evaluated from a copy, so Add and Remove can run during a pass without
                // changing the collection being walked; an item added now waits for the next pass.
                items = this.scanList.ToArray();
            }

            lock (this.timeLock)
            {
                if (!this.bStopped)
                {
                    foreach (var item in items)
                    {
                        // Each due item runs on its own thread, so a slow transaction does not
                        // hold up the others or the timer. Items fire on the first pass at or
                        // after their due time: with a 166 ms interval, a 500 ms item may run up
                        // to about one interval late.
                        item.Evaluate(this.interval);
                    }

                    this.timer.Change(this.interval, Timeout.Infinite);
                }
            }
        }

        #region IDisposable Support
        /// <summary>
        /// A boolean flag for checking whether an instance of this class has already been disposed.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Releases all resource used by this class.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by this class and, depending on the value of disposing,
        /// optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        ///  shall receive the value true to release both managed and unmanaged resources; or value false
        ///  to release only unmanaged resources. 
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the timer is disposed only once.
            if (this.isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // =========================
                // Dispose managed resources
                // =========================
                this.UnSubscribeToIsOnlineChanged();
                // The event is unhooked before stopping, so an online change cannot restart the
                // timer after this point.
                this.Stop();
                this.Clear();
                if (this.timer != null)
                {
                    this.timer.Dispose();
                }
            }

            this.isDisposed = true;
        }
        #endregion

        private void SubscribeToIsOnlineChanged()
        {
            if (this.device != null)
            {
                // Removing first keeps the handler attached only once even if subscription is
                // repeated.
                this.device.IsOnlineChanged -= this.IsOnlineChangedEventHandler;
                this.device.IsOnlineChanged += this.IsOnlineChangedEventHandler;
            }
        }
        private void UnSubscribeToIsOnlineChanged()
        {
            if (this.device != null)
            {
                this.device.IsOnlineChanged -= this.IsOnlineChangedEventHandler;
            }
        }

        public void IsOnlineChangedEventHandler(object sender, EventArgs e)
        {
            // Going online starts scanning and going offline stops it. Items stay in the list
            // across these changes and keep their own schedules, so an item that became overdue
            // while offline runs on the first pass after restart.
            if (device.IsOnline)
            {
                this.Start();
            }
            else
            {
                this.Stop();
            }
        }
    }
}
