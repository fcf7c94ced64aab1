// Strongly typed access to the strings of PF70_PF70EC_DigitalIn_Page2.resx (the wizard reads them through My.Resources).
namespace PF70ECStartupWizard.My.Resources
{
    internal class PF70_PF70EC_DigitalIn_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF70ECStartupWizard.PF70_PF70EC_DigitalIn_Page2", typeof(PF70_PF70EC_DigitalIn_Page2).Assembly));

        internal static string DirectionModeBiPolar => ResourceManager.GetString("DirectionModeBiPolar", Culture);
        internal static string Hz => ResourceManager.GetString("Hz", Culture);
        internal static string NotValidCombo => ResourceManager.GetString("NotValidCombo", Culture);
        internal static string P190SetOnPage => ResourceManager.GetString("P190SetOnPage", Culture);
        internal static string RPM => ResourceManager.GetString("RPM", Culture);
        internal static string ReverseDisabled2 => ResourceManager.GetString("ReverseDisabled2", Culture);
        internal static string ReverseDisabled3 => ResourceManager.GetString("ReverseDisabled3", Culture);
        internal static string ReverseEnabled2 => ResourceManager.GetString("ReverseEnabled2", Culture);
        internal static string ReverseEnabled3 => ResourceManager.GetString("ReverseEnabled3", Culture);
        internal static string StartStopInput => ResourceManager.GetString("StartStopInput", Culture);
        internal static string TooManyInputs => ResourceManager.GetString("TooManyInputs", Culture);
    }
}
