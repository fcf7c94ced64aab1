/*
 * A one-way WPF binding converter that shows an ACF variable's full name. Null or non-variable
 * values become an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ZalveLia.Acf.Control;

namespace ZalveLia.Workbench.IoWiringTool.Util
{
    public class VariableNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var variable = value as IAcfVariable;
            if (variable != null)
            {
                return variable.GetFullName();
            }
            return String.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the source-to-target direction is supported; two-way bindings that use this
            // converter will throw.
            throw new NotSupportedException();
        }
    }
}
