/*
 * Numeric spinner part for the hour. "h" and "hh" use a 12-hour range of 1 to 12, while "H" and
 * "HH" use 0 to 23; the single-letter forms size to their content and the doubled forms pad to two
 * digits. UpdateFromValue reads the hour from a date, and ApplyToValue adds the spinner's hours to
 * the date being built. Increment and decrement ask the owner to shift its whole value by one
 * hour.
 */
using System;

namespace LORLEVEX.Utilities.WPF
{
    internal class DateTimeHour : TimePickerDecimalSpinner, ITimePickerFormatPart<DateTime>
    {
        public DateTimeHour(TimePickerBase owner, string format)
            : base(owner)
        {
            switch (format)
            {
                case "h":
                    this.Minimum = 1;
                    this.Maximum = 12;
                    this.LeadingZeroes = 1;
                    this.SizeToCurrentContent = true;
                    break;
                case "hh":
                    this.Minimum = 1;
                    this.Maximum = 12;
                    this.LeadingZeroes = 2;
                    break;
                case "H":
                    this.Minimum = 0;
                    this.Maximum = 23;
                    this.LeadingZeroes = 1;
                    this.SizeToCurrentContent = true;
                    break;
                case "HH":
                    this.Minimum = 0;
                    this.Maximum = 23;
                    this.LeadingZeroes = 2;
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        public void ApplyToValue(ref DateTime value)
        {
            // A null spinner counts as 0 hours. In 12-hour mode a shown 12 adds nothing, so 12
            // maps to hour 0 and 5 adds 5 hours.
            int toAdd = (int)(this.Value ?? 0);
            if (this.Maximum == 12 && toAdd == 12)
            {
                toAdd = 0;
            }
            value = Math2.AddHoursUnchecked(value, toAdd);
        }

        public void UpdateFromValue(DateTime? value)
        {
            if (value.IsNull())
            {
                this.Value = null;
                return;
            }
            int h = value.Value.Hour;
            // Folds a 24-hour value into 1 to 12: hour 0 shows 12, 13 shows 1, and 12 becomes 0
            // and then 12.
            if (this.Maximum == 12)
            {
                if (h >= 12)
                {
                    h -= 12;
                }
                if (h == 0)
                {
                    h = 12;
                }
            }
            this.Value = h;
        }

        protected override void IncrementValue()
        {
            // Hands one hour to the owner instead of changing Value, so the owner decides how the
            // full value moves.
            this.Owner.ApplyIncrement(TimeSpan.FromHours(1));
        }

        protected override void DecrementValue()
        {
            this.Owner.ApplyIncrement(TimeSpan.FromHours(-1));
        }
    }
}
