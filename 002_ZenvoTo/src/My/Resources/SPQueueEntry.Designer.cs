// Strongly typed access to the strings of SPQueueEntry.resx (the wizard reads them through My.Resources).
namespace ZenvoTo.My.Resources
{
    internal class SPQueueEntry
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("ZenvoTo.SPQueueEntry", typeof(SPQueueEntry).Assembly));

        internal static string BadTimeStamp => ResourceManager.GetString("BadTimeStamp", Culture);
        internal static string NoTimeStamp => ResourceManager.GetString("NoTimeStamp", Culture);
    }
}
