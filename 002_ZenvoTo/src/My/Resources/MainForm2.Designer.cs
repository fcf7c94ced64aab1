// Strongly typed access to the strings of MainForm2.resx (the wizard reads them through My.Resources).
namespace ZenvoTo.My.Resources
{
    internal class MainForm2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("ZenvoTo.MainForm2", typeof(MainForm2).Assembly));

        internal static string AbortedByUser => ResourceManager.GetString("AbortedByUser", Culture);
        internal static string CommunicationsProblem => ResourceManager.GetString("CommunicationsProblem", Culture);
        internal static string FamilyTextMessage => ResourceManager.GetString("FamilyTextMessage", Culture);
        internal static string OutputFileDeleted => ResourceManager.GetString("OutputFileDeleted", Culture);
        internal static string ProtocolMessage => ResourceManager.GetString("ProtocolMessage", Culture);
        internal static string SplashText => ResourceManager.GetString("SplashText", Culture);
    }
}
