namespace PF755HPC_StartupWizard.Resources {
    /// <summary>Strongly typed access to the PF755HPC_ControlModePage strings (PF755HPC_StartupWizard.Resources.PF755HPC_ControlModePage.resources).</summary>
    internal class PF755HPC_ControlModePage {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755HPC_StartupWizard.Resources.PF755HPC_ControlModePage", typeof(PF755HPC_ControlModePage).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string InductEconText {
            get { return ResourceManager.GetString("InductEconText", resourceCulture); }
        }

        internal static string InductFVText {
            get { return ResourceManager.GetString("InductFVText", resourceCulture); }
        }

        internal static string InductSVText {
            get { return ResourceManager.GetString("InductSVText", resourceCulture); }
        }

        internal static string InductVHzText {
            get { return ResourceManager.GetString("InductVHzText", resourceCulture); }
        }

        internal static string UnsupportedText {
            get { return ResourceManager.GetString("UnsupportedText", resourceCulture); }
        }
    }
}
