namespace PF755HPC_StartupWizard.Resources {
    /// <summary>Strongly typed access to the PF755HPC_IntroPage strings (PF755HPC_StartupWizard.Resources.PF755HPC_IntroPage.resources).</summary>
    internal class PF755HPC_IntroPage {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755HPC_StartupWizard.Resources.PF755HPC_IntroPage", typeof(PF755HPC_IntroPage).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string RatingText {
            get { return ResourceManager.GetString("RatingText", resourceCulture); }
        }

        internal static string SeriesText {
            get { return ResourceManager.GetString("SeriesText", resourceCulture); }
        }
    }
}
