/*
 * Picker part that displays the current culture's negative sign when the time span is below zero
 * and nothing otherwise. It contributes nothing when the value is assembled and ignores focus and
 * stepping, and it is marked constant.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF {
    internal class TimeSpanIsNegative : TextBlock, ITimePickerFormatPart<TimeSpan> {
        private bool m_isNegative;

        public bool IsConstant => true;
        public TimeSpanPicker Owner { get; }

        public bool IsNegative {
            get {
                return m_isNegative;
            }
            set {
                m_isNegative = value;
                // Keeps Text in step with the flag, so setting IsNegative alone updates the
                // display.
                Text = value ? CultureInfo.CurrentCulture.NumberFormat.NegativeSign : string.Empty;
            }
        }

        public TimeSpanIsNegative(TimeSpanPicker owner) {
            Owner = owner;
            // Adds three device-independent units of space on the left.
            Padding = new Thickness(3, 0, 0, 0);
        }

        public void ApplyToValue(ref TimeSpan value) {}

        public void UpdateFromValue(TimeSpan? value) {
            if (value.IsNull()) {
                IsNegative = false;
                Text = string.Empty;
            } else if (value.Value < TimeSpan.Zero) {
                IsNegative = true;
                Text = CultureInfo.CurrentCulture.NumberFormat.NegativeSign;
            } else {
                IsNegative = false;
                Text = string.Empty;
            }
        }

        public void Focus(CursorPosition highlight) {}

        public void Increment() {}

        public void Decrement() {}
    }
}
