namespace PF753_StartupWizard.PF753_AutoTuneResources {
    /// <summary>Strongly typed access to the PF753_AutoTune_Page2 strings (PF753_StartupWizard.PF753_AutoTuneResources.PF753_AutoTune_Page2.resources).</summary>
    internal class PF753_AutoTune_Page2 {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF753_StartupWizard.PF753_AutoTuneResources.PF753_AutoTune_Page2", typeof(PF753_AutoTune_Page2).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ChangesMade {
            get { return ResourceManager.GetString("ChangesMade", resourceCulture); }
        }

        internal static string ControlError {
            get { return ResourceManager.GetString("ControlError", resourceCulture); }
        }

        internal static string ControlErrorMessage {
            get { return ResourceManager.GetString("ControlErrorMessage", resourceCulture); }
        }

        internal static string DriveOffline {
            get { return ResourceManager.GetString("DriveOffline", resourceCulture); }
        }

        internal static string MaxForwardSpeed {
            get { return ResourceManager.GetString("MaxForwardSpeed", resourceCulture); }
        }

        internal static string MotorControlMode_ {
            get { return ResourceManager.GetString("MotorControlMode_", resourceCulture); }
        }

        internal static string MotorSpeed70percent {
            get { return ResourceManager.GetString("MotorSpeed70percent", resourceCulture); }
        }

        internal static string NoChanges {
            get { return ResourceManager.GetString("NoChanges", resourceCulture); }
        }

        internal static string PleaseWait {
            get { return ResourceManager.GetString("PleaseWait", resourceCulture); }
        }

        internal static string ReadOnlyMode {
            get { return ResourceManager.GetString("ReadOnlyMode", resourceCulture); }
        }

        internal static string RotateFailed {
            get { return ResourceManager.GetString("RotateFailed", resourceCulture); }
        }

        internal static string RotateFaulted {
            get { return ResourceManager.GetString("RotateFaulted", resourceCulture); }
        }

        internal static string RotateNotRun {
            get { return ResourceManager.GetString("RotateNotRun", resourceCulture); }
        }

        internal static string RotateSuccess {
            get { return ResourceManager.GetString("RotateSuccess", resourceCulture); }
        }

        internal static string RotateTimeout {
            get { return ResourceManager.GetString("RotateTimeout", resourceCulture); }
        }

        internal static string RotateTune {
            get { return ResourceManager.GetString("RotateTune", resourceCulture); }
        }

        internal static string StartInhibits {
            get { return ResourceManager.GetString("StartInhibits", resourceCulture); }
        }

        internal static string StaticFailed {
            get { return ResourceManager.GetString("StaticFailed", resourceCulture); }
        }

        internal static string StaticFaulted {
            get { return ResourceManager.GetString("StaticFaulted", resourceCulture); }
        }

        internal static string StaticNotRun {
            get { return ResourceManager.GetString("StaticNotRun", resourceCulture); }
        }

        internal static string StaticSuccess {
            get { return ResourceManager.GetString("StaticSuccess", resourceCulture); }
        }

        internal static string StaticTimeout {
            get { return ResourceManager.GetString("StaticTimeout", resourceCulture); }
        }

        internal static string StaticTune {
            get { return ResourceManager.GetString("StaticTune", resourceCulture); }
        }

        internal static string TestCompleteFault {
            get { return ResourceManager.GetString("TestCompleteFault", resourceCulture); }
        }

        internal static string TestCompleteNo {
            get { return ResourceManager.GetString("TestCompleteNo", resourceCulture); }
        }

        internal static string TestCompleteTimeout {
            get { return ResourceManager.GetString("TestCompleteTimeout", resourceCulture); }
        }

        internal static string TestCompleteYes {
            get { return ResourceManager.GetString("TestCompleteYes", resourceCulture); }
        }

        internal static string UnableToStop {
            get { return ResourceManager.GetString("UnableToStop", resourceCulture); }
        }
    }
}
