/*
 * Serves localized strings as static properties for the page whose resource set is named by the
 * base name below. Every getter passes one key and the class-wide culture to a ResourceManager
 * that is created on first access and cached. The keys repeat those of the X-axis and
 * information-summary classes one for one, so shared property names still give page-specific text.
 * Parts are numbered per key: five for P1394, three for P1395, P1397, P1398 and P1400, two for
 * P1396, P1401 and P1402, and none for P1392 and P1399.
 */
namespace PF755_PCAMWizard.My.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PF755_YAxisScaling_Page2 {
        
        /// <summary>
        /// Cached manager, built once on first access and reused by every property here.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Override culture. It starts null, which means the thread's current UI culture is used.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// No instance state exists, and the constructor is empty.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PF755_YAxisScaling_Page2() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Checks the cached reference so that only the first access pays for creating the
                // manager.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The lookup depends on this base name matching the embedded resource exactly.
                    // A mismatch makes the first lookup throw MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PF755_PCAMWizard.PF755_Y_AxisScaling_Page.PF755_YAxisScaling_Page2", typeof(PF755_YAxisScaling_Page2).Assembly);
                    // The field receives the manager only once construction has completed.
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
                // The new culture affects only reads that happen after it is set.
                resourceCulture = value;
            }
        }
        
        internal static string P1392 {
            get {
                // GetString yields null for a key that no culture in the fallback chain contains.
                return ResourceManager.GetString("P1392", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each P1394 part, from one through five, is a separate key with its own lookup.
        /// </summary>
        internal static string P1394_part1 {
            get {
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
        
        /// <summary>
        /// The three P1397 parts are read independently. A missing translation for one part falls
        /// back or returns null without affecting the others.
        /// </summary>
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
        /// This is a single string with no numbered parts.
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
                // Like every other property here, this depends on resourceCulture at the moment it
                // is read.
                return ResourceManager.GetString("P1402_part2", resourceCulture);
            }
        }
    }
}
