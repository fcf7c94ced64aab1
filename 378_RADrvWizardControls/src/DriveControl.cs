using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// Runs a drive from a page (the direction test): while started, it sends the logic command
    /// and reference to the drive on a timer and reports the drive's logic status and feedback.
    /// </summary>
    public partial class DriveControl : UserControl
    {
        private readonly Timer timer = new Timer { Interval = 200 };
        private DeviceAccess da;
        private StructReferenceOrFeedBackInfo info;

        public DriveControl()
        {
            timer.Tick += (s, e) => Cycle();
            info.nRefMultiplier = 1;
            info.nRefDivisor = 1;
            info.nFeedbackMutiplier = 1;
            info.nFeedbackDivisor = 1;
        }

        public event StatusFeedbackEventHandler ReceivedStatusMessage;
        public event LostControlEventHandler ReceivedErrorMessage;

        /// <summary>Bits of the drive's logic command word.</summary>
        public static class DriveControlLogicCommand
        {
            public const int NULL = 0;
            public const int STOP = 1;
            public const int START = 2;
            public const int JOG = 4;
            public const int RESET_FAULT = 8;
        }

        private int command;

        /// <summary>Logic command; while the control runs, a new command is sent at once, so a
        /// command followed by NULL reaches the drive as a pulse.</summary>
        [DefaultValue(0)]
        public int DriveLogicCommand
        {
            get { return command; }
            set
            {
                command = value;
                if (timer.Enabled) Cycle();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DriveReference { get; set; }

        [Browsable(false)]
        public int DriveLogicStatus { get; private set; }

        [Browsable(false)]
        public int DriveFeedback { get; private set; }

        [Browsable(false)]
        public string DriveFeedbackText { get; private set; }

        [Browsable(false)]
        public bool ControlThreadIsRunning
        {
            get { return timer.Enabled; }
        }

        private int port;

        public void SetReferenceAndFeedbackInfo(StructReferenceOrFeedBackInfo value)
        {
            info = value;
        }

        private static double Scale(int raw, short mult, short div)
        {
            return raw * (double)(mult == 0 ? 1 : mult) / (div == 0 ? 1 : div);
        }

        /// <summary>Sets the reference from its engineering text; false when the text is no number
        /// or lies outside the reference limits.</summary>
        public bool SetDriveReferenceText(string text)
        {
            double eng;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out eng)) return false;
            int raw = (int)Math.Round(eng * (info.nRefDivisor == 0 ? 1 : info.nRefDivisor) / (info.nRefMultiplier == 0 ? 1 : info.nRefMultiplier));
            if (info.nRefMaxValue > info.nRefMinValue && (raw < info.nRefMinValue || raw > info.nRefMaxValue)) return false;
            DriveReference = raw;
            return true;
        }

        /// <summary>Takes control of the drive with the given time-out and starts the cycle.</summary>
        public void StartDriveControl(DeviceAccess deviceAccess, int timeOut)
        {
            da = deviceAccess;
            if (da.GetPortValue(out port) != 0) port = 0;
            if (da.SetControlState(timeOut) != 0)
            {
                ReceivedErrorMessage?.Invoke(this, new LostControlEventArgs(port, "The drive refused control"));
                return;
            }
            timer.Start();
        }

        public void StopDriveControl()
        {
            if (!timer.Enabled) return;
            Cycle();
            timer.Stop();
            da.SetControlState(0);
        }

        private void Cycle()
        {
            int status, feedback;
            if (da.SetLogicCommandAndReference(DriveLogicCommand, DriveReference) != 0 ||
                da.GetLogicStatusAndFeedBack(out status, out feedback) != 0)
            {
                timer.Stop();
                ReceivedErrorMessage?.Invoke(this, new LostControlEventArgs(port, "Communication with the drive was lost"));
                return;
            }
            DriveLogicStatus = status;
            DriveFeedback = feedback;
            DriveFeedbackText = Scale(feedback, info.nFeedbackMutiplier, info.nFeedbackDivisor).ToString(CultureInfo.CurrentCulture);
            ReceivedStatusMessage?.Invoke(this, new StatusFeedbackEventArgs(port, status, status.ToString(), feedback, DriveFeedbackText));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
