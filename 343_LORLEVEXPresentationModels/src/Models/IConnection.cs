using LORLEVEX.Model;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// A single named connection. It tracks dirty state, and its packet interval is a model of its
    /// own that can be replaced.
    /// </summary>
    public interface IConnection : IName, IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel, IDirtyState
    {
        /// <summary>
        /// Gets or sets the requested packet interval
        /// </summary>
        IRequestedPacketInterval RequestedPacketInterval { get; set; }
    }
}
