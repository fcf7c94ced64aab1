/*
 * Spins and edits a single-precision float shown either as decimal text or, when IsHexadecimal is
 * on, as the hex digits of its raw 32-bit pattern. MinPastDecimalPoint and MaxPastDecimalPoint
 * bound the fractional digits. Max is coerced into the range Min to 9, and raising Min past Max
 * pushes Max up. Each change clears MeasuredMinWidth and re-renders Value through GetValueText.
 * TryParseText is the reverse path from typed text to a value. IncrementValue and DecrementValue
 * snap the value onto multiples of Increment before stepping, while RoundTripNumber switches
 * decimal output to the "R" format.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
    public class SingleSpinner : HexDecSpinner<float>
    {
        /// <summary>
        /// Number of fixed digits after the decimal point; each one becomes a mandatory '0' in the
        /// custom format built by GetValueText. Defaults to 0.
        /// </summary>
        public static readonly DependencyProperty MinPastDecimalPointProperty =
            DependencyProperty.Register("MinPastDecimalPoint", typeof(ushort), typeof(SingleSpinner),
                                        new FrameworkPropertyMetadata((ushort)0, FrameworkPropertyMetadataOptions.AffectsMeasure,
                                                                      OnMinPastDecimalPointChanged, CoerceMinPastDecimalPoint));

        /// <summary>
        /// Upper bound on digits after the decimal point. Places beyond MinPastDecimalPoint become
        /// optional '#' digits, and stepped values are rounded to this many places. Defaults to 6
        /// and is coerced to at most 9.
        /// </summary>
        public static readonly DependencyProperty MaxPastDecimalPointProperty =
            DependencyProperty.Register("MaxPastDecimalPoint", typeof(ushort), typeof(SingleSpinner),
                                        new FrameworkPropertyMetadata((ushort)6, FrameworkPropertyMetadataOptions.AffectsMeasure,
                                                                      OnMaxPastDecimalPointChanged, CoerceMaxPastDecimalPoint));

        /// <summary>
        /// When true, decimal text uses the round-trip "R" format, which ignores LeadingZeroes and
        /// both digit limits; hexadecimal display is unaffected.
        /// </summary>
        public static readonly DependencyProperty RoundTripNumberProperty =
            DependencyProperty.Register("RoundTripNumber", typeof(bool), typeof(SingleSpinner),
                                        new FrameworkPropertyMetadata(false, OnRoundTripNumberChanged));


        public ushort MinPastDecimalPoint
        {
            get { return (ushort)GetValue(MinPastDecimalPointProperty); }
            set { SetValue(MinPastDecimalPointProperty, value); }
        }
        private static void OnMinPastDecimalPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (SingleSpinner)d;
            // The digit counts change how wide the text can get, so the cached minimum width is
            // dropped.
            source.MeasuredMinWidth = null;
            source.OnMinPastDecimalPointChanged((ushort)e.OldValue, (ushort)e.NewValue);
        }
        private static object CoerceMinPastDecimalPoint(DependencyObject d, object value)
        {
            return ((SingleSpinner)d).CoerceMinPastDecimalPoint(value);
        }
        protected virtual ushort CoerceMinPastDecimalPoint(object value)
        {
            if (!(value is ushort))
                return MaxPastDecimalPoint;

            return (ushort)value;
        }
        /// <summary>
        /// Max is only coerced when Max itself is set, so a larger Min has to be pushed into Max
        /// explicitly. For example, setting Min to 8 while Max is 6 sets Max to 8.
        /// </summary>
        protected virtual void OnMinPastDecimalPointChanged(ushort oldValue, ushort newValue)
        {
            if (newValue.CompareTo(MaxPastDecimalPoint) > 0)
                MaxPastDecimalPoint = newValue;

            UpdateTextBoxForValue(Value);
        }

        public ushort MaxPastDecimalPoint
        {
            get { return (ushort)GetValue(MaxPastDecimalPointProperty); }
            set { SetValue(MaxPastDecimalPointProperty, value); }
        }
        private static void OnMaxPastDecimalPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (SingleSpinner)d;
            source.MeasuredMinWidth = null;
            source.OnMaxPastDecimalPointChanged((ushort)e.OldValue, (ushort)e.NewValue);
        }
        private static object CoerceMaxPastDecimalPoint(DependencyObject d, object value)
        {
            return ((SingleSpinner)d).CoerceMaxPastDecimalPoint(value);
        }
        /// <summary>
        /// Clamps the request into the range MinPastDecimalPoint to 9. For example, 12 becomes 9,
        /// and 1 with Min 3 becomes 3.
        /// </summary>
        protected virtual ushort CoerceMaxPastDecimalPoint(object value)
        {
            if (!(value is ushort))
                return MinPastDecimalPoint;

            var result = (ushort)value;

            if (result.CompareTo(MinPastDecimalPoint) < 0)
                result = MinPastDecimalPoint;

            if (result > 9)
                result = 9;

            return result;
        }
        protected virtual void OnMaxPastDecimalPointChanged(ushort oldValue, ushort newValue)
        {
            UpdateTextBoxForValue(Value);
        }

        public bool RoundTripNumber
        {
            get { return (bool)GetValue(RoundTripNumberProperty); }
            set { SetValue(RoundTripNumberProperty, value); }
        }
        private static void OnRoundTripNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SingleSpinner)d).OnRoundTripNumberChanged((bool)e.OldValue, (bool)e.NewValue);
        }
        protected virtual void OnRoundTripNumberChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>
        /// When no fractional digits are allowed, a key whose character equals the first character
        /// of the current culture's decimal separator is swallowed, so no point can be typed. Every
        /// other key goes to the base handler.
        /// </summary>
        protected override void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (MinPastDecimalPoint == 0 &&
                MaxPastDecimalPoint == 0)
            {
                char? text = e.GetCharFromKey();
                char separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.FirstOrDefault();

                if (text == separator)
                {
                    e.Handled = true;
                    return;
                }
            }

            base.TextBox_PreviewKeyDown(sender, e);
        }

        protected override string GetValueText(float? value)
        {
            if (value != null)
            {
                float d = value.Value;

                // Hex text is the float's bit pattern as an unsigned 32-bit number padded to 8
                // digits; 1.0f, for instance, has bits 0x3F800000. LeadingZeroes can only widen
                // this beyond 8 digits.
                if (IsHexadecimal)
                {
                    string result = d.ToUInt32PreserveBits().ToHexString().PadLeft(8, '0');

                    if (LeadingZeroes > 0)
                        result = result.PadLeft(LeadingZeroes, '0');

                    return result;
                }

                if (RoundTripNumber)
                    return d.ToString("R", CultureInfo.CurrentCulture);

                value = d.Round(65535, MaxPastDecimalPoint);

                string format;

                // Builds a .NET custom format: LeadingZeroes zeros before the point (one when
                // LeadingZeroes is 0), then Min mandatory zeros and Max minus Min optional '#'
                // digits after it. With LeadingZeroes 3, Min 1 and Max 3 the format is "000.0##",
                // so 2.5f shows as "002.5" and 1.23456f as "001.235".
                if (LeadingZeroes > 0)
                    format = new string('0', LeadingZeroes);
                else
                    format = "0";

                format += "." + (new string('0', MinPastDecimalPoint)) +
                          (new string('#', Math.Max(0, MaxPastDecimalPoint - MinPastDecimalPoint)));

                return d.ToString(format, CultureInfo.CurrentCulture);
            }

            return string.Empty;
        }

        /// <summary>
        /// On any failure the out value is left at 0, not null.
        /// </summary>
        protected override bool TryParseText(string text, out float? value)
        {
            value = 0.0f;
            float result = 0.0f;

            if (IsHexadecimal)
            {
                uint resultI;

                if (!Math2.TryParseHex(text, out resultI))
                    return false;

                result = resultI.ToSinglePreserveBits();
            }
            else
            {
                // A trailing E is completed to E0, so a partly typed exponent such as "1.5E"
                // parses as 1.5. A lone "E" becomes "E0" and still fails.
                if (text.EndsWith("E", StringComparison.OrdinalIgnoreCase))
                    text += "0";

                if (text.IsNullOrEmpty())
                    return false;

                // Parses with the current culture and float's default number styles.
                if (!float.TryParse(text, out result))
                    return false;
            }

            value = result;
            return true;
        }

        /// <summary>
        /// Moves up to the next multiple of Increment. _badNums is how far the value sits above the
        /// grid point below it, normalised to be non-negative, and it is subtracted from value plus
        /// Increment. With Increment 1, 2.3 gives 3.0, and -2.3 gives -1.3 % 1 = -0.3, plus 1 =
        /// 0.7, so -2.3 + 1 - 0.7 = -2.0. A null value starts at Minimum.
        /// </summary>
        protected override float IncrementValue(float? value)
        {
            if (value != null)
            {
                float _badNums = (value.Value + Increment) % Increment;
                if (_badNums < 0)
                    _badNums += Increment;

                float result = (value.Value + Increment - _badNums).Round(65535, MaxPastDecimalPoint);

                // Rounding to MaxPastDecimalPoint places can cancel a step that is small against
                // the last kept digit, leaving the value unchanged.
                if (result != value.Value)
                    return result;

                // In that case Int32Float is loaded with the result, its Int32 is moved by one (up
                // when Int32 is positive, down otherwise), and its Float is read back.
                var fi = new Int32Float();
                fi.Float = result;

                if (fi.Int32 > 0)
                    fi.Int32 += 1;
                else
                    fi.Int32 -= 1;

                return fi.Float;
            }
            else
                return Minimum;
        }

        protected override float InvertValue(float? value)
        {
            return value == null ? 0.0f : -value.Value;
        }

        /// <summary>
        /// Moves down onto the grid. A value off a multiple of Increment goes to the multiple below
        /// it: with Increment 1, 2.3 gives 2.0 and -2.3 gives -3.0. A value already on the grid
        /// drops by a whole Increment, so 3.0 gives 2.0.
        /// </summary>
        protected override float DecrementValue(float? value)
        {
            if (value != null)
            {
                float _badNums = value.Value % Increment;
                if (_badNums < 0)
                    _badNums += Increment;

                if (_badNums != 0)
                    return (value.Value - _badNums).Round(65535, MaxPastDecimalPoint);

                float result = ((float)value.Value - Increment).Round(65535, MaxPastDecimalPoint);

                if (result != value.Value)
                    return result;

                // As in IncrementValue, when rounding left the value unchanged, the Int32 of
                // Int32Float is stepped by one, in the opposite direction.
                var fi = new Int32Float();
                fi.Float = result;

                if (fi.Int32 > 0)
                     fi.Int32 -= 1;
                else
                     fi.Int32 += 1;

                return fi.Float;
            }
            else
                return Minimum;
        }

        /// <summary>
        /// Lists only uppercase hex letters for hex. For decimal it lists digits, E and the whole
        /// current-culture decimal separator, so a minus sign is not among the listed characters.
        /// </summary>
        protected override char[] GetValidChars(bool isHexadecimal)
        {
            if (isHexadecimal)
                return "0123456789ABCDEF".ToCharArray();
            else
                return ("0123456789E" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).ToCharArray();
        }

        /// <summary>
        /// When AllowInvalidState is on and at least one fractional digit is mandatory, the text is
        /// rebuilt from Value after focus leaves, so the fixed zeros reappear.
        /// </summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);

            if (AllowInvalidState &&
                MinPastDecimalPoint > 0)
                UpdateTextBoxForValue(Value);
        }
    }
}
