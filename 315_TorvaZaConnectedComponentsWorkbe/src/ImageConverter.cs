/*
 * One-way WPF converter that turns a System.Drawing.Image into a BitmapImage by saving it to a
 * memory stream and loading that stream as the bitmap source.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    #region - using directives


    using System;
    using System.IO;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;

    #endregion - using directives

    /// <summary>
    /// Converter to convert the Image to async renderable format
    /// </summary>
    [ValueConversion(typeof(System.Drawing.Image), typeof(System.Windows.Media.ImageSource))]
    public class ImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType,
                                     object parameter,
                                     System.Globalization.CultureInfo culture)
        {
            if (value == null) { return null; }
            // A value that is not an Image throws InvalidCastException here; null has already
            // returned null.
            System.Drawing.Image image = (System.Drawing.Image)value;

            if (image != null)
            {
                BitmapImage bitmapImage = new BitmapImage();

                bitmapImage.BeginInit();

                MemoryStream memoryStream = new MemoryStream();

                // The image is saved in its original format. The stream is rewound because the
                // BitmapImage reads from the stream's current position.
                image.Save(memoryStream, image.RawFormat);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

                // The stream is left open and held by the bitmap.
                bitmapImage.StreamSource = memoryStream;
                bitmapImage.EndInit();
                return bitmapImage;
            }

            return null;
        }

        /// <summary>
        /// Converting back to the source always yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
                                         object parameter,
                                         System.Globalization.CultureInfo culture)
        {
            // No need to convert back
            return null;
        }

        #endregion
    }
}
