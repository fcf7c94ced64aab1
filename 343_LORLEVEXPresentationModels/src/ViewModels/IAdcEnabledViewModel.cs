using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    /// <summary>
    /// View model exposing the automatic device configuration flag.
    /// </summary>
    public interface IAdcEnabledViewModel : IDataComponentViewModel
    {
        /// <summary>
        /// Gets adc is enabled.
        /// </summary>
        bool IsAdcEnabled { get; }
    }
}
