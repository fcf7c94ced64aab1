/*
 * Wraps one I/O module profile as a record of its identity, channel layout, slot and controller
 * limits, images and configuration pages. The first constructor copies everything from an IModule
 * and optional catalog info, and resolves the image, icon and library file names against the
 * profile folder. The second constructor builds a lighter record from explicit identity values,
 * with no IModule, data accessor or page manager behind it. Localized page titles and descriptions
 * come from the page manager's resource manager, and images and icons load lazily from disk,
 * falling back to a default file beside the assembly. The Update methods overwrite single fields
 * or copy a whole record, while revision parts, DeviceKey, CompareTo and the configuration update
 * rules branch on ModuleType, where 1 is handled as discrete and 2 as non-discrete.
 */
namespace SELDALOR.IOFramework
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Globalization;
    using System.Collections;
    using log4net;
    using SELDALOR.DataAccessor;
    using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;
    using SELDALOR.IOFramework.Globalization;
    using SELDALOR.MSP.ModuleProfileLoader.Base;
    using SELDALOR.Micro800.Globalization;
    using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
    internal class IOModule : IIOModuleEx
    {
        private const int EngLcid = 1033;       // English LCID
        private static ILog logger_ = LogManager.GetLogger(typeof(IOModule));

        private IModule module_;
        private string profileFolderPath_;

        private ushort? upModuleID; // set to null if not applicable
        private bool isOptionalModule;
        private ushort vendorID;
        private ushort prodType;
        private ushort prodCode;
        private string catalog;
        private string desc;
        private Categories category;
        private ushort moduleRev;
        private byte moduleID;
        private byte numOfInputs;
        private byte numOfInputConfigGrps;
        private byte numOfOutputs;
        private byte inputsOffset;
        private byte outputsOffset;
        private byte numOfUnusedInputs;
        private byte numOfUnusedOutputs;
        private byte numOfOutputConfigGrps;
        private byte numOfConfigData;
        private ushort moduleType;
        private byte numOfStatus;
        private byte statusOffset;
        private byte numOfControls;
        private byte controlOffset;
        private int uiSupport;

        /// <summary>
        /// Cached images: null means not loaded yet, and the ModuleImage and ModuleIcon getters
        /// fill them on first read.
        /// </summary>
        private Image moduleImage;
        private Image moduleIcon;

        /// <summary>
        /// Controller type substrings. A null or empty exception list means every controller is
        /// accepted.
        /// </summary>
        private List<String> targetFamilies;
        private List<String> targetExceptions;
        private string udfbLibrary;
        private string helpFile;

        /// <summary>
        /// Bit mask of allowed slots, with bit n standing for slot n; IsSupportedSlot reads it.
        /// </summary>
        private ushort supportedSlots;
        private List<ushort> cipClass;
        private IConfigDataAccessor dataAccessor;
        /// <summary>
        /// Full paths built in InitializeData. They stay null when the profile gives a blank name,
        /// and are replaced by the fallback file path if loading fails.
        /// </summary>
        private string moduleImageName;
        private string moduleIconName;
        private IModuleConfigPageMgr moduleConfigPageMgr;
        private ICompanyInfo companyInfo;
        private string vendorName;
        private ushort maxNumInSlots; //count of slots where a single entity (top level module or single child module) can be put in to
        /// <summary>
        /// profileFolderPath_ must be stored before InitializeData runs, because InitializeData
        /// reads ProfileFolderPath to build the library, image and icon paths.
        /// </summary>
        public IOModule(IModuleCatalogInfo catalogInfo, IModule module, IModuleConfigPageMgr moduleConfigPageMgr, string profileFolderPath)
        {
            module_ = module;
            profileFolderPath_ = profileFolderPath;
            InitializeData(catalogInfo, module, moduleConfigPageMgr);
        }

        /// <summary>
        /// Copies identity, channel, limit, version and resource data from the profile. ModuleID
        /// and UISupport start at 0, and isOptionalModule stays false until an Update method
        /// changes them.
        /// </summary>
        private void InitializeData(IModuleCatalogInfo catalogInfo, IModule module, IModuleConfigPageMgr configPageMgr)
        {
            moduleType = module.IdentityInfo.ModuleType;
            upModuleID = module.IdentityInfo.UpModuleID;
            vendorID = module.IdentityInfo.VendorID;
            prodType = module.IdentityInfo.ProductType;
            prodCode = module.IdentityInfo.ProductCode;
            moduleID = 0;
            moduleRev = module.IdentityInfo.ModuleRevision;
            IsDefaultRevisionValue = module.IdentityInfo.IsDefaultRevision;
            numOfInputs = module.ChannelInfo.NumOfInputs;
            numOfInputConfigGrps = module.ChannelInfo.NumOfInputConfigGrps;
            inputsOffset = module.ChannelInfo.InputsOffset;
            numOfOutputs = module.ChannelInfo.NumOfOutputs;
            numOfOutputConfigGrps = module.ChannelInfo.NumOfOutputConfigGrps;
            outputsOffset = module.ChannelInfo.OutputsOffset;
            numOfConfigData = module.ConfigDataInfo.NumOfConfigData;
            numOfStatus = module.ChannelInfo.NumOfStatus;
            statusOffset = module.ChannelInfo.StatusOffset;
            numOfControls = module.ChannelInfo.NumOfControls;
            controlOffset = module.ChannelInfo.ControlOffset;
            numOfUnusedInputs = module.ChannelInfo.NumOfUnusedInputs;
            numOfUnusedOutputs = module.ChannelInfo.NumOfUnusedOutputs;
            uiSupport = 0;
            // The accessor gets the catalog name and a new array made from the default config
            // data. It is therefore set for every module built this way, and GetDefaultConfigData
            // reads from it first.
            dataAccessor = new IOModuleDataAccessor(module.IdentityInfo.CatalogName, module.ConfigDataInfo.DefConfigData.ToArray());
            supportedSlots = module.LimitInfo.SupportedSlots;
            cipClass = module.ConfigDataInfo.CipClass;
            targetFamilies = module.LimitInfo.TargetFamilies;
            targetExceptions = module.LimitInfo.TargetExceptions;
            // A blank name leaves the path null. Path.Combine returns the second part unchanged
            // when it is already rooted, so absolute names in the profile are kept as given.
            if (!String.IsNullOrWhiteSpace(module.UDFBInfo.UDFBLibrary))
            {
                udfbLibrary = Path.Combine(ProfileFolderPath, module.UDFBInfo.UDFBLibrary);
            }
            helpFile = module.HelpTopicInfo.HelpTopic;
            if (!String.IsNullOrWhiteSpace(module.ImageResourceInfo.ModuleImageName))
            {
                moduleImageName = Path.Combine(ProfileFolderPath, module.ImageResourceInfo.ModuleImageName);
            }
            if (!String.IsNullOrWhiteSpace(module.ImageResourceInfo.ModuleIconName))
            {
                moduleIconName = Path.Combine(ProfileFolderPath, module.ImageResourceInfo.ModuleIconName);
            }
            MinCCWVersion = module.VersionControlInfo.MinCCWVersion;
            // Only IDllModule profiles carry a module version; every other profile gets 0.0.
            ModuleProfileVersion = (module is IDllModule) ? ((IDllModule)module).ModuleVersion : new Version(0, 0);
            MinFWOSVersion = module.VersionControlInfo.MinFWOSVersion;
            moduleConfigPageMgr = configPageMgr;
            companyInfo = module.IdentityInfo.CompanyInfo;
            vendorName = module.IdentityInfo.VendorName;
            maxNumInSlots = module.LimitInfo.MaxNumInSlots;
            // Without catalog info, the catalog name, description, category and icon keep their
            // defaults. CatalogName and ToString then return null, and the icon is loaded from
            // file on first read.
            if (catalogInfo != null)
            {
                catalog = catalogInfo.CatalogName;
                desc = catalogInfo.Description;
                category = catalogInfo.Category;
                moduleIcon = catalogInfo.ModuleIcon;
            }
        }

        /// <summary>
        /// Builds a record with no IModule behind it. Module, ProfileFolderPath, the data accessor,
        /// the page manager, the file names and the target lists stay null, and supportedSlots
        /// stays 0. As a result, GetDefaultConfigData returns null, IsSupportedSlot is false for
        /// every slot, IsSupportedController accepts any controller, Clone returns this instance,
        /// and images fall back to the default file. catalogInfo must not be null here.
        /// </summary>
        public IOModule(IModuleCatalogInfo catalogInfo, Version minCcwVer, Version minFwosVer, ushort moduleType, ushort upModuleId, ushort vendorId, ushort prodType, ushort prodCode, ushort moduleRev, ushort uiSupport)
        {
            catalog = catalogInfo.CatalogName;
            moduleIcon = catalogInfo.ModuleIcon;
            category = catalogInfo.Category;
            desc = catalogInfo.Description;
            this.moduleType = moduleType;
            upModuleID = upModuleId;
            vendorID = vendorId;
            this.prodType = prodType;
            this.prodCode = prodCode;
            this.moduleRev = moduleRev;
            this.uiSupport = uiSupport;
            MinCCWVersion = minCcwVer;
            MinFWOSVersion = minFwosVer;
        }

        /// <summary>
        /// Protected backing fields with private property setters: besides this class, only
        /// subclasses can write them directly.
        /// </summary>
        protected Version ModuleProfileVer;
        public Version ModuleProfileVersion
        {
            get { return ModuleProfileVer; }
            private set { ModuleProfileVer = value; }
        }

        protected Version MinCcwVer;
        public Version MinCCWVersion
        {
            get { return MinCcwVer; }
            private set { MinCcwVer = value; }
        }

        protected Version MinFwosVer;
        public Version MinFWOSVersion
        {
            get { return MinFwosVer; }
            private set { MinFwosVer = value; }
        }

        public IModule Module { get { return module_; } }
		
        public string ProfileFolderPath { get { return profileFolderPath_; } }

        public override string ToString()
        {
            return CatalogName;
        }

        public ushort ModuleType
        {
            get { return moduleType; }
        }

        public ushort? UpModuleID
        {
            get { return upModuleID; }
        }

        public bool IsOptionalModule
        {
            get { return isOptionalModule; }
        }

        public ushort VendorID
        {
            get { return vendorID; }
        }

        public ushort ProductType
        {
            get { return prodType; }
        }

        public ushort ProductCode
        {
            get { return prodCode; }
        }

        public string CatalogName
        {
            get { return catalog; }
        }

        public string Description
        {
            get { return desc; }
        }

        public Categories Category
        {
            get { return category; }
        }

        /// <summary>
        /// The only identity value with a public setter. It starts at 0 and is also set through
        /// UpdateModuleID.
        /// </summary>
        public byte ModuleID
        {
            get { return moduleID; }
            set { moduleID = value; }
        }

        public ushort ModuleRevision
        {
            get { return moduleRev; }
        }

        public SortedList<int, ModulePageInfo> GetConfigPageInfoSet(int lcid)
        {
            SortedList<int, ModulePageInfo> pageInfoSet = new SortedList<int, ModulePageInfo>();

            // Null here tells the caller that no page manager or resource manager exists. This
            // differs from the empty list returned below when the instance list or the
            // ResourceManager is missing.
            if (ModuleConfigPageMgr == null || ModuleConfigPageMgr.ResourceMgr == null)
            {
                return null;
            }
            SortedList<int, ModulePageInfo> pageInfoInstances = ModuleConfigPageMgr.PageInfoInstances;
            ResourceManager resourceManager = ModuleConfigPageMgr.ResourceMgr.GetResourceManager();

            if (pageInfoInstances != null && resourceManager != null)
            {
                // Keys are carried over from the manager's SortedList, so page order is kept.
                // Pages whose name ID is blank are left out.
                foreach (KeyValuePair<int, ModulePageInfo> item in pageInfoInstances)
                {
                    string pageNameId = ModuleConfigPageMgr.ResourceMgr.GetPageNameID(item.Value.PageID);

                    if (!String.IsNullOrWhiteSpace(pageNameId))
                    {
                        // Resolved per page; an unknown or out-of-range LCID falls back to
                        // English.
                        CultureInfo cultureInfo = GetCultureInfo(lcid);

                        // A failure for one page is logged and only that page is skipped, so the
                        // other pages are still returned.
                        try
                        {
                            string title = resourceManager.GetString(pageNameId, cultureInfo);
                            ModulePageInfo pageInfo = new ModulePageInfo(item.Value.PageID, title, item.Value.HelpTopic, item.Value.IsDefaultPage);
                            pageInfoSet.Add(item.Key, pageInfo);
                        }
                        catch (Exception ex)
                        {
                            logger_.ErrorFormat("IOModule.GetConfigPageInfoSet: {0}", ex.Message);
                        }
                    }
                }
            }

            return pageInfoSet;
        }

        /// <summary>
        /// Both caught exception types end in the English culture. For example, an lcid of -1
        /// throws ArgumentOutOfRangeException and yields 1033, and an LCID the system does not know
        /// throws CultureNotFoundException and also yields 1033.
        /// </summary>
        private CultureInfo GetCultureInfo(int lcid)
        {
            try
            {
                return new CultureInfo(lcid);
            }
            catch (CultureNotFoundException c)
            {
                logger_.ErrorFormat("IOModule.GetCultureInfo: {0}", c.Message);
                return new CultureInfo(EngLcid);
            }
            catch (ArgumentOutOfRangeException a)
            {
                logger_.ErrorFormat("IOModule.GetCultureInfo: {0}", a.Message);
                return new CultureInfo(EngLcid);
            }
        }

        /// <summary>
        /// Starts from a generic unknown-module text, which is returned when no page manager,
        /// resource manager or ResourceManager exists. A failed lookup is logged and replaced by
        /// the catalog description if that is non-empty; otherwise the generic text stays.
        /// </summary>
        public string GetModuleDescription(int lcid)
        {
            string description = Globalization.Resource.CatalogMgrUnknownModule;

            if (ModuleConfigPageMgr != null && ModuleConfigPageMgr.ResourceMgr != null)
            {
                ResourceManager resourceManager = ModuleConfigPageMgr.ResourceMgr.GetResourceManager();

                if (resourceManager != null)
                {
                    CultureInfo cultureInfo = GetCultureInfo(lcid);

                    try
                    {
                        description = resourceManager.GetString(ModuleConfigPageMgr.ResourceMgr.ModuleDescriptionID, cultureInfo);
                    }
                    catch (Exception ex)
                    {
                        logger_.ErrorFormat("IOModule.GetModuleDescription: {0}", ex.Message);

                        if (!string.IsNullOrEmpty(this.Description))
                        {
                            description = this.Description;
                        }
                    }    
                }
            }

            return description;
        }

        /// <summary>
        /// Returns the runtime type name of the first page entry whose PageID matches, which is the
        /// concrete ModulePageInfo subclass name. It returns an empty string when nothing matches
        /// or no page list exists.
        /// </summary>
        public string GetPageClassNameWithPageID(Guid pageID)
        {
            if (ModuleConfigPageMgr != null && ModuleConfigPageMgr.PageInfoInstances != null)
            {
                foreach (KeyValuePair<int, ModulePageInfo> item in ModuleConfigPageMgr.PageInfoInstances)
                {
                    if (item.Value.PageID == pageID)
                    {
                        return item.Value.GetType().Name;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Guid.Empty signals that no page manager is attached, as with the second constructor or a
        /// clone.
        /// </summary>
        public Guid GetDefaultPageGuid()
        {
            if (ModuleConfigPageMgr != null)
            {
                return ModuleConfigPageMgr.DefaultPageID;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// The data accessor takes precedence. The page manager's copy is read only when the
        /// accessor is null, and null results when both are missing.
        /// </summary>
        public byte[] GetDefaultConfigData()
        {
            if (dataAccessor != null)
            {
                // Reads the item stored under this fixed key and expects it to be a byte array.
                return (byte[])dataAccessor.GetConfigItemValue("7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED");
            }
            else if (ModuleConfigPageMgr != null)
            {
                return ModuleConfigPageMgr.DefaultConfigData;
            }
            return null;
        }

        /// <summary>
        /// Total input words are channels plus status plus unused, for example 8 + 2 + 1 = 11. The
        /// sum is formed as an int and narrowed to a byte.
        /// </summary>
        public byte InputDataCount { get { return (byte)(numOfInputs + numOfStatus + numOfUnusedInputs); } }

        public byte NumOfInputs
        {
            get { return numOfInputs; }
        }

        public byte InputsOffset
        {
            get { return inputsOffset; }
        }

        public byte NumOfInputConfigGrps
        {
            get { return numOfInputConfigGrps; }
        }

        /// <summary>
        /// Output-side counterpart of InputDataCount, for example 4 outputs + 1 control + 0 unused
        /// = 5.
        /// </summary>
        public byte OutputDataCount { get { return (byte)(numOfOutputs + numOfControls + numOfUnusedOutputs); } }

        public byte NumOfOutputs
        {
            get { return numOfOutputs; }
        }

        public byte OutputsOffset
        {
            get { return outputsOffset; }
        }

        public byte NumOfOutputConfigGrps
        {
            get { return numOfOutputConfigGrps; }
        }

        public byte NumOfStatus
        {
            get { return numOfStatus; }
        }

        public byte StatusOffset
        {
            get { return statusOffset; }
        }

        public byte NumOfControls
        {
            get { return numOfControls; }
        }

        public byte ControlOffset
        {
            get { return controlOffset; }
        }

        public byte NumOfConfigData
        {
            get { return numOfConfigData; }
        }

        public byte NumOfUnusedInputs
        {
            get { return numOfUnusedInputs; }
        }

        public byte NumOfUnusedOutputs
        {
            get { return numOfUnusedOutputs; }
        }

        public IConfigDataAccessor DataAccessor
        {
            get { return dataAccessor; }
        }

		public int UISupport
        {
            get { return uiSupport; }
        }
		

        public Image ModuleImage
        {
            get
            {
                #region load image from file
                // The image is loaded only once; a cached or assigned image is returned as is.
                if (moduleImage == null)
                {
                    try
                    {
                        // Copying into a new Bitmap and then disposing the loaded image lets GDI+
                        // release the file, which Image.FromFile keeps locked for the image's
                        // lifetime.
                        using (Image image = Image.FromFile(moduleImageName))
                        {
                            moduleImage = new Bitmap(image);
                        }
                    }
                    catch
                    {
                        // Any load failure lands here, including a null file name. The fallback
                        // path replaces moduleImageName, so ModuleImageName then reports the
                        // default file.
                        logger_.ErrorFormat("Image file for vendorID={0}, prodType={1}, prodCode={2} is missing, default image used",
                   vendorID, prodType, prodCode);
                        string assemblyFolderPath = Path.GetDirectoryName(this.GetType().Assembly.Location);
                        if (assemblyFolderPath != null)
                        {
                            moduleImageName = Path.Combine(assemblyFolderPath, "DefExpModule.png");
                            // The fallback image is kept as loaded rather than copied into a new
                            // Bitmap.
                            moduleImage = Image.FromFile(moduleImageName);
                        }
                    }
                }
                #endregion

                return moduleImage;
            }
            set { moduleImage = value; }
        }

        public Image ModuleIcon
        {
            get
            {
                #region load image from file
                // The first constructor may already have taken the icon from catalog info, in
                // which case no file is read.
                if (moduleIcon == null)
                {
                    try
                    {
                        using (Image image = Image.FromFile(moduleIconName))
                        {
                            moduleIcon = new Bitmap(image);
                        }
                    }
                    catch
                    {
                        logger_.ErrorFormat("Icon file for vendorID={0}, prodType={1}, prodCode={2} is missing, default image used",
                   vendorID, prodType, prodCode);
                        string assemblyFolderPath = Path.GetDirectoryName(this.GetType().Assembly.Location);
                        if (assemblyFolderPath != null)
                        {
                            moduleIconName = Path.Combine(assemblyFolderPath, "DefExpModule.png");
                            moduleIcon = Image.FromFile(moduleIconName);
                        }
                    }
                }
                #endregion

                return moduleIcon;
            }
            set { moduleIcon = value; }
        }

        public List<String> TargetFamilies
        {
            get { return targetFamilies; }
        }

        public List<String> TargetExceptions
        {
            get { return targetExceptions; }
        }

        public string UDFBLibrary
        {
            get { return udfbLibrary; }
        }

        public string HelpFile
        {
            get { return helpFile; }
        }

        public ushort SupportedSlots
        {
            get { return supportedSlots; }
        }

        public List<ushort> CipClass
        {
            get { return cipClass; }
        }

        /// <summary>
        /// Tests one bit of the mask. For example, with supportedSlots 0x0006, slot 1 gives mask
        /// 0x0002 and a non-zero AND, so it is accepted, while slot 0 gives 0x0001 and zero, so it
        /// is rejected. For slots 16 to 31 the shifted bit falls outside the ushort, the cast
        /// leaves 0, and the result is false.
        /// </summary>
        public bool IsSupportedSlot(int slot)
        {
            ushort slotMask = (ushort)(1 << slot);

            if ((supportedSlots & slotMask) != 0) return true;
            return false;
        }

        public string ModuleImageName
        {
            get { return moduleImageName; }
        }

        public string ModuleIconName
        {
            get { return moduleIconName; }
        }

        public IModuleConfigPageMgr ModuleConfigPageMgr
        {
            get
            {
                return moduleConfigPageMgr;
            }
        }

        public ICompanyInfo CompanyInfo { get { return companyInfo; } }

        public string VendorName
        {
             get { return vendorName; }
        }

        public ushort MaxNumInSlots
        {
            get { return maxNumInSlots; }
        }

        /// <summary>
        /// Only the exception list decides the result; a controller is accepted unless an exception
        /// string matches it.
        /// </summary>
        public bool IsSupportedController(string controllerType)
        {
            return IsSupportedInTargetExceptions(controllerType);
        }

        /// <summary>
        /// Accepts any controller when the family list is null or empty. Otherwise the controller
        /// type must contain a non-blank family string, compared as a case-sensitive substring.
        /// </summary>
        private bool IsSupportedInTargetFamily(string controllerType)
        {
            if (targetFamilies == null || !targetFamilies.Any())
            {
                return true;
            }

            foreach (var family in targetFamilies)
            {
                if (!String.IsNullOrWhiteSpace(family) && controllerType.Contains(family))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null or empty list, or a null or blank controller type, accepts the controller.
        /// Matching is a case-sensitive substring test, tried first on the type as given and then
        /// with hyphens removed. For example, the exception AB12 rejects AB-12 on the second test.
        /// </summary>
        private bool IsSupportedInTargetExceptions(string controllerType)
        {
            if (targetExceptions == null || !targetExceptions.Any())
            {
                return true;
            }

            foreach (var exception in targetExceptions)
            {
                if (!String.IsNullOrWhiteSpace(exception) && !String.IsNullOrWhiteSpace(controllerType))
                {
                    if (controllerType.Contains(exception))
                    {
                        return false;
                    }
                    //Default type is some thing like MICRO820-BA but in CIP Device, it's like MICRO820BA, will need to check that too, 
                    else if (controllerType.Replace("-", "").Contains(exception))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The same reference is equal at once. Otherwise the catalog name, vendor, product type,
        /// product code and revision must all match; ModuleType and UpModuleID take no part.
        /// </summary>
        public bool ModuleTypeEquals(IIOModule module)
        {
            if (this == module)
                return true;
            if (module == null)
                return false;
            if (CatalogName != ((IModuleCatalogInfo)module).CatalogName)
                return false;
            if (VendorID != module.VendorID)
                return false;
            if (ProductType != module.ProductType)
                return false;
            if (ProductCode != module.ProductCode)
                return false;
            if (ModuleRevision != module.ModuleRevision)
                return false;
            return true;
        }

        /// <summary>
        /// Adopts the other module's data accessor only when its identity matches under this
        /// module's type rules. Any mismatch, or a type other than 1 or 2, leaves the accessor
        /// unchanged.
        /// </summary>
        public void UpdateModuleConfigurationData(IIOModule module)
        {
            if (module == null)
                return;

            if (ModuleType == 2/*NonDiscrete*/)
            {
                if (CatalogName != ((IModuleCatalogInfo)module).CatalogName)
                    return;
                // Nullable comparison: two nulls count as equal, but a null and a value do not.
                if (UpModuleID != module.UpModuleID)
                    return;
                if (ModuleRevision != module.ModuleRevision)
                    return;
                dataAccessor = module.DataAccessor;
            }
            else if (ModuleType == 1/*Discrete*/)
            {
                if (CatalogName != ((IModuleCatalogInfo)module).CatalogName)
                    return;
                if (VendorID != module.VendorID)
                    return;
                if (ProductType != module.ProductType)
                    return;
                if (ProductCode != module.ProductCode)
                    return;
                if (ModuleRevision != module.ModuleRevision)
                    return;
                dataAccessor = module.DataAccessor;
            }

        }

        /// <summary>
        /// Replaces the accessor without any identity check and accepts null. After a null,
        /// GetDefaultConfigData falls through to the page manager.
        /// </summary>
        public void UpdateModuleConfigurationData(IConfigDataAccessor configDataAccessor)
        {
            dataAccessor = configDataAccessor;
        }

        public void UpdateIsOptionalModule(bool isOptional)
        {
            isOptionalModule = isOptional;
        }

        public void UpdateVendorID(ushort vendorIDValue)
        {
            vendorID = vendorIDValue;
        }

        public void UpdateProductType(ushort prodTypeValue)
        {
            prodType = prodTypeValue;
        }

        public void UpdateProductCode(ushort prodCodeValue)
        {
            prodCode = prodCodeValue;
        }

        public void UpdateRevision(ushort revisionValue)
        {
            moduleRev = revisionValue;
        }

        public void UpdateUpModuleID(ushort? upModuleIDValue)
        {
            upModuleID = upModuleIDValue;
        }

        /// <summary>
        /// Has the same effect as the accessor overload of UpdateModuleConfigurationData.
        /// </summary>
        public void UpdateDefConfigData(IConfigDataAccessor configData)
        {
            dataAccessor = configData;
        }

        public void UpdateImage(Image image)
        {
            moduleImage = image;
        }

        public void UpdateCatalogName(string catalogName)
        {
            catalog = catalogName;
        }

        /// <summary>
        /// Goes through the public ModuleID setter, which assigns the same field.
        /// </summary>
        public void UpdateModuleID(byte moduleIDValue)
        {
            ModuleID = moduleIDValue;
        }

        public void UpdateNumOfInputs(byte numOfInputsValue)
        {
            numOfInputs = numOfInputsValue;
        }

        public void UpdateNumOfOutputs(byte numOfOutputsValue)
        {
            numOfOutputs = numOfOutputsValue;
        }

        public void UpdateNumOfConfigWords(byte numOfConfigWords)
        {
            numOfConfigData = numOfConfigWords;
        }

        public void UpdateNumOfStatus(byte numOfStatusValue)
        {
            numOfStatus = numOfStatusValue;
        }

        public void UpdateNumOfControls(byte numOfControlsValue)
        {
            numOfControls = numOfControlsValue;
        }

        public void UpdateStatusOffset(byte offset)
        {
            statusOffset = offset;
        }

        public void UpdateControlOffset(byte offset)
        {
            controlOffset = offset;
        }

        /// <summary>
        /// Copies nearly all state from src, including versions, counts, the accessor, images and
        /// file names. module_, the profile folder, the page manager, company info, vendor name and
        /// MaxNumInSlots keep their old values, so page titles and descriptions still come from
        /// this module's own resources. Reading src.ModuleImage may make src load its image from
        /// disk first.
        /// </summary>
        public void UpdateModuleInfo(IIOModule src)
        {
            if (src == null) return;
            MinCCWVersion = src.MinCCWVersion;
            MinFWOSVersion = src.MinFWOSVersion;
            ModuleProfileVersion = src.ModuleProfileVersion;
            upModuleID = src.UpModuleID;
            isOptionalModule = src.IsOptionalModule;
            vendorID = src.VendorID;
            moduleType = src.ModuleType;
            prodType = src.ProductType;
            prodCode = src.ProductCode;
            // src must also implement IModuleCatalogInfo, because the catalog name, description,
            // category and icon are read through that interface.
            catalog = ((IModuleCatalogInfo)src).CatalogName;
            desc = ((IModuleCatalogInfo)src).Description;
            category = ((IModuleCatalogInfo)src).Category;
            moduleID = src.ModuleID;
            moduleRev = src.ModuleRevision;
            IsDefaultRevisionValue = src.IsDefaultRevision;
            numOfInputs = src.NumOfInputs;
            numOfInputConfigGrps = src.NumOfInputConfigGrps;
            inputsOffset = src.InputsOffset;
            numOfOutputs = src.NumOfOutputs;
            numOfOutputConfigGrps = src.NumOfOutputConfigGrps;
            outputsOffset = src.OutputsOffset;
            numOfConfigData = src.NumOfConfigData;
            numOfStatus = src.NumOfStatus;
            statusOffset = src.StatusOffset;
            numOfControls = src.NumOfControls;
            controlOffset = src.ControlOffset;
            numOfUnusedInputs = src.NumOfUnusedInputs;
            numOfUnusedOutputs = src.NumOfUnusedOutputs;
            uiSupport = src.UISupport;
            dataAccessor = src.DataAccessor;
            moduleImage = src.ModuleImage;
            moduleIcon = ((IModuleCatalogInfo)src).ModuleIcon;
            supportedSlots = src.SupportedSlots;
            cipClass = src.CipClass;
            targetFamilies = src.TargetFamilies;
            targetExceptions = src.TargetExceptions;
            udfbLibrary = src.UDFBLibrary;
            helpFile = src.HelpFile;
            moduleImageName = src.ModuleImageName;
            moduleIconName = src.ModuleIconName;
            moduleIcon = ((IModuleCatalogInfo)src).ModuleIcon;
            moduleImage = src.ModuleImage;
        }

        /// <summary>
        /// Discrete revisions are split by ParseSeriesRevisionWord, and non-discrete revisions keep
        /// the major part in the high byte, so 0x0203 gives 2. Other module types throw, and so do
        /// DeviceKey and CompareTo, which read this property.
        /// </summary>
        public ushort MajorRev
        {
            get
            {
                if (moduleType == 1/*Discrete*/)
                {
                    byte major, minor1, minor2;
                    string series_;
                    Utilities.ParseSeriesRevisionWord(moduleRev, out series_, out major, out minor1,out minor2);
                    return major;
                }
                else if (moduleType == 2/*NonDiscrete*/)
                {
                    return (ushort)((moduleRev >> 8) & 0x00ff);
                }
                else
                {
                    throw new InvalidOperationException("IOModule.MajorRev: Unsupported moduleType");
                }
            }
        }

        /// <summary>
        /// For non-discrete modules the minor part is the low byte, so 0x0203 gives 3. For discrete
        /// modules it is the first minor part the parser returns.
        /// </summary>
        public ushort MinorRev
        {
            get
            {
                if (moduleType == 1/*Discrete*/)
                {
                    byte major, minor1, minor2;
                    string series_;
                    Utilities.ParseSeriesRevisionWord(moduleRev, out series_, out major, out minor1,out minor2);
                    return minor1;
                }
                else if (moduleType == 2/*NonDiscrete*/)
                {
                    return (ushort)(moduleRev & 0x00ff);
                }
                else
                {
                    throw new InvalidOperationException("IOModule.MinorRev: Unsupported moduleType");
                }
            }
        }
        /// <summary>
        /// Only discrete revisions carry a series. Every other type, including unsupported ones,
        /// gives an empty string instead of throwing.
        /// </summary>
        public string Series
        {
            get
            {
                if (moduleType == 1/*Discrete*/)
                {
                    
                    byte major, minor1, minor2;
                    string series;
                    Utilities.ParseSeriesRevisionWord(moduleRev, out series, out major, out minor1,out minor2);
                    return series;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Built from the vendor, product type, product code and the major revision only. Revisions
        /// that differ only in the minor part therefore share one key.
        /// </summary>
        public string DeviceKey { get { return CIPStandard.GenerateDeviceKey(vendorID, prodType, prodCode, MajorRev); } }

        protected bool IsDefaultRevisionValue;
        public bool IsDefaultRevision
        {
            get { return IsDefaultRevisionValue; }
            set { IsDefaultRevisionValue = value; }
        }

        /// <summary>
        /// Orders by catalog name ignoring case, then by major and minor revision, and a null other
        /// sorts before this. The name check uses exact inequality but the comparison ignores case,
        /// so names that differ only in case return 0 there.
        /// </summary>
        public int CompareTo(IIOModule other)
        {
            if (other == null) return 1;

            if(catalog != ((IModuleCatalogInfo)other).CatalogName)
                return String.Compare(catalog, ((IModuleCatalogInfo)other).CatalogName, StringComparison.OrdinalIgnoreCase);

            // Any case not caught as less or equal returns 1, for example 2.1 against 2.0, or 3.0
            // against 2.5.
            if (MajorRev < other.MajorRev)
            {
                return -1;
            }
            else if (MajorRev == other.MajorRev)
            {
                if(MinorRev < other.MinorRev)
                {
                    return -1;
                }
                else if(MinorRev == other.MinorRev)
                {
                    return 0;
                }
                return 1;
            }

            return 1;
        }

        /// <summary>
        /// Without an IModule, as after the second constructor, the same instance is returned.
        /// Otherwise a new IOModule is built from the same profile and catalog data, but with no
        /// page manager. Fields changed through the Update methods go back to profile values:
        /// ModuleID returns to 0 and a new data accessor is built from the default config data.
        /// Page lookups on the copy give null or Guid.Empty, and only the current icon and image
        /// are carried over.
        /// </summary>
        public IIOModule Clone()
        {
            if (Module == null) return this;
            // Reading ModuleIcon and ModuleImage here may load them from disk before they are
            // passed to the copy.
            IModuleCatalogInfo info =new ModuleCatalogInfo(CatalogName, Category, Description, ModuleIcon);
            IIOModule instance = new IOModule(info, Module, null, ProfileFolderPath)
            {
                moduleIcon = ModuleIcon,
                moduleImage = ModuleImage,
            };
            return instance;
        }
    }
}
