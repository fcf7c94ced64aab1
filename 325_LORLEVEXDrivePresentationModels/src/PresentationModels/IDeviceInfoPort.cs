using LORLEVEX.PresentationModels.Models;
using System.ComponentModel;
using LORLEVEX.Utilities.WPF;
using System.Collections.Generic;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Represents device info port
    /// </summary>
    public interface IDeviceInfoPort : IPort, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the tree details.
        /// </summary>
        NotifyTaskChanged<List<object>> TreeDetails { get; }
    }
}
