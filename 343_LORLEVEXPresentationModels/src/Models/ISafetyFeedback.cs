/*
 * Lists safety feedback devices with one selected, and describes each device by product code,
 * catalog number and available ports.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    public interface ISafetyFeedback : INotifyPropertyChanged, IValidationRulesSource
    {
        /// <summary>
        /// An ObservableCollection, so bound views see devices as they are added or removed.
        /// </summary>
        ObservableCollection<ISafetyFeedbackDevice> Devices { get; }
        ISafetyFeedbackDevice SelectedDevice { get; set; }
        bool IsControllerOnline { get; }
    }

    public interface ISafetyFeedbackDevice
    {
        int ProductCode { get; }
        string CatalogNumber { get; }
        IReadOnlyList<byte> AvailablePorts { get; }
    }
}
