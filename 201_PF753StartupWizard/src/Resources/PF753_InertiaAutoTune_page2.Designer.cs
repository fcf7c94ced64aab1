namespace PF753_StartupWizard.PF753_InertiaAutoTuneResources {
    /// <summary>Strongly typed access to the PF753_InertiaAutoTune_page2 strings (PF753_StartupWizard.PF753_InertiaAutoTuneResources.PF753_InertiaAutoTune_page2.resources).</summary>
    internal class PF753_InertiaAutoTune_page2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF753_StartupWizard.PF753_InertiaAutoTuneResources.PF753_InertiaAutoTune_page2", typeof(PF753_InertiaAutoTune_page2).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string InertiaAutoTune_ButtonText {
            get { return ResourceManager.GetString("InertiaAutoTune_ButtonText", resourceCulture); }
        }

        internal static string InertiaFault {
            get { return ResourceManager.GetString("InertiaFault", resourceCulture); }
        }

        internal static string InertiaNotRun {
            get { return ResourceManager.GetString("InertiaNotRun", resourceCulture); }
        }

        internal static string InertiaSuccess {
            get { return ResourceManager.GetString("InertiaSuccess", resourceCulture); }
        }

        internal static string InertiaTest {
            get { return ResourceManager.GetString("InertiaTest", resourceCulture); }
        }

        internal static string InertiaTimeout {
            get { return ResourceManager.GetString("InertiaTimeout", resourceCulture); }
        }
    }
}
