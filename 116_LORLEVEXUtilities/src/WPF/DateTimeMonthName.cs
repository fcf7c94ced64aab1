/*
 * Drop-down part that lists the current culture's month names, abbreviated for "MMM" and full for
 * "MMMM", keyed by month number from 1. A SelectedValue of -1 means no month is chosen;
 * ApplyToValue then leaves the date alone, and otherwise it adds SelectedValue - 1 months.
 * UpdateFromValue selects the date's month, or -1 for a null date.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LORLEVEX.Utilities.WPF
{
    internal class DateTimeMonthName : TimePickerDropDown, ITimePickerFormatPart<DateTime>
    {
        public DateTimeMonthName(TimePickerBase owner, string format)
            : base(owner)
        {
            String[] sourceNames;
            switch (format)
            {
                case "MMM":
                    sourceNames = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedMonthNames;
                    break;
                case "MMMM":
                    sourceNames = CultureInfo.CurrentCulture.DateTimeFormat.MonthNames;
                    break;
                default:
                    throw new ArgumentException();
            }

            Dictionary<decimal, string> enums = new Dictionary<decimal, string>();
            // The culture arrays hold 13 entries, and empty ones are skipped; for a 12-month
            // calendar the last entry is empty, so keys run from 1 to 12.
            for (int i = 1; i <= sourceNames.Length; ++i)
            {
                if (sourceNames[i - 1].IsNullOrEmpty() == false)
                {
                    enums.Add(i, sourceNames[i - 1]);
                }
            }

            this.Enumerations = enums;
            // Starts with nothing selected until UpdateFromValue supplies a month.
            this.SelectedValue = -1;
        }

        public void ApplyToValue(ref DateTime value)
        {
            if (this.SelectedValue < 0)
            {
                return;
            }

            int delta = (int)this.SelectedValue - 1;

            value = Math2.AddMonthsUnchecked(value, delta);
        }

        public void UpdateFromValue(DateTime? value)
        {
            if (value.IsNull())
            {
                this.SelectedValue = -1;
                return;
            }

            this.SelectedValue = value.Value.Month;
        }
    }
}
