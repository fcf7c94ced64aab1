using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using System;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    /// <summary>
    /// This is the presentation model for the Rotation Status.
    /// </summary>
    /// <remarks>
    /// This class does *not* dispose itself of the underline data stream monitor, because doing so would break other
    /// presentation models which are using the data (the underline model is shared among multiple presentation models).
    /// </remarks>
    public class DirectionViewModel : NotifyPropertyChanged, ILiveUpdates
    {
        /// <summary>
        /// Shows forward until the first status update arrives.
        /// </summary>
        public bool IsForward { get; private set; } = true;

        private IStdDriveControlBarValue m_controlBar;
        private SingleUpdater m_commonStatusUpdater;

        /// <summary>
        /// Constructor for view model.
        /// </summary>
        /// <remarks>
        /// Normal view model construction, except that this view model also starts listening to the control io (this is continous
        /// because control iois not asynchronous)
        /// </remarks>
        /// <param name="controlBar">The control bar model.</param>
        public DirectionViewModel(IStdDriveControlBarValue controlBar)
        {
            // Store reference to control bar.
            m_controlBar = controlBar;

            // Synchronously start listening to control io.
            m_commonStatusUpdater = SingleUpdater.Create(controlBar.Manager.CommonStatus, System.Threading.Timeout.InfiniteTimeSpan, StatusBits_DataChanged);
            // Status reads at low message priority.
            m_commonStatusUpdater.MessagePriority = MessagePriority.Low;
        }

        // Monitor control io, to show when the device is pulling forward
        private void StatusBits_DataChanged(Utilities.Datum<StdDriveCommonStatuses> data, UpdateInfo info)
        {
            // Forward is true exactly when the commanded-forward bit is set in the status flags.
            IsForward = data.Value.HasFlag(StdDriveCommonStatuses.CommandForward);
            RaisePropertyChanged(nameof(IsForward));
        }

        /// <summary>
        /// Start receiving updates for this model.
        /// </summary>
        public void EnableUpdates()
        {
            // This live update continues throughout the control bar model's lifetime.
            m_commonStatusUpdater.UpdateInterval = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Stop receiving Updates for this model.
        /// </summary>
        public void DisableUpdates()
        {
            // An infinite interval stops polling without removing the updater, so EnableUpdates
            // can start it again.
            m_commonStatusUpdater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
        }
    }
}
