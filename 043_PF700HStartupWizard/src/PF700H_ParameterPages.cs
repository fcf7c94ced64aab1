using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF700HStartupWizard
{
    /// <summary>Resets the drive's parameters to their defaults (P197 Reset To Defalts).</summary>
    public class PF700H_ResetParameters_Page : ResetParametersPage
    {
        public PF700H_ResetParameters_Page() : base("Reset Parameters", "Reset to defaults", 197)
        {
        }
    }

    /// <summary>Motor control mode (P53 Motor Cntl Sel).</summary>
    public class PF700H_MotorControl_Page : ParameterListPage
    {
        public PF700H_MotorControl_Page() : base("Motor Control")
        {
            AddRow("Motor control mode", new ParameterComboBox { Name = "cmbMotorControl" }, 53);
        }
    }

    /// <summary>Stop and brake mode (P155 Stop/Brk Mode A).</summary>
    public class PF700VC_StopBrakeModes_Page : ParameterListPage
    {
        public PF700VC_StopBrakeModes_Page() : base("Stop / Brake Modes")
        {
            AddRow("Stop mode", new ParameterComboBox { Name = "cmbStopMode" }, 155);
        }
    }

    /// <summary>Autotune selection (P61 Autotune).</summary>
    public class PF700H_AutoTune_Page : ParameterListPage
    {
        public PF700H_AutoTune_Page() : base("Auto Tune")
        {
            AddRow("Autotune", new ParameterComboBox { Name = "cmbAutotune" }, 61);
        }
    }

    /// <summary>Speed limits and ramp times (P81, P82, P140-P143); the second ramp is shown while
    /// a digital input selects it.</summary>
    public class PF700H_RampRates_Page : ParameterListPage
    {
        private readonly Control[] secondRamp;

        public PF700H_RampRates_Page() : base("Ramp Rates")
        {
            AddRow("Minimum speed", new ParameterTextBox { Name = "txtMinSpeed" }, 81);
            AddRow("Maximum speed", new ParameterTextBox { Name = "txtMaxSpeed" }, 82);
            AddRow("Accel time 1", new ParameterTextBox { Name = "txtAccel1" }, 140);
            AddRow("Decel time 1", new ParameterTextBox { Name = "txtDecel1" }, 142);
            secondRamp = new[] { AddRow("Accel time 2", new ParameterTextBox { Name = "txtAccel2" }, 141), AddRow("Decel time 2", new ParameterTextBox { Name = "txtDecel2" }, 143) };
            UseSecondRamp(false);
        }

        public void UseSecondRamp(bool used)
        {
            foreach (Control c in secondRamp) c.Enabled = used;
        }
    }

    /// <summary>Speed reference and jog speed (P90 Speed Ref A Sel, P100 Jog Speed).</summary>
    public class PF700H_SpeedTorqueControl_Page : ParameterListPage
    {
        public PF700H_SpeedTorqueControl_Page() : base("Speed / Torque Control")
        {
            AddRow("Speed reference A", new ParameterComboBox { Name = "cmbSpeedRefA" }, 90);
            AddRow("Jog speed", new ParameterTextBox { Name = "txtJogSpeed" }, 100);
        }
    }

    /// <summary>Functions of digital inputs 1 to 6 (P361-P366). Choosing "Acc2 & Dec2" for an
    /// input brings the second ramp into the ramp rates page.</summary>
    public class PF700H_DigitalIn_Page : ParameterListPage
    {
        private readonly PF700H_RampRates_Page rampRatesPage;

        public PF700H_DigitalIn_Page(PF700H_RampRates_Page rampRates) : base("Digital Inputs")
        {
            rampRatesPage = rampRates;
            for (int input = 1; input <= 6; input++)
            {
                ParameterComboBox box = new ParameterComboBox { Name = "cmbDigIn" + input };
                box.SelectedIndexChanged += (s, e) => UpdateRamp();
                AddRow("Digital input " + input, box, 360 + input);
            }
        }

        private void UpdateRamp()
        {
            rampRatesPage.UseSecondRamp(GetParameterControlsInControl(this).OfType<ParameterComboBox>()
                .Any(b => b.SelectedItem != null && b.SelectedItem.ToString().Contains("Acc2")));
        }
    }

    /// <summary>Analog output 1 (P342 Analog Out1 Sel, P343 Analog Out1 Hi, P344 Analog Out1 Lo).</summary>
    public class PF700H_AnalogOut_Page : ParameterListPage
    {
        public PF700H_AnalogOut_Page() : base("Analog Output")
        {
            AddRow("Analog output 1", new ParameterComboBox { Name = "cmbAnalogOut1" }, 342);
            AddRow("Analog output 1 high", new ParameterTextBox { Name = "txtAnalogOut1Hi" }, 343);
            AddRow("Analog output 1 low", new ParameterTextBox { Name = "txtAnalogOut1Lo" }, 344);
        }
    }

    /// <summary>
    /// Direction test: jogs the drive forward through the wizard's DriveControl so the user can
    /// check the motor turns the right way. The jog stops when the page is left or the wizard is
    /// cancelled.
    /// </summary>
    public class PF700H_DirectionTest_Page : ParameterListPage
    {
        private const int JogForward = DriveControl.DriveControlLogicCommand.JOG | 0x10;
        private readonly DriveControl driveControl = new DriveControl { Name = "driveControl", Visible = false };
        private readonly Label feedbackLabel = new Label { Name = "feedbackLabel", Location = new Point(8, 80), Size = new Size(400, 20) };

        public PF700H_DirectionTest_Page() : base("Direction Test")
        {
            Button jog = new Button { Name = "jogBtn", Text = "Jog forward", Location = new Point(8, 40), Width = 110 };
            Button stop = new Button { Name = "stopBtn", Text = "Stop", Location = new Point(128, 40), Width = 80 };
            jog.Click += (s, e) =>
            {
                if (!driveControl.ControlThreadIsRunning) driveControl.StartDriveControl(DeviceAccessObj, 5);
                driveControl.DriveLogicCommand = JogForward;
            };
            stop.Click += (s, e) => StopDrive();
            driveControl.ReceivedStatusMessage += (s, e) => feedbackLabel.Text = "Feedback: " + e.DriveFeedbackText;
            driveControl.ReceivedErrorMessage += (s, e) => feedbackLabel.Text = e.ExtraInformation;
            Controls.AddRange(new Control[] { jog, stop, feedbackLabel, driveControl });
        }

        private void StopDrive()
        {
            driveControl.DriveLogicCommand = DriveControl.DriveControlLogicCommand.STOP;
            driveControl.StopDriveControl();
        }

        public override void OnPageUnshow()
        {
            StopDrive();
        }

        public override void OnWizardCancel()
        {
            StopDrive();
        }
    }
}
