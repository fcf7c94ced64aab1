/*
 * A modal dialog for editing a controller IPv4 address together with a nested NAT address editor.
 * The constructor places a DefaultNatAddressView into NatAddressIPv4, wraps the controller address
 * in a validation property seeded from the view model, and listens to the view model's
 * PropertyChanged events. Whenever the address changes, here or in the view model,
 * UpdateNatAddress mirrors it into the NAT editor unless NAT routing is on. Submitting validates
 * both parts. On success it writes the values back, submits them only if dirty, and publishes a
 * close-modal event. On failure it shows an error box and focuses the first field that has an
 * error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.Utilities;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using LORLEVEX.WpfViews.Properties;
using SystemIcons = System.Drawing.SystemIcons;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    public partial class AdvancedEthernetAddressView : ComponentUserControl, IUDCModalDialog, IUDCHelp
    {
        /// <summary>
        /// Validated holder for the controller address. Its callback, PushControllerIpToViewModel,
        /// forwards values to the view model only in immediate-commit mode.
        /// </summary>
        readonly IValidationProperty<IPv4Address?> m_controllerIpAddress;
        readonly ControlErrorMessage<IPv4Address?> m_controllerIpAddressErrorMessage;
        /// <summary>
        /// Created once by ConstructNatAddressView and typed as the base control. It is cast to
        /// DefaultNatAddressView wherever NAT-specific members are needed.
        /// </summary>
        ComponentUserControl m_defaultNatAddressView;
        IEventScopes m_eventScopes;
        Guid m_frameworkModalEventScope;

        public IAdvancedEthernetAddressViewModel AdvancedEthernetAddressViewModel { get; set; }

        /// <summary>
        /// A new RelayCommand is built on every read. SubmitData executes it to publish the close
        /// event.
        /// </summary>
        public RelayCommand CloseModalCommand => new RelayCommand(SendCloseModalEvent);

        public IPv4Address? ControllerIPAddress {
            get => m_controllerIpAddress.Value;
            set {
                // Setting the same address again skips the dirty mark and the NAT refresh.
                if (m_controllerIpAddress.Value == value) return;
                m_controllerIpAddress.Value = value;
                PropertyDirty();
                UpdateNatAddress();
            }
        }

        public string ControllerIPAddressErrorMessage {
            get => m_controllerIpAddressErrorMessage.ErrorMessage;
            set => m_controllerIpAddressErrorMessage.ErrorMessage = value;
        }

        public UserControl DialogContent { get; set; }
        public string DialogTitle { get; set; }

        /// <summary>
        /// UpdateNatAddress raises the change notification for this value, because the nested view
        /// does not do it here.
        /// </summary>
        public bool IsAdvancedEthernetAddressEnabled => ((DefaultNatAddressView) m_defaultNatAddressView).IsNatRoutingViewEnabled;

        public bool IsControllerIPAddressFocused {
            get => m_controllerIpAddress.IsFocused;
            set => m_controllerIpAddress.IsFocused = value;
        }

        public bool IsImmediateCommitDialog { get; set; }

        public bool IsNatAddressEnabled {
            get {
                // Works only while NatAddressIPv4 hosts a DefaultNatAddressView. Otherwise the
                // getter returns false and the setter does nothing.
                var defaultNatAddressView = NatAddressIPv4.Content as DefaultNatAddressView;
                return defaultNatAddressView != null && defaultNatAddressView.NATRoutingEnabled;
            }
            set {
                var defaultNatAddressView = NatAddressIPv4.Content as DefaultNatAddressView;
                if (defaultNatAddressView == null) return;
                defaultNatAddressView.NATRoutingEnabled = value;
                // Turning routing off resets the NAT address to the controller address.
                NatAddressSync(value, defaultNatAddressView);
            }
        }

        public ICommand SubmitCommand { get; set; }

        public string HelpTopic => "DeviceDefinition_Identity_AdvancedEthernet";

        public AdvancedEthernetAddressView(IAdvancedEthernetAddressViewModel viewModel, Guid frameworkModalEventScope)
        {
            // InitializeComponent must run first, because NatAddressIPv4 is created by the XAML.
            InitializeComponent();
            AdvancedEthernetAddressViewModel = viewModel;
            m_frameworkModalEventScope = frameworkModalEventScope;
            // XAML binds to this control's own properties, not directly to the view model.
            DataContext = this;

            AdvancedEthernetAddressViewModel = viewModel;

            NatAddressIPv4.Content = ConstructNatAddressView();

            m_eventScopes = AdvancedEthernetAddressViewModel.EventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);

            // Seeds the wrapper with the view model's current address and its validation rules.
            m_controllerIpAddress = CreateNewProperty(nameof(ControllerIPAddress), PushControllerIpToViewModel,
                AdvancedEthernetAddressViewModel.ControllerIPAddressRules, AdvancedEthernetAddressViewModel.ControllerIPAddress);

            // Each validation message is wrapped in a Result. The returned object backs
            // ControllerIPAddressErrorMessage.
            m_controllerIpAddressErrorMessage = m_controllerIpAddress.AddControlErrorRule(errorMessage => new Result("log text", "Invalid Address", errorMessage));

            // Any view-model property change re-syncs the NAT editor, so it follows address
            // changes made outside this dialog.
            AdvancedEthernetAddressViewModel.PropertyChanged += AdvancedEthernetAddressViewModel_PropertyChanged;

            DialogContent = this;
            SubmitCommand = new RelayCommand(SubmitData);
            DialogTitle = Properties.Resources.AdvancedEthernetSettings_Title;
        }

        public override bool HasValidationErrors() => false;

        public override void SetFocus()
        {
            // Focus goes to the controller address first. The raised notification lets the binding
            // move focus. The NAT editor is focused only when the address is valid.
            if (m_controllerIpAddress.HasErrors)
            {
                IsControllerIPAddressFocused = true;
                RaisePropertyChanged("IsControllerIPAddressFocused");
                return;
            }

            if (m_defaultNatAddressView.HasValidationErrors())
            {
                m_defaultNatAddressView.SetFocus();
            }
        }

        void AdvancedEthernetAddressViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateNatAddress();
        }

        void UpdateNatAddress()
        {
            if (!((DefaultNatAddressView) m_defaultNatAddressView).NATRoutingEnabled)
                ((DefaultNatAddressView) m_defaultNatAddressView).Address = ControllerIPAddress;

            ((DefaultNatAddressView) m_defaultNatAddressView).IsAddressControlEnabled = IsAdvancedEthernetAddressEnabled;
            RaisePropertyChanged("IsAdvancedEthernetAddressEnabled");
        }

        void ChangeToEditViews() => NatAddressIPv4.Content.EnableEditView();

        object ConstructNatAddressView()
        {
            m_defaultNatAddressView = new DefaultNatAddressView(AdvancedEthernetAddressViewModel.NatAddressIPv4ViewModel, m_eventScopes, m_frameworkModalEventScope, IsImmediateCommitDialog);

            m_defaultNatAddressView.IsReadOnly = IsNatAddressEnabled;
            ((DefaultNatAddressView) m_defaultNatAddressView).IsAddressControlEnabled = IsAdvancedEthernetAddressEnabled;

            return m_defaultNatAddressView;
        }

        void NatAddressSync(bool value, DefaultNatAddressView defaultNatAddressView)
        {
            if (!value)
                defaultNatAddressView.Address = new IPv4Address(IPv4Address.Parse(ControllerIPAddress.ToString()));
        }

        void SendCloseModalEvent(object obj)
        {
            // Asks listeners on the device-definition modal scope to close the dialog.
            var uadCancelArgs = new UdcFullBlockingEventArgs(m_eventScopes.DeviceDefinitionModalScope) {CloseModal = true};
            EventAggregatorSingleton.Instance.EventAggregator.Publish(uadCancelArgs);
        }

        void ShowErrorMessageBox() =>
            BasicMessageHelper.ShowMessageBox(new ImageStringMessage(Properties.Resources.Validation_Header_Spinner_InvalidValue, Properties.Resources.Validation_AdvancedEthernet_OKButtonError, MessageInputButtonData.GetOk())
                {Image = SystemIcons.Error.ToBitmap()});

        void SubmitData(object obj)
        {
            // Full validation is forced so that a field the user never touched is still checked.
            m_controllerIpAddress.PerformValidation(ValidationOptionsExtended.Full);

            if (!m_controllerIpAddress.HasErrors && !m_defaultNatAddressView.HasValidationErrors())
            {
                // The order matters. The address is written, the NAT editor submits, and only then
                // is the dirty state recomputed, so it reflects both.
                AdvancedEthernetAddressViewModel.ControllerIPAddress = m_controllerIpAddress.Value;
                ((DefaultNatAddressView) m_defaultNatAddressView).SubmitData();
                AdvancedEthernetAddressViewModel.UpdateDirtyState();

                if (AdvancedEthernetAddressViewModel.IsDirty())
                {
                    PropertyDirty();
                    AdvancedEthernetAddressViewModel.SubmitComponentViewModelData();
                }

                // The dialog closes after a valid submit even when nothing changed.
                CloseModalCommand.Execute(this);
            }
            else
            {
                ShowErrorMessageBox();
                SetFocus();
            }
        }

        void PushControllerIpToViewModel(IPv4Address? obj)
        {
            // In deferred mode the view model receives the address only in SubmitData.
            if (!IsImmediateCommitDialog) return;
            AdvancedEthernetAddressViewModel.ControllerIPAddress = obj;
        }
    }
}
