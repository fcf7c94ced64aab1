namespace SELDALOR.Micro800.Globalization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Captions of the controller settings rows in the cross reference browser.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CrossReferenceBrowser {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CrossReferenceBrowser() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SELDALOR.Micro800.Globalization.CrossReferenceBrowser", typeof(CrossReferenceBrowser).Assembly);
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
        ///   Looks up a localized string similar to Data Protection.
        /// </summary>
        public static string DataProtectionCaption {
            get {
                return ResourceManager.GetString("DataProtectionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Log.
        /// </summary>
        public static string DatalogCaption {
            get {
                return ResourceManager.GetString("DatalogCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interrupts.
        /// </summary>
        public static string InterruptCaption {
            get {
                return ResourceManager.GetString("InterruptCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modbus Mapping.
        /// </summary>
        public static string ModbusMappingCaption {
            get {
                return ResourceManager.GetString("ModbusMappingCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipe.
        /// </summary>
        public static string RecipeCaption {
            get {
                return ResourceManager.GetString("RecipeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Row.
        /// </summary>
        public static string RowCaption {
            get {
                return ResourceManager.GetString("RowCaption", resourceCulture);
            }
        }
    }
}
