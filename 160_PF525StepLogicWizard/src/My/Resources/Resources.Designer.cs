// Strongly typed access to the strings of Resources.resx (the wizard reads them through My.Resources).
namespace PF525StepLogicWizard.My.Resources
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF525StepLogicWizard.Resources", typeof(Resources).Assembly));

        internal static string Direction => ResourceManager.GetString("Direction", Culture);
        internal static string Directions => ResourceManager.GetString("Directions", Culture);
        internal static string DriveRunningMessage => ResourceManager.GetString("DriveRunningMessage", Culture);
        internal static string DriveRunningTitle => ResourceManager.GetString("DriveRunningTitle", Culture);
        internal static string JumpTargets => ResourceManager.GetString("JumpTargets", Culture);
        internal static string JumpTo => ResourceManager.GetString("JumpTo", Culture);
        internal static string JumpWhen => ResourceManager.GetString("JumpWhen", Culture);
        internal static string LogicConditions => ResourceManager.GetString("LogicConditions", Culture);
        internal static string LogicTab => ResourceManager.GetString("LogicTab", Culture);
        internal static string MotionTab => ResourceManager.GetString("MotionTab", Culture);
        internal static string MoveNext => ResourceManager.GetString("MoveNext", Culture);
        internal static string Outputs => ResourceManager.GetString("Outputs", Culture);
        internal static string RampSet => ResourceManager.GetString("RampSet", Culture);
        internal static string RampSets => ResourceManager.GetString("RampSets", Culture);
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
