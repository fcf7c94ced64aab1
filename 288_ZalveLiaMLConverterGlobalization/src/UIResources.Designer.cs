namespace ZalveLia.MLConverter.Globalization {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres choses, à la recherche des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class UIResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.MLConverter.Globalization.UIResources", typeof(UIResources).Assembly);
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
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CanNotCreateWindow {
            get {
                return ResourceManager.GetString("CanNotCreateWindow", resourceCulture);
            }
        }
        
        public static string Catalog {
            get {
                return ResourceManager.GetString("Catalog", resourceCulture);
            }
        }

        public static string CmdPackageOpenSolutionErrorMessage {
            get {
                return ResourceManager.GetString("CmdPackageOpenSolutionErrorMessage", resourceCulture);
            }
        }
        
        public static string Codepage {
            get {
                return ResourceManager.GetString("Codepage", resourceCulture);
            }
        }
        
        public static string Concatenate {
            get {
                return ResourceManager.GetString("Concatenate", resourceCulture);
            }
        }
        
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        public static string ControllerChangeHideDetailLabel {
            get {
                return ResourceManager.GetString("ControllerChangeHideDetailLabel", resourceCulture);
            }
        }
        
        public static string ControllerChangeShowDetailLabel {
            get {
                return ResourceManager.GetString("ControllerChangeShowDetailLabel", resourceCulture);
            }
        }
        
        public static string CreatingSolutionError {
            get {
                return ResourceManager.GetString("CreatingSolutionError", resourceCulture);
            }
        }
        
        public static string DataIsMissing {
            get {
                return ResourceManager.GetString("DataIsMissing", resourceCulture);
            }
        }
        
        public static string DefaultDocFilename {
            get {
                return ResourceManager.GetString("DefaultDocFilename", resourceCulture);
            }
        }
        
        public static string DefaultSLCFilename {
            get {
                return ResourceManager.GetString("DefaultSLCFilename", resourceCulture);
            }
        }
        
        public static string DocumentationFilesMissing {
            get {
                return ResourceManager.GetString("DocumentationFilesMissing", resourceCulture);
            }
        }
        
        public static string EncodingDefault {
            get {
                return ResourceManager.GetString("EncodingDefault", resourceCulture);
            }
        }

        public static string ForEvaluationPurposeOnly {
            get {
                return ResourceManager.GetString("ForEvaluationPurposeOnly", resourceCulture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }

        public static string IncompatibleCcwVersion {
            get {
                return ResourceManager.GetString("IncompatibleCcwVersion", resourceCulture);
            }
        }
        
        public static string IncompatibleCcwVersionTitle {
            get {
                return ResourceManager.GetString("IncompatibleCcwVersionTitle", resourceCulture);
            }
        }
        
        public static string InputFileResultInPathTooLong {
            get {
                return ResourceManager.GetString("InputFileResultInPathTooLong", resourceCulture);
            }
        }

        public static string InstructionDetail {
            get {
                return ResourceManager.GetString("InstructionDetail", resourceCulture);
            }
        }
        
        public static string InstructionHeader {
            get {
                return ResourceManager.GetString("InstructionHeader", resourceCulture);
            }
        }
        
        public static string Micro800 {
            get {
                return ResourceManager.GetString("Micro800", resourceCulture);
            }
        }
        
        public static string MicroLogix {
            get {
                return ResourceManager.GetString("MicroLogix", resourceCulture);
            }
        }

        public static string ML100 {
            get {
                return ResourceManager.GetString("ML100", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        public static string Output_ConversionResult {
            get {
                return ResourceManager.GetString("Output_ConversionResult", resourceCulture);
            }
        }
        
        public static string Output_ConversionStarted {
            get {
                return ResourceManager.GetString("Output_ConversionStarted", resourceCulture);
            }
        }
        
        public static string Output_ErrorCreatingProject {
            get {
                return ResourceManager.GetString("Output_ErrorCreatingProject", resourceCulture);
            }
        }
        
        public static string Output_ErrorCreatingSolution {
            get {
                return ResourceManager.GetString("Output_ErrorCreatingSolution", resourceCulture);
            }
        }

        public static string OutputWindowEndPrefix {
            get {
                return ResourceManager.GetString("OutputWindowEndPrefix", resourceCulture);
            }
        }
        
        public static string OutputWindowError {
            get {
                return ResourceManager.GetString("OutputWindowError", resourceCulture);
            }
        }
        
        public static string OutputWindowErrorLocation {
            get {
                return ResourceManager.GetString("OutputWindowErrorLocation", resourceCulture);
            }
        }
        
        public static string OutputWindowStartPrefix {
            get {
                return ResourceManager.GetString("OutputWindowStartPrefix", resourceCulture);
            }
        }

        public static string OutputWindowWarning {
            get {
                return ResourceManager.GetString("OutputWindowWarning", resourceCulture);
            }
        }

        public static string Revision {
            get {
                return ResourceManager.GetString("Revision", resourceCulture);
            }
        }
        
        public static string RSLogix500_SLC_Documentation_Filter {
            get {
                return ResourceManager.GetString("RSLogix500_SLC_Documentation_Filter", resourceCulture);
            }
        }
        
        public static string RSLogix500_SLC_Filter {
            get {
                return ResourceManager.GetString("RSLogix500_SLC_Filter", resourceCulture);
            }
        }
        
        public static string SourceDocumentFile {
            get {
                return ResourceManager.GetString("SourceDocumentFile", resourceCulture);
            }
        }
        
        public static string SourceProjectFile {
            get {
                return ResourceManager.GetString("SourceProjectFile", resourceCulture);
            }
        }
        
        public static string SpecifyEncodingLabel {
            get {
                return ResourceManager.GetString("SpecifyEncodingLabel", resourceCulture);
            }
        }

        public static string ToolWindowTitle {
            get {
                return ResourceManager.GetString("ToolWindowTitle", resourceCulture);
            }
        }
    }
}
