using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Device identity. ParentDevice is set only for an embedded axis drive and is otherwise
    /// expected to be null.
    /// </summary>
    public interface IDeviceIdentity : IName, IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel
    {
        /// <summary>
        /// Gets or sets the device description.
        /// </summary>
        string DeviceDescription { get; set; }

        /// <summary>
        /// Gets or sets the parent device for an embedded axis drive.
        /// </summary>
        IDeviceIdentity ParentDevice { get; set; }

        /// <summary>
        /// Gets if the device description is enabled.
        /// </summary>
        bool IsDescriptionEnabled { get; }
    }
}
