/*
 * Converts EnumNegativeNumberFormats values to and from five labels read from
 * PVcCommonLibraryStrRes. ConvertFrom trims incoming text and tests the labels in field order,
 * returning the first member whose label matches. It throws ArgumentException for blank or
 * unmatched text. ConvertTo returns the label field for each member, so its output is the text
 * ConvertFrom looks for. Anything other than a string source, or a non-null value going to string,
 * is handled by the base EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class NegativeNumberFormatsEnumConverter : EnumConverter
    {
        /// <summary>
        /// Set from the resource class when the converter is constructed and shared by both
        /// conversion methods. Changing where one field gets its text changes both what is accepted
        /// and what is written.
        /// </summary>
        public readonly string NUM_IN_PAREN = PVcCommonLibraryStrRes.InParentheses;
        public readonly string NEG_SYM_FRONT = PVcCommonLibraryStrRes.InFront;
        public readonly string NEG_SYM_FRONT_SPACE = PVcCommonLibraryStrRes.InFrontWSpace;
        public readonly string NEG_SYM_BACK = PVcCommonLibraryStrRes.InBack;
        public readonly string NEG_SYM_BACK_SPACE = PVcCommonLibraryStrRes.InBackWSpace;

        public NegativeNumberFormatsEnumConverter()
            : base(typeof(EnumNegativeNumberFormats))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // A string of only spaces trims to empty and is rejected here, with an empty value
                // shown in the message.
                string text = ((string)value).Trim();
                if (text.Length == 0)
                    throw new ArgumentException(string.Format("Invalid EnumNegativeNumberFormats value: {0}", text));

                // The comparison is case-sensitive under the current culture, and the culture
                // parameter is not used. If two labels were identical, the earlier field would win
                // and the later member could not be parsed.
                if (string.Compare(text, NUM_IN_PAREN) == 0)
                    return EnumNegativeNumberFormats.NUM_IN_PAREN;
                if (string.Compare(text, NEG_SYM_FRONT) == 0)
                    return EnumNegativeNumberFormats.NEG_SYM_FRONT;
                if (string.Compare(text, NEG_SYM_FRONT_SPACE) == 0)
                    return EnumNegativeNumberFormats.NEG_SYM_FRONT_SPACE;
                if (string.Compare(text, NEG_SYM_BACK) == 0)
                    return EnumNegativeNumberFormats.NEG_SYM_BACK;
                if (string.Compare(text, NEG_SYM_BACK_SPACE) == 0)
                    return EnumNegativeNumberFormats.NEG_SYM_BACK_SPACE;

                throw new ArgumentException(string.Format("Invalid EnumNegativeNumberFormats value: {0}", text));
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A null value is not converted here, even for a string destination; the base
            // converter receives it.
            if (destinationType == typeof(string) && value != null)
            {
                switch ((EnumNegativeNumberFormats)value)
                {
                    case EnumNegativeNumberFormats.NUM_IN_PAREN:
                        return NUM_IN_PAREN;
                    case EnumNegativeNumberFormats.NEG_SYM_FRONT:
                        return NEG_SYM_FRONT;
                    case EnumNegativeNumberFormats.NEG_SYM_FRONT_SPACE:
                        return NEG_SYM_FRONT_SPACE;
                    case EnumNegativeNumberFormats.NEG_SYM_BACK:
                        return NEG_SYM_BACK;
                    case EnumNegativeNumberFormats.NEG_SYM_BACK_SPACE:
                        return NEG_SYM_BACK_SPACE;
                    // Reached only for a numeric value outside the five named members; the message
                    // shows that value.
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumNegativeNumberFormats value: {0}", value));
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
