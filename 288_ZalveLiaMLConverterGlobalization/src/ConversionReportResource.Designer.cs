namespace ZalveLia.MLConverter.Globalization {
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使って自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを変更して、ResGen を
    // /str オプションと共に実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ConversionReportResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ConversionReportResource() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.MLConverter.Globalization.ConversionReportResource", typeof(ConversionReportResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AddressAlreadyHasDescription {
            get {
                return ResourceManager.GetString("AddressAlreadyHasDescription", resourceCulture);
            }
        }
        
        public static string AddressAlreadyHasDescriptionOnInstruction {
            get {
                return ResourceManager.GetString("AddressAlreadyHasDescriptionOnInstruction", resourceCulture);
            }
        }
        
        public static string AlreadyExistDataType {
            get {
                return ResourceManager.GetString("AlreadyExistDataType", resourceCulture);
            }
        }
        
        public static string AlreadyExistDefinedWord {
            get {
                return ResourceManager.GetString("AlreadyExistDefinedWord", resourceCulture);
            }
        }
        
        public static string AlreadyExistProgram {
            get {
                return ResourceManager.GetString("AlreadyExistProgram", resourceCulture);
            }
        }
        
        public static string AlreadyExistVariable {
            get {
                return ResourceManager.GetString("AlreadyExistVariable", resourceCulture);
            }
        }
        
        public static string BadCSVFieldCountInCommentFile {
            get {
                return ResourceManager.GetString("BadCSVFieldCountInCommentFile", resourceCulture);
            }
        }
        
        public static string Cancelled {
            get {
                return ResourceManager.GetString("Cancelled", resourceCulture);
            }
        }
        
        public static string CatalogIdNotFound {
            get {
                return ResourceManager.GetString("CatalogIdNotFound", resourceCulture);
            }
        }
        
        public static string CommentFileIgnoredNoUsageForData {
            get {
                return ResourceManager.GetString("CommentFileIgnoredNoUsageForData", resourceCulture);
            }
        }
        
        public static string ConcatenationOfCommentsTooBig {
            get {
                return ResourceManager.GetString("ConcatenationOfCommentsTooBig", resourceCulture);
            }
        }
        
        public static string ConversionEndError {
            get {
                return ResourceManager.GetString("ConversionEndError", resourceCulture);
            }
        }
        
        public static string ConversionEndSuccess {
            get {
                return ResourceManager.GetString("ConversionEndSuccess", resourceCulture);
            }
        }
        
        public static string ConversionNotSupported {
            get {
                return ResourceManager.GetString("ConversionNotSupported", resourceCulture);
            }
        }
        
        public static string ConversionReportLocation {
            get {
                return ResourceManager.GetString("ConversionReportLocation", resourceCulture);
            }
        }
        
        public static string ConversionStarted {
            get {
                return ResourceManager.GetString("ConversionStarted", resourceCulture);
            }
        }
        
        public static string ConvertingFromProcessorType {
            get {
                return ResourceManager.GetString("ConvertingFromProcessorType", resourceCulture);
            }
        }
        
        public static string DataFileDroppingName {
            get {
                return ResourceManager.GetString("DataFileDroppingName", resourceCulture);
            }
        }
        
        public static string DescriptionOfVariableCannotBeAddedToSynonym {
            get {
                return ResourceManager.GetString("DescriptionOfVariableCannotBeAddedToSynonym", resourceCulture);
            }
        }
        
        public static string DroppingAddress {
            get {
                return ResourceManager.GetString("DroppingAddress", resourceCulture);
            }
        }
        
        public static string DroppingAddressInstructionDescriptionIsEmpty {
            get {
                return ResourceManager.GetString("DroppingAddressInstructionDescriptionIsEmpty", resourceCulture);
            }
        }
        
        public static string DroppingLAD {
            get {
                return ResourceManager.GetString("DroppingLAD", resourceCulture);
            }
        }
        
        public static string DroppingLibraryDescription {
            get {
                return ResourceManager.GetString("DroppingLibraryDescription", resourceCulture);
            }
        }
        
        public static string DroppingRung {
            get {
                return ResourceManager.GetString("DroppingRung", resourceCulture);
            }
        }
        
        public static string DroppingSymbolNoConversionIntoAlias {
            get {
                return ResourceManager.GetString("DroppingSymbolNoConversionIntoAlias", resourceCulture);
            }
        }
        
        public static string DuplicateTitleDescription {
            get {
                return ResourceManager.GetString("DuplicateTitleDescription", resourceCulture);
            }
        }
        
        public static string EmptyUDFBConversion {
            get {
                return ResourceManager.GetString("EmptyUDFBConversion", resourceCulture);
            }
        }
        
        public static string EntryNotRecognizedDroppingDescr {
            get {
                return ResourceManager.GetString("EntryNotRecognizedDroppingDescr", resourceCulture);
            }
        }
        
        public static string EntryNotRecognizedDroppingSymbDescr {
            get {
                return ResourceManager.GetString("EntryNotRecognizedDroppingSymbDescr", resourceCulture);
            }
        }
        
        public static string EntryNotRecognizedDroppingTitleDescr {
            get {
                return ResourceManager.GetString("EntryNotRecognizedDroppingTitleDescr", resourceCulture);
            }
        }
        
        public static string EntryNotUsedDroppingTitleDescr {
            get {
                return ResourceManager.GetString("EntryNotUsedDroppingTitleDescr", resourceCulture);
            }
        }
        
        public static string ErrorBeforeConversion {
            get {
                return ResourceManager.GetString("ErrorBeforeConversion", resourceCulture);
            }
        }
        
        public static string ErrorOfMappingVaribleToCCW {
            get {
                return ResourceManager.GetString("ErrorOfMappingVaribleToCCW", resourceCulture);
            }
        }
        
        public static string ErrorParseMsg {
            get {
                return ResourceManager.GetString("ErrorParseMsg", resourceCulture);
            }
        }
        
        public static string ErrorParser {
            get {
                return ResourceManager.GetString("ErrorParser", resourceCulture);
            }
        }
        
        public static string ErrorParserExpected {
            get {
                return ResourceManager.GetString("ErrorParserExpected", resourceCulture);
            }
        }
        
        public static string FailToValidateErpOrEasFile {
            get {
                return ResourceManager.GetString("FailToValidateErpOrEasFile", resourceCulture);
            }
        }
        
        public static string forAddress_DescriptionNotConverted {
            get {
                return ResourceManager.GetString("forAddress_DescriptionNotConverted", resourceCulture);
            }
        }
        
        public static string forAddress_SymbolDescriptionNotConverted {
            get {
                return ResourceManager.GetString("forAddress_SymbolDescriptionNotConverted", resourceCulture);
            }
        }
        
        public static string forAddress_SymbolNotConverted {
            get {
                return ResourceManager.GetString("forAddress_SymbolNotConverted", resourceCulture);
            }
        }
        
        public static string IgnoringEntryWithEmptyDataEas {
            get {
                return ResourceManager.GetString("IgnoringEntryWithEmptyDataEas", resourceCulture);
            }
        }
        
        public static string IgnoringEntryWithEmptyDataEic {
            get {
                return ResourceManager.GetString("IgnoringEntryWithEmptyDataEic", resourceCulture);
            }
        }
        
        public static string IgnoringScope {
            get {
                return ResourceManager.GetString("IgnoringScope", resourceCulture);
            }
        }
        
        public static string IgnoringVariableWithIncorrectSlotNumber {
            get {
                return ResourceManager.GetString("IgnoringVariableWithIncorrectSlotNumber", resourceCulture);
            }
        }
        
        public static string IndexedAddressingError {
            get {
                return ResourceManager.GetString("IndexedAddressingError", resourceCulture);
            }
        }
        
        public static string IndexedAddressingErrorInputOutput {
            get {
                return ResourceManager.GetString("IndexedAddressingErrorInputOutput", resourceCulture);
            }
        }
        
        public static string IndirectAddressConversionMsg {
            get {
                return ResourceManager.GetString("IndirectAddressConversionMsg", resourceCulture);
            }
        }
        
        public static string InitialValueIgnored {
            get {
                return ResourceManager.GetString("InitialValueIgnored", resourceCulture);
            }
        }
        
        public static string InstructionConvertedtoUDFBWrapper {
            get {
                return ResourceManager.GetString("InstructionConvertedtoUDFBWrapper", resourceCulture);
            }
        }
        
        public static string InstructionDescriptionDropped {
            get {
                return ResourceManager.GetString("InstructionDescriptionDropped", resourceCulture);
            }
        }
        
        public static string InterruptNeedManualConfiguration {
            get {
                return ResourceManager.GetString("InterruptNeedManualConfiguration", resourceCulture);
            }
        }
        
        public static string InterruptNeedRevision {
            get {
                return ResourceManager.GetString("InterruptNeedRevision", resourceCulture);
            }
        }
        
        public static string InvalidCmdLine {
            get {
                return ResourceManager.GetString("InvalidCmdLine", resourceCulture);
            }
        }
        
        public static string InvalidMappingInstruction {
            get {
                return ResourceManager.GetString("InvalidMappingInstruction", resourceCulture);
            }
        }
        
        public static string InvalidSlc {
            get {
                return ResourceManager.GetString("InvalidSlc", resourceCulture);
            }
        }
        
        public static string InvalidSlcDuplicateLadderNumber {
            get {
                return ResourceManager.GetString("InvalidSlcDuplicateLadderNumber", resourceCulture);
            }
        }
        
        public static string InvalidVersionArgument {
            get {
                return ResourceManager.GetString("InvalidVersionArgument", resourceCulture);
            }
        }
        
        public static string LiteralTranslation {
            get {
                return ResourceManager.GetString("LiteralTranslation", resourceCulture);
            }
        }
        
        public static string MathOverflowSelectedUnsupported {
            get {
                return ResourceManager.GetString("MathOverflowSelectedUnsupported", resourceCulture);
            }
        }
        
        public static string MissingIntructionMappingDefinitionPleaseContactAdmin {
            get {
                return ResourceManager.GetString("MissingIntructionMappingDefinitionPleaseContactAdmin", resourceCulture);
            }
        }
        
        public static string MissingMappingFBInPrjTemplate {
            get {
                return ResourceManager.GetString("MissingMappingFBInPrjTemplate", resourceCulture);
            }
        }
        
        public static string MissingMemberForInitialisationOfStructure {
            get {
                return ResourceManager.GetString("MissingMemberForInitialisationOfStructure", resourceCulture);
            }
        }
        
        public static string MlNotSupported {
            get {
                return ResourceManager.GetString("MlNotSupported", resourceCulture);
            }
        }
        
        public static string NoConversionForAddressInstructionDescription {
            get {
                return ResourceManager.GetString("NoConversionForAddressInstructionDescription", resourceCulture);
            }
        }
        
        public static string OverflowComment {
            get {
                return ResourceManager.GetString("OverflowComment", resourceCulture);
            }
        }
        
        public static string ProcessorTypeNotFound {
            get {
                return ResourceManager.GetString("ProcessorTypeNotFound", resourceCulture);
            }
        }
        
        public static string ProgramFileTranslation {
            get {
                return ResourceManager.GetString("ProgramFileTranslation", resourceCulture);
            }
        }
        
        public static string ProgramNumberNotFound {
            get {
                return ResourceManager.GetString("ProgramNumberNotFound", resourceCulture);
            }
        }
        
        public static string ProjectSummaryCannotBeConverted {
            get {
                return ResourceManager.GetString("ProjectSummaryCannotBeConverted", resourceCulture);
            }
        }
        
        public static string RungCommentTruncated {
            get {
                return ResourceManager.GetString("RungCommentTruncated", resourceCulture);
            }
        }
        
        public static string StatusFileUsage {
            get {
                return ResourceManager.GetString("StatusFileUsage", resourceCulture);
            }
        }
        
        public static string StringDataConversionMsg {
            get {
                return ResourceManager.GetString("StringDataConversionMsg", resourceCulture);
            }
        }
        
        public static string SymbolIsAssignedOnEmptyAddress {
            get {
                return ResourceManager.GetString("SymbolIsAssignedOnEmptyAddress", resourceCulture);
            }
        }
        
        public static string TooFewCSVFieldsSkippingFile {
            get {
                return ResourceManager.GetString("TooFewCSVFieldsSkippingFile", resourceCulture);
            }
        }
        
        public static string TooManyCSVFieldsSkippingFile {
            get {
                return ResourceManager.GetString("TooManyCSVFieldsSkippingFile", resourceCulture);
            }
        }
        
        public static string TranslationFailed {
            get {
                return ResourceManager.GetString("TranslationFailed", resourceCulture);
            }
        }
        
        public static string UndeclaredVariable {
            get {
                return ResourceManager.GetString("UndeclaredVariable", resourceCulture);
            }
        }
        
        public static string UnsupportedCCWVersion {
            get {
                return ResourceManager.GetString("UnsupportedCCWVersion", resourceCulture);
            }
        }
        
        public static string UnsupportedFunctionConversionMsg {
            get {
                return ResourceManager.GetString("UnsupportedFunctionConversionMsg", resourceCulture);
            }
        }
        
        public static string VariableConvertedTo {
            get {
                return ResourceManager.GetString("VariableConvertedTo", resourceCulture);
            }
        }
        
        public static string VariableConvertedToSystemVariable {
            get {
                return ResourceManager.GetString("VariableConvertedToSystemVariable", resourceCulture);
            }
        }
        
        public static string VariableConvertedToUserVariable {
            get {
                return ResourceManager.GetString("VariableConvertedToUserVariable", resourceCulture);
            }
        }
        
        public static string VariableConvertedToUserVariableWithBitAccess {
            get {
                return ResourceManager.GetString("VariableConvertedToUserVariableWithBitAccess", resourceCulture);
            }
        }
        
        public static string VariableConvertedToUserVariableWithDatatypeChanged {
            get {
                return ResourceManager.GetString("VariableConvertedToUserVariableWithDatatypeChanged", resourceCulture);
            }
        }
        
        public static string VariableConvertedWithDataType {
            get {
                return ResourceManager.GetString("VariableConvertedWithDataType", resourceCulture);
            }
        }
        
        public static string VariableConvertedWithDataTypeError {
            get {
                return ResourceManager.GetString("VariableConvertedWithDataTypeError", resourceCulture);
            }
        }
        
        public static string VariableNotImported {
            get {
                return ResourceManager.GetString("VariableNotImported", resourceCulture);
            }
        }
        
        public static string WarningForRemoveLcdParameters {
            get {
                return ResourceManager.GetString("WarningForRemoveLcdParameters", resourceCulture);
            }
        }
        
        public static string WarningForRemoveMsgParameters {
            get {
                return ResourceManager.GetString("WarningForRemoveMsgParameters", resourceCulture);
            }
        }
        
        public static string XmlRuleMissingCurrentCCWProductVersion {
            get {
                return ResourceManager.GetString("XmlRuleMissingCurrentCCWProductVersion", resourceCulture);
            }
        }
    }
}
