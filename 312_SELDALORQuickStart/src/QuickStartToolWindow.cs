#pragma warning disable 1591

namespace SELDALOR.QuickStart
{
	using System;
	using System.ComponentModel.Design;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;
	using TorvaZa.ConnectedComponentsWorkbench.Utilities;

    /// <summary>
    /// This class implements the tool window exposed by this package and hosts a user control.
    ///
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane,
    /// usually implemented by the package implementer.
    ///
    /// This class derives from the ToolWindowPane class provided from the MPF in order to use its
    /// implementation of the IVsWindowPane interface.
    /// </summary>
    [Guid("bfce7296-c0f6-4bf9-90dc-7b2293d4d61a")]
    public class QuickStartToolWindow : ToolWindowPane, IVsWindowFrameNotify3, IVsSolutionEvents
    {
        /// <summary>
        /// Fields used by IVsSolutionsEvent implementation.
        /// </summary>
        private UInt32 m_uSolutionEventCookie;
 
        /// <summary>
        /// Canvas for the WPF UserControl.
        /// </summary>
        private QuickStartControl view;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickStartToolWindow"/> class.
        /// </summary>
        public QuickStartToolWindow() : base(null)
        {
            // BitmapResourceID and BitmapIndex select the icon from the package's bitmap strip.
            this.Caption = Resources.ToolWindowTitle;
            this.BitmapResourceID = 301;
            this.BitmapIndex = 0;

            // This is the user control hosted by the tool window; Note that, even if this class implements IDispose, 
            // we are not calling Dispose on this object. This is because ToolWindowPane calls Dispose on 
            // the object returned by the Content property.
            this.view = new QuickStartControl();
            // The view model must be a QuickStartViewModel; the solution and show handlers cast to
            // it and call Refresh.
            this.view.DataContext = new QuickStartViewModel();
            this.Content = this.view;

            // Hooking up IVsSolutionEvents OnAfterCloseSolution event
            var solution = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IVsSolution)) as IVsSolution;
            if (null != solution)
            {
                // The cookie is kept so the subscription can be identified later; if the solution
                // service is missing, no solution events arrive.
                solution.AdviseSolutionEvents(this, out this.m_uSolutionEventCookie);
            }
        }

        #region IVsSolutionEvents Implementation
        /// <summary>
        /// After a solution closes the recent list may have changed, so the page re-reads its
        /// values.
        /// </summary>
        public int OnAfterCloseSolution(object pUnkReserved)
        {
            (this.view.DataContext as QuickStartViewModel).Refresh();
            return VSConstants.S_OK;
        }
        /// <summary>
        /// The remaining solution events are not used and return S_OK so the shell proceeds
        /// normally.
        /// </summary>
        public int OnAfterLoadProject(
                          IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
        { return VSConstants.S_OK; }
        public int OnAfterOpenProject(
                          IVsHierarchy pHierarchy, int fAdded)
        { return VSConstants.S_OK; }
        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        { return VSConstants.S_OK; }
        public int OnBeforeCloseProject(
                          IVsHierarchy pHierarchy, int fRemoved)
        { return VSConstants.S_OK; }
        public int OnBeforeCloseSolution(object pUnkReserved)
        { return VSConstants.S_OK; }
        public int OnBeforeUnloadProject(
                      IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
        { return VSConstants.S_OK; }
        public int OnQueryCloseProject(IVsHierarchy pHierarchy,
                                       int fRemoving, ref int pfCancel)
        { return VSConstants.S_OK; }
        public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
        { return VSConstants.S_OK; }
        public int OnQueryUnloadProject(
                   IVsHierarchy pRealHierarchy, ref int pfCancel)
        { return VSConstants.S_OK; }
        #endregion

        #region IVsWindowFrameNotify3 Implementation
        public int OnClose(ref uint pgrfSaveOptions)
        {
            return VSConstants.S_OK;
        }

        public int OnDockableChange(int fDockable, int x, int y, int w, int h)
        {
            // Zero means the frame was docked again; it is centred on the IDE window with the
            // given width and height.
            if (fDockable == 0) //we are being redocked
            {
                // Centralize the ToolWindow on top of its containing IDE window, after the re-docking operation.
                Utility.CentralizeFrame(this, w, h);
            }
            return VSConstants.S_OK;
        }

        public int OnMove(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnShow(int fShow)
        {
            // Refreshing each time the window is shown keeps the recent list and the startup
            // option up to date.
            if (fShow == (int)__FRAMESHOW.FRAMESHOW_WinShown)
            {
                (this.view.DataContext as QuickStartViewModel).Refresh();
            }
            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }
        #endregion
    }
}
#pragma warning restore 1591
