namespace PF755HPC_StartupWizard.Resources {
    /// <summary>Strongly typed access to the PF755HPC_MotorDataPage strings (PF755HPC_StartupWizard.Resources.PF755HPC_MotorDataPage.resources).</summary>
    internal class PF755HPC_MotorDataPage {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755HPC_StartupWizard.Resources.PF755HPC_MotorDataPage", typeof(PF755HPC_MotorDataPage).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string HPText {
            get { return ResourceManager.GetString("HPText", resourceCulture); }
        }

        internal static string KwText {
            get { return ResourceManager.GetString("KwText", resourceCulture); }
        }

        internal static string PolesCalcText {
            get { return ResourceManager.GetString("PolesCalcText", resourceCulture); }
        }

        internal static string PolesCalcTitle {
            get { return ResourceManager.GetString("PolesCalcTitle", resourceCulture); }
        }

        internal static string PolesErrorText {
            get { return ResourceManager.GetString("PolesErrorText", resourceCulture); }
        }
    }
}
