/*
 * Maps the four EnumScreenSaverMode members to display texts taken from PVcCommonLibraryStrRes,
 * and back again, for design-time property editing. The readonly fields form a shared lookup
 * table. ConvertTo returns the field for a member, and ConvertFrom walks the same fields in order,
 * so each shown text round-trips to its member. Trimmed, exact string matching is the only input
 * form handled here; the EnumConverter base takes everything else.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class ScreenSaverModeEnumConverter : EnumConverter
    {
        /// <summary>
        /// The field order here is the order in which ConvertFrom tests them, and it returns the
        /// first text that is equal.
        /// </summary>
        public readonly string DISABLE_BOTH = PVcCommonLibraryStrRes.DisableScreenSaverAndDimmer;
        public readonly string ENABLE_SS = PVcCommonLibraryStrRes.EnableScreenSaver;
        public readonly string ENABLE_DIM = PVcCommonLibraryStrRes.EnableDimmer;
        public readonly string ENABLE_BOTH = PVcCommonLibraryStrRes.EnableScreenSaverAndDimmer;  
        

        /// <summary>
        /// Converter constructor
        /// </summary>
        public ScreenSaverModeEnumConverter()
            : base(typeof(EnumScreenSaverMode))
        {
        }


        /// <summary>
        /// The culture parameter plays no part in matching. String.Compare here uses the current
        /// culture and is case-sensitive.
        /// </summary>
        public override Object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture, Object value)
        {
            if (value is string)
            {
                String sVal = ((string) value).Trim();
                if (sVal.Length == 0)
                {
                    // Whitespace-only input trims to length zero and is rejected here instead of
                    // being passed to the base converter.
                    throw new ArgumentException(String.Format("Invalid EnumScreenSaverMode value: {0}", sVal));
                }
                else if (String.Compare(sVal, DISABLE_BOTH) == 0)
                {
                    return (EnumScreenSaverMode.DISABLE_BOTH);
                }
                else if (String.Compare(sVal, ENABLE_SS) == 0)
                {
                    return (EnumScreenSaverMode.ENABLE_SS);
                }
                else if (String.Compare(sVal, ENABLE_DIM) == 0)
                {
                    return (EnumScreenSaverMode.ENABLE_DIM);                   
                }
                else if (String.Compare(sVal, ENABLE_BOTH) == 0)
                {
                    return (EnumScreenSaverMode.ENABLE_BOTH);                     
                }
                else
                {
                    // Unmatched text throws instead of falling back to base name parsing. A typed
                    // member name is therefore rejected unless it equals one of the field texts.
                    throw new ArgumentException(String.Format("Invalid EnumScreenSaverMode value: {0}", sVal));
                }
            }
            return (base.ConvertFrom(context, culture, value));
        }


        public override Object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture, Object value, Type destinationType)
        {
            // Null values and non-string targets skip the table and go to EnumConverter.
            if ((destinationType == typeof(string)) && (value != null))
            {
                EnumScreenSaverMode enumVal = ((EnumScreenSaverMode)value);
                switch (enumVal)
                {
                    case EnumScreenSaverMode.DISABLE_BOTH:
                    {
                        return (DISABLE_BOTH);
                    }
                    case EnumScreenSaverMode.ENABLE_SS:
                    {
                        return (ENABLE_SS);
                    }
                    case EnumScreenSaverMode.ENABLE_DIM:
                    {
                        return (ENABLE_DIM);
                    }
                    case EnumScreenSaverMode.ENABLE_BOTH:
                    {
                        return (ENABLE_BOTH);
                    }                                        
                    default:
                    {
                        // A number with no named member reaches this branch. For example, if 7 is
                        // undefined, (EnumScreenSaverMode)7 gives a message ending in 7.
                        throw new ArgumentException(String.Format("Invalid EnumScreenSaverMode value: {0}", value));
                    }
                }
            }
            return (base.ConvertTo(context, culture, value, destinationType)); 
        }
    }     
}
