using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// DriveControl with its buttons: Start, Stop and Jog (held down), a box for the run reference
    /// and the drive's feedback. Each button first raises its Before... event, which may cancel it.
    /// The jog reference is read from the jog parameter when control starts.
    /// </summary>
    public class DriveControlUI : DriveControl
    {
        private readonly Button startButton = new Button { Name = "startButton", Text = "Start", Location = new Point(0, 0), Size = new Size(70, 24) };
        private readonly Button stopButton = new Button { Name = "stopButton", Text = "Stop", Location = new Point(76, 0), Size = new Size(70, 24) };
        private readonly Button jogButton = new Button { Name = "jogButton", Text = "Jog", Location = new Point(152, 0), Size = new Size(70, 24) };
        private readonly Label referenceLabel = new Label { Text = "Reference", Location = new Point(0, 32), Size = new Size(70, 20) };
        private readonly TextBox referenceBox = new TextBox { Name = "referenceBox", Text = "0", Location = new Point(76, 30), Size = new Size(70, 22) };
        private readonly Label feedbackLabel = new Label { Name = "feedbackLabel", Location = new Point(152, 32), Size = new Size(150, 20) };
        private bool jogging;

        public DriveControlUI()
        {
            Controls.AddRange(new Control[] { startButton, stopButton, jogButton, referenceLabel, referenceBox, feedbackLabel });
            Size = new Size(310, 56);
            startButton.Click += (s, e) => Start();
            stopButton.Click += (s, e) => Stop();
            jogButton.MouseDown += (s, e) => Jog(true);
            jogButton.MouseUp += (s, e) => Jog(false);
            ReceivedStatusMessage += (s, e) => feedbackLabel.Text = DriveFeedbackText;
        }

        public event CancelEventHandler BeforeStartPressed;
        public event CancelEventHandler BeforeStopPressed;
        public event CancelEventHandler BeforeJogPressed;
        public event CancelEventHandler BeforeJogReleased;

        /// <summary>The parameter holding the jog speed.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ParameterID JogParameterID { get; set; }

        /// <summary>The jog speed (engineering text of the jog parameter).</summary>
        [DefaultValue("0")]
        public string DriveJogReferenceText { get; set; } = "0";

        public void GetDriveReferenceText(out string text)
        {
            text = referenceBox.Text;
        }

        private static bool Allowed(CancelEventHandler handler, object sender)
        {
            CancelEventArgs e = new CancelEventArgs();
            handler?.Invoke(sender, e);
            return !e.Cancel;
        }

        /// <summary>Takes control of the page's drive (the wizard's DeviceAccess).</summary>
        public void StartDriveControl()
        {
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            if (form == null || form.DeviceAccessObj == null) return;
            StructReferenceOrFeedBackInfo info;
            if (form.DeviceAccessObj.GetReferenceOrFeedBackInfo(out info) == 0) SetReferenceAndFeedbackInfo(info);
            string jog;
            if (JogParameterID != null && JogParameterID.IsValid && form.DeviceAccessObj.GetParameterEngineerValueString(JogParameterID.Port, JogParameterID.Number, out jog) == 0)
                DriveJogReferenceText = jog;
            StartDriveControl(form.DeviceAccessObj, 5000);
        }

        public void Start()
        {
            if (!ControlThreadIsRunning || !Allowed(BeforeStartPressed, this)) return;
            if (!SetDriveReferenceText(referenceBox.Text))
            {
                ParameterControl.ShowError(referenceBox, "The reference is outside its limits");
                return;
            }
            ParameterControl.ShowError(referenceBox, "");
            DriveLogicCommand = DriveControlLogicCommand.START;
        }

        public void Stop()
        {
            if (!ControlThreadIsRunning || !Allowed(BeforeStopPressed, this)) return;
            DriveLogicCommand = DriveControlLogicCommand.STOP;
            DriveLogicCommand = DriveControlLogicCommand.NULL;
        }

        private void Jog(bool pressed)
        {
            if (!ControlThreadIsRunning || jogging == pressed) return;
            if (!Allowed(pressed ? BeforeJogPressed : BeforeJogReleased, this)) return;
            jogging = pressed;
            if (pressed) SetDriveReferenceText(DriveJogReferenceText);
            DriveLogicCommand = pressed ? DriveControlLogicCommand.JOG : DriveControlLogicCommand.NULL;
        }
    }
}
