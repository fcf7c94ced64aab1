// Strongly typed access to the strings of Resources.resx (the wizard reads them through My.Resources).
namespace PF40PStepLogicWizard.My.Resources
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF40PStepLogicWizard.Resources", typeof(Resources).Assembly));

        internal static string Accel1 => ResourceManager.GetString("Accel1", Culture);
        internal static string Accel2 => ResourceManager.GetString("Accel2", Culture);
        internal static string CommonSettingsText => ResourceManager.GetString("CommonSettingsText", Culture);
        internal static string CommonSettingsTitle => ResourceManager.GetString("CommonSettingsTitle", Culture);
        internal static string CountsPerUnit => ResourceManager.GetString("CountsPerUnit", Culture);
        internal static string Decel1 => ResourceManager.GetString("Decel1", Culture);
        internal static string Decel2 => ResourceManager.GetString("Decel2", Culture);
        internal static string Direction => ResourceManager.GetString("Direction", Culture);
        internal static string Directions => ResourceManager.GetString("Directions", Culture);
        internal static string DriveRunningMessage => ResourceManager.GetString("DriveRunningMessage", Culture);
        internal static string DriveRunningTitle => ResourceManager.GetString("DriveRunningTitle", Culture);
        internal static string EncoderPosTolerance => ResourceManager.GetString("EncoderPosTolerance", Culture);
        internal static string FindHomeFreq => ResourceManager.GetString("FindHomeFreq", Culture);
        internal static string JumpTargets => ResourceManager.GetString("JumpTargets", Culture);
        internal static string JumpTo => ResourceManager.GetString("JumpTo", Culture);
        internal static string JumpWhen => ResourceManager.GetString("JumpWhen", Culture);
        internal static string LogicConditions => ResourceManager.GetString("LogicConditions", Culture);
        internal static string LogicTab => ResourceManager.GetString("LogicTab", Culture);
        internal static string MaxFreq => ResourceManager.GetString("MaxFreq", Culture);
        internal static string MotionTab => ResourceManager.GetString("MotionTab", Culture);
        internal static string MoveNext => ResourceManager.GetString("MoveNext", Culture);
        internal static string Outputs => ResourceManager.GetString("Outputs", Culture);
        internal static string PosRegFilter => ResourceManager.GetString("PosRegFilter", Culture);
        internal static string PosRegGain => ResourceManager.GetString("PosRegGain", Culture);
        internal static string PositioningMode => ResourceManager.GetString("PositioningMode", Culture);
        internal static string PositioningText => ResourceManager.GetString("PositioningText", Culture);
        internal static string PositioningTitle => ResourceManager.GetString("PositioningTitle", Culture);
        internal static string RampSet => ResourceManager.GetString("RampSet", Culture);
        internal static string RampSets => ResourceManager.GetString("RampSets", Culture);
        internal static string SpeedReference => ResourceManager.GetString("SpeedReference", Culture);
        internal static string StepLogicWord => ResourceManager.GetString("StepLogicWord", Culture);
        internal static string StepOutput => ResourceManager.GetString("StepOutput", Culture);
        internal static string StepPosition => ResourceManager.GetString("StepPosition", Culture);
        internal static string StepPositionFraction => ResourceManager.GetString("StepPositionFraction", Culture);
        internal static string StepSpeed => ResourceManager.GetString("StepSpeed", Culture);
        internal static string StepTime => ResourceManager.GetString("StepTime", Culture);
        internal static string StepX => ResourceManager.GetString("StepX", Culture);
        internal static string WelcomeText => ResourceManager.GetString("WelcomeText", Culture);
        internal static string WelcomeTitle => ResourceManager.GetString("WelcomeTitle", Culture);
        internal static string WizardDescription => ResourceManager.GetString("WizardDescription", Culture);
        internal static string WizardToolTips => ResourceManager.GetString("WizardToolTips", Culture);
    }
}
