/*
 * Gives typed access to the assembly's main embedded resource set, which holds both strings and
 * images. String properties call GetString. Bitmap properties call GetObject and cast the result
 * to System.Drawing.Bitmap. Both kinds share one lazily created ResourceManager and one Culture,
 * so setting Culture switches both text and images for later reads. The page-specific resource
 * classes keep their own managers and cultures, so a culture set here does not reach them.
 */
namespace PF755_PCAMWizard.My.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Manager for the main resource set. It is null until first requested and then shared by
        /// string and bitmap properties alike.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture used by every string and bitmap lookup here. When it is null, the thread's UI
        /// culture is used.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor does nothing, because all members are static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created only on the first access, so merely loading this class
                // does not open the resource set.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name points at a resource set under a namespace that differs from
                    // this class's own. Only this exact string decides which embedded resource is
                    // read.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PF755_PCAMWizard.Properties.Resources", typeof(Resources).Assembly);
                    // The field is set only after the manager is fully built.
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
                // Later lookups of both strings and images use this culture. Values read earlier
                // are not changed.
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap Bitmap1 {
            get {
                // GetObject returns null for a missing key, and casting null to Bitmap gives null.
                // So an absent image reaches the caller as null rather than as an exception.
                object obj = ResourceManager.GetObject("Bitmap1", resourceCulture);
                // If the entry exists but is not a Bitmap, this cast throws InvalidCastException.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Bitmap2 {
            get {
                object obj = ResourceManager.GetObject("Bitmap2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Bitmap3 {
            get {
                object obj = ResourceManager.GetObject("Bitmap3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Bitmap4 {
            get {
                object obj = ResourceManager.GetObject("Bitmap4", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CountPerUnitRange {
            get {
                // A string key in the same set as the images. A missing key gives null.
                return ResourceManager.GetString("CountPerUnitRange", resourceCulture);
            }
        }
        
        internal static string Inches {
            get {
                return ResourceManager.GetString("Inches", resourceCulture);
            }
        }
        
        internal static string InchesPerUnit {
            get {
                return ResourceManager.GetString("InchesPerUnit", resourceCulture);
            }
        }
        
        internal static string InchPerRev {
            get {
                return ResourceManager.GetString("InchPerRev", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap InfoSmall {
            get {
                object obj = ResourceManager.GetObject("InfoSmall", resourceCulture);
                // Passing resourceCulture means a culture-specific resource set can supply a
                // different image under the same key.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MeterPerRev {
            get {
                return ResourceManager.GetString("MeterPerRev", resourceCulture);
            }
        }
        
        internal static string Meters {
            get {
                return ResourceManager.GetString("Meters", resourceCulture);
            }
        }
        
        internal static string MetersPerUnit {
            get {
                return ResourceManager.GetString("MetersPerUnit", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap pcam_motion_planner_modified2 {
            get {
                object obj = ResourceManager.GetObject("pcam_motion_planner_modified2", resourceCulture);
                // This key is read exactly as written, including its lowercase start and numeric
                // suffix. Renaming the entry without changing this string makes the property
                // return null.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PulsePerInch {
            get {
                return ResourceManager.GetString("PulsePerInch", resourceCulture);
            }
        }
        
        internal static string PulsePerMeter {
            get {
                return ResourceManager.GetString("PulsePerMeter", resourceCulture);
            }
        }
        
        internal static string TreeWizardTitle {
            get {
                return ResourceManager.GetString("TreeWizardTitle", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap UnitCalcImage {
            get {
                object obj = ResourceManager.GetObject("UnitCalcImage", resourceCulture);
                // Each UnitCalcImage property reads its own key. Replacing one image in the
                // resource set leaves the others untouched.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap UnitCalcImage_ConveyorDia {
            get {
                object obj = ResourceManager.GetObject("UnitCalcImage_ConveyorDia", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap UnitCalcImage_CountPerUnit {
            get {
                object obj = ResourceManager.GetObject("UnitCalcImage_CountPerUnit", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap UnitCalcImage_DrivenDia {
            get {
                object obj = ResourceManager.GetObject("UnitCalcImage_DrivenDia", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap UnitCalcImage_GearRatio {
            get {
                object obj = ResourceManager.GetObject("UnitCalcImage_GearRatio", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap UnitCalcImage_InPerRev {
            get {
                object obj = ResourceManager.GetObject("UnitCalcImage_InPerRev", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap UnitCalcImage_inPerUnit {
            get {
                object obj = ResourceManager.GetObject("UnitCalcImage_inPerUnit", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap UnitCalcImage_MotorDia {
            get {
                object obj = ResourceManager.GetObject("UnitCalcImage_MotorDia", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap UnitCalcImage_PulsePerIn {
            get {
                object obj = ResourceManager.GetObject("UnitCalcImage_PulsePerIn", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key keeps its lowercase segment. Lookups go through ResourceManager's default
        /// case-sensitive key matching unless IgnoreCase is set elsewhere.
        /// </summary>
        internal static global::System.Drawing.Bitmap UnitCalcImage_pulsePerRev {
            get {
                object obj = ResourceManager.GetObject("UnitCalcImage_pulsePerRev", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string WizardDescription {
            get {
                // Returns null if this key is absent from the culture and all its fallbacks.
                return ResourceManager.GetString("WizardDescription", resourceCulture);
            }
        }
        
        internal static string WizardToolTips {
            get {
                // The last string property. It uses the same shared manager and culture as the
                // other lookups in this class.
                return ResourceManager.GetString("WizardToolTips", resourceCulture);
            }
        }
    }
}
