using System.Drawing;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Holds the image shown for the device.
    /// </summary>
    public interface IDeviceImages : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel
    {
        /// <summary>
        /// Gets or sets the device image.
        /// </summary>
        Image DeviceImage { get; set; }

    }
}
