// Strongly typed access to the strings of SafeSpeedMonitor_Pending_Changes_Page2.resx (the wizard reads them through My.Resources).
namespace SafeSpeedMonitorStartupWizard.My.Resources
{
    internal class SafeSpeedMonitor_Pending_Changes_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("SafeSpeedMonitorStartupWizard.SafeSpeedMonitor_Pending_Changes_Page2", typeof(SafeSpeedMonitor_Pending_Changes_Page2).Assembly));

        internal static string ChangingModesTitle => ResourceManager.GetString("ChangingModesTitle", Culture);
        internal static string ErrorTitle => ResourceManager.GetString("ErrorTitle", Culture);
        internal static string ErrorWhileApplying => ResourceManager.GetString("ErrorWhileApplying", Culture);
        internal static string IllegalValuePassword => ResourceManager.GetString("IllegalValuePassword", Culture);
        internal static string InvalidVendorPassword => ResourceManager.GetString("InvalidVendorPassword", Culture);
        internal static System.Drawing.Bitmap Locked => new System.Drawing.Bitmap(16, 16);
        internal static string NoPendingChanges => ResourceManager.GetString("NoPendingChanges", Culture);
        internal static string PasswordReset => ResourceManager.GetString("PasswordReset", Culture);
        internal static string PasswordResetTitle => ResourceManager.GetString("PasswordResetTitle", Culture);
        internal static string ProgramModePrompt => ResourceManager.GetString("ProgramModePrompt", Culture);
        internal static string RunModePrompt => ResourceManager.GetString("RunModePrompt", Culture);
        internal static string UnknownSerialNumber => ResourceManager.GetString("UnknownSerialNumber", Culture);
        internal static System.Drawing.Bitmap Unlocked => new System.Drawing.Bitmap(16, 16);
        internal static string WrongPassword => ResourceManager.GetString("WrongPassword", Culture);
    }
}
