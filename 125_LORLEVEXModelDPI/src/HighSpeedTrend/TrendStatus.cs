namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
    using System;
    using LORLEVEX.Model.DPI.Time;
    using LORLEVEX.Utilities;

    /// <summary>
    /// The state of the device's high speed trend: when it triggered, the samples kept before and
    /// after the trigger, and its status.
    /// </summary>
    public struct TrendStatus : IEquatable<TrendStatus>
    {
        public TrendStatus(TimerData triggerTimeValue, uint preTrigger, uint postTrigger, Status status)
        {
            TriggerTimeValue = triggerTimeValue;
            PreTrigger = preTrigger;
            PostTrigger = postTrigger;
            Status = status;
        }

        public TimerData TriggerTimeValue { get; }

        public uint PreTrigger { get; }

        public uint PostTrigger { get; }

        public Status Status { get; }

        public override string ToString()
        {
            return Status.ToString();
        }

        public bool Equals(TrendStatus other)
        {
            return TriggerTimeValue == other.TriggerTimeValue && PreTrigger == other.PreTrigger &&
                   PostTrigger == other.PostTrigger && Status == other.Status;
        }

        public override bool Equals(object obj)
        {
            return obj is TrendStatus && Equals((TrendStatus)obj);
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(TriggerTimeValue, PreTrigger, PostTrigger, Status);
        }
    }
}
