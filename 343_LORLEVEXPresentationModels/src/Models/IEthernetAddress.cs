using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Values are fixed by number; zero means the type was not recognized and has no display name.
    /// </summary>
    public enum EthernetType
    {
        /// <summary>
        /// Type was not recognized.
        /// </summary>
        NotRecognized = 0,

        /// <summary>
        /// Private network type.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "PrivateNetwork")]
        PrivateNetwork = 1,

        /// <summary>
        /// IP address type.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "IPAddress")]
        IPAddress = 2,

        /// <summary>
        /// Host name type.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "HostName")]
        HostName = 3,

        /// <summary>
        /// Point-to-point link type; the advanced Ethernet page offers no NAT address for it.
        /// </summary>
        PointToPoint = 4,

        /// <summary>
        /// Custom address type; the advanced Ethernet page offers no NAT address for it.
        /// </summary>
        Custom = 5,
    }

    /// <summary>
    /// Address editor. Only the field matching the selected type holds a value:
    /// PrivateNetworkLastOctet for a private network, IPAddress for a static IP, and each is null
    /// otherwise.
    /// </summary>
    public interface IEthernetAddress : IAddress, IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel, INotifyPropertyChanged, IName
    {
        /// <summary>
        /// Gets or sets the private network last octet for a private network address. Null when not a private network address.
        /// </summary>
        int? PrivateNetworkLastOctet { get; set; }

        /// <summary>
        /// Gets or sets the static IPv4 address for a static IP address. Null when not a static IP address.
        /// </summary>
        IPv4Address? IPAddress { get; set; }

        /// <summary>
        /// Gets the available ethernet types.
        /// </summary>
        IReadOnlyCollection<Datum<EthernetType>> AvailableEthernetTypes { get; }

        /// <summary>
        /// Ges or sets the Selectedethernet type.
        /// </summary>
        Datum<EthernetType> SelectedEthernetValue { get; set; }

        /// <summary>
        /// Gets if private network mode is supported.
        /// </summary>
        bool IsNatAddressSupported { get; }

        /// <summary>
        /// Gets the IsEthernetAddressEnabled bool
        /// </summary>
        bool IsEthernetAddressEnabled { get; }
    }
}
