/*
 * A FileLoaderManager subclass registered under the category named by categoryName, whose catalog
 * sources are the executing assembly and an empty directory string.
 */
using System.Reflection;
using SELDALOR.VersionControlFramework;

namespace SELDALOR.MSP.PackageToolBase
{
    public class ConfigFileParserFactory : FileLoaderManager
    {
        #region Constructors and Destructors

        public ConfigFileParserFactory() : base(categoryName, null)
        {
        }

        #endregion

        #region Protected Method

        protected override Assembly GetCatalogAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        protected override string GetCatalogDirectory()
        {
            return string.Empty;
        }

        #endregion

        #region Public Fields

        /// <summary>
        /// The export attribute on MSPPackageConfigFileParser also uses this constant as its
        /// Category, so both refer to the same category string.
        /// </summary>
        public const string categoryName = "ConfigFileParserFactory";

        #endregion
    }
}
