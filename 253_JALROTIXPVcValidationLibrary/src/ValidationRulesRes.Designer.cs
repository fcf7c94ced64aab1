namespace JALROTIX.PVcValidationLibrary {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ValidationRulesRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
                internal ValidationRulesRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
                internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JALROTIX.PVcValidationLibrary.ValidationRulesRes", typeof(ValidationRulesRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
                internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string allenbradley_cip {
            get {
                return ResourceManager.GetString("allenbradley_cip", resourceCulture);
            }
        }
        
        internal static string allenbradley_ethernet {
            get {
                return ResourceManager.GetString("allenbradley_ethernet", resourceCulture);
            }
        }
        
        internal static string controllogix_ethernet {
            get {
                return ResourceManager.GetString("controllogix_ethernet", resourceCulture);
            }
        }
        
        internal static string df1 {
            get {
                return ResourceManager.GetString("df1", resourceCulture);
            }
        }
        
        internal static string dh485 {
            get {
                return ResourceManager.GetString("dh485", resourceCulture);
            }
        }
        
        internal static string modbus {
            get {
                return ResourceManager.GetString("modbus", resourceCulture);
            }
        }
        
        internal static string modbus_ascii {
            get {
                return ResourceManager.GetString("modbus_ascii", resourceCulture);
            }
        }
        
        internal static string modbus_unsolicited {
            get {
                return ResourceManager.GetString("modbus_unsolicited", resourceCulture);
            }
        }
    }
}
