/*
 * Snapshot of a running trend: its status, the capture end time and the sampled reads.
 */
using System;
using System.Collections.Generic;

namespace Trending.Dto
{
    public class CurrentTrendOutput
    {
        public TrendStatus Status { get; set; }
        public DateTime CaptureEndTime { get; set; }
        public IList<ParameterData> Reads { get; set; }
    }
}
