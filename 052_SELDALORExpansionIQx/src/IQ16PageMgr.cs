// This group of using statements represent the namespace dependencies of this class.
// Note that this class is meant to be a starting point, and layer additional functionality
// is added.

using System;
using SELDALOR.IOFramework;
using SELDALOR.Expansion.IQx.View;
using SELDALOR.Expansion.IQx.ViewModel;
using System.Reflection;                 //<-- Needed by "GetProfileProvider" method below.
using System.IO;                         //<-- Needed by "GetProfileProvider" method below.
using System.Xml.Linq;                   //<-- Needed by "InitializeModuleProfileMgr" method below.
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;   //<-- Needed by "InitializeModuleProfileMgr" to support CCW exception handling. 
using log4net;

namespace SELDALOR.Expansion.IQx
{
    /// <summary>
    /// Page manager for the 16-channel digital input expansion module. It registers the General and
    /// configuration pages, supplies the module identity and builds the WPF configuration page.
    /// </summary>
    public class IQ16PageMgr : ConfigPageMgrBase
    {
        private static readonly ILog logger_ = LogManager.GetLogger(typeof(IQ16PageMgr));
        //Module Instance 
        private const string moduleInstanceGuidStr = "a7632af6-d0a1-11e1-ba66-782bcbaafa49";
        // Device ID info returned by the module itself.
        private const ushort moduleProductCode = 1144;
        /// <summary>
        /// Product code, type and vendor together identify the module to the profile manager. Only
        /// the product code (1144 here, 1145 for the 32-channel module) tells the two modules
        /// apart.
        /// </summary>
        private const ushort moduleProductType = 7;
        private const ushort moduleVendorID = 1;

        /// <summary>
        /// The parameterless form passes null manager and module to the base and still sets the
        /// instance GUID, so the identity is available even without a live module.
        /// </summary>
        public IQ16PageMgr() : base(null, null, String.Empty)
        {
            // The instance GUID has to differ from the 32-channel manager's, which differs only in
            // its first group.
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }

        public IQ16PageMgr(IIOModuleManager moduleMgr, IIOModule module) : base(moduleMgr, module, String.Empty)
        {
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }

        /// <summary>
        /// Initializes the module resource manager.
        /// </summary>
        /// <returns></returns>
        protected override IModuleResourceMgr InitializeResourceManager()
        {
            return new IQ16ResManager();
        }

        /// <summary>
        /// Creates the configuration page for the given page ID
        /// </summary>
        /// <param name="pageID">requesting page ID</param>
        /// <param name="catalogName">module instance name</param>
        /// <param name="fwOSVersion">Current module firmware version , this information is used to selectively construct different
        /// version of configuration UI.</param>
        /// <returns>Configuration page that is pageID specific</returns>
        protected override IConfigPage CreateConfigPageInstance(Guid pageID, string catalogName, Version fwOSVersion)
        {
            // Only the 16-channel configuration page is built here. The General page and any other
            // ID go to the base class.
            if (pageID == CommDefs.IQ16PageID)
            {
                WPFControlContainer wpfCnt = new WPFControlContainer(this, pageID, catalogName);
                IQxWPFCtrl tmodCnfgPage = new IQxWPFCtrl(new IQxViewModel(this, pageID));
                // Read the minimum size before the control is hosted, because the scroll area is
                // sized from it.
                double desiredWidth = tmodCnfgPage.MinWidth;
                double desiredHeight = tmodCnfgPage.MinHeight;

                wpfCnt.AddUserControl(tmodCnfgPage);
                wpfCnt.Visible = true;
                wpfCnt.Dock = System.Windows.Forms.DockStyle.Fill;
                // Without a scroll minimum, a container smaller than the control would clip it
                // instead of showing scroll bars.
                SetScrollMinSize(wpfCnt, desiredWidth, desiredHeight);
                return wpfCnt;
            }

            // Any ID this manager does not build is handled by the base class.
            return base.CreateConfigPageInstance(pageID, catalogName, fwOSVersion);
        }

        /// <summary>
        /// Initialize module profile manager based on embedded resource information.
        /// </summary>
         protected override void InitializeModuleProfileMgr()
        {
            try
            {
                // Initialize module configuration profile manager with embedded device 
                // profile from reference module product code and version.
                XElement xeXMLDeviceInfo = XElement.Parse(IQxResources.IQ16);

                // Get the _DYMOD .net dll profile provider
                IDllModuleProfileProvider profileProvider = GetProfileProvider();

                // The second argument is passed as null. The embedded profile and the provider
                // supply the device description.
                moduleProfileMgr = new ModuleProfileManager(
                    xeXMLDeviceInfo,
                    null,
                    moduleProductCode,
                    moduleProductType,
                    moduleVendorID,
                    this,
                    profileProvider);
            }
            catch (Exception ex)
            {
                // The message is logged here because the rethrown exception carries only a
                // localized generic text. The original exception is kept as the inner exception.
                logger_.ErrorFormat(ex.Message);
                throw new CCWException(IQxResources.InitIQ16MgrFailedMessage, ex);
            }
        }

         /// <summary>
         /// Initializing the profile provider to configure the module based on the input types received
         /// from it.
         /// </summary>
         /// <returns></returns>
         private IDllModuleProfileProvider GetProfileProvider()
         {
             // Location is the on-disk path of this add-in's DLL, and its directory is where the
             // provider is pointed.
             string codeBase = Assembly.GetExecutingAssembly().Location;
             string assemblyName = Path.GetDirectoryName(codeBase);
             // This passes the full name of the declaring type, IQ16PageMgr, not an assembly name.
             string currentAssembly = MethodBase.GetCurrentMethod().DeclaringType.ToString();

             return new DllModuleProfileProvider(assemblyName, codeBase, currentAssembly);
         }

        /// <summary>
        /// Get Configuration Module Page List
        /// </summary>
        /// <returns>A SortedList of configuration pages.  The list position is the 
        /// order the page appears on the page tree, and the the value is a  
        /// ModulePageInfo object that contains various information about the page</returns>
        protected override SortedList<int, ModulePageInfo> GetConfigPageList()
        {
            // The keys set the order in the page tree: General first, then configuration. Only the
            // configuration entry is passed true.
            SortedList<int, ModulePageInfo> configPageList = new SortedList<int, ModulePageInfo>()
            {
                { 0, new ModulePageInfo(CommDefs.GeneralPageID, IQxResources.GeneralCaption, helpFileName, false) },
                { 1, new ModulePageInfo(CommDefs.IQ16PageID, IQxResources.IQxConfigurationPage, helpFileName, true) },
            };

            return configPageList;
        }

         /// <summary>
         /// Initializes the default page id to be IQ16PageID if the pageid is not specified 
         /// </summary>
         protected override void SetDefaultPage()
         {
             // Without this, a request that names no page would have no fixed target. This makes
             // it the configuration page rather than General.
             this.defaultPageID = CommDefs.IQ16PageID;
         }

         public override bool IsUPModule()
         {
             return false;
         }

         public override bool IsUPIOModule()
         {
             return false;
         }

         /// <summary>
         /// The module is reported as an expansion module and neither kind of UP module.
         /// </summary>
         public override bool IsExpansionModule()
         {
             return true;
         }
        /// <summary>
         /// Set the scroll bar of the container so if control size is too big.
         /// </summary>
         /// <param name="container"></param>
         /// <param name="controlWidth"></param>
         /// <param name="controlHeight"></param>
         private void SetScrollMinSize(WPFControlContainer container, double controlWidth, double controlHeight)
         {
             // The scale factor converts the WPF minimum size into container units. For example,
             // 400 x 300 at a scale of 1.25 gives 500 x 375.
             double desiredWidth = controlWidth * (container.ContainerScaleFactor.Width);
             double desiredHeight = controlHeight * (container.ContainerScaleFactor.Height);
             // The casts truncate, so 500.9 becomes 500.
             container.AutoScrollMinSize = new System.Drawing.Size((int)desiredWidth, (int)desiredHeight);
         }
    }
}
