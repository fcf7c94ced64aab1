/*
 * Holds one scheduled transaction with its state, and on each call to Evaluate decides whether to
 * run it now. A positive period makes the item recur, while a period of zero or less makes it run
 * once and then go inert. Each run starts the transaction on a new thread. A shared busy flag
 * makes a due run be skipped while an earlier one is still going. Equality over period, state and
 * transaction lets a list reject duplicate items.
 */
using System;
using InfoModelBase = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.ScanManager
{
    internal class ScanItem : IEquatable<ScanItem>
    {
        /// <summary>
        /// Period value for an item that should run on its next evaluation only; the constructor
        /// picks it for any period of zero or less.
        /// </summary>
        private static readonly TimeSpan ExecuteOnce = TimeSpan.Zero;
        /// <summary>
        /// Period value set after a one-shot run; it matches neither branch of Evaluate, so the
        /// item never runs again.
        /// </summary>
        private static readonly TimeSpan AlreadyExecuted = TimeSpan.MinValue;

        public ScanItem(long executionPeriod, InfoModelBase.ScanItemTransaction txn, object state)
        {
            this.Transaction = txn;
            this.State = state;
            this.busy = new BoolRefType();
            // The first run comes one full period after construction, not at once: a 500 ms item
            // built at 10:00:00.000 first becomes due at 10:00:00.500.
            if (executionPeriod > 0L)
            {
                this.Period = TimeSpan.FromMilliseconds(executionPeriod);
                this.nextScheduledExecution = System.DateTime.Now + this.Period;
            }
            else
            {
                // A one-shot item leaves nextScheduledExecution at its default, since Evaluate
                // does not read it in this case.
                this.Period = ExecuteOnce;
            }
        }

        public InfoModelBase.ScanItemTransaction Transaction { get; private set; }
        public TimeSpan Period { get; private set; }
        public object State { get; private set; }

        public void Evaluate(long interval)
        {
            if (this.Period == ExecuteOnce)
            {
                this.Execute();
                // Period is part of Equals and GetHashCode, so this change makes the spent item
                // unequal to a new one-shot item with the same transaction and state.
                this.Period = AlreadyExecuted; // assume an executed item is no longer valid
            }
            else if (this.Period > TimeSpan.Zero)
            {
                var now = DateTime.Now;
                if (now >= this.nextScheduledExecution)
                {
                    this.Execute();
                    // Advancing in whole periods until the time lies past now drops missed slots
                    // instead of running them in a burst: with a 500 ms period, next at
                    // 10:00:00.000 and now at 10:00:01.200, one run happens and next becomes
                    // 10:00:01.500.
                    while (now >= this.nextScheduledExecution)
                    {
                        this.nextScheduledExecution += this.Period;
                    }
                }
            }
        }

        private void Execute()
        {
            // Reads the current busy instance into a local through Interlocked.Exchange; the
            // reference wrapper lets the generic Interlocked.Exchange, which needs a class type,
            // swap the flag.
            var oldvalue = new BoolRefType();
            System.Threading.Interlocked.Exchange(ref oldvalue, this.busy);
            // If a run is still in progress, the due run is skipped, not queued.
            if (!oldvalue.Value)
            {
                // Busy is set before the thread starts, so a later Evaluate sees the run as in
                // progress.
                System.Threading.Interlocked.Exchange(ref this.busy, BoolRefType.True);
                var thread = new System.Threading.Thread(obj =>
                                                             {
                                                                 // A throwing Execute is logged, and busy is reset
                                                                 // either way.
                                                                 try
                                                                 {
                                                                     this.Transaction.Execute(this.State);
                                                                 }
                                                                 catch (Exception ex)
                                                                 {
                                                                     Logger.Error(ex.ToString());
                                                                 }
                                                                 finally
                                                                 {
                                                                     System.Threading.Interlocked.Exchange(
                                                                         ref this.busy, BoolRefType.False);
                                                                 }
                                                             });
                thread.Start();
                Logger.DebugFormat("Executing {0}", this.ToString());
            }
        }

        public override string ToString()
        {
            return string.Format("ScanItem: Period = {0} ms; next = {1}; txn={2}",
                this.Period.TotalMilliseconds, 
                this.nextScheduledExecution.TimeOfDay,
                this.Transaction.Name);
        }

        public bool Equals(ScanItem other)
        {
            // State is compared with == on object, so two items match only when they hold the same
            // state instance.
            return other.Period == this.Period && other.State == this.State && other.Transaction == this.Transaction;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ScanItem;
            if (other == null)
            {
                return false;
            }

            return this.Equals(other);
        }

        public override int GetHashCode()
        {
            // Hashes the same three fields that Equals compares, so equal items hash alike.
            return Tuple.Create(this.Period, this.State, this.Transaction).GetHashCode();
        }

        private DateTime nextScheduledExecution;
        private BoolRefType busy;

        /// <summary>
        /// Immutable boolean held in a class. True and False each return a new instance, so the
        /// flag changes only by swapping the whole reference.
        /// </summary>
        private class BoolRefType
        {
            public BoolRefType()
                : this(false)
            {
            }

            private BoolRefType(bool b)
            {
                this.Value = b;
            }

            public bool Value { get; private set; }

            public static BoolRefType False
            {
                get { return new BoolRefType(); }
            }

            public static BoolRefType True
            {
                get { return new BoolRefType(true); }
            }

            public override string ToString()
            {
                return this.Value.ToString();
            }
        }

        /// <summary>
        /// Created on first access and cached in the static field below.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        static private SELDALOR.Logger.CCWLogger Logger
        {
            // Instantiate a singleton of the logger for use by ScanItem.
            get { return logger ?? (logger = SELDALOR.Logger.CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)); }
        }
        static private SELDALOR.Logger.CCWLogger logger = null; // Singleton instance of Logger for ScanItem.
    }
}
