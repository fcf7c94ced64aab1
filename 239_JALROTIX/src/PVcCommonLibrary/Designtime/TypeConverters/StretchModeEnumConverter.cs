/*
 * Supplies display texts for the four EnumStretchMode members and parses them back. Each text is
 * read from PVcCommonLibraryStrRes into a readonly field when the converter is constructed.
 * ConvertTo picks the field for a member and ConvertFrom compares trimmed input with the same
 * fields, so the two directions agree. Exact matching is the only way string input is handled;
 * other types, and conversions to anything but string, use the EnumConverter base.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class StretchModeEnumConverter : EnumConverter
    {
        /// <summary>
        /// STRETCH_NONE reads the same None text as ThousandsGroupingEnumConverter.TG_NONE. Within
        /// this converter it only has to differ from the other three texts.
        /// </summary>
        public readonly string STRETCH_NONE = PVcCommonLibraryStrRes.None;
        public readonly string STRETCH_STRETCH = PVcCommonLibraryStrRes.Stretch;
        public readonly string STRETCH_FIT = PVcCommonLibraryStrRes.Fit;
        public readonly string STRETCH_FITIFLARGER = PVcCommonLibraryStrRes.ShrinkToFit;


        /// <summary>
        /// Converter constructor
        /// </summary>
        public StretchModeEnumConverter()
            : base(typeof(EnumStretchMode))
        {
        }


        /// <summary>
        /// The tests run in field order and the first equal text wins. The comparison is
        /// case-sensitive and uses the current culture, not the culture argument.
        /// </summary>
        public override Object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture, Object value)
        {
            if (value is string)
            {
                String sVal = ((string) value).Trim();
                if (sVal.Length == 0)
                {
                    // Whitespace-only input becomes empty after trimming and throws here.
                    throw new ArgumentException(String.Format("Invalid EnumStretchMode value: {0}", sVal));
                }
                else if (String.Compare(sVal, STRETCH_NONE) == 0)
                {
                    return (EnumStretchMode.STRETCH_NONE);
                }
                else if (String.Compare(sVal, STRETCH_STRETCH) == 0)
                {
                    return (EnumStretchMode.STRETCH_STRETCH);
                }
                else if (String.Compare(sVal, STRETCH_FIT) == 0)
                {
                    return (EnumStretchMode.STRETCH_FIT);
                }
                else if (String.Compare(sVal, STRETCH_FITIFLARGER) == 0)
                {
                    return (EnumStretchMode.STRETCH_FITIFLARGER);
                }
                else
                {
                    // Any other text is rejected here. This includes a member name such as
                    // STRETCH_FIT, unless it happens to equal one of the field texts.
                    throw new ArgumentException(String.Format("Invalid EnumStretchMode value: {0}", sVal));
                }
            }
            return (base.ConvertFrom(context, culture, value));
        }


        public override Object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture, Object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value != null))
            {
                // Throws InvalidCastException when the value cannot be unboxed to EnumStretchMode.
                EnumStretchMode enumVal = ((EnumStretchMode)value);
                switch (enumVal)
                {
                    case EnumStretchMode.STRETCH_NONE:
                    {
                        return (STRETCH_NONE);
                    }
                    case EnumStretchMode.STRETCH_STRETCH:
                    {
                        return (STRETCH_STRETCH);
                    }
                    case EnumStretchMode.STRETCH_FIT:
                    {
                        return (STRETCH_FIT);
                    }
                    case EnumStretchMode.STRETCH_FITIFLARGER:
                    {
                        return (STRETCH_FITIFLARGER);
                    }                                        
                    default:
                    {
                        // A number that has no named member, cast to EnumStretchMode, reaches this
                        // branch, and that number appears in the message.
                        throw new ArgumentException(String.Format("Invalid EnumStretchMode value: {0}", value));
                    }
                }
            }
            return (base.ConvertTo(context, culture, value, destinationType)); 
        }
    }     
}
