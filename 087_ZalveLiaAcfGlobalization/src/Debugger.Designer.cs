namespace ZalveLia.Acf.Globalization {
    
    /// <summary>
    ///   The names of the debugger's solution configurations (Online, Simulation), which the ACF
    ///   solution listener adds to a project and the online session managers switch between.
    /// </summary>
    public class Debugger {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Debugger() {
        }
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalveLia.Acf.Globalization.Debugger", typeof(Debugger).Assembly);
                }
                return resourceMan;
            }
        }
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        public static string Online {
            get { return ResourceManager.GetString("Online", resourceCulture); }
        }
        public static string Simulation {
            get { return ResourceManager.GetString("Simulation", resourceCulture); }
        }
    }
}
