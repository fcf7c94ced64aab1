using System;
using System.Windows;
using System.Windows.Data;
using NORSAREX.Base;
using NORSAREX.Enums;

namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    /// <summary>
    /// Class HwTypeToPairIndexVisibilityConverter.
    /// </summary>
    public class HwTypeToPairIndexVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null hardware type, for example before the device data loads, hides the pair
            // index.
            if (value == null) return Visibility.Hidden;

            // Non-null input of any other type throws rather than being hidden.
            if (!(value is HwType))
                throw new LcException(this.ToString(), "The value is not a HwType enum value");

            var hwType = (HwType) value;

            switch (hwType)
            {
                // Type B is the only hardware type that hides the pair index.
                case HwType.B:
                    return Visibility.Hidden;
            }
            return Visibility.Visible;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
