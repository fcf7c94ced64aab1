// Strongly typed access to the strings of PF4_RelayOut_Page2.resx (the wizard reads them through My.Resources).
namespace PF4StartupWizard.My.Resources
{
    internal class PF4_RelayOut_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF4StartupWizard.PF4_RelayOut_Page2", typeof(PF4_RelayOut_Page2).Assembly));

        internal static string Hz => ResourceManager.GetString("Hz", Culture);
        internal static string NewMaxChange => ResourceManager.GetString("NewMaxChange", Culture);
        internal static string NewMinChange => ResourceManager.GetString("NewMinChange", Culture);
        internal static string Percent => ResourceManager.GetString("Percent", Culture);
        internal static string Volts => ResourceManager.GetString("Volts", Culture);
    }
}
