namespace LORLEVEX.WpfDriveViews.Components
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using Framework.Interfaces;
    using LORLEVEX.DrivePresentationModels.PresentationModels;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.EventAggregator;
    using LORLEVEX.Utilities.WPF;
    using ViewModels;
    using Properties;

    /// <summary>
    /// Interaction logic for AddressDetailsDialog.xaml
    /// </summary>
    public partial class AddressDetailsDialog : UserControl, IUDCModalDialog, IUDCHelp
    {
        private IEventScopes m_eventScopes;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressDetailsDialog"/> class.
        /// </summary>     
        public AddressDetailsDialog(IAddressPortCardViewModel addressPortViewModel, IEventScopes eventScopes)
        {
            InitializeComponent();
            m_eventScopes = eventScopes;
            AddressPortViewModel = addressPortViewModel;
            // The dialog is its own DataContext, so the XAML binds HeaderText, ShowSetConfigButton
            // and AddressPortViewModel.* directly.
            DataContext = this;
            SetConfiguredValues = new RelayCommand(SetConfiguredValuesFromActual);
            // The header is computed once from the actual address source, so later changes to that
            // source do not update it.
            SetHeaderText();
            DialogContent = this;
            DialogTitle = Properties.Resources.AddressPage_Details_Title;

        }

        public IAddressPortCardViewModel AddressPortViewModel { get; set; }

        public ICommand SetConfiguredValues { get; set; }

        /// <summary>
        /// Gets the content of this dialog.
        /// </summary>
        public UserControl DialogContent { get; set; }

        /// <summary>
        /// Gets the title in this dialog.
        /// </summary>
        public string DialogTitle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog commits its changes immediately.
        /// </summary>
        public bool IsImmediateCommitDialog { get; set; }

        /// <summary>
        /// This is computed on each read and raises no change notification, so the button
        /// visibility reflects the state at binding time.
        /// </summary>
        public bool ShowSetConfigButton { get { return GetSetConfigButtonVisibility(); } } 

        /// <summary>
        /// Gets or sets the submit command. Has to Use DialogServices.
        /// </summary>
        public ICommand SubmitCommand { get; set; }

        /// <summary>
        /// Gets the header text that is displayed.
        /// </summary>
        public string HeaderText { get; set; }


        /// <summary>
        /// Gets the value for the help topic(source) for this dialog.
        /// </summary>
        public string HelpTopic { get { return "DeviceDetails_Address_Details"; } }

        private void SetHeaderText()
        {
            // With a manual source, Ethernet modules get the manual header and other modules get
            // the copy-address header.
            if (AddressPortViewModel.AddressSourceActual == IPNodeAddressSource.Manual)
            {
                if (AddressPortViewModel.IsEtherNetCommModule)
                {
                    HeaderText = Properties.Resources.AddressPage_Details_Manual_HeaderText;
                }
                else
                {
                    HeaderText = Properties.Resources.AddressPage_CopyAddress_HeaderText;
                }
            }
            else if (AddressPortViewModel.AddressSourceActual == IPNodeAddressSource.BootP)
            {
                HeaderText = Properties.Resources.AddressPage_Details_BOOTP_HeaderText;
            }
            else if (AddressPortViewModel.AddressSourceActual == IPNodeAddressSource.DHCP)
            {
                HeaderText = Properties.Resources.AddressPage_Details_DHCP_HeaderText;
            }
            else if (AddressPortViewModel.AddressSourceActual == IPNodeAddressSource.Switches)
            {
                HeaderText = Properties.Resources.AddressPage_Details_Switches_HeaderText;
            }
            else
            {
                // An unrecognised source leaves the header empty rather than showing a wrong
                // message.
                HeaderText = string.Empty;
            }
        }

        /// <summary>
        /// Sets the textboxes to be display the actual modules values
        /// </summary>
        /// <param name="obj">The command parameter</param>
        private async void SetConfiguredValuesFromActual(object obj)
        {
            // The configured values are updated from the actual ones first. The mismatch checks
            // run only after success and after the user presses Ok.
            Task<Result> result = AddressPortViewModel.SetConfigFromActual();
            await result;
            if (result.Result.IsSuccess())
            {
                var message = new ImageStringMessage(Properties.Resources.AddressPage_SuccessHeader, Properties.Resources.AddressPage_SuccessText, MessageInputButtonData.GetOk());
                BasicMessageHelper.ShowMessageBox(message);
                if (message.Response == MessageInputButtons.OK)
                {
                    AddressPortViewModel.VerifyIfIPMismatch();
                    AddressPortViewModel.VerifyIfNodeMismatch();
                }
            }
            else
            {
                // On failure, the Result itself is shown as the error message.
                BasicMessageHelper.ShowMessageBox(new ErrorMessage(result.Result));
            }
        }

        public bool GetSetConfigButtonVisibility()
        {
            // The button is hidden when BOOTP or DHCP is checked, with a null checkbox counting as
            // unchecked, or when the module uses switches. Copying actual values applies only to
            // manual entry.
            if ((AddressPortViewModel.IsBOOTPChecked.HasValue && AddressPortViewModel.IsBOOTPChecked.Value) ||
                (AddressPortViewModel.IsDHCPChecked.HasValue && AddressPortViewModel.IsDHCPChecked.Value) ||
                (AddressPortViewModel.IsNotSwitches == false))
            {
                return false;
            }

            return true;
        }

    }
}
