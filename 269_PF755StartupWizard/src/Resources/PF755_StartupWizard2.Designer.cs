namespace PF755_StartupWizard.PF755_StartupWizardResources {
    /// <summary>Strongly typed access to the PF755_StartupWizard2 strings (PF755_StartupWizard.PF755_StartupWizardResources.PF755_StartupWizard2.resources).</summary>
    internal class PF755_StartupWizard2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755_StartupWizard.PF755_StartupWizardResources.PF755_StartupWizard2", typeof(PF755_StartupWizard2).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Hz {
            get { return ResourceManager.GetString("Hz", resourceCulture); }
        }

        internal static string NewMaxChange {
            get { return ResourceManager.GetString("NewMaxChange", resourceCulture); }
        }

        internal static string NewMinChange {
            get { return ResourceManager.GetString("NewMinChange", resourceCulture); }
        }

        internal static string RPM {
            get { return ResourceManager.GetString("RPM", resourceCulture); }
        }

        internal static string Volt {
            get { return ResourceManager.GetString("Volt", resourceCulture); }
        }

        internal static string mA {
            get { return ResourceManager.GetString("mA", resourceCulture); }
        }
    }
}
