/*
 * Picks the device body picture from three bound values: hardware type, cascading plugin type and
 * cascaded index. A new BitmapImage is built from a pack-style component path on every call, and
 * input of any other shape returns null.
 */
using System;
using System.Linq;
using System.Windows.Data;
using NORSAREX.Enums;
using System.Windows.Media.Imaging;

namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    public class PluginTypeToImageSourceConverter : IMultiValueConverter
    {
        private const string DeviceBodyImage = @"/NORSAREX.DeviceGraphicViewCtrl;component/Resource/DeviceBody.PNG";
        private const string DeviceBodyCascadingImage = @"/NORSAREX.DeviceGraphicViewCtrl;component/Resource/DeviceBody_Cascading.PNG";

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null && values.Count() == 3
                && values[0] is HwType && values[1] is CascadingPluginType && values[2] is int)
            {
                var lcType = (HwType)values[0];
                var cascadingPluginType = (CascadingPluginType)values[1];
                var cascadedIndex = (int)values[2];
                // The plain body is shown for hardware type B, or for index 1 with no cascading
                // plugin (NullPlugin or NotDefined). For example, a non-B device with NullPlugin
                // at index 2, or with a defined plugin at index 1, gets the cascading body.
                if (lcType== HwType.B || ((cascadingPluginType == CascadingPluginType.NullPlugin || cascadingPluginType == CascadingPluginType.NotDefined) 
                    && cascadedIndex == 1))
                {
                    return new BitmapImage(new Uri(DeviceBodyImage, UriKind.RelativeOrAbsolute));
                }

                return new BitmapImage(new Uri(DeviceBodyCascadingImage, UriKind.RelativeOrAbsolute));
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
