using System;
using System.ComponentModel;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    /// <summary>
    /// Defines a type converter for EnumTriggerDataType types.
    /// </summary>
    public class TriggerDataTypeEnumConverter : EnumConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TriggerDataTypeEnumConverter"/> class.
        /// </summary>
        public TriggerDataTypeEnumConverter()
            : base(typeof(EnumTriggerDataType))
        {
        }

        /// <summary>
        /// Both display texts are localized resources read at construction, and they must differ
        /// for the conversion to round-trip.
        /// </summary>
        public readonly string ALARM_BIT = PVcCommonLibraryStrRes.Bit;
        public readonly string ALARM_NUMERIC = PVcCommonLibraryStrRes.Numeric;

        /// <summary>
        /// Converts from.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">
        /// Invalid EnumTriggerDataType value: {0}
        /// or
        /// Invalid EnumTriggerDataType value: {0}
        /// </exception>
        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            // Strings are parsed here. Other source types go to the base EnumConverter.
            if (value is string)
            {
                // Trimmed before matching, so padded text from the grid still parses.
                string triggerType = ((string)value).Trim();

                // Empty text is rejected, not mapped to a default trigger type.
                if (triggerType.Length == 0)
                {
                    throw new ArgumentException(string.Format("Invalid EnumTriggerDataType value: {0}", triggerType));
                }

                // Exact, case-sensitive comparison against the localized texts, in declaration
                // order.
                if (string.Compare(triggerType, ALARM_BIT) == 0)
                {
                    return EnumTriggerDataType.ALARM_BIT;
                }
                else if (string.Compare(triggerType, ALARM_NUMERIC) == 0)
                {
                    return EnumTriggerDataType.ALARM_NUMERIC;
                }
                else
                {
                    throw new ArgumentException(string.Format("Invalid EnumTriggerDataType value: {0}", triggerType));
                }
            }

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
        /// Invalid EnumTriggerDataType value: {0}
        /// </exception>
        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Null values and non-string destinations use the base conversion.
            if (destinationType == typeof(string) && (value != null))
            {
                // This cast throws InvalidCastException when value is not an EnumTriggerDataType.
                EnumTriggerDataType triggerType = (EnumTriggerDataType)value;

                switch (triggerType)
                {
                    case EnumTriggerDataType.ALARM_BIT:
                        return ALARM_BIT;

                    case EnumTriggerDataType.ALARM_NUMERIC:
                        return ALARM_NUMERIC;

                    // Reached by numeric values other than the two named members.
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumTriggerDataType value: {0}", value));
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
