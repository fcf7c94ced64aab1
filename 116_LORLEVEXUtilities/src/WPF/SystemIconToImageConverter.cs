using System;
using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Converts a parameter string into a <see cref="BitmapSource"/> from the
    /// <see cref="System.Drawing.SystemIcons"/> static class. For example:
    /// "Error" returns the BitmapSource from the <see cref="SystemIcons.Error"/>.
    /// </summary>
    [ValueConversion(typeof(string), typeof(BitmapSource))]
    public class SystemIconToImageConverter : IValueConverter
    {
        public object Convert(object value, Type type,
          object parameter, System.Globalization.CultureInfo culture)
        {
            // parameter must name a public static SystemIcons property, such as "Error". Any other
            // name makes GetProperty return null, which then throws.
            return Imaging.CreateBitmapSourceFromHIcon(
                ((Icon)typeof(SystemIcons).GetProperty(
                    parameter.ToString(), BindingFlags.Public | BindingFlags.Static).
                    GetValue(null, null)).Handle,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
        }

        public object ConvertBack(object value, Type type,
          object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
