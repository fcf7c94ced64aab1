/*
 * A XAML markup extension that opens an image from a pack URI and returns the frame best fitting
 * the requested Size, for multi-size icons.
 */
using System;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace ZalveLia.Workbench.Wpf.Controls {
    public class IconExtExtension : MarkupExtension {
        string source;
        public string Source {
            get { return source; }
            // The value is appended to the application pack prefix, so it is expected to be a path
            // starting with a slash.
            set { source = $"pack://application:,,,{value}"; }
        }
        public int Size { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            var imageDecoder = BitmapDecoder.Create(new Uri(Source), BitmapCreateOptions.DelayCreation, BitmapCacheOption.Default);
            // The smallest frame at least Size wide wins. With frames 16, 32 and 48, Size 24 gives
            // 32, and Size 64 falls through to the widest, 48.
            var imageFrames = imageDecoder.Frames.OrderBy(f => f.PixelWidth).ToList();

            for (int i = 0; i < imageFrames.Count; i++) {
                var f = imageFrames[i];
                if (f.PixelWidth >= Size) {
                    return f;
                }
            }

            return imageFrames.Last();
        }

        public IconExtExtension(string source, int size) {
            Source = source;
            Size = size;
        }
        public IconExtExtension() {
        }
    }
}
