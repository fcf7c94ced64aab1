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
    /// This is a WPF control for the Device Details Date and Time Page
    /// </summary>
    public partial class DateTimeView : UserControl, ISubscriber<IWorkflow>, IPageTitle, IUDCHelp
    {
        private Guid m_frameworkModalEventScope;
        private ModelRepository m_repository;
        private ITimeObjectViewModel m_viewModel;

        public string PageTitle => Properties.Resources.DateTimePageTitle;

        public string HelpTopic => "DeviceDetails_DateTime";

        /// <summary>
        /// DataContext stays null until Loaded, so bindings do not run against a missing view model
        /// during construction.
        /// </summary>
        public DateTimeView(ModelRepository repository, Guid frameworkModalEventScope)
        {
            this.m_repository = repository;
            this.m_frameworkModalEventScope = frameworkModalEventScope;
            DataContext = null;
            InitializeComponent();
            
            this.Loaded += this.DateTimeView_Loaded;
            
            // Subscribe for the Model changes
            this.m_repository.EventAggregator.Subscribe(this);
        }

        private void DateTimeView_Loaded(object sender, RoutedEventArgs e)
        {
            // If already set, skip...
            if (this.m_viewModel.IsNull())
            {
                // Created lazily on the first load only; later loads reuse the same instance, so
                // its state survives unload and reload.
                this.m_viewModel = new ViewModels.TimeObjectViewModel(this.m_repository, this.m_frameworkModalEventScope);
            }

            DataContext = this.m_viewModel;
        }

        /// <summary>
        /// A synchronize workflow asks the page for full blocking, which stops editing; any other
        /// operation, or a null event, is ignored.
        /// </summary>
        public void OnEvent(IWorkflow e)
        {
            if (e != null && e.OperationName == OperationAttributes.Synchronize)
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
