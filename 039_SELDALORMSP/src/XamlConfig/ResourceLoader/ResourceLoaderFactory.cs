/*
 * File loader manager for the "ResourceLoaderFactory" category, the same category
 * PkgResourceLoader is exported under, created with no logger.
 */
using SELDALOR.Logger;
using SELDALOR.VersionControlFramework;
using System.Reflection;

namespace SELDALOR.MSP.XamlConfig.ResourceLoader {
    public class ResourceLoaderFactory : FileLoaderManager {
        public const string CategoryName = "ResourceLoaderFactory";

        public ResourceLoaderFactory() : base(CategoryName, (ICCWLogger)null) { }

        /// <summary>
        /// The catalog is this assembly itself, and the catalog directory override returns an empty
        /// string.
        /// </summary>
        protected override Assembly GetCatalogAssembly() {
            return Assembly.GetExecutingAssembly();
        }

        protected override string GetCatalogDirectory() {
            return string.Empty;
        }
    }
}
