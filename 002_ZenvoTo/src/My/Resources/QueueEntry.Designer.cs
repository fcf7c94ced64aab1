// Strongly typed access to the strings of QueueEntry.resx (the wizard reads them through My.Resources).
namespace ZenvoTo.My.Resources
{
    internal class QueueEntry
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("ZenvoTo.QueueEntry", typeof(QueueEntry).Assembly));

        internal static string BadTimeStamp => ResourceManager.GetString("BadTimeStamp", Culture);
        internal static string Days => ResourceManager.GetString("Days", Culture);
        internal static string Hours => ResourceManager.GetString("Hours", Culture);
        internal static string Minutes => ResourceManager.GetString("Minutes", Culture);
        internal static string None => ResourceManager.GetString("None", Culture);
        internal static string Seconds => ResourceManager.GetString("Seconds", Culture);
    }
}
