using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Exposes only visibility flags that decide which connection-format controls the screen shows.
    /// </summary>
    public interface IConnectionFormat : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel
    {
        /// <summary>
        /// Gets the IsParameterColumnVisible bool
        /// </summary>
        bool IsParameterColumnVisible { get; }

        /// <summary>
        /// Gets the IsModeSelectCbVisible bool
        /// </summary>
        bool IsModeSelectCbVisible { get; }

        /// <summary>
        /// Gets the IsConnectionCbVisible bool
        /// </summary>
        bool IsConnectionCbVisible { get; }

        /// <summary>
        /// Gets the IsDataFormatCbVisible bool
        /// </summary>
        bool IsDataFormatCbVisible { get; }

        /// <summary>
        /// Gets the IsDatalinkEnableVisible bool
        /// </summary>
        bool IsDatalinkEnableVisible { get; }
    }
}
