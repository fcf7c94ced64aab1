/*
 * Shows the parameters of one selected function block or function in a WPF `PouParametersUC`
 * hosted inside a single `ElementHost`. While the frame is shown, the pane subscribes to shell
 * selection events. Each change runs `UpdateSelection`, which picks a frame to track, and
 * `OnSelectionChanged`, which rebuilds the control only when the POU differs from the one
 * displayed. Hiding or closing the frame unsubscribes and clears the host. A nested solution
 * listener clears the window around solution close and blocks new controls while closing. Shell
 * commands reach the control through an `OleCommandTargetTranslator` exposed via `GetService`.
 */
#pragma warning disable 1591

namespace ZalveLia.Workbench.ParameterWindow.Vsx
{
    using System;
    using System.ComponentModel.Design;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Forms.Integration;

    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Acf.VsxBase.Project;
    using ZalveLia.Acf.VsxBase.Shell;
    using ZalveLia.Acf.VsxBase.Utility;
    using ZalveLia.Workbench.Controls.Parameters;
    using ZalveLia.Workbench.Globalization;
    using ZalveLia.Workbench.WpfUtilities;

    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.OLE.Interop;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// `IVsSelectionEvents` lets the pane pass itself to `AdviseSelectionEvents`, and
    /// `IVsWindowFrameNotify3` supplies the show and hide callbacks that drive that subscription.
    /// </summary>
    [Guid("60d8b8f8-87d4-472e-bcde-947501b8eaa1")]
    public class ParametersToolWindowPane : AcfToolWindowPane, IVsSelectionEvents, IVsWindowFrameNotify3
    {
        /// <summary>
        /// Host container for the wpf controls defined for this window pane.
        /// </summary>
        private readonly ElementHost _host;

        /// <summary>
        /// A listener that's used to clean up the window pane when a solution is closed.
        /// </summary>
        private ParameterSolutionListener _solutionListener;

        /// <summary>
        /// The cookie we were given when we asked for selection monitoring.
        /// </summary>
        private uint _myCookie;

        /// <summary>
        /// Helper that translates commands routed by the VS Shell to the related windows controls.
        /// </summary>
        private OleCommandTargetTranslator _translator;

        /// <summary>
        /// Help service 
        /// </summary>
        private IHelpService _helpservice;

        /// <summary>
        /// The host is created once and kept for the pane's lifetime. Only its `Child` is swapped
        /// as the selection changes.
        /// </summary>
        public ParametersToolWindowPane()
            : base(null)
        {
            this.Caption = ResDevice.Parameters;
            this.BitmapResourceID = 301;
            this.BitmapIndex = 1;

            _host = new ElementHost();
        }

        /// <summary>
        /// The shell hosts whatever the `ElementHost` contains, so an empty `Child` shows an empty
        /// window.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window
        {
            get
            {
                return _host;
            }
        }

        /// <summary>
        /// The solution listener is created here rather than in the constructor because it is built
        /// from `this.Package`. The F1 keyword is added only when a help service is available.
        /// </summary>
        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();

            _solutionListener = new ParameterSolutionListener(this, (System.IServiceProvider)this.Package);
            _solutionListener.Initialize();

            _helpservice = (IHelpService)this.GetService(typeof(IHelpService));
            if (_helpservice != null)
            {
                _helpservice.AddContextAttribute("keyword", "Coll_ACP_Help.pml.parameters_view", HelpKeywordType.F1Keyword);
            }

        }

        /// <summary>
        /// Does nothing when no parameters control is hosted. Otherwise it detaches the data
        /// context, empties the host, and drops the translator, so `GetService` falls back to the
        /// base for `IOleCommandTarget`.
        /// </summary>
        private void ClearControl()
        {
            PouParametersUC control = _host.Child as PouParametersUC;
            if (control == null)
            {
                return;
            }

            control.DataContext = null;
            _host.Child = null;
            _translator = null;
        }

        /// <summary>
        /// Command UI context changes are not handled. `E_NOTIMPL` tells the caller so.
        /// </summary>
        public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Only changes of the active window frame refresh the view. Changes to other selection
        /// elements are acknowledged and ignored.
        /// </summary>
        public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            if (elementid == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame)
            {
                this.UpdateSelection();
            }

            return VSConstants.S_OK;
        }

        public int OnSelectionChanged(
            IVsHierarchy pHierOld,
            uint itemidOld,
            IVsMultiItemSelect pTORVODEXOld,
            ISelectionContainer pSCOld,
            IVsHierarchy pHierNew,
            uint itemidNew,
            IVsMultiItemSelect pTORVODEXNew,
            ISelectionContainer pSCNew)
        {
            this.UpdateSelection();
            return VSConstants.S_OK;
        }

        private void UpdateSelection()
        {
            int isOnScreen;
            IVsWindowFrame thisFrame = (IVsWindowFrame)this.Frame;
            thisFrame.IsOnScreen(out isOnScreen);
            // `IsOnScreen` reports 1 when visible. Any other value skips all work, so a hidden
            // pane keeps its last content.
            if (isOnScreen != 1)
            {
                // Nothing to do if we aren't visible anyway
                return;
            }

            IVsWindowFrame docFrame;
            IVsWindowFrame windowFrame;
            IVsWindowFrame lastFrame;
            GetCurrentFrames(out docFrame, out windowFrame, out lastFrame);

            // This stays `Guid.Empty` when no window frame is available, which sends control to
            // the document-frame branch.
            Guid lastFrameType = Guid.Empty;
            // When this pane itself is active, its own frame holds nothing to show, so the
            // previously active frame is tracked instead.
            if (windowFrame == this.Frame)
            {
                // We are the current window, so track the last window frame instead
                windowFrame = lastFrame;
            }

            if (windowFrame != null)
            {
                windowFrame.GetGuidProperty((int)__VSFPROPID.VSFPROPID_GuidPersistenceSlot, out lastFrameType);
            }

            // A tool window whose persistence slot matches one of these six GUIDs is tracked
            // directly. Any other tool window falls through to the document frame.
            if (lastFrameType == new Guid("{3AE79031-E1BC-11D0-8F78-00A0C9110057}") ||
                 lastFrameType == new Guid("84d95db2-32de-4ae6-891d-87125290c5ef") ||
                 lastFrameType == new Guid("14a7877e-3142-46f2-bfdb-655a05b3d1b4") ||
                 lastFrameType == new Guid("afd54020-7947-4e5c-943f-c365c1669056") ||
                 lastFrameType == new Guid("b830b193-be2e-44fe-a336-8b2c4b8baea9") ||
                 lastFrameType == new Guid("e8c766a4-a108-45ba-9eef-d893af7d438f"))
            {
                AcfMultiSelection selection = AcfMultiSelection.GetWindowFrameSelection(windowFrame);
                OnSelectionChanged(selection);
            }
            else if (docFrame != null)
            {
                int isOnScreen2;
                docFrame.IsOnScreen(out isOnScreen2);
                // A document frame is tracked if it is on screen or is itself the active window
                // frame. For example, an off-screen document behind an unlisted active tool window
                // clears the pane.
                if (isOnScreen2 == 1 || docFrame == windowFrame)
                {
                    // Track the visible document window
                    AcfMultiSelection selection = AcfMultiSelection.GetWindowFrameSelection(docFrame);
                    this.OnSelectionChanged(selection);
                }
                else
                {
                    // Nothing visible that we can track, clear the window
                    this.ClearControl();
                }
            }
            else
            {
                this.ClearControl();
            }
        }

        /// <summary>
        /// All three outputs start null. If a `COMException` stops the lookups partway, frames
        /// already read keep their values and the rest stay null.
        /// </summary>
        public void GetCurrentFrames(out IVsWindowFrame docFrame, out IVsWindowFrame windowFrame, out IVsWindowFrame lastFrame)
        {
            docFrame = null;
            windowFrame = null;
            lastFrame = null;

            try
            {
                IVsMonitorSelection vsMonitorSelection = (IVsMonitorSelection)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SVsShellMonitorSelection));

                object variant;
                vsMonitorSelection.GetCurrentElementValue((uint)VSConstants.VSSELELEMID.SEID_DocumentFrame, out variant);
                docFrame = variant as IVsWindowFrame;

                vsMonitorSelection.GetCurrentElementValue((uint)VSConstants.VSSELELEMID.SEID_WindowFrame, out variant);
                windowFrame = variant as IVsWindowFrame;

                vsMonitorSelection.GetCurrentElementValue((uint)VSConstants.VSSELELEMID.SEID_LastWindowFrame, out variant);
                lastFrame = variant as IVsWindowFrame;
            }
            catch (COMException)
            {
                // Not supported 
            }
        }

        /// <summary>
        /// Candidate choice: first, the first `IAcfPou` of any kind in `NewSelection`. Only if
        /// there is none, the element of a lone hierarchy item that is a function block or
        /// function. For example, a selected program yields a non-null POU, which skips the
        /// hierarchy fallback and produces no control.
        /// </summary>
        private void OnSelectionChanged(AcfMultiSelection selection)
        {
            // Use the lone IAcfPou object in the new selection
            IAcfPou pou = null;
            if (selection.NewSelection != null)
            {
                // Find the first IAcfPou we have selected
                var pous = selection.NewSelection.OfType<IAcfPou>().ToList();
                var head = pous.FirstOrDefault();

                pou = head;
                if (head is IAcfFunctionBlock || head is IAcfFunction)
                {
                    // Default to the FB/Function selection
                    pou = head;
                }
            }

            if (pou == null && selection.NewHierarchy != null && selection.NewHierarchy.Count == 1)
            {
                // Use the single hierarchy selection
                IAcfSelection plcNode = selection.NewHierarchy.First();
                IAcfPou plcPou = plcNode.Element as IAcfPou;
                if (plcPou is IAcfFunctionBlock || plcPou is IAcfFunction)
                {
                    pou = plcPou;
                }
            }

            PouParametersUC control = _host.Child as PouParametersUC;
            if (control != null)
            {
                WbPouInfo dataContext = (WbPouInfo)control.DataContext;
                // Compares by reference against the displayed POU, so reselecting the same POU
                // keeps the existing control and its state.
                if (dataContext.Pou == pou)
                {
                    return;
                }
                else
                {
                    this.ClearControl();
                }
            }

            // Checked after clearing, so during solution close the window is still emptied but no
            // new control is built.
            if (_solutionListener.IsClosing)
            {
                return;
            }

            // Only function blocks and functions get a control. Any other result leaves the host
            // empty after the clear above.
            if (pou is IAcfFunctionBlock || pou is IAcfFunction)
            {
                PouParametersUC newControl = new PouParametersUC();
                WbPouInfo dataContext = new WbPouInfo(pou);
                dataContext.ServiceProvider = this;
                newControl.DataContext = dataContext;
                _host.Child = newControl;
                // The translator wraps the new child, and `GetService` returns it for
                // `IOleCommandTarget`, so shell commands are routed into the control.
                _translator = new OleCommandTargetTranslator(_host.Child, true);
            }
        }

        /// <summary>
        /// The unsubscribe step runs before the subscribe step. A cookie of 0 means not subscribed,
        /// and each step checks it, so repeated show or hide calls do not advise or unadvise twice.
        /// </summary>
        public int OnShow(int fShow)
        {
            __FRAMESHOW show = (__FRAMESHOW)fShow;

            if (_myCookie != 0 &&
                (show == __FRAMESHOW.FRAMESHOW_WinClosed ||
                 show == __FRAMESHOW.FRAMESHOW_WinHidden ||
                 show == __FRAMESHOW.FRAMESHOW_TabDeactivated ||
                 show == __FRAMESHOW.FRAMESHOW_WinHidden))
            {
                // Stop tracking when shown as no window or hidden
                IVsMonitorSelection monitorSelection = (IVsMonitorSelection)((System.IServiceProvider)AcfShell.Shell).GetService(typeof(SVsShellMonitorSelection));
                monitorSelection.UnadviseSelectionEvents(_myCookie);
                // Resetting the cookie lets the next activation or show subscribe again.
                _myCookie = 0;
                ClearControl();
            }

            if (_myCookie == 0 &&
                 (show == __FRAMESHOW.FRAMESHOW_TabActivated ||
                  show == __FRAMESHOW.FRAMESHOW_WinShown))
            {
                // Subscribe to selection changes to track elements of the Solution Explorer
                IVsMonitorSelection monitorSelection = (IVsMonitorSelection)((System.IServiceProvider)AcfShell.Shell).GetService(typeof(SVsShellMonitorSelection));
                monitorSelection.AdviseSelectionEvents(this, out _myCookie);
                // Refreshes right after subscribing, so the pane fills with the current selection
                // without waiting for the next selection event.
                this.UpdateSelection();
            }
            else if (fShow == (int)__FRAMESHOW.FRAMESHOW_AutoHideSlideBegin)
            {
                // Sync when the window is shown on hover
                this.UpdateSelection();
            }

            return VSConstants.S_OK;
        }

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
            int isVisible;
            IVsWindowFrame thisFrame = (IVsWindowFrame)this.Frame;
            thisFrame.IsOnScreen(out isVisible);

            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The translator answers `IOleCommandTarget` only while a control is hosted. Every other
        /// request, and that one when empty, goes to the base pane.
        /// </summary>
        protected override object GetService(Type serviceType)
        {
            if (serviceType == typeof(IOleCommandTarget))
            {
                if (_translator != null)
                {
                    return _translator;
                }
            }

            return base.GetService(serviceType);
        }

        /// <summary>
        /// Keeps `IsClosing` in step with solution open and close so `OnSelectionChanged` does not
        /// build controls for a solution being torn down.
        /// </summary>
        private class ParameterSolutionListener : SolutionListener
        {
            private readonly ParametersToolWindowPane _windowPane;

            /// <summary>
            /// Gets or sets a value indicating whether the solution is closing or not?
            /// </summary>
            /// <value>
            /// True if closing, false if not.
            /// </value>
            public bool IsClosing { get; set; }

            public ParameterSolutionListener(ParametersToolWindowPane windowPane, System.IServiceProvider serviceProvider)
                : base(serviceProvider)
            {
                _windowPane = windowPane;
            }

            protected override int OnAfterOpenProjectCore(IVsHierarchy hierarchy, int added)
            {
                // Opening a project clears the flag, so selection tracking works again for the new
                // solution.
                IsClosing = false;
                return base.OnAfterOpenProjectCore(hierarchy, added);
            }

            protected override int OnBeforeCloseSolutionCore(object reserved)
            {
                // The flag is set before the new selection is passed in. `OnSelectionChanged` then
                // cannot build a control, and any displayed control whose POU differs is cleared.
                this.IsClosing = true;
                AcfMultiSelection empty = new AcfMultiSelection();
                _windowPane.OnSelectionChanged(empty);
                return base.OnBeforeCloseSolutionCore(reserved);
            }

            protected override int OnAfterCloseSolutionCore(object reserved)
            {
                // The window is cleared once more while the flag is still set, and only afterwards
                // is `IsClosing` reset, so later selections can rebuild the control.
                AcfMultiSelection empty = new AcfMultiSelection();
                _windowPane.OnSelectionChanged(empty);
                this.IsClosing = false;
                return base.OnAfterCloseSolutionCore(reserved);
            }
        }
    }
}
#pragma warning restore 1591
