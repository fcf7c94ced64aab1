/*
 * Defines the Visual Studio package that publishes the alarm service and the alarm tool window,
 * the pane that hosts the alarm editor control, and the GUID constants used by the registration
 * attributes. The package builds one AlarmService in its constructor and returns it from a service
 * callback, so every request gets the same object. The pane subscribes in OnCreate to project
 * organizer, locale and validation events from other packages, and removes those subscriptions in
 * OnClose. These events reload the editor, refresh its text, or disable the control while
 * validation runs. Standard Cut, Copy, Paste and Delete commands are routed to the control, and
 * showing the window while no application is open queues a hide.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;

using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IOleCommandTarget = Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget;


using JALROTIX.PVcAlarmPackage.VM;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

using PVcPrjOrgPkgInterface = JALROTIX.PVcPrjOrgPackage.Interfaces;


namespace JALROTIX.PVcAlarmPackage
{
    ///<summary>
    ///This is the class that implements the package exposed by this assembly.
    ///
    ///The minimum requirement for a class to be considered a valid package for Visual Studio
    ///is to implement the IVsPackage interface and register itself with the shell.
    ///This package uses the helper classes defined inside the Managed Package Framework (MPF)
    ///to do it: it derives from the Package class that provides the implementation of the
    ///IVsPackage interface and uses the registration attributes defined in the framework to
    ///register itself and its components with the shell. These attributes tell the pkgdef creation
    ///utility what data to put into .pkgdef file.
    ///
    ///To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
    ///</summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    //This attribute registers the information needed to show the this package in the Help/About dialog of Visual Studio.
    [ProvideToolWindow(typeof(AlarmToolWindow),
        MultiInstances = false,
        Transient = true,
        Style = VsDockStyle.MDI)]
    [ProvideService(typeof(SAlarmService))]

    [Guid(GuidList.guidPVcAlarmPackagePkgString)]

    [SuppressMessage("Warnings", "VSTHRD010"), SuppressMessage("Warnings", "VSTHRD000")]

    public sealed class PVcAlarmPackagePackage : Package
    {
        #region data

        // Backing store for the AlarmService instance
        private readonly AlarmService m_AlarmSvc;

        #endregion

        #region methods

        /// <summary>
        /// Runs before Initialize, so the service is registered as soon as the package object
        /// exists.
        /// </summary>
        public PVcAlarmPackagePackage() 
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));

            // The AlarmService is assigned before AddService, so the callback never sees a null
            // field. With promote set to true the service is offered to the whole shell, not just
            // this package's container.
            m_AlarmSvc = new AlarmService(this);
            ((IServiceContainer)this).AddService(typeof(SAlarmService), CreateService, promote: true);
        }

        private object CreateService(IServiceContainer container, Type serviceType)
        {
            // Any other requested type gets null.
            return typeof(SAlarmService) == serviceType ? m_AlarmSvc : null;
        }

        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            // The base call performs the framework's own package setup. Nothing alarm-specific
            // happens here beyond tracing.
            base.Initialize();
        }

        #endregion
    }

    ///<summary>
    ///This is the class that implements the tool window exposed by this package and hosts a user control.
    ///
    ///In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    ///usually implemented by the package implementer.
    ///
    ///This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    ///implementation of the IVsWindowPane interface.
    ///</summary>
    [SuppressMessage ("Warnings", "VSTHRD010")]
    [Guid(GuidList.guidToolWindowPersistanceString)]
    public class AlarmToolWindow : ToolWindowPane, IOleCommandTarget, IVsWindowFrameNotify3
    {
        #region data

        /// <summary>
        /// Built once in the constructor and returned as the pane's Window. Every command and event
        /// handler in this class acts on this control.
        /// </summary>
        private readonly AlarmControl control;
        /// <summary>
        /// Set by OnShow when a hide is queued, and cleared by CloseToolWindow after the hide.
        /// </summary>
        private bool m_IsClosing;

        #endregion

        #region properties

        /// <summary>
        /// The shell hosts whatever this returns, which is the WinForms alarm control.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window
        {
            get { return control; }
        }

        #endregion

        #region methods

        public AlarmToolWindow()
            : base(null)
        {
            // This caption can be replaced in OnCreate when the shell environment reports CCW.
            this.Caption = PVcAlarmPkgStrRes.WindowTitle;
            this.BitmapResourceID = 301;
            this.BitmapIndex = 0;

            control = new AlarmControl();
        }

        /// <summary>
        /// Each service lookup is optional: a missing service just means its events are never
        /// received. The editor is still initialized at the end.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            // These handler delegates are recreated in OnClose with the same targets for removal.
            EventHandler<EventArgs> applicationCreatedHandler = new EventHandler<EventArgs>(OnApplicationCreated);
            EventHandler<EventArgs> applicationClosedHandler = new EventHandler<EventArgs>(OnApplicationClosed);
            PVcPrjOrgPkgInterface.IPVcPrjOrgService testProjMgr = this.GetService(typeof(PVcPrjOrgPkgInterface.SPVcPrjOrgService)) as PVcPrjOrgPkgInterface.IPVcPrjOrgService;
            if (testProjMgr != null)
            {
                testProjMgr.SubscribePVcProjectOrganizerEvent(PVcPrjOrgPkgInterface.PVcProjectOrganizerEventType.PVcApplicationCreated, applicationCreatedHandler);
                testProjMgr.SubscribePVcProjectOrganizerEvent(PVcPrjOrgPkgInterface.PVcProjectOrganizerEventType.PVcApplicationClosed, applicationClosedHandler);

                // Swaps in a different title only for the CCW shell environment, and only when the
                // organizer service exists.
                if (testProjMgr.GetPVcShellEnvironment() == PVcPrjOrgPkgInterface.PVcShellEnvironment.PVcinCCW)
                    this.Caption = PVcAlarmPkgStrRes.WindowTitleCCW;
            }

            var testEventPublisher = this.GetService(typeof(JALROTIX.PVcBridgePackage.Interfaces.SPVcBridgeServices)) as JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher.IPVcEventPublisher;
            if (testEventPublisher != null)
            {
                EventHandler<EventArgs> h1 = new EventHandler<EventArgs>(OnAppLanguageChanged);
                testEventPublisher.SubscribePVcLocaleManagerEvent(JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher.PVcLocaleManagerEventType.AppLanguageChanged, h1);
            }

            var validationSvc = this.GetService(typeof(PVcValidationUIPackage.Interfaces.SValidationUIService)) as PVcValidationUIPackage.Interfaces.IValidationUIService;
            if (validationSvc != null)
            {
                EventHandler<EventArgs> h1 = new EventHandler<EventArgs>(OnValidationStarted);
                validationSvc.SubscribePVcValidationEvent(PVcValidationUIPackage.Interfaces.PVcValidationUIPackageEventType.ValidationStarted, h1);

                EventHandler<EventArgs> h2 = new EventHandler<EventArgs>(OnValidationComplete);
                validationSvc.SubscribePVcValidationEvent(PVcValidationUIPackage.Interfaces.PVcValidationUIPackageEventType.ValidationComplete, h2);
            }

            // Loads the editor once at creation, so content appears even if an application was
            // already open. OnApplicationCreated reloads it later.
            InitializeEditor();
        }

        /// <summary>
        /// Mirrors OnCreate service by service. The delegates built here are new objects, but
        /// because they wrap the same instance methods they compare equal to the ones passed at
        /// subscription.
        /// </summary>
        protected override void OnClose ()
        {
            base.OnClose();

            EventHandler<EventArgs> applicationCreatedHandler = new EventHandler<EventArgs> (OnApplicationCreated);
            EventHandler<EventArgs> applicationClosedHandler = new EventHandler<EventArgs> (OnApplicationClosed);
            var testProjMgr  = this.GetService (typeof (PVcPrjOrgPkgInterface.SPVcPrjOrgService)) as PVcPrjOrgPkgInterface.IPVcPrjOrgService;
            if (testProjMgr != null)
            {
                testProjMgr.UnsubscribePVcProjectOrganizerEvent (PVcPrjOrgPkgInterface.PVcProjectOrganizerEventType.PVcApplicationCreated, applicationCreatedHandler);
                testProjMgr.UnsubscribePVcProjectOrganizerEvent (PVcPrjOrgPkgInterface.PVcProjectOrganizerEventType.PVcApplicationClosed, applicationClosedHandler);
            }

            var testEventPublisher = this.GetService (typeof (JALROTIX.PVcBridgePackage.Interfaces.SPVcBridgeServices)) as JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher.IPVcEventPublisher;
            if (testEventPublisher != null)
            {
                EventHandler<EventArgs> h1 = new EventHandler<EventArgs>(OnAppLanguageChanged);
                testEventPublisher.UnsubscribePVcLocaleManagerEvent(JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher.PVcLocaleManagerEventType.AppLanguageChanged, h1);
            }

            var validationSvc = this.GetService(typeof(PVcValidationUIPackage.Interfaces.SValidationUIService)) as PVcValidationUIPackage.Interfaces.IValidationUIService;
            if (validationSvc != null)
            {
                EventHandler<EventArgs> h1 = new EventHandler<EventArgs>(OnValidationStarted);
                validationSvc.UnsubscribePVcValidationEvent(PVcValidationUIPackage.Interfaces.PVcValidationUIPackageEventType.ValidationStarted, h1);

                EventHandler<EventArgs> h2 = new EventHandler<EventArgs>(OnValidationComplete);
                validationSvc.UnsubscribePVcValidationEvent(PVcValidationUIPackage.Interfaces.PVcValidationUIPackageEventType.ValidationComplete, h2);
            }
        }

        /// <summary>
        /// The control stays disabled from ValidationStarted until ValidationComplete. If the
        /// complete event never arrives, the window stays disabled.
        /// </summary>
        private void OnValidationStarted(object sender, EventArgs args)
        {
            this.control.EnableWindow(false);
        }

        private void OnValidationComplete(object sender, EventArgs args)
        {
            this.control.EnableWindow(true);
        }

        /// <summary>
        /// Each new application reloads the editor contents.
        /// </summary>
        private void OnApplicationCreated(object sender, EventArgs args)
        {
            InitializeEditor ();
        }

        private void OnApplicationClosed(object sender, EventArgs args)
        {
        }

        private void InitializeEditor()
        {
            this.control.InitializeEditor();
        }
        /// <summary>
        /// Text is refreshed only when the frame exists and IsOnScreen succeeds. The control is
        /// told whether the window is visible, with any nonzero pfOnScreen meaning true.
        /// </summary>
        private void OnAppLanguageChanged(object sender, EventArgs args)
        {
            var frame = this.Frame as IVsWindowFrame;
            int pfOnScreen;
            if (frame != null && frame.IsOnScreen(out pfOnScreen) == VSConstants.S_OK)
                control.InvalidateText(pfOnScreen != 0);
        }

        /// <summary>
        /// Handles only the standard 97 command set. Unhandled commands in that set return
        /// NOTSUPPORTED. Other groups return UNKNOWNGROUP, so the shell can route them elsewhere.
        /// </summary>
        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)nCmdID)
                {
                    case VSConstants.VSStd97CmdID.Copy:
                        control.Copy();
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Cut:
                        control.Cut();
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Paste:
                        control.Paste();
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Delete:
                        // Delete goes through the control's popup variant, not a plain delete.
                        control.DeleteAlarmsWithPopup();
                        return VSConstants.S_OK;
                    default:
                        return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
        }

        /// <summary>
        /// Only the first entry of prgCmds is read and written. Each listed command is always
        /// marked SUPPORTED, and ENABLED is added only when the control agrees. For example, Copy
        /// with CanCopy false yields just SUPPORTED, so the command shows as present but greyed.
        /// </summary>
        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, Microsoft.VisualStudio.OLE.Interop.OLECMD[] prgCmds, IntPtr pCmdText)
        {
            // A null array is rejected before it is indexed.
            if (prgCmds == null)
                return VSConstants.E_INVALIDARG;

            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)prgCmds[0].cmdID)
                {
                    case VSConstants.VSStd97CmdID.Cut:
                        prgCmds[0].cmdf = (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED;
                        if (control.CanCut())
                            prgCmds[0].cmdf |= (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED;
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Copy:
                        prgCmds[0].cmdf = (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED;
                        if (control.CanCopy())
                            prgCmds[0].cmdf |= (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED;
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Paste:
                        prgCmds[0].cmdf = (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED;
                        if (control.CanPaste())
                            prgCmds[0].cmdf |= (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED;
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Delete:
                        prgCmds[0].cmdf = (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED;
                        if (control.CanDelete())
                            prgCmds[0].cmdf |= (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED;
                        return VSConstants.S_OK;
                    default:
                        return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
        }

        /// <summary>
        /// This frame-notification OnClose takes a ref argument and is separate from the
        /// parameterless override above. It, like the move, size and dock callbacks, does nothing
        /// and reports success.
        /// </summary>
        public int OnClose(ref uint pgrfSaveOptions)
        {
            return VSConstants.S_OK;
        }

        public int OnDockableChange(int fDockable, int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnMove(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Showing the window while no project is open triggers a hide. The flag check keeps a
        /// burst of OnShow calls from queuing more than one close request.
        /// </summary>
        public int OnShow(int fShow)
        {
            // This runs for every show notification whatever fShow is. The only test is whether an
            // application is open.
            var projUtilSvc = this.GetService(typeof(PVcPrjOrgPkgInterface.SPVcPrjOrgService)) as PVcPrjOrgPkgInterface.IPVcPrjOrgService;
            if (projUtilSvc != null && !projUtilSvc.IsApplicationOpen())
            {
                var vsShellSvc = this.GetService(typeof(SVsUIShell)) as IVsUIShell;
                if (vsShellSvc != null)
                {
                    IVsWindowFrame windowFrame;
                    Guid persistanceSlot = typeof(AlarmToolWindow).GUID;
                    // The frame is located through the pane's persistence GUID, which comes from
                    // the Guid attribute on this class.
                    vsShellSvc.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref persistanceSlot, out windowFrame);

                    if (windowFrame != null && !m_IsClosing)
                    {
                        m_IsClosing = true;
                        // The hide is queued on the UI thread so that it does not happen inside the
                        // shell's own show notification.
                        ThreadHelper.Generic.BeginInvoke(new Action(CloseToolWindow));
                    }
                }
            }
            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The frame is looked up again here because this runs later on the UI thread. Any
        /// exception from the lookup or the hide is caught and discarded.
        /// </summary>
        private void CloseToolWindow()
        {
            try
            {
                var vsShellSvc = this.GetService(typeof(SVsUIShell)) as IVsUIShell;
                if (vsShellSvc != null)
                {
                    IVsWindowFrame windowFrame;
                    Guid persistanceSlot = typeof(AlarmToolWindow).GUID;
                    vsShellSvc.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref persistanceSlot, out windowFrame);

                    if (windowFrame != null)
                        windowFrame.Hide();
                }

                // Reached only when no exception occurred. Clearing the flag lets a later show
                // with no open application queue another hide.
                m_IsClosing = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Makes the given hierarchy item the shell's current selection. A null hierarchy or a
        /// missing selection service means nothing happens.
        /// </summary>
        public void TrackNodeSelection(IVsHierarchy hierarchy, UInt32 itemId)
        {
            if (hierarchy != null)
            {
                Microsoft.VisualStudio.Shell.Interop.IVsTrackSelectionEx trackSel = this.GetService(typeof(ITrackSelection)) as IVsTrackSelectionEx;
                if (trackSel != null)
                {
                    IntPtr punkHier = IntPtr.Zero;
                    try
                    {
                        // GetComInterfaceForObject adds a COM reference. The finally block
                        // releases it even if OnSelectChangeEx throws. DONTCHANGE leaves the
                        // selection container as it was.
                        punkHier = Marshal.GetComInterfaceForObject(hierarchy, typeof(IVsHierarchy));
                        trackSel.OnSelectChangeEx(punkHier, itemId, null, VSConstants.SELCONTAINER_DONTCHANGE);
                    }
                    finally
                    {
                        if (punkHier != IntPtr.Zero)
                            Marshal.Release(punkHier);
                    }
                }
            }
        }

        #endregion
    }

    ///<summary>
    ///This is the class that holds the guid that is used by the tool window.
    ///
    ///</summary>
    static class GuidList
    {
        #region CONSTANTS

        /// <summary>
        /// These values are the registered identities of the package and command set. The
        /// persistence value is the pane's Guid attribute, which OnShow and CloseToolWindow read
        /// back through typeof(AlarmToolWindow).GUID. Changing any of them changes what the shell
        /// registers and looks up.
        /// </summary>
        public const string guidPVcAlarmPackagePkgString = "0c3f6840-de57-4ac2-8712-11b5e65dd031";
        public const string guidPVcAlarmPackageCmdSetString = "40a2b159-5c62-4952-ab98-8713f13e6cf9";
        public const string guidToolWindowPersistanceString = "c8c27de8-de0f-40ca-b3ce-fd29cc240bd2";


        #endregion

        #region data

        /// <summary>
        /// The command set string parsed once into a Guid for code that needs the struct form.
        /// </summary>
        public static readonly Guid guidPVcAlarmPackageCmdSet = new Guid(guidPVcAlarmPackageCmdSetString);

        #endregion
    };
}
