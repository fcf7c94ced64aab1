using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Packet interval. RpiIncrementValue is the step used to round the value up or down.
    /// </summary>
    public interface IRequestedPacketInterval : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel
    {
        /// <summary>
        /// Gets the increment value to be able to roll up or down the RpiValue into nice multiples
        /// </summary>
        double RpiIncrementValue { get; }

        /// <summary>
        /// Gets if the feature is enabled.
        /// </summary>
        bool IsFeatureEnabled { get; }

        /// <summary>
        /// Gets or sets the Interval Data.
        /// </summary>
        IIntervalData IntervalData { get; set; }
    }
}
