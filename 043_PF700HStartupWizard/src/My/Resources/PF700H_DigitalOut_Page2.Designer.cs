// Strongly typed access to the strings of PF700H_DigitalOut_Page2.resx (the wizard reads them through My.Resources).
namespace PF700HStartupWizard.My.Resources
{
    internal class PF700H_DigitalOut_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700HStartupWizard.PF700H_DigitalOut_Page2", typeof(PF700H_DigitalOut_Page2).Assembly));

        internal static string Amps => ResourceManager.GetString("Amps", Culture);
        internal static string DegC => ResourceManager.GetString("DegC", Culture);
        internal static string Hz => ResourceManager.GetString("Hz", Culture);
        internal static string Percent => ResourceManager.GetString("Percent", Culture);
        internal static string Volts => ResourceManager.GetString("Volts", Culture);
    }
}
