namespace TorvaZa.Client.Services.Query
{
   /// <summary>
   /// PredefinedQuery Enumeration
   /// </summary>
   public enum PredefinedQueryType
   {
      /// <summary>
      /// Use to Query predefined type Devices.
      /// </summary>
      Devices,

      /// <summary>
      /// Use to query predefined type Programs
      /// </summary>
      Programs,

      /// <summary>
      /// Use to Query predefined type Datalogs only (nonNative datalogs)
      /// </summary>
      DataLogs,

      /// <summary>
      /// Use to Query predefined type Tags (only root devices with attached)
      /// </summary>
      Tags,
      
      /// <summary>
      /// Query all Tags (including orphaned ones)
      /// </summary>
      AllTags,
            
      /// <summary>
      /// Use to Query predefined type Datatypes
      /// </summary>
      DataTypes,
      
      /// <summary>
      /// Use to Query predefined type DataTypesMembers
      /// </summary>
      DataTypeMembers,
      
      /// <summary>
      /// Use to Query predefined type Product DataTypes
      /// </summary>
      Product_DataTypes,
      
      /// <summary>
      /// Use to Query predefined type Module DataTypes
      /// </summary>
      Module_DataTypes,
      
      /// <summary>
      /// Use to Query predefined type User Datatypes
      /// </summary>
      User_DataTypes,

      /// <summary>
      /// Possible future - undefined for now
      /// </summary>
      AllMembersForType,
      
      /// <summary>
      /// Undefined Query
      /// </summary>
      Undefined
   }
}
