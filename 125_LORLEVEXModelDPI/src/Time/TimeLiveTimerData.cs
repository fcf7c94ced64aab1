using System;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// The live data of one timer: the clock options that are enabled; null when not known.
    /// </summary>
    public class TimeLiveTimerData : FreezableBase, IEquatable<TimeLiveTimerData>
    {
        private DpiClockOptionsEnableOptions? m_clockOptionsEnable;

        public DpiClockOptionsEnableOptions? ClockOptionsEnable
        {
            [DebuggerStepThrough] get { return m_clockOptionsEnable; }
            set { FailIfImmutable(); m_clockOptionsEnable = value; }
        }

        public override IFreezable CloneUnfrozen()
        {
            return new TimeLiveTimerData { ClockOptionsEnable = ClockOptionsEnable };
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TimeLiveTimerData);
        }

        public bool Equals(TimeLiveTimerData other)
        {
            return other.IsNotNull() && ClockOptionsEnable == other.ClockOptionsEnable;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(ClockOptionsEnable);
        }
    }
}
