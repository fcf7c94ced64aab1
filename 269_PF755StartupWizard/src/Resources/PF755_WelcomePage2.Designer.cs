namespace PF755_StartupWizard.My.Resources {
    /// <summary>Strongly typed access to the PF755_WelcomePage2 strings (PF755_StartupWizard.My.Resources.PF755_WelcomePage2.resources).</summary>
    internal class PF755_WelcomePage2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755_StartupWizard.My.Resources.PF755_WelcomePage2", typeof(PF755_WelcomePage2).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DriveIsRunning {
            get { return ResourceManager.GetString("DriveIsRunning", resourceCulture); }
        }

        internal static string WelcomeText {
            get { return ResourceManager.GetString("WelcomeText", resourceCulture); }
        }
    }
}
