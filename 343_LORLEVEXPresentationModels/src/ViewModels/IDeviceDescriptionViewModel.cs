/*
 * Contract for an editable device description, plus a flag for whether editing it is enabled.
 */
using System;

using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IDeviceDescriptionViewModel : IDataComponentViewModel
    {
        String DeviceDescription { get; set; }

        Boolean IsDescriptionEnabled { get; }
    }
}
