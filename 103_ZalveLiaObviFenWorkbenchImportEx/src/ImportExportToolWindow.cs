/*
 * Provides a dockable tool window that hosts a WPF import/export control inside a WinForms control
 * host and keeps that control's destination element in step with the shell. Clearing happens
 * through `SetDestinationElement` with a null element. The window signs up for shell selection
 * events only while its frame is shown, using a cookie to track the subscription. Each selection
 * change picks the first selected element as the destination, or clears it when that element is
 * hidden or absent. A nested solution listener clears the destination when the solution closes,
 * and the WPF control's help keyword is turned into the frame's F1 context.
 */
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.UI;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Runtime.InteropServices;

namespace ZalveLia.ObviFen.Workbench.ImportExport
{
	/// <summary>
	/// The GUID attribute gives the pane a fixed identity, and the frame-notify interface lets
	/// `OnShow` attach and detach selection events.
	/// </summary>
	[Guid("b923f6ed-da06-4dc9-a8ad-d121cbcb2401")]
    public class ImportExportToolWindow : AcfToolWindowPane, IVsSelectionEvents, IVsWindowFrameNotify3
    {
		

		/// <summary>
		/// WinForms host whose `elementHost1.Child` holds the WPF control; the shell displays it
		/// through `Window`.
		/// </summary>
		ImportExportControlHost control;
		private ImportExportSolutionListener _solutionListener;
        /// <summary>
        /// Filled only as a side effect of the `WpfControl` getter, which the constructor calls;
        /// the listener and `Dispose` read this field directly.
        /// </summary>
        private ImportExportUC _wpfControl;

        public ImportExportToolWindow()
            : base(null)
        {
            Caption =Globalization.ImportExport.ToolWindowCaption;
            BitmapResourceID = 301;
            BitmapIndex = 0;

            //This is the user control hosting the Tool Window
            control = new ImportExportControlHost();

            // Reading `WpfControl` here also caches `_wpfControl` before any solution or dispose
            // callback can need it.
            WpfControl.HelpContextChanged += WpfControlHelpContextChanged;
        }

        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            // The listener is created only after the base has set up the pane, and it uses the
            // owning package as its service provider.
            _solutionListener = new ImportExportSolutionListener(this, (IServiceProvider)this.Package);
            _solutionListener.Initialize();

            WpfControl.ServiceProvider = this;
        }

        private void WpfControlHelpContextChanged(string helpKeyword)
        {
            IVsWindowFrame frame = (IVsWindowFrame)this.Frame;
            // Without a frame the new keyword is simply dropped.
            if (frame != null)
            {
                IVsUserContext userCtx = GetUserContext(helpKeyword);
                // Storing the user context on the frame is what makes F1 resolve to this keyword.
                ErrorHandler.ThrowOnFailure(frame.SetProperty((int)__VSFPROPID.VSFPROPID_UserContext, userCtx));
            }
        }

		IVsUserContext GetUserContext(string helpKeyword)
		{
            // If the monitor service is unavailable, null is returned and the frame gets a null
            // user context.
            IVsMonitorUserContext monitorUserContext = AcfShell.Shell.GetService(typeof(SVsMonitorUserContext)) as IVsMonitorUserContext;
            IVsUserContext userCtx = null;
            if (monitorUserContext != null)
            {
                ErrorHandler.ThrowOnFailure(monitorUserContext.CreateEmptyContext(out userCtx));
                // Marks the keyword attribute for F1 lookup, so help opens on that keyword.
                ErrorHandler.ThrowOnFailure(userCtx.AddAttribute(VSUSERCONTEXTATTRIBUTEUSAGE.VSUC_Usage_LookupF1, "keyword", helpKeyword));
            }
            return userCtx;
		}

        #region IWin32Window

        /// <summary>
        /// Handle on the UserControl to use as Window.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window
        {
            get
            {
                return(control);
            }
        }

        #endregion

        #region UI

        public ImportExportUC WpfControl
        {
            // Reads the hosted child on every access and refreshes the cached field as it goes.
            get { return _wpfControl = (ImportExportUC) control.elementHost1.Child; }
        }

        #endregion

        #region IVsSelectionEvents

        public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pTorvodexOld, ISelectionContainer pScOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pTorvodexNew, ISelectionContainer pScNew)
        {
            var selection = new AcfMultiSelection(pHierOld, itemidOld, pTorvodexOld, pScOld, pHierNew, itemidNew, pTorvodexNew, pScNew);
            var selectionByProject = selection.SelectionByProject;
            // If every selected item belongs to one project, only that project's selection is
            // used; a selection spanning two projects stays whole.
            if (selectionByProject.Count == 1)
            {
                selection = selectionByProject.First().Value;
            }

            // Only the first newly selected element counts, and it must be a service-provider
            // element; otherwise the destination is cleared.
            if (selection.NewSelection.Count > 0 && selection.NewSelection[0] is IAcfServiceProviderElement elem)
            {
                // Elements flagged `Hidden` cannot be destinations, so they clear it instead.
                if ((elem.Status & AcfElementStatus.Hidden) != AcfElementStatus.Hidden)
                {
                    WpfControl.Data.SetDestinationElement((IVsWindowFrame) this.Frame, elem);
                }
                else
                {
                    WpfControl.Data.SetDestinationElement((IVsWindowFrame)this.Frame, null);
                }
                
            }
            else
            {
                WpfControl.Data.SetDestinationElement((IVsWindowFrame) this.Frame, null);
            }
            
            return VSConstants.S_OK;
        }

        public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            // The remaining selection callbacks report not implemented.
            return VSConstants.E_NOTIMPL;
        }

        public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            return VSConstants.E_NOTIMPL;
        }

        #endregion

        #region IVsWindowFrameNotify

        public int OnShow(int fShow)
        {
            var show = (__FRAMESHOW)fShow;
            // A cookie of zero means "not subscribed", so hiding unsubscribes at most once and
            // showing subscribes at most once.
            if (show == __FRAMESHOW.FRAMESHOW_WinHidden && _myCookie != 0)
            {
                IVsMonitorSelection monitorSelection = (IVsMonitorSelection)AcfShell.Shell.GetService(typeof(SVsShellMonitorSelection));
                monitorSelection.UnadviseSelectionEvents(_myCookie);
                _myCookie = 0;
            }
            else if (show == __FRAMESHOW.FRAMESHOW_WinShown && _myCookie == 0)
            {
                IVsMonitorSelection monitorSelection = (IVsMonitorSelection)AcfShell.Shell.GetService(typeof(SVsShellMonitorSelection));
                // The returned cookie is kept so the matching unadvise can use it.
                monitorSelection.AdviseSelectionEvents(this, out _myCookie);
            }
            return VSConstants.S_OK;
        }
        public int OnClose(ref uint pgrfSaveOptions) { return VSConstants.S_OK; }
        public int OnDockableChange(int fDockable, int x, int y, int w, int h) { return VSConstants.S_OK; }
        public int OnMove(int x, int y, int w, int h) { return VSConstants.S_OK; }
        public int OnSize(int x, int y, int w, int h) { return VSConstants.S_OK; }

        private uint _myCookie;

        #endregion

        /// <summary>
        /// Watches solution events so a closed solution cannot remain the import/export
        /// destination.
        /// </summary>
        class ImportExportSolutionListener : SolutionListener
        {
            private readonly ImportExportToolWindow _windowPane;

            public ImportExportSolutionListener(ImportExportToolWindow windowPane, IServiceProvider serviceProvider)
                : base(serviceProvider)
            {
                _windowPane = windowPane;
            }

            protected override int OnAfterCloseSolutionCore(object reserved)
            {
                // Depends on `_wpfControl` having been cached by the constructor's access to
                // `WpfControl`.
                _windowPane._wpfControl.Data.SetDestinationElement((IVsWindowFrame) _windowPane.Frame, null);
                return base.OnAfterCloseSolutionCore(reserved);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each owned object is disposed only if it was created, before the base pane
                // disposes.
                if (_wpfControl != null) _wpfControl.Dispose();
                if (_solutionListener != null) _solutionListener.Dispose();
                if (control != null) control.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
