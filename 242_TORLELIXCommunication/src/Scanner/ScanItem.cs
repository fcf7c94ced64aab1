/*
 * Holds one scheduled task with its state object and is evaluated on each scanner tick. A positive
 * period in milliseconds makes it run whenever the clock reaches the next scheduled time, with the
 * schedule advanced in whole periods. A zero or negative period makes it run on the first
 * evaluation and then never again. Each run happens on a new thread, and a shared busy flag skips
 * a run while the previous run is still working.
 */
using System;
using System.Threading;

using TORLELIX.Logger;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Utility;

using System.Reflection;
using System.Diagnostics;

namespace TORLELIX.Communication.Scanner
{
    class ScanItem
    {
        /// <summary>
        /// Wraps the flag in a reference type so it can be swapped with
        /// Interlocked.Exchange&lt;T&gt;, which requires a class; FALSE_ and TRUE_ return a new
        /// instance on each access.
        /// </summary>
        private class BoolRefType
        {
            public static BoolRefType FALSE_ { get { return new BoolRefType(); } }

            public static BoolRefType TRUE_ { get { return new BoolRefType(true); } }

            public BoolRefType()
                : this(false) { }

            public BoolRefType(bool b)
            {
                Value = b;
            }

            public bool Value { get; set; }

            public override string ToString()
            {
                return Value.ToString();
            }
        }
        private static GSRLogger logger_;

        //Period polling only (Period == 0) - To ask only once
        private static readonly TimeSpan ExecuteOnce = TimeSpan.Zero;

        /// <summary>
        /// A negative span, so after the single run neither branch of Evaluate matches and the item
        /// is inert.
        /// </summary>
        private static readonly TimeSpan AlreadyExecuted = TimeSpan.MinValue;

        /// <summary>
        /// Set only for a positive period.
        /// </summary>
        private DateTime nextScheduledExecution;
        private BoolRefType busy_;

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

        public ScanItem(long executionPeriod, IScanItemTask task, object state)
        {
            Task = task;
            State = state;

            busy_ = new BoolRefType();

            if (executionPeriod > 0)
            {
                Period = TimeSpan.FromMilliseconds(executionPeriod);
                // The first periodic run falls one full period after construction, not on the
                // first tick.
                nextScheduledExecution = DateTime.Now + Period;
            }

            else
            {
                Period = ExecuteOnce;
            }
        }


        public IScanItemTask Task { get; private set; }

        public TimeSpan Period { get; private set; }

        public object State { get; private set; }

        public void Evaluate(long interval)
        {
            //If polling period not understood exec only once.
            if (Period == ExecuteOnce)
            {
                Execute();
                //Remove
                Period = AlreadyExecuted;
                return;
            }
            else
            {
                //If time has passed since the last execution then the task is executed.
                if (Period > TimeSpan.Zero)
                {
                    DateTime currentTime = DateTime.Now;
                    if (currentTime >= nextScheduledExecution)
                    {
                        // Example with a 100 ms period: next is 1000 ms and now is 1350 ms, so the
                        // task runs once and next steps to 1100, 1200, 1300 and then 1400. Missed
                        // periods are skipped, not replayed.
                        Execute();

                        //If for some reason a period has already passed, we put it up to date
                        while (currentTime >= nextScheduledExecution)
                        {
                            nextScheduledExecution += Period;
                        }
                    }
                }
            }
        }

        private void Execute()
        {
            BoolRefType busy = new BoolRefType();
            // Copies the current flag object into the local; busy_ itself is not changed by this
            // call.
            System.Threading.Interlocked.Exchange<BoolRefType>(ref busy, busy_);

            //If the item is not yet executed by the previous period, do not run again.
            if (!busy.Value)
            {
                // The flag is set before the thread starts, so a later Evaluate that fires during
                // the run sees busy and skips.
                Interlocked.Exchange<BoolRefType>(ref busy_, BoolRefType.TRUE_);


                //Initialization of the new execution thread.
                ThreadStart methodStart = delegate
                {
                    try
                    {
                        // The new thread is given the application's UI culture before the task
                        // runs.
                        System.Threading.Thread.CurrentThread.CurrentUICulture = ThreadCultureUtil.CurrentThreadCulture.GetCurrentUICultureInfo();
                        Task.Execute(State);
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are logged here and not rethrown, since an unhandled
                        // exception on a worker thread would end the process.
                        Logger.Error(ex.ToString());
                    }
                    finally
                    {
                        // Reset whether Task.Execute returns normally or throws, so later runs proceed.
                        Interlocked.Exchange<BoolRefType>(ref busy_, BoolRefType.FALSE_);
                    }
                };
                // A fresh thread is created for every run.
                Thread thread = new Thread(methodStart);
                thread.Start();
            }
        }

        public override string ToString()
        {
            return String.Format("ScanItem: Period = {0} ms; next = {1}; task={2}", Period.TotalMilliseconds, nextScheduledExecution.TimeOfDay, Task.Name);
        }
    }
}
