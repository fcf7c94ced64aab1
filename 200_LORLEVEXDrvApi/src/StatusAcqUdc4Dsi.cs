/*
 * Tracks one DSI port's status, status text and feedback, and reports them to the acquisition
 * update as combined StatusFeedbackEventArgs. Two MultiUpdaters on the node share one handler:
 * TimedUpdatesListen holds the status and feedback items, and TimedUpdatesRead holds the node's
 * status feedback and the status text. Both start idle with an infinite interval. The read updater
 * polls every 500 ms while either plain status updates or control updates are on, tracked by two
 * flags under a lock, and goes idle again only when both are off.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.ControlIo;

namespace LORLEVEX.DrvApi {
    internal class StatusAcqUdc4Dsi : ZenmeTro.StatusAcquisition {
        private AcquisitionUpdateUdc4Dsi m_AcqUpdate;
        private IDsiDeviceInfoClass m_devInfo;
        private  IStdDriveStatusValue m_statusInfo;
        private IDsiStatusText m_statusTextInfo;
        private IStdDriveRefFdbkItem m_feedbackInfo;
        protected internal MultiUpdater TimedUpdatesRead { get; private set; }
        protected internal MultiUpdater TimedUpdatesListen { get; private set; }
        /// <summary>
        /// Starts empty, so events raised before any text update carry an empty string.
        /// </summary>
        private  string m_statusText = string.Empty;
        private bool m_StatusRunning;
        private bool m_ControlRunning;
        /// <summary>
        /// Last status and feedback values, kept so each event carries the full set even when only
        /// one of them changed.
        /// </summary>
        private int m_status;
        private int m_feedback;

        internal StatusAcqUdc4Dsi(AcquisitionUpdateUdc4Dsi acqUpdate, IDsiDeviceInfoClass devInfo)
            : base(acqUpdate.DeviceAccess, (int)devInfo.PortNumber) {
            this.m_AcqUpdate = acqUpdate;
            this.m_devInfo = devInfo;            
            TimedUpdatesRead = new MultiUpdater(this.m_devInfo.Node);
            TimedUpdatesRead.UpdateInterval = ThreadInvoker.InfiniteTimeout;
            TimedUpdatesRead.MessagePriority = Utilities.Message.MessagePriority.Low;
            // AllReturned makes each poll report every item, not only changed ones.
            TimedUpdatesRead.CallbackData = CallbackData.AllReturned;
            TimedUpdatesListen = new MultiUpdater(this.m_devInfo.Node);
            TimedUpdatesListen.UpdateInterval = ThreadInvoker.InfiniteTimeout;
            TimedUpdatesListen.MessagePriority = Utilities.Message.MessagePriority.Low;
            TimedUpdatesListen.CallbackData = CallbackData.AllReturned;
            IDsiControlIoClass controlIo = this.m_devInfo.Owner.Data.GetValue<IDsiControlIoClass>();
            this.m_statusInfo = controlIo.Status;
            this.m_feedbackInfo = controlIo.Feedback;
            this.m_statusTextInfo = this.m_devInfo.StatusText;
            // Listen items are added only when the control IO has a status item; the feedback item
            // is added without its own check.
            if (m_statusInfo.IsNotNull()) {
                TimedUpdatesListen.Items.Add(this.m_statusInfo);
                TimedUpdatesListen.Items.Add(this.m_feedbackInfo.InternalValue);
            }
            TimedUpdatesRead.Items.Add(this.m_devInfo.Node.StatusFeedback);
            TimedUpdatesRead.Items.Add(m_statusTextInfo);
            TimedUpdatesRead.Update += new EventHandler<UpdaterEventArgs>(TimedUpdates_Update);
            TimedUpdatesListen.Update += new EventHandler<UpdaterEventArgs>(TimedUpdates_Update);
        }

        internal void Dispose() {
            TimedUpdatesRead.Close();
            TimedUpdatesListen.Close();
        }

        private void TimedUpdates_Update(object sender, UpdaterEventArgs e) {
            if (m_AcqUpdate.IsDisposed) {
                return;
            }
            bool somethingChanged = false;
            foreach (var rUpdate in e.CurrentUpdates) {
                if (rUpdate.ChangingData == this.m_statusInfo) {
                    // Status data is taken as a uint datum and cast to int.
                    this.m_status = (int) ((Utilities.Datum<uint>) rUpdate.Data).Value;                    
                    somethingChanged = true;
                } else if (rUpdate.ChangingData == this.m_statusTextInfo) {
                    // A text change alone doesn't raise an event; the new text rides along with
                    // the next status or feedback change.
                    this.m_statusText = rUpdate.Data.String;
                } else if (this.m_feedbackInfo != null && rUpdate.ChangingData == this.m_feedbackInfo.InternalValue) {
                    // Feedback is read from the item's current data rather than from this update
                    // entry.
                    this.m_feedback = this.m_feedbackInfo.InternalValue.Data.Value.Int32;
                    somethingChanged = true;
                } 
            }
            if (!somethingChanged) {
                return;
            }
            m_AcqUpdate.FireStatusFeedbackUpdate(
                new ZenmeTro.StatusFeedbackEventArgs((int)this.m_devInfo.PortNumber,
                    this.m_status,
                    this.m_statusText,
                    this.m_feedback,
                    this.m_feedbackInfo.ScaledValue.Data.String));
        }

        public override int StartUpdates() {

            lock (this) {
                this.m_StatusRunning = true;
            }
            TimedUpdatesRead.UpdateInterval = new TimeSpan(0, 0, 0, 0, 500);
            return 0;
        }

        /// <summary>
        /// Called by ControlAcqUdc4Dsi.StartControl, so status keeps flowing while the port is
        /// controlled.
        /// </summary>
        internal void StartControlUpdates() {
            lock (this) {
                this.m_ControlRunning = true;
            }
            TimedUpdatesRead.UpdateInterval = new TimeSpan(0, 0, 0, 0, 500);
        }

        public override int StopUpdates() {
            lock (this) {
                this.m_StatusRunning = false;
                // Polling stops only when neither flag is set. For example, after StartUpdates,
                // StartControlUpdates and then StopUpdates, the control flag keeps the 500 ms
                // interval.
                if (!this.m_StatusRunning && !this.m_ControlRunning) {
                    TimedUpdatesRead.UpdateInterval = ThreadInvoker.InfiniteTimeout;
                }
            }
            return 0;
        }

        /// <summary>
        /// Called by ControlAcqUdc4Dsi.StopControl.
        /// </summary>
        internal void StopControlUpdates() {

            lock (this) {
                this.m_ControlRunning = false;
                if (!this.m_StatusRunning && !this.m_ControlRunning) {
                    TimedUpdatesRead.UpdateInterval = ThreadInvoker.InfiniteTimeout;
                }
            }
        }

        public override int GetStatusText(out string strStatusText) {
            strStatusText = string.Empty;

            // Reads the text synchronously from the device item instead of returning the cached
            // m_statusText; on failure the out value stays empty.
            var strRead = m_devInfo.StatusText.SynchronousRead();
            if (!strRead.Result.IsSuccess()) {
                return -1;
            }
            strStatusText = strRead.Data.Value;

            return 0;
        }
    }
}
