/*
 * Multi-binding converter that turns a pair of values into a Visibility, with no conversion back.
 */
namespace SELDALOR.Mlge.CustomContainer.Controls.WbSplitContainer
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    public class ButtonBorderMultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Returns Visible only for exactly two values where the first is true and the second is
        /// false, as in (true, false). Inputs such as (true, true), (false, false), non-bool values
        /// such as unset values, or any other count all give Hidden.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            #pragma warning disable HAA0502 // Explicit new reference type allocation
            if (!System.Linq.Enumerable.Any(values))
            {
                return Visibility.Hidden;
            }
            #pragma warning restore HAA0502 // Explicit new reference type allocation

            if (values.Length == 2)
            {
                var isHideToolbar = values[0];
                var isConnect = values[1];

                if (isHideToolbar is bool && isConnect is bool && (bool)isHideToolbar && !((bool)isConnect))
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }

            return Visibility.Hidden;
        }

        /// <summary>
        /// Returns null for any input.
        /// </summary>
        public object[] ConvertBack(object values, Type[] targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
