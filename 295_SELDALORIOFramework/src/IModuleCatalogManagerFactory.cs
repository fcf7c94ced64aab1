namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Creates module catalog managers.
    /// </summary>
    public interface IModuleCatalogManagerFactory
    {
        /// <summary>
        /// Creates a module catalog manager.
        /// </summary>
        /// <returns>The module catalog manager.</returns>
        IModuleCatalogManager Create();
    }
}
