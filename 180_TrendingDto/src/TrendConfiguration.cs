/*
 * One complete trend capture setup: sample rate, traces, trigger, capture size, chart and scaling
 * modes.
 */
using System;
using System.Collections.Generic;

namespace Trending.Dto
{
    public class TrendConfiguration
    {
        public Time SampleRate { get; set; }
        public IEnumerable<TraceDefinition> SelectedParameters { get; set; }
        public TriggerConfiguration Trigger { get; set; }
        /// <summary>
        /// Nothing here ties this value to which field of CaptureSize holds data.
        /// </summary>
        public CaptureSizeType CaptureSizeType { get; set; }
        public CaptureSizeConfiguration CaptureSize { get; set; }
        public ChartMode ChartMode { get; set; }
        public ScalingType ScalingType { get; set; }
        /// <summary>
        /// Nullable, so a configuration can have no selected trace.
        /// </summary>
        public Guid? SelectedTrace { get; set; }
        /// <summary>
        /// A plain int with no range enforced in this class.
        /// </summary>
        public int PreSamplingPercentage { get; set; }
    }
}
