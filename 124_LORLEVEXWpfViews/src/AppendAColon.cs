/*
 * Value converter that appends the localized colon resource to string values for display.
 * Non-string values, including null, pass through unchanged, and ConvertBack is not supported.
 */
using System.Globalization;
using System.Windows.Data;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews
{
    public class AppendAColon : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            string convertString = string.Empty;

            if (value is string == false)
            {
                return value;
            }

            convertString = (string)value;
            return string.Concat(convertString, Properties.Resources.Colon);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
