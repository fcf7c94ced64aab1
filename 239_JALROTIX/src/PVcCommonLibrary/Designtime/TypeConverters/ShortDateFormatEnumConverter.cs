/*
 * Converts EnumShortDateFormat members to and from fixed sample texts, one for each short date
 * layout, for design-time property display. The thirteen texts are literals, so they are the same
 * under every culture. Each one serves both as the shown value and as the exact input key.
 * ConvertFrom trims a string and tests it against the fields in declaration order, while ConvertTo
 * switches on the member and returns its field, which keeps the two directions consistent. Other
 * source types and destination types fall back to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class ShortDateFormatEnumConverter : EnumConverter
    {        
        /// <summary>
        /// Each literal differs from the others in part order, zero padding or year length, and
        /// these differences alone tell the formats apart in ConvertFrom. Every text must stay
        /// distinct; otherwise the later member can never be returned.
        /// </summary>
        public readonly string SDF_MDY = @"1/6/7";
        public readonly string SDF_MMDDYY = @"01/06/07";
        public readonly string SDF_MDYYYY = @"1/6/2007";
        public readonly string SDF_MMDDYYYY = @"01/06/2007";
        public readonly string SDF_DMY = @"6/1/7";
        public readonly string SDF_DDMMYY = @"06/01/07";
        public readonly string SDF_DMYYYY = @"6/1/2007";
        public readonly string SDF_DDMMYYYY = @"06/01/2007";
        public readonly string SDF_YMD = @"7/1/6";
        public readonly string SDF_YYMMDD = @"07/01/06";
        public readonly string SDF_YYYYMD = @"2007/1/6";
        public readonly string SDF_YYYYMMDD = @"2007/01/06";
        /// <summary>
        /// SDF_DMMYYYY differs from SDF_DMYYYY only by the zero-padded middle part, so the two
        /// match different input.
        /// </summary>
        public readonly string SDF_DMMYYYY = @"6/01/2007";    

        /// <summary>
        /// Converter constructor
        /// </summary>
        public ShortDateFormatEnumConverter()
            : base(typeof(EnumShortDateFormat))
        {
        }


        /// <summary>
        /// Matching is plain text equality through String.Compare under the current culture, not
        /// date parsing. A string written in some other layout does not match, even if it is a
        /// valid date.
        /// </summary>
        public override Object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture, Object value)
        {
            if (value is string)
            {
                // Trimming allows padded input: the SDF_MMDDYY text with spaces around it returns
                // EnumShortDateFormat.SDF_MMDDYY.
                String sVal = ((string) value).Trim();
                if (sVal.Length == 0)
                {
                    // Empty or whitespace-only input is rejected before any comparison is made.
                    throw new ArgumentException(String.Format("Invalid EnumShortDateFormat value: {0}", sVal));
                }
                else if (String.Compare(sVal, SDF_MDY) == 0)
                {
                    return (EnumShortDateFormat.SDF_MDY);
                }
                else if (String.Compare(sVal, SDF_MMDDYY) == 0)
                {
                    return (EnumShortDateFormat.SDF_MMDDYY);
                }
                else if (String.Compare(sVal, SDF_MDYYYY) == 0)
                {
                    return (EnumShortDateFormat.SDF_MDYYYY);
                }
                else if (String.Compare(sVal, SDF_MMDDYYYY) == 0)
                {
                    return (EnumShortDateFormat.SDF_MMDDYYYY);
                }
                else if (String.Compare(sVal, SDF_DMY) == 0)
                {
                    return (EnumShortDateFormat.SDF_DMY);
                }
                else if (String.Compare(sVal, SDF_DDMMYY) == 0)
                {
                    return (EnumShortDateFormat.SDF_DDMMYY);
                }
                else if (String.Compare(sVal, SDF_DMYYYY) == 0)
                {
                    return (EnumShortDateFormat.SDF_DMYYYY);
                }
                else if (String.Compare(sVal, SDF_DDMMYYYY) == 0)
                {
                    return (EnumShortDateFormat.SDF_DDMMYYYY);
                }
                else if (String.Compare(sVal, SDF_YMD) == 0)
                {
                    return (EnumShortDateFormat.SDF_YMD);
                }
                else if (String.Compare(sVal, SDF_YYMMDD) == 0)
                {
                    return (EnumShortDateFormat.SDF_YYMMDD);
                }
                else if (String.Compare(sVal, SDF_YYYYMD) == 0)
                {
                    return (EnumShortDateFormat.SDF_YYYYMD);
                }
                else if (String.Compare(sVal, SDF_YYYYMMDD) == 0)
                {
                    return (EnumShortDateFormat.SDF_YYYYMMDD);
                }
                else if (String.Compare(sVal, SDF_DMMYYYY) == 0)
                {
                    return (EnumShortDateFormat.SDF_DMMYYYY);
                }
                else
                {
                    // Text that equals none of the thirteen fields throws here rather than
                    // reaching base name parsing. An example is a field's text with a different
                    // separator.
                    throw new ArgumentException(String.Format("Invalid EnumShortDateFormat value: {0}", sVal));
                }
            }
            // Non-string inputs, including null, are handled by EnumConverter.
            return (base.ConvertFrom(context, culture, value));
        }


        public override Object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture, Object value, Type destinationType)
        {
            // The literals are used only when a non-null value is converted to string; every other
            // request goes to the base converter.
            if ((destinationType == typeof(string)) && (value != null))
            {
                // An object that cannot be unboxed to EnumShortDateFormat throws
                // InvalidCastException at this cast.
                EnumShortDateFormat enumVal = ((EnumShortDateFormat)value);
                // There is one case per field, in the same order as the ConvertFrom tests, so each
                // returned literal parses back to the member it came from.
                switch (enumVal)
                {
                    case EnumShortDateFormat.SDF_MDY:
                    {
                        return (SDF_MDY);
                    }
                    case EnumShortDateFormat.SDF_MMDDYY:
                    {
                        return (SDF_MMDDYY);
                    }
                    case EnumShortDateFormat.SDF_MDYYYY:
                    {
                        return (SDF_MDYYYY);
                    }
                    case EnumShortDateFormat.SDF_MMDDYYYY:
                    {
                        return (SDF_MMDDYYYY);
                    }
                    case EnumShortDateFormat.SDF_DMY:
                    {
                        return (SDF_DMY);
                    }
                    case EnumShortDateFormat.SDF_DDMMYY:
                    {
                        return (SDF_DDMMYY);
                    }
                    case EnumShortDateFormat.SDF_DMYYYY:
                    {
                        return (SDF_DMYYYY);
                    }
                    case EnumShortDateFormat.SDF_DDMMYYYY:
                    {
                        return (SDF_DDMMYYYY);
                    }
                    case EnumShortDateFormat.SDF_YMD:
                    {
                        return (SDF_YMD);
                    }
                    case EnumShortDateFormat.SDF_YYMMDD:
                    {
                        return (SDF_YYMMDD);
                    }
                    case EnumShortDateFormat.SDF_YYYYMD:
                    {
                        return (SDF_YYYYMD);
                    }
                    case EnumShortDateFormat.SDF_YYYYMMDD:
                    {
                        return (SDF_YYYYMMDD);
                    }
                    case EnumShortDateFormat.SDF_DMMYYYY:
                    {
                        return (SDF_DMMYYYY);
                    }                                        
                    default:
                    {
                        // Values without a named member land here. For example, if 42 is
                        // undefined, (EnumShortDateFormat)42 throws with 42 in the message.
                        throw new ArgumentException(String.Format("Invalid EnumShortDateFormat value: {0}", value));
                    }
                }
            }
            return (base.ConvertTo(context, culture, value, destinationType)); 
        }
    }     
}
