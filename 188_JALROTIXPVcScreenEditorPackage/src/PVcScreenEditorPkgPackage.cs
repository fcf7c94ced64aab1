/*
 * Hosts a Visual Studio package that publishes one ScreenEditorService instance as
 * SScreenEditorService, registers the EditorFactory, and binds the screen-layout menu commands to
 * that service. The constructor creates and promotes the service before the package is sited.
 * Initialize then subscribes to the locale and application-created events and adds every command
 * with its BeforeQueryStatus handler. Execute handlers fetch the service and forward one call
 * each. Query-status handlers combine an open application, an open and on-screen editor pane found
 * through the running document table, and the service's own Can... checks. The language combo pair
 * exchanges strings of the form "name (number)", built from EnumLanguage values and parsed back by
 * the number in the last parentheses, with m_CurrentApplicationLanguage caching the current one
 * between events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;

using PVcBridgePackage.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PVcScreenEditorPackage
{
	/// <summary>
	/// This is the class that implements the package exposed by this assembly.
	/// </summary>
	/// <remarks>
	/// The minimum requirement for a class to be considered a valid package for Visual Studio
	/// is to implement the IVsPackage interface and register itself with the shell.
	/// This package uses the helper classes defined inside the Managed Package Framework (MPF)
	/// to do it: it derives from the Package class that provides the implementation of the
	/// IVsPackage interface and uses the registration attributes defined in the framework to
	/// register itself and its components with the shell.
	/// </remarks>
	// This attribute tells the registration utility (regpkg.exe) that this class needs
	// to be registered as package.
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)] // Info on this package for Help/About
	[ProvideEditorFactory(typeof(EditorFactory), 105)]
	[ProvideEditorLogicalView(typeof(EditorFactory), "{7651a703-06e5-11d1-8ebd-00a0c90f26ea}")]
	[Guid("5F873AD7-D19A-4593-8E89-00141C5F6C0B")]
	[ProvideService(typeof(SScreenEditorService))]
	[ProvideMenuResource("VSPackage.ctmenu", 1)]
	[ProvideToolWindow(typeof(UserDefinedObjectToolWindow), MultiInstances = false, Transient = false, Style = VsDockStyle.Tabbed)]
	[ProvideAutoLoad("ADFC4E64-0397-11D1-9F4E-00A0C911004F")]
	public sealed class PVcScreenEditorPkgPackage : Package
	{
        #region class variables

        /// <summary>
        /// The single service instance handed out by CreateService. It is assigned in the
        /// constructor, so it is non-null for the package's whole life, and every request for
        /// SScreenEditorService receives this same object.
        /// </summary>
        ScreenEditorService  m_ScrEditorSvcProvider;
        #endregion

        #region Public methods

        /// <summary>
        /// Forwards the given provider to the shared service object. Because the field is assigned
        /// in the constructor, this works at any point after construction, including before
        /// Initialize has run.
        /// </summary>
        public void SetScreenEditorServiceProvider(IScreenEditorService svcProvider)
        {
            m_ScrEditorSvcProvider.SetServiceProvider(svcProvider);
        }

        #endregion


        /// <summary>
        /// Display text of the current application language in the form "name (number)". It stays
        /// empty until OnAppLanguageChanged or OnAppCreated has run GetApplicationLanguage, and
        /// OnSetLanguage hands it back as the combo's current value.
        /// </summary>
        private string m_CurrentApplicationLanguage = string.Empty;

		/// <summary>
		/// Default constructor of the package.
		/// Inside this method you can place any initialization code that does not require 
		/// any Visual Studio service because at this point the package object is created but 
		/// not sited yet inside Visual Studio environment. The place to do all the other 
		/// initialization is the Initialize method.
		/// </summary>
		public PVcScreenEditorPkgPackage()
		{
			Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));

            // The service object is built before the callback is registered, so CreateService
            // never returns an unassigned field.
            m_ScrEditorSvcProvider = new ScreenEditorService(this);
            IServiceContainer container = (IServiceContainer)this;
            ServiceCreatorCallback callback = new ServiceCreatorCallback(CreateService);
            // Passing true promotes the service beyond this package's own container, so it can
            // also be obtained through GetGlobalService, which the query-status handlers below
            // use.
            container.AddService(typeof(SScreenEditorService), callback, true);
		}

        /// <summary>
        /// Creates the service Callback.
        /// </summary>
        object CreateService(IServiceContainer container, Type serviceType)
        {
            // Runs lazily the first time the service is requested. Any other requested type yields
            // null, so the container treats that service as unavailable.
            if (typeof(SScreenEditorService) == serviceType)
            {
                return m_ScrEditorSvcProvider;
            }

            return null;
        }

		/////////////////////////////////////////////////////////////////////////////
		// Overriden Package Implementation
		#region Package Members

		/// <summary>
		/// Initialization of the package; this method is called right after the package is sited, so this is the place
		/// where you can put all the initialization code that rely on services provided by VisualStudio.
		/// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            // The base call runs first so the package's service container is ready before
            // GetService and RegisterEditorFactory are used further down.
            base.Initialize();

            // The bridge service object is cast to IPVcEventPublisher here and to
            // IPVcLocaleManager elsewhere. If it does not implement this interface, no event ever
            // refreshes the cached language text.
            IPVcEventPublisher pvcEventPublisher = GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;
            if (pvcEventPublisher != null)
            {
                EventHandler<EventArgs> eventHandler = new EventHandler<EventArgs>(OnAppLanguageChanged);
                pvcEventPublisher.SubscribePVcLocaleManagerEvent<EventArgs>(PVcLocaleManagerEventType.AppLanguageChanged, eventHandler);
            }

            IPVcPrjOrgService poService = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (poService != null)
            {
                // Creating an application also refreshes the cached language, so the combo
                // reflects the new application's language.
                EventHandler<EventArgs> eventHandler = new EventHandler<EventArgs>(OnAppCreated);
                poService.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationCreated, eventHandler);
            }

            //Provide an editorfactory
            RegisterEditorFactory(new EditorFactory(this));
            
            // Add our command handlers for menu (commands must exist in the .vsct file)
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            // If the menu command service is unavailable, none of the commands below are added and
            // none of the command handlers in this class are wired up.
            if (mcs != null)
            {
			    // Create the command for the tool window
                CommandID toolwndCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidShowGrid);
			    // Each command pairs an execute handler with a BeforeQueryStatus handler. That
			    // handler runs before the command is shown, so its Enabled, Visible and Checked
			    // flags are current.
			    OleMenuCommand menuToolWin = new OleMenuCommand(OnShowGrid, toolwndCommandID);
			    menuToolWin.BeforeQueryStatus += new EventHandler(OnShowGridQueryStatus);
			    mcs.AddCommand( menuToolWin );

                // Create the command for the menu options ... Alignment
                CommandID alignLeftCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidAlignLeft);
                OleMenuCommand menuAlignLeft = new OleMenuCommand(OnAlignLeft, alignLeftCommandID);
                // All six alignment commands share OnAlignmentQueryStatus, so they are enabled and
                // shown together.
                menuAlignLeft.BeforeQueryStatus += new EventHandler(OnAlignmentQueryStatus);
                mcs.AddCommand(menuAlignLeft);

                CommandID alignRightCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidAlignRight);
                OleMenuCommand menuAlignRight = new OleMenuCommand(OnAlignRight, alignRightCommandID);
                menuAlignRight.BeforeQueryStatus += new EventHandler(OnAlignmentQueryStatus);
                mcs.AddCommand(menuAlignRight);

                CommandID alignTopCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidAlignTop);
                OleMenuCommand menuAlignTop = new OleMenuCommand(OnAlignTop, alignTopCommandID);
                menuAlignTop.BeforeQueryStatus += new EventHandler(OnAlignmentQueryStatus);
                mcs.AddCommand(menuAlignTop);

                CommandID alignBottomCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidAlignBottom);
                OleMenuCommand menuAlignBottom = new OleMenuCommand(OnAlignBottom, alignBottomCommandID);
                menuAlignBottom.BeforeQueryStatus += new EventHandler(OnAlignmentQueryStatus);
                mcs.AddCommand(menuAlignBottom);

                CommandID alignCentersCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidAlignCenters);
                OleMenuCommand menuAlignCenters = new OleMenuCommand(OnAlignCenters, alignCentersCommandID);
                menuAlignCenters.BeforeQueryStatus += new EventHandler(OnAlignmentQueryStatus);
                mcs.AddCommand(menuAlignCenters);

                CommandID alignMiddlesCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidAlignMiddles);
                OleMenuCommand menuAlignMiddles = new OleMenuCommand(OnAlignMiddles, alignMiddlesCommandID);
                menuAlignMiddles.BeforeQueryStatus += new EventHandler(OnAlignmentQueryStatus);
                mcs.AddCommand(menuAlignMiddles);

                // Create the commands for the menu options ... Distribute
                CommandID distributeHorizontallyCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidDistributeHoriz);
                OleMenuCommand menuDistributeHorizontally = new OleMenuCommand(OnDistributeHorizontally, distributeHorizontallyCommandID);
                // Both distribute commands share one status handler gated on CanDistribute.
                menuDistributeHorizontally.BeforeQueryStatus += new EventHandler(OnDistributeQueryStatus);
                mcs.AddCommand(menuDistributeHorizontally);

                CommandID distributeVerticallyCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidDistributeVert);
                OleMenuCommand menuDistributeVertically = new OleMenuCommand(OnDistributeVertically, distributeVerticallyCommandID);
                menuDistributeVertically.BeforeQueryStatus += new EventHandler(OnDistributeQueryStatus);
                mcs.AddCommand(menuDistributeVertically);

                // Create the command for the menu options  ... Reorder
                CommandID bringToFrontCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidBringToFront);
                OleMenuCommand menuBringToFront = new OleMenuCommand(OnBringToFront, bringToFrontCommandID);
                // The four reorder commands share OnReOrderQueryStatus, gated on CanReOrder.
                menuBringToFront.BeforeQueryStatus += new EventHandler(OnReOrderQueryStatus);
                mcs.AddCommand(menuBringToFront);

                CommandID sendToBackCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidSendToBack);
                OleMenuCommand menuSendToBack = new OleMenuCommand(OnSendToBack, sendToBackCommandID);
                menuSendToBack.BeforeQueryStatus += new EventHandler(OnReOrderQueryStatus);
                mcs.AddCommand(menuSendToBack);

                CommandID bringForwardCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidBringForward);
                OleMenuCommand menuBringForward = new OleMenuCommand(OnBringForward, bringForwardCommandID);
                menuBringForward.BeforeQueryStatus += new EventHandler(OnReOrderQueryStatus);
                mcs.AddCommand(menuBringForward);

                CommandID sendBackwardCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidSendBackward);
                OleMenuCommand menuSendBackward = new OleMenuCommand(OnSendBackward, sendBackwardCommandID);
                menuSendBackward.BeforeQueryStatus += new EventHandler(OnReOrderQueryStatus);
                mcs.AddCommand(menuSendBackward);

                // Create the command for the menu options  ... ZoomIn
                CommandID zoomInCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidZoomIn);
                OleMenuCommand menuZoomIn = new OleMenuCommand(OnZoomIn, zoomInCommandID);
                menuZoomIn.BeforeQueryStatus += new EventHandler(OnZoomInQueryStatus);
                mcs.AddCommand(menuZoomIn);

                // Create the command for the menu options  ... ZoomOut
                CommandID zoomOutCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidZoomOut);
                OleMenuCommand menuZoomOut = new OleMenuCommand(OnZoomOut, zoomOutCommandID);
                menuZoomOut.BeforeQueryStatus += new EventHandler(OnZoomOutQueryStatus);
                mcs.AddCommand(menuZoomOut);

                // Create the command for the tool window
                CommandID toolwndCommandID2 = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidPVcUDOLib);
                OleMenuCommand menuToolWin2 = new OleMenuCommand(OnUDOLib, toolwndCommandID2);
                // Unlike the layout commands, the UDO library command is gated only on an open
                // application, not on an open screen editor.
                menuToolWin2.BeforeQueryStatus += new EventHandler(OnUDOLibQueryStatus);
                mcs.AddCommand(menuToolWin2);

                // For setting language
                CommandID setLanguageCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidSetLanguage);
                OleMenuCommand languageChangeCommand = new OleMenuCommand(OnSetLanguage, setLanguageCommandID);
                // The parameter description lets the command receive a text argument, which
                // OnSetLanguage reads from InValue.
                languageChangeCommand.ParametersDescription = "$";
                languageChangeCommand.BeforeQueryStatus += new EventHandler(OnLanguageComboQueryStatus);
                mcs.AddCommand(languageChangeCommand);

                //For feeding combobox with a cultures list
                CommandID cultureListCommandID = new CommandID(GuidList.guidPVcScreenEditorPkgCmdSet, (int)PkgCmdIDList.cmdidGetLanguageList);
                // OnGetLanguageList only answers requests for the item list through OutValue. This
                // command gets no status handler, so its state is not changed here.
                MenuCommand getCultureListCommand = new OleMenuCommand(OnGetLanguageList, cultureListCommandID);
                mcs.AddCommand(getCultureListCommand);
            }            
		}

        /// <summary>
        /// Asks the locale manager for the application language and caches it as "name (number)".
        /// This is the same format OnGetLanguageList produces, so the current value can match one
        /// of the list entries. For example, a value converting to "Abc" whose underlying number is
        /// 9 becomes "Abc (9)". If the locale manager is missing, the previous cached text is kept.
        /// </summary>
        private void GetApplicationLanguage()
        {
            LanguageEnumConverter converter = new LanguageEnumConverter();
            EnumLanguage language;
            IPVcLocaleManager localeManager = GetGlobalService(typeof(SPVcBridgeServices)) as IPVcLocaleManager;
            if (localeManager != null)
            {
                localeManager.GetApplicationLanguage(out language);
                string converted = converter.ConvertTo(language, typeof(string)) as string;
                // Convert.ToInt32 takes the enum's underlying integer, which OnSetLanguage later
                // parses back out of the text and casts to EnumLanguage.
                int culture = Convert.ToInt32(language);
                converted = converted + " (" + culture + ")";
                m_CurrentApplicationLanguage = converted;
            }
        }

        #region Application Language EventHandlers
        private void OnAppLanguageChanged(object sender, EventArgs args)
        {
            GetApplicationLanguage();
        }


        private void OnAppCreated(object sender, EventArgs args)
        {
            GetApplicationLanguage();
        }
        #endregion

        #region Application Language Set and Get methods
        /// <summary>
        /// Fills the language combo's drop-down. Requests carrying an InValue are ignored. Only a
        /// request with a non-zero OutValue is answered, by writing a string array of all available
        /// languages into the native VARIANT at that address.
        /// </summary>
        private void OnGetLanguageList(object sender, EventArgs e)
        {
            // EventArgs.Empty carries no OleMenuCmdEventArgs payload, so there is nothing to read
            // or fill.
            if (e == null || e == EventArgs.Empty)
                return;

            OleMenuCmdEventArgs args = e as OleMenuCmdEventArgs;
            if (args != null)
            {
                object input = args.InValue;
                IntPtr vOut = args.OutValue;
                // when vOut is non-NULL, the IDE is requesting the current value for the item, and InValue will be NULL
                if (input != null)
                {
                    return;
                }
                else if (vOut != IntPtr.Zero)
                {
                    IPVcLocaleManager localeManager = GetGlobalService(typeof(SPVcBridgeServices)) as IPVcLocaleManager;
                    if (localeManager != null)
                    {
                        List<string> languages = new List<string>();
                        List<EnumLanguage> availableLanguages;
                        localeManager.GetLocalePreferences(out availableLanguages);
                        foreach (EnumLanguage language in availableLanguages)
                        {
                            // Each entry uses the same "name (number)" format as
                            // GetApplicationLanguage, so the cached current value can equal one of
                            // these items. An empty preference list yields an empty array.
                            LanguageEnumConverter converter = new LanguageEnumConverter();
                            string converted = converter.ConvertTo(language, typeof(string)) as string;
                            int culture = Convert.ToInt32(language);
                            languages.Add(converted + " (" + culture + ")");
                        }
                        // The managed string array is marshalled as a VARIANT holding an array of
                        // strings into the memory supplied through OutValue.
                        Marshal.GetNativeVariantForObject(languages.ToArray(), vOut);
                    }
                }
            }
        }


        /// <summary>
        /// Serves both directions of the language combo. With only OutValue set, it returns the
        /// cached current language. With only InValue set, it parses the chosen entry and applies
        /// it through the locale manager. When both are set, the request is ignored.
        /// </summary>
        private void OnSetLanguage(object sender, EventArgs e)
        {
            if (e == EventArgs.Empty)
                return;

            OleMenuCmdEventArgs args = e as OleMenuCmdEventArgs;
            if (args != null)
            {
                // A non-string InValue becomes null here and is handled as if there were no
                // selection.
                string selectedCulture = args.InValue as string;
                IntPtr vOut = args.OutValue;
                if (vOut != IntPtr.Zero && selectedCulture != null)
                    return;
                else if (vOut != IntPtr.Zero)
                {
                    // Returns the cached text, which is empty until one of the language events has
                    // refreshed it.
                    Marshal.GetNativeVariantForObject(m_CurrentApplicationLanguage, vOut);
                }
                else if (selectedCulture != null)
                {
                    IPVcLocaleManager localeManager = GetGlobalService(typeof(SPVcBridgeServices)) as IPVcLocaleManager;
                    if (localeManager == null)
                        return;

                    LanguageEnumConverter converter = new LanguageEnumConverter();
                    EnumLanguage result;
                    // Parses the number between the last "(" and the last ")". For "Abc (9)",
                    // startIndex is 5 and endIndex is 6, so Substring(5, 1) is "9" and enumValue
                    // is 9. Text without that bracketed number makes Substring or Convert.ToInt32
                    // throw.
                    int startIndex = selectedCulture.LastIndexOf('(') + 1;
                    int endIndex = selectedCulture.LastIndexOf(')');
                    int enumValue = Convert.ToInt32(selectedCulture.Substring(startIndex, endIndex - startIndex));
                    // The cast accepts any integer, and the parsed value is passed on as is.
                    result = (EnumLanguage)enumValue;
                    // m_CurrentApplicationLanguage is not updated here; only
                    // GetApplicationLanguage, run from the event handlers, changes it.
                    localeManager.SetApplicationLanguage(result);
                }
            }
        }

        /// <summary>
        /// The combo is enabled only while an application is open. If the project organizer service
        /// is missing, the command's state is left untouched.
        /// </summary>
        private void OnLanguageComboQueryStatus(object sender, EventArgs e)
        {
            IPVcPrjOrgService poService = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (poService != null)
            {
                OleMenuCommand languageChangeCommand = sender as OleMenuCommand;
                if (languageChangeCommand != null)
                {
                    languageChangeCommand.Enabled = poService.IsApplicationOpen();
                }
            }
        }
        #endregion

        /// <summary>
        /// Execute handlers fetch the service through the package's own GetService, which reaches
        /// the instance added in the constructor. A null result makes the command do nothing.
        /// </summary>
        private void OnShowGrid(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.ShowGrid();
            }
        }

        /// <summary>
        /// Widens the library tool window only when it is floating and its width is exactly 450,
        /// setting it to 470. Any other width, and any docked state, is left alone, so calls after
        /// the first change are no-ops.
        /// </summary>
        void ChangeUdoWindowDefaultSize()
        {
            // With create set to true, FindToolWindow creates instance 0 if it does not exist yet.
            ToolWindowPane window = FindToolWindow(typeof(UserDefinedObjectToolWindow), 0, true) as ToolWindowPane;

            if (window == null || window.Frame == null)
                return;

            IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;

            if (windowFrame == null)
                return;

            object objFrameMode;
            // The value read here is unboxed as VSFRAMEMODE to test whether the window floats.
            windowFrame.GetProperty(-3008, out objFrameMode);

            VSFRAMEMODE frameMode = (VSFRAMEMODE)objFrameMode;

            //Modify this only when the window is floating
            if (frameMode == VSFRAMEMODE.VSFM_Float)
            {
                VSSETFRAMEPOS[] rgfSetFramePos = new VSSETFRAMEPOS[1];
                rgfSetFramePos[0] = VSSETFRAMEPOS.SFP_fSize;
                Guid rguidRelativeTo;
                int x, y, w, h;

                // Only the size flag is requested; the returned relative GUID and height are
                // reused when the new size is set.
                windowFrame.GetFramePos(rgfSetFramePos, out rguidRelativeTo, out x, out y, out w, out h);

                if (w == 450)
                {
                    w = 470;
                    // Position 0, 0 is passed along with the new width and the unchanged height.
                    windowFrame.SetFramePos(VSSETFRAMEPOS.SFP_fMove, ref rguidRelativeTo, 0, 0, w, h);
                }
            }
        }

        private void OnUDOLib(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                // The size check runs after the service has shown the library window, so it sees
                // the frame's current mode and width.
                scrEditorSvc.ShowUDOLib(true);

                ChangeUdoWindowDefaultSize();
            }
        }

		#endregion

        #region Command Handler for Show Grid

        /// <summary>
        /// Starts with the command hidden, unchecked and disabled, and turns it on only when the
        /// service exists. Checked mirrors the current grid visibility. Enabled and Visible follow
        /// CheckLayoutCommandEnableState, which is evaluated twice and rescans the running
        /// documents on each call.
        /// </summary>
        private void OnShowGridQueryStatus(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;

            if (command != null)
            {
                command.Visible = false;
                command.Checked = false;
                command.Enabled = false;

                IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;

                if (scrEditorSvc != null)
                {
                    command.Checked = scrEditorSvc.IsGridVisible();
                    command.Enabled = CheckLayoutCommandEnableState();
                    command.Visible = CheckLayoutCommandEnableState();
                }
            }
        }
        #endregion

        #region Command Handlers for Alignment

        /// <summary>
        /// Each alignment handler forwards one call to the service, and any checks on what can be
        /// aligned are up to the service.
        /// </summary>
        private void OnAlignLeft(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.AlignLeft();
            }
        }

        private void OnAlignRight(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.AlignRight();
            }
        }

        private void OnAlignTop(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.AlignTop();
            }
        }

        private void OnAlignBottom(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.AlignBottom();
            }
        }

        private void OnAlignCenters(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.AlignCenters();
            }
        }

        private void OnAlignMiddles(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.AlignMiddles();
            }
        }
        #endregion

        #region Command Handlers for Distribute

        /// <summary>
        /// Distribute handlers forward to the service in the same way; OnDistributeQueryStatus
        /// decides when they are enabled.
        /// </summary>
        private void OnDistributeHorizontally(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.DistributeHorizontally();
            }
        }

        private void OnDistributeVertically(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.DistributeVertically();
            }
        }
        #endregion

        #region Command Handlers for ReOrder
        /// <summary>
        /// Reorder handlers forward directly; OnReOrderQueryStatus gates them on CanReOrder.
        /// </summary>
        private void OnBringToFront(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.BringToFront();
            }
        }

        private void OnSendToBack(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.SendToBack();
            }
        }

        private void OnBringForward(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.BringForward();
            }
        }

        private void OnSendBackward(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.SendBackward();
            }
        }
        #endregion

        #region Command Handlers for Zooming
        /// <summary>
        /// Zoom handlers forward directly; their status handlers gate them on CanZoomIn and
        /// CanZoomOut respectively.
        /// </summary>
        private void OnZoomIn(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.ZoomIn();
            }
        }

        private void OnZoomOut(object sender, EventArgs e)
        {
            IScreenEditorService scrEditorSvc = GetService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (scrEditorSvc != null)
            {
                scrEditorSvc.ZoomOut();
            }
        }
        #endregion

        #region Command Handlers for Query Status

        /// <summary>
        /// Defaults to hidden and disabled, so the command stays off when the service cannot be
        /// found. Visibility depends only on the layout state, while Enabled also needs CanAlign.
        /// With a visible open screen where CanAlign is false, the command is shown greyed out.
        /// </summary>
        private void OnAlignmentQueryStatus(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;

            if (command != null)
            {
                command.Enabled = false;
                command.Visible = false;

                // Status handlers look the service up through the global provider, which finds it
                // because the constructor promoted it.
                IScreenEditorService scrEditorSvc = GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;

                if (scrEditorSvc != null)
                {
                    command.Enabled = CheckLayoutCommandEnableState() && scrEditorSvc.CanAlign();
                    command.Visible = CheckLayoutCommandEnableState();
                }
            }
        }

        /// <summary>
        /// Same pattern as alignment: hidden and disabled by default, visible with the layout
        /// state, enabled only when CanDistribute also holds.
        /// </summary>
        private void OnDistributeQueryStatus(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;

            if (command != null)
            {
                command.Enabled = false;
                command.Visible = false;

                IScreenEditorService scrEditorSvc = GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;

                if (scrEditorSvc != null)
                {
                    command.Enabled = CheckLayoutCommandEnableState() && scrEditorSvc.CanDistribute();
                    command.Visible = CheckLayoutCommandEnableState();
                }
            }
        }

        /// <summary>
        /// Same pattern, with Enabled additionally requiring CanReOrder.
        /// </summary>
        private void OnReOrderQueryStatus(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;

            if (command != null)
            {
                command.Enabled = false;
                command.Visible = false;

                IScreenEditorService scrEditorSvc = GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;

                if (scrEditorSvc != null)
                {
                    command.Enabled = CheckLayoutCommandEnableState() && scrEditorSvc.CanReOrder();
                    command.Visible = CheckLayoutCommandEnableState();
                }
            }
        }

        /// <summary>
        /// Same pattern, with Enabled additionally requiring CanZoomIn.
        /// </summary>
        private void OnZoomInQueryStatus(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;

            if (command != null)
            {
                command.Enabled = false;
                command.Visible = false;

                IScreenEditorService scrEditorSvc = GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;

                if (scrEditorSvc != null)
                {
                    command.Enabled = CheckLayoutCommandEnableState() && scrEditorSvc.CanZoomIn();
                    command.Visible = CheckLayoutCommandEnableState();
                }
            }
        }

        /// <summary>
        /// Same pattern, with Enabled additionally requiring CanZoomOut.
        /// </summary>
        private void OnZoomOutQueryStatus(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;
            if (command != null)
            {
                command.Enabled = false;
                command.Visible = false;

                IScreenEditorService scrEditorSvc = GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;

                if (scrEditorSvc != null)
                {
                    command.Enabled = CheckLayoutCommandEnableState() && scrEditorSvc.CanZoomOut();
                    command.Visible = CheckLayoutCommandEnableState();
                }
            }
        }

        /// <summary>
        /// Enabled and Visible both follow IsApplicationOpen. There is no reset to false first, so
        /// if the organizer service is missing, the command keeps whatever state it had.
        /// </summary>
        private void OnUDOLibQueryStatus(object sender, EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;

            if (command != null)
            {
                IPVcPrjOrgService poService = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                if (poService != null)
                {
                    command.Enabled = poService.IsApplicationOpen();
                    command.Visible = poService.IsApplicationOpen();
                }
            }
        }

        /// <summary>
        /// Returns true only when all three conditions hold. First, an application is open or the
        /// organizer service is absent. Second, some visited running document holds an EditorPane.
        /// Third, some visited EditorPane's frame is on screen. It walks the running document table
        /// one cookie at a time and stops early when the boolean frame property read below is true,
        /// so documents after that one are never counted.
        /// </summary>
        private bool CheckLayoutCommandEnableState()
        {
            bool bIsScreenOpen = false;
            bool bIsScreenOnScreen = false;
            IPVcPrjOrgService poService = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            // A missing organizer service does not block the check; only a present service that
            // reports no open application returns false.
            if (poService != null && !poService.IsApplicationOpen())
                return false;

            IVsRunningDocumentTable runningDocTable = GetGlobalService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
            if (runningDocTable != null)
            {
                IEnumRunningDocuments enumRunningDocuments;
                runningDocTable.GetRunningDocumentsEnum(out enumRunningDocuments);

                uint[] docCookie = new uint[1];
                uint fetched;
                // The loop continues while Next returns S_OK with fetched equal to 1; any other
                // result ends the scan.
                while (enumRunningDocuments.Next(1, docCookie, out fetched) == VSConstants.S_OK && fetched == 1)
                {
                    uint grfRDTFlags, dwReadLocks, dwEditLocks, itemId;
                    string moniker;
                    IVsHierarchy hierarchy;
                    uint pdwItemid;
                    IntPtr documentData = IntPtr.Zero;
                    try
                    {
                        // A failed HRESULT throws out of the method, and the finally block still
                        // releases the pointer if one was returned.
                        ErrorHandler.ThrowOnFailure(runningDocTable.GetDocumentInfo(docCookie[0], out grfRDTFlags, out dwReadLocks, out dwEditLocks, out moniker, out hierarchy, out pdwItemid, out documentData));
                        if (documentData != IntPtr.Zero)
                        {
                            // Any running document with this flag bit set is skipped, and the scan
                            // goes on with the documents after it.
                            if ((grfRDTFlags & 0x40000u) != 0)
                            {
                                // The continue still runs the finally block, so the skipped
                                // document's pointer is released.
                                continue;
                            }
                            // Documents whose data is not an EditorPane give null here and are
                            // passed over without affecting either flag.
                            EditorPane pEditor = Marshal.GetObjectForIUnknown(documentData) as EditorPane;
                            if (pEditor != null)
                            {
                                var windowFrame = pEditor.GetFrame();
                                object result;
                                // The property value is read as a boolean. When it is true, the
                                // whole scan stops and the flags gathered so far decide the
                                // result. For example, if the first document visited is an
                                // EditorPane with this value true, the method returns false even
                                // when later documents are open screens.
                                windowFrame.GetProperty(-5027, out result);
                                bool bIsBitmapIcon = Convert.ToBoolean(result);
                                if (bIsBitmapIcon)
                                    break;

                                bIsScreenOpen = true;
                                int pfShow = 0;
                                // Any editor pane visited that is on screen makes the screen count
                                // as visible; a later hidden one does not clear it.
                                windowFrame.IsOnScreen(out pfShow);
                                bIsScreenOnScreen |= Convert.ToBoolean(pfShow);
                            }
                        }
                    }
                    finally
                    {
                        // Releases the reference GetDocumentInfo returned, on every path out of
                        // the try, including continue, break and exceptions.
                        if (documentData != IntPtr.Zero)
                            Marshal.Release(documentData);
                    }
                }
            }
            // Both flags must be set, so an editor pane that is open but not on screen yields
            // false.
            return (bIsScreenOpen && bIsScreenOnScreen);
        }

        #endregion

    }
}
