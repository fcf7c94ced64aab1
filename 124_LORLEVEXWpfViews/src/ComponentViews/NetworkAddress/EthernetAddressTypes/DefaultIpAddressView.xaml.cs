using System;
using System.Windows;
using System.Windows.Automation;
using System.ComponentModel;

using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.ComponentViews.NetworkAddress.EthernetAddressTypes
{
    /// <summary>
    /// The default Ip address view.
    /// </summary>
    public partial class DefaultIpAddressView : ComponentUserControl
    {

        #region Fields

        /// <summary>
        /// The network address view model
        /// </summary>
        private IEthernetAddressViewModel m_viewModel;

        /// <summary>
        /// The IP address value.  This field provides data validation.
        /// </summary>
        private IValidationProperty<IPv4Address?> m_ipAddress;

        /// <summary>
        /// The IP address error message.
        /// </summary>
        private ControlErrorMessage<IPv4Address?> m_ipAddressErrorMessage;

        /// <summary>
        /// Gets or sets the AutomationName value.
        /// </summary>
        /// <value>The AutomationName value.</value>
        public string AutomationName { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DefaultIpAddressView class.
        /// </summary>
        /// <param name="ethernetAddressViewModel">The network address view model associated with this view.</param>
        public DefaultIpAddressView(IEthernetAddressViewModel ethernetAddressViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();

            this.EventScopes = eventScopes;
            this.FrameworkModalEventScope = frameworkModalEventScope;

            this.m_viewModel = ethernetAddressViewModel;
            this.DataContext = this;
            this.IsReadOnly = true;

            // The fixed automation id lets UI automation find this IP address box by the id given
            // here.
            this.AutomationName = "IdentityPage_TextBox_EthernetIPAddress";

            //// IP address value
            m_ipAddress = CreateNewProperty<Nullable<IPv4Address>>(
                "IPAddress",
                ipAddress => { this.m_viewModel.IPAddress = ipAddress; },
                this.m_viewModel.Rules,
                this.m_viewModel.IPAddress,
                false);

            // Any control-level error on the IP address is reported with the message "Invalid
            // Address".
            m_ipAddressErrorMessage = m_ipAddress.AddControlErrorRule(e => new Result(
                    "log text",
                    "Invalid Address",
                    e));

            // The view model event is hooked last, after the validation property and error rule
            // exist.
            this.m_viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Any time there's a new value assigned to the ViewModel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // In the event a property is modified we need to fully recreate the m_ipAddress property.
            m_ipAddress = CreateNewProperty<Nullable<IPv4Address>>(
                "IPAddress",
                ipAddress => { this.m_viewModel.IPAddress = ipAddress; },
                this.m_viewModel.Rules,
                this.m_viewModel.IPAddress,
                false);

            m_ipAddressErrorMessage = m_ipAddress.AddControlErrorRule(e => new Result(
                    "log text",
                    "Invalid Address",
                    e));

            // Any view model property change marks the view dirty, even when the IP address itself
            // did not change.
            this.PropertyDirty();

            this.RaisePropertyChanged("IPAddress");
            this.RaisePropertyChanged("IsIPAddressEnabled");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Checks for whether the view has validation errors
        /// </summary>
        /// <returns>True if errors are present, false otherwise</returns>
        public override bool HasValidationErrors()
        {
            // If the address is read only and the address fields are disabled, there isn't a need for validation
            if (IsReadOnly == true && IsIPAddressEnabled == false)
            {
                // A read-only view with Ethernet disabled cannot be edited, so it never reports
                // errors.
                return false;
            }
            else
            {
                // Forcing error display shows the message even if the user never touched the
                // field.
                m_ipAddress.PerformValidation(LORLEVEX.Utilities.WPF.ValidationOptionsExtended.Full);
                // Only the IP address property's errors count here, unlike the name view, which
                // returns the base error state.
                return m_ipAddress.HasErrors;
            }
        }

        /// <summary>
        /// Sets the focus on a particular text box in the view
        /// </summary>
        public override void SetFocus()
        {
            // IsIPAddressFocused is a plain property, so the notification makes the binding
            // re-read it.
            this.IsIPAddressFocused = true;
            this.RaisePropertyChanged("IsIPAddressFocused");
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets whether the IP Address text box has focus.
        /// <value>
        /// true if the IpAddress text box has focus, false if it doesn't.
        /// </value>
        public bool IsIPAddressFocused
        {
            get { return m_ipAddress.IsFocused; }
            set { m_ipAddress.IsFocused = value; }
        }

        /// <summary>
        /// Gets or sets the IP address value.
        /// </summary>
        /// <value>The IP address value.</value>
        public Nullable<IPv4Address> IPAddress
        {
            get
            {
                return m_viewModel.IPAddress;
            }
            set
            {
                // A null address is ignored, so clearing the field leaves the last value in both
                // the validation property and the view model.
                if (value.IsNull())
                {
                    return;
                }
                // The validation property is updated before the view model so it validates the
                // value being stored.
                m_ipAddress.Value = value;
                m_viewModel.IPAddress = value;
                this.PropertyDirty();
            }
        }

        /// <summary>
        /// Gets or sets the IP address error message.
        /// </summary>
        /// <value>The error message.</value>
        public string IPAddressErrorMessage
        {
            get
            {
                return m_ipAddressErrorMessage.ErrorMessage;
            }
            set
            {
                // Equal values and null-versus-empty are treated as no change, so the stored
                // message is not rewritten needlessly.
                if (value == m_ipAddressErrorMessage.ErrorMessage || value.IsNullOrEmpty() && m_ipAddressErrorMessage.ErrorMessage.IsNullOrEmpty())
                {
                    return;
                }
                m_ipAddressErrorMessage.ErrorMessage = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the IP Address text box should
        /// be enabled.
        /// </summary>
        /// <value>
        /// true if the IP address text box should be enabled, false if it 
        /// should be disabled.
        /// </value>
        public bool IsIPAddressEnabled
        {
            get
            {
                // The IP address field follows the view model's Ethernet enabled flag.
                return m_viewModel.IsEthernetEnabled;
            }
        }
        #endregion
    }
}
