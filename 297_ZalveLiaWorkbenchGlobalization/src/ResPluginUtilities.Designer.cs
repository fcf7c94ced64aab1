namespace ZalveLia.Workbench.Globalization {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Only the texts that 096 (ZalveLia.Workbench's expression factory) writes to the output window, each followed by the name it is about; no file gives their wording, it is chosen from the key names.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ResPluginUtilities {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ResPluginUtilities() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Workbench.Globalization.ResPluginUtilities", typeof(ResPluginUtilities).Assembly);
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
        
        /// <summary>
        ///   Looks up a localized string similar to Project not found:.
        /// </summary>
        public static string CamProjectNotFound {
            get {
                return ResourceManager.GetString("CamProjectNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The expression parser could not be created for:.
        /// </summary>
        public static string ExpressionParserError {
            get {
                return ResourceManager.GetString("ExpressionParserError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No solution is open..
        /// </summary>
        public static string SolutionNotFound {
            get {
                return ResourceManager.GetString("SolutionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Symbolic element not found:.
        /// </summary>
        public static string SymbolicElementNotFound {
            get {
                return ResourceManager.GetString("SymbolicElementNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The symbolic element table could not be created for:.
        /// </summary>
        public static string SymbolicElementTableError {
            get {
                return ResourceManager.GetString("SymbolicElementTableError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The variable access could not be created for:.
        /// </summary>
        public static string VariableAccessCreationError {
            get {
                return ResourceManager.GetString("VariableAccessCreationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The variable access could not be referenced:.
        /// </summary>
        public static string VariableAccessReferenceError {
            get {
                return ResourceManager.GetString("VariableAccessReferenceError", resourceCulture);
            }
        }
    }
}
