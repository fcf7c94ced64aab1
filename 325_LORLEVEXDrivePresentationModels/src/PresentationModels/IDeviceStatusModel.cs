using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using LORLEVEX.Utilities;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Represents a device status model.
    /// </summary>
    public interface IDeviceStatusModel
    {
        /// <summary>
        /// Gets a value indicating whether this instance is online.
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// Gets the status event ports.
        /// </summary>
        ObservableCollection<IStatusEventPort> StatusEventPorts { get; }

        /// <summary>
        /// Raised when IsOnline changes.
        /// </summary>
        event EventHandler<EventArgs> OnlineStateChanged;

        /// <summary>
        /// Resets the device asynchronously.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        Task<Result> ResetDevice(int portNumber);

        /// <summary>
        /// Gets a value indicating whether this instance is reset supported.
        /// </summary>
        /// <param name="portNumber">The port number</param>
        bool GetIsResetSupported(int portNumber);

        /// <summary>
        /// Gets a value indicating whether this instance is reset supported.
        /// </summary>
        bool GetIsResetSupported();
    }
}
