/*
 * Maps enum members to and from the text of their EnumDescription attribute, using reflection over
 * the enum's public fields. GetText reads the attribute on the field named by a value, GetEnum
 * searches every field for a matching text, and GetAllTexts collects all texts; no state is kept
 * between calls. A member without the attribute falls back to its name in GetText and is skipped
 * by the other two methods.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
  /// <summary>
  /// Helper functions for working with custom enums.
  /// </summary>
  public class EnumUtils
  {
    /// <summary>
    /// Retrieves the description associated with the specified enum value.
    /// </summary>
    /// <param name="value">Enum value we need text for</param>
    /// <returns>Textual description of enum value</returns>
    public static string GetText( Object value )
    {
       Enum eValue   = (Enum)value;
       Type iType    = eValue.GetType( );
       // An undefined value or a flag combination has a ToString such as "3" or "A, B" that names
       // no field, so the lookup yields null and that raw string is returned.
       FieldInfo iFi = iType.GetField( eValue.ToString( ) );
       if( iFi == null )
       {
         return eValue.ToString( );
       }
       // Inherited attributes are ignored and only the first attribute found is used.
       var aAttrs    = (EnumDescription[]) iFi.GetCustomAttributes( typeof(EnumDescription), false );

       if( aAttrs.Length == 0 )
       {
         return eValue.ToString( );
       }

       EnumDescription description = aAttrs[ 0 ] as EnumDescription;

       if (description == null)
       {
           return eValue.ToString();
       }

       return description.Description;
    }

    /// <summary>
    /// Retrieves a type-safe enum with the specified description
    /// </summary>
    public static T GetEnum< T >( string desc ) 
    {
      T result = default( T );
      Type type = typeof( T );

      if( !type.IsEnum )
      {
        throw new ArgumentException( );
      }

      FieldInfo[] fiList = type.GetFields( );

      // The comparison is exact and case-sensitive, and the first matching field wins when two
      // members share a text.
      var field = fiList.FirstOrDefault(info => {

          var aAttrs = (EnumDescription[])info.GetCustomAttributes(typeof(EnumDescription), false);
          if (aAttrs.Length == 0)
          {
              return false;
          }
          var description = aAttrs[0] as EnumDescription;

          return (description != null) && (description.Description == desc);
          
          });
      
      // When nothing matches, result stays default(T), the enum's zero value, which cannot be told
      // apart from a real member whose value is zero.
      if (field != null)
      {
          result = (T)Enum.Parse( type, field.Name );
      }

      return result;
    }

    public static string[] GetAllTexts<T>( )
    {
       Type iType = typeof( T );

       if( !iType.IsEnum )
       {
         throw new ArgumentException( );
       }

       var names = new List<string>( );
       var iFieldList = iType.GetFields( );

       foreach( FieldInfo iFieldInfo in iFieldList )
       {
           var aAttrs = (EnumDescription[])iFieldInfo.GetCustomAttributes(typeof(EnumDescription), false);

           if (aAttrs.Length == 0)
           {
               continue;
           }

           EnumDescription desc = aAttrs[0] as EnumDescription;

           if (desc == null)
           {
               continue;
           }

           names.Add(desc.Description);
       }

       // Only described members are included, so the array can be shorter than the member list or
       // empty; its order is the order GetFields returns.
       return names.ToArray( );
    }
  }
}
