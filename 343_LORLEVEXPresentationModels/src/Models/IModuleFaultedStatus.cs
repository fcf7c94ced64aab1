using System.ComponentModel;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Read-only text describing the module's fault.
    /// </summary>
    public interface IModuleFaultedStatus : INotifyPropertyChanged, IValidationRulesSource
    {
        /// <summary>
        /// Gets the module fault text.
        /// </summary>
        string ModuleFault { get; }
    }
}
