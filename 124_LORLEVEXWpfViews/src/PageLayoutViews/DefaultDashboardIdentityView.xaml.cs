/*
 * Builds the device identity card and sets itself as its own DataContext, so the XAML binds to
 * properties such as HasImage, ShowDeviceDefinition and PeripheralSummaryViewModel. The repository
 * constructor gets the event scopes, creates the definition command and listens for peripheral
 * changes. On Loaded, each content slot is filled from a child view model of the identity view
 * model. After that, an empty description is replaced by a blank view, the product panel is hidden
 * when its view is collapsed, and the definition modal may open once. The peripheral summary is
 * rebuilt on each read, and a change to the current peripherals raises a change notification so
 * bindings read it again.
 */
namespace LORLEVEX.WpfViews.PageLayoutViews
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using LORLEVEX.DrivePresentationModels.Models;
    using LORLEVEX.PresentationModels.Models;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.PresentationModels.ViewModels;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.EventAggregator;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.WpfViews.ComponentViews;
    using LORLEVEX.WpfViews.DeviceDefinitionModal;
    using LORLEVEX.WpfViews.EventAggregator;
    using LORLEVEX.WpfViews.PageLayoutViewModels;
    using LORLEVEX.WpfViews.PeripheralHelpers;
    using LORLEVEX.WpfViews.PeripheralViewModels;
    using LORLEVEX.WpfViews.PeripheralViews;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for DefaultDashboardIdentityView.xaml
    /// </summary>
    public partial class DefaultDashboardIdentityView : UserControl, INotifyPropertyChanged
    {
        private Guid m_frameworkModalEventScope;
        /// <summary>
        /// Assigned only by the repository constructor; with the view-model constructor it stays
        /// null.
        /// </summary>
        public IEventScopes EventScopes { get; private set; }

        /// <summary>
        /// Set before DataContext is assigned because neither this property nor EventScopes raises
        /// PropertyChanged.
        /// </summary>
        public ICommand ShowDeviceDefinition { get; private set; }

        public IDefaultDashboardIdentityViewModel DashboardIdentityViewModel { get; set; }

        /// <summary>
        /// True only when a view model exists and its image view model is not a BlankViewModel.
        /// This class raises no change notification for it.
        /// </summary>
        public bool HasImage
        {
            get
            {
                if (this.DashboardIdentityViewModel == null)
                {
                    return false;
                }

                if (!(this.DashboardIdentityViewModel.DeviceImageViewModel is BlankViewModel))
                {
                    return true;
                }

                return false;
            }
        }

        private ModelRepository m_repository;

        /// <summary>
        /// Each read builds a new summary view and view model, with no caching. Change notification
        /// for this property comes from Peripheral_PropertyChanged.
        /// </summary>
        public object PeripheralSummaryViewModel
        {
            get
            {
                return this.MakePeripheralSummaryViewModel();
            }
        }

        /// <summary>
        /// One-shot flag that OpenDeviceDefinitionModal clears before running the command.
        /// </summary>
        public bool OpenDefinitionModelOnLoad { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string caller)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(caller));
            }
        }

        public DefaultDashboardIdentityView(IDefaultDashboardIdentityViewModel viewModel, Guid frameworkModalEventScope)
        {
            DashboardIdentityViewModel = viewModel;
            InitializeComponent();
            // Makes the XAML bindings resolve against this control's own properties.
            DataContext = this;
            this.m_frameworkModalEventScope = frameworkModalEventScope;
        }

        public DefaultDashboardIdentityView(ModelRepository repository, Guid frameworkModalEventScope)
        {
            Loaded += DefaultDashboardIdentityView_Loaded;
            m_repository = repository;
            EventScopes = m_repository.Get<IEventScopes>();
            ShowDeviceDefinition = new RelayCommand(ConstructDeviceDefinitionContent);

            InitializeComponent();
            DataContext = this;
            this.m_frameworkModalEventScope = frameworkModalEventScope;
            IPeripherals peripherals = this.m_repository.Get<IPeripherals>();
            // If the repository has no peripherals model, no handler is attached and the summary
            // is never refreshed by change notification.
            if (RefEqualityExtensions.IsNotNull(peripherals))
            {
                peripherals.PropertyChanged += this.Peripheral_PropertyChanged;
            }
        }

        private void DefaultDashboardIdentityView_Loaded(object sender, RoutedEventArgs e)
        {
            // The dashboard page usually assigns the view model before Loaded; otherwise one is
            // created from the repository.
            if (this.DashboardIdentityViewModel == null)
            {
                this.DashboardIdentityViewModel = new DefaultDashboardIdentityViewModel(m_repository);
            }

            this.ToolBar.Content = new ToolBarView(this.DashboardIdentityViewModel.ToolBarViewModel);
            // The name and network views are each built twice, once for the compact slot and once
            // for the expanded slot. Each call makes a separate view from the same child view
            // model.
            this.DeviceName.Content = DefaultNameView.BuildDefaultNameView(this.DashboardIdentityViewModel.DeviceNameViewModel, this.EventScopes, this.m_frameworkModalEventScope);
            this.NetworkViewModel.Content = DefaultNetworkAddressView.BuildDefaultNetworkAddressView(this.DashboardIdentityViewModel.NetworkViewModel, this.EventScopes, this.m_frameworkModalEventScope, false);
            this.DeviceType_Expanded.Content = DefaultDeviceTypeView.BuildDefaultDeviceTypeView(this.DashboardIdentityViewModel.DeviceTypeViewModel, this.EventScopes, this.m_frameworkModalEventScope, true);
            this.DeviceProduct_Expanded.Content = DefaultProductView.BuildDefaultProductView(this.DashboardIdentityViewModel.DeviceProductViewModel, this.EventScopes, this.m_frameworkModalEventScope, true);
            this.DeviceImage_Expanded.Content = DefaultDeviceImageView.BuildDefaultDeviceImageView(this.DashboardIdentityViewModel.DeviceImageViewModel);
            this.DeviceName_Expanded.Content = DefaultNameView.BuildDefaultNameView(this.DashboardIdentityViewModel.DeviceNameViewModel, this.EventScopes, this.m_frameworkModalEventScope);
            this.DeviceDescription_Expanded.Content = DefaultDeviceDescriptionView.BuildDefaultDeviceDescriptionView(this.DashboardIdentityViewModel.DeviceDescriptionViewModel, this.EventScopes, this.m_frameworkModalEventScope);
            this.AdcEnabled_Expanded.Content = DefaultAdcEnabledView.BuildDefaultAdcEnabledView(this.DashboardIdentityViewModel.AdcEnabledViewModel, this.EventScopes, this.m_frameworkModalEventScope);
            this.DriveRating_Expanded.Content = DefaultDriveRatingView.BuildDefaultDriveRatingView(this.DashboardIdentityViewModel.DriveRatingViewModel, this.EventScopes, this.m_frameworkModalEventScope);
            this.RevisionDisplay_Expanded.Content = DefaultRevisionView.BuildRevisionView(this.DashboardIdentityViewModel.RevisionViewModel, this.EventScopes, this.m_frameworkModalEventScope);
            this.ElectronicKeying_Expanded.Content = DefaultElectronicKeyingView.BuildDefaultElectronicKeyingView(this.DashboardIdentityViewModel.ElectronicKeyingViewModel, this.EventScopes, this.m_frameworkModalEventScope);
            this.NetworkViewModel_Expanded.Content = DefaultNetworkAddressView.BuildDefaultNetworkAddressView(this.DashboardIdentityViewModel.NetworkViewModel, this.EventScopes, this.m_frameworkModalEventScope, false);
            // Must run after the description slot is filled above, because it reads that slot's
            // content.
            this.NullOrEmptyDeviceDescriptionCheck();
            // Must run after the product slot is filled, because it reads that view's visibility.
            this.HideUnusedLabels();

            // Runs last, so the modal opens only once all slots are built.
            this.OpenDeviceDefinitionModal();
        }

        private void OpenDeviceDefinitionModal()
        {
            if (this.OpenDefinitionModelOnLoad)
            {
                // Clearing the flag first keeps a later Loaded event, such as a re-attach to the
                // visual tree, from opening the modal again.
                this.OpenDefinitionModelOnLoad = false;
                this.ShowDeviceDefinition.Execute(this);
            }
        }

        private void NullOrEmptyDeviceDescriptionCheck()
        {
            // If the builder returned some other type, the cast gives null and the slot is left
            // unchanged.
            DefaultDeviceDescriptionView deviceDescriptionViewModel = DeviceDescription_Expanded.Content as DefaultDeviceDescriptionView;

            if (deviceDescriptionViewModel != null)
            {
                if (!IsNonEmptyDeviceDescription(deviceDescriptionViewModel))
                {
                    DeviceDescription_Expanded.Content = new BlankView();
                }
            }
        }

        /// <summary>
        /// Hides the product panel when the product view is collapsed.
        /// </summary>
        private void HideUnusedLabels()
        {
            if (GetUserControlVisibility(DeviceProduct_Expanded) == Visibility.Collapsed)
            {
                ProductDockPanel.Visibility = Visibility.Collapsed;
            }
        }

        private Visibility GetUserControlVisibility(ContentControl contentControl)
        {
            return ((UserControl)contentControl.Content).Visibility;
        }

        /// <summary>
        /// Returns null when the repository has no peripherals model. A null or empty peripheral
        /// list gives a summary with an empty collection.
        /// </summary>
        private PeripheralSummaryView MakePeripheralSummaryViewModel()
        {
            IPeripherals peripherals = this.m_repository.Get<IPeripherals>();

            PeripheralSummaryView peripheralSummary = null;
            if (peripherals != null)
            {
                ICollection<IPeripheralObject> collection = peripherals.CurrentPeripherals;

                if (collection.IsNullOrEmpty())
                {
                    peripheralSummary = new PeripheralSummaryView(new PeripheralSummaryViewModel(new ObservableCollection<PeripheralDisplayObject>(), this.m_repository, EventScopes));
                }
                else
                {
                    peripheralSummary = new PeripheralSummaryView(new PeripheralSummaryViewModel(this.MakePeripheralsDisplayCollection(collection), this.m_repository, EventScopes));
                }
            }
            return peripheralSummary;
        }

        private ICollection<PeripheralDisplayObject> MakePeripheralsDisplayCollection(ICollection<IPeripheralObject> collection)
        {
            // Wraps each peripheral's PeripheralData in a display object, keeping the source
            // order.
            ICollection<PeripheralDisplayObject> collectionDisplayObject = new ObservableCollection<PeripheralDisplayObject>();
            if (!collection.IsNullOrEmpty())
            {
                foreach (IPeripheralObject peripheral in collection)
                {
                    collectionDisplayObject.Add(new PeripheralDisplayObject(peripheral.PeripheralData));
                }
            } 

            return collectionDisplayObject;
        }

        private void Peripheral_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the CurrentPeripherals property triggers a rebuild of the summary; changes to
            // any other property are ignored.
            if (e.PropertyName == "CurrentPeripherals")
            {
                this.RaisePropertyChanged("PeripheralSummaryViewModel");
            }
        }

        /// <summary>
        /// Names the six presentation model types that this view declares.
        /// </summary>
        public static List<Type> HasPresentationModelTypes()
        {
            return new List<Type>()
            {
                typeof(IDeviceIdentity),
                typeof(IAutomaticDeviceConfiguration),
                typeof(IDeviceImages),
                typeof(IDriveRating),
                typeof(IOperations),
                typeof(IConnectionFormat)
            };
        }

        /// <summary>
        /// Publishes a full-blocking request in the main modal scope, using a new device definition
        /// modal from the repository as its content. The request goes through the singleton
        /// aggregator, not the repository's aggregator. It then disables the parent window's close
        /// button for the global scope.
        /// </summary>
        private void ConstructDeviceDefinitionContent(object obj)
        {
            var udcFullBlockingEventArg = new UdcFullBlockingEventArgs(EventScopes.MainModalScope);
            var DeviceDefinitionModal = m_repository.Get<IDeviceDefinitionModal>();

            udcFullBlockingEventArg.BlockingContent = DeviceDefinitionModal.GetNewDeviceDefinitionModal();
            udcFullBlockingEventArg.Margin = new Thickness(15);
            udcFullBlockingEventArg.IsDeviceDefinitionModal = true;

            EventAggregatorSingleton.Instance.EventAggregator.Publish(udcFullBlockingEventArg);
            ParentWindowEventHelper.DisableParentWindowCloseButton(EventScopes.UDCGlobalEventScopeIdentifier);
        }

        private static bool IsNonEmptyDeviceDescription(DefaultDeviceDescriptionView deviceDescriptionViewModel)
        {
            // Surrounding spaces are trimmed first, so "  " becomes "" and returns false, null
            // returns false, and " A " becomes "A" and returns true.
            if (string.IsNullOrEmpty(deviceDescriptionViewModel.DeviceDescription != null ? deviceDescriptionViewModel.DeviceDescription.Trim() : deviceDescriptionViewModel.DeviceDescription))
            {
                return false;
            }

            return true;
        }
    }
}
