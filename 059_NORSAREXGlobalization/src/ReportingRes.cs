/*
 * Exposes localized reporting strings, each looked up by key through one lazily created
 * ResourceManager using the culture held in Culture.
 */
namespace NORSAREX.Globalization {
    /// <summary>
    ///   Strongly typed access to the reporting strings (ReportingRes.resx).
    /// </summary>
    public class ReportingRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal ReportingRes() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built on first access and then reused by every string property.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NORSAREX.Globalization.ReportingRes", typeof(ReportingRes).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// When left null, GetString falls back to the current thread's UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        
        public static string ReportingDocName {
            get {
                // GetString returns null if the key is missing from every culture searched.
                return ResourceManager.GetString("ReportingDocName", Culture);
            }
        }
        
        public static string Page {
            get {
                return ResourceManager.GetString("Page", Culture);
            }
        }
    }
}
