namespace PF755_StartupWizard.PF755_ReferencesResources {
    /// <summary>Strongly typed access to the PF755_References_Page2 strings (PF755_StartupWizard.PF755_ReferencesResources.PF755_References_Page2.resources).</summary>
    internal class PF755_References_Page2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755_StartupWizard.PF755_ReferencesResources.PF755_References_Page2", typeof(PF755_References_Page2).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Current {
            get { return ResourceManager.GetString("Current", resourceCulture); }
        }

        internal static string PortXAnalogInXSetup {
            get { return ResourceManager.GetString("PortXAnalogInXSetup", resourceCulture); }
        }

        internal static string Volt {
            get { return ResourceManager.GetString("Volt", resourceCulture); }
        }

        internal static string Voltage {
            get { return ResourceManager.GetString("Voltage", resourceCulture); }
        }

        internal static string mA {
            get { return ResourceManager.GetString("mA", resourceCulture); }
        }
    }
}
