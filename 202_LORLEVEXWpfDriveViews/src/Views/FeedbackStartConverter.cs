/*
 * Multi-value converter that turns two doubles into a non-positive result: the first value, made
 * absolute when the second is not negative, and then capped at 0.
 */
using System;
using System.Windows.Data;

namespace LORLEVEX.WpfDriveViews.Views
{
    public class FeedbackStartConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If either of the first two inputs is not a double, the result is the integer 0.
            if (!(values[0] is double) || !(values[1] is double))
            {
                return 0;
            }
            var value = (double)values[0];
            if ((double)values[1] >= 0)
            {
                value = Math.Abs(value);
            }
            // Example: (-3, 2) gives 0, because the absolute value is never below 0; (-3, -1)
            // gives -3; (5, -1) gives 0.
            return Math.Min(value, 0);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
