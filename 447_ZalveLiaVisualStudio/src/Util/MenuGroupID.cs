namespace ZalveLia.VisualStudio.Util
{
    /// <summary>
    /// Menu ids the packages share within their own command sets.
    /// </summary>
    public enum MenuGroupID : uint
    {
        /// <summary>
        /// The toolbar of a package's run-time commands (simulator, run mode download).
        /// </summary>
        RuntimeCommands = 0x1100
    }
}
