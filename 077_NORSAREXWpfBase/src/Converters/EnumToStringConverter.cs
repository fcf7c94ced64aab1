using System;
using System.Globalization;
using System.Windows.Data;
using NORSAREX.Globalization;

namespace NORSAREX.WpfBase.Converters
{
    /// <summary>
    /// Shows an enum member as its text for the user ("TypeName_Member" in EnumRes), or its name
    /// when it has none; other values as their string.
    /// </summary>
    public class EnumToStringConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            if (!value.GetType().IsEnum)
            {
                return value.ToString();
            }
            return EnumRes.ResourceManager.GetString(value.GetType().Name + "_" + value, EnumRes.Culture) ?? value.ToString();
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
