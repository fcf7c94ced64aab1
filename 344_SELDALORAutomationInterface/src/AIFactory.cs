using System.IO;
using System.Linq;
using System.Reflection;
using SELDALOR.AutomationInterface.MEF;
using SELDALOR.AutomationInterface.Types.Interfaces;
using SELDALOR.AutomationInterface.Utilities;
using SELDALOR.AutomationInterface.Logger;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using log4net.Config;
using SELDALOR.AutomationInterface.CcwSolutionUtilities;
using SELDALOR.AutomationInterface.Types.Exceptions;

namespace SELDALOR.AutomationInterface
{
    using SELDALOR.AutomationInterface.Types;
    using SELDALOR.AutomationInterface.Types.DeviceInfo;

    /// <summary>
    /// Factory to create instances of all AI implementations
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    public class AIFactory : IAIFactory
    {
        private static IAILogger _logger;
        private static readonly string PackagesToLoadPath;
        private static readonly IDictionary<string, Assembly> LoadedAssemblies = new Dictionary<string, Assembly>();

        private static IAILogger Logger
        {
            get { return _logger ?? (_logger = AILogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        #region Constructor

        /// <summary>
        /// Runs once per AppDomain, before the first member access. Logging is configured first so
        /// that lookups made afterwards can already log. If the install path cannot be read, the
        /// thrown error surfaces as a TypeInitializationException.
        /// </summary>
        static AIFactory()
        {
            InitializeLogger();
            var directoryInfo = Utility.GetCcwPackagesToLoadDirectoryInfo();
            // An empty string here makes the resolver probe relative paths. It also makes
            // Directory.GetParent throw, so a missing PackagesToLoad folder breaks resolution of
            // any assembly not found elsewhere.
            PackagesToLoadPath = directoryInfo != null ? directoryInfo.FullName : string.Empty;

            // The resolver is hooked only when the process name does not contain "CCW.Shell".
            // Inside that host, assemblies resolve without this handler.
            if (!Process.GetCurrentProcess().ProcessName.Contains("CCW.Shell"))
            {
                // During design time, an assembly resolving in Debug folders somehow throws exceptions. Hence, a check is required.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            }
        }

        /// <summary>
        /// Finds the assemblies on AppDomain AssemblyResolve event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var requestedAssemblyPath = string.Empty;
            var requestedAssemblyFound = false;

            //Get the requested assembly name.
            var name = new AssemblyName(args.Name);
            // Lookups and the cache are keyed by simple file name only. Version, culture and
            // public key token are ignored, so two requests that differ only in culture share one
            // cache entry.
            var assemblyName = name.Name + ".dll";

            //If the requested assembly is already loaded, then return that already loaded assembly.
            Assembly loadedAssembly;
            // The cache is a plain Dictionary, so every access to it takes a lock on it.
            lock (LoadedAssemblies)
            {
                if (LoadedAssemblies.TryGetValue(assemblyName, out loadedAssembly))
                {
                    return loadedAssembly;
                }
            }

            //If the requested assembly is not loaded, then check PackagesToLoadPath
            //Try to load the assembly from its Path.
            requestedAssemblyPath = Path.Combine(PackagesToLoadPath, assemblyName);

            // The direct file in PackagesToLoad wins over any copy in sibling or sub folders.
            if (File.Exists(requestedAssemblyPath))
            {
                requestedAssemblyFound = true;
            }
            else
            {
                
                //If the requested assembly is not found in the PackagesToLoadPath, then
                //Search all sub folders in PackaggeToLoad path for the requested assembly.

                var foundFiles = Directory.GetFiles(Directory.GetParent(PackagesToLoadPath).FullName,
                    assemblyName, SearchOption.AllDirectories);

                //If the requested assembly is found in any of its sub folders, then load that file.
                //
                //NOTE: LoadFrom must be used so that the assemblies in sub folders could be loaded
                //as LoadFrom gets the explicit Path for an assembly. Whereas, the Load only searches
                //in the current directory.
                if (foundFiles.Any())
                {
                    // Satellite assemblies exist once per culture folder, so several matches are
                    // expected. Prefer a path containing "en". The ordinal substring test also
                    // matches "en" anywhere in the path, not only a folder name.
                    if (name.Name.EndsWith(".resources"))
                    {
                        //Handling the special case of resource dll files for the assemblies present in all its sub folders.
                        //
                        //In case where a resource dll is not present in PackageToLoad and is also not present in any of the
                        //language sub folder, then a random resource dll, for eg. a french resource dll, could be loaded
                        //if the system language is not English.
                        //
                        //Since the class library CANNOT be localized, the resource dll CANNOT be present at the
                        //same location as CCW packages. It is thus possible that the resource dll could be present in
                        //either of the language sub folder.
                        //
                        //In such a case, irrespective of the other sub folder, let us load the one which has "en" in the path.
                        requestedAssemblyPath = foundFiles.FirstOrDefault(x=>x.IndexOf("en", StringComparison.Ordinal) != -1);
                        // Set to true even when no "en" path matched. In that case the null path
                        // is caught by the check below.
                        requestedAssemblyFound = true;
                    }
                    else
                    {
                        //Loads the first found file in the sub folders.
                        requestedAssemblyPath = foundFiles.FirstOrDefault();
                        requestedAssemblyFound = true;
                    }
                }
            }

            // Returning null tells the runtime this handler could not resolve the name, so the
            // load fails with the usual FileNotFoundException.
            if (!requestedAssemblyFound || !File.Exists(requestedAssemblyPath) || string.IsNullOrEmpty(requestedAssemblyPath))
            {
                Logger.ErrorFormat("AssemblyLoader: Could not find assembly '{0}' in '{1}' or its sub-folders.", assemblyName, PackagesToLoadPath);
                return null;
            }

            var currentAssembly = Assembly.LoadFrom(requestedAssemblyPath);
            Logger.DebugFormat("AssemblyLoader: Assembly '{0}' found at '{1}'", assemblyName, requestedAssemblyPath);
            // Add throws if the key already exists. This is reached only on a cache miss above, so
            // a duplicate can come only from a concurrent resolve; that entry is then returned.
            lock (LoadedAssemblies)
            {
                if (LoadedAssemblies.TryGetValue(assemblyName, out loadedAssembly))
                {
                    return loadedAssembly;
                }
                LoadedAssemblies.Add(assemblyName, currentAssembly);
            }

            return currentAssembly;
        }

        /// <summary>
        /// The log path is published as a log4net global property before XmlConfigurator runs, so
        /// the config file can refer to it. Doing these in the other order would leave the appender
        /// path unset.
        /// </summary>
        private static void InitializeLogger()
        {
            //Skip if the property was already set
            if (GlobalContext.Properties["__CCWLogPath__"] != null)
                return;

            // Example: with CommonApplicationData at C:\ProgramData, the log goes to
            // C:\ProgramData\Fenlevio\CCW\Log\SELDALOR.AutomationInterface.log.
            var logFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"Fenlevio\CCW\Log\SELDALOR.AutomationInterface.log");

            GlobalContext.Properties["__CCWLogPath__"] = logFilePath;

            var log4NetConfig = new FileInfo(
                Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    @"Fenlevio\CCW\SELDALOR.Logging.Config.xml"));
            
            XmlConfigurator.Configure(log4NetConfig);

            var repository = LogManager.GetRepository();
            if (repository != null && repository.Configured)
                Logger.DebugFormat("Configured log4net");
        }

        private readonly MefLoader _compositionLoader = new MefLoader();

        /// <summary>
        /// to avoid instantiation of default constructor
        /// </summary>
        private AIFactory()
        {
            Logger.DebugFormat(
                "Connected Components Workbench packages referenced from '{0}'",
                PackagesToLoadPath);

            // Both collections are null when PackagesToLoad does not exist, because LoadByType
            // then returns null.
            _deviceCatalogProviders = _compositionLoader.LoadByType<IDeviceCatalogProvider>();
            _ccwProjectFactories = _compositionLoader.LoadByType<ICcwProjectFactory>();
        }

        #endregion

        /// <summary>
        /// Gets singleton instance of factory
        /// </summary>
        public static IAIFactory Instance
        {
            get
            {
                // Double-checked locking. _instance is volatile so that other threads never see a
                // partly built factory.
                if (_instance == null)
                    lock (SyncRoot)
                        if (_instance == null) _instance = new AIFactory();
                return _instance;
            }
        }

        /// <summary>
        /// The singleton instance of the factory.
        /// </summary>
        private static volatile IAIFactory _instance;

        /// <summary>
        /// Used for double-check locking.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Load catalog of devices from different catalog providers
        /// </summary>
        private readonly ICollection<IDeviceCatalogProvider> _deviceCatalogProviders;

        /// <summary>
        /// the ccw project factories
        /// </summary>
        private readonly ICollection<ICcwProjectFactory> _ccwProjectFactories;

        /// <summary>
        /// The composer for the provider that returns the consolidated catalog
        /// </summary>
        private IDeviceCatalogProvider _deviceCatalogProvider;

        #region IAIFactory implementation

        /// <summary>
        /// Gets the device catalog provider.
        /// </summary>
        /// <value>The device catalog provider.</value>
        public IDeviceCatalogProvider DeviceCatalogProvider
        {
            get
            {
                // Built lazily and without a lock. Two threads may each build a composer, and the
                // last one assigned wins.
                if (_deviceCatalogProvider == null)
                    _deviceCatalogProvider = new DeviceCatalogComposer(_deviceCatalogProviders);
                return _deviceCatalogProvider;
            }
        }

        /// <summary>
        /// Creates an empty instance of <see cref="ICcwSolution"/>
        /// </summary>
        /// <param name="name">Name of solution file</param>
        /// <param name="solutionPath">Path of solution (device project folders are created inside this)</param>
        /// <param name="useCleanSolutionDirectory">Delete the directory contents</param>
        /// <returns>The new ccw solution</returns>
        public ICcwSolution CreateCcwSolution(string name, string solutionPath, bool useCleanSolutionDirectory = true)
        {
            var directoryPath = Path.Combine(solutionPath, name);
            // The non-short-circuit & evaluates both operands. An existing folder is wiped only
            // when useCleanSolutionDirectory is true.
            if (Directory.Exists(directoryPath) & useCleanSolutionDirectory)
                Directory.Delete(directoryPath, true);

            Directory.CreateDirectory(directoryPath);

            // CcwSolution takes the folder lock inside this folder. The folder must therefore
            // exist first.
            return new CcwSolution(name, solutionPath, DeviceCatalogProvider, _ccwProjectFactories);
        }

        /// <summary>
        /// Opens the ccw solution.
        /// </summary>
        /// <param name="solutionFilePath">The solution file path.</param>
        /// <param name="strict">If true, throws OpenProjectFailedException when any project cannot be opened</param>
        /// <returns>ICcwSolution.</returns>
        /// <exception cref="System.ArgumentNullException">Solution file path can not be empty.</exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.IO.FileFormatException">Solution file needs to be of extension '.ccwsln'.</exception>
        /// <exception cref="System.IO.IOException"></exception>
        public ICcwSolution OpenCcwSolution(string solutionFilePath, bool strict)
        {
            if (string.IsNullOrEmpty(solutionFilePath))
            {
                throw new ArgumentNullException("solutionFilePath", "Solution file path can not be empty.");
            }

            var solutionFileInfo = new FileInfo(solutionFilePath);

            if (!solutionFileInfo.Exists)
            {
                throw new FileNotFoundException(string.Format("Solution file does not exist at {0}.", solutionFilePath));
            }

            if (string.Compare(solutionFileInfo.Extension, ".ccwsln", StringComparison.OrdinalIgnoreCase) != 0)
            {
                throw new FileFormatException("Solution file needs to be of extension '.ccwsln'.");
            }

            var parser = new SolutionFileParser();

            var projectDataDictionary = parser.ParseSolution(solutionFilePath);

            var solutionName = Path.GetFileNameWithoutExtension(solutionFileInfo.Name);

            // The solution file lives in <root>\<name>\<name>.ccwsln. CcwSolution wants <root>, so
            // the path climbs two levels.
            var solutionfolderpath = Directory.GetParent(solutionFilePath).ToString();

            CcwSolution ccwSolution = null;
            try
            {
                var solutionDirectoryPath = Directory.GetParent(solutionfolderpath).ToString();
                ccwSolution = new CcwSolution(solutionName, solutionDirectoryPath, DeviceCatalogProvider, _ccwProjectFactories);

                // Parsing happens before the lock is taken. Only failures from here on dispose the
                // partly opened solution.
                ccwSolution.OpenProjects(projectDataDictionary, strict);
            }
            catch (Exception exception)
            {
                Logger.Error(exception.Message +
                                          Environment.NewLine + "Stack Trace:" + exception.StackTrace);
                if (ccwSolution != null)
                {
                    // Dispose runs Close, which saves and releases the lock.
                    ccwSolution.Dispose();
                }

                throw;
            }

            return ccwSolution;
        }

        #endregion
    }
}
