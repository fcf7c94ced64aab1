using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View.Helpers
{
    /// <summary>
    /// Returns a Point object from a given ConnectLinePointVM
    /// </summary>
    internal class ConnectLinePointConverter : IValueConverter
    {
        /// <summary>
        /// Maps a single line point to a WPF Point, with the same type checks as the geometry
        /// converter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
			/* We want to convert a ConnectLinePointVM to a Point object.  The ConnectLinePointVM contains
             * the points plus information about the type of a ConnectLine point.
             */
            if (targetType != typeof(Point))
            {
                // Only an exact Point target is accepted; any other type throws.
                throw new InvalidOperationException(
                    string.Format("ConnectLinePointConverter received target of {0}.  The target must be Point!",
                    targetType.ToString()));
            }

            if (!(value is ConnectLinePointVM))
            {
                // A null value reaches value.GetType() here and throws NullReferenceException, not
                // the intended message.
                throw new InvalidOperationException(
                    string.Format("ConnectLinePointConverter received value of {0}.  The value must be ConnectLinePointVM.",
                    value.GetType().ToString()));
            }

            ConnectLinePointVM point = value as ConnectLinePointVM;
            return new Point(point.XPos, point.YPos);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
