// Strongly typed access to the strings of SafeSpeedMonitor_Safety_Mode_Page_Page2.resx (the wizard reads them through My.Resources).
namespace SafeSpeedMonitorStartupWizard.My.Resources
{
    internal class SafeSpeedMonitor_Safety_Mode_Page_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("SafeSpeedMonitorStartupWizard.SafeSpeedMonitor_Safety_Mode_Page_Page2", typeof(SafeSpeedMonitor_Safety_Mode_Page_Page2).Assembly));

        internal static string DeviceMode_Disable => ResourceManager.GetString("DeviceMode_Disable", Culture);
        internal static string DeviceMode_First => ResourceManager.GetString("DeviceMode_First", Culture);
        internal static string DeviceMode_Last => ResourceManager.GetString("DeviceMode_Last", Culture);
        internal static string DeviceMode_Middle => ResourceManager.GetString("DeviceMode_Middle", Culture);
        internal static string DeviceMode_Single => ResourceManager.GetString("DeviceMode_Single", Culture);
        internal static string SafetyFunction_DM => ResourceManager.GetString("SafetyFunction_DM", Culture);
        internal static string SafetyFunction_ESM => ResourceManager.GetString("SafetyFunction_ESM", Culture);
        internal static string SafetyFunction_StatusOnly_SLS => ResourceManager.GetString("SafetyFunction_StatusOnly_SLS", Culture);
        internal static string SafetyFunction_StatusOnly_Slave => ResourceManager.GetString("SafetyFunction_StatusOnly_Slave", Culture);
        internal static string SafetyMode0 => ResourceManager.GetString("SafetyMode0", Culture);
        internal static string SafetyMode1 => ResourceManager.GetString("SafetyMode1", Culture);
        internal static string SafetyMode10 => ResourceManager.GetString("SafetyMode10", Culture);
        internal static string SafetyMode2 => ResourceManager.GetString("SafetyMode2", Culture);
        internal static string SafetyMode3 => ResourceManager.GetString("SafetyMode3", Culture);
        internal static string SafetyMode4 => ResourceManager.GetString("SafetyMode4", Culture);
        internal static string SafetyMode5 => ResourceManager.GetString("SafetyMode5", Culture);
        internal static string SafetyMode6 => ResourceManager.GetString("SafetyMode6", Culture);
        internal static string SafetyMode7 => ResourceManager.GetString("SafetyMode7", Culture);
        internal static string SafetyMode8 => ResourceManager.GetString("SafetyMode8", Culture);
        internal static string SafetyMode9 => ResourceManager.GetString("SafetyMode9", Culture);
        internal static string StopType_SLS => ResourceManager.GetString("StopType_SLS", Culture);
        internal static string StopType_SafeStop => ResourceManager.GetString("StopType_SafeStop", Culture);
    }
}
