/*
 * Adds a TimeSpan interval to a prioritized task. Interval takes SyncRoot and forwards reads and
 * writes to abstract hooks that a subclass implements to store and check the value.
 */
using System;


namespace ZalveLia.Acf.Control.Iec61131
{
    public abstract class AcfPeriodicTask : AcfPrioritizedTask, IAcfPeriodicTask
    {
        public TimeSpan Interval
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetIntervalCore();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetIntervalCore(value);
                }
            }
        }

        protected abstract TimeSpan GetIntervalCore();
        protected abstract void SetIntervalCore(TimeSpan interval);
    }
}
