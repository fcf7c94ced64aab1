// Stands in for the host's polling of a drive's logic status (StatusAcquisition): while started, it
// reads the stand-in drive's logic status and feedback four times a second and reports them, with
// the status as a text, through the acquisition's StatusFeedbackUpdate, on the thread that started
// the updates (the wizard's window thread, whose boxes show them).
using System.Collections.Generic;
using System.Threading;
using ZenmeTro;

namespace DriveStandIn
{
    public partial class StandInAcquisition
    {
        private StandInStatusCollection status;

        private void ReportStatus(int port)
        {
            int logic, feedback;
            if (drive.GetLogicStatusAndFeedBack(out logic, out feedback) != StandInDrive.NoError) return;
            OnStatusFeedbackUpdate(new StatusFeedbackEventArgs(port, logic, (logic & 1) != 0 ? "Running" : "Stopped", feedback, feedback.ToString()));
        }

        private class StandInStatus : StatusAcquisition
        {
            private readonly StandInAcquisition owner;
            private Timer timer;

            public StandInStatus(StandInAcquisition owner, StandInDrive drive, int port) : base(drive, port)
            {
                this.owner = owner;
            }

            public override int StartUpdates()
            {
                StopUpdates();
                SynchronizationContext starter = SynchronizationContext.Current;
                timer = new Timer(s =>
                {
                    if (starter == null) owner.ReportStatus(PortNumber);
                    else starter.Post(p => owner.ReportStatus(PortNumber), null);
                }, null, 0, 250);
                return StandInDrive.NoError;
            }

            public override int StopUpdates()
            {
                if (timer != null) timer.Dispose();
                timer = null;
                return StandInDrive.NoError;
            }

            public override int GetStatusText(out string strStatusText)
            {
                strStatusText = "";
                return StandInDrive.NoError;
            }
        }

        /// <summary>The status of the drive (port 0).</summary>
        private class StandInStatusCollection : StatusAcquisitionCollection
        {
            public StandInStatusCollection(StandInAcquisition owner, StandInDrive drive)
                : base(new List<StatusAcquisition> { new StandInStatus(owner, drive, 0) })
            {
            }

            public override StatusAcquisition this[int nPortValue]
            {
                get { return Items[nPortValue]; }
            }
        }
    }
}
