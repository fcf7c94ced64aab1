/*
 * Turns a System.Drawing image into a WPF image source for bindings. Converting back returns null
 * when IsNull holds for the value and otherwise throws NotSupportedException.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Windows;
using System.Globalization;

namespace LORLEVEX.Utilities.WPF
{
    public class WinFormToWpfImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a System.Drawing.Image fails this cast with
            // InvalidCastException.
            var image = (Image)value;

            if (image.IsNull())
                return null;

            return image.GetImageSource();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (((BitmapImage)value).IsNull())
                return null;

            throw new NotSupportedException();
        }
    }
}
