/*
 * Extends the name view model with Ethernet address editing: a nullable IP address, a chosen
 * Ethernet type from a read-only list, and enabled and NAT support flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using LORLEVEX.Utilities;

using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IEthernetAddressViewModel : INameViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Nullable, so an unset octet is distinct from zero.
        /// </summary>
        Int32? PrivateNetworkLastOctet { get; set; }

        IPv4Address? IPAddress { get; set; }

        Datum<EthernetType> SelectedEthernetValue { get; set; }

        Boolean IsEthernetEnabled { get; }

        IReadOnlyCollection<Datum<EthernetType>> AvailableEthernetTypes { get; }
        bool IsNatAddressSupported { get; }
    }
}
