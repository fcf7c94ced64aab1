namespace PF753_StartupWizard.My.Resources {
    /// <summary>Strongly typed access to the PF753_ResetParameters_Page2 strings (PF753_StartupWizard.My.Resources.PF753_ResetParameters_Page2.resources).</summary>
    internal class PF753_ResetParameters_Page2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF753_StartupWizard.My.Resources.PF753_ResetParameters_Page2", typeof(PF753_ResetParameters_Page2).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string CannotReset {
            get { return ResourceManager.GetString("CannotReset", resourceCulture); }
        }

        internal static string OfflineLabel {
            get { return ResourceManager.GetString("OfflineLabel", resourceCulture); }
        }

        internal static string ParametersResetHostAll {
            get { return ResourceManager.GetString("ParametersResetHostAll", resourceCulture); }
        }

        internal static string ParametersResetHostAndPortsPartial {
            get { return ResourceManager.GetString("ParametersResetHostAndPortsPartial", resourceCulture); }
        }

        internal static string ParametersResetHostPartial {
            get { return ResourceManager.GetString("ParametersResetHostPartial", resourceCulture); }
        }

        internal static string ReadOnlyLabel {
            get { return ResourceManager.GetString("ReadOnlyLabel", resourceCulture); }
        }

        internal static string ResetDescription {
            get { return ResourceManager.GetString("ResetDescription", resourceCulture); }
        }

        internal static string ResetExplanation {
            get { return ResourceManager.GetString("ResetExplanation", resourceCulture); }
        }

        internal static string ResetParametersQuestionAllPortsMostParams {
            get { return ResourceManager.GetString("ResetParametersQuestionAllPortsMostParams", resourceCulture); }
        }

        internal static string ResetParametersQuestionHostAllParams {
            get { return ResourceManager.GetString("ResetParametersQuestionHostAllParams", resourceCulture); }
        }

        internal static string ResetParametersQuestionHostMostParams {
            get { return ResourceManager.GetString("ResetParametersQuestionHostMostParams", resourceCulture); }
        }

        internal static string ResetParametersTitle {
            get { return ResourceManager.GetString("ResetParametersTitle", resourceCulture); }
        }

        internal static string StatusResetYes {
            get { return ResourceManager.GetString("StatusResetYes", resourceCulture); }
        }
    }
}
