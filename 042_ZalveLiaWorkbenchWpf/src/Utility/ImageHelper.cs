/*
 * Converts System.Drawing icons, bitmaps and images into WPF image sources, and resizes icons into
 * Bitmaps. Icons go through their native handle. Bitmaps go through a GDI HBITMAP that is deleted
 * after conversion. The sized variants first build a resized Icon or Bitmap, convert it, then
 * dispose it. ConvertIconToBitmap takes another route: it saves the icon to a stream, decodes its
 * frames with WPF, picks one by width, and re-encodes that frame as PNG to load a Bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZalveLia.Workbench.Wpf.Utility
{
	public static class ImageHelper
    {
        #region Convert methods

        /// <summary>
        /// Returns null when the path does not exist, instead of throwing.
        /// </summary>
        public static ImageSource ConvertIconToImageSource(string iconPath)
        {
            ImageSource imageSource = null;
            if (File.Exists(iconPath))
            {
                using (var icon = new Icon(iconPath))
                {
                    imageSource = ConvertIconToImageSource(icon);
                }

            }
            return imageSource;
        }

		public static ImageSource ConvertIconToImageSource(Icon icon)
        {
            ImageSource imageSource = null;
            if (icon != null)
            {
                // Int32Rect.Empty takes the whole icon, and FromEmptyOptions keeps its native
                // size.
                imageSource = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            return imageSource;
        }

        /// <summary>
        /// Icon(icon, size) picks the image in the icon that best matches the requested size. That
        /// temporary icon is disposed once the BitmapSource is built.
        /// </summary>
        public static BitmapSource ConvertIconToBitmapSourceWithSize(Icon icon, System.Drawing.Size size)
        {
            using (var sizedIcon = new Icon(icon, size))
            {
                return ConvertIconToBitmapSource(sizedIcon);
            }
        }

		public static BitmapSource ConvertIconToBitmapSource(Icon icon)
        {
            BitmapSource bitmapSource = null;
            if (icon != null)
            {
                bitmapSource = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            return bitmapSource;
        }

	    /// <summary>
	    /// A null bitmap returns null. Otherwise the bitmap is scaled to exactly the given size,
	    /// for example 16x16, before conversion.
	    /// </summary>
	    public static BitmapSource CreateBitmapSourceFromBitmapWithSize(Bitmap originalBmp, System.Drawing.Size size)
	    {
            BitmapSource bitmapSource = null;
            if (originalBmp != null)
            {
                using (var bitmap = new Bitmap(originalBmp, size))
	            {
		            bitmapSource = CreateBitmapSourceFromBitmap(bitmap);
	            }
            }
            return bitmapSource;
            
	    }

	    public static BitmapSource CreateBitmapSourceFromBitmap(Bitmap bitmap)
	    {
            BitmapSource bmSource = null;
            if (bitmap != null)
            {
                // GetHbitmap allocates a GDI object that the caller must free. The finally block
                // deletes it even when conversion throws.
                IntPtr hBitmap = bitmap.GetHbitmap();
                try
                {
                    // IntPtr.Zero means no palette is passed.
                    bmSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero,
                                                                    Int32Rect.Empty,
                                                                    BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    NativeMethods.DeleteObject(hBitmap);
                }
            }
            return bmSource;
	    }

	    public static ImageSource ConvertDrawingImageToWpfImageSource(Image image)
        {
            ImageSource imageSource = null;
            if (image != null)
            {
                // Copies any Image, such as a Metafile, into a Bitmap so the HBITMAP path can
                // convert it.
                Bitmap bm = new Bitmap(image);
                imageSource = ImageHelper.CreateBitmapSourceFromBitmap(bm);
            }
            return imageSource;
        }

        #endregion

        #region Resize methods

        /// <summary>
        /// size is the wanted pixel width. A null icon throws on Save.
        /// </summary>
        public static Bitmap ConvertIconToBitmap(Icon icon, int size)
        {
            //Transform the original icon
            using (MemoryStream iconStream = new MemoryStream())
            {
                icon.Save(iconStream);
                // Rewinds the stream so the decoder reads the saved icon from its start.
                iconStream.Seek(0, SeekOrigin.Begin);
                BitmapDecoder decoder = BitmapDecoder.Create(iconStream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.Default);
                BitmapFrame frame = GetFrame(decoder, size);
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(frame);
                using (MemoryStream bitmapStream = new MemoryStream())
                {
                    encoder.Save(bitmapStream);
                    bitmapStream.Seek(0, SeekOrigin.Begin);
                    using (Bitmap decoded = new Bitmap(bitmapStream))
                    {
                        // Returns a copy because a Bitmap loaded from a stream depends on that
                        // stream. The copy stays valid after decoded and bitmapStream are
                        // disposed.
                        return new Bitmap(decoded);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the narrowest frame at least size pixels wide, else the widest. For frames of
        /// 16, 32 and 48 pixels, size 24 gives 32 and size 64 gives 48. A decoder with no frames
        /// makes Last throw.
        /// </summary>
        private static BitmapFrame GetFrame(BitmapDecoder decoder, int size)
        {
            var frames = decoder.Frames.OrderBy(f => f.PixelWidth).ToList();
            foreach (BitmapFrame f in frames)
            {
                if (f.PixelWidth >= size)
                {
                    return f;
                }
            }
            return frames.Last();
        }
        #endregion
    }
}
