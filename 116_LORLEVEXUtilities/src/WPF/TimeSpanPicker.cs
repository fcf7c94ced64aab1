/*
 * Specialises the generic picker for TimeSpan. It turns a .NET TimeSpan format string into a row
 * of edit parts, steps and negates the value, and handles paste. ParseFormat always starts the row
 * with a TimeSpanIsNegative part, and PostProcessGetValueFromControls reads that part to apply the
 * sign, which the day part, showing an absolute count, cannot carry. Every spinner part's
 * ValueChanged is wired to UpdateValueFromControlsWithLock, so an edit in any field rebuilds
 * Value. Steps from the parts come back through ApplyIncrement.
 */
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;

namespace LORLEVEX.Utilities.WPF
{
    using System;
    using System.Globalization;
    using System.Text;

    public class TimeSpanPicker : TimePicker<TimeSpan>
    {
        /// <summary>
        /// The base defaults are default(TimeSpan) for both limits, which would clamp every edited
        /// value to zero. They are replaced here with the full TimeSpan range, and the constant
        /// format "c" becomes the default.
        /// </summary>
        static TimeSpanPicker()
        {
            FormatProperty.OverrideMetadata(typeof(TimeSpanPicker),
                new FrameworkPropertyMetadata("c"));

            MinimumProperty.OverrideMetadata(typeof(TimeSpanPicker),
                 new FrameworkPropertyMetadata(TimeSpan.MinValue));

            MaximumProperty.OverrideMetadata(typeof(TimeSpanPicker),
                new FrameworkPropertyMetadata(TimeSpan.MaxValue));
        }

        /// <summary>
        /// Scans the format left to right, one token per pass. "c" expands to
        /// d'.'hh':'mm':'ss'.'fffffff and yields the sign part, day "d", literal ".", hour "hh",
        /// separator, minute "mm", separator and second "ss.FFFFFFF". A null format fails the
        /// guard, and an empty one yields only the sign part.
        /// </summary>
        internal override List<ITimePickerFormatPart> ParseFormat(string format)
        {
            Guard.ArgumentNotNull(format, "format");

            var parts = new System.Collections.Generic.List<ITimePickerFormatPart>();

            // Support for negative timespans
            parts.Add(new TimeSpanIsNegative(this));

            // A single letter is treated as a standard format name. GetCustomFormat expands c, g
            // and G and returns any other letter unchanged, so that letter is then parsed as a
            // custom token.
            if (format.Length == 1)
            {
                format = GetCustomFormat(format);
            }

            int i = 0;
            while (i < format.Length)
            {
                char c = format[i];
                // A run of up to eight 'd' becomes one day part as wide as the run.
                // ElementAtOrDefault returns the null character past the end, which ends the run.
                // A run of ten gives an eight-letter part followed by a two-letter part.
                if (c == 'd')
                {
                    if (format.ElementAtOrDefault(i + 1) != 'd')
                    {
                        parts.Add(new TimeSpanDay(this, "d"));
                        (((TimeSpanDay)parts.Last())).ValueChanged += (o, e) =>
                            {
                                this.UpdateValueFromControlsWithLock();
                            };
                        i += 1;
                    }
                    else if (format.ElementAtOrDefault(i + 2) != 'd')
                    {
                        parts.Add(new TimeSpanDay(this, "dd"));
                        (((TimeSpanDay)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };

                        i += 2;
                    }
                    else if (format.ElementAtOrDefault(i + 3) != 'd')
                    {
                        parts.Add(new TimeSpanDay(this, "ddd"));
                        (((TimeSpanDay)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };
                        i += 3;
                    }
                    else if (format.ElementAtOrDefault(i + 4) != 'd')
                    {
                        parts.Add(new TimeSpanDay(this, "dddd"));
                        (((TimeSpanDay)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };

                        i += 4;
                    }
                    else if (format.ElementAtOrDefault(i + 5) != 'd')
                    {
                        parts.Add(new TimeSpanDay(this, "ddddd"));
                        (((TimeSpanDay)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };
                        i += 5;
                    }
                    else if (format.ElementAtOrDefault(i + 6) != 'd')
                    {
                        parts.Add(new TimeSpanDay(this, "dddddd"));
                        (((TimeSpanDay)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };
                        i += 6;
                    }
                    else if (format.ElementAtOrDefault(i + 7) != 'd')
                    {
                        parts.Add(new TimeSpanDay(this, "ddddddd"));
                        (((TimeSpanDay)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };
                        i += 7;
                    }
                    else
                    {
                        parts.Add(new TimeSpanDay(this, "dddddddd"));
                        (((TimeSpanDay)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };
                        i += 8;
                    }
                }
                else if (c == 'h')
                {
                    // h and hh select the hour part; a third h starts another hour part.
                    if (format.ElementAtOrDefault(i + 1) != 'h')
                    {
                        parts.Add(new TimeSpanHour(this, "h"));
                        (((TimeSpanHour)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };
                        i += 1;
                    }
                    else
                    {
                        parts.Add(new TimeSpanHour(this, "hh"));
                        (((TimeSpanHour)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };
                        i += 2;
                    }
                }
                else if (c == 'm')
                {
                    if (format.ElementAtOrDefault(i + 1) != 'm')
                    {
                        parts.Add(new TimePickerMinute(this, "m"));
                        (((TimePickerMinute)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };
                        i += 1;
                    }
                    else
                    {
                        parts.Add(new TimePickerMinute(this, "mm"));
                        (((TimePickerMinute)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };
                        i += 2;
                    }
                }
                else if (c == 's')
                {
                    // Seconds are s or ss, then an optional point written as ., \. or '.', then a
                    // run of up to seven f or F letters for the fraction.
                    var f = new System.Text.StringBuilder();
                    f.Append(c);
                    i += 1;
                    if (format.ElementAtOrDefault(i) == 's')
                    {
                        f.Append('s');
                        i += 1;
                    }

                    if (format.ElementAtOrDefault(i) == '.')
                    {
                        f.Append('.');
                        i += 1;
                    }
                    else if (format.Substring(i).StartsWith(@"\.", StringComparison.Ordinal))
                    {
                        f.Append('.');
                        i += 2;
                    }
                    else if (format.Substring(i).StartsWith(@"'.'", StringComparison.Ordinal))
                    {
                        f.Append('.');
                        i += 3;
                    }
                    else
                    {
                        // With no point after the seconds, the part is added and continue skips
                        // the fraction code, since i has already moved past the seconds letters.
                        parts.Add(new TimePickerSecond(this, f.ToString()));
                        (((TimePickerSecond)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };

                        continue;
                    }

                    char cc = format.ElementAtOrDefault(i);
                    if (cc == 'f' || cc == 'F')
                    {
                        for (int k = 0; k < 7; k++)
                        {
                            char cf = format.ElementAtOrDefault(i);
                            if (cf != cc)
                            {
                                break;
                            }

                            f.Append(cc);
                            i += 1;
                        }

                        // The spec passed to TimePickerSecond swaps the case of the fraction
                        // letters: ss'.'fffffff becomes ss.FFFFFFF, and ss.FF becomes ss.ff.
                        if (cc == 'f')
                        {
                            f.Replace('f', 'F');
                        }
                        else
                        {
                            f.Replace('F', 'f');
                        }

                        parts.Add(new TimePickerSecond(this, f.ToString()));
                        (((TimePickerSecond)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };
                    }
                    else
                    {
                        // A point with no fraction letters after it stays in the spec, as in
                        // "ss.".
                        parts.Add(new TimePickerSecond(this, f.ToString()));
                        (((TimePickerSecond)parts.Last())).ValueChanged += (o, e) =>
                        {
                            this.UpdateValueFromControlsWithLock();
                        };
                    }
                }
                else if (c == ':')
                {
                    // A bare colon shows the current culture's time separator, not a literal
                    // colon.
                    parts.Add(new TimePickerConstant<TimeSpan>(CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator));
                    i += 1;
                }
                else if (c == '%')
                {
                    // % followed by one character parses that character alone as a format through
                    // a recursive call, so %c expands to the full constant format. The nested call
                    // adds its own leading sign part as well. A trailing % is dropped.
                    i++;
                    if (format.Length > i)
                    {
                        parts.AddRange(ParseFormat(GetCustomFormat(format[i].ToString(CultureInfo.InvariantCulture))));
                        i += 1;
                    }
                }
                else if (c == '\\')
                {
                    // A backslash makes the next character a literal. An escaped colon still
                    // becomes the culture's time separator, and a trailing backslash is dropped.
                    i++;
                    if (format.Length > i)
                    {
                        string s = format[i].ToString(CultureInfo.InvariantCulture);
                        if (s == ":")
                        {
                            s = CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
                        }

                        parts.Add(new TimePickerConstant<TimeSpan>(s));
                        i += 1;
                    }
                }
                else if (c == '\'')
                {
                    // Quoted text runs to the next quote, or to the end when unclosed. '' adds
                    // nothing, and quoted text of exactly ":" becomes the time separator. i then
                    // moves past the closing quote.
                    i++;
                    int j = format.IndexOf('\'', i);
                    if (j < 0)
                    {
                        j = format.Length;
                    }

                    string s = format.Substring(i, j - i);
                    if (s == ":")
                    {
                        s = CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
                    }

                    if (j > i)
                    {
                        parts.Add(new TimePickerConstant<TimeSpan>(s));
                    }

                    i = j + 1;
                }
                else
                {
                    parts.Add(new TimePickerConstant<TimeSpan>(format[i].ToString(CultureInfo.InvariantCulture)));
                    i += 1;
                }
            }

            return parts;
        }

        private string GetCustomFormat(string format)
        {
            switch (format[0])
            {
                case 'c':
                    return @"d'.'hh':'mm':'ss'.'fffffff";

                case 'g':
                    return @"d':'h':'mm':'ss'.'FFFFFFF";

                case 'G':
                    return @"d':'hh':'mm':'ss'.'fffffff";

                default:
                    return format;
            }
        }

        /// <summary>
        /// A null Value becomes zero whatever the increment. When a step crosses zero, the old
        /// value's remainder modulo the step is moved away from zero twice more. So 5 hours stepped
        /// by -1 day gives -19 hours, with a 5-hour remainder, ending at -29 hours; -5 hours plus 1
        /// day ends at 29 hours.
        /// </summary>
        protected override void ApplyIncrement(TimeSpan increment)
        {
            TimeSpan? timeSpan = Value;
            TimeSpan value;
            if (timeSpan.IsNull())
            {
                value = TimeSpan.Zero;
            }
            else
            {
                value = Math2.AddUnchecked(timeSpan.Value, increment);
                if (value < TimeSpan.Zero
                    && timeSpan > TimeSpan.Zero)
                {
                    long lp = timeSpan.Value.Ticks % increment.Ticks;
                    value = Math2.AddUnchecked(value, TimeSpan.FromTicks(lp).Negate());
                    value = Math2.AddUnchecked(value, TimeSpan.FromTicks(lp).Negate());
                }

                if (value > TimeSpan.Zero
                    && timeSpan < TimeSpan.Zero)
                {
                    long lp = Math.Abs(timeSpan.Value.Ticks) % Math.Abs(increment.Ticks);
                    value = Math2.AddUnchecked(value, TimeSpan.FromTicks(lp));
                    value = Math2.AddUnchecked(value, TimeSpan.FromTicks(lp));
                }
            }

            // Math2.BoundTo with Minimum and Maximum runs last, so it also covers the
            // zero-crossing adjustments.
            value = Math2.BoundTo(value, Minimum, Maximum);
            Value = value;
        }

        /// <summary>
        /// Negating null or zero would leave Value unchanged, so the sign part is toggled instead,
        /// and the sign applies on the next rebuild from the parts. The as cast yields null when
        /// EditPartsPanel is missing or its first child is not the sign part, and then nothing
        /// happens.
        /// </summary>
        protected override void Negate()
        {
            TimeSpan? timeSpan = Value;
            if (timeSpan.IsNull() || timeSpan == TimeSpan.Zero)
            {
                // Determine if the dropdown is already showing the default negative value for timespans
                TimeSpanIsNegative tsIsNegative = EditPartsPanel?.Children.Cast<Object>().FirstOrDefault() as TimeSpanIsNegative;

                if (tsIsNegative.IsNotNull())
                {
                    // Toggle the dropdown's sign
                    tsIsNegative.IsNegative = !tsIsNegative.IsNegative;
                }

                return;
            }

            // Other values are negated, then passed through Math2.BoundTo with the limits.
            TimeSpan value = -timeSpan.Value;
            value = Math2.BoundTo(value, Minimum, Maximum);
            Value = value;
        }

        /// <summary>
        /// Marks the event handled in every case so it goes no further. Paste is enabled only for
        /// an enabled, writable picker whose clipboard text parses, first exactly with Format and
        /// then with the general parse, both in the current culture, as HandlePaste tries them.
        /// </summary>
        protected override void PreviewPaste(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            if (!Clipboard.ContainsText() || !IsEnabled || IsReadOnly)
            {
                e.CanExecute = false;
                return;
            }

            string text = Clipboard.GetText();
            TimeSpan value;
            if (TimeSpan.TryParseExact(text, Format, CultureInfo.CurrentCulture, TimeSpanStyles.None, out value))
            {
                e.CanExecute = true;
                return;
            }

            if (TimeSpan.TryParse(text, CultureInfo.CurrentCulture, out value))
            {
                e.CanExecute = true;
                return;
            }

            e.CanExecute = false;
        }

        /// <summary>
        /// Text that neither parse accepts leaves Value unchanged; the event counts as handled
        /// either way.
        /// </summary>
        protected override void HandlePaste(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            string text = Clipboard.GetText();
            TimeSpan value;
            if (TimeSpan.TryParseExact(text, Format, CultureInfo.CurrentCulture, TimeSpanStyles.None, out value))
            {
                Value = value;
                e.Handled = true;
                return;
            }

            // This runs only when the exact-format parse fails, so an exact-format match keeps
            // its own result.
            if (TimeSpan.TryParse(text, CultureInfo.CurrentCulture, out value))
            {
                Value = value;
            }
        }

        /// <summary>
        /// Applies the sign part's state to the value built from the other parts; 2.05:00:00 with
        /// the sign set becomes -2.05:00:00. With no sign part the value is returned as built.
        /// </summary>
        protected override TimeSpan PostProcessGetValueFromControls(TimeSpan value)
        {
            bool nvstatus = EditPartsPanel.Children.OfType<TimeSpanIsNegative>().FirstOrDefault()?.IsNegative ?? false;
            if (nvstatus)
            {
                value = MathGeneric.Negate(value);
            }

            return value;
        }
    }
}
