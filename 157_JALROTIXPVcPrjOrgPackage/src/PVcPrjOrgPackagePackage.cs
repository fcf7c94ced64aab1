using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PanelDeviceLibrary;

using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using System.Reflection;
using System.Collections.Generic;

using MsVsShell = Microsoft.VisualStudio.Shell.Interop;

using SELDALOR.AutomationInterface.GraphicTerminal;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcShellInterop;
using JALROTIX.CommonLibrary.Runtime;
using SystemInfo = JALROTIX.CommonLibrary.Runtime.SystemInfo;

namespace JALROTIX.PVcPrjOrgPackage
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    ///
    /// The package is PkgDef.
    /// </summary>
    // this attribute tells the registration utility (regpkg.exe) that this class needs
    // to be registered as package
    [PackageRegistration(UseManagedResourcesOnly = true)]
    // this attribute is used to register the informations needed to show the this package
    // in the Help/About dialog of Visual Studio
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]

    // menu
    [ProvideMenuResource("VSPackage.ctmenu", 1)]
    // define tool window
    [ProvideToolWindow(typeof(ProjectOrganizerToolWindow),
        MultiInstances = false, Transient = false, Style = VsDockStyle.Tabbed)]
    [ProvideToolWindow(typeof(DeviceToolboxToolWindow),
        MultiInstances = false, Transient = false, Style = VsDockStyle.Tabbed)]
    // auto load at startup
    [ProvideAutoLoad("ADFC4E64-0397-11D1-9F4E-00A0C911004F")]

    ///////////////////////////////////////////////////////
    // Package GUID
    [Guid("9b1025c9-9dd4-4aaf-89ba-5445e0f381a5")]

    ///////////////////////////////////////////////////////
    // [ PVc Shell Service ]
    [ProvideService(typeof(SPVcPrjOrgService))]

    ///////////////////////////////////////////////////////
    // [ PVc Toolbox ]
    // This attribute registers the tool in the toolbox...this is needed to allow
    // this package to add tool components to the toolbox. Specifically, it allows
    // this package to be loaded so that it can contribute....Toolbox is for attributed
    // based components ( for non-attributed based tools is for contributed with Microsoft toolbox).
    [ProvideToolboxItems(4,true)]

    ///////////////////////////////////////////////////////
    // [ PVc Preferences ]
    [ProvideOptionPage(typeof(PVcPreferencesDialog),
    "PVcApp",
    "PVcPreferences",
    1002,
    1003, true)]
    [ProvideProfile(typeof(PVcPreferencesDialog),
    "PVcApp",
    "PVcPreferences",
    1002,
    1003,
    true, DescriptionResourceID = 1002)]
    /////////////////////////////////////////////////////////////////////////////
    // PVc Package
    public sealed class PVcPrjOrgPackagePackage : Package, IDisposable
    {
        /// <summary>
        /// Project organizer.
        /// </summary>
        PVcPrjOrgService m_PrjOrgService;

        // ==================================================================
        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require 
        /// any Visual Studio service because at this point the package object is created
        /// but not sited yet inside Visual Studio environment. The place to do all the other
        /// initialization is the Initialize method.
        /// </summary>
        public PVcPrjOrgPackagePackage()
        {
            Trace.WriteLine(String.Format(CultureInfo.CurrentCulture,
                            "Entering constructor for: {0}", this.ToString()));

            // Create PRJ ORG SERVICE.
            m_PrjOrgService = new PVcPrjOrgService(this);

            // Add our services.
            IServiceContainer serviceContainer = (IServiceContainer)this;
            ServiceCreatorCallback callback;
            callback = new ServiceCreatorCallback(this.CreateService);
            // The service is registered with a creator callback and promote set to true, so it is
            // published to the whole shell, not just this package. Other components reach it
            // through Package.GetGlobalService(typeof(SPVcPrjOrgService)). Registering here in the
            // constructor, before Initialize, means a request that arrives while the package is
            // still being sited can already be answered.
            serviceContainer.AddService(typeof(SPVcPrjOrgService), callback, true);
        }

        /////////////////////////////////////////////////////////////////////////
        // Overriden Package Implementation

        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine(String.Format(CultureInfo.CurrentCulture,
                "Entering Initialize() of: {0}", this.ToString()));

            // base.Initialize sites the service provider. The GetService calls that follow depend
            // on it, so it has to run first.
            base.Initialize();

            // Control-P (PRJ ORG) Menu - Show Project Organizer Tool Window on shell env.
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService))
                                                                as OleMenuCommandService;

            // Without a menu command service, none of the commands below are registered and the
            // menu entries stay unhandled. The toolbox is still set up.
            if (mcs != null)
            {
                // Create the command for the tool window
                CommandID toolwndCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    257);
                OleMenuCommand toolwndMenuItem = new OleMenuCommand(
                                                OnShowPrjOrgToolWindow, toolwndCommandID);
                // Visibility is decided again each time the menu is queried, not once at
                // registration. The shell environment can change while the package is loaded.
                toolwndMenuItem.BeforeQueryStatus += new EventHandler(this.EnableIfDS);
                mcs.AddCommand(toolwndMenuItem);

                // Control-J (PRJ ORG) Menu - Show Device Toolbox Tool Window on shell env.
                CommandID toolbxCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    258);
                OleMenuCommand toolbxMenuItem = new OleMenuCommand(
                                                OnShowDevToolboxToolWindow, toolbxCommandID);
                toolbxMenuItem.BeforeQueryStatus += new EventHandler(this.EnableIfDS);
                mcs.AddCommand(toolbxMenuItem);

                // File-Save (PRJ ORG) Menu - Save Application to shell env.
                CommandID saveCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    259);
                OleMenuCommand saveMenuItem = new OleMenuCommand(
                                                OnSavePVcApp, saveCommandID);
                // Save, Close and Save As are shown only in the stand-alone environment, and they
                // are enabled only while an application is open.
                saveMenuItem.BeforeQueryStatus += new EventHandler(this.EnableIfAppOpenedInStandAlone);
                mcs.AddCommand(saveMenuItem);

                // File-Close (PRJ ORG) Menu - Close Application on shell env.
                CommandID closeCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    260);
                OleMenuCommand closeMenuItem = new OleMenuCommand(
                                                OnClosePVcApp, closeCommandID);
                closeMenuItem.BeforeQueryStatus += new EventHandler(this.EnableIfAppOpenedInStandAlone);
                mcs.AddCommand(closeMenuItem);

                // File-Open (PRJ ORG) Menu - Open Application on shell env.
                CommandID openCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    261);
                OleMenuCommand openMenuItem = new OleMenuCommand(
                                                OnOpenPVcApp, openCommandID);
                openMenuItem.BeforeQueryStatus += new EventHandler(this.EnableIfDS);
                mcs.AddCommand(openMenuItem);

                // File-Save As (PRJ ORG) Menu - Save As .pvc File.
                CommandID saveAsCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    262);
                OleMenuCommand saveAsMenuItem = new OleMenuCommand(
                                                OnSaveAsPVcApp, saveAsCommandID);
                saveAsMenuItem.BeforeQueryStatus += new EventHandler(this.EnableIfAppOpenedInStandAlone);
                mcs.AddCommand(saveAsMenuItem);

                // File-New (PRJ ORG) Menu - Create New Application on shell env.
                CommandID newCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    4352);
                OleMenuCommand newMenuItem = new OleMenuCommand(
                                                OnNewPVcApp, newCommandID);
                newMenuItem.BeforeQueryStatus += new EventHandler(this.EnableIfDS);
                mcs.AddCommand(newMenuItem);

                // File-Export (PRJ ORG) Menu - DoNothing.
                CommandID doNothingCommandID = new CommandID(
                                                 GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    4353);
                OleMenuCommand doNothingMenuItem = new OleMenuCommand(
                                                        DoNothing, doNothingCommandID);
                // This command only hosts a submenu, so its handler is empty. Only its query
                // status matters, because it hides or shows the whole group.
                doNothingMenuItem.BeforeQueryStatus += new EventHandler(this.EnableIfDSOrPVcContextInCCWAndAppOpened);
                mcs.AddCommand(doNothingMenuItem);

                // Validate Local (PRJ ORG) Menu - Validate Application on shell env.
                CommandID validateMcdCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    20736);
                OleMenuCommand validateMcdMenuItem = new OleMenuCommand(
                                                OnValidatePVcApp, validateMcdCommandID);
                validateMcdMenuItem.BeforeQueryStatus += new EventHandler(this.EnableIfDSOrPVcContextInCCWAndAppOpened);
                mcs.AddCommand(validateMcdMenuItem);

                ///////////////////////////////////////////////////////
                // [ Download (PRJ ORG) Menu ]
                CommandID doNothingDownloadCommandID = new CommandID(
                                                 GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    4354);
                OleMenuCommand doNothingDownloadMenuItem = new OleMenuCommand(
                                                        DoNothing, doNothingDownloadCommandID);
                // The Download parent is visible only while an application is open. Its children
                // use their own query handlers.
                doNothingDownloadMenuItem.BeforeQueryStatus += new EventHandler(this.QueryDownloadMenuCommand);
                mcs.AddCommand(doNothingDownloadMenuItem);

                //download screens to pv800 menu
                CommandID downloadMcdCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    20993);
                OleMenuCommand downloadMcdMenuItem = new OleMenuCommand(
                                                OnDownloadPVcApp, downloadMcdCommandID);
                downloadMcdMenuItem.BeforeQueryStatus += new EventHandler(this.QueryDownloadPVcAppMenuCommand);
                mcs.AddCommand(downloadMcdMenuItem);

                //download fonts to pv800 menu
                CommandID downloadFontCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    20994);
                OleMenuCommand downloadFontMenuItem = new OleMenuCommand(
                                                OnDownloadFont, downloadFontCommandID);
                downloadFontMenuItem.BeforeQueryStatus += new EventHandler(this.QueryDownloadFontMenuCommand);
                mcs.AddCommand(downloadFontMenuItem);

                //download screen saver to pv800 menu
                CommandID downloadScreenSaverCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    20995);
                OleMenuCommand downloadScreenSaverMenuItem = new OleMenuCommand(
                                                OnDownloadScreenSaver, downloadScreenSaverCommandID);
                downloadScreenSaverMenuItem.BeforeQueryStatus += new EventHandler(this.QueryDownloadScreenSaverMenuCommand);
                mcs.AddCommand(downloadScreenSaverMenuItem);

                ///////////////////////////////////////////////////////
                // [ Upload To PVC (PRJ ORG) Menu ]

                // Upload To PVC (PRJ ORG) Menu - upload
                CommandID uploadFileCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    20742);
                OleMenuCommand uploadFileMenuItem = new OleMenuCommand(
                                                OnUploadPVcApp, uploadFileCommandID);
                // Upload and Change Product Family share one status rule. Both are blocked while a
                // download is in progress.
                uploadFileMenuItem.BeforeQueryStatus += new EventHandler(this.QueryUploadChangeTerminalMenuCommand);
                mcs.AddCommand(uploadFileMenuItem);

                ///////////////////////////////////////////////////////
                // [ Change Product Family (PRJ ORG) Menu ]
                CommandID changeCatalogCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    20741);
                OleMenuCommand changeCatalogMenuItem = new OleMenuCommand(
                                                OnChangeCatalog, changeCatalogCommandID);
                changeCatalogMenuItem.BeforeQueryStatus += new EventHandler(this.QueryUploadChangeTerminalMenuCommand);
                mcs.AddCommand(changeCatalogMenuItem);

                ///////////////////////////////////////////////////////
                // [ Report (PRJ ORG) Menu ]

                // Report-Generate Report (PRJ ORG) Menu - generate html.
                CommandID reportCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    20740);
                OleMenuCommand reportMenuItem = new OleMenuCommand(
                                                OnGenerateReport, reportCommandID);
                reportMenuItem.BeforeQueryStatus += new EventHandler(this.EnableIfDSOrPVcContextInCCWAndAppOpened);
                mcs.AddCommand(reportMenuItem);

                ///////////////////////////////////////////////////////
                // [ Export (PRJ ORG) Menu ]

                // File-Export (PRJ ORG) Menu - .mcd able to open in CCW.
                CommandID exportCommandID = new CommandID(
                                                GuidList.guidPVcPrjOrgPackageCmdSet,
                                                    20739);
                OleMenuCommand exportMenuItem = new OleMenuCommand(
                                                OnExportPVcApp, exportCommandID);
                // Export is offered only inside the PVc context of the CCW environment.
                exportMenuItem.BeforeQueryStatus += new EventHandler(this.EnableIfPVcContextInCCWAndAppOpened);
                mcs.AddCommand(exportMenuItem);

                // [ PVc New Catalog ]
                InitPVcNewCatalogMenu(mcs);

            }// end of if (mcs != null)

            // refresh device toolbox
            ToolboxInitialized += OnRefreshToolbox;
            // Both the first toolbox initialization and a toolbox upgrade rebuild the categories
            // with reset set to true.
            ToolboxUpgraded += OnRefreshToolbox;

            // initialize ccw toolbox;
            InitToolbox(false);

        }// end of Initialize()

        ///////////////////////////////////////////////////////
        // [ Toolbox Initialization ]
        // initialize pvc toolbox
        // note: reset erases the items list in each pvc toolbox category and replaces
        // with the pvc default set, without reset the current items should remain.
        private void InitToolbox(bool bReset)
        {
            // Both the managed toolbox service and the shell IVsToolbox are needed. One removes
            // and selects items; the other removes and adds tabs and items.
            IToolboxService toolboxService = GetService(typeof(IToolboxService))
                as IToolboxService;
            MsVsShell.IVsToolbox ideToolbox = GetService(typeof(MsVsShell.IVsToolbox)) as MsVsShell.IVsToolbox;

            // [Exit]
            if (ideToolbox == null || toolboxService == null)
            {
                // If either service is missing, the toolbox is left as it is and no device library
                // is loaded.
                return;
            }

            // [Reset/Initialize]
            // ============================
            // Note: add reversed order, so that the final display in the toolbox is
            //       intuitive (not rev order).
            List<String> toolboxtabNameList = new List<string>();

            // The order of this list is the order in which the tabs are removed and then added
            // again below. The fill loop calls AddTab in this order, so changing it changes how
            // the categories appear in the toolbox.
            if ( bReset == true )
            {   //Reset
                toolboxtabNameList.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.Entry);
                toolboxtabNameList.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.Display);
                toolboxtabNameList.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.DrawingTools);
                toolboxtabNameList.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.Advanced);
            }
            else
            {   //Initialize
                // The Initialize path adds the names in reverse, as the note above describes, so
                // the tabs show in the intended order on first load.
                toolboxtabNameList.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.Advanced);
                toolboxtabNameList.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.DrawingTools);
                toolboxtabNameList.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.Display);
                toolboxtabNameList.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.Entry);
            }//Reset vs. Initialize

            // [Clear] current pvc toolbox categories
            foreach (String toolboxName in toolboxtabNameList)
            {
                // Items are removed from a category first, then the tab itself. This clears any
                // earlier contents, so a repeated call (from the refresh events) does not leave
                // duplicate items.
                foreach (ToolboxItem item in toolboxService.GetToolboxItems(toolboxName))
                {
                    toolboxService.RemoveToolboxItem(item);
                }

                // The tab is removed and then added back in the loop further down. That rebuilds
                // the tab order from the list, even when a tab already existed.
                ideToolbox.RemoveTab(toolboxName);
            }

            // [Fill]
            // ============================

            // [Load pvcpaneldevicelibrary.dll from path]
            // Create an instance of the .NET SDK Toolbox to get images.
            string loc = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // build the path to the PVcPanelDeviceLibrary.dll
            string dllname = Path.Combine(loc, "PVcPanelDeviceLibrary.dll");
            // The device library is loaded from the same folder as this assembly, by absolute
            // path. The toolbox bitmaps below are read from its manifest resources, so the DLL has
            // to be deployed next to this package.
            Assembly assembly = Assembly.LoadFile(dllname);

            // [Re-add pvc categories to toolbox]
            foreach (String toolboxName in toolboxtabNameList)
            {
                ideToolbox.AddTab(toolboxName);
            }

            // [Add each pvc device to toolbox]
            foreach (DeviceManager.EnumPanelDeviceType enumDeviceType in DeviceManager.PanelDeviceInfo.Keys)
            {
                // DeviceManager.PanelDeviceInfo is enumerated once. Its key order sets the order
                // of items within each category.
                PanelDeviceInfo panelDeviceInfo = DeviceManager.PanelDeviceInfo[enumDeviceType];

                // Check if this device should be visible in the the Toolbox, only if it has a valid
                // toolbox category.
                if (panelDeviceInfo.DesignTimeVisible == true)
                {
                    // Set the correct data in the data object, both the type and a new
                    // instance of the object to create.
                    OleDataObject quiverDataObject = new OleDataObject();
                    // The data object holds the PanelDeviceInfo under its own type, so a drop
                    // target can fetch it with that type as the format key.
                    quiverDataObject.SetData(typeof(PanelDeviceInfo), panelDeviceInfo);

                    // Use the information from the DeviceDescription to create a TBXITEMINFO.
                    MsVsShell.TBXITEMINFO[] tbxItemInfo = new MsVsShell.TBXITEMINFO[1];

                    // Set the name of the device.
                    tbxItemInfo[0].bstrText = panelDeviceInfo.DisplayName;

                    // Read the image
                    Stream stream = assembly.GetManifestResourceStream(panelDeviceInfo.Bitmap);
                    // panelDeviceInfo.Bitmap must name an embedded resource in the loaded library.
                    // A wrong name gives a null stream, and the Bitmap constructor does not accept
                    // a null stream.
                    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream);

                    // Extract the transparency color
                    tbxItemInfo[0].clrTransparent = (uint)System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Magenta);
                    // The toolbox takes a GDI bitmap handle, not a managed Bitmap, so a 16-bit
                    // HBITMAP is created from the managed image.
                    tbxItemInfo[0].hBmp = ControlPaint.CreateHBitmap16Bit(bitmap, System.Drawing.Color.Magenta);

                    // Remove the item when the toolbox is cleared
                    tbxItemInfo[0].dwFlags = (uint)MsVsShell.__TBXITEMINFOFLAGS.TBXIF_DONTPERSIST;

                    // Add the tool to the Toolbox.
                    ErrorHandler.ThrowOnFailure(ideToolbox.AddItem((Microsoft.VisualStudio.OLE.Interop.IDataObject)quiverDataObject, tbxItemInfo, panelDeviceInfo.Category));
                }// end of if (panelDeviceInfo.DesignTimeVisible == true)
            }// end of foreach (EnumPanelDeviceType ...

            // [Select tab] Entry
            toolboxService.SelectedCategory = PanelDeviceLibrary.PVcPanelDeviceLibStrRes.Entry;

            // Force the change to take effect.
            toolboxService.Refresh();

        }// end of InitToolbox()
        #endregion

        /////////////////////////////////////////////////////////////////////////
        // Service Implementation
        private object CreateService(IServiceContainer container, Type serviceType)
        {
            // This is the only service type this package creates. Every request, however often it
            // comes, gets the single PVcPrjOrgService instance built in the constructor.
            if (serviceType == typeof(SPVcPrjOrgService))
                return m_PrjOrgService;

            // Returning null for any other type tells the container this package does not supply
            // it.
            return null;
        }

        /////////////////////////////////////////////////////////////////////////
        // PVc New Catalog Implementation
        readonly int m_BasePVcNewCatalogCmdID = 512;

        /// <summary>
        /// Each platform in SystemInfo.PlatformList gets a File-New command with ID
        /// m_BasePVcNewCatalogCmdID + i. With three platforms that gives 512, 513 and 514.
        /// OnNewPVcApp and OnPVcNewCatalogQueryStatus undo this by subtracting the same base, so
        /// the base and the list order must stay in step with those two methods. The range 512 +
        /// count must not reach the fixed command IDs registered in Initialize, the lowest of which
        /// above it is 4352.
        /// </summary>
        void InitPVcNewCatalogMenu(OleMenuCommandService mcs)
        {
            // [Get platform count]
            int count = (int)SystemInfo.PlatformList.Items.Count;

            // [For each platform]
            for (int i = 0; i < count; i++)
            {
                // Create the command
                CommandID commandID = new CommandID(GuidList.guidPVcPrjOrgPackageCmdSet, m_BasePVcNewCatalogCmdID + i);
                // Every platform command shares the one OnNewPVcApp handler. The handler tells
                // platforms apart only by the command ID, not by anything else on the command.
                OleMenuCommand menuItem = new OleMenuCommand(OnNewPVcApp, commandID);
                // The menu text for each platform entry is set at query time from the platform
                // list, not here.
                menuItem.BeforeQueryStatus += new EventHandler(this.OnPVcNewCatalogQueryStatus);
                mcs.AddCommand(menuItem);
            }

            // When the platform list is empty, the loop adds no command and the New submenu stays
            // empty.
            return;
        }

        #region Toolbox
        /////////////////////////////////////////////////////////////////////////
        // [ Toolbox Shutdown ]
        /// <summary>
        /// removes the PVc Toolboxes from the IDE
        /// </summary>
        private void DeleteToolbox()
        {
            IToolboxService toolboxService = GetService(typeof(IToolboxService))
                as IToolboxService;
            MsVsShell.IVsToolbox ideToolbox = GetService(typeof(MsVsShell.IVsToolbox)) as MsVsShell.IVsToolbox;

            if (ideToolbox == null || toolboxService == null)
            {
                return;
            }

            // [Add in reverse order]
            // ============================
            List<String> toolboxNames = new List<string>();
            toolboxNames.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.Entry);
            toolboxNames.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.Display);
            toolboxNames.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.DrawingTools);
            toolboxNames.Add(PanelDeviceLibrary.PVcPanelDeviceLibStrRes.Advanced);

            // [Clear]
            // ============================
            foreach (String toolboxName in toolboxNames)
            {
                foreach (ToolboxItem item in toolboxService.GetToolboxItems(toolboxName))
                {
                    toolboxService.RemoveToolboxItem(item);
                }

                ideToolbox.RemoveTab(toolboxName);
            }
        }
        #endregion

        /////////////////////////////////////////////////////////////////////////
        // Overriden Methods

        #region QueryClose
        /// <summary>
        /// This method is called when the package is closed. If there are unsaved
        /// changes to the package's data, the package may call back the shell's
        /// SaveOptions service (on String('IVsQueryOptionsSave') to cause the save
        /// options dialog box to appear.
        ///
        /// Returns Boolean true if the package can be closed now, false otherwise.
        /// </summary>
        protected override int QueryClose(out bool canClose)
        {
            // canClose starts as true, so each early return below lets the shell close unless the
            // close is refused explicitly.
            canClose = true;

            // [Get instance of the current Prj Org package]
            IPVcPrjOrgService prjOrgPackageInstance =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Forced Exit]
            if (prjOrgPackageInstance == null)
            {
                // If the service cannot be found, nothing is saved or cleaned up, and closing goes
                // ahead.
                return VSConstants.S_OK;
            }// end of if (prjOrgPackageInstance == null)


            // [CCW environment '.mcd' opened]
            // ============================
            if (prjOrgPackageInstance.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW)
            {
                // [Clear] toolboxes
                DeleteToolbox();

                // [Let go]
                return base.QueryClose(out canClose);
            }// end of if (prjOrgPackageInstance.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW)


            // [Standalone environment '.pvc' opened]
            // ============================
            {
                // [Close PVC app] user
                bool bClosed = prjOrgPackageInstance.CloseApplication();

                // [If the app was not closed, then don't close the package]
                if (bClosed == false)
                {
                    // A refused or cancelled close keeps the whole package and shell open. The
                    // temp folder and toolbox are left untouched so work can go on.
                    canClose = false;
                    return VSConstants.S_OK;
                }// end of if (bClosed == false)

                // [Cleanup temp folder]
                prjOrgPackageInstance.CleanupApplicationTempDirectory();

                // [Clear] toolboxes
                DeleteToolbox();

                // [Standard processing to close the package]
                return base.QueryClose(out canClose);

            }// end of standalone environment

        }// end of QueryClose()
        #endregion

        /////////////////////////////////////////////////////////////////////////
        // Event Handlers

        // ==================================================================
        /// <summary>
        /// This function is the handler for the File'New menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnNewPVcApp(object sender, EventArgs e)
        {
            // [Confirm caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            // [Exit] unexpeted caller
            if (menuCommand == null)
            {
                // Only an OleMenuCommand carries the CommandID needed to find the platform. Any
                // other sender does nothing.
                return;
            }

            // [Check]: menuCommand is valid menu command
            int platformIndex = menuCommand.CommandID.ID - m_BasePVcNewCatalogCmdID;

            // The fixed-ID commands that reach this handler produce an index outside the platform
            // list. So do platform-list changes made after registration. Those indexes are ignored
            // here instead of indexing past the list.
            if (platformIndex >= 0 && platformIndex < SystemInfo.PlatformList.Items.Count)
            {
                // [Get PRJ ORG]
                IPVcPrjOrgService prjOrgService =
                        Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService != null)
                {
                    // [Show new project dialog]
                    prjOrgService.CreateNewApplication(SystemInfo.PlatformList.Items[platformIndex].PlatformName.PlatformDisplayName);
                }
            }

        }// end of OnNewPVcApp()

        // ==================================================================
        /// <summary>
        /// This function is the handler for the File'Open menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnOpenPVcApp(object sender, EventArgs e)
        {
            // [Get PRJ ORG]
                        IPVcPrjOrgService prjOrgService =
                                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService != null)
            {
                // [Show project open dialog]
                prjOrgService.OpenApplication();
            }

        }// end of OnOpenPVcApp()

        // ==================================================================
        /// <summary>
        /// This function is the handler for the File'Close menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnClosePVcApp(object sender, EventArgs e)
        {
            // [Get PRJ ORG]
             IPVcPrjOrgService prjOrgService =
                     Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService != null)
            {
                // [CLOSE]
                prjOrgService.CloseApplication();
            }

        }// end of OnClosePVcApp()

        // ==================================================================
        /// <summary>
        /// This function is the handler for the File'Save menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnSavePVcApp(object sender, EventArgs e)
        {
            // [Get PRJ ORG]
            IPVcPrjOrgService prjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService != null)
            {
                // [SAVE] No file dialog, so use current file
                prjOrgService.SaveApplication(string.Empty);
            }

        }// end of OnSavePVcApp()

        // ==================================================================
        /// <summary>
        /// This function is the handler for the File'Save As menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnSaveAsPVcApp(object sender, EventArgs e)
        {
            // [Get PRJ ORG]
                        IPVcPrjOrgService prjOrgService =
                                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService != null)
            {
                // [Save As user driven]
                prjOrgService.SaveAsApplication();
            }

        }// end of OnSaveAsPVcApp()

        // ==================================================================
        /// <summary>
        /// This function is an empty handler for commands that only host a submenu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DoNothing(object sender, EventArgs e)
        {
        }

        // ==================================================================
        /// <summary>
        /// This function is the handler for the Validate Local .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnValidatePVcApp(object sender, EventArgs e)
        {
            // [Confirm we are connected to PRJ ORG]
            IPVcPrjOrgService prjOrgService =
            Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService != null)
            {
                // [VALIDATE PVC APP]
                prjOrgService.ValidateApplication();
            }

        }// end of OnValidatePVcApp()

        // ==================================================================
        /// <summary>
        /// This function is the handler for the Download'Download menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnDownloadPVcApp(object sender, EventArgs e)
        {
            // [Confirm we are connected to PRJ ORG]
                        IPVcPrjOrgService prjOrgService =
                                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService != null)
            {
                // [DOWNLOAD PVC APP]
                prjOrgService.DownloadApplicationToPvc(string.Empty, null);
            }

        }// end of OnDownloadPVcApp()

        /// <summary>
        /// This function is the handler for the Download'Font menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnDownloadFont(object sender, EventArgs e)
        {
            // [Confirm we are connected to PRJ ORG]
            IPVcPrjOrgService prjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService != null)
            {
                // [DOWNLOAD FONT TO PV800]
                prjOrgService.DownloadFontToPV800(string.Empty, null);
            }

        }// end of OnDownloadFont()

        /// <summary>
        /// This function is the handler for the Download'Screen Saver menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnDownloadScreenSaver(object sender, EventArgs e)
        {
            // [Confirm we are connected to PRJ ORG]
            IPVcPrjOrgService prjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService != null)
            {
                // [DOWNLOAD SCREEN SAVER TO PV800]
                prjOrgService.DownloadScreenSaverToPV800(string.Empty, null);
            }

        }// end of OnDownloadScreenSaver()

        // ==================================================================
        /// <summary>
        /// This function is the handler for the Upload To PVC'Upload menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnUploadPVcApp(object sender, EventArgs e)
        {
            // [Get the PVc Prj Org Service]
            IPVcPrjOrgService prjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Get temp path]
            string sTempPath = System.IO.Path.GetTempPath();

            // [UPLOAD PVC APP]
            prjOrgService.UploadApplicationFromPvc(
                null,
                null,
                sTempPath,
                (src, args) =>
                {
                });

        }// end of OnUploadPVcApp()

        // ==================================================================
        /// <summary>
        /// This function is the handler for the Change Catalog Command.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnChangeCatalog(object sender, EventArgs e)
        {
            // [Confirm caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            // [Exit] unexpeted caller
            if (menuCommand == null)
            {
                return;
            }

            // [Get PRJ ORG]
            IPVcPrjOrgService prjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService != null)
            {
                // [Change catalog user driven]
                prjOrgService.ChangePVcCatalog(string.Empty);
            }

        }// end of OnChangeCatalog()

        // ==================================================================
        /// <summary>
        /// This function is the handler for the Make App Document Command.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnGenerateReport(object sender, EventArgs e)
        {
            // [Get PRJ ORG]
            IPVcPrjOrgService prjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService != null)
            {
                // [GENERATE APP REPORT]
                prjOrgService.GenerateApplicationReport();
            }

        }// end of OnGenerateReport()

        // ==================================================================
        /// <summary>
        /// This function is the handler for the Export menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnExportPVcApp(object sender, EventArgs e)
        {
            // [Get PRJ ORG]
            IPVcPrjOrgService prjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService != null)
            {
                // [EXPORT]
                prjOrgService.ExportApplication();
            }

        }// end of OnExportPVcApp()


        // ==================================================================
        /// <summary>
        /// This function is the handler for the Tools'PVC Macros menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnOpenPVcMacro(object sender, EventArgs e)
        {
            // [Load object on first use]
            if (m_PVcMacros == null)
            {
                // The macro dialog is created on first use and then kept. Later calls show the
                // same instance with its earlier state.
                m_PVcMacros = new PVcMacros();
            }

            // [Show dialog]
            m_PVcMacros.ShowDialog();

        }//end of OnOpenPVcMacro()
        PVcMacros m_PVcMacros = null;

        // ==================================================================
        /// <summary>
        /// This function is the handler for the View'ContentExplorerToolWindow menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnShowPrjOrgToolWindow(object sender, EventArgs e)
        {
            // [Get PRJ ORG]
            IPVcPrjOrgService prjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService == null)
            {
                return;
            }

            // [Show ContentExplorerToolWindow]
            prjOrgService.ShowPVcProjectOrganizer(true);

        }// end of OnShowPrjOrgToolWindow()


        // ==================================================================
        /// <summary>
        /// This function is the handler for the View'DeviceToolboxWindow menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnShowDevToolboxToolWindow(object sender, EventArgs e)
        {
            // [Get PRJ ORG]
            IPVcPrjOrgService prjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService == null)
            {
                return;
            }

            // [Show DeviceToolboxToolWindow]
            prjOrgService.ShowPVcDeviceToolbox(true);

        }// end of OnShowDevToolboxToolWindow()

        /////////////////////////////////////////////////////////////////////////
        // Private Methods
        #region PVc Enable - Standalone vs. PVc Context in CCW

        /// <summary>
        /// This function updates the Visible and Enabled of the menuCommand state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void EnableIfDS(object sender, EventArgs e)
        {
            // [Check caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            // Each query first hides and disables the command. Any path that returns early, or
            // fails a check, leaves it hidden.
            if (menuCommand != null)
            {
                // [Set default state]
                menuCommand.Visible = false;
                menuCommand.Enabled = false;

                // [Get PVC Prj Org Service]
                IPVcPrjOrgService prjOrgService =
                    Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService != null)
                {
                    // [Check environment]
                    if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone)
                    {
                        // Logic
                        {
                            // [Update view state]
                            menuCommand.Visible = true;
                            // In stand-alone mode these commands are always enabled, whether or
                            // not an application is open.
                            menuCommand.Enabled = true;

                        }// end of // Logic

                    }// end of if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone)

                }// end of if (prjOrgService != null)

            }// end of if (menuCommand != null)

        }// end of EnableIfDS()

        /// <summary>
        /// This function updates the Visible and Enabled of the menuCommand state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void EnableIfCCW(object sender, EventArgs e)
        {
            // [Check caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            if (menuCommand != null)
            {
                // [Set default state]
                menuCommand.Visible = false;
                menuCommand.Enabled = false;

                // [Get PVC Prj Org Service]
                IPVcPrjOrgService prjOrgService =
                    Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService == null)
                {
                    // Without the service the command stays hidden.
                    return;
                }

                // [Check shell environment]
                if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW)
                {
                    // Logic
                    {
                        // [Update view state]
                        menuCommand.Visible = true;
                        menuCommand.Enabled = true;

                    }// end of // Logic

                }// end of if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW)

            }// end of if (menuCommand != null)

        }// end of EnableIfCCW()

        /// <summary>
        /// This function updates the Visible and Enabled of the menuCommand state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void EnableIfAppOpenedInStandAlone(object sender, EventArgs e)
        {
            // [Check caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            if (menuCommand != null)
            {
                // [Set default state]
                menuCommand.Visible = false;
                menuCommand.Enabled = false;

                // [Get PVC Prj Org Service]
                IPVcPrjOrgService prjOrgService =
                    Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService != null)
                {
                    // [Check environment]
                    if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone)
                    {
                        // Logic
                        {
                            // [Update view state]
                            menuCommand.Visible = true;
                            // The command stays visible in stand-alone mode but is disabled until
                            // an application is open, so the menu layout does not change.
                            menuCommand.Enabled = prjOrgService.IsApplicationOpen();

                        }// end of // Logic

                    }// end of if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone)

                }// end of if (prjOrgService != null)

            }// end of if (menuCommand != null)

        }// end of EnableIfAppOpenedInStandAlone()

        /// <summary>
        /// This function updates the Visible and Enabled of the menuCommand state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void EnableIfAppOpenedInCCW(object sender, EventArgs e)
        {
            // [Check caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            if (menuCommand != null)
            {
                // [Set default state]
                menuCommand.Visible = false;
                menuCommand.Enabled = false;

                // [Get PVC Prj Org Service]
                IPVcPrjOrgService prjOrgService =
                    Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService != null)
                {
                    // [Check environment]
                    if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW)
                    {
                        // Logic
                        {
                            // [Update view state]
                            menuCommand.Visible = true;
                            // This is the CCW version of the rule above. It is visible in the PVc
                            // environment and enabled only while an application is open.
                            menuCommand.Enabled = prjOrgService.IsApplicationOpen();

                        }// end of // Logic

                    }// end of if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW)

                }// end of if (prjOrgService != null)

            }// end of if (menuCommand != null)

        }// end of EnableIfAppOpenedInCCW()

        /// <summary>
        /// This function updates the Visible and Enabled of the menuCommand state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void EnableIfDSOrPVcContextInCCWAndAppOpened(object sender, EventArgs e)
        {
            // [Check caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            if (menuCommand != null)
            {
                // [Set default state]
                menuCommand.Visible = false;
                menuCommand.Enabled = false;

                // [Get PVC Prj Org Service]
                IPVcPrjOrgService prjOrgService =
                    Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService == null)
                {
                    // An early return leaves the hidden, disabled defaults in place.
                    return;
                }

                // [Check context]
                Boolean bPVcContext = prjOrgService.GetPVcContext();

                // [Check result]
                if ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone) ||
                    ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW) && bPVcContext == true))
                {
                    // Logic
                    {
                        // [Update view state]
                        menuCommand.Visible = true;
                        menuCommand.Enabled = prjOrgService.IsApplicationOpen();

                    }// end of // Logic

                }// end of if (standalone or PVc context in CCW)

            }// end of if (menuCommand != null)

        }// end of EnableIfDSOrPVcContextInCCWAndAppOpened()

        /// <summary>
        /// This function updates the Visible and Enabled of the menuCommand state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void QueryDownloadMenuCommand(object sender, EventArgs e)
        {
            // [Check caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            if (menuCommand != null)
            {
                // [Set default state]
                menuCommand.Visible = false;
                menuCommand.Enabled = false;

                // [Get PVC Prj Org Service]
                IPVcPrjOrgService prjOrgService =
                    Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService == null)
                {
                    return;
                }

                // [Check context]
                Boolean bPVcContext = prjOrgService.GetPVcContext();

                // [Check result]
                if ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone) ||
                    ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW) && bPVcContext == true))
                {
                    // Logic
                    {
                        // Unlike the sibling rules, visibility here follows whether an application
                        // is open, so the Download parent is hidden entirely without one.
                        menuCommand.Visible = prjOrgService.IsApplicationOpen();

                        // [Update enabled state]
                        menuCommand.Enabled =
                            prjOrgService.IsApplicationOpen() == true &&
                            prjOrgService.IsApplicationDownloading() == false;

                    }// end of // Logic

                }// end of if (standalone or PVc context in CCW)

            }// end of if (menuCommand != null)

        }// end of QueryDownloadMenuCommand()

        /// <summary>
        /// This function updates the Visible and Enabled of the download application menuCommand state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QueryDownloadPVcAppMenuCommand(object sender, EventArgs e)
        {
            // [Check caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            if (menuCommand != null)
            {
                // [Set default state]
                menuCommand.Visible = false;
                menuCommand.Enabled = false;

                // [Get PVC Prj Org Service]
                IPVcPrjOrgService prjOrgService =
                    Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService == null)
                {
                    return;
                }

                // [Check context]
                Boolean bPVcContext = prjOrgService.GetPVcContext();

                // [Check result]
                if ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone) ||
                    ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW) && bPVcContext == true))
                {
                    // Logic
                    {
                        // [Update view state]
                        menuCommand.Visible = true;

                        // [Update enabled state]
                        menuCommand.Enabled =
                            prjOrgService.IsApplicationOpen() == true &&
                            prjOrgService.IsApplicationDownloading() == false;

                    }// end of // Logic

                }// end of if (standalone or PVc context in CCW)

            }// end of if (menuCommand != null)

        }// end of QueryDownloadPVcAppMenuCommand()

        /// <summary>
        /// This function updates the Visible and Enabled of the download screen saver menuCommand state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QueryDownloadScreenSaverMenuCommand(object sender, EventArgs e)
        {
            // [Check caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            if (menuCommand != null)
            {
                // [Set default state]
                menuCommand.Visible = false;
                menuCommand.Enabled = false;

                // [Get PVC Prj Org Service]
                IPVcPrjOrgService prjOrgService =
                    Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService == null)
                {
                    return;
                }

                // [Check context]
                Boolean bPVcContext = prjOrgService.GetPVcContext();

                // [Check result]
                if ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone) ||
                    ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW) && bPVcContext == true))
                {
                    // Logic
                    {
                        // [Update view state]
                        menuCommand.Visible = true;

                        // The series starts at 0, so a missing global data service gives the same
                        // result as an application with no series.
                        int series = 0;

                        IPVcGlobalDataService globalService =
                            Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;

                        if (globalService != null)
                            globalService.GetCurrentApplicationSeries(ref series);

                        // A series of 0 disables the screen-saver download even when an
                        // application is open. The return skips the open and downloading checks
                        // below.
                        if (series == 0)
                        {
                            menuCommand.Enabled = false;
                            return;
                        }

                        // [Update enabled state]
                        menuCommand.Enabled =
                            prjOrgService.IsApplicationOpen() == true &&
                            prjOrgService.IsApplicationDownloading() == false;

                    }// end of // Logic

                }// end of if (standalone or PVc context in CCW)

            }// end of if (menuCommand != null)

        }// end of QueryDownloadScreenSaverMenuCommand()

        /// <summary>
        /// This function updates the Visible and Enabled of the download font menuCommand state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QueryDownloadFontMenuCommand(object sender, EventArgs e)
        {
            // [Check caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            if (menuCommand != null)
            {
                // [Set default state]
                menuCommand.Visible = false;
                menuCommand.Enabled = false;

                // [Get PVC Prj Org Service]
                IPVcPrjOrgService prjOrgService =
                    Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService == null)
                {
                    return;
                }

                // [Check context]
                Boolean bPVcContext = prjOrgService.GetPVcContext();

                // [Check result]
                if ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone) ||
                    ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW) && bPVcContext == true))
                {
                    // Logic
                    {
                        // [Update view state]
                        menuCommand.Visible = true;

                        int series = 0;

                        IPVcGlobalDataService globalService =
                            Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;

                        if (globalService != null)
                            globalService.GetCurrentApplicationSeries(ref series);

                        // The font download follows the same rule. A series of 0, or no global
                        // data service, keeps it disabled while it stays visible.
                        if (series == 0)
                        {
                            menuCommand.Enabled = false;
                            return;
                        }

                        // [Update enabled state]
                        menuCommand.Enabled =
                            prjOrgService.IsApplicationOpen() == true &&
                            prjOrgService.IsApplicationDownloading() == false;

                    }// end of // Logic

                }// end of if (standalone or PVc context in CCW)

            }// end of if (menuCommand != null)

        }// end of QueryDownloadFontMenuCommand()

        /// <summary>
        /// This function updates the Visible and Enabled of the upload and change terminal menuCommand state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QueryUploadChangeTerminalMenuCommand(object sender, EventArgs e)
        {
            // [Check caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            if (menuCommand != null)
            {
                // [Set default state]
                menuCommand.Visible = false;
                menuCommand.Enabled = false;

                // [Get PVC Prj Org Service]
                IPVcPrjOrgService prjOrgService =
                    Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService == null)
                {
                    return;
                }

                // [Check context]
                Boolean bPVcContext = prjOrgService.GetPVcContext();

                // [Check result]
                if ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone) ||
                    ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW) && bPVcContext == true))
                {
                    // Logic
                    {
                        // [Update view state]
                        menuCommand.Visible = true;

                        // [Update enabled state]
                        menuCommand.Enabled =
                            prjOrgService.IsApplicationOpen() == true &&
                            prjOrgService.IsApplicationDownloading() == false;

                    }// end of // Logic

                }// end of if (standalone or PVc context in CCW)

            }// end of if (menuCommand != null)

        }// end of QueryUploadChangeTerminalMenuCommand()

        /// <summary>
        /// This function updates the Visible and Enabled of the menuCommand state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void EnableIfPVcContextInCCWAndAppOpened(object sender, EventArgs e)
        {
            // [Check caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            if (menuCommand != null)
            {
                // [Set default state]
                menuCommand.Visible = false;
                menuCommand.Enabled = false;

                // [Get PVC Prj Org Service]
                IPVcPrjOrgService prjOrgService =
                    Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                // [Check result]
                if (prjOrgService == null)
                {
                    return;
                }

                // [Check context]
                Boolean bPVcContext = prjOrgService.GetPVcContext();

                // [Check result]
                if ((prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW) && bPVcContext == true)
                {
                    // Logic
                    {
                        // [Update view state]
                        menuCommand.Visible = true;
                        menuCommand.Enabled = prjOrgService.IsApplicationOpen();

                    }// end of // Logic

                }// end of if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW)

            }// end of if (menuCommand != null)

        }// end of EnableIfPVcContextInCCWAndAppOpened()

        #endregion

        #region Catalog Change App State Dependency

        /// <summary>
        /// This function updates the PVc Catalog menuCommand state when the UI is invoked
        /// based upon the following dependency rules.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnPVcChangeCatalogQueryStatus(object sender, EventArgs e)
        {
            // [Confirm caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            // [Exit] unexpeted caller
            if (menuCommand == null)
            {
                return;
            }

            // [Default state]
            menuCommand.Visible = false;
            menuCommand.Enabled = false;

            // [Get PVC Prj Org Service]
            IPVcPrjOrgService prjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService == null)
            {
                return;
            }

            // [Check app is open]
            if (prjOrgService.IsApplicationOpen() == true)
            {
                // [Set UI state]
                menuCommand.Visible = true;
                menuCommand.Enabled = true;
            }

        }// end of OnPVcChangeCatalogQueryStatus()

        /// <summary>
        /// This function updates the PVc Catalog menuCommand state when the UI is invoked
        /// based upon the following dependency rules.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do not want the failure to escape to Visual Studio")]
        private void OnPVcNewCatalogQueryStatus(object sender, EventArgs e)
        {
            // [Confirm caller]
            OleMenuCommand menuCommand = sender as OleMenuCommand;

            // [Exit] unexpeted caller
            if (menuCommand == null)
            {
                return;
            }

            // [Default state]
            menuCommand.Visible = false;
            menuCommand.Enabled = false;

            // [Get PVC Prj Org Service]
            IPVcPrjOrgService prjOrgService =
                Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // [Check result]
            if (prjOrgService == null)
            {
                return;
            }

            // [Check standalone environment]
            if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone)
            {
                // [Set UI state]
                menuCommand.Visible = true;
                menuCommand.Enabled = true;

                // [To display platform UI text]
                // ============================

                // [Get data from platform list]
                int platformIndex = menuCommand.CommandID.ID - m_BasePVcNewCatalogCmdID;

                // The same range check as OnNewPVcApp keeps an out-of-range ID from indexing past
                // the platform list. Such a command keeps its existing text.
                if (platformIndex >= 0 && platformIndex < SystemInfo.PlatformList.Items.Count)
                {
                    // The menu text comes from the platform list each time the menu is queried, so
                    // it always matches the platform that OnNewPVcApp will pass on.
                    menuCommand.Text = SystemInfo.PlatformList.Items[platformIndex].PlatformName.PlatformDisplayName;
                }
            }// end of if (prjOrgService.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone)

        }// end of OnPVcNewCatalogQueryStatus()
        #endregion
        // ==================================================================
        /// <summary>
        /// This handler resets the Device Toolbox whenever the VS Toolbox needs refreshing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnRefreshToolbox(object sender, EventArgs e)
        {
            // The shell raises this handler after its own toolbox reset, so the categories are
            // rebuilt with reset set to true.
            InitToolbox(true);

        }// end of OnRefreshToolbox()

        ///////////////////////////////////////////////////////
        // [ Shutdown ]
        #region IDsipose
        public void Dispose()
        {
            // The field is cleared after disposing, so a second Dispose call does nothing. After
            // that, CreateService returns null for the service type.
            if (m_PrjOrgService != null)
            {
                m_PrjOrgService.Dispose();
                m_PrjOrgService = null;
            }
        }
        #endregion

    }// end of public sealed class PVcPrjOrgPackagePackage : Package, IDisposable
}// end of namespace JALROTIX.PVcPrjOrgPackage
