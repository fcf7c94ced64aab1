/*
 * Converts the time-separator enumeration to and from the single characters colon, comma and
 * period. ConvertTo switches on the member to pick one of three fixed strings, and ConvertFrom
 * trims the text and compares it with the same strings, so each member and its character convert
 * back and forth unchanged. Other input types and destinations are passed to the EnumConverter
 * base.
 */
using System;
using System.ComponentModel;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    /// <summary>
    /// Defines a type converter for EnumTimeSeparator types.
    /// </summary>
    public class TimeSeparatorEnumConverter : EnumConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSeparatorEnumConverter"/> class.
        /// </summary>
        public TimeSeparatorEnumConverter()
            : base(typeof(EnumTimeSeparator))
        {
        }

        /// <summary>
        /// These texts are literals, not resources, so they are the same in every culture.
        /// </summary>
        public readonly string TIME_SEPARATOR_COLON = ":";
        public readonly string TIME_SEPARATOR_COMMA = ",";
        public readonly string TIME_SEPARATOR_PERIOD = ".";

        /// <summary>
        /// Converts from.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">
        /// Invalid EnumTimeSeparator value: {0}
        /// or
        /// Invalid EnumTimeSeparator value: {0}
        /// </exception>
        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Trimming turns " : " into ":", which then matches TIME_SEPARATOR_COLON.
                string separator = ((string)value).Trim();

                // An empty or whitespace-only string throws ArgumentException before any
                // comparison.
                if (separator.Length == 0)
                {
                    throw new ArgumentException(string.Format("Invalid EnumTimeSeparator value: {0}", separator));
                }

                // Only whole-string equality matches, so a longer string such as "::" matches
                // nothing and throws below.
                if (string.Compare(separator, TIME_SEPARATOR_COLON) == 0)
                {
                    return EnumTimeSeparator.TIME_SEPARATOR_COLON;
                }
                else if (string.Compare(separator, TIME_SEPARATOR_COMMA) == 0)
                {
                    return EnumTimeSeparator.TIME_SEPARATOR_COMMA;
                }
                else if (string.Compare(separator, TIME_SEPARATOR_PERIOD) == 0)
                {
                    return EnumTimeSeparator.TIME_SEPARATOR_PERIOD;
                }
                else
                {
                    throw new ArgumentException(string.Format("Invalid EnumTimeSeparator value: {0}", separator));
                }
            }

            // Null and non-string values go to the base converter.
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
        /// Invalid EnumTimeSeparator value: {0}
        /// </exception>
        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && (value != null))
            {
                // The cast requires value to unbox as EnumTimeSeparator, otherwise it throws
                // InvalidCastException.
                EnumTimeSeparator separator = (EnumTimeSeparator)value;

                switch (separator)
                {
                    case EnumTimeSeparator.TIME_SEPARATOR_COLON:
                        return TIME_SEPARATOR_COLON;

                    case EnumTimeSeparator.TIME_SEPARATOR_COMMA:
                        return TIME_SEPARATOR_COMMA;

                    case EnumTimeSeparator.TIME_SEPARATOR_PERIOD:
                        return TIME_SEPARATOR_PERIOD;

                    // Values outside the three named members throw ArgumentException naming the
                    // value.
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumTimeSeparator value: {0}", value));
                }
            }

            // Non-string destinations and null values use the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

    }
}
