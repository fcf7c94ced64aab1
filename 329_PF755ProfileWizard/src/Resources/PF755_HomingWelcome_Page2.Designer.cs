namespace PF755ProfileWizard.My.Resources {
    /// <summary>Strongly typed access to the PF755_HomingWelcome_Page2 strings (PF755ProfileWizard.My.Resources.PF755_HomingWelcome_Page2.resources).</summary>
    internal class PF755_HomingWelcome_Page2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755ProfileWizard.My.Resources.PF755_HomingWelcome_Page2", typeof(PF755_HomingWelcome_Page2).Assembly);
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
    
        internal static string WelcomeText {
            get { return ResourceManager.GetString("WelcomeText", resourceCulture); }
        }

        internal static string WelcomeTitle {
            get { return ResourceManager.GetString("WelcomeTitle", resourceCulture); }
        }
    }
}
