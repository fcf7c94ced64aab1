using System.Collections.Generic;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Groups one peripheral model per port; IsSupported tells whether the device takes part at
    /// all.
    /// </summary>
    public interface IDynamicPeripherals : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel
    {
        List<IDynamicPeripheral> DynamicPeripherals { get; }

        /// <summary>
        /// Gets if a Device is supported
        /// </summary>
        bool IsSupported { get; }
    }
}
