/*
 * Serves localized strings for a scaling page as static properties, each reading one key from its
 * own embedded resource set via a ResourceManager built the first time it is needed. The property
 * names and keys are identical to those of the information-summary and Y-axis classes, so which
 * text comes back depends only on the base name used here. Keys P1394 through P1402 are mostly
 * split into numbered parts, with five parts for P1394 and two or three for the others, while
 * P1392 and P1399 stand alone. The Culture value set on this class controls every lookup in it.
 */
namespace PF755_PCAMWizard.My.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PF755_XAxisScaling_Page2 {
        
        /// <summary>
        /// Lazily created manager shared by all of this class's properties.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture for all lookups in this class. When it is null, ResourceManager uses the current
        /// UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is empty, and all access goes through static members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PF755_XAxisScaling_Page2() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The reference check runs on every access, but the manager is only built when
                // none exists yet.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name names a resource under its own namespace, separate from this
                    // class's namespace. The lookup depends on that exact string, not on where the
                    // class lives.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PF755_PCAMWizard.PF755_X_AxisScaling_Page.PF755_XAxisScaling_Page2", typeof(PF755_XAxisScaling_Page2).Assembly);
                    // The manager is stored only after it is fully constructed.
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
                // Later property reads use this culture. Text already read is not refreshed.
                resourceCulture = value;
            }
        }
        
        internal static string P1392 {
            get {
                // A key missing from the requested culture and its fallbacks gives null, not an
                // exception.
                return ResourceManager.GetString("P1392", resourceCulture);
            }
        }
        
        internal static string P1394_part1 {
            get {
                // The five P1394 parts are looked up separately, so each can have its own
                // translation or be missing on its own.
                return ResourceManager.GetString("P1394_part1", resourceCulture);
            }
        }
        
        internal static string P1394_part2 {
            get {
                return ResourceManager.GetString("P1394_part2", resourceCulture);
            }
        }
        
        internal static string P1394_part3 {
            get {
                return ResourceManager.GetString("P1394_part3", resourceCulture);
            }
        }
        
        internal static string P1394_part4 {
            get {
                return ResourceManager.GetString("P1394_part4", resourceCulture);
            }
        }
        
        internal static string P1394_part5 {
            get {
                return ResourceManager.GetString("P1394_part5", resourceCulture);
            }
        }
        
        /// <summary>
        /// P1395 has three parts, each fetched by an independent call.
        /// </summary>
        internal static string P1395_part1 {
            get {
                return ResourceManager.GetString("P1395_part1", resourceCulture);
            }
        }
        
        internal static string P1395_part2 {
            get {
                return ResourceManager.GetString("P1395_part2", resourceCulture);
            }
        }
        
        internal static string P1395_part3 {
            get {
                return ResourceManager.GetString("P1395_part3", resourceCulture);
            }
        }
        
        internal static string P1396_part1 {
            get {
                return ResourceManager.GetString("P1396_part1", resourceCulture);
            }
        }
        
        internal static string P1396_part2 {
            get {
                return ResourceManager.GetString("P1396_part2", resourceCulture);
            }
        }
        
        internal static string P1397_part1 {
            get {
                return ResourceManager.GetString("P1397_part1", resourceCulture);
            }
        }
        
        internal static string P1397_part2 {
            get {
                return ResourceManager.GetString("P1397_part2", resourceCulture);
            }
        }
        
        internal static string P1397_part3 {
            get {
                return ResourceManager.GetString("P1397_part3", resourceCulture);
            }
        }
        
        internal static string P1398_part1 {
            get {
                return ResourceManager.GetString("P1398_part1", resourceCulture);
            }
        }
        
        internal static string P1398_part2 {
            get {
                return ResourceManager.GetString("P1398_part2", resourceCulture);
            }
        }
        
        internal static string P1398_part3 {
            get {
                return ResourceManager.GetString("P1398_part3", resourceCulture);
            }
        }
        
        /// <summary>
        /// A single key with no parts, handled like P1392.
        /// </summary>
        internal static string P1399 {
            get {
                return ResourceManager.GetString("P1399", resourceCulture);
            }
        }
        
        internal static string P1400_part1 {
            get {
                return ResourceManager.GetString("P1400_part1", resourceCulture);
            }
        }
        
        internal static string P1400_part2 {
            get {
                return ResourceManager.GetString("P1400_part2", resourceCulture);
            }
        }
        
        internal static string P1400_part3 {
            get {
                return ResourceManager.GetString("P1400_part3", resourceCulture);
            }
        }
        
        internal static string P1401_part1 {
            get {
                return ResourceManager.GetString("P1401_part1", resourceCulture);
            }
        }
        
        internal static string P1401_part2 {
            get {
                return ResourceManager.GetString("P1401_part2", resourceCulture);
            }
        }
        
        internal static string P1402_part1 {
            get {
                return ResourceManager.GetString("P1402_part1", resourceCulture);
            }
        }
        
        internal static string P1402_part2 {
            get {
                // The final lookup follows the same pattern. Adding a key to the resource set has
                // no effect on it unless a matching property exists.
                return ResourceManager.GetString("P1402_part2", resourceCulture);
            }
        }
    }
}
