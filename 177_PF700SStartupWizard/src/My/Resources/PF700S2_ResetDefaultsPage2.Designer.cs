// Strongly typed access to the strings of PF700S2_ResetDefaultsPage2.resx (the wizard reads them through My.Resources).
namespace PF700S_StartupWizard.My.Resources
{
    internal class PF700S2_ResetDefaultsPage2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700S_StartupWizard.PF700S2_ResetDefaultsPage2", typeof(PF700S2_ResetDefaultsPage2).Assembly));

        internal static string CannotResetDefaults => ResourceManager.GetString("CannotResetDefaults", Culture);
        internal static string DTExplanation => ResourceManager.GetString("DTExplanation", Culture);
        internal static string IDPExplanation => ResourceManager.GetString("IDPExplanation", Culture);
        internal static string OfflineExplanation => ResourceManager.GetString("OfflineExplanation", Culture);
        internal static string ResetDefaultsComplete => ResourceManager.GetString("ResetDefaultsComplete", Culture);
        internal static string ResetInProgress => ResourceManager.GetString("ResetInProgress", Culture);
    }
}
