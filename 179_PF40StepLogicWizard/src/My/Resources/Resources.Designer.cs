// Strongly typed access to the strings of Resources.resx (the wizard reads them through My.Resources).
namespace PF40StepLogicWizard.My.Resources
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF40StepLogicWizard.Resources", typeof(Resources).Assembly));

        internal static string Accel1 => ResourceManager.GetString("Accel1", Culture);
        internal static string Accel2 => ResourceManager.GetString("Accel2", Culture);
        internal static string CommonSettingsTitle => ResourceManager.GetString("CommonSettingsTitle", Culture);
        internal static string Decel1 => ResourceManager.GetString("Decel1", Culture);
        internal static string Decel2 => ResourceManager.GetString("Decel2", Culture);
        internal static string MaxFreq => ResourceManager.GetString("MaxFreq", Culture);
        internal static string StepX => ResourceManager.GetString("StepX", Culture);
        internal static string WelcomeText => ResourceManager.GetString("WelcomeText", Culture);
        internal static string WelcomeTitle => ResourceManager.GetString("WelcomeTitle", Culture);
        internal static string WizardDescription => ResourceManager.GetString("WizardDescription", Culture);
        internal static string WizardToolTips => ResourceManager.GetString("WizardToolTips", Culture);
    }
}
