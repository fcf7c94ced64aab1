/*
 * Numeric helpers for clamping any comparable value, comparing numbers with a tolerance, widening
 * a float to a double through its round-trip text, and rounding a double to seven significant
 * digits as a float. RoundToSingle goes through RoundValue, which counts integer digits
 * arithmetically and decimal digits from the current-culture string, then rounds or rescales
 * around 1.x. The overload taking a RoundingType first adds a half-unit nudge from
 * GetRoundingNumber. NumericValueConverter uses RoundToSingle when parsing Single text.
 */
using System;
using System.Globalization;

namespace ModuleProfileToolBase
{
    public static class MathUtils
    {
        /// <summary>
        /// Seven significant digits, the precision RoundToSingle keeps.
        /// </summary>
        const int SINGLE_PRECISION_DIGITS = 7;

        public enum RoundingType
        {
            /// <summary>
            /// Down and Up set the sign of the half-unit nudge in GetRoundingNumber; Auto adds
            /// none.
            /// </summary>
            Down = -1,
            Auto,
            Up
        }

        /// <summary>
        /// Returns minimum if value is below it, maximum if value is above it, and value otherwise;
        /// a null value or bound is skipped. For example, Clip(15, 0, 10) is 10.
        /// </summary>
        public static T Clip<T>(this T value, T minimum, T maximum) where T : IComparable<T>
        {
            T rtnValue = value;

            if (value != null)
            {
                if (minimum != null && value.CompareTo(minimum) < 0)
                {
                    rtnValue = minimum;
                }
                else if (maximum != null && value.CompareTo(maximum) > 0)
                {
                    rtnValue = maximum;
                }
            }
            return rtnValue;
        }

        public static float RoundToSingle(double value)
        {
            return RoundValue(value, SINGLE_PRECISION_DIGITS);
        }

        /// <summary>
        /// Example with Up: 1.23456712 is nudged by 0.0000005 to 1.23456762 and rounds to 1.234568,
        /// where plain rounding gives 1.234567.
        /// </summary>
        public static float RoundToSingle(double value, RoundingType mode)
        {
            return RoundValue(value, SINGLE_PRECISION_DIGITS, mode);
        }

        /// <summary>
        /// Both values go through Convert.ChangeType, so any IConvertible type works. When either
        /// value is zero the tolerance tightens to epsilon squared, so with epsilon 0.001 the
        /// values 0 and 0.0005 are not equal.
        /// </summary>
        public static bool NearlyEqual<T>(T a, T b, double epsilon)
        {
            double val1 = (double)Convert.ChangeType(a, typeof(double));
            double val2 = (double)Convert.ChangeType(b, typeof(double));
            double absA = Math.Abs(val1 - val2);
            if (val1 == val2)
                return true;
            else if (val1 * val2 == 0)
            { return absA < epsilon * epsilon; }
            else
            {
                return absA < epsilon;
            }
        }

        /// <summary>
        /// Widens through the round-trip string so the double takes the float's shortest decimal
        /// form: 0.1f becomes 0.1 rather than 0.100000001490116. Parsing uses the current culture,
        /// and on failure the plain ToString form is tried.
        /// </summary>
        public static double ConvertToDouble(float value)
        {
            try
            {
                return Convert.ToDouble(value.ToString("r"));
            }
            catch
            { return Convert.ToDouble(value.ToString()); }
        }

        #region Private
        private static float RoundValue(double value, int noOfSignificantDigits, RoundingType mode)
        {
            value += GetRoundingNumber(value, noOfSignificantDigits, mode);
            return RoundValue(value, noOfSignificantDigits);
        }

        /// <summary>
        /// Rounds to a count of significant digits, scaling through 1.x when needed. 123.456789
        /// keeps 4 decimals and gives 123.4568. 0.000123456789 is divided by 1e-4, rounded to
        /// 1.234568 and multiplied back. 123456789 is divided by 1e8 and comes back as 123456800.
        /// </summary>
        private static float RoundValue(double value, int noOfSignificantDigits)
        {
            if (value == 0 || double.IsInfinity(value))
            {
                return Convert.ToSingle(value);
            }

            int numDigsBeforeDecimal = GetNoOfDigitsBeforeDecimal(value);

            // Number of significant digits is within limit, round off to appropriate #digits. 
            if (numDigsBeforeDecimal <= noOfSignificantDigits)
            {
                // number of digits after decimal 
                int numDigsAfterDecimal = GetNoOfDigitsAfterDecimal(value);
                if (numDigsAfterDecimal == 0)
                {
                    return Convert.ToSingle(value);
                }
                if (numDigsBeforeDecimal == 0)
                {
                    double divisor = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))));
                    return Convert.ToSingle(ConvertToDouble(RoundValue(value / divisor, noOfSignificantDigits)) * divisor);
                }
                int digits = noOfSignificantDigits - numDigsBeforeDecimal;
                if (numDigsAfterDecimal > digits)
                {
                    return Convert.ToSingle(Math.Round(value, digits, MidpointRounding.AwayFromZero));
                }
            }
            else
            {
                double divisor = Math.Pow(10, numDigsBeforeDecimal - 1);
                return Convert.ToSingle(ConvertToDouble(RoundValue(value / divisor, noOfSignificantDigits)) * divisor);
            }

            // Reached when the decimals already fit, so this rounding leaves the value unchanged
            // before the float conversion.
            return Convert.ToSingle(Math.Round(value, noOfSignificantDigits, MidpointRounding.AwayFromZero));
        }

        private static int GetNoOfDigitsBeforeDecimal(double value)
        {
            if (value == 0 || double.IsInfinity(value))
            {
                return 0;
            }

            double tmp = Math.Abs(value);
            int i;
            // Counts divisions by ten until the value drops below one: 123.4 gives 3, and any
            // magnitude under 1 gives 0.
            for (i = 0; tmp >= 1; i++)
            {
                tmp /= 10;
            }
            return i;
        }

        private static int GetNoOfDigitsAfterDecimal(double value)
        {
            // Counts the characters after the current-culture separator in the ToString output, or
            // returns 0 when there is no separator.
            string tmp = value.ToString();
            int pos = tmp.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            if (pos == -1) return 0;
            return tmp.Length - pos - 1;
        }

        private static bool AreTrailingDigitsZeroes(double value, int position)
        {
            string tmp = value.ToString();
            int digitCount = 0;
            var areZeros = true;
            for (int i = 0; i < tmp.Length; i++)
            {
                if (char.IsDigit(tmp[i]))
                {
                    digitCount++;
                }

                // From the position-th digit on, any character other than '0', including the
                // separator, ends the scan with false.
                if (digitCount >= position && tmp[i] != '0')
                {
                    areZeros = false;
                    break;
                }
            }
            return areZeros;
        }

        private static double GetRoundingNumber(double value, int noOfSignificantDigits,
                                                RoundingType mode)
        {
            // if number of digits are within limits no incerement is need, return zero.
            int numberOfDigitsBeforeDecimal = GetNoOfDigitsBeforeDecimal(value);
            int totalDigits = numberOfDigitsBeforeDecimal + GetNoOfDigitsAfterDecimal(value);
            // A value with no more digits than are kept needs no nudge.
            if (totalDigits <= noOfSignificantDigits)
            {
                return 0;
            }

            // if the traling digits after (significantDigits + 1) positions are zeroes then do not round, return zero.
            // ex: if sig digit is 7, and the passed value is 6.999999900000001,
            //     the digits after 7 are 9000000001, hence propagate rounding.
            if (AreTrailingDigitsZeroes(value, noOfSignificantDigits + 1))
            {
                return 0;
            }

            int type = 0;
            switch (mode)
            {
                case RoundingType.Up:
                    type = 1;
                    break;
                case RoundingType.Down:
                    type = (-1);
                    break;
                default:
                    type = 0;
                    break;
            }
            // Example: 12.3456789 with 7 digits and Up adds 0.5 × 10^(2−7) = 0.000005; values below
            // 1 count their leading fractional zeros as negative digits.
            int numberOfMagnitudeDigits = Math.Abs(value) < 1 ? (int)Math.Floor(Math.Log10(Math.Abs(value))) + 1 : numberOfDigitsBeforeDecimal;
            double roundingIncrement = (type) * (0.5) * Math.Pow(10, (numberOfMagnitudeDigits - noOfSignificantDigits));

            // if the number of digits before decimal increase due to rounding, return zero.
            if (GetNoOfDigitsBeforeDecimal(value + roundingIncrement) != numberOfDigitsBeforeDecimal)
            {
                return 0;
            }
            return roundingIncrement;
        }
        #endregion
    }
}
