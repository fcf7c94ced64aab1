/*
 * Folds several binding values into one boolean with Or or And, and a sealed subclass turns that
 * boolean into Visibility. The converter parameter, when given, names the operator; without it Or
 * is used.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace TORLELIX.SLE.View.Helpers
{
    public class MultiBoolConverter : IMultiValueConverter
    {
        public virtual object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LogicalOperator op = LogicalOperator.Or;

            if (parameter != null)
            {
                // Parsing ignores case, so "and" and "AND" both select And. A parameter that is
                // not a string, or a name that is no member, makes Enum.Parse throw.
                op = (LogicalOperator)Enum.Parse(typeof(LogicalOperator), parameter as string, true);
            }

            // Seeds the fold with each operator's identity value, so an empty values array gives
            // true for And and false for Or.
            bool result = op == LogicalOperator.And ? true : false;

            foreach (object v in values)
            {
                switch (op)
                {
                    case LogicalOperator.Or:
                        // Any value that is not a bool, including null, counts as false.
                        result = result || (v is bool ? (bool)v : false);
                        break;
                    case LogicalOperator.And:
                        result = result && (v is bool ? (bool)v : false);
                        break;
                    // Reached when the parameter parses to a number that is neither member, such
                    // as "5"; the result is then false.
                    default:
                        result = false;
                        break;
                }
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back is not supported; it always returns null.
            return null;
        }

    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public sealed class MultiBoolToVisibilityConverter : MultiBoolConverter
    {
        public override object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: values true and false with parameter "And" give false, so Collapsed; with
            // no parameter, Or gives true, so Visible.
            bool val = (bool)base.Convert(values, targetType, parameter, culture);
            return val ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Describe how the bool values will be merged with Or or And logic.
    /// </summary>
    public enum LogicalOperator
    {
        /// <summary>
        /// Whether any on output is true, result is true.
        /// </summary>
        Or,

        /// <summary>
        /// Whether any on output is false, result is false.
        /// </summary>
        And
    }
}
