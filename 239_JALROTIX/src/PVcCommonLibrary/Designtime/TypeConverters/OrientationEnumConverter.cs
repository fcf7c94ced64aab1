/*
 * Converts EnumOrientation values to and from five labels read from PVcCommonLibraryStrRes.
 * ConvertFrom trims a string and checks it against the label fields in the order AUTO, LEFT,
 * BOTTOM, RIGHT, TOP, returning the first exact match. ConvertTo switches on the member and
 * returns that same field. Blank or unmatched text and unnamed numeric values throw
 * ArgumentException. Other source types, null values and non-string destinations go to the base
 * EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class OrientationEnumConverter : EnumConverter
    {
        /// <summary>
        /// Read from the resource class once per converter instance. Both directions share these
        /// fields, so text written by ConvertTo is the text ConvertFrom looks for.
        /// </summary>
        public readonly string ORIENTATION_AUTO = PVcCommonLibraryStrRes.Automatic;
        public readonly string ORIENTATION_LEFT = PVcCommonLibraryStrRes.Left;
        public readonly string ORIENTATION_BOTTOM = PVcCommonLibraryStrRes.Bottom;
        public readonly string ORIENTATION_RIGHT = PVcCommonLibraryStrRes.Right;
        public readonly string ORIENTATION_TOP = PVcCommonLibraryStrRes.Top;

        public OrientationEnumConverter()
            : base(typeof(EnumOrientation))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // A label with spaces around it matches after trimming. A label with different
                // letter case does not, because the comparison below is case-sensitive under the
                // current culture.
                string text = ((string)value).Trim();
                if (text.Length == 0)
                    throw new ArgumentException(string.Format("Invalid EnumOrientation value: {0}", text));

                if (string.Compare(text, ORIENTATION_AUTO) == 0)
                    return EnumOrientation.ORIENTATION_AUTO;
                if (string.Compare(text, ORIENTATION_LEFT) == 0)
                    return EnumOrientation.ORIENTATION_LEFT;
                if (string.Compare(text, ORIENTATION_BOTTOM) == 0)
                    return EnumOrientation.ORIENTATION_BOTTOM;
                if (string.Compare(text, ORIENTATION_RIGHT) == 0)
                    return EnumOrientation.ORIENTATION_RIGHT;
                if (string.Compare(text, ORIENTATION_TOP) == 0)
                    return EnumOrientation.ORIENTATION_TOP;

                // Non-blank text that matches none of the five labels ends here, with the trimmed
                // text in the message.
                throw new ArgumentException(string.Format("Invalid EnumOrientation value: {0}", text));
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                switch ((EnumOrientation)value)
                {
                    case EnumOrientation.ORIENTATION_AUTO:
                        return ORIENTATION_AUTO;
                    case EnumOrientation.ORIENTATION_LEFT:
                        return ORIENTATION_LEFT;
                    case EnumOrientation.ORIENTATION_BOTTOM:
                        return ORIENTATION_BOTTOM;
                    case EnumOrientation.ORIENTATION_RIGHT:
                        return ORIENTATION_RIGHT;
                    case EnumOrientation.ORIENTATION_TOP:
                        return ORIENTATION_TOP;
                    // Reached only for a numeric value outside the five named members; the message
                    // shows that value.
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumOrientation value: {0}", value));
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
