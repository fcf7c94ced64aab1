/*
 * Builds the device identity page by filling the page's content slots with component views created
 * from the child view models of an identity page view model, then switching the editable ones into
 * edit mode and collapsing the labels of components that are hidden. The repository constructor
 * waits until Loaded to create and load that view model; the other constructor receives it
 * ready-made. Validation and focus walk a fixed list of component controls first and then the
 * field view models. Three links open modal dialogs: one through the framework's BlockModal, two
 * by publishing blocking event args on the device definition modal scope. Changes raised by the
 * view model are marshalled to the UI thread to toggle the advanced Ethernet link and refresh the
 * field list.
 */
using LORLEVEX.Framework.API.Contracts;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.Framework.UI;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.Properties;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using LORLEVEX.WpfViews.PageLayouts;
using LORLEVEX.Framework.API.Objects;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    /// <summary>
    /// Interaction logic for IdentityPageLayoutView.xaml
    /// </summary>
    public partial class IdentityPageLayoutView : ComponentUserControl, IDirtyState, IValidationState, ISetFocus, IPageLayoutView, IPageTitle, LORLEVEX.Utilities.WPF.IUDCHelp
    {
        /// <summary>
        /// Set directly by the first constructor; when the repository constructor is used it stays
        /// null until the Loaded handler creates it.
        /// </summary>
        public IIdentityPageLayoutViewModel IdentityPageLayoutViewModel { get; set; }
        public IEventScopes EventScopes { get; private set; }

        /// <summary>
        /// Builds a new list on every get, in the order used by HasValidationErrors and SetFocus,
        /// so the first entry with errors is the one that receives focus. The network address entry
        /// is unwrapped by the helper rather than taken from the slot's own content.
        /// </summary>
        public List<UserControl> ComponentList
        {
            get
            {
                return new List<UserControl>
                {
                    (UserControl) DeviceName.Content,
                    NetworkAddressHelpers.NetworkAdddressControl((UserControl)NetworkAddressView.Content),
                    (UserControl) RevisionView.Content,
                    (UserControl) DriveRatingView.Content,
                    (UserControl) SafetyFeedback.Content
                };
            }
        }

        /// <summary>
        /// The repository, the framework and the event scopes are assigned only by the repository
        /// constructor.
        /// </summary>
        private ModelRepository m_repository;
        private Guid m_frameworkModalEventScope;
        private UDCFramework m_udcFramework;

        public ObservableCollection<IFieldViewModel> FieldViewModels { get; private set; }

        public string PageTitle { get { return Properties.Resources.IdentityPageLabel; } }
        public string HelpTopic { get { return "DeviceDefinition_Identity"; } }

        /// <summary>
        /// Stores the given view model and modal scope. Unlike the repository constructor, it does
        /// not subscribe to Loaded and does not set the repository, the framework or EventScopes.
        /// </summary>
        public IdentityPageLayoutView(IIdentityPageLayoutViewModel viewModel, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();
            this.IdentityPageLayoutViewModel = viewModel;
            m_frameworkModalEventScope = frameworkModalEventScope;
            // Bindings in the XAML resolve against this view's own properties, such as
            // FieldViewModels, not against the view model.
            this.DataContext = this;

            // Subscribe to events
            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Loaded is hooked before InitializeComponent, and EventScopes is read from the repository
        /// so the Loaded handler can pass it to every component builder.
        /// </summary>
        public IdentityPageLayoutView(ModelRepository repository, Guid frameworkModalEventScope, UDCFramework framework)
        {
            Loaded += IdentityPageLayoutView_Loaded;
            m_repository = repository;
            m_udcFramework = framework;
            EventScopes = m_repository.Get<IEventScopes>();
            m_frameworkModalEventScope = frameworkModalEventScope;
            this.InitializeComponent();
            this.DataContext = this;

            // Subscribe to events
            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Creates and loads the view model only if none was supplied, builds every component view,
        /// and then runs the remaining steps in order. Labels can only be hidden after the content
        /// exists, and the name event is enabled before the current name is published.
        /// HasBeenLoaded becomes true only at the end.
        /// </summary>
        void IdentityPageLayoutView_Loaded(object sender, RoutedEventArgs e)
        {
            if (IdentityPageLayoutViewModel == null)
            {
                IdentityPageLayoutViewModel = new IdentityPageLayoutViewModel(m_repository, m_frameworkModalEventScope);
                IdentityPageLayoutViewModel.LoadComponentViewModelData();
            }
            //set up all views
            DeviceType.Content = LORLEVEX.WpfViews.ComponentViews.DefaultDeviceTypeView.BuildDefaultDeviceTypeView(IdentityPageLayoutViewModel.DeviceTypeViewModel, EventScopes, m_frameworkModalEventScope, false);
            ProductType.Content = LORLEVEX.WpfViews.ComponentViews.DefaultProductView.BuildDefaultProductView(IdentityPageLayoutViewModel.ProductViewModel, EventScopes, m_frameworkModalEventScope, false);
            ConnectedModuleOptionsView.Content = LORLEVEX.WpfViews.ComponentViews.DefaultConnectedModuleView.BuildDefaultConnectedModuleView(IdentityPageLayoutViewModel.ConnectedModuleViewModel, EventScopes, m_frameworkModalEventScope);
            DeviceVendorName.Content = LORLEVEX.WpfViews.ComponentViews.DefaultNameView.BuildDefaultNameView(IdentityPageLayoutViewModel.DeviceVendorNameViewModel, EventScopes, m_frameworkModalEventScope);
            DeviceName.Content = LORLEVEX.WpfViews.ComponentViews.DefaultNameView.BuildDefaultNameView(IdentityPageLayoutViewModel.DeviceNameViewModel, EventScopes, m_frameworkModalEventScope);
            // The next line casts the device-name content directly to DefaultNameView to set its
            // automation name, so the name builder must return that type for the device-name slot
            // or the cast throws.
            ParentValue.Content = LORLEVEX.WpfViews.ComponentViews.DefaultNameView.BuildDefaultNameView(IdentityPageLayoutViewModel.DeviceParentNameViewModel, EventScopes, m_frameworkModalEventScope);
            ((LORLEVEX.WpfViews.ComponentViews.DefaultNameView)DeviceName.Content).AutomationName = "IdentityPage_TextBox_DeviceName";
            DeviceDescription.Content = LORLEVEX.WpfViews.ComponentViews.DefaultDeviceDescriptionView.BuildDefaultDeviceDescriptionView(IdentityPageLayoutViewModel.DeviceDescriptionViewModel, EventScopes, m_frameworkModalEventScope);
            SafetyNetworkNumber.Content = LORLEVEX.WpfViews.ComponentViews.DefaultSNNView.BuildDefaultSNNView(IdentityPageLayoutViewModel.SNNViewModel, EventScopes, m_frameworkModalEventScope);
            SafetyFeedback.Content = LORLEVEX.WpfViews.ComponentViews.DefaultSafetyFeedbackView.BuildDefaultSafetyFeedbackView(IdentityPageLayoutViewModel.SafetyFeedbackViewModel, EventScopes, m_frameworkModalEventScope);
            RevisionView.Content = LORLEVEX.WpfViews.ComponentViews.DefaultRevisionView.BuildRevisionView(IdentityPageLayoutViewModel.RevisionViewModel, EventScopes, m_frameworkModalEventScope);
            ElectronicKeyingOptionsView.Content = LORLEVEX.WpfViews.ComponentViews.DefaultElectronicKeyingView.BuildDefaultElectronicKeyingView(IdentityPageLayoutViewModel.ElectronicKeyingViewModel, EventScopes, m_frameworkModalEventScope);
            DriveRatingView.Content = LORLEVEX.WpfViews.ComponentViews.DefaultDriveRatingView.BuildDefaultDriveRatingView(IdentityPageLayoutViewModel.DriveRatingViewModel, EventScopes, m_frameworkModalEventScope);
            RatingInfoView.Content = LORLEVEX.WpfViews.ComponentViews.DefaultRatingInfoView.BuildDefaultRatingInfoView(IdentityPageLayoutViewModel.RatingInfoViewModel, EventScopes, m_frameworkModalEventScope);
            // The network address view is built last, and later steps compare its content with
            // BlankView to decide whether the network controls are shown.
            NetworkAddressView.Content = LORLEVEX.WpfViews.ComponentViews.DefaultNetworkAddressView.BuildDefaultNetworkAddressView(IdentityPageLayoutViewModel.NetworkAddressViewModel, EventScopes, m_frameworkModalEventScope, true);

            // The page keeps its own ObservableCollection copy and raises the change notification,
            // because the auto-property does not notify on its own.
            if (IdentityPageLayoutViewModel.FieldViewModels.IsNotNull())
            {
                FieldViewModels = new ObservableCollection<IFieldViewModel>(IdentityPageLayoutViewModel.FieldViewModels);
                RaisePropertyChanged("FieldViewModels");
            }

            // The network label and combo box are filled only when a real network address view
            // exists; otherwise HideUnusedLabels collapses them.
            if (!(NetworkAddressView.Content is ComponentViews.BlankView))
            {
                NetworkLabel.Content = NetworkAddressHelpers.DisplayNetworkLabel(m_repository);
                NetworkComboBox.Content = NetworkAddressHelpers.MakeEthernetComboBoxViewOrBlankView(m_repository, IdentityPageLayoutViewModel.NetworkComboBoxViewModel, m_frameworkModalEventScope);
            }
            //register for changes in view model
            IdentityPageLayoutViewModel.PropertyChanged += IdentityPageLayoutViewModel_PropertyChanged;

            //Change to edit views
            ChangeToEditViews();
            HideUnusedLabels();
            EnableNameChangedEvent();
            FireNameChangedEvent();

            HasBeenLoaded = true;
        }

        /// <summary>
        /// Returns a new list of the seven model interface types on every call.
        /// </summary>
        public static List<Type> HasPresentationModelTypes()
        {
            var modelTypeList = new List<Type>()
            {
                typeof (IName),
                typeof (IRevision),
                typeof (IElectronicKeying),
                typeof (IDriveRating),
                typeof (IRatingInfo),
                typeof(IDeviceIdentity),
                typeof(IVendorInfo)
            };
            return modelTypeList;
        }

        /// <summary>
        /// Turns on name-changed events for the device-name view, but only when that slot holds a
        /// DefaultNameView.
        /// </summary>
        private void EnableNameChangedEvent()
        {
            var nameView = DeviceName.Content as ComponentViews.DefaultNameView;
            if (nameView != null)
                nameView.IsNameChangedEventEnabled = true;
        }

        /// <summary>
        /// Only these seven slots are switched to edit mode. Device type, product, connected
        /// module, vendor name, parent name, safety network number and safety feedback keep their
        /// default views.
        /// </summary>
        private void ChangeToEditViews()
        {
            DeviceName.Content.EnableEditView();
            DeviceDescription.Content.EnableEditView();
            RevisionView.Content.EnableEditView();
            ElectronicKeyingOptionsView.Content.EnableEditView();
            NetworkAddressView.Content.EnableEditView();
            DriveRatingView.Content.EnableEditView();
            RatingInfoView.Content.EnableEditView();
            // The network address view wraps an inner control, and that inner content also has to
            // be switched. The cast assumes that any non-blank network view is a
            // DefaultNetworkAddressView.
            if (!(NetworkAddressView.Content is ComponentViews.BlankView))
            {
                //this takes us inside the "NetworkAddressControl" content control
                //and passes its content to enable the edit view
                ((ComponentViews.DefaultNetworkAddressView)NetworkAddressView.Content).NetworkAddressControl.Content.EnableEditView();
            }
        }

        /// <summary>
        /// Returns false when there is no view model. Otherwise the page is dirty if the view model
        /// is dirty or if an opened advanced Ethernet dialog left a dirty view model. For example,
        /// a clean page after an advanced Ethernet edit still reports true.
        /// </summary>
        public bool IsDirty() { return IdentityPageLayoutViewModel != null && (IdentityPageLayoutViewModel.IsDirty() || IsAdvancedEthernetAddressViewModel()); }

        private bool IsAdvancedEthernetAddressViewModel()
        {
            return m_advancedEthernetAddressViewModel != null && m_advancedEthernetAddressViewModel.IsDirty();
        }

        /// <summary>
        /// The dialog content gets its own new UDCFramework, while the page's stored framework
        /// performs the modal block. The dialog is 400 wide and placed at 0.4 of the screen height.
        /// </summary>
        private void ShowNeedsMoreOptionsModalWindow()
        {
            UDCFramework udcFramework = new UDCFramework();
            var modalDialog = new UDCModalDialog((IUDCModalDialog)new DefaultNeedsMoreOptionsView(m_repository, m_frameworkModalEventScope, udcFramework), m_frameworkModalEventScope);
            modalDialog.IsDialogBorderOn = false;
            m_udcFramework.BlockModal(new BlockingItem
            {
                BlockingContent = udcFramework.CreateUDCCoreView(modalDialog),
                Width = 400,
                Mode = BlockingMode.FittedWithPosition,
                VerticalScreenPosition = .4
            });
        }

        /// <summary>
        /// The three click handlers only forward to the matching dialog method.
        /// </summary>
        private void NeedMoreOptionsLink_Click(object sender, RoutedEventArgs e)
        {
            ShowNeedsMoreOptionsModalWindow();
        }

        private void AdvancedEthernetLink_Click(object sender, RoutedEventArgs e)
        {
            ShowAdvancedEthernetModalWindow();
        }

        private void EditSNNLink_Click(object sender, RoutedEventArgs e)
        {
            ShowEditSNNModalWindow();
        }

        /// <summary>
        /// Wraps the repository's safety network number in an edit view model and requests a
        /// 300-wide fitted blocking dialog by publishing on the device definition modal scope.
        /// </summary>
        private void ShowEditSNNModalWindow()
        {
            UdcFullBlockingEventArgs eventArgs = new UdcFullBlockingEventArgs(EventScopes.DeviceDefinitionModalScope);
            var modalDialog = new UDCModalDialog( new EditSNNView( new PageLayouts.EditSNNViewModel( m_repository.Get<ISafetyNetworkNumber>()), m_frameworkModalEventScope ), m_frameworkModalEventScope );
            eventArgs.BlockingContent = modalDialog;
            eventArgs.Width = 300;
            eventArgs.Mode = (int)BlockingMode.Fitted;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(eventArgs);
        }

        /// <summary>
        /// Collapses each label whose component reports Collapsed. The safety network number and
        /// revision checks also hide the edit and more-options links. It ends by asking the view
        /// model to set the advanced Ethernet link visibility, and the PropertyChanged handler
        /// applies that setting.
        /// </summary>
        public void HideUnusedLabels()
        {
            if (GetUserControlVisibility(DeviceType) == Visibility.Collapsed)
                DeviceTypeLabel.Visibility = Visibility.Collapsed;

            if (GetUserControlVisibility(ProductType) == Visibility.Collapsed)
                ProductTypeLabel.Visibility = Visibility.Collapsed;

            if (GetUserControlVisibility(ConnectedModuleOptionsView) == Visibility.Collapsed)
                ConnectedModuleLabel.Visibility =  Visibility.Collapsed;

            if (GetUserControlVisibility(DeviceVendorName) == Visibility.Collapsed)
                DeviceVendorNameLabel.Visibility = Visibility.Collapsed;

            if (GetUserControlVisibility(DeviceName) == Visibility.Collapsed)
                DeviceNameLabel.Visibility = Visibility.Collapsed;

            if (GetUserControlVisibility(ParentValue) == Visibility.Collapsed)
                DeviceParentLabel.Visibility = Visibility.Collapsed;

            if (GetUserControlVisibility(DeviceDescription) == Visibility.Collapsed)
                DeviceDescriptionLabel.Visibility = Visibility.Collapsed;

            if (GetUserControlVisibility(SafetyNetworkNumber).Equals(Visibility.Collapsed))
            {
                SafetyNetworkNumberLabel.Visibility = Visibility.Collapsed;
                EditSNN.Visibility = Visibility.Collapsed;
            }

            if (GetUserControlVisibility(SafetyFeedback).Equals(Visibility.Collapsed))
            {
                SafetyFeedbackLabel.Visibility = Visibility.Collapsed;
            }

            if (GetUserControlVisibility(RevisionView) == Visibility.Collapsed)
            {
                RevisionLabel.Visibility = Visibility.Collapsed;
                NeedMoreOptions.Visibility = Visibility.Collapsed;
            }                
            if (GetUserControlVisibility(ElectronicKeyingOptionsView) == Visibility.Collapsed)
                ElectronicKeyingLabel.Visibility = Visibility.Collapsed;

            if (GetUserControlVisibility(DriveRatingView) == Visibility.Collapsed)
                DriveRatingLabel.Visibility = Visibility.Collapsed;

            // A blank network address view hides the combo box, its label and the advanced link. A
            // blank combo box alone hides only the combo box and the link.
            if (NetworkAddressView.Content is ComponentViews.BlankView)
            {
                NetworkComboBox.Visibility = Visibility.Collapsed;
                NetworkLabel.Visibility = Visibility.Collapsed;
                AdvancedEthernet.Visibility = Visibility.Collapsed;
            }

            if (NetworkComboBox.Content is ComponentViews.BlankView)
            {
                NetworkComboBox.Visibility = Visibility.Collapsed;
                AdvancedEthernet.Visibility = Visibility.Collapsed;
            }

            IdentityPageLayoutViewModel.SetAdvancedEthernetLinkVisibility();
        }

        /// <summary>
        /// Throws if the slot's content is not a UserControl, so every slot passed in must already
        /// have been filled by the Loaded handler.
        /// </summary>
        private Visibility GetUserControlVisibility(ContentControl contentControl)
        {
            return ((UserControl)contentControl.Content).Visibility;
        }

        /// <summary>
        /// Checks every component instead of stopping at the first error, then checks the field
        /// view models. Any field error returns true even when all components are valid.
        /// </summary>
        public override bool HasValidationErrors()
        {
            bool bHasValidationErrors = false;

            foreach (UserControl cntrlUsrCtrl in ComponentList)
            {
                IValidationState cntrlVS = cntrlUsrCtrl as IValidationState;

                if ((cntrlVS != null) && (cntrlVS.HasValidationErrors()))
                {
                    bHasValidationErrors = true;
                }
            }


            if (FieldViewModels.Any(a => a.HasErrors))
                return true;

            return bHasValidationErrors;
        }

        public Boolean HasBeenLoaded { get; private set; }

        /// <summary>
        /// Focuses the first component with errors in ComponentList order. If none has errors, it
        /// focuses the first field view model with errors, and if none of those does either, it
        /// does nothing.
        /// </summary>
        public override void SetFocus()
        {
            foreach ( UserControl cntrlUsrCtrl in ComponentList )
            {
                IValidationState cntrlVS = cntrlUsrCtrl as IValidationState;

                if ((cntrlVS != null) && (cntrlVS.HasValidationErrors()))
                {
                    cntrlVS.SetFocus();
                    return;
                }
            }

            var fieldViewModel = FieldViewModels.FirstOrDefault(a => a.HasErrors);
            if (fieldViewModel.IsNotNull())
            {
                fieldViewModel.SetFocus();
                return;
            }
        }

        /// <summary>
        /// Publishes the device-name view's current text on the device definition modal scope, or
        /// an empty string when that slot is not a DefaultNameView.
        /// </summary>
        private void FireNameChangedEvent()
        {
            NameChangedArgs eventArgs = new NameChangedArgs(EventScopes.DeviceDefinitionModalScope);

            LORLEVEX.WpfViews.ComponentViews.DefaultNameView deviceNameView = DeviceName.Content as LORLEVEX.WpfViews.ComponentViews.DefaultNameView;
            if (deviceNameView != null)
                eventArgs.CurrentNameValue = deviceNameView.NameText;
            else
                eventArgs.CurrentNameValue = String.Empty;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(eventArgs);
        }

        /// <summary>
        /// Delegates to the view model, which must be set by this point because it is used without
        /// a check.
        /// </summary>
        public void SaveViewModelData()
        {
            IdentityPageLayoutViewModel.SubmitComponentViewModelData();
        }

        /// <summary>
        /// Assigned each time the advanced Ethernet dialog opens and kept afterwards, so IsDirty
        /// keeps counting changes made in the last dialog.
        /// </summary>
        private IAdvancedEthernetAddressViewModel m_advancedEthernetAddressViewModel;

        private void ShowAdvancedEthernetModalWindow()
        {
            UdcFullBlockingEventArgs eventArgs
                = new UdcFullBlockingEventArgs(EventScopes.DeviceDefinitionModalScope);

            // The `as` cast gives null when the current network view model is not an Ethernet one,
            // and that null is then passed to the advanced view model.
            IEthernetAddressViewModel currentEthernetViewModel = IdentityPageLayoutViewModel.NetworkAddressViewModel as IEthernetAddressViewModel;
            m_advancedEthernetAddressViewModel =
                new AdvancedEthernetAddressViewModel(
                    m_repository,
                    currentEthernetViewModel);

            var modalDialog
                = new UDCModalDialog((IUDCModalDialog)new AdvancedEthernetAddressView(m_advancedEthernetAddressViewModel, m_frameworkModalEventScope)
                {
                    // With immediate commit turned off, changes stay in the dialog's view model,
                    // which is why IsDirty checks it separately.
                    IsImmediateCommitDialog = false,
                },
                    m_frameworkModalEventScope);

            eventArgs.BlockingContent = modalDialog;
            eventArgs.Width = 400;
            eventArgs.Mode = (int)BlockingMode.Fitted;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(eventArgs);
        }

        /// <summary>
        /// BeginInvoke runs the update asynchronously on the view's dispatcher, so the view model
        /// can raise changes from any thread. Only the ShowAdvancedEthernetLink change toggles the
        /// link, but every property change refreshes the fields.
        /// </summary>
        private void IdentityPageLayoutViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (e.PropertyName == "ShowAdvancedEthernetLink")
                {
                    if (!IdentityPageLayoutViewModel.ShowAdvancedEthernetLink)
                        AdvancedEthernet.Visibility = Visibility.Collapsed;
                    else
                        AdvancedEthernet.Visibility = Visibility.Visible;
                }

                // The existing collection is cleared and refilled in place rather than replaced,
                // so the bindings keep the same collection instance; if the copy was never created
                // in Loaded, nothing is refreshed.
                if (FieldViewModels.IsNotNull())
                {
                    FieldViewModels.Clear();
                    FieldViewModels.AddRange(IdentityPageLayoutViewModel.FieldViewModels);
                }
            }));
        }
    }
}
