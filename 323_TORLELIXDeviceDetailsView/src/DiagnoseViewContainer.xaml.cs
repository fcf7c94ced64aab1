using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.View;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Interaction logic for DiagnoseViewContainer.xaml
    /// </summary>
    public partial class DiagnoseViewContainer : UserControl
    {
        /// <summary>
        /// The instance of view model
        /// </summary>
        private readonly DiagnosticContainerViewModel vm_;

        #region Private Methods

        /// <summary>
        /// Acquire IDeviceViewManger instance
        /// </summary>
        private IDeviceViewManager ViewMgr
        {
            get
            {
                return (GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceViewManager)) as IDeviceViewManager);
            }
        }
        #endregion

        public DiagnoseViewContainer()
        {
            InitializeComponent();

            // preparing the viewmodels
            vm_ = new DiagnosticContainerViewModel();

            // set the control datacontext to vm_ so that below controls can get the binding CommandManager command bindings.
            this.DataContext = vm_;
        }

        private void DiagnoseControlContainer_Loaded(object sender, RoutedEventArgs e)
        {
            UserControl detailCtrl = GetDetailView();
            // Loaded can fire more than once, for example when the control is re-parented;
            // clearing first stops duplicate detail views from piling up.
            if (this.DiagnosticDetailGrid.Children.Count > 0)
            {
                this.DiagnosticDetailGrid.Children.Clear();
            }
            // If no control came back, null is added, which the children collection rejects by
            // throwing.
            this.DiagnosticDetailGrid.Children.Add(detailCtrl);
        }

        private UserControl GetDetailView()
        {
            // Throws when there is no active factory, since ActiveDeviceViewFactory can return
            // null.
            var ctrl = ViewMgr.ActiveDeviceViewFactory.GetUserControl(Guids.Diagnostic_Ethernet) as UserControl;
            if (ctrl != null)
            {
                // The container's view model keeps the detail view model so its own commands can
                // act on it.
                this.vm_.DiagnosticDetailVM = ctrl.DataContext as ViewModelBase;
            }
            return ctrl;
        }
    }
}
