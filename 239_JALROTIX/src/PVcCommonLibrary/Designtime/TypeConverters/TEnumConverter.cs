/*
 * Type converter for enum T that shows and parses EnumDescription texts through EnumUtils instead
 * of member names, leaving every other source and destination type to the base EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
  public class TEnumConverter< T > : EnumConverter
  {
    public TEnumConverter( )
    : base( typeof( T ) )
    {
    }

    public override Object ConvertFrom  ( ITypeDescriptorContext context,
                                          CultureInfo            culture,
                                          Object                 value )
    {
      var desc = value as string;

      if( desc != null )
      {
        // Surrounding whitespace is trimmed, and an empty or all-blank string is rejected with an
        // ArgumentException.
        string strValue = desc.Trim( );

        if( strValue.Length == 0 )
        {
          throw new ArgumentException( 
              string.Format( "Invalid value: {0}", strValue ) );
        }

        // Text that matches no description does not throw; it yields default(T).
        return EnumUtils.GetEnum< T >( strValue );
      }
       
      return base.ConvertFrom( context, culture, value );
    }

    public override Object ConvertTo  ( ITypeDescriptorContext context, 
                                        CultureInfo            culture,
                                        Object                 value, 
                                        Type                   destinationType )
    {
      if( destinationType == typeof( string ) && value != null )
      {
        // The value must be of type T or this cast throws; a member without a description comes
        // back as its name.
        var eValue = (T)value;
        return EnumUtils.GetText( eValue );
      }

      return base.ConvertTo( context, culture, value, destinationType );
    }
  }
}
