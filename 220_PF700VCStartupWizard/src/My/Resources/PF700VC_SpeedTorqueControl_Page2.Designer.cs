// Strongly typed access to the strings of PF700VC_SpeedTorqueControl_Page2.resx (the wizard reads them through My.Resources).
namespace PF700VCStartupWizard.My.Resources
{
    internal class PF700VC_SpeedTorqueControl_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700VCStartupWizard.PF700VC_SpeedTorqueControl_Page2", typeof(PF700VC_SpeedTorqueControl_Page2).Assembly));

        internal static string AmpsEquals => ResourceManager.GetString("AmpsEquals", Culture);
        internal static string AmpsEquals2 => ResourceManager.GetString("AmpsEquals2", Culture);
        internal static string Analog1Value => ResourceManager.GetString("Analog1Value", Culture);
        internal static string Analog2Value => ResourceManager.GetString("Analog2Value", Culture);
        internal static string VoltsEquals => ResourceManager.GetString("VoltsEquals", Culture);
        internal static string VoltsEquals2 => ResourceManager.GetString("VoltsEquals2", Culture);
    }
}
