#pragma warning disable 1591

namespace PF755HPC_StartupWizard.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PF755HPC_MotorTestsPage {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PF755HPC_MotorTestsPage() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PF755HPC_StartupWizard.PF755HPC_MotorTestsPageResources.PF755HPC_MotorTestsPage", typeof(PF755HPC_MotorTestsPage).Assembly);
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
        
        internal static string ClearFaultText {
            get {
                return ResourceManager.GetString("ClearFaultText", resourceCulture);
            }
        }
        
        internal static string CommDirModalHeader {
            get {
                return ResourceManager.GetString("CommDirModalHeader", resourceCulture);
            }
        }
        
        internal static string CommDirModalText {
            get {
                return ResourceManager.GetString("CommDirModalText", resourceCulture);
            }
        }
        
        internal static string ErrorMessageText {
            get {
                return ResourceManager.GetString("ErrorMessageText", resourceCulture);
            }
        }
        
        internal static string ForwardText {
            get {
                return ResourceManager.GetString("ForwardText", resourceCulture);
            }
        }
        
        internal static string HZText {
            get {
                return ResourceManager.GetString("HZText", resourceCulture);
            }
        }
        
        internal static string ReverseText {
            get {
                return ResourceManager.GetString("ReverseText", resourceCulture);
            }
        }
        
        internal static string RPMText {
            get {
                return ResourceManager.GetString("RPMText", resourceCulture);
            }
        }
        
        internal static string StartText {
            get {
                return ResourceManager.GetString("StartText", resourceCulture);
            }
        }
        
        internal static string StopText {
            get {
                return ResourceManager.GetString("StopText", resourceCulture);
            }
        }
        
        internal static string TuneFailFaultText {
            get {
                return ResourceManager.GetString("TuneFailFaultText", resourceCulture);
            }
        }
        
        internal static string TuneFailText {
            get {
                return ResourceManager.GetString("TuneFailText", resourceCulture);
            }
        }
        
        internal static string TuneFailTimeoutText {
            get {
                return ResourceManager.GetString("TuneFailTimeoutText", resourceCulture);
            }
        }
        
        internal static string TuneResultHeader {
            get {
                return ResourceManager.GetString("TuneResultHeader", resourceCulture);
            }
        }
        
        internal static string TuneSuccessText {
            get {
                return ResourceManager.GetString("TuneSuccessText", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
