/*
 * Applies one arithmetic step to a double bound value and returns the double result. The step is
 * written in ConverterParameter as an operator followed by a number. Input it cannot use yields
 * null, and conversion back is not supported.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;

namespace ZalveLia.Workbench.Wpf
{
    public class ArithmeticConverter : IValueConverter
    {
        /// <summary>
        /// Captures an operator and a number that may be negative, e.g. "* 2" or "- -3". The match
        /// is not anchored, so it may sit anywhere in the parameter.
        /// </summary>
        private readonly Regex _arithmeticRegex = new Regex(@"([+\-*/]{1,1})\s{0,}(\-?[\d\.]+)");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //Do not proceed if argument is not double
            if (!(value is double)) return null;

            if (parameter == null) return null;
            string arithmeticString = parameter.ToString();
            //Do not proceed if parameter is empty
            if (arithmeticString.Length <= 0) return null;

            Match matches = _arithmeticRegex.Match(arithmeticString);

            // The group count is fixed by the pattern, so a failed match also gets past this
            // check. Its number group is then empty, and TryParse below returns null.
            if (matches.Groups.Count != 3) return null;

            string method = matches.Groups[1].Value.Trim();
            string parameterString = matches.Groups[2].Value;

            double parameterDouble;

            if (!double.TryParse(parameterString, NumberStyles.Float, CultureInfo.InvariantCulture, out parameterDouble)) return null;

            var valueDouble = (double)value;


            double result = 0d;

            // Example: value 10 with "- -3" gives 10 - (-3) = 13. With "/0", double division gives
            // infinity rather than an exception.
            switch (method)
            {
                case "+":
                    result = valueDouble + parameterDouble;
                    break;

                case "-":
                    result = valueDouble - parameterDouble;
                    break;

                case "*":
                    result = valueDouble * parameterDouble;
                    break;

                case "/":
                    result = valueDouble / parameterDouble;
                    break;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
