#pragma warning disable 1591

namespace PF755HPC_StartupWizard.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PF755HPC_ReferencePage {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PF755HPC_ReferencePage() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PF755HPC_StartupWizard.PF755HPC_ReferencePageResources.PF755HPC_ReferencePage", typeof(PF755HPC_ReferencePage).Assembly);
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
        
        internal static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }
        
        internal static string Hz {
            get {
                return ResourceManager.GetString("Hz", resourceCulture);
            }
        }
        
        internal static string mA {
            get {
                return ResourceManager.GetString("mA", resourceCulture);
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
        
        internal static string ParameterToolTipString {
            get {
                return ResourceManager.GetString("ParameterToolTipString", resourceCulture);
            }
        }
        
        internal static string portParamPIDText {
            get {
                return ResourceManager.GetString("portParamPIDText", resourceCulture);
            }
        }
        
        internal static string portParamPortText {
            get {
                return ResourceManager.GetString("portParamPortText", resourceCulture);
            }
        }
        
        internal static string PortXAnalogInXSetup {
            get {
                return ResourceManager.GetString("PortXAnalogInXSetup", resourceCulture);
            }
        }
        
        internal static string RPM {
            get {
                return ResourceManager.GetString("RPM", resourceCulture);
            }
        }
        
        internal static string Volt {
            get {
                return ResourceManager.GetString("Volt", resourceCulture);
            }
        }
        
        internal static string Voltage {
            get {
                return ResourceManager.GetString("Voltage", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
