/*
 * Converts EnumLinesPerItem values to and from the fixed digit strings "1" to "4". ConvertFrom
 * trims a string and compares it with each digit field in turn, returning the matching member or
 * throwing ArgumentException. ConvertTo maps each of the four members back to its digit. A
 * non-string source, a null value or a non-string destination is left to the base EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class LinesPerItemEnumConverter : EnumConverter
    {
        /// <summary>
        /// These literals are the only text either direction accepts or produces. ConvertTo returns
        /// exactly these fields, so its output parses back to the same member.
        /// </summary>
        public readonly string ONE_LINE = "1";
        public readonly string TWO_LINES = "2";
        public readonly string THREE_LINES = "3";
        public readonly string FOUR_LINES = "4";

        public LinesPerItemEnumConverter()
            : base(typeof(EnumLinesPerItem))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Trimming makes " 3 " parse as THREE_LINES, while "03", "3.0" or "5" match no
                // field and reach the throw below.
                string text = ((string)value).Trim();
                if (text.Length == 0)
                    throw new ArgumentException(string.Format("Invalid EnumLinesPerItem value: {0}", text));

                if (string.Compare(text, ONE_LINE) == 0)
                    return EnumLinesPerItem.ONE_LINE;
                if (string.Compare(text, TWO_LINES) == 0)
                    return EnumLinesPerItem.TWO_LINES;
                if (string.Compare(text, THREE_LINES) == 0)
                    return EnumLinesPerItem.THREE_LINES;
                if (string.Compare(text, FOUR_LINES) == 0)
                    return EnumLinesPerItem.FOUR_LINES;

                throw new ArgumentException(string.Format("Invalid EnumLinesPerItem value: {0}", text));
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                switch ((EnumLinesPerItem)value)
                {
                    case EnumLinesPerItem.ONE_LINE:
                        return ONE_LINE;
                    case EnumLinesPerItem.TWO_LINES:
                        return TWO_LINES;
                    case EnumLinesPerItem.THREE_LINES:
                        return THREE_LINES;
                    case EnumLinesPerItem.FOUR_LINES:
                        return FOUR_LINES;
                    // Reached only by a value cast from a number that is not one of the four named
                    // members; the message shows that number.
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumLinesPerItem value: {0}", value));
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
