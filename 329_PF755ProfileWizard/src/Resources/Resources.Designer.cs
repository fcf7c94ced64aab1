namespace PF755ProfileWizard.My.Resources {
    /// <summary>Strongly typed access to the Resources strings (PF755ProfileWizard.My.Resources.Resources.resources).</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PF755ProfileWizard.My.Resources.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string NoReachPos {
            get { return ResourceManager.GetString("NoReachPos", resourceCulture); }
        }

        internal static string NoSpeedInTime {
            get { return ResourceManager.GetString("NoSpeedInTime", resourceCulture); }
        }

        internal static string NumTimesRepeat_0 {
            get { return ResourceManager.GetString("NumTimesRepeat_0", resourceCulture); }
        }

        internal static string StepSpeedAboveMax {
            get { return ResourceManager.GetString("StepSpeedAboveMax", resourceCulture); }
        }

        internal static string StepSpeedBelowMin {
            get { return ResourceManager.GetString("StepSpeedBelowMin", resourceCulture); }
        }

        internal static string StepSpeedBelowRevMax {
            get { return ResourceManager.GetString("StepSpeedBelowRevMax", resourceCulture); }
        }

        internal static string StepSpeedInSkipFreq {
            get { return ResourceManager.GetString("StepSpeedInSkipFreq", resourceCulture); }
        }

        internal static string Value_DigIn_Error {
            get { return ResourceManager.GetString("Value_DigIn_Error", resourceCulture); }
        }

        internal static string Value_Not_Number_Error {
            get { return ResourceManager.GetString("Value_Not_Number_Error", resourceCulture); }
        }

        internal static string Value_Time_Error {
            get { return ResourceManager.GetString("Value_Time_Error", resourceCulture); }
        }

        internal static string WrongEnd_blend {
            get { return ResourceManager.GetString("WrongEnd_blend", resourceCulture); }
        }

        internal static string WrongEnd_pos {
            get { return ResourceManager.GetString("WrongEnd_pos", resourceCulture); }
        }

        internal static string WrongEnd_vel {
            get { return ResourceManager.GetString("WrongEnd_vel", resourceCulture); }
        }

        internal static string StepType {
            get { return ResourceManager.GetString("StepType", resourceCulture); }
        }

        internal static string Transition {
            get { return ResourceManager.GetString("Transition", resourceCulture); }
        }

        internal static string TreeWizardTitle {
            get { return ResourceManager.GetString("TreeWizardTitle", resourceCulture); }
        }

        internal static string Velocity {
            get { return ResourceManager.GetString("Velocity", resourceCulture); }
        }

        internal static string WizardDescription {
            get { return ResourceManager.GetString("WizardDescription", resourceCulture); }
        }

        internal static string WizardToolTips {
            get { return ResourceManager.GetString("WizardToolTips", resourceCulture); }
        }
    }
}
