/*
 * Converts controller values between EnumController members and their description text, and leaves
 * other source and target types to EnumConverter; the enum's TypeConverter attribute attaches it.
 */
using System;
using System.ComponentModel;
using System.Globalization ;
using JALROTIX.PVcValidationLibrary.Enumerations;


namespace JALROTIX.PVcValidationLibrary.TypeConverters
{
    public class ControllerEnumConverter : EnumConverter
    {
        public ControllerEnumConverter()
            : base(typeof(EnumController))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext  context,
                                           CultureInfo             culture, 
                                           object                  value)
        {
            if (value is string)
            {
                // Surrounding spaces are trimmed, and EnumEx matches the rest against descriptions
                // ignoring case, so " slc 5/04 " gives SLC_5_04.
                string strValue = ((string)value).Trim();

                // Blank or whitespace-only input is rejected before any lookup.
                if (strValue.Length == 0)
                {
                    throw new ArgumentException(string.Format("Invalid Controller description: {0}", strValue)) ;
                }

                // An unmatched description yields default(EnumController), which is 0 and not a
                // defined member, so it is rejected here.
                EnumController enumResult = EnumEx.GetEnumFromDescription<EnumController>(strValue);
                if (!Enum.IsDefined(typeof(EnumController), enumResult))
                {
                    throw new ArgumentException(string.Format("Invalid Controller description: {0}", strValue)) ;
                }
                return enumResult;
            }

            return base.ConvertFrom( context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext  context,
                                         CultureInfo              culture, 
                                         object                   value, 
                                         Type                     destinationType)
        {
            if (destinationType == typeof(string) && value != null )
            {
                // The cast expects value to be an EnumController; an undefined number such as 9
                // has no name, so no description is found and the throw below runs.
                string strValue = ((EnumController) value).GetDescriptionFromEnum();

                if( strValue != null ) 
                {
                    return strValue;
                }

                throw new ArgumentException(string.Format("Invalid EnumController value: {0}", value)) ;
            }

            // Non-string targets, and null values, fall through to EnumConverter.
            return base.ConvertTo( context, culture, value, destinationType);

        }

    }
}
