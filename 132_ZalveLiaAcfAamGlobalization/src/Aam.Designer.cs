namespace ZalveLia.Acf.Aam.Globalization {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Aam {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Aam() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Acf.Aam.Globalization.Aam", typeof(Aam).Assembly);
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
        
        public static string AcfElementStatus_Deletable {
            get {
                return ResourceManager.GetString("AcfElementStatus_Deletable", resourceCulture);
            }
        }
        
        public static string AcfElementStatus_Deleted {
            get {
                return ResourceManager.GetString("AcfElementStatus_Deleted", resourceCulture);
            }
        }
        
        public static string AcfElementStatus_Encrypted {
            get {
                return ResourceManager.GetString("AcfElementStatus_Encrypted", resourceCulture);
            }
        }
        
        public static string AcfElementStatus_Hidden {
            get {
                return ResourceManager.GetString("AcfElementStatus_Hidden", resourceCulture);
            }
        }
        
        public static string AcfElementStatus_Locked {
            get {
                return ResourceManager.GetString("AcfElementStatus_Locked", resourceCulture);
            }
        }
        
        public static string AcfElementStatus_Modifiable {
            get {
                return ResourceManager.GetString("AcfElementStatus_Modifiable", resourceCulture);
            }
        }
        
        public static string AcfElementStatus_Modified {
            get {
                return ResourceManager.GetString("AcfElementStatus_Modified", resourceCulture);
            }
        }
        
        public static string AcfElementStatus_Readable {
            get {
                return ResourceManager.GetString("AcfElementStatus_Readable", resourceCulture);
            }
        }

        public static string AcfLanguageContainerKind_C89 {
            get {
                return ResourceManager.GetString("AcfLanguageContainerKind_C89", resourceCulture);
            }
        }
        
        public static string AcfLanguageContainerKind_Custom {
            get {
                return ResourceManager.GetString("AcfLanguageContainerKind_Custom", resourceCulture);
            }
        }
        
        public static string AcfLanguageContainerKind_ECC {
            get {
                return ResourceManager.GetString("AcfLanguageContainerKind_ECC", resourceCulture);
            }
        }
        
        public static string AcfLanguageContainerKind_FBD {
            get {
                return ResourceManager.GetString("AcfLanguageContainerKind_FBD", resourceCulture);
            }
        }
        
        public static string AcfLanguageContainerKind_FC {
            get {
                return ResourceManager.GetString("AcfLanguageContainerKind_FC", resourceCulture);
            }
        }
        
        public static string AcfLanguageContainerKind_IL {
            get {
                return ResourceManager.GetString("AcfLanguageContainerKind_IL", resourceCulture);
            }
        }
        
        public static string AcfLanguageContainerKind_LD {
            get {
                return ResourceManager.GetString("AcfLanguageContainerKind_LD", resourceCulture);
            }
        }
        
        public static string AcfLanguageContainerKind_SFC {
            get {
                return ResourceManager.GetString("AcfLanguageContainerKind_SFC", resourceCulture);
            }
        }
        
        public static string AcfLanguageContainerKind_ST {
            get {
                return ResourceManager.GetString("AcfLanguageContainerKind_ST", resourceCulture);
            }
        }
        
        public static string AcfReadWriteAccess_Read {
            get {
                return ResourceManager.GetString("AcfReadWriteAccess_Read", resourceCulture);
            }
        }
        
        public static string AcfReadWriteAccess_ReadWrite {
            get {
                return ResourceManager.GetString("AcfReadWriteAccess_ReadWrite", resourceCulture);
            }
        }
        
        public static string AcfReadWriteAccess_Write {
            get {
                return ResourceManager.GetString("AcfReadWriteAccess_Write", resourceCulture);
            }
        }
    }
}
