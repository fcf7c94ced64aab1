/*
 * Converts EnumLongDateFormat values to and from nine labels read from PVcCommonLibraryStrRes, one
 * for each named member. ConvertFrom trims incoming text and walks the label fields in declaration
 * order, returning the member whose label matches exactly. ConvertTo switches on the member and
 * returns the same field, so a label it produces is the text ConvertFrom looks for. Empty and
 * unmatched text both throw ArgumentException. Non-string inputs, null values and non-string
 * destinations go to the base EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class LongDateFormatEnumConverter : EnumConverter
    {
        /// <summary>
        /// Each field takes its text from the resource member of the same name when the converter
        /// is constructed. Because the fields are readonly, an existing instance keeps that text; a
        /// new instance is needed to pick up different resource values.
        /// </summary>
        public readonly string LDF_DDDDMMMMDDYYYY = PVcCommonLibraryStrRes.LDF_DDDDMMMMDDYYYY;
        public readonly string LDF_MMMMDDYYYY = PVcCommonLibraryStrRes.LDF_MMMMDDYYYY;
        public readonly string LDF_DDDD_DDMMMMYYYY = PVcCommonLibraryStrRes.LDF_DDDD_DDMMMMYYYY;
        public readonly string LDF_DDMMMMYYYY = PVcCommonLibraryStrRes.LDF_DDMMMMYYYY;
        public readonly string LDF_DDDDMMMMDYYYY = PVcCommonLibraryStrRes.LDF_DDDDMMMMDYYYY;
        public readonly string LDF_MMMMDYYYY = PVcCommonLibraryStrRes.LDF_MMMMDYYYY;
        public readonly string LDF_DDDD_DMMMMYYYY = PVcCommonLibraryStrRes.LDF_DDDD_DMMMMYYYY;
        public readonly string LDF_DMMMMYYYY = PVcCommonLibraryStrRes.LDF_DMMMMYYYY;
        public readonly string LDF_LANGUAGEDEFAULT = PVcCommonLibraryStrRes.LDF_LANGUAGEDEFAULT;

        public LongDateFormatEnumConverter()
            : base(typeof(EnumLongDateFormat))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Only the ends are trimmed, so white space inside a label must match the resource
                // text exactly.
                string text = ((string)value).Trim();
                if (text.Length == 0)
                    throw new ArgumentException(string.Format("Invalid EnumLongDateFormat value: {0}", text));

                // Checks run in field order. If two resource strings ever held the same text, the
                // first field (for example LDF_DDDDMMMMDDYYYY before LDF_MMMMDDYYYY) would be
                // returned, and the later member could never be parsed. Comparison is
                // case-sensitive under the current culture, not the culture argument.
                if (string.Compare(text, LDF_DDDDMMMMDDYYYY) == 0)
                    return EnumLongDateFormat.LDF_DDDDMMMMDDYYYY;
                if (string.Compare(text, LDF_MMMMDDYYYY) == 0)
                    return EnumLongDateFormat.LDF_MMMMDDYYYY;
                if (string.Compare(text, LDF_DDDD_DDMMMMYYYY) == 0)
                    return EnumLongDateFormat.LDF_DDDD_DDMMMMYYYY;
                if (string.Compare(text, LDF_DDMMMMYYYY) == 0)
                    return EnumLongDateFormat.LDF_DDMMMMYYYY;
                if (string.Compare(text, LDF_DDDDMMMMDYYYY) == 0)
                    return EnumLongDateFormat.LDF_DDDDMMMMDYYYY;
                if (string.Compare(text, LDF_MMMMDYYYY) == 0)
                    return EnumLongDateFormat.LDF_MMMMDYYYY;
                if (string.Compare(text, LDF_DDDD_DMMMMYYYY) == 0)
                    return EnumLongDateFormat.LDF_DDDD_DMMMMYYYY;
                if (string.Compare(text, LDF_DMMMMYYYY) == 0)
                    return EnumLongDateFormat.LDF_DMMMMYYYY;
                if (string.Compare(text, LDF_LANGUAGEDEFAULT) == 0)
                    return EnumLongDateFormat.LDF_LANGUAGEDEFAULT;

                // Text that is not blank but matches none of the nine labels ends here, with the
                // trimmed text in the message.
                throw new ArgumentException(string.Format("Invalid EnumLongDateFormat value: {0}", text));
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Null values skip the switch and are passed to the base converter, along with every
            // non-string destination.
            if (destinationType == typeof(string) && value != null)
            {
                switch ((EnumLongDateFormat)value)
                {
                    case EnumLongDateFormat.LDF_DDDDMMMMDDYYYY:
                        return LDF_DDDDMMMMDDYYYY;
                    case EnumLongDateFormat.LDF_MMMMDDYYYY:
                        return LDF_MMMMDDYYYY;
                    case EnumLongDateFormat.LDF_DDDD_DDMMMMYYYY:
                        return LDF_DDDD_DDMMMMYYYY;
                    case EnumLongDateFormat.LDF_DDMMMMYYYY:
                        return LDF_DDMMMMYYYY;
                    case EnumLongDateFormat.LDF_DDDDMMMMDYYYY:
                        return LDF_DDDDMMMMDYYYY;
                    case EnumLongDateFormat.LDF_MMMMDYYYY:
                        return LDF_MMMMDYYYY;
                    case EnumLongDateFormat.LDF_DDDD_DMMMMYYYY:
                        return LDF_DDDD_DMMMMYYYY;
                    case EnumLongDateFormat.LDF_DMMMMYYYY:
                        return LDF_DMMMMYYYY;
                    case EnumLongDateFormat.LDF_LANGUAGEDEFAULT:
                        return LDF_LANGUAGEDEFAULT;
                    // Only a numeric value outside the nine named members reaches this branch; the
                    // message shows that value.
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumLongDateFormat value: {0}", value));
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
