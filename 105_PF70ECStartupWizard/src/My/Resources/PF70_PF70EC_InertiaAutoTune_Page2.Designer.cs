// Strongly typed access to the strings of PF70_PF70EC_InertiaAutoTune_Page2.resx (the wizard reads them through My.Resources).
namespace PF70ECStartupWizard.My.Resources
{
    internal class PF70_PF70EC_InertiaAutoTune_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF70ECStartupWizard.PF70_PF70EC_InertiaAutoTune_Page2", typeof(PF70_PF70EC_InertiaAutoTune_Page2).Assembly));

        internal static string CautionText => ResourceManager.GetString("CautionText", Culture);
        internal static string ChangesMade => ResourceManager.GetString("ChangesMade", Culture);
        internal static string CheckStartInhibits => ResourceManager.GetString("CheckStartInhibits", Culture);
        internal static string ControlErrorMessage => ResourceManager.GetString("ControlErrorMessage", Culture);
        internal static string ControlErrorTitle => ResourceManager.GetString("ControlErrorTitle", Culture);
        internal static string DriveOffline => ResourceManager.GetString("DriveOffline", Culture);
        internal static string InertiaFault => ResourceManager.GetString("InertiaFault", Culture);
        internal static string InertiaSuccess => ResourceManager.GetString("InertiaSuccess", Culture);
        internal static string InertiaTest => ResourceManager.GetString("InertiaTest", Culture);
        internal static string InertiaTimeout => ResourceManager.GetString("InertiaTimeout", Culture);
        internal static string InitInertiaTest => ResourceManager.GetString("InitInertiaTest", Culture);
        internal static string NoChangesMade => ResourceManager.GetString("NoChangesMade", Culture);
        internal static string NotFVCMode => ResourceManager.GetString("NotFVCMode", Culture);
        internal static string PleaseWait => ResourceManager.GetString("PleaseWait", Culture);
        internal static string ReadOnlyMode => ResourceManager.GetString("ReadOnlyMode", Culture);
        internal static string TestCompleteFault => ResourceManager.GetString("TestCompleteFault", Culture);
        internal static string TestCompleteTimeout => ResourceManager.GetString("TestCompleteTimeout", Culture);
        internal static string TestCompleteYes => ResourceManager.GetString("TestCompleteYes", Culture);
        internal static string UnableToStop => ResourceManager.GetString("UnableToStop", Culture);
    }
}
