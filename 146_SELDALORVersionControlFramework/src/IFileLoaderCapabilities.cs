namespace SELDALOR.VersionControlFramework
{
    /// <summary>
    ///     Available capabilities of a <see cref="IFileLoader"/> instance.
    /// </summary>
    public interface IFileLoaderCapabilities
    {
        /// <summary>
        ///     Returns the file loader category.
        /// </summary>
        string Category { get; }

        /// <summary>
        ///     Returns the file loader name.
        /// </summary>
        string Name { get; }

        /// <summary>
        ///     Returns the file loader version.
        /// </summary>
        string Version { get; }
    }
}
