// Strongly typed access to the strings of SafeSpeedMonitor_Safe_Stop_Page2.resx (the wizard reads them through My.Resources).
namespace SafeSpeedMonitorStartupWizard.My.Resources
{
    internal class SafeSpeedMonitor_Safe_Stop_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("SafeSpeedMonitorStartupWizard.SafeSpeedMonitor_Safe_Stop_Page2", typeof(SafeSpeedMonitor_Safe_Stop_Page2).Assembly));

        internal static string DecelerationTolerance => ResourceManager.GetString("DecelerationTolerance", Culture);
    }
}
