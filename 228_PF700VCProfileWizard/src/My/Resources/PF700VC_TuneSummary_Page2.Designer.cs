namespace PF700VCProfileWizard.My.Resources {
    /// <summary>Strongly typed access to the PF700VC_TuneSummary_Page2 strings (PF700VCProfileWizard.My.Resources.PF700VC_TuneSummary_Page2.resources).</summary>
    internal class PF700VC_TuneSummary_Page2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF700VCProfileWizard.My.Resources.PF700VC_TuneSummary_Page2", typeof(PF700VC_TuneSummary_Page2).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string StepNotUsed {
            get { return ResourceManager.GetString("StepNotUsed", resourceCulture); }
        }
    }
}
