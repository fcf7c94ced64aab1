using System.Collections.Generic;
using System.ComponentModel;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Status lines keyed by port number.
    /// </summary>
    public interface IMultiDeviceStatus : INotifyPropertyChanged, ILiveUpdates
    {
        /// <summary>
        /// Gets the status lines for each port as a <see cref="IFeedbackStatusPort"/>, keyed on the port number.
        /// </summary>
        IDictionary<int, IFeedbackStatusPort> PortDictionary { get; }

        /// <summary>
        /// Gets if the device is online.
        /// </summary>
        bool IsOnline { get; }
    }
}
