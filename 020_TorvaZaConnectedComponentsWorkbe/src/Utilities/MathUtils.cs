using System;
using System.Globalization;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// A set of extension methods useful for doing math operations.
    /// </summary>
    public static class MathUtils
    {
        public enum RoundingType
        {
            Down = -1,
            Auto = 0,
            Up = 1
        }

        /// <summary>
        /// Seven significant decimal digits is what these routines treat as single precision.
        /// </summary>
        private const int SINGLE_PRECISION_DIGITS = 7;

        /// <summary>
        /// Clip any value to a range specified by minimum and maximum bounds.  If the range is invalid (minimum greater
        /// than maximum), then the maximum will be the results.
        /// </summary>
        /// <typeparam name="T">Type of the value to be clipped</typeparam>
        /// <param name="value">Value to be clipped</param>
        /// <param name="minimum">Clipping lower bound</param>
        /// <param name="maximum">Clipping upper bound</param>
        /// <returns>Clipped value or value to be clipped if clipping was not necessary.</returns>
        public static T Clip<T>(this T value, T minimum, T maximum) where T : System.IComparable<T>
        {
            T retVal = value;

            // For value types this null test is always true; for reference types a null value is
            // returned unchanged.
            if (value != null)
            {
                // The minimum is tested first, so with minimum > maximum a value below the minimum
                // gets the minimum, not the maximum as the summary says.
                if ((minimum != null) && (value.CompareTo(minimum) < 0))
                {
                    retVal = minimum;
                }
                else if ((maximum != null) && (value.CompareTo(maximum) > 0))
                {
                    retVal = maximum;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Converts the specified value to float after rounding it to a 7 digit precision.
        /// This function will always round away from zero in case of a midpoint number.
        /// e.g. it will return 1.0f for midpoints - 0.99999995, 1.05555555, 4.0000005
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static float RoundToSingle(double value)
        {
            // Round away from zero when its a midpoint number
            return RoundValue(value, SINGLE_PRECISION_DIGITS);
        }

        /// <summary>
        /// Converts the specified value to float after rounding it to a 7 digit precision.
        /// This function takes an extra argument for rounding up or rounding down in case
        /// of midpoint numbers.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="mode"></param>  
        /// <returns></returns>
        public static float RoundToSingle(double value, RoundingType mode)
        {
            return RoundValue(value, SINGLE_PRECISION_DIGITS, mode);
        }

        /// <summary>
        /// Returns true if the two values are almost equal with a precision that fits the double.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="epsilon"></param>
        /// <returns></returns>
        public static bool NearlyEqual<T>(T a, T b, double epsilon)
        {
            // Throws InvalidCastException for types that do not implement IConvertible.
            double aDouble = (double)Convert.ChangeType(a, typeof(double));
            double bDouble = (double)Convert.ChangeType(b, typeof(double));

            double diff = Math.Abs(aDouble - bDouble);

            if (aDouble == bDouble)
            {
                // shortcut, handles infinities
                return true;
            }
            else if (aDouble * bDouble == 0)
            {
                // a or b or both are zero;
                // relative error is not meaningful here
                return (diff < (epsilon * epsilon));
            }
            else
            { // use relative error
                // Despite the comment above, this is an absolute difference, not a relative one.
                return diff < epsilon;
            }
        }

        /// <summary>
        /// Converts a float to its exact double representation by looking for the smallest significant
        /// digits that would represent the value when no information is loosed due to the conversion.
        /// In this representation, the float 3.14f will be converted to the double 3.1400001049041748
        /// rather than 3.1400000000000001 as you'd expect with a simple cast, the reason is that
        /// 3.14f requires 24 significant bits and 3.1400000000000001 requires 53 .
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ConvertToDouble(float value)
        {
            // First tries to represent the double with only R (17) significant digits which
            // is the smallest number of digits needed for the conversion of a single to a
            // double back to a single without loosing information.
            try
            {
                // "r" gives the shortest string that round-trips the float, so 3.14f becomes 3.14
                // rather than its exact binary expansion.
                return Convert.ToDouble(value.ToString("r"));
            }
            catch
            {
                // For .Net Compact Framework support.
                return Convert.ToDouble(value.ToString());
            }
        }

        #region Private Methods

        private static float RoundValue(double value, int noOfSignificantDigits, RoundingType mode)
        {
            // Current Max precision for float is 7 digits. Ex: 1.5555555
            // So we need to round till 0.0000005
            // Hence we add some minimum value to value before rounding it
            // to 7 digits.
            // The added minimum value is calculated such that it doesn't
            // get included in the final 7 digits.
            value += GetRoundingNumber(value, noOfSignificantDigits, mode);
            // Auto mode adds zero here, so it behaves like the two-argument overload and rounds
            // midpoints away from zero.
            return RoundValue(value, noOfSignificantDigits);
        }

        private static float RoundValue(double value, int noOfSignificantDigits)
        {
            // NaN is not caught here and goes on into the digit-counting logic.
            if (value == 0.0 || Double.IsInfinity(value))
            {
                return Convert.ToSingle(value);
            }

            if (Math.Abs(value) < 1.0)
            {
                // Scales up to one integer digit, rounds, then scales back: 0.00012345678 becomes
                // 1.2345678, then 1.234568, then 0.0001234568.
                double smallDivisor = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))));
                return Convert.ToSingle(ConvertToDouble(RoundValue(value / smallDivisor,
                    noOfSignificantDigits)) * smallDivisor);
            }

            int noOfIntDigits = GetNoOfDigitsBeforeDecimal(value);
            if (noOfIntDigits <= noOfSignificantDigits)
            {
                // Counts digits in the current culture's default ToString, which switches to
                // exponent form for very small or large values, so those counts are not real
                // decimal places.
                int noOfDecimalDigits = GetNoOfDigitsAfterDecimal(value);
                if (noOfDecimalDigits == 0)
                {
                    return Convert.ToSingle(value);
                }

                // Decimals allowed once the integer digits are used up: 123.456789 keeps 7 - 3 = 4
                // decimals, giving 123.4568.
                int mathRequiredDigits = noOfSignificantDigits - noOfIntDigits;
                if (noOfDecimalDigits > mathRequiredDigits)
                {
                    return Convert.ToSingle(Math.Round(value,
                        mathRequiredDigits, MidpointRounding.AwayFromZero));
                }
            }
            else
            {
                // Scales down to one integer digit, rounds, then scales back: 123456789 becomes
                // 1.23456789, then 1.234568, then 123456800.
                double divisor = Math.Pow(10, noOfIntDigits - 1);
                return Convert.ToSingle(ConvertToDouble(RoundValue(value / divisor,
                    noOfSignificantDigits)) * divisor);
            }

            return Convert.ToSingle(Math.Round(value,
                noOfSignificantDigits, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Returns the number of digits in the integer/mantissa part of the value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static int GetNoOfDigitsBeforeDecimal(double value)
        {
            if (value == 0.0 || Double.IsInfinity(value))
            {
                return 0;
            }

            double absValue = Math.Abs(value);
            int noOfDigits = 0;
            // Values below 1 count as zero integer digits, so 0.5 gives 0 and 12.3 gives 2.
            while (absValue >= 1.0)
            {
                absValue /= 10.0;
                noOfDigits++;
            }
            return noOfDigits;
        }

        /// <summary>
        /// Returns the number of digits in the fraction part of the value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static int GetNoOfDigitsAfterDecimal(double value)
        {
            string valueString = value.ToString();
            int decimalIndex = valueString.IndexOf(
                NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            return (decimalIndex == -1) ?
                0 : valueString.Length - decimalIndex - 1;
        }

        /// <summary>
        /// Returns true if the digits after the 'position'
        /// number of digits are 0s otherwise returns false.
        /// Example: 10.0565. If position is 5, returns false,
        /// else true.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        private static bool AreTrailingDigitsZeroes(double value, int position)
        {
            string valueString = value.ToString();
            int digitCount = 0;
            bool retValue = true;
            for (int i = 0; i < valueString.Length; i++)
            {
                if (char.IsDigit(valueString[i]))
                {
                    digitCount++;
                }

                // Once the digit count reaches position, any later character that is not '0' makes
                // the result false, the decimal point included.
                if (digitCount >= position && valueString[i] != '0')
                {
                    retValue = false;
                    break;
                }
            }
            return retValue;
        }

        private static double GetRoundingNumber(double value,
            int noOfSignificantDigits, RoundingType mode)
        {
            int noOfIntDigits = GetNoOfDigitsBeforeDecimal(value);
            // Values that already fit in seven digits get no nudge.
            if (noOfIntDigits + GetNoOfDigitsAfterDecimal(value) <= noOfSignificantDigits)
            {
                return 0.0;
            }
            else if (AreTrailingDigitsZeroes(value, noOfSignificantDigits + 1))
            {
                return 0.0;
            }

            int factor = 0;
            switch (mode)
            {
                case RoundingType.Up:
                    {
                        factor = 1;
                        break;
                    }
                case RoundingType.Down:
                    {
                        factor = -1;
                        break;
                    }

                default:
                    {
                        factor = 0;
                        break;
                    }
            }

            // Half a unit in the eighth significant digit, signed by mode: for 1.5555555 with Up
            // the nudge is +0.00000005. Values below 1 count their leading fractional zeros as
            // negative digits, as RoundValue does.
            int noOfMagnitudeDigits = Math.Abs(value) < 1.0 ?
                (int)Math.Floor(Math.Log10(Math.Abs(value))) + 1 : noOfIntDigits;
            double roundingNumber = 0.5 * Math.Pow(10,
                noOfMagnitudeDigits - noOfSignificantDigits - 1) * factor;
            // No nudge is applied if it would change the number of integer digits, for example
            // 9.99999995 crossing to 10.
            if (GetNoOfDigitsBeforeDecimal(value + roundingNumber) != noOfIntDigits)
            {
                return 0.0;
            }
            return roundingNumber;
        }

        #endregion
    }
}
