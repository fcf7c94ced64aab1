/*
 * Implements a floating-point spinner over HexDecUpDown whose decimal text shows at least
 * MinPastDecimalPoint and at most MaxPastDecimalPoint digits after the point. In hex mode it shows
 * the value converted through Math2.ToUInt64PreserveBits and padded to 16 hex digits. The two
 * precision properties coerce against each other and are capped at 17, and changing either one
 * clears MeasuredMinWidth and redraws the text through UpdateTextBoxForValue. Coerce_Value and the
 * step methods round to MaxPastDecimalPoint digits through Math2.Round. GetValidChars decides
 * which keys are accepted and offers the exponent letter unless InhibitScientificNotation is set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    [Obsolete, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class DoubleUpDown : HexDecUpDown<double>
    {

        public ushort MinPastDecimalPoint
        {
            [DebuggerStepThrough]
            get => (ushort)GetValue(MinPastDecimalPointProperty);
            [DebuggerStepThrough]
            set => SetValue(MinPastDecimalPointProperty, value);
        }

        /// <summary>
        /// Defaults to 0. AffectsMeasure, together with clearing MeasuredMinWidth in the callback,
        /// lets the control re-measure when the digit count changes.
        /// </summary>
        public static readonly DependencyProperty MinPastDecimalPointProperty = DependencyProperty.Register(nameof(MinPastDecimalPoint), typeof(ushort), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata((ushort)0,
                FrameworkPropertyMetadataOptions.AffectsMeasure,
                new PropertyChangedCallback(OnMinPastDecimalPointChanged),
                new CoerceValueCallback(CoerceMinPastDecimalPoint)));

        private static void OnMinPastDecimalPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (DoubleUpDown)d;

            control.MeasuredMinWidth = null;
            control.OnMinPastDecimalPointChanged((ushort)e.OldValue, (ushort)e.NewValue);
        }

        private static object CoerceMinPastDecimalPoint(DependencyObject d, object value)
        {
            var control = (DoubleUpDown)d;
            return control.CoerceMinPastDecimalPoint(value);
        }

        protected virtual ushort CoerceMinPastDecimalPoint(object value)
        {
            // A value that is not a ushort falls back to the current MaxPastDecimalPoint.
            // Otherwise the value is capped at 17, so 20 becomes 17.
            return !(value is ushort) ? MaxPastDecimalPoint : Math.Min((ushort)value, (ushort)17);
        }

        protected virtual void OnMinPastDecimalPointChanged(ushort oldValue, ushort newValue)
        {
            // Raising the minimum above the maximum pushes the maximum up with it, keeping Min <=
            // Max. For example, Min 5 with Max 3 sets Max to 5.
            if (newValue.CompareTo(MaxPastDecimalPoint) > 0)
                MaxPastDecimalPoint = newValue;

            UpdateTextBoxForValue(Value);
        }

        public ushort MaxPastDecimalPoint
        {
            [DebuggerStepThrough]
            get => (ushort)GetValue(MaxPastDecimalPointProperty);
            [DebuggerStepThrough]
            set => SetValue(MaxPastDecimalPointProperty, value);
        }

        /// <summary>
        /// Defaults to 15 digits after the point.
        /// </summary>
        public static readonly DependencyProperty MaxPastDecimalPointProperty = DependencyProperty.Register(nameof(MaxPastDecimalPoint), typeof(ushort), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata((ushort)15,
                FrameworkPropertyMetadataOptions.AffectsMeasure,
                new PropertyChangedCallback(OnMaxPastDecimalPointChanged),
                new CoerceValueCallback(CoerceMaxPastDecimalPoint)));

        private static void OnMaxPastDecimalPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (DoubleUpDown)d;

            control.MeasuredMinWidth = null;
            control.OnMaxPastDecimalPointChanged((ushort)e.OldValue, (ushort)e.NewValue);
        }

        private static object CoerceMaxPastDecimalPoint(DependencyObject d, object value)
        {
            var control = (DoubleUpDown)d;
            return control.CoerceMaxPastDecimalPoint(value);
        }

        protected virtual ushort CoerceMaxPastDecimalPoint(object value)
        {
            // Clamps the value into the range from MinPastDecimalPoint to 17. With Min 4, a
            // request of 2 becomes 4 and a request of 30 becomes 17; a value that is not a ushort
            // takes Min.
            if (!(value is ushort)) return MinPastDecimalPoint;
            var retVal = (ushort)value;

            if (retVal.CompareTo(MinPastDecimalPoint) < 0)
                retVal = MinPastDecimalPoint;

            if (retVal > 17) retVal = 17;
            return retVal;
        }

        protected virtual void OnMaxPastDecimalPointChanged(ushort oldValue, ushort newValue)
        {
            UpdateTextBoxForValue(Value);
        }

        public bool InhibitScientificNotation
        {
            [DebuggerStepThrough]
            get => (bool)GetValue(InhibitScientificNotationProperty);
            [DebuggerStepThrough]
            set => SetValue(InhibitScientificNotationProperty, value);
        }

        public static readonly DependencyProperty InhibitScientificNotationProperty = DependencyProperty.Register(nameof(InhibitScientificNotation), typeof(bool), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnInhibitScientificNotationChanged)));

        private static void OnInhibitScientificNotationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (DoubleUpDown)d;
            control.OnInhibitScientificNotationChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnInhibitScientificNotationChanged(bool oldValue, bool newValue)
        {

        }

        protected override double Coerce_Value(object value, bool keypress, bool validate = true)
        {
            double? retVal = base.Coerce_Value(value, keypress, validate);
            if (retVal != null)
                retVal = Math2.Round(retVal.Value, ushort.MaxValue, MaxPastDecimalPoint);
            else
                return default(double);

            return retVal.Value;
        }

        protected override string GetValueText(double? value)
        {
            // Null gives an empty string here, whereas DecimalUpDown returns null.
            if (!value.HasValue) return string.Empty;
            var _value = value.Value;

            if (IsHexadecimal)
                return Math2.ToHexString(Math2.ToUInt64PreserveBits(_value)).PadLeft(16, '0');

            value = Math2.Round(_value, ushort.MaxValue, MaxPastDecimalPoint);
            // Builds a custom format such as "0.00###" for Min 2 and Max 5, where zeros force
            // digits and hashes show them only when they are nonzero. Coercion keeps Max at or
            // above Min, so the hash count is never negative.
            var format = "0." + new string('0', MinPastDecimalPoint) + new string('#', MaxPastDecimalPoint - MinPastDecimalPoint);

            // Formats with the current culture, which matches the culture double.TryParse uses in
            // TryParseText and the separator offered by GetValidChars.
            return _value.ToString(format, CultureInfo.CurrentCulture);
        }

        protected override bool TryParseText(string text, out double? value)
        {
            value = default(double);
            double _value = default(double);
            if (IsHexadecimal)
            {
                UInt64 uvalue;
                if (!Math2.TryParseHex(text, out uvalue)) return false;
                _value = Math2.ToDoublePreserveBits(uvalue);
            }
            else
            {
                // A trailing E left while an exponent is being typed, as in "1.5E", gets a 0
                // appended so the text parses as 1.5 instead of failing.
                if (text.EndsWith("E", StringComparison.OrdinalIgnoreCase)) text += "0";
                if (!double.TryParse(text, out _value)) return false;
            }

            value = _value;
            return true;
        }

        protected override double IncrementValue(double? value)
        {
            if (value != null)
                return Math2.Round(value.Value + Increment, ushort.MaxValue, MaxPastDecimalPoint);
            return Minimum;
        }

        /// <summary>
        /// Negates the value and rounds it; a null value gives 0, not the Minimum that the step
        /// methods use.
        /// </summary>
        protected override double InvertValue(double? value)
        {
            if (value != null)
            {
                var uvalue = -value;
                return Math2.Round(uvalue.Value, ushort.MaxValue, MaxPastDecimalPoint);
            }
            else return default(double);
        }

        protected override double DecrementValue(double? value)
        {
            if (value != null)
            {
                // A decrement whose rounded result is not above -32768 leaves the value unchanged.
                // For example, from -32767.5 with Increment 1, the result -32768.5 is refused.
                if ((Math2.Round(value.Value - Increment, ushort.MaxValue, MaxPastDecimalPoint)) > -32768d)
                    return Math2.Round(value.Value - Increment, ushort.MaxValue, MaxPastDecimalPoint);
                else
                    return value.Value;
            }
            return Minimum;
        }

        protected override char[] GetValidChars(bool isHexadecimal)
        {
            if (isHexadecimal) return "0123456789ABCDEF".ToCharArray();
            // The decimal separator comes from the current culture, and 'E' is offered only when
            // scientific notation is allowed.
            if (InhibitScientificNotation) return ("0123456789" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).ToCharArray();
            return ("0123456789E" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).ToCharArray();
        }

        protected override void OnLimitCharacterLengthChanged(bool oldValue, bool newValue)
        {
            // Forces LimitCharacterLength back to false whenever it changes, so the option stays
            // off for this control.
            LimitCharacterLength = false;
        }
    }
}
