using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Logger;

namespace NORSAREX.TaskScanner
{
    /// <summary>
    /// Runs scan tasks, each at its own interval, on one timer thread: the timer ticks at the
    /// scanner's quantum and runs, in the order they were added, the tasks whose interval has
    /// passed. A failing task is logged and the others go on.
    /// </summary>
    public class TasksScanner : ITaskScanner
    {
        private sealed class ScanEntry
        {
            public long Interval;
            public IScannableTask Task;
            public long Elapsed;
        }

        private readonly object lock_ = new object();
        private readonly List<ScanEntry> entries_ = new List<ScanEntry>();
        private readonly long quantum_;
        private Timer timer_;
        private bool running_;

        public TasksScanner(long quantum)
        {
            if (quantum <= 0) throw new ArgumentOutOfRangeException("quantum");
            quantum_ = quantum;
            timer_ = new Timer(Tick, null, Timeout.Infinite, Timeout.Infinite);
        }

        public void AddTask(long timerInterval, IScannableTask task)
        {
            if (task == null) throw new ArgumentNullException("task");
            lock (lock_) entries_.Add(new ScanEntry { Interval = timerInterval, Task = task });
        }

        public void RemoveTask(IScannableTask task)
        {
            lock (lock_) entries_.RemoveAll(e => e.Task == task);
        }

        /// <summary>Starts scanning with every task's interval counted from now.</summary>
        public void Start()
        {
            lock (lock_)
            {
                foreach (var entry in entries_) entry.Elapsed = 0;
            }
            Resume();
        }

        public void Stop()
        {
            lock (lock_)
            {
                running_ = false;
                if (timer_ != null) timer_.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>Goes on scanning where Stop left the intervals.</summary>
        public void Resume()
        {
            lock (lock_)
            {
                if (timer_ == null) throw new ObjectDisposedException(GetType().Name);
                running_ = true;
                timer_.Change(quantum_, Timeout.Infinite);
            }
        }

        private void Tick(object state)
        {
            List<IScannableTask> due;
            lock (lock_)
            {
                if (!running_) return;
                due = new List<IScannableTask>();
                foreach (var entry in entries_)
                {
                    entry.Elapsed += quantum_;
                    if (entry.Elapsed < entry.Interval) continue;
                    entry.Elapsed = 0;
                    due.Add(entry.Task);
                }
            }

            foreach (var task in due)
            {
                lock (lock_)
                {
                    if (!running_) return;
                }
                try
                {
                    task.Execute();
                }
                catch (Exception e)
                {
                    LcLogger.ErrorFormat(ToString(), "Scan task {0} failed - {1}", task.FriendlyName, e.Message);
                }
            }

            lock (lock_)
            {
                if (running_ && timer_ != null) timer_.Change(quantum_, Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            lock (lock_)
            {
                running_ = false;
                if (timer_ != null)
                {
                    timer_.Dispose();
                    timer_ = null;
                }
            }
        }
    }
}
