/*
 * Contract for NAT routing: a settable on or off flag, an optional IPv4 address, and whether the
 * view is enabled.
 */
using System;
using System.ComponentModel;

using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface INatAddressViewModel : IDataComponentViewModel, INotifyPropertyChanged
    {
        Boolean NATRoutingEnabled { get; set; }

        IPv4Address? Address { get; set; }

        Boolean IsNatRoutingViewEnabled { get; }
    }
}
