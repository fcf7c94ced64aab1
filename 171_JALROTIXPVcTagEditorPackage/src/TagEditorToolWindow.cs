/*
 * Hosts the tag editor control as a Visual Studio tool window and connects it to the
 * project-organizer and validation services. OnCreate subscribes to application-created,
 * application-closed, validation-started and validation-complete events, then initializes the
 * editor; OnClose unsubscribes handlers built from the same methods. Validation events disable and
 * re-enable the control, and each newly created application re-initializes it. The standard cut,
 * copy, paste, undo, redo, delete and select-all commands arrive through IOleCommandTarget and go
 * straight to the control, while QueryStatus asks the control which of them are enabled. When the
 * window is shown while no application is open, a background thread hides the frame, guarded by a
 * closing flag.
 */
using System;
using System.Windows.Forms;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Media;
using System.Runtime.InteropServices;

using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcValidationUIPackage.Interfaces;
using JALROTIX.PVcTagEditorPackage.VM;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcCommonLibrary;
using JALROTIX.PVcReportViewerLibrary;
using JALROTIX.PVcFileTransferLibrary;

namespace JALROTIX.PVcTagEditorPackage
{
    /// <summary>
    /// The same persistence GUID string is used by OnShow and CloseToolWindow to find this window's
    /// frame through FindToolWindow, so the two must stay identical.
    /// </summary>
    [Guid(GuidList.guidToolWindowPersistanceString)]
    public class TagEditorToolWindow : ToolWindowPane, IOleCommandTarget, IVsWindowFrameNotify3
    {
        /// <summary>
        /// Created once in the constructor and never replaced; it is returned as the hosted window
        /// and receives every forwarded command and enable/disable call.
        /// </summary>
        private TagEditorControl control;
        /// <summary>
        /// Set by OnShow just before it starts the hide thread and cleared by CloseToolWindow after
        /// the hide, so repeated OnShow calls start at most one pending thread.
        /// </summary>
        private bool m_IsClosing;

        /// <summary>
        /// The base is given no service provider, so services are looked up later through
        /// GetService rather than here.
        /// </summary>
        public TagEditorToolWindow()
            : base(null)
        {
            this.Caption = PVcTagEditorPkgStrRes.WindowTitle;
            // Picks the window's icon by resource ID and by index within that bitmap strip.
            this.BitmapResourceID = 301;
            this.BitmapIndex = 0;

            // The control exists before OnCreate runs, so the Window property never returns null.
            control = new TagEditorControl();
        }

        /// <summary>
        /// The shell hosts whatever this returns as the pane's content, here the WinForms tag
        /// editor control.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window
        {
            get
            {
                return this.control;
            }
        }

        /// <summary>
        /// Services are fetched here rather than in the constructor; each missing service only
        /// skips its own subscriptions, and the editor is still initialized.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            // OnClose rebuilds delegates from the same instance and methods; delegates with the
            // same target and method compare equal, which lets the unsubscribe match these.
            EventHandler<EventArgs> appCreatedEventHandler = new EventHandler<EventArgs>(this.OnApplicationCreated);
            EventHandler<EventArgs> appClosedEventHandler = new EventHandler<EventArgs>(this.OnApplicationClosed);
            // get the PVcPrjOrg service
            IPVcPrjOrgService prjorgSvc = GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            // Without the organizer service no application events are received and the default
            // caption stays.
            if (prjorgSvc != null)
            {
                // subscribe to the PVcProjectOrganizer events
                prjorgSvc.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationCreated, appCreatedEventHandler);
                prjorgSvc.SubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationClosed, appClosedEventHandler);

                // In the PVcinCCW shell environment the caption is switched to the alternate
                // title.
                if (prjorgSvc.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW)
                {
                    //update the caption
                    this.Caption = PVcTagEditorPkgStrRes.WindowTitleCCW;
                }
            }

            // The validation service is optional too; without it the control is never disabled
            // during validation.
            IValidationUIService valSvc = GetService(typeof(SValidationUIService)) as IValidationUIService;
            if (valSvc != null)
            {
                EventHandler<EventArgs> valStartEventHandler = new EventHandler<EventArgs>(this.OnValidationStarted);
                valSvc.SubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationStarted, valStartEventHandler);

                EventHandler<EventArgs> valCompleteEventHandler = new EventHandler<EventArgs>(this.OnValidationComplete);
                valSvc.SubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationComplete, valCompleteEventHandler);
            }

            // do the rest of the initialization
            InitializeEditor();
        }
        /// <summary>
        /// Unsubscribes from both services so that closed windows no longer receive their events.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();

            // Fresh delegates equal to the ones subscribed in OnCreate, because they share target
            // and method.
            EventHandler<EventArgs> appCreatedEventHandler = new EventHandler<EventArgs>(this.OnApplicationCreated);
            EventHandler<EventArgs> appClosedEventHandler = new EventHandler<EventArgs>(this.OnApplicationClosed);
            // get the PVcPrjOrg service
            IPVcPrjOrgService prjorgSvc = GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjorgSvc != null)
            {
                // unsubscribe to the PVcProjectOrganizer events
                prjorgSvc.UnsubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationCreated, appCreatedEventHandler);
                prjorgSvc.UnsubscribePVcProjectOrganizerEvent<EventArgs>(PVcProjectOrganizerEventType.PVcApplicationClosed, appClosedEventHandler);
            }

            IValidationUIService valSvc = GetService(typeof(SValidationUIService)) as IValidationUIService;
            if (valSvc != null)
            {
                EventHandler<EventArgs> valStartEventHandler = new EventHandler<EventArgs>(this.OnValidationStarted);
                valSvc.UnsubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationStarted, valStartEventHandler);

                EventHandler<EventArgs> valCompleteEventHandler = new EventHandler<EventArgs>(this.OnValidationComplete);
                valSvc.UnsubscribePVcValidationEvent<EventArgs>(PVcValidationUIPackageEventType.ValidationComplete, valCompleteEventHandler);
            }
        }

        /// <summary>
        /// Disables the editor while validation runs so its contents are not edited meanwhile.
        /// </summary>
        private void OnValidationStarted(object sender, EventArgs args)
        {
            control.EnableWindow(false);
        }
        /// <summary>
        /// Re-enables the editor once validation reports completion.
        /// </summary>
        private void OnValidationComplete(object sender, EventArgs args)
        {
            control.EnableWindow(true);
        }
        /// <summary>
        /// A new application means new data to show, so the editor is initialized again.
        /// </summary>
        private void OnApplicationCreated(object sender, EventArgs args)
        {
            InitializeEditor();
        }
        private void OnApplicationClosed(object sender, EventArgs args)
        {
        }
        /// <summary>
        /// Shared by OnCreate and the application-created event; the control does the actual work.
        /// </summary>
        private void InitializeEditor()
        {
            control.InitializeEditor();
        }



        #region IOleCommandTarget
        /// <summary>
        /// Only the VSStd97 command group is handled; each recognized command is forwarded to the
        /// control and S_OK is returned without checking its result. For example, Copy in that
        /// group calls control.Copy() and returns S_OK, while a command outside the group returns
        /// OLECMDERR_E_UNKNOWNGROUP.
        /// </summary>
        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {

            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)nCmdID)
                {
                    case VSConstants.VSStd97CmdID.Copy:
                        {
                            control.Copy();
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.Cut:
                        {
                            control.Cut();
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.Paste:
                        {
                            control.Paste();
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.Undo:
                        {
                            control.Undo();
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.Redo:
                        {
                            control.Redo();
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.Delete:
                        {
                            control.Delete();
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.SelectAll:
                        {
                            control.SelectAll();
                            return VSConstants.S_OK;
                        }
                    default:
                        // A command in the right group that this window does not handle returns
                        // OLECMDERR_E_NOTSUPPORTED, so the shell does not treat it as done here.
                        return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
        }



        /// <summary>
        /// Reports state for the first entry of prgCmds only; a null array gives E_INVALIDARG
        /// before anything is read, and a group other than VSStd97 gives OLECMDERR_E_UNKNOWNGROUP.
        /// </summary>
        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            if (prgCmds == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                // Each case marks the command as supported and then adds the enabled flag only if
                // the matching Can method of the control returns true. For example, if CanCut
                // returns false, cmdf is just OLECMDF_SUPPORTED and Cut shows as disabled.
                switch ((VSConstants.VSStd97CmdID)prgCmds[0].cmdID)
                {
                    case VSConstants.VSStd97CmdID.Cut:
                        {
                            // Plain assignment replaces whatever flags the caller passed in before
                            // the enabled bit is ORed on.
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (this.control.CanCut())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.Copy:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (this.control.CanCopy())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.Paste:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (this.control.CanPaste())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.Delete:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (this.control.CanDelete())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.Undo:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (control.CanUndo())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.Redo:
                        {
                            prgCmds[0].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED;
                            if (control.CanRedo())
                            {
                                prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_ENABLED;
                            }
                            return VSConstants.S_OK;
                        }
                    case VSConstants.VSStd97CmdID.SelectAll:
                        {
                            // Select All is reported enabled at all times, without asking the
                            // control.
                            prgCmds[0].cmdf = (uint)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED);
                            return VSConstants.S_OK;
                        }
                    default:
                        return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
        }

        #endregion

        #region IVsWindowFrameNotify3 Members

        /// <summary>
        /// The frame notifications return S_OK and do nothing, except OnShow.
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
        /// Any visibility change re-checks whether an application is open, and the window hides
        /// itself once none is.
        /// </summary>
        public int OnShow(int fShow)
        {
            // we want to close the tool window when its open and a VS session is closed
            // Cannot close it here because the operation prevents VS from closing.
            // So launch a thread which does the close.
            IPVcPrjOrgService prjOrgSvc = GetService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            // A missing organizer service counts as an open application, so the window is then
            // never hidden from here; with the service present and IsApplicationOpen returning
            // false, the hide path runs.
            bool isAppOpen = (prjOrgSvc != null) ? prjOrgSvc.IsApplicationOpen() : true;
            if (prjOrgSvc != null && !isAppOpen)
            {
                // application has been closed
                // close the TagEditor
                IVsUIShell uiShell = GetService(typeof(SVsUIShell)) as IVsUIShell;
                if (uiShell != null)
                {
                    IVsWindowFrame frame = null;
                    // make sure the window can be shutdown
                    Guid tagEditorWindowGuid = new Guid(GuidList.guidToolWindowPersistanceString);
                    // FTW_fFindFirst only looks up an existing frame; if none is found, nothing is
                    // scheduled.
                    uiShell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref tagEditorWindowGuid, out frame);
                    if (frame != null)
                    {
                        // Skips starting another thread while an earlier hide is still pending.
                        if (!this.m_IsClosing)
                        {
                            this.m_IsClosing = true;

                            // The hide runs on a separate thread started from here, as the comment
                            // above explains.
                            System.Threading.ThreadStart myThreadStart = new System.Threading.ThreadStart(CloseToolWindow);
                            System.Threading.Thread myThread = new System.Threading.Thread(myThreadStart);
                            myThread.Start();

                        }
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
        /// Runs on the worker thread started by OnShow; it looks the frame up again by the
        /// persistence GUID and hides it, and any exception is caught and dropped.
        /// </summary>
        private void CloseToolWindow()
        {
            try
            {
                IVsUIShell uiShell = GetService(typeof(SVsUIShell)) as IVsUIShell;
                if (uiShell != null)
                {
                    IVsWindowFrame frame = null;
                    // make sure the window can be shutdown
                    Guid tagEditorWindowGuid = new Guid(GuidList.guidToolWindowPersistanceString);
                    uiShell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref tagEditorWindowGuid, out frame);
                    if (frame != null)
                    {
                        frame.Hide();
                    }
                }
                // Clearing the flag lets a later OnShow schedule another hide.
                m_IsClosing = false;
            }
            catch (Exception)
            {

            }

        }


        /// <summary>
        /// Tell the external selection tracker about the new object so that it can determine our active selection context.
        /// </summary>
        /// <param name="hierarchy"></param>
        /// <param name="itemId"></param>
        public void TrackNodeSelection(IVsHierarchy hierarchy, uint itemId)
        {
            // This function is called whenever the hierarchy node selection changes.
            // It will pass the selection info to our selection tracker so that it knows our active
            // object and can maintain the proper selection context when the property window opens.
            if (hierarchy != null)
            {

                // The ITrackSelection service is cast to IVsTrackSelectionEx; if the cast yields
                // null, the selection is not passed on.
                IVsTrackSelectionEx selTracker = GetService(typeof(ITrackSelection)) as IVsTrackSelectionEx;
                if (selTracker != null)
                {
                    // GetComInterfaceForObject returns a pointer that holds a COM reference, so
                    // the finally block releases it even if OnSelectChangeEx throws.
                    IntPtr pHier = IntPtr.Zero;
                    try
                    {
                        // get the hierarchy object 
                        pHier = System.Runtime.InteropServices.Marshal.GetComInterfaceForObject(hierarchy, typeof(IVsHierarchy));
                        // pass the data to the selection tracker
                        selTracker.OnSelectChangeEx(pHier, itemId, null, VSConstants.SELCONTAINER_DONTCHANGE);
                    }
                    finally
                    {
                        // Releases only when a pointer was actually obtained, so a failed lookup
                        // does not lead to releasing IntPtr.Zero.
                        if (pHier != IntPtr.Zero)
                        {
                            System.Runtime.InteropServices.Marshal.Release(pHier);
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Gives callers direct access to the hosted control, the same instance used for commands.
        /// </summary>
        public TagEditorControl GetTagEditorControl()
        {
            return control;
        }
    }
}
