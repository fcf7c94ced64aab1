using System;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.ComponentViews.NetworkAddress.EthernetAddressTypes
{
    public partial class DefaultPrivateNetworkView : BaseTypes.ComponentUserControl
    {
        /// <summary>
        /// Held so the getters and the constructor's validation setter read the same instance the
        /// view subscribed to.
        /// </summary>
        private PresentationModels.ViewModels.IEthernetAddressViewModel m_viewModel;

        /// <summary>
        /// Validation wrapper around the last octet; its Value is kept in step with the view model
        /// by the setter below.
        /// </summary>
        private readonly IValidationProperty<int?> m_privateNetworkLastOctet;

        private readonly int m_minNumber;

        private readonly int m_maxNumber;

        /// <summary>
        /// Created from the validation property in the constructor, so its error message follows
        /// that property's rule results.
        /// </summary>
        private readonly ControlErrorMessage<int?> m_privateNetworkLastOcteErrorMessage;

        /// <summary>
        ///     Gets or sets a value indicating whether the last octet value is focused
        /// </summary>
        /// <value>
        ///     <c>true</c> if the last octet value is focused; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        ///     Requirement BR176
        /// </remarks>
        public bool IsPrivateNetworkLastOctetFocused
        {
            // Focus is delegated to the validation property so SetFocus can drive the spinner
            // through binding.
            get => m_privateNetworkLastOctet.IsFocused;
            set => m_privateNetworkLastOctet.IsFocused = value;
        }

        /// <summary>
        ///     Gets or sets the last octet value.
        /// </summary>
        /// <value>
        ///     The last octet value.
        /// </value>
        /// <remarks>
        ///     Requirement BR176
        /// </remarks>
        public int? PrivateNetworkLastOctet
        {
            get => m_viewModel.PrivateNetworkLastOctet;
            set
            {
                // The validation property is updated before the view model so validation sees the
                // new value as soon as the view model raises its change.
                m_privateNetworkLastOctet.Value = value;
                m_viewModel.PrivateNetworkLastOctet = value;

                // Marks the view dirty after both copies hold the new value.
                PropertyDirty();
            }

        }

        /// <summary>
        ///     Gets or sets the last octet error message.
        /// </summary>
        /// <value>
        ///     The last octet error message.
        /// </value>
        /// <remarks>
        ///     Requirement BR176
        /// </remarks>
        public string PrivateNetworkLastOctetErrorMessage
        {
            get => m_privateNetworkLastOcteErrorMessage.ErrorMessage;
            set => m_privateNetworkLastOcteErrorMessage.ErrorMessage = value;
        }

        /// <summary>
        ///     Gets the minimum spinner boundary.
        /// </summary>
        /// <value>
        ///     The minimum spinner boundary.
        /// </value>
        public int MinNumber => m_minNumber;

        /// <summary>
        ///     Gets the maximum spinner boundary.
        /// </summary>
        /// <value>
        ///     The maximum spinner boundary.
        /// </value>
        public int MaxNumber => m_maxNumber;

        /// <summary>
        ///     Gets or sets the value of the first three octets
        /// </summary>
        /// <value>
        ///     The first three octets.
        /// </value>
        /// <remarks>
        ///     Requirement BR176
        /// </remarks>
        public string FirstThreeOctets { get; set; }

        /// <summary>
        ///     Gets the full IP address.
        /// </summary>
        /// <value>
        ///     The read only address value.
        /// </value>
        /// <remarks>
        ///     Requirement BR176
        /// </remarks>
        public string ReadOnlyAddressValue => FirstThreeOctets + PrivateNetworkLastOctet.ToString();

        /// <summary>
        ///     Gets a value indicating whether the user interface should be enabled based upon whether ethernet is enabled on the view model
        /// </summary>
        public bool IsPrivateAddressEnabled => m_viewModel.IsEthernetEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultPrivateNetworkView"/> class.
        /// </summary>
        /// <param name="ethernetAddressViewModel">The ethernet address ViewModel.</param>
        /// <param name="eventScopes">The event scopes.</param>
        /// <param name="frameworkModalEventScope">The framework modal event scope.</param>
        public DefaultPrivateNetworkView(PresentationModels.ViewModels.IEthernetAddressViewModel ethernetAddressViewModel, Utilities.EventAggregator.IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            // InitializeComponent runs first so the named parts exist before DataContext is set
            // and bindings resolve.
            InitializeComponent();
            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;
            // The view binds to itself; the XAML reads MinNumber, MaxNumber and the octet from
            // this class, not from the view model.
            DataContext = this;
            m_viewModel = ethernetAddressViewModel;
            // The view starts read-only, which also lets HasValidationErrors skip checks while
            // ethernet is disabled.
            IsReadOnly = true;
            FirstThreeOctets = Properties.Resources.FirstThreeOctets;
            var rules = m_viewModel.Rules;

            // Spinner bounds come from the view model's bounds rule for the same property name, so
            // spinner limits and validation limits agree.
            m_minNumber = rules.GetBoundsRuleLimit<int>("PrivateNetworkLastOctet", Bounds.Min);
            m_maxNumber = rules.GetBoundsRuleLimit<int>("PrivateNetworkLastOctet", Bounds.Max);

            // The property name must match the rule key used for the bounds above, or validation
            // and limits diverge.
            m_privateNetworkLastOctet = CreateNewProperty<int?>("PrivateNetworkLastOctet", value => m_viewModel.PrivateNetworkLastOctet = value, rules, m_viewModel.PrivateNetworkLastOctet, true);
            m_privateNetworkLastOcteErrorMessage = m_privateNetworkLastOctet.AddControlErrorRule(
                           errorMessage => new Utilities.Result("log text", "Invalid Address", errorMessage));

            // Subscribed last so no change notification arrives before the fields above are
            // assigned.
            m_viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }


        /// <summary>
        ///     Determines whether the UI has validation errors.
        /// </summary>
        /// <remarks>
        ///     Requirement BR176
        /// </remarks>
        public override bool HasValidationErrors()
        {
            // A read-only view with ethernet disabled reports no errors, whatever the octet holds.
            if (IsReadOnly && !IsPrivateAddressEnabled)
            {
                return false;
            }
            // Silent validation updates the error state without showing messages to the user.
            m_privateNetworkLastOctet.PerformValidation(ValidationOptionsExtended.Full);
            return m_privateNetworkLastOctet.HasErrors;
        }

        /// <summary>
        ///     Sets the focus to the appropriate control in the derived control class.
        /// </summary>
        /// <remarks>
        ///     Requirement BR176
        /// </remarks>
        public override void SetFocus()
        {
            IsPrivateNetworkLastOctetFocused = true;
            // Raised explicitly because IsPrivateNetworkLastOctetFocused is a plain property with
            // no change notification of its own.
            RaisePropertyChanged("IsPrivateNetworkLastOctetFocused");
        }

        /// <summary>
        ///     Called when [view model changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any view model property change, not only the octet, marks the view dirty and
            // refreshes the bound values.
            PropertyDirty();
            RaisePropertyChanged("PrivateNetworkLastOctet");
            RaisePropertyChanged("ReadOnlyAddressValue");
            RaisePropertyChanged("IsPrivateAddressEnabled");
        }
    }
}
