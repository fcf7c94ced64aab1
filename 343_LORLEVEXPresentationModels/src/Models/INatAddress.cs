using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.ComponentModel;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// NAT address. Address is null when the address is not a NAT address.
    /// </summary>
    public interface INatAddress : IAddress, IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the current IP address for a network address translated address. Null when not a NAT address and
        /// expected to be enclosed in a AddressResult.
        /// </summary>
        IPv4Address? Address { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether routing is enabled on a network address translated address.
        /// </summary>
        bool NATRoutingEnabled { get; set; }

        /// <summary>
        /// Gets if the NAT address is enabled.
        /// </summary>
        bool IsNatAddressEnabled { get; }
    }
}
