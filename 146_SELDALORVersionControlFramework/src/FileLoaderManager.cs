/*
 * Finds an IFileLoader for one category and a requested version using MEF. On the first
 * GetFileLoader call, Compose builds a catalog from the assembly and directory that a subclass
 * supplies, and ImportMany fills the loaders field. Later calls reuse that array and take the
 * first export whose category and version metadata match, ignoring case. Failures are logged when
 * a logger was given, and the lookup then yields null.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Reflection;

using SELDALOR.Logger;

namespace SELDALOR.VersionControlFramework
{
    /// <summary>
    ///     Manager that imports all available <see cref="IFileLoader"/> instances.
    /// </summary>
    public abstract class FileLoaderManager: IFileLoaderManager
    {
        private readonly ICCWLogger logger;
        /// <summary>
        /// Every lookup is filtered by this category, so one manager sees only the loaders exported
        /// with it.
        /// </summary>
        private readonly string loaderCategory;
        private readonly object syncLock = new object();

        /// <summary>
        /// Set after the first composition attempt, whether it succeeded or not, so the catalog
        /// work runs at most once.
        /// </summary>
        private bool isComposed;
        [ImportMany]
        private Lazy<IFileLoader, IFileLoaderCapabilities>[] loaders;

        protected FileLoaderManager(string category, ICCWLogger logger = null)
        {
            loaderCategory = category;
            this.logger = logger;
        }

        /// <summary>
        ///     Returns a reference to an <see cref="IFileLoader"/> instance with the given
        ///     version. The category information of the file loader is available from the 
        ///     <see cref="IFileLoaderCapabilities"/> instance.
        /// </summary>
        /// <param name="loaderVersion">File loader version.</param>
        /// <returns>File loader instance.</returns>
        public IFileLoader GetFileLoader(string loaderVersion)
        {
            // The lock keeps two threads from composing and filling the loaders field at the same
            // time.
            lock (syncLock)
            {
                Compose();
            }

            // Checked after composing, so even a blank version triggers the one-time scan; it then
            // returns null without a warning.
            if (string.IsNullOrWhiteSpace(loaderVersion))
            {
                return null;
            }

            IFileLoader fileLoader = null;

            foreach (var lazyLoader in loaders)
            {
                // For example, category "Model" and version "1.0" match an export with Category
                // "model" and Version "1.0".
                if (string.Equals(lazyLoader.Metadata.Category, loaderCategory,
                        StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(lazyLoader.Metadata.Version, loaderVersion,
                        StringComparison.OrdinalIgnoreCase))
                {
                    // Reading Value creates the loader instance only for the chosen export.
                    fileLoader = lazyLoader.Value;
                    break;
                }
            }

            if (fileLoader == null && logger != null)
            {
                logger.WarnFormat("Version Control of {0}: Failed to get the loader of version {1}.",
                    loaderCategory, loaderVersion);
            }
            
            return fileLoader;
        }

        private void Compose()
        {
            if (isComposed)
            {
                return;
            }

            try
            {
                var catalogs = new AggregateCatalog();
                
                var catalogAssembly = GetCatalogAssembly();
                if (catalogAssembly != null)
                {
                    catalogs.Catalogs.Add(new AssemblyCatalog(catalogAssembly));
                }

                var catalogDirectory = GetCatalogDirectory();
                // A null or missing directory is skipped, which leaves only the assembly catalog.
                if (Directory.Exists(catalogDirectory))
                {
                    catalogs.Catalogs.Add(new DirectoryCatalog(catalogDirectory));
                }
                
                var container = new CompositionContainer(catalogs, true);
                container.ComposeParts(this);
            }
            catch (Exception exception)
            {
                // After any composition error the loaders are empty, so this lookup and every
                // later one return null.
                loaders = new Lazy<IFileLoader, IFileLoaderCapabilities>[0];
                if (logger != null)
                {
                    logger.ErrorFormat("Version Control of {0}: {1}.", 
                        loaderCategory, exception.ToString());
                }
            }

            isComposed = true;
        }
        
        /// <summary>
        /// Subclasses return the assembly to scan, or null to skip it.
        /// </summary>
        protected abstract Assembly GetCatalogAssembly();
        
        protected abstract string GetCatalogDirectory();
    }
}
