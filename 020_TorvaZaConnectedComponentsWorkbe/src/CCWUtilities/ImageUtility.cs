using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Loads images for WPF views.
    /// </summary>
    public static class ImageUtility
    {
        /// <summary>
        /// The image at the URI (a pack URI for a resource), decoded at the given size and frozen so
        /// that any thread may show it.
        /// </summary>
        public static BitmapImage GetImageFromUri(Uri uri, int width, int height)
        {
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.UriSource = uri;
            image.DecodePixelWidth = width;
            image.DecodePixelHeight = height;
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();
            return image;
        }

        /// <summary>
        /// The WPF image as a WinForms (GDI+) image, through its PNG encoding.
        /// </summary>
        public static System.Drawing.Image GetImageFromPngBitmap(BitmapSource bitmap)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            var stream = new MemoryStream();
            encoder.Save(stream);
            stream.Position = 0;
            return System.Drawing.Image.FromStream(stream);
        }
    }
}
