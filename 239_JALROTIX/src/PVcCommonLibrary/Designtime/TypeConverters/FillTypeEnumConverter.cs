/*
 * Converts EnumFillType values to and from display texts taken from PVcCommonLibraryStrRes. The
 * three texts are read into instance fields when the converter is built. ConvertFrom and ConvertTo
 * both use those same fields, so each text maps back to the value that produced it. Only string
 * input and string output are handled here; every other source or target type goes to
 * EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class FillTypeEnumConverter : EnumConverter
    {
        /// <summary>
        /// Fixed when the instance is built, since the fields are readonly. Both conversion
        /// directions read these fields, so they always agree for the life of the converter.
        /// </summary>
        public readonly String ZEROFILL = CommonLibrary.PVcCommonLibraryStrRes.Zeroes;
        public readonly String SPACEFILL = CommonLibrary.PVcCommonLibraryStrRes.Spaces;
        public readonly String NOFILL = CommonLibrary.PVcCommonLibraryStrRes.NoFill;

        public FillTypeEnumConverter()
            : base(typeof(Enumerations.EnumFillType))
        {
        }

        public override object ConvertFrom(
           ITypeDescriptorContext context,
           CultureInfo culture,
            Object value)
        {
            if (value is string)
            {
                // Leading and trailing white space is removed before matching. Text that is empty
                // after trimming is rejected at once and is not passed to the base converter.
                String sTmp = ((String)value).Trim();
                if (sTmp.Length == 0)
                    throw new ArgumentException(
                       String.Format("Invalid EnumFillType value: {0}", sTmp));

                // Two-argument String.Compare is culture-sensitive and case-sensitive, so the
                // input must match the resource text's letter case. Checks run in order and the
                // first match wins.
                if (String.Compare(sTmp, ZEROFILL) == 0)
                    return Enumerations.EnumFillType.ZEROFILL;
                if (String.Compare(sTmp, SPACEFILL) == 0)
                    return Enumerations.EnumFillType.SPACEFILL;
                if (String.Compare(sTmp, NOFILL) == 0)
                    return Enumerations.EnumFillType.NOFILL;

                // Strings never reach the base converter. Enum member names such as ZEROFILL are
                // therefore refused unless a resource text happens to equal them.
                throw new ArgumentException(
                   String.Format("Invalid EnumFillType value: {0}", sTmp));
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(
           ITypeDescriptorContext context,
           CultureInfo culture,
            Object value,
            Type destinationType)
        {
            // A null value, or any target type other than string, is passed to EnumConverter
            // unchanged.
            if ((destinationType == typeof(String)) &&
                (value != null))
            {
                switch ((Enumerations.EnumFillType)value)
                {
                    case Enumerations.EnumFillType.ZEROFILL:
                        return ZEROFILL;
                    case Enumerations.EnumFillType.SPACEFILL:
                        return SPACEFILL;
                    case Enumerations.EnumFillType.NOFILL:
                        return NOFILL;

                    // Reached when a number cast to EnumFillType names none of the three members.
                    default:
                        throw new System.ArgumentException(
                           String.Format("Invalid EnumFillType value: {0}", value));
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
