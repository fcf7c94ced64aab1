/*
 * Converts between an Orientation and the Visibility of an element shown only for horizontal
 * orientation.
 */
namespace SELDALOR.Mlge.CustomContainer.Controls.WbSplitContainer
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    public class HorizontalOrientationToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Null gives Hidden, and only Horizontal gives Visible.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Orientation? result = (Orientation?)value;
            return result.HasValue && result.Value == Orientation.Horizontal ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Visible maps back to Horizontal. Hidden, Collapsed or null map to Vertical.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility? result = value as Visibility?;
            return result.HasValue && result.Value == Visibility.Visible ? Orientation.Horizontal : Orientation.Vertical;
        }
    }
}
