/*
 * Provides range limiting (Clip, Clamp), tolerant equality, and rounding of a double to a float
 * with seven significant digits. RoundValue scales a number so its significant digits sit around
 * the decimal point, rounds it with Math.Round, and scales it back. The mode overload of
 * RoundToSingle first shifts the value by half a unit of the seventh digit, computed by
 * GetRoundingNumber, so that rounding goes up or down. Digit counts come both from arithmetic and
 * from the current-culture string form of the double.
 */
using System;
using System.Globalization;
using TORLELIX.Logger;

namespace TORLELIX.Utility
{
    public static class MathUtils
    {
        #region Constants

        /// <summary>
        /// Seven significant decimal digits is roughly what a float can hold.
        /// </summary>
        private const int SINGLE_PRECISION_DIGITS = 7;

        #endregion

        #region Methods

        /// <summary>
        /// Unlike Clamp, null bounds are skipped: a null minimum or maximum leaves that side open,
        /// and a null value is returned as it is. If minimum is above maximum, a value below
        /// minimum still returns minimum.
        /// </summary>
        public static T Clip<T>(this T value, T minimum, T maximum) where T : IComparable<T>
        {
            T output = value;

            if (value != null)
            {
                if (minimum != null && value.CompareTo(minimum) < 0)
                {
                    output = minimum;
                }
                else if (maximum != null && value.CompareTo(maximum) > 0)
                {
                    output = maximum;
                }
            }

            return output;
        }
       
        /// <summary>
        /// Rounds a double precision number to single precision number
        /// </summary>
        /// <param name="value">Number to be rounded</param>
        /// <returns>float value</returns>
        public static float RoundToSingle(double value)
        {
            return RoundValue(value, SINGLE_PRECISION_DIGITS);
        }

        /// <summary>
        /// Rounds a double precision number to single precision number using up/down rounding mode set by user
        /// </summary>
        /// <param name="value">Number to be rounded</param>
        /// <param name="mode">Rounding op type</param>
        /// <returns>float value</returns>
        public static float RoundToSingle(double value, RoundingType mode)
        {
            return RoundValue(value, SINGLE_PRECISION_DIGITS, mode);
        }      

        /// <summary>
        /// Check whether two values are roughly equal by comparing difference with epsilon value
        /// </summary>
        /// <typeparam name="T">Data type of the values</typeparam>
        /// <param name="a">Value to check</param>
        /// <param name="b">Value to check</param>
        /// <param name="epsilon">Error value</param>
        /// <returns></returns>
        public static bool NearlyEqual<T>(T a, T b, double epsilon)
        {
            // Convert.ChangeType throws for a T that has no conversion to double.
            double valA = (double)Convert.ChangeType(a, typeof(double));
            double valB = (double)Convert.ChangeType(b, typeof(double));
            double diff = Math.Abs(valA - valB);

            if (valA == valB)
            {
                return true;
            }
            else if (valA * valB == 0)
            {
                // When either value is zero, the tolerance becomes epsilon squared. With epsilon
                // 0.001, 0 and 0.0000005 count as equal, but 0 and 0.00001 do not.
                return diff < (epsilon * epsilon);
            }
            else
            {
                return diff < epsilon;
            }
        }

        /// <summary>
        /// Round and convert a single precision number to double precision number
        /// </summary>
        /// <param name="value">Single precision number</param>
        /// <returns></returns>
        public static double ConvertToDouble(float value)
        {
            try
            {
                // The "r" format gives the float's shortest round-trip digits, so 0.1f becomes 0.1
                // rather than 0.100000001490116. The text is parsed back in the same current
                // culture it was written in.
                return Convert.ToDouble(value.ToString("r"));
            }
            catch
            {
                return Convert.ToDouble(value.ToString());
            }
        }

        /// <summary>
        /// Restricts a value to be within a specified range.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="val">Value.</param>
        /// <param name="min">Minimum.</param>
        /// <param name="max">Maximum.</param>
        /// <returns>
        /// The clamped value.
        /// </returns>
        public static T Clamp<T>(this T val, T min, T max) where T : IComparable<T>
        {
            // There are no null checks, so a null reference val throws. If min is above max, any
            // value below min returns min.
            if (val.CompareTo(min) < 0) return min;
            else if (val.CompareTo(max) > 0) return max;
            else return val;
        }
        #endregion Methods

        #region Local Methods

        private static float RoundValue(double value, int noOfSignificantDigits, RoundingType mode)
        {
            // The shifted value then goes through the ordinary rounding below, which turns the
            // half-unit shift into rounding up or down.
            value += GetRoundingNumber(value, noOfSignificantDigits, mode);
            return RoundValue(value, noOfSignificantDigits);
        }

        private static float RoundValue(double value, int noOfSignificantDigits)
        {
            if (value == 0 || double.IsInfinity(value))
            {
                return Convert.ToSingle(value);
            }
            
            // Example: 123.456789 has 3 integer digits and 6 decimals, so it keeps 7 - 3 = 4
            // decimals and becomes 123.4568.
            int noOfDigitsBeforeDecimal = GetNoOfDigitsBeforeDecimal(value);
            
            if (noOfDigitsBeforeDecimal <= noOfSignificantDigits)
            {
                int noOfDigitsAfterDecimal = GetNoOfDigitsAfterDecimal(value);
                if (noOfDigitsAfterDecimal == 0)
                {
                    return Convert.ToSingle(value);
                }
                if (noOfDigitsBeforeDecimal == 0)
                {
                    // Example: 0.00123456789 gives a divisor of 0.001. The scaled value 1.23456789
                    // rounds to 1.234568 and is multiplied back to 0.001234568. ConvertToDouble
                    // keeps the float's short digits so the multiplication brings back no float
                    // noise.
                    double divisor = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))));
                    return Convert.ToSingle(ConvertToDouble(RoundValue(value / divisor, noOfSignificantDigits)) * divisor);
                }

                int reqdNoOfDigits = noOfSignificantDigits - noOfDigitsBeforeDecimal;
                // If the decimals already fit, execution falls through to the final Math.Round
                // with seven decimals, which leaves such values unchanged.
                if (noOfDigitsAfterDecimal > reqdNoOfDigits)
                {
                    return Convert.ToSingle(Math.Round(value, reqdNoOfDigits, MidpointRounding.AwayFromZero));
                }
            }
            else
            {
                // Above seven integer digits the value is scaled down to one integer digit. For
                // example, 123456789 / 10^8 = 1.23456789, which rounds to 1.234568 and is scaled
                // back to 123456800.
                double divisor = Math.Pow(10, noOfDigitsBeforeDecimal - 1);
                return Convert.ToSingle(ConvertToDouble(RoundValue(value / divisor, noOfSignificantDigits)) * divisor);
            }

            return Convert.ToSingle(Math.Round(value, noOfSignificantDigits, MidpointRounding.AwayFromZero));
        }

        private static int GetNoOfDigitsBeforeDecimal(double value)
        {
            if (value == 0 || double.IsInfinity(value))
            {
                return 0;
            }

            double absVal = Math.Abs(value);
            int digitsBeforeDecimal = 0;
            // Counts by repeated division, so any magnitude below 1, such as 0.5, gives 0.
            while (absVal >= 1)
            {
                absVal /= 10;
                digitsBeforeDecimal++;
            }

            return digitsBeforeDecimal;
        }

        private static int GetNoOfDigitsAfterDecimal(double value)
        {
            // Relies on the current-culture string form. When that form uses an exponent, as in
            // "1E-05", it has no separator and the count is 0.
            string numberStr = value.ToString();
            int countIndexOfDecimalsSeparator = numberStr.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            if (countIndexOfDecimalsSeparator == -1)
            {
                return 0;
            }
            else
            {
                return numberStr.Length - countIndexOfDecimalsSeparator - 1;
            }
        }

        /// <summary>
        /// Counts digits in the string form, leading ones included. From the position-th digit
        /// onward, any character other than '0' gives false: for "123.45678" at position 8, the 8th
        /// digit is '8', so the result is false.
        /// </summary>
        private static bool AreTrailingDigitsZeroes(double value, int position)
        {
            string numberStr = value.ToString();
            int digitsCount = 0;
            bool areZeroes = true;
            
            for (int index = 0; index < numberStr.Length; index++)
            {
                if (char.IsDigit(numberStr[index]))
                {
                    digitsCount++;
                }

                if (digitsCount >= position && numberStr[index] != '0')
                {
                    areZeroes = false;
                    break;
                }
            }

            return areZeroes;
        }

        private static double GetRoundingNumber(double value, int noOfSignificantDigits, RoundingType mode)
        {
            int noOfDigitsBeforeDecimal = GetNoOfDigitsBeforeDecimal(value);
            // No shift is needed when the number has seven or fewer digits in total, such as
            // 12.345.
            if (noOfDigitsBeforeDecimal + GetNoOfDigitsAfterDecimal(value) <= noOfSignificantDigits)
            {
                return 0;
            }

            // There is also no shift when every digit from the eighth onward is zero.
            if (AreTrailingDigitsZeroes(value, noOfSignificantDigits + 1))
            {
                return 0;
            }


            int normalization = 0;
            switch(mode)
            {
               case RoundingType.Up:
                 normalization = 1;
                 break;
               case RoundingType.Down:
                 normalization = -1;
                 break;
               default:
                 normalization = 0;  
                 break;
            }

            // Values below 1 count their leading fractional zeros as negative digits.
            int noOfMagnitudeDigits = Math.Abs(value) < 1 ? (int)Math.Floor(Math.Log10(Math.Abs(value))) + 1 : noOfDigitsBeforeDecimal;
            // The shift is half a unit of the seventh significant digit, with the mode's sign. For
            // 123.45678912 the magnitude is 3, so the shift is 0.00005: Up gives 123.45683912,
            // which rounds to 123.4568, and Down gives 123.45673912, which rounds to 123.4567.
            double roundingNumber = 0.5 * Math.Pow(10, (noOfMagnitudeDigits - noOfSignificantDigits)) * normalization;

            // If the shift changes the integer digit count, as when 9999999.95 plus 0.5 reaches
            // eight digits, no shift is applied and ordinary rounding is used.
            if (GetNoOfDigitsBeforeDecimal(value + roundingNumber) != noOfDigitsBeforeDecimal)
            {
                return 0;
            }

            return roundingNumber;
        }

        #endregion Local Methods

        /// <summary>
        /// The numeric values match the sign applied as normalization in GetRoundingNumber.
        /// </summary>
        public enum RoundingType
        {
            Down = -1,  //down
            Auto = 0,   //default auto
            Up = 1      //up
        }
    }
}
