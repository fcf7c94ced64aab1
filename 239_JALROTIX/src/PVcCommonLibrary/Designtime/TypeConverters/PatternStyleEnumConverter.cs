/*
 * Converts EnumPatternStyle values to and from display strings for design-time property handling.
 * Eight readonly text fields are filled from PVcCommonLibraryStrRes each time a converter instance
 * is created. Both directions read these fields as one shared table, so a string produced by
 * ConvertTo matches the same field in ConvertFrom and parses back to the member it came from.
 * String input is trimmed and matched exactly. Other input types, and conversions to anything but
 * string, fall through to the EnumConverter base.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class PatternStyleEnumConverter : EnumConverter
    {
        /// <summary>
        /// Each text is both what is shown for a member and the only input accepted for it. If two
        /// texts were equal, ConvertFrom would always return the earlier member and never the later
        /// one.
        /// </summary>
        public readonly string NONE = PVcCommonLibraryStrRes.Transparent;
        public readonly string BACKCOLOR = PVcCommonLibraryStrRes.BackgroundColor;
        public readonly string HLINES = PVcCommonLibraryStrRes.HorizontalLines;
        public readonly string VLINES = PVcCommonLibraryStrRes.VerticalLines;
        public readonly string FDIAGONAL = PVcCommonLibraryStrRes.ForwardDiagonalLines;
        public readonly string BDIAGONAL = PVcCommonLibraryStrRes.BackDiagonalLines;
        public readonly string CROSSHATCH = PVcCommonLibraryStrRes.Crosshatch;
        public readonly string DCROSSHATCH = PVcCommonLibraryStrRes.DiagonalCrosshatch;
        

        /// <summary>
        /// Converter constructor
        /// </summary>
        public PatternStyleEnumConverter()
            : base(typeof(EnumPatternStyle))
        {
        }


        /// <summary>
        /// Tests the string against the text fields in declaration order and returns the first
        /// member whose text equals it. The culture argument plays no part: String.Compare with two
        /// arguments compares case-sensitively under the current culture.
        /// </summary>
        public override Object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture, Object value)
        {
            if (value is string)
            {
                String sVal = ((string) value).Trim();
                if (sVal.Length == 0)
                {
                    // Empty or whitespace-only input is rejected here, so the message ends with an
                    // empty value.
                    throw new ArgumentException(String.Format("Invalid EnumPatternStyle value: {0}", sVal));
                }
                else if (String.Compare(sVal, NONE) == 0)
                {
                    return (EnumPatternStyle.NONE);
                }
                else if (String.Compare(sVal, BACKCOLOR) == 0)
                {
                    return (EnumPatternStyle.BACKCOLOR);
                }
                else if (String.Compare(sVal, HLINES) == 0)
                {
                    return (EnumPatternStyle.HLINES);
                }
                else if (String.Compare(sVal, VLINES) == 0)
                {
                    return (EnumPatternStyle.VLINES);
                }
                else if (String.Compare(sVal, FDIAGONAL) == 0)
                {
                    return (EnumPatternStyle.FDIAGONAL);
                }
                else if (String.Compare(sVal, BDIAGONAL) == 0)
                {
                    return (EnumPatternStyle.BDIAGONAL);
                }
                else if (String.Compare(sVal, CROSSHATCH) == 0)
                {
                    return (EnumPatternStyle.CROSSHATCH);
                }
                else if (String.Compare(sVal, DCROSSHATCH) == 0)
                {
                    return (EnumPatternStyle.DCROSSHATCH);
                }
                else
                {
                    // Any non-empty text that equals none of the eight fields is rejected here
                    // rather than handed to the base converter, including a text that differs only
                    // in letter case.
                    throw new ArgumentException(String.Format("Invalid EnumPatternStyle value: {0}", sVal));
                }
            }
            // Null is not a string, so null and every other non-string value are left to
            // EnumConverter.
            return (base.ConvertFrom(context, culture, value));
        }


        public override Object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture, Object value, Type destinationType)
        {
            // The custom texts are used only when the value is non-null and the target is string;
            // every other request goes to the base converter.
            if ((destinationType == typeof(string)) && (value != null))
            {
                // The cast throws InvalidCastException for an object that cannot be unboxed to
                // EnumPatternStyle, before the switch runs.
                EnumPatternStyle enumVal = ((EnumPatternStyle)value);
                switch (enumVal)
                {
                    case EnumPatternStyle.NONE:
                    {
                        return (NONE);
                    }
                    case EnumPatternStyle.BACKCOLOR:
                    {
                        return (BACKCOLOR);
                    }
                    case EnumPatternStyle.HLINES:
                    {
                        return (HLINES);
                    }
                    case EnumPatternStyle.VLINES:
                    {
                        return (VLINES);
                    }
                    case EnumPatternStyle.FDIAGONAL:
                    {
                        return (FDIAGONAL);
                    }
                    case EnumPatternStyle.BDIAGONAL:
                    {
                        return (BDIAGONAL);
                    }
                    case EnumPatternStyle.CROSSHATCH:
                    {
                        return (CROSSHATCH);
                    }
                    case EnumPatternStyle.DCROSSHATCH:
                    {
                        return (DCROSSHATCH);
                    }                                                                                                
                    default:
                    {
                        // Only a number with no named member gets here. For example, if 99 is not
                        // a defined member, (EnumPatternStyle)99 produces a message ending in 99.
                        throw new ArgumentException(String.Format("Invalid EnumPatternStyle value: {0}", value));
                    }
                }
            }
            return (base.ConvertTo(context, culture, value, destinationType)); 
        }
    }     
}
