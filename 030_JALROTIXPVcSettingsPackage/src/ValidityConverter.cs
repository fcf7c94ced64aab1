/*
 * Turns a bool binding value into the True or False string from PVcSettingsPkgStrRes. A null value
 * shows as False, any non-bool value throws on the cast, and converting back is not supported.
 */
namespace JALROTIX.PVcSettingsPackage
{
    using JALROTIX.PVcSettingsPackage;
    using System;
    using System.Windows.Data;

    public class ValidityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (null == value)
            {
                return PVcSettingsPkgStrRes.False;
            }

            return (bool)value ? PVcSettingsPkgStrRes.True : PVcSettingsPkgStrRes.False;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
