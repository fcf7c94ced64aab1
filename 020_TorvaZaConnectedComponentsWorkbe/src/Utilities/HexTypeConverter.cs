using System;
using System.ComponentModel;
using System.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// Shows an integer property as hexadecimal ("0x1F") and reads it back, with or without the
    /// "0x" prefix, into the property's own integer type.
    /// </summary>
    public class HexTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2);
            ulong number = ulong.Parse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            Type target = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : typeof(int);
            return Convert.ChangeType(number, target, CultureInfo.InvariantCulture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType().IsPrimitive)
                return string.Format(CultureInfo.InvariantCulture, "0x{0:X}", value);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
