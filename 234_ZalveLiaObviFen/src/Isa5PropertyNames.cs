/*
 * Holds property names as string constants, so all code naming a property shares one spelling.
 * Most values equal their constant's name; the exceptions are the three lower-case ones and
 * VariableModifier. As const fields, their values are copied into referencing assemblies at
 * compile time.
 */
namespace ZalveLia.ObviFen
{
  public static class Isa5PropertyNames
   {
     /// <summary>
     /// SfcElement, From and To have lower-case values, so a case-sensitive comparison with
     /// "SfcElement", "From" or "To" will not match them.
     /// </summary>
     public const string SfcElement = "sfcElement";
     public const string From = "from";
     public const string To = "to";
     /// <summary>
     /// Same text as the CodeType property declared by IIsa5CodeType.
     /// </summary>
     public const string CodeType = "CodeType";
     public const string SimpleIoDeviceInstance = "SimpleIoDeviceInstance";
     public const string OemParameter = "OemParameter";
     public const string Format = "Format";
     public const string Default = "Default";
     public const string FullPath = "FullPath";
     public const string Library = "Library";
     public const string CheckArray = "CheckArray";
     public const string IsFunctionInternalStateEnabled = "IsFunctionInternalStateEnabled";
     public const string CodeOptimizationEnabled = "CodeOptimizationEnabled";
     public const string TargetSupportsOptimizedTicCode = "TargetSupportsOptimizedTicCode";
     public const string IsGeneratingMapFile = "IsGeneratingMapFile";
     public const string IsDumpingPous = "IsDumpingPous";
     public const string IsDumpingConfigurations = "IsDumpingConfigurations";
     public const string IsDumpingNetworks = "IsDumpingNetworks";
     /// <summary>
     /// Same text as Isa5VsxFeatureDefinition.FeaturePassword, but a separate constant, so changing
     /// one leaves the other as it was.
     /// </summary>
     public const string Password = "Password";
     public const string UserAddress = "UserAddress";
     /// <summary>
     /// The gain and offset names come in pairs, each with a second form ending in f.
     /// </summary>
     public const string Gaina = "Gaina";
     public const string Gainb = "Gainb";
     public const string Gainaf = "Gainaf";
     public const string Gainbf = "Gainbf";
     public const string Offset = "Offset";
     public const string Offsetf = "Offsetf";
     public const string ConvFunction = "ConvFunction";
     public const string SymbolicVariable = "SymbolicVariable";
     public const string PhysicalOrder = "PhysicalOrder";
     public const string IsComplexMember = "IsComplexMember";
     /// <summary>
     /// The value is "Modifier", not the constant's name, so code matching on "VariableModifier"
     /// will not find it.
     /// </summary>
     public const string VariableModifier = "Modifier";
     public const string RetainFlags = "RetainFlags";
     public const string ResourceAddress = "ResourceAddress";
     public const string Number = "Number";
     public const string CycleTime = "CycleTime";
     public const string FieldToDisplay = "FieldToDisplay";
     public const string StringSize = "StringSize";
     public const string IsGeneratingMonitoringSymbols = "IsGeneratingMonitoringSymbols";
     public const string IsGenerateDebugInfo = "IsGenerateDebugInfo";
     public const string Language = "Language";
     public const string Direction = "Direction";
     public const string IsRetained = "IsRetained";
     public const string TextRetainFlags = "TextRetainFlags";
     public const string TextInitialValue = "TextInitialValue";
     public const string Dimension = "Dimension";
     public const string Wiring = "Wiring";
     public const string Attribute = "Attribute";
     public const string TextDataType = "TextDataType";
     public const string TextElementType = "TextElementType";
     public const string TextLogicalValue = "TextLogicalValue";
     public const string TextPhysicalValue = "TextPhysicalValue";
     public const string ElementType = "ElementType";
     public const string Word = "Word";
     public const string Equivalent = "Equivalent";
     public const string Fields = "Fields";
     public const string Items = "Items";
     public const string Children = "Children";
     public const string DimensionCRC = "DimensionCRC";
     public const string HasDimension = "HasDimension";
     public const string DataTypeCRC = "DataTypeCRC";
     public const string GroupId = "GroupId";
     public const string SupportIEC61850 = "SupportIEC61850";
     public const string IsInterrupt = "IsInterrupt";
     public const string InterruptDataType = "InterruptDataType";
     public const string InterruptSelection = "InterruptSelection";
     /// <summary>
     /// Close to, but not the same text as, Isa5VsxFeatureDefinition.FeatureWriteAccess, which is
     /// "WriteAccess Enabled".
     /// </summary>
     public const string WriteAccess = "WriteAccess";
     public const string EnableCompilerVerification = "EnableCompilerVerification";
     public const string Scope = "Scope";
     public const string Groups = "Groups";
     /// <summary>
     /// Same text as the Order property of IIsa5OrderedElement, which the parameter ordering
     /// compares.
     /// </summary>
     public const string Order = "Order";
     public const string IsClosed = "IsClosed";
   }
}
