/*
 * One-way WPF converter that turns an IAcfElement into its 16x16 tree icon. It finds the element's
 * tree node in the solution, uses the node's ImageIndex to pick from the style manager's 16x16
 * image list and converts that GDI bitmap to a BitmapSource. Both services are fetched from the
 * shell on first use and cached. A value that is not an element, an element without a node, or an
 * index past the list yields null.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Wpf.Utility;

namespace ZalveLia.Workbench.DeviceView
{
    public class ElementImageSourceConverter : IValueConverter
    {
        private IAcfStyleManager _styleManager;
        private IAcfSolution _solution;

        protected IAcfStyleManager StyleManager
        {
            get
            {
                // Looked up on first access and then reused by every later conversion.
                if (_styleManager == null)
                    _styleManager = (IAcfStyleManager)AcfShell.Shell.GetService(typeof(IAcfStyleManager));
                return _styleManager;
            }
        }

        protected IAcfSolution Solution
        {
            get
            {
                if (_solution == null)
                    _solution = (IAcfSolution)AcfShell.Shell.GetService(typeof(IAcfSolution));
                return _solution;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var element = value as IAcfElement;
            if (element != null)
                return GetBitmapSource(element);

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only source-to-target conversion is supported; a two-way binding throws here.
            throw new NotSupportedException();
        }

        protected BitmapSource GetBitmapSource(IAcfElement element)
        {
            // The cast requires FindTreeNode to return an AcfTreeNode.
            var node = (AcfTreeNode)Solution.FindTreeNode(element);
            if (node == null)
                return null;

            var imageIndex = node.ImageIndex;
            var imageList = StyleManager.GetImageList16x16();
            // Example: with 10 images (indices 0 to 9), ImageIndex 10 returns null instead of
            // indexing past the list.
            if (imageList.Images.Count <= imageIndex)
                return null;

            var bitmap = (Bitmap)imageList.Images[imageIndex];
            var img = ZalveLia.Workbench.Wpf.Utility.ImageHelper.CreateBitmapSourceFromBitmap(bitmap);
            return img;
        }
    }
}
