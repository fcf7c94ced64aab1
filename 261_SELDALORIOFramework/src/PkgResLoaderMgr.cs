using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Represents a package resource manager factory
    /// </summary>
    public class PkgResLoaderMgr
    {
        /// <summary>
        /// Resources stored in package.
        /// Key - package path
        /// Value - package resource manager
        /// </summary>
        IDictionary<string, SELDALOR.MSP.XamlConfig.Base.IPkgResMgr> packageResources =
            new Dictionary<string, SELDALOR.MSP.XamlConfig.Base.IPkgResMgr>();

        /// <summary>
        /// Constructor
        /// Hide the constructor to prevent it from instantiating
        /// </summary>
        PkgResLoaderMgr()
        {
        }

        /// <summary>
        /// Initialize a new instance of PkgResLoaderMgr
        /// </summary>
        static PkgResLoaderMgr()
        {
            // The single instance is built once by the static constructor, before any use of
            // Instance.
            Instance = new PkgResLoaderMgr();
        }

        /// <summary>
        /// Gets the singleton instance of the class
        /// </summary>
        internal static PkgResLoaderMgr Instance { get; private set; }

        /// <summary>
        /// Gets the package resource manager for the specified resource path
        /// </summary>
        /// <param name="resourcePath">Resource configuration file path</param>
        /// <returns>Package resource manager</returns>
        public SELDALOR.MSP.XamlConfig.Base.IPkgResMgr GetPackageResMgr(string resourcePath)
        {
            // Null, empty or blank paths give null and nothing is cached.
            if (string.IsNullOrWhiteSpace(resourcePath))
            {
                return null;
            }

            // Keys are matched ignoring case, so "C:\Pkg" and "c:\pkg" share one manager, although
            // the dictionary itself compares keys exactly.
            var resources = from packageResource in packageResources
                            where string.Equals(packageResource.Key, resourcePath, System.StringComparison.OrdinalIgnoreCase)
                            select packageResource;

            // On a miss the manager is loaded and cached under the path as given; a loader
            // exception leaves nothing cached.
            if (resources.Count() <= 0)
            {
                var resMgr = InitPackageResourceManager(resourcePath);
                packageResources.Add(resourcePath, resMgr);
                return resMgr;
            }

            return resources.FirstOrDefault().Value;
        }

        /// <summary>
        /// Initialize package resource mananger
        /// </summary>
        /// <param name="resourcePath">Resource configuration file path</param>
        /// <returns>Package resource mananger</returns>
        private SELDALOR.MSP.XamlConfig.Base.IPkgResMgr InitPackageResourceManager(string resourcePath)
        {
            // The path names a folder; the resource file is always Resources.xml inside it.
            var resourceFileName = Path.Combine(resourcePath, "Resources.xml");
            var resourceLoader = MSP.Utilities.XamlConfigUtility.GetResourceLoader(resourceFileName);
            return resourceLoader.LoadPkgResource(resourceFileName);
        }
    }
}
