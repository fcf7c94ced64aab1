/*
 * Shared base for template sources: it declares the control and identity members each source
 * supplies, and it provides shell services and tree-node icons. The style manager and the solution
 * are fetched from the shell on first use and kept in static fields shared by all sources, while
 * the VS solution is cached per instance. Icons are converted from the 16x16 image list once per
 * image index and then served from a static cache.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.VsxBase.Properties;

using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Wpf.Utility;

using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.PlatformUI;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZalveLia.Workbench.DeviceView.Sources
{
    public abstract class BaseTemplateSource : ObservablePart, IWbDataTemplateSource
    {
        /// <summary>
        /// Maps an image index to its converted icon; entries are added on first conversion and
        /// never removed.
        /// </summary>
        private static readonly Dictionary<int, BitmapSource> _images = new Dictionary<int, BitmapSource>();

        private static IAcfStyleManager _styleManager;
        protected static IAcfStyleManager StyleManager
        {
            get
            {
                if (_styleManager == null)
                {
                    _styleManager = (IAcfStyleManager)AcfShell.Shell.GetService(typeof(IAcfStyleManager));
                }
                return _styleManager;
            }
        }

        protected static IAcfSolution Solution
        {
            get
            {
                if (_solution == null)
                {
                    _solution = (IAcfSolution)AcfShell.Shell.GetService(typeof(IAcfSolution));
                }
                return _solution;
            }
        }

        public abstract Control GetUserControl();

        /// <summary>
        /// Returns no control for a given element unless a subclass overrides it.
        /// </summary>
        public virtual System.Windows.Controls.Control GetUserControl(object element)
        {
            return null;
        }

        public abstract Guid SourceId { get; }

        public abstract Guid ParentSourceId
        {
            get;
        }

        protected BaseTemplateSource()
        {
        }

        public static BitmapSource GetBitmapSource(IAcfElement element)
        {
            // A null result from FindTreeNode passes the cast and yields a null icon.
            var treeNode = (AcfTreeNode)Solution.FindTreeNode(element);

            return GetNodeBitmapSource(treeNode);
        }

        public static BitmapSource GetNodeBitmapSource(AcfTreeNode node)
        {
            if (node == null)
            {
                return null;
            }

            var index = node.ImageIndex;
            if (_images.ContainsKey(index))
            {
                return _images[index];
            }
            var imageList = StyleManager.GetImageList16x16();
            // An index past the end of the list yields null without caching; for example, index 10
            // in a list of 10 images.
            if (imageList.Images.Count <= node.ImageIndex)
            {
                return null;
            }
            var bitmap = (System.Drawing.Bitmap)imageList.Images[node.ImageIndex];
            // Converts the WinForms bitmap to a WPF bitmap source and caches it under its index.
            var bitmapSource = ImageHelper.CreateBitmapSourceFromBitmap(bitmap);
            _images[index] = bitmapSource;

            return bitmapSource;
        }


        public IVsSolution VsSolution
        {
            get
            {
                if (_vsSolution == null)
                {
                    _vsSolution = (IVsSolution)AcfShell.Shell.GetService(typeof(IVsSolution));
                }
                return _vsSolution;
            }
        }

        private static IAcfSolution _solution;
        private IVsSolution _vsSolution;

        public virtual System.Type CamProjectType
        {
            get
            {
                // Virtual so that derived sources can name a different project type.
                return typeof(IAcfCamProject);
            }
        }
    }
}
