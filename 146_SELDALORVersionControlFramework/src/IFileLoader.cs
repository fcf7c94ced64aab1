namespace SELDALOR.VersionControlFramework
{
    /// <summary>
    ///     A file loader exported with <see cref="FileLoaderExportAttribute"/>; callers cast the
    ///     loader that <see cref="IFileLoaderManager"/> returns to the interface of its category.
    /// </summary>
    public interface IFileLoader
    {
    }
}
