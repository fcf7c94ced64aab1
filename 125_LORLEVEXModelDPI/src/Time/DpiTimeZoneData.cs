using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// The rules of a time zone as the device keeps them: the bias to UTC in minutes (UTC = local +
    /// bias) and, for standard and daylight time each, the bias and the month, day of week, week of
    /// the month and time of day at which it begins.
    /// </summary>
    public struct DpiTimeZoneData : IEquatable<DpiTimeZoneData>
    {
        /// <summary>
        /// A zone at UTC with no daylight saving time.
        /// </summary>
        public static readonly DpiTimeZoneData DefaultTimeZoneData = new DpiTimeZoneData();

        public DpiTimeZoneData(short standardBias, byte standardMonth, byte standardDayOfWeek, byte standardWeek,
                               byte standardHour, byte standardMinute, byte standardSecond,
                               short daylightBias, byte daylightMonth, byte daylightDayOfWeek, byte daylightWeek,
                               byte daylightHour, byte daylightMinute, byte daylightSecond)
        {
            StandardBias = standardBias;
            StandardMonth = standardMonth;
            StandardDayOfWeek = standardDayOfWeek;
            StandardWeek = standardWeek;
            StandardHour = standardHour;
            StandardMinute = standardMinute;
            StandardSecond = standardSecond;
            DaylightBias = daylightBias;
            DaylightMonth = daylightMonth;
            DaylightDayOfWeek = daylightDayOfWeek;
            DaylightWeek = daylightWeek;
            DaylightHour = daylightHour;
            DaylightMinute = daylightMinute;
            DaylightSecond = daylightSecond;
        }

        public short StandardBias { [DebuggerStepThrough] get; }
        public byte StandardMonth { [DebuggerStepThrough] get; }
        public byte StandardDayOfWeek { [DebuggerStepThrough] get; }
        public byte StandardWeek { [DebuggerStepThrough] get; }
        public byte StandardHour { [DebuggerStepThrough] get; }
        public byte StandardMinute { [DebuggerStepThrough] get; }
        public byte StandardSecond { [DebuggerStepThrough] get; }
        public short DaylightBias { [DebuggerStepThrough] get; }
        public byte DaylightMonth { [DebuggerStepThrough] get; }
        public byte DaylightDayOfWeek { [DebuggerStepThrough] get; }
        public byte DaylightWeek { [DebuggerStepThrough] get; }
        public byte DaylightHour { [DebuggerStepThrough] get; }
        public byte DaylightMinute { [DebuggerStepThrough] get; }
        public byte DaylightSecond { [DebuggerStepThrough] get; }

        /// <summary>
        /// Builds the device rules of a .NET time zone from its rule in force now (or its last
        /// rule). Standard time begins where daylight time ends. A zone whose daylight time begins
        /// on a fixed date cannot be given to the device, and fails.
        /// </summary>
        public static bool TryGet(TimeZoneInfo timeZoneInfo, out DpiTimeZoneData data)
        {
            data = DefaultTimeZoneData;
            if (timeZoneInfo.IsNull())
                return false;

            var bias = (short)(timeZoneInfo.BaseUtcOffset.TotalMinutes * -1);
            var rules = timeZoneInfo.GetAdjustmentRules();
            var now = DateTime.Now.Date;
            var rule = rules.FirstOrDefault(r => r.DateStart <= now && r.DateEnd >= now) ?? rules.LastOrDefault();

            if (!timeZoneInfo.SupportsDaylightSavingTime || rule.IsNull())
            {
                data = new DpiTimeZoneData(bias, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
                return true;
            }

            if (rule.DaylightTransitionStart.IsFixedDateRule || rule.DaylightTransitionEnd.IsFixedDateRule)
                return false;

            var end = rule.DaylightTransitionEnd;
            var start = rule.DaylightTransitionStart;
            data = new DpiTimeZoneData(bias,
                (byte)end.Month, (byte)end.DayOfWeek, (byte)end.Week,
                (byte)end.TimeOfDay.Hour, (byte)end.TimeOfDay.Minute, (byte)end.TimeOfDay.Second,
                (short)(rule.DaylightDelta.TotalMinutes * -1),
                (byte)start.Month, (byte)start.DayOfWeek, (byte)start.Week,
                (byte)start.TimeOfDay.Hour, (byte)start.TimeOfDay.Minute, (byte)start.TimeOfDay.Second);
            return true;
        }

        /// <summary>
        /// The .NET time zone of these rules (the reverse of TryGet): the standard offset, and a
        /// daylight rule from the daylight start to the standard start where both have a month.
        /// Rules the device gives out of range leave the zone without daylight time.
        /// </summary>
        public System.TimeZoneInfo TimeZoneInfo
        {
            get
            {
                var offset = TimeSpan.FromMinutes(-StandardBias);
                var name = ToString();
                if (StandardMonth != 0 && DaylightMonth != 0)
                {
                    try
                    {
                        var start = System.TimeZoneInfo.TransitionTime.CreateFloatingDateRule(
                            new DateTime(1, 1, 1, DaylightHour, DaylightMinute, DaylightSecond), DaylightMonth, DaylightWeek, (DayOfWeek)DaylightDayOfWeek);
                        var end = System.TimeZoneInfo.TransitionTime.CreateFloatingDateRule(
                            new DateTime(1, 1, 1, StandardHour, StandardMinute, StandardSecond), StandardMonth, StandardWeek, (DayOfWeek)StandardDayOfWeek);
                        var rule = System.TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(
                            DateTime.MinValue.Date, DateTime.MaxValue.Date, TimeSpan.FromMinutes(-DaylightBias), start, end);
                        return System.TimeZoneInfo.CreateCustomTimeZone(name, offset, name, name, name, new[] { rule });
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                return System.TimeZoneInfo.CreateCustomTimeZone(name, offset, name, name);
            }
        }

        public override string ToString()
        {
            // The offset to UTC, e.g. "UTC+01:00", as the bias has the opposite sign.
            var offset = TimeSpan.FromMinutes(-StandardBias);
            return string.Format(CultureInfo.CurrentCulture, "UTC{0}{1:hh\\:mm}", offset < TimeSpan.Zero ? "-" : "+", offset.Duration());
        }

        public static bool operator ==(DpiTimeZoneData first, DpiTimeZoneData second)
        {
            return first.Equals(second);
        }

        public static bool operator !=(DpiTimeZoneData first, DpiTimeZoneData second)
        {
            return !first.Equals(second);
        }

        public override bool Equals(object obj)
        {
            if (obj.IsNull() || GetType() != obj.GetType()) { return false; }
            return Equals((DpiTimeZoneData)obj);
        }

        public bool Equals(DpiTimeZoneData other)
        {
            return StandardBias == other.StandardBias && StandardMonth == other.StandardMonth &&
                   StandardDayOfWeek == other.StandardDayOfWeek && StandardWeek == other.StandardWeek &&
                   StandardHour == other.StandardHour && StandardMinute == other.StandardMinute &&
                   StandardSecond == other.StandardSecond && DaylightBias == other.DaylightBias &&
                   DaylightMonth == other.DaylightMonth && DaylightDayOfWeek == other.DaylightDayOfWeek &&
                   DaylightWeek == other.DaylightWeek && DaylightHour == other.DaylightHour &&
                   DaylightMinute == other.DaylightMinute && DaylightSecond == other.DaylightSecond;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(StandardBias, StandardMonth, StandardDayOfWeek, StandardWeek, StandardHour,
                StandardMinute, StandardSecond, DaylightBias, DaylightMonth, DaylightDayOfWeek, DaylightWeek, DaylightHour,
                DaylightMinute, DaylightSecond);
        }
    }
}
