using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Data;

namespace TORLELIX.DeviceDetailsView.Helpers
{
    /// <summary>
    /// BoolToVisibilityConverter
    /// </summary>
    [ValueConversion(typeof(Boolean), typeof(Visibility))]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Pattern does not allow changes.")]
    public sealed class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert the Boolean value to visibility and vice versa
        /// </summary>
        /// <param name="value">Boolean value to convert</param>
        /// <param name="targetType">Visibility Type</param>
        /// <param name="parameter">Additional parameter to tell which visiblity needs to be collapsed with "negate"</param>
        /// <param name="culture">culture well</param>
        /// <returns>Visibility value</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Passing "negate" (any case) inverts the mapping: true gives Collapsed and false
            // gives Visible.
            Boolean flag = false;
            if (null != parameter && parameter.ToString().ToLower() == "negate")
            {
                flag = true;
            }

            // A null or non-Boolean value throws on this cast instead of mapping to a visibility.
            Boolean val = (Boolean)value;
            if (val)
            {
                return flag ? Visibility.Collapsed : Visibility.Visible;
            }
            else
            {
                return flag ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>Boolean value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way; a two-way binding gets null back.
            return null;
        }
    }
}
