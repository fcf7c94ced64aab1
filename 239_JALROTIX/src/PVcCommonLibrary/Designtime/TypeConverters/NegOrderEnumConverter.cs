/*
 * Converts EnumNegOrder values to and from five literal samples built around 1234. ConvertFrom
 * trims a string and compares it with each sample, returning the matching member or throwing
 * ArgumentException. ConvertTo returns the sample for each member. All other conversions,
 * including null values, are passed to the base EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class NegOrderEnumConverter : EnumConverter
    {
        /// <summary>
        /// These are fixed literals, not resource text, so they are the same for every culture. The
        /// inner spaces in "- 1234" and "1234 -" are part of the match.
        /// </summary>
        public readonly string NEG_PAREN = "(1234)";
        public readonly string NEG_FRONT_NOSPACE = "-1234";
        public readonly string NEG_FRONT_SPACE = "- 1234";
        public readonly string NEG_BEHIND_NOSPACE = "1234-";
        public readonly string NEG_BEHIND_SPACE = "1234 -";

        public NegOrderEnumConverter()
            : base(typeof(EnumNegOrder))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Example: " - 1234 " trims to "- 1234" and becomes NEG_FRONT_SPACE. By contrast,
                // "-  1234" (two spaces) or "-1,234" matches nothing and throws below.
                string text = ((string)value).Trim();
                if (text.Length == 0)
                    throw new ArgumentException(string.Format("Invalid EnumNegOrder value: {0}", text));

                // The five samples all differ, so at most one check can succeed and their order
                // does not change the result.
                if (string.Compare(text, NEG_PAREN) == 0)
                    return EnumNegOrder.NEG_PAREN;
                if (string.Compare(text, NEG_FRONT_NOSPACE) == 0)
                    return EnumNegOrder.NEG_FRONT_NOSPACE;
                if (string.Compare(text, NEG_FRONT_SPACE) == 0)
                    return EnumNegOrder.NEG_FRONT_SPACE;
                if (string.Compare(text, NEG_BEHIND_NOSPACE) == 0)
                    return EnumNegOrder.NEG_BEHIND_NOSPACE;
                if (string.Compare(text, NEG_BEHIND_SPACE) == 0)
                    return EnumNegOrder.NEG_BEHIND_SPACE;

                throw new ArgumentException(string.Format("Invalid EnumNegOrder value: {0}", text));
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                switch ((EnumNegOrder)value)
                {
                    case EnumNegOrder.NEG_PAREN:
                        return NEG_PAREN;
                    case EnumNegOrder.NEG_FRONT_NOSPACE:
                        return NEG_FRONT_NOSPACE;
                    case EnumNegOrder.NEG_FRONT_SPACE:
                        return NEG_FRONT_SPACE;
                    case EnumNegOrder.NEG_BEHIND_NOSPACE:
                        return NEG_BEHIND_NOSPACE;
                    case EnumNegOrder.NEG_BEHIND_SPACE:
                        return NEG_BEHIND_SPACE;
                    // Reached only for a numeric value outside the five named members; the message
                    // shows that value.
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumNegOrder value: {0}", value));
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
