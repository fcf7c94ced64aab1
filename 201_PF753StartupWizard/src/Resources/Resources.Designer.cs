namespace PF753_StartupWizard.Properties {
    /// <summary>Strongly typed access to the Resources strings (PF753_StartupWizard.Properties.Resources.resources).</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF753_StartupWizard.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string WizardDescription {
            get { return ResourceManager.GetString("WizardDescription", resourceCulture); }
        }

        internal static string WizardToolTips {
            get { return ResourceManager.GetString("WizardToolTips", resourceCulture); }
        }
    }
}
