/*
 * Shows a NAT address and a NAT-routing switch for binding, each held in a validation property
 * seeded from the view model. Edits reach the view model at once through the push callbacks when
 * IsImmediateCommitDialog is true; otherwise they reach it when SubmitData copies both values
 * over. Any view model property change re-raises the bound notifications. HasValidationErrors runs
 * a full address validation only while AddressEdit is enabled.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.WpfViews.BaseTypes;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultNatAddressView.xaml
    /// </summary>
    public partial class DefaultNatAddressView : ComponentUserControl
    {
        /// <summary>
        /// Cast from the constructor argument, so a view model that does not implement
        /// INatAddressViewModel throws InvalidCastException there.
        /// </summary>
        private INatAddressViewModel m_viewModel;

        private readonly IValidationProperty<IPv4Address?> m_address;
        private readonly IValidationProperty<bool> m_natRoutingEnabled;
        private readonly ControlErrorMessage<IPv4Address?> m_addressErrorMessage;

        /// <summary>
        /// Starts false, so the address control stays disabled until this is set true, even with
        /// NAT routing on.
        /// </summary>
        private bool m_isAddressControlEnabled;

        #region Control Level View Properties

        public bool IsAddressFocused
        {
            get => m_address.IsFocused;
            set => m_address.IsFocused = value;
        }

        public IPv4Address? Address
        {
            get => m_address.Value;
            set
            {
                m_address.Value = value;
                PropertyDirty();
            }
        }

        public bool NATRoutingEnabled
        {
            get => m_natRoutingEnabled.Value;
            set
            {
                m_natRoutingEnabled.Value = value;
                RaisePropertyChanged("NATRoutingEnabled");
                // IsAddressControlEnabled is raised as well because its getter depends on
                // NATRoutingEnabled.
                RaisePropertyChanged("IsAddressControlEnabled");
                PropertyDirty();
            }
        }

        public bool IsAddressControlEnabled
        {
            // Both flags must be true: with the local flag true and NAT routing false, this
            // returns false.
            get => m_isAddressControlEnabled && NATRoutingEnabled;
            set
            {
                m_isAddressControlEnabled = value;
                RaisePropertyChanged("IsAddressControlEnabled");
            }
        }

        public string AddressErrorMessage
        {
            get => m_addressErrorMessage.ErrorMessage;
            set => m_addressErrorMessage.ErrorMessage = value;
        }

        /// <summary>
        /// Read live from the view model; bindings refresh it when ViewModel_PropertyChanged raises
        /// it.
        /// </summary>
        public bool IsNatRoutingViewEnabled => m_viewModel.IsNatRoutingViewEnabled;

        #endregion Control Level View Properties

        public bool IsImmediateCommitDialog { get; private set; }

        public DefaultNatAddressView(IComponentViewModel natAddressViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope, bool isImmediateCommitDialog)
        {
            this.InitializeComponent();

            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            // RetrieveFromModel runs before the CreateNewProperty calls read Address and
            // NATRoutingEnabled, so the seed values reflect whatever it loads.
            m_viewModel = (INatAddressViewModel)natAddressViewModel;
            ((IDataComponentViewModel)m_viewModel).RetrieveFromModel();

            IsImmediateCommitDialog = isImmediateCommitDialog;

            // Bindings resolve against this view's own properties, not the view model.
            DataContext = this;

            IsReadOnly = true;
            m_address = CreateNewProperty<IPv4Address?>(nameof(Address), PushAddressToViewModel, m_viewModel.Rules, m_viewModel.Address, false);
            m_natRoutingEnabled = CreateNewProperty<bool>(nameof(NATRoutingEnabled), PushNatRoutingEnabledToViewModel, m_viewModel.Rules, m_viewModel.NATRoutingEnabled, false);

            // The returned object backs AddressErrorMessage; each error text is wrapped in a
            // Result.
            m_addressErrorMessage = m_address.AddControlErrorRule(errorMessage =>
                new Result("log text", "Invalid Address", errorMessage));

            ((INotifyPropertyChanged)m_viewModel).PropertyChanged += ViewModel_PropertyChanged;
        }

        public override bool HasValidationErrors()
        {
            if (AddressEdit.IsEnabled)
            {
                // Force a full validation after the user has hit Accept button.
                m_address.PerformValidation(ValidationOptionsExtended.Full);
                return m_address.HasErrors;
            }

            return false;
        }

        public override void SetFocus()
        {
            // The setter does not raise a change itself, which is why the next line raises it.
            IsAddressFocused = true;
            RaisePropertyChanged("IsAddressFocused");
        }

        /// <summary>
        /// Ignores e.PropertyName and raises the same three names for every change;
        /// IsAddressControlEnabled is not among them.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("NATRoutingEnabled");
            RaisePropertyChanged("IsNatRoutingViewEnabled");
            RaisePropertyChanged("Address");
        }

        public void SubmitData()
        {
            m_viewModel.NATRoutingEnabled = m_natRoutingEnabled.Value;
            m_viewModel.Address = m_address.Value;
        }

        /// <summary>
        /// Given to CreateNewProperty as the callback for NATRoutingEnabled; it does nothing unless
        /// IsImmediateCommitDialog is true.
        /// </summary>
        private void PushNatRoutingEnabledToViewModel(bool obj)
        {
            if (IsImmediateCommitDialog == true)
            {
                m_viewModel.NATRoutingEnabled = obj;
            }
        }

        private void PushAddressToViewModel(IPv4Address? obj)
        {
            if (IsImmediateCommitDialog == true)
            {
                m_viewModel.Address = obj;
            }
        }
    }
}
