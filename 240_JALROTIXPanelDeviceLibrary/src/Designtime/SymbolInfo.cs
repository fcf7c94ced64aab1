/*
 * Holds one selectable symbol: a title, a category, and an image path whose setter loads the file
 * into a WriteableBitmap for display. Loading reads the whole file into memory, then makes pixels
 * of one exact colour transparent in 32-bit images.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.IO;
using System.Windows;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    public class SymbolInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Title
        {
            get;
            set;
        }

        private string _picture;
        public string Picture
        {
            get
            {
                return _picture;
            }
            // Raises the Picture notification first, then tries to load the image. If loading
            // fails, PictureWriteable keeps its previous bitmap and no PictureWriteable change is
            // raised.
            set
            {
                _picture = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Picture"));
                }

                try
                {
                    PictureWriteable = new WriteableBitmap(GetBitmapImage(_picture));

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("PictureWriteable"));
                    }
                }
                catch
                {
                    // An image that cannot be decoded must not crash the UI.
                }
            }
        }

        /// <summary>
        /// Only Bgr32 and Bgra32 are processed; other formats are returned unchanged. Here
        /// bytesPerPixel is (32+7)/8 = 4, so a 10-pixel-wide row has a stride of 40 and pixel (x,
        /// y) starts at y*40 + 4x. Bytes are in B, G, R, A order. A pixel whose R, G and B equal
        /// 216, 72 and 248 gets alpha 0.
        /// </summary>
        private BitmapSource CreateTransparency(BitmapSource source)
        {
            if (!(source.Format == PixelFormats.Bgra32 ||
                source.Format == PixelFormats.Bgr32))
            {
                return source;
            }

            int bytesPerPixel = (source.Format.BitsPerPixel + 7) / 8;
            int stride = bytesPerPixel * source.PixelWidth;

            byte[] pixels = new byte[stride * source.PixelHeight];
            source.CopyPixels(pixels, stride, 0);

            for (int y = 0; y < source.PixelHeight; y++)
            {
                for (int x = 0; x < source.PixelWidth; x++)
                {
                    int pixcel = y * stride + bytesPerPixel * x;
                    if (pixels[pixcel + 2] == 216 && pixels[pixcel + 1] == 72 && pixels[pixcel] == 248)
                    {
                        pixels[pixcel + 3] = 0;
                    }
                }
            }

            // The output is always Bgra32, so for a Bgr32 source the fourth byte of each pixel is
            // read as alpha.
            return BitmapSource.Create(
                source.PixelWidth, source.PixelHeight,
                source.DpiX, source.DpiY,
                PixelFormats.Bgra32,
                null, pixels, stride);
        }

        private BitmapSource GetBitmapImage(string picture)
        {
            var bi = new BitmapImage();
            bi.BeginInit();
            bi.StreamSource = new FileStream(picture, FileMode.Open, FileAccess.Read);
            bi.CacheOption = BitmapCacheOption.OnLoad; // make sure the file stays open only during the init.
            bi.EndInit();
            bi.StreamSource.Dispose();

            BitmapSource image = CreateTransparency(bi);
            return image;
        }

        public string Category
        {
            get;
            set;
        }

        public WriteableBitmap PictureWriteable
        {
            get;
            set;
        }
    }
}
