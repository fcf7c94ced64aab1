using System;
using System.Windows;
using System.Windows.Data;

namespace TORLELIX.SLE.View.Helpers
{
    /// <summary>
    /// Converts true to Visible and False to Collapsed
    /// </summary>
    internal class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Any value whose text parses as true or false is accepted; anything else makes bool.Parse
        /// throw.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(Visibility))
                throw new InvalidOperationException("The target must be a Visibility!");

            // Default - True = Visible, False = Collapsed
            bool visible = bool.Parse(value.ToString());
            Visibility visibility = Visibility.Collapsed;

            // If the parameter is visible, set the false state to Visible.
            if (parameter != null)
            {
                // The parameter chooses the false state by name, ignoring case, e.g. "Hidden"; a
                // parameter that is not a string reaches Enum.Parse as null and throws.
                visibility = (Visibility)Enum.Parse(typeof(Visibility), parameter as string, true);
            }

            Visibility retVal = visible ? Visibility.Visible : visibility;
            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(Visibility))
                throw new InvalidOperationException("The target must be a Visibility!");

            // Only the text "True" or "False" parses, so a converted-back Visibility value throws.
            bool visible = bool.Parse(value.ToString());

            return visible;
        }
    }
}
