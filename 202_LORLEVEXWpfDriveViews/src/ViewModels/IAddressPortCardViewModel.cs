namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System.Collections.Generic;
    using System.Windows.Input;
    using DrivePresentationModels.PresentationModels;
    using LORLEVEX.Utilities;

    /// <summary>
    /// AddressPortCard for each port.  
    /// </summary>
    public interface IAddressPortCardViewModel
    {
        /// <summary>
        /// Indicates if the hardware comm module is Ethernet. If yes, Addresing is not supported. Instead of using dials, modules have their own IP address. 
        /// </summary>
        bool IsEtherNetCommModule { get; }

        /// <summary>
        /// Checkbox value to be set if module's data entry is 'Manually Configure'.
        /// </summary>
        bool? IsManuallyConfigureChecked { set; get; }

        /// <summary>
        /// Checkbox value to be set if module's data entry is 'BOOTP'.
        /// </summary>
        bool? IsBOOTPChecked { set; get; }

        /// <summary>
        /// Checkbox value to be set if module's data entry is 'DHCP'.
        /// </summary>
        bool? IsDHCPChecked { set; get; }

        /// <summary>
        /// Indicates if the module is not Switches.
        /// </summary>
        bool IsNotSwitches { get; }

        /// <summary>
        /// Gets the actual Address source.
        /// </summary>
        IPNodeAddressSource AddressSourceActual { get; }

        /// <summary>
        /// Gets or sets the IP Address. 
        /// If write permission is present, textbox is displayed for input.
        /// else text is displayed.
        /// </summary>
        IPv4Address ModuleIPAddress { get; set; }

        /// <summary>
        /// Gets or sets the Subnet Mask.
        /// If write permission is present, textbox is displayed for input.
        /// else text is displayed.
        /// </summary>
        IPv4Address SubnetMask { get; set; }

        /// <summary>
        /// Gets or sets the Gateway Address.
        /// If write permission is present, textbox is displayed for input.
        /// else text is displayed.
        /// </summary>
        IPv4Address GatewayAddress { get; set; }

        /// <summary>
        /// Gets or sets the Address Switch's Node Address.
        /// If write permission is present, dropdown is displayed for selection.
        /// else text is displayed.
        /// </summary>
        int NodeAddress { get; set; }

        /// <summary>
        /// Gets the IP Address actual value.
        /// </summary>
        string ModuleIPAddressActual { get; }

        /// <summary>
        /// Gets the Subnet Mask actual value.
        /// </summary>
        string SubnetMaskActual { get; }

        /// <summary>
        /// Gets the Gateway Address actual value.
        /// </summary>
        string GatewayAddressActual { get; }

        /// <summary>
        /// Gets the Address Switch's Node Address actual value.
        /// </summary>
        int NodeAddressActual { get; }

        /// <summary>
        /// Indicates if the write permission is present. 
        /// </summary>
        bool CanWrite { get; }

        /// <summary>
        /// Gets or sets the Show Details command (to view the Address information details that are reported from the modules).
        /// </summary>
        ICommand ShowDetails { get; set; }

        /// <summary>
        /// Set the Configured values(Module's data entry) from Actual values(Received from Module).
        /// </summary>
        System.Threading.Tasks.Task<Result> SetConfigFromActual();

        /// <summary>
        /// Verifies if there is any mismatch between Module's data entry and Actual values(Received from Module).
        /// </summary>
        void VerifyIfIPMismatch();

        /// <summary>
        /// Verifies if there is any mismatch between Module's Node address's data entry and Actual values(Received from Module).
        /// </summary>
        void VerifyIfNodeMismatch();

        /// <summary>
        /// Gets the address switch's node address.
        /// </summary>
        IEnumerable<int> AvailableIndices { get; }

        /// <summary>
        /// Sets the Show Details Command.
        /// </summary>
        void PageLoadedEvent();

        /// <summary>
        /// Reset the Show Details Command.
        /// </summary>
        void PageUnLoadedEvent();

        #region INotifyPropertyChangedMethods
        ///// <summary>
        ///// Gets the gateway address.
        ///// </summary>
        void GetGatewayAddressFromModel();

        ///// <summary>
        ///// Sends the gateway address.
        ///// </summary>
        void SendGatewayAddressToModel();

        ///// <summary>
        ///// Gets the module IP Address.
        ///// </summary>
        void GetModuleAddressFromModel();

        ///// <summary>
        ///// Sends the module IP address.
        ///// </summary>
        void SendModuleAddressToModel();

        ///// <summary>
        ///// Gets the subnet mask IP address.
        ///// </summary>
        void GetSubnetAddressFromModel();

        ///// <summary>
        ///// Sends the subnet mask IP address.
        ///// </summary>
        void SendSubnetAddressToModel();

        #endregion

        /// <summary>
        /// This returns the validation outcome for the named property, such as ModuleIPAddress,
        /// SubnetMask, GatewayAddress or NodeAddress, as a Result rather than throwing.
        /// </summary>
        Result GetValidationError(string propertyName);
    }
}
