using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using System.Collections.Generic;

namespace LORLEVEX.DrivePresentationModels.ViewModels
{
    /// <summary>
    /// Represents a optional peripheral viewmodel to be added in the settings -> peripherals page.
    /// </summary>
    public interface IOptionalPeripheralViewModel : IDataComponentViewModel, IDirtyState
    {
        /// <summary>
        /// Set from OptionalPeripheralItems.
        /// </summary>
        string SelectedOptionalPeripheralItem { get; set; }

        /// <summary>
        /// Choices offered for the optional peripheral.
        /// </summary>
        List<string> OptionalPeripheralItems { get; }

        /// <summary>
        /// When false, the selection is not editable.
        /// </summary>
        bool IsOptionalPeripheralEnabled { get; }
    }
}
