using System.Collections.ObjectModel;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Represents a status event port.
    /// </summary>
    public interface IStatusEventPort
    {
        /// <summary>
        /// Gets the name of the port.
        /// </summary>
        string PortName { get; }

        /// <summary>
        /// Gets the port number.
        /// </summary>
        int PortNumber { get; }

        /// <summary>
        /// Gets the status event models.
        /// </summary>
        ObservableCollection<IStatusEventModel> StatusEventModels { get; }

        /// <summary>
        /// Starts live updates of this port's status events.
        /// </summary>
        void EnableLiveUpdates();

        /// <summary>
        /// Stops them; call this when the view is hidden.
        /// </summary>
        void DisableLiveUpdates();
    }
}
