/*
 * Looks up localized interface and message strings from an embedded resource set, with one
 * read-only static property per key. Every property getter goes through the ResourceManager
 * property, which builds a single manager for the "ZalveLia.Acf.Globalization.VsxBase" resources
 * on first use and caches it in a static field. Each lookup passes the shared resourceCulture
 * field, so assigning Culture changes the language of every later read for all callers. Leaving it
 * null defers to the calling thread's CurrentUICulture. No call order is required, because the
 * first property read triggers creation of the manager.
 */
namespace ZalveLia.Acf.Globalization {
    /// <summary>
    ///   Classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class VsxBase {
        
        /// <summary>
        /// Holds the cached manager. It is null until the ResourceManager getter first runs, and
        /// nothing in this class resets it afterwards.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every GetString call. It is null by default, and a null culture makes
        /// ResourceManager use the current thread's CurrentUICulture at lookup time.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is internal and empty, so code outside the assembly cannot create
        /// instances, and none are needed because every member is static. The attribute silences
        /// the analyzer warning about code that is never called.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal VsxBase() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built only when it is first requested, so no resource work
                // happens until a string or the manager itself is read.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the manifest name of the embedded .resources file
                    // in this class's assembly. If the namespace or resource file is renamed
                    // without updating this string, requesting a string fails with
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Acf.Globalization.VsxBase", typeof(VsxBase).Assembly);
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
            // The field is static, so a culture set here applies to every property below for all
            // threads. Assigning null restores per-thread CurrentUICulture lookup.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// The key literal, not the property name, selects the resource. Throughout this class the
        /// two match, so renaming only the key string breaks the lookup. GetString returns null
        /// when the key is found in no culture, including the neutral fallback.
        /// </summary>
        public static string BuildTimeMinutes {
            get {
                return ResourceManager.GetString("BuildTimeMinutes", resourceCulture);
            }
        }
        
        public static string BuildTimeSeconds {
            get {
                return ResourceManager.GetString("BuildTimeSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        /// Cancel, Yes, No, YesToAll and NoToAll are separate keys, so each label can be translated
        /// independently for each culture.
        /// </summary>
        public static string CancelButton {
            get {
                return ResourceManager.GetString("CancelButton", resourceCulture);
            }
        }

        /// <summary>
        /// The single and multiple delete texts are separate keys, and this class does not choose
        /// between them. The caller picks one, and the raw string is returned unformatted, so any
        /// placeholders it holds are filled by whoever formats it.
        /// </summary>
        public static string DeleteMessageBoxMultiple {
            get {
                return ResourceManager.GetString("DeleteMessageBoxMultiple", resourceCulture);
            }
        }

        public static string DeleteMessageBoxSingle {
            get {
                return ResourceManager.GetString("DeleteMessageBoxSingle", resourceCulture);
            }
        }

        public static string DeleteMessageBoxTitle {
            get {
                return ResourceManager.GetString("DeleteMessageBoxTitle", resourceCulture);
            }
        }
        
        public static string DontShowCheckbox {
            get {
                return ResourceManager.GetString("DontShowCheckbox", resourceCulture);
            }
        }
        
        /// <summary>
        /// The build-logger error and warning texts are returned as stored, with no formatting
        /// applied here.
        /// </summary>
        public static string IDEBuildLoggerError {
            get {
                return ResourceManager.GetString("IDEBuildLoggerError", resourceCulture);
            }
        }
        
        public static string IDEBuildLoggerWarning {
            get {
                return ResourceManager.GetString("IDEBuildLoggerWarning", resourceCulture);
            }
        }
        
        public static string MsBuildEngineNotInitialized {
            get {
                return ResourceManager.GetString("MsBuildEngineNotInitialized", resourceCulture);
            }
        }
        
        public static string MsBuildProjectNotOpen {
            get {
                return ResourceManager.GetString("MsBuildProjectNotOpen", resourceCulture);
            }
        }
        
        public static string NoButton {
            get {
                return ResourceManager.GetString("NoButton", resourceCulture);
            }
        }

        public static string NoToAllButton {
            get {
                return ResourceManager.GetString("NoToAllButton", resourceCulture);
            }
        }

        /// <summary>
        /// The PropertyCategoryName_ strings are looked up again on every read and are not cached
        /// by this class. The ResourceManager keeps loaded resource sets, so repeated reads do not
        /// reload the resource file.
        /// </summary>
        public static string PropertyCategoryName_ActionBlock {
            get {
                return ResourceManager.GetString("PropertyCategoryName_ActionBlock", resourceCulture);
            }
        }
        
        public static string PropertyCategoryName_BlocksSettings {
            get {
                return ResourceManager.GetString("PropertyCategoryName_BlocksSettings", resourceCulture);
            }
        }

        public static string PropertyCategoryName_Cam {
            get {
                return ResourceManager.GetString("PropertyCategoryName_Cam", resourceCulture);
            }
        }
        
        public static string PropertyCategoryName_Error {
            get {
                return ResourceManager.GetString("PropertyCategoryName_Error", resourceCulture);
            }
        }
        
        public static string PropertyCategoryName_Jump {
            get {
                return ResourceManager.GetString("PropertyCategoryName_Jump", resourceCulture);
            }
        }
        
        public static string PropertyCategoryName_MacroCall {
            get {
                return ResourceManager.GetString("PropertyCategoryName_MacroCall", resourceCulture);
            }
        }
        
        public static string PropertyCategoryName_Property {
            get {
                return ResourceManager.GetString("PropertyCategoryName_Property", resourceCulture);
            }
        }
        
        public static string PropertyCategoryName_RungsSettings {
            get {
                return ResourceManager.GetString("PropertyCategoryName_RungsSettings", resourceCulture);
            }
        }

        public static string PropertyCategoryName_Setting {
            get {
                return ResourceManager.GetString("PropertyCategoryName_Setting", resourceCulture);
            }
        }
        
        public static string PropertyCategoryName_SfcViewSettings {
            get {
                return ResourceManager.GetString("PropertyCategoryName_SfcViewSettings", resourceCulture);
            }
        }
        
        public static string PropertyCategoryName_Step {
            get {
                return ResourceManager.GetString("PropertyCategoryName_Step", resourceCulture);
            }
        }
        
        public static string PropertyCategoryName_Transition {
            get {
                return ResourceManager.GetString("PropertyCategoryName_Transition", resourceCulture);
            }
        }
        
        public static string PropertyCategoryName_VariablesSettings {
            get {
                return ResourceManager.GetString("PropertyCategoryName_VariablesSettings", resourceCulture);
            }
        }
        
        public static string PropertyCategoryName_ViewSettings {
            get {
                return ResourceManager.GetString("PropertyCategoryName_ViewSettings", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled "IsUnknow" and must match the .resx entry exactly, because
        /// ResourceManager lookups are case-sensitive unless IgnoreCase is set.
        /// PropertyName_Error_IsUnknow below uses the same spelling.
        /// </summary>
        public static string PropertyDesc_Error_IsUnknow {
            get {
                return ResourceManager.GetString("PropertyDesc_Error_IsUnknow", resourceCulture);
            }
        }

        public static string PropertyName_Error_IsUnknow {
            get {
                return ResourceManager.GetString("PropertyName_Error_IsUnknow", resourceCulture);
            }
        }
        
        public static string YesButton {
            get {
                return ResourceManager.GetString("YesButton", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, this one reads resourceCulture at call time. A Culture change
        /// therefore takes effect on the next read without rebuilding the cached manager.
        /// </summary>
        public static string YesToAllButton {
            get {
                return ResourceManager.GetString("YesToAllButton", resourceCulture);
            }
        }
    }
}
