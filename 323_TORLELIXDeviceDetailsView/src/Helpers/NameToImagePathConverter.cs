using System.Windows.Data;
using System.Windows.Media.Imaging;
using System;

namespace TORLELIX.DeviceDetailsView.Helpers
{
    public class NameToImagePathConverter : IValueConverter
    {
        /// <summary>
        /// Converts From File Name to Path.
        /// </summary>
        /// <param name="value">The File Name to convert</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">Not Implemented.</param>
        /// <param name="culture">Not Implemented.</param>
        /// <returns>The Converted Bitmap Image.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-string value throws on this cast; null or whitespace gives no image.
            string strFile = (string)(value);
            if (!string.IsNullOrWhiteSpace(strFile))
            {
                // The name is resolved as a relative URI under Resources, so the image file must
                // sit in that folder relative to the application.
                string relativePath = @"Resources/" + strFile;
                BitmapImage bmapImg = new BitmapImage();
                bmapImg.BeginInit();
                bmapImg.UriSource = new Uri(relativePath, UriKind.Relative);
                bmapImg.EndInit();
                return bmapImg;
            }
            return null;
        }

        /// <summary>
        /// Not Implemented.
        /// </summary>
        /// <param name="value">System.Windows.Media.Imaging.BitmapImage.</param>
        /// <param name="targetType">Not Implemented.</param>
        /// <param name="parameter">Not Implemented.</param>
        /// <param name="culture">Not Implemented.</param>
        /// <returns>Not Implemented.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way; a two-way binding that writes back throws.
            throw new NotImplementedException();
        }
    }
}
