// Strongly typed access to the strings of PF40P_OptoOut_Page2.resx (the wizard reads them through My.Resources).
namespace PF40PStartupWizard.My.Resources
{
    internal class PF40P_OptoOut_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF40PStartupWizard.PF40P_OptoOut_Page2", typeof(PF40P_OptoOut_Page2).Assembly));

        internal static string Counts => ResourceManager.GetString("Counts", Culture);
        internal static string Degrees => ResourceManager.GetString("Degrees", Culture);
        internal static string Hz => ResourceManager.GetString("Hz", Culture);
        internal static string NewMaxChange => ResourceManager.GetString("NewMaxChange", Culture);
        internal static string NewMinChange => ResourceManager.GetString("NewMinChange", Culture);
        internal static string Percent => ResourceManager.GetString("Percent", Culture);
        internal static string Sec => ResourceManager.GetString("Sec", Culture);
        internal static string Volts => ResourceManager.GetString("Volts", Culture);
    }
}
