/*
 * Stores a local calendar time as seven packed fields, from years counted from 1972 down to
 * milliseconds, and converts to and from DateTime. The DateTime property bounds each field before
 * building the value. The DateTime constructor rejects timestamps outside Minimum and Maximum
 * before splitting them into fields. Equality, hashing and ordering all use the same seven fields,
 * and ordering ranks them from years down to milliseconds.
 */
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
    public struct TimerRtc: IEquatable<TimerRtc>, IComparable<TimerRtc>, IComparable
    {
        /// <summary>
        /// Sequential layout with Pack 1 places these fields in declaration order with no padding:
        /// two bytes of milliseconds followed by six single bytes, eight bytes in all. Reordering
        /// them changes the binary form.
        /// </summary>
        ushort m_milliseconds;
        byte m_seconds;
        byte m_minutes;
        byte m_hours;
        byte m_days;
        byte m_months;
        byte m_years;

        /// <summary>
        /// minimum representable timerrtc value
        /// </summary>
        public static readonly TimerRtc Minimum = new TimerRtc();

        /// <summary>
        /// maximum representable timerrtc value
        /// </summary>
        public static readonly TimerRtc Maximum = new TimerRtc(255, 12, 31, 23, 59, 59, 999);

        /// <summary>
        /// Milliseconds value component (0 to 999)
        /// </summary>
        public ushort Milliseconds
        {
            [DebuggerStepThrough]
            get { return m_milliseconds; }
        }

        /// <summary>
        /// Seconds value component (0 to 59)
        /// </summary>
        public byte Seconds
        {
            [DebuggerStepThrough]
            get { return m_seconds; }
        }

        /// <summary>
        /// Minutes value component (0 to 59)
        /// </summary>
        public byte Minutes
        {
            [DebuggerStepThrough]
            get { return m_minutes; }
        }

        /// <summary>
        /// Hours value component (0 to 23)
        /// </summary>
        public byte Hours
        {
            [DebuggerStepThrough]
            get { return m_hours; }
        }

        /// <summary>
        /// Days value component (1 to 31)
        /// </summary>
        public byte Days
        {
            [DebuggerStepThrough]
            get { return m_days; }
        }

        /// <summary>
        /// Months value component (1 to 12)
        /// </summary>
        public byte Months
        {
            [DebuggerStepThrough]
            get { return m_months; }
        }

        /// <summary>
        /// Years value component since 1972 (0 to 255)
        /// </summary>
        public byte Years
        {
            [DebuggerStepThrough]
            get { return m_years; }
        }

        /// <summary>
        /// Years 0 maps to 1972 and the byte limit 255 to 2227, which is the year of Maximum.
        /// </summary>
        public const int BaseYear = 1972;
        public DateTime DateTime
        {
            get 
            {
                int year = this.Years + BaseYear;
                // Month is bounded first because DateTime.DaysInMonth on the next line throws for
                // a month outside 1 to 12.
                int month = Math2.BoundTo<byte>(this.Months, 1, 12);
                // The day's upper bound follows the bounded month and the year. For example, Years
                // 0 with Months 2 gives 1972, a leap year, so the limit is 29.
                int day = Math2.BoundTo<byte>(this.Days, 1, (byte)DateTime.DaysInMonth(year, month));
                int hour = Math2.BoundTo<byte>(this.Hours, 0,23);
                int minute = Math2.BoundTo<byte>(this.Minutes,0,59);
                int second = Math2.BoundTo<byte>(this.Seconds,0,59);
                int millisecond = Math2.BoundTo<ushort>(this.Milliseconds, 0, 999);
                // The result is marked Local, matching the constructor that treats incoming
                // timestamps as local.
                return (new DateTime(year, month, day, hour, minute, second, millisecond, DateTimeKind.Local));
            }
        }

        /// <summary>
        /// Constructor from value components
        /// </summary>
        public TimerRtc(byte years, byte months, byte days, byte hours, byte minutes, byte seconds, ushort milliseconds)
        {
            m_years = years;
            m_months = months;
            m_days = days;
            m_hours = hours;
            m_minutes = minutes;
            m_seconds = seconds;
            m_milliseconds = milliseconds;
        }

        /// <summary>
        /// Constructor from .net DateTime
        /// handling timestamps (assumed local time)
        /// </summary>
        /// <param name="timestamp"></param>
        public TimerRtc(DateTime timestamp)
        {
            // DateTime comparison looks only at ticks, not Kind, so a UTC timestamp is checked as
            // if it were local.
            if (timestamp < TimerRtc.Minimum.DateTime)
                throw new ArgumentOutOfRangeException("timestamp", "time is below minimum");
            if (timestamp > TimerRtc.Maximum.DateTime)
                throw new ArgumentOutOfRangeException("timestamp", "time is above maximum");

            // For example, a timestamp in 2024 stores 52; the range checks above keep the
            // difference within 0 to 255.
            m_years = (byte)(timestamp.Year - BaseYear);
            m_months = (byte)timestamp.Month;
            m_days = (byte)timestamp.Day;
            m_hours = (byte)timestamp.Hour;
            m_minutes = (byte)timestamp.Minute;
            m_seconds = (byte)timestamp.Second;
            // Only whole milliseconds are kept; sub-millisecond ticks are dropped.
            m_milliseconds = (ushort)timestamp.Millisecond;
        }

        /// <summary>
        /// override
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Formatting goes through the DateTime property, so out-of-range fields are printed in
            // their bounded form.
            return this.DateTime.ToString("yyyy'-'MM'-'dd HH':'mm':'ss'.'fff", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// indicates if each value component is within its normal range.
        /// </summary>
        public Boolean IsValid
        {
            get
            {
                // The month checks run first and short-circuit, so DaysInMonth is only called with
                // a month from 1 to 12. The leap-year test uses 1972 plus Years.
                return ((Months >= 1) && (Months <= 12)
                     && Days >= 1 && Days <= DateTime.DaysInMonth(TimerRtc.BaseYear + Years, Months)
                     && Hours <= 23
                     && Minutes <= 59
                     && Seconds <= 59
                     && Milliseconds <= 999);
            }
        }

        #region suppport for equality

        public static bool operator ==(TimerRtc first, TimerRtc second)
        {
            return first.Equals(second);
        }
        public static bool operator !=(TimerRtc first, TimerRtc second)
        {
            return !first.Equals(second);
        }
        public override bool Equals(object obj)
        {
            // Any argument rejected by IsNull, or of another runtime type, is unequal; only after
            // both checks is the unboxing cast reached.
            if (obj.IsNull() || GetType() != obj.GetType()) { return false; }
            return Equals((TimerRtc)obj);
        }
        public override int GetHashCode()
        {
            // Hashes exactly the fields compared in Equals, so equal values give equal hashes.
            return IntHashAlgorithm.GetHashCode(Years, Months, Days, Hours, Minutes, Seconds, Milliseconds);
        }
        public Boolean Equals(TimerRtc other)
        {
            return this.Years == other.Years 
                && this.Months == other.Months 
                && this.Days == other.Days 
                && this.Hours == other.Hours 
                && this.Minutes == other.Minutes 
                && this.Seconds == other.Seconds
                && this.Milliseconds == other.Milliseconds;
        }
        #endregion

        #region support for comparison
        public static bool operator <(TimerRtc first, TimerRtc second) { return first.CompareTo(second) < 0; }
        public static bool operator >(TimerRtc first, TimerRtc second) { return first.CompareTo(second) > 0; }
        public static bool operator <=(TimerRtc first, TimerRtc second) { return first.CompareTo(second) <= 0; }
        public static bool operator >=(TimerRtc first, TimerRtc second) { return first.CompareTo(second) >= 0; }

        public Int32 CompareTo(Object obj)
        {
            // A null or differently typed argument yields -1, ranking this value before it.
            if (obj.IsNull() || GetType() != obj.GetType()) { return -1; }
            return CompareTo((TimerRtc)obj);
        }
        public Int32 CompareTo(TimerRtc other)
        {
            int r;

            // Fields are compared from most to least significant. For example, Years 1 with Months
            // 1 ranks after Years 0 with Months 12 because the year decides first.
            r = this.Years.CompareTo(other.Years);
            if (r != 0) return r;

            r = this.Months.CompareTo(other.Months);
            if (r != 0) return r;

            r = this.Days.CompareTo(other.Days);
            if (r != 0) return r;

            r = this.Hours.CompareTo(other.Hours);
            if (r != 0) return r;

            r = this.Minutes.CompareTo(other.Minutes);
            if (r != 0) return r;

            r = this.Seconds.CompareTo(other.Seconds);
            if (r != 0) return r;

            r = this.Milliseconds.CompareTo(other.Milliseconds);
            if (r != 0) return r;

            // All seven fields match, which agrees with Equals.
            return 0;
        }
        #endregion

    }
}
