namespace ZalveLia.ObviFen.Globalization {
    /// <summary>
    ///   Une classe de ressource fortement typée, destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ImportExport {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ImportExport() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.ObviFen.Globalization.ImportExport", typeof(ImportExport).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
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
        
        public static string Append {
            get {
                return ResourceManager.GetString("Append", resourceCulture);
            }
        }
        
        public static string ButtonClose {
            get {
                return ResourceManager.GetString("ButtonClose", resourceCulture);
            }
        }
        
        public static string ButtonImport {
            get {
                return ResourceManager.GetString("ButtonImport", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string ConflictResolutionCaption {
            get {
                return ResourceManager.GetString("ConflictResolutionCaption", resourceCulture);
            }
        }
        
        public static string CopyOf {
            get {
                return ResourceManager.GetString("CopyOf", resourceCulture);
            }
        }
        
        public static string CopyOfFormatPattern {
            get {
                return ResourceManager.GetString("CopyOfFormatPattern", resourceCulture);
            }
        }
        
        public static string CopyOfParsePattern {
            get {
                return ResourceManager.GetString("CopyOfParsePattern", resourceCulture);
            }
        }
        
        public static string DataTypes {
            get {
                return ResourceManager.GetString("DataTypes", resourceCulture);
            }
        }
        
        public static string deBrowse {
            get {
                return ResourceManager.GetString("deBrowse", resourceCulture);
            }
        }
        
        public static string DefinedWords {
            get {
                return ResourceManager.GetString("DefinedWords", resourceCulture);
            }
        }
        
        public static string deName {
            get {
                return ResourceManager.GetString("deName", resourceCulture);
            }
        }
        
        public static string deUnselectAll {
            get {
                return ResourceManager.GetString("deUnselectAll", resourceCulture);
            }
        }
        
        public static string EnterPassword {
            get {
                return ResourceManager.GetString("EnterPassword", resourceCulture);
            }
        }
        
        public static string ErrorBadzipFile {
            get {
                return ResourceManager.GetString("ErrorBadzipFile", resourceCulture);
            }
        }
        
        public static string ErrorDataTypeWithNoName {
            get {
                return ResourceManager.GetString("ErrorDataTypeWithNoName", resourceCulture);
            }
        }
        
        public static string ErrorImportParametersIntoProgram {
            get {
                return ResourceManager.GetString("ErrorImportParametersIntoProgram", resourceCulture);
            }
        }
        
        public static string ErrorImportVariablesIntoFunctionBlock {
            get {
                return ResourceManager.GetString("ErrorImportVariablesIntoFunctionBlock", resourceCulture);
            }
        }
        
        public static string ErrorPouIncompatibleWithTarget {
            get {
                return ResourceManager.GetString("ErrorPouIncompatibleWithTarget", resourceCulture);
            }
        }
        
        public static string ErrorWithConfigFile {
            get {
                return ResourceManager.GetString("ErrorWithConfigFile", resourceCulture);
            }
        }
        
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        public static string ExportCompleted {
            get {
                return ResourceManager.GetString("ExportCompleted", resourceCulture);
            }
        }
        
        public static string ExportConfigName {
            get {
                return ResourceManager.GetString("ExportConfigName", resourceCulture);
            }
        }
        
        public static string ExportElement {
            get {
                return ResourceManager.GetString("ExportElement", resourceCulture);
            }
        }
        
        public static string ExportFileFilter {
            get {
                return ResourceManager.GetString("ExportFileFilter", resourceCulture);
            }
        }
        
        public static string ExportPouName {
            get {
                return ResourceManager.GetString("ExportPouName", resourceCulture);
            }
        }
        
        public static string ExportProjectName {
            get {
                return ResourceManager.GetString("ExportProjectName", resourceCulture);
            }
        }
        
        public static string ExportResourceName {
            get {
                return ResourceManager.GetString("ExportResourceName", resourceCulture);
            }
        }
        
        public static string ExportTabName {
            get {
                return ResourceManager.GetString("ExportTabName", resourceCulture);
            }
        }
        
        public static string FileName {
            get {
                return ResourceManager.GetString("FileName", resourceCulture);
            }
        }
        
        public static string GroupNames {
            get {
                return ResourceManager.GetString("GroupNames", resourceCulture);
            }
        }
        
        public static string ImportCompleted {
            get {
                return ResourceManager.GetString("ImportCompleted", resourceCulture);
            }
        }
        
        public static string ImportConfirmSaveAll {
            get {
                return ResourceManager.GetString("ImportConfirmSaveAll", resourceCulture);
            }
        }
        
        public static string ImportDestination {
            get {
                return ResourceManager.GetString("ImportDestination", resourceCulture);
            }
        }
        
        public static string ImportedDataTypeUndefined {
            get {
                return ResourceManager.GetString("ImportedDataTypeUndefined", resourceCulture);
            }
        }
        
        public static string ImportFileFilter {
            get {
                return ResourceManager.GetString("ImportFileFilter", resourceCulture);
            }
        }
        
        public static string ImportFileName {
            get {
                return ResourceManager.GetString("ImportFileName", resourceCulture);
            }
        }
        
        public static string ImportSessionEnd {
            get {
                return ResourceManager.GetString("ImportSessionEnd", resourceCulture);
            }
        }
        
        public static string ImportSessionFailed {
            get {
                return ResourceManager.GetString("ImportSessionFailed", resourceCulture);
            }
        }
        
        public static string ImportSessionStart {
            get {
                return ResourceManager.GetString("ImportSessionStart", resourceCulture);
            }
        }
        
        public static string ImportSessionSuccess {
            get {
                return ResourceManager.GetString("ImportSessionSuccess", resourceCulture);
            }
        }
        
        public static string ImportStepDevice {
            get {
                return ResourceManager.GetString("ImportStepDevice", resourceCulture);
            }
        }
        
        public static string ImportStepPou {
            get {
                return ResourceManager.GetString("ImportStepPou", resourceCulture);
            }
        }
        
        public static string ImportStepResource {
            get {
                return ResourceManager.GetString("ImportStepResource", resourceCulture);
            }
        }
        
        public static string ImportTabName {
            get {
                return ResourceManager.GetString("ImportTabName", resourceCulture);
            }
        }
        
        public static string ImportTemplateErrorSameDir {
            get {
                return ResourceManager.GetString("ImportTemplateErrorSameDir", resourceCulture);
            }
        }
        
        public static string ImportTemplateErrorTitle {
            get {
                return ResourceManager.GetString("ImportTemplateErrorTitle", resourceCulture);
            }
        }
        
        public static string ImportTemplateFilter {
            get {
                return ResourceManager.GetString("ImportTemplateFilter", resourceCulture);
            }
        }
        
        public static string ImportTemplateTitle {
            get {
                return ResourceManager.GetString("ImportTemplateTitle", resourceCulture);
            }
        }
        
        public static string ImportZipFilter {
            get {
                return ResourceManager.GetString("ImportZipFilter", resourceCulture);
            }
        }
        
        public static string ImportZipTitle {
            get {
                return ResourceManager.GetString("ImportZipTitle", resourceCulture);
            }
        }
        
        public static string InvalidFileFormat {
            get {
                return ResourceManager.GetString("InvalidFileFormat", resourceCulture);
            }
        }
        
        public static string InvalidPassword {
            get {
                return ResourceManager.GetString("InvalidPassword", resourceCulture);
            }
        }
        
        public static string IODeviceInstanceNotImported {
            get {
                return ResourceManager.GetString("IODeviceInstanceNotImported", resourceCulture);
            }
        }
        
        public static string MessageAvailableOptions {
            get {
                return ResourceManager.GetString("MessageAvailableOptions", resourceCulture);
            }
        }
        
        public static string MessageCompressionFailed {
            get {
                return ResourceManager.GetString("MessageCompressionFailed", resourceCulture);
            }
        }
        
        public static string MessageConflictFound {
            get {
                return ResourceManager.GetString("MessageConflictFound", resourceCulture);
            }
        }
        
        public static string MessageCreatingZipFile {
            get {
                return ResourceManager.GetString("MessageCreatingZipFile", resourceCulture);
            }
        }
        
        public static string MessageElementImportedAs {
            get {
                return ResourceManager.GetString("MessageElementImportedAs", resourceCulture);
            }
        }
        
        public static string MessageExportCompleted {
            get {
                return ResourceManager.GetString("MessageExportCompleted", resourceCulture);
            }
        }
        
        public static string MessageExportFailed {
            get {
                return ResourceManager.GetString("MessageExportFailed", resourceCulture);
            }
        }
        
        public static string MessageFileNotFound {
            get {
                return ResourceManager.GetString("MessageFileNotFound", resourceCulture);
            }
        }
        
        public static string MessageInvalidDestinationElement {
            get {
                return ResourceManager.GetString("MessageInvalidDestinationElement", resourceCulture);
            }
        }
        
        public static string MessageInvalidSourceElement {
            get {
                return ResourceManager.GetString("MessageInvalidSourceElement", resourceCulture);
            }
        }
        
        public static string MessageMultipleDeviceNotSupportedOverwriteExisting {
            get {
                return ResourceManager.GetString("MessageMultipleDeviceNotSupportedOverwriteExisting", resourceCulture);
            }
        }
        
        public static string MessageMultipleResourceNotSupportedOverwriteExisting {
            get {
                return ResourceManager.GetString("MessageMultipleResourceNotSupportedOverwriteExisting", resourceCulture);
            }
        }
        
        public static string MessageNothingToExport {
            get {
                return ResourceManager.GetString("MessageNothingToExport", resourceCulture);
            }
        }
        
        public static string MessagePreparingData {
            get {
                return ResourceManager.GetString("MessagePreparingData", resourceCulture);
            }
        }
        
        public static string MessageSerializingData {
            get {
                return ResourceManager.GetString("MessageSerializingData", resourceCulture);
            }
        }
        
        public static string MessageStartExportElement {
            get {
                return ResourceManager.GetString("MessageStartExportElement", resourceCulture);
            }
        }
        
        public static string MessageWarningMoreRecentVersion {
            get {
                return ResourceManager.GetString("MessageWarningMoreRecentVersion", resourceCulture);
            }
        }
        
        public static string MissingElements {
            get {
                return ResourceManager.GetString("MissingElements", resourceCulture);
            }
        }
        
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string OnlyVariables {
            get {
                return ResourceManager.GetString("OnlyVariables", resourceCulture);
            }
        }
        
        public static string OptionCopyOf {
            get {
                return ResourceManager.GetString("OptionCopyOf", resourceCulture);
            }
        }
        
        public static string OptionOverwrite {
            get {
                return ResourceManager.GetString("OptionOverwrite", resourceCulture);
            }
        }
        
        public static string OptionSkip {
            get {
                return ResourceManager.GetString("OptionSkip", resourceCulture);
            }
        }
        
        public static string OutputImportExport {
            get {
                return ResourceManager.GetString("OutputImportExport", resourceCulture);
            }
        }
        
        public static string OutputWindowPaneName {
            get {
                return ResourceManager.GetString("OutputWindowPaneName", resourceCulture);
            }
        }
        
        public static string OutputWindowPaneName1 {
            get {
                return ResourceManager.GetString("OutputWindowPaneName1", resourceCulture);
            }
        }
        
        public static string PasswordTitle {
            get {
                return ResourceManager.GetString("PasswordTitle", resourceCulture);
            }
        }
        
        public static string ProductionLayoutNotSupported {
            get {
                return ResourceManager.GetString("ProductionLayoutNotSupported", resourceCulture);
            }
        }
        
        public static string ReenterPassword {
            get {
                return ResourceManager.GetString("ReenterPassword", resourceCulture);
            }
        }
        
        public static string Replace {
            get {
                return ResourceManager.GetString("Replace", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string SelectElementsToImport {
            get {
                return ResourceManager.GetString("SelectElementsToImport", resourceCulture);
            }
        }
        
        public static string SelectExchangeFile {
            get {
                return ResourceManager.GetString("SelectExchangeFile", resourceCulture);
            }
        }
        
        public static string SelectImportFile {
            get {
                return ResourceManager.GetString("SelectImportFile", resourceCulture);
            }
        }
        
        public static string SelectProjectElement {
            get {
                return ResourceManager.GetString("SelectProjectElement", resourceCulture);
            }
        }
        
        public static string ServiceUnhandledException {
            get {
                return ResourceManager.GetString("ServiceUnhandledException", resourceCulture);
            }
        }
        
        public static string SuccesfullyCreated {
            get {
                return ResourceManager.GetString("SuccesfullyCreated", resourceCulture);
            }
        }
        
        public static string TargetMustMatchMessage {
            get {
                return ResourceManager.GetString("TargetMustMatchMessage", resourceCulture);
            }
        }
        
        public static string TargetMustMatchMessageDetailed {
            get {
                return ResourceManager.GetString("TargetMustMatchMessageDetailed", resourceCulture);
            }
        }
        
        public static string TargetMustMatchMessageForOutputWindow {
            get {
                return ResourceManager.GetString("TargetMustMatchMessageForOutputWindow", resourceCulture);
            }
        }
        
        public static string TimeRemaining {
            get {
                return ResourceManager.GetString("TimeRemaining", resourceCulture);
            }
        }
        
        public static string TimeSpanFormat {
            get {
                return ResourceManager.GetString("TimeSpanFormat", resourceCulture);
            }
        }
        
        public static string ToolWindowCaption {
            get {
                return ResourceManager.GetString("ToolWindowCaption", resourceCulture);
            }
        }
        
        public static string Variables {
            get {
                return ResourceManager.GetString("Variables", resourceCulture);
            }
        }
        
        public static string WarningUnableSetAccessAttribute {
            get {
                return ResourceManager.GetString("WarningUnableSetAccessAttribute", resourceCulture);
            }
        }
        
        public static string WiringDirectVariableNotFound {
            get {
                return ResourceManager.GetString("WiringDirectVariableNotFound", resourceCulture);
            }
        }
        
        public static string XMLImportConfig {
            get {
                return ResourceManager.GetString("XMLImportConfig", resourceCulture);
            }
        }
        
        public static string XMLImportDefineWords {
            get {
                return ResourceManager.GetString("XMLImportDefineWords", resourceCulture);
            }
        }
        
        public static string XMLImportDefinitionTypes {
            get {
                return ResourceManager.GetString("XMLImportDefinitionTypes", resourceCulture);
            }
        }
        
        public static string XMLImportError {
            get {
                return ResourceManager.GetString("XMLImportError", resourceCulture);
            }
        }
        
        public static string XMLImportExportCaption {
            get {
                return ResourceManager.GetString("XMLImportExportCaption", resourceCulture);
            }
        }
        
        public static string XMLImportFailsVersion {
            get {
                return ResourceManager.GetString("XMLImportFailsVersion", resourceCulture);
            }
        }
        
        public static string XMLImportFailsWrongVersion {
            get {
                return ResourceManager.GetString("XMLImportFailsWrongVersion", resourceCulture);
            }
        }
        
        public static string XMLImportIODevice {
            get {
                return ResourceManager.GetString("XMLImportIODevice", resourceCulture);
            }
        }
        
        public static string XMLImportLibraries {
            get {
                return ResourceManager.GetString("XMLImportLibraries", resourceCulture);
            }
        }
        
        public static string XMLImportNameAlreadyUsed {
            get {
                return ResourceManager.GetString("XMLImportNameAlreadyUsed", resourceCulture);
            }
        }
        
        public static string XMLImportNetworks {
            get {
                return ResourceManager.GetString("XMLImportNetworks", resourceCulture);
            }
        }
        
        public static string XMLImportPOU {
            get {
                return ResourceManager.GetString("XMLImportPOU", resourceCulture);
            }
        }
        
        public static string XMLImportPrjData {
            get {
                return ResourceManager.GetString("XMLImportPrjData", resourceCulture);
            }
        }
        
        public static string XMLImportTargets {
            get {
                return ResourceManager.GetString("XMLImportTargets", resourceCulture);
            }
        }
        
        public static string XMLImportVar {
            get {
                return ResourceManager.GetString("XMLImportVar", resourceCulture);
            }
        }
    }
}
