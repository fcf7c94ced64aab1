#define CODE_ANALYSIS

namespace ZalveLia.Acf.Globalization {
    /// <summary>
    ///   Una classe contenitore di risorse fortemente tipizzata per la ricerca delle stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento come ResGen o Visual Studio.
    // Per aggiungere o rimuovere un associato, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Viewpoints {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Viewpoints() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Acf.Globalization.Viewpoints", typeof(Viewpoints).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Ignora la proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando la classe di risorse fortemente tipizzata.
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
        
        public static string BuildDontAskBeforeClean {
            get {
                return ResourceManager.GetString("BuildDontAskBeforeClean", resourceCulture);
            }
        }
        
        public static string BuildDontAskBeforeCleanDesc {
            get {
                return ResourceManager.GetString("BuildDontAskBeforeCleanDesc", resourceCulture);
            }
        }
        
        public static string BuildDontAskBeforeRebuild {
            get {
                return ResourceManager.GetString("BuildDontAskBeforeRebuild", resourceCulture);
            }
        }
        
        public static string BuildDontAskBeforeRebuildDesc {
            get {
                return ResourceManager.GetString("BuildDontAskBeforeRebuildDesc", resourceCulture);
            }
        }
        
        public static string BuildGeneral {
            get {
                return ResourceManager.GetString("BuildGeneral", resourceCulture);
            }
        }
        
        public static string CategoryCAM {
            get {
                return ResourceManager.GetString("CategoryCAM", resourceCulture);
            }
        }
        
        public static string CategoryInfo {
            get {
                return ResourceManager.GetString("CategoryInfo", resourceCulture);
            }
        }
        
        public static string CategoryMiscellaneous {
            get {
                return ResourceManager.GetString("CategoryMiscellaneous", resourceCulture);
            }
        }
        
        public static string ERRIMPORTPROPERTY {
            get {
                return ResourceManager.GetString("ERRIMPORTPROPERTY", resourceCulture);
            }
        }
        
        public static string PropertyCAMProjectCaption {
            get {
                return ResourceManager.GetString("PropertyCAMProjectCaption", resourceCulture);
            }
        }
        
        public static string PropertyCAMProjectDescription {
            get {
                return ResourceManager.GetString("PropertyCAMProjectDescription", resourceCulture);
            }
        }
        
        public static string PropertyNameCaption {
            get {
                return ResourceManager.GetString("PropertyNameCaption", resourceCulture);
            }
        }
        
        public static string PropertyPathCaption {
            get {
                return ResourceManager.GetString("PropertyPathCaption", resourceCulture);
            }
        }
        
        public static string PropertyProjectNameDescription {
            get {
                return ResourceManager.GetString("PropertyProjectNameDescription", resourceCulture);
            }
        }
        
        public static string PropertyProjectPathDescription {
            get {
                return ResourceManager.GetString("PropertyProjectPathDescription", resourceCulture);
            }
        }
        
        public static string ReasonExpectedValues {
            get {
                return ResourceManager.GetString("ReasonExpectedValues", resourceCulture);
            }
        }
        
        public static string ReplacingVariableWarning {
            get {
                return ResourceManager.GetString("ReplacingVariableWarning", resourceCulture);
            }
        }
        
        public static string UnknownPropertyError {
            get {
                return ResourceManager.GetString("UnknownPropertyError", resourceCulture);
            }
        }
        
        public static string VariableCannotBeReplacedError {
            get {
                return ResourceManager.GetString("VariableCannotBeReplacedError", resourceCulture);
            }
        }
        
        public static string WarningValueNotSet {
            get {
                return ResourceManager.GetString("WarningValueNotSet", resourceCulture);
            }
        }
        
        public static string WarningValueNotSetReason {
            get {
                return ResourceManager.GetString("WarningValueNotSetReason", resourceCulture);
            }
        }
    }
}
