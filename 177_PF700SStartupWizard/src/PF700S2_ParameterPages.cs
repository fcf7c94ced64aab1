using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;
using Texts = PF700S_StartupWizard.Properties.PF700S_StartupWizard;

namespace PF700S_StartupWizard
{
    /// <summary>
    /// Parameter list page of this wizard: as the wizard's other pages, it reads the drive again
    /// when shown and writes its changes when left (not after Close).
    /// </summary>
    public class PF700S2_ParameterListPage : ParameterListPage
    {
        private bool closeClicked;

        protected PF700S2_ParameterListPage(string title, string description) : base(title, description)
        {
        }

        public override void OnPageShow()
        {
            RefreshPageParameters();
        }

        public override void OnWizardCancel()
        {
            closeClicked = true;
            base.OnWizardCancel();
        }

        public override void OnPageUnshow()
        {
            if (!closeClicked) ApplyChanges();
            Dirty = false;
        }
    }

    /// <summary>First page of the wizard: says what the wizard does.</summary>
    public class PF700S2_WelcomePage : WizardPage
    {
        public PF700S2_WelcomePage()
        {
            PageTitle = Texts.WelcomeTitle;
            Controls.Add(new Label { Name = "welcomeLabel", Dock = DockStyle.Fill, Text = Texts.WelcomeText });
        }
    }

    /// <summary>Dynamic braking: the brake configuration bits (P414 Brake/Bus Cnfg: bit 0 brake
    /// enable, bit 1 external resistor) and the external resistor's ratings (P416, P417).</summary>
    public class PF700S2_DynamicBrakingPage : PF700S2_ParameterListPage
    {
        public PF700S2_DynamicBrakingPage() : base(Texts.DynamicBrakingTitle, Texts.DynamicBrakingText)
        {
            AddRow(Texts.BrakeEnable, new ParameterCheckBox { Name = "brakeEnableCheckBox", BitNumber = 0 }, 414);
            AddRow(Texts.BrakeExtern, new ParameterCheckBox { Name = "brakeExternCheckBox", BitNumber = 1 }, 414);
            AddRow(Texts.BrakePulseWatts, new ParameterTextBox { Name = "brakePulseWattsTextBox" }, 416);
            AddRow(Texts.BrakeWatts, new ParameterTextBox { Name = "brakeWattsTextBox" }, 417);
        }
    }

    /// <summary>Speed limits and ramps (P30 Rev Speed Limit, P31 Fwd Speed Limit, P32 Accel
    /// Time, P33 Decel Time, P34 S Curve Time).</summary>
    public class PF700S2_RampRatesPage : PF700S2_ParameterListPage
    {
        public PF700S2_RampRatesPage() : base(Texts.RampRatesTitle, Texts.RampRatesText)
        {
            AddRow(Texts.FwdSpeedLimit, new ParameterTextBox { Name = "fwdSpeedLimitTextBox" }, 31);
            AddRow(Texts.RevSpeedLimit, new ParameterTextBox { Name = "revSpeedLimitTextBox" }, 30);
            AddRow(Texts.AccelTime, new ParameterTextBox { Name = "accelTimeTextBox" }, 32);
            AddRow(Texts.DecelTime, new ParameterTextBox { Name = "decelTimeTextBox" }, 33);
            AddRow(Texts.SCurveTime, new ParameterTextBox { Name = "sCurveTimeTextBox" }, 34);
        }
    }

    /// <summary>Functions of digital inputs 1 to 6 (P825-P830).</summary>
    public class PF700S2_DigitalInPage : PF700S2_ParameterListPage
    {
        public PF700S2_DigitalInPage() : base(Texts.DigitalInTitle, Texts.DigitalInText)
        {
            for (int n = 1; n <= 6; n++)
                AddRow(string.Format(Texts.DigitalInSel, n), new ParameterComboBox { Name = "digIn" + n + "ComboBox" }, 824 + n);
        }
    }

    /// <summary>The V/Hz curve of the V/Hz motor control mode: maximum voltage (P54), start and
    /// run boost (P69, P70) and the break point (P71 volts, P72 hertz). The motor control mode
    /// page puts it into the wizard; it reads the drive when it is put in.</summary>
    public class PF700S2_VoltsHertzConfigPage : PF700S2_ParameterListPage
    {
        public PF700S2_VoltsHertzConfigPage() : base(Texts.VoltsHertzTitle, Texts.VoltsHertzText)
        {
            AddRow(Texts.MaximumVoltage, new ParameterTextBox { Name = "maximumVoltageTextBox" }, 54);
            AddRow(Texts.StartAccBoost, new ParameterTextBox { Name = "startAccBoostTextBox" }, 69);
            AddRow(Texts.RunBoost, new ParameterTextBox { Name = "runBoostTextBox" }, 70);
            AddRow(Texts.BreakVoltage, new ParameterTextBox { Name = "breakVoltageTextBox" }, 71);
            AddRow(Texts.BreakFrequency, new ParameterTextBox { Name = "breakFrequencyTextBox" }, 72);
        }

        /// <summary>Reads the page's parameters from the drive.</summary>
        public void InitPage()
        {
            if (Wizard != null) RefreshPageParameters();
        }
    }

    /// <summary>Second analog input: the first input's page over parameters P808-P811 and bit 1
    /// of the analog I/O units (P821).</summary>
    public class PF700S2_AnalogIn2Page : PF700S2_AnalogInPage
    {
        public PF700S2_AnalogIn2Page() : this(1) { }

        protected PF700S2_AnalogIn2Page(int input)
        {
            int first = 802 + 6 * input;
            anInScaleTextBox.ParameterNumber = first;
            anInOffsetTextBox.ParameterNumber = first + 1;
            anInGainTextBox.ParameterNumber = first + 2;
            anInFilterTextBox.ParameterNumber = first + 3;
            anInModeRadioButton.BitNumber = input;
            PageTitle = string.Format(Texts.AnalogInTitle, input + 1);
        }
    }

    /// <summary>Third analog input (P814-P817, bit 2 of P821).</summary>
    public class PF700S2_AnalogIn3Page : PF700S2_AnalogIn2Page
    {
        public PF700S2_AnalogIn3Page() : base(2) { }
    }

    /// <summary>
    /// Dialog that sets the references a drive test runs with (such as the speed and torque
    /// reference of the autotune): two parameters, written to the drive when OK is pressed.
    /// </summary>
    public class PF700S2_TestConfigForm : RADrvAPIForm
    {
        private readonly Label instructionLabel = new Label { Location = new Point(12, 12), Size = new Size(400, 48) };
        private readonly Label param1Label = new Label { Location = new Point(12, 72), Size = new Size(220, 20) };
        private readonly Label param2Label = new Label { Location = new Point(12, 102), Size = new Size(220, 20) };
        private readonly ParameterTextBox param1TextBox = new ParameterTextBox { Name = "param1TextBox", Location = new Point(240, 70), Size = new Size(150, 22) };
        private readonly ParameterTextBox param2TextBox = new ParameterTextBox { Name = "param2TextBox", Location = new Point(240, 100), Size = new Size(150, 22) };
        private TreeWizardForm wizard;

        public PF700S2_TestConfigForm()
        {
            Button ok = new Button { Text = "OK", Location = new Point(230, 140), Size = new Size(80, 26) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(316, 140), Size = new Size(80, 26) };
            ok.Click += (s, e) => WriteAndClose();
            Controls.AddRange(new Control[] { instructionLabel, param1Label, param1TextBox, param2Label, param2TextBox, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 180);
            Load += (s, e) => { param1TextBox.LoadFromCache(); param2TextBox.LoadFromCache(); };
        }

        /// <summary>The wizard whose drive the references are written to.</summary>
        public TreeWizardForm Wizard
        {
            get { return wizard; }
            set
            {
                wizard = value;
                DeviceAccessObj = value == null ? null : value.DeviceAccessObj;
                PortNumber = value == null ? 0 : value.PortNumber;
                param1TextBox.PortNumber = param2TextBox.PortNumber = PortNumber;
            }
        }

        public string InstructionText
        {
            get { return instructionLabel.Text; }
            set { instructionLabel.Text = value; }
        }

        public string Param1Label
        {
            get { return param1Label.Text; }
            set { param1Label.Text = value; }
        }

        public int Param1Number
        {
            get { return param1TextBox.ParameterNumber; }
            set { param1TextBox.ParameterNumber = value; }
        }

        public string Param2Label
        {
            get { return param2Label.Text; }
            set { param2Label.Text = value; }
        }

        public int Param2Number
        {
            get { return param2TextBox.ParameterNumber; }
            set { param2TextBox.ParameterNumber = value; }
        }

        /// <summary>Writes both references; the dialog stays open while one is refused.</summary>
        private void WriteAndClose()
        {
            if ((param1TextBox.WriteToParameter() + param2TextBox.WriteToParameter()).HasMajorErrors) return;
            if (wizard != null)
            {
                wizard.RefreshAndGetCachedParameter(PortNumber, Param1Number);
                wizard.RefreshAndGetCachedParameter(PortNumber, Param2Number);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
