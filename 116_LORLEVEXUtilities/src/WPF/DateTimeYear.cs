/*
 * Numeric spinner part for the year. "y" and "yy" hold a two-digit year from 0 to 99, which is
 * mapped to a full year through the current calendar's TwoDigitYearMax. "yyy" to "yyyyy" hold 1 to
 * 9999 with 3 to 5 leading zeroes. ApplyToValue adds years to the date being built, and
 * UpdateFromValue shows the date's year or clears the spinner when two digits can't show it.
 * Increment and decrement pass one calendar year's span to the owner.
 */
using System;
using System.Globalization;

namespace LORLEVEX.Utilities.WPF
{
    internal class DateTimeYear : TimePickerDecimalSpinner, ITimePickerFormatPart<DateTime>
    {
        public DateTimeYear(TimePickerBase owner, string format)
            : base(owner)
        {
            switch (format)
            {
                case "y":
                    this.Minimum = 0;
                    this.Maximum = 99;
                    this.LeadingZeroes = 1;
                    this.SizeToCurrentContent = true;
                    break;
                case "yy":
                    this.Minimum = 0;
                    this.Maximum = 99;
                    this.LeadingZeroes = 2;
                    break;
                case "yyy":
                    this.Minimum = 1;
                    this.Maximum = 9999;
                    this.LeadingZeroes = 3;
                    break;
                case "yyyy":
                    this.Minimum = 1;
                    this.Maximum = 9999;
                    this.LeadingZeroes = 4;
                    break;
                case "yyyyy":
                    this.Minimum = 1;
                    this.Maximum = 9999;
                    this.LeadingZeroes = 5;
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        public void ApplyToValue(ref DateTime value)
        {
            int toAdd;

            // Handle short year
            if (this.Maximum == 99)
            {
                int icurYear = (int)(this.Value ?? 1);
                int maxYear = CultureInfo.CurrentCulture.Calendar.TwoDigitYearMax;
                int icurCentury = maxYear % 100;
                // Worked example with TwoDigitYearMax 2049, so icurCentury is 49: Value 30 gives
                // 2000 + 30 = 2030, while Value 75 is above 49 and gives 2075 - 100 = 1975. A null
                // spinner counts as 1.
                toAdd = maxYear - icurCentury + icurYear;
                if (icurYear > icurCentury)
                {
                    toAdd -= 100;
                }
            }
            else
            {
                toAdd = (int)(this.Value ?? 1);
            }
            // Subtracts one because the years are added to a date assumed to be in year 1: adding
            // 2029 years to year 1 gives 2030.
            toAdd--;

            value = Math2.AddYearsUnchecked(value, toAdd);
        }

        public void UpdateFromValue(DateTime? value)
        {
            if (value.IsNull())
            {
                this.Value = null;
                return;
            }
            int y = value.Value.Year;
            if (this.Maximum == 99)
            {
                // Short year
                int max = CultureInfo.CurrentCulture.Calendar.TwoDigitYearMax;
                // Only years inside the hundred-year window ending at TwoDigitYearMax can be
                // shown. With 2049 that window is 1950 to 2049; 1949 or 2050 clears the spinner,
                // and 1975 shows as 75.
                if (y > max || y <= max - 100)
                {
                    this.Value = null;
                    return;
                }
                y %= 100;
            }
            this.Value = y;
        }

        protected override void IncrementValue()
        {
            DateTime? dt = (this.Owner as DateTimePicker).Value;
            TimeSpan ts;
            if (dt.IsNull())
            {
                // With no value, the step is year 1 to year 2, which is 365 days.
                ts = new DateTime(2, 1, 1) - new DateTime(1, 1, 1);
            }
            else
            {
                // The span depends on leap days: from March 1, 2023 to March 1, 2024 is 366 days.
                ts = Math2.AddYearsUnchecked(dt.Value, 1) - dt.Value;
            }

            this.Owner.ApplyIncrement(ts);
        }

        protected override void DecrementValue()
        {
            DateTime? dt = (this.Owner as DateTimePicker).Value;
            TimeSpan ts;
            if (dt.IsNull())
            {
                ts = new DateTime(1, 1, 1) - new DateTime(1, 1, 1);
                ts = ts.Negate();
            }
            else
            {
                ts = Math2.AddYearsUnchecked(dt.Value, -1) - dt.Value;
            }

            this.Owner.ApplyIncrement(ts);
        }
    }
}
