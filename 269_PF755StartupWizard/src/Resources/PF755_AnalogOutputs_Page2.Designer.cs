namespace PF755_StartupWizard.PF755_AnalogOutputsResources {
    /// <summary>Strongly typed access to the PF755_AnalogOutputs_Page2 strings (PF755_StartupWizard.PF755_AnalogOutputsResources.PF755_AnalogOutputs_Page2.resources).</summary>
    internal class PF755_AnalogOutputs_Page2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755_StartupWizard.PF755_AnalogOutputsResources.PF755_AnalogOutputs_Page2", typeof(PF755_AnalogOutputs_Page2).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AnalogOut {
            get { return ResourceManager.GetString("AnalogOut", resourceCulture); }
        }

        internal static string AnalogOutputPort {
            get { return ResourceManager.GetString("AnalogOutputPort", resourceCulture); }
        }
    }
}
