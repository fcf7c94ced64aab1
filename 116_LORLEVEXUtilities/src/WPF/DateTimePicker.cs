/*
 * Turns a date-time format string into a row of edit parts and keeps the picker's DateTime Value
 * in step with them. ParseFormat expands one-letter standard formats to culture patterns and emits
 * one part per specifier or literal. Each editable part is wired to
 * UpdateValueFromControlsWithLock, so an edit in any part recomposes Value. When LeapSeconds has
 * entries, Value is treated as TAI time: it is converted to UTC before the parts are loaded and
 * back to TAI after they are composed, and increments longer than a second pass through UTC.
 * Changing LeapSeconds rebuilds the parts. The calendar drop-down and clipboard paste also write
 * Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// A date and time picker control.
    /// </summary>
   public class DateTimePicker : TimePicker<DateTime>
    {
        /// <summary>
        /// Identifies the <see cref="LeapSeconds"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LeapSecondsProperty = DependencyProperty.Register("LeapSeconds", typeof(IEnumerable<DateTime>), typeof(DateTimePicker), new FrameworkPropertyMetadata(null, OnLeapSecondsChanged));

        /// <summary>
        /// Sets the defaults this subclass needs before any instance exists; each override applies
        /// only to DateTimePicker and its subclasses.
        /// </summary>
        static DateTimePicker()
        {
            // A default Format of "g" expands in GetCustomFormat to the culture's short date
            // pattern, a space and its short time pattern.
            FormatProperty.OverrideMetadata(typeof(DateTimePicker), new FrameworkPropertyMetadata("g"));
            // With the full DateTime range as the default bounds, the range check in
            // UpdateDatePickerValue and the BoundTo call in ApplyIncrement leave values alone
            // unless a caller narrows Minimum or Maximum.
            MinimumProperty.OverrideMetadata(typeof(DateTimePicker), new FrameworkPropertyMetadata(DateTime.MinValue));
            MaximumProperty.OverrideMetadata(typeof(DateTimePicker), new FrameworkPropertyMetadata(DateTime.MaxValue));
        }

        /// <summary>
        /// Gets or sets the list of leap seconds in TAI time. 
        /// </summary>
        public IEnumerable<DateTime> LeapSeconds
        {
            [DebuggerStepThrough]
            get { return (IEnumerable<DateTime>)GetValue(LeapSecondsProperty); }
            [DebuggerStepThrough]
            set { SetValue(LeapSecondsProperty, value); }
        }

        /// <summary>
        /// Property-changed callback for LeapSeconds, registered in the FrameworkPropertyMetadata
        /// of LeapSecondsProperty.
        /// </summary>
        private static void OnLeapSecondsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var timePicker = (DateTimePicker)d;
            // The virtual hook runs before the parts are rebuilt, so an override still sees the
            // old edit parts.
            timePicker.OnLeapSecondsChanged((IEnumerable<DateTime>)e.OldValue, (IEnumerable<DateTime>)e.NewValue);

            // Reparse the format to regenerate the format parts
            timePicker.OnFormatChanged(new TextChangedEventArgs(FormatChangedEvent, UndoAction.None));
        }

        /// <summary>
        /// Called when <see cref="LeapSeconds"/> changes.
        /// </summary>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        protected virtual void OnLeapSecondsChanged(IEnumerable<DateTime> oldValue, IEnumerable<DateTime> newValue)
        {
        }

        /// <summary>
        /// Converts UTC to TAI time.
        /// </summary>
        /// <param name="utcTime">The UTC time to be adjusted for leap seconds.</param>
        /// <returns>The given TAI time adjusted for leap seconds.</returns>
        internal DateTime UtcToTaiTime(DateTime utcTime)
        {
            // 10s initial difference + current leap second offset
            int secondOffset = LeapSeconds?.Count(t => t < utcTime) ?? 0;
            // The 10-second base offset applies whenever the table has entries. Without a table,
            // UTC and TAI are treated as equal.
            // Example: with three entries earlier than utcTime, the offset is 3 + 10 = 13 seconds.
            if (!LeapSeconds.IsNullOrEmpty())
                secondOffset += 10;

            return utcTime.AddSecondsUnchecked(secondOffset);
        }

        /// <summary>
        /// Converts TAI to UTC time.
        /// </summary>
        /// <param name="taiTime">The TAI time to be adjusted for leap seconds.</param>
        /// <returns>The given UTC time adjusted for leap seconds.</returns>
        internal DateTime TaiToUtcTime(DateTime taiTime)
        {
            // Without a table, TAI and UTC are treated as equal, which matches UtcToTaiTime adding
            // no offset in that case.
            if (LeapSeconds.IsNullOrEmpty())
                return taiTime;

            // Removes the 10-second base offset first, undoing the one that UtcToTaiTime adds when
            // the table is non-empty.
            taiTime = taiTime.AddSeconds(-10);

            // Each entry earlier than the running value removes one more second. The loop stops at
            // the first entry not earlier, so only the leading run of entries in enumeration order
            // counts. Example with one entry L: TAI L+12s becomes L+2s, then L+1s; TAI L+11s
            // becomes L+1s, then L.
            foreach (DateTime leapSecond in LeapSeconds)
            {
                if (taiTime <= leapSecond)
                    break;

                taiTime = taiTime.AddSeconds(-1);
            }

            return taiTime;
        }

        /// <summary>
        /// Gets a value indicating whether the given TAI time is a leap second.
        /// </summary>
        /// <param name="taiTime">The TAI time to compare.</param>
        /// <returns>True, if the given TAI time is a leap second; otherwise false.</returns>
        internal bool IsLeapSecond(DateTime taiTime)
        {
            // With no table there is no inserted second to detect.
            if (LeapSeconds.IsNullOrEmpty())
                return false;

            taiTime = taiTime.AddSeconds(-10);

            // Example with one entry L: TAI L+11s drops to L+1s, which is not before L, so it
            // drops again to L, equals the entry and returns true. UtcToTaiTime maps UTC L to
            // L+10s and UTC L+1s to L+12s, so L+11s is the TAI second with no UTC counterpart.
            foreach (DateTime leapSecond in LeapSeconds)
            {
                // The test is strict here, unlike the <= in TaiToUtcTime, so a running value equal
                // to an entry is still decremented once and then compared.
                if (taiTime < leapSecond)
                    break;

                taiTime = taiTime.AddSeconds(-1);
                if (taiTime == leapSecond)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Parses a format string into a collection of format parts.
        /// </summary>
        /// <param name="format">The format string to parse.</param>
        /// <returns>A collection of format parts.</returns>
        internal override List<ITimePickerFormatPart> ParseFormat(string format)
        {
            Guard.ArgumentNotNull(format, "format");
            // A format of exactly one character is treated as a standard format and replaced by
            // its culture pattern before parsing.
            var parts = new List<ITimePickerFormatPart>();

            // Check for shortcut formats
            if (format.Length == 1)
                format = GetCustomFormat(format);

            // Parse format string
            for (int i = 0; i < format.Length; i++)
            {
                // Each case leaves i on the last character it consumed, and the loop's own
                // increment then moves to the next unread character.
                switch (format[i])
                {
                    // Runs of one to five 'y' map to year parts. A longer run consumes five
                    // letters, and the rest starts a new part. Example "yyyy/MM": at i=0 the run
                    // is four, i becomes 3, and the loop moves on to the '/' at 4.
                    case 'y':
                        if (format.ElementAtOrDefault(i + 1) != 'y')
                        {
                            // Subscribing ValueChanged makes each edit in this part recompose
                            // Value from all the parts.
                            parts.Add(new DateTimeYear(this, "y"));
                            ((DateTimeYear)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 0;
                        }
                        else if (format.ElementAtOrDefault(i + 2) != 'y')
                        {
                            parts.Add(new DateTimeYear(this, "yy"));
                            ((DateTimeYear)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 1;
                        }
                        else if (format.ElementAtOrDefault(i + 3) != 'y')
                        {
                            parts.Add(new DateTimeYear(this, "yyy"));
                            ((DateTimeYear)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 2;
                        }
                        else if (format.ElementAtOrDefault(i + 4) != 'y')
                        {
                            parts.Add(new DateTimeYear(this, "yyyy"));
                            ((DateTimeYear)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 3;
                        }
                        else
                        {
                            parts.Add(new DateTimeYear(this, "yyyyy"));
                            ((DateTimeYear)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 4;
                        }
                        break;

                    // One or two 'M' give a numeric month; three or four give a month-name part,
                    // which raises SelectedValueChanged instead. A run longer than four consumes
                    // four letters.
                    case 'M':
                        if (format.ElementAtOrDefault(i + 1) != 'M')
                        {
                            parts.Add(new DateTimeMonth(this, "M"));
                            ((DateTimeMonth)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 0;
                        }
                        else if (format.ElementAtOrDefault(i + 2) != 'M')
                        {
                            parts.Add(new DateTimeMonth(this, "MM"));
                            ((DateTimeMonth)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 1;
                        }
                        else if (format.ElementAtOrDefault(i + 3) != 'M')
                        {
                            parts.Add(new DateTimeMonthName(this, "MMM"));
                            ((DateTimeMonthName)parts.Last()).SelectedValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 2;
                        }
                        else
                        {
                            parts.Add(new DateTimeMonthName(this, "MMMM"));
                            ((DateTimeMonthName)parts.Last()).SelectedValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 3;
                        }
                        break;

                    // One or two 'd' give the day-of-month spinner; three or more give a
                    // day-of-week part, with runs past four consuming four letters.
                    case 'd':
                        if (format.ElementAtOrDefault(i + 1) != 'd')
                        {
                            parts.Add(new DateTimeDay(this, "d"));
                            ((DateTimeDay)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 0;
                        }
                        else if (format.ElementAtOrDefault(i + 2) != 'd')
                        {
                            parts.Add(new DateTimeDay(this, "dd"));
                            ((DateTimeDay)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 1;
                        }
                        else if (format.ElementAtOrDefault(i + 3) != 'd')
                        {
                            // No change handler is attached to the day-of-week parts.
                            parts.Add(new DateTimeDayOfWeek(this, "ddd"));
                            i += 2;
                        }
                        else
                        {
                            parts.Add(new DateTimeDayOfWeek(this, "dddd"));
                            i += 3;
                        }
                        break;

                    // Both 'h' and 'H' create DateTimeHour and pass the exact letters through. At
                    // most two are consumed, so "hhh" yields an "hh" part followed by an "h" part.
                    case 'h':
                        if (format.ElementAtOrDefault(i + 1) != 'h')
                        {
                            parts.Add(new DateTimeHour(this, "h"));
                            ((DateTimeHour)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 0;
                        }
                        else
                        {
                            parts.Add(new DateTimeHour(this, "hh"));
                            ((DateTimeHour)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 1;
                        }
                        break;

                    case 'H':
                        if (format.ElementAtOrDefault(i + 1) != 'H')
                        {
                            parts.Add(new DateTimeHour(this, "H"));
                            ((DateTimeHour)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 0;
                        }
                        else
                        {
                            parts.Add(new DateTimeHour(this, "HH"));
                            ((DateTimeHour)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 1;
                        }
                        break;

                    // Minutes follow the same one-or-two letter rule as the hour case.
                    case 'm':
                        if (format.ElementAtOrDefault(i + 1) != 'm')
                        {
                            parts.Add(new TimePickerMinute(this, "m"));
                            ((TimePickerMinute)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 0;
                        }
                        else
                        {
                            parts.Add(new TimePickerMinute(this, "mm"));
                            ((TimePickerMinute)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 1;
                        }
                        break;

                    // "t" and "tt" become AM/PM parts, which report edits through
                    // SelectedValueChanged.
                    case 't':
                        if (format.ElementAtOrDefault(i + 1) != 't')
                        {
                            parts.Add(new DateTimeAmPm(this, "t"));
                            ((DateTimeAmPm)parts.Last()).SelectedValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 0;
                        }
                        else
                        {
                            parts.Add(new DateTimeAmPm(this, "tt"));
                            ((DateTimeAmPm)parts.Last()).SelectedValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            i += 1;
                        }
                        break;

                    // Builds one seconds part format from "s" or "ss", an optional '.', and up to
                    // seven repeats of a single fraction letter. For example "ss.fff" becomes one
                    // part, not separate constants.
                    case 's':
                        {
                            var partFormat = new StringBuilder();

                            partFormat.Append(format[i]);

                            // From here i points past the last character consumed, so the checks
                            // below look at i itself rather than i+1.
                            i++;
                            if (format.ElementAtOrDefault(i) == 's')
                            {
                                partFormat.Append('s');
                                i++;
                            }

                            if (format.ElementAtOrDefault(i) == '.')
                            {
                                partFormat.Append('.');
                                i++;
                            }
                            else
                            {
                                parts.Add(new TimePickerSecond(this, partFormat.ToString()));
                                ((TimePickerSecond)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };

                                // Steps back one so that the continue's increment lands on the
                                // unread character. Example "ss:mm": i reaches 2 (':'), drops to
                                // 1, and the loop resumes at 2.
                                i--;
                                continue;
                            }

                            // Only repeats of the first fraction letter are taken. "ss.ffF" yields
                            // an "ss.ff" part, and the 'F' then reaches the default case as a
                            // literal.
                            if (format.ElementAtOrDefault(i) == 'f' || format.ElementAtOrDefault(i) == 'F')
                            {
                                char repeat = format.ElementAtOrDefault(i);
                                // Seven is the cap, so an eighth 'f' is left for the default case,
                                // which makes it a literal constant.
                                for (int j = 0; j < 7; j++)
                                {
                                    if (format.ElementAtOrDefault(i) == repeat)
                                    {
                                        partFormat.Append(repeat);
                                        i++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }

                                parts.Add(new TimePickerSecond(this, partFormat.ToString()));
                                ((TimePickerSecond)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            }
                            else
                            {
                                // A '.' with no fraction letter after it still becomes part of the
                                // format, giving "s." or "ss.".
                                parts.Add(new TimePickerSecond(this, partFormat.ToString()));
                                ((TimePickerSecond)parts.Last()).ValueChanged += delegate { UpdateValueFromControlsWithLock(); };
                            }

                            // Same step back as above, because i already sits past the last
                            // consumed character.
                            i--;
                        }
                        break;

                    case ':':
                        {
                            // A ':' stands for the culture's time separator rather than a literal
                            // colon.
                            parts.Add(new TimePickerConstant<DateTime>(CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator));
                            i += 0;
                        }
                        break;

                    case '/':
                        {
                            // A '/' stands for the culture's date separator.
                            parts.Add(new TimePickerConstant<DateTime>(CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator));
                            i += 0;
                        }
                        break;

                    case '%':
                        i++;
                        if (format.Length > i)
                        {
                            // The next character is expanded as a standard format and then parsed
                            // recursively. "%h" expands to "h", and the one-letter recursive call
                            // keeps it "h", giving an hour part. "%d" expands to the short date
                            // pattern instead.
                            parts.AddRange(ParseFormat(GetCustomFormat(format[i].ToString())));
                            i += 0;
                        }
                        break;

                    // A backslash makes the next character a literal. A trailing backslash at the
                    // end of the format adds nothing.
                    case '\\':
                        i++;
                        if (format.Length > i)
                        {
                            parts.Add(new TimePickerConstant<DateTime>(format[i].ToString()));
                            i += 0;
                        }
                        break;

                    case '\'':
                        {
                            i++;
                            // The quoted text runs to the next quote, or to the end of the format
                            // if the quote is never closed.
                            int endIndex = format.IndexOf('\'', i);
                            if (endIndex < 0)
                                endIndex = format.Length;

                            // An empty pair of quotes adds no part.
                            if (endIndex > i)
                            {
                                parts.Add(new TimePickerConstant<DateTime>(format.Substring(i, endIndex - i)));
                            }

                            // i lands on the closing quote, which the loop's increment then skips.
                            // Example "'T'HH": i moves to 1, endIndex is 2, "T" is added, and
                            // parsing resumes at 3.
                            i = endIndex;
                        }
                        break;

                    default:
                        // Any other character, including letters such as 'K', 'z' or an 'f' not
                        // following seconds, is shown as a fixed literal part.
                        parts.Add(new TimePickerConstant<DateTime>(format[i].ToString()));
                        i += 0;
                        break;
                }
            }

            return parts;
        }

        /// <summary>
        /// Maps a standard format letter to a pattern of the current culture. Only the first
        /// character is read, so the argument must be non-empty. Letters it does not know come back
        /// unchanged, and ParseFormat then reads them as one-letter custom formats.
        /// </summary>
        private string GetCustomFormat(string format)
        {
            DateTimeFormatInfo dateTimeFormatInfo = CultureInfo.CurrentCulture.DateTimeFormat;

            switch (format[0])
            {
                case 'd': return dateTimeFormatInfo.ShortDatePattern;
                case 'D': return dateTimeFormatInfo.LongDatePattern;
                case 'f': return dateTimeFormatInfo.LongDatePattern + " " + dateTimeFormatInfo.ShortTimePattern;
                case 'F': return dateTimeFormatInfo.FullDateTimePattern;
                case 'g': return dateTimeFormatInfo.ShortDatePattern + " " + dateTimeFormatInfo.ShortTimePattern;
                case 'G': return dateTimeFormatInfo.ShortDatePattern + " " + dateTimeFormatInfo.LongTimePattern;
                case 'M':
                case 'm': return dateTimeFormatInfo.MonthDayPattern;
                // The round-trip and RFC patterns are fixed strings rather than culture patterns.
                // Their 'K' and quoted 'GMT' end up as literal parts in ParseFormat.
                case 'o': return "yyyy'-'MM'-'dd'T'HH':'mm':'ss.fffffffK";
                case 'R':
                case 'r': return "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'";
                case 's': return dateTimeFormatInfo.SortableDateTimePattern;
                case 't': return dateTimeFormatInfo.ShortTimePattern;
                case 'T': return dateTimeFormatInfo.LongTimePattern;
                case 'u': return dateTimeFormatInfo.UniversalSortableDateTimePattern;
                case 'Y':
                case 'y': return dateTimeFormatInfo.YearMonthPattern;
                default: return format;
            }
        }

        /// <summary>
        /// Updates the <see cref="Option{T}.DatePicker"/> value when the <see cref="Value"/> changes.
        /// </summary>
        protected override void UpdateDatePickerValue()
        {
            // Nothing is synchronised when no drop-down calendar is attached.
            if (DatePicker == null)
                return;

            DateTime? value = Value;

            if (value == null)
            {
                DatePicker.SelectedDate = null;
                return;
            }

            // A value outside the bounds clears the calendar selection rather than showing a date
            // the picker would not accept.
            if (value > Maximum || value < Minimum)
            {
                DatePicker.SelectedDate = null;
                return;
            }

            DatePicker.SelectedDate = value;
            // DisplayDate also moves the calendar's visible month to the selected date.
            DatePicker.DisplayDate = value.Value;
        }

        /// <summary>
        /// Updates the <see cref="Value"/> when the <see cref="Option{T}.DatePicker"/> value changes.
        /// </summary>
        /// <param name="sender">This parameter is not used.</param>
        /// <param name="e">This parameter is not used.</param>
        protected override void DatePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            // Closing the calendar without a selection leaves Value untouched.
            DateTime? value = DatePicker.SelectedDate;
            if (value == null)
                return;

            // Keeps the current time of day when only the date is picked. With Value at 14:30,
            // choosing another day gives that day at 14:30. When Value is null, the picked date's
            // own time of day is used.
            var time = Value ?? value.Value;
            Value = value.Value.Add(time.TimeOfDay);
        }

        /// <summary>
        /// Increments the current <see cref="DateTime"/> value to the next higher or lower valid value.
        /// </summary>
        /// <param name="increment">The amount to increment.</param>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.DateTime.Add", Justification = "This value is returned.")]
        protected override void ApplyIncrement(TimeSpan increment)
        {
            // A null Value is stepped from Minimum.
            DateTime timeOfDay = Value ?? Minimum;

            // The leap-aware path is taken only for steps longer than one second and only when the
            // table has entries. One-second steps add directly to the TAI value, so they can stop
            // on a leap second.
            if (Math.Abs(increment.Ticks) > TimeSpan.TicksPerSecond && !LeapSeconds.IsNullOrEmpty())
            {
                // Handle leap seconds

                // isLeapSecond, if current value is a leap second
                // previousUtcValue, the TAI displayed value, converted to UTC time
                // utcValue, the increment/decrement of previousUtcValue
                // newValue, utcValue converted back to TAI time

                bool isLeapSecond = IsLeapSecond(timeOfDay);
                // Example with one entry L, starting on the leap second TAI L+11s: it converts to
                // UTC L; adding one minute gives L+60s; converting back gives L+71s, one earlier
                // entry plus ten.
                var previousUtcValue = TaiToUtcTime(timeOfDay);
                var utcValue = previousUtcValue.AddUnchecked(increment);
                timeOfDay = UtcToTaiTime(utcValue);
                
                // Starting from a leap second, the result moves one second further only if that
                // next second is also a leap second. In the example above, L+72s is not, so L+71s
                // stands.
                if (isLeapSecond)
                {
                    var newValue = timeOfDay.AddSecondsUnchecked(1);
                    if (IsLeapSecond(newValue))
                        timeOfDay = newValue;
                }
            }
            else
            {
                // Handle normal times
                timeOfDay = timeOfDay.AddUnchecked(increment);
            }

            // Every result, leap-aware or not, passes through BoundTo with Minimum and Maximum
            // before it is assigned.
            timeOfDay = timeOfDay.BoundTo(Minimum, Maximum);
            Value = timeOfDay;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        protected override void Negate()
        {
            // Every call throws, since a DateTime has no sign to invert.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Handles the preview event that occurs when the <see cref="ApplicationCommands.Paste"/> command is called.
        /// </summary>
        /// <param name="sender">The sender of the command.</param>
        /// <param name="e">The <see cref="CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        protected override void PreviewPaste(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is marked handled first, so it does not route further, whatever the
            // outcome.
            e.Handled = true;

            // Paste is disabled when the clipboard has no text or the control cannot be edited.
            if (!Clipboard.ContainsText() || !IsEnabled || IsReadOnly)
            {
                e.CanExecute = false;
                return;
            }

            string clipboardText = Clipboard.GetText();
            DateTime parsedValue;
            // Tries the control's own Format first; TryParseExact also accepts a one-letter
            // standard format such as the default "g". With AssumeUniversal and AdjustToUniversal,
            // text without an offset is read as UTC, and text with an offset is converted to UTC.
            if (DateTime.TryParseExact(clipboardText, Format, CultureInfo.CurrentCulture, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out parsedValue))
            {
                e.CanExecute = true;
                return;
            }

            // This looser parse is the fallback, so any date text the culture recognises still
            // enables paste.
            if (DateTime.TryParse(clipboardText, CultureInfo.CurrentCulture, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out parsedValue))
            {
                e.CanExecute = true;
                return;
            }

            e.CanExecute = false;
        }

        /// <summary>
        /// Handles the event that occurs when the <see cref="ApplicationCommands.Paste"/> command is called.
        /// </summary>
        /// <param name="sender">The sender of the command.</param>
        /// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        protected override void HandlePaste(object sender, ExecutedRoutedEventArgs e)
        {
            // Uses the same two parses in the same order as PreviewPaste, so any paste enabled
            // there assigns a value here.
            e.Handled = true;

            string clipboardText = Clipboard.GetText();
            DateTime parsedValue;
            if (DateTime.TryParseExact(clipboardText, Format, CultureInfo.CurrentCulture, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out parsedValue))
            {
                // The parsed value goes straight into Value, with no UtcToTaiTime conversion.
                Value = parsedValue;
                e.Handled = true;
                return;
            }

            // If this parse also fails, the method returns with Value unchanged and the event
            // still handled.
            if (DateTime.TryParse(clipboardText, CultureInfo.CurrentCulture, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out parsedValue))
            {
                Value = parsedValue;
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Post-processes the value from <see cref="TimePickerBase{T}.GetValueFromControls"/> before assigning it to <see cref="Option.Value"/>.
        /// </summary>
        /// <param name="value">The value from <see cref="TimePickerBase{T}.GetValueFromControls"/>.</param>
        /// <returns>The adjusted value.</returns>
        protected override DateTime PostProcessGetValueFromControls(DateTime value)
        {
           // The first seconds part resets its limit from the composed UTC value before that value
           // is converted, and only the first seconds part is consulted.
           EditPartsPanel.Children.OfType<TimePickerSecond>().FirstOrDefault()?.UpdateMaxForLeapSeconds(value);
            // The parts hold UTC, while Value holds TAI once the table has entries.
            value = UtcToTaiTime(value);

            var seconds = EditPartsPanel.Children.OfType<TimePickerSecond>().FirstOrDefault();
            // A seconds field showing 60 or more adds one more second after conversion. With no
            // seconds part the comparison is false and nothing is added.
            if (seconds?.Value >= 60)
                value = value.AddSecondsUnchecked(1);

            return value;
        }

        /// <summary>
        /// Pre-processes the <see cref="Option.Value"/> before passing it to <see cref="TimePickerBase{T}.UpdateControlsFromValue()"/>.
        /// </summary>
        /// <param name="value">The value of <see cref="Option.Value"/>.</param>
        /// <returns>The adjusted value.</returns>
        protected override DateTime? PreProcessUpdateControlsFromValue(DateTime? value)
        {
            // Converts back from TAI to UTC so the parts show UTC. This is the inverse of
            // PostProcessGetValueFromControls.
            if (value != null)
                value = TaiToUtcTime(value.Value);

            // For a null value, GetValueOrDefault hands DateTime.MinValue to the seconds part.
            EditPartsPanel.Children.OfType<TimePickerSecond>().FirstOrDefault()?.UpdateMaxForLeapSeconds(value.GetValueOrDefault());

            return value;
        }
    }
}
