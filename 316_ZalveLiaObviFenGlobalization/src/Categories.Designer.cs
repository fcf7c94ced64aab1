namespace ZalveLia.ObviFen.Globalization {
    /// <summary>
    ///   Names and descriptions of the variable categories (068's Isa5VariableCategories); the texts are in Categories.resx.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Categories {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Categories() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.ObviFen.Globalization.Categories", typeof(Categories).Assembly);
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

        public static string NormalName {
            get {
                return ResourceManager.GetString("NormalName", resourceCulture);
            }
        }

        public static string NormalDescription {
            get {
                return ResourceManager.GetString("NormalDescription", resourceCulture);
            }
        }

        public static string InterruptName {
            get {
                return ResourceManager.GetString("InterruptName", resourceCulture);
            }
        }

        public static string InterruptDescription {
            get {
                return ResourceManager.GetString("InterruptDescription", resourceCulture);
            }
        }

        public static string SystemVarName {
            get {
                return ResourceManager.GetString("SystemVarName", resourceCulture);
            }
        }

        public static string SystemVarDescription {
            get {
                return ResourceManager.GetString("SystemVarDescription", resourceCulture);
            }
        }

        public static string UserSystemVarName {
            get {
                return ResourceManager.GetString("UserSystemVarName", resourceCulture);
            }
        }

        public static string UserSystemVarDescription {
            get {
                return ResourceManager.GetString("UserSystemVarDescription", resourceCulture);
            }
        }
    }
}
