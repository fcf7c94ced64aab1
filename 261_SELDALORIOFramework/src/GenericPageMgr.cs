/*
 * Builds the configuration pages for profile-driven modules and loads the module profile XML
 * behind them. The base class calls CreateConfigPageInstance with a page ID, which selects either
 * the general page or the configuration page. Both are WPF user controls wrapped in a
 * WPFControlContainer, bound to a view model that receives this manager, and given a scroll
 * minimum taken from the control's minimum size. InitializeModuleProfileMgr reads the file at
 * ModuleProfilePath into moduleProfileMgr. The three module-kind checks classify the module from
 * upModuleId.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using GenericModuleGeneralPageViewModel = SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel.GenericModuleGeneralPageViewModel;
using GenericModuleGeneralPageView = SELDALOR.IOFramework.GenericProfileGeneralPage;
using GenericModuleConfigurationPageViewModel = SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel.GenericProfileConfigurationPageViewModel;
using GenericModuleConfigurationPageView = SELDALOR.IOFramework.GenericProfileConfigurationPage;
using SELDALOR.IOFramework.Globalization;
namespace SELDALOR.IOFramework
{
    internal class GenericPageMgr : ConfigPageMgrBase
    {
        #region constructor

        /// <summary>
        /// All state, including the profile path, is handed to the base class; this class declares
        /// no fields of its own.
        /// </summary>
        public GenericPageMgr(string moduleProfileFullPath, IIOModuleManager moduleMgr, IIOModule module)
            : base(moduleMgr, module, moduleProfileFullPath)
        {
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Initialize a page resource manager with this method
        /// </summary>
        /// <returns></returns>
        protected override IModuleResourceMgr InitializeResourceManager()
        {
            // Returns null, so this class supplies no page resource manager.
            return null;
        }

        /// <summary>
        /// Initialize a module configuration data convertor
        /// </summary>
        /// <returns></returns>
        protected override IModuleConfigDataConvertor InitializeDataConvertor()
        {
            // Returns null, so this class supplies no configuration data convertor.
            return null;
        }


        /// <summary>
        /// Initialize a page instance in this method
        /// </summary>
        /// <returns></returns>
        protected override IConfigPage CreateConfigPageInstance(Guid pageID, string catalogName, Version fwOSVersion)
        {            
            // Only the general page ID is matched; any other ID, known or not, yields the
            // configuration page.
            if (pageID == CommDefs.GeneralPageID)
            {
                return CreateGeneralPage();
            }
            else
            {
                return CreateConfigurationPage();                
            }
        }
        #endregion

        #region Private method and functions
        private IConfigPage CreateGeneralPage()
        {
            // The container is created first because the view takes it in its constructor and
            // subscribes to its online status event.
            WPFControlContainer generalContainer = new WPFControlContainer(this, CommDefs.GeneralPageID, String.Empty);

            GenericModuleGeneralPageViewModel generalModel = new GenericModuleGeneralPageViewModel(this);

            GenericModuleGeneralPageView generalPage = new GenericModuleGeneralPageView(generalContainer);

            // Setting DataContext is what connects the XAML bindings to the view model.
            generalPage.DataContext = generalModel;

            // The minimum size is read in WPF device-independent units; WPF's default of 0 would
            // give no scroll minimum.
            double contentControlWidth = generalPage.MinWidth;
            double contentControlHeight = generalPage.MinHeight;

            generalContainer.AddUserControl(generalPage);
            generalContainer.Visible = true;
            generalContainer.Dock = DockStyle.Fill;
            // The container's AutoScrollMinSize is set from the page's minimum size, so that when
            // scrolling is enabled the container scrolls once it is smaller than the page.
            SetScrollMinSize(generalContainer, contentControlWidth, contentControlHeight);

            return generalContainer;

        }

        private void SetScrollMinSize(WPFControlContainer container, double controlWidth, double controlHeight)
        {
            // Converts WPF units to container pixels with the container's scale factor. For
            // example, MinWidth 400 at a factor of 1.25 gives 500, and the int casts truncate, so
            // 412.8 becomes 412.
            double containerWidth = controlWidth * container.ContainerScaleFactor.Width;
            double containerHeight = controlHeight * container.ContainerScaleFactor.Height;

            container.AutoScrollMinSize = new System.Drawing.Size((int)containerWidth, (int)containerHeight);

        }
        private IConfigPage CreateConfigurationPage()
        {
            // Same sequence as the general page, with the configuration page ID and its own view
            // and view model.
            WPFControlContainer configPageContainer = new WPFControlContainer(this, CommDefs.GenericConfigPageID, String.Empty);

            GenericModuleConfigurationPageViewModel configPageModel = new GenericModuleConfigurationPageViewModel(this);

            GenericModuleConfigurationPageView configPage = new GenericModuleConfigurationPageView(configPageContainer);

            configPage.DataContext = configPageModel;

            double contentControlWidth = configPage.MinWidth;
            double contentControlHeight = configPage.MinHeight;

            configPageContainer.AddUserControl(configPage);
            configPageContainer.Visible = true;
            configPageContainer.Dock = DockStyle.Fill;
            SetScrollMinSize(configPageContainer, contentControlWidth, contentControlHeight);

            configPageContainer.AddUserControl(configPage);
            return configPageContainer;
        }

        /// <summary>
        /// Initialize a generic file Module profile manager
        /// </summary>
        protected override void InitializeModuleProfileMgr()
        {
            try
            {
                // A missing path or a file that does not exist returns quietly, leaving
                // moduleProfileMgr as it was; only a failure while loading or building the manager
                // raises an error.
                if (String.IsNullOrEmpty(this.ModuleProfilePath))
                    return;
                if (!File.Exists(this.ModuleProfilePath))
                    return;
                // XElement.Load throws on malformed XML; that and any exception from the manager
                // constructor are wrapped below.
                XElement moduleProfileRoot = XElement.Load(this.ModuleProfilePath);
                moduleProfileMgr = new GenericModuleProfileMgr(moduleProfileRoot, this, this.ModuleProfilePath);
             }
            catch (Exception ex)
            {
                // The wrapping exception carries the profile path in its message and keeps the
                // original as the inner exception.
                throw new CCWException(String.Format(Resource.InitXAMLModuleProfileMgrFailedMessage, this.ModuleProfilePath), ex);
            }

        }

        /// <summary>
        ///  Tests if the module is a Micro800 Plug-In Module.
        /// </summary>
        /// <returns></returns>
        public override bool IsUPModule()
        {
            // A null upModuleId means no plug-in ID is known, so the answer is false.
            return upModuleId != null && PPICDConstants.IsUPModule(upModuleId.Value);
        }

        /// <summary>
        ///  Tests if the module is a Micro800 Plug-In IO Module.
        /// </summary>
        /// <returns></returns>
        public override bool IsUPIOModule()
        {
            // Same null guard as IsUPModule; only the check applied to the ID differs.
            return upModuleId != null && PPICDConstants.IsUPIO(upModuleId.Value);
        }

        public override bool IsExpansionModule()
        {
            if (upModuleId != null)
            {
                // With an ID present, only the invalid physical-ID value counts as an expansion
                // module; any other ID gives false.
                return upModuleId == PPICDConstants.ModulePhysicalID_INVALID;
            }

            //If the upModuleId is null then return true as MSP modules doesn't have the UP module id set
            return true;
        }

        #endregion
    }
}
