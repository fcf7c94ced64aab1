/*
 * Maps EnumValueType members to and from the type names used in property descriptions, through the
 * TypeConverter framework. ConvertFrom trims the input and matches it exactly, case included.
 * ConvertTo handles only string targets and passes other targets and null values to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace JALROTIX.PVcSettingsPackage.Communication.CommXmlParser
{
    internal class EnumValueTypeConverter : EnumConverter
    {
        public const string XS_STRING = "xs-string";
        public const string XS_BOOLEAN = "xs-boolean";
        public const string XS_UNSIGNEDINT = "xs-unsignedInt";
        public const string XS_UNSIGNEDLONG = "xs-unsignedLong";
        public const string SEQUENCE = "sequence";
        /// <summary>
        /// Because the input is trimmed first, an empty or whitespace-only string maps to NONE.
        /// </summary>
        public const string NONE = "";

        public EnumValueTypeConverter()
            : base(typeof(EnumValueType))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var stringValue = value as string;
            if (stringValue != null)
            {
                // For example, " xs-boolean " becomes XS_BOOLEAN, while "XS-BOOLEAN" reaches the
                // default case and throws, because string switches are case-sensitive.
                var text = stringValue.Trim();
                switch (text)
                {
                    case XS_STRING:
                        return EnumValueType.XS_STRING;
                    case XS_BOOLEAN:
                        return EnumValueType.XS_BOOLEAN;
                    case XS_UNSIGNEDINT:
                        return EnumValueType.XS_UNSIGNEDINT;
                    case XS_UNSIGNEDLONG:
                        return EnumValueType.XS_UNSIGNEDLONG;
                    case SEQUENCE:
                        return EnumValueType.SEQUENCE;
                    case NONE:
                        return EnumValueType.NONE;
                    default:
                        // Unlisted text throws here rather than falling back to EnumConverter's
                        // parsing of member names.
                        throw new ArgumentException(string.Format("Invalid EnumValueType value: {0}", text));
                }
            }
            // Input that is not a string, such as a number, is left to EnumConverter.
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                var enumValueType = (EnumValueType)value;
                switch (enumValueType)
                {
                    case EnumValueType.XS_STRING:
                        return XS_STRING;
                    case EnumValueType.XS_BOOLEAN:
                        return XS_BOOLEAN;
                    case EnumValueType.XS_UNSIGNEDINT:
                        return XS_UNSIGNEDINT;
                    case EnumValueType.XS_UNSIGNEDLONG:
                        return XS_UNSIGNEDLONG;
                    case EnumValueType.SEQUENCE:
                        return SEQUENCE;
                    case EnumValueType.NONE:
                        return NONE;
                    default:
                        // Reached by a numeric value outside the defined members.
                        throw new ArgumentException(string.Format("Invalid EnumAlignment value: {0}", value));
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
