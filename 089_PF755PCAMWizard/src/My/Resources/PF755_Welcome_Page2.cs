namespace PF755_PCAMWizard.My.Resources {
    /// <summary>Strongly typed access to the PF755_Welcome_Page2 strings (PF755_PCAMWizard.My.Resources.PF755_Welcome_Page2.resources).</summary>
    internal class PF755_Welcome_Page2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755_PCAMWizard.My.Resources.PF755_Welcome_Page2", typeof(PF755_Welcome_Page2).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string P_None {
            get { return ResourceManager.GetString("P_None", resourceCulture); }
        }

        internal static string Parameter {
            get { return ResourceManager.GetString("Parameter", resourceCulture); }
        }

        internal static string RequiredSettings_Warning {
            get { return ResourceManager.GetString("RequiredSettings_Warning", resourceCulture); }
        }

        internal static string ToolTipMessage {
            get { return ResourceManager.GetString("ToolTipMessage", resourceCulture); }
        }
    }
}
