/*
 * Converts the time-format enumeration to and from the sixteen display strings shown in the
 * designer. Each member has a matching public field whose text is loaded from
 * PVcCommonLibraryStrRes when the converter is built. ConvertTo selects the field for a member
 * through a switch, and ConvertFrom trims incoming text and compares it with the fields in turn to
 * find the member. Because both directions use the same fields, a member converted to text and
 * back gives the same member, provided the sixteen texts differ. Non-string input and non-string
 * destinations go to the EnumConverter base.
 */
using System;
using System.ComponentModel;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    /// <summary>
    /// Defines a type converter for EnumTimeFormat types.
    /// </summary>
    public class TimeFormatEnumConverter : EnumConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeFormatEnumConverter"/> class.
        /// </summary>
        public TimeFormatEnumConverter()
            : base(typeof(EnumTimeFormat))
        {
        }

        /// <summary>
        /// Field names match the enumeration member names exactly, and the text shown for each
        /// comes from the resource rather than the name, so adding a format needs a field, a
        /// ConvertFrom branch and a ConvertTo case.
        /// </summary>
        public readonly string TF_hmmss_tt = PVcCommonLibraryStrRes.TF_hmmss_tt;
        public readonly string TF_hmmss = PVcCommonLibraryStrRes.TF_hmmss;
        public readonly string TF_hmm_tt = PVcCommonLibraryStrRes.TF_hmm_tt;
        public readonly string TF_hmm = PVcCommonLibraryStrRes.TF_hmm;
        public readonly string TF_hhmmss_tt = PVcCommonLibraryStrRes.TF_hhmmss_tt;
        public readonly string TF_hhmmss = PVcCommonLibraryStrRes.TF_hhmmss;
        public readonly string TF_hhmm_tt = PVcCommonLibraryStrRes.TF_hhmm_tt;
        public readonly string TF_hhmm = PVcCommonLibraryStrRes.TF_hhmm;
        /// <summary>
        /// TF__Hmmss and TF_hmmss are different members with separate resource entries; the doubled
        /// underscore is part of the name.
        /// </summary>
        public readonly string TF__Hmmss = PVcCommonLibraryStrRes.TF__Hmmss;
        public readonly string TF__Hmm = PVcCommonLibraryStrRes.TF__Hmm;
        public readonly string TF__HHmmss = PVcCommonLibraryStrRes.TF__HHmmss;
        public readonly string TF__HHmm = PVcCommonLibraryStrRes.TF__HHmm;
        public readonly string TF_tt_hmmss = PVcCommonLibraryStrRes.TF_tt_hmmss;
        public readonly string TF_tt_hmm = PVcCommonLibraryStrRes.TF_tt_hmm;
        public readonly string TF_tt_hhmmss = PVcCommonLibraryStrRes.TF_tt_hhmmss;
        public readonly string TF_tt_hhmm = PVcCommonLibraryStrRes.TF_tt_hhmm;

        /// <summary>
        /// Converts from.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">
        /// Invalid EnumTimeFormat value: {0}
        /// or
        /// Invalid EnumTimeFormat value: {0}
        /// </exception>
        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Trimming lets text typed with leading or trailing spaces still match a resource
                // string exactly.
                string format = ((string)value).Trim();

                // Determine enumerated value based on text.
                if (format.Length == 0)
                {
                    // Blank text is rejected here, and the message then shows an empty value after
                    // the colon.
                    throw new ArgumentException(string.Format("Invalid EnumTimeFormat value: {0}", format));
                }
                else if (string.Compare(format, TF_hmmss_tt) == 0)
                {
                    return EnumTimeFormat.TF_hmmss_tt;
                }
                else if (string.Compare(format, TF_hmmss) == 0)
                {
                    return EnumTimeFormat.TF_hmmss;
                }
                else if (string.Compare(format, TF_hmm_tt) == 0)
                {
                    return EnumTimeFormat.TF_hmm_tt;
                }
                else if (string.Compare(format, TF_hmm) == 0)
                {
                    return EnumTimeFormat.TF_hmm;
                }
                else if (string.Compare(format, TF_hhmmss_tt) == 0)
                {
                    return EnumTimeFormat.TF_hhmmss_tt;
                }
                else if (string.Compare(format, TF_hhmmss) == 0)
                {
                    return EnumTimeFormat.TF_hhmmss;
                }
                else if (string.Compare(format, TF_hhmm_tt) == 0)
                {
                    return EnumTimeFormat.TF_hhmm_tt;
                }
                else if (string.Compare(format, TF_hhmm) == 0)
                {
                    return EnumTimeFormat.TF_hhmm;
                }
                else if (string.Compare(format, TF__Hmmss) == 0)
                {
                    return EnumTimeFormat.TF__Hmmss;
                }
                else if (string.Compare(format, TF__Hmm) == 0)
                {
                    return EnumTimeFormat.TF__Hmm;
                }
                else if (string.Compare(format, TF__HHmmss) == 0)
                {
                    return EnumTimeFormat.TF__HHmmss;
                }
                else if (string.Compare(format, TF__HHmm) == 0)
                {
                    return EnumTimeFormat.TF__HHmm;
                }
                else if (string.Compare(format, TF_tt_hmmss) == 0)
                {
                    return EnumTimeFormat.TF_tt_hmmss;
                }
                else if (string.Compare(format, TF_tt_hmm) == 0)
                {
                    return EnumTimeFormat.TF_tt_hmm;
                }
                else if (string.Compare(format, TF_tt_hhmmss) == 0)
                {
                    return EnumTimeFormat.TF_tt_hhmmss;
                }
                else if (string.Compare(format, TF_tt_hhmm) == 0)
                {
                    return EnumTimeFormat.TF_tt_hhmm;
                }
                else
                {
                    // Text that matches none of the sixteen fields throws ArgumentException rather
                    // than falling back to the base converter's name parsing.
                    throw new ArgumentException(string.Format("Invalid EnumTimeFormat value: {0}", format));
                }
            }

            // Reached only when value is not a string, including null.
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
        /// Invalid EnumTimeFormat value: {0}
        /// </exception>
        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only conversion to string with a non-null value is handled here.
            if (destinationType == typeof(string) && (value != null))
            {
                // value must unbox as EnumTimeFormat, or this cast throws InvalidCastException.
                EnumTimeFormat format = (EnumTimeFormat)value;

                // These cases mirror ConvertFrom's branches one to one, so keep them paired when
                // adding or removing a format.
                switch (format)
                {
                    case EnumTimeFormat.TF_hmmss_tt:
                        return TF_hmmss_tt;

                    case EnumTimeFormat.TF_hmmss:
                        return TF_hmmss;

                    case EnumTimeFormat.TF_hmm_tt:
                        return TF_hmm_tt;

                    case EnumTimeFormat.TF_hmm:
                        return TF_hmm;

                    case EnumTimeFormat.TF_hhmmss_tt:
                        return TF_hhmmss_tt;

                    case EnumTimeFormat.TF_hhmmss:
                        return TF_hhmmss;

                    case EnumTimeFormat.TF_hhmm_tt:
                        return TF_hhmm_tt;

                    case EnumTimeFormat.TF_hhmm:
                        return TF_hhmm;

                    case EnumTimeFormat.TF__Hmmss:
                        return TF__Hmmss;

                    case EnumTimeFormat.TF__Hmm:
                        return TF__Hmm;

                    case EnumTimeFormat.TF__HHmmss:
                        return TF__HHmmss;

                    case EnumTimeFormat.TF__HHmm:
                        return TF__HHmm;

                    case EnumTimeFormat.TF_tt_hmmss:
                        return TF_tt_hmmss;

                    case EnumTimeFormat.TF_tt_hmm:
                        return TF_tt_hmm;

                    case EnumTimeFormat.TF_tt_hhmmss:
                        return TF_tt_hhmmss;

                    case EnumTimeFormat.TF_tt_hhmm:
                        return TF_tt_hhmm;

                    // A value that is none of the sixteen named members lands here, and the
                    // message includes the value's own text.
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumTimeFormat value: {0}", value));
                }
            }

            // Other destination types and null values are left to the base EnumConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
