/*
 * Holds the resource keys used to localize the text that describes properties, plus three
 * attribute subclasses that turn such a key into text from Viewpoints.ResourceManager for the
 * current UI culture. A property marked with, for example, SRIsa5.DisplayName(SRIsa5.CodeSize)
 * gets an attribute that first stores the key and then, on the first read of its text, looks the
 * key up and keeps the result. The keys are constants because C# requires attribute arguments to
 * be compile-time constants. Each attribute instance translates only once, so a later change of
 * CultureInfo.CurrentUICulture does not alter text that instance has already produced.
 */
using ZalveLia.DotNet.Util;
using System;
using System.ComponentModel;
using System.Globalization;

namespace ZalveLia.ObviFen.Globalization
{
    /// <summary>
    /// Serves only as a container: it declares no instance state, and all of its members are
    /// constants or nested types, so nothing here depends on creating an SRIsa5 object.
    /// </summary>
    public class SRIsa5
    {
        /// <summary>
        /// Each value is a key looked up in the resource set, and almost every value equals its
        /// member name. The POU order and POU language keys below are the exceptions, because their
        /// values spell Pou. These are const, so their values are copied into each assembly that
        /// uses them at compile time, and changing a value means rebuilding those assemblies as
        /// well as renaming the resource entry.
        /// </summary>
        public const string AdvancedSettings = "AdvancedSettings";
        /// <summary>
        /// When a Category key is given to the nested CategoryAttribute and has no resource entry,
        /// the base class keeps the key itself as the category text. This differs from the
        /// description and display name attributes, which end up with null in that case.
        /// </summary>
        public const string CategoryCode = "CategoryCode";
        public const string CategoryCodeGeneration = "CategoryCodeGeneration";
        public const string CategoryConsumingGroup = "CategoryConsumingGroup";
        public const string CategoryConsumptionBehavior = "CategoryConsumptionBehavior";
        public const string CategoryGeneral = "CategoryGeneral";
        public const string CategoryHardware = "CategoryHardware";
        public const string CategoryInfo = "CategoryInfo";
        public const string CategoryMemoryUsageInfo = "CategoryMemoryUsageInfo";
        public const string CategoryLink = "CategoryLink";
        public const string CategoryOnline = "CategoryOnline";
        public const string CategoryOptimizer = "CategoryOptimizer";
        public const string CategoryOther = "CategoryOther";
        public const string CategoryParameters = "CategoryParameters";
        public const string CategoryProducingGroup = "CategoryProducingGroup";
        public const string CategorySettings = "CategorySettings";
        /// <summary>
        /// From here on, most keys come in pairs: a name key and the same text with a Description
        /// suffix, so a property can take one for its display name and the other for its
        /// description. Both entries must exist in the resources, because a missing entry turns the
        /// looked-up text into null instead of leaving the key.
        /// </summary>
        public const string CheckArrayIndex = "CheckArrayIndex";
        public const string CheckArrayIndexDescription = "CheckArrayIndexDescription";
        public const string ClassNameCamProject = "ClassNameCamProject";
        public const string ClassNameConfig = "ClassNameConfig";
        public const string ClassNameConnection = "ClassNameConnection";
        public const string ClassNameExportedBinding = "ClassNameExportedBinding";
        public const string ClassNameExportedBindingVariable = "ClassNameExportedBindingVariable";
        public const string ClassNameImportedBindingGroup = "ClassNameImportedBindingGroup";
        public const string ClassNameImportedBindingVariable = "ClassNameImportedBindingVariable";
        public const string ClassNameNetwork = "ClassNameNetwork";
        public const string ClassNamePOU = "ClassNamePOU";
        public const string ClassNameResource = "ClassNameResource";
        public const string ClassNameVariable = "ClassNameVariable";
        public const string CodeForSimulation = "CodeForSimulation";
        public const string CodeForSimulationDescription = "CodeForSimulationDescription";
        public const string CodeSize = "CodeSize";
        public const string CodeSizeDescription = "CodeSizeDescription";
        public const string Comment = "Comment";
        public const string CommentCamProject = "CommentCamProject";
        public const string CommentElement = "CommentElement";
        public const string CompilerOptions = "CompilerOptions";
        public const string CompilerOptionsDescription = "CompilerOptionsDescription";
        public const string CycleTiming = "CycleTiming";
        public const string CycleTimingDescription = "CycleTimingDescription";
        public const string DefaultValue = "DefaultValue";
        public const string DefaultValueDescription = "DefaultValueDescription";
        public const string Description = "Description";
        public const string DescriptionCamProject = "DescriptionCamProject";
        public const string DescriptionElement = "DescriptionElement";
        public const string DetectErrors = "DetectErrors";
        public const string DetectErrorsDescription = "DetectErrorsDescription";
        public const string Dimension = "Dimension";
        public const string DimensionDescription = "DimensionDescription";
        public const string DumpConfigurationsFiles = "DumpConfigurationsFiles";
        public const string DumpConfigurationsFilesDescription = "DumpConfigurationsFilesDescription";
        public const string DumpNetwork = "DumpNetwork";
        public const string DumpNetworkDescription = "DumpNetworkDescription";
        public const string DumpPOUFiles = "DumpPOUFiles";
        public const string DumpPOUFilesDescription = "DumpPOUFilesDescription";
        public const string EmbeddedTableType = "EmbeddedTableType";
        public const string EmbeddedTableTypeDescription = "EmbeddedTableTypeDescription";
        public const string EmbeddedZipSource = "EmbeddedZipSource";
        public const string EmbeddedZipSourceDescription = "EmbeddedZipSourceDescription";
        public const string EmbedSymbolTable = "EmbedSymbolTable";
        public const string EmbedSymbolTableDescription = "EmbedSymbolTableDescription";
        public const string EnableCodeOptimization = "EnableCodeOptimization";
		/// <summary>
		/// This pair is interleaved with the EnableCodeOptimization pair. The order of const
		/// declarations has no effect, so entries can be regrouped freely.
		/// </summary>
		public const string TargetSupportsOptimizedTicCode = "TargetSupportsOptimizedTicCode";
        public const string EnableCodeOptimizationDescription = "EnableCodeOptimizationDescription";
		public const string TargetSupportsOptimizedTicCodeDescription = "TargetSupportsOptimizedTicCodeDescription";
        public const string ErrorVariable = "ErrorVariable";
        public const string ErrorVariableDescription = "ErrorVariableDescription";
        public const string ExecutionMode = "ExecutionMode";
        public const string ExecutionModeDescription = "ExecutionModeDescription";
        public const string FullName = "FullName";
        public const string FullNameDescription = "FullNameDescription";
        public const string FunctionInternalStateEnable = "FunctionInternalStateEnable";
        public const string FunctionInternalStateEnableDescription = "FunctionInternalStateEnableDescription";
        public const string GainFactor = "GainFactor";
        public const string GainFactorDescription = "GainFactorDescription";
        public const string GenerateDebugInfo = "GenerateDebugInfo";
        public const string GenerateDebugInfoDescription = "GenerateDebugInfoDescription";
        public const string GenerateMapFile = "GenerateMapFile";
        public const string GenerateMapFileDescription = "GenerateMapFileDescription";
        public const string GenerateSymbolsMonitoring = "GenerateSymbolsMonitoring";
        public const string GenerateSymbolsMonitoringDescription = "GenerateSymbolsMonitoringDescription";
        public const string GroupID = "GroupID";
        public const string GroupIDDescription = "GroupIDDescription";
        public const string InitialValue = "InitialValue";
        public const string InitialValueDescription = "InitialValueDescription";
        public const string InstanceSymbolsExtraBytes = "InstanceSymbolsExtraBytes";
        public const string InstanceSymbolsExtraBytesDescription = "InstanceSymbolsExtraBytesDescription";
        public const string IsEnhancedTarget = "IsEnhancedTarget";
        public const string IsEnhancedTargetDescription = "IsEnhancedTargetDescription";
        public const string IsPasswordProtected = "IsPasswordProtected";
        public const string IsPasswordProtectedDescription = "IsPasswordProtectedDescription";
        public const string LastValue = "LastValue";
        public const string LastValueDescription = "LastValueDescription";
        public const string Lock = "Lock";
        public const string LockDescription = "LockDescription";
        public const string LogicalValue = "LogicalValue";
        public const string LogicalValueDescription = "LogicalValueDescription";
        public const string MemoryForRetain = "MemoryForRetain";
        public const string MemoryForRetainDescription = "MemoryForRetainDescription";
        /// <summary>
        /// Like Name, Path, Target and several other keys nearby, MemorySize and MemorySizeConfig
        /// have no Description partner.
        /// </summary>
        public const string MemorySize = "MemorySize";
        public const string MemorySizeConfig = "MemorySizeConfig";
        public const string Name = "Name";
        public const string NameCamProject = "NameCamProject";
        public const string NameElement = "NameElement";
        public const string NbStoredErrors = "NbStoredErrors";
        public const string NbStoredErrorsDescription = "NbStoredErrorsDescription";
        public const string Network = "Network";
        public const string NetworkDescription = "NetworkDescription";
        public const string NetworkInstanceName = "NetworkInstanceName";
        public const string Networks = "Networks";
        public const string NetworksCamProjects = "NetworksCamProjects";
        public const string None = "None";
        public const string OfflineString = "OfflineString";
        public const string OffsetFactor = "OffsetFactor";
        public const string OffsetFactorDescription = "OffsetFactorDescription";
        public const string OnlineBehavior = "OnlineBehavior";
        public const string OnlineBehaviorDescription = "OnlineBehaviorDescription";
        public const string Path = "Path";
        public const string PathElement = "PathElement";
        public const string PathMDB = "PathMDB";
        public const string PhysicalValue = "PhysicalValue";
        public const string PhysicalValueDescription = "PhysicalValueDescription";
        public const string ProducerGroup = "ProducerGroup";
        public const string ProducerGroupDescription = "ProducerGroupDescription";
        public const string ProjectPath = "ProjectPath";
        public const string ProjectPathDescription = "ProjectPathDescription";
        public const string Attribute = "Attribute";
        public const string AttributeDescription = "AttributeDescription";
        public const string ResourceNumber = "ResourceNumber";
        public const string ResourceNumberDescription = "ResourceNumberDescription";
        public const string ResourceNumberText = "ResourceNumberText";
        public const string Scope = "Scope";
        public const string ScopeDescription = "ScopeDescription";
        public const string Settings = "Settings";
        public const string StringSize = "StringSize";
        public const string StringSizeDescription = "StringSizeDescription";
        public const string StructuredCSourceCode = "StructuredCSourceCode";
        public const string StructuredCSourceCodeDescription = "StructuredCSourceCodeDescription";
        public const string SupportIEC61850 = "SupportIEC61850";
        public const string SupportIEC61850Description = "SupportIEC61850Description";
        public const string TagOrder = "TagOrder";
        public const string TagOrderDescription = "TagOrderDescription";
        public const string Target = "Target";
        public const string TargetConfig = "TargetConfig";
        public const string TaskName = "TaskName";
        public const string TaskNameDescription = "TaskNameDescription";
        public const string TICCode = "TICCode";
        public const string TICCodeDescription = "TICCodeDescription";
        public const string TokensLimit = "TokensLimit";
        public const string TokensLimitDescription = "TokensLimitDescription";
        public const string TriggerCycles = "TriggerCycles";
        public const string TriggerCyclesDescription = "TriggerCyclesDescription";
        public const string UseLastValue = "UseLastValue";
        public const string UseLastValueDescription = "UseLastValueDescription";
        public const string UserVariableSize = "UserVariableSize";
        public const string UserVariableSizeDescription = "UserVariableSizeDescription";
        public const string VariableAlias = "VariableAlias";
        public const string VariableAliasDescription = "VariableAliasDescription";
        public const string VariableDataType = "VariableDataType";
        public const string VariableDataTypeDescription = "VariableDataTypeDescription";
        public const string VariableDirection = "VariableDirection";
        public const string VariableDirectionDescription = "VariableDirectionDescription";
        public const string Wiring = "Wiring";
        public const string WiringDescription = "WiringDescription";
        public const string Retain = "Retain";
        public const string RetainDescription = "RetainDescription";
        public const string CycleTimeUnits = "CycleTimeUnits";
        public const string CycleTimeUnitsDescription = "CycleTimeUnitsDescription";
        /// <summary>
        /// The two cycle time base keys differ only in their unit suffix, and neither has a
        /// Description partner.
        /// </summary>
        public const string CycleTimeBaseValueMs = "CycleTimeBaseValueMs";
        public const string CycleTimeBaseValueMicroSec = "CycleTimeBaseValueMicroSec";
        public const string MemoryUsageCode = "MemoryUsageCode";
        public const string MemoryUsageCodeDescription = "MemoryUsageCodeDescription";
        public const string MemoryUsageData = "MemoryUsageData";
        public const string MemoryUsageDataDescription = "MemoryUsageDataDescription";
        public const string POUIsInterrupt = "POUIsInterrupt";
        public const string POUIsInterruptDescription = "POUIsInterruptDescription";
        public const string Password = "Password";
        public const string PasswordDescription = "PasswordDescription";
        public const string MemoryUsageRetain = "MemoryUsageRetain";
        public const string MemoryUsageRetainDescription = "MemoryUsageRetainDescription";
        public const string MemoryUsageTemporaryVariables = "MemoryUsageTemporaryVariables";
        public const string MemoryUsageTemporaryVariablesDescription = "MemoryUsageTemporaryVariablesDescription";
        public const string MemoryUsageCompressedFileSize = "MemoryUsageCompressedFileSize";
        public const string MemoryUsageCompressedFileSizeDescription = "MemoryUsageCompressedFileSizeDescription";
        public const string MemoryUsageSymbolTableMapSize = "MemoryUsageSymbolTableMapSize";
        public const string MemoryUsageSymbolTableMapSizeDescription = "MemoryUsageSymbolTableMapSizeDescription";
        public const string DataSpaceUsage = "DataSpaceUsage";
        public const string DataSpaceUsageDescription = "DataSpaceUsageDescription";
        public const string UserVariableDataSpaceUsageGrowthSinceLastDownload = "UserVariableDataSpaceUsageGrowthSinceLastDownload";
        public const string UserVariableDataSpaceUsageGrowthSinceLastDownloadDescription = "UserVariableDataSpaceUsageGrowthSinceLastDownloadDescription";
        public const string BiggestFreeContinuousUserVariableBlockSize = "BiggestFreeContinuousUserVariableBlockSize";
        public const string BiggestFreeContinuousUserVariableBlockSizeDescription = "BiggestFreeContinuousUserVariableBlockSizeDescription";
        public const string ResourceTargetParameters = "ResourceTargetParameters";
        public const string ResourceTargetParametersDescription = "ResourceTargetParametersDescription";
        /// <summary>
        /// The value spells Pou while the member name spells POU, so the resource files must
        /// contain PouOrder and PouOrderDescription. An entry keyed by the member name would never
        /// be found.
        /// </summary>
        public const string POUOrder = "PouOrder";
        public const string POUOrderDescription = "PouOrderDescription";


        /// <summary>
        /// These keys and the online SFC keys below follow the same pattern: category keys alone,
        /// other keys paired with a Description partner where they have one.
        /// </summary>
        public const string MemorySizeOnline = "MemorySizeOnline";
        public const string CategoryOnlineMemorySizeForChanges = "CategoryOnlineMemorySizeForChanges";
        public const string CategorySfcDynamicBehaviourLimits = "CategorySfcDynamicBehaviourLimits";
        public const string OnlineMaxExtraPous = "OnlineMaxExtraPous";
        public const string OnlineMaxExtraPousDescription = "OnlineMaxExtraPousDescription";
        public const string OnlineMemorySfc = "OnlineMemorySfc";
        public const string OnlineMemorySfcDescription = "OnlineMemorySfcDescription";


        public const string CompilationVersionNumber = "CompilationVersionNumber";
        public const string CompilationVersionNumberDescription = "CompilationVersionNumberDescription";
        /// <summary>
        /// This has the same spelling split as POUOrder: the resource entries are PouLanguage and
        /// PouLanguageDescription.
        /// </summary>
        public const string POULanguage = "PouLanguage";
        public const string POULanguageDescription = "PouLanguageDescription";

        /// <summary>
        /// This pair breaks the usual pattern. The display key ends in DisplayName, so there is no
        /// plain TagReferences key, and the two names share only the TagReferences prefix.
        /// </summary>
        public const string TagReferencesDisplayName = "TagReferencesDisplayName";
        public const string TagReferencesDescription = "TagReferencesDescription";

        /// <summary>
        /// Because AttributeUsage is All, this attribute can be placed on any target. The base type
        /// is written in full because inside SRIsa5 the short name DescriptionAttribute resolves to
        /// this nested class, which would make the class its own base.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
        {
            /// <summary>
            /// The base constructor stores the argument, a resource key, as DescriptionValue. Until
            /// Description is first read, the attribute therefore holds the key rather than
            /// translated text.
            /// </summary>
            public DescriptionAttribute(string description) : base(description)
            {
            }

            /// <summary>
            /// The lookup waits until the first read, so attributes that are never inspected never
            /// touch the resource manager.
            /// </summary>
            public override string Description
            {
                get
                {
                    // The flag confines the lookup to the first read. For example, with key
                    // CodeSizeDescription the first read calls GetString with that key and the
                    // current UI culture, stores the returned text in DescriptionValue and returns
                    // it. Each later read returns that stored text without another lookup, even if
                    // the UI culture has since changed.
                    if (!_replaced)
                    {
                        // The flag is set before the lookup. If GetString throws, the flag is
                        // already true and DescriptionValue still holds the key, so later reads
                        // return the key without trying again.
                        _replaced = true;
                        // This overwrites the key. ResourceManager.GetString returns null when
                        // neither the culture nor its fallbacks has an entry for the key, and
                        // Description then becomes null rather than falling back to the key.
                        DescriptionValue = Viewpoints.ResourceManager.GetString(base.Description, CultureInfo.CurrentUICulture);
                    }
                    // The base getter returns DescriptionValue, which by now holds the looked-up
                    // text, or the key if the lookup threw.
                    return base.Description;
                }
            }

            /// <summary>
            /// The flag is per instance, so each attribute instance translates on its own first
            /// read, using the UI culture current at that moment.
            /// </summary>
            private bool _replaced;
        }

        /// <summary>
        /// Uses the same lazy, one-time translation as the nested DescriptionAttribute, applied to
        /// DisplayNameValue. The base type is fully qualified for the same reason: the short name
        /// would resolve to this nested class itself.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
        {
            /// <summary>
            /// The key passed here serves as the display name until the first read of DisplayName
            /// replaces it.
            /// </summary>
            public DisplayNameAttribute(string displayName) : base(displayName)
            {
            }

            public override string DisplayName
            {
                get
                {
                    // On the first read only, the stored key is swapped for the looked-up text.
                    // Later reads return the stored result unchanged.
                    if (!_replaced)
                    {
                        // This is set before the lookup. A throwing GetString therefore leaves the
                        // key in DisplayNameValue, and that key is returned from then on.
                        _replaced = true;
                        // If the key has no resource entry, GetString returns null and DisplayName
                        // stays null for this instance from then on.
                        DisplayNameValue = Viewpoints.ResourceManager.GetString(base.DisplayName, CultureInfo.CurrentUICulture);
                    }
                    return base.DisplayName;
                }
            }

            private bool _replaced;
        }

        /// <summary>
        /// Unlike the other two attributes, this one relies on the base class's own once-only
        /// localization. The base Category getter calls GetLocalizedString on first access and
        /// keeps the original value when it returns null, so a missing key shows the key itself.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public sealed class CategoryAttribute : System.ComponentModel.CategoryAttribute
            {
            public CategoryAttribute(string category) : base(category)
            {
            }

            /// <summary>
            /// This replaces the base lookup, which only recognizes the framework's built-in
            /// category names, with a lookup of any key in Viewpoints.ResourceManager. As a result,
            /// the built-in names are translated only if they also appear in that resource set.
            /// </summary>
            protected override string GetLocalizedString(string value)
            {
                // The current UI culture is read when the base class first asks for the category.
                // A null result here is allowed and keeps the key as the category text.
                return Viewpoints.ResourceManager.GetString(value, CultureInfo.CurrentUICulture);
            }
        }
    }
}
