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
        internal static string DoorControlOutputUnlock => ResourceManager.GetString("DoorControlOutputUnlock", Culture);
        internal static string MaximumStopTime => ResourceManager.GetString("MaximumStopTime", Culture);
        internal static string SafeStopMonitorDelay => ResourceManager.GetString("SafeStopMonitorDelay", Culture);
        internal static string SafeTorqueOffActive => ResourceManager.GetString("SafeTorqueOffActive", Culture);
        internal static string StandstillSpeed => ResourceManager.GetString("StandstillSpeed", Culture);
        internal static string StopRequest => ResourceManager.GetString("StopRequest", Culture);
        internal static string StandstillSpeedandStandstillPositionMonitoring => ResourceManager.GetString("StandstillSpeedandStandstillPositionMonitoring", Culture);
        internal static string SafeTorqueOffActivewithStandstillSpeedandStandstillPositionMonitoring => ResourceManager.GetString("SafeTorqueOffActivewithStandstillSpeedandStandstillPositionMonitoring", Culture);
    }
}
