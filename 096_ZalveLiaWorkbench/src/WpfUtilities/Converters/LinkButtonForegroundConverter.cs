/*
 * Colours a link button from a bool enabled state: blue for true and gray for false. It maps a
 * brush back to true only when that brush is Brushes.Blue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace ZalveLia.Workbench.WpfUtilities.Converters
{
    public class LinkButtonForegroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-bool values, including null, yield UnsetValue, which makes the binding use its
            // fallback.
            if (!(value is bool))
            {
                return DependencyProperty.UnsetValue;
            }

            // defaults: Blue = enabled; Gray = disabled
            if ((bool)value == false) 
                return Brushes.Gray;
            else
                return Brushes.Blue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Brush))
            {
                return DependencyProperty.UnsetValue; 
            }

            // Brushes compare by reference, so gray and any separately created blue brush both
            // give false.
            return Equals((Brush)value, Brushes.Blue); 
        }
    }
}
