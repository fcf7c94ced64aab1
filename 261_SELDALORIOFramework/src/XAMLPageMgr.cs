/*
 * Builds configuration pages for a dynamically loaded I/O module from XAML layouts described in a
 * module profile XML file, and checks the module's configuration data against the data sources
 * those pages bind to. The profile path kept by the base class drives everything: its folder holds
 * the layouts, the data source files and Resources.xml. InitializeModuleProfileMgr must have
 * produced moduleProfileMgr before any lookup can find the module or its feature page definition;
 * until then those lookups return null. CreateConfigPageInstance returns either the general page,
 * which can hold one embedded feature page, or a standalone feature page. Each is wrapped in a
 * WinForms container hosting WPF content, with scroll extents set from its size. Validate groups
 * feature pages by data source file, loads and validates each data source, and reports each error
 * once for every page of that file whose XAML binds to the failing source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
using System.Text;
using SELDALOR.DataAccessor;
using SELDALOR.MSP.ModuleProfileLoader.Base;
using SELDALOR.MSP.XamlConfig;
using SELDALOR.MSP.Utilities;
using SELDALOR.MSP.XamlConfig.Base;
using SELDALOR.IOFramework.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using SELDALOR.MSP.Exception;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Provides XAML based configuration UI for 
    /// dynamically loaded I/O modules
    /// </summary>
    internal class XAMLPageMgr : ConfigPageMgrBase, IModuleConfigDataValidation
    {
        public XAMLPageMgr(string moduleProfileFullPath, IIOModuleManager moduleMgr, IIOModule module)
            : base(moduleMgr, module, moduleProfileFullPath)
        {
        }

        /// <summary>
        /// The general page ID always gets the general page. Any other ID must match a feature page
        /// that is not embedded in the general page and has a layout file, else null is returned.
        /// The catalogName and fwOSVersion arguments are not read here; the catalog and firmware
        /// filter comes from the module keeper inside GetFeaturePageList.
        /// </summary>
        protected override IConfigPage CreateConfigPageInstance(Guid pageID, string catalogName, Version fwOSVersion)
        {
            // general page
            if (pageID == CommDefs.GeneralPageID)
            {
                return CreateGeneralPage();
            }

            // others
            var featurePagesOfModuleFormat = GetFeaturePageList();
            if (featurePagesOfModuleFormat == null || (!featurePagesOfModuleFormat.Any()))
            {
                return null;
            }
            var currentFeaturePage =
                featurePagesOfModuleFormat.Where(
                    featurePage => featurePage.FeaturePageID == pageID && !featurePage.EmbededInGeneralPage).
                    FirstOrDefault();

            if (currentFeaturePage == null || currentFeaturePage.FeaturePageLayout == null)
            {
                return null;
            }
            // Layout names in the profile are relative to the folder of the module profile file.
            var featurePageFullPath = Path.Combine(GetModuleParentPath(), currentFeaturePage.FeaturePageLayout);
            return CreateConfigPage(currentFeaturePage.FeaturePageID, currentFeaturePage.FeaturePageName, featurePageFullPath);
        }

        protected override IModuleResourceMgr InitializeResourceManager()
        {
            return new XAMLResManager(GetModuleParentPath());
        }

        /// <summary>
        /// loads io module profile
        /// </summary>
        protected override void InitializeModuleProfileMgr()
        {
            // A blank path or a missing file leaves moduleProfileMgr null, so later lookups return
            // null instead of failing. Any load or parse error is wrapped in a CCWException whose
            // message names the profile path.
            try
            {
                if (string.IsNullOrEmpty(ModuleProfilePath))
                {
                    return;
                }
                if (!File.Exists(ModuleProfilePath))
                {
                    return;
                }
                XElement moduleProfileEle = XElement.Load(ModuleProfilePath);                
                moduleProfileMgr = new XAMLModuleProfileMgr(moduleProfileEle, this, ModuleProfilePath);
            }
            catch (Exception e)
            {
                throw new CCWException(string.Format(Resource.InitXAMLModuleProfileMgrFailedMessage, ModuleProfilePath),
                                       e);
            }
        }

        /// <summary>
        /// get whether the io module is a UPIO
        /// </summary>
        /// <returns></returns>
        public override bool IsUPModule()
        {
            // True only when a UP module ID is present and the device metadata classifies it as a
            // UP module.
            return (upModuleId.HasValue) && TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.PPICDConstants.IsUPModule(upModuleId.Value);
        }

        /// <summary>
        /// get whether the io module is a UPIO module by check periphery information
        /// </summary>
        /// <returns></returns>
        public override bool IsUPIOModule()
        {
            return (upModuleId.HasValue) && TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.PPICDConstants.IsUPIO(upModuleId.Value);
        }

        /// <summary>
        /// get whether the io module is expansion IO module
        /// </summary>
        /// <returns></returns>
        public override bool IsExpansionModule()
        {
            // With no UP module ID the module counts as expansion I/O. With an ID, it counts as
            // expansion I/O only if the ID equals the invalid physical ID.
            if (upModuleId.HasValue)
            {
                return (upModuleId == TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.PPICDConstants.ModulePhysicalID_INVALID);
            }
            return true;
        }

        /// <summary>
        /// Retrieve the error message of the data source associated with each feature page of module  
        /// </summary>
        /// <param name="slotId"></param>
        /// <returns></returns>
        public List<string> Validate(ushort slotId)
        {
            //Get module object and condif data accessor by slot
            var moduleKeeper = GetModuleKeeper();
            // The slot is resolved to a UPM module ID, then to that module's config data accessor.
            // Each returned string is either a bare error for a page embedded in the general page,
            // or "error|pageGuid" for a standalone page.
            var moduleID = GetModuleID(moduleKeeper, slotId);
            var dataAccessor = GetDataAccessor(moduleKeeper, moduleID);

            return DoValidate(GetDataSourceFeaturePagesDict(moduleKeeper), dataAccessor);
        }

        /// <summary>
        /// Resources.xml in the module folder supplies the package resources the data sources are
        /// loaded with. A XamlConfigDataStructException for one file is caught so the remaining
        /// files are still validated, and that file contributes no errors. Other exceptions
        /// propagate to the caller.
        /// </summary>
        private List<string> DoValidate(IDictionary<string, IList<IPageLayoutDef>> dataSourceFeaturePagesDict,IConfigDataAccessor dataAccessor)
        {
            //Load package resource
            var resFile = Path.Combine(GetModuleParentPath(), "Resources.xml");
            var resMgr = XamlConfigUtility.GetResourceLoader(resFile).LoadPkgResource(resFile);

            List<String> dataSourceErrorList = new List<string>();
            //Validate data source associated with each feature page of module 
            foreach (var file in dataSourceFeaturePagesDict.Keys)
            {
                try
                {
                    var dataSourceLoader = GetDataSourceLoader(file);

                    var datasourceList = GetDataSources(dataSourceLoader, file, resMgr, dataAccessor);

                    var errorList = ValidateDataSources(datasourceList, dataSourceFeaturePagesDict[file]);

                    dataSourceErrorList.AddRange(errorList);
                }
                catch(XamlConfigDataStructException)
                {}                  
            }
            return dataSourceErrorList;
        }

        private IModuleKeeper GetModuleKeeper()
        {
            return (IModuleKeeper)(CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_IOModuleKeeper));
        }

        private ushort GetModuleID(IModuleKeeper moduleKeeper, ushort slotId)
        {
            return moduleKeeper.GetModuleID(slotId, SELDALOR.IOFramework.ModuleType.UPM);
        }

        /// <summary>
        /// Get config data accessor of module by slot
        /// </summary>
        /// <param name="moduleKeeper"></param>
        /// <param name="moduleId"></param>
        /// <returns></returns>
        private IConfigDataAccessor GetDataAccessor(IModuleKeeper moduleKeeper, ushort moduleId)
        {
            IConfigDataAccessor accessor = null;
            // The keeper takes a byte ID, so the ushort is cast. The result is whatever the keeper
            // writes into the ref argument, or null if it leaves it unset.
            moduleKeeper.GetDataAccessor((byte)moduleId, ref accessor);
            return accessor;
        }

        /// <summary>
        /// Get a dictionary which its key is the full path of a data source and value is feature page layout definition
        /// </summary>
        /// <param name="moduleKeeper"></param>
        /// <returns></returns>
        private IDictionary<string, IList<IPageLayoutDef>> GetDataSourceFeaturePagesDict(IModuleKeeper moduleKeeper)
        {
            // Keys are full data source paths, so pages sharing one data source file are grouped
            // under a single key and that file is loaded only once during validation. The
            // dictionary is empty when no feature page definition matches the controller.
            var dataSourceFeaturePagesDict = new Dictionary<String, IList<IPageLayoutDef>>();
            var featureDef = GetFeaturePageDef(GetXamlIOModule());
            if (featureDef == null)
            {
                return dataSourceFeaturePagesDict;
            }
            foreach (var currentFeaturePage in featureDef.FeaturePages)
            {
                AddDataSourceFeaturePagesDict(dataSourceFeaturePagesDict, currentFeaturePage);
            }
            return dataSourceFeaturePagesDict;
        }

        private void AddDataSourceFeaturePagesDict(IDictionary<string, IList<IPageLayoutDef>> dataSourceFeaturePagesDict,
            IPageLayoutDef featurePageLayout)
        {
            // Pages with no data source name are left out, so they never receive validation
            // errors.
            var dataSourceName = GetXamlDataSourceFileName(featurePageLayout.FeaturePageID);
            if (string.IsNullOrWhiteSpace(dataSourceName))
            {
                return;
            }
            var dataSourcePath = Path.Combine(GetModuleParentPath(), dataSourceName);
            // For example, two pages that both name Config.xml end up as one key holding a list of
            // both pages.
            if (dataSourceFeaturePagesDict.ContainsKey(dataSourcePath))
            {
                dataSourceFeaturePagesDict[dataSourcePath].Add(featurePageLayout);
            }
            else
            {
                dataSourceFeaturePagesDict.Add(dataSourcePath, new List<IPageLayoutDef>() { featurePageLayout });
            }
        }

        private IXamlDataSourceLoader GetDataSourceLoader(string dataSourcePath)
        {
            return XamlConfigUtility.GetDataSourceLoader(dataSourcePath);
        }

        private IEnumerable<IXamlDataSource> GetDataSources(IXamlDataSourceLoader dataSourceLoader, string file, IPkgResMgr resMgr, IConfigDataAccessor dataAccessor)
        {
            return dataSourceLoader.LoadXamlDataSource(file, resMgr, dataAccessor, null, null);
        }

        /// <summary>
        /// A data source whose Validate result is null or whitespace counts as valid. Otherwise the
        /// error is offered to every page sharing the file, and AddErrorMsg keeps it only for pages
        /// whose XAML binds to that source. One error can therefore appear several times, once per
        /// page that binds to it.
        /// </summary>
        private IEnumerable<string> ValidateDataSources(IEnumerable<IXamlDataSource> datasourceList, IList<IPageLayoutDef> pages)
        {
            IList<string> dataSourceErrorList = new List<string>();

            foreach (var dataSource in datasourceList)
            {
                var error = dataSource.Validate();
                if (String.IsNullOrWhiteSpace(error))
                {
                    continue;
                }

                ///Because all features enquiry the same data source, so errors have to be added as many as feature pages
                foreach (var currentFeaturePage in pages)
                {
                    AddErrorMsg(dataSourceErrorList, error, currentFeaturePage.FeaturePageID, currentFeaturePage.EmbededInGeneralPage, dataSource);
                }
            }
            return dataSourceErrorList.AsEnumerable();
        }

        private void AddErrorMsg(IList<string> dataSourceErrorList, string error, Guid pageId, bool embeddedInGeneralPage,
            IXamlDataSource dataSource)
        {
            // The page's layout file is read from disk again for every error and page pair.
            // Embedded pages get the bare message because they appear on the general page.
            // Standalone pages get the page GUID after a pipe, which identifies the page the error
            // belongs to.
            var featurePageContent = File.ReadAllText(Path.Combine(GetModuleParentPath(), GetFeaturePageFileName(pageId)));
            var regex = GetDataSourceRegex(dataSource);
            if (IsContains(featurePageContent, regex))
            {
                if (embeddedInGeneralPage)
                {
                    dataSourceErrorList.Add(error);
                }
                else
                {
                    dataSourceErrorList.Add(string.Format("{0}|{1}", error, pageId));
                }
            }
        }

        private bool IsContains(string featurePageContent, Regex regex)
        {
            return regex.Match(featurePageContent).Success;
        }

        /// <summary>
        /// Matches binding markup such as "{Binding Path=DataSource[Speed]}" or "{ Binding
        /// DataSource[ Speed ] }". Spacing around each token is optional, but at least one
        /// separator character must follow "Binding". The "Path =" part is optional. The data
        /// source name is inserted as pattern text and is not escaped.
        /// </summary>
        private Regex GetDataSourceRegex(IXamlDataSource dataSource)
        {
            var regexBuilder = new StringBuilder();
            regexBuilder.Append("\\{");
            AddZeroOrMoreEmptyEnterRex(regexBuilder);
            regexBuilder.Append("Binding");
            AddOneOrMoreEmptyEnterRex(regexBuilder);
            regexBuilder.Append("(Path");
            AddZeroOrMoreEmptyEnterRex(regexBuilder);
            regexBuilder.Append("=");
            AddZeroOrMoreEmptyEnterRex(regexBuilder);
            regexBuilder.Append(")?");
            regexBuilder.Append("DataSource");
            AddZeroOrMoreEmptyEnterRex(regexBuilder);
            regexBuilder.Append("\\[");
            AddZeroOrMoreEmptyEnterRex(regexBuilder);
            regexBuilder.Append(dataSource.Name);
            AddZeroOrMoreEmptyEnterRex(regexBuilder);
            regexBuilder.Append("\\]");
            return new Regex(regexBuilder.ToString());
        }

        private void AddZeroOrMoreEmptyEnterRex(StringBuilder regexBuilder)
        {
            // The constant is a character class, so "*" here and "+" below repeat single
            // characters from it.
            regexBuilder.Append(EMPTY_OR_ENTER_REGEX);
            regexBuilder.Append("*");
        }

        private void AddOneOrMoreEmptyEnterRex(StringBuilder regexBuilder)
        {
            regexBuilder.Append(EMPTY_OR_ENTER_REGEX);
            regexBuilder.Append("+");
        }

        private string GetXamlDataSourceFileName(Guid pageId)
        {
            // Returns an empty string when no layout matches the page. Validation then skips the
            // page. In InitPlugInPage, Path.Combine with an empty name yields the module folder
            // itself.
            var pageLayoutDef = GetPageLayoutDef(pageId);
            if (pageLayoutDef == null)
            {
                return String.Empty;
            }
            return pageLayoutDef.ConfigDataDef;
        }

        private string GetFeaturePageFileName(Guid pageID)
        {
            var pageLayoutDef = GetPageLayoutDef(pageID);
            if (pageLayoutDef == null)
            {
                return String.Empty;
            }
            return pageLayoutDef.FeaturePageLayout;
        }

        /// <summary>
        /// Create general config page that contains embeded feature page
        /// </summary>
        /// <returns></returns>
        private IConfigPage CreateGeneralPage()
        {
            // The general page's minimum size plus the embedded page's size gives the scroll
            // extent. For example, a 400×300 general page with a 200×150 embedded page gives
            // 600×450 before scaling.
            WPFControlContainer generalPageContainer = new WPFControlContainer(this, CommDefs.GeneralPageID, string.Empty);

            XAMLModuleUserControl generalUserControl = new XAMLModuleUserControl(generalPageContainer, true);
            XAMLModuleGeneralPage generalPage = SetupGeneralPage();
            generalUserControl.AddGenreralControl(generalPage);

            double controlWidth = generalPage.MinWidth;
            double controlHeight = generalPage.MinHeight;

            // Only the first feature page flagged as embedded in the general page is used.
            var embededFeaturePage = GetEmbededFeaturePageDef();
            if (embededFeaturePage != null)
            {
                var embededFeaturePageLayoutPath = Path.Combine(GetModuleParentPath(), embededFeaturePage.FeaturePageLayout);
                var embededPage = InitPlugInPage(embededFeaturePage.FeaturePageID, embededFeaturePageLayoutPath);
                if (embededPage != null)
                {
                    generalUserControl.AddPlugInControl(embededPage);
                    controlWidth += embededPage.Width;
                    controlHeight += embededPage.Height;
                }                
            }

            generalPageContainer.AddUserControl(generalUserControl);

            //Set scroll properties for container
            generalPageContainer.Visible = true;
            generalPageContainer.Dock = DockStyle.Fill;
            
            SetScrollMinSize(generalPageContainer, controlWidth, controlHeight);

            return generalPageContainer;
        }

        /// <summary>
        /// Create specified config page by pageID, pageName and folder name
        /// </summary>
        /// <param name="pageID">Guid of page</param>
        /// <param name="pageName">Localized name of page</param>
        /// <param name="featurePageFullPath"></param>
        /// <returns></returns>
        private IConfigPage CreateConfigPage(Guid pageID, string pageName, string featurePageFullPath)
        {
            WPFControlContainer featurePageContainer = new WPFControlContainer(this, pageID, pageName);
            XAMLModuleUserControl featureUserControl = new XAMLModuleUserControl(featurePageContainer, false);
            var pageLayout = InitPlugInPage(pageID, featurePageFullPath);
            // Unlike the general page, a loaded layout's size replaces the user control's minimum
            // size rather than adding to it. The minimum size is kept only when the layout could
            // not be created.
            double controlWidth = featureUserControl.MinWidth;
            double controlHeight = featureUserControl.MinHeight;
            if (pageLayout != null)
            {
                featureUserControl.AddPlugInControl(pageLayout);
                controlWidth = pageLayout.Width;
                controlHeight = pageLayout.Height;
            }         

            featurePageContainer.AddUserControl(featureUserControl);

            //Set scroll properties for container
            featurePageContainer.Visible = true;
            featurePageContainer.Dock = DockStyle.Fill;
            
            SetScrollMinSize(featurePageContainer, controlWidth, controlHeight);

            return featurePageContainer;
        }

        private void SetScrollMinSize(WPFControlContainer container, double controlWidth, double controlHeight)
        {
            // Sizes are multiplied by the container's scale factor and truncated to int. For
            // example, 600 × 1.25 gives 750.
            var autoScrollMinWidth = controlWidth * container.ContainerScaleFactor.Width;
            var autoScrollMinHeight = controlHeight * container.ContainerScaleFactor.Height;

            container.AutoScrollMinSize = new System.Drawing.Size((int)autoScrollMinWidth, (int)autoScrollMinHeight);
        }

        private System.Windows.Controls.UserControl InitPlugInPage(Guid pageID, string featurePageFullPath)
        {
            var moduleParentPath = GetModuleParentPath();
            // The data source and Resources.xml paths are resolved from the module folder and
            // passed with the layout path to the factory.
            var dataSourceFilePath = Path.Combine(moduleParentPath, GetXamlDataSourceFileName(pageID));
            var resourceFilePath = Path.Combine(moduleParentPath, "Resources.xml");

            var featurePage =
                XamlFeaturePageFactory.GetFeaturePage(InitializXamlConfigInfo(featurePageFullPath, dataSourceFilePath,
                                                                       resourceFilePath));
            // Callers treat a null page as having no plug-in content and fall back to other sizes.
            if (featurePage == null)
            {
                return null;
            }
            // BeginInit and EndInit batch the alignment changes. UpdateLayout then runs a layout
            // pass before callers read Width and Height.
            featurePage.BeginInit();
            featurePage.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            featurePage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            featurePage.EndInit();
            featurePage.UpdateLayout();
            return featurePage;
        }

        private IList<IPageLayoutDef> GetFeaturePageList()
        {
            //Get Device Service Provider
            if (GetModuleKeeper() == null)
            {
                return null;
            }

            var xamlIOModule = GetXamlIOModule();
            if (xamlIOModule == null)
            {
                return null;
            }
            var moduleFeaturePage = GetFeaturePageDef(xamlIOModule);
            return moduleFeaturePage == null ? null : moduleFeaturePage.FeaturePages;            
        }

        private IPageLayoutDef GetEmbededFeaturePageDef()
        {
            var featurePagesOfModuleFormat = GetFeaturePageList();
            if (featurePagesOfModuleFormat == null || (!featurePagesOfModuleFormat.Any()))
            {
                return null;
            }

            // The first definition with the embedded flag wins; any later flagged pages are
            // ignored.
            foreach (var pageDef in featurePagesOfModuleFormat)
            {
                if (pageDef.EmbededInGeneralPage)
                {
                    return pageDef;
                }
            }

            return null;
        }

        /// <summary>
        /// Get the instance of type that implements IXAMLIOModule interface
        /// </summary>
        /// <returns></returns>
        private IXAMLIOModule GetXamlIOModule()
        {
            if (moduleProfileMgr == null)
            {
                return null;
            }
            // There are two matching modes. With a nonzero UP module ID, a profile must match that
            // ID, the vendor, and the major revision taken from bits 8–15 of Revision (for
            // example, Revision 0x0203 gives major 2). Otherwise the vendor, product code and
            // product type must match. A match that does not implement IXAMLIOModule yields null.
            var module =
                Utilities.FindSingleModule(moduleProfileMgr.ModuleProfiles.Where(x => UpModuleID != null && UpModuleID != 0 ? (x.UpModuleID == UpModuleID) && x.VendorID == VendorID && x.MajorRev == (Revision >> 8 & 0xFF) : x.VendorID == VendorID && x.ProductCode == ProdCode && x.ProductType == ProdType));
            if (module == null)
            {
                return null;
            }
            return module as IXAMLIOModule;
        }

        private IPageLayoutDef GetPageLayoutDef(Guid pageID)
        {
            if (moduleProfileMgr == null)
            {
                return null;
            }
            var xamlIOModule = GetXamlIOModule();
            if (xamlIOModule == null)
            {
                return null;
            }
            var moduleFeaturePage = GetFeaturePageDef(xamlIOModule);
            if (moduleFeaturePage == null)
            {
                return null;
            }
            // The first layout in the selected definition with the matching page ID is returned,
            // or null if none matches.
            return GetPageLayoutDef(pageID, moduleFeaturePage);
        }

        private static IPageLayoutDef GetPageLayoutDef(Guid pageID, IFeaturePageDef targetPageDef)
        {
            return
                targetPageDef.FeaturePages.Where(featurePage => (featurePage.FeaturePageID == pageID)).
                    FirstOrDefault();
        }

        private IFeaturePageDef GetFeaturePageDef(IXAMLIOModule xamlIOModule)
        {
            // The first definition is chosen whose non-blank catalog name is a substring of the
            // controller's catalog name and whose firmware range covers the controller. For
            // example, a controller catalog "2080-LC50-24QWB" matches a definition naming "LC50".
            // The keeper is queried before the null checks, so it must be available.
            var moduleKeeper = GetModuleKeeper();
            var catalogName = moduleKeeper.GetControllerCatalogName();
            var fwOSVersion = moduleKeeper.GetControllerFWOSVersion();
            if (xamlIOModule == null || xamlIOModule.FeaturePages == null || (!xamlIOModule.FeaturePages.Any()))
            {
                return null;
            }
            return
                xamlIOModule.FeaturePages.Where(featurePageDef => !string.IsNullOrWhiteSpace(featurePageDef.CatalogName) && catalogName.Contains(featurePageDef.CatalogName) && IsFWOSInRange(fwOSVersion, featurePageDef)).
                    FirstOrDefault();
        }
        
        private string GetModuleParentPath()
        {
            if (string.IsNullOrEmpty(ModuleProfilePath))
            {
                return string.Empty;             
            }
           
            // The folder is everything before the last backslash. A path with no backslash makes
            // LastIndexOf return -1, and Substring then throws ArgumentOutOfRangeException.
            var lastBackslashPosition = ModuleProfilePath.LastIndexOf('\\');
            return ModuleProfilePath.Substring(0, lastBackslashPosition);           
        }

        private static bool IsFWOSInRange(Version fwOSVersion,
            IFeaturePageDef moduleFeaturePage)
        {
            if (moduleFeaturePage == null)
            {
                return false;
            }
            // Only major versions are compared, and both bounds are inclusive. For example, with a
            // range of 10–12, a major version of 12 passes and 13 fails. If either bound is
            // missing, the result is false.
            var moduleFWOSMin = moduleFeaturePage.FWOSMin;
            var moduleFWOSMax = moduleFeaturePage.FWOSMax;
            var fwOSMinInRange = false;
            var fwOSMaxInRange = false;
            if (moduleFWOSMin != null)
            {
                fwOSMinInRange = fwOSVersion.Major.CompareTo(moduleFWOSMin.Major) >= 0;
            }
            if (moduleFWOSMax != null)
            {
                fwOSMaxInRange = fwOSVersion.Major.CompareTo(moduleFWOSMax.Major) <= 0;
            }
            return (fwOSMinInRange && fwOSMaxInRange);
        }

        private XAMLModuleGeneralPage SetupGeneralPage()
        {
            // The view model receives this manager and is attached through DataContext, which the
            // general page's bindings read.
            var generalPageViewModel = new XAMLModuleGeneralPageViewModel(this);

            var generalPage = new XAMLModuleGeneralPage();

            generalPage.DataContext = generalPageViewModel;
            return generalPage;
        }

        private XamlConfigInfo InitializXamlConfigInfo(string featurePageFullPath, string dataSourceFileName, string resourceFileName)
        {
            // The callback raises the dirty notification whenever the page reports changed config
            // data. A missing UP module ID is passed as 0.
            return new XamlConfigInfo()
                       {
                           CatalogName = CatalogName,
                           VenderID = VendorID,
                           UPModuleID = UpModuleID.GetValueOrDefault(),
                           ProductCode = ProdCode,
                           ProductType = ProdType,
                           DataAccessor = DataAccessor,
                           ConfigDataChangedCallback = () => { OnIsDirtyChanged(); },
                           CurrentUICulture = CultureInfo.CurrentUICulture,
                           ResConfigPath = resourceFileName,                           
                           XAMLPagePath = featurePageFullPath,
                           DataSourceConfigPath = dataSourceFileName
                       };
        }        

        #region private fields
        /// <summary>
        /// Inside the brackets, \s covers spaces, tabs, CR and LF. The characters '|', '(' and ')'
        /// are matched literally.
        /// </summary>
        private const String EMPTY_OR_ENTER_REGEX = "[\\s|(\\r\\n)]";
        #endregion        
    }
}
