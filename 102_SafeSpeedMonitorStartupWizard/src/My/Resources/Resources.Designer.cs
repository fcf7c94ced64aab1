// Strongly typed access to the strings of Resources.resx (the wizard reads them through My.Resources).
namespace SafeSpeedMonitorStartupWizard.My.Resources
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("SafeSpeedMonitorStartupWizard.Resources", typeof(Resources).Assembly));

        internal static System.Drawing.Bitmap DoorMonitoring => new System.Drawing.Bitmap(16, 16);
        internal static string WizardDescription => ResourceManager.GetString("WizardDescription", Culture);
        internal static string WizardToolTips => ResourceManager.GetString("WizardToolTips", Culture);
        internal static System.Drawing.Bitmap _01A041 => new System.Drawing.Bitmap(16, 16);
    }
}
