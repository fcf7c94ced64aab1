// Strongly typed access to the strings of Resources.resx (the wizard reads them through My.Resources).
namespace PF700VCStartupWizard.My.Resources
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700VCStartupWizard.Resources", typeof(Resources).Assembly));

        internal static string AutoTuneTitle => ResourceManager.GetString("AutoTuneTitle", Culture);
        internal static string AutotuneText => ResourceManager.GetString("AutotuneText", Culture);
        internal static string CannotFinishWhileRunning => ResourceManager.GetString("CannotFinishWhileRunning", Culture);
        internal static string CloseWithoutApplyTooltip => ResourceManager.GetString("CloseWithoutApplyTooltip", Culture);
        internal static string DigitalInText => ResourceManager.GetString("DigitalInText", Culture);
        internal static string DigitalInTitle => ResourceManager.GetString("DigitalInTitle", Culture);
        internal static string FluxCurrentRefText => ResourceManager.GetString("FluxCurrentRefText", Culture);
        internal static string IRVoltageDropText => ResourceManager.GetString("IRVoltageDropText", Culture);
        internal static string InertiaAutoTuneTitle => ResourceManager.GetString("InertiaAutoTuneTitle", Culture);
        internal static string InertiaAutotuneText => ResourceManager.GetString("InertiaAutotuneText", Culture);
        internal static string IsRunning => ResourceManager.GetString("IsRunning", Culture);
        internal static string PF700PCStartupWizard => ResourceManager.GetString("PF700PCStartupWizard", Culture);
        internal static string PF700StartupWizard => ResourceManager.GetString("PF700StartupWizard", Culture);
        internal static string PF700VCStartupWizard => ResourceManager.GetString("PF700VCStartupWizard", Culture);
        internal static string ResetText => ResourceManager.GetString("ResetText", Culture);
        internal static string ResetTitle => ResourceManager.GetString("ResetTitle", Culture);
        internal static string WizardDescription => ResourceManager.GetString("WizardDescription", Culture);
        internal static string WizardToolTips => ResourceManager.GetString("WizardToolTips", Culture);
    }
}
