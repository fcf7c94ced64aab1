namespace ZalveLia.Acf.VsxBase.Properties
{
    /// <summary>The texts that this library shows in the shell.</summary>
    internal static class Resources
    {
        /// <summary>Title of the output pane used when no pane name is given.</summary>
        public const string GeneralPaneTitle = "General";

        /// <summary>A locally reported error: source (assembly): context: message.</summary>
        public const string LocalErrorFormat = "{0} ({1}): {2}: {3}";

        /// <summary>Start of the project log line when the selection listener can't be set up.</summary>
        public const string SelectionListenerFailed = "Selection listener: ";
    }
}
