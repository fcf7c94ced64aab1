using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// Represents a time in a form suitable to use as an I/O value
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TimerSystem: IEquatable<TimerSystem>, IComparable<TimerSystem>, IComparable
    {
        /// <summary>
        /// With Pack = 1 the wire layout is nanoseconds first, then seconds, eight bytes in all.
        /// </summary>
        uint m_nanoseconds;
        uint m_seconds;

        /// <summary>
        /// minimum representable timerSystem value
        /// </summary>
        public static readonly TimerSystem Minimum = new TimerSystem();

        /// <summary>
        /// maximum representable timerSystem value
        /// </summary>
        public static readonly TimerSystem Maximum = new TimerSystem(UInt32.MaxValue, 999999999);

        /// <summary>
        /// Nanoseconds value component (0 to 999_999_999)
        /// </summary>
        public uint Nanoseconds
        {
            [DebuggerStepThrough]
            get { return m_nanoseconds; }
        }

        /// <summary>
        /// Seconds value component (0 to 4_294_967_295)
        /// </summary>
        public uint Seconds
        {
            [DebuggerStepThrough]
            get { return m_seconds; }
        }

        /// <summary>
        /// Seconds count from 1970-01-01 00:00:00 UTC.
        /// </summary>
        public const int BaseYear = 1970;

        public DateTime DateTime
        {
            get 
            {
                DateTime result = new DateTime(TimerSystem.BaseYear, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                result = result.AddSeconds(this.Seconds);
                // Nanoseconds are clamped to under one second before conversion; dividing by 100
                // drops the digits below a tick, so 1,234,567 ns adds 12,345 ticks.
                var nanoseconds = Math2.BoundTo<uint>(m_nanoseconds, 0, 999999999);
                result = result.AddTicks(nanoseconds / 100);
                return result;
            }
        }

        /// <summary>
        /// Constructor from seconds and nanoseconds
        /// </summary>
        /// <param name="seconds"></param>
        /// <param name="nanoseconds"></param>
        public TimerSystem(uint seconds, uint nanoseconds)
        {
            m_seconds = seconds;
            m_nanoseconds = nanoseconds;
        }

        /// <summary>
        /// Constructor from .net DateTime
        /// handling timestamps (assumed utc time) forward compatibility in all times before 2/7/2106
        ///    timestamp minimum date handled only to the millisecond resolution
        /// </summary>
        /// <param name="timestamp"></param>
        public TimerSystem(DateTime timestamp)
        {
            // The bounds are UTC DateTimes, and the comparison ignores Kind, so a local timestamp
            // is compared as if it were UTC.
            if (timestamp < TimerSystem.Minimum.DateTime)
                throw new ArgumentOutOfRangeException("timestamp", "time is below minimum");
            if (timestamp > TimerSystem.Maximum.DateTime)
                throw new ArgumentOutOfRangeException("timestamp", "time is above maximum");
            TimeSpan ts = timestamp - TimerSystem.Minimum.DateTime;
            // resilient at `max_uint` no need to throw overflow exception
            m_seconds = (uint)ts.TotalSeconds;
            // Only the millisecond part of the span is kept, so sub-millisecond precision is lost:
            // 90.7505 s gives 750,000,000 ns.
            m_nanoseconds = (uint)(ts.Milliseconds * 1000000);
        }

        /// <summary>
        /// override
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.DateTime.ToString("yyyy'-'MM'-'dd HH':'mm':'ss'.'fff", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// indicates if each value component is within its normal range.
        /// </summary>
        public Boolean IsValid
        {
            get
            {
                // Seconds cover the full uint range, so only nanoseconds can be out of range.
                return Nanoseconds <= 999999999;
            }
        }

        #region suppport for equality

        public static bool operator ==(TimerSystem first, TimerSystem second)
        {
            return first.Equals(second);
        }
        public static bool operator !=(TimerSystem first, TimerSystem second)
        {
            return !first.Equals(second);
        }
        public override bool Equals(object obj)
        {
            if (obj.IsNull() || GetType() != obj.GetType()) { return false; }
            return Equals((TimerSystem)obj);
        }
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Seconds, Nanoseconds);
        }
        public Boolean Equals(TimerSystem other)
        {
            return this.Seconds == other.Seconds
                && this.Nanoseconds == other.Nanoseconds;
        }
        #endregion

        #region support for comparison
        public static bool operator <(TimerSystem first, TimerSystem second) { return first.CompareTo(second) < 0; }
        public static bool operator >(TimerSystem first, TimerSystem second) { return first.CompareTo(second) > 0; }
        public static bool operator <=(TimerSystem first, TimerSystem second) { return first.CompareTo(second) <= 0; }
        public static bool operator >=(TimerSystem first, TimerSystem second) { return first.CompareTo(second) >= 0; }

        public Int32 CompareTo(Object obj)
        {
            if (obj.IsNull() || GetType() != obj.GetType()) { return -1; }
            return CompareTo((TimerSystem)obj);
        }
        public Int32 CompareTo(TimerSystem other)
        {
            int r;

            r = this.Seconds.CompareTo(other.Seconds);
            if (r != 0) return r;

            r = this.Nanoseconds.CompareTo(other.Nanoseconds);
            if (r != 0) return r;

            return 0;
        }
        #endregion
    }
}
