/*
 * Shows a dialog that offers to create the databases from the connected device, or to open a web
 * page in the default handler. The repository constructor subscribes to
 * ConfiguredOperationEventArgs through the singleton aggregator, creates the view model and
 * exposes the control itself as dialog content with a resource title. On Loaded, it builds the
 * device type view and, when the view model asks for it, the extended revision options. The
 * create-from-device button pins the size and turns modal blocking on, then starts the
 * create-databases workflow. Blocking is turned off again when any ConfiguredOperationEventArgs
 * event arrives.
 */
namespace LORLEVEX.WpfViews.PageLayoutViews
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using LORLEVEX.Framework.API.Objects;
    using LORLEVEX.Framework.Interfaces;
    using LORLEVEX.OperationComponents;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.PresentationModels.ViewModels;
    using LORLEVEX.Utilities.EventAggregator;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.WpfViews.ComponentViews;
    using LORLEVEX.WpfViews.EventAggregator;
    using LORLEVEX.WpfViews.PageLayoutViewModels;

    /// <summary>
    /// Interaction logic for DefaultNeedsMoreOptionsView.xaml
    /// </summary>
    public partial class DefaultNeedsMoreOptionsView : UserControl, ISubscriber<ConfiguredOperationEventArgs>, IUDCModalDialog, IUDCHelp
    {
        private IEventScopes m_eventScopes;
        private Guid m_frameworkModalEventScope;

        private ModelRepository m_repository;
        private UDCFramework m_udcFramework;

        public UserControl DialogContent { get; set; }
        public string DialogTitle { get; set; }
        public bool IsImmediateCommitDialog { get; set; }

        /// <summary>
        /// Passes reads and writes straight through to the view model, which must be assigned
        /// first.
        /// </summary>
        public bool IsNeedsMoreOptionsExtendedShown
        {
            get { return this.NeedsMoreOptionsViewModel.IsNeedsMoreOptionsExtendedShown; }
            set { this.NeedsMoreOptionsViewModel.IsNeedsMoreOptionsExtendedShown = value; }
        }

        public INeedsMoreOptionsViewModel NeedsMoreOptionsViewModel { get; set; }
        public ICommand SubmitCommand { get; set; }

        public string HelpTopic
        {
            get
            {
                return "DeviceDefinition_Identity_NeedsMoreOptions";
            }
        }

        public DefaultNeedsMoreOptionsView(IDashboardPageLayoutViewModel viewModel, Guid frameworkModalEventScope)
        {
            this.m_frameworkModalEventScope = frameworkModalEventScope;
            // The passed dashboard view model must also implement INeedsMoreOptionsViewModel, or
            // this cast throws InvalidCastException.
            this.NeedsMoreOptionsViewModel = (INeedsMoreOptionsViewModel)viewModel;

            this.InitializeComponent();
            DataContext = this;
        }

        public DefaultNeedsMoreOptionsView(ModelRepository repository, Guid frameworkModalEventScope, UDCFramework framework)
        {
            this.Loaded += DefaultNeedsMoreOptionsView_Loaded;
            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);

            this.m_repository = repository;
            this.m_eventScopes = this.m_repository.Get<IEventScopes>();
            this.m_udcFramework = framework;

            if (this.NeedsMoreOptionsViewModel == null)
            {
                this.NeedsMoreOptionsViewModel = new NeedsMoreOptionsViewModel(this.m_repository);                
            }
            this.m_frameworkModalEventScope = frameworkModalEventScope;

            this.InitializeComponent();
            DataContext = this;
            // The control acts as its own dialog content for the modal dialog contract.
            DialogContent = this;
            DialogTitle = Properties.Resources.NeedMoreOptions_Title;
        }

        public void OnEvent(ConfiguredOperationEventArgs e)
        {
            // Turns blocking off for any configured-operation event, whatever its content.
            ModalPresenter.IsBlocking = false;
        }

        private void Btn_CreateFromDevice_Click(object sender, RoutedEventArgs e)
        {
            // SetNeedMoreOptionsPresentation() needs to besilent even on errors, because Create Databases workflow will handle that.
            this.SetNeedMoreOptionsPresentation();
            // The presentation is set first, so blocking is in place before the workflow starts.
            this.StartCreateDatabasesWorkflow();
        }

        private void Btn_UpdateFromWeb_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(@"http://compatibility.vendor.example/Pages/MultiProductFindDownloads.aspx?versions=52119");
        }

        private void DefaultNeedsMoreOptionsView_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.NeedsMoreOptionsViewModel == null)
            {
                this.NeedsMoreOptionsViewModel = new NeedsMoreOptionsViewModel(this.m_repository);
            }

            this.DeviceTypeView.Content =
                DefaultDeviceTypeView.BuildDefaultDeviceTypeView(
                    this.NeedsMoreOptionsViewModel.DeviceTypeViewModel,
                    this.m_eventScopes,
                    this.m_frameworkModalEventScope,
                    true);

            // The flag is read only at Loaded time, so a later change neither adds nor removes the
            // extended view.
            if (IsNeedsMoreOptionsExtendedShown)
            {
                this.RevisionOptionsView.Content = new NeedsMoreOptionsExtended(this.m_repository, this.m_frameworkModalEventScope);
            }
        }

        private void SetNeedMoreOptionsPresentation()
        {
            // Set the window pane size to the view's size in order to show Database Not Available message consistent with Device Identity page
            this.MaxWidth = this.ActualWidth;
            this.MaxHeight = this.ActualHeight;

            // Blocks the UI from clicking on bottom edges
            this.ModalPresenter.IsBlocking = true;
        }

        private void StartCreateDatabasesWorkflow()
        {
            ICreateDatabasesOperation createDatabasesOp = this.m_repository.Get<ICreateDatabasesOperation>();
            // The framework is handed over before CurrentOperation is set to the workflow, which
            // is the step this method uses to start it.
            createDatabasesOp.SetPresentationFramework(m_udcFramework);
            createDatabasesOp.CurrentOperation = createDatabasesOp.CreateDatabasesWorkflow;
        }

    }
}
