// Strongly typed access to the strings of PF70_PF70EC_DigitalOut_Page2.resx (the wizard reads them through My.Resources).
namespace PF70ECStartupWizard.My.Resources
{
    internal class PF70_PF70EC_DigitalOut_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF70ECStartupWizard.PF70_PF70EC_DigitalOut_Page2", typeof(PF70_PF70EC_DigitalOut_Page2).Assembly));

        internal static string Amps => ResourceManager.GetString("Amps", Culture);
        internal static string DegC => ResourceManager.GetString("DegC", Culture);
        internal static string Hz => ResourceManager.GetString("Hz", Culture);
        internal static string Percent => ResourceManager.GetString("Percent", Culture);
        internal static string Volts => ResourceManager.GetString("Volts", Culture);
    }
}
