using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using SELDALOR.DataAccessor;
using log4net;
using SELDALOR.IOFramework.Globalization;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// This class manage module library from different data sources including .tdb, .dll and .xml. Provide API for user to query module information.
    /// </summary>
    internal class ModuleCatalogManager : IModuleCatalogManager
    {
        #region Constructor and Instance

        /// <summary>
        /// logger
        /// </summary>
        private static readonly ILog logger_ = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Singleton instance.
        /// </summary>
        internal static IModuleCatalogManager Instance { get; private set; }

        /// <summary>
        /// Initializes the <see cref="ModuleCatalogManager"/> class.
        /// </summary>
        static ModuleCatalogManager()
        {
            // The instance is built once when the type is first touched. A failure inside the
            // constructor is logged and swallowed, so Instance is never null but may hold empty or
            // partial lists.
            Instance = new ModuleCatalogManager();
        }

        /// <summary>
        /// All modules
        /// </summary>
        private List<IIOModule> allModules;

        /// <summary>
        /// MSP Framework modules
        /// </summary>
        private List<IIOModule> mspFrameworkModules;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleCatalogManager"/> class.
        /// </summary>
        private ModuleCatalogManager()
        {
            // Any exception from a parser leaves the catalog partly filled. For example, if the UP
            // parser throws, allModules keeps only the framework modules and is left unsorted.
            try
            {
                // If this call throws, allModules stays null, and every lookup below then returns
                // null or an empty list instead of failing.
                mspFrameworkModules = GetMSPFrameworkModules();

                allModules = new List<IIOModule>();

                if (mspFrameworkModules != null)
                {
                    allModules.AddRange(mspFrameworkModules);
                }

                // The device-database modules go into allModules only. Because of this,
                // GetIOFrameworkModules never returns them.
                var udpModules = GetExistingUPModules();
                if (udpModules != null)
                {
                    allModules.AddRange(udpModules);
                }

                // Both lists are sorted with the modules' own CompareTo. Lookups that use
                // LastOrDefault depend on this order, because on equal matches the entry sorted
                // last wins.
                allModules.Sort((x, y) => x.CompareTo(y));
                // This is reached only when GetMSPFrameworkModules returned a list. That method
                // always builds a new list, so the value is non-null here.
                mspFrameworkModules.Sort((x, y) => x.CompareTo(y));
            }
            catch (Exception ex)
            {
                logger_.Fatal(ex.Message);
            }
        }

        /// <summary>
        /// Get existing UP modules
        /// </summary>
        /// <returns>Existing UP modules</returns>
        private List<IIOModule> GetExistingUPModules()
        {
            IModuleCatalogParser parser = GetUPModuleCatalogParser();
            return parser.GetModules();
        }

        /// <summary>
        /// Get the list of modules in MSP Framework
        /// </summary>
        /// <returns>Module list of MSP Framework</returns>
        private List<IIOModule> GetMSPFrameworkModules()
        {
            // register DLL based modules
            IModuleCatalogParser dllParser = GetDllModuleCatalogParser();
            // The three sources are added in a fixed order: DLL, then XML, then generic. Any of
            // them may return null, and a null source is skipped.
            var idllmodules = dllParser.GetModules();

            // register xml based modules
            IModuleCatalogParser xmlParser = GetXAMLModuleCatalogParser();
            List<IIOModule> xmlModules = xmlParser.GetModules();

            // register generic modules
            var genericModules = GetGenericCatalogParser().GetModules();

            var allFrameworkModules = new List<IIOModule>();
            if (idllmodules != null)
            {
                allFrameworkModules.AddRange(idllmodules);
            }

            if (xmlModules != null)
            {
                allFrameworkModules.AddRange(xmlModules);
            }

            if (genericModules != null)
            {
                allFrameworkModules.AddRange(genericModules);
            }

            return allFrameworkModules;
        }

        /// <summary>
        /// Get DLL based parser
        /// </summary>
        /// <returns>DLL based parser</returns>
        protected virtual IModuleCatalogParser GetDllModuleCatalogParser()
        {
            return CatalogParserFactory.GetDllModuleCatalogParser();
        }

        /// <summary>
        /// Get XAML Parser
        /// </summary>
        /// <returns>XAML Parser</returns>
        protected virtual IModuleCatalogParser GetXAMLModuleCatalogParser()
        {
            return CatalogParserFactory.GetXAMLModuleCatalogParser();
        }

        /// <summary>
        /// Get UP module parser.
        /// </summary>
        /// <returns>UP module parser</returns>
        protected virtual IModuleCatalogParser GetUPModuleCatalogParser()
        {
            return CatalogParserFactory.GetTDBModuleCatalogParser();
        }

        /// <summary>
        /// Get generic parser
        /// </summary>
        /// <returns>generic parser</returns>
        protected virtual IModuleCatalogParser GetGenericCatalogParser()
        {
            return CatalogParserFactory.GetGenericModuleCatalogParser();
        }
        #endregion Constructor and Instance

        #region Privact Function

        /// <summary>
        /// Get IOFramework module.
        /// </summary>
        /// <param name="upModuleID">Up module ID.</param>
        /// <param name="vendorID">vendor ID.</param>
        /// <param name="prodType">Poruduct type.</param>
        /// <param name="prodCode">Product code.</param>
        /// <returns>IchannelModule object.</returns>
        protected IIOModule GetIOModule(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode)
        {
            // This overload ignores revision. It first prefers an entry flagged IsDefaultRevision,
            // then falls back to any entry that matches the identity.
            IIOModule module = null;

            if (allModules != null && allModules.Count > 0)
            {
                module = allModules.LastOrDefault(
                    x =>
                    {
                        // A non-zero UP module ID identifies a module by vendor plus UP ID only.
                        // Product type and code are then not checked.
                        if (upModuleID != null && upModuleID != 0)
                        {
                            return x.UpModuleID == upModuleID && x.VendorID == vendorID && x.IsDefaultRevision;
                        }

                        // Without a UP ID, only classic entries (UP ID null or 0) can match by
                        // vendor, type and code. Entries that carry a UP ID are excluded.
                        if (x.UpModuleID == null || x.UpModuleID == 0)
                        {
                            return x.VendorID == vendorID && x.ProductType == prodType && x.ProductCode == prodCode && x.IsDefaultRevision;
                        }

                        return false;
                    });

                if (module == null)
                {
                    // This is the fallback when no matching entry carries the default-revision
                    // flag. It takes the last match in sorted order instead.
                    module = allModules.LastOrDefault(
                        x =>
                        {
                            if (upModuleID != null && upModuleID != 0)
                            {
                                return x.UpModuleID == upModuleID && x.VendorID == vendorID;
                            }

                            if (x.UpModuleID == null || x.UpModuleID == 0)
                            {
                                return x.VendorID == vendorID && x.ProductType == prodType && x.ProductCode == prodCode;
                            }

                            return false;
                        });
                }
            }

            // A clone is returned so callers can change the module, for example by loading
            // configuration data, without touching the shared catalog entry.
            return module == null ? (IIOModule)null : module.Clone();
        }

        /// <summary>
        /// Get IOFramework module.
        /// </summary>
        /// <param name="upModuleID">Up module ID.</param>
        /// <param name="vendorID">vendor ID.</param>
        /// <param name="prodType">Poruduct type.</param>
        /// <param name="prodCode">Product code.</param>
        /// <param name="revision">Product revision(Managed format).</param>
        /// <returns>IchannelModule object.</returns>
        protected IIOModule GetIOModule(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            if (allModules == null || allModules.Count <= 0)
            {
                return null;
            }

            // FindSingleModule receives every match for the given major revision and decides among
            // several candidates.
            return Utilities.FindSingleModule(allModules.Where(
                    x =>
                    {
                        if (upModuleID != null && upModuleID != 0)
                        {
                            // For UP modules, the major revision is taken from the high byte of
                            // the word. For example, 0x0305 gives a major revision of 3.
                            return x.UpModuleID == upModuleID && x.VendorID == vendorID &&
                                   x.MajorRev == ((revision >> 0x08) & 0xFF);
                        }

                        string series;
                        byte majorRev, minorRev, buildRev;
                        // Classic modules use a series-encoded revision word, so the major
                        // revision comes from ParseSeriesRevisionWord rather than the plain high
                        // byte.
                        Utilities.ParseSeriesRevisionWord(revision, out series, out majorRev, out minorRev, out buildRev);
                        if (x.UpModuleID == null || x.UpModuleID == 0)
                        {
                            return x.VendorID == vendorID && x.ProductType == prodType && x.ProductCode == prodCode &&
                                   x.MajorRev == majorRev;
                        }

                        return false;
                    }));
        }

        #endregion

        #region IModuleCatalogManager Members

        /// <summary>
        /// Get IOFramework all modules.
        /// </summary>
        /// <param name="upModuleID">Up module ID.</param>
        /// <param name="vendorID">vendor ID.</param>
        /// <param name="prodType">Poruduct type.</param>
        /// <param name="prodCode">Product code.</param>
        /// <returns>A IChannelModule list.</returns>
        public IList<IIOModule> GetIOModules(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode)
        {
            // Returns null, not an empty list, when the catalog is empty or failed to load.
            // Callers must check for null.
            if (allModules == null || allModules.Count <= 0)
            {
                return null;
            }

            return allModules.Where(
                    x =>
                    {
                        if (upModuleID != null && upModuleID != 0)
                        {
                            return x.UpModuleID == upModuleID && x.VendorID == vendorID;
                        }

                        if (x.UpModuleID == null || x.UpModuleID == 0)
                        {
                            return x.VendorID == vendorID && x.ProductType == prodType && x.ProductCode == prodCode;
                        }

                        return false;
                    }).ToList();
        }

        /// <summary>
        /// Get the list of all modules
        /// </summary>
        /// <returns>Module list</returns>
        public List<IIOModule> GetAllModules()
        {
            var modulelist = new List<IIOModule>();
            if (allModules != null && allModules.Count > 0)
            {
                foreach (IIOModule module in allModules)
                {
                    if (module != null)
                    {
                        modulelist.Add(module);
                    }
                }
            }

            // Null entries are dropped first. EliminateDuplicateModule dereferences every element
            // and would throw on a null.
            return EliminateDuplicateModule(modulelist);
        }

        /// <summary>
        /// Eliminate duplicate module
        /// </summary>
        /// <param name="modules">Modules</param>
        /// <returns>collection of modules</returns>
        private List<IIOModule> EliminateDuplicateModule(IEnumerable<IIOModule> modules)
        {
            var upModuleDict = new Dictionary<string, IIOModule>();
            var classicModuleDict = new Dictionary<string, IIOModule>();

            // Modules whose category has neither the UP flag nor the ClassicIO flag are dropped
            // from the result entirely.
            foreach (IIOModule module in modules)
            {
                // UP modules are unique by vendor plus UP ID, and classic modules by vendor, type
                // and code. The keys come from different dictionaries, so they never collide.
                if ((module.Category & Categories.UPM) != 0)
                {
                    string key = string.Format("{0},{1}", module.VendorID, module.UpModuleID);
                    UpdateAddedModule(key, module, upModuleDict);
                }
                else if ((module.Category & Categories.expansion) != 0)
                {
                    string key = string.Format("{0},{1},{2}", module.VendorID, module.ProductType, module.ProductCode);
                    UpdateAddedModule(key, module, classicModuleDict);
                }
            }

            var resultModuleList = new List<IIOModule>();
            resultModuleList.AddRange(upModuleDict.Values);
            resultModuleList.AddRange(classicModuleDict.Values);
            // Dictionary order is not defined, so the merged result is sorted again for a stable
            // display order.
            resultModuleList.Sort((x, y) => x.CompareTo(y));

            return resultModuleList;
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="module">module</param>
        /// <param name="moduleDict">module dictionary</param>
        private void UpdateAddedModule(string key, IIOModule module, IDictionary<string, IIOModule> moduleDict)
        {
            if (moduleDict.ContainsKey(key))
            {
                // The incoming module replaces the stored one only if it sorts earlier and the
                // stored one is not the default revision. Once the default revision is stored, it
                // is never displaced.
                if (module.CompareTo(moduleDict[key]) < 0 && !moduleDict[key].IsDefaultRevision)
                {
                    moduleDict[key] = module;
                }
            }
            else
            {
                moduleDict.Add(key, module);
            }
        }

        /// <summary>
        /// Get the list of modules in MSP Framework
        /// </summary>
        /// <returns>Module list.</returns>
        public List<IIOModule> GetIOFrameworkModules()
        {
            var modulelist = new List<IIOModule>();
            if (mspFrameworkModules != null && mspFrameworkModules.Count > 0)
            {
                foreach (IIOModule module in mspFrameworkModules)
                {
                    if (module != null)
                    {
                        modulelist.Add(module);
                    }
                }
            }

            return EliminateDuplicateModule(modulelist);
        }

        /// <summary>
        /// Get IOFramework module
        /// </summary>
        /// <param name="upModuleID">Up module ID.</param>
        /// <param name="vendorID">vendor ID.</param>
        /// <param name="prodType">Poruduct type.</param>
        /// <param name="prodCode">Product code.</param>
        /// <param name="revision">Product revision(Managed format).</param>
        /// <param name="dataAccessor">Data accessor.</param>
        /// <returns>IChannelModule object.</returns>
        public IIOModule GetIOModule(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, IConfigDataAccessor dataAccessor)
        {
            // Revision-specific lookup, which may return null when no single match is found.
            // Configuration data is loaded only into the returned clone.
            IIOModule channelModule = GetIOModule(upModuleID, vendorID, prodType, prodCode, revision);

            // Assumes every catalog module also implements IIOModuleEx. Any other type would throw
            // a NullReferenceException on the cast result.
            if (channelModule != null && dataAccessor != null)
            { 
                (channelModule as IIOModuleEx).UpdateModuleConfigurationData(dataAccessor);
            }

            return channelModule;
        }

        /// <summary>
        /// Get assembly value of DLL module.
        /// </summary>
        /// <param name="upModuleID">Up module ID.</param>
        /// <param name="vendorID">vendor ID.</param>
        /// <param name="prodType">Poruduct type.</param>
        /// <param name="prodCode">Product code.</param>
        /// <param name="revision">product revision(Managed format).</param>
        /// <returns>An assembly string.</returns>
        public string GetAssemblyValue(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            IIOModule module = GetIOModule(upModuleID, vendorID, prodType, prodCode, revision);
            if (module != null)
            {
                IDLLIOModule dllModule = module as IDLLIOModule;
                if (dllModule != null)
                {
                    return dllModule.AssemblyName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Get module profile page.
        /// </summary>
        /// <param name="upModuleID">Up module ID.</param>
        /// <param name="vendorID">Vendor ID.</param>
        /// <param name="prodType">Product type.</param>
        /// <param name="prodCode">Product code.</param>
        /// <param name="revision">Product revision(Managed format).</param>
        /// <returns>XML page path in the file system.</returns>
        public string GetModuleProfilePath(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            IIOModule module = GetIOModule(upModuleID, vendorID, prodType, prodCode, revision);

            if (module != null)
            {
                XAMLIOModule xamlIOModule = module as XAMLIOModule;
                // Only XML-defined modules have a profile path. Modules from other sources give an
                // empty string, just as a failed lookup does.
                return xamlIOModule == null ? string.Empty : xamlIOModule.ModuleProfilePath;
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Get page manager class's value of DLL module.
        /// </summary>
        /// <param name="upModuleID">Up module ID.</param>
        /// <param name="vendorID">vendor ID.</param>
        /// <param name="prodType">Poruduct type.</param>
        /// <param name="prodCode">Product code.</param>
        /// <param name="revision">Product revision(Managed format).</param>
        /// <returns>An assembly string.</returns>
        public string GetClassValue(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            IIOModule module = GetIOModule(upModuleID, vendorID, prodType, prodCode, revision);
            if (module != null)
            {
                IDLLIOModule dllModule = module as IDLLIOModule;
                if (dllModule != null)
                {
                    return dllModule.PageMgrClassName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Get the module catalog information.
        /// </summary>
        /// <param name="upModuleID">Up module ID.</param>
        /// <param name="vendorID">Vendor ID.</param>
        /// <param name="prodType">Product type.</param>
        /// <param name="prodCode">Product code.</param>
        /// <returns>IchannelModule intance.</returns>
        public string GetModuleCatalog(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode)
        {
            // Uses the revision-free lookup so that a name can still be shown for a revision the
            // catalog does not list.
            IIOModule module = GetIOModule(upModuleID, vendorID, prodType, prodCode);

            if (module != null)
            {
                return module.CatalogName;
            }
            else
            {
                string unknownModule = string.Empty;

                // For UP modules, the placeholder name also carries the module ID and vendor so
                // that the user can identify the unknown device.
                if (upModuleID != null && upModuleID.Value != 0)
                {
                    unknownModule = String.Format("{0} {1}:{2} {3}:{4} ", Resource.CatalogMgrUnknownModule, Resource.CatalogMgrModuleID, upModuleID.Value, Resource.CatalogMgrVendor, vendorID);
                }
                else
                {
                    unknownModule = Resource.CatalogMgrUnknownModule;
                }

                return unknownModule;
            }
        }

        /// <summary>
        /// Get the module config page set info
        /// </summary>
        /// <param name="upModuleID">Up module ID.</param>
        /// <param name="vendorID">Vendor ID.</param>
        /// <param name="prodType">Product type.</param>
        /// <param name="prodCode">Product code.</param>
        /// <param name="revision">Product revision(Managed format).</param>
        /// <param name="lcid">LCID of language used for config page.</param>
        /// <returns>a sorted list of ModulePageInfo</returns>
        public SortedList<int, ModulePageInfo> GetConfigPageInfoSet(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, int lcid)
        {
            IIOModule module = GetIOModule(upModuleID, vendorID, prodType, prodCode, revision);

            if (module != null)
            {
                return (module as IIOModuleEx).GetConfigPageInfoSet(lcid);
            }

            string title = Resource.CatalogMgrUnknownModule;

            // For an unknown module, a single placeholder page is returned under key 0, so callers
            // always receive at least one page.
            return new SortedList<int, ModulePageInfo> { { 0, new ModulePageInfo(CommDefs.UnknownMoudlePageID, title, "Coll_RACD_acf.ctrlcfg_CCW.expansion_io_parameters", true) } };
        }

        /// <summary>
        /// Get the module default config data out of IOFrameWork.
        /// </summary>
        /// <param name="upModuleID">Up module ID.</param>
        /// <param name="vendorID">Vendor ID.</param>
        /// <param name="prodType">Product type.</param>
        /// <param name="prodCode">Product code.</param>
        /// <param name="revision">Product revision(Managed format).</param>
        /// <returns>Byte array of module default config data.</returns>
        public byte[] GetModuleConfigData(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            var module = GetIOModule(upModuleID, vendorID, prodType, prodCode, revision);

            if (module != null)
            {
                return (module as IIOModuleEx).GetDefaultConfigData();
            }

            // Callers must handle null here. Unlike the string getters, this method has no empty
            // fallback.
            return null;
        }

        /// <summary>
        /// Gets the Module image.
        /// </summary>
        /// <param name="upModuleID">Up module ID.</param>
        /// <param name="vendorID">Vendor ID.</param>
        /// <param name="prodType">Product type.</param>
        /// <param name="prodCode">Product code.</param>
        /// <param name="revision">Product revision(Managed format).</param>
        /// <returns>Image object.</returns>
        public Image GetModuleImage(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision)
        {
            var module = GetIOModule(upModuleID, vendorID, prodType, prodCode, revision);
            if (module != null)
            {
                return module.ModuleImage;
            }
            else
            {
                // return a default image.
                return Resource.UnknownExpModule;
            }
        }

        #endregion
    }
}
