/*
 * Shows the weekday name of the picker's current date as a read-only label: "ddd" gives the
 * abbreviated name and "dddd" the full one. As a format part it edits nothing. Focus, increment,
 * decrement and ApplyToValue do nothing, and IsConstant is true, so the owner's focus moves pass
 * over it. UpdateFromValue fills the label from a date. MeasureOverride reserves room for the
 * widest day name in the current culture, so the layout keeps its width when the day changes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace LORLEVEX.Utilities.WPF
{
    internal class DateTimeDayOfWeek : Label, ITimePickerFormatPart<DateTime>
    {
        // Properties
        public TimePickerBase Owner { get; }
        public bool IsAbbreviated { get; }
        public bool IsConstant { get; } = true;

        //
        // Constructor
        //

        public DateTimeDayOfWeek(TimePickerBase owner, string format)
        {
            this.Owner = owner;
            // Clears the label's default padding so the part is only as wide as its text plus the
            // reserved day-name width.
            this.Padding = new Thickness();
            switch (format)
            {
                case "ddd":
                    this.IsAbbreviated = true;
                    break;
                case "dddd":
                    break;
                default:
                    // Any other format throws; for "dddd" IsAbbreviated keeps its default of
                    // false.
                    throw new ArgumentException();
            }
        }


        //
        // ITimePickerFormatPart
        //

        #region ITimePickerFormatPart Members

        public void Focus(CursorPosition highlight)
        {
        }

        void ITimePickerFormatPart.Increment()
        {
        }

        void ITimePickerFormatPart.Decrement()
        {
        }

        public void ApplyToValue(ref DateTime value)
        {
            /* Do nothing */
        }

        public void UpdateFromValue(DateTime? value)
        {
            String dayName = null;
            if (value.IsNotNull())
            {
                // Get the name
                if (this.IsAbbreviated)
                {
                    dayName = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(value.Value.DayOfWeek);
                }
                else
                {
                    dayName = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(value.Value.DayOfWeek);
                }
            }
            // The text is queued on the label's dispatcher at Send priority rather than set
            // directly; a null date leaves dayName null, which clears the label.
            this.Dispatcher.BeginInvoke((Action<String>)(t => this.Content = t), DispatcherPriority.Send, dayName);
        }
        #endregion

        protected override Size MeasureOverride(Size constraint)
        {
            Size ret = base.MeasureOverride(constraint);
            // The widest-name width is computed on the first measure and then reused from the
            // field, so later measures skip the text layout work.
            if (m_allWeekDayWidth.IsNull())
            {
                Typeface typeface = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
                FlowDirection direction =
                    CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ?
                    FlowDirection.RightToLeft :
                    FlowDirection.LeftToRight;
                FormattedText text;
                double width = 0;

                String[] source;
                if (this.IsAbbreviated)
                {
                    source = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;
                }
                else
                {
                    source = CultureInfo.CurrentCulture.DateTimeFormat.DayNames;
                }


                // Measure
                foreach (String s in source)
                {
                    text = new FormattedText(s, CultureInfo.CurrentUICulture, direction, typeface, this.FontSize, Brushes.Black);
                    // Keeps the largest width over all seven names; with widths 40, 55 and 48 the
                    // stored value is 55.
                    width = Math.Max(width, text.WidthIncludingTrailingWhitespace);
                }
                m_allWeekDayWidth = width;
            }

            // Adds the widest name to the base size, then clamps it to the available width: base
            // 10, widest 55 and constraint 50 give 50.
            ret.Width += m_allWeekDayWidth.Value;
            ret.Width = Math.Min(ret.Width, constraint.Width);

            return ret;
        }

        /// <summary>
        /// Null until the first MeasureOverride stores the widest day-name width.
        /// </summary>
        private Nullable<double> m_allWeekDayWidth;
    }
}
