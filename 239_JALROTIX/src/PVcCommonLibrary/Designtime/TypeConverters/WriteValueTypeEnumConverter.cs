using System;
using System.ComponentModel;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    /// <summary>
    /// Defines a type converter for EnumWriteValueType types.
    /// </summary>
    public class WriteValueTypeEnumConverter : EnumConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WriteValueTypeEnumConverter"/> class.
        /// </summary>
        public WriteValueTypeEnumConverter()
            : base(typeof(EnumWriteValueType))
        {
        }

        /// <summary>
        /// The caption and value texts come from resources. If the two translations ever became
        /// equal, WRITE_VALUE could not be parsed back.
        /// </summary>
        public readonly string WRITE_CAPTION = PVcCommonLibraryStrRes.CaptionText;
        public readonly string WRITE_VALUE = PVcCommonLibraryStrRes.Value;

        /// <summary>
        /// Converts from.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">
        /// Invalid EnumWriteValueType value: {0}
        /// or
        /// Invalid EnumWriteValueType value: {0}
        /// </exception>
        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            // Non-string sources go to the base converter.
            if (value is string)
            {
                // Whitespace around the grid text is ignored.
                string writeValueType = ((string)value).Trim();

                // Blank input throws instead of choosing a default.
                if (writeValueType.Length == 0)
                {
                    throw new ArgumentException(string.Format("Invalid EnumWriteValueType value: {0}", writeValueType));
                }

                // The first equal text wins, using a case-sensitive comparison.
                if (string.Compare(writeValueType, WRITE_CAPTION) == 0)
                {
                    return EnumWriteValueType.WRITE_CAPTION;
                }
                else if (string.Compare(writeValueType, WRITE_VALUE) == 0)
                {
                    return EnumWriteValueType.WRITE_VALUE;
                }
                else
                {
                    throw new ArgumentException(string.Format("Invalid EnumWriteValueType value: {0}", writeValueType));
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
        /// Invalid EnumWriteValueType value: {0}
        /// </exception>
        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Null values and non-string destinations use the base converter.
            if (destinationType == typeof(string) && (value != null))
            {
                // This cast throws InvalidCastException if value is of another type.
                EnumWriteValueType writeValueType = (EnumWriteValueType)value;

                switch (writeValueType)
                {
                    case EnumWriteValueType.WRITE_CAPTION:
                        return WRITE_CAPTION;

                    case EnumWriteValueType.WRITE_VALUE:
                        return WRITE_VALUE;

                    // Thrown for undefined numeric values of the enum.
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumWriteValueType value: {0}", value));
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

    }
}
