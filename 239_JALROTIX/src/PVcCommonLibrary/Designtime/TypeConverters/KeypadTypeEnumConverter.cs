/*
 * Converts EnumKeypadType values to and from five display texts taken from PVcCommonLibraryStrRes.
 * The texts are held in readonly instance fields. ConvertFrom trims a string and compares it
 * against each field in turn, while ConvertTo switches on the enum value to return the matching
 * field. Both directions therefore share the same five strings. Non-string sources, null values
 * and non-string targets are passed to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class KeypadTypeEnumConverter : EnumConverter
    {
        /// <summary>
        /// These five fields are the only strings ConvertFrom accepts and the only strings
        /// ConvertTo returns.
        /// </summary>
        public readonly String ALPHANUM = CommonLibrary.PVcCommonLibraryStrRes.Alphanumeric;
        public readonly String NUMERIC = CommonLibrary.PVcCommonLibraryStrRes.Numeric;
        public readonly String FLOAT = CommonLibrary.PVcCommonLibraryStrRes.FloatingPoint;
        public readonly String ALPHATHUMB = CommonLibrary.PVcCommonLibraryStrRes.AlphanumericThumbWheel;
        public readonly String NUMERICTHUMB = CommonLibrary.PVcCommonLibraryStrRes.NumericThumbWheel;

        public KeypadTypeEnumConverter()
            : base(typeof(Enumerations.EnumKeypadType))
        {
        }

        public override object ConvertFrom(
           ITypeDescriptorContext context,
           CultureInfo culture,
           Object value)
        {
            if (value is string)
            {
                // Outer white space is removed first. Text that is empty after trimming throws,
                // and the message then shows nothing after the colon.
                String sTmp = ((String)value).Trim();
                if (sTmp.Length == 0)
                    throw new ArgumentException(
                       String.Format("Invalid EnumKeypadType value: {0}", sTmp));

                // Comparison is case-sensitive under the current culture. The first field whose
                // text equals the input decides the result, so the check order matters if two
                // resource texts are the same.
                if (String.Compare(sTmp, ALPHANUM) == 0)
                    return Enumerations.EnumKeypadType.ALPHANUM;

                if (String.Compare(sTmp, NUMERIC) == 0)
                    return Enumerations.EnumKeypadType.NUMERIC;

                if (String.Compare(sTmp, FLOAT) == 0)
                    return Enumerations.EnumKeypadType.FLOAT;

                if (String.Compare(sTmp, ALPHATHUMB) == 0)
                    return Enumerations.EnumKeypadType.ALPHATHUMB;

                if (String.Compare(sTmp, NUMERICTHUMB) == 0)
                    return Enumerations.EnumKeypadType.NUMERICTHUMB;

                // Strings are not passed to the base converter, so enum member names like NUMERIC
                // are refused unless a resource text equals them.
                throw new ArgumentException(
                   String.Format("Invalid EnumKeypadType value: {0}", sTmp));
            }

            // Only non-string input reaches EnumConverter.
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(
           ITypeDescriptorContext context,
           CultureInfo culture,
            Object value,
            Type destinationType)
        {
            // The switch is used only when converting a non-null value to string.
            if ((destinationType == typeof(String)) &&
                (value != null))
            {
                // Each member returns the same field that ConvertFrom matches, so the output
                // converts back to the same member.
                switch ((Enumerations.EnumKeypadType)value)
                {
                    case Enumerations.EnumKeypadType.ALPHANUM:
                        return ALPHANUM;
                    case Enumerations.EnumKeypadType.NUMERIC:
                        return NUMERIC;
                    case Enumerations.EnumKeypadType.FLOAT:
                        return FLOAT;
                    case Enumerations.EnumKeypadType.ALPHATHUMB:
                        return ALPHATHUMB;
                    case Enumerations.EnumKeypadType.NUMERICTHUMB:
                        return NUMERICTHUMB;

                    // Thrown for a number cast to EnumKeypadType that names none of the five
                    // members.
                    default:
                        throw new System.ArgumentException(
                           String.Format("Invalid EnumKeypadType value: {0}", value));
                }
            }

            // Handles null values and all destination types other than string.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
