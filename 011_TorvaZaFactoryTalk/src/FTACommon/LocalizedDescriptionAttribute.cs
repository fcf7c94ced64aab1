using System;
using System.ComponentModel;
using System.Resources;
using System.Reflection;



namespace TorvaZa.FactoryTalk.FTACommon
{
   /// <summary>
   /// Specifies localized description text for an enum, delegate, property, or event.
   /// </summary>
   public class LocalizedDescriptionAttribute : DescriptionAttribute
   {
      /// <summary>
      /// Initializes a new instance of the LocalizedDescriptionAttribute class using the specified description key.
      /// </summary>
      /// <param name="description">The description key to display.</param>
      public LocalizedDescriptionAttribute(string description)
         : base(description)
      {

      }
      /// <summary>
      /// Returns the resource key passed to the constructor, not translated text.
      /// </summary>
      public override string Description
      {
         get
         {
            return base.Description;
         }
      }

      /// <summary>
      /// obj must be an enum value whose ToString() names a declared field; combined flag values
      /// and undefined values do not.
      /// </summary>
      public static string DescriptionForObject(object obj)
      {
         Type type = obj.GetType();
         FieldInfo info = type.GetField(obj.ToString());
         LocalizedDescriptionAttribute[] pathAttributes =
             (LocalizedDescriptionAttribute[])info.GetCustomAttributes(typeof(LocalizedDescriptionAttribute), false);

         // If they didn't use our attribute type, just return the ToString
         if (0 == pathAttributes.Length)
            return obj.ToString();

         return pathAttributes[0].Description;
      }
   }
}
