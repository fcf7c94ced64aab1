/*
 * Chooses a status icon from two bound values, an online flag and a SystemStatus. Convert filters
 * out design mode and unset bindings, GetImageName maps the pair to a file name, and CreateImage
 * loads that file from the relative Resource folder. Combinations without a name give null, so no
 * image is shown.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Enums;
using NORSAREX.Logger;
using System.Windows.Media.Imaging;

namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    public class SystemStatusToImageConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Returns null in the designer, so no resource image is loaded there.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return null;

            // If either binding is not yet resolved, the result is null; after this check the
            // values are cast directly, so any type other than bool and SystemStatus throws.
            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue)
                return null;

            var isOnline = (bool)values[0];
            var systemStatus = (SystemStatus)values[1];
            
            var imageName = GetImageName(isOnline, systemStatus);
            return CreateImage(imageName);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        private const string UnconnectedImageName = "Unconnected.png";
        private const string NormalModeImageName = "Closed lock green 32x32.png";
        private const string ErrorHandlingImageName = "Error orange 32x32.png";
        private const string LockoutModeImageName = "Lock out 32x32.png";
        private const string AdminModeImageName = "Open lock orange.png";

        private static string GetImageName(bool isOnline, SystemStatus systemStatus)
        {
            string imageName = null;
            // Offline takes precedence: the unconnected icon is used whatever the SystemStatus
            // value is.
            if (!isOnline)
                imageName = UnconnectedImageName;
            else
            {
                switch (systemStatus)
                {
                    // The initial and normal running states share the green lock icon, and both
                    // error states share the orange error icon; statuses not listed, such as None,
                    // leave the name null.
                    case SystemStatus.InitialState:
                    case SystemStatus.NormalRunning:
                        imageName = NormalModeImageName;
                        break;
                    case SystemStatus.InitialStateErr:
                    case SystemStatus.NormalRunningWithErr_TxErr:
                        imageName = ErrorHandlingImageName;
                        break;
                    case SystemStatus.LockedOut:
                        imageName = LockoutModeImageName;
                        break;
                    case SystemStatus.ManualWaitingInputAfterLockout:
                        imageName = AdminModeImageName;
                        break;
                }
            }
            return imageName;
        }

        private static BitmapImage CreateImage(string imageName)
        {
            // Builds a relative URI such as "Resource/Lock out 32x32.png"; a null or blank name
            // skips loading and returns null.
            if (!string.IsNullOrWhiteSpace(imageName))
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri(string.Format("Resource/{0}", imageName), UriKind.Relative);
                image.EndInit();

                return image;
            }
            return null;
        }
    }
}
