namespace LORLEVEX.WpfDriveViews.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using LORLEVEX.Framework.Interfaces;
    using LORLEVEX.OperationComponents;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.EventAggregator;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.WpfDriveViews.ViewModels;

    /// <summary>
    /// This is a WPF control for the Device Details Faults and Alarms Page
    /// </summary>
    public partial class DeviceStatusView : UserControl, ISubscriber<IWorkflow>, IPageTitle, IUDCHelp
    {
        private Guid m_frameworkModalEventScope;

        private ModelRepository m_repository;

        private IStatusEventsViewModel m_viewModel;

        public string PageTitle => Properties.Resources.FaultsAndAlarmsTitle;

        public string HelpTopic => "DeviceDetails_FaultsAlarms";

        public DeviceStatusView(ModelRepository repository, Guid frameworkModalEventScope)
        {
            this.m_repository = repository;
            this.m_frameworkModalEventScope = frameworkModalEventScope;
            // Unlike the other pages, the view model is created and bound before
            // InitializeComponent, so XAML bindings resolve against it at once.
            m_viewModel = new StatusEventsViewModel(this.m_repository, this.m_frameworkModalEventScope);
            DataContext = this.m_viewModel;

            this.InitializeComponent();

            Loaded += DeviceStatusView_Loaded;
            Unloaded += DeviceStatusView_Unloaded;

            // Subscribe for the Model changes
            this.m_repository.EventAggregator.Subscribe(this);
        }

        public void OnEvent(IWorkflow e)
        {
            // On synchronize, the page publishes a request to block itself fully; null events and other
            // operations change nothing.
            if ((e != null) && (e.OperationName == OperationAttributes.Synchronize))
            {
                //20637 - fix that will need to be used by any ActionImages that lives outside of a workflow
                //private members names may be different.
                var udcEventArgs = new UdcPartialBlockingEventArgs(this);
                udcEventArgs.EnableFullBlocking();
                this.m_repository.EventAggregator.Publish(udcEventArgs);
            }
        }

        // Reference #43100
        private void PortCardViewModelsItemsControl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Simulate scroll viewing
            PortCardItemsScrollViewer.ScrollToVerticalOffset(PortCardItemsScrollViewer.ContentVerticalOffset - e.Delta);

            // Let it know you're giving a handled at tunnelling stage
            e.Handled = true;
        }

        // Reference #43100
        private void DeviceStatusView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Updates run only while the page is loaded; Loaded and Unloaded toggle them so a
            // hidden page stops refreshing.
            m_viewModel.DisableUpdates();
        }

        // Reference #43100
        private void DeviceStatusView_Loaded(object sender, RoutedEventArgs e)
        {
            m_viewModel.EnableUpdates();
        }
    }
}
