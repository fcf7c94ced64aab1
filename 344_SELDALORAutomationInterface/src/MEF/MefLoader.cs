using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SELDALOR.AutomationInterface.Utilities;
using SELDALOR.AutomationInterface.Logger;
using System.IO;

namespace SELDALOR.AutomationInterface.MEF
{
    /// <summary>
    /// Class to load various types of tasks using MEF
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    internal class MefLoader 
    {
        private static IAILogger _logger;

        private static IAILogger Logger
        {
            get { return _logger ?? (_logger = AILogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        /// <summary>
        /// The MEF importers
        /// </summary>
        readonly Dictionary<string, List<object>> _importers = new Dictionary<string, List<object>>();

        /// <summary>
        /// Loads MEF compiled plug-ins based on a tag
        /// </summary>
        /// <typeparam name="T">the type in tags</typeparam>
        /// <param name="path">the path to the plug-ins</param>
        /// <param name="tag">the tag name</param>
        public virtual ICollection<T> LoadByTag<T>(string path, string tag)
        {
            // Importers are cached per path and per type, so repeated loads reuse one
            // DirectoryCatalog.
            return GetImporter<T>(path).LoadByMef(path, tag);
        }

        /// <summary>
        /// Gets the importer.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path">the path</param>
        /// <returns></returns>
        protected MefImporter<T> GetImporter<T>(string path)
        {
            var list = GetImporterList(path);

            //Return existing Importer
            var importer = list.OfType<MefImporter<T>>().FirstOrDefault();
            if (importer != null)
                return importer;

            //If No Importer, create a new one and add it to the dictionary
            importer = new MefImporter<T>(path);

            list.Add(importer);
            Logger.DebugFormat("Catalog providers referenced from '{0}'", path);
            Logger.Info("New MEFImporter was created for Path & Type" + path + importer.GetType());
            return importer;
        }

        /// <summary>
        /// Gets the importer list.
        /// </summary>
        /// <param name="path">the path</param>
        /// <returns></returns>
        protected List<object> GetImporterList(string path)
        {
            //Create the Dictionary entry if it doesn't exist.
            if (!_importers.ContainsKey(path))
                _importers.Add(
                    path,
                    new List<object>());

            return _importers[path];
        }

        /// <summary>
        /// Loads MEF compiled plug-ins based on the type of item
        /// </summary>
        /// <typeparam name="T">the type of item</typeparam>
        public virtual ICollection<T> LoadByType<T>()
        {
            // Resolves the install path again on each call. Throws InvalidOperationException when
            // the product's registry key is missing.
            var packagesToLoadPath = Utility.GetCcwPackagesToLoadDirectoryInfo();
            if (packagesToLoadPath != null)
            {
                return LoadByType<T>(packagesToLoadPath.FullName);
            }
            return null;
        }

        /// <summary>
        /// Loads MEF compiled plug-ins based on the type of item
        /// </summary>
        /// <typeparam name="T">the type of item</typeparam>
        /// <param name="path">the path</param>
        protected virtual ICollection<T> LoadByType<T>(string path)
        {
            //Return by tag will actually do an import by type when the tag is empty.
            return LoadByTag<T>(path, string.Empty);
        }
    }
}
