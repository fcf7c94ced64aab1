namespace PF755HPC_StartupWizard.Resources {
    /// <summary>Strongly typed access to the PF755HPC_SummaryPage strings (PF755HPC_StartupWizard.Resources.PF755HPC_SummaryPage.resources).</summary>
    internal class PF755HPC_SummaryPage {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755HPC_StartupWizard.Resources.PF755HPC_SummaryPage", typeof(PF755HPC_SummaryPage).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DescriptionText {
            get { return ResourceManager.GetString("DescriptionText", resourceCulture); }
        }

        internal static string ParameterText {
            get { return ResourceManager.GetString("ParameterText", resourceCulture); }
        }

        internal static string UnitsText {
            get { return ResourceManager.GetString("UnitsText", resourceCulture); }
        }

        internal static string ValueText {
            get { return ResourceManager.GetString("ValueText", resourceCulture); }
        }

        internal static string dashedPortText {
            get { return ResourceManager.GetString("dashedPortText", resourceCulture); }
        }

        internal static string familyText {
            get { return ResourceManager.GetString("familyText", resourceCulture); }
        }

        internal static string portText {
            get { return ResourceManager.GetString("portText", resourceCulture); }
        }

        internal static string titleText {
            get { return ResourceManager.GetString("titleText", resourceCulture); }
        }
    }
}
