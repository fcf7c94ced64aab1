/*
 * Serves localized strings as static properties, each reading one key from this class's embedded
 * resource set through a ResourceManager created on first use. The key names match the two
 * axis-scaling resource classes exactly, but the base name differs, so the same property name
 * returns this page's own text. Several keys are split into numbered parts: P1394 has five, P1395,
 * P1397, P1398 and P1400 have three each, and P1396, P1401 and P1402 have two each. P1392 and
 * P1399 are single strings. Culture applies to every lookup here and is independent of the other
 * resource classes.
 */
namespace PF755_PCAMWizard.My.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PF755_InfoSummary_Page2 {
        
        /// <summary>
        /// Created on first use and then shared by all properties of this class.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default, so each lookup uses the thread's UI culture. Setting it affects lookups
        /// in this class only.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is empty because every member is static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PF755_InfoSummary_Page2() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The first access creates the manager, and later accesses return the same one.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // If this base name stops matching the embedded resource name, lookups throw
                    // MissingManifestResourceException instead of returning text.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PF755_PCAMWizard.PF755_InfoSummaryPage.PF755_InfoSummary_Page2", typeof(PF755_InfoSummary_Page2).Assembly);
                    // The field is assigned only after construction finishes, so it never refers
                    // to a partly built manager.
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
                // Only later reads use the new value.
                resourceCulture = value;
            }
        }
        
        internal static string P1392 {
            get {
                // Returns null when the key is absent in the requested culture and its fallbacks.
                return ResourceManager.GetString("P1392", resourceCulture);
            }
        }
        
        internal static string P1394_part1 {
            get {
                // Each part is its own key, so a translation can lack one part while the others
                // exist, and only that part then comes back null.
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
        /// Like P1392, this key has no part suffix and is read as one string.
        /// </summary>
        internal static string P1399 {
            get {
                return ResourceManager.GetString("P1399", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three P1400 parts are independent lookups, and each one passes the same
        /// resourceCulture.
        /// </summary>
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
                // This is the last key in this class. It resolves against this page's resource
                // set, not the axis-scaling ones that share the name.
                return ResourceManager.GetString("P1402_part2", resourceCulture);
            }
        }
    }
}
