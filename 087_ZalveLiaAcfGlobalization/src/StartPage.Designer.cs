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
    public class StartPage {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StartPage() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Acf.Globalization.StartPage", typeof(StartPage).Assembly);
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
        
        public static string ACPTITLE {
            get {
                return ResourceManager.GetString("ACPTITLE", resourceCulture);
            }
        }
        
        public static string CanNotCreateWindow {
            get {
                return ResourceManager.GetString("CanNotCreateWindow", resourceCulture);
            }
        }
        
        public static string CREATEAPPL {
            get {
                return ResourceManager.GetString("CREATEAPPL", resourceCulture);
            }
        }
        
        public static string ERROPENFILE {
            get {
                return ResourceManager.GetString("ERROPENFILE", resourceCulture);
            }
        }
        
        public static string GETSTART {
            get {
                return ResourceManager.GetString("GETSTART", resourceCulture);
            }
        }
        
        public static string HELP {
            get {
                return ResourceManager.GetString("HELP", resourceCulture);
            }
        }
        
        public static string HelpServiceFail {
            get {
                return ResourceManager.GetString("HelpServiceFail", resourceCulture);
            }
        }
        
        public static string INTRODUCING {
            get {
                return ResourceManager.GetString("INTRODUCING", resourceCulture);
            }
        }
        
        public static string IOEDITOR {
            get {
                return ResourceManager.GetString("IOEDITOR", resourceCulture);
            }
        }
        
        public static string LANGUAGE {
            get {
                return ResourceManager.GetString("LANGUAGE", resourceCulture);
            }
        }
        
        public static string LinkName1 {
            get {
                return ResourceManager.GetString("LinkName1", resourceCulture);
            }
        }
        
        public static string LinkName2 {
            get {
                return ResourceManager.GetString("LinkName2", resourceCulture);
            }
        }
        
        public static string LinkName3 {
            get {
                return ResourceManager.GetString("LinkName3", resourceCulture);
            }
        }
        
        public static string LinkName4 {
            get {
                return ResourceManager.GetString("LinkName4", resourceCulture);
            }
        }
        
        public static string LinkName5 {
            get {
                return ResourceManager.GetString("LinkName5", resourceCulture);
            }
        }
        
        public static string NEWPROJECT {
            get {
                return ResourceManager.GetString("NEWPROJECT", resourceCulture);
            }
        }
        
        public static string OPEN {
            get {
                return ResourceManager.GetString("OPEN", resourceCulture);
            }
        }
        
        public static string OPENPROJECT {
            get {
                return ResourceManager.GetString("OPENPROJECT", resourceCulture);
            }
        }
        
        public static string PROJTEMPLATE {
            get {
                return ResourceManager.GetString("PROJTEMPLATE", resourceCulture);
            }
        }
        
        public static string RECENTPROJECT {
            get {
                return ResourceManager.GetString("RECENTPROJECT", resourceCulture);
            }
        }
        
        public static string SIMDOWNDEBUG {
            get {
                return ResourceManager.GetString("SIMDOWNDEBUG", resourceCulture);
            }
        }
        
        public static string ToolWindowTitle {
            get {
                return ResourceManager.GetString("ToolWindowTitle", resourceCulture);
            }
        }
        
        public static string TUTORIALS {
            get {
                return ResourceManager.GetString("TUTORIALS", resourceCulture);
            }
        }
        
        public static string UnableToOpenFile {
            get {
                return ResourceManager.GetString("UnableToOpenFile", resourceCulture);
            }
        }
        
        public static string USERFUNCBLOCK {
            get {
                return ResourceManager.GetString("USERFUNCBLOCK", resourceCulture);
            }
        }
        
        public static string VARARRAYSTRUC {
            get {
                return ResourceManager.GetString("VARARRAYSTRUC", resourceCulture);
            }
        }
    }
}
