using System.IO;
using System.Reflection;
using System.Xml.Linq;
using SELDALOR.MSP.Exception;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.XamlConfig.Base;
using SELDALOR.MSP.XamlConfig.ResourceLoader;
using SELDALOR.VersionControlFramework;

namespace SELDALOR.MSP.Utilities
{
    /// <summary>
    /// Picks the loader of a package configuration file by the Version attribute of its root
    /// element.
    /// </summary>
    public static class XamlConfigUtility
    {
        private static readonly ResourceLoaderFactory ResourceLoaders = new ResourceLoaderFactory();
        private static readonly DataSourceLoaderFactory DataSourceLoaders = new DataSourceLoaderFactory();

        public static IPkgResourceLoader GetResourceLoader(string file)
        {
            try
            {
                var loader = ResourceLoaders.GetFileLoader(GetFileVersion(file)) as IPkgResourceLoader;
                if (loader == null)
                {
                    throw new InvalidDataException(string.Format(ModuleMSPRes.XamlConfigVersionAttNotExistMessage, file));
                }
                return loader;
            }
            catch (System.Exception ex)
            {
                throw new ResourceFileStructureException(string.Format(ModuleMSPRes.XamlConfigLoadConfigFileFailedMessage, file), ex);
            }
        }

        public static IXamlDataSourceLoader GetDataSourceLoader(string file)
        {
            try
            {
                var loader = DataSourceLoaders.GetFileLoader(GetFileVersion(file)) as IXamlDataSourceLoader;
                if (loader == null)
                {
                    throw new InvalidDataException(string.Format(ModuleMSPRes.XamlConfigVersionAttNotExistMessage, file));
                }
                return loader;
            }
            catch (System.Exception ex)
            {
                throw new XamlConfigDataStructException(string.Format(ModuleMSPRes.XamlConfigLoadConfigFileFailedMessage, file), ex);
            }
        }

        private static string GetFileVersion(string file)
        {
            return (string)XDocument.Load(file).Root.Attribute("Version");
        }

        /// <summary>
        /// Data source loaders export themselves (FileLoaderExport) with Category
        /// "DataSourceLoaderFactory" and the file version they read.
        /// </summary>
        private class DataSourceLoaderFactory : FileLoaderManager
        {
            public DataSourceLoaderFactory() : base("DataSourceLoaderFactory") { }

            protected override Assembly GetCatalogAssembly()
            {
                return Assembly.GetExecutingAssembly();
            }

            protected override string GetCatalogDirectory()
            {
                return string.Empty;
            }
        }
    }
}
