namespace ZalveLia.Workbench.Globalization
{
    /// <summary>
    ///   Provides access to the strongly-typed resource class for the ResVariableImportExport.resx resource file.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ResVariableImportExport
    {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ResVariableImportExport()
        {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get {
                if ((global::ZalveLia.Workbench.Globalization.ResVariableImportExport.resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new ZalveLia.Util.ResourceManager.IsaResourceManager("ZalveLia.Workbench.Globalization.ResVariableImportExport", typeof(ResVariableImportExport).Assembly);
                    global::ZalveLia.Workbench.Globalization.ResVariableImportExport.resourceMan = temp;
                }
                return global::ZalveLia.Workbench.Globalization.ResVariableImportExport.resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get {
                return global::ZalveLia.Workbench.Globalization.ResVariableImportExport.resourceCulture;
            }
            set {
                global::ZalveLia.Workbench.Globalization.ResVariableImportExport.resourceCulture = value;
            }
        }
        
        public static string APPEND {
            get {
                return ResourceManager.GetString("APPEND", resourceCulture);
            }
        }
        
        public static string BROWSE {
            get {
                return ResourceManager.GetString("BROWSE", resourceCulture);
            }
        }
        
        public static string CANCEL {
            get {
                return ResourceManager.GetString("CANCEL", resourceCulture);
            }
        }
        
        public static string CommandCaption {
            get {
                return ResourceManager.GetString("CommandCaption", resourceCulture);
            }
        }
        
        public static string CSV {
            get {
                return ResourceManager.GetString("CSV", resourceCulture);
            }
        }
        
        public static string CSVFILE {
            get {
                return ResourceManager.GetString("CSVFILE", resourceCulture);
            }
        }
        
        public static string DESTINATION {
            get {
                return ResourceManager.GetString("DESTINATION", resourceCulture);
            }
        }
        
        public static string DOC_CORRUPTED {
            get {
                return ResourceManager.GetString("DOC_CORRUPTED", resourceCulture);
            }
        }
        
        public static string EMPTY {
            get {
                return ResourceManager.GetString("EMPTY", resourceCulture);
            }
        }
        
        public static string ERREXISTPROPERTY {
            get {
                return ResourceManager.GetString("ERREXISTPROPERTY", resourceCulture);
            }
        }
        
        public static string ERREXPORT {
            get {
                return ResourceManager.GetString("ERREXPORT", resourceCulture);
            }
        }
        
        public static string ERRGENERICEXCELIMPORT {
            get {
                return ResourceManager.GetString("ERRGENERICEXCELIMPORT", resourceCulture);
            }
        }
        
        public static string ERRHEADER {
            get {
                return ResourceManager.GetString("ERRHEADER", resourceCulture);
            }
        }
        
        public static string ERRIMPORT {
            get {
                return ResourceManager.GetString("ERRIMPORT", resourceCulture);
            }
        }
        
        public static string ERRIMPORTABORT {
            get {
                return ResourceManager.GetString("ERRIMPORTABORT", resourceCulture);
            }
        }
        
        public static string ERRIMPORTFNOUTPUT {
            get {
                return ResourceManager.GetString("ERRIMPORTFNOUTPUT", resourceCulture);
            }
        }
        
        public static string ERRIMPORTPROPERTY {
            get {
                return ResourceManager.GetString("ERRIMPORTPROPERTY", resourceCulture);
            }
        }
        
        public static string ERRINVALIDPATH {
            get {
                return ResourceManager.GetString("ERRINVALIDPATH", resourceCulture);
            }
        }
        
        public static string ERRNAME {
            get {
                return ResourceManager.GetString("ERRNAME", resourceCulture);
            }
        }
        
        public static string ERRNOEXPORTPROPERTY {
            get {
                return ResourceManager.GetString("ERRNOEXPORTPROPERTY", resourceCulture);
            }
        }
        
        public static string ERRNOEXPORTVARIABLE {
            get {
                return ResourceManager.GetString("ERRNOEXPORTVARIABLE", resourceCulture);
            }
        }
        
        public static string ERRNOIMPCOLUMN {
            get {
                return ResourceManager.GetString("ERRNOIMPCOLUMN", resourceCulture);
            }
        }
        
        public static string ErrNoImportVariable {
            get {
                return ResourceManager.GetString("ErrNoImportVariable", resourceCulture);
            }
        }
        
        public static string ERRNOIMPROW {
            get {
                return ResourceManager.GetString("ERRNOIMPROW", resourceCulture);
            }
        }
        
        public static string ERRORDEFAULTVALUEUSED {
            get {
                return ResourceManager.GetString("ERRORDEFAULTVALUEUSED", resourceCulture);
            }
        }
        
        public static string ERROREMPTYROWSTOIMPORT {
            get {
                return ResourceManager.GetString("ERROREMPTYROWSTOIMPORT", resourceCulture);
            }
        }
        
        public static string ERRORFAULTYHEADERSECTION {
            get {
                return ResourceManager.GetString("ERRORFAULTYHEADERSECTION", resourceCulture);
            }
        }
        
        public static string ERRORFILEPATH_DIRECTORYDOESNOTEXIST {
            get {
                return ResourceManager.GetString("ERRORFILEPATH_DIRECTORYDOESNOTEXIST", resourceCulture);
            }
        }
        
        public static string ERRORFILEPATH_FILEDOESNOTEXIST {
            get {
                return ResourceManager.GetString("ERRORFILEPATH_FILEDOESNOTEXIST", resourceCulture);
            }
        }
        
        public static string ERRORFILEPATH_FILEINVALIDCHARACTERS {
            get {
                return ResourceManager.GetString("ERRORFILEPATH_FILEINVALIDCHARACTERS", resourceCulture);
            }
        }
        
        public static string ERRORFILEPATH_FILENAMEEMPTY {
            get {
                return ResourceManager.GetString("ERRORFILEPATH_FILENAMEEMPTY", resourceCulture);
            }
        }
        
        public static string ERRORFILEPATH_FILEPATHEMPTY {
            get {
                return ResourceManager.GetString("ERRORFILEPATH_FILEPATHEMPTY", resourceCulture);
            }
        }
        
        public static string ERRORFILEPATH_FILEPATHINERROR {
            get {
                return ResourceManager.GetString("ERRORFILEPATH_FILEPATHINERROR", resourceCulture);
            }
        }
        
        public static string ERRORFILEPATH_INVALIDEXTENSION {
            get {
                return ResourceManager.GetString("ERRORFILEPATH_INVALIDEXTENSION", resourceCulture);
            }
        }
        
        public static string ERRORFILEVERSION {
            get {
                return ResourceManager.GetString("ERRORFILEVERSION", resourceCulture);
            }
        }
        
        public static string ERRORNOFILEVERSION {
            get {
                return ResourceManager.GetString("ERRORNOFILEVERSION", resourceCulture);
            }
        }
        
        public static string ERROROPERATIONABORTED {
            get {
                return ResourceManager.GetString("ERROROPERATIONABORTED", resourceCulture);
            }
        }
        
        public static string ERRORUNABLETOPERFORMEXPORT {
            get {
                return ResourceManager.GetString("ERRORUNABLETOPERFORMEXPORT", resourceCulture);
            }
        }
        
        public static string ERRORUNABLETOPERFORMIMPORT {
            get {
                return ResourceManager.GetString("ERRORUNABLETOPERFORMIMPORT", resourceCulture);
            }
        }
        
        public static string ERRPROPERTY_FAULTYPROPERTYANDVALUE {
            get {
                return ResourceManager.GetString("ERRPROPERTY_FAULTYPROPERTYANDVALUE", resourceCulture);
            }
        }
        
        public static string ERRPROPERTY_MISSINGPROPERTY {
            get {
                return ResourceManager.GetString("ERRPROPERTY_MISSINGPROPERTY", resourceCulture);
            }
        }
        
        public static string ERRPROPERTY_MISSINGPROPERTYANDVALUE {
            get {
                return ResourceManager.GetString("ERRPROPERTY_MISSINGPROPERTYANDVALUE", resourceCulture);
            }
        }
        
        public static string ERRPROPERTY_MISSINGVALUE {
            get {
                return ResourceManager.GetString("ERRPROPERTY_MISSINGVALUE", resourceCulture);
            }
        }
        
        public static string ERRPROPERTYNOTSUPPORTED {
            get {
                return ResourceManager.GetString("ERRPROPERTYNOTSUPPORTED", resourceCulture);
            }
        }
        
        public static string ERRSOLUTIONEXPL {
            get {
                return ResourceManager.GetString("ERRSOLUTIONEXPL", resourceCulture);
            }
        }
        
        public static string ERRTYPEVALUEASSIGNATION {
            get {
                return ResourceManager.GetString("ERRTYPEVALUEASSIGNATION", resourceCulture);
            }
        }
        
        public static string ERRVALIDPATH {
            get {
                return ResourceManager.GetString("ERRVALIDPATH", resourceCulture);
            }
        }
        
        public static string ERRVARIABLEGET {
            get {
                return ResourceManager.GetString("ERRVARIABLEGET", resourceCulture);
            }
        }
        
        public static string ERRVARIABLEOVERRIDE {
            get {
                return ResourceManager.GetString("ERRVARIABLEOVERRIDE", resourceCulture);
            }
        }
        
        public static string Excel {
            get {
                return ResourceManager.GetString("Excel", resourceCulture);
            }
        }
        
        public static string EXCELFILE {
            get {
                return ResourceManager.GetString("EXCELFILE", resourceCulture);
            }
        }
        
        public static string EXPDIALOG {
            get {
                return ResourceManager.GetString("EXPDIALOG", resourceCulture);
            }
        }
        
        public static string EXPORT {
            get {
                return ResourceManager.GetString("EXPORT", resourceCulture);
            }
        }
        
        public static string ExportCompleteFailed {
            get {
                return ResourceManager.GetString("ExportCompleteFailed", resourceCulture);
            }
        }
        
        public static string ExportCompleteNoData {
            get {
                return ResourceManager.GetString("ExportCompleteNoData", resourceCulture);
            }
        }
        
        public static string ExportCompleteSuccess {
            get {
                return ResourceManager.GetString("ExportCompleteSuccess", resourceCulture);
            }
        }
        
        public static string ExportCompleteWithErrors {
            get {
                return ResourceManager.GetString("ExportCompleteWithErrors", resourceCulture);
            }
        }
        
        public static string ExportFinalMessage {
            get {
                return ResourceManager.GetString("ExportFinalMessage", resourceCulture);
            }
        }
        
        public static string ExportingCanceled {
            get {
                return ResourceManager.GetString("ExportingCanceled", resourceCulture);
            }
        }
        
        public static string ExportingProgressMsg {
            get {
                return ResourceManager.GetString("ExportingProgressMsg", resourceCulture);
            }
        }
        
        public static string ExportingToFile {
            get {
                return ResourceManager.GetString("ExportingToFile", resourceCulture);
            }
        }
        
        public static string EXPORTVARIABLE {
            get {
                return ResourceManager.GetString("EXPORTVARIABLE", resourceCulture);
            }
        }
        
        public static string ExportVariableTitle {
            get {
                return ResourceManager.GetString("ExportVariableTitle", resourceCulture);
            }
        }
        
        public static string FATALERROR {
            get {
                return ResourceManager.GetString("FATALERROR", resourceCulture);
            }
        }
        
        public static string FILENAME {
            get {
                return ResourceManager.GetString("FILENAME", resourceCulture);
            }
        }
        
        public static string FORMAT {
            get {
                return ResourceManager.GetString("FORMAT", resourceCulture);
            }
        }
        
        public static string HELP {
            get {
                return ResourceManager.GetString("HELP", resourceCulture);
            }
        }
        
        public static string IGNORING {
            get {
                return ResourceManager.GetString("IGNORING", resourceCulture);
            }
        }
        
        public static string IMPDIALOG {
            get {
                return ResourceManager.GetString("IMPDIALOG", resourceCulture);
            }
        }
        
        public static string IMPEXPDIALOG {
            get {
                return ResourceManager.GetString("IMPEXPDIALOG", resourceCulture);
            }
        }
        
        public static string IMPORT {
            get {
                return ResourceManager.GetString("IMPORT", resourceCulture);
            }
        }
        
        public static string ImportCompleteFailed {
            get {
                return ResourceManager.GetString("ImportCompleteFailed", resourceCulture);
            }
        }
        
        public static string ImportCompleteSuccess {
            get {
                return ResourceManager.GetString("ImportCompleteSuccess", resourceCulture);
            }
        }
        
        public static string ImportCompleteWithErrors {
            get {
                return ResourceManager.GetString("ImportCompleteWithErrors", resourceCulture);
            }
        }
        
        public static string IMPORTELEMENTCREATED {
            get {
                return ResourceManager.GetString("IMPORTELEMENTCREATED", resourceCulture);
            }
        }
        
        public static string IMPORTELEMENTFAILED1 {
            get {
                return ResourceManager.GetString("IMPORTELEMENTFAILED1", resourceCulture);
            }
        }
        
        public static string IMPORTELEMENTFAILED2 {
            get {
                return ResourceManager.GetString("IMPORTELEMENTFAILED2", resourceCulture);
            }
        }
        
        public static string ImportFinalMessage {
            get {
                return ResourceManager.GetString("ImportFinalMessage", resourceCulture);
            }
        }
        
        public static string ImportingCanceled {
            get {
                return ResourceManager.GetString("ImportingCanceled", resourceCulture);
            }
        }
        
        public static string ImportingFromFile {
            get {
                return ResourceManager.GetString("ImportingFromFile", resourceCulture);
            }
        }
        
        public static string ImportingProgressMsg {
            get {
                return ResourceManager.GetString("ImportingProgressMsg", resourceCulture);
            }
        }
        
        public static string IMPORTVARIABLE {
            get {
                return ResourceManager.GetString("IMPORTVARIABLE", resourceCulture);
            }
        }
        
        public static string ImportVariableTitle {
            get {
                return ResourceManager.GetString("ImportVariableTitle", resourceCulture);
            }
        }
        
        public static string INCLDEFINEDWORD {
            get {
                return ResourceManager.GetString("INCLDEFINEDWORD", resourceCulture);
            }
        }
        
        public static string INCLTYPEDEFINITION {
            get {
                return ResourceManager.GetString("INCLTYPEDEFINITION", resourceCulture);
            }
        }
        
        public static string INFODOCUMENTCREATED {
            get {
                return ResourceManager.GetString("INFODOCUMENTCREATED", resourceCulture);
            }
        }
        
        public static string INFOVIEWDOCUMENT {
            get {
                return ResourceManager.GetString("INFOVIEWDOCUMENT", resourceCulture);
            }
        }
        
        public static string INFOVIEWWORKBOOK {
            get {
                return ResourceManager.GetString("INFOVIEWWORKBOOK", resourceCulture);
            }
        }
        
        public static string INFOWORKBOOKCREATED {
            get {
                return ResourceManager.GetString("INFOWORKBOOKCREATED", resourceCulture);
            }
        }
        
        public static string MODE {
            get {
                return ResourceManager.GetString("MODE", resourceCulture);
            }
        }
        
        public static string MSGREPLACINGVARIABLE {
            get {
                return ResourceManager.GetString("MSGREPLACINGVARIABLE", resourceCulture);
            }
        }
        
        public static string OPTION {
            get {
                return ResourceManager.GetString("OPTION", resourceCulture);
            }
        }
        
        public static string REPLACE {
            get {
                return ResourceManager.GetString("REPLACE", resourceCulture);
            }
        }
        
        public static string SELECTALL {
            get {
                return ResourceManager.GetString("SELECTALL", resourceCulture);
            }
        }
        
        public static string SELETEDFIILD {
            get {
                return ResourceManager.GetString("SELETEDFIILD", resourceCulture);
            }
        }
        
        public static string UnknownIdentifier {
            get {
                return ResourceManager.GetString("UnknownIdentifier", resourceCulture);
            }
        }
        
        public static string UNSELECTALL {
            get {
                return ResourceManager.GetString("UNSELECTALL", resourceCulture);
            }
        }
        
        public static string VARIABLEITERATOR {
            get {
                return ResourceManager.GetString("VARIABLEITERATOR", resourceCulture);
            }
        }
        
        public static string WARNINGFILEEXISTS {
            get {
                return ResourceManager.GetString("WARNINGFILEEXISTS", resourceCulture);
            }
        }
        
        public static string WARNINGPATH {
            get {
                return ResourceManager.GetString("WARNINGPATH", resourceCulture);
            }
        }
        
        public static string WarningUnknownColumnHeader {
            get {
                return ResourceManager.GetString("WarningUnknownColumnHeader", resourceCulture);
            }
        }
        
        public static string XML {
            get {
                return ResourceManager.GetString("XML", resourceCulture);
            }
        }
        
        public static string XMLFILE {
            get {
                return ResourceManager.GetString("XMLFILE", resourceCulture);
            }
        }

        public static string WARNINGMAXEXPORTVALUEREACHED {
            get {
                return ResourceManager.GetString("WARNINGMAXEXPORTVALUEREACHED", resourceCulture);
            }
        }
    }
}
