// Strongly typed access to the strings of PF700S2_MotorControlFlashUpdateForm2.resx (the wizard reads them through My.Resources).
namespace PF700S_StartupWizard.My.Resources
{
    internal class PF700S2_MotorControlFlashUpdateForm2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700S_StartupWizard.PF700S2_MotorControlFlashUpdateForm2", typeof(PF700S2_MotorControlFlashUpdateForm2).Assembly));

        internal static string Close => ResourceManager.GetString("Close", Culture);
        internal static string CloseFlashMessage => ResourceManager.GetString("CloseFlashMessage", Culture);
        internal static string CloseFlashTitle => ResourceManager.GetString("CloseFlashTitle", Culture);
        internal static string FlashCompleteReset => ResourceManager.GetString("FlashCompleteReset", Culture);
        internal static string FlashCompleted => ResourceManager.GetString("FlashCompleted", Culture);
        internal static string FlashFailed => ResourceManager.GetString("FlashFailed", Culture);
        internal static string FlashInProgress => ResourceManager.GetString("FlashInProgress", Culture);
        internal static string ResettingDrive => ResourceManager.GetString("ResettingDrive", Culture);
    }
}
