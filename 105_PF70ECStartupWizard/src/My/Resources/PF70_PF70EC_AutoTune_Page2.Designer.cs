// Strongly typed access to the strings of PF70_PF70EC_AutoTune_Page2.resx (the wizard reads them through My.Resources).
namespace PF70ECStartupWizard.My.Resources
{
    internal class PF70_PF70EC_AutoTune_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF70ECStartupWizard.PF70_PF70EC_AutoTune_Page2", typeof(PF70_PF70EC_AutoTune_Page2).Assembly));

        internal static string Caution => ResourceManager.GetString("Caution", Culture);
        internal static string ChangesMade => ResourceManager.GetString("ChangesMade", Culture);
        internal static string ControlError => ResourceManager.GetString("ControlError", Culture);
        internal static string ControlErrorMessage => ResourceManager.GetString("ControlErrorMessage", Culture);
        internal static string DriveOffline => ResourceManager.GetString("DriveOffline", Culture);
        internal static string InitRotate => ResourceManager.GetString("InitRotate", Culture);
        internal static string InitStatic => ResourceManager.GetString("InitStatic", Culture);
        internal static string NewMaxChange => ResourceManager.GetString("NewMaxChange", Culture);
        internal static string NewMinChange => ResourceManager.GetString("NewMinChange", Culture);
        internal static string NoChanges => ResourceManager.GetString("NoChanges", Culture);
        internal static string PleaseWait => ResourceManager.GetString("PleaseWait", Culture);
        internal static string ReadOnlyMode => ResourceManager.GetString("ReadOnlyMode", Culture);
        internal static string RotateFailed => ResourceManager.GetString("RotateFailed", Culture);
        internal static string RotateFaulted => ResourceManager.GetString("RotateFaulted", Culture);
        internal static string RotateSuccess => ResourceManager.GetString("RotateSuccess", Culture);
        internal static string RotateTimeout => ResourceManager.GetString("RotateTimeout", Culture);
        internal static string RotateTune => ResourceManager.GetString("RotateTune", Culture);
        internal static string StartInhibits => ResourceManager.GetString("StartInhibits", Culture);
        internal static string StaticFailed => ResourceManager.GetString("StaticFailed", Culture);
        internal static string StaticFaulted => ResourceManager.GetString("StaticFaulted", Culture);
        internal static string StaticSuccess => ResourceManager.GetString("StaticSuccess", Culture);
        internal static string StaticTimeout => ResourceManager.GetString("StaticTimeout", Culture);
        internal static string StaticTune => ResourceManager.GetString("StaticTune", Culture);
        internal static string TestCompleteFault => ResourceManager.GetString("TestCompleteFault", Culture);
        internal static string TestCompleteNo => ResourceManager.GetString("TestCompleteNo", Culture);
        internal static string TestCompleteTimeout => ResourceManager.GetString("TestCompleteTimeout", Culture);
        internal static string TestCompleteYes => ResourceManager.GetString("TestCompleteYes", Culture);
        internal static string UnableToStop => ResourceManager.GetString("UnableToStop", Culture);
    }
}
