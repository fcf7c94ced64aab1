/*
 * Merges the Ethernet, name and indexed address contracts into one view model and adds a read-only
 * NetworkAddressType.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface INetworkAddressViewModel : IDataComponentViewModel, IEthernetAddressViewModel, INameViewModel, IIndexedAddressViewModel
    {
        NetworkAddressType NetworkAddressType { get; }
    }
}
