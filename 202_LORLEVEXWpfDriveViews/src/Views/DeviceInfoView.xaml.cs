namespace LORLEVEX.WpfDriveViews.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using LORLEVEX.Framework.Interfaces;
    using LORLEVEX.OperationComponents;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.EventAggregator;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.WpfDriveViews.ViewModels;

    /// <summary>
    /// This is a WPF control for the Device Details Device Info Page
    /// </summary>
    public partial class DeviceInfoView : UserControl, ISubscriber<IWorkflow>, IPageTitle, IUDCHelp
    {
        private Guid m_frameworkModalEventScope;

        private ModelRepository m_repository;

        private IDeviceInfoViewModel m_viewModel;

        public string PageTitle => Properties.Resources.DeviceInfo;
        
        public string HelpTopic => "DeviceDetails_DeviceInfo";

        /// <summary>
        /// The view model is not built here; DataContext stays null until the first Loaded event
        /// creates it.
        /// </summary>
        public DeviceInfoView(ModelRepository repository, Guid frameworkModalEventScope)
        {
            this.m_repository = repository;
            this.m_frameworkModalEventScope = frameworkModalEventScope;
            DataContext = null;
            this.InitializeComponent();

            this.Loaded += this.DeviceInfoView_Loaded;
            
            // Subscribe for the Model changes
            this.m_repository.EventAggregator.Subscribe(this);
        }

        private void DeviceInfoView_Loaded(object sender, RoutedEventArgs e)
        {
            // if still not set, create it
            if (this.m_viewModel.IsNull())
            {
                // Created on the first load only and kept for the life of the view, so reloading
                // does not rebuild it.
                this.m_viewModel = new DeviceInfoViewModel(this.m_repository, this.m_frameworkModalEventScope);
            }

            DataContext = this.m_viewModel;
        }

        /// <summary>
        /// Publishes a full-blocking request through the shared aggregator when a synchronize workflow
        /// arrives, so the page cannot be edited afterwards.
        /// </summary>
        public void OnEvent(IWorkflow e)
        {
            if ((e != null) && (e.OperationName == OperationAttributes.Synchronize))
            {
                //20637 - fix that will need to be used by any ActionImages that lives outside of a workflow
                //private members names may be different.
                var udcEventArgs = new UdcPartialBlockingEventArgs(this);
                udcEventArgs.EnableFullBlocking();
                this.m_repository.EventAggregator.Publish(udcEventArgs);
            }
        }
    }
}
