using System.Collections.Generic;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Collection of connection models; the whole collection can be replaced through the setter.
    /// </summary>
    public interface IConnections : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel
    {
        /// <summary>
        /// Gets or sets the connections.
        /// </summary>
        ICollection<IConnection> Connections { get; set; }
    }
}
