using System;
using SELDALOR.IOFramework;
using SELDALOR.Expansion.IQx.View;
using System.Reflection;                        //<-- Needed by "GetProfileProvider" method below.
using System.IO;                                //<-- Needed by "GetProfileProvider" method below.
using System.Xml.Linq;                          //<-- Needed by "InitializeModuleProfileMgr" method below.
using SELDALOR.Expansion.IQx.ViewModel;
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;   //<-- Needed by "InitializeModuleProfileMgr" to support CCW exception handling. 
using log4net;

namespace SELDALOR.Expansion.IQx
{
    /// <summary>
    /// Page manager for the 32-channel digital input expansion module. It mirrors the 16-channel
    /// manager, with its own GUID, product code, profile and page ID.
    /// </summary>
    public class IQ32PageMgr : ConfigPageMgrBase
    {
        private static readonly ILog logger_ = LogManager.GetLogger(typeof(IQ32PageMgr));
        //Module Instance 
        private const string moduleInstanceGuidStr = "a7632af7-d0a1-11e1-ba66-782bcbaafa49";
        // Device ID info returned by the module itself.
        private const ushort moduleProductCode = 1145;
        /// <summary>
        /// Product code 1145 is what separates this module from the 16-channel one (1144). The type
        /// and vendor are shared.
        /// </summary>
        private const ushort moduleProductType = 7;
        private const ushort moduleVendorID = 1;

        /// <summary>
        /// The parameterless form still sets the instance GUID so the identity is known without a
        /// live module.
        /// </summary>
        public IQ32PageMgr() : base(null, null, String.Empty)
        {
            // This GUID must stay distinct from the 16-channel manager's.
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }

        public IQ32PageMgr(IIOModuleManager moduleMgr, IIOModule module) : base(moduleMgr, module, String.Empty)
        {
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }

        /// <summary>
        /// Initializes the module resource manager.
        /// </summary>
        /// <returns></returns>
        protected override IModuleResourceMgr InitializeResourceManager()
        {
            return new IQ32ResManager();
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
            // Only the 32-channel configuration page is built here. Other IDs, including General,
            // go to the base class.
            if (pageID == CommDefs.IQ32PageID)
            {
                WPFControlContainer wpfCnt = new WPFControlContainer(this, pageID, catalogName);
                IQxWPFCtrl tmodCnfgPage = new IQxWPFCtrl(new IQxViewModel(this, pageID));
                // Capture the minimum size before hosting, because the scroll area depends on it.
                double desiredWidth = tmodCnfgPage.MinWidth;
                double desiredHeight = tmodCnfgPage.MinHeight;

                wpfCnt.AddUserControl(tmodCnfgPage);
                wpfCnt.Visible = true;
                wpfCnt.Dock = System.Windows.Forms.DockStyle.Fill;
                // This keeps the control scrollable instead of clipped when the container is
                // smaller than it.
                SetScrollMinSize(wpfCnt, desiredWidth, desiredHeight);

                return wpfCnt;
            }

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
                XElement xeXMLDeviceInfo = XElement.Parse(IQxResources.IQ32T);

                // Get the _DYMOD .net dll profile provider
                IDllModuleProfileProvider profileProvider = GetProfileProvider();

                // The embedded profile is the IQ32T resource, not one named IQ32.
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
                // The cause is logged, then wrapped in a localized CCWException with the original
                // as the inner exception.
                logger_.ErrorFormat(ex.Message);
                throw new CCWException(IQxResources.InitIQ32MgrFailedMessage, ex);
            }
        }

         /// <summary>
         /// Initializing the profile provider to configure the module based on the input types received
         /// from it.
         /// </summary>
         /// <returns></returns>
         private IDllModuleProfileProvider GetProfileProvider()
         {
             // The provider is pointed at this add-in's own DLL path and its directory.
             string codeBase = Assembly.GetExecutingAssembly().Location;
             string assemblyName = Path.GetDirectoryName(codeBase);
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
            // The keys order the page tree: General at 0, configuration at 1.
            SortedList<int, ModulePageInfo> configPageList = new SortedList<int, ModulePageInfo>()
            {
                { 0, new ModulePageInfo(CommDefs.GeneralPageID, IQxResources.GeneralCaption, helpFileName, false) },
                { 1, new ModulePageInfo(CommDefs.IQ32PageID, IQxResources.IQxConfigurationPage, helpFileName, true) },
            };

            return configPageList;
        }

         /// <summary>
         /// Initializes the default page id to be IQ32PageID if the pageid is not specified 
         /// </summary>
         protected override void SetDefaultPage()
         {
             // A request without a page lands on the 32-channel configuration page.
             this.defaultPageID = CommDefs.IQ32PageID;
         }

         public override bool IsUPModule()
         {
             return false;
         }

         public override bool IsUPIOModule()
         {
             return false;
         }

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
             // Multiply by the container scale, for example 400 x 300 at 1.5 gives 600 x 450. The
             // cast then truncates the fractional part.
             double desiredWidth = controlWidth * (container.ContainerScaleFactor.Width);
             double desiredHeight = controlHeight * (container.ContainerScaleFactor.Height);
             container.AutoScrollMinSize = new System.Drawing.Size((int)desiredWidth, (int)desiredHeight);
         }
    }
}
