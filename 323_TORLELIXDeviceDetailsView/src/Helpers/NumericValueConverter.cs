/*
 * Formats float, double and decimal values for display so that whole numbers always show a decimal
 * part, and parses edited text back into the bound numeric type. Convert builds the text with the
 * current culture and appends the culture's decimal separator plus "0" when the text has no
 * separator and no exponent. ConvertBack parses with the current culture and falls back to zero
 * when parsing fails.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using TORLELIX.Utility;
using System.Globalization;

namespace TORLELIX.DeviceDetailsView.Helpers
{
    public class NumericValueConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Stays empty for non-numeric input, which returns early below, so the separator
                // check only ever sees text from one of the three numeric branches.
                var stringVal = string.Empty;

                if (value is float)
                {
                    var floatValue = System.Convert.ToSingle(value);

                    // Infinities leave here unchanged, so they never get a ".0" suffix appended.
                    if (float.IsInfinity(floatValue)) return floatValue.ToString();
                    stringVal = floatValue.ToString();
                }
                else if (value is double)
                {
                    var doubleVal = System.Convert.ToDouble(value);

                    if (double.IsInfinity(doubleVal)) return doubleVal.ToString();
                    stringVal = doubleVal.ToString();
                }
                else if (value is decimal)
                {
                    var decimalVal = System.Convert.ToDecimal(value);
                    stringVal = decimalVal.ToString();
                }
                else
                {
                    return System.Convert.ToString(value);
                }

                // A separator index of 0 or less means there is no fractional part, and "E" marks
                // exponent form such as "1E+20", which is left as is. For example, 5f gives "5",
                // which becomes "5.0" in an invariant-like culture, while 2.5 already has its
                // separator at index 1 and falls through to the final return.
                if (!string.IsNullOrEmpty(stringVal) && !stringVal.ToUpper().Contains("E") && stringVal.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) <= 0)
                {
                    stringVal = stringVal + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                    return stringVal;
                }
            }
            catch{ }
            return System.Convert.ToString(value);
        }

        /// <summary>
        /// Empty text converts back to zero of a float, double or decimal target and to int 0 for
        /// others; unparsable text gives 0 for numeric targets, and other target types get the value
        /// back unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value.ToString()))
            {
                if (targetType != typeof(float) && targetType != typeof(double) && targetType != typeof(decimal))
                    return 0;
                value = "0";
            }
            if (targetType == typeof(float))
            {
                // The text is parsed as a double before MathUtils.RoundToSingle is called on the
                // result for a float target.
                double result = 0.0;
                if (double.TryParse(value.ToString(), out result))
                    return MathUtils.RoundToSingle(result);
                else
                    return result;
            }
            else if (targetType == typeof(double))
            {
                double result = 0.0;
                double.TryParse(value.ToString(), out result);
                return result;
            }
            else if (targetType == typeof(decimal))
            {
                decimal result = 0m;
                decimal.TryParse(value.ToString(), out result);
                return result;
            }
            return value;
        }
        #endregion
    }
}
