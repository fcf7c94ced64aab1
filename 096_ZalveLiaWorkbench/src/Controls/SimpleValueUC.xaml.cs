/*
 * Code-behind for an editor of a SimpleValue data context. Numeric up/down buttons step the parsed
 * text by one and push it to the binding at once. Date and time editors change the DateValue or
 * TimeValue of InitialValue through a calendar popup, buttons, arrow keys and Ctrl+D. SetDate and
 * SetTime then reassign TextInitialValue so that change notification fires. Arrow keys and time
 * buttons share one Stopwatch through GetRepeatRatio, so quick repetition makes the step grow.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Controls.Monitoring;
using ZalveLia.Workbench.Wpf;

namespace ZalveLia.Workbench.Controls
{
    public partial class SimpleValueUC
    {
        public SimpleValueUC()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Reading the target back after a source update makes the TextBox show the value as the
        /// source stored it.
        /// </summary>
        private void TextBox_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            TextBox s = e.Source as TextBox;
            if (s != null)
            {
                BindingExpression be = s.GetBindingExpression(TextBox.TextProperty);
                if (be != null)
                {
                    be.UpdateTarget();
                }
            }
        }

        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            // The TextBox is looked up by name in the sender's name scope, so each templated
            // instance finds its own box.
            var textBox = (TextBox)((FrameworkElement)sender).FindName("numericTextBox");
            UpDownValue(textBox, 1);
        }

        private void DownButton_Click(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox)((FrameworkElement)sender).FindName("numericTextBox");
            UpDownValue(textBox, -1);
        }

        private static void UpDownValue(TextBox textBox, decimal increment)
        {
            var text = textBox.Text;
            decimal number;
            // Parsed with invariant culture and any number style, so "2.5" steps up to "3.5".
            // Unparseable text such as "abc" becomes "0" rather than being incremented.
            if (decimal.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                number += increment;
            }
            else
            {
                number = 0;
            }
            textBox.Text = number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            BindingExpression be = textBox.GetBindingExpression(TextBox.TextProperty);
            if (be != null)
            {
                // Pushes the new text to the source immediately, whatever update trigger the
                // binding uses.
                be.UpdateSource();
            }
        }

        private void ButtonDate_OnClick(object sender, RoutedEventArgs e)
        {
            var popup = (Popup) ((FrameworkElement) sender).FindName("calendar_Popup");
            if (popup != null)
            {
                if (popup.IsOpen == false)
                {
                    popup.IsOpen = true;
                }
            }
        }

        private void Calendar_OnSelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            var calendar = (System.Windows.Controls.Calendar)sender;
            if (calendar.SelectedDate != null)
            {
                // The calendar's selected date is a midnight value, so a zero offset sets the date
                // with a midnight time.
                this.SetDate(calendar.SelectedDate.Value, TimeSpan.Zero);
            }
            var popup = (Popup)((FrameworkElement)sender).FindName("calendar_Popup");
            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }

        private void SetDate(DateTime? date, TimeSpan offset)
        {
            try
            {
                var simpleValue = (SimpleValue)this.DataContext;
                // A null date means "step from the current value": today when the text is blank,
                // otherwise the element's stored DateValue.
                if (date.HasValue == false)
                {
                    if (string.IsNullOrWhiteSpace (simpleValue.TextInitialValue))
                    {
                        date = DateTime.Today;
                    }
                    else
                    {
                        date = ((IAcfElementaryValue) simpleValue.InitialValue).DateValue;
                    }
                }
                date = date.Value.Add(offset);
                ((IAcfElementaryValue)simpleValue.InitialValue).DateValue = date.Value;
                // This is to fire value change event even when date part is unchanged
                var text = simpleValue.TextInitialValue;
                simpleValue.TextInitialValue = "";
                simpleValue.TextInitialValue = text;
            }
            catch (ArgumentOutOfRangeException) // when out of time scale
            {
            }
            catch (ArgumentException) // when split error
            {
            }
        }

        private void DateTextBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.D)
            {
                this.SetDate(DateTime.Today, TimeSpan.Zero);
                e.Handled = true;
            }
            // This is checked separately from Ctrl+D: Up adds GetRepeatRatio days and Down
            // subtracts them.
            if (e.Key == Key.Up)
            {
                this.SetDate(null, TimeSpan.FromDays(GetRepeatRatio()));
                e.Handled = true;
            }
            else if (e.Key == Key.Down)
            {
                this.SetDate(null, TimeSpan.FromDays(-1 * GetRepeatRatio()));
                e.Handled = true;
            }
        }
        /// <summary>
        /// The stopwatch starts on the first call; _elapsed holds its reading at the previous call.
        /// </summary>
        Stopwatch _watch;
        long _elapsed;

        /// <summary>
        /// Calls less than 300 ms apart count as one repeat run, and the step is (milliseconds
        /// since the run began)^1.2 / 1000, truncated. For example, 1000 ms into a run gives
        /// 3981/1000 = 3, and 3000 ms gives about 14880/1000 = 14. A gap over 300 ms restarts the
        /// run and returns 1.
        /// </summary>
        public int GetRepeatRatio()
        {
            if (_watch == null)
            {
                _watch = Stopwatch.StartNew();
                return 1;
            }
            var currentElasped = _watch.ElapsedMilliseconds;
            var timeDifference = currentElasped - _elapsed;
            _elapsed = currentElasped;
            if (timeDifference <= 300)
            {
                return (int)(Math.Pow(currentElasped, 1.2) / 1000);
            }
            // Restarting the watch and zeroing _elapsed make the next call measure its gap from
            // this moment.
            _elapsed = 0;
            _watch.Restart();
            return 1;
        }

        private void UpTimeButton_Click(object sender, RoutedEventArgs e)
        {
            // Time buttons step in seconds, scaled by the same shared repeat ratio as the arrow
            // keys.
            this.SetTime(null, TimeSpan.FromSeconds(this.GetRepeatRatio()));
        }

        private void DownTimeButton_Click(object sender, RoutedEventArgs e)
        {
            this.SetTime(null, TimeSpan.FromSeconds(-1 * this.GetRepeatRatio()));
        }

        private void SetTime(TimeSpan? time, TimeSpan offset)
        {
            try
            {
                var simpleValue = (SimpleValue)this.DataContext;
                // A null time steps from the current value: TimeSpan.Zero when the text is blank,
                // otherwise the element's stored TimeValue.
                if (time.HasValue == false)
                {
                    if (string.IsNullOrWhiteSpace(simpleValue.TextInitialValue))
                    {
                        time = TimeSpan.Zero;
                    }
                    else
                    {
                        time = ((IAcfElementaryValue)simpleValue.InitialValue).TimeValue;
                    }
                }
                time = time.Value.Add(offset);
                ((IAcfElementaryValue)simpleValue.InitialValue).TimeValue = time.Value;
                // Reassigning the same text through an empty string raises a change even when the
                // displayed text would be unchanged.
                var text = simpleValue.TextInitialValue;
                simpleValue.TextInitialValue = "";
                simpleValue.TextInitialValue = text;
            }
            catch (ArgumentOutOfRangeException) // when out of time scale
            {
            }
            catch (ArgumentException) // when split error
            {
            }
        }

        private void TimeTextBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.D)
            {
                // Ctrl+D sets the current time of day, with no offset.
                this.SetTime(DateTime.Now.TimeOfDay, TimeSpan.Zero);
                e.Handled = true;
            }
            if (e.Key == Key.Up)
            {
                this.SetTime(null, TimeSpan.FromSeconds(this.GetRepeatRatio()));
                e.Handled = true;
            }
            else if (e.Key == Key.Down)
            {
                this.SetTime(null, TimeSpan.FromSeconds(-1 * this.GetRepeatRatio()));
                e.Handled = true;
            }
        }
    }
}
