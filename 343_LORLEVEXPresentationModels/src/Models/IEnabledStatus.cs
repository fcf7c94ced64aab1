using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Single enable checkbox; IsFeatureEnabled controls whether it can be edited.
    /// </summary>
    public interface IEnabledStatus: IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel
    {
        /// <summary>
        /// Gets or sets value indicating whether A IsSelected
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets if the enabled status feature is enabled.
        /// </summary>
        bool IsFeatureEnabled { get; }
    }
}
