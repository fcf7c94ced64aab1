namespace PF40PStartupWizard.My.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PF40P_DirectionTest_Page2 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PF40P_DirectionTest_Page2() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PF40PStartupWizard.PF40P_DirectionTest_Page2", typeof(PF40P_DirectionTest_Page2).Assembly);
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
        
        internal static string CautionText {
            get {
                return ResourceManager.GetString("CautionText", resourceCulture);
            }
        }
        
        internal static string ChangesMade {
            get {
                return ResourceManager.GetString("ChangesMade", resourceCulture);
            }
        }
        
        internal static string CommLossMessage {
            get {
                return ResourceManager.GetString("CommLossMessage", resourceCulture);
            }
        }
        
        internal static string CommLossTitle {
            get {
                return ResourceManager.GetString("CommLossTitle", resourceCulture);
            }
        }
        
        internal static string DirectionTestCompleted {
            get {
                return ResourceManager.GetString("DirectionTestCompleted", resourceCulture);
            }
        }
        
        internal static string DirectionTestNotCompleted {
            get {
                return ResourceManager.GetString("DirectionTestNotCompleted", resourceCulture);
            }
        }
        
        internal static string DirectionTestWire {
            get {
                return ResourceManager.GetString("DirectionTestWire", resourceCulture);
            }
        }
        
        internal static string DriveOffline {
            get {
                return ResourceManager.GetString("DriveOffline", resourceCulture);
            }
        }
        
        internal static string JogTooltip {
            get {
                return ResourceManager.GetString("JogTooltip", resourceCulture);
            }
        }
        
        internal static string LostComm {
            get {
                return ResourceManager.GetString("LostComm", resourceCulture);
            }
        }
        
        internal static string MotorDataText {
            get {
                return ResourceManager.GetString("MotorDataText", resourceCulture);
            }
        }
        
        internal static string NoChangesMade {
            get {
                return ResourceManager.GetString("NoChangesMade", resourceCulture);
            }
        }
        
        internal static string NonLegalRefValue {
            get {
                return ResourceManager.GetString("NonLegalRefValue", resourceCulture);
            }
        }
        
        internal static string ReadOnlyMode {
            get {
                return ResourceManager.GetString("ReadOnlyMode", resourceCulture);
            }
        }
        
        internal static string SpeedReferenceMessage {
            get {
                return ResourceManager.GetString("SpeedReferenceMessage", resourceCulture);
            }
        }
        
        internal static string SpeedReferenceTitle {
            get {
                return ResourceManager.GetString("SpeedReferenceTitle", resourceCulture);
            }
        }
        
        internal static string StartTooltip {
            get {
                return ResourceManager.GetString("StartTooltip", resourceCulture);
            }
        }
        
        internal static string StopTooltip {
            get {
                return ResourceManager.GetString("StopTooltip", resourceCulture);
            }
        }
        
        internal static string TestFailed {
            get {
                return ResourceManager.GetString("TestFailed", resourceCulture);
            }
        }
        
        internal static string TestPassed {
            get {
                return ResourceManager.GetString("TestPassed", resourceCulture);
            }
        }
        
        internal static string WireMessage {
            get {
                return ResourceManager.GetString("WireMessage", resourceCulture);
            }
        }
        
        internal static string WireTitle {
            get {
                return ResourceManager.GetString("WireTitle", resourceCulture);
            }
        }
    }
}
