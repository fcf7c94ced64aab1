/*
 * Describes one borrowed feature as parsed by EnumerateBorrows: the trimmed feature name, the
 * start and end times as numbers, and the context the service reported.
 */
using System;

namespace TorvaZa.FactoryTalk.FTActivationBoostClient
{
    public class FlexBorrowInfo
    {
        private string featureName;
        /// <summary>
        /// Declared long, but EnumerateBorrows fills it through Convert.ToInt32, so values from
        /// there fit in 32 bits.
        /// </summary>
        private long startTime;
        private long endTime;
        private FlexBorrowContext context;

        public string FeatureName { get { return featureName; } }
        public long StartTime { get { return startTime; } }
        public long EndTime { get { return endTime; } }
        public FlexBorrowContext Context { get { return context; } }

        public FlexBorrowInfo(string featureName, long startTime, long endTime, FlexBorrowContext context)
        {
            // Trim throws on a null name. EnumerateBorrows never passes null, because it stops at
            // the first missing feature.
            this.featureName = featureName.Trim();
            this.startTime = startTime;
            this.endTime = endTime;
            this.context = context;
        }
    }
}
