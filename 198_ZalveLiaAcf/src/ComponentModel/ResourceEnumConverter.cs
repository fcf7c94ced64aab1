using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace ZalveLia.Acf.ComponentModel
{
    /// <summary>
    /// Converts enum values to and from display text read from a resource manager. The resource
    /// key of a value is "EnumTypeName_ValueName"; a value without a resource shows its own name.
    /// </summary>
    public class ResourceEnumConverter : EnumConverter
    {
        private readonly ResourceManager _resourceManager;

        public ResourceEnumConverter(Type type, ResourceManager resourceManager)
            : base(type)
        {
            _resourceManager = resourceManager;
        }

        private string GetValueText(CultureInfo culture, object value)
        {
            string name = Enum.GetName(EnumType, value);
            if (name == null)
            {
                return Convert.ToString(value, culture);
            }
            string text = null;
            try
            {
                text = _resourceManager == null ? null : _resourceManager.GetString(EnumType.Name + "_" + name, culture);
            }
            catch (MissingManifestResourceException)
            {
            }
            return string.IsNullOrEmpty(text) ? name : text;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && EnumType.IsInstanceOfType(value))
            {
                return GetValueText(culture, value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                foreach (object item in Enum.GetValues(EnumType))
                {
                    if (string.Equals(GetValueText(culture, item), text, StringComparison.CurrentCulture))
                    {
                        return item;
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// The values of an enum type with their display text, through the converter the type names.
        /// </summary>
        public static List<KeyValuePair<Enum, string>> GetValues(Type enumType)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(enumType);
            List<KeyValuePair<Enum, string>> values = new List<KeyValuePair<Enum, string>>();
            foreach (Enum item in Enum.GetValues(enumType))
            {
                values.Add(new KeyValuePair<Enum, string>(item, converter.ConvertToString(null, CultureInfo.CurrentUICulture, item)));
            }
            return values;
        }
    }
}
