/*
 * Maps a bool to Visible or Hidden for WPF bindings, and a converter parameter can invert the
 * mapping; because Hidden is used rather than Collapsed, the element keeps its layout space.
 */
#pragma warning disable 1591

namespace ZalveLia.ObviFen.Workbench.DeviceView
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    public sealed class BooleanToHiddenVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // A null parameter converts to false and keeps the normal mapping, while a parameter
            // such as "True" inverts it.
            var isReversed = System.Convert.ToBoolean(parameter, CultureInfo.InvariantCulture);
            if (value == null)                     // aucun Bind correct ne définit la visisbilité
                return Visibility.Hidden;
            
            if (value is Boolean)
                if (isReversed)
                    return (bool) value ? Visibility.Hidden : Visibility.Visible;
                else
                    return (bool) value ? Visibility.Visible : Visibility.Hidden;
            else
                return value;
        }

        public object ConvertBack(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Converting back throws, so only one-way bindings can use this converter.
            throw new NotImplementedException();
        }
    }
}
