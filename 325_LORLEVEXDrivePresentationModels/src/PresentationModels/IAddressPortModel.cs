using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// The AddressPort interface
    /// </summary>
    public interface IAddressPortModel : IPort, IOnline, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value indicating whether this instance is comm module.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is comm module; otherwise, <c>false</c>.
        /// </value>
        bool IsCommModule { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is EtherNet module.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is EtherNet module; otherwise, <c>false</c>.
        /// </value>
        bool IsEtherNetCommModule { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is connected module.
        /// </summary>
        bool IsConnectedCommModule { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is manual configure.
        /// </summary>
        bool? IsManuallyConfigure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is BOOTP.
        /// </summary>
        bool? IsBOOTP { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is DHCP.
        /// </summary>
        bool? IsDHCP { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is switches.
        /// </summary>
        bool IsSwitches { get; }

        /// <summary>
        /// Gets the address source actual.
        /// </summary>
        IPNodeAddressSource AddressSourceActual { get; }

        /// <summary>
        /// Gets or sets the module IP address.
        /// </summary>
        IPv4Address ModuleIPAddress { get; set; }

        /// <summary>
        /// Gets or sets the subnet mask.
        /// </summary>
        IPv4Address SubnetMask { get; set; }

        /// <summary>
        /// Gets or sets the gateway address.
        /// </summary>
        IPv4Address GatewayAddress { get; set; }

        /// <summary>
        /// Gets or sets the node address.
        /// </summary>
        int NodeAddress { get; set; }

        /// <summary>
        /// Gets the module IP address actual.
        /// </summary>
        IPv4Address ModuleIPAddressActual { get; }

        /// <summary>
        /// Gets the subnet mask actual.
        /// </summary>
        IPv4Address SubnetMaskActual { get; }

        /// <summary>
        /// Gets the gateway address actual.
        /// </summary>
        IPv4Address GatewayAddressActual { get; }

        /// <summary>
        /// Gets the node address actual.
        /// </summary>
        int NodeAddressActual { get; }

        /// <summary>
        /// Gets or sets a value whether to show copy address warning through presentation models.
        /// </summary>
        bool ShowCopyAddressWarning { get; set; }

        /// <summary>
        /// Gets or sets the can edit property.
        /// </summary>
        bool IsModuleIPEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether can write.
        /// </summary>
        bool CanWrite { get; set; }

        /// <summary>
        /// Sets the config from actual.
        /// </summary>
        Task<Result> SetConfigFromActual();

        /// <summary>
        /// Gets the available indices.
        /// </summary>
        IEnumerable<int> AvailableIndices { get; }

        /// <summary>
        /// Starts the updates.
        /// </summary>
        void StartUpdates();

        /// <summary>
        /// Stops the updates.
        /// </summary>
        void StopUpdates();
    }
}
