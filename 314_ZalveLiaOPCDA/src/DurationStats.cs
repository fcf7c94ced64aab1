/*
 * Keeps a fixed-size ring of the most recent communication durations in milliseconds, plus
 * per-interval totals. A caller brackets each exchange with BeginCommUsage and EndCommUsage, or
 * with AbortLastCommUsage to drop it. It calls ResetIntervalUpdater periodically to capture how
 * many exchanges finished, how long they took in total and how long the interval lasted. Minimum,
 * maximum and average are computed over the entries the ring currently holds.
 */
using System;
using System.Diagnostics;

namespace ZalveLia.OPC.DA
{
    internal class DurationStats
    {
        private readonly Stopwatch _singleCommUsageTimer = new Stopwatch();
        private readonly Stopwatch _intervalCommUsageTimer = new Stopwatch();
        private readonly Stopwatch _intervalTimer = new Stopwatch();

        /// <summary>
        /// Ring of durations. _index is the next slot to overwrite, _inTableEntryCount is how many
        /// slots hold data (it stops at capacity), and _newEntryCount is how many were added since
        /// the last interval reset.
        /// </summary>
        private readonly long[] _statEntries;
        private uint _index;
        private uint _newEntryCount;
        private uint _inTableEntryCount;

        private uint _lastIntervalEntryCount;
        private uint _lastIntervalCommUsage;
        private uint _lastIntervalTime;

        public uint capacity;

        public uint LastIntervalEntryCount
        {
            get { return _lastIntervalEntryCount; }
        }

        public uint LastIntervalCommUsage
        {
            get { return _lastIntervalCommUsage; }
        }

        public uint LastIntervalPeriod
        {
            get { return _lastIntervalTime; }
        }

        public uint Capacity
        {
            get { return capacity; }
        }

        public DurationStats(uint capacity)
        {
            this.capacity = capacity;
            _newEntryCount = 0;
            _inTableEntryCount = 0;
            _lastIntervalEntryCount = 0;
            _statEntries = new long[capacity];
        }

        /// <summary>
        /// Once the ring is full the oldest slot is overwritten: with capacity 3, a fourth add goes
        /// to slot 0 and leaves _index at 1 and the count at 3.
        /// </summary>
        private void AddCommExchange(long durationToAdd)
        {
            _inTableEntryCount++;
            _inTableEntryCount = Math.Min(capacity, _inTableEntryCount);

            _newEntryCount++;

            _statEntries[_index] = durationToAdd;
            _index++;
            _index %= capacity;
        }

        /// <summary>
        /// The single timer restarts for each exchange, while the interval timer is only resumed,
        /// so it accumulates time across every exchange until ResetIntervalUpdater.
        /// </summary>
        public void BeginCommUsage()
        {
            _singleCommUsageTimer.Reset();
            _singleCommUsageTimer.Start();
            _intervalCommUsageTimer.Start();
        }

        public void EndCommUsage()
        {
            _singleCommUsageTimer.Stop();
            _intervalCommUsageTimer.Stop();
            AddCommExchange(_singleCommUsageTimer.ElapsedMilliseconds);
        }

        /// <summary>
        /// Time already spent stays in the interval total, but no entry is recorded.
        /// </summary>
        public void AbortLastCommUsage()
        {
            _singleCommUsageTimer.Stop();
            _intervalCommUsageTimer.Stop();
        }

        /// <summary>
        /// The interval timer is first started here, so the first call reports a period of 0. The
        /// usage timer is reset but not restarted; BeginCommUsage resumes it.
        /// </summary>
        public void ResetIntervalUpdater()
        {
            _lastIntervalEntryCount = _newEntryCount;
            _newEntryCount = 0;

            _intervalTimer.Stop();
            _lastIntervalTime = (uint) _intervalTimer.ElapsedMilliseconds;
            _intervalTimer.Reset();
            _intervalTimer.Start();

            _intervalCommUsageTimer.Stop();
            _lastIntervalCommUsage = (uint) _intervalCommUsageTimer.ElapsedMilliseconds;
            _intervalCommUsageTimer.Reset();
        }

        public uint GetMinimum()
        {
            // Starting from slot 0 gives 0 while the ring is empty, since a new array holds zeros.
            // Until the ring wraps, slots fill from 0 upward, so the first _inTableEntryCount
            // slots are exactly the stored ones.
            long minimumFound = _statEntries[0];

            for (uint i = 0; i < _inTableEntryCount; i++)
            {
                minimumFound = Math.Min(minimumFound, _statEntries[i]);
            }

            return (uint) minimumFound;
        }

        public uint GetMaximum()
        {
            long maximumFound = _statEntries[0];

            for (uint i = 0; i < _inTableEntryCount; i++)
            {
                maximumFound = Math.Max(maximumFound, _statEntries[i]);
            }

            return (uint) maximumFound;
        }

        public uint GetAverage()
        {
            long sum = 0;
            long average = 0;

            if (_inTableEntryCount > 0)
            {
                for (uint i = 0; i < _inTableEntryCount; i++)
                {
                    sum += _statEntries[i];
                }

                // Integer division truncates: 10, 11 and 12 ms give 11, and 10 and 11 ms give 10.
                average = sum/_inTableEntryCount;
            }

            return (uint) average;
        }
    }
}
