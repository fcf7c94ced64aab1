// Strongly typed access to the strings of SafeSpeedMonitor_Safe_Limit_Speed_Page2.resx (the wizard reads them through My.Resources).
namespace SafeSpeedMonitorStartupWizard.My.Resources
{
    internal class SafeSpeedMonitor_Safe_Limit_Speed_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("SafeSpeedMonitorStartupWizard.SafeSpeedMonitor_Safe_Limit_Speed_Page2", typeof(SafeSpeedMonitor_Safe_Limit_Speed_Page2).Assembly));

        internal static string DoorControlOutputUnlock => ResourceManager.GetString("DoorControlOutputUnlock", Culture);
        internal static string ESMDelay => ResourceManager.GetString("ESMDelay", Culture);
        internal static string SafeLimitedSpeedFault => ResourceManager.GetString("SafeLimitedSpeedFault", Culture);
        internal static string SafeLimitedSpeedHysterisis => ResourceManager.GetString("SafeLimitedSpeedHysterisis", Culture);
        internal static string SafeLimitedSpeedMonitorDelay => ResourceManager.GetString("SafeLimitedSpeedMonitorDelay", Culture);
        internal static string SafeLimitedSpeedMonitoringinProcess => ResourceManager.GetString("SafeLimitedSpeedMonitoringinProcess", Culture);
        internal static string SafeLimitedSpeedOutputOff => ResourceManager.GetString("SafeLimitedSpeedOutputOff", Culture);
        internal static string SafeLimitedSpeedRequest => ResourceManager.GetString("SafeLimitedSpeedRequest", Culture);
        internal static string SafeSpeedLimit => ResourceManager.GetString("SafeSpeedLimit", Culture);
    }
}
