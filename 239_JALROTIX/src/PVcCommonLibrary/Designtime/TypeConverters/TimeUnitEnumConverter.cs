/*
 * Converts the time-unit enumeration to and from localized unit names for days, hours, minutes and
 * seconds. The four names are read from PVcCommonLibraryStrRes into fields when a converter is
 * created. ConvertTo picks the field for a member, and ConvertFrom trims the text and matches it
 * against the same fields, so both directions agree. Anything other than string input, or string
 * output, goes to the EnumConverter base.
 */
using System;
using System.ComponentModel;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    /// <summary>
    /// Defines a type converter for EnumTimeUnit types.
    /// </summary>
    public class TimeUnitEnumConverter : EnumConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeUnitEnumConverter"/> class.
        /// </summary>
        public TimeUnitEnumConverter()
            : base(typeof(EnumTimeUnit))
        {
        }

        /// <summary>
        /// Because the names come from resources, saved text converts back only if it equals the
        /// name loaded by the converter doing the reading.
        /// </summary>
        public readonly string DAYS = PVcCommonLibraryStrRes.Days;
        public readonly string HOURS = PVcCommonLibraryStrRes.Hours;
        public readonly string MINUTES = PVcCommonLibraryStrRes.Minutes;
        public readonly string SECONDS = PVcCommonLibraryStrRes.Seconds;

        /// <summary>
        /// Converts from.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">
        /// Invalid EnumTimeUnit value: {0}
        /// or
        /// Invalid EnumTimeUnit value: {0}
        /// </exception>
        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Trim removes surrounding spaces, so padded input still matches when its trimmed
                // text equals one of the fields.
                string unit = ((string)value).Trim();

                // Blank text throws ArgumentException rather than reaching the base converter.
                if (unit.Length == 0)
                {
                    throw new ArgumentException(string.Format("Invalid EnumTimeUnit value: {0}", unit));
                }

                // The comparison is culture-sensitive and case-sensitive and runs in the order
                // days, hours, minutes, seconds; the first equal field wins.
                if (string.Compare(unit, DAYS) == 0)
                {
                    return EnumTimeUnit.DAYS;
                }
                else if (string.Compare(unit, HOURS) == 0)
                {
                    return EnumTimeUnit.HOURS;
                }
                else if (string.Compare(unit, MINUTES) == 0)
                {
                    return EnumTimeUnit.MINUTES;
                }
                else if (string.Compare(unit, SECONDS) == 0)
                {
                    return EnumTimeUnit.SECONDS;
                }
                else
                {
                    throw new ArgumentException(string.Format("Invalid EnumTimeUnit value: {0}", unit));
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
        /// Invalid EnumTimeUnit value: {0}
        /// </exception>
        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && (value != null))
            {
                // Throws InvalidCastException if value cannot be unboxed as EnumTimeUnit.
                EnumTimeUnit unit  = (EnumTimeUnit)value;

                switch (unit)
                {
                    case EnumTimeUnit.DAYS:
                        return DAYS;

                    case EnumTimeUnit.HOURS:
                        return HOURS;

                    case EnumTimeUnit.MINUTES:
                        return MINUTES;

                    case EnumTimeUnit.SECONDS:
                        return SECONDS;

                    // Any value other than the four named members throws ArgumentException.
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumTimeUnit value: {0}", value));
                }
            }

            // Non-string destinations and null values fall back to the base EnumConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

    }
}
