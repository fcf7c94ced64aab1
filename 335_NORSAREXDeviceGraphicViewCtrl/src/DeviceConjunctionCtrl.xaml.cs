/*
 * Draws a device conjunction image and two I/O plugin images, each chosen from a dependency
 * property. Any change to DeviceType, PluginType or TxPluginType goes through one shared callback
 * to Refresh, which rebuilds all three images. The constructor also calls Refresh once, so the
 * defaults (Flexi, Invalid, Invalid) are drawn before any binding applies. Image paths are
 * relative URIs built from enum value names.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using NORSAREX.Enums;

namespace NORSAREX.DeviceGraphicViewCtrl
{
    public partial class DeviceConjunctionCtrl : UserControl
    {
        public static readonly DependencyProperty DeviceTypeProperty = DependencyProperty.Register("DeviceType",
          typeof(HwType), typeof(DeviceConjunctionCtrl),
          new PropertyMetadata(HwType.Flexi, CascadingPropertyChangedCallback));

        public static readonly DependencyProperty PluginTypeProperty = DependencyProperty.Register("PluginType",
         typeof(CascadingPluginType), typeof(DeviceConjunctionCtrl),
         new PropertyMetadata(CascadingPluginType.Invalid, CascadingPropertyChangedCallback));

        public static readonly DependencyProperty TxPluginTypeProperty = DependencyProperty.Register("TxPluginType",
         typeof(CascadingPluginType), typeof(DeviceConjunctionCtrl),
         new PropertyMetadata(CascadingPluginType.Invalid, CascadingPropertyChangedCallback));

        /// <summary>
        /// {0} takes an enum value's name, so HwType.Flexi gives Resource/Flexi.PNG.
        /// </summary>
        private const string ImagePathFormat = "Resource/{0}.PNG";

        public DeviceConjunctionCtrl()
        {
            this.InitializeComponent();
            // The change callback fires only when a value changes, so without this call the images
            // for the default values would never be set.
            Refresh();
        }

        public HwType DeviceType
        {
            get { return (HwType) GetValue(DeviceTypeProperty); }
            set { SetValue(DeviceTypeProperty, value); }
        }

        public CascadingPluginType PluginType
        {
            get { return (CascadingPluginType) GetValue(PluginTypeProperty); }
            set { SetValue(PluginTypeProperty, value); }
        }

        public CascadingPluginType TxPluginType
        {
            get { return (CascadingPluginType) GetValue(TxPluginTypeProperty); }
            set { SetValue(TxPluginTypeProperty, value); }
        }

        /// <summary>
        /// All three properties share this callback, so a change to any one of them redraws every
        /// image.
        /// </summary>
        private static void CascadingPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as DeviceConjunctionCtrl;
            if (ctrl != null)
            {
                ctrl.Refresh();
            }
        }

        public void Refresh()
        {
            UpdateConjunctionImage();

            UpdateIOPluginImage(IOImage, PluginType);

            UpdateIOPluginImage(IOTxImage, TxPluginType);
        }

        private void UpdateConjunctionImage()
        {
            string imagePath = GetImagePath(ImagePathFormat, this.DeviceType.ToString());
                
            UpdateImage(this.ConjunctionImage, imagePath);
        }

        private void UpdateIOPluginImage(Image targetImg, CascadingPluginType pluginType)
        {
            string imagePath = string.Empty;
            // Only NetworkInput has an image; every other plugin type, Invalid included, leaves
            // the path empty so the image is cleared.
            if( pluginType == CascadingPluginType.NetworkInput)
            {
                imagePath = GetImagePath(ImagePathFormat, pluginType.ToString());
            }
            UpdateImage(targetImg, imagePath);
        }

        private string GetImagePath(string imagePathFormat, string imgFileName)
        {
            return string.Format(imagePathFormat, imgFileName);
        }

        private void UpdateImage(Image img, string imagePath)
        {
            // A null, empty or blank path sets Source to null, which removes any image shown
            // before.
            if(!string.IsNullOrWhiteSpace(imagePath))
            {
                img.Source = new BitmapImage(new System.Uri(imagePath, System.UriKind.Relative));
            }
            else // need to clear the image
            {
                img.Source = null;
            }
        }
    }
}
