/*
 * Converts protocol values between EnumProtocol members and their member names as text, and leaves
 * other types to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization ;
using JALROTIX.PVcValidationLibrary.Enumerations;


namespace JALROTIX.PVcValidationLibrary.TypeConverters
{
    public class ProtocolEnumConverter : EnumConverter
    {
        public ProtocolEnumConverter()
            : base(typeof(EnumProtocol))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext  context,
                                           CultureInfo             culture, 
                                           object                  value)
        {
            if (value is string)
            {
                // Upper-casing makes name matching case-insensitive because every member name is
                // upper case: " df1 " becomes "DF1" and parses to DF1, while description text such
                // as "Modbus Serial" matches no name.
                string strValue = ((string)value).Trim().ToUpperInvariant();

                if (strValue.Length == 0)
                {
                    throw new ArgumentException(string.Format("Invalid EnumProtocol value: {0}", strValue)) ;
                }

                // Enum.Parse also accepts digits, so "3" yields MODBUS, while "99" yields an
                // unnamed value that the check below rejects; an unknown name throws here.
                EnumProtocol enumResult = (EnumProtocol) Enum.Parse( typeof( EnumProtocol ), strValue );

                if( Enum.IsDefined( typeof( EnumProtocol ), enumResult ) )
                {
                    return enumResult;
                }

                throw new ArgumentException(string.Format("Invalid EnumProtocol value: {0}", strValue)) ;
            }

            return base.ConvertFrom( context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext  context,
                                         CultureInfo             culture, 
                                         object                  value, 
                                         Type                    destinationType)
        {
            if (destinationType == typeof(string) && value != null )
            {
                // Member names are returned, and ConvertFrom accepts them back unchanged.
                string strValue = ((EnumProtocol) value).ToString();
                return strValue;
            }

            return base.ConvertTo( context, culture, value, destinationType);

        }

    }
}
