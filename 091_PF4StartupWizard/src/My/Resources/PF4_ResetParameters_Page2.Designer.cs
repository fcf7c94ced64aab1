// Strongly typed access to the strings of PF4_ResetParameters_Page2.resx (the wizard reads them through My.Resources).
namespace PF4StartupWizard.My.Resources
{
    internal class PF4_ResetParameters_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF4StartupWizard.PF4_ResetParameters_Page2", typeof(PF4_ResetParameters_Page2).Assembly));

        internal static string CannotReset => ResourceManager.GetString("CannotReset", Culture);
        internal static string ErrorOnReset => ResourceManager.GetString("ErrorOnReset", Culture);
        internal static string OfflineLabel => ResourceManager.GetString("OfflineLabel", Culture);
        internal static string ParametersReset => ResourceManager.GetString("ParametersReset", Culture);
        internal static string ReadOnlyLabel => ResourceManager.GetString("ReadOnlyLabel", Culture);
        internal static string ResetDescription => ResourceManager.GetString("ResetDescription", Culture);
        internal static string ResetExplanation => ResourceManager.GetString("ResetExplanation", Culture);
        internal static string ResetParametersQuestion => ResourceManager.GetString("ResetParametersQuestion", Culture);
        internal static string ResetParametersTitle => ResourceManager.GetString("ResetParametersTitle", Culture);
        internal static string StatusResetYes => ResourceManager.GetString("StatusResetYes", Culture);
    }
}
