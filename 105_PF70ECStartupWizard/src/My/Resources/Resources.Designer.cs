// Strongly typed access to the strings of Resources.resx (the wizard reads them through My.Resources).
namespace PF70ECStartupWizard.My.Resources
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF70ECStartupWizard.Resources", typeof(Resources).Assembly));

        internal static string CannotFinishWhileRunning => ResourceManager.GetString("CannotFinishWhileRunning", Culture);
        internal static string CloseWithoutApplyTooltip => ResourceManager.GetString("CloseWithoutApplyTooltip", Culture);
        internal static string IsRunning => ResourceManager.GetString("IsRunning", Culture);
        internal static string PF70ECStartupWizard => ResourceManager.GetString("PF70ECStartupWizard", Culture);
        internal static string PF70StartupWizard => ResourceManager.GetString("PF70StartupWizard", Culture);
        internal static string ResetText => ResourceManager.GetString("ResetText", Culture);
        internal static string ResetTitle => ResourceManager.GetString("ResetTitle", Culture);
        internal static string WelcomeText => ResourceManager.GetString("WelcomeText", Culture);
        internal static string WelcomeTitle => ResourceManager.GetString("WelcomeTitle", Culture);
        internal static string WizardDescription => ResourceManager.GetString("WizardDescription", Culture);
        internal static string WizardToolTips => ResourceManager.GetString("WizardToolTips", Culture);
    }
}
