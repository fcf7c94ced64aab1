// Strongly typed access to the strings of ProgressPage2.resx (the wizard reads them through My.Resources).
namespace My.Resources
{
    internal class ProgressPage2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("DataLoggingWizard.ProgressPage2", typeof(ProgressPage2).Assembly));

        internal static string CancelMessage => ResourceManager.GetString("CancelMessage", Culture);
        internal static string CancelTitle => ResourceManager.GetString("CancelTitle", Culture);
        internal static string StopMessage => ResourceManager.GetString("StopMessage", Culture);
        internal static string StopTitle => ResourceManager.GetString("StopTitle", Culture);
        internal static string TimeCollected => ResourceManager.GetString("TimeCollected", Culture);
        internal static string TimeHeader => ResourceManager.GetString("TimeHeader", Culture);
        internal static string UnableToSave => ResourceManager.GetString("UnableToSave", Culture);
    }
}
