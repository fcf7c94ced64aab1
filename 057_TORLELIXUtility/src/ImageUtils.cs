/*
 * Renders a WPF element to a PNG file, stacks image files vertically into one image, and crops a
 * rectangle out of an image file, logging each step. VerticalCombineImages first asks
 * CaculateCombineImageSize for the canvas size, then opens every file again to draw it. Every
 * method is static and writes straight to the path it is given. The only shared state is the
 * lazily created logger and the mutable DefaultDpi field.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TORLELIX.Logger;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace TORLELIX.Utility
{
    /// <summary>
    /// Image Utils
    /// </summary>
    public class ImageUtils
    {
        #region Properties

        private static GSRLogger logger_;

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>The logger.</value>
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    // Inside this getter the declaring type is ImageUtils, so log entries are
                    // tagged with this class.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Sets the rendering resolution for CreateBitmapFromVisual: at 96, one WPF
        /// device-independent unit becomes one pixel. The field is public and writable, so changing
        /// it affects every later render.
        /// </summary>
        public static float DefaultDpi = 96f;
        #endregion
        public static void GetSystemDpi(out float xDpi, out float yDpi)
        {
            // A Graphics for the null window handle reports the desktop's DPI, and it is disposed
            // as soon as both values are read.
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                xDpi = graphics.DpiX;
                yDpi = graphics.DpiY;
            }
        }
        /// <summary>
        /// 根据可视化控件创建图片
        /// </summary>
        /// <param name="visualTarget">可视化控件</param>
        /// <param name="imageFullName">图片全名</param>
        public static void CreateBitmapFromVisual(Visual visualTarget, string imageFullName)
        {
            // Invalid input returns silently without logging, so the caller cannot tell that no
            // file was written.
            if (visualTarget == null || string.IsNullOrWhiteSpace(imageFullName))
            {
                return;
            }
            var uiElement1 = visualTarget as UIElement;
            if (uiElement1 == null)
            {
                return;
            }

            Logger.DebugFormat("CreateBitmapFromVisual start: imageFullName[{0}].", imageFullName);
            //按指定要求渲染目标
            var size = uiElement1.RenderSize;
            // A zero size, such as an element that was never laid out, also returns silently,
            // because RenderTargetBitmap needs positive pixel dimensions.
            if (size.Width == 0 || size.Height == 0)
            {
                return;
            }
            // The size is truncated, not rounded: a RenderSize of 300.7 by 200.2 gives a 300 by
            // 200 bitmap. Pbgra32 keeps transparent areas transparent.
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height,
                DefaultDpi, DefaultDpi, PixelFormats.Pbgra32);
            Logger.DebugFormat("CreateBitmapFromVisual : renderTargetBitmap.Render().");
            // Render runs before the try block, so exceptions it throws reach the caller
            // unwrapped.
            renderTargetBitmap.Render(uiElement1);
            //将位图编码为 PNG
            PngBitmapEncoder pngEncoder = new PngBitmapEncoder();
            //将 BitmapFrame（从 renderTargetBitmap 创建）添加到 PngBitmapEncoder 对象。
            try
            {
                //在 BitmapFrame 中添加 BitmapSource (renderTargetBitmap)
                pngEncoder.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
                // File.Create replaces any existing file at that path.
                using (var fileStream = File.Create(imageFullName))
                {
                    Logger.DebugFormat("CreateBitmapFromVisual : pngEncoder.Save().");
                    pngEncoder.Save(fileStream);
                }
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("'{0}' file can not be created.", imageFullName);
                // The new Exception carries only the message, so callers see neither the original
                // exception type nor its stack trace.
                throw new Exception(ex.Message);
            }
            Logger.DebugFormat("CreateBitmapFromVisual end.");
        }

        /// <summary>
        /// 垂直方向合并图片
        /// </summary>
        /// <param name="originalImages">原始图片集合</param>
        /// <param name="combineImageName">合并后的图片全名</param>
        public static void VerticalCombineImages(FileInfo[] originalImages, string combineImageName)
        {
            bool isFirstImage = true;
            // The canvas is as wide as the widest image and as tall as all heights added together.
            // For example, images of 100×50 and 80×30 give a 100×80 canvas.
            int combineImageWidth = 0;
            int combineImageHeight = 0;
            //计算合并后图片的总尺寸
            CaculateCombineImageSize(originalImages, out combineImageWidth, out combineImageHeight, true);
            Logger.DebugFormat("VerticalCombineImages start: combineImageName[{0}].", combineImageName);
            // After the Clear below, any area a narrower image does not cover stays transparent,
            // such as the 20-pixel strip to the right of an 80-wide image on a 100-wide canvas.
            using (Bitmap mapTotal = new Bitmap(combineImageWidth, combineImageHeight))
            {
                using (Graphics graph = Graphics.FromImage(mapTotal))
                {
                    //设置graph由透明度
                    graph.Clear((System.Drawing.Color.Transparent));
                    // Each file is opened a second time here, so the files must not change between
                    // the sizing pass and this drawing pass. Array order is the top-to-bottom
                    // order.
                    foreach (FileInfo info in originalImages)
                    {
                        Logger.DebugFormat("VerticalCombineImages : image name[{0}].", info.FullName);
                        using (System.Drawing.Image img = System.Drawing.Image.FromFile(info.FullName))
                        {
                            if (isFirstImage)
                            {
                                graph.DrawImage(img, new System.Drawing.Point(0, 0));
                                // combineImageHeight now serves as the running y offset. After a
                                // 100×50 image it is 50, so the next image is drawn at y=50 and
                                // the offset grows by that image's height.
                                combineImageHeight = img.Height;
                                isFirstImage = false;
                            }
                            else
                            {
                                graph.DrawImage(img, new System.Drawing.Point(0, combineImageHeight));
                                combineImageHeight = combineImageHeight + img.Height;
                            }
                        }
                    }
                    // Only a path is passed, so the file extension does not choose the encoder.
                    mapTotal.Save(combineImageName);
                }
            }
            Logger.DebugFormat("VerticalCombineImages end.");
        }

        /// <summary>
        /// 计算一组图片合并之后的宽高
        /// </summary>
        /// <param name="originalImages">图片集合</param>
        /// <param name="combineImageWidth">图片合并后的宽</param>
        /// <param name="combineImageHeight">图片合并后的高</param>
        /// <param name="isVerticalCombine">true-垂直方向合并；false-水平方向合并</param>
        private static void CaculateCombineImageSize(FileInfo[] originalImages, out int combineImageWidth,
            out int combineImageHeight, bool isVerticalCombine)
        {
            // Both outputs start at zero, so a null array yields a 0 by 0 size.
            combineImageWidth = 0;
            combineImageHeight = 0;
            if (originalImages == null)
            {
                return;
            }
            foreach (FileInfo info in originalImages)
            {
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(info.FullName))
                {
                    // Vertical stacking takes the largest width and sums the heights. Horizontal
                    // stacking does the reverse: 100×50 and 80×30 side by side give 180×50.
                    if (isVerticalCombine)
                    {
                        combineImageWidth = img.Width > combineImageWidth ? img.Width : combineImageWidth;
                        combineImageHeight = combineImageHeight + img.Height;
                    }
                    else
                    {
                        combineImageHeight = img.Height > combineImageHeight ? img.Height : combineImageHeight;
                        combineImageWidth = combineImageWidth + img.Width;
                    }
                }
            }
        }

        /// <summary>
        /// 截取图片
        /// </summary>
        /// <param name="originalImageName">原始图片全名</param>
        /// <param name="croppingImageName">截取后图片全名</param>
        /// <param name="croppingRectangle">截取的区域</param>
        public static void CropImage(string originalImageName, string croppingImageName, System.Drawing.Rectangle croppingRectangle)
        {
            System.Drawing.Rectangle cropRect = new System.Drawing.Rectangle(croppingRectangle.X, croppingRectangle.Y, croppingRectangle.Width,
                croppingRectangle.Height);

            Logger.DebugFormat("CropImage start: originalImageName[{0}] croppingImageName[{1}].", originalImageName, croppingImageName);
            // The target takes the crop's size, and the source region is drawn onto the whole
            // target in pixel units, so the scale stays 1:1. For example, cropRect (10,20,100,50)
            // copies source pixels x 10–109 and y 20–69. Any part of the rectangle outside the
            // source stays transparent.
            using (Bitmap target = new Bitmap(cropRect.Width, cropRect.Height))
            {
                using (Bitmap source = System.Drawing.Image.FromFile(originalImageName) as Bitmap)
                {
                    using (Graphics g = Graphics.FromImage(target))
                    {
                        g.DrawImage(source, new System.Drawing.Rectangle(0, 0, target.Width, target.Height), cropRect,
                            System.Drawing.GraphicsUnit.Pixel);
                        Logger.DebugFormat("CropImage : Bitmap.Save().");
                        // The source is still open at this point, and Image.FromFile keeps its
                        // file locked until disposal, so croppingImageName must be a different
                        // path from originalImageName.
                        target.Save(croppingImageName);
                    }
                }
            }
            Logger.DebugFormat("CropImage end.");
        }
    }
}
