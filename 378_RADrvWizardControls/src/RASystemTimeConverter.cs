using System;

namespace RADrvWizardControls
{
    /// <summary>
    /// A drive's time zone: the bias (minutes to add to local time to get UTC) in standard and in
    /// daylight time, and when each begins: month, day of week (0 = Sunday), week of the month
    /// (1-4, 5 = last) and time of day. A month of 0 means the zone keeps standard time all year.
    /// </summary>
    public struct RA_TIME_ZONE_DATA
    {
        public short StandardBias;
        public byte StandardMonth;
        public byte StandardDayOfWeek;
        public byte StandardWeek;
        public byte StandardHour;
        public byte StandardMinute;
        public byte StandardSecond;
        public short DaylightBias;
        public byte DaylightMonth;
        public byte DaylightDayOfWeek;
        public byte DaylightWeek;
        public byte DaylightHour;
        public byte DaylightMinute;
        public byte DaylightSecond;
    }

    public static class RASystemTimeConverter
    {
        /// <summary>Origin of the drive's UTC clock, which counts milliseconds.</summary>
        public static readonly DateTime Epoch = new DateTime(1972, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Converts the drive's UTC clock (milliseconds, as two 32-bit halves) to the
        /// local time of the given zone.</summary>
        public static DateTime UtcToTziTime(uint ticksHigh, uint ticksLow, RA_TIME_ZONE_DATA zone)
        {
            return UtcToTziTime(Epoch.AddMilliseconds(((ulong)ticksHigh << 32) | ticksLow), zone);
        }

        /// <summary>Converts a UTC time, with nanoseconds beyond its whole seconds, to the zone's
        /// local time.</summary>
        public static DateTime UtcToTziTime(DateTime utc, uint nanoseconds, RA_TIME_ZONE_DATA zone)
        {
            DateTime whole = new DateTime(utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, utc.Second, DateTimeKind.Utc);
            return UtcToTziTime(whole.AddTicks(nanoseconds / 100), zone);
        }

        /// <summary>The zone's local time of a UTC time, and whether daylight time applies.</summary>
        public static void TziTimeToDateTimeValues(out DateTime tziTime, DateTime utc, RA_TIME_ZONE_DATA zone, out bool isDaylight)
        {
            isDaylight = IsDaylightTime(utc, zone);
            tziTime = UtcToTziTime(utc, zone);
        }

        /// <summary>The UTC time of a local time of the zone, read as daylight or standard time.</summary>
        public static DateTime TziTimeToUtcTime(DateTime tziTime, RA_TIME_ZONE_DATA zone, bool isDaylight)
        {
            short bias = isDaylight && zone.DaylightMonth != 0 && zone.StandardMonth != 0 ? zone.DaylightBias : zone.StandardBias;
            return DateTime.SpecifyKind(tziTime.AddMinutes(bias), DateTimeKind.Utc);
        }

        /// <summary>Whether the zone keeps daylight time at the given UTC time.</summary>
        public static bool IsDaylightTime(DateTime utc, RA_TIME_ZONE_DATA zone)
        {
            return zone.DaylightMonth != 0 && zone.StandardMonth != 0 && UtcToTziTime(utc, zone) != DateTime.SpecifyKind(utc.AddMinutes(-zone.StandardBias), DateTimeKind.Unspecified);
        }

        private static DateTime UtcToTziTime(DateTime utc, RA_TIME_ZONE_DATA zone)
        {
            DateTime standard = utc.AddMinutes(-zone.StandardBias);
            if (zone.DaylightMonth == 0 || zone.StandardMonth == 0) return DateTime.SpecifyKind(standard, DateTimeKind.Unspecified);
            DateTime daylight = utc.AddMinutes(-zone.DaylightBias);
            // Daylight time starts at its transition (given in standard time) and ends at the
            // standard transition (given in daylight time).
            DateTime start = Transition(standard.Year, zone.DaylightMonth, zone.DaylightWeek, zone.DaylightDayOfWeek, zone.DaylightHour, zone.DaylightMinute, zone.DaylightSecond);
            DateTime end = Transition(daylight.Year, zone.StandardMonth, zone.StandardWeek, zone.StandardDayOfWeek, zone.StandardHour, zone.StandardMinute, zone.StandardSecond);
            bool inDaylight = start < end ? standard >= start && daylight < end : standard >= start || daylight < end;
            return DateTime.SpecifyKind(inDaylight ? daylight : standard, DateTimeKind.Unspecified);
        }

        private static DateTime Transition(int year, int month, int week, int dayOfWeek, int hour, int minute, int second)
        {
            DateTime first = new DateTime(year, month, 1);
            int day = 1 + ((dayOfWeek - (int)first.DayOfWeek + 7) % 7) + 7 * (Math.Max(week, 1) - 1);
            while (day > DateTime.DaysInMonth(year, month)) day -= 7;
            return new DateTime(year, month, day, hour, minute, second);
        }
    }
}
