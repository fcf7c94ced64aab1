/*
 * Converts EnumLineStyle values to and from labels read from PVcCommonLibraryStrRes. ConvertFrom
 * trims an incoming string and matches it against the three label fields. ConvertTo returns the
 * same field for each member, so a label it writes parses back to that member. Every other source
 * or destination type falls through to the base EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class LineStyleEnumConverter : EnumConverter
    {
        /// <summary>
        /// Labels are read when the converter instance is constructed. Both conversion directions
        /// use these fields, which keeps them in step.
        /// </summary>
        public readonly string LINE_NONE = PVcCommonLibraryStrRes.None;
        public readonly string LINE_SOLID = PVcCommonLibraryStrRes.SolidLine;
        public readonly string LINE_DASH = PVcCommonLibraryStrRes.DashedLine;

        public LineStyleEnumConverter()
            : base(typeof(EnumLineStyle))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Only leading and trailing white space is removed. A string that is empty after
                // trimming is rejected rather than mapped to a value.
                string text = ((string)value).Trim();
                if (text.Length == 0)
                    throw new ArgumentException(string.Format("Invalid EnumLineStyle value: {0}", text));

                // string.Compare without options is case-sensitive under the current culture, and
                // the culture argument is not used. If two labels were equal, the earlier check
                // would win.
                if (string.Compare(text, LINE_NONE) == 0)
                    return EnumLineStyle.LINE_NONE;
                if (string.Compare(text, LINE_SOLID) == 0)
                    return EnumLineStyle.LINE_SOLID;
                if (string.Compare(text, LINE_DASH) == 0)
                    return EnumLineStyle.LINE_DASH;

                throw new ArgumentException(string.Format("Invalid EnumLineStyle value: {0}", text));
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A null value or a non-string destination skips the switch and goes to the base
            // converter.
            if (destinationType == typeof(string) && value != null)
            {
                switch ((EnumLineStyle)value)
                {
                    case EnumLineStyle.LINE_SOLID:
                        return LINE_SOLID;
                    case EnumLineStyle.LINE_DASH:
                        return LINE_DASH;
                    case EnumLineStyle.LINE_NONE:
                        return LINE_NONE;
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumLineStyle value: {0}", value));
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
