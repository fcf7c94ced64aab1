namespace PF755HPC_StartupWizard.Resources {
    /// <summary>Strongly typed access to the PF755HPC_DirectionTest strings (PF755HPC_StartupWizard.Resources.PF755HPC_DirectionTest.resources).</summary>
    internal class PF755HPC_DirectionTest {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755HPC_StartupWizard.Resources.PF755HPC_DirectionTest", typeof(PF755HPC_DirectionTest).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ActiveBitTimeout {
            get { return ResourceManager.GetString("ActiveBitTimeout", resourceCulture); }
        }

        internal static string ActiveBitTimeoutHeader {
            get { return ResourceManager.GetString("ActiveBitTimeoutHeader", resourceCulture); }
        }

        internal static string ChangeDirection {
            get { return ResourceManager.GetString("ChangeDirection", resourceCulture); }
        }

        internal static string ChangeDirectionEncoder {
            get { return ResourceManager.GetString("ChangeDirectionEncoder", resourceCulture); }
        }

        internal static string FinishTestTitle {
            get { return ResourceManager.GetString("FinishTestTitle", resourceCulture); }
        }

        internal static string ForwardEncoderPositive {
            get { return ResourceManager.GetString("ForwardEncoderPositive", resourceCulture); }
        }

        internal static string ForwardNoEncoder {
            get { return ResourceManager.GetString("ForwardNoEncoder", resourceCulture); }
        }
    }
}
