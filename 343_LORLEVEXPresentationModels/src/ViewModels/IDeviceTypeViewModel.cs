/*
 * Contract for a component view model that exposes a read-only device type string.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IDeviceTypeViewModel : IComponentViewModel
    {
        string DeviceType { get; }
    }
}
