/*
 * Serves localized strings for one wizard page as static properties, each reading one key from a
 * single embedded resource set. The ResourceManager property builds the manager the first time it
 * is read, and every string property goes through it with the shared Culture value, so no setup
 * call is needed before reading a string. Setting Culture changes the language of later lookups in
 * this class only. Leaving Culture null makes lookups follow the current thread's UI culture.
 */
namespace PF755_PCAMWizard.My.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PF755_Cam_Page2 {
        
        /// <summary>
        /// Cached manager. It stays null until the ResourceManager getter first runs, and all
        /// string properties share it afterwards.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture override passed to every lookup. It is null by default, which lets
        /// ResourceManager fall back to the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor does nothing, because every member is static and reading a string needs
        /// no instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PF755_Cam_Page2() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // On the first read the manager is created, and later reads reuse it, so the
                // embedded resources are opened only once a string is actually requested.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name has to match the embedded resource name in this assembly,
                    // which here sits under a different namespace than the class. If the two drift
                    // apart, the first GetString throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PF755_PCAMWizard.PF755_CamPage.PF755_Cam_Page2", typeof(PF755_Cam_Page2).Assembly);
                    // The manager is built in a local first, so the field only ever holds a fully
                    // constructed manager.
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
                // The new culture applies from the next property read onward. Strings returned
                // earlier keep the language they were read in.
                resourceCulture = value;
            }
        }
        
        internal static string Acceleration {
            get {
                // GetString returns null when the key is missing from the chosen culture and all
                // its fallbacks, so a removed entry shows up as null rather than as an exception.
                return ResourceManager.GetString("Acceleration", resourceCulture);
            }
        }
        
        internal static string AccelerationCurve {
            get {
                return ResourceManager.GetString("AccelerationCurve", resourceCulture);
            }
        }
        
        internal static string AccelerationPointList {
            get {
                return ResourceManager.GetString("AccelerationPointList", resourceCulture);
            }
        }
        
        internal static string CamTitle {
            get {
                // This key is looked up the same way as the others, so a culture-specific resource
                // set can replace it without any change here.
                return ResourceManager.GetString("CamTitle", resourceCulture);
            }
        }
        
        internal static string ChangeParameter {
            get {
                return ResourceManager.GetString("ChangeParameter", resourceCulture);
            }
        }
        
        internal static string EndPointError {
            get {
                return ResourceManager.GetString("EndPointError", resourceCulture);
            }
        }
        
        internal static string Jerk {
            get {
                return ResourceManager.GetString("Jerk", resourceCulture);
            }
        }
        
        internal static string JerkCurve {
            get {
                return ResourceManager.GetString("JerkCurve", resourceCulture);
            }
        }
        
        internal static string JerkPointList {
            get {
                return ResourceManager.GetString("JerkPointList", resourceCulture);
            }
        }
        
        internal static string Overlay {
            get {
                return ResourceManager.GetString("Overlay", resourceCulture);
            }
        }
        
        internal static string PointToolTip {
            get {
                // The two tooltip keys are separate entries, so each can be translated or left
                // missing on its own.
                return ResourceManager.GetString("PointToolTip", resourceCulture);
            }
        }
        
        internal static string PointTypeToolTip {
            get {
                return ResourceManager.GetString("PointTypeToolTip", resourceCulture);
            }
        }
        
        internal static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        internal static string PositionCurve {
            get {
                return ResourceManager.GetString("PositionCurve", resourceCulture);
            }
        }
        
        internal static string PositionPointList {
            get {
                return ResourceManager.GetString("PositionPointList", resourceCulture);
            }
        }
        
        internal static string Tile {
            get {
                return ResourceManager.GetString("Tile", resourceCulture);
            }
        }
        
        internal static string TitleLabel {
            get {
                return ResourceManager.GetString("TitleLabel", resourceCulture);
            }
        }
        
        internal static string Velocity {
            get {
                return ResourceManager.GetString("Velocity", resourceCulture);
            }
        }
        
        internal static string VelocityCurve {
            get {
                return ResourceManager.GetString("VelocityCurve", resourceCulture);
            }
        }
        
        internal static string VelocityPointList {
            get {
                return ResourceManager.GetString("VelocityPointList", resourceCulture);
            }
        }
    }
}
