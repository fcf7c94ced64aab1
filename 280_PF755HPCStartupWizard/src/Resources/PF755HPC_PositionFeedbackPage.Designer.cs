#pragma warning disable 1591

namespace PF755HPC_StartupWizard.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PF755HPC_PositionFeedbackPage {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PF755HPC_PositionFeedbackPage() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PF755HPC_StartupWizard.PF755HPC_PositionFeedbackPageResources.PF755HPC_PositionFeedbackPage", typeof(PF755HPC_PositionFeedbackPage).Assembly);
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
        
        internal static string ConfigText {
            get {
                return ResourceManager.GetString("ConfigText", resourceCulture);
            }
        }
        
        internal static string CPRText {
            get {
                return ResourceManager.GetString("CPRText", resourceCulture);
            }
        }
        
        internal static string EncoderText {
            get {
                return ResourceManager.GetString("EncoderText", resourceCulture);
            }
        }
        
        internal static string FeedbackText {
            get {
                return ResourceManager.GetString("FeedbackText", resourceCulture);
            }
        }
        
        internal static string HeaderText {
            get {
                return ResourceManager.GetString("HeaderText", resourceCulture);
            }
        }
        
        internal static string ImageText {
            get {
                return ResourceManager.GetString("ImageText", resourceCulture);
            }
        }
        
        internal static string IncrementText {
            get {
                return ResourceManager.GetString("IncrementText", resourceCulture);
            }
        }
        
        internal static string IncSCText {
            get {
                return ResourceManager.GetString("IncSCText", resourceCulture);
            }
        }
        
        internal static string LinearText {
            get {
                return ResourceManager.GetString("LinearText", resourceCulture);
            }
        }
        
        internal static string LossCText {
            get {
                return ResourceManager.GetString("LossCText", resourceCulture);
            }
        }
        
        internal static string PHeader {
            get {
                return ResourceManager.GetString("PHeader", resourceCulture);
            }
        }
        
        internal static string PositionText {
            get {
                return ResourceManager.GetString("PositionText", resourceCulture);
            }
        }
        
        internal static string PPRText {
            get {
                return ResourceManager.GetString("PPRText", resourceCulture);
            }
        }
        
        internal static string SelectText {
            get {
                return ResourceManager.GetString("SelectText", resourceCulture);
            }
        }
        
        internal static string SHeader {
            get {
                return ResourceManager.GetString("SHeader", resourceCulture);
            }
        }
        
        internal static string SpeedText {
            get {
                return ResourceManager.GetString("SpeedText", resourceCulture);
            }
        }
        
        internal static string SSICText {
            get {
                return ResourceManager.GetString("SSICText", resourceCulture);
            }
        }
        
        internal static string SSIRText {
            get {
                return ResourceManager.GetString("SSIRText", resourceCulture);
            }
        }
        
        internal static string SSITText {
            get {
                return ResourceManager.GetString("SSITText", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
