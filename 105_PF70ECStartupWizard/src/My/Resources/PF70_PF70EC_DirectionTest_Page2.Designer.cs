// Strongly typed access to the strings of PF70_PF70EC_DirectionTest_Page2.resx (the wizard reads them through My.Resources).
namespace PF70ECStartupWizard.My.Resources
{
    internal class PF70_PF70EC_DirectionTest_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF70ECStartupWizard.PF70_PF70EC_DirectionTest_Page2", typeof(PF70_PF70EC_DirectionTest_Page2).Assembly));

        internal static string CautionText => ResourceManager.GetString("CautionText", Culture);
        internal static string ChangesMade => ResourceManager.GetString("ChangesMade", Culture);
        internal static string CommLossMessage => ResourceManager.GetString("CommLossMessage", Culture);
        internal static string CommLossTitle => ResourceManager.GetString("CommLossTitle", Culture);
        internal static string DirectionTestCompleted => ResourceManager.GetString("DirectionTestCompleted", Culture);
        internal static string DirectionTestNotCompleted => ResourceManager.GetString("DirectionTestNotCompleted", Culture);
        internal static string DirectionTestWire => ResourceManager.GetString("DirectionTestWire", Culture);
        internal static string DriveOffline => ResourceManager.GetString("DriveOffline", Culture);
        internal static string JogTooltip => ResourceManager.GetString("JogTooltip", Culture);
        internal static string LostComm => ResourceManager.GetString("LostComm", Culture);
        internal static string MotorDataText => ResourceManager.GetString("MotorDataText", Culture);
        internal static string NoChangesMade => ResourceManager.GetString("NoChangesMade", Culture);
        internal static string NonLegalRefValue => ResourceManager.GetString("NonLegalRefValue", Culture);
        internal static string ReadOnlyMode => ResourceManager.GetString("ReadOnlyMode", Culture);
        internal static string SpeedReferenceMessage => ResourceManager.GetString("SpeedReferenceMessage", Culture);
        internal static string SpeedReferenceTitle => ResourceManager.GetString("SpeedReferenceTitle", Culture);
        internal static string StartTooltip => ResourceManager.GetString("StartTooltip", Culture);
        internal static string StopTooltip => ResourceManager.GetString("StopTooltip", Culture);
        internal static string TestFailed => ResourceManager.GetString("TestFailed", Culture);
        internal static string TestPassed => ResourceManager.GetString("TestPassed", Culture);
        internal static string WireMessage => ResourceManager.GetString("WireMessage", Culture);
        internal static string WireTitle => ResourceManager.GetString("WireTitle", Culture);
    }
}
