using System;
using System.Reflection;
using SELDALOR.VersionControlFramework;

namespace SELDALOR.MSP.ModuleProfileLoader
{
    /// <summary>
    /// Provides a class that manages the IModuleProfileLoader interfaces for different version object implementations.
    /// </summary>
    public class MSPModuleProfileLoaderManager : FileLoaderManager
    {
        /// <summary>
        /// MSPModuleProfileLoader category.
        /// </summary>
        public const string categoryName = "MSPModuleProfileLoader";

        /// <summary>
        /// Private constructor to ensure it can only be created once.
        /// </summary>
        private MSPModuleProfileLoaderManager()
            : base(categoryName, null)
        {
        }

        /// <summary>
        /// Returns the MSPModuleProfileLoaderManager instance.
        /// </summary>
        public static FileLoaderManager Instance { get; private set; }

        /// <summary>
        /// The static constructor creates the single instance once, the first time the type is
        /// used. The CLR makes this thread-safe.
        /// </summary>
        static MSPModuleProfileLoaderManager()
        {
            Instance = new MSPModuleProfileLoaderManager();
        }

        /// <summary>
        /// Returns the Assembly that contains MSPModuleProfileLoader.
        /// </summary>
        /// <returns>Assembly containing MSPModuleProfileLoader.</returns>
        protected override Assembly GetCatalogAssembly()
        {
            // Loader catalogs are looked up in the assembly that contains this manager.
            return Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// Returns path to catalogs.
        /// </summary>
        /// <returns>Path to catalogs.</returns>
        protected override string GetCatalogDirectory()
        {
            // An empty string means that no separate catalog directory is given to the base
            // manager.
            return String.Empty;
        }
    }
}
