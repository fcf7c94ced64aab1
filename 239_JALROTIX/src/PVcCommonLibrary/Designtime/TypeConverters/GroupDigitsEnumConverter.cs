/*
 * Maps EnumGroupDigits values to and from display texts. Two of these texts come from
 * PVcCommonLibraryStrRes and two are the fixed digit strings "2" and "3". The four texts are
 * stored in instance fields. ConvertFrom matches a trimmed string against them in order, and
 * ConvertTo switches on the enum value to return the same fields. Non-string input, null values
 * and non-string targets fall through to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class GroupDigitsEnumConverter : EnumConverter
    {
        public readonly String USELANGPREF = CommonLibrary.PVcCommonLibraryStrRes.UseLanguagePreference;
        public readonly String GROUP_NONE = CommonLibrary.PVcCommonLibraryStrRes.None;
        /// <summary>
        /// The digit texts are literals rather than resource entries, so they stay the same
        /// whatever the resource texts are.
        /// </summary>
        public readonly String GROUP_2 = "2";
        public readonly String GROUP_3 = "3";

        public GroupDigitsEnumConverter()
            : base(typeof(Enumerations.EnumGroupDigits))
        {
        }

        public override object ConvertFrom(
           ITypeDescriptorContext context,
           CultureInfo culture,
            Object value)
        {
            if (value is string)
            {
                // Only outer white space is dropped, so " 3 " becomes "3", while "3 3" keeps its
                // inner space and fails every check.
                String sTmp = ((String)value).Trim();
                if (sTmp.Length == 0)
                    throw new ArgumentException(
                       String.Format("Invalid EnumGroupDigits value: {0}", sTmp));

                // The order matters when texts collide. For example, " 2 " trims to "2", fails the
                // USELANGPREF and GROUP_NONE checks (unless either resource text is "2"), and then
                // matches GROUP_2. Matching is case-sensitive under the current culture.
                if (String.Compare(sTmp, USELANGPREF) == 0)
                    return Enumerations.EnumGroupDigits.USELANGPREF;
                if (String.Compare(sTmp, GROUP_NONE) == 0)
                    return Enumerations.EnumGroupDigits.GROUP_NONE;
                if (String.Compare(sTmp, GROUP_2) == 0)
                    return Enumerations.EnumGroupDigits.GROUP_2;
                if (String.Compare(sTmp, GROUP_3) == 0)
                    return Enumerations.EnumGroupDigits.GROUP_3;

                // Any unmatched string ends here. Strings are never handed to the base converter,
                // so enum member names are not accepted as input.
                throw new ArgumentException(
                   String.Format("Invalid EnumGroupDigits value: {0}", sTmp));
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(
           ITypeDescriptorContext context,
           CultureInfo culture,
            Object value,
            Type destinationType)
        {
            // Handled only when the target is string and the value is not null; every other case
            // goes to the base converter.
            if ((destinationType == typeof(String)) &&
                (value != null))
            {
                switch ((Enumerations.EnumGroupDigits)value)
                {
                    case Enumerations.EnumGroupDigits.USELANGPREF:
                        return USELANGPREF;
                    case Enumerations.EnumGroupDigits.GROUP_NONE:
                        return GROUP_NONE;
                    case Enumerations.EnumGroupDigits.GROUP_2:
                        return GROUP_2;
                    case Enumerations.EnumGroupDigits.GROUP_3:
                        return GROUP_3;

                    // Thrown for a number cast to EnumGroupDigits that names no member; the
                    // message shows that raw value.
                    default:
                        throw new System.ArgumentException(
                           String.Format("Invalid EnumGroupDigits value: {0}", value));
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
