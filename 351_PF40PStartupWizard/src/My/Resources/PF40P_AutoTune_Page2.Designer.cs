namespace PF40PStartupWizard.My.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PF40P_AutoTune_Page2 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PF40P_AutoTune_Page2() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PF40PStartupWizard.PF40P_AutoTune_Page2", typeof(PF40P_AutoTune_Page2).Assembly);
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
        
        internal static string Caution {
            get {
                return ResourceManager.GetString("Caution", resourceCulture);
            }
        }
        
        internal static string ChangesMade {
            get {
                return ResourceManager.GetString("ChangesMade", resourceCulture);
            }
        }
        
        internal static string ControlError {
            get {
                return ResourceManager.GetString("ControlError", resourceCulture);
            }
        }
        
        internal static string ControlErrorMessage {
            get {
                return ResourceManager.GetString("ControlErrorMessage", resourceCulture);
            }
        }
        
        internal static string DriveOffline {
            get {
                return ResourceManager.GetString("DriveOffline", resourceCulture);
            }
        }
        
        internal static string InitRotate {
            get {
                return ResourceManager.GetString("InitRotate", resourceCulture);
            }
        }
        
        internal static string InitStatic {
            get {
                return ResourceManager.GetString("InitStatic", resourceCulture);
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
        
        internal static string NoChanges {
            get {
                return ResourceManager.GetString("NoChanges", resourceCulture);
            }
        }

        internal static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        internal static string ReadOnlyMode {
            get {
                return ResourceManager.GetString("ReadOnlyMode", resourceCulture);
            }
        }
        
        internal static string RotateFailed {
            get {
                return ResourceManager.GetString("RotateFailed", resourceCulture);
            }
        }
        
        internal static string RotateFaulted {
            get {
                return ResourceManager.GetString("RotateFaulted", resourceCulture);
            }
        }
        
        internal static string RotateSuccess {
            get {
                return ResourceManager.GetString("RotateSuccess", resourceCulture);
            }
        }
        
        internal static string RotateTimeout {
            get {
                return ResourceManager.GetString("RotateTimeout", resourceCulture);
            }
        }
        
        internal static string RotateTune {
            get {
                return ResourceManager.GetString("RotateTune", resourceCulture);
            }
        }
        
        internal static string StartInhibits {
            get {
                return ResourceManager.GetString("StartInhibits", resourceCulture);
            }
        }
        
        internal static string StaticFailed {
            get {
                return ResourceManager.GetString("StaticFailed", resourceCulture);
            }
        }
        
        internal static string StaticFaulted {
            get {
                return ResourceManager.GetString("StaticFaulted", resourceCulture);
            }
        }
        
        internal static string StaticSuccess {
            get {
                return ResourceManager.GetString("StaticSuccess", resourceCulture);
            }
        }
        
        internal static string StaticTimeout {
            get {
                return ResourceManager.GetString("StaticTimeout", resourceCulture);
            }
        }
        
        internal static string StaticTune {
            get {
                return ResourceManager.GetString("StaticTune", resourceCulture);
            }
        }
        
        internal static string TestCompleteFault {
            get {
                return ResourceManager.GetString("TestCompleteFault", resourceCulture);
            }
        }
        
        internal static string TestCompleteNo {
            get {
                return ResourceManager.GetString("TestCompleteNo", resourceCulture);
            }
        }
        
        internal static string TestCompleteTimeout {
            get {
                return ResourceManager.GetString("TestCompleteTimeout", resourceCulture);
            }
        }
        
        internal static string TestCompleteYes {
            get {
                return ResourceManager.GetString("TestCompleteYes", resourceCulture);
            }
        }
        
        internal static string UnableToStop {
            get {
                return ResourceManager.GetString("UnableToStop", resourceCulture);
            }
        }

    }
}
