/*
 * Contract for a data component view model that exposes a read-only device image.
 */
using System.Drawing;

using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IDeviceImageViewModel : IDataComponentViewModel
    {
        Image DeviceImage { get; }
    }
}
