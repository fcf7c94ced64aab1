/*
 * Converts between IAcfValue objects and their text for WPF bindings. Convert shows an IAcfValue
 * through its ToString and anything else, null included, as an empty string, while ConvertBack
 * wraps whatever the target sends in a new AcfValue.
 */
#pragma warning disable 1591

namespace ZalveLia.ObviFen.Workbench.DeviceView
{
    using System;
    using System.Globalization;

    using ZalveLia.Acf.Control;
    using ZalveLia.Workbench.Wpf.Utility;

    public class AcfValueConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // special purpose converter: if Bound to an IAcfValue
            var converted = value as IAcfValue;
            if (converted != null)
                return converted.ToString();
            return string.Empty;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return new AcfValue(value);
        }

        #endregion
    }
}
