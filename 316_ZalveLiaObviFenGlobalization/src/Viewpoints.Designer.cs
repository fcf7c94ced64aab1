#define CODE_ANALYSIS
#pragma warning disable 1591

namespace ZalveLia.ObviFen.Globalization {
    using System;
    
    
    /// <summary>
    ///   Classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Viewpoints {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
		
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Viewpoints() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.ObviFen.Globalization.Viewpoints", typeof(Viewpoints).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
		public static string AdvancedSettings {
			get {
				return ResourceManager.GetString("AdvancedSettings", resourceCulture);
			}
		}
		
		public static string Attribute {
			get {
				return ResourceManager.GetString("Attribute", resourceCulture);
			}
		}
		
		public static string AttributeDescription {
			get {
				return ResourceManager.GetString("AttributeDescription", resourceCulture);
			}
		}
		
		public static string AttributeRead {
			get {
				return ResourceManager.GetString("AttributeRead", resourceCulture);
			}
		}
		
		public static string AttributeReadWrite {
			get {
				return ResourceManager.GetString("AttributeReadWrite", resourceCulture);
			}
		}
		
		public static string AttributeWrite {
			get {
				return ResourceManager.GetString("AttributeWrite", resourceCulture);
			}
		}
		
		public static string BiggestFreeContinuousUserVariableBlockSize {
			get {
				return ResourceManager.GetString("BiggestFreeContinuousUserVariableBlockSize", resourceCulture);
			}
		}
		
		public static string BiggestFreeContinuousUserVariableBlockSizeDescription {
			get {
				return ResourceManager.GetString("BiggestFreeContinuousUserVariableBlockSizeDescription", resourceCulture);
			}
		}
		
		public static string CategoryCode {
			get {
				return ResourceManager.GetString("CategoryCode", resourceCulture);
			}
		}
		
		public static string CategoryCodeGeneration {
			get {
				return ResourceManager.GetString("CategoryCodeGeneration", resourceCulture);
			}
		}
		
		public static string CategoryConsumingGroup {
			get {
				return ResourceManager.GetString("CategoryConsumingGroup", resourceCulture);
			}
		}
		
		public static string CategoryConsumptionBehavior {
			get {
				return ResourceManager.GetString("CategoryConsumptionBehavior", resourceCulture);
			}
		}
		
		public static string CategoryCustomFields {
			get {
				return ResourceManager.GetString("CategoryCustomFields", resourceCulture);
			}
		}
		
		public static string CategoryGeneral {
			get {
				return ResourceManager.GetString("CategoryGeneral", resourceCulture);
			}
		}
		
		public static string CategoryHardware {
			get {
				return ResourceManager.GetString("CategoryHardware", resourceCulture);
			}
		}
		
		public static string CategoryInfo {
			get {
				return ResourceManager.GetString("CategoryInfo", resourceCulture);
			}
		}
		
		public static string CategoryInterrupt {
			get {
				return ResourceManager.GetString("CategoryInterrupt", resourceCulture);
			}
		}
		
		public static string CategoryLink {
			get {
				return ResourceManager.GetString("CategoryLink", resourceCulture);
			}
		}
		
		public static string CategoryLinkInfo {
			get {
				return ResourceManager.GetString("CategoryLinkInfo", resourceCulture);
			}
		}
		
		public static string CategoryMemoryUsageInfo {
			get {
				return ResourceManager.GetString("CategoryMemoryUsageInfo", resourceCulture);
			}
		}
		
		public static string CategoryMirror {
			get {
				return ResourceManager.GetString("CategoryMirror", resourceCulture);
			}
		}
		
		public static string CategoryOnline {
			get {
				return ResourceManager.GetString("CategoryOnline", resourceCulture);
			}
		}
		
		public static string CategoryOnlineMemorySizeForChanges {
			get {
				return ResourceManager.GetString("CategoryOnlineMemorySizeForChanges", resourceCulture);
			}
		}
		
		public static string CategoryOptimizer {
			get {
				return ResourceManager.GetString("CategoryOptimizer", resourceCulture);
			}
		}
		
		public static string CategoryOther {
			get {
				return ResourceManager.GetString("CategoryOther", resourceCulture);
			}
		}
		
		public static string CategoryParameters {
			get {
				return ResourceManager.GetString("CategoryParameters", resourceCulture);
			}
		}
		
		public static string CategoryProducingGroup {
			get {
				return ResourceManager.GetString("CategoryProducingGroup", resourceCulture);
			}
		}
		
		public static string CategorySettings {
			get {
				return ResourceManager.GetString("CategorySettings", resourceCulture);
			}
		}
		
		public static string CategorySfcDynamicBehaviourLimits {
			get {
				return ResourceManager.GetString("CategorySfcDynamicBehaviourLimits", resourceCulture);
			}
		}
		
		public static string CheckArrayIndex {
			get {
				return ResourceManager.GetString("CheckArrayIndex", resourceCulture);
			}
		}
		
		public static string CheckArrayIndexDescription {
			get {
				return ResourceManager.GetString("CheckArrayIndexDescription", resourceCulture);
			}
		}
		
		public static string ClassNameArray {
			get {
				return ResourceManager.GetString("ClassNameArray", resourceCulture);
			}
		}
		
		public static string ClassNameCamProject {
			get {
				return ResourceManager.GetString("ClassNameCamProject", resourceCulture);
			}
		}
		
		public static string ClassNameComplexBodyValue {
			get {
				return ResourceManager.GetString("ClassNameComplexBodyValue", resourceCulture);
			}
		}
		
		public static string ClassNameConfig {
			get {
				return ResourceManager.GetString("ClassNameConfig", resourceCulture);
			}
		}
		
		public static string ClassNameConnection {
			get {
				return ResourceManager.GetString("ClassNameConnection", resourceCulture);
			}
		}
		
		public static string ClassNameExportedBinding {
			get {
				return ResourceManager.GetString("ClassNameExportedBinding", resourceCulture);
			}
		}
		
		public static string ClassNameExportedBindingVariable {
			get {
				return ResourceManager.GetString("ClassNameExportedBindingVariable", resourceCulture);
			}
		}
		
		public static string ClassNameGroup {
			get {
				return ResourceManager.GetString("ClassNameGroup", resourceCulture);
			}
		}
		
		public static string ClassNameImportedBindingGroup {
			get {
				return ResourceManager.GetString("ClassNameImportedBindingGroup", resourceCulture);
			}
		}
		
		public static string ClassNameImportedBindingVariable {
			get {
				return ResourceManager.GetString("ClassNameImportedBindingVariable", resourceCulture);
			}
		}
		
		public static string ClassNameNetwork {
			get {
				return ResourceManager.GetString("ClassNameNetwork", resourceCulture);
			}
		}
		
		public static string ClassNameOemChannelParamInstance {
			get {
				return ResourceManager.GetString("ClassNameOemChannelParamInstance", resourceCulture);
			}
		}
		
		public static string ClassNameOemParamInstance {
			get {
				return ResourceManager.GetString("ClassNameOemParamInstance", resourceCulture);
			}
		}
		
		public static string ClassNamePOU {
			get {
				return ResourceManager.GetString("ClassNamePOU", resourceCulture);
			}
		}
		
		public static string ClassNameProject {
			get {
				return ResourceManager.GetString("ClassNameProject", resourceCulture);
			}
		}
		
		public static string ClassNameResource {
			get {
				return ResourceManager.GetString("ClassNameResource", resourceCulture);
			}
		}
		
		public static string ClassNameStructure {
			get {
				return ResourceManager.GetString("ClassNameStructure", resourceCulture);
			}
		}
		
		public static string ClassNameVariable {
			get {
				return ResourceManager.GetString("ClassNameVariable", resourceCulture);
			}
		}
		
		public static string CodeForSimulation {
			get {
				return ResourceManager.GetString("CodeForSimulation", resourceCulture);
			}
		}
		
		public static string CodeForSimulationDescription {
			get {
				return ResourceManager.GetString("CodeForSimulationDescription", resourceCulture);
			}
		}
		
		public static string CodeSize {
			get {
				return ResourceManager.GetString("CodeSize", resourceCulture);
			}
		}
		
		public static string CodeSizeDescription {
			get {
				return ResourceManager.GetString("CodeSizeDescription", resourceCulture);
			}
		}
		
		public static string CombinedCRCCurrent {
			get {
				return ResourceManager.GetString("CombinedCRCCurrent", resourceCulture);
			}
		}
		
		public static string CombinedCRCPrevious {
			get {
				return ResourceManager.GetString("CombinedCRCPrevious", resourceCulture);
			}
		}
		
		public static string Comment {
			get {
				return ResourceManager.GetString("Comment", resourceCulture);
			}
		}
		
		public static string CommentCamProject {
			get {
				return ResourceManager.GetString("CommentCamProject", resourceCulture);
			}
		}
		
		public static string CommentElement {
			get {
				return ResourceManager.GetString("CommentElement", resourceCulture);
			}
		}
		
		public static string CompilationDateCurrent {
			get {
				return ResourceManager.GetString("CompilationDateCurrent", resourceCulture);
			}
		}
		
		public static string CompilationDatePrevious {
			get {
				return ResourceManager.GetString("CompilationDatePrevious", resourceCulture);
			}
		}
		
		public static string CompilationVersionNumber {
			get {
				return ResourceManager.GetString("CompilationVersionNumber", resourceCulture);
			}
		}
		
		public static string CompilationVersionNumberDecription {
			get {
				return ResourceManager.GetString("CompilationVersionNumberDecription", resourceCulture);
			}
		}
		
		public static string CompilerOptions {
			get {
				return ResourceManager.GetString("CompilerOptions", resourceCulture);
			}
		}
		
		public static string CompilerOptionsDescription {
			get {
				return ResourceManager.GetString("CompilerOptionsDescription", resourceCulture);
			}
		}
		
		public static string CurrentCRC {
			get {
				return ResourceManager.GetString("CurrentCRC", resourceCulture);
			}
		}
		
		public static string CycleTimeBaseValueMicroSec {
			get {
				return ResourceManager.GetString("CycleTimeBaseValueMicroSec", resourceCulture);
			}
		}
		
		public static string CycleTimeBaseValueMs {
			get {
				return ResourceManager.GetString("CycleTimeBaseValueMs", resourceCulture);
			}
		}
		
		public static string CycleTimeUnits {
			get {
				return ResourceManager.GetString("CycleTimeUnits", resourceCulture);
			}
		}
		
		public static string CycleTimeUnitsDescription {
			get {
				return ResourceManager.GetString("CycleTimeUnitsDescription", resourceCulture);
			}
		}
		
		public static string CycleTiming {
			get {
				return ResourceManager.GetString("CycleTiming", resourceCulture);
			}
		}
		
		public static string CycleTimingDescription {
			get {
				return ResourceManager.GetString("CycleTimingDescription", resourceCulture);
			}
		}
		
		public static string CycleTimingOutOfRange {
			get {
				return ResourceManager.GetString("CycleTimingOutOfRange", resourceCulture);
			}
		}
		
		public static string CycleToCycle {
			get {
				return ResourceManager.GetString("CycleToCycle", resourceCulture);
			}
		}
		
		public static string DataSpaceUsage {
			get {
				return ResourceManager.GetString("DataSpaceUsage", resourceCulture);
			}
		}
		
		public static string DataSpaceUsageDescription {
			get {
				return ResourceManager.GetString("DataSpaceUsageDescription", resourceCulture);
			}
		}
		
		public static string DefaultValue {
			get {
				return ResourceManager.GetString("DefaultValue", resourceCulture);
			}
		}
		
		public static string DefaultValueDescription {
			get {
				return ResourceManager.GetString("DefaultValueDescription", resourceCulture);
			}
		}
		
		public static string Description {
			get {
				return ResourceManager.GetString("Description", resourceCulture);
			}
		}
		
		public static string DescriptionCamProject {
			get {
				return ResourceManager.GetString("DescriptionCamProject", resourceCulture);
			}
		}
		
		public static string DescriptionElement {
			get {
				return ResourceManager.GetString("DescriptionElement", resourceCulture);
			}
		}
		
		public static string DetectErrors {
			get {
				return ResourceManager.GetString("DetectErrors", resourceCulture);
			}
		}
		
		public static string DetectErrorsDescription {
			get {
				return ResourceManager.GetString("DetectErrorsDescription", resourceCulture);
			}
		}
		
		public static string Device {
			get {
				return ResourceManager.GetString("Device", resourceCulture);
			}
		}
		
		public static string Dimension {
			get {
				return ResourceManager.GetString("Dimension", resourceCulture);
			}
		}
		
		public static string DimensionDescription {
			get {
				return ResourceManager.GetString("DimensionDescription", resourceCulture);
			}
		}
		
		public static string DumpConfigurationsFiles {
			get {
				return ResourceManager.GetString("DumpConfigurationsFiles", resourceCulture);
			}
		}
		
		public static string DumpConfigurationsFilesDescription {
			get {
				return ResourceManager.GetString("DumpConfigurationsFilesDescription", resourceCulture);
			}
		}
		
		public static string DumpNetwork {
			get {
				return ResourceManager.GetString("DumpNetwork", resourceCulture);
			}
		}
		
		public static string DumpNetworkDescription {
			get {
				return ResourceManager.GetString("DumpNetworkDescription", resourceCulture);
			}
		}
		
		public static string DumpPOUFiles {
			get {
				return ResourceManager.GetString("DumpPOUFiles", resourceCulture);
			}
		}
		
		public static string DumpPOUFilesDescription {
			get {
				return ResourceManager.GetString("DumpPOUFilesDescription", resourceCulture);
			}
		}
		
		public static string EmbeddedTableType {
			get {
				return ResourceManager.GetString("EmbeddedTableType", resourceCulture);
			}
		}
		
		public static string EmbeddedTableTypeCompleted {
			get {
				return ResourceManager.GetString("EmbeddedTableTypeCompleted", resourceCulture);
			}
		}
		
		public static string EmbeddedTableTypeDescription {
			get {
				return ResourceManager.GetString("EmbeddedTableTypeDescription", resourceCulture);
			}
		}
		
		public static string EmbeddedTableTypeReduced {
			get {
				return ResourceManager.GetString("EmbeddedTableTypeReduced", resourceCulture);
			}
		}
		
		public static string EmbeddedZipSource {
			get {
				return ResourceManager.GetString("EmbeddedZipSource", resourceCulture);
			}
		}
		
		public static string EmbeddedZipSourceDescription {
			get {
				return ResourceManager.GetString("EmbeddedZipSourceDescription", resourceCulture);
			}
		}
		
		public static string EmbedSymbolTable {
			get {
				return ResourceManager.GetString("EmbedSymbolTable", resourceCulture);
			}
		}
		
		public static string EmbedSymbolTableDescription {
			get {
				return ResourceManager.GetString("EmbedSymbolTableDescription", resourceCulture);
			}
		}
		
		public static string EnableCodeOptimization {
			get {
				return ResourceManager.GetString("EnableCodeOptimization", resourceCulture);
			}
		}
		
		public static string EnableCodeOptimizationDescription {
			get {
				return ResourceManager.GetString("EnableCodeOptimizationDescription", resourceCulture);
			}
		}
		
		public static string EnableCompilerVerification {
			get {
				return ResourceManager.GetString("EnableCompilerVerification", resourceCulture);
			}
		}
		
		public static string EnableCompilerVerificationDescription {
			get {
				return ResourceManager.GetString("EnableCompilerVerificationDescription", resourceCulture);
			}
		}
		
		public static string ERROR_MESSAGE_ParseDimension {
			get {
				return ResourceManager.GetString("ERROR_MESSAGE_ParseDimension", resourceCulture);
			}
		}
		
		public static string ErrorVariable {
			get {
				return ResourceManager.GetString("ErrorVariable", resourceCulture);
			}
		}
		
		public static string ErrorVariableDescription {
			get {
				return ResourceManager.GetString("ErrorVariableDescription", resourceCulture);
			}
		}
		
		public static string ExecutionMode {
			get {
				return ResourceManager.GetString("ExecutionMode", resourceCulture);
			}
		}
		
		public static string ExecutionModeCycleToCycle {
			get {
				return ResourceManager.GetString("ExecutionModeCycleToCycle", resourceCulture);
			}
		}
		
		public static string ExecutionModeDescription {
			get {
				return ResourceManager.GetString("ExecutionModeDescription", resourceCulture);
			}
		}
		
		public static string ExecutionModeRealTime {
			get {
				return ResourceManager.GetString("ExecutionModeRealTime", resourceCulture);
			}
		}
		
		public static string Format {
			get {
				return ResourceManager.GetString("Format", resourceCulture);
			}
		}
		
		public static string FullName {
			get {
				return ResourceManager.GetString("FullName", resourceCulture);
			}
		}
		
		public static string FullNameDescription {
			get {
				return ResourceManager.GetString("FullNameDescription", resourceCulture);
			}
		}
		
		public static string FunctionInternalStateEnable {
			get {
				return ResourceManager.GetString("FunctionInternalStateEnable", resourceCulture);
			}
		}
		
		public static string FunctionInternalStateEnableDescription {
			get {
				return ResourceManager.GetString("FunctionInternalStateEnableDescription", resourceCulture);
			}
		}
		
		public static string GainFactor {
			get {
				return ResourceManager.GetString("GainFactor", resourceCulture);
			}
		}
		
		public static string GainFactorDescription {
			get {
				return ResourceManager.GetString("GainFactorDescription", resourceCulture);
			}
		}
		
		public static string GenerateDebugInfo {
			get {
				return ResourceManager.GetString("GenerateDebugInfo", resourceCulture);
			}
		}
		
		public static string GenerateDebugInfoDescription {
			get {
				return ResourceManager.GetString("GenerateDebugInfoDescription", resourceCulture);
			}
		}
		
		public static string GenerateDiagnosticFiles {
			get {
				return ResourceManager.GetString("GenerateDiagnosticFiles", resourceCulture);
			}
		}
		
		public static string GenerateMapFile {
			get {
				return ResourceManager.GetString("GenerateMapFile", resourceCulture);
			}
		}
		
		public static string GenerateMapFileDescription {
			get {
				return ResourceManager.GetString("GenerateMapFileDescription", resourceCulture);
			}
		}
		
		public static string GenerateSymbolsMonitoring {
			get {
				return ResourceManager.GetString("GenerateSymbolsMonitoring", resourceCulture);
			}
		}
		
		public static string GenerateSymbolsMonitoringDescription {
			get {
				return ResourceManager.GetString("GenerateSymbolsMonitoringDescription", resourceCulture);
			}
		}
		
		public static string GroupID {
			get {
				return ResourceManager.GetString("GroupID", resourceCulture);
			}
		}
		
		public static string GroupIDDescription {
			get {
				return ResourceManager.GetString("GroupIDDescription", resourceCulture);
			}
		}
		
		public static string IndirectBitAccessValidation {
			get {
				return ResourceManager.GetString("IndirectBitAccessValidation", resourceCulture);
			}
		}
		
		public static string IndirectBitAccessValidationDescription {
			get {
				return ResourceManager.GetString("IndirectBitAccessValidationDescription", resourceCulture);
			}
		}
		
		public static string InitialValue {
			get {
				return ResourceManager.GetString("InitialValue", resourceCulture);
			}
		}
		
		public static string InitialValueDescription {
			get {
				return ResourceManager.GetString("InitialValueDescription", resourceCulture);
			}
		}
		
		public static string InstanceSymbolsExtraBytes {
			get {
				return ResourceManager.GetString("InstanceSymbolsExtraBytes", resourceCulture);
			}
		}
		
		public static string InstanceSymbolsExtraBytesDescription {
			get {
				return ResourceManager.GetString("InstanceSymbolsExtraBytesDescription", resourceCulture);
			}
		}
		
		public static string IsCompilationUpToDate {
			get {
				return ResourceManager.GetString("IsCompilationUpToDate", resourceCulture);
			}
		}
		
		public static string IsDisableAccessFBLocalVar {
			get {
				return ResourceManager.GetString("IsDisableAccessFBLocalVar", resourceCulture);
			}
		}
		
		public static string IsDisableAccessFBLocalVarDescription {
			get {
				return ResourceManager.GetString("IsDisableAccessFBLocalVarDescription", resourceCulture);
			}
		}
		
		public static string IsEnhancedTarget {
			get {
				return ResourceManager.GetString("IsEnhancedTarget", resourceCulture);
			}
		}
		
		public static string IsEnhancedTargetDescription {
			get {
				return ResourceManager.GetString("IsEnhancedTargetDescription", resourceCulture);
			}
		}
		
		public static string IsPasswordProtected {
			get {
				return ResourceManager.GetString("IsPasswordProtected", resourceCulture);
			}
		}
		
		public static string IsPasswordProtectedDescription {
			get {
				return ResourceManager.GetString("IsPasswordProtectedDescription", resourceCulture);
			}
		}
		
		public static string IsReadOnly {
			get {
				return ResourceManager.GetString("IsReadOnly", resourceCulture);
			}
		}
		
		public static string LastCompilationDate {
			get {
				return ResourceManager.GetString("LastCompilationDate", resourceCulture);
			}
		}
		
		public static string LastCompilationDateDescription {
			get {
				return ResourceManager.GetString("LastCompilationDateDescription", resourceCulture);
			}
		}
		
		public static string LastModificationDate {
			get {
				return ResourceManager.GetString("LastModificationDate", resourceCulture);
			}
		}
		
		public static string LastModificationDateDescription {
			get {
				return ResourceManager.GetString("LastModificationDateDescription", resourceCulture);
			}
		}
		
		public static string LastValue {
			get {
				return ResourceManager.GetString("LastValue", resourceCulture);
			}
		}
		
		public static string LastValueDescription {
			get {
				return ResourceManager.GetString("LastValueDescription", resourceCulture);
			}
		}
		
		public static string LdBranchStackTemporaryVariableCreationEnable {
			get {
				return ResourceManager.GetString("LdBranchStackTemporaryVariableCreationEnable", resourceCulture);
			}
		}
		
		public static string LdBranchStackTemporaryVariableCreationEnableDescription {
			get {
				return ResourceManager.GetString("LdBranchStackTemporaryVariableCreationEnableDescription", resourceCulture);
			}
		}
		
		public static string Lock {
			get {
				return ResourceManager.GetString("Lock", resourceCulture);
			}
		}
		
		public static string LockDescription {
			get {
				return ResourceManager.GetString("LockDescription", resourceCulture);
			}
		}
		
		public static string LogicalValue {
			get {
				return ResourceManager.GetString("LogicalValue", resourceCulture);
			}
		}
		
		public static string LogicalValueDescription {
			get {
				return ResourceManager.GetString("LogicalValueDescription", resourceCulture);
			}
		}
		
		public static string MemoryForRetain {
			get {
				return ResourceManager.GetString("MemoryForRetain", resourceCulture);
			}
		}
		
		public static string MemoryForRetainDescription {
			get {
				return ResourceManager.GetString("MemoryForRetainDescription", resourceCulture);
			}
		}
		
		public static string MemorySize {
			get {
				return ResourceManager.GetString("MemorySize", resourceCulture);
			}
		}
		
		public static string MemorySizeConfig {
			get {
				return ResourceManager.GetString("MemorySizeConfig", resourceCulture);
			}
		}
		
		public static string MemorySizeOnline {
			get {
				return ResourceManager.GetString("MemorySizeOnline", resourceCulture);
			}
		}
		
		public static string MemoryUsageCode {
			get {
				return ResourceManager.GetString("MemoryUsageCode", resourceCulture);
			}
		}
		
		public static string MemoryUsageCodeDescription {
			get {
				return ResourceManager.GetString("MemoryUsageCodeDescription", resourceCulture);
			}
		}
		
		public static string MemoryUsageCompressedFileSize {
			get {
				return ResourceManager.GetString("MemoryUsageCompressedFileSize", resourceCulture);
			}
		}
		
		public static string MemoryUsageCompressedFileSizeDescription {
			get {
				return ResourceManager.GetString("MemoryUsageCompressedFileSizeDescription", resourceCulture);
			}
		}
		
		public static string MemoryUsageData {
			get {
				return ResourceManager.GetString("MemoryUsageData", resourceCulture);
			}
		}
		
		public static string MemoryUsageDataDescription {
			get {
				return ResourceManager.GetString("MemoryUsageDataDescription", resourceCulture);
			}
		}
		
		public static string MemoryUsageRetain {
			get {
				return ResourceManager.GetString("MemoryUsageRetain", resourceCulture);
			}
		}
		
		public static string MemoryUsageRetainDescription {
			get {
				return ResourceManager.GetString("MemoryUsageRetainDescription", resourceCulture);
			}
		}
		
		public static string MemoryUsageSymbolTableMapSize {
			get {
				return ResourceManager.GetString("MemoryUsageSymbolTableMapSize", resourceCulture);
			}
		}
		
		public static string MemoryUsageSymbolTableMapSizeDescription {
			get {
				return ResourceManager.GetString("MemoryUsageSymbolTableMapSizeDescription", resourceCulture);
			}
		}
		
		public static string MemoryUsageTemporaryVariables {
			get {
				return ResourceManager.GetString("MemoryUsageTemporaryVariables", resourceCulture);
			}
		}
		
		public static string MemoryUsageTemporaryVariablesDescription {
			get {
				return ResourceManager.GetString("MemoryUsageTemporaryVariablesDescription", resourceCulture);
			}
		}
		
		public static string Name {
			get {
				return ResourceManager.GetString("Name", resourceCulture);
			}
		}
		
		public static string NameCamProject {
			get {
				return ResourceManager.GetString("NameCamProject", resourceCulture);
			}
		}
		
		public static string NameElement {
			get {
				return ResourceManager.GetString("NameElement", resourceCulture);
			}
		}
		
		public static string NbStoredErrors {
			get {
				return ResourceManager.GetString("NbStoredErrors", resourceCulture);
			}
		}
		
		public static string NbStoredErrorsDescription {
			get {
				return ResourceManager.GetString("NbStoredErrorsDescription", resourceCulture);
			}
		}
		
		public static string Network {
			get {
				return ResourceManager.GetString("Network", resourceCulture);
			}
		}
		
		public static string NetworkDescription {
			get {
				return ResourceManager.GetString("NetworkDescription", resourceCulture);
			}
		}
		
		public static string NetworkInstanceName {
			get {
				return ResourceManager.GetString("NetworkInstanceName", resourceCulture);
			}
		}
		
		public static string Networks {
			get {
				return ResourceManager.GetString("Networks", resourceCulture);
			}
		}
		
		public static string NetworksCamProjects {
			get {
				return ResourceManager.GetString("NetworksCamProjects", resourceCulture);
			}
		}
		
		public static string None {
			get {
				return ResourceManager.GetString("None", resourceCulture);
			}
		}
		
		public static string OfflineString {
			get {
				return ResourceManager.GetString("OfflineString", resourceCulture);
			}
		}
		
		public static string OffsetFactor {
			get {
				return ResourceManager.GetString("OffsetFactor", resourceCulture);
			}
		}
		
		public static string OffsetFactorDescription {
			get {
				return ResourceManager.GetString("OffsetFactorDescription", resourceCulture);
			}
		}
		
		public static string OnlineBehavior {
			get {
				return ResourceManager.GetString("OnlineBehavior", resourceCulture);
			}
		}
		
		public static string OnlineBehaviorAlways {
			get {
				return ResourceManager.GetString("OnlineBehaviorAlways", resourceCulture);
			}
		}
		
		public static string OnlineBehaviorDebugOnly {
			get {
				return ResourceManager.GetString("OnlineBehaviorDebugOnly", resourceCulture);
			}
		}
		
		public static string OnlineBehaviorDescription {
			get {
				return ResourceManager.GetString("OnlineBehaviorDescription", resourceCulture);
			}
		}
		
		public static string OnlineBehaviorDesign {
			get {
				return ResourceManager.GetString("OnlineBehaviorDesign", resourceCulture);
			}
		}
		
		public static string OnlineBehaviorSimulateOnly {
			get {
				return ResourceManager.GetString("OnlineBehaviorSimulateOnly", resourceCulture);
			}
		}
		
		public static string OnlineMaxExtraPous {
			get {
				return ResourceManager.GetString("OnlineMaxExtraPous", resourceCulture);
			}
		}
		
		public static string OnlineMaxExtraPousDescription {
			get {
				return ResourceManager.GetString("OnlineMaxExtraPousDescription", resourceCulture);
			}
		}
		
		public static string OnlineMemorySfc {
			get {
				return ResourceManager.GetString("OnlineMemorySfc", resourceCulture);
			}
		}
		
		public static string OnlineMemorySfcDescription {
			get {
				return ResourceManager.GetString("OnlineMemorySfcDescription", resourceCulture);
			}
		}
		
		public static string Password {
			get {
				return ResourceManager.GetString("Password", resourceCulture);
			}
		}
		
		public static string PasswordDescription {
			get {
				return ResourceManager.GetString("PasswordDescription", resourceCulture);
			}
		}
		
		public static string Path {
			get {
				return ResourceManager.GetString("Path", resourceCulture);
			}
		}
		
		public static string PathElement {
			get {
				return ResourceManager.GetString("PathElement", resourceCulture);
			}
		}
		
		public static string PathMDB {
			get {
				return ResourceManager.GetString("PathMDB", resourceCulture);
			}
		}
		
		public static string PhysicalValue {
			get {
				return ResourceManager.GetString("PhysicalValue", resourceCulture);
			}
		}
		
		public static string PhysicalValueDescription {
			get {
				return ResourceManager.GetString("PhysicalValueDescription", resourceCulture);
			}
		}
		
		public static string POU {
			get {
				return ResourceManager.GetString("POU", resourceCulture);
			}
		}
		
		public static string PouLanguage {
			get {
				return ResourceManager.GetString("PouLanguage", resourceCulture);
			}
		}
		
		public static string PouLanguageDescription {
			get {
				return ResourceManager.GetString("PouLanguageDescription", resourceCulture);
			}
		}
		
		public static string PouOrder {
			get {
				return ResourceManager.GetString("PouOrder", resourceCulture);
			}
		}
		
		public static string PouOrderDescription {
			get {
				return ResourceManager.GetString("PouOrderDescription", resourceCulture);
			}
		}
		
		public static string PreviousCRC {
			get {
				return ResourceManager.GetString("PreviousCRC", resourceCulture);
			}
		}
		
		public static string ProducerGroup {
			get {
				return ResourceManager.GetString("ProducerGroup", resourceCulture);
			}
		}
		
		public static string ProducerGroupDescription {
			get {
				return ResourceManager.GetString("ProducerGroupDescription", resourceCulture);
			}
		}
		
		public static string ProgramInterruptDataType {
			get {
				return ResourceManager.GetString("ProgramInterruptDataType", resourceCulture);
			}
		}
		
		public static string ProgramInterruptDataTypeDescription {
			get {
				return ResourceManager.GetString("ProgramInterruptDataTypeDescription", resourceCulture);
			}
		}
		
		public static string ProgramInterruptParameters {
			get {
				return ResourceManager.GetString("ProgramInterruptParameters", resourceCulture);
			}
		}
		
		public static string ProgramInterruptParametersDescription {
			get {
				return ResourceManager.GetString("ProgramInterruptParametersDescription", resourceCulture);
			}
		}
		
		public static string ProgramInterruptSelection {
			get {
				return ResourceManager.GetString("ProgramInterruptSelection", resourceCulture);
			}
		}
		
		public static string ProgramInterruptSelectionDescription {
			get {
				return ResourceManager.GetString("ProgramInterruptSelectionDescription", resourceCulture);
			}
		}
		
		public static string ProgramInterruptValue {
			get {
				return ResourceManager.GetString("ProgramInterruptValue", resourceCulture);
			}
		}
		
		public static string ProgramInterruptValueDescription {
			get {
				return ResourceManager.GetString("ProgramInterruptValueDescription", resourceCulture);
			}
		}
		
		public static string ProgramIsInterrupt {
			get {
				return ResourceManager.GetString("ProgramIsInterrupt", resourceCulture);
			}
		}
		
		public static string ProgramIsInterruptDescription {
			get {
				return ResourceManager.GetString("ProgramIsInterruptDescription", resourceCulture);
			}
		}
		
		public static string Project {
			get {
				return ResourceManager.GetString("Project", resourceCulture);
			}
		}
		
		public static string ProjectPath {
			get {
				return ResourceManager.GetString("ProjectPath", resourceCulture);
			}
		}
		
		public static string ProjectPathDescription {
			get {
				return ResourceManager.GetString("ProjectPathDescription", resourceCulture);
			}
		}
		
		public static string RealTime {
			get {
				return ResourceManager.GetString("RealTime", resourceCulture);
			}
		}
		
		public static string ReduceBooleanExpressionEvaluation {
			get {
				return ResourceManager.GetString("ReduceBooleanExpressionEvaluation", resourceCulture);
			}
		}
		
		public static string ReduceBooleanExpressionEvaluationDescription {
			get {
				return ResourceManager.GetString("ReduceBooleanExpressionEvaluationDescription", resourceCulture);
			}
		}
		
		public static string Resource {
			get {
				return ResourceManager.GetString("Resource", resourceCulture);
			}
		}
		
		public static string ResourceNumber {
			get {
				return ResourceManager.GetString("ResourceNumber", resourceCulture);
			}
		}
		
		public static string ResourceNumberDescription {
			get {
				return ResourceManager.GetString("ResourceNumberDescription", resourceCulture);
			}
		}
		
		public static string ResourceNumberText {
			get {
				return ResourceManager.GetString("ResourceNumberText", resourceCulture);
			}
		}
		
		public static string ResourceTargetParameters {
			get {
				return ResourceManager.GetString("ResourceTargetParameters", resourceCulture);
			}
		}
		
		public static string ResourceTargetParametersDescription {
			get {
				return ResourceManager.GetString("ResourceTargetParametersDescription", resourceCulture);
			}
		}
		
		public static string ResourceTargetParameterValues {
			get {
				return ResourceManager.GetString("ResourceTargetParameterValues", resourceCulture);
			}
		}
		
		public static string Retain {
			get {
				return ResourceManager.GetString("Retain", resourceCulture);
			}
		}
		
		public static string RetainDescription {
			get {
				return ResourceManager.GetString("RetainDescription", resourceCulture);
			}
		}
		
		public static string Scope {
			get {
				return ResourceManager.GetString("Scope", resourceCulture);
			}
		}
		
		public static string ScopeDescription {
			get {
				return ResourceManager.GetString("ScopeDescription", resourceCulture);
			}
		}
		
		public static string Settings {
			get {
				return ResourceManager.GetString("Settings", resourceCulture);
			}
		}
		
		public static string StringSize {
			get {
				return ResourceManager.GetString("StringSize", resourceCulture);
			}
		}
		
		public static string StringSizeDescription {
			get {
				return ResourceManager.GetString("StringSizeDescription", resourceCulture);
			}
		}
		
		public static string StructuredCSourceCode {
			get {
				return ResourceManager.GetString("StructuredCSourceCode", resourceCulture);
			}
		}
		
		public static string StructuredCSourceCodeDescription {
			get {
				return ResourceManager.GetString("StructuredCSourceCodeDescription", resourceCulture);
			}
		}
		
		public static string SupportIEC61850 {
			get {
				return ResourceManager.GetString("SupportIEC61850", resourceCulture);
			}
		}
		
		public static string SupportIEC61850Description {
			get {
				return ResourceManager.GetString("SupportIEC61850Description", resourceCulture);
			}
		}
		
		public static string TagOrder {
			get {
				return ResourceManager.GetString("TagOrder", resourceCulture);
			}
		}
		
		public static string TagOrderDescription {
			get {
				return ResourceManager.GetString("TagOrderDescription", resourceCulture);
			}
		}
		
		public static string TagReferencesDescription {
			get {
				return ResourceManager.GetString("TagReferencesDescription", resourceCulture);
			}
		}
		
		public static string TagReferencesDisplayName {
			get {
				return ResourceManager.GetString("TagReferencesDisplayName", resourceCulture);
			}
		}
		
		public static string Target {
			get {
				return ResourceManager.GetString("Target", resourceCulture);
			}
		}
		
		public static string TargetConfig {
			get {
				return ResourceManager.GetString("TargetConfig", resourceCulture);
			}
		}
		
		public static string TargetSupportsOptimizedTicCode {
			get {
				return ResourceManager.GetString("TargetSupportsOptimizedTicCode", resourceCulture);
			}
		}
		
		public static string TargetSupportsOptimizedTicCodeDescription {
			get {
				return ResourceManager.GetString("TargetSupportsOptimizedTicCodeDescription", resourceCulture);
			}
		}
		
		public static string TaskName {
			get {
				return ResourceManager.GetString("TaskName", resourceCulture);
			}
		}
		
		public static string TaskNameDescription {
			get {
				return ResourceManager.GetString("TaskNameDescription", resourceCulture);
			}
		}
		
		public static string TICCode {
			get {
				return ResourceManager.GetString("TICCode", resourceCulture);
			}
		}
		
		public static string TICCodeDescription {
			get {
				return ResourceManager.GetString("TICCodeDescription", resourceCulture);
			}
		}
		
		public static string TokensLimit {
			get {
				return ResourceManager.GetString("TokensLimit", resourceCulture);
			}
		}
		
		public static string TokensLimitDescription {
			get {
				return ResourceManager.GetString("TokensLimitDescription", resourceCulture);
			}
		}
		
		public static string TriggerCycles {
			get {
				return ResourceManager.GetString("TriggerCycles", resourceCulture);
			}
		}
		
		public static string TriggerCyclesDescription {
			get {
				return ResourceManager.GetString("TriggerCyclesDescription", resourceCulture);
			}
		}
		
		public static string UseLastValue {
			get {
				return ResourceManager.GetString("UseLastValue", resourceCulture);
			}
		}
		
		public static string UseLastValueDescription {
			get {
				return ResourceManager.GetString("UseLastValueDescription", resourceCulture);
			}
		}
		
		public static string UserVariableDataSpaceUsageGrowthSinceLastDownload {
			get {
				return ResourceManager.GetString("UserVariableDataSpaceUsageGrowthSinceLastDownload", resourceCulture);
			}
		}
		
		public static string UserVariableDataSpaceUsageGrowthSinceLastDownloadDescription {
			get {
				return ResourceManager.GetString("UserVariableDataSpaceUsageGrowthSinceLastDownloadDescription", resourceCulture);
			}
		}
		
		public static string UserVariableSize {
			get {
				return ResourceManager.GetString("UserVariableSize", resourceCulture);
			}
		}
		
		public static string UserVariableSizeDescription {
			get {
				return ResourceManager.GetString("UserVariableSizeDescription", resourceCulture);
			}
		}
		
		public static string Value {
			get {
				return ResourceManager.GetString("Value", resourceCulture);
			}
		}
		
		public static string VariableAlias {
			get {
				return ResourceManager.GetString("VariableAlias", resourceCulture);
			}
		}
		
		public static string VariableAliasDescription {
			get {
				return ResourceManager.GetString("VariableAliasDescription", resourceCulture);
			}
		}
		
		public static string VariableDataType {
			get {
				return ResourceManager.GetString("VariableDataType", resourceCulture);
			}
		}
		
		public static string VariableDataTypeDescription {
			get {
				return ResourceManager.GetString("VariableDataTypeDescription", resourceCulture);
			}
		}
		
		public static string VariableDirection {
			get {
				return ResourceManager.GetString("VariableDirection", resourceCulture);
			}
		}
		
		public static string VariableDirectionDescription {
			get {
				return ResourceManager.GetString("VariableDirectionDescription", resourceCulture);
			}
		}
		
		public static string VarNetParaDescription {
			get {
				return ResourceManager.GetString("VarNetParaDescription", resourceCulture);
			}
		}
		
		public static string VersionCurrent {
			get {
				return ResourceManager.GetString("VersionCurrent", resourceCulture);
			}
		}
		
		public static string VersionPrevious {
			get {
				return ResourceManager.GetString("VersionPrevious", resourceCulture);
			}
		}
		
		public static string Wiring {
			get {
				return ResourceManager.GetString("Wiring", resourceCulture);
			}
		}
		
		public static string WiringDescription {
			get {
				return ResourceManager.GetString("WiringDescription", resourceCulture);
			}
		}
		
		public static string WriteAccess {
			get {
				return ResourceManager.GetString("WriteAccess", resourceCulture);
			}
		}
		
		public static string WriteAccessDescription {
			get {
				return ResourceManager.GetString("WriteAccessDescription", resourceCulture);
			}
		}
    }
}

#pragma warning restore 1591
