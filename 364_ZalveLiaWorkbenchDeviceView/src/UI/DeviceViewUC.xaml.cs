using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Workbench.DeviceView.Model;
using ZalveLia.Workbench.Wpf.Controls;

namespace ZalveLia.Workbench.DeviceView.UI
{
    /// <summary>
    /// The device view editor's content (365's EditorView hosts it, with a DeviceViewContainer as
    /// DataContext): the breadcrumb of composite views and the control of the selected one, which
    /// becomes the container's CurrentView. The UCs inside find it as their parent.
    /// </summary>
    public partial class DeviceViewUC : UserControl
    {
        private BreadCrumbData _breadCrumbData;

        public DeviceViewUC()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private DeviceViewContainer Container
        {
            get { return DataContext as DeviceViewContainer; }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_breadCrumbData != null)
            {
                _breadCrumbData.PropertyChanged -= OnBreadCrumbChanged;
            }
            _breadCrumbData = Container != null ? Container.BreadCrumbData : null;
            if (_breadCrumbData != null)
            {
                _breadCrumbData.PropertyChanged += OnBreadCrumbChanged;
            }
            ShowSelectedView();
        }

        private void OnBreadCrumbChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedPresenter")
            {
                ShowSelectedView();
            }
        }

        /// <summary>
        /// Shows the control that the selected view's source gives for it, bound to the view's data
        /// context, and tells the property window.
        /// </summary>
        private void ShowSelectedView()
        {
            var presenter = _breadCrumbData != null ? _breadCrumbData.SelectedPresenter as ViewPresenter : null;
            Control control = null;
            if (presenter != null && presenter.View != null && presenter.View.Source != null)
            {
                control = presenter.View.Source.GetUserControl(presenter.View.Element) ?? presenter.View.Source.GetUserControl();
                if (control != null)
                {
                    control.DataContext = presenter.View.DataContext;
                }
            }
            ViewHost.Content = control;
            if (Container != null)
            {
                Container.CurrentView = control;
            }
            RefreshGrid(false);
        }

        /// <summary>
        /// Puts the selected view in the property window (force: also when the view has not
        /// changed, as when the editor is shown again).
        /// </summary>
        public void RefreshGrid(bool force)
        {
            var container = Container;
            var presenter = container != null ? container.BreadCrumbData.SelectedPresenter as ViewPresenter : null;
            if (presenter == null || container.WindowPane == null || (!force && !IsVisible))
            {
                return;
            }
            IServiceProvider serviceProvider = container.WindowPane;
            var trackSelection = serviceProvider.GetService(typeof(STrackSelection)) as IVsTrackSelectionEx;
            if (trackSelection == null)
            {
                return;
            }
            var selContainer = new SelectionContainer(true, false)
            {
                SelectableObjects = new object[] { presenter.View },
                SelectedObjects = new object[] { presenter.View }
            };
            var ptrSelContainer = Marshal.GetComInterfaceForObject(selContainer, typeof(ISelectionContainer));
            try
            {
                trackSelection.OnSelectChangeEx(IntPtr.Zero, uint.MaxValue, null, ptrSelContainer);
            }
            finally
            {
                Marshal.Release(ptrSelContainer);
            }
        }
    }
}
