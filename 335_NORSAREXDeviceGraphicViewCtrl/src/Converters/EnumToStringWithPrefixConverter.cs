/*
 * Extends the enum-to-text conversion by putting the converter parameter, when it is a non-blank
 * string, on its own line above the base text; otherwise the base result passes through unchanged.
 */
using System;
using System.Text;
using NORSAREX.WpfBase.Converters;

namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    public class EnumToStringWithPrefixConverter : EnumToStringConverter
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object coreValue = base.Convert(value, targetType, parameter, culture);

            var prefix = parameter as string;
            if (!string.IsNullOrWhiteSpace(prefix))
            {
                coreValue = prefix + Environment.NewLine + coreValue;
            }

            return coreValue;
        }
    }
}
