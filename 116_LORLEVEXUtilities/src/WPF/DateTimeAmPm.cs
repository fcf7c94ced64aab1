using System;
using System.Collections.Generic;
using System.Globalization;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// This AM/PM segment stores 0 for AM and 12 for PM, which is the number of hours it adds when
    /// applied.
    /// </summary>
    internal class DateTimeAmPm : TimePickerDropDown, ITimePickerFormatPart<DateTime>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeAmPm"/> class.
        /// </summary>
        /// <param name="owner">A reference to the <see cref="TimePicker{T}"/> that contains this format part.</param>
        /// <param name="format">The format of the control.</param>
        public DateTimeAmPm(TimePickerBase owner, string format)
            : base(owner)
        {
            var enumerations = new Dictionary<decimal, string>();
            string designator;

            switch (format)
            {
                case "t":
                    // "t" shows only the first text element of each designator. GetNextTextElement
                    // keeps combining characters and surrogate pairs intact.
                    designator = StringInfo.GetNextTextElement(CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator);
                    enumerations.Add(decimal.Zero, designator);
                    designator = StringInfo.GetNextTextElement(CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator);
                    enumerations.Add(12, designator);
                    break;

                case "tt":
                    designator = CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator;
                    enumerations.Add(decimal.Zero, designator);
                    designator = CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator;
                    enumerations.Add(12, designator);
                    break;

                default:
                    throw new ArgumentException();
            }

            Enumerations = enumerations;
            // -1 matches neither key, so the segment starts with no selection until
            // UpdateFromValue runs.
            SelectedValue = -1;
        }

        /// <summary>
        /// Applies the current value to the given <see cref="DateTime"/>.
        /// </summary>
        /// <param name="value">Value to apply this part's value to.</param>
        public void ApplyToValue(ref DateTime value)
        {
            // AM (0) and no selection (-1) both add nothing. This assumes the hour part has
            // already applied a 0–11 hour.
            if (SelectedValue <= 0)
                return;

            value = value.AddHoursUnchecked(12);
        }

        /// <summary>
        /// Updates this part to represent the given <see cref="DateTime"/>.
        /// </summary>
        /// <param name="value">The value to load from.</param>
        public void UpdateFromValue(DateTime? value)
        {
            if (value == null)
            {
                SelectedValue = -1;
                return;
            }

            if (value.Value.Hour < 12)
                SelectedValue = 0;
            else
                SelectedValue = 12;
        }
    }
}
