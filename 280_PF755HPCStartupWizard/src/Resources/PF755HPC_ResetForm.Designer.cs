namespace RADrvWizardControls.My.Resources {
    /// <summary>Strongly typed access to the PF755HPC_ResetForm strings (PF755HPC_StartupWizard.Resources.PF755HPC_ResetForm.resources).</summary>
    internal class PF755HPC_ResetForm {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("RADrvWizardControls.My.Resources.PF755HPC_ResetForm", typeof(PF755HPC_ResetForm).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string CancelButtonText {
            get { return ResourceManager.GetString("CancelButtonText", resourceCulture); }
        }

        internal static string LessText {
            get { return ResourceManager.GetString("LessText", resourceCulture); }
        }

        internal static string MoreText {
            get { return ResourceManager.GetString("MoreText", resourceCulture); }
        }

        internal static string OKButtonText {
            get { return ResourceManager.GetString("OKButtonText", resourceCulture); }
        }

        internal static string ResetFailText {
            get { return ResourceManager.GetString("ResetFailText", resourceCulture); }
        }

        internal static string ResetSuccessText {
            get { return ResourceManager.GetString("ResetSuccessText", resourceCulture); }
        }

        internal static string ResettingProgressText {
            get { return ResourceManager.GetString("ResettingProgressText", resourceCulture); }
        }

        internal static string RetryButtonText {
            get { return ResourceManager.GetString("RetryButtonText", resourceCulture); }
        }
    }
}
