namespace SELDALOR.VersionControlFramework
{
    /// <summary>
    ///     Provides access to file loaders.
    /// </summary>
    public interface IFileLoaderManager
    {
        /// <summary>
        ///     Returns a reference to an <see cref="IFileLoader"/> instance with the given
        ///     version. The category information of the file loader is available from the 
        ///     <see cref="IFileLoaderCapabilities"/> instance.
        /// </summary>
        /// <param name="loaderVersion">File loader version.</param>
        /// <returns>File loader instance.</returns>
        IFileLoader GetFileLoader(string loaderVersion);
    }
}
