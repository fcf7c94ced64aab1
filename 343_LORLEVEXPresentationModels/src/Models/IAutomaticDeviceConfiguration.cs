using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Model behind the automatic device configuration setting, which the screen only reads.
    /// </summary>
    public interface IAutomaticDeviceConfiguration : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel
    {
        /// <summary>
        /// Gets the property to configure feature to be enable Automatic Device Configuration
        /// </summary>
        bool IsAdcEnabled { get; }
    }
}
