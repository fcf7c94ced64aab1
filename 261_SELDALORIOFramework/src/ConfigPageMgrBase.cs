using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

using log4net;

using SELDALOR.DataAccessor;
using SELDALOR.IOFramework.Globalization;
using SELDALOR.IOFramework.GenericDLLBasedModule.View;
using SELDALOR.IOFramework.GenericDLLBasedModule.ViewModel;
using SELDALOR.MSP.ModuleProfileLoader.Base;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Base implemetation of ConfigPageMgr
    /// Derived class should have default contructor set to CCW profile flow
    /// Specific I/O module has to over ride default constructor
    /// </summary>
    public abstract class ConfigPageMgrBase : IModuleConfigPageMgr, IModuleEvent, IDisposable
    {
        #region fields
        /// <summary>
        /// Logging instance
        /// </summary>
        private static ILog logger_ = LogManager.GetLogger(typeof(ConfigPageMgrBase));

        /// <summary>
        /// Config item name of the CIP configuration byte array
        /// </summary>
        private const string ByteArrayCIPDataID = "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED";

        /// <summary>
        /// Picture used when the module image file is missing
        /// </summary>
        private const string DefaultModulePicture = "DefExpModule.png";

        /// <summary>
        /// Module type of an embedded module
        /// </summary>
        private const ushort EmbeddedModuleType = 1;

        /// <summary>
        /// Module type of an expansion module
        /// </summary>
        private const ushort ExpansionModuleType = 2;

        /// <summary>
        /// Prarms to initialize module management
        /// </summary>
        private IModuleResourceMgr resMgr;
        private IIOModuleManager moduleMgr;
        private IIOModule ioModule_;
        private IConfigDataAccessor dataAccessor;
        private string moduleProfilePath;

        #region contained module detailed information
        /// <summary>
        /// Type of the module
        /// </summary>
        protected ushort moduleType;

        /// <summary>
        /// profile version of this contained module
        /// </summary>
        protected Version version;

        /// <summary>
        /// Module code id from Up module, if this is a local module, this module
        /// id is invalid
        /// </summary>
        protected ushort? upModuleId;

        /// <summary>
        /// Vendor ID of this module
        /// </summary>
        protected ushort vendorId;

        /// <summary>
        /// Product type of this module
        /// </summary>
        protected ushort prodType;

        /// <summary>
        /// Product code of this module 
        /// </summary>
        protected ushort prodCode;

        /// <summary>
        /// Current series/Minor revision of this module, here only MSBy of the series/minor
        /// revision is considered. 
        /// For example, series/minor revision mapping with uint16 value as below:
        /// 1.0 - 0x0001, 1.1 - 0x0101, 1.2 - 0x0201, 1.3 - 0x0301
        /// 2.0 - 0x0002, 2.1 - 0x0102, 2.2 - 0x0202
        /// 3.0 - 0x0003, 3.1 - 0x0103, 3.2 - 0x0203 ...
        /// </summary>
        protected ushort curSeriesRev;

        /// <summary>
        /// Module name, this name will be displayed in CCW flow
        /// </summary>
        protected string catalogName;

        /// <summary>
        /// Module categories
        /// </summary>
        protected Categories category;

        // module description from profile
        protected string description;

        /// <summary>
        /// User slot id in a config flow, this is also 1 based like
        /// module id from RSLinx, default value is 0, which means no
        /// modules are selected to slot
        /// </summary>
        protected int slotId;

        /// <summary>
        /// Number of physical digital inputs
        /// </summary>
        protected byte numOfInputs;

        /// <summary>
        /// The number of input groups
        /// </summary>
        protected byte numOfInputConfigGrps;

        /// <summary>
        /// The starting byte in the byte stream number of digital inputs
        /// 0 based
        /// </summary>
        protected byte inputsOffset;

        /// <summary>
        /// Number of physical digital outputs
        /// </summary>
        protected byte numOfOutputs;

        /// <summary>
        /// The number of output groups
        /// </summary>
        protected byte numOfOutputConfigGrps;

        /// <summary>
        /// The starting byte in the byte stream number of digital inputs
        /// 0 based
        /// </summary>
        protected byte outputsOffset;

        /// <summary>
        /// Number of words of default configuration data. Each word is 4
        /// bytes
        /// </summary>
        protected byte numOfConfigWords;

        /// <summary>
        /// Number of status points
        /// </summary>
        protected byte numOfStatus;

        /// <summary>
        /// Number of control points
        /// </summary>
        protected byte numOfControls;

        /// <summary>
        /// The starting byte in the byte stream number of status
        /// 0 based
        /// </summary>
        protected byte statusOffset;

        /// <summary>
        /// The starting byte in the byte stream number of controls
        /// 0 based
        /// </summary>
        protected byte controlOffset;

        /// <summary>
        /// Number of unused digital inputs
        /// </summary>
        protected byte numOfUnusedInputs;

        /// <summary>
        /// Number of unused digital outputs
        /// </summary>
        protected byte numOfUnusedOutputs;

        /// <summary>
        /// CIP Object Class ID for configuration.
        /// </summary>
        protected List<ushort> cipClass;

        /// <summary>
        /// List of target controller types the I/O module supports, and
        /// the target controller types is an enumeration Platforms, which
        /// includes Classic, Micro500, MicroXXX and CompactLogix Platform.
        /// </summary>
        protected List<string> targetFamilies;

        /// <summary>
        /// List of target controller types the I/O module doesn't support, and
        /// the target controller types is an enumeration Platforms, which
        /// includes Classic, Micro500, MicroXXX and CompactLogix Platform.
        /// </summary>
        protected List<string> targetExceptions;

        /// <summary>
        /// File name of default UDFB stored in module profile;
        /// </summary>
        protected string uDFBLibrary;

        /// <summary>
        /// Help file name
        /// </summary>
        protected string helpFileName;

        /// <summary>
        /// The name of the image shown in .xaml configPage
        /// </summary>
        protected string imageFileName;

        /// <summary>
        /// The name of the profile icon shown where module list is
        /// required
        /// </summary>
        protected string iconFileName;

        /// <summary>
        ///  Cached copy of the module configuration data
        /// </summary>
        protected byte[] configurationData;

        /// <summary>
        /// Configuration data that comes from xml modulprofile
        /// Only used for reset module
        /// </summary>
        protected byte[] defConfigData;

        /// <summary>
        /// Flag indicating if user modified the configuraiton.
        /// After the module is downloaded, the flag should be set to
        /// false. False indicates the module configuration is different
        /// from the running module on the target.
        /// </summary>
        protected bool isDirty;

        /// <summary>
        /// Default version set in the module profile
        /// </summary>
        protected ushort defSeriesRev;

        /// <summary>
        /// Supported series revisions of this module
        /// </summary>
        protected List<ushort> validSeriesRevs;

        /// <summary>
        /// Unique module ID. A unique ID generator is necessary to
        /// represent a contained/local module. Currently only global
        /// unique ID is used, serial # for example is also an awesome
        /// default
        /// </summary>
        protected Guid moduleInstance;

        /// <summary>
        /// module configuration data convertor
        /// </summary>
        protected IModuleConfigDataConvertor dataConvtor;

        /// <summary>
        /// Engineer module profile version
        /// </summary>
        protected Version moduleProfileVersion;

        /// <summary>
        /// Minimum controller/project version requirement
        /// </summary>
        protected Version minCCWVersion;

        /// <summary>
        /// Minimum controller firmware requirement
        /// </summary>
        protected Version minFWOSVersion;

        /// <summary>
        /// default page ID that should be opened when module is double clicked in I/O Module pane
        /// </summary>
        protected Guid defaultPageID;

        /// <summary>
        /// Which slot of Micro820 the I/O module allows to be installed
        /// </summary>
        protected ushort supportedSlot;

        /// <summary>
        /// Configure which kind of UI can be displayed, defined in UISupport
        /// enumeration
        /// </summary>
        protected ushort uiSupport;

        /// <summary>
        /// A module profile manager helps to select profile in module
        /// library
        /// </summary>
        protected IModuleProfileMgr moduleProfileMgr;

        /// <summary>
        /// Company info from profile loader
        /// </summary>
        protected ICompanyInfo companyInfo;

        /// <summary>
        /// Vendor name
        /// </summary>
        protected string vendorName;

        /// <summary>
        /// Max number of this I/O module can be installed
        /// </summary>
        protected ushort maxNumInSlots;
        #endregion
        #endregion

        #region public interfaces

        #region events
        /// <summary>
        /// Call back function to evaluate module status dirty or not
        /// </summary>
        public event EventHandler IsDirtyChanged;

        /// <summary>
        /// Call back function to evaluate module's revision has been changed
        /// E.g.: Contained module profile is changed to higher revision  
        /// </summary>
        public event EventHandler<ModuleSelectedEventArgs> ModuleRevisionChanged;
        #endregion

        #region properties

        /// <summary>
        /// Provide such information for this particular I/O module
        /// </summary>
        public IModuleResourceMgr ResourceMgr { get { return resMgr; } }

        /// <summary>
        /// Configuration data convertor
        /// </summary>
        public IModuleConfigDataConvertor DataConvertor { get { return dataConvtor; } }

        /// <summary>
        /// Get profile version
        /// </summary>
        /// <returns>Major.Minor for this profile</returns>
        public Version GetModuleProfileVersion()
        {
            return this.version;
        }

        /// <summary>
        /// Supplier and product information. (Logo, URL, Contact Name, Address,
        /// Phone Number, Fax Number, E-Mail)
        /// </summary>
        public ICompanyInfo CompanyInfo
        {
            get { return companyInfo; }
        }

        /// <summary>
        /// Module ID for parent I/O module (if not a local module), otherwise the UpModuleID is
        /// 0xFFFF.
        /// </summary>
        public ushort? UpModuleID { get { return upModuleId; } }

        /// <summary>
        /// Vendor ID for expansion I/O module
        /// </summary>
        public ushort VendorID { get { return vendorId; } }

        /// <summary>
        /// Vendor display name
        /// </summary>
        public string VendorName
        {
            get { return vendorName; }
        }

        /// <summary>
        /// Max number of this expansion I/O module
        /// </summary>
        public ushort MaxNumInSlots { get { return maxNumInSlots; } }

        /// <summary>
        /// Product type for expansion I/O module
        /// </summary>
        public ushort ProdType { get { return prodType; } }

        /// <summary>
        /// Product code for expansion I/O module
        /// </summary>
        public ushort ProdCode { get { return prodCode; } }

        /// <summary>
        /// Series revision for expansion I/O module (current user selected)
        /// </summary>
        public ushort Revision { get { return curSeriesRev; } }

        /// <summary>
        /// Module catalog part number for expansion I/O module
        /// </summary>
        public string CatalogName { get { return catalogName; } }

        /// <summary>
        /// Number of physical digital inputs
        /// </summary>
        public ushort NumOfInputs { get { return numOfInputs; } }

        /// <summary>
        /// Number of physical digital outputs
        /// </summary>
        public ushort NumOfOutputs { get { return numOfOutputs; } }

        /// <summary>
        /// The number of input groups
        /// </summary>
        public ushort NumOfInputGrp { get { return numOfInputConfigGrps; } }

        /// <summary>
        /// The number of output groups
        /// </summary>
        public ushort NumOfOutputGrp { get { return numOfOutputConfigGrps; } }

        /// <summary>
        /// Number of words in default configuration
        /// </summary>
        public ushort NumOfDefConfigData { get { return numOfConfigWords; } }

        /// <summary>
        /// The starting byte in the byte stream number of digital inputs
        /// 0 based
        /// </summary>
        public ushort InputsOffset { get { return inputsOffset; } }

        /// <summary>
        /// The starting byte in the byte stream number of digital outputs
        /// 0 based
        /// </summary>
        public ushort OutputsOffset { get { return outputsOffset; } }

        /// <summary>
        /// Category of the module
        /// </summary>
        public Categories Category { get { return category; } }

        /// <summary>
        /// Configure which kind of UI can be displayed, defined in UISupport
        /// enumeration
        /// </summary>
        public ushort UISupport { get { return uiSupport; } }

        /// <summary>
        /// Module profile description
        /// </summary>
        public string Description { get { return description; } }

        /// <summary>
        /// Default configuration data
        /// </summary>
        public byte[] DefaultConfigData { get { return defConfigData; } }

        /// <summary>
        /// Get type of the module
        /// </summary>
        public ushort ModuleType { get { return moduleType; } }

        /// <summary>
        /// CIP Object ID for configure this module
        /// </summary>
        public List<ushort> CipClass { get { return cipClass; } }

        /// <summary>
        /// Number of status points
        /// </summary>
        public ushort NumOfStatus { get { return numOfStatus; } }

        /// <summary>
        /// Number of control points
        /// </summary>
        public ushort NumOfControls { get { return numOfControls; } }

        /// <summary>
        /// The starting byte in the byte stream number of status
        /// 0 based
        /// </summary>
        public ushort StatusOffset { get { return statusOffset; } }

        /// <summary>
        /// The starting byte in the byte stream number of controls
        /// 0 based
        /// </summary>
        public ushort ControlOffset { get { return controlOffset; } }

        /// <summary>
        /// Number of unused digital inputs
        /// </summary>
        public ushort NumOfUnusedInputs { get { return numOfUnusedInputs; } }

        /// <summary>
        /// Number of unused digital outputs
        /// </summary>
        public ushort NumOfUnusedOutputs { get { return numOfUnusedOutputs; } }

        /// <summary>
        /// Default UDFB library name
        /// </summary>
        public string UDFBLibrary { get { return uDFBLibrary; } }

        /// <summary>
        /// Help file path 
        /// </summary>
        public string HelpFileName { get { return helpFileName; } }

        /// <summary>
        /// List of target controller the I/O module supports
        /// </summary>
        public List<string> TargetFamilies { get { return targetFamilies; } }

        /// <summary>
        /// List of target controller the I/O module doesn't support
        /// </summary>
        public List<string> TargetExceptions { get { return targetExceptions; } }

        /// <summary>
        /// Image file path
        /// </summary>
        public Image ModuleImage
        {
            get
            {
                Image img = null;
                try
                {
                    // The image is loaded from the folder of the derived module's assembly. On any
                    // failure, the default picture in the current working directory is used
                    // instead.
                    img = Image.FromFile(Path.Combine(Path.GetDirectoryName(this.GetType().Assembly.Location), iconFileName));
                }
                catch
                {
                    logger_.ErrorFormat("Image file for {0} is missing, default image used", this.GetType().Assembly.FullName);
                    // This fallback is not guarded, so a missing default picture throws out of the
                    // getter.
                    img = Image.FromFile(Path.Combine(Directory.GetCurrentDirectory(), DefaultModulePicture));
                }

                return img;
            }
        }

        /// <summary>
        /// Image file in 16x16 pixel to show in the Micro800 I/O module tree
        /// </summary>
        public Image ModuleIcon
        {
            get
            {
                Image img = null;
                try
                {
                    // The same fallback applies here as for ModuleImage. Each get reads the file
                    // again and returns a new Image that the caller must dispose.
                    img = Image.FromFile(Path.Combine(Path.GetDirectoryName(this.GetType().Assembly.Location), imageFileName));
                }
                catch
                {
                    logger_.ErrorFormat("Image file for {0} is missing, default image used", this.GetType().Assembly.FullName);
                    img = Image.FromFile(Path.Combine(Directory.GetCurrentDirectory(), DefaultModulePicture));
                }

                return img;
            }
        }

        public string IconFileName { get { return iconFileName; } }

        /// <summary>
        /// Guid of the page that should be open by default
        /// </summary>
        public Guid DefaultPageID { get { return defaultPageID; } }
        #endregion

        #region methods

        /// <summary>
        /// Custom or initialize construtor
        /// </summary>
        protected abstract IModuleResourceMgr InitializeResourceManager();

        /// <summary>
        /// Construct data converter; a module without one (as the expansion plug-ins) keeps none.
        /// </summary>
        /// <returns></returns>
        protected virtual IModuleConfigDataConvertor InitializeDataConvertor()
        {
            return null;
        }

        /// <summary>
        /// Initialize the module profile manager of this module
        /// </summary>
        protected abstract void InitializeModuleProfileMgr();

        /// <summary>
        /// Check if this module is an Up module
        /// </summary>
        /// <returns></returns>
        public abstract bool IsUPModule();

        /// <summary>
        /// Check if this module is an I/O module of an Up module
        /// </summary>
        /// <returns></returns>
        public abstract bool IsUPIOModule();

        /// <summary>
        /// Check if this module is an expansion module
        /// </summary>
        /// <returns></returns>
        public abstract bool IsExpansionModule();

        /// <summary>
        /// Ctor for adding instance of this module in the project.
        /// This ctor will load module profile from RS XML profile library, 
        /// IOFramework requires each I/O module, including generic, has to have
        /// a module profile library in RSLogix XML format supported by CCW v5.30.
        /// If you don't like RS module profile, generic module and contained I/O
        /// modules, you should overwrite the ctor.
        /// 
        /// Generic I/O Module profile ( new a module in the project )
        /// </summary>
        public ConfigPageMgrBase()
        {
            // Initialize module profile library
            this.InitializeModuleProfileMgr();

            // Initialize module default info
            InitializeModuleBasicInfo();

            // Construct data access default version
            dataAccessor = new IOModuleDataAccessor(catalogName, defConfigData);

            // Construct a copy of the config data for CCW.
            configurationData = (byte[])defConfigData.Clone();

            // Create a list of series revision
            this.InitializeSeriesRevisionList();

            // Construct resource manager
            resMgr = InitializeResourceManager();

            // Construct data convertor 
            this.InitializeDataConvertor();

            // This is a virtual call from the constructor, so a derived override runs before the
            // derived constructor body.
            this.SetDefaultPage();

            if (resMgr == null)
            {
                logger_.ErrorFormat("ConfigPageMgrBase.Ctor: resMgr is not initialized correctly.");
            }
        }

        /// <summary>
        /// Constructor for adding an existing I/O module in a project
        /// Construct ConfigPageManager for add an module in the Micro800 IO project,
        /// if moduleProfileName is provided, then this module manager (ConfigPageMgr) 
        /// will be construct from the file specified by the moduleProfileName
        /// </summary>
        /// <param name="moduleMgr">module manager</param>
        /// <param name="module">a module in the project</param>
        /// <param name="moduleProfileName"></param>
        public ConfigPageMgrBase(IIOModuleManager moduleMgr, 
                                 IIOModule module, 
                                 string moduleProfileName = "")
        {
            // Construct from exisiting module in the project
            if (module != null)
            {
                // An existing module brings its own data accessor, so its saved configuration is
                // kept. The default accessor below is created only when there is none.
                dataAccessor = module.DataAccessor;
            }

            // The profile path has to be set before InitializeBasicInfo runs, because
            // FormatCompanyInfo derives the logo folder from it.
            moduleProfilePath = moduleProfileName;

            // Initialize module profile library
            InitializeModuleProfileMgr();

            // Initialize module default info
            InitializeModuleBasicInfo();

            // construct data access 
            if (dataAccessor == null)
            {
                // Construct data access default version
                dataAccessor = new IOModuleDataAccessor(catalogName, defConfigData);
            }

            // Construct a copy of the config data for CCW.
            this.InitializeConfigurationData();
            
            // Create a list of series revision
            InitializeSeriesRevisionList();

            // Construct resource manager
            this.resMgr = InitializeResourceManager();

            // Update module series revision to selected revision
            if (module != null)
            {
                // This overrides the default revision that InitializeModuleBasicInfo set, so the
                // existing module keeps its chosen revision.
                this.curSeriesRev = module.ModuleRevision;
                // The slot comes from the low five bits of ModuleID, minus one. For example,
                // ModuleID 0x0023 gives 3 - 1 = 2. A value of 0 in those bits gives -1.
                this.slotId = ((module.ModuleID & 0x001F) - 1);
            }
            else
            {
                this.curSeriesRev = this.defSeriesRev;
            }

            SetDefaultPage();

            if (resMgr == null)
            {
                logger_.ErrorFormat("ConfigPageMgrBase.Ctor: resMgr is not initialized correctly.");
            }

            // The module manager and module are stored last, so nothing called earlier in
            // construction can rely on them.
            this.moduleMgr = moduleMgr;
            this.ioModule_ = module;            
        }

        #region interface implementations
        /// <summary>
        /// Generic event handler for GeneralPage series rev change
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">ModuleRevChangedEventArgs</param>
        protected void GeneralPage_ModuleRevisionChanged(object sender, ModuleRevChangedEventArgs e)
        {
            // A revision change first tries to convert the current buffer to the new revision. If
            // that is not possible, it falls back to the new revision's default profile data.
            if (e != null)
            {
                // step 1: convert configuration data
                byte[] configData = null;
                // The converter is used only when it says it can convert from the current revision
                // to the new one. Otherwise the user's edits are not carried over.
                if (this.dataConvtor != null && this.dataConvtor.CanConvert(this.Revision, e.NewRevision))
                {
                    configData = this.dataConvtor.ConvertConfigData(this.Revision, e.NewRevision, this.configurationData);

                }
                else
                {
                    // This relies on moduleMgr, which only the constructor that takes a module
                    // manager assigns, and Dispose sets it to null.
                    configData = this.moduleMgr.GetModuleConfigDataFromModuleProfile(this.upModuleId, this.vendorId,
                        this.prodType, this.prodCode, e.NewRevision);
                }

                if(configData != null)
                {
                    // step 2: update configurationdata buffer
                    IOModuleDataAccessor dataOneRev = new IOModuleDataAccessor(this.CatalogName, configData);
                    // The new revision's point counts and offsets come from its own profile. If
                    // that profile is not found, no event is raised even though the config data
                    // was obtained.
                    IIOModule newMod = moduleMgr.GetIOModule(this.upModuleId, this.vendorId, prodType, prodCode, e.NewRevision);

                    if(newMod != null)
                    {
                        // The event carries the original ioModule_ and a new data accessor built
                        // over the new revision's data. This object's own fields are not updated
                        // here.
                        this.OnModuleRevisionChanged(new ModuleSelectedEventArgs(
                            true, this.ioModule_, e.NewRevision, (ushort)newMod.InputDataCount, (ushort)newMod.OutputDataCount, 
                            (ushort)newMod.NumOfInputs, (ushort)newMod.NumOfOutputs, (ushort)newMod.NumOfStatus, 
                            (ushort)newMod.NumOfControls, (ushort)newMod.StatusOffset, (ushort)newMod.ControlOffset,
                            dataOneRev
                            ));
                    }
                    
                }
                else
                {
                    logger_.ErrorFormat("ConfigPageMgrBase.GeneralPage_ModuleRevisionChanged: Failed to get module configuration data");
                }                
            }
        }

        protected void IConfigPage_IsDirtyChanged(object sender, PageConfigChangedEventArgs e)
        {
            if (e != null)
            {
                // Edits to the CIP configuration byte array are merged into the cached buffer
                // according to the edited item's data type. Edits to any other item name go
                // straight to the data accessor by name.
                if (ByteArrayCIPDataID == e.ConfigItemName)
                {
                    // The DataType is checked first, and then the args are cast to the matching
                    // generic type. If the two disagree, the cast yields null and the edit is
                    // ignored.
                    Type itemDataType = e.DataType;
                    if (itemDataType == typeof(byte))
                    {
                        PageConfigChangedEventArgs<byte> bytePageConfigEventArgs = e as PageConfigChangedEventArgs<byte>;
                        if (bytePageConfigEventArgs != null)
                        {
                            UpdateConfigurationData(bytePageConfigEventArgs.ConfigData, bytePageConfigEventArgs.Mask,
                                bytePageConfigEventArgs.ByteOffset);
                        }
                    }
                    else if (itemDataType == typeof(ushort))
                    {
                        PageConfigChangedEventArgs<ushort> ushortPageConfigEventArgs = e as PageConfigChangedEventArgs<ushort>;
                        if (ushortPageConfigEventArgs != null)
                        {
                            UpdateConfigurationData(ushortPageConfigEventArgs.ConfigData, ushortPageConfigEventArgs.Mask,
                                ushortPageConfigEventArgs.ByteOffset);
                        }
                    }
                    else if (itemDataType == typeof(uint))
                    {
                        PageConfigChangedEventArgs<uint> uintPageConfigEventArgs = e as PageConfigChangedEventArgs<uint>;
                        if (uintPageConfigEventArgs != null)
                        {
                            UpdateConfigurationData(uintPageConfigEventArgs.ConfigData, uintPageConfigEventArgs.Mask,
                                uintPageConfigEventArgs.ByteOffset);
                        }
                    }
                    else if (itemDataType == typeof(ulong))
                    {
                        PageConfigChangedEventArgs<ulong> ulongPageConfigEventArgs = e as PageConfigChangedEventArgs<ulong>;
                        if (ulongPageConfigEventArgs != null)
                        {
                            UpdateConfigurationData(ulongPageConfigEventArgs.ConfigData, ulongPageConfigEventArgs.Mask,
                                ulongPageConfigEventArgs.ByteOffset);
                        }
                    }
                    else if(itemDataType == typeof(byte[]))
                    {
                        // Raw byte-array edits are written in full at e.ByteOffset through the
                        // block overload. That overload also stores the buffer into the data
                        // accessor.
                        byte[] byteArrayData = e.RawData as byte[]; 
                        if(byteArrayData != null)
                        {
                            UpdateConfigurationData(byteArrayData, byteArrayData.Length, e.ByteOffset);
                        }
                    }
                }
                else
                {
                    // Many other data accessor composited data structure, here setup callback function for those
                    // composited data structure 
                    UpdateConfigurationData(e.ConfigItemName, e.RawData);
                }
            }
        }

        /// <summary>
        /// Event notification for series/minor revision is changed
        /// </summary>
        protected void OnModuleRevisionChanged(ModuleSelectedEventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot leave a null delegate.
            EventHandler<ModuleSelectedEventArgs> handler = this.ModuleRevisionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Event call back, when this I/O module is edited, fire this event
        /// </summary>
        protected void OnIsDirtyChanged()
        {
            // The same local-copy pattern applies to the dirty event.
            EventHandler handler = this.IsDirtyChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }
        #endregion

        /// <summary>
        /// A null profile leaves every field unchanged. Callers then continue with whatever
        /// defaults the fields already hold.
        /// </summary>
        private void SetModuleFieldInfo(IIOModule moduleProfile)
        {
            if(moduleProfile == null)
            {
                return;
            }
            moduleType = moduleProfile.ModuleType;
            catalogName = moduleProfile.CatalogName;
            prodType = moduleProfile.ProductType;
            prodCode = moduleProfile.ProductCode;
            vendorId = moduleProfile.VendorID;
            category = moduleProfile.Category;
            upModuleId = moduleProfile.UpModuleID;
            defSeriesRev = moduleProfile.ModuleRevision;
            numOfInputs = moduleProfile.NumOfInputs;
            numOfInputConfigGrps = moduleProfile.NumOfInputConfigGrps;
            inputsOffset = moduleProfile.InputsOffset;
            numOfOutputs = moduleProfile.NumOfOutputs;
            numOfOutputConfigGrps = moduleProfile.NumOfOutputConfigGrps;
            outputsOffset = moduleProfile.OutputsOffset;
            numOfConfigWords = moduleProfile.NumOfConfigData;
            numOfStatus = moduleProfile.NumOfStatus;
            numOfControls = moduleProfile.NumOfControls;
            statusOffset = moduleProfile.StatusOffset;
            controlOffset = moduleProfile.ControlOffset;
            numOfUnusedInputs = moduleProfile.NumOfUnusedInputs;
            numOfUnusedOutputs = moduleProfile.NumOfUnusedOutputs;
            cipClass = moduleProfile.CipClass;
            targetFamilies = moduleProfile.TargetFamilies;
            targetExceptions = moduleProfile.TargetExceptions;
            uDFBLibrary = moduleProfile.UDFBLibrary;
            helpFileName = moduleProfile.HelpFile;
            // The default buffer comes from the profile's CIP byte-array item. If the profile
            // lacks that item, defConfigData depends on what GetConfigItemValue returns for it.
            defConfigData = (byte[])moduleProfile.DataAccessor.GetConfigItemValue(ByteArrayCIPDataID);
            imageFileName = moduleProfile.ModuleImageName;
            iconFileName = moduleProfile.ModuleIconName;
            this.moduleProfileVersion = moduleProfile.ModuleProfileVersion;
            this.minCCWVersion = moduleProfile.MinCCWVersion;
            this.minFWOSVersion = moduleProfile.MinFWOSVersion;
            this.supportedSlot = moduleProfile.SupportedSlots;
            this.description = moduleProfile.Description;
            this.vendorName = moduleProfile.VendorName;
            this.maxNumInSlots = moduleProfile.MaxNumInSlots;
            // The company info is passed through FormatCompanyInfo, which may rewrite the logo
            // path on the same object it returns.
            this.companyInfo = FormatCompanyInfo(moduleProfile.CompanyInfo);
        }

        /// <summary>
        /// Image file path might need to be changed when it is stored in temp folder
        /// during project loading from already saved project
        /// </summary>
        /// <param name="companyInfoValue"></param>
        /// <returns></returns>
        private ICompanyInfo FormatCompanyInfo(ICompanyInfo companyInfoValue)
        {
            if(companyInfoValue == null)
            {
                return null;
            }

            // Image file was stored in temp folder when project is loaded
            if (String.IsNullOrWhiteSpace(companyInfoValue.CompanyLogo))
            {
                return companyInfoValue;
            }

            string profilePath = GetProfileParentPath();
            if (String.IsNullOrWhiteSpace(profilePath))
            {
                return companyInfoValue;
            }

            // The logo name is prefixed with the folder of the profile file, using a backslash
            // separator. For example, profile C:\p\m.xml with logo a.png gives C:\p\a.png. Each
            // call prefixes again, because the object is changed in place.
            string logoFullPath = String.Format("{0}\\{1}", profilePath, companyInfoValue.CompanyLogo);
            companyInfoValue.CompanyLogo = logoFullPath;
            return companyInfoValue;
        }

        /// <summary>
        /// Get path of the profile parent folder
        /// </summary>
        /// <returns></returns>
        private string GetProfileParentPath()
        {
            // An empty path, or a path without a backslash, yields an empty string. In that case
            // the logo path is left as given.
            if(String.IsNullOrWhiteSpace(moduleProfilePath))
            {
                return String.Empty;
            }

            // Everything before the last backslash is kept. For example, C:\lib\x\mod.xml gives
            // C:\lib\x.
            int lastIndex = moduleProfilePath.LastIndexOf('\\');
            if (lastIndex < 0)
            {
                return String.Empty;
            }
            return moduleProfilePath.Substring(0, lastIndex);
        }

        /// <summary>
        /// Call this function to initialize module default info, derived
        /// class can override this function and provide other information
        /// </summary>
        protected virtual void InitializeModuleBasicInfo()
        {
            // If the profile manager or its profile list is missing or empty, every module field
            // keeps its default value. Later constructor steps must cope with a null
            // defConfigData.
            if (moduleProfileMgr == null)
            {
                logger_.ErrorFormat("InitializeModuleBasicInfo function failed!");
                return;
            }

            if (moduleProfileMgr.ModuleProfiles == null || moduleProfileMgr.ModuleProfiles.Count() <= 0)
            {
                logger_.ErrorFormat("InitializeModuleBasicInfo function failed!");
                return;
            }

            bool foundProfile = false;
            IEnumerator<IIOModule> ie = moduleProfileMgr.ModuleProfiles.GetEnumerator();
            // The first profile marked as the default revision wins. Any later profiles marked
            // that way are ignored.
            while (ie.MoveNext())
            {
                if (ie.Current.IsDefaultRevision == true)
                {
                    foundProfile = true;
                    this.SetModuleFieldInfo(ie.Current);
                    break;
                }
            }

            if (!foundProfile)
            {
                // With no profile marked as default, the last profile in enumeration order is
                // used.
                this.SetModuleFieldInfo(moduleProfileMgr.ModuleProfiles.LastOrDefault());
            }
        }

        /// <summary>
        /// A list of supported series revision for a module, this function will 
        /// convert user defined revision list into newer list supported by module
        /// 
        /// If module profile manager has been set already, these list of series
        /// revision should be query-able from PM, and this function can be override
        /// in derived class to provide revision list. For example, the user defined 
        /// series revision list is copied to reference (that's a null pointer)!
        /// </summary>
        protected virtual void InitializeSeriesRevisionList()
        {
            // Initialize supported series revision list
            if (this.validSeriesRevs != null)
            {
                // The existing list is cleared rather than replaced, so references already handed
                // out through SupportedRevisions see the new contents.
                validSeriesRevs.Clear();
            }
            else
            {
                validSeriesRevs = new List<ushort>();
            }

			// With no profile manager or no profiles, the supported list stays empty.
			// IsSupportedModuleType then rejects every module.
			if(this.moduleProfileMgr == null)
            {
                return;
            }

            // Iterate module for series revision
            if(this.moduleProfileMgr.ModuleProfiles == null || this.moduleProfileMgr.ModuleProfiles.Count() <= 0)
            {
                return;
            }

            IEnumerator<IIOModule> moduleRevEnumr = this.moduleProfileMgr.ModuleProfiles.GetEnumerator();
            while (moduleRevEnumr.MoveNext())
            {
                // Revisions are added in profile order with no de-duplication or sorting.
                validSeriesRevs.Add(moduleRevEnumr.Current.ModuleRevision);
            }
        }

        /// <summary>
        /// Get speicific info for a config page, derived class need to override this
        /// function 
        /// </summary>
        /// <returns></returns>
        protected virtual SortedList<int, ModulePageInfo> GetConfigPageList()
        {
            // By default there is a single page, the general page at key 0, using the module help
            // file. Keys set the page order.
            return new SortedList<int, ModulePageInfo>()
            {
                {0, new ModulePageInfo(CommDefs.GeneralPageID, IOFrameworkSDK.IOFrameWorkGeneralCaption,
                    this.helpFileName, true)}
            };
        }

        /// <summary>
        /// Setup default page, by default, general page is default page
        /// </summary>
        protected virtual void SetDefaultPage()
        {
            this.defaultPageID = CommDefs.GeneralPageID; 
        }

        /// <summary>
        /// Provide config page for module configuration, default method
        /// </summary>
        /// <param name="pageID">GUID for the page</param>
        /// <param name="catalogName">Catalog name</param>
        /// <param name="fwOSVersion">Firmware version selected in a project</param>
        /// <returns></returns>
        public virtual IConfigPage GetConfigPage(Guid pageID, string catalogName, Version fwOSVersion)
        {
            IConfigPage pageInstance = CreateConfigPageInstance(pageID, catalogName, fwOSVersion);
            if(pageInstance != null)
            {
                // Every page handed out is wired to this manager's dirty handler, so page edits
                // flow into configurationData.
                pageInstance.IsDirtyChanged += this.IConfigPage_IsDirtyChanged;
            }
            return pageInstance;
        }

        /// <summary>
        /// Provide config page for module configuration, default method
        /// </summary>
        /// <param name="pageID">GUID for the page</param>
        /// <param name="catalogName">Catalog name</param>
        /// <param name="fwOSVersion">Firmware version selected in a project</param>
        /// <returns></returns>
        protected virtual IConfigPage CreateConfigPageInstance(Guid pageID, string catalogName, Version fwOSVersion)
        {
            WPFControlContainer configPage = new WPFControlContainer(this, pageID, catalogName);
            GeneralModuleView ucView = new GeneralModuleView(new GeneralModulePageViewModel(this));
            configPage.AddUserControl(ucView);
            return configPage;
        }

        /// <summary>
        /// Get data accessor for this I/O module configuration
        /// i.e.: default I/O mode configuration data
        /// </summary>
        protected virtual void InitializeConfigurationData()
        {
            if(this.dataAccessor != null)
            {
                // The accessor's stored buffer becomes the working copy. It is not cloned here, so
                // edits made through the update methods change that array directly.
                byte[] value = (byte[])dataAccessor.GetConfigItemValue(ByteArrayCIPDataID);
                this.configurationData = value;
            }
            
            // A missing stored buffer falls back to the profile's default array itself rather than
            // to a copy.
            if(configurationData == null)
            {
                // Create a copy of module default configuration
                configurationData = this.DefaultConfigData;
            }
        }

        /// <summary>
        /// Get slot id for this module
        /// </summary>
        /// <returns></returns>
        public virtual int GetModuleSlotId()
        {
            return this.slotId;
        }

        /// <summary>
        /// Called when a project is opened up
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnProjectOpen(EventArgs e)
        {
        }

        /// <summary>
        /// Called when a project is closed
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnProjectClosed(EventArgs e)
        {
        }

        /// <summary>
        /// Called when a project is imported
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnProjectImproted(EventArgs e)
        {
        }

        /// <summary>
        /// Called when a project is exported
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnProjectExported(EventArgs e)
        {
        }

        /// <summary>
        /// Called before associated controller project is downloaded
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnBeforeDownload(EventArgs e)
        {
        }

        /// <summary>
        /// Called after associated controller project is downloaded
        /// Derived class implement other actions and suppress base implementation
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnAfterDownload(EventArgs e)
        {
        }

        /// <summary>
        /// Called before associated controller project is uploaded
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnBeforeUpload(EventArgs e)
        {
        }


        /// <summary>
        /// Called after associated controller project is uploaded
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnAfterUpload(EventArgs e)
        {
        }

        /// <summary>
        /// Called when building the project is about to start
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnStartBuild(EventArgs e)
        {
        }

        public virtual void OnIsOnlineChanged(OnlineStateChangeEventArgs e)
        {
        }

        public virtual void OnRmdModeChanged(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.RmdModeChangedEventArgs e)
        {
        }

        public virtual void OnControllerStateChanged(ControllerStateChangedEventArgs e)
        {
        }

        public virtual void OnConfigDataRefreshed(EventArgs e)
        {
        }

        public virtual void OnCIPObjectDataChanged(EventArgs e)
        {
        }

        #region IModuleConfigPageMgr Interface
        /// <summary>
        /// Get profile version
        /// </summary>
        /// <returns>Major.Minor for this profile</returns>
        public Version ModuleProfileVersion
        {
            get { return this.moduleProfileVersion; }
        }

        /// <summary>
        /// Provider minimum CCW version requirement
        /// </summary>
        /// <returns></returns>
        public Version MinCCWVersion
        {
            get { return minCCWVersion; }
        }

        /// <summary>
        /// Retrieve minimum firmware version requirememnt
        /// </summary>
        /// <returns></returns>
        public Version MinFWOSVersion
        {
            get { return minFWOSVersion; } 
        }

        /// <summary>
        /// Data accessor for the module configuration data
        /// </summary>
        public IConfigDataAccessor DataAccessor
        {
            get { return dataAccessor; }
        }

        public ushort SupportedSlot
        {
            get { return supportedSlot; }
        }

        #endregion

        #region IModuleConfigDataAccess Interface
        /// <summary>
        /// Flag indicating if the module configuration has been modified
        /// </summary>
        public bool IsDirty { get { return isDirty; } }

        /// <summary>
        /// Specifies if the module is online.
        /// </summary>
        public bool IsOnline { get { return moduleMgr.IsOnline; } }

        /// <summary>
        /// Image file path
        /// </summary>
        public string ImageFileName { get { return imageFileName; } }

        /// <summary>
        /// Returns the instance ID for this module.
        /// </summary>
        public Guid ModuleInstanceID { get { return moduleInstance; } }

        /// <summary>
        /// Module page informations, this data should be driven by module profile
        /// </summary>
        public SortedList<int, ModulePageInfo> PageInfoInstances
        {
            get
            {
                // The list is rebuilt on every get, so changes to the returned list are not kept.
                return GetConfigPageList();
            }
        }

        /// <summary>
        /// path of the module selected by user for data download
        /// </summary>
        public string ModuleProfilePath
        {
            get { return moduleProfilePath; }
        }

        /// <summary>
        /// Update byte configuration data
        /// </summary>
        /// <param name="newData">new configuration data</param>
        /// <param name="mask">mask pattern for new data</param>
        /// <param name="byteOffset">offset for the data</param>
        /// <returns>indicating if configuration data is updated</returns>
        public bool UpdateConfigurationData(byte newData, byte mask, int byteOffset)
        {
            // A negative byteOffset passes this check and then throws on the array index. An
            // offset at or past the end returns false and leaves the dirty flag alone.
            if (byteOffset >= this.configurationData.Length)
            {
                return false;
            }

            // Only the bits set in mask change and the rest keep their old value. For example,
            // mask 0x0F, old byte 0xA5 and new 0x3C give (0xF0 & 0xA5) | (0x3C & 0x0F) = 0xA0 |
            // 0x0C = 0xAC. A mask of 0 leaves the byte as it was, yet the module is still marked
            // dirty.
            byte tmp = (byte)((((mask ^ 0xFF) & this.configurationData[byteOffset]) |
                (newData & mask)));

            // Update configuration data buffer.
            this.configurationData[byteOffset] = tmp;

            // Module configuration has been modified.
            this.isDirty = true;
            OnIsDirtyChanged();

            return true;
        }

        /// <summary>
        /// UpdateModuleConfigurationData overloaded function to update configuration data
        /// </summary>
        /// <param name="newData">new configuration data</param>
        /// <param name="mask">mask pattern for new data</param>
        /// <param name="byteOffset">offset for the data</param>
        /// <returns>indicating if configuration data is updated</returns>
        public bool UpdateConfigurationData(ushort newData, ushort mask, int byteOffset)
        {
            // The whole two-byte field must fit inside the buffer. With a 4-byte buffer, offset 2
            // is accepted (2 + 2 = 4) and offset 3 is rejected.
            if (byteOffset + sizeof(ushort) > this.configurationData.Length)
            {
                logger_.ErrorFormat("ModuleControlBase.UpdateConfigurationData: invalid offset, {0}", byteOffset);
                return false;
            }
            // BitConverter reads and writes in the machine's byte order, which is little-endian on
            // Windows PCs. So the low byte of the value sits at byteOffset and the high byte at
            // byteOffset + 1.
            ushort buff = BitConverter.ToUInt16(this.configurationData, byteOffset);
            // This is the same masked merge as the byte overload, done on 16 bits. Mask 0x00FF
            // replaces only the byte at byteOffset and keeps the byte after it.
            ushort tmp = (ushort)(((mask ^ 0xFFFF) & buff)
                | (newData & mask));
            byte[] tmpBytes = BitConverter.GetBytes(tmp);
            // The merged value is copied back byte by byte, so the cached configuration array
            // keeps its identity. Holders of this array see the change in place.
            for (int i = 0; i < sizeof(ushort); ++i)
            {
                this.configurationData[byteOffset + i] = tmpBytes[i];
            }

            this.isDirty = true;
            OnIsDirtyChanged();
            return true;
        }

        /// <summary>
        /// UpdateConfigurationData overloaded method
        /// </summary>
        /// <param name="newData">new configuration data</param>
        /// <param name="mask">mask pattern for new data</param>
        /// <param name="byteOffset">offset for the data</param>
        /// <returns>indicating if configuration data is updated</returns>
        public bool UpdateConfigurationData(uint newData, uint mask, int byteOffset)
        {
            // The four-byte field must fit entirely in the buffer. For example, an 8-byte buffer
            // accepts offsets 0 to 4.
            if(byteOffset + sizeof(uint) > this.configurationData.Length)
            {
                logger_.ErrorFormat("ModuleControlBase.UpdateConfigurationData: invalid offset, {0}", byteOffset);
                return false;
            }
            // The field is read in the machine's byte order, like the ushort overload, and written
            // back the same way.
            uint buff = BitConverter.ToUInt32(this.configurationData, byteOffset);
            uint tmp = (uint)(((mask ^ 0xFFFFFFFF) & buff)
                | (newData & mask));
            byte[] tmpBytes = BitConverter.GetBytes(tmp);
            for (int i = 0; i < sizeof(uint); ++i)
            {
                this.configurationData[byteOffset + i] = tmpBytes[i];
            }

            this.isDirty = true;
            OnIsDirtyChanged();
            return true;
        }

        /// <summary>
        /// UpdateConfigruationData overloaded method
        /// </summary>
        /// <param name="newData">new configuration data</param>
        /// <param name="mask">mask pattern for new data</param>
        /// <param name="byteOffset">offset for the data</param>
        /// <returns>indicating if configuration data is updated</returns>
        public bool UpdateConfigurationData(ulong newData, ulong mask, int byteOffset)
        {
            // The eight-byte field must fit in the buffer, so an 8-byte buffer accepts only offset
            // 0.
            if (byteOffset + sizeof(ulong) > this.configurationData.Length)
            {
                logger_.ErrorFormat("ModuleControlBase.UpdateConfigurationData: invalid offset, {0}", byteOffset);
                return false;
            }
            ulong buff = BitConverter.ToUInt64(this.configurationData, byteOffset);
            ulong tmp = (ulong)(((mask ^ 0xFFFFFFFFFFFFFFFF) & buff)
                | (newData & mask));
            byte[] tmpBytes = BitConverter.GetBytes(tmp);
            for (int i = 0; i < sizeof(ulong); ++i)
            {
                this.configurationData[byteOffset + i] = tmpBytes[i];
            }

            this.isDirty = true;
            OnIsDirtyChanged();
            return true;
        }

        /// <summary>
        /// Update block of configuration buffer
        /// </summary>
        /// <param name="newData"></param>
        /// <param name="length"></param>
        /// <param name="byteOffset"></param>
        /// <returns></returns>
        public bool UpdateConfigurationData(byte[] newData, int length, int byteOffset)
        {
            // This rejects a null array and any length larger than the array holds.
            if (newData == null || newData.Length < length)
            {
                return false;
            }

            // This bounds check uses the full newData.Length rather than length.
            if ((byteOffset + newData.Length) > this.configurationData.Length)
            {
                return false;
            }

            // Only the first length bytes are copied, starting at byteOffset.
            for (int i = 0; i < length; ++i)
            {
                this.configurationData[byteOffset + i] = newData[i];
            }

            this.isDirty = true;
            // The block overload does not raise IsDirtyChanged itself. It pushes the whole cached
            // buffer into the data accessor under the CIP byte-array item name. The result and the
            // dirty event depend on SetConfigItemValue returning 0.
            return UpdateConfigurationData(ByteArrayCIPDataID, this.configurationData);
        }

        /// <summary>
        /// UpdateConfigurationData overloaded method
        /// This function call the data accessor SetConfigItemValue function to update
        /// configuration data with the newData paramter. If the name is unable to be parse, or
        /// SetConfigItemValue function return error, this function will return false
        /// </summary>
        /// <param name="name">name for the configuration data to be updated</param>
        /// <param name="newData">new configuraiton data</param>
        /// <returns></returns>
        public bool UpdateConfigurationData(string name, object newData)
        {
            bool ret = false;

            // Without a data accessor, nothing is stored and false is returned.
            if (this.DataAccessor != null)
            {
                // A return value of 0 from SetConfigItemValue counts as success. Any other value
                // leaves both isDirty and the event untouched and returns false.
                if (this.DataAccessor.SetConfigItemValue(name, newData) == 0)
                {
                    this.isDirty = true;
                    OnIsDirtyChanged();
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// UpdateConfigurationData overloaded method
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="instID"></param>
        /// <param name="attrID"></param>
        /// <param name="newData"></param>
        /// <returns></returns>
        public bool UpdateConfigurationData(ushort classID, ushort instID, ushort attrID, object newData)
        {
            // This overload always returns false and changes nothing.
            return false;
        }
        #endregion
        #endregion

        #region IProfileMgr Interface
        /// <summary>
        /// Supported series revision list
        /// </summary>
        public List<ushort> SupportedRevisions { get { return validSeriesRevs; } }

        /// <summary>
        /// Default series revision
        /// </summary>
        public ushort DefaultRevision{ get { return defSeriesRev; } }

        /// <summary>
        /// Current series revision
        /// </summary>
        public ushort CurrentRevision { get { return curSeriesRev; } }

        /// <summary>
        /// Check if this I/O module profile supports a module
        /// </summary>
        /// <param name="module">a module whose configuration data buffer to be checked</param>
        /// <returns>true, if this I/O module supports the module, false otherwise</returns>
        public bool IsSupportedModuleType(IIOModule module)
        {
            if (module == null)
            {
                return false;
            }

            // Modules of a different module type are never supported, whatever their IDs.
            if (moduleType != module.ModuleType)
            {
                return false;
            }

            // For a expansion I/O module, its config data length can be check in advance
            if (moduleType == ExpansionModuleType)
            {
                // An expansion module matches on parent module ID, vendor and a supported
                // revision. Product type and code are not compared.
                return (upModuleId == module.UpModuleID
                  && vendorId == module.VendorID
                  && 0 <= this.SupportedRevisions.FindIndex(delegate(ushort rev)
                  {
                      return rev == module.ModuleRevision;
                  }));
            }
            else if (moduleType == EmbeddedModuleType)
            {
                // An embedded module matches on vendor, product type, product code and a supported
                // revision.
                return (vendorId == module.VendorID
                    && prodType == module.ProductType
                    && prodCode == module.ProductCode
                    && 0 <= this.SupportedRevisions.FindIndex(delegate(ushort rev)
                  {
                      return rev == module.ModuleRevision;
                  }));
            }
            else
            {
                // Should not get here
                return false;
            }
        }
        #endregion

        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (!IsDisposed)
            {
                if (isDisposing)
                {
                    // Only the module manager reference is dropped. After this, IsOnline and
                    // revision changes that fall back to profile data would throw.
                    moduleMgr = null;
                }

                // The flag makes repeated Dispose calls do nothing.
                IsDisposed = true;
            }
        }

        /// <summary>
        /// This property indicates whether the object has been disposed.
        /// </summary>
        protected bool IsDisposed { get; private set; }


        /// <summary>
        /// Module profiles loaded for this I/O module
        /// </summary>
        public IEnumerable<IIOModule> Modules { get { return moduleProfileMgr.ModuleProfiles.AsEnumerable<IIOModule>(); } }

        /// <summary>
        /// IIOModule instance this instance of ConfigPageMgrBase Object Hold
        /// Only assigned when constructed from an existing module in the project
        /// </summary>
        public IIOModule IOModuleObj
        {
            get
            {
                if(ioModule_ == null)
                {
                    // This throws when the manager was built without an existing module, for
                    // example through the parameterless constructor.
                    throw new Exception("ConfigPageMgr.ioModule_ is null");
                }
                return ioModule_; 
            }
        }
        #endregion
    }
}
