namespace ZalveLia.ObviFen.Build.Globalization {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Build {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Build() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.ObviFen.Build.Globalization.Build", typeof(Build).Assembly);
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
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ---- Building End ----.
        /// </summary>
        public static string BuildEnd {
            get {
                return ResourceManager.GetString("BuildEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ---- Building started ----.
        /// </summary>
        public static string BuildStarted {
            get {
                return ResourceManager.GetString("BuildStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Build time(minutes): {0}.
        /// </summary>
        public static string BuildTimeMinutes {
            get {
                return ResourceManager.GetString("BuildTimeMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Build time(seconds): {0}.
        /// </summary>
        public static string BuildTimeSeconds {
            get {
                return ResourceManager.GetString("BuildTimeSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ---- Cleaning End ----.
        /// </summary>
        public static string CleanEnd {
            get {
                return ResourceManager.GetString("CleanEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ---- Cleaning started ----.
        /// </summary>
        public static string CleanStarted {
            get {
                return ResourceManager.GetString("CleanStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à code.
        /// </summary>
        public static string Code {
            get {
                return ResourceManager.GetString("Code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à : error.
        /// </summary>
        public static string CompilerErrorKeyword {
            get {
                return ResourceManager.GetString("CompilerErrorKeyword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à : warning.
        /// </summary>
        public static string CompilerWarningKeyword {
            get {
                return ResourceManager.GetString("CompilerWarningKeyword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à config.
        /// </summary>
        public static string Config {
            get {
                return ResourceManager.GetString("Config", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ---- Download End ----.
        /// </summary>
        public static string DownloadEnd {
            get {
                return ResourceManager.GetString("DownloadEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ---- Download started ----.
        /// </summary>
        public static string DownloadStarted {
            get {
                return ResourceManager.GetString("DownloadStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project has been downloaded.
        /// </summary>
        public static string DownloadSuccess {
            get {
                return ResourceManager.GetString("DownloadSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à error.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Compilation error.
        /// </summary>
        public static string ErrorBuildFailed {
            get {
                return ResourceManager.GetString("ErrorBuildFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Embedded files size total exceeds 5.5 Mbytes.
        /// </summary>
        public static string ErrorEmbeddedFilesTooBig {
            get {
                return ResourceManager.GetString("ErrorEmbeddedFilesTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à error when extracting propi.etcp file from file {0}.
        /// </summary>
        public static string ErrorETCP {
            get {
                return ResourceManager.GetString("ErrorETCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error when extracting propi.
        /// </summary>
        public static string ErrorInitPropi {
            get {
                return ResourceManager.GetString("ErrorInitPropi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to open workspace resource file.
        /// </summary>
        public static string ErrorInstall {
            get {
                return ResourceManager.GetString("ErrorInstall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Memory Used for Code Too Big.
        /// </summary>
        public static string ErrorMemoryUsedForCodeTooBig {
            get {
                return ResourceManager.GetString("ErrorMemoryUsedForCodeTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Memory Used for Data Too Big.
        /// </summary>
        public static string ErrorMemoryUsedForDataTooBig {
            get {
                return ResourceManager.GetString("ErrorMemoryUsedForDataTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Memory Used for Retain Too Big.
        /// </summary>
        public static string ErrorMemoryUsedForRetainTooBig {
            get {
                return ResourceManager.GetString("ErrorMemoryUsedForRetainTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Memory Used Too Big.
        /// </summary>
        public static string ErrorMemoryUsedTooBig {
            get {
                return ResourceManager.GetString("ErrorMemoryUsedTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à DTSTIXL file not found in propi file .
        /// </summary>
        public static string ErrorMissingDTSTIXL {
            get {
                return ResourceManager.GetString("ErrorMissingDTSTIXL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ETCP file not found.
        /// </summary>
        public static string ErrorMissingETCP {
            get {
                return ResourceManager.GetString("ErrorMissingETCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to find Propi.
        /// </summary>
        public static string ErrorMissingPropi {
            get {
                return ResourceManager.GetString("ErrorMissingPropi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to read workspace resource file.
        /// </summary>
        public static string ErrorStartingResource {
            get {
                return ResourceManager.GetString("ErrorStartingResource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File deleted: {0}.
        /// </summary>
        public static string FileDeleted {
            get {
                return ResourceManager.GetString("FileDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can&apos;t launch multi-launcher.
        /// </summary>
        public static string FreeVersion {
            get {
                return ResourceManager.GetString("FreeVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IEC61499 Binding Consuming Groups deleted: {0}.
        /// </summary>
        public static string IEC61499BindingConsumingGroupsDeleted {
            get {
                return ResourceManager.GetString("IEC61499BindingConsumingGroupsDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IEC61499 Binding Producing Groups deleted: {0}.
        /// </summary>
        public static string IEC61499BindingProducingGroupsDeleted {
            get {
                return ResourceManager.GetString("IEC61499BindingProducingGroupsDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IEC61499 Binding Variables deleted: {0}.
        /// </summary>
        public static string IEC61499BindingVariablesDeleted {
            get {
                return ResourceManager.GetString("IEC61499BindingVariablesDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Application size is too big for the oem license.
        /// </summary>
        public static string LicensingErrorSize {
            get {
                return ResourceManager.GetString("LicensingErrorSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Application size is too big for the oem license(&lt;{0}).
        /// </summary>
        public static string LicensingErrorSizeWithParam {
            get {
                return ResourceManager.GetString("LicensingErrorSizeWithParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You won&apos;t lose online changes.
        /// </summary>
        public static string LimitedLicense {
            get {
                return ResourceManager.GetString("LimitedLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You will lose online changes.
        /// </summary>
        public static string LoseOnlineUpdate {
            get {
                return ResourceManager.GetString("LoseOnlineUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This project may require network information, and the network settings file 
        ///is missing: {0}
        ///
        ///Do you want to compile the application anyway?.
        /// </summary>
        public static string MissingNetworkConfFileMessage {
            get {
                return ResourceManager.GetString("MissingNetworkConfFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No file deleted.
        /// </summary>
        public static string NoFileDeleted {
            get {
                return ResourceManager.GetString("NoFileDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Would you want to build the project?.
        /// </summary>
        public static string PromptForBuildProject {
            get {
                return ResourceManager.GetString("PromptForBuildProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à propi build failed..
        /// </summary>
        public static string PropiBuildFailed {
            get {
                return ResourceManager.GetString("PropiBuildFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à propi internal error. Error number: {0}.
        /// </summary>
        public static string PropiInternalError {
            get {
                return ResourceManager.GetString("PropiInternalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à resource.
        /// </summary>
        public static string Resource {
            get {
                return ResourceManager.GetString("Resource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à string.
        /// </summary>
        public static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à string1.
        /// </summary>
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à string2.
        /// </summary>
        public static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à title.
        /// </summary>
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0} warning(s) ignored.
        /// </summary>
        public static string WarningIgnored {
            get {
                return ResourceManager.GetString("WarningIgnored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No I/O connections have ever been created (no IEC 61499 bindings, no target).
        /// </summary>
        public static string WarningNoLaptopFromMars {
            get {
                return ResourceManager.GetString("WarningNoLaptopFromMars", resourceCulture);
            }
        }
    }
}
