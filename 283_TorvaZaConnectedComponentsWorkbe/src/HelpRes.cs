namespace TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext
{
    /// <summary>
    /// Strongly typed access to HelpRes.resx, which holds the help topics list that
    /// HelpTopicProvider parses.
    /// </summary>
    internal static class HelpRes
    {
        private static readonly global::System.Resources.ResourceManager resourceMan =
            new global::System.Resources.ResourceManager("TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext.HelpRes", typeof(HelpRes).Assembly);

        internal static string HelpTopics => resourceMan.GetString("HelpTopics");
    }
}
