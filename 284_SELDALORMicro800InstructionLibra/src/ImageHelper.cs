namespace SELDALOR.Micro800.InstructionLibrary
{
    using System;
    using System.Drawing;
    using System.Resources;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;
    using Bitmap = System.Drawing.Bitmap;

    /// <summary>
    /// Provides helper methods for image resolution.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Creates a bitmap source from the given bitmap.
        /// </summary>
        /// <param name="bitmap">The base bitmap.</param>
        /// <returns><see cref="BitmapSource"/></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "jdoe - 4/13/2012 - bitmap is disposed in the finally clause, but the analyzer does not see this.")]
        public static BitmapSource CreateBitmapSourceFromBitmap(Bitmap bitmap)
        {
            BitmapSource bitmapSource = null;

            if (bitmap != null)
            {
                // Magenta is treated as the transparency key, so any truly magenta pixels
                // disappear.
                bitmap.MakeTransparent(System.Drawing.Color.Magenta);
                // GetHbitmap makes a GDI handle that WPF does not own, so it must be freed by
                // hand.
                IntPtr hBitmap = bitmap.GetHbitmap(System.Drawing.Color.Magenta);
                try
                {
                    bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                          hBitmap,
                          IntPtr.Zero,
                          Int32Rect.Empty,
                          BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    // Runs even if the conversion throws, so the GDI handle is never leaked.
                    NativeMethods.DeleteObject(hBitmap);
                }
            }
            // A null bitmap gives a null result, not an exception.
            return bitmapSource;
        }

        /// <summary>
        /// Converts the specified icon to bitmap source
        /// </summary>
        /// <param name="icon">The icon which is converted to bitmap</param>
        /// <param name="size">The bitmap size</param>
        public static BitmapSource ConvertIconToBitmapSource(Icon icon, int size)
        {
            BitmapSource iconImageSource = null;
            if (icon != null)
            {
                // Only the top-left size-by-size area of the icon is taken; for 32 that is a 32x32
                // rectangle at the origin.
                iconImageSource = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, new Int32Rect(0, 0, size, size), BitmapSizeOptions.FromEmptyOptions());
            }

            return iconImageSource;
        }
    }
}
