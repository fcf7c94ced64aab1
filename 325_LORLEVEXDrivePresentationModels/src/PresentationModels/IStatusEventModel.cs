using System.Collections.ObjectModel;
using System.ComponentModel;
using LORLEVEX.Utilities;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Represents a status event model.
    /// </summary>
    public interface IStatusEventModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value indicating whether this instance is clear queue visible.
        /// </summary>
        bool IsClearQueueVisible { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is clear status visible.
        /// </summary>
        bool IsClearStatusVisible { get; }

        /// <summary>
        /// Gets the event entry models.
        /// </summary>
        ObservableCollection<IEventEntryModel> EventEntryModels { get; }

        /// <summary>
        /// Gets the status.
        /// </summary>
        string Status { get; }

        /// <summary>
        /// Gets the type of the status event.
        /// </summary>
        string StatusEventType { get; }

        /// <summary>
        /// Gets the trip instance.
        /// </summary>
        string TripInstance { get; }

        /// <summary>
        /// Gets a value indicating whether [is status supported].
        /// </summary>
        bool IsStatusSupported { get; }

        /// <summary>
        /// Gets a value indicating whether [is trip instance supported].
        /// </summary>
        bool IsTripInstanceSupported { get; }

        /// <summary>
        /// Clears the queue asynchronously.
        /// </summary>
        void ClearQueue();

        /// <summary>
        /// Clears the status asynchronously.
        /// </summary>
        void ClearStatus();

        /// <summary>
        /// Stops the updates.
        /// </summary>
        void StopUpdates();

        /// <summary>
        /// Starts the updates.
        /// </summary>
        void StartUpdates();
    }
}
