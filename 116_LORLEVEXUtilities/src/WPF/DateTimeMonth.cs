/*
 * Numeric spinner part for the month number, limited to 1 to 12. "M" shows no padding and sizes to
 * content, while "MM" pads to two digits. ApplyToValue adds months to the date being built, and
 * UpdateFromValue copies the date's month. Increment and decrement measure the span of one
 * calendar month from the owner's current value and pass it to ApplyIncrement.
 */
using System;

namespace LORLEVEX.Utilities.WPF
{
    internal class DateTimeMonth : TimePickerDecimalSpinner, ITimePickerFormatPart<DateTime>
    {
        public DateTimeMonth(TimePickerBase owner, string format)
            : base(owner)
        {
            this.Minimum = 1;
            this.Maximum = 12;
            switch (format)
            {
                case "M":
                    this.LeadingZeroes = 1;
                    this.SizeToCurrentContent = true;
                    break;
                case "MM":
                    this.LeadingZeroes = 2;
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        public void ApplyToValue(ref DateTime value)
        {
            int toAdd = (int)(this.Value ?? 1);
            // Adds Value - 1 months, which lands on the shown month when the incoming date is in
            // January: Value 3 adds 2 months. A null spinner counts as 1 and adds nothing.
            toAdd--;
            value = Math2.AddMonthsUnchecked(value, toAdd);
        }

        public void UpdateFromValue(DateTime? value)
        {
            if (value.IsNull())
            {
                this.Value = null;
                return;
            }
            int m = value.Value.Month;
            this.Value = m;
        }

        protected override void IncrementValue()
        {
            DateTime? dt = (this.Owner as DateTimePicker).Value;
            TimeSpan ts;
            if (dt.IsNull())
            {
                // With no value, the step is January 1 to February 1 of year 1, which is 31 days.
                ts = new DateTime(1, 2, 1) - new DateTime(1, 1, 1);
            }
            else
            {
                // The span depends on the current month: from March 15 to April 15 is 31 days, and
                // from April 15 to May 15 is 30 days.
                ts = Math2.AddMonthsUnchecked(dt.Value, 1) - dt.Value;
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
                ts = Math2.AddMonthsUnchecked(dt.Value, -1) - dt.Value;
            }

            this.Owner.ApplyIncrement(ts);
        }
    }
}
