/*
 * WPF binding converter that turns an AcfReadWriteAccess value into the pack URI text of a
 * matching icon, and works in one direction only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Model
{
    public class ReadWriteAccessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not an AcfReadWriteAccess, null included, converts to null.
            return (value is AcfReadWriteAccess) ? GetURI((AcfReadWriteAccess)value) : null;
        }

        private string GetURI(AcfReadWriteAccess access)
        {
            switch (access)
            {
                case AcfReadWriteAccess.ReadOnly:
                    return @"/ZalveLia.ObviFen.Workbench.DeviceView;Component/Resources/Read.png";
                case AcfReadWriteAccess.WriteOnly:
                    return @"/ZalveLia.ObviFen.Workbench.DeviceView;Component/Resources/Write.png";
                case AcfReadWriteAccess.ReadWrite:
                    return @"/ZalveLia.ObviFen.Workbench.DeviceView;Component/Resources/ReadWrite.png";
                // An enum value outside the three handled cases gives an empty string, not null.
                default:
                    return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back throws, so any binding that uses this converter must not write
            // values back to the source.
            throw new NotSupportedException();
        }
    }
}
