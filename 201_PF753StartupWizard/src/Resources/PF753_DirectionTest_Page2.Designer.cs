namespace PF753_StartupWizard.PF753_DirectionTestResources {
    /// <summary>Strongly typed access to the PF753_DirectionTest_Page2 strings (PF753_StartupWizard.PF753_DirectionTestResources.PF753_DirectionTest_Page2.resources).</summary>
    internal class PF753_DirectionTest_Page2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF753_StartupWizard.PF753_DirectionTestResources.PF753_DirectionTest_Page2", typeof(PF753_DirectionTest_Page2).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AskReverseEncoder {
            get { return ResourceManager.GetString("AskReverseEncoder", resourceCulture); }
        }

        internal static string AskReverseEncoderStop {
            get { return ResourceManager.GetString("AskReverseEncoderStop", resourceCulture); }
        }

        internal static string AskReverseMotor {
            get { return ResourceManager.GetString("AskReverseMotor", resourceCulture); }
        }

        internal static string AskReverseMotorStop {
            get { return ResourceManager.GetString("AskReverseMotorStop", resourceCulture); }
        }

        internal static string DirectionTestCompleted {
            get { return ResourceManager.GetString("DirectionTestCompleted", resourceCulture); }
        }

        internal static string DirectionTestEncoder {
            get { return ResourceManager.GetString("DirectionTestEncoder", resourceCulture); }
        }

        internal static string DirectionTestNotCompleted {
            get { return ResourceManager.GetString("DirectionTestNotCompleted", resourceCulture); }
        }

        internal static string DirectionTestWire {
            get { return ResourceManager.GetString("DirectionTestWire", resourceCulture); }
        }

        internal static string FailedSwap {
            get { return ResourceManager.GetString("FailedSwap", resourceCulture); }
        }

        internal static string FailedSwapEncoder {
            get { return ResourceManager.GetString("FailedSwapEncoder", resourceCulture); }
        }

        internal static string FailedSwapMessage {
            get { return ResourceManager.GetString("FailedSwapMessage", resourceCulture); }
        }

        internal static string FailedSwapMessageEncoder {
            get { return ResourceManager.GetString("FailedSwapMessageEncoder", resourceCulture); }
        }

        internal static string FailedSwapTitle {
            get { return ResourceManager.GetString("FailedSwapTitle", resourceCulture); }
        }

        internal static string ReadOnlyMode {
            get { return ResourceManager.GetString("ReadOnlyMode", resourceCulture); }
        }

        internal static string SucessSwap {
            get { return ResourceManager.GetString("SucessSwap", resourceCulture); }
        }

        internal static string SucessSwapEncoder {
            get { return ResourceManager.GetString("SucessSwapEncoder", resourceCulture); }
        }

        internal static string SucessSwapMessage {
            get { return ResourceManager.GetString("SucessSwapMessage", resourceCulture); }
        }

        internal static string SucessSwapMessageEncoder {
            get { return ResourceManager.GetString("SucessSwapMessageEncoder", resourceCulture); }
        }

        internal static string SucessSwapTitle {
            get { return ResourceManager.GetString("SucessSwapTitle", resourceCulture); }
        }

        internal static string TestFailed {
            get { return ResourceManager.GetString("TestFailed", resourceCulture); }
        }

        internal static string TestPassed {
            get { return ResourceManager.GetString("TestPassed", resourceCulture); }
        }

        internal static string UnableToCompareNoEncFdbk {
            get { return ResourceManager.GetString("UnableToCompareNoEncFdbk", resourceCulture); }
        }

        internal static string UnableToCompareRefTooSmall {
            get { return ResourceManager.GetString("UnableToCompareRefTooSmall", resourceCulture); }
        }

        internal static string UnableToVerifyParamSet {
            get { return ResourceManager.GetString("UnableToVerifyParamSet", resourceCulture); }
        }
    }
}
