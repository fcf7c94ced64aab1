namespace ZalveLia.Workbench.DeviceView.Vsx
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;

    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Acf.VsxBase.Shell;
    using ZalveLia.Workbench.Aam.Core.Authoring;
    using ZalveLia.Workbench.DeviceView.Navigation;
    using ZalveLia.Workbench.WpfUtilities;

    /// <summary>
    /// The navigation tool window: shows the sections of the package's navigation service
    /// (<see cref="IWbNavigationToolWindow"/>) and hands them each selection of the shell, with the
    /// project tree node when one node is selected.
    /// </summary>
    [Guid("2b0f5b8e-2f0c-4f57-9a53-7d7c1c6a4e31")]
    public class NavigationToolWindowPane : AcfToolWindowPane, IVsSelectionEvents, IVsWindowFrameNotify3
    {
        private readonly NavigationWindowUC _control;
        private OleCommandTargetTranslator _translator;
        private uint _myCookie;

        public NavigationToolWindowPane()
            : base(null)
        {
            this.Caption = "Navigation";
            _control = new NavigationWindowUC();
            this.Content = _control;
        }

        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            _control.DataContext = GetService(typeof(IWbNavigationToolWindow));
            _translator = new OleCommandTargetTranslator(_control, true);
        }

        protected override object GetService(Type serviceType)
        {
            if (serviceType == typeof(Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget) && _translator != null)
            {
                return _translator;
            }
            return base.GetService(serviceType);
        }

        #region IVsSelectionEvents Members
        public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            return VSConstants.E_NOTIMPL;
        }

        public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            return VSConstants.S_OK;
        }

        public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pMisOld, ISelectionContainer pScOld,
                                      IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMisNew, ISelectionContainer pScNew)
        {
            OnSelectionChanged(new AcfMultiSelection(pHierOld, itemidOld, pMisOld, pScOld, pHierNew, itemidNew, pMisNew, pScNew));
            return VSConstants.S_OK;
        }
        #endregion

        private void OnSelectionChanged(AcfMultiSelection selection)
        {
            WbNavigationToolWindow navigation = _control.Data;
            if (navigation == null)
            {
                return;
            }

            IAcfTreeNode treeNode = null;
            if (selection.NewHierarchy != null && selection.NewHierarchy.Count == 1)
            {
                treeNode = selection.NewHierarchy.First().Node;
            }
            navigation.OnSelectionChanged(selection, treeNode);
        }

        #region IVsWindowFrameNotify3 Members
        public int OnShow(int fShow)
        {
            __FRAMESHOW state = (__FRAMESHOW)fShow;
            IVsMonitorSelection monitorSelection = (IVsMonitorSelection)AcfShell.Shell.GetService(typeof(SVsShellMonitorSelection));

            if (state == __FRAMESHOW.FRAMESHOW_WinHidden && _myCookie != (uint)VSConstants.VSCOOKIE_NIL)
            {
                monitorSelection.UnadviseSelectionEvents(_myCookie);
                _myCookie = (uint)VSConstants.VSCOOKIE_NIL;
            }
            else if (state == __FRAMESHOW.FRAMESHOW_WinShown && _myCookie == (uint)VSConstants.VSCOOKIE_NIL)
            {
                monitorSelection.AdviseSelectionEvents(this, out _myCookie);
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
            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }
        #endregion
    }
}
