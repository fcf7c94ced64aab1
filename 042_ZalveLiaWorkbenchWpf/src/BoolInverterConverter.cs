/*
 * Negates a bound bool. The value is unboxed directly, so a non-bool value throws, and ConvertBack
 * returns UnsetValue so nothing is written back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZalveLia.Workbench.Wpf
{
    public class BoolInverterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !((bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
