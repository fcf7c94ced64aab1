/*
 * Formats an EventInfo's Data list of number pairs as text for a one-way WPF binding; converting
 * back is not supported.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using LORLEVEX.Model.DPI.StatusEvent;

namespace SELDALOR.DeviceManager
{
    public class ParameterDataConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var l = ((EventInfo) value).Data;
            var s = new StringBuilder("{");
            foreach (var p in l)
            {
                // Each pair becomes "first:second" in the current culture, followed by a ", "
                // separator.
                s.Append(p.Item1.ToString(CultureInfo.CurrentCulture) + ":" + p.Item2.ToString(CultureInfo.CurrentCulture));
                s.Append(", ");
            }
            // Removes the trailing separator when at least one pair was written; for example,
            // pairs (1,5) and (2,7) give "{1:5, 2:7}", and an empty list gives "{}".
            if (s.Length > 2)
            {
                s.Length -= 2;
            }
            s.Append("}");
            return s.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
