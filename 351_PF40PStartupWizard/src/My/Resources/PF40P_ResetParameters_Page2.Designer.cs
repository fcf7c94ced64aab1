namespace PF40PStartupWizard.My.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PF40P_ResetParameters_Page2 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PF40P_ResetParameters_Page2() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PF40PStartupWizard.PF40P_ResetParameters_Page2", typeof(PF40P_ResetParameters_Page2).Assembly);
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
        
        internal static string CannotReset {
            get {
                return ResourceManager.GetString("CannotReset", resourceCulture);
            }
        }
        
        internal static string ErrorOnReset {
            get {
                return ResourceManager.GetString("ErrorOnReset", resourceCulture);
            }
        }
        
        internal static string GreaterThan3000Volts1 {
            get {
                return ResourceManager.GetString("GreaterThan3000Volts1", resourceCulture);
            }
        }
        
        internal static string GreaterThan3000Volts2 {
            get {
                return ResourceManager.GetString("GreaterThan3000Volts2", resourceCulture);
            }
        }
        
        internal static string LessThan3000Volts1 {
            get {
                return ResourceManager.GetString("LessThan3000Volts1", resourceCulture);
            }
        }
        
        internal static string LessThan3000Volts2 {
            get {
                return ResourceManager.GetString("LessThan3000Volts2", resourceCulture);
            }
        }
        
        internal static string NewMaxChange {
            get {
                return ResourceManager.GetString("NewMaxChange", resourceCulture);
            }
        }
        
        internal static string NewMinChange {
            get {
                return ResourceManager.GetString("NewMinChange", resourceCulture);
            }
        }
        
        internal static string OfflineLabel {
            get {
                return ResourceManager.GetString("OfflineLabel", resourceCulture);
            }
        }
        
        internal static string ParametersReset {
            get {
                return ResourceManager.GetString("ParametersReset", resourceCulture);
            }
        }
        
        internal static string ReadOnlyLabel {
            get {
                return ResourceManager.GetString("ReadOnlyLabel", resourceCulture);
            }
        }
        
        internal static string ResetDescription {
            get {
                return ResourceManager.GetString("ResetDescription", resourceCulture);
            }
        }
        
        internal static string ResetExplanation {
            get {
                return ResourceManager.GetString("ResetExplanation", resourceCulture);
            }
        }
        
        internal static string ResetParametersQuestion {
            get {
                return ResourceManager.GetString("ResetParametersQuestion", resourceCulture);
            }
        }
        
        internal static string ResetParametersTitle {
            get {
                return ResourceManager.GetString("ResetParametersTitle", resourceCulture);
            }
        }
        
        internal static string StatusResetYes {
            get {
                return ResourceManager.GetString("StatusResetYes", resourceCulture);
            }
        }
    }
}
