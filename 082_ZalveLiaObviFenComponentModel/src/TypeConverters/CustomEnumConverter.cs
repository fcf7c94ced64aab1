using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace ZalveLia.ObviFen.ComponentModel.TypeConverters
{
    /// <summary>
    /// Shows a CustomEnum in a property grid as its selected key, with its keys as the only
    /// choices. A chosen key comes back as text, which the property descriptor proxy applies to
    /// the current CustomEnum (TypeDescriptionProviderProxy).
    /// </summary>
    public class CustomEnumConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var current = context == null || context.PropertyDescriptor == null ? null
                : context.PropertyDescriptor.GetValue(context.Instance) as CustomEnum;
            return new StandardValuesCollection(current == null ? new string[0] : current.Keys.ToArray());
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is string ? value : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var customEnum = value as CustomEnum;
            if (destinationType == typeof(string) && customEnum != null)
                return customEnum.SelectedText;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
