/*
 * Translates between the two EnumPenActionWhenFull members and display texts held in two readonly
 * fields, which are loaded from PVcCommonLibraryStrRes for each instance. ConvertFrom and
 * ConvertTo read the same fields, so the text for a member parses back to that member. Other input
 * types and other destination types fall back to the EnumConverter base.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class PenActionWhenFullEnumConverter : EnumConverter
    {
        /// <summary>
        /// These two texts must differ. If they were equal, ConvertFrom would always return
        /// REMOVE_ALL_THEN_ADD, because that field is tested first.
        /// </summary>
        public readonly string REMOVE_ALL_THEN_ADD = PVcCommonLibraryStrRes.RemoveAllThenAdd;
        public readonly string REMOVE_ONE_THEN_ADD = PVcCommonLibraryStrRes.RemoveOneThenAdd;
        

        /// <summary>
        /// Converter constructor
        /// </summary>
        public PenActionWhenFullEnumConverter()
            : base(typeof(EnumPenActionWhenFull))
        {
        }


        public override Object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture, Object value)
        {
            if (value is string)
            {
                // Input is trimmed first, so whitespace-only input reaches the empty check and
                // throws.
                String sVal = ((string) value).Trim();
                if (sVal.Length == 0)
                {
                    throw new ArgumentException(String.Format("Invalid EnumPenActionWhenFull value: {0}", sVal));
                }
                else if (String.Compare(sVal, REMOVE_ALL_THEN_ADD) == 0)
                {
                    return (EnumPenActionWhenFull.REMOVE_ALL_THEN_ADD);
                }
                else if (String.Compare(sVal, REMOVE_ONE_THEN_ADD) == 0)
                {
                    return (EnumPenActionWhenFull.REMOVE_ONE_THEN_ADD);
                }
                else
                {
                    // The comparison is exact and case-sensitive, so a text that differs from a
                    // field only in letter case or inner spacing ends up here.
                    throw new ArgumentException(String.Format("Invalid EnumPenActionWhenFull value: {0}", sVal));
                }
            }
            return (base.ConvertFrom(context, culture, value));
        }


        public override Object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture, Object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value != null))
            {
                // Throws InvalidCastException for a value that cannot be unboxed to
                // EnumPenActionWhenFull.
                EnumPenActionWhenFull enumVal = ((EnumPenActionWhenFull)value);
                switch (enumVal)
                {
                    case EnumPenActionWhenFull.REMOVE_ALL_THEN_ADD:
                    {
                        return (REMOVE_ALL_THEN_ADD);
                    }
                    case EnumPenActionWhenFull.REMOVE_ONE_THEN_ADD:
                    {
                        return (REMOVE_ONE_THEN_ADD);

                    }                                        
                    default:
                    {
                        // For example, if 5 is not a named member, (EnumPenActionWhenFull)5
                        // produces a message ending in 5.
                        throw new ArgumentException(String.Format("Invalid EnumPenActionWhenFull value: {0}", value));

                    }
                }
            }
            return (base.ConvertTo(context, culture, value, destinationType)); 
        }
    }     
}
