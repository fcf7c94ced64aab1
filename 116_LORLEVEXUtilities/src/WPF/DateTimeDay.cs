using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// This day-of-month spinner is 1-based. Its maximum follows the shown month once a value is
    /// loaded.
    /// </summary>
    internal class DateTimeDay : TimePickerDecimalSpinner, ITimePickerFormatPart<DateTime>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeDay"/> class.
        /// </summary>
        /// <param name="owner">A reference to the <see cref="TimePicker{T}"/> that contains this format part.</param>
        /// <param name="format">The format of the control.</param>
        public DateTimeDay(TimePickerBase owner, string format)
            : base(owner)
        {
            Minimum = 1;
            Maximum = 31;
            switch (format)
            {
                case "d":
                    LeadingZeroes = 1;
                    SizeToCurrentContent = true;
                    break;
                case "dd":
                    LeadingZeroes = 2;
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Applies the current value to the given <see cref="DateTime"/>.
        /// </summary>
        /// <param name="value">Value to apply this part's value to.</param>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.DateTime.Add", Justification = "This value is returned.")]
        public void ApplyToValue(ref DateTime value)
        {
            // A day of N adds N−1 days, so this assumes the value being built starts on the 1st.
            // An empty field counts as day 1 and adds nothing.
            int currentValue = (int)(Value ?? 1);
            currentValue--;
            value = value.AddDaysUnchecked(currentValue);
        }

        /// <summary>
        /// Updates this part to represent the given <see cref="DateTime"/>.
        /// </summary>
        /// <param name="value">The value to load from.</param>
        public void UpdateFromValue(DateTime? value)
        {
            if (value == null)
            {
                Value = null;
                return;
            }

            int day = value.Value.Day;
            // The maximum is set before the value, so a day such as 31 is never judged against the
            // previous month's shorter limit.
            Maximum = DateTime.DaysInMonth(value.Value.Year, value.Value.Month);
            Value = day;
        }

        /// <summary>
        /// Increments the value of this part.
        /// </summary>
        protected override void IncrementValue()
        {
            // Spinning goes through the owner rather than this field, so day changes roll over
            // into the month and year and follow the leap-second and range handling there.
            Owner.ApplyIncrement(TimeSpan.FromDays(1));
        }

        /// <summary>
        /// Decrements the value of this part.
        /// </summary>
        protected override void DecrementValue()
        {
            Owner.ApplyIncrement(TimeSpan.FromDays(-1));
        }
    }
}
