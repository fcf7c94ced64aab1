#define CODE_ANALYSIS

namespace ZalveLia.Acf.Globalization {
    /// <summary>
    ///   Una classe contenitore di risorse fortemente tipizzate per la ricerca delle stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento come ResGen o Visual Studio.
    // Per aggiungere o rimuovere un associato, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class DataImport {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DataImport() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Acf.Globalization.DataImport", typeof(DataImport).Assembly);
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
        
        public static string ErrorBadAnnexedDataType {
            get {
                return ResourceManager.GetString("ErrorBadAnnexedDataType", resourceCulture);
            }
        }
        
        public static string ErrorDestinationNotOpenProject {
            get {
                return ResourceManager.GetString("ErrorDestinationNotOpenProject", resourceCulture);
            }
        }
        
        public static string ErrorDuplicateKeyFound {
            get {
                return ResourceManager.GetString("ErrorDuplicateKeyFound", resourceCulture);
            }
        }
        
        public static string ErrorFileAlreadyExists {
            get {
                return ResourceManager.GetString("ErrorFileAlreadyExists", resourceCulture);
            }
        }
        
        public static string ErrorIncompatibleRelation {
            get {
                return ResourceManager.GetString("ErrorIncompatibleRelation", resourceCulture);
            }
        }
        
        public static string ErrorIncompatibleRow {
            get {
                return ResourceManager.GetString("ErrorIncompatibleRow", resourceCulture);
            }
        }
        
        public static string ErrorInvalidFilename {
            get {
                return ResourceManager.GetString("ErrorInvalidFilename", resourceCulture);
            }
        }
        
        public static string ErrorNotPartofDestinationDataset {
            get {
                return ResourceManager.GetString("ErrorNotPartofDestinationDataset", resourceCulture);
            }
        }
        
        public static string ErrorNotPartofSourceDataset {
            get {
                return ResourceManager.GetString("ErrorNotPartofSourceDataset", resourceCulture);
            }
        }
        
        public static string ErrorParameterCannotBeNull {
            get {
                return ResourceManager.GetString("ErrorParameterCannotBeNull", resourceCulture);
            }
        }
        
        public static string ErrorSessionClosed {
            get {
                return ResourceManager.GetString("ErrorSessionClosed", resourceCulture);
            }
        }
        
        public static string ErrorSourceNotOpenProject {
            get {
                return ResourceManager.GetString("ErrorSourceNotOpenProject", resourceCulture);
            }
        }
        
        public static string ErrorTypeNotSerializable {
            get {
                return ResourceManager.GetString("ErrorTypeNotSerializable", resourceCulture);
            }
        }
    }
}
