namespace TorvaZa.Client.Services.Query
{
   /// <summary>
   /// Field Type Enumeration
   /// </summary>
   public enum FieldType
   {
      /// <summary>
      /// Property type in DIB's RAT schema
      /// </summary>
      Property,

      /// <summary>
      /// Constant type in DIB's RAT schema
      /// </summary>
      Const,

      /// <summary>
      /// List type in DIB's RAT schema - can be tag/property or tag/DB Column value
      /// </summary>
      List,

      /// <summary>
      /// Undefined
      /// </summary>
      Undefined
   };
}
