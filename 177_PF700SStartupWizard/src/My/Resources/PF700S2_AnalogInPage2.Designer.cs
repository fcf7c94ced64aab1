// Strongly typed access to the strings of PF700S2_AnalogInPage2.resx (the wizard reads them through My.Resources).
namespace PF700S_StartupWizard.My.Resources
{
    internal class PF700S2_AnalogInPage2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700S_StartupWizard.PF700S2_AnalogInPage2", typeof(PF700S2_AnalogInPage2).Assembly));

        internal static string Advanced => ResourceManager.GetString("Advanced", Culture);
        internal static string Standard => ResourceManager.GetString("Standard", Culture);
        internal static string V => ResourceManager.GetString("V", Culture);
        internal static string mA => ResourceManager.GetString("mA", Culture);
    }
}
