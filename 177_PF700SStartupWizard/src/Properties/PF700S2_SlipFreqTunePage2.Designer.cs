// Strongly typed access to the strings of PF700S2_SlipFreqTunePage2.resx (the wizard reads them through My.Resources).
namespace PF700S_StartupWizard.Properties
{
    internal class PF700S2_SlipFreqTunePage2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700S_StartupWizard.Properties.PF700S2_SlipFreqTunePage2", typeof(PF700S2_SlipFreqTunePage2).Assembly));

        internal static string BeginTest => ResourceManager.GetString("BeginTest", Culture);
        internal static string ControlErrorMessage => ResourceManager.GetString("ControlErrorMessage", Culture);
        internal static string ControlErrorTitle => ResourceManager.GetString("ControlErrorTitle", Culture);
        internal static string NotCommunicating => ResourceManager.GetString("NotCommunicating", Culture);
        internal static string Offline => ResourceManager.GetString("Offline", Culture);
        internal static string OldDriveLogix => ResourceManager.GetString("OldDriveLogix", Culture);
        internal static string ReadOnlyMode => ResourceManager.GetString("ReadOnlyMode", Culture);
        internal static string TestAborted => ResourceManager.GetString("TestAborted", Culture);
        internal static string TestComplete => ResourceManager.GetString("TestComplete", Culture);
        internal static string TestFailed => ResourceManager.GetString("TestFailed", Culture);
        internal static string TestFailedInstruction => ResourceManager.GetString("TestFailedInstruction", Culture);
        internal static string TestinProcess => ResourceManager.GetString("TestinProcess", Culture);
    }
}
