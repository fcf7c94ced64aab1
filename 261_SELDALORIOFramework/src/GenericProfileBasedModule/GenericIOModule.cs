/*
 * Wraps one inner IOModule and presents it through several module interfaces, forwarding most
 * calls and property reads to it. The constructor first copies four values from the generic module
 * into local properties: config tool support, config tool path, help file name and maximum config
 * data length. It then builds the inner IOModule from the catalog info, the module, the page
 * manager and the profile folder path. Every forwarding member checks the inner object for null
 * first. If it is missing, the member returns a fixed fallback instead: 0, false, null,
 * string.Empty, Guid.Empty or the default category. Clone rebuilds a new instance from the inputs
 * the inner IOModule keeps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SELDALOR.DataAccessor;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;
namespace SELDALOR.IOFramework.GenericProfileBasedModule
{
    public class GenericIOModule : IGenericIOModule, IIOModuleEx, IIOModule, IModuleCatalogInfo, IComparable<IIOModule>, IGenericModuleEx
    {
        /// <summary>
        /// Yields CatalogName, so a module with no inner object prints as an empty string.
        /// </summary>
        public override string ToString()
        {
            return CatalogName;
        }
        /// <summary>
        /// Holds all the profile data behind this wrapper and is assigned only in
        /// InitializeBasicModuleInfo. It is typed as IIOModuleEx, so the members of IIOModule and
        /// IModuleCatalogInfo below are reached through explicit casts.
        /// </summary>
        private IIOModuleEx ioModule = null;
        /// <summary>
        /// module must be non-null and implement IGenericModuleEx, or the casts in the first two
        /// statements throw. The four values stored locally are read once here and are not
        /// refreshed from the inner module later.
        /// </summary>
        public GenericIOModule(IModuleCatalogInfo catalogInfo, IGenericModule module, string profileFolderPath, IModuleConfigPageMgr moduleConfigPageMgr)
        {
            IsConfigToolSupported = ((IGenericModuleEx)module).IsConfigToolSupported;
            ConfigToolPath = ((IGenericModuleEx)module).ConfigToolPath;
            HelpFileName = module.HelpFileName;
            MaxConfigDataLen = module.MaxConfigDataLen;
            InitializeBasicModuleInfo(catalogInfo, module, moduleConfigPageMgr, profileFolderPath);
        }
        private void InitializeBasicModuleInfo(IModuleCatalogInfo catalogInfo, IGenericModule module, IModuleConfigPageMgr moduleConfigPageMgr, string profileFolderPath)
        {
            // The same module object is handed on as IModule, so it must also implement that
            // interface or this cast throws InvalidCastException.
            ioModule = new IOModule(catalogInfo, (MSP.ModuleProfileLoader.Base.ModuleInfoInterface.IModule)module, moduleConfigPageMgr, profileFolderPath);
        }
        /// <summary>
        /// Builds the same two entries whatever lcid is. Key 0 is the general page, with an empty
        /// name and flag false. Key 1 is the generic configuration page, with its localized name
        /// and flag true. SortedList orders by key, so the general page always comes first, and
        /// both pages carry the inner module's help file.
        /// </summary>
        public SortedList<int, ModulePageInfo> GetConfigPageInfoSet(int lcid)
        {
            var pageInfoSet = new SortedList<int, ModulePageInfo>();

            var helpFile = ((IIOModule)ioModule).HelpFile;
            // count supplies the consecutive keys 0 and 1. A repeated key would make
            // SortedList.Add throw ArgumentException.
            int count = 0;
            pageInfoSet.Add(count++, new ModulePageInfo(CommDefs.GeneralPageID, string.Empty, helpFile, false));
            pageInfoSet.Add(count++, new ModulePageInfo(CommDefs.GenericConfigPageID, Globalization.Resource.GenericProfileConfigPageName, helpFile, true));

            return pageInfoSet;
        }
        /// <summary>
        /// Returns null when there is no inner module. The query and Update methods that follow use
        /// the same guard-then-forward pattern, each with its own fallback.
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
        /// <summary>
        /// Guid.Empty stands for "no default page" when there is no inner module.
        /// </summary>
        public Guid GetDefaultPageGuid()
        {
            if (ioModule == null)
            {
                return Guid.Empty;
            }
            return ioModule.GetDefaultPageGuid();
        }
        /// <summary>
        /// Returns null, not an empty array, when there is no inner module.
        /// </summary>
        public byte[] GetDefaultConfigData()
        {
            if (ioModule == null)
            {
                return null;
            }
            return ioModule.GetDefaultConfigData();
        }
        /// <summary>
        /// Without an inner module every slot is reported as unsupported.
        /// </summary>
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
        /// Without an inner module this wrapper never matches any other module's type.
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
        /// Takes configuration from another module; the overload below takes it from a config data
        /// accessor. Both pass their argument through unchanged.
        /// </summary>
        public void UpdateModuleConfigurationData(IIOModule module)
        {
            if (ioModule == null)
            {
                return;
            }
            ioModule.UpdateModuleConfigurationData(module);
        }
        public void UpdateModuleConfigurationData(IConfigDataAccessor dataAccessor)
        {
            if (ioModule == null)
            {
                return;
            }
            ioModule.UpdateModuleConfigurationData(dataAccessor);
        }
        /// <summary>
        /// Clone this object
        /// </summary>
        /// <returns>An object which is a clone of this object.</returns>
        public IIOModule Clone()
        {
            // Recovers the constructor inputs from the inner object. Each as-cast yields null when
            // the inner module is not an IOModule.
            IOModule iomodule = ioModule as IOModule;
            IGenericModule genericModule = iomodule == null ? null : iomodule.Module as IGenericModule;
            string profileFolderPath = iomodule == null ? null : iomodule.ProfileFolderPath;
            IModuleConfigPageMgr pageMgr = iomodule == null ? null : iomodule.ModuleConfigPageMgr;
            // CatalogInfo packs the inner module's current catalog name, category, description and
            // icon into a new object for the clone. The four local values are re-read from
            // genericModule, so a ConfigToolPath assigned through its public setter on this
            // instance does not reach the clone.
            GenericIOModule clonedModule = new GenericIOModule(this.CatalogInfo, genericModule, profileFolderPath, pageMgr);

            // carry items over special to N6IOModule, which is not in IIOModule's event interface
            IOModule clonedIOModule = clonedModule.ioModule as IOModule;
            clonedIOModule.ModuleIcon = iomodule.ModuleIcon;
            clonedIOModule.ModuleImage = iomodule.ModuleImage;

            return clonedModule;
        }
        public void UpdateIsOptionalModule(bool isOptionalModule)
        {
            if (ioModule == null)
            {
                return;
            }
            ioModule.UpdateIsOptionalModule(isOptionalModule);
        }
        /// <summary>
        /// The Update methods do no range checks here. Byte parameters limit counts and offsets to
        /// 0 to 255, and ushort identity fields to 0 to 65535.
        /// </summary>
        public void UpdateVendorID(ushort vendorID)
        {
            if (ioModule == null)
            {
                return;
            }
            ioModule.UpdateVendorID(vendorID);
        }
        public void UpdateProductType(ushort prodType)
        {
            if (ioModule == null)
            {
                return;
            }
            ioModule.UpdateProductType(prodType);
        }
        public void UpdateProductCode(ushort prodCode)
        {
            if (ioModule == null)
            {
                return;
            }
            ioModule.UpdateProductCode(prodCode);
        }
        public void UpdateRevision(ushort revision)
        {
            if (ioModule == null)
            {
                return;
            }
            ioModule.UpdateRevision(revision);
        }
        /// <summary>
        /// A null upModuleID is forwarded as is.
        /// </summary>
        public void UpdateUpModuleID(ushort? upModuleID)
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
        /// <summary>
        /// Accepts only sources that implement IGenericIOModule. Any other module is ignored
        /// without error, and so is null, because the is-test is false for null.
        /// </summary>
        public void UpdateModuleInfo(IIOModule src)
        {
            if (!(src is IGenericIOModule))
            {
                return;
            }
            if (ioModule == null)
            {
                return;
            }
            ioModule.UpdateModuleInfo(src);
        }
        /// <summary>
        /// The read-only properties from here on share one fallback scheme when there is no inner
        /// module. Numbers give 0, booleans false and most strings string.Empty, except VendorName,
        /// which gives null. Versions, lists and objects give null.
        /// </summary>
        public Version ModuleProfileVersion
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }
                return ((IIOModule)ioModule).ModuleProfileVersion;
            }
        }
        /// <summary>
        /// Returns a new ModuleCatalogInfo on every call, filled from the inner module's current
        /// values, rather than handing out the inner module itself.
        /// </summary>
        public IModuleCatalogInfo CatalogInfo
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }
                return new ModuleCatalogInfo(((IModuleCatalogInfo)ioModule).CatalogName, ((IModuleCatalogInfo)ioModule).Category, ((IModuleCatalogInfo)ioModule).Description, ((IModuleCatalogInfo)ioModule).ModuleIcon);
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
                return ((IIOModule)ioModule).MinCCWVersion;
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
                return ((IIOModule)ioModule).MinFWOSVersion;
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
                return ((IIOModule)ioModule).ModuleType;
            }
        }
        public ushort? UpModuleID
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }
                return ((IIOModule)ioModule).UpModuleID;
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
                return ((IIOModule)ioModule).IsOptionalModule;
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
                return ((IIOModule)ioModule).VendorID;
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
                return ((IIOModule)ioModule).ProductType;
            }
        }

        /// <summary>
        /// Property represents the value of the AutoRun key in the Module configuration profile .
        /// Value determines whether the Config tool needs to be launched automatically on Double-click or Right-Click -> Edit
        /// </summary>
        public bool IsConfigToolSupported { get; private set; }

        /// <summary>
        /// This is the raw string embedded in profile -> ConfigToolPath attribute defined for EDS Modules
        /// It can be a :
        ///  - Path to be relative to profile folder location or
        ///  - it can be a URI or any other uri supported by Type.StartProcess(uri) .
        /// If this is empty but IsConfigToolSupported becomes true, CCW falls back to an embedded System Tool from within the profile folder.
        /// Profile->AdditionalRequiredFiles will be installed as a part of "UDC plugin install" in the "Plugins" folder under the AddOnProfiles folder.
        /// </summary>
        public string ConfigToolPath { get; set; }

        /// <summary>
        /// Copied from the generic module in the constructor and otherwise only set privately. The
        /// general page view model's OpenHelpFile combines it with ProfileFolderPath.
        /// </summary>
        public string HelpFileName { get; private set; }

        public UInt16 ProductCode
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).ProductCode;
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
                return ((IModuleCatalogInfo)ioModule).CatalogName;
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
                return ((IModuleCatalogInfo)ioModule).Description;
            }
        }
        /// <summary>
        /// default(Categories) is the enum's zero value.
        /// </summary>
        public Categories Category
        {
            get
            {
                if (ioModule == null)
                {
                    return default(Categories);
                }
                return ((IModuleCatalogInfo)ioModule).Category;
            }
        }
        /// <summary>
        /// The setter goes through UpdateModuleID, so assigning this property and calling that
        /// method behave the same. Both are silently ignored when there is no inner module.
        /// </summary>
        public byte ModuleID
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).ModuleID;
            }
            set
            {
                if (ioModule == null)
                {
                    return;
                }
                ioModule.UpdateModuleID(value);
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
                return ((IIOModule)ioModule).ModuleRevision;
            }
        }
        /// <summary>
        /// MajorRev is the value the general page view model shows and compares for compatibility.
        /// ModuleRevision is the full value used there for slot checks and for looking up another
        /// revision.
        /// </summary>
        public UInt16 MajorRev
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).MajorRev;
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
                return ((IIOModule)ioModule).MinorRev;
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
                return ((IIOModule)ioModule).Series;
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
                return ((IIOModule)ioModule).DeviceKey;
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
                return ((IIOModule)ioModule).IsDefaultRevision;
            }
        }
        /// <summary>
        /// These counts and offsets are packed into the ModuleSelectedEventArgs that the general
        /// page raises when the user picks another revision.
        /// </summary>
        public byte InputDataCount
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).InputDataCount;
            }
        }
        public byte NumOfInputs
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).NumOfInputs;
            }
        }
        public byte InputsOffset
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).InputsOffset;
            }
        }
        public byte NumOfInputConfigGrps
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).NumOfInputConfigGrps;
            }
        }
        public byte OutputDataCount
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).OutputDataCount;
            }
        }
        public byte NumOfOutputs
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).NumOfOutputs;
            }
        }
        public byte OutputsOffset
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).OutputsOffset;
            }
        }
        public byte NumOfOutputConfigGrps
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).NumOfOutputConfigGrps;
            }
        }
        public byte NumOfStatus
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).NumOfStatus;
            }
        }
        public byte StatusOffset
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).StatusOffset;
            }
        }
        public byte NumOfControls
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).NumOfControls;
            }
        }
        public byte ControlOffset
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).ControlOffset;
            }
        }
        public byte NumOfConfigData
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).NumOfConfigData;
            }
        }
        public byte NumOfUnusedInputs
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).NumOfUnusedInputs;
            }
        }
        public byte NumOfUnusedOutputs
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).NumOfUnusedOutputs;
            }
        }
        /// <summary>
        /// Returns null without an inner module, so callers that pass DataAccessor on (as the
        /// revision-change event does) must allow for null.
        /// </summary>
        public IConfigDataAccessor DataAccessor
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }
                return ((IIOModule)ioModule).DataAccessor;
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
                return ((IIOModule)ioModule).UISupport;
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
                return ((IIOModule)ioModule).ModuleImage;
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
                return ((IModuleCatalogInfo)ioModule).ModuleIcon;
            }
        }
        /// <summary>
        /// Returns whatever list object the inner module returns for target families, or null
        /// without an inner module.
        /// </summary>
        public List<string> TargetFamilies
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }
                return ((IIOModule)ioModule).TargetFamilies;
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
                return ((IIOModule)ioModule).TargetExceptions;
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
                return ((IIOModule)ioModule).UDFBLibrary;
            }
        }
        /// <summary>
        /// Comes from the inner module, unlike HelpFileName, which was copied from the generic
        /// module at construction. GetConfigPageInfoSet attaches this value to both pages.
        /// </summary>
        public string HelpFile
        {
            get
            {
                if (ioModule == null)
                {
                    return string.Empty;
                }
                return ((IIOModule)ioModule).HelpFile;
            }
        }
        /// <summary>
        /// Raw value from the inner module. IsSupportedSlot is answered by the inner module
        /// directly and does not read this property here.
        /// </summary>
        public ushort SupportedSlots
        {
            get
            {
                if (ioModule == null)
                {
                    return 0;
                }
                return ((IIOModule)ioModule).SupportedSlots;
            }
        }
        public List<ushort> CipClass
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }
                return ((IIOModule)ioModule).CipClass;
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
                return ((IIOModule)ioModule).ModuleImageName;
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
                return ((IIOModule)ioModule).ModuleIconName;
            }
        }
        public MSP.ModuleProfileLoader.Base.ICompanyInfo CompanyInfo
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }
                return ((IIOModule)ioModule).CompanyInfo;
            }
        }
        /// <summary>
        /// The general page's GenericVendeName passes this value on unchanged, including its null
        /// fallback.
        /// </summary>
        public string VendorName
        {
            get
            {
                if (ioModule == null)
                {
                    return null;
                }
                return ((IIOModule)ioModule).VendorName;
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
                return ((IIOModule)ioModule).MaxNumInSlots;
            }
        }

        /// <summary>
        /// Reads through an as-cast to the concrete IOModule instead of an interface. The result is
        /// null, not string.Empty, when the inner object is not an IOModule.
        /// </summary>
        public string ProfileFolderPath
        {
            get
            {
                IOModule iomodule = ioModule as IOModule;
                return iomodule == null ? null : iomodule.ProfileFolderPath;
            }
        }

        /// <summary>
        /// With no inner module this instance sorts before any other (-1). Otherwise the inner
        /// module decides the order, and it must implement IComparable&lt;IIOModule&gt; or the cast
        /// throws.
        /// </summary>
        public int CompareTo(IIOModule other)
        {
            if (ioModule == null)
            {
                return -1;
            }
            return ((IComparable<IIOModule>)ioModule).CompareTo(other);
        }

        /// <summary>
        /// Copied once from the generic module in the constructor; no member here changes it
        /// afterwards.
        /// </summary>
        public byte MaxConfigDataLen { get; private set; }
    }
}
