using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// An elapsed time timer value: the milliseconds counted since the timer started, eight bytes on
    /// the wire.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TimerElapsed : IEquatable<TimerElapsed>, IComparable<TimerElapsed>, IComparable
    {
        ulong m_milliseconds;

        public static readonly TimerElapsed Minimum = new TimerElapsed();

        /// <summary>
        /// The largest count that a TimeSpan can still show.
        /// </summary>
        public static readonly TimerElapsed Maximum = new TimerElapsed((ulong)(TimeSpan.MaxValue.Ticks / TimeSpan.TicksPerMillisecond));

        public TimerElapsed(ulong milliseconds)
        {
            m_milliseconds = milliseconds;
        }

        public TimerElapsed(TimeSpan timeSpan)
        {
            if (timeSpan < TimeSpan.Zero)
                throw new ArgumentOutOfRangeException("timeSpan", "elapsed time is below minimum");

            m_milliseconds = (ulong)(timeSpan.Ticks / TimeSpan.TicksPerMillisecond);
        }

        public ulong Milliseconds
        {
            [DebuggerStepThrough]
            get { return m_milliseconds; }
        }

        public TimeSpan TimeSpan
        {
            get { return TimeSpan.FromTicks((long)Math.Min(m_milliseconds, Maximum.m_milliseconds) * TimeSpan.TicksPerMillisecond); }
        }

        public Boolean IsValid
        {
            get { return m_milliseconds <= Maximum.m_milliseconds; }
        }

        public override string ToString()
        {
            return TimeSpan.ToString("c", CultureInfo.CurrentCulture);
        }

        #region support for equality

        public static bool operator ==(TimerElapsed first, TimerElapsed second)
        {
            return first.Equals(second);
        }
        public static bool operator !=(TimerElapsed first, TimerElapsed second)
        {
            return !first.Equals(second);
        }
        public override bool Equals(object obj)
        {
            if (obj.IsNull() || GetType() != obj.GetType()) { return false; }
            return Equals((TimerElapsed)obj);
        }
        public override int GetHashCode()
        {
            return m_milliseconds.GetHashCode();
        }
        public Boolean Equals(TimerElapsed other)
        {
            return m_milliseconds == other.m_milliseconds;
        }
        #endregion

        #region support for comparison
        public static bool operator <(TimerElapsed first, TimerElapsed second) { return first.CompareTo(second) < 0; }
        public static bool operator >(TimerElapsed first, TimerElapsed second) { return first.CompareTo(second) > 0; }
        public static bool operator <=(TimerElapsed first, TimerElapsed second) { return first.CompareTo(second) <= 0; }
        public static bool operator >=(TimerElapsed first, TimerElapsed second) { return first.CompareTo(second) >= 0; }

        public Int32 CompareTo(Object obj)
        {
            if (obj.IsNull() || GetType() != obj.GetType()) { return -1; }
            return CompareTo((TimerElapsed)obj);
        }
        public Int32 CompareTo(TimerElapsed other)
        {
            return m_milliseconds.CompareTo(other.m_milliseconds);
        }
        #endregion
    }
}
