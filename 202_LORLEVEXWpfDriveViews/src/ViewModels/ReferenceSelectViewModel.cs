using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using System;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    /// <summary>
    /// This viewmodel controls the reference feedback system of the control bar; the presentation model logic handles
    /// displaying the feedback information when not controlling, and allows control of the system while controlling.
    /// </summary>
    public class ReferenceSelectViewModel : NotifyDataErrorInfo, ILiveUpdates
    {
        /// <summary>
        /// Get Reference minimum value.
        /// </summary>
        public double ReferenceMinimum { get => m_controlIo.Reference.MinimumScaledValue.Data.Value; }

        /// <summary>
        /// Get reference minimum value in string format.
        /// </summary>
        public string ReferenceMinimumText { get => m_controlIo.Reference.MinimumScaledValue.Data.String; }

        /// <summary>
        /// Get reference maximum vlaue.
        /// </summary>
        public double ReferenceMaximum { get => m_controlIo.Reference.MaximumScaledValue.Data.Value; }

        /// <summary>
        /// Get reference maximum value in string format.
        /// </summary>
        public string ReferenceMaximumText { get => m_controlIo.Reference.MaximumScaledValue.Data.String; }

        /// <summary>
        /// Get or set the current reference valuue.
        /// </summary>
        public double ReferenceValue
        {
            get => m_controlIo.Reference.ScaledValue.Data.Value;
            // The write runs without waiting; failures are only observed, and the displayed value
            // changes only on the next reference update.
            set => m_controlIo.Reference.ScaledValue.WriteAsync(value).ObserveException();
        }

        /// <summary>
        /// Get or set the reference value in string format.
        /// </summary>
        public string ReferenceValueText
        {
            get => m_controlIo.Reference.ScaledValue.Data.String;
            // Text goes through the model's parsing; a failed write is shown as an error message
            // instead of being thrown.
            set => SetReferenceValueText(value);
        }

        /// <summary>
        /// Get the feedback value in numeric format.
        /// </summary>
        public double FeedbackValue { get => m_controlIo.Feedback.ScaledValue.Data.Value; }

        // The Control IO model which this presentation model is acting on.
        private IStdDriveControlIoClass m_controlIo;

        // The bracket (that is binding object) between the control io and control bar data models.
        private IStdDriveControlBarValue m_controlBar;

        // Live Update class for getting the feedback data from the drive.
        private SingleUpdater m_feedbackUpdater;

        // Live Update class for getting the reference data from the drive.
        private SingleUpdater m_referenceUpdater;

        // Live Update class for getting the range limits from the drive.
        private MultiUpdater m_limitsUpdater;

        /// <summary>
        /// Create the control bar's reference selection view model.
        /// </summary>
        /// <param name="controlIo">The control io model.</param>
        public ReferenceSelectViewModel(IStdDriveControlIoClass controlIo)
        {
            m_controlIo = controlIo;
            m_controlBar = m_controlIo.ControlBar;

            // Create a feedback updater
            m_feedbackUpdater = SingleUpdater.Create(controlIo.Feedback.ScaledValue, System.Threading.Timeout.InfiniteTimeSpan, FeedbackUpdated);
            // Feedback reads at low message priority; reference reads keep the default.
            m_feedbackUpdater.MessagePriority = MessagePriority.Low;

            // Create a reference value updater.
            m_referenceUpdater = SingleUpdater.Create(controlIo.Reference.ScaledValue, System.Threading.Timeout.InfiniteTimeSpan, ReferenceUpdated);

            // Create a limits updater (two items)
            m_limitsUpdater = new MultiUpdater(controlIo.Node);
            // Limits are never polled on a schedule; this handler runs only when other reads
            // update them.
            m_limitsUpdater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
            m_limitsUpdater.Items.Add(controlIo.Reference.MinimumScaledValue);
            m_limitsUpdater.Items.Add(controlIo.Reference.MaximumScaledValue);
            m_limitsUpdater.Update += LimitsUpdater_Update;
        }

        // Set (Write) the reference value.
        private async void SetReferenceValueText(string referenceText)
        {
            // Awaited inside an async void method, so the error box is the only place a failure
            // shows up.
            var writeResults = await DataExtensions.TryWrite(m_controlIo.Reference.ScaledValue, referenceText, false);
            var result = writeResults.ValidateResult ?? writeResults.WriteResult;

            if (!result.IsSuccess())
            {
                var error = new ErrorMessage(result, MessageInputButtonData.GetOk());
                m_controlIo.Node.UserConfirmation.RequestInput(error);
            }
        }

        // Given a new minimum or maximum value, cause the associated property change.
        private void LimitsUpdater_Update(object sender, UpdaterEventArgs e)
        {
            // One update can carry both the minimum and the maximum, so each item is checked on
            // its own.
            foreach (var item in e.CurrentUpdates)
            {
                // If this is a minimum
                if (item.ChangingData.RefEquals(m_controlIo.Reference.MinimumScaledValue))
                {
                    RaisePropertyChanged(nameof(ReferenceMinimum));
                    RaisePropertyChanged(nameof(ReferenceMinimumText));
                }

                // If this is a maximum
                else if (item.ChangingData.RefEquals(m_controlIo.Reference.MaximumScaledValue))
                {
                    RaisePropertyChanged(nameof(ReferenceMaximum));
                    RaisePropertyChanged(nameof(ReferenceMaximumText));
                }
            }
        }


        // Given a feedback, cause the associated presentation property change to occur.
        private void FeedbackUpdated(Datum<double> data, UpdateInfo info)
        {
            RaisePropertyChanged(nameof(FeedbackValue));
        }

        // Given a reference, cause the associated presentation property to change.
        private void ReferenceUpdated(Datum<double> data, UpdateInfo info)
        {
            RaisePropertyChanged(nameof(ReferenceValue));
            RaisePropertyChanged(nameof(ReferenceValueText));
        }

        /// <summary>
        /// Validate that a reference (in text format) is a valid quantity to send.
        /// </summary>
        /// <remarks>
        /// This method is used to provide feedback in the GUI while the user type while typing the reference, and
        /// when the user attempts to save the reference
        /// </remarks>
        public Result ValidateReference(string referenceText) => DataExtensions.Validate(m_controlIo.Reference.ScaledValue, referenceText).Result;

        /// <summary>
        /// Enable Live Updates for this view model.
        /// </summary>
        public void EnableUpdates()
        {
            // These two are live updates which will continue throughout the control bar model's lifetime.
            m_feedbackUpdater.UpdateInterval = TimeSpan.FromSeconds(0.5);
            // The reference is polled every 5 s, against 0.5 s for feedback, because it normally
            // changes only through writes from this view.
            m_referenceUpdater.UpdateInterval = TimeSpan.FromSeconds(5);
        }

        /// <summary>
        /// Disable any Live Updates
        /// </summary>
        public void DisableUpdates()
        {
            m_feedbackUpdater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
            // Polling stops but the updaters are kept, so EnableUpdates can start them again.
            m_referenceUpdater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
        }
    }
}
