// Strongly typed access to the strings of PF70_PF70EC_SpeedTorqueControl_Page2.resx (the wizard reads them through My.Resources).
namespace PF70ECStartupWizard.My.Resources
{
    internal class PF70_PF70EC_SpeedTorqueControl_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF70ECStartupWizard.PF70_PF70EC_SpeedTorqueControl_Page2", typeof(PF70_PF70EC_SpeedTorqueControl_Page2).Assembly));

        internal static string AmpsEquals => ResourceManager.GetString("AmpsEquals", Culture);
        internal static string AmpsEquals2 => ResourceManager.GetString("AmpsEquals2", Culture);
        internal static string Analog1Value => ResourceManager.GetString("Analog1Value", Culture);
        internal static string Analog2Value => ResourceManager.GetString("Analog2Value", Culture);
        internal static string NewMaxChange => ResourceManager.GetString("NewMaxChange", Culture);
        internal static string NewMinChange => ResourceManager.GetString("NewMinChange", Culture);
        internal static string SpeedControlTitle => ResourceManager.GetString("SpeedControlTitle", Culture);
        internal static string SpeedTorqueControlTitle => ResourceManager.GetString("SpeedTorqueControlTitle", Culture);
        internal static string VoltsEquals => ResourceManager.GetString("VoltsEquals", Culture);
        internal static string VoltsEquals2 => ResourceManager.GetString("VoltsEquals2", Culture);
    }
}
