/*
 * A multi-binding converter that compares the first bound value with the second and returns a
 * bool. The second value is first converted to the runtime type of the first using the invariant
 * culture, and the parameter string picks the comparison operator.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Provides comparison functionality between a given value and a static value using multi-binding.
    /// </summary>
    public class ComparisonConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // If either binding has no value yet, it returns UnsetValue so the target falls back
            // instead of comparing.
            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue)
                return DependencyProperty.UnsetValue;
            var value1 = (IComparable)values[0];
            // Example: values[0] is the int 5 and values[1] is the string "3". ChangeType yields
            // the int 3, CompareTo returns a positive number, and a ">" parameter gives true.
            var value2 = (IComparable)System.Convert.ChangeType(values[1], values[0].GetType(), CultureInfo.InvariantCulture);

            int result = value1.CompareTo(value2);
            switch (parameter.ToString())
            {
                case "<":
                    return result < 0;
                case "<=":
                    return result <= 0;
                case "=":
                case "==":
                    return result == 0;
                case ">=":
                    return result >= 0;
                case ">":
                    return result > 0;
                case "!=":
                    return result != 0;
                // An unrecognised operator string gives false rather than an exception.
                default:
                    return false;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
