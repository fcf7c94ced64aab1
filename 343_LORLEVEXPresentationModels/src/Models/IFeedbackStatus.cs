using System.ComponentModel;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Live feedback status; refresh is switched with the ILiveUpdates methods.
    /// </summary>
    public interface IFeedbackStatus : ILiveUpdates, IOnline, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the feedback text.
        /// </summary>
        string FeedbackValue { get; }

        /// <summary>
        /// Gets the units text for <see cref="FeedbackValue"/>.
        /// </summary>
        string FeedbackUnits { get; }

        /// <summary>
        /// Gets the status text.
        /// </summary>
        string Status { get; }

        /// <summary>
        /// Gets if the device is faulted.
        /// </summary>
        bool IsFaulted { get; }
    }
}
