/*
 * Wraps a module definition read from a XAML profile. The constructor builds an inner IOModule
 * from the catalog info, profile module, page manager and profile folder, and keeps the profile
 * path and the profile's feature page definitions beside it. GetConfigPageInfoSet asks the global
 * module keeper for the controller's catalog name and firmware version. It picks the first
 * matching feature page definition and localizes each tab title through the page manager's
 * resource manager. Clone and UpdateModuleInfo carry the profile path and feature page list
 * between instances. Almost every other member is a null-guarded pass-through to the inner module.
 */
using SELDALOR.DataAccessor;
using SELDALOR.MSP.ModuleProfileLoader.Base;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;
using SELDALOR.MSP.XamlConfig.Base;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using log4net;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Catalog and I/O data come from an inner IIOModule built from the profile; this class adds
    /// the profile path, the feature page list and the tab list filtered by controller model and
    /// firmware. Nearly every member forwards to the inner module and returns a neutral value
    /// (null, 0, empty string, false, Categories.none) when it is absent.
    /// </summary>
    public class XAMLIOModule : IXAMLIOModule, IIOModuleEx, IIOModule, IModuleCatalogInfo, IComparable<IIOModule>
    {
        /// <summary>
        /// Help topic used for the General tab, and for feature tabs without their own topic. It
        /// applies only when the inner module has no help file and IsUPModule returns true.
        /// </summary>
        private const string generalMSPModuleHelp = @"Coll_RACD_Modular_Support_Plug_In_Modules";
        private string moduleProfilePath_;
        /// <summary>
        /// Feature page definitions from the profile; GetFeaturePageDef picks at most one of them
        /// for the current controller. UpdateModuleInfo replaces the whole list, and clones share
        /// it by reference.
        /// </summary>
        private List<IFeaturePageDef> moduleFeaturePages_;
        /// <summary>
        /// Assigned in the constructor through InitializeBasicModuleInfo. It is cast to IOModule
        /// wherever the profile module, profile folder or page manager must be read back.
        /// </summary>
        private IIOModuleEx ioModule;

        /// <summary>
        /// For debug purpose only.
        /// </summary>
        /// <returns>A string which descripts this class.</returns>
        public override string ToString()
        {
            // When there is no inner module, this gives an empty string.
            return CatalogName;
        }

        /// <summary>
        /// Constructor of XAMLIOModule
        /// </summary>
        /// <param name="catalogInfo">the catalog information of the module</param>
        /// <param name="xamlModule">The module information read from the profile.</param>
        /// <param name="moduleProfileFolder">The root folder of the module profile.</param>
        /// <param name="moduleProfilePath">The path of the module profile.</param>
        /// <param name="moduleConfigPageMg">The module configuration page manager.</param>
        public XAMLIOModule(IModuleCatalogInfo catalogInfo, IXamlModule xamlModule, string moduleProfileFolder, string moduleProfilePath, IModuleConfigPageMgr moduleConfigPageMg)
        {
            // The profile path and feature page list are kept here rather than in the inner
            // module. xamlModule is dereferenced directly, so it must not be null.
            moduleProfilePath_ = moduleProfilePath;
            moduleFeaturePages_ = xamlModule.FeaturePages;
            InitializeBasicModuleInfo(catalogInfo, xamlModule, moduleConfigPageMg, moduleProfileFolder);
        }

        /// <summary>
        /// Load module information from the XAML module profile and then create an IO module corresponding to the XAML module profile.
        /// </summary>
        /// <param name="catalogInfo">the catalog information of the module</param>
        /// <param name="module">Interface of the XAML module profile.</param>
        /// <param name="configMgr">The XAML module resource manager.</param>
        /// <param name="moduleProfileFolder">The root folder of the module profile.</param>
        private void InitializeBasicModuleInfo(IModuleCatalogInfo catalogInfo, IModule module, IModuleConfigPageMgr configMgr, string moduleProfileFolder)
        {
            // The inner IOModule keeps the page manager, profile module and profile folder.
            // GetResourceManager and Clone later read them back from it.
            ioModule = new IOModule(catalogInfo, module, configMgr, moduleProfileFolder);
        }

        /// <summary>
        /// One logger is shared by all instances.
        /// </summary>
        private static ILog logger_ = LogManager.GetLogger(typeof(XAMLIOModule));

        /// <summary>
        /// Retrieve the CultureInfo from lcid.
        /// If error occurs, use the default US English.
        /// </summary>
        /// <param name="lcid">Culture info in Microsoft locale ID (LCID).</param>
        /// <returns>CultureInfo of the desired culture.</returns>
        private CultureInfo GetCultureInfo(int lcid)
        {
            CultureInfo ci = null;
            try
            {
                // An LCID that .NET does not recognize throws CultureNotFoundException. That
                // exception is logged under the GetConfigPageInfoSet label (its only caller) and
                // replaced by 0x0409. Other exception types are not caught here.
                ci = new CultureInfo(lcid);
            }
            catch (CultureNotFoundException ce)
            {
                logger_.ErrorFormat("XAMLIOModule.GetConfigPageInfoSet: {0}", ce.Message);
                ci = new CultureInfo(0x0409);   // default English
            }
            return ci;
        }

        public string ModuleProfilePath
        {
            get { return moduleProfilePath_; }
        }

        public List<IFeaturePageDef> FeaturePages
        {
            // Returns the stored list itself, so a caller that modifies it changes which
            // definition this module selects.
            get { return moduleFeaturePages_; }
        }

        /// <summary>
        /// Get the corresponding configuration page pair (pageID, pageName) with the language.
        /// </summary>
        /// <param name="lcid">the language id to retrieve strings.</param>
        /// <returns>List of Module Page info</returns>
        public SortedList<int, ModulePageInfo> GetConfigPageInfoSet(int lcid)
        {
            // The resource manager and the module keeper service must both be available. If either
            // is missing, the result is null rather than a list holding only the General tab.
            IXAMLModuleResourceMgr resourceMgr = GetResourceManager();
            if (resourceMgr == null)
            {
                return null;
            }

            if (GetModuleKeeper() == null)
            {
                return null;
            }

            // The key is the display order of the tab, and values are added in ascending order.
            SortedList<int, ModulePageInfo> tabPageInfos = new SortedList<int, ModulePageInfo>(); // < page order, page info >
            // The General tab's help topic is the inner module's help file. If that is blank and
            // the module is a UP module, the general plug-in topic is used instead. Example: a
            // blank HelpFile with a null UpModuleID leaves the topic blank.
            string mspModuleHelpTopic = ((IIOModule)ioModule).HelpFile;
            if (string.IsNullOrWhiteSpace(mspModuleHelpTopic) && IsUPModule())
            {
                mspModuleHelpTopic = generalMSPModuleHelp;
            }
            int i = 0;
            // The General tab always takes order 0, with an empty title and its flag set to true.
            // Feature tabs follow from 1.
            tabPageInfos.Add(i++, new ModulePageInfo(CommDefs.GeneralPageID, string.Empty, mspModuleHelpTopic, true));

            // When no definition matches the controller, or the matching one has no layouts, only
            // the General tab is returned.
            IList<IPageLayoutDef> moduleFeaturePageLayoutList = GetFeaturePageList();
            if (moduleFeaturePageLayoutList == null
                || !moduleFeaturePageLayoutList.Any())
            {
                return tabPageInfos;
            }

            // The culture is resolved only once there are feature tab titles to look up.
            CultureInfo ci = GetCultureInfo(lcid);
            foreach (IPageLayoutDef pageLayout in moduleFeaturePageLayoutList)
            {
                // Layouts embedded in the General page get no tab and use no order number, so the
                // orders stay contiguous. Example: layouts A (embedded), B and C give B order 1
                // and C order 2.
                if (!pageLayout.EmbededInGeneralPage)
                {
                    // FeaturePageName serves as the resource key for the localized tab title.
                    string tabPageTitle = resourceMgr.GetString(pageLayout.FeaturePageName, ci);
                    // A layout's own help topic wins. Otherwise the tab inherits the topic chosen
                    // for the General tab.
                    string moduleHelpTopic = !string.IsNullOrWhiteSpace(pageLayout.HelpTopic) ? pageLayout.HelpTopic : mspModuleHelpTopic;
                    tabPageInfos.Add(i++, new ModulePageInfo(pageLayout.FeaturePageID, tabPageTitle, moduleHelpTopic, false)); // others page orders use 1, 2, ...
                }
            }

            return tabPageInfos;
        }

        /// <summary>
        /// Reaches the resource manager through the inner IOModule's page manager. The result is
        /// null when the inner module is not an IOModule, when the manager or its ResourceMgr is
        /// missing, or when the ResourceMgr is not an IXAMLModuleResourceMgr.
        /// </summary>
        private IXAMLModuleResourceMgr GetResourceManager()
        {
            IOModule module = ioModule as IOModule;
            if (module == null)
            {
                return null;
            }

            IModuleConfigPageMgr moduleConfigPageMgr = module.ModuleConfigPageMgr;
            if (moduleConfigPageMgr == null
                || moduleConfigPageMgr.ResourceMgr == null)
            {
                return null;
            }

            return moduleConfigPageMgr.ResourceMgr as IXAMLModuleResourceMgr;
        }

        private bool IsUPModule()
        {
            // Gives false when the inner module reports no UP module ID; otherwise PPICDConstants
            // decides.
            if (UpModuleID.HasValue)
            {
                return PPICDConstants.IsUPModule(UpModuleID.Value);
            }
            return false;
        }

        private IList<IPageLayoutDef> GetFeaturePageList()
        {
            // Gives the layouts of the selected definition, or null when none matches.
            IFeaturePageDef moduleFeaturePage = GetFeaturePageDef();
            if (moduleFeaturePage != null)
            {
                return moduleFeaturePage.FeaturePages;
            }

            return null;
        }

        private IFeaturePageDef GetFeaturePageDef()
        {
            IModuleKeeper moduleKeeper = GetModuleKeeper();
            // The controller's catalog name and firmware version are read before the stored list
            // is checked, so the keeper is queried even when there are no definitions.
            String catalogName = moduleKeeper.GetControllerCatalogName();
            Version fwOSVersion = moduleKeeper.GetControllerFWOSVersion();
            if (moduleFeaturePages_ == null
                || !moduleFeaturePages_.Any())
            {
                return null;
            }

            // Gives the first definition in list order whose non-blank CatalogName occurs anywhere
            // in the controller catalog name and whose firmware bounds admit the controller
            // version. The match is by substring, so a definition named "X10" matches both a
            // controller "X10-24" and a controller "X100".
            return moduleFeaturePages_.Where((featurePageDef) =>
            {
                return !string.IsNullOrWhiteSpace(featurePageDef.CatalogName)
                       && catalogName.Contains(featurePageDef.CatalogName)
                       && IsFWOSInRange(fwOSVersion, featurePageDef);
            }).FirstOrDefault();
        }

        private IModuleKeeper GetModuleKeeper()
        {
            // The service is fetched from the CCWSingleton provider on every call. A null result
            // passes through the cast as null. A provider of another type makes the cast throw
            // InvalidCastException.
            return (IModuleKeeper)CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_IOModuleKeeper);
        }

        private static bool IsFWOSInRange(Version fwOSVersion,
                                          IFeaturePageDef moduleFeaturePage)
        {
            // A null definition is never in range.
            if (moduleFeaturePage == null)
            {
                return false;
            }

            Version fwOSMin = moduleFeaturePage.FWOSMin;
            Version fwOSMax = moduleFeaturePage.FWOSMax;

            bool hasMinFWOSVersion = false;
            bool hasMaxFWOSVersion = false;

            // Only the Major parts are compared, and both bounds are inclusive. A definition
            // missing FWOSMin or FWOSMax never matches, because the flag for the missing bound
            // stays false. Example: controller 12.3 with min 10.0 and max 12.0 is in range; with
            // max 11.5 it is not, since 12 > 11.
            if (fwOSMin != null)
            {
                hasMinFWOSVersion = fwOSVersion.Major.CompareTo(fwOSMin.Major) >= 0;
            }

            if (fwOSMax != null)
            {
                hasMaxFWOSVersion = fwOSVersion.Major.CompareTo(fwOSMax.Major) <= 0;
            }

            return hasMinFWOSVersion && hasMaxFWOSVersion;
        }

        #region IIOModule Members

        /// <summary>
        /// The IIOModule members from here forward to the inner module. When it is absent, queries
        /// return null, false or an empty Guid, and updates do nothing.
        /// </summary>
        public string GetModuleDescription(int lcid)
        {
            if (ioModule == null)
            {
                return null;
            }

            return ioModule.GetModuleDescription(lcid);
        }

        public string GetPageClassNameWithPageID(Guid pageID)
        {
            if (ioModule == null)
            {
                return null;
            }

            return ioModule.GetPageClassNameWithPageID(pageID);
        }

        public Guid GetDefaultPageGuid()
        {
            if (ioModule == null)
            {
                return Guid.Empty;
            }

            return ioModule.GetDefaultPageGuid();
        }

        /// <summary>
        /// Allows the UI to get the initial default configuration data
        /// </summary>
        public byte[] GetDefaultConfigData()
        {
            if (ioModule == null)
            {
                return null;
            }

            // The array comes straight from the inner module; this class makes no copy.
            return ioModule.GetDefaultConfigData();
        }

        public bool IsSupportedSlot(int slot)
        {
            if (ioModule == null)
            {
                return false;
            }

            return ioModule.IsSupportedSlot(slot);
        }

        public bool IsSupportedController(string controllerType)
        {
            if (ioModule == null)
            {
                return false;
            }

            return ioModule.IsSupportedController(controllerType);
        }

        /// <summary>
        /// Check if module type matches
        /// </summary> 
		public bool ModuleTypeEquals(IIOModule module)
        {
            if (ioModule == null)
            {
                return false;
            }

            return ioModule.ModuleTypeEquals(module);
        }

        /// <summary>
        /// Updates the configuration data of the module so that it matches the actual configuration data
        /// </summary>
        public void UpdateModuleConfigurationData(IIOModule module)
        {
            if (ioModule != null)
            {
                // This overload takes the values from another module; the next one takes them from
                // a data accessor. Both do nothing when there is no inner module.
                ioModule.UpdateModuleConfigurationData(module);
            }                
        }

        public void UpdateModuleConfigurationData(IConfigDataAccessor dataAccessor)
        {
            if (ioModule != null)
            {
                ioModule.UpdateModuleConfigurationData(dataAccessor);
            }
        }

        /// <summary>
        /// Clone an XAMLIOModule itself.
        /// </summary>
        /// <returns>an identical module.</returns>
        public IIOModule Clone()
        {
            // Builds a new XAMLIOModule from the parts the inner IOModule holds (profile module,
            // profile folder, page manager), plus this instance's CatalogInfo and profile path.
            // When the inner module is not an IOModule, those parts are passed as null.
            IOModule ioModuleMSP = ioModule as IOModule;
            IXamlModule xamlModule = (ioModuleMSP == null) ? null : ioModuleMSP.Module as IXamlModule;
            string profileFolder = (ioModuleMSP == null) ? null : ioModuleMSP.ProfileFolderPath;
            IModuleConfigPageMgr moduleConfigPageMg = (ioModuleMSP == null) ? null : ioModuleMSP.ModuleConfigPageMgr;

            XAMLIOModule clonedModule = new XAMLIOModule(CatalogInfo, xamlModule, profileFolder, moduleProfilePath_, moduleConfigPageMg);
            // This overrides the list the constructor took from the profile module. The clone
            // therefore shares this instance's current list, including one installed by
            // UpdateModuleInfo.
            clonedModule.moduleFeaturePages_ = moduleFeaturePages_;
            return clonedModule;
        }

        /// <summary>
        /// Each Update method below writes straight through to the inner module and is a no-op when
        /// it is absent. This class keeps no copy of these values.
        /// </summary>
        public void UpdateIsOptionalModule(bool isOptionalModule)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateIsOptionalModule(isOptionalModule);
        }

        public void UpdateVendorID(UInt16 vendorID)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateVendorID(vendorID);
        }

        public void UpdateProductType(UInt16 prodType)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateProductType(prodType);
        }

        public void UpdateProductCode(UInt16 prodCode)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateProductCode(prodCode);
        }

        public void UpdateRevision(UInt16 revision)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateRevision(revision);
        }

        public void UpdateUpModuleID(UInt16? upModuleID)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateUpModuleID(upModuleID);
        }

        public void UpdateDefConfigData(IConfigDataAccessor configData)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateDefConfigData(configData);
        }

        public void UpdateImage(Image image)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateImage(image);
        }

        public void UpdateCatalogName(string catalogName)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateCatalogName(catalogName);
        }

        public void UpdateModuleID(byte moduleID)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateModuleID(moduleID);
        }

        public void UpdateNumOfInputs(byte numOfInputs)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateNumOfInputs(numOfInputs);
        }

        public void UpdateNumOfOutputs(byte numOfOutputs)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateNumOfOutputs(numOfOutputs);
        }

        public void UpdateNumOfConfigWords(byte numOfConfigWords)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateNumOfConfigWords(numOfConfigWords);
        }

        public void UpdateNumOfStatus(byte numOfStatus)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateNumOfStatus(numOfStatus);
        }

        public void UpdateNumOfControls(byte numOfControls)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateNumOfControls(numOfControls);
        }

        public void UpdateStatusOffset(byte offset)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateStatusOffset(offset);
        }

        public void UpdateControlOffset(byte offset)
        {
            if (ioModule == null)
            {
                return;
            }

            ioModule.UpdateControlOffset(offset);
        }

        public void UpdateModuleInfo(IIOModule src)
        {
            // Only sources that implement IXAMLIOModule are accepted. Any other source changes
            // nothing, not even the inner module.
            IXAMLIOModule xamlModuleSrc = src as IXAMLIOModule;
            if (xamlModuleSrc == null)
            {
                return;
            }

            // The profile path and the feature page list are taken over by reference before the
            // inner module copies the remaining information from the same source.
            moduleProfilePath_ = xamlModuleSrc.ModuleProfilePath;
            moduleFeaturePages_ = xamlModuleSrc.FeaturePages;
            if (ioModule != null)
            {
                ioModule.UpdateModuleInfo(src);
            }
        }

        #endregion IIOModule Members

        #region IModuleCatalogInfo Members

        public IModuleCatalogInfo CatalogInfo
        {
            get
            {
                // A new ModuleCatalogInfo is built on every read from four inner values: catalog
                // name, category, description and icon. Two reads are never the same object, and
                // the result is null without an inner module.
                IModuleCatalogInfo moduleCatalogInfo = null;

                if (ioModule != null)
                {
                    moduleCatalogInfo = new ModuleCatalogInfo(ioModule.CatalogName, ioModule.Category, ioModule.Description, ioModule.ModuleIcon);
                }

                return moduleCatalogInfo;
            }
        }

        public Version ModuleProfileVersion
        {
            get
            {
                // The catalog properties from here read through to the inner module. When it is
                // absent, they fall back to 0, null, false, an empty string or Categories.none,
                // depending on the type.
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.ModuleProfileVersion;
            }
        }

        public Version MinCCWVersion
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.MinCCWVersion;
            }
        }

        public Version MinFWOSVersion
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.MinFWOSVersion;
            }
        }

        public UInt16 ModuleType
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.ModuleType;
            }
        }

        public UInt16? UpModuleID
        {
            get
            {
                // Nullable. IsUPModule treats null as "not a UP module", which in turn decides
                // whether GetConfigPageInfoSet uses the general help topic.
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.UpModuleID;
            }
        }

        public bool IsOptionalModule
        {
            get
            {
                if (ioModule == null)
                {
                    return false;
                }

                return ioModule.IsOptionalModule;
            }
        }

        public UInt16 VendorID
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.VendorID;
            }
        }

        public UInt16 ProductType
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.ProductType;
            }
        }

        public UInt16 ProductCode
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.ProductCode;
            }
        }

        public string CatalogName
        {
            get
            {
                if (ioModule == null)
                {
                    return string.Empty;
                }

                return ioModule.CatalogName;
            }
        }

        public string Description
        {
            get
            {
                if (ioModule == null)
                {
                    return string.Empty;
                }

                return ioModule.Description;
            }
        }

        public Categories Category
        {
            get
            {
                if (ioModule == null)
                {
                    return Categories.none;
                }

                return ioModule.Category;
            }
        }

        public Byte ModuleID
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.ModuleID;
            }
            // The setter goes through UpdateModuleID, so assigning ModuleID and calling
            // UpdateModuleID have the same effect; it does nothing without an inner module.
            set
            {
                if (ioModule != null)
                {
                    ioModule.UpdateModuleID(value);
                }
            }
        }

        public UInt16 ModuleRevision
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.ModuleRevision;
            }
        }

        public UInt16 MajorRev
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.MajorRev;
            }
        }

        public UInt16 MinorRev
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.MinorRev;
            }
        }

        public string Series
        {
            get
            {
                if (ioModule == null)
                {
                    return string.Empty;
                }

                return ioModule.Series;
            }
        }

        public string DeviceKey
        {
            get
            {
                if (ioModule == null)
                {
                    return string.Empty;
                }

                return ioModule.DeviceKey;
            }
        }

        public bool IsDefaultRevision
        {
            get
            {
                if (ioModule == null)
                {
                    return false;
                }

                return ioModule.IsDefaultRevision;
            }
        }

        public Byte InputDataCount
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.InputDataCount;
            }
        }

        public Byte NumOfInputs
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.NumOfInputs;
            }
        }

        public Byte InputsOffset
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.InputsOffset;
            }
        }

        public Byte NumOfInputConfigGrps
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.NumOfInputConfigGrps;
            }
        }

        public Byte OutputDataCount
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.OutputDataCount;
            }
        }

        public Byte NumOfOutputs
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.NumOfOutputs;
            }
        }

        public Byte OutputsOffset
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.OutputsOffset;
            }
        }

        public Byte NumOfOutputConfigGrps
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.NumOfOutputConfigGrps;
            }
        }

        public Byte NumOfStatus
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.NumOfStatus;
            }
        }

        public Byte StatusOffset
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.StatusOffset;
            }
        }

        public Byte NumOfControls
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.NumOfControls;
            }
        }

        public Byte ControlOffset
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.ControlOffset;
            }
        }

        public Byte NumOfConfigData
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.NumOfConfigData;
            }
        }

        public Byte NumOfUnusedInputs
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.NumOfUnusedInputs;
            }
        }

        public Byte NumOfUnusedOutputs
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.NumOfUnusedOutputs;
            }
        }

        /// <summary>
        /// Returns the inner module's accessor itself, not a copy.
        /// </summary>
        public IConfigDataAccessor DataAccessor
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.DataAccessor;
            }
        }

        public int UISupport
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.UISupport;
            }
        }

        public Image ModuleImage
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.ModuleImage;
            }
        }

        public Image ModuleIcon
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.ModuleIcon;
            }
        }

        public List<string> TargetFamilies
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.TargetFamilies;
            }
        }

        public List<string> TargetExceptions
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.TargetExceptions;
            }
        }

        public string UDFBLibrary
        {
            get
            {
                if (ioModule == null)
                {
                    return string.Empty;
                }

                return ioModule.UDFBLibrary;
            }
        }

        public string HelpFile
        {
            // GetConfigPageInfoSet reads this value from the inner module directly when it chooses
            // the General tab's help topic.
            get
            {
                if (ioModule == null)
                {
                    return string.Empty;
                }

                return ioModule.HelpFile;
            }
        }

        public UInt16 SupportedSlots
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.SupportedSlots;
            }
        }

        public List<UInt16> CipClass
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.CipClass;
            }
        }

        public string ModuleImageName
        {
            get
            {
                if (ioModule == null)
                {
                    return string.Empty;
                }

                return ioModule.ModuleImageName;
            }
        }

        public string ModuleIconName
        {
            get
            {
                if (ioModule == null)
                {
                    return string.Empty;
                }

                return ioModule.ModuleIconName;
            }
        }

        public ICompanyInfo CompanyInfo
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.CompanyInfo;
            }
        }

        public string VendorName
        {
            // Unlike the other string properties here, this one falls back to null rather than an
            // empty string.
            get
            {
                if (ioModule == null)
                {
                    return null;
                }

                return ioModule.VendorName;
            }
        }

        public UInt16 MaxNumInSlots
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }

                return ioModule.MaxNumInSlots;
            }
        }

        #endregion IModuleCatalogInfo Members

        #region IComparable<IIOModule> Members

        /// <summary>
        /// Ordering is left to the inner module, which must implement IComparable&lt;IIOModule&gt;
        /// or the cast throws. Without an inner module, this instance always compares as less than
        /// other.
        /// </summary>
        public int CompareTo(IIOModule other)
        {
            if (ioModule == null)
            {
                return -1;
            }

            return ((IComparable<IIOModule>)ioModule).CompareTo(other);
        }

        #endregion IComparable<IIOModule> Members
    }
}
