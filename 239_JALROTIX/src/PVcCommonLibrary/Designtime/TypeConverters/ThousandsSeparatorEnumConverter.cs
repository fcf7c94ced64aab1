/*
 * Converts the thousands-separator enumeration to and from its display text for property editing.
 * ConvertTo maps each member to one of three strings held in fields, and ConvertFrom maps trimmed
 * text back by comparing it with those same fields, so the two directions stay inverse. Inputs
 * that are not strings, and destinations other than string, fall through to the EnumConverter
 * base.
 */
using System;
using System.ComponentModel;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    /// <summary>
    /// Defines a type converter for EnumThousandsSeparator types.
    /// </summary>
    public class ThousandsSeparatorEnumConverter : EnumConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThousandsSeparatorEnumConverter"/> class.
        /// </summary>
        public ThousandsSeparatorEnumConverter()
            : base(typeof(EnumThousandsSeparator))
        {
        }

        /// <summary>
        /// The period and comma texts are fixed; the None text comes from PVcCommonLibraryStrRes
        /// and is read once per converter instance when it is constructed.
        /// </summary>
        public readonly string THOUSANDS_SEPARATOR_PERIOD = ".";
        public readonly string THOUSANDS_SEPARATOR_COMMA = ",";
        public readonly string THOUSANDS_SEPARATOR_NONE = PVcCommonLibraryStrRes.None;


        /// <summary>
        /// Converts from.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">
        /// Invalid EnumThousandsSeparator value: {0}
        /// or
        /// Invalid EnumThousandsSeparator value: {0}
        /// </exception>
        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Surrounding spaces are dropped first, so " , " becomes "," and maps to
                // THOUSANDS_SEPARATOR_COMMA.
                string separator = ((string)value).Trim();

                // Text that is empty or only whitespace throws rather than reaching the base
                // converter.
                if (separator.Length == 0)
                {
                    throw new ArgumentException(string.Format("Invalid EnumThousandsSeparator value: {0}", separator));
                }

                // string.Compare is culture-sensitive and case-sensitive; the first matching field
                // wins, with period tested before comma and then None.
                if (string.Compare(separator, THOUSANDS_SEPARATOR_PERIOD) == 0)
                {
                    return EnumThousandsSeparator.THOUSANDS_SEPARATOR_PERIOD;
                }
                else if (string.Compare(separator, THOUSANDS_SEPARATOR_COMMA) == 0)
                {
                    return EnumThousandsSeparator.THOUSANDS_SEPARATOR_COMMA;
                }
                else if (string.Compare(separator, THOUSANDS_SEPARATOR_NONE) == 0)
                {
                    return EnumThousandsSeparator.THOUSANDS_SEPARATOR_NONE;
                }
                else
                {
                    throw new ArgumentException(string.Format("Invalid EnumThousandsSeparator value: {0}", separator));
                }
            }

            // Reached for null and for any value that is not a string.
            return base.ConvertFrom(context, culture, value);
        }


        /// <summary>
        /// Converts to.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="value">The value.</param>
        /// <param name="destinationType">Type of the destination.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">
        /// Invalid EnumThousandsSeparator value: {0}
        /// </exception>
        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && (value != null))
            {
                // This unboxing cast throws InvalidCastException if value cannot be unboxed as
                // EnumThousandsSeparator.
                EnumThousandsSeparator separator = (EnumThousandsSeparator)value;

                switch (separator)
                {
                    case EnumThousandsSeparator.THOUSANDS_SEPARATOR_PERIOD:
                        return THOUSANDS_SEPARATOR_PERIOD;

                    case EnumThousandsSeparator.THOUSANDS_SEPARATOR_COMMA:
                        return THOUSANDS_SEPARATOR_COMMA;

                    case EnumThousandsSeparator.THOUSANDS_SEPARATOR_NONE:
                        return THOUSANDS_SEPARATOR_NONE;

                    // A value outside the three named members reaches here and throws instead of
                    // returning its number.
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumThousandsSeparator value: {0}", value));
                }
            }

            // A null value or a non-string destination type is handled by the base EnumConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

    }
}
