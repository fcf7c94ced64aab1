using System;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Minute field of the date-time and time-span pickers: shows 0 to 59. "m" sizes to its
    /// digits, "mm" always shows two.
    /// </summary>
    internal class TimePickerMinute : TimePickerDecimalSpinner, ITimePickerFormatPart<DateTime>, ITimePickerFormatPart<TimeSpan>
    {
        public TimePickerMinute(TimePickerBase owner, string format)
            : base(owner)
        {
            Minimum = 0;
            Maximum = 59;
            switch (format)
            {
                case "m":
                    LeadingZeroes = 1;
                    SizeToCurrentContent = true;
                    break;
                case "mm":
                    LeadingZeroes = 2;
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        public void ApplyToValue(ref DateTime value)
        {
            value = value.AddMinutesUnchecked((int)(Value ?? 0));
        }

        public void UpdateFromValue(DateTime? value)
        {
            if (value.IsNull()) Value = null;
            else Value = value.Value.Minute;
        }

        public void ApplyToValue(ref TimeSpan value)
        {
            value = value.AddUnchecked(TimeSpan.FromMinutes((int)(Value ?? 0)));
        }

        public void UpdateFromValue(TimeSpan? value)
        {
            // The sign is shown by a separate part, so only the size of the minutes shows here.
            if (value.IsNull()) Value = null;
            else Value = Math.Abs(value.Value.Minutes);
        }

        /// <summary>
        /// Stepping moves the whole value by one minute through the owner, so it carries into the hours.
        /// </summary>
        protected override void IncrementValue()
        {
            Owner.ApplyIncrement(TimeSpan.FromMinutes(1));
        }

        protected override void DecrementValue()
        {
            Owner.ApplyIncrement(TimeSpan.FromMinutes(-1));
        }
    }
}
