using System;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// Definition of one timer of the device: its type and the clock options it is capable of.
    /// </summary>
    public class TimeDefinitionTimerData : FreezableBase, IEquatable<TimeDefinitionTimerData>
    {
        private DpiTimerType m_type;
        private DpiClockOptions m_clockOptions;

        public DpiTimerType Type
        {
            [DebuggerStepThrough] get { return m_type; }
            set { FailIfImmutable(); m_type = value; }
        }

        public DpiClockOptions ClockOptions
        {
            [DebuggerStepThrough] get { return m_clockOptions; }
            set { FailIfImmutable(); m_clockOptions = value; }
        }

        public override IFreezable CloneUnfrozen()
        {
            return new TimeDefinitionTimerData { Type = Type, ClockOptions = ClockOptions };
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TimeDefinitionTimerData);
        }

        public bool Equals(TimeDefinitionTimerData other)
        {
            return other.IsNotNull() && Type == other.Type && ClockOptions == other.ClockOptions;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Type, ClockOptions);
        }
    }
}
