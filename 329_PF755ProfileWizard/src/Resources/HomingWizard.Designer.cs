namespace PF755ProfileWizard.My.Resources {
    /// <summary>Strongly typed access to the HomingWizard strings (PF755ProfileWizard.My.Resources.HomingWizard.resources).</summary>
    internal class HomingWizard {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755ProfileWizard.My.Resources.HomingWizard", typeof(HomingWizard).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string TreeWizardTitle {
            get { return ResourceManager.GetString("TreeWizardTitle", resourceCulture); }
        }
    }
}
