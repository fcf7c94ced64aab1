/*
 * Maps a bool to Visible or Collapsed for WPF bindings, and Not inverts the mapping in both
 * directions. Input of any other type gives DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZalveLia.Workbench.WpfUtilities.Converters
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public bool Not { get; set; }

        public BoolToVisibilityConverter()
        {
            Not = false; 
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool))
            {
                return DependencyProperty.UnsetValue; 
            }

            // Example: true with Not false gives Visible; true with Not true gives Collapsed.
            return ((bool) value ^ Not)
                       ? Visibility.Visible
                       : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Visibility))
            {
                return DependencyProperty.UnsetValue; 
            }

            // Equality binds tighter than ^, so Hidden and Collapsed both become false, or true
            // when Not is set.
            return ((Visibility) value == Visibility.Visible ^ Not);
        }

        #endregion
    }

}
