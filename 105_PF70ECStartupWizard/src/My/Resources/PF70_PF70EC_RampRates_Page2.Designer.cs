// Strongly typed access to the strings of PF70_PF70EC_RampRates_Page2.resx (the wizard reads them through My.Resources).
namespace PF70ECStartupWizard.My.Resources
{
    internal class PF70_PF70EC_RampRates_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF70ECStartupWizard.PF70_PF70EC_RampRates_Page2", typeof(PF70_PF70EC_RampRates_Page2).Assembly));

        internal static string ActualAccelTime => ResourceManager.GetString("ActualAccelTime", Culture);
        internal static string ActualDecelTime => ResourceManager.GetString("ActualDecelTime", Culture);
        internal static string ClickForChoices => ResourceManager.GetString("ClickForChoices", Culture);
        internal static string LegalValues => ResourceManager.GetString("LegalValues", Culture);
        internal static string MaxSpeedOverMaxFreq => ResourceManager.GetString("MaxSpeedOverMaxFreq", Culture);
        internal static string NewMaxChange => ResourceManager.GetString("NewMaxChange", Culture);
        internal static string NewMinChange => ResourceManager.GetString("NewMinChange", Culture);
        internal static string Param190 => ResourceManager.GetString("Param190", Culture);
    }
}
