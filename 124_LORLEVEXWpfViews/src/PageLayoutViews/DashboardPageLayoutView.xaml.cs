/*
 * Builds the device dashboard page. The repository constructor creates the page view model and
 * fills the device status and temporary-device slots right away. It also subscribes the page to
 * workflow events through the repository's event aggregator. On Loaded, identity view models from
 * the dashboard collection are turned into identity views, component data is loaded, and the
 * collection is bound to the list control. A create-databases workflow event makes the page
 * publish a request to be partly blocked.
 */
namespace LORLEVEX.WpfViews.PageLayoutViews
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using LORLEVEX.DrivePresentationModels.Models;
    using LORLEVEX.DefaultPresentationBuilders;
    using LORLEVEX.OperationComponents;
    using LORLEVEX.PresentationModels.Models;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.EventAggregator;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.WpfViews.EventAggregator;
    using LORLEVEX.WpfViews.PageLayoutViewModels;
    using LORLEVEX.WpfViews.PageLayouts;

    /// <summary>
    /// Interaction logic for DashboardPageLayoutView.xaml
    /// </summary>
    public partial class DashboardPageLayoutView : UserControl, ISubscriber<IWorkflow>, IUDCHelp
    {
        private ModelRepository m_repository;
        /// <summary>
        /// Holds the views shown in the dashboard list. It is filled on Loaded only while empty, so
        /// a second Loaded event does not add duplicate views.
        /// </summary>
        private ObservableCollection<object> m_collection;
        private Guid m_frameworkModalEventScope;

        public IDashboardPageLayoutViewModel DashboardPageLayoutViewModel { get; set; }
        /// <summary>
        /// Copied into each identity view created on Loaded, so it must be set before the page is
        /// loaded to take effect.
        /// </summary>
        public bool DisplayDefinitionModal { get; set; }

        public string HelpTopic
        {
            get
            {
                return "DeviceDetails_Overview";
            }
        }

        /// <summary>
        /// This constructor only stores the view model and scope. It hooks no Loaded handler and
        /// subscribes to no events.
        /// </summary>
        public DashboardPageLayoutView(IDashboardPageLayoutViewModel viewModel, Guid frameworkModalEventScope)
        {
            DashboardPageLayoutViewModel = viewModel;
            this.m_frameworkModalEventScope = frameworkModalEventScope;
            InitializeComponent();
        }

        public DashboardPageLayoutView(ModelRepository repository, Guid frameworkModalEventScope)
        {
            Loaded += DashboardPageLayoutView_Loaded;
            this.m_frameworkModalEventScope = frameworkModalEventScope;
            DashboardPageLayoutViewModel = new DashboardPageLayoutViewModel(repository);
            m_repository = repository;
            m_collection = new ObservableCollection<object>();
            InitializeComponent();
            // The cast to the concrete type holds because the view model was created from the
            // repository a few lines above.
            DeviceStatus.Content = BuildDeviceStatusView(((DashboardPageLayoutViewModel)DashboardPageLayoutViewModel).DeviceStatusVM);
            TemporaryDevice.Content = BuildTemporaryDeviceView(repository);

            // Registers this page so that OnEvent receives published IWorkflow events.
            m_repository.EventAggregator.Subscribe(this);
        }

        private TemporaryDeviceView BuildTemporaryDeviceView(ModelRepository repository)
        {
            var temporaryDeviceModel = repository.Get<ITemporaryDeviceModel>();

            // When the repository has no temporary device model, null is returned and the slot
            // shows nothing.
            if (RefEqualityExtensions.IsNotNull(temporaryDeviceModel))
            {
                return new TemporaryDeviceView(new TemporaryDeviceViewModel(temporaryDeviceModel));
            }

            return null;
        }

        private object BuildDeviceStatusView(IDeviceStatusViewModel deviceStatusVM)
        {
            // The card is chosen by the view model's runtime type, with the single-device case
            // tested first. A view model of neither type yields null, so the status slot stays
            // empty.
            if (deviceStatusVM is ISingleDeviceStatusViewModel)
            {
                return new DeviceStatusCardView(deviceStatusVM);
            }
            else if (deviceStatusVM is MultiDeviceStatusViewModel)
            {
                return new MultiDeviceStatusCardView(deviceStatusVM);
            }
            return null;
        }

        private void DashboardPageLayoutView_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DashboardPageLayoutViewModel == null)
            {
                this.DashboardPageLayoutViewModel = new DashboardPageLayoutViewModel(m_repository);
            }

            // The guard keeps a repeated Loaded event from building the identity views again.
            if (m_collection.Count <= 0)
            {
                foreach (IDataPageLayoutViewModel viewModel in this.DashboardPageLayoutViewModel.DashboardCollection)
                {
                    // This is an exact type match, so subclasses of
                    // DefaultDashboardIdentityViewModel and all other view model types get no view
                    // here.
                    if (viewModel.GetType() == typeof(DefaultDashboardIdentityViewModel))
                    {
                        DefaultDashboardIdentityView defaultDashboardIdentityView = new DefaultDashboardIdentityView(this.m_repository, this.m_frameworkModalEventScope);
                        // Passes the page's flag on, so the identity view can open the device
                        // definition modal on its own Loaded.
                        defaultDashboardIdentityView.OpenDefinitionModelOnLoad = this.DisplayDefinitionModal;
                        defaultDashboardIdentityView.DashboardIdentityViewModel = (DefaultDashboardIdentityViewModel)viewModel;
                        this.m_collection.Add(defaultDashboardIdentityView);
                    }
                }
            }

            // Component data is reloaded on every Loaded event, even when the views already exist.
            this.DashboardPageLayoutViewModel.LoadComponentViewModelData();
            this.DashboardCollection.ItemsSource = this.m_collection;
        }

        public static List<Type> HasPresentationModelTypes()
        {
            return new List<Type>()
            {
                typeof(IDeviceIdentity)
            };
        }

        public void OnEvent(IWorkflow e)
        {
            // Only the create-databases workflow makes this page partly blocked; other workflows are
            // ignored.
            if ((e != null) && (e.OperationName == OperationAttributes.CreateDatabases))
            {
                UdcPartialBlockingEventArgs udcPartial = new UdcPartialBlockingEventArgs(this);
                udcPartial.EnableMixedBlocking();
                m_repository.EventAggregator.Publish(udcPartial);
            }
        }
    }
}
