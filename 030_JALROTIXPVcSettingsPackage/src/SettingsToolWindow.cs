/*
 * Hosts the WPF settings editor in a Visual Studio tool window and ties it to the life of the open
 * application and to validation runs. When the pane is created it subscribes to the
 * project-organizer service's application-created and application-closed events and to the
 * validation service's start and complete events, then loads the editor. OnClose undoes those
 * subscriptions. Standard Cut, Copy and Paste commands routed to the pane are forwarded to the
 * hosted control. When the frame is shown while no application is open, a hide of the frame is
 * queued on the UI thread, and the m_IsClosing flag stops a second hide from being queued while
 * one is pending.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using OLEInterop = Microsoft.VisualStudio.OLE.Interop;
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Threading;
using JALROTIX.PVcSettingsPackage.Communication;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcValidationUIPackage.Interfaces;
namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// This is the class that implements the tool window.
    /// </summary>
    [Guid("abad0f4e-4b4d-4992-9428-0ce81979ee72")]
    public class SettingsToolWindow : ToolWindowPane, OLEInterop.IOleCommandTarget, IVsWindowFrameNotify3
    {
        /// <summary>
        /// This property returns the handle to the user control that should
        /// be hosted in the Tool Window.
        /// </summary>
        override public System.Windows.Forms.IWin32Window Window
        {
            // This compiles only because the container can be used as an IWin32Window. Every call
            // returns the same instance, which the constructor creates.
            get
            {
               return m_newSettingControl;
            }
        }

        /// <summary>
        /// Standard constructor for the tool window.
        /// </summary>
        public SettingsToolWindow() :
            base(null)
        {
            // Set the window title reading it from the resources.
            this.Caption = PVcSettingsPkgStrRes.WindowTitle;
            // Set the image that will appear on the tab of the window frame
            // when docked with an other window
            // The resource ID correspond to the one defined in the resx file
            // while the Index is the offset in the bitmap strip. Each image in
            // the strip being 16x16.
            this.BitmapResourceID = 301;
            this.BitmapIndex = 0;

            // The control is built here, before OnCreate runs, so the Window getter never returns
            // null and InitializeEditor in OnCreate has a control to act on.
            m_newSettingControl = new SettingsContainerWPF();
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            // These delegates are built from the same instance methods as the ones in OnClose.
            // Delegates with the same target and method compare equal, which lets the later
            // unsubscribe find these handlers.
            EventHandler<EventArgs> applicationCreated = this.OnApplicationCreated;
            EventHandler<EventArgs> applicationClosed = this.OnApplicationClosed;

            var prjOrgService = this.GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService != null)
            {
                prjOrgService.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationCreated, applicationCreated);
                prjOrgService.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationClosed, applicationClosed);

                // The caption switches to the CCW title only for the PVcinCCW environment. In
                // every other environment the resource title set in the constructor stays.
                var status = prjOrgService.GetPVcShellEnvironment();
                if (status == PVcShellEnvironment.PVcinCCW)
                    this.Caption = PVcSettingsPkgStrRes.WindowTitleCCW;

            }

            //to disable the Settings Package UI on Validation
            var validationService = this.GetService(typeof(SValidationUIService)) as IValidationUIService;
            // Without the validation service the window is never disabled during validation. The
            // editor still loads below.
            if (validationService != null)
            {
                EventHandler<EventArgs> validationStarted = this.OnValidationStarted;
                validationService.SubscribePVcValidationEvent(PVcValidationUIPackageEventType.ValidationStarted, validationStarted);
                
                EventHandler<EventArgs> validationComplete = this.OnValidationComplete;
                validationService.SubscribePVcValidationEvent(PVcValidationUIPackageEventType.ValidationComplete, validationComplete);
            }

            // The editor loads once on creation, and again each time the organizer raises
            // application-created.
            this.InitializeEditor();
        }

        protected override void OnClose()
        {
            // Handlers are detached with equal delegates, as in OnCreate. A service that is
            // missing at close simply has nothing removed.
            base.OnClose();

            EventHandler<EventArgs> applicationCreated = this.OnApplicationCreated;
            EventHandler<EventArgs> applicationClosed = this.OnApplicationClosed;

            var prjOrgService = this.GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService != null)
            {
                prjOrgService.UnsubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationCreated, applicationCreated);
                prjOrgService.UnsubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationClosed, applicationClosed);
            }

            //to disable the Settings Package UI on Validation
            var validationService = this.GetService(typeof(SValidationUIService)) as IValidationUIService;
            if (validationService != null)
            {
                EventHandler<EventArgs> validationStarted = this.OnValidationStarted;
                validationService.UnsubscribePVcValidationEvent(PVcValidationUIPackageEventType.ValidationStarted, validationStarted);

                EventHandler<EventArgs> validationComplete = this.OnValidationComplete;
                validationService.UnsubscribePVcValidationEvent(PVcValidationUIPackageEventType.ValidationComplete, validationComplete);
            }
        }

        private void OnValidationStarted(object sender, EventArgs args)
        {
            // The control stays disabled until ValidationComplete is raised. If that event never
            // arrives, it stays disabled.
            m_newSettingControl.EnableWindow(false);
        }

        private void OnValidationComplete(object sender, EventArgs args)
        {
            m_newSettingControl.EnableWindow(true);
        }

        private void OnApplicationCreated(object sender, EventArgs args)
        {
            this.InitializeEditor();
        }

        private void OnApplicationClosed(object sender, EventArgs args)
        {
            // Closing an application resets the communication configuration through
            // CommsConfigWriter. It does not touch the editor control itself.
            CommsConfigWriter.ResetComms();
        }

        private void InitializeEditor()
        {
            m_newSettingControl.InitializeEditor();
        }

        #region IOleCommandTarget

        /// <summary>
        /// Only the three standard clipboard commands are handled here. Any other command in this
        /// group reports NOTSUPPORTED, and any other group reports UNKNOWNGROUP, so the shell can
        /// keep routing it. The option and argument pointers are not read.
        /// </summary>
        int OLEInterop.IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)nCmdID)
                {
                    case VSConstants.VSStd97CmdID.Copy:
                        m_newSettingControl.Copy();
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Cut:
                        m_newSettingControl.Cut();
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Paste:
                        m_newSettingControl.Paste();
                        return VSConstants.S_OK;
                    default:
                        return (int)OLEInterop.Constants.OLECMDERR_E_NOTSUPPORTED;
                }
            }

            return (int)OLEInterop.Constants.OLECMDERR_E_UNKNOWNGROUP;
        }

        /// <summary>
        /// A null array is rejected with E_INVALIDARG before any indexing is done.
        /// </summary>
        int OLEInterop.IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLEInterop.OLECMD[] prgCmds, IntPtr pCmdText)
        {
            if (prgCmds == null)
            {
                return VSConstants.E_INVALIDARG;
            }

            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                // Only prgCmds[0] is examined and filled. cCmds is not read.
                switch ((VSConstants.VSStd97CmdID)prgCmds[0].cmdID)
                {
                    case VSConstants.VSStd97CmdID.Cut:
                        // SUPPORTED is always set first, and ENABLED is ORed in only when the
                        // control allows the action. For example, SUPPORTED (1) | ENABLED (2)
                        // gives 3, which is shown as an active Cut, while a value of 1 alone shows
                        // the command greyed out.
                        prgCmds[0].cmdf = (uint)OLEInterop.OLECMDF.OLECMDF_SUPPORTED;
                        if(m_newSettingControl.CanCut())
                        {
                            prgCmds[0].cmdf |= (uint)OLEInterop.OLECMDF.OLECMDF_ENABLED;
                        }
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Copy:
                        prgCmds[0].cmdf = (uint)OLEInterop.OLECMDF.OLECMDF_SUPPORTED;
                        if(m_newSettingControl.CanCopy())
                        {
                            prgCmds[0].cmdf |= (uint)OLEInterop.OLECMDF.OLECMDF_ENABLED;
                        }
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Paste:
                        prgCmds[0].cmdf = (uint)OLEInterop.OLECMDF.OLECMDF_SUPPORTED;
                        if(m_newSettingControl.CanPaste())
                        {
                            prgCmds[0].cmdf |= (uint)OLEInterop.OLECMDF.OLECMDF_ENABLED;
                        }
                        return VSConstants.S_OK;
                    default:
                        return (int)OLEInterop.Constants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            return (int)OLEInterop.Constants.OLECMDERR_E_UNKNOWNGROUP;
        }

        #endregion

        #region IVsWindowFrameNotify3 Members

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
        /// With no organizer service, or with an application open, showing proceeds normally. The
        /// frame is only hidden when the service exists and reports that no application is open.
        /// </summary>
        public int OnShow(int fShow)
        {
            var prjOrgService = this.GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService == null || prjOrgService.IsApplicationOpen())
                return VSConstants.S_OK;

            IVsUIShell uiShell = GetService(typeof(SVsUIShell)) as IVsUIShell;
            if (uiShell != null)
            {
                IVsWindowFrame frame;
                Guid guid = new Guid(GuidList.guidToolWindowPersistanceString);
                // The frame is looked up by the persistence GUID, which matches this class's Guid
                // attribute, so the frame found is this pane's own.
                uiShell.FindToolWindow(0x1000000, ref guid, out frame);

                if (frame != null)
                {
                    // The hide is queued on the UI thread, not run inside this notification. The
                    // flag stops repeated OnShow calls from queuing a second hide while one is pending.
                    if (m_IsClosing == false)
                    {
                        m_IsClosing = true;
                        // The hide is posted rather than run inline. CloseToolWindow runs later on
                        // the UI thread and clears the flag.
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
        /// The frame is looked up again at run time, because it may have gone away between the
        /// queuing and this call. Exceptions from the shell calls are caught and discarded.
        /// </summary>
        private void CloseToolWindow()
        {
            try
            {   
                var uiShell = this.GetService(typeof(SVsUIShell)) as IVsUIShell;
                if (uiShell != null)
                {
                    IVsWindowFrame frame;
                    Guid guid = new Guid(GuidList.guidToolWindowPersistanceString);
                    uiShell.FindToolWindow(0x1000000, ref guid, out frame);
                    if (frame != null)
                        frame.Hide();
                }

                // Clearing the flag after the hide lets a later OnShow with no open application
                // queue another hide.
                m_IsClosing = false;
            }
            catch (System.Exception) { }
        }

        #endregion

        /// <summary>
        /// Reports the given hierarchy item to Visual Studio's selection tracking. For example,
        /// this lets the Properties window follow the node. A null hierarchy is ignored.
        /// </summary>
        public void TrackNodeSelection(IVsHierarchy hierarchy, uint itemId)
        {
            if (hierarchy == null)
                return;

            IVsTrackSelectionEx trackSel = this.GetService(typeof(ITrackSelection)) as IVsTrackSelectionEx;
            if (trackSel != null)
            {
                IntPtr hierarchyPtr = IntPtr.Zero;

                try
                {
                    // GetComInterfaceForObject returns a pointer that holds an added reference.
                    // The finally block releases it even if OnSelectChangeEx throws. The pointer
                    // is checked against IntPtr.Zero so that Release is skipped when the
                    // marshalling call failed. SELCONTAINER_DONTCHANGE leaves the current
                    // selection container as it is.
                    hierarchyPtr = Marshal.GetComInterfaceForObject(hierarchy, typeof(IVsHierarchy));
                    trackSel.OnSelectChangeEx(hierarchyPtr, itemId, null, VSConstants.SELCONTAINER_DONTCHANGE);
                }
                finally
                {
                    if (hierarchyPtr != IntPtr.Zero)
                    {
                        Marshal.Release(hierarchyPtr);
                    }
                }
            }
        }

        #region Read Only Property

        /// <summary>
        /// Single editor instance, owned by this pane for its whole life. Every command, enable and
        /// initialize call goes to it.
        /// </summary>
        private readonly SettingsContainerWPF m_newSettingControl;

        #endregion

        /// <summary>
        /// Set when a hide has been queued by OnShow and cleared by CloseToolWindow. It is only
        /// read and written on the UI thread.
        /// </summary>
        private bool m_IsClosing = false;
    }
}
