namespace ZalveLia.GaltaBex.Internal
{
   /// <summary>
   /// Provide name of user properties associated to ZalveLia elements
   /// </summary>
   public static class Isa3PropertiesName
   {
      /// <summary>
      /// Define property name for Boolean alias with true value
      /// </summary>
      public const string BoolDataType_TrueAlias = "TrueAlias";

      /// <summary>
      /// Define property name for Boolean alias with false value
      /// </summary>
      public const string BoolDataType_FalseAlias = "FalseAlias";

      /// <summary>
      /// Conversion index property for Analog/Real data type
      /// </summary>
      public const string AnalogDataType_ConversionTableIndex = "ConversionTableIndex";

      /// <summary>
      /// Precision index property for Analog/Real data type
      /// </summary>
      public const string AnalogDataType_PrecisionIndex = "PrecisionIndex";

      /// <summary>
      /// Name of the conversion function property bind to a variable
      /// </summary>
      public const string Variable_ConversionFunction = "ConversionFunction";

      /// <summary>
      /// Name of the IsInline property
      /// </summary>
      public const string IsInline = "IsInline";

      /// <summary>
      /// Name of the Text data type property
      /// </summary>
      public const string TextDataType = "TextDataType";

      /// <summary>
      /// Name of the StringSize property
      /// </summary>
      public const string StringSize = "StringSize";

      /// <summary>
      /// Name of the Dimension property
      /// </summary>
      public const string Dimension = "Dimension";

      /// <summary>
      /// Name of the Direction property
      /// </summary>
      public const string Direction = "Direction";

      /// <summary>
      /// Name of the Wiring property
      /// </summary>
      public const string Wiring = "Wiring";

      /// <summary>
      /// Name of the Attribute property
      /// </summary>
      public const string Attribute = "Attribute";

      /// <summary>
      /// Name of the IsRetained property
      /// </summary>
      public const string IsRetained = "IsRetained";

      /// <summary>
      /// Name of the Unit property
      /// </summary>
      public const string Unit = "Unit";

      /// <summary>
      /// Name of the TextLogicalValue property
      /// </summary>
      public const string TextLogicalValue = "TextLogicalValue";

      /// <summary>
      /// Name of the TextPhysicalValue property
      /// </summary>
      public const string TextPhysicalValue = "TextPhysicalValue";

      /// <summary>
      /// Name of the Lock property
      /// </summary>
      public const string Lock = "Lock";

      /// <summary>
      /// Name of the ModbusAddress property
      /// </summary>
      public const string ModbusAddress = "ModbusAddress";
   }
}
