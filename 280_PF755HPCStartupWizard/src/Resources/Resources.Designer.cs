namespace PF755HPC_StartupWizard.Properties {
    /// <summary>Strongly typed access to the Resources strings (PF755HPC_StartupWizard.Properties.Resources.resources).</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755HPC_StartupWizard.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string CommLostText {
            get { return ResourceManager.GetString("CommLostText", resourceCulture); }
        }

        internal static string CommRegainText {
            get { return ResourceManager.GetString("CommRegainText", resourceCulture); }
        }

        internal static string ControlModeRTF {
            get { return ResourceManager.GetString("ControlModeRTF", resourceCulture); }
        }

        internal static string DigitalInputsRTF {
            get { return ResourceManager.GetString("DigitalInputsRTF", resourceCulture); }
        }

        internal static string DirectionTestRTF {
            get { return ResourceManager.GetString("DirectionTestRTF", resourceCulture); }
        }

        internal static string Hz {
            get { return ResourceManager.GetString("Hz", resourceCulture); }
        }

        internal static string IntroRTF {
            get { return ResourceManager.GetString("IntroRTF", resourceCulture); }
        }

        internal static string MotorDataRTF {
            get { return ResourceManager.GetString("MotorDataRTF", resourceCulture); }
        }

        internal static string MotorTestsRTF {
            get { return ResourceManager.GetString("MotorTestsRTF", resourceCulture); }
        }

        internal static string Port10NotFound {
            get { return ResourceManager.GetString("Port10NotFound", resourceCulture); }
        }

        internal static string Port10NotFoundHeader {
            get { return ResourceManager.GetString("Port10NotFoundHeader", resourceCulture); }
        }

        internal static string PositionFeedbackRTF {
            get { return ResourceManager.GetString("PositionFeedbackRTF", resourceCulture); }
        }

        internal static string PreferencesRTF {
            get { return ResourceManager.GetString("PreferencesRTF", resourceCulture); }
        }

        internal static string RPM {
            get { return ResourceManager.GetString("RPM", resourceCulture); }
        }

        internal static string RampRatesRTF {
            get { return ResourceManager.GetString("RampRatesRTF", resourceCulture); }
        }

        internal static string SpeedFeedbackRTF {
            get { return ResourceManager.GetString("SpeedFeedbackRTF", resourceCulture); }
        }

        internal static string SpeedReferenceRTF {
            get { return ResourceManager.GetString("SpeedReferenceRTF", resourceCulture); }
        }

        internal static string StartStopRTF {
            get { return ResourceManager.GetString("StartStopRTF", resourceCulture); }
        }

        internal static string StopModeRTF {
            get { return ResourceManager.GetString("StopModeRTF", resourceCulture); }
        }

        internal static System.Drawing.Bitmap SuccessCheck {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("SuccessCheck", resourceCulture); }
        }

        internal static string SummaryRTF {
            get { return ResourceManager.GetString("SummaryRTF", resourceCulture); }
        }

        internal static string TorqueFeedbackRTF {
            get { return ResourceManager.GetString("TorqueFeedbackRTF", resourceCulture); }
        }

        internal static string TuneMotorRTF {
            get { return ResourceManager.GetString("TuneMotorRTF", resourceCulture); }
        }

        internal static System.Drawing.Bitmap collapse2 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("collapse2", resourceCulture); }
        }
    }
}
