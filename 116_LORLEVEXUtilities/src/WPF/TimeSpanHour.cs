/*
 * Hour field of a time span picker: a spinner from 0 to 23 where format "h" sets one leading zero
 * and sizes to its content, and "hh" sets two; any other format throws.
 */
using System;


namespace LORLEVEX.Utilities.WPF {
    internal class TimeSpanHour : TimePickerDecimalSpinner, ITimePickerFormatPart<TimeSpan> {
        public TimeSpanHour(TimePickerBase owner, string format)
            : base(owner) {
            Minimum = 0;
            Maximum = 23;
            switch (format) {
                case "h":
                    LeadingZeroes = 1;
                    SizeToCurrentContent = true;
                    break;
                case "hh":
                    LeadingZeroes = 2;
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        public void ApplyToValue(ref TimeSpan value) {
            // A null Value contributes zero hours.
            value = value.AddUnchecked(TimeSpan.FromHours((int)(Value ?? 0)));
        }

        public void UpdateFromValue(TimeSpan? value) {
            if (value.IsNull()) Value = null;
            else {
                // Shows the magnitude only: -1:30 has Hours -1, which is displayed as 1, while the
                // sign is shown by a separate part.
                int hours = Math.Abs(value.Value.Hours);
                Value = hours;
            }
        }

        protected override void IncrementValue() {
            Owner.ApplyIncrement(TimeSpan.FromHours(1));
        }

        protected override void DecrementValue() {
            Owner.ApplyIncrement(TimeSpan.FromHours(-1));
        }
    }
}
