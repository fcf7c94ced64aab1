/*
 * Converts EnumThousandsGrouping members to and from three texts: two fixed digit strings and a
 * None text from PVcCommonLibraryStrRes. ConvertFrom trims a string and matches it exactly against
 * the three fields, and ConvertTo returns the field for a member, so written text parses back
 * unchanged. All other cases use EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class ThousandsGroupingEnumConverter : EnumConverter
    {
        /// <summary>
        /// The digit texts are literals that do not come from the resource class, unlike TG_NONE.
        /// </summary>
        public readonly String TG_2 = "2";
        public readonly String TG_3 = "3";
        public readonly string TG_NONE = PVcCommonLibraryStrRes.None;
        

        /// <summary>
        /// Converter constructor
        /// </summary>
        public ThousandsGroupingEnumConverter()
            : base(typeof(EnumThousandsGrouping))
        {
        }


        public override Object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture, Object value)
        {
            if (value is string)
            {
                // Example: input " 3 " trims to "3" and returns TG_3, while "4" or "03" matches no
                // field and throws below.
                String sVal = ((string) value).Trim();
                if (sVal.Length == 0)
                {
                    throw new ArgumentException(String.Format("Invalid EnumThousandsGrouping value: {0}", sVal));
                }
                else if (String.Compare(sVal, TG_2) == 0)
                {
                    return (EnumThousandsGrouping.TG_2);
                }
                else if (String.Compare(sVal, TG_3) == 0)
                {
                    return (EnumThousandsGrouping.TG_3);
                }
                else if (String.Compare(sVal, TG_NONE) == 0)
                {
                    return (EnumThousandsGrouping.TG_NONE);
                }
                else
                {
                    // Because the comparison is exact, any other spelling of the three texts is
                    // rejected here rather than passed to base parsing.
                    throw new ArgumentException(String.Format("Invalid EnumThousandsGrouping value: {0}", sVal));
                }
            }
            // Null and non-string sources go to EnumConverter.
            return (base.ConvertFrom(context, culture, value));
        }


        public override Object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture, Object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value != null))
            {
                // An object that cannot be unboxed to EnumThousandsGrouping throws
                // InvalidCastException here.
                EnumThousandsGrouping enumVal = ((EnumThousandsGrouping)value);
                switch (enumVal)
                {
                    case EnumThousandsGrouping.TG_2:
                    {
                        return (TG_2);
                    }
                    case EnumThousandsGrouping.TG_3:
                    {
                        return (TG_3);
                    }
                    case EnumThousandsGrouping.TG_NONE:
                    {
                        return (TG_NONE);
                    }                                        
                    default:
                    {
                        // A number outside the named members reaches this branch, and that number
                        // appears in the message.
                        throw new ArgumentException(String.Format("Invalid EnumThousandsGrouping value: {0}", value));
                    }
                }
            }
            return (base.ConvertTo(context, culture, value, destinationType)); 
        }        
    }     
}
