/*
 * Converts the three EnumTextLocationType members to and from display texts, which are read from
 * PVcCommonLibraryStrRes into readonly fields for each instance. ConvertFrom and ConvertTo both
 * use these fields, so text written out parses back to the same member. Other input types and
 * other destinations are left to the EnumConverter base.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class TextLocationTypeEnumConverter : EnumConverter
    {
        /// <summary>
        /// The GRAPHICS member is shown with the Screens text, so the enum name and the displayed
        /// text differ.
        /// </summary>
        public readonly string TEXT_LOCATION_TYPE_GRAPHICS = PVcCommonLibraryStrRes.Screens;
        public readonly string TEXT_LOCATION_TYPE_ALARMS = PVcCommonLibraryStrRes.Alarms;
        public readonly string TEXT_LOCATION_TYPE_RECIPES = PVcCommonLibraryStrRes.Recipes;
        

        /// <summary>
        /// Converter constructor
        /// </summary>
        public TextLocationTypeEnumConverter()
            : base(typeof(EnumTextLocationType))
        {
        }


        /// <summary>
        /// Returns the member whose field text equals the trimmed input, testing in field order.
        /// The culture argument is ignored by these comparisons.
        /// </summary>
        public override Object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture, Object value)
        {
            if (value is string)
            {
                String sVal = ((string) value).Trim();
                if (sVal.Length == 0)
                {
                    // Blank input throws here, with an empty value in the message.
                    throw new ArgumentException(String.Format("Invalid EnumTextLocationType value: {0}", sVal));
                }
                else if (String.Compare(sVal, TEXT_LOCATION_TYPE_GRAPHICS) == 0)
                {
                    // Example: the Screens text with a trailing space trims to the
                    // TEXT_LOCATION_TYPE_GRAPHICS field and returns that member.
                    return (EnumTextLocationType.TEXT_LOCATION_TYPE_GRAPHICS);
                }
                else if (String.Compare(sVal, TEXT_LOCATION_TYPE_ALARMS) == 0)
                {
                    return (EnumTextLocationType.TEXT_LOCATION_TYPE_ALARMS);
                }
                else if (String.Compare(sVal, TEXT_LOCATION_TYPE_RECIPES) == 0)
                {
                    return (EnumTextLocationType.TEXT_LOCATION_TYPE_RECIPES);
                }
                else
                {
                    // Text that differs from all three fields, in letter case or spelling, ends
                    // here, and unmatched strings never reach base parsing.
                    throw new ArgumentException(String.Format("Invalid EnumTextLocationType value: {0}", sVal));
                }
            }
            return (base.ConvertFrom(context, culture, value));
        }


        public override Object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture, Object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value != null))
            {
                // Throws InvalidCastException if the value cannot be unboxed to
                // EnumTextLocationType.
                EnumTextLocationType enumVal = ((EnumTextLocationType)value);
                switch (enumVal)
                {
                    case EnumTextLocationType.TEXT_LOCATION_TYPE_GRAPHICS:
                    {
                        return (TEXT_LOCATION_TYPE_GRAPHICS);
                    }
                    case EnumTextLocationType.TEXT_LOCATION_TYPE_ALARMS:
                    {
                        return (TEXT_LOCATION_TYPE_ALARMS);
                    }
                    case EnumTextLocationType.TEXT_LOCATION_TYPE_RECIPES:
                    {
                        return (TEXT_LOCATION_TYPE_RECIPES);
                    }                                        
                    default:
                    {
                        // Only a number with no named member reaches this branch, and the message
                        // shows that number.
                        throw new ArgumentException(String.Format("Invalid EnumTextLocationType value: {0}", value));
                    }
                }
            }
            return (base.ConvertTo(context, culture, value, destinationType)); 
        }            
    }     
}
