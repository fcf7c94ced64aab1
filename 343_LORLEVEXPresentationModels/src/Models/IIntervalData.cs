using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Interval is null when unset. Valid values lie between MinInterval and MaxInterval, with
    /// MinimumPrecision to MaximumPrecision decimal places.
    /// </summary>
    public interface IIntervalData: IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel
    {
        /// <summary>
        /// Gets or sets the polling interval
        /// </summary>
        double? Interval { get; set; }

        /// <summary>
        /// Gets the maximum interval
        /// </summary>
        double MaxInterval { get; }

        /// <summary>
        /// Gets the minimum interval
        /// </summary>
        double MinInterval { get; }

        /// <summary>
        /// Gets the minimum precision value or decimal places
        /// </summary>
        ushort MinimumPrecision { get; }

        /// <summary>
        /// Gets the maximum precision value or decimal places
        /// </summary>
        ushort MaximumPrecision { get; }
    }
}
